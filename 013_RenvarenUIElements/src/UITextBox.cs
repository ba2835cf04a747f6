using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents UITextBox.
	/// </summary>
	public class UITextBox : UIScrollView
	{
		#region Constants

		/// <summary>
		/// Invalid value.
		/// </summary>
		private static readonly Point InvalidMargin = new Point(-1, -1);

		#endregion Constants

		#region Variables

		private SizeF m_scaleFactor = new SizeF(1, 1);
		private string m_defaultText;
		private UITextBoxDefaultTextVisibleMode m_defaultTextVisibleMode;
		private Color m_defaultTextColor;
		private Font m_defaultTextFont;
		private bool m_ownsDefaultTextFont;

		// caret
		private Timer m_caretTimer;
		private bool m_caretVisible;
		private Color m_caretColor;
		private int m_caretWidth;

		// text box style
		private char m_passwordChar;
		private bool m_readOnly;
		private int m_maxLength;
		private bool m_multiline;
		private bool m_wordWrap;
		private UITextBoxCharacterCasing m_characterCasing;
		private bool m_acceptsReturn;

		// selection
		private int m_selStart;
		private int m_selLength;
		private bool m_hideSelection;
		private Color m_selectedBackColor;
		private Color m_selectedForeColor;
		private int m_selectionMouseClickTime;
		private bool m_selectionEnabled;
		private UITextBoxSelectionMode m_selectionMode;
		private int m_selectionDoubleClickDelay;

		// buttons
		private UITextBoxButtonCollection m_buttons;
		private UIButton m_acceptButton;
		private int m_buttonSpace;
		private int m_buttonTextSpace;
		private Point m_buttonsMargins;

		#endregion Variables

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public UITextBox()
		{
			m_layoutRules = LayoutBehaviorRules.MoveableAndSizeable;
			SetFlags(ElementInternalFlags.BehaviorActionMoveable | ElementInternalFlags.BehaviorActionSizeable, false);

			m_scaleFactor = new SizeF(1, 1);
			m_buttonSpace = 5;
			m_buttonTextSpace = 5;
			Padding = new Thickness(5, 2, 5, 2);

			m_caretTimer = new Timer();
			m_caretTimer.Enabled = false;
			m_caretTimer.Interval = 500;
			m_caretTimer.Tick += new EventHandler(CaretTimerTick);
			m_caretVisible = false;
			m_caretColor = SystemColors.WindowText;
			m_caretWidth = 2;

			m_selStart = 0;
			m_selLength = 0;
			m_hideSelection = true;
			m_selectedBackColor = SystemColors.Highlight;
			m_selectedForeColor = SystemColors.HighlightText;

			m_selectionMouseClickTime = 0;
			m_selectionEnabled = false;
			m_selectionMode = UITextBoxSelectionMode.DoubleClick;
			m_selectionDoubleClickDelay = 500;

			m_defaultText = null;
			m_defaultTextVisibleMode = UITextBoxDefaultTextVisibleMode.UnlessFocused;
			m_defaultTextColor = SystemColors.GrayText;
			m_defaultTextFont = new Font(Font.Name, Font.Size, FontStyle.Italic);
			m_ownsDefaultTextFont = true;
			m_passwordChar = '\0';
			m_readOnly = false;
			m_maxLength = 32767;
			m_multiline = false;
			m_wordWrap = true;
			m_characterCasing = UITextBoxCharacterCasing.Normal;
			m_acceptsReturn = true;

			m_buttons = new UITextBoxButtonCollection(this);
			m_buttons.Inserted += new UITextBoxButtonEventHandler(ButtonsChanged);
			m_buttons.Removed += new UITextBoxButtonEventHandler(ButtonsChanged);
			m_buttons.Cleared += new UITextBoxButtonEventHandler(ButtonsChanged);
			m_buttons.Invalidated += new UITextBoxButtonEventHandler(ButtonsInvalidated);
			m_buttons.Changed += new UITextBoxButtonEventHandler(ButtonsChanged);
			m_buttons.Click += new UITextBoxButtonEventHandler(ButtonsClick);

			m_acceptButton = null;

			m_buttonsMargins = InvalidMargin;
		}

		#endregion Constructors

		#region Overrides

		/// <summary>
		/// Release resources.
		/// </summary>
		/// <exclude/>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_caretTimer != null)
				{
					m_caretTimer.Enabled = false;
					m_caretTimer.Tick -= new EventHandler(CaretTimerTick);
					m_caretTimer.Dispose();
				}
				if (m_ownsDefaultTextFont && m_defaultTextFont != null)
				{
					m_defaultTextFont.Dispose();
					m_ownsDefaultTextFont = false;
				}
				if (m_buttons != null)
				{
					m_buttons.Inserted   -= new UITextBoxButtonEventHandler(ButtonsChanged);
					m_buttons.Removed    -= new UITextBoxButtonEventHandler(ButtonsChanged);
					m_buttons.Cleared    -= new UITextBoxButtonEventHandler(ButtonsChanged);
					m_buttons.Invalidated -= new UITextBoxButtonEventHandler(ButtonsInvalidated);
					m_buttons.Changed    -= new UITextBoxButtonEventHandler(ButtonsChanged);
					m_buttons.Click      -= new UITextBoxButtonEventHandler(ButtonsClick);

					foreach (UITextBoxButton b in m_buttons)
					{
						b.Dispose();
					}
					m_buttons.Clear();
				}
			}
			m_buttons = null;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Scale element.
		/// </summary>
		/// <param name="factor">Scale factor.</param>
		/// <param name="specified">Element's bounds that should be scaled.</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);

			if (m_scaleFactor != factor)
			{
				m_caretWidth = (int)(CaretWidth * factor.Width);
				m_buttonSpace = (int) (ButtonSpace * factor.Width);
				m_buttonTextSpace = (int)(ButtonTextSpace * factor.Width);

				m_buttons.Scale(factor);
			}

			m_scaleFactor = factor;
		}

		internal override void SetDefaultAppearance(UIBaseAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			base.SetDefaultAppearance(p, style);

			ElementState state = ElementState.Normal;
			UIBrush b;
			if ((b = p.GetBackground(state)) == null)
				p.SetBackground(state, b = new UIBrush());
			b.BackColor = SystemColors.Window;
			b.BorderColor = SystemColors.WindowFrame;
			b.BorderThickness = 1;

			UIText t;
			if ((t = p.Text(state)) == null)
				p.SetText(state, t = new UIText());
			t.ForeColor = SystemColors.ControlText;

			// set default size
			m_layout.Size = DefaultSize;
		}


		/// <summary>
		/// Get default size of the element.
		/// </summary>
		protected internal override System.Drawing.Size DefaultSize
		{
			get { return new Size(100, 20); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether pressing ENTER in a multiline UITextBox control creates a new line 
		/// of text in the control or activates the AcceptButton for the UITextBox control.
		/// </summary>
		[DefaultValue(true)]
		public bool AcceptsReturn
		{
			get { return m_acceptsReturn; }
			set
			{
				if (m_acceptsReturn != value)
				{
					m_acceptsReturn = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the starting position selected text.
		/// </summary>
		[DefaultValue(0)]
		public int SelectionStart
		{
			get { return m_selStart; }
			set
			{
				if (m_selStart != value)
					Select(value, 0);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the number of characters selected in the text box. 
		/// </summary>
		[DefaultValue(0)]
		public int SelectionLength
		{
			get { return m_selLength; }
			set
			{
				if (m_selLength != value)
					Select(SelectionStart, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the selected text within the text box.
		/// </summary>
		[Browsable(false)]
		[DefaultValue("")]
		public string SelectedText
		{
			get
			{
				int selLen = Math.Abs(SelectionLength);
				if (selLen > 0)
				{
					int selStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
					return Text.Substring(selStart, selLen);
				}
				return string.Empty;
			}
			set { Paste(value, true); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the selected text in the text box control remains highlighted 
		/// when the control loses focus.
		/// </summary>
		[DefaultValue(true)]
		public bool HideSelection
		{
			get { return m_hideSelection; }
			set
			{
				if (m_hideSelection != value)
				{
					m_hideSelection = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets selected text background color.
		/// </summary>
		public Color SelectedBackColor
		{
			get { return m_selectedBackColor; }
			set
			{
				if (m_selectedBackColor != value)
				{
					if (value.IsEmpty)
					{
						value = SystemColors.Highlight;
					}
					m_selectedBackColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets selected text foreground color.
		/// </summary>
		public Color SelectedForeColor
		{
			get { return m_selectedForeColor; }
			set
			{
				if (m_selectedForeColor != value)
				{
					if (value.IsEmpty)
					{
						value = SystemColors.HighlightText;
					}
					m_selectedForeColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets text birefly displayed in the UITextBox as a visual aid in providing the end-user with 
		/// additional information about the UITextBox.
		/// </summary>
		[Category("Appearance")]
		[Description("Text birefly displayed in the UITextBox as a visual aid in providing the end-user with additional information about the UITextBox.")]
		[Localizable(true), RefreshProperties(RefreshProperties.All)] 
		public virtual string DefaultText
		{
			get { return m_defaultText ?? string.Empty; }
			set
			{
				if (m_defaultText != value)
				{
					value = string.IsNullOrEmpty(value) ? null : value.Replace("\r", "").Replace("\n", "");
					m_defaultText = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating when the UITextBox <see cref="DefaultText">default text</see> will be visible.
		/// </summary>
		[Category("Behavior")]
		[Description("Indicates when the UITextBox text will be visible.")]
		[Localizable(true), DefaultValue(UITextBoxDefaultTextVisibleMode.UnlessFocused), RefreshProperties(RefreshProperties.All)] 
		public UITextBoxDefaultTextVisibleMode DefaultTextVisibleMode
		{
			get { return m_defaultTextVisibleMode; }
			set
			{
				if (m_defaultTextVisibleMode != value)
				{
					m_defaultTextVisibleMode = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets a value that indicates whether the <see cref="DefaultTextVisibleMode">DefaultTextVisibleMode</see> 
		/// property should be persisted.
		/// </summary>
		/// <returns><b>true</b> if the <ee cref="DefaultTextVisibleMode">DefaultTextVisibleMode</ee> property 
		/// should be persisted; otherwise, <b>false</b>.</returns>
		protected virtual bool ShouldSerializeDefaultTextVisibleMode()
		{
			return DefaultTextVisibleMode != UITextBoxDefaultTextVisibleMode.UnlessFocused;
		}

		/// <summary>
		/// Resets the <see cref="DefaultTextVisibleMode">DefaultTextVisibleMode</see> property to its default value.
		/// </summary>
		public virtual void ResetDefaultTextVisibleMode()
		{
			DefaultTextVisibleMode = UITextBoxDefaultTextVisibleMode.UnlessFocused;
		}

		/// <summary>
		/// Gets or sets the color used to display <see cref="DefaultText">DefaultText</see>.
		/// </summary>
		public Color DefaultTextColor
		{
			get { return m_defaultTextColor; }
			set
			{
				if (m_defaultTextColor != value)
				{
					if (value.IsEmpty)
					{
						value = SystemColors.GrayText;
					}
					m_defaultTextColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets font used to display <see cref="DefaultText">DefaultText</see>.
		/// </summary>
		public Font DefaultTextFont
		{
			get { return m_defaultTextFont; }
			set
			{
				if (m_defaultTextFont != value)
				{
					bool ownsFont = false;
					if (value == null)
					{
						value = new Font(Font.Name, Font.Size, FontStyle.Italic);
						ownsFont = true;
					}
					if (m_ownsDefaultTextFont && m_defaultTextFont != null)
					{
						m_defaultTextFont.Dispose();
					}
					m_ownsDefaultTextFont = ownsFont;
					m_defaultTextFont = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets caret (input cursor) width.
		/// </summary>
		public int CaretWidth
		{
			get { return m_caretWidth; }
			set { m_caretWidth = value; }
		}

		/// <summary>
		/// Gets or sets caret (input cursor) color.
		/// </summary>
		public Color CaretColor
		{
			get { return m_caretColor; }
			set { m_caretColor = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this is a multiline UITextBox.
		/// </summary>
		[DefaultValue(false)]
		public bool Multiline
		{
			get { return m_multiline; }
			set
			{
				if (m_multiline != value)
				{
					m_multiline = value;
					UpdateDocumentSize(DisplayText);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether a multiline UITextBox control automatically wraps words
		/// </summary>
		[DefaultValue(true)]
		public bool WordWrap
		{
			get { return m_wordWrap; }
			set
			{
				if (m_wordWrap != value)
				{
					m_wordWrap = value;
					UpdateDocumentSize(DisplayText);
					ScrollToCaret();
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether text in the text box is read-only.
		/// </summary>
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get { return m_readOnly; }
			set
			{
				if (m_readOnly != value)
				{
					m_readOnly = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum number of characters the user can type into the text box control.
		/// </summary>
		[DefaultValue(32767)]
		public int MaxLength
		{
			get { return m_maxLength; }
			set
			{
				if (m_maxLength != value)
				{
					m_maxLength = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the UITextBox control modifies the case of characters as they are typed.
		/// </summary>
		[Category("Behavior")]
		[Description("Indicates whether the UITextBox control changes characters on input.")]
		[Localizable(true), DefaultValue(UITextBoxCharacterCasing.Normal), RefreshProperties(RefreshProperties.All)] 
		public UITextBoxCharacterCasing CharacterCasing
		{
			get { return m_characterCasing; }
			set
			{
				if (m_characterCasing != value)
				{
					m_characterCasing = value;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="CharacterCasing">CharacterCasing</see> property 
		/// should be persisted.
		/// </summary>
		/// <returns><b>true</b> if the <ee cref="CharacterCasing">CharacterCasing</ee> property 
		/// should be persisted; otherwise, <b>false</b>.</returns>
		protected virtual bool ShouldSerializeCharacterCasing()
		{
			return CharacterCasing != UITextBoxCharacterCasing.Normal;
		}

		/// <summary>
		/// Resets the <see cref="CharacterCasing">CharacterCasing</see> property to its default value.
		/// </summary>
		protected virtual void ResetCharacterCasing()
		{
			CharacterCasing = UITextBoxCharacterCasing.Normal;
		}

		/// <summary>
		/// Gets or sets whether the UITextBox control has been set to hide the text drawn on it.
		/// </summary>
		[DefaultValue(null)]
		[Category("Appearance")]
		[Description("Indicates whether the UITextBox control has been set to hide the text drawn on it.")]
		[Localizable(true)]
		public char PasswordChar
		{
			get { return m_passwordChar; }
			set
			{
				if (m_passwordChar != value)
				{
					m_passwordChar = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets text box area.
		/// </summary>
		protected virtual Rectangle ClientRectangle
		{
			get { return base.ContentRectangle; }
		}

		/// <summary>
		/// Gets whole text box content (text box text + buttons).
		/// </summary>
		public override Rectangle ContentRectangle
		{
			get
			{
				Rectangle rect = ClientRectangle;
				if (m_buttonsMargins == InvalidMargin)
				{
					ComputeButtonsLayout();
				}
				rect.X += m_buttonsMargins.X;
				rect.Width -= (m_buttonsMargins.X + m_buttonsMargins.Y);
				if (rect.Width < 0)
				{
					rect.Width = 0;
				}
				return rect;
			}
		}

        public override Rectangle GetScrollerRectangle(Orientation scroller)
        {
            return ContentRectangle;
        }

		/// <summary>
		/// Gets collection of text box buttons.
		/// </summary>
		[Browsable(false)]
		public UITextBoxButtonCollection Buttons
		{
			get { return m_buttons; }
		}

		/// <summary>
		/// Gets or sets space between two text box buttons and between text box text and first|last button.
		/// </summary>
		public int ButtonSpace
		{
			get { return m_buttonSpace; }
			set
			{
				if (m_buttonSpace != value)
				{
					if (value < 0)
					{
						value = 0;
					}
					m_buttonSpace = value;
					m_buttonsMargins = InvalidMargin;
					UpdateDocumentSize(DisplayText);
					SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets space between text box text and first/last buttons.
		/// </summary>
		public int ButtonTextSpace
		{
			get { return m_buttonTextSpace; }
			set
			{
				if (m_buttonTextSpace != value)
				{
					if (value < 0)
					{
						value = 0;
					}
					m_buttonTextSpace = value;
					m_buttonsMargins = InvalidMargin;
					UpdateDocumentSize(DisplayText);
					SetBackgroundDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets the button that is chosen when the ENTER key is pressed.
		/// </summary>
		[Category("Behavior")]
		[Description("Indicates whether Acceptbutton is chosen when the Enter button is pressed.")]
		[Localizable(true)]
		[DefaultValue(null)] 
		public UIButton AcceptButton
		{
			get { return m_acceptButton; }
			set
			{
				if (m_acceptButton != value)
				{
					m_acceptButton = value;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="AcceptButton">AcceptButton</see> property should be persisted.
		/// </summary>
		/// <returns><b>true</b> if the <see cref="AcceptButton">AcceptButton</see> property should be persisted; 
		/// otherwise, <b>false</b></returns>
		protected virtual bool ShouldSerializeAcceptButton()
		{
			return AcceptButton != null;
		}

		/// <summary>
		/// Resets the <see cref="AcceptButton">AcceptButton</see> property to its default value.
		/// </summary>
		public virtual void ResetAcceptButton()
		{
			AcceptButton = null;
		}

		/// <summary>
		/// Gets or sets text box text.
		/// </summary>
		[Bindable(true)]
		[Browsable(true)]
		[Category("Appearance")]
		[DefaultValue(null)]
		[DesignOnly(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Indicates text box text.")]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Localizable(true)]
		public override string Text
		{
			get { return base.Text ?? string.Empty; }
			set
			{
				if (base.Text != value)
				{
					if (string.IsNullOrEmpty(value))
					{
						EnsureSelection(string.Empty, SelectionStart, SelectionLength);
						base.Text = null;
					}
					else
					{
						value = ApplyCharacterCasing(value);
						if (!string.IsNullOrEmpty(value))
						{
							if (!Multiline)
							{
								value = value.Replace("\r", "").Replace("\n", "");
							}
							EnsureSelection(value, SelectionStart, SelectionLength);
							base.Text = value;
						}
					}
					UpdateDocumentSize(DisplayText);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Returns text displayed in the control. It is either <see cref="Renvaren.UIElements.UITextBox.Text">Text</see>
		/// or <see cref="Renvaren.UIElements.UITextBox.DefaultText">DefaultText</see> or even masked <see cref="Renvaren.UIElements.UITextBox.Text">Text</see>.
		/// </summary>
		public virtual string DisplayText
		{
			get
			{
				char pwChar = PasswordChar;
				if (Multiline && pwChar != '\0')
				{
					StringBuilder str = new StringBuilder();
					foreach (char c in Text)
					{
						if (c == '\n' || c == '\r')
						{
							str.Append(c);
						}
						else
						{
							str.Append(pwChar);
						}
					}
					return str.ToString();
				}
				else if (pwChar != '\0')
				{
					return new string(pwChar, Text.Length);
				}
				return Text;
			}
		}
		#endregion Overrides

		#region Public Methods

		/// <summary>
		/// Gets value indicating whether the text selection process started (the mouse button is pressed down 
		/// and the mouse was moved before the mouse button was released).
		/// </summary>
		[Browsable(false)]
		public bool IsTextSelection
		{
			get { return m_selectionEnabled; }
		}

		/// <summary>
		/// Gets or sets selection mode.
		/// </summary>
		[Category("Behavior"), Localizable(false), DefaultValue(UITextBoxSelectionMode.DoubleClick), RefreshProperties(RefreshProperties.All)]
		[Description("Indicates the conditions when the text can be selected.")]
		public UITextBoxSelectionMode TextSelectionMode
		{
			get { return m_selectionMode; }
			set { m_selectionMode = value; }

		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="TextSelectionMode">TextSelectionMode</see> 
		/// property should be persisted.
		/// </summary>
		/// <returns><b>true</b> if the <ee cref="TextSelectionMode">TextSelectionMode</ee> property 
		/// should be persisted; otherwise, <b>false</b>.</returns>
		protected virtual bool ShouldSerializeTextSelectionMode()
		{
			return TextSelectionMode != UITextBoxSelectionMode.DoubleClick;
		}

		/// <summary>
		/// Resets the <see cref="TextSelectionMode">TextSelectionMode</see> property to its default value.
		/// </summary>
		public virtual void ResetTextSelectionMode()
		{
			TextSelectionMode = UITextBoxSelectionMode.DoubleClick;
		}

		/// <summary>
		/// Gets or sets minimum time (in miliseconds)  between mouse button clicks to enable text selection.
		/// </summary>
		[Category("Behavior"), Localizable(false), DefaultValue(500), RefreshProperties(RefreshProperties.All)]
		[Description("Indicates the time between mouse button clicks to enable text selection.")]
		public int TextSelectionDoubleClickDelay
		{
			get { return m_selectionDoubleClickDelay; }
			set { m_selectionDoubleClickDelay = value; }
		}


		/// <summary>
		/// Selects all text in the text box control.
		/// </summary>
		public void SelectAll()
		{
			Select(0, Text.Length);
		}

		/// <summary>
		/// Sets selection.
		/// </summary>
		/// <param name="selStart">Index of first selected character.</param>
		/// <param name="selLength">Number of selected characters.</param>
		public void Select(int selStart, int selLength)
		{
			if (EnsureSelection(Text, selStart, selLength))
			{
				if (Focused)
				{
					m_caretVisible = true;
					m_caretTimer.Enabled = false;
					m_caretTimer.Enabled = true;
				}
				Invalidate();
			}
		}

		/// <summary>
		/// Replaces selected text in a text box with the text in the Clipboard; 
		/// or inserts the text from the Clipboard at the current insertion point.
		/// </summary>
		public void Paste()
		{
			IDataObject dataObject = Clipboard.GetDataObject();
			if (dataObject != null && dataObject.GetDataPresent(typeof(string)))
			{
				this.Paste(Convert.ToString(dataObject.GetData(typeof(string))));
			}
		}

		/// <summary>
		/// Replaces selected text in the text box control with the contents of <paramref name="str">newText</paramref>;
		/// or inserts the contents of <paramref name="str">newText</paramref> at the current insertion point.
		/// Selects nothing.
		/// </summary>
		/// <param name="str">New text to paste.</param>
		public void Paste(string str)
		{
			Paste(str, false);
		}

		/// <summary>
		/// Replaces selected text in the text box control with the contents of <paramref name="str">newText</paramref>;
		/// or inserts the contents of <paramref name="str">newText</paramref> at the current insertion point.
		/// </summary>
		/// <param name="str">New text to paste.</param>
		/// <param name="selectStr">If <b>true</b>, <paramref name="str">newText</paramref> is selected; otherwise nothing is selected.</param>
		public void Paste(string str, bool selectStr)
		{
			int selStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
			if (Math.Abs(SelectionLength) > 0)
			{
				Delete();
			}

			str = ApplyCharacterCasing(str);
			if (!string.IsNullOrEmpty(str) && !Multiline)
			{
				str = str.Replace("\r", "").Replace("\n", "");
			}
			if (string.IsNullOrEmpty(str))
			{
				return;
			}
			
			int maxLength = MaxLength > 0 ? MaxLength : 32767;
			if (Text.Length < maxLength)
			{
				int newTextLength = maxLength - Text.Length;
				newTextLength = newTextLength < str.Length ? newTextLength : str.Length;
				Text = Text.Insert(selStart, str.Substring(0, newTextLength));
				Select(selStart + (selectStr ? 0 : newTextLength), selectStr ? newTextLength : 0);
			}
		}

		/// <summary>
		/// Marks the beginning of text selection.
		/// </summary>
		public void BeginTextSelection()
		{
			m_selectionEnabled = true;
		}

		/// <summary>
		/// Marks the end of text selection.
		/// </summary>
		/// <remarks>Use this method only when <see cref="TextSelectionMode">TextSelectionMode</see> is 
		/// <see cref="UITextBoxSelectionMode.Manual">Manual</see>.</remarks>
		public void EndTextSelection()
		{
			m_selectionEnabled = false;
		}
		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Update text area size.
		/// </summary>
		/// <param name="text">Text.</param>
		private void UpdateDocumentSize(string text)
		{
			if (IsLayoutSuspended)
			{
				return;
			}

			if (ComputeButtonsVisibility())
			{
				// Need to re-compute buttons layout
				m_buttonsMargins = InvalidMargin;
			}

			using (Graphics gr = CreateGraphics())
			{
				int lines = 0;
				int width = 0;
				int height = 0;

				if (Multiline)
				{
					int clientWidth = ContentRectangle.Width;
					bool usePageUnits = false;
					DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, text, Font, WordWrap ? clientWidth : int.MaxValue, usePageUnits, null);
					width = wrap.Width;
					height = wrap.LineHeight;
					lines = wrap.Lines.Length;
				}
				else
				{
					Size size = DrawTextHelper.MeasureString(gr, string.IsNullOrEmpty(text) ? "X" : text, Font);
					width = !string.IsNullOrEmpty(text) ? size.Width : 0;
					height = size.Height;
					lines = 1;
				}

				if (lines < 1)
				{
					lines = 1;
				}
				SetDocument(lines, width, height, 1);
			}
		}


		private void SetBackgroundDirty()
		{
			SetBackgroundDirty(Rectangle.Empty);
		}

		private void SetBackgroundDirty(Rectangle r)
		{
			if (r.IsEmpty)
			{
				Invalidate();
			}
			else
			{
				Invalidate(r);
			}
		}

		private bool IsDefaultText(string text)
		{
			return string.IsNullOrEmpty(text) 
				&& (!Focused || DefaultTextVisibleMode == UITextBoxDefaultTextVisibleMode.UnlessEditing);
		}

		private bool EnsureSelection(string text, int selStart, int selLength)
		{
			if (selStart < 0)
			{
				selStart = 0;
			}
			else if (selStart > text.Length)
			{
				selStart = text.Length;
			}
			else if (Multiline)
			{
				// Cursor should stop on a wrapping breaks except when
				// selStart = text.Length
				int origSelEnd = m_selStart + m_selLength;
				int selEnd = selStart + selLength;

				using (Graphics gr = CreateGraphics())
				{
					bool usePageUnits = false;
					DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, text, Font, WordWrap ? ContentRectangle.Width : int.MaxValue, usePageUnits, null);
					int numLines = wrap.Lines.Length;

					// Type is text: "Line1 \r\nLine2"
					// "Line1 " is not "wrapped - just ends with EOL,
					// "Line2" following EOL is wrapped (it is 0-long)
					// So when slecting beyond "1 " is should cut the "\r\n"
					// => selEnd = 8
					int lastWordStart = -1;
					for (int line = 0; line < numLines; line++)
					{
						DrawTextHelper.DrawLineData lineData = wrap.Lines[line];

						if (lastWordStart >= 0 && selEnd > lastWordStart && selEnd < lineData.Index)
						{
							if (selLength == 0)
							{
								if (origSelEnd < selEnd)
								{
									++selStart;
								}
								else
								{
									--selStart;
								}
							}
							else
							{
								if (origSelEnd < selEnd)
								{
									++selLength;
								}
								else
								{
									--selLength;
								}
							}
							break;
						}

						lastWordStart = lineData.Index + lineData.Length;
					}
				}
			}

			if (selStart + selLength > text.Length)
			{
				selLength = text.Length - selStart;
			}
			else if (selStart + selLength < 0)
			{
				selLength = -selStart;
			}

			if (m_selStart != selStart || m_selLength != selLength)
			{
				m_selStart = selStart;
				m_selLength = selLength;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Moves the point by the viewposition offset.
		/// </summary>
		/// <param name="point">Point to be moved.</param>
		internal override void TransformToContainer(ref Point point)
		{
			base.TransformToContainer(ref point);
			point.X -= ViewOrigin.X - ScrollPosition.X;
			point.Y -= ViewOrigin.Y - ScrollPosition.Y;
		}

		/// <summary>
		/// Moves the point by the viewposition offset.
		/// </summary>
		/// <param name="point">Point to be moved.</param>
		internal override void TransformFromContainer(ref Point point)
		{
			base.TransformFromContainer(ref point);
			point.X += ViewOrigin.X - ScrollPosition.X;
			point.Y += ViewOrigin.Y - ScrollPosition.Y;
		}

		/// <summary>
		/// Computes text box buttons visibility.
		/// </summary>
		/// <returns>
		/// Returns TRUE if at least one button toggles between visible and invisibile,
		/// otherwise returns FALSE.
		/// </returns>
		private bool ComputeButtonsVisibility()
		{
			bool result = false;

			if (m_buttons != null)
			{
				bool isTextEmpty = string.IsNullOrEmpty(Text);
				m_buttons.SuspendChangeEvents = true;
				foreach (UITextBoxButton button in m_buttons)
				{
					if (button.VisibleMode == UITextBoxButtonVisibleMode.Never ||
					    (button.VisibleMode == UITextBoxButtonVisibleMode.WhileEditing && isTextEmpty != false) ||
					    (button.VisibleMode == UITextBoxButtonVisibleMode.UnlessEditing && isTextEmpty != true))
					{
						result |= button.Visible;
						button.Visible = false;
					}
					else
					{
						result |= !button.Visible;
						button.Visible = true;
					}
				}
				m_buttons.SuspendChangeEvents = false;
			}

			return result;
		}

		/// <summary>
		/// Calculate text box buttons layout.
		/// </summary>
		private void ComputeButtonsLayout()
		{
			if (m_buttons == null)
			{
				m_buttonsMargins = Point.Empty;
				return;
			}

			bool hasLeft = false;
			bool hasRight = false;
			Point margins = Point.Empty;

			// Compute total width of buttons
			m_buttons.SuspendChangeEvents = true;
			foreach (UITextBoxButton button in m_buttons)
			{
				if (button.Visible)
				{
					Size size = button.Size;
					int width = size.Width + m_buttonSpace;

					if (button.HorizontalAlignment == HAlignment.Right)
					{
						margins.Y += width;
						hasRight = true;
					}
					else
					{
						margins.X += width;
						hasLeft = true;
					}
				}
			}
			if (hasLeft)
			{
				margins.X += m_buttonTextSpace - m_buttonSpace;
			}
			if (hasRight)
			{
				margins.Y += m_buttonTextSpace - m_buttonSpace;
			}
			
			m_buttonsMargins = margins;

			// Layout buttons
			margins = Point.Empty;

			Rectangle controlRect = new Rectangle(0, 0, ClientRectangle.Width, ClientRectangle.Height);
			foreach (UITextBoxButton button in m_buttons)
			{
				if (button.Visible)
				{
					button.VerticalAlignment = VAlignment.Center;
					button.Margin = new Thickness(margins.X, 0, margins.Y, 0);
					button.CalculateBounds(controlRect);
				
					// Size contains only border and image size, not the margins
					int width = button.Size.Width + m_buttonSpace;
					if (button.HorizontalAlignment == HAlignment.Right)
					{
						margins.Y += width;
					}
					else
					{
						margins.X += width;
					}
				}
			}

			m_buttons.SuspendChangeEvents = false;
		}

		/// <summary>
		/// Returns button located on point [x, y].
		/// </summary>
		/// <param name="x">X-coord.</param>
		/// <param name="y">Y-coord.</param>
		/// <returns>Button on [x, y] or <b>null</b> if there is none.</returns>
		private UIButton GetButtonFromPoint(int x, int y)
		{
			Rectangle rect = ClientRectangle;
			Point loc = rect.Location;
			x -= loc.X;
			y -= loc.Y;
			foreach (UIButton button in this.Buttons)
			{
				if (button.IsEnabledVisible)
				{
					if (button.Bounds.Contains(x, y))
					{ 
						return button; 
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Draw text box buttons.
		/// </summary>
		/// <param name="e">Paint vents args.</param>
		private void DrawButtons(UIPaintEventArgs e)
		{
			// Save graphics clipping region
			Region savedClip = e.Graphics.Clip;

			// Set drawing clip
			Rectangle bounds = ClientRectangle;
			Point location = Location;
			bounds.Offset(location.X, location.Y);
			using (Region clip = new Region(bounds))
			{
				e.Graphics.Clip = clip;

				// Draw buttons
				if (m_buttons != null)
				{
					m_buttons.SuspendChangeEvents = true;
					foreach (UIButton b in m_buttons)
					{
						if (b.Visible)
						{
							Rectangle bBounds = b.Bounds;
							bBounds.Offset(bounds.Location.X, bounds.Location.Y);
							if (e.ClipRectangle.IntersectsWith(bBounds))
							{
								b.DrawElement(e, bBounds.Location);
							}
						}
					}
					m_buttons.SuspendChangeEvents = false;
				}
			}

			// Restore graphics clipping region
			e.Graphics.Clip = savedClip;
			savedClip.Dispose();
		}

		#endregion Private Methods

		#region Overrides

		/// <summary>
		/// Draw method.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="r"></param>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle r)
		{
			Graphics gr = e.Graphics;
			if ((ActualDrawObjects.m_flags & (DrawObjects.Flags.FontInitialized)) == 0)
			{
				InitActualDrawFont();
			}

			// Draw buttons
			DrawButtons(e);

			string text = DisplayText;
			bool isDefaultText = IsDefaultText(text);
			if (isDefaultText)
			{
				Font defFont = DefaultTextFont;
				text = DefaultText;
				if (defFont != null)
				{
					ActualDrawObjects.m_font = defFont;
				}
				ActualDrawObjects.m_foreColor = DefaultTextColor;
			}

			// Draw text box text and selection
			int selectionEnd = SelectionStart + SelectionLength;
			if (Multiline)
			{
				DrawMultiLine(gr, text, r, isDefaultText);
			}
			else
			{
				DrawSingleLine(gr, text, r, isDefaultText);
			}

			// Draw caret
			if (m_caretVisible)
			{
				DrawCaret(gr, DisplayText, ActualDrawObjects.m_font, r, selectionEnd);
			}
		}

		private void DrawCaret(Graphics gr, string text, Font font, Rectangle rect, int selectionEnd)
		{
			int rectRight = rect.Right;
			if (Multiline)
			{
				bool usePageUnits = false;
				DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, text, font, WordWrap ? rect.Width : int.MaxValue, usePageUnits, null);

				int position = 0;
				int width = 0;
				int numLines = wrap.Lines.Length;
				for (int line = 0; line < numLines; line++)
				{
					DrawTextHelper.DrawLineData lineData = wrap.Lines[line];

					int linePos = selectionEnd - lineData.Index;
					bool caretForced = false;

					// If length specified caret can be at last line position for text marked as wrapped
					// This means that while typing there will be situation when the caret is at the last position.
					// Drawing of wrapped line with text "Usage " will look like this:
					// [Usage___]
					// However for the user it is important to keep the caret visible although there 
					// is a wrap afterwards. So we draw the caret in the last index position, but
					// outside of selected region (trailing spaces are cut, but their width stays the same).
					if (linePos < 0 && line - 1 >= 0 && wrap.Lines[line - 1].Wrap)
					{
						lineData = wrap.Lines[line - 1];
						linePos = selectionEnd - lineData.Index;
						rect.Y -= wrap.LineHeight;
						caretForced = true;
					}

					if (linePos < lineData.Length || !lineData.Wrap && linePos == lineData.Length || caretForced)
					{
						string substring = text.Substring(lineData.Index, linePos);

						Size size = DrawTextHelper.MeasureString(gr, substring, font);
						position = size.Width;
						width = lineData.Width;
						break;
					}

					if (line < numLines - 1)
					{
						rect.Y += wrap.LineHeight;
					}
				}

				// Compensate for horizontal alignment
				rect.X += OddAlignOffset(rect.Width - width);

				// Draw caret
				using (Brush brush = new SolidBrush(m_caretColor))
				{
					rect.X += position - ScrollPosition.X;
					if (rect.X >= rectRight)
						rect.X -= CaretWidth - (rect.X - rectRight);
					rect.Y += -ScrollPosition.Y;
					rect.Height = wrap.LineHeight;
					rect.Width = CaretWidth;

					gr.FillRectangle(brush, rect);
				}
			}
			else
			{
				Size size = DrawTextHelper.MeasureString(gr, string.IsNullOrEmpty(text) ? "X" : text, font);
				int width = !string.IsNullOrEmpty(text) ? size.Width : 0;
				int height = size.Height;

				// Wholy type not displayed if the width of the rectangle is less than the whole text width
				if (width > rect.Width)
				{
					width = rect.Width;
				}

				// Compensate for horizontal alignment
				rect.X += OddAlignOffset(rect.Width - width);

				rect.X += -ScrollPosition.X;
				rect.Width = CaretWidth;
				rect.Y += (rect.Height - height) / 2;
				rect.Height = height;

				if (selectionEnd > text.Length)
				{
					selectionEnd = text.Length;
				}

				string substring = text.Substring(0, selectionEnd);
				int substrWidth = DrawTextHelper.MeasureString(gr, substring, font).Width;

				using (Brush brush = new SolidBrush(m_caretColor))
				{
					rect.X += substrWidth;
					if (rect.X >= rectRight)
						rect.X -= CaretWidth - (rect.X - rectRight);
					gr.FillRectangle(brush, rect);
				}
			}
		}
		
		private void DrawSingleLine(Graphics gr, string text, Rectangle rect, bool isDefaultText)
		{
			// Draw text box text in its "normal" color
			SolidBrush foreBrush = (SolidBrush)ActualDrawObjects.m_foreBrush;
			Font font = ActualDrawObjects.m_font;
			Size size = DrawTextHelper.MeasureString(gr, string.IsNullOrEmpty(text) ? "X" : text, font);
			int width = !string.IsNullOrEmpty(text) ? size.Width : 0;
			int height = size.Height;

			// Wholy type not displayed if the width of the rectangle is less than the whole text width
			if (width > rect.Width)
			{
				width = rect.Width;
			}

			// Compensate for horizontal alignment
			rect.X += OddAlignOffset(rect.Width - width);

			rect.X += -ScrollPosition.X;
			rect.Width = width + ScrollPosition.X;
			rect.Y += (rect.Height - height) / 2;
			rect.Height = height;

			StringFormat sf = new StringFormat();
			try
			{
				sf.FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip;

				if (isDefaultText || (!Focused && HideSelection) || SelectionLength == 0)
				{
					//Do not draw text selection
					DrawTextHelper.DrawString(gr, text, font, foreBrush, rect, sf);
				}
				else
				{
					//1) Draw text from beginning to current SelectionStart position
					int selStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
					int selLen = Math.Abs(SelectionLength);
					Rectangle textRect = rect;
					if (selStart < 0)
					{
						selLen += selStart;
						selStart = 0;
					}
					if (selStart > 0)
					{
						string prefix = text.Substring(0, selStart);
						Size prefixSize = DrawTextHelper.MeasureString(gr, prefix, font);
						width = prefixSize.Width;
						if (width > rect.Width)
						{
							width = rect.Width;
						}
						textRect.Width = width;
						DrawTextHelper.DrawString(gr, prefix, font, foreBrush, textRect, sf);
						textRect.X += width;
					}

					using (SolidBrush brush = new SolidBrush(SelectedForeColor))
					{
						using (SolidBrush brushback = new SolidBrush(SelectedBackColor))
						{
							if (textRect.X < Width)
							{
								//2) Draw selected text
								string draw = text.Substring(selStart, selLen);
								Size drawSize = DrawTextHelper.MeasureString(gr, draw, font);
								width = drawSize.Width;
								textRect.Width = width;

								gr.FillRectangle(brushback, textRect);
								DrawTextHelper.DrawString(gr, draw, font, brush, textRect, sf);

								textRect.X += width;
							}
						}
					}

					if (text.Length > selStart + selLen && textRect.X < Width)
					{
						//3) Draw text after selection
						string suffix = text.Substring(selStart + selLen);
						width = DrawTextHelper.MeasureString(gr, suffix, font).Width;
						textRect.Width = width;
						DrawTextHelper.DrawString(gr, suffix, font, foreBrush, textRect, sf);
						textRect.X += width;
					}
				}
			}
			finally
			{
				if (sf != null)
				{
					sf.Dispose();
				}
			}
		}

		private void DrawMultiLine(Graphics gr, string text, Rectangle rect, bool isDefaultText)
		{
			SolidBrush foreBrush = (SolidBrush)ActualDrawObjects.m_foreBrush;
			Font font = ActualDrawObjects.m_font;

			int selStart = -1;
			int selLen = 0;
			if (!isDefaultText && (Focused || !HideSelection) && SelectionLength != 0)
			{
				selStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
				selLen = Math.Abs(SelectionLength);
			}

			using (SolidBrush selForeBrush = new SolidBrush(SelectedForeColor))
			{
				using (SolidBrush selBackBrush = new SolidBrush(SelectedBackColor))
				{
					Renvaren.Drawing.DrawStringOptions options = Renvaren.Drawing.DrawStringOptions.None;

					if (!WordWrap)
					{
						options |= Renvaren.Drawing.DrawStringOptions.NoWrap;
					}
				
					Rectangle bounds = Rectangle.Empty;
					DrawTextHelper.DrawAlignedString(gr, text, selStart, selLen, font,
													 foreBrush, selForeBrush, selBackBrush, rect, TextAlignment,
													 options, null, new Point(-ScrollPosition.X, -ScrollPosition.Y), out bounds);
				}
			}
		}

		protected override void OnResize(Size newCtrlSize)
		{
			m_buttonsMargins = InvalidMargin;
			UpdateDocumentSize(DisplayText);
			base.OnResize(newCtrlSize);
		}

		protected override void OnLayoutChanged(EventArgs arg)
		{
			m_buttonsMargins = InvalidMargin;
			UpdateDocumentSize(DisplayText);
			base.OnLayoutChanged(arg);
		}

		protected internal override void OnLayoutUpdated()
		{
			UpdateDocumentSize(DisplayText);
			base.OnLayoutUpdated();
		}

		protected internal override void OnMouseDown(UIMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				Point location = e.Location;
				UIButton button = GetButtonFromPoint(location.X, location.Y);
				if (button != null)
				{
					StopScroll();
					e.Set(button, true);
					button.OnMouseDown(e);
					return;
				}

				if (TextSelectionMode == UITextBoxSelectionMode.DoubleClick)
				{
					EndTextSelection();
				}

				if (TextSelectionMode != UITextBoxSelectionMode.Always && !IsTextSelection)
				{
					if (ContentRectangle.Contains(e.Location))
					{
						int lastClickTime = m_selectionMouseClickTime;
						m_selectionMouseClickTime = Environment.TickCount;
						if (TextSelectionMode == UITextBoxSelectionMode.Never
							|| TextSelectionMode == UITextBoxSelectionMode.AutoOff
							|| IsScrolling
							|| Math.Abs(m_selectionMouseClickTime - lastClickTime) > TextSelectionDoubleClickDelay)
						{
							base.OnMouseDown(e);
							return;
						}
					}
				}

				BeginTextSelection();
				int index = GetCharIndexFromPoint(e.Location.X, e.Location.Y, false);
				Select(index, 0);
				ScrollToCaret();
			}
		}

		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && IsTextSelection)
			{
				Point location = e.Location;
				int index = GetCharIndexFromPoint(location.X, location.Y, true);
				Select(SelectionStart, index - SelectionStart);
				ScrollToCaret();
				Refresh();
				return;
			}
			base.OnMouseMove(e);
		}

		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (TextSelectionMode == UITextBoxSelectionMode.Always)
			{
				BeginTextSelection();
			}
			else if (TextSelectionMode != UITextBoxSelectionMode.Never)
			{
				EndTextSelection();
			}
			base.OnMouseUp(e);
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if (e.HasTouchMove == GestureDirection.None && !IsTextSelection && e.Button == MouseButtons.Left)
			{
				int index = GetCharIndexFromPoint(e.Location.X, e.Location.Y, false);
				Select(index, 0);
				ScrollToCaret();
			}
			base.OnClick(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled)
			{
				e.Handled = true;
				switch (e.KeyData)
				{
					case Keys.End:
					case Keys.Shift | Keys.End:
						EndKey(e.Shift);
						break;
					case Keys.Home:
					case Keys.Shift | Keys.Home:
						HomeKey(e.Shift);
						break;
					case Keys.Left:
					case Keys.Shift | Keys.Left:
						LeftKey(e.Shift);
						break;
					case Keys.Up:
					case Keys.Shift | Keys.Up:
						e.Handled = UpKey(e.Shift);
						break;
					case Keys.Right:
					case Keys.Shift | Keys.Right:
						RightKey(e.Shift);
						break;
					case Keys.Down:
					case Keys.Shift | Keys.Down:
						e.Handled = DownKey(e.Shift);
						break;
					case Keys.Delete:
						if (!ReadOnly)
						{
							Delete();
						}
						else
						{
							e.Handled = false;
						}
						break;
					case Keys.Control | Keys.A:
						SelectAll();
						break;
					case Keys.Control | Keys.C:
						Copy();
						break;
					case Keys.Control | Keys.V:
						if (!ReadOnly)
						{
							Paste();
						}
						else
						{
							e.Handled = false;
						}
						break;
					case Keys.Control | Keys.X:
						if (!ReadOnly)
						{
							Cut();
						}
						else
						{
							e.Handled = false;
						}
						break;
					default:
						e.Handled = false;
						break;
				}
			}
			ScrollToCaret();
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!ReadOnly && !e.Handled)
			{
				char c = e.KeyChar;
				switch (c)
				{
					case '\r':
						EnterKey(false);
						break;
					case '\n':
						EnterKey(true);
						break;
					case '\u001B':
						EscapeKey();
						break;
					case '\t':
						TabKey();
						break;
					case '\b':
						Backspace();
						break;
					default:
						if (c >= ' ')
						{
							InsertChar(c);
						}
						e.Handled = true;
						break;
				}
			}
			ScrollToCaret();
		}

		protected internal override void OnGotFocus()
		{
			base.OnGotFocus();
			m_caretTimer.Enabled = true;
			m_caretVisible = true;
			Invalidate();
		}

		protected internal override void OnLostFocus()
		{
			m_caretTimer.Enabled = false;
			m_caretVisible = false;
			if (TextSelectionMode == UITextBoxSelectionMode.Always)
			{
				BeginTextSelection();
			}
			else if (TextSelectionMode != UITextBoxSelectionMode.Never)
			{
				EndTextSelection();
			}
			Refresh();
			base.OnLostFocus();
		}

		protected override void OnEnabledChanged()
		{
			base.OnEnabledChanged();
			Invalidate();
		}

		#endregion Overrides

		/// <summary>
		/// Event is fired when button was clicked.
		/// </summary>
		[Description("Event is fired when button was clicked.")]
		[Category("Action")]
		public event UITextBoxButtonEventHandler ButtonClick;

		/// <summary>
		/// Fires <see cref="ButtonClick">ButtonClick</see> event.
		/// </summary>
		/// <param name="e"><see cref="UITextBoxButtonEventArgs">Event args</see> of the fired event.</param>
		protected virtual void OnButtonClick(UITextBoxButtonEventArgs e)
		{
			if (ButtonClick != null)
				ButtonClick(this, e);
		}

		#region Event handlers

		private void CaretTimerTick(object sender, EventArgs e)
		{
			if (!IsScrolling)
			{
				m_caretVisible = !m_caretVisible;
				Invalidate();
			}
		}

		private void ButtonsInvalidated(object sender, UITextBoxButtonEventArgs e)
		{
			Rectangle rect = e.Button.Bounds;
			Point loc = ClientRectangle.Location;
			rect.Offset(loc.X, loc.Y);
			SetBackgroundDirty(rect);
		}



		private void ButtonsChanged(object sender, UITextBoxButtonEventArgs e)
		{
			m_buttonsMargins = InvalidMargin;
			UpdateDocumentSize(DisplayText);
			SetBackgroundDirty();
		}

		private void ButtonsClick(object sender, UITextBoxButtonEventArgs e)
		{
			OnButtonClick(e);
		}

		#endregion Event handlers

		#region Keys

		private void EnterKey(bool ctrl)
		{
			if (Multiline)
			{
				if (AcceptButton == null || (AcceptsReturn ^ ctrl))
				{
					Paste("\r\n");
				}
				else
				{
					AcceptButton.PerformClick();
				}
				return;
			}

			if (AcceptButton != null)
			{
				AcceptButton.PerformClick();
			}
		}

		private void TabKey()
		{
			// Not supported at the moment
		}

		private void EscapeKey()
		{
			// Not supported at the moment
		}

		private void EndKey(bool shift)
		{
			if (!Multiline)
			{
				if (shift)
				{
					Select(SelectionStart, Text.Length - SelectionStart);
				}
				else
				{
					Select(Text.Length, 0);
				}
			}
			else
			{
				HandleMultilineKey(Keys.End, shift);
			}
		}

		private void HomeKey(bool shift)
		{
			if (!Multiline)
			{
				if (shift)
				{
					Select(SelectionStart, -SelectionStart);
				}
				else
				{
					Select(0, 0);
				}
			}
			else
			{
				HandleMultilineKey(Keys.Home, shift);
			}
		}

		private void RightKey(bool shift)
		{
			if (shift)
			{
				Select(SelectionStart, SelectionLength + 1);
			}
			else
			{
				Select(SelectionStart + SelectionLength + 1, 0);
			}
		}

		private bool DownKey(bool shift)
		{
			if (Multiline)
			{
				return HandleMultilineKey(Keys.Down, shift);
			}
			return false;
		}

		private void LeftKey(bool shift)
		{
			if (shift)
			{
				Select(SelectionStart, SelectionLength - 1);
			}
			else
			{
				Select(SelectionStart + SelectionLength - 1, 0);
			}
		}

		private bool UpKey(bool shift)
		{
			if (Multiline)
			{
				return HandleMultilineKey(Keys.Up, shift);
			}
			return false;
		}

		private void Backspace()
		{
			if (Math.Abs(SelectionLength) > 0)
			{
				Delete();
				return;
			}

			if (SelectionStart > 0)
			{
				int removeLength = 1;
				int removeStart = SelectionStart - 1;
				// Also remove "\r\n", "\n\r", "\r", "\n"
				if (removeStart < Text.Length)
				{
					if (Text[removeStart] == '\n' && ((removeStart - 1 >= 0 && Text[removeStart - 1] == '\r'))
					    || Text[removeStart] == '\r' && ((removeStart - 1 >= 0 && Text[removeStart - 1] == '\n')))
					{

						--removeStart;
						++removeLength;
					}
					Text = Text.Remove(removeStart, removeLength);
					Select(removeStart, 0);
				}
			}
		}

		private void Delete()
		{
			string text = Text;
			int selStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
			if (selStart < text.Length)
			{
				int remLength = Math.Abs(SelectionLength);
				if (remLength == 0)
				{
					// Also remove "\r\n", "\n\r", "\r", "\n"
					remLength++;
					if (selStart + 1 < text.Length)
					{
						if ((text[selStart] == '\r' && text[selStart + 1] == '\n')
						    || text[selStart] == '\n' && text[selStart + 1] == '\r')
						{
							remLength++;
						}
					}
				}
				Text = text.Remove(selStart, remLength > 0 ? remLength : 1);
				Select(selStart, 0);
				if (Focused)
				{
					m_caretVisible = true;
				}
				Invalidate();
			}
		}

		private void InsertChar(char c)
		{
			Paste(c.ToString());
		}

		private void Copy()
		{
			if (PasswordChar == 0)
			{
				int selLen = Math.Abs(SelectionLength);
				if (selLen > 0)
				{
					int selStart = SelectionStart + (SelectionLength < 0 ? SelectionLength : 0);
					string str = Text.Substring(selStart, selLen);
					Clipboard.SetDataObject(str);
				}
			}
		}

		private void Cut()
		{
			if (PasswordChar == 0)
			{
				int selLen = Math.Abs(SelectionLength);
				if (selLen > 0)
				{
					Copy();
					Delete();
				}
			}
		}
		#endregion Keys

		private string ApplyCharacterCasing(string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return null;
			}
			switch (CharacterCasing)
			{
				case UITextBoxCharacterCasing.Normal:
					return str;
				case UITextBoxCharacterCasing.Lower:
					return str.ToLower();
				case UITextBoxCharacterCasing.Upper:
					return str.ToUpper();
				case UITextBoxCharacterCasing.Numeric:
					foreach (char c in str)
					{
						if (!char.IsNumber(c))
						{
							return null;
						}
					}
					return str;
			}
			return str;
		}

		/// <summary>
		/// Offsets position to compensate alignment of a single line.
		/// </summary>
		/// <param name="alignOffset">Position where to compensate align.</param>
		/// <returns>Compensated position.</returns>
		private int OddAlignOffset(int alignOffset)
		{
			switch (TextAlignment)
			{
				case Renvaren.Drawing.Alignment.BottomRight:
				case Renvaren.Drawing.Alignment.MiddleRight:
				case Renvaren.Drawing.Alignment.TopRight:
					return alignOffset;

				case Renvaren.Drawing.Alignment.BottomCenter:
				case Renvaren.Drawing.Alignment.MiddleCenter:
				case Renvaren.Drawing.Alignment.TopCenter:
					return alignOffset / 2;

				default:
					return 0;
			}
		}

		/// <summary>
		/// Returns caret position coresponding to cursor position on specified coords.
		/// </summary>
		/// <param name="x">X-position of cursor.</param>
		/// <param name="y">Y-position of cursor.</param>
		/// <param name="selecting">If <b>true</b> method is called as a result of selecting.</param>
		/// <returns>Caret position.</returns>
		/// <remarks>Transformed coordinates as all methods must be used!</remarks>
		private int GetCharIndexFromPoint(int x, int y, bool selecting)
		{
			string text = DisplayText;

			if (IsDefaultText(text))
			{
				return 0;
			}

			Rectangle theRect = ContentRectangle;
			if (theRect.IsEmpty)
			{
				return 0;
			}
			
			if (!Multiline)
			{
				int caretPos = SelectionStart + SelectionLength;
				if (x < theRect.Left)
				{
					return selecting ? caretPos - 1 : 0;
				}
				else if (x > theRect.Right)
				{
					if (selecting)
					{
						return caretPos + 1;
					}
					return text.Length;
				}

				x += ScrollPosition.X;

				float charWidth = 0;
				using (Graphics gr = CreateGraphics())
				{
					Size size = DrawTextHelper.MeasureString(gr, text, Font);
					if (size.Width > theRect.Width)
					{
						size.Width = theRect.Width;
					}
					x -= OddAlignOffset(theRect.Width - size.Width);

					for (int i = 0; i < text.Length; i++)
					{
						size = DrawTextHelper.MeasureString(gr, text[i].ToString(), Font);
						if (x < theRect.X + charWidth + (size.Width / 2))
						{
							return i;
						}
						charWidth += size.Width;
					}
					return text.Length;
				}
			}
			
			using (Graphics gr = CreateGraphics())
			{
				// Draw a test text to find size
				Rectangle rect = theRect;
				Font font = Font;
				bool usePageUnits = false;
				DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, text, font, WordWrap ? rect.Width : int.MaxValue, usePageUnits, null);

				// Line where cursor is at (line of text)
				int realLines = wrap.Lines.Length;
				int line = (y - theRect.Y + ScrollPosition.Y) / wrap.LineHeight;

				// Cursor is on the upper edge
				if (y < theRect.Top)
				{
					line = selecting ? line - 1 : ScrollPosition.Y / wrap.LineHeight;
				}
				// or the lower opposite edge
				else if (y > theRect.Bottom)
				{
					line = selecting ? (line + 1) : ((ScrollPosition.Y + theRect.Height) / wrap.LineHeight);
				}

				// Normalize position
				if (line < 0)
				{
					line = 0;
				}
				else if (line >= realLines)
				{
					line = realLines - 1;
				}

				// Last line (empty)
				DrawTextHelper.DrawLineData lineData = wrap.Lines[line];
				if (line == realLines - 1 && lineData.Length == 0)
				{
					return text.Length;
				}

				x += ScrollPosition.X;

				// Compensate for horizontal alignment
				int width = lineData.Width;
				if (width > theRect.Width)
				{
					width = theRect.Width;
				}
				x -= OddAlignOffset(theRect.Width - width);

				// Find the closest caret position
				float charWidth = 0;
				string substring = text.Substring(lineData.Index, lineData.Length);
				for (int i = 0; i < substring.Length; i++)
				{
					Size charSize = DrawTextHelper.MeasureString(gr, substring[i].ToString(), font);
					if (x < theRect.X + charWidth + (charSize.Width / 2))
					{
						return lineData.Index + i;
					}
					charWidth += charSize.Width;
				}
				return lineData.Index + lineData.Length;
			}
		}

		/// <summary>
		/// Scrolls textbox content to display selection end (caret position) in the most visible lower-left corner.
		/// </summary>
		public void ScrollToCaret()
		{
			Rectangle textArea = ContentRectangle;
			if (textArea.IsEmpty)
			{
				return;
			}

			using (Graphics gr = CreateGraphics())
			{
				Rectangle rect = textArea;
				string text = DisplayText;
				bool isDefaultText = IsDefaultText(text);
				if (isDefaultText)
				{
					text = DefaultText;
				}
				Font font = isDefaultText ? DefaultTextFont : Font;
				int selectionEnd = isDefaultText ? 0 : (SelectionStart + SelectionLength);

				ScrollToCaret(gr, text, font, selectionEnd, rect.Size);
			}
		}

		private void ScrollToCaret(Graphics gr, string text, Font font, int selectionEnd, Size size)
		{
			Point position = ScrollPosition;

			if (Multiline)
			{
				bool usePageUnits = false;
				DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, text, font, WordWrap ? size.Width : int.MaxValue, usePageUnits, null);

				int lines = wrap.Lines.Length;
				int position_y = 0;
				for (int line = 0; line < lines; line++)
				{
					DrawTextHelper.DrawLineData lineData = wrap.Lines[line];

					int linePos = selectionEnd - lineData.Index;
					bool caretForced = false;

					// If length specified caret can be at last line position for text marked as wrapped
					// This means that while typing there will be situation when the caret is at the last position.
					// Drawing of wrapped line with text "Usage " will look like this:
					// [Usage___]
					// However for the user it is important to keep the caret visible although there 
					// is a wrap afterwards. So we draw the caret in the last index position, but
					// outside of selected region (trailing spaces are cut, but their width stays the same).
					if (linePos < 0 && line - 1 >= 0 && wrap.Lines[line - 1].Wrap)
					{
						lineData = wrap.Lines[line - 1];
						linePos = selectionEnd - lineData.Index;
						caretForced = true;
					}

					if (linePos < lineData.Length || !lineData.Wrap && linePos == lineData.Length || caretForced)
					{
						// Caret is horizontal stopped at the edges with wrapping (always at 0)
						// Only scrolling occurs.
						if (WordWrap)
						{
							position.X = 0;
							break;
						}

						// Caret is positioned inside a normal text;
						// it can be scrolled vertically and/or horizontally depending on caret position.
						string substring = text.Substring(lineData.Index, linePos);

						Size sizeSubstr = DrawTextHelper.MeasureString(gr, substring, font);
						int position_x = sizeSubstr.Width;
						int pos_r = position_x - position.X;

						// Substring end is too much on the right side (right bound)
						if (pos_r > size.Width)
						{
							position.X += pos_r - size.Width;
							break;
						}
						else if (pos_r >= 0)
						{
							break;
						}

						// Substring end is too much on the left side
						position.X += pos_r;
						break;
					}

					if (line < lines - 1) // Break if we are on the last line
					{
						position_y += wrap.LineHeight;
					}
				}

				int y_r = position_y - position.Y;

				// Whole text fits -> no vertical scrolling
				if (wrap.Height < size.Height)
				{
					position.Y = 0;
				}
				// Caret is not visible on the lower side
				else if ((y_r + wrap.LineHeight) > size.Height)
				{
					position.Y += y_r + wrap.LineHeight - size.Height;
				}
				// Caret is not visible on the upper side
				else if (y_r < 0)
				{
					position.Y += y_r;
				}
				// Extra space - scroll bottom up
				else if (wrap.Height - size.Height < position.Y && position.Y > 0)
				{
					position.Y += wrap.Height - size.Height - position.Y;
				}

			}
			else
			{	// Text without multiline
				// Compute text width on current scroll position.
				Size sizeSubstr = DrawTextHelper.MeasureString(gr, text, font);
				int width2end = sizeSubstr.Width - position.X;

				// Make sure part of the text is truncated to right
				if (width2end < size.Width)
				{
					position.X -= (size.Width - width2end);
				}

				// Scrolled too much to left
				if (position.X < 0)
				{
					position.X = 0;
				}

				// Substring of text til selection end is longer
				// than visual box: hide from left side.
				string substring = text.Substring(0, selectionEnd);
				int substrWidth = DrawTextHelper.MeasureString(gr, substring, font).Width;
				int pos_r = substrWidth - position.X;

				// Substring is too wide to be displayed in textbox
				if (pos_r > size.Width)
				{
					position.X += pos_r - size.Width;
				}
				// Substring is too narrow to cover the caret
				else if (pos_r < 0)
				{
					position.X += pos_r;
				}

			}

			if (position != ScrollPosition)
			{
				ScrollPosition = position;
			}
		}

		/// <summary>
		/// Handle textbox up or down scroll key.
		/// It is used to keep the selection logically consistent, but
		/// it does not scroll the text box, that needs to be done later on.
		/// </summary>
		/// <param name="key">Key we are trying to handle.</param>
		/// <param name="shift">If <b>true</b> is selecting.</param>
		/// <returns>Returns <b>true</b> if the key event has been consitently handled.</returns>
		private bool HandleMultilineKey(Keys key, bool shift)
		{
			Rectangle rect = ContentRectangle;
			if (rect.IsEmpty)
			{
				return false;
			}

			using (Graphics gr = CreateGraphics())
			{
				string text = DisplayText;
				bool isDefaultText = IsDefaultText(text);
				if (isDefaultText)
				{
					return false;
				}
				Font font = Font;
				int selectionEnd = SelectionStart + SelectionLength;

				bool usePageUnits = false;
				DrawTextHelper.WrapTextData wrap = DrawTextHelper.WrapText(gr, text, font, WordWrap ? rect.Width : int.MaxValue, usePageUnits, null);

				int lines = wrap.Lines.Length;
				int relInLine = 0;

				// Where are we [line]?
				int line = 0;
				for (; line < lines; line++)
				{
					DrawTextHelper.DrawLineData lineData = wrap.Lines[line];
					relInLine = selectionEnd - lineData.Index;
					if (relInLine < lineData.Length || (!lineData.Wrap && relInLine == lineData.Length))
					{
						break;
					}
				}

				// Move about one line
				if (key == Keys.Up)
				{
					--line;
				}
				else if (key == Keys.Down)
				{
					++line;
				}

				// Wants to move about line
				if (line >= 0 && line < lines)
				{
					// Compute index in line
					DrawTextHelper.DrawLineData lineData = wrap.Lines[line];

					if (key == Keys.Home)
					{
						relInLine = 0;
					}
					else if (key == Keys.End)
					{
						relInLine = lineData.Length - (lineData.Wrap ? 1 : 0);
					}
					else if (key == Keys.Down && line == lines - 1 && lineData.Length == 0)
					{
						// Last empty line
						relInLine = text.Length - lineData.Index;
					}
					else if (relInLine > lineData.Length)
					{
						relInLine = lineData.Length;
					}

					// Selection position
					selectionEnd = lineData.Index + relInLine;
				}

				// Scroll up or down => shift
				if (shift)
				{
					Select(SelectionStart, selectionEnd - SelectionStart);
				}
				else
				{
					Select(selectionEnd, 0);
				}
			}
			return true;
		}
	}
}
