/*
 * Enumerates the three color picker modes: simple list, color sets and user-defined.
 */
using System.Windows.Forms;
namespace Renvaren.UIElements
{
	public enum ColorPickerMode
	{
		SimpleList,
		ColorSets,
		UserDefined
	}


}
