using System.Drawing.Imaging;
using Renvaren.Drawing;
#if FF_X3
using Renvaren.Xml;
#else
#endif

namespace Renvaren.UIElements
{
	/// <summary>
	/// Specifies how the image and the text are aligned to each other - overlay, side by side or under.	
	/// </summary>
	public enum TextImageRelation
	{
		/// <summary>
		/// The image and the text is painted over.
		/// </summary>
		Overlay,
		/// <summary>
		/// The image is painted before the text, so the text is aligned to right of the image.
		/// </summary>
		ImageBeforeText,
		/// <summary>
		/// The image is painted after the text, so the text is aligned to left of the image.
		/// </summary>
		TextBeforeImage,
		/// <summary>
		/// The image is painted before the text, so the text is aligned under of the image.
		/// </summary>
		ImageAboveText,
		/// <summary>
		/// The image is painted after the text, so the text is aligned over the image.
		/// </summary>
		TextAboveImage
	}

} // namespace Renvaren.UIElements
