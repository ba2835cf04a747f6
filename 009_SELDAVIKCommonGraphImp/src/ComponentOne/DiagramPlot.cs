/*
 * Line-diagram plot on a C1Chart, adding a switch for point markers and a Clear that empties the
 * series. Marker color follows the plot's LineColor at the moment markers are enabled. Clear drops
 * all points rather than filling them with Hole values as the bar plot does.
 */
using System.Drawing;
using SELDAVIK.Common.Types;
using SELDAVIK.Common.GraphImp;

using C1.Win.C1Chart;


namespace SELDAVIK.Common.GraphImp.ComponentOne
{
    public class DiagramPlot : Plot, IDiagramPlot
    {
        #region Konstruktoren

        public DiagramPlot(ref C1Chart Diagram , uint PlotIndex) : base(Diagram)
        {
        }

        #endregion
        #region IDiagramPlot Members

        public void ShowPointMarkers(bool EnablePoints)
        {
            if (EnablePoints)
            {
                // Box markers take the current LineColor. A later LineColor change does not
                // recolor them until this is called again.
                mPlotData.SymbolStyle.Shape = SymbolShapeEnum.Box;
                mPlotData.SymbolStyle.Color = LineColor;
            }
            else
            {
                // Only the shape is reset, and the symbol color is left as it was.
                mPlotData.SymbolStyle.Shape = SymbolShapeEnum.None;
            }
        }
        #endregion

        #region Implementierung von IGraphPlot

        public override void Clear()
        {
            // A length of 0 removes every point, so PointCount afterward is 0 and points must be
            // set again.
            mPlotData.PointData.Length = 0;
        }

        #endregion
    }
}
