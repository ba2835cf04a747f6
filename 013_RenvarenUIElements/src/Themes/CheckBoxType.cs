using Renvaren.Drawing;
#if FF_X3
using Renvaren.Xml;
#else
#endif

namespace Renvaren.UIElements.Themes
{
	internal enum CheckBoxType
	{
		Checked = 0x00,
		Unchecked = 0x01,
		Disabled = 0x02,
		Indeterminated = 0x03,
		Count = 0x04
	};
}
