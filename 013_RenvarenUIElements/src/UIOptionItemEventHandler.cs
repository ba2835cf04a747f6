using System;
using System.Security;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Enum containing values used to set label type of OptionItemClient.
	/// </summary>
	public enum OptionLabelType : byte
	{
		/// <summary>
		/// UIOptionItem will have only title.
		/// </summary>
		Title = 0x00,
		/// <summary>
		/// UIOptionItem will have title and text below.
		/// </summary>
		LabelAndText = 0x01,
		/// <summary>
		/// UIOptionItem will have title and subtitle below.
		/// </summary>
		TitleAndSubtitle = 0x02,
	};

	/// <summary>
	/// Represents method that will handle an event that has UIOptionItemEventArgs event data. 
	/// </summary>
	public delegate void UIOptionItemEventHandler(object sender, UIOptionItemEventArgs e);

} // namespace Renvaren.UIElements
