/*
 * DriveSim: stand-in for the IAI servo drive that 010 commands by Modbus. It answers as slave 1
 *   - on a serial device, Modbus RTU or ASCII (an ASCII frame starts with ':'), normally the
 *     slave end of a socat pty pair whose other end is linked as /dev/ttyUSB0;
 *   - with -tcp <port>, as a Modbus TCP server on 127.0.0.1;
 *   - with -rtutcp <port>, as a Modbus RTU-over-TCP server on 127.0.0.1.
 * Usage: mono DriveSim.exe [<serial device>] [-tcp <port>] [-rtutcp <port>]
 * It runs until the serial device closes or the process is ended.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DriveSim
{
    public static class Program
    {
        const byte SlaveAddr = 1;
        static readonly Drive mDrive = new Drive();

        public static int Main(string[] args)
        {
            string device = null;
            List<Thread> threads = new List<Thread>();
            for (int i = 0; i < args.Length; i++)
            {
                if ((args[i] == "-tcp" || args[i] == "-rtutcp") && i + 1 < args.Length)
                {
                    bool rtu = args[i] == "-rtutcp";
                    TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[++i]));
                    listener.Start();
                    threads.Add(Start(() => ThreadListen(listener, rtu)));
                }
                else if (device == null && !args[i].StartsWith("-"))
                    device = args[i];
                else
                {
                    Console.Error.WriteLine("usage: DriveSim.exe [<serial device>] [-tcp <port>] [-rtutcp <port>]");
                    return 2;
                }
            }
            if (device == null && threads.Count == 0)
            {
                Console.Error.WriteLine("usage: DriveSim.exe [<serial device>] [-tcp <port>] [-rtutcp <port>]");
                return 2;
            }
            if (device != null)
            {
                using (FileStream port = new FileStream(device, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
                {
                    Console.WriteLine("DriveSim: slave " + SlaveAddr + " on " + device + " ready");
                    try { ServeSerial(port, true); }
                    catch (IOException) { } // the other end of the pty pair is gone
                }
                return 0;
            }
            Console.WriteLine("DriveSim: slave " + SlaveAddr + " ready");
            foreach (Thread t in threads)
                t.Join();
            return 0;
        }

        static Thread Start(ThreadStart body)
        {
            Thread t = new Thread(body);
            t.IsBackground = true;
            t.Start();
            return t;
        }

        static void ThreadListen(TcpListener listener, bool rtu)
        {
            for (;;)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                Start(() =>
                {
                    using (client)
                    {
                        try
                        {
                            if (rtu) ServeSerial(client.GetStream(), false);
                            else ServeTcp(client.GetStream());
                        }
                        catch (IOException) { }
                    }
                });
            }
        }

        /* Modbus TCP: MBAP header (transaction, protocol 0, length, unit), then the PDU. */
        static void ServeTcp(Stream s)
        {
            byte[] head = new byte[7];
            while (ReadFull(s, head, 7))
            {
                int len = (head[4] << 8 | head[5]) - 1;
                if (len < 1 || len > 253 || head[2] != 0 || head[3] != 0)
                    return;
                byte[] pdu = new byte[len];
                if (!ReadFull(s, pdu, len))
                    return;
                if (head[6] != SlaveAddr)
                    continue;
                byte[] reply = mDrive.Process(pdu);
                byte[] frame = new byte[7 + reply.Length];
                Array.Copy(head, frame, 4);
                frame[4] = (byte)((reply.Length + 1) >> 8);
                frame[5] = (byte)(reply.Length + 1);
                frame[6] = head[6];
                Array.Copy(reply, 0, frame, 7, reply.Length);
                s.Write(frame, 0, frame.Length);
                s.Flush();
            }
        }

        static bool ReadFull(Stream s, byte[] b, int n)
        {
            for (int got = 0; got < n; )
            {
                int k = s.Read(b, got, n - got);
                if (k <= 0) return false;
                got += k;
            }
            return true;
        }

        /* RTU (address, PDU, CRC) or, where allowed, ASCII (':', hex, LRC, CR LF) frames on a byte stream. */
        static void ServeSerial(Stream s, bool ascii)
        {
            List<byte> buf = new List<byte>();
            byte[] chunk = new byte[512];
            for (;;)
            {
                int k = s.Read(chunk, 0, chunk.Length);
                if (k <= 0)
                    return;
                for (int i = 0; i < k; i++)
                    buf.Add(chunk[i]);
                for (;;)
                {
                    int used = ascii && buf[0] == ':' ? TakeAscii(s, buf) : TakeRtu(s, buf);
                    if (used == 0)
                        break;
                    buf.RemoveRange(0, used);
                    if (buf.Count == 0)
                        break;
                }
            }
        }

        /* Length of an RTU request from its function code; 0 when still unknown. */
        static int RequestLength(List<byte> b)
        {
            if (b.Count < 2) return 0;
            switch (b[1])
            {
                case 1: case 2: case 3: case 4: case 5: case 6: return 8;
                case 7: return 4;
                case 15: case 16: return b.Count < 7 ? 0 : 9 + b[6];
                case 0x16: return 10;
                case 0x17: return b.Count < 11 ? 0 : 13 + b[10];
            }
            for (int n = 4; n <= b.Count && n <= 256; n++) // other functions: the first length whose CRC fits
                if (Crc(b, n - 2) == (b[n - 2] | b[n - 1] << 8)) return n;
            return 0;
        }

        /* Takes one RTU frame from the front of buf and answers it; returns the bytes used (1 to skip a byte on a bad CRC). */
        static int TakeRtu(Stream s, List<byte> buf)
        {
            int n = RequestLength(buf);
            if (n == 0 || buf.Count < n)
                return 0;
            if (Crc(buf, n - 2) != (buf[n - 2] | buf[n - 1] << 8))
                return 1;
            byte addr = buf[0];
            byte[] pdu = buf.GetRange(1, n - 3).ToArray();
            if (addr == SlaveAddr || addr == 0)
            {
                byte[] reply = mDrive.Process(pdu);
                if (addr == SlaveAddr)
                {
                    List<byte> f = new List<byte> { addr };
                    f.AddRange(reply);
                    ushort crc = Crc(f, f.Count);
                    f.Add((byte)crc);
                    f.Add((byte)(crc >> 8));
                    s.Write(f.ToArray(), 0, f.Count);
                    s.Flush();
                }
            }
            return n;
        }

        static int TakeAscii(Stream s, List<byte> buf)
        {
            int end = buf.IndexOf((byte)'\n');
            if (end < 0)
                return buf.Count > 600 ? buf.Count : 0;
            string text = Encoding.ASCII.GetString(buf.GetRange(1, end - 1).ToArray()).TrimEnd('\r');
            byte[] raw;
            try
            {
                if (text.Length < 6 || text.Length % 2 != 0) return end + 1;
                raw = new byte[text.Length / 2];
                for (int i = 0; i < raw.Length; i++)
                    raw[i] = Convert.ToByte(text.Substring(2 * i, 2), 16);
            }
            catch (FormatException) { return end + 1; }
            if (Lrc(raw, raw.Length - 1) != raw[raw.Length - 1])
                return end + 1;
            if (raw[0] == SlaveAddr || raw[0] == 0)
            {
                byte[] pdu = new byte[raw.Length - 2];
                Array.Copy(raw, 1, pdu, 0, pdu.Length);
                byte[] reply = mDrive.Process(pdu);
                if (raw[0] == SlaveAddr)
                {
                    byte[] f = new byte[reply.Length + 2];
                    f[0] = SlaveAddr;
                    Array.Copy(reply, 0, f, 1, reply.Length);
                    f[f.Length - 1] = Lrc(f, f.Length - 1);
                    StringBuilder sb = new StringBuilder(":");
                    foreach (byte b in f)
                        sb.Append(b.ToString("X2"));
                    byte[] line = Encoding.ASCII.GetBytes(sb.Append("\r\n").ToString());
                    s.Write(line, 0, line.Length);
                    s.Flush();
                }
            }
            return end + 1;
        }

        static ushort Crc(IList<byte> b, int n)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < n; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        static byte Lrc(byte[] b, int n)
        {
            byte sum = 0;
            for (int i = 0; i < n; i++)
                sum += b[i];
            return (byte)-sum;
        }
    }
}
