/*
 * Builds a nine-column, all-string table named DRIVE and fills it from drive.xml in the running
 * assembly's folder. If that file is missing, it adds a single placeholder row instead. Each call
 * builds a new table, and nothing is cached between calls.
 */
using System;
using System.Data;
using System.Reflection;
using System.IO;


namespace Utility
{
    public class IAIDriveUtility
    {
        public IAIDriveUtility()
        {
        }
        public DataTable GetDriveSerialConfig()
        {
            DataTable drive = new DataTable();
            DataColumn colBaudRate = new DataColumn("BaudRate", System.Type.GetType("System.String"));
            DataColumn colComPort = new DataColumn("ComPort", System.Type.GetType("System.String"));
            DataColumn colParity = new DataColumn("Parity", System.Type.GetType("System.String"));
            DataColumn colProtocol = new DataColumn("Protocol", System.Type.GetType("System.String"));
            DataColumn colRetries = new DataColumn("Retries", System.Type.GetType("System.String"));
            DataColumn colStopbits = new DataColumn("Stopbits", System.Type.GetType("System.String"));
            DataColumn colTimeout = new DataColumn("Timeout", System.Type.GetType("System.String"));
            DataColumn colDatabits = new DataColumn("Databits", System.Type.GetType("System.String"));
            DataColumn colPollrelay = new DataColumn("Pollrelay", System.Type.GetType("System.String"));

            drive.Columns.Add(colBaudRate);
            drive.Columns.Add(colComPort);
            drive.Columns.Add(colParity);
            drive.Columns.Add(colProtocol);
            drive.Columns.Add(colRetries);
            drive.Columns.Add(colStopbits);
            drive.Columns.Add(colTimeout);
            drive.Columns.Add(colDatabits);
            drive.Columns.Add(colPollrelay);
            // ReadXml matches XML elements against this table name, so renaming it would stop rows
            // in the file from loading.
            drive.TableName = "DRIVE";
            string executingfolder;

            // The full path of the first module gives the folder the application runs from, and
            // the settings file is looked for there.
            executingfolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            // If the file exists but holds no matching rows, the table comes back empty rather
            // than holding the placeholder row.
            if (File.Exists(executingfolder +
                        "\\drive.xml"))
                drive.ReadXml(executingfolder + "\\drive.xml");
            else
            {
                // Every field gets the same "none" text, so a caller can spot the missing file by
                // checking any one column.
                DataRow row = drive.NewRow();
                row[colBaudRate] = "none";
                row[colComPort] = "none";
                row[colParity] = "none";
                row[colProtocol] = "none";
                row[colRetries] = "none";
                row[colStopbits] = "none";
                row[colTimeout] = "none";
                row[colDatabits] = "none";
                row[colPollrelay] = "none";
                drive.Rows.Add(row);
            }
            return drive;
        }
    }
}
