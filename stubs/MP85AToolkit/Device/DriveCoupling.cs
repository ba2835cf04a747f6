/*
 * Stand-in coupling of the simulated MP85A to the simulated servo drive (stubs/DriveSim), for the
 * press station's force regulation: when the environment variable MP85A_FORCE_DRIVE names
 * DriveSim's Modbus TCP endpoint (host:port, e.g. 127.0.0.1:5020 with DriveSim -tcp 5020), the
 * idle force of channel Y follows the drive's position (register 0x9000, 32 bit, 0.01 mm): a
 * spring of 100 N per mm beyond a contact at 10 mm, and the device starts no cycle by itself
 * (the press station starts them). Without the variable, or while a measuring cycle records its
 * curve, the force is as before.
 */
using System;
using System.Net.Sockets;

namespace SELDAVIK.MP85AToolkit.Simulation
{
    internal partial class SimulatedDevice
    {
        const double ContactMillimetres = 10.0, NewtonPerMillimetre = 100.0;
        static string sForceDrive
        {
            get { return Environment.GetEnvironmentVariable("MP85A_FORCE_DRIVE"); }
        }

        /// <summary>The spring force at the drive's position; 0 without a coupled drive or on any error.</summary>
        static double DriveForce()
        {
            if (string.IsNullOrEmpty(sForceDrive))
            {
                return 0.0;
            }
            try
            {
                string[] hostPort = sForceDrive.Split(':');
                using (TcpClient client = new TcpClient(hostPort[0], int.Parse(hostPort[1])))
                {
                    NetworkStream stream = client.GetStream();
                    stream.ReadTimeout = 500;
                    // MBAP header (transaction 1, protocol 0, length 6, unit 1), then FC 3 at 0x9000, 2 registers
                    byte[] request = { 0, 1, 0, 0, 0, 6, 1, 3, 0x90, 0x00, 0, 2 };
                    stream.Write(request, 0, request.Length);
                    byte[] reply = new byte[13];
                    for (int got = 0; got < reply.Length;)
                    {
                        int n = stream.Read(reply, got, reply.Length - got);
                        if (n <= 0 || reply[7] != 3) return 0.0;
                        got += n;
                    }
                    double position = (reply[9] << 24 | reply[10] << 16 | reply[11] << 8 | reply[12]) / 100.0;
                    return Math.Max(0.0, position - ContactMillimetres) * NewtonPerMillimetre;
                }
            }
            catch (Exception)
            {
                return 0.0;
            }
        }
    }
}
