using System.Windows.Forms;
using Renvaren.UIElements.Themes;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	internal enum ElementInternalFlags
	{
		Visible =					0x0001,
		Disabled =					0x0002,
		DisabledDraw =				Disabled | ParentDisabled,
		Pressed =					0x0004,
		AutoCheck =					0x0008,
		Indeterminate =				0x0010,
		IsFocusable =				0x0020,
		Template =					0x0040,
		ClipContent =				0x0080,
		AutoArrangedPanel =			0x0100,
		RedrawSuspended =			0x0200,
		TransparentMouse =			0x0400,
		AutoSizeMode =				0x0800,
		LayoutUpdated =				0x1000,
		LockOnResized =				0x2000, //For OnSizeChanged lock
		EnableGestures=				0x4000,
		StyleInitialized=			0x8000,
		SaveBackground=				0x10000,
		RearrangePanel =			0x20000,
		ResizedByPanel =			0x40000,
		RecalculateBounds =			0x80000,
		StyleApplying =				0x100000,  //Lock if element is styling up
		ParentDisabled =			0x200000,
		IsScrolling =				0x400000,
		IsAnimating=				0x800000,
		AbsoluteBounds = 			0x1000000,
		ClipRounded =				0x2000000,
		ValidAutoSize =				0x4000000,
		CanInvalidateTemplate =		0x8000000
	}
	internal enum ElementState { Normal, Pressed, Disabled, Focused }

}
