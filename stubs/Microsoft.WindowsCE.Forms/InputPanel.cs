/*
 * Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the Windows CE soft input panel (SIP). On
 * the device, Enabled shows (true) or hides (false) the soft keyboard. There is no SIP here: the
 * panel only keeps the state it was given.
 */
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public bool Enabled { get; set; }
    }
}
