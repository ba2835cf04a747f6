/*
 * Stand-in for the device library's geometry types (SELDAVIK.Common.Types), not the original.
 * Point is a class: Rectangle and Quadrangle hold their corners by reference and create them, so
 * callers can write a corner's X or Y right after construction; Quadrangle.Clone copies the
 * corners. enSides marks the sides of a window a curve enters or leaves by.
 */
using System;

namespace SELDAVIK.Common.Types
{
    /// <summary>Sides of a window (combinable).</summary>
    [Flags]
    public enum enSides
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8
    }

    /// <summary>A point in physical X/Y units.</summary>
    public class Point
    {
        public double X;
        public double Y;

        public Point()
        {
        }

        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public override string ToString()
        {
            return "(" + X + ";" + Y + ")";
        }
    }

    /// <summary>An axis-parallel rectangle given by its top left and bottom right corners.</summary>
    public class Rectangle
    {
        public Point TopLeft = new Point();
        public Point BottomRight = new Point();
        public string Name = "";
    }

    /// <summary>A four-cornered window with the sides a curve must enter and leave by.</summary>
    public class Quadrangle : ICloneable
    {
        public Point TopLeft = new Point();
        public Point TopRight = new Point();
        public Point BottomLeft = new Point();
        public Point BottomRight = new Point();
        public string Name = "";
        public enSides Entry = enSides.None;
        public enSides Exit = enSides.None;

        public object Clone()
        {
            Quadrangle copy = (Quadrangle)MemberwiseClone();
            copy.TopLeft = new Point(TopLeft.X, TopLeft.Y);
            copy.TopRight = new Point(TopRight.X, TopRight.Y);
            copy.BottomLeft = new Point(BottomLeft.X, BottomLeft.Y);
            copy.BottomRight = new Point(BottomRight.X, BottomRight.Y);
            return copy;
        }
    }
}
