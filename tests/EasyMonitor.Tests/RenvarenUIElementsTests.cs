/* Tests of 013_RenvarenUIElements and 007_RenvarenUIElementsControls, as the first-start wizard
   uses them: a roller panel with string data (selection by index and by a drag), an animated
   label, and a templated list view whose labels are bound to the data; also a group of radio
   buttons and an editable combo box. */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Renvaren.UIElements;
using Renvaren.UIElements.Controls;
using Xunit;

namespace EasyMonitor.Tests
{
    public class RenvarenUIElementsTests
    {
        static void Pump(int times)
        {
            for (int i = 0; i < times; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // The screen pixels of a row of a control (what the user sees).
        static Bitmap Shot(Control c)
        {
            Pump(5);
            Rectangle r = c.RectangleToScreen(c.ClientRectangle);
            Bitmap b = new Bitmap(r.Width, r.Height);
            using (Graphics g = Graphics.FromImage(b))
                g.CopyFromScreen(r.Location, Point.Empty, r.Size);
            return b;
        }

        static int DarkPixels(Bitmap b, Rectangle area)
        {
            int n = 0;
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (b.GetPixel(x, y).GetBrightness() < 0.3f)
                        n++;
            return n;
        }

        // A mouse message as Mono's window-system driver delivers it (button down, move, up).
        static void Mouse(Control c, int msg, int x, int y)
        {
            Assembly swf = typeof(Control).Assembly;
            Type msgType = swf.GetType("System.Windows.Forms.Msg");
            MethodInfo send = swf.GetType("System.Windows.Forms.XplatUI").GetMethod("SendMessage",
                BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
                new Type[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
            send.Invoke(null, new object[] { c.Handle, Enum.ToObject(msgType, msg), (IntPtr)(msg == 0x202 ? 0 : 1), (IntPtr)((y << 16) | x) });
            Pump(2);
        }

        [Fact]
        public void RollerPanelShowsItsItemsAndSelectsByIndexAndByDrag()
        {
            using (Form form = new Form())
            {
                form.Size = new Size(500, 300);
                UIRollerPanelControl panel = new UIRollerPanelControl();
                UIRoller roller = new UIRoller();
                panel.SuspendElementLayout();
                panel.CellMinimumSize = new Size(350, 1);
                panel.Font = new Font("Tahoma", 28F);
                panel.ForeColor = Color.Black;
                panel.Rollers.Add(roller);
                panel.Size = new Size(358, 133);
                roller.CellMinimumSize = new Size(350, 1);
                roller.StringData = new string[] { "One", "Two", "Three", "Four", "Five", "Six" };
                form.Controls.Add(panel);
                panel.ResumeElementLayout(false);
                int changes = 0;
                panel.SelectionChanged += delegate { changes++; };
                form.Show();
                Pump(10);

                roller.SelectedIndex = 1;
                Pump(20);
                Assert.Equal(1, roller.SelectedIndex);
                Assert.True(changes > 0);
                Assert.Equal("Two", roller.SelectedItem);
                using (Bitmap shot = Shot(panel))
                    Assert.True(DarkPixels(shot, new Rectangle(0, 50, 200, 33)) > 50);   // the selected row's text

                // drag the roller up by two rows: the selection follows
                changes = 0;
                int row = roller.CellSize.Height;
                Mouse(panel, 0x201, 100, 110);
                for (int i = 1; i <= 10; i++)
                    Mouse(panel, 0x200, 100, 110 - i * row * 2 / 10);
                Pump(10);   // held still: no flick
                Mouse(panel, 0x202, 100, 110 - 2 * row);
                Pump(60);
                Assert.InRange(roller.SelectedIndex, 3, 4);   // two rows on, and at most one more by the fling
                Assert.True(changes > 0);
            }
        }

        [Fact]
        public void AnimatedLabelRunsAndShowsANewText()
        {
            using (Form form = new Form())
            {
                form.Size = new Size(500, 200);
                UIAnimatedLabelControl label = new UIAnimatedLabelControl();
                label.SuspendElementLayout();
                label.AnimationType = (AnimationType)8;
                label.BackColor = Color.Navy;
                label.Font = new Font("Tahoma", 18F, FontStyle.Bold);
                label.ForeColor = Color.White;
                label.RoundedCornerRadius = 15;
                label.Size = new Size(402, 33);
                label.Text = "First step";
                form.Controls.Add(label);
                label.ResumeElementLayout(false);
                form.Show();
                Pump(10);

                label.Text = "A much longer text for the second step of the wizard";
                label.StartAnimation();
                using (Bitmap a = Shot(label))
                {
                    Pump(40);
                    using (Bitmap b = Shot(label))
                    {
                        Assert.NotEqual(Color.Navy.ToArgb(), b.GetPixel(0, 0).ToArgb());   // a rounded corner
                        Assert.Equal(Color.Navy.ToArgb(), b.GetPixel(200, 1).ToArgb());
                        int light = 0, moved = 0;
                        for (int x = 0; x < b.Width; x++)
                            for (int y = 5; y < b.Height - 5; y++)
                            {
                                if (b.GetPixel(x, y).GetBrightness() > 0.8f)
                                    light++;
                                if (a.GetPixel(x, y) != b.GetPixel(x, y))
                                    moved++;
                            }
                        Assert.True(light > 200, "text drawn: " + light);
                        Assert.True(moved > 200, "text moved: " + moved);
                    }
                }
                label.StopAnimation();
            }
        }

        class Item
        {
            public string Name { get; set; }
        }

        [Fact]
        public void ListViewShowsTheBoundTextOfItsTemplate()
        {
            using (Form form = new Form())
            {
                form.Size = new Size(400, 300);
                UIListView list = new UIListView();
                UILabel template = new UILabel();
                template.ForeColor = Color.Black;
                template.Font = new Font("Tahoma", 20F);
                template.DataBindings.Add("Text", "Name");
                list.DataTemplate = template;
                list.CellSize = new Size(300, 40);
                list.DataSource = new Item[] { new Item { Name = "Alpha" }, new Item { Name = "Beta" } };
                UIElementControl host = new UIElementControl(list);
                host.Size = new Size(300, 200);
                form.Controls.Add(host);
                form.Show();
                Pump(10);
                using (Bitmap shot = Shot(host))
                {
                    Assert.True(DarkPixels(shot, new Rectangle(5, 5, 145, 35)) > 30);
                    Assert.True(DarkPixels(shot, new Rectangle(5, 40, 145, 40)) > 30);
                    Assert.Equal(0, DarkPixels(shot, new Rectangle(5, 90, 145, 40)));
                }
            }
        }

        [Fact]
        public void RollerScrolledToAnItemCanBeEmptied()
        {
            using (Form form = new Form())
            {
                form.Size = new Size(500, 300);
                UIRollerPanelControl panel = new UIRollerPanelControl();
                UIRoller roller = new UIRoller();
                panel.Rollers.Add(roller);
                panel.Size = new Size(358, 133);
                roller.StringData = new string[] { "One", "Two", "Three", "Four" };
                form.Controls.Add(panel);
                form.Show();
                Pump(10);
                roller.SelectedIndex = 3;
                Pump(20);
                roller.StringData = new string[0];
                Pump(10);
                roller.StringData = new string[] { "A", "B" };
                roller.SelectedIndex = 1;
                Pump(20);
                Assert.Equal("B", roller.SelectedItem);
            }
        }

        [Fact]
        public void UniformGridTakesANewColumnCountAfterOneColumn()
        {
            using (Form form = new Form())
            {
                form.Size = new Size(400, 300);
                UIUniformGrid grid = new UIUniformGrid();
                grid.Columns = 1;
                grid.Columns = 3;
                for (int i = 0; i < 4; i++)
                    grid.Children.Add(new UILabel());
                UIElementControl host = new UIElementControl(grid);
                host.Size = new Size(300, 200);
                form.Controls.Add(host);
                form.Show();
                Pump(10);
                Assert.Equal(3, grid.Columns);
                Assert.Equal(grid.Children[0].Bounds.X, grid.Children[3].Bounds.X);
                Assert.True(grid.Children[3].Bounds.Y > grid.Children[2].Bounds.Y);
            }
        }

        [Fact]
        public void RadioButtonsOfAGroupKeepTheTappedOneCheckedAndTellIt()
        {
            using (Form form = new Form())
            {
                form.Size = new Size(400, 200);
                UIStackPanel panel = new UIStackPanel();
                UIRadioButton a = new UIRadioButton(), b = new UIRadioButton();
                panel.Children.Add(a);
                panel.Children.Add(b);
                UIElementControl host = new UIElementControl(panel);
                host.Size = new Size(300, 150);
                form.Controls.Add(host);
                form.Show();
                Pump(10);
                int changes = 0;
                b.CheckedChanged += delegate { changes++; };
                a.Checked = true;
                Mouse(host, 0x201, b.Bounds.X + 5, b.Bounds.Y + 5);
                Mouse(host, 0x202, b.Bounds.X + 5, b.Bounds.Y + 5);
                Assert.True(b.Checked);
                Assert.False(a.Checked);
                Assert.Equal(1, changes);
                b.CheckAlign = Renvaren.Drawing.Alignment.MiddleRight;
                Assert.True(System.ComponentModel.TypeDescriptor.GetProperties(b)["CheckAlign"].ShouldSerializeValue(b));
            }
        }

        [Fact]
        public void ComboBoxPassesTheReleaseToItsTextAndDropsDownAtTheScreenEdge()
        {
            using (Form form = new Form())
            {
                form.Size = new Size(400, 200);
                UIComboBox combo = new UIComboBox();
                combo.DropDownStyle = UIComboBoxStyle.DropDown;
                UIElementControl host = new UIElementControl(combo);
                host.Size = new Size(150, 30);
                form.Controls.Add(host);
                form.Show();
                Pump(10);
                int ups = 0;
                combo.ContentElement.MouseUp += delegate { ups++; };
                Mouse(host, 0x201, 10, 15);
                Mouse(host, 0x202, 10, 15);
                Assert.Equal(1, ups);

                // partly left of the screen, with a drop-down (as wide as the combo) past its right edge
                host.Left -= host.PointToScreen(Point.Empty).X + 20;
                host.Width = Screen.PrimaryScreen.WorkingArea.Width + 40;
                combo.DroppedDown = true;
                Assert.True(combo.DroppedDown);
                combo.DroppedDown = false;
            }
        }
    }
}
