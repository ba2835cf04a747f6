using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Drawing;

using Renvaren.UIElements.Templates;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	/// <summary>
	/// UIColorList element represents list of color which user can choose from. It can be created in standard list mode (UIList),
    /// specified by custom color list or in color set mode.
	/// </summary>
	public class UIColorList : UIListView
	{
		private ColorInterface m_colorInterface;

        /// <summary>
        /// Initializes a new instance of the <see cref="UIColorList"/> class.
        /// </summary>
		public UIColorList()
		{
		}

		/// <inheritdoc />
		protected override void OnInitializeStyle(UIStyle style, string styleName)
		{
			m_colorInterface = new ColorInterface(this, ColorPickerMode.SimpleList, ColorInterface.DefaultColorBoxSize);

			base.OnInitializeStyle(style, styleName);
		}

		/// <summary>
		/// Gets or sets <see cref="ColorObject"/> of selected color.
		/// </summary>
		public virtual ColorObject SelectedColorObject
		{
			get
			{
				return m_colorInterface.GetSelectedColorObject(BindingManager);
			}
			set
			{
				SelectColor(value.Color, true, 0);
			}
		}

		/// <summary>
		/// Gets or sets selected color.
		/// </summary>
		public virtual Color SelectedColor
		{
			get
			{
				return m_colorInterface.GetSelectedColor(BindingManager);
			}
			set
			{
				SelectColor(value, true, 0);
			}
		}

		/// <summary>
		/// Gets name of selected color.
		/// </summary>
		public virtual string SelectedColorName
		{
			get
			{
				ColorObject c = SelectedColorObject;
				if(c.ColorName != null)
					return c.ColorName;
				return string.Empty;	
			}
		}

		/// <summary>
		/// Selects color
		/// </summary>
		/// <param name="value">Color to be selected.</param>
		/// <param name="ensureVisible">If true, scroll to selection.</param>
		/// <param name="animationDelay">Animation delay if ensureVisible is true.</param>
		public void SelectColor(Color value, bool ensureVisible, int animationDelay)
		{
			m_colorInterface.SelectColor(BindingManager, value,ensureVisible, animationDelay);
		}

		/// <summary>
		/// Returns or sets size of color box for standard mode.
		/// </summary>
		public Size ColorBoxSize
		{
			get
			{
				return m_colorInterface.ColorBoxSize;
			}
			set
			{
				m_colorInterface.ColorBoxSize = value;
			}
		}

		/// <summary>
		/// Gets or sets data template. If not provided UIColorItem template is used.
		/// </summary>
		public override UIControl DataTemplate
		{
			get
			{
				if(m_dataTemplate == null)
				{
                    DataTemplate = m_colorInterface.CreateDataTemplate();
                }
				return m_dataTemplate;
			}
			set
			{
				base.DataTemplate = value;
			}
		}

		/// <summary>
		/// Gets or sets selected data template. If not provided UIColorItem template is used.
		/// </summary>
		public override UIControl SelectedDataTemplate
		{
            get
            {
                if (m_selectedDataTemplate == null)
                {
                    SelectedDataTemplate = m_colorInterface.CreateSelectedDataTemplate();
                }
                return m_selectedDataTemplate;
            }
            set
            {
                base.SelectedDataTemplate = value;
            }
		}

		/// <summary>
		/// Gets or sets the color mode.
		/// </summary>
		/// <value>
		/// 	<see cref="Renvaren.UIElements.ColorPickerMode"/>
		/// </value>
		public ColorPickerMode ColorMode
		{
			get
			{
				return m_colorInterface.m_colorPickerMode;
			}
			set
			{
                if (m_colorInterface.m_colorPickerMode != value)
                {
                    UIControl tempDataTemplate = m_dataTemplate;
                    UIControl tempSelecetedDataTemplate = m_selectedDataTemplate;
                    if (value == ColorPickerMode.UserDefined)
                        m_colorInterface = new ColorInterface(this, (ColorList)DataSource, m_colorInterface.ColorBoxSize);
                    else
                        m_colorInterface = new ColorInterface(this, value, m_colorInterface.ColorBoxSize);
						
					if (m_dataTemplate != null)
					{
						m_dataTemplate = null;
						SetTemplate(DataTemplate, tempDataTemplate);
					}
					if (m_selectedDataTemplate != null)
					{
						m_selectedDataTemplate = null;
						SetTemplate(SelectedDataTemplate, tempSelecetedDataTemplate);
					}
					ResetAutoCellSize(true);
				}
			}
		}

		/// <inheritdoc />
		public override object DataSource
		{
			get
			{
				return base.DataSource;
			}
			set
			{
				if (!(value is ColorList))
					throw new ArgumentException("Data source must be ColorList type");
				base.DataSource = value;
			}
		}

		/// <summary>
		/// Gets or sets <see cref="Renvaren.UIElements.ColorList"/> used as data source.
		/// </summary>
		public ColorList CustomColorList
		{
			get
			{
				return (ColorList)base.DataSource;
			}
			set
			{
				if (value == null)
					throw new ArgumentException("Data source must be ColorList type");
				m_colorInterface = new ColorInterface(this, value, m_colorInterface.ColorBoxSize);
				base.DataSource = value;
			}
		}

		private void SetTemplate(UIControl item, UIElement oldTemplate)
		{
			if (oldTemplate != null)
			{
				UIStyle defStyle = (UIStyle)oldTemplate.Style;
				UIStyle tempStyle = defStyle;
				if (defStyle != null && !object.ReferenceEquals(tempStyle, item.Style))
					tempStyle.ApplyStyle(item);
				oldTemplate.Dispose();
			}
		}

		/// <summary>
		/// Gets or sets whether a color name string will be drawn instead of color box in list.
		/// </summary>
		public bool ShowColorName
		{
			get
			{
				return m_colorInterface.ShowColorName;
			}
			set
			{
				m_colorInterface.ShowColorName = value;
			}
		}

		/// <inheritdoc />
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
			if(specified != BoundsSpecified.None)
			{
				Size s = m_colorInterface.ColorBoxSize;
				m_colorInterface.m_colorBoxSize = new Size((int)(s.Width * factor.Width), (int)(s.Height * factor.Height));
												
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}
		}
		
		/// <inheritdoc />
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			bool updated = false;
			int oldSelIndex = this.SelectedIndex;
			if (ColorMode == ColorPickerMode.ColorSets)
			{
				int dataIndex = GetCellAtPoint(e.ContainerLocation);
				if (dataIndex >= 0 && SelectedDataTemplate is UIColorSet)
				{
					Rectangle r = Rectangle.Empty;
					if (IsVisible(dataIndex, ref r))
					{
						SelectTemplateData((UIColorSet)SelectedDataTemplate, dataIndex);
						((UIColorSet)SelectedDataTemplate).SetPosition(r.Location, r.Size);
						int index = ((UIColorSet)SelectedDataTemplate).GetCellAtPoint(e.ContainerLocation.X, e.ContainerLocation.Y);
						updated = (((UIColorSet)SelectedDataTemplate).SelectedIndex != index);
						((UIColorSet)SelectedDataTemplate).SelectedIndex = index;
					}
				}
			}
			base.OnClick(e);

			if (oldSelIndex == SelectedIndex && updated)
				{
					Invalidate(SelectedIndex);
					OnSelectedIndexChanged(EventArgs.Empty);
				}

			if (this.ElementContainer != null)
				this.ElementContainer.Update();
		}
	}
}
