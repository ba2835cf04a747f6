/*
 * Stand-in for the MP85A device itself (not the device library): one simulated amplifier per
 * address of this machine (127.0.0.x, port 4020), kept for the life of the process so that a
 * reconnect finds the same state. Nothing goes on the network. All state is guarded by Lock; the
 * simulation advances lazily on each access (Update), so no thread of its own is needed.
 *
 * Signals: channel X is a displacement (0.2 mV/V per mm), channel Y a force (2 mV/V at 1000 N);
 * the physical values follow the channel's two-point scaling less its zero value. A measuring
 * cycle records a press-fit curve of 300 points over two seconds (X 0..10 mm, Y rising about
 * quadratically to about 1000 N, plus noise, varying from cycle to cycle; every 7th is low),
 * then evaluates it against the range, alarm and tolerance windows (entry and exit sides,
 * relative offsets, sequence) and the tolerance band. A cycle starts by itself every four
 * seconds while the process-start input (DigitalInputBit.SDO_PROCESS) is 100 (not mapped) and
 * the terminal has not started one itself (Process.Start) in the last 30 seconds.
 *
 * Files: a finished cycle gives a result file (.R85: header, then a line of keys, index * 65536
 * + sub-index, and a line of values) and a curve file (.C85, the format CurveFile reads), as the
 * store settings 0x2811/0x2812 say (6641 all, 6642 OK only, 6643 NOK only). They go to the card
 * folder when the storage location 0x2115 is 6622, else to the transfer objects 0x281A, which
 * hand them out in chunks: action 1 starts a file, 3 appends, 2 appends and closes it.
 *
 * Digital outputs: an output whose function (0x2310 + 2k) is 221 shows the total OK, 222 the
 * NOK; the others follow the word written to 0x2320. Logic 136 inverts an output.
 *
 * Force regulation: with MP85A_FORCE_DRIVE set, the idle force follows the simulated servo
 * drive's position (DriveCoupling.cs), and only the program starts cycles.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using SELDAVIK.Common.Types;

namespace SELDAVIK.MP85AToolkit.Simulation
{
    internal class WindowResult
    {
        public MP85Point MinX, MaxX, MinY, MaxY;
        public float MeanX, MeanY;
        public Window.enResult Result;
    }

    internal class TransferFile
    {
        public string Name;
        public string Text;
        public string PartID;
        public string SubDir;
    }

    internal partial class SimulatedDevice
    {
        public const int PointCount = 300;
        public const int CycleMilliseconds = 2000;
        public const int AutoCycleMilliseconds = 4000;
        const double XPerMillivolt = 5.0;      // mm per mV/V
        const double YPerMillivolt = 500.0;    // N per mV/V

        static readonly Dictionary<uint, SimulatedDevice> sDevices = new Dictionary<uint, SimulatedDevice>();

        /// <summary>The device at this address, or null when the address is not of this machine.</summary>
        public static SimulatedDevice Find(string address)
        {
            IPAddress ip;
            if (address == null || !IPAddress.TryParse(address.Trim(), out ip) || ip.GetAddressBytes().Length != 4 || ip.GetAddressBytes()[0] != 127)
            {
                return null;
            }
            byte[] b = ip.GetAddressBytes();
            uint key = ((uint)b[1] << 16) | ((uint)b[2] << 8) | b[3];
            lock (sDevices)
            {
                SimulatedDevice d;
                if (!sDevices.TryGetValue(key, out d))
                {
                    d = new SimulatedDevice(ip, b[3]);
                    sDevices[key] = d;
                }
                return d;
            }
        }

        public readonly object Lock = new object();
        public readonly IPAddress Address;
        public readonly int Number;
        /// <summary>The clients connected to the device.</summary>
        public readonly List<MP85> Clients = new List<MP85>();

        public ParameterSetData Work;
        public readonly ParameterSetData[] Stored = new ParameterSetData[32];
        public ushort CurrentSet = 1;
        public string PartID = "";
        public ushort OutputWord;
        public Process.enError Error;

        // the process
        public uint ProcessNumber;
        public Process.enState State = Process.enState.Ready;
        public int CurveId;
        public float[] CurveX = new float[0], CurveY = new float[0];
        public uint[] CurveT = new uint[0];
        public float OffsetX;
        public ushort AlarmReason, EndReason;
        public MP85Point RangeMinX, RangeMaxX, RangeMinY, RangeMaxY;
        public readonly WindowResult[] Results = new WindowResult[9];
        public bool TotalOK;
        bool mRunning;
        DateTime mCycleStart, mLastCycleEnd = DateTime.Now, mLastCommand = DateTime.MinValue;
        bool mAutomatic;
        public const int CommandPauseMilliseconds = 30000;
        DateTime mProcessStartTime;
        double[] mPlanX, mPlanY;
        readonly Random mRandom;

        // file transfer
        readonly Queue<TransferFile> mTransfer = new Queue<TransferFile>();
        TransferFile mSending;
        int mSendOffset, mChunkLength;
        public const int ChunkSize = 1000;

        SimulatedDevice(IPAddress address, int number)
        {
            Address = address;
            Number = number;
            mRandom = new Random(number);
            Stored[0] = ParameterSetData.Factory();
            for (int i = 1; i < Stored.Length; i++)
            {
                Stored[i] = Stored[0].Clone();
                Stored[i].Name = "Set " + i;
            }
            Work = Stored[CurrentSet].Clone();
            for (int i = 0; i < 9; i++)
            {
                Results[i] = new WindowResult();
            }
        }

        public string CardFolder
        {
            get
            {
                string path = Path.Combine(Path.Combine(Path.GetTempPath(), "MP85A_" + Address), "MP85");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        #region parameter sets

        /// <summary>Activates set n (0 = factory settings).</summary>
        public void LoadSet(ushort n)
        {
            if (n >= Stored.Length)
            {
                return;
            }
            if (n == 0)
            {
                Stored[0] = ParameterSetData.Factory();
            }
            Work = Stored[n].Clone();
            CurrentSet = n;
        }

        public void SaveSet(ushort n)
        {
            if (n == 0 || n >= Stored.Length)
            {
                return;
            }
            Stored[n] = Work.Clone();
            CurrentSet = n;
        }

        #endregion

        #region signals

        /// <summary>The value the channel shows for an electrical value.</summary>
        public static float Physical(ChannelData c, double electrical)
        {
            double span = c.X2 - c.X1;
            double slope = span == 0 ? 0 : (c.Y2 - c.Y1) / span;
            return (float)(c.Y1 + (electrical - c.X1) * slope - c.ZeroValue);
        }

        /// <summary>The current electrical value of channel X (x true) or Y.</summary>
        public double Electrical(bool x)
        {
            Update();
            double value;
            if (mRunning && CurveX.Length > 0)
            {
                int last = CurveX.Length - 1;
                value = x ? mPlanX[last] : mPlanY[last];
            }
            else
            {
                value = x ? 0.0 : 2.0 + DriveForce();
            }
            value += Noise(x ? 0.002 : 0.3);
            return x ? value / XPerMillivolt : value / YPerMillivolt;
        }

        public float Sample(bool x)
        {
            return Physical(x ? Work.ChannelX : Work.ChannelY, Electrical(x));
        }

        double Noise(double amplitude)
        {
            return (mRandom.NextDouble() * 2 - 1) * amplitude;
        }

        #endregion

        #region measuring cycle

        /// <summary>Advances the simulation to now: ends a finished cycle, starts the automatic one.</summary>
        public void Update()
        {
            DateTime now = DateTime.Now;
            if (mRunning)
            {
                double elapsed = (now - mCycleStart).TotalMilliseconds;
                Record((int)Math.Min(PointCount, elapsed * (PointCount - 1) / CycleMilliseconds + 1));
                if (elapsed >= CycleMilliseconds)
                {
                    Finish(3);  // stop by X threshold
                }
            }
            else if (Work.Get(0x2322, 0) <= 100 && string.IsNullOrEmpty(sForceDrive) && (now - mLastCycleEnd).TotalMilliseconds >= AutoCycleMilliseconds
                     && (now - mLastCommand).TotalMilliseconds >= CommandPauseMilliseconds)
            {
                Start(false);
            }
        }

        /// <summary>
        /// Starts a cycle. A commanded start (Process.Start) replaces a running automatic cycle and
        /// holds the automatic cycles off for a while; otherwise a running cycle goes on.
        /// </summary>
        public void Start(bool commanded)
        {
            if (commanded)
            {
                mLastCommand = DateTime.Now;
            }
            if (mRunning && !(commanded && mAutomatic))
            {
                return;
            }
            mAutomatic = !commanded;
            // plan the curve: a press-fit whose force grows about with the square of the path
            ProcessNumber++;
            double amplitude = (ProcessNumber % 7 == 0) ? 0.85 : 1.0 + 0.04 * Math.Sin(ProcessNumber);
            mPlanX = new double[PointCount];
            mPlanY = new double[PointCount];
            for (int i = 0; i < PointCount; i++)
            {
                double u = (double)i / (PointCount - 1);
                double x = 10.0 * u;
                mPlanX[i] = x + Noise(0.01);
                mPlanY[i] = amplitude * (1000.0 * u * u + 40.0 * Math.Sin(Math.PI * u)) + 2.0 + Noise(3.0);
            }
            CurveId++;
            CurveX = new float[0];
            CurveY = new float[0];
            CurveT = new uint[0];
            mRunning = true;
            mCycleStart = DateTime.Now;
            mProcessStartTime = mCycleStart;
            AlarmReason = 0;
            EndReason = 0;
            State = Process.enState.Started | Process.enState.ProcessRun;
            for (int i = 0; i < 9; i++)
            {
                Results[i] = new WindowResult();
            }
        }

        public void Stop()
        {
            Update();
            if (mRunning)
            {
                Finish(7);  // stop by command
            }
        }

        /// <summary>Takes the planned points up to count into the recorded curve.</summary>
        void Record(int count)
        {
            if (count <= CurveX.Length)
            {
                return;
            }
            float[] x = new float[count], y = new float[count];
            uint[] t = new uint[count];
            for (int i = 0; i < count; i++)
            {
                x[i] = Physical(Work.ChannelX, mPlanX[i] / XPerMillivolt);
                y[i] = Physical(Work.ChannelY, mPlanY[i] / YPerMillivolt);
                t[i] = (uint)((long)i * CycleMilliseconds / (PointCount - 1));
            }
            CurveX = x;
            CurveY = y;
            CurveT = t;
        }

        void Finish(ushort endReason)
        {
            mRunning = false;
            mLastCycleEnd = DateTime.Now;
            EndReason = endReason;
            Evaluate();
            QueueFiles();
        }

        #endregion

        #region evaluation

        static bool IsSet(WindowData w)
        {
            return w.BottomRight.X > w.TopLeft.X && w.TopLeft.Y > w.BottomRight.Y;
        }

        static bool InBox(WindowData w, double x, double y)
        {
            return x >= w.TopLeft.X && x <= w.BottomRight.X && y >= w.BottomRight.Y && y <= w.TopLeft.Y;
        }

        void Evaluate()
        {
            Process.enState state = Process.enState.Ready;
            int n = CurveX.Length;
            bool ok = n > 0;
            if (n > 0)
            {
                state |= Process.enState.CurveDataAvailable;
            }

            // range window: extreme points of the curve inside it
            WindowData range = Work.RangeWindow;
            bool any = false;
            for (int i = 0; i < n; i++)
            {
                if (IsSet(range) && !InBox(range, CurveX[i], CurveY[i]))
                {
                    continue;
                }
                MP85Point p = new MP85Point(CurveX[i], CurveY[i]);
                if (!any || p.X < RangeMinX.X) RangeMinX = p;
                if (!any || p.X > RangeMaxX.X) RangeMaxX = p;
                if (!any || p.Y < RangeMinY.Y) RangeMinY = p;
                if (!any || p.Y > RangeMaxY.Y) RangeMaxY = p;
                any = true;
            }
            if (any)
            {
                state |= Process.enState.RangeWindowPassed;
            }
            else
            {
                RangeMinX = RangeMaxX = RangeMinY = RangeMaxY = new MP85Point();
            }

            // alarm window: the curve must stay inside it
            if (IsSet(Work.AlarmWindow))
            {
                for (int i = 0; i < n; i++)
                {
                    if (!InBox(Work.AlarmWindow, CurveX[i], CurveY[i]))
                    {
                        AlarmReason = 11;
                        EndReason = 12;
                        state |= Process.enState.AlarmWindowFailed;
                        ok = false;
                        break;
                    }
                }
            }

            // relative windows (mode 0x2950.20): X from the curve's start (bit 1) or from where Y
            // first reaches the trigger level, plus the position offset (bit 0); Y from the
            // curve's maximum (bit 2) or its mean (bit 3)
            long mode = Work.Get(0x2950, 20);
            OffsetX = 0;
            double offsetY = 0;
            for (int i = 0; i < n; i++)
            {
                if ((mode & 3) == 2)
                {
                    OffsetX = CurveX[0];
                    break;
                }
                if (CurveY[i] >= Work.YTriggerLevel)
                {
                    OffsetX = CurveX[i] + Work.XRelativeToPositionOffset;
                    break;
                }
            }
            if (n > 0 && (mode & 4) != 0)
            {
                offsetY = RangeMaxY.Y;
            }
            else if (n > 0 && (mode & 8) != 0)
            {
                foreach (float y in CurveY)
                {
                    offsetY += y / n;
                }
            }

            // tolerance windows
            // (a window in sequence is looked for only after the previous window was left)
            bool windowsOK = true;
            int previousEnd = 0;
            for (int w = 0; w < 9; w++)
            {
                WindowData win = Work.ToleranceWindows[w];
                if (win == null || !win.Active || win.WindowType != WindowTypes.TOLERANCE)
                {
                    continue;
                }
                int start = win.RespectSequence || win.SequenceActivateNext ? previousEnd : 0;
                Results[w] = EvaluateWindow(win, win.XRelative ? OffsetX : 0, win.YRelative ? offsetY : 0, start, out previousEnd);
                if ((Results[w].Result & Window.enResult.OK) == 0 && win.UseInTotalResult)
                {
                    windowsOK = false;
                }
            }
            if (windowsOK)
            {
                state |= Process.enState.ToleranceWindowPassed;
            }
            else
            {
                ok = false;
            }

            // tolerance band: the curve must stay inside the closed band within its X range
            if (Work.BandPoints.Length >= 4 && !BandOK())
            {
                ok = false;
                state |= Process.enState.EvaluationStateLimit;
            }

            TotalOK = ok;
            if (ok)
            {
                state |= Process.enState.SuccessfulResult;
            }
            State = state;
        }

        /// <summary>Evaluates a window on the curve from point start on; end is where the curve left it.</summary>
        WindowResult EvaluateWindow(WindowData win, double offsetX, double offsetY, int start, out int end)
        {
            WindowResult r = new WindowResult();
            double[] px = { win.TopLeft.X + offsetX, win.TopRight.X + offsetX, win.BottomRight.X + offsetX, win.BottomLeft.X + offsetX };
            double[] py = { win.TopLeft.Y + offsetY, win.TopRight.Y + offsetY, win.BottomRight.Y + offsetY, win.BottomLeft.Y + offsetY };
            enSides[] sides = { enSides.Top, enSides.Right, enSides.Bottom, enSides.Left };
            enSides entrySides = Sides(win, 0), exitSides = Sides(win, 1);

            int entry = -1, exit = -1;
            enSides entered = enSides.None, left = enSides.None;
            bool before = false;
            double sumX = 0, sumY = 0;
            int count = 0;
            for (int i = start; i < CurveX.Length; i++)
            {
                bool inside = InPolygon(px, py, CurveX[i], CurveY[i]);
                if (inside && !before && entry < 0)
                {
                    entry = i;
                    entered = i == start ? enSides.None : Crossed(px, py, sides, CurveX[i - 1], CurveY[i - 1], CurveX[i], CurveY[i]);
                }
                else if (!inside && before && exit < 0)
                {
                    exit = i;
                    left = Crossed(px, py, sides, CurveX[i - 1], CurveY[i - 1], CurveX[i], CurveY[i]);
                }
                if (inside && entry >= 0 && exit < 0)
                {
                    MP85Point p = new MP85Point(CurveX[i], CurveY[i]);
                    if (count == 0 || p.X < r.MinX.X) r.MinX = p;
                    if (count == 0 || p.X > r.MaxX.X) r.MaxX = p;
                    if (count == 0 || p.Y < r.MinY.Y) r.MinY = p;
                    if (count == 0 || p.Y > r.MaxY.Y) r.MaxY = p;
                    sumX += p.X;
                    sumY += p.Y;
                    count++;
                }
                before = inside;
            }
            if (count > 0)
            {
                r.MeanX = (float)(sumX / count);
                r.MeanY = (float)(sumY / count);
            }
            bool ok = entry >= 0 && (entrySides == enSides.None || (entered & entrySides) != 0);
            if (ok && !win.NoEvaluationForExit)
            {
                ok = exit >= 0 && (exitSides == enSides.None || (left & exitSides) != 0);
            }
            r.Result = ok ? Window.enResult.OK : Window.enResult.NOK;
            end = exit >= 0 ? exit : entry >= 0 ? entry : start;
            return r;
        }

        /// <summary>The entry (bit 0) or exit (bit 1) sides held in a window's statistics words.</summary>
        public static enSides Sides(WindowData w, int bit)
        {
            enSides s = enSides.None;
            if ((w.StatMinX >> bit & 1) != 0) s |= enSides.Left;
            if ((w.StatMaxX >> bit & 1) != 0) s |= enSides.Right;
            if ((w.StatMinY >> bit & 1) != 0) s |= enSides.Top;
            if ((w.StatMaxY >> bit & 1) != 0) s |= enSides.Bottom;
            return s;
        }

        static bool InPolygon(double[] px, double[] py, double x, double y)
        {
            bool inside = false;
            for (int i = 0, j = px.Length - 1; i < px.Length; j = i++)
            {
                if ((py[i] > y) != (py[j] > y) && x < (px[j] - px[i]) * (y - py[i]) / (py[j] - py[i]) + px[i])
                {
                    inside = !inside;
                }
            }
            return inside || OnEdge(px, py, x, y);
        }

        static bool OnEdge(double[] px, double[] py, double x, double y)
        {
            for (int i = 0, j = px.Length - 1; i < px.Length; j = i++)
            {
                double cross = (px[i] - px[j]) * (y - py[j]) - (py[i] - py[j]) * (x - px[j]);
                if (Math.Abs(cross) < 1e-9 && x >= Math.Min(px[i], px[j]) && x <= Math.Max(px[i], px[j])
                    && y >= Math.Min(py[i], py[j]) && y <= Math.Max(py[i], py[j]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The side of the quadrangle that the segment a-b crosses.</summary>
        static enSides Crossed(double[] px, double[] py, enSides[] sides, double ax, double ay, double bx, double by)
        {
            for (int i = 0; i < 4; i++)
            {
                int j = (i + 1) % 4;
                double d = (bx - ax) * (py[j] - py[i]) - (by - ay) * (px[j] - px[i]);
                if (d == 0)
                {
                    continue;
                }
                double t = ((px[i] - ax) * (py[j] - py[i]) - (py[i] - ay) * (px[j] - px[i])) / d;
                double u = ((px[i] - ax) * (by - ay) - (py[i] - ay) * (bx - ax)) / d;
                if (t >= 0 && t <= 1 && u >= 0 && u <= 1)
                {
                    return sides[i];
                }
            }
            return enSides.None;
        }

        bool BandOK()
        {
            int m = Work.BandPoints.Length;
            double[] px = new double[m], py = new double[m];
            double minX = double.MaxValue, maxX = double.MinValue;
            for (int i = 0; i < m; i++)
            {
                px[i] = Work.BandPoints[i].X;
                py[i] = Work.BandPoints[i].Y;
                minX = Math.Min(minX, px[i]);
                maxX = Math.Max(maxX, px[i]);
            }
            for (int i = 0; i < CurveX.Length; i++)
            {
                if (CurveX[i] >= minX && CurveX[i] <= maxX && !InPolygon(px, py, CurveX[i], CurveY[i]))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion

        #region digital I/O

        /// <summary>8 outputs (bits 0..7) and 5 inputs (bits 8..12).</summary>
        public ushort DIOState
        {
            get
            {
                Update();
                int word = 0;
                bool done = (State & Process.enState.Ready) != 0 && ProcessNumber > 0;
                for (int k = 0; k < 8; k++)
                {
                    ushort function = (ushort)Work.Get((ushort)(0x2310 + 2 * k), 0);
                    bool on;
                    if (function == 221)
                    {
                        on = done && TotalOK;
                    }
                    else if (function == 222)
                    {
                        on = done && !TotalOK;
                    }
                    else
                    {
                        on = (OutputWord >> k & 1) != 0;
                    }
                    if (Work.Get((ushort)(0x2311 + 2 * k), 0) == 136)
                    {
                        on = !on;
                    }
                    if (on)
                    {
                        word |= 1 << k;
                    }
                }
                return (ushort)word;
            }
        }

        #endregion

        #region files

        static string F(double v)
        {
            return v.ToString("0.####", CultureInfo.InvariantCulture);
        }

        /// <summary>Store setting (0x2811 results, 0x2812 curves): 6641 all, 6642 OK only, 6643 NOK only, else never.</summary>
        bool Stores(ushort index)
        {
            long code = Work.Get(index, 0);
            return code == 6641 || (code == 6642 && TotalOK) || (code == 6643 && !TotalOK);
        }

        /// <summary>Files of a finished cycle go to the card (storage location 6622) or to the transfer queue.</summary>
        void QueueFiles()
        {
            string stem = CurrentSet.ToString("00") + ProcessNumber.ToString("000000");
            if (Stores(0x2811))
            {
                Enqueue(stem + ".R85", ResultText());
            }
            if (Stores(0x2812) && CurveX.Length > 0)
            {
                Enqueue(stem + ".C85", CurveText());
            }
        }

        void Enqueue(string name, string text)
        {
            if (Work.Get(0x2115, 0) == 6622)
            {
                File.WriteAllText(Path.Combine(CardFolder, (PartID.Length > 0 ? PartID + "__" : "") + name), text);
                return;
            }
            TransferFile f = new TransferFile();
            f.Name = name;
            f.Text = text;
            f.PartID = PartID;
            f.SubDir = SubDirectory;
            mTransfer.Enqueue(f);
            while (mTransfer.Count > 64)
            {
                mTransfer.Dequeue();
                Error |= Process.enError.DR_HEAP_OVERFLOW;
            }
        }

        public string SubDirectory
        {
            get { return GetText(0x281D, 0); }
        }

        string Header(string type)
        {
            StringBuilder s = new StringBuilder();
            s.Append("[TYPE]\r\n" + type + "\r\n");
            s.Append("Version;" + FirmwareVersion + "\r\n");
            s.Append("TCP/IP Address;" + Address + "\r\n");
            s.Append("Parameter Set;" + CurrentSet + "\r\n");
            s.Append("Parameter Set Name;" + Work.Name + "\r\n");
            s.Append("Process Nr.;" + ProcessNumber + "\r\n");
            s.Append("Workpiece Id;" + PartID + "\r\n");
            s.Append("Date/Time of Process Start;" + mProcessStartTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "\r\n");
            return s.ToString();
        }

        string CurveText()
        {
            StringBuilder s = new StringBuilder(Header("CURVE"));
            s.Append("X Unit;" + Work.ChannelX.PhysicalUnit + "\r\nY Unit;" + Work.ChannelY.PhysicalUnit + "\r\n[DATA]\r\n");
            for (int i = 0; i < CurveX.Length; i++)
            {
                s.Append(F(CurveX[i]) + ";" + F(CurveY[i]) + ";" + F(CurveT[i] / 1000.0) + "\r\n");
            }
            return s.ToString();
        }

        /// <summary>
        /// A result file: the header, then a line of keys (index * 65536 + sub-index, decimal) and a
        /// line of the values under those keys, both separated by ';'. The range window's block
        /// (0x2942, from sub 1, its name at sub 2) holds MinY, MinX, MaxY, MaxX 14..17 fields
        /// after sub 1; each tolerance window's block (0x2943 + w, from sub 1 = its type code) holds its
        /// name next, its result, its mode word 14 fields after the type, then MinY, MinX, MaxY,
        /// MaxX, MeanX, MeanY 17..22 fields after it. Fields between them are 0.
        /// </summary>
        string ResultText()
        {
            List<string> keys = new List<string>(), values = new List<string>();
            Action<ushort, byte, string[]> block = (index, first, fields) =>
            {
                for (int i = 0; i < fields.Length; i++)
                {
                    keys.Add((((uint)index << 16) | (uint)(first + i)).ToString());
                    values.Add(fields[i] ?? "0");
                }
            };
            block(0x2122, 1, new string[] { Work.ChannelX.PhysicalUnit.ToString(), Work.ChannelY.PhysicalUnit.ToString() });
            block(0x2950, 1, new string[] { ProcessNumber.ToString(), TotalOK ? "1" : "0", ((uint)State).ToString(), CurrentSet.ToString(), AlarmReason.ToString(), EndReason.ToString() });
            block(0x2950, 50, new string[] { "2040" });
            string[] range = new string[18];
            range[1] = Work.RangeWindow.Name;
            range[14] = F(RangeMinY.Y);
            range[15] = F(RangeMinX.X);
            range[16] = F(RangeMaxY.Y);
            range[17] = F(RangeMaxX.X);
            block(0x2942, 1, range);
            for (int w = 0; w < 9; w++)
            {
                WindowData win = Work.ToleranceWindows[w];
                WindowResult r = Results[w];
                string[] fields = new string[23];
                fields[0] = ((ushort)win.WindowType).ToString();
                fields[1] = win.Name;
                fields[2] = ((int)r.Result).ToString();
                fields[14] = win.Mode.ToString();
                fields[17] = F(r.MinY.Y);
                fields[18] = F(r.MinX.X);
                fields[19] = F(r.MaxY.Y);
                fields[20] = F(r.MaxX.X);
                fields[21] = F(r.MeanX);
                fields[22] = F(r.MeanY);
                block((ushort)(0x2943 + w), 1, fields);
            }
            return Header("RESULT") + "[DATA]\r\n" + string.Join(";", keys.ToArray()) + "\r\n" + string.Join(";", values.ToArray()) + "\r\n";
        }

        #endregion

        #region transfer objects (0x281A, 0x2806)

        /// <summary>Length of the pending chunk (0 = nothing to send).</summary>
        public ushort TransferLength
        {
            get
            {
                Update();
                if (mSending == null && mTransfer.Count > 0)
                {
                    mSending = mTransfer.Dequeue();
                    mSendOffset = 0;
                }
                if (mSending == null)
                {
                    return 0;
                }
                // the first chunk never ends the file, so that a file is always closed by action 2
                int rest = mSending.Text.Length - mSendOffset;
                mChunkLength = Math.Min(ChunkSize, mSendOffset == 0 ? rest - 1 : rest);
                return (ushort)mChunkLength;
            }
        }

        /// <summary>1 new file, 3 append, 2 append and close (the last chunk).</summary>
        public ushort TransferAction
        {
            get
            {
                if (mSending == null)
                {
                    return 0;
                }
                if (mSendOffset == 0)
                {
                    return 1;
                }
                return (ushort)(mSendOffset + mChunkLength >= mSending.Text.Length ? 2 : 3);
            }
        }

        public string TransferChunk(uint length)
        {
            if (mSending == null)
            {
                return "";
            }
            int n = (int)Math.Min(length, (uint)(mSending.Text.Length - mSendOffset));
            return mSending.Text.Substring(mSendOffset, n);
        }

        /// <summary>The terminal acknowledged the chunk: go to the next one.</summary>
        public void TransferAcknowledge()
        {
            if (mSending == null)
            {
                return;
            }
            mSendOffset += mChunkLength;
            mChunkLength = 0;
            if (mSendOffset >= mSending.Text.Length)
            {
                mSending = null;
                if (mTransfer.Count == 0)
                {
                    Error &= ~Process.enError.DR_HEAP_OVERFLOW;
                }
            }
        }

        /// <summary>Restart the transfer of the current file from its beginning.</summary>
        public void TransferInit()
        {
            mSendOffset = 0;
            mChunkLength = 0;
        }

        #endregion

        #region object dictionary

        public string GetText(ushort index, byte sub)
        {
            SdoValue v = Work.Find(((uint)index << 8) | sub);
            return v == null || v.Text == null ? "" : v.Text;
        }

        public void SetText(ushort index, byte sub, string text)
        {
            Work.Set(index, sub, 0);
            Work.Find(((uint)index << 8) | sub).Text = text;
        }

        #endregion
    }
}
