/*
 * Ellipse quadrants, numbered BottomRight 0, BottomLeft 1, TopLeft 2, TopRight 3.
 */
using System.Drawing.Imaging;

namespace Renvaren.Drawing
{
	/// <summary>
	/// Used to determine, which part of the ellipse quadrant will be calculated
	/// </summary>
	public enum RegionQuadrant
	{
		TopLeft = 2,
		TopRight = 3,
		BottomRight = 0,
		BottomLeft = 1
	}
}
