using System.Windows.Forms;

namespace Renvaren.UIElements.Controls
{
	/// <summary>
	/// Represents the UIOptionView control.
	/// See the Mobile Device Edition developer's guide for more information.
	/// </summary>
	public class UIOptionViewControl : UIElementControl
	{
		private UIOptionView m_optionView;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIOptionViewControl"/>.
		/// </summary>
		public UIOptionViewControl()
			: base(new UIOptionView())
		{
			m_optionView = (UIOptionView) UIControl;
		}

		/// <summary>
		/// Gets or sets if section titles are shown.
		/// </summary>
		/// <returns>
		/// true if the section titles are shown; otherwise, false.
		/// </returns>
		public bool ShowSectionTitles
		{
			get { return m_optionView.ShowSectionTitles; }
			set { m_optionView.ShowSectionTitles = value; }
		}

		/// <summary>
		/// Gets or sets if icons are shown.
		/// </summary>
		/// <returns>
		/// true if the icons are shown; otherwise, false.
		/// </returns>
		public bool ShowIcons
		{
			get { return m_optionView.ShowIcons; }
			set { m_optionView.ShowIcons = value; }
		}

		/// <summary>
		/// Gets or sets the animation delay time
		/// </summary>
		/// <returns>Animation delay time in milliseconds</returns>
		public int PageAnimationDelay
		{
			get { return m_optionView.PageAnimationDelay; }
			set { m_optionView.PageAnimationDelay = value; }
		}

		/// <summary>
		/// Gets or sets the height of a row in the option view
		/// </summary>
		/// <returns>Height of row</returns>
		public int RowHeight
		{
			get { return m_optionView.RowHeight; }
			set { m_optionView.RowHeight = value; }
		}

		/// <summary>
		/// Gets the collection of all sections contained in the options view.
		/// </summary>
		public OptionSectionCollection Sections
		{
			get { return m_optionView.Sections; }
		}

		/// <summary>
		/// Switches to the initially assigned root page.
		/// </summary>
		public bool BackToHomePage()
		{
			return m_optionView.BackToHomePage();
		}

		/// <summary>
		/// Goes back to the previous page.
		/// </summary>
		public bool BackToPreviousPage()
		{
			return m_optionView.BackToPreviousPage();
		}

		/// <summary>
		/// Occcurs before a new page of the option view is shown.
		/// </summary>
		public event UIOptionActionEventArgsHandler OptionPageChanging
		{
			add { m_optionView.OptionPageChanging += value; }
			remove { m_optionView.OptionPageChanging -= value; }
		}

		/// <summary>
		/// Occurs after a new page of the option view has been shown.
		/// </summary>
		public event UIOptionActionEventArgsHandler OptionPageChanged 
		{
			add { m_optionView.OptionPageChanged += value; }
			remove { m_optionView.OptionPageChanged -= value; }
		}

		/// <summary>
		/// Occurs when a option view button changes to Pressed state or when other event causes this state to change.
		/// </summary>
		public event UIOptionActionEventArgsHandler ButtonStateChanging
		{
			add { m_optionView.ButtonStateChanging += value; }
			remove { m_optionView.ButtonStateChanging -= value; }
		}

		/// <summary>
		/// Occurs when a option view button changes to Pressed state or when other event causes this state to change.
		/// </summary>
		public event UIOptionActionEventArgsHandler ButtonStateChanged
		{
			add { m_optionView.ButtonStateChanged += value; }
			remove { m_optionView.ButtonStateChanged -= value; }
		}


	}
}
