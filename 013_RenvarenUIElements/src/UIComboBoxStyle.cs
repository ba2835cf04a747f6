namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents the combo box style.
	/// </summary>
	public enum UIComboBoxStyle
	{
		/// <summary>
		/// A drop-down combo box. The list is not displayed unless the user
		/// selects the drop-down arrow.
		/// In this style, the user can select from the list or type a new value.
		/// </summary>
		DropDown = 1,
		/// <summary>
		/// A drop-down list. The list is not displayed unless the user selects
		/// the drop-down arrow.
		/// In this style, the user cannot directly edit the value.
		/// </summary>
		DropDownList = 2,
	}
} // namespace Renvaren.UIElements
