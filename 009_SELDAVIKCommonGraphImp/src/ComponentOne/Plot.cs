using System;
using System.Drawing;
using C1.Win.C1Chart;
using Point = SELDAVIK.Common.Types.Point;

namespace SELDAVIK.Common.GraphImp.ComponentOne
{
    /// <summary>
    /// One curve of a graph: a series of the chart's first chart group, added when the plot is
    /// created. Points are set as a whole (SetData) or one by one (SetPoint).
    /// </summary>
    public abstract class Plot
    {
        #region fields
        protected C1Chart mDiagram;
        protected ChartDataSeries mPlotData;
        #endregion

        #region Konstruktoren
        public Plot( C1Chart Diagram )
        {
            this.mDiagram = Diagram;
            this.mPlotData = Diagram.ChartGroups[0].ChartData.SeriesList.AddNewSeries();
            this.mPlotData.SymbolStyle.Shape = SymbolShapeEnum.None;
        }
        #endregion

        #region public properties
        public Color LineColor
        {
            get { return this.mPlotData.LineStyle.Color; }
            set
            {
                this.mPlotData.LineStyle.Color = value;
                this.mPlotData.SymbolStyle.Color = value;
            }
        }

        public string Name
        {
            get { return this.mPlotData.Label; }
            set { this.mPlotData.Label = value; }
        }

        public uint PointCount
        {
            get { return (uint)this.mPlotData.Length; }
        }
        #endregion

        #region public functions
        public abstract void Clear();

        public Point GetPoint( uint PointIndex )
        {
            double[] X = (double[])this.mPlotData.X.CopyDataOut( typeof( double ) );
            double[] Y = (double[])this.mPlotData.Y.CopyDataOut( typeof( double ) );
            return new Point( X[PointIndex], Y[PointIndex] );
        }

        public void SetData( ref double[] DataX, ref double[] DataY )
        {
            this.mPlotData.X.CopyDataIn( DataX );
            this.mPlotData.Y.CopyDataIn( DataY );
        }

        public void SetData( ref float[] DataX, ref float[] DataY )
        {
            this.mPlotData.X.CopyDataIn( DataX );
            this.mPlotData.Y.CopyDataIn( DataY );
        }

        /// <summary>Sets one point; the plot grows (with holes) when the index is beyond its end.</summary>
        public void SetPoint( uint PointIndex, float X, float Y )
        {
            double[] DataX = (double[])this.mPlotData.X.CopyDataOut( typeof( double ) );
            double[] DataY = (double[])this.mPlotData.Y.CopyDataOut( typeof( double ) );
            if( PointIndex >= DataX.Length || PointIndex >= DataY.Length )
            {
                int Length = (int)PointIndex + 1;
                int OldX = DataX.Length, OldY = DataY.Length;
                Array.Resize( ref DataX, Math.Max( Length, OldX ) );
                Array.Resize( ref DataY, Math.Max( Length, OldY ) );
                for( int i = OldX; i < DataX.Length; i++ ) DataX[i] = this.mPlotData.X.Hole;
                for( int i = OldY; i < DataY.Length; i++ ) DataY[i] = this.mPlotData.Y.Hole;
            }
            DataX[PointIndex] = X;
            DataY[PointIndex] = Y;
            this.SetData( ref DataX, ref DataY );
        }

        public void SetPoint( uint PointIndex, Point Point )
        {
            this.SetPoint( PointIndex, (float)Point.X, (float)Point.Y );
        }
        #endregion
    }
}
