using System.Drawing;
using C1.Win.C1Chart;

namespace SELDAVIK.Common.GraphImp.ComponentOne
{
    /// <summary>
    /// Base of the graphs drawn with a ComponentOne chart: keeps the chart control and the plots
    /// (one chart series each), titles, axis labels, the Y range and the back colour.
    /// Useage: + Constructor
    ///         + init
    ///         + the plots' SetData / SetPoint
    ///         + Repaint
    /// </summary>
    public abstract class BaseGraph : IBaseGraph
    {
        #region fields
        protected C1Chart mGraph;
        private Plot[] mPlots = new Plot[0];
        private string mMainTitle = "";
        private string mSubTitle = "";
        private bool mMainTitleBold;
        private bool mSubTitleBold;
        private bool mLabelBold;
        #endregion

        #region Konstruktoren
        public BaseGraph( ref C1Chart Graph )
        {
            this.mGraph = Graph;
        }
        #endregion

        #region public properties
        /// <summary>The curves of the graph, one chart series each.</summary>
        public Plot[] Plots
        {
            get { return this.mPlots; }
            set { this.mPlots = value; }
        }

        public Color BackColor
        {
            get { return this.mGraph.Style.BackColor; }
            set { this.mGraph.Style.BackColor = value; }
        }

        /// <summary>Axis labels in bold.</summary>
        public bool LabelBold
        {
            get { return this.mLabelBold; }
            set
            {
                this.mLabelBold = value;
                this.mGraph.ChartArea.Style.Font = new Font( this.mGraph.Font, value ? FontStyle.Bold : FontStyle.Regular );
            }
        }

        /// <summary>Main title; the sub title is shown in the line below it.</summary>
        public string MainTitle
        {
            get { return this.mMainTitle; }
            set { this.mMainTitle = value; this.SetHeader(); }
        }

        public bool MainTitleBold
        {
            get { return this.mMainTitleBold; }
            set { this.mMainTitleBold = value; this.SetHeader(); }
        }

        public string SubTitle
        {
            get { return this.mSubTitle; }
            set { this.mSubTitle = value; this.SetHeader(); }
        }

        public bool SubTitleBold
        {
            get { return this.mSubTitleBold; }
            set { this.mSubTitleBold = value; this.SetHeader(); }
        }

        public string XAxisLabel
        {
            get { return this.mGraph.ChartArea.AxisX.Text; }
            set { this.mGraph.ChartArea.AxisX.Text = value; }
        }

        public string YAxisLabel
        {
            get { return this.mGraph.ChartArea.AxisY.Text; }
            set { this.mGraph.ChartArea.AxisY.Text = value; }
        }
        #endregion

        #region public functions
        /// <summary>
        /// Initializes the graph with its plots. Required.
        /// </summary>
        /// <param name="NumberOfPlots">Number of plots per graph</param>
        /// <param name="NumberOfPointsPerPlot">Number of points per plot</param>
        public abstract void init( uint NumberOfPlots, uint NumberOfPointsPerPlot );

        /// <summary>Both axes scale to the data again.</summary>
        public virtual void AutoScale()
        {
            foreach( Axis Axis in this.mGraph.ChartArea.Axes )
            {
                Axis.AutoMin = true;
                Axis.AutoMax = true;
            }
        }

        /// <summary>Removes the points of every plot; the plots stay.</summary>
        public void ClearAllPlots()
        {
            foreach( Plot Plot in this.mPlots )
            {
                Plot.Clear();
            }
        }

        /// <summary>Removes plots and annotations.</summary>
        public void RemoveAll()
        {
            this.mGraph.ChartGroups[0].ChartData.SeriesList.Clear();
            this.mPlots = new Plot[0];
            this.RemoveAllAnnotations();
        }

        /// <summary>Removes the drawings over the curves (a plain graph has none).</summary>
        public virtual void RemoveAllAnnotations()
        {
            this.Repaint();
        }

        public void Repaint()
        {
            this.mGraph.Invalidate();
        }

        public virtual void SetRangeY( double Min, double Max )
        {
            this.mGraph.ChartArea.AxisY.Min = Min;
            this.mGraph.ChartArea.AxisY.Max = Max;
        }
        #endregion

        #region private functions
        private void SetHeader()
        {
            string Text = this.mMainTitle;
            if( this.mSubTitle.Length > 0 )
            {
                Text += "\n" + this.mSubTitle;
            }
            this.mGraph.Header.Style.Font = new Font( this.mGraph.Font, this.mMainTitleBold ? FontStyle.Bold : FontStyle.Regular );
            this.mGraph.Header.Text = Text;
        }
        #endregion
    }
}
