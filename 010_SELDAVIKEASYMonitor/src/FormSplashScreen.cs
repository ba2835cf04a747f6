/*
 * Start-up screen shown by the main windows while they connect; they close it from their splash
 * timer. It shows the program's title and version on the 800 x 480 panel.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SELDAVIK.EASYMonitor
{
    public class FormSplashScreen : Form
    {
        public FormSplashScreen()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(800, 480);
            this.BackColor = Color.Navy;
            Label label = new Label();
            label.Text = "EASY-Monitor CE\n" + Assembly.GetExecutingAssembly().GetName().Version;
            label.ForeColor = Color.White;
            label.Font = new Font("Tahoma", 28F, FontStyle.Bold);
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Dock = DockStyle.Fill;
            this.Controls.Add(label);
        }
    }
}
