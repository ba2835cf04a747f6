/*
 * Bit flags that combine to add clipping, wrapping, direction, ellipsis and selection options to
 * string drawing.
 */
using System;

namespace Renvaren.Drawing
{
	/// <summary>
	/// Optional flags used as an addition to DrawString method
	/// </summary>
	[Flags]
	public enum DrawStringOptions
	{
		None = 0x0,
		NoClip = 0x1,
		NoWrap = 0x2,
		RightToLeft = 0x4,
		DrawEllipsis = 0x8,
		RestrictSelectedTextToStart = 0x10,
	}	
}
