namespace Renvaren.UIElements
{
	/// <summary>
	/// Specifies the vertical alignment.
	/// </summary>
	public enum VAlignment
	{
		/// <summary>
		/// Aligned to the top.
		/// </summary>
		Top = 0,
		/// <summary>
		/// Aligned to the center.
		/// </summary>
		Center = 1,
		/// <summary>
		/// Aligned to the bottom.
		/// </summary>
		Bottom = 2,
		/// <summary>
		/// Stretched to the full height.
		/// </summary>
		Stretch = 3,
	}
} // namespace Renvaren.UIElements
