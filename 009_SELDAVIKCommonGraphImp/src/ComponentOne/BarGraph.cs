using System.Drawing;

namespace SELDAVIK.Common.GraphImp.ComponentOne
{
    /// <summary>
    /// Implementation of a BarGraph for use with the <seealso cref="GraphImp.ComponentOne.BarGraphPlot"/>
    /// To use in with other graphic libraries implement the IBarGraph Interface using this base.
    /// Useage: + Constructor
    ///         + Init
    ///         + SetSize 
    ///         + SetPlotColor (optional)
    ///         + SetPlotMarkerType (optional)
    ///         + SetPoint (as required...)
    ///         + Refresh
    ///         + EnableHorizontalAndVerticalZooming (optional, nativ ComponentOne function)
    /// </summary>
    /// <remarks>all coordinates used are based on a one based scaling system</remarks> 
    public class BarGraph : BaseGraph, IBarGraph
    {
        #region public functions
        /// <summary>
        /// Initializes the the class. Required, other functions may behave wrong, are disabled, or may throw exceptions 
        /// if not initialized calling this function.
        /// </summary>
        public BarGraph( ref C1.Win.C1Chart.C1Chart Graph ) : base( ref Graph )
        {
        }

        /// <summary>
        /// Label a measuring point
        /// </summary>
        /// <param name="PointIndex">Number of the point in the plot</param>
        /// <param name="Label">Label</param>
        public void SetPointLabel( uint PointIndex, string Label )
        {
            this.mGraph.ChartArea.AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.ValueLabels;
            C1.Win.C1Chart.ValueLabel vl = this.mGraph.ChartArea.AxisX.ValueLabels.AddNewLabel();
            SELDAVIK.Common.Types.Point P = this.Plots[0].GetPoint( PointIndex );
            vl.NumericValue = P.X;
            vl.Text = Label;
        }
        /// <summary>
        /// Label a measuring point
        /// </summary>
        /// <param name="XCoordinate">X-coordinate of the point</param>
        /// <param name="Label">Label</param>
        public void SetPointLabel( double XCoordinate, string Label )
        {
            this.mGraph.ChartArea.AxisX.AnnoMethod = C1.Win.C1Chart.AnnotationMethodEnum.ValueLabels;
            C1.Win.C1Chart.ValueLabel vl = this.mGraph.ChartArea.AxisX.ValueLabels.AddNewLabel();
            vl.NumericValue = XCoordinate;
            vl.Text = Label;
        }

        /// <summary>
        /// Initializes the graph. This can take a moment! Required.
        /// </summary>
        /// <param name="NumberOfPlots">Number of plots per graph; count starts with zero</param>
        /// <param name="NumberOfPointsPerPlot">Number of points per plot; count starts with zero</param>
        public override void init( uint NumberOfPlots, uint NumberOfPointsPerPlot )
        {
            // reset main properties
            this.mGraph.Header.Text = "";

            // reset axis' properties
            foreach( C1.Win.C1Chart.Axis Axis in this.mGraph.ChartArea.Axes )
            {
                Axis.Text = "";
            }
            // initialize Plots
            this.Plots = new BarGraphPlot[NumberOfPlots];
            for( uint Plot = 0; Plot < NumberOfPlots; Plot++ )
            {
                this.Plots[Plot] = new BarGraphPlot( ref this.mGraph, NumberOfPointsPerPlot, Plot );
            }
        }
        #endregion
    }
}
