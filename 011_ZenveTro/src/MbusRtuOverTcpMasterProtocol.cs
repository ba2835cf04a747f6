using System;

namespace ZenveTro
{
    /// <summary>
    /// A Modbus RTU-over-TCP master protocol handler.
    /// </summary>
    public class MbusRtuOverTcpMasterProtocol : MbusTcpMasterProtocol
    {
        /// <summary>
        /// Create a Modbus RTU-over-TCP protocol handler instance.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libmbusmaster.dll")]
        static extern System.IntPtr mbusMaster_createRtuOverTcpProtocol();

        /// <summary>
        /// Create a Modbus RTU-over-TCP protocol handler instance.
        /// </summary>
        public MbusRtuOverTcpMasterProtocol()
        {
            // the base constructor made a TCP protocol handle, which this one replaces
            mbusMaster_destroyProtocol(mbusHdl);
            mbusHdl = mbusMaster_createRtuOverTcpProtocol();
            fHostName = "127.0.0.1";
            setPort(1100);
            if (mbusHdl.Equals(System.IntPtr.Zero))
            {
                throw new System.OutOfMemoryException("Instanciation of protocol object failed");
            }
        }
    }
}
