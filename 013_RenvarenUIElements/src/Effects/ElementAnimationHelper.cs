/*
 * Animates a UI element from one captured scene to another inside a shared back buffer. The
 * constructor finds the element's area in client coordinates, clipped to the primary screen, and
 * gets the back buffer's graphics. The caller then saves the source and destination scenes, in
 * either order, and calls DoAnimation. DoAnimation drives an effect frame by frame, copies each
 * frame to the screen, and finishes by drawing the destination scene. Each Save call records
 * whether the back buffer still holds the source scene, so the animation knows whether it must
 * redraw the source first.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Renvaren.Drawing;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;

namespace Renvaren.UIElements.Effects
{
	class ElementAnimationHelper : IDisposable
	{
		VirtualBackBuffer m_backBuffer;

		UIElementControl m_ctrl;
		VirtualBitmap m_src, m_dst;
		Graphics m_bbGrp;

		UIElement m_element;
		Rectangle m_animationArea;
		bool m_bSrcInBuffer;

		public ElementAnimationHelper(UIElement element)
		{
			m_element = element;
			// With no element, an invisible element or no container, the helper keeps no graphics,
			// so DoAnimation later returns false.
			if (element == null || !element.Visible || element.ElementContainer == null)
				return;

			m_ctrl = m_element.ElementContainer;
			m_backBuffer = VirtualBackBufferManager.GetBackBuffer("BackBuffer");
			if (m_backBuffer == null)
				return;
			m_bbGrp = m_backBuffer.GetGraphics(m_ctrl);

			m_animationArea = element.ElementToContainer();

			//intersect with current screen
			Point origin = m_ctrl.RectangleToScreen(m_animationArea).Location;
			Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
			screen.Intersect(new Rectangle(origin, m_animationArea.Size));
			m_animationArea = new Rectangle(m_ctrl.PointToClient(screen.Location), screen.Size);
		}

		public virtual void Dispose()
		{
			if (m_src != null)
			{
				m_src.Dispose();
				m_src = null;
			}
			if (m_dst != null)
			{
				m_dst.Dispose();
				m_dst = null;
			}
		}

		public bool SaveBufferAsDestinationScene()
		{
			Size size = m_animationArea.Size;
			if (size.Width <= 0 || size.Height <= 0)
				return false;

			if (m_dst != null)
				m_dst.Dispose();
			if ((m_dst = new VirtualBitmap(size.Width, size.Height)) != null)
				m_dst.BlitFrom(m_bbGrp, m_animationArea, 0, 0);
			// The destination was captured last, so the back buffer does not hold the source;
			// DoAnimation redraws the source before running the effect.
			m_bSrcInBuffer = false;
			return m_dst != null;
		}

		public bool SaveBufferAsSourceScene()
		{
			Size size = m_animationArea.Size;
			if (size.Width <= 0 || size.Height <= 0)
				return false;

			if (m_src != null)
				m_src.Dispose();
			if ((m_src = new VirtualBitmap(size.Width, size.Height)) != null)
				m_src.BlitFrom(m_bbGrp, m_animationArea, 0, 0);

			m_bSrcInBuffer = true;
			return m_src != null;
		}

		public bool DoAnimation(IAnimationEffect effect, uint duration, IEffectMath math)
		{
			if (m_bbGrp != null && m_src != null && m_dst != null && !m_ctrl.IsDisposed)
			{
				uint ticks = (uint)Environment.TickCount;
				if (!effect.OnInit(m_bbGrp, m_animationArea, m_src, m_dst))
					return false;
				if (math == null) math = new LinearFunc();

				VirtualBitmap vBitmap = m_backBuffer.GetImage(m_ctrl);
				Rectangle srcRect = new Rectangle(0, 0, m_animationArea.Width, m_animationArea.Height);

				// calculate function parameters
				float functionDuration = math.Function(duration);

				m_element.SetFlags(ElementInternalFlags.IsAnimating, true);
				using (Graphics graph = m_ctrl.CreateGraphics())
				{
					if (!m_bSrcInBuffer)
						GraphicsEx.DrawImageEx(m_bbGrp, m_src, m_animationArea, srcRect);

					for (int time = 1; time < 98 && !m_ctrl.IsDisposed; )
					{
						if (effect.PrepareScene(time))
							GraphicsEx.DrawImageEx(graph, vBitmap, m_animationArea.X, m_animationArea.Y, m_animationArea);

						float currentTime = math.Function(Environment.TickCount - ticks);
						// Progress is a percentage of the transformed duration: with a function
						// that returns its input unchanged, a duration of 300 and 150 ms elapsed
						// give time 50. The loop ends once progress reaches 98.
						time = (int)(currentTime * 100f / functionDuration);
					}

					// The destination scene is drawn last, so the final frame is exact whatever
					// the effect left behind.
					GraphicsEx.DrawImageEx(m_bbGrp, m_dst, m_animationArea.X, m_animationArea.Y);
					GraphicsEx.DrawImageEx(graph, vBitmap, m_animationArea.X, m_animationArea.Y, m_animationArea);
				}
				m_element.SetFlags(ElementInternalFlags.IsAnimating, false);
				return true;
			}
			return false;
		}

	}
}
