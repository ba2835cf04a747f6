namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents method that will handle an event that has UIMouseEventArgs event data. 
	/// </summary>
	public delegate void UIMouseEventHandler(object sender, UIMouseEventArgs e);

} // namespace Renvaren.UIElements
