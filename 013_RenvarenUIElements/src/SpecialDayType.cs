namespace Renvaren.UIElements
{
	/// <summary>
	/// Specifies the type of a day.
	/// </summary>
	public enum SpecialDayType
	{
		/// <summary>
		/// An ordinary day.
		/// </summary>
		Normal = 0,
		/// <summary>
		/// The actual day.
		/// </summary>
		Actual = 1,
		/// <summary>
		/// Saturday.
		/// </summary>
		Saturday = 2,
		/// <summary>
		/// Sunday.
		/// </summary>
		Sunday = 3,
	}
} // namespace Renvaren.UIElements
