/* Tests of the help (010): FormHelp and its pages, TopicsDlg, and the screenshot that Ctrl+E saves. */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using HtmlHelp;
using Renvaren.Controls.AdvancedTree;
using SELDAVIK.EASYMonitor;
using SELDAVIK.MP85AToolkit;
using Xunit;
using static EasyMonitor.Tests.Reflect;

namespace EasyMonitor.Tests
{
    [Collection("EasyMonitor settings")]
    public class HelpTests : IDisposable
    {
        public HelpTests()
        {
            ResourceManager.Instance.CallingAssembly = typeof(FormMain).Assembly;
            // the program's paths are Windows CE paths: it runs with MONO_IOMAP=all (README)
            Assert.True(Environment.GetEnvironmentVariable("MONO_IOMAP") == "all", "MONO_IOMAP=all is not set");
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
        }

        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        static FormHelp Help(string language, string form)
        {
            new clControlXML().SaveSetting("", new clControlFunction { Language = language });
            return new FormHelp(form, new Form(), null);
        }

        /// <summary>
        /// Runs act while one timer closes every message box that opens (their texts are returned)
        /// and another hands each open form to answer until it has answered one.
        /// </summary>
        static List<string> WithDialogs(Action act, Func<Form, bool> answer)
        {
            List<string> boxes = new List<string>();
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
            System.Windows.Forms.Timer answerer = new System.Windows.Forms.Timer { Interval = 300 };
            closer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.OfType<MyMessageBox.MyMessageBox>().ToArray())
                {
                    boxes.Add(string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)));
                    box.Close();
                }
            };
            answerer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (answer != null && f.Visible && answer(f))
                        answer = null;
            };
            closer.Start();
            answerer.Start();
            try
            {
                act();
            }
            finally
            {
                closer.Dispose();
                answerer.Dispose();
            }
            return boxes;
        }

        [Fact]
        public void HelpOfFormMainSelectsTheMainScreenTopicWhosePageIsBesideTheExeInEachLanguage()
        {
            new clControlXML().SaveSetting("", new clControlFunction { Language = "0" });
            FormMain main = new FormMain(new MP85(), null, null, false, true);
            main.Show();
            Call(main, "buttonHelp_Click", main, EventArgs.Empty);
            FormHelp help = (FormHelp)Field(main, "mDlgHelp");
            Assert.True(help.Visible);
            foreach (string language in new[] { "0", "1", "2" })
            {
                if (language != "0")
                    help = Help(language, "FormMain");
                AdvancedTree tree = (AdvancedTree)Field(help, "advancedTree1");
                Assert.Same(tree.Nodes[3], tree.SelectedNode);
                // the page that AfterNodeSelect finds and hands to the browser
                string page = (string)Field(help, "path") + tree.SelectedNode[1];
                Assert.Contains(language == "2" ? "WebHelp_DE" : language == "1" ? "WebHelp_FR" : "WebHelp_EN", page);
                // each language's page is titled with the topic's caption in the tree
                Assert.Contains("<h1>" + tree.SelectedNode[0] + "</h1>", File.ReadAllText(page));
            }
        }

        [Fact]
        public void HelpOfThePasscodeScreenOpensTheLogInTopic()
        {
            new clControlXML().SaveSetting("", new clControlFunction { Language = "0" });
            MP85 device = new MP85();
            FormPassword password = new FormPassword(ref device, null, null, null, null);
            password.Show();
            Call(Field(password, "buttonHelp"), "OnClick", EventArgs.Empty);
            FormHelp help = (FormHelp)Field(password, "mDlgHelp");
            Assert.True(help.Visible);
            AdvancedTree tree = (AdvancedTree)Field(help, "advancedTree1");
            Assert.Same(tree.Nodes[4], tree.SelectedNode);
        }

        [Fact]
        public void APageReachedByALinkSelectsItsTopicAndAPictureSelectsNone()
        {
            FormHelp help = Help("0", "FormZoom");
            AdvancedTree tree = (AdvancedTree)Field(help, "advancedTree1");
            Assert.Same(tree.Nodes[5].Nodes[12], tree.SelectedNode);
            List<string> boxes = WithDialogs(() =>
            {
                Call(help, "webBrowser1_Navigating", help, new WebBrowserNavigatingEventArgs(new Uri("file:///h/WebHelp_EN/Content/HelpTopics/Results.htm#top"), ""));
                Assert.Same(tree.Nodes[3].Nodes[0], tree.SelectedNode);
                Call(help, "webBrowser1_Navigating", help, new WebBrowserNavigatingEventArgs(new Uri("file:///h/WebHelp_EN/Content/Images/Curve.png"), ""));
            }, null);
            Assert.Same(tree.Nodes[3].Nodes[0], tree.SelectedNode);
            Assert.Empty(boxes);
        }

        [Fact]
        public void TopicsOkWithNothingSelectedKeepsTheDialogOpenAndATapPicksTheTopic()
        {
            IndexTopic[] topics = { new IndexTopic("Setup"), new IndexTopic("Zoom options") };
            TopicsDlg dlg = new TopicsDlg(new ArrayList(topics));
            Call(dlg, "btnOK_Click", dlg, EventArgs.Empty);
            Assert.Equal(DialogResult.None, dlg.DialogResult);
            Assert.Null(dlg.SelectedTopic);
            ((ListBox)Field(dlg, "lbTopics")).SelectedIndex = 1;
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            Assert.Same(topics[1], dlg.SelectedTopic);
        }

        [Fact]
        public void CtrlESavesABmpOfTheWholeScreenWhosePixelsAreThoseOfTheShownForm()
        {
            FormHelp help = Help("0", "FormMain");
            help.Show();
            for (int i = 0; i < 25; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Rectangle area = Rectangle.Intersect(help.Bounds, Screen.PrimaryScreen.Bounds);
            Bitmap shown = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(shown))
                g.CopyFromScreen(area.Location, Point.Empty, area.Size);

            // the operator picks the folder \tmp and a name in the file dialog
            string name = "HelpTests-" + Guid.NewGuid().ToString("N") + ".bmp";
            List<string> boxes = WithDialogs(() => Call(help, "FormCurveHistory_KeyDown", help, new KeyEventArgs(Keys.Control | Keys.E)), f =>
            {
                if (!(f is MyLoadSaveExplorer.MyLoadSaveExplorer))
                    return false;
                AdvancedTree folders = (AdvancedTree)Field(f, "advancedTree1");
                folders.SelectedNode = folders.Nodes.Cast<Node>().First(n => (string)n[0] == "tmp");
                ((Control)Field(f, "touchTextBoxFileName")).Text = name;
                Call(Field(f, "buttonOK"), "OnClick", EventArgs.Empty);
                return true;
            });
            Assert.Empty(boxes);
            string file = Path.Combine("/tmp", name);
            Bitmap saved;
            using (Bitmap b = new Bitmap(file))
                saved = new Bitmap(b);
            File.Delete(file);
            Assert.Equal(Screen.PrimaryScreen.Bounds.Size, saved.Size);
            int differ = 0;
            for (int y = 0; y < area.Height; y += 3)
                for (int x = 0; x < area.Width; x += 3)
                    if (saved.GetPixel(area.X + x, area.Y + y).ToArgb() != shown.GetPixel(x, y).ToArgb())
                        differ++;
            Assert.Equal(0, differ);
        }
    }
}
