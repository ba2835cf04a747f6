/*
 * Contract for a line-diagram graph. Besides the base members, it covers a readable cursor, X, Y
 * and TX ranges, zooming back out, and drawing shapes and text. Shapes are polygons, quadrangles,
 * rectangles and zigzag lines, and each draw call returns a uint. DrawText takes C1Chart's
 * LabelCompassEnum, so callers of this interface depend on C1Chart types.
 */
using System;
using SELDAVIK.Common.Types;

using System.Drawing;

using C1.Win.C1Chart;
using System.Windows.Forms;
using Point = SELDAVIK.Common.Types.Point;

namespace SELDAVIK.Common.GraphImp
{
    interface IDiagram : IBaseGraph
    {
         /// <summary>
         /// Read-only, and returns the common types Point rather than System.Drawing's.
         /// </summary>
         Point CursorValues { get; }
         bool CursorVisible { get;set;}
         

        /// <summary>
        /// Points are passed by ref as an array of common types Point. Overloads differ only in
        /// whether a Name is supplied.
        /// </summary>
        uint DrawPolygon(ref Point[] Points, Color Color, string Name);
        uint DrawPolygon(ref Point[] Points, Color Color);
        uint DrawQuadrangle(Point TopLeft, Point TopRight, Point BottomLeft, Point BottomRight, Color Color);
        /// <summary>
        /// This overload also takes enSides values for entry and exit sides.
        /// </summary>
        uint DrawQuadrangle(Point TopLeft, Point TopRight, Point BottomLeft, Point BottomRight, Color Color, string Name, enSides EntrySides, enSides ExitSides);
        uint DrawQuadrangle(Point TopLeft, Point TopRight, Point BottomLeft, Point BottomRight, Color Color, string Name);
        uint DrawRectangle(Point TopLeft, Point BottomRight, Color Color);
        uint DrawRectangle(Point TopLeft, Point BottomRight, Color Color, string Name);
        uint DrawRectangle(Point TopLeft, Point BottomRight, Color Color, string Name, enSides EntrySides, enSides ExitSides);
        /// <summary>
        /// Position is a C1Chart compass value, and Index is a string.
        /// </summary>
        uint DrawText(double X, double Y, Color Color, string Text, LabelCompassEnum Position, string Index);
        uint DrawZigZagLine(ref Point[] Points, Color Color);
        uint DrawZigZagLine(ref Point[] Points, Color Color, string Name);
        void RemoveAllPlots();
        /// <summary>
        /// Sets the range of the TX axis separately from SetRangeX.
        /// </summary>
        void SetRangeTX(double Min, double Max);
        void SetRangeX(double Min, double Max);
        void SetRangeY(double Min, double Max);
        void SetTXAxis(double Min, double Max, string Label);
         string TXAxisLabel { get;set;}
        void UnZoom();
        /// <summary>
        /// These properties expose the X range bounds that SetRangeX takes as a pair.
        /// </summary>
        double XRangeMax {get;set;}
        double XRangeMin {get;set;}
    }
}
