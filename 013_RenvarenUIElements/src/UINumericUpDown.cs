/*
 * Implements a numeric spin control: a decimal value kept between Minimum and Maximum, shown as
 * formatted text, with two spin buttons that step it up or down. Property setters change the
 * value, range or format, clamp the value through ValidateValue, rebuild the text through
 * UpdateFormat and UpdateText, and raise ValueChanged. Layout is computed lazily: any change
 * affecting geometry sets the plus button rectangle's X to -100, and the next DrawElement calls
 * PositionControls before painting. OnPaintBackground then places and draws both buttons and the
 * inner separator lines in those rectangles, and OnPaint draws the text. Button SpinChanged events
 * reach IncDecValue, which first re-parses the text box and then adds or subtracts a scaled step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	///<summary>
	///Represents a control that displays numeric values and allows the user to select a single value from a range of numeric values. 
	///</summary>
	public class UINumericUpDown : UIControl
	{
#region Fields
		const int m_quickDelay = 5000;
		const int m_changeDelay = 1000;

        UISpinButton m_plusButton;
        UISpinButton m_minusButton;
        int m_innerLinesThickness = 1;
		Pen m_innerLinesPen;
		int m_adornmentSize = 4;
		UITextBox m_textBox;
		UpDownAlignment m_upDownAlign = UpDownAlignment.Right;
		UpDownStyle m_upDownStyle = UpDownStyle.UpDown;
		/// <summary>
		/// -1 means no fixed number of decimals; UpdateFormat then uses general formatting, or up
		/// to ten optional fractional digits when the thousands separator is on.
		/// </summary>
		int m_decimalPlaces = -1;
		bool m_thousandsSeparator = false;
		/// <summary>
		/// Composite format applied to the value by UpdateText; rebuilt by UpdateFormat from the
		/// hexadecimal, decimal-places and thousands-separator settings.
		/// </summary>
		string m_format = "{0}";
		/// <summary>
		/// User-supplied format used by Text and DesiredSize; when empty they fall back to
		/// m_formatStringDefault, whose first brace placeholder UpdateFormat replaces with
		/// m_format.
		/// </summary>
		string m_formatString = "";
		string m_formatStringDefault = "{0}";
        bool m_hexadecimal = false;
        bool m_readOnly;
		decimal m_value = 0;
		decimal m_increment = 1;
		decimal m_maximum = 100;
		decimal m_minimum = 0;
		bool m_allowNoneValue = false;
		string m_noneText;
		bool m_noneValue = false;
		bool m_autoUpdateValue = false;
		bool m_autoSelectOnPlusMinus = false;
        bool m_clickedTextBox = false;
        bool m_autoCorrectValue = false;
        bool m_disableUpdateText;
        int m_upDownWidth = 12;
        /// <summary>
        /// Selection saved here is written back to the text box by UpdateText whenever the text is
        /// rewritten.
        /// </summary>
        int m_SelectionLength = 0;
        int m_SelectionStart = 0;
        /// <summary>
        /// An X of -100 marks the layout as stale; DrawElement checks it and calls
        /// PositionControls, which overwrites all three rectangles.
        /// </summary>
        Rectangle m_plusButtonRect;
        Rectangle m_minusButtonRect;
        Rectangle m_textBoxRect;
        UISpinButton m_pressed;
#endregion

#region Constructors
		///<summary>
		///Creates an instance of UINumericUpDown.
		///</summary>
		public UINumericUpDown()
		{
            // Sets ClipRounded and clears DefaultPassFocus in one call, then makes the element
            // moveable and marks the layout stale so the first draw computes the rectangles.
            SetFlags(ElementInternalFlags.ClipRounded, ElementInternalFlags.ClipRounded | ElementInternalFlags.DefaultPassFocus);
			m_layoutRules = LayoutBehaviorRules.Moveable;
            m_decimalPlaces = -1;
            m_thousandsSeparator = false;
            m_format = "{0}";
            m_formatString = "";
            m_formatStringDefault = "{0}";
            m_hexadecimal = false;
            m_value = 0;
            m_increment = 1;
            m_maximum = 100;
            m_minimum = 0;
            m_plusButtonRect.X = -100;
			
		}

		protected override void Dispose(bool disposing)
		{
			// SpinChanged handlers are removed before each button is disposed so the disposed
			// buttons keep no reference back to this control.
			if (disposing)
			{
				if (m_plusButton != null)
				{
					m_plusButton.SpinChanged -= new UISpinChangedEventHandler(OnPlusButtonSpinChanged);
                    m_plusButton.Dispose();
				}
				if (m_minusButton != null)
				{
                    m_minusButton.SpinChanged -= new UISpinChangedEventHandler(OnMinusButtonSpinChanged);
                    m_minusButton.Dispose();
				}
				if (m_innerLinesPen != null)
				{
					m_innerLinesPen.Dispose();
					m_innerLinesPen = null;
				}

				if (m_textBox != null)
				{
					m_textBox.Dispose();
					m_textBox = null;
				}

				m_plusButton = null;
				m_minusButton = null;
			}
			base.Dispose(disposing);
		}

        protected override void ScaleElement(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
            // The spin button width is scaled only by the horizontal factor and truncated, so a
            // width of 12 at factor 1.25 becomes 15; the layout is then marked stale.
            if (specified != System.Windows.Forms.BoundsSpecified.None)
			{
				m_upDownWidth = (int)(m_upDownWidth * factor.Width);
				m_plusButtonRect.X = -100;
			}
			base.ScaleElement(factor, specified);
		}

#endregion

#region Properties
		///<summary>
		///Gets or sets the UISpinButtonproperties that enable spinning functionality of the UINumericUpDown control.
		///</summary>
		public UISpinButton PlusButton
		{
			// The getter creates a button through the setter, so a lazily created button gets the
			// same configuration and event wiring as an assigned one.
			get { 
				if (m_plusButton == null)
				{
					PlusButton = new UISpinButton();	
				}
				return m_plusButton;
			}
			set
			{
				// Replacing the button unhooks the old one, then forces a borderless, square look
				// and an arrow that depends on the style: UpDown gives an up arrow here, any other
				// style a down arrow.
				if (m_plusButton != value)
				{
					if (m_plusButton != null)
					{
						m_plusButton.SpinChanged -= new UISpinChangedEventHandler(OnPlusButtonSpinChanged);
					}
					m_plusButton = value;
					if (m_plusButton != null)
					{
						m_plusButton.AdornmentSize = m_adornmentSize;
						m_plusButton.BorderThickness = 0;
						m_plusButton.RoundedCornerRadius = 0;

						if ((m_plusButton.AdornmentType == AdornmentType.Plus) || (m_plusButton.AdornmentType == AdornmentType.Minus))
							m_plusButton.AdornmentType = (m_upDownStyle == UpDownStyle.UpDown) ? AdornmentType.UpArrow : AdornmentType.DownArrow;
						else
							m_plusButton.AdornmentType = (m_upDownStyle == UpDownStyle.UpDown) ? AdornmentType.UpArrow : AdornmentType.DownArrow;
						m_plusButton.SpinChanged += new UISpinChangedEventHandler(OnPlusButtonSpinChanged);
						m_plusButton.RegisterAsTemplate(this);
					}
					m_plusButtonRect.X = -100;
					Invalidate();
				}
			}
		}

		public UISpinButton MinusButton
		{
			// Created on first access through the setter; the setter mirrors PlusButton but picks
			// the opposite arrow (down for UpDown, up otherwise).
			get {
				if (m_minusButton == null)
				{
					MinusButton = new UISpinButton();
				}
				return m_minusButton;
			}
			set
			{
				if (m_minusButton != value)
				{
					if (m_minusButton != null)
					{
						m_minusButton.SpinChanged -= new UISpinChangedEventHandler(OnMinusButtonSpinChanged);
					}
					m_minusButton = value;
					if (m_minusButton != null)
					{
						m_minusButton.AdornmentSize = m_adornmentSize;
						m_minusButton.BorderThickness = 0;
						m_minusButton.RoundedCornerRadius= 0;

						if ((m_minusButton.AdornmentType == AdornmentType.Plus) || (m_minusButton.AdornmentType == AdornmentType.Minus))
							m_minusButton.AdornmentType = (m_upDownStyle == UpDownStyle.UpDown) ? AdornmentType.DownArrow : AdornmentType.UpArrow;
						else
							m_minusButton.AdornmentType = (m_upDownStyle == UpDownStyle.UpDown) ? AdornmentType.DownArrow : AdornmentType.UpArrow;
						m_minusButton.SpinChanged += new UISpinChangedEventHandler(OnMinusButtonSpinChanged);
						m_minusButton.RegisterAsTemplate(this);
					}
					m_plusButtonRect.X = -100;
					Invalidate();
				}
			}
		}

		public int InnerBorderThickness
		{
			get {
				return m_innerLinesThickness;
			}
			set {
				// The cached pen was built with the old width, so it is disposed here and
				// recreated at the next background paint; the layout is also marked stale because
				// the lines take space between the parts.
				if (m_innerLinesThickness != value)
				{
					m_innerLinesThickness = value;
					m_plusButtonRect.X = -100;
					ResetAutoSizeValue();
					if (m_innerLinesPen != null)
					{
						m_innerLinesPen.Dispose();
						m_innerLinesPen = null;
					}
					Invalidate();
				}
			}
		}

		public int AdornmentSize
		{
			get {
				return m_adornmentSize;
			}
			set {
				// Goes through the PlusButton and MinusButton getters, so setting this creates
				// both buttons if they do not exist yet.
				m_adornmentSize = value;
                MinusButton.AdornmentSize = value;
                PlusButton.AdornmentSize = value;
			}
		}

		public UITextBox TextBox
		{
			// Created on first access and registered as a template of this control; UpdateText
			// does nothing until this has happened.
			get {
				if (m_textBox == null)
				{
					m_textBox = new UITextBox();
					m_textBox.RegisterAsTemplate(this);
				}
				return m_textBox;
			}
		}

		public int DecimalPlaces
		{
			get {
				return m_decimalPlaces;
			}
			set {
				// Rebuilds the format string and the displayed text, for example 2 gives
				// "{0:0.00}", or "{0:#,0.00}" with the thousands separator.
				if (m_decimalPlaces != value)
				{
					m_decimalPlaces = value;
					UpdateFormat();
				}
			}
		}

		public decimal Increment
		{
			get {
				return m_increment;
			}
			// No check or range enforcement; IncDecValue multiplies this by a power of ten for
			// each step.
			set {
				m_increment = value;
			}
		}

		public decimal Maximum
		{
			get {
				return m_maximum;
			}
			set {
				if (m_maximum != value)
				{
                    // If the selection covered the whole old maximum text from the start, it is
                    // widened to the length of the new maximum's text, e.g. from 3 characters for
                    // 100 to 4 for 1000.
                    if (m_maximum.ToString().Length == m_SelectionLength && m_SelectionStart == 0)
                        m_SelectionLength = value.ToString().Length;
					// Minimum is pulled down to keep Minimum <= Maximum; the current value is then
					// clamped, and text and event follow only if clamping changed it.
					if (value < m_minimum)
						m_minimum = value;
					m_maximum = value;
					decimal oldValue = m_value;
					ValidateValue();
					if (m_value != oldValue)
					{
						UpdateText();
						OnValueChanged(EventArgs.Empty);
					}
				}
			}
		}

		public decimal Minimum
		{
			get {
				return m_minimum;
			}
			set {
				if (m_minimum != value)
				{
					// Maximum is raised to keep Minimum <= Maximum before the value is clamped.
					if (value > m_maximum)
						m_maximum = value;
					m_minimum = value;
					decimal oldValue = m_value;
					ValidateValue();
					if (m_value != oldValue)
					{
						UpdateText();
						OnValueChanged(EventArgs.Empty);
					}
				}
			}
		}

		public bool ThousandsSeparator
		{
			get {
				return m_thousandsSeparator;
			}
			set {
				if (m_thousandsSeparator != value)
				{
					ResetAutoSizeValue();
					m_thousandsSeparator = value;
					UpdateFormat();
				}
			}
		}

		public bool ReadOnly
		{
			get {
				return m_readOnly;
			}
			set {
				if (m_readOnly != value)
				{
					m_readOnly = value;
					// Only entering read-only mode calls TextBoxHide; leaving it does nothing
					// further.
					if (m_readOnly)
					{
						TextBoxHide();
					}
				}
			}
		}

		public bool AutoCorrectValue {
			get {
				return m_autoCorrectValue;
			}
			set {
				if (m_autoCorrectValue != value)
				{
					m_autoCorrectValue = value;
				}
			}
		}

		public bool AutoSelectOnPlusMinus {
			get {
				return m_autoSelectOnPlusMinus;
			}
			set {
				if (m_autoSelectOnPlusMinus != value)
				{
					m_autoSelectOnPlusMinus = value;
				}
			}
		}

		public bool AllowNoneValue
		{
			get {
				return m_allowNoneValue;
			}
			set {
				if (m_allowNoneValue != value)
				{
					m_allowNoneValue = value;
					// Turning the option off also clears any current none state so the numeric
					// text is shown again.
					m_noneValue = m_allowNoneValue ? m_noneValue : false;
					UpdateText();
				}
			}
		}

		public string NoneText
		{
			get {
				return m_noneText;
			}
			set {
				if (m_noneText != value)
				{
					m_noneText = value;
					UpdateText();
				}
			}
		}

		public bool AutoUpdateValue
		{
			get {
				return m_autoUpdateValue;
			}
			set {
				if (m_autoUpdateValue != value)
				{
					m_autoUpdateValue = value;
				}
			}
		}

		public bool NoneValue
		{
			get {
				return m_noneValue;
			}
			set {
				if (m_noneValue != value)
				{
					// When AllowNoneValue is false the flag is stored as false, but UpdateText and
					// ValueChanged still run because the requested value differed from the stored
					// one.
					m_noneValue = m_allowNoneValue ? value : false;
					UpdateText();
					OnValueChanged(EventArgs.Empty);
				}
			}
		}

		public string FormatString
		{
			get {
				return m_formatString;
			}
			set {
				if (m_formatString != value)
				{
					m_formatString = value;
					UpdateFormat();
				}
			}
		}

		public bool Hexadecimal
		{
			get {
				return m_hexadecimal;
			}
			set {
				if (m_hexadecimal != value)
				{
					m_hexadecimal = value;
					ResetAutoSizeValue();
					UpdateFormat();
				}
			}
		}

		public UpDownAlignment UpDownAlign
		{
			get {
				return m_upDownAlign;
			}
			set
			{
				if (m_upDownAlign != value)
				{
					m_upDownAlign = value;
                    m_plusButtonRect.X = -100;
					ResetAutoSizeValue();
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Follows the designer convention: the property is serialized only when it differs from
		/// its default of Right.
		/// </summary>
		protected virtual bool ShouldSerializeUpDownAlign()
		{
			return !(m_upDownAlign == UpDownAlignment.Right);
		}

		public UpDownStyle UpDownStyle
		{
			get {
				return m_upDownStyle;
			}
			set
			{
				if (m_upDownStyle != value)
				{
					m_upDownStyle = value;

					// Both branches assign the same arrows: UpDown gives plus an up arrow and
					// minus a down arrow, any other style swaps them.
					if (PlusButton.AdornmentType == AdornmentType.Plus || PlusButton.AdornmentType == AdornmentType.Minus)
					{
						PlusButton.AdornmentType = (m_upDownStyle == UpDownStyle.UpDown) ? AdornmentType.UpArrow : AdornmentType.DownArrow;
						MinusButton.AdornmentType = (m_upDownStyle == UpDownStyle.UpDown) ? AdornmentType.DownArrow : AdornmentType.UpArrow;
					}
					else
					{
						PlusButton.AdornmentType = (m_upDownStyle == UpDownStyle.UpDown) ? AdornmentType.UpArrow : AdornmentType.DownArrow;
						MinusButton.AdornmentType = (m_upDownStyle == UpDownStyle.UpDown) ? AdornmentType.DownArrow : AdornmentType.UpArrow;
					}

                    m_plusButtonRect.X = -100;
					Invalidate();
				}
			}
		}
		protected virtual bool ShouldSerializeUpDownStyle()
		{
			return !(m_upDownStyle == UpDownStyle.UpDown);
		}

		public decimal Value
		{
			get {
				return m_value;
			}
			set {
				// The requested value is stored first and then clamped, so setting 150 with
				// Maximum 100 stores 100; ValueChanged is raised whenever the request differed
				// from the stored value, even if clamping lands back on the old value.
				if (m_value != value)
				{
					m_value = value;
					ValidateValue();
					UpdateText();
					OnValueChanged(EventArgs.Empty);
				}
			}
		}

        public override string Text
        {
            get
            {
                // Uses the user FormatString when set, otherwise the default built by
                // UpdateFormat; in none mode NoneText is returned instead.
                string strFormat = (m_formatString == "") ? m_formatStringDefault : m_formatString;
                if (m_noneValue)
                {
                    return m_noneText;
                }
                else
                    if (m_hexadecimal)
                    {
                		// Hexadecimal formats need an integer, so the decimal value is converted
                		// to Int64 before formatting.
                		return string.Format(strFormat, Convert.ToInt64(m_value));
                    }
                    else
                    {
                        return string.Format(strFormat, m_value);
                    }
            }
            // Assignments are ignored; the text is always derived from the value and format
            // settings.
            set
            {
            }
        }

		public int UpDownWidth
		{
			get
			{
				return m_upDownWidth;
			}
			set
			{
				if (m_upDownWidth != value)
				{
                    m_upDownWidth = value;
                    m_plusButtonRect.X = -100;
					ResetAutoSizeValue();
					Invalidate();
				}
			}
		}

		public override Size DesiredSize
		{
			get {
                Size szSize = Size.Empty;
				// Space for the spin buttons comes first: side layouts add two button widths plus
				// two separator thicknesses to the width, Up and Down add one to the height,
				// VerticalSplit adds two; with width 12 and thickness 1, Right adds 26.
				switch( m_upDownAlign )
				{
					case UpDownAlignment.Right:
					case UpDownAlignment.Left:
                    case UpDownAlignment.HorizontalSplit:
						szSize.Width += 2 * (m_upDownWidth + m_innerLinesThickness);
						break;
					case UpDownAlignment.Up:
					case UpDownAlignment.Down:
						szSize.Height += m_upDownWidth + m_innerLinesThickness;
						break;
					case UpDownAlignment.VerticalSplit:
						szSize.Height += 2 * (m_upDownWidth + m_innerLinesThickness);
						break;
				}

				// The width of the formatted Minimum and Maximum is measured so the larger of the
				// two fits; the height comes from the Maximum text only, and in none mode only
				// NoneText is measured.
				Graphics g = ElementContainer.CreateGraphics();
				try
                {
					Size szMinimumSize = Size.Empty;
					Size szMaximumSize;
					if (m_noneValue)
					{
						szMaximumSize = MeasureString(g, m_noneText);
					}
					else
					{
                        string strFormat = (m_formatString == "") ? m_formatStringDefault : m_formatString;
                        if (m_hexadecimal)
                        {
                			szMinimumSize = MeasureString(g, string.Format(strFormat, Convert.ToInt64(Minimum)));
                			szMaximumSize = MeasureString(g, string.Format(strFormat, Convert.ToInt64(Maximum)));
                        }
                        else
                        {
							szMinimumSize = MeasureString(g, string.Format(strFormat, Minimum));
							szMaximumSize = MeasureString(g, string.Format(strFormat, Maximum));
                        }
					}
					szSize.Height += szMaximumSize.Height;
					szSize.Width += (szMinimumSize.Width > szMaximumSize.Width) ? szMinimumSize.Width : szMaximumSize.Width;
				}
				finally
				{
                    if (g != null)
                        g.Dispose();
				}
				// Border offset on both sides and the padding are added last, so the result is the
				// full element size.
				szSize.Width += BorderOffset * 2 + Padding.Horizontal;
				szSize.Height += BorderOffset * 2 + Padding.Vertical;
				return szSize;
			}
		}
        protected internal override Size DefaultSize
        {
            get { return new Size(60, 23); }
        }
#endregion

#region Drawing
		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			// Rectangles are recalculated only when a setter, resize or border change has marked
			// them stale with the -100 sentinel.
			if (m_plusButtonRect.X == -100)
				PositionControls(Size);
			base.DrawElement (e, pos);
		}

		protected internal override void OnPaintBackground(UIPaintEventArgs e, Point pos)
		{
			base.OnPaintBackground (e, pos);
			// The buttons and separators are drawn as part of the background, after the base
			// background, so the text drawn later in OnPaint lies on top.
			if (m_upDownAlign != UpDownAlignment.None)
			{
				UISpinButton sb;

                // The rectangles from PositionControls are relative to the control, so each is
                // offset by the control's Bounds location before the button is positioned and
                // drawn.
                Rectangle r = Bounds;
                Point ctrlPos = r.Location;
                Point drawPos;

				if ((sb = PlusButton) != null)
				{
                    // Any border or rounding set on the button is neutralised at every paint so
                    // the buttons sit flush against the separators.
                    if (sb.BorderThickness > 0)
                        sb.BorderColor = Color.Transparent;
                    if (sb.RoundedCornerRadius > 0)
                        sb.RoundedCornerRadius = 0;
					drawPos = m_plusButtonRect.Location;
					drawPos.Offset(ctrlPos.X, ctrlPos.Y);
                    sb.SetPosition(drawPos, m_plusButtonRect.Size);
                    sb.DrawElement(e, sb.Bounds.Location);
				}
				if ((sb = MinusButton) != null)
				{
                    if (sb.BorderThickness > 0)
                        sb.BorderColor = Color.Transparent;
                    if (sb.RoundedCornerRadius > 0)
                        sb.RoundedCornerRadius = 0;
					drawPos = m_minusButtonRect.Location;
					drawPos.Offset(ctrlPos.X, ctrlPos.Y);
                    sb.SetPosition(drawPos, m_minusButtonRect.Size);
                    sb.DrawElement(e, sb.Bounds.Location);
				}
				if (m_innerLinesThickness > 0)
				{
				    // Separators are drawn only with a fully opaque border color, the same
				    // condition PositionControls uses to reserve room for them.
				    if (BorderColor.A == 255)
				    {
				        Rectangle txtRect = m_textBoxRect;
				        int offset = BorderOffset;
					    // The pen is cached and disposed when the border color or line thickness
					    // changes, so it always matches the current border.
					    if (m_innerLinesPen == null)
						    m_innerLinesPen = new Pen(BorderColor, m_innerLinesThickness);

						txtRect.Offset(ctrlPos.X, ctrlPos.Y);
						int x, y;
						switch (m_upDownAlign)
						{
							// With the default layout the lines sit at the text box's right edge
							// and one button width plus one thickness further; for a 60x23 control
							// with border offset 1 that is x 33 and 46, between the text, the plus
							// button (34 to 45) and the minus button (47 to 58).
							case UpDownAlignment.Right:
                                x = txtRect.Right;
								e.Graphics.DrawLine(m_innerLinesPen, x, txtRect.Top, x, txtRect.Bottom);
								x += m_upDownWidth + m_innerLinesThickness;
								e.Graphics.DrawLine(m_innerLinesPen, x, txtRect.Top, x, txtRect.Bottom);
								break;
							case UpDownAlignment.Left:
								x = pos.X + ctrlPos.X + offset + m_upDownWidth;
								e.Graphics.DrawLine(m_innerLinesPen, x, txtRect.Top, x, txtRect.Bottom);
								x += m_upDownWidth + m_innerLinesThickness;
								e.Graphics.DrawLine(m_innerLinesPen, x, txtRect.Top, x, txtRect.Bottom);
								break;
							case UpDownAlignment.HorizontalSplit:
							    x = pos.X + ctrlPos.X + offset + m_upDownWidth;
								e.Graphics.DrawLine(m_innerLinesPen, x, txtRect.Top, x, txtRect.Bottom);
                                x = txtRect.Right;
                                e.Graphics.DrawLine(m_innerLinesPen, x, txtRect.Top, x, txtRect.Bottom);
                                break;
							// For Up and Down one horizontal line separates text from buttons and
							// a short vertical line splits the strip in half between the two
							// buttons.
							case UpDownAlignment.Up:
                                y = pos.Y + ctrlPos.Y + offset + m_upDownWidth;
								e.Graphics.DrawLine(m_innerLinesPen, txtRect.Left, y, txtRect.Right, y);
                                x = pos.X + ctrlPos.X + (int)(txtRect.Width/2);
                                y = pos.Y + ctrlPos.Y + offset;
                                e.Graphics.DrawLine(m_innerLinesPen, x, y, x, y + m_upDownWidth);
								break;
							case UpDownAlignment.Down:
                                y = txtRect.Bottom;
								e.Graphics.DrawLine(m_innerLinesPen, txtRect.Left, y, txtRect.Right, y);
							    x = pos.X + ctrlPos.X + (int)(txtRect.Width/2);
							    y += m_upDownWidth;
                                e.Graphics.DrawLine(m_innerLinesPen, x, txtRect.Bottom, x, y);
								break;
							// VerticalSplit puts one button above and one below the text, so two
							// horizontal lines are drawn, one at each edge of the text box.
							case UpDownAlignment.VerticalSplit:
                                y = pos.Y + ctrlPos.Y + offset + m_upDownWidth;
								e.Graphics.DrawLine(m_innerLinesPen, txtRect.Left, y, txtRect.Right, y);
                                y = txtRect.Bottom;
								e.Graphics.DrawLine(m_innerLinesPen, txtRect.Left, y, txtRect.Right, y);
								break;
						}
					}
				}
			}
		}

        public override Rectangle ContentRectangle
        {
            get
            {
                Thickness margin = Padding;
                // The content area is the text box rectangle shrunk by the padding on every side.
                return new Rectangle(m_textBoxRect.Left + margin.Left, m_textBoxRect.Top + margin.Top, m_textBoxRect.Width - margin.Horizontal, m_textBoxRect.Height - margin.Vertical);
            }
        }

        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			string txt = Text;
			if (!String.IsNullOrEmpty(txt))
			{
				Graphics gr = e.Graphics;
                // The drawing is clipped to the given rectangle; the previous clip is restored
                // afterwards and its region disposed.
                using (Region clip = new Region(rect))
				{
					Region old = gr.Clip;
					gr.Clip = clip;
					DrawString(gr, txt, rect);
					gr.Clip = old;
					old.Dispose();
				}
			}
		}
#endregion

#region Helper methods
		private void ValidateValue()
		{
			// Keeps Minimum <= value <= Maximum; Minimum and Maximum setters keep the two bounds
			// ordered, so at most one of the two assignments takes effect.
			if( m_value < m_minimum )
				m_value = m_minimum;
			if( Value > m_maximum )
				m_value = m_maximum;
		}

		private void UpdateFormat()
		{
            int i;
            // Hexadecimal overrides the decimal-places and thousands-separator settings.
            if (m_hexadecimal)
            {
                m_format = "{0:X}";
            }
            else
                if (m_decimalPlaces < 0)
                {
                    if (m_thousandsSeparator)
                        m_format = "{0:#,0.##########}";
                    else
                        m_format = "{0}";
                }
                else
                {
                    if (m_thousandsSeparator)
                        m_format = "{0:#,0.";
                    else
                        m_format = "{0:0.";
                    // One zero per decimal place gives a fixed number of fractional digits, so 3
                    // places yields "{0:0.000}".
                    for (i = 0; i < m_decimalPlaces; i++)
                    {
                        m_format += "0";
                    }
                    m_format += "}";
                }

            // The first brace-delimited placeholder in the default format is replaced by the new
            // format; a missing opening brace counts as index 0 and a missing closing brace as the
            // last character, so the text around the placeholder survives.
            int iStart = m_formatStringDefault.IndexOf('{');
            if (iStart < 0)
                iStart = 0;
            int iEnd = m_formatStringDefault.IndexOf('}');
            if (iEnd < 0)
                iEnd = m_formatStringDefault.Length - 1;
            m_formatStringDefault = m_formatStringDefault.Remove(iStart, iEnd - iStart + 1);
            m_formatStringDefault = m_formatStringDefault.Insert(iStart, m_format);

			UpdateText();
		}

		private void UpdateText()
		{
            // Skipped while suppressed or before the text box exists; the text box is created
            // lazily by the TextBox getter.
            if (m_disableUpdateText)
                return;
            if (m_textBox == null)
                return;
			if( m_noneValue )
			{
				m_textBox.Text = m_noneText;
			}
			else
				if (m_hexadecimal)
				{
					m_textBox.Text = string.Format(m_format, Convert.ToInt64(m_value));
				}
				else
				{
					m_textBox.Text = string.Format(m_format, m_value);
				}

            // The saved selection is restored after the text is replaced, which would otherwise
            // drop the caret and selection.
            if (m_autoSelectOnPlusMinus || m_clickedTextBox)
            {
			    m_textBox.SelectionStart = m_SelectionStart;
			    m_textBox.SelectionLength = m_SelectionLength;
            }
			Invalidate();
		}

		private void ParseText(bool bValueChange, bool allowNull)
		{
			try
			{
				// Empty text, or NoneText with AllowNoneValue set, becomes the none state only
				// when allowNull is true and either the call is not a value change or the text is
				// empty; IncDecValue passes false, so spinning always leaves the none state.
				bool bNullText = (m_textBox.Text == "");
				if (AllowNoneValue && (bNullText || m_textBox.Text == m_noneText))
				{
					if (allowNull && (!bValueChange || bNullText))
						NoneValue = true;
					else
						NoneValue = false;
				}
				else
				{
					if( m_hexadecimal )
					{
						// Spaces are stripped before parsing; hexadecimal text is read as a long,
						// decimal text by decimal.Parse with the current culture.
						Value = long.Parse(m_textBox.Text.Replace(" ", ""), System.Globalization.NumberStyles.HexNumber);
					}
					else
					{
						Value = decimal.Parse(m_textBox.Text.Replace(" ", ""));
					}
					NoneValue = false;
				}
			}
			catch
			{
				// Any parse or assignment failure leaves the value unchanged, clears the none
				// state and rewrites the text from the current value.
				NoneValue = false;
				UpdateText();
			}
		}

        protected override void OnResize(Size newCtrlSize)
        {
            base.OnResize(newCtrlSize);
            // A new size invalidates the rectangles; they are recomputed on the next draw.
            m_plusButtonRect.X = -100;
        }

        protected override void OnBackgroundChanged(object sender, UIBrushEventArgs e)
        {
            // Border thickness changes BorderOffset, which PositionControls uses, so the layout is
            // marked stale.
            if ((e.Property & BrushProperty.BorderThickness) == BrushProperty.BorderThickness)
            {
                m_plusButtonRect.X = -100;
            }

            //clear the inner pen
            if ((e.Property & BrushProperty.BorderColor) == BrushProperty.BorderColor && m_innerLinesPen != null)
            {
                m_innerLinesPen.Dispose();
                m_innerLinesPen = null;
            }

            base.OnBackgroundChanged(sender, e);
        }

        private void PositionControls(Size sz)
        {
            // cs is the room reserved for each separator line; it is 0 when separators are off or
            // the border color is not fully opaque, so the buttons then touch the text box.
            int borderOff = BorderOffset;
        	int cs = (m_innerLinesThickness > 0 && BorderColor.A == 255) ? m_innerLinesThickness : 0;

            // Button layouts are cleared because their positions are set directly from these
            // rectangles during painting.
            PlusButton.Layout = ElementLayout.Empty;
            MinusButton.Layout = ElementLayout.Empty;

            switch( m_upDownAlign )
            {
                case UpDownAlignment.Right:
                    // Right layout: the text box loses two button widths and two separators, and
                    // the buttons follow it left to right; at 60x23, border offset 1, width 12 and
                    // cs 1 the text box is 32 wide, the plus button starts at 34 and the minus
                    // button at 47.
                    m_textBoxRect = new Rectangle(borderOff, borderOff, sz.Width - 2 * (borderOff + m_upDownWidth + cs), sz.Height - 2*borderOff);
                    m_plusButtonRect = new Rectangle(m_textBoxRect.Right + cs, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
                    m_minusButtonRect = new Rectangle(m_textBoxRect.Right + m_upDownWidth + 2 * cs, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
                    break;
                case UpDownAlignment.Left:
                    m_textBoxRect = new Rectangle(borderOff + 2 * (m_upDownWidth + cs), borderOff, sz.Width - 2 * (borderOff + m_upDownWidth + cs), sz.Height - 2*borderOff);
                    m_plusButtonRect = new Rectangle(borderOff, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
                    m_minusButtonRect = new Rectangle(borderOff + m_upDownWidth + cs, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
                    break;
                case UpDownAlignment.HorizontalSplit:
            		int offset = m_upDownWidth + cs;
					m_textBoxRect = new Rectangle(borderOff + offset, borderOff, sz.Width - 2 * (offset + borderOff), sz.Height - 2*borderOff);
					m_plusButtonRect = new Rectangle(borderOff, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Right + cs, m_textBoxRect.Top, m_upDownWidth, m_textBoxRect.Height);
                    break;
                case UpDownAlignment.Up:
                    // Up and Down place the button strip above or below the text; each button gets
                    // half the text box width, the minus one aligned to the right edge, so an odd
                    // width leaves a one-pixel gap.
                    m_textBoxRect = new Rectangle(borderOff, borderOff + m_upDownWidth + cs, sz.Width - 2*borderOff, sz.Height - 2*borderOff - m_upDownWidth - cs);
                    int w = m_textBoxRect.Width / 2;
                    m_plusButtonRect = new Rectangle(m_textBoxRect.Left, borderOff, w, m_upDownWidth);
                    m_minusButtonRect = new Rectangle(m_textBoxRect.Right - w, borderOff, w, m_upDownWidth);
                    break;
                case UpDownAlignment.Down:
                    m_textBoxRect = new Rectangle(borderOff, borderOff, sz.Width - 2*borderOff, sz.Height - 2*borderOff - m_upDownWidth - cs);
                    w = m_textBoxRect.Width / 2;
                    m_plusButtonRect = new Rectangle(m_textBoxRect.Left, m_textBoxRect.Bottom + cs, w, m_upDownWidth);
                    m_minusButtonRect = new Rectangle(m_textBoxRect.Right - w, m_textBoxRect.Bottom + cs, w, m_upDownWidth);
                    break;
                case UpDownAlignment.VerticalSplit:
            		offset = m_upDownWidth + cs;
					// VerticalSplit gives each button the full text box width, one strip above and
					// one below, so the text box loses two strips of height.
					m_textBoxRect = new Rectangle(borderOff, borderOff + offset, sz.Width - 2*borderOff, sz.Height - 2*(borderOff + offset));
					m_plusButtonRect = new Rectangle(m_textBoxRect.Left, borderOff, m_textBoxRect.Width, m_upDownWidth);
					m_minusButtonRect = new Rectangle(m_textBoxRect.Left, m_textBoxRect.Bottom + cs, m_textBoxRect.Width, m_upDownWidth);
                    break;
                case UpDownAlignment.None:
                    // With no buttons the text box fills the area inside the border and both
                    // button rectangles are empty.
                    m_textBoxRect = new Rectangle(borderOff, borderOff, sz.Width - 2*borderOff, sz.Height - 2*borderOff);
                    m_plusButtonRect = Rectangle.Empty;
                    m_minusButtonRect = Rectangle.Empty;
                    break;
            }
        }

		private void TextBoxShow()
		{
		}

		private void TextBoxHide()
		{
		}
#endregion

#region Overrides
		private void OnPlusButtonSpinChanged(object sender, UISpinChangedEventArgs e)
		{
			// Plus and minus spins both go through IncDecValue, which applies the spin rate as a
			// power of ten.
			IncDecValue(true, e.IncreaseRate);
		}

		private void OnMinusButtonSpinChanged(object sender, UISpinChangedEventArgs e)
		{
			IncDecValue(false, e.IncreaseRate);
		}

		private void IncDecValue(bool inc, int incrementRate)
		{
			// Text typed into the text box is parsed before stepping so the step starts from what
			// the user sees; a parse failure restores the text from the stored value.
			if (!Focused)
			{
                TextBoxShow();
			}
            ParseText(true, false);

            try
            {
                // No step is taken once the value already sits at the bound in the spin direction.
                if (inc && Value >= Maximum)
                    return;
                if (!inc && Value <= Minimum)
                    return;

                // The step is Increment times 10 to the power rate minus 1: rate 1 gives
                // Increment, rate 3 gives 100 times Increment; an overshoot such as 98 plus 5 with
                // Maximum 100 is clamped to 100 by the Value setter.
                double pow = Math.Pow(10, incrementRate - 1);
                decimal step = m_increment * Convert.ToDecimal(pow);
                if (inc)
                    Value += step;
                else
                    Value -= step;
            }
            catch (OverflowException)
            {
                // If the arithmetic overflows the decimal range, the value jumps straight to the
                // bound in the spin direction.
                if (inc)
                    Value = Maximum;
                else
                    Value = Minimum;
            }
		}

        protected internal override void OnMouseDown(UIMouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

		private void MouseChange(uint doneTickCount)
		{
		}

        protected internal override void OnMouseMove(UIMouseEventArgs e)
        {
			if (m_pressed != null)
			{
				MouseChange(e.MouseDownTickCount);
			}
            base.OnMouseMove(e);
        }

		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			// Releasing the mouse unchecks the button recorded as pressed.
			if (m_pressed != null)
			{
				m_pressed.Check = false;
			}
			base.OnMouseUp(e);
		}
#endregion

#region Events
		private EventHandler cb;
		/// <summary>
		/// Add and remove are synchronized so concurrent subscriptions do not lose handlers.
		/// </summary>
		public event System.EventHandler ValueChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { cb += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { cb -= value; }
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (cb != null)
			{
				// Handlers always receive EventArgs.Empty, whatever argument was passed in.
				cb(this, EventArgs.Empty); // throw event...
			}
		}
#endregion
#region Set Appearance
		internal override void SetDefaultAppearance(UIBaseAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			// Defaults are set per state, creating the brush or text object first when the
			// appearance has none: Normal and Disabled get a 1-pixel border, Focused a 2-pixel
			// highlight border, Pressed a 2-pixel frame border.
			ElementState state = ElementState.Normal;
      
			base.SetDefaultAppearance(p, style);
			TextAlignment = Renvaren.Drawing.Alignment.TopLeft;

			UIBrush br;						
			if ((br = p.GetBackground(state)) == null) p.SetBackground(state, br = new UIBrush());
			br.BackColor = SystemColors.Window;
			br.BorderColor = SystemColors.WindowFrame;
            br.BorderThickness = 1;

	        UIText txt;
	        if ((txt = p.Text(state)) == null) p.SetText(state, txt = new UIText());
	        txt.ForeColor = SystemColors.ControlText;


			state = ElementState.Disabled;

			if ((br = p.GetBackground(state)) == null) p.SetBackground(state, br = new UIBrush((short)-1, (short)-1));
			br.BackColor = SystemColors.Control;
			br.BorderColor = SystemColors.InactiveBorder;
            br.BorderThickness = 1;

			state = ElementState.Focused;

			if ((br = p.GetBackground(state)) == null) p.SetBackground(state, br = new UIBrush((short)-1, (short)-1));
			br.BackColor = SystemColors.Window;
			br.BorderColor = SystemColors.Highlight;

            br.BorderThickness = 2;

            if ((txt = p.Text(state)) == null) p.SetText(state, txt = new UIText());
            txt.ForeColor = SystemColors.ControlText;



			state = ElementState.Pressed;

			if ((br = p.GetBackground(state)) == null) p.SetBackground(state, br = new UIBrush((short)-1, (short)-1));
			br.BackColor = SystemColors.Window;
			br.BorderColor = SystemColors.WindowFrame;
		    br.BorderThickness = 2;

            // The default layout size is set here, separately from the DefaultSize property.
            m_layout.Size = new Size(80, 20);
		}
#endregion

    }
}
