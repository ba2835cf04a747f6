using System;

namespace Renvaren.UIElements
{
	public enum CheckState
	{
		Unchecked,
		Checked,
		Indeterminate
	}

	public enum AdornmentType
	{
		RightArrow,
		UpArrow,
		LeftArrow,
		DownArrow,
		Plus,
		Minus,
		Text,
		None
	}
	public enum AnimationType
	{
		FromRightToLeft = 0x01,
		FromLeftToRight = 0x02,
		FromRightToLeftToRight = 0x04,
		FromLeftToRightToLeft = 0x08,
		FromDownToUp = 0x10,
		FromUpToDown = 0x20,
		FromDownToUpToDown = 0x40,
		FromUpToDownToUp = 0x80,

		Horizontal = FromRightToLeftToRight | FromLeftToRightToLeft,
		Vertical = FromDownToUpToDown | FromUpToDownToUp,
		Up = FromDownToUp | FromUpToDown | Vertical,
		Left = FromLeftToRight | FromLeftToRightToLeft | FromUpToDown | FromUpToDownToUp,
		All = FromRightToLeft | FromLeftToRight | FromDownToUp | FromUpToDown
	}
	/// <summary>
	/// Specifies how the element is repositioned if a user tries to move it outside of its container.
	/// </summary>
	public enum BounceMode
	{
		/// <summary>
		/// The element cannot be moved outside of its container.
		/// </summary>
		None = 0,

		/// <summary>
		/// The element can be moved outside of its container. After the user releases his finger,
		/// the element is repositioned inside of its container.
		/// </summary>
		Horizontal = 0x01, Vertical = 0x02, BothSides = Vertical + Horizontal,
		
		AlwaysHorizontal = 0x05,
		AlwaysVertical = 0x0A,
		AlwaysBothSides = 0x0F,
		VerticalAndAlwaysHorizontal = 0x07,
		HorizontalAndAlwaysVertical = 0x0B
	}

	public enum BrushProperty
	{
		None = 0,
		Image = 0x01,    
		ImageLayout = 0x02,
		BackColor = 0x04,
		Border = 0x08,
		Gradiend = 0x10,
		BorderColor = 0x20,
		BorderThickness = 0x40,
		CornerRadius = 0x80,
		CornerStyle = 0x100,
		All =  0x0fffffff
	}
	/// <summary>
	/// Specifies when to display an automatic scroll button.
	/// </summary>
	/// <remarks>
	/// This enum parameter is used to determine which scroll buttons are to be enabled and shown
	/// in a panel element and a date element.
	/// </remarks>
	[Flags]
	public enum SurroundButtons
	{
		/// <summary>
		/// Automatic scroll buttons are not shown.
		/// </summary>
		None = 0,
		/// <summary>
		/// The automatic scroll up button is shown.
		/// </summary>
		Up = 0x01,
		/// <summary>
		/// The automatic scroll right button is shown.
		/// </summary>
		Right = 0x02,
		/// <summary>
		/// The automatic scroll down button is shown.
		/// </summary>
		Down = 0x04,
		/// <summary>
		/// The automatic scroll left button is shown.
		/// </summary>
		Left = 0x08,
		/// <summary>
		/// If the scroll buttons are not shown due to the space constraints, automatic scroll buttons are shown outside the panel element.
		/// If there will be no place outside the panel element, automatic scroll buttons are shown inside the panel element on the lower layer.
		/// The buttons are semi-transparent in this case.
		/// </summary>
		ShowOutside = 0x10,
		/// <summary>
		/// Instead of using the semi-transparent scroll buttons in the panel element, use the buttons that are always shown inside the panel 
		/// element on the upper layer so that all panel element content will be shown between the buttons.
		/// </summary>
		/// <remarks><note type="note"> This flag applies only on panel elements and have no effect on date elements.</note></remarks>
		MoveContent = 0x20,

	}

	public enum DropDownAlign
	{
		Left,
		Right,
		Top,
		Bottom,
		Center,
		ParentCenter
	}

	public enum DropDownPosition
	{
		Auto,
		Left,
		Right,
		Top,
		Bottom
	}

	public enum GestureDirection
	{
		None = 0,
		HorizontalTouch = 1,
		VerticalTouch = 2,
		TouchMove = 3

	}
	/// <summary>
	/// Specifies which control property will be skipped in collision detection during the UI element 
	/// at a specified location is returned.
	/// </summary>
	/// <seealso cref="UIControl.GetElementAtPoint"/>   
	public enum GetElementAtPointSkip
	{
			/// <summary>
			/// Returns first suitable element from specified location
			/// </summary>
		None,
			/// <summary>
			/// Skip all control property controls that is invisible
			/// </summary>
			Invisible,
			/// <summary>
			/// Skip all control property controls that is disabled
			/// </summary>
			Disabled,
			/// <summary>
			/// Skip all control property controls that is invisible or disabled
			/// and transparent
			/// </summary>
			Transparent
	}

	public enum HAlignment
	{
		Left,
		Center,
		Right,
		Stretch
	}

	public enum ImageLayout
	{
		None,
		Tile,
		Center,
		Stretch,
		Fit = 5,
		Fill
	}
	public enum GridLineValueType
	{
		Percentage,
		Absolute
	}
}
