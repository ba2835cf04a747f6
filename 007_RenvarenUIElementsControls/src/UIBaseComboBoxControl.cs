/*
 * The WinForms control that hosts a drop-down element (UIBaseComboBox), the base of the
 * roller picker control, as UIRollerPanelControl hosts its roller panel.
 */
using System.Windows.Forms;

namespace Renvaren.UIElements.Controls
{
	public class UIBaseComboBoxControl : UIElementControl
	{
		internal UIBaseComboBox m_comboBox;

		protected UIBaseComboBoxControl(UIBaseComboBox comboBox) : base(comboBox)
		{
			this.m_comboBox = comboBox;
		}
	}
}
