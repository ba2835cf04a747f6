/*
 * Stand-in for Renvaren.Controls.OutlookControls.ImageButton, the touch button of the toolkit.
 * It paints, from back to front: its background (PressedBackColor while pressed or checked,
 * FocusedBackColor while focused, else BackColor) and GradientColors over it; the image of its
 * state (ImageDisabled when disabled, ImagePressed while pressed or checked, else ImageDefault),
 * stretched into the button less ImageMargin (StretchImage or ButtonStyle Stretched) or centred
 * at its own size, with its corner colour left out when AutoTransparent is set; its Text centred
 * in Font (PressedForeColor while pressed); its border (see ImageButton.Border.cs), and, for
 * ButtonStyle BorderShadow, a shadow along the right and bottom edges. A tap raises Click; with
 * CheckOnClick the tap also toggles Checked, which raises CheckStateChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.OutlookControls
{
    public partial class ImageButton : Control, ISupportInitialize
    {
        public enum ButtonType
        {
            BorderShadow,
            Stretched
        }

        private Image mImageDefault, mImagePressed, mImageDisabled;
        private ImageMargin mImageMargin = new ImageMargin(0, 0, 0, 0);
        private GradientColor mGradientColors;
        private bool mStretchImage, mAutoTransparent = true, mChecked, mPressed, mInit;
        private Color mBorderColor = SystemColors.ControlDark;
        private Color mPressedBackColor = SystemColors.ControlDark;
        private Color mPressedBorderColor = Color.Empty, mPressedForeColor = Color.Empty;
        private Color mFocusedBackColor = Color.Empty, mFocusedBorderColor = Color.Empty;
        private int mBorderCornerSize, mBorderSize = 1;
        private ButtonType? mButtonStyle;

        public ImageButton()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.Selectable, true);
            SetStyle(ControlStyles.StandardDoubleClick, false);
        }

        public event EventHandler CheckStateChanged;

        public Image ImageDefault { get { return mImageDefault; } set { mImageDefault = value; Redraw(); } }
        public Image ImagePressed { get { return mImagePressed; } set { mImagePressed = value; Redraw(); } }
        public Image ImageDisabled { get { return mImageDisabled; } set { mImageDisabled = value; Redraw(); } }

        /// <summary>
        /// The list the button's images were taken from; the images themselves are the three above.
        /// </summary>
        public ImageList ImageList { get; set; }

        public ImageMargin ImageMargin { get { return mImageMargin; } set { mImageMargin = value ?? new ImageMargin(0, 0, 0, 0); Redraw(); } }
        public GradientColor GradientColors { get { return mGradientColors; } set { mGradientColors = value; Redraw(); } }
        public bool StretchImage { get { return mStretchImage; } set { mStretchImage = value; Redraw(); } }
        public bool AutoTransparent { get { return mAutoTransparent; } set { mAutoTransparent = value; Redraw(); } }
        public ButtonType ButtonStyle { get { return mButtonStyle ?? ButtonType.BorderShadow; } set { mButtonStyle = value; Redraw(); } }
        public Color BorderColor { get { return mBorderColor; } set { mBorderColor = value; Redraw(); } }
        public int BorderCornerSize { get { return mBorderCornerSize; } set { mBorderCornerSize = value; Redraw(); } }
        public int BorderSize { get { return mBorderSize; } set { mBorderSize = value; Redraw(); } }
        public Color PressedBackColor { get { return mPressedBackColor; } set { mPressedBackColor = value; Redraw(); } }
        public Color PressedBorderColor { get { return mPressedBorderColor; } set { mPressedBorderColor = value; Redraw(); } }
        public Color PressedForeColor { get { return mPressedForeColor; } set { mPressedForeColor = value; Redraw(); } }
        public Color FocusedBackColor { get { return mFocusedBackColor; } set { mFocusedBackColor = value; Redraw(); } }
        public Color FocusedBorderColor { get { return mFocusedBorderColor; } set { mFocusedBorderColor = value; Redraw(); } }

        /// <summary>
        /// When set, each tap toggles Checked.
        /// </summary>
        public bool CheckOnClick { get; set; }

        public bool Checked
        {
            get { return mChecked; }
            set
            {
                if (mChecked == value)
                    return;
                mChecked = value;
                Redraw();
                CheckStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public void BeginInit()
        {
            mInit = true;
        }

        public void EndInit()
        {
            mInit = false;
            Invalidate();
        }

        private void Redraw()
        {
            if (!mInit)
                Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                mPressed = true;
                Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                bool inside = ClientRectangle.Contains(e.Location);
                if (inside != mPressed)
                {
                    mPressed = inside;
                    Invalidate();
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mPressed = false;
            Invalidate();
            base.OnMouseUp(e);
            // Mono raises no Click for the second of two quick taps; a touch button takes it as one
            if (e.Clicks > 1 && e.Button == MouseButtons.Left && ClientRectangle.Contains(e.Location))
                OnClick(e);
        }

        protected override void OnClick(EventArgs e)
        {
            if (CheckOnClick)
                Checked = !Checked;
            base.OnClick(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            mPressed = false;
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = ClientRectangle;
            bool down = Enabled && (mPressed || mChecked);
            bool focused = Enabled && Focused;

            Color back = down && !mPressedBackColor.IsEmpty ? mPressedBackColor : focused && !mFocusedBackColor.IsEmpty ? mFocusedBackColor : BackColor;
            using (System.Drawing.Drawing2D.GraphicsPath path = Painting.RoundedPath(r, mBorderCornerSize))
            using (Region clip = new Region(path))
            {
                Region old = g.Clip;
                g.SetClip(clip, System.Drawing.Drawing2D.CombineMode.Intersect);
                Painting.Fill(g, back, r);
                if (mGradientColors != null && mGradientColors.CanDraw)
                    mGradientColors.Draw(g, r);
                g.Clip = old;
            }

            Image img = !Enabled ? (mImageDisabled ?? mImageDefault) : down ? (mImagePressed ?? mImageDefault) : mImageDefault;
            Rectangle ir = new Rectangle(r.X + mImageMargin.Left, r.Y + mImageMargin.Top,
                r.Width - mImageMargin.Left - mImageMargin.Right, r.Height - mImageMargin.Top - mImageMargin.Bottom);
            bool stretch = mStretchImage || (mButtonStyle == ButtonType.Stretched);
            Painting.DrawImage(g, img, ir, stretch, mAutoTransparent, ContentAlignment.MiddleCenter);

            Color fore = !Enabled ? SystemColors.GrayText : down && !mPressedForeColor.IsEmpty ? mPressedForeColor : ForeColor;
            Painting.DrawText(g, Text, Font, fore, r, ContentAlignment.MiddleCenter);

            Color border = down && !mPressedBorderColor.IsEmpty ? mPressedBorderColor : focused && !mFocusedBorderColor.IsEmpty ? mFocusedBorderColor : mBorderColor;
            DrawBorder(g, r, border);
            if (mButtonStyle == ButtonType.BorderShadow)
            {
                using (Pen p = new Pen(down ? SystemColors.ControlLight : SystemColors.ControlDarkDark, 2))
                {
                    g.DrawLine(p, r.Left + 2, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                    g.DrawLine(p, r.Right - 1, r.Top + 2, r.Right - 1, r.Bottom - 1);
                }
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Redraw();
        }
    }
}
