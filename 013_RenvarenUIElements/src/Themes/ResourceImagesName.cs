using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Renvaren.Drawing;
#if FF_X3
using Renvaren.Xml;
#else
#endif

namespace Renvaren.UIElements.Themes
{
	#region class ResourceImageManager
	internal enum ResourceImagesName
	{
		RollerBkgnd = 0,
		ArrowRight = 1,
		CheckBoxOn = 2,
		CheckBoxOff = 3,
		CheckBoxDisabled = 4,
		CheckBoxIndeterminated = 5,
		RadioBoxOn = 6,
		RadioBoxOff = 7,
		RadioBoxDisabled = 8,
		SwitchOn = 9,
		SwitchOff = 10,
		Count = 11,
	}
	#endregion
}
