/*
 * The program's main form: a 240-pixel-wide screen with one text box that has the focus and the
 * shared touch keyboard docked at the bottom, so taps on the keyboard type into the box.
 */
using System;
using System.Windows.Forms;

namespace ckCF20
{
    public class Form1 : Form
    {
        private TextBox textBox1;

        public Form1()
        {
            InitializeComponent();
            InputPanel.ShowKeyboard(this);
            this.ActiveControl = textBox1;
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(8, 8);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(224, 21);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.textBox1);
            this.Name = "Form1";
            this.Text = "ckCF20";
            this.ResumeLayout(false);
        }
    }
}
