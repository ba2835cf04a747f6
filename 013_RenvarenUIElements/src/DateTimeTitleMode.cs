/*
 * Enumerates date-time title modes, where Default is -1 and None is 0.
 */
using System.Windows.Forms;
using Renvaren.UIElements.Themes;
using Renvaren.Drawing;


namespace Renvaren.UIElements
{
	public enum DateTimeTitleMode
	{
		Default = -1,
		None = 0,
		CurrentDate,
		CurrentTime,
		DayName,
		Custom,
	}

}
