/*
 * Wraps the native ScrollDC call: it converts Rectangle values to the native RECT layout, picks
 * coredll.dll on Windows CE and user32.dll elsewhere at run time, and converts the returned update
 * rectangle back. Both imports share one signature, so only the DLL differs. Since P/Invoke binds
 * an import on its first call, the import for the other platform is never loaded.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Renvaren.UIElements.Internals
{
	
	/// <summary>
	/// The field order left, top, right, bottom matches the native RECT layout passed by ref. Right
	/// and bottom come from Rectangle.Right and Bottom, so they are exclusive edges: X + Width and
	/// Y + Height.
	/// </summary>
	internal struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		public static RECT FromRectangle(Rectangle r)
		{
			RECT rect = new RECT();
			rect.left = r.Left;
			rect.top = r.Top;
			rect.right = r.Right;
			rect.bottom = r.Bottom;
			return rect;
		}
	}


	internal class ScrollDCWorker
    {
        [DllImport("coredll.dll", EntryPoint = "ScrollDC", CharSet = CharSet.Unicode)]
        static extern int ScrollDC_CE(IntPtr hDC,      // handle of device context
              int dx,                                  // amount to scroll horizontally
              int dy,                                  // amount to scroll vertically
              ref RECT lprcScroll,                          // address of rectangle to scroll
              ref RECT lprcClip,                            // address of rectangle that defines 
                                                       // clipping rectangle
              IntPtr hrgnUpdate,                      // handle of update region
              ref RECT lprcUpdate                                // address of update rectangle
        );

        [DllImport("user32.dll", EntryPoint = "ScrollDC", CharSet = CharSet.Unicode)]
        static extern int ScrollDC_DSK(IntPtr hDC,      // handle of device context
              int dx,                                  // amount to scroll horizontally
              int dy,                                  // amount to scroll vertically
              ref RECT lprcScroll,                          // address of rectangle to scroll
              ref RECT lprcClip,                            // address of rectangle that defines 
                                                       // clipping rectangle
              IntPtr hrgnUpdate,                      // handle of update region
              ref RECT lprcUpdate                                // address of update rectangle
        );

        /// <summary>
        /// The platform is checked on every call, and the arguments pass through unchanged to the
        /// matching import.
        /// </summary>
        static int ScrollDC(IntPtr hDC,      // handle of device context
              int dx,                                  // amount to scroll horizontally
              int dy,                                  // amount to scroll vertically
              ref RECT lprcScroll,                          // address of rectangle to scroll
              ref RECT lprcClip,                            // address of rectangle that defines 
                                                       // clipping rectangle
              IntPtr hrgnUpdate,                      // handle of update region
              ref RECT lprcUpdate                                // address of update rectangle
        )
        {
            if (Environment.OSVersion.Platform == PlatformID.WinCE)
                return ScrollDC_CE(hDC, dx, dy, ref lprcScroll, ref lprcClip, hrgnUpdate, ref lprcUpdate);

            return ScrollDC_DSK(hDC, dx, dy, ref lprcScroll, ref lprcClip, hrgnUpdate, ref lprcUpdate);
        }

        /// <summary>
        /// The native update rectangle is turned back into position and size, and a nonzero native
        /// result counts as success.
        /// </summary>
        public static bool ScrollDC(IntPtr hDC, int dx, int dy, Rectangle rScroll, Rectangle rClip, IntPtr region, out Rectangle rUpdate)
        {
            RECT r1 = RECT.FromRectangle(rScroll);
            RECT r2 = RECT.FromRectangle(rClip);
            RECT r3 = new RECT();
            int res = ScrollDC(hDC, dx, dy, ref r1, ref r2, region, ref r3);
            rUpdate = new Rectangle(r3.left, r3.top, r3.right - r3.left, r3.bottom - r3.top);
            return res != 0;
        }
        /// <summary>
        /// Same call with no update region; the update rectangle is discarded.
        /// </summary>
        public static bool ScrollDC(IntPtr hDC, int dx, int dy, Rectangle rScroll, Rectangle rClip)
        {
            RECT um;
            um = new RECT();
            RECT r1 = RECT.FromRectangle(rScroll);
            RECT r2 = RECT.FromRectangle(rClip);
            int res = ScrollDC(hDC, dx, dy, ref r1, ref r2, IntPtr.Zero, ref um);
            return res != 0;
        }

    }

    
}
