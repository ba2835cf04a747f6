/*
 * Keeps the scroll and drag limits of a UIScrollView and uses them to clamp touch drags and to
 * pick where a scroll should come to rest. SetDocument must run first: it derives the limits from
 * the content origin, document size and cell size, and it can clear scroll directions that have
 * nothing to scroll. OnChangePos clamps a dragged position to the wider drag limits.
 * IsScrollingFinished and GetNearestSnapPoint align positions to m_snapSize. m_snapSize starts
 * empty, so there is no snapping until a caller sets it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements.Internals
{
	/// <summary>
	/// Being a struct, every assignment copies all fields, so changes made through a copy never
	/// reach the stored instance.
	/// </summary>
	struct AutoScrollValidator
	{
		public int maxScrollY;
		public int maxScrollX;

		private UIScrollView m_ScrollView;

		// bouncing
		private int maxDragY;
		/// <summary>
		/// Drag limits may lie beyond 0..maxScroll so a drag can overshoot and bounce back; they
		/// start at zero until SetDocument runs.
		/// </summary>
		private int minDragY;
		private int maxDragX;
		private int minDragX;

		public ScrollDirection m_scrollMode;
		public ScrollSnapMode SnapMode;
		public Size m_rDisplayArea;
		public Size m_snapSize;
		public bool EnableLoopScroll;
		public bool bBothSidesScroll;

		public bool CanScrollHorizontal()
		{
			return bBothSidesScroll || m_scrollMode == ScrollDirection.Horizontal;
		}

		public bool CanScrollVertical()
		{
			return bBothSidesScroll || m_scrollMode == ScrollDirection.Vertical;
		}

		public AutoScrollValidator(UIScrollView scrollView, ScrollDirection mode, System.Drawing.Size contentView)
		{
			m_ScrollView = scrollView;
			m_rDisplayArea = contentView;
			m_snapSize = Size.Empty;
			m_scrollMode = mode;

			maxDragY = minDragY = maxDragX = minDragX = 0;
			maxScrollY = maxScrollX = 0;

			SnapMode = ScrollSnapMode.None;
			EnableLoopScroll = false;
			// Both and BothSingle each enable both axes.
			bBothSidesScroll = m_scrollMode == ScrollDirection.Both || m_scrollMode == ScrollDirection.BothSingle;
		}

		public void SetDocument(System.Drawing.Point contentOrigin, System.Drawing.Size documentSize, System.Drawing.Size cellSize, BounceMode bounceMode, bool bLoopEnabled)
		{
			this.EnableLoopScroll = bLoopEnabled;
			if (bBothSidesScroll || m_scrollMode == ScrollDirection.Horizontal)
			{
				int startX = contentOrigin.X;
				// Ceiling division, so a partial cell counts: width 250 with cell 100 gives 3. A
				// zero cell width throws DivideByZeroException.
				int numX = (documentSize.Width + (cellSize.Width - 1)) / cellSize.Width;
				// maxScrollX
				if (contentOrigin.X > 0)
					maxScrollX = (numX - 1) * cellSize.Width;
				else
				{
					// Counts only whole cells that fit, capped at the cell count: display 240,
					// startX 0, cell 100 gives 2; a 350 document then yields maxScrollX
					// 350-200=150.
					int s = m_rDisplayArea.Width - startX;
					int numVisX = s / cellSize.Width;
					if (numVisX > numX)
						numVisX = numX;
					maxScrollX = documentSize.Width - numVisX * cellSize.Width;
				}

				bool bBounceX = (bounceMode & BounceMode.AlwaysHorizontal) == BounceMode.AlwaysHorizontal;
				if((bounceMode & BounceMode.Horizontal) == BounceMode.Horizontal && documentSize.Width > m_rDisplayArea.Width)
					bBounceX = true;

				if (bBounceX)
				{
					int halfCellX = cellSize.Width / 2;
					// With document 350, cell 100, startX 0 and display 240, the drag range runs
					// from -190 to 300, letting the view pull past either edge by up to about half
					// the display.
					this.maxDragX = documentSize.Width - halfCellX + startX;
					this.minDragX = -(m_rDisplayArea.Width - halfCellX - startX);
				}
				else
				{
					this.maxDragX = documentSize.Width;
					this.minDragX = 0;
					// Removes the Horizontal bit when nothing can scroll, so CanScrollHorizontal
					// turns false once bBothSidesScroll is recomputed.
					if (this.maxScrollX <= 0)
						m_scrollMode &= ~ScrollDirection.Horizontal;
				}
			}


			if (bBothSidesScroll || m_scrollMode == ScrollDirection.Vertical)
			{
				int startY = contentOrigin.Y;
				int numY = (documentSize.Height + (cellSize.Height - 1)) / cellSize.Height;
				
				// maxScrollY
				if (contentOrigin.Y > 0)
					maxScrollY = (numY - 1) * cellSize.Height;
				else
				{
					int s = m_rDisplayArea.Height - startY;
					int numVisY = s / cellSize.Height;
					if (numVisY > numY)
						numVisY = numY;
					maxScrollY = documentSize.Height - numVisY * cellSize.Height;
				}

				bool bBounceY = (bounceMode & BounceMode.AlwaysVertical) == BounceMode.AlwaysVertical;
				if((bounceMode & BounceMode.Vertical) == BounceMode.Vertical && documentSize.Height > m_rDisplayArea.Height)
					bBounceY = true;

				if (bBounceY)
				{
					int halfCellY = cellSize.Height / 2;
					this.maxDragY = documentSize.Height - halfCellY + startY;
					this.minDragY = -(m_rDisplayArea.Height - halfCellY - startY);
				}
				else
				{
					this.maxDragY = documentSize.Height;
					this.minDragY = 0;
					if (this.maxScrollY <= 0)
						m_scrollMode &= ~ScrollDirection.Vertical;
				}
			}
			// Recomputed because clearing a direction bit above can stop the mode from matching
			// Both.
			bBothSidesScroll = m_scrollMode == ScrollDirection.Both || m_scrollMode == ScrollDirection.BothSingle;
		}

		public bool OnChangePos(ref System.Drawing.Point org, int diffX, int diffY, uint bTouchScrolling)
		{
			if (diffX == 0 && diffY == 0)
				return false;
			// Bit 1 of bTouchScrolling enables X and bit 2 enables Y; outside Both mode the delta
			// of an unflagged axis is also zeroed.
			if (m_scrollMode != ScrollDirection.Both)
			{
				if ((bTouchScrolling & 1) == 0)
					diffX = 0;
				if ((bTouchScrolling & 2) == 0)
					diffY = 0;
			}
			if ((bTouchScrolling & 1) != 0)
			{
				// Moving the finger by diffX moves the position the other way: position 100 with
				// diffX 20 gives 80. Loop scrolling skips the clamp.
				org.X = m_ScrollView.ScrollPosition.X - diffX;
				if (!this.EnableLoopScroll)
				{
					if (org.X < this.minDragX)
						org.X = minDragX;
					else if (org.X > this.maxDragX)
						org.X = maxDragX;
				}
			}
			if ((bTouchScrolling & 2) != 0)
			{
				org.Y = m_ScrollView.ScrollPosition.Y - diffY;
				if (!this.EnableLoopScroll)
				{
					if (org.Y < this.minDragY)
						org.Y = minDragY;
					else if (org.Y > this.maxDragY)
						org.Y = maxDragY;
				}
			}
			// Returns false when clamping leaves the position unchanged, for example when it is
			// already at a drag limit.
			return org != m_ScrollView.ScrollPosition;
		}

		public bool IsScrolledOutside()
		{
			if (EnableLoopScroll)
				return false;
			Point s = m_ScrollView.ScrollPosition;
			// True after a bounce drag has left the position outside 0..maxScroll.
			return s.Y < 0 || s.X < 0 || s.Y > maxScrollY || s.X > maxScrollX;
		}

		public Point GetNearestSnapPoint(Point p, Point startPoint)
		{
			int snaped;
			if (m_snapSize.Height > 0)
				if ((snaped = (p.Y % m_snapSize.Height)) != 0)
				{
					// Rounds to the nearest snap line: snap 100 and Y 130 give 100. If that equals
					// startPoint, it steps one more snap in the direction of travel, so a snap
					// always leaves the starting cell.
					int newY = (snaped < m_snapSize.Height / 2 ? (p.Y - snaped) : (p.Y + m_snapSize.Height - snaped));
					if (newY == startPoint.Y)
						newY = (p.Y > startPoint.Y ? newY + m_snapSize.Height : newY - m_snapSize.Height);
					p.Y = newY;
				}
			if (m_snapSize.Width > 0)
				if ((snaped = (p.X % m_snapSize.Width)) != 0)
				{
					int newX = (snaped < m_snapSize.Width / 2 ? (p.X - snaped) : (p.X + m_snapSize.Width - snaped));
					if (newX == startPoint.X)
						newX = (p.X > startPoint.X ? newX + m_snapSize.Width : newX - m_snapSize.Width);
					p.X = newX;

				}
			return p;
		}

		/// <summary>
		/// Returns the rest position through the iFinishPos arguments and a per-step move through
		/// the pTouchDiff arguments.
		/// </summary>
		public bool IsScrollingFinished(ref int iFinishPosX, ref int pTouchDiffX, ref int iFinishPosY, ref int pTouchDiffY, double m_speedX, double m_speedY)
		{
			Point s = m_ScrollView.ScrollPosition;
			int scrollY = s.Y;
			// calculate iFinishPosY & pTouchDiffY
			int scrollYORG = scrollY;
			if (m_snapSize.Height > 0)
			{
				int buff = (scrollY % m_snapSize.Height);
				if (buff != 0)
				{
					// Negative speed rounds down and positive speed rounds up; at zero it rounds
					// to the nearest line: snap 100, position 260 gives 300.
					if (m_speedY < 0 || (m_speedY == 0 && buff < (m_snapSize.Height / 2)))
						scrollY -= buff;
					else
						scrollY += m_snapSize.Height - buff;
				}
			}
			iFinishPosY = scrollY;
			if (!this.EnableLoopScroll)
			{
				if (scrollY < 0)
					iFinishPosY = 0;
				else if (scrollY > this.maxScrollY)
					iFinishPosY = this.maxScrollY;
			}
			// inertia ( * 1 = big, * 7 = medium )
			pTouchDiffY = (scrollYORG - iFinishPosY) / (Math.Abs(m_speedY) < 150.0 ? 7 : 4);

			int scrollX = s.X;
			// calculate iFinishPosX & pTouchDiffX
			int scrollXORG = scrollX;
			if (m_snapSize.Width > 0)
			{
				int buff = (scrollX % m_snapSize.Width);
				if (buff != 0)
				{
					if (m_speedX < 0 || (m_speedX == 0 && buff < (m_snapSize.Width / 2)))
						scrollX -= buff;
					else
						scrollX += m_snapSize.Width - buff;
				}
			}
			iFinishPosX = scrollX;
			if (!this.EnableLoopScroll)
			{
				if (scrollX < 0)
					iFinishPosX = 0;
				else if (scrollX > this.maxScrollX)
					iFinishPosX = this.maxScrollX;
			}
			// Divides the remaining distance by 7 for slow speeds and by 4 for fast ones,
			// truncating: 260 to 300 gives -40/7 = -5.
			pTouchDiffX = (scrollXORG - iFinishPosX) / (Math.Abs(m_speedX) < 150.0 ? 7 : 4);

			// True only when the current position already equals the snapped, clamped target on
			// both axes.
			return iFinishPosX == scrollXORG && iFinishPosY == scrollYORG;
		}

	}
}
