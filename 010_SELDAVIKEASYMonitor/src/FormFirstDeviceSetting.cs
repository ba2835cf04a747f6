/*
 * Drives a four-step first-start setup screen in which one roller list picks, in turn, the
 * language, panel type, device count and auto-connect state, while an image box shows a picture
 * for the current choice. The constructor hides the taskbar, loads the saved settings into obj and
 * shows step 0. The Next button writes the roller's choice into obj and loads the next step;
 * Previous only steps back. Index is the one piece of state that every handler shares and switches
 * on. The stop button fills any setting that is still empty, saves obj and closes the form.
 */
using System;
using System.Text;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Globalization;
using System.IO;
using MyMessageBox;
using MyLogging;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormFirstDeviceSetting : Form
    {
        /// <summary>
        /// Native window lookup, used only to find the taskbar window by its class name so it can
        /// be hidden.
        /// </summary>
        [DllImport("coredll.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("coredll.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int cmdShow);

        #region Variable

        /// <summary>
        /// Show-command values passed to ShowWindow.
        /// </summary>
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 1;
        /// <summary>
        /// Roller text for step 0; the position in this array is what is stored as obj.Language, so
        /// the order must match the culture choice in LoadForm step 1.
        /// </summary>
        private string[] EasyMonitorLanguage = { "English", "Français", "Deutsch", "Ceský" };
        /// <summary>
        /// Roller text for step 1; the position is stored as obj.PanelType and picks the picture in
        /// the selection handler, so adding an entry needs a matching picture case.
        /// </summary>
        private string[] PanelType = { "Lilliput GK7000", "Siemens MP277", "X86 Windows CE", "Lilliput GK7000-Press", "Lilliput PC765" };
        /// <summary>
        /// Current step from 0 to 3, shared by the selection, Next and Previous handlers; after the
        /// last Next it becomes 4, which no switch handles.
        /// </summary>
        private int Index;
        /// <summary>
        /// Reads and writes the settings; it fills obj at start and saves it on stop.
        /// </summary>
        private clControlXML oSettings;
        /// <summary>
        /// Holds every setting as a string; an empty string means "not set yet", which LoadForm and
        /// the stop handler both test for.
        /// </summary>
        private clControlFunction obj;
        /// <summary>
        /// Folder of the step pictures, ending with a backslash so that a file name can be appended
        /// directly.
        /// </summary>
        private string sPath;

        /// <summary>
        /// Handle of the taskbar window, kept after it is hidden.
        /// </summary>
        private IntPtr hTaskBar;
        #endregion

        /// <summary>
        /// Any failure here, including a failed settings load, is logged and shown, and the form is
        /// still created with whatever state was reached.
        /// </summary>
        public FormFirstDeviceSetting()
        {
            try
            {
                // Find windows task bar and hide it
                hTaskBar = FindWindow("HHTaskBar", string.Empty);
                // Hides the taskbar before the form is built, so the wizard covers the screen.
                ShowWindow(hTaskBar, SW_HIDE);

                InitializeComponent();

                oSettings = new clControlXML();
                obj = new clControlFunction();

                // Loads the settings before LoadForm runs, because LoadForm preselects each roller
                // from the stored values.
                oSettings.LoadSetting("", ref obj);
                Index = 0;

                // Location gives the path of the running assembly, so the pictures are looked up
                // in an Images folder next to the executable.
                sPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\Images\";

                uiAnimatedLabelControl.StartAnimation();
                // Shows step 0, the language list, with the stored language preselected.
                LoadForm(Index);

            }
            catch (Exception oException)
            {
                MyLogging.MyLogging.LogMyState(oException, "FormFirstDeviceSetting", "FormFirstDeviceSetting()");
                MyMessageBox.MyMessageBox.ShowBox(oException.Message + " " + "FormFirstDeviceSetting()", false, System.Drawing.Color.Maroon);
            }
        }

        /// <summary>
        /// Runs whenever the roller selection changes and swaps the picture for the item now
        /// selected. The same roller position means something different on each step, so it
        /// switches first on Index and then on the position. A picture file that is missing leaves
        /// the previous picture in place, and a position with no case, such as 4 on step 3, changes
        /// nothing.
        /// </summary>
        private void uiRollerPanelControlDeviceType_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                switch (Index)
                {
                    #region First Form

                    case 0:
                        switch (uiRollerPanelControl.Rollers[0].SelectedIndex)
                        {
                            case 0:
                                // Each picture is loaded into a new CompactImage only if the file
                                // exists, so a missing file causes no exception.
                                if (File.Exists(sPath + @"ENGLAND.PNG"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"ENGLAND.PNG");
                                }
                                break;
                            case 1:
                                if (File.Exists(sPath + @"FRANCE.PNG"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"FRANCE.PNG");
                                }
                                break;
                            case 2:
                                if (File.Exists(sPath + @"GERMANY.PNG"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"GERMANY.PNG");
                                }
                                break;
                            case 3:
                                if (File.Exists(sPath + @"TCHEQUE.PNG"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"TCHEQUE.PNG");
                                }
                                break;
                        }
                        break;
                    #endregion

                    #region 2nd Form
                    case 1:
                        switch (uiRollerPanelControl.Rollers[0].SelectedIndex)
                        {
                            case 0:
                                if (File.Exists(sPath + @"GK7000.PNG"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"GK7000.PNG");
                                }
                                break;
                            case 1:
                                if (File.Exists(sPath + @"MP277.PNG"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"MP277.PNG");
                                }
                                break;
                            case 2:
                                if (File.Exists(sPath + @"WINDOWS.PNG"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"WINDOWS.PNG");
                                }
                                break;
                            // Position 3 on step 1 shows the same picture as position 0.
                            case 3:
                                if (File.Exists(sPath + @"GK7000.PNG"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"GK7000.PNG");
                                }
                                break;
                            case 4:
                                if (File.Exists(sPath + @"PC765.PNG"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"PC765.PNG");
                                }
                                break;
                        }
                        break;
                    #endregion

                    #region 3rd Form
                    // Step 2 has one picture per device count; position 0 stands for one device,
                    // up to position 5 for six.
                    case 2:
                        switch (uiRollerPanelControl.Rollers[0].SelectedIndex)
                        {
                            case 0:
                                if (File.Exists(sPath + @"Device1.PNG"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"Device1.PNG");
                                }
                                break;
                            case 1:
                                if (File.Exists(sPath + @"Device2.png"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"Device2.png");
                                }
                                break;
                            case 2:
                                if (File.Exists(sPath + @"Device3.png"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"Device3.png");
                                }
                                break;
                            case 3:
                                if (File.Exists(sPath + @"Device4.png"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"Device4.png");
                                }
                                break;
                            case 4:
                                if (File.Exists(sPath + @"Device5.png"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"Device5.png");
                                }
                                break;
                            case 5:
                                if (File.Exists(sPath + @"Device6.png"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"Device6.png");
                                }
                                break;
                        }
                        break;
                    #endregion

                    #region 4th Form
                    // Step 3: position 0 is Disabled and position 1 is Enabled, the same order
                    // LoadForm uses.
                    case 3:
                        switch (uiRollerPanelControl.Rollers[0].SelectedIndex)
                        {
                            case 0:
                                if (File.Exists(sPath + @"network-offline.png"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"network-offline.png");
                                }
                                break;
                            case 1:
                                if (File.Exists(sPath + @"network-transmit.png"))
                                {
                                    imageBox.CompactImage = new Renvaren.Controls.ImageBox.CompactImage();
                                    imageBox.CompactImage.Load(sPath + @"network-transmit.png");
                                }
                                break;
                        }
                        break;
                        #endregion
                }
            }
            catch (Renvaren.Controls.ImageBox.RILException RILe)
            {
                // Image-box load errors are caught first so they are logged under this handler's
                // name.
                MyLogging.MyLogging.LogMyState(RILe, "FormFirstDeviceSetting", "uiRollerPanelControlDeviceType_SelectionChanged()");
                MyMessageBox.MyMessageBox.ShowBox(RILe.Message + " " + "uiRollerPanelControlDeviceType_SelectionChanged()", false, System.Drawing.Color.Maroon);
            }
            catch (Exception e1)
            {
                MyLogging.MyLogging.LogMyState(e1, "FormFirstDeviceSetting", "FormFirstDeviceSetting()");
                MyMessageBox.MyMessageBox.ShowBox(e1.Message + " " + "uiRollerPanelControlDeviceType_SelectionChanged()", false, System.Drawing.Color.Maroon);
            }
        }

        /// <summary>
        /// Select a first configuration form to load
        /// </summary>
        /// <param name="IndexToLoad"> Form to load</param>
        private void LoadForm(int IndexToLoad)
        {
            try
            {
                // Each case sets the heading text, replaces the roller's items and preselects the
                // stored value, or position 0 when that value is empty. An index with no case,
                // such as 4, leaves the screen as it is.
                switch (IndexToLoad)
                {
                    case 0: //Langue
                        // Step 0 shows the heading in all four languages, because no language has
                        // been chosen yet and the culture is not set until step 1.
                        uiAnimatedLabelControl.Text = "Language - Langue - Sprache - Jazyk";
                        uiRoller1.StringData = EasyMonitorLanguage;

                        if (obj.Language != "")
                        {
                            // A stored value that is not a whole number makes int.Parse throw; the
                            // catch below logs it and the roller keeps its last selection.
                            uiRollerPanelControl.Rollers[0].SelectedIndex = int.Parse(obj.Language);
                        }
                        else
                        {
                            uiRollerPanelControl.Rollers[0].SelectedIndex = 0;
                        }
                        break;

                    case 1: //Panel Type                       
                        {
                            // The culture is set only when step 1 is loaded, and steps 2 and 3
                            // read their strings with it. Next always passes through step 1 before
                            // step 2, and Previous reloads step 1, so going back and choosing
                            // another language takes effect.
                            ResourceManager.Instance.CallingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                            // The stored language is the roller position as text; for example "2"
                            // selects German strings, and any value with no branch, empty
                            // included, falls back to en-US.
                            if (obj.Language == "1")
                            {
                                ResourceManager.Instance.Culture = new CultureInfo("fr-FR");
                            }
                            else if (obj.Language == "2")
                            {
                                ResourceManager.Instance.Culture = new CultureInfo("de-DE");
                            }

                            else if (obj.Language == "3")
                            {
                                ResourceManager.Instance.Culture = new CultureInfo("cs-CZ");
                            }
                            else
                            {
                                ResourceManager.Instance.Culture = new CultureInfo("en-US");
                            }

                            uiAnimatedLabelControl.Text = ResourceManager.Instance.GetString("labelPanelType");
                            uiRoller1.StringData = PanelType;

                            if (obj.PanelType != "")
                            {
                                uiRollerPanelControl.Rollers[0].SelectedIndex = int.Parse(obj.PanelType);
                            }
                            else
                            {
                                uiRollerPanelControl.Rollers[0].SelectedIndex = 0;
                            }
                        }
                        break;

                    case 2: //Nombre Device

                        // The item list is built fresh on each visit; its strings are 1-based
                        // counts.
                        uiAnimatedLabelControl.Text = ResourceManager.Instance.GetString("labelNBdevice");
                        string[] itemsNb = { "1", "2", "3", "4", "5", "6" };
                        uiRoller1.StringData = itemsNb;

                        if (obj.NBDevice != "")
                        {
                            // The count is stored 1-based and the roller is 0-based; for example,
                            // a stored "3" selects position 2.
                            uiRollerPanelControl.Rollers[0].SelectedIndex = int.Parse(obj.NBDevice) - 1;
                        }
                        else
                        {
                            uiRollerPanelControl.Rollers[0].SelectedIndex = 0;
                        }

                        break;

                    case 3: //AutoConnect
                        uiAnimatedLabelControl.Text = ResourceManager.Instance.GetString("labelAutoConnect");
                        // The item text is localized, but the position stays fixed: 0 is Disabled
                        // and 1 is Enabled.
                        string[] itemsState = { ResourceManager.Instance.GetString("Disabled"), ResourceManager.Instance.GetString("Enabled") };
                        uiRoller1.StringData = itemsState;

                        if (obj.AutoConnect != "")
                        {
                            // Only the exact strings "Disabled" and "Enabled" are recognized; any
                            // other non-empty value leaves the roller at its current position.
                            if (obj.AutoConnect == "Disabled")
                            {
                                uiRollerPanelControl.Rollers[0].SelectedIndex = 0;
                            }
                            if (obj.AutoConnect == "Enabled")
                            {
                                uiRollerPanelControl.Rollers[0].SelectedIndex = 1;
                            }
                        }
                        else
                        {
                            uiRollerPanelControl.Rollers[0].SelectedIndex = 0;
                        }

                        break;
                }
            }
            catch (Exception e3)
            {
                MyLogging.MyLogging.LogMyState(e3, "FormFirstDeviceSetting", "LoadForm()");
                MyMessageBox.MyMessageBox.ShowBox(e3.Message + " " + "LoadForm()", false, System.Drawing.Color.Maroon);
            }
        }

        /// <summary>
        /// Stores the choice for the current step in obj, then advances Index and loads the next
        /// step. The values are only kept in memory here; nothing is saved until the stop button is
        /// pressed.
        /// </summary>
        private void imageButtonNext_Click(object sender, EventArgs e)
        {
            try
            {
                // After step 3, Index is 4: LoadForm(4) matches no case, so the screen stays on
                // the auto-connect list, and further presses do nothing.
                switch (Index)
                {
                    case 0:
                        //First step to configure first time the program Language
                        obj.Language = uiRollerPanelControl.Rollers[0].SelectedIndex.ToString();
                        Index++;
                        LoadForm(Index);
                        break;

                    // The panel type is stored as the position in PanelType, for example "1" for
                    // the second entry.
                    case 1:
                        //Second step to configure first time the program Panel Type
                        obj.PanelType = uiRollerPanelControl.Rollers[0].SelectedIndex.ToString();
                        Index++;
                        LoadForm(Index);
                        break;

                    // Stored 1-based to undo the offset LoadForm applies; position 2 becomes "3".
                    case 2:
                        //Third step to configure first time the program Number of Device
                        obj.NBDevice = (uiRollerPanelControl.Rollers[0].SelectedIndex + 1).ToString();
                        Index++;
                        LoadForm(Index);
                        break;

                    // Stored as words rather than a number, the form LoadForm step 3 compares
                    // against.
                    case 3:
                        //Last step to configure first time the program AutoConnect Starting
                        obj.AutoConnect = uiRollerPanelControl.Rollers[0].SelectedIndex == 1 ? "Enabled" : "Disabled";
                        Index++;
                        LoadForm(Index);
                        break;
                }
            }
            catch (Exception oException)
            {
                MyLogging.MyLogging.LogMyState(oException, "FormFirstDeviceSetting", "imageButtonNext_Click()");
                MyMessageBox.MyMessageBox.ShowBox(oException.Message + " " + "imageButtonNext_Click()", false, System.Drawing.Color.Maroon);
            }

        }

        /// <summary>
        /// Moves back one step without storing the current roller choice, so a change made before
        /// pressing Previous is lost.
        /// </summary>
        private void imageButtonPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                // Step 0 is the lower bound; pressing Previous there does nothing.
                if (Index > 0)
                {
                    Index--;
                    LoadForm(Index);
                }
            }
            catch (Exception oException)
            {
                MyLogging.MyLogging.LogMyState(oException, "FormFirstDeviceSetting", "imageButtonPrevious_Click()");
                MyMessageBox.MyMessageBox.ShowBox(oException.Message + " " + "imageButtonPrevious_Click()", false, System.Drawing.Color.Maroon);
            }
        }

        /// <summary>
        /// Finishes the wizard from any step: each setting that is still empty gets a default, then
        /// all of obj is saved and the form closes. Choices are only saved if Next was pressed on
        /// their step, so a change made on the current step before pressing stop is not kept.
        /// Settings that already hold a value are never overwritten here.
        /// </summary>
        private void imageButtonStop_Click(object sender, EventArgs e)
        {
            // init the variable if is still empty
            if (obj.AutoConnect.Length == 0)
                obj.AutoConnect = "Disabled";
            // The default device count is "1", which matches roller position 0 in step 2.
            if (obj.NBDevice.Length == 0)
                obj.NBDevice = "1";
            // All six device addresses get the same default address.
            if (obj.IPAddress1.Length == 0)
                obj.IPAddress1 = "192.168.169.52";
            if (obj.IPAddress2.Length == 0)
                obj.IPAddress2 = "192.168.169.52";
            if (obj.IPAddress3.Length == 0)
                obj.IPAddress3 = "192.168.169.52";
            if (obj.IPAddress4.Length == 0)
                obj.IPAddress4 = "192.168.169.52";
            if (obj.IPAddress5.Length == 0)
                obj.IPAddress5 = "192.168.169.52";
            if (obj.IPAddress6.Length == 0)
                obj.IPAddress6 = "192.168.169.52";
            if (obj.DisplayResult.Length == 0)
                obj.DisplayResult = "0";
            if (obj.DisplayBatterie.Length == 0)
                obj.DisplayBatterie = "0";
            // Language "0" is the first entry in EasyMonitorLanguage, and LoadForm maps it to
            // en-US.
            if (obj.Language.Length == 0)
                obj.Language = "0";
            if (obj.StartPanel.Length == 0)
                obj.StartPanel = "0";
            // Panel type "0" is the first entry in PanelType.
            if (obj.PanelType.Length == 0)
                obj.PanelType = "0";
            if (obj.CurveHistory.Length == 0)
                obj.CurveHistory = "0";
            if (obj.AlarmWindow.Length == 0)
                obj.AlarmWindow = "1";
            if (obj.RangeWindow.Length == 0)
                obj.RangeWindow = "1";
            if (obj.PathIsNetwork.Length == 0)
                obj.PathIsNetwork = "0";
            if (obj.USBPath.Length == 0)
                obj.USBPath = "0";
            if (obj.ShowAxeUnit.Length == 0)
                obj.ShowAxeUnit = "1";
            if (obj.RefreshMode.Length == 0)
                obj.RefreshMode = "0";

            // Everything is written in one save after the defaults are filled, so the saved file
            // has no empty values for the fields set above.
            oSettings.SaveSetting("", obj);
            // Closes the form right after saving.
            this.Close();

        }
    }
}
