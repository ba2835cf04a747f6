/*
 * Computes, lays out and draws one chart axis (X, Y or Y2) for both Cartesian charts and circular
 * (polar and radar) charts. AutoPosition clears the data-extreme cache shared on the owning
 * ChartArea, decides whether the axis has data to show and settles its compass side. It then hands
 * off to AutoPositionCartesianAxis or AutoPositionCircularAxis, which size the axis and call
 * calculateParameters or calculateCircularParameters to fill m_min, m_max, m_major, m_minor,
 * m_prec and m_tprec. Draw later turns those fields into tick values with getMajorTickValues and
 * getMinorTickValues, and into pixels through Scaling and Translation. Setters for range, scale
 * type and tick units recompute where needed and call NotifyChanges, which invalidates the owning
 * chart. In circular mode the X axis computes the plot circle and copies it into the Y axis, so X
 * must be positioned before Y is drawn.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Gets its rectangle layout (m_location, m_size, m_compass, style) from baseChartRect.
	/// Implementing iNotifyChanges lets the two ChartGridStyle objects be handed this axis through
	/// setNotifyChanges.
	/// </summary>
	internal class ChartAxis : C1.Win.C1ChartBase.baseChartRect, iNotifyChanges
	{
		/// <summary>
		/// Tick length multipliers: getTickRect makes a major tick 3 times and a minor tick 2 times
		/// the axis thickness long, so a 2-pixel axis gets 6- and 4-pixel ticks.
		/// DrawCircularAxisTick and AutoPositionCircularAxis reuse majorSizeFactor for the radial
		/// tick length and for the label margin.
		/// </summary>
		private const int majorSizeFactor = 3;
		private const int minorSizeFactor = 2;
		/// <summary>
		/// Padding in pixels added to both dimensions of the widest measured label before
		/// calculateMajorMinor works out how many labels fit along the axis.
		/// </summary>
		private const float annospace = 1.0f;
		/// <summary>
		/// Denominator of the pi-ratio labels: angles are counted in multiples of PI/8 and then
		/// reduced, so a count of 4 is shown as 1/2 of pi.
		/// </summary>
		private const int ratioDenominator = 8;
		protected AxisIdEnum m_axisId;

        protected bool m_reversed;
        /// <summary>
        /// Three-way flag read by OnTop: zero means automatic, positive means forced on top, and
        /// negative means forced off.
        /// </summary>
        protected int m_onTop;
        protected bool m_log;

        // these are the data values.
        protected double m_dataMax;
        protected double m_dataMin;
        // these are the values which are plotted.
        protected double m_max;
        protected double m_min;
        // these are used to calculate the major & minor tick marks
        protected double m_major;
        protected double m_minor;
        // these drive the display of the lines in the chart.
        protected ChartGridStyle m_gridMajor;
        protected ChartGridStyle m_gridMinor;

        // these drive the annotations
        protected AnnotationMethodEnum m_annoMethod;
        protected C1.Win.C1ChartBase.baseChartAnnotation m_anno = new C1.Win.C1ChartBase.baseChartAnnotation();
        /// <summary>
        /// Used when AnnoMethod is ValueLabels. getMajorTickValues takes tick values from it;
        /// labels are then fetched by tick index for Cartesian axes and by value for circular ones.
        /// </summary>
        protected ValueLabelsCollection m_valueLabels;

        // these drive the ticks
        protected TickMarksEnum m_tickMajor = TickMarksEnum.Outside;
        protected TickMarksEnum m_tickMinor = TickMarksEnum.Outside;
        protected TickLabelsEnum m_tickLabels = TickLabelsEnum.NextToAxis;

        /// <summary>
        /// For Cartesian axes, this is the thin strip of the axis line, rebuilt on each
        /// DrawCartesianAxis call. For circular charts, it is the square bounding the plot circle:
        /// the X axis computes it in AutoPositionCircularAxis and copies it into the Y axis, which
        /// takes its center and radius from it.
        /// </summary>
        protected Rectangle m_axisRect = Rectangle.Empty;
        internal Rectangle m_axisOuterRect = Rectangle.Empty; // for piRatio annotations

        protected int m_thickness = 2;
        protected bool m_autoMax = true;
        protected bool m_autoMin = true;
        protected bool m_autoMajor = true;
        protected bool m_autoMinor = true;
        /// <summary>
        /// Stays true until the Compass setter is used. While it is true, AutoPosition and
        /// ReAutoPositionUsingAWidth pick the side from the axis id and the area's inversion;
        /// otherwise AdjustCartesianCompass only moves an explicit side that does not fit the
        /// orientation.
        /// </summary>
        internal bool m_defCompass = true;

        /// <summary>
        /// Reset to NaN at the start of each parameter calculation. Only the bar and
        /// high-low/candle X-axis padding sets it, so that major ticks start from the unpadded
        /// minimum instead of the padded m_min.
        /// </summary>
        protected double m_firstTick = double.NaN; // first tick mark in time format
        /// <summary>
        /// m_prec is the digit position from NicePrecision of the range, passed negated to
        /// PrecCeil, PrecFloor and NiceNumber. m_tprec is the rounding precision handed to
        /// getTickValues; it is recomputed from the step in calculateMajorMinor and fixed at 6 for
        /// circular X axes.
        /// </summary>
        protected int m_prec = 1;
        protected int m_tprec = 1;
        private string m_name;
        /// <summary>
        /// Set by AutoPosition. It is false when the axis has no usable data; Draw and
        /// RedrawAxisLine then skip the axis and its size collapses to zero.
        /// </summary>
        protected bool m_isShowing = true;
        /// <summary>
        /// Count of major ticks from the last draw; the UnitMajor and UnitMinor of a radar X axis
        /// are derived from it.
        /// </summary>
        private int m_majorCount;
        private Font m_symFont; // for piRatios annotations
        /// <summary>
        /// Set by Adjust3DPosition when the axis lies on the back face of a 3D plot. Translation
        /// and DrawCartesianAxis then shift positions by the 3D depth offset.
        /// </summary>
        private bool isOnBackPlane;

		/// <summary>
		/// Shared by the two internal constructors. They leave both grid styles null and create
		/// value labels through the parameterless ValueLabelsCollection constructor, unlike the
		/// public constructor.
		/// </summary>
		internal void init()
		{
			m_visible = true;
			m_valueLabels = new ValueLabelsCollection();
		}

		internal ChartAxis() : base()
		{
			// this constructor only exists to facilitate xml serialization
			init();
		}
		
		internal ChartAxis(AxisIdEnum axisId) : base()
		{
			m_axisId = axisId;
			init();
		}

		/// <summary>
		/// Sets per-axis defaults. X sits South, unrotated, with text centered at the bottom; Y
		/// sits West, rotated 270; Y2 sits East, rotated 90. Each case also records the region code
		/// and the short name used by Name and ToString. Any other axis id keeps the base defaults
		/// and a null name.
		/// </summary>
		public ChartAxis( C1.Win.C1ChartBase.baseChartStyle c1Style, ChartArea chartarea, AxisIdEnum axisId )
			: base(c1Style, chartarea)
		{
			// actually none is the default
			m_ChartStyle.Border.BorderStyle = C1.Win.C1ChartBase.BorderStyleEnum.None;
			m_axisId = axisId;

			switch(axisId)
			{
				case AxisIdEnum.X:
					m_ChartStyle.Rotation = C1.Util.Styles.RotationEnum.Rotate0;
					m_ChartStyle.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Center;
					m_ChartStyle.VerticalAlignment = C1.Util.Styles.AlignVertEnum.Bottom;
					m_compass = C1.Win.C1ChartBase.CompassEnum.South;
					m_regionCode = (int)C1.Win.C1ChartBase.regionCodeEnum.axisX;
					m_name = "X";
					break;
				case AxisIdEnum.Y:
					m_ChartStyle.Rotation = C1.Util.Styles.RotationEnum.Rotate270;
					m_ChartStyle.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Near;
					m_ChartStyle.VerticalAlignment = C1.Util.Styles.AlignVertEnum.Center;
					m_compass = C1.Win.C1ChartBase.CompassEnum.West;
					m_regionCode = (int)C1.Win.C1ChartBase.regionCodeEnum.axisY;
					m_name = "Y";
					break;
				case AxisIdEnum.Y2:
					m_ChartStyle.Rotation = C1.Util.Styles.RotationEnum.Rotate90;
					m_ChartStyle.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Far;
					m_ChartStyle.VerticalAlignment = C1.Util.Styles.AlignVertEnum.Center;
					m_compass = C1.Win.C1ChartBase.CompassEnum.East;
					m_regionCode = (int)C1.Win.C1ChartBase.regionCodeEnum.axisY2;
					m_name = "Y2";
					break;
			}

			// Both grid styles are given this axis, so their changes come back through
			// NotifyChanges.
			m_gridMajor = new ChartGridStyle(this);
			m_gridMinor = new ChartGridStyle(this);
			m_valueLabels = new ValueLabelsCollection(this);
			m_visible = true;
		}

		/// <summary>
		/// Only invalidates. An axis not yet attached to a chart ignores changes.
		/// </summary>
		public override void NotifyChanges()
		{
			if (_chart != null)
				_chart.Invalidate();
		}

        /// <summary>
        /// Copies another axis's settings into this one. m_anno, both grid styles and the symbol
        /// font are assigned by reference, so both axes share those objects afterwards; the grids
        /// are re-pointed to notify this axis. The compass is copied only when the source chose it
        /// explicitly, and a null grid on the source keeps this axis's own grid. Value labels go
        /// through ValueLabelsCollection.fromOther instead of being shared. Nothing is recalculated
        /// or invalidated here.
        /// </summary>
        internal void fromOther(ChartAxis other)
        {
            if (other == null)
                return;

            this.m_text = other.Text;
            m_visible = other.m_visible;
            if (!other.m_defCompass)
                m_compass = other.m_compass;

            m_axisRect = other.m_axisRect;
            m_thickness = other.m_thickness;
            m_reversed = other.m_reversed;
            m_onTop = other.m_onTop;
            m_autoMax = other.m_autoMax;
            m_autoMin = other.m_autoMin;
            m_autoMajor = other.m_autoMajor;
            m_autoMinor = other.m_autoMinor;
            m_defCompass = other.m_defCompass;
            m_tickMajor = other.m_tickMajor;
            m_tickMinor = other.m_tickMinor;
            m_tickLabels = other.m_tickLabels;
            m_anno = other.m_anno;
            m_dataMax = other.m_dataMax;
            m_dataMin = other.m_dataMin;
            m_max = other.m_max;
            m_min = other.m_min;
            m_major = other.m_major;
            m_minor = other.m_minor;
            m_firstTick = other.m_firstTick;
            m_prec = other.m_prec;
            m_tprec = other.m_tprec;
            m_isShowing = other.m_isShowing;
            if (other.m_gridMajor != null)
            {
                m_gridMajor = other.m_gridMajor;
                m_gridMajor.setNotifyChanges(this);
            }
            if (other.m_gridMinor != null)
            {
                m_gridMinor = other.m_gridMinor;
                m_gridMinor.setNotifyChanges(this);
            }
            m_symFont = other.m_symFont;
            m_valueLabels.fromOther(other.m_valueLabels);
            m_annoMethod = other.m_annoMethod;
            m_log = other.m_log;
        }

		// end constructors

        // utility properties

        private ChartArea _area
        {
            // The owning area is m_owner cast to ChartArea, which is null before _setOwner.
            get
            {
                return (ChartArea)m_owner;
            }
        }

		internal C1Chart _chart
		{
			get
			{
				if (_area == null)
					return null;
				return _area._chart;
			}
		}

		/// <summary>
		/// Null when detached. _isPolar, _isRadar and the other helpers that index _groups[0] do
		/// not check for null, so they need an attached chart; the chart type is read from the
		/// first group only.
		/// </summary>
		private ChartGroups _groups
		{
			get
			{
				if (_area == null || _chart == null)
					return null;
				return _chart.ChartGroups;
			}
		}

		internal bool _isPolar
		{
			get
			{
				return _groups[0].ChartType == Chart2DTypeEnum.Polar;
			}
		}
		
		internal bool _isRadar
		{
			get
			{
				return _groups[0].ChartType == Chart2DTypeEnum.Radar;
			}
		}
		
		internal bool _isCircular
		{
			get
			{
				return _isPolar || _isRadar;
			}
		}
		
		internal bool _isCartesian
		{
			get
			{
				return !_isCircular;
			}
		}
		
		internal bool _isAxisX
		{
			get
			{
				return m_axisId == AxisIdEnum.X;
			}
		}
		
		internal bool _isAxisY
		{
			get
			{
				return m_axisId == AxisIdEnum.Y;
			}
		}
		
		internal bool _isAxisY2
		{
			get
			{
				return m_axisId == AxisIdEnum.Y2;
			}
		}
		
		internal bool _isInverted
		{
			get
			{
				return _area.Inverted;
			}
		}
		
		internal ChartGroup _circularGroup
		{
			get
			{
				return _groups[0];
			}
		}
		
		internal Circular _circular
		{
			get
			{
				// Returns the first group's Polar or Radar settings, or null for Cartesian charts.
				// _circularStart, _circularDegrees and _circularMax dereference it, so they are
				// only usable in circular mode.
				Circular circular = null;
				if (_isPolar)
					circular = _circularGroup.Polar;
				else if (_isRadar)
                    circular = _circularGroup.Radar;
				return circular;
			}
		}
		
		internal double _circularStart
		{
			get
			{
				return _circular.Start;
			}
		}
		
		internal bool _circularDegrees
		{
			get
			{
				return _circular.Degrees;
			}
		}
		
		internal double _circularMax
		{
			get
			{
				return _circular._circularMax;
			}
		}
		
		/// <summary>
		/// The axis extent across the side it sits on: its height in an inverted area and its width
		/// otherwise. The setter writes the same dimension.
		/// </summary>
		internal int _awidth // for AutoPosition only
		{
			get
			{
				if (_isInverted)
					return _height;
				return _width;
			}
            set
            {
                if (_isInverted)
                    _height = value;
                else
                    _width = value;
            }
        }

		internal bool _isFilled // for AutoPosition only
		{
			get
			{
				// True when any group is an Area chart, or when any group is Radar and the first
				// group's radar is filled. OnTop uses this as its automatic answer outside 3D.
				bool b = _groups._hasType(Chart2DTypeEnum.Area)
                    || (_groups._hasType(Chart2DTypeEnum.Radar) && _groups[0].Radar.Filled);
				return b;
			}
		}

		
		internal void _setOwner( ChartArea area )
		{
			// Recomputes right away without a Graphics. calculateMajorMinor then measures with the
			// chart's off-screen graphics; if that is missing too, one major step spans the whole
			// range.
			setOwner(area);
			calculateParameters(null);
		}
		

        internal C1.Util.Styles.RotationEnum _rotation
        {
            get
            {
                return m_ChartStyle.Rotation;
            }
            set
            {
                m_ChartStyle.Rotation = value;
            }
        }

        // end utility properties

        // min/max calculation

		private double getBarAdjustment(ChartGroup group)
		{
			// Padding in data units that calculateParameters subtracts from m_min and adds to
			// m_max on a bar chart's X axis. It counts points in the longest series not excluded
			// from display; with fewer than two points, or for a non-bar group, it returns 0.
			// Example: range 10, longest series 5 points, ClusterWidth 80 gives 10 / 5 * 80 * 0.5
			// / 40 = 2.
			int max=0;
			if (group.ChartType == Chart2DTypeEnum.Bar)
			{
				for (int i=0; i<group.ChartData.SeriesList.Count; i++)
				{
					if (group.ChartData[i].Display != SeriesDisplayEnum.Exclude
						&& max < group.ChartData[i].PointData.Length)
						max = group.ChartData[i].PointData.Length;
				}
			}
			if (max > 1)
			{
				return (m_max - m_min) / (max) * group.Bar.ClusterWidth * .5 / 40;
			}
			return 0f;
		}
		
		private bool isTimeFormat
		{
			get
			{
				// Any format outside these seven numeric ones counts as a time format, so date
				// formats and any format not listed take the time-axis path in the calculations.
				switch(AnnoFormat)
				{
					case FormatEnum.NumericManual:
					case FormatEnum.NumericCurrency:
					case FormatEnum.NumericGeneral:
					case FormatEnum.NumericExponential:
					case FormatEnum.NumericPercentage:
					case FormatEnum.NumericRoundtrip:
					case FormatEnum.NumericHexadecimal:
						return false;
				}
				return true;
			}
		}
		
        /// <summary>
        /// Chooses m_major, with m_minor as half of it, from how many labels fit along the axis.
        /// When only the minor step is automatic, minor becomes half the current major. Without any
        /// Graphics, the major step becomes the whole range, giving a single interval. Otherwise
        /// the method measures the larger of the labels for m_max and m_min, divides the axis
        /// length by that size to get the number of label slots, and divides the range by the slot
        /// count to get the smallest acceptable step, which is then rounded up to a nice value.
        /// </summary>
        private void calculateMajorMinor(Graphics g, bool isTime, string axisAnno, double tinc)
        {
            if (m_autoMajor || m_autoMinor)
            {
                // force recalc on max/min changes
                if (!m_autoMajor)
                { // just calc minor
                    m_minor = m_major / 2.0;
                    return;
                }

                double range = m_max - m_min;
                if (g == null && _chart != null)
                {   
                    g = _chart.m_osGraph;
                }
                if (g == null)
                {
                    m_major = range;
                }
                else
                {               
                    // calc annotation width 
                    SizeF maxExt, minExt;
                    int prec;
                    if (isTime)
                    {
						maxExt = g.MeasureString(m_anno.getAnnoFormatString(m_max), m_ChartStyle.Font);
						minExt = g.MeasureString(m_anno.getAnnoFormatString(m_min), m_ChartStyle.Font);
                    }
                    else
                    {
                        // Numeric labels are measured with one more digit than the range's
                        // precision, set to 0 when outside 0..15. The measured value is the
                        // integer part padded with 9 in every decimal place: m_max 9 with prec 1
                        // gives 9 + 1 * (1 - 0.1) = 9.9. A negative value gets the same padding
                        // with its sign, and zero is measured as 0.
                        prec = C1.Win.C1ChartBase.baseChartUtils.NicePrecision(range) + 1;
                        if (prec < 0 || prec > 15)
                            prec = 0;
						// with all prec digits, as the labels have them: 9 is measured as 9.9
						maxExt = g.MeasureString(m_anno.getAnnoFormatString(System.Math.Truncate(m_max) + System.Math.Sign(m_max) * (1 - System.Math.Pow(10, -prec))), m_ChartStyle.Font);
						minExt = g.MeasureString(m_anno.getAnnoFormatString(System.Math.Truncate(m_min) + System.Math.Sign(m_min) * (1 - System.Math.Pow(10, -prec))), m_ChartStyle.Font);
                    }

                    // Both extents take the larger of the two labels, so the slot size fits
                    // whichever end is wider or taller.
                    if (maxExt.Width < minExt.Width)
                        maxExt.Width = minExt.Width;
                    if (maxExt.Height < minExt.Height)
                        maxExt.Height = minExt.Height;
                    maxExt.Height += annospace; maxExt.Width += annospace;


                    // calc number that can fit
                    int spaceCount = 0;
                    double fspaceCount = 0;
                    // Horizontal axes divide m_size.Width by the label width, vertical ones
                    // m_size.Height by the label height. A zero label size gives infinity, which
                    // is treated as no slots.
                    if (!isVertical)
                    {
                        fspaceCount = m_size.Width / maxExt.Width;
                        if (double.IsInfinity(fspaceCount))
                            spaceCount = 0;
                        else
                            spaceCount = asInt(fspaceCount);
                    }
                    else
                    {
                        fspaceCount = m_size.Height / maxExt.Height;
                        if (double.IsInfinity(fspaceCount))
                            spaceCount = 0;
                        else
                            spaceCount = asInt(fspaceCount);
                    }

                    // fspaceCount is reused from here on as the candidate step. It starts at the
                    // full range, which is kept when no label slot fits.
                    fspaceCount = range;
                    if (spaceCount > 0) // adjust range
                    {
                        // Worked example: range 100, an axis 400 px wide and labels 40 px wide
                        // give 10 slots and a minimum step of 10. Time axes never go below the
                        // smallest time unit tinc; above it, NiceTimeUnit rounds the step for the
                        // current format.
                        range /= spaceCount;
                        if (isTime)
                        {
                            if (range < tinc)
                            {
                                m_major = tinc;
                            }
                            else
                            {
                                m_major = C1.Win.C1ChartBase.TimeAxis.NiceTimeUnit(range, (C1.Win.C1ChartBase.AnnotationFormatEnum)AnnoFormat, axisAnno);
                            }
                        }
                        else
                        {
                            // Numeric steps first try NiceNumber of twice the minimum step, then
                            // NiceNumber of the step itself, then NiceTickNumber. The first
                            // candidate that is not smaller than the per-slot minimum is kept.
                            // m_tprec follows the precision of that minimum step.
                            m_tprec = C1.Win.C1ChartBase.baseChartUtils.NicePrecision(range);
                            fspaceCount = C1.Win.C1ChartBase.baseChartUtils.NiceNumber(2.0 * range, -m_prec, true);
                            if (fspaceCount < range)
                                fspaceCount = C1.Win.C1ChartBase.baseChartUtils.NiceNumber(range, -m_prec + 1, false);
                            if (fspaceCount < range)
                                fspaceCount = C1.Win.C1ChartBase.baseChartUtils.NiceTickNumber(range);
                            if (m_autoMajor)
                                m_major = fspaceCount;
                        }
                    }
                    else
                    {
                        if (m_autoMajor)
                            m_major = fspaceCount;
                    }
                }
                if (m_autoMinor)
                {
                    m_minor = m_major / 2.0;
                }
                
            }
        }

        /// <summary>
        /// Recomputes the plotted range and tick steps of a Cartesian axis, in this order: data
        /// extremes; automatic ends taken from the data; degenerate ranges widened; ends rounded
        /// (powers of ten for log, time units for dates, precision digits for numbers); step
        /// calculation; ends snapped to whole steps. Last comes the X-axis padding for bar and
        /// high-low/candle charts, which runs the step calculation a second time because the range
        /// has grown.
        /// </summary>
        internal void calculateParameters(Graphics g)
        {
            bool isTime = isTimeFormat;
            // m_firstTick only keeps a value if the bar or high-low/candle padding below sets it
            // again.
            m_firstTick = double.NaN;
			m_dataMax = getDataMax();
			m_dataMin = getDataMin();

			// A log scale cannot show zero or negative ends, so such ends are switched back to
			// automatic and replaced from the data below.
			if (m_log && _isCartesian)
			{
				if (m_min <= 0) m_autoMin = true ;
				if (m_max <= 0) m_autoMax = true ;
			}
			
            // The sentinels double.MinValue and double.MaxValue mean there is no data; the
            // previous end is then kept.
            if (m_autoMax && m_dataMax != double.MinValue)
                m_max = m_dataMax;
            if (m_autoMin && m_dataMin != double.MaxValue)
                m_min = m_dataMin;

			double range;
			// Equal ends are widened by 0.1% of the value on each side: min = max = 50 becomes
			// 49.95 to 50.05. On a log axis this is left to the decade widening further down.
			if (m_max == m_min)
			{
				if (!m_log)
				{
					range = m_min;
					if (m_min != 0)
						m_min -= System.Math.Abs(range * 0.001);
					m_max += System.Math.Abs(range * 0.001);
				}
			} 
			else if (m_max < m_min)
			{
				// swapped? for now just force to be different
				if (m_autoMax)
					m_max = m_min + 1;
				if (m_autoMin)
				{
					if (m_log)
						m_min = m_max / 2.0;
					else
						m_min = m_max - 1;
				}
			}
			range = m_max - m_min;

            double fincval = 0;
            string axisAnno = null;

            // Cleared on every pass so an earlier guessed date format does not linger. For a
            // DateManual axis with no format string, GetTimeDefaultFormat picks one from the
            // range, and it becomes the default for the labels.
            m_anno.DefaultAnnoFormatString = "";
            if (isTime)
            {
				axisAnno = AnnoFormatString;
				if (AnnoFormat.Equals(FormatEnum.DateManual) && axisAnno.Length == 0)
				{
					axisAnno = C1.Win.C1ChartBase.TimeAxis.GetTimeDefaultFormat(m_max, m_min);
					m_anno.DefaultAnnoFormatString = axisAnno;
				}

                // fincval is the smallest time step for the format. It feeds the rounding below
                // and is the lower bound tinc in calculateMajorMinor.
                fincval = C1.Win.C1ChartBase.TimeAxis.NiceTimeUnit(0.0, (C1.Win.C1ChartBase.AnnotationFormatEnum)AnnoFormat, axisAnno);
            }
			m_prec = C1.Win.C1ChartBase.baseChartUtils.NicePrecision(range);
			if (m_autoMax)
			{
				// Log ends go out to whole decades: a max of 350 becomes 10^ceil(log10 350) =
				// 1000, and a min of 3 becomes 10^floor(0.477) = 1.
				if (m_log && _isCartesian) 
					m_max = System.Math.Pow(10, System.Math.Ceiling(System.Math.Log10(m_max)));
				else if (isTime)
				{
                    // RoundTime rounds to a whole fincval. When that moves the end inward, the end
                    // is pushed out by one more unit so the data stays inside.
                    double tmax = C1.Win.C1ChartBase.TimeAxis.RoundTime(m_max, fincval, true);
                    if (tmax < m_max)
                        m_max = tmax + fincval;
                    else
                        m_max = tmax;
                }
				else
				{
						// Rounds up at the range's precision digit. An infinite or NaN result
						// leaves m_max unchanged.
						double max = C1.Win.C1ChartBase.baseChartUtils.PrecCeil(-m_prec, m_max);

						if (!(double.IsInfinity(max) || double.IsNaN(max)))
							m_max = max;
				}
			}
			if (m_autoMin)
			{
				if (m_log && _isCartesian)
					m_min = System.Math.Pow(10, System.Math.Floor(System.Math.Log10(m_min)));
				else if (isTime)
				{
                    double tmin = C1.Win.C1ChartBase.TimeAxis.RoundTime(m_min, fincval, false);
                    if (tmin > m_min)
                        m_min = tmin - fincval;
                    else
                        m_min = tmin;
                }
				else
				{
						double min = C1.Win.C1ChartBase.baseChartUtils.PrecFloor(-m_prec, m_min);
						if (!(double.IsInfinity(min) || double.IsNaN(min)))
							m_min = min;
				}
			}

			// On log axes, a single-point range (min equal to max after rounding) is opened by one
			// decade each way. Automatic steps are fixed at 10 for major and 1 for minor, and both
			// are passed to getTickValuesLog.
			if (m_log && _isCartesian)
			{
				if (m_max == m_min)
				{
					m_max *= 10;
					m_min /= 10;
				}
				if (m_autoMajor)
					m_major = 10;
				if (m_autoMinor)
					m_minor = 1;
			}
			else if (m_autoMajor || m_autoMinor)
			{
				// exact min, max to make display look nicer
				range = m_max - m_min;

                calculateMajorMinor(g, isTime, axisAnno, fincval);

				// Snaps an automatic max up to a whole number of major steps. A max of 47 with
				// major 10 leaves a remainder of 7, so max becomes 47 + 3 = 50, which is then
				// rounded again at the precision digit. Time axes keep their RoundTime ends.
				if (m_autoMax && m_major != 0 && !isTime)
				{
					range = m_max - (int)(m_max / m_major) * m_major;
					if (range != 0)
					{
						m_max += m_major - range;
						m_max = C1.Win.C1ChartBase.baseChartUtils.PrecCeil(-m_prec, m_max);
					}
				}
				// Does the same for an automatic min: a min of 3 with major 10 has remainder 3 and
				// drops to 0. The cast to int truncates toward zero.
				if (m_autoMin && m_major != 0 && !isTime)
				{
					range = m_min - (int)(m_min / m_major) * m_major;
					if (range != 0)
					{
						m_min -= System.Math.Abs(range);
						m_min = C1.Win.C1ChartBase.baseChartUtils.PrecFloor(-m_prec, m_min);
					}
				}
			}
			// Bar charts on a linear X axis pad both automatic ends by the larger bar adjustment
			// of the first two groups. Zero padding falls back to one minor step. Padding wider
			// than a minor step is rounded down to whole minor steps, so 12 with minor 5 becomes
			// 10.
			if (_isAxisX && !m_log)
			{
				if (_groups._hasType(Chart2DTypeEnum.Bar))
				{
					double barAdjust = System.Math.Max(
						getBarAdjustment(_groups[0]),
						getBarAdjustment(_groups[1]));

					if (barAdjust == 0)
						barAdjust = m_minor;
					else
					{
						if (m_minor < barAdjust && m_minor != 0)
						{
							barAdjust = System.Math.Floor(barAdjust / m_minor) * m_minor;
						}
					}

					if (m_autoMin)
					{
						// The unpadded min is kept as the first tick, then moved back in
						// half-major steps while it stays inside the padded range. First tick 10,
						// min -2 and major 10 give 10, 5, 0, stopping because -5 < -2.
						m_firstTick = m_min;
						m_min -= barAdjust;
					}
					if (m_autoMax)
						m_max += barAdjust;
                    // Recomputed because the padding has grown the range; the walk below uses the
                    // new major.
                    calculateMajorMinor(g, isTime, axisAnno, fincval);
                    if (!double.IsNaN(m_firstTick))
                    {
                        double half = m_major / 2.0;
                        if (half > 0)
                        {
                            while (m_firstTick - half >= m_min)
                                m_firstTick -= half;
                        }
                    }
                }
				else if (_groups._hasType(Chart2DTypeEnum.HiLoOpenClose)
                    || _groups._hasType(Chart2DTypeEnum.Candle))
				{
					// High-low/open-close and candle X axes pad each automatic end by one minor
					// step. They also keep the unpadded min as the first tick, but without the
					// half-step walk.
					if (m_autoMin)
					{
						m_firstTick = m_min;
						m_min -= m_minor;
					}
					if (m_autoMax)
						m_max += m_minor;
                    calculateMajorMinor(g, isTime, axisAnno, fincval);

				}
			}
			else if (_isAxisX && m_log)
			{ // fixup min/max if too close together.
				
				// On logarithmic bar X axes, an automatic end is pushed out one more decade when
				// the data lies within a tenth of it: max 1000 with data max 950 gives 950 + 100
				// >= 1000, so max becomes 10000.
				if (m_autoMax || m_autoMin)
                {
                    if (_groups._hasType(Chart2DTypeEnum.Bar))
                    {
				        if (m_autoMax && m_dataMax + m_max / 10 >= m_max)
					        m_max *= 10;
				        if (m_autoMin && m_dataMin - m_min / 10 <= m_min)
					        m_min /= 10;
                    }
                }
			}
		}

		/// <summary>
		/// Circular counterpart of calculateParameters. The X axis is angular and always runs from
		/// 0 to _circularMax with both ends automatic. The Y axis is radial: max is the larger of
		/// the data max and the magnitude of the data min, and min is the data min when it is not
		/// negative, else 0, so data from -30 to 20 gives 0 to 30. The Y ends are then rounded at
		/// the precision digit, and a step is chosen from how many labels fit.
		/// </summary>
		private void calculateCircularParameters(Graphics g)
		{
			
			bool isAxisX = _isAxisX;
			m_firstTick = double.NaN;
			
			m_dataMax = getDataMax();
			m_dataMin = getDataMin();
			
			if (isAxisX)
			{
				m_max = _circularMax;
				m_autoMax = true;
				m_min = 0;
				m_autoMin = true;
			}
			else
			{
				if (m_autoMax)
				{
					m_max = m_dataMax;
					if (System.Math.Abs(m_dataMin) > m_max)
						m_max = System.Math.Abs(m_dataMin);
				}
				if (m_autoMin)
				{
					if (m_dataMin >= 0)
						m_min = m_dataMin;
					else
						m_min = 0;
				}
			}
			double range = m_max - m_min;
			
			m_prec = C1.Win.C1ChartBase.baseChartUtils.NicePrecision(range);
			if (!isAxisX)
			{
				if (m_autoMax)
					m_max = C1.Win.C1ChartBase.baseChartUtils.PrecCeil(-m_prec, m_max);

				if (m_autoMin)
					m_min = C1.Win.C1ChartBase.baseChartUtils.PrecFloor(-m_prec, m_min);
			}
            m_anno.DefaultAnnoFormatString = "";
            // For radar charts with an empty DateManual format, a format is guessed from the
            // range. The X axis uses the raw data extremes because its own range runs from 0 to
            // the full angle.
            if (_isRadar && isTimeFormat && AnnoFormat.Equals(FormatEnum.DateManual) && AnnoFormatString.Length == 0 )
            {   // use a guess at the format contextually
				if (isAxisX)
	                m_anno.DefaultAnnoFormatString = C1.Win.C1ChartBase.TimeAxis.GetTimeDefaultFormat(m_dataMax, m_dataMin);
				else
	                m_anno.DefaultAnnoFormatString = C1.Win.C1ChartBase.TimeAxis.GetTimeDefaultFormat(m_max, m_min);
            }
			
			if (m_autoMajor || m_autoMinor)
			{
				if (g == null && _chart != null)
				{
					g = _chart.m_osGraph;
				}
				
				if (g == null)
				{
					m_major = range;
				}
				else
				{
					SizeF maxExt = SizeF.Empty;
					SizeF minExt = SizeF.Empty;
					// With tick labels turned off, slots are still counted, using a fixed 8 by 8
					// extent instead of measured text.
					if (!m_tickLabels.Equals(TickLabelsEnum.None))
					{
						maxExt = g.MeasureString(m_anno.getAnnoFormatString(m_max), m_ChartStyle.Font);
						minExt = g.MeasureString(m_anno.getAnnoFormatString(m_min), m_ChartStyle.Font);
					}
					else
					{
						// no labels shown: use a fixed nominal extent
						maxExt = new SizeF(8, 8);
						minExt = new SizeF(8, 8);
					}
				
					if (maxExt.Width < minExt.Width)
						maxExt.Width = minExt.Width;
					if (maxExt.Height < minExt.Height)
						maxExt.Height = minExt.Height;
				
					// calc number that can fit
					double spaceCount = range;
					// Slots are counted as the height of the circle's bounding square divided by
					// the label height.
					int numLabels = asInt(m_axisRect.Height / maxExt.Height);
					if (numLabels > 0)
					{ // adjust range
						if (isAxisX)
						{
							int[] stepValues = null;
							// With degrees or pi ratios, the slot count is snapped to this table:
							// the first entry not above the count is taken, and numLabels becomes
							// twice one less than that entry. Example: 10 slots skips 19 and 13
							// and stops at 7, giving (7 - 1) * 2 = 12 steps. Fewer than 3 slots
							// reach 0, giving -2, which skips the division, so the step stays the
							// whole range (a full 360 is then halved below).
							if (_circularDegrees)
								stepValues = new int[] { 19, 13, 7, 5, 3, 0 };
							else if (_piRatios)
								stepValues = new int[] { 9, 5, 3, 0 }; 
							
							if (stepValues != null)
							{
								int i;
								for (i = 0; i < stepValues.Length; i++)
								{
									if (numLabels >= stepValues[i])
										break;
								}
								numLabels = (stepValues[i] - 1) * 2;
							}
							else
							{
								// Other angular axes use at most 5 slots, unless more fit side by
								// side by width. The step count is then (slots - 1) * 2, reduced
								// by 2 when it is 6 or more and not a multiple of 4, and capped at
								// 36. Example: 8 slots by width gives 14, reduced to 12.
								if (numLabels > 5)
								{ // hide some of the labels when full donut is seen
									numLabels = 5;
									
									// BUT, if the labels could be oriented horizontally and squeezed a bit closer together,
									// display them by calculating them by width instead of height
									int numLabelsX = asInt(m_axisRect.Width / maxExt.Width);
									if (numLabelsX > 5)
										numLabels = numLabelsX;
								}
								
								numLabels = (numLabels - 1) * 2;
								if (numLabels >= 6 && (numLabels % 4) != 0)
								{
									numLabels -= 2;
								}
								if (numLabels > 36)
									numLabels = 36;
							}
						}
						else
						{
							// On an East or West compass the radial labels are counted by width.
							// The count is divided by 4, and the step then goes through the same
							// nice-number sequence as in calculateMajorMinor.
							if (m_compass == C1.Win.C1ChartBase.CompassEnum.East || m_compass == C1.Win.C1ChartBase.CompassEnum.West)
								numLabels = asInt(m_axisRect.Width / maxExt.Width);
							numLabels /= 4;
						}
												
						if (numLabels > 0)
							spaceCount /= numLabels;
					
						double unit;
						// An angular step of exactly 360 is halved so that at least two angles get
						// ticks. m_tprec is fixed at 6 for angles.
						if (isAxisX)
						{
							unit = spaceCount;
							if (unit == 360)
								unit = 180;
							m_tprec = 6;
						}
						else
						{
							m_tprec = C1.Win.C1ChartBase.baseChartUtils.NicePrecision(spaceCount);
							unit = C1.Win.C1ChartBase.baseChartUtils.NiceNumber(2.0 * spaceCount, -m_prec, true);
							if (unit < spaceCount)
								unit = C1.Win.C1ChartBase.baseChartUtils.NiceNumber(spaceCount, -m_prec + 1, false);
							if (unit < spaceCount)
								unit = C1.Win.C1ChartBase.baseChartUtils.NiceTickNumber(spaceCount);
						}
						
						if (m_autoMajor)
							m_major = unit;
					}
				}
				if (m_autoMinor)
				{
					m_minor = m_major / 2.0;
				}
			}
		}

		internal bool _isShowing
		{
			get
			{
				return m_isShowing && Visible;
			}
		}
        /// <summary>
        /// Folds one candidate value into a running extreme. NaN and values the group's data
        /// reports as holes are ignored, and a NaN running value takes the first candidate. On a
        /// log Cartesian axis, non-positive candidates are never taken. For a minimum, a
        /// non-positive running value is replaced by the next positive candidate: running -5 with
        /// candidate 2 gives 2, even though 2 is larger.
        /// </summary>
        private double getExtremeOf(ChartGroup grp, double prevVal, double testVal, bool isMax)
        {
            if (!double.IsNaN(testVal) && !grp.ChartData.IsHole(testVal))
            {
                if (double.IsNaN(prevVal))
                {
                    if (m_log && _isCartesian)
                    {
                        if (testVal > 0)
                            prevVal = testVal;
                    }
                    else
                        prevVal = testVal;
                }
                else
                {
                    if (isMax)
                    {
                        if (testVal > prevVal)
                            prevVal = testVal;
                    }
                    else
                    {
                        if (testVal < prevVal || (m_log && _isCartesian && prevVal <= 0))
                        {
                            if (m_log && _isCartesian)
                            {
                                if (testVal > 0)
                                    prevVal = testVal;
                            }
                            else
                                prevVal = testVal;
                        }
                    }
                }
            }
            return prevVal;
        }


        /// <summary>
        /// Returns this axis's data extreme from the area-wide cache, building the cache on first
        /// use after AutoPosition cleared it. X extremes are folded across every axis-type group
        /// with getExtremeOf. Y comes from group 0 and Y2 from the later groups; each later group
        /// assigns instead of merging, so the last one stands. For polar charts, Y takes in the Y2
        /// extremes. Whether the log branch runs depends on this axis's m_log, and the cached
        /// result then serves every axis of the area until the next clear.
        /// </summary>
        private double getDataExtreme(bool isMax)
        {
            double w = double.NaN;
            ChartGroup grp = null;

            axisCache cache = _area.m_axisCache;
            if (cache == null)
            {   
                cache = new axisCache();
                _area.m_axisCache = cache;
                for(int iGrp=_groups.Count, iG=0; iG<iGrp; iG++)
                {
                    grp = _groups[iG];
                    if (!grp.isAxisType) // eg, color type
                        continue;

                    ChartData cd = grp.ChartData;
                    double newXMax = 0, newXMin = 0, newYMax = 0, newYMin = 0;
                    // Log mode asks the data for positive-only extremes and tells it which axes
                    // are logarithmic. Group 0 is paired with Y, later groups with Y2.
                    if (m_log && _isCartesian)
                    {
                        if (iG == 0)
                            cd.getDataExtremesPos(ref newXMax, ref newXMin, ref newYMax, ref newYMin,
                                                    _area.AxisX.IsLogarithmic, _area.AxisY.IsLogarithmic);
                        else
                            cd.getDataExtremesPos(ref newXMax, ref newXMin, ref newYMax, ref newYMin,
                                                    _area.AxisX.IsLogarithmic, _area.AxisY2.IsLogarithmic);
                    }
                    else
                    {
                        cd.getDataExtremes(ref newXMax, ref newXMin, ref newYMax, ref newYMin);
                    }
                    
                    cache.m_xMax = getExtremeOf(grp, cache.m_xMax, newXMax, true);
                    cache.m_xMin = getExtremeOf(grp, cache.m_xMin, newXMin, false);
                    if (cache.m_xMin == double.MaxValue) // all negs, pos data set empty
                        cache.m_xMin = newXMin;
                    if (cache.m_xMax == double.MinValue)
                        cache.m_xMax = newXMax;
                    
                    if (iG == 0)
                    {
                        cache.m_yMax = newYMax;
                        cache.m_yMin = newYMin;
                    }
                    else
                    {
                        cache.m_y2Max = newYMax;
                        cache.m_y2Min = newYMin;
                    }
                }
                
                if (_groups[0].ChartType == Chart2DTypeEnum.Polar)
                {
                    if (cache.m_y2Max > cache.m_yMax)
                        cache.m_yMax = cache.m_y2Max;
                    if (cache.m_y2Min < cache.m_yMin)
                        cache.m_yMin = cache.m_y2Min;
                }
            }
            
            switch (m_axisId)
            {
                case AxisIdEnum.X:
                    if (isMax)
                        w = cache.m_xMax;
                    else
                        w = cache.m_xMin;
                    break;
                case AxisIdEnum.Y:
                    if (isMax)
                        w = cache.m_yMax;
                    else
                        w = cache.m_yMin;
                    break;
                case AxisIdEnum.Y2:
                    if (isMax)
                        w = cache.m_y2Max;
                    else
                        w = cache.m_y2Min;
                    break;
                default:
                    break;
            }
            return w;
        }
        private double getDataMax()
        {
            return getDataExtreme(true);
        }

        private double getDataMin()
        {
            return getDataExtreme(false);
        }
        
		private ChartArea chartArea
		{
			get
			{
				return (ChartArea)m_owner ;
			}
		}

        /// <summary>
        /// Both content-size overrides only delegate to the base implementation.
        /// </summary>
        protected override int GetContentWidth(System.Drawing.Graphics g, int height)
        {
            int w = base.GetContentWidth(g, height);
            return w;
        }

        protected override int GetContentHeight(Graphics g, int width)
        {
            int h = base.GetContentHeight(g, width);
            return h;
        }

        /// <summary>
        /// West and East are the vertical sides. Code that measures along the axis switches between
        /// width and height on this value.
        /// </summary>
        internal bool isVertical
        {
            get
            {
                return m_compass == C1.Win.C1ChartBase.CompassEnum.West || m_compass == C1.Win.C1ChartBase.CompassEnum.East;
            }
        }

		/// <summary>
		/// Vertical alignment maps to StringAlignment with Bottom as Near and Top as Far; the
		/// matching From methods map back the same way, and any other value maps to Center.
		/// </summary>
		internal StringAlignment vertToStringAlignment()
		{
			// eg, lower left corner is 0,0 for this
			if (Style.VerticalAlignment == C1.Util.Styles.AlignVertEnum.Bottom)
				return StringAlignment.Near;
			if (Style.VerticalAlignment == C1.Util.Styles.AlignVertEnum.Top)
				return StringAlignment.Far;
			return StringAlignment.Center;
		}

		internal StringAlignment horzToStringAlignment()
		{
			// eg, lower left corner is 0,0 for this
			if (Style.HorizontalAlignment == C1.Util.Styles.AlignHorzEnum.Near)
				return StringAlignment.Near;
			if (Style.HorizontalAlignment == C1.Util.Styles.AlignHorzEnum.Far)
				return StringAlignment.Far;
			return StringAlignment.Center;
		}

		internal void vertFromStringAlignment(StringAlignment sa)
		{
			// eg, lower left corner is 0,0 for this
			if (sa ==StringAlignment.Near)
                Style.VerticalAlignment = C1.Util.Styles.AlignVertEnum.Bottom;
			else if (sa == StringAlignment.Far)
					Style.VerticalAlignment = C1.Util.Styles.AlignVertEnum.Top;
				else
					Style.VerticalAlignment = C1.Util.Styles.AlignVertEnum.Center;
		}
		internal void horzFromStringAlignment(StringAlignment sa)
		{
			// eg, lower left corner is 0,0 for this
			if ( sa ==StringAlignment.Near)
				Style.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Near;
			else if (sa == StringAlignment.Far)
					Style.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Far;
				else
					Style.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Center;
		}

		/// <summary>
		/// Reads or writes the alignment that runs along the axis: the vertical alignment on a West
		/// or East axis, the horizontal one otherwise. The same value therefore lands on a
		/// different style property once the compass changes.
		/// </summary>
		internal StringAlignment _alignment
		{
			get
			{
				
				if (isVertical)
					return vertToStringAlignment();
				else
					return horzToStringAlignment();
			}
			set
			{
				if (isVertical)
					vertFromStringAlignment(value);
				else
					horzFromStringAlignment(value);
			}
		}
		// reorient axis text to preserve appearance after exchange
		internal void _rotateUp()
		{
			// Uses the current rotation's integer value as an index into this four-entry order and
			// takes the next entry, wrapping after the last. _rotateDown takes the previous entry,
			// adding the length first so the index never goes negative.
			C1.Util.Styles.RotationEnum[] rotationValues = new[] {C1.Util.Styles.RotationEnum.Rotate0, C1.Util.Styles.RotationEnum.Rotate180,
										C1.Util.Styles.RotationEnum.Rotate270, C1.Util.Styles.RotationEnum.Rotate90};

			int index = (int)_rotation;
			index = (index + 1) % rotationValues.Length;
			_rotation = rotationValues[index];
				
		}
		internal void _rotateDown()
		{
            C1.Util.Styles.RotationEnum[] rotationValues = new[] { C1.Util.Styles.RotationEnum.Rotate0, C1.Util.Styles.RotationEnum.Rotate180,
										C1.Util.Styles.RotationEnum.Rotate270, C1.Util.Styles.RotationEnum.Rotate90 };
			
			int index = (int)_rotation;
			index = (index - 1 + rotationValues.Length) % rotationValues.Length;
			_rotation = rotationValues[index];
		}

		/// <summary>
		/// Moves the axis to the matching side when the area's inversion changes. The first branch
		/// covers inverting an X axis or un-inverting a Y/Y2 axis: North goes East and South goes
		/// West. The other branch moves East to North and West to South. The intermediate
		/// alignments are written while the old compass still decides which style property
		/// _alignment sets. Once the compass changes, the saved alignment is written again so it
		/// lands on the property for the new orientation.
		/// </summary>
		internal void invert(bool newInvertedSetting)
		{
			CompassEnum oldDir = (CompassEnum)m_compass;
			CompassEnum dir = oldDir;
			StringAlignment alignment = _alignment;
			if (newInvertedSetting.Equals(_isAxisX))
			{
				if (oldDir == CompassEnum.North)
				{
					dir = CompassEnum.East;
					_alignment = StringAlignment.Far;
					_rotateUp();
				}
				else if (oldDir == CompassEnum.South)
				{
					dir = CompassEnum.West;
					_alignment = StringAlignment.Near;
					_rotateDown();
				}
			}
			else
			{
				if (oldDir == CompassEnum.East)
				{
					dir = CompassEnum.North;
					_alignment = StringAlignment.Far;
					_rotateDown();
				}
				else if (oldDir == CompassEnum.West)
				{
					dir = CompassEnum.South;
					_alignment = StringAlignment.Near;
					_rotateUp();
				}
			}
			if (! dir.Equals(oldDir))
			{
				m_compass = (C1.Win.C1ChartBase.CompassEnum)dir;
				_alignment = alignment;
			}
		}

		public double Max
		{
			get
			{
				return m_max;
			}
            // Without an owner, the value is only stored. On an attached axis, setting Max turns
            // automatic max off. A value at or below Min drags Min down to keep the old span (min
            // 0, max 100 and new max -10 give min -110), or to value / 10 on a log axis; Min then
            // also stops being automatic. Parameters are recomputed with the circular or Cartesian
            // routine. Assigning the current value only turns auto off.
            set
            {
                if (m_owner == null)
                {
                    m_max = value;
                    return;
                }

                m_autoMax = false;
				if (m_max != value)
				{
					if (value <= m_min)
					{
						if (m_log)
							m_min = value / 10;
						else
                        {
                            // Keeps value minus span from going below double.MinValue; in that
                            // case Min is set to double.MinValue.
                            if (value > double.MinValue + (m_max - m_min))
					            m_min = value - (m_max - m_min);
                            else
                                m_min = double.MinValue;
                        }
						m_autoMin = false;
					}
					m_max = value;
					if (_isCircular)
						calculateCircularParameters(null);
					else
						calculateParameters(null);
					NotifyChanges();
				}
            }
		}

        public double Min
        {
            get
            {
                return m_min;
            }
            // Mirror of Max. A value at or above Max pushes Max up by the old span, or to value *
            // 10 on a log axis, with a limit of double.MaxValue, and Max stops being automatic.
            set
            {
                if (m_owner == null)
                {
                    m_min = value;
                    return;
                }

                m_autoMin = false;
				if (m_min != value)
				{
					if (value >= m_max)
					{
						if (m_log)
							m_max = value * 10;
						else
                        {
                            if (value < double.MaxValue - (m_max - m_min))
                                m_max = value + (m_max - m_min);
                            else
                                m_max = double.MaxValue;
                        }
						m_autoMax = false;
					}
					m_min = value;
					if (_isCircular)
						calculateCircularParameters(null);
					else
						calculateParameters(null);
					NotifyChanges();
				}
            }
        }

		public string Name
		{
			get
			{
				
				return m_name;	
			}
		}

		/// <summary>
		/// Produces AxisX, AxisY or AxisY2 for the three standard ids.
		/// </summary>
		public override string ToString()
		{
			return "Axis" + m_name;
		}

		/// <summary>
		/// Hidden from editors; forwards to the annotation object.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public int AnnotationRotation
        {
            get
            {
                return m_anno.AnnotationRotation;
            }

            set
            {
                m_anno.AnnotationRotation = value;
				NotifyChanges();
            }
        }

		/// <summary>
		/// FormatEnum and the base AnnotationFormatEnum are cast into each other, so their numeric
		/// values must match. Changing the format does not recompute the steps here; that happens
		/// on the next AutoPosition.
		/// </summary>
		public virtual FormatEnum AnnoFormat
		{
			get
			{
				return (FormatEnum)m_anno.AnnoFormat;
			}
			set
			{
				m_anno.AnnoFormat = (C1.Win.C1ChartBase.AnnotationFormatEnum)value;
				NotifyChanges();
			}
		}

        public virtual string AnnoFormatString
        {
            get
            {
                return m_anno.AnnoFormatString;
            }

            set
            {
                m_anno.AnnoFormatString = value;
				NotifyChanges();
            }
        }


        public int Thickness
        {
            get
            {
                return m_thickness;
            }

            // Zero or negative thickness is stored as 1.
            set
            {
                if (value > 0)
                    m_thickness = value;
                else
                    m_thickness = 1;
                NotifyChanges();

            }
        }

        public bool Reversed
        {
            get
            {
                return m_reversed;
            }

            set
            {
                m_reversed = value;
                NotifyChanges();
            }
        }

		public double UnitMajor
		{
			// A radar X axis spaces its major ticks evenly around the circle, so its unit is
			// _circularMax divided by the ticks last drawn, for example 360 / 8 = 45. Before the
			// first draw, m_major is returned.
			get
			{
				if (_isRadar && _isAxisX && m_majorCount > 0)
					return _circularMax / m_majorCount;
				return m_major;
			}
			// Setting a unit on an attached axis turns automatic stepping off and only
			// invalidates; the value is used as given.
			set
			{
				m_major = value;
				if (m_owner != null)
				{
				m_autoMajor = false;
				NotifyChanges();
				}
			}
		}

		public double UnitMinor
		{
			get
			{
				// Half the radar major unit: 360 / (2 * 8) = 22.5.
				if (_isRadar && _isAxisX && m_majorCount > 0)
					return _circularMax / (2 * m_majorCount);
				return m_minor;
			}
            set
			{
				m_minor = value;
				if (m_owner != null)
				{
				m_autoMinor = false;
				NotifyChanges();
				}
			}
		}

        public bool AutoMajor
        {
            // A radar X axis always reports automatic steps, whatever was set.
            get
            {
                if (_isAxisX && _groups != null && _isRadar)
                    return true;
                return m_autoMajor;
            }
            set
            {
                if (m_autoMajor != value)
                {
                    m_autoMajor = value;
                    NotifyChanges();
                }
            }
        }

        public bool AutoMinor
        {
            get
            {
                if (_isAxisX && _groups != null && _isRadar)
                    return true;
                return m_autoMinor;
            }
            set
            {
                if (m_autoMinor != value)
                {
                    m_autoMinor = value;
                    NotifyChanges();
                }
            }
        }

		public bool AutoMax
		{
			get
			{
				return m_autoMax;
			}
			// Only switching automatic max on recalculates and invalidates; switching it off keeps
			// the current max. The recalculation is the Cartesian one, even for circular charts.
			set
			{
                if (m_owner == null)
                {
                    m_autoMax = value;
                    return;
                }


				if (value != m_autoMax)
				{
					m_autoMax = value;
					if (value)
					{
						calculateParameters(null);
						NotifyChanges();
					}
				}
			}
		}
        public bool AutoMin
        {
            get
            {
                return m_autoMin;
            }
            set
            {
                if (m_owner == null)
                {
                    m_autoMin = value;
                    return;
                }

                if (value != m_autoMin)
                {
                    m_autoMin = value;
                    if (value)
                    {
                        calculateParameters(null);
						NotifyChanges();
                    }
                }
            }
        }
        public TickMarksEnum TickMajor
        {
            get
            {
                return m_tickMajor;
            }
            set
            {
                if (m_tickMajor != value)
                {
                    m_tickMajor = value;
                    NotifyChanges();
                }
            }
        }

        public TickMarksEnum TickMinor
        {
            get
            {
                return m_tickMinor;
            }
            set
            {
                if (m_tickMinor != value)
                {
                    m_tickMinor = value;
                    NotifyChanges();
                }
            }
        }

        public TickLabelsEnum TickLabels
        {
            get
            {
                return m_tickLabels;
            }
            set
            {
                if (m_tickLabels != value)
                {
                    m_tickLabels = value;
                    NotifyChanges();
                }
            }
        }

        /// <summary>
        /// The new style is re-pointed to notify this axis before it is stored; value must not be
        /// null.
        /// </summary>
        public ChartGridStyle GridMajor
        {
            get
            {
                return m_gridMajor;
            }
            set
            {
                value.setNotifyChanges(this);
                m_gridMajor = value;
                NotifyChanges();
            }
        }

        public ChartGridStyle GridMinor
        {
            get
            {
                return m_gridMinor;
            }
            set
            {
                value.setNotifyChanges(this);
                m_gridMinor = value;
                NotifyChanges();
            }
        }

        public AnnotationMethodEnum AnnoMethod
        {
            get
            {
                return m_annoMethod;
            }
            set
            {
                if (m_annoMethod != value)
                {
                    m_annoMethod = value;
                    NotifyChanges();
                }
            }
        }

        public ValueLabelsCollection ValueLabels
        {
            get
            {
                return m_valueLabels;
            }
        }

		/// <summary>
		/// Circular charts have no logarithmic axes. Y2 reports false when the second group is
		/// polar or radar, and the other axes report false when the chart is circular; otherwise
		/// the stored flag is returned. The setter recomputes the parameters when the flag changes.
		/// </summary>
		public bool IsLogarithmic
		{
			get
			{
                if (_groups != null)
                {
                    if (m_axisId == AxisIdEnum.Y2)
                    {
                        if (_groups[1].ChartType == Chart2DTypeEnum.Polar
                            || _groups[1].ChartType == Chart2DTypeEnum.Radar )
                            return false;
                    }
                    else if (_isCircular)
				        return false;
                }
				return m_log;
			}
			set
			{
                if (m_owner == null)
                {
                    m_log = value;
                    return;
                }

                if (m_log != value)
				{
					m_log = value;
					calculateParameters(null);
					NotifyChanges();
				}
			}
		}

        internal int _onTop
        {
            get
            {
                return m_onTop;
            }
            set
            {
                m_onTop = value;
            }
        }
		
		/// <summary>
		/// With no explicit choice the answer is automatic: outside a true 3D view the axis is on
		/// top when the chart is filled, and in 3D it is not. On an attached axis, true stores 1
		/// and false stores -1. Before attachment, false stores 0, which stays automatic.
		/// </summary>
		public bool OnTop
		{
			get
			{
				if (m_onTop == 0 && m_owner != null)
				{
					bool is3D = _groups.Is3DPlot && _area._plotarea.m_view3d.Is3D;
					if (!is3D)
						return _isFilled;
				}
				return m_onTop > 0;
			}
			set
			{
                if (m_owner == null)
                {
                    if (value)
                        m_onTop = 1;
                    else
                        m_onTop = 0;
                    return;
                }

                if (value)
				{
					if (m_onTop <= 0)
						m_onTop = 1;
				}
				else
				{
					if (m_onTop >= 0)
						m_onTop = -1;
				}
				NotifyChanges();
			}
		}
		
		/// <summary>
		/// Setting the compass marks it as explicitly chosen, so AutoPosition no longer replaces it
		/// with the default side.
		/// </summary>
		public new CompassEnum Compass
		{
			get
			{
				return (CompassEnum)base.Compass;
			}
			set
			{
				m_defCompass = false;
				base.Compass = (C1.Win.C1ChartBase.CompassEnum)value;
			}
		}

		/// <summary>
		/// Pixels per data unit, so that pixel = value * Scaling + Translation. Vertical axes get a
		/// negative scale because screen Y grows downward: min 0 and max 100 over 200 px give -2.
		/// Log axes scale the log10 distance. A zero range becomes -1 or 1 to avoid dividing by
		/// zero, and Reversed flips the sign. Circular axes map the Y range onto the radius, half
		/// the circle's width: radius 150 with a Y range of 0 to 30 gives 5.
		/// </summary>
		internal double Scaling
		{
			get
			{
				double range;
				double fsize = 1f;
				if (_isCartesian)
				{
					if (isVertical)
					{
						if (m_log)
							range = System.Math.Log10(m_min) - System.Math.Log10(m_max);
						else
							range = m_min - m_max;
						if (range == 0) range = -1;
						fsize = m_size.Height;
					}
					else
					{
						if (m_log)
							range = System.Math.Log10(m_max) - System.Math.Log10(m_min);
						else
							range = m_max - m_min;
						if (range == 0) range = 1;
						fsize = m_size.Width;
					}
					if (m_reversed)
						range = -range;
				}
				else
				{
					range = _area.AxisY.m_max - _area.AxisY.m_min;
					if (range == 0) range = 1;
					fsize = half(m_axisRect.Width);
				}
				
				fsize /= range;
				
				return fsize;
			}
		}
		/// <summary>
		/// The pixel offset that ties the range ends to the axis edges. For vertical axes it is the
		/// top edge minus Scaling times max (min when reversed): top 50, scale -2 and max 100 give
		/// 250, so value 100 maps to 50 and value 0 to 250. Horizontal axes tie min (max when
		/// reversed) to the left edge. Log axes use log10 of the ends. A back-plane axis first
		/// subtracts the 3D depth. Circular axes return the circle center coordinate.
		/// </summary>
		internal double Translation
		{
			get
			{
				double transtemp = 0f;
				
				if (_isCartesian)
				{
					if (isVertical)
					{
						transtemp = m_location.Y;
						if (isOnBackPlane)
							transtemp -= C1.Win.C1ChartBase.baseChartUtils.AsInt(_area._plotarea.m_view3d.DeltaY);
					}
					else
					{
						transtemp = m_location.X;
						if (isOnBackPlane)
							transtemp -= C1.Win.C1ChartBase.baseChartUtils.AsInt(_area._plotarea.m_view3d.DeltaX);
					}
					
					if (isVertical)
					{
						if (m_log)
						{
							if (m_reversed)
								transtemp -= Scaling * System.Math.Log10(m_min);
							else
								transtemp -= Scaling * System.Math.Log10(m_max);
						}
						else
						{
							if (m_reversed)
								transtemp -= Scaling * m_min;
							else
								transtemp -= Scaling * m_max;
						}
					}
					else
					{
						if (!m_log)
						{
							if (m_reversed)
								transtemp -= Scaling * m_max;
							else
								transtemp -= Scaling * m_min;
						}
						else
						{
							if (m_reversed)
								transtemp -= Scaling * System.Math.Log10(m_max);
							else
								transtemp -= Scaling * System.Math.Log10(m_min);
						}
					}
				}
				else if (_isAxisX) // circular
				{
					Point center = _circularCenter;
					transtemp = center.X;
				}
				else
					transtemp = _circularCenter.Y;
				return transtemp;
			}
		}

		/// <summary>
		/// Keeps an explicitly chosen compass on a valid side. Without inversion, X belongs North
		/// or South and Y/Y2 East or West; a wrong side becomes South for X, West for Y and East
		/// for Y2. With inversion the roles swap, and a wrong side becomes West for X, South for Y
		/// and North for Y2.
		/// </summary>
		private void AdjustCartesianCompass()
		{
			switch (m_axisId)
			{
				case AxisIdEnum.X:
					if (_isInverted)
					{
						if (m_compass == C1.Win.C1ChartBase.CompassEnum.North || m_compass == C1.Win.C1ChartBase.CompassEnum.South)
							m_compass = C1.Win.C1ChartBase.CompassEnum.West;
					}
					else
					{
						if (m_compass == C1.Win.C1ChartBase.CompassEnum.East || m_compass == C1.Win.C1ChartBase.CompassEnum.West)
							m_compass = C1.Win.C1ChartBase.CompassEnum.South;
					}
					break;
				case AxisIdEnum.Y:
					if (_isInverted)
					{
						if (m_compass == C1.Win.C1ChartBase.CompassEnum.East || m_compass == C1.Win.C1ChartBase.CompassEnum.West)
							m_compass = C1.Win.C1ChartBase.CompassEnum.South;
					}
                    else
                    {
                        if (m_compass == C1.Win.C1ChartBase.CompassEnum.North || m_compass == C1.Win.C1ChartBase.CompassEnum.South)
                            m_compass = C1.Win.C1ChartBase.CompassEnum.West;
                    }
					break;
				case AxisIdEnum.Y2:
					if (_isInverted)
					{
						if (m_compass == C1.Win.C1ChartBase.CompassEnum.East || m_compass == C1.Win.C1ChartBase.CompassEnum.West)
							m_compass = C1.Win.C1ChartBase.CompassEnum.North;
					}
                    else
                    {
                        if (m_compass == C1.Win.C1ChartBase.CompassEnum.North || m_compass == C1.Win.C1ChartBase.CompassEnum.South)
                            m_compass = C1.Win.C1ChartBase.CompassEnum.East;
                    }
					break;
			}
		}
		
		/// <summary>
		/// Only for Cartesian charts. Re-applies the compass rule, then resizes the axis's depth to
		/// awidth. South keeps its bottom edge and West its right edge (the local variable holds
		/// _right there). East grows its width from the left, and North moves m_axisRect down by
		/// the growth before changing the height.
		/// </summary>
		internal void ReAutoPositionUsingAWidth(int awidth)
		{
			if (!_isCartesian)
				return;
			if (m_defCompass)
			{
				switch (m_axisId)
				{
					case AxisIdEnum.X:
						if (_isInverted)
							m_compass = C1.Win.C1ChartBase.CompassEnum.West;
						else
							m_compass = C1.Win.C1ChartBase.CompassEnum.South;
						break;
					case AxisIdEnum.Y:
						if (_isInverted)
							m_compass = C1.Win.C1ChartBase.CompassEnum.South;
						else
							m_compass = C1.Win.C1ChartBase.CompassEnum.West;
						break;
					case AxisIdEnum.Y2:
						if (_isInverted)
							m_compass = C1.Win.C1ChartBase.CompassEnum.North;
						else
							m_compass = C1.Win.C1ChartBase.CompassEnum.East;
						break;
				}
			}
			else
			{
				AdjustCartesianCompass();
			}
			int bottom = 0;
			switch (m_compass)
			{
				case C1.Win.C1ChartBase.CompassEnum.North:
					m_axisRect.Y += awidth - _height;
					_height = awidth;
					break;
				case C1.Win.C1ChartBase.CompassEnum.South:
					bottom = _bottom;
					_height = awidth;
					_bottom = bottom;
					break;
				case C1.Win.C1ChartBase.CompassEnum.East:	
					_width = awidth;
					break;
				case C1.Win.C1ChartBase.CompassEnum.West:
					m_axisRect.X += awidth - _width;
					bottom = _right;
					_width = awidth;
					_right = bottom;
					break;
			}
		}

		/// <summary>
		/// Clears the shared cache so extremes come from the current data. The axis shows only with
		/// data: a log axis needs a positive max, and a linear axis a max that is neither the empty
		/// sentinel nor NaN. A hidden axis collapses to zero size at r's corner and skips layout.
		/// Default compasses follow inversion for Cartesian charts; circular charts put X South, Y
		/// North and Y2 East. Base positioning runs first, and the specific routine reads the size
		/// it leaves.
		/// </summary>
		public override void AutoPosition(Graphics g, Rectangle r)
		{
				_area.m_axisCache = null;
				double ymax = getDataExtreme(true);
				if (this.IsLogarithmic)
				{
					m_isShowing = ymax > 0;
				}
				else
				{
					m_isShowing = !ymax.Equals(double.MinValue) && ! double.IsNaN(ymax);
				}

				if (!m_isShowing)
				{
					m_location = r.Location;
					m_size = Size.Empty;
					return;
				}

				if (m_defCompass)
				{
					if (_isCartesian)
					{
						switch (m_axisId)
						{
							case AxisIdEnum.X:
								if (_isInverted)
									m_compass = C1.Win.C1ChartBase.CompassEnum.West;
								else
									m_compass = C1.Win.C1ChartBase.CompassEnum.South;
								break;
							case AxisIdEnum.Y:
								if (_isInverted)
									m_compass = C1.Win.C1ChartBase.CompassEnum.South;
								else
									m_compass = C1.Win.C1ChartBase.CompassEnum.West;
								break;
							case AxisIdEnum.Y2:
								if (_isInverted)
									m_compass = C1.Win.C1ChartBase.CompassEnum.North;
								else
									m_compass = C1.Win.C1ChartBase.CompassEnum.East;
								break;
						}
					}
					else
					{
						switch (m_axisId)
						{
							case AxisIdEnum.X:
								m_compass = C1.Win.C1ChartBase.CompassEnum.South;
								break;
							case AxisIdEnum.Y:
								m_compass = C1.Win.C1ChartBase.CompassEnum.North;
								break;
							case AxisIdEnum.Y2:
								m_compass = C1.Win.C1ChartBase.CompassEnum.East;
								break;
						}
					}
				}
				else
				{
					if (_isCartesian)
						AdjustCartesianCompass();
				}

				base.AutoPosition(g, r);
				if (_isCartesian)
					AutoPositionCartesianAxis(g,r);
				else
					AutoPositionCircularAxis(g, r);
				}

		/// <summary>
		/// Axes keep no margin around their rectangle.
		/// </summary>
		internal override int _calculateRectMargin(int width, int height)
		{
			return 0;
		}

		/// <summary>
		/// In 3D plots, shortens the axis by the depth offset along its length and shifts it to
		/// line up with one face of the box. It then records whether that face is the back one:
		/// North when dy &lt; 0, South when dy &gt; 0, East when dx &gt;= 0, West when dx &lt; 0.
		/// Example: a South axis with dx 10 and dy 5 loses 10 px of width, moves right by 10 and
		/// lies on the back plane.
		/// </summary>
		internal void Adjust3DPosition()
		{
			isOnBackPlane = false;
			if (_area._plotarea.Is3DPlot)
			{
				View3D view = _area._plotarea.m_view3d;
				int dx = asInt(view.DeltaX);
				int dy = asInt(view.DeltaY);
				switch (m_compass)
				{
					case C1.Win.C1ChartBase.CompassEnum.North:
						m_size.Width -= System.Math.Abs(dx);
						if (dx > 0 && dy <= 0)
							m_location.X += dx;
						else if (dx < 0 && dy > 0)
							m_location.X -= dx;
						if (dy < 0)
							isOnBackPlane = true;
						break;
					case C1.Win.C1ChartBase.CompassEnum.South:
						m_size.Width -= System.Math.Abs(dx);
						if (dx > 0 && dy > 0)
							m_location.X += dx;
						else if (dx < 0 && dy <= 0)
							m_location.X -= dx;
						if (dy > 0)
							isOnBackPlane = true;
						break;
					case C1.Win.C1ChartBase.CompassEnum.East:
						m_size.Height -= System.Math.Abs(dy);
						if (dx >= 0 && dy > 0)
							m_location.Y += dy;
						else if (dx < 0 && dy < 0)
							m_location.Y -= dy;
						if (dx >= 0)
							isOnBackPlane = true;
						break;
					case C1.Win.C1ChartBase.CompassEnum.West:
						m_size.Height -= System.Math.Abs(dy);
						if (dx >= 0 && dy < 0)
							m_location.Y -= dy;
						else if (dx < 0 && dy > 0)
							m_location.Y += dy;
						if (dx < 0)
							isOnBackPlane = true;
						break;
				}
			}
		}

		/// <summary>
		/// Sizes a Cartesian axis within r. For North/South, the length is r.Width - 1. The depth
		/// is the current height (as left by base.AutoPosition) when there is axis text, else 0,
		/// plus the major tick length and line thickness, unless a fixed default height is set.
		/// calculateParameters then runs with the new length, because the labels measured next
		/// depend on the steps it picks, and the label band height is added. South axes sit 2 px
		/// above r's bottom, North ones 2 px below its top. West and East mirror this with widths.
		/// Negative sizes are set to 0.
		/// </summary>
		public void AutoPositionCartesianAxis(Graphics g, Rectangle r)
		{
			
			int newx = r.Left;
			int newy = r.Top;
			int tx = r.Width, ty = r.Height;
			switch(m_compass)
			{
				case C1.Win.C1ChartBase.CompassEnum.North:
				case C1.Win.C1ChartBase.CompassEnum.South:
					tx--;
					Rectangle rTemp = new Rectangle(newx, newy, tx, m_thickness);
					Rectangle tickRect = getTickRect(true, true, rTemp);
					
					if (Text == null || Text.Length == 0)
						ty = 0;
					else
						ty = m_size.Height;
					
					if (m_sizeDefault.Height == -1)
					{
						ty += tickRect.Height;
						ty += rTemp.Height;
					}
					else
					{
						ty = m_sizeDefault.Height;
					}
					
					m_location.X = newx;
					m_size.Width = tx;
					calculateParameters(g);
					tickRect = getMaxExtents(g, rTemp); // get min surround of annotations
					if (m_sizeDefault.Height == -1)
    					ty += tickRect.Height;
					
					// The area's extra margins collect the leftmost label edge in X and the
					// rightmost one in Width across the horizontal axes; zero counts as unset.
					if (_area.m_extraMargins.X == 0 || _area.m_extraMargins.X > tickRect.X)
						_area.m_extraMargins.X = tickRect.X;
					if (_area.m_extraMargins.Width == 0 || _area.m_extraMargins.Width < tickRect.Right)
						_area.m_extraMargins.Width = tickRect.Right;
					if (m_compass == C1.Win.C1ChartBase.CompassEnum.South)
					{
						newy = r.Bottom - ty - 2;
					}
					else
					{
						newy = r.Y + 2;
					}
					break;
				case C1.Win.C1ChartBase.CompassEnum.East:
				case C1.Win.C1ChartBase.CompassEnum.West:
					ty--;
					rTemp = new Rectangle(newx, newy, m_thickness, ty);
					tickRect = getTickRect(true, true, rTemp);
					if (Text == null || Text.Length == 0)
						tx = 0;
					else
						tx = m_size.Width;
					
					if (m_sizeDefault.Width == -1)
					{
						tx += tickRect.Width;
						tx += rTemp.Width;
					}
					else
					{
						tx = m_sizeDefault.Width;
					}
					
					m_location.Y = newy;
					m_size.Height = ty;
					calculateParameters(g);
					tickRect = getMaxExtents(g, rTemp); // get min surround of annotations
					if (m_sizeDefault.Width == -1)
    					tx += tickRect.Width;

					if (_area.m_extraMargins.Y == 0 || _area.m_extraMargins.Y > tickRect.Y)
						_area.m_extraMargins.Y = tickRect.Y;
					if (_area.m_extraMargins.Height == 0 || _area.m_extraMargins.Height < tickRect.Bottom)
						_area.m_extraMargins.Height = tickRect.Bottom;
					if (m_compass == C1.Win.C1ChartBase.CompassEnum.West)
					{
						newx = r.X + 2;
					}
					else
					{
						newx = r.Right - tx - 2;
					}
					break;
			} // end switch m_compass
			
			if (tx < 0)
				tx = 0;
			if (ty < 0)
				ty = 0;
			m_location.X = newx;
			m_location.Y = newy;
			m_size.Width = tx;
			m_size.Height = ty;
		}
		
		/// <summary>
		/// Major tick values for drawing and label measurement. ValueLabels axes use the label
		/// values inside the range, except the radar X axis, which falls through. Ticks start at
		/// m_firstTick when it is set. Polar X passes 0 and an upper bound 0.99 of a step short of
		/// _circularMax, such as 315.45 for 360 with step 45. Radar X gets one value per X point
		/// and also sets both m_major and m_minor to _circularMax divided by the point count, such
		/// as 360 / 6 = 60. Log axes use getTickValuesLog.
		/// </summary>
		internal virtual double[] getMajorTickValues()
		{
			double[] values;
			if (m_annoMethod.Equals(AnnotationMethodEnum.ValueLabels))
			{
				values = m_valueLabels.getSortedDataValues(m_min, m_max);
				if ( ! (_isRadar && _isAxisX) )
					return values;
			}
				bool isTime = isTimeFormat;
				
				double tickStart = m_min;
				if (!double.IsNaN(m_firstTick))
					tickStart = m_firstTick;

                
				if (_isPolar && _isAxisX)
				{
					values = C1.Win.C1ChartBase.baseChartUtils.getTickValues(_circularMax - (0.99 * m_major), 0, m_major, m_tprec);
				}
				else if (_isRadar && _isAxisX)
				{
					barPointList xList = new barPointList(_circularGroup.ChartData);
					
					int length = xList.Count;
					values = (double[])System.Array.CreateInstance(typeof(double), length);
					for (int i = 0; i < length; i++)
					{
						barPointList.xSpec xNfo = xList._xSpec(i);
						values[i] = xNfo.X;
					}
					m_major = _circularMax / length;
					m_minor = m_major;
				}
				else if (m_log && _isCartesian)
				{
					values = C1.Win.C1ChartBase.baseChartUtils.getTickValuesLog(m_max, m_min, m_major);
				}
				else
				{
					values = C1.Win.C1ChartBase.baseChartUtils.getTickValues(m_max, tickStart, m_major,
                        m_tprec, ! isTime, m_min);
				}
			return values;
		}
		
		/// <summary>
		/// Minor ticks come from getTickValuesLog with m_minor on log axes, and otherwise from
		/// values spaced by m_minor starting at m_min; radar X yields null.
		/// </summary>
		internal virtual double[] getMinorTickValues()
		{
			double[] values;
			if (m_log && _isCartesian)
			{
				values = C1.Win.C1ChartBase.baseChartUtils.getTickValuesLog(m_max, m_min, m_minor);
			}
			else
			{
				values = getSpacedValues(m_minor, false);
			}
			return values;
		}

		
		/// <summary>
		/// Values every spacing units across the range, used for gridlines and minor ticks. Unlike
		/// the major ticks, they start at m_min rather than m_firstTick. Polar X runs up to the
		/// full _circularMax, and radar X returns null.
		/// </summary>
		internal virtual double[] getSpacedValues(double spacing, bool isMajor)
		{
			double[] values;
			bool isTime = isTimeFormat;
			if (_isPolar && _isAxisX)
			{
				values = C1.Win.C1ChartBase.baseChartUtils.getTickValues(_circularMax, 0, spacing, m_tprec);
			}
			else if (_isRadar && _isAxisX)
			{
				values = null;
			}
			else if (m_log && _isCartesian)
			{
				values = C1.Win.C1ChartBase.baseChartUtils.getTickValuesLog(m_max, m_min, spacing);
			}
			else
			{
				values = C1.Win.C1ChartBase.baseChartUtils.getTickValues(m_max, m_min, spacing, m_tprec, !isTime, m_min);
			}
			return values;
		}
		
		/// <summary>
		/// Maps a data value to a pixel along the axis with Scaling and Translation, taking log10
		/// first on a log axis; non-positive values skip the log. The result is rounded up with
		/// Math.Ceiling.
		/// </summary>
		protected virtual int getValuePosition(double fval)
		{
			if (m_log && _isCartesian && fval > 0)
				fval = System.Math.Log10(fval);
			double yPosD = fval * Scaling + Translation;
			int yPos = (int)System.Math.Ceiling(yPosD);
			return yPos;
		}
		/// <summary>
		/// Log variant that subtracts offset after taking log10, so the half-thickness correction
		/// is applied in log space. Linear callers subtract their offset from the value instead.
		/// </summary>
		protected virtual int getValuePositionLog(double fval, double offset)
		{ // for log charts
			if (m_log && _isCartesian && fval > 0)
				fval = System.Math.Log10(fval) - offset;
			double yPosD = fval * Scaling + Translation;
			int yPos = (int) System.Math.Ceiling(yPosD);
			return yPos;
		}
		
		/// <summary>
		/// Builds the rectangle of one tick mark beside axisRect: its length is the size factor
		/// times the thickness, and its width is the thickness. inAxisRect true gives only the part
		/// outside the line, used for layout, and Inside ticks then get length 0. inAxisRect false
		/// gives the drawn rectangle, stretched across the line and doubled for Cross. The
		/// coordinate along the axis is left at -1 (X for horizontal axes, Y for vertical ones);
		/// callers fill in the real position and test X == -1 to detect a horizontal axis.
		/// </summary>
		protected virtual Rectangle getTickRect(bool isMajor, bool inAxisRect, Rectangle axisRect)
		{
			int tickLength = 0;
			TickMarksEnum t;
			
			if (isMajor)
			{
				t = m_tickMajor;
				tickLength = majorSizeFactor;
			}
			else
			{
				t = m_tickMinor;
				tickLength = minorSizeFactor;
			}
			if (t == TickMarksEnum.None || ( t == TickMarksEnum.Inside && inAxisRect == true ))
				tickLength = 0;
			int tickWidth = m_thickness ;
			if (tickWidth <= 0) tickWidth = 1;
			Rectangle tickMarkRect;
			if (isVertical)
			{
				tickMarkRect = new Rectangle(0, -1, tickLength * tickWidth, tickWidth);
				// Ticks go to the right of the line for East with Outside (or Cross when
				// measuring) and for West with Inside; all other cases go to the left.
				if ((m_compass == C1.Win.C1ChartBase.CompassEnum.East &&
					(t == TickMarksEnum.Outside || (t == TickMarksEnum.Cross && inAxisRect == true)) ) ||
					(m_compass == C1.Win.C1ChartBase.CompassEnum.West && t == TickMarksEnum.Inside))
				{
					tickMarkRect.X = axisRect.X;
					if (inAxisRect)
						tickMarkRect.X += axisRect.Width;
					else
						tickMarkRect.Width += axisRect.Width;
				} 
				else
				{
					tickMarkRect.X = axisRect.X - tickLength * tickWidth;
					if (!inAxisRect)
					{
						if (t == TickMarksEnum.Cross)
							tickMarkRect.Width <<= 1;
						tickMarkRect.Width += axisRect.Width;
					}
				}
			} 
			else
			{
				// Example: a South strip at Y 100 with thickness 2 and Outside majors gives a
				// measuring rectangle at Y 102 with height 6, and a drawing rectangle at Y 100
				// with height 8 that also covers the strip.
				tickMarkRect = new Rectangle(-1, 0, tickWidth, tickLength * tickWidth);
				
				if ((m_compass == C1.Win.C1ChartBase.CompassEnum.South &&
					(t == TickMarksEnum.Outside || (t == TickMarksEnum.Cross && inAxisRect == true)) ) ||
					(m_compass == C1.Win.C1ChartBase.CompassEnum.North && t == TickMarksEnum.Inside))
				{
					tickMarkRect.Y = axisRect.Y;
					if (inAxisRect)
						tickMarkRect.Y += axisRect.Height;
					else
						tickMarkRect.Height += axisRect.Height;
				} 
				else
				{
					tickMarkRect.Y = axisRect.Y - tickLength * tickWidth;
					if (!inAxisRect)
					{
						if (t == TickMarksEnum.Cross)
							tickMarkRect.Height <<= 1;
						tickMarkRect.Height += axisRect.Height;
					}
				}
			}
			return tickMarkRect;
		}
		
		/// <summary>
		/// Places one label beside a tick. r first moves one pixel past the tick's outer side, at
		/// the middle of the tick across the axis, and that point becomes the anchor p. r then
		/// takes the measured text size and is offset so the text sits outside: right-aligned on
		/// West, left-aligned on East, centered on North/South when unrotated. Rotated North/South
		/// labels align by one end, and the anchor moves by half the text height; readingHorizon
		/// records the chosen direction for baseAnnoTextRectData.
		/// </summary>
		private C1.Win.C1ChartBase.baseChartAnnotation.baseAnnoTextRectData getAnnoTextRectData( Graphics g, string str, float Rotation, Rectangle tickRect)
		{
			RectangleF r = asRectF( tickRect );
			
			// alter for displaced position on circumference
			switch (m_compass)
			{
				case C1.Win.C1ChartBase.CompassEnum.West:
					r.X -= 1.0F;
					r.Y += r.Height/2;
					break;
				case C1.Win.C1ChartBase.CompassEnum.East:
					r.X += r.Width + 1.0F;
					r.Y += r.Height/2;
					break;
				case C1.Win.C1ChartBase.CompassEnum.North:
					r.X += r.Width/2;
					r.Y -= 1.0F;
					break;
				case C1.Win.C1ChartBase.CompassEnum.South:
					r.X += r.Width/2;
					r.Y += r.Height +1.0F;
					break;
			}
			PointF p = new PointF( r.X, r.Y );
			
			// measure texts
            SizeF textSize = g.MeasureString(str, Style.Font);
            r.Width = textSize.Width;
			r.Height = textSize.Height;
			
			
			// position and figure out where to show the annotation..
			bool readingHorizon = true;
			switch (m_compass)
			{
				case C1.Win.C1ChartBase.CompassEnum.West:
					r.X -= r.Width + 1.0F;
					r.Y -= r.Height/2;
					readingHorizon = false;
					break;
				case C1.Win.C1ChartBase.CompassEnum.East:
					r.X += 1.0F;
					r.Y -= r.Height/2;
					readingHorizon = true;
					break;
				case C1.Win.C1ChartBase.CompassEnum.North:
					r.Y -= r.Height + 1.0F;
					if (Rotation > 0)
					{
						r.X -= r.Width;
						p.Y -= r.Height/2;
						readingHorizon = false;
					} 
					else if (Rotation == 0)
					{
						r.X -= r.Width/2;
					}
					else
					{
						p.Y -= r.Height/2;
						readingHorizon = true;
					}
					break;
				case C1.Win.C1ChartBase.CompassEnum.South:
					r.Y += 1.0F;
					if (Rotation < 0)
					{
						r.X -= r.Width;
						p.Y += r.Height/2;
						readingHorizon = false;
					} 
					else if (Rotation == 0)
					{
						r.X -= r.Width/2;
					}
					else
					{
						p.Y += r.Height/2;
						readingHorizon = true;
					}
					break;
			}
			C1.Win.C1ChartBase.baseChartAnnotation.baseAnnoTextRectData retVal = new C1.Win.C1ChartBase.baseChartAnnotation.baseAnnoTextRectData(readingHorizon,
                p, r);
			return retVal;
		}
		
		/// <summary>
		/// Unrotated labels use the placed rectangle directly; rotated ones ask the annotation
		/// object for the extents of the turned text. The result is rounded outward to whole
		/// pixels.
		/// </summary>
		protected virtual RectangleF MeasureAnnoText( Graphics g, string str, Rectangle tickRect)
		{
			C1.Win.C1ChartBase.baseChartAnnotation.baseAnnoTextRectData adata = getAnnoTextRectData(g, str, m_anno.AnnotationRotation, tickRect);
			RectangleF retrect;
			if (m_anno.AnnotationRotation == 0)
				retrect = adata.rf;
			else
				retrect = m_anno.getAnnoExtents(adata);
			adata.Dispose();
			return asRectF(Rectangle.Ceiling(retrect));
		}
		/// <summary>
		/// Draws at the placed rectangle's rounded top-left corner with the axis font; nothing is
		/// drawn when tick labels are off.
		/// </summary>
		protected virtual void DrawAnnoText(Graphics g, Rectangle r, Brush brush, string str, Rectangle tickRect)
		{
			if (m_tickLabels.Equals(TickLabelsEnum.None))
				return;

			C1.Win.C1ChartBase.baseChartAnnotation.baseAnnoTextRectData adata = getAnnoTextRectData(g, str, m_anno.AnnotationRotation, tickRect);

            g.DrawString(str, this.Style.Font, brush, (float)C1.Win.C1ChartBase.CFTools.Round(adata.rf.X), (float)C1.Win.C1ChartBase.CFTools.Round(adata.rf.Y));

            adata.Dispose();
		}
		
		// calcs
		private Rectangle getMaxExtents(Graphics g, Rectangle axisRect)
		{
			// Returns the union of the label rectangles of all in-range major ticks; layout uses
			// it for the label band and the area margins. When labels are off, there are no ticks
			// or nothing was measured, it returns axisRect itself. Value labels are fetched by
			// tick index, so they must be in the order getMajorTickValues returns.
			Rectangle tickRect = getTickRect(true, true, axisRect);
			if (m_tickLabels.Equals(TickLabelsEnum.None))
				return axisRect;

			double[] majorValues = getMajorTickValues();
			// basically we go through the range
			// calc spacing, test spacing against items
			
			if (majorValues == null || majorValues.Length == 0)
				return axisRect;
			bool isX = ( tickRect.X == -1);
			RectangleF maxrect = RectangleF.Empty;
			if (majorValues != null)
			{
				for (int i = 0; i < majorValues.Length; i++)
				{
					double item = majorValues[i];

					if (item < m_min || item > m_max)
						continue;
					if (isX)
						tickRect.X = getValuePosition(item) - half(tickRect.Width);
					else
						tickRect.Y = getValuePosition(item) - half(tickRect.Height);
					RectangleF textRect = RectangleF.Empty;
					switch (m_annoMethod)
					{
						case AnnotationMethodEnum.Values:
							textRect = MeasureAnnoText(g, m_anno.getAnnoFormatString(item), tickRect);
							break;
						case AnnotationMethodEnum.ValueLabels:
							textRect = MeasureAnnoText(g, m_valueLabels.getStringValue(i), tickRect);
							break;
						default:
							break;
					}
					if (maxrect.IsEmpty)
						maxrect = textRect;
					else
						C1.Win.C1ChartBase.baseChartUtils.MaximizeExtentsF(ref maxrect, ref textRect);
					
				}
			}
			if (maxrect.IsEmpty)
				return axisRect;
			return Rectangle.Ceiling(maxrect);
		}
		
		/// <summary>
		/// Center of the circle's bounding square; the integer and float versions compute the same
		/// halved integer point.
		/// </summary>
		internal Point _circularCenter
		{
			get
			{
                int x = half(m_axisRect.Left + m_axisRect.Right) ;
                int y = half(m_axisRect.Top + m_axisRect.Bottom);
				return new Point(x, y);
			}
		}
		
		internal PointF _circularCenterF
		{
			get
			{
                int x = half(m_axisRect.Left + m_axisRect.Right);
                int y = half(m_axisRect.Top + m_axisRect.Bottom);

                return new PointF(x, y);
			}
		}

		/// <summary>
		/// Empty for Cartesian charts.
		/// </summary>
		internal Rectangle _circularRect
		{
			get
			{
				if (_isCircular)
					return m_axisRect;
				else
					return Rectangle.Empty;
			}
		}
		
		internal RectangleF _circularRectF
		{
			get
			{
				if (_isCircular)
					return asRectF(m_axisRect);
				else
					return RectangleF.Empty;
			}
		}
		

		// redraw for the axis
		public void RedrawAxisLine(Graphics g)
		{
			// Cartesian axes just fill the line strip. A circular X axis draws the rim circle. A
			// circular Y axis draws a full diameter at the start angle, then a second line turned
			// 90 degrees by mapping (x, y) to (y, -x); radar charts draw only the radius from the
			// center for that second line. A reversed X axis mirrors the vertical component.
			if (this.Visible && m_isShowing
				&& m_thickness > 0)
			{
				Brush brush;
				if (_isCartesian)
				{
					brush = new SolidBrush(Style.ForeColor);
					g.FillRectangle(brush, m_axisRect);
					brush.Dispose();
					return;
				}
				Pen pen = new Pen(Style.ForeColor);
				
				if (_isAxisX)
				{
					g.DrawEllipse(pen, m_axisRect);
				} 
				else if (_isCircular)
				{
					double r1 = _circular.GetStartRadians();
					double halfsize = (m_axisRect.Width / 2);
					double cos1 = System.Math.Cos(r1);
					double sin1 = -System.Math.Sin(r1);
					if ( _area.AxisX.m_reversed)
						sin1 = -sin1;
					Point center = _circularCenter;
					Size p1 = new Size(asInt(halfsize * cos1), asInt(halfsize * sin1));
					Size p2 = new Size(asInt(-halfsize * cos1), asInt(-halfsize * sin1));

					
					g.DrawLine(pen, center.X + p1.Width, center.Y + p1.Height,
						center.X + p2.Width, center.Y + p2.Height);

					int swp = p1.Width;
					p1 = new Size(p1.Height, -swp);
					

					if (_isRadar)
						p2 = new Size(0, 0);
					else
						p2 = new Size(p2.Height, swp);
					g.DrawLine(pen, center.X + p1.Width, center.Y + p1.Height,
						center.X + p2.Width, center.Y + p2.Height);
				}
				pen.Dispose();
			}
		}

		public override void Draw(Graphics g, Rectangle r)
		{
			if (!Visible || !m_isShowing) return;
			if (m_ChartStyle != null)
                m_ChartStyle.utilStyle().m_Atts["Opaque"] = false;
            // to keep from drawing the axis on top of other stuff in the region
            m_size.Width ++;
            // The size grows by one pixel only for the clipped base draw and is restored before
            // the axis itself is drawn, so the layout values are left as they were.
            m_size.Height ++;
            Region clipRegion = new Region(new Rectangle(m_location.X, m_location.Y, m_size.Width, m_size.Height));
            g.Clip = clipRegion;
            base.Draw(g, r);
            g.ResetClip();
            clipRegion.Dispose();
            m_size.Width -- ;
            m_size.Height -- ;
            if (_isCartesian)
				DrawCartesianAxis(g, r);
			else 
				DrawCircularAxis(g, r);
            
		}

		private System.Drawing.Size getMaxCircularLabelExtents(Graphics g)
		{
			// Largest width and height over all major labels, plus half a pixel, converted with
			// SizeF.ToSize, which truncates.
			SizeF maxFontExtent = SizeF.Empty;

			double[] majorValues = getMajorTickValues();
            if (majorValues != null)
            {
                int length = majorValues.Length;
                for (int i = 0; i < length; i++)
                {
                    double item = (double)majorValues[i];
                    SizeF textSize = SizeF.Empty;
                    switch (m_annoMethod)
                    {
                        case AnnotationMethodEnum.Values:
                            textSize = g.MeasureString(m_anno.getAnnoFormatString(item), Style.Font);
                            break;
                        case AnnotationMethodEnum.ValueLabels:
                            textSize = g.MeasureString(m_valueLabels.getStringValue(i), Style.Font);
                            break;
                        default:
                            break;
                    }
                    if (maxFontExtent.Width < textSize.Width)
                        maxFontExtent.Width = textSize.Width;
                    if (maxFontExtent.Height < textSize.Height)
                        maxFontExtent.Height = textSize.Height;
                }
            }
			maxFontExtent.Width += .5F;
			maxFontExtent.Height += .5F;

			return maxFontExtent.ToSize();
		}
		
		private bool inRange(double lowerLimit, double value, double upperLimit)
		{
			return lowerLimit <= value && value <= upperLimit;
		}
		
		// This function preps the bounds of the text rectangle so that
		// it lines up nicely with the tick based on degAngle - the angle
		// that the tick is drawn at.
		private void positionLabelRect(double degAngle, ref RectangleF r)
		{

			// Places the label in one of eight sectors around its anchor, chosen by angle.
			// Reversed polar charts mirror the angle, and radar charts measure it from their start
			// angle. An angle on a boundary shared by two ranges goes to the earlier test, and an
			// angle outside 0 to 360 leaves r unchanged. Example: 90 degrees falls in 74 to 105,
			// so the text is centered horizontally above the anchor.
			if (_area.AxisX.m_reversed && _isPolar) // this makes things draw in the same quandrant
				degAngle = 360 - degAngle;
			
			
			if (_isRadar)
			{
				degAngle -= _circular.GetStartDegrees();
				if (degAngle < 0)
					degAngle += 360;
			}
			// for now, use eight quadrants
			if (inRange(0, degAngle, 30) || inRange(330, degAngle, 360) )
			{
				r.X += 1;
				r.Y -= r.Height / 2;
			}
			else
			{
				if (inRange(30, degAngle, 74))
				{
					r.X += 1;
					r.Y -= r.Height;
				}
				else
				{
					if (inRange(74, degAngle, 105))
					{
						r.X -= r.Width / 2;
						r.Y -= r.Height + 1;
					}
					else
					{
						if (inRange(105, degAngle, 150))
						{
							r.X -= r.Width + 1;
							r.Y -= r.Height;
						}
						else
						{
							if (inRange(150, degAngle, 210))
							{
								r.X -= r.Width + 1;
								r.Y -= r.Height / 2;
							}
							else
							{
								if (inRange(210, degAngle, 254) )
								{
									r.X -= r.Width + 1;
								}
								else
								{
									if (inRange(254, degAngle, 285))
									{
										r.X -= r.Width / 2;
										r.Y += 1;
									}
									else
									{
										if (inRange(285, degAngle, 330))
										{
											r.X += 1;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Polar charts in radians may label angles as fractions of pi.
		/// </summary>
		internal bool _piRatios
		{
			get
			{
				return( _isPolar && !_circularDegrees && ((Polar)_circular).PiRatioAnnotations);
			}
		}

		/// <summary>
		/// Draws one angular label at p1. For pi ratios, angle arrives as a count of eighths of pi
		/// (DrawCircularAxis divides by PI and multiplies by 8); it is rounded and turned back into
		/// radians. Radar charts take the angle from the tick direction instead. The fraction is
		/// reduced by halving both parts while the count is even: 4/8 becomes 1/2, 12/8 becomes
		/// 3/2, and 8/8 becomes 1/1, which prints only the pi sign.
		/// </summary>
		protected void DrawCircularAxisAnnotation(Brush brush, Graphics g, PointF p1, double angle, double cosTheta,
			double sinTheta)
		{
			double radians = 0, degrees = 0;
			int unitCount = 0;
			int unitDenominator = ratioDenominator;
			if (_isRadar)
			{
				radians = System.Math.Atan2(-sinTheta, cosTheta);
				degrees = _circular._degreesFromRadians(radians);
			}
			else
			{
				// here is where we figure in pi ratios.
				// select the nearest pi ratio as the unit count
				if (_piRatios && m_annoMethod != AnnotationMethodEnum.ValueLabels)
				{
					unitCount = (int)System.Math.Round(angle);
					angle = unitCount * System.Math.PI / unitDenominator;
				}
				if (_circularDegrees)
				{
					degrees = angle;
					radians = _circular._radiansFromDegrees(degrees);
				}
				else
				{
					radians = angle;
					degrees = _circular._degreesFromRadians(radians);
				}
			}
			double trueDegrees = (degrees + _circular.GetStartDegrees()) % 360;
			if (trueDegrees < 0)
				trueDegrees += 360;

			RectangleF textRect = RectangleF.Empty;

			string str = "";
			if (m_annoMethod.Equals(AnnotationMethodEnum.ValueLabels))
			{
				unitCount = 0;
				ValueLabel vl = m_valueLabels.GetValueLabel(angle, false);
				if (vl != null)
					str = vl.Text;
				SizeF strExt = g.MeasureString(str, Style.Font);
                textRect = new RectangleF((float)System.Math.Round(p1.X), (float)System.Math.Round(p1.Y), (float)System.Math.Round(strExt.Width), (float)System.Math.Round(strExt.Height));
			}
			else if (unitCount == 0)
			{
				if (_piRatios)
					str = angle.ToString();
				else
					str = m_anno.getAnnoFormatString(angle);
				SizeF strExt = g.MeasureString(str, Style.Font);
                textRect = new RectangleF((float)System.Math.Round(p1.X), (float)System.Math.Round(p1.Y), (float)System.Math.Round(strExt.Width), (float)System.Math.Round(strExt.Height));
			}
			else
			{
				while ((unitCount % 2) == 0)
				{
					unitCount = half(unitCount);
					unitDenominator = half(unitDenominator);
				}
				if (unitCount != unitDenominator) // we want 2/2 = 1 as "1"
					str = unitCount.ToString() + "/" + unitDenominator.ToString();
				str = str + " ";
				SizeF strExt = g.MeasureString(str, Style.Font);
				// unitDenominator is reused as the pixel offset of the pi sign: the fraction text
				// width plus one.
				unitDenominator = asInt((strExt.Width + 1)); // x offset
				
				// measure the whole thing
				strExt = g.MeasureString(str + "p", Style.Font);
                textRect = new RectangleF((float)System.Math.Round(p1.X), (float)System.Math.Round(p1.Y), (float)System.Math.Round(strExt.Width), (float)System.Math.Round(strExt.Height));
			}
			// Odd widths and heights grow by one pixel and the rectangle shifts by one, so the
			// halved offsets in positionLabelRect stay whole.
			if (textRect.Width % 2 > 0)
			{
				textRect.X += 1;
				textRect.Width += 1;
			}
			if (textRect.Height % 2 > 0)
			{
				textRect.Y += 1;
				textRect.Height += 1;
			}

			
			// calculate where the raw text rect would fit
			positionLabelRect(trueDegrees, ref textRect);
			
			// draw it
			g.DrawString(str, Style.Font, brush, textRect);
			if (unitCount != 0)
			{
				textRect.X += unitDenominator; // overlap a bit to kern 'p' one column
				// The pi sign is also raised by a quarter of the text height.
				textRect.Y -= (textRect.Height / 4);
				g.DrawString("p", m_symFont, brush, textRect);
			}
		}
		


		/// <summary>
		/// For the X axis, keeps a Symbol font of the axis font's size while pi ratios are on; it
		/// is recreated when the size changes and disposed when they are off. The circle is then
		/// fitted into r with a margin of (1 + thickness) * 3 pixels, 9 for thickness 2: each side
		/// shrinks by the largest label size plus that margin, and the unshrunk rectangle is saved
		/// first as m_axisOuterRect. Both are squared on their shorter side around the same center,
		/// and the inner square is copied into the Y axis. A circular Y axis only parks at zero
		/// size at r's corner for its compass. Both cases end by recomputing the circular
		/// parameters.
		/// </summary>
		public void AutoPositionCircularAxis(Graphics g, Rectangle r)
		{
			if (_isAxisX)
			{
				if (_piRatios)
				{
					if (m_symFont != null && m_symFont.Size != Style.Font.Size)
					{
						m_symFont.Dispose();
						m_symFont = null;
					}
					if (m_symFont == null)
						m_symFont = new Font("Symbol", Style.Font.Size, FontStyle.Regular);
				} 
				else if (m_symFont != null)
				{
					m_symFont.Dispose();
					m_symFont = null;
				}
				m_axisRect = r;
				AdjustContainingRect(ref m_axisRect, m_location, m_size);
				
				// axis rect to center item
				int margin = asInt((1.0 + m_thickness) * majorSizeFactor);

				System.Drawing.Size majSpace = getMaxCircularLabelExtents(g);

				majSpace.Width = -(majSpace.Width + margin);
				majSpace.Height = -(majSpace.Height + margin);

				m_axisOuterRect = m_axisRect;

				m_axisRect.Inflate(majSpace);
				
				// m_axisRect must remain a circle
				if (m_axisRect.Width >= m_axisRect.Height)
				{
					m_axisRect.X = half(m_axisRect.Left + m_axisRect.Right) - half (m_axisRect.Height + 1);
					m_axisRect.Width = m_axisRect.Height;
					m_axisOuterRect.X = half(m_axisOuterRect.Left + m_axisOuterRect.Right) - half (m_axisOuterRect.Height + 1);
					m_axisOuterRect.Width = m_axisOuterRect.Height;
				}
				else
				{

					m_axisRect.Y = half(m_axisRect.Top + m_axisRect.Bottom) - half (m_axisRect.Width + 1);
					m_axisRect.Height =  m_axisRect.Width;
					m_axisOuterRect.Y = half(m_axisOuterRect.Top + m_axisOuterRect.Bottom) - half (m_axisOuterRect.Width + 1);
					m_axisOuterRect.Height = m_axisOuterRect.Width;
				}
				
				_area.AxisY.m_axisRect = m_axisRect;
				
			}
			else
			{ // y axis doesn't own an axis rect (this->m_axisRect is Empty).
				switch (m_compass)
				{
					case C1.Win.C1ChartBase.CompassEnum.North:
					case C1.Win.C1ChartBase.CompassEnum.West:
						m_location = r.Location;
						break;
					case C1.Win.C1ChartBase.CompassEnum.South:
					case C1.Win.C1ChartBase.CompassEnum.East:
						m_location = new Point(r.Right, r.Bottom);
						break;
				}
				m_size = Size.Empty;
			}
			calculateCircularParameters(g);
		}

		/// <summary>
		/// Exact coordinate match by linear search; a null list excludes nothing.
		/// </summary>
		private bool isExcludedPoint(Point pt, Point[] exclusionList)
		{
			bool isExcl = false;
			if (exclusionList != null)
			{
				int len = exclusionList.Length;
				for (int i = 0; i < len; i++)
				{
					if (pt.X == exclusionList[i].X && pt.Y == exclusionList[i].Y)
					{
						isExcl = true;
						break;
					}
				}
			}
			return isExcl;
		}


		/// <summary>
		/// Draws one angular tick at pt and, for a major tick with labels on, its label. The
		/// direction is the unit vector from the center to pt. Inside and None move the inner end
		/// in by thickness * (factor + 0.5), Outside moves the outer end out by the same amount,
		/// and Cross does both; a 2-pixel major tick gets 7 pixels. None draws no line but still
		/// puts the label at the outer end. Points in the excluded list are skipped, which is how
		/// the minor pass avoids major positions.
		/// </summary>
		private void DrawCircularAxisTick(Brush brush, Pen pen, Graphics g, Point pt, double labval, bool isMajor, Point[] excluded)
		{
			TickMarksEnum t;
			if (isMajor)
				t = m_tickMajor;
			else
				t = m_tickMinor;
			if (isExcludedPoint(pt, excluded))
				return;
			
			PointF center = _circularCenterF;
			PointF p2 = asPointF( pt );
			
			double diffX = p2.X - center.X;
			double diffY = p2.Y - center.Y;
			double radius = System.Math.Sqrt( diffX * diffX + diffY * diffY );
			double originalRadius = radius;
			
			
			if (radius == 0) // caused by polar mode = mirrorx or mirrory and bottom region or top region
				return;
			
			double cosTheta = diffX / radius;
			double sinTheta = diffY / radius;

			// centered lines like anno tick marks, so we have to adjust 
			// by 1/2 anno length,
			double strokeFactor = 0.5F;
			if (isMajor)
				strokeFactor += majorSizeFactor;
			else
				strokeFactor += minorSizeFactor;
			
			switch (t)
			{
				case TickMarksEnum.Cross:
					radius -= m_thickness * strokeFactor;
					originalRadius += m_thickness * strokeFactor;
					break;
				case TickMarksEnum.None:
				case TickMarksEnum.Inside:
					radius -= m_thickness * strokeFactor;
					break;
				case TickMarksEnum.Outside:
					originalRadius += m_thickness * strokeFactor;
					break;
			}
			
			p2 = center;
			

			center.X += (float)(radius * cosTheta);
			center.Y += (float)(radius * sinTheta);
			p2.X += (float)(originalRadius * cosTheta);
			p2.Y += (float)(originalRadius *  sinTheta);
			if (!t.Equals(TickMarksEnum.None))
			{
				C1.Win.C1ChartBase.CFGraphics.DrawLine(g, pen, center, p2);
			}
			
			if (isMajor && ! m_tickLabels.Equals(TickLabelsEnum.None) &&
				!double.IsNaN(labval) && !double.IsInfinity(labval))
			{
				DrawCircularAxisAnnotation(brush, g, p2, labval, cosTheta, sinTheta);
			}
		}
		
		/// <summary>
		/// Draws straight when there is no rotation; otherwise both ends are transformed by matrix
		/// first.
		/// </summary>
		private void DrawTickLine(Graphics g, Pen pen, Point p1, Point p2, C1.Win.C1ChartBase.Matrix matrix)
		{
			if (matrix == null)
			{
				C1.Win.C1ChartBase.CFGraphics.DrawLine(g, pen, p1, p2);
			}
			else
			{
                Point[] points;
				Point[] drawpoints = new Point[]{p1, p2};
				points = drawpoints;
				matrix.TransformPoints(points);
				C1.Win.C1ChartBase.CFGraphics.DrawLine(g, pen, points[0], points[1]);
			}
		}
		
		/// <summary>
		/// Draws one radial tick at distance valpos from the center. The same tick is drawn on all
		/// four half-axes (down, up, right, left), rotated by the start angle when it is nonzero,
		/// and the copy on the compass side anchors the label. Radar charts draw no tick lines.
		/// Values outside the range, and distances beyond the radius, draw nothing.
		/// </summary>
		private void DrawCircularAxisYTick(Brush brush, Pen pen, Graphics g, int valpos, double val, bool isMajor)
		{
			if (val > m_max || val < m_min)
				return;
			TickMarksEnum t;
			if (isMajor)
				t = m_tickMajor;
			else
				t = m_tickMinor;
			
			
			bool isVisibleLine =  t != TickMarksEnum.None && !_isRadar;
			RectangleF textSize = RectangleF.Empty;
            string str = "";
			C1.Win.C1ChartBase.Matrix myMatrix = null;
			Point center = _circularCenter;
			int strokeFactor = 0;
			if (!_isRadar)
			{
				if (isMajor)
					strokeFactor = majorSizeFactor;
				else
					strokeFactor = minorSizeFactor;
				strokeFactor = asInt(m_thickness * (strokeFactor + .5));
			}
			
			int reverseFactor;
			if (_area.AxisX.m_reversed)
				reverseFactor = 1;
			else
				reverseFactor = -1;

			double startDegrees = _circular.GetStartDegrees();
			
			if (startDegrees != 0)
			{
				myMatrix = new C1.Win.C1ChartBase.Matrix();
				myMatrix.RotateAt((float)(reverseFactor * startDegrees), 
                    asPointF(center), C1.Win.C1ChartBase.MatrixOrder.Append);
			}
			
			
			if (!double.IsNaN(val) && !double.IsInfinity(val) &&
				!m_tickLabels.Equals(TickLabelsEnum.None))
			{
				if (m_annoMethod.Equals(AnnotationMethodEnum.ValueLabels))
				{
					ValueLabel vl = m_valueLabels.GetValueLabel(val, false);
					if (vl != null)
						str = vl.Text;
				}
				else
				{
					str = m_anno.getAnnoFormatString(val);
				}
				if (str != null && str.Length > 0)
				{
					SizeF strExt = g.MeasureString(str, Style.Font);
					textSize = new RectangleF(0, 0, strExt.Width, strExt.Height);
				}
			}

			if (valpos > _circularRect.Width / 2) // non-visible tick
				return;

			Point p1 = new Point(center.X - strokeFactor, center.Y + valpos);
			Point p2 = p1;
			p2.X = p1.X + strokeFactor + strokeFactor;
			if (isVisibleLine)
				DrawTickLine(g, pen, p1, p2, myMatrix);
			
			// startDegrees gains 270, 90 or 180 for South, North or West (nothing for East), plus
			// 90 below. With a start of 0, a North label ends at 180 and is placed to the left of
			// the tick end.
			if (m_compass == C1.Win.C1ChartBase.CompassEnum.South)
			{
				PointF x =  (asPointF(p2) );
                textSize.X = x.X;
                textSize.Y = (asPointF(p2)).Y;
				startDegrees += 270;
			}
			p1.Y = center.Y - valpos;
			p2.Y = p1.Y;
			if (isVisibleLine)
				DrawTickLine(g, pen, p1, p2, myMatrix);
			
			if (m_compass == C1.Win.C1ChartBase.CompassEnum.North)
			{
				PointF x = asPointF( p1);
				textSize.X = x.X;
                textSize.Y = (asPointF(p1)).Y;

				startDegrees += 90;	
			}
			p1.X = center.X + valpos;
			p2.X = p1.X;
			p1.Y = center.Y - strokeFactor;
			p2.Y = center.Y + strokeFactor;
			if (isVisibleLine)
				DrawTickLine(g, pen, p1, p2, myMatrix);
			
			if (m_compass == C1.Win.C1ChartBase.CompassEnum.East)
			{
				if (reverseFactor > 0) // reversed == true
				{
					PointF x = asPointF(p2) ;
		                textSize.X = x.X;
		                textSize.Y = (asPointF(p2)).Y ;
					
				}
				else
				{
					PointF x = asPointF(p1);
					textSize.X = x.X;
                    textSize.Y = (asPointF(p1)).Y;
				}
			}
			p1.X = center.X - valpos;
			p2.X = p1.X;
			if (isVisibleLine)
				DrawTickLine(g, pen, p1, p2, myMatrix);
			
			if (m_compass == C1.Win.C1ChartBase.CompassEnum.West)
			{
				if (reverseFactor > 0) // reversed == true
				{
                    PointF x = asPointF(p1) ;
                    textSize.X = x.X;
                    textSize.Y = (asPointF(p1)).Y;
				}
				else
				{
					textSize.X = (asPointF(p2)).X;
                    textSize.Y = (asPointF(p2)).Y;

				}

				startDegrees += 180;
			}

			// A label position left at (0, 0) means no half-axis matched the compass, so no label
			// is drawn.
			if (textSize.X != 0 || textSize.Y != 0)
			{
				if (myMatrix != null)
				{
					PointF[] x = new PointF[1]{new PointF(textSize.X, textSize.Y)};
                    PointF[] p3 = x;
					myMatrix.TransformPoints(p3);
					
					textSize.X = p3[0].X;
					textSize.Y = p3[0].Y;	
				}

				startDegrees += 90;
				startDegrees %= 360;
                positionLabelRect(startDegrees, ref textSize);
                g.DrawString(str, Style.Font, brush, textSize);
			}
			if (myMatrix != null)
			{
				myMatrix.Dispose();
			}
			
		}
		
        /// <summary>
        /// Turns angular values into points on the circle of the given radius around p0. Radar
        /// majors ignore the values and space the points evenly, so 6 points on 360 sit every 60.
        /// Each angle adds circStart and is converted to radians; Y is subtracted because screen Y
        /// grows downward. Reversed radar charts mirror X, and other reversed charts mirror Y.
        /// Radar minors return null.
        /// </summary>
        private Point[] _computePositionsFromValues(double[] vals, bool isMajor, bool isRadar,
            double radius, double circStart, double circMax, PointF p0)
		{
			if (vals == null || ( ! isMajor && isRadar) )
				return null;

			int length = vals.Length;
			Point[] tickpositions = ((Point[])Array.CreateInstance(typeof(Point), length));
			
			double aVal = 0;
			double angle = 0;
			double x = 0;
			double y = 0;
			PointD SVP1 = PointD.Empty;
			
			for (int j = 0; j < length; j++)
			{
				if (isMajor && isRadar)
				{
					aVal = j * ((double)circMax / length);
				}
				else
				{
					aVal = vals[j];
				}
				angle = aVal + circStart;
				angle = _circular._toRadians(angle);

                x = radius * Math.Cos(angle);

                y = radius * Math.Sin(angle);
				
				if (m_reversed)
				{
					
					if (isRadar)
						x = -x;
					else
						y = -y;
				}

				SVP1 = new PointD(p0);
				SVP1.X += x;
				SVP1.Y -= y;
				tickpositions[j] = SVP1.ToPoint();
			}
			return tickpositions;
		}


		/// <summary>
		/// Draws the circular grid, ticks and labels, then the axis line over them; Y2 draws
		/// nothing. The X axis draws spokes from the center, and the Y axis draws rings. The order
		/// is: minor grid (skipping major grid positions), major grid, minor ticks (skipping major
		/// positions), then major ticks with labels. Each branch records m_majorCount for UnitMajor
		/// and UnitMinor.
		/// </summary>
		protected void DrawCircularAxis(Graphics g, Rectangle r)
		{
			
			if (_isAxisY2)
				return;
			// isPolar holds _piRatios, so the PI/8 conversion below applies only to pi-ratio polar
			// charts.
			bool isPolar = _piRatios;
			bool isRadar = _isRadar;
			
			Pen pen = new Pen(Style.ForeColor);
			
			C1.Win.C1ChartBase.CFPen majorBrush = m_gridMajor._createCFPen(_chart.m_osBmp);
			C1.Win.C1ChartBase.CFPen minorBrush = m_gridMinor._createCFPen(_chart.m_osBmp);
			
			SolidBrush brush = new SolidBrush(Style.ForeColor);
			int i=0, length = 0;
			double val = 0;
			double halfsize = (m_axisRect.Width / 2);
			
			PointF center = _circularCenterF;
			Point centerDP = _circularCenter;
			double[] majorValues = getMajorTickValues();
			double[] minorValues = getMinorTickValues();

			
			m_majorCount = 0;

			double sweep = _circularMax;
			double circStart = _circularStart;
			// Radar angles start a quarter sweep further along: 90 more on a 360 sweep.
			if (_isRadar)
				circStart += sweep / 4.0;


			if (_isAxisX)
			{
				Point[] majorpos = null, minorpos = null;

				if (majorValues != null)
				{
					m_majorCount = majorValues.Length;
                    majorpos = _computePositionsFromValues(majorValues, true, isRadar,
                        halfsize, circStart, sweep, center);
				}
				if (minorValues != null)
				{
                    minorpos = _computePositionsFromValues(minorValues, false, isRadar,
                        halfsize, circStart, sweep, center);
				}
				double[] gridValues = null;
				Point[] gridpos = null;
				
  				
  				
				if (m_gridMajor.Visible)
  				{
      					// Radar charts always put the major grid on the major ticks, and the
      					// grid's spacing is written back from UnitMajor.
      					if (m_gridMajor.AutoSpace && majorpos != null || isRadar)
      					{
							gridValues = majorValues;
							gridpos = majorpos;
							m_gridMajor.m_spacing = UnitMajor;
      					}
    					else if (!m_gridMajor.AutoSpace && m_gridMajor.Spacing > 0)
	  					{
							gridValues = getSpacedValues(m_gridMajor.Spacing, true);
							gridpos = _computePositionsFromValues(gridValues, false, isRadar,
								halfsize, circStart, sweep, center);
 						}
  				}
 
				if (m_gridMinor.Visible && !isRadar)
				{
					double[] gMinorValues = null;
					Point[] gMinorPos = null;
					if (m_gridMinor.AutoSpace && minorpos!= null)
					{
						gMinorValues = minorValues;
						gMinorPos = minorpos;
						m_gridMinor.m_spacing = UnitMinor;
					}
					else if (!m_gridMinor.AutoSpace && m_gridMinor.Spacing > 0)
					{
						gMinorValues = getSpacedValues(m_gridMinor.Spacing, false);
						gMinorPos = _computePositionsFromValues(gMinorValues, false, isRadar,
							halfsize, circStart, sweep, center);
					}
									

					if (gMinorPos != null)
					{
						length = gMinorPos.Length;
						for (i = 0; i < length; i++)
						{
							Point item = gMinorPos[i];
							if (!isExcludedPoint(item, gridpos))
							{
								C1.Win.C1ChartBase.CFGraphics.DrawLine(g, minorBrush, centerDP, item);
							}
						}
					}
				}
 					// Draw non ticks first
  				
				if (gridpos != null)
				{
					length = gridpos.Length;
					for (i = 0; i < length; i++)
					{
                        C1.Win.C1ChartBase.CFGraphics.DrawLine(g, majorBrush, centerDP, gridpos[i]);
					}
				} 
				
				// minor tick pass
				if (!m_tickMinor.Equals(TickMarksEnum.None) && minorpos != null)
				{
					length = minorpos.Length;
					for (i = 0; i < length; i++)
					{
						DrawCircularAxisTick(brush, pen, g, minorpos[i],
							double.NaN, false,
							majorpos);
					}
				}
				
				// major tick pass
				if (majorpos != null)
				{
					length = majorpos.Length;
					for (i = 0; i < length; i++)
					{
						val = majorValues[i];
						if (isPolar && ! isRadar && m_annoMethod != AnnotationMethodEnum.ValueLabels)
						{
							// Pi-ratio labels receive the angle in eighths of pi: PI/2 becomes 4.
							val = val / System.Math.PI * ratioDenominator;
						}
						DrawCircularAxisTick(brush, pen, g, majorpos[i],
							val, true, null);
					}
				}
			}
			else
			{
				int[] majorpos = null, minorpos = null;

				if (majorValues != null)
				{
					length = m_majorCount = majorValues.Length;
					majorpos = (int[])Array.CreateInstance(typeof(int), length);
					for (i = 0; i < length; i++)
					{
						// Radial distance in pixels is (value - min) * Scaling, mirrored within
						// the range when the axis is reversed.
						val = majorValues[i] -m_min;
						if (m_reversed)
						{
							val = m_max - m_min - val;
						}
						majorpos[i] = C1.Win.C1ChartBase.CFTools.Round(val * Scaling);
					}
				}
				if (minorValues != null)
				{

					length = minorValues.Length;
					minorpos = (int[])Array.CreateInstance(typeof(int), length);
					for (i = 0; i < length; i++)
					{
						val = minorValues[i]-m_min;
						if (m_reversed) 
						{
							val = m_max - m_min - val;
						}
						minorpos[i] = C1.Win.C1ChartBase.CFTools.Round(val * Scaling);
					}
				}

				double[] gridValues = null;
				int[] gridpos = null;
				
  				
  				
				if (m_gridMajor.Visible)
  				{
					if (m_gridMajor.AutoSpace && majorpos != null)
					{
						gridValues = majorValues;
						gridpos = majorpos;
						m_gridMajor.m_spacing = UnitMajor;
					}
					else if (!m_gridMajor.AutoSpace && m_gridMajor.Spacing > 0)
					{
						gridValues = getSpacedValues(m_gridMajor.Spacing, true);
						length = gridValues.Length;
						gridpos = (int[])Array.CreateInstance(typeof(int), length);
						for (i = 0; i < length; i++)
						{
							val = gridValues[i]-m_min;
							if (m_reversed) 
							{
								val = m_max - m_min - val;
							}
							gridpos[i] = C1.Win.C1ChartBase.CFTools.Round(val * Scaling);
						}
					}
  				}
				if (m_gridMinor.Visible)
				{
					double[] gMinorValues = null;
					int[] gMinorPos = null;
					if (m_gridMinor.AutoSpace && minorpos != null)
					{
						gMinorValues = minorValues;
						gMinorPos = minorpos;
						m_gridMinor.m_spacing = UnitMinor;
					}
					else if (!m_gridMinor.AutoSpace && m_gridMinor.Spacing > 0)
					{
						gMinorValues = getSpacedValues(m_gridMinor.Spacing, false);
						length = gMinorValues.Length;
						gMinorPos = (int[])Array.CreateInstance(typeof(int), length);
						for (i = 0; i < length; i++)
						{
							val = gMinorValues[i] - m_min;
							if (m_reversed) 
							{
								val = m_max - m_min - val;
							}
							gMinorPos[i] = C1.Win.C1ChartBase.CFTools.Round(val * Scaling);
						}
					}
					
					if (gMinorPos != null && minorBrush != null)
					{
						length = gMinorPos.Length;
						for (i = 0; i < length; i++)
						{
							// Minor rings are skipped where a major grid value or position already
							// exists; Array.BinarySearch expects these arrays in ascending order.
							// Rings that do not fit inside the circle square are not drawn.
							if (gridValues == null || System.Array.BinarySearch(gridValues, gMinorValues[i]) < 0)
							{
								int item = gMinorPos[i];
								if (gridpos == null || System.Array.BinarySearch(gridpos, item) < 0)
								{
									int item2 = item + item;
									Rectangle rrect = new Rectangle(centerDP.X - item,
										centerDP.Y - item, item2 + 1, item2 + 1);
									if (m_axisRect.Contains(rrect))
										g.DrawEllipse((Pen)minorBrush, rrect);
								}
							}
						}
					}
				}
				if (gridpos != null && majorBrush != null)
				{
					length = gridpos.Length;
					for (i = 0; i < length; i++)
					{
						int item = gridpos[i];
						int item2 = item + item;
						Rectangle rrect = new Rectangle(centerDP.X - item,
							centerDP.Y - item, item2 + 1, item2 + 1);
						if (m_axisRect.Contains(rrect))
							g.DrawEllipse((Pen)majorBrush, rrect);
					}
				}


				// minor pass
				if (!m_tickMinor.Equals(TickMarksEnum.None) && minorpos != null)
				{
					
					length = minorpos.Length;
					for (i = 0; i < length; i++)
					{
						int minorValPos = minorpos[i];
						if (majorpos == null || System.Array.BinarySearch(majorpos, minorValPos) < 0)
							DrawCircularAxisYTick(brush, pen, g, minorValPos, double.NaN, false);
					}
				}
				
				
				// major pass
				if (majorpos != null)
				{
					length = majorpos.Length;
					for (i = 0; i < length; i++)
					{
						DrawCircularAxisYTick(brush, pen, g, majorpos[i],
							majorValues[i], true);
					}
				}
				
			}
			
			RedrawAxisLine(g);
			
			if (minorBrush != null)
			{
				minorBrush.Dispose();
			}
			if (majorBrush != null)
			{
				majorBrush.Dispose();
			}
			brush.Dispose();

			pen.Dispose();
			
		}
		
		/// <summary>
		/// Draws a Cartesian gridline in a 3D plot. The line is moved by the depth offset onto the
		/// back wall, and each end falls back to its unshifted coordinate if the shift leaves the
		/// plot. A connecting line then runs from the front point to the back line, on the side
		/// given by the offset's sign. The back line may overhang the plot by one pixel, while the
		/// connector needs to be strictly inside.
		/// </summary>
		private void Draw3DGridLine(Graphics g, C1.Win.C1ChartBase.CFPen pen, Point p1, Point p2, int dx, int dy)
		{
			ChartPlot plot = _area.PlotArea;
			if (isVertical)
			{
				int x1 = p1.X + dx;
				if (x1 < plot._left || x1 > plot._right)
					x1 = p1.X;
				int x2 = p2.X + dx;
				if (x2 < plot._left || x2 > plot._right)
					x2 = p2.X;
				int y = p1.Y + dy;
				if (y >= plot._top - 1 && y <= plot._bottom + 1)
					C1.Win.C1ChartBase.CFGraphics.DrawLine(g, pen, x1, y, x2, y);
				if (y >= plot._top && y <= plot._bottom)
				{
					if (dx < 0)
						C1.Win.C1ChartBase.CFGraphics.DrawLine(g, pen, p2.X, p2.Y, x2, y);
					else
						C1.Win.C1ChartBase.CFGraphics.DrawLine(g, pen, p1.X, p1.Y, x1, y);
				}
			}
			else
			{
				int y1 = p1.Y + dy;
				if (y1 < plot._top || y1 > plot._bottom)
					y1 = p1.Y;
				int y2 = p2.Y + dy;
				if (y2 < plot._top || y2 > plot._bottom)
					y2 = p2.Y;
				int x = p1.X + dx;
				if (x >= plot._left - 1 && x <= plot._right + 1)
					C1.Win.C1ChartBase.CFGraphics.DrawLine(g, pen, x, y1, x, y2);
				if (x >= plot._left && x <= plot._right)
				{
					if (dy < 0)
						C1.Win.C1ChartBase.CFGraphics.DrawLine(g, pen, p2.X, p2.Y, x, y2);
					else
						C1.Win.C1ChartBase.CFGraphics.DrawLine(g, pen, p1.X, p1.Y, x, y1);
				}
			}
		}

		/// <summary>
		/// Draws a Cartesian axis: its line strip, gridlines across the plot, minor ticks, and
		/// major ticks with labels. The strip is the thickness-wide band on the plot side of the
		/// axis area (the bottom of a North area, the right of a West area). Grid and tick
		/// positions are centered on their line thickness by shifting the value by half that
		/// thickness in data units before mapping to pixels. Gridlines are clipped to the plot
		/// rectangle inflated by two pixels.
		/// </summary>
		protected void DrawCartesianAxis(Graphics g, Rectangle r)
		{
			int newx = m_location.X;
			int newy = m_location.Y;
			int tx = m_size.Width;
			int ty = m_size.Height;
			
			int thickness = m_thickness;
			bool empty = (tx <= 0 || ty <= 0);
			if (empty)
				return;
			int dx = 0, dy = 0;
			bool is3DPlot = _area._plotarea.Is3DPlot;
			if (is3DPlot)
			{
				dx = (int)_area._plotarea.m_view3d.DeltaX;
				dy = (int)_area._plotarea.m_view3d.DeltaY;
			}
			
			// positions are swapped because we drawRect(w, h) - not (x, y)
			switch (m_compass)
			{
					
				case C1.Win.C1ChartBase.CompassEnum.North:
					newy += ty - thickness;
					ty = thickness;
					break;
				case C1.Win.C1ChartBase.CompassEnum.South:
					ty = thickness;
					break;
				case C1.Win.C1ChartBase.CompassEnum.East:
					tx = thickness;
					break;
				case C1.Win.C1ChartBase.CompassEnum.West:
					newx += tx - thickness;
					tx = thickness;
					break;
			}

			Brush brush = new SolidBrush(Style.ForeColor);

			m_axisRect = new Rectangle(newx, newy, tx, ty);
			
			if (m_thickness > 0 && !empty)
				g.FillRectangle(brush, m_axisRect);
			
			
			Rectangle tickRect = getTickRect(true, false, m_axisRect),
				tickRect2 = getTickRect(false, false, m_axisRect);
			
			C1.Win.C1ChartBase.CFPen pen = null;
			
				// isX is true for horizontal axes, detected from the -1 that getTickRect leaves in
				// X.
				bool isX = ( tickRect.X == -1);
				
				double[] majorValues = getMajorTickValues();
				double[] minorValues = getMinorTickValues();

				double val = 0;
				double offset = 0;

				if (majorValues != null)
					m_majorCount = majorValues.Length;
                else
					m_majorCount = 0;
                
				int[] majorPos = null;
				int pos = 0;
				double fval = 0;

				int position = 0;
				ChartPlot plot = _area.PlotArea;
				Point pt1 = Point.Empty, pt2 = Point.Empty;
				bool inPlot = true;
				if (m_gridMajor.Visible || m_gridMinor.Visible)
				{
					if (isVertical)
					{
						pt1.X = plot._left;
						pt2.X = plot._right;
					}
					else
					{
						pt1.Y = plot._top;
						pt2.Y = plot._bottom;
					}
				}
				double[] gridValues = null;
				// Without a plot border, the gridline limits grow by the border thickness on every
				// side; with one, the bottom and right stop short of it.
				int bThickness = plot.Style.Border.Thickness;
				int top = plot._top;
				int bottom = plot._bottom - bThickness;
				int left = plot._left;
				int right = plot._right - bThickness;
				if (plot.Style.Border.BorderStyle.Equals(C1.Win.C1ChartBase.BorderStyleEnum.None))
				{
					top -= bThickness;
					left -= bThickness;
					bottom += bThickness;
					right += bThickness;
				}

				if (m_gridMajor.Visible)
				{
					if (m_gridMajor.AutoSpace && majorValues != null)
					{
						m_gridMajor.m_spacing = m_major;
						gridValues = majorValues;
					}
					else if (!m_gridMajor.AutoSpace && m_gridMajor.Spacing > 0)
					{
						gridValues = getSpacedValues(m_gridMajor.Spacing, true);
					}
					if (gridValues != null)
					{
						// offset is half the grid line thickness in data units: thickness 2 at -2
						// px per unit gives -0.5. An infinite or NaN offset, as with a zero scale,
						// drops the major grid.
						offset = 0.5f * (m_gridMajor.Thickness / Scaling);
						if (double.IsInfinity(offset) || double.IsNaN(offset))
						{
							gridValues = null;
						}
						else
						{
							majorPos = (int[])Array.CreateInstance(typeof(int), gridValues.Length);
							for (position = 0; position < gridValues.Length; position++)
							{
								if (m_log)
								{
									fval = gridValues[position];
									pos = getValuePositionLog(fval, offset) + half(m_gridMajor.Thickness);
								}
								else
								{
									fval = gridValues[position] - offset;
									pos = getValuePosition(fval) + half(m_gridMajor.Thickness);
								}
								majorPos[position] = pos;
							}
						}
					}
				}
				Rectangle rect = _area.PlotArea._rect;
				rect.Inflate(2, 2);
				g.Clip = new Region(rect);
				
				
				double[] minorValues1 = null;
				if (m_gridMinor.Visible && ! empty)
				{
					{
						if (m_gridMinor.AutoSpace && minorValues != null)
						{
							m_gridMinor.m_spacing = m_minor;
							minorValues1 = minorValues;
						}
						else if (!m_gridMinor.AutoSpace && m_gridMinor.Spacing > 0)
						{
							minorValues1 = getSpacedValues(m_gridMinor.Spacing, false);
						}
						if (minorValues1 != null)
						{
							offset = 0.5f * (m_gridMinor.Thickness / Scaling);
							if (double.IsInfinity(offset) || double.IsNaN(offset))
							{
								minorValues1 = null;
							}
							else
							{
								pen = m_gridMinor._createCFPen(_chart.m_osBmp);
								if (pen != null)
								{
									for (position = 0; position < minorValues1.Length; position++)
									{
										val = minorValues1[position];
										if (val >= m_min && val <= m_max)
										{
											// Minor gridlines are skipped where a major grid value
											// or pixel position already has a line; both lookups
											// assume ascending arrays. Only positions within the
											// plot limits are drawn.
											if (gridValues == null || System.Array.BinarySearch(gridValues, val) < 0)
											{
												if (m_log)
												{
													pos = getValuePositionLog(val, offset) + half(m_gridMinor.Thickness);
												}
												else
												{
													val -= offset;
													pos = getValuePosition(val) + half(m_gridMinor.Thickness);
												}
												if (isVertical)
												{
													inPlot = pos >= top && pos <= bottom;
													pt1.Y = pos;
													pt2.Y = pos;
												}
												else
												{
													inPlot = pos >= left && pos <= right;
													pt1.X = pos;
													pt2.X = pos;
												}
												if (inPlot)
												{
													if (majorPos == null || System.Array.BinarySearch(majorPos, pos) < 0)
													{
														if (is3DPlot)
															Draw3DGridLine(g, pen, pt1, pt2, dx, dy);
														else
												        	C1.Win.C1ChartBase.CFGraphics.DrawLine(g, pen, pt1, pt2);
													}
												}
											}
										}
									}
									pen.Dispose();
								}
							}
						}
					}
				}
				if (majorPos != null && ! empty)
				{
					{
						pen = m_gridMajor._createCFPen(_chart.m_osBmp);
					}
					if (pen != null)
					{
						for (position = 0; position < majorPos.Length; position++)
						{
							val = gridValues[position];
							if (val >= m_min && val <= m_max)
							{
								pos = majorPos[position];
								if (isVertical)
								{
									inPlot = pos >= top && pos <= bottom;
									pt1.Y = pos;
									pt2.Y = pos;
								}
								else
								{
									inPlot = pos >= left && pos <= right;
									pt1.X = pos;
									pt2.X = pos;
								}
								if (inPlot)
								{
									if (is3DPlot)
										Draw3DGridLine(g, pen, pt1, pt2, dx, dy);
									else
										C1.Win.C1ChartBase.CFGraphics.DrawLine(g, pen, pt1, pt2);
								}
							}
						}
						pen.Dispose();
					}
				}
				g.ResetClip();

				
				gridValues = null;
				minorValues1 = null;
				majorPos = null;
				
				// Ticks are centered the same way on the axis thickness; with an infinite or NaN
				// offset, no ticks are drawn.
				offset = 0.5f * m_thickness / Scaling;
				if (double.IsInfinity(offset) || double.IsNaN(offset))
				{
					majorValues = null;
					minorValues = null;
				}
				if (majorValues != null)
				{
					majorPos = (int[])Array.CreateInstance(typeof(int), majorValues.Length);
					for (position = 0; position < majorValues.Length; position++)
					{
						if (m_log)
						{
							fval = majorValues[position];
							pos = getValuePositionLog(fval, offset) + half(m_thickness);
						}
						else
						{
							fval = majorValues[position] - offset;
							pos = getValuePosition(fval) + half(m_thickness);
						}
						// Back-plane axes draw their ticks shifted by the 3D depth.
						if (is3DPlot && isOnBackPlane)
						{
							if (isVertical)
								pos += dy;
							else
								pos += dx;
						}
						majorPos[position] = pos;
					}
				}
				if (minorValues != null)
				{
					for (position = 0; position < minorValues.Length; position++)
					{
						val = minorValues[position];
						if (val >= m_min && val <= m_max)
						{
							if (majorValues == null || System.Array.BinarySearch(majorValues, val) < 0)
							{
								if (m_log)
								{
									pos = getValuePositionLog(val, offset);
								}
								else
								{
									val -= offset;
									pos = getValuePosition(val);
								}
								if (isX)
								{
									tickRect2.X = pos;
								}
								else
								{
									tickRect2.Y = pos;
								}
								// The minor position is compared with the major ones at the same
								// half-thickness shift that the major positions carry.
								pos = pos + half(Thickness);
								if (majorPos == null || System.Array.BinarySearch(majorPos, pos) < 0)
								{
									if (! empty)
									{
										if (is3DPlot && isOnBackPlane)
										{
											if (isVertical)
												tickRect2.Y += dy;
											else
												tickRect2.X += dx;
										}
										g.FillRectangle(brush, tickRect2);
									}
								}
							}
						}
					}
				}

				if (majorPos != null && ! empty)
				{
					for (position = 0; position < majorPos.Length; position++)
					{
						// The half-thickness added for that comparison is removed again to get the
						// start of the tick rectangle.
						pos = majorPos[position] - half(m_thickness);
						if (isX)
						{
							tickRect.X = pos;
						}
						else
						{
							tickRect.Y = pos;
						}
						val = majorValues[position];
						if (val >= m_min && val <= m_max)
						{
							if (tickRect.Width != 0 && tickRect.Height != 0)
							{
								g.FillRectangle(brush, tickRect);
							}
							// Value labels are taken by tick index, matching the order of
							// getMajorTickValues.
							switch (m_annoMethod)
							{
								case AnnotationMethodEnum.Values:
									DrawAnnoText(g, r, brush, m_anno.getAnnoFormatString(val), tickRect);
									break;
								case AnnotationMethodEnum.ValueLabels:
									DrawAnnoText(g, r, brush, m_valueLabels.getStringValue(position), tickRect);
									break;
								default:
									break;
							}
						}
					}
				}
			brush.Dispose();
		}
    }
}
