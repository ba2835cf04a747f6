/*
 * Pixel format codes; Format16bppRgb565 equals PixelFormatID.PixelFormat16bppRGB565, since 6 |
 * 16<<8 | 0x20000 = 0x21006.
 */
using System.Drawing.Imaging;

namespace Renvaren.Drawing
{
	public enum PixelFormatEx
	{
		Format16bppRgb555 = 0x21005 /* = PixelFormat.Format16bppRgb555 */,
		Format16bppRgb565 = 0x21006 /* = PixelFormat.Format16bppRgb565 */,
		Format24bppRgb = 137224,
		Format32bppRgb  = 139273,
		Format32bppArgb = 2498570
	}
}
