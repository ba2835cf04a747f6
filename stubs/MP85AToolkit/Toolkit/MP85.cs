/*
 * Stand-in for the device library's device proxy (SELDAVIK.MP85AToolkit.MP85), not the
 * original. Connect("127.0.0.x", 4020) reaches the simulated device x of this machine; any other
 * address or port waits for the read timeout and fails with a SocketException (TimedOut), as an
 * unreachable device does, sending nothing on the network. Several clients may hold a device;
 * ConnectSupersede drops the others, which lose their connection. The object model (channels,
 * evaluation, process, I/O, card) reads and writes the device's active parameter set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using SELDAVIK.Communication;
using SELDAVIK.Communication.SDO;
using SELDAVIK.MP85AToolkit.Simulation;

namespace SELDAVIK.MP85AToolkit
{
    public class MP85
    {
        public const ushort Port = 4020;

        /// <summary>Process-state bits by their older names.</summary>
        public static class enProcessState
        {
            public static readonly Process.enState psREADY_FOR_EVAL = Process.enState.Complete;
            public static readonly Process.enState psCURVE_OK = Process.enState.SuccessfulResult;
        }

        public static readonly DefinitionString SDO_FIRMWAREVERSION = new DefinitionString(0x100A, 0, Access.READ, 16);
        public static readonly DefinitionUInt16 SDO_AMPLIFIERTYPE = new DefinitionUInt16(0x2081, 0, Access.READ);

        readonly SDOOverX mConnection = new SDOOverX();
        readonly MeasuringChannel mChannelX, mChannelY;
        readonly Evaluation mEvaluation;
        readonly Process mProcess;
        readonly DigitalIO mDigitalIO;
        readonly ProcessFiles mProcessFiles;

        public MP85()
        {
            mChannelX = new MeasuringChannel(this, true);
            mChannelY = new MeasuringChannel(this, false);
            mEvaluation = new Evaluation(this);
            mProcess = new Process(this);
            mDigitalIO = new DigitalIO(this);
            mProcessFiles = new ProcessFiles(this);
        }

        #region connection

        public SDOOverX Connection { get { return mConnection; } }

        public bool IsConnected { get { return mConnection.IsOpen; } }

        public void Connect(string ip)
        {
            Connect(ip, Port);
        }

        public void Connect(string ip, ushort port)
        {
            Open(ip, port, false);
        }

        /// <summary>Connects even when another client holds the device; that client loses it.</summary>
        public void ConnectSupersede(string ip)
        {
            Open(ip, Port, true);
        }

        public void Disconnect()
        {
            SimulatedDevice d = mConnection.IsOpen ? mConnection.Device : null;
            if (d != null)
            {
                lock (d.Lock)
                {
                    d.Clients.Remove(this);
                }
            }
            mConnection.Close();
        }

        void Open(string ip, ushort port, bool supersede)
        {
            SimulatedDevice d = port == Port ? SimulatedDevice.Find(ip) : null;
            if (d == null)
            {
                Thread.Sleep((int)Math.Min(mConnection.ReadTimeout, 30000));
                throw new SocketException((int)SocketError.TimedOut);
            }
            if (IsConnected)
            {
                Disconnect();
            }
            MP85[] others;
            lock (d.Lock)
            {
                others = supersede ? d.Clients.ToArray() : new MP85[0];
                if (supersede)
                {
                    d.Clients.Clear();
                }
                d.Clients.Add(this);
            }
            foreach (MP85 other in others)
            {
                other.mConnection.Close();
            }
            mConnection.Open(d);
        }

        /// <summary>Runs f on the connected device under its lock, after advancing the simulation.</summary>
        internal T Get<T>(Func<SimulatedDevice, T> f)
        {
            SimulatedDevice d = mConnection.Device;
            lock (d.Lock)
            {
                d.Update();
                return f(d);
            }
        }

        internal void Set(Action<SimulatedDevice> a)
        {
            SimulatedDevice d = mConnection.Device;
            lock (d.Lock)
            {
                d.Update();
                a(d);
            }
        }

        #endregion

        #region identity

        public string Name { get { return Get(d => "MP85A-" + d.Number.ToString("000")); } }

        public string FirmWareVersion { get { return Get(d => SimulatedDevice.FirmwareVersion); } }

        public int AmplifierType { get { return Get(d => (int)SimulatedDevice.AmplifierType); } }

        public IPAddress IPAddress { get { return Get(d => d.Address); } }

        public IPAddress SubnetMask { get { return Get(d => IPAddress.Parse("255.0.0.0")); } }

        #endregion

        #region parameter sets

        public ushort CurrentParameterset { get { return Get(d => d.CurrentSet); } }

        public string CurrentParametersetName
        {
            get { return Get(d => d.Work.Name); }
            set { Set(d => d.Work.Name = value ?? ""); }
        }

        /// <summary>Stores the active parameters as set n (1..31), which becomes the current set.</summary>
        public void SaveParameterSet(ushort n)
        {
            Set(d => d.SaveSet(n));
        }

        /// <summary>Writes the active parameter set to a plain XML file.</summary>
        public void SaveToXML(string path)
        {
            Set(d => d.Work.Save(path));
        }

        /// <summary>Makes the parameter set of an XML file (written by SaveToXML) the active one.</summary>
        public void RestoreFromXML(string path)
        {
            ParameterSetData p = ParameterSetData.Load(path);
            Set(d => d.Work = p);
        }

        public SSIBaudrates SSIBaudrate
        {
            get { return Get(d => d.Work.SSIBaudrate); }
            set { Set(d => d.Work.SSIBaudrate = value); }
        }

        #endregion

        public MeasuringChannel ChannelX { get { return mChannelX; } }
        public MeasuringChannel ChannelY { get { return mChannelY; } }
        public Evaluation Evaluation { get { return mEvaluation; } }
        public Process Process { get { return mProcess; } }
        public DigitalIO DigitalIO { get { return mDigitalIO; } }
        public ProcessFiles ProcessFiles { get { return mProcessFiles; } }
    }

    /// <summary>The digital inputs and outputs.</summary>
    public class DigitalIO
    {
        readonly MP85 mOwner;

        internal DigitalIO(MP85 owner)
        {
            mOwner = owner;
        }

        /// <summary>Outputs 1..8 in bits 0..7, inputs 1..5 in bits 8..12.</summary>
        public ushort DIOState { get { return mOwner.Get(d => d.DIOState); } }
    }

    /// <summary>Which digital input (101..105; 100 = none) triggers a control function.</summary>
    public static class DigitalInputBit
    {
        public static readonly DefinitionUInt16 SDO_PROCESS = new DefinitionUInt16(0x2322, 0, Access.RW);
        public static readonly DefinitionUInt16 SDO_LOADPARASET_BIT0 = new DefinitionUInt16(0x2323, 1, Access.RW);
        public static readonly DefinitionUInt16 SDO_LOADPARASET_BIT1 = new DefinitionUInt16(0x2323, 2, Access.RW);
        public static readonly DefinitionUInt16 SDO_LOADPARASET_BIT2 = new DefinitionUInt16(0x2323, 3, Access.RW);
        public static readonly DefinitionUInt16 SDO_LOADPARASET_BIT3 = new DefinitionUInt16(0x2323, 4, Access.RW);
        public static readonly DefinitionUInt16 SDO_LOADPARASET_BIT4 = new DefinitionUInt16(0x2323, 5, Access.RW);
        public static readonly DefinitionUInt16 SDO_SAVESTATISTIC = new DefinitionUInt16(0x2324, 0, Access.RW);
        public static readonly DefinitionUInt16 SDO_DELSTATISTIC = new DefinitionUInt16(0x2325, 0, Access.RW);
        public static readonly DefinitionUInt16 SDO_ZEROBALANCE_1 = new DefinitionUInt16(0x2326, 1, Access.RW);
        public static readonly DefinitionUInt16 SDO_SHUNTCALIBRATION_1 = new DefinitionUInt16(0x2329, 1, Access.RW);
        public static readonly DefinitionUInt16 SDO_SENSORTEST_1 = new DefinitionUInt16(0x232B, 1, Access.RW);
    }

    /// <summary>The function (and logic) of digital output 1; outputs 2..8 follow at +2 each.</summary>
    public static class DigitalOutputBit
    {
        public static readonly DefinitionUInt16 SDO_FUNCTION_1 = new DefinitionUInt16(0x2310, 0, Access.RW);
        public static readonly DefinitionUInt16 SDO_LOGIC_1 = new DefinitionUInt16(0x2311, 0, Access.RW);
    }

    public class ProcessFiles
    {
        readonly MMC mMMC;

        internal ProcessFiles(MP85 owner)
        {
            mMMC = new MMC(owner);
        }

        public MMC MMC { get { return mMMC; } }
    }

    /// <summary>The memory card: a folder per device, MP85A_&lt;address&gt;/MP85 under the system temp folder.</summary>
    public class MMC
    {
        /// <summary>Write a card path ("\MP85\&lt;file&gt;", "\MP85\&lt;folder&gt;\&lt;file&gt;") to delete that file.</summary>
        public static readonly DefinitionString SDO_DELETEFILE = new DefinitionString(0x20F5, 0, Access.W, 64);
        public const long Capacity = 64L * 1024 * 1024;

        readonly MP85 mOwner;

        internal MMC(MP85 owner)
        {
            mOwner = owner;
        }

        public bool IsPresent()
        {
            return State != MMCStates.NOMMC;
        }

        public MMCStates State { get { return mOwner.Get(d => MMCStates.READY); } }

        /// <summary>Free bytes on the card.</summary>
        public uint FreeMemory
        {
            get
            {
                return mOwner.Get(d =>
                {
                    long used = 0;
                    foreach (string f in System.IO.Directory.GetFiles(d.CardFolder))
                    {
                        used += new System.IO.FileInfo(f).Length;
                    }
                    return (uint)Math.Max(0, Capacity - used);
                });
            }
        }

        /// <summary>
        /// Lists a card folder given with its pattern ("\MP85\*.*"): ".", "..", then the names of its
        /// folders and files; returns their number, or -1 (and no names) when the folder is not there.
        /// </summary>
        public int ListDirectory(string path, out string[] files)
        {
            int cut = path.LastIndexOf('\\');
            files = mOwner.Get(d =>
            {
                string folder = OnCard(d, path.Substring(0, cut + 1));
                if (!Directory.Exists(folder))
                {
                    return new string[0];
                }
                List<string> names = new List<string>();
                foreach (string f in Directory.GetFileSystemEntries(folder, path.Substring(cut + 1)))
                {
                    names.Add(Path.GetFileName(f));
                }
                names.Sort(StringComparer.OrdinalIgnoreCase);
                names.InsertRange(0, new string[] { ".", ".." });
                return names.ToArray();
            });
            return files.Length > 0 ? files.Length : -1;
        }

        /// <summary>Size in bytes of a card file ("\MP85\&lt;file&gt;"), 0 when it is not there.</summary>
        public uint GetFileSize(string path)
        {
            return mOwner.Get(d =>
            {
                FileInfo f = new FileInfo(OnCard(d, path));
                return f.Exists ? (uint)f.Length : 0;
            });
        }

        /// <summary>
        /// Date and time of a card file's last change, 0 when it is not there: the FAT date word
        /// (day, month, years since 1980) in the high 16 bits, the time word in the low ones.
        /// </summary>
        public uint GetFileDate(string path)
        {
            return mOwner.Get(d =>
            {
                FileInfo f = new FileInfo(OnCard(d, path));
                DateTime t = f.LastWriteTime;
                return f.Exists ? (uint)((t.Year - 1980) << 25 | t.Month << 21 | t.Day << 16 | t.Hour << 11 | t.Minute << 5 | t.Second / 2) : 0;
            });
        }

        /// <summary>The local path of a card path: "\MP85" is the device's card folder.</summary>
        internal static string OnCard(SimulatedDevice d, string path)
        {
            return Path.Combine(Path.GetDirectoryName(d.CardFolder), path.Replace('\\', '/').TrimStart('/'));
        }
    }
}
