/*
 * Builds Color values in three ways: ARGB from four range-checked components, an existing color
 * with a new alpha, and an opaque color whose RGB is scaled by an alpha.
 */
using System;
using System.Drawing;
namespace Renvaren.Drawing
{
	public struct ColorEx
	{
		public static Color FromArgb(int alpha, int red, int green, int blue) 
		{
			if (alpha < 0 || alpha > 255 || red < 0 || red > 255 || green < 0 || green > 255 || blue < 0 || blue > 255)
				throw new ArgumentOutOfRangeException();

			// An alpha of 128 or more lands in the int's sign bit, which Color.FromArgb(int) reads
			// back as the alpha byte.
			int argb = (alpha << 24) | (red << 16) | (green << 8) | blue;

			return Color.FromArgb(argb);
		}

		public static Color FromColor(int alpha, Color color) 
		{
			if (alpha < 0 || alpha > 255)
				throw new ArgumentOutOfRangeException();

			int argb = (alpha << 24) | (color.R << 16) | (color.G << 8) | color.B;

			return Color.FromArgb(argb);
		}

		public static Color FromPremultipliedAlpha(int alpha, Color color)
		{
			// Example: alpha 128 turns an R of 200 into 100.
			int R = color.R * alpha / 255;
			int G = color.G * alpha / 255;
			int B = color.B * alpha / 255;
			return Color.FromArgb(R, G, B);
		}
	}
}
