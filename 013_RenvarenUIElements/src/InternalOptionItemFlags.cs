/*
 * Packs an option item's states into one byte, one bit each.
 */
using System;

namespace Renvaren.UIElements
{
	[Flags()]
	internal enum InternalOptionItemFlags : byte
	{
		None = 0x00,
		Disabled = 0x01,
		Checked = 0x02,
		ShowIcon = 0x04,
		ShowHeader = 0x08,
		HasIcon = 0x10,
		HasHeader = 0x20,
		CheckBox = 0x40,
		/// <summary>
		/// Pressed fills the byte's last free bit.
		/// </summary>
		Pressed = 0x80,
	};
} // namespace Renvaren.UIElements
