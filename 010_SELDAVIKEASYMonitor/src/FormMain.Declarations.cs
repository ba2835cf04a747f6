/*
 * Declares fixed values and types for the main form: object-dictionary entries for file transfer
 * and for the part and data-subfolder identifiers, two keyboard class identifiers, two power
 * status layouts and the delegate signatures used for calls back onto the form. Every value is
 * static readonly and the nested types hold no form state, so they can be used without a form
 * instance and never change after type initialization.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices; 
using OpenNETCF.Net;
using System.Net.NetworkInformation;
using SELDAVIK.Communication.SDO;
using SELDAVIK.Communication;
using SDO = SELDAVIK.Communication.SDO;


namespace SELDAVIK.EASYMonitor
{
    public partial class FormMain: Form
    {
        #region SDO Definitions
        public static readonly DefinitionUInt32 SDO_TRANSFER_MEMFREE = new DefinitionUInt32(8330,0,SDO.Access.READ_ONLY);
        public static readonly DefinitionUInt16 SDO_TRANSFER_INIT = new DefinitionUInt16(10246,0,SDO.Access.WRITE_ONLY);
        /// <summary>
        /// This entry and the next six share the same first argument and differ only in the second,
        /// so they address consecutive members of one group, while the memory-free and init entries
        /// stand alone.
        /// </summary>
        public static readonly DefinitionUInt16 SDO_TRANSFER_LENGTH =  new DefinitionUInt16(10266,1,SDO.Access.READ_WRITE);
        public static readonly DefinitionString SDO_TRANSFER_DATA = new DefinitionString(10266,2,SDO.Access.READ_ONLY,0);
        public static readonly DefinitionUInt16 SDO_TRANSFER_FILEACTION = new DefinitionUInt16(10266,3,SDO.Access.READ_ONLY);
        public static readonly DefinitionString SDO_TRANSFER_FILENAME = new DefinitionString(10266,4,SDO.Access.READ_ONLY,31);
        /// <summary>
        /// SDO_PARTID and SDO_PARTID_V1 carry the same first two arguments and differ only in the
        /// trailing number, 59 against 30, so a caller must pick one of them because the address
        /// alone does not tell them apart.
        /// </summary>
        public static readonly DefinitionString SDO_PARTID = new DefinitionString(10266, 5, SDO.Access.READ_ONLY,59);
        public static readonly DefinitionString SDO_PARTID_V1 = new DefinitionString(10266, 5, SDO.Access.READ_ONLY,30);
        public static readonly DefinitionString SDO_DATASUBDIR = new DefinitionString(10266, 6, SDO.Access.READ_ONLY,31);
        #endregion

        #region Id of the renvaren onscreen keyboard.
        public static readonly Guid ClsidKeyboard = new Guid("42429667-ae04-11d0-a4f8-00aa00a749b9");
        public static readonly Guid ClsidLargeKB = new Guid("a523dfc7-1a7e-4af6-991a-510e75847828");
        #endregion

        #region SYSTEM_POWER_STATUS_EX2 
        /// <summary>
        /// Starts with the same twelve fields in the same order as SYSTEM_POWER_STATUS_EX, then
        /// adds voltage, current, consumption, temperature and chemistry fields, so a change to a
        /// shared field must be made in both classes.
        /// </summary>
        public class SYSTEM_POWER_STATUS_EX2
        {
            public byte ACLineStatus;
            public byte BatteryFlag;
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
            public uint BatteryVoltage;
            public uint BatteryCurrent;
            public uint BatteryAverageCurrent;
            public uint BatteryAverageInterval;
            public uint BatterymAHourConsumed;
            public uint BatteryTemperature;
            public uint BackupBatteryVoltage;
            public byte BatteryChemistry;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class SYSTEM_POWER_STATUS_EX
        {
            public byte ACLineStatus;
            public byte BatteryFlag;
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
        #endregion

        #region Delegates
        /// <summary>
        /// tDisconnect, tUpdateCurveFromThread, DisconnectFromThread and RestartUI all take no
        /// arguments and return nothing, so their signatures are interchangeable.
        /// DirectoryExistsDelegate alone passes a folder and returns a bool result to the caller.
        /// </summary>
        private delegate void tDisconnect();
        private delegate bool DirectoryExistsDelegate(string folder);
        private delegate void tUpdateCurveFromThread();
        private delegate void DisconnectFromThread();
        private delegate void RestartUI();
        #endregion
    }
}
