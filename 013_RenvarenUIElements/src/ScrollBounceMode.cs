namespace Renvaren.UIElements
{
	/// <summary>
	/// Specifies in which directions the scrolled content bounces.
	/// </summary>
	public enum ScrollBounceMode
	{
		/// <summary>
		/// No bouncing.
		/// </summary>
		None = 0,
		/// <summary>
		/// Bounces in vertical direction.
		/// </summary>
		Vertical = 1,
		/// <summary>
		/// Bounces in horizontal direction.
		/// </summary>
		Horizontal = 2,
		/// <summary>
		/// Bounces in both directions.
		/// </summary>
		Both = 3,
	}
} // namespace Renvaren.UIElements
