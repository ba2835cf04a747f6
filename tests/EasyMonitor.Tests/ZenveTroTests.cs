/* Tests of 011_ZenveTro: its Modbus master classes, through the libmbusmaster stand-in, against
   DriveSim (the simulated servo drive) on a socat pty pair (RTU, ASCII) and on loopback TCP. */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xunit;
using ZenveTro;

namespace EasyMonitor.Tests
{
    public class ZenveTroTests : IClassFixture<ZenveTroTests.DriveFixture>
    {
        /* socat links a pty pair under /tmp; DriveSim answers on one end and on two TCP ports. */
        public class DriveFixture : IDisposable
        {
            public readonly string Port = "/tmp/zenvetro-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            public readonly int TcpPort = FreePort(), RtuTcpPort = FreePort();
            readonly Process mSocat, mSim;

            public DriveFixture()
            {
                mSocat = Run("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + Port + "-drive");
                for (int i = 0; i < 100 && !(File.Exists(Port) && File.Exists(Port + "-drive")); i++)
                    System.Threading.Thread.Sleep(50);
                string sim = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DriveSim.exe");
                mSim = Run("mono", "\"" + sim + "\" " + Port + "-drive -tcp " + TcpPort + " -rtutcp " + RtuTcpPort);
                Task<string> ready = mSim.StandardOutput.ReadLineAsync();
                if (!ready.Wait(20000) || ready.Result == null || !ready.Result.EndsWith("ready"))
                {
                    Dispose();
                    throw new InvalidOperationException("DriveSim did not start");
                }
            }

            static Process Run(string file, string args)
            {
                ProcessStartInfo info = new ProcessStartInfo(file, args);
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                return Process.Start(info);
            }

            internal static int FreePort()
            {
                TcpListener l = new TcpListener(IPAddress.Loopback, 0);
                l.Start();
                int port = ((IPEndPoint)l.LocalEndpoint).Port;
                l.Stop();
                return port;
            }

            public void Dispose()
            {
                if (!mSim.HasExited) mSim.Kill();
                Process.Start("kill", mSocat.Id.ToString()).WaitForExit(); // TERM, so socat removes its links
                mSocat.WaitForExit(5000);
                File.Delete(Port);
                File.Delete(Port + "-drive");
            }
        }

        readonly DriveFixture mDrive;

        public ZenveTroTests(DriveFixture drive)
        {
            mDrive = drive;
        }

        [Fact]
        public void RtuWritesAndReadsRegistersAndCoils()
        {
            MbusRtuMasterProtocol rtu = new MbusRtuMasterProtocol();
            // the port name as 010 gives it on Windows CE, with a trailing colon
            Assert.Equal(0, rtu.openProtocol(mDrive.Port + ":", 14400, 8, 1, MbusSerialMasterProtocol.SER_PARITY_EVEN));
            try
            {
                Assert.True(rtu.isOpen());
                Assert.Equal(0, rtu.writeMultipleRegisters(1, 0x1000 + 1, new short[] { 7, -2, 300 }));
                short[] regs = new short[3];
                Assert.Equal(0, rtu.readMultipleRegisters(1, 0x1000 + 1, regs));
                Assert.Equal(new short[] { 7, -2, 300 }, regs);
                Assert.Equal(0, rtu.writeCoil(1, 0x427 + 1, true));
                bool[] coils = new bool[2];
                Assert.Equal(0, rtu.readCoils(1, 0x426 + 1, coils));
                Assert.Equal(new[] { false, true }, coils);
            }
            finally
            {
                rtu.closeProtocol();
            }
            Assert.False(rtu.isOpen());
        }

        [Fact]
        public void AsciiWritesMasksAndReadsBackInOneFrame()
        {
            MbusAsciiMasterProtocol ascii = new MbusAsciiMasterProtocol();
            Assert.Equal(0, ascii.openProtocol(mDrive.Port, 9600, 7, 1, MbusSerialMasterProtocol.SER_PARITY_EVEN));
            try
            {
                Assert.Equal(0, ascii.writeSingleRegister(1, 0x2000 + 1, 0x0F0F));
                Assert.Equal(0, ascii.maskWriteRegister(1, 0x2000 + 1, 0x00FF, 0x3000));
                short[] read = new short[1];
                Assert.Equal(0, ascii.readWriteRegisters(1, 0x2000 + 1, read, 0x2001 + 1, new short[] { 5 }));
                Assert.Equal(0x300F, read[0]);
                Assert.Equal(0, ascii.readMultipleRegisters(1, 0x2001 + 1, read));
                Assert.Equal(5, read[0]);
            }
            finally
            {
                ascii.closeProtocol();
            }
        }

        [Fact]
        public void TcpKeepsTheWordOrderOf32BitValues()
        {
            MbusTcpMasterProtocol tcp = new MbusTcpMasterProtocol();
            Assert.Equal(502, tcp.port);
            tcp.port = (short)mDrive.TcpPort;
            Assert.Equal(0, tcp.openProtocol("127.0.0.1"));
            try
            {
                Assert.Equal(0, tcp.writeMultipleLongInts(1, 0x3000 + 1, new[] { 0x12345678, -2 }));
                short[] words = new short[4];
                Assert.Equal(0, tcp.readMultipleRegisters(1, 0x3000 + 1, words));
                Assert.Equal(new short[] { 0x5678, 0x1234, -2, -1 }, words);
                tcp.bigEndianInts = true;
                int[] ints = new int[1];
                Assert.Equal(0, tcp.readInputLongInts(1, 0x3000 + 1, ints));
                Assert.Equal(0x56781234, ints[0]);
                Assert.Equal(0, tcp.writeMultipleMod10000(1, 0x3004 + 1, new[] { 123456789 }));
                Assert.Equal(0, tcp.readMultipleRegisters(1, 0x3004 + 1, words, 2));
                Assert.Equal(new short[] { 12345, 6789 }, new[] { words[0], words[1] });
                float[] floats = { 2.5f };
                Assert.Equal(0, tcp.writeMultipleFloats(1, 0x3008 + 1, floats));
                floats[0] = 0;
                Assert.Equal(0, tcp.readMultipleFloats(1, 0x3008 + 1, floats));
                Assert.Equal(2.5f, floats[0]);
            }
            finally
            {
                tcp.closeProtocol();
            }
        }

        [Fact]
        public void RtuOverTcpForcesCoilsAndCountsRequests()
        {
            MbusRtuOverTcpMasterProtocol rtu = new MbusRtuOverTcpMasterProtocol();
            Assert.Equal(1100, rtu.port);
            rtu.port = (short)mDrive.RtuTcpPort;
            Assert.Equal(0, rtu.openProtocol());
            try
            {
                bool[] bits = { true, false, true, true, false, false, false, false, true };
                Assert.Equal(0, rtu.forceMultipleCoils(1, 0x500 + 1, bits));
                bool[] read = new bool[9];
                Assert.Equal(0, rtu.readInputDiscretes(1, 0x500 + 1, read));
                Assert.Equal(bits, read);
                Assert.Equal(2, rtu.getTotalCounter());
                Assert.Equal(2, rtu.getSuccessCounter());
            }
            finally
            {
                rtu.closeProtocol();
            }
        }

        [Fact]
        public void FailuresGiveTheirCodeAndText()
        {
            MbusRtuMasterProtocol rtu = new MbusRtuMasterProtocol();
            short[] regs = new short[1];
            Assert.Equal(BusProtocolErrors.FTALK_ILLEGAL_STATE_ERROR, rtu.readMultipleRegisters(1, 1, regs));
            Assert.Equal(BusProtocolErrors.FTALK_PORT_NOT_AVAIL, rtu.openProtocol("/tmp/no-such-port", 19200, 8, 1, 0));
            Assert.Equal(0, rtu.openProtocol(mDrive.Port, 19200, 8, 1, 0));
            try
            {
                rtu.timeout = 200;
                rtu.retryCnt = 1;
                Stopwatch watch = Stopwatch.StartNew();
                int res = rtu.readMultipleRegisters(2, 0x9005 + 1, regs); // no slave 2 on the line
                Assert.Equal(BusProtocolErrors.FTALK_REPLY_TIMEOUT_ERROR, res);
                Assert.InRange(watch.ElapsedMilliseconds, 350, 3000);
                Assert.Equal("Reply time-out", BusProtocolErrors.getBusProtocolErrorText(res));
                byte status;
                res = rtu.readExceptionStatus(1, out status); // the drive has no function 7
                Assert.Equal(BusProtocolErrors.FTALK_MBUS_ILLEGAL_FUNCTION_RESPONSE, res);
                Assert.Equal("Illegal Function exception response", BusProtocolErrors.getBusProtocolErrorText(res));
                Assert.Equal(BusProtocolErrors.FTALK_ILLEGAL_ARGUMENT_ERROR, rtu.readMultipleRegisters(1, 0x9005 + 1, new short[126]));
                Assert.Equal(0, rtu.getSuccessCounter());
            }
            finally
            {
                rtu.closeProtocol();
            }
            MbusTcpMasterProtocol tcp = new MbusTcpMasterProtocol();
            tcp.port = (short)DriveFixture.FreePort();
            Assert.Equal(BusProtocolErrors.FTALK_TCPIP_CONNECT_ERR, tcp.openProtocol());
        }
    }
}
