using System;

namespace ZenveTro
{
    /// <summary>
    /// A serial Modbus ASCII protocol handler.
    /// </summary>
    public class MbusAsciiMasterProtocol : MbusSerialMasterProtocol
    {
        /// <summary>
        /// Create a Modbus ASCII protocol handler instance.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libmbusmaster.dll")]
        static extern System.IntPtr mbusMaster_createAsciiProtocol();

        public MbusAsciiMasterProtocol()
        {
            mbusHdl = mbusMaster_createAsciiProtocol();
            if (mbusHdl.Equals(System.IntPtr.Zero))
            {
                throw new System.OutOfMemoryException("Instanciation of protocol object failed");
            }
        }
    }
}
