/*
 * Editor of the PLC's special functions Origin (POM.xml) and Reset (Reset.xml): one action and
 * its OK and NOK follow-ups, read back by FormMainPLC from the three boxes. Its job is finished by
 * issue 21 (the press station).
 */
using System;
using System.Windows.Forms;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormMainPLCSpeFunction : Form
    {
        public ClickableTextBox.ClickableTextBox clickableTextBoxAction;
        public ClickableTextBox.ClickableTextBox clickableTextBoxActionOK;
        public ClickableTextBox.ClickableTextBox clickableTextBoxActionNOK;

        public FormMainPLCSpeFunction(string Action, string ActionOK, string ActionNOK, string Title)
        {
            throw new NotImplementedException("issue 21: FormMainPLCSpeFunction");
        }
    }
}
