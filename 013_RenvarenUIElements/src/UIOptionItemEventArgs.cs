namespace Renvaren.UIElements
{
    /// <summary>
    /// Provides data for the OptionItemAdded and OptionItemRemoved events.
    /// </summary>
    /// <seealso cref="Renvaren.UIElements.UIOptionView"></seealso>
	public class UIOptionItemEventArgs
	{
        public UIOptionItemEventArgs(OptionLabel element, OptionSectionCollection section)
        {
            m_item = element;
            m_section = section;
        }

        /// <summary>
        /// Gets the OptionLabel object from the OptionItems collection which was affected by a change. In case of clear operation, this property returns a null reference.
        /// </summary>
		/// <value>the OptionLabel object from the OptionItems collection which was affected by a change</value>
        public OptionLabel Item
        {
            get { return m_item; }
        }

        /// <summary>
        /// Gets the OptionSectionCollection object from the OptionView sections collection which was affected by a change.
        /// </summary>
		/// <value>the OptionSectionCollection object from the OptionView sections collection which was affected by a change</value>
        public OptionSectionCollection Section
        {
            get { return m_section; }
        }

        private OptionSectionCollection m_section;
        private OptionLabel m_item;
    }
}
