using System;
using System.Collections;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents the arguments for several option section events.
	/// </summary>
	public class UIOptionSectionEventArgs
	{
		private OptionSection m_item;

		/// <summary>
		/// Initializes a new instance of the <see cref="UIOptionSectionEventArgs"/> class.
		/// </summary>
		public UIOptionSectionEventArgs(OptionSection element)
		{
			m_item = element;
		}

		/// <summary>
		/// Gets the section associated with the event.
		/// </summary>
		/// <value>The implicated section.</value>
		public OptionSection OptionSection
		{
			get { return m_item; }
		}
	}

	/// <summary>
	/// Represents a collection of <see cref="OptionSection"/> objects in a UIOptionView control.
	/// </summary>
	public class OptionSectionCollection : System.Collections.CollectionBase
	{
		internal UIElement m_owner;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="OptionSectionCollection"/> class.
		/// </summary>
		/// <param name="owner">Owner of the collection.</param>
		public OptionSectionCollection(UIElement owner)
		{
			m_owner = owner;
		}

		/// <exclude/>
		public UIElement Owner
		{
			get { return m_owner; }
		}

		internal void SetOwner(UIElement owner)
		{
			m_owner = owner;
		}

		/// <exclude/>
		public int Add(OptionSection value)
		{
			return List.Add(value);
		}

		/// <exclude/>
		public void Insert(int index, OptionSection value)
		{
			List.Insert(index, value);
		}

		/// <exclude/>
		public void Remove(OptionSection value)
		{
			List.Remove(value);
		}

		/// <exclude/>
		public bool Contains(OptionSection value)
		{
			return List.Contains(value);
		}

		/// <exclude/>
		public int IndexOf(OptionSection value)
		{
			return List.IndexOf(value);
		}

		/// <exclude/>
		public OptionSection this[int index]
		{
			get
			{
				if(index >= 0 && index < List.Count)
					return (OptionSection)InnerList[index];
				return (OptionSection)null;
			}
			set
			{
				if(index >= 0 && index < List.Count)
					List[index] = value;
			}
		}

		/// <exclude/>
		protected override void OnInsertComplete(int index, object value)
		{
			OptionSection item = (OptionSection)value;
			if(item != null)
			{
				item.SetOwner(this);
				if(m_owner is UIOptionView)
					((UIOptionView)m_owner).OnSectionAdded(new UIOptionSectionEventArgs(item));
			}
			base.OnInsertComplete (index, value);
		}

		/// <exclude/>
		protected override void OnRemoveComplete(int index, object value)
		{
			OptionSection item = (OptionSection)value;
			if(item != null)
			{
				if(m_owner is UIOptionView)
					((UIOptionView)m_owner).OnSectionRemoved(new UIOptionSectionEventArgs(item));

				item.SetOwner(null);
			}
			base.OnRemoveComplete (index, value);
		}

		/// <exclude/>
		protected override void OnClear()
		{
			for(int i = 0; i < Count; i++)
				OnRemoveComplete(i, this[i]);
			base.OnClear ();
		}
	}
}
