/*
 * Busy indicator shown around device calls: a small borderless window in the middle of the
 * screen with an hourglass cursor. Show, Hide and Refresh are those of the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELDAVIK.EASYMonitor
{
    public class MyWaitCursor : Form
    {
        public MyWaitCursor()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.ClientSize = new Size(160, 60);
            this.BackColor = Color.Navy;
            this.Cursor = Cursors.WaitCursor;
            Label label = new Label();
            label.Text = "...";
            label.ForeColor = Color.White;
            label.Font = new Font("Tahoma", 18F, FontStyle.Bold);
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Dock = DockStyle.Fill;
            this.Controls.Add(label);
        }
    }
}
