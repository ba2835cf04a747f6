/*
 * Connects a UIListView to a list of colours and translates between Color values and list
 * positions. The constructors pick a ColorPickerMode and bind the list view's DataSource to a
 * default or caller-supplied ColorList. In ColorSets mode each row holds a whole ColorList, and a
 * colour is addressed by its row plus its index within the set; in every other mode each row holds
 * one Color. The CurrencyManager passed to the lookup and selection methods supplies the bound
 * rows. The Create*DataTemplate methods build the row controls, which the ShowColorName and
 * ColorBoxSize setters later update in place.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Templates;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	internal class ColorInterface
	{	
		/// <summary>
		/// The height is zero. Templates only receive ColorBoxSize when it differs from this value,
		/// so items keep their own box size by default.
		/// </summary>
		public static Size DefaultColorBoxSize = new Size(30, 0);
		internal Size m_colorBoxSize = DefaultColorBoxSize;
		public ColorPickerMode m_colorPickerMode;
		private UIListView m_listView;
		private bool m_bShowColorName = true;
	
		public ColorInterface(UIListView view, ColorPickerMode mode, Size colorBox)
		{ 
			m_listView = view;
			m_colorBoxSize = colorBox;
			m_colorPickerMode = mode;            
			// SimpleList gets the flat default colours; any other mode passed here, ColorSets
			// included, gets the default colour sets.
			m_listView.DataSource = (m_colorPickerMode == ColorPickerMode.SimpleList) ? ColorList.DefaultColors : ColorList.DefaultColorSets;
		}

		public ColorInterface(UIListView view, ColorList customData, Size colorBox)
		{ 
			m_listView = view;
			m_colorBoxSize = colorBox;
			// Custom data forces UserDefined mode. The rest of the class handles that like a flat
			// list, since only ColorSets is special-cased.
			m_colorPickerMode = ColorPickerMode.UserDefined;
			m_listView.DataSource = customData;
		}	
    
		/// <summary>
		/// Returns the row holding col, or -1, and writes the position inside that row's set to
		/// indexInSet; it stays -1 for flat lists or no match. Sets are searched row by row, then
		/// item by item, so the first occurrence wins. For example, if row 2's set is [Red, Blue]
		/// and Blue is asked for, the result is 2 with indexInSet 1.
		/// </summary>
		public int GetColorIndex(Color col,ref int indexInSet, CurrencyManager m_bindingManager)
		{
			indexInSet = -1; 
			// Without a binding manager there are no rows to read, so nothing matches.
			if (m_bindingManager != null) 
			{
				if (m_colorPickerMode == ColorPickerMode.ColorSets)
				{
					for (int i = 0; i < m_listView.DataObjectCount; i++)
					{
						ColorObject obj = (ColorObject)m_bindingManager.List[i];
						if (obj.ColorList!=null)
							for (int j = 0; j < obj.ColorList.Count; j++) 
							{
								if (obj.ColorList[j] == col)
								{
									indexInSet = j;
									return i;
								}
							}
					}
				}
				else
				{
					for (int i = 0; i < m_listView.DataObjectCount; i++)
						if (((ColorObject)m_bindingManager.List[i]).Color == col)
							return i;
				}
			}
			return -1;
		}


		/// <summary>
		/// Reads the list view's selected row from the bound list. ColorObject.Empty stands for no
		/// selection, a missing manager, or a row that is not a ColorObject.
		/// </summary>
		public ColorObject GetSelectedColorObject(CurrencyManager m_bindingManager)
		{
			int selectedColor = m_listView.SelectedIndex;
			if (selectedColor >= 0 && m_bindingManager != null)
			{
				object obj = m_bindingManager.List[selectedColor];
				if (obj is ColorObject)
					return (ColorObject)obj;
			}
			return ColorObject.Empty;
		}
		/// <summary>
		/// In ColorSets mode the row alone is not enough. The colour comes from the selected set
		/// template's own SelectedIndex, and Color.Empty is returned when no colour inside the set
		/// is picked.
		/// </summary>
		public Color GetSelectedColor(CurrencyManager m_bindingManager)
		{
			ColorObject selObject = GetSelectedColorObject(m_bindingManager);
			if (!selObject.IsEmpty)
			{
				if (m_colorPickerMode == ColorPickerMode.ColorSets)
				{
					if (m_listView.SelectedDataTemplate is UIColorSet)
					{
						UIColorSet selSet = (UIColorSet)m_listView.SelectedDataTemplate;
						if (selSet.SelectedIndex >= 0)
							return selObject.ColorList[selSet.SelectedIndex];
					}
				}
				else
				{
					return selObject.Color;
				}

			}
			return Color.Empty;
		}
	
		/// <summary>
		/// Does nothing when value is already the selected colour. Otherwise it looks up the row
		/// and the in-set index, writes the in-set index to the currently selected set template,
		/// then selects the row. An unknown colour yields -1 for both.
		/// </summary>
		public void SelectColor(CurrencyManager m_bindingManager, Color value, bool ensureVisible, int animationDelay)
		{
			if (GetSelectedColor(m_bindingManager) != value)
			{
				int indexInSet = -1;
				int selected = GetColorIndex(value, ref indexInSet, m_bindingManager);
				if (m_colorPickerMode == ColorPickerMode.ColorSets && m_listView.SelectedDataTemplate is UIColorSet)
				{
					UIColorSet selSet = (UIColorSet)m_listView.SelectedDataTemplate;
					selSet.SelectedIndex = indexInSet;
				}
				m_listView.Select(selected, ensureVisible, animationDelay);
			}
		}


		public bool ShowColorName
		{
			get { return m_bShowColorName; }
			// Both the normal and the selected template are updated, so the change shows without
			// rebuilding them. Cell sizes are recomputed because the name's visibility changes the
			// item size.
			set {
				if (m_bShowColorName != value) 
				{
					m_bShowColorName = value;
					if (m_listView.m_dataTemplate != null)
						((UIColorItem)m_listView.m_dataTemplate).ShowColorName = value;
					if (m_listView.m_selectedDataTemplate != null)
						((UIColorItem)m_listView.m_selectedDataTemplate).ShowColorName = value;
					m_listView.ResetAutoCellSize(true);
					m_listView.Invalidate ();
				}
			}
		}

		public Size ColorBoxSize
		{
			get { return m_colorBoxSize; }
			// Cell sizes are recomputed only when at least one template's OnColorBoxSizeChanged
			// returns true for the new size.
			set {
				if (m_colorBoxSize != value) 
				{
					m_colorBoxSize = value;
					bool resetAutoSize = false;
					if (m_listView.m_dataTemplate != null && m_listView.m_dataTemplate is UIColorItem)
						if (((UIColorItem)m_listView.m_dataTemplate).OnColorBoxSizeChanged (value))
							resetAutoSize = true;
					if (m_listView.m_selectedDataTemplate != null && m_listView.m_selectedDataTemplate is UIColorItem)
						if (((UIColorItem)m_listView.m_selectedDataTemplate).OnColorBoxSizeChanged (value))
							resetAutoSize = true;
					if (resetAutoSize)
						m_listView.ResetAutoCellSize(true);
				}
			}
		}
        
		/// <summary>
		/// Builds the row template, binding Text to ColorName plus either ColorList (sets) or Color
		/// (single colours). If no data source is set yet, it also assigns the matching default
		/// list.
		/// </summary>
		public UIControl CreateDataTemplate()
		{
			UIColorItem item;
			if (m_colorPickerMode == ColorPickerMode.ColorSets) 
			{
				item = new UIColorSet();
				item.DataBindings.Add("Text", "ColorName");
				item.DataBindings.Add("ColorList", "ColorList");
				if (m_listView.DataSource == null)
					m_listView.DataSource = ColorList.DefaultColorSets;
			}
			else
			{
				item = new UIColorItem();
				item.DataBindings.Add("Text", "ColorName");
				item.DataBindings.Add("Color", "Color");
				if (m_listView.DataSource == null)
					m_listView.DataSource = ColorList.DefaultColors;
			}
			item.ShowColorName = m_bShowColorName;
			// The size is left untouched when it equals the default, so the item's own default
			// applies.
			if (ColorBoxSize!=DefaultColorBoxSize)
				item.ColorBoxSize = ColorBoxSize;
			return item;
		}


		/// <summary>
		/// Uses the same bindings as CreateDataTemplate but leaves DataSource alone.
		/// </summary>
		public UIControl CreateSelectedDataTemplate()
		{
			UIColorItem item;
			if (m_colorPickerMode == ColorPickerMode.ColorSets)	
			{
				item = new UIColorSet();
				item.DataBindings.Add("Text", "ColorName");
				item.DataBindings.Add("ColorList", "ColorList");
			}
			else
			{
				item = new UIColorItem();
				item.DataBindings.Add("Text", "ColorName");
				item.DataBindings.Add("Color", "Color");
			}
			item.ShowColorName = m_bShowColorName;
			if (ColorBoxSize!=DefaultColorBoxSize)
				item.ColorBoxSize = ColorBoxSize;
			return item;
		}
	}
}
