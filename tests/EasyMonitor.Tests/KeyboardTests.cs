/* Tests of the touch keyboard (005) as the keyboard program (001) joins it: Form1 with the shared
   InputPanel docked under its text box; a tap is a left button down and up at a key's rectangle. */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ckCF20;
using Renvaren.Controls.Keyboard;
using Xunit;

namespace EasyMonitor.Tests
{
    public class KeyboardTests : IDisposable
    {
        readonly Form1 mForm = new Form1();
        readonly TextBox mBox;
        readonly InputPanel mPanel = InputPanel.InputPanelInstance;

        public KeyboardTests()
        {
            InputPanel.InputMode = InputPanel.InputModeType.Alpha;
            mForm.Show();
            mPanel.Refresh();
            Application.DoEvents();
            mBox = mForm.Controls.OfType<TextBox>().Single();
        }

        public void Dispose()
        {
            mForm.Controls.Remove(mPanel); // the shared keyboard outlives the form
            mForm.Dispose();
        }

        // WM_LBUTTONDOWN, then WM_LBUTTONUP, to the keyboard's window procedure.
        void Tap(int x, int y)
        {
            MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (int msg in new[] { 0x201, 0x202 })
                wndProc.Invoke(mPanel, new object[] { Message.Create(mPanel.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), (IntPtr)(y << 16 | x)) });
            Application.DoEvents();
        }

        // Key centres: Q / 1 (12,23), W (36,23), Shift / Alt in Numeric (16,104), Back (224,104),
        // NumLock, in Symbols Alt (30,144), Alt in Alpha (120,144), Numeric "$" (30,63) and "." (59,104).
        [Fact]
        public void TapsTypeIntoTheFocusedBoxAndModeKeysSwitchTheLayout()
        {
            Assert.Equal(new System.Drawing.Rectangle(0, 132, 240, 162), mPanel.Bounds);
            Tap(12, 23);
            Tap(16, 104);
            Assert.Equal(InputPanel.InputModeType.AlphaShift, InputPanel.InputMode);
            Tap(36, 23);
            Tap(30, 144);
            Assert.Equal(InputPanel.InputModeType.Numeric, InputPanel.InputMode);
            Tap(12, 23);
            Assert.Equal("qW1", mBox.Text);
            Assert.True(mBox.Focused);
            Tap(16, 104);
            Assert.Equal(InputPanel.InputModeType.Symbols, InputPanel.InputMode);
            Tap(30, 144);
            Assert.Equal(InputPanel.InputModeType.Alpha, InputPanel.InputMode);
            Tap(120, 144);
            Assert.Equal(InputPanel.InputModeType.Symbols, InputPanel.InputMode);
        }

        [Fact]
        public void BackDeletesOneCharacterAndTextKeysOnlyType()
        {
            mBox.Text = "abc";
            mBox.SelectionStart = 3;
            Tap(224, 104);
            Assert.Equal("ab", mBox.Text);
            InputPanel.InputMode = InputPanel.InputModeType.Numeric;
            mBox.SelectionStart = 1;
            Tap(30, 63);
            Tap(59, 104);
            Assert.Equal("a$.b", mBox.Text);
        }

        [Fact]
        public void KeyboardShowsOnANewFormAfterItsFormWasClosed()
        {
            mForm.Close();
            using (Form1 next = new Form1())
            {
                next.Show();
                Assert.True(InputPanel.InputPanelInstance.Visible);
                next.Controls.Remove(InputPanel.InputPanelInstance);
            }
        }

        [Fact]
        public void AKeyboardDefinitionGivenToTheControlSizesIt()
        {
            using (CustomKeyboard control = new CustomKeyboard())
            {
                Keyboard keyboard = new Keyboard();
                Layout layout = new Layout();
                keyboard.Add(layout);
                control.KeyboardLayouts = keyboard;
                layout.Width = 120;
                Assert.Equal(layout.Width, control.Width);
            }
        }

        [Fact]
        public void AKeyUpHandlerThatFailsLeavesNoKeyPressed()
        {
            KeyPressedEventHandler fail = (s, e) => { throw new InvalidOperationException(); };
            mPanel.KeyboardKeyUp += fail;
            Assert.ThrowsAny<Exception>(() => Tap(12, 23));
            mPanel.KeyboardKeyUp -= fail;
            Tap(36, 23);
            Assert.Equal("w", mBox.Text);
        }
    }
}
