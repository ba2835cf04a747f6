/*
 * Drive: the simulated IAI servo drive behind DriveSim. It keeps the holding registers and coils
 * 010 uses and answers Modbus requests (a PDU in, a PDU out):
 *   0x9000/0x9001 current position, 0x900A/0x900B speed, 0x900C/0x900D current (32 bit, high
 *   word first, position and speed in 0.01 units); 0x9005 status word (PWR, SV, ALMH, ALML,
 *   HEND, PEND); 0x9900..0x9908 move block (target, band, speed, acceleration, current, control);
 *   coils 0x403 servo on, 0x407 alarm reset, 0x40B home, 0x427 Modbus control.
 * Writing the move block starts a move towards its target at its speed while the servo is on;
 * a rising edge on the home coil drives the position to 0 and sets home end. The position
 * follows the elapsed time. Input registers and discrete inputs read the same tables.
 */
using System;

namespace DriveSim
{
    public class Drive
    {
        const int POS = 0x9000, SPEED = 0x900A, CURRENT = 0x900C, STATUS = 0x9005, BLOCK = 0x9900;
        const int COIL_SERVO = 0x403, COIL_RESET = 0x407, COIL_HOME = 0x40B;
        const int PWR = 1 << 13, SV = 1 << 12, ALMH = 1 << 10, ALML = 1 << 9, HEND = 1 << 4, PEND = 1 << 3;
        const double HomeSpeed = 2000; // 0.01 units per second

        readonly ushort[] mRegs = new ushort[0x10000];
        readonly bool[] mCoils = new bool[0x10000];
        readonly object mLock = new object();
        double mPosition, mTarget, mSpeed;
        bool mMoving, mHoming, mHomed, mAlarm;
        DateTime mLast = DateTime.UtcNow;

        public Drive()
        {
            Update();
        }

        /* Moves the position on by the time passed since the last request, then refreshes the registers. */
        void Advance()
        {
            DateTime now = DateTime.UtcNow;
            double step = mSpeed * (now - mLast).TotalSeconds;
            mLast = now;
            if (mMoving)
            {
                if (Math.Abs(mTarget - mPosition) <= step)
                {
                    mPosition = mTarget;
                    mMoving = false;
                    if (mHoming) { mHoming = false; mHomed = true; }
                }
                else
                    mPosition += Math.Sign(mTarget - mPosition) * step;
            }
            Update();
        }

        void Update()
        {
            bool servo = mCoils[COIL_SERVO];
            int status = PWR | (servo ? SV : 0) | (mAlarm ? ALMH | ALML : 0) | (mHomed ? HEND : 0)
                | (servo && !mMoving ? PEND : 0);
            mRegs[STATUS] = (ushort)status;
            Put32(POS, (int)Math.Round(mPosition));
            Put32(SPEED, mMoving ? (int)mSpeed : 0);
            Put32(CURRENT, mMoving ? mRegs[BLOCK + 7] : 0);
        }

        void Put32(int reg, int value)
        {
            mRegs[reg] = (ushort)(value >> 16);
            mRegs[reg + 1] = (ushort)value;
        }

        int Get32(int reg)
        {
            return mRegs[reg] << 16 | mRegs[reg + 1];
        }

        void CoilWritten(int addr, bool value, bool old)
        {
            if (addr == COIL_SERVO && !value)
                mMoving = mHoming = false;
            else if (addr == COIL_RESET && value && !old)
                mAlarm = false;
            else if (addr == COIL_HOME && value && !old && mCoils[COIL_SERVO])
            {
                mTarget = 0;
                mSpeed = HomeSpeed;
                mMoving = mHoming = true;
                mHomed = false;
            }
        }

        void BlockWritten()
        {
            if (!mCoils[COIL_SERVO])
                return;
            mTarget = Get32(BLOCK);
            mSpeed = Get32(BLOCK + 4);
            mMoving = mSpeed > 0 && mTarget != mPosition;
            mHoming = false;
        }

        static byte[] Exception(byte fc, byte code)
        {
            return new byte[] { (byte)(fc | 0x80), code };
        }

        static int Word(byte[] p, int i)
        {
            return p[i] << 8 | p[i + 1];
        }

        /* Answers one request PDU; null when the request is too short to be one. */
        public byte[] Process(byte[] pdu)
        {
            lock (mLock)
            {
                Advance();
                byte[] reply = Answer(pdu);
                Update();
                return reply;
            }
        }

        byte[] Answer(byte[] p)
        {
            byte fc = p[0];
            if (fc != 1 && fc != 2 && fc != 3 && fc != 4 && fc != 5 && fc != 6 && fc != 15 && fc != 16 && fc != 0x16 && fc != 0x17)
                return Exception(fc, 1);
            if (p.Length < 5)
                return Exception(fc, 3);
            int addr = Word(p, 1), cnt = Word(p, 3);
            switch (fc)
            {
                case 1:
                case 2:
                    {
                        if (cnt < 1 || cnt > 2000) return Exception(fc, 3);
                        if (addr + cnt > 0x10000) return Exception(fc, 2);
                        byte[] r = new byte[2 + (cnt + 7) / 8];
                        r[0] = fc;
                        r[1] = (byte)(r.Length - 2);
                        for (int i = 0; i < cnt; i++)
                            if (mCoils[addr + i]) r[2 + i / 8] |= (byte)(1 << (i % 8));
                        return r;
                    }
                case 3:
                case 4:
                    if (cnt < 1 || cnt > 125) return Exception(fc, 3);
                    if (addr + cnt > 0x10000) return Exception(fc, 2);
                    return Registers(fc, addr, cnt);
                case 5:
                    if (cnt != 0 && cnt != 0xFF00) return Exception(fc, 3);
                    bool old = mCoils[addr];
                    mCoils[addr] = cnt != 0;
                    CoilWritten(addr, cnt != 0, old);
                    return Echo(p);
                case 6:
                    mRegs[addr] = (ushort)cnt;
                    if (addr >= BLOCK && addr <= BLOCK + 8) BlockWritten();
                    return Echo(p);
                case 15:
                    if (cnt < 1 || cnt > 1968 || p.Length < 6 + (cnt + 7) / 8) return Exception(fc, 3);
                    if (addr + cnt > 0x10000) return Exception(fc, 2);
                    for (int i = 0; i < cnt; i++)
                    {
                        bool was = mCoils[addr + i];
                        mCoils[addr + i] = (p[6 + i / 8] >> (i % 8) & 1) == 1;
                        CoilWritten(addr + i, mCoils[addr + i], was);
                    }
                    return Echo(p);
                case 16:
                    if (cnt < 1 || cnt > 123 || p.Length < 6 + 2 * cnt) return Exception(fc, 3);
                    if (addr + cnt > 0x10000) return Exception(fc, 2);
                    WriteRegisters(p, 6, addr, cnt);
                    return Echo(p);
                case 0x16:
                    if (p.Length < 7) return Exception(fc, 3);
                    mRegs[addr] = (ushort)((mRegs[addr] & cnt) | (Word(p, 5) & ~cnt));
                    return new byte[] { p[0], p[1], p[2], p[3], p[4], p[5], p[6] };
                default:
                    {
                        int wAddr = Word(p, 5), wCnt = p.Length >= 9 ? Word(p, 7) : 0;
                        if (cnt < 1 || cnt > 125 || wCnt < 1 || wCnt > 121 || p.Length < 10 + 2 * wCnt) return Exception(fc, 3);
                        if (addr + cnt > 0x10000 || wAddr + wCnt > 0x10000) return Exception(fc, 2);
                        WriteRegisters(p, 10, wAddr, wCnt);
                        return Registers(fc, addr, cnt);
                    }
            }
        }

        byte[] Registers(byte fc, int addr, int cnt)
        {
            byte[] r = new byte[2 + 2 * cnt];
            r[0] = fc;
            r[1] = (byte)(2 * cnt);
            for (int i = 0; i < cnt; i++)
            {
                r[2 + 2 * i] = (byte)(mRegs[addr + i] >> 8);
                r[3 + 2 * i] = (byte)mRegs[addr + i];
            }
            return r;
        }

        void WriteRegisters(byte[] p, int at, int addr, int cnt)
        {
            bool block = false;
            for (int i = 0; i < cnt; i++)
            {
                mRegs[addr + i] = (ushort)Word(p, at + 2 * i);
                block |= addr + i >= BLOCK && addr + i <= BLOCK + 8;
            }
            if (block) BlockWritten();
        }

        static byte[] Echo(byte[] p)
        {
            byte[] r = new byte[5];
            Array.Copy(p, r, 5);
            return r;
        }
    }
}
