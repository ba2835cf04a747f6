/* Tests of 003_ClickableTextBox: a tap on the box focuses it and raises Clicked; keys still type. */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EasyMonitor.Tests
{
    public class ClickableTextBoxTests
    {
        // Mono's window-system driver delivers a message to a window the way a real event does.
        internal static void Send(Control c, int msg, int wParam)
        {
            Assembly swf = typeof(Control).Assembly;
            Type msgType = swf.GetType("System.Windows.Forms.Msg");
            MethodInfo send = swf.GetType("System.Windows.Forms.XplatUI").GetMethod("SendMessage",
                BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
                new Type[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
            send.Invoke(null, new object[] { c.Handle, Enum.ToObject(msgType, msg), (IntPtr)wParam, (IntPtr)0x00050005 });
            Application.DoEvents();
        }

        static Form FormWith(ClickableTextBox.ClickableTextBox box, out TextBox other)
        {
            Form form = new Form();
            other = new TextBox();
            box.Location = new Point(0, 40);
            form.Controls.Add(other);
            form.Controls.Add(box);
            form.Show();
            other.Focus();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void TapFocusesTheBoxAndRaisesClickedOnce()
        {
            ClickableTextBox.ClickableTextBox box = new ClickableTextBox.ClickableTextBox();
            int clicks = 0;
            box.Clicked += delegate { clicks++; };
            TextBox other;
            using (Form form = FormWith(box, out other))
            {
                Assert.False(box.Focused);
                Send(box, 0x201, 1);
                Assert.Equal(0, clicks);
                Send(box, 0x202, 0);
                Assert.Equal(1, clicks);
                Assert.True(box.Focused);
                Assert.False(box.Capture);
            }
        }

        [Fact]
        public void TypingReachesKeyPressAndText()
        {
            ClickableTextBox.ClickableTextBox box = new ClickableTextBox.ClickableTextBox();
            string pressed = "";
            box.KeyPress += (s, e) => pressed += e.KeyChar;
            TextBox other;
            using (Form form = FormWith(box, out other))
            {
                box.Focus();
                Send(box, 0x102, '4');
                Send(box, 0x102, '2');
                Assert.Equal("42", pressed);
                Assert.Equal("42", box.Text);
            }
        }
    }
}
