/*
 * Nine alignments where bits 2–3 hold the vertical part (0 middle, 4 bottom, 8 top) and bits 0–1
 * the horizontal part (0 center, 1 right, 2 left). AlignmentDefault adds -1 as an unset marker and
 * keeps every other value identical, so values cast cleanly between the two enums.
 */
namespace Renvaren.Drawing
{
	/// <summary>
	/// Used as common vertical and horizontal text/object alignment, without the default value specifier
	/// </summary>
	public enum Alignment
	{
		MiddleCenter = 0,
		MiddleRight = 1,
		MiddleLeft = 2,
		
		BottomCenter = 4,
		BottomRight = 5,
		BottomLeft = 6,
		
		TopCenter = 8,
		TopRight = 9,
		TopLeft = 10
	}
	/// <summary>
	/// Enumeration used in property set to indicate default property value
	/// </summary>
	public enum AlignmentDefault
	{
		Default = -1,

		MiddleCenter = 0,
		MiddleRight = 1,
		MiddleLeft = 2,

		BottomCenter = 4,
		BottomRight = 5,
		BottomLeft = 6,

		TopCenter = 8,
		TopRight = 9,
		TopLeft = 10
	}
}
