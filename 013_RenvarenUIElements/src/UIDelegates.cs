/*
 * Declares the handler signature for binding-complete events on elements.
 */
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	public delegate void ElementBindingCompleteEventHandler( object sender, ElementBindingCompleteEventArgs e );
}
