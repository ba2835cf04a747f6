/*
 * Fetches theme bitmaps by enum name and turns them into sizes and brush settings for controls.
 * Every member loads the bitmap again through LoadImage rather than caching it. Pixel sizes are
 * divided by the DPI scale to give logical units. Dispose does nothing here and is virtual for
 * subclasses.
 */
using System;
using System.Drawing;

namespace Renvaren.UIElements.Themes
{
	public class ResourceImages: IDisposable
	{
		public ResourceImages()
		{
		}

		public virtual void Dispose()
		{
		}

		internal Bitmap LoadImage(ResourceImagesName name)
		{
			// The name is prefixed with "Controls.", so RollerBkgnd is looked up as
			// "Controls.RollerBkgnd".
			string resName = "Controls." + name.ToString();
			return Renvaren.UIElements.Resources.ElementImageManager.GetImage(resName);
		}

		internal Size ImageSize(ResourceImagesName name)
		{
			Bitmap bmp = LoadImage(name);
			if (bmp != null)
				return new Size((int)(bmp.Width / Constants.X_DPIScale), (int)(bmp.Height / Constants.Y_DPIScale));
			else
				return Size.Empty;
		}

		internal Size DefaultRollerSize
		{
			get
			{
				Bitmap bmp = LoadImage(ResourceImagesName.RollerBkgnd);
				if (bmp != null)
					return new Size(40, (int)(bmp.Height / Constants.Y_DPIScale));
				else
					return new Size(40, 80);
			}
		}

		/// <summary>
		/// With a bitmap found, the brush is reset to paint it unscaled on black as a shared image.
		/// The brush properties are derived from the width, so 60 px gives (30, 0, 40, 0). A
		/// missing bitmap leaves the brush unchanged and returns null.
		/// </summary>
		internal Image ApplyRollerImage(UIBrush brs)
		{
			Bitmap bmp = LoadImage(ResourceImagesName.RollerBkgnd);
			if (bmp != null)
			{
				int imgWidth = bmp.Width;

				brs.ResetFill();
				brs.BackColor = System.Drawing.Color.Black;
				brs.Image = bmp;
				brs.ImageLayout = Renvaren.UIElements.ImageLayout.None;
				brs.SharedImage = true;

				brs.ImageBrushProperties = new ImageBrushProperties(imgWidth / 2, 0, imgWidth - 20, 0);
			}
			return bmp;
		}
	}
}
