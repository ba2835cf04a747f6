/*
 * Wraps a native rich edit window inside a managed Control. When the control gets a parent,
 * ForceHandleCreate builds the native child window through RichInkCtrl, replays the text, font,
 * colours, zoom and options cached in fields while no window existed, and subclasses both the
 * child window (NativeWndProc) and the host window (ManagedWndProc). Properties send NativeMethods
 * messages when IsHandleCreated is true and otherwise fall back to their backing fields, so
 * settings made before creation survive. Text moves through StreamIn and StreamOut, which park a
 * Stream in editStream for one EM_STREAMIN or EM_STREAMOUT message while EditStreamProc copies
 * bytes in chunks. Changes that need new creation styles go through RecreateHandle, which saves
 * the edited content and selection and rebuilds the child window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Renvaren.Controls.RichTextBox
{
    public class RichTextBox : System.Windows.Forms.Control
    {
        #region General - Initialization
        /// <summary>
        /// A zoom of 1.0 means no scaling. ForceHandleCreate pushes a zoom to a new window only
        /// when the cached value differs from this, and the ZoomFactor getter returns it before any
        /// window exists.
        /// </summary>
        internal const float DefaultZoomFactor = 1.0f;

        /// <summary>
        /// Bit layout of the cookie EditStreamProc receives. The two bits under DirectionMask
        /// choose whether the callback fills the window's buffer from editStream (DirOutput, sent
        /// by StreamIn) or drains the buffer into editStream (DirInput, sent by StreamOut). The
        /// bits under KindMask carry exactly one of CookieText, CookieCrLf or CookieRtf.
        /// </summary>
        private enum ESPCookieVal
        {
            DirOutput = 0x1,
            DirInput = 0x2,
            DirectionMask = 0x3,
            KindMask = 0x70
        }

        /// <summary>
        /// Plain text cached while no window exists, replayed by ForceHandleCreate only when
        /// textRtf is null.
        /// </summary>
        private string textPlain;
        /// <summary>
        /// RTF cached while no window exists, also refreshed by RecreateHandle from edited content;
        /// ForceHandleCreate replays it in preference to textPlain.
        /// </summary>
        private string textRtf;

        // Store for win native callback delegate
        GCHandle _NativeProcHandle;
        // Store for messaging callback
        GCHandle _ManagedProcHandle;

        /// <summary>
        /// Wrapper around the native rich edit child window. It is null until ForceHandleCreate
        /// runs and is reset to null when the window is destroyed, so uses below sit behind
        /// IsHandleCreated or a null check.
        /// </summary>
        RichInkCtrl _Ctrl;
        /// <summary>
        /// Client size the child window was last given. WM_PAINT compares it with ClientSize to
        /// decide whether the child must be resized before drawing.
        /// </summary>
        System.Drawing.Size _CtrlSize;
        /// <summary>
        /// Set on a button-down in the child window and cleared on the matching up message, so
        /// Click fires only for a press that began in this control.
        /// </summary>
        internal bool m_fMousePressed;
        /// <summary>
        /// Holds the child window's handle and sends messages to it; a non-zero Handle here is what
        /// IsHandleCreated tests, not the host Control's handle.
        /// </summary>
        NativeMethods NativeMethods = NativeMethods.Create();

        /// <summary>
        /// OverrideWndProc pins the callback delegate when this is true and uses a normal GC handle
        /// otherwise.
        /// </summary>
        bool UnderCE
        {
            get { return Environment.OSVersion.Platform == PlatformID.WinCE; }
        }

        public RichTextBox()
            : base()
        {
            // Colours are written through base so that neither OnBackColorChanged nor
            // OnForeColorChanged runs before a window exists; the values are compared against
            // these defaults when the window is later created.
            base.BackColor = DefaultBackColor;
            base.ForeColor = DefaultForeColor;
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            // The host needs a Handle to parent the child window, so the native window is built as
            // soon as the control joins a parent.
            if(this.Parent != null)
                this.ForceHandleCreate();
        }

        /// <summary>
        /// Tears down in reverse order of ForceHandleCreate: it unhooks the child window procedure,
        /// then the host's, destroys the child window and closes any stream still parked in
        /// editStream. Every exception is swallowed so base.Dispose always runs.
        /// </summary>
        protected override void Dispose(System.Boolean disposing)
        {
            try
            {
                if (_NativeProcHandle.IsAllocated)
                {
                    // With the child window still alive, its original procedure is put back before
                    // the delegate handle is freed; with no child window, only the handle is
                    // freed.
                    if (NativeMethods.Handle != IntPtr.Zero)
                        RestoreWndProc(NativeMethods.Handle, ref _NativeProcHandle, ref _OrigNativeWndProcPtr);
                    else
                        _NativeProcHandle.Free();
                }
                if (_ManagedProcHandle.IsAllocated)
                {
                    // The host Handle is used only on an explicit Dispose; on the finalizer path
                    // the delegate handle is just freed.
                    if (disposing)
                        RestoreWndProc(this.Handle, ref _ManagedProcHandle, ref _OrigManagedWndProcPtr);
                    else
                        _ManagedProcHandle.Free();
                }

                if (NativeMethods.Handle != IntPtr.Zero)
                    NativeMethods.DestroyWindow();

                _Ctrl = null;

                if (disposing && editStream != null)
                {
                    editStream.Close();
                    editStream = null;
                }
            }
            catch
            {
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// In the designer a failed property set shows a message box and returns instead of
        /// throwing, so every caller returns right after calling this. At run time the exception is
        /// thrown.
        /// </summary>
        void RaiseException(Exception e)
        {
            if (this.Site != null && this.Site.DesignMode)
            {
                MessageBox.Show("An error occurred while setting the property:\r\n" + e.Message, typeof(RichTextBox).Name);
                return;
            }
            throw e;
        }
        #endregion

        #region 1 Text properties
        public override string Text
        {
            get
            {
                // Before a window exists, only cached plain text is returned, and cached RTF gives
                // an empty string.
                if (!IsHandleCreated)
                {
                    if (textRtf == null && textPlain != null)
                        return textPlain;
                    return string.Empty;
                }
                if (this.Site != null && this.Site.DesignMode)
                {
                    if (textPlain == null)
                        return string.Empty;
                    return textPlain;
                }
                // As long as no RTF was loaded and nothing was edited, the cached plain text still
                // equals the window content, so no stream round trip is needed.
                if (textRtf == null && !Modified)
                {
                    if (textPlain != null)
                        return textPlain;
                    return string.Empty;
                }

                int length = TextLength;
                if (length == 0)
                    return string.Empty;

                // Otherwise the window content is streamed out as Unicode text without carriage
                // returns, because StreamOut(flags) filters them.
                return StreamOut(ContentType.SF_UTEXT);
            }
            set
            {
                textPlain = value;
                // An empty or null value keeps any cached RTF, so ForceHandleCreate still replays
                // textRtf in that case.
                if (textPlain != null && textPlain != string.Empty)
                    textRtf = null;
                if (IsHandleCreated)
                {
                    StreamIn(textPlain ?? string.Empty, ContentType.SF_UTEXT);
                    // Assigning text replaces the content wholesale, so the modified flag is reset
                    // after StreamIn has set it on the window.
                    Modified = false;
                }
            }
        }
        public virtual int TextLength
        {
            get
            {
                // WM_GETTEXTLENGTH goes to the child window; the callers in this class check
                // IsHandleCreated before reading it.
                return (int)NativeMethods.SendMessage(EMMessage.WM_GETTEXTLENGTH, 0, 0);
            }
        }
        public string Rtf
        {
            get
            {
                if (IsHandleCreated && !(this.Site != null && this.Site.DesignMode))
                {
                    // The window is read back as RTF only when plain text was assigned last or the
                    // content was edited. Otherwise, and always in the designer or before
                    // creation, the cached RTF string is returned unchanged.
                    if ((textRtf == null && textPlain != null) || Modified)
                    {
                        return this.StreamOut(ContentType.SF_RTF);
                    }
                }
                if (textRtf == null)
                    return string.Empty;
                return textRtf;
            }
            set
            {
                textRtf = value;
                // Null is stored as an empty string, so the control counts as holding RTF from
                // then on and ForceHandleCreate replays an empty document.
                if (textRtf == null)
                    textRtf = string.Empty;
                if (IsHandleCreated)
                {
                    StreamIn(textRtf, ContentType.SF_RTF);
                    Modified = false;
                }
            }
        }
        #endregion

        #region 2 Control styles
        /// <summary>
        /// Cached window style. It starts as ES_MULTILINE so Multiline reads true before creation,
        /// and it is refreshed from the window whenever Style is read after creation.
        /// </summary>
        WindowStyles _Style = WindowStyles.ES_MULTILINE;
        /// <summary>
        /// Reads and writes the style through the window once it exists, and through _Style alone
        /// before that.
        /// </summary>
        private WindowStyles Style
        {
            get
            {
                if (IsHandleCreated)
                    _Style = GetStyle();
                return _Style;
            }
            set
            {
                _Style = value;
                if (IsHandleCreated)
                    SetStyle(_Style);
            }
        }
        /// <summary>
        /// Reads GWL_STYLE of the child window.
        /// </summary>
        private WindowStyles GetStyle()
        {
            return (WindowStyles)NativeMethods.GetWindowLong(GetWindowLongCommand.GWL_STYLE);
        }
        private void SetStyle(WindowStyles s)
        {
            // Writes GWL_STYLE of the child window; bits that only matter at creation also need
            // RecreateHandle.
            NativeMethods.SetWindowLong(NativeMethods.Handle, GetWindowLongCommand.GWL_STYLE, (uint)s);
        }
        private bool HasStyle(WindowStyles s)
        {
            // Any overlap counts, so testing a combined mask is true when just one of its bits is
            // set.
            return (this.Style & s) != 0;
        }
        /// <summary>
        /// Sets or clears the given bits on the current style and writes them back only if the
        /// result differs. The return value tells callers whether anything changed: turning
        /// ES_READONLY on twice returns true, then false.
        /// </summary>
        private bool AddStyle(WindowStyles style, bool toAdd)
        {
            WindowStyles s = this.Style;
            if (toAdd)
                s |= style;
            else
                s &= ~style;
            if (s != _Style)
            {
                this.Style = s;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds the creation styles from the current properties. A window always starts as a
        /// visible child, and the border style chooses WS_BORDER with or without WS_EX_STATICEDGE.
        /// </summary>
        private void CalcDesiredStyle(out WindowStyles style, out WindowStylesEx styleEx)
        {
            style = WindowStyles.WS_CHILD | WindowStyles.WS_VISIBLE;
            styleEx = WindowStylesEx.WS_EX_LEFT;
            switch (this.BorderStyle)
            {
                case System.Windows.Forms.BorderStyle.FixedSingle:
                    style |= WindowStyles.WS_BORDER;
                    break;
                case System.Windows.Forms.BorderStyle.Fixed3D:
                    style |= WindowStyles.WS_BORDER;
                    styleEx |= WindowStylesEx.WS_EX_STATICEDGE;
                    break;
            }
            // In design mode the window is always read-only and Enabled, TabStop and ReadOnly are
            // not consulted.
            if (this.Site != null && this.Site.DesignMode)
            {
                style |= WindowStyles.ES_READONLY;
            }
            else
            {
                if (!Enabled) 
                    style |= WindowStyles.WS_DISABLED;
                if (TabStop) 
                    style |= WindowStyles.WS_TABSTOP;
                if (ReadOnly)
                    style |= WindowStyles.ES_READONLY;
            }
            ScrollBars scrollbars = ScrollBars;
            if ((scrollbars & ScrollBars.Horizontal) != 0)
                style |= WindowStyles.WS_HSCROLL;
            if ((scrollbars & ScrollBars.Vertical) != 0)
                style |= WindowStyles.WS_VSCROLL;
            if (!HideSelection)
                style |= WindowStyles.ES_NOHIDESEL;
            // A multiline window without a vertical scroll bar still auto-scrolls vertically.
            if (Multiline)
            {
                style |= WindowStyles.ES_MULTILINE;
                if ((style & WindowStyles.WS_VSCROLL) == 0)
                    style |= WindowStyles.ES_AUTOVSCROLL;
            }
            // Word wrap strips horizontal scrolling even when ScrollBars asks for it; without word
            // wrap, auto horizontal scroll is added only if there is no horizontal bar. Example:
            // ScrollBars.Both with WordWrap true gives WS_VSCROLL but neither WS_HSCROLL nor
            // ES_AUTOHSCROLL.
            if (WordWrap)
                style &= ~(WindowStyles.ES_AUTOHSCROLL | WindowStyles.WS_HSCROLL);
            else
            {
                if ((style & WindowStyles.WS_HSCROLL) == 0)
                    style |= WindowStyles.ES_AUTOHSCROLL;
            }
        }
        #endregion

        #region 3 Control Handling
        /// <summary>
        /// Refers to the rich edit child window. It becomes true when ForceHandleCreate stores the
        /// child handle and false once WM_DESTROY clears it.
        /// </summary>
        internal bool IsHandleCreated
        {
            get
            {
                return NativeMethods.Handle != IntPtr.Zero;
            }
        }
        /// <summary>
        /// Original child window procedure saved by OverrideWndProc. NativeWndProc forwards to it
        /// through CallWindowProc, and RestoreWndProc puts it back.
        /// </summary>
        private nint _OrigNativeWndProcPtr = IntPtr.Zero;
        /// <summary>
        /// Original host window procedure, used the same way by ManagedWndProc.
        /// </summary>
        private nint _OrigManagedWndProcPtr = IntPtr.Zero;
        /// <summary>
        /// Runs once per window, guarded by _Ctrl. It creates the child over the host's client
        /// rectangle and stores its handle so IsHandleCreated turns true. It then replays cached
        /// state through the public setters, which now reach the window.
        /// </summary>
        internal void ForceHandleCreate()
        {
            if (_Ctrl == null)
            {
                if (Handle != IntPtr.Zero)
                {
                    IntPtr hostHandle = Handle;
                    WindowStyles style;
                    WindowStylesEx styleEx;
                    CalcDesiredStyle(out style, out styleEx);

                    _Ctrl = RichInkCtrl.Create(hostHandle, (uint)style, (uint)styleEx, ClientRectangle, NativeMethods);
                    _CtrlSize = this.ClientSize;
                    NativeMethods.Handle = _Ctrl.Handle;

                    // The font the fresh window starts with. The cached font is pushed only when
                    // it differs from both this and DefaultFont.
                    Font defFont = _Ctrl.GetFont(CharFormatRange.SCF_ALL);
                    if (textRtf != null) Rtf = textRtf;
                    else if (textPlain != null) Text = textPlain;
                    if (_Font != null && !_Font.Equals(defFont) && !_Font.Equals(DefaultFont))
                        Font = _Font;
                    // Assigning a colour to itself runs OnForeColorChanged, which now forwards the
                    // cached colour to the window; the same holds for BackColor below.
                    if (ForeColor.ToArgb() != DefaultForeColor.ToArgb())
                        ForeColor = ForeColor;
                    if (BackColor.ToArgb() != DefaultBackColor.ToArgb())
                        BackColor = BackColor;
                    if (_ZoomFactor != DefaultZoomFactor)
                        ZoomFactor = _ZoomFactor;
                    // Only a true value is replayed to the new window.
                    if (AutoWordSelection)
                        AutoWordSelection = true;
                    if (_DetectUrls)
                        DetectUrls = true;

                    // Subclassing happens after the replay, so the setters above do not pass
                    // through NativeWndProc. The host procedure is hooked only once, because the
                    // host window survives RecreateHandle while the child is rebuilt.
                    OverrideWndProc(NativeMethods.Handle, new WndProcDelegate(NativeWndProc), ref _NativeProcHandle, ref _OrigNativeWndProcPtr);
                    if (!_ManagedProcHandle.IsAllocated)
                        OverrideWndProc(Handle, new WndProcDelegate(ManagedWndProc), ref _ManagedProcHandle, ref _OrigManagedWndProcPtr);
                }
            }
        }
        /// <summary>
        /// Saves the selection and, if the content was edited, an RTF copy into textRtf, clearing
        /// textPlain so the copy wins. It then unhooks and destroys the child and rebuilds it with
        /// ForceHandleCreate, which recomputes styles and replays the content. A failure while
        /// saving is ignored and the older cache is replayed.
        /// </summary>
        void RecreateHandle()
        {
            int start = 0, end = 0;
            if (NativeMethods.Handle != IntPtr.Zero)
            {
                NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref start, ref end);
                if (Modified == true)
                {
                    try
                    {
                        using (MemoryStream stream = new MemoryStream())
                        {
                            this.StreamOut(stream, ContentType.SF_RTF, true);
                            textPlain = null;
                            stream.Position = 0;
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                textRtf = reader.ReadToEnd();
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                RestoreWndProc(NativeMethods.Handle, ref _NativeProcHandle, ref _OrigNativeWndProcPtr);
                NativeMethods.DestroyWindow();
            }
            _Ctrl = null;
            ForceHandleCreate();
            // The selection is restored only when it did not start at 0: a saved range 5..9 is set
            // again and scrolled into view, while a range 0..9 is not.
            if (NativeMethods.Handle != IntPtr.Zero && start > 0)
            {
                NativeMethods.SendMessage(EMMessage.EM_SETSEL, start, end);
                NativeMethods.SendMessage(EMMessage.EM_SCROLLCARET, 0,0);

            }
        }
        /// <summary>
        /// Gets a native pointer for the delegate and holds the delegate in a GC handle (pinned
        /// under CE) so it stays reachable while the window calls it. It then swaps GWL_WNDPROC and
        /// stores the previous procedure in oldWndProc for forwarding and restoring.
        /// </summary>
        void OverrideWndProc(nint hWnd, Delegate wndProc, ref System.Runtime.InteropServices.GCHandle gcHandle, ref nint oldWndProc)
        {
            IntPtr newWndProc = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(wndProc);
            gcHandle = GCHandle.Alloc(wndProc, UnderCE == true ? GCHandleType.Pinned : GCHandleType.Normal);
            oldWndProc = NativeMethods.SetWindowLong(hWnd, GetWindowLongCommand.GWL_WNDPROC, newWndProc);
        }
        /// <summary>
        /// Puts the saved procedure back before freeing the delegate handle, so the window never
        /// calls a released delegate.
        /// </summary>
        void RestoreWndProc(IntPtr hWnd, ref System.Runtime.InteropServices.GCHandle gcHandle, ref nint oldWndProc)
        {
            NativeMethods.SetWindowLong(hWnd, GetWindowLongCommand.GWL_WNDPROC, oldWndProc);
            if (gcHandle.IsAllocated)
                gcHandle.Free();
        }
        /// <summary>
        /// Host window procedure. The rich edit child reports to its parent, so its notifications
        /// arrive here as WM_NOTIFY and WM_COMMAND. After handling, every message except EN_LINK
        /// goes on to the host's original procedure.
        /// </summary>
        int ManagedWndProc(IntPtr hWnd, WM msg, int wParam, int lParam)
        {
            switch (msg)
            {
                case WM.WM_NOTIFY:
                    // The common header is read first to learn the code; lParam is then reread as
                    // the larger structure that goes with that code.
                    NMHDR nmHdr = (NMHDR)Marshal.PtrToStructure((IntPtr)lParam, typeof(NMHDR));
                    switch ((ENNotification)nmHdr.code)
                    {
                        case ENNotification.EN_SELCHANGE:
                            SELCHANGE selChange = SELCHANGE.FromLPARAM((IntPtr)lParam);
                            CheckSelectionChanged(selChange.cpMin, selChange.cpMax);
                            break;
                        case ENNotification.EN_LINK:
                            ENLINK enLink = ENLINK.FromLPARAM((IntPtr)lParam);
                            // The link's character range is turned into text by the control
                            // wrapper. An empty result raises no event, and in both cases the
                            // message ends here with 1 instead of reaching the original procedure.
                            CHARRANGE chRange = new CHARRANGE { cpMin = enLink.cpMin, cpMax = enLink.cpMax };
                            string url = _Ctrl.CharRangeToString(chRange);
                            if (!string.IsNullOrEmpty(url))
                            {
                                this.OnLinkClicked(new LinkClickedEventArgs(url));
                            }
                            return 1;
                        case ENNotification.EN_DROPFILES:
                            break;
                        case ENNotification.EN_PROTECTED:
                            OnProtected(EventArgs.Empty);
                            break;
                    }
                    break;
                case WM.WM_COMMAND:
                    // The notification code is the high word of wParam: wParam 0x00050001 gives
                    // notification 5 from control id 1.
                    ENNotification notif = (ENNotification)(wParam >> 16);
                    switch (notif)
                    {
                        case ENNotification.EN_CHANGE:
                            OnTextChanged(EventArgs.Empty);
                            break;
                    }
                    break;
            }
            return NativeMethods.CallWindowProc(_OrigManagedWndProcPtr, hWnd, msg, wParam, lParam);
        }

        /// <summary>
        /// Child window procedure that turns raw messages into managed events. Any exception is
        /// caught so it never crosses into native code; the message then falls back to
        /// DefWindowProc, and 0 is returned if that fails too.
        /// </summary>
        private int NativeWndProc(IntPtr hWnd, WM msg, int wParam, int lParam)
        {
            const uint SWP_NOMOVE = 0x0002, SWP_NOZORDER = 0x0004;
            int lr;
            try
            {
                // In design mode, mouse messages go to the host window instead of the child, and
                // WM_SETCURSOR is answered with 0 without reaching the child.
                if (this.Site != null && this.Site.DesignMode)
                {
                    // mouse messages
                    if ((uint)msg >= (uint)WM.WM_MOUSEFIRST && (uint)msg <= 0x209)
                    {
                        lr = (int)NativeMethods.SendMessage(Handle, (EMMessage)msg, wParam, lParam);
                        return lr;
                    }
                    else if (msg == WM.WM_SETCURSOR)
                    {
                        return 0;
                    }
                }
                switch (msg)
                {
                    default:
                        break;
                    case WM.WM_PAINT:
                        // If the host's client size differs from the size the child was last
                        // given, the child is resized before painting and the new size is
                        // recorded. The flags keep its position and z-order.
                        if (_CtrlSize != ClientSize)
                        {
                            NativeMethods.SetWindowPos(IntPtr.Zero, 0, 0, ClientSize.Width, ClientSize.Height, SWP_NOMOVE | SWP_NOZORDER);
                            _CtrlSize = ClientSize;
                        }
                        break;
                    #region Mouse messages
                    // lParam packs the point: x in the low word, y in the high word.
                    case WM.WM_MOUSEFIRST: // mouse move
                        {
                            System.Windows.Forms.MouseEventArgs e = new System.Windows.Forms.MouseEventArgs(Control.MouseButtons, 1, (short)lParam, lParam >> 16, 0);
                            OnMouseMove(e);
                            // When DisableSelection is false the message continues to the rich
                            // edit procedure. When it is true only DefWindowProc sees it, so the
                            // editor gets no drag and makes no selection.
                            if (DisableSelection == false)
                                break;
                        }
                        lr = NativeMethods.DefWindowProc(msg, wParam, lParam);
                        return lr;
                    case WM.WM_LBUTTONDOWN:
                    case WM.WM_RBUTTONDOWN:
                        m_fMousePressed = true;
                        {
                            System.Windows.Forms.MouseEventArgs e = new System.Windows.Forms.MouseEventArgs(msg == WM.WM_LBUTTONDOWN ?
                                System.Windows.Forms.MouseButtons.Left : System.Windows.Forms.MouseButtons.Right, 1, (short)lParam, lParam >> 16, 0);
                            OnMouseDown(e);
                            if (DisableSelection == false)
                                break;
                        }
                        // Because the rich edit procedure is skipped when selection is disabled,
                        // the child window is given focus by hand here.
                        NativeMethods.SetFocus();
                        lr = NativeMethods.DefWindowProc(msg, wParam, lParam);
                        return lr;
                    case WM.WM_LBUTTONUP:
                    case WM.WM_RBUTTONUP:
                    case WM.WM_LBUTTONDBLCLK:
                    case WM.WM_RBUTTONDBLCLK:
                        // Click fires on an up after a recorded press, DoubleClick on the
                        // double-click message, which Win32 sends in place of the second press
                        // (after the first up cleared the flag); both only when the point lies in
                        // the client rectangle. MouseUp fires for every up or double-click
                        // message, and the pressed flag is cleared in all cases.
                        if (ClientRectangle.Contains((short)lParam, lParam >> 16) && (m_fMousePressed || msg == WM.WM_LBUTTONDBLCLK || msg == WM.WM_RBUTTONDBLCLK))
                        {
                            if (msg == WM.WM_LBUTTONUP || msg == WM.WM_RBUTTONUP)
                                OnClick(EventArgs.Empty);
                            else
                                OnDoubleClick(EventArgs.Empty);
                        }
                        {
                            System.Windows.Forms.MouseEventArgs e = new System.Windows.Forms.MouseEventArgs((msg == WM.WM_LBUTTONUP || msg == WM.WM_LBUTTONDBLCLK) ?
                                System.Windows.Forms.MouseButtons.Left : System.Windows.Forms.MouseButtons.Right, 1, (short)lParam, lParam >> 16, 0);
                            OnMouseUp(e);
                        }
                        m_fMousePressed = false;
                        if (DisableSelection == false)
                            break;
                        lr = NativeMethods.DefWindowProc(msg, wParam, lParam);
                        return lr;
                    #endregion
                    #region Scroll messages
                    case WM.WM_VSCROLL:
                        // The original procedure scrolls first, so VScroll and HScroll handlers
                        // see the new position.
                        int retVal = NativeMethods.CallWindowProc(_OrigNativeWndProcPtr, hWnd, msg, wParam, lParam);
                        OnVScroll(EventArgs.Empty);
                        return retVal;
                    case WM.WM_HSCROLL:
                        retVal = NativeMethods.CallWindowProc(_OrigNativeWndProcPtr, hWnd, msg, wParam, lParam);
                        OnHScroll(EventArgs.Empty);
                        return retVal;
                    #endregion
                    #region Keyboard events
                    case WM.WM_KEYDOWN:
                        {
                            System.Windows.Forms.KeyEventArgs kea = new System.Windows.Forms.KeyEventArgs((System.Windows.Forms.Keys)wParam);
                            OnKeyDown(kea);
                            // A handler that sets Handled swallows the key: the message never
                            // reaches the editor and 4097 is returned.
                            if (kea.Handled == false)
                                break;
                        }
                        return 4097;
                    case WM.WM_KEYUP:
                        {
                            System.Windows.Forms.KeyEventArgs kea = new System.Windows.Forms.KeyEventArgs((System.Windows.Forms.Keys)wParam);
                            OnKeyUp(kea);
                            if (kea.Handled == false) 
                                break;
                        }
                        return 4097;
                    case WM.WM_KEYCHAR:
                        System.Windows.Forms.KeyPressEventArgs kp = new System.Windows.Forms.KeyPressEventArgs((char)wParam);
                        OnKeyPress(kp);
                        if (kp.Handled == true)
                            return 4097;
                        // Typed characters can change the text. When the wrapper reports that the
                        // window raises no change notifications itself, TextChanged is raised here
                        // after the character has been processed.
                        lr = NativeMethods.CallWindowProc(_OrigNativeWndProcPtr, hWnd, msg, wParam, lParam);
                        if (_Ctrl.SendsTextChanged == false)
                            OnTextChanged(EventArgs.Empty);
                        return lr;
                    case WM.WM_PASTE:
                    case WM.WM_CUT:
                    case WM.WM_CLEAR:
                    case WM.EM_REPLACESEL:
                    case WM.EM_UNDO:
                    case WM.EM_REDO:
                    case WM.EM_UNDOEVENT:
                    case WM.EM_REDOEVENT:
                        // Editing commands are handled like typed characters: the editor runs
                        // first, then TextChanged is raised if the window does not report changes
                        // itself.
                        lr = NativeMethods.CallWindowProc(_OrigNativeWndProcPtr, hWnd, msg, wParam, lParam);
                        if (_Ctrl.SendsTextChanged == false)
                            OnTextChanged(EventArgs.Empty);
                        return lr;
                    #endregion
                    #region Focus
                    case WM.WM_SETFOCUS:
                        // Base focus events are raised directly because OnGotFocus and OnLostFocus
                        // are overridden below and do not call base.
                        base.OnGotFocus(EventArgs.Empty);
                        break;
                    case WM.WM_KILLFOCUS:
                        base.OnLostFocus(EventArgs.Empty);
                        break;
                    #endregion
                    case WM.WM_SETTEXT:
                        lr = NativeMethods.CallWindowProc(_OrigNativeWndProcPtr, hWnd, msg, wParam, lParam);
                        if (_Ctrl.SendsTextChanged == false)
                            OnTextChanged(EventArgs.Empty);

                        return lr;
                    case WM.WM_DESTROY:
                        // The child is being destroyed, so the handle and wrapper are cleared
                        // before forwarding. From then on IsHandleCreated is false and the
                        // properties use their caches.
                        NativeMethods.Handle = IntPtr.Zero;
                        _Ctrl = null;
                        break;
                }

                lr = NativeMethods.CallWindowProc(_OrigNativeWndProcPtr, hWnd, msg, wParam, lParam);
                return lr;
            }
            catch (Exception)
            {
                try{
                    lr = NativeMethods.DefWindowProc(msg, wParam, lParam); return lr;
                }catch{}
            }
            return 0;
        }

        #endregion

        #region General file handling
        public void LoadFile(string path)
        {
            // Loading by path defaults to RTF.
            LoadFile(path, RichTextBoxStreamType.RichText);
        }
        /// <summary>
        /// Maps the stream type to stream-in flags; without SF_SELECTION the whole content is
        /// replaced. Loading ANSI plain text first sets Rtf to empty, which clears the cached RTF.
        /// An unknown type is reported through RaiseException and nothing is loaded.
        /// </summary>
        public void LoadFile(System.IO.Stream data, RichTextBoxStreamType fileType)
        {
            ContentType flags;
            switch (fileType)
            {
                case RichTextBoxStreamType.RichText:
                    flags = ContentType.SF_RTF;
                    break;
                case RichTextBoxStreamType.PlainText:
                    this.Rtf = string.Empty;
                    flags = ContentType.SF_TEXT;
                    break;
                case RichTextBoxStreamType.UnicodePlainText:
                    flags = ContentType.SF_UTEXT;
                    break;
                default:
                    RaiseException(new ArgumentException("InvalidFileType"));
                    return;
            }
            StreamIn(data, flags);
        }
        public void LoadFile(string path, RichTextBoxStreamType fileType)
        {
            // The file is opened read-only with read sharing and is closed even when loading
            // throws.
            System.IO.Stream reader = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            try
            {
                LoadFile(reader, fileType);
            }
            finally
            {
                reader.Close();
            }
        }
        public void SaveFile(string path)
        {
            // Saving by path defaults to RTF.
            SaveFile(path, RichTextBoxStreamType.RichText);
        }
        public void SaveFile(System.IO.Stream data, RichTextBoxStreamType fileType)
        {
            ContentType flags;
            switch (fileType)
            {
                case RichTextBoxStreamType.RichText:
    				flags = ContentType.SF_RTF;
                    break;
                case RichTextBoxStreamType.PlainText:
                    flags = ContentType.SF_TEXT;
                    break;
                case RichTextBoxStreamType.UnicodePlainText:
    				flags = ContentType.SF_UTEXT;
                    break;
                default:
                    RaiseException(new ArgumentException("Invalid file type.", "fileType"));
                    return;
            }
            // Saving always passes includeCrLfs true, so plain text goes through CookieCrLf and
            // keeps its carriage returns. The Text getter, by contrast, drops them.
            StreamOut(data, flags, true);
        }
        public void SaveFile(string path, RichTextBoxStreamType fileType)
        {
            // File.Create creates the file or truncates an existing one before writing.
            System.IO.Stream writer = System.IO.File.Create(path);
            try
            {
                SaveFile(writer, fileType);
            }
            finally
            {
                writer.Close();
            }
        }
        #endregion

        #region Stream i/o
        /// <summary>
        /// Prefix a stream must start with to be loaded as RTF; StreamIn compares the stream's
        /// first five bytes with it.
        /// </summary>
        private static readonly string SZ_RTF_TAG = "{\\rtf";

        // Cookie values passed to the edit stream callback
        private const int CookieAnsi = 0x04;
        /// <summary>
        /// Marks data for the stream callback as UTF-16; CookieAnsi marks single-byte data.
        /// </summary>
        private const int CookieUnicode = 0x08;
        /// <summary>
        /// Plain text; on save, EditStreamProc drops carriage returns for this kind.
        /// </summary>
        private const int CookieText = 0x10;
        /// <summary>
        /// Plain text copied verbatim, line breaks included.
        /// </summary>
        private const int CookieCrLf = 0x20;
        /// <summary>
        /// RTF, always copied verbatim.
        /// </summary>
        private const int CookieRtf = 0x40;

        /// <summary>
        /// The stream the running EM_STREAMIN or EM_STREAMOUT call reads or writes. It is set just
        /// before the message and cleared in finally, so EditStreamProc always works on the stream
        /// of the call in progress.
        /// </summary>
        private System.IO.Stream editStream;

        private void StreamIn(System.IO.Stream data, ContentType flags)
        {
            try
            {
                this.editStream = data;

                // RTF input is checked by reading the tag and rewinding to the original position,
                // which needs a seekable stream. A stream that does not begin with the tag is
                // reported as InvalidFileFormat and nothing is loaded.
                if ((flags & ContentType.SF_RTF) != 0)
                {
                    // Verify RTF tag
                    long oldPos = this.editStream.Position;

                    byte[] tag = new byte[SZ_RTF_TAG.Length];
                    this.editStream.Read(tag, 0, SZ_RTF_TAG.Length);
                    // Example: a stream starting "{\rtf1\ansi" yields "{\rtf" and passes, while
                    // one starting "Hello" fails.
                    string rtfTag = System.Text.Encoding.Default.GetString(tag, 0, tag.Length);
                    if (!SZ_RTF_TAG.Equals(rtfTag))
                    {
                        RaiseException(new ArgumentException("InvalidFileFormat"));
                        return;
                    }

                    this.editStream.Position = oldPos;
                }

                // Ask RichEdit ctrl to stream in the data
                int format = 0;
                // Stream-in cookies carry DirOutput, which EditStreamProc answers by reading from
                // editStream; the character-set and kind bits go with it. Unicode text gives 0x1 |
                // 0x08 | 0x10 = 0x19.
                if ((flags & ContentType.SF_UNICODE) != 0)
                    format = (int)ESPCookieVal.DirOutput | CookieUnicode;
                else
                    format = (int)ESPCookieVal.DirOutput | CookieAnsi;

                if ((flags & ContentType.SF_RTF) != 0)
                    format |= CookieRtf;
                else
                    format |= CookieText;

                int errorCode = NativeMethods.SendStreamMsg(EMMessage.EM_STREAMIN, new EditStreamCallback(EditStreamProc), flags, format);
                // Any non-zero result from the stream message becomes LoadTextError.
                if (errorCode != 0)
                {
                    RaiseException(new InvalidOperationException("LoadTextError"));
                    return;
                }
                // After a successful load the window's modify flag is set. The Text and Rtf
                // setters reset Modified right after calling StreamIn.
                this.NativeMethods.SendMessage(EMMessage.EM_SETMODIFY, -1, 0);
            }
            finally
            {
                this.editStream = null;
            }
        }
        internal void StreamIn(string str, ContentType flags)
        {
            // Empty input is handled without streaming: with SF_SELECTION the selection is deleted
            // through WM_CLEAR, and otherwise the whole text is set empty.
            if (str.Length == 0)
            {
                if ((flags & ContentType.SF_SELECTION) != 0)
                {
                    this.NativeMethods.SendMessage(EMMessage.WM_CLEAR, 0, 0);
                    return;
                }
                this.NativeMethods.SendMessage(EMMessage.WM_SETTEXT, 0, "");
                return;
            }
            byte[] data;
            // Text is cut at the first NUL character, so "ab\0cd" is loaded as "ab".
            int length = str.IndexOf('\0');
            if (length != -1)
                str = str.Substring(0, length);
            // The encoding must match SF_UNICODE, because the cookie built by StreamIn(stream,
            // flags) tells the window how to read these bytes.
            if ((flags & ContentType.SF_UNICODE) != 0)
                data = System.Text.Encoding.Unicode.GetBytes(str);
            else
                data = System.Text.Encoding.Default.GetBytes(str);

            this.editStream = new System.IO.MemoryStream(data.Length);
            editStream.Write(data, 0, data.Length);
            editStream.Position = 0;
            StreamIn(editStream, flags);
        }

        /// <summary>
        /// Streams into a MemoryStream without keeping carriage returns for plain text, then
        /// decodes with the encoding that matches SF_UNICODE. A plain text "a\r\nb" handed over by
        /// the window would come back as "a\nb".
        /// </summary>
        private string StreamOut(ContentType flags)
        {
            System.IO.Stream stream = new System.IO.MemoryStream();
            StreamOut(stream, flags, false);
            stream.Position = 0;
            int length = (int)stream.Length;
            string data = string.Empty;
            if (length > 0)
            {
                byte[] bytes = new byte[length];
                stream.Read(bytes, 0, length);
                if ((flags & ContentType.SF_UNICODE) != 0)
                    data = System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
                else
                    data = System.Text.Encoding.Default.GetString(bytes, 0, bytes.Length);
                // One trailing NUL, if present, is dropped so it does not appear in the returned
                // string.
                if (!string.IsNullOrEmpty(data) && data[data.Length-1] == '\0')
                    data = data.Substring(0, data.Length - 1);
            }
            return data;
        }

        private void StreamOut(System.IO.Stream data, ContentType flags, bool includeCrLfs)
        {
            // Build a DirInput cookie so EditStreamProc writes what the window hands over into
            // data. RTF is always copied verbatim; plain text is copied verbatim when includeCrLfs
            // is true and otherwise has carriage returns filtered out. Unicode text without CR/LFs
            // gives 0x2 | 0x08 | 0x10 = 0x1A.
            this.editStream = data;
            try
            {
                int format = 0;
                if ((flags & ContentType.SF_UNICODE) != 0)
                    format = (int)ESPCookieVal.DirInput | CookieUnicode;
                else
                    format = (int)ESPCookieVal.DirInput | CookieAnsi;

                if ((flags & ContentType.SF_RTF) != 0)
                    format |= CookieRtf;
                else
                {
                    if (includeCrLfs)
                        format |= CookieCrLf;
                    else
                        format |= CookieText;
                }
                // Any non-zero result from the stream message becomes SaveTextError; editStream is
                // cleared in every case.
                int errorCode = NativeMethods.SendStreamMsg(EMMessage.EM_STREAMOUT, new EditStreamCallback(EditStreamProc), flags, format);

                if (errorCode != 0)
                {
                    RaiseException(new InvalidOperationException("SaveTextError"));
                    return;
                }
            }
            finally
            {
                this.editStream = null;
            }
        }

        /// <summary>
        /// Called repeatedly by the window during one stream message, with a buffer of cb bytes. It
        /// returns 0 to continue and 1 on an IOException, and reports through transferred how many
        /// bytes it moved. The cookie's direction bits choose between filling buf from editStream
        /// and draining buf into editStream.
        /// </summary>
        private unsafe int EditStreamProc(IntPtr dwCookie, IntPtr buf, int cb, ref int transferred)
        {
            const int error = 1, noError = 0;
            int result = noError;

            byte[] bytes = new byte[cb];
            ESPCookieVal value = (ESPCookieVal)(int)dwCookie;
            transferred = 0;

            try
            {

                switch (value & ESPCookieVal.DirectionMask)
                {
                    case ESPCookieVal.DirOutput:
                        // With no stream, 0 bytes are reported, which ends the input.
                        if (editStream == null)
                            break;
                        // Read returns 0 at the end of the stream, which tells the window the
                        // input is finished. The bytes pass through a managed array because the
                        // stream API cannot write to buf directly.
                        transferred = editStream.Read(bytes, 0, cb);
                        System.Runtime.InteropServices.Marshal.Copy(bytes, 0, buf, transferred);
                        if (transferred < 0)
                            transferred = 0;
                        return result;

                    case ESPCookieVal.DirInput:	// Save operations
                        // Saving with no stream still consumes the data into a scratch
                        // MemoryStream so the window can finish.
                        if (editStream == null)
                            this.editStream = new System.IO.MemoryStream();

                        // The kind bits decide whether carriage returns are filtered or the buffer
                        // is copied as is.
                        switch (((int)value & (int)ESPCookieVal.KindMask))
                        {
                            case CookieText:
                                // Unicode text is walked as cb/2 UTF-16 units, copying every unit
                                // except '\r' to the front of bytes, and only outCount*2 bytes are
                                // written. Example: 'a','\r','\n','b' (8 bytes) writes
                                // 'a','\n','b' (6 bytes).
                                if (((int)value & CookieUnicode) != 0)
                                {
                                    int charCount = cb / 2;
                                    int outCount = 0;

                                    fixed (byte * ptr = bytes)
                                    {
                                        char * out_buf = (char *)ptr;
                                        char * in_buf = (char *)((long)buf);
                                        for (int i = 0; i < charCount; i++)
                                        {
                                            if (*in_buf == '\r') // ignore CRs
                                            {
                                                in_buf = (char *)((long)in_buf + 2);
                                            }
                                            else
                                            {
                                                *out_buf = *in_buf;
                                                out_buf = (char *)((long)out_buf + 2);
                                                in_buf = (char *)((long)in_buf + 2);
                                                outCount++;
                                            }
                                        }
                                    }
                                    this.editStream.Write(bytes, 0, outCount * 2);
                                }
                                else
                                {
                                    // Single-byte text is filtered the same way one byte at a
                                    // time: "a\r\nb" in 4 bytes writes "a\nb" in 3.
                                    int cchText = cb;
                                    int cch = 0;
                                    fixed (byte* ptr = bytes)
                                    {
                                        byte* pchText = ptr;
                                        byte* buf2 = (byte*)((long)buf);
                                        for (int i = 0; i < cchText; i++)
                                        {
                                            if (*buf2 == '\r') // ignore CRs
                                            {
                                                buf2 = (byte*)((long)buf2 + 1);
                                            }
                                            else
                                            {
                                                pchText[0] = buf2[0];
                                                pchText = (byte*)((long)pchText + 1);
                                                buf2 = (byte*)((long)buf2 + 1);
                                                cch++;
                                            }
                                        }
                                    }
                                    this.editStream.Write(bytes, 0, cch);
                                }
                                break;
                            case CookieCrLf:
                            case CookieRtf:
                                // Copy contents to client stream
                                System.Runtime.InteropServices.Marshal.Copy(buf, bytes, 0, cb);
                                this.editStream.Write(bytes, 0, cb);
                                break;
                        }
                        // The whole buffer is reported as consumed even when carriage returns were
                        // dropped, because the count refers to what the window handed over.
                        transferred = cb;
                        return result;
                }
                transferred = 0;
            }
            catch (IOException)
            {
                transferred = 0;
                result = error;
            }
            return result;
        }
        #endregion

        #region Hendlers
        protected override void OnTextChanged(System.EventArgs e)
        {
            // Modified is set before handlers run, so TextChanged handlers already see it true,
            // and ModifiedChanged is raised first when it applies.
            this.Modified = true;
            base.OnTextChanged(e);
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Updates WS_DISABLED on the cached or live style to follow Enabled.
            AddStyle(WindowStyles.WS_DISABLED, !Enabled);
        }
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(e);
            //Forcing SelectionChanged for controls that does not support EM_SETEVENTMASK 
            if (IsHandleCreated && !_Ctrl.SendsSelChanged)
            {
                int start = 0, end = 0;
                NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref start, ref end);
                CheckSelectionChanged(start, end);
            }
        }
        protected override void OnResize(System.EventArgs e)
        {
            const uint SWP_NOMOVE = 0x0002, SWP_NOZORDER = 0x0004;
            base.OnResize(e);
            // Only the child window is resized here; _CtrlSize is not updated, so the next
            // WM_PAINT compares against the older size and records the new one.
            if (ClientSize != _CtrlSize)
            {
                NativeMethods.SetWindowPos(IntPtr.Zero, 0, 0, ClientSize.Width, ClientSize.Height, SWP_NOMOVE | SWP_NOZORDER);
            }
        }
        protected override void OnGotFocus(EventArgs e)
        {
            // Focus given to the host moves to the child window. Base is not called, so GotFocus
            // is raised only from the child's WM_SETFOCUS in NativeWndProc.
            NativeMethods.SetFocus();
        }

        /// <summary>
        /// Left empty so that LostFocus is raised only from the child's WM_KILLFOCUS.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {

        }
        #endregion

        #region BackColor
        [System.Runtime.InteropServices.DispId(-501)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // Every assignment, even of the same colour, runs OnBackColorChanged;
                // ForceHandleCreate relies on this to push the cached colour to a new window.
                base.BackColor = value; OnBackColorChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Default window background, used by the constructor and by ForceHandleCreate to decide
        /// whether a colour must be replayed.
        /// </summary>
        private Color DefaultBackColor
        {
            get { return System.Drawing.SystemColors.Window; }
        }

        public event System.EventHandler BackColorChanged;
        /// <summary>
        /// Applies the colour to the whole window once it exists, then raises BackColorChanged;
        /// before creation only the event is raised.
        /// </summary>
        protected void OnBackColorChanged(EventArgs e)
        {
            if (this.IsHandleCreated)
                _Ctrl.SetBackColor(BackColor);

            if (BackColorChanged != null)
                BackColorChanged(this, e);
        }
        #endregion

        #region ForeColor
        [System.Runtime.InteropServices.DispId(-513)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // Every assignment runs OnForeColorChanged, which is how the colour reaches a new
                // window.
                base.ForeColor = value;
                OnForeColorChanged(EventArgs.Empty);
            }
        }
        /// <summary>
        /// Default text colour, compared against by ForceHandleCreate.
        /// </summary>
        private Color DefaultForeColor
        {
            get { return System.Drawing.SystemColors.ControlText; }
        }

        public event System.EventHandler ForeColorChanged;
        protected void OnForeColorChanged(EventArgs e)
        {
            // The text colour is applied to all characters (SCF_ALL), overwriting per-selection
            // colours.
            if (this.IsHandleCreated)
                _Ctrl.SetTextColor(ForeColor, CharFormatRange.SCF_ALL);

            if (ForeColorChanged != null)
                ForeColorChanged(this, e);
        }

        public Color SelectionColor // Color of selected text.
        {
            get
            {
                // Before creation the getter returns ForeColor and the setter does nothing.
                if (IsHandleCreated)
                    return _Ctrl.GetTextColor(CharFormatRange.SCF_SELECTION);
                return ForeColor;
            }
            set 
            {
                if (IsHandleCreated)
                    _Ctrl.SetTextColor(value, CharFormatRange.SCF_SELECTION);
            }
        }
        public Color SelectionBackColor
        {
            get
            {
                if (IsHandleCreated)
                {
                    // The wrapper returns Color.Empty when it has no background colour to report,
                    // and then the control's BackColor is used.
                    Color c = _Ctrl.GetSelBackColor(CharFormatRange.SCF_SELECTION);
                    if (c != Color.Empty)
                        return c;
                }
                return BackColor;
            }
            set
            {
                if (IsHandleCreated)
                    _Ctrl.SetSelBackColor(CharFormatRange.SCF_SELECTION, value);
            }
        }
        #endregion
        #region BorderStyle
        /// <summary>
        /// Border styles are set only when the window is created, in CalcDesiredStyle, so changing
        /// this after creation rebuilds the window.
        /// </summary>
        private System.Windows.Forms.BorderStyle _BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        [System.Runtime.InteropServices.DispId(-504)]
        public System.Windows.Forms.BorderStyle BorderStyle
        {
            get
            {
                return _BorderStyle; 
            }
            set
            {
                if (value != _BorderStyle)
                {
                    _BorderStyle = value;
                    if (IsHandleCreated)
                        RecreateHandle();
                }
            }
        }
        #endregion
        #region Font
        System.Drawing.Font _Font;
        /// <summary>
        /// Shared fallback font used when no font was set and the window reports none.
        /// </summary>
        static System.Drawing.Font DefaultFont = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Regular);
        public override Font Font
        {
            get
            {
                // The window's whole-document font is cached the first time it is read after
                // creation. Before creation, or when the wrapper returns null, DefaultFont is
                // cached instead. Once cached, later reads return the cached font without asking
                // the window.
                if (_Font == null)
                {
                    if (IsHandleCreated && (_Font = _Ctrl.GetFont(CharFormatRange.SCF_ALL)) != null)
                        return _Font;
                    _Font = DefaultFont;
                }
                return _Font;
            }
            set
            {
                // Null resets to DefaultFont; the font is applied to all text (SCF_ALL) when a
                // window exists.
                _Font = value;
                if (_Font == null)
                    _Font = DefaultFont;
                if (IsHandleCreated)
                    _Ctrl.SetFont(_Font, CharFormatRange.SCF_ALL);
            }
        }
        public System.Drawing.Font SelectionFont
        {
            get
            {
                // Before creation the getter returns _Font, which is still null if Font was never
                // read or set, and the setter does nothing.
                if (IsHandleCreated)
                    return _Ctrl.GetFont(CharFormatRange.SCF_SELECTION);
                return _Font;
            }
            set
            {
                if (IsHandleCreated)
                    _Ctrl.SetFont(value, CharFormatRange.SCF_SELECTION);
            }
        }
        #endregion

        #region Pharagraph formating
        public int SelectionIndent
        {
            get
            {
                // Reads 0 and ignores writes while no window exists.
                if (IsHandleCreated)
                    return _Ctrl.GetSelectionIndent();
                return 0;
            }
            set
            {
                if (IsHandleCreated)
                    _Ctrl.SetSelectionIndent(value);
            }
        }

        /// <summary>
        /// Indent passed along whenever bullet formatting is applied through SelectionBullet.
        /// </summary>
        int bulletIndent = 0;

        [System.ComponentModel.DefaultValue(false)]
        public bool SelectionBullet
        {
            get
            {
                // False before creation; the setter does nothing until a window exists.
                return IsHandleCreated && _Ctrl.GetSelectionBullet();
            }
            set
            {
                if (IsHandleCreated)
                    _Ctrl.SetSelectionBullet(value, this.bulletIndent);
            }
        }
        [System.ComponentModel.DefaultValue(0)]
        public int BulletIndent
        {
            get
            {
                return this.bulletIndent;
            }
            set
            {
                // A negative indent is rejected through RaiseException and the old value is kept.
                if (value < 0)
                {
                    RaiseException(new System.ArgumentOutOfRangeException("BulletIndent", "Invalid argument - positive value expected"));
                    return;
                }
                this.bulletIndent = value;
                // When the selection is already bulleted, bullet formatting is reapplied so the
                // new indent takes effect.
                if (IsHandleCreated && SelectionBullet)
                    SelectionBullet = true; //force bullet redraw
            }
        }
        public System.Windows.Forms.HorizontalAlignment SelectionAlignment
        {
            get
            {
                // Reads Left and ignores writes while no window exists.
                if (IsHandleCreated)
                    return _Ctrl.GetSelectionAlignment();
                return System.Windows.Forms.HorizontalAlignment.Left;
            }
            set
            {
                if (IsHandleCreated)
                    _Ctrl.SetSelectionAlignment(value);
            }
        }
        #endregion
        #region Selection
        public int SelectionStart
        {
            get
            {
                // Returns 0 before creation.
                int start = 0, end = 0;
                if (IsHandleCreated)
                    NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref start, ref end);
                return start;
            }
            set
            {
                if (IsHandleCreated)
                {
                    // The setter keeps the current length: moving the start from 2 to 7 with
                    // length 3 selects 7..10. When the window sends no selection notifications,
                    // SelectionChanged is checked by hand.
                    NativeMethods.SendMessage(EMMessage.EM_SETSEL, value, this.SelectionLength + value);
                    if (!_Ctrl.SendsSelChanged)
                        CheckSelectionChanged(value, SelectionLength + value);
                }
            }
        }

        public virtual int SelectionLength
        {
            get
            {
                int start = 0, end = 0;
                if (IsHandleCreated)
                    NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref start, ref end);
                // The length is end minus start as reported by EM_GETSEL, and 0 before creation.
                return (end - start);
            }
            set
            {
                // A negative length throws directly, not through RaiseException. The setter keeps
                // the start and moves the end: start 4 with length 6 selects 4..10.
                if (value < 0)
                    throw new ArgumentOutOfRangeException();
                if (IsHandleCreated)
                {
                    int start = this.SelectionStart;
                    NativeMethods.SendMessage(EMMessage.EM_SETSEL, start, start + value);
                    if (!_Ctrl.SendsSelChanged)
                        CheckSelectionChanged(start, start + value);
                }
            }
        }
        public virtual string SelectedText
        {
            get
            {
                if (!IsHandleCreated)
                    return string.Empty;
                // The wrapper's answer is preferred. If it returns null, the range is cut out of
                // Text with its end clamped to the text length: a selection 3..20 on a
                // 10-character text yields characters 3 to 9.
                string text = _Ctrl.GetSelectedText();
                if (text != null)
                    return text;

                int start = 0, end = 0;
                NativeMethods.SendMessage(EMMessage.EM_GETSEL, ref start, ref end); 
                string str = this.Text;
                int len = str.Length;
                if (end > len) end = len;
                return str.Substring(start, end - start);
            }
            set
            {
                if (IsHandleCreated)
                    NativeMethods.SendMessage(EMMessage.EM_REPLACESEL, 1, value); 
            }
        }
        public string SelectedRtf
        {
            get
            {
                // SF_SELECTION limits the stream to the selected range.
                if (IsHandleCreated)
                    return this.StreamOut(ContentType.SF_SELECTION | ContentType.SF_RTF);
                return string.Empty;
            }
            set
            {
                if (IsHandleCreated)
                {
                    // Null or empty input deletes the selection through the empty-input path of
                    // StreamIn.
                    if (value == null)
                        value = "";
                    this.StreamIn(value, ContentType.SF_SELECTION | ContentType.SF_RTF);
                }
            }
        }
        public void AppendText(string text)
        {
            if (IsHandleCreated)
            {
                int end = TextLength;
                // The caret is moved to the end only when the last selection this control tracked
                // is not already an empty range there. The text is then inserted with wParam 0, so
                // the append is not offered for undo.
                if (_LastSelStart != end || _LastSelEnd != end)
                    NativeMethods.SendMessage(EMMessage.EM_SETSEL, end, end);
                NativeMethods.SendMessage(EMMessage.EM_REPLACESEL, 0, text);
            }
        }
        public void AppendRtf(string rtf)
        {
            if (IsHandleCreated)
            {
                int end = TextLength;
                if (_LastSelStart != end || _LastSelEnd != end)
                    NativeMethods.SendMessage(EMMessage.EM_SETSEL, end, end);
                // With SF_SELECTION, the RTF replaces the empty selection at the end, which
                // appends it.
                StreamIn(rtf, ContentType.SF_SELECTION | ContentType.SF_RTF);
            }
        }
        public void AppendLink(string text, string target)
        {
            if (IsHandleCreated)
            {
                string link;
                link = @"{\rtf1\ansi\ansicpg1252{\field{\*\fldinst{HYPERLINK """ + target + @"""}}{\fldrslt{\cf1\ul " + text + @"}}}}";
                AppendRtf(link);
            }
        }

        #endregion

        #region Other props
        #region HideSelection
        public bool HideSelection
        {
            // HideSelection is the inverse of ES_NOHIDESEL.
            get { return !HasStyle(WindowStyles.ES_NOHIDESEL); }
            set
            {
                // The control option is sent and HideSelectionChanged raised only when the style
                // bit actually changed.
                if (AddStyle(WindowStyles.ES_NOHIDESEL, !value))
                {
                    if (IsHandleCreated)
                        _Ctrl.SetControlOption(EditControlOptions.ECO_NOHIDESEL, !value); 
                        
                    OnHideSelectionChanged(EventArgs.Empty);
                }
            }
        }
        public event System.EventHandler HideSelectionChanged;
        protected virtual void OnHideSelectionChanged(EventArgs e)
        {
            if (HideSelectionChanged != null)
                HideSelectionChanged(this, e);
        }
        #endregion
        #region Modified
        /// <summary>
        /// Managed modified flag. The getter never asks the window; OnTextChanged sets it and the
        /// Text and Rtf setters clear it.
        /// </summary>
        bool _Modified = false;
        public bool Modified
        {
            get
            {
                return _Modified;
            }
            set
            {
                bool changed = _Modified != value;
                _Modified = value;

                // Nothing is sent and no event is raised before a window exists. With no
                // ModifiedChanged subscriber every set reaches the window; with a subscriber, the
                // window is told and the event raised only when the value actually changes.
                if (IsHandleCreated)
                {
                    if (ModifiedChanged == null)
                        NativeMethods.SendMessage(EMMessage.EM_SETMODIFY, value ? 1: 0, 0);
                    else if (changed)
                    {
                        NativeMethods.SendMessage(EMMessage.EM_SETMODIFY, value ? 1 : 0, 0);
                        ModifiedChanged(this, EventArgs.Empty);
                    }
                }
            }
        }
        public event System.EventHandler ModifiedChanged;
        #endregion
        #region Multiline
        public virtual bool Multiline
        {
            get { return HasStyle(WindowStyles.ES_MULTILINE); }
            set
            {
                // ES_MULTILINE only takes effect at creation, so a change after creation rebuilds
                // the window before MultilineChanged is raised.
                if (this.AddStyle(WindowStyles.ES_MULTILINE, value))
                {
                    if (IsHandleCreated)
                    {
                        RecreateHandle();
                    }
                    OnMultilineChanged(EventArgs.Empty);
                }
            }
        }
        public event System.EventHandler MultilineChanged;
        protected virtual void OnMultilineChanged(EventArgs e)
        {
            if (MultilineChanged != null)
                MultilineChanged(this, e);
        }
        #endregion
        #region ReadOnly
        bool _ReadOnly = false;
        public bool ReadOnly
        {
            get { return _ReadOnly;}
            set 
            {
                // _ReadOnly is updated even when the style bit already matched, but the option
                // message and ReadOnlyChanged go out only on a change.
                _ReadOnly = value;
                if (AddStyle(WindowStyles.ES_READONLY, value))
                {
                    if (IsHandleCreated)
                    {
                        _Ctrl.SetControlOption(EditControlOptions.ECO_READONLY, value);
                    }
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }
        public event System.EventHandler ReadOnlyChanged;
        protected virtual void OnReadOnlyChanged(EventArgs e)
        {
            if (ReadOnlyChanged != null)
                ReadOnlyChanged(this, e);
        }
        #endregion
        #region ScrollBars
        /// <summary>
        /// Both bars by default, turned into styles by CalcDesiredStyle.
        /// </summary>
        private System.Windows.Forms.ScrollBars _ScrollBars = System.Windows.Forms.ScrollBars.Both;
        public System.Windows.Forms.ScrollBars ScrollBars
        {
            get { return _ScrollBars; }
            set 
            {
                // The value is stored, WS_HSCROLL and WS_VSCROLL are set or cleared to match, and
                // after creation the window is always rebuilt, because CalcDesiredStyle recomputes
                // the scrolling styles together with word wrap.
                _ScrollBars = value;
                WindowStyles oldStyle = Style;
                WindowStyles newStyle = oldStyle;

                if ((_ScrollBars & System.Windows.Forms.ScrollBars.Horizontal) != 0)
                    newStyle |=WindowStyles.WS_HSCROLL;
                else
                    newStyle &= ~WindowStyles.WS_HSCROLL;
                if ((_ScrollBars & System.Windows.Forms.ScrollBars.Vertical) != 0)
                    newStyle |= WindowStyles.WS_VSCROLL;
                else
                    newStyle &= ~WindowStyles.WS_VSCROLL;

                if (newStyle != oldStyle)
                    Style = newStyle;
                if (IsHandleCreated)
                    RecreateHandle();
            }
        }
        #endregion

        private static int ColorToWin32(System.Drawing.Color c)
        {
            // Packs red into the low byte, green into the next and blue into the third: R 0x12, G
            // 0x34, B 0x56 gives 0x563412.
            return (int)(c.R | ((int)c.G << 8) | ((int)c.B << 16));
        }
        #endregion

        #region SubClassing
        public bool CanPaste(string clipFormat)
        {
            // True only when a window exists and EM_CANPASTE reports non-zero for the given
            // clipboard format.
            return IsHandleCreated && NativeMethods.SendMessage(EMMessage.EM_CANPASTE, clipFormat, 0) != IntPtr.Zero; 
        }
        public bool CanRedo
        {
            get
            {
                // Asked through the wrapper's SendV2Message rather than NativeMethods; false
                // before creation.
                return IsHandleCreated && _Ctrl.SendV2Message(EMMessage.EM_CANREDO, 0, 0) != 0; 
            }

        }
        public bool CanUndo
        {
            get
            {
                return IsHandleCreated && _Ctrl.SendV2Message(EMMessage.EM_CANUNDO, 0, 0) != 0; 
            }
        }
        public void Clear()
        {
            // WM_SETTEXT with an empty string goes through NativeWndProc, which raises TextChanged
            // when the window does not report changes itself.
            if (IsHandleCreated)
                NativeMethods.SendMessage(EMMessage.WM_SETTEXT, 0, string.Empty);
        }
        public void ClearUndo()
        {
            // Undo, redo and clipboard commands go through the wrapper's SendV2Message and are
            // ignored before creation.
            if (IsHandleCreated)
                _Ctrl.SendV2Message(EMMessage.EM_EMPTYUNDOBUFFER, 0, 0); 
        }
        public void Redo()
        {
            if (IsHandleCreated)
                _Ctrl.SendV2Message(EMMessage.EM_REDO, 0, 0); 
        }
        public void Undo()
        {
            if (IsHandleCreated)
                _Ctrl.SendV2Message(EMMessage.EM_UNDO, 0, 0); 
        }
        public void Copy()
        {
            if (IsHandleCreated)
                _Ctrl.SendV2Message(EMMessage.WM_COPY, 0, 0); 
        }
        public void Cut()
        {
            if (IsHandleCreated)
                _Ctrl.SendV2Message(EMMessage.WM_CUT, 0, 0); 
        }
        public void Paste()
        {
            if (IsHandleCreated)
                _Ctrl.SendV2Message(EMMessage.WM_PASTE, 0, 0); 
        }
        public void ScrollToCaret()
        {
            if (IsHandleCreated)
                NativeMethods.SendMessage(EMMessage.EM_SCROLLCARET, 0, 0); 
        }
        public void Select(int start, int length)
        {
            if (IsHandleCreated)
                NativeMethods.SendMessage(EMMessage.EM_SETSEL, start, start + length); 
        }
        public void SelectAll()
        {
            // An end position of -1 makes EM_SETSEL select up to the end of the text.
            if (IsHandleCreated)
                NativeMethods.SendMessage(EMMessage.EM_SETSEL, 0, -1); 
        }
        public void DeselectAll()
        {
            // Collapses the selection at its current start.
            this.SelectionLength = 0; 
        }
        bool _WordWrap = true;
        public bool WordWrap
        {
            get { return _WordWrap; }
            set 
            {
                _WordWrap = value;
                bool recreate;
                // True removes both horizontal auto-scroll and the horizontal bar; false only adds
                // auto-scroll. The window is rebuilt only when the style actually changed.
                if (_WordWrap)
                    recreate = AddStyle((WindowStyles)((int)WindowStyles.ES_AUTOHSCROLL | (int)WindowStyles.WS_HSCROLL), false);
                else
                    recreate = AddStyle(WindowStyles.ES_AUTOHSCROLL, true);
                if (recreate && IsHandleCreated)
                    RecreateHandle();
            }
        }
        static Exception NotSupportedRuntimePropChangeException(string propName)
        {
            // Builds, without throwing, a NotSupportedException whose message names the property.
            string message = string.Format("It is not possible to change the value of the {0} property if the control is already created.", propName);
            return new System.NotSupportedException(message);
        }

        private float _ZoomFactor = DefaultZoomFactor;
        [System.ComponentModel.DefaultValue(DefaultZoomFactor)]
        public float ZoomFactor
        {
            get
            {
                // Before creation the getter returns 1.0 whatever was cached. After creation a
                // zero from the wrapper falls back to the cache, and any other value refreshes the
                // cache.
                float ret = DefaultZoomFactor;
                if (IsHandleCreated)
                {
                    ret = _Ctrl.ZoomFactor;
                    if (ret == 0)
                        ret = _ZoomFactor;
                    else
                        _ZoomFactor = ret;
                }
                return ret;
            }
            set
            {
                _ZoomFactor = value;

                // When a wrapper exists the value is clamped to its ZoomMin and ZoomMax: with a
                // range of 0.5 to 4, a value of 10 is stored and applied as 4. Before creation the
                // value is cached unclamped.
                if (_Ctrl != null)
                {
                    if (_ZoomFactor < _Ctrl.ZoomMin)
                        _ZoomFactor = _Ctrl.ZoomMin;
                    else if (_ZoomFactor > _Ctrl.ZoomMax)
                        _ZoomFactor = _Ctrl.ZoomMax;
                }

                if (IsHandleCreated)
                    _Ctrl.ZoomFactor = _ZoomFactor;
            }
        }
        #endregion

        #region Auto selection
        /// <summary>
        /// Managed copy of the options this control sets; only ECO_AUTOWORDSELECTION is kept in it,
        /// so the getter works without a window.
        /// </summary>
        private EditControlOptions _ECOptions;
        public bool AutoWordSelection
        {
            get
            {
                return (_ECOptions & EditControlOptions.ECO_AUTOWORDSELECTION) != 0;
            }
            set
            {
                const int ECOOP_OR = 0x2, ECOOP_AND = 0x3;
                if (value)
                    _ECOptions |= EditControlOptions.ECO_AUTOWORDSELECTION;
                else
                    _ECOptions &= ~EditControlOptions.ECO_AUTOWORDSELECTION;
                // True is sent with the OR operation carrying only the auto word selection bit, and
                // false with the AND operation carrying every other bit.
                if (IsHandleCreated)
                    _Ctrl.SendV2Message(EMMessage.EM_SETOPTIONS, value ? ECOOP_OR : ECOOP_AND, value ? (int)EditControlOptions.ECO_AUTOWORDSELECTION : ~(int)EditControlOptions.ECO_AUTOWORDSELECTION); 
            }
        }
        bool _DetectUrls = false;
        public bool DetectUrls
        {
            get
            {
                return _DetectUrls; 
            }
            set
            {
                // The flag is cached and, once a window exists, sent as EM_AUTOURLDETECT with 1 or
                // 0; ForceHandleCreate sends a true value to each new window.
                _DetectUrls = value;

                if (IsHandleCreated)
                    _Ctrl.SendV2Message(EMMessage.EM_AUTOURLDETECT, value ? 1 : 0, 0); 
            }
        }
     
        #endregion

        #region Events
        #region .NET events
        public event System.EventHandler HScroll;
        protected virtual void OnHScroll(EventArgs e)
        {
            if (HScroll != null)
                HScroll(this, e);
        }
        public event System.EventHandler SelectionChanged;
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(this, e);
        }

        /// <summary>
        /// Filters out repeated selection reports from EN_SELCHANGE, OnMouseUp and the selection
        /// setters: the event fires only when start or end differs from the last stored pair, which
        /// is then updated. Starting from (0,0), the reports (4,4), (4,4), (4,6) raise it twice.
        /// </summary>
        private void CheckSelectionChanged(int start, int end)
        {
            if (start != _LastSelStart || end != _LastSelEnd)
            {
                _LastSelStart = start;
                _LastSelEnd = end;
                OnSelectionChanged(EventArgs.Empty);
            }
        }
        public event System.EventHandler VScroll;
        protected virtual void OnVScroll(EventArgs e)
        {
            if (VScroll != null)
                VScroll(this, e);
        }  
        #endregion
        #region GXControl

        /// <summary>
        /// Last selection seen by CheckSelectionChanged; AppendText uses it to skip moving the
        /// caret when it is already at the end.
        /// </summary>
        int _LastSelStart;
        int _LastSelEnd;
        /// <summary>
        /// Raised from EN_LINK with the text of the clicked range.
        /// </summary>
        public event System.EventHandler<LinkClickedEventArgs> LinkClicked;
        protected virtual void OnLinkClicked(LinkClickedEventArgs e)
        {
            if (LinkClicked != null)
                LinkClicked(this, e);
        }

        /// <summary>
        /// Raised when the window sends EN_PROTECTED.
        /// </summary>
        public event System.EventHandler Protected;
        protected virtual void OnProtected(EventArgs e)
        {
            if (Protected != null)
                Protected(this, e);
        }
        #endregion

        /// <summary>
        /// Read by NativeWndProc on every mouse move, press and release: when true those messages
        /// go to DefWindowProc instead of the rich edit procedure, so the mouse cannot select text.
        /// </summary>
        bool _DisableSelection = false;
        [System.ComponentModel.DefaultValue(false)]
        public bool DisableSelection
        {
            get
            {
                return _DisableSelection;
            }
            set
            {
                _DisableSelection = value;
            }
        }
        #endregion
    }
}
