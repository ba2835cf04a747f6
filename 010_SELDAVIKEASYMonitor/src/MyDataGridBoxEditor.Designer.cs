using System;
using System.Drawing;
using System.Windows.Forms;

namespace SELDAVIK.EASYMonitor
{
	partial class MyDataGridBoxEditor
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.labelObjectToEdit = new System.Windows.Forms.Label();
            this.buttonDataGridBoxEditorCancel = new System.Windows.Forms.Button();
            this.buttonDataGridTextEditorOR = new System.Windows.Forms.Button();
            this.clickableTextBoxEditor = new ClickableTextBox.ClickableTextBox();
            this.keyboardPro1 = new Renvaren.Controls.KeyboardPro.KeyboardPro(this, this.components);
            this.SuspendLayout();
            // 
            // labelObjectToEdit
            // 
            this.labelObjectToEdit.Font = new Font("Tahoma", 14F, FontStyle.Regular);
            this.labelObjectToEdit.ForeColor = System.Drawing.Color.White;
            this.labelObjectToEdit.Location = new System.Drawing.Point(0, 0);
            this.labelObjectToEdit.Name = "labelObjectToEdit";
            this.labelObjectToEdit.Size = new System.Drawing.Size(394, 33);
            this.labelObjectToEdit.Text = "*Change text :";
            // 
            // clickableTextBoxEditor
            // 
            this.clickableTextBoxEditor.Font = new Font("Tahoma", 22F, FontStyle.Regular);
            this.clickableTextBoxEditor.Location = new System.Drawing.Point(3, 36);
            this.clickableTextBoxEditor.Name = "clickableTextBoxEditor";
            this.clickableTextBoxEditor.Size = new System.Drawing.Size(394, 20);
            this.clickableTextBoxEditor.TabIndex = 2;
            this.clickableTextBoxEditor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.labelWindowName_KeyPress_WithChar);
            this.clickableTextBoxEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox_KeyDown);
            // 
            // buttonDataGridBoxEditorCancel
            // 
            this.buttonDataGridBoxEditorCancel.Location = new System.Drawing.Point(239, 94);
            this.buttonDataGridBoxEditorCancel.Name = "buttonDataGridBoxEditorCancel";
            this.buttonDataGridBoxEditorCancel.Size = new System.Drawing.Size(158, 68);
            this.buttonDataGridBoxEditorCancel.TabIndex = 4;
            this.buttonDataGridBoxEditorCancel.Text = "*Cancel";
            this.buttonDataGridBoxEditorCancel.Click += new System.EventHandler(this.buttonDataGridBoxEditorCancel_Click);
            // 
            // buttonDataGridTextEditorOR
            // 
            this.buttonDataGridTextEditorOR.Location = new System.Drawing.Point(3, 94);
            this.buttonDataGridTextEditorOR.Name = "buttonDataGridTextEditorOR";
            this.buttonDataGridTextEditorOR.Size = new System.Drawing.Size(158, 68);
            this.buttonDataGridTextEditorOR.TabIndex = 3;
            this.buttonDataGridTextEditorOR.Text = "*OK";
            this.buttonDataGridTextEditorOR.Click += new System.EventHandler(this.buttonDataGridTextEditorOR_Click);
            // 
            // MyDataGridBoxEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Navy;
            this.ClientSize = new System.Drawing.Size(400, 166);
            this.ControlBox = false;
            this.Controls.Add(this.buttonDataGridBoxEditorCancel);
            this.Controls.Add(this.buttonDataGridTextEditorOR);
            this.Controls.Add(this.clickableTextBoxEditor);
            this.Controls.Add(this.labelObjectToEdit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(200, 120);
            this.Name = "MyDataGridBoxEditor";
            this.Text = "MyDataGridBoxEditor";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(MyDataGridBoxEditor_KeyDown);			
            this.ResumeLayout(false);

		}

		#endregion

        private System.Windows.Forms.Label labelObjectToEdit;
        private System.Windows.Forms.Button buttonDataGridBoxEditorCancel;
        private System.Windows.Forms.Button buttonDataGridTextEditorOR;
        public ClickableTextBox.ClickableTextBox clickableTextBoxEditor; //sel-text textbox
        private Renvaren.Controls.KeyboardPro.KeyboardPro keyboardPro1; //keyboard
        private FormMain frmParent;
	}
}
