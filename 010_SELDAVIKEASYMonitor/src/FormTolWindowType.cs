/*
 * Sub-dialogs of the tolerance window editor: the window's type, and its options (relative X
 * offset and Y trigger level). Their job is finished by issue 19 (tolerance windows).
 */
using System;
using System.Windows.Forms;
using SELDAVIK.MP85AToolkit;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormTolWindowType : Form
    {
        public FormTolWindowType(ref MP85 Device, int WindowIndex, FormMain frm, FormTolWindow frm2)
        {
            throw new NotImplementedException("issue 19: FormTolWindowType");
        }
    }

    public partial class FormTolWindowOption : Form
    {
        public FormTolWindowOption(ref MP85 Device, int WindowIndex, FormMain frm, FormTolWindow frm2, float XRelativeOffset, float YTriggerLevel)
        {
            throw new NotImplementedException("issue 19: FormTolWindowOption");
        }
    }
}
