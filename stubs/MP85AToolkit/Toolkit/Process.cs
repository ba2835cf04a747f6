/*
 * Stand-in for the device library's measuring process (Process, its Curve, and the state-bit
 * names ModuleProcessState and MeasuringProcess.enState), not the original. Start and Stop drive
 * the simulated device's measuring cycle; the Curve keeps a copy of the recorded curve that
 * GetFromDevice refreshes.
 */
using System;
using SELDAVIK.Communication.SDO;
using SELDAVIK.MP85AToolkit.Simulation;

namespace SELDAVIK.MP85AToolkit
{
    public class Process
    {
        /// <summary>The process state word.</summary>
        [Flags]
        public enum enState : uint
        {
            None = 0,
            Started = 0x1,
            Canceled = 0x2,
            HardwareError = 0x4,
            /// <summary>The cycle is over and evaluated.</summary>
            Ready = 0x8,
            Complete = Ready,
            ProcessRun = 0x10,
            RangeWindowPassed = 0x20,
            ToleranceWindowPassed = 0x40,
            CurveDataAvailable = 0x80,
            MachineStateLimit = 0x100,
            EvaluationStateLimit = 0x200,
            AlarmWindowFailed = 0x400,
            SoftwareError = 0x800,
            /// <summary>The total result is OK.</summary>
            SuccessfulResult = 0x1000,
            /// <summary>The curve file holds raw data (.D85).</summary>
            CurveData = 0x2000
        }

        [Flags]
        public enum enError : ushort
        {
            None = 0,
            /// <summary>The data memory is full (files waiting for transfer were dropped).</summary>
            DR_HEAP_OVERFLOW = 0x1
        }

        public static readonly DefinitionUInt16 SDO_ERROR = new DefinitionUInt16(0x2930, 1, Access.RW);
        public static readonly DefinitionString SDO_CURRPARTID = new DefinitionString(0x2920, 1, Access.READ, 59);
        public static readonly DefinitionString SDO_CURRDATASUBDIR = new DefinitionString(0x2920, 2, Access.READ, 31);

        readonly MP85 mOwner;
        readonly Curve mCurve;

        internal Process(MP85 owner)
        {
            mOwner = owner;
            mCurve = new Curve(owner);
        }

        public Curve Curve { get { return mCurve; } }

        /// <summary>Starts a measuring cycle (ignored while one started so runs).</summary>
        public void Start()
        {
            mOwner.Set(d => d.Start(true));
        }

        /// <summary>Ends the running cycle; it is evaluated as it stands.</summary>
        public void Stop()
        {
            mOwner.Set(d => d.Stop());
        }

        public enState State { get { return mOwner.Get(d => d.State); } }

        /// <summary>Number of the last cycle.</summary>
        public uint ProcessNumber { get { return mOwner.Get(d => d.ProcessNumber); } }

        /// <summary>X offset of the relative windows in the last curve.</summary>
        public float OffsetX { get { return mOwner.Get(d => d.OffsetX); } }

        /// <summary>The part (workpiece) id given to the next result and curve files.</summary>
        public string PartID
        {
            get { return mOwner.Get(d => d.PartID); }
            set { mOwner.Set(d => d.PartID = value ?? ""); }
        }
    }

    /// <summary>The X/Y/t curve of the running or last cycle, as last fetched.</summary>
    public class Curve
    {
        readonly MP85 mOwner;
        float[] mX = new float[0], mY = new float[0];
        uint[] mT = new uint[0];
        int mCurveId = -1;

        internal Curve(MP85 owner)
        {
            mOwner = owner;
        }

        /// <summary>Fetches the whole curve; returns its number of points.</summary>
        public ushort GetFromDevice()
        {
            mCurveId = -1;
            return GetFromDevice(false);
        }

        /// <summary>
        /// Fetches what is new since the last call: 0 when nothing changed, else the number of
        /// points received (only the new ones when append is set and the same curve grew).
        /// </summary>
        public ushort GetFromDevice(bool append)
        {
            return mOwner.Get(d =>
            {
                int have = d.CurveId == mCurveId ? mX.Length : 0;
                if (d.CurveId == mCurveId && d.CurveX.Length == mX.Length)
                {
                    return (ushort)0;
                }
                mCurveId = d.CurveId;
                mX = d.CurveX;
                mY = d.CurveY;
                mT = d.CurveT;
                return (ushort)(append ? mX.Length - have : mX.Length);
            });
        }

        public float[] VectorX { get { return mX; } }
        public float[] VectorY { get { return mY; } }
        /// <summary>Milliseconds since the start of the cycle.</summary>
        public uint[] VectorTimeStamp { get { return mT; } }
        public int Length { get { return mX.Length; } }
        public ushort NumberOfMeasuredPoints { get { return (ushort)mX.Length; } }
    }

    /// <summary>The process state bits under the names of the PLC step conditions.</summary>
    public static class ModuleProcessState
    {
        public static readonly Process.enState Started = Process.enState.Started;
        public static readonly Process.enState Canceled = Process.enState.Canceled;
        public static readonly Process.enState HardwareError = Process.enState.HardwareError;
        public static readonly Process.enState Ready = Process.enState.Ready;
        public static readonly Process.enState ProcessRun = Process.enState.ProcessRun;
        public static readonly Process.enState RangeWindowPassed = Process.enState.RangeWindowPassed;
        public static readonly Process.enState ToleranceWindowPassed = Process.enState.ToleranceWindowPassed;
        public static readonly Process.enState CurveDataAvailable = Process.enState.CurveDataAvailable;
        public static readonly Process.enState MachineStateLimit = Process.enState.MachineStateLimit;
        public static readonly Process.enState EvaluationStateLimit = Process.enState.EvaluationStateLimit;
        public static readonly Process.enState AlarmWindowFailed = Process.enState.AlarmWindowFailed;
        public static readonly Process.enState SoftwareError = Process.enState.SoftwareError;
    }

    public class MeasuringProcess
    {
        public enum enState : uint
        {
            Complete = Process.enState.Complete,
            SuccessfulResult = Process.enState.SuccessfulResult
        }
    }
}
