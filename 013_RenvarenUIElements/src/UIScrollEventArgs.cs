using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary> Provides data for the scrolling event. </summary>
	public class UIScrollEventArgs : EventArgs
	{
		private ScrollType m_type;
		private Point m_oldPos;
		private Point m_newPos;

		/// <summary> Creates an instance of the <see cref="UIScrollEventArgs"/> with the defined parameters. </summary>
		/// <param name="type">A type of scrolling.</param>
		/// <param name="oldPos">The old position.</param>
		/// <param name="newPos">The new position.</param>
		public UIScrollEventArgs(ScrollType type, Point oldPos, Point newPos)
		{
			this.m_type = type;
			this.m_oldPos = oldPos;
			this.m_newPos = newPos;
		}

		/// <summary> Gets a type of scrolling. </summary>
		public ScrollType Type{ get{ return this.m_type; } }
		
		/// <summary> Gets the old scroll position. </summary>
		public Point OldScrollPosition{ get{ return this.m_oldPos; } }
		
		/// <summary> Gets the new scroll position. </summary>
		public Point NewScrollPosition{ get{ return this.m_newPos; } }
	}
}
