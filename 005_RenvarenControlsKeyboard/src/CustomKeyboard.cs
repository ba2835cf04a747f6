/*
 * An on-screen keyboard control: it draws the active layout of a Keyboard collection into an
 * offscreen bitmap and turns mouse presses on keys into keystrokes sent to the window that has
 * focus. On mouse down the active Layout finds the key, which is added to _changedKeys,
 * KeyboardKeyDown is raised and the key's bounds are invalidated. On mouse up KeyboardKeyUp is
 * raised and, unless a handler sets Handled, the key is sent as a SendKeys string, as
 * WM_CHAR/WM_KEYUP per character value, or as WM_KEYDOWN/WM_CHAR/WM_KEYUP for a Keys code, using
 * Windows CE or desktop entry points chosen by OS platform. Painting and input share _changedKeys:
 * an empty list means a full redraw, and a non-empty one means only those keys' rectangles are
 * repainted. LoadXml rebuilds layouts, keys and properties from XML and ignores failures element
 * by element, while KeyDescriptorCollection forwards per-key refresh requests and FunctionKeys
 * lists the key codes that get no WM_CHAR.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace Renvaren.Controls.Keyboard
{
    /// <summary>
    /// Single layout keyboard control
    /// </summary>
    public partial class CustomKeyboard : UserControl, IParentControl
    {
        #region Constants
        /// <summary>
        /// Win32 window message codes passed to SendMessage: WM_KEYDOWN and WM_KEYUP carry a
        /// virtual key code in wParam, and WM_CHAR carries a character code.
        /// </summary>
        public const Int32 WM_KEYDOWN = 0x100;
        public const Int32 WM_KEYUP = 0x101;
        public const Int32 WM_CHAR = 0x102;
        public const Int32 WM_UNICHAR = 0x109;
        #endregion

        #region Imports

        /// <summary>
        /// Windows CE exports SendMessage and GetFocus from coredll.dll, and the desktop exports
        /// them from user32.dll. A DllImport is resolved on its first call, so only the pair picked
        /// at runtime by SendMessage and GetFocus below has to exist.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "SendMessage")]
        static extern int SendMessageCE(IntPtr hwnd, uint msg, uint wParam, uint lParam);

        [DllImport("coredll.dll", EntryPoint = "SendMessage")]
        static extern IntPtr SendMessageCE2(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessageWin(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessageWin2(IntPtr hWnd, uint Msg, int wParam, int lParam);

        /// <summary>
        /// GetFocus returns the focused window only if it is attached to the calling thread's
        /// message queue. That window is the target of every message this control sends.
        /// </summary>
        [DllImport("coredll.dll", EntryPoint = "GetFocus")]
        static extern IntPtr GetFocusCE();

        [DllImport("user32.dll", EntryPoint = "GetFocus")]
        static extern IntPtr GetFocusWin();
        #endregion

        #region Variables
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Layouts shown by this control, indexed by m_activeLayout. They can be replaced through
        /// KeyboardLayouts, and the field is set to null on dispose.
        /// </summary>
        private Keyboard m_Keyboard = new Keyboard();
        /// <summary>
        /// When true, ScaleControl copies the form's auto-scale factor into
        /// KeyDescriptor.m_ScaleFactor. Defaults to true, which is why it is serialized only when
        /// false.
        /// </summary>
        private bool m_AutoCorrectForVgaDevice = true;
        /// <summary>
        /// These three caches are static, so they are shared by every instance. Disposing any
        /// instance frees them, and the next GetPen, GetBrush or DrawPixel call creates them again.
        /// </summary>
        internal static Pen _cachedPen;
        internal static Brush _cachedBrush;
        internal static Bitmap _fakePixel;

        /// <summary>
        /// Called during LoadXml(location, dtc) with each new Keyboard, Layout or KeyDescriptor
        /// before and while it is filled. The second argument is always null here.
        /// </summary>
        public delegate void DesignTimeCallback(Object o, object o2);
        private DesignTimeCallback _designTimeCallback;
        #endregion

        #region Dispose
        /// <summary>
        /// Frees the offscreen buffer, detaches from the keyboard and disposes it, then frees the
        /// static drawing caches even though other instances may still use them.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_bmpOffscreen != null)
                {
                    m_bmpOffscreen.Dispose();
                    m_bmpOffscreen = null;
                }
                if (gxOff != null)
                {
                    gxOff.Dispose();
                    gxOff = null;
                }
                if (m_Keyboard != null)
                {
                    // Handlers are removed before disposing, so events the keyboard raises while
                    // tearing down cannot reach this control.
                    DisableKeyboardEventHandlers();
                    m_Keyboard.Dispose();
                    m_Keyboard = null;
                }
                if (_cachedPen != null)
                {
                    _cachedPen.Dispose();
                    _cachedPen = null;
                }
                if (_cachedBrush != null)
                {
                    _cachedBrush.Dispose();
                    _cachedBrush = null;
                }
                if (_fakePixel != null)
                {
                    _fakePixel.Dispose();
                    _fakePixel = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // KeyboardControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "KeyboardControl";
            this.Size = new System.Drawing.Size(252, 119);
            this.ResumeLayout(false);

        }

        #endregion

        #region Cached Pens and Brushes
        /// <summary>
        /// Returns the single shared pen recoloured to c. A caller must not dispose it or keep it
        /// across another GetPen call, because the next call changes its colour.
        /// </summary>
        internal static Pen GetPen(Color c)
        {
            if (_cachedPen == null)
                _cachedPen = new Pen(c);
            else
                _cachedPen.Color = c;
            return _cachedPen;
        }

        /// <summary>
        /// The cast is valid because the cached brush is only ever created here as a SolidBrush.
        /// Callers must not dispose it or hold it across colour changes.
        /// </summary>
        internal static Brush GetBrush(Color c)
        {
            if (_cachedBrush == null)
                _cachedBrush = new SolidBrush(c);
            else
                ((SolidBrush)_cachedBrush).Color = c;
            return _cachedBrush;
        }
        #endregion

        #region DrawPixel
        /// <summary>
        /// Draws one pixel by setting the colour of a shared 1x1 bitmap and drawing that bitmap at
        /// (x, y).
        /// </summary>
        internal static void DrawPixel(Graphics gr, Color c, int x, int y)
        {
            if (_fakePixel == null)
                _fakePixel = new Bitmap(1, 1);

            _fakePixel.SetPixel(0, 0, c);
            gr.DrawImage(_fakePixel, x, y);
        }
        #endregion

        #region Public Events
        /// <summary>
        /// Raised with a KeyPressedEventArgs wrapping the pressed key. A KeyboardKeyUp handler that
        /// sets Handled stops the keystroke from being sent to the focused window.
        /// </summary>
        public event KeyPressedEventHandler KeyboardKeyDown;
        public event KeyPressedEventHandler KeyboardKeyUp;
        #endregion

        #region On Events
        /// <summary>
        /// The null check covers the case where no handler is attached.
        /// </summary>
        private void OnKeyboardKeyDown(KeyPressedEventArgs e)
        {
            if (KeyboardKeyDown != null)
                this.KeyboardKeyDown.Invoke(this, e);
        }

        private void OnKeyboardKeyUp(KeyPressedEventArgs e)
        {
            if (KeyboardKeyUp != null)
                this.KeyboardKeyUp.Invoke(this, e);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Stretch background image
        /// </summary>
        public bool StretchImage
        {
            // Backed by a static field on Layout, so the setting is shared by every control and
            // every layout. Invalidate runs only when the value actually changes.
            get { return Renvaren.Controls.Keyboard.Layout.m_StretchImage; }
            set
            {
                if (Renvaren.Controls.Keyboard.Layout.m_StretchImage != value)
                {
                    Renvaren.Controls.Keyboard.Layout.m_StretchImage = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Designer serialization hook: the property is written only when this returns true, that
        /// is when StretchImage is on.
        /// </summary>
        protected virtual bool ShouldSerializeStretchImage()
        {
            return Renvaren.Controls.Keyboard.Layout.m_StretchImage;
        }

        /// <summary>
        /// Enable VGA device parameters
        /// </summary>
        public bool IsVgaDevice
        {
            get
            {
                // The VGA offset is a static field on KeyDescriptor, 2 for VGA and 1 otherwise.
                // Any value other than 1 reads as true.
                return KeyDescriptor.m_VgaOffset != 1;
            }
            set
            {
                KeyDescriptor.m_VgaOffset = value ? 2 : 1;
            }
        }

        protected virtual bool ShouldSerializeIsVgaDevice()
        {
            if (KeyDescriptor.m_VgaOffset == 1)
                return false;
            return true;
        }

        /// <summary>
        /// Automatically adjust coordinates for VGA devices by check DpiX = 192
        /// </summary>
        public bool AutoCorrectForVgaDevice
        {
            get { return m_AutoCorrectForVgaDevice; }
            set
            {
                // True probes the screen: DpiX of exactly 192 gives offset 2, and any other DPI
                // gives 1. False forces offset 1 and resets the shared scale factor to 1x1, so key
                // coordinates are used unscaled.
                m_AutoCorrectForVgaDevice = value;

                if (m_AutoCorrectForVgaDevice)
                {
                    using (Graphics gr = this.CreateGraphics())
                    {
                        KeyDescriptor.m_VgaOffset = (gr.DpiX == 192) ? 2 : 1;
                    }
                }
                else
                {
                    KeyDescriptor.m_VgaOffset = 1;
                    KeyDescriptor.m_ScaleFactor = new SizeF(1, 1);
                }
            }
        }

        protected virtual bool ShouldSerializeAutoCorrectForVgaDevice()
        {
            return !m_AutoCorrectForVgaDevice;
        }

        /// <summary>
        /// Get/set keyboard definition
        /// </summary>
        public Keyboard KeyboardLayouts
        {
            // Swapping the keyboard moves the refresh and resize handlers from the old object to
            // the new one and makes this control its m_Parent. The control is not resized or
            // repainted here.
            get { return m_Keyboard; }
            set
            {
                DisableKeyboardEventHandlers();
                m_Keyboard = value;
                EnableKeyboardEventHandlers();
            }
        }

        /// <summary>
        /// Not serialized when there is no keyboard or it holds no layouts.
        /// </summary>
        protected virtual bool ShouldSerializeKeyboardLayouts()
        {
            if (m_Keyboard == null || m_Keyboard.Count == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Draw debug information text (for testing only)
        /// </summary>
        public new bool DebugMode
        {
            // Static on Layout, so it affects every instance. Invalidate makes the debug text
            // appear or disappear at once.
            get { return Renvaren.Controls.Keyboard.Layout.DebugMode; }
            set
            {
                Renvaren.Controls.Keyboard.Layout.DebugMode = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Active layout index
        /// </summary>
        public int ActiveLayoutIndex
        {
            // A new index clears _changedKeys so the next paint is a full redraw, then resizes the
            // control to that layout. An out-of-range index is stored as is; the control then
            // keeps its size and paints only the background.
            get { return m_activeLayout; }
            set
            {
                if (m_activeLayout != value)
                {
                    _changedKeys.Clear();
                    m_activeLayout = value;
                    ResizeRequired();
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// This hides Control.Size rather than overriding it, so it runs only through a
        /// CustomKeyboard-typed reference. It writes the new size back into the active layout's
        /// Width and Height, which keeps the layout in step with the designer.
        /// </summary>
        public Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
                if (m_Keyboard != null && m_Keyboard.Count > 0)
                {
                    if (m_activeLayout >= 0 && m_activeLayout < m_Keyboard.Count)
                    {
                        if (m_Keyboard[m_activeLayout].Width != value.Width)
                            m_Keyboard[m_activeLayout].Width = value.Width;
                        if (m_Keyboard[m_activeLayout].Height != value.Height)
                            m_Keyboard[m_activeLayout].Height = value.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Keys whose look changed since the last paint. It is empty after each paint, and empty
        /// means draw everything.
        /// </summary>
        private List<KeyDescriptor> _changedKeys;
        private int m_activeLayout;

        #endregion

        #region Constructor
        public CustomKeyboard()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            _changedKeys = new List<KeyDescriptor>();
            m_activeLayout = 0;
            // A default width, which ResizeRequired replaces with the layout's width when the
            // keyboard already has a layout at index 0.
            Width = 240;

            using (Graphics gr = this.CreateGraphics())
            {
                // DpiX of 192 selects VGA offset 2; any other DPI selects 1.
                KeyDescriptor.m_VgaOffset = (gr.DpiX == 192.0F) ? 2 : 1;
            }
            this.TabStop = false;
            // The control cannot be selected, so clicking a key does not take focus from the
            // window that GetFocus later returns as the keystroke target.
            SetStyle(ControlStyles.Selectable, false);
            ResizeRequired();
            EnableKeyboardEventHandlers();
        }
        #endregion

        #region ForceRefresh
        /// <summary>
        /// Clearing the list forces a full redraw, and Refresh paints at once instead of waiting
        /// for the message loop.
        /// </summary>
        public void ForceRefresh()
        {
            _changedKeys.Clear();
            this.Refresh();
        }
        #endregion

        #region Keyboard delegate handling

        private void EnableKeyboardEventHandlers()
        {
            if (m_Keyboard != null)
            {
                // The keyboard gets this control as its parent before its events are hooked.
                m_Keyboard.m_Parent = this;
                m_Keyboard.RefreshRequired += new EventHandler(Keyboard_RefreshRequired);
                m_Keyboard.ResizeRequired += new EventHandler(Keyboard_ResizeRequired);
                m_Keyboard.RefreshKeyRequired += new RefreshKeyRequiredEventHandler(Keyboard_RefreshKeyRequired);
            }
        }

        private void DisableKeyboardEventHandlers()
        {
            if (m_Keyboard != null)
            {
                // Removing with new delegate instances works because delegates compare equal when
                // they have the same target and method.
                m_Keyboard.RefreshRequired -= new EventHandler(Keyboard_RefreshRequired);
                m_Keyboard.ResizeRequired -= new EventHandler(Keyboard_ResizeRequired);
                m_Keyboard.RefreshKeyRequired -= new RefreshKeyRequiredEventHandler(Keyboard_RefreshKeyRequired);
            }
        }

        private void Keyboard_RefreshRequired(object sender, EventArgs e)
        {
            _changedKeys.Clear();
            this.Refresh();
        }

        /// <summary>
        /// A single-key refresh still clears the list, so the whole keyboard is redrawn; e is not
        /// consulted.
        /// </summary>
        void Keyboard_RefreshKeyRequired(object sender, KeyDescriptorEventArgs e)
        {
            _changedKeys.Clear();
            this.Refresh();
        }

        private void Keyboard_ResizeRequired(object sender, EventArgs e)
        {
            ResizeRequired();
        }

        /// <summary>
        /// Sizes the control to the active layout. An index outside 0..Count-1 leaves the size
        /// unchanged.
        /// </summary>
        private void ResizeRequired()
        {
            if (ActiveLayoutIndex >= m_Keyboard.Count || ActiveLayoutIndex < 0)
                return;

            Layout layout = m_Keyboard[ActiveLayoutIndex];
            // Width and Height are set through Control, not through the hiding Size property
            // above, so they are not written back into the layout. Suspend/Resume applies both in
            // one layout pass.
            this.SuspendLayout();
            this.Width = layout.Width;
            this.Height = layout.Height;
            this.ResumeLayout();
        }

        #endregion
        #region Sip Handling
        public void HideSipKeyboard(Form aParent)
        {
            // A new SipController is made for aParent on every call, and SipEnabled is set to
            // false.
            SipController skbd = new SipController(aParent);
            skbd.SipEnabled = false;
        }

        public void ShowSipKeyboard(Form aParent)
        {
            // Same as HideSipKeyboard, but sets SipEnabled to true.
            SipController skbd = new SipController(aParent);
            skbd.SipEnabled = true;
        }
        #endregion


        #region Send Key Events

        /// <summary>
        /// A null key means the pointer hit no key and is ignored.
        /// </summary>
        private void Keyboard_KeyDown(KeyDescriptor aKey)
        {
            if (aKey == null)
                return;
            KeyPressedEventArgs e = new KeyPressedEventArgs(aKey);
            Keyboard_KeyDown(e);
        }

        /// <summary>
        /// A press only raises KeyboardKeyDown. Nothing reaches the target window until the key is
        /// released.
        /// </summary>
        private void Keyboard_KeyDown(KeyPressedEventArgs e)
        {
            OnKeyboardKeyDown(e);

            if (e.Handled)
                return;
        }

        private void Keyboard_KeyUp(KeyDescriptor aKey)
        {
            if (aKey == null)
                return;
            KeyPressedEventArgs e = new KeyPressedEventArgs(aKey);
            Keyboard_KeyUp(e);
        }

        private void Keyboard_KeyUp(KeyPressedEventArgs e)
        {
            // Key data is copied into locals before handlers run, and the sending below uses these
            // copies.
            KeyDescriptor.KeyDataSource source = e.Key.KeyValueSource;
            string sValue = e.Key.KeyText;
            uint[] aLetter = e.Key.Value;
            Keys keys = e.Key.Keys;

            OnKeyboardKeyUp(e);

            if (e.Handled)
                return;

            // For a CharValue key whose text is wrapped in braces, such as "{BS}", the whole text
            // goes to SendKeys as a key token. Otherwise each entry of Value is sent as a
            // character. Any other source sends the key's Keys code.
            if (source == KeyDescriptor.KeyDataSource.CharValue)
            {
                if (sValue.StartsWith("{") && sValue.EndsWith("}"))
                {
                    SendKeys(sValue);
                }
                else
                {
                    this.SendKeyDownToParent(aLetter);
                    this.SendKeyUpToParent(aLetter);
                }
            }
            else
            {
                this.SendKeyDownToParent(keys);
                this.SendKeyUpToParent(keys);
            }
        }

        #endregion

        #region OnResize
        /// <summary>
        /// A Bitmap cannot have zero width or height, so a zero-sized client area keeps the old
        /// buffer. Otherwise the buffer is recreated at the new client size and the previous bitmap
        /// and its Graphics are disposed first.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (this.ClientSize.Width == 0 || this.ClientSize.Height == 0)
            {
                base.OnResize(e);
                return;
            }

            if (m_bmpOffscreen != null)
            {
                m_bmpOffscreen.Dispose();
                m_bmpOffscreen = null;
                gxOff.Dispose();
                gxOff = null;
            }

            m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            gxOff = Graphics.FromImage(m_bmpOffscreen);

            base.OnResize(e);
        }
        #endregion

        #region Paint code

        private Bitmap m_bmpOffscreen = null;
        private Graphics gxOff = null;
        private bool m_FirstPaint = false;

        /// <summary>
        /// Left empty so the background is not erased before the offscreen image is copied, which
        /// would flicker. DrawKeyboard clears the background itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The layout is drawn into the offscreen buffer and then copied to the screen in one
            // DrawImage. The list is cleared so the next paint starts from a full redraw unless
            // keys are queued again.
            DrawKeyboard(gxOff, this.ClientRectangle, _changedKeys);
            _changedKeys.Clear();
            // Mouse input is ignored until this flag is set by the first paint.
            if (!m_FirstPaint)
                m_FirstPaint = true;

            e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);

            base.OnPaint(e);
        }

        /// <summary>
        /// With no changed keys the whole surface is cleared. Otherwise only each changed key's
        /// Bounds is filled with BackColor, and the list is passed on to Layout.Draw. For example,
        /// a press on one key queues just that key and Invalidate(key.Bounds), so one rectangle is
        /// blanked and redrawn.
        /// </summary>
        private void DrawKeyboard(Graphics gr, Rectangle aRect, List<KeyDescriptor> changedKeys)
        {
            if (m_Keyboard != null)
            {
                if (changedKeys.Count == 0)
                {
                    gr.Clear(this.BackColor);
                }
                else
                {
                    Brush br = GetBrush(BackColor);
                    for (int i = 0, len = changedKeys.Count; i < len; i++)
                        gr.FillRectangle(br, changedKeys[i].Bounds);
                }

                if (m_activeLayout >= 0 && m_activeLayout < m_Keyboard.Count)
                {
                    Layout l = m_Keyboard[m_activeLayout];
                    if (l != null)
                        l.Draw(gr, aRect, changedKeys);
                }
            }
            else
            {
                gr.Clear(this.BackColor);
            }
        }
        #endregion

        #region Handle mouse events

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!m_FirstPaint)
                return;

            // Capturing the mouse makes sure the matching mouse up comes to this control even if
            // the pointer leaves it.
            Capture = true;
            KeyDescriptor key = null;

            if (m_activeLayout >= 0 && m_activeLayout < m_Keyboard.Count)
            {
                Layout l = m_Keyboard[m_activeLayout];
                if (l != null)
                    key = l.OnMouseDown(e);
            }

            // A miss or a disabled key changes nothing. Contains keeps a key from being queued
            // twice when several events arrive before a paint.
            if (key != null && key.Enabled)
            {
                if (!_changedKeys.Contains(key))
                    _changedKeys.Add(key);
                
                Keyboard_KeyDown(key);
                Invalidate(key.Bounds);
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// The layout reports which key was released. A keystroke is sent only if that key is still
        /// Pressed.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            KeyDescriptor key = null;

            if (m_activeLayout >= 0 && m_activeLayout < m_Keyboard.Count)
            {
                Layout l = m_Keyboard[m_activeLayout];
                if (l != null)
                    key = l.OnMouseUp(e);
            }

            if (key != null && key.Enabled)
            {
                if (!_changedKeys.Contains(key))
                    _changedKeys.Add(key);

                // The finally block clears Pressed even if a KeyboardKeyUp handler or sending
                // throws, so the key is not left drawn as held down.
                try
                {
                    if (key.Pressed)
                        Keyboard_KeyUp(key);
                }
                finally
                {
                    key.Pressed = false;
                }

                // If the control is no longer visible, for example because a handler hid it, the
                // list is emptied so the next paint is a full redraw.
                if (!Visible)
                    _changedKeys.Clear();

                Invalidate(key.Bounds);
            }

            base.OnMouseUp(e);
            Capture = false;
        }
        #endregion

        #region Send keyboard events
        /// <summary>
        /// On CE the whole array goes to SendMyKeys with true for key down. On the desktop each
        /// entry becomes one WM_CHAR to the focused window, so a Value of two entries sends two
        /// characters in order.
        /// </summary>
        private void SendKeyDownToParent(uint[] aLetter)
        {
            if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                SendMyKeys.SendCharUint(aLetter, true);
            }
            else
            {
                IntPtr hwnd = GetFocus();
                for (int i = 0; i < aLetter.Length; i++)
                {
                    SendMessage(hwnd, WM_CHAR, aLetter[i], 0);
                }
            }
        }

        /// <summary>
        /// KeyEventArgs.KeyValue is the key code without modifier bits. For example, Keys.A (65)
        /// without Shift sends WM_KEYDOWN 65, then is lowered to 'a' (97) for WM_CHAR; with the
        /// Shift flag it stays 'A'.
        /// </summary>
        private void SendKeyDownToParent(Keys aKeyCode)
        {
            IntPtr hwnd = GetFocus();
            KeyEventArgs e = new KeyEventArgs(aKeyCode);
            uint letter = (uint)e.KeyValue;
            char ch = (char)e.KeyValue;
            SendMessage(hwnd, WM_KEYDOWN, letter, 0);
            if ((ch >= 'A' && ch <= 'Z') && (aKeyCode & Keys.Shift) == 0)
                letter = ch.ToString().ToLower()[0];
            // KeyPressFilter compares the full code, modifier bits included, with the FnKeys
            // values. Keys.Delete (46) therefore gets no WM_CHAR, while a code combined with a
            // modifier matches only if that exact combined value is listed.
            if (KeyPressFilter((uint)aKeyCode))
            {
                SendMessage(hwnd, WM_CHAR, letter, 0);
            }
        }

        /// <summary>
        /// On CE the whole array goes to SendMyKeys with false for key up. On the desktop each
        /// character value is sent as the wParam of a WM_KEYUP.
        /// </summary>
        private void SendKeyUpToParent(uint[] aLetter)
        {
            if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                SendMyKeys.SendCharUint(aLetter, false);
            }
            else
            {
                IntPtr hwnd = GetFocus();
                for (int i = 0; i < aLetter.Length; i++)
                {
                    SendMessage(hwnd, WM_KEYUP, aLetter[i], 0);
                }
            }
        }

        /// <summary>
        /// Sends WM_KEYUP with the key code stripped of modifiers, matching the WM_KEYDOWN above.
        /// No character is sent on release.
        /// </summary>
        private void SendKeyUpToParent(Keys aKeyCode)
        {
            IntPtr hwnd = GetFocus();
            KeyEventArgs e = new KeyEventArgs(aKeyCode);
            uint letter = (uint)e.KeyValue;
            SendMessage(hwnd, WM_KEYUP, letter, 0);
        }

        /// <summary>
        /// A linear scan over every FnKeys value. It returns false when the code has no character
        /// to send.
        /// </summary>
        private bool KeyPressFilter(uint aLetter)
        {
            for (int i = 0; i < FunctionKeys.m_FunctionKeys.Length; i++)
            {
                if (FunctionKeys.m_FunctionKeys[i] == aLetter)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Sends message
        /// </summary>
        internal static int SendMessage(IntPtr hwnd, uint msg, uint wParam, uint lParam)
        {
            // The platform is checked on every call, and the call goes to the coredll or user32
            // import.
            if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
                return SendMessageCE(hwnd, msg, wParam, lParam);
            else
                return SendMessageWin(hwnd, msg, wParam, lParam);
        }

        /// <summary>
        /// Gets active window
        /// </summary>
        internal static IntPtr GetFocus()
        {
            // Chooses the CE or desktop GetFocus import in the same way as SendMessage.
            if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
                return GetFocusCE();
            else
                return GetFocusWin();
        }
        #endregion

        #region XML Persister
        public void LoadXml(String location, DesignTimeCallback dtc)
        {
            XmlTextReader r = null;

            // The callback is stored only for the duration of this load so the Read methods can
            // call it. The finally block clears it even if reading throws.
            _designTimeCallback = dtc;
            try
            {
                r = new XmlTextReader(location);
                // A null resolver means no external DTDs or entities are fetched.
                // WhitespaceHandling.None drops whitespace nodes, so the readers see only markup
                // and text.
                r.XmlResolver = null;
                r.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
                LoadXml(r);
            }
            finally
            {
                if (r != null)
                    r.Close();
                r = null;
                _designTimeCallback = null;
            }
        }
        
        /// <summary>
        /// Scans the whole stream and hands each node named CustomKeyboard to ReadCustomKeyboard.
        /// The finally block forces a full redraw and resumes layout even if reading throws.
        /// </summary>
        public void LoadXml(System.Xml.XmlReader reader)
        {
            try
            {
                this.SuspendLayout();

                while (reader.Read())
                {
                    switch (reader.Name)
                    {
                        case "CustomKeyboard":
                            ReadCustomKeyboard(reader);
                            break;
                    }
                }
            }
            finally
            {
                _changedKeys.Clear();
                this.ResumeLayout();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Same as the overload above, but without a design-time callback.
        /// </summary>
        public void LoadXml(String location)
        {
            XmlTextReader r = null;
            try
            {
                r = new XmlTextReader(location);
                r.XmlResolver = null;
                r.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
                LoadXml(r);
            }
            finally
            {
                if (r != null)
                    r.Close();
                r = null;
            }
        }

        /// <summary>
        /// Set only while ReadCustomKeyboard runs. ReadLayout, ReadImage and ReadKeyDescriptor use
        /// it, so they must be called from inside that method.
        /// </summary>
        CustKeybConversion m_Conversion;

        /// <summary>
        /// Every attribute of the element is applied as a property of this control. A failing
        /// attribute is skipped on its own, and MoveToElement returns the reader to the element so
        /// IsEmptyElement can be tested.
        /// </summary>
        void ReadCustomKeyboard(XmlReader reader)
        {
            m_Conversion = new CustKeybConversion(this.Site, _designTimeCallback);
            try
            {
                if (reader.HasAttributes)
                {
                    while (reader.MoveToNextAttribute())
                    {
                        try
                        {
                            m_Conversion.SetProperty(this, reader.Name, reader.Value);
                        }
                        catch
                        {
                        }
                    }
                    reader.MoveToElement();
                }
                if (_designTimeCallback != null)
                    _designTimeCallback(m_Keyboard, null);

                // Existing layouts are removed before children are read, even for an empty
                // element, so a load always replaces the old content.
                m_Keyboard.Clear();
                if (reader.IsEmptyElement)
                    return;
                while (reader.Read())
                {
                    try
                    {
                        // Text nodes have an empty name and are skipped. The first node named
                        // CustomKeyboard, usually the closing tag, ends the read, and Update is
                        // then skipped; LoadXml still invalidates. Property children use their
                        // Name and Value attributes, and any other element's text is assigned to
                        // the property named after the element.
                        switch (reader.Name)
                        {
                            case "":
                                break;

                            case "Layout":
                                m_Keyboard.Add(ReadLayout(reader));
                                break;

                            case "CustomKeyboard":
                                return;

                            case "Property":
                                m_Conversion.SetProperty(this, reader["Name"], reader["Value"]);
                                break;
                            default:
                                m_Conversion.SetProperty(this, reader.Name, reader.ReadString());
                                break;
                        }
                    }
                    catch
                    {
                    }
                }
                this.Update();
            }
            catch
            {
            }
            finally
            {
                m_Conversion = null;
            }
        }

        /// <summary>
        /// The Data attribute is turned into a Bitmap by CustKeybConversion.ImageFromString and
        /// assigned to the layout property named by the Name attribute. A failure leaves the layout
        /// without that image.
        /// </summary>
        void ReadImage(Layout aLayout, XmlReader reader)
        {
            try
            {
                if (reader.Name == "Image")
                {
                    Bitmap b = CustKeybConversion.ImageFromString(reader["Data"]);
                    m_Conversion.SetProperty(aLayout, reader["Name"], b);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The Name attribute is read before the callback runs and assigned after it. The loop ends
        /// at the next node named Layout, normally the closing tag, and reads only KeyDescriptor,
        /// Image and Property children.
        /// </summary>
        Layout ReadLayout(XmlReader reader)
        {
            Layout aStoreObject = null;

            try
            {
                string name = reader["Name"];

                aStoreObject = new Layout();
                if (_designTimeCallback != null)
                    _designTimeCallback(aStoreObject, null);

                aStoreObject.Name = name;

                if (reader.IsEmptyElement)
                    return aStoreObject;
                while (reader.Read())
                {
                    try
                    {
                        switch (reader.Name)
                        {
                            case "":
                                break;

                            case "Layout":
                                return aStoreObject;

                            case "KeyDescriptor":
                                aStoreObject.KeyDescriptors.Add(ReadKeyDescriptor(reader));
                                break;

                            case "Image":
                                ReadImage(aStoreObject, reader);
                                break;

                            case "Property":
                                m_Conversion.SetProperty(aStoreObject, reader["Name"], reader["Value"]);
                                break;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
                // If the failure happened on a non-empty Layout start tag, the reader is moved
                // past the matching Layout node so the caller continues after it.
                try
                {
                    if (reader.Name == "Layout" && reader.IsStartElement() && !reader.IsEmptyElement)
                    {
                        while (reader.Read())
                        {
                            if (reader.Name == "Layout")
                                break;
                        }
                    }
                }
                catch
                {
                }
            }
            // A Layout is always returned, a blank one if creation failed, so the caller always
            // adds an entry to the keyboard.
            if (aStoreObject != null)
                return aStoreObject;
            else
                return new Layout();
        }

        /// <summary>
        /// Works like ReadLayout for one key, but reads only Property children. The callback gets
        /// the key once after creation and again at the closing tag, once its properties are set.
        /// </summary>
        KeyDescriptor ReadKeyDescriptor(XmlReader reader)
        {
            KeyDescriptor aStoreObject = null;

            try
            {
                string name = reader["Name"];

                aStoreObject = new KeyDescriptor();
                if (_designTimeCallback != null)
                    _designTimeCallback(aStoreObject, null);

                aStoreObject.Name = name;

                if (reader.IsEmptyElement)
                    return aStoreObject;
                while (reader.Read())
                {
                    try
                    {
                        switch (reader.Name)
                        {
                            case "":
                                break;

                            case "KeyDescriptor":
                                if (_designTimeCallback != null)
                                    _designTimeCallback(aStoreObject, null);
                                return aStoreObject;

                            case "Property":
                                m_Conversion.SetProperty(aStoreObject, reader["Name"], reader["Value"]);
                                break;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
                try
                {
                    if (reader.Name == "KeyDescriptor" && reader.IsStartElement() && !reader.IsEmptyElement)
                    {
                        while (reader.Read())
                        {
                            if (reader.Name == "KeyDescriptor")
                                break;
                        }
                    }
                }
                catch
                {
                }
            }
            // A KeyDescriptor is always returned, so the layout always receives an entry.
            if (aStoreObject != null)
                return aStoreObject;
            else
                return new KeyDescriptor();
        }
        #endregion

        #region ScaleControl
        /// <summary>
        /// WinForms passes the auto-scale factor here, for example 2x2 when the control is designed
        /// at 96 DPI and shown at 192 DPI. With auto-correction on it is stored in the static
        /// KeyDescriptor.m_ScaleFactor, which every instance shares.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            if (m_AutoCorrectForVgaDevice)
                KeyDescriptor.m_ScaleFactor = factor;

            base.ScaleControl(factor, specified);
        }
        #endregion 

        #region SendKeyboardEvents
        /// <summary>
        /// Turns active shift
        /// </summary>
        public static void ShiftTurnOn()
        {
            SendMyKeys.ShiftTurnOn();
        }

        /// <summary>
        /// Turns off acvtive shift
        /// </summary>
        public static void ShiftTurnOff()
        {
            SendMyKeys.ShiftTurnOff();
        }

        /// <summary>
        /// Sends backspace key
        /// </summary>
        public static void SendBackspace()
        {
            // {BS} is the SendKeys token for Backspace.
            SendKeys("{BS}");
        }

        /// <summary>
        /// Sends keys
        /// </summary>
        public static void SendKeys(string aText)
        {
            if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
            {
                SendMyKeys.Send(aText);
            }
            else
            {
                // On the desktop the framework's System.Windows.Forms.SendKeys.Send(string) is
                // found by reflection, because inside this class the name SendKeys means this
                // method. If the type or method is not found, nothing is sent.
                Type t = typeof(Control).Assembly.GetType("System.Windows.Forms.SendKeys");
                if (t != null)
                {
                    MethodInfo sendMeth = t.GetMethod("Send", BindingFlags.Static | BindingFlags.Public, null, new Type[] { typeof(string) }, null);
                    if (sendMeth != null)
                        sendMeth.Invoke(null, new object[] { aText });
                }
            }
        }

        /// <summary>
        /// Sends Control C
        /// </summary>
        public static void SendControlC()
        {
            SendMyKeys.SendControlC();
        }

        /// <summary>
        /// Sends Control V
        /// </summary>
        public static void SendControlV()
        {
            SendMyKeys.SendControlV();
        }

        /// <summary>
        /// Sends Control X
        /// </summary>
        public static void SendControlX()
        {
            SendMyKeys.SendControlX();
        }
        #endregion
    }

    /// <summary>
    /// Collection of KeyDescriptor items
    /// </summary>
    public class KeyDescriptorCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Raised when any contained key asks to be redrawn, with this collection as the sender.
        /// </summary>
        internal event RefreshKeyRequiredEventHandler RefreshKeyRequired;
        /// <summary>
        /// Given only to keys added after it is set. Keys already in the collection keep their
        /// previous parent.
        /// </summary>
        internal IParentControl m_Parent;

        protected virtual void OnRefreshKeyRequired(KeyDescriptorEventArgs anArgs)
        {
            if (null != RefreshKeyRequired)
            {
                this.RefreshKeyRequired.Invoke(this, anArgs);
            }
        }

        public KeyDescriptorCollection()
        {
        }

        /// <summary>
        /// Add hooks the key's refresh event and sets its parent. The indexer setter below stores
        /// an item without either step.
        /// </summary>
        public void Add(KeyDescriptor anItem)
        {
            anItem.RefreshKeyRequired += new RefreshKeyRequiredEventHandler(KeyDescriptor_RefreshKeyRequired);

            if (m_Parent != null)
                anItem.m_Parent = m_Parent;

            List.Add(anItem);
        }

        private void KeyDescriptor_RefreshKeyRequired(object sender, KeyDescriptorEventArgs e)
        {
            OnRefreshKeyRequired(e);
        }

        public void Remove(int anIndex)
        {
            // Indexes outside 0..Count-1 throw before anything changes. The key is unhooked and
            // its parent cleared before it leaves the list; CollectionBase.RemoveAt and Clear do
            // neither.
            if (anIndex > Count - 1 || anIndex < 0)
                throw new IndexOutOfRangeException();

            if (List[anIndex] != null)
                if (List[anIndex] is KeyDescriptor)
                {
                    KeyDescriptor temp = List[anIndex] as KeyDescriptor;
                    if (temp != null)
                    {
                        temp.RefreshKeyRequired -= new RefreshKeyRequiredEventHandler(KeyDescriptor_RefreshKeyRequired);
                        temp.m_Parent = null;
                    }
                }

            List.RemoveAt(anIndex);
        }

        public KeyDescriptor this[int index]
        {
            get { return (KeyDescriptor)List[index]; }
            set { List[index] = value; }
        }

        public int IndexOf(KeyDescriptor value)
        {
            return List.IndexOf(value);
        }
    }

    #region FunctionKeys Class
    /// <summary>
    /// A class to list function keys which have no char value
    /// </summary>
    internal class FunctionKeys
    {
        /// <summary>
        /// The static constructor replaces this one-entry initial array before the class is first
        /// used.
        /// </summary>
        internal static uint[] m_FunctionKeys = { (uint)FnKeys.Delete };

        static FunctionKeys()
        {
            // An enum's members are public static fields, so this collects every FnKeys value,
            // including None, KeyCode and the Shift, Control and Alt modifiers. Values that share
            // a number, such as Capital and CapsLock, appear twice, which does not affect the
            // search.
            Type t = typeof(FnKeys);
            System.Reflection.FieldInfo[] flds = t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            m_FunctionKeys = new uint[flds.Length];
            for (int i = 0; i < flds.Length; i++)
            {
                int n;
                n = Convert.ToInt32(flds[i].GetValue(null));
                m_FunctionKeys[i] = (uint)n;
            }
        }

        /// <summary>
        /// Names and values match the same-named System.Windows.Forms.Keys members, so a Keys value
        /// cast to uint can be compared with these directly.
        /// </summary>
        [FlagsAttribute]
        public enum FnKeys
        {
            /// <summary>
            /// No key pressed.
            /// </summary>
            None = 0,

            /// <summary>
            /// The left mouse button.
            /// </summary>
            LButton = 1,

            /// <summary>
            /// The right mouse button.
            /// </summary>
            RButton = 2,

            /// <summary>
            /// The CANCEL key.
            /// </summary>
            Cancel = 3,

            /// <summary>
            /// The middle mouse button (three-button mouse).
            /// </summary>
            MButton = 4,

            /// <summary>
            /// The first x mouse button (five-button mouse).
            /// </summary>
            XButton1 = 5,

            /// <summary>
            /// The second x mouse button (five-button mouse).
            /// </summary>
            XButton2 = 6,

            /// <summary>
            /// The LINEFEED key.
            /// </summary>
            LineFeed = 10,

            /// <summary>
            /// The CLEAR key.
            /// </summary>
            Clear = 12,

            /// <summary>
            /// The SHIFT key.
            /// </summary>
            ShiftKey = 16,

            /// <summary>
            /// The CTRL key.
            /// </summary>
            ControlKey = 17,

            /// <summary>
            /// The ALT key.
            /// </summary>
            Menu = 18,

            /// <summary>
            /// The PAUSE key.
            /// </summary>
            Pause = 19,

            /// <summary>
            /// The CAPS LOCK key.
            /// </summary>
            Capital = 20,

            /// <summary>
            /// The CAPSLOCK key.
            /// </summary>
            CapsLock = 0x14,

            /// <summary>
            /// The ESC key.
            /// </summary>
            Escape = 27,

            /// <summary>
            /// The PAGE UP key.
            /// </summary>
            Prior = 33,

            /// <summary>
            /// The PAGE UP key.
            /// </summary>
            PageUp = 0x21,

            /// <summary>
            /// The PAGE DOWN key.
            /// </summary>
            PageDown = 34,

            /// <summary>
            /// The PAGE DOWN key.
            /// </summary>
            Next = 0x22,

            /// <summary>
            /// The END key.
            /// </summary>
            End = 35,

            /// <summary>
            /// The HOME key.
            /// </summary>
            Home = 36,

            /// <summary>
            /// The LEFT ARROW key.
            /// </summary>
            Left = 37,

            /// <summary>
            /// The UP ARROW key.
            /// </summary>
            Up = 38,

            /// <summary>
            /// The RIGHT ARROW key.
            /// </summary>
            Right = 39,

            /// <summary>
            /// The DOWN ARROW key.
            /// </summary>
            Down = 40,

            /// <summary>
            /// The SELECT key.
            /// </summary>
            Select = 41,

            /// <summary>
            /// The PRINT key.
            /// </summary>
            Print = 42,

            /// <summary>
            /// The EXECUTE key.
            /// </summary>
            Execute = 43,

            /// <summary>
            /// The PRINT SCREEN key.
            /// </summary>
            Snapshot = 44,

            /// <summary>
            /// The PRINT SCREEN key.
            /// </summary>
            PrintScreen = 0x2c,

            /// <summary>
            /// The INS key.
            /// </summary>
            Insert = 45,

            /// <summary>
            /// The DEL key.
            /// </summary>
            Delete = 46,

            /// <summary>
            /// The HELP key.
            /// </summary>
            Help = 47,

            /// <summary>
            /// The left Windows logo key (Microsoft Natural Keyboard).
            /// </summary>
            LWin = 91,

            /// <summary>
            /// The right Windows logo key (Microsoft Natural Keyboard).
            /// </summary>
            RWin = 92,

            /// <summary>
            /// The application key (Microsoft Natural Keyboard).
            /// </summary>
            Apps = 93,

            /// <summary>
            /// The SEPARATOR key.
            /// </summary>
            Separator = 108,

            /// <summary>
            /// The DECIMAL key.
            /// </summary>
            Decimal = 110,

            /// <summary>
            /// The F1 key.
            /// </summary>
            F1 = 112,

            /// <summary>
            /// The F2 key.
            /// </summary>
            F2 = 113,

            /// <summary>
            /// The F3 key.
            /// </summary>
            F3 = 114,

            /// <summary>
            /// The F4 key.
            /// </summary>
            F4 = 115,

            /// <summary>
            /// The F5 key.
            /// </summary>
            F5 = 116,

            /// <summary>
            /// The F6 key.
            /// </summary>
            F6 = 117,

            /// <summary>
            /// The F7 key.
            /// </summary>
            F7 = 118,

            /// <summary>
            /// The F8 key.
            /// </summary>
            F8 = 119,

            /// <summary>
            /// The F9 key.
            /// </summary>
            F9 = 120,

            /// <summary>
            /// The F10 key.
            /// </summary>
            F10 = 121,

            /// <summary>
            /// The F11 key.
            /// </summary>
            F11 = 122,

            /// <summary>
            /// The F12 key.
            /// </summary>
            F12 = 123,

            /// <summary>
            /// The F13 key.
            /// </summary>
            F13 = 124,

            /// <summary>
            /// The F14 key.
            /// </summary>
            F14 = 125,

            /// <summary>
            /// The F15 key.
            /// </summary>
            F15 = 126,

            /// <summary>
            /// The F16 key.
            /// </summary>
            F16 = 127,

            /// <summary>
            /// The F17 key.
            /// </summary>
            F17 = 0x80,

            /// <summary>
            /// The F18 key.
            /// </summary>
            F18 = 129,

            /// <summary>
            /// The F19 key.
            /// </summary>
            F19 = 130,

            /// <summary>
            /// The F20 key.
            /// </summary>
            F20 = 0x83,

            /// <summary>
            /// The F21 key.
            /// </summary>
            F21 = 0x84,

            /// <summary>
            /// The F22 key.
            /// </summary>
            F22 = 0x85,

            /// <summary>
            /// The F23 key.
            /// </summary>
            F23 = 0x86,

            /// <summary>
            /// The F24 key.
            /// </summary>
            F24 = 0x87,

            /// <summary>
            /// The NUM LOCK key.
            /// </summary>
            NumLock = 144,

            /// <summary>
            /// The SCROLL LOCK key.
            /// </summary>
            Scroll = 145,

            /// <summary>
            /// The left SHIFT key.
            /// </summary>
            LShiftKey = 160,

            /// <summary>
            /// The right SHIFT key.
            /// </summary>
            RShiftKey = 161,

            /// <summary>
            /// The left CTRL key.
            /// </summary>
            LControlKey = 162,

            /// <summary>
            /// The right CTRL key.
            /// </summary>
            RControlKey = 163,

            /// <summary>
            /// The left ALT key.
            /// </summary>
            LMenu = 164,

            /// <summary>
            /// The right ALT key.
            /// </summary>
            RMenu = 165,

            /// <summary>
            /// The PROCESS KEY key.
            /// </summary>
            ProcessKey = 229,

            /// <summary>
            /// The ATTN key.
            /// </summary>
            Attn = 246,

            /// <summary>
            /// The CRSEL key.
            /// </summary>
            Crsel = 247,

            /// <summary>
            /// The EXSEL key.
            /// </summary>
            Exsel = 248,

            /// <summary>
            /// The ERASE EOF key.
            /// </summary>
            EraseEof = 249,

            /// <summary>
            /// The PLAY key.
            /// </summary>
            Play = 250,

            /// <summary>
            /// The ZOOM key.
            /// </summary>
            Zoom = 251,

            /// <summary>
            /// A constant reserved for future use.
            /// </summary>
            NoName = 252,

            /// <summary>
            /// The PA1 key.
            /// </summary>
            Pa1 = 253,

            /// <summary>
            /// The CLEAR key.
            /// </summary>
            OemClear = 254,

            /// <summary>
            /// The bitmask to extract a key code from a key value.
            /// </summary>
            KeyCode = 65535,

            /// <summary>
            /// The SHIFT modifier key.
            /// </summary>
            Shift = 65536,

            /// <summary>
            /// The CTRL modifier key.
            /// </summary>
            Control = 131072,

            /// <summary>
            /// The ALT modifier key.
            /// </summary>
            Alt = 0x40000,
        }
    }
    #endregion
}
