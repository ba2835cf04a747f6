/*
 * Lets the user pick one help topic from a list of titles and hands the chosen topic back. Rows
 * are added in the same order as the topic list, so a row index is also the topic's index. Picking
 * a row sets SelectedTopic, sets DialogResult to OK and closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace SELDAVIK.EASYMonitor
{
	public class TopicsDlg : System.Windows.Forms.Form
	{
		public HtmlHelp.IndexTopic SelectedTopic;

        private System.Windows.Forms.ListBox lbTopics;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
		private ArrayList m_Topics;

		public TopicsDlg(ArrayList Topics)
		{
			InitializeComponent();

			m_Topics = Topics;
			lbTopics.Items.Clear();
			foreach(HtmlHelp.IndexTopic t in m_Topics)
			{
				lbTopics.Items.Add(t.Title);
			}
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.lbTopics = new System.Windows.Forms.ListBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
			// 
			// lbTopics
			// 
			this.lbTopics.Location = new System.Drawing.Point(8, 8);
			this.lbTopics.Size = new System.Drawing.Size(224, 223);
			this.lbTopics.SelectedIndexChanged += new System.EventHandler(this.lbTopics_SelectedIndexChanged);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(160, 240);
			this.btnOK.Text = "Ok";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(8, 240);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// TopicsDlg
			// 
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lbTopics);
			this.MaximizeBox = false;
			this.MinimizeBox = false;

		}
		
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (lbTopics.SelectedIndex < 0)
				return;
			DialogResult = DialogResult.OK;
			SelectedTopic = (HtmlHelp.IndexTopic)m_Topics[lbTopics.SelectedIndex];
			Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
        /// <summary>
        /// Selecting a row acts like pressing Ok, so one tap picks the topic and closes the dialog.
        /// </summary>
        private void lbTopics_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.btnOK_Click(sender, e);
        }
	}
}
