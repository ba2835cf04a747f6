using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1Chart;
using SELDAVIK.Common.Types;
using Point = SELDAVIK.Common.Types.Point;

namespace SELDAVIK.Common.GraphImp.ComponentOne
{
    /// <summary>
    /// XY diagram over a ComponentOne chart: curves (<seealso cref="DiagramPlot"/>), X and Y ranges,
    /// a relative X axis ("TX") shown along the top of the plot, zoom, a cursor and annotations
    /// (polygons, rectangles and quadrangles with their entry, exit and blocked sides marked,
    /// zig-zag lines, texts). The annotations are drawn with every paint of the chart, over the
    /// curves, so they stay while the curves change.
    /// Useage: + Constructor
    ///         + SetRangeX, SetRangeY (optional, before or after init)
    ///         + init
    ///         + Plots[i].SetData
    ///         + Draw... (annotations, optional)
    ///         + Repaint
    /// </summary>
    /// <remarks>Series 0 of the chart holds the corners of the X/Y range (not drawn), so the axes
    /// stand even before a curve has points; the plots are the series from 1 on.</remarks>
    public class Diagram : BaseGraph, IDiagram
    {
        #region fields
        private class Annotation
        {
            public Point[] Points;
            public Color Color;
            public string Name;
            public bool Closed;
            public enSides Entry, Exit, Blocked;
            public int Thickness = 1;
            public LabelCompassEnum Position;
        }

        private List<Annotation> mAnnotations = new List<Annotation>();
        private ChartDataSeries mRangeSeries;
        private double mXRangeMin = 0, mXRangeMax = 1, mYRangeMin = 0, mYRangeMax = 1;
        private bool mTXVisible;
        private string mTXLabel = "";
        private double mTXMin, mTXMax, mTXXMin, mTXXMax;
        private bool mCursorVisible;
        private System.Drawing.Point mCursorPixel;
        #endregion

        #region Konstruktoren
        public Diagram( ref C1Chart Graph ) : base( ref Graph )
        {
            this.mGraph.Paint += new PaintEventHandler( this.DiagramPaint );
            this.mGraph.MouseMove += new MouseEventHandler( this.DiagramMouseMove );
        }
        #endregion

        #region public properties
        /// <summary>Data values under the mouse.</summary>
        public Point CursorValues
        {
            get
            {
                Point P = new Point();
                this.mGraph.ChartGroups[0].CoordToDataCoord( this.mCursorPixel.X, this.mCursorPixel.Y, ref P.X, ref P.Y );
                return P;
            }
        }

        /// <summary>Cross hair lines at the mouse.</summary>
        public bool CursorVisible
        {
            get { return this.mCursorVisible; }
            set { this.mCursorVisible = value; this.Repaint(); }
        }

        public string TXAxisLabel
        {
            get { return this.mTXLabel; }
            set { this.mTXLabel = value; this.mTXVisible = true; this.Repaint(); }
        }

        /// <summary>X range of the diagram (kept while zoomed).</summary>
        public double XRangeMin
        {
            get { return this.mXRangeMin; }
            set { this.SetRangeX( value, this.mXRangeMax ); }
        }

        public double XRangeMax
        {
            get { return this.mXRangeMax; }
            set { this.SetRangeX( this.mXRangeMin, value ); }
        }
        #endregion

        #region public functions
        /// <summary>
        /// Initializes the plots; ranges and annotations set before stay. Required.
        /// </summary>
        /// <param name="NumberOfPlots">Number of plots</param>
        /// <param name="NumberOfPointsPerPlot">Number of points per plot (they grow as needed)</param>
        public override void init( uint NumberOfPlots, uint NumberOfPointsPerPlot )
        {
            this.mGraph.ChartGroups[0].ChartData.SeriesList.Clear();
            this.mRangeSeries = null;
            this.UpdateRangeSeries();
            this.Plots = new DiagramPlot[NumberOfPlots];
            for( uint Plot = 0; Plot < NumberOfPlots; Plot++ )
            {
                this.Plots[Plot] = new DiagramPlot( ref this.mGraph, Plot );
            }
        }

        public void RemoveAllPlots()
        {
            ChartDataSeriesCollection Series = this.mGraph.ChartGroups[0].ChartData.SeriesList;
            while( Series.Count > 1 )
            {
                Series.RemoveAt( Series.Count - 1 );
            }
            this.Plots = new DiagramPlot[0];
        }

        public override void RemoveAllAnnotations()
        {
            this.mAnnotations.Clear();
            this.Repaint();
        }

        public void SetRangeX( double Min, double Max )
        {
            this.mXRangeMin = Min;
            this.mXRangeMax = Max;
            this.SetAxis( this.mGraph.ChartArea.AxisX, Min, Max );
            this.UpdateRangeSeries();
        }

        public override void SetRangeY( double Min, double Max )
        {
            this.mYRangeMin = Min;
            this.mYRangeMax = Max;
            this.SetAxis( this.mGraph.ChartArea.AxisY, Min, Max );
            this.UpdateRangeSeries();
        }

        /// <summary>
        /// Relative X axis: Min and Max are the relative values at the ends of the current X range.
        /// </summary>
        public void SetRangeTX( double Min, double Max )
        {
            this.mTXMin = Min;
            this.mTXMax = Max;
            this.mTXXMin = this.mXRangeMin;
            this.mTXXMax = this.mXRangeMax;
            this.mTXVisible = true;
            this.Repaint();
        }

        public void SetTXAxis( double Min, double Max, string Label )
        {
            this.mTXLabel = Label;
            this.SetRangeTX( Min, Max );
        }

        /// <summary>Shows the part of the diagram between the two corners.</summary>
        public void Zoom( Point TopLeft, Point BottomRight )
        {
            this.SetAxis( this.mGraph.ChartArea.AxisX, Math.Min( TopLeft.X, BottomRight.X ), Math.Max( TopLeft.X, BottomRight.X ) );
            this.SetAxis( this.mGraph.ChartArea.AxisY, Math.Min( TopLeft.Y, BottomRight.Y ), Math.Max( TopLeft.Y, BottomRight.Y ) );
        }

        /// <summary>Back to the X and Y ranges.</summary>
        public void UnZoom()
        {
            this.SetAxis( this.mGraph.ChartArea.AxisX, this.mXRangeMin, this.mXRangeMax );
            this.SetAxis( this.mGraph.ChartArea.AxisY, this.mYRangeMin, this.mYRangeMax );
        }

        public uint DrawPolygon( ref Point[] Points, Color Color, string Name )
        {
            return this.Add( Points, Color, Name, true, enSides.None, enSides.None, enSides.None, 1 );
        }

        public uint DrawPolygon( ref Point[] Points, Color Color )
        {
            return this.DrawPolygon( ref Points, Color, "" );
        }

        public uint DrawZigZagLine( ref Point[] Points, Color Color, string Name )
        {
            return this.Add( Points, Color, Name, false, enSides.None, enSides.None, enSides.None, 1 );
        }

        public uint DrawZigZagLine( ref Point[] Points, Color Color )
        {
            return this.DrawZigZagLine( ref Points, Color, "" );
        }

        public uint DrawQuadrangle( Point TopLeft, Point TopRight, Point BottomLeft, Point BottomRight, Color Color )
        {
            return this.DrawQuadrangle( TopLeft, TopRight, BottomLeft, BottomRight, Color, "", enSides.None, enSides.None );
        }

        public uint DrawQuadrangle( Point TopLeft, Point TopRight, Point BottomLeft, Point BottomRight, Color Color, string Name )
        {
            return this.DrawQuadrangle( TopLeft, TopRight, BottomLeft, BottomRight, Color, Name, enSides.None, enSides.None );
        }

        public uint DrawQuadrangle( Point TopLeft, Point TopRight, Point BottomLeft, Point BottomRight, Color Color, string Name, enSides EntrySides, enSides ExitSides )
        {
            return this.Add( new Point[] { TopLeft, TopRight, BottomRight, BottomLeft }, Color, Name, true, EntrySides, ExitSides, enSides.None, 1 );
        }

        /// <summary>
        /// Quadrangle whose corners are kept within MinX..MaxX and MinY..MaxY, drawn with lines
        /// Thickness pixels wide (1 when 0).
        /// </summary>
        public uint DrawQuadrangle( Point TopLeft, Point TopRight, Point BottomLeft, Point BottomRight, Color Color, string Name,
                                    enSides EntrySides, enSides ExitSides, int Thickness, double MinX, double MaxX, double MinY, double MaxY )
        {
            Point[] Corners = new Point[] { TopLeft, TopRight, BottomRight, BottomLeft };
            for( int i = 0; i < Corners.Length; i++ )
            {
                Corners[i] = new Point( Math.Max( MinX, Math.Min( MaxX, Corners[i].X ) ), Math.Max( MinY, Math.Min( MaxY, Corners[i].Y ) ) );
            }
            return this.Add( Corners, Color, Name, true, EntrySides, ExitSides, enSides.None, Math.Max( 1, Thickness ) );
        }

        public uint DrawRectangle( Point TopLeft, Point BottomRight, Color Color )
        {
            return this.DrawRectangle( TopLeft, BottomRight, Color, "", enSides.None, enSides.None, enSides.None );
        }

        public uint DrawRectangle( Point TopLeft, Point BottomRight, Color Color, string Name )
        {
            return this.DrawRectangle( TopLeft, BottomRight, Color, Name, enSides.None, enSides.None, enSides.None );
        }

        public uint DrawRectangle( Point TopLeft, Point BottomRight, Color Color, string Name, enSides EntrySides, enSides ExitSides )
        {
            return this.DrawRectangle( TopLeft, BottomRight, Color, Name, EntrySides, ExitSides, enSides.None );
        }

        /// <summary>Rectangle with the sides a curve enters by, leaves by and must not cross marked.</summary>
        public uint DrawRectangle( Point TopLeft, Point BottomRight, Color Color, string Name, enSides EntrySides, enSides ExitSides, enSides BlockedSides )
        {
            Point[] Corners = new Point[] { new Point( TopLeft.X, TopLeft.Y ), new Point( BottomRight.X, TopLeft.Y ),
                                            new Point( BottomRight.X, BottomRight.Y ), new Point( TopLeft.X, BottomRight.Y ) };
            return this.Add( Corners, Color, Name, true, EntrySides, ExitSides, BlockedSides, 1 );
        }

        /// <summary>Text beside the point X/Y, on the side Position names.</summary>
        public uint DrawText( double X, double Y, Color Color, string Text, LabelCompassEnum Position, string Index )
        {
            Annotation A = new Annotation();
            A.Points = new Point[] { new Point( X, Y ) };
            A.Color = Color;
            A.Name = Text;
            A.Position = Position;
            this.mAnnotations.Add( A );
            this.Repaint();
            return (uint)( this.mAnnotations.Count - 1 );
        }
        #endregion

        #region private functions
        private void SetAxis( Axis Axis, double Min, double Max )
        {
            // the order keeps Min below Max at every step
            if( Min >= Axis.Max )
            {
                Axis.Max = Max;
                Axis.Min = Min;
            }
            else
            {
                Axis.Min = Min;
                Axis.Max = Max;
            }
        }

        private void UpdateRangeSeries()
        {
            ChartDataSeriesCollection Series = this.mGraph.ChartGroups[0].ChartData.SeriesList;
            if( this.mRangeSeries == null || Series.Count == 0 )
            {
                Series.Clear();
                this.mRangeSeries = Series.AddNewSeries();
                this.mRangeSeries.LineStyle.Thickness = 0;
                this.mRangeSeries.SymbolStyle.Shape = SymbolShapeEnum.None;
                this.mRangeSeries.LegendEntry = false;
            }
            this.mRangeSeries.X.CopyDataIn( new double[] { this.mXRangeMin, this.mXRangeMax } );
            this.mRangeSeries.Y.CopyDataIn( new double[] { this.mYRangeMin, this.mYRangeMax } );
        }

        private uint Add( Point[] Points, Color Color, string Name, bool Closed, enSides Entry, enSides Exit, enSides Blocked, int Thickness )
        {
            Annotation A = new Annotation();
            A.Points = new Point[Points.Length];
            for( int i = 0; i < Points.Length; i++ )
            {
                A.Points[i] = new Point( Points[i].X, Points[i].Y );
            }
            A.Color = Color;
            A.Name = Name == null ? "" : Name;
            A.Closed = Closed;
            A.Entry = Entry;
            A.Exit = Exit;
            A.Blocked = Blocked;
            A.Thickness = Thickness;
            this.mAnnotations.Add( A );
            this.Repaint();
            return (uint)( this.mAnnotations.Count - 1 );
        }

        private System.Drawing.Point ToPixel( double X, double Y )
        {
            int PX = 0, PY = 0;
            this.mGraph.ChartGroups[0].DataCoordToCoord( X, Y, ref PX, ref PY );
            return new System.Drawing.Point( PX, PY );
        }

        private void DiagramMouseMove( object sender, MouseEventArgs e )
        {
            this.mCursorPixel = new System.Drawing.Point( e.X, e.Y );
            if( this.mCursorVisible )
            {
                this.Repaint();
            }
        }

        private void DiagramPaint( object sender, PaintEventArgs e )
        {
            Graphics g = e.Graphics;
            Axis AX = this.mGraph.ChartArea.AxisX, AY = this.mGraph.ChartArea.AxisY;
            System.Drawing.Point TL = this.ToPixel( AX.Min, AY.Max ), BR = this.ToPixel( AX.Max, AY.Min );
            System.Drawing.Rectangle PlotRect = System.Drawing.Rectangle.FromLTRB( TL.X, TL.Y, BR.X + 1, BR.Y + 1 );
            Font Font = this.mGraph.Font;
            if( this.mTXVisible )
            {
                this.DrawTXAxis( g, PlotRect, Font );
            }
            g.SetClip( PlotRect );
            foreach( Annotation A in this.mAnnotations )
            {
                this.DrawAnnotation( g, A, Font );
            }
            if( this.mCursorVisible )
            {
                g.DrawLine( Pens.Gray, this.mCursorPixel.X, PlotRect.Top, this.mCursorPixel.X, PlotRect.Bottom );
                g.DrawLine( Pens.Gray, PlotRect.Left, this.mCursorPixel.Y, PlotRect.Right, this.mCursorPixel.Y );
            }
            g.ResetClip();
        }

        private void DrawAnnotation( Graphics g, Annotation A, Font Font )
        {
            // an empty point list (a device without a tolerance band) draws nothing
            if( A.Points.Length == 0 )
            {
                return;
            }
            System.Drawing.Point[] P = new System.Drawing.Point[A.Points.Length];
            for( int i = 0; i < P.Length; i++ )
            {
                P[i] = this.ToPixel( A.Points[i].X, A.Points[i].Y );
            }
            using( Pen Pen = new Pen( A.Color, A.Thickness ) )
            using( SolidBrush Brush = new SolidBrush( A.Color ) )
            {
                if( P.Length == 1 )
                {
                    SizeF S = g.MeasureString( A.Name, Font );
                    float X = P[0].X - S.Width / 2, Y = P[0].Y - S.Height / 2;
                    switch( A.Position )
                    {
                        case LabelCompassEnum.North: Y = P[0].Y - S.Height; break;
                        case LabelCompassEnum.South: Y = P[0].Y; break;
                        case LabelCompassEnum.East: X = P[0].X; break;
                        case LabelCompassEnum.West: X = P[0].X - S.Width; break;
                    }
                    g.DrawString( A.Name, Font, Brush, X, Y );
                    return;
                }
                if( A.Closed )
                {
                    g.DrawPolygon( Pen, P );
                }
                else
                {
                    g.DrawLines( Pen, P );
                }
                if( A.Closed && P.Length == 4 )
                {
                    // corners: top left, top right, bottom right, bottom left
                    this.MarkSide( g, Pen, Brush, A, enSides.Top, P[0], P[1], P );
                    this.MarkSide( g, Pen, Brush, A, enSides.Right, P[1], P[2], P );
                    this.MarkSide( g, Pen, Brush, A, enSides.Bottom, P[2], P[3], P );
                    this.MarkSide( g, Pen, Brush, A, enSides.Left, P[3], P[0], P );
                }
                if( A.Name.Length > 0 )
                {
                    g.DrawString( A.Name, Font, Brush, P[0].X + 2, P[0].Y + 2 );
                }
            }
        }

        // entry: arrow into the window at the middle of the side; exit: arrow out of it;
        // blocked: the side drawn thick
        private void MarkSide( Graphics g, Pen Pen, Brush Brush, Annotation A, enSides Side, System.Drawing.Point P1, System.Drawing.Point P2, System.Drawing.Point[] All )
        {
            if( ( A.Blocked & Side ) != 0 )
            {
                using( Pen Thick = new Pen( A.Color, A.Thickness + 2 ) )
                {
                    g.DrawLine( Thick, P1, P2 );
                }
            }
            bool Entry = ( A.Entry & Side ) != 0, Exit = ( A.Exit & Side ) != 0;
            if( !Entry && !Exit )
            {
                return;
            }
            float MX = ( P1.X + P2.X ) / 2f, MY = ( P1.Y + P2.Y ) / 2f;
            float CX = 0, CY = 0;
            foreach( System.Drawing.Point C in All )
            {
                CX += C.X / 4f;
                CY += C.Y / 4f;
            }
            double Length = Math.Sqrt( ( CX - MX ) * ( CX - MX ) + ( CY - MY ) * ( CY - MY ) );
            if( Length < 1 )
            {
                return;
            }
            // unit vector into the window, and the arrow's length
            float IX = (float)( ( CX - MX ) / Length ), IY = (float)( ( CY - MY ) / Length ), L = 6;
            if( Entry )
            {
                this.Arrow( g, Brush, MX - IX * L, MY - IY * L, IX, IY, L );
            }
            if( Exit )
            {
                this.Arrow( g, Brush, MX, MY, -IX, -IY, L );
            }
        }

        private void Arrow( Graphics g, Brush Brush, float X, float Y, float DX, float DY, float L )
        {
            System.Drawing.PointF Tip = new System.Drawing.PointF( X + DX * L, Y + DY * L );
            g.FillPolygon( Brush, new System.Drawing.PointF[] { Tip, new System.Drawing.PointF( X - DY * L / 2, Y + DX * L / 2 ), new System.Drawing.PointF( X + DY * L / 2, Y - DX * L / 2 ) } );
        }

        // ticks and values of the relative axis along the top of the plot, its label at the left
        private void DrawTXAxis( Graphics g, System.Drawing.Rectangle PlotRect, Font Font )
        {
            Axis AX = this.mGraph.ChartArea.AxisX;
            if( this.mTXXMax == this.mTXXMin )
            {
                return;
            }
            double Scale = ( this.mTXMax - this.mTXMin ) / ( this.mTXXMax - this.mTXXMin );
            double From = this.mTXMin + ( AX.Min - this.mTXXMin ) * Scale, To = this.mTXMin + ( AX.Max - this.mTXXMin ) * Scale;
            double Step = C1.Win.C1ChartBase.baseChartUtils.NiceTickNumber( Math.Abs( To - From ) / 5 );
            SizeF LabelSize = g.MeasureString( this.mTXLabel, Font );
            RectangleF LabelRect = new RectangleF( PlotRect.Left, PlotRect.Top - 4 - LabelSize.Height, LabelSize.Width, LabelSize.Height );
            Brush Brush = Brushes.Black;
            g.DrawString( this.mTXLabel, Font, Brush, LabelRect.Location );
            if( !( Step > 0 ) )
            {
                return;
            }
            for( double T = Math.Ceiling( Math.Min( From, To ) / Step ) * Step; T <= Math.Max( From, To ) + Step * 1e-9; T += Step )
            {
                int X = this.ToPixel( this.mTXXMin + ( T - this.mTXMin ) / Scale, AX.Min ).X;
                g.DrawLine( Pens.Black, X, PlotRect.Top - 3, X, PlotRect.Top );
                string Text = Math.Round( T, 9 ).ToString();
                SizeF S = g.MeasureString( Text, Font );
                RectangleF R = new RectangleF( X - S.Width / 2, PlotRect.Top - 4 - S.Height, S.Width, S.Height );
                if( this.mTXLabel.Length == 0 || !R.IntersectsWith( LabelRect ) )
                {
                    g.DrawString( Text, Font, Brush, R.Location );
                }
            }
        }
        #endregion
    }
}
