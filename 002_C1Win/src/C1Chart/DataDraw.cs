/* DataDraw.cs
 * Base of the data drawers that ChartPlot picks per chart group (XYPlot and HiLoPlot derive
 * from it), the bar drawer, the geometry in data units (double points, rectangles, the
 * data-to-pixel matrix) and the caches and helpers the drawers use. Pie, area, polar and
 * radar groups are not drawn (the program draws none); 3D views are off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	public struct RectangleD
	{
		public double Left, Top, Width, Height;

		public RectangleD(double left, double top, double width, double height)
		{
			Left = left;
			Top = top;
			Width = width;
			Height = height;
		}

		public double Right { get { return Left + Width; } }
	}

	public struct RectangleDI
	{
		private double x1, y1, x2, y2;

		internal RectangleDI(double x1, double y1, double x2, double y2)
		{
			this.x1 = Math.Min(x1, x2);
			this.y1 = Math.Min(y1, y2);
			this.x2 = Math.Max(x1, x2);
			this.y2 = Math.Max(y1, y2);
		}

		public Rectangle ToRectangle()
		{
			int l = (int)Math.Round(x1), t = (int)Math.Round(y1);
			return new Rectangle(l, t, (int)Math.Round(x2) - l, (int)Math.Round(y2) - t);
		}
	}

	// data values to pixels: p = v * scale + translation, X and Y swapped on inverted charts
	public class MatrixD : IDisposable
	{
		private double sx, sy, tx, ty;
		private bool inverted;

		internal MatrixD(bool inverted, double sx, double sy, double tx, double ty)
		{
			this.inverted = inverted;
			this.sx = sx;
			this.sy = sy;
			this.tx = tx;
			this.ty = ty;
		}

		private PointD transform(PointD p)
		{
			double x = p.X * sx + tx, y = p.Y * sy + ty;
			return inverted ? new PointD(y, x) : new PointD(x, y);
		}

		public void TransformPoints(PointD[] pts)
		{
			for (int i = 0; i < pts.Length; i++)
				pts[i] = transform(pts[i]);
		}

		public PointF[] TransformDPointsToFPoints(PointD[] pts)
		{
			PointF[] r = new PointF[pts.Length];
			for (int i = 0; i < pts.Length; i++)
			{
				PointD p = transform(pts[i]);
				r[i] = new PointF((float)p.X, (float)p.Y);
			}
			return r;
		}

		public RectangleDI TransformRectangleD(RectangleD rd)
		{
			PointD p1 = transform(new PointD(rd.Left, rd.Top));
			PointD p2 = transform(new PointD(rd.Right, rd.Top + rd.Height));
			return new RectangleDI(p1.X, p1.Y, p2.X, p2.Y);
		}

		public void Dispose()
		{
		}
	}

	internal class View3D
	{
		internal View3D(ChartPlot plot)
		{
		}

		internal bool Is3D { get { return false; } }
		internal float DeltaX { get { return 0; } }
		internal float DeltaY { get { return 0; } }
		internal float DeltaXG { get { return 0; } }
		internal float DeltaYG { get { return 0; } }
		internal int Num3DGroups { get { return 0; } }

		internal Color ShadeColor(Color c, PlaneEnum plane)
		{
			return c;
		}
	}

	internal class AlarmZonesCollection : CollectionBase
	{
		internal AlarmZonesCollection(ChartPlot plot)
		{
		}
	}

	internal class IndexedPolyList : ArrayList
	{
		internal IndexedPolyList(int capacity) : base(capacity)
		{
		}
	}

	// pixel scaling of a drawn group, kept for hit tests
	internal class xyCache
	{
		internal IndexedPolyList polyList;
		internal bool inverted;
		internal double scaleX, scaleY, transX, transY;
		internal int[][] bubbleSizes;
		internal Dictionary<int, List<PointD>> stacked = new Dictionary<int, List<PointD>>();

		internal xyCache(ChartPlot plot, ChartGroup group)
		{
		}

		internal void setScaling(bool inverted, double sx, double sy, double tx, double ty)
		{
			this.inverted = inverted;
			scaleX = sx;
			scaleY = sy;
			transX = tx;
			transY = ty;
		}

		internal void setBubbleSizes(int[][] sizes)
		{
			bubbleSizes = sizes;
		}

		internal void addStackedPoint(int series, PointD p)
		{
			if (!stacked.ContainsKey(series))
				stacked[series] = new List<PointD>();
			stacked[series].Add(p);
		}
	}

	internal class hiLoCache : xyCache
	{
		internal hiLoCache(ChartPlot plot, ChartGroup group) : base(plot, group)
		{
		}
	}

	internal class BaseVal
	{
		internal double X, Y;

		internal BaseVal(PointD p)
		{
			X = p.X;
			Y = p.Y;
		}

		internal PointD getPointDData()
		{
			return new PointD(X, Y);
		}
	}

	// straight-line interpolation over points sorted by X
	internal class interPolater
	{
		internal BaseVal[] m_baseVal;
		internal bool isCubic;
		internal bool isDiscontinuous;
		private int m_pos;

		internal interPolater(PointD[] pts, bool cubic)
		{
			isCubic = cubic;
			m_baseVal = new BaseVal[pts.Length];
			for (int i = 0; i < pts.Length; i++)
			{
				m_baseVal[i] = new BaseVal(pts[i]);
				if (i > 0 && pts[i].X == pts[i - 1].X)
					isDiscontinuous = true;
			}
		}

		internal void Restart()
		{
			m_pos = 0;
		}

		internal double YofX(double x)
		{
			int n = m_baseVal.Length;
			if (n == 0)
				return 0;
			if (x <= m_baseVal[0].X)
				return m_baseVal[0].Y;
			if (x >= m_baseVal[n - 1].X)
				return m_baseVal[n - 1].Y;
			if (m_pos >= n - 1 || m_baseVal[m_pos].X > x)
				m_pos = 0;
			while (m_pos < n - 2 && m_baseVal[m_pos + 1].X < x)
				m_pos++;
			BaseVal a = m_baseVal[m_pos], b = m_baseVal[m_pos + 1];
			if (b.X == a.X)
				return b.Y;
			return a.Y + (b.Y - a.Y) * (x - a.X) / (b.X - a.X);
		}

		internal double[] getXValues()
		{
			double[] x = new double[m_baseVal.Length];
			for (int i = 0; i < x.Length; i++)
				x[i] = m_baseVal[i].X;
			return x;
		}

		internal PointD[] getPointDs()
		{
			PointD[] p = new PointD[m_baseVal.Length];
			for (int i = 0; i < p.Length; i++)
				p[i] = m_baseVal[i].getPointDData();
			return p;
		}
	}

	// the distinct X values of a group's series, sorted
	internal class barPointList
	{
		internal class xSpec
		{
			internal double X;
		}

		private List<double> m_x = new List<double>();

		internal barPointList(ChartData data)
		{
			foreach (ChartDataSeries s in data.SeriesList)
			{
				foreach (double x in s.m_cpdata.m_xData)
				{
					if (!data.IsHole(x) && !m_x.Contains(x))
						m_x.Add(x);
				}
			}
			m_x.Sort();
		}

		internal int Count { get { return m_x.Count; } }

		internal xSpec _xSpec(int i)
		{
			xSpec s = new xSpec();
			s.X = m_x[i];
			return s;
		}
	}

	internal abstract class c1DataDraw
	{
		protected ChartPlot m_plotarea;
		protected ChartGroup m_group;
		protected bool _outline;
		protected Color _outlineColor = Color.Black;

		protected c1DataDraw(ChartPlot plotarea, ChartGroup group)
		{
			m_plotarea = plotarea;
			m_group = group;
		}

		protected C1Chart _chart { get { return m_plotarea._chart; } }
		protected ChartArea _chartarea { get { return m_plotarea._chartarea; } }
		protected bool _inverted { get { return _chartarea.Inverted; } }

		public virtual void DrawData(Graphics g, Rectangle r)
		{
		}

		// alarm zones are not kept (the collection holds none)
		public virtual void DrawAlarmZones(Graphics g, Rectangle r)
		{
		}

		protected MatrixD getNewMatrixD(double sx, double sy, double tx, double ty)
		{
			return new MatrixD(_inverted, sx, sy, tx, ty);
		}

		// log10 of the values on log axes; values that have none become holes
		protected PointD[] LogTransform(PointD[] pts, double hole, bool xlog, bool ylog)
		{
			PointD[] r = LogPrepare(pts, hole, xlog, ylog);
			for (int i = 0; i < r.Length; i++)
			{
				if (xlog && r[i].X != hole)
					r[i].X = Math.Log10(r[i].X);
				if (ylog && r[i].Y != hole)
					r[i].Y = Math.Log10(r[i].Y);
			}
			return r;
		}

		protected PointD[] LogPrepare(PointD[] pts, double hole, bool xlog, bool ylog)
		{
			PointD[] r = (PointD[])pts.Clone();
			for (int i = 0; i < r.Length; i++)
			{
				if (xlog && !(r[i].X > 0))
					r[i].X = hole;
				if (ylog && !(r[i].Y > 0))
					r[i].Y = hole;
			}
			return r;
		}

		protected bool isReverseDrawing(float dx, float dy)
		{
			return dx < 0;
		}

		// 3D views are off (View3D.Is3D is false), so these are never reached
		protected void calculatePixelLimits(double minx, double miny, double maxx, double maxy, MatrixD m)
		{
		}

		protected void drawLines3D(Graphics g, SolidBrush brush, Pen pen, PointF[] path, float ox, float oy, float dx, float dy, bool reverse, int series, int[] indices, IndexedPolyList polys, bool filled)
		{
		}
	}

	// bars, side by side per series or stacked
	internal class BarPlot : c1DataDraw
	{
		public BarPlot(ChartPlot plotarea, ChartGroup group) : base(plotarea, group)
		{
		}

		public override void DrawData(Graphics g, Rectangle r)
		{
			ChartData dat = m_group.ChartData;
			ChartAxis ax = _chartarea.AxisX;
			ChartAxis ay = m_group.DrawingOrder == 0 ? _chartarea.AxisY : _chartarea.AxisY2;
			barPointList xs = new barPointList(dat);
			if (xs.Count == 0)
				return;
			double gap = ax.Max - ax.Min;
			for (int i = 1; i < xs.Count; i++)
				gap = Math.Min(gap, xs._xSpec(i).X - xs._xSpec(i - 1).X);
			List<ChartDataSeries> shown = new List<ChartDataSeries>();
			foreach (ChartDataSeries s in dat.SeriesList)
			{
				if (s.Display != SeriesDisplayEnum.Exclude)
					shown.Add(s);
			}
			double width = gap * m_group.Bar.ClusterWidth / 100.0;
			if (!m_group.Stacked)
				width /= Math.Max(1, shown.Count);
			MatrixD m = getNewMatrixD(ax.Scaling, ay.Scaling, ax.Translation, ay.Translation);
			Rectangle clip = m_plotarea._rect;
			clip.Inflate(1, 1);
			Region save = g.Clip;
			g.Clip = new Region(clip);
			Dictionary<double, double> sums = new Dictionary<double, double>();
			Pen outline = new Pen(m_plotarea.Style.ForeColor);
			for (int si = 0; si < shown.Count; si++)
			{
				ChartDataSeries s = shown[si];
				SolidBrush b = new SolidBrush(s.LineStyle.Color);
				for (int i = 0; i < s.Length; i++)
				{
					double x = s.m_cpdata.m_xData[i], y = s.m_cpdata.m_yData[i];
					if (s.IsHole(x) || s.IsHole(y))
						continue;
					double y0 = 0, left = x - width / 2;
					if (m_group.Stacked)
					{
						sums.TryGetValue(x, out y0);
						sums[x] = y0 + y;
						y += y0;
					}
					else
						left = x - width * shown.Count / 2 + si * width;
					Rectangle br = m.TransformRectangleD(new RectangleD(left, y0, width, y - y0)).ToRectangle();
					if (br.Width > 0 && br.Height > 0)
					{
						g.FillRectangle(b, br);
						g.DrawRectangle(outline, br);
					}
				}
				b.Dispose();
			}
			outline.Dispose();
			g.Clip = save;
		}
	}

	internal class AreaPlot : c1DataDraw
	{
		public AreaPlot(ChartPlot plotarea, ChartGroup group) : base(plotarea, group) { }
	}

	internal class PiePlot : c1DataDraw
	{
		public PiePlot(ChartPlot plotarea, ChartGroup group) : base(plotarea, group) { }
	}

	internal class PolarPlot : c1DataDraw
	{
		public PolarPlot(ChartPlot plotarea, ChartGroup group) : base(plotarea, group) { }
	}

	internal class RadarPlot : c1DataDraw
	{
		public RadarPlot(ChartPlot plotarea, ChartGroup group) : base(plotarea, group) { }
	}
}
