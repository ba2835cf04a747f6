namespace Renvaren.UIElements
{
	/// <summary>
	/// Specifies the scroll direction.
	/// </summary>
	public enum ScrollDirection
	{
		/// <summary>
		/// No scrolling.
		/// </summary>
		None = 0,
		/// <summary>
		/// Vertical scrolling.
		/// </summary>
		Vertical = 1,
		/// <summary>
		/// Horizontal scrolling.
		/// </summary>
		Horizontal = 2,
		/// <summary>
		/// Scrolling in both directions.
		/// </summary>
		Both = 3,
		/// <summary>
		/// Scrolling in both directions, one direction at a time.
		/// </summary>
		BothSingle = 7,
	}
} // namespace Renvaren.UIElements
