/*
 * The program's modal message box. ShowBox(text, title) asks a question with Yes and No and
 * returns "1" for Yes and "2" for No; the overloads with a flag and a colour show a message in
 * that colour, with Yes and No when the flag is set, else with OK alone, which answers "1".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyMessageBox
{
    public class MyMessageBox : Form
    {
        private string mAnswer = "2";

        private MyMessageBox(string text, string title, bool question, Color color)
        {
            this.Text = title;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ControlBox = false;
            this.ClientSize = new Size(420, 170);
            this.TopMost = true;

            Label label = new Label();
            label.Text = text;
            label.ForeColor = color;
            label.Font = new Font("Tahoma", 11F, FontStyle.Bold);
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Bounds = new Rectangle(10, 10, 400, 100);
            this.Controls.Add(label);

            AddButton(question ? "Yes" : "OK", question ? 100 : 160, "1");
            if (question)
                AddButton("No", 220, "2");
        }

        private void AddButton(string text, int left, string answer)
        {
            Button button = new Button();
            button.Text = text;
            button.Bounds = new Rectangle(left, 120, 100, 40);
            button.Click += delegate { mAnswer = answer; Close(); };
            this.Controls.Add(button);
        }

        private static string Show(string text, string title, bool question, Color color)
        {
            using (MyMessageBox box = new MyMessageBox(text, title, question, color))
            {
                box.ShowDialog();
                return box.mAnswer;
            }
        }

        /// <summary>
        /// Yes/No question; "1" is Yes.
        /// </summary>
        public static string ShowBox(string text, string title)
        {
            return Show(text, title, true, Color.Black);
        }

        public static string ShowBox(string text, bool question, Color color)
        {
            return Show(text, "", question, color);
        }

        public static string ShowBox(string text, string title, bool question, Color color)
        {
            return Show(text, title, question, color);
        }
    }
}
