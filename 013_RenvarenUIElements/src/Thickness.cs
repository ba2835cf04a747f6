/*
 * Widths of the four edges around an element: margins and paddings. Horizontal and Vertical are
 * the sums of the opposite edges; Size and the conversion to Size give both sums; Scale
 * multiplies the edges for another screen DPI.
 */
using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	[Serializable]
	public struct Thickness
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public static readonly Thickness Empty = new Thickness(0);

		public Thickness(int all)
			: this(all, all, all, all)
		{
		}

		public Thickness(int horizontal, int vertical)
			: this(horizontal, vertical, horizontal, vertical)
		{
		}

		public Thickness(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public Thickness(Thickness thickness)
			: this(thickness.Left, thickness.Top, thickness.Right, thickness.Bottom)
		{
		}

		public int Horizontal
		{
			get { return Left + Right; }
		}

		public int Vertical
		{
			get { return Top + Bottom; }
		}

		public Size Size
		{
			get { return new Size(Horizontal, Vertical); }
		}

		public void Scale(float dx, float dy)
		{
			Left = (int)Math.Round(Left * dx);
			Right = (int)Math.Round(Right * dx);
			Top = (int)Math.Round(Top * dy);
			Bottom = (int)Math.Round(Bottom * dy);
		}

		public static explicit operator Size(Thickness thickness)
		{
			return thickness.Size;
		}

		public static bool operator ==(Thickness t1, Thickness t2)
		{
			return t1.Left == t2.Left && t1.Top == t2.Top && t1.Right == t2.Right && t1.Bottom == t2.Bottom;
		}

		public static bool operator !=(Thickness t1, Thickness t2)
		{
			return !(t1 == t2);
		}

		public override bool Equals(object obj)
		{
			return obj is Thickness && this == (Thickness)obj;
		}

		public override int GetHashCode()
		{
			return unchecked(((Left * 23 + Top) * 23 + Right) * 23 + Bottom);
		}

		public override string ToString()
		{
			return string.Format("{{Left={0},Top={1},Right={2},Bottom={3}}}", Left, Top, Right, Bottom);
		}
	}
}
