using System.Runtime.InteropServices;
namespace ZenveTro
{
/// <summary>
/// Error Codes. These Error Codes apply to Modbus RTU Master, Modbus TCP Master,
/// TCP Slave, and UDP Slave Components and Classes. Wherever an error may occur return
/// path, bus access, protocol analysis or similar Exceptions are used to report the
/// cause of the error. 
/// </summary>
public class BusProtocolErrors
{
   #region Constants
   // bus protocol result codes are defined in the native DLL
   public const int FTALK_SUCCESS = 0;  // This code is returned when the protocol was successful
   public const int FTALK_ILLEGAL_ARGUMENT_ERROR = 1;  // This code is returned if an illegal argument has been passed to a value argument
   public const int FTALK_ILLEGAL_STATE_ERROR = 2;  // This code is returned if some method was called in an illegal state
   public const int FTALK_EVALUATION_EXPIRED = 3;  // This code is returned if the evaluation is expired 

   public const int FTALK_IO_ERROR_CLASS = 0x40;	// 64
   // IO-related error code classes and related exception definitions
   public const int FTALK_IO_ERROR = 0x41;	// 65    
   public const int FTALK_OPEN_ERR = 0x42;	// 66 
   public const int FTALK_PORT_ALREADY_OPEN = 0x43;	// 67
   public const int FTALK_TCPIP_CONNECT_ERR = 0x44;	// 68
   public const int FTALK_CONNECTION_WAS_CLOSED = 0x45;	// 69
   public const int FTALK_SOCKET_LIB_ERROR = 0x46;	// 70
   public const int FTALK_PORT_ALREADY_BOUND = 0x47;	// 71
   public const int FTALK_LISTEN_FAILED = 0x48;	// 72
   public const int FTALK_FILEDES_EXCEEDED = 0x49;	// 73 
   public const int FTALK_PORT_NO_ACCESS = 0x4a;	// 74
   public const int FTALK_PORT_NOT_AVAIL = 0x4b;	// 75

   public const int FTALK_BUS_PROTOCOL_ERROR_CLASS = 0x80;	// 128
   // protocol process error codes and related definitions
   public const int FTALK_CHECKSUM_ERROR = 0x81;	// 129 
   public const int FTALK_INVALID_FRAME_ERROR = 0x82;	// 130
   public const int FTALK_INVALID_REPLY_ERROR = 0x83;	// 131
   public const int FTALK_REPLY_TIMEOUT_ERROR = 0x84; 	// 132 
   public const int FTALK_SEND_TIMEOUT_ERROR = 0x85;	// 133 
   // Modbus execution error code
   public const int FTALK_MBUS_EXCEPTION_RESPONSE = 0xa0;	// 160
   public const int FTALK_MBUS_ILLEGAL_FUNCTION_RESPONSE = 0xa1;	// 161 
   public const int FTALK_MBUS_ILLEGAL_ESS_RESPONSE = 0xa2;	// 162
   public const int FTALK_MBUS_ILLEGAL_VALUE_RESPONSE = 0xa3;	// 163
   public const int FTALK_MBUS_SLAVE_FAILURE_RESPONSE = 0xa4;	// 164
   #endregion

   /// <summary>
   ///  utility function that retrieves an error description from the underlying native DLL
   /// </summary>
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_getErrorText")]
   static extern System.IntPtr mbusMaster_getErrorText(int errCode);

   private BusProtocolErrors()
   {
   }

   /// <summary>
   ///  utility function that retrieves an error description from the underlying native DLL
   /// </summary>
   public static string getBusProtocolErrorText(int errCode)
   {
      var buffer = mbusMaster_getErrorText(errCode);
      return Marshal.PtrToStringUni(buffer);
   }
}

} // namespace
