/*
 * Slides the old image (src) left out of a rectangle while the new image (dst) enters from the
 * right, driven by a percentage of progress. OnInit must succeed first, because it stores the
 * graphics, bitmaps and area used later. PrepareScene then turns each new percentage into a step
 * for OnPrepareScene, which MoveRightAnimationEffect overrides. Each step either scrolls the drawn
 * pixels and paints the exposed strip, or redraws both image parts from scratch.
 */
using System.Drawing;
using Renvaren.Drawing;

using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements.Effects
{
	internal class MoveLeftAnimationEffect : IAnimationEffect
	{
        protected VirtualBitmap m_src;
        protected VirtualBitmap m_dst;
        protected Graphics m_graphics;
        protected Rectangle m_animationArea;
        protected int m_perc;

		public MoveLeftAnimationEffect()
		{
		}

		/// <summary>
		/// Returns false, and stores nothing, for a null or zero-width bitmap, either bitmap being
		/// smaller than rect, or different pixel formats. On success it resets progress to 0.
		/// </summary>
		public bool OnInit(Graphics g, Rectangle rect, VirtualBitmap src, VirtualBitmap dst)
		{
			if (src == null || dst == null || src.Width == 0 || dst.Width == 0)
				return false;

			int w = rect.Width;
			int h = rect.Height;
			if (src.Width < w || dst.Width < w || src.Height < h || dst.Height < h || src.PixelFormat != dst.PixelFormat)
				return false;

            m_perc = 0;
			m_src = src;
			m_dst = dst;
			m_graphics = g;
			m_animationArea = rect;

			return true;
		}

		/// <summary>
		/// The input is clamped to 0..100, and only forward movement draws. For example, going from
		/// 30 to 45 draws a 15-point step, while a repeat or a lower value draws nothing. The
		/// result is false only once progress has reached 100 and does not advance.
		/// </summary>
		public bool PrepareScene(int perc)
		{
			if (perc > 100)
				perc = 100;
			else if (perc < 0)
				perc = 0;

			int diff = perc - m_perc;
			if (diff > 0)
			{
				m_perc = perc;
				OnPrepareScene(diff);
				return true;
			}
			else if (m_perc < 100)
				return true;
			else
				return false;
		}

		protected virtual void OnPrepareScene(int diff)
		{
			int w = m_animationArea.Width;
			// The pixel step is the difference of two rounded-down positions, so steps add up
			// without drift. For example, w = 200 going from 30 to 45 gives 90 - 60 = 30 px.
			int diffWidth = (w * m_perc) / 100 - (w * (m_perc - diff)) / 100;

			int h = m_animationArea.Height;

			Rectangle rectToFill = m_animationArea;
			int newWidth;
			// This path shifts the area left by the step, then fills rectToFill from dst starting
			// at the column reached at the previous percentage (60 in the example above).
			if (ScrollDCApi.ScrollDC(m_graphics, -diffWidth, 0, m_animationArea, m_animationArea, out rectToFill))
			{
				newWidth = (w * (m_perc - diff)) / 100;
				GraphicsEx.DrawImageEx(m_graphics, m_dst, rectToFill, new Rectangle(newWidth, 0, rectToFill.Width, h));
			}
			else
			{
				// manually draw image parts
				int top = m_animationArea.Top;
				int left = m_animationArea.Left;

				// In the fallback, src is drawn from column newWidth1 at the left, and the first
				// newWidth1 columns of dst are drawn at the right.
				int  newWidth1 = (w * m_perc) / 100;
				int  oldStartX = newWidth1;
				int  newStartX = w - newWidth1;
				int  oldWidth0 = w - newWidth1;

				GraphicsEx.DrawImageEx(m_graphics, m_src, new Rectangle(left, top, oldWidth0, h), new Rectangle(oldStartX, 0, oldWidth0, h));
				GraphicsEx.DrawImageEx(m_graphics, m_dst, new Rectangle(newStartX + left, top, newWidth1, h), new Rectangle(0, 0, newWidth1, h));
			}
		}
	}
}
