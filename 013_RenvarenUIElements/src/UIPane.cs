using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	#region UIPaintEventArgs
	/// <summary>
	/// Provides data for painting UI elements.
	///</summary>
	public class UIPaintEventArgs : PaintEventArgs
	{
		///<summary>
		///Initializes a new instance with the specified <c>graphics</c> and <c>clipRectangle</c> parameters.
		///</summary>
		///<param name="graphics">The graphics used to paint.</param>
		///<param name="clipRectangle">The rectangle in which to paint.</param>
		public UIPaintEventArgs(Graphics graphics, Rectangle clipRectangle) : base(graphics, clipRectangle)
		{}
	}
	#endregion

	#region SelectedIndexChangingEventArgs
	/// <summary>
	/// Provide data for <see cref="UIListView.SelectedIndexChanging"/> event, which occurs when the selection will be changed.
	/// </summary>
	public class SelectedIndexChangingEventArgs : System.ComponentModel.CancelEventArgs
	{
		private int m_newIndex;
		private int m_oldIndex;

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectedIndexChangingEventArgs"/> class with the specified <paramref name="newIndex"/> and <paramref name="oldIndex"/>.
		/// </summary>
		/// <param name="newIndex"> An index of new selected item.</param>
		/// <param name="oldIndex"> An index of old selected item.</param>
		public SelectedIndexChangingEventArgs(int newIndex, int oldIndex)
		{
			m_newIndex = newIndex;
			m_oldIndex = oldIndex;
		}

		/// <summary>
		/// Gets the new selected index.
		/// </summary>
		public int NewIndex
		{
			get
			{
				return m_newIndex;
			}
		}

		/// <summary>
		/// Gets the old selected index.
		/// </summary>
		public int OldIndex
		{
			get
			{
				return m_oldIndex;
			}
		}
	}
	#endregion
}
