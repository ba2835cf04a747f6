/*
 * The border setting of the TouchComboBox stand-in (see TouchComboBox.cs), in the toolkit's
 * border styles (012); the frame itself is drawn by WinForms.
 */
namespace Renvaren.Controls.AdvancedComboBox
{
    public partial class TouchComboBox
    {
        public RenvarenBorderStyle BorderStyle { get; set; }
    }
}
