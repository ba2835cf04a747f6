namespace Renvaren.UIElements
{
	/// <summary>
	/// Image source for the image.
	/// </summary>
	public enum ImageSourceType
	{
		/// <summary>
		/// Sets the value of the image source.
		/// </summary>
		Image,
		/// <summary>
		/// Image source make sense only taking the image from the
		/// specified stream.
		/// </summary>
		Stream,
		/// <summary>
		/// The value is a byte array. From the byte array the image
		/// is decoded.
		/// </summary>
		ByteArray,
		/// <summary>
		/// The path of the image is taken from the 
		/// file with the specified path. The file can be in JSON format
		/// or base64 encoded image (text file with the 'ybase64;' or 'base64;' prefix.
		/// </summary>
		FilePath,
		/// <summary>
		/// Specifies the image source to be base64 encoded image.
		/// </summary>
		Base64,
	}
}
