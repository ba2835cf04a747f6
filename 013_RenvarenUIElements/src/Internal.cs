/*
 * Holds internal element bookkeeping: a 64-bit set of single-bit flags and an enumeration of
 * visual states. Elements test and change the flags with calls such as SetFlags, HasFlags and
 * HasSomeFlag, as the check box does for its Pressed and Indeterminate state. Appearance data is
 * looked up per ElementState.
 */
using System.Windows.Forms;
using Renvaren.UIElements.Themes;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Backed by long because members from AutoSize (0x100000000) upward need more than 32 bits.
	/// Every member except DisabledDraw is a distinct single bit.
	/// </summary>
	internal enum ElementInternalFlags : long
	{
		Visible =					0x0001,
		Disabled =					0x0002,
		/// <summary>
		/// Composite of two bits. It covers both the element's own disabled bit and the bit for a
		/// disabled parent.
		/// </summary>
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
		CanInvalidateTemplate =		0x8000000,
		UpdatingLayout =			0x10000000L,
		AbsoluteBoundsToTop =		0x20000000L,
		Recalculate =				0x40000000L,
		LayoutRecalculateSize =		0x80000000L,
		AutoSize =					0x100000000L,
		AutoSizeSupport =			0x200000000L,
		AllCells =					0x400000000L,
		HotTrackingMode =			0x800000000L,
		Canvas =					0x1000000000L,
		EnabledState =				0x2000000000L,
		DrawBackground =			0x4000000000L,
		DefaultPassFocus =			0x8000000000L,
		Focusable =					0x10000000000L,
		DoUpdateElement =			0x20000000000L,
		BehaviorActionMoveable =	0x40000000000L,
		BehaviorActionSizeable =	0x80000000000L,
		MakeDesignData =			0x100000000000L,
		ResetMouseOffsets =			0x200000000000L,
		Cursors =					0x400000000000L,
		InSetSizes =				0x800000000000L,
		DesignerLocked =			0x1000000000000L,
		InSetFonts =				0x2000000000000L,
		InSetColors =				0x4000000000000L,
		DrawTextShadow =			0x8000000000000L,
		LayoutUpdatePending =		0x10000000000000L,
		Measured =					0x20000000000000L,
		Load =						0x40000000000000L,
		Constructor =				0x80000000000000L
	}
	/// <summary>
	/// Appearances store text and background per state, as in p.Text(state). ElementStateNumber has
	/// the value 4, one past the four states before it.
	/// </summary>
	internal enum ElementState { Normal, Pressed, Disabled, Focused, ElementStateNumber }

}
