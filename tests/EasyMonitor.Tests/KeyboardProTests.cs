/* Tests of 006_RenvarenControlsKeyboardPro on the stand-in of its native panel. */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.Controls.KeyboardPro;
using Xunit;

namespace EasyMonitor.Tests
{
    public class KeyboardProTests
    {
        // A form as 010's designers build one: the keyboard in the form's components.
        static void OnForm(Action<Form, KeyboardPro> job)
        {
            using (Container components = new Container())
            using (Form form = new Form())
            {
                form.ClientSize = new Size(800, 480);
                KeyboardPro keyboard = new KeyboardPro(form, components);
                form.Show();
                Application.DoEvents();
                job(form, keyboard);
            }
        }

        [Fact]
        public void ShowAndHideThePanel()
        {
            OnForm((form, keyboard) =>
            {
                keyboard.Show(true);
                Assert.True(keyboard.Visible);
                keyboard.Show(false);
                Assert.False(keyboard.Visible);
            });
        }

        [Fact]
        public void NumAndTextLayouts()
        {
            OnForm((form, keyboard) =>
            {
                keyboard.Show(true);
                keyboard.SetNumLayout();
                Assert.Equal("Layout_Num", keyboard.Layout);
                keyboard.SetTextLayout();
                Assert.Equal("Layout_Text", keyboard.Layout);
            });
        }

        [Fact]
        public void PlacementsPutThePanelWhereTheirNamesSay()
        {
            OnForm((form, keyboard) =>
            {
                TextBox box = new TextBox();
                box.Location = new Point(10, 30);
                form.Controls.Add(box);
                box.Focus();
                Rectangle client = form.RectangleToScreen(form.ClientRectangle);
                keyboard.Show(true);
                keyboard.PanelPlacement = PanelPlacementType.Center;
                Rectangle b = keyboard.Bounds;
                Assert.Equal(new Point(client.X + (client.Width - b.Width) / 2, client.Y + (client.Height - b.Height) / 2), b.Location);
                keyboard.PanelPlacement = PanelPlacementType.Top | PanelPlacementType.Right;
                Assert.Equal(new Point(client.Right - b.Width, client.Top), keyboard.Bounds.Location);
                keyboard.PanelPlacement = PanelPlacementType.ActiveControlArea;
                Rectangle below = box.RectangleToScreen(box.ClientRectangle);
                Assert.Equal(new Point(below.Left, below.Bottom), keyboard.Bounds.Location);
                keyboard.PanelPlacement = PanelPlacementType.Dock;
                Assert.Equal(new Rectangle(client.X, client.Bottom - b.Height, client.Width, b.Height), keyboard.Bounds);
            });
        }

        [Fact]
        public void PanelHidesWhenItsFormDeactivates()
        {
            OnForm((form, keyboard) =>
            {
                ClickableTextBoxTests.Send(form, 0x0006, 1); // WM_ACTIVATE, WA_ACTIVE
                keyboard.Show(true);
                Assert.True(keyboard.Visible);
                ClickableTextBoxTests.Send(form, 0x0006, 0); // WA_INACTIVE
                Assert.False(keyboard.Visible);
            });
        }
    }
}
