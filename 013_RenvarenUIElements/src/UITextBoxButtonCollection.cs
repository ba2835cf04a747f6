using System;
using System.Drawing;
using System.Collections;

namespace Renvaren.UIElements
{
	/// <summary>
	///	Represents the collection of <see cref="UITextBoxButton"/> for the <see cref="UITextBox"/> control.
	/// </summary>
	/// <see cref="UITextBoxButton"/>
	public class UITextBoxButtonCollection : IList
	{
		#region Members
		private UITextBox				m_owner;
		private SizeF					m_scaleFactor		= new SizeF(1, 1);
		private ArrayList				m_list				= new ArrayList();
		private UIInvalidateEventHandler		m_buttonInvalidated	= null;
		private EventHandler			m_buttonChanged		= null;
		private UIMouseEventHandler		m_buttonClick		= null;
		private bool					m_suspendChangeEvents = false;
		#endregion

		#region Constructor
		/// <overloads>
		///     Initializes a new instance of the <see cref="UITextBoxButtonCollection"/> class.
		/// </overloads>
		/// <summary>
		///     Initializes a new instance of the <see cref="UITextBoxButtonCollection"/> class.
		/// </summary>
		/// <param name="owner">The owner.</param>
		public UITextBoxButtonCollection(UITextBox owner){
			this.m_owner = owner;
			this.m_buttonInvalidated = new UIInvalidateEventHandler(ButtonInvalidated);
			this.m_buttonChanged = new EventHandler(ButtonChanged);
			this.m_buttonClick = new UIMouseEventHandler(ButtonClick);
			this.m_suspendChangeEvents = false;
		}
		#endregion

		#region IList, ICollection, IEnumerable implementation
		/// <overloads>
		///    Adds an element referenced by button.
		/// </overloads>
		/// <summary>
		///    Adds an element
		/// </summary>
		/// <param name="button">The element to be added to collection.
		/// The element can be referenced by base abstract class within collection.</param>
		/// <returns>The index at which the element was added.</returns>
		public int Add(UITextBoxButton button)
		{
			return List.Add(button);
		}

		/// <summary>Clears the collection.</summary>
		/// <remarks>Fires event <see cref="OnCleared"/>.</remarks>
		public void Clear(){
			for(int i = 0; i < this.Count; i++){
				RemoveButtonEvents(this[i]);
			}
			InnerList.Clear();
			OnCleared(new UITextBoxButtonEventArgs(null, -1));
		}

		/// <summary>Determines whether collection contains the specified element.</summary>
		/// <param name="button">Specified element.</param>
		/// <returns>Returns <see langword="true"/> if specified object is found in the collection. If not, returns <see langword="false"/>.</returns>
		public bool Contains(UITextBoxButton button){
			return List.Contains(button);
		}

		/// <overloads>Returns the index of passed UITextBoxButton in collection.</overloads>
		/// <summary>Returns the index of passed UITextBoxButton in collection.</summary>
		/// <param name="button">The item which index is searched in collection.</param>
		/// <returns>The index of the specified item in collection.
		///			If not found, returns -1.</returns>
		public int IndexOf(UITextBoxButton button){
			return List.IndexOf(button);
		}

		/// <summary>
		/// Inserts a UITextBoxButton into the collection.
		/// </summary>
		/// <param name="index">Index where the new element will be located.</param>
		/// <param name="button">The inserted item.</param>
		/// <remarks>Fires event <see cref="OnInserted"/></remarks>
		public void Insert(int index, UITextBoxButton button){
			List.Insert(index, button);
		}

		/// <overloads>
		///    Removes specified item from collection.
		/// </overloads>
		/// <summary>Removes specified item from collection.</summary>
		/// <param name="button">The item to be removed.</param>
		/// <seealso cref="UITextBoxButtonCollection"/>
		public void Remove(UITextBoxButton button){
			List.Remove(button);
		}

		/// <overloads>Removes the item from the specified position in the collection.</overloads>
		/// <summary>Removes the item from the specified position in the collection.</summary>
		/// <param name="index">The index of the element to be removed.</param>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when invalid index is passed</exception>
		/// <remarks>Fires event <see cref="OnRemoved"/>.</remarks>
		/// <seealso cref="UITextBoxButtonCollection"/>
		public void RemoveAt(int index){
			if(index < 0 || index >= this.Count){
				throw new ArgumentOutOfRangeException();
			}
			UITextBoxButton element = this[index];
			RemoveButtonEvents(element);
			InnerList.RemoveAt(index);
			OnRemoved(new UITextBoxButtonEventArgs(element, index));
		}

		/// <overloads>
		/// Gets a number of items in collection.
		/// </overloads>
		/// <summary>Gets a number of items in collection.
		/// </summary>
		/// <value>A number of items in collection.</value>
		public int Count{ get{ return InnerList.Count; } }

		/// <overloads>Determines whether the collection is read-only.</overloads>
		/// <summary>
		///(Overrides <see cref="IList.IsReadOnly"/>.)
		/// </summary>
		/// <value>Returns false in all the cases.</value>
		public bool IsReadOnly{ get{ return false; } }

		/// <overloads>
		///    Gets or sets the item at the specified index.
		/// </overloads>
		/// <summary>
		///    Gets or sets the item at the specified index.
		///	</summary>
		/// <param name="index">Zero-based index of the item to get or set, less than Count.</param>
		/// <returns>Returns item at the specified zero-based index.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when invalid index is going to be used.</exception>
		public UITextBoxButton this[int index]{
			get{
				UITextBoxButton button = (UITextBoxButton) List[index];
				if(button != null && this.m_owner != null){
					if(!button.IsTemplate || button.Parent != this.m_owner || button.ElementContainer != this.m_owner.ElementContainer){
						PrepareButton(button, false);
					}						
				}
				return button; 
			}
			set{
				List[index] = value; 
			}
		}

		/// <summary>The collection synchronization can be suspended by <see cref="UITextBoxButtonCollection.SuspendChangeEvents"/>.</summary>
		public bool SuspendChangeEvents{
			get{ return this.m_suspendChangeEvents; }
			set{ this.m_suspendChangeEvents = value; }
		}

		/// <summary> Gets an <see cref="IList"/> that references to instance. </summary>
		protected IList List{ get{ return this; } }
		/// <summary> Gets an internal list. </summary>
		protected ArrayList InnerList{ get{ return this.m_list; } }

		private void PrepareButton(UITextBoxButton button, bool scale){
			if(button != null){
				button.Scale(this.m_scaleFactor);
				button.RegisterAsTemplate(this.m_owner);

				button.VerticalAlignment = VAlignment.Center;
				if(button.HorizontalAlignment != HAlignment.Left && 
					button.HorizontalAlignment != HAlignment.Right){
					button.HorizontalAlignment = HAlignment.Left;
				}

				button.SetLayoutBehavior(LayoutBehaviorRules.Sizeable);
			}
		}

		private void AddButtonEvents(UITextBoxButton button){
			if(button != null){
				button.Invalidated += m_buttonInvalidated;
				button.LayoutChanged += m_buttonChanged;
				button.VisibleChanged += m_buttonChanged;
				button.Click += m_buttonClick;
			}
		}

		private void RemoveButtonEvents(UITextBoxButton button){
			if(button != null){
				button.Invalidated -= m_buttonInvalidated;
				button.LayoutChanged -= m_buttonChanged;
				button.VisibleChanged -= m_buttonChanged;
				button.Click -= m_buttonClick;  
			}
		}

		/// <summary> Scales all buttons in the collection. </summary>
		/// <param name="factor"> A <see cref="SizeF"/> value that indicates the scale ratio. </param>
		public virtual void Scale(SizeF factor){
			if(this.m_scaleFactor != factor){
				foreach(UITextBoxButton button in this){
					button.Scale(factor);
				}
			}
			this.m_scaleFactor = factor;
		}

		/// <event cref="TextBoxButtonCollection.OnInserted"/>
		public event UITextBoxButtonEventHandler Inserted;
			/// <event cref="TextBoxButtonCollection.OnRemoved"/>
		public event UITextBoxButtonEventHandler Removed;
			/// <event cref="TextBoxButtonCollection.OnCleared"/>
		public event UITextBoxButtonEventHandler Cleared;
			/// <event cref="TextBoxButtonCollection.OnInvalidated"/>
		public event UITextBoxButtonEventHandler Invalidated;
			/// <event cref="TextBoxButtonCollection.OnChanged"/>
		public event UITextBoxButtonEventHandler Changed;
			/// <summary>
			/// Occurs when the selected button is clicked.
			/// </summary>
			/// <overloads>
			/// 
			/// Occurs when the selected button is clicked.
			/// </overloads>
			/// <event/>
		public event UITextBoxButtonEventHandler Click;
		#endregion

		#region Events invokers
		/// <summary>Performs processing of the UITextBoxButtonCollection.Inserted event.</summary>
		/// <param name="e">The <see cref="UITextBoxButtonEventArgs"/> of the <see cref="System.EventArgs"/>.</param>
		/// <overloads>Performs processing of the UITextBoxButtonCollection.Inserted event.</overloads>
		protected virtual void OnInserted(UITextBoxButtonEventArgs e){
			if(this.Inserted != null)
				this.Inserted(this, e);
		}

		/// <summary>Performs processing of the UITextBoxButtonCollection.Removed event.</summary>
		/// <param name="e">The <see cref="UITextBoxButtonEventArgs"/> of the <see cref="System.EventArgs"/>.</param>
		protected virtual void OnRemoved(UITextBoxButtonEventArgs e){
			if(this.Removed != null)
				this.Removed(this, e);
		}

		/// <summary>Performs processing of the UITextBoxButtonCollection.Cleared event.</summary>
		/// <param name="e">The <see cref="UITextBoxButtonEventArgs"/> of the <see cref="System.EventArgs"/>.</param>
		protected virtual void OnCleared(UITextBoxButtonEventArgs e){
			if(this.Cleared != null)
				this.Cleared(this, e);
		}

		/// <summary>Performs processing of the UITextBoxButtonCollection.Invalidated event.</summary>
		/// <param name="e">The <see cref="UITextBoxButtonEventArgs"/> of the <see cref="System.EventArgs"/>.</param>
		protected virtual void OnInvalidated(UITextBoxButtonEventArgs e){
			if(this.Invalidated != null)
				this.Invalidated(this, e);
		}

		/// <summary>Performs processing of the UITextBoxButtonCollection.Changed event.</summary>
		/// <param name="e">The <see cref="UITextBoxButtonEventArgs"/> of the <see cref="System.EventArgs"/>.</param>
		protected virtual void OnChanged(UITextBoxButtonEventArgs e){
			if(this.Changed != null)
				this.Changed(this, e);
		}

		/// <summary>Performs processing of the UITextBoxButtonCollection.Click event.</summary>
		/// <param name="e">The <see cref="UITextBoxButtonEventArgs"/> of the <see cref="System.EventArgs"/>.</param>
		protected virtual void OnClick(UITextBoxButtonEventArgs e){
			if(this.Click != null)
				this.Click(this, e);
		}
		#endregion

		#region Button invalidation/changes/clicks
		private void ButtonInvalidated(object sender, UIInvalidateEventArgs e){
			if(this.m_suspendChangeEvents){
				return;
			}
			UITextBoxButton button = sender as UITextBoxButton;
			if(button != null){
				int index = IndexOf(button);
				OnInvalidated(new UITextBoxButtonEventArgs(sender as UITextBoxButton, index));
			}
		}

		private void ButtonChanged(object sender, EventArgs e){
			if(this.m_suspendChangeEvents){
				return;
			}
			UITextBoxButton button = sender as UITextBoxButton;
			if(button != null){
				int index = IndexOf(button);
				OnChanged(new UITextBoxButtonEventArgs(sender as UITextBoxButton, index));
			}
		}

		private void ButtonClick(object sender, UIMouseEventArgs e){
			UITextBoxButton button = sender as UITextBoxButton;
			if(button != null){
				int index = IndexOf(button);
				OnClick(new UITextBoxButtonEventArgs(sender as UITextBoxButton, index));
			}
		}
		#endregion

		#region IList, ICollection, IEnumerable implementation
		/// <exclude/>
		int IList.Add(object value){
			int index = InnerList.Add(value);
			UITextBoxButton button = value as UITextBoxButton;
			PrepareButton(button, true);
			OnInserted(new UITextBoxButtonEventArgs(button, index));
			AddButtonEvents(button);
			return index;
		}

		/// <exclude/>
		bool IList.Contains(object value){
			return InnerList.Contains(value);
		}

		/// <exclude/>
		int IList.IndexOf(object value){
			return InnerList.IndexOf(value);
		}

		/// <exclude/>

		void IList.Insert(int index, object value){
			InnerList.Insert(index, value);
			UITextBoxButton button = value as UITextBoxButton;
			PrepareButton(button, true);
			OnInserted(new UITextBoxButtonEventArgs(button, index));
			AddButtonEvents(button);
		}

		/// <exclude/>
		bool IList.IsFixedSize{ get{ return false; } }

		/// <exclude/>
		void IList.Remove(object value){
			int index = List.IndexOf(value);
			if(index >= 0){
				RemoveAt(index);
			}
		}

		/// <exclude/>
		object IList.this[int index]{
			get{ return this.m_list[index]; }
			set{
				UITextBoxButton old = (UITextBoxButton) InnerList[index];
				RemoveButtonEvents(old);
				this.m_list[index] = value;
				OnRemoved(new UITextBoxButtonEventArgs(old, index));
				UITextBoxButton button = value as UITextBoxButton;
				PrepareButton(button, true);
				OnInserted(new UITextBoxButtonEventArgs(button, index));
				AddButtonEvents(button);
			}
		}

		/// <exclude/>
		public void CopyTo(Array array, int index){
			InnerList.CopyTo(array, index);
		}

		/// <exclude/>
		bool ICollection.IsSynchronized{ get{ return InnerList.IsSynchronized; } }

		/// <exclude/>
		object ICollection.SyncRoot{ get{ return InnerList.SyncRoot; } }

		/// <summary>Gets Enumerator for all items in the collection.</summary>
		/// <returns>IEnumerator value.</returns>
		public IEnumerator GetEnumerator(){
			return new TextBoxButtonEnumerator(this);
		}

		private class TextBoxButtonEnumerator: IEnumerator
		{
			private UITextBoxButtonCollection m_list;
			private int m_index;
			private UITextBoxButton m_currentElement;

			public TextBoxButtonEnumerator(UITextBoxButtonCollection list){
				this.m_list = list;
				this.m_index = -1;
				this.m_currentElement = null;
			}

			public UITextBoxButton Current{ 
				get{ 
					if(this.m_index < 0){
						throw new InvalidOperationException();
					}
					if(this.m_index > this.m_list.Count - 1){
						throw new InvalidOperationException();
					}
					return this.m_currentElement; 
				}
			}

			public bool MoveNext(){
				if(this.m_index < this.m_list.Count - 1){ 
					this.m_currentElement = this.m_list[++this.m_index];
					return true;
				}

				this.m_index = this.m_list.Count;
				return false;
			}
			public void Reset(){
				this.m_index = -1;
				this.m_currentElement = null;
			}

			object IEnumerator.Current{ get{ return this.Current; } }
		}
		#endregion
	}
}
