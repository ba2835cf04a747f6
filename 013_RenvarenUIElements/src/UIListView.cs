using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using Keys = System.Windows.Forms.Keys;
using Orientation = System.Windows.Forms.Orientation;
using ICurrencyManagerProvider = System.Windows.Forms.ICurrencyManagerProvider;
using CurrencyManager = System.Windows.Forms.CurrencyManager;

namespace Renvaren.UIElements
{
	/// <summary>
	/// UIListView displays a vertical or horizontal single column of templated cells.
	/// The list view can be bound to an IList, IListSource or IEnumerable. Use DataTemplate 
	/// to define cell template.
	/// The selected cell can be displayed as it was before selection or with SelectedDataTemplate.
	/// </summary>
	/// <remarks>
	/// Data templates are template UIControl objects which are linked to each cell.
	/// Its binding context is set to object bound to the cell but only if the object is accessible through 
	/// IDataSource interface. Object vissible via IDataSource interface can be associated with template 
	/// using DataSource property.
	/// <para/>If the separator lines shall not be drawn but you
	/// would like to display backgound image or something else use BackColor = Color.Transparent and
	/// DataTemplate.BackColor = Color.Transparent.
	/// </remarks>
	public class UIListView : UIScrollView
	{
		private CurrencyManager m_bindingManager;

		/// <summary>
		/// UIControl to be used for display of objects
		/// </summary>
		internal UIControl m_dataTemplate;
		/// <summary>
		/// UIControl to be used for display of selected object
		/// </summary>
		internal UIControl m_selectedDataTemplate;
		private DataTemplateSelector m_dataTemplateSelector;

		internal static Size DefaultMinCellSize = new Size(30, 1);
		/// <summary>
		/// Indicate whether auto sizing of cell should be done.
		/// </summary>
		internal Size m_AutoCellSize = Size.Empty;
		
		internal int m_selectedIndex = -1;
		private Thickness m_cellPadding = Thickness.Empty;

		/// <summary>Size of the cell. Must be multiple of DataTemplate.Size</summary>
		internal Size m_cellSize = new Size(1, 1);
		private Size m_cellMinimumSize = DefaultMinCellSize;

		/// <summary>
		///	Information about visible row
		///	</summary>
		internal RowInfo m_topVisibleRow = new RowInfo(0, 0, 0);

		// auxiliary variables
		internal int	m_columns;
		internal int	m_rows;
		private int		m_bottomVisibleRow;

		private DynamicRowsList m_dynamicRowsList;
		private int m_oldFontHeight;
		private bool bLockDocRecalc;

		private int m_animationDelay = 300; // Animations
		
		internal static int MAX_CONTENT_SIZE = 9999999;
		internal static Size MaxContentSize = new Size(MAX_CONTENT_SIZE, MAX_CONTENT_SIZE);

		/// <summary>
		/// Constructor
		/// </summary>
		public UIListView()
		{
			SetFlags(ElementInternalFlags.IsFocusable, true);
			this.BounceMode = Renvaren.UIElements.BounceMode.HorizontalAndAlwaysVertical;
			this.m_scrollViewFlags = ScrollViewFlags.AlignCellWidth | ScrollViewFlags.DrawScrollers | ScrollViewFlags.AutoHideScrollers |
				ScrollViewFlags.EnableScroll;
		}

		internal static ScrollViewFlags DefaultRollerFlags = ScrollViewFlags.AutoResizeCell | ScrollViewFlags.AlignCellWidth | ScrollViewFlags.EnableScroll;

		#region Initialization

		override protected void OnInitializeStyle(UIStyle style, string styleName)
		{
			base.OnInitializeStyle(style, styleName);

			ClipContentArea	= true;
			SnapMode = ScrollSnapMode.SnapToGrid;
			TouchScrollDirection = ScrollDirection.Vertical;
		}
		#endregion Initialization
				
		#region Data Support

		override protected void OnDataSourceChanged(EventArgs e)
		{
			object dataSource = DataSource;
			if (m_bindingManager != null)
			{
				HookBindingManager(m_bindingManager, false);
			}
			m_bindingManager = null;
			if (dataSource != null)
			{
				if (dataSource is IList || dataSource is IListSource || dataSource is IEnumerable)
				{
					m_bindingManager = BindingContext[dataSource] as CurrencyManager;
					if (m_bindingManager != null)
					{
						HookBindingManager(m_bindingManager, true);
					}
				}
				if(m_bindingManager == null)
				{
					throw new ArgumentException("Not an IList, IListSource or IEnumerable");
				}
			}

			UIElementControl ctrl = IsLayoutSuspended ? null : ElementContainer;
			if (ctrl != null)
			{
				ctrl.SuspendElementLayout();
			}

			base.OnDataSourceChanged(e);

			if ((m_scrollViewFlags & ScrollViewFlags.AutoResizeCell) != 0)
				ResetAutoCellSize(false);
			else
				SetFlags(ElementInternalFlags.LayoutUpdated, true);

			ResetScrollPosition();

			if (ctrl != null)
			{
				ctrl.ResumeElementLayout(false);
			}
		}

		private void HookBindingManager(CurrencyManager cm, bool bHook)
		{
			if (bHook)
			{
				cm.PositionChanged += new EventHandler(this.OnBindingManagerPositionChanged);
				cm.ListChanged += new ListChangedEventHandler(this.OnBindingManagerListChanged);
			}
			else
			{
				cm.PositionChanged -= new EventHandler(this.OnBindingManagerPositionChanged);
				cm.ListChanged -= new ListChangedEventHandler(this.OnBindingManagerListChanged);
			}			
		}

		private void OnBindingManagerListChanged(object sender, ListChangedEventArgs e)
		{
			switch (e.ListChangedType)
			{
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemDeleted:
				case ListChangedType.ItemMoved:
					UpdateLayout();
					break;
				case ListChangedType.Reset:
					ResetAutoCellSize(false);
					UpdateLayout();
					break;
				case ListChangedType.ItemChanged:
					ResetRowInfoCache(e.NewIndex);
					Invalidate(e.NewIndex);
					break;
				default:
					break;
			}
		}

		private void OnBindingManagerPositionChanged(object sender, EventArgs e)
		{
			if (BindingManager != null)
				Select(BindingManager.Position, true, 0);
		}

		protected CurrencyManager BindingManager
		{
			get
			{
				return m_bindingManager;
			}
		}

		internal virtual int DataObjectCount
		{
			get
			{
				if (m_bindingManager == null)
					return 0;
				else
					return m_bindingManager.Count;
			}
		}

		/// <summary>
		/// Data content taken from DataSource as array of strings.
		/// </summary>
		/// <remarks>
		/// You can set string[] to the property DataSource or you can use this one to get correctly typed array.
		/// </remarks>
		public string[] StringData
		{
			get
			{
				if (DataSource is string[])
					return (string[])DataSource;
				else
					return null;
			}
			set
			{
				if (value != null && value.Length == 0)
					value = null;
				DataSource = value;
			}
		}

		/// <summary>
		/// Determine whether the StringData property should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, false otherwise.</returns>
		protected virtual bool ShouldSerializeStringData()
		{
			return StringData != null && StringData.Length > 0;
		}
		/// <summary>
		/// Reset the StringData property to its default value.
		/// </summary>
		public virtual void ResetStringData()
		{
			StringData = null;
		}
		/// <summary>
		/// Determine whether the DataSource property should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, false otherwise.</returns>
		override protected bool ShouldSerializeDataSource()
		{
			return StringData == null && base.ShouldSerializeDataSource();
		}

		/// <summary>
		/// Gets or sets a DataTemplateSelector instance that can choose between various 
		/// data templates based on current data.
		/// </summary>
		public DataTemplateSelector DataTemplateSelector
		{
			get
			{
				return m_dataTemplateSelector;
			}
			set
			{
				if (m_dataTemplateSelector != value)
				{
					m_dataTemplateSelector = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Determine whether the DataTemplateSelector property should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, false otherwise.</returns>
		virtual protected bool ShouldSerializeDataTemplateSelector()
		{
			return DataTemplateSelector != null;
		}
		/// <summary>
		/// Reset the DataTemplateSelector property to its default value.
		/// </summary>
		public virtual void ResetDataTemplateSelector()
		{
			DataTemplateSelector = null;
		}

		/// <summary>
		/// Select data template for specified item index. 
		/// The template is returned and its binding context is also set.
		/// </summary>
		/// <param name="itemIndex">The item index if negative the DataTemplate.DataSource is null</param>
		/// <returns>Selected data template.</returns>
		protected UIControl SelectTemplate(int itemIndex)
		{
			object currentData = null;
			if(BindingManager != null)
			{
				if (itemIndex >= 0 && itemIndex < DataObjectCount)
				{
					currentData = BindingManager.List[itemIndex];
				}
				else
				{
					itemIndex = -1;
				}
			}
			UIControl template = SelectTemplate(currentData, itemIndex);
			SelectTemplateData(template, itemIndex);
			return template;
		}

		virtual protected UIControl SelectTemplate(object item, int itemIndex)
		{
			UIControl template = null;
			if (DataTemplateSelector != null)
			{
				template = DataTemplateSelector.SelectTemplate(this, item, itemIndex);
			}
			else if (itemIndex >= 0 && 
				itemIndex == SelectedIndex)
			{
				template = SelectedDataTemplate;
			}
			else
			{
				template = DataTemplate;
			}
			return template;
		}

		protected void SelectTemplateData(UIControl template, int itemIndex)
		{
			if (template != null)
			{
				if (template.IsTemplate == false)
				{
					template.RegisterAsTemplate(this);
				}
				object ds = DataSource;
				if (ds is ICurrencyManagerProvider)
				{
					if (itemIndex >= 0 && itemIndex < DataObjectCount)
						template.DataSource = BindingManager.List[itemIndex];
					else
						template.DataSource = null;
				}
				else
				{
					template.DataSource = ds;
					if (itemIndex >= 0 && template.DataSource != null)
					{
						BindingManagerBase bm = template.BindingContext[template.DataSource];
						if (bm != null && bm is System.Windows.Forms.CurrencyManager)
							bm.Position = itemIndex;
					}
				}
			}
		}
		#endregion Data Support

        #region Appearance

		override public Alignment TextAlignment
		{
			get
			{ 
				return base.TextAlignment; 
			}
			set 
			{ 
				base.TextAlignment = value;
				if (m_dataTemplate != null)
				{
					m_dataTemplate.TextAlignment = value;
				}
				if (m_selectedDataTemplate != null)
				{
					m_selectedDataTemplate.TextAlignment = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the UIControl to be used as a default template 
		/// used to displays attached DataSource.
		/// </summary>
		/// <remarks>
		/// There must be only on UIControl per UIListView because data template is actualized to display
		/// the one cell.
		/// </remarks>
		virtual public UIControl DataTemplate
		{
			get
			{
				if (m_dataTemplate == null)
				{
					UILabel label = new UILabel();
					label.TextAlignment = TextAlignment;
					label.DataBindings.Add("Text", "");
					DataTemplate = label;
				}
				return m_dataTemplate;
			}
			set
			{
				if (m_dataTemplate != value)
				{
					ResetAutoSizeValue();

					if (m_dataTemplate != null)
						m_dataTemplate.Dispose();
					m_dataTemplate = value;
					if (m_dataTemplate != null)
					{
						m_dataTemplate.RegisterAsTemplate(this);
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the UIControl to be used as a template used 
		/// to displays attached DataSource for the selected cell.
		/// </summary>
		/// <remarks>
		/// There must be only on UIControl per UIListView because data template is actualized to display
		/// the one cell.
		/// </remarks>
		virtual public UIControl SelectedDataTemplate
		{
			get
			{
				if (m_selectedDataTemplate == null)
				{
					UILabel label = new UILabel();
					label.TextAlignment = TextAlignment;
					label.DataBindings.Add("Text", "");
					SelectedDataTemplate = label;
				}
				return m_selectedDataTemplate;
			}
			set
			{
				if (m_selectedDataTemplate != value)
				{
					if (m_selectedDataTemplate != null)
						m_selectedDataTemplate.Dispose();
					m_selectedDataTemplate = value;
					if (m_selectedDataTemplate != null)
					{
						m_selectedDataTemplate.RegisterAsTemplate(this);
					}
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Cell padding tells size of margin on all sides of the cell.
		/// </summary>
		public Thickness CellPadding
		{
			get { return m_cellPadding; }
			set { m_cellPadding = value; }
		}

		/// <summary>
		///	Gets default UIListView element size.
		///	</summary>
		protected internal override Size DefaultSize
		{
			get { return new Size(80,100); }
		}

		/// <summary>
		/// Gets or sets the Color instance with the item's background.
		/// </summary>
		public Color SelectedBackColor
		{
			get
			{
				return SelectedDataTemplate.BackColor;
			}
			set
			{
				if (SelectedDataTemplate.BackColor != value)
				{
					SelectedDataTemplate.BackColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Color instance with the foreground.
		/// </summary>
		public Color SelectedForeColor
		{
			get
			{
				return SelectedDataTemplate.ForeColor;
			}
			set
			{
				if (SelectedDataTemplate.ForeColor != value)
				{
					SelectedDataTemplate.ForeColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the Font instance with the current text display font.
		/// </summary>
		public Font SelectedFont
		{
			get
			{
				return SelectedDataTemplate.Font;
			}
			set
			{
				if (SelectedDataTemplate.Font != value)
				{
					SelectedDataTemplate.Font = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets vertical or horizontal arrangement style
		/// </summary>
		public Orientation Orientation
		{
			get
			{
				if (TouchScrollDirection == ScrollDirection.Horizontal)
					return Orientation.Horizontal;
				else
					return Orientation.Vertical;
			}
			set
			{
				Orientation old = Orientation;
				if (old != value)
				{
					if (value == Orientation.Horizontal)
						TouchScrollDirection = ScrollDirection.Horizontal;
					else
						TouchScrollDirection = ScrollDirection.Vertical;
					SetFlags(ElementInternalFlags.LayoutUpdated, true);
					Invalidate();
				}
			}
		}
		
		#endregion Appearance

		#region Measurement & Update

		/// <summary>
		///	Gets or sets the dimensions of a cell.
		///	</summary>
		///	<remarks>
		///	Defaults to (1, 1).
		///	Setting the cell size to (1, 1) enables the autosize mode
		///	of the UIListView when the cells will automatically adjust
		///	their size to the DataTemplate size.
		///	</remarks>
		public Size CellSize 
		{
			get { return m_cellSize; }
			set
			{
				if (value.Width < m_cellMinimumSize.Width)
					value.Width = m_cellMinimumSize.Width;
				if (value.Height < m_cellMinimumSize.Height)
					value.Height = m_cellMinimumSize.Height;

				if (m_cellSize != value)
				{
					if (value.Width <= 0 || value.Height <= 0)
						throw new ArgumentException("Value must be a positive number.");
					m_cellSize = value;
					SetFlags(ElementInternalFlags.LayoutUpdated, true);
					SetFlags(ScrollViewFlags.AutoResizeCell, false);
				}
			}
		}

		/// <summary>
		///	Gets or sets the minimum dimensions of a cell.
		///	</summary>
		///	<remarks>
		///	Defaults to (30, 1).
		///	This option is used when CaleSize is Empty or 
		///	DataTemplate has HAlignment or VAlignment to Stretch to avoid
		///	dissapearing cells.
		///	</remarks>
		public Size CellMinimumSize 
		{
			get { return m_cellMinimumSize; }
			set
			{
				if (m_cellMinimumSize != value)
				{
					Size oldSize = m_cellSize;
					m_cellMinimumSize = value;
					if (m_cellSize.Width < m_cellMinimumSize.Width)
					{
						if (m_cellSize.Width > 1)
						{
							m_cellSize.Width = m_cellMinimumSize.Width;
							SetFlags(ElementInternalFlags.LayoutUpdated, true);
						}
					}
					if (m_cellSize.Height < m_cellMinimumSize.Height)
					{
						if (m_cellSize.Height > 1)
						{
							m_cellSize.Height = m_cellMinimumSize.Height;
							SetFlags(ElementInternalFlags.LayoutUpdated, true);
						}
					}
					if (oldSize != m_cellSize)
					{
						if (Parent != null &&
							(m_scrollViewFlags & ScrollViewFlags.AutoResizeCell) != 0 &&
							HasFlags(ElementInternalFlags.LayoutUpdated))
							Parent.SetFlags(ElementInternalFlags.RearrangePanel, false);
						Invalidate();
					}
				}
			}
		}

		#endregion

		#region Access to cells

		/// <summary>
		/// Gets the actual top row in the list view
		/// </summary>
		internal int TopVisibleRow 
		{
			get { return m_topVisibleRow.Index; }
		}
		/// <summary>
		/// gets the last visible row in the list view
		/// </summary>
		internal int BottomVisibleRow
		{
			get { return m_bottomVisibleRow; }
		}

		/// <summary>
		/// The delay (in miliseconds) the animation takes when scrolling.
		/// </summary>
		public int AnimationDelay
		{
			get
			{
				return m_animationDelay;
			}
			set
			{
				m_animationDelay = value;
			}
		}


		/// <summary>
		/// Gets the bounds of the specified cell.
		/// </summary>
		public Rectangle GetCellBounds(int iIndex)
		{			
			if (iIndex >= 0 && iIndex < DataObjectCount)
			{
				if (!DocumentSize.IsEmpty)
				{			
					if (m_dynamicRowsList != null)
					{
						Point from		= ViewOrigin;
						Point	client	= new Point(from.X - ScrollPosition.X, 
							ViewOrigin.Y - ScrollPosition.Y);
						
						return m_dynamicRowsList.GetCellBounds(client, iIndex);
					}
					else
					{
						UIControl template = SelectTemplate(iIndex);
						if (template != null)
						{
							// Available size			
							int row;
							int col;
							if (TouchScrollDirection == ScrollDirection.Horizontal)
							{
								col		= iIndex / m_rows;
								row	= iIndex % m_rows;
							}
							else
							{
								row		= iIndex / m_columns;
								col = iIndex % m_columns;
							} 

							Size availableSize = new Size(m_cellSize.Width - m_cellPadding.Horizontal, m_cellSize.Height - m_cellPadding.Vertical);
							Point cellPoint = new Point(m_cellPadding.Left + col * m_cellSize.Width, m_cellPadding.Top + row * m_cellSize.Height);
							template.SetPosition(cellPoint, availableSize);
							return template.Bounds;
						}
					}
				}
			}
			return Rectangle.Empty;		
		}

		/// <summary>
		/// Gets a value indicating whether the cell for given index is visible.
		/// </summary>
		/// <param name="iIndex">Index of the cell whose visibility is to be checked</param>
		/// <param name="cell">The								&nbsp;		
		///		rectangle that contains the cell's client		&nbsp;		
		///		coordinates.	 								&nbsp;		
		///		Empty if the cell isn't visible</param>
		///	<returns>True if the cell is visible, False if it's not.</returns>
		public bool IsVisible(int iIndex, ref Rectangle cell)
		{
			if(iIndex >= 0 && iIndex < DataObjectCount)
			{
				cell = GetCellBounds(iIndex);
				return cell.IntersectsWith(Bounds);
			}
			return false;
		}

		/// <summary>
		/// Invalidates a specific cell by index and causes a paint message to 
		/// be sent to the control.
		/// </summary>
		/// <param name="iIndex">
		/// Index of the cell to invalidate.
		/// </param>
		public void Invalidate(int iIndex)
		{			
			Rectangle rc = GetCellBounds(iIndex);

			InvalidateContent(rc);
		}

		internal Point IndexToScrollPos(int iIndex)
		{			
			if(iIndex < 0)
				iIndex = 0;
			else if(iIndex > DataObjectCount)
				iIndex = DataObjectCount;

			int	 row;
			int	 col;
			if (TouchScrollDirection == ScrollDirection.Horizontal)
			{
				col		= iIndex / m_rows;
				row	= iIndex % m_rows;
			}
			else
			{
				row		= iIndex / m_columns;
				col = iIndex % m_columns;
			} 
			
			return new Point(col * m_cellSize.Width, row * m_cellSize.Height);
		}

		/// <summary>
		/// Ensures that the selected item is visible
		/// </summary>
		public bool EnsureVisible(int iIndex, int animationTimeout)
		{
			Size contentSize = ContentSize;
			Point newPos = ScrollPosition;
			if (animationTimeout < 0)
			{
				animationTimeout = m_animationDelay;
			}

			int	 row;
			int	 col;
			if (TouchScrollDirection == ScrollDirection.Horizontal)
			{
				col = iIndex / m_rows;
				row = iIndex % m_rows;
			}
			else
			{
				row = iIndex / m_columns;
				col = iIndex % m_columns;
			}

			newPos.X = CalculateVisibility(newPos.X, newPos.X - ViewOrigin.X, col, m_columns, CellSize.Width, contentSize.Width);
			newPos.Y = CalculateVisibility(newPos.Y, newPos.Y - ViewOrigin.Y, row, m_rows, CellSize.Height, contentSize.Height);
			if (newPos != ScrollPosition)
			{
				if (animationTimeout > 0)
					SetScrollPosition(newPos, animationTimeout);
				else
				{
					ScrollPosition = newPos;
					Invalidate();
				}
				return true;
			}
			return false;
		}

		private int CalculateVisibility(int pos, int y, int index, int count, int cellSize, int contentSize)
		{
			if (index >= 0 && index < count)
			{
				// Calculate boundaries
				int minIndex = y / cellSize;
				int maxIndex = (y + contentSize - 1) / cellSize;

				if (index < minIndex)
				{
					return index * cellSize;
				}
				else if (index > maxIndex)
				{
					int size = maxIndex - minIndex;
					index -= size - 1;
					if (index < 0)
						index = 0;
					return index * cellSize;
				}
			}

			return pos;
		}

		/// <summary>
		/// Gets/sets a value indicating whether the cell size should be aligned automatically with cells.
		/// </summary>
		public bool EnableAutoResizeCell
		{
			get
			{
				return HasFlags(ScrollViewFlags.AutoResizeCell);
			}
			set
			{
				if (SetFlags(ScrollViewFlags.AutoResizeCell, value))
				{
					ResetAutoCellSize(true);
				}
			}
		}

		/// <summary>
		/// The method forces recalcultion of auto resize, if enabled.
		/// </summary>
		/// <param name="bRecalculateDocument">
		/// If true, document will be recalculated. If false metrics will be recalculated in next change of environment.
		/// </param>
		public void ResetAutoCellSize(bool bRecalculateDocument)
		{
			if ((m_scrollViewFlags & ScrollViewFlags.AutoResizeCell) != 0)
			{
				m_AutoCellSize.Height = 0;
				if (bRecalculateDocument)
				{
					UpdateLayout();
				}
				else
				{
					SetFlags(ElementInternalFlags.LayoutUpdated, true);
				}
			}
		}
		#endregion Access to cells

		#region Selection


		/// <summary>
		///	Resets the scroll position.
		///	</summary>
		override public void ResetScrollPosition()
		{
			if (SelectedIndex != -1)
				SelectedIndex = -1;

			base.ResetScrollPosition();
		}

		/// <summary>
		///	Resets the ForeColor property to its default value.
		///	</summary>
		override public void ResetForeColor()
		{
			if (m_dataTemplate != null)
				m_dataTemplate.ResetForeColor();
			base.ResetForeColor();
		}

		/// <summary>
		///	Gets or sets the index of the currently selected cell.
		///	</summary>
		///	<value>
		///	The index of the currently selected cell. Defaults to -1 which indicates 
		///	that there is no currently selected cell.
		///	</value>
		///	<remarks>
		///	In this version only one selected cell is supported.
		///	</remarks>
		public int SelectedIndex
		{
			get { return m_selectedIndex; }
			set 
			{ 
				Select(value, false, -1);
			}
		}

		/// <summary>
		/// Gets or sets the currently selected data object.
		/// </summary>
		/// <value>
		/// The currently selected data object. Set to null if there is no currently selected cell.
		/// </value>
		public object SelectedItem
		{
			get
			{
				int selectedIndex = SelectedIndex;
				if (selectedIndex < 0)
					return null;

				if (BindingManager == null)
					return null;
				return BindingManager.List[SelectedIndex];
			}
			set
			{
				if (BindingManager != null && value != null)
				{
					object collectionItem = SelectedItem;
					if (collectionItem != value)
					{
						for (int i = 0; i < DataObjectCount; i++)
						{
							if (BindingManager.List[i] == value)
							{
								SelectedIndex = i;
								return;
							}
						}
					}
				}
				else
					SelectedIndex = -1;
			}
		}

		/// <summary>
		///	Selects the cell at a specified index.
		///	</summary>
		///	<param name="iIndex">The index of the cell to be selected.</param>
		///	<param name="ensureVisible">
		///	True if the selected cell should be made visible. False if it
		/// shouldn't.
		/// </param>
		public void Select(int iIndex, bool ensureVisible)
		{
			Select(iIndex, ensureVisible, -1);
		}

		internal bool ChangeSelection(int iIndex)
		{
			int oldIndex = SelectedIndex;

			if (DataObjectCount == 0)
			{
				iIndex = -1;
			}
			else if (DataObjectCount <= iIndex)
			{
				iIndex = DataObjectCount - 1;
			}

			if (iIndex != oldIndex)
			{
				// notify
				SelectedIndexChangingEventArgs e =
					new SelectedIndexChangingEventArgs(iIndex, oldIndex);

				OnSelectedIndexChanging(e);
				if (e.Cancel)
				{
					return false;
				}

				m_selectedIndex = iIndex;

				if (m_selectedIndex >= 0 && BindingManager != null)
				{
					BindingManager.Position = m_selectedIndex;
				}
			    return true;
			}
			return false;
		}

		/// <summary>
		/// Selects the cell at a specified index, optionally scrolling it into view and animating it.
		/// </summary>
		/// <param name="iIndex">The index of the cell to be selected.</param>
		/// <param name="ensureVisible">True if the selected cell should be made visible. False if it shouldn't.</param>
		/// <param name="animationDelay">The delay (in miliseconds) the animation should take or 0 to scroll without animation. -1 = default AnimationDelay.</param>
		public virtual bool Select(int iIndex, bool ensureVisible, int animationDelay)
		{
			int oldSelectedIndex = SelectedIndex;

			if (ChangeSelection(iIndex))
			{
				if (!IsLayoutSuspended && ElementContainer.Visible && !IsTemplate)
				{
					if (CanRedraw)
					{
						bool bRaint = false;
						if (oldSelectedIndex >= 0) // too much invalidation can cause problems
						{
							int newSelectedIndex = m_selectedIndex;
							m_selectedIndex = oldSelectedIndex;
							Invalidate(m_selectedIndex);

							ResetRowInfoCache(m_selectedIndex);

							m_selectedIndex = newSelectedIndex;
							bRaint = true;
						}
						
                        if (m_selectedIndex >= 0)
						{
							bRaint = true;
							ResetRowInfoCache(m_selectedIndex);
							if (!ensureVisible || !EnsureVisible(m_selectedIndex, animationDelay))
							{
								Invalidate(m_selectedIndex);
							}
							else
							{
								bRaint = false;
							}
							
                        }

						if (bRaint)
						{
							ElementContainer.Update();
						}
					}
				}
				else
					ResetRowInfoCache(m_selectedIndex);

				OnSelectedIndexChanged(EventArgs.Empty);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Notifier that is signaled when the selected cell in the list box is about to change.
		/// </summary>
		public event SelectedIndexChangingEventHandler SelectedIndexChanging;
		/// <summary>
		/// Notifies the control that the selected index changed.
		/// </summary>
		/// <param name="e">
		/// An SelectedIndexChangingEventArgs describing the event arguments.
		/// </param>
		virtual protected void OnSelectedIndexChanging(SelectedIndexChangingEventArgs e)
		{
			if (SelectedIndexChanging != null && !HasFlags(ScrollViewFlags.SelectionNtfLocked))
				SelectedIndexChanging(this, e);
		}

		/// <summary>
		///	Notifier that is signaled when the selected cell changes.
		///	</summary>
		///	<remarks>
		///	This event is take effect when cell is really selected meaning that
		///	cell Invalidation and ensure visibility is required.
		///	</remarks>
		public event EventHandler SelectedIndexChanged;
		/// <summary>
		///	Notifies the control that the selected cell has changed.
		///	</summary>
		/// <param name="e">
		/// An EventArgs describing the event arguments.
		/// </param>
		virtual protected void OnSelectedIndexChanged(EventArgs e)
		{
			if (SelectedIndexChanged != null && !HasFlags(ScrollViewFlags.SelectionNtfLocked))
				SelectedIndexChanged(this, e);
		}
		#endregion Selection

		#region Paint

		/// <summary>
		///	Draws the element to the given graphical context.
		///	</summary>
		///	<param name="e">The UIElement paint event arguments.</param>	
		///	<param name="pos">
		/// The position on which the element should be painted. This value is given 
		/// in parent's inner client coordinates in which the element's location is
		///	also measured.
		///	</param>
		internal override void DrawElement(UIPaintEventArgs e, 
			System.Drawing.Point pos)
		{
			if (HasFlags(ElementInternalFlags.LayoutUpdated))
				DoLayoutUpdate();
            ValidateLoopScroll();
			base.DrawElement(e, pos);
		}

		override protected void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Size itemSize	= CellSize;
			
			if (itemSize.Width <= 0 || itemSize.Height <= 0)
				return;

			Rectangle clip	= e.ClipRectangle;
			
			Point view = Point.Empty;
			
			int row;
			int col;
			
			bool bSelected;
			
			bSelected = false;
			
			view.X = CalculateDraw(out col, ScrollPosition.X, ViewOrigin.X, itemSize.Width, 
				m_columns, clip.Left, rect.Left);

			if (m_dynamicRowsList == null)
			{
				view.Y = CalculateDraw(out row, ScrollPosition.Y, ViewOrigin.Y, itemSize.Height,
					m_rows, clip.Top, rect.Top);
				
				int scrolledRow	= row + (rect.Top - view.Y) / itemSize.Height;

				m_topVisibleRow.Index			= scrolledRow;
				m_topVisibleRow.LogPosition	= scrolledRow * itemSize.Height;
				m_topVisibleRow.DevPosition	= view.Y + (row - scrolledRow) * itemSize.Height - rect.Top;
				

				m_bottomVisibleRow = row + (rect.Bottom - view.Y) / itemSize.Height;
				view.Offset(m_cellPadding.Left, m_cellPadding.Top);
				
				DrawItems(e, view, col, row,
					clip.Right, clip.Bottom, ref bSelected);
				if(bSelected && SelectedIndex >= 0)
				{
					DrawItems(e, view, col, row,
						clip.Right, clip.Bottom, ref bSelected);
				}
			}
			else
			{
				view.Y = CalculateDraw(out row, ScrollPosition.Y, ViewOrigin.Y, itemSize.Height,
					m_rows, clip.Top, rect.Top);

				int scrolledRow	= row + (rect.Top - view.Y) / itemSize.Height;

				m_topVisibleRow.Index		= scrolledRow;
				m_topVisibleRow.LogPosition	= scrolledRow * itemSize.Height;
				m_topVisibleRow.DevPosition	= view.Y + (row - scrolledRow) * itemSize.Height - rect.Top;
				
				m_bottomVisibleRow = row + (rect.Bottom - view.Y) / itemSize.Height;
				view.Offset(m_cellPadding.Left, m_cellPadding.Top);
				   		
				DrawItems(e, view, col, row,
					clip.Right, clip.Bottom, ref bSelected);
				
				m_bottomVisibleRow = row;
			}
		}
		
		internal override void ResetActualDrawObjects()
		{
			if (m_dataTemplate != null)
				m_dataTemplate.ResetActualDrawObjects();
			if (m_selectedDataTemplate != null)
				m_selectedDataTemplate.ResetActualDrawObjects();
			base.ResetActualDrawObjects ();
		}

		private void DrawItems(UIPaintEventArgs e, Point view, int col, int row,
			int maxX, int maxY, ref bool bSelected)
		{
			Rectangle clip			= e.ClipRectangle;
			Size itemSize			= CellSize;
			Size padding			= (Size) m_cellPadding;
			Size availableSize		= new Size(itemSize.Width - padding.Width, 
				itemSize.Height - padding.Height);

			bool bChecked = false;

			if (TouchScrollDirection == ScrollDirection.Horizontal)
			{	
				int initialY = view.Y;
				while (view.X < maxX)
				{
					int stepX = view.X + itemSize.Width;
					if (!LoopScrollIsEnabled)
					{
						// clip columns
						if (col >= m_columns)
							break;
						if (col < 0)
						{
							++col;
							view.X = stepX;
							continue;
						}
					}
					else
					{
						// normalize column
						if (col >= m_columns)
							col = 0;
					}
					view.Y = initialY;
					for (int rowIndex = row; view.Y < maxY && rowIndex < m_rows && ToIndex(rowIndex, col) < DataObjectCount; rowIndex++)
					{
						int index		= ToIndex(rowIndex, col);
						bool bCurrSel	= m_selectedIndex == index;
						if (bCurrSel)
							bChecked = true;
						
						if (bSelected && bCurrSel ||
							!bSelected && !bCurrSel)
						{
							UIControl cell = SelectTemplate(index);
							if (cell != null)
							{
								cell.SetPosition(view, availableSize);
								OnPaintCell(e, rowIndex, col, cell);
							}
						}
						view.Y = view.Y + itemSize.Height;
					}
					++col;
					view.X = stepX;
				}
			}
			else
			{	
				int initialX = view.X;
				int cellWidth = itemSize.Width;
				if (m_dynamicRowsList != null)
				{
					bChecked = false;
				}
				while (view.Y < maxY)
				{
					int stepY = view.Y + itemSize.Height;

					if (!LoopScrollIsEnabled)
					{
						// clip rows
						if (row >= m_rows)
							break;
						if (row < 0)
						{
							++row;
							view.Y = stepY;
							continue;
						}
					}
					else
					{
						// normalize row
						if (row >= m_rows)
							row = 0;
                    }


					view.X = initialX;
					if (m_dynamicRowsList == null)
					{
                        for (int colIndex = col; view.X < maxX && colIndex < m_columns; colIndex++)
                        {
							// clip columns
							int index		= ToIndex(row, colIndex);
							bool bCurrSel	= m_selectedIndex == index;
							if (bCurrSel)
								bChecked = true;
							
							if (bSelected && bCurrSel ||
								!bSelected && !bCurrSel)
							{
								UIControl cell = SelectTemplate(index);
								if (cell != null)
								{
									cell.SetPosition(view, availableSize);
									OnPaintCell(e, row, colIndex, cell);
								}
							}

							view.X = view.X + cellWidth;
						}
					}
					else
					{
						UIControl template = SelectTemplate(row);

						Size size = availableSize;
						m_dynamicRowsList.CalculateRowSize(e.Graphics, ref size, row, template);
						
						if (template != null)
						{
							template.SetPosition(view, size);
							OnPaintCell(e, row, 0, template);
						}
						stepY = view.Y + size.Height + padding.Height;
					}

					row++;
					view.Y = stepY;
				}
            }

			bSelected = bChecked;
			return;
		}

		virtual protected void OnPaintCell(UIPaintEventArgs e, int row, int col, UIControl template)
		{
			template.DrawElement(e, template.Bounds.Location);
		}

		private int CalculateDraw(out int row, int scrollPos, int viewOffset, int itemSize, 
			int rows, int minClip, int viewPos)
		{		
			if (minClip < viewPos)
				minClip = viewPos;

			row				= scrollPos / itemSize;
			
			int	pos =  -(scrollPos % itemSize);					
			
			pos				+= viewPos + viewOffset;
            int	orderDif	= pos - minClip;
			
            orderDif		= (orderDif + (itemSize - 1)) / itemSize;

			row				-= orderDif;

			pos				-= orderDif * itemSize; 

            if (row < 0)
			{                
				if(LoopScrollIsEnabled)
				{
					if(rows > 0)
					{
						int v = -row % rows;
						row = rows - v;
					}						
				}
				else
				{
					pos	= pos + (-row * itemSize);
					row = 0;
				}
			}
			return pos;
		}
      
		private void InitCacheRowInfo(Graphics gx, bool bMakeCalculations)
        {
            return;
		}

		internal int GetRealCellHeight(int iIndex)
		{
			return m_cellSize.Height;
		}

		private void ResetRowInfoCache(int iIndex)
		{
			return;
		}

		private void ResetRowInfoCache()
		{
			return;
		}


		// Row
		internal System.Drawing.Size MeasureTemplateSize(Graphics gx, int iIndex)
		{ 
			UIControl cell = SelectTemplate(iIndex);

			if (cell != null)
			{
				System.Drawing.Size availableSize = cell.Size;
				if (cell.VerticalAlignment == VAlignment.Stretch ||
					cell.HorizontalAlignment == HAlignment.Stretch)
				{
					if (cell.HorizontalAlignment == HAlignment.Stretch)
						availableSize.Width = MAX_CONTENT_SIZE;
					if (cell.VerticalAlignment == VAlignment.Stretch)
						availableSize.Height = MAX_CONTENT_SIZE;

					if (gx != null)
						availableSize = cell.Measure(gx, availableSize);
					else
					{
						using (Graphics tempGx = ElementContainer.CreateGraphics())
						{
							availableSize = cell.Measure(tempGx, availableSize);
						}
					}

					if (availableSize.IsEmpty)
						availableSize = m_cellSize;
				}
				return availableSize;
			}
			else
			{
				Size cellSize = m_cellSize;
				cellSize.Width -= m_cellPadding.Horizontal;
				cellSize.Height -= m_cellPadding.Vertical;
				return cellSize;
			}
		}

		/// <summary>
		/// Measure calculates the size required for cell.
		/// </summary>
		/// <returns>The approximate size.</returns>
		protected System.Drawing.Size MeasureCellSize()
		{
			UIControl cell = DataObjectCount > 0 ? SelectTemplate(0) : DataTemplate;
			ElementLayout layout = cell.Layout;
			if (layout.HorizontalAlignment != HAlignment.Stretch &&
				layout.VerticalAlignment != VAlignment.Stretch)
				return (System.Drawing.Size)layout.Size;

			Size availableSize = MaxContentSize;
			if (layout.HorizontalAlignment != HAlignment.Stretch)
				availableSize.Width = layout.Width;
			if (layout.VerticalAlignment != VAlignment.Stretch)
				availableSize.Height = layout.Height;

			return MeasureCellSize(availableSize);
		}

		/// <summary>
		/// Measures the maximal size of all cells.
		/// </summary>
		/// <param name="availableSize">Available size for subcells. Use size of MAX_CONTENT_SIZE
		/// if infinite space is allowed.</param>
		/// <returns>The approximate size of all cells.</returns>
		protected System.Drawing.Size MeasureCellSize(System.Drawing.Size availableSize)
		{
			System.Drawing.Size padding = (System.Drawing.Size)CellPadding;
			if (availableSize.Width == MAX_CONTENT_SIZE || availableSize.Height == MAX_CONTENT_SIZE)
			{
				if(availableSize.Width != MAX_CONTENT_SIZE)
					availableSize.Width -= padding.Width;
				if(availableSize.Height != MAX_CONTENT_SIZE)
					availableSize.Height -= padding.Height;

				Size measure = Size.Empty;

				if(ElementContainer != null)
				{
					using(Graphics gx = ElementContainer.CreateGraphics())
					{
						measure = MeasureCellSize(gx, availableSize);
					}
				}
				else
				{
					using(ScreenGraphics sgx = new ScreenGraphics())
					{
						measure = MeasureCellSize(sgx.Graphics, availableSize);
					}
				}

				if(availableSize.Width == MAX_CONTENT_SIZE)
					availableSize.Width = measure.Width;
				if(availableSize.Height == MAX_CONTENT_SIZE)
					availableSize.Height = measure.Height;
			}
			availableSize.Width += padding.Width;
			availableSize.Height += padding.Height;
			return availableSize;
		}

		/// <summary>
		/// Measures the maximal size of all cells.
		/// </summary>
		/// <param name="gx">A Graphics object that can be used to determine the text size.</param>
		/// <param name="availableSize">Available size for subcells. Use size of MAX_CONTENT_SIZE
		/// if infinite space is allowed, if width or height are finite then only upper bound is measured.</param>
		/// <returns>The approximate size of all cells.</returns>
		protected virtual System.Drawing.Size MeasureCellSize(Graphics gx, System.Drawing.Size availableSize)
		{
			if (DataObjectCount > 0)
			{
				Size maxSize = Size.Empty;

 				int measuredItems = DataObjectCount;
				if(availableSize.Width != MAX_CONTENT_SIZE)
				{
					// If width is finite then we limit measurement only
					// to first element.
					measuredItems = 1;
				}

				for (int i = 0; i < measuredItems; i++)
				{
					UIControl template = SelectTemplate(i);
					if (template != null)
					{
						Size measure = Size.Empty;
						if(!template.MeasureNeeded())
						{
							measure = template.Layout.Size;
						}
						if(measure.IsEmpty)
						{
							measure = template.Measure(gx, availableSize);
						}
						
						if(maxSize.Width < measure.Width)
							maxSize.Width = measure.Width;
						if(maxSize.Height < measure.Height)
							maxSize.Height = measure.Height;
					}
				}
				
				return maxSize;
			}
			else
				return Size.Empty;
		}


		/// <summary>
		/// translates Row and Col position to Index
		/// </summary>
		internal int ToIndex(int row, int col)
		{ 
			if (TouchScrollDirection == ScrollDirection.Horizontal)
			{	
				return col * m_rows + row;
			}
			else
			{	
				return row * m_columns + col;
			}
		}

		/// <summary>
		/// Gets the index of the cell with the specified coordinates.
		/// </summary>
		/// <param name="p">
		/// The x- and y-coordinate of the point inside the UIListView.
		/// </param>
		/// <returns>
		/// A zero-based index of the cell with the specified coordinates.
		/// </returns>
        public int PositionToIndex(System.Drawing.Point p)
		{
			int posVal;

			if (TouchScrollDirection == ScrollDirection.Vertical)
			{
				posVal = p.Y / m_cellSize.Height;
			}
			else
			{
				posVal = p.X / m_cellSize.Width;		 		
			}

			if (LoopScrollIsEnabled && DataObjectCount > 0)
			{
				int dataCount = DataObjectCount;
				if (posVal < 0)
				{
					posVal += 10 * dataCount;
				}
				posVal = posVal % dataCount;
			}

			return posVal;
		}

		/// <summary>
		/// Gets the Point coordinates of the starting corner of the cell.
		/// </summary>
		/// <remarks>
		/// Negative coordinates may exist if a scroll bar is shown and the user has scrolled.
		/// </remarks>
		/// <param name="iIndex">
		/// The zero-based index of the cell to get the corner coordinates.
		/// </param>
		/// <returns>
		/// A Point object with the upper-left corner coordinates for the cell.
		/// </returns>
		public System.Drawing.Point IndexToPosition(int iIndex)
		{ 
			int row;
			int col;

			if (TouchScrollDirection == ScrollDirection.Horizontal)
			{
				col = iIndex / m_rows;
				row = iIndex % m_rows;
			}
			else
			{
				row = iIndex / m_columns;
				col = iIndex % m_columns;		 		
			}
			return new System.Drawing.Point(col * m_cellSize.Width,  row * m_cellSize.Height);
		}
		#endregion Access to cells

		#region Event Handling

		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			if (m_dataTemplate != null)
				m_dataTemplate.ResetFont();
			base.OnFontChanged(fontOwner, font);

			if ((m_scrollViewFlags & ScrollViewFlags.AutoResizeCell) != 0 &&
				m_oldFontHeight != FontHeight)
				ResetAutoCellSize(true);
		}

		override protected void OnForeColorChanged()
		{
			if (m_dataTemplate != null)
			{
				m_dataTemplate.ForeColor = Color.Transparent;
				Invalidate();
			}
		}

		override public void ResetFont()
		{
			if (m_dataTemplate != null)
				m_dataTemplate.ResetFont();
			if (m_selectedDataTemplate != null)
				m_selectedDataTemplate.ResetFont();
			base.ResetFont();
		}

		#endregion Event Handling

		internal override void DoLayoutUpdate()
		{
			if (HasFlags(ElementInternalFlags.LayoutUpdated) &&
				!IsLayoutSuspended && !bLockDocRecalc)
			{
				bool bAutoResizeCell = HasFlags(ScrollViewFlags.AutoResizeCell);

				bLockDocRecalc = true;

				StopScroll();

				OnLayoutUpdated();

				SetFlags(ScrollViewFlags.AutoResizeCell, bAutoResizeCell);
            
				SetFlags(ElementInternalFlags.LayoutUpdated, false);

				bLockDocRecalc = false;
			}
		}

		protected internal override void OnLayoutUpdated()
		{
			m_columns = 1;
			m_rows = DataObjectCount;
			m_cellSize = GetOptimalCellSize();

			UpdateDocumentSize();
		}

		private void UpdateDocumentSize()
		{
			if (DataObjectCount > 0)
			{
				Size contentSize = ContentSize;
				ScrollDirection oldDirection = TouchScrollDirection;

				if (oldDirection == ScrollDirection.Horizontal)
				{
					int height = m_cellSize.Height;
					if (m_cellSize.Height == 0 && ElementContainer != null)
					{
						UIControl temp = SelectTemplate(-1);
						if (temp != null)
							height = temp.DesiredSize.Height;
					}

					m_cellSize.Width = m_AutoCellSize.Width;

					if (height > 0)
					{
						m_rows = contentSize.Height / height;
						if (m_rows <= 0)
							m_rows = 1;
						m_columns = (DataObjectCount + m_rows - 1) / m_rows;
					}
				}
				else
				{
					oldDirection = ScrollDirection.Vertical;
					if (contentSize.Width > m_cellSize.Width)
					{				
						if ((m_scrollViewFlags & ScrollViewFlags.AlignCellWidth)!=0)
							m_cellSize.Width = contentSize.Width / m_columns;
					}
					else if (contentSize.Width < m_cellSize.Width)
					{
						oldDirection = ScrollDirection.BothSingle;
					}
				}

				TouchScrollDirection = oldDirection;
			}

			if (TouchScrollDirection == ScrollDirection.BothSingle)
				SetDocument(m_rows, m_cellSize.Width, m_cellSize.Height, 1);
			else
            	SetDocument(m_rows, m_columns, m_cellSize.Height, m_cellSize.Width);
		}
	
		internal Size GetOptimalCellSize()
		{
			Size optCellSize = m_cellSize;
			if ((m_scrollViewFlags & ScrollViewFlags.AutoResizeCell) == ScrollViewFlags.AutoResizeCell || 
				m_AutoCellSize.Height == 0)
			{
				// recalc cell size
				if (DataObjectCount > 0)
				{
					if (m_AutoCellSize.Height == 0)
					{				
						m_AutoCellSize.Height = 1;
						m_AutoCellSize = MeasureCellSize();
						m_oldFontHeight = FontHeight; // for font-based cell resize
					}
					optCellSize = m_AutoCellSize;
				}
				else
				{				
					// we don't know the cell size
					return m_cellMinimumSize;
				}
			}

			if (optCellSize.Width < m_cellMinimumSize.Width)
				optCellSize.Width = m_cellMinimumSize.Width;
			if (optCellSize.Height < m_cellMinimumSize.Height)
				optCellSize.Height = m_cellMinimumSize.Height;

			return optCellSize;
		}

		override protected void OnResize(Size newCtrlSize)
		{
			if (m_cellSize.Height == 1)
			{
				// maintain mininmum even in auto resize mode.
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}

			if (HasFlags(ElementInternalFlags.LayoutUpdated))
				DoLayoutUpdate();
			else if (!IsLayoutSuspended)
				UpdateDocumentSize();
			
			base.OnResize(newCtrlSize);
		}

		override protected void OnParentChanged(EventArgs e)
		{
			if(ElementContainer != null)
				ResetAutoCellSize(true);
			base.OnParentChanged (e);
		}

		/// <summary>
		/// Scales all the child elements with Left, Top or Size in BoundsSpecified.
		/// </summary>
		/// <param name="factor">Scale factors.</param>
		/// <param name="specified">Defines which values should be scaled: Location, Size or both.</param>
		override protected void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			if ((int)specified != 0)
			{
				// scale element
				CellMinimumSize = new Size((int)(m_cellMinimumSize.Width * factor.Width), (int)(m_cellMinimumSize.Height * factor.Height));
				ResetAutoCellSize(false);
			}

			if (m_dataTemplate != null)
			{
				m_dataTemplate.Scale(factor, specified);
			}
			if (m_selectedDataTemplate != null)
			{
				m_selectedDataTemplate.Scale(factor, specified);
			}

			base.ScaleElement(factor, specified);
		}
		#region Mouse Events

		override protected internal void OnClick(UIMouseEventArgs e)
		{
			base.OnClick(e);

			if (HasFlags(ScrollViewFlags.IgnoreClick))
				return;

			Point p = e.ContentLocation;
			int nCell = GetCellAtPoint(p);
			Select(nCell, false);
		}

		/// <summary>
		/// Gets the index of the cell with the specified coordinates.
		/// </summary>
		/// <param name="p">The x- and y-coordinate of the point inside the control.</param>
		/// <returns>A zero-based index of the cell with the specified coordinates.</returns>     
		protected int GetCellAtPoint(Point p)
		{
			int row = 0;
			int col = 0;

			if(!GetCellAtPoint(p, ref row, ref col))
				return -1;

			return ToIndex(row, col);
		}

		/// <summary>
		/// Returns current cell bounds.
		/// </summary>
		/// <param name="p">Point in listview coordinates</param>
		/// <returns>Returns false if document is not loaded.</returns>
		protected bool GetCellAtPoint(Point p, ref int row, ref int column)
		{
			Size documentSize = DocumentSize;
			if (p.X < 0 || p.Y < 0 ||
				p.X >= documentSize.Width || p.Y >= documentSize.Height)
				return false;

			column = p.X/CellSize.Width;
			row = p.Y/CellSize.Height;

			return column >= 0 && column < m_columns &&
				row >= 0 && row < m_rows;
		}

		#endregion

		#region Keyboard

		override protected void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			if (e.Handled)
				return;

			switch (e.KeyCode)
			{
				case Keys.Up:
					if (m_selectedIndex > 0)
					{
						Select(m_selectedIndex - 1, true);
						e.Handled = true;
					}
					break;
				case Keys.Down:
					if (m_selectedIndex < DataObjectCount - 1)
					{
						Select(m_selectedIndex + 1, true);
						e.Handled = true;
					}
					break;
				case Keys.Return:
					OnClick(new UIMouseEventArgs(this));
					break;
				default:
					break;
			}
		}
		#endregion Mouse

		#region Default appearance

		internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
		{
			UIBrush b = p.Background;
			b.BackColor	= SystemColors.Window;

			b.BorderThickness = 1;
			b.BorderColor = SystemColors.WindowFrame;

			if (style != null)
			{
				UIStyle cellStyle;
				if ((cellStyle = style.AddElementStyle("DataTemplate")) != null)
				{
					cellStyle.Add("Padding", new Thickness(5, 3));  
					cellStyle.Add("TextAlignment", Alignment.MiddleLeft);

					UIBaseStyle s = cellStyle.AddTextStyle("NormalText");
					s.Add("ForeColor", SystemColors.ControlText);

					s = cellStyle.AddTextStyle("DisabledText");
					s.Add("ForeColor", SystemColors.GrayText);
				}

				if ((cellStyle = style.AddElementStyle("SelectedDataTemplate")) != null)
				{
					cellStyle.Add("Padding", new Thickness(5, 3));  
					cellStyle.Add("TextAlignment", Alignment.MiddleLeft);

					UIBaseStyle s = cellStyle.AddBrushStyle("NormalBackground");
					s.Add("BackColor", SystemColors.Highlight);

					s = cellStyle.AddTextStyle("NormalText");
					s.Add("ForeColor", SystemColors.HighlightText);
				}
			}
		}
		#endregion Default appearance
	}
}
