/*
 * Pixel format identifiers built from packed fields. The low byte holds a format index, the second
 * byte holds the bits per pixel, and bits from 0x10000 upward mark the indexed, GDI, alpha,
 * premultiplied, extended and canonical traits.
 */
using System.Drawing.Imaging;
using Renvaren.Drawing.Imaging;

namespace Renvaren.Drawing.Imaging
{
	enum PixelFormatID
	{
		PixelFormatIndexed      = 0x00010000, // Indexes into a palette
		PixelFormatGDI          = 0x00020000, // Is a GDI-supported format
		PixelFormatAlpha        = 0x00040000, // Has an alpha component
		PixelFormatPAlpha       = 0x00080000, // Pre-multiplied alpha
		PixelFormatExtended     = 0x00100000, // Extended color 16 bits/channel
		PixelFormatCanonical    = 0x00200000,

		/// <summary>
		/// Undefined and DontCare are both 0, so they compare equal and cannot be told apart.
		/// </summary>
		PixelFormatUndefined    = 0,
		PixelFormatDontCare     = 0,

		PixelFormat1bppIndexed    = (1 | ( 1 << 8) | PixelFormatIndexed | PixelFormatGDI),
		PixelFormat4bppIndexed    = (2 | ( 4 << 8) | PixelFormatIndexed | PixelFormatGDI),
		PixelFormat8bppIndexed    = (3 | ( 8 << 8) | PixelFormatIndexed | PixelFormatGDI),
		PixelFormat16bppRGB555    = (5 | (16 << 8) | PixelFormatGDI),
		/// <summary>
		/// Traced: 6 | 0x1000 | 0x20000 = 0x21006, the 16-bit layout that ColorTo565 packs.
		/// </summary>
		PixelFormat16bppRGB565    = (6 | (16 << 8) | PixelFormatGDI),
		PixelFormat16bppARGB1555  = (7 | (16 << 8) | PixelFormatAlpha | PixelFormatGDI),
		PixelFormat24bppRGB       = (8 | (24 << 8) | PixelFormatGDI),
		PixelFormat32bppRGB       = (9 | (32 << 8) | PixelFormatGDI),
		PixelFormat32bppARGB      = (10 | (32 << 8) | PixelFormatAlpha | PixelFormatGDI | PixelFormatCanonical),
		PixelFormat32bppPARGB     = (11 | (32 << 8) | PixelFormatAlpha | PixelFormatPAlpha | PixelFormatGDI),
		PixelFormat48bppRGB       = (12 | (48 << 8) | PixelFormatExtended),
		PixelFormat64bppARGB      = (13 | (64 << 8) | PixelFormatAlpha  | PixelFormatCanonical | PixelFormatExtended),
		PixelFormat64bppPARGB     = (14 | (64 << 8) | PixelFormatAlpha  | PixelFormatPAlpha | PixelFormatExtended),
		/// <summary>
		/// 15 is one past the highest format index used above, which is 14.
		/// </summary>
		PixelFormatMax            = 15
	}
}
