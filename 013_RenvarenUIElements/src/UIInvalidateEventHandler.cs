using Renvaren.Drawing;

namespace Renvaren.UIElements
{	
	/// <summary>
	/// Represents method that will handle an event that has UIInvalidateEventArgs event data. 
	/// </summary>
	public delegate void UIInvalidateEventHandler(object sender, UIInvalidateEventArgs e);

} // namespace Renvaren.UIElements
