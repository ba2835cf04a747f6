/*
 * Service screen of the IAI servo drive, opened by the press station after the service password.
 * Its job is finished by issue 21 (the press station).
 */
using System;
using System.Windows.Forms;
using SELDAVIK.MP85AToolkit;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormMainServo : Form
    {
        public FormMainServo(MP85 Device)
        {
            throw new NotImplementedException("issue 21: FormMainServo");
        }
    }
}
