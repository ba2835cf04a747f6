/*
 * Stand-in for the device library's measuring channels (MeasuringChannel, its two-point
 * Scaling), not the original. Settings live in the device's active parameter set; Sample is the
 * simulated signal through the channel's scaling less its zero value.
 */
using System;
using System.Globalization;
using SELDAVIK.MP85AToolkit.Simulation;

namespace SELDAVIK.MP85AToolkit
{
    public class MeasuringChannel
    {
        [Flags]
        public enum enStatus
        {
            OK = 0,
            stOk = 0,
            stLoaded = 1,
            Underflow = 1,
            stOverloadSoft = 4,
            MeasurementRange = 4,
            stOverloadHard = 8,
            EarlyValueStillModified = 8
        }

        readonly MP85 mOwner;
        readonly bool mX;
        readonly Scaling mScaling;

        internal MeasuringChannel(MP85 owner, bool x)
        {
            mOwner = owner;
            mX = x;
            mScaling = new Scaling(this);
        }

        internal T Get<T>(Func<ChannelData, T> f)
        {
            return mOwner.Get(d => f(mX ? d.Work.ChannelX : d.Work.ChannelY));
        }

        internal void Set(Action<ChannelData> a)
        {
            mOwner.Set(d => a(mX ? d.Work.ChannelX : d.Work.ChannelY));
        }

        public Scaling Scaling { get { return mScaling; } }

        public string Name
        {
            get { return Get(c => c.Name); }
            set { Set(c => c.Name = value ?? ""); }
        }

        public SensorTypes SensorType
        {
            get { return GetSensorType(); }
            set { Set(c => c.SensorType = value); }
        }

        public SensorTypes GetSensorType()
        {
            return Get(c => c.SensorType);
        }

        public ElectricalRanges ElectricalRange
        {
            get { return Get(c => c.ElectricalRange); }
            set { Set(c => c.ElectricalRange = value); }
        }

        public SSICodings SSICoding
        {
            get { return Get(c => c.SSICoding); }
            set { Set(c => c.SSICoding = value); }
        }

        public SSIResolutions SSIResolution
        {
            get { return Get(c => c.SSIResolution); }
            set { Set(c => c.SSIResolution = value); }
        }

        public TurnDirection TurnDirection
        {
            get { return Get(c => c.TurnDirection); }
            set { Set(c => c.TurnDirection = value); }
        }

        public ZeroIndex ZeroIndex
        {
            get { return Get(c => c.ZeroIndex); }
            set { Set(c => c.ZeroIndex = value); }
        }

        public float ZeroValue
        {
            get { return Get(c => c.ZeroValue); }
            set { Set(c => c.ZeroValue = value); }
        }

        /// <summary>The current physical value.</summary>
        public float Sample
        {
            get { return mOwner.Get(d => d.Sample(mX)); }
        }

        /// <summary>The current value with the channel's decimal places (0x2120) and its unit.</summary>
        public string SampleFormatted
        {
            get
            {
                return mOwner.Get(d =>
                {
                    ChannelData c = mX ? d.Work.ChannelX : d.Work.ChannelY;
                    int decimals = (int)Math.Min(6, d.Work.Get(0x2120, (byte)(mX ? 1 : 2)));
                    string text = d.Sample(mX).ToString("F" + decimals, CultureInfo.CurrentCulture);
                    return c.PhysicalUnit == Units.NoUnit ? text : text + " " + c.PhysicalUnit;
                });
            }
        }

        /// <summary>OK, or overload when the input exceeds the electrical range.</summary>
        public enStatus Status
        {
            get
            {
                return mOwner.Get(d =>
                {
                    ChannelData c = mX ? d.Work.ChannelX : d.Work.ChannelY;
                    double limit = c.ElectricalRange == ElectricalRanges.R0V004PV ? 4 : c.ElectricalRange == ElectricalRanges.R0V1PV ? 100 : 1000;
                    return Math.Abs(d.Electrical(mX)) > limit ? enStatus.stOverloadSoft : enStatus.OK;
                });
            }
        }
    }

    /// <summary>Two-point scaling: electrical X1/X2 give physical Y1/Y2 (also as zero point and range).</summary>
    public class Scaling
    {
        readonly MeasuringChannel mChannel;

        internal Scaling(MeasuringChannel channel)
        {
            mChannel = channel;
        }

        public Units PhysicalUnit
        {
            get { return mChannel.Get(c => c.PhysicalUnit); }
            set { mChannel.Set(c => c.PhysicalUnit = value); }
        }

        public Units ElectricalUnit
        {
            get { return mChannel.Get(c => c.ElectricalUnit); }
            set { mChannel.Set(c => c.ElectricalUnit = value); }
        }

        public float X1 { get { return mChannel.Get(c => c.X1); } set { mChannel.Set(c => c.X1 = value); } }
        public float X2 { get { return mChannel.Get(c => c.X2); } set { mChannel.Set(c => c.X2 = value); } }
        public float Y1 { get { return mChannel.Get(c => c.Y1); } set { mChannel.Set(c => c.Y1 = value); } }
        public float Y2 { get { return mChannel.Get(c => c.Y2); } set { mChannel.Set(c => c.Y2 = value); } }

        public float NullElectrical
        {
            get { return X1; }
            set { mChannel.Set(c => { c.X2 += value - c.X1; c.X1 = value; }); }
        }

        public float NullPhysical
        {
            get { return Y1; }
            set { mChannel.Set(c => { c.Y2 += value - c.Y1; c.Y1 = value; }); }
        }

        public float RangeElectrical
        {
            get { return mChannel.Get(c => c.X2 - c.X1); }
            set { mChannel.Set(c => c.X2 = c.X1 + value); }
        }

        public float RangePhysical
        {
            get { return mChannel.Get(c => c.Y2 - c.Y1); }
            set { mChannel.Set(c => c.Y2 = c.Y1 + value); }
        }
    }
}
