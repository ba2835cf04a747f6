/*
 * Lets callers treat either a WinForms ImageList or an ImageListEx as one Component. ImageSize and
 * drawing dispatch on the held type, images come through an ImageCollectionProxy, and Site is
 * forwarded to the wrapped list. The proxy listens to the wrapped list's Disposed event and
 * disposes itself along with it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Renvaren.Drawing;

namespace Renvaren.Controls
{
	public class ImageListProxy : Component
	{
		private Component m_imageList = null;
		private ImageCollectionProxy m_images = null;
		private EventHandler m_imageListDisposed = null;
		
		public ImageListProxy(Component imageList) : base()
		{
			if (imageList is ImageList || imageList is ImageListEx)
				m_imageList = imageList;
			else
				throw new NotSupportedException(string.Format("Type '{0}' not an image list.", imageList.GetType().FullName));

			m_images = new ImageCollectionProxy(m_imageList);

			m_imageListDisposed = new EventHandler(OnImageListDisposed);
			m_imageList.Disposed += m_imageListDisposed;
		}

		/// <summary>
		/// The Disposed handler is removed before base disposal, so a later disposal of the list no
		/// longer reaches this proxy.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && m_imageList != null)
				m_imageList.Disposed -= m_imageListDisposed;

			base.Dispose (disposing);

			m_imageList = null;
			if (m_images != null)
				m_images.Dispose();
			m_images = null;
		}
		
		private void OnImageListDisposed(Object sender, EventArgs e)
		{
			// Component.Dispose calls the Dispose(bool) override above, which unhooks the event
			// and disposes the image proxy.
			base.Dispose();
			m_imageList = null;
		}

		#region Properties
		public Component ImageList
		{ 
			get { return m_imageList; }
		}

		public bool IsNative
		{
			get { return m_imageList is System.Windows.Forms.ImageList; }
		}

		public Size ImageSize 
		{ 
			get 
			{ 
				// After disposal m_imageList is null, so this getter returns a zero size and the
				// setter does nothing.
				if (m_imageList is ImageList)
					return (m_imageList as ImageList).ImageSize;

				if (m_imageList is ImageListEx)
					return (m_imageList as ImageListEx).ImageSize;

				// Internal error - unknown image list type!
				return new Size(0, 0);
			}

			set 
			{
				if (m_imageList is ImageList)
					(m_imageList as ImageList).ImageSize = value;

				if (m_imageList is ImageListEx)
					(m_imageList as ImageListEx).ImageSize = value;
			}
		}
		
		public ImageCollectionProxy Images
		{
			get { return m_images; }
		}

		public override System.ComponentModel.ISite Site 
		{ 
			get
			{
				return m_imageList.Site;
			}
			set
			{
				m_imageList.Site = value;
			}
		}
		#endregion

		public void Draw(Graphics g, Point pt, int index)
		{
			Draw(g, pt.X, pt.Y, index);
		}

		public void Draw(Graphics g, int x, int y, int index)
		{
			Draw(g, x, y, 0, 0, index);
		}

		/// <summary>
		/// A width or height of 0 means the proxy's ImageSize; the image is read through Images at
		/// the given index.
		/// </summary>
		public void Draw(Graphics g, int x, int y, int width, int height, int index)
		{
			Image image = Images[index];
			Rectangle sourceRect = new Rectangle(0, 0, image.Width, image.Height);
			Rectangle targetRect = new Rectangle(x, y,
				(width == 0 ? ImageSize.Width : width), 
				(height == 0 ? ImageSize.Height : height));
			
			GraphicsEx.DrawImageEx(g, image, targetRect, sourceRect);
		}
	}
}
