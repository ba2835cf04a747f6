/*
 * Bit flags picking which rectangle corners are rounded; All is the four corner bits 1|2|4|8
 * combined.
 */
using System;

namespace Renvaren.Drawing
{
	/// <summary>
	/// Specifies which corners of a rectangle are rounded
	/// </summary>
	[Flags]
	public enum RoundedCornerStyles
	{
		None = 0,
		TopLeft = 1,
		TopRight = 2,
		BottomLeft = 4,
		BottomRight = 8,
		All = 15
	}
}
