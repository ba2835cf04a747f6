using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements.Controls
{
	/// <summary>
	/// Represents the WinForms UIDateTimeRoller control.
	/// See the Mobile Device Edition developer's guide for more information.
	/// </summary>
	public class UIDateTimeRollerControl : UIRollerPanelControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UIDateTimeRollerControl"/> class.
		/// </summary>
		public UIDateTimeRollerControl() : base(new UIDateTimeRoller())
		{
			InitializeComponent();

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIDateTimePicker"/> class
		/// with specified data format.
		/// </summary>
		/// <param name="format">Date and time format</param>
		public UIDateTimeRollerControl(DateTimePickerFormat format) : base(new UIDateTimeRoller())
		{
			((UIDateTimeRoller) this.m_rollerPanel).Format = format;
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIDateTimePicker"/> class
		/// with specified data custom format.
		/// </summary>
		/// <param name="customFormat">Custom date and time format</param>
		public UIDateTimeRollerControl(string customFormat) : base(new UIDateTimeRoller())
		{
			((UIDateTimeRoller) this.m_rollerPanel).Format = DateTimePickerFormat.Custom;
			((UIDateTimeRoller) this.m_rollerPanel).CustomFormat = customFormat;
			InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UIDateTimePicker"/> class
		/// with specified data custom format.
		/// </summary>
		/// <param name="customFormat">Custom date and time format</param>
		/// <param name="enableDayMonthRoller">true if the day and moth roller should be merged, false otherwise</param>
		public UIDateTimeRollerControl(string customFormat, bool enableDayMonthRoller) : base(new UIDateTimeRoller())
		{
			UIDateTimeRoller roller = (UIDateTimeRoller) this.m_rollerPanel;

			if (enableDayMonthRoller)
			{
				DateTime now = DateTime.Now;
				roller.MinDate = new DateTime(now.Year, now.Month, now.Day);
				roller.MaxDate = roller.MinDate.AddDays(182);
				roller.MinDate = roller.MaxDate.AddDays(-365);
			}
			roller.EnableMergedDayMonthRoller = enableDayMonthRoller;
			roller.Format = DateTimePickerFormat.Custom;
			roller.CustomFormat = customFormat;
			InitializeComponent();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
			this.SuspendElementLayout();

			((UIDateTimeRoller) this.m_rollerPanel).InitializeComponent();

			this.ResumeElementLayout(true);

		}
		#endregion

		///<summary>
		/// returns UIDateTimeValueRoller element for day, month and year values.
		/// In case the day-month roller is merged please use <see cref="UIDateTimeRoller.DayMonthRoller"/>
		///</summary>
		///<param name="type">Value type: DateTimeValueType.Day, DateTimeValueType.Month or DateTimeValueType.Year</param>
		///<returns>UIDateTimeRoller with the specified type</returns>
		///<exception cref="ArgumentException">If type equals DayMonth</exception>
		public UIDateTimeValueRoller GetDateTimeRoller(DateTimeValueType type)
		{
			return ((UIDateTimeRoller) this.m_rollerPanel).GetDateTimeRoller(type);
		}

		///<summary>
		///Gets or sets the format of the date and time displayed by the control.
		///</summary>
		public DateTimePickerFormat Format
		{
			get { return ((UIDateTimeRoller) this.m_rollerPanel).Format; }
			set { ((UIDateTimeRoller) this.m_rollerPanel).Format = value; }
		}

		///<summary>
		///Gets or sets the custom format of the date and time displayed by the control.
		///</summary>
		public string CustomFormat
		{
			get { return ((UIDateTimeRoller) this.m_rollerPanel).CustomFormat; }
			set { ((UIDateTimeRoller) this.m_rollerPanel).CustomFormat = value; }
		}

		///<summary>
		///Gets or sets if the day and moth roller are displayed as a merged element.
		///</summary>
		public bool EnableMergedDayMonthRoller
		{
			get { return ((UIDateTimeRoller) this.m_rollerPanel).EnableMergedDayMonthRoller; }
			set { ((UIDateTimeRoller) this.m_rollerPanel).EnableMergedDayMonthRoller = value; }
		}

		/// <summary>
		/// Gets or sets the maximum date and time on a <see cref="UIDateTimeRoller"/>.
		/// </summary>
		public DateTime MaxDate
		{
			get { return ((UIDateTimeRoller) this.m_rollerPanel).MaxDate; }
			set { ((UIDateTimeRoller) this.m_rollerPanel).MaxDate = value; }
		}

		/// <summary>
		/// Gets or sets the minimum date and time on a <see cref="UIDateTimeRoller"/>.
		/// </summary>
		public DateTime MinDate
		{
			get { return ((UIDateTimeRoller) this.m_rollerPanel).MinDate; }
			set { ((UIDateTimeRoller) this.m_rollerPanel).MinDate = value; }
		}

		/// <summary>
		/// Gets or sets the date and time assigned to the control.
		/// </summary>
		public DateTime Value
		{
			get	{ return ((UIDateTimeRoller) this.m_rollerPanel).Value; }
			set { ((UIDateTimeRoller) this.m_rollerPanel).Value = value; }
		}

		/// <summary>
		/// Gets or sets the default date and time of the control.
		/// </summary>
		public DateTime DefaultValue
		{
			get	{ return ((UIDateTimeRoller) this.m_rollerPanel).DefaultValue; }
			set { ((UIDateTimeRoller) this.m_rollerPanel).DefaultValue = value; }
		}

		/// <summary>
		/// Gets or sets the color associated with the default value.
		/// </summary>
		public Color DefaultValueColor
		{
			get	{ return ((UIDateTimeRoller) this.m_rollerPanel).DefaultValueColor; }
			set { ((UIDateTimeRoller) this.m_rollerPanel).DefaultValueColor = value; }
		}

		/// <summary>
		/// Gets or sets the foreground color of saturday cells.
		/// </summary>
		public Color SaturdayColor
		{
			get { return ((UIDateTimeRoller) this.m_rollerPanel).SaturdayColor; }
			set { ((UIDateTimeRoller) this.m_rollerPanel).SaturdayColor = value; }
		}

		/// <summary>
		/// Gets or sets the foreground color of sunday cells.
		/// </summary>
		public Color SundayColor
		{
			get { return ((UIDateTimeRoller) this.m_rollerPanel).SundayColor; }
			set { ((UIDateTimeRoller) this.m_rollerPanel).SundayColor = value; }
		}

		/// <summary>
		/// Sets the roller to a specific value.
		/// Depreciated - use the property <see cref="UIDateTimeRoller.Value"/> instead.
		/// </summary>
		/// <param name="tm">The requested date</param>
		/// <param name="animationTime">Not used</param>
		public void Set(DateTime tm, int animationTime)
		{
			((UIDateTimeRoller) this.m_rollerPanel).Set(tm, animationTime);
		}
	}
}
