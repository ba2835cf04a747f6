/*
 * Lays out and paints a chart's plot area and hands data drawing to one drawer object per chart
 * group. AutoPosition stores the rectangle it is given, and BaseDraw later paints from that stored
 * location and size. BaseDraw fills an ellipse when the X axis is circular; otherwise it draws a
 * border or background, with 3D walls when the plot is 3D. It then draws alarm zones through the
 * first group's drawer. Draw walks the chart groups from last to first, builds a drawer for each
 * by chart type, draws only groups compatible with group 0, and counts 3D groups in Pos3D.
 * ChartGroups[0] is indexed in several places, so at least one group must exist.
 */
using System;
using System.Drawing;

namespace C1.Win.C1Chart
{
	internal class ChartPlot : C1.Win.C1ChartBase.baseChartRect	
	{
		protected C1Chart m_chart;
		protected ChartArea m_chartarea;
		internal View3D m_view3d;
		private AlarmZonesCollection m_alarmZones;

		/// <summary>
		/// Holds the number of 3D groups with a higher index than the group being drawn. Draw
		/// resets it to 0 and increments it after each group, and Get3DPos computes the same value
		/// on demand.
		/// </summary>
		internal int Pos3D;

		public ChartPlot(C1.Win.C1ChartBase.baseChartStyle  c1Style, ChartArea chartarea, C1Chart chart) : base (c1Style, chartarea)
		{
			m_visible = true;
			m_chart = chart;
			m_chartarea = chartarea;
			m_regionCode = 9;
			m_view3d = new View3D(this);
		}

		internal ChartArea _chartarea
		{
			get
			{
				return m_chartarea;
			}
		}

		internal C1Chart _chart
		{
			get
			{
				return m_chart;
			}
		}

		/// <summary>
		/// The Graphics argument is not used; r is copied as is into the location and size that
		/// BaseDraw later reads.
		/// </summary>
		public override void AutoPosition(System.Drawing.Graphics g, System.Drawing.Rectangle r)
		{
			int width = r.Width;
			int height = r.Height;
			int x = r.Left;
			int y = r.Top;

			m_location.X = x;
			m_location.Y = y;

			m_size.Width = width;
			m_size.Height = height;
		}

		internal override int getRegionCode(int XCoord, int YCoord)
		{
			int ret = 0;
			if(Visible)
			{
				// For a circular X axis, a hit is tested by squared distance from the axis centre,
				// not by rectangle. Inside the inner circle (_circularRect) it returns
				// m_regionCode, which the constructor sets to 9. Between that circle and the outer
				// circle of m_axisOuterRect it returns 6, and anywhere else 0.
				if(m_chartarea.AxisX._isCircular)
				{
					ChartAxis ax = m_chartarea.AxisX;
					Rectangle bounds = ax.m_axisOuterRect;
					Rectangle crect = ax._circularRect;
					if(bounds.Contains(XCoord, YCoord))
					{
						Point center = ax._circularCenter;
						double rad1 = center.X - XCoord;
						double rad2 = center.Y - YCoord; 
						rad1 = rad1 * rad1 + rad2 * rad2; 
						rad2 = intDiv((crect.Width + 1) * (crect.Width + 1), 4);
						if( rad1 < rad2)
							ret = m_regionCode;
						else if(rad1 < intDiv((bounds.Width + 1) * (bounds.Width + 1), 4))
							ret = 6;
					}
				}
				else
				{
					ret = base.getRegionCode(XCoord, YCoord);
				}
			}
			return ret;
		}

		internal void setVisibility(bool isVisible)
		{
			m_visible = isVisible;
		}

		public AlarmZonesCollection AlarmZones
		{
			get
			{
				if(m_alarmZones == null)
					m_alarmZones = new AlarmZonesCollection(this);

				return m_alarmZones;
			}
		}

		/// <summary>
		/// Builds a new drawer on every call and returns null for a null group, a group with no
		/// series, or an unlisted type. XYPlot and Bubble share one drawer class, and HiLo,
		/// HiLoOpenClose and Candle share another.
		/// </summary>
		c1DataDraw getDataDraw(ChartGroup grp)
		{
			c1DataDraw theDataDraw = null;
			if(grp != null && grp.ChartData.SeriesList.Count > 0)
				switch (grp.ChartType)
				{                          
					case Chart2DTypeEnum.XYPlot:
					case Chart2DTypeEnum.Bubble:
						theDataDraw = new XYPlot(this, grp);
						break;
					case Chart2DTypeEnum.Area:
							theDataDraw = new AreaPlot(this, grp);
						break;
					case Chart2DTypeEnum.Pie:
							theDataDraw = new PiePlot(this, grp);
						break;
					case Chart2DTypeEnum.Bar:
							theDataDraw = new BarPlot(this, grp);
						break;
					case Chart2DTypeEnum.HiLo:
					case Chart2DTypeEnum.HiLoOpenClose:
					case Chart2DTypeEnum.Candle:
						theDataDraw = new HiLoPlot(this, grp);
						break;
					case Chart2DTypeEnum.Polar:
						theDataDraw = new PolarPlot(this, grp);
						break;
					case Chart2DTypeEnum.Radar:
						theDataDraw = new RadarPlot(this, grp);
						break;
					default:
							theDataDraw = null;
						break;
				}
			return theDataDraw;
		}

		private void BaseDrawAlarmZones(Graphics g, Rectangle r)
		{
			// Alarm zones come only from the first group's drawer, so nothing is drawn when that
			// group has no series.
			c1DataDraw datadraw = getDataDraw(_chart.ChartGroups[0]);
			if(datadraw != null)
				datadraw.DrawAlarmZones(g, r);
		}

		/// <summary>
		/// (x, y) is the corner shared by both walls and (dx, dy) is the depth offset. The left
		/// wall runs along height; the bottom wall runs along width and reuses points 0, 3 and 4 of
		/// the first polygon. The caller picks the signs of width and height so both walls extend
		/// over the front rectangle.
		/// </summary>
		private void Draw3DWalls(Graphics g, int x, int y, int dx, int dy, int width, int height)
		{
			// Draw left wall
			Point[] polypts = new Point[5];
			polypts[0].X = x;
			polypts[0].Y = y;
			polypts[4].X = x;
			polypts[4].Y = y;
			polypts[1].X = x;
			polypts[1].Y = y - height;
			polypts[2].X = x - dx;
			polypts[2].Y = y - height - dy;
			polypts[3].X = x - dx;
			polypts[3].Y = y - dy;
			SolidBrush b = new SolidBrush(this.Style.BackColor);
			Pen p = new Pen(this.Style.ForeColor);
			b.Color = m_view3d.ShadeColor(b.Color, PlaneEnum.Vertical);
			g.FillPolygon(b, polypts);
			g.DrawPolygon(p, polypts);
			// Draw bottom wall
			polypts[1].X = x + width;
			polypts[1].Y = y;
			polypts[2].X = x + width - dx;
			polypts[2].Y = y - dy;
			b.Color = m_view3d.ShadeColor(this.Style.BackColor, PlaneEnum.Horizontal);
			g.FillPolygon(b, polypts);
			g.DrawPolygon(p, polypts);
			p.Dispose();
			b.Dispose();
		}

		/// <summary>
		/// Returns the front rectangle shrunk by the depth offset and, as a side effect, draws the
		/// walls at its matching corner. Example: rect (0,0,100,80) with dx = 10 and dy = -5 gives
		/// newRect (10,0,90,75). Its right and top edges match rect, so the second branch draws
		/// walls from (10,75) with width 90 and height 75.
		/// </summary>
		private Rectangle Adjust3DPosition(Graphics g, Rectangle rect)
		{
			if(!Is3DPlot)
				return rect;
			// Create a reference rectangle
			Rectangle newRect = Rectangle.Empty;
			// Define delta x and delta y
			int dx = (int)m_view3d.DeltaX;
			int dy = (int)m_view3d.DeltaY;
			// Define reference rectangle size
			newRect.Size = new Size(rect.Size.Width - Math.Abs(dx), rect.Size.Height - Math.Abs(dy));
			int x, y;
			if(dx > 0)
				x = dx + rect.Location.X;
			else
				x = rect.Location.X;
			if(dy < 0)
				y = rect.Location.Y;
			else
				y = dy + rect.Location.Y;
			// Define reference rectangle location
			newRect.Location = new Point(x, y);
			// Define walls position
			if(rect.Left == newRect.Left && rect.Top == newRect.Top)
			{
				Draw3DWalls(g, newRect.Right, newRect.Bottom, dx, dy, -newRect.Width, newRect.Height);
			}
			else if(rect.Right == newRect.Right && rect.Top == newRect.Top)
			{
				Draw3DWalls(g, newRect.Left, newRect.Bottom, dx, dy, newRect.Width, newRect.Height);
			}
			else if(rect.Right == newRect.Right && rect.Bottom == newRect.Bottom)
			{
				Draw3DWalls(g, newRect.Left, newRect.Top, dx, dy, newRect.Width, -newRect.Height);
			}
			else if(rect.Left == newRect.Left && rect.Bottom == newRect.Bottom)
			{
				Draw3DWalls(g, newRect.Right, newRect.Top, dx, dy, -newRect.Width, -newRect.Height);
			}
			return newRect;
		}

		public virtual void BaseDraw(Graphics g, Rectangle r)
		{
			if(Visible)
			{
				if(m_chartarea.AxisX._isCircular)
				{
					if(this.Style.Opaque)
					{
						SolidBrush b = new SolidBrush(this.Style.BackColor);
                        g.FillEllipse(b, m_chartarea.AxisX._circularRect);
						b.Dispose();
					}
				}
				else if(m_ChartStyle.Border.BorderStyle != C1.Win.C1ChartBase.BorderStyleEnum.None)
				{
					Rectangle rect = new Rectangle(m_location.X, m_location.Y, m_size.Width, m_size.Height);
					// left and top boundaries are not drawn, so the rectangle should be enlarged
					rect.Inflate(1,1);
					// The walls are drawn inside this call, before the border, so the border
					// paints over them.
					rect = Adjust3DPosition(g, rect);
					m_ChartStyle.Border.SetColorSilent(Style.ForeColor);
					m_ChartStyle.Draw(g, rect, m_text, null);
				}
				else
				{
					// Draw 3D walls only
					if(Is3DPlot)
					{
						Rectangle rect = new Rectangle(m_location.X, m_location.Y, m_size.Width, m_size.Height);
						rect = Adjust3DPosition(g, rect);
						m_ChartStyle.Draw(g, rect, m_text, null);
					}
					else
						base.Draw(g, r);
				}
			
				BaseDrawAlarmZones(g, r);
			}

		}

		/// <summary>
		/// Groups are visited from last to first, so group 0 is drawn last and ends up on top.
		/// Group 0 is always drawn; any later group is drawn only when its type is compatible with
		/// group 0's. The group at index 1 is also skipped when it is Radar, or when it is Polar
		/// over a non-Polar first group. Skipped 3D groups still count in Pos3D.
		/// </summary>
		public override void Draw(Graphics g, Rectangle r)
		{
			if(Visible)
			{
				ChartGroups cgrps = this._chart.ChartGroups;
				Pos3D = 0;
				Chart2DTypeEnum ctype = cgrps[0].ChartType;
				for(int dg = cgrps.Count - 1; dg >= 0;dg--)
				{
					c1DataDraw datadraw = getDataDraw(cgrps[dg]);
					bool draw = dg == 0 ? true : IsCompatibleChartType(ctype, cgrps[dg].ChartType);
					if(dg == 1)
					{
						if(cgrps[dg].ChartType == Chart2DTypeEnum.Radar)
							draw = false;
						else if(cgrps[dg].ChartType == Chart2DTypeEnum.Polar && ctype != Chart2DTypeEnum.Polar)
							draw = false;
					}
					if(datadraw != null)
					{
						if(draw)
							datadraw.DrawData(g, r);
					}
					if(cgrps[dg].Is3DPlot)
						Pos3D++;
				}
				g.ResetClip();
			}
		}

		internal bool IsCartesian(Chart2DTypeEnum type)
		{
			return type == Chart2DTypeEnum.XYPlot || 
				type == Chart2DTypeEnum.Bar || 
				type == Chart2DTypeEnum.Bubble || 
				type == Chart2DTypeEnum.Candle || 
				type == Chart2DTypeEnum.HiLo || 
				type == Chart2DTypeEnum.HiLoOpenClose || 
				type == Chart2DTypeEnum.Area;
		}

		internal bool IsPolarRadar(Chart2DTypeEnum type)
		{
			return type == Chart2DTypeEnum.Polar || 
				type == Chart2DTypeEnum.Radar;
		}

		/// <summary>
		/// Example: Bar with Area gives true, Bar with Polar gives false, Polar with Radar gives
		/// true, and Pie with any type gives true.
		/// </summary>
		internal bool IsCompatibleChartType(Chart2DTypeEnum type1, Chart2DTypeEnum type2)
		{
			// Cartesian
			if(IsCartesian(type1) && IsCartesian(type2))
				return true;

			// Pie is compatible with anything
			if(type1 == Chart2DTypeEnum.Pie || type2 == Chart2DTypeEnum.Pie)
				return true;

			// only Polar and Radar compatibility
			if(IsPolarRadar(type1) && IsPolarRadar(type2))
				return true;

			// not compatible
			return false;
		}

		/// <summary>
		/// Reads ChartGroups[1], so at least two groups must exist; a Polar or Radar first group
		/// always gives false.
		/// </summary>
		internal bool IsY2Valid()
		{
			ChartGroups cgrps = this._chart.ChartGroups;
			if(cgrps[0].ChartType == Chart2DTypeEnum.Polar || cgrps[0].ChartType == Chart2DTypeEnum.Radar)
				return false;
			else
				return IsCompatibleChartType(cgrps[0].ChartType, cgrps[1].ChartType);
		}

		internal bool Is3DPlot
		{
			get
			{
				return m_view3d.Is3D && m_chart.ChartGroups.Is3DPlot;
			}
		}

		/// <summary>
		/// Counts the 3D groups with a higher index than grp, which matches Pos3D while grp is
		/// being drawn. Example: with two 3D groups, group 0 gives 1 and group 1 gives 0. A group
		/// not in the list also gives 0.
		/// </summary>
		internal int Get3DPos(ChartGroup grp)
		{
			ChartGroups cgrps = this._chart.ChartGroups;
			int pos = 0;
			for(int dg = cgrps.Count - 1; dg >= 0; dg--)
			{
				if(cgrps[dg].Equals(grp))
					return pos;
				if(cgrps[dg].Is3DPlot)
					pos++;
			}
			return 0;
		}

	}
}
