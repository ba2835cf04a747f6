/*
 * Keeps images in an ImageCollection with its own ImageSize and mirrors them into a WinForms
 * ImageList. That native list is either passed to the constructor or created on the first read of
 * NativeImageList. A size change rebuilds the native list at the new size, with each side clamped
 * to 256 pixels. Drawing scales an image from the managed collection into a target rectangle
 * through GraphicsEx. Implicit conversions run in both directions, and EndInit rescales ImageSize
 * by the ratio of the current DPI to AutoScaleDimensions.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Reflection;

using Renvaren.Drawing;

namespace Renvaren.Controls
{
	public class ImageListEx : Component, IConvertible, ISupportInitialize
	{
		// native image list support
		private ImageList m_imageList = null;
		/// <summary>
		/// True only for a native list created by NativeImageList; a list passed to the constructor
		/// is never disposed by this component.
		/// </summary>
		private bool m_ownsImageList = false;
	
		private ImageCollection m_images = new ImageCollection();
		private Size m_imageSize = new Size(16, 16);

		private SizeF m_autoScaleDimensions = new SizeF(0, 0);
		private SizeF m_currentAutoScaleDimensions = new SizeF(0, 0);
		

		public ImageListEx() : base()
		{			
		}

		/// <summary>
		/// Images are copied from the native list into the collection before the collection is
		/// attached to it. Attaching first would make each Add push the image back into the native
		/// list as a duplicate.
		/// </summary>
		public ImageListEx(ImageList imageList)
		{		
			m_imageList = imageList;
			m_imageSize = imageList.ImageSize;
			ReloadManagedImageList();

			Images.NativeImageList = m_imageList;
		}

		protected override void Dispose(bool disposing)
		{
			// A wrapped list that is not owned is left untouched, because clearing m_images while
			// attached would also empty that native list.
			if ( disposing && (m_imageList == null || m_ownsImageList) )
			{
				m_images.Clear();

				if (m_imageList != null)
					m_imageList.Dispose();
			}
			m_imageList = null;

			base.Dispose( disposing );
		}

		#region Properties
		public ImageCollection Images
		{
			get{ return m_images; }
		}

		[DefaultValue("16, 16")]
		public Size ImageSize 
		{ 
			get { return m_imageSize; }
			// Only an actual change is validated and applied; the native list is then emptied,
			// resized and refilled from the managed images.
			set 
			{
				if (m_imageSize != value) 
				{
					if (value.Width < 1 || value.Height < 1)
						throw new ArgumentException("ImageSize must be equal or greater then 1.");

					m_imageSize = value;
					if (m_imageList != null)
					{
						m_imageList.Images.Clear();
						SetNativeImageListSize(m_imageSize);
						ReloadNativeImageList();
					}
				}
			}
		}

		public ImageList NativeImageList
		{
			get 
			{ 
				// Created lazily in a fixed order: sized first, then filled from Images, then
				// attached, so mirroring starts from matching contents.
				if (m_imageList == null)
				{
					m_imageList = new ImageList();
					m_ownsImageList = true;
					SetNativeImageListSize(ImageSize);					
					ReloadNativeImageList();
					Images.NativeImageList = m_imageList;
				}

				return m_imageList; 				
			}
		}

		[DefaultValue("0,0")]
		public SizeF AutoScaleDimensions 
		{ 
			get{ return m_autoScaleDimensions; }
			set{ m_autoScaleDimensions = value; }
		}

		public SizeF CurrentAutoScaleDimensions 
		{ 
			get{ return m_currentAutoScaleDimensions; }
			set{ m_currentAutoScaleDimensions = value; }
		}
		#endregion

		#region Functions
		public virtual void Scale(SizeF factor) 
		{
			// Example: ImageSize 16x16 with factor 1.5 gives 24x24; a factor of exactly 1 on both
			// axes leaves the size alone.
			if (factor.Width != 1 || factor.Height != 1)
				ImageSize = new Size((int)Math.Round(ImageSize.Width * factor.Width), (int)Math.Round(ImageSize.Height * factor.Height));
		}

		public override string ToString() 
		{
			string s = base.ToString();
			if (Images != null) 
				return s + " Images.Count: " + Images.Count.ToString(CultureInfo.CurrentCulture) + ", ImageSize: " + ImageSize.ToString();
			else 
				return s;
		}

		public void Draw(Graphics g, Point pt, int index)
		{
			Draw(g, pt.X, pt.Y, index);
		}

		public void Draw(Graphics g, int x, int y, int index)
		{
			Draw(g, x, y, 0, 0, index);
		}

		/// <summary>
		/// A width or height of 0 means ImageSize. The index must be in range, because the
		/// collection returns null for any other index and image.Width would then throw.
		/// </summary>
		public void Draw(Graphics g, int x, int y, int width, int height, int index)
		{
			Image image = m_images[index];
			Rectangle sourceRect = new Rectangle(0, 0, image.Width, image.Height);
			Rectangle targetRect = new Rectangle(x, y,
				(width == 0 ? ImageSize.Width : width), 
				(height == 0 ? ImageSize.Height : height));

			GraphicsEx.DrawImageEx(g, image, targetRect, sourceRect);
		}
		#endregion 

		#region Private Functions
		private void ReloadNativeImageList()
		{
			if (m_imageList != null)
			{
				foreach (Image image in Images)
				{
					m_imageList.Images.Add(image);
				}
			}
		}

		private void ReloadManagedImageList()
		{
			if (m_imageList != null)
			{
				foreach (Image image in m_imageList.Images)
				{
					Images.Add(image);
				}
			}
		}

		/// <summary>
		/// A side larger than 256 is clamped to 256 and the other side is scaled with integer
		/// division to keep the aspect ratio; 512x300 becomes 256x150, and 100x400 becomes 64x256.
		/// </summary>
		private void SetNativeImageListSize(Size size)
		{
			if (size.Width > 256 || size.Height > 256)
			{
				if (size.Width > size.Height)
				{
					size.Height = size.Height * 256 / size.Width;
					size.Width = 256;
				}
				else
				{
					size.Width = size.Width * 256 / size.Height;
					size.Height = 256;
				}
			}
			m_imageList.ImageSize = size;
		}
		#endregion

		#region IConvertible Members

		/// <summary>
		/// Goes through IConvertible.ToType, so a null wrapper gives null; otherwise the result is
		/// NativeImageList, which creates the native list on first use.
		/// </summary>
		public static implicit operator ImageList(ImageListEx imageList)
		{
			IConvertible convertible = (IConvertible)imageList;
			if (convertible != null)
				return convertible.ToType(typeof(ImageList), null) as ImageList;
			else
				return null;			
		}

		/// <summary>
		/// Each conversion wraps the native list in a new ImageListEx that does not own it.
		/// </summary>
		public static implicit operator ImageListEx(ImageList imageList)
		{
			return new ImageListEx(imageList);
		}

		TypeCode IConvertible.GetTypeCode()
		{
			return TypeCode.Object;
		}

		/// <summary>
		/// Only GetTypeCode and ToType do anything; every primitive conversion throws
		/// NotSupportedException.
		/// </summary>
		bool IConvertible.ToBoolean(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		byte IConvertible.ToByte(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		char IConvertible.ToChar(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		decimal IConvertible.ToDecimal(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		double IConvertible.ToDouble(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		short IConvertible.ToInt16(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		int IConvertible.ToInt32(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		long IConvertible.ToInt64(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		sbyte IConvertible.ToSByte(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		float IConvertible.ToSingle(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		string IConvertible.ToString(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		object IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			// Reads the value through a component-model property descriptor named NativeImageList
			// when one is found, and reads the property directly otherwise. A request for any
			// other type returns this wrapper itself.
			if (conversionType == typeof(ImageList))
			{
				// localization may change the property name
				PropertyDescriptor prop = TypeDescriptor.GetProperties(this)["NativeImageList"];
				if (prop != null)
				{
					return prop.GetValue(this);
				}
				else
				{
					return this.NativeImageList;
				}
			}
			else
			{
				return this;
			}
		}

		ushort IConvertible.ToUInt16(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		uint IConvertible.ToUInt32(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}

		ulong IConvertible.ToUInt64(IFormatProvider provider)
		{
			throw new NotSupportedException();
		}
		#endregion
	

		#region ISupportInitialize Members

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
			// Scaling is skipped in the designer, so designed sizes stay as set.
			if (Site != null && Site.DesignMode)
				return;

			CurrentAutoScaleDimensions = new SizeF(GraphicsEx.CurrentDpi.Width, GraphicsEx.CurrentDpi.Height);

			// A zero AutoScaleDimensions turns scaling off. Example: designed at 96x96 and running
			// at 192x192 gives factor 2, so 16x16 becomes 32x32.
			if (AutoScaleDimensions.Width != 0 && AutoScaleDimensions.Height != 0)
			{	
				SizeF scale = new SizeF(CurrentAutoScaleDimensions.Width/AutoScaleDimensions.Width, 
					CurrentAutoScaleDimensions.Height/AutoScaleDimensions.Height);				
				
				Scale(scale);
			}

		}

		#endregion
	}
 
}
