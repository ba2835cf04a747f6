/*
 * Draws one color swatch with an optional text label beside it, for use as a list or template
 * element. Two layouts drive it: the color box layout places and sizes the swatch, and the label
 * layout places the text. Measure, OnPaint and ScaleElement all read these layouts. The
 * ColorBoxSize, ColorBoxLayout, LabelLayout and ShowColorName setters replace or change them and
 * flag the parent's layout as updated, so the parent measures again. New instances start from
 * shared static defaults: a 30-pixel, left-aligned box and a label that starts 34 pixels in from
 * the left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements.Templates
{
	public class UIColorItem : UIControl
	{
		#region Data members
		/// <summary>
		/// Default swatch width in pixels; UIColorSet also uses it as its default cell width.
		/// </summary>
		internal static int m_colorBoxWidth = 30;		
		/// <summary>
		/// Gap between the swatch and the label; the label's left margin is this gap plus the box
		/// width, so 4 + 30 = 34 by default.
		/// </summary>
		internal static int m_colorLabelMarginX = 4;		
		internal static ElementLayout m_defaultColorBoxLayout = new ElementLayout(0) { Width = m_colorBoxWidth, HorizontalAlignment = HAlignment.Left };
		internal static ElementLayout m_defaultColorLabelLayout = new ElementLayout(new Thickness(m_colorLabelMarginX + m_colorBoxWidth, 0, 0, 0));
		
		protected Pen m_blackPen;
		protected Pen m_whitePen;
		/// <summary>
		/// Both layouts start as the shared static defaults until a setter or OnColorBoxSizeChanged
		/// replaces them.
		/// </summary>
		private ElementLayout m_colorBoxLayout = m_defaultColorBoxLayout;
		private ElementLayout m_labelLayout = m_defaultColorLabelLayout;
		private Color m_color = Color.Empty;
		private bool m_bShowColorName = true;
		#endregion

		public UIColorItem()
		{
			// The dark gray pen draws the swatch outline and, for an empty color, the cross; the
			// white pen draws the inner border of a filled swatch.
			m_blackPen = new Pen(Color.FromArgb(60, 60, 60));
			m_whitePen = new Pen(Color.White);
		}
		
		/// <summary>
		/// The pens are disposed only when disposing, but both references are set to null in either
		/// case before the base class runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(m_blackPen != null) m_blackPen.Dispose();
				if(m_whitePen != null) m_whitePen.Dispose();
			}
			m_blackPen = null;
			m_whitePen = null;
			base.Dispose(disposing);
		}

		public Color Color
		{
			get {return m_color;}
			set 
			{
				// Repaints only on an actual change; the measured size doesn't depend on the
				// color, so no layout update is flagged.
				if(m_color != value)
				{
					m_color = value;
					Invalidate();
				}
			}
		} 

		#region UIElement overrides
		/// <summary>
		/// Starts from the swatch size plus the margin on its aligned side. When this element
		/// stretches in either direction and the name is shown, the result then grows to fit the
		/// text. Example: a 30-wide, left-aligned box with zero margin and 50-pixel text, under the
		/// default label layout, measures 34 + 50 = 84 wide, because the label margin replaces the
		/// box width.
		/// </summary>
		protected internal override Size Measure(Graphics gx, Size availableSize)
		{
			Size sz = m_colorBoxLayout.Size;
			if(m_colorBoxLayout.HorizontalAlignment == HAlignment.Stretch)
			{
				sz.Width = availableSize.Width;
			}
			else if(m_colorBoxLayout.HorizontalAlignment == HAlignment.Left)
			{
				sz.Width += m_colorBoxLayout.Margin.Left;
			}
			else if(m_colorBoxLayout.HorizontalAlignment == HAlignment.Right)
			{
				sz.Width += m_colorBoxLayout.Margin.Right;
			}

			if(m_colorBoxLayout.VerticalAlignment == VAlignment.Stretch)
			{
				// When the available height equals UIListView.MAX_CONTENT_SIZE, a stretched box
				// takes one font line instead of that height.
				sz.Height = availableSize.Height == UIListView.MAX_CONTENT_SIZE ? FontHeight : availableSize.Height;
			}
			else if(m_colorBoxLayout.VerticalAlignment == VAlignment.Top)
			{
				sz.Height += m_colorBoxLayout.Margin.Top;
			}
			else if(m_colorBoxLayout.VerticalAlignment == VAlignment.Bottom)
			{
				sz.Height += m_colorBoxLayout.Margin.Bottom;
			}

			if(HorizontalAlignment == HAlignment.Stretch || VerticalAlignment == VAlignment.Stretch)
			{ // if we know size, don't count with text size
				if(m_bShowColorName)
				{
					string text = Text;
					if(!string.IsNullOrEmpty(text))
					{
						Size textSize = MeasureString(gx, Text);
						// if horizontal color box layout is stretch, and the text is bigger, then use full width
						if(m_colorBoxLayout.HorizontalAlignment == HAlignment.Stretch)
						{
							if(sz.Width < textSize.Width) sz.Width = textSize.Width;
						}
						else
						{
							// With the default label layout, the horizontal margin already holds
							// the box width plus the gap, so this sum covers both the swatch and
							// the text.
							sz.Width = m_labelLayout.Margin.Horizontal + textSize.Width;
						}

						if(textSize.Height > sz.Height)
						{
							sz.Height = textSize.Height;
						}
					}
				}
				else if(sz.Height == 0) sz.Height = FontHeight;
			}
			return CorrectMeasure(sz);
		}
		#endregion

		public bool ShowColorName
		{
			get { return m_bShowColorName; }
			set
			{
				if(m_bShowColorName != value)
				{
					m_bShowColorName = value;
					// Showing or hiding the name changes the measured size, so the parent is
					// flagged to lay out again as well as repaint.
					if(Parent != null) Parent.SetFlags(ElementInternalFlags.LayoutUpdated, true);
					Invalidate();
				}
			}
		}

		public Size ColorBoxSize
		{
			get { return m_colorBoxLayout.Size; }
			set
			{
				OnColorBoxSizeChanged(value);
			}
		}

		/// <summary>
		/// Returns false and changes nothing when the requested size already matches; a zero width
		/// or height counts as matching a side that already stretches. Otherwise a zero width makes
		/// the box stretch horizontally and a zero height makes it stretch vertically, while fixed
		/// heights are centered. The label moves to start 4 pixels past the new width. The
		/// ColorBoxSize setter ignores the return value.
		/// </summary>
		internal virtual bool OnColorBoxSizeChanged(Size sz)
		{
			if(sz.Width == m_colorBoxLayout.Width || (sz.Width == 0 && m_colorBoxLayout.HorizontalAlignment == HAlignment.Stretch))
			{
				if(sz.Height == m_colorBoxLayout.Height || (sz.Height == 0 && m_colorBoxLayout.VerticalAlignment == VAlignment.Stretch))
				{
					return false;
				}
			}
			m_colorBoxLayout = new ElementLayout(sz.Width == 0 ? HAlignment.Stretch : HAlignment.Left, sz.Height == 0 ? VAlignment.Stretch : VAlignment.Center, 0, 0, 0, 0, sz.Width, sz.Height);
			m_labelLayout = new ElementLayout(new Thickness(m_colorLabelMarginX + sz.Width, 0, 0, 0));
			if(Parent != null) Parent.SetFlags(ElementInternalFlags.LayoutUpdated, true);
			return true;
		}

		public ElementLayout ColorBoxLayout
		{
			get { return m_colorBoxLayout; }
			set
			{
				m_colorBoxLayout = value;
				if(Parent != null) Parent.SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}
		}

		public ElementLayout LabelLayout
		{
			get { return m_labelLayout; }
			set
			{
				m_labelLayout = value;
				if(Parent != null) Parent.SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}
		}
		
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Graphics gx = e.Graphics;
			// If the swatch fills the whole height, one pixel is taken off, so the outline's
			// bottom edge (DrawRectangle draws it at Top + Height) stays inside the element.
			Rectangle rcImage = m_colorBoxLayout.GetBounds(rect);
			if(rect.Height == rcImage.Height) rcImage.Height = rect.Height - 1;
			if(rcImage.IntersectsWith(e.ClipRectangle))
			{
				if(!Color.IsEmpty)
				{
					using(Brush brush = new SolidBrush(Color))
					{				
						// The fill is inset by 1 pixel on every side and outlined in white, then
						// the full box is outlined in dark gray.
						Rectangle rectFill = rcImage;
						rectFill.Inflate(-1,-1);
						gx.FillRectangle(brush, rectFill);
						gx.DrawRectangle(m_whitePen, rectFill);
						gx.DrawRectangle(m_blackPen, rcImage);
					}
				}
				else
				{
					// An empty color is shown as an outlined box crossed by both diagonals.
					gx.DrawRectangle(m_blackPen, rcImage);
					gx.DrawLine(m_blackPen, rcImage.Left, rcImage.Top, rcImage.Right, rcImage.Bottom);
					gx.DrawLine(m_blackPen, rcImage.Left, rcImage.Bottom, rcImage.Right, rcImage.Top);
				}
			}
			// The label is drawn whether or not the swatch passed the clip test above.
			if(ShowColorName && !String.IsNullOrEmpty(Text))
			{
				Rectangle rHead = m_labelLayout.GetBounds(rect);
				DrawString(gx, Text, new Rectangle(rHead.Left, rHead.Top, rHead.Width, rHead.Height));
			}
		}

		/// <summary>
		/// Both layouts scale with the element unless no bounds are specified.
		/// </summary>
		protected override void ScaleElement (SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement (factor, specified);
			if(specified != BoundsSpecified.None)
			{
				m_colorBoxLayout.Scale(factor.Width, factor.Height);
				m_labelLayout.Scale(factor.Width, factor.Height);
			}
		}
		
		/// <summary>
		/// Ignores the passed appearance and style; it only sets a DPI-scaled 2-pixel padding and
		/// centered text.
		/// </summary>
		internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
		{
			Padding = new Thickness(Constants.DPIScaleX(2));
			TextAlignment = Drawing.Alignment.MiddleCenter;
		}
	}
}
