/*
 * Binds one property of an IBindableElement to a member of a data source, following the WinForms
 * Binding model. The constructors only store settings and create a BindToObject. BindTo then gets
 * a BindingManagerBase from the element's BindingContext, waiting for an
 * ISupportInitializeNotification source to finish initializing first. SetListManager subscribes to
 * the manager's events, and CheckBinding resolves the dotted target property through
 * TypeDescriptor. UpdateIsBinding then switches the binding on, hooks the element's change and
 * Validating events, and does a first sync. PushData runs a source value through FormatObject into
 * the element, PullData runs the element value through ParseObject into the source, and flags
 * guard against re-entry between them.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Renvaren.UIElements.Binding;


namespace Renvaren.UIElements
{
	/// <summary>
	/// One instance serves exactly one target property path. The element and the manager are
	/// attached later, through SetBindableElement and BindTo or SetListManager.
	/// </summary>
	public class ElementBinding
	{
		#region Static

		/// <summary>
		/// The field initializer of m_dataSourceUpdateMode and every constructor without a mode
		/// argument read this at construction time, so changing it affects only bindings created
		/// afterwards.
		/// </summary>
		public static DataSourceUpdateMode DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;

		#endregion

		#region Constructor

		/// <summary>
		/// The culture stays null here, and every conversion below then falls back to
		/// CultureInfo.CurrentCulture.
		/// </summary>
		public ElementBinding(string propertyName, string dataMember)
			: this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, null, null, null)
		{
		}

		public ElementBinding(string propertyName, string dataMember, IElementBindingValueConverter converter)
			: this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, converter, null, null)
		{
		}

		public ElementBinding(string propertyName, string dataMember, IElementBindingValueConverter converter, CultureInfo cultureInfo)
			: this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, converter, null, cultureInfo)
		{
		}

		public ElementBinding(string propertyName, string dataMember, IElementBindingValueConverter converter, object converterParameter, CultureInfo cultureInfo)
			: this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, converter, converterParameter, cultureInfo)
		{
		}

		public ElementBinding(string propertyName, string dataMember, bool formattingEnabled)
			: this(propertyName, dataMember, DefaultDataSourceUpdateMode, null, formattingEnabled, string.Empty, null, null, null)
		{
		}

		public ElementBinding(string propertyName, string dataMember, DataSourceUpdateMode dataSourceUpdateMode, bool formattingEnabled)
			: this(propertyName, dataMember, dataSourceUpdateMode, null, formattingEnabled, string.Empty, null, null, null)
		{
		}

		public ElementBinding(string propertyName, string dataMember,
			DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled)
			: this(propertyName, dataMember, dataSourceUpdateMode, nullValue, formattingEnabled, string.Empty, null, null, null)
		{
		}

		public ElementBinding(string propertyName, string dataMember,
			DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled, string formatString)
			: this(propertyName, dataMember, dataSourceUpdateMode, nullValue, formattingEnabled, formatString, null, null, null)
		{
		}

		public ElementBinding(string propertyName, string dataMember,
			DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled, string formatString, CultureInfo cultureInfo)
			: this(propertyName, dataMember, dataSourceUpdateMode, nullValue, formattingEnabled, formatString, null, null, cultureInfo)
		{
		}

		/// <summary>
		/// Every other constructor chains here. BindToObject must exist before CheckBinding runs,
		/// because CheckBinding calls into it and reads its DataSource.
		/// </summary>
		public ElementBinding(string propertyName, string dataMember,
			DataSourceUpdateMode dataSourceUpdateMode, object nullValue, bool formattingEnabled,
			string formatString, IElementBindingValueConverter converter, object converterParameter, CultureInfo cultureInfo)
		{
			m_propertyName = propertyName;
			m_dataMember = dataMember;

			m_bindToObject = new BindToObject(this, dataMember);

			m_formatString = formatString;
			m_formattingEnabled = formattingEnabled;
			m_cultureInfo = cultureInfo;
			m_nullValue = nullValue;
			m_dataSourceUpdateMode = dataSourceUpdateMode;

			m_converter = converter;
			m_converterParameter = converterParameter;

			// With m_element still null this takes CheckBinding's empty branch and UpdateIsBinding
			// finds nothing bindable, so a new binding never starts live.
			CheckBinding();
		}

		#endregion

		#region Properties

		public string PropertyName
		{
			get
			{
				return m_propertyName;
			}
		}

		public string DataMember
		{
			get
			{
				return m_dataMember;
			}
		}

		public IBindableElement BindableElement
		{
			get
			{
				return m_element;
			}
		}

		/// <summary>
		/// The setter only stores the mode, which PullData and Target_PropertyChanged read the next
		/// time the element changes.
		/// </summary>
		public DataSourceUpdateMode DataSourceUpdateMode
		{
			get
			{
				return m_dataSourceUpdateMode;
			}
			set
			{
				if (m_dataSourceUpdateMode != value)
				{
					m_dataSourceUpdateMode = value;
				}
			}
		}

		/// <summary>
		/// Changing the mode pushes at once if bound. CheckBinding allows a read-only target only
		/// under Never, so Never must be set before the element is attached.
		/// </summary>
		public ControlUpdateMode ControlUpdateMode
		{
			get
			{
				return m_controlUpdateMode;
			}
			set
			{
				if (m_controlUpdateMode != value)
				{
					m_controlUpdateMode = value;
					if (IsBinding)
						PushData();
				}
			}
		}

		/// <summary>
		/// This setter and the ones below follow one pattern: store the new setting, then re-push
		/// while bound, so the element shows the source value under the new setting.
		/// </summary>
		public bool FormattingEnabled
		{
			get
			{
				return m_formattingEnabled;
			}
			set
			{
				if (m_formattingEnabled != value)
				{
					m_formattingEnabled = value;
					if (IsBinding)
						PushData();
				}
			}
		}

		public string FormatString
		{
			get
			{
				return m_formatString;
			}
			set
			{
				// Null is normalised to empty so that Equals below cannot throw and the Formatter
				// always receives a string.
				if (value == null)
					value = string.Empty;
				if (!value.Equals(m_formatString))
				{
					m_formatString = value;
					if (IsBinding)
						PushData();
				}
			}
		}

		public CultureInfo CultureInfo
		{
			get
			{
				return m_cultureInfo;
			}
			set
			{
				if (m_cultureInfo != value)
				{
					m_cultureInfo = value;
					if (IsBinding)
						PushData();
				}
			}
		}

		public IElementBindingValueConverter Converter
		{
			get
			{
				return m_converter;
			}
			set
			{
				if (m_converter != value)
				{
					m_converter = value;
					if (IsBinding)
						PushData();
				}
			}
		}

		public object ConverterParameter
		{
			get
			{
				return m_converterParameter;
			}
			set
			{
				if (m_converterParameter != value)
				{
					m_converterParameter = value;
					if (IsBinding)
						PushData();
				}
			}
		}

		public object DataSourceNullValue
		{
			get
			{
				return dsNullValue;
			}
			set
			{
				// Setting this also sets dsNullValueSet, so GetDataSourceNullValue stops using the
				// type default. If the source held the old null marker, WriteValue re-parses the
				// element value under the new marker. If the source holds the new marker,
				// ReadValue refreshes the element.
				if (!object.Equals(dsNullValue, value))
				{
					object oldNullValue = dsNullValue;
					dsNullValue = value;
					dsNullValueSet = true;
					if (IsBinding)
					{
						object dataSourceValue = BindToObject.GetValue();
						if (Formatter.IsNullData(dataSourceValue, oldNullValue))
							WriteValue();	// move from Control to DataSoruce
						if (Formatter.IsNullData(dataSourceValue, value))
							ReadValue();	// move from DataSoruce to Control
					}
				}
			}
		}

		/// <summary>
		/// The value the element shows for null data. A push happens only when the current source
		/// value counts as null, because no other value displays differently.
		/// </summary>
		public object NullValue
		{
			get
			{
				return m_nullValue;
			}
			set
			{
				if (!object.Equals(m_nullValue, value))
				{
					m_nullValue = value;
					if (IsBinding && Formatter.IsNullData(BindToObject.GetValue(), dsNullValue))
						// This will update the Control's value if formatting is disabled,
						// and it will raise a Formatting event with a potentially null
						// value if it's enabled.
						PushData();
				}
			}
		}

		/// <summary>
		/// Only UpdateIsBinding and SetBindableElement change the underlying flag.
		/// </summary>
		public bool IsBinding
		{
			get
			{
				return bound;
			}
		}

		internal BindingManagerBase BindingManagerBase
		{
			get
			{
				return m_bindingManagerBase;
			}
		}

		internal BindToObject BindToObject
		{
			get
			{
				return m_bindToObject;
			}
		}

		#endregion

		#region Events

		#region #Parse

		public event ConvertEventHandler Parse;

		/// <summary>
		/// A converter takes over from the Parse event entirely. With formatting disabled, a value
		/// that is still of the wrong type is converted under CurrentCulture, ignoring
		/// m_cultureInfo: "42" with DesiredType int becomes 42. Text such as "abc" throws
		/// FormatException, which PullData catches around ParseObject.
		/// </summary>
		protected virtual void OnParse(ConvertEventArgs cevent)
		{
			// If we have a formatting value converter, it takes precedence.
			if (m_converter != null)
			{
				CultureInfo ci = m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture;
				cevent.Value = m_converter.Parse(cevent.Value, cevent.DesiredType, m_converterParameter, ci);
			}
			else if (Parse != null)
			{
				Parse(this, cevent);
			}
			if (!m_formattingEnabled &&
				!(cevent.Value is DBNull) &&
				cevent.Value != null &&
				cevent.DesiredType != null &&
				!(cevent.DesiredType.IsInstanceOfType(cevent.Value)) &&
				(cevent.Value is IConvertible))
			{
				cevent.Value = Convert.ChangeType(
					cevent.Value,
					cevent.DesiredType,
					CultureInfo.CurrentCulture);
			}
		}

		#endregion
		#region #Format

		public event ConvertEventHandler Format;

		/// <summary>
		/// Mirrors OnParse in the direction from data source to element. A null value is never
		/// converted, since null is not an instance of any type and is not IConvertible.
		/// </summary>
		protected virtual void OnFormat(ConvertEventArgs cevent)
		{
			// If we have a formatting value converter, it takes precedence.
			if (m_converter != null)
			{
				CultureInfo ci = m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture;
				cevent.Value = m_converter.Format(cevent.Value, cevent.DesiredType, m_converterParameter, ci);
			}
			else if (Format != null)
			{
				Format(this, cevent);
			}
			// We're supposed to leave DBNull.Value untouched if returned by the
			// value converter or the Format event handler.
			if (!m_formattingEnabled &&
				!(cevent.Value is DBNull) &&
				cevent.DesiredType != null &&
				!(cevent.DesiredType.IsInstanceOfType(cevent.Value)) &&
				(cevent.Value is IConvertible))
			{
				cevent.Value = Convert.ChangeType(
					cevent.Value,
					cevent.DesiredType,
					CultureInfo.CurrentCulture);
			}
		}

		#endregion
		#region #BindingComplete

		public event ElementBindingCompleteEventHandler BindingComplete;

		/// <summary>
		/// The flag makes a nested call from inside a handler return at once, for example when a
		/// handler calls ReadValue, leaving that inner e.Cancel false. Any handler exception except
		/// the four rethrown kinds turns into cancellation, and so does a non-Exception throw
		/// caught by the bare catch.
		/// </summary>
		protected virtual void OnBindingComplete(ElementBindingCompleteEventArgs e)
		{
			if (inOnBindingComplete)
				return;
			try
			{
				inOnBindingComplete = true;
				if (BindingComplete != null)
				{
					BindingComplete(this, e);
				}
			}
			catch (Exception ex)
			{
				if (ex is NullReferenceException ||
					ex is StackOverflowException ||
					ex is OutOfMemoryException ||
					ex is System.Threading.ThreadAbortException)
				{
					throw;
				}
				e.Cancel = true;
			}
			catch
			{
				e.Cancel = true;
			}
			finally
			{
				inOnBindingComplete = false;
			}
		}
		#endregion

		#endregion

		#region Methods

		/// <summary>
		/// Detaches handlers from the old element first. The BindTarget(true) call after the swap
		/// hooks nothing, because bound is false by then; UpdateIsBinding inside CheckBinding does
		/// the real hooking. If resolution throws, the old element is restored and rebound before
		/// the exception propagates.
		/// </summary>
		internal void SetBindableElement(IBindableElement element)
		{
			if (m_element != element)
			{
				IBindableElement oldElement = m_element;

				BindTarget(false);
				bound = false;
				m_element = element;
				BindTarget(true);

				try
				{
					CheckBinding();
				}
				catch
				{
					BindTarget(false);
					m_element = oldElement;
					BindTarget(true);
					UpdateIsBinding();
					throw;
				}
			}
		}

		/// <summary>
		/// Unsubscribes from the old manager before subscribing to the new one, so handlers never
		/// double up. BindToObject gets the manager before CheckBinding because CheckBinding works
		/// through it.
		/// </summary>
		internal void SetListManager(BindingManagerBase bindingManagerBase)
		{
			if (BindingManagerBase != null)
			{
				BindingManagerBase.CurrentItemChanged -= new EventHandler(BindingManagerCurrentItemChanged);
				if (BindingManagerBase is CurrencyManager)
				{
					((CurrencyManager)BindingManagerBase).MetaDataChanged -=
						new EventHandler(BindingManagerMetaDataChanged);
				}
			}
			this.m_bindingManagerBase = bindingManagerBase;
			if (BindingManagerBase != null)
			{
				BindingManagerBase.CurrentItemChanged += new EventHandler(BindingManagerCurrentItemChanged);
				if (BindingManagerBase is CurrencyManager)
				{
					((CurrencyManager)BindingManagerBase).MetaDataChanged +=
						new EventHandler(BindingManagerMetaDataChanged);
				}
			}

			BindToObject.SetBindingManagerBase(bindingManagerBase);

			CheckBinding();

			if (IsBinding)
				PushData();
		}

		/// <summary>
		/// Walks the dotted path one segment at a time. For "Font.Size", Font is found on the
		/// element, aControl becomes the Font value, and Size is then found on it. propObject ends
		/// as the Font object, and the companion looked up is "SizeIsNull" among the Font's
		/// properties. Any missing segment throws ArgumentException.
		/// </summary>
		private void CheckBinding()
		{
			BindToObject.CheckBinding();

			// An empty property name, a missing element or a missing data source leaves the
			// binding unresolved, and UpdateIsBinding below then reports it as not binding.
			if (m_element == null || m_propertyName.Length <= 0 || BindToObject.DataSource == null)
			{
				if (bound)
					BindTarget(false);
				propInfo = null;
				validateInfo = null;
				propObject = null;
			}
			else
			{
				m_element.DataBindings.CheckDuplicates(this);

				PropertyDescriptorCollection props = null;
				PropertyDescriptor prop = null;
				PropertyDescriptor nullProp = null;

				string nullPropName = m_propertyName + "IsNull";
				object aControl = m_element;
				string[] propNames = m_propertyName.Split('.');

				for (int i = 0; i < propNames.Length; ++i)
				{
					props = TypeDescriptor.GetProperties(aControl);
					prop = props.Find(propNames[i], true);
					if (prop == null)
						throw new ArgumentException(string.Format("Cannot bind to the property '{0}' on the target element.", m_propertyName));
					if (i < propNames.Length - 1)
					{
						aControl = prop.GetValue(aControl);
					}

					nullPropName = propNames[i] + "IsNull";
				}
				if (props == null)
					throw new ArgumentException(string.Format("Cannot bind to the property '{0}' on the target element.", m_propertyName));
				nullProp = props.Find(nullPropName, true);

				if (prop == null)
					throw new ArgumentException(string.Format("Cannot bind to the property '{0}' on the target element.", m_propertyName));
				// A read-only target is allowed only under Never, because any other mode makes
				// PushData write to it.
				if (prop.IsReadOnly && ControlUpdateMode != ControlUpdateMode.Never)
				{
					throw new ArgumentException(string.Format("Cannot bind to property '{0}' because it is read-only.", m_propertyName));
				}

				this.propInfo = prop;
				this.propObject = aControl;

				// A writable bool companion named after the last segment plus "IsNull" lets
				// GetPropValue and SetPropValue express null through the flag instead of through
				// NullValue.
				if (nullProp != null && nullProp.PropertyType == typeof(bool) && !nullProp.IsReadOnly)
					this.propIsNullInfo = nullProp;

				EventDescriptorCollection propEvents = TypeDescriptor.GetEvents(m_element);
				// Validating is looked up on the element itself, not on the nested path object.
				// Target_Validate uses it to commit on validation.
				validateInfo = propEvents.Find("Validating", true);
			}

			UpdateIsBinding();
		}

		/// <summary>
		/// bound is set before BindTarget because BindTarget only hooks while IsBinding is true. On
		/// switching on, the first sync runs one way: under Never the element value is forced into
		/// the source, otherwise the source is pushed to the element.
		/// </summary>
		internal void UpdateIsBinding()
		{
			bool newBound = IsBindable && BindingHelper.IsBinding(BindingManagerBase);
			if (bound != newBound)
			{
				bound = newBound;
				BindTarget(newBound);
				if (bound)
				{
					if (ControlUpdateMode == ControlUpdateMode.Never)
					{
						PullData(false, true);
					}
					else
						PushData();
				}
			}
		}

		/// <summary>
		/// Fresh delegates serve for removal, because delegate equality compares target and method,
		/// so each one matches the delegate added earlier. The unbind branch ignores IsBinding, so
		/// callers may call it in either state.
		/// </summary>
		private void BindTarget(bool bind)
		{
			if (bind)
			{
				if (IsBinding)
				{
					if (propInfo != null && m_element != null && propObject != null)
					{
						EventHandler eh = new EventHandler(Target_PropertyChanged);
						propInfo.AddValueChanged(propObject, eh);
					}
					if (validateInfo != null)
					{
						CancelEventHandler feh = new CancelEventHandler(Target_Validate);
						validateInfo.AddEventHandler(m_element, feh);
					}
				}
			}
			else
			{
				if (propInfo != null && m_element != null && propObject != null)
				{
					EventHandler eh = new EventHandler(Target_PropertyChanged);
					propInfo.RemoveValueChanged(propObject, eh);
				}
				if (validateInfo != null)
				{
					CancelEventHandler feh = new CancelEventHandler(Target_Validate);
					validateInfo.RemoveEventHandler(m_element, feh);
				}
			}
		}

		internal bool PullData(bool reformat)
		{
			return PullData(reformat, false);
		}

		/// <summary>
		/// Moves the element value into the data source. It returns true when a BindingComplete
		/// handler cancels or an error occurs with formatting on, and Target_Validate uses that to
		/// cancel validation. Without force, it skips when the property raises change events but
		/// nothing was modified, or when the update mode is Never.
		/// </summary>
		internal bool PullData(bool reformat, bool force)
		{
			if (ControlUpdateMode == ControlUpdateMode.Never)
				reformat = false;

			bool error = false;
			object parsedValue = null;
			Exception exception = null;

			if (IsBinding)
			{
				if (!force &&
					(propInfo.SupportsChangeEvents && !modified ||
					DataSourceUpdateMode == DataSourceUpdateMode.Never))
				{
					return false;
				}

				// Re-entry is refused only with formatting on. With formatting off, a nested push
				// or pull proceeds.
				if (inPushOrPull && m_formattingEnabled)
					return false;

				inPushOrPull = true;

				object value = GetPropValue();

				try
				{
					// Parse failures are captured, not thrown, so they can revert the element or
					// reach BindingComplete.
					parsedValue = ParseObject(value);
				}
				catch (Exception ex)
				{
					exception = ex;
				}

				try
				{
					try
					{
						// On failure the current source value replaces the parsed one and the
						// source is left unwritten. For example, with formatting off, typing "abc"
						// into an int binding throws in OnParse, and on Validating the element is
						// reformatted back to the source's value, say "5".
						if (exception != null || (!FormattingEnabled && parsedValue == null))
						{
							error = true;
							parsedValue = m_bindToObject.GetValue();
						}

						if (reformat)
						{
							// With formatting on, a failed parse leaves the user's text in the
							// element instead of resetting it.
							if (!FormattingEnabled || !error)
							{
								object formattedValue = FormatObject(parsedValue);
								// With formatting on, an unforced write is skipped when the
								// formatted value already equals what the element holds.
								if (force || !FormattingEnabled || !object.Equals(formattedValue, value))
									SetPropValue(formattedValue);
							}
						}

						if (!error)
						{
							m_bindToObject.SetValue(parsedValue);
						}
					}
					catch (Exception ex)
					{
						exception = ex;
						// Without formatting, errors from formatting or from writing the source
						// reach the caller. With formatting on, they are reported only through
						// BindingComplete.
						if (!FormattingEnabled)
							throw;
					}
				}
				finally
				{
					inPushOrPull = false;
				}

				// If the Formatting extensibility isn't turned on, nobody would set
				// the e.Value property, and we don't want to call the methods if
				// that is true anyway.
				if (FormattingEnabled)
				{
					ElementBindingCompleteEventArgs e =
						CreateBindingCompleteEventArgs(BindingCompleteContext.DataSourceUpdate, exception);

					OnBindingComplete(e);

					// modified stays set after a failure or cancellation, so the next unforced
					// PullData tries the write again.
					if (e.BindingCompleteState == BindingCompleteState.Success && !e.Cancel)
						modified = false;

					return e.Cancel;
				}
				modified = false;
			}
			return false;
		}

		internal bool PushData()
		{
			return PushData(false);
		}

		/// <summary>
		/// Moves the source value into the element. force bypasses ControlUpdateMode.Never, which
		/// is how ReadValue works. When not bound, it writes null, which SetPropValue maps to the
		/// IsNull flag or to NullValue.
		/// </summary>
		internal bool PushData(bool force)
		{
			if (force || ControlUpdateMode != ControlUpdateMode.Never)
			{
				if (inPushOrPull && m_formattingEnabled)
					return false;
				object value = null;
				Exception exception = null;

				inPushOrPull = true;
				try
				{
					try
					{
						if (IsBinding)
						{
							value = m_bindToObject.GetValue();
							object formattedValue = FormatObject(value);
							SetPropValue(formattedValue);

							// The element now matches the source, so a later unforced PullData has
							// nothing to commit.
							modified = false;
						}
						else
						{
							SetPropValue(null);
						}
					}
					catch (Exception ex)
					{
						exception = ex;
						if (!FormattingEnabled)
							throw;
					}
				}
				finally
				{
					inPushOrPull = false;
				}

				// If the Formatting extensibility isn't turned on, nobody would set
				// the e.Value property, and we don't want to call the methods if
				// that is true anyway.
				if (FormattingEnabled)
				{
					ElementBindingCompleteEventArgs e =
						CreateBindingCompleteEventArgs(BindingCompleteContext.ControlUpdate, exception);
					OnBindingComplete(e);
					return e.Cancel;
				}
			}
			return false;
		}

		/// <summary>
		/// A true IsNull companion wins over the property's own value. A null property value is
		/// also mapped to the data source null marker.
		/// </summary>
		private object GetPropValue()
		{
			bool isNull = false;
			if (propIsNullInfo != null)
				isNull = (bool)propIsNullInfo.GetValue(propObject);

			if (isNull)
				return this.DataSourceNullValue;

			object value = propInfo.GetValue(propObject);
			if (value == null)
				value = this.DataSourceNullValue;
			return value;
		}

		/// <summary>
		/// inSetPropValue makes Target_PropertyChanged ignore change events raised by this write,
		/// so a push neither marks the binding modified nor pulls back.
		/// </summary>
		private void SetPropValue(object value)
		{
			inSetPropValue = true;
			try
			{
				if (value == null || Formatter.IsNullData(value, DataSourceNullValue))
				{
					if (propIsNullInfo != null)
					{
						propIsNullInfo.SetValue(propObject, true);
					}
					else
						propInfo.SetValue(propObject, NullValue);
				}
				else
				{
					propInfo.SetValue(propObject, value);
				}
			}
			finally
			{
				inSetPropValue = false;
			}
		}

		/// <summary>
		/// Returns the default for the type until DataSourceNullValue is set explicitly.
		/// FormatObject uses the stored field directly instead.
		/// </summary>
		private object GetDataSourceNullValue(Type type)
		{
			if (!dsNullValueSet)
				return Formatter.GetDefaultDataSourceNullValue(type);
			return dsNullValue;
		}

		/// <summary>
		/// An exception gives the Exception state with cancel already set and its message as the
		/// error text. Otherwise the state is DataError when BindToObject reports text, and Success
		/// when it reports none.
		/// </summary>
		private ElementBindingCompleteEventArgs CreateBindingCompleteEventArgs(BindingCompleteContext context, Exception ex)
		{
			bool cancel = false;
			string dataErrorText = string.Empty;
			BindingCompleteState bindingCompleteState = BindingCompleteState.Success;
			if (ex != null)
			{
				dataErrorText = ex.Message;
				bindingCompleteState = BindingCompleteState.Exception;
				cancel = true;
			}
			else
			{
				dataErrorText = BindToObject.DataErrorText;
				if (!string.IsNullOrEmpty(dataErrorText))
					bindingCompleteState = BindingCompleteState.DataError;
			}
			return new ElementBindingCompleteEventArgs(this, bindingCompleteState, context, dataErrorText, ex, cancel);
		}

		/// <summary>
		/// With formatting on, an OnParse result is used only if it differs from the input;
		/// otherwise the Formatter parses, taking the source type from the value or, for null, from
		/// the property. With formatting off, a result of the target type or a subclass, or DBNull,
		/// is accepted. Otherwise a culture-aware ChangeType is tried, and null signals failure to
		/// PullData.
		/// </summary>
		private object ParseObject(object value)
		{
			Type targetType = BindToObject.BindToType;

			if (FormattingEnabled)
			{
				ConvertEventArgs cevent = new ConvertEventArgs(value, targetType);
				OnParse(cevent);
				object parsedValue = cevent.Value;
				if (!object.Equals(value, parsedValue))
					return parsedValue;

				return Formatter.ParseObject(value, targetType,
					value == null ? propInfo.PropertyType : value.GetType(), null,
					null, m_cultureInfo, m_nullValue, GetDataSourceNullValue(targetType));
			}
			else
			{
				// NOTE: CF client - lets try not to use the built-in formatting mechanism if possible
				ConvertEventArgs cevent1 = new ConvertEventArgs(value, targetType);
				OnParse(cevent1);
				if (cevent1.Value != null && (cevent1.Value.GetType().IsSubclassOf(targetType) || cevent1.Value.GetType() == targetType || cevent1.Value is DBNull))
					return cevent1.Value;

				if (value is IConvertible)
				{
					CultureInfo ci = m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture;
					object parsedValue = Convert.ChangeType(value, targetType, ci);
					if (parsedValue != null && (parsedValue.GetType().IsSubclassOf(targetType) || parsedValue.GetType() == targetType))
						return parsedValue;
				}
				return null;
			}
		}

		/// <summary>
		/// With formatting on, a result is taken from OnFormat only if it is a different reference;
		/// otherwise the Formatter applies the format string and the null values. With formatting
		/// off, an object property accepts anything. A string property gets culture-aware ToString,
		/// so int 5 becomes "5". Other values go through ChangeType, and whatever results is
		/// returned.
		/// </summary>
		private object FormatObject(object value)
		{
			Type propertyType = propInfo.PropertyType;
			ConvertEventArgs cevent = new ConvertEventArgs(value, propertyType);

			if (FormattingEnabled)
			{
				OnFormat(cevent);
				if (cevent.Value != value)
					return cevent.Value;

				return Formatter.FormatObject(value, propertyType, m_formatString,
					m_cultureInfo, m_nullValue, dsNullValue);
			}
			else
			{
				OnFormat(cevent);
				value = cevent.Value;
				if (propertyType == typeof(object))
					return value;

				if (value != null && (value.GetType().IsSubclassOf(propertyType) || value.GetType() == propertyType))
					return value;

				if (value != null && propertyType == typeof(string))
				{
					if (value is IConvertible)
					{
						IFormatProvider ci = m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture;
						return ((IConvertible)value).ToString(ci);
					}
					else
						return Convert.ToString(value);
				}

				if (value is IConvertible)
				{
					IFormatProvider ci = m_cultureInfo != null ? m_cultureInfo : CultureInfo.CurrentCulture;
					value = Convert.ChangeType(value, propertyType, ci);
					if (value != null && (value.GetType().IsSubclassOf(propertyType) || value.GetType() == propertyType))
						return value;
				}
				return value;
			}
		}

		/// <summary>
		/// UpdateIsBinding also requires BindingHelper to report the manager as binding.
		/// </summary>
		internal bool IsBindable
		{
			get
			{
				return (m_element != null && m_propertyName.Length > 0 && BindToObject.DataSource != null && BindingManagerBase != null);
			}
		}

		/// <summary>
		/// Under OnPropertyChanged the value is committed immediately. modified is then set again
		/// so that the later Validating pull, which needs it, still reformats the element.
		/// </summary>
		private void Target_PropertyChanged(object sender, EventArgs e)
		{
			// Check for control properties raising PropertyChanged events
			// in the course of setting our value.
			if (inSetPropValue)
				return;
			if (IsBinding)
			{
				modified = true;
				if (DataSourceUpdateMode == DataSourceUpdateMode.OnPropertyChanged)
				{
					PullData(false);
					modified = true;
				}
			}
		}

		/// <summary>
		/// Cancelling Validating keeps the user on the element until the value commits. Exceptions
		/// from the pull cancel too.
		/// </summary>
		private void Target_Validate(object sender, CancelEventArgs e)
		{
			try
			{
				if (PullData(true))
					e.Cancel = true;
			}
			catch
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Changed list metadata can invalidate the resolved descriptors, so the whole path is
		/// resolved again.
		/// </summary>
		private void BindingManagerMetaDataChanged(object sender, EventArgs e)
		{
			CheckBinding();
		}

		/// <summary>
		/// Re-evaluates binding for the new current item, then pushes its value. This can follow a
		/// push UpdateIsBinding has just made.
		/// </summary>
		internal void BindingManagerCurrentItemChanged(object sender, EventArgs e)
		{
			UpdateIsBinding();
			PushData();
		}

		/// <summary>
		/// Forced, so it refreshes the element even under ControlUpdateMode.Never.
		/// </summary>
		public void ReadValue()
		{
			PushData(true);
		}

		/// <summary>
		/// Forced with reformat, so it commits even when nothing is marked modified or the update
		/// mode is Never.
		/// </summary>
		public void WriteValue()
		{
			PullData(true, true);
		}
		
		/// <summary>
		/// Does nothing without an element. The manager is looked up by data source and binding
		/// path. While the source is still initializing, the manager is detached and
		/// DataSource_Initialized repeats this call later.
		/// </summary>
		public void BindTo(object dataSource)
		{
			if (m_element != null)
			{
				BindToObject.DataSource = dataSource;
				if (dataSource != null && m_element.BindingContext != null && IsDataSourceInitialized)
				{
					BindingManagerBase bm = m_element.BindingContext[BindToObject.DataSource, BindToObject.BindingMemberInfo.BindingPath];
					SetListManager(bm);
				}
				else
				{
					SetListManager(null);
				}
			}
		}

		#endregion

		#region Fields

		IElementBindingValueConverter m_converter;
		object m_converterParameter;

		bool m_formattingEnabled;
		string m_formatString = string.Empty;
		CultureInfo m_cultureInfo = null;

		DataSourceUpdateMode m_dataSourceUpdateMode = DefaultDataSourceUpdateMode;

		bool dsNullValueSet = false;
		/// <summary>
		/// The type-agnostic default, used until DataSourceNullValue is set explicitly.
		/// </summary>
		object dsNullValue = Formatter.GetDefaultDataSourceNullValue(null);
		object m_nullValue = null;

		bool bound = false;
		bool inSetPropValue = false;
		/// <summary>
		/// Set by element change events and cleared after a successful commit or push. Unforced
		/// pulls read it.
		/// </summary>
		bool modified = false;
		bool inPushOrPull = false;
		bool inOnBindingComplete = false;

		IBindableElement m_element = null;
		PropertyDescriptor propInfo = null;
		PropertyDescriptor propIsNullInfo = null;
		/// <summary>
		/// The object that owns the final path segment. It differs from the element when the path
		/// has dots.
		/// </summary>
		object propObject;
		EventDescriptor validateInfo = null;
		string m_propertyName;
		string m_dataMember;
		ControlUpdateMode m_controlUpdateMode = ControlUpdateMode.OnPropertyChanged;

		BindToObject m_bindToObject;
		BindingManagerBase m_bindingManagerBase;

		#endregion

		#region Data Binding Initialization

		/// <summary>
		/// The result is cached once true. Sources without ISupportInitializeNotification count as
		/// initialized, and waitingOnDataSource keeps the Initialized handler from being added
		/// twice.
		/// </summary>
		private bool IsDataSourceInitialized
		{
			get
			{
				if (dataSourceInitialized)
				{
					return true;
				}

				ISupportInitializeNotification ds = null;
				if (BindToObject != null)
					ds = BindToObject.DataSource as ISupportInitializeNotification;
				if (ds == null || ds.IsInitialized)
				{
					dataSourceInitialized = true;
					return true;
				}
				else
				{
					if (!waitingOnDataSource)
					{
						ds.Initialized += new EventHandler(DataSource_Initialized);
						waitingOnDataSource = true;
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Unsubscribes and rebinds with the current source cast to the interface. If that source
		/// no longer implements it, the cast yields null and BindTo detaches the manager.
		/// </summary>
		private void DataSource_Initialized(object sender, EventArgs e)
		{
			ISupportInitializeNotification ds = null;
			if (BindToObject != null)
				ds = BindToObject.DataSource as ISupportInitializeNotification;
			if (ds != null)
			{
				ds.Initialized -= new EventHandler(DataSource_Initialized);
			}
			waitingOnDataSource = false;
			dataSourceInitialized = true;
			BindTo(ds);
		}

		bool dataSourceInitialized = false;
		bool waitingOnDataSource = false;

		#endregion
	}
}
