/*
 * Each value is a distinct bit, so internal control states combine in one int.
 */
namespace Renvaren.UIElements.Controls
{
	internal enum ControlInternalFlags
	{
		IsDrawing = 0x01,
		MouseIsDown = 0x02,
		HasCapture = 0x04,
		KeyDown = 0x08,
		ScrollDCDisabled = 0x10,
		TouchMoveTested = 0x20,
	}
}
