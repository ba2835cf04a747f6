/*
 * Appends one timestamped line per call to a text log in the folder the executing assembly was
 * loaded from. Both methods follow the same steps: build the folder path, delete the log if it is
 * over 10,000,000 bytes, open it for appending in ASCII, write "* time | a | b | c", and close it
 * in a finally block. No state is kept between calls.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;

namespace MyLogging
{
    class MyLogging
    {
        public static void LogMyState(Exception exc, string OrigineForm, string OrigineVoid)
        {
            StreamWriter sw = null;

            string sCheminDeBase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
            try
            {
                // correction du log
                if (File.Exists(sCheminDeBase + "EasyMonitorLog.txt"))
                {
                    // Get File Info
                    FileInfo fi = new FileInfo(sCheminDeBase + "EasyMonitorLog.txt");
                    // test taille du fichier supérieure à 10 Mo
                    if(fi.Length > 10000000)
                        File.Delete(sCheminDeBase + "EasyMonitorLog.txt");
                }
                // Ecriture du fichier Log
                if (Directory.Exists(sCheminDeBase))
                {
                    // Reached only when the folder exists; otherwise nothing is written and sw
                    // stays null. The size check runs before the write, so the file can pass the
                    // limit by one entry, and a file of exactly 10,000,000 bytes is kept.
                    sw = new StreamWriter(sCheminDeBase + "EasyMonitorLog.txt", true, System.Text.Encoding.ASCII);
                    // exc must not be null, since exc.Message would throw after the file is
                    // opened; the finally block still closes it. ASCII writes any non-ASCII
                    // character as '?'.
                    sw.WriteLine("* " + System.DateTime.Now.ToString() + " | " + exc.Message + " | " + OrigineForm + " | " + OrigineVoid);
                }
            }
            finally
            {
                // close the log file
                if (sw != null)
                {
                    // Close flushes the appended line to the file.
                    sw.Close();
                    sw = null;
                }
            }

        }
        public static void LogMyInformation(string text, string text2, string text3)
        {
            StreamWriter sw = null;

            string sCheminDeBase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
            try
            {
                // correction du log
                if (File.Exists(sCheminDeBase + "EasyMonitorLog.txt"))
                {
                    // Get File Info
                    FileInfo fi = new FileInfo(sCheminDeBase + "EasyMonitorLog.txt");
                    // test taille du fichier supérieure à 10 Mo
                    if (fi.Length > 10000000)
                        File.Delete(sCheminDeBase + "EasyMonitorLog.txt");
                }
                // Ecriture du fichier Log
                if (Directory.Exists(sCheminDeBase))
                {
                    sw = new StreamWriter(sCheminDeBase + "EasyMonitorLog.txt", true, System.Text.Encoding.ASCII);
                    // Same line format as LogMyState, with text in place of the exception message.
                    sw.WriteLine("* " + System.DateTime.Now.ToString() + " | " + text + " | " + text2 + " | " + text3);
                }
            }
            finally
            {
                // close the log file
                if (sw != null)
                {
                    sw.Close();
                    sw = null;
                }
            }

        }
    }
}
