/*
 * Abstracts reading and writing a themable property on a component. The base class forwards to
 * optional get and set delegates, while the default variant goes through a PropertyDescriptor.
 * RequirePropertyDescriptor tells callers whether a descriptor must be supplied.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Renvaren.UIElements;

namespace Renvaren.UIElements.Themes
{
	public class UIStyledProperty
	{
		private SetValueHandler m_setHandler;
		private GetValueHandler m_getHandler;
		public UIStyledProperty() : this((GetValueHandler)null, (SetValueHandler)null)
		{}

		public UIStyledProperty(SetValueHandler setHandler) : this(null, setHandler)
		{}
		public UIStyledProperty(GetValueHandler getHandler, SetValueHandler setHandler)
		{
			m_getHandler = getHandler;
			m_setHandler = setHandler;
		}

		/// <summary>
		/// With no getter delegate the result is null; pd is not used by this class.
		/// </summary>
		public virtual object GetValue(object component, PropertyDescriptor pd) 
		{
			if (m_getHandler!=null)
				return m_getHandler(component);
			return null;
		}
		public virtual void SetValue(object component, object value, PropertyDescriptor pd) 
		{
			if (m_setHandler!=null)
				m_setHandler(component, value);
		}
		public virtual bool RequirePropertyDescriptor {get{return false;}}
	}
	public class UISDefaultStyledProperty : UIStyledProperty
	{
		public UISDefaultStyledProperty() : base()
		{
		}
		/// <summary>
		/// The delegates are ignored here. A null descriptor reads as null and makes SetValue a
		/// no-op.
		/// </summary>
		public override object GetValue(object component, PropertyDescriptor pd)
		{
			if (pd!=null)
				return pd.GetValue(component);
			return null;
		}
		public override void SetValue(object component, object value, PropertyDescriptor pd)
		{
			if (pd!=null)
				pd.SetValue(component, value);
		}
		public override bool RequirePropertyDescriptor {get{return true;}}	
	}

	
}
