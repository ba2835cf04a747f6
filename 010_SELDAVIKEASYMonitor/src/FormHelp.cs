/*
 * Builds a help window with a topic tree on the left and a web browser on the right that shows
 * local HTML pages. The constructor reads the device language setting and fills the tree with one
 * of three captioned copies of the same topic layout. Each node carries a caption and a page path
 * under that language's content folder, and the constructor then selects the topic for the calling
 * screen. Selecting a node opens its page in the browser if the file exists, and a page about to
 * load in the browser is mapped back to its tree position by file name. Both lookups use
 * hard-coded child indices, so all three trees must keep the same order. Two buttons switch
 * between the split view and a full-width browser, saving and restoring the browser bounds.
 */
using Renvaren;
using Renvaren.Controls.AdvancedTree;
using Renvaren.Controls.OutlookControls;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Utility;
using Utility.ScreenShot;

namespace SELDAVIK.EASYMonitor
{
    /// <summary>
    /// Shown on top of a calling screen; it owns the tree and browser and hands focus back to
    /// frmParent when closed.
    /// </summary>
    public class FormHelp : System.Windows.Forms.Form
    {
        private bool m_bContentsInit;
        private bool m_bMovingSelection;
        private bool m_bInLoop;
        public ArrayList _arrIndex;
        /// <summary>
        /// Busy indicator shown while the constructor builds the tree; the constructor's finally
        /// block hides it, so it is hidden even when building fails.
        /// </summary>
        private MyWaitCursor mWaitCursor = null;
        private string LocalToFind;
        /// <summary>
        /// Screen that opened the help; it is brought to the front and activated after this form
        /// closes.
        /// </summary>
        private Form frmParent;
        private FormMain frmParent2;
        public HtmlHelp.HtmlHelpSystem chm;
        /// <summary>
        /// Folder of the executing assembly, set once in the constructor; AfterNodeSelect puts it
        /// in front of each node's relative page path. It stays null if the constructor fails
        /// before a language branch runs.
        /// </summary>
        string path;
        /// <summary>
        /// Browser bounds saved by buttonSize_Click before widening and put back by
        /// buttonSize2_Click; they only hold real values after the first widen, and the button
        /// visibility makes sure that widen comes first.
        /// </summary>
        private System.Drawing.Point ActualPos;
        private System.Drawing.Size ActualSize;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Right pane, placed at x 337 with size 460 by 418 in InitializeComponent; its Navigating
        /// event keeps the tree selection in step with the page being loaded.
        /// </summary>
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// Left pane; InitializeComponent adds its four templates in the order nodeTemplate6, 7, 9,
        /// 10, which fixes the TemplateIndex values 0 to 3 that the constructor assigns.
        /// </summary>
        private Renvaren.Controls.AdvancedTree.AdvancedTree advancedTree1;
        /// <summary>
        /// Templates 6 and 7 (indices 0 and 1) draw image 6 and then the caption, for leaf topics;
        /// template 7 draws the caption white on navy for the selected state. Templates 9 and 10
        /// (indices 2 and 3) do the same with image 7, for branch topics.
        /// </summary>
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate6;
        private Renvaren.Controls.AdvancedTree.ImageCell imageCell5;
        private Renvaren.Controls.AdvancedTree.TextCell textCell15;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate7;
        private Renvaren.Controls.AdvancedTree.ImageCell imageCell6;
        private Renvaren.Controls.AdvancedTree.TextCell textCell16;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate9;
        private Renvaren.Controls.AdvancedTree.TextCell textCell18;
        private Renvaren.Controls.AdvancedTree.ImageCell ImageCell1;
        private Renvaren.Controls.AdvancedTree.NodeTemplate nodeTemplate10;
        private Renvaren.Controls.AdvancedTree.TextCell textCell19;
        private Renvaren.Controls.AdvancedTree.ImageCell ImageCell2;
        private Renvaren.Controls.OutlookControls.ImageButton buttonCloseO;
        /// <summary>
        /// buttonSize widens the browser and buttonSize2 restores it; only one of them is visible
        /// at a time, and buttonSize2 starts hidden at the left edge where the tree normally sits.
        /// </summary>
        private Renvaren.Controls.OutlookControls.ImageButton buttonSize;
        private Renvaren.Controls.OutlookControls.ImageButton buttonSize2;

        /// <summary>
        /// Language content roots that start and end with a backslash, so path + root +
        /// "HelpTopics/X.htm" forms one path; the topic part itself uses a forward slash.
        /// </summary>
        private string pathDE = "\\WebHelp_DE\\Content\\";
        private string pathEN = "\\WebHelp_EN\\Content\\";
        private string pathFR = "\\WebHelp_FR\\Content\\";

        /// <summary>
        /// myForm is the name of the calling screen and picks the first selected topic through
        /// UpdateTree; parent is reactivated on close. Any exception while loading settings or
        /// building the tree is logged and shown in a message box instead of being thrown, so the
        /// form is still created, possibly with an empty or partial tree.
        /// </summary>
        public FormHelp(string myForm, System.Windows.Forms.Form parent, FormMain parent2)
        {
            try
            {
                frmParent = parent;
                frmParent2 = parent2;

                // mWaitCursor is set to null in its declaration, so each help form creates its own
                // indicator here.
                if (mWaitCursor is null)
                {
                    mWaitCursor = new MyWaitCursor();
                }

                // Shown and refreshed before InitializeComponent, so the indicator is visible
                // while the controls and the tree are created.
                mWaitCursor.Show();
                mWaitCursor.Refresh();

                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                // Raised right after the controls exist, so the help form sits above the calling
                // screen while the tree is filled.
                this.BringToFront();
                this.Activate();

                //Get device settings
                clControlXML xmlSettings = new clControlXML();
                clControlFunction pControlFunction = new clControlFunction();
                // LoadSetting fills pControlFunction by reference, and only its Language value is
                // used here. "2" selects German pages, "1" French, and any other value, including
                // an empty one, falls through to English.
                xmlSettings.LoadSetting("", ref pControlFunction);

                if (pControlFunction.Language == "2")
                {
                    // Update repaints any area already invalidated before the slow node creation
                    // starts.
                    this.Update();

                    // Location gives the assembly location and GetDirectoryName drops the file
                    // name, leaving the folder that is expected to hold the WebHelp_DE, WebHelp_EN
                    // and WebHelp_FR folders.
                    path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    // Clear removes the single "Folder" node that InitializeComponent adds.
                    // Without it, that node would be root 0 and would shift every index that
                    // UpdateTree and webBrowser1_Navigating rely on.
                    advancedTree1.Nodes.Clear();

                    Node myNode;
                    Node myNode2;
                    Node myNode3;

                    // Each node's StringData holds the caption as column 0, which the text cells
                    // of all four templates show, and the page path relative to path as column 1,
                    // which AfterNodeSelect reads. Root order from here: 0 support, 1 quick start,
                    // 2 device connection, 3 main screen, 4 log-in, 5 setup.
                    myNode = new Node();
                    myNode.StringData = new string[] { "Technische Unterstützung", pathDE + "HelpTopics/TechnischeUnterstuetzung.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    // Leaf topics hide the plus/minus glyph; branch nodes further down show it and
                    // start expanded, so every topic is visible when the form opens.
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    myNode.StringData = new string[] { "Das Wichtigste in Kürze", pathDE + "HelpTopics/DasWichtigsteinfuenfMinuten.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    myNode.StringData = new string[] { "Mit Gerät(en) verbinden", pathDE + "HelpTopics/ScanDevices.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    // Root 3, the parent of the three result topics added next as its children 0,
                    // 1 and 2 (results, statistics, classing). FormMain and MainWindow.htm both
                    // select this node.
                    myNode.StringData = new string[] { "Der Hauptbildschirm", pathDE + "HelpTopics/MainWindow.htm" };
                    myNode.TemplateIndex = 2;
                    myNode.SelectedTemplateIndex = 3;
                    myNode.HidePlusMinus = false;
                    myNode.IsExpanded = true;
                    advancedTree1.Nodes.Add(myNode);

                    // myNode still points to root 3 here, so these children attach under it.
                    // Reassigning myNode at the next root changes where later myNode2 nodes go, so
                    // the order of these statements is the tree order.
                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Ergebnisse (anzeigen)", pathDE + "HelpTopics/Results.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Statistik", pathDE + "HelpTopics/Statistics.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Klassierung", pathDE + "HelpTopics/Classing.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode = new Node();
                    // Root 4, after the main-screen branch; "FormPassword" and LogIn.htm both
                    // resolve to this index.
                    myNode.StringData = new string[] { "Log-in", pathDE + "HelpTopics/LogIn.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    // Root 5, the setup branch. Its children in order: 0 amplifier (0
                    // characteristic curve, 1 sample rate and filter), 1 TEDS, 2 tolerance window
                    // (0 type, 1 options), 3 control settings (0 start/stop/end, 1 alarm and range
                    // window, 2 further settings), 4 data storage, 5 limits, 6 inputs/outputs, 7
                    // parameter sets, 8 PC passcode, 9 options, 10 about, 11 saved data, 12 zoom.
                    myNode.StringData = new string[] { "Setup", pathDE + "HelpTopics/SetUp.htm" };
                    myNode.TemplateIndex = 2;
                    myNode.SelectedTemplateIndex = 3;
                    myNode.HidePlusMinus = false;
                    myNode.IsExpanded = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode2 = new Node();
                    // Child 0 of setup and itself a parent, so it uses templates 2 and 3; the two
                    // myNode3 entries that follow become its children.
                    myNode2.StringData = new string[] { "Verstärker einstellen", pathDE + "HelpTopics/CharacteristicCurve.htm" };
                    myNode2.TemplateIndex = 2;
                    myNode2.SelectedTemplateIndex = 3;
                    myNode2.HidePlusMinus = false;
                    myNode2.IsExpanded = true;
                    myNode.Nodes.Add(myNode2);

                    // myNode3 entries attach to the current myNode2 and form the third tree level.
                    // For example, Nodes[5].Nodes[0].Nodes[1] is the sample-rate page added right
                    // after this one, selected by "FormAmplifier2".
                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Kennlinie einmessen", pathDE + "HelpTopics/MeasureCharacteristicCurve.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Messrate und Filtereinstellungen", pathDE + "HelpTopics/SampleRateFilter.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode2 = new Node();
                    // TEDS is child 1 of setup, a leaf between the amplifier and tolerance-window
                    // branches; FormTeds and TEDSsettings.htm both select it.
                    myNode2.StringData = new string[] { "TEDS", pathDE + "HelpTopics/TEDSsettings.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Bewertung (Toleranzfenster)", pathDE + "HelpTopics/TolWinDetails.htm" };
                    myNode2.TemplateIndex = 2;
                    myNode2.SelectedTemplateIndex = 3;
                    myNode2.HidePlusMinus = false;
                    myNode2.IsExpanded = true;
                    myNode.Nodes.Add(myNode2);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Typ", pathDE + "HelpTopics/Typ.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Optionen", pathDE + "HelpTopics/TolWinOptions.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Kontrolleinstellungen", pathDE + "HelpTopics/ControlSettings.htm" };
                    myNode2.TemplateIndex = 2;
                    myNode2.SelectedTemplateIndex = 3;
                    myNode2.HidePlusMinus = false;
                    myNode2.IsExpanded = true;
                    myNode.Nodes.Add(myNode2);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Start/Stopp/Ende-Bedingungen", pathDE + "HelpTopics/StartStopCond.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Alarm & Bereichsfenster festlegen", pathDE + "HelpTopics/AlarmRangeWin.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Weitere Einstellungen", pathDE + "HelpTopics/AddWinSettings.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    // Back at myNode2 level under root 5: data storage becomes child 4 because
                    // amplifier, TEDS, tolerance window and control settings took 0 to 3.
                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Datensicherung", pathDE + "HelpTopics/DataStorage.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Grenzwerte", pathDE + "HelpTopics/Limits.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Ein- und Ausgänge", pathDE + "HelpTopics/DigitalInOut.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Parametersatz", pathDE + "HelpTopics/ParaSets.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "PC-Passcode", pathDE + "HelpTopics/PasscodePC.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Optionen", pathDE + "HelpTopics/Options.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    // About is child 10 of setup; FormAbout and AboutEasyMon.htm both resolve to
                    // Nodes[5].Nodes[10].
                    myNode2.StringData = new string[] { "Über EASYmonitorCE", pathDE + "HelpTopics/AboutEasyMon.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Gespeicherte Daten", pathDE + "HelpTopics/SavedData.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    // Zoom is child 12, the last one. UpdateTree runs only after this, once every
                    // index it uses exists. Adding a topic anywhere above changes the indices that
                    // UpdateTree and webBrowser1_Navigating hard-code.
                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Zoomoptionen", pathDE + "HelpTopics/Zoomoptions.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    //Expand the specific node...
                    UpdateTree(myForm);
                }
                else if (pControlFunction.Language == "1")
                {
                    // French branch: same structure and file names as the German one, with only
                    // the captions and the pathFR root changed. Node order must stay the same
                    // because all languages share the index lookups.
                    Node myNode;
                    Node myNode2;
                    Node myNode3;

                    this.Update();

                    path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    advancedTree1.Nodes.Clear();

                    myNode = new Node();
                    // Topic file names are the same in every language folder, so a page opened in
                    // any language maps back through the same file-name table in
                    // webBrowser1_Navigating.
                    myNode.StringData = new string[] { "Support technique", pathFR + "HelpTopics/TechnischeUnterstuetzung.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    myNode.StringData = new string[] { "L'essentiel en bref", pathFR + "HelpTopics/DasWichtigsteinfuenfMinuten.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    myNode.StringData = new string[] { "Connecter à un ou plusieurs appareils", pathFR + "HelpTopics/ScanDevices.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    myNode.StringData = new string[] { "L'écran principal", pathFR + "HelpTopics/MainWindow.htm" };
                    myNode.TemplateIndex = 2;
                    myNode.SelectedTemplateIndex = 3;
                    myNode.HidePlusMinus = false;
                    myNode.IsExpanded = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "(Afficher les) Résultats", pathFR + "HelpTopics/Results.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Statistiques", pathFR + "HelpTopics/Statistics.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Comptage", pathFR + "HelpTopics/Classing.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode = new Node();
                    myNode.StringData = new string[] { "Login", pathFR + "HelpTopics/LogIn.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    // Root 5 again, with the same thirteen children in the same order as the
                    // German setup branch.
                    myNode.StringData = new string[] { "Configuration", pathFR + "HelpTopics/SetUp.htm" };
                    myNode.TemplateIndex = 2;
                    myNode.SelectedTemplateIndex = 3;
                    myNode.HidePlusMinus = false;
                    myNode.IsExpanded = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Configuration de l'amplificateur", pathFR + "HelpTopics/CharacteristicCurve.htm" };
                    myNode2.TemplateIndex = 2;
                    myNode2.SelectedTemplateIndex = 3;
                    myNode2.HidePlusMinus = false;
                    myNode2.IsExpanded = true;
                    myNode.Nodes.Add(myNode2);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Mesurer une caractéristique", pathFR + "HelpTopics/MeasureCharacteristicCurve.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Vitesse de mesure & filtrage", pathFR + "HelpTopics/SampleRateFilter.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "TEDS", pathFR + "HelpTopics/TEDSsettings.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Evaluation (fenêtre de tolérance)", pathFR + "HelpTopics/TolWinDetails.htm" };
                    myNode2.TemplateIndex = 2;
                    myNode2.SelectedTemplateIndex = 3;
                    myNode2.HidePlusMinus = false;
                    myNode2.IsExpanded = true;
                    myNode.Nodes.Add(myNode2);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Type", pathFR + "HelpTopics/Typ.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Options", pathFR + "HelpTopics/TolWinOptions.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Réglages de base", pathFR + "HelpTopics/ControlSettings.htm" };
                    myNode2.TemplateIndex = 2;
                    myNode2.SelectedTemplateIndex = 3;
                    myNode2.HidePlusMinus = false;
                    myNode2.IsExpanded = true;
                    myNode.Nodes.Add(myNode2);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Condition de démarrage/arrêt/fin", pathFR + "HelpTopics/StartStopCond.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Fenêtres d'alarme & nominale", pathFR + "HelpTopics/AlarmRangeWin.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Autres réglages", pathFR + "HelpTopics/AddWinSettings.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Sauvegarde de données", pathFR + "HelpTopics/DataStorage.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Valeurs limites", pathFR + "HelpTopics/Limits.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Entrées et sorties", pathFR + "HelpTopics/DigitalInOut.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Bloc de paramètres", pathFR + "HelpTopics/ParaSets.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Code de passe PC", pathFR + "HelpTopics/PasscodePC.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Options", pathFR + "HelpTopics/Options.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "A propos de EASYmonitorCE", pathFR + "HelpTopics/AboutEasyMon.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Données enregistrées", pathFR + "HelpTopics/SavedData.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Options de zoom", pathFR + "HelpTopics/Zoomoptions.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    //Expand the specific node...
                    UpdateTree(myForm);
                }
                else
                {
                    // Branch for every Language value other than "1" and "2"; it matches the other
                    // two trees node for node, using pathEN.
                    this.Update();

                    path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                    advancedTree1.Nodes.Clear();

                    Node myNode;
                    Node myNode2;
                    Node myNode3;

                    myNode = new Node();
                    // Root 0 as in the other languages; the English folder also uses the
                    // German-named file.
                    myNode.StringData = new string[] { "Technical support", pathEN + "HelpTopics/TechnischeUnterstuetzung.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    myNode.StringData = new string[] { "Quick start", pathEN + "HelpTopics/DasWichtigsteinfuenfMinuten.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    myNode.StringData = new string[] { "Connecting with the device(s)", pathEN + "HelpTopics/ScanDevices.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    myNode.StringData = new string[] { "The main screen", pathEN + "HelpTopics/MainWindow.htm" };
                    myNode.TemplateIndex = 2;
                    myNode.SelectedTemplateIndex = 3;
                    myNode.HidePlusMinus = false;
                    myNode.IsExpanded = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "(Display) Results", pathEN + "HelpTopics/Results.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Statistics", pathEN + "HelpTopics/Statistics.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    // Child 2 of root 3, matched by FormClassing and Classing.htm just as in the
                    // other languages.
                    myNode2.StringData = new string[] { "Bin counting", pathEN + "HelpTopics/Classing.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode = new Node();
                    myNode.StringData = new string[] { "Log-in", pathEN + "HelpTopics/LogIn.htm" };
                    myNode.TemplateIndex = 0;
                    myNode.SelectedTemplateIndex = 1;
                    myNode.HidePlusMinus = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode = new Node();
                    myNode.StringData = new string[] { "Setup", pathEN + "HelpTopics/SetUp.htm" };
                    myNode.TemplateIndex = 2;
                    myNode.SelectedTemplateIndex = 3;
                    myNode.HidePlusMinus = false;
                    myNode.IsExpanded = true;
                    advancedTree1.Nodes.Add(myNode);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Adjusting the measuring amplifier", pathEN + "HelpTopics/CharacteristicCurve.htm" };
                    myNode2.TemplateIndex = 2;
                    myNode2.SelectedTemplateIndex = 3;
                    myNode2.HidePlusMinus = false;
                    myNode2.IsExpanded = true;
                    myNode.Nodes.Add(myNode2);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Measuring a characteristic curve", pathEN + "HelpTopics/MeasureCharacteristicCurve.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Data rates and filter settings", pathEN + "HelpTopics/SampleRateFilter.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "TEDS", pathEN + "HelpTopics/TEDSsettings.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Evaluation (tolerance window)", pathEN + "HelpTopics/TolWinDetails.htm" };
                    myNode2.TemplateIndex = 2;
                    myNode2.SelectedTemplateIndex = 3;
                    myNode2.HidePlusMinus = false;
                    myNode2.IsExpanded = true;
                    myNode.Nodes.Add(myNode2);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Type", pathEN + "HelpTopics/Typ.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Options", pathEN + "HelpTopics/TolWinOptions.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Control settings", pathEN + "HelpTopics/ControlSettings.htm" };
                    myNode2.TemplateIndex = 2;
                    myNode2.SelectedTemplateIndex = 3;
                    myNode2.HidePlusMinus = false;
                    myNode2.IsExpanded = true;
                    myNode.Nodes.Add(myNode2);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Start/stop/end conditions", pathEN + "HelpTopics/StartStopCond.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Defining alarm & range window", pathEN + "HelpTopics/AlarmRangeWin.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode3 = new Node();
                    myNode3.StringData = new string[] { "Additional settings", pathEN + "HelpTopics/AddWinSettings.htm" };
                    myNode3.TemplateIndex = 0;
                    myNode3.SelectedTemplateIndex = 1;
                    myNode3.HidePlusMinus = true;
                    myNode2.Nodes.Add(myNode3);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Data storage", pathEN + "HelpTopics/DataStorage.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Limit values", pathEN + "HelpTopics/Limits.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Inputs and outputs", pathEN + "HelpTopics/DigitalInOut.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Parameter set", pathEN + "HelpTopics/ParaSets.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "PC passcode", pathEN + "HelpTopics/PasscodePC.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Options", pathEN + "HelpTopics/Options.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "About EASYmonitorCE", pathEN + "HelpTopics/AboutEasyMon.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Saved data", pathEN + "HelpTopics/SavedData.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    myNode2 = new Node();
                    myNode2.StringData = new string[] { "Zoom options", pathEN + "HelpTopics/Zoomoptions.htm" };
                    myNode2.TemplateIndex = 0;
                    myNode2.SelectedTemplateIndex = 1;
                    myNode2.HidePlusMinus = true;
                    myNode.Nodes.Add(myNode2);

                    //Expand the specific node...
                    UpdateTree(myForm);
                }

                // Hidden here on the normal path; the finally block hides it again, which also
                // covers an exception that skipped this line.
                mWaitCursor.Hide();
                mWaitCursor.Refresh();
            }
            catch (Exception exp)
            {
                // Errors are logged with the form name and shown on screen instead of reaching the
                // code that constructs the help form.
                MyLogging.MyLogging.LogMyState(exp, this.Name, "FormHelp()");
                MyMessageBox.MyMessageBox.ShowBox(exp.Message, "FormHelp()", false, Color.Maroon);
            }
            finally
            {
                mWaitCursor.Hide();
                mWaitCursor.Refresh();
            }
        }

        /// <summary>
        /// Maps the calling screen's name to a fixed tree position and makes that node the selected
        /// one; page loading is left to the AfterNodeSelect handler. Example: "FormAmplifier2"
        /// selects Nodes[5].Nodes[0].Nodes[1], the sample-rate topic under setup, then amplifier.
        /// Names not listed leave the selection unchanged. Some screens share a topic, such as
        /// FormConnection and FormAddressIP, which both select root 2.
        /// </summary>
        private void UpdateTree(string myForm)
        {
            // The comparisons are exact and case-sensitive, so a renamed screen or a name with a
            // different case selects nothing.
            if (myForm == "FormConnection")
                advancedTree1.SelectedNode = advancedTree1.Nodes[2];
            else if (myForm == "FormPassword")
                advancedTree1.SelectedNode = advancedTree1.Nodes[4];
            else if (myForm == "FormAbout")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[10];
            else if (myForm == "FormAddressIP")
                advancedTree1.SelectedNode = advancedTree1.Nodes[2];
            else if (myForm == "FormAmplifier")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[0];
            else if (myForm == "FormAmplifier1")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[0].Nodes[0];
            else if (myForm == "FormAmplifier2")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[0].Nodes[1];
            else if (myForm == "FormChangePassword")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[8];
            else if (myForm == "FormClassing")
                advancedTree1.SelectedNode = advancedTree1.Nodes[3].Nodes[2];
            else if (myForm == "FormControlSetting1")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[3].Nodes[0];
            else if (myForm == "FormControlSetting2")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[3].Nodes[1];
            else if (myForm == "FormControlSetting3")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[3].Nodes[2];
            else if (myForm == "FormCurveHistory")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[11];
            else if (myForm == "FormDataStorage")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[4];
            else if (myForm == "FormInputOutput")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[6];
            else if (myForm == "FormLimitValue")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[5];
            else if (myForm == "FormMain")
                advancedTree1.SelectedNode = advancedTree1.Nodes[3];
            else if (myForm == "FormOption")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[9];
            else if (myForm == "FormParameterSet")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[7];
            else if (myForm == "FormParametre")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5];
            else if (myForm == "FormResults")
                advancedTree1.SelectedNode = advancedTree1.Nodes[3].Nodes[0];
            else if (myForm == "FormStatistics")
                advancedTree1.SelectedNode = advancedTree1.Nodes[3].Nodes[1];
            else if (myForm == "FormTeds")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[1];
            else if (myForm == "FormTolWindow")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[2];
            else if (myForm == "FormTolWindowOption")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[2].Nodes[1];
            else if (myForm == "FormTolWindowType")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[2].Nodes[0];
            else if (myForm == "FormZoom")
                advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[12];
        }

        //--------------------------------------------------------------------

        private void buttonCloseO_Click(object sender, EventArgs e)
        {
            // frmParent is used after Close, so it has to be a separate form that outlives this
            // one.
            this.Close();
            frmParent.BringToFront();
            frmParent.Activate();
        }

        /// <summary>
        /// Keeps the tree in step with the browser. When a page is about to load, including one
        /// reached through a link inside another help page, its file name is matched against the
        /// known topics and the matching node is selected.
        /// </summary>
        private void webBrowser1_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
        {
            try
            {
                // Takes the text after the last slash up to the "m" of the last "htm". Example:
                // for ".../HelpTopics/Results.htm" with the last slash at index 10, "htm" starts
                // at 19, the length is 19 + 2 - 10 = 11, and characters 11 to 21 give
                // "Results.htm". Anything after the extension, such as an anchor, is cut off. If
                // no "htm" follows the last slash (a link to a picture, for example), the name
                // is empty and no node is selected.
                string aa = e.Url.ToString().LastIndexOf("htm") <= e.Url.ToString().LastIndexOf("/") ? "" : e.Url.ToString().Substring(e.Url.ToString().LastIndexOf("/") + 1, e.Url.ToString().LastIndexOf("htm") + 2 - e.Url.ToString().LastIndexOf("/"));
                // Same node positions as UpdateTree, but keyed by file name instead of screen
                // name; both tables must change together when the tree order changes. Pages
                // without an entry here, such as the support, quick start and zoom pages, leave
                // the selection as it is.
                if (aa == "ScanDevices.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[2];
                else if (aa == "LogIn.htm")
                   advancedTree1.SelectedNode = advancedTree1.Nodes[4];
                else if (aa == "AboutEasyMon.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[10];
                else if (aa == "CharacteristicCurve.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[0];
                else if (aa == "MeasureCharacteristicCurve.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[0].Nodes[0];
                else if (aa == "SampleRateFilter.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[0].Nodes[1];
                else if (aa == "PasscodePC.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[8];
                else if (aa == "Classing.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[3].Nodes[2];
                else if (aa == "StartStopCond.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[3].Nodes[0];
                else if (aa == "AlarmRangeWin.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[3].Nodes[1];
                else if (aa == "AddWinSettings.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[3].Nodes[2];
                else if (aa == "SavedData.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[11];
                else if (aa == "DataStorage.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[4];
                else if (aa == "DigitalInOut.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[6];
                else if (aa == "Limits.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[5];
                else if (aa == "MainWindow.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[3];
                else if (aa == "Options.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[9];
                else if (aa == "ParaSets.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[7];
                else if (aa == "SetUp.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5];
                else if (aa == "Results.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[3].Nodes[0];
                else if (aa == "Statistics.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[3].Nodes[1];
                else if (aa == "TEDSsettings.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[1];
                else if (aa == "TolWinDetails.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[2];
                else if (aa == "TolWinOptions.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[2].Nodes[1];
                else if (aa == "Typ.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[2].Nodes[0];
                else if (aa == "ControlSettings.htm")
                    advancedTree1.SelectedNode = advancedTree1.Nodes[5].Nodes[3];
            }
            catch (Exception exp)
            {
                // Reported under the constructor's label. e.Cancel is never set, so a URL that
                // fails to parse only logs and shows a message, and the navigation still goes
                // ahead.
                MyLogging.MyLogging.LogMyState(exp, this.Name, "FormHelp()");
                MyMessageBox.MyMessageBox.ShowBox(exp.Message, "FormHelp()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Disposes the component container when called from Dispose(); the base call then disposes
        /// the form and its child controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHelp));
            Renvaren.Controls.AdvancedTree.Node myNode1 = new Renvaren.Controls.AdvancedTree.Node();
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin1 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin3 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            Renvaren.Controls.OutlookControls.ImageMargin imageMargin4 = new Renvaren.Controls.OutlookControls.ImageMargin(0, 0, 0, 0);
            webBrowser1 = new System.Windows.Forms.WebBrowser();
            imageList1 = new System.Windows.Forms.ImageList();
            advancedTree1 = new Renvaren.Controls.AdvancedTree.AdvancedTree();
            nodeTemplate6 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            imageCell5 = new Renvaren.Controls.AdvancedTree.ImageCell();
            textCell15 = new Renvaren.Controls.AdvancedTree.TextCell();
            nodeTemplate7 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            imageCell6 = new Renvaren.Controls.AdvancedTree.ImageCell();
            textCell16 = new Renvaren.Controls.AdvancedTree.TextCell();
            nodeTemplate9 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            textCell18 = new Renvaren.Controls.AdvancedTree.TextCell();
            ImageCell1 = new Renvaren.Controls.AdvancedTree.ImageCell();
            nodeTemplate10 = new Renvaren.Controls.AdvancedTree.NodeTemplate();
            textCell19 = new Renvaren.Controls.AdvancedTree.TextCell();
            ImageCell2 = new Renvaren.Controls.AdvancedTree.ImageCell();
            buttonSize = new Renvaren.Controls.OutlookControls.ImageButton();
            buttonCloseO = new Renvaren.Controls.OutlookControls.ImageButton();
            buttonSize2 = new Renvaren.Controls.OutlookControls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(buttonSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(buttonCloseO)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(buttonSize2)).BeginInit();
            SuspendLayout();
            // 
            // webBrowser1
            // 
            webBrowser1.Location = new System.Drawing.Point(337, 3);
            webBrowser1.Name = "webBrowser1";
            webBrowser1.Size = new System.Drawing.Size(460, 418);
            webBrowser1.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);
            // 
            // imageList1
            // 
            imageList1.ImageSize = new System.Drawing.Size(30, 24);
            imageList1.Images.Clear();
            imageList1.Images.Add((Image)resources.GetObject("resource"));
            imageList1.Images.Add((Image)resources.GetObject("resource1"));
            imageList1.Images.Add((Image)resources.GetObject("resource2"));
            imageList1.Images.Add((Image)resources.GetObject("resource3"));
            imageList1.Images.Add((Image)resources.GetObject("resource4"));
            imageList1.Images.Add((Image)resources.GetObject("resource5"));
            imageList1.Images.Add((Image)resources.GetObject("resource6"));
            imageList1.Images.Add((Image)resources.GetObject("resource7"));
            // 
            // advancedTree1
            // 
            advancedTree1.AutoScroll = true;
            advancedTree1.BackColor = System.Drawing.SystemColors.Window;
            advancedTree1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            advancedTree1.DelayLoad = true;
            advancedTree1.GridLines = false;
            advancedTree1.KeyNavigation = true;
            advancedTree1.Location = new System.Drawing.Point(3, 3);
            advancedTree1.Name = "advancedTree1";
            Renvaren.Controls.AdvancedTree.Node advancedTreeNode1 = myNode1;
            string[] strArray1 = new string[] { "Folder" };
            advancedTreeNode1.StringData = strArray1;
            advancedTree1.Nodes.Add(myNode1);
            advancedTree1.ScrollbarWidth = 26;
            advancedTree1.ShowScrollbar = false;
            advancedTree1.Size = new System.Drawing.Size(328, 474);
            advancedTree1.TabIndex = 73;
            advancedTree1.Templates.Add(nodeTemplate6);
            advancedTree1.Templates.Add(nodeTemplate7);
            advancedTree1.Templates.Add(nodeTemplate9);
            advancedTree1.Templates.Add(nodeTemplate10);
            advancedTree1.TouchScrolling = true;
            advancedTree1.TreeNodeLines = true;
            advancedTree1.AfterNodeSelect += new Renvaren.Controls.AdvancedTree.NodeEventHandler(this.advancedTree1_AfterNodeSelect_1);
            // 
            // nodeTemplate6
            // 
            nodeTemplate6.CellTemplates.Add(imageCell5);
            nodeTemplate6.CellTemplates.Add(textCell15);
            nodeTemplate6.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Vertical);
            nodeTemplate6.Height = 28;
            nodeTemplate6.Name = "nodeTemplate6";
            // 
            // imageCell5
            // 
            imageCell5.AutoHeight = true;
            imageCell5.CellSource.ConstantData = "6";
            imageCell5.DesignName = "imageCell5";
            imageCell5.ImageIndex = 6;
            imageCell5.ImageList = imageList1;
            imageCell5.Location = new System.Drawing.Point(0, 0);
            imageCell5.Size = new System.Drawing.Size(32, 28);
            // 
            // textCell15
            // 
            textCell15.CellSource.ColumnIndex = 0;
            textCell15.DesignName = "textCell15";
            textCell15.Location = new System.Drawing.Point(32, 0);
            textCell15.Name = "text";
            textCell15.Size = new System.Drawing.Size(-1, 28);
            textCell15.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            // 
            // nodeTemplate7
            // 
            nodeTemplate7.CellTemplates.Add(imageCell6);
            nodeTemplate7.CellTemplates.Add(textCell16);
            nodeTemplate7.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Vertical);
            nodeTemplate7.Height = 28;
            nodeTemplate7.Name = "nodeTemplate7";
            // 
            // imageCell6
            // 
            imageCell6.AutoHeight = true;
            imageCell6.CellSource.ConstantData = "6";
            imageCell6.DesignName = "imageCell6";
            imageCell6.ImageIndex = 6;
            imageCell6.ImageList = imageList1;
            imageCell6.Location = new System.Drawing.Point(0, 0);
            imageCell6.Size = new System.Drawing.Size(32, 28);
            // 
            // textCell16
            // 
            textCell16.BackColor = System.Drawing.Color.Navy;
            textCell16.CellSource.ColumnIndex = 0;
            textCell16.DesignName = "textCell16";
            textCell16.ForeColor = System.Drawing.Color.White;
            textCell16.Location = new System.Drawing.Point(32, 0);
            textCell16.Name = "text";
            textCell16.SelectedBackColor = System.Drawing.Color.Navy;
            textCell16.SelectedForeColor = System.Drawing.Color.White;
            textCell16.Size = new System.Drawing.Size(-1, 28);
            textCell16.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            // 
            // nodeTemplate9
            // 
            nodeTemplate9.CellTemplates.Add(textCell18);
            nodeTemplate9.CellTemplates.Add(ImageCell1);
            nodeTemplate9.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Vertical);
            nodeTemplate9.Height = 28;
            nodeTemplate9.Name = "nodeTemplate9";
            // 
            // textCell18
            // 
            textCell18.CellSource.ColumnIndex = 0;
            textCell18.DesignName = "textCell18";
            textCell18.Location = new System.Drawing.Point(32, 0);
            textCell18.Name = "text";
            textCell18.Size = new System.Drawing.Size(-1, 28);
            textCell18.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            // 
            // ImageCell1
            // 
            ImageCell1.AutoHeight = true;
            ImageCell1.CellSource.ConstantData = "7";
            ImageCell1.DesignName = "ImageCell1";
            ImageCell1.ImageIndex = 7;
            ImageCell1.ImageList = imageList1;
            ImageCell1.Location = new System.Drawing.Point(0, 0);
            ImageCell1.Size = new System.Drawing.Size(32, 28);
            // 
            // nodeTemplate10
            // 
            nodeTemplate10.CellTemplates.Add(textCell19);
            nodeTemplate10.CellTemplates.Add(ImageCell2);
            nodeTemplate10.GradientBackColor = new Renvaren.Controls.AdvancedTree.GradientColor(System.Drawing.SystemColors.ControlLightLight, System.Drawing.Color.Transparent, System.Drawing.Color.Transparent, System.Drawing.SystemColors.ControlLightLight, Renvaren.Controls.AdvancedTree.FillDirection.Vertical);
            nodeTemplate10.Height = 28;
            nodeTemplate10.Name = "nodeTemplate10";
            // 
            // textCell19
            // 
            textCell19.BackColor = System.Drawing.Color.Navy;
            textCell19.CellSource.ColumnIndex = 0;
            textCell19.DesignName = "textCell19";
            textCell19.ForeColor = System.Drawing.Color.White;
            textCell19.Location = new System.Drawing.Point(32, 0);
            textCell19.Name = "text";
            textCell19.SelectedBackColor = System.Drawing.Color.Navy;
            textCell19.SelectedForeColor = System.Drawing.Color.White;
            textCell19.Size = new System.Drawing.Size(-1, 28);
            textCell19.TextFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            // 
            // ImageCell2
            // 
            ImageCell2.AutoHeight = true;
            ImageCell2.CellSource.ConstantData = "7";
            ImageCell2.DesignName = "ImageCell2";
            ImageCell2.ImageIndex = 7;
            ImageCell2.ImageList = imageList1;
            ImageCell2.Location = new System.Drawing.Point(0, 0);
            ImageCell2.Size = new System.Drawing.Size(32, 28);
            // 
            // buttonSize
            // 
            buttonSize.AutoTransparent = false;
            buttonSize.BorderColor = System.Drawing.Color.DimGray;
            buttonSize.BorderCornerSize = 0;
            buttonSize.ImageDefault = SetUp.ImageManager1.GetImage("MyIcons.hide");
            buttonSize.ImageMargin = imageMargin1;
            buttonSize.ImagePressed = SetUp.ImageManager1.GetImage("MyIcons.hide pressed");
            buttonSize.Location = new System.Drawing.Point(337, 421);
            buttonSize.Name = "buttonSize";
            buttonSize.PressedBackColor = System.Drawing.Color.DimGray;
            buttonSize.Size = new System.Drawing.Size(59, 59);
            buttonSize.StretchImage = true;
            buttonSize.TabIndex = 219;
            buttonSize.Click += new System.EventHandler(this.buttonSize_Click);
            // 
            // buttonCloseO
            // 
            buttonCloseO.AutoTransparent = false;
            buttonCloseO.BorderColor = System.Drawing.Color.DimGray;
            buttonCloseO.BorderCornerSize = 0;
            buttonCloseO.ImageDefault = (Image)resources.GetObject("buttonCloseO.ImageDefault");
            buttonCloseO.ImageDisabled = (Image)resources.GetObject("buttonCloseO.ImageDisabled");
            buttonCloseO.ImageMargin = imageMargin3;
            buttonCloseO.ImagePressed = (Image)resources.GetObject("buttonCloseO.ImagePressed");
            buttonCloseO.Location = new System.Drawing.Point(741, 421);
            buttonCloseO.Name = "buttonCloseO";
            buttonCloseO.PressedBackColor = System.Drawing.Color.DimGray;
            buttonCloseO.Size = new System.Drawing.Size(59, 59);
            buttonCloseO.StretchImage = true;
            buttonCloseO.TabIndex = 217;
            buttonCloseO.Click += new System.EventHandler(this.buttonCloseO_Click);
            // 
            // buttonSize2
            // 
            buttonSize2.AutoTransparent = false;
            buttonSize2.BorderColor = System.Drawing.Color.DimGray;
            buttonSize2.BorderCornerSize = 0;
            buttonSize2.ImageDefault = SetUp.ImageManager1.GetImage("MyIcons.unhide");
            buttonSize2.ImageMargin = imageMargin4;
            buttonSize2.ImagePressed = SetUp.ImageManager1.GetImage("MyIcons.unhide pressed");
            buttonSize2.Location = new System.Drawing.Point(3, 421);
            buttonSize2.Name = "buttonSize2";
            buttonSize2.PressedBackColor = System.Drawing.Color.DimGray;
            buttonSize2.Size = new System.Drawing.Size(59, 59);
            buttonSize2.StretchImage = true;
            buttonSize2.TabIndex = 220;
            buttonSize2.Visible = false;
            buttonSize2.Click += new System.EventHandler(this.buttonSize2_Click);
            // 
            // FormHelp
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            AutoScroll = true;
            BackColor = System.Drawing.SystemColors.Desktop;
            ClientSize = new System.Drawing.Size(800, 480);
            ControlBox = false;
            Controls.Add(buttonSize2);
            Controls.Add(buttonSize);
            Controls.Add(buttonCloseO);
            Controls.Add(advancedTree1);
            Controls.Add(webBrowser1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            KeyPreview = true;
            Name = "FormHelp";
            Text = "FormHelp";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormCurveHistory_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(buttonSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(buttonCloseO)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(buttonSize2)).EndInit();
            ResumeLayout(false);

        }
        /// <summary>
        /// Wired to the form's KeyDown in InitializeComponent, which also sets KeyPreview, so the
        /// form receives keys before its child controls. Ctrl+E asks ScreenShot for a bitmap named
        /// after the form's Name, "FormHelp", so every capture uses the file name "FormHelp.bmp".
        /// </summary>
        private void FormCurveHistory_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.E)
            {
                ScreenShot myScreenShot = new ScreenShot();
                myScreenShot.Snapshot(base.Name.ToString() + ".bmp");
            }
        }
        #endregion

        /// <summary>
        /// Opens the page for the newly selected node. e.Node[1] is read as the relative page path
        /// the constructor stored in column 1, and is joined to the assembly folder in path.
        /// </summary>
        private void advancedTree1_AfterNodeSelect_1(object sender, Renvaren.Controls.AdvancedTree.NodeEventArgs e)
        {
            try
            {
                string llinkstring;
                llinkstring = path + e.Node[1];
                // The existence check skips nodes whose page file is missing, and the browser
                // keeps its current page. The Uri is built from the same string, so an existing
                // path that is not a valid absolute URI throws and is reported below.
                if (File.Exists(llinkstring))
                {
                    webBrowser1.Navigate(new Uri(path + e.Node[1]));
                }
            }
            catch (Exception exp)
            {
                MyLogging.MyLogging.LogMyState(exp, this.Name, "advancedTree1_AfterNodeSelect_1()");
                MyMessageBox.MyMessageBox.ShowBox(exp.Message, "advancedTree1_AfterNodeSelect_1()", false, Color.Maroon);
            }
        }

        /// <summary>
        /// Widens the browser over the tree's area. The tree is hidden, the browser moves to (3, 3)
        /// and grows to 794 by 418, which leaves 3 pixels at each side of the 800-pixel client and
        /// keeps the height from InitializeComponent, so the button row at y 421 stays clear.
        /// </summary>
        private void buttonSize_Click(object sender, EventArgs e)
        {
            advancedTree1.Visible = false;
            System.Drawing.Point loc = new System.Drawing.Point(3, 3);
            // Current bounds are saved before they are overwritten, so buttonSize2_Click can
            // restore them exactly. A second widen cannot overwrite them with the widened values,
            // because this button hides itself below.
            ActualPos = webBrowser1.Location;
            webBrowser1.Location = loc;

            System.Drawing.Size bb = new System.Drawing.Size(794, 418);
            ActualSize = webBrowser1.Size;
            webBrowser1.Size = bb;
            // Swapping the two buttons keeps each saved set of bounds paired with exactly one
            // restore.
            buttonSize.Visible = false;
            buttonSize2.Visible = true;
        }

        /// <summary>
        /// Restores the split view from the bounds saved by buttonSize_Click. It can only run after
        /// that click, because buttonSize2 starts hidden. The tree is shown last, once the browser
        /// is back in its own area.
        /// </summary>
        private void buttonSize2_Click(object sender, EventArgs e)
        {
            webBrowser1.Location = ActualPos;
            webBrowser1.Size = ActualSize;
            buttonSize.Visible = true;
            buttonSize2.Visible = false;
            advancedTree1.Visible = true;
        }
    }
}
