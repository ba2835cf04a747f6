using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Control for displaying an image.
	/// </summary>
	/// <remarks>
	/// System.Drawing.Image class is used to represent the image.
	/// It allows supported image formats, such as .bmp, .jpg, .gif, or .png.
	/// </remarks>
	public class UIImage : UIControl
	{
		private ImageSizeMode	_sizeMode = ImageSizeMode.CenterImage;
		private bool			_DisposeImage;
		private System.Drawing.Image	_Image;
		private System.Drawing.Image	_DefaultImage;
		private ImageSourceType	_ImageSourceType;
		private System.WeakReference _ImageSource;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIImage"/> class.
		/// </summary>
		public UIImage()
		{
			SetFlags(ElementInternalFlags.TransparentMouse, true);
		}

		/// <exclude/>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(_Image != null && _DisposeImage)
					_Image.Dispose();
			}
			_Image = null;
			_ImageSource = null;
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets or sets the image size mode.
		/// </summary>
		/// <value>One of the<b>ImageSizeMode</b> values. Default: ImageSizeMode.CenterImage.</value>
		/// <remarks>
		/// Use this property to specify how to size and position the displayed image.  
		/// </remarks>
		public ImageSizeMode ImageSizeMode
		{
			get
			{
				return _sizeMode;
			}
			set
			{
				if(_sizeMode != value)
				{
					_sizeMode = value;
					ResetAutoSizeValue();
					AutoSize = _sizeMode == ImageSizeMode.AutoSize;
					Invalidate();
				}
			}
		}


		/// <summary>
		/// Gets or sets the image to display.
		/// </summary>
		/// <value>System.Drawing.Image the instance of the Image class that represents the picture being displayed.</value>
		public System.Drawing.Image Image
		{
			get { return _Image; }
			set
			{
				if(_Image != null && _DisposeImage && _Image != value)
					_Image.Dispose();
				_DisposeImage = false;
				_Image = value;
				if(AutoSize)
					ResetAutoSizeValue();
				Invalidate();
			}
		}

		/// <exclude/>
		protected virtual bool ShouldSerializeImage()
		{
			return Image != null;
		}
		/// <exclude/>
		public virtual void ResetImage()
		{
			Image = null;
		}

		/// <summary>
		/// Gets or sets the image that is displayed when the <see cref="UIImage.Image"/> is empty.
		/// </summary>
		/// <value>Image that is rendered if the <see cref="UIImage.Image"/> is not present. Default: <b>null</b>.</value>
		public System.Drawing.Image DefaultImage
		{
			get { return _DefaultImage; }
			set
			{
				_DefaultImage = value;
				if(_Image == null || _Image.Width == 0)
					Invalidate();
			}
		}

		/// <exclude/>
		protected virtual bool ShouldSerializeDefaultImage()
		{
			return DefaultImage != null;
		}
		/// <exclude/>
		public virtual void ResetDefaultImage()
		{
			DefaultImage = null;
		}

		/// <summary>
		/// Specifies the type of the ImageSource property.
		/// </summary>
		/// <value>One of the <b>ImageSourceType</b> values.</value>
		public ImageSourceType ImageSourceType
		{
			get { return _ImageSourceType; }
			set { _ImageSourceType = value; }
		}

		/// <summary>
		/// Provides an alternate way to set the image.
		/// The type of the ImageSource property value is defined by the ImageSourceType property.
		/// </summary>
		/// <seealso cref="UIImage.ImageSourceType"/>
		/// <value>Alternate way of obtaining the UIImage.Image. Usually a file path or other binary data.</value>
		public object ImageSource
		{
			get
			{
				if(_ImageSource == null || !_ImageSource.IsAlive)
					return null;
				return _ImageSource.Target;
			}
			set
			{
				if(_Image != null && _DisposeImage)
				{
					_Image.Dispose();
					_Image = null;
				}
				_ImageSource = null;
				System.Object vData = value;
				if(vData != null)
				{
					_ImageSource = new WeakReference(vData);
					switch(_ImageSourceType)
					{
						case ImageSourceType.Image:
							if(vData is System.Drawing.Image)
							{
								_DisposeImage = false;
								Image = (System.Drawing.Image)vData;
								return;
							}
							break;
						case ImageSourceType.Base64:
							try
							{
								if(vData is String)
								{
									String src = (String)vData;
									if(src == String.Empty)
										return;
									vData = System.Convert.FromBase64String(src);
								}
								else if(vData is Char[])
								{
									Char[] src = (Char[])vData;
									if(src.Length == 0)
										return;
									vData = System.Convert.FromBase64CharArray(src, 0, src.Length);
								}
								else
									break;
							}
							catch(FormatException)
							{
								throw new FormatException("ImageSourceType is set to ImageSourceType.Base64 and the value is not in base 64 format.");
							}
							goto case ImageSourceType.ByteArray;
						case ImageSourceType.ByteArray:
							if(vData is Byte[])
							{
								Byte[] bytes = (Byte[])vData;
								if(bytes.Length == 0)
									return;
								vData = new System.IO.MemoryStream(bytes);
								goto case ImageSourceType.Stream;
							}
							break;
						case ImageSourceType.Stream:
							if(vData is System.IO.Stream)
							{
								Image = new Bitmap((System.IO.Stream)vData);
								_DisposeImage = true;
								return;
							}
							break;
						case ImageSourceType.FilePath:
							if(vData is String)
							{
								String path = (String)vData;
								if(path != String.Empty)
								{
									if(System.IO.File.Exists(path))
									{
										Image = new Bitmap(path);
										_DisposeImage = true;
									}
									else
									{
										_DisposeImage = false;
										Image = DefaultImage;
									}
								}
								return;
							}
							break;
					}
					throw new System.ArgumentException(string.Format("Specified object type {0} does not correspond to current ImageSourceType which is {1}",
						value != null? value.GetType().FullName: "(null)", _ImageSourceType));
				}
			}
		}

		/// <exclude/>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			System.Drawing.Image _image = _Image;

			Size clientSize = rect.Size;
			if(clientSize.Width <= 0 || clientSize.Height <= 0)
				return;
			
			if(_image == null || _image.Width == 0)
				_image = _DefaultImage;

			if(_image != null && _image.Width > 0)
			{
				Size imageSize = _image.Size;
				if(_sizeMode == ImageSizeMode.Normal || _sizeMode == ImageSizeMode.AutoSize)
				{
					if(imageSize.Width > clientSize.Width) imageSize.Width = clientSize.Width;
					if(imageSize.Height > clientSize.Height) imageSize.Height = clientSize.Height;

					Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics, _image, 
						new Rectangle(rect.X, rect.Y, imageSize.Width, imageSize.Height),
						new Rectangle(0, 0, imageSize.Width, imageSize.Height));
				}
				else if(_sizeMode == ImageSizeMode.CenterImage)
				{
					Point srcPoint = Point.Empty;
					Point dstPoint = rect.Location;

					if (imageSize.Width > clientSize.Width)
					{
						srcPoint.X = (imageSize.Width - clientSize.Width) / 2;
						imageSize.Width = clientSize.Width;
					}
					else
					{
						dstPoint.X += (clientSize.Width - imageSize.Width) / 2;
					}

					if (imageSize.Height > clientSize.Height)
					{
						srcPoint.Y = (imageSize.Height - clientSize.Height) / 2;
						imageSize.Height = clientSize.Height;
					}
					else
					{
						dstPoint.Y += (clientSize.Height - imageSize.Height) / 2;
					}

					Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics, _image, 
						new Rectangle(dstPoint.X, dstPoint.Y, imageSize.Width, imageSize.Height), 
						new Rectangle(srcPoint.X, srcPoint.Y, imageSize.Width, imageSize.Height));
				}
				else if(_sizeMode == ImageSizeMode.StretchImage)
				{
					Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics, _image, 
						rect, new Rectangle(0, 0, imageSize.Width, imageSize.Height));
				}
				else
				{
					float ratio = (float)clientSize.Width / imageSize.Width;
					float ratio2 = (float)clientSize.Height / imageSize.Height;

					if(ratio > ratio2)
						ratio = ratio2;

					Renvaren.Drawing.GraphicsEx.DrawImageEx(e.Graphics, _image, 
						new Rectangle(rect.Left, rect.Top, (int)(ratio * imageSize.Width), (int)(ratio * imageSize.Height)),
						new Rectangle(0, 0, imageSize.Width, imageSize.Height));
				}
			}
		}

		/// <exclude/>
		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(100, 100);
			}
		}

		/// <exclude/>
		public override Size DesiredSize
		{
			get
			{
				if(_Image != null && _Image.Width > 0)
				{
					Size size = _Image.Size;
					return AddPadding(size);
				}
				else
					return base.DesiredSize;
			}
		}

		/// <exclude/>
		protected override void OnAutoSizeChanged()
		{
			base.OnAutoSizeChanged ();
			if(_sizeMode == ImageSizeMode.AutoSize && !AutoSize)
				_sizeMode = ImageSizeMode.CenterImage;
			if(_sizeMode != ImageSizeMode.AutoSize && AutoSize)
				_sizeMode = ImageSizeMode.AutoSize;
		}
	}
}
