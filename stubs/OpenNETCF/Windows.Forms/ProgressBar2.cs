/*
 * Stand-in for OpenNETCF.Windows.Forms.ProgressBar2, the Compact Framework progress bar with its
 * own colours. It draws itself: BackColor behind, the bar from Minimum up to Value in BarColor
 * (DrawStyle Solid) or in a gradient from BarColor to BarGradientColor, switching colour along
 * the bar (DrawStyle Switch), a frame in BorderColor unless BorderStyle is None, and, with
 * ShowValueText, the percentage reached in the middle in Font and ForeColor.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OpenNETCF.Windows.Forms
{
    public enum DrawStyle
    {
        Solid,
        Switch
    }

    public class ProgressBar2 : Control
    {
        private int mMinimum;
        private int mMaximum = 100;
        private int mValue;
        private Color mBarColor = SystemColors.Highlight;
        private Color mBarGradientColor = SystemColors.Highlight;
        private Color mBorderColor = SystemColors.ControlText;
        private BorderStyle mBorderStyle = BorderStyle.FixedSingle;
        private DrawStyle mDrawStyle;
        private bool mShowValueText;

        public ProgressBar2()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            TabStop = false;
        }

        public int Minimum
        {
            get { return mMinimum; }
            set { mMinimum = value; if (mMaximum < value) mMaximum = value; Value = mValue; }
        }

        public int Maximum
        {
            get { return mMaximum; }
            set { mMaximum = value; if (mMinimum > value) mMinimum = value; Value = mValue; }
        }

        /// <summary>
        /// Position of the bar; values outside Minimum..Maximum throw, as on WinForms' ProgressBar.
        /// </summary>
        public int Value
        {
            get { return mValue; }
            set
            {
                if (value < mMinimum || value > mMaximum)
                    throw new ArgumentOutOfRangeException("Value", value, "Value must lie between Minimum and Maximum.");
                mValue = value;
                Invalidate();
            }
        }

        public Color BarColor
        {
            get { return mBarColor; }
            set { mBarColor = value; Invalidate(); }
        }

        public Color BarGradientColor
        {
            get { return mBarGradientColor; }
            set { mBarGradientColor = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return mBorderColor; }
            set { mBorderColor = value; Invalidate(); }
        }

        public BorderStyle BorderStyle
        {
            get { return mBorderStyle; }
            set { mBorderStyle = value; Invalidate(); }
        }

        public DrawStyle DrawStyle
        {
            get { return mDrawStyle; }
            set { mDrawStyle = value; Invalidate(); }
        }

        public bool ShowValueText
        {
            get { return mShowValueText; }
            set { mShowValueText = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle client = ClientRectangle;
            using (SolidBrush back = new SolidBrush(BackColor))
                g.FillRectangle(back, client);
            int range = mMaximum - mMinimum;
            int percent = range > 0 ? (mValue - mMinimum) * 100 / range : 0;
            int width = range > 0 ? (int)((long)(client.Width) * (mValue - mMinimum) / range) : 0;
            if (width > 0)
            {
                Rectangle bar = new Rectangle(client.X, client.Y, width, client.Height);
                if (mDrawStyle == DrawStyle.Switch)
                {
                    // The gradient spans the whole control, so the bar's colour at a point tells
                    // how far along the range it is.
                    using (LinearGradientBrush lb = new LinearGradientBrush(new Rectangle(client.X - 1, client.Y, client.Width + 2, client.Height), mBarColor, mBarGradientColor, LinearGradientMode.Horizontal))
                        g.FillRectangle(lb, bar);
                }
                else
                {
                    using (SolidBrush bb = new SolidBrush(mBarColor))
                        g.FillRectangle(bb, bar);
                }
            }
            if (mShowValueText)
            {
                using (SolidBrush fb = new SolidBrush(ForeColor))
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    g.DrawString(percent.ToString() + "%", Font, fb, client, sf);
                }
            }
            if (mBorderStyle == BorderStyle.Fixed3D)
            {
                ControlPaint.DrawBorder3D(g, client, Border3DStyle.Sunken);
            }
            else if (mBorderStyle == BorderStyle.FixedSingle)
            {
                using (Pen p = new Pen(mBorderColor))
                    g.DrawRectangle(p, client.X, client.Y, client.Width - 1, client.Height - 1);
            }
        }
    }
}
