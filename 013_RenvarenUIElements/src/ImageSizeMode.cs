namespace Renvaren.UIElements
{
	/// <summary>
	/// Size mode of the image
	/// </summary>
	public enum ImageSizeMode
	{
		/// <summary>
		/// Stretches image to width and height of the bounding rectangle
		/// </summary>
		Normal,
		/// <summary>
		/// Use aspect ratio to stretch image.
		/// </summary>
		StretchImage,
		/// <summary>
		/// sets the size of the bounding rectangle to the size of the image
		/// </summary>
		AutoSize,
		/// <summary>
		/// Centers image into the bounding rectangle
		/// </summary>
		CenterImage,
		/// <summary>
		/// Image will be zoomed.
		/// </summary>
		Zoom
	}
}
