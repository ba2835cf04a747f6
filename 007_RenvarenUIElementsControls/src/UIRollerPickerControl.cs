using System.Windows.Forms;

namespace Renvaren.UIElements.Controls
{
	/// <summary>
	/// Represents the UIRollerPickerControl control.
	/// See the Mobile Device Edition developer's guide for more information.
	/// </summary>
	public class UIRollerPickerControl : UIBaseComboBoxControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UIRollerPickerControl"/>.
		/// </summary>
		public UIRollerPickerControl()
			: base(new UIRollerPicker())
		{
		}

		///<summary>
		///Gets the roller containted in the roller picker.
		///</summary>
		public UIRoller DropDownElement
		{
			get { return (UIRoller)((UIRollerPicker)m_comboBox).ListView; }
		}

		/// <summary>
		/// Gets or sets the string data.
		/// </summary>
		public string[] StringData
		{
			get { return ((UIRollerPicker)m_comboBox).StringData; }
			set { ((UIRollerPicker)m_comboBox).StringData = value; }
		}
	}
}
