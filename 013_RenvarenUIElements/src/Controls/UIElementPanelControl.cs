using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements.Controls
{
	#region UIElementPanelControl
	/// <summary>
	/// This control is a container for <see cref="UIElement"/>s.
	/// </summary>
	public class UIElementPanelControl : UIElementControl
	{
		UIPanel m_panel;
		PanelType m_panelType;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIElementPanelControl"/> class.
		/// </summary>
		public UIElementPanelControl() : base(new UIPanel())
		{
			m_panel = (UIPanel)UIControl;
			this.Size = new System.Drawing.Size(200, 200);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIElementPanelControl"/> class with the specified <see cref="UIPanel"/>.
		/// </summary>
		/// <param name="panel">Specifies the <see cref="UIPanel"/> that will be hosted by the control.</param>
		public UIElementPanelControl(UIPanel panel) : base(panel)
		{
			m_panel = (UIPanel)UIControl;
			this.Size = new System.Drawing.Size(200, 200);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIElementPanelControl"/> class with the specified <see cref="PanelType"/>.
		/// </summary>
		/// <param name="panelType">Specifies the <see cref="PanelType"/> of the <see cref="UIPanel"/> that will be hosted by the control.</param>
		public UIElementPanelControl(PanelType panelType) : base(CreatePanel(panelType))
		{
			m_panelType = panelType;
			m_panel = (UIPanel)UIControl;
			this.Size = new System.Drawing.Size(200, 200);
		}

		/// <summary>
		/// Gets or sets a value indicating the hosted <see cref="UIControl"/> instance.
		/// </summary>
		public override UIControl UIControl
		{
			get
			{
				return base.UIControl;
			}
			set
			{
				if (value == null || !(value is UIPanel))
				{
					throw new ArgumentException("ElementCtrl must be UIPanel");
				}
				this.Panel = (UIPanel)value;
			}
		}

		/// <summary>
		/// Gets collection of <see cref="UIElement"/> instances currently associated with the control. 
		/// </summary>
		public UIElement.UIElementCollection Children
		{
			get
			{
				if (m_panel == null) { return null; }
				return m_panel.Children;
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates the hosted <see cref="UIPanel"/> instance. Throws an exception if this value is null.
		/// </summary>
		/// <exception cref="ArgumentException">Thrown if value=null.</exception>
		public UIPanel Panel
		{
			get { return m_panel; }
			set
			{
				if (value == null)
				{
					throw new ArgumentException("Panel value can't be null.");
				}
				if (m_panel != null)
				{
					m_panel.Dispose();
				}
				m_panel = value;
				m_elementCtrl = m_panel;
				m_panel.SetContainer(this, null);
				m_panel.Rearrange();
			}
		}

		internal static UIPanel CreatePanel(PanelType type)
		{
			switch (type)
			{
				case PanelType.StackPanel:
					return new UIStackPanel();
				case PanelType.WrapPanel:
					return new UIWrapPanel();
				case PanelType.UniformGrid:
					return new UIUniformGrid();
				case PanelType.Grid:
					return new UIGridPanel();
				default:
					return new UIPanel();
			}
		}

		/// <summary>
		/// Gets or sets the type of the panel.
		/// </summary>
		public PanelType PanelType
		{
			get { return m_panelType; }
			set
			{
				if (m_panelType != value)
				{
					UIPanel panel = null;
					m_panelType = value;
					if (m_panelType == PanelType.StackPanel) { panel = new UIStackPanel(m_panel); }
					else if (m_panelType == PanelType.WrapPanel) { panel = new UIWrapPanel(m_panel); }
					else if (m_panelType == PanelType.UniformGrid) { panel = new UIUniformGrid(m_panel); }
					else if (m_panelType == PanelType.Grid) { panel = new UIGridPanel(m_panel); }
					else { panel = new UIPanel(m_panel); }

					panel.MoveElements(m_panel);

					Panel = panel;
				}
			}
		}
	}

	#endregion
}
