/*
 * The program's settings. clControlFunction holds every setting as a string, "" meaning "not set
 * yet"; clControlXML reads and writes it as one XML file. An empty path selects the default file
 * EasyMonitor.xml beside the executable. Each public string field of clControlFunction is one
 * element of the root element <Settings>, named after the field; an element that is missing
 * leaves the field at its initial value, and a file that is missing leaves every field so.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace SELDAVIK.EASYMonitor
{
    /// <summary>
    /// Every setting of the program, as text.
    /// </summary>
    public class clControlFunction
    {
        public string Language = "";
        /// <summary>
        /// Read with int.Parse by Data storage and Terminal IP, so it starts at "0", the wizard's default.
        /// </summary>
        public string PanelType = "0";
        public string NBDevice = "";
        public string AutoConnect = "";
        public string AutoConnect1 = "";
        public string AutoConnect2 = "";
        public string AutoConnect3 = "";
        public string AutoConnect4 = "";
        public string AutoConnect5 = "";
        public string AutoConnect6 = "";
        public string IPAddress1 = "";
        public string IPAddress2 = "";
        public string IPAddress3 = "";
        public string IPAddress4 = "";
        public string IPAddress5 = "";
        public string IPAddress6 = "";
        /// <summary>
        /// Read with int.Parse on every paint of the result panels, so they start at "0".
        /// </summary>
        public string ResultTypeLeft = "0";
        public string ResultTypeRight = "0";
        public string ResultValueLeft = "0";
        public string ResultValueRight = "0";
        /// <summary>
        /// Index into LoginTimeLimit, read with int.Parse.
        /// </summary>
        public string LoginTime = "0";
        public string Password = "";
        public string Path = "";
        /// <summary>
        /// Read with Int32.Parse by Data storage, so they start at "0".
        /// </summary>
        public string USBPath = "0";
        public string PathIsNetwork = "0";
        public string NetworkPath = "";
        public string NetworkLogin = "";
        public string NetworkPassword = "";
        public string DisplayResult = "";
        public string DisplayBatterie = "";
        public string StartPanel = "";
        public string CurveHistory = "";
        public string AlarmWindow = "";
        public string RangeWindow = "";
        public string ShowAxeUnit = "";
        public string RefreshMode = "";
        public string ForceFixedZoomOnStartup = "";
        public string FixedZoomTLX = "";
        public string FixedZoomTLY = "";
        public string FixedZoomBRX = "";
        public string FixedZoomBRY = "";
    }

    /// <summary>
    /// Loads and saves a clControlFunction as XML.
    /// </summary>
    public class clControlXML
    {
        /// <summary>
        /// The default settings file, beside the executable.
        /// </summary>
        public static string DefaultFile
        {
            get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "EasyMonitor.xml"); }
        }

        private static string FileOf(string path)
        {
            return path == null || path.Length == 0 ? DefaultFile : path;
        }

        /// <summary>
        /// Fills obj from the file; fields the file does not hold keep their value.
        /// </summary>
        public void LoadSetting(string path, ref clControlFunction obj)
        {
            string file = FileOf(path);
            if (!File.Exists(file))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            foreach (FieldInfo field in typeof(clControlFunction).GetFields())
            {
                XmlNode node = doc.DocumentElement[field.Name];
                if (node != null)
                    field.SetValue(obj, node.InnerText);
            }
        }

        /// <summary>
        /// Writes every field of obj to the file.
        /// </summary>
        public void SaveSetting(string path, clControlFunction obj)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Settings");
            doc.AppendChild(root);
            foreach (FieldInfo field in typeof(clControlFunction).GetFields())
            {
                XmlElement element = doc.CreateElement(field.Name);
                string value = (string)field.GetValue(obj);
                if (!string.IsNullOrEmpty(value))
                    element.InnerText = value;
                root.AppendChild(element);
            }
            doc.Save(FileOf(path));
        }
    }
}
