/*
 * Carries one mouse interaction across UI elements, keeping the same pointer position in
 * container, element and screen coordinates. Set(MouseEventArgs) refreshes the position from a
 * WinForms event, using the element's offset within its container. Set(UIElement, bool) retargets
 * the event to another element, first sending the old element a cancelled mouse-up. The press
 * point and tick count recorded at construction let HasTouchMove classify drags against a
 * DPI-scaled threshold.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	public class UIMouseEventArgs : EventArgs
	{ 
		/// <summary>
		/// 15 pixels at the base DPI, scaled once when the type is first used.
		/// </summary>
		private static int m_moveTreshold = Constants.DPIScaleX(15);
		private MouseButtons m_button;
		internal MouseFlags m_flags;
		internal UIElement m_element;
		private Point m_screenPoint;
		private Point m_screenDownPoint;
		private Point m_elementPoint;
		private Point m_containerPoint;
		private Point m_controlOffset;
		private Point m_mouseDownPoint;
		/// <summary>
		/// Environment.TickCount is cast to uint, so a negative count after wrap-around becomes a
		/// large unsigned value.
		/// </summary>
		private uint m_mouseDownTime;


		public MouseButtons Button{get{return m_button;}}
		public uint MouseDownTickCount {get{return m_mouseDownTime;}}
		public Point MouseDownLocation{get{return m_mouseDownPoint;}}
		public Point Location{get{return m_elementPoint;}}
		public Point ContainerLocation {get{return m_containerPoint;}}
		public Point ScreenLocation{get{return m_screenPoint;}}
		public bool EventCanceled{get{return (m_flags & MouseFlags.EventCanceled) != 0;}}


		/// <summary>
		/// True only for the current target with no flags set, and only when the element-relative
		/// point lies inside its bounds, with the right and bottom edges excluded.
		/// </summary>
		internal bool MouseInElement(UIElement element)
		{
			return (m_flags == MouseFlags.None) && element == m_element && 
				m_elementPoint.X >= 0 && m_elementPoint.Y >= 0 &&
				m_elementPoint.X < m_element.Width && m_elementPoint.Y < m_element.Height;
		}
		public UIMouseEventArgs(UIElement element)
		{
			m_button = MouseButtons.None;
			m_element = element;
			m_screenDownPoint = m_screenPoint;
			m_mouseDownTime = (uint)Environment.TickCount;
		}
		public UIMouseEventArgs(UIElement element, MouseEventArgs e)
		{
			m_element = element;
			// The offset must be known before Set converts the container point to element
			// coordinates.
			m_controlOffset = element.ElementToContainer().Location;
			m_mouseDownTime = (uint)Environment.TickCount;
			Set(e);
			m_screenDownPoint = m_screenPoint;
			m_mouseDownPoint = m_elementPoint;
		}
		/// <summary>
		/// Scroll views add their scroll offset; other elements subtract their ContentLocation. For
		/// example, point (50,30) with content at (10,5) gives (40,25).
		/// </summary>
		public Point ContentLocation{get 
										{
											if (m_element is UIScrollView)
												return ((UIScrollView)m_element).AddScrollOffset(m_elementPoint);
											else
											{
												Point contentLocation = m_element.ContentLocation;
												return new Point(m_elementPoint.X - contentLocation.X, m_elementPoint.Y - contentLocation.Y);
											}
											
										}}
		internal void Set(MouseEventArgs e)
		{
			m_containerPoint.X = e.X;
			m_containerPoint.Y = e.Y;
			m_elementPoint.X = m_containerPoint.X - m_controlOffset.X;
			m_elementPoint.Y = m_containerPoint.Y - m_controlOffset.Y;
			// The screen position is derived from the container point, not the element point.
			m_screenPoint = m_element.ElementContainer.PointToScreen(m_containerPoint);
			m_button = e.Button;
		}
		internal void Set(UIElement element, bool bDownEvent)
		{
			if (element != m_element)
			{
				if (m_element != null && !bDownEvent)
				{
					// The flag is raised only for the duration of the OnMouseUp call, so the old
					// element can tell through EventCanceled that the release is synthetic. Down
					// events skip this step.
					m_flags |=  MouseFlags.EventCanceled;
					m_element.OnMouseUp(this);
					m_flags &= ~MouseFlags.EventCanceled;
				}
				m_element = element;
				m_controlOffset = element.ElementToContainer().Location;
				m_elementPoint.X = m_containerPoint.X - m_controlOffset.X;
				m_elementPoint.Y = m_containerPoint.Y - m_controlOffset.Y;
			}
		}
		public GestureDirection HasTouchMove
		{	get 
			{	
				// Flags set earlier override the distance test. The horizontal bits are checked
				// before falling back to vertical.
				if ((m_flags & MouseFlags.TouchMove) != 0)
				{
					if ((m_flags & MouseFlags.TouchMove) == MouseFlags.TouchMove)
						return GestureDirection.TouchMove;
					if ((m_flags & MouseFlags.HorizontalTouchMove) == MouseFlags.HorizontalTouchMove)
						return GestureDirection.HorizontalTouch;
					return GestureDirection.VerticalTouch;
				}
				// Distances are measured on screen from the press point. For example, with a
				// threshold of 15, a move of 20 across and 5 down reports HorizontalTouch, and a
				// move of 20 by 20 reports TouchMove.
				int moveX = Math.Abs(m_screenPoint.X - m_screenDownPoint.X);
				int moveY = Math.Abs(m_screenPoint.Y - m_screenDownPoint.Y);

				if (moveX > m_moveTreshold && moveY > m_moveTreshold)
					return GestureDirection.TouchMove;
				if (moveX > m_moveTreshold)
					return GestureDirection.HorizontalTouch;
				if (moveY > m_moveTreshold)
					return GestureDirection.VerticalTouch;
				return GestureDirection.None;
			}
		}
	}
}
