/*
 * What the AdvancedTree and AdvancedList stand-ins share: the frame (BorderStyle), a header and a
 * footer row fixed at the top and bottom, rows in between that scroll by finger drag
 * (TouchScrolling) or mouse wheel, an optional scrollbar on the right (ShowScrollbar,
 * ScrollbarWidth), and taps told apart from drags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls
{
    internal sealed class RowView
    {
        private const int DragThreshold = 5;
        private readonly Control mOwner;
        private Point mDown;
        private int mDownScroll;
        private bool mIsDown, mDragging;

        public RowView(Control owner)
        {
            mOwner = owner;
            ScrollbarWidth = 16;
        }

        public BorderStyle BorderStyle;
        public bool TouchScrolling;
        public bool ShowScrollbar;
        public int ScrollbarWidth;
        public int Scroll;

        /// <summary>
        /// Inside of the frame.
        /// </summary>
        public Rectangle Inner
        {
            get
            {
                int b = BorderStyle == BorderStyle.Fixed3D ? 2 : BorderStyle == BorderStyle.FixedSingle ? 1 : 0;
                Rectangle c = mOwner.ClientRectangle;
                return new Rectangle(c.X + b, c.Y + b, Math.Max(0, c.Width - 2 * b), Math.Max(0, c.Height - 2 * b));
            }
        }

        /// <summary>
        /// Area of the scrolling rows, between header and footer and left of the scrollbar.
        /// </summary>
        public Rectangle Rows(int headerHeight, int footerHeight)
        {
            Rectangle i = Inner;
            int w = i.Width - (ShowScrollbar ? ScrollbarWidth : 0);
            return new Rectangle(i.X, i.Y + headerHeight, Math.Max(0, w), Math.Max(0, i.Height - headerHeight - footerHeight));
        }

        public void Clamp(int contentHeight, int viewHeight)
        {
            Scroll = Math.Max(0, Math.Min(Scroll, contentHeight - viewHeight));
        }

        public void PaintFrame(Graphics g, Rectangle rows, int contentHeight)
        {
            if (ShowScrollbar && ScrollbarWidth > 0)
            {
                Rectangle track = new Rectangle(rows.Right, rows.Y, ScrollbarWidth, rows.Height);
                Painting.Fill(g, SystemColors.ScrollBar, track);
                if (contentHeight > rows.Height && rows.Height > 0)
                {
                    int h = Math.Max(10, rows.Height * rows.Height / contentHeight);
                    int y = rows.Y + (rows.Height - h) * Scroll / Math.Max(1, contentHeight - rows.Height);
                    Painting.Fill(g, SystemColors.ControlDark, new Rectangle(track.X + 1, y, track.Width - 2, h));
                }
            }
            Rectangle c = mOwner.ClientRectangle;
            if (BorderStyle == BorderStyle.Fixed3D)
                ControlPaint.DrawBorder3D(g, c, Border3DStyle.Sunken);
            else if (BorderStyle == BorderStyle.FixedSingle)
                ControlPaint.DrawBorder(g, c, SystemColors.WindowFrame, ButtonBorderStyle.Solid);
        }

        public void MouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;
            mIsDown = true;
            mDragging = false;
            mDown = e.Location;
            mDownScroll = Scroll;
        }

        /// <summary>
        /// True while the finger drags the rows; Scroll then follows it.
        /// </summary>
        public bool MouseMove(MouseEventArgs e)
        {
            if (!mIsDown || !TouchScrolling)
                return false;
            int dy = e.Location.Y - mDown.Y;
            if (!mDragging && Math.Abs(dy) < DragThreshold)
                return false;
            mDragging = true;
            Scroll = mDownScroll - dy;
            return true;
        }

        /// <summary>
        /// True when the press that ends here was a tap, not a drag.
        /// </summary>
        public bool MouseUp(MouseEventArgs e)
        {
            bool tap = mIsDown && !mDragging && e.Button == MouseButtons.Left;
            mIsDown = false;
            mDragging = false;
            return tap;
        }
    }
}
