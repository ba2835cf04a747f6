/*
 * Shows the text of a date/time picker. When the picker uses the DropDown style and holds a value,
 * the label splits the picker's format string into TextPart runs, draws them one after another and
 * lets the user select an editable run with the mouse or the Left/Right keys. The selected run
 * changes with Up/Down or with typed digits, and each change is written straight into the picker's
 * Value. OnPaint rebuilds the runs through TextParse while m_doParse is set, and DrawEditableText
 * stores m_textStartPos, which OnMouseDown reuses for hit testing. Digits typed into a year run
 * change only that run's text and clear m_doParse; ValidateYear later commits that text into the
 * picker before the selection moves. Saturday, Sunday and Actual brushes colour the text according
 * to m_type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using Renvaren.Drawing;
using System.Windows.Forms;
using System.Globalization;

namespace Renvaren.UIElements
{
    public class UIDateTimeLabel : UILabel
    {

        /// <summary>
        /// The picker whose Value, Format and DropDownStyle drive parsing and editing. When it is
        /// null the label acts as a plain UILabel and Text falls back to the base property.
        /// </summary>
        private UIDateTimePicker m_dateTimeComboBox;
        /// <summary>
        /// Transparent or empty weekend and default-value colours mean no brush is made, so OnPaint
        /// draws with the normal fore brush.
        /// </summary>
        private Color m_saturdayColor = Color.Transparent;
        private Color m_sundayColor = Color.Transparent;
        private Color m_defaultValueColor = Color.Transparent;
        /// <summary>
        /// Brushes created by the colour setters and null while their colour is empty or
        /// transparent. Dispose releases all of them.
        /// </summary>
        private SolidBrush m_saturdayBrush;
        private SolidBrush m_sundayBrush;
        private SolidBrush m_actualBrush;
        /// <summary>
        /// Chooses which of the three colour brushes OnPaint passes to the draw methods.
        /// </summary>
        private SpecialDayType m_type;
        /// <summary>
        /// Format runs in display order. TextParse rebuilds the list, and the index in
        /// m_TextSelected points into it.
        /// </summary>
        private List<TextPart> m_TextParts;
        /// <summary>
        /// Index of the selected run, or -1 for none. While the picker has no value (IsNone), 0
        /// means the empty placeholder is selected.
        /// </summary>
        private int m_TextSelected = -1;
        /// <summary>
        /// True asks the next paint to reparse the runs from the picker's value. False means digits
        /// typed into the year run are waiting for ValidateYear to commit them.
        /// </summary>
        private bool m_doParse = true;
        /// <summary>
        /// Created lazily in DrawEditableText. The selection colour setters dispose and null them
        /// so they are rebuilt with the new colour.
        /// </summary>
        private SolidBrush m_selectedBackBrush = null;
        private SolidBrush m_selectedForeBrush = null;
        private Color m_selectedForeColor = SystemColors.HighlightText;
        private Color m_selectedBackColor = SystemColors.Highlight;
        /// <summary>
        /// Offset of the first run inside the content rectangle, set by the last DrawEditableText
        /// call and reused by OnMouseDown to map clicks onto runs.
        /// </summary>
        private Point m_textStartPos = Point.Empty;

        public UIDateTimeLabel(UIDateTimePicker ctrl)
            : base()
        {
            m_dateTimeComboBox = ctrl;
            m_TextParts = new List<TextPart>();
            this.SetFlags(ElementInternalFlags.TransparentMouse, false);
        }

        /// <summary>
        /// Releases the five brushes this label creates itself before the base class disposes the
        /// rest.
        /// </summary>
        protected override void  Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_selectedBackBrush != null)
                {
                    m_selectedBackBrush.Dispose();
                    m_selectedBackBrush = null;  
                }
                if (m_selectedForeBrush != null)
                {
                    m_selectedForeBrush.Dispose();
                    m_selectedForeBrush = null;  
                }

                if (m_saturdayBrush != null)
                {
                    m_saturdayBrush.Dispose();
                    m_saturdayBrush = null;
                }
                if (m_sundayBrush != null)
                {
                    m_sundayBrush.Dispose();
                    m_sundayBrush = null;
                }
                if (m_actualBrush != null)
                {
                    m_actualBrush.Dispose();
                    m_actualBrush = null;
                }
            }
            base.Dispose(disposing);
        }

        public override string Text
        {
            get
            {
                // With a picker attached, the label's text is the picker's own text.
                if (m_dateTimeComboBox == null)
                    return base.Text;
                else
                    return m_dateTimeComboBox.Text;
            }
            set
            {
                if (m_dateTimeComboBox !=null)
                {

                    // Requests a reparse at the next paint, because the assigned text may come
                    // from a new value or format.
                    OnFormatChanged();

                    // The weekday comes from the picker's Value as it is before the new text is
                    // assigned. Saturday and Sunday always override m_type, while any other day
                    // keeps Actual once it has been set from outside.
                    DateTime dt = m_dateTimeComboBox.Value;
                    if (dt.DayOfWeek == System.DayOfWeek.Saturday)
                        m_type = SpecialDayType.Saturday;
                    else if (m_dateTimeComboBox.Value.DayOfWeek == System.DayOfWeek.Sunday)
                        m_type = SpecialDayType.Sunday;
                    else if (m_type != SpecialDayType.Actual)
                        m_type = SpecialDayType.Normal;

                    m_dateTimeComboBox.Text = value;
                }
                else
                    base.Text = value;
                }
        }

        public void CancelSelection()
        {
            // Invalidates only when a run was actually selected, so cancelling twice causes no
            // extra repaint.
            if (m_TextSelected != -1)
            {
                m_TextSelected = -1;
                Invalidate();
            }
        }

        public void OnFormatChanged()
        {
            m_doParse = true;

            // A picker with no value has no runs to keep selected, so the selection is dropped.
            if ((m_dateTimeComboBox != null) && m_dateTimeComboBox.IsNone)
                m_TextSelected = -1;
        }

        public Color SelectedBackColor
        {
            get
            {
                return this.m_selectedBackColor;
            }
            set
            {
                // An empty colour resets to the system highlight, so the getter never returns an
                // empty colour.
                if (value.IsEmpty)
                    value = SystemColors.Highlight;

                if (value != this.m_selectedBackColor)
                {
                    // The cached brush is thrown away rather than recoloured; DrawEditableText
                    // creates a new one from the current colour.
                    if (m_selectedBackBrush != null)
                    {
                        m_selectedBackBrush.Dispose();
                        m_selectedBackBrush = null;
                    }
                    this.m_selectedBackColor = value;
                    Invalidate();
                }
            }
        }
        public Color SelectedForeColor
        {
            get
            {
                return this.m_selectedForeColor;
            }
            set
            {
                // Same reset rule as SelectedBackColor, using the system highlight text colour.
                if (value.IsEmpty)
                    value = SystemColors.HighlightText;

                if (value != this.m_selectedForeColor)
                {
                    if (m_selectedForeBrush != null)
                    {
                        m_selectedForeBrush.Dispose();
                        m_selectedForeBrush = null;
                    }
                    this.m_selectedForeColor = value;
                    Invalidate();
                }
            }
        }

        private bool AllowLabelEdit
        {
            get
            {
                // Editing runs only in DropDown style. OnPaint uses the same test to choose
                // segmented drawing, so click and key handling match what is on screen.
                return (m_dateTimeComboBox != null && m_dateTimeComboBox.DropDownStyle == UIComboBoxStyle.DropDown);
            }
        }

        internal SpecialDayType SpecialDayType
        {
            get
            {
                return m_type;
            }
            // Set from outside to mark the Actual state. The Text setter may later replace it with
            // Saturday, Sunday or Normal.
            set
            {
                m_type = value;
            }
        }
        public Color DefaultValueColor
        {
            get
            {
                return this.m_defaultValueColor;
            }
            set
            {
                // Unlike the weekend setters, this rebuilds the brush on every assignment, even
                // when the colour is unchanged.
                this.m_defaultValueColor = value;
                if (m_actualBrush != null)
                    m_actualBrush.Dispose();
                m_actualBrush = (m_defaultValueColor.IsEmpty || m_defaultValueColor == Color.Transparent) ? null : new SolidBrush(m_defaultValueColor);
            }
        }
        public Color SaturdayColor
        {
            get
            {
                return this.m_saturdayColor;
            }
            set
            {
                // The brush is rebuilt only on a real change. A transparent or empty colour leaves
                // it null.
                if (value != m_saturdayColor)
                {
                    this.m_saturdayColor = value;
                    if (m_saturdayBrush != null)
                        m_saturdayBrush.Dispose();
                    this.m_saturdayBrush = (m_saturdayColor.IsEmpty || m_saturdayColor == Color.Transparent) ? null : new SolidBrush(m_saturdayColor);
                }
            }
        }

        public Color SundayColor
        {
            get
            {
                return this.m_sundayColor;
            }
            set
            {
                // Same rule as SaturdayColor, for Sunday dates.
                if (value != m_sundayColor)
                {
                    this.m_sundayColor = value;
                    if (m_sundayBrush != null)
                        m_sundayBrush.Dispose();
                    this.m_sundayBrush = (m_sundayColor.IsEmpty || m_sundayColor == Color.Transparent) ? null : new SolidBrush(m_sundayColor);
                }
            }
        }

        #region textpart editation
        public void GoToEditMode()
        {
            // Moves the selection to the first editable run so keyboard editing can start.
            if (m_dateTimeComboBox == null)
                return;

            // Without a value there are no runs, so only the placeholder (index 0) can be
            // selected.
            if (m_dateTimeComboBox.IsNone)
            {
                m_TextSelected = 0;
                Invalidate();
                return;
            }
            // Commits any pending year digits before the selection leaves the year run.
            ValidateYear();

            m_TextSelected = -1;
            // Starts from -1 and steps forward past literal runs. For runs "dd", "/", "MM" this
            // stops at 0, and if no run is editable it ends at -1.
            do
            {
                ++m_TextSelected;
                if (m_TextSelected >= m_TextParts.Count)
                {
                    m_TextSelected = -1;
                    break;
                }
            } while (!m_TextParts[m_TextSelected].IsEditable);

            Invalidate();

        }

        /// <summary>
        /// Draws the runs side by side, highlighting the selected one, after working out where the
        /// first run starts for the current TextAlignment.
        /// </summary>
        private void DrawEditableText(Graphics m_graphics, Rectangle rect, Brush brush)
        {
            int posX = rect.Left;
            int boundsHeight = rect.Height;
            int posY = rect.Top;
            // create selection brushes if they are not exist
            if (m_selectedBackBrush == null)
                m_selectedBackBrush = new SolidBrush(SelectedBackColor);
            if (m_selectedForeBrush == null)
                m_selectedForeBrush = new SolidBrush(SelectedForeColor);

            if (m_TextParts.Count > 0)
            {
                Renvaren.Drawing.Alignment alignment = TextAlignment;

                m_textStartPos = Point.Empty;

                // The row is picked by testing the alignment against the TopCenter and
                // BottomCenter flags; every other value is handled as the middle row. The height
                // of the first run is used as the line height.
                if ((alignment & Renvaren.Drawing.Alignment.TopCenter) != 0)
                {
                    m_textStartPos.Y = (boundsHeight - m_TextParts[0].Size.Height) / 2;
                    if (alignment == Renvaren.Drawing.Alignment.TopCenter)
                        m_textStartPos.X = (rect.Width - CalculateTextLenght()) / 2;
                    else if (alignment == Renvaren.Drawing.Alignment.TopRight)
                        m_textStartPos.X = rect.Width - CalculateTextLenght();

                }
                else if ((alignment & Renvaren.Drawing.Alignment.BottomCenter) != 0)
                {
                    m_textStartPos.Y = boundsHeight - m_TextParts[0].Size.Height;
                    if (alignment == Renvaren.Drawing.Alignment.BottomCenter)
                        m_textStartPos.X = (rect.Width - CalculateTextLenght()) / 2;
                    else if (alignment == Renvaren.Drawing.Alignment.BottomRight)
                        m_textStartPos.X = rect.Width - CalculateTextLenght();

                }
                else
                {
                    if (alignment == Renvaren.Drawing.Alignment.MiddleCenter)
                        m_textStartPos.X = (rect.Width - CalculateTextLenght()) / 2;
                    else if (alignment == Renvaren.Drawing.Alignment.MiddleRight)
                        m_textStartPos.X = rect.Width - CalculateTextLenght();

                }
                posX += m_textStartPos.X;
                posY += m_textStartPos.Y;

                foreach (TextPart p in m_TextParts)
                {
                    // IndexOf compares TextPart references, so only the run object at
                    // m_TextSelected is highlighted.
                    if (m_TextSelected == m_TextParts.IndexOf(p))
                    {
                        m_graphics.FillRectangle(m_selectedBackBrush, posX, posY, p.Size.Width, p.Size.Height);
                        // When the element is not enabled-visible, the selected run keeps the
                        // highlight background but uses the normal fore brush for its text.
                        m_graphics.DrawString(p.Text, ActualDrawObjects.m_font, IsEnabledVisible ? m_selectedForeBrush : ActualDrawObjects.m_foreBrush, posX, posY);
                    }
                    else
                        m_graphics.DrawString(p.Text, ActualDrawObjects.m_font, (brush != null) ? brush : ActualDrawObjects.m_foreBrush, posX, posY);

                    // Runs are placed back to back by their measured widths, so their total equals
                    // CalculateTextLenght and the alignment offset stays correct.
                    posX += p.Size.Width;
                }
            }
        }
        /// <summary>
        /// Sums the measured run widths. The alignment in DrawEditableText and the click mapping in
        /// OnMouseDown both depend on this total.
        /// </summary>
        private int CalculateTextLenght()
        {
            int width = 0;
            foreach (TextPart p in m_TextParts)
            {
                width += p.Size.Width;
            }
            return width;
        }
        #endregion

        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            string text = DisplayText;

            // Nothing is drawn for empty display text, and the runs are then not rebuilt.
            if (string.IsNullOrEmpty(text))
                return;

            Brush b = null;
            // The brush follows m_type. Normal, or a colour left transparent, leaves it null so
            // the default fore brush is used.
            if (m_type != SpecialDayType.Normal)
            {
                if (m_type == SpecialDayType.Actual)
                    b = m_actualBrush;
                else if (m_type == SpecialDayType.Saturday)
                    b = m_saturdayBrush;
                else if (m_type == SpecialDayType.Sunday)
                    b = m_sundayBrush;
            }

            if (m_dateTimeComboBox != null && m_dateTimeComboBox.DropDownStyle == UIComboBoxStyle.DropDown && !m_dateTimeComboBox.IsNone)
            {
                // Makes sure ActualDrawObjects.m_font is ready before DrawEditableText draws every
                // run with it.
                if ((ActualDrawObjects.m_flags & DrawObjects.Flags.FontInitialized) == 0)
                    InitActualDrawFont();

                if (m_doParse)
                {


                    // Redraw is suspended while the freshly parsed text goes through the Text
                    // setter into the picker during this paint.
                    this.SuspendedRedraw = true;
                    Text = TextParse(e.Graphics, m_dateTimeComboBox.Value);
                    this.SuspendedRedraw = false;
                }
                DrawEditableText(e.Graphics, rect, b);
            }
            else
            {
                // Without a value or in another style, the text is drawn as a single string.
                DrawString(e.Graphics, text, rect, b);
            }

        }

        #region key/mouse press
        protected internal override void OnMouseDown(UIMouseEventArgs e)
        {
            // The base handler runs first, so the label reacts even when editing is not allowed.
            base.OnMouseDown(e);

            if ((m_dateTimeComboBox == null) || m_dateTimeComboBox.IsNone || !AllowLabelEdit)
                return;

            // Rebuilds the run boxes from m_textStartPos stored by the last paint. Each box is as
            // wide as its run and as tall as the whole content area.
            Rectangle rect = this.ElementContainer.ElementContent(this);
            Size size = rect.Size;
            int posX = rect.Left + m_textStartPos.X;
            int posY = rect.Top + m_textStartPos.Y;
            // The previous selection is kept so the label repaints only when the selection really
            // changes.
            int oldFocus = m_TextSelected;
            // Any typed year digits are committed before the click can move the selection away.
            this.ValidateYear();
            foreach (TextPart p in m_TextParts)
            {
                rect = new Rectangle(posX, posY, p.Size.Width, size.Height);
                if (rect.Contains(e.ContainerLocation.X, e.ContainerLocation.Y))
                {
                    // A click on a literal such as a separator does not stop the loop. When no
                    // editable run is hit, the selection is cancelled below.
                    if (p.IsEditable)
                    {
                        m_TextSelected = this.m_TextParts.IndexOf(p);
                        if (oldFocus != m_TextSelected)
                            Invalidate();
                        return;
                    }
                }
                posX += p.Size.Width;
            }
            CancelSelection();

        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Keys already handled by the base class or a non-DropDown style leave the selection
            // alone.
            if (e.Handled || !AllowLabelEdit)
                return;

            if (m_dateTimeComboBox != null)
            {
                switch (e.KeyCode)
                {
                    case Keys.Up:
                        // On an empty picker with the placeholder selected, Up gives the picker a
                        // value instead of stepping a run.
                        if (m_dateTimeComboBox.IsNone && m_TextSelected == 0)
                        {
                            m_dateTimeComboBox.IsNone = false;
                            Invalidate();
                        }
                        else if (m_TextSelected == -1)
                        {
                            // With no run selected, the arrow moves focus away through
                            // SelectNextControl; Up passes false and Down passes true.
                            SelectNextControl(false);
                        }
                        else
                            DateIncDec(1);
                        break;
                    case Keys.Down:
                        if (m_dateTimeComboBox.IsNone && m_TextSelected == 0)
                        {
                            m_dateTimeComboBox.IsNone = false;
                            Invalidate();
                        }
                        else if (m_TextSelected == -1)
                        {
                            SelectNextControl(true);
                        }
                        else
                            DateIncDec(-1);
                        break;
                    case Keys.Right:
                        SelectNext();
                        break;
                    case Keys.Left:
                        SelectPrevious();
                        break;
                }
            }
            // The key counts as handled only while a run stays selected. Stepping past the last
            // run with Right leaves the selection at -1 and lets the key through.
            e.Handled = (m_TextSelected >= 0);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || !AllowLabelEdit)
                return;

            // Typed digits apply only to a selected run; the placeholder of an empty picker has no
            // run list to index.
            if (m_TextSelected < 0 || m_TextSelected >= m_TextParts.Count)
                return;

            int value = 0;
            int addingValue = 0;

            string text = Convert.ToString(m_dateTimeComboBox.Value);

            // Only the digits 0 to 9 are handled; any other character is left for other handlers.
            if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                addingValue = e.KeyChar - '0';
                e.Handled = true;
            }
            else
                return;

            TextPart tp = m_TextParts[m_TextSelected];
            DateTime date = m_dateTimeComboBox.Value;
            // The run's format letter decides which field the digit edits. Hour letters are tested
            // before minute and day, and a run with none of these letters, such as AM/PM, leaves
            // value at 0.
            if (tp.Format.IndexOf("h") >= 0 || tp.Format.IndexOf("H") >= 0)
                value = date.Hour;
            else if (tp.Format.IndexOf("m") >= 0)
                value = date.Minute;
            else if (tp.Format.IndexOf("d") >= 0)
                value = date.Day;
            else if (tp.Format.IndexOf("M") >= 0)
                value = date.Month;
            else if (tp.Format.IndexOf("y") >= 0)// custom y format can be containing up to 99 items, but we do not support this
            {
                // Year digits are not applied to the date here. They roll through the run's text,
                // which is at most as long as its format: with "yy" showing "23", typing 5 gives
                // "235", which is cut to "35". ValidateYear commits it later.
                m_doParse = false;
                string s = tp.Text + addingValue;
                if (s.Length > tp.Format.Length)
                    s = s.Substring(1, s.Length - 1);
                tp.Text = s;
                value = date.Year;
                this.Invalidate();
                return;
            }
            else if (tp.Format.IndexOf("s") >= 0)
                value = date.Second;

            int isAmPm = 0;
            // With an AM/PM run present and the hour selected, the hour becomes its 12-hour face
            // value plus a flag: 15:00 gives value 3 and flag 2 (PM), and 9:00 gives 9 and flag 1
            // (AM).
            foreach (TextPart p in m_TextParts)
            {
                if (p.Format.IndexOf("t") >= 0 && (tp.Format.IndexOf("h") >= 0 || tp.Format.IndexOf("H") >= 0))
                {
                    if (value < 12)
                        isAmPm = 1;
                    else
                    {
                        value -= 12;
                        isAmPm = 2;
                    }
                }
            }
            // The digit is appended to the current value. Minute 34 followed by 5 gives 345.
            value = (value * 10) + addingValue;
            DateTime changedDate;
            try
            {
                // An out-of-range field makes the DateTime constructor throw. The first fallback
                // drops the leading digit (345 becomes 45), and the second uses the typed digit
                // alone.
                changedDate = SetKeyDate(tp, value, date, isAmPm);
            }
            catch
            {
                try
                {
                    string num = value.ToString();
                    if (num.Length > 1)
                        value = Convert.ToInt32(num.Remove(0, 1));

                    changedDate = SetKeyDate(tp, value, date, isAmPm);
                }
                catch
                {
                    try
                    {
                        changedDate = SetKeyDate(tp, addingValue, date, isAmPm);
                    }
                    catch
                    {
                        // When even the lone digit is invalid for the field, the keystroke changes
                        // nothing.
                        return;
                    }
                }
            }
            // Writing the picker's Value is the only way a typed digit changes the date.
            m_dateTimeComboBox.Value = changedDate;
        }
        #endregion

        /// <summary>
        /// Moves the selection to the next editable run, wrapping from the last run to -1 (none)
        /// and from -1 to the first run.
        /// </summary>
        private void SelectNext()
        {
            if (m_dateTimeComboBox == null)
                return;

            if (m_dateTimeComboBox.IsNone)
            {
                // With no value, Left and Right only toggle the placeholder between selected (0)
                // and unselected (-1).
                m_TextSelected = m_TextSelected >= 0 ? -1 : 0;
                Invalidate();
                return;
            }

            // Pending year digits are committed before leaving the year run.
            ValidateYear();
            do
            {
                ++m_TextSelected;
                if (m_TextSelected >= m_TextParts.Count)
                {
                    m_TextSelected = -1;
                    break;
                }
            } while (!m_TextParts[m_TextSelected].IsEditable);
            Invalidate();
        }
        /// <summary>
        /// Mirror of SelectNext. From -1 the search starts at the last run, and going below the
        /// first run ends at -1.
        /// </summary>
        private void SelectPrevious()
        {
            if (m_dateTimeComboBox == null)
                return;

            if (m_dateTimeComboBox.IsNone)
            {
                m_TextSelected = m_TextSelected >= 0 ? -1 : 0;
                Invalidate();
                return;
            }


            ValidateYear();
            do
            {
                // Count - 1 is -1 for an empty list, which the next check turns into no selection.
                if (m_TextSelected < 0)
                    m_TextSelected = m_TextParts.Count - 1;
                else
                    --m_TextSelected;

                if (m_TextSelected < 0)
                {
                    m_TextSelected = -1;
                    break;
                }
            } while (!m_TextParts[m_TextSelected].IsEditable);
            Invalidate();
        }

        /// <summary>
        /// Steps the selected field by one unit in the given direction. Minutes, seconds, days and
        /// months wrap inside their own field without carrying into the next.
        /// </summary>
        private void DateIncDec(int direction)
        {
            if (m_TextSelected < 0 || m_TextSelected >= m_TextParts.Count)
                return;

            TextPart tp = m_TextParts[m_TextSelected];
            DateTime date = m_dateTimeComboBox.Value;
            // The whole value is formatted with the active pattern so the hour branch can test
            // whether it ends with the AM or PM designator.
            string formatted = date.ToString(GetFormat());

            if (tp.Format.IndexOf("h") >= 0 || tp.Format.IndexOf("H") >= 0)
            {
                // In 12-hour display, 11 PM plus one hour goes back 23 hours to 12 AM of the same
                // day. 12 AM minus one hour goes forward to 11 PM of the same day.
                if ( (tp.Text == "11" && direction == 1) && !string.IsNullOrEmpty(m_dateTimeComboBox.DateTimeFormatInfo.PMDesignator) && formatted.EndsWith(m_dateTimeComboBox.DateTimeFormatInfo.PMDesignator))
                {
                    m_dateTimeComboBox.Value = date.AddHours(-23);
                }
                else if ((tp.Text == "12" && direction == -1) && !string.IsNullOrEmpty(m_dateTimeComboBox.DateTimeFormatInfo.AMDesignator) && formatted.EndsWith(m_dateTimeComboBox.DateTimeFormatInfo.AMDesignator))
                {
                    m_dateTimeComboBox.Value = date.AddHours(23);
                }
                else
                    m_dateTimeComboBox.Value = date.AddHours(direction);
            }
            else if (tp.Format.IndexOf("m") >= 0)
            {
                // Wrap by field width: 59 plus one minute subtracts 59, giving 00 within the same
                // hour.
                if (tp.Text == "59" && direction == 1)
                    m_dateTimeComboBox.Value = date.AddMinutes(-59);
                else if (tp.Text == "00" && direction == -1)
                    m_dateTimeComboBox.Value = date.AddMinutes(59);
                else
                    m_dateTimeComboBox.Value = date.AddMinutes(direction);
            }
            else if (tp.Format.IndexOf("d") >= 0)
            {
                // The last day of the month wraps to day 1 by subtracting DaysInMonth - 1. For
                // April, 30 plus one day goes back 29 days to the 1st.
                if (tp.Text == DateTime.DaysInMonth(date.Year, date.Month).ToString() && direction == 1)
                    m_dateTimeComboBox.Value = date.AddDays(1 - DateTime.DaysInMonth(date.Year, date.Month));
                else if ((tp.Text == "1" || tp.Text == "01") && direction == -1)
                    m_dateTimeComboBox.Value = date.AddDays(DateTime.DaysInMonth(date.Year, date.Month) - 1);
                else
                    m_dateTimeComboBox.Value = date.AddDays(direction);
            }
            else if (tp.Format.IndexOf("M") >= 0)
            {
                // Month 12 plus one goes back 11 months to month 1 of the same year. AddMonths
                // clamps the day, so March 31 minus one month gives the last day of February.
                if (tp.Text == "12" && direction == 1)
                    m_dateTimeComboBox.Value = date.AddMonths(-11);
                else if ((tp.Text == "1" || tp.Text == "01") && direction == -1)
                    m_dateTimeComboBox.Value = date.AddMonths(11);
                else
                    m_dateTimeComboBox.Value = date.AddMonths(direction);
            }
            else if (tp.Format.IndexOf("y") >= 0)
            {
                // Years simply move by one. AddYears turns February 29 into February 28 in a
                // non-leap year.
                m_dateTimeComboBox.Value = date.AddYears(direction);
            }
            else if (tp.Format.IndexOf("s") >= 0)
            {
                if (tp.Text == "59" && direction == 1)
                    m_dateTimeComboBox.Value = date.AddSeconds(-59);
                else if (tp.Text == "00" && direction == -1)
                    m_dateTimeComboBox.Value = date.AddSeconds(59);
                else
                    m_dateTimeComboBox.Value = date.AddSeconds(direction);
            }
            else if (tp.Format.IndexOf("t") >= 0)
            {
                // The AM/PM run toggles by 12 hours whatever the direction: a PM value moves back
                // 12 hours and any other value moves forward.
                if (tp.Text == m_dateTimeComboBox.DateTimeFormatInfo.PMDesignator)
                    m_dateTimeComboBox.Value = date.AddHours(-12);
                else
                    m_dateTimeComboBox.Value = date.AddHours(12);
            }
             
        }

        /// <summary>
        /// Builds a copy of date with only the field named by the run's format replaced.
        /// Out-of-range values throw, which OnKeyPress uses to try shorter input.
        /// </summary>
        private DateTime SetKeyDate(TextPart p, int v, DateTime date, int isAmPm)
        {
            if (p.Format.IndexOf("h") >= 0 || p.Format.IndexOf("H") >= 0)
            {
                // Flag 1 (AM) maps 12 to hour 0 and rejects values above 12. Flag 2 (PM) adds 12
                // except to 12, so PM 1 becomes 13 and PM 12 stays noon.
                switch (isAmPm)
                {
                    case 1:
                        if (v == 12)
                            v -= 12;
                        if (v > 12)
                            throw new FormatException();
                        break;
                    case 2:
                        if (v != 12)
                            v += 12;
                        break;
                }
                return new DateTime(date.Year, date.Month, date.Day, v, date.Minute, date.Second);
            }
            else if (p.Format.IndexOf("m") >= 0)
            {
                return new DateTime(date.Year, date.Month, date.Day, date.Hour, v, date.Second);
            }
            else if (p.Format.IndexOf("d") >= 0)
            {
                return new DateTime(date.Year, date.Month, v, date.Hour, date.Minute, date.Second);
            }
            else if (p.Format.IndexOf("M") >= 0)
            {
                return new DateTime(date.Year, v, date.Day, date.Hour, date.Minute, date.Second);
            }
            else if (p.Format.IndexOf("s") >= 0)
            {
                return new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, v);
            }
            // Year and AM/PM runs are not handled here, so the date comes back unchanged.
            return date;
        }

        private string GetFormat()
        {
            string formatString = "";
            // Long, Short and Time use the picker's own DateTimeFormatInfo patterns. Any other
            // format uses CustomFormat, or the short date pattern when CustomFormat is null or
            // empty.
            switch (m_dateTimeComboBox.Format)
            {
                case DateTimePickerFormat.Long:
                    formatString = m_dateTimeComboBox.DateTimeFormatInfo.LongDatePattern;
                    break;
                case DateTimePickerFormat.Short:
                    formatString = m_dateTimeComboBox.DateTimeFormatInfo.ShortDatePattern;
                    break;
                case DateTimePickerFormat.Time:
                    formatString = m_dateTimeComboBox.DateTimeFormatInfo.ShortTimePattern;
                    break;
                default:
                    string cf = m_dateTimeComboBox.CustomFormat;
                    if (cf != null && cf.Length > 0)
                    {
                        formatString = cf;
                    }
                    else
                    {
                        formatString = m_dateTimeComboBox.DateTimeFormatInfo.ShortDatePattern;
                    }
                    break;
            }
            return formatString;
        }

        /// <summary>
        /// Splits the active format into runs of equal letters and quoted literals, builds a
        /// TextPart for each run from value, and returns their joined text.
        /// </summary>
        private string TextParse(Graphics gr, DateTime value)
        {
            m_TextParts.Clear();

            string format = GetFormat();
            // Because the sentinel differs from the last real character, the final run is flushed.
            // The sentinel itself starts a run that is never added.
            format = format + '\u00FF'; //Add a sentinel so the loop always exits inside the if

            char prevCharacter = '\u00FF'; //Use '\u00FF' as a sentinel value

            string selectedPart = ""; //The current selected format part

            bool literal = false; //Flag indicating whether we are currently inside a literal format part

            foreach (char c in format)
            {

                if (c == '\'') //We have hit a literal delimiter
                {
                    if (literal)
                    {
                        selectedPart += '\u00FF'; 
                    }
                    literal = !literal;	//Flip the flag
                    if ((selectedPart != null) && (selectedPart.Length > 0))
                    {
                        m_TextParts.Add(new TextPart(gr, value, selectedPart, Font));
                        selectedPart = "";
                    }
                    if (literal)
                    {
                        selectedPart += '\u00FF'; 
                    }
                }
                else if (literal)
                {	//Just add character and continue to next
                    selectedPart += c;
                }
                else //we are outside a literal, we need to parse formatting
                {

                    // A change of character ends the current run, so "dd.MM.yyyy" gives "dd", ".",
                    // "MM", "." and "yyyy".
                    if (c != prevCharacter)	//New format item is starting...
                    {
                        if ((selectedPart != null) && (selectedPart.Length > 0))
                        {
                            // The constructor used here passes a null format provider, so each run
                            // is formatted with the current culture.
                            m_TextParts.Add(new TextPart(gr, value, selectedPart, Font));
                            selectedPart = "";
                        }
                    }
                    selectedPart += c;
                    prevCharacter = c;

                }

            }

            StringBuilder result = new StringBuilder();

            foreach (TextPart t in m_TextParts)
                result.Append(t.Text);

            return result.ToString();
        }

        /// <summary>
        /// Has to be called after the year part was edited; the year can be edited just like month, hour etc.
        /// </summary>
        private void ValidateYear()
        {
            // Runs only when year digits are pending. The typed year text is parsed in invariant
            // month-day-year form, and a two-digit text is expanded by the invariant calendar's
            // rules.
            if (!m_doParse)
            {
                 TextPart tp = null;
                 foreach (TextPart p in m_TextParts)
                     if (p.Format.IndexOf("y") >= 0)
                     {
                         tp = p;
                         break;
                     }
                 if (tp != null)
                 {
                     DateTime date = m_dateTimeComboBox.Value;
                     int valyear = date.Year;
                     try
                     {
                         DateTime formatted = Convert.ToDateTime(date.Month + "-" + date.Day + "-" + tp.Text + " " + date.Hour + ":" + date.Minute + ":" + date.Second, System.Globalization.DateTimeFormatInfo.InvariantInfo);
                         valyear = formatted.Year;
                         // The parsed year is clamped to the picker's MinDate and MaxDate years.
                         // If parsing throws, the current year is kept.
                         if (valyear < m_dateTimeComboBox.MinDate.Year)
                             valyear = m_dateTimeComboBox.MinDate.Year;
                         else if (valyear > m_dateTimeComboBox.MaxDate.Year)
                             valyear = m_dateTimeComboBox.MaxDate.Year;
                     }
                     catch
                     {
                     }

                     // Only the year is replaced, and the other fields come from the current
                     // value, which turns typed text back into a real date.
                     m_dateTimeComboBox.Value = new DateTime(valyear, date.Month, date.Day, date.Hour, date.Minute, date.Second);



                     m_doParse = true;
                     Invalidate();
                 }
            }
            // Reparse is requested again in every case, so the next paint rebuilds the runs from
            // the picker's value.
            m_doParse = true;

        }
    }
    /// <summary>
    /// One run of the format string with its displayed text, its measured size and whether the user
    /// may edit it.
    /// </summary>
    class TextPart
    {
        public string Format;
        /// <summary>
        /// Pixel size from MeasureString, truncated to whole pixels by ToSize; the label uses it
        /// for layout and hit testing.
        /// </summary>
        public Size Size;
        public bool IsEditable;
        /// <summary>
        /// Public and writable: OnKeyPress replaces it while year digits are typed.
        /// </summary>
        public string Text;
        
        /// <summary>
        /// Constructor for part of date time that could be separatly changed by direction Keys.UP/KeysDOWN
        /// </summary>
        /// <param name="gr">graphics for text measuring</param>
        /// <param name="date">date that contains string representation</param>
        /// <param name="format">date/time format</param>
        /// <param name="f">font for string size measurement</param>
        public TextPart(Graphics gr, DateTime date, string format, Font f)
        {
            // IsEditable has to be set first, because CorrectFormat and ToString both read it.
            IsEditable = IsDatePart(format);
            Format = CorrectFormat(format);
            Text = ToString(date, null);
            Size = gr.MeasureString(Text, f).ToSize();
        }
        public TextPart(Graphics gr, DateTime date, string format, Font f, DateTimeFormatInfo fi)
        {
            IsEditable = IsDatePart(format);
            Format = CorrectFormat(format);
            Text = ToString(date, fi);
            Size = gr.MeasureString(Text, f).ToSize();
        }

        /// <summary>
        /// A literal is shown as its format text. Editable runs are formatted and trimmed, which
        /// removes the space CorrectFormat puts before one-letter formats.
        /// </summary>
        private string ToString(DateTime date, DateTimeFormatInfo fi)
        {
            if (!IsEditable)
                return Format;

            return date.ToString(Format, fi).Trim();
        }
        private bool IsDatePart(string f)
        {
            if ((int)f[0] == 255)
                return false;

            if (f.IndexOfAny(dateTimeFormats) >= 0)
                return true;

            return false;
        }
        private string CorrectFormat(string f)
        {
            // A single letter alone such as "d" would be a standard .NET format (short date). The
            // leading space makes " d" a custom day format, so day 5 shows as "5" after trimming.
            if (f.Length == 1 && IsEditable)
                return " " + f;

            if ((int)f[0] == 255 && (int)f[f.Length-1] == 255)
            {
                string fs = f.Substring(1, f.Length - 2);
                return fs;
            }
            return f;
        }    

        /// <summary>
        /// Any of these letters makes an unquoted run editable, including 't' for the AM/PM
        /// designator.
        /// </summary>
        private static char[] dateTimeFormats = { 'd', 'M', 'y', 'm', 'h', 'H', 's', 't' };
    }

}
