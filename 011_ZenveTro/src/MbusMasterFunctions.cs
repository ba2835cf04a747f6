using System.Runtime.InteropServices;
namespace ZenveTro
{

/// <summary>
/// This class provides all protocol functions for reading/writing Modbus register data plus
/// protocol configuration attributes. This class can be used either directly to implement direct
/// protocol-level programs or as a base class for implementing higher-level functionality. 
/// </summary>
public abstract class MbusMasterFunctions
{
   #region Change Reporting
   /// <summary>
   /// True if the int32 values are swapped in the communication frame. The default setting is FALSE.
   /// </summary>
   public bool bigEndianInts
   {
      set { setBigEndianInts(value); }

      get { return fSwapInts; }
   }
   private bool fSwapInts;

   /// <summary>
   /// True if the float values are swapped in the communication frame. The default setting is FALSE.
   /// </summary>
   public bool swappedFloats
   {
      set { setSwappedFloats(value); }

      get { return fSwapFloats; }
   }
   private bool fSwapFloats;
   #endregion

   /// <summary>
   ///  internal handle to the native library
   /// </summary>
   protected System.IntPtr mbusHdl;

   #region Basic Library Interface

   /// <summary>
   ///  utility delegates and function imports in support of Windows/CE platform
   /// detection and adaptation in constructor and destructor
   /// </summary>
   [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
   private static extern System.IntPtr LoadLibraryWin32(string dllName);
   [DllImport("coredll.dll", EntryPoint = "LoadLibrary")]
   private static extern System.IntPtr LoadLibraryCE(string dllName);

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_destroyProtocol")]
   internal static extern void mbusMaster_destroyProtocol(System.IntPtr mbusHdl);

   /// <summary>
   /// Gets and sets the timeout until the slave must respond. The network builds up taking the 
   /// frame turn-around-time in consideration. Thus the resulting time-out is the configured time out PLUS 
   ///  the turn-around-time of the network. The timeout is set in milliseconds.  The timeout defaults to 1000ms.
   ///  The minimum timeout is 1ms and the maximum timeout is one hour (3'600'000 ms).  Values outside the range 
   ///   are forced to the relevant extreme value.</summary>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the 
   /// versions provide special handling for this exception. It must be handled in any case create or use of library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts 
   /// of bus protocol error. It must also be handled in any create or use of this product.</exception>
   public int timeout
   {
      set { setTimeout(value); }

      get { return getTimeout();  }
   }

   /// <summary>
   /// Gets and sets the poll delay after which the master polls the salve again after a successful frame.The 
   /// polldelay is in milliseconds.  The pollDelay defaults to 0 ms.  The minimum is 0ms, and the maximum pollDelay
   /// is one hour (3'600'000ms).  Values outside the range are forced to the relevant extreme
   /// value.</summary>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. 
   /// None of the versions provides special handling for this exception. It must be handled in any case create or use of library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts 
   /// of bus protocol error. It must also be handled in any create or use of this product.</exception>
   public int pollDelay
   {
      set { setPollDelay(value); }

      get { return getPollDelay(); }
   }

   /// <summary>
   ///Gets and sets the retry count for retransmission of a request after none, bad or illegal slave response has been returned. The
   /// default retry count is 0.  The retry count may range from 0 to 255.  Values outside this range are forced to the relevant
   /// extreme value.</summary>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. 
   /// None of the versions provides special handling for this exception. It must be handled in any case create or use of library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts 
   /// of bus protocol error. It must also be handled in any create or use of this product.</exception>
   public int retryCnt
   {
      set { setRetryCnt(value); }

      get { return getRetryCnt(); }
   }

   /// <summary>
   /// Constructor. Loads the native DLL
   /// </summary>
   protected MbusMasterFunctions()
   {
      System.IntPtr handle;

      try 
      {
         // in CE, DllImport may work only if a DLL is explicity loaded
         handle = LoadLibraryCE("libmbusmaster.dll");
      }
      catch(System.Exception) 
      {
         // this is a call on Win32
         handle = LoadLibraryWin32("libmbusmaster.dll");
      }
      
      if (System.IntPtr.Zero.Equals(handle))
      {
         // check here for the DLL is successfully loaded, otherwise inform a fatal error
         throw new System.Exception("Native DLL libmbusmaster.dll is missing!\r\nPlease deploy the DLL file into the same directory as your executable."	);
      }

      timeout = 1000;
      retryCnt = 0;
      pollDelay = 0;
      swappedFloats = false;
      bigEndianInts = false;
   }

   /// <summary>
   /// Destructor, frees resources this class is responsible of, namelyh the protocol handle
   /// </summary>
   ~MbusMasterFunctions()
   {
      if (!mbusHdl.Equals(System.IntPtr.Zero))
      {
         mbusMaster_destroyProtocol(mbusHdl);
      }
   }
   #endregion

   #region Read Coil Group

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readCoils")]
   static extern int mbusMaster_readCoils(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] int[] refArrPtr, int refCnt);

   /// <summary>
   /// Reads the values of the coils and saves them into the bitArr array. 
   /// </summary>
   /// <remarks> If you want to use different numbers of coils then you have defined in the bitArr array please use the readCoils() 
   /// function instead. The exception FTALK_MBUS_EXCEPTION_RESPONSE returns if the the number of coils in the array exceeded the 
   /// available range according to the startRef parameter.</remarks>
   /// <seealso cref= readCoils(int, int, bool[], int)</seealso>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the group of coils which are supposd to be read</param>
   /// <param name="refArr">the array receives then coil states; the expected bit count must be specified by the 
   /// passed array's size; protocol numbering is decremented by -1 automatically </param>
   /// <returns>returns the number of coils returned in refArr</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None 
   /// of the versions provides special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts 
   /// of bus protocol error. It must also be handled at any create or use this product.</exception>
   public int readCoils(
      int slaveAddr,
      int startRef,
      [In, Out] bool[] bitArr)
   {
      int[] refArrPtr = new int[bitArr.Length];
      int i = 0;
      int res = 0;

      res = mbusMaster_readCoils(mbusHdl, slaveAddr, startRef, refArrPtr, bitArr.Length);

      for (i = 0; i < (bitArr.Length); i++)
      {
         if (refArrPtr[i] == 1)
         {
            bitArr[i] = true;
         }
         else
         {
            bitArr[i] = false;
         }
      }
      return res;
   }

   /// <summary>
   /// Reads the values of the coils and saves them into the bitArr array. The number numCoils specifies
   /// the number of coils which must be read. This method must be used if the array is larger then the
   /// number of coils which are read.
   /// </summary>
   /// <remarks> If you want to read a different number of coils please use the  readCoils() function. The 
   /// exception FTALK_MBUS_EXCEPTION_RESPONSE returns if the the number of coils in the array exceeded 
   /// the available range according to the startRef parameter.</remarks>
   /// <seealso cref= readCoils(int, int, bool[])</seealso>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the group of coils which are supposd to be read</param>
   /// <param name="bitArr">the array receives then coil states; the expected bit count must be specified by the 
   /// passed array's size; protocol numbering is decremented by -1 automatically </param>
   /// <param name="numCoils">the number of coils in the array</param>
   /// <returns>returns the number of coils returned in refArr</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None 
   /// of the versions provides special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts 
   /// of bus protocol error. It must also be handled at any create or use this product.</exception>
   public int readCoils(
   int slaveAddr,
   int startRef,
   [In, Out] bool[] bitArr,
   int numCoils)
   {
      int[] refArrPtr = new int[bitArr.Length];
      int i = 0;
      int res = 0;
      int numRegs = 0;

      numRegs = numCoils;

      if (numRegs > bitArr.Length)
      {
         numRegs = bitArr.Length;
      }

      res = mbusMaster_readCoils(mbusHdl, slaveAddr, startRef, refArrPtr, numRegs);

      for (i = 0; i < (numRegs); i++)
      {
         if (refArrPtr[i] == 1)
         {
            bitArr[i] = true;
         }
         else
         {
            bitArr[i] = false;
         }
      }
      return res;
   }
   #endregion
   #region Read Discrete Inputs

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readInputDiscretes")]
   static extern int mbusMaster_readInputDiscretes(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] int[] refArrPtr, int refCnt);

   /// <summary>
   /// Reads the values of the discrete inputs and saves them into the bitArr array. 
   /// </summary>
   /// <remarks> If you want to use different numbers of discrete inputs then you have defined in the bitArr array please use the 
   /// readInputDiscretes() function instead. The exception FTALK_MBUS_EXCEPTION_RESPONSE returns if the the number of coils 
   /// in the array exceeded the available range according to the startRef parameter.</remarks>
   /// <seealso cref= readInputDiscretes(int, int, bool[], int)</seealso>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the group of discrete inputs which are supposd to be read</param>
   /// <param name="refArr">the array receives then discrete input states; the expected input count must be specified 
   /// by the passed array's size; protocol numbering is decremented by -1 automatically </param>
   /// <returns>returns the number of discrete inputs returned in refArr</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. 
   /// None of the versions provides special handling for this exception. It must be handled in any case create or use of library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts 
   /// of bus protocol error. It must also be handled at any create or use of this product.</exception>
   public int readInputDiscretes(
   int slaveAddr,
   int startRef,
   [In, Out] bool[] bitArr)
   {
      int[] refArrPtr = new int[bitArr.Length];
      int i = 0;
      int res = 0;

      res = mbusMaster_readInputDiscretes(mbusHdl, slaveAddr, startRef, refArrPtr, bitArr.Length);

      for (i = 0; i < (bitArr.Length); i++)
      {
         if (refArrPtr[i] == 1)
         {
            bitArr[i] = true;
         }
         else
         {
            bitArr[i] = false;
         }
      }
      return res;
   }

   /// <summary>
   /// Reads the values of the coils and saves them into the bitArr array. The number numDiscretes specifies
   /// the number of coils which must be read. This method must be used if the array is larger then the
   /// number of coils which are read.
   /// </summary>
   /// <remarks> If you want to read a different number of coils please use the readInputDiscretes()  function. The 
   /// exception FTALK_MBUS_EXCEPTION_RESPONSE returns if the number of discrete input numbers in the array exceeded 
   /// the available range according to the startRef parameter.</remarks>
   /// <seealso cref= readInputDiscretes(int, int, bool[])</seealso>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the group of discrete inputs which are supposd to be read</param>
   /// <param name="bitArr">the array receives then discrete input states; the expected input count must be specified by 
   /// the passed array's size; protocol numbering is decremented by -1 automatically </param>
   /// <param name="numDiscretes">the number of discrete inputs which are read</param>
   /// <returns>returns the number of discrete input bits returned in refArr</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. 
   /// None of the versions provides special handling for this exception. It must be handled in any case create or use of library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts 
   /// of bus protocol error. It must also be handled at any create or use of this product.</exception>
   public int readInputDiscretes(
      int slaveAddr,
      int startRef,
      [In, Out] bool[] bitArr,
      int numDiscretes)

   {
      int[] refArrPtr = new int[bitArr.Length];
      int i = 0;
      int res = 0;
      int numRegs = 0;

      numRegs = numDiscretes;

      if (numRegs > bitArr.Length)
      {
         numRegs = bitArr.Length;
      }

      res = mbusMaster_readInputDiscretes(mbusHdl, slaveAddr, startRef, refArrPtr, numRegs);

      for (i = 0; i < (numRegs); i++)
      {
         if (refArrPtr[i] == 1)
         {
            bitArr[i] = true;
         }
         else
         {
            bitArr[i] = false;
         }
      }
      return res;
   }
   #endregion
   #region Read Holding Registers
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readMultipleRegisters")]
   static extern int mbusMaster_readMultipleRegisters(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] short[] regArr, int refCnt);

   /// <summary>
   /// Reads signed register numbers.
   /// </summary>
   /// <remarks>If you want to use different numbers of registers then you have defined in the regArr array please use the readMultipleRegisters() 
   ///  function instead. Returns an exception if the the number of registers in the array exceeded the available range according to the startRef parameter.</remarks>
   /// <seealso cref= readMultipleRegisters(int, int, Array, int)</seealso>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the register group which are supposed to be read</param>
   /// <param name="regArr">the array receives the returned register number; the expected register number must be specified by 
   /// the passed array's size; protocol numbering is decremented by -1 automatically </param>
   /// <returns>returns the number of register numbers read and returned in the regArr array.</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions provides 
   /// special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol error. 
   /// It must also be handled at any create or use this product.</exception>
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readMultipleLongInts")]
   static extern int mbusMaster_readMultipleLongInts(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] int[] int32Arr, int refCnt);
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readMultipleMod10000")]
   static extern int mbusMaster_readMultipleMod10000(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] int[] int32Arr, int refCnt);
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readMultipleFloats")]
   static extern int mbusMaster_readMultipleFloats(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] float[] float32PtrArr, int refCnt);
   public int readMultipleRegisters(
      int slaveAddr,
      int startRef,
      [In, Out] System.Array regArr)
   {
      return readMultipleRegisters(slaveAddr, startRef, regArr, regArr.Length);
   }

   /// <summary>
   /// Reads register numbers and saves them into the regArr array. The numRegs parameter specifies
   /// the number of registers which must be read. This method must be used if the array is larger then the
   /// number of registers which should be read.
   /// </summary>
   /// <remarks>If you want to read a different number of registers please use the readMultipleRegisters() function. 
   /// Returns the exception FTALK_MBUS_EXCEPTION_RESPONSE if the the number of registers in the array exceeded the available 
   /// range according to the startRef parameter.</remarks>
   /// <seealso cref= readMultipleRegisters(int, int, Array)</seealso>   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the register group which are supposed to be read</param>
   /// <param name="regArr">the array receives the returned register number; the expected register number must be specified 
   /// by the passed array's size; protocol numbering is decremented by -1 automatically </param>
   /// <param name="numRegs">the number of registers in the array</param>
   /// <returns>returns the number of register numbers read and returned in the regArr array.</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions provides 
   /// special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol error. 
   /// It must also be handled at any create or use this product.</exception>
   public int readMultipleRegisters(
      int slaveAddr,
      int startRef,
      [In, Out] System.Array regArr,
      int numRegs)
   {
      if (numRegs > regArr.Length)
      {
         // check for programming/array size error
         throw (new System.ArgumentOutOfRangeException());
      }

      if ((regArr.GetType() == typeof(short[])) || (regArr.GetType() == typeof(ushort[])))
      {
         return (mbusMaster_readMultipleRegisters(mbusHdl, slaveAddr, startRef,
            (short[])regArr, numRegs));
      }
      else if ((regArr.GetType() == typeof(int[])) || (regArr.GetType() == typeof(uint[])))
      {
         return (mbusMaster_readMultipleLongInts(mbusHdl, slaveAddr, startRef,
            (int[])regArr, numRegs));
      }
      else if (regArr.GetType() == typeof(float[]))
      {
         return (mbusMaster_readMultipleFloats(mbusHdl, slaveAddr, startRef,
            (float[])regArr, numRegs));
      }
      else
      {
         // check for programming error; did we get the proper array?
         throw (new System.ArrayTypeMismatchException());
      }
   }
   #endregion
   #region Read Input Registers

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readInputRegisters")]
   static extern int mbusMaster_readInputRegisters(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] short[] regArr, int refCnt);

   /// <summary>
   /// Reads register numbers
   /// </summary>
   /// <remarks>If you want to use different numbers of registers then you 
   /// have defined in the regArr array please use the readInputRegisters() function instead. Returns an exception 
   /// if the the number of registers in the array exceeded the available range according to the startRef parameter.</remarks>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the register group which are supposed to be read</param>
   /// <param name="regArr">the array receives the returned register number; the expected register number must be 
   /// specified by the passed array's size; protocol numbering is decremented by -1 automatically </param>
   /// <returns>returns the number of register numbers read and returned in the regArr array.</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions 
   /// provides special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled at any create or use this product.</exception>
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readInputLongInts")]
   static extern int mbusMaster_readInputLongInts(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] int[] int32Arr, int refCnt);
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readInputMod10000")]
   static extern int mbusMaster_readInputMod10000(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] int[] int32Arr, int refCnt);
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readInputFloats")]
   static extern int mbusMaster_readInputFloats(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] float[] float32PtrArr, int refCnt);
   public int readInputRegisters(
      int slaveAddr,
      int startRef,
      [In, Out] System.Array regArr)
   {
      return readInputRegisters(slaveAddr, startRef, regArr, regArr.Length);
   }

   /// <summary>
   /// Reads register numbers and saves them into the regArr array. The numRegs parameter specifies
   /// the number of registers which must be read. This method must be used if the array is larger then the
   /// number of registers which should be read.
   /// </summary>
   /// <remarks>If you want to read a different number of registers please use the readInputRegisters() function instead. 
   /// Returns the exception FTALK_MBUS_EXCEPTION_RESPONSE if the the number of registers in the array exceeded the available 
   /// range according to the startRef parameter.</remarks>
   /// <seealso cref= readInputRegisters(int, int, Array)</seealso>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the register group which are supposed to be read</param>
   /// <param name="regArr">the array receives the returned register number; the expected register number 
   /// must be specified by the passed array's size; protocol numbering is decremented by -1 automatically </param>
   /// <param name="numRegs">the number of registers that are supposed to be read</param>
   /// <returns>returns the number of register numbers read and returned in the regArr array.</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions 
   /// provides special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled at any create or use this product.</exception>
   public int readInputRegisters(
      int slaveAddr,
      int startRef,
      [In, Out] System.Array regArr,
      int numRegs)
   {
      if (numRegs > regArr.Length)
      {
         // check for programming/array size error
         throw (new System.ArgumentOutOfRangeException());
      }

      if ((regArr.GetType() == typeof(short[])) || (regArr.GetType() == typeof(ushort[])))
      {
         return (mbusMaster_readInputRegisters(mbusHdl, slaveAddr, startRef,
            (short[])regArr, numRegs));
      }
      else if ((regArr.GetType() == typeof(int[])) || (regArr.GetType() == typeof(uint[])))
      {
         return (mbusMaster_readInputLongInts(mbusHdl, slaveAddr, startRef,
            (int[])regArr, numRegs));
      }
      else if (regArr.GetType() == typeof(float[]))
      {
         return (mbusMaster_readInputFloats(mbusHdl, slaveAddr, startRef,
            (float[])regArr, numRegs));
      }
      else
      {
         // check for programming error; did we get the proper array?
         throw (new System.ArrayTypeMismatchException());
      }
   }
   #endregion
   #region Write Signals

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_writeCoil")]
   static extern int mbusMaster_writeCoil(System.IntPtr mbusHdl, int slaveAddr, int bit, int bitVal);

   /// <summary>
   /// Writes a coil status. 
   /// </summary> 
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="bitAddr">the initial reference address of the coil which are supposed to be written</param>
   /// <param name="bitVal">the value that should be written on the coil; true or false</param>
   /// <returns>returns the number of bits written</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions provides 
   /// special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol error. 
   /// It must also be handled at any create or use this product.</exception>
   public int writeCoil(
      int slaveAddr,
      int bitAddr,
      bool bitVal)
   {
      int bitStatus = 0;

      if(bitVal)
      {
         bitStatus = 0x01;
      }
      else
      {
         bitStatus = 0;
      }

      return(mbusMaster_writeCoil(mbusHdl, slaveAddr, bitAddr,
         bitStatus));
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_forceMultipleCoils")]
   static extern int mbusMaster_forceMultipleCoils(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] int[] refArr, int refCnt);

   /// <summary>
   /// Writes the coil states of the bitArr array into a group of coils. The bit count is the array's size.
   /// </summary>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the group of coils which are supposed to be written</param>
   /// <param name="bitArr">the coil states to be written</param>
   /// <returns>returns the number of coils written</returns>
   public int forceMultipleCoils(
      int slaveAddr,
      int startRef,
      bool[] bitArr)
   {
      int[] refArrPtr = new int[bitArr.Length];
      int i = 0;

      for (i = 0; i < (bitArr.Length); i++)
      {
         if (bitArr[i])
         {
            refArrPtr[i] = 1;
         }
         else
         {
            refArrPtr[i] = 0;
         }
      }
      return (mbusMaster_forceMultipleCoils(mbusHdl, slaveAddr, startRef, refArrPtr, bitArr.Length));
   }

   /// <summary>
   /// Writes the first numCoils coil states of the bitArr array into a group of coils. The count is limited to the array's size.
   /// </summary>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the group of coils which are supposed to be written</param>
   /// <param name="bitArr">the coil states to be written</param>
   /// <param name="numCoils">the number of coils to be written</param>
   /// <returns>returns the number of coils written</returns>
   public int forceMultipleCoils(
      int slaveAddr,
      int startRef,
      bool[] bitArr,
      int numCoils)
   {
      int[] refArrPtr = new int[bitArr.Length];
      int i = 0;
      int numRegs = 0;

      numRegs = numCoils;

      if (numRegs > bitArr.Length)
      {
         numRegs = bitArr.Length;
      }

      for (i = 0; i < (numRegs); i++)
      {
         if (bitArr[i])
         {
            refArrPtr[i] = 1;
         }
         else
         {
            refArrPtr[i] = 0;
         }
      }
      return (mbusMaster_forceMultipleCoils(mbusHdl, slaveAddr, startRef, refArrPtr, numRegs));
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_writeSingleRegister")]
   static extern int mbusMaster_writeSingleRegister(System.IntPtr mbusHdl, int slaveAddr, int reg, short regVal);

   /// <summary> 
   /// Writes a signed int16 register value.
   /// </summary>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="regAddr">the initial reference address of the register which are supposed to be written</param>
   /// <param name="regVal">the value that should be written on the register</param>
   /// <returns>returns the number of registers written</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. 
   /// None of the versions provides special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol error. 
   /// It must also be handled at any create or use this product.</exception>
   public int writeSingleRegister(
      int slaveAddr,
      int regAddr,
      short regVal)
   {
      return(mbusMaster_writeSingleRegister(mbusHdl, slaveAddr, regAddr,
         regVal));
   }

   /// <summary>
   /// Writes multiple register numbers in an array into device register.
   /// </summary>
   /// <remarks>If you have more registers in your register array than you want to send you should use the writeMultipleRegisters() method.</remarks>
   /// <seealso cref="writeMultipleRegisters(int, int, Array, int)">
   /// writeMultipleRegisters(int, int, Array, int)</seealso>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the group in the array</param>
   /// <param name="regArr">array of register numbers</param>
   /// <returns>returns the number of registers written</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions provides 
   /// special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol error. 
   /// It must also be handled at any create or use this product.</exception>
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_writeMultipleRegisters")]
   static extern int mbusMaster_writeMultipleRegisters(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] short[] refArrPtr, int refCnt);
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_writeMultipleLongInts")]
   static extern int mbusMaster_writeMultipleLongInts(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] int[] refArrPtr, int refCnt);
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_writeMultipleMod10000")]
   static extern int mbusMaster_writeMultipleMod10000(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] int[] refArrPtr, int refCnt);
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_writeMultipleFloats")]
   static extern int mbusMaster_writeMultipleFloats(System.IntPtr mbusHdl, int slaveAddr, int startRef, [In, Out] float[] refArrPtr, int refCnt);
   public int writeMultipleRegisters(
      int slaveAddr,
      int startRef,
      System.Array regArr)
   {
      return(writeMultipleRegisters(slaveAddr, startRef, regArr,
         regArr.Length));
   }


   /// <summary>
   /// Writes content of int16 values in an array of register numbers into the device.
   /// </summary>
   /// <remarks>If you have more registers in a register array than you want to send you should use this method and specify
   /// the number of registers.The exception FTALK_MBUS_EXCEPTION_RESPONSE returns if the number of registers in the array exceeded the 
   /// available range according to the startRef parameter.</remarks>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="startRef">the initial reference of the group in the array</param>
   /// <param name="regArr">array of register numbers</param>
   /// <param name="numRegs">Number of registers</param>
   /// <returns>returns the number of registers written</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions 
   /// provides special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled at any create or use this product.</exception>
   public int writeMultipleRegisters(
      int slaveAddr,
      int startRef,
      System.Array regArr,
      int numRegs)
   {
      if (numRegs > regArr.Length)
      {
         // check for programming/array size error
         throw (new System.ArgumentOutOfRangeException());
      }

      if ((regArr.GetType()==typeof(short[])) ||
         (regArr.GetType()==typeof(ushort[])))
      {
         return(mbusMaster_writeMultipleRegisters(mbusHdl, slaveAddr,
            startRef, (short[]) regArr, numRegs));
      }
      else if ((regArr.GetType()==typeof(int[])) ||
         (regArr.GetType()==typeof(uint[])))
      {
         return(mbusMaster_writeMultipleLongInts(mbusHdl, slaveAddr,
            startRef, (int[]) regArr, numRegs));
      }
      else if (regArr.GetType()==typeof(float[]))
      {
         return(mbusMaster_writeMultipleFloats(mbusHdl, slaveAddr,
            startRef, (float[]) regArr, numRegs));
      }
      else
      {
         // check for programming error; did we get the proper array?
         throw(new System.ArrayTypeMismatchException());
      }
   }
   #endregion
   #region Extended Class-1 commands

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_maskWriteRegister")]
   static extern int mbusMaster_maskWriteRegister(System.IntPtr mbusHdl, int slaveAddr, int reg, short andMask, short orMask);

   /// <summary>
   /// Implements the Modbus protocol -Mask Write Register. This commands allows to read a  holding register, 
   /// binary-and it with an AND mask then binary-or it with an OR mask and store the result back to the register. 
   /// </summary> 
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="regAddr">the reference of the holding register which must be read and stored</param>
   /// <param name="andMask">the contents of the holding register is bit-wise and-ed with this and mask</param>
   /// <param name="orMask">the contents of the holding register is bit-wise ored with this or mask</param>
   /// <returns>returns the number of registers written; this function call will always return 0 to indicate success.</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions provides 
   /// special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled at any create or use this product.</exception>
   public int maskWriteRegister(
      int slaveAddr,
      int regAddr,
      short andMask,
      short orMask)
   {
      return(mbusMaster_maskWriteRegister(mbusHdl, slaveAddr, regAddr,
         andMask, orMask));
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readWriteRegisters")]
   static extern int mbusMaster_readWriteRegisters(System.IntPtr mbusHdl, int slaveAddr, int readRef, [In, Out] short [] readArr, int readCnt,
      int writeRef, [In, Out] short [] writeArr, int writeCnt);

   /// <summary>
   /// Reads an array of int16 values from the device and write an array of values primarily to the device.
   /// </summary>
   /// <remarks>This method is used to write and read back in a single frame. If you want to use different 
   /// number of registers in the array as defined you should use the method readWriteRegsiters with array count parameters.</remarks>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="readRef">the initial reference of the register group which are supposed to be read</param>
   /// <param name="readArr">the array receives the returned register number; the expected register number must 
   /// be specified by the passed array's size; protocol numbering is decremented by -1 automatically </param>
   /// <param name="writeRef">the initial reference of the register group which are supposed to be read</param>
   /// <param name="writeArr">the values that should be written in the register</param>
   /// <returns>returns the number of registers read/written. This function call will return < 0 in the case of an error or the
   /// bus protocol error code (see BusProtocolErrors class constants).</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions provides special 
   /// handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol error. It must also be handled at any 
   /// create or use this product.</exception>
   public int readWriteRegisters(
      int slaveAddr,
      int readRef,
      [In, Out] short [] readArr,
      int writeRef,
      short [] writeArr)
   {
      return(mbusMaster_readWriteRegisters(mbusHdl, slaveAddr, readRef,
         readArr, readArr.Length, writeRef, writeArr, writeArr.Length));
   }


   /// <summary>
   /// Reads an array of int16 values from the device and write an array of values primarily to the device.
   /// </summary>
   /// <remarks>This method is used to write and read back in a single frame. If you have more registers in the array than you want to send you should 
   /// use the readCnt and writeCnt values.</remarks>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="readRef">the initial reference of the register group which are supposed to be read</param>
   /// <param name="readArr">the array receives the returned register number; the expected register number must be 
   /// specified by the passed array's size; protocol numbering is decremented by -1 automatically </param>
   /// <param name="readCnt">the count of registers read</param>
   /// <param name="writeRef">the initial reference of the register group which are supposed to be read</param>
   /// <param name="writeArr">the values that should be written in the register</param>
   /// <param name="writeCnt">the number of registers written</param>
   /// <returns>returns the number of registers read/written. This function call will return < 0 in the case of an 
   /// error or the bus protocol error code (see BusProtocolErrors class constants).</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions provides 
   /// special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled at any create or use this product.</exception>
   public int readWriteRegisters(
      int slaveAddr,
      int readRef,
      [In, Out] short [] readArr,
      int readCnt,
      int writeRef,
      short [] writeArr,
      int writeCnt)
   {
      if (readCnt > readArr.Length)
      {
         // check for programming/array size error
         throw (new System.ArgumentOutOfRangeException());
      }
      if (writeCnt > writeArr.Length)
      {
         // check for programming/array size error
         throw (new System.ArgumentOutOfRangeException());
      }

      return(mbusMaster_readWriteRegisters(mbusHdl, slaveAddr, readRef,
         readArr, readCnt, writeRef, writeArr, writeCnt));
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_readExceptionStatus")]
   static extern int mbusMaster_readExceptionStatus(System.IntPtr mbusHdl, int slaveAddr, out byte statusByte);

   /// <summary>
   /// Reads the exception status byte of the slave.
   /// </summary>
   /// <param name="slaveAddr">the slave address</param>
   /// <param name="statusByte">receives the exception status byte</param>
   /// <returns>returns the result of the native call</returns>
   public int readExceptionStatus(int slaveAddr, out byte statusByte)
   {
      return (mbusMaster_readExceptionStatus(mbusHdl, slaveAddr, out statusByte));
   }
   #endregion
   #region Typed Register Access

   /// <summary>
   /// Reads 32 bit int holding register values into int32Arr; the count is the array's size.
   /// </summary>
   public int readMultipleLongInts(int slaveAddr, int startRef, [In, Out] int[] int32Arr)
   {
      return (mbusMaster_readMultipleLongInts(mbusHdl, slaveAddr, startRef, int32Arr, int32Arr.Length));
   }

   /// <summary>
   /// Reads numRegs 32 bit int holding register values into int32Arr; the count is limited to the array's size.
   /// </summary>
   public int readMultipleLongInts(int slaveAddr, int startRef, [In, Out] int[] int32Arr, int numRegs)
   {
      if (numRegs > int32Arr.Length)
      {
         numRegs = int32Arr.Length;
      }
      return (mbusMaster_readMultipleLongInts(mbusHdl, slaveAddr, startRef, int32Arr, numRegs));
   }

   /// <summary>
   /// Reads 32 bit int input register values into int32Arr; the count is the array's size.
   /// </summary>
   public int readInputLongInts(int slaveAddr, int startRef, [In, Out] int[] int32Arr)
   {
      return (mbusMaster_readInputLongInts(mbusHdl, slaveAddr, startRef, int32Arr, int32Arr.Length));
   }

   /// <summary>
   /// Reads numRegs 32 bit int input register values into int32Arr; the count is limited to the array's size.
   /// </summary>
   public int readInputLongInts(int slaveAddr, int startRef, [In, Out] int[] int32Arr, int numRegs)
   {
      if (numRegs > int32Arr.Length)
      {
         numRegs = int32Arr.Length;
      }
      return (mbusMaster_readInputLongInts(mbusHdl, slaveAddr, startRef, int32Arr, numRegs));
   }

   /// <summary>
   /// Writes 32 bit int values of int32Arr into holding registers; the count is the array's size.
   /// </summary>
   public int writeMultipleLongInts(int slaveAddr, int startRef, int[] int32Arr)
   {
      return (mbusMaster_writeMultipleLongInts(mbusHdl, slaveAddr, startRef, int32Arr, int32Arr.Length));
   }

   /// <summary>
   /// Writes numRegs 32 bit int values of int32Arr into holding registers; the count is limited to the array's size.
   /// </summary>
   public int writeMultipleLongInts(int slaveAddr, int startRef, int[] int32Arr, int numRegs)
   {
      if (numRegs > int32Arr.Length)
      {
         numRegs = int32Arr.Length;
      }
      return (mbusMaster_writeMultipleLongInts(mbusHdl, slaveAddr, startRef, int32Arr, numRegs));
   }

   /// <summary>
   /// Reads 32 bit float holding register values into float32Arr; the count is the array's size.
   /// </summary>
   public int readMultipleFloats(int slaveAddr, int startRef, [In, Out] float[] float32Arr)
   {
      return (mbusMaster_readMultipleFloats(mbusHdl, slaveAddr, startRef, float32Arr, float32Arr.Length));
   }

   /// <summary>
   /// Reads numRegs 32 bit float holding register values into float32Arr; the count is limited to the array's size.
   /// </summary>
   public int readMultipleFloats(int slaveAddr, int startRef, [In, Out] float[] float32Arr, int numRegs)
   {
      if (numRegs > float32Arr.Length)
      {
         numRegs = float32Arr.Length;
      }
      return (mbusMaster_readMultipleFloats(mbusHdl, slaveAddr, startRef, float32Arr, numRegs));
   }

   /// <summary>
   /// Reads 32 bit float input register values into float32Arr; the count is the array's size.
   /// </summary>
   public int readInputFloats(int slaveAddr, int startRef, [In, Out] float[] float32Arr)
   {
      return (mbusMaster_readInputFloats(mbusHdl, slaveAddr, startRef, float32Arr, float32Arr.Length));
   }

   /// <summary>
   /// Reads numRegs 32 bit float input register values into float32Arr; the count is limited to the array's size.
   /// </summary>
   public int readInputFloats(int slaveAddr, int startRef, [In, Out] float[] float32Arr, int numRegs)
   {
      if (numRegs > float32Arr.Length)
      {
         numRegs = float32Arr.Length;
      }
      return (mbusMaster_readInputFloats(mbusHdl, slaveAddr, startRef, float32Arr, numRegs));
   }

   /// <summary>
   /// Writes 32 bit float values of float32Arr into holding registers; the count is the array's size.
   /// </summary>
   public int writeMultipleFloats(int slaveAddr, int startRef, float[] float32Arr)
   {
      return (mbusMaster_writeMultipleFloats(mbusHdl, slaveAddr, startRef, float32Arr, float32Arr.Length));
   }

   /// <summary>
   /// Writes numRegs 32 bit float values of float32Arr into holding registers; the count is limited to the array's size.
   /// </summary>
   public int writeMultipleFloats(int slaveAddr, int startRef, float[] float32Arr, int numRegs)
   {
      if (numRegs > float32Arr.Length)
      {
         numRegs = float32Arr.Length;
      }
      return (mbusMaster_writeMultipleFloats(mbusHdl, slaveAddr, startRef, float32Arr, numRegs));
   }

   /// <summary>
   /// Reads modulo-10000 holding register values into int32Arr; the count is the array's size.
   /// </summary>
   public int readMultipleMod10000(int slaveAddr, int startRef, [In, Out] int[] int32Arr)
   {
      return (mbusMaster_readMultipleMod10000(mbusHdl, slaveAddr, startRef, int32Arr, int32Arr.Length));
   }

   /// <summary>
   /// Reads numRegs modulo-10000 holding register values into int32Arr; the count is limited to the array's size.
   /// </summary>
   public int readMultipleMod10000(int slaveAddr, int startRef, [In, Out] int[] int32Arr, int numRegs)
   {
      if (numRegs > int32Arr.Length)
      {
         numRegs = int32Arr.Length;
      }
      return (mbusMaster_readMultipleMod10000(mbusHdl, slaveAddr, startRef, int32Arr, numRegs));
   }

   /// <summary>
   /// Reads modulo-10000 input register values into int32Arr; the count is the array's size.
   /// </summary>
   public int readInputMod10000(int slaveAddr, int startRef, [In, Out] int[] int32Arr)
   {
      return (mbusMaster_readInputMod10000(mbusHdl, slaveAddr, startRef, int32Arr, int32Arr.Length));
   }

   /// <summary>
   /// Reads numRegs modulo-10000 input register values into int32Arr; the count is limited to the array's size.
   /// </summary>
   public int readInputMod10000(int slaveAddr, int startRef, [In, Out] int[] int32Arr, int numRegs)
   {
      if (numRegs > int32Arr.Length)
      {
         numRegs = int32Arr.Length;
      }
      return (mbusMaster_readInputMod10000(mbusHdl, slaveAddr, startRef, int32Arr, numRegs));
   }

   /// <summary>
   /// Writes modulo-10000 values of int32Arr into holding registers; the count is the array's size.
   /// </summary>
   public int writeMultipleMod10000(int slaveAddr, int startRef, int[] int32Arr)
   {
      return (mbusMaster_writeMultipleMod10000(mbusHdl, slaveAddr, startRef, int32Arr, int32Arr.Length));
   }

   /// <summary>
   /// Writes numRegs modulo-10000 values of int32Arr into holding registers; the count is limited to the array's size.
   /// </summary>
   public int writeMultipleMod10000(int slaveAddr, int startRef, int[] int32Arr, int numRegs)
   {
      if (numRegs > int32Arr.Length)
      {
         numRegs = int32Arr.Length;
      }
      return (mbusMaster_writeMultipleMod10000(mbusHdl, slaveAddr, startRef, int32Arr, numRegs));
   }
   #endregion
   #region Counting/Error Handling
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_getRetryCnt")]
   static extern int mbusMaster_getRetryCnt(System.IntPtr mbusHdl);

   /// <summary>
   /// Gets and sets the retry count for retransmission of a request after none, bad or illegal slave response
   /// has been returned. The retry count may range from 0
   /// to 3.  Values outside this range are forced to the relevant extreme value. The default retry count is 0.
   /// </summary>
   /// <returns>returns the current retry count</returns>
   public int getRetryCnt()
   {
      return(mbusMaster_getRetryCnt(mbusHdl));
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_getTotalCounter")]
   static extern int mbusMaster_getTotalCounter(System.IntPtr mbusHdl);

   /// <summary>
   /// Returns the number of requests carried out by this protocol object
   /// </summary>
   /// <returns>returns the number of requests carried out by this protocol 
   /// object up to this function call</returns>
   public int getTotalCounter()
   {
      return(mbusMaster_getTotalCounter(mbusHdl));
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_resetTotalCounter")]
   static extern void mbusMaster_resetTotalCounter(System.IntPtr mbusHdl);

   /// <summary>
   /// Resets the internal counters to 0.
   /// </summary>
   public void resetTotalCounter()
   {
      mbusMaster_resetTotalCounter(mbusHdl);
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_getSuccessCounter")]
   static extern int mbusMaster_getSuccessCounter(System.IntPtr mbusHdl);

   /// <summary>
   /// Returns the number of successful requests carried out by this
   /// protocol object.
   /// </summary>
   /// <returns>returns the number of successful requests carried out by
   /// this protocol object up to this function call.</returns>
   public int getSuccessCounter()
   {
      return(mbusMaster_getSuccessCounter(mbusHdl));
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_resetSuccessCounter")]
   static extern void mbusMaster_resetSuccessCounter(System.IntPtr mbusHdl);

   /// <summary>
   /// Resets the internal counters to 0.
   /// </summary>
   public void resetSuccessCounter()
   {
      mbusMaster_resetSuccessCounter(mbusHdl);
   }
   #endregion
   #region Endian Handling

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_configureBigEndianInts")]
   static extern void mbusMaster_configureBigEndianInts(System.IntPtr mbusHdl);

   /// <summary> 
   /// Sets big endian ints in the frame data exchange. It is kept in mind when reading and writing multiple 32 bit int register values from a device. 
   /// </summary>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions provides 
   /// special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled at any create or use this product.</exception>
   public void configureBigEndianInts()
   {
      mbusMaster_configureBigEndianInts(mbusHdl);
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_configureSwappedFloats")]
   static extern void mbusMaster_configureSwappedFloats(System.IntPtr mbusHdl);

   /// <summary> 
   /// Sets swapped floats (big endian floats) in the frame data exchange. This caused that it is kept in mind when reading and writing multiple
   /// 32 bit float register values from a device.
   /// </summary>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions provides 
   /// special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled at any create or use this product.</exception>
   public void configureSwappedFloats()
   {
      mbusMaster_configureSwappedFloats(mbusHdl);
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_configureLittleEndianInts")]
   static extern void mbusMaster_configureLittleEndianInts(System.IntPtr mbusHdl);

   /// <summary> 
   /// Sets little endian (not swapped) ints in the frame data exchange. 
   /// </summary>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions provides 
   /// special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled at any create or use this product.</exception>
   public void configureLittleEndianInts()
   {
      mbusMaster_configureLittleEndianInts(mbusHdl);
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_configureIeeeFloats")]
   static extern void mbusMaster_configureIeeeFloats(System.IntPtr mbusHdl);

   /// <summary> 
   /// Sets little endian floats (non-swapped floats) in the frame data exchange. This caused that it is kept in
   /// mind when reading and writing multiple 32 bit float register values from a device.
   /// </summary>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions provides 
   /// special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled at any create or use this product.</exception>
   public void configureIeeeFloats()
   {
      mbusMaster_configureIeeeFloats(mbusHdl);
   }
   private void setBigEndianInts(bool val)
   {
      fSwapInts = val;
      if (val)
      {
         configureBigEndianInts();
      }
      else
      {
         configureLittleEndianInts();
      }
   }

   private void setSwappedFloats(bool value)
   {
      fSwapFloats = value;
      if (value)
      {
         configureSwappedFloats();
      }
      else
      {
         configureIeeeFloats();
      }
   }
   #endregion

   #region Utility Functions
   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_isOpen")]
   static extern int mbusMaster_isOpen(System.IntPtr mbusHdl);

   /// <summary>
   /// This method may be used to find out if this protocol instance has
   /// already been closed by the user or not.
   /// </summary>
   /// <returns>true if the related serial port is open or false if the 
   /// serial port is not open</returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions 
   /// provides special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled at any create or use this product.</exception>
   public bool isOpen()
   {
      return(mbusMaster_isOpen(mbusHdl)==1);
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_closeProtocol")]
   static extern void mbusMaster_closeProtocol(System.IntPtr mbusHdl);

   /// <summary>
   /// Closes the related port.
   /// </summary>
   public void closeProtocol()
   {
      mbusMaster_closeProtocol( mbusHdl);
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_getTimeout")]
   static extern int mbusMaster_getTimeout(System.IntPtr mbusHdl);

   /// <summary>
   /// Gets the timeout until the slave must respond. The bus network builds up taking the 
   /// frame turn-around-time in consideration. Thus the resulting time-out is the configured time out PLUS 
   ///  the turn-around-time of the network. The timeout is set in milliseconds.  The timeout defaults to 1000ms.
   ///  The minimum timeout is 1ms and the maximum timeout is one hour (3'600'000 ms).  Values outside the range 
   ///   are forced to the relevant extreme value.</summary>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions 
   /// provides special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled in any create or use this product.</exception>
   public int getTimeout()
   {
      return mbusMaster_getTimeout(mbusHdl);
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_setPollDelay")]
   static extern int mbusMaster_setPollDelay(System.IntPtr mbusHdl, int pollDelay);

   /// <summary>
   /// Sets the poll delay after which the master polls the salve again after a successful frame.The polldelay is in 
   /// milliseconds.  The pollDelay defaults to 0 ms.  The minimum is 0ms, and the maximum pollDelay
   /// is one hour (3'600'000ms).  Values outside the range are forced to the relevant extreme
   /// value.</summary>
   /// <param name="pollDelay">
   /// the delay after which the master polls the slave again</param>
   /// <returns>
   ///  returns the current poll delay or -1 if no valid parameter has been passed
   /// </returns>
   public int setPollDelay(int pollDelay)
   {
      return mbusMaster_setPollDelay(mbusHdl, pollDelay);
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_getPollDelay")]
   static extern int mbusMaster_getPollDelay(System.IntPtr mbusHdl);

   /// <summary>
   /// Gets the poll delay after which the master polls the salve again after a successful frame. The polldelay is in 
   /// milliseconds.  The pollDelay defaults to 0 ms.  The minimum is 0ms, and the maximum pollDelay
   /// is one hour (3'600'000ms).  Values outside the range are forced to the relevant extreme
   /// value.</summary>
   public int getPollDelay()
   {
      return mbusMaster_getPollDelay(mbusHdl);
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_setTimeout")]
   static extern int mbusMaster_setTimeout(System.IntPtr mbusHdl, int timeOut);

   /// <summary>
   /// Sets the timeout until the slave must respond. The network builds up taking the 
   /// frame turn-around-time in consideration. Thus the resulting time-out is the configured time out PLUS 
   ///  the turn-around-time of the network. The timeout is set in milliseconds.  The minimum timeout is 1ms and the
   ///   maximum timeout is one hour (3'600'000 ms).  Values outside the range are forced to the relevant extreme
   ///    value.</summary>
   /// <param name="timeOut">
   /// the timeout for the response of the slave</param>
   /// <returns>
   ///  returns the current setting of timeout
   /// </returns>
   /// <exception cref="System.IO.IOException">This exception occurs if a communication error occurs. None of the versions 
   /// provides special handling for this exception. It must be handled in any case create or use library.</exception>
   /// <exception cref="ZenveTro.exceptions.BusProtocolException">This exception is used to report all sorts of bus protocol 
   /// error. It must also be handled in any create or use this product.</exception>
   public int setTimeout(int timeOut)
   {
      return mbusMaster_setTimeout(mbusHdl, timeOut);
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_setRetryCnt")]
   static extern int mbusMaster_setRetryCnt(System.IntPtr mbusHdl, int retryCnt);

   /// <summary>
   /// Sets the retry count for retransmission of a request after none, bad or illegal slave response
   /// has been returned. The retry count may range from 0
   /// to 3.  Values outside this range are forced to the relevant extreme value.
   /// </summary>
   /// <param name="retryCnt">the number of retries if none, bad, or illegal slave response has been returned</param>
   /// <returns>
   /// returns the (current) retry count
   /// </returns>
   public int setRetryCnt(int retryCnt)
   {
      return mbusMaster_setRetryCnt(mbusHdl, retryCnt);
   }

   [DllImport("libmbusmaster.dll", EntryPoint = "mbusMaster_getPackageVersion")]
   static extern System.IntPtr mbusMaster_getPackageVersion();

   /// <summary>
   /// Gets the actual product version. This method can also be used to find out if a product is in evaluation version mode or not.
   /// </summary>
   /// <returns>returns the actual product version and EVALUATION_LICENSE if the product is in an evaluation state.</returns>
   public static string getPackageVersion()
   {
      var buffer = mbusMaster_getPackageVersion();
      return Marshal.PtrToStringUni(buffer);
   }
   #endregion

}

} // namespace
