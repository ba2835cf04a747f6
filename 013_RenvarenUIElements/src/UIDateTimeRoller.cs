/*
 * A date/time picker made of side-by-side value rollers (day, month, year, merged day-month, hour,
 * minute, second, AM/PM), built by scanning a date/time format pattern, that keeps one selected
 * DateTime clamped to MinDate..MaxDate. Any property that changes the layout clears m_initialized
 * and invalidates, and the next DrawElement rebuilds the rollers through InitializeComponent,
 * GetDateTimeFormat and InitDateTimePicker. Set pushes a value into every roller, optionally
 * animated, while user scrolling comes back through OnRollerSelectionChanged and
 * ValidateSelections, which rebuild the DateTime from the rollers' values and re-range them.
 * ColorHistory is a separate fixed-size list of recently used colors.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	public class UIDateTimeRoller : UIRollerPanel
	{
		#region privates
		/// <summary>
		/// Cleared by every setter that changes the roller set; DrawElement sees it and rebuilds
		/// the rollers before drawing.
		/// </summary>
		private bool m_initialized = false;

		/// <summary>
		/// InitDateTimePicker resets this to Empty and ORs in a kind for each pattern run it turns
		/// into a roller; IsTimeControl compares it with TimeRoller.
		/// </summary>
		internal enum RollerType
		{
			Empty,
			DateRoller,
			TimeRoller
		};

		internal RollerType m_rollerType;

		/// <summary>
		/// Supplies the date and time patterns and the Calendar that ValidateSelections uses for
		/// month lengths.
		/// </summary>
		private DateTimeFormatInfo m_DateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;

		private DateTimePickerFormat m_format = DateTimePickerFormat.Long;

		private string m_customFormat = string.Empty;

		private DateTime m_selectedDateTime;
		/// <summary>
		/// True only after Value was assigned through its setter; ShouldSerializeValue reports it
		/// and ResetValue clears it.
		/// </summary>
		private bool m_selectedDataTimeSet = false;

		private DateTime m_defaultValue;
		/// <summary>
		/// Until this is set, the DefaultValue getter returns the current time on every read.
		/// </summary>
		private bool m_defaultValueSet = false;


		private Color m_defaultValueColor = Color.RoyalBlue;
		private Color m_saturdayColor = Color.Transparent;
		private Color m_sundayColor = Color.Transparent;
		// limitated range
		private DateTime m_MinDate = new DateTime(1900, 1, 1);
		/// <summary>
		/// Set and ValidateSelections clamp every selection into this range; when both ends share
		/// hour and minute, SetRollersRange treats the control as date-only.
		/// </summary>
		private DateTime m_MaxDate = new DateTime(2050, 12, 31);

		/// <summary>
		/// Step between minute values; InitDateTimePicker forces the minute roller back to a step
		/// of 1 when the pattern also has seconds.
		/// </summary>
		private int m_MinuteInterval = 5;

		private bool m_enableMergedDayMonthRoller = false;

		/// <summary>
		/// Set while OnRollerSelectionChanged is running, so roller selection events raised by
		/// re-ranging inside it are ignored.
		/// </summary>
		private bool bSelChangeLocked = false;

		/// <summary>
		/// Calculate stores a start and target scroll offset and a pixels-per-time-unit rate, and
		/// Move scrolls linearly from the start time; for example cell height 30, start 0, new
		/// selection 4 gives finishPos 120, animationTime 200 gives stepSize 0.6, and 100 units
		/// later pos is 60.
		/// </summary>
		private struct DTAnimationInfo
		{
			UIDateTimeValueRoller doc;
			uint uStartTime;
			int startPos;
			public int finishPos;
			public float stepSize;
			/// <summary>
			/// With bEnd the roller jumps to finishPos; returns true when it moved the roller, or
			/// when start and finish differ even though the position already matches.
			/// </summary>
			public bool Move(bool bEnd, uint now)
			{
				int pos;

				if (bEnd)
					pos = finishPos;
				else
				{
					int time = (int)(now - uStartTime);
					pos = startPos + (int)(time * stepSize);
				}
				if (doc.ScrollPosition.Y != pos)
				{
					doc.SilentScrollPositionChange(new Point(0, pos));
					return true;
				}
				if (finishPos != startPos)
					return true;
				return false;
			}
			public void SetStart(uint startTime)
			{
				this.uStartTime = startTime;
			}

			/// <summary>
			/// oldSel is clamped into 0..DataObjectCount-1, and clamping from above also
			/// invalidates the roller content.
			/// </summary>
			public void Calculate(UIDateTimeValueRoller doc, int oldSel, int newSelection, int animationTime)
			{
				if (oldSel < 0)
					oldSel = 0;
				else if (oldSel >= doc.DataObjectCount)
				{
					oldSel = doc.DataObjectCount - 1;
					doc.InvalidateContent();
				}

				this.doc = doc;
				startPos = doc.ScrollPosition.Y;
				finishPos = doc.CellSize.Height * newSelection;

				// With loop scrolling a target above the current offset is pushed one full cycle
				// further so the roller keeps moving forward; 12 cells of 20 at offset 200 with
				// new selection 2 give 40, which becomes 20*(12+2)=280.
				if (doc.LoopScrollIsEnabled)
				{
					if (finishPos < startPos)
						finishPos = doc.CellSize.Height * (doc.DataObjectCount + newSelection);

				}
				// A non-positive animationTime gives a zero rate, so only a Move with bEnd reaches
				// finishPos.
				stepSize = animationTime > 0 ? ((float)(finishPos - startPos)) / animationTime : 0;
			}
		};
		#endregion

		public UIDateTimeRoller()
		{
			ShowRollerTitles = true;
		}

		/// <summary>
		/// On the first draw after a change the rollers are rebuilt; if that changed the size, this
		/// draw is dropped and, outside a containers panel, a repaint is requested so drawing
		/// happens with the new layout.
		/// </summary>
		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			if (!m_initialized)
			{
				Size psize = Size;
				InitializeComponent();
				if (psize != this.Size)
				{
					if (!IsContainersPanel)
						Invalidate();
					return;
				}
			}
			base.DrawElement(e, pos);
		}

		public bool IsTimeControl { get { return m_rollerType == RollerType.TimeRoller; } }

		[DefaultValue(DateTimePickerFormat.Long),
		Description("Gets or sets the format of the roller."),
		Category("Appearance")]
		public DateTimePickerFormat Format
		{
			get
			{
				return m_format;
			}
			set
			{
				// A new format only takes effect when the rollers are rebuilt on the next draw.
				if (m_format != value)
				{
					m_format = value;
					m_initialized = false;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Long is the default, so the designer writes Format only for other values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeFormat()
		{
			if (this.Format == DateTimePickerFormat.Long)
				return false;
			return true;
		}

		[Browsable(false),
		Description("Gets or sets the custom format."),
		Category("Appearance")]
		public string CustomFormat
		{
			get
			{
				return m_customFormat;
			}
			set
			{
				// A non-empty value also switches Format to Custom and forces a rebuild; an empty
				// one is stored without touching Format, and GetDateTimeFormat then falls back to
				// the long date pattern.
				if (value != m_customFormat)
				{
					m_customFormat = value;
					if (!string.IsNullOrEmpty(value))
					{
						m_format = DateTimePickerFormat.Custom;
						m_initialized = false;
						Invalidate();
					}
				}
			}
		}

		[DefaultValue(false),
		Description("Gets or sets the format of the roller."),
		Category("Appearance")]
		public bool EnableMergedDayMonthRoller
		{
			get
			{
				return m_enableMergedDayMonthRoller;
			}
			set
			{
				if (value != m_enableMergedDayMonthRoller)
				{
					m_enableMergedDayMonthRoller = value;
					m_initialized = false;
					Invalidate();
				}
			}
		}

		[DefaultValue(5),
		Description("Gets or sets the space between interval values for minutes."),
		Category("Appearance")]
		public int MinuteInterval
		{
			get
			{
				return m_MinuteInterval;
			}
			set
			{
				// This does not rebuild; it only re-ranges an existing minute roller with the new
				// step, and a later build reads m_MinuteInterval.
				if (m_MinuteInterval != value)
				{
					m_MinuteInterval = value;
					UIDateTimeValueRoller roller = GetDateTimeRoller(DateTimeValueType.Minute);
					if (roller != null)
						roller.SetRollerRange(m_MinDate, m_MaxDate, m_selectedDateTime, DefaultValue, m_DateTimeFormatInfo, value);
				}

			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Description("Gets or sets the maximum date that can be selected in the roller."),
		Category("Behavior")]
		public DateTime MaxDate
		{
			get
			{
				return m_MaxDate;
			}
			set
			{
				if (value != m_MaxDate)
				{
					m_MaxDate = value;
					m_initialized = false;
					Invalidate();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
		Description("Gets or sets the minimum date that can be selected in the roller."),
		Category("Behavior")]
		public DateTime MinDate
		{
			get
			{
				return m_MinDate;
			}
			set
			{
				if (value != m_MinDate)
				{
					m_MinDate = value;
					m_initialized = false;
					Invalidate();
				}
			}
		}

		[Browsable(false)]
		public DateTimeFormatInfo DateTimeFormatInfo
		{
			get
			{
				return m_DateTimeFormatInfo;
			}
			set
			{
				if (m_DateTimeFormatInfo != value)
				{
					m_DateTimeFormatInfo = value;
					m_initialized = false;
					Invalidate();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Description("Gets or sets the date and time."),
		Category("Behavior")]
		public DateTime Value
		{
			get
			{
				return m_selectedDateTime;
			}
			set
			{
				// Set clamps the value, so reading Value back can differ: with the default
				// MaxDate, assigning a date in 2060 stores 2050-12-31.
				if (m_selectedDateTime != value)
				{
					m_selectedDataTimeSet = true;
					Set(value, 0);
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeValue()
		{
			return m_selectedDataTimeSet;
		}

		/// <summary>
		/// Assigning Value sets the serialization flag, so it is cleared afterwards.
		/// </summary>
		public virtual void ResetValue()
		{
			Value = DateTime.Now;
			m_selectedDataTimeSet = false;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Description("Gets or sets the date and time which is set up by default."),
		Category("Behavior")]
		public DateTime DefaultValue
		{
			get
			{
				if (!m_defaultValueSet)
					return DateTime.Now;
				return m_defaultValue;
			}
			set
			{
				// Rollers get the new default at once only when they exist; rollers built later
				// receive m_defaultValue through their constructor.
				if (m_defaultValue != value)
				{
					m_defaultValue = value;
					m_defaultValueSet = true;
					if (IsValid)
					{
						foreach (UIDateTimeValueRoller roller in Rollers)
							roller.DefaultValue = m_defaultValue;
					}
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected virtual bool ShouldSerializeDefaultValue()
		{
			return m_defaultValueSet;
		}

		/// <summary>
		/// As in ResetValue, the flag is cleared after the setter has set it.
		/// </summary>
		public virtual void ResetDefaultValue()
		{
			DefaultValue = DateTime.Now;
			m_defaultValueSet = false;
		}

		/// <summary>
		/// Returns the first roller of that value type, or null when none exists or the rollers are
		/// not built.
		/// </summary>
		public UIDateTimeValueRoller GetDateTimeRoller(DateTimeValueType type)
		{
			if (IsValid)
			{
				foreach (UIDateTimeValueRoller roller in Rollers)
				{
					if (roller.ValueType == type)
						return roller;
				}
			}
			return null;
		}

		[DefaultValue(typeof(Color), "RoyalBlue"),
		Description("Gets the default color of the point in DateTime "),
		Category("Appearance")]
		public Color DefaultValueColor
		{
			get
			{
				return m_defaultValueColor;
			}
			set
			{
				if (m_defaultValueColor != value)
				{
					m_defaultValueColor = value;
					if (IsValid)
					{
						foreach (UIDateTimeValueRoller roller in Rollers)
							roller.DefaultValueColor = value;
						Invalidate();
					}
				}
			}
		}

		[DefaultValue(typeof(Color), "Transparent"),
		Description("Gets or sets the color of item with the Saturday date."),
		Category("Appearance")]
		public Color SaturdayColor
		{
			get
			{
				return m_saturdayColor;
			}
			set
			{
				// An empty color is stored as Transparent, which OnRollerAdded treats as "leave
				// the roller's own color"; only Day and MonthDay rollers receive it.
				if (value.IsEmpty)
					value = Color.Transparent;
				if (value != m_saturdayColor)
				{
					m_saturdayColor = value;
					if (IsValid)
					{
						foreach (UIDateTimeValueRoller roller in Rollers)
						{
							if (roller.ValueType == DateTimeValueType.Day || roller.ValueType == DateTimeValueType.MonthDay)
							{
								roller.SaturdayColor = m_saturdayColor;
								roller.Invalidate();
							}
						}
					}
				}
			}
		}

		[DefaultValue(typeof(Color), "Transparent"),
		Description("Gets or sets the color of item with the Sunday date."),
		Category("Appearance")]
		public Color SundayColor
		{
			get
			{
				return m_sundayColor;
			}
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				if (value != m_sundayColor)
				{
					m_sundayColor = value;
					if (IsValid)
					{
						foreach (UIDateTimeValueRoller roller in Rollers)
						{
							if (roller.ValueType == DateTimeValueType.Day || roller.ValueType == DateTimeValueType.MonthDay)
							{
								roller.SundayColor = m_sundayColor;
								roller.Invalidate();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Clamps tm, stops any scroll, and returns early when the clamped value is already
		/// selected; the new value is stored even when no rollers exist yet, so the first build
		/// picks it up.
		/// </summary>
		public void Set(DateTime tm, int animationTime)
		{
			if (tm < m_MinDate)
				tm = m_MinDate;
			else if (tm > m_MaxDate)
				tm = m_MaxDate;

			StopScroll();

			if (m_selectedDateTime == tm)
				return;
			DateTime oldtm = m_selectedDateTime;
			m_selectedDateTime = tm;

			if (!IsValid)
				return;

			// Animation happens only for a positive time on a visible, enabled, redrawable,
			// non-template control.
			if (animationTime < 0 || !IsEnabledVisible || !CanRedraw || IsTemplate)
				animationTime = 0;

			bool bSelected = false;
			ScrollAnimationHelper ah = null;
			for (int i = 0; i < Rollers.Count; i++)
			{
				UIDateTimeValueRoller roller = (UIDateTimeValueRoller)Rollers[i];

				// Each roller's selection notifications are locked while it is re-ranged and
				// selected, so they do not come back through OnRollerSelectionChanged; a lock that
				// was already held is left as found.
				bool bSelLocked = roller.HasFlags(ScrollViewFlags.SelectionNtfLocked);

				int oldSel = roller.SelectedIndex;
				int newSel = roller.SetRollerRange(m_MinDate, m_MaxDate, m_selectedDateTime, m_defaultValue, m_DateTimeFormatInfo);

				if (!bSelLocked)
					roller.SetFlags(ScrollViewFlags.SelectionNtfLocked, true);

				// In the animated branch a negative SetRollerRange result keeps the roller's
				// current index as the target, and the start index is recomputed from the previous
				// DateTime and clamped into the roller's range.
				if (animationTime > 0)
				{
					if (newSel >= 0)
						bSelected = true;
					else
						newSel = roller.SelectedIndex;

					oldSel = roller.ConvertDateTimeToSelection(oldtm);

					if (oldSel < 0)
						oldSel = 0;
					else if (oldSel >= roller.DataObjectCount)
						oldSel = roller.DataObjectCount - 1;


					if (oldSel != newSel)
					{
						// One helper is created on the first roller that moves and shared, so
						// every changed roller animates together in DoAnimation.
						if (ah == null)
							ah = new ScrollAnimationHelper((uint)animationTime);
						ah.AnimateElement(roller, oldSel, newSel);
					}
				}
				else if (newSel >= 0)
				{
					// A roller with a pending layout update is laid out before selecting, so
					// Select works on current cell positions.
					if (roller.HasFlags(ElementInternalFlags.LayoutUpdated))
						roller.UpdateLayout();

					roller.Select(newSel, true);
					bSelected = true;
				}
				if (!bSelLocked)
					roller.SetFlags(ScrollViewFlags.SelectionNtfLocked, false);
			}
			// SelectionChanged is raised only when at least one roller reported a selection, after
			// the animation has been started.
			if (bSelected)
			{
				if (ah != null)
					ah.DoAnimation();
				OnSelectionChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// True when the sender is a date-time roller and either no roller is scrolling or the
		/// sender is the only one scrolling; a second scrolling roller, or one that is not the
		/// sender, gives false.
		/// </summary>
		private bool IsOnlyActiveRoller(object sender)
		{
			if (sender is UIDateTimeValueRoller)
			{
				int selectingRollers = 0;
				foreach (UIRoller roller in Rollers)
				{
					if (roller.IsScrolling)
					{
						if (selectingRollers++ > 0 || roller != sender)
							return false;
					}
				}
				return true;
			}
			else
				return false;
		}

		protected override void OnRollerSelectionChanged(object sender, EventArgs e)
		{
			// Events are ignored before the style is initialized (InitializeComponent clears that
			// flag while adding rollers), while this handler is re-entered, and when a list view
			// sender has no selection.
			if (!HasFlags(ElementInternalFlags.StyleInitialized) || bSelChangeLocked)
				return;
			if (sender is UIListView && ((UIListView)(sender)).SelectedIndex < 0)
				return;

			bSelChangeLocked = true;
			// The DateTime is rebuilt only from a settled state, but SelectionChanged is raised in
			// either case.
			if (IsOnlyActiveRoller(sender))
				ValidateSelections();
			base.OnSelectionChanged(e);
			bSelChangeLocked = false;
		}

		/// <summary>
		/// Starts from the current selection and overwrites each component that has a roller, so
		/// components without a roller keep their previous value.
		/// </summary>
		private void ValidateSelections()
		{
			int year = m_selectedDateTime.Year;
			int month = m_selectedDateTime.Month;
			int day = m_selectedDateTime.Day;
			int hour = m_selectedDateTime.Hour;
			int minute = m_selectedDateTime.Minute;
			int second = m_selectedDateTime.Second;
			bool bValidateDays = false;
			foreach (UIRoller roller in Rollers)
			{
				if (roller is UIDateTimeValueRoller)
				{
					UIDateTimeValueRoller dtroller = (UIDateTimeValueRoller)roller;
					UIDateTimeValueRoller ampm = null;
					switch (dtroller.ValueType)
					{
						case DateTimeValueType.Year:
							year = dtroller.SelectedValue;
							bValidateDays = true;
							break;
						case DateTimeValueType.Month:
							month = dtroller.SelectedValue;
							bValidateDays = true;
							break;
						case DateTimeValueType.Day:
							day = dtroller.SelectedValue;
							break;
						case DateTimeValueType.MonthDay:
							DateTime date = m_selectedDateTime;
							if (dtroller.GetDayMonthDate(ref date))
							{
								month = date.Month;
								day = date.Day;
							}
							break;
						// Both the AM/PM and Hour cases compute the same 24-hour value, so roller
						// order does not matter: hour value 11 with AM/PM value 1 gives (11+12)%24
						// = 23.
						case DateTimeValueType.AMPM:
							if ((ampm = GetDateTimeRoller(DateTimeValueType.Hour)) != null)
								hour = ampm.SelectedValue;
							hour += 12 * dtroller.SelectedValue;
							hour %= 24;
							break;
						case DateTimeValueType.Hour:
							hour = dtroller.SelectedValue;
							if ((ampm = GetDateTimeRoller(DateTimeValueType.AMPM)) != null)
							{
								hour += 12 * ampm.SelectedValue;
								hour %= 24;
							}
							break;
						case DateTimeValueType.Minute:
							minute = dtroller.SelectedValue;
							break;
						case DateTimeValueType.Second:
							second = dtroller.SelectedValue;
							break;
						default:
							break;
					}
				}
			}

			// Day is checked only when a year or month roller may have changed the month, and only
			// above 26: 31 January moved to February 2023 gets 28 from the calendar.
			if (bValidateDays && day > 26)
			{
				int count = DateTimeFormatInfo.Calendar.GetDaysInMonth(year, month);
				if (count < day)
					day = count;
			}
			// Rebuilt from whole seconds, so any milliseconds of the previous selection are
			// dropped.
			m_selectedDateTime = new DateTime(year, month, day, hour, minute, second);
			if (m_selectedDateTime < m_MinDate)
				m_selectedDateTime = m_MinDate;
			else if (m_selectedDateTime > m_MaxDate)
				m_selectedDateTime = m_MaxDate;

			// A painting lock is lifted for the duration so the container Update really repaints,
			// then put back.
			if (ElementContainer.PaintLocked)
			{
				ElementContainer.PaintLocked = false;
				if (SetRollersRange())
					ElementContainer.Update();
				ElementContainer.PaintLocked = true;
			}
			else
			{
				if (SetRollersRange())
					ElementContainer.Update();
			}
		}


		/// <summary>
		/// Re-ranges the rollers around the current selection and returns true when any roller
		/// reported an index to select; with the default range (both ends at 00:00) the control is
		/// date-only, so a pure time control returns false and hour, minute and second rollers are
		/// skipped.
		/// </summary>
		private bool SetRollersRange()
		{
			bool bResult = false;
			if (IsValid)
			{
				bool onlyDateMode = m_MinDate.Hour == m_MaxDate.Hour && m_MinDate.Minute == m_MaxDate.Minute;
				if (IsTimeControl)
				{
					if (onlyDateMode)
						return false;
				}

				foreach (UIDateTimeValueRoller roller in Rollers)
				{
					if (onlyDateMode)
					{
						DateTimeValueType tp = roller.ValueType;
						if (tp == DateTimeValueType.Hour || tp == DateTimeValueType.Minute || tp == DateTimeValueType.Second)
							continue;
					}
					int count = roller.DataObjectCount;
					int index = roller.SetRollerRange(m_MinDate, m_MaxDate, m_selectedDateTime, m_defaultValue, m_DateTimeFormatInfo);
					if (index >= 0)
					{
						roller.Select(index, true);
						roller.InvalidateContent();
						bResult = true;
					}
				}
			}
			return bResult;
		}

		protected override void OnInitializeStyle(UIStyle style, string styleName)
		{
			// Selection and default are seeded with the current time before the base class applies
			// the style.
			m_selectedDateTime = m_defaultValue = DateTime.Now;
			base.OnInitializeStyle(style, styleName);
		}

		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			base.OnFontChanged(fontOwner, font);
		}

		#region Control inizialization
		/// <summary>
		/// Does nothing until the style is initialized; a rebuild clears StyleInitialized while it
		/// runs so selection events from the new rollers are ignored, suspends container layout and
		/// redraw, replaces all rollers from the format, then restores both; when already built
		/// with no default set, the default is reset to now.
		/// </summary>
		public void InitializeComponent()
		{
			if (!HasFlags(ElementInternalFlags.StyleInitialized))
				return;
			if (!m_initialized)
			{
				Renvaren.UIElements.Controls.UIElementControl container = ElementContainer;
				bool suspended = this.SuspendedRedraw;
				this.SetFlags(ElementInternalFlags.StyleInitialized, false);
				if (container != null)
					container.SuspendElementLayout();
				this.SuspendedRedraw = true;

				Rollers.Clear();

				string format = this.GetDateTimeFormat();
				this.InitDateTimePicker(format);

				this.SetFlags(ElementInternalFlags.StyleInitialized, true);
				m_initialized = true;
				this.SuspendedRedraw = suspended;

				if (container != null)
					container.ResumeElementLayout(true);
			}
			else if (!m_defaultValueSet)
				ResetDefaultValue();
		}

		/// <summary>
		/// Maps Format to a pattern from DateTimeFormatInfo; the Time format uses the short time
		/// pattern, and Custom with an empty CustomFormat falls back to the long date pattern.
		/// </summary>
		protected string GetDateTimeFormat()
		{
			string format = string.Empty;
			switch (this.Format)
			{
				case DateTimePickerFormat.Long:
					format = DateTimeFormatInfo.LongDatePattern;
					break;
				case DateTimePickerFormat.Short:
					format = DateTimeFormatInfo.ShortDatePattern;
					break;
				case DateTimePickerFormat.Time:
					format = DateTimeFormatInfo.ShortTimePattern;
					break;
				default:
					if (this.CustomFormat != null && this.CustomFormat.Length > 0)
						format = this.CustomFormat;
					else
						format = DateTimeFormatInfo.LongDatePattern;
					break;
			}

			return format;
		}

		/// <summary>
		/// Walks the pattern as runs of one repeated character, counting the run length in i, and
		/// when a run ends emits a roller for its letter; "dd/MM/yyyy" yields Day, Month and Year
		/// rollers, and the separators yield none.
		/// </summary>
		protected void InitDateTimePicker(string format)
		{
			if (string.IsNullOrEmpty(format))
				format = DateTimeFormatInfo.LongDatePattern;

			UIDateTimeValueRoller minute = null;
			UIDateTimeValueRoller year = null;
			UIDateTimeValueRoller day = null;
			UIDateTimeValueRoller month = null;
			bool h12 = false;
			bool adjustminutes = false;
			bool hasAmPm = false;

			// last starts as a blank so the first character closes an empty run, and the loop goes
			// to pos == n so the final run is also flushed.
			char last = ' ';
			int i = 1;
			int n = format.Length;

			m_rollerType = RollerType.Empty;
			for (int pos = 0; pos <= n; ++pos)
			{
				char c = last;
				if (pos == n || (c = format[pos]) != last)
				{
					// With merging enabled, a blank between a day run (under 3 letters) and a
					// month run, or a month run and a day run, makes one MonthDay roller: "d MMMM"
					// gives "{0:dd MMM}" and "MMMM d" gives "{0:MMM dd}".
					if (m_enableMergedDayMonthRoller && c == ' ' && pos + 1 < n)
					{
						char neighPattern = ' ';
						int nextpos = pos + 1;
						if (last == 'd' && format[nextpos] == 'M' && i < 3)
							neighPattern = 'M';
						else if (last == 'M' && format[nextpos] == 'd')
							neighPattern = 'd';

						while (nextpos < n && format[nextpos] == neighPattern)
							++nextpos;

						if (neighPattern != ' ')
						{
							m_rollerType |= RollerType.DateRoller;

							if (neighPattern == 'M')
								day = AddDateRoller("Day", DateTimeValueType.MonthDay, "{0:dd MMM}");
							else
							{
								day = AddDateRoller("Day", DateTimeValueType.MonthDay, "{0:MMM dd}");
								if (Rollers.Count == 1)
									day.TextAlignment = Alignment.MiddleCenter;
							}

							// When the merged neighbour run reaches the end the scan stops;
							// otherwise the character after it starts a new run.
							if (nextpos == n)
								break;
							pos = nextpos;
							last = format[pos];
							i = 1;
							continue;
						}
					}
					if (last == 'd')
					{
						// Day runs of three or more letters are skipped, so day-name fields get no
						// roller.
						if (i < 3)
						{
							m_rollerType |= RollerType.DateRoller;
							AddDateRoller("Day", DateTimeValueType.Day, format);
						}
					}
					else if (last == 'M')
					{
						m_rollerType |= RollerType.DateRoller;
						month = AddDateRoller("Month", DateTimeValueType.Month, format);
						// month is kept only for a name-form run (3+ letters) that is the first
						// roller, so it can be centered if more rollers follow.
						if (i < 3 || Rollers.Count > 1)
							month = null;
					}
					else if (last == 'y')
					{
						m_rollerType |= RollerType.DateRoller;
						year = AddDateRoller("Year", DateTimeValueType.Year, format);
					}
					else if (last == 'h' || last == 'H')
					{
						m_rollerType |= RollerType.TimeRoller;
						// 'h' means a 12-hour clock; a 't' run clears this, so an AM/PM roller is
						// appended after the scan only when the pattern has 'h' and no 't'.
						h12 = last == 'h';
						AddTimeRoller("Hour", DateTimeValueType.Hour, format, 1);
					}
					else if (last == 'm')
					{
						m_rollerType |= RollerType.TimeRoller;
						minute = AddTimeRoller("Minute", DateTimeValueType.Minute, format, m_MinuteInterval);
					}
					else if (last == 's')
					{
						m_rollerType |= RollerType.TimeRoller;
						AddTimeRoller("Second", DateTimeValueType.Second, format, 1);
						// A seconds roller with a coarser minute step makes the minute roller be
						// re-ranged with a step of 1 after the scan.
						adjustminutes = m_MinuteInterval > 1;
					}
					else if (last == 't')
					{
						h12 = false;
						hasAmPm = true;
						m_rollerType |= RollerType.TimeRoller;
						AddTimeRoller("AM/PM", DateTimeValueType.AMPM, format, 1);
					}
					last = c;
					i = 1;
					// Quoted literal text is skipped up to the matching quote, or to the end when
					// unclosed, and last is reset so it makes no roller.
					if (c == '\'' || c == '"')
					{
						int close = format.IndexOf(c, pos + 1);
						pos = close < 0 ? n - 1 : close;
						last = ' ';
					}
				}
				else
					++i;
			}

			if (adjustminutes && minute != null)
				minute.SetRollerRange(m_MinDate, m_MaxDate, m_selectedDateTime, DefaultValue, m_DateTimeFormatInfo, 1);

			if (h12 && !hasAmPm)
			{
				AddTimeRoller("AM/PM", DateTimeValueType.AMPM, format, 1);
			}
			if (month != null && Rollers.Count > 1)
				month.TextAlignment = Alignment.MiddleCenter;

			// Only the merged MonthDay roller is stored in day; it is told whether a year roller
			// exists and re-ranged only when that changed.
			if (day != null)
			{
				bool bOldValue = day.YearRollerExist;
				day.YearRollerExist = (year != null);
				if (bOldValue != day.YearRollerExist)
					day.SetRollerRange(m_MinDate, m_MaxDate, m_selectedDateTime, m_defaultValue, m_DateTimeFormatInfo);
			}
		}

		/// <summary>
		/// Time rollers take a value step (MinuteInterval for minutes, 1 otherwise); date rollers
		/// have none.
		/// </summary>
		private UIDateTimeValueRoller AddTimeRoller(string title, DateTimeValueType type, string timePattern, int step)
		{
			UIDateTimeValueRoller roller = new UIDateTimeValueRoller(type, timePattern, step, DateTimeFormatInfo,
				m_MinDate, m_MaxDate, m_selectedDateTime, m_defaultValue);
			Rollers.Add(roller, Size.Empty, title);
			return roller;
		}

		private UIDateTimeValueRoller AddDateRoller(string title, DateTimeValueType type, string datePattern)
		{
			UIDateTimeValueRoller roller = new UIDateTimeValueRoller(type, datePattern, DateTimeFormatInfo,
				m_MinDate, m_MaxDate, m_selectedDateTime, m_defaultValue);
			Rollers.Add(roller, Size.Empty, title);
			return roller;
		}

		/// <summary>
		/// Colors are copied only when not Transparent or empty, and the roller gets the selected
		/// DateTime only after the base handler has run.
		/// </summary>
		protected internal override void OnRollerAdded(UIElement.UIElementEventArgs e)
		{
			if (e.Element is UIDateTimeValueRoller)
			{
				UIDateTimeValueRoller roller = e.Element as UIDateTimeValueRoller;
				roller.SetContainer(ElementContainer, this);
				if (m_defaultValueColor != Color.Transparent && !m_defaultValueColor.IsEmpty)
					roller.DefaultValueColor = m_defaultValueColor;

				if (roller.ValueType == DateTimeValueType.Day || roller.ValueType == DateTimeValueType.MonthDay)
				{
					if (m_saturdayColor != Color.Transparent && !m_saturdayColor.IsEmpty)
						roller.SaturdayColor = m_saturdayColor;
					if (m_sundayColor != Color.Transparent && !m_sundayColor.IsEmpty)
						roller.SundayColor = m_sundayColor;
				}
				base.OnRollerAdded(e);
				roller.SelectedDateTime = m_selectedDateTime;
			}
		}
		#endregion
	}

	#region ColorHistory
	/// <summary>
	/// Fixed-capacity list of recent colors where the most recently used one sits at the last
	/// filled slot.
	/// </summary>
	internal class ColorHistory
	{
		public ColorHistory(int maxCount)
		{
			m_historyCount = maxCount;
			m_lastIndex = 0;
			m_colors = new Color[m_historyCount];
		}

		/// <summary>
		/// A color already present swaps with the last entry: [R,G,B] with Add(R) becomes [B,G,R];
		/// a new color is appended, or when full the oldest at index 0 is dropped by shifting:
		/// [R,G,B] with Add(Y) becomes [G,B,Y].
		/// </summary>
		public void Add(Color col)
		{
			for (int i = 0; i < m_lastIndex; ++i)
			{
				if (m_colors[i] == col)
				{
					col = m_colors[m_lastIndex - 1];
					m_colors[m_lastIndex - 1] = m_colors[i];
					m_colors[i] = col;
					return;
				}
			}
			if (m_lastIndex < m_historyCount)
				m_colors[m_lastIndex++] = col;
			else
			{
				for (int i = 1; i < m_historyCount; ++i)
					m_colors[i - 1] = m_colors[i];
				m_colors[m_lastIndex - 1] = col;
			}
		}

		public Color Get(int i)
		{
			// Bounds are checked against capacity, not Count, so unfilled slots return the array's
			// default Color value.
			if (i >= 0 && i < m_historyCount)
				return m_colors[i];
			return System.Drawing.Color.Empty;
		}

		public int Count { get { return m_lastIndex; } }

		private int m_historyCount;
		private int m_lastIndex;
		private Color[] m_colors;
	}
	#endregion
}
