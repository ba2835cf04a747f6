/*
 * "Saved data": browser of the measurement files on the device's card or in the local data
 * folder, parent of FormCardExplorer and FormCurveHistoryStat. Its job is finished by issue 20
 * (data storage and saved data); until then only the members those two forms use are here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SELDAVIK.EASYMonitor
{
    public partial class FormCurveHistory : Form
    {
        /// <summary>
        /// Source of the files: 0 the device's card, 1 the local folder DataStoragePathOrigine.
        /// </summary>
        public ComboBox comboBoxReadSource;
        public string DataStoragePathOrigine = "";
        public DataGrid dataGridResult;
        /// <summary>
        /// The records of the result file, one array of fields each; CanBaseLine holds the field
        /// keys that IndexFromCAN looks up.
        /// </summary>
        public List<string[]> ResultFileInArray = new List<string[]>();
        public string[] CanBaseLine = new string[0];
        public bool EasySwitchType;
        public string FileName = "";

        public FormCurveHistory()
        {
            throw new NotImplementedException("issue 20: FormCurveHistory");
        }

        public int ListDirectory2(string path, out string[] files)
        {
            throw new NotImplementedException("issue 20: FormCurveHistory");
        }

        public uint GetFileSize2(string path)
        {
            throw new NotImplementedException("issue 20: FormCurveHistory");
        }

        public uint GetFileDate2(string path)
        {
            throw new NotImplementedException("issue 20: FormCurveHistory");
        }

        public int IndexFromCAN(string[] baseLine, string key)
        {
            throw new NotImplementedException("issue 20: FormCurveHistory");
        }
    }
}
