/*
 * Shifts the already drawn pixels of a control by a scroll offset with the native ScrollDC and
 * invalidates only the area the call reports as uncovered, so just that part is repainted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements.Internals
{
    internal class ScrollDCApi
    {

        /// <summary>
        /// The HDC is always released in the finally block, even if the native call throws.
        /// </summary>
        public static bool ScrollDC(Graphics gx, int dx, int dy, Rectangle rect, Rectangle clip, out Rectangle updateRect)
        {
            updateRect = rect;
            IntPtr dc = IntPtr.Zero;
            bool res = false;

            try
            {
                dc = gx.GetHdc();
                res = ScrollDCWorker.ScrollDC(dc, dx, dy, rect, clip, IntPtr.Zero, out updateRect);
            }
            finally
            {
                if (dc != IntPtr.Zero)
                {
                    gx.ReleaseHdc(dc);
                }
            }

            return res;
        }

        /// <summary>
        /// Only shifts along one axis are moved in pixels. A diagonal shift repaints the whole
        /// area, and a failed call also falls back to invalidating all of it.
        /// </summary>
        public static void ScrollCtrlContent(Control ctrl, Rectangle scrollArea, int dx, int dy)
        {
            if (dx == 0 && dy == 0)
                return;

            // no optimalization yet
            if (dx != 0 && dy != 0)
            {
                ctrl.Invalidate(scrollArea);
                return;
            }

            Rectangle updateRect = Rectangle.Empty;
            using (Graphics gx = ctrl.CreateGraphics())
            {
                if (ScrollDC(gx, dx, dy, scrollArea, scrollArea, out updateRect) == false)
                {
                    updateRect = scrollArea;
                }
            }

            if (updateRect.IsEmpty == false)
            {
                ctrl.Invalidate(updateRect);
            }
        }
    }
}
