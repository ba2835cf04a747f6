using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using Renvaren.Drawing.Imaging;




#if NET40CF

namespace Renvaren.Controls
{
	public class ImageCollectionProxy : System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable, System.IDisposable
	{
		System.ComponentModel.Component m_imageList;
		public ImageCollectionProxy(System.ComponentModel.Component imageList)
		{
			m_imageList = imageList;
		}
		~ImageCollectionProxy()
		{
			Dispose();
		}
		public void Dispose()
		{
			m_imageList = null;
		}
		public void Add(System.Drawing.Image image)
		{
			if (m_imageList is System.Windows.Forms.ImageList)
				((System.Windows.Forms.ImageList)m_imageList).Images.Add(image);
			if (m_imageList is ImageListEx)
				((ImageListEx)m_imageList).Images.Add(image);
		}
		public void Clear()
		{
			if (m_imageList is System.Windows.Forms.ImageList)
				((System.Windows.Forms.ImageList)m_imageList).Images.Clear();
			if (m_imageList is ImageListEx)
				((ImageListEx)m_imageList).Images.Clear();
		}
		public bool Contains(System.Drawing.Image image)
		{
			if (m_imageList is System.Windows.Forms.ImageList)
				return ((System.Collections.IList)((System.Windows.Forms.ImageList)m_imageList).Images).Contains(image);
			return (m_imageList is ImageListEx)? ((ImageListEx)m_imageList).Images.Contains(image) : false;
		}

		public int IndexOf(System.Drawing.Image image)
		{
			if (m_imageList is System.Windows.Forms.ImageList)
				return ((System.Collections.IList)((System.Windows.Forms.ImageList)m_imageList).Images).IndexOf(image);
			if (m_imageList is ImageListEx)
				return ((ImageListEx)m_imageList).Images.IndexOf(image);
			return -1;
		}
		public void Insert(int index, System.Drawing.Image image)
		{
			if (m_imageList is System.Windows.Forms.ImageList)
				((System.Collections.IList)((System.Windows.Forms.ImageList)m_imageList).Images).Insert(index, image);
			if (m_imageList is ImageListEx)
				((ImageListEx)m_imageList).Images.Insert(index, image);
		}
		public bool IsReadOnly
		{
			get
			{
				if (m_imageList is System.Windows.Forms.ImageList)
					return ((System.Windows.Forms.ImageList)m_imageList).Images.IsReadOnly;
				return (m_imageList is ImageListEx)? ((ImageListEx)m_imageList).Images.IsReadOnly : false;
			}
		}
		public void Remove(System.Drawing.Image image)
		{
			if (m_imageList is System.Windows.Forms.ImageList)
				((System.Collections.IList)((System.Windows.Forms.ImageList)m_imageList).Images).Remove(image);
			if (m_imageList is ImageListEx)
				((ImageListEx)m_imageList).Images.Remove(image);
		}
		public void RemoveAt(int index)
		{
			if (m_imageList is System.Windows.Forms.ImageList)
				((System.Windows.Forms.ImageList)m_imageList).Images.RemoveAt(index);
			if (m_imageList is ImageListEx)
				((ImageListEx)m_imageList).Images.RemoveAt(index);
		}
		public System.Drawing.Image this[int index]
		{
			get
			{
				if (m_imageList is System.Windows.Forms.ImageList)
					return ((System.Windows.Forms.ImageList)m_imageList).Images[index];
				if (m_imageList is ImageListEx)
					return ((ImageListEx)m_imageList).Images[index];
				return null;
			}
			set
			{
				if (m_imageList is System.Windows.Forms.ImageList)
					((System.Windows.Forms.ImageList)m_imageList).Images[index] = value;
				if (m_imageList is ImageListEx)
					((ImageListEx)m_imageList).Images[index] = value;
			}
		}
		public int Count
		{
			get
			{
				if (m_imageList is System.Windows.Forms.ImageList)
					return ((System.Windows.Forms.ImageList)m_imageList).Images.Count;
				return (m_imageList is ImageListEx)? ((ImageListEx)m_imageList).Images.Count : 0;
			}
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			if (m_imageList is System.Windows.Forms.ImageList)
				return ((System.Windows.Forms.ImageList)m_imageList).Images.GetEnumerator();
			return (m_imageList is ImageListEx)? ((ImageListEx)m_imageList).Images.GetEnumerator() : null;
		}

		#region IList Members
		int System.Collections.IList.Add(object value)
		{
			Add(value as System.Drawing.Image);
			return this.Count - 1;
		}

		void System.Collections.IList.Clear()
		{
			Clear();
		}

		bool System.Collections.IList.Contains(object value)
		{
			return Contains(value as System.Drawing.Image);
		}

		int System.Collections.IList.IndexOf(object value)
		{
			return IndexOf(value as System.Drawing.Image);
		}

		void System.Collections.IList.Insert(int index, object value)
		{
			Insert(index, value as System.Drawing.Image);
		}

		bool System.Collections.IList.IsFixedSize
		{
			get 
			{
				if (m_imageList is System.Windows.Forms.ImageList)
					return ((System.Collections.IList)((System.Windows.Forms.ImageList)m_imageList).Images).IsFixedSize;
				return (m_imageList is ImageListEx)? ((System.Collections.IList)((ImageListEx)m_imageList).Images).IsFixedSize : false;
			}
		}

		bool System.Collections.IList.IsReadOnly
		{
			get
			{
				return IsReadOnly;
			}
		}

		void System.Collections.IList.Remove(object value)
		{
			Remove(value as System.Drawing.Image);
		}

		void System.Collections.IList.RemoveAt(int index)
		{
			RemoveAt(index);
		}

		object System.Collections.IList.this[int index]
		{
			get
			{
				return this[index];
			}
			set
			{
				this[index] = value as System.Drawing.Image;
			}
		}
		#endregion

		#region ICollection Members
		void System.Collections.ICollection.CopyTo(System.Array array, int index)
		{
			if (m_imageList is System.Windows.Forms.ImageList)
				((System.Collections.ICollection)((System.Windows.Forms.ImageList)m_imageList).Images).CopyTo(array, index);
			if (m_imageList is ImageListEx)
				((System.Collections.ICollection)((ImageListEx)m_imageList).Images).CopyTo(array, index);
		}

		int System.Collections.ICollection.Count
		{
			get
			{
				return this.Count;
			}
		}

		bool System.Collections.ICollection.IsSynchronized
		{
			get
			{
				if (m_imageList is System.Windows.Forms.ImageList)
					return ((System.Collections.ICollection)((System.Windows.Forms.ImageList)m_imageList).Images).IsSynchronized;
				return (m_imageList is ImageListEx)? ((System.Collections.ICollection)((ImageListEx)m_imageList).Images).IsSynchronized : false;
			}
		}

		object System.Collections.ICollection.SyncRoot
		{
			get 
			{
				if (m_imageList is System.Windows.Forms.ImageList)
					return ((System.Collections.ICollection)((System.Windows.Forms.ImageList)m_imageList).Images).SyncRoot;
				return (m_imageList is ImageListEx)? ((System.Collections.ICollection)((ImageListEx)m_imageList).Images).SyncRoot : null;
			}
		}
		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion
	}
}

namespace Renvaren.Drawing.Imaging
{
	internal struct ImageInfo
	{
		public uint GuidPart1;
		public uint GuidPart2;
		public uint GuidPart3;
		public uint GuidPart4;
		public PixelFormatID pixelFormat;
		public int Width;
		public int Height;
		public uint TileWidth;
		public uint TileHeight;
		public double Xdpi;
		public double Ydpi;
		public uint Flags;

		public ImageInfo(PixelFormatID format)
		{
			GuidPart1 = 0;
			GuidPart2 = 0;
			GuidPart3 = 0;
			GuidPart4 = 0;
			pixelFormat = format;
			Width = 0;
			Height = 0;
			TileWidth = 0;
			TileHeight = 0;
			Xdpi = 0;
			Ydpi = 0;
			Flags = 0;
		}
	}

	internal struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		public RECT(int l, int t, int r, int b)
		{
			left = l;
			top = t;
			right = r;
			bottom = b;
		}
	}
}
#endif // NET40CF
