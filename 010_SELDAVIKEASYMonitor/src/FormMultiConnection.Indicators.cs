/*
 * Members of the overview that only its battery and input-panel indicators (RefreshBatteryLevel,
 * RefreshSIP in FormMultiConnection.Layout.cs) use: the two picture boxes with their image lists, the
 * re-entry flag of RefreshSIP, and the field of the HTTP link to the device.
 */
using System.Windows.Forms;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormMultiConnection
    {
        private PictureBox pictureBoxBatteryLevel = new PictureBox();
        private ImageList il_BatteryLevel = new ImageList();
        private PictureBox pictureBoxSIP = new PictureBox();
        private ImageList il_Sip = new ImageList();
        private bool mSIPChanged;
    }

    /// <summary>
    /// HTTP link to a device; the overview holds one field of it and calls nothing on it.
    /// </summary>
    public class httpCommunication
    {
    }
}
