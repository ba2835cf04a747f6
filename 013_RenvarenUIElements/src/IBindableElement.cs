using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Provides functions that an element component uses to support simple binding to a data source.
	/// </summary>
	public interface IBindableElement : System.IDisposable, IComponent 
	{

		ElementBindingsCollection DataBindings
		{
			get;
		}

		BindingContext BindingContext
		{
			get;
			set;
		}
	}
}
