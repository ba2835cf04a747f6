/*
 * Declares the coredll GradientFill entry point and the two structures it takes, so managed
 * drawing code can fill areas with color gradients. Callers build TRIVERTEX values from Color
 * objects for the corners and pair their array indexes in GRADIENT_RECT entries. They then pass
 * both arrays, with their counts and a fill mode, to GradientFill.
 */
using System;
using System.Runtime.InteropServices; //needed for external API calls
using System.Drawing; //needed for Rectangle struct


namespace Renvaren.Controls.Keyboard
{
    // class used to hold external API definitions and structs.
    internal sealed class Win32Helper
    {
        /// <summary>
        /// Wrapper for the unmanaged Gradient Fill function
        /// </summary>
        /// <param name="hdc">The handle of the device context.</param>
        [DllImport("coredll.dll", SetLastError=true)]
        public static extern bool GradientFill(IntPtr hdc, TRIVERTEX[] pVertex, uint dwNumVertex, 
            GRADIENT_RECT[] pMesh, uint dwNumMesh, uint dwMode);


        // Structures required for GradientFill function
        public struct TRIVERTEX
	    {
            /// <summary>
            /// Creates a new instance of the 
            /// Win32Helper.TRIVERTEX structure.
            /// </summary>
            /// <param name="x">The x-coordinate.</param>
            /// <param name="y">The y-coordinate.</param>
            /// <param name="color">The color.</param>
            public TRIVERTEX(int x, int y, Color color)
                : this(x, y,
                (UInt16)color.R,
                (UInt16)color.G,
                (UInt16)color.B,
                (UInt16)color.A) { }


            /// <summary>
            /// Creates a new instance of the 
            /// Win32Helper.TRIVERTEX structure.
            /// </summary>
            /// <param name="x">The x-coordinate.</param>
            /// <param name="y">The y-coordinate.</param>
            /// <param name="red">The red color value.</param>
            /// <param name="green">The green color value.</param>
            /// <param name="blue">The blue color value.</param>
            /// <param name="alpha">The alpha color value.</param>
		    public TRIVERTEX(int x, int y,
            UInt16 red, UInt16 green, UInt16 blue, UInt16 alpha)
		    {
                this.x = x;
                this.y = y;
                // Each 8-bit channel goes into the high byte of the 16-bit color value the native
                // call expects. For example, 255 becomes 65280 (0xFF00) and 128 becomes 32768.
                // Inputs above 255 lose their upper bits in the UInt16 cast, so 256 becomes 0.
                this.Red = (UInt16)(red << 8);
                this.Green = (UInt16)(green << 8);
                this.Blue = (UInt16)(blue << 8);
                this.Alpha = (UInt16)(alpha << 8);
            }


		    /// <summary>
		    /// The order and types of these fields form the layout passed to native code, so they
		    /// must not be reordered or retyped.
		    /// </summary>
		    public int x;
		    public int y;
		    public UInt16 Red;
		    public UInt16 Green;
		    public UInt16 Blue;
		    public UInt16 Alpha;
	    };

        /// <summary>
        /// UpperLeft and LowerRight are indexes into the vertex array passed with the mesh, not
        /// coordinates. For example, 0 and 1 fill the rectangle spanned by the first two vertices.
        /// </summary>
        public struct GRADIENT_RECT
	    {
            /// <summary>
            /// Creates a new instance of the 
            /// Win32Helper.GRADIENT_RECT structure.
            /// </summary>
            /// <param name="ul">The upper left point of the rectangle.</param>
            /// <param name="lr">The lower right point of the rectangle.</param>
            public GRADIENT_RECT(uint ul, uint lr)
            {
                UpperLeft = ul;
                LowerRight = lr;
            }

            public uint UpperLeft;
            public uint LowerRight;
        };
    }
}
