/* ChartGroups.cs
 * The two chart groups of a chart (group 0 on the Y axis, group 1 on Y2): chart type,
 * stacking, data, and the conversion between pixels of the chart and data values; with the
 * settings of the group's chart types.
 */
using System;
using System.Collections;

namespace C1.Win.C1Chart
{
	public class BarInfo
	{
		// bar width in percent of the space between two X values
		public int ClusterWidth = 50;
	}

	public class BubbleInfo
	{
		public double MaximumSize = 20;
		public double MinimumSize = 5;
		internal double _bubSizeDiff { get { return MaximumSize - MinimumSize; } }
	}

	public class HiLoData
	{
		public bool FillFalling = true;
		public bool FillTransparent;
		public bool FullWidth;
		public bool ShowClose = true;
		public bool ShowOpen = true;
	}

	public class Circular
	{
		public bool Degrees = true;
		public bool Filled;
		public double Start;

		internal double _circularMax { get { return Degrees ? 360 : 2 * Math.PI; } }

		public double GetStartDegrees()
		{
			return Degrees ? Start : _degreesFromRadians(Start);
		}

		public double GetStartRadians()
		{
			return Degrees ? _radiansFromDegrees(Start) : Start;
		}

		internal double _degreesFromRadians(double r)
		{
			return r * 180 / Math.PI;
		}

		internal double _radiansFromDegrees(double d)
		{
			return d * Math.PI / 180;
		}

		internal double _toRadians(double a)
		{
			return Degrees ? _radiansFromDegrees(a) : a;
		}
	}

	public class Polar : Circular
	{
		public bool PiRatioAnnotations;
	}

	public class Radar : Circular
	{
	}

	public class ChartGroup
	{
		internal C1Chart _chart;
		internal object _plotCache;
		private int m_index;
		private Chart2DTypeEnum m_type = Chart2DTypeEnum.XYPlot;
		private bool m_stacked;
		private ChartData m_data;
		private BarInfo m_bar = new BarInfo();
		private BubbleInfo m_bubble = new BubbleInfo();
		private HiLoData m_hilo = new HiLoData();
		private Polar m_polar = new Polar();
		private Radar m_radar = new Radar();

		internal ChartGroup(C1Chart chart, int index)
		{
			_chart = chart;
			m_index = index;
			m_data = new ChartData(this);
		}

		public Chart2DTypeEnum ChartType { get { return m_type; } set { m_type = value; _chart.Invalidate(); } }
		public bool Stacked { get { return m_stacked; } set { m_stacked = value; _chart.Invalidate(); } }
		public ChartData ChartData { get { return m_data; } }
		public int DrawingOrder { get { return m_index; } }
		public BarInfo Bar { get { return m_bar; } }
		public BubbleInfo Bubble { get { return m_bubble; } }
		public HiLoData HiLoData { get { return m_hilo; } }
		public Polar Polar { get { return m_polar; } }
		public Radar Radar { get { return m_radar; } }
		public bool Use3D { get { return false; } }
		public bool Is3DPlot { get { return false; } }
		internal bool isAxisType { get { return m_type != Chart2DTypeEnum.Pie; } }

		private ChartAxis axisY
		{
			get { return m_index == 0 ? _chart._chartarea.AxisY : _chart._chartarea.AxisY2; }
		}

		private static double fromPixel(ChartAxis a, int pixel)
		{
			double v = (pixel - a.Translation) / a.Scaling;
			return a.IsLogarithmic ? Math.Pow(10, v) : v;
		}

		private static int toPixel(ChartAxis a, double value)
		{
			if (a.IsLogarithmic)
				value = Math.Log10(value);
			return (int)Math.Round(value * a.Scaling + a.Translation);
		}

		// data values at a pixel of the chart; true when the pixel lies in the plot area
		public bool CoordToDataCoord(int x, int y, ref double dataX, ref double dataY)
		{
			_chart.layout();
			ChartArea area = _chart._chartarea;
			dataX = fromPixel(area.AxisX, area.Inverted ? y : x);
			dataY = fromPixel(axisY, area.Inverted ? x : y);
			return area.PlotArea._rect.Contains(x, y);
		}

		// pixel of the chart at data values; true when it lies in the plot area
		public bool DataCoordToCoord(double dataX, double dataY, ref int x, ref int y)
		{
			_chart.layout();
			ChartArea area = _chart._chartarea;
			int px = toPixel(area.AxisX, dataX), py = toPixel(axisY, dataY);
			x = area.Inverted ? py : px;
			y = area.Inverted ? px : py;
			System.Drawing.Rectangle r = area.PlotArea._rect;
			r.Inflate(1, 1);
			return r.Contains(x, y);
		}
	}

	public class ChartGroupsCollection
	{
		private ChartGroup[] m_groups;

		internal ChartGroupsCollection(ChartGroup[] groups)
		{
			m_groups = groups;
		}

		public int Count { get { return m_groups.Length; } }
		public ChartGroup this[int index] { get { return m_groups[index]; } }
	}

	public class ChartGroups
	{
		private ChartGroupsCollection m_coll;

		internal ChartGroups(C1Chart chart)
		{
			m_coll = new ChartGroupsCollection(new ChartGroup[] { new ChartGroup(chart, 0), new ChartGroup(chart, 1) });
		}

		public ChartGroupsCollection ChartGroupsCollection { get { return m_coll; } }
		public int Count { get { return m_coll.Count; } }
		public ChartGroup this[int index] { get { return m_coll[index]; } }
		public bool Is3DPlot { get { return false; } }

		// a group of this type that has series
		internal bool _hasType(Chart2DTypeEnum type)
		{
			for (int i = 0; i < Count; i++)
			{
				if (this[i].ChartType == type && this[i].ChartData.SeriesList.Count > 0)
					return true;
			}
			return false;
		}
	}
}
