/*
 * Wraps one native input panel that every instance of this component in the process shares. The
 * first Show creates the window through KeyboardProWrapper and counts holders, and DestroyPanel
 * destroys it when the last holder lets go. Static fields cache what the shared panel currently
 * uses, while the _Form fields hold what each instance wants. When an attached form is activated,
 * Activate deactivates the previous instance and ResetFormParams pushes this instance's settings,
 * size, placement and skin-button state onto the panel. Forms must be attached, through a
 * constructor or Attach, before Show(true).
 */
using System.ComponentModel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.KeyboardPro
{
	/// <summary>
	/// Component that drives the shared panel for the forms attached to it; at most one instance is
	/// active at a time.
	/// </summary>
	public class KeyboardPro : System.ComponentModel.Component
	{
		/// <summary>
		/// Type definition of callback function for SkinButton.
		/// </summary>
        public delegate ButtonCallbackResult ButtonCallback( string button);

		/// <summary>
		/// Type definition of extended callback function for SkinButton.
		/// </summary>
        public delegate ButtonCallbackResult ButtonCallbackEx( string button, ButtonPressType pressType);

		#region KeyboardPro private members
		/// <summary>
		/// Defaults for both the shared cached values and each instance's wishes; Show reloads the
		/// layout, tap notification and mode defaults into the shared fields whenever it creates
		/// the native window.
		/// </summary>
		private const string DefaultLanguage = "English";
		private const string DefaultLayout = "Layout_Text";
		private const string DefaultSkin = "Default";
		private const string DefaultTapNotification = "Vibrate";
		private const PreviewModeType DefaultPreviewMode = PreviewModeType.FloatingPreview;
		private const GestureModeType DefaultGestureMode = GestureModeType.SlidingPanels;
		private const bool DefaultDisableFxEdit = false;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// This instance's copy of the shared handle, nonzero only after Show took a reference;
		/// most panel calls check it first.
		/// </summary>
		private IntPtr _Panel = IntPtr.Zero;
		/// <summary>
		/// Shared native window and the number of instances holding it, counted up in Show and down
		/// in DestroyPanel.
		/// </summary>
		private static IntPtr s_Panel = IntPtr.Zero;
		private static int s_PanelRef = 0;
		/// <summary>
		/// _FormHandles holds only handles that exist, and its first entry goes to native init and
		/// the SIP button call; _Forms holds every attached form so Dispose can unhook its events.
		/// </summary>
		private List<IntPtr> _FormHandles = new List<IntPtr>();
		private List<Form> _Forms = new List<Form>();
		private PanelPlacementType _Placement;
		private Point _PlacementPoint;
		/// <summary>
		/// Last known visibility of the shared panel, refreshed each time the Visible getter runs.
		/// </summary>
		private static bool _Visible = false;
		/// <summary>
		/// A zero size means Resize was never called, so ResetFormParams leaves the panel's own
		/// size alone.
		/// </summary>
		private Size _Size = new Size(0, 0);
		/// <summary>
		/// Whether this instance wants the panel shown; parent_Activated restores it.
		/// </summary>
		private bool _VisibileAtForm;

		/// <summary>
		/// The instance whose settings are on the panel, or null when none is active.
		/// </summary>
		private static KeyboardPro s_ActiveComponent = null;

		/// <summary>
		/// Values the shared panel currently has; setters update them only after the native call
		/// reports success.
		/// </summary>
		private static string _Language = DefaultLanguage;
		private static string _Layout = DefaultLayout;
		private static string _Skin = DefaultSkin;
		private static string _TapNotification = DefaultTapNotification;
		/// <summary>
		/// This instance's wishes, stored by every setter even when the native call fails, and
		/// re-applied by ResetFormParams.
		/// </summary>
		private string _FormLanguage = DefaultLanguage;
		private string _FormLayout = DefaultLayout;
		private string _FormSkin = DefaultSkin;
		private string _FormTapNotification = DefaultTapNotification;
		private static PreviewModeType _PreviewMode = PreviewModeType.FloatingPreview;
		private static GestureModeType _GestureMode = GestureModeType.SlidingPanels;
		private static bool _DisableFxEdit = DefaultDisableFxEdit;
		private bool _FormDisableFxEdit;
		private PreviewModeType _FormPreviewMode = PreviewModeType.FloatingPreview;
		private GestureModeType _FormGestureMode = GestureModeType.SlidingPanels;

		/// <summary>
		/// Raised by Show only when the panel's actual visibility changed.
		/// </summary>
		public event EventHandler VisibilityChanged;
        #endregion

        #region skin buttons
        /// <summary>
        /// Created lazily by SkinButtons; null means there are no button settings to push or
        /// withdraw.
        /// </summary>
        private SkinButtonCollection m_SkinButtons = null;
		#endregion

        #region visual studio generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

		#region symbol set definition
		/// <summary>
		/// Cached symbol set, refreshed from native whenever a panel exists.
		/// </summary>
		private int _SymbolSet;
        #endregion

        #region construction, initialization and destruction code
        public KeyboardPro()
            : base()
        {
            InitializeComponent();
            // With no parent form, native init receives IntPtr.Zero.
            OnInitComponent(null);
        }
        public KeyboardPro(Form parentForm)
            : base()
        {
            InitializeComponent();
            OnInitComponent(parentForm);
        }
        public KeyboardPro(IContainer container)
            : base()
        {
            // The container owns the component, so disposing the container disposes it.
            container.Add(this);
            InitializeComponent();
            OnInitComponent(null);
        }
        public KeyboardPro(Form parentForm, IContainer container)
            : base()
        {
            container.Add(this);
            InitializeComponent();
            OnInitComponent(parentForm);
        }

        /// <summary>
        /// Attaching comes first, so a parent whose handle already exists passes that handle to
        /// native init.
        /// </summary>
        private void OnInitComponent(Form parentForm)
        {
            if (parentForm != null)
            {
                this.Attach(parentForm);
            }
            KeyboardProWrapper.OnInitComponent(_FormHandles.Count > 0 ? _FormHandles[0] : IntPtr.Zero);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_SkinButtons != null)
                    m_SkinButtons.Dispose();
                // Unhooks every attached form, so later form events no longer reach this instance.
                foreach (Form form in _Forms)
                {
                    form.Activated -= new EventHandler(parent_Activated);
                    form.Deactivate -= new EventHandler(parent_Deactivate);
                    form.Closed -= new EventHandler(parent_Closed);
                    form.HandleCreated -= new EventHandler(parent_HandleCreated);
                }
                _Forms.Clear();
                // Gives up this instance's share of the panel; the window is destroyed only if no
                // other instance holds it.
                this.DestroyPanel();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
            // Runs on both dispose paths, after base disposal.
            m_SkinButtons = null;
        }

        private void DestroyPanel()
        {
            // Only an instance that took a reference decrements the count. With two instances
            // shown, s_PanelRef is 2: disposing one leaves 1 and keeps the window, and disposing
            // the other reaches 0 and destroys it.
            if (_Panel != IntPtr.Zero)
            {
                if (s_Panel != IntPtr.Zero)
                {
                    if (--s_PanelRef <= 0)
                    {
                        KeyboardProWrapper.DestroyIMWindow(s_Panel);
                        s_Panel = IntPtr.Zero;
                    }
                }
                this._Panel = IntPtr.Zero;
            }
        }
        #endregion

        #region Form handle management
        private void ResetFormParams()
        {
            // Each setting is pushed only where it differs from what this instance wants, and
            // nothing is pushed while this instance holds no panel.
            if (_Panel != IntPtr.Zero)
            {
                // Skin goes first: a successful skin change resets the cached layout to the
                // default, so the layout must be applied after it.
                if (this.Skin != _FormSkin)
                    this.Skin = _FormSkin;
                if (this.Language != _FormLanguage)
                    this.Language = _FormLanguage;
                if (this.Layout != _FormLayout)
                    this.Layout = _FormLayout;
                if (this.TapNotification != _FormTapNotification)
                    this.TapNotification = _FormTapNotification;
                if (this.PreviewMode != _FormPreviewMode)
                    this.PreviewMode = _FormPreviewMode;
                if (this.GestureMode != _FormGestureMode)
                    this.GestureMode = _FormGestureMode;
                if (this.DisableFxEdit != _FormDisableFxEdit)
                    this.DisableFxEdit = _FormDisableFxEdit;
                // Skips resizing when no size was ever set.
                if (_Size.Width != 0 || _Size.Height != 0)
                    this.Resize(_Size);
                // Placement is always re-sent, even when unchanged, because another instance may
                // have moved the shared window.
                this.Move(_Placement, _PlacementPoint);
                // Button callbacks, labels and states are pushed last, once the skin that defines
                // the buttons is in place.
                this.ActivateButtonCallbacks(true);
                ActivateButtonLabels(true);
                ActivateButtonStates(true);
            }
        }

        private void ActivateButtonLabels(bool activate)
        {
            // True sends each button's label. False sends only for buttons with a label, passing
            // the bare name to undo the override.
            if (m_SkinButtons != null && _Panel != IntPtr.Zero)
                foreach (SkinButton button in m_SkinButtons)
                    button.RefreshLabel(activate);
        }

        private void ActivateButtonStates(bool activate)
        {
            // True sends each button's enabled and preview flags. False re-enables only the
            // buttons and previews this instance had turned off.
            if (m_SkinButtons != null && _Panel != IntPtr.Zero)
                foreach (SkinButton button in m_SkinButtons)
                {
                    button.RefreshEnabled(activate);
                    button.RefreshDisablePreview(activate);
                }
        }

        /// <summary>
        /// Create KeyboardPro component window inside the parent window
        /// </summary>
        /// <param name="parent">Handle to the parent window</param>
        [Obsolete("Use Attach method instead")]
        public void Create(Form parent)
        {
            // Kept for older callers; it does exactly what Attach does.
            this.Attach(parent);
        }

        /// <summary>
        /// Attaches a form handle to the panel.
        /// </summary>
        /// <param name="form">Handle to the form to attach panel.</param>
        public void Attach(Form form)
        {
            // Duplicates are detected by handle and ignored. A form whose handle is zero is
            // recorded later, in parent_HandleCreated.
            IntPtr handle = (form).Handle;
            if (!_FormHandles.Contains(handle))
            {
                form.Activated += new EventHandler(parent_Activated);
                form.Deactivate += new EventHandler(parent_Deactivate);
                form.Closed += new EventHandler(parent_Closed);
                _Forms.Add(form);
                if (handle == IntPtr.Zero)
                    form.HandleCreated += new EventHandler(parent_HandleCreated);
                else
                    _FormHandles.Add(handle);
            }
        }

        private void parent_Closed(object sender, EventArgs e)
        {
            // Drops this instance's skin buttons when one of its forms closes; disposing them
            // unregisters each callback and frees its handle.
            if (m_SkinButtons != null)
            {
                // Labels and states are withdrawn only while another instance still holds the
                // shared panel.
                if (s_PanelRef > 1)
                {
                    ActivateButtonLabels(false);
                    ActivateButtonStates(false);
                }
                m_SkinButtons.Dispose();
                m_SkinButtons = null;
            }
        }

        private void parent_HandleCreated(object sender, EventArgs e)
        {
            // Records the late handle, which unblocks Show, and shows the panel if it was already
            // visible.
            _FormHandles.Add(((Control)sender).Handle);
            if (_Visible)
                this.Show(true);
        }
        private void parent_Activated(object sender, EventArgs e)
        {
            // Applies this instance's settings first, then restores the visibility this instance
            // wanted, then hides the SIP button.
            this.Activate();
            bool show = this._VisibileAtForm;
            if (show != this.Visible)
                this.Show(show);
            this.ShowSipButton(false);
        }
        private void parent_Deactivate(object sender, EventArgs e)
        {
            this.Deactivate();
        }
        private void Activate()
        {
            // Repeated activation of the same instance re-applies nothing.
            if (s_ActiveComponent == this)
                return;
            // The previous instance withdraws its callbacks, labels and states before this
            // instance pushes its own.
            if (s_ActiveComponent != null)
                s_ActiveComponent.Deactivate();
            s_ActiveComponent = this;
            this.ResetFormParams();
        }
        private void Deactivate()
        {
            if (s_ActiveComponent == this)
            {
                // Reading Layout queries the panel, so a layout the user switched to is restored
                // on the next activation.
                _FormLayout = this.Layout;
                this.ActivateButtonCallbacks(false);
                ActivateButtonStates(false);
                ActivateButtonLabels(false);
                // Reading Visible also sets _VisibileAtForm to true when the panel is showing. It
                // is then hidden here, so parent_Activated shows it again later.
                if (this.Visible && _Panel != IntPtr.Zero)
                    KeyboardProWrapper.ShowIMWindow(_Panel, 0);
                s_ActiveComponent = null;
            }
        }
        #endregion

        #region IM panel functions

        #region Visibility
        /// <summary>
        /// Show or hide KeyboardPro component window
        /// </summary>
        /// <param name="show">Show/Hide command</param>
        public void Show(bool show)
        {
            // A form with a handle is needed before showing. Hiding never throws.
            if (show && _FormHandles.Count == 0)
                throw new InvalidOperationException("KeyboardPro component window was not created.\n Call \"Attach\" method first or pass a Form object into the constructor.");

            // The wish is recorded before any native call, so a failed creation still remembers
            // it.
            _VisibileAtForm = show;
            bool wasVisible = _Visible;
            if (show)
            {
                // The first Show on this instance takes a share of the panel and creates the
                // window if no instance has one yet.
                if (_Panel == IntPtr.Zero)
                {
                    if (s_Panel == IntPtr.Zero)
                    {
                        // The window starts with this instance's language and skin, so those are
                        // cached as current and the rest are reset to their defaults.
                        s_Panel = KeyboardProWrapper.CreateIMWindow(IntPtr.Zero, IntPtr.Zero, _FormLanguage, _FormSkin);
                        if (s_Panel != IntPtr.Zero)
                        {
                            _Language = _FormLanguage;
                            _Skin = _FormSkin;
                            _Layout = KeyboardPro.DefaultLayout;
                            _TapNotification = KeyboardPro.DefaultTapNotification;
                            _PreviewMode = PreviewModeType.FloatingPreview;
                            _GestureMode = GestureModeType.SlidingPanels;
                            _DisableFxEdit = false;
                        }
                    }
                    // If creation failed, _Panel stays zero and nothing is shown, with no
                    // exception.
                    if (s_Panel != IntPtr.Zero)
                    {
                        _Panel = s_Panel;
                        ++s_PanelRef;
                        // Activate would return early for an instance that is already active, so
                        // in that case the settings are re-applied directly.
                        if (s_ActiveComponent != this)
                            this.Activate();
                        else
                            this.ResetFormParams();
                    }
                }
                if (_Panel != IntPtr.Zero)
                {
                    KeyboardProWrapper.ShowIMWindow(_Panel, 1);
                    // The Visible getter asks the window for its state and updates both visibility
                    // flags.
                    _Visible = Visible;
                }
            }
            else if (_Panel != IntPtr.Zero)
            {
                KeyboardProWrapper.ShowIMWindow(_Panel, 0);
                _Visible = Visible;
            }
            // Hiding while no panel is held leaves _Visible unchanged, so no event fires.
            if (VisibilityChanged != null && wasVisible != _Visible)
                VisibilityChanged(this, EventArgs.Empty);
        }
        #endregion

        #region placement, sizing and positioning
        private void Move(PanelPlacementType placement, Point p)
        {
            // Placement is stored even without a panel, so ResetFormParams applies it later.
            if (_Panel != IntPtr.Zero)
            {
                KeyboardProWrapper.MoveIMWindow(_Panel, placement, p);
            }
            this._Placement = placement;
            this._PlacementPoint = p;
        }

        private void Resize(Size sz)
        {
            // The size is stored even without a panel, for ResetFormParams.
            if (_Panel != IntPtr.Zero)
            {
                KeyboardProWrapper.ResizeIMWindow(_Panel, sz);
            }
            this._Size = sz;
        }
        #endregion

        #region Layout functions
        public void SetTextLayout()
        {
            // Goes through the Layout setter, so the choice is also kept as this instance's wish.
            this.Layout = DefaultLayout;
        }

        public void SetNumLayout()
        {
            this.Layout = "Layout_Num";
        }
        #endregion

        #region Skin manipulation
        /// <summary>
        /// Quotes a field for the comma-separated definitions. Null becomes empty. Each quote
        /// becomes backslash-quote, and the field is wrapped in quotes if it had a quote or a
        /// comma. For example, a,b becomes "a,b" and say"x" becomes "say\"x\"".
        /// </summary>
        private static string EncodeLangString(string s)
        {
            if (s == null)
                return "";
            string res = s.Replace("\"", "\\\"");
            if (res.Length != s.Length || s.IndexOf(',') >= 0)
                return "\"" + res + "\"";
            return s;
        }
        
        public void OverrideButton(string skinID, int scanCode, char character, char holdChar, char shiftChar, string advChars, string advShiftChars)
        {
            // Builds one row. Each char becomes a one-character string. For example, skin "Q",
            // scan code 16 and chars q, 1, Q with null strings give Q,16,q,1,Q,, and then CRLF.
            string skinDef = skinID + "," + scanCode + 
                "," + EncodeLangString(character.ToString()) + 
                "," + EncodeLangString(holdChar.ToString()) + 
                "," + EncodeLangString(shiftChar.ToString()) + 
                "," + EncodeLangString(advChars) + 
                "," + EncodeLangString(advShiftChars) + 
                "\r\n";
            this.OverrideButtons(skinDef);
        }

        public void OverrideButtons(ButtonDefinition[] buttonDef)
        {
            // Rows are concatenated in array order; an empty array sends only the header rows.
            string skinDef = "";
            foreach (ButtonDefinition b in buttonDef)
            {
                skinDef += b.SkinID + "," + b.ScanCode +
                "," + EncodeLangString(b.Character.ToString()) +
                "," + EncodeLangString(b.HoldChar.ToString()) +
                "," + EncodeLangString(b.ShiftChar.ToString()) +
                "," + EncodeLangString(b.AdvChars) +
                "," + EncodeLangString(b.AdvShiftChars) +
                "\r\n";
            }
            this.OverrideButtons(skinDef);
        }
        private void OverrideButtons(string keyDefinition)
        {
            // Prepends a byte-order mark, a header naming the seven columns and a fixed second
            // row. The native result is not returned.
            string tagDef = "\ufeffSkinID,ScanCode,Label,HoldKey,ShiftKey,Keys,ShiftKeys\r\n" +
                            "En,,,,,,\r\n" +
                            keyDefinition;

            KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_OverrideButtons, tagDef);
        }
        /// <summary>
        /// Overrides symbol definition
        /// </summary>
        /// <param name="symbols">Array of strings representing new symbol set definition</param>
        public void OverrideSymbols(string[,] symbols)
        {
            // Dimension 0 gives the rows and dimension 1 the columns. For a 2×3 array the header
            // is SymbolID,Char1,Char2,Char3, then a row of three commas, then rows starting 1 and
            // 2, each followed by three encoded symbols.
            int nCols = symbols.GetLength(1);
            int nRows = symbols.GetLength(0);

            string symbolDef = "\ufeffSymbolID";
            int i;
            for (i = 0; i < nCols; ++i)
            {
                symbolDef += ",Char" + (i+1);
            }
            symbolDef += "\r\n" + "".PadLeft(nCols, ',') + "\r\n";

            int j;
            for (i = 0; i < nRows; ++i)
            {
                symbolDef += (i+1);
                for (j = 0; j < nCols; ++j)
                {
                    symbolDef += "," + EncodeLangString(symbols[i,j]);
                }
                symbolDef +="\r\n";
            }

            KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_OverrideSymbols, symbolDef);
        }
        #endregion

        #region Fast Text
        /// <summary>
        /// Disables characters from the default a-z,A-Z set.
        /// </summary>
        /// <param name="chars"></param>
        public bool DisableChars(string chars)
        {
            // Returns true when the native call reports a nonzero result.
            return KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_DisableChars, chars) != 0;
        }

        public bool SetFxPhrase(int pos, string phrase)
        {
            // The parameter code is SP_SetFX plus the position; position 2 gives 0x10002.
            return KeyboardProWrapper.SetParam((SetParamCodesFlag)((int)SetParamCodesFlag.SP_SetFX + pos), phrase) != 0;
        }

        public bool SetFxPhrases(string[] phrases)
        {
            // Positions run from 0 in array order. The &= keeps going after a failure and returns
            // true only if every call succeeded; an empty array returns true.
            bool success = true;
            int pos = 0;
            foreach (string s in phrases)
            {
                success &= SetFxPhrase(pos++, s);
            }
            return success;
        }

        #endregion

        #region SIP button
        ///<summary>Shows or hides SIP button</summary>
        public void ShowSipButton(bool show)
        {
            // Sends the first attached handle in decimal and a comma before the 1 or 0 flag, or
            // just the flag when no handle is known.
            KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_SipButton, (_FormHandles.Count == 0 ? "" : _FormHandles[0].ToString() + ",") + (show ? "1" : "0"));
        }
        #endregion

        #region Button callback registration
        /// <summary>
        /// Registers a function to handle a clicks on the particular button.
        /// </summary>
        /// <param name="button">The button name</param>
        /// <param name="callback">A callback function to be registered</param>
        [Obsolete("This method is obsolete. Use SkinButtons[button].SetCallback(callback) instead.")]
        public void RegisterButtonCallback( string button, KeyboardPro.ButtonCallback callback)
        {
            // The indexer creates the button entry if it is absent.
            SkinButtons[button].SetCallback(callback);
        }

        ///<summary>Unregisters a callback function</summary>
        [Obsolete("This method is obsolete. Use SkinButtons[button].ResetCallback() instead.")]
        public void UnregisterButtonCallback(string button)
        {
            SkinButtons[button].ResetCallback();
        }

        private void ActivateButtonCallbacks(bool activate)
        {
            // False registers a zero pointer but keeps the delegate handle, so a later true
            // registers the same callback again.
            if (m_SkinButtons != null && _Panel != IntPtr.Zero)
                foreach (SkinButton button in m_SkinButtons)
                        button.RegisterCallback(activate);
        }
        #endregion
        #endregion

        #region public properties

        /// <summary>
        /// Gets SkinButtonCollection wrapper around SkinButton objects
        /// </summary>
        public SkinButtonCollection SkinButtons
        {
            get
            {
                // After a form closes or Dispose runs, this is null again, so a fresh, empty
                // collection is created and earlier button settings are gone.
                if (m_SkinButtons == null)
                    m_SkinButtons = new SkinButtonCollection();
                return m_SkinButtons;
            }
        }

        /// <summary>
        /// Gets or sets boolean value indicating panel visibility.
        /// </summary>
        public bool Visible
        {
            set
            {
                // Same as Show, so setting true can throw when no form handle is known.
                Show(value);
            }
            get
            {
                // The getter overwrites both visibility flags with the window's real state, which
                // is false when no panel is held.
                return _VisibileAtForm = _Visible = (_Panel != IntPtr.Zero && KeyboardProWrapper.IsWindowVisible(_Panel) != 0);
            }
        }

        /// <summary>
        /// Sets or gets the current language
        /// </summary>
        public string Language
        {
            set
            {
                // Native is called only when the value differs from the shared current one. A
                // failure keeps _Language, but _FormLanguage still takes the value, so the next
                // activation tries again.
                if (value != _Language)
                {
                    if (KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_Language, value) != 0)
                    {
                        _Language = value;
                        ActivateButtonLabels(true);
                    }
                }
                _FormLanguage = value;
            }
            get
            {
                return _Language;
            }
        }

        /// <summary>
        /// Sets or gets the current skin name
        /// </summary>
        public string Skin
        {
            set
            {
                if (value != _Skin)
                {
                    // A successful skin change resets the cached layout and re-registers button
                    // callbacks and states, but not labels.
                    if (KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_Skin, value) != 0)
                    {
                        _Skin = value;
                        _Layout = KeyboardPro.DefaultLayout;
                        ActivateButtonCallbacks(true);
                        ActivateButtonStates(true);
                    }
                }
                _FormSkin = value;
            }
            get
            {
                return _Skin;
            }
        }

        /// <summary>
        /// Sets or gets the current layout.
        /// </summary>
        public string Layout
        {
            set
            {
                // Sent without comparing, since the user can change the layout on the panel.
                if (KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_Layout, value) != 0)
                {
                    _Layout = value;
                }
                _FormLayout = value;
            }
            get
            {
                // GetLayout returns null when the native query fails; the cached value is used
                // then.
                string t = KeyboardProWrapper.GetLayout();
                if (t != null)
                    _Layout = t;
                return _Layout;
            }
        }

        /// <summary>
        /// Sets or gets the current notification method
        /// </summary>
        public string TapNotification
        {
            set
            {
                // Same pattern as Language: the native call happens only on change, and the wish
                // is always stored.
                if (value != _TapNotification)
                {
                    if (KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_TapNotification, value) != 0)
                    {
                        _TapNotification = value;
                    }
                }
                _FormTapNotification = value;
            }
            get
            {
                return _TapNotification;
            }
        }

        /// <summary>
        /// Sets or gets the current preview mode
        /// </summary>
        public PreviewModeType PreviewMode
        {
            set
            {
                if (value != _PreviewMode)
                {
                    // Sent as the enum's number in text; CenterPreview becomes "2".
                    if (KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_PreviewMode, ((int)value).ToString()) != 0)
                    {
                        _PreviewMode = value;
                    }
                }
                _FormPreviewMode = value;
            }
            get
            {
                return _PreviewMode;
            }
        }

        /// <summary>
        /// Sets or gets the current gesture mode
        /// </summary>
        public GestureModeType GestureMode
        {
            set
            {
                if (value != _GestureMode)
                {
                    // Sent as the enum's number in text, like PreviewMode.
                    if (KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_GestureMode, ((int)value).ToString()) != 0)
                    {
                        _GestureMode = value;
                    }
                }
                _FormGestureMode = value;
            }
            get
            {
                return _GestureMode;
            }
        }

        /// <summary>
        /// Sets or gets if fast text editing is disabled
        /// </summary>
        public bool DisableFxEdit
        {
            set
            {
                if (value != _DisableFxEdit)
                {
                    // The native flag means the opposite, so true sends "0".
                    if (KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_AllowFxEdit, value ? "0" : "1") != 0)
                    {
                        _DisableFxEdit = value;
                    }
                }
                _FormDisableFxEdit = value;
            }
            get
            {
                return _DisableFxEdit;
            }
        }

        /// <summary>
        /// Selects symbol set
        /// </summary>
        public int SymbolSet
        {
            get
            {
                // Without a panel, the last cached value is returned.
                if (_Panel != IntPtr.Zero)
                {
                    _SymbolSet = KeyboardProWrapper.GetParam(GetParamCodesFlag.GP_SymbolSet, IntPtr.Zero, 0);
                }
                return _SymbolSet;
            }
            set
            {
                // The comparison reads the getter, which may query native. Without a panel, the
                // value is only cached and ResetFormParams does not send it later.
                if (value != this.SymbolSet)
                {
                    _SymbolSet = value;
                    if (_Panel != IntPtr.Zero)
                    {
                        KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_SymbolSet, _SymbolSet.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets panel bounding rectangle
        /// </summary>
        public Rectangle Bounds
        {
            set
            {
                // Resizes first, then moves to a fixed point, switching the placement to Pos.
                this.Resize(value.Size);
                this.Move(PanelPlacementType.Pos, value.Location);
            }
            get
            {
                if (_Panel != IntPtr.Zero)
                {
                    RECT rect = new RECT();
                    KeyboardProWrapper.GetWindowRect(_Panel, ref rect);
                    // Converts edges to a size; left 0 and right 240 give width 240.
                    return new Rectangle(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top);
                }
                return Rectangle.Empty;
            }
        }

        /// <summary>
        /// Gets or sets panel Size
        /// </summary>
        public Size Size
        {
            set
            {
                this.Resize(value);
            }
            get
            {
                // Without a panel, Size.Empty is returned rather than the stored size.
                return (_Panel == IntPtr.Zero) ? Size.Empty : this.Bounds.Size;
            }
        }

        /// <summary>
        /// Gets or sets panel top left position.
        /// </summary>
        public Point Location
        {
            set
            {
                this.Move(PanelPlacementType.Pos, value);
            }
            get
            {
                return (_Panel == IntPtr.Zero) ? Point.Empty : this.Bounds.Location;
            }
        }

        /// <summary>
        /// Gets or sets panel placement
        /// </summary>
        public PanelPlacementType PanelPlacement
        {
            set
            {
                // Pos is ignored because it needs a point; use Location or Bounds for it. Other
                // placements move with Point.Empty.
                if (value != PanelPlacementType.Pos)
                    this.Move(value, Point.Empty);
            }
            get
            {
                return _Placement;
            }
        }
        
        /// <summary>
        /// Gets or sets panel's top
        /// </summary>
        public int Top
        {
            set
            {
                // Keeps the current left edge; with no panel, Bounds is empty and the left becomes
                // 0.
                this.Move(PanelPlacementType.Pos, new Point(this.Bounds.Left, value));
            }
            get
            {
                return this.Bounds.Y;
            }
        }

        /// <summary>
        /// Gets or sets panel's bottom edge
        /// </summary>
        public int Bottom
        {
            set
            {
                // The top is the new bottom minus the current height; bottom 320 with height 100
                // puts the top at 220.
                this.Move(PanelPlacementType.Pos, new Point(this.Bounds.Left, value - this.Bounds.Height));
            }
            get
            {
                return this.Bounds.Bottom;
            }
        }

        /// <summary>
        /// Gets visible part of desktop above the panel
        /// with the help of this you can calculate 
        /// the rectangle that you can touch
        /// </summary>
        public Rectangle VisibleDesktop
        {
            get
            {
                // The area above the panel: panel bounds (0, 220, 240, 100) give (0, 0, 240, 220).
                // The width is the panel's, not the screen's.
                Rectangle rect = this.Bounds;
                rect.Height = rect.Y;
                rect.X = 0;
                rect.Y = 0;
                return rect;
            }
        }

        /// <summary>
        /// Turns on or off indication LED vibration
        /// </summary>
        public int VibrateLED
        {
            set
            {
                // Write-only; the value is sent as decimal text and the native result is not
                // checked.
                KeyboardProWrapper.SetParam(SetParamCodesFlag.SP_VibrateLED, value.ToString());
            }
        }
        #endregion
	}
}
