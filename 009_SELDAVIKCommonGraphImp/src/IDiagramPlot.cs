/*
 * Contract for one diagram line series, with indexed point access, color, name and point-marker
 * switching. Point means the common types Point.
 */
using SELDAVIK.Common.Types;

using System.Drawing;
using Point = SELDAVIK.Common.Types.Point;

namespace SELDAVIK.Common.GraphImp
{
    interface IDiagramPlot
    {
        void       Clear();
        Point      GetPoint(uint PointIndex);
        Color      LineColor { get;set; }
        string     Name { get; set; }
        uint       PointCount { get; }
        void       SetPoint(uint PointIndex, Point Point);
        void       SetPoint(uint PointIndex, float X, float Y);
        /// <summary>
        /// Turns point markers on or off for the whole series.
        /// </summary>
        void       ShowPointMarkers(bool EnablePoints);
    }
}
