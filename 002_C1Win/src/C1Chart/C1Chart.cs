/* C1Chart.cs
 * The chart control: owns the header, the chart area (X, Y and Y2 axes around the plot
 * area), the two chart groups and the legend, lays them out and paints them through a back
 * buffer; with the public faces of the area, its axes and its plot area.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using C1.Util.Styles;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	public class LicensingInformation
	{
		public string LicenseToken { get; set; }
	}

	public class Title : baseChartRect
	{
		internal Title(baseChartStyle style, iChartRect owner) : base(style, owner)
		{
			m_compass = C1.Win.C1ChartBase.CompassEnum.North;
			m_visible = true;
			style.HorizontalAlignment = AlignHorzEnum.Center;
			style.Opaque = false;
		}
	}

	public class Axis
	{
		internal ChartAxis m_axis;

		internal Axis(ChartAxis axis)
		{
			m_axis = axis;
		}

		public double Min { get { return m_axis.Min; } set { m_axis.Min = value; } }
		public double Max { get { return m_axis.Max; } set { m_axis.Max = value; } }
		public string Text { get { return m_axis.Text; } set { m_axis.Text = value; } }
		public AnnotationMethodEnum AnnoMethod { get { return m_axis.AnnoMethod; } set { m_axis.AnnoMethod = value; } }
		public ValueLabelsCollection ValueLabels { get { return m_axis.ValueLabels; } }
		public ChartGridStyle GridMajor { get { return m_axis.GridMajor; } }
		public bool AutoMin { get { return m_axis.AutoMin; } set { m_axis.AutoMin = value; } }
		public bool AutoMax { get { return m_axis.AutoMax; } set { m_axis.AutoMax = value; } }
	}

	public class PlotArea
	{
		internal ChartPlot _plotarea;

		internal PlotArea(ChartPlot plot)
		{
			_plotarea = plot;
		}

		public Color BackColor { get { return _plotarea.Style.BackColor; } set { _plotarea.Style.BackColor = value; } }
	}

	public class Area
	{
		private ChartArea m_area;
		private Axis m_x, m_y, m_y2;
		private PlotArea m_plot;

		internal Area(ChartArea area)
		{
			m_area = area;
			m_x = new Axis(area.AxisX);
			m_y = new Axis(area.AxisY);
			m_y2 = new Axis(area.AxisY2);
			m_plot = new PlotArea(area.PlotArea);
		}

		public Axis AxisX { get { return m_x; } }
		public Axis AxisY { get { return m_y; } }
		public Axis[] Axes { get { return new Axis[] { m_x, m_y, m_y2 }; } }
		public PlotArea PlotArea { get { return m_plot; } }
		public baseChartStyle Style { get { return m_area.Style; } }
	}

	internal class ChartArea : baseChartArea
	{
		internal C1Chart _chart;
		internal ChartAxis AxisX, AxisY, AxisY2;
		internal ChartPlot _plotarea;
		internal axisCache m_axisCache;
		internal Rectangle m_extraMargins;
		internal bool Inverted;

		internal ChartArea(C1Chart chart, baseChartStyle style) : base(style, chart)
		{
			_chart = chart;
			AxisX = new ChartAxis(chart.newStyle("AxisX", style), this, AxisIdEnum.X);
			AxisY = new ChartAxis(chart.newStyle("AxisY", style), this, AxisIdEnum.Y);
			AxisY2 = new ChartAxis(chart.newStyle("AxisY2", style), this, AxisIdEnum.Y2);
			baseChartStyle ps = chart.newStyle("PlotArea", style);
			ps.Border.BorderStyle = BorderStyleEnum.Solid;
			_plotarea = new ChartPlot(ps, this, chart);
		}

		internal ChartPlot PlotArea { get { return _plotarea; } }

		internal Rectangle adjustedRect(Rectangle r)
		{
			return r;
		}

		// places the axes around the plot area: each axis takes the room of its title, ticks
		// and labels, labels that stand out past the ends of an axis move the plot inwards,
		// then the axes are set along the plot's sides and scaled to them
		internal void layout(Graphics g)
		{
			Rectangle r = _innerRect;
			ApplyMargins(ref r, 4);
			int fh = (int)Math.Ceiling(Style.Font.GetHeight(g));
			r.Y += fh;
			r.Height -= fh;
			m_extraMargins = Rectangle.Empty;
			ChartAxis[] axes = { AxisX, AxisY, AxisY2 };
			foreach (ChartAxis a in axes)
				a.AutoPosition(g, r);
			Rectangle p = r;
			if (AxisX._isShowing)
			{
				p.Height = AxisX._top - r.Top;
				p.X = Math.Max(p.X, r.Left + (r.Left - m_extraMargins.X));
				p.Width = Math.Min(r.Right - (m_extraMargins.Width - r.Right), r.Right) - p.X;
			}
			if (AxisY._isShowing && AxisY._right > p.X)
			{
				p.Width -= AxisY._right - p.X;
				p.X = AxisY._right;
			}
			if (AxisY2._isShowing)
				p.Width = Math.Min(p.Right, AxisY2._left) - p.X;
			if (AxisY._isShowing || AxisY2._isShowing)
			{
				int over = Math.Max(0, m_extraMargins.Height - r.Bottom);
				p.Height -= Math.Max(0, over - (r.Bottom - p.Bottom));
			}
			p.Width = Math.Max(p.Width, 1);
			p.Height = Math.Max(p.Height, 1);
			_plotarea.AutoPosition(g, p);
			if (AxisX._isShowing)
			{
				AxisX.m_location = new Point(p.X, p.Bottom);
				AxisX.m_size.Width = p.Width;
				AxisX.calculateParameters(g);
			}
			if (AxisY._isShowing)
			{
				AxisY.m_location = new Point(p.X - AxisY.m_size.Width, p.Y);
				AxisY.m_size.Height = p.Height;
				AxisY.calculateParameters(g);
			}
			if (AxisY2._isShowing)
			{
				AxisY2.m_location = new Point(p.Right, p.Y);
				AxisY2.m_size.Height = p.Height;
				AxisY2.calculateParameters(g);
			}
		}

		public override void Draw(Graphics g, Rectangle r)
		{
			base.Draw(g, r);
			_plotarea.BaseDraw(g, r);
			AxisX.Draw(g, r);
			AxisY.Draw(g, r);
			AxisY2.Draw(g, r);
			_plotarea.Draw(g, r);
		}
	}

	public class C1Chart : Control, iChartRect
	{
		internal Bitmap m_osBmp;
		internal Graphics m_osGraph;
		private StyleContext m_context = new StyleContext();
		private baseChartStyle m_style;
		internal ChartArea _chartarea;
		private Area m_area;
		private ChartGroups m_groups;
		private Title m_header;
		private ChartLegend m_legend;
		private LicensingInformation m_licensing = new LicensingInformation();
		private string m_propBag = "";
		private bool m_laidOut;

		public C1Chart()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque | ControlStyles.ResizeRedraw, true);
			m_style = new baseChartStyle(m_context.AddStyle("Control", null));
			m_style.Font = Font;
			m_style.BackColor = BackColor;
			m_style.ForeColor = ForeColor;
			m_style.StyleChanged += delegate { Invalidate(); };
			m_osBmp = new Bitmap(1, 1);
			m_osGraph = Graphics.FromImage(m_osBmp);
			m_groups = new ChartGroups(this);
			m_header = new Title(newStyle("Header", m_style), this);
			_chartarea = new ChartArea(this, newStyle("Area", m_style));
			m_area = new Area(_chartarea);
			m_legend = new ChartLegend(newStyle("Legend", m_style), this);
		}

		internal baseChartStyle newStyle(string name, baseChartStyle parent)
		{
			return new baseChartStyle(m_context.AddStyle(name, parent.utilStyle()));
		}

		public Area ChartArea { get { return m_area; } }
		public ChartGroups ChartGroups { get { return m_groups; } }
		public Title Header { get { return m_header; } }
		public baseChartStyle Style { get { return m_style; } }
		public LicensingInformation LicensingInformation { get { return m_licensing; } }

		// the chart's stored setup as the designer keeps it; the chart's data and looks are
		// set through the properties above
		public string PropBag { get { return m_propBag; } set { m_propBag = value; } }

		public new void Invalidate()
		{
			m_laidOut = false;
			base.Invalidate();
		}

		public new void Invalidate(Rectangle r)
		{
			m_laidOut = false;
			base.Invalidate(r);
		}

		protected override void OnFontChanged(EventArgs e)
		{
			m_style.Font = Font;
			base.OnFontChanged(e);
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			m_style.BackColor = BackColor;
			base.OnBackColorChanged(e);
		}

		protected override void OnForeColorChanged(EventArgs e)
		{
			m_style.ForeColor = ForeColor;
			base.OnForeColorChanged(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			m_laidOut = false;
			base.OnSizeChanged(e);
		}

		private void ensureBuffer()
		{
			int w = Math.Max(1, Width), h = Math.Max(1, Height);
			if (m_osBmp.Width == w && m_osBmp.Height == h)
				return;
			m_osGraph.Dispose();
			m_osBmp.Dispose();
			m_osBmp = new Bitmap(w, h);
			m_osGraph = Graphics.FromImage(m_osBmp);
			m_laidOut = false;
		}

		// places header, legend, area, axes and plot area for the current size and data
		internal void layout()
		{
			ensureBuffer();
			if (m_laidOut)
				return;
			Graphics g = m_osGraph;
			Rectangle r = m_style.GetInnermostRect(new Rectangle(0, 0, m_osBmp.Width, m_osBmp.Height));
			if (!string.IsNullOrEmpty(m_header.Text))
			{
				m_header.AutoPosition(g, r);
				m_header.AdjustContainingRect(ref r);
			}
			if (m_legend.Visible)
			{
				m_legend.AutoPosition(g, r);
				m_legend.AdjustContainingRect(ref r);
			}
			_chartarea.AutoPosition(g, r);
			_chartarea.layout(g);
			m_laidOut = true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			layout();
			Graphics g = m_osGraph;
			Rectangle r = new Rectangle(0, 0, m_osBmp.Width, m_osBmp.Height);
			m_style.Draw(g, r, "", null);
			if (!string.IsNullOrEmpty(m_header.Text))
				m_header.Draw(g, r);
			m_legend.Draw(g, r);
			_chartarea.Draw(g, r);
			// what the owner draws over the chart (Paint handlers) goes into the buffer too
			base.OnPaint(new PaintEventArgs(g, r));
			e.Graphics.DrawImage(m_osBmp, 0, 0);
		}
	}
}
