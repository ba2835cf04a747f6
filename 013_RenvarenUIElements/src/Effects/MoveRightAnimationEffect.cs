/*
 * Mirrors the left slide: the old image moves right and the new image enters from the left. Only
 * the drawing step is overridden, so the percentage handling is inherited unchanged.
 */
using System.Drawing;
using Renvaren.Drawing;

using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements.Effects
{
	internal class MoveRightAnimationEffect : MoveLeftAnimationEffect
	{
		protected override void OnPrepareScene(int diff)
		{
			int w = m_animationArea.Width;
			int diffWidth = (w * m_perc) / 100 - (w * (m_perc - diff)) / 100;

			int h = m_animationArea.Height;

			Rectangle rectToFill = m_animationArea;
			int newWidth;
			// This path shifts the area right by the step, then fills rectToFill from dst starting
			// at column w - w*perc/100. For example, w = 200 at 45% gives column 110.
			if (ScrollDCApi.ScrollDC(m_graphics, diffWidth, 0, m_animationArea, m_animationArea, out rectToFill))
			{
				newWidth = w - (w * m_perc) / 100;
				GraphicsEx.DrawImageEx(m_graphics, m_dst, rectToFill, new Rectangle(newWidth, 0, rectToFill.Width, h));
			}
			else
			{
				// manually draw image parts
				int top = m_animationArea.Top;
				int left = m_animationArea.Left;

				// In the fallback, the last newWidth1 columns of dst are drawn at the left edge,
				// and the leading columns of src are drawn after them.
				int  newWidth1 = (w * m_perc) / 100;
				int  oldStartX = w - newWidth1;
				int  newStartX = newWidth1;
				int  oldWidth0 = w - newWidth1;

				GraphicsEx.DrawImageEx(m_graphics, m_dst, new Rectangle(left, top, newWidth1, h), new Rectangle(oldStartX, 0, newWidth1, h));
				GraphicsEx.DrawImageEx(m_graphics, m_src, new Rectangle(newStartX + left, top, oldWidth0, h), new Rectangle(0, 0, oldWidth0, h));
			}
		}
	}

}
