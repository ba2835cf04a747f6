/*
 * Stand-in for the MP85A device: its object dictionary (not the device library). Reads and
 * writes of the entries the program names act on the simulated state; any other entry is kept
 * as a plain value of the active parameter set. Tolerance window w (0..8) is 0x2943 + w: sub 1
 * its type code (WindowTypes), 2 its name, 13 its mode word, 14..17 its statistics words
 * (MinX, MaxX, MaxY, MinY), as in the result files. Called with the device's Lock held.
 */
using System;
using System.IO;

namespace SELDAVIK.MP85AToolkit.Simulation
{
    internal partial class SimulatedDevice
    {
        public const string FirmwareVersion = "2.1s";
        public const ushort AmplifierType = 5088;   // MP85A

        public long ReadNumber(ushort index, byte sub)
        {
            Update();
            if (index >= 0x2943 && index <= 0x294B && (sub == 1 || (sub >= 13 && sub <= 17)))
            {
                WindowData w = Work.ToleranceWindows[index - 0x2943];
                switch (sub)
                {
                    case 1: return (long)w.WindowType;
                    case 13: return w.Mode;
                    case 14: return w.StatMinX;
                    case 15: return w.StatMaxX;
                    case 16: return w.StatMaxY;
                    default: return w.StatMinY;
                }
            }
            switch (index)
            {
                case 0x2081: return AmplifierType;
                case 0x208A: return 4 * 1024 * 1024 - 1024 * mTransfer.Count;
                case 0x2116: return CurrentSet;
                case 0x2271: return 6700;
                case 0x2320: return OutputWord;
                case 0x2321: return DIOState;
                case 0x281A:
                    if (sub == 1) return TransferLength;
                    if (sub == 3) return TransferAction;
                    break;
                case 0x2930:
                case 0x2950:
                    if (sub == 1) return (long)Error;
                    if (sub == 5) return AlarmReason;
                    if (sub == 6) return EndReason;
                    break;
                case 0x215E:
                case 0x215F:
                case 0x2600:
                case 0x2806:
                case 0x20F0:
                case 0x20F1:
                    return 0;
            }
            return Work.Get(index, sub);
        }

        public string ReadText(ushort index, byte sub, uint length)
        {
            Update();
            string text;
            switch ((uint)index << 8 | sub)
            {
                case 0x100900: text = "1.0"; break;
                case 0x100A00: text = FirmwareVersion; break;
                case 0x208200: text = "SIM" + Number.ToString("000000"); break;
                case 0x291F00: text = PartID; break;
                case 0x292001: text = mSending != null ? mSending.PartID : PartID; break;
                case 0x292002: text = mSending != null ? mSending.SubDir : SubDirectory; break;
                case 0x281A02: return TransferChunk(length);
                case 0x281A04: text = mSending != null ? mSending.Name : ""; break;
                case 0x281A05: text = mSending != null ? mSending.PartID : ""; break;
                case 0x281A06: text = mSending != null ? mSending.SubDir : ""; break;
                default:
                    bool window = index >= 0x2943 && index <= 0x294B && sub == 2;
                    text = window ? Work.ToleranceWindows[index - 0x2943].Name : GetText(index, sub);
                    break;
            }
            return length > 0 && text.Length > length ? text.Substring(0, (int)length) : text;
        }

        public void WriteNumber(ushort index, byte sub, long value)
        {
            Update();
            if (index >= 0x2943 && index <= 0x294B && (sub == 1 || (sub >= 13 && sub <= 17)))
            {
                WindowData w = Work.ToleranceWindows[index - 0x2943];
                ushort v = (ushort)value;
                switch (sub)
                {
                    case 1: w.WindowType = (WindowTypes)v; break;
                    case 13: w.Mode = v; break;
                    case 14: w.StatMinX = v; break;
                    case 15: w.StatMaxX = v; break;
                    case 16: w.StatMaxY = v; break;
                    default: w.StatMinY = v; break;
                }
                return;
            }
            switch (index)
            {
                case 0x20F0:
                    if (value > 0 && value < Stored.Length)
                    {
                        Stored[value].Save(Path.Combine(CardFolder, "PARA" + value.ToString("00") + ".XML"));
                    }
                    return;
                case 0x20F1:
                    string file = Path.Combine(CardFolder, "PARA" + value.ToString("00") + ".XML");
                    if (value > 0 && value < Stored.Length && File.Exists(file))
                    {
                        Stored[value] = ParameterSetData.Load(file);
                        LoadSet((ushort)value);
                    }
                    return;
                case 0x2116:
                    LoadSet((ushort)value);
                    return;
                case 0x215E:
                case 0x215F:
                    Teach(sub == 1, index == 0x215E);
                    return;
                case 0x2320:
                    OutputWord = (ushort)value;
                    return;
                case 0x2600:
                    if (value != 0)
                    {
                        ChannelData c = sub == 2 ? Work.ChannelY : Work.ChannelX;
                        c.ZeroValue = Sample(sub != 2) + c.ZeroValue;
                    }
                    return;
                case 0x2806:
                    TransferInit();
                    return;
                case 0x281A:
                    if (sub == 1 && value == 0)
                    {
                        TransferAcknowledge();
                    }
                    return;
                case 0x2930:
                case 0x2950:
                    if (sub == 1)
                    {
                        Error = (Process.enError)value;
                        return;
                    }
                    break;
            }
            Work.Set(index, sub, value);
        }

        public void WriteText(ushort index, byte sub, string text)
        {
            Update();
            text = text ?? "";
            if (index >= 0x2943 && index <= 0x294B && sub == 2)
            {
                Work.ToleranceWindows[index - 0x2943].Name = text;
            }
            else if (index == 0x291F && sub == 0)
            {
                PartID = text;
            }
            else if (index == 0x20F5 && sub == 0)
            {
                string path = MMC.OnCard(this, text.TrimEnd('\0'));
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            else
            {
                SetText(index, sub, text);
            }
        }

        /// <summary>Two-point teach-in: the point takes the current electrical and shown values.</summary>
        public void Teach(bool x, bool first)
        {
            ChannelData c = x ? Work.ChannelX : Work.ChannelY;
            double el = Electrical(x);
            float shown = Physical(c, el) + c.ZeroValue;
            if (first)
            {
                c.X1 = (float)el;
                c.Y1 = shown;
            }
            else
            {
                c.X2 = (float)el;
                c.Y2 = shown;
            }
        }
    }
}
