/*
 * Holds serial line settings for a Modbus master and hands them to the native library only when
 * the port is opened. The ASCII and RTU subclasses create the native handle in their own
 * constructors, after this base constructor sets defaults of COM1, 19200 baud, 8 data bits, 1 stop
 * bit and even parity. The properties only change the stored fields. Nothing reaches the native
 * side until an openProtocol overload runs, so a change made after opening applies only at the
 * next open.
 */
using System;

namespace ZenveTro
{
    /// <summary>
    /// A serial modbus protocol handler.
    /// </summary>
    public abstract class MbusSerialMasterProtocol : MbusMasterFunctions
    {
        /// <summary>
        /// The values are the literal counts passed to the native call, so SER_DATABITS_8 sends 8.
        /// </summary>
        public const int SER_DATABITS_7 = 7;
        public const int SER_DATABITS_8 = 8;

        public const int SER_STOPBITS_1 = 1;
        public const int SER_STOPBITS_2 = 2;

        /// <summary>
        /// Parity codes are forwarded unchanged to the native open call, and the defaults use
        /// SER_PARITY_EVEN.
        /// </summary>
        public const int SER_PARITY_NONE = 0;
        public const int SER_PARITY_ODD = 1;
        public const int SER_PARITY_EVEN = 2;

        /// <summary>
        /// These cached settings are read by the parameterless openProtocol. They are not checked
        /// against the SER_ constants, so any int is forwarded as given.
        /// </summary>
        protected String fPortName;
        protected int fBaudRate;
        protected int fDataBits;
        protected int fStopBits;
        protected int fParity;

        /// <summary>
        /// Open serial modbus master protocol.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libmbusmaster.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        static extern int mbusMaster_openSerialProtocol(System.IntPtr mbusHdl, String portName, int baudRate, int dataBits, int stopBits, int parity);

        /// <summary>
        /// Enable RS485 mode
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libmbusmaster.dll")]
        static extern int mbusMaster_enableRs485Mode(System.IntPtr mbusHdl, int rtsDelay);

        /// <summary>
        /// Current port name.
        /// </summary>
        public String portName
        {
            get { return fPortName; }
            set {  fPortName = value; }
        }

        /// <summary>
        /// Current baud rate.
        /// </summary>
        public int baudRate
        {
            get { return fBaudRate; }
            set { fBaudRate = value; }
        }

        /// <summary>
        /// Current data bits.
        /// </summary>
        public int dataBits
        {
            get { return fDataBits; }
            set { fDataBits = value; }
        }

        /// <summary>
        /// Current stop bits.
        /// </summary>
        public int stopBits
        {
            get { return fStopBits; }
            set { fStopBits = value; }
        }

        /// <summary>
        /// Current parity.
        /// </summary>
        public int parity
        {
            get { return fParity; }
            set { fParity = value; }
        }
                 
        protected MbusSerialMasterProtocol()
        {
            fPortName = "COM1";
            fParity = SER_PARITY_EVEN;
            fDataBits = SER_DATABITS_8;
            fStopBits = SER_STOPBITS_1;
            fBaudRate = 19200;
        }

        /// <summary>
        /// Opens the serial protocol with the current settings.
        /// </summary>
        /// <returns>0 if successful, otherwise negative error value.</returns>
        public int openProtocol()
        {
            return mbusMaster_openSerialProtocol(mbusHdl, fPortName, fBaudRate, fDataBits, fStopBits, fParity);
        }
        
        /// <summary>
        /// Stores all five arguments before opening, so a later parameterless openProtocol reuses
        /// them; the fields keep the new values even when the open returns an error.
        /// </summary>
        public int openProtocol(String portName, int baudRate, int dataBits, int stopBits, int parity)
        {
            fPortName = portName;
            fBaudRate = baudRate;
            fDataBits = dataBits;
            fStopBits = stopBits;
            fParity = parity;
            return mbusMaster_openSerialProtocol(mbusHdl, fPortName, fBaudRate, fDataBits, fStopBits, fParity);
        }

        /// <summary>
        /// Sends rtsDelay to the native handle at once, unlike the serial settings, which wait for
        /// openProtocol, and returns the native status code.
        /// </summary>
        public int enableRs485Mode(int rtsDelay)
        {
            return mbusMaster_enableRs485Mode(mbusHdl, rtsDelay);
        }
    }
}
