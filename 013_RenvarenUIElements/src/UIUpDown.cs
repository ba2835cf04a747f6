namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents method that will handle an event that has UISpinChangedEventArgs event data. 
	/// </summary>
	public delegate void UISpinChangedEventHandler(object sender, UISpinChangedEventArgs e);
	/// <summary>
	/// Represents the alignment of the UIElements.UIUpDown buttons.
	/// </summary>
	public enum UpDownAlignment
	{
		/// <summary>
		/// Buttons align to the right.
		/// </summary>
		Right		= 0x00,
		/// <summary>
		/// Buttons align to the left.
		/// </summary>
		Left		= 0x01,
		/// <summary>
		/// Buttons are split at the edges.
		/// </summary>
		HorizontalSplit = 0x02,
		
		/// <summary>
		/// Buttons align to the top.
		/// </summary>
		Up			= 0x03,
		/// <summary>
		/// Buttons align to the bottom.
		/// </summary>
		Down		= 0x04,
		/// <summary>
		/// Buttons are split at the center.
		/// </summary>
		VerticalSplit	= 0x05,

		/// <summary>
		/// Buttons are not visible.
		/// </summary>
		None		= 0x06
	}
	/// <summary>
	/// Represents the styles of the UIUpDown buttons.
	/// </summary>
	public enum UpDownStyle
	{
		/// <summary>
		/// The plus image is on the top and the minus image on the bottom.
		/// </summary>
		UpDown		= 0x00,
		/// <summary>
		/// The minus image is on the top and the plus image on the bottom.
		/// </summary>
		DownUp		= 0x01,
	}
} // namespace Renvaren.UIElements
