/*
 * Measures and draws a chart legend as a header followed by one entry per series, each entry a
 * swatch image and a label. Entries run in columns when vertical and in rows when horizontal. The
 * GetContent* methods share layout fields: counts, row height, column width, header height and
 * inset. Each measuring method therefore fills fields that the next one reads, so their call order
 * matters. DrawVert and DrawHor reuse those fields, record each entry's rectangle into the series
 * info and keep that list in m_seriesInfo for hit testing. Every measure or draw pass first clears
 * m_seriesInfo, so GetSeriesInfo can supply a fresh list.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace C1.Win.C1ChartBase
{
	 public class baseChartLegend : baseChartRect
	{
		#region IChartSeriesInfo storage

		/// <summary>
		/// Holds the list from the last completed draw, with entry rectangles. It is cleared at the
		/// start of every measuring or drawing pass.
		/// </summary>
		protected internal IChartSeriesInfo  m_seriesInfo = null;

		#endregion

		#region legend image

		/// <summary>
		/// Set as a side effect of GetColumnWidth. The draw methods use it to place the swatch left
		/// of each label.
		/// </summary>
		protected internal int  m_imageWidth;

		#endregion

		#region member variables

		internal     LegendOrientationEnum m_orientation;

		/// <summary>
		/// Vertical layout uses m_col columns with m_colser entries each. Horizontal layout uses
		/// m_row rows with m_rowser entries each. m_hh is the header height, m_rowh one entry's
		/// height, m_colw one entry's width including the image, and m_dx the horizontal inset of
		/// the style's borders and padding.
		/// </summary>
		protected internal int       m_col = 1;
		protected internal int       m_colw;
		protected internal int       m_colser;
		protected internal C1.Util.Styles.AlignVertEnum m_alignvert = C1.Util.Styles.AlignVertEnum.Center;
		protected internal int       m_hh;
		protected internal int       m_row = 1;
		protected internal int       m_rowh;
		protected internal int       m_rowser;
		protected internal int       m_dx;

		#endregion

		#region ctor

		/// <summary>
		/// Turns off wrapping and places the legend on the East side by default.
		/// </summary>
		public baseChartLegend(baseChartStyle c1Style, iChartRect ctrl) : base(c1Style, ctrl)
        {
			if (c1Style != null)
				this.m_ChartStyle.utilStyle().SetAttribute(C1.Util.Styles.StyleAttributesEnum.Wrap, false);
			m_compass = CompassEnum.East;
			m_regionCode = 4;
			if (m_ChartStyle != null)
				this.m_ChartStyle.setAsDefaultStyle(true);
        }
		#endregion

		#region overrideable

		protected virtual IChartSeriesInfo GetSeriesInfo()
		{
			return m_seriesInfo;
		}
		#endregion

		#region drawing

		/// <summary>
		/// Both branches call the same pair in a different order. Horizontal measures height first,
		/// because GetContentHeightHor sets m_row and m_rowser, which the width then uses. Vertical
		/// measures width first, because it sets m_col and m_colser for the height.
		/// </summary>
		protected override Size GetContentSize(Graphics g, Size sz)
		{
			Size szContent = new Size(-1, -1);
			LegendOrientationEnum o = getOrientation();
			
			if (o == LegendOrientationEnum.Horizontal)
			{
				szContent.Height = this.GetContentHeight(g, sz.Width);
				szContent.Width = this.GetContentWidth(g, sz.Height);
			}
			else
			{
				szContent.Width = this.GetContentWidth(g, sz.Height);
				szContent.Height = this.GetContentHeight(g, sz.Width);
			}

			return szContent;
		}

		protected override int GetContentWidth(Graphics g, int height)
		{
			LegendOrientationEnum o = getOrientation();
			if (o == LegendOrientationEnum.Horizontal)
			{
				return GetContentWidthHor(g, height);
			}
			else
			{
				return GetContentWidthVert(g, height);
			}
		}

		/// <summary>
		/// Measures one column at unlimited height to get the total height h. If that exceeds the
		/// available height, which is halved when docked North or South, it works out how many
		/// columns and how many entries per column are needed.
		/// </summary>
		protected int GetContentWidthVert(Graphics g, int height)
		{
			m_seriesInfo = null;
			int w = base.GetContentWidth (g, height);
			IChartSeriesInfo si = this.GetSeriesInfo();

			if (si != null && si.Count > 0)
			{
				int maxser = 0;

				m_col = 1;
				int h = GetContentHeightVert(g, 100000);
				if (m_compass == CompassEnum.North || m_compass == CompassEnum.South)
				{
					height = baseChartUtils.Half(height);
				}
				if (h > height)
				{
					if (height > m_hh)
						m_col = baseChartUtils.IntDiv(h - m_hh, height - m_hh) + 1;
					else
						m_col = si.Count;
					if (m_rowh != 0)
					{
						maxser = baseChartUtils.IntDiv(height - m_hh, m_rowh);
						if (maxser < 1)
							maxser = 1;
					}
				}

				string[] arr = si.GetLabels();
				int tmpcolw = this.GetColumnWidth(g, height, arr);

				m_colser = baseChartUtils.IntDiv(si.Count, m_col);

				if (maxser == 0)
					maxser = si.Count;

				// Keeps entries per column between 1 and maxser and grows it until columns times
				// per column covers every series. Once per column is at maxser, it adds a column
				// instead. For example, 10 series with at most 4 per column fill only 8 in two
				// columns, so a third column is added.
				while (true)
				{
					if (m_colser > maxser)
						m_colser = maxser;

					if (m_colser < 1)
						m_colser = 1;

					if (m_colser * m_col >= si.Count)
						break;

					if (m_colser < maxser)
						m_colser++;
					else
					{
						m_col++;
						m_colser = baseChartUtils.IntDiv(si.Count, m_col);
					}
				}

				// Drops a trailing empty column. With 5 per column and 3 columns, two columns
				// already hold 10 series.
				if (m_colser * (m_col - 1) >= si.Count)
					m_col--;

				if (m_col > si.Count)
					m_col = si.Count;

				m_colw = tmpcolw;

				if (m_col > 1)
					tmpcolw *= m_col;

				// GetInnermostRect shrinks the rectangle by the style's insets. Adding the
				// difference back makes the width include them: 200 wide with 190 inner gives 210.
				Rectangle r = new Rectangle(0, 0, tmpcolw, height);
				r = m_ChartStyle.GetInnermostRect(r);
				tmpcolw += tmpcolw - r.Width;
				if (tmpcolw > w)
					w = tmpcolw;
			}

			return w;
		}

		/// <summary>
		/// Width is one column width times the entries in a row, or times all labels when there is
		/// a single row. m_dx keeps the inset so GetContentHeightHor can subtract it.
		/// </summary>
		protected virtual int GetContentWidthHor(Graphics g, int height)
		{
			m_seriesInfo = null;
			int w = base.GetContentWidth (g, height);
			IChartSeriesInfo si = this.GetSeriesInfo();

			if (si != null && si.Count > 0)
			{
				string[] arr = si.GetLabels();
				int tmpcolw = this.GetColumnWidth(g, height, arr);
				m_colw = tmpcolw;
				if (m_row > 1)
					tmpcolw *= m_rowser;
				else
					tmpcolw *= arr.Length;

				Rectangle r = new Rectangle(0, 0, tmpcolw, height);
				r = m_ChartStyle.GetInnermostRect(r);
				m_dx = tmpcolw - r.Width;
				tmpcolw += tmpcolw - r.Width;
				if (tmpcolw > w)
					w = tmpcolw;
			}

			return w;
		}
		
		protected override int GetContentHeight(Graphics g, int width)
		{
			LegendOrientationEnum o = getOrientation();
			if (o == LegendOrientationEnum.Horizontal)
			{
				return GetContentHeightHor(g, width);
			}
			else
			{
				return GetContentHeightVert(g, width);
			}
		}

		protected virtual int GetContentHeightVert(Graphics g, int width)
		{
			m_seriesInfo = null;
			int h = base.GetContentHeight (g, width);
			IChartSeriesInfo si = this.GetSeriesInfo();

			// m_hh is the header height: the base content plus, when a title is set, one line
			// measured on sample text. GetContentWidthVert subtracts it from the available height.
			m_hh = h;
			if (si != null && si.Count > 0)
			{
				if (this.Text != null && this.Text.Length > 0)
				{
					h += m_ChartStyle.GetContentHeight(g, width, "Ag",
						null);
				}

				m_hh = h;
	
				string[] arr = si.GetLabels();

				m_rowh = this.GetRowHeight(g, width, arr);
				if (m_col > 1)
				{
					h += m_rowh * m_colser;
				}
				else
				{
					h += m_rowh * arr.Length;
				}
			}

			return h;
		}

		/// <summary>
		/// Measures a single row at unlimited height. If that is wider than the available width,
		/// which is halved when docked East or West, it splits the entries into rows. Here h first
		/// holds the most entries per row that fit, at least 1.
		/// </summary>
		protected int GetContentHeightHor(Graphics g, int width)
		{
			m_seriesInfo = null;
			int h = 0;
			m_row = 1; m_rowser = 0;

			int gcW = GetContentWidthHor(g, 100000);
			if (m_compass == CompassEnum.East || m_compass == CompassEnum.West)
			{
				width = baseChartUtils.Half(width);
			}
			if (gcW > width && width > 0)
			{
				m_row = baseChartUtils.IntDiv(gcW, width) + 1;
				if (m_colw != 0)
				{
					h = baseChartUtils.IntDiv(width - m_dx, m_colw);
					if (h < 1)
						h = 1;
				}
			}

			int ch = base.GetContentHeight (g, width);
			IChartSeriesInfo si = this.GetSeriesInfo();

			if (si != null && si.Count > 0)
			{
				m_rowser = baseChartUtils.IntDiv(si.Count, m_row);

				if (h == 0)
					h = si.Count;

				// Same balancing as the column loop in GetContentWidthVert. Entries per row stay
				// within 1 and h, and rows are added until rows times entries covers every series.
				while (true)
				{
					if (m_rowser > h)
						m_rowser = h;

					if (m_rowser < 1)
						m_rowser = 1;

					if (m_rowser * m_row >= si.Count)
						break;
			
					if (m_rowser < h)
						m_rowser++;
					else
					{
						m_row++;
						m_rowser = baseChartUtils.IntDiv(si.Count, m_row);
					}
				}

				if (m_row > si.Count)
					m_row = si.Count;

				int rt = m_ChartStyle.GetContentHeight(g, width, "Ag", null);
				if (this.Text != null && this.Text.Length > 0)
				{
					ch += rt;
				}
	
				string[] arr = si.GetLabels();

				m_rowh = this.GetRowHeight(g, width, arr);
				m_rowh = AdjustRowHeight(m_rowh);

				ch += m_row * m_rowh;
			}

			return ch;
		}
		
		#endregion

		#region adjust height
		/// <summary>
		/// Hook for derived legends to change the measured row height. The base returns it
		/// unchanged.
		/// </summary>
		protected virtual int AdjustRowHeight(int rh)
		{
			return rh;
		}
		#endregion

		#region legend images

		/// <summary>
		/// Swatch width is the width of a fixed sample string in the legend's style, so it scales
		/// with the font.
		/// </summary>
		protected virtual int GetImageWidth(Graphics g, int height)
		{
			string s = "00000";
			return m_ChartStyle.GetContentWidth(g, height, s,
				null);
		}

		public virtual void DrawLegendImage(Graphics g, 
			Rectangle r, string s, int si)
		{
		}
		#endregion

		#region Draw Chart Legend Object
		/// <summary>
		/// A size set explicitly, where m_sizeDefault is not (-1,-1), clips drawing to the legend's
		/// rectangle, and its border is drawn after the entries. With the default size, the full
		/// style is drawn with its border first.
		/// </summary>
		public override void Draw(Graphics g, Rectangle r)
		{
			if (m_visible == false)
				return;

			bool bDefaultSize = m_sizeDefault.Width == -1 && m_sizeDefault.Height == -1;
			if (bDefaultSize == false)
				using (Region clipRgn = new Region(this._rect)) g.Clip = clipRgn;

			LegendOrientationEnum o = getOrientation();
			if (o == LegendOrientationEnum.Horizontal)
			{
				DrawHor(g, r, bDefaultSize);
			}
			else
			{
				DrawVert(g, r, bDefaultSize);
			}

			if (bDefaultSize == false)
				g.ResetClip();
		}
		/// <summary>
		/// Does nothing unless the legend overlaps r. If measuring has not filled the row height or
		/// column width yet, it computes them here.
		/// </summary>
		protected void DrawVert(Graphics g, Rectangle r, bool isDefaultSize)
		{
			m_seriesInfo = null;
			Rectangle lr = new Rectangle(
				m_location.X, m_location.Y, m_size.Width, m_size.Height);

			if (lr.IntersectsWith(r))
			{
				if (isDefaultSize)
					m_ChartStyle.Draw(g, lr, this.m_text,
						null);
				else
					m_ChartStyle.DrawNoBorder(g, lr, this.m_text,
						null);

				IChartSeriesInfo si = this.GetSeriesInfo();
				if (si != null && si.Count > 0)
				{

					if (m_rowh == 0 || m_colw == 0)
					{
						string[] arr = si.GetLabels();

						if (m_rowh == 0)
						{
							m_rowh = this.GetRowHeight(g, lr.Width, arr);
							m_rowh = AdjustRowHeight(m_rowh);
						}

						if (m_colw == 0)
						{
							m_colw = this.GetColumnWidth(g, lr.Height, arr);
						}
					}

					lr = m_ChartStyle.GetInnermostRect(lr);

					int hh = m_ChartStyle.GetContentHeight(g, lr.Width, m_text,
						null);
					if (this.Text != null && this.Text.Length > 0)
					{
						hh += m_ChartStyle.GetContentHeight(g, lr.Width, "Ag",
							null);
					}

					lr.Y += hh;
					// With an explicit size, the entries per column come from the space below the
					// header divided by the row height, at least 1, not from the measured layout.
					if (SizeDefault.Width > 0 && SizeDefault.Height > 0)
					{
						int maxV = lr.Height - hh;
						string[] arr = si.GetLabels();
	
						m_rowh = this.GetRowHeight(g, lr.Width, arr);
						m_rowh = AdjustRowHeight(m_rowh);
						m_colser = baseChartUtils.IntDiv(maxV, m_rowh);
						if (m_colser < 1)
							m_colser = 1;
						m_colw = this.GetColumnWidth(g, lr.Height, arr);
					}
					lr.Height = m_rowh; // item height

					Rectangle irr = lr;
					irr.Width = this.m_imageWidth; // image width
					lr.X += this.m_imageWidth; // skip image
					lr.Width -= this.m_imageWidth;

					// The style's alignment is changed only for drawing the entries. It is
					// restored afterwards, together with m_ignoreChanges.
					bool ignore = this.m_ignoreChanges;
					m_ignoreChanges = true;
					C1.Util.Styles.AlignHorzEnum ah = m_ChartStyle.HorizontalAlignment; 
					m_ChartStyle.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Near;
					C1.Util.Styles.AlignVertEnum av = m_ChartStyle.VerticalAlignment; 
					m_ChartStyle.VerticalAlignment = C1.Util.Styles.AlignVertEnum.Center;

					string[] arrG = si.GetLabelsUnique();
					Rectangle r2 = lr;
					int c = 0, i = 0;
					// Each label is drawn without its NUL-separated hash, but the full key goes to
					// DrawLegendImage so the exact series can be found. After m_colser entries, r2
					// moves one column right and drawing restarts at the column's top.
					foreach (string t in arrG)
					{
	
						string t2 = t;
						int pos = t.IndexOf('\0');
						if (pos >= 0)
							t2 = t.Substring(0, pos);

						if (c >= m_colser && m_colser != 0)
						{
							// new column
							r2.X += m_colw;
							lr = r2;
							irr.X += m_colw;
							c = 0;
						}

						m_ChartStyle.DrawContent(g, lr, t2, null);
						hh = m_ChartStyle.GetContentHeight(g, lr.Width, t2,
							null);
						irr.Y = lr.Y;
						irr.Height = m_rowh;
						DrawLegendImage(g, irr, t, i);
						lr.Y += m_rowh;

						// The hit rectangle covers swatch and label at column width, cut off at
						// the legend's right edge. Index i matches the list position used by
						// SetSeriesRect.
						Rectangle ir = new Rectangle(irr.X, irr.Y, m_colw, m_rowh);
						if (ir.Right > this._right)
							ir.Width -= (ir.Right - this._right);
						si.SetSeriesRect(i, ir);

						i++;
						c++;
					}

					m_ChartStyle.HorizontalAlignment = ah;
					m_ChartStyle.VerticalAlignment = av;
					m_ignoreChanges = ignore;
					// Keeping the drawn list lets hit testing find the rectangles until the next
					// pass clears them.
					m_seriesInfo = si;

					if (isDefaultSize == false)
						m_ChartStyle.DrawBorder(g, new Rectangle(
							m_location.X, m_location.Y, m_size.Width, m_size.Height));
				}
			}
		}

		/// <summary>
		/// Mirrors DrawVert, but entries run left to right and wrap to a new row after m_rowser
		/// entries. The vertical alignment is m_alignvert, not Center.
		/// </summary>
		protected void DrawHor(Graphics g, Rectangle r, bool isDefaultSize)
		{
			m_seriesInfo = null;

			Rectangle lr = new Rectangle(
				m_location.X, m_location.Y, m_size.Width, m_size.Height);

			if (lr.IntersectsWith(r))
			{
				if (isDefaultSize)
					m_ChartStyle.Draw(g, lr, this.m_text,
						null);
				else
					m_ChartStyle.DrawNoBorder(g, lr, this.m_text,
						null);

				IChartSeriesInfo si = this.GetSeriesInfo();
				if (si != null && si.Count > 0)
				{

					if (m_rowh == 0 || m_colw == 0)
					{
						string[] arr = si.GetLabels();

						if (m_rowh == 0)
						{
							m_rowh = this.GetRowHeight(g, lr.Width, arr);
							m_rowh = AdjustRowHeight(m_rowh);
						}

						if (m_colw == 0)
						{
							m_colw = this.GetColumnWidth(g, lr.Height, arr);
						}
					}

					lr = m_ChartStyle.GetInnermostRect(lr);

					int hh = m_ChartStyle.GetContentHeight(g, lr.Width, m_text,
						null);
					if (this.Text != null && this.Text.Length > 0)
					{
						hh += m_ChartStyle.GetContentHeight(g, lr.Width, "Ag",
							null);
					}

					lr.Y += hh;
					if (SizeDefault.Width > 0 && SizeDefault.Height > 0)
					{
						string[] arr = si.GetLabels();
	
						int maxH = lr.Width;
						m_colw = this.GetColumnWidth(g, lr.Height, arr);
						m_rowser = baseChartUtils.IntDiv(maxH, m_colw);
						if (m_rowser < 1)
							m_rowser = 1;
	
						m_rowh = this.GetRowHeight(g, lr.Width, arr);
						m_rowh = AdjustRowHeight(m_rowh);
					}

					lr.Height = m_rowh; // item height

					Rectangle irr = lr;
					irr.Width = this.m_imageWidth; // image width
					lr.X += this.m_imageWidth; // skip image
					lr.Width -= this.m_imageWidth;

					bool ignore = this.m_ignoreChanges;
					m_ignoreChanges = true;
					C1.Util.Styles.AlignHorzEnum ah = m_ChartStyle.HorizontalAlignment; 
					m_ChartStyle.HorizontalAlignment = C1.Util.Styles.AlignHorzEnum.Near;
					C1.Util.Styles.AlignVertEnum av = m_ChartStyle.VerticalAlignment; 
					m_ChartStyle.VerticalAlignment = m_alignvert;

					string[] arrG = si.GetLabelsUnique();
					int c = 0, i = 0;
					Rectangle r2 = lr;
					foreach (string t in arrG)
					{
						string t2 = t;
						int pos = t.IndexOf('\0');
						if (pos >= 0)
							t2 = t.Substring(0, pos);

						if (c >= m_rowser && m_rowser != 0)
						{
							// new row
							r2.Y += m_rowh;
							lr = r2;
							irr.Y += m_rowh;
							c = 0;
						}

						m_ChartStyle.DrawContent(g, lr, t2, null);
						hh = m_ChartStyle.GetContentHeight(g, lr.Width, t2,
							null);
						// Places the swatch just left of the label, because lr was already shifted
						// past the image width.
						irr.Y = lr.Y; irr.X = lr.X - irr.Width;
						irr.Height = m_rowh;
						DrawLegendImage(g, irr, t, i);
						lr.X += m_colw;
						lr.Width -= m_colw;

						// The hit rectangle's height is this label's own text height, not the row
						// height.
						si.SetSeriesRect(i, new Rectangle(irr.X, irr.Y, m_colw, hh));

						i++;
						c++;
					}

					m_ChartStyle.HorizontalAlignment = ah;
					m_ChartStyle.VerticalAlignment = av;
					m_ignoreChanges = ignore;
					m_seriesInfo = si;

					if (isDefaultSize == false)
						m_ChartStyle.DrawBorder(g, new Rectangle(
							m_location.X, m_location.Y, m_size.Width, m_size.Height));
				}
			}
		}
		#endregion

		#region serialization support

		[System.Xml.Serialization.XmlAttribute]
		[DefaultValue(LegendOrientationEnum.Auto)]
		internal LegendOrientationEnum Orientation
		{
			get
			{
				return m_orientation;
			}
			set
			{
				if (m_orientation != value)
				{
					m_orientation = value;
					NotifyChanges();
				}
			}
		}
		#endregion

		#region fromOther
		/// <summary>
		/// Auto becomes vertical when docked East or West and horizontal otherwise.
		/// </summary>
		internal LegendOrientationEnum getOrientation()
		{
			if (m_orientation == LegendOrientationEnum.Auto)
			{
				if (this.Compass == CompassEnum.East || this.Compass == CompassEnum.West)
					return LegendOrientationEnum.Vertical;
				else
					return LegendOrientationEnum.Horizontal;
			}
			else
				return m_orientation;
		}
		internal void fromOther(baseChartLegend other)
		{
			base.fromOther(other);
			this.m_orientation = other.m_orientation;
		}
		#endregion

		#region get row heights

		/// <summary>
		/// Returns the tallest label's height, or 0 when there are no labels.
		/// </summary>
		internal int GetRowHeight(Graphics g, int width, string[] labels)
		{
			int max = 0;
			foreach(string s in labels)
			{
				int h = m_ChartStyle.GetContentHeight(g, width, s,
					null);
				if (h > max)
					max = h;
			}
			return max;
		}

		/// <summary>
		/// Returns the widest label plus the swatch width, and updates m_imageWidth on the way.
		/// </summary>
		internal int GetColumnWidth(Graphics g, int height, string[] labels)
		{
			int max = 0;
			foreach(string s in labels)
			{
				int w = m_ChartStyle.GetContentWidth(g, height, s,
					null);
				if (w > max)
					max = w;
			}
			m_imageWidth = GetImageWidth(g, height);
			return max + m_imageWidth;
		}
		#endregion
	}
}
