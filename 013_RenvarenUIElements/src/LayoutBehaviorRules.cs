
namespace Renvaren.UIElements
{
	/// <summary>
	/// Defines enumeration to determine if the control is sizeable or moveable.
	/// </summary>
	public enum LayoutBehaviorRules
	{
		/// <summary>
		/// No rules.			/// </summary>
		None	= 0x00,
		/// <summary>
		/// Sets horizontal-sizeable rule			/// </summary>
		HorizontalSizeable = 0x01,
		/// <summary>
		/// Sets vertical-sizeable rule			/// </summary>
		VerticalSizeable = 0x02,
		/// <summary>
		/// Sets sizeable ruleword.
		/// Set values: LayoutBehaviorRules.HorizontalSizeable + LayoutBehaviorRules.VerticalSizeable			/// </summary>
		Sizeable = (HorizontalSizeable + VerticalSizeable),

		/// <summary>
		/// Sets horizontal-moveable rule			/// </summary>
		HorizontalMoveable = 0x04,
		/// <summary>
		/// Sets vertical-moveable rule			/// </summary>
		VerticalMoveable = 0x08,
		/// <summary>
		/// Sets moveable rule. Set values: LayoutBehaviorRules.HorizontalMoveable + LayoutBehaviorRules.VerticalMoveable			/// </summary>
		Moveable = (HorizontalMoveable + VerticalMoveable),
		/// <summary>
		/// Both move and size is possible for element.			/// </summary>
		MoveableAndSizeable = (Moveable + Sizeable),

		HorizontalCenter = 0x10,
		VerticalCenter = 0x20,
		HorizontalSticky = 0x40,
		VerticalSticky = 0x80,
		MouseDown = 0x100,
		ForceAutoSize = 0x200,
		RestoreParentSize = 0x400,
	}

} // namespace Renvaren.UIElements
