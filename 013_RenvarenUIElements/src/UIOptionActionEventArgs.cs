using System;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// EventArgs for UIOptionList.Action event containing current action.
	/// </summary>
	public class UIOptionActionEventArgs : CancelEventArgs
	{
		private OptionLabel m_item;
		/// <summary>
		/// Constructs a new UIOptionActionEventArgs.
		/// </summary>
		/// <param name="item">The current item.</param>
		public UIOptionActionEventArgs(OptionLabel item)
		{
			m_item = item;
		}

		/// <summary>
		/// Gets a current item when UIOptionList.Action invoked. The object is cast to <see cref="OptionLabel"/> frequently contains the item id.
		/// </summary>
		/// <remarks>Read-only.</remarks>
		public OptionLabel Item
		{
			get { return m_item; }
		}
	}

}
