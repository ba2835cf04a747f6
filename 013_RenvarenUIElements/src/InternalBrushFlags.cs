/*
 * Byte-sized bit values for internal brush states, combined with bitwise OR.
 */
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	internal enum InternalBrushFlags : byte
	{
		BorderScaled = 1,
		RoundScaled = 2,
		SharedImage = 4,
	}
} // namespace Renvaren.UIElements
