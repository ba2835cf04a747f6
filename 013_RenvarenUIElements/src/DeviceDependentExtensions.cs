/*
 * A size in pixels at 96 DPI, scaled to the screen's DPI (as Constants.DPIScaleX).
 */
namespace Renvaren.UIElements
{
	internal static class DeviceDependentExtensions
	{
		public static int ToDeviceDependentInt(this int value)
		{
			return Constants.DPIScaleX(value);
		}
	}
}
