/*
 * Draws a chart group's data as XY lines, symbols and bubbles (XYPlot) or as high-low,
 * high-low-open-close and candle marks (HiLoPlot). Each DrawData clears the group's plot cache and
 * clips drawing to the plot rectangle grown by 2 pixels. It builds a matrix from the axes' scaling
 * and translation and walks the series, skipping empty, excluded or out-of-range ones. It attaches
 * a fresh cache holding that scaling to the group and restores the caller's clip at the end.
 * XYPlot can stack series, log-transform points, size bubbles from extended data and draw 3D
 * ribbons once every series' point lists exist, while HiLoPlot maps data values to pixels through
 * GPath.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// XYPlot.
	/// </summary>
	internal class XYPlot : c1DataDraw
	{
		/// <summary>
		/// Range of bubble-size values found by prepBubbleData across all series; bubbleTransform
		/// normalizes each bubble value against it.
		/// </summary>
		double m_bubMax;
		double m_bubMin;
		double m_bubDiff;

		public XYPlot(ChartPlot plotarea, ChartGroup group)
		: base(plotarea, group)
		{ }

		internal Chart2DTypeEnum _chType
		{ get { return m_group.ChartType; } }
		internal bool _isXYPlot
		{ get { return _chType == Chart2DTypeEnum.XYPlot; } }
		internal bool _isBubble
		{ get { return _chType == Chart2DTypeEnum.Bubble; } }
		internal double _bubMaxSize
		{ get { return m_group.Bubble.MaximumSize; } }
		internal double _bubMinSize
		{ get { return m_group.Bubble.MinimumSize; } }
		/// <summary>
		/// Multiplies the 0..1 normalized bubble value in bubbleTransform before the minimum size
		/// is added.
		/// </summary>
		internal double _bubSizeDiff
		{ get { return m_group.Bubble._bubSizeDiff; } }

		//
		// Private methods
		//
		private int bubbleTransform(double yval)
		{
			// Maps a bubble value to a pixel diameter. Example: with a data range of 10..30, the
			// value 20 becomes 0.5. With a size difference of 15 and a minimum size of 5, that
			// gives 12.5. On a 400x300 plot this is multiplied by 3 to give 37.5, which Math.Round
			// makes 38.
			yval -= m_bubMin;		// translate to [0..max-min] range
			// When every bubble value is equal the range is about zero, so every bubble gets the
			// midpoint 0.5 and no division by zero happens.
			if (m_bubDiff < 1e-323)
				yval = 0.5;
			else
				yval /= m_bubDiff;				// scale to [0..1]
			yval *= _bubSizeDiff;		// scale to [0..max-min]
			yval += _bubMinSize;	// translate from [0..max-min] range to [min size..max size]
			Size size = m_plotarea.Size;	// size of plot area
			// Sizes are percentages of the shorter side of the plot area.
			double Minnn = size.Width < size.Height ? size.Width : size.Height;
			yval *= Minnn / 100.0;
			return (int)Math.Round(yval);
		}
		private bool prepBubbleData(ChartData dat)
		{
			// Returns true only for bubble charts that have at least one non-hole point. Row 2 of
			// each series' extended data holds the size value, so that data must have at least
			// three rows. A point is skipped if any of its rows holds the hole value.
			bool retval = false;
			// Reset before the chart-type test so that non-bubble charts leave a zero range.
			m_bubMax = 0;
			m_bubMin = 0;
			if (!_isBubble)
				return retval;
			double minZ = double.MaxValue;
			double maxZ = double.MinValue;
			foreach (ChartDataSeries ser in dat.SeriesList)
			{
				double[,] extdata = ser.getExtendedData();
				int npts = extdata.GetLength(0);
				int total_pts = extdata.GetLength(1);
				for (int i = 0; i < total_pts; ++i)
				{
					bool is_hole = false;
					for (int extidx = 0; extidx < npts; ++extidx)
					{
						if (dat.IsHole(extdata[extidx, i]))
						{ 
							is_hole = true;
							break;
						}
					}
					if (!is_hole)
					{
						if (extdata[2, i] > maxZ)
							maxZ = extdata[2, i];
						if (extdata[2, i] < minZ)
							minZ = extdata[2, i];
					}
				}
			}
			// Both sentinels move only when at least one point was accepted.
			if (minZ < double.MaxValue && maxZ > double.MinValue)
			{
				m_bubMax = maxZ;
				m_bubMin = minZ;
				m_bubDiff = m_bubMax - m_bubMin;
				retval = true;
			}
			return retval;
		}

		/// <summary>
		/// DrawData.
		/// </summary>
		public override void DrawData(Graphics g, Rectangle r)
		{
			// Cleared first so that the early return for a hidden plot leaves no stale cache
			// behind.
			m_group._plotCache = null;	// eventually they'll recreate these
			if (m_plotarea.Visible == false)
				return;
			bool is_3d = m_plotarea.m_view3d.Is3D;
			// 3D ribbons are used only when the view is 3D, the chart is not a bubble chart and
			// the group enables Use3D.
			bool draw_3d = is_3d && !_isBubble ? m_group.Use3D : false;
			Rectangle cliprect = _chartarea.adjustedRect(m_plotarea._rect);
			cliprect.Inflate(2, 2);	// clip rect always 2 pix larger than plot rect to ensure borders are drawn wholly in
			// The caller's clip is saved here and restored at the end of the method.
			Region save_clip = g.Clip;
			g.ResetClip();
			g.Clip = new Region(cliprect);

			ChartData dat = m_group.ChartData;
			ChartAxis ax = _chartarea.AxisX;
			ChartAxis ay = m_group.DrawingOrder == 0 ? _chartarea.AxisY : _chartarea.AxisY2;
			bool xIs_Log = ax.IsLogarithmic;
			bool yIs_Log = ay.IsLogarithmic;
			double min_x;
			double max_x;
			double min_y;
			double max_y;
			// On log axes the limits are kept as log10 values so that the symbol range test
			// compares them with log-transformed points.
			if (xIs_Log)
			{
				min_x = Math.Log10(ax.Min);
				max_x = Math.Log10(ax.Max);
			}
			else
			{
				min_x = ax.Min;
				max_x = ax.Max;
			}
			if (yIs_Log)
			{
				min_y = Math.Log10(ay.Min);
				max_y = Math.Log10(ay.Max);
			}
			else
			{
				min_y = ay.Min;
				max_y = ay.Max;
			}
			// The cache is attached before the series loop, which then fills it with stacked
			// points, bubble sizes and 3D polygons.
			xyCache dpCache = new xyCache(m_plotarea, m_group);
			m_group._plotCache = dpCache;

			int num_series = dat.SeriesList.Count;
			if (num_series > 0)
			{
				//
				// The following calcs are because for XYPlots, Min and Max
				// are in data units, but we need pixel (at time of draw) units:
				//
				double scaleX = ax.Scaling;
				double scaleY = ay.Scaling;
				double transX = ax.Translation;
				double transY = ay.Translation;
				dpCache.setScaling(_inverted, scaleX, scaleY, transX, transY);
				// Maps data units to pixels for every series; it is disposed after drawing.
				MatrixD pointMatrix = getNewMatrixD(scaleX, scaleY, transX, transY);
				int[][] bubbleSizes = null; // for bubbled charts
				// Holds one entry per series, indexed like SeriesList; the entries are filled
				// below as each bubble series is drawn.
				if (prepBubbleData(dat))
				{
					bubbleSizes = new int[dat.SeriesList.Count][];
					bubbleSizes.Initialize();
					dpCache.setBubbleSizes(bubbleSizes);
				}
				DataStacker dstacker = null;
				// Bubble charts are never stacked.
				if (m_group.Stacked && !_isBubble)
					dstacker = new DataStacker();

				//
				// Save Point Lists for 3D drawing, which must be done afterwards
				//
				int nnn = dat.SeriesList.Count;
				// Indexed by series position and left null for series that were skipped, which the
				// 3D pass tests.
				PointLists[] saved_PointLists = null;
				if (draw_3d)
					saved_PointLists = new PointLists[nnn];
				// draw series
				int sidx = -1;
				int idx;
				int savei = 0;
				int bub_idx = 0;
				foreach (ChartDataSeries ser in dat.SeriesList)
				{
					// Incremented before any skip so that sidx always equals the series' position
					// in SeriesList.
					sidx++;
					if (ser.PointData.Length == 0)
						continue;
					if (ser.Display != SeriesDisplayEnum.Include && ser.Display != SeriesDisplayEnum.ExcludeHoles)
						continue;
					// don't draw if outside draw area
					if (ser.MaxX < ax.Min || ser.MinX > ax.Max ||
						(!m_group.Stacked && (ser.MaxY < ay.Min || ser.MinY > ay.Max)))
						continue;

					FitTypeEnum fittype = ser.FitType;
					// Series with Bezier fits are not drawn at all when stacking.
					if (dstacker != null && fittype == FitTypeEnum.Beziers)
					{
						continue;
					}

					// context for drawing
					CFPen pen = ser.LineStyle._createCFPen(_chart.m_osBmp);
					if (pen != null)
						pen.ClipRect = cliprect;


					// symbol
					baseSymbolDraw symdraw = null;
					// Symbols are not drawn in 3D mode.
					if (ser.SymbolStyle.Shape != SymbolShapeEnum.Blank && !draw_3d)
					{
						symdraw = new baseSymbolDraw((C1.Win.C1ChartBase.SymbolShapeEnum)ser.SymbolStyle.Shape,
						  ser.SymbolStyle.Color, ser.SymbolStyle.Size, null);
					}

					PointD[] dpts = null;
					// Stacking works on X-sorted points; otherwise a copy of the point data is
					// used.
					dpts = m_group.Stacked ? ser.getXSortedPoints() : ser.PointData.CopyDataOutPD();
					// Unstacked points are log-transformed now, while stacked points are only
					// prepared. The transform is applied to the stacker's output further down, so
					// values are summed before the log is taken.
					if ((xIs_Log || yIs_Log))
					{
						if (dstacker == null)
							dpts = LogTransform(dpts, dat.Hole, xIs_Log, yIs_Log);
						else
							dpts = LogPrepare(dpts, dat.Hole, xIs_Log, yIs_Log);
					}
					// The lists enumerate as one or more point arrays. WithIndex is needed
					// wherever getDataIndices is used later, which is in the bubble and 3D paths.
					PointLists allSeriesPoints = new PointLists(dat.Hole, dpts);
					allSeriesPoints.ExcludeHoles = ser.Display == SeriesDisplayEnum.ExcludeHoles;
					allSeriesPoints.WithIndex = (!_isBubble ? draw_3d : true);
					// For stacking, the first list is built with holes flagged (and zeroed unless
					// holes are excluded) and fed to the stacker with its hole flags. A new
					// PointLists is then built from the stacked result.
					if (dstacker != null)
					{
						bool exclude_holes = allSeriesPoints.ExcludeHoles;
						allSeriesPoints.ZeroHolesEx = !exclude_holes;
						allSeriesPoints.FlagHoles = true;
						allSeriesPoints.makeLists();
						if (allSeriesPoints.Count > 0)
							dstacker.StacksPoints(allSeriesPoints[0], fittype == FitTypeEnum.Spline, allSeriesPoints.getHoleFlags(0));
						// A discontinuous stack cannot keep a curve fit, so it falls back to
						// straight lines.
						if (dstacker.Discontinuous)
							fittype = FitTypeEnum.Line;
						if (xIs_Log || yIs_Log)
							dpts = LogTransform(dstacker.PointDs, dat.Hole, xIs_Log, yIs_Log);
						else
							dpts = dstacker.PointDs;
						allSeriesPoints = new PointLists(dat.Hole, dpts);
						allSeriesPoints.ExcludeHoles = exclude_holes;
						allSeriesPoints.WithIndex = (!_isBubble ? draw_3d : true);
					}
					allSeriesPoints.makeLists();
					// Save PointLists for 3D drawing
					if (draw_3d)
						saved_PointLists[sidx] = allSeriesPoints;

					foreach (PointD[] pts in allSeriesPoints)
					{
						PointF[] path = null;
						if (!draw_3d)
						{
							// A line needs at least two points and a pen.
							path = pointMatrix.TransformDPointsToFPoints(pts);
							if (path.Length > 1 && pen != null)
								CFGraphics.DrawLines(g, pen, path);
							idx = 0;
							if (symdraw != null)
							{
								if (_isBubble)
								{
									// The data indices tie each drawn point back to its Y1 value.
									// pSizes is indexed by data index and records the size
									// actually drawn.
									int[] di = allSeriesPoints.getDataIndices(pts);
									double[] ddat = null;
									if (ser.Y1.Length > 0)
										ddat = (double[])ser.Y1.CopyDataOut(typeof(double));
									if (ddat != null)
									{
										int[] pSizes = new int[ddat.Length];
										pSizes.Initialize();
										// Reset for each point array because di covers only the
										// current array.
										bub_idx = 0;
										foreach (PointF pnt in path)
										{
											idx = di[bub_idx++];
											if (idx < ddat.Length && !ser.IsHole(ddat[idx]))
											{
												symdraw.Size = bubbleTransform(ddat[idx]);
												symdraw.Draw(g, pnt);
												pSizes[idx] = symdraw.actualSize;
											}
										}
										if (bubbleSizes != null)
											bubbleSizes[sidx] = pSizes;
									}
								}
								else
								{
									// For other charts, the clip is widened to the chart area so
									// that symbols on the plot edge are not cut off, then set back
									// to cliprect. Only points inside the axis limits are drawn,
									// and when stacked only points the stacker flags.
									int npts = path.Length;
									bool[] pntFlags = null;
									if (dstacker != null)
										pntFlags = dstacker.getNewPntFlags();
									g.ResetClip();
									g.Clip = new Region(_chartarea._rect);
									for (idx = 0; idx < npts; ++idx)
									{
										if ((pntFlags == null || pntFlags[idx]) && pts[idx].X >= min_x && pts[idx].X <= max_x && pts[idx].Y >= min_y && pts[idx].Y <= max_y)
											symdraw.Draw(g, path[idx]);
									}
									g.ResetClip();
									g.Clip = new Region(cliprect);
								}
							}
						}
						if (dstacker != null)
						{
							// save data points for tooltip, LegendPos etc.
							int npts = pts.Length;
							// Only points flagged by the stacker are recorded, under the series
							// index.
							bool[] pntFlags = dstacker.getNewPntFlags();
							for (idx = 0; idx < npts; ++idx)
							{
								if (pntFlags[idx])
									dpCache.addStackedPoint(sidx, pts[idx]);
							}
						}
					}
					// The symbol drawer and pen are created per series and released here.
					if (symdraw != null)
					{
						symdraw.Dispose();
						symdraw = null;
					}
					if (pen != null)
						pen.Dispose();
				}
				//
				// Draw 3D bars
				//
				if (draw_3d)
				{
					// dx and dy split the 3D depth evenly among the non-excluded series, and ox
					// and oy shift this group by its 3D position. Example: with DeltaXG 20 and 4
					// such series, dx is 5, so the third series is offset by ox - 10.
					int num_3dgroups = m_plotarea.Pos3D;
					int xzdivisor = m_plotarea.m_view3d.Num3DGroups;
					int nseries = 0;
					float dx = 0;
					float dy = 0;
					float ox = 0;
					float oy = 0;
					Pen segPen = null;
					SolidBrush halfTone = null;
					int npoints = 0;

					calculatePixelLimits(min_x, min_y, max_x, max_y, pointMatrix);
					
					foreach (ChartDataSeries ser in dat.SeriesList)
					{
						if (ser.Display != SeriesDisplayEnum.Exclude)
						{
							++nseries;
							npoints += ser.Length;
						}
					}
					// Sized for the total point count of the non-excluded series.
					if (dpCache.polyList == null)
						dpCache.polyList = new IndexedPolyList(npoints);
					dx = m_plotarea.m_view3d.DeltaXG / nseries;
					dy = m_plotarea.m_view3d.DeltaYG / nseries;
					// whole-scale offsets
					ox = m_plotarea.m_view3d.DeltaXG * (xzdivisor - num_3dgroups);
					oy = m_plotarea.m_view3d.DeltaYG * (xzdivisor - num_3dgroups);
					// set up pen and brush
					if (_outline)
						segPen = new Pen(_outlineColor);
					else
						segPen = new Pen(Color.Empty);
					halfTone = new SolidBrush(Color.Empty);
					// Decided once; each saved list is then reversed when drawing runs back to
					// front.
					bool reverseDraw = draw_3d ? isReverseDrawing(-dx, -dy) : false;
					int serIdx = -1;
					for (savei = 0; savei < nnn; ++savei)
					{
						// flip index for 3D process, so that any negative steps are taken care of
						int i = savei;
						// Stacked series are drawn last to first. serIdx counts non-excluded
						// series in that order to pick each one's depth slot.
						if (m_group.Stacked)
							i = nnn - 1 - savei;
						ChartDataSeries ser = dat.SeriesList[i];
						if (ser.Display != SeriesDisplayEnum.Exclude)
							++serIdx;
						if (saved_PointLists[i] != null)
						{
							halfTone.Color = ser.LineStyle.Color;
							if (!_outline)
								segPen.Color = ser.LineStyle.Color;
							if (reverseDraw)
								saved_PointLists[i].Reverse();

							foreach (PointD[] pts in saved_PointLists[i])
							{
								// fix for Stacked 3D steps - x values must not go backwards
								if (m_group.Stacked)
								{
									for (int ptidx = 1; ptidx < pts.Length - 1; ++ptidx)
									{
										// A middle point of three that share one X takes the
										// previous Y, so that a vertical step does not double
										// back.
										if (pts[ptidx].X == pts[ptidx - 1].X && pts[ptidx].X == pts[ptidx + 1].X)
											pts[ptidx].Y = pts[ptidx - 1].Y;
									}
								}
								PointF[] path = pointMatrix.TransformDPointsToFPoints(pts);
								int[] di = saved_PointLists[i].getDataIndices(pts);
								drawLines3D(g, halfTone, segPen, path, ox - dx * serIdx, oy - dy * serIdx, -dx, -dy, reverseDraw, i, di, dpCache.polyList, false);
							}
						}
					}
					if (segPen != null)
						segPen.Dispose();
					if (halfTone != null)
						halfTone.Dispose();
					// Reversed after all series are added.
					dpCache.polyList.Reverse();
				}
				if (pointMatrix != null)
					pointMatrix.Dispose();
			}

			// Restores the clip saved at the start, or clears it if none was saved.
			if (save_clip != null)
				g.Clip = save_clip;
			else
				g.ResetClip();
		}
	}


	/// <summary>
	/// HiLoPlot.
	/// </summary>
	internal class HiLoPlot : c1DataDraw
	{
		public HiLoPlot(ChartPlot plotarea, ChartGroup group)
		: base(plotarea, group)
		{ }

		//
		// Private properties
		//
		private HiLoData _hloc
		{
			get { return m_group.HiLoData; }
		}

		private bool _showOpen
		{ get { return _hloc.ShowOpen; } }
		private bool _showClose
		{ get { return _hloc.ShowClose; } }
		private bool _fullWidth
		{ get { return _hloc.FullWidth; } }

		private bool _isHilo
		{ get { return m_group.ChartType == Chart2DTypeEnum.HiLo; } }
		private bool _isHiloOpenClose
		{ get { return m_group.ChartType == Chart2DTypeEnum.HiLoOpenClose; } }
		private bool _isCandle
		{ get { return m_group.ChartType == Chart2DTypeEnum.Candle; } }

		//
		// Internal
		//
		internal bool _reversedX
		{ get { return _chartarea.AxisX.Reversed; } }


		/// <summary>
		/// DrawData.
		/// </summary>
		public override void DrawData(Graphics g, Rectangle r)
		{
			m_group._plotCache = null;	// eventually they'll recreate these
			// A plot 2 pixels or less wide or high is not drawn.
			if (m_plotarea.Visible == false || m_plotarea._width <= 2 || m_plotarea._height <= 2)
				return;

			Rectangle rcp = new Rectangle(m_plotarea._left, m_plotarea._top, m_plotarea._width, m_plotarea._height);
			rcp.Inflate(2, 2);	// clip rect always 2 pix larger than plot rect to ensure borders are drawn wholly in
			Region save_clip = g.Clip;
			g.Clip = new Region(rcp);

			ChartData dat = m_group.ChartData;
			ChartAxis ax = _chartarea.AxisX;
			ChartAxis ay = m_group.DrawingOrder == 0 ? _chartarea.AxisY : _chartarea.AxisY2;
			hiLoCache dpCache = new hiLoCache(m_plotarea, m_group);
			m_group._plotCache = dpCache;

			bool xIs_Log = ax.IsLogarithmic;
			bool yIs_Log = ay.IsLogarithmic;
			int i = 0;
			int num_series = dat.SeriesList.Count;
			if (num_series > 0)
			{
				double scaleX = ax.Scaling;
				double scaleY = ay.Scaling;
				double transX = ax.Translation;
				double transY = ay.Translation;
				double minx = ax.Min;
				double maxx = ax.Max;
				dpCache.setScaling(_inverted, scaleX, scaleY, transX, transY);
				GPath gp = new GPath(g, getNewMatrixD(scaleX, scaleY, transX, transY));
				Chart2DTypeEnum ctype = m_group.ChartType;
				foreach (ChartDataSeries ser in dat.SeriesList)
				{
					if (ser.PointData.Length == 0)
						continue;
					if (ser.Display != SeriesDisplayEnum.Include && ser.Display != SeriesDisplayEnum.ExcludeHoles)
						continue;
					// don't draw if outside draw area
					if (ser.MaxX < ax.Min || ser.MinX > ax.Max || ser.MaxY < ay.Min || ser.MinY > ay.Max)
						continue;

					// A series without a pen is skipped.
					CFPen pen = ser.LineStyle._createCFPen(_chart.m_osBmp);
					if (pen == null)
						continue;

					// Tick or body width in X data units. Example: symbol size 6, line thickness 1
					// and scaleX 2 give (6 + 1) / 2 = 3.5 for non-candle charts.
					double candleHalf;
					if (_isCandle)
						candleHalf = ser.SymbolStyle.Size / scaleX;
					else
						candleHalf = (ser.SymbolStyle.Size + 0.5f * (ser.LineStyle.Thickness + 1)) / scaleX;
					// The sign flips when inversion and X reversal disagree, keeping open ticks on
					// one visual side.
					if (!_inverted.Equals(_reversedX))
						candleHalf = -candleHalf;
					int count = ser.m_cpdata.Count;
					for (int idx = 0; idx < count; idx++)
					{
						// Element 0 is X, 1 and 2 are the high-low pair, 3 is open and 4 is close.
						// On log axes, values of zero or less become holes before the log is
						// taken.
						double[] dpt = (double[])ser.m_cpdata[idx];
						if (xIs_Log && dpt[0] <= 0)
							dpt[0] = dat.Hole;
						if (yIs_Log)
						{
							for (i = 1; i < dpt.Length; ++i)
								if (dpt[i] <= 0)
									dpt[i] = dat.Hole;
						}
						// The X-range test happens before any log transform, so it compares data
						// units with the axis limits.
						if (ser.IsHole(dpt[0]) || ser.IsHole(dpt[1]) || ser.IsHole(dpt[2]) || dpt[0] < minx || dpt[0] > maxx)
							continue;
						if (xIs_Log)
							dpt[0] = Math.Log10(dpt[0]);
						if (yIs_Log)
						{
							for (i = 1; i < dpt.Length; ++i)
								if (!ser.IsHole(dpt[i]))
									dpt[i] = Math.Log10(dpt[i]);
						}
						if (!_isCandle)
						{
							gp.DrawLine(pen, dpt[0], dpt[1], dpt[0], dpt[2]);
							if (_isHiloOpenClose)	// hiloOpenClose
							{
								double ofs = 0.0;
								if (!ser.IsHole(dpt[3]) && _showOpen)
								{
									if (_fullWidth)
										ofs = candleHalf;
									// The open tick runs left from X, or across the full width
									// when FullWidth is set; the close tick below runs right.
									gp.DrawLine(pen, dpt[0] + ofs, dpt[3], dpt[0] - candleHalf, dpt[3]);
								}
								if (!ser.IsHole(dpt[4]) && _showClose)
								{
									if (_fullWidth)
										ofs = -candleHalf;
									gp.DrawLine(pen, dpt[0] + ofs, dpt[4], dpt[0] + candleHalf, dpt[4]);
								}
							}
						}
						else if (_isCandle && !ser.IsHole(dpt[3]) && !ser.IsHole(dpt[4]))
						{
							// Candle from open to close
							bool is_falling = dpt[4] < dpt[3];
							double temp = 0.0;
							// Swapped so that dpt[1] holds the larger of the high-low pair.
							if (dpt[1] < dpt[2])
							{
								temp = dpt[1];
								dpt[1] = dpt[2];
								dpt[2] = temp;
							}
							// if candle entirely outside high-low range, draw line from high to low
							if (dpt[3] > dpt[1] && dpt[4] > dpt[1] || dpt[3] < dpt[2] && dpt[4] < dpt[2])
								gp.DrawLine(pen, dpt[0], dpt[1], dpt[0], dpt[2]);
							else
							{
								if (is_falling)
								{
									if (dpt[1] > dpt[3])
										gp.DrawLine(pen, dpt[0], dpt[1], dpt[0], dpt[3]);
									if (dpt[2] < dpt[4])
										gp.DrawLine(pen, dpt[0], dpt[2], dpt[0], dpt[4]);
								}
								else // rising
								{
									if (dpt[1] > dpt[4])
										gp.DrawLine(pen, dpt[0], dpt[1], dpt[0], dpt[4]);
									if (dpt[2] < dpt[3])
										gp.DrawLine(pen, dpt[0], dpt[2], dpt[0], dpt[3]);
								}
							}
							double top = 0.0;
							if (is_falling)
								top = dpt[4];
							else
								top = dpt[3];
							// The body starts at the smaller of open and close, spans their
							// difference and is centered on X with width candleHalf.
							RectangleD rd = new RectangleD(dpt[0] - candleHalf / 2, top, candleHalf, Math.Abs(dpt[4] - dpt[3]));
							Color fillcolor;
							// Candles whose direction matches FillFalling use the pen color; the
							// others are transparent or use the symbol color.
							if (is_falling == _hloc.FillFalling)
								fillcolor = pen.Color;
							else if (_hloc.FillTransparent)
								fillcolor = Color.Transparent;
							else
								fillcolor = ser.SymbolStyle.Color;
							// A body with equal open and close is drawn as a horizontal line.
							if (rd.Height == 0)
								gp.DrawLine(pen, rd.Left, rd.Top, rd.Right, rd.Top);
							else
							{
								Brush brush = null;
								// When FillTransparent is set, no brush is made and only the
								// outline is drawn.
								brush = _hloc.FillTransparent ? null : new SolidBrush(fillcolor);
								gp.DrawFilledRect(pen, brush, rd);
								if (brush != null)
									brush.Dispose();
							}
						}
					}
					pen.Dispose();
				}
				gp.Dispose();
			}

			if (save_clip != null)
				g.Clip = save_clip;
			else
				g.ResetClip();
		}



		//
		//  Class that contains shape of fixed size, GPath, but that takes in path
		//  expressed in data scale, in order to get clean corners for the shape
		//  (scaled with Matrix.)
		//
		class GPath
		{
			private Graphics g;
			private MatrixD matrix;

			public GPath(Graphics graphic, MatrixD mat)
			{ g = graphic; matrix = mat; }
			/// <summary>
			/// Transforms both endpoints from data units to pixels with the matrix and rounds them
			/// before drawing.
			/// </summary>
			public void DrawLine(CFPen pen, double x1, double y1, double x2, double y2)
			{
				PointD[] pts = null;
				pts = new PointD[2] { new PointD(x1, y1), new PointD(x2, y2) };
				if (matrix != null)
					matrix.TransformPoints(pts);
				CFGraphics.DrawLine(g, pen, CFTools.Round(pts[0].X), CFTools.Round(pts[0].Y), CFTools.Round(pts[1].X), CFTools.Round(pts[1].Y));
			}
			public void DrawFilledRect(CFPen pen, Brush brush, RectangleD rd)
			{
				Rectangle r = matrix.TransformRectangleD(rd).ToRectangle();
				// Rectangles that come out with no width or height after conversion are not drawn.
				if (r.Width > 0 && r.Height > 0)
				{
					if (brush != null)
						CFGraphics.FillRectangle(g, brush, r.X, r.Y, r.Width, r.Height);
					CFGraphics.DrawRectangle(g, pen, r.X, r.Y, r.Width, r.Height);
				}
			}
			/// <summary>
			/// Disposes the matrix passed in by DrawData, which calls this once all series are
			/// drawn.
			/// </summary>
			public void Dispose()
			{
				if (matrix != null)
					matrix.Dispose();
			}
		}

	}
}
