/*
 * Binds a dropdown to a list data source and keeps one selected index, stored in _SelectedIndex,
 * in step with two views. The index is pushed to the dropdown list view, and through the label's
 * own currency manager to the label, whose Text is bound to DisplayMember. Setting DataSource
 * resolves a CurrencyManager from BindingContext and hooks its PositionChanged, so moving that
 * position moves the selection. A pick made in the list view is copied back on close-up.
 * SelectedValue and the Text setter find items by matching a property, either one name from the
 * manager's item properties or a dotted path walked with TypeDescriptor. The list view is cached
 * whenever the dropdown content changes, and its Click handler moves with it so that clicking an
 * item closes the dropdown.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a dropdown control that will display dropdown with data bound to it.
	/// </summary>
	/// <remarks>ListView and Label both should have their DataSource property set.</remarks>
	public class UIComboBox : UIBaseComboBox
	{
		/// <summary>
		/// Cached in OnDropDownContentChanged; it is null while the content is not a UIListView.
		/// </summary>
		private UIListView _ListView;
		/// <summary>
		/// The value -1 means nothing is selected; it makes the Text getter return m_defaultText
		/// and SetSelectedIndex hide the label.
		/// </summary>
		private int _SelectedIndex;
		/// <summary>
		/// Replaced on every DataSource change and null while there is no data source;
		/// FindPropertyValue and GetPropertyValue read items through it.
		/// </summary>
		private CurrencyManager m_bindingManager;
		private string _DisplayMember = string.Empty;
		private string _ValueMember = string.Empty;
		/// <summary>
		/// Filled by the Text setter when no item matches. A non-empty value makes
		/// OnDataSourceChanged clear the selection instead of picking the first item.
		/// </summary>
		internal string m_defaultText = string.Empty;

		/// <summary>
		/// Initializes a new instance of <see cref="UIComboBox"/> class with default settings.
		/// </summary>
		public UIComboBox()
		{
		}

		protected override void Dispose(bool disposing)
		{
			// Unhooks only when both the resolved ListView and the cache are set, matching where
			// OnDropDownContentChanged hooked Click.
			UIListView listView = this.ListView;
			if (listView != null && this._ListView != null)
			{
				listView.Click -= new UIMouseEventHandler(this.OnDropDownClick);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets or sets the list view displayed in the dropdown.
		/// </summary>
		public UIListView ListView
		{
			get
			{
				if (this._ListView == null)
				{
					// Falls back to the raw content before OnDropDownContentChanged has filled the
					// cache.
					return this.DropDownContent as UIListView;
				}
				return this._ListView;
			}
			set
			{
				// Goes through the base so that OnDropDownContentChanging and
				// OnDropDownContentChanged move the Click handler and the selection to the new
				// list.
				this.DropDownContent = value;
			}
		}

		/// <summary>
		/// Gets or sets the element displaying the selected item.
		/// </summary>
		public UIControl Label
		{
			get
			{
				return this.ContentElement;
			}
			set
			{
				if (value != null)
				{
					ElementBinding binding = value.DataBindings["Text"];
					// A label that already has a Text binding keeps it; only an unbound element is
					// bound to DisplayMember.
					if (binding == null)
					{
						value.DataBindings.Add("Text", this._DisplayMember);
					}
				}
				this.ContentElement = value;
			}
		}

		/// <summary>
		/// Gets or sets the property to display.
		/// </summary>
		public string DisplayMember
		{
			get
			{
				return this._DisplayMember;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				if (value != this._DisplayMember)
				{
					UIControl label = this.Label;
					if (label != null)
					{
						ElementBinding binding = label.DataBindings["Text"];
						if (binding != null)
						{
							// The old Text binding is removed before a new one is added for the
							// new member name.
							label.DataBindings.Remove(binding);
						}
						this._DisplayMember = value;
						label.DataBindings.Add("Text", this._DisplayMember);
						return;
					}
					// With no label, only the name is stored; CreateContentElement or the Label
					// setter binds it later.
					this._DisplayMember = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the property to use as the actual value.
		/// </summary>
		public string ValueMember
		{
			get
			{
				return this._ValueMember;
			}
			set
			{
				this._ValueMember = value;
			}
		}

		/// <summary>
		/// Gets or sets the value of the member property specified by <see cref="ValueMember"/>.
		/// </summary>
		public object SelectedValue
		{
			get
			{
				object item = this.SelectedItem;
				if (item != null && !string.IsNullOrEmpty(this._ValueMember))
				{
					// For example, "Address.City" becomes ["Address","City"], and GetPropertyValue
					// walks each step in turn.
					string[] path = this._ValueMember.Split('.');
					return this.GetPropertyValue(path, item);
				}
				return null;
			}
			set
			{
				// A null or unmatched value gives -1, which clears the selection.
				this.SelectedIndex = this.FindPropertyValue(this._ValueMember, value);
			}
		}

		/// <summary>
		/// Gets or sets the index of the selected item.
		/// </summary>
		public virtual int SelectedIndex
		{
			get
			{
				return this._SelectedIndex;
			}
			set
			{
				// Only a real change goes through SetSelectedIndex, so SelectedIndexChanged fires
				// once per change. The list view then receives the same index.
				if (value != this._SelectedIndex)
				{
					this.SetSelectedIndex(value);
					UIListView listView = this.ListView;
					if (listView != null)
					{
						listView.SelectedIndex = this._SelectedIndex;
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected item.
		/// </summary>
		public virtual object SelectedItem
		{
			get
			{
				UIListView listView = this.ListView;
				if (listView == null)
				{
					return null;
				}
				return listView.SelectedItem;
			}
			set
			{
				UIListView listView = this.ListView;
				if (listView != null)
				{
					listView.SelectedItem = value;
					// The selection adopts whatever index the list view reports after it resolves
					// the item.
					this.SelectedIndex = listView.SelectedIndex;
				}
			}
		}

		/// <summary>
		/// Gets or sets the displayed text.
		/// </summary>
		public override string Text
		{
			get
			{
				if (this._SelectedIndex == -1)
				{
					return this.m_defaultText;
				}
				UIControl label = this.Label;
				if (label != null)
				{
					return label.Text;
				}
				return base.Text;
			}
			set
			{
				// The text is looked up among the DisplayMember values; a match selects that item.
				int index = this.FindPropertyValue(this._DisplayMember, value);
				if (index < 0)
				{
					UIControl label = this.Label;
					this.m_defaultText = value;
					// Written directly rather than through SelectedIndex, so SelectedIndexChanged
					// is not raised and the list view is not updated.
					this._SelectedIndex = -1;
					if (label != null)
					{
						label.Text = this.m_defaultText;
						return;
					}
				}
				else
				{
					this.SelectedIndex = index;
				}
			}
		}

		/// <summary>
		/// Gets or sets the height of the dropdown.
		/// </summary>
		public int DropDownHeight
		{
			get
			{
				Renvaren.UIElements.Controls.UIElementControl container = this.DropDownContainer;
				// Reads the base DropDownContainer without a null check.
				return container.Height;
			}
			set
			{
				Renvaren.UIElements.Controls.UIElementControl container = this.DropDownContainer;
				if (value != container.Height)
				{
					container.Height = value;
				}
			}
		}

		/// <summary>
		/// Gets the number of bound data objects.
		/// </summary>
		public virtual int DataObjectCount
		{
			get
			{
				if (this.m_bindingManager == null)
				{
					return 0;
				}
				return this.m_bindingManager.Count;
			}
		}

		/// <summary>
		/// Occurs when the selected index changes.
		/// </summary>
		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// Raises the <see cref="SelectedIndexChanged"/> event.
		/// </summary>
		protected virtual void OnSelectedIndexChanged(EventArgs args)
		{
			if (this.SelectedIndexChanged != null)
			{
				this.SelectedIndexChanged(this, args);
			}
		}

		/// <summary>
		/// Sets the field, then updates the label. A negative index hides the label. Any other
		/// index moves the currency manager of the label's own DataSource, so its bound Text shows
		/// that item. The event is raised in both cases.
		/// </summary>
		private void SetSelectedIndex(int index)
		{
			this._SelectedIndex = index;
			UIControl label = this.Label;
			if (label != null)
			{
				if (this._SelectedIndex < 0)
				{
					label.Invalidate();
					label.Visible = false;
				}
				else
				{
					CurrencyManager manager = label.BindingContext[label.DataSource] as CurrencyManager;
					if (manager != null)
					{
						manager.Position = this._SelectedIndex;
					}
					label.Visible = true;
				}
			}
			this.OnSelectedIndexChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Closes the dropdown when an item is clicked.
		/// </summary>
		protected virtual void OnDropDownClick(object sender, UIMouseEventArgs e)
		{
			if (this._ListView != null)
			{
				this._ListView.StopScroll();
			}
			this.DroppedDown = false;
		}

		/// <summary>
		/// A single name is looked up first among the currency manager's item properties. If that
		/// fails, or the path has several parts, each part is read with TypeDescriptor,
		/// case-insensitively. The walk returns null as soon as a value is null or a name is
		/// missing.
		/// </summary>
		private object GetPropertyValue(string[] propertyPath, object o)
		{
			PropertyDescriptor descriptor;
			if (propertyPath.Length == 1 && this.m_bindingManager != null)
			{
				descriptor = this.m_bindingManager.GetItemProperties().Find(propertyPath[0], true);
				if (descriptor != null)
				{
					return descriptor.GetValue(o);
				}
			}
			for (int i = 0; i < propertyPath.Length; i++)
			{
				if (o == null)
				{
					return null;
				}
				descriptor = TypeDescriptor.GetProperties(o).Find(propertyPath[i], true);
				if (descriptor == null)
				{
					return null;
				}
				o = descriptor.GetValue(o);
			}
			return o;
		}

		/// <summary>
		/// Returns the first matching index, or -1. A null value or no data source gives -1. An
		/// empty propName compares the items themselves. A name known to the manager uses
		/// IBindingList.Find when searching is supported, and a linear scan otherwise. Any other
		/// name, such as a dotted path, is walked per item. For example, with names ["A","B","C"]
		/// and propName "Name", the value "B" gives 1.
		/// </summary>
		private int FindPropertyValue(string propName, object value)
		{
			if (value != null && this.BindingManager != null)
			{
				if (string.IsNullOrEmpty(propName))
				{
					IList list = this.BindingManager.List;
					if (list != null)
					{
						int index = 0;
						foreach (object item in list)
						{
							if (object.Equals(value, item))
							{
								return index;
							}
							index++;
						}
					}
					return -1;
				}
				// When the descriptor is found but no item matches, control falls through to -1
				// without trying the path walk.
				PropertyDescriptor descriptor = this.BindingManager.GetItemProperties().Find(propName, true);
				if (descriptor != null)
				{
					IBindingList bindingList = this.BindingManager.List as IBindingList;
					if (bindingList != null && bindingList.SupportsSearching)
					{
						return bindingList.Find(descriptor, value);
					}
					for (int i = 0; i < this.BindingManager.List.Count; i++)
					{
						object itemValue = descriptor.GetValue(this.BindingManager.List[i]);
						if (object.Equals(value, itemValue))
						{
							return i;
						}
					}
				}
				else
				{
					string[] path = propName.Split('.');
					IList items = this.BindingManager.List;
					for (int i = 0; i < items.Count; i++)
					{
						object itemValue = this.GetPropertyValue(path, items[i]);
						if (object.Equals(value, itemValue))
						{
							return i;
						}
					}
				}
			}
			return -1;
		}

		protected override UIControl CreateContentElement()
		{
			UILabel label = new UILabel();
			// The label starts with the control's base text and a binding to the current
			// DisplayMember.
			label.Text = base.Text;
			label.DataBindings.Add("Text", this._DisplayMember);
			return label;
		}

		protected override UIControl CreateDropDownContent()
		{
			UIListView listView = new UIListView();
			// Width matches the combo; height is a third of the primary screen height.
			listView.Size = new System.Drawing.Size(this.Width, Screen.PrimaryScreen.Bounds.Height / 3);
			listView.BorderThickness = 1;
			listView.BorderColor = System.Drawing.SystemColors.ActiveBorder;
			return listView;
		}

		protected override bool OnDropDownContentChanging()
		{
			base.OnDropDownContentChanging();
			if (this._ListView != null)
			{
				// Detaches from the outgoing list before the base swaps the content; returning
				// true lets the change go ahead.
				this._ListView.Click -= new UIMouseEventHandler(this.OnDropDownClick);
			}
			return true;
		}

		protected override void OnDropDownContentChanged()
		{
			base.OnDropDownContentChanged();
			this._ListView = this.DropDownContent as UIListView;
			if (this._ListView != null)
			{
				// A separate BindingContext gives the list view its own currency managers, so its
				// position is tracked apart from this control's manager.
				this._ListView.BindingContext = new BindingContext();
				this._ListView.SelectedIndex = this._SelectedIndex;
				this._ListView.Click += new UIMouseEventHandler(this.OnDropDownClick);
			}
		}

		protected override void OnCloseUp(EventArgs args)
		{
			UIListView listView = this.ListView;
			// SetSelectedIndex is called directly because the list view already shows this index
			// and does not need to be told again.
			if (listView != null && this._SelectedIndex != listView.SelectedIndex)
			{
				this.SetSelectedIndex(listView.SelectedIndex);
			}
			this.Invalidate();
			base.OnCloseUp(args);
		}

		/// <summary>
		/// Gets or sets an array of strings used as data source.
		/// </summary>
		public string[] StringData
		{
			get
			{
				if (this.DataSource is string[])
				{
					return (string[])this.DataSource;
				}
				return null;
			}
			set
			{
				if (value != null && value.Length == 0)
				{
					value = null;
				}
				this.DataSource = value;
			}
		}

		/// <summary>Indicates whether the <see cref='StringData'/> property should be persisted.</summary>
		protected virtual bool ShouldSerializeStringData()
		{
			return this.StringData != null && this.StringData.Length > 0;
		}

		protected override bool ShouldSerializeDataSource()
		{
			// A string array is persisted through StringData, so DataSource is serialized only
			// when it is something else.
			return this.StringData == null && base.ShouldSerializeDataSource();
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			object dataSource = this.DataSource;
			if (this.m_bindingManager != null)
			{
				// The old manager is unhooked before the new source is checked, so a rejected
				// source leaves no manager attached.
				this.HookBindingManager(this.m_bindingManager, false);
			}
			this.m_bindingManager = null;
			if (dataSource != null)
			{
				if (dataSource is IList || dataSource is IListSource || dataSource is IEnumerable)
				{
					this.m_bindingManager = this.BindingContext[dataSource] as CurrencyManager;
					if (this.m_bindingManager != null)
					{
						this.HookBindingManager(this.m_bindingManager, true);
					}
				}
				if (this.m_bindingManager == null)
				{
					// Reached when the source is of another type, or when BindingContext returns
					// no CurrencyManager for it.
					throw new ArgumentException("Not an IList, IListSource or IEnumerable");
				}
			}
			base.OnDataSourceChanged(e);
			if (this.m_defaultText != string.Empty)
			{
				// Relies on Label being set.
				this.SelectedIndex = -1;
				this.Label.Text = this.m_defaultText;
				return;
			}
			UIListView listView = this.ListView;
			// For example, an old index of 5 with a new 3-item list becomes 0; an empty list gives
			// -1. This relies on ListView being set.
			if (listView.DataObjectCount > 0 && (this.SelectedIndex < 0 || this.SelectedIndex >= listView.DataObjectCount))
			{
				this.SelectedIndex = 0;
			}
			else if (listView.DataObjectCount == 0)
			{
				this.SelectedIndex = -1;
			}
		}

		private void OnBindingManagerPositionChanged(object sender, EventArgs e)
		{
			if (this.BindingManager != null)
			{
				// Keeps the selection following any other user of the same currency manager that
				// moves its Position.
				this.SelectedIndex = this.BindingManager.Position;
			}
		}

		/// <summary>
		/// Gets the currency manager of the data source.
		/// </summary>
		protected CurrencyManager BindingManager
		{
			get
			{
				return this.m_bindingManager;
			}
		}

		private void HookBindingManager(CurrencyManager cm, bool bHook)
		{
			// The flag chooses between subscribing and unsubscribing the same handler, so each
			// call with true needs a matching call with false.
			if (bHook)
			{
				cm.PositionChanged += new EventHandler(this.OnBindingManagerPositionChanged);
				return;
			}
			cm.PositionChanged -= new EventHandler(this.OnBindingManagerPositionChanged);
		}
	}
}
