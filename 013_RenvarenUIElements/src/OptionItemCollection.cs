using System;
using System.Collections;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a collection of OptionLabel objects.
	/// </summary>
	public class OptionItemCollection : CollectionBase 
	{
	    public OptionItemCollection(OptionSection owner) 
	    {
            m_section = owner;
	    }

        /// <summary>
        /// Gets or sets the OptionLabel object in the collection at the specified index. In case of an invalid index, this property returns an OptionLabel.Empty instance.
        /// </summary>
        /// <value>The OptionLabel object at the specified index.</value>
        /// <param name="index">The index of the item.</param>
		public OptionLabel this[int index] 
		{
			get 
			{
				if( index >= 0 && index < this.List.Count )
					return (OptionLabel) this.InnerList[index];

				return OptionLabel.Empty;
			}
			set 
			{
				if (index >= 0 && index < this.List.Count)
				    this.List[index] = value;
			}
		}

        /// <summary>
        /// Gets the OptionSectionCollection object containing the collection.
        /// </summary>
		/// <value>the OptionSectionCollection object containing the collection</value>
        public OptionSectionCollection Sections
        {
            get
            {
                if (m_section == null)
                    return null;
                return m_section.Owner;
            }
        }

        /// <summary>
        /// Gets the UIElement object for which the collection acts.
        /// </summary>
		/// <value>the UIElement object for which the collection acts</value>
        public UIElement Owner
        {
            get
            {
                if (m_section == null || m_section.Owner == null)
                    return null;
                return m_section.Owner.m_owner;
            }
        }

        /// <summary>
        /// Adds an OptionLabel object to the end of the collection.
        /// </summary>
        /// <param name="value">The OptionLabel item to be added to the end of the collection.</param>
        /// <returns>The collection index at which the value has been added.</returns>
        /// <seealso cref="Insert">Insert</seealso>
        /// <seealso cref="Remove">Remove</seealso>
        public int Add(OptionLabel value) 
        {
            return List.Add(value);
        }

        /// <summary>
        /// Inserts an OptionLabel object at the specified index to the collection.
        /// </summary>
        /// <param name="value">The OptionLabel item to be inserted to the collection.</param>
        /// <param name="index">The collection index at which the value has to be added.</param>
        public void Insert(int index, OptionLabel value) 
        {
            List.Insert(index, value);
        }
		
        /// <summary>
        /// Removes the first occurrence of an OptionLabel object from the collection.
        /// </summary>
        /// <remarks>Equality is determined using operator ==, so if it is overloaded only default reference equality is used.</remarks>
        /// <param name="value">The OptionLabel object to be removed from the collection.</param>
        /// <seealso cref="Insert">Insert</seealso>
        /// <seealso cref="Add">Add</seealso>
        public void Remove(OptionLabel value) 
        {
            List.Remove(value);
        }

        /// <summary>
        /// Determines whether a specific OptionLabel object is in the collection.
        /// </summary>
        /// <remarks>Equality is determined using operator ==, if it is overloaded only default reference equality is used.</remarks>
        /// <param name="value">The OptionLabel object to locate in the collection.</param>
        /// <returns>true if found in the collection; otherwise, false.</returns>
        public bool Contains(OptionLabel value) 
        {
            return List.Contains(value);
        }

        /// <summary>
        /// Returns the zero-based index of the first occurrence of a OptionLabel object in the collection.
        /// </summary>
        /// <remarks>Equality is determined using operator ==, if it is overloaded only default reference equality is used.</remarks>
        /// <param name="value">The OptionLabel object to locate in the collection.</param>
        /// <returns>
        ///		The zero-based index of the first occurrence of value in the collection, if found;
        ///		otherwise, -1.
        /// </returns>
        public int IndexOf(OptionLabel value) 
        {
            return List.IndexOf(value);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            OptionLabel item = (OptionLabel)value;
            if (item != null)
            {
                item.SetParentCollection(this);
                if (this.Owner is UIOptionView)
                {
                    ((UIOptionView)this.Owner).OnItemAdded(new UIOptionItemEventArgs(item, this.Sections));
                }
            }

            base.OnInsertComplete(index, value);
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            OptionLabel item = (OptionLabel)value;
            if (item != null)
            {
                if (this.Owner is UIOptionView)
                {
                    ((UIOptionView)this.Owner).OnItemRemoved(new UIOptionItemEventArgs(item, this.Sections));
                }
                item.SetParentCollection(null);
            }

            base.OnRemoveComplete(index, value);
        }




        protected override void OnClear()
        {
            for (int ii = 0; ii < this.Count; ii++)
                this.OnRemoveComplete(ii, this[ii]);
            base.OnClear();
        }

        private OptionSection m_section;
    }
}
