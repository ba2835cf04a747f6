/* baseChartStyle.cs
 * Look of a chart element (colours, font, border, alignment and rotation of its text) and
 * how it is drawn and measured; with the border, margins and the small types that
 * baseChartRect, the legend and the axes are built on.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Util.Styles;

namespace C1.Win.C1ChartBase
{
	// None is the default place of a title: at the top, centred (as North)
	public enum CompassEnum { North, South, East, West, None = North }

	internal enum regionCodeEnum { axisX = 1, axisY = 2, axisY2 = 3 }

	public enum LegendOrientationEnum { Auto, Horizontal, Vertical }

	public enum BorderStyleEnum { None, Solid }

	public interface iChartRect
	{
		void Invalidate();
		void Invalidate(Rectangle r);
		Size Size { get; }
	}

	public interface IChartSeriesInfo
	{
		int Count { get; }
		string[] GetLabels();
		string[] GetLabelsUnique();
		void SetSeriesRect(int series, Rectangle rect);
	}

	public class baseChartRectEventArgs : EventArgs
	{
		public readonly baseChartRect Rect;

		public baseChartRectEventArgs(baseChartRect rect)
		{
			Rect = rect;
		}
	}

	public delegate void baseChartRectEventHandler(object sender, baseChartRectEventArgs e);

	public class baseChartStyleEventArgs : EventArgs
	{
	}

	public delegate void baseChartStyleEventHandler(object sender, baseChartStyleEventArgs e);

	public class baseChartMargin
	{
		private int m_left, m_top, m_right, m_bottom;
		private baseChartRect m_owner;

		public baseChartMargin()
		{
		}

		public baseChartMargin(int top, int left, int bottom, int right)
		{
			m_top = top;
			m_left = left;
			m_bottom = bottom;
			m_right = right;
		}

		public int Left { get { return m_left; } set { m_left = value; changed(); } }
		public int Top { get { return m_top; } set { m_top = value; changed(); } }
		public int Right { get { return m_right; } set { m_right = value; changed(); } }
		public int Bottom { get { return m_bottom; } set { m_bottom = value; changed(); } }

		private void changed()
		{
			if (m_owner != null)
				m_owner.NotifyChanges();
		}

		internal void setOwner(baseChartRect owner)
		{
			m_owner = owner;
		}

		internal void fromOther(baseChartMargin other)
		{
			m_left = other.m_left;
			m_top = other.m_top;
			m_right = other.m_right;
			m_bottom = other.m_bottom;
		}

		// the larger margin of each side wins
		internal void Merge(baseChartMargin other)
		{
			if (other == null)
				return;
			m_left = Math.Max(m_left, other.m_left);
			m_top = Math.Max(m_top, other.m_top);
			m_right = Math.Max(m_right, other.m_right);
			m_bottom = Math.Max(m_bottom, other.m_bottom);
		}
	}

	public class ChartBorder
	{
		private baseChartStyle m_style;
		private BorderStyleEnum m_borderStyle = BorderStyleEnum.None;
		private Color m_color = Color.Black;
		private int m_thickness = 1;

		internal ChartBorder(baseChartStyle style)
		{
			m_style = style;
		}

		public BorderStyleEnum BorderStyle
		{
			get { return m_borderStyle; }
			set { m_borderStyle = value; m_style.OnStyleChanged(); }
		}

		public Color Color
		{
			get { return m_color; }
			set { m_color = value; m_style.OnStyleChanged(); }
		}

		public int Thickness
		{
			get { return m_thickness; }
			set { m_thickness = value; m_style.OnStyleChanged(); }
		}

		// sets the colour without raising StyleChanged (used while drawing)
		public void SetColorSilent(Color c)
		{
			m_color = c;
		}

		internal int width
		{
			get { return m_borderStyle == BorderStyleEnum.None ? 0 : m_thickness; }
		}
	}

	public class baseChartStyle
	{
		private Style m_style;
		private ChartBorder m_border;
		private bool m_isDefault;

		public event baseChartStyleEventHandler StyleChanged;

		internal baseChartStyle(Style style)
		{
			m_style = style;
			m_border = new ChartBorder(this);
		}

		internal void OnStyleChanged()
		{
			if (StyleChanged != null)
				StyleChanged(this, new baseChartStyleEventArgs());
		}

		private object get(string name, object def)
		{
			object o = m_style.GetAttribute(name);
			return o == null ? def : o;
		}

		private void set(string name, object value)
		{
			m_style.m_Atts[name] = value;
			OnStyleChanged();
		}

		public Style utilStyle()
		{
			return m_style;
		}

		public void replaceStyle(Style s)
		{
			m_style = s;
			OnStyleChanged();
		}

		public void setAsDefaultStyle()
		{
			setAsDefaultStyle(true);
		}

		public void setAsDefaultStyle(bool isDefault)
		{
			m_isDefault = isDefault;
		}

		public ChartBorder Border { get { return m_border; } }
		public Color BackColor { get { return (Color)get("BackColor", SystemColors.Control); } set { set("BackColor", value); } }
		public Color ForeColor { get { return (Color)get("ForeColor", Color.Black); } set { set("ForeColor", value); } }
		public Font Font { get { return (Font)get("Font", SystemFonts.DefaultFont); } set { set("Font", value); } }
		public bool Opaque { get { return (bool)get("Opaque", true); } set { set("Opaque", value); } }
		public RotationEnum Rotation { get { return (RotationEnum)get("Rotation", RotationEnum.Rotate0); } set { set("Rotation", value); } }
		public AlignHorzEnum HorizontalAlignment { get { return (AlignHorzEnum)get("AlignHorz", AlignHorzEnum.General); } set { set("AlignHorz", value); } }
		public AlignVertEnum VerticalAlignment { get { return (AlignVertEnum)get("AlignVert", AlignVertEnum.Center); } set { set("AlignVert", value); } }

		private bool vertical
		{
			get { return Rotation == RotationEnum.Rotate90 || Rotation == RotationEnum.Rotate270; }
		}

		// numbers go right, text goes left
		public AlignHorzEnum GetGeneralAlignment(string text)
		{
			double d;
			if (text != null && double.TryParse(text, out d))
				return AlignHorzEnum.Far;
			return AlignHorzEnum.Near;
		}

		public Rectangle GetInnermostRect(Rectangle r)
		{
			int b = m_border.width;
			r.Inflate(-b, -b);
			return r;
		}

		public Size GetContentSize(Graphics g, Size max, string text, object image)
		{
			if (text == null || text.Length == 0)
				return Size.Empty;
			SizeF sf = g.MeasureString(text, Font);
			Size sz = Size.Ceiling(sf);
			if (vertical)
				sz = new Size(sz.Height, sz.Width);
			if (max.Width > 0 && sz.Width > max.Width)
				sz.Width = max.Width;
			if (max.Height > 0 && sz.Height > max.Height)
				sz.Height = max.Height;
			return sz;
		}

		public Size GetSize(Graphics g, Size max, string text, object image)
		{
			Size sz = GetContentSize(g, max, text, image);
			int b = 2 * m_border.width;
			return new Size(sz.Width + b, sz.Height + b);
		}

		public int GetContentWidth(Graphics g, int height, string text, object image)
		{
			return GetContentSize(g, new Size(0, height), text, image).Width;
		}

		public int GetContentHeight(Graphics g, int width, string text, object image)
		{
			return GetContentSize(g, new Size(width, 0), text, image).Height;
		}

		public void Draw(Graphics g, Rectangle r, string text, object image)
		{
			DrawNoBorder(g, r, text, image);
			DrawBorder(g, r);
		}

		public void DrawNoBorder(Graphics g, Rectangle r, string text, object image)
		{
			if (Opaque)
			{
				using (SolidBrush b = new SolidBrush(BackColor))
					g.FillRectangle(b, r);
			}
			DrawContent(g, GetInnermostRect(r), text, image);
		}

		public void DrawBorder(Graphics g, Rectangle r)
		{
			int b = m_border.width;
			if (b <= 0)
				return;
			using (Pen p = new Pen(m_border.Color, b))
			{
				p.Alignment = PenAlignment.Inset;
				g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
			}
		}

		// draws the text aligned in r (alignment in screen terms), turned by Rotation
		public void DrawContent(Graphics g, Rectangle r, string text, object image)
		{
			if (text == null || text.Length == 0)
				return;
			Size sz = GetContentSize(g, Size.Empty, text, image);
			AlignHorzEnum ha = HorizontalAlignment;
			if (ha == AlignHorzEnum.General)
				ha = GetGeneralAlignment(text);
			int x = r.X, y = r.Y;
			if (ha == AlignHorzEnum.Center)
				x += (r.Width - sz.Width) / 2;
			else if (ha == AlignHorzEnum.Far)
				x = r.Right - sz.Width;
			AlignVertEnum va = VerticalAlignment;
			if (va == AlignVertEnum.Center)
				y += (r.Height - sz.Height) / 2;
			else if (va == AlignVertEnum.Bottom)
				y = r.Bottom - sz.Height;
			GraphicsState state = g.Save();
			using (SolidBrush b = new SolidBrush(ForeColor))
			{
				switch (Rotation)
				{
					case RotationEnum.Rotate90:
						g.TranslateTransform(x + sz.Width, y);
						g.RotateTransform(90);
						break;
					case RotationEnum.Rotate180:
						g.TranslateTransform(x + sz.Width, y + sz.Height);
						g.RotateTransform(180);
						break;
					case RotationEnum.Rotate270:
						g.TranslateTransform(x, y + sz.Height);
						g.RotateTransform(270);
						break;
					default:
						g.TranslateTransform(x, y);
						break;
				}
				g.DrawString(text, Font, b, 0, 0);
			}
			g.Restore(state);
		}
	}
}
