/*
 * Holds an ordered list of Image objects. Once a native ImageList is attached through
 * NativeImageList, the CollectionBase completion hooks replay each clear, insert, replace and
 * remove onto that list's Images, so both lists keep the same order. Attaching copies nothing, so
 * the native list must already hold matching images; ImageListEx fills it before attaching.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;

namespace Renvaren.Controls
{
	public class ImageCollection : CollectionBase
	{
		// Native support
		private ImageList m_nativeImageList = null;

		public ImageCollection() : base()
		{}

		#region Public Properties
		public ImageList NativeImageList
		{
			get { return m_nativeImageList; }
			set { m_nativeImageList = value; }
		}
		#endregion

		public Image[] ToImages()
		{
			return (Image[])InnerList.ToArray(typeof(Image));
		}
		
		#region CollectionBase Implementation
		public int Add (Image value)
		{
			return List.Add(value);
		}

		public int IndexOf (Image value)
		{
			return List.IndexOf(value);
		}

		public void Insert (int index, Image value)
		{
			List.Insert(index, value);
		}

		public void Remove (Image value)
		{
			List.Remove(value);
		}

		public bool Contains (Image value)
		{
			return List.Contains(value);
		}

		/// <summary>
		/// An out-of-range index gives null on read and is ignored on write instead of throwing.
		/// </summary>
		public Image this[int index] 
		{
			get 
			{ 
				if (index >= 0 && index < List.Count)
					return (Image)InnerList[index];
				else 
					return null;
			}
			set 
			{ 
				if (index >= 0 && index < List.Count)
					List[index] = value; 
			}
		}

		public bool IsReadOnly
		{
			get { return ((IList)this).IsReadOnly; }
		}
		#endregion

		protected override void OnClearComplete()
		{
			if (m_nativeImageList != null)
				m_nativeImageList.Images.Clear();

			base.OnClearComplete ();
		}

		/// <summary>
		/// This hook runs after the item is already in InnerList, so an index equal to Count - 1
		/// means an append. For example, with three images Add returns index 3, Count is 4, and the
		/// image is simply added to the native list. Any other position rebuilds the whole native
		/// list in order.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{	
			if (m_nativeImageList != null && value is Image)
			{
				if (index == InnerList.Count - 1)
					m_nativeImageList.Images.Add((Image)value);
				else
				{
					m_nativeImageList.Images.Clear();
					m_nativeImageList.Images.AddRange(ToImages());
				}
			}
			
			base.OnInsertComplete (index, value);
		}

		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			if (m_nativeImageList != null && newValue is Image)
				m_nativeImageList.Images[index] = (Image)newValue;

			base.OnSetComplete (index, oldValue, newValue);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			if (m_nativeImageList != null)
				m_nativeImageList.Images.RemoveAt(index);
			
			base.OnRemoveComplete (index, value);
		}

	}
}
