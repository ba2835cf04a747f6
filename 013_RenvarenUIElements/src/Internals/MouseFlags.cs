namespace Renvaren.UIElements.Internals
{
	/// <summary>
	/// MouseFlags holds various info related to mouse moves and touch scrolling
	/// </summary>
	internal enum MouseFlags
	{
		None					= 0x00,
		CancelUpEvent			= 0x01,
		HorizontalTouchMove		= 0x02,
		VerticalTouchMove		= 0x04,
		TouchMove				= 0x06,
		EventCanceled			= 0x80,
	};
} // namespace Renvaren.UIElements.Internals
