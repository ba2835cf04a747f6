/*
 * Models one rectangular chart element (text, style, visibility, compass side and margins) and
 * lays it out inside a containing rectangle. AutoPosition calls GetContentPosition, which treats
 * negative SizeDefault and LocationDefault parts as unset and fills them from GetContentSize and
 * the compass. AdjustContainingRect then removes the placed area from the remaining space, and
 * Draw paints through the style. Property changes and style changes go through NotifyChanges,
 * which raises RectChanged and invalidates the owner unless m_ignoreChanges is set.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using C1.Util.Styles;

namespace C1.Win.C1ChartBase
{
	public class baseChartRect : iChartRect
	{
		protected internal baseChartStyle m_ChartStyle;
		protected internal bool m_visible;
		protected internal iChartRect m_owner;
		protected internal CompassEnum m_compass;
		protected internal bool m_ignoreChanges;
		protected internal string m_text = "";
		/// <summary>
		/// m_location and m_size hold the laid-out rectangle written by AutoPosition. The -1 in the
		/// default fields means "not given", so GetContentPosition computes that part.
		/// </summary>
		protected internal Point m_location = new Point(-1, -1);
		protected internal Point m_locationDefault = new Point(-1, -1);
		protected internal Size m_size = new Size(-1, -1);
		protected internal Size m_sizeDefault = new Size(-1, -1);
		/// <summary>
		/// m_rectMargin is a pixel cap and m_rectMarginPercent is a percentage of the smaller owner
		/// side; _calculateRectMargin combines them.
		/// </summary>
		protected internal int m_rectMargin = 25;
		protected internal int m_rectMarginPercent = 5;
		protected internal bool m_sizeWithBorders = true;
		internal int m_regionCode;

		internal baseChartMargin m_margin = new baseChartMargin();
		/// <summary>
		/// Copies the requested defaults, text, visibility, compass and margins, but not the
		/// computed m_location/m_size or the style; a null argument changes nothing.
		/// </summary>
		internal void fromOther(baseChartRect other)
		{			
			if (other == null) return;

			m_text = other.Text;
            m_locationDefault = other.m_locationDefault;
            m_sizeDefault = other.m_sizeDefault;
            m_visible = other.m_visible;
            m_compass = other.m_compass;
			m_margin.fromOther(other.m_margin);
		}

		public baseChartRect()
		{
			m_margin.setOwner(this);
		}

		internal baseChartRect(iChartRect owner)
		{
			m_margin.setOwner(this);
			m_owner = owner;
		}

		internal void setOwner(iChartRect owner) { m_owner = owner; }

		internal int intDiv(int num, int dvr)
		{
			return baseChartUtils.IntDiv(num, dvr);
		}

		internal int half(int num)
		{
			return baseChartUtils.Half(num);
		}

		internal int asInt(float fval)
		{
			return baseChartUtils.AsInt(fval);
		}

		internal int asInt(double fval)
		{
			return baseChartUtils.AsInt(fval);
		}

		internal RectangleF asRectF(Rectangle r)
		{
			return new RectangleF(r.X, r.Y, r.Width, r.Height);
		}

		internal C1.Win.C1Chart.PointF asPointF(Point p)
		{
			return new C1.Win.C1Chart.PointF(p.X, p.Y);
		}

		/// <summary>
		/// Subscribing to StyleChanged routes style edits through OnStyleChanged to NotifyChanges;
		/// a null style leaves no subscription.
		/// </summary>
		public baseChartRect(baseChartStyle c1Style, iChartRect owner)
		{
			m_owner = owner;
			m_ChartStyle = c1Style;
			if (m_ChartStyle != null)
			{
				m_ChartStyle.StyleChanged += new baseChartStyleEventHandler(OnStyleChanged);
			}
			m_margin.setOwner(this);
		}

		/// <summary>
		/// c1Style is dereferenced when subscribing, so it must be non-null. The old subscription
		/// is removed first so one rect never listens to two styles.
		/// </summary>
		internal virtual void setStyle(baseChartStyle c1Style)
		{
			if (m_ChartStyle != null)
			{
				// A new delegate with the same target and method compares equal, so this removes
				// the handler added earlier.
				m_ChartStyle.StyleChanged -= new baseChartStyleEventHandler(OnStyleChanged);
				m_ChartStyle = null;
			}
			m_ChartStyle = c1Style;
			m_ChartStyle.StyleChanged += new baseChartStyleEventHandler(OnStyleChanged);
		}

		internal virtual void replaceContext(baseChartStyle styleInNewContext)
		{
			m_ChartStyle.replaceStyle(styleInNewContext.utilStyle());
		}

		#region Event stuff

		public event baseChartRectEventHandler RectChanged;
		/// <summary>
		/// Raises RectChanged, then asks the owner to repaint everything; both steps are skipped
		/// while m_ignoreChanges is true.
		/// </summary>
		public virtual void OnRectChanged(baseChartRectEventArgs e)
		{
			if (!m_ignoreChanges)
			{
				if (RectChanged != null) RectChanged(this, e);
				if (m_owner != null) m_owner.Invalidate();
			}
		}

		public virtual void NotifyChanges()
		{
			if (!m_ignoreChanges)
			{
				baseChartRectEventArgs cea = new baseChartRectEventArgs(this);
				OnRectChanged(cea);
			}
		}

		#endregion //Event stuff

		#region Misc methods and properties

		/// <summary>
		/// Returns 0 when the flag is off or the point lies outside _rect. Only m_visible is
		/// tested, not the style check made by Visible.
		/// </summary>
		internal virtual int getRegionCode(int XCoord, int YCoord)
		{
			int code = 0;
			if (m_visible)
			{
				if (_rect.Contains(XCoord, YCoord))
				{
					code = m_regionCode;
				}
			}
			return code;
		}

		internal int _left
		{
			get
			{
				return m_location.X;
			}
			set
			{
				// Moves the left edge while keeping the right edge fixed: X=10, Width=50, set to
				// 15 gives n=5, X=15, Width=45, right still 60.
				int n = value - m_location.X;
				m_location.X += n;
				m_size.Width -= n;
			}
		}

		internal int _right
		{
			get
			{
				return m_location.X + m_size.Width;
			}
			set
			{
				// Only the width changes, so the left edge stays where it is.
				int n = value - (m_location.X + m_size.Width);
				m_size.Width += n;
			}
		}

		internal int _top
		{
			get
			{
				return m_location.Y;
			}
			set
			{
				// Same as _left: the top edge moves and the bottom edge stays fixed.
				int n = value - m_location.Y;
				m_location.Y += n;
				m_size.Height -= n;
			}
		}

		internal int _bottom
		{
			get
			{
				return m_location.Y + m_size.Height;
			}
			set
			{
				int n = value - (m_location.Y + m_size.Height);
				m_size.Height += n;
			}
		}

		internal int _x
		{
			get
			{
				return m_location.X;
			}
			set
			{
				m_location.X = value;
			}
		}

		internal int _y
		{
			get
			{
				return m_location.Y;
			}
			set
			{
				m_location.Y = value;
			}
		}

		internal int _width
		{
			get
			{
				return m_size.Width;
			}
			set
			{
				m_size.Width = value;
			}
		}

		internal int _height
		{
			get
			{
				return m_size.Height;
			}
			set
			{
				m_size.Height = value;
			}
		}

		internal int _centerX
		{
			get
			{
				// Shifting right by one halves the width, rounding down for non-negative widths:
				// X=10, Width=7 gives 13.
				return m_location.X + (m_size.Width >> 1); // Half(Width)
			}
		}

		internal int _centerY
		{
			get
			{
				return m_location.Y + (m_size.Height >> 1); //Half(Height);
			}
		}

		internal Rectangle _rect
		{
			get
			{
				return new Rectangle(m_location.X, m_location.Y, m_size.Width, m_size.Height);
			}
		}

		internal Rectangle _innerRect
		{
			get
			{
				// Needs m_ChartStyle to be set.
				return m_ChartStyle.GetInnermostRect(_rect);
			}
		}

		internal virtual int _calculateRectMargin(int width, int height)
		{
			// Percentage of the smaller side using integer division, capped at m_rectMargin. For
			// 800x400 at 5%: 5*400/100=20, kept. For 800x600: 30, capped to 25.
			int margin = m_rectMarginPercent;
			if (width > height)
			{
				margin *= height;
			}
			else
			{
				margin *= width;
			}
			margin /= 100;
            if (margin > m_rectMargin) margin = m_rectMargin;
			return margin;
		}

		#endregion //Misc methods and properties

		#region Publicly available properties

		[XmlAttribute()]
		public CompassEnum Compass
		{
			get
			{
				return m_compass;
			}
			set
			{
				if (m_compass != value)
				{
					m_compass = value;
					NotifyChanges();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point Location
		{
			get
			{
				return m_location;
			}
			set
			{
				// Writes m_locationDefault, not m_location. The drawn position changes only at the
				// next AutoPosition, and NotifyChanges fires only if a coordinate differs.
				// LocationDefault's setter comes here too.
				bool hasChanged = false;
				if (value.X != m_locationDefault.X)
				{
					m_locationDefault.X = value.X;
					hasChanged = true;
				}
				if (value.Y != m_locationDefault.Y)
				{
					m_locationDefault.Y = value.Y;
					hasChanged = true;
				}
				if (hasChanged)
				{
					NotifyChanges();
				}
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Size Size
		{
			get
			{
				return m_size;
			}
			set
			{
				// Like Location, this stores the requested size in m_sizeDefault. The laid-out
				// m_size is set by AutoPosition.
				bool hasChanged = false;
				if (value.Width != m_sizeDefault.Width)
				{
					m_sizeDefault.Width = value.Width;
					hasChanged = true;
				}
				if (value.Height != m_sizeDefault.Height)
				{
					m_sizeDefault.Height = value.Height;
					hasChanged = true;
				}
				if (hasChanged)
				{
					NotifyChanges();
				}
			}
		}

		[XmlAttribute()]
		public Point LocationDefault
		{
			get
			{
				return m_locationDefault;
			}
			set
			{
				Location = value;
			}
		}

		[XmlAttribute()]
		public Size SizeDefault
		{
			get
			{
				return m_sizeDefault;
			}
			set
			{
				Size = value;
			}
		}

		[XmlAttribute()]
		[DefaultValue("")]
		public string Text
		{
			get
			{
				return m_text;
			}
			set
			{
				if (m_text != value)
				{
					m_text = value;
					NotifyChanges();
				}
			}
		}

		public baseChartStyle Style
		{
			get
			{
				return m_ChartStyle;
			}
		}

		[XmlAttribute()]
		[DefaultValue(false)]
		public bool Visible
		{
			get
			{
				// Reports false without a style, even if the flag is set. The setter stores only
				// the flag.
				return m_visible && m_ChartStyle != null;
			}
			set
			{
				if (m_visible != value)
				{
					m_visible = value;
					NotifyChanges();
				}
			}
		}

		internal baseChartMargin Margins { get { return m_margin; } set { m_margin = value; NotifyChanges(); } }

		#endregion //Publicly available properties

		#region Virtual methods

		protected virtual CompassEnum GetTextCompass()
		{
			// Near maps to West and Far to East, except unrotated text at Top or Bottom, which
			// goes North or South. Center maps to North or South, and Center-Center throws.
			// General alignment is first resolved from the text by the style.
			CompassEnum compass = CompassEnum.North;

			AlignHorzEnum horzAlign = m_ChartStyle.HorizontalAlignment;
			AlignVertEnum vertAlign = m_ChartStyle.VerticalAlignment;
			RotationEnum textRotation = m_ChartStyle.Rotation;
			if (horzAlign == AlignHorzEnum.General)
			{
				horzAlign = m_ChartStyle.GetGeneralAlignment(Text);
			}
			// Text rotated 90 or 270 degrees in a corner goes to the side rather than the top or
			// bottom.
			bool vert = textRotation == RotationEnum.Rotate90 || textRotation == RotationEnum.Rotate270;
			switch (horzAlign)
			{
				case AlignHorzEnum.Near: // ===----
						switch (vertAlign)
						{
							case AlignVertEnum.Top: // ^---
								if (vert)
								{
									compass = CompassEnum.West;
								}
								else
								{
									compass = CompassEnum.North;
								}
								break;
							case AlignVertEnum.Center: // ^--
								compass = CompassEnum.West;
								break;
							case AlignVertEnum.Bottom: // ---v
								if (vert)
								{
									compass = CompassEnum.West;
								}
								else
								{
									compass = CompassEnum.South;
								}
								break;
						} //switch vertAlign
					
					break;
				case AlignHorzEnum.Center: // ===
					switch (vertAlign)
						{
							case AlignVertEnum.Top: // ^--
								compass = CompassEnum.North;
								break;
							case AlignVertEnum.Center: // --
                                throw new System.Exception("Cannot return CompassEnum value for Center-Center");
							case AlignVertEnum.Bottom: // --v
                                compass = CompassEnum.South;
								break;
						} //switch vertAlign

					break;
				case AlignHorzEnum.Far: // -----
                        switch (vertAlign)
						{
							case AlignVertEnum.Top: // ^---
								if (vert)
								{
									compass = CompassEnum.East;
								}
								else
								{
									compass = CompassEnum.North;
								}
								break;
							case AlignVertEnum.Center: // -^-
								compass = CompassEnum.East;
								break;
							case AlignVertEnum.Bottom:
								if (vert)
								{
									compass = CompassEnum.East;
								}
								else
								{
									compass = CompassEnum.South;
								}
								break;
						} //switch vertAlign

					break;
			} //switch horzAlign

			return compass;
		}

		protected virtual void OnStyleChanged(object sender, baseChartStyleEventArgs e)
		{
			NotifyChanges();
		}

		protected virtual Size GetContentSize(Graphics g, Size sz)
		{
			return GetContentSize(g, sz, Text);
		}

		protected virtual Size GetContentSize(Graphics g, Size rsz, string txt)
		{
			// Remark.
			// 1. User gives size
			//    Use this size as max rectangle (border + padding + content)
			// 2. User doesn't give size
			//    Try to find out which size to use
			//    - height is OK
			//    - width = rect(0,0).width - (LabelRectMargin * 2)
			//    Calculate size based on these values
			Size sz = SizeDefault;
			// When both default sides are positive, SizeDefault is returned as is, ignoring rsz
			// and the text. Otherwise missing sides become rsz minus the margin from m_owner's
			// size, and the style measures the text. m_sizeWithBorders picks the full size or the
			// content-only size.
			if (sz.Width <= 0 || sz.Height <= 0)
			{
				int LabelRectMargin = _calculateRectMargin(m_owner.Size.Width, m_owner.Size.Height);
				if (sz.Height <= 0)
				{
					sz.Height = rsz.Height - LabelRectMargin;
				}
				if (sz.Width <= 0)
				{
					sz.Width = rsz.Width - LabelRectMargin;
				}
                if (m_sizeWithBorders)
                {
                    sz = m_ChartStyle.GetSize(g, sz, txt, null);
                }
                else
                {
                    sz = m_ChartStyle.GetContentSize(g, sz, txt, null);
                }
			}

			return sz;
		}

		protected virtual int GetContentWidth(Graphics g, int height)
		{
			return GetContentWidth(g, height, Text);
		}

		protected virtual int GetContentWidth(Graphics g, int height, string txt)
		{
			// Zero width is passed as the available width; if no default width is set,
			// GetContentSize subtracts the margin from it before the style measures.
			Size sz = new Size(0, height);
			sz = GetContentSize(g, sz, txt);
			return sz.Width;
		}

		protected virtual int GetContentHeight(Graphics g, int width)
		{
			return GetContentHeight(g, width, Text);
		}

		protected virtual int GetContentHeight(Graphics g, int width, string txt)
		{
			Size sz = new Size(width, 0);
			sz = GetContentSize(g, sz, txt);
			return sz.Height;
		}

		protected virtual Rectangle GetContentPosition(Graphics g, Rectangle r)
		{
			// Negative default sides are replaced by the measured content size, then any unset
			// coordinate is placed by compass.
			int width = SizeDefault.Width;
			int height = SizeDefault.Height;
			int x = LocationDefault.X;
			int y = LocationDefault.Y;
			if (width < 0 || height < 0)
			{
				Size sz = GetContentSize(g, r.Size);
				if (width < 0)
				{
					width = sz.Width;
				}
				if (height < 0)
				{
					height = sz.Height;
				}
			}
            // Uses the owner's size, so m_owner must be set.
            int margin = _calculateRectMargin(m_owner.Size.Width, m_owner.Size.Height);
			if (x < 0 || y < 0)
			{
				// None and South center x in r, or use r.Left when too wide. Example:
				// r=(0,0,400,300), width 100 gives x=0+half(300)=150.
				if (m_compass == CompassEnum.None || m_compass == CompassEnum.South)
				{
					// use X centered if not defined
					if (x < 0)
					{
						if (width > r.Width)
						{
							x = r.Left;
						}
						else
						{
							x = r.Left + half(r.Width - width);
						}
					}
					// for horizontal axis only!!!
					if (y < 0)
					{
						// None puts y one margin below r.Top. South puts it one margin above
						// r.Bottom: Bottom 300, margin 15, height 40 gives y=245. If that is above
						// r.Top, y is clamped and height cut to r.Height.
						y = margin;
						if (m_compass == CompassEnum.South)
						{
							y = r.Bottom - y - height;
							if (y < r.Top)
							{
								y = r.Top;
								if (height > r.Height)
								{
									height = r.Height;
								}
							}
						}
						else
						{
							y += r.Top;
						}
					}
				}
				else
				{
					// use Y corresponding to compass if not defined
					if (x < 0)
					{
						if (width > r.Width)
						{
							x = r.Left;
						}
						else
						{
							x = margin;
							if (m_compass == CompassEnum.East)
							{
								x = r.Right - x - width;
								if (x < r.Left)
								{
									x = r.Left;
									if (width > r.Width)
									{
										width = r.Width;
									}
								}
							}
							else
							{
								x += r.Left;
							}
						}
					}
					// center the y
					if (y < 0)
					{
						// Centers vertically: Top 0, Bottom 300, height 40 gives half(260)=130; it
						// is clamped to r.Top.
						y = half(r.Top + r.Bottom - height);
						if (y < r.Top)
						{
							y = r.Top;
						}
					}
				}
			}
			return new Rectangle(x, y, width, height);
		}

		public virtual void AutoPosition(System.Drawing.Graphics g, System.Drawing.Rectangle r)
		{
			// Stores the computed rectangle directly into the fields, so no RectChanged is raised.
			r = GetContentPosition(g, r);
			m_location.X = r.X;
			m_location.Y = r.Y;
			m_size.Width = r.Width;
			m_size.Height = r.Height;
		}

		public virtual void Invalidate(Rectangle r)
		{
			if (m_owner != null)
			{
				m_owner.Invalidate(r);
			}
		}
		public virtual void Invalidate()
		{
			Rectangle r = new Rectangle(m_location.X, m_location.Y, m_size.Width, m_size.Height);
			Invalidate(r);
		}

		internal virtual void ApplyMargins(ref Rectangle r, int rectMargin)
		{
			// Starts with rectMargin on every side. The value tested against width is halved when
			// the width is under twice it, and likewise for height, then the result is merged with
			// m_margin.
			int vMargin = rectMargin;
			int hMargin = rectMargin;

			if (r.Width < (2 * vMargin))
			{
				vMargin = half(r.Width);
			}
			if (r.Height < (2 * hMargin))
			{
				hMargin = half(r.Height);
			}
			baseChartMargin margin = new baseChartMargin(hMargin, vMargin, hMargin, vMargin);
			margin.Merge(m_margin);
			// Caps each side at three eighths of the dimension (integer): width 100 gives 37, so
			// at least a quarter remains.
			int mx = 3 * r.Width / 8;
			int my = 3 * r.Height / 8;
			if (margin.Left > mx)
			{
				margin.Left = mx;
			}
			if (margin.Right > mx)
			{
				margin.Right = mx;
			}
			if (margin.Top > my)
			{
				margin.Top = my;
			}
			if (margin.Bottom > my)
			{
				margin.Bottom = my;
			}
			r.X += margin.Left;
			// Subtracting one less than the two margins keeps one extra pixel: width 100 with
			// 20+20 gives 61.
			r.Width -= margin.Left + margin.Right - 1;
			r.Y += margin.Top;
			r.Height -= margin.Top + margin.Bottom - 1;
		}
				
		protected virtual void ApplyMargins(ref Rectangle r)
		{
			ApplyMargins(ref r, _calculateRectMargin(_width, _height));
		}

		public virtual void AdjustContainingRect(ref Rectangle cr, Point location, Size size)
		{
			// Takes this element's area off cr according to compass. North moves cr's top to the
			// element's bottom: cr.Y=0, H=300, location.Y=10, height 30 gives d=40, so Y=40,
			// H=260. West does the same horizontally. South and East cut cr to the element's top
			// or left only when that size is positive. Other compass values leave cr unchanged.
			int d = 0;
			switch (m_compass)
			{
				default:
					break;

				case CompassEnum.North:
					d = location.Y + size.Height - cr.Y;
					cr.Y += d;
					cr.Height -= d;
					break;

				case CompassEnum.South:
					if (size.Height > 0)
					{
						cr.Height = location.Y - cr.Y;
					}
					break;

				case CompassEnum.East:
					if (size.Width > 0)
					{
						cr.Width = location.X - cr.X;
					}
					break;

				case CompassEnum.West:
					d = location.X + size.Width - cr.X;
					cr.X += d;
					cr.Width -= d;
					break;
			}
		}

		public virtual void AdjustContainingRect(ref Rectangle cr)
		{
			AdjustContainingRect(ref cr, m_location, m_size);
		}

		public virtual void Draw(Graphics g, Rectangle r)
		{
			// Uses the raw flag plus a style check, the same test as Visible. The style draws the
			// text only when the laid-out rectangle meets r.
			if (m_visible && m_ChartStyle != null)
			{
				Rectangle rc = new Rectangle(m_location.X, m_location.Y, m_size.Width, m_size.Height);
				if (rc.IntersectsWith(r))
				{
					m_ChartStyle.Draw(g, rc, m_text, null);
				}
			}
		}

		#endregion //Virtual methods

	} //public class baseChartRect
}
