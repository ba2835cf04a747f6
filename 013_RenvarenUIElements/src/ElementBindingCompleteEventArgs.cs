#if !MF_FRAMEWORK_VERSION_V1_1 && !WindowsCE && !MONOTOUCH 
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Provides data for the BindingComplete event. This event occurs when the value of the Binding object transfers to the managed property. 
	/// </summary>
	public class ElementBindingCompleteEventArgs : CancelEventArgs
	{
		#region Data members
		private ElementBinding binding;  
		private BindingCompleteContext context; 
		private string errorText; 
		private Exception exception;
		private BindingCompleteState state;
		#endregion

		/// <summary>
		///  Initializes a new instance of the BindingCompleteEventArgs class 
		/// </summary>
		/// <param name="binding">The binding associated with this event.</param>
		/// <param name="state">One of the BindingCompleteState enumeration values.</param>
		/// <param name="context">One of the BindingCompleteContext enumeration values.</param>
		public ElementBindingCompleteEventArgs(ElementBinding binding, BindingCompleteState state, BindingCompleteContext context)
            : this(binding, state, context, string.Empty, null, false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the BindingCompleteEventArgs class using the specified error message.
		/// </summary>
		/// <param name="binding">The binding associated with this event.</param>
		/// <param name="state">One of the BindingCompleteState enumeration values.</param>
		/// <param name="context">One of the BindingCompleteContext enumeration values.</param>
		/// <param name="errorText">The error text associated with this event.</param>
		public ElementBindingCompleteEventArgs(ElementBinding binding, BindingCompleteState state, BindingCompleteContext context, string errorText)
            : this(binding, state, context, errorText, null, true)
		{
		}

		/// <summary>
		/// Initializes a new instance of the BindingCompleteEventArgs class using the specified error message and Exception.
		/// </summary>
		/// <param name="binding">The binding associated with this event.</param>
		/// <param name="state">One of the BindingCompleteState enumeration values.</param>
		/// <param name="context">One of the BindingCompleteContext enumeration values.</param>
		/// <param name="errorText">The error text associated with this event.</param>
		/// <param name="exception">An Exception derived object that is the result of a cast failure or the result of an exception thrown by the type converter.</param>
		public ElementBindingCompleteEventArgs(ElementBinding binding, BindingCompleteState state, BindingCompleteContext context, string errorText, Exception exception)
            : this(binding, state, context, errorText, exception, true)
		{
		}

		public ElementBindingCompleteEventArgs(ElementBinding binding, BindingCompleteState state, BindingCompleteContext context, string errorText, Exception exception, bool cancel)
            :base(cancel)
		{
			this.binding = binding;
			this.state = state;
			this.context = context;
			this.errorText = (errorText == null) ? string.Empty : errorText;
			this.exception = exception;
		}

		/// <summary>
		/// Gets the Binding object associated with this event. 
		/// </summary>
		public ElementBinding Binding
		{
			get {return this.binding;}
		}

		/// <summary>
		/// Gets the enumeration value that indicates whether the Binding object is associated with a control or a data source.
		/// </summary>
		public BindingCompleteContext BindingCompleteContext
		{
			get{return this.context;}
		}

		/// <summary>
		/// Gets the BindingCompleteState that indicates how the binding completed.  
		/// </summary>
		public BindingCompleteState BindingCompleteState
		{
			get {return this.state;}
		}

		/// <summary>
		/// Gets the error text string that is the result of an exception during the binding.
		/// </summary>
		public string ErrorText
		{
			get {return this.errorText;}
		}

		/// <summary>
		/// Gets the Exception where the binding failed. 
		/// </summary>
		public System.Exception Exception
		{
			get {return this.exception;}
		}
	}
}
#endif
