namespace Renvaren.UIElements
{
	/// <summary>
	/// Specifies how the scrolled content snaps after scrolling.
	/// </summary>
	public enum ScrollSnapMode
	{
		/// <summary>
		/// No snapping.
		/// </summary>
		None = 0,
		/// <summary>
		/// Snaps to the grid.
		/// </summary>
		SnapToGrid = 1,
		/// <summary>
		/// Snaps to the page.
		/// </summary>
		SnapToPage = 2,
	}
} // namespace Renvaren.UIElements
