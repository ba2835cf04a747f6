/*
 * Lets a list view choose a row template for each item at run time. SelectTemplate wraps the
 * container, item and index in an args object, raises SelectTamplate, and returns whatever control
 * a handler stored in UIControl, or null when no handler sets one.
 */
using System;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Use the DataTemplateSelector class to provide a custom way for UIListView to determine an appropriate data template for a data item source for the UIListView at run-time.
	/// </summary>
	public class DataTemplateSelector : System.ComponentModel.Component
	{
		public DataTemplateSelector ()
		{
		}
		/// <summary>
		/// All handlers share one args object, so the last handler that sets UIControl decides the
		/// result.
		/// </summary>
		public UIControl SelectTemplate (UIListView container, object item, int itemIndex)
		{
			SelectTemplateEventArgs e = new SelectTemplateEventArgs (container, item, itemIndex);
			OnSelectTemplate (e);
			return e.UIControl;
		}

		/// <summary>
		/// Raised when UIListView want to select template. User of this class can connect event and return different Template based for item.
		/// </summary>
		public event SelectTemplateEventHandler SelectTamplate;
		
		protected virtual void OnSelectTemplate (SelectTemplateEventArgs e)
		{
			if ( SelectTamplate != null)
				SelectTamplate(this, e);
		}
	}
	/// <summary>
	/// The container, item and index are read-only inputs; UIControl is the only output and starts
	/// as null.
	/// </summary>
	public class SelectTemplateEventArgs : EventArgs
	{
		private UIListView m_container;
		private object m_item;
		private int m_itemIndex;
		private UIControl m_uiControl;

		public SelectTemplateEventArgs (UIListView container, object item, int itemIndex)
		{
			m_container = container;
			m_item = item;
			m_itemIndex = itemIndex;
			m_uiControl = null;
		}
		public UIListView Container
		{
			get { return m_container; }
		}

		public object Item
		{
			get { return m_item; }
		}

		public int ItemIndex
		{
			get { return m_itemIndex; }
		}

		public UIControl UIControl
		{
			get { return m_uiControl; }
			set { m_uiControl = value; }
		}
	}
}
