using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Renvaren.Drawing.Imaging;
using System.IO;

namespace Renvaren.Drawing
{
	/// <summary>
	/// Creation and properties of Bitmap type
	/// </summary>
	public static class BitmapEx
	{
		/// <summary>
		/// Loads a bitmap from a file and creates a new Bitmap object from it.
		/// </summary>
		/// <param name="filename">The bitmap file name.</param>
		/// <returns>A new Bitmap object.</returns>
		public static Bitmap FromFile(string filename)
		{
			return FromFile(filename, System.Drawing.SizeF.Empty);
		}

		/// <summary>
		/// Loads a bitmap from a file and creates a new Bitmap object from it and scales the file based on scaleFactor.
		/// </summary>
		/// <param name="filename">The bitmap file name.</param>
		/// <param name="scaleFactor">Scale factor to apply on the image provided.</param>
		/// <returns>A new Bitmap object.</returns>
		public static Bitmap FromFile(string filename, SizeF scaleFactor)
		{
			return DrawHelper.LoadBitmap(filename, null, scaleFactor);
		}

		/// <summary>
		/// Creates a Bitmap object from image file stored in a byte array.
		/// </summary>
		/// <param name="array">Image file data.</param>
		/// <returns>A new Bitmap object.</returns>
		public static Bitmap FromArray(byte[] array)
		{
			return FromArray(array, System.Drawing.SizeF.Empty);
		}

		/// <summary>
		/// Creates a scaled Bitmap object from image file stored in a byte array.
		/// </summary>
		/// <param name="array">Image file data.</param>
		/// <param name="scaleFactor">Scale factor to apply on the image provided.</param>
		/// <returns>A new Bitmap object.</returns>
		public static Bitmap FromArray(byte[] array, SizeF scaleFactor)
		{
			return DrawHelper.LoadBitmap(null, array, scaleFactor);
		}

		/// <summary>
		/// Creates a Bitmap object from a stream.
		/// </summary>
		/// <param name="stream">Stream with image data.</param>
		/// <returns>A new Bitmap object.</returns>
		public static Bitmap FromStream(Stream stream)
		{
			return FromStream(stream, System.Drawing.SizeF.Empty);
		}

		/// <summary>
		/// Creates a scaled Bitmap object from a stream.
		/// </summary>
		/// <param name="stream">Stream with image data.</param>
		/// <param name="scaleFactor">Scale factor to apply on the image provided.</param>
		/// <returns>A new Bitmap object.</returns>
		public static Bitmap FromStream(Stream stream, SizeF scaleFactor)
		{
			int dataLength = 256 * 1024;
			byte[] array = null;

			int offset = 0;
			if (stream.CanSeek)
			{
				dataLength = (int)stream.Length;
				array = new byte[dataLength];

				while (dataLength > 0)
				{
					int bytesRead = stream.Read(array, offset, dataLength);
					if (bytesRead == 0)
						break;
					dataLength -= bytesRead;
					offset += bytesRead;
				}
			}
			else
			{
				array = new byte[dataLength];
				MemoryStream buffer = new MemoryStream(dataLength);
				while (true)
				{
					int bytesRead = stream.Read(array, 0, array.Length);
					if (bytesRead == 0)
						break;
					buffer.Write(array, 0, bytesRead);
				}
				array = buffer.ToArray();
			}

			return FromArray(array, scaleFactor);
		}

		/// <summary>
		/// Creates a new <see cref="Bitmap"/> object with the specified size and color format.
		/// </summary>
		/// <param name="width">The width, in pixels, of the new Bitmap object.</param>
		/// <param name="height">The height, in pixels, of the new Bitmap object.</param>
		/// <param name="format">Pixel format for the Bitmap object.</param>
		/// <returns><see cref="Bitmap"/> object with the specified size and color format.</returns>
		public static Bitmap Create(int width, int height, PixelFormatEx format)
		{
			Bitmap bmp = new Bitmap(width, height, (PixelFormat)format);
			if (format == PixelFormatEx.Format32bppArgb)
				DrawHelper.AddAlphaBitmap(bmp);
			return bmp;
		}

		/// <summary>
		/// Checks if the <see cref="Bitmap"/> has alpha channel (32bbpArgb).
		/// </summary>
		/// <param name="bmp">The <seealso cref="Bitmap"/> to check.</param>
		/// <returns>True if alpha channel was found, False otherwise.</returns>
		public static bool HasAlphaChannel(Bitmap bmp)
		{
			return DrawHelper.IsAlphaBitmap(bmp);
		}
	}
}
