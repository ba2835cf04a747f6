namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents method that will handle an event that has UIOptionActionEventArgs event data. 
	/// </summary>
	public delegate void UIOptionActionEventArgsHandler(object sender, UIOptionActionEventArgs e);

} // namespace Renvaren.UIElements
