namespace SELDAVIK.EASYMonitor
{
    public partial class FormPositionEditor : System.Windows.Forms.Form
    {

    }
}
