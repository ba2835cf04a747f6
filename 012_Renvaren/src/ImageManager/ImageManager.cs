/*
 * Loads bitmaps from an embedded .resources file in an assembly, found by a type's full name or by
 * a base name. Construction opens the resource and maps each image name, which is the resource key
 * without its last dot-suffix, to the variant whose DPI suffix is closest to the current screen
 * DPI. GetImage returns a cached bitmap, or loads and caches it by scanning the resource reader
 * and scaling it when its DPI differs from the current one. Collect empties the cache, and Dispose
 * closes the reader.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Collections;
using Renvaren.Drawing;
using Renvaren.Drawing.Imaging;


namespace Renvaren.ImageManager
{
	public class ImageManager : IDisposable
	{
		private string m_imageManagerSource;
		private Assembly m_imageManagerAssembly;
		private ResourceReader m_resourceReader;
		private Dictionary<string, string> m_imageMappings;
		private Dictionary<string, Bitmap> m_images;

		static ImageManager()
		{
		}

		/// <summary>
		/// For a type named App.Images, the resource read is App.Images.resources in that type's
		/// assembly.
		/// </summary>
		public ImageManager(Type resourceType)
		{
            if (resourceType == null)
			{
				throw new ArgumentNullException("resourceType");
			}
			this.m_imageManagerSource = resourceType.FullName;
            this.m_imageManagerAssembly = resourceType.Assembly;
			this.Init();
		}
 
		public ImageManager(string baseName, Assembly assembly)
		{
			this.m_imageManagerSource = baseName;
            this.m_imageManagerAssembly = assembly;
			this.Init();
		}

		~ImageManager()
		{
			this.Dispose(false);
		}

        public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
 
		/// <summary>
		/// The reader is closed only on an explicit Dispose. The finalizer path just drops the
		/// references. Cached bitmaps are removed from the dictionary but not disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (m_resourceReader != null)
				{
					m_resourceReader.Close();
				}
				if (m_imageMappings != null)
				{
					m_imageMappings.Clear();
				}
				if (m_images != null)
				{
					m_images.Clear();
				}
			}
			m_resourceReader = null;
			m_imageMappings = null;
			m_images = null;
		}

        public Size CurrentDpi
        {
            get
            {
                return GraphicsEx.CurrentDpi;
            }
        }

		public Bitmap GetImage(string name)
		{
            Bitmap image = null;
			// A cached null, left by an earlier load that found no data, is returned without
			// retrying.
			if (!m_images.TryGetValue(name, out image))
			{
                image = LoadImage(name);
            }

            try
            {
                if (image != null)
                {
                    // A cached bitmap whose GetPixel(0,0) throws ArgumentException is replaced by
                    // a fresh load, which is cached again.
                    image.GetPixel(0, 0);
                }
            }
            catch (ArgumentException)
            {
                image = LoadImage(name);
            }
			return image;
		}

		public void Collect(bool forceCollection)
		{
			// Cached bitmaps are only removed, not disposed. The next GetImage loads them again.
			m_images.Clear();
			if (forceCollection)
			{
				GC.Collect();
			}
            DrawHelper.CollectAlphaBitmaps();
		}

		private void Init()
		{
			m_imageMappings = new Dictionary<string, string>();
			m_images = new Dictionary<string, Bitmap>();

			string resourceFileName = GetResourceFileName();
            Stream stream = m_imageManagerAssembly.GetManifestResourceStream(resourceFileName);
			if (stream == null)
			{
				// Construction fails early when the named resource is absent from the assembly.
				throw new MissingManifestResourceException(string.Format("Missing '{0}' resource.", resourceFileName));
			}

            m_resourceReader = new ResourceReader(stream);
			GetImageMappings();
		}

        private Bitmap LoadImage(string name)
        {
            // The name must be a key built by GetImageMappings; an unknown name throws
            // KeyNotFoundException.
            string resourceName = m_imageMappings[name];
            Bitmap newImage = null;
            byte[] imageData = null;
            Stream imageStream = null;
            // Each load scans the reader from its first entry and matches keys case-insensitively.
            IDictionaryEnumerator enumerator = m_resourceReader.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (string.Compare(resourceName, Convert.ToString(enumerator.Key), true) == 0)
                {
                    object value = enumerator.Value;
                    if (value is Stream)
                    {
                        imageStream = value as Stream;
                        break;
                    }
                    else
                    {
                        // A non-stream entry is read as a byte array. Any other value type leaves
                        // both sources null, so null is cached.
                        imageData = value as byte[];
                        break;
                    }
                }
            }

            if (imageStream != null || imageData != null)
            {
                newImage = LoadImageForDpi(imageStream, imageData, GetImageDpi(resourceName), CurrentDpi);
            }
            m_images[name] = newImage;
            return newImage;
        }

        private Bitmap LoadImageForDpi(Stream imageStream, byte[] imageData, Size oldDpi, Size newDpi)
        {
            // A zero DPI means the resource name carried no readable DPI, so the image is loaded
            // unscaled. Equal DPIs also load unscaled.
            if (oldDpi.Width == 0 || oldDpi.Height == 0 || (oldDpi.Width == newDpi.Width && oldDpi.Height == newDpi.Height))
            {
                if (imageStream != null)
                {
                    return BitmapEx.FromStream(imageStream);
                }
                else
                {
                    return BitmapEx.FromArray(imageData);
                }
            }
            else
            {
                // For example, a 96x96 resource shown at 192x192 gives a scale of (2.0, 2.0).
                SizeF scale = new SizeF((float)newDpi.Width / (float)oldDpi.Width, (float)newDpi.Height / (float)oldDpi.Height);
                if (imageStream != null)
                {
                    return BitmapEx.FromStream(imageStream, scale);
                }
                else
                {
                    return BitmapEx.FromArray(imageData, scale);
                }
            }
        }

		private string GetResourceFileName()
		{
            return this.m_imageManagerSource + ".resources";
		}

        private void GetImageMappings()
        {
            IDictionaryEnumerator enumerator = m_resourceReader.GetEnumerator();
            while (enumerator.MoveNext())
            {
                string key = Convert.ToString(enumerator.Key);
                string imageKey = GetImageName(key);
                string value;
                // When several variants share one image name, the variant with the smaller DPI
                // distance wins, and a tie keeps the earlier one. For example, at a current DPI of
                // 192x192, arrow.96x96 has a distance of 135 and arrow.192x192 has 0, so the
                // latter is kept.
                if (m_imageMappings.TryGetValue(imageKey, out value))
                {
                    Size keyDpi = GetImageDpi(key);
                    Size valueDpi = GetImageDpi(value);
                    int keyDiff = GetSizeLength(GetSizeSubstract(CurrentDpi, keyDpi));
                    int valueDiff = GetSizeLength(GetSizeSubstract(CurrentDpi, valueDpi));

                    m_imageMappings[imageKey] = keyDiff < valueDiff ? key : value;
                }
                else
                {
                    this.m_imageMappings.Add(imageKey, key);
                }
            }
        }
        
        private static Size GetImageDpi(string resourceName)
        {
            // For arrow.96x96 this yields (96,96). For icon.png, for a name without a dot, or for
            // a suffix such as axb that fails to parse, it yields Size.Empty.
            int dpiDelimitersIdx = resourceName.LastIndexOf('.');
            if (dpiDelimitersIdx < 0)
            {
                return Size.Empty;
            }
            string[] dpi = resourceName.Substring(dpiDelimitersIdx + 1).Split('x');
            if (dpi.Length != 2)
            {
                return Size.Empty;
            }
            try
            {
                return new Size(Convert.ToInt32(dpi[0]), Convert.ToInt32(dpi[1]));
            }
            catch (FormatException)
            {
                return Size.Empty;
            }
        }

		private static string GetImageName(string resourceName)
		{
			int ext = resourceName.LastIndexOf('.');
			if (ext < 0)
			{
				// A key without a dot is its own image name, so it can share a name with
				// DPI-suffixed variants.
				return resourceName;
			}
			return resourceName.Substring(0, ext);
		}

        private static int GetSizeLength(Size size)
        {
            // Euclidean length, truncated. For example, (96,96) gives sqrt(18432) ≈ 135.8, which
            // becomes 135.
            return (int)(Math.Sqrt(size.Width * size.Width + size.Height * size.Height));
        }

        private static Size GetSizeSubstract(Size size1, Size size2)
        {
            return new Size(size1.Width - size2.Width, size1.Height - size2.Height);
        }
	}
}
