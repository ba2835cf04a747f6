/*
 * Small types the program's forms share: the result-panel codes stored in the settings
 * (ResultType*, ResultValue*), the soft PLC's timer flags, the bit positions of the servo drive's
 * status word DSS1, and the Windows CE structures and codes of the native calls (ping, adapters,
 * power status, system parameters, notifications, input panel).
 */
using System;
using System.Runtime.InteropServices;

namespace SELDAVIK.EASYMonitor
{
    /// <summary>
    /// Result type of a result panel: a plain value, or window n (Window1 + n - 1).
    /// </summary>
    public enum enumResult { value = 1, Window1 = 3 }

    /// <summary>
    /// Value shown for a plain value result.
    /// </summary>
    public enum enumValue { Value1 = 1, peakMax, peakMin, peakPeak }

    /// <summary>
    /// Value shown for a tolerance window result.
    /// </summary>
    public enum enumValueTolerance { Value1 = 1, peakMax, peakMin, peakPeak }

    public enum enuNumberDecimalPlaces { number1DecimalPlaces = 1, number2DecimalPlaces, number3DecimalPlaces, number4DecimalPlaces, number5DecimalPlaces }

    public enum EvaluationModes { TOLERANCEWINDOW, TOLERANCEBAND }

    public enum WindowStates { SW_HIDE = 0, SW_SHOW = 1 }

    /// <summary>
    /// Positions in DSS1splited, the drive status register 0x9005 as 16 characters, most
    /// significant bit first: EMGS 0, SFTY 1, PWR 2, SV 3, PSFL 4, ALMH 5, ALML 6, ABER 7, BKRL 8,
    /// HEND 11, PEND 12. IOUT_POD is the emergency stop, pressed then released before a restart.
    /// </summary>
    public enum SpeDSS1Bits { IOUT_POD = 0, SERVO_ON = 3, OUT_ALM = 5, INFO_ALM = 6 }

    /// <summary>
    /// Set by the soft PLC's timer callbacks (Tick1..Tick5) when timer n has run out.
    /// </summary>
    public static class TimerClass
    {
        public static bool Timer1Ended;
        public static bool Timer2Ended;
        public static bool Timer3Ended;
        public static bool Timer4Ended;
        public static bool Timer5Ended;
    }

    /// <summary>
    /// Reply buffer of IcmpSendEcho: ICMP_ECHO_REPLY (Address, Status, RoundTripTime, DataSize,
    /// Reserved, Data pointer) at the start of _Data.
    /// </summary>
    public class ICMP_ECHO_REPLY
    {
        public byte[] _Data;

        public ICMP_ECHO_REPLY(int size)
        {
            _Data = new byte[size];
        }

        public uint Address { get { return BitConverter.ToUInt32(_Data, 0); } }
        public uint Status { get { return BitConverter.ToUInt32(_Data, 4); } }
        public uint RoundTripTime { get { return BitConverter.ToUInt32(_Data, 8); } }

        public short DataSize
        {
            get { return BitConverter.ToInt16(_Data, 12); }
            set { BitConverter.GetBytes(value).CopyTo(_Data, 12); }
        }

        public IntPtr Data
        {
            get { return IntPtr.Size == 8 ? new IntPtr(BitConverter.ToInt64(_Data, 16)) : new IntPtr(BitConverter.ToInt32(_Data, 16)); }
            set { (IntPtr.Size == 8 ? BitConverter.GetBytes(value.ToInt64()) : BitConverter.GetBytes(value.ToInt32())).CopyTo(_Data, 16); }
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct IP_ADDRESS_STRING
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string String;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct IP_ADDR_STRING
    {
        public IntPtr Next;
        public IP_ADDRESS_STRING IpAddress;
        public IP_ADDRESS_STRING IpMask;
        public uint Context;
    }

    /// <summary>
    /// One adapter of GetAdaptersInfo; IP_ADAPTER_INFO(buffer, offset) reads it from the buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public class IP_ADAPTER_INFO
    {
        public IntPtr Next;
        public uint ComboIndex;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string AdapterName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 132)]
        public string Description;
        public uint AddressLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Address;
        public uint Index;
        public uint Type;
        public uint DhcpEnabled;
        public IntPtr CurrentIpAddress;
        public IP_ADDR_STRING IpAddressList;
        public IP_ADDR_STRING GatewayList;
        public IP_ADDR_STRING DhcpServer;
        public int HaveWins;
        public IP_ADDR_STRING PrimaryWinsServer;
        public IP_ADDR_STRING SecondaryWinsServer;
        public long LeaseObtained;
        public long LeaseExpires;

        public IP_ADAPTER_INFO()
        {
        }

        public IP_ADAPTER_INFO(IntPtr buffer, int offset)
        {
            Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + offset), this);
        }
    }

    /// <summary>
    /// Power status of GetSystemPowerStatusEx; Flags is the battery flag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class SYSTEM_POWER_STATUS_EX
    {
        public const byte POWER_FLAG_HIGH = 0x01;
        public const byte POWER_FLAG_LOW = 0x02;
        public const byte POWER_FLAG_CRITICAL = 0x04;
        public const byte POWER_FLAG_CHARGING = 0x08;
        public const byte POWER_FLAG_NO_BATTERY = 0x80;
        public const byte POWER_FLAG_UNKNOWN = 0xFF;

        public byte ACLineStatus;
        public byte Flags;
        public byte BatteryLifePercent;
        public byte Reserved1;
        public uint BatteryLifeTime;
        public uint BatteryFullLifeTime;
        public byte Reserved2;
        public byte BackupBatteryFlag;
        public byte BackupBatteryLifePercent;
        public byte Reserved3;
        public uint BackupBatteryLifeTime;
        public uint BackupBatteryFullLifeTime;
    }

    /// <summary>
    /// Pictures of the battery image list.
    /// </summary>
    public enum BATTERY_STATUS { BATTERY_FULL, BATTERY_CHARGE1, BATTERY_LOW, BATTERY_CRITICAL, BATTERY_NO_BATTERY }

    public enum AC_LINE_STATUS { AC_LINE_OFFLINE = 0, AC_LINE_ONLINE = 1, AC_LINE_BACKUP_POWER = 2, AC_LINE_UNKNOWN = 255 }

    public static class SYSTEM_PARAMETERS_INFO_ACTION
    {
        public const uint SPI_GETACLINESTATUS = 0x1001;
    }

    /// <summary>
    /// Pictures of the input panel image list.
    /// </summary>
    public enum SIPTYPE { SIP, LARGEKEYBOARD, TABLETPC }

    /// <summary>
    /// A notification bubble (SHNotificationAdd).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct SHNOTIFICATIONDATA
    {
        public int cbStruct;
        public int dwID;
        public int npPriority;
        public int csDuration;
        public IntPtr hicon;
        public int grfFlags;
        public Guid clsid;
        public IntPtr hwndSink;
        public string pszHTML;
        public string pszTitle;
        public int lParam;
    }
}
