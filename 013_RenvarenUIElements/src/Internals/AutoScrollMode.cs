/*
 * Three auto-scroll states: none, scroll movement, and finishing a scroll.
 */
namespace Renvaren.UIElements.Internals
{
	internal enum AutoScrollMode
	{
		NONE,
		SCROLL_MOVE,
		FINISH_SCROLL
	}
} // namespace Renvaren.UIElements.Internals
