/*
 * Start of the monitor program. The localized strings come from this assembly, in the language of
 * the settings. When the settings hold no language yet (first start), the first-start wizard
 * (FormFirstDeviceSetting) runs before anything else. Then the main window runs: the press
 * station (FormConnectionServoAndPLC) for panel type "3", Lilliput GK7000-Press, else the
 * overview of up to six devices (FormMultiConnection).
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using CompactFramework.Utilities.Localization;

namespace SELDAVIK.EASYMonitor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            ResourceManager.Instance.CallingAssembly = Assembly.GetExecutingAssembly();

            clControlXML oSettings = new clControlXML();
            clControlFunction obj = new clControlFunction();
            oSettings.LoadSetting("", ref obj);
            if (obj.Language == "")
            {
                Application.Run(new FormFirstDeviceSetting());
                oSettings.LoadSetting("", ref obj);
            }
            ResourceManager.Instance.Culture = CultureOf(obj.Language);

            if (obj.PanelType == "3")
                Application.Run(new FormConnectionServoAndPLC());
            else
                Application.Run(new FormMultiConnection());
        }

        /// <summary>
        /// The culture of a language setting, the same map as the first-start wizard's:
        /// "1" French, "2" German, "3" Czech, anything else English.
        /// </summary>
        internal static CultureInfo CultureOf(string language)
        {
            if (language == "1")
                return new CultureInfo("fr-FR");
            if (language == "2")
                return new CultureInfo("de-DE");
            if (language == "3")
                return new CultureInfo("cs-CZ");
            return new CultureInfo("en-US");
        }

        /// <summary>
        /// The grids bound to the table show no empty new row under its rows, as on the terminal.
        /// Mono's grid loses its row list when the first row comes into an empty table that allows
        /// no new row (taps then select nothing), so it is allowed while that row is added. It is
        /// allowed while a row is deleted too: hiding it again moves the grids to their list's
        /// position, where a grid stayed on a deleted last row.
        /// </summary>
        internal static void HideNewRow(DataTable table)
        {
            table.DefaultView.AllowNew = false;
            table.RowChanging += (sender, e) => { if (e.Action == DataRowAction.Add && table.Rows.Count == 0) table.DefaultView.AllowNew = true; };
            table.RowChanged += (sender, e) => { if (e.Action == DataRowAction.Add) table.DefaultView.AllowNew = false; };
            table.RowDeleting += (sender, e) => table.DefaultView.AllowNew = true;
            table.RowDeleted += (sender, e) => table.DefaultView.AllowNew = false;
        }
    }
}
