/*
 * The data side of an ElementBinding: the data source, the member of its current item that the
 * binding names (the item itself for an empty member), and the binding manager that says which
 * item is current. Values are read and written through the member's PropertyDescriptor.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Renvaren.UIElements.Binding
{
	internal class BindToObject
	{
		private ElementBinding m_owner;
		private BindingMemberInfo m_dataMember;
		private object m_dataSource;
		private BindingManagerBase m_bindingManager;
		private PropertyDescriptor m_fieldInfo;

		public BindToObject(ElementBinding owner, string dataMember)
		{
			m_owner = owner;
			m_dataMember = new BindingMemberInfo(dataMember);
		}

		public object DataSource
		{
			get { return m_dataSource; }
			set { m_dataSource = value; }
		}

		public BindingMemberInfo BindingMemberInfo
		{
			get { return m_dataMember; }
		}

		public void SetBindingManagerBase(BindingManagerBase bindingManager)
		{
			m_bindingManager = bindingManager;
			CheckBinding();
		}

		/// <summary>
		/// Finds the bound member among the properties of the manager's items.
		/// </summary>
		public void CheckBinding()
		{
			m_fieldInfo = null;
			string field = m_dataMember.BindingField;
			if (m_bindingManager != null && field.Length > 0)
				m_fieldInfo = m_bindingManager.GetItemProperties().Find(field, true);
		}

		private object Current
		{
			get
			{
				if (m_bindingManager == null || m_bindingManager.Count == 0 || m_bindingManager.Position < 0)
					return null;
				return m_bindingManager.Current;
			}
		}

		public Type BindToType
		{
			get
			{
				if (m_fieldInfo != null)
					return m_fieldInfo.PropertyType;
				CurrencyManager cm = m_bindingManager as CurrencyManager;
				if (cm != null && cm.List != null)
					return ListBindingHelper.GetListItemType(cm.List);
				object current = Current;
				return current != null ? current.GetType() : typeof(object);
			}
		}

		public object GetValue()
		{
			object current = Current;
			if (current != null && m_fieldInfo != null)
				return m_fieldInfo.GetValue(current);
			return current;
		}

		public void SetValue(object value)
		{
			object current = Current;
			if (current != null && m_fieldInfo != null)
				m_fieldInfo.SetValue(current, value);
		}

		public string DataErrorText
		{
			get
			{
				IDataErrorInfo info = Current as IDataErrorInfo;
				if (info == null)
					return string.Empty;
				string text = m_fieldInfo != null ? info[m_fieldInfo.Name] : info.Error;
				return text != null ? text : string.Empty;
			}
		}
	}
}
