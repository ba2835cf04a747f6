/*
 * Bar-series plot on a C1Chart. The constructor switches the chart's first chart group to stacked
 * bars, then fills the series with NumberOfPoints points whose X and Y are the data arrays' Hole
 * value. Clear resets every existing point to that Hole value, so the point count stays the same.
 * Both paths build parallel X and Y arrays and pass them to SetData.
 */
using SELDAVIK.Common.Types;
using SELDAVIK.Common.GraphImp;

using C1.Win.C1Chart;

namespace SELDAVIK.Common.GraphImp.ComponentOne
{
    public class BarGraphPlot : Plot, IBarGraphPlot
    {
        public BarGraphPlot(ref C1Chart Diagram , uint NumberOfPoints , uint PlotIndex) : base(Diagram)
        {
            // ChartGroups[0] is shared by every plot on this chart, so each bar plot constructed
            // sets the bar type and stacking again for the whole group.
            mDiagram.ChartGroups[0].ChartType = Chart2DTypeEnum.Bar;
            mDiagram.ChartGroups[0].Stacked = true;

            uint i;
            double[] datax = new double[NumberOfPoints];
            double[] datay = new double[NumberOfPoints];

            // With NumberOfPoints 0 the arrays are empty and the series starts with no points.
            for (i = 0; i < NumberOfPoints; i++)
            {
                datax[i] = (double)mPlotData.X.Hole;
                datay[i] = (double)mPlotData.Y.Hole;
            }
            SetData(ref datax, ref datay);
        }

        public override void Clear()
        {
            uint i;
            double[] datax = new double[mPlotData.X.Length];
            double[] datay = new double[mPlotData.Y.Length];

            // The loop runs over the X length and fills both arrays, keeping the points in place
            // but emptied.
            for (i = 0; i < mPlotData.X.Length; i++)
            {
                datax[i] = (double)mPlotData.X.Hole;
                datay[i] = (double)mPlotData.Y.Hole;
            }
            SetData(ref datax, ref datay);
        }
    }
}
