/*
 * Presents one component of a date or time as a scrollable roller bound to a DateTimeList: year,
 * month, day, combined month and day, hour, minute, second or AM/PM. The constructor chooses date
 * or time setup. That setup derives the list's text format or name list from the format pattern
 * and then calls SetRollerRange to size the list and compute the selected and default indices.
 * ConvertDateTimeToSelection turns a DateTime into an item index, and SelectedValue turns the
 * selected index back into a number through FirstValue, m_firstValueOffset and Step.
 * SelectTemplate marks the default item and weekend days on UIDateTimeLabel cells so they can be
 * colored.
 */
using System;
using System.Text;
using System.Drawing;
using System.Resources;
using System.Globalization;

using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public class UIDateTimeValueRoller : UIRoller
	{
		DateTimeValueType m_rollerValue;
		DateTimeList m_dateTimeList = new DateTimeList();
		/// <summary>
		/// Amount subtracted from years so that the list holds only the digits shown; it is added
		/// back when converting between years and indices.
		/// </summary>
		int m_firstValueOffset;
		bool bIsAMPMHours;
		/// <summary>
		/// Weekday offset derived from the current date for Day and MonthDay rollers; -1 leaves
		/// weekend marking off.
		/// </summary>
		int m_saturday = -1;
		/// <summary>
		/// Index of the item for the default date, or -1.
		/// </summary>
		int m_defaultValue = -1;
		bool m_yearRollerExist;

		public UIDateTimeValueRoller(DateTimeValueType val, string format, DateTimeFormatInfo formatInfo, DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate)
		{
			// MonthDay needs a DayMonthList, so the list is replaced before it becomes the
			// DataSource; later code casts m_dateTimeList to that type for this value type.
			if (val == DateTimeValueType.MonthDay)
			{
				m_dateTimeList = new DayMonthList(minDate, maxDate, format);
			}
			EnableLoopScroll = false;
            
			m_rollerValue = val;
			DataSource = m_dateTimeList;
			InitDateValue(minDate, maxDate, date, defaultDate, format, formatInfo);
		}
        
		public UIDateTimeValueRoller(DateTimeValueType val, string timePattern, int step, DateTimeFormatInfo formatInfo, DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate)
		{
			// Time rollers loop by default; InitTimeValue turns looping off again for AM/PM.
			EnableLoopScroll = true;
            
			m_rollerValue = val;
			DataSource = m_dateTimeList;
			InitTimeValue(minDate, maxDate, date, defaultDate, timePattern, formatInfo, step);
		}

		protected override void OnInitializeStyle(Themes.UIStyle style, string styleName)
		{
			base.OnInitializeStyle(style, styleName);
			SetFlags(ScrollViewFlags.AlignCellWidth, false);
		}

		/// <summary>
		/// Computes (day - (dayOfWeek + 1)) mod 7, kept non-negative. Example: the 10th on a
		/// Wednesday (3) gives 6, and SelectTemplate then treats day 7 as Sunday and day 6 as
		/// Saturday.
		/// </summary>
		void SetDayOfWeek(DateTime date)
		{
			if (m_rollerValue == DateTimeValueType.Day || m_rollerValue == DateTimeValueType.MonthDay)
			{
				int dow = (int)date.DayOfWeek;
				m_saturday = date.Day - (dow + 1);
				m_saturday = m_saturday % 7;
				if (m_saturday < 0) { m_saturday += 7; }
			}
		}

		internal bool YearRollerExist
		{
			get { return m_yearRollerExist; } set { m_yearRollerExist = value; }
		}

		public DateTimeValueType ValueType
		{
			get { return m_rollerValue; }
		}

		public override UIControl DataTemplate
		{
			get
			{
				// Created on first use and stored through the setter, which hands it to the base
				// class; the selected template below differs only in its black text.
				if (m_dataTemplate == null)
				{
					UILabel txt = new UIDateTimeLabel(null);
					txt.TextAlignment = TextAlignment;
					txt.Layout = new ElementLayout(0);
					txt.ForeColor = Color.DimGray;
					txt.DataBindings.Add("Text", "");
					DataTemplate = txt;
				}
				return m_dataTemplate;
			}
			set
			{
				base.DataTemplate = value;
			}
		}

		public override UIControl SelectedDataTemplate
		{
			get
			{
				if (m_selectedDataTemplate == null)
				{
					UILabel txt = new UIDateTimeLabel(null);
					txt.TextAlignment = TextAlignment;
					txt.Layout = new ElementLayout(0);
					txt.ForeColor = Color.Black;
					txt.DataBindings.Add("Text", "");
					SelectedDataTemplate = txt;
				}
				return m_selectedDataTemplate;
			}
			set
			{
				base.SelectedDataTemplate = value;
			}
		}

		/// <summary>
		/// Converts the date to an item index and repaints only when that index changes.
		/// </summary>
		public System.DateTime DefaultValue
		{
			set
			{
				int newValue = ConvertDateTimeToSelection(value);
				if (newValue != this.m_defaultValue)
				{
					this.m_defaultValue = newValue;
					Invalidate();
				}
			}
		}

		public System.DateTime SelectedDateTime
		{
			set
			{
				int newValue = ConvertDateTimeToSelection(value);
				Select(newValue, false, 0);
			}
		}

		/// <summary>
		/// This and the two color properties below read only the normal template and return
		/// Transparent when it is not a UIDateTimeLabel; their setters write both templates.
		/// </summary>
		public Color DefaultValueColor
		{
			get
			{
				return (DataTemplate is UIDateTimeLabel) ? ((UIDateTimeLabel)DataTemplate).DefaultValueColor : Color.Transparent;
			}
			set
			{
				if (DataTemplate is UIDateTimeLabel) { ((UIDateTimeLabel)DataTemplate).DefaultValueColor = value; }
				if (SelectedDataTemplate is UIDateTimeLabel) { ((UIDateTimeLabel)SelectedDataTemplate).DefaultValueColor = value; }
			}
		}

		public Color SaturdayColor
		{
			get
			{
				return (DataTemplate is UIDateTimeLabel) ? ((UIDateTimeLabel)DataTemplate).SaturdayColor : Color.Transparent;
			}
			set
			{
				if (DataTemplate is UIDateTimeLabel) { ((UIDateTimeLabel)DataTemplate).SaturdayColor = value; }
				if (SelectedDataTemplate is UIDateTimeLabel) { ((UIDateTimeLabel)SelectedDataTemplate).SaturdayColor = value; }
			}
		}

		public Color SundayColor
		{
			get
			{
				return (DataTemplate is UIDateTimeLabel) ? ((UIDateTimeLabel)DataTemplate).SundayColor : Color.Transparent;
			}
			set
			{
				if (DataTemplate is UIDateTimeLabel) { ((UIDateTimeLabel)DataTemplate).SundayColor = value; }
				if (SelectedDataTemplate is UIDateTimeLabel) { ((UIDateTimeLabel)SelectedDataTemplate).SundayColor = value; }
			}
		}

		protected override Size MeasureCellSize(Graphics gx, Size availableSize)
		{
			if (ValueType == DateTimeValueType.Month)
			{
				return base.MeasureCellSize(gx, availableSize);
			}
			// Measures the 22nd of every month in a fixed year, keeps the largest width and
			// height, then adds the template padding.
			if (ValueType == DateTimeValueType.MonthDay)
			{
				Size mSize = Size.Empty;
				for (int i = 1; i <= 12; i++)
				{
					string buf = ((DayMonthList)m_dateTimeList).GetString(new DateTime(2000, i, 22));
					Size sz = DataTemplate.MeasureString(gx, buf);
					if (mSize.Width < sz.Width)
						mSize.Width = sz.Width;
					if (mSize.Height < sz.Height)
						mSize.Height = sz.Height;
				}
				mSize.Width += DataTemplate.Padding.Horizontal;
				mSize.Height += DataTemplate.Padding.Vertical;
				return mSize;
			}
			else
			{
				UIControl templ = DataTemplate;
				// All other types measure the template filled with the last item; texts shorter
				// than three characters are widened to the width of "AM".
				SelectTemplateData(templ, (DataObjectCount > 0 ? DataObjectCount - 1 : 0));
				Size mSize = templ.Measure(gx, availableSize);
				if (templ.Text.Length < 3) //to fit am and pm
				{
					int width = templ.MeasureString(gx, "AM").Width;
					if (mSize.Width < width)
						mSize.Width = width;
				}
				return mSize;
			}
		}
        
		/// <summary>
		/// Returns how many year digits to show, and widens the format when the min and max years
		/// differ in a higher digit. Example: "{0:0}" with 2010 and 2030 has the same thousands and
		/// hundreds but different tens (201 vs 203), so the format becomes "{0:00}" and 2 is
		/// returned. 1995 to 2005 differ in the thousands and get four digits. Any format not
		/// listed returns 4.
		/// </summary>
		private int SetYearDigits(int minYear, int maxYear, int cnt)
		{
			int yearDigits;
			if (this.m_dateTimeList.TextFormat == "{0:0}") { yearDigits = 1; }
			else if (this.m_dateTimeList.TextFormat == "{0:00}") { yearDigits = 2; }
			else if (this.m_dateTimeList.TextFormat == "{0:000}") { yearDigits = 3; }
			else { return yearDigits = 4; }

			if ((minYear / 1000) != (maxYear / 1000))
			{
				this.m_dateTimeList.TextFormat = "{0:0000}";
				return yearDigits = 4;
			}
			else if (yearDigits < 3 && (minYear / 100) != (maxYear / 100))
			{
				this.m_dateTimeList.TextFormat = "{0:000}";
				return yearDigits = 3;
			}
			else if (yearDigits < 2 && (minYear / 10) != (maxYear / 10))
			{
				this.m_dateTimeList.TextFormat = "{0:00}";
				return yearDigits = 2;
			}
			return yearDigits;
		}

		private void InitDateValue(DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate, string format, DateTimeFormatInfo formatInfo)
		{
			// Year rollers start as four-digit, non-looping lists; the pattern below may shorten
			// the format.
			if (m_rollerValue == DateTimeValueType.Year)
			{
				m_dateTimeList.TextFormat = "{0:0000}";
				EnableLoopScroll = false;
			}

			if (!string.IsNullOrEmpty(format))
			{
				if (m_rollerValue == DateTimeValueType.Year)
				{
					// Longer tokens are tested first because "yyyy" also contains "yyy" and "yy".
					if (StringContains(format, "yyyy"))
					{
						m_dateTimeList.TextFormat = "{0:0000}";
					}
					else if (StringContains(format, "yyy"))
					{
						m_dateTimeList.TextFormat = "{0:000}";
					}
					else if (StringContains(format, "yy"))
					{
						m_dateTimeList.TextFormat = "{0:00}";
					}
					else
					{
						m_dateTimeList.TextFormat = "{0:0}";
					}
				}
				else if (m_rollerValue == DateTimeValueType.Month)
				{
					// MMMM shows full month names from formatInfo and caps the font at 16 point
					// Tahoma; MMM shows abbreviated names; otherwise months are numbers, two-digit
					// for MM.
					if (StringContains(format, "MMMM"))
					{
						if (DataTemplate.Font.Size > 16)
						{
							DataTemplate.Font = new Font("Tahoma", 16f, FontStyle.Regular);
							SelectedDataTemplate.Font = new Font("Tahoma", 16f, FontStyle.Regular);
						}
						m_dateTimeList.OptionalValues = formatInfo.MonthNames;
					}
					else if (StringContains(format, "MMM"))
					{
						m_dateTimeList.OptionalValues = formatInfo.AbbreviatedMonthNames;
					}
					else
					{
						m_dateTimeList.TextFormat = StringContains(format, "MM") ? "{0:00}" : "{0:0}";
					}
				}
				else if (m_rollerValue == DateTimeValueType.Day)
				{
					m_dateTimeList.TextFormat = StringContains(format, "dd") ? "{0:00}" : "{0:0}";
				}
			}
			SetRollerRange(minDate, maxDate, date, defaultDate, formatInfo, 1);
		}

		private void InitTimeValue(DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate, string format, DateTimeFormatInfo formatInfo, int step)
		{
			if (!string.IsNullOrEmpty(format))
			{
				if (ValueType == DateTimeValueType.Hour)
				{
					// Either hh or HH gives two digits; any lowercase h makes this a 12-hour
					// roller, which changes its range and its index mapping.
					this.m_dateTimeList.TextFormat = StringContains(format, "hh") ||
						StringContains(format, "HH") ? "{0:00}" : "{0:0}";
					this.bIsAMPMHours = format.IndexOf("h") < 0 ? false : true;
				}
				else if (ValueType == DateTimeValueType.Minute)
				{
					this.m_dateTimeList.TextFormat = StringContains(format, "mm") ? "{0:00}" : "{0:0}";
				}
				else if (ValueType == DateTimeValueType.Second)
				{
					this.m_dateTimeList.TextFormat = StringContains(format, "ss") ? "{0:00}" : "{0:0}";
				}
			}

			if (m_rollerValue == DateTimeValueType.AMPM)
			{
				this.EnableLoopScroll = false;
				string am = formatInfo.AMDesignator;
				string pm = formatInfo.PMDesignator;
				// A null or empty designator falls back to "AM" or "PM".
				m_dateTimeList.OptionalValues = new string[] { (am==null || am.Length==0) ? "AM" : am, (pm == null || pm.Length == 0) ? "PM" : pm };
			}
			SetRollerRange(minDate, maxDate, date, defaultDate, formatInfo, step);
		}
        
		public override void ResetFont()
		{
			DataTemplate.ResetFont();
			SelectedDataTemplate.ResetFont();
			base.ResetFont();
		}

		/// <summary>
		/// Uses the same mapping as SetRollerRange. On a 12-hour roller, hour 13 gives index 0, and
		/// hours 0 and 12 give -1, which SelectedValue wraps to the last item, 12.
		/// </summary>
		public int ConvertDateTimeToSelection(DateTime tm)
		{
			switch (ValueType)
			{
				case DateTimeValueType.Hour:
					if (!bIsAMPMHours) { return tm.Hour; }
					else { return (tm.Hour % 12) - 1; }
				case DateTimeValueType.AMPM:
					return tm.Hour / 12;
				case DateTimeValueType.Minute:
					return tm.Minute / m_dateTimeList.Step;
				case DateTimeValueType.Second:
					return tm.Second / m_dateTimeList.Step;
				case DateTimeValueType.Day:
					return tm.Day - m_dateTimeList.FirstValue;
				case DateTimeValueType.Month:
					return tm.Month - m_dateTimeList.FirstValue;
				case DateTimeValueType.MonthDay:
					return ((DayMonthList)m_dateTimeList).DateToIndex(tm);
				case DateTimeValueType.Year:
					return tm.Year - (m_dateTimeList.FirstValue + m_firstValueOffset);
				default:
					return 0;
			}
		}

		/// <summary>
		/// Negative indices are wrapped by the item count before conversion. Example: a year roller
		/// with first value 10, offset 2000 and index 5 returns 2015.
		/// </summary>
		public int SelectedValue
		{
			get
			{
				int selIdx = m_selectedIndex;
				int itemCount = DataObjectCount;
				if (itemCount > 0)
				{
					if (selIdx < 0) { selIdx += itemCount; }
					selIdx = selIdx % itemCount;
				}
				return m_dateTimeList.FirstValue + m_firstValueOffset + selIdx * m_dateTimeList.Step;
			}
		}

		protected override UIControl SelectTemplate(object item, int itemIndex)
		{
			UIControl tmp = base.SelectTemplate(item, itemIndex);
			if (tmp is UIDateTimeLabel)
			{
				SpecialDayType specDT = SpecialDayType.Normal;
				// The default item takes precedence over weekend marking, and a Sunday or Saturday
				// is marked only when its color is not empty; for Day rollers tm is the day number
				// minus one.
				if (itemIndex == m_defaultValue) { specDT = SpecialDayType.Actual; }
				else if (m_saturday >= 0)
				{
					int tm = itemIndex + (m_dateTimeList.FirstValue - 1);
					Color c = ((UIDateTimeLabel)tmp).SundayColor;
					if (!c.IsEmpty && ((tm - m_saturday) % 7) == 0) { specDT = SpecialDayType.Sunday; }
					else if (!((UIDateTimeLabel)tmp).SaturdayColor.IsEmpty && ((tm - m_saturday + 1) % 7) == 0) { specDT = SpecialDayType.Saturday; }
				}
				((UIDateTimeLabel)tmp).SpecialDayType = specDT;
			}
			return tmp;
		}

		private bool StringContains(string s, string value)
		{
			// Ordinal, case-sensitive search, so "hh" and "HH" are told apart.
			return s != null && s.IndexOf(value, StringComparison.Ordinal) >= 0;
		}

		/// <summary>
		/// Reuses the list's current step.
		/// </summary>
		internal int SetRollerRange(DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate, DateTimeFormatInfo formatInfo)
		{
			return SetRollerRange(minDate, maxDate, date, defaultDate, formatInfo, m_dateTimeList.Step);
		}

		/// <summary>
		/// Sizes the list for the value type and computes the selected index and m_defaultValue.
		/// Returns the new selected index when the item count, weekday offset or selection changed,
		/// and -1 otherwise.
		/// </summary>
		internal int SetRollerRange(DateTime minDate, DateTime maxDate, DateTime date, DateTime defaultDate, DateTimeFormatInfo formatInfo, int step)
		{
			int selValue = -1;
			bool bItemCountUpdated = false;
			switch (ValueType)
			{
				case DateTimeValueType.Hour:
					if (bIsAMPMHours)
					{
						int min = 1; int max = 12;
						bItemCountUpdated = m_dateTimeList.SetItemCount(min, max, 1);
						selValue = (date.Hour % 12) - 1;
						m_defaultValue = (defaultDate.Hour % 12) - 1;
					}
					else
					{
						// The 24-hour range comes from the hours of minDate and maxDate when they
						// are non-zero. Example: 08:00 to 17:30 gives first value 8 and 10 items
						// (8 through 17).
						int min = 0; int max = 24;
						if (minDate.Hour > 0) { min = minDate.Hour; }
						if (maxDate.Hour > 0) { max = maxDate.Hour + 1; }
						bItemCountUpdated = m_dateTimeList.SetItemCount(min, max - min, 1);
						selValue = date.Hour;
						m_defaultValue = defaultDate.Hour;
					}
					break;
				case DateTimeValueType.Minute:
					// Step sets the spacing, and an index is the value divided by the step, so
					// with step 15 minute 40 gives index 2.
					bItemCountUpdated = m_dateTimeList.SetItemCount(0, 60, step);
					selValue = date.Minute / m_dateTimeList.Step;
					m_defaultValue = defaultDate.Minute / m_dateTimeList.Step;
					break;
				case DateTimeValueType.Second:
					bItemCountUpdated = m_dateTimeList.SetItemCount(0, 60, step);
					selValue = date.Second / m_dateTimeList.Step;
					m_defaultValue = defaultDate.Second / m_dateTimeList.Step;
					break;
				case DateTimeValueType.AMPM:
					bItemCountUpdated = m_dateTimeList.SetItemCount(0, 2, 1);
					selValue = (date.Hour / 12);
					m_defaultValue = (defaultDate.Hour / 12);
					break;
				case DateTimeValueType.Day:
					{
						int firstValue = 1;
						int year = date.Year;
						int dotm = date.Month;
						// Uses the full month length unless minDate or maxDate falls in the same
						// month. Example: a 30-day month with minDate on the 5th gives first value
						// 5 and 26 items, and day 12 is then index 7.
						int lastDay = formatInfo.Calendar.GetDaysInMonth(year, dotm);
						int oldSat = m_saturday;
						if (minDate.Year == year && minDate.Month == dotm)
						{
							firstValue = minDate.Day;
						}
						if (maxDate.Year == year && maxDate.Month == dotm)
						{
							lastDay = maxDate.Day;
						}
						SetDayOfWeek(date);
						bItemCountUpdated = m_dateTimeList.SetItemCount(firstValue, lastDay - (firstValue - 1), 1);
						// A change in the weekday offset alone also counts as an update, since
						// SelectTemplate's weekend marking depends on it.
						if (bItemCountUpdated || oldSat != m_saturday) { bItemCountUpdated = true; }
						selValue = date.Day - m_dateTimeList.FirstValue;
						m_defaultValue = defaultDate.Day - m_dateTimeList.FirstValue;
					}
					break;
				case DateTimeValueType.Month:
					{
						int firstValue = 1;
						int lastMonth = 12;
						// Months are cut only in the year of minDate or maxDate; the count is
						// lastMonth - firstValue + 1.
						if (minDate.Year == date.Year)
						{
							firstValue = minDate.Month;
						}
						if (maxDate.Year == date.Year)
						{
							lastMonth = maxDate.Month;
						}
						bItemCountUpdated = m_dateTimeList.SetItemCount(firstValue, lastMonth - (firstValue - 1), 1);
						m_dateTimeList.IndexShift = firstValue - 1;
						selValue = date.Month - m_dateTimeList.FirstValue;
						m_defaultValue = defaultDate.Month - m_dateTimeList.FirstValue;
					}
					break;
				case DateTimeValueType.MonthDay:
					{
						SetDayOfWeek(date);
						// Without a separate year roller the whole span from minDate to maxDate is
						// listed; with one, the list covers only the year of date, clipped at
						// minDate and maxDate.
						if (!m_yearRollerExist)
						{
							bItemCountUpdated = ((DayMonthList)m_dateTimeList).SetItemCount(minDate, maxDate);
						}
						else
						{
							int year = date.Year;
							if (minDate.Year == year)                // first value in current year
							{
								if (maxDate.Year == year)             // min and max value are in current year
								{
									bItemCountUpdated = ((DayMonthList)m_dateTimeList).SetItemCount(minDate, maxDate);
								}
								else                                  // only min value is in current year
								{
									bItemCountUpdated = ((DayMonthList)m_dateTimeList).SetItemCount(minDate, new DateTime(year, 12, 31));
								}
							}
							else if (maxDate.Year == year)          // last value is in current year
							{
								bItemCountUpdated = ((DayMonthList)m_dateTimeList).SetItemCount(new DateTime(year, 1, 1), maxDate);
							}
							else
							{
								bItemCountUpdated = ((DayMonthList)m_dateTimeList).SetItemCount(new DateTime(year, 1, 1), new DateTime(year, 12, 31));
							}
						}                 
						selValue = ((DayMonthList)m_dateTimeList).DateToIndex(date);
						m_defaultValue = ((DayMonthList)m_dateTimeList).DateToIndex(defaultDate);
					}
					break;
				case DateTimeValueType.Year:
					{
						// Example: 2010 to 2030 with a two-digit format gives offset 2000, list
						// first value 10 and 21 items, and 2015 selects index 5. Three digits cut
						// to whole thousands, one digit to whole tens, and four digits keep offset
						// 0.
						int yearCount = maxDate.Year - (minDate.Year - 1);
						int yearDigits = this.SetYearDigits(minDate.Year, maxDate.Year, yearCount);
						if (yearDigits == 3)
						{
							m_firstValueOffset = minDate.Year / 1000;
							m_firstValueOffset *= 1000;
						}
						else if (yearDigits == 2)
						{
							m_firstValueOffset = minDate.Year / 100;
							m_firstValueOffset *= 100;
						}
						else if (yearDigits == 1)
						{
							m_firstValueOffset = minDate.Year / 10;
							m_firstValueOffset *= 10;
						}
						else { m_firstValueOffset = 0; }

						bItemCountUpdated = m_dateTimeList.SetItemCount(minDate.Year - m_firstValueOffset, yearCount, 1);
						selValue = date.Year - (m_dateTimeList.FirstValue + m_firstValueOffset);
						m_defaultValue = defaultDate.Year - (m_dateTimeList.FirstValue + m_firstValueOffset);
					}
					break;
			}
			// A changed selection also makes the call report an update.
			if (m_selectedIndex != selValue) { bItemCountUpdated = true; }
			// The selected index and the layout flag are set only when the control has a container
			// and its row count differs from the list's item count.
			if (ElementContainer != null && m_rows != DataObjectCount)
			{
				m_selectedIndex = selValue;
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}

			return bItemCountUpdated ? selValue : -1;
		}

		internal bool GetDayMonthDate(ref DateTime tm)
		{
			if (ValueType == DateTimeValueType.MonthDay)
			{
				// Only MonthDay rollers can produce a date here; for other types tm is left
				// untouched and false is returned.
				tm = ((DayMonthList)m_dateTimeList).IndexToDate(SelectedValue);
				return true;
			}
			return false;
		}

		internal override void SetDefaultAppearance(UIBaseAppearance p, Themes.UIStyle style)
		{
			base.SetDefaultAppearance(p, style);
			// Adds a normal-state text appearance when the style has none, then aligns the text
			// middle-left.
			if (p.Text(ElementState.Normal) == null)
			{
				p.SetText(ElementState.Normal, new UIText());
			}
			TextAlignment = Alignment.MiddleLeft;
		}
	}
}
