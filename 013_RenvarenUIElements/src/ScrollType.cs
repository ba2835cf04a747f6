namespace Renvaren.UIElements
{
	/// <summary>
	/// Specifies the phase of the scrolling.
	/// </summary>
	public enum ScrollType
	{
		/// <summary>
		/// No scrolling.
		/// </summary>
		None = 0,
		/// <summary>
		/// Scrolling started.
		/// </summary>
		Start = 1,
		/// <summary>
		/// Scrolling in progress.
		/// </summary>
		Scroll = 2,
		/// <summary>
		/// Scrolling ended.
		/// </summary>
		End = 4,
	}
} // namespace Renvaren.UIElements
