namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents method that will handle an event that has SelectTemplateEventArgs event data. 
	/// </summary>
	public delegate void SelectTemplateEventHandler(object sender, SelectTemplateEventArgs e);

	/// <summary>
	/// Represents method that will handle an event that has SelectedIndexChangingEventArgs event data. 
	/// </summary>
	public delegate void SelectedIndexChangingEventHandler(object sender, SelectedIndexChangingEventArgs e);

} // namespace Renvaren.UIElements
