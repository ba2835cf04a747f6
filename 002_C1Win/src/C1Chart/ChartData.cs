/* ChartData.cs
 * The data side of a chart group: its series (X, Y and Y1..Y3 values held as doubles, with a
 * hole value that breaks lines), their line and symbol styles, the data extremes the axes
 * scale to, and the small value types (points, labels, grid style) around them.
 */
using System;
using System.Collections;
using System.Drawing;

namespace C1.Win.C1Chart
{
	public enum Chart2DTypeEnum { XYPlot, Pie, Bar, Area, Polar, Radar, Bubble, HiLo, HiLoOpenClose, Candle }

	public enum Chart2DLayoutEnum { ArrayLayout }

	public enum AxisIdEnum { X, Y, Y2 }

	public enum TickMarksEnum { None, Inside, Outside, Cross }

	public enum TickLabelsEnum { None, NextToAxis }

	public enum AnnotationMethodEnum { Values, ValueLabels }

	public enum FormatEnum
	{
		NumericGeneral, NumericManual, NumericCurrency, NumericExponential, NumericPercentage,
		NumericRoundtrip, NumericHexadecimal, DateManual, DateShort, DateLong, DateFullShortTime,
		DateFull, DateGeneralShortTime, DateGeneral, DateMonth, DateRFC1123, DateSortable,
		DateShortTime, DateLongTime, DateUniversalSortable, DateUniversal, DateYear
	}

	public enum FitTypeEnum { Line, Spline, Beziers }

	// Show is the plain setting: the series is drawn and scaled (Include)
	public enum SeriesDisplayEnum { Include = 0, Show = 0, Exclude = 2, ExcludeHoles = 3 }

	public enum SymbolShapeEnum { None, Box, Blank }

	public enum CompassEnum { North, South, East, West }

	public enum PlaneEnum { Vertical, Horizontal }

	public enum LabelCompassEnum { North, South, East, West, Auto }

	public interface iNotifyChanges
	{
		void NotifyChanges();
	}

	public struct PointF
	{
		public float X;
		public float Y;

		public PointF(float x, float y)
		{
			X = x;
			Y = y;
		}

		public static implicit operator System.Drawing.PointF(PointF p)
		{
			return new System.Drawing.PointF(p.X, p.Y);
		}

		public static implicit operator PointF(System.Drawing.PointF p)
		{
			return new PointF(p.X, p.Y);
		}
	}

	public struct PointD
	{
		public double X;
		public double Y;

		public static readonly PointD Empty = new PointD(0, 0);
		public static readonly PointD nopointd = new PointD(double.NaN, double.NaN);

		public PointD(double x, double y)
		{
			X = x;
			Y = y;
		}

		public PointD(PointF p)
		{
			X = p.X;
			Y = p.Y;
		}

		public System.Drawing.Point ToPoint()
		{
			return new System.Drawing.Point((int)Math.Round(X), (int)Math.Round(Y));
		}
	}

	public class ChartLineStyle
	{
		private Color m_color = Color.Black;
		private int m_thickness = 1;
		internal iNotifyChanges m_notify;

		public ChartLineStyle()
		{
		}

		internal ChartLineStyle(iNotifyChanges notify, Color color)
		{
			m_notify = notify;
			m_color = color;
		}

		public Color Color { get { return m_color; } set { m_color = value; changed(); } }
		public int Thickness { get { return m_thickness; } set { m_thickness = value; changed(); } }

		private void changed()
		{
			if (m_notify != null)
				m_notify.NotifyChanges();
		}

		// no pen for an invisible line
		internal C1.Win.C1ChartBase.CFPen _createCFPen(Bitmap bmp)
		{
			if (m_thickness <= 0 || m_color.A == 0)
				return null;
			return new C1.Win.C1ChartBase.CFPen(m_color, m_thickness);
		}
	}

	public class ChartSymbolStyle
	{
		private Color m_color = Color.Black;
		private SymbolShapeEnum m_shape = SymbolShapeEnum.None;
		private int m_size = 5;
		internal iNotifyChanges m_notify;

		public ChartSymbolStyle()
		{
		}

		internal ChartSymbolStyle(iNotifyChanges notify, Color color)
		{
			m_notify = notify;
			m_color = color;
		}

		public Color Color { get { return m_color; } set { m_color = value; changed(); } }
		public SymbolShapeEnum Shape { get { return m_shape; } set { m_shape = value; changed(); } }
		public int Size { get { return m_size; } set { m_size = value; changed(); } }

		private void changed()
		{
			if (m_notify != null)
				m_notify.NotifyChanges();
		}
	}

	public class ChartGridStyle
	{
		private iNotifyChanges m_notify;
		private bool m_autoSpace = true;
		private Color m_color = Color.LightGray;
		internal double m_spacing;
		private int m_thickness = 1;
		private bool m_visible;

		public ChartGridStyle(iNotifyChanges notify)
		{
			m_notify = notify;
		}

		public bool AutoSpace { get { return m_autoSpace; } set { m_autoSpace = value; changed(); } }
		public Color Color { get { return m_color; } set { m_color = value; changed(); } }
		public double Spacing { get { return m_spacing; } set { m_spacing = value; m_autoSpace = false; changed(); } }
		public int Thickness { get { return m_thickness; } set { m_thickness = value; changed(); } }
		public bool Visible { get { return m_visible; } set { m_visible = value; changed(); } }

		internal void setNotifyChanges(iNotifyChanges notify)
		{
			m_notify = notify;
		}

		private void changed()
		{
			if (m_notify != null)
				m_notify.NotifyChanges();
		}

		internal C1.Win.C1ChartBase.CFPen _createCFPen(Bitmap bmp)
		{
			if (m_thickness <= 0)
				return null;
			return new C1.Win.C1ChartBase.CFPen(m_color, m_thickness);
		}
	}

	public class ValueLabel
	{
		internal iNotifyChanges m_owner;
		private double m_value;
		private string m_text = "";

		public ValueLabel(iNotifyChanges owner)
		{
			m_owner = owner;
		}

		public double Value { get { return m_value; } set { m_value = value; changed(); } }
		public double NumericValue { get { return m_value; } set { Value = value; } }
		public string Text { get { return m_text; } set { m_text = value; changed(); } }
		internal double doubleVal { get { return m_value; } }

		private void changed()
		{
			if (m_owner != null)
				m_owner.NotifyChanges();
		}
	}

	public class C1ChartDataConverter
	{
		private double m_val;

		public C1ChartDataConverter(object o)
		{
			if (o is DateTime)
				m_val = ((DateTime)o).ToOADate();
			else
				m_val = Convert.ToDouble(o);
		}

		public double DoubleVal { get { return m_val; } }
	}

	// the values of a series, one array per field: 0 X, 1 Y, 2 Y1, 3 Y2, 4 Y3
	public class ChartPointData
	{
		internal double[] m_xData = new double[0];
		internal double[] m_yData = new double[0];
		internal double[] m_y1Data = new double[0];
		internal double[] m_y2Data = new double[0];
		internal double[] m_y3Data = new double[0];
		internal Type[] m_dataTypes = { typeof(double), typeof(double), typeof(double), typeof(double), typeof(double) };

		internal double[] get(int field)
		{
			switch (field)
			{
				case 0: return m_xData;
				case 1: return m_yData;
				case 2: return m_y1Data;
				case 3: return m_y2Data;
				default: return m_y3Data;
			}
		}

		internal void set(int field, double[] d)
		{
			switch (field)
			{
				case 0: m_xData = d; break;
				case 1: m_yData = d; break;
				case 2: m_y1Data = d; break;
				case 3: m_y2Data = d; break;
				default: m_y3Data = d; break;
			}
		}

		// points that have both an X and a Y
		public int Count { get { return Math.Min(m_xData.Length, m_yData.Length); } }

		// all fields of one point; a field without a value there is a hole
		public object this[int index]
		{
			get
			{
				double[] p = new double[5];
				for (int f = 0; f < 5; f++)
				{
					double[] d = get(f);
					p[f] = index < d.Length ? d[index] : float.MaxValue;
				}
				return p;
			}
		}
	}

	// one field of a series (X, Y, Y1) or, for PointData, its X/Y pairs
	public class ChartDataArray
	{
		private ChartDataSeries m_series;
		private int m_field;

		internal ChartDataArray(ChartDataSeries series, int field)
		{
			m_series = series;
			m_field = field;
		}

		private ChartPointData data { get { return m_series.m_cpdata; } }

		public double Hole { get { return m_series.hole; } }

		public int Length
		{
			get { return m_field < 0 ? data.Count : data.get(m_field).Length; }
			set
			{
				if (m_field < 0)
				{
					resize(0, value);
					resize(1, value);
				}
				else
					resize(m_field, value);
				m_series.NotifyChanges();
			}
		}

		private void resize(int field, int length)
		{
			double[] d = data.get(field);
			int old = d.Length;
			Array.Resize(ref d, length);
			for (int i = old; i < length; i++)
				d[i] = Hole;
			data.set(field, d);
		}

		public void CopyDataIn(object o)
		{
			Array a = (Array)o;
			double[] d = new double[a.Length];
			if (m_field < 0)
			{
				PointD[] pts = (PointD[])o;
				double[] x = new double[a.Length];
				for (int i = 0; i < x.Length; i++)
				{
					x[i] = pts[i].X;
					d[i] = pts[i].Y;
				}
				data.set(0, x);
				data.set(1, d);
			}
			else
			{
				for (int i = 0; i < d.Length; i++)
					d[i] = Convert.ToDouble(a.GetValue(i));
				data.set(m_field, d);
				data.m_dataTypes[m_field] = a.GetType().GetElementType();
			}
			m_series.NotifyChanges();
		}

		public object CopyDataOut(Type t)
		{
			double[] d = data.get(m_field < 0 ? 1 : m_field);
			Array a = Array.CreateInstance(t, d.Length);
			for (int i = 0; i < d.Length; i++)
				a.SetValue(Convert.ChangeType(d[i], t), i);
			return a;
		}

		public PointD[] CopyDataOutPD()
		{
			int n = data.Count;
			PointD[] pts = new PointD[n];
			for (int i = 0; i < n; i++)
				pts[i] = new PointD(data.m_xData[i], data.m_yData[i]);
			return pts;
		}
	}

	public class ChartDataSeries : iNotifyChanges
	{
		private static readonly Color[] palette = { Color.DarkBlue, Color.Red, Color.Green, Color.Orange, Color.Purple, Color.Teal, Color.Brown, Color.Magenta };

		internal ChartGroup _group;
		internal ChartPointData m_cpdata = new ChartPointData();
		internal ChartLineStyle m_lstyle;
		internal ChartSymbolStyle m_sstyle;
		internal FitTypeEnum m_fitType;
		internal string m_label = "";
		internal bool m_legendEntry = true;
		internal int m_offset;
		internal SeriesDisplayEnum m_seriesDisplay = SeriesDisplayEnum.Show;
		private ChartDataArray m_x, m_y, m_y1, m_pd;

		internal ChartDataSeries(ChartGroup group, int index)
		{
			_group = group;
			Color c = palette[index % palette.Length];
			m_lstyle = new ChartLineStyle(this, c);
			m_sstyle = new ChartSymbolStyle(this, c);
			m_x = new ChartDataArray(this, 0);
			m_y = new ChartDataArray(this, 1);
			m_y1 = new ChartDataArray(this, 2);
			m_pd = new ChartDataArray(this, -1);
		}

		internal double hole { get { return _group == null ? float.MaxValue : _group.ChartData.Hole; } }

		public void NotifyChanges()
		{
			if (_group != null && _group._chart != null)
				_group._chart.Invalidate();
		}

		public ChartDataArray X { get { return m_x; } }
		public ChartDataArray Y { get { return m_y; } }
		public ChartDataArray Y1 { get { return m_y1; } }
		public ChartDataArray PointData { get { return m_pd; } }
		public int Length { get { return m_cpdata.Count; } }
		public ChartLineStyle LineStyle { get { return m_lstyle; } }
		public ChartSymbolStyle SymbolStyle { get { return m_sstyle; } }
		public FitTypeEnum FitType { get { return m_fitType; } set { m_fitType = value; NotifyChanges(); } }
		public string Label { get { return m_label; } set { m_label = value; NotifyChanges(); } }
		public bool LegendEntry { get { return m_legendEntry; } set { m_legendEntry = value; NotifyChanges(); } }
		public SeriesDisplayEnum Display { get { return m_seriesDisplay; } set { m_seriesDisplay = value; NotifyChanges(); } }

		public bool IsHole(double d)
		{
			return double.IsNaN(d) || double.IsInfinity(d) || d == hole;
		}

		private double extreme(double[] d, bool max)
		{
			double r = max ? double.MinValue : double.MaxValue;
			int n = Length;
			for (int i = 0; i < n; i++)
			{
				if (IsHole(m_cpdata.m_xData[i]) || IsHole(m_cpdata.m_yData[i]))
					continue;
				r = max ? Math.Max(r, d[i]) : Math.Min(r, d[i]);
			}
			return r;
		}

		public double MaxX { get { return extreme(m_cpdata.m_xData, true); } }
		public double MinX { get { return extreme(m_cpdata.m_xData, false); } }
		public double MaxY { get { return extreme(m_cpdata.m_yData, true); } }
		public double MinY { get { return extreme(m_cpdata.m_yData, false); } }

		// rows X, Y, Y1 of every point
		internal double[,] getExtendedData()
		{
			int n = Length;
			double[,] d = new double[3, n];
			for (int i = 0; i < n; i++)
			{
				double[] p = (double[])m_cpdata[i];
				d[0, i] = p[0];
				d[1, i] = p[1];
				d[2, i] = p[2];
			}
			return d;
		}

		internal PointD[] getXSortedPoints()
		{
			PointD[] pts = PointData.CopyDataOutPD();
			double[] keys = new double[pts.Length];
			for (int i = 0; i < keys.Length; i++)
				keys[i] = pts[i].X;
			Array.Sort(keys, pts);
			return pts;
		}
	}

	public class ChartDataSeriesCollection : CollectionBase
	{
		private ChartGroup m_group;

		internal ChartDataSeriesCollection(ChartGroup group)
		{
			m_group = group;
		}

		public ChartDataSeries this[int index] { get { return (ChartDataSeries)List[index]; } }

		public ChartDataSeries AddNewSeries()
		{
			ChartDataSeries s = new ChartDataSeries(m_group, Count);
			List.Add(s);
			return s;
		}

		protected override void OnClearComplete()
		{
			changed();
		}

		protected override void OnInsertComplete(int index, object value)
		{
			changed();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			changed();
		}

		private void changed()
		{
			if (m_group != null && m_group._chart != null)
				m_group._chart.Invalidate();
		}
	}

	public class ChartData
	{
		internal ChartGroup m_group;
		internal double m_hole = float.MaxValue;
		internal Chart2DLayoutEnum m_layout;
		internal bool m_defaultSet;
		private ChartDataSeriesCollection m_series;

		internal ChartData(ChartGroup group)
		{
			m_group = group;
			m_series = new ChartDataSeriesCollection(group);
		}

		public double Hole { get { return m_hole; } set { m_hole = value; } }
		public ChartDataSeriesCollection SeriesList { get { return m_series; } }
		public ChartDataSeries this[int index] { get { return m_series[index]; } }

		public bool IsHole(double d)
		{
			return double.IsNaN(d) || double.IsInfinity(d) || d == m_hole;
		}

		internal void getDataExtremes(ref double xmax, ref double xmin, ref double ymax, ref double ymin)
		{
			getDataExtremesPos(ref xmax, ref xmin, ref ymax, ref ymin, false, false);
		}

		// extremes of the drawn series (only positive values on log axes); MinValue/MaxValue
		// when there is nothing; stacked groups give the stacked sums, bars include zero
		internal void getDataExtremesPos(ref double xmax, ref double xmin, ref double ymax, ref double ymin, bool xlog, bool ylog)
		{
			xmax = ymax = double.MinValue;
			xmin = ymin = double.MaxValue;
			bool stacked = m_group.Stacked;
			double[] sums = null;
			foreach (ChartDataSeries s in m_series)
			{
				if (s.Display == SeriesDisplayEnum.Exclude)
					continue;
				int n = s.Length;
				if (stacked && (sums == null || sums.Length < n))
					Array.Resize(ref sums, n);
				for (int i = 0; i < n; i++)
				{
					double x = s.m_cpdata.m_xData[i], y = s.m_cpdata.m_yData[i];
					if (IsHole(x) || IsHole(y) || (xlog && x <= 0))
						continue;
					if (stacked)
						y = sums[i] += y;
					if (ylog && y <= 0)
						continue;
					xmax = Math.Max(xmax, x);
					xmin = Math.Min(xmin, x);
					ymax = Math.Max(ymax, y);
					ymin = Math.Min(ymin, y);
				}
			}
			if (m_group.ChartType == Chart2DTypeEnum.Bar && ymax != double.MinValue && !ylog)
			{
				ymax = Math.Max(ymax, 0);
				ymin = Math.Min(ymin, 0);
			}
		}
	}
}
