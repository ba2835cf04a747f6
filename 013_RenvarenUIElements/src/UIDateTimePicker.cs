using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// This <see cref="UIComboBox"/> control allows the user to select single date and time value.
	/// </summary>
	/// <remarks><para>The <see cref="UIDateTimePicker"/> control allows selecting only one from selectable values.
	/// Value can be displayed in two different ways. First way, it displays "long date" <see cref="T:Format"/>(ex. "27 December 2006") when non control is expanded.
	/// Second way, it displays <see cref="T:UIDateTimeForm"/> when control is expanded. This representation contains three rollers.
	/// Single roller means single moveable item of <see cref="T:UIRoller"/> object.
	/// Date and time rollers have to be one moveable element which is separated to three rollers -> day, month and year.
	/// You can customize many properties. Ex. roller delays, fading values and colors filling rollers, <see cref="T:UIDateTimePicker"/>
	/// or <see cref="T:UIDateTimeForm"/>.
	/// </para>
	/// <para>The example below shows how to use date time picker.
	/// <code>
	/// UIDateTimePicker dateTimePicker;
	/// 
	/// void Main()
	/// {
	/// 	dateTimePicker = new UIDateTimePicker();
	/// 	desktop.Controls.Add(dateTimePicker);
	/// 	dateTimePicker.Location = new Point(10, 10);
	/// 	dateTimePicker.Size = new Size(100, 30);
	/// 
	/// 	CreateDateTimeLabel();
	/// }
	/// 
	/// void CreateDateTimeLabel(){
	/// 	UIDateTimeLabel label = new UIDateTimeLabel(dateTimePicker);
	/// 	label.Format = DateTimePickerFormat.Long;
	/// 	dateTimePicker.ContentElement = label;
	/// 
	/// 	CreateDateTimeForm();
	/// }
	/// 
	/// void CreateDateTimeForm(){
	/// 	UIDateTimeForm form = new UIDateTimeForm();
	/// 	dateTimePicker.DropDownContent = form;
	/// 	
	/// 	form.CreateDateRoller = CreateDayRoller;
	/// 	form.CreateMonthRoller = CreateMonthRoller;
	/// 	form.CreateYearRoller = CreateYearRoller;
	/// }
	/// 
	/// UIRoller CreateDayRoller(){
	/// 	UIRoller roller = new UIRoller();
	/// 	
	/// 	roller.BackColor = Color.Black;
	/// 	roller.ForeColor = Color.White;
	/// 	roller.DelayFactor = 1;
	/// 	roller.FadeOverlap = 0;
	/// 	roller.FadeStepFactor = 1;
	/// 	int weight = dateTimePicker.Width / 3;
	/// 	roller.Font = new Font(this.Font.Name, 16);
	/// 	roller.SelectedTextColor = Color.White;
	/// 	roller.ShadowColor = Color.White;
	/// 	
	/// 	return roller;
	/// }
	/// 
	/// UIRoller CreateMonthRoller(){
	/// 	UIRoller roller = new UIRoller();
	/// 	roller.BackColor = Color.Black;
	/// 	roller.ForeColor = Color.White;
	/// 	roller.DelayFactor = 5;
	/// 	roller.FadeOverlap = 0;
	/// 	roller.FadeStepFactor = 1;
	/// 	int weight = dateTimePicker.Width / 3;
	/// 	roller.Font = new Font(this.Font.Name, 16);
	/// 	roller.SelectedTextColor = Color.White;
	/// 	roller.ShadowColor = Color.White;
	/// 
	/// 	return roller;
	/// }
	/// 
	/// UIRoller CreateYearRoller(){
	/// 	UIRoller roller = new UIRoller();
	/// 	roller.BackColor = Color.Black;
	/// 	roller.ForeColor = Color.White;
	/// 	roller.DelayFactor = 30;
	/// 	roller.FadeOverlap = 0;
	/// 	roller.FadeStepFactor = 1;
	/// 	int weight = dateTimePicker.Width / 3;
	/// 	roller.Font = new Font(this.Font.Name, 16);
	/// 	roller.SelectedTextColor = Color.White;
	/// 	roller.ShadowColor = Color.White;
	/// 	roller.Max = System.DateTime.Now.Year * 2;
	/// 	roller.Min = System.DateTime.Now.Year / 2;
	/// 	return roller;
	/// }
	/// </code>
	/// </para>
	/// </remarks>
	/// <seealso cref="UIComboBox"/>
	/// <seealso cref="UIControl"/>
	/// <seealso cref="UIElement"/>
	/// <seealso cref="UIDateTimeLabel"/>
	/// <seealso cref="UIDateTimeForm"/>
	/// <seealso cref="DateTime"/>
	public class UIDateTimePicker : UIBaseComboBox
	{
		/// <event cref="ValueChanged"/>
		private EventHandler m_valueChanged;
		private bool _IsNone = false;

		/// <overloads>
		///     Initializes a new instance of the <see cref="UIDateTimePicker"/> class.
		/// </overloads>
		/// <summary>
		///     Initializes a new instance of the <see cref="UIDateTimePicker"/> class.
		/// </summary>
		public UIDateTimePicker()
		{
			this.DropDownStyle = UIComboBoxStyle.DropDown;
		}

		/// <event>
		///     <eventLinks>
		///         <link cref="UIDateTimeForm.DateTimeRoller_ValueChanged"/>
		///         <link cref="UIDateTimePicker.DateTimeForm"/>
		///         <link cref="UIDateTimePicker.DateTimeLabel"/>
		///         <link cref="UIDateTimePicker.DateTimeFormatInfo"/>
		///     </eventLinks>
		/// </event>
		/// <summary>
		///     Occurs when the value of the control changes.
		/// </summary>
		/// <remarks>This event is raised when the <see cref="T:DateTimeForm"/> is closed and differs from the old value or <see cref="T:DateTimeLabel"/> changes its value.</remarks>
		public event EventHandler ValueChanged{
			add{m_valueChanged += value;}
			remove{m_valueChanged -= value;}
		}

		/// <summary>
		///     Activates controle into edit mode.
		/// </summary>
		public void GoToEditMode()
		{
			if(this.ContentElement is UIDateTimeLabel){
				((UIDateTimeLabel)this.ContentElement).GoToEditMode();
			}
		}
		#region properties
		/// <summary>
		///     Gets or sets the <see cref="UIDateTimeForm"/> control associated with this <see cref="UIDateTimePicker"/>.
		/// </summary>
		/// <remarks>The date time form is shown when the control goes to drop down mode.</remarks>
		public UIDateTimeForm DateTimeForm
		{
			get
			{
				if(this.DropDownContent == null || !(this.DropDownContent is UIDateTimeForm)){
					return null;
				}
				else{
					return this.DropDownContent as UIDateTimeForm;
				}
			}
			set
			{
				if(this.DropDownContent != value){
					this.DropDownContent = value;
					OnValueChanged();
				}
			}
		}

		/// <summary>
		///     Gets or sets the <see cref="UIDateTimeLabel"/> associated with this instance of UIDateTimePicker.
		/// </summary>
		/// <remarks>This label shows the value of the control when the control is not in drop down mode.</remarks>
		public UIControl DateTimeLabel
		{
			get
			{
				return this.ContentElement;
			}
			set
			{
				this.ContentElement = value;
			}
		}

		#region duplicated code in roller, dtlabel, dtpicker, form +-
		private DateTimePickerFormat m_format = DateTimePickerFormat.Long;
		private string m_customFormat = string.Empty;
		/// <summary>
		///     Gets or sets the format of date and time used for display.
		/// </summary>
		/// <value>The <see cref="DateTimePickerFormat"/> value. Default value is <see cref="DateTimePickerFormat.Long"/>.</value>
		/// <remarks>Valid values are Long, Short and Time. The default format is Long and displays date such as 05 January 2007.
		/// Format Long is valid only for <see cref="UIRollerPicker"/>, <see cref="UIDateTimePicker"/> and <see cref="UIDateTimeLabel"/> classes.
		/// When set to format <see cref="T:DateTimePickerFormat.Custom"/>, you can fill custom date and time format.
		/// The string can be set by the <see cref="T:CustomFormat"/> property.
		/// In custom format you can use characters, that are listed below. Repeating patterns is expected.
		/// <list type="table">
		///     <listheader>
		///         <term>Character</term>
		///         <description>Description</description>
		///     </listheader>
		///     <item>
		///         <term>h</term>
		///         <description>A custom format specifier that represents the hour as a number from 1 through 12, that is, the hour represented by the time.
		///             <para>Single "h" format displays the hour without a leading zero. For example, 18:08 P.M.</para>
		///             <para>Double "hh" format displays the hour with a leading zero as follows: "08". For a single-digit hour, the result string contains a single digit. For example, 01:15 A.M.</para>
		///         </description>
		///     </item>
		///     <item>
		///         <term>H</term>
		///         <description>A custom format specifier that represents the hour as a number from 0 through 23, that is, the hour represented by the time.
		///             <para>Single "H" format displays the hour without a leading zero. For single-digit hours, the result string contains a single digit. For example, 10:08 P.M.</para>
		///             <para>Double "HH" format displays the hour with a leading zero. For a single-digit hour, the result will contain a leading zero. For example 09:00 A.M.</para>
		///         </description>
		///     </item>
		///     <item>
		///         <term>m</term>
		///         <description>A custom format specifier that represents the minute as a number from 0 through 59.
		///             <para>The minute represents whole minutes that have passed since the last hour. The result is consistent with a 24-hour clock.</para>
		///             <para>Single "m" format displays the minutes without a leading zero as follows: "8:15 AM".</para>
		///             <para>Double "mm" format displays the minutes with a leading zero as follows:"08:15 AM". If the numeric minute value is a single digit, the result includes a leading zero. For example, 10:05 A.M.</para>
		///         </description>
		///     </item>
		///     <item>
		///         <term>M</term>
		///         <description>A custom format specifier that represents the month as a number from 1 through 12; a leading zero is used for single-digit months. 
		///             <para>Single "M" format displays the month without a leading zero. For single-digit months, the result string contains a single digit. For example, 6/11/96.</para>
		///             <para>Double "MM" format displays the month with a leading zero. For single-digit months, the result string contains a leading zero. For example, Monday, 06-Nov-96.</para>
		///         </description>
		///     </item>
		///     <item>
		///         <term>d</term>
		///         <description>A custom format specifier that represents the day of the month as a number from 1 through 31. 
		///             <para>Single "d" format displays the day without a leading zero. For single-digit days, the result string contains a single digit. For example: August 9, 1992.</para>
		///             <para>Double "dd" format displays the day with a leading zero. For single-digit days, the result string includes a leading zero. For example, Friday, August 09, 1992.</para>
		///         </description>
		///     </item>
		///     <item>
		///         <term>y</term>
		///         <description>A custom format specifier that represents the year.
		///             <para>Single "yy" format displays the year in two digits: 92.</para>
		///             <para>Double "yyy" format displays the year in three digits: 1992.</para>
		///             <para>Quadruple "yyyy" format displays the year in four digits: 1992.</para>
		///         </description>
		///     </item>
		///     <item>
		///         <term>g</term>
		///         <description>A custom format specifier that displays the period/era as " D.C.".</description>
		///     </item>
		/// </list>
		/// </remarks>
		public	DateTimePickerFormat	Format
		{
			get{
				return m_format;
			}
			set
			{
				if(this.m_format != value){
					DateTimePickerFormat oldFormat = this.m_format;
					this.m_format = value;

					Invalidate();

					UIDateTimeForm form = this.DateTimeForm;
					if(form != null && oldFormat == form.Format){
						form.Format = this.m_format;
					}
				}
			}
		}

		/// <value>Gets the full date and time representation in readable format.</value>
		/// <remarks>Text is built on value defined in <see cref="T:Format"/> property.</remarks>
		public override string Text
		{
			get
			{
				return ToString();
			}
			set
			{
				base.Text = value;
			}
		}

		/// <summary>
		///     Gets or sets a custom date and time format string.
		/// </summary>
		/// <value>A string that represents a custom date and time format. Default value is an empty string.</value>
		/// <remarks>
		///     <p>You can use this property to retrieve or set the string that represents the custom date and time format.</p>
		///     <p>You can use the characters that are listed below to define date and time format.</p>
		///     <list type="table">
		///         <listheader>
		///             <term>Character</term>
		///             <description>Description</description>
		///         </listheader>
		///         <item>
		///             <term>h</term>
		///             <description>A custom format specifier that represents the hour as a number from 1 through 12, that is, the hour represented by the time.
		///                 <para>Single "h" format displays the hour without a leading zero. For example, 18:08 P.M.</para>
		///                 <para>Double "hh" format displays the hour with a leading zero as follows: "08". For a single-digit hour, the result string contains a single digit. For example, 01:15 A.M.</para>
		///             </description>
		///         </item>
		///         <item>
		///             <term>H</term>
		///             <description>A custom format specifier that represents the hour as a number from 0 through 23, that is, the hour represented by the time.
		///                 <para>Single "H" format displays the hour without a leading zero. For single-digit hours, the result string contains a single digit. For example, 10:08 P.M.</para>
		///                 <para>Double "HH" format displays the hour with a leading zero. For a single-digit hour, the result will contain a leading zero. For example 09:00 A.M.</para>
		///             </description>
		///         </item>
		///         <item>
		///             <term>m</term>
		///             <description>A custom format specifier that represents the minute as a number from 0 through 59.
		///                 <para>The minute represents whole minutes that have passed since the last hour. The result is consistent with a 24-hour clock.</para>
		///                 <para>Single "m" format displays the minutes without a leading zero as follows: "8:15 AM".</para>
		///                 <para>Double "mm" format displays the minutes with a leading zero as follows:"08:15 AM". If the numeric minute value is a single digit, the result includes a leading zero. For example, 10:05 A.M.</para>
		///             </description>
		///         </item>
		///         <item>
		///             <term>M</term>
		///             <description>A custom format specifier that represents the month as a number from 1 through 12; a leading zero is used for single-digit months. 
		///                 <para>Single "M" format displays the month without a leading zero. For single-digit months, the result string contains a single digit. For example, 6/11/96.</para>
		///                 <para>Double "MM" format displays the month with a leading zero. For single-digit months, the result string contains a leading zero. For example, Monday, 06-Nov-96.</para>
		///             </description>
		///         </item>
		///         <item>
		///             <term>d</term>
		///             <description>A custom format specifier that represents the day of the month as a number from 1 through 31. 
		///                 <para>Single "d" format displays the day without a leading zero. For single-digit days, the result string contains a single digit. For example: August 9, 1992.</para>
		///                 <para>Double "dd" format displays the day with a leading zero. For single-digit days, the result string includes a leading zero. For example, Friday, August 09, 1992.</para>
		///             </description>
		///         </item>
		///         <item>
		///             <term>y</term>
		///             <description>A custom format specifier that represents the year.
		///                 <para>Single "yy" format displays the year in two digits: 92.</para>
		///                 <para>Double "yyy" format displays the year in three digits: 1992.</para>
		///                 <para>Quadruple "yyyy" format displays the year in four digits: 1992.</para>
		///             </description>
		///         </item>
		///         <item>
		///             <term>g</term>
		///             <description>A custom format specifier that displays the period/era as " D.C.".</description>
		///         </item>
		///     </list>
		/// </remarks>
		public string CustomFormat
		{
			get
			{
				return this.m_customFormat;
			}
			set
			{
				if(value != this.m_customFormat || this.m_format != DateTimePickerFormat.Custom){
					string oldValue = this.m_customFormat;

					this.m_customFormat = value;
					if(string.IsNullOrEmpty(this.m_customFormat)){
						if(this.m_format == DateTimePickerFormat.Custom){
							this.m_format = DateTimePickerFormat.Long;
						}
					}
					else{
						this.m_format = DateTimePickerFormat.Custom;
					}

					Invalidate();

					if(this.m_format == DateTimePickerFormat.Custom){
						UIDateTimeForm form = this.DateTimeForm;
						if(form != null && string.Compare(oldValue, form.CustomFormat) == 0){
							form.CustomFormat = this.m_customFormat;
						}
					}
				}
			}
		}

		/// <summary>
		///     Gets or sets a value indicating whether time and date is selected.
		/// </summary>
		/// <value>Returns <see langword="true"/> if :DateTimeForm.<see cref="T:DateTimeForm.NoneButton"/> value is selected.</value>
		/// <remarks><para>If <see langword="true"/> is set, date and time values are not applied, when the <see cref="T:DateTimeForm"/> closes.
		/// </para>
		/// <para>IsNone property set to <see langword="true"/> means, that <see cref="T:DateTimeForm.NoneButton"/> is visible and
		/// was clicked before that.
		/// </para>
		/// </remarks>
		/// <seealso cref="DateTime"/>
		/// <see cref="T:UIDateTimeForm"/>
		public bool IsNone
		{
			get{
				return this._IsNone;
			}
			set
			{
				if(this._IsNone != value){
					this._IsNone = value;
					OnValueChanged();
				}
			}
		}

		private DateTime _DateTime = DateTime.Now;
		/// <value>Gets or sets value of the date and time in the picker control control.</value>
		/// <remarks><para><see cref="T:Value"/> is used by <see cref="UIDateTimePicker"/> as well as by <see cref="UIDateTimeForm"/>,
		/// <see cref="T:UIDateTimeLabel"/> and finally, <see cref="T:UIRoller"/>. It defines the properties of these controls that will be set.
		/// This value is converted as a text in format that is set in the <see cref="T:Format"/> property.
		/// </para>
		/// <para>It should not exceed the values defined in <see cref="T:UIDateTimePicker.MaxDate"/> and <see cref="T:UIDateTimePicker.MinDate"/> properties.
		/// </para>
		/// </remarks>
		/// <seealso cref="DateTime"/>
		/// <seealso cref="T:MaxDate"/>
		/// <seealso cref="T:MinDate"/>
		public DateTime Value
		{
			get
			{
				return this._DateTime;
			}
			set{
				if(this._DateTime != value){
					this._DateTime = value;
					if(!this.IsNone){
						OnValueChanged();
					}
				}
				this.IsNone = false;
			}
		}

		/// <value>The upper boundary of the roller. When exceeded, the roller continues with the minimum value defined <see cref="MinDate"/> property.</value>
		/// <seealso cref="DateTime"/>
		public DateTime MaxDate
		{
			get
			{
				return this.DateTimeForm.DateTimeRoller.MaxDate;
			}
			set
			{
				this.DateTimeForm.DateTimeRoller.MaxDate = value;
			}
		}

		/// <value>The bottom boundary of the roller. When exceeded, the roller continues with the maximum value defined by <see cref="MaxDate"/> property.</value>
		/// <seealso cref="DateTime"/>
		public DateTime MinDate
		{
			get
			{
				return this.DateTimeForm.DateTimeRoller.MinDate;
			}
			set
			{
				this.DateTimeForm.DateTimeRoller.MinDate = value;
			}
		}

		/// <summary>
		///     Gets or sets the background color of selected text in <see cref="UIDateTimeLabel"/>.
		/// </summary>
		/// <value>The <see cref="System.Drawing.Color"/> structure that represents the background color of selected text. The default value is <see cref="System.Drawing.SystemColors.Highlight"/>.</value>
		/// <remarks>The control must be editable, that is <see cref="T:ReadOnly"/> false.</remarks>
		public System.Drawing.Color SelectedBackColor
		{
			set
			{
				if(this.ContentElement is UIDateTimeLabel){
					((UIDateTimeLabel)this.ContentElement).SelectedBackColor = value;
				}
			}
			get
			{
				if(this.ContentElement is UIDateTimeLabel){
					return ((UIDateTimeLabel)this.ContentElement).SelectedBackColor;
				}
				else{
					return Color.Transparent;
				}
			}
		}

		/// <summary>
		///     Gets or sets the foreground color of selected text in <see cref="UILabel"/>.
		/// </summary>
		/// <value>The <see cref="Color"/> structure that represents the foreground color of selected text.</value>
		/// <remarks>The control must be editable, that is <see cref="T:ReadOnly"/> false.</remarks>
		public System.Drawing.Color SelectedForeColor
		{
			get
			{
				if(this.ContentElement is UIDateTimeLabel){
					return ((UIDateTimeLabel)this.ContentElement).SelectedForeColor;
				}
				else{
					return Color.Transparent;
				}
			}
			set
			{
				if(this.ContentElement is UIDateTimeLabel){
					((UIDateTimeLabel)this.ContentElement).SelectedForeColor = value;
				}
			}
		}
		/// <summary>
		///     Gets or sets the value to display week-ends in different color.
		/// </summary>
		/// <value>The <see cref="Color"/> structure that represents the foreground color for weekends. The default value is <see cref="Color.Transparent"/>.</value>
		public Color SaturdayColor
		{
			get
			{
				if(this.ContentElement is UIDateTimeLabel){
					return ((UIDateTimeLabel)this.ContentElement).SaturdayColor;
				}
				else{
					return Color.Transparent;
				}
			}
			set
			{
				if(this.ContentElement is UIDateTimeLabel){
					((UIDateTimeLabel)this.ContentElement).SaturdayColor = value;
				}
			}
		}

		/// <summary>
		///     Gets or sets the value to display week-ends in different color.
		/// </summary>
		/// <value>The <see cref="Color"/> structure that represents the foreground color for weekends. The default value is <see cref="Color.Transparent"/>.</value>
		public Color SundayColor
		{
			get
			{
				if(this.ContentElement is UIDateTimeLabel){
					return ((UIDateTimeLabel)this.ContentElement).SundayColor;
				}
				else{
					return Color.Transparent;
				}
			}
			set
			{
				if(this.ContentElement is UIDateTimeLabel){
					((UIDateTimeLabel)this.ContentElement).SundayColor = value;
				}
			}
		}

		/// <summary>
		///     This value sets the color to saturday item in <see cref="T:UIDateTimeForm"/>.
		/// </summary>
		public Color RollerSaturdayColor
		{
			get
			{
				return this.DateTimeForm.DateTimeRoller.SaturdayColor;
			}
			set
			{
				this.DateTimeForm.DateTimeRoller.SaturdayColor = value;
			}
		}

		/// <summary>
		///     This value sets the color to sunday item in <see cref="T:UIDateTimeForm"/>.
		/// </summary>
		public Color RollerSundayColor
		{
			get
			{
				return this.DateTimeForm.DateTimeRoller.SundayColor;
			}
			set
			{
				this.DateTimeForm.DateTimeRoller.SundayColor = value;
			}
		}

		private DateTimeFormatInfo _DateTimeFormat = DateTimeFormatInfo.CurrentInfo;
		/// <summary>
		///     Gets or sets locale format setting.
		/// </summary>
		/// <value>The <see cref="DateTimeFormatInfo"/>. The default value is <see cref="DateTimeFormatInfo.CurrentInfo"/>.</value>
		public DateTimeFormatInfo DateTimeFormatInfo
		{
			get
			{
				return this._DateTimeFormat;
			}
			set
			{
				this._DateTimeFormat = value;
				this.DateTimeForm.DateTimeFormatInfo = value;
			}
		}		
		#endregion

		#endregion
		#region overrides
		protected override UIControl CreateContentElement()
		{
			UIDateTimeLabel result = new UIDateTimeLabel(this);
			result.Layout = new ElementLayout(0, 0, this.ArrowElement.Width, 0);
			result.Text = this.ToString();
			
			return result;
		}

		protected override UIControl CreateDropDownContent()
		{
			UIDateTimeForm form;

			UIDateTimeForm newForm = new UIDateTimeForm();
			newForm.Format = this.Format;
			newForm.CustomFormat = this.CustomFormat;
			form = newForm;

			form.NoneButtonPressed += OnNoneButtonPressed;
			form.TodayButtonPressed += OnTodayButtonPressed;
			form.ClickOuside += OnClickOuside;
			return form;
		}

		private void OnClickOuside(object sender, EventArgs e){
			this.DroppedDown = false;
		}

		private void OnTodayButtonPressed(object sender, EventArgs e)
		{
			UIDateTimeForm form = this.DateTimeForm;
			if (form != null){
				form.Value = form.TodayDate;
				form.IsNone = false;
			}
			this.DroppedDown = false;
		}

		private void OnNoneButtonPressed(object sender, EventArgs e)
		{
			UIDateTimeForm form = this.DateTimeForm;
			if (form != null){
				form.IsNone = true;
			}
			this.DroppedDown = false;
		}

		/// <summary>
		///Get the text to display, depending on Format property
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			if(this.IsNone){
				return this.DateTimeForm.NoneValueText;
			}
			else{
				switch(this.Format){
					case DateTimePickerFormat.Long:
						return this._DateTime.ToString("D", this.DateTimeFormatInfo);
					case DateTimePickerFormat.Short:
						return this._DateTime.ToString("d", this.DateTimeFormatInfo);
					case DateTimePickerFormat.Time:
						return this._DateTime.ToString("t", this.DateTimeFormatInfo);
					case DateTimePickerFormat.Custom:
						return this._DateTime.ToString(this.m_customFormat, this.DateTimeFormatInfo);
					default:
						return string.Empty;
				}
			}
		}

		protected override void OnDropDownStyleChanged(){
			ContentElement.SetFlags(ElementInternalFlags.TransparentMouse, DropDownStyle == UIComboBoxStyle.DropDownList);
		}

		protected override void OnDroppingDown(CancelEventArgs args)
		{
			UIDateTimeForm form = this.DateTimeForm;
			if(form != null){
				form.Value = this.Value;
				form.IsNone = this.IsNone;
				form.InitializeComponent();
				form.DateTimeRoller.Focus();
				Size minSize = form.MinimalFormSize;
				if (minSize.Width < this.Width){
					form.Size = new Size(this.Width, form.MinimalFormSize.Height);
				}
				form.DateTimeRoller.InitializeComponent();
			}

			// Canceling selection in UIDateTimeLabel
			if(this.ContentElement is UIDateTimeLabel){
				((UIDateTimeLabel)this.ContentElement).CancelSelection();
			}
			base.OnDroppingDown (args);
		}

		protected override void OnCloseUp(EventArgs args)
		{	
			UIDateTimeForm form = this.DateTimeForm;
			if(form != null){
				form.CloseUp();

				if(!form.IsNone){
					this.Value = form.Value;
				}
				this.IsNone = form.IsNone;
			}
			base.OnCloseUp(args);
		}

		internal protected override void OnLostFocus()
		{
			// Canceling selection in UIDateTimeLabel
			if(this.ContentElement is UIDateTimeLabel){
				((UIDateTimeLabel)this.ContentElement).CancelSelection();
			}


			base.OnLostFocus ();
		}

		#endregion


		/// <summary>
		/// Performs processing of the ValueChanged event.
		/// </summary>
		protected virtual void OnValueChanged()
		{
			if(this.m_valueChanged != null)
				this.m_valueChanged(this, EventArgs.Empty);
		}

	}	
}
