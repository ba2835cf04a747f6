/*
 * Stand-in for Renvaren.Controls.CommonControls.TouchTextBox, the toolkit's text box for touch
 * screens. It is the WinForms TextBox (text, caret and selection, Click and key events) with a
 * fixed single-line border. While it is empty and not focused it shows nothing typed, so its
 * font is DefaultTextFont; once it holds text, Font. BorderShadow draws a shadow along the right
 * and bottom edges, on the parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.CommonControls
{
    public class TouchTextBox : TextBox
    {
        private Font mFont;
        private Font mDefaultTextFont;
        private bool mBorderShadow;
        private Control mParent;

        public TouchTextBox()
        {
            BorderStyle = BorderStyle.FixedSingle;
        }

        public bool BorderShadow
        {
            get { return mBorderShadow; }
            set { mBorderShadow = value; if (Parent != null) Parent.Invalidate(Bounds_Shadow()); }
        }

        public Font DefaultTextFont
        {
            get { return mDefaultTextFont; }
            set { mDefaultTextFont = value; ApplyFont(); }
        }

        public override Font Font
        {
            get { return mFont ?? base.Font; }
            set { mFont = value; ApplyFont(); }
        }

        private void ApplyFont()
        {
            Font f = TextLength == 0 && !Focused && mDefaultTextFont != null ? mDefaultTextFont : mFont;
            if (f != null && !f.Equals(base.Font))
                base.Font = f;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            ApplyFont();
            base.OnTextChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            ApplyFont();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            ApplyFont();
        }

        private Rectangle Bounds_Shadow()
        {
            return new Rectangle(Left, Top, Width + 3, Height + 3);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (mParent != null)
                mParent.Paint -= ParentPaint;
            mParent = Parent;
            if (mParent != null)
                mParent.Paint += ParentPaint;
        }

        private void ParentPaint(object sender, PaintEventArgs e)
        {
            if (!mBorderShadow || !Visible)
                return;
            using (SolidBrush b = new SolidBrush(SystemColors.ControlDark))
            {
                e.Graphics.FillRectangle(b, Right, Top + 3, 3, Height);
                e.Graphics.FillRectangle(b, Left + 3, Bottom, Width, 3);
            }
        }
    }
}
