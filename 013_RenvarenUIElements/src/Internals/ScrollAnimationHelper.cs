/*
 * Animates the scroll positions of scroll views and list views toward target points. Callers first
 * queue one or more animations with AnimateElement. DoAnimation then runs all of them together in
 * a blocking loop on the calling thread until the fixed duration has passed, snaps each element to
 * its end position and clears the queue. Elapsed time and total duration both pass through the
 * same IEffectMath function, so each element moves by that function's ratio of elapsed to total
 * time rather than linearly in time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Renvaren.UIElements.Effects;

namespace Renvaren.UIElements.Internals
{
	internal class ScrollAnimationHelper
	{
		private Renvaren.UIElements.Effects.IEffectMath m_math;
		private List<AnimationInfo> m_list = new List<AnimationInfo>();
		/// <summary>
		/// Duration in milliseconds, compared against differences of Environment.TickCount.
		/// </summary>
		private uint m_animationDuration;

		public ScrollAnimationHelper(uint duration)
		{
			m_math = new PositiveCubicFunc();
			m_animationDuration = duration;
		}

		public void AnimateElement(UIScrollView element, Point to)
		{
			// An animation whose transformed duration is zero, or whose start equals its end, is
			// dropped here, so DoAnimation never sees it.
			AnimationInfo anim = new AnimationInfo(element, element.ScrollPosition, to, (uint)m_math.Function(m_animationDuration));
			if (anim.m_animate) { m_list.Add(anim); }
		}

		public void AnimateElement(UIListView element, int selFrom, int selTo)
		{
			// List item indices are first turned into scroll points, and the list view is then
			// animated as a plain UIScrollView.
			Point pntFrom = element.IndexToScrollPos(selFrom);
			Point pntTo = element.IndexToScrollPos(selTo);
			AnimationInfo anim = new AnimationInfo(element, pntFrom, pntTo, (uint)m_math.Function(m_animationDuration));
			if (anim.m_animate) { m_list.Add(anim); }
		}

		public void DoAnimation()
		{
			if (m_list.Count == 0) { return; }

			uint tickT0 = (uint)Environment.TickCount;
			uint tickT1 = tickT0 + m_animationDuration;

			foreach (AnimationInfo ainfo in m_list)
			{
				// Each element is flagged as animating and moved to its start point; when
				// SetScrollPosition returns false, the Start event is raised directly through
				// OnTouchScroll instead.
				ainfo.m_element.SetFlags(ElementInternalFlags.IsAnimating, true);
				if (!ainfo.m_element.SetScrollPosition(ainfo.m_startPosition, ScrollType.Start))
				{
					ainfo.m_element.OnTouchScroll(new UIScrollEventArgs(ScrollType.Start, ainfo.m_element.ScrollPosition, ainfo.m_startPosition));
				}
			}

			uint currentTime = (uint)Environment.TickCount;
			while (tickT1 > currentTime)
			{
				foreach (AnimationInfo ainfo in m_list)
				{
					Point point = ainfo.m_element.ScrollPosition;
					if (point != ainfo.m_endPosition)
					{
						// Elapsed milliseconds go through the same function that was used for the
						// step sizes, so position = start + f(elapsed) * (end - start) /
						// f(duration).
						int diff = (int)m_math.Function(currentTime - tickT0);
						Point scrollPoint = ainfo.GetPositionAtTime(diff);
						if (scrollPoint != point) { ainfo.m_element.SetScrollPosition(scrollPoint, ScrollType.Scroll); }
					}
				}
				currentTime = (uint)Environment.TickCount;
			}

			foreach (AnimationInfo ainfo in m_list)
			{
				// After the time runs out, each element is set exactly to its end point, with End
				// raised the same way as Start, and its animating flag is cleared.
				if (!ainfo.m_element.SetScrollPosition(ainfo.m_endPosition, ScrollType.End))
				{
					ainfo.m_element.OnTouchScroll(new UIScrollEventArgs(ScrollType.End, ainfo.m_element.ScrollPosition, ainfo.m_endPosition));
				}
				ainfo.m_element.SetFlags(ElementInternalFlags.IsAnimating, false);
			}
			m_list.Clear();
		}
	}

	/// <summary>
	/// Start and end points of one animation, plus the distance moved per axis for each unit of
	/// transformed time.
	/// </summary>
	internal struct AnimationInfo
	{
		public UIScrollView m_element;
		public Point m_startPosition;
		public Point m_endPosition;
		public bool m_animate;

		public double stepSizeX;
		public double stepSizeY;

		public AnimationInfo(UIScrollView element, Point from, Point to, uint duration)
		{
			Size docSize = element.DocumentSize;
			bool bLoopIsEnabled = element.LoopScrollIsEnabled;
			int x0 = from.X;
			int y0 = from.Y;
			int x1 = to.X;
			int y1 = to.Y;
			Validate(ref x0, ref x1, docSize.Width, bLoopIsEnabled);
			Validate(ref y0, ref y1, docSize.Height, bLoopIsEnabled);

			this.m_element = element;
			this.m_startPosition = new Point(x0, y0);
			this.m_endPosition = new Point(x1, y1);

			// Example: start X 0, end X 100 and a transformed duration of 50 give stepSizeX 2, so
			// at diff 25 GetPositionAtTime returns X 50.
			if (duration > 0)
			{
				int diffX = m_endPosition.X - m_startPosition.X;
				int diffY = m_endPosition.Y - m_startPosition.Y;
				stepSizeX = (double)diffX / duration;
				stepSizeY = (double)diffY / duration;
				m_animate = m_startPosition != m_endPosition;
			}
			else
			{
				stepSizeX = stepSizeY = 0;
				m_animate = false;
			}
		}

		public Point GetPositionAtTime(int diff)
		{
			Point pnt = m_element.ScrollPosition;
			// An axis that is already at its end is left alone; otherwise the computed value is
			// clamped so it never passes the end in the direction of travel.
			if (pnt.X != m_endPosition.X)
			{
				pnt.X = m_startPosition.X + (int)(diff * stepSizeX);
				if (stepSizeX > 0 && pnt.X > m_endPosition.X) { pnt.X = m_endPosition.X; }
				else if (stepSizeX < 0 && pnt.X < m_endPosition.X) { pnt.X = m_endPosition.X; }
			}
			if (pnt.Y != m_endPosition.Y)
			{
				pnt.Y = m_startPosition.Y + (int)(diff * stepSizeY);
				if (stepSizeY > 0 && pnt.Y > m_endPosition.Y) { pnt.Y = m_endPosition.Y; }
				else if (stepSizeY < 0 && pnt.Y < m_endPosition.Y) { pnt.Y = m_endPosition.Y; }
			}
			return pnt;
		}

		/// <summary>
		/// With loop scrolling, from is raised by twice the document size when negative, to is
		/// raised the same way when below from, and both are then taken modulo docSize; for example
		/// docSize 100, from -30, to 20 gives from 70 and to 20. Without looping only from is
		/// clamped: to 0 when negative, or to docSize - 1 when above docSize.
		/// </summary>
		private static void Validate(ref int from, ref int to, int docSize, bool bInLoop)
		{
			if (from == to) return;

			if (bInLoop)
			{
				if (from < 0) { from += 2 * docSize; }
				if (to < from) { to += 2 * docSize; }
				from %= docSize;
				to %= docSize;
			}
			else
			{
				if (from < 0) { from = 0; }
				else if (from > docSize) { from = docSize - 1; }
			}
		}
	}
}
