namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents method that will handle an event that has UIScrollEventArgs event data. 
	/// </summary>
	public delegate void UIScrollEventHandler(object sender, UIScrollEventArgs e);

} // namespace Renvaren.UIElements
