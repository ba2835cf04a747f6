using System.Drawing.Imaging;
using System.Security.Cryptography;
using Renvaren.Drawing;
#if FF_X3
using Renvaren.Xml;
#else
#endif

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents method that will handle an event that has UIBrush event data. 
	/// </summary>
	public delegate void UIBrushEventHandler(object sender, UIBrushEventArgs e);

} // namespace Renvaren.UIElements
