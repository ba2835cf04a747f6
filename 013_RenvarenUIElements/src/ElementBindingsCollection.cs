namespace Renvaren.UIElements
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	/// <summary>
	/// Represents a collection of ElementBinding.
	/// </summary>
	public class ElementBindingsCollection : BaseCollection
	{		
        /// <summary>Occurs when the collection is changing.</summary>
		public event CollectionChangeEventHandler CollectionChanging
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                onCollectionChanging = (CollectionChangeEventHandler)Delegate.Combine(onCollectionChanging, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                onCollectionChanging = (CollectionChangeEventHandler)Delegate.Remove(onCollectionChanging, value);
            }
        }
        /// <summary>
        /// Raises the <see cref="ElementBindingsCollection.CollectionChanging">CollectionChanging</see> event.
        /// </summary>
        protected virtual void OnCollectionChanging(CollectionChangeEventArgs e)
        {
            if (onCollectionChanging != null)
                onCollectionChanging(this, e);
        }

        /// <summary>Occurs when the collection has been changed.</summary>
        public event CollectionChangeEventHandler CollectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                onCollectionChanged = (CollectionChangeEventHandler)Delegate.Combine(onCollectionChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                onCollectionChanged = (CollectionChangeEventHandler)Delegate.Remove(onCollectionChanged, value);
            }
        }
        /// <summary>
        /// Raises the <see cref="ElementBindingsCollection.CollectionChanged">CollectionChanged</see> event.
        /// </summary>
        protected virtual void OnCollectionChanged(CollectionChangeEventArgs ccevent)
        {
            if (onCollectionChanged != null)
                onCollectionChanged(this, ccevent);
        }

		private IBindableElement m_bindableElement;
		private ArrayList m_list;
		private CollectionChangeEventHandler onCollectionChanging;
		private CollectionChangeEventHandler onCollectionChanged;       	

        #region ElementBindingsCollection Methods

        /// <summary>
		/// Initializes a new instance of the <see cref="ElementBindingsCollection"/>.
		/// </summary>
		public ElementBindingsCollection(IBindableElement element)
		{
			m_bindableElement = element;
		}

		/// <summary>
		/// Adds the specified <see cref="ElementBinding"/> to the collection.
		/// </summary>
		public void Add(ElementBinding binding)
		{
            CollectionChangeEventArgs args = new CollectionChangeEventArgs(CollectionChangeAction.Add, binding);
            OnCollectionChanging(args);
			AddCore(binding);
            OnCollectionChanged(args);
        }

		/// <summary>
		/// Adds a new <see cref="ElementBinding"/> to the collection with the specified property name and data member.
		/// </summary>
		/// <remarks>
		/// This method invokes <see cref="ElementBindingsCollection.Add(ElementBinding)"/> with a new instance of ElementBinding as a parameter.    
		/// </remarks>
		public void Add(string propertyName, string dataMember)
		{
			Add(new ElementBinding(propertyName, dataMember, DefaultDataSourceUpdateMode, false));
		}

		/// <summary>
		/// Adds a new <see cref="ElementBinding"/> to the collection with the property name, data member and update mode.
		/// </summary>
		/// <remarks>
		/// This method invokes <see cref="ElementBindingsCollection.Add(ElementBinding)"/> with a new instance of ElementBinding as a parameter.    
		/// </remarks>
		public void Add(string propertyName, string dataMember, DataSourceUpdateMode updateMode)
		{
			Add(new ElementBinding(propertyName, dataMember, updateMode, false));
		}

        /// <summary>
        /// Adds a new <see cref="ElementBinding"/> to the collection with the property name, data member and value converter.
        /// </summary>
        /// <remarks>
        /// This method invokes <see cref="ElementBindingsCollection.Add(ElementBinding)"/> with a new instance of ElementBinding as a parameter.    
        /// </remarks>
        public void Add(string propertyName, string dataMember, IElementBindingValueConverter converter)
        {
            Add(new ElementBinding(propertyName, dataMember, DefaultDataSourceUpdateMode, null, false, string.Empty, converter, null, null));
        }

		/// <summary>
		/// Removes all <see cref="ElementBinding"/> objects in the collection.
		/// </summary>
		public void Clear()
		{
            CollectionChangeEventArgs args = new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null);
            OnCollectionChanging(args);
			ClearCore();
            OnCollectionChanged(args);

		}

		/// <summary>
		/// Removes the specified <see cref="ElementBinding"/> object from the collection.
		/// </summary>
		public void Remove(ElementBinding binding)
		{
            CollectionChangeEventArgs args = new CollectionChangeEventArgs(CollectionChangeAction.Remove, binding);
            OnCollectionChanging(args);
			RemoveCore(binding);
            OnCollectionChanged(args);
        }

		/// <summary>
		/// Removes the <see cref="ElementBinding"/> object with the specified property name from the collection.
		/// </summary>
		public void Remove(string propertyName)
		{
			ElementBinding dataBinding = this[propertyName];
			if (dataBinding != null)
			{
				Remove(dataBinding);
			}
		}

		/// <summary>
		/// Returns the <see cref="ElementBinding"/> at the specified index.
		/// </summary>
		public ElementBinding this[int index]
		{
			get
			{
				return (ElementBinding)List[index];
			}
		}

		/// <summary>
		/// Returns the <see cref="ElementBinding"/> with the specified property name.
		/// </summary>
		public ElementBinding this[string propertyName]
		{
			get
			{
				foreach(ElementBinding dataBinding in this)
				{
                    if(string.Equals(dataBinding.PropertyName, propertyName, StringComparison.OrdinalIgnoreCase))
						return dataBinding;
				}
				return null;
			}
		}


		/// <summary>
		/// Removes the <see cref="ElementBinding"/> object at the specified index.
		/// </summary>
		public void RemoveAt(int index)
		{
			Remove(this[index]);
		}

		/// <summary>
		/// Inserts the specified <see cref="ElementBinding"/> object to the collection.
		/// </summary>
		protected virtual void AddCore(ElementBinding dataBinding)
		{
			if(dataBinding == null)
				throw new ArgumentNullException("dataBinding");

			if(dataBinding.BindableElement == BindableElement)
			{
				throw new ArgumentException("bindableElement already assigned");
			}
			if(dataBinding.BindableElement != null)
			{
				throw new ArgumentException("bindableComponent already assigned to different ElementBindingsCollection");
			}
			
			Remove(dataBinding.PropertyName);				// Must cleanup the existing binding first

			dataBinding.SetBindableElement(BindableElement);
			List.Add(dataBinding);
		}

		/// <summary>
		/// Removes the given <see cref="ElementBinding"/> object from the collection.
		/// </summary>
		protected virtual void RemoveCore(ElementBinding dataBinding)
		{
			if(dataBinding.BindableElement != BindableElement)	
			{
				throw new ArgumentException("bindableElement does not belong this ElementBindingsCollection");
			}

			dataBinding.BindTo(null);
			dataBinding.SetBindableElement(null);
			
			List.Remove(dataBinding);
		}

		/// <summary>
		/// Removes all <see cref="ElementBinding"/> objects from the collection.
		/// </summary>
		protected virtual void ClearCore()
		{
			int bindingCount = Count;
			for(int i = 0; i < bindingCount; i++)
			{
				this[i].BindTo(null);
				this[i].SetBindableElement(null);
			}

			List.Clear();
		}
#endregion
		/// <summary>
		/// Gets the list of <see cref="ElementBinding"/> object in the collection.
		/// </summary>
		protected override ArrayList List  
		{
			get 
			{
				if (m_list == null)
					m_list = new ArrayList();
				return m_list;
			}
		}
		/// <summary>
		/// Gets the bindable element, with which the collection is associated.
		/// </summary>
		public IBindableElement BindableElement
		{
			get
			{
				return m_bindableElement;
			}
		}

        /// <summary>Binds the element to the specified data source.</summary>
        public void UpdateDataBindings(object dataSource)
        {
            foreach (ElementBinding binding in this)
                binding.BindTo(dataSource);
        }

        /// <summary>
        /// Determines the update mode of the data source, when this mode was not set within a binding.
        /// </summary>
        public DataSourceUpdateMode DefaultDataSourceUpdateMode
        {
            get { return m_defaultDataSourceUpdateMode; }
            set { m_defaultDataSourceUpdateMode = value; }
        }
        private DataSourceUpdateMode m_defaultDataSourceUpdateMode = ElementBinding.DefaultDataSourceUpdateMode;

        internal void CheckDuplicates(ElementBinding binding)
        {
            if (binding.PropertyName.Length == 0)
                return;

            for (int i = 0; i < Count; i++)
            {
                if (!ReferenceEquals(binding, this[i]) && this[i].PropertyName.Length > 0 &&
                    string.Compare(binding.PropertyName, this[i].PropertyName, false, System.Globalization.CultureInfo.InvariantCulture) == 0)
                    throw new ArgumentException(
                        string.Format("This causes two bindings in the collection to bind to the same property '{0}'.", binding.PropertyName), "binding");
            }
        }
	}
}
