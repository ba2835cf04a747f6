namespace Renvaren.UIElements.Resources
{
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using Renvaren.ImageManager;


	/// <summary>
	/// Represents a strongly typed class to access image resources.
	/// </summary>
	[DebuggerNonUserCode()]
	internal class ElementImageManager
	{
		private static ImageManager _imageManager;

		internal ElementImageManager()
		{
		}

		
		/// <summary>
		/// Returns the cached Image class instance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ImageManager ImageManager {
			get {
				if (object.ReferenceEquals(_imageManager, null)) {
					_imageManager = new ImageManager(typeof(ElementImageManager));
				}

				return _imageManager;
			}
		}

        internal static System.Drawing.Bitmap GetImage(string name)
        {
            return ImageManager.GetImage(name);
        }
	}
}
