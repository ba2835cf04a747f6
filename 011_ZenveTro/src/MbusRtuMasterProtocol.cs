using System;

namespace ZenveTro
{
    /// <summary>
    /// A serial Modbus RTU protocol handler.
    /// </summary>
    public class MbusRtuMasterProtocol : MbusSerialMasterProtocol
    {
        /// <summary>
        /// Create a Modbus RTU protocol handler instance.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libmbusmaster.dll")]
        static extern System.IntPtr mbusMaster_createRtuProtocol();
        
        public MbusRtuMasterProtocol()
        {
            mbusHdl = mbusMaster_createRtuProtocol();
            if (mbusHdl.Equals(System.IntPtr.Zero))
            {
                throw new System.OutOfMemoryException("Instanciation of protocol object failed");
            }
        }
    }
}
