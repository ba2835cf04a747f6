/*
 * Single-bit scroll view options and states that combine in one int value; 0x40 has no member.
 */
namespace Renvaren.UIElements
{
	internal enum ScrollViewFlags
	{
		FitColumnsToView = 0x01,
		FitRowsToView = 0x02,
		AutoResizeCell = 0x04,
		AlignCellWidth = 0x08,
		SelectionNtfLocked = 0x10,
		LoopScrollEnabled = 0x20,
		PanoramaView = 0x80,
		DrawScrollers = 0x100,
		AutoHideScrollers = 0x200,
		HasScrollers = 0x400,
		EnableScroll = 0x800,
		SpinningMode = 0x1000,
		IgnoreClick = 0x2000,
		/// <summary>
		/// Sits at bit 28, well above the other flags.
		/// </summary>
		RecalculateDocument = 0x10000000,
	}
} // namespace Renvaren.UIElements
