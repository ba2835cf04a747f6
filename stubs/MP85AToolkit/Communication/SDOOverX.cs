/*
 * Stand-in for the device library's SDO client (SELDAVIK.Communication.SDOOverX), not the
 * original. It reads and writes object-dictionary entries of the simulated device it is
 * connected to; the value type follows the Definition class. Without a connection (never made,
 * closed, or taken over by another client) every access throws the library's TimeoutException,
 * as a lost device does.
 */
using System;
using SELDAVIK.Communication.SDO;
using SELDAVIK.MP85AToolkit.Simulation;

namespace SELDAVIK.Communication
{
    public class SDOOverX
    {
        public delegate void NotificationBooleanEventHandler(SDOOverX connection, bool state);

        /// <summary>Raised with true on connect and false on disconnect or loss.</summary>
        public event NotificationBooleanEventHandler ConnectionStateChanged;

        volatile SimulatedDevice mDevice;
        uint mReadTimeout = 2000, mWriteTimeout = 2000;

        internal SDOOverX()
        {
        }

        /// <summary>Timeouts in milliseconds.</summary>
        public uint ReadTimeout
        {
            get { return mReadTimeout; }
            set { mReadTimeout = value; }
        }

        public uint WriteTimeout
        {
            get { return mWriteTimeout; }
            set { mWriteTimeout = value; }
        }

        /// <summary>Number of the connected device (last byte of its address), 0 without one.</summary>
        public int ID
        {
            get
            {
                SimulatedDevice d = mDevice;
                return d == null ? 0 : d.Number;
            }
        }

        internal SimulatedDevice Device
        {
            get
            {
                SimulatedDevice d = mDevice;
                if (d == null)
                {
                    throw new SELDAVIK.Communication.Connection.TimeoutException();
                }
                return d;
            }
        }

        internal bool IsOpen
        {
            get { return mDevice != null; }
        }

        internal void Open(SimulatedDevice device)
        {
            mDevice = device;
            NotificationBooleanEventHandler h = ConnectionStateChanged;
            if (h != null)
            {
                h(this, true);
            }
        }

        internal void Close()
        {
            if (mDevice == null)
            {
                return;
            }
            mDevice = null;
            NotificationBooleanEventHandler h = ConnectionStateChanged;
            if (h != null)
            {
                h(this, false);
            }
        }

        long Number(Definition def)
        {
            SimulatedDevice d = Device;
            lock (d.Lock)
            {
                return d.ReadNumber(def.Index, def.SubIndex);
            }
        }

        void Number(Definition def, long value)
        {
            SimulatedDevice d = Device;
            lock (d.Lock)
            {
                d.WriteNumber(def.Index, def.SubIndex, value);
            }
        }

        public byte ReadSDO(DefinitionUInt8 def) { return (byte)Number(def); }
        public ushort ReadSDO(DefinitionUInt16 def) { return (ushort)Number(def); }
        public uint ReadSDO(DefinitionUInt32 def) { return (uint)Number(def); }
        public int ReadSDO(DefinitionInt32 def) { return (int)Number(def); }

        public string ReadSDO(DefinitionString def)
        {
            SimulatedDevice d = Device;
            lock (d.Lock)
            {
                return d.ReadText(def.Index, def.SubIndex, def.Length);
            }
        }

        public T ReadSDO<T>(Definition def)
        {
            DefinitionString s = def as DefinitionString;
            if (s != null)
            {
                return (T)(object)ReadSDO(s);
            }
            return (T)Convert.ChangeType(Number(def), typeof(T));
        }

        public void WriteSDO(DefinitionUInt8 def, byte value) { Number(def, value); }
        public void WriteSDO(DefinitionUInt16 def, ushort value) { Number(def, value); }

        public void WriteSDO(DefinitionString def, string value)
        {
            SimulatedDevice d = Device;
            lock (d.Lock)
            {
                d.WriteText(def.Index, def.SubIndex, value);
            }
        }

        /// <summary>Writes a string with its terminating zero.</summary>
        public void WriteSDOTerminated(DefinitionString def, string value)
        {
            WriteSDO(def, value);
        }

        public override string ToString()
        {
            SimulatedDevice d = mDevice;
            return d == null ? "not connected" : d.Address + ":4020";
        }
    }
}
