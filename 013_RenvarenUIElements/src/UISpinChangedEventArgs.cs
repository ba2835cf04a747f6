using System;

namespace Renvaren.UIElements
{
	/// <summary>
	/// EventArgs for UISpin.SpinChanged event containing current increasing rate.
	/// </summary>

	public class UISpinChangedEventArgs: System.EventArgs
	{
		private int m_increaseRate;
		/// <summary>
		/// Constructs a new UISpinChangedEventArgs.
		/// </summary>
		/// <param name="increaseRate">The current increasing rate.</param>
		public UISpinChangedEventArgs(int increaseRate)
		{
			m_increaseRate = increaseRate;
		}

		/// <summary>
		/// Gets the increasing rate when UISpin.SpinChanged invoked. The same value is returned by UISpin.IncreaseRate.
		/// </summary>
		/// <remarks>Read-only.</remarks>
		public int IncreaseRate
		{
			get { return m_increaseRate; }
		}
	}
}
