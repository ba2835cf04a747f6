
namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents method that will handle an event that has UITextBoxButtonEventArgs event data. 
	/// </summary>
	public delegate void UITextBoxButtonEventHandler(object sender, UITextBoxButtonEventArgs e);

	/// <summary>
	/// Specifies case of letters in text box.
	/// </summary>
	public enum UITextBoxCharacterCasing
	{
		/// <summary>
		/// The case of the letters will not be changed.
		/// </summary>
		Normal,
		/// <summary>
		/// All letters in the text box will be in upper case.
		/// </summary>
		Upper,
		/// <summary>
		/// All letters in the text box will be in lower case.
		/// </summary>
		Lower,
		/// <summary>
		/// text box will accept only numeric values.
		/// </summary>
		Numeric
	}

	/// <summary>
	/// Controls visibility of the button in the <see cref="UITextBox"/>.
	/// </summary>
	public enum UITextBoxButtonVisibleMode
	{
		/// <summary>
		/// The button will be not visible.
		/// </summary>
		Never,
		/// <summary>
		/// The button is visible only while editing.
		/// </summary>
		WhileEditing,
		/// <summary>
		/// The button isn't visible while editing
		/// </summary>
		UnlessEditing,
		/// <summary>
		/// When the control is active, the button is visible.
		/// </summary>
		Always
	}

	/// <summary>
	/// Controls visibility of the default text (see <see cref="UITextBox.DefaultText"/>) 
	/// in the <see cref="UITextBox"/>.
	/// </summary>
	public enum UITextBoxDefaultTextVisibleMode
	{
		/// <summary>
		/// The default text is not visible while focused.
		/// </summary>
		UnlessFocused = 0,
		/// <summary>
		/// The default text is not visible while editing.
		/// </summary>
		UnlessEditing = 1,
	}

	/// <summary>
	/// Describes what text will be selected after the control gets the input focus.
	/// </summary>
	public enum UITextBoxSelectionMode
	{
		/// <summary>
		/// On focus, the text is not selected.
		/// </summary>
		Never = 0,
		/// <summary>
		/// On focus, the text is selected (while highlight mode is on).
		/// </summary>
		AutoOff = 1,
		/// <summary>
		/// Only when the control is double-clicked, the text get selected.
		/// </summary>
		DoubleClick = 2,
		/// <summary>
		/// On focus, the text is selected.
		/// </summary>
		Always = 3
	}
} // namespace Renvaren.UIElements
