/* Tests of 008_RenvarenControlsRichTextBox on the stand-in of the RichEdit window. */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using RichBox = Renvaren.Controls.RichTextBox.RichTextBox;

namespace EasyMonitor.Tests
{
    public class RichTextBoxTests
    {
        static void OnForm(Action<RichBox> job)
        {
            using (Form form = new Form())
            {
                RichBox box = new RichBox();
                form.Controls.Add(box);
                form.Show();
                job(box);
            }
        }

        [Fact]
        public void LoadFileSaveFileAndTextRoundTrip()
        {
            string rtf = Path.GetTempFileName(), saved = Path.GetTempFileName();
            File.WriteAllText(rtf, @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Caf\'e9 {\b 1\{2\}}\par\u8364? 3}");
            try
            {
                OnForm(box =>
                {
                    box.LoadFile(rtf);
                    Assert.Equal("Caf\u00e9 1{2}\n\u20ac 3", box.Text);
                    box.SaveFile(saved);
                });
                OnForm(box =>
                {
                    box.LoadFile(saved);
                    Assert.Equal("Caf\u00e9 1{2}\n\u20ac 3", box.Text);
                    box.SaveFile(saved, RichTextBoxStreamType.PlainText);
                    box.Text = null;
                    Assert.Equal("", box.Text);
                });
                Assert.Equal("Caf\u00e9 1{2}\r\n\u20ac 3", File.ReadAllText(saved));
            }
            finally
            {
                File.Delete(rtf);
                File.Delete(saved);
            }
        }

        [Fact]
        public void TheReadmeExampleSavesBoldAndASecondBoxLoadsItBold()
        {
            string rtf = Path.GetTempFileName(), saved = Path.GetTempFileName();
            File.WriteAllText(rtf, @"{\rtf1\ansi{\fonttbl{\f0 Tahoma;}}\f0\fs20 Dear Sir}");
            try
            {
                OnForm(box =>
                {
                    box.LoadFile(rtf);
                    box.Select(0, 5);
                    box.SelectionFont = new Font("Arial", 12, FontStyle.Bold);
                    box.SaveFile(saved);
                });
                Assert.Matches(@"\\b[\\ ]", File.ReadAllText(saved));
                OnForm(box =>
                {
                    box.LoadFile(saved);
                    Assert.Equal("Dear Sir", box.Text);
                    Assert.True(box.SelectionFont.Bold);
                    Assert.Equal(12, box.SelectionFont.Size);
                });
            }
            finally
            {
                File.Delete(rtf);
                File.Delete(saved);
            }
        }

        [Fact]
        public void SelectGivesSelectedTextAndSelectionChanged()
        {
            OnForm(box =>
            {
                box.Text = "Hello world";
                int changes = 0;
                box.SelectionChanged += delegate { changes++; };
                box.Select(6, 5);
                Assert.Equal("world", box.SelectedText);
                Assert.Equal(6, box.SelectionStart);
                Assert.Equal(5, box.SelectionLength);
                Assert.Equal(1, changes);
                box.Select(6, 5);
                Assert.Equal(1, changes);
            });
        }

        [Fact]
        public void AClickAndADoubleClickInTheChildWindowRaiseClickAndDoubleClickAtTheirPoint()
        {
            OnForm(box =>
            {
                // as Win32 sends a double-click: down, up, double-click, up; lParam packs y:x
                box.Size = new Size(200, 100);
                MethodInfo proc = box.GetType().GetMethod("NativeWndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                int clicks = 0, doubleClicks = 0;
                Point down = Point.Empty;
                box.Click += delegate { clicks++; };
                box.DoubleClick += delegate { doubleClicks++; };
                box.MouseDown += (s, e) => down = e.Location;
                foreach (int msg in new[] { 0x201, 0x202, 0x203, 0x202 })
                    proc.Invoke(box, new object[] { IntPtr.Zero, Enum.ToObject(proc.GetParameters()[1].ParameterType, msg), msg == 0x202 ? 0 : 1, 20 << 16 | 30 });
                Assert.Equal(new Point(30, 20), down);
                Assert.Equal(1, clicks);
                Assert.Equal(1, doubleClicks);
            });
        }

        [Fact]
        public void SelectionBackColorResetsToAutomatic()
        {
            OnForm(box =>
            {
                box.Text = "Hello world";
                box.Select(0, 5);
                box.SelectionBackColor = Color.Red;
                Assert.Equal(Color.Red.ToArgb(), box.SelectionBackColor.ToArgb());
                box.SelectionBackColor = Color.Empty;
                Assert.Equal(box.BackColor, box.SelectionBackColor);
            });
        }
    }
}
