/*
 * Small helper over Microsoft.Win32.Registry (kept in files by Mono): the key BaseRegistryKey\SubKey
 * is opened for every call. Read gives a value as text, or null when the key or value is missing;
 * Write creates the key when needed. With ShowError set, a failure is shown in a message box,
 * otherwise it is only logged; a failed call returns null, false or 0.
 */
using System;
using System.Drawing;
using Microsoft.Win32;

namespace Utility.ModifyRegistry
{
    public class ModifyRegistry
    {
        public bool ShowError = false;
        public string SubKey = "SOFTWARE\\" + System.Windows.Forms.Application.ProductName.ToUpper();
        public RegistryKey BaseRegistryKey = Registry.LocalMachine;

        public string Read(string KeyName)
        {
            try
            {
                using (RegistryKey sk = BaseRegistryKey.OpenSubKey(SubKey))
                {
                    if (sk == null)
                        return null;
                    object value = sk.GetValue(KeyName);
                    return value == null ? null : value.ToString();
                }
            }
            catch (Exception e)
            {
                ShowErrorMessage(e, "Reading registry " + KeyName);
                return null;
            }
        }

        public bool Write(string KeyName, object Value)
        {
            try
            {
                using (RegistryKey sk = BaseRegistryKey.CreateSubKey(SubKey))
                    sk.SetValue(KeyName, Value);
                return true;
            }
            catch (Exception e)
            {
                ShowErrorMessage(e, "Writing registry " + KeyName);
                return false;
            }
        }

        public int ValueCount()
        {
            try
            {
                using (RegistryKey sk = BaseRegistryKey.OpenSubKey(SubKey))
                    return sk == null ? 0 : sk.ValueCount;
            }
            catch (Exception e)
            {
                ShowErrorMessage(e, "Retrieving values of " + SubKey);
                return 0;
            }
        }

        private void ShowErrorMessage(Exception e, string Title)
        {
            MyLogging.MyLogging.LogMyState(e, "ModifyRegistry", Title);
            if (ShowError)
                MyMessageBox.MyMessageBox.ShowBox(e.Message, Title, false, Color.Maroon);
        }
    }
}
