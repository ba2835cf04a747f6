namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents method that will handle an event that has UIOptionSectionEventArgs event data. 
	/// </summary>
	public delegate void UIOptionSectionEventHandler(object sender, UIOptionSectionEventArgs e);
} // namespace Renvaren.UIElements
