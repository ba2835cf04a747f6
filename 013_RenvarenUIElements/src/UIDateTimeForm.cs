using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;
using System.Globalization;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a dropdown control which will display date and time in calendar format (1 piece per field).
	/// </summary>
	/// <remarks>Set ValueChanged to get autmaticaly updated Date.</remarks>
	[DesignTimeVisible(false)]
	public class UIDateTimeForm : UIPanel
	{
		private UIDateTimeRoller m_dateTimeRoller;
		private UIButton m_buttonToday;
		private UIButton m_buttonNone;
		private UILabel m_title;
		private bool m_bTodayChanged;
		private bool m_IsNone;
		private bool m_enableMergedDayMonthRoller;
		private string m_noneValueText;
		private bool m_bInitialized;
		private DateTime m_today = DateTime.Today;
		private Size m_minFormSize = Size.Empty;
		private Size m_buttonSize = new Size(Constants.DPIScaleX(70), Constants.DPIScaleY(25));
		private DateTimePickerFormat m_format = DateTimePickerFormat.Long;
		private string m_customFormat = string.Empty;
		private DateTimeTitleMode m_dateTimeTitleMode = DateTimeTitleMode.Default;
		private string m_dateTimeTitleFormat = "{1}";

		/// <summary>
		/// Initializes a new instance of <see cref="UIDateTimeForm"/> class with default settings.
		/// </summary>
		public UIDateTimeForm()
		{
		}

		/// <summary>
		/// Gets or sets the format of the date and time.
		/// </summary>
		public DateTimePickerFormat Format
		{
			get
			{
				return this.m_format;
			}
			set
			{
				if (this.m_format != value)
				{
					this.m_format = value;
					if (this.DateTimeRoller != null)
					{
						this.DateTimeRoller.Format = this.m_format;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the custom date and time format string.
		/// </summary>
		public string CustomFormat
		{
			get
			{
				return this.m_customFormat;
			}
			set
			{
				if (value != this.m_customFormat)
				{
					this.m_customFormat = value;
					if (string.IsNullOrEmpty(this.m_customFormat) && this.m_format == DateTimePickerFormat.Custom)
					{
						this.Format = DateTimePickerFormat.Long;
					}
					else if (!string.IsNullOrEmpty(this.m_customFormat))
					{
						this.Format = DateTimePickerFormat.Custom;
					}
					if (this.DateTimeRoller != null && this.Format == DateTimePickerFormat.Custom)
					{
						this.DateTimeRoller.CustomFormat = this.m_customFormat;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether day and month are shown in one roller.
		/// </summary>
		public bool EnableMergedDayMonthRoller
		{
			get
			{
				return this.m_enableMergedDayMonthRoller;
			}
			set
			{
				if (value != this.m_enableMergedDayMonthRoller)
				{
					this.m_enableMergedDayMonthRoller = value;
					if (this.DateTimeRoller != null)
					{
						this.DateTimeRoller.EnableMergedDayMonthRoller = value;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the date time format info.
		/// </summary>
		public DateTimeFormatInfo DateTimeFormatInfo
		{
			get
			{
				return this.DateTimeRoller.DateTimeFormatInfo;
			}
			set
			{
				this.DateTimeRoller.DateTimeFormatInfo = value;
			}
		}

		/// <summary>
		/// Gets the title label.
		/// </summary>
		public UILabel Title
		{
			get
			{
				if (this.m_title == null)
				{
					UILabel title = new UILabel();
					title.Name = "Title";
					title.VerticalAlignment = VAlignment.Top;
					title.HorizontalAlignment = HAlignment.Stretch;
					title.Padding = new Thickness(0, 0, 0, 5);
					title.Font = new Font("Tahoma", 12f, FontStyle.Regular);
					title.ForeColor = SystemColors.ControlDark;
					title.TextAlignment = Alignment.TopLeft;
					this.m_title = title;
					this.Children.Add(this.m_title);
				}
				return this.m_title;
			}
		}

		/// <summary>
		/// Gets or sets the text displayed for the none value.
		/// </summary>
		public string NoneValueText
		{
			get
			{
				if (this.m_noneValueText != null)
				{
					return this.m_noneValueText;
				}
				return this.NoneButton.Text;
			}
			set
			{
				this.m_noneValueText = value;
			}
		}

		/// <summary>
		/// Gets or sets the title mode.
		/// </summary>
		public DateTimeTitleMode TitleMode
		{
			get
			{
				return this.m_dateTimeTitleMode;
			}
			set
			{
				if (this.m_dateTimeTitleMode != value)
				{
					this.m_dateTimeTitleMode = value;
					this.Title.Text = this.TitleText;
					this.Invalidate();
				}
			}
		}

		private DateTimeTitleMode TitleModeInternal
		{
			get
			{
				if (this.m_dateTimeTitleMode == DateTimeTitleMode.Default)
				{
					if (!this.DateTimeRoller.IsTimeControl)
					{
						return DateTimeTitleMode.DayName;
					}
					return DateTimeTitleMode.None;
				}
				return this.m_dateTimeTitleMode;
			}
		}

		/// <summary>
		/// Gets or sets the format of the custom title.
		/// </summary>
		public string TitleFormat
		{
			get
			{
				return this.m_dateTimeTitleFormat;
			}
			set
			{
				if (this.m_dateTimeTitleFormat != value)
				{
					this.m_dateTimeTitleFormat = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets the title text according to the title mode.
		/// </summary>
		public string TitleText
		{
			get
			{
				switch (this.TitleModeInternal)
				{
					case DateTimeTitleMode.CurrentDate:
						return DateTime.Now.ToLocalTime().ToLongDateString();
					case DateTimeTitleMode.CurrentTime:
						return DateTime.Now.ToLocalTime().ToShortTimeString();
					case DateTimeTitleMode.DayName:
						return this.Value.ToString("dddd");
					case DateTimeTitleMode.Custom:
						return string.Format(this.m_dateTimeTitleFormat, DateTime.Now, this.Value);
					default:
						return string.Empty;
				}
			}
		}

		/// <summary>
		/// Gets the minimal size of the form.
		/// </summary>
		public Size MinimalFormSize
		{
			get
			{
				return this.m_minFormSize;
			}
		}

		/// <summary>
		/// Creates and arranges the child elements.
		/// </summary>
		public virtual void InitializeComponent()
		{
			if (!this.m_bInitialized)
			{
				this.m_bInitialized = true;
				this.ElementContainer.Hide();
				this.ElementContainer.SuspendElementLayout();
				this.Children.Add(this.DateTimeRoller);
				this.m_dateTimeRoller.InitializeComponent();
				this.OnInitializeStyle();
				this.ElementContainer.ResumeElementLayout(true);
				this.Rearrange();
				this.m_minFormSize = this.m_dateTimeRoller.Bounds.Size;
				if (this.TitleModeInternal != DateTimeTitleMode.None)
				{
					this.m_minFormSize.Height += this.m_title.Padding.Vertical + this.m_title.FontHeight;
				}
				if (!this.m_dateTimeRoller.IsTimeControl)
				{
					this.m_minFormSize.Height += this.Padding.Top + this.m_buttonSize.Height;
				}
				this.m_minFormSize = this.CorrectMeasure(this.m_minFormSize);
				this.Size = this.m_minFormSize;
				this.ElementContainer.Show();
			}
		}

		private void OnInitializeStyle()
		{
			int titleHeight = 0;
			if (this.m_dateTimeRoller != null)
			{
				this.m_dateTimeRoller.Name = "DateTimeContainer";
				Size rollerSize = this.m_dateTimeRoller.Size;
				if (this.m_title == null)
				{
					this.m_title = this.Title;
				}
				titleHeight = this.m_title.Padding.Vertical + this.m_title.FontHeight;
				this.m_title.Layout = new ElementLayout(HAlignment.Stretch, VAlignment.Top, 0, 0, 0, 0, 0, titleHeight);
				if (this.TitleModeInternal != DateTimeTitleMode.None)
				{
					this.m_title.Height = titleHeight;
				}
				else
				{
					titleHeight = 0;
					this.m_title.Visible = false;
				}
				if (!this.m_dateTimeRoller.IsTimeControl)
				{
					this.Children.Add(this.NoneButton);
					this.m_buttonNone.Click += new UIMouseEventHandler(this.OnDatePicker_NoneButtonPressed);
					this.Children.Add(this.TodayButton);
					if (!this.m_buttonNone.ElementIsVisible)
					{
						this.m_buttonToday.HorizontalAlignment = HAlignment.Center;
					}
					this.m_buttonToday.Click += new UIMouseEventHandler(this.OnDatePicker_TodayButtonPressed);
				}
				ElementLayout rollerLayout = new ElementLayout(new Rectangle(0, titleHeight, rollerSize.Width, rollerSize.Height));
				rollerLayout.VerticalAlignment = VAlignment.Top;
				rollerLayout.HorizontalAlignment = HAlignment.Center;
				this.m_dateTimeRoller.Layout = rollerLayout;
				this.m_dateTimeRoller.SelectionChanged += new EventHandler(this.OnSelectionChanged);
				DateTimeTitleMode mode = this.TitleModeInternal;
				if (mode == DateTimeTitleMode.DayName || mode == DateTimeTitleMode.Custom)
				{
					this.Title.Text = this.TitleText;
				}
			}
		}

		/// <summary>
		/// Gets the date time roller.
		/// </summary>
		public UIDateTimeRoller DateTimeRoller
		{
			get
			{
				if (this.m_dateTimeRoller == null)
				{
					UIDateTimeRoller roller = new UIDateTimeRoller();
					roller.EnableMergedDayMonthRoller = this.m_enableMergedDayMonthRoller;
					roller.Format = this.Format;
					this.m_dateTimeRoller = roller;
					if (this.m_customFormat != null)
					{
						this.m_dateTimeRoller.CustomFormat = this.m_customFormat;
					}
				}
				return this.m_dateTimeRoller;
			}
		}

		/// <summary>
		/// Gets the Today button.
		/// </summary>
		public UIButton TodayButton
		{
			get
			{
				if (this.m_buttonToday == null)
				{
					UIButton button = new UIButton();
					button.Text = "Today";
					button.Name = "ButtonToday";
					ElementLayout layout = new ElementLayout();
					layout.Size = this.m_buttonSize;
					layout.HorizontalAlignment = HAlignment.Left;
					layout.VerticalAlignment = VAlignment.Bottom;
					button.Layout = layout;
					this.m_buttonToday = button;
				}
				return this.m_buttonToday;
			}
		}

		/// <summary>
		/// Gets the None button.
		/// </summary>
		public UIButton NoneButton
		{
			get
			{
				if (this.m_buttonNone == null)
				{
					UIButton button = new UIButton();
					button.Text = "None";
					button.Name = "ButtonNone";
					button.Visible = false;
					ElementLayout layout = new ElementLayout();
					layout.Size = this.m_buttonSize;
					layout.HorizontalAlignment = HAlignment.Right;
					layout.VerticalAlignment = VAlignment.Bottom;
					button.Layout = layout;
					this.m_buttonNone = button;
				}
				return this.m_buttonNone;
			}
		}

		/// <summary>
		/// Gets or sets the width of the buttons.
		/// </summary>
		public int ButtonWidth
		{
			get
			{
				return this.m_buttonSize.Width;
			}
			set
			{
				if (this.m_buttonSize.Width != value)
				{
					this.m_buttonSize = new Size(Constants.DPIScaleX(value), this.m_buttonSize.Height);
					if (this.m_buttonNone != null)
					{
						this.m_buttonNone.Size = this.m_buttonSize;
					}
					if (this.m_buttonToday != null)
					{
						this.m_buttonToday.Size = this.m_buttonSize;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the size of the buttons.
		/// </summary>
		public Size ButtonSize
		{
			get
			{
				return this.m_buttonSize;
			}
			set
			{
				if (this.m_buttonSize != value)
				{
					this.m_buttonSize = new Size(Constants.DPIScaleX(value.Width), Constants.DPIScaleY(value.Height));
					if (this.m_buttonNone != null)
					{
						this.m_buttonNone.Size = this.m_buttonSize;
					}
					if (this.m_buttonToday != null)
					{
						this.m_buttonToday.Size = this.m_buttonSize;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected date and time.
		/// </summary>
		public DateTime Value
		{
			get
			{
				if (this.m_dateTimeRoller == null)
				{
					return DateTime.Now;
				}
				return this.m_dateTimeRoller.Value;
			}
			set
			{
				this.DateTimeRoller.Value = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the None button was pressed.
		/// </summary>
		public bool IsNone
		{
			get
			{
				return this.m_IsNone;
			}
			set
			{
				this.m_IsNone = value;
			}
		}

		/// <summary>
		/// Gets or sets the date set by the Today button.
		/// </summary>
		public DateTime TodayDate
		{
			get
			{
				if (this.m_bTodayChanged)
				{
					return this.m_today;
				}
				if (this.m_dateTimeRoller != null && (this.m_dateTimeRoller.m_rollerType & UIDateTimeRoller.RollerType.TimeRoller) != UIDateTimeRoller.RollerType.TimeRoller)
				{
					return DateTime.Today;
				}
				return DateTime.Now;
			}
			set
			{
				if (value != DateTime.Today)
				{
					this.m_bTodayChanged = true;
				}
				else
				{
					this.m_bTodayChanged = false;
				}
				if (value != this.m_today)
				{
					this.m_today = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Occurs when the None button is pressed.
		/// </summary>
		public event EventHandler NoneButtonPressed;

		/// <summary>
		/// Occurs when the Today button is pressed.
		/// </summary>
		public event EventHandler TodayButtonPressed;

		/// <summary>
		/// Raises the <see cref="NoneButtonPressed"/> event.
		/// </summary>
		protected virtual void OnNoneButtonPressed(EventArgs e)
		{
			if (this.NoneButtonPressed != null)
			{
				this.NoneButtonPressed(this, e);
			}
		}

		/// <summary>
		/// Raises the <see cref="TodayButtonPressed"/> event.
		/// </summary>
		protected virtual void OnTodayButtonPressed(EventArgs e)
		{
			if (this.TodayButtonPressed != null)
			{
				this.TodayButtonPressed(this, e);
			}
		}

		internal void CloseUp()
		{
			if (this.DateTimeRoller != null)
			{
				this.DateTimeRoller.StopScroll();
			}
		}

		/// <summary>
		/// Occurs when the value changes.
		/// </summary>
		public event EventHandler ValueChanged;

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			this.m_IsNone = false;
			DateTimeTitleMode mode = this.TitleModeInternal;
			if (mode == DateTimeTitleMode.DayName || mode == DateTimeTitleMode.Custom)
			{
				this.Title.Text = this.TitleText;
			}
			if (this.ValueChanged != null)
			{
				this.ValueChanged(this, e);
			}
		}

		private void OnDatePicker_NoneButtonPressed(object sender, UIMouseEventArgs e)
		{
			this.m_IsNone = true;
			this.OnNoneButtonPressed(e);
		}

		private void OnDatePicker_TodayButtonPressed(object sender, UIMouseEventArgs e)
		{
			this.m_IsNone = false;
			this.DateTimeRoller.Set(this.TodayDate, 0);
			this.OnTodayButtonPressed(e);
		}

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			if (this.m_dateTimeRoller == null || this.Children.Count == 0)
			{
				this.InitializeComponent();
			}
			base.DrawElement(e, pos);
		}

		/// <summary>
		/// Occurs when the form itself is clicked outside of its child elements.
		/// </summary>
		public event EventHandler ClickOuside;

		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (this.MouseTargetedElement == this || this.MouseTargetedElement == null)
			{
				if (this.ClickOuside != null)
				{
					this.ClickOuside(this, new EventArgs());
				}
			}
			base.OnMouseUp(e);
		}

		internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
		{
			UIBrush background = p.Background;
			background.BackColor = SystemColors.Control;
			background.BorderColor = SystemColors.WindowFrame;
			background.BorderThickness = 1;
			this.Padding = new Thickness(5, 5);
		}
	}
}
