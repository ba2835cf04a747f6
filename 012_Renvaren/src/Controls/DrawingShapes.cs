/*
 * Border styles and tooltip marker kinds; Rounded is set explicitly to 3.
 */
using Renvaren.Drawing;

namespace Renvaren.Controls
{
	public enum RenvarenBorderStyle
	{
		None,
		FixedSingle,
		Sunken,
		Rounded = 3
	}

	public enum ToolTipType
	{
		Triangle = 0, 
		Dots = 1
	}
}
