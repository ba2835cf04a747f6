using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements.Controls
{
	/// <summary>
	/// Represents the WinForms UIRollerPanel control.
	/// See the Mobile Device Edition developer's guide for more information.
	/// </summary>
	public class UIRollerPanelControl : UIElementControl
	{
		internal UIRollerPanel m_rollerPanel;

		internal UIRollerPanelControl(UIRollerPanel ctrl) : base(ctrl)
		{
			this.m_rollerPanel = ctrl;
		}



		/// <summary>
		/// Initializes a new instance of the <see cref="UIRollerPanelControl"/>.
		/// </summary>
		public UIRollerPanelControl() : base(new UIRollerPanel())
		{
			this.m_rollerPanel = (UIRollerPanel) this.UIControl;
		}

		///<summary>
		///Gets an Element object that references the Element wrapped by the control.
		///</summary>
		public UIRollerPanel RollerPanel
		{
			get { return this.m_rollerPanel; }
		}

		///<summary>
		///Gets the collection of all rollers containted in the options view.
		///</summary>
		public UIRollerPanel.UIRollerCollection Rollers
		{
			get { return m_rollerPanel.Rollers; }
		}

		/// <summary>
		/// Gets or sets the time (in milliseconds) used to calculate the
		/// releasing velocity of a point (drag speed) for touch-scroll gesture.
		/// </summary>
		public int TouchScrollFriction
		{
			get { return m_rollerPanel.TouchScrollFriction; }
			set { m_rollerPanel.TouchScrollFriction = value; }
		}



		///<summary>
		///Gets or sets a value indicating whether the size of the element is
		///calculated based on the size of its content and size of child elements.
		///</summary>
		///<returns>
		///true if the element's size is automatically calculated; otherwise, false.
		///</returns>
		public bool AutoSize
		{
			get { return m_rollerPanel.AutoSize; }
			set { m_rollerPanel.AutoSize = value; }
		}

		///<summary>
		///Gets or sets a value indicating whether roller title is shown.
		///</summary>
		///<returns>
		///true if the roller title is shown; false if the roller title is not shown.
		///</returns>
		public bool ShowRollerTitles
		{
			get { return m_rollerPanel.ShowRollerTitles; }
			set { m_rollerPanel.ShowRollerTitles = value; }
		}

		/// <summary>
		/// The background color of the roller panel title.
		/// </summary>
		public Color TitleBackColor
		{
			get { return m_rollerPanel.TitleBackColor; }
			set { m_rollerPanel.TitleBackColor = value; }
		}
		/// <summary>
		/// The foreground color of the roller panel title.
		/// </summary>
		public Color TitleForeColor
		{
			get { return m_rollerPanel.TitleForeColor; }
			set { m_rollerPanel.TitleForeColor = value; }
		}

		/// <summary>
		/// Font used to draw roller panel titl.
		/// </summary>
		public Font TitleFont
		{
			get { return m_rollerPanel.TitleFont; }
			set { m_rollerPanel.TitleFont = value; }
		}

		/// <summary>
		/// Determines the background of a roller column cell.
		/// </summary>
		public UIBrush RollerBackground
		{
			get { return m_rollerPanel.RollerBackground; }
			set { m_rollerPanel.RollerBackground = value; }
		}

		/// <summary>
		/// The foreground color that is drawn below a roller's selection indicator.
		/// </summary>
		public Color SelectedForeColor
		{
			get { return m_rollerPanel.SelectedForeColor; }
			set { m_rollerPanel.SelectedForeColor = value; }
		}

		/// <summary>
		/// Determines the minumum allowed size of a roller column cell.
		/// </summary>
		public Size CellMinimumSize
		{
			get { return m_rollerPanel.CellMinimumSize; }
			set { m_rollerPanel.CellMinimumSize = value; }
		}



		///<summary>
		///Occurs when the panel selection changes.
		///</summary>
		public event EventHandler SelectionChanged
		{
			add { m_rollerPanel.SelectionChanged += value; }
			remove { m_rollerPanel.SelectionChanged -= value; }
		}
	}
}
