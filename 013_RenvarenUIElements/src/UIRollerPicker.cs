using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a picker control that lets the user select one of the provided values using a roller.
	/// </summary>
	/// <remarks>
	/// <para>This control is very close to <see cref="UIComboBox"/> and <see cref="UIListBox(IContainer)"/>
	/// except that you can only select from values you provide using the <see cref="Items"/> property
	/// or through a call to the <see cref="Add"/> method. Direct user editing of the contained items
	/// is not allowed by this control. Only one item in the picker can be selected at a time; when an
	/// item is selected, it is displayed in the text portion of the control.
	/// <code>
	/// private Library1.UIRollerPicker roller;
	/// 
	/// private void Form1_Load(object sender, System.EventArgs e){
	/// 	roller = new UIRollerPicker();
	/// 	roller.Init(10, 10, 244, 30);
	/// 	roller.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
	/// 
	/// 	roller.Add("One");
	/// 	roller.Add("Two");
	/// 	roller.Add("Three");
	/// 	roller.Add("Four");
	/// 	roller.Add("Five");
	/// 	roller.Add("Six");
	/// 	roller.Add("Seven");
	/// 	roller.Add("Eight");
	/// 	roller.Add("Nine");
	/// 	roller.Add("Ten");
	/// 	roller.SelectedIndex = 0;      
	/// }
	/// </code>
	/// </para>
	/// </remarks>
	/// <seealso cref="DateTimePicker"/>
	/// <seealso cref="UIComboBox"/>
	/// <seealso cref="UIControl"/>
	/// <seealso cref="ComboBox"/>
	public class UIRollerPicker : UIComboBox{
		/// <overloads>
		///     Initializes a new instance of the <see cref="UIRollerPicker"/> class.
		/// </overloads>
		/// <summary>
		/// Initializes a new instance of the <see cref="UIRollerPicker"/> class.
		/// </summary>
		public UIRollerPicker()
		{
		}
		#region overrides
		protected override void Dispose( bool disposing )
		{
			base.Dispose(disposing);
		}

		protected override UIControl CreateDropDownContent(){
			UIRoller res;
			UIRoller inst = new UIRoller();
			inst.Font = new Font("Tahoma", 18F, FontStyle.Regular);
			res = inst;
			return res;
		}
		
		protected override void OnDropDownClick(object sender, UIMouseEventArgs e){
			base.OnDropDownClick(sender, e);
		}

		protected override void OnDroppingDown(CancelEventArgs args){
			UIRoller roller = this.ListView as UIRoller;
			if(roller != null){
				int width = this.Width;			
				if(roller.HasFlags(ElementInternalFlags.LayoutUpdated)){
					roller.UpdateLayout();
				}
				int optimalWidth = roller.GetOptimalCellSize().Width;
				if(width < optimalWidth){
					width = optimalWidth;
				}
				roller.AutoSize = false;
				roller.Size = new Size(width, roller.Height);
			}
			base.OnDroppingDown (args);
		}	
		#endregion
	}
}
