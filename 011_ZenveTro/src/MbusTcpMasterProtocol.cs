using System;

namespace ZenveTro
{
    /// <summary>
    /// A Modbus TCP master protocol handler.
    /// </summary>
    public class MbusTcpMasterProtocol : MbusMasterFunctions
    {   
        protected String fHostName;

        /// <summary>
        /// Create a Modbus TCP protocol handler instance.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libmbusmaster.dll")]
        static extern System.IntPtr mbusMaster_createTcpProtocol();

        /// <summary>
        /// Connect to Modbus TCP host.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libmbusmaster.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern int mbusMaster_openTcpProtocol(System.IntPtr mbusHdl, String hostName);

        /// <summary>
        /// Set remote (destination) host's Modbus TCP server port number.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libmbusmaster.dll")]
        static extern int mbusMaster_setTcpPort(System.IntPtr mbusHdl, short portNo);

        /// <summary>
        /// Return the actual Modbus TCP server port number that has been set by mbusMaster_setTcpPort.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libmbusmaster.dll")]
        static extern short mbusMaster_getTcpPort(System.IntPtr mbusHdl);
                
        /// <summary>
        /// Current host name.
        /// </summary>
        public String hostName
        {
            get { return fHostName; }
            set { fHostName = value; }
        }

        /// <summary>
        /// Current port.
        /// </summary>
        public short port
        {
            get { return getPort(); }
            set { setPort(value); }
        }
        
        /// <summary>
        /// Create a Modbus TCP protocol handler instance.
        /// </summary>
        public MbusTcpMasterProtocol()
        {
            fHostName = "127.0.0.1";
            setPort(502);
            mbusHdl = mbusMaster_createTcpProtocol();
            if (mbusHdl.Equals(System.IntPtr.Zero))
            {
                throw new System.OutOfMemoryException("Instanciation of protocol object failed");
            }
        }

        /// <summary>
        /// Open connection to the Modbus TCP host.
        /// </summary>
        /// <returns>0 if successful, otherwise negative error value.</returns>
        public int openProtocol()
        {
            return mbusMaster_openTcpProtocol(mbusHdl, fHostName);
        }

        /// <summary>
        ///  Open connection to the Modbus TCP host.
        /// </summary>
        /// <param name="hostName">Host name or IP address.</param>
        /// <returns>0 if successful, otherwise negative error value.</returns>
        public int openProtocol(String hostName)
        {
            fHostName = hostName;
            return mbusMaster_openTcpProtocol(mbusHdl, fHostName);
        }

        /// <summary>
        /// Set remote (destination) host's Modbus TCP server port number.
        /// </summary>
        /// <param name="portNo">Port number.</param>
        /// <returns>0 if successful, otherwise negative error value.</returns>
        public int setPort(short portNo)
        {
            return mbusMaster_setTcpPort(mbusHdl, portNo);
        }

        /// <summary>
        /// Return the actual Modbus TCP server port number that has been set by mbusMaster_setTcpPort.
        /// </summary>
        /// <returns>Port number.</returns>
        public short getPort()
        {
            return mbusMaster_getTcpPort(mbusHdl);
        }
    }
}
