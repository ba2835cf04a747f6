using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents method that will handle an event that has UIPaintEventArgs event data. 
	/// </summary>
	public delegate void UIPaintEventArgsHandler(object sender, UIPaintEventArgs e);

} // namespace Renvaren.UIElements
