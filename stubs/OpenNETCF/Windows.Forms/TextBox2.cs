/*
 * Stand-in for OpenNETCF.Windows.Forms.TextBox2, the Compact Framework text box with character
 * casing. It is the WinForms TextBox, with CharacterCasing in this namespace's enum.
 */
namespace OpenNETCF.Windows.Forms
{
    public enum CharacterCasing
    {
        Normal = System.Windows.Forms.CharacterCasing.Normal,
        Upper = System.Windows.Forms.CharacterCasing.Upper,
        Lower = System.Windows.Forms.CharacterCasing.Lower
    }

    public class TextBox2 : System.Windows.Forms.TextBox
    {
        public new CharacterCasing CharacterCasing
        {
            get { return (CharacterCasing)base.CharacterCasing; }
            set { base.CharacterCasing = (System.Windows.Forms.CharacterCasing)value; }
        }
    }
}
