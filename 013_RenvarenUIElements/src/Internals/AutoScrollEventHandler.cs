/*
 * Delegate for handlers that receive auto-scroll event data from a sender.
 */
namespace Renvaren.UIElements.Internals
{
	internal delegate void AutoScrollEventHandler(object sender, AutoScrollEventArgs e);
}
