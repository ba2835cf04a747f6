/*
 * Stand-in for OpenNETCF.Windows.Forms.GroupBox, the Compact Framework's missing group box. On
 * the desktop it is the WinForms GroupBox, which draws its frame and caption in ForeColor on
 * BackColor.
 */
namespace OpenNETCF.Windows.Forms
{
    public class GroupBox : System.Windows.Forms.GroupBox
    {
    }
}
