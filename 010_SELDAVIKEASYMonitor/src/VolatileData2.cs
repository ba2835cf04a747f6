/*
 * Runs a background thread that repeatedly polls a connected measuring device for pending recorded
 * data and copies each chunk into a file under a target folder. The file name, action and
 * subfolder come from device objects, and the local name is built from them. The worker paces
 * itself by whether data was found. It turns repeated failures into a single warning or error
 * event, chosen by the device's heap-overflow flag. Callers must set TargetDirectory (the
 * constructor sets a default) and then call StartStoring. StopStoring or Dispose ends the loop and
 * waits for the thread.
 */
using System;
using System.IO;
using System.Threading;
using SELDAVIK.Communication;
using SELDAVIK.MP85AToolkit;
using SDO = SELDAVIK.Communication.SDO;

namespace SELDAVIK.EASYMonitor
{
  public class VolatileData2 : IDisposable
  {
    #region private members

    private const int DEFAULTPERIODLENGTH = 200;
    private int mPeriodLength = DEFAULTPERIODLENGTH;
    /// <summary>
    /// Device file name of the transfer in progress; subdirectory and part ID are re-read only when
    /// this changes, and it is cleared when reading the name fails.
    /// </summary>
    private string mCurrentFileName = "";
    /// <summary>
    /// At or above this firmware version, subdirectory and part ID come from the data-transfer
    /// objects; below it they come from the Process objects.
    /// </summary>
    private const float FRIMWAREVERSIONWITHSUBDIR = 2.1f;
    /// <summary>
    /// Whole minutes from StartTime to the next midnight, e.g. a StartTime of 22:30:00 gives 90;
    /// used to force a new date folder when the day changes.
    /// </summary>
    public int MinutesUntilNextDayStep = 0;
    #endregion // private members

    #region configuration variables

    #region DataTransfer SDO definitions

    public static readonly SDO.DefinitionUInt32 SDO_TRANSFER_MEMFREE = new SDO.DefinitionUInt32(8330, 0, SDO.Access.readonlyAccess);
    public static readonly SDO.DefinitionUInt16 SDO_TRANSFER_INIT = new SDO.DefinitionUInt16(10246, 0, SDO.Access.writeonlyAccess);

    /// <summary>
    /// Read-write: reading gives the pending chunk length, and writing 0 acknowledges that the
    /// chunk was stored.
    /// </summary>
    public static readonly SDO.DefinitionUInt16 SDO_TRANSFER_LENGTH = new SDO.DefinitionUInt16(10266, 1, SDO.Access.readwriteAccess);
    /// <summary>
    /// Template with length 0; StoreChunkToFile clones it and sets the real length before each
    /// read.
    /// </summary>
    public static readonly SDO.DefinitionString SDO_TRANSFER_DATA = new SDO.DefinitionString(10266, 2, SDO.Access.readonlyAccess, 0);
    public static readonly SDO.DefinitionUInt16 SDO_TRANSFER_FILEACTION = new SDO.DefinitionUInt16(10266, 3, SDO.Access.readonlyAccess);
    public static readonly SDO.DefinitionString SDO_TRANSFER_FILENAME = new SDO.DefinitionString(10266, 4, SDO.Access.readonlyAccess, 31);
    public static readonly SDO.DefinitionString SDO_PARTID = new SDO.DefinitionString(10266, 5, SDO.Access.readonlyAccess, 59);
    /// <summary>
    /// Same entry as SDO_PARTID with a shorter maximum length; used when reading with the longer
    /// definition throws.
    /// </summary>
    public static readonly SDO.DefinitionString SDO_PARTID_V1 = new SDO.DefinitionString(10266, 5, SDO.Access.readonlyAccess, 30);
    public static readonly SDO.DefinitionString SDO_DATASUBDIR = new SDO.DefinitionString(10266, 6, SDO.Access.readonlyAccess, 31);  // FW >=2.1

    #endregion // DataTransfer SDO definitions

    /// <summary>
    /// Passed to DataTransferInterruptWarning when a transfer pass fails and the heap-overflow flag
    /// is not set.
    /// </summary>
    public class DataTransferInterruptWarningException : ApplicationException
    {
      public DataTransferInterruptWarningException(Exception innerException) : base(innerException.Message, innerException)
      {
      }
    }
    /// <summary>
    /// Passed to DataTransferInterruptError when a transfer pass fails while the device reports a
    /// heap overflow.
    /// </summary>
    public class DataTransferInterruptErrorException : ApplicationException
    {
      public DataTransferInterruptErrorException(Exception innerException) : base(innerException.Message, innerException)
      {
      }
    }
    public delegate void NotificationExceptionEventHandler(Exception exc);
    public event NotificationExceptionEventHandler DataTransferInterruptWarning;
    public event NotificationExceptionEventHandler DataTransferInterruptError;

    /// <summary>
    /// Part ID and subdirectory cached for mCurrentFileName; each falls back to empty when its read
    /// fails.
    /// </summary>
    private string mPartID = "";
    private string mSubDirectory = "";


    /// <summary>
    /// Every X minutes auto create a Datetime subdirectory
    /// </summary>
    private int mAutoCreate_DateTimeSubdir_TimeSpan = 5;
    /// <summary>
    /// Interval in minutes between date/time folders; Int32.MaxValue turns them off, and 1440 gives
    /// one date-only folder per day.
    /// </summary>
    public int AutoCreate_DateTimeSubdir_TimeSpan
    {
      get { return mAutoCreate_DateTimeSubdir_TimeSpan; }
      set 
      { 
        // Clearing StartTime makes the next idle pass recompute the folder name and midnight
        // countdown from the current time.
        mAutoCreate_DateTimeSubdir_TimeSpan = value;
        // Starttime neu setzen
        StartTime = DateTime.MinValue;
      }

    }

    /// <summary>
    /// Number of files in a subdir before auto creating new
    /// </summary>
    private int mAutoCreate_DateTimeSubdir_NumFiles = Int32.MaxValue;
    public int AutoCreate_DateTimeSubdir_NumFiles
    {
      get { return mAutoCreate_DateTimeSubdir_NumFiles; }
      set { mAutoCreate_DateTimeSubdir_NumFiles = value; }
    }


    /// <summary>
    /// Relative folder placed between the subdirectory and the file name, in the form
    /// yyyyMMdd\HHmm\ or yyyyMMdd\ with a trailing backslash, or empty when turned off.
    /// </summary>
    private string AutoCreatedDirName ="";
    /// <summary>
    /// AutoCreatedDirName at the new-file chunk of the file in transfer; its later chunks go there.
    /// </summary>
    private string mFileDirName = "";
    private DateTime StartTime = DateTime.MinValue ;

    internal MP85 Connection
    {
      get { return mConnection; }
      set { mConnection = value; }
    }
    /// <summary>
    /// Subscribes to connection state changes so cached device data is dropped on disconnect;
    /// assigning TargetDirectory creates the default data folder.
    /// </summary>
    public VolatileData2(ref MP85 Connection)
    {
      mConnection = Connection;
      mConnection.Connection.ConnectionStateChanged += new SELDAVIK.Communication.SDOOverX.NotificationBooleanEventHandler(mConnection_ConnectionStateChanged);
      TargetDirectory = SELDAVIK.Common.Types.Common.GetDefaultDataPath();
    }

    /// <summary>
    /// On disconnect the cached firmware version is cleared, so a device connected later has its
    /// version read again.
    /// </summary>
    private void mConnection_ConnectionStateChanged(Communication.SDOOverX Connection, bool Value)
    {
      if (Value == false)
      {
        ClearCaches();
      }
    }

    private void ClearCaches()
    {
      mFirmWareVersion = 0.0f;
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public uint MemFree
    {
      get
      {
        return mConnection.Connection.ReadSDO(SDO_TRANSFER_MEMFREE);
      }
    }
    private float mFirmWareVersion = 0.0f;
    /// <summary>
    /// Reads the version string only while the cache is 0, skips leading letters, keeps the
    /// characters before the next letter, and parses them with '.' as separator regardless of
    /// culture; e.g. "2.1b" and "V2.1b" give 2.1. A parse exception goes to the caller.
    /// </summary>
    private float FirmWareVersion
    {
      get
      {
        int Idx = 0;
        try
        {
          if (mFirmWareVersion == 0.0f)
          {
            string Version = mConnection.Connection.ReadSDO(MP85.SDO_FIRMWAREVERSION);
            int Start = 0;
            while (Start < Version.Length && char.IsLetter(Version[Start]))
              Start++;
            Version = Version.Substring(Start);
            System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";
            foreach (char CHR in Version)
            {
              if (char.IsLetter(CHR) )
              {
                break;
              }
              Idx++;
            }
            mFirmWareVersion = float.Parse(Version.Substring(0, Idx), nfi);
          }
          return mFirmWareVersion;
        }
        catch (Exception exc)
        {
          throw exc;
        }
      }
    }
    /// <summary>
    /// Tries the longer part ID definition first and falls back to the shorter one if that read
    /// throws.
    /// </summary>
    public string PartID
    {
      get
      {
        string lPartID = "";
        try
        {
          lPartID = mConnection.Connection.ReadSDO(SDO_PARTID);
        }
        catch (Exception)
        {
          lPartID = mConnection.Connection.ReadSDO(SDO_PARTID_V1);
        }
        return lPartID;
      }
    }

    public string SubDirectory
    {
      get
      {
        return mConnection.Connection.ReadSDO(SDO_DATASUBDIR);
      }
    }

    /// <summary>
    /// True only when the DR_HEAP_OVERFLOW bit is set in the device error word; a failed read
    /// counts as false, so the worker raises a warning rather than an error.
    /// </summary>
    public bool HeapFull
    {
      get
      {
        try
        {
          Process.enError Error = (Process.enError)mConnection.Connection.ReadSDO(Process.SDO_ERROR);
          if ((Error & Process.enError.DR_HEAP_OVERFLOW) != 0)
          {
            return true;
          }
          return false;
        }
        catch (Exception)
        {
          return false;
        }
      }
    }

    public int PeriodLength
    {
      get { return mPeriodLength; }
      set { mPeriodLength =  value; }
    }

    private string mTargetDirectory;
    public string TargetDirectory
    {
      get { return mTargetDirectory; }
      // The folder is created before the value is stored, so a failing path leaves the previous
      // target in place.
      set
      {
        try
        {
          System.IO.Directory.CreateDirectory(value);
          mTargetDirectory = value;
        }
        catch (Exception exc)
        {
          throw exc;
        }
      }
    }

    /// <summary>
    /// While set, each worker pass first sleeps 20 seconds and then still polls the device.
    /// </summary>
    private bool mInhibitSaveToFile = false;
    public bool InhibitSaving
    {
      get { return mInhibitSaveToFile; }
      set { mInhibitSaveToFile = value; }
    }

    public Exception StoreWorkerException
    {
      get { return mStoreWorkerExc; }
    }
    #endregion // configuration variables
    #region worker control variables

    protected MP85 mConnection;
    /// <summary>
    /// mStopWorker is checked once per loop pass; mIsAlive is set by StartStoring and cleared in
    /// the worker's finally block.
    /// </summary>
    private Thread mThreadStoreWorker;
    private bool mStopWorker;
    private bool mIsAlive;
    /// <summary>
    /// Make sure each event fires only once per run of consecutive failed passes; a successful pass
    /// resets both.
    /// </summary>
    private bool mInterruptWarningFired = false;
    private bool mInterruptErrorFired = false;

    /// <summary>
    /// Gets the local file name when a file is started or appended to (actions 1 and 3), and an
    /// empty string after each pass.
    /// </summary>
    public SELDAVIK.Common.Types.ProgressMessageCallback mWorkerCallback = null;
    
    public bool IsStoring
    {
      get
      {
        if (mThreadStoreWorker == null)
        {
          return false;
        }
        return mIsAlive ; 
      }
    }
    #endregion // worker control variables

    #region implement IDisposable

    public void Dispose()
    {
      StopStoring();
    }
    #endregion // implement

    #region public functions

    /// <summary>
    /// Stores the files of the device that frm shows while frm is open, as the settings of
    /// FormDataStorage say: under "\Hard Disk" with the USB path, else under the data folder
    /// (frm.LastFolder, which starts as the settings' Path or the default data folder), in a folder
    /// per day.
    /// </summary>
    public static VolatileData2 StoreFor(FormMain frm, MP85 Device)
    {
      clControlFunction obj = new clControlFunction();
      new clControlXML().LoadSetting("", ref obj);
      VolatileData2 data = new VolatileData2(ref Device);
      frm.LastFolder = obj.Path.Length > 0 ? obj.Path : data.TargetDirectory;
      data.AutoCreate_DateTimeSubdir_TimeSpan = 1440; //One day
      // now and on the idle passes: the folder chosen since in FormDataStorage
      SELDAVIK.Common.Types.ProgressMessageCallback follow = delegate(string name)
      {
        string folder = obj.USBPath == "1" ? "\\Hard Disk" : frm.LastFolder;
        if (name == "" && !string.IsNullOrEmpty(folder) && folder != data.TargetDirectory)
        {
          data.TargetDirectory = folder;
        }
      };
      follow("");
      data.StartStoring(follow);
      frm.Disposed += delegate { data.StopStoring(); };
      return data;
    }

    public void StartStoring()
    {
      // without callback
      StartStoring(null);
    }
    [System.Runtime.InteropServices.ComVisible(false)]
    public void StartStoring(SELDAVIK.Common.Types.ProgressMessageCallback WorkerCallback)
    {
      this.mWorkerCallback = WorkerCallback;
      if (IsStoring == false)
      {
        mStopWorker = false;
        // Worker-Thread erzeugen
        mThreadStoreWorker = new Thread(StoreWorker);
        mThreadStoreWorker.Start();
        mThreadStoreWorker.Name = "VolatileData";
        mThreadStoreWorker.IsBackground = true;
        mIsAlive = true;
      }
    }

    /// <summary>
    /// Blocks until the current pass ends, which may include the 20-second inhibit sleep and device
    /// reads.
    /// </summary>
    public void StopStoring()
    {
      if (IsStoring == true)
      {
        mStopWorker = true;
        mThreadStoreWorker.Join();
      }

    }
    #endregion // public functions

    #region Worker

    Exception mStoreWorkerExc = null;
    /// <summary>
    /// Poll loop: transfer one chunk if connected, sleep 400 ms when nothing came back or 40 ms
    /// after a chunk so a backlog drains quickly, and repeat until mStopWorker is set.
    /// </summary>
    private void StoreWorker()
    {
      uint Length = 0;
      try
      {
        mStoreWorkerExc = null;
        do
        {
          try
          {

            if (InhibitSaving == true)
            {
              Thread.Sleep(20000);
            }
            // connected ?
            if (mConnection.IsConnected == true)
            {
              Length = StoreChunkToFile(mTargetDirectory);
            }
            else
            {
              Length = 0;
            }

            if (Length == 0)
            {
              Thread.Sleep(400);
            }
            else
              Thread.Sleep(40);

            mInterruptWarningFired = false;
            mInterruptErrorFired = false;
          }
          catch (Exception exc)
          {
            // Failures are classified by the heap-overflow flag, and each event is raised only if
            // a handler is attached and it has not yet fired in this run of failures.
            try
            {
              if (HeapFull == true)
              {
                if (mInterruptErrorFired == false )
                {
                  if (DataTransferInterruptError != null)
                  {
                    DataTransferInterruptErrorException MyExc = new DataTransferInterruptErrorException(exc);
                    DataTransferInterruptError(MyExc);
                  }
                  mInterruptErrorFired = true;
                }

              }
              else
              {
                if (mInterruptWarningFired == false)
                {
                  if (DataTransferInterruptWarning != null)
                  {
                    DataTransferInterruptWarningException MyExc = new DataTransferInterruptWarningException(exc);
                    DataTransferInterruptWarning(MyExc);
                  }
                  mInterruptWarningFired = true;
                }

              }
            }
            catch (Exception internalExc)
            {
              // If the classification or a handler throws, the message is shown in a box directly
              // from the worker thread.
              MyMessageBox.MyMessageBox.ShowBox(internalExc.Message, true, System.Drawing.Color.Maroon);
            }
            finally
            {
              // Short pause before the next attempt so a persistent failure does not spin.
              Thread.Sleep(50);
            }
          }
        }
        while (mStopWorker == false);
      }
      catch (ThreadAbortException)
      {
        mStoreWorkerExc = null;
      }
      finally
      {
        mIsAlive = false;
      }

    }
    #endregion // Worker

    #region private functions

    /// <summary>
    /// Rejects rooted paths, anything containing a colon, and any segment of two or more characters
    /// made only of dots and spaces. E.g. "a\..\b" fails while "a\.\b" and the empty string pass.
    /// </summary>
    private static bool IsRelativeBelowBase(string relativePath)
    {
      if (Path.IsPathRooted(relativePath) || relativePath.IndexOf(':') >= 0)
      {
        return false;
      }
      foreach (string part in relativePath.Split('\\', '/'))
      {
        string name = part.Trim();
        if (name.Length > 1 && name.Trim('.', ' ').Length == 0)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Read VolatileData from device and store it into file
    /// </summary>
    /// <param name="TargetDirectory"></param>
    /// <returns>Transferred bytes</returns>
    public uint StoreChunkToFile(string TargetDirectory)
    {
      ushort Length = 0;
      ushort FileAction = 0;
      string PartID;
      SDO.DefinitionString myDefinition;
      string Data, subDirectory;

      // parse file- name and extension out of device path
      char[] sep = { '.' };

      try
      {
        // Anzahl auszulesende Daten
        Length = mConnection.Connection.ReadSDO(SDO_TRANSFER_LENGTH);

        if (Length > 0)
        {
          try
          {
            // Dateiname
            string FileName = mConnection.Connection.ReadSDO(SDO_TRANSFER_FILENAME);

            // Dateiaktion
            FileAction = mConnection.Connection.ReadSDO(SDO_TRANSFER_FILEACTION);

            if (mCurrentFileName != FileName)
            {
              // aktueller DatenSubdir
              try
              {
                // A failure reading the firmware version is caught here too, leaving the
                // subdirectory empty.
                if (FirmWareVersion >= FRIMWAREVERSIONWITHSUBDIR)
                {
                  mSubDirectory = mConnection.Connection.ReadSDO(SDO_DATASUBDIR);
                }
                else
                {
                  mSubDirectory = mConnection.Connection.ReadSDO(Process.SDO_CURRDATASUBDIR);
                }
              }
              catch (Exception)
              {
                mSubDirectory = "";
              }

              // part ID
              try
              {
                if (FirmWareVersion >= FRIMWAREVERSIONWITHSUBDIR)
                {
                  try
                  {
                    mPartID = mConnection.Connection.ReadSDO(SDO_PARTID);
                  }
                  catch (Exception)
                  {
                    mPartID = mConnection.Connection.ReadSDO(SDO_PARTID_V1);
                  }
                }
                else
                {
                  mPartID = mConnection.Connection.ReadSDO(Process.SDO_CURRPARTID);
                }
              }
              catch (Exception)
              {
                mPartID = "";
              }
             
              mCurrentFileName = FileName;
            }
          }
          catch (Exception)
          {
            // Clearing the cached name makes this call return 0, and the next call re-reads name,
            // subdirectory and part ID.
            mCurrentFileName = "";
          }

          if (mCurrentFileName.Length == 0)
          {
            return 0;
          }

          string Prefix;
          if (mPartID.Length > 0)
          {
            Prefix = mPartID + "__";
          }
          else
          {
            Prefix = "";
          }
          // The device name must contain a dot, because the second piece is indexed. E.g.
          // "REC01.C85" on device ID 7 becomes "REC01_007.C85.tmp", and with part ID P1 it becomes
          // "P1__REC01_007.C85.tmp".
          string[] NameParts = mCurrentFileName.Split(sep);

          if ((NameParts[1] == "C85") | (NameParts[1] == "D85" ))
          {
            PartID = NameParts[0] + "_" + mConnection.Connection.ID.ToString("000") +
                            "." + NameParts[1] + ".tmp";
          }
          else
          {
            PartID = NameParts[0] + "_" + mConnection.Connection.ID.ToString("000") +
                           "." + NameParts[1] ;
          }

          if (Prefix != "")
          {
            PartID = Prefix + PartID;

          }
          // Keeps both device-supplied parts inside TargetDirectory; the IOException reaches the
          // worker as an interrupted transfer.
          if (!IsRelativeBelowBase(mSubDirectory) || !IsRelativeBelowBase(PartID))
          {
            throw new IOException();
          }

          if (mSubDirectory != "")
          {
            subDirectory = TargetDirectory + @"\" + mSubDirectory;
          }
          else
          {
            subDirectory = TargetDirectory;
          }

          // Sicherstellen dass der Dir-Name existiert
          try
          {
            System.IO.Directory.CreateDirectory(subDirectory);
          }
          catch (Exception)
          {
            throw new DirectoryNotFoundException();
          }

          // Only 1 (new), 3 (append) and 2 (append and close) are handled; any other value returns
          // without reading or acknowledging, so the same length is seen on the next pass.
          if ((FileAction != 1) && (FileAction != 2) && (FileAction != 3))
          {
            return 0;
          }
          // hier mal den Rückruff wegen Diagnose etwas breiter gestalten
          if (FileAction == 1 || FileAction ==3)
          {
            //  Callback um Dateinamen zu melden
            if (mWorkerCallback != null)
            {
              try
              {
                mWorkerCallback(PartID);
              }
              catch (Exception)
              {
              }
            }
          }

          try   // finally
          {
            // Cloning keeps the shared static definition unchanged while the length is set to this
            // chunk's size.
            myDefinition = (SDO.DefinitionString)((SDO.Definition)SDO_TRANSFER_DATA).Clone();
            myDefinition.Length = (uint)Length;
            Data = mConnection.Connection.ReadSDO(myDefinition);

            switch (FileAction)
            {
              case 2:
                // Append and close file
                FileInfo MyInfo = new FileInfo(subDirectory + @"\" + mFileDirName + PartID);
                // Appends only to an existing file; if it is missing, writing 0 to the init object
                // restarts the device transfer instead of acknowledging the chunk.
                if (MyInfo.Exists == true)
                {
                  StreamWriter SW = File.AppendText(subDirectory + @"\" + mFileDirName + PartID) ;
                  SW.Write(Data);
                  SW.Close();
                  // Acknowledging after the file is closed means a failed write leaves the chunk
                  // pending on the device.
                  mConnection.Connection.WriteSDO(SDO_TRANSFER_LENGTH, (ushort)0);
                }
                else
                {
                  mConnection.Connection.WriteSDO(SDO_TRANSFER_INIT, (ushort)0);
                }
                
                break;
              case 3:
                // Append
                FileInfo MyInfo2 = new FileInfo(subDirectory + @"\" + mFileDirName + PartID);
                if (MyInfo2.Exists == true)
                {
                  StreamWriter SW2 = File.AppendText(subDirectory + @"\" + mFileDirName + PartID);
                  SW2.Write(Data);
                  SW2.Close();
                  mConnection.Connection.WriteSDO(SDO_TRANSFER_LENGTH, (ushort)0);
                }
                else
                {
                  mConnection.Connection.WriteSDO(SDO_TRANSFER_INIT, (ushort)0);
                }

                break;
              case 1:
                // New
                mFileDirName = AutoCreatedDirName;
                string dir = subDirectory + @"\" + AutoCreatedDirName;
                try
                {
                  System.IO.Directory.CreateDirectory(dir);
                }
                catch (Exception)
                {
                  throw;
                }

                StreamWriter SW1 = new StreamWriter(Path.Combine(Path.Combine(subDirectory, AutoCreatedDirName), PartID));
                SW1.Write(Data);
                SW1.Close();
                mConnection.Connection.WriteSDO(SDO_TRANSFER_LENGTH, (ushort)0);

                break;
            }
            // After the closing chunk of a C85 or D85 file, the .tmp file is copied over the name
            // without ".tmp" and then deleted.
            if (FileAction == 2)
            {
              // Schlusszeichen aus filename entfernen
              if (PartID.IndexOf(".C85") > -1 || PartID.IndexOf(".D85") > -1)
              {
                FileInfo MyInfo3 = new FileInfo(subDirectory + @"\" + mFileDirName + PartID);
                if (MyInfo3.Exists == true)
                {
                  File.Copy(subDirectory + @"\" + mFileDirName + PartID, subDirectory + @"\" + mFileDirName + PartID.Replace(".tmp", ""), true);
                  File.Delete(subDirectory + @"\" + mFileDirName + PartID);
                }
              }
            }

          }
          catch (Exception exc)
          {
            throw exc;
          }
          finally
          {
            // Abschluss-Aktion des Rückrufs
            if (mWorkerCallback != null)
            {
              try
              {
                mWorkerCallback("");
              }
              catch (Exception)
              {
              }
            }

          }

        }
        else  // Länge abfragen
        {
          // Immer mal wieder etwas Pfad erzeugen, auch wenn gerade kein Recording läuft
          try
          {
            // Folder rotation is evaluated only on passes with no pending data; the first such
            // pass starts the interval and the midnight countdown.
            if (StartTime == DateTime.MinValue) // first entry
            {
              StartTime = DateTime.Now;
              TimeSpan tsDayEnd = new TimeSpan(24, 00, 00);
              TimeSpan tsStart = new TimeSpan(StartTime.Hour, StartTime.Minute, StartTime.Second);
              TimeSpan tsDelta = tsDayEnd - tsStart;

              this.MinutesUntilNextDayStep = (int)tsDelta.TotalMinutes;

              if (AutoCreate_DateTimeSubdir_TimeSpan != Int32.MaxValue)
              {
                if (AutoCreate_DateTimeSubdir_TimeSpan == 1440)
                  AutoCreatedDirName = DateTime.Now.ToString("yyyyMMdd") + "\\";
                else
                  AutoCreatedDirName = DateTime.Now.ToString("yyyyMMdd") + "\\" + DateTime.Now.ToString("HHmm") + "\\";
              }
              else
              {
                AutoCreatedDirName = "";
              }
            }

            // Rotates when the elapsed whole minutes reach the interval or the midnight countdown.
            // E.g. with a 5-minute interval and a start at 23:58:00, the countdown is 2, so
            // rotation happens at midnight into the new date's folder.
            if ((int)(DateTime.Now - StartTime).TotalMinutes >= AutoCreate_DateTimeSubdir_TimeSpan || 
              (int)(DateTime.Now - StartTime).TotalMinutes >= this.MinutesUntilNextDayStep)   // now new directory
            {
              if (AutoCreate_DateTimeSubdir_TimeSpan != Int32.MaxValue)
              {
                if (AutoCreate_DateTimeSubdir_TimeSpan == 1440)
                  AutoCreatedDirName = DateTime.Now.ToString("yyyyMMdd") + "\\";
                else
                  AutoCreatedDirName = DateTime.Now.ToString("yyyyMMdd") + "\\" + DateTime.Now.ToString("HHmm") + "\\";
                StartTime = DateTime.Now;

                TimeSpan tsDayEnd = new TimeSpan(24, 00, 00);
                TimeSpan tsStart = new TimeSpan(StartTime.Hour, StartTime.Minute, StartTime.Second);
                TimeSpan tsDelta = tsDayEnd - tsStart;

                this.MinutesUntilNextDayStep = (int)tsDelta.TotalMinutes;
              }
              else
              {
                AutoCreatedDirName = "";
              }
            }
          }
          catch
          {
          }


          // Immer das Worker Event auslösen (zwecks Messe löschen + MemFree)

          if (mWorkerCallback != null)
          {
            // Fired on every idle pass so the receiver can refresh, for instance through MemFree.
            try
            {
              mWorkerCallback("");
            }
            catch (Exception)
            {
            }
          }
        }
        // The length read at the start of the call, or 0 when nothing was pending.
        return Length;
      }
      catch (Exception exc)
      {
        throw exc;
      }
    }
    #endregion // private functions
  }
}
