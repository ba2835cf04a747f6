/*
 * Extends the color item into a palette: a horizontal strip of equal cells, one per entry in
 * ColorList, with an optional name line above it and a highlighted cell for SelectedIndex.
 * Measure, GetCellAtPoint and OnPaint each take the cell size from ColorBoxSize and treat a zero
 * height as a square cell. GetCellAtPoint and OnPaint also both offset the strip down when the
 * name is shown, so the hit test and the painting must change together. This class never assigns
 * SelectedIndex itself; GetCellAtPoint only reports which index lies under a point.
 */
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements;
using System.Collections.Generic;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements.Templates
{
	public class UIColorSet: UIColorItem
	{
		protected Pen m_darkSelectedPen;
		protected Pen m_lightSelectedPen;
		private List<Color> m_colorList;

		private int m_selectedIndex;

		public UIColorSet()
		{
			// -1 leaves every cell unhighlighted, since no index in the paint loop equals it.
			m_selectedIndex = -1;
			int penWidth = 1.ToDeviceDependentInt() + 1;
			m_darkSelectedPen = new Pen(Color.FromArgb(60, 60, 60), penWidth);
			m_lightSelectedPen = new Pen(Color.FromArgb(240, 240, 240), penWidth);

			// The label sits at the top and the cells at the bottom, 30 wide by 25 high; OnPaint
			// computes its positions from rect and ColorBoxSize rather than from these layouts.
			LabelLayout = new ElementLayout(HAlignment.Left, VAlignment.Top, m_colorLabelMarginX + m_colorBoxWidth, 0, 0, 0, 0, 0);
			ColorBoxLayout = new ElementLayout(HAlignment.Left, VAlignment.Bottom, 0, 0, 0, 0, m_colorBoxWidth, 25);
		}
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(m_darkSelectedPen != null) m_darkSelectedPen.Dispose();
				if(m_lightSelectedPen != null) m_lightSelectedPen.Dispose();
			}
			m_darkSelectedPen = null;
			m_lightSelectedPen = null;
			base.Dispose (disposing);
		}

		/// <summary>
		/// A zero height becomes 20 device-dependent pixels instead of stretching, and a zero width
		/// is kept as given. The existing box margin carries over. False is returned only when the
		/// adjusted size equals the current one.
		/// </summary>
		internal override bool OnColorBoxSizeChanged(Size sz)
		{
			if(sz.Height == 0) sz.Height = 20.ToDeviceDependentInt();
			if(sz == ColorBoxLayout.Size) return false;
			Thickness margin = ColorBoxLayout.Margin;
			LabelLayout = new ElementLayout(HAlignment.Left, VAlignment.Top, m_colorLabelMarginX + sz.Width, 0, 0, 0, 0, 0); 
			ColorBoxLayout = new ElementLayout(HAlignment.Left, VAlignment.Bottom, margin, sz);
			if(Parent != null) Parent.SetFlags(ElementInternalFlags.LayoutUpdated, true);
			return true;
		}
		#region UIElement overrides
		protected internal override Size Measure(Graphics gx, Size availableSize)
		{
			// Without a list the strip is one cell wide; with a list it is the cell width times
			// the count, so an empty list measures 0 wide. Example: 30-pixel cells and 5 colors
			// give 150.
			Size sz = ColorBoxSize;
			
			if(ColorList != null) 
			{
				Size szColor = ColorBoxSize;
				sz.Width = szColor.Width*ColorList.Count;
			}

			if(sz.Height == 0) sz.Height = ColorBoxSize.Width;

			// Text counts only when neither direction stretches. The width becomes the larger of
			// strip and text, and the height grows by the text height plus a 1-pixel gap. Example:
			// a 150 by 25 strip with 40 by 16 text measures 150 by 42.
			if(HorizontalAlignment != HAlignment.Stretch && VerticalAlignment != VAlignment.Stretch)
			{ // if we know size, don't count with text size
				if(ShowColorName)
				{
					string text = Text;
					if(!string.IsNullOrEmpty(text))
					{
						Size textSize = MeasureString(gx, text);
						// if the text is wider than the color boxes, use the text width
						if(textSize.Width > sz.Width) sz.Width = textSize.Width;
						sz.Height += (textSize.Height + 1);
					}
				}
			}
			return CorrectMeasure(sz);
		}

		#endregion

		/// <summary>
		/// Hit test in the coordinates of Bounds. The strip starts inside the padding and, when the
		/// name is shown, one font line plus 1 pixel lower, the same offset OnPaint uses. A null
		/// list counts as one cell. Example: Bounds.Left 10, left padding 2 and 30-wide cells put
		/// pX 75 in cell (75 - 12) / 30 = 2. Points outside the strip, and every point when the
		/// cell width is 0, give -1.
		/// </summary>
		protected internal virtual int GetCellAtPoint(int pX, int pY)
		{
			int itemWidth, itemHeight, itemY, itemX, count;
			Size colorSize = ColorBoxSize;

			itemWidth = colorSize.Width;
			itemHeight = ColorBoxSize.Height;
			itemX = 0;
			itemY = ShowColorName ? FontHeight + 1 : 0;
			count = ColorList != null ? ColorList.Count : 1;

			if(itemHeight == 0) itemHeight = itemWidth;
			itemX += Bounds.Left + Padding.Left;
			itemY += Bounds.Top + Padding.Top;
			if((pX >= itemX) && (pX < (itemX + (count * itemWidth))) &&
				(pY >= itemY) && (pY < (itemY + itemHeight)))
			{
				return (pX - itemX) / itemWidth;
			}
			return -1;
		}

		/// <summary>
		/// Only assigning a different list repaints; changing entries of the current list does not
		/// invalidate by itself.
		/// </summary>
		public List<Color> ColorList
		{
			get { return m_colorList; }
			set 
			{
				if(m_colorList != value)
				{
					m_colorList = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Not range-checked; a value outside the list highlights nothing.
		/// </summary>
		public int SelectedIndex
		{
			get {return m_selectedIndex;}
			set 
			{
				if(m_selectedIndex != value)
				{
					m_selectedIndex = value;
					Invalidate();
				}
			}
		}


		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Graphics gx = e.Graphics;
			int x = rect.Left;
			int y = rect.Top;				

			if(ShowColorName)
			{
				// The name line is drawn whenever ShowColorName is set, even with empty text, and
				// it pushes the strip down by FontHeight + 1.
				DrawString(gx, Text, new Rectangle(x, y, rect.Width, FontHeight));
				y += (FontHeight + 1);
			}

			if(this.ColorList != null)
			{
				// Cells start 1 pixel in from x, where the outline drawn after the loop begins.
				int posX = x + 1;

				int itemWidth, itemHeight;
				Size colorSize = ColorBoxSize;

				itemWidth = colorSize.Width;
				Size colorSize0 = ColorBoxSize;
				itemHeight = colorSize0.Height;
				if(itemHeight == 0) itemHeight = ColorBoxSize.Width;

				for(int colorIndex = 0;colorIndex < this.ColorList.Count;colorIndex++)
				{				
					Color colorValue = this.ColorList[colorIndex];
					using(Brush brush = new SolidBrush(colorValue))
					{				
						gx.FillRectangle(brush, posX, y, itemWidth, itemHeight - 1);
					}
					if(SelectedIndex == colorIndex)
					{
						// The highlight pen contrasts with the cell: an RGB average above 128 gets
						// the dark pen, any other the light one. Example: yellow (255, 255, 0)
						// averages 170 and gets the dark pen.
						int average = (colorValue.R + colorValue.G + colorValue.B)/3;
						gx.DrawRectangle(average > 128 ? m_darkSelectedPen : m_lightSelectedPen, posX, y, itemWidth - 2, itemHeight - 2);
					}				
					posX += itemWidth;
				}
				// One outline around the whole strip, starting one pixel above the cells.
				gx.DrawRectangle(m_blackPen, x, y - 1, ColorList.Count * itemWidth, itemHeight);
			}
		}
		
		internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
		{
			Padding = new Thickness(Constants.DPIScaleX(2));
			TextAlignment = Drawing.Alignment.MiddleCenter;
		}

	}
}
