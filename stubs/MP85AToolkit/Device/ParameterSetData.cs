/*
 * Stand-in for the MP85A device: the contents of one parameter set (not the device library's
 * type). The simulated device keeps one working copy and 32 stored sets (0 = factory settings);
 * SaveToXML/RestoreFromXML and the memory card write this class as plain XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace SELDAVIK.MP85AToolkit.Simulation
{
    public class ChannelData
    {
        public string Name = "";
        public SensorTypes SensorType = SensorTypes.FULLBRIDGE;
        public ElectricalRanges ElectricalRange = ElectricalRanges.R0V004PV;
        public SSIResolutions SSIResolution = SSIResolutions.BIT24;
        public SSICodings SSICoding = SSICodings.GRAYCODE;
        public TurnDirection TurnDirection = TurnDirection.OFF;
        public ZeroIndex ZeroIndex = ZeroIndex.OFF;
        public Units PhysicalUnit = Units.NoUnit;
        public Units ElectricalUnit = Units.V;
        /// <summary>Two-point scaling: electrical X1/X2 give physical Y1/Y2.</summary>
        public float X1, Y1, X2 = 2, Y2 = 1;
        public float ZeroValue;
    }

    public class CornerData
    {
        public double X, Y;
        public CornerData() { }
        public CornerData(double x, double y) { X = x; Y = y; }
    }

    public class WindowData
    {
        public string Name = "";
        public WindowTypes WindowType = WindowTypes.NONE;
        public CornerData TopLeft = new CornerData(), TopRight = new CornerData(), BottomLeft = new CornerData(), BottomRight = new CornerData();
        public bool Active, UseInTotalResult = true, NoEvaluationForExit, RespectSequence, SequenceActivateNext, XRelative, YRelative;
        /// <summary>Window mode word (SDO sub 13): bit 8 min/max window, bit 9 mean window, bit 1 real time.</summary>
        public ushort Mode = 0x100;
        /// <summary>Statistics words (SDO subs 14..17): bit 0 entry side, bit 1 exit side, bit 2 statistic on.
        /// MinX goes with the left side, MaxX with the right, MinY with the top, MaxY with the bottom.</summary>
        public ushort StatMinX, StatMaxX, StatMaxY, StatMinY;

        public void SetBox(double minX, double maxX, double minY, double maxY)
        {
            TopLeft = new CornerData(minX, maxY);
            TopRight = new CornerData(maxX, maxY);
            BottomLeft = new CornerData(minX, minY);
            BottomRight = new CornerData(maxX, minY);
        }
    }

    /// <summary>A stored object-dictionary value of a set that has no place of its own.</summary>
    public class SdoValue
    {
        [XmlAttribute] public uint Key;
        [XmlAttribute] public long Number;
        [XmlAttribute] public string Text;
    }

    [XmlRoot("ParameterSet")]
    public class ParameterSetData
    {
        public string Name = "";
        public SSIBaudrates SSIBaudrate = SSIBaudrates.KB500;
        public ChannelData ChannelX = new ChannelData(), ChannelY = new ChannelData();
        public WindowData RangeWindow = new WindowData(), AlarmWindow = new WindowData();
        public WindowData[] ToleranceWindows = new WindowData[9];
        public float XRelativeToPositionOffset, YTriggerLevel;
        public ushort BandPointCount;
        public CornerData[] BandPoints = new CornerData[0];
        public List<SdoValue> Values = new List<SdoValue>();

        /// <summary>The factory settings: a 10 mm / 1000 N press-fit with one tolerance window.</summary>
        public static ParameterSetData Factory()
        {
            ParameterSetData p = new ParameterSetData();
            p.Name = "Factory";
            p.ChannelX.Name = "Displacement";
            p.ChannelX.SensorType = SensorTypes.LVDT;
            p.ChannelX.PhysicalUnit = Units.mm;
            p.ChannelX.ElectricalUnit = Units.V;
            p.ChannelX.Y2 = 10;
            p.ChannelY.Name = "Force";
            p.ChannelY.PhysicalUnit = Units.N;
            p.ChannelY.Y2 = 1000;
            p.RangeWindow.Name = "Range";
            p.RangeWindow.WindowType = WindowTypes.NONE;
            p.RangeWindow.SetBox(0, 12, 0, 1200);
            p.AlarmWindow.Name = "Alarm";
            p.AlarmWindow.SetBox(-1, 15, -100, 1500);
            for (int i = 0; i < 9; i++)
            {
                p.ToleranceWindows[i] = new WindowData();
            }
            WindowData w = p.ToleranceWindows[0];
            w.Name = "Final force";
            w.WindowType = WindowTypes.TOLERANCE;
            w.Active = true;
            w.SetBox(8.5, 9.5, 650, 1000);
            w.StatMinX = 1 | 4;     // enter by the left side
            w.StatMaxX = 2 | 4;     // leave by the right side
            p.Set(0x2120, 1, 2);    // decimal places X
            p.Set(0x2120, 2, 1);    // decimal places Y
            p.Set(0x2191, 0, 908);  // filter
            // digital inputs: no function mapped to an input (100)
            ushort[] inputs = { 0x2322, 0x2324, 0x2325, 0x232E };
            foreach (ushort index in inputs)
            {
                p.Set(index, 0, 100);
            }
            for (byte sub = 1; sub <= 5; sub++)
            {
                p.Set(0x2323, sub, 100);
            }
            for (byte sub = 1; sub <= 2; sub++)
            {
                p.Set(0x2326, sub, 100);
                p.Set(0x2329, sub, 100);
                p.Set(0x232B, sub, 100);
            }
            // digital outputs: 1 = total OK (221), 2 = NOK (222), the others set by the terminal (200); logic 135 = not inverted
            for (int k = 0; k < 8; k++)
            {
                p.Set((ushort)(0x2310 + 2 * k), 0, k == 0 ? 221 : k == 1 ? 222 : 200);
                p.Set((ushort)(0x2311 + 2 * k), 0, 135);
            }
            p.Set(0x2115, 0, 6621); // storage location: hand the files to the terminal
            p.Set(0x2811, 0, 6641); // store all results
            p.Set(0x2812, 0, 6641); // store all curves
            p.Set(0x2813, 0, 6641);
            p.Set(0x2815, 0, 1251);
            p.Set(0x2818, 0, 6665);
            return p;
        }

        public SdoValue Find(uint key)
        {
            foreach (SdoValue v in Values)
            {
                if (v.Key == key)
                {
                    return v;
                }
            }
            return null;
        }

        public long Get(ushort index, byte sub)
        {
            SdoValue v = Find(((uint)index << 8) | sub);
            return v == null ? 0 : v.Number;
        }

        public void Set(ushort index, byte sub, long value)
        {
            uint key = ((uint)index << 8) | sub;
            SdoValue v = Find(key);
            if (v == null)
            {
                v = new SdoValue();
                v.Key = key;
                Values.Add(v);
            }
            v.Number = value;
        }

        static readonly XmlSerializer sSerializer = new XmlSerializer(typeof(ParameterSetData));

        public void Save(string path)
        {
            using (StreamWriter w = new StreamWriter(path))
            {
                sSerializer.Serialize(w, this);
            }
        }

        public static ParameterSetData Load(string path)
        {
            using (StreamReader r = new StreamReader(path))
            {
                return (ParameterSetData)sSerializer.Deserialize(r);
            }
        }

        public ParameterSetData Clone()
        {
            StringWriter w = new StringWriter();
            sSerializer.Serialize(w, this);
            return (ParameterSetData)sSerializer.Deserialize(new StringReader(w.ToString()));
        }
    }
}
