/*
 * Supplies a chart's legend with its series and draws each entry's swatch to match the series'
 * chart type. GetSeriesInfo builds a c1SeriesList from the chart groups whenever the base class
 * holds no cached list. The base drawing code stores each entry's screen rectangle through
 * SetSeriesRect and then keeps that list. SeriesFromCoord and RectFromSeries search those stored
 * rectangles, so they give results only after a draw. DrawLegendImage is called once per entry
 * with the entry's label plus a NUL and the series hash code, and it uses that key to find the
 * series again.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	#region -- ChartLegend

	internal class ChartLegend : baseChartLegend
	{
		#region -- ctor

		public ChartLegend(baseChartStyle c1Style, C1.Win.C1Chart.C1Chart ctrl) : base(c1Style, ctrl)
		{
		}

		/// <summary>
		/// The base class clears its cached list at the start of each measure and draw pass, so the
		/// list is rebuilt here from the current groups each time.
		/// </summary>
		protected override IChartSeriesInfo GetSeriesInfo()
		{
			IChartSeriesInfo si = base.GetSeriesInfo();

			if (si == null)
				si = new c1SeriesList(((C1Chart)m_owner).ChartGroups.ChartGroupsCollection);

			return si;
		}

		#endregion

		#region -- ChartLegend Members

		private c1SeriesList getSeriesList()
		{
			return (c1SeriesList)GetSeriesInfo();
		}

		/// <summary>
		/// Keys have the form "label\0hash", as built by GetLabelsUnique. A key with no NUL matches
		/// the first series with that label. A key with a hash part matches only the series whose
		/// hash string is equal, so two series with the same label stay distinct. If nothing
		/// matches, the result is null.
		/// </summary>
		private ChartDataSeries getSeries(string sname)
		{
			c1SeriesList si = getSeriesList();
			string []nArr = sname.Split('\0');

			foreach (c1SeriesList.serInfo sinfo in si)
			{
				if (sinfo.series.Label == nArr[0])
				{
					// The entry is skipped only when a hash part is present and differs from this
					// series' hash.
					if (nArr.Length != 1 && (nArr.Length <= 1 || (nArr[1] != sinfo.series.GetHashCode().ToString())))
						continue;

					return sinfo.series;
				}
			}
			return null;
		}

		internal class c1SeriesList : ArrayList, IChartSeriesInfo
		{
			/// <summary>
			/// The indices record the series' real group and series positions, not its position in
			/// this list, because excluded series are left out of the list.
			/// </summary>
			internal class serInfo
			{
				internal int groupIndex, seriesIndex;
				internal ChartDataSeries series;
				/// <summary>
				/// Stays Empty until the legend is drawn. Empty contains no point, so hit tests
				/// find nothing before then.
				/// </summary>
				internal Rectangle rect = Rectangle.Empty;

				internal serInfo(int g, int s, ChartDataSeries ser)
				{
					this.groupIndex = g;
					this.seriesIndex = s;
					this.series = ser;
				}
			}

			/// <summary>
			/// Only series that are not Excluded and have LegendEntry set are kept. For example, if
			/// series 1 of group 0's three series is excluded, the list holds (0,0) then (0,2), and
			/// list position 1 has seriesIndex 2.
			/// </summary>
			public c1SeriesList(ChartGroupsCollection cgc)
			{
				int gSize = cgc.Count;
				for (int i = 0; i < gSize; i++)
				{
					ChartDataSeriesCollection  ds = cgc[i].ChartData.SeriesList;
					int dsSize = ds.Count;
					for (int j = 0; j < dsSize; j++)
					{
						ChartDataSeries s = ds[j];
						if (s.Display != SeriesDisplayEnum.Exclude && s.LegendEntry)
						{
							serInfo si = new serInfo(i, j, s);
							Add(si);
						}
					}
				}
			}

			public string[] GetLabels()
			{
				int c = this.Count;
				string[] arr = (string[])System.Array.CreateInstance(typeof(string), c);
				for (int i = 0; i < c; i++)
				{
					ChartDataSeries s = ((serInfo)this[i]).series;
					arr[i] = s.Label;
				}
				return arr;
			}

			/// <summary>
			/// The NUL separator lets the drawing code cut off the visible label while still
			/// passing the full key to getSeries.
			/// </summary>
			public string[] GetLabelsUnique()
			{
				int c = this.Count;
				string[] arr = (string[])System.Array.CreateInstance(typeof(string), c);

				for (int i = 0; i < c; i++)
				{
					ChartDataSeries s = ((serInfo)this[i]).series;
					arr[i] = s.Label + '\0' + s.GetHashCode().ToString();
				}
				return arr;
			}

			/// <summary>
			/// The series argument is a list position, the counter of the draw loop, not
			/// ChartDataSeries' own index.
			/// </summary>
			public void SetSeriesRect(int series, Rectangle rect)
			{
				serInfo si = (serInfo)this[series] ;
				if (si != null)
					si.rect = rect;
			}

			public override int Count
			{
				get	{	return base.Count;	}
			}
		}

		#endregion

		#region -- hit test support

		/// <summary>
		/// Both outputs are reset to -1 first. If entries overlap, the first entry in list order
		/// whose rectangle holds the point wins.
		/// </summary>
		public bool SeriesFromCoord(int XCoord, int YCoord, ref int GroupIndex, ref int SeriesIndex)
		{
			bool bYes = false;
			GroupIndex = -1;
			SeriesIndex = -1; 
			c1SeriesList si = getSeriesList();

			foreach (c1SeriesList.serInfo sinfo in si)
			{
				if (sinfo.rect.Contains(XCoord, YCoord))
				{
					GroupIndex = sinfo.groupIndex;
					SeriesIndex = sinfo.seriesIndex;
					bYes = true;
					break;
				}
			}
			return bYes;
		}

		/// <summary>
		/// Returns Rectangle.Empty when the series has no legend entry or the legend has not been
		/// drawn yet.
		/// </summary>
		public Rectangle RectFromSeries(int GroupIndex, int SeriesIndex)
		{
			Rectangle r = Rectangle.Empty;
			c1SeriesList si = getSeriesList();

			foreach (c1SeriesList.serInfo sinfo in si)
			{
				if (GroupIndex == sinfo.groupIndex && SeriesIndex == sinfo.seriesIndex)
				{
					r = sinfo.rect;
					break;
				}
			}
			return r;
		}

		#endregion

		#region -- legend image

		public override void DrawLegendImage(Graphics g, Rectangle r, string s, int si)
		{
			ChartDataSeries ser = getSeries(s);
			Chart2DTypeEnum ctype = ser._group.ChartType;
			// This first switch only remaps types. A 3D XY plot in a 3D plot area, and a filled
			// radar, both get the filled-box swatch used for Area.
			switch(ctype)
			{
				case Chart2DTypeEnum.XYPlot:
					if (ser._group.Is3DPlot && ser._group._chart._chartarea._plotarea.Is3DPlot)
						ctype = Chart2DTypeEnum.Area;
					break;
				case Chart2DTypeEnum.Radar:
					if (ser._group.Radar.Filled)
						ctype = Chart2DTypeEnum.Area;
					break;
			}
			switch(ctype)
			{
				case Chart2DTypeEnum.XYPlot:
				case Chart2DTypeEnum.Polar:
				case Chart2DTypeEnum.Radar:
				case Chart2DTypeEnum.Bubble:
				{
					int border = 3;
					CFPen p;

					p = ser.LineStyle._createCFPen(ser._group._chart.m_osBmp);
					if (p != null)
					{
						// The pen width is capped at 9 so a thick series line still fits in the
						// swatch.
						if (p.Width > 9.0f)
							p.Width = 9.0f;
						Point pt1 = new Point(r.X + border, r.Y + r.Height / 2);
						Point pt2 = new Point(r.X + r.Width - border, r.Y + r.Height / 2);
						CFGraphics.DrawLine(g, p, pt1, pt2);
					}

					// The symbol is 60% of the legend font size, rounded. A 10pt font gives a
					// 6-pixel symbol.
					int size = asInt(this.Style.Font.Size * 0.6);
					baseSymbolDraw sym = new baseSymbolDraw(
						(SymbolShapeEnum)ser.SymbolStyle.Shape, ser.SymbolStyle.Color, size);
					sym.Draw(g, new PointF(r.X + r.Width / 2, r.Y + r.Height / 2));
					sym.Dispose();


					if (p != null)
						p.Dispose();
					
				}	
					break;

				case Chart2DTypeEnum.Pie:
				case Chart2DTypeEnum.Bar:
				case Chart2DTypeEnum.Area:
				case Chart2DTypeEnum.HiLo:
				case Chart2DTypeEnum.HiLoOpenClose:
				{
					// Shrinks the box by a fifth of its size on each side. A 20×15 cell becomes a
					// 12×9 box offset by (4,3).
					r.Inflate(-r.Width / 5, -r.Height / 5);
					Brush b = new System.Drawing.SolidBrush(ser.LineStyle.Color);
					Pen outline = new Pen(this.m_ChartStyle.ForeColor);

					g.FillRectangle(b, r);
					g.DrawRectangle(outline, r);
					outline.Dispose();
					b.Dispose();
				}
					break;

				case Chart2DTypeEnum.Candle:
				{
					int border = 3;
					CFPen p = new CFPen(ser.LineStyle.Color, border);
					Point pt1 = new Point(r.X + border, r.Y + r.Height / 2);
					Point pt2 = new Point(r.X + r.Width - border, r.Y + r.Height / 2);
					CFGraphics.DrawLine(g, p, pt1, pt2);

					Color fillcolor, outlinecolor;
					if (ser._group.HiLoData.FillTransparent)
						fillcolor = ser._group._chart.ChartArea.PlotArea._plotarea.Style.BackColor;
					else
						fillcolor = ser.SymbolStyle.Color;
					outlinecolor = p.Color;
					// Unless FillFalling is set, fill and outline colours swap, so the two halves
					// drawn below show the opposite pairing.
					if (!ser._group.HiLoData.FillFalling)
					{
						Color tmp = fillcolor;
						fillcolor = outlinecolor;
						outlinecolor = tmp;
					}

					// The candle body is inset by a quarter per side. Its right half is then
					// refilled in the outline colour, giving a two-tone box.
					r.Inflate(-r.Width / 4, -r.Height / 4);
					SolidBrush b = new System.Drawing.SolidBrush(fillcolor);
					g.FillRectangle(b, r);
					CFGraphics.DrawRectangle(g, p, r.X, r.Y, r.Width, r.Height);
					r.X += r.Width / 2;
					r.Width /= 2;
					b.Color = outlinecolor;
					g.FillRectangle(b, r);
					CFGraphics.DrawRectangle(g, p, r.X, r.Y, r.Width, r.Height);
					b.Dispose();
					p.Dispose();
				}
					break;
			}
		}
		 
		/// <summary>
		/// Rounds half away from zero: 2.5 gives 3 and -2.5 gives -3.
		/// </summary>
		private int asInt(double d)
		{
			return d < 0 ? (int)(d - 0.5) : (int)(d + 0.5);
		}
		
		#endregion
	}
	#endregion
}
