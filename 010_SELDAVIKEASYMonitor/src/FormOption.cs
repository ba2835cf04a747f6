/*
 * The program's options (help topic Options), opened from the setup menu; FormAddressIP takes it
 * as a parent. Its job is finished by issue 17 (FormConnection, FormOption and FormAddressIP).
 */
using System;
using System.Windows.Forms;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormOption : Form
    {
        public FormOption()
        {
            throw new NotImplementedException("issue 17: FormOption");
        }
    }
}
