/*
 * Stand-in for the device library's SDO layer (SELDAVIK.Communication.SDO), not the original.
 * A Definition names one object-dictionary entry (index, sub-index, access, and for strings the
 * length); the value type follows the class. Access words are carried but not enforced, as the
 * simulated device treats every entry as readable and writable.
 */
using System;

namespace SELDAVIK.Communication.SDO
{
    /// <summary>Access to an entry: read, write, both, plus the password and actual-value flags.</summary>
    [Flags]
    public enum Access
    {
        R = 1, READ = R, Read = R, ReadOnly = R, readOnly = R, ro = R, READ_ONLY = R, readonlyAccess = R,
        W = 2, WO = W, Write = W, WriteOnly = W, WRITE_ONLY = W, writeonlyAccess = W, ACCESS_WRITE = W,
        RW = 3, rw = RW, ReadAndWrite = RW, READ_WRITE = RW, readwriteAccess = RW,
        PASSWORD = 4,
        ACTUAL_VALUE = 8
    }

    /// <summary>One entry of the object dictionary.</summary>
    public abstract class Definition : ICloneable
    {
        public ushort Index;
        public byte SubIndex;
        public Access Access;

        protected Definition(ushort index, byte subIndex, Access access)
        {
            Index = index;
            SubIndex = subIndex;
            Access = access;
        }

        /// <summary>Index and sub-index as one key (index * 256 + sub).</summary>
        internal uint Key
        {
            get { return ((uint)Index << 8) | SubIndex; }
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return "0x" + Index.ToString("X4") + "." + SubIndex;
        }
    }

    public class DefinitionUInt8 : Definition
    {
        public DefinitionUInt8(ushort index, byte subIndex, Access access) : base(index, subIndex, access) { }
    }

    public class DefinitionUInt16 : Definition
    {
        public DefinitionUInt16(ushort index, byte subIndex, Access access) : base(index, subIndex, access) { }
        public DefinitionUInt16(ushort index, Access access) : base(index, 0, access) { }
    }

    public class DefinitionUInt32 : Definition
    {
        public DefinitionUInt32(ushort index, byte subIndex, Access access) : base(index, subIndex, access) { }
    }

    public class DefinitionInt32 : Definition
    {
        public DefinitionInt32(ushort index, byte subIndex, Access access) : base(index, subIndex, access) { }
    }

    public class DefinitionString : Definition
    {
        /// <summary>Number of characters read or written.</summary>
        public uint Length;

        public DefinitionString(ushort index, byte subIndex, Access access, int length) : base(index, subIndex, access)
        {
            Length = (uint)length;
        }
    }

    /// <summary>Indices of entries the library names.</summary>
    public static class Indices
    {
        /// <summary>Write n: the device activates parameter set n.</summary>
        public const ushort ReloadParameterSet = 0x2116;
        /// <summary>The digital output word.</summary>
        public const ushort ParamManagement = 0x2320;
    }
}

namespace SELDAVIK.Communication.Connection
{
    /// <summary>The device did not answer in time (or the connection was lost).</summary>
    public class TimeoutException : Exception
    {
        public TimeoutException() : base("The device did not answer in time.") { }
        public TimeoutException(string message) : base(message) { }
    }

    /// <summary>The connection could not be opened (the device is held by another client).</summary>
    public class OpenFailedException : Exception
    {
        public OpenFailedException() : base("The connection could not be opened.") { }
        public OpenFailedException(string message) : base(message) { }
    }
}
