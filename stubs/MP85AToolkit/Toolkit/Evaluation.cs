/*
 * Stand-in for the device library's evaluation objects (range, alarm and tolerance windows,
 * relative windows, tolerance band), not the original. Each object is a view on the device's
 * active parameter set: a write takes effect at once, Apply commits nothing more. The results
 * (MinX..MaxY, MeanX/Y, Result) are those the device computed for the last cycle.
 */
using System;
using SELDAVIK.Common.Types;
using SELDAVIK.MP85AToolkit.Simulation;

namespace SELDAVIK.MP85AToolkit
{
    public class Evaluation
    {
        readonly MP85 mOwner;
        readonly ToleranceWindow[] mToleranceWindows = new ToleranceWindow[9];

        internal Evaluation(MP85 owner)
        {
            mOwner = owner;
            RangeWindow = new RangeWindow(owner);
            AlarmWindow = new AlarmWindow(owner);
            RelativeWindows = new RelativeWindows(owner);
            ToleranceBand = new ToleranceBand(owner);
            ClosedToleranceBand = new ClosedToleranceBand(owner);
            for (int i = 0; i < 9; i++)
            {
                mToleranceWindows[i] = new ToleranceWindow(owner, i);
            }
        }

        public RangeWindow RangeWindow { get; private set; }
        public AlarmWindow AlarmWindow { get; private set; }
        public RelativeWindows RelativeWindows { get; private set; }
        public ToleranceBand ToleranceBand { get; private set; }
        public ClosedToleranceBand ClosedToleranceBand { get; private set; }

        /// <summary>The nine tolerance windows (0..8).</summary>
        public ToleranceWindow[] ToleranceWindows { get { return mToleranceWindows; } }
    }

    public abstract class Window
    {
        public enum enEvaluationType
        {
            STATICS = 0, XY = STATICS, INSIDE_OF_TOLERANCE_VALUE = STATICS,
            DYNAMICS = 1, TRACKED = DYNAMICS, OUTSIDE_OF_TOLERANCE_VALUE = DYNAMICS,
            CONSTANT = 4
        }

        /// <summary>Bits of the window mode word: min/max window, mean window.</summary>
        [Flags]
        public enum enMode
        {
            EVALUATION_MODE_1 = 0x100,
            EVALUATION_MODE_2 = 0x200
        }

        [Flags]
        public enum enResult
        {
            None = 0,
            OK = 1, RESULT_TOLERANCE_VALUE_OK = OK,
            NOK = 2
        }

        public enum enWindowTrespass
        {
            Entry = 0, enEntering = Entry,
            Exit = 1, enLeaving = Exit
        }

        internal readonly MP85 mOwner;

        internal Window(MP85 owner)
        {
            mOwner = owner;
        }

        internal abstract WindowData Data(SimulatedDevice d);

        internal abstract WindowResult Results(SimulatedDevice d);

        internal T Get<T>(Func<WindowData, T> f)
        {
            return mOwner.Get(d => f(Data(d)));
        }

        internal void Set(Action<WindowData> a)
        {
            mOwner.Set(d => a(Data(d)));
        }

        static MP85Point P(CornerData c)
        {
            return new MP85Point(c.X, c.Y);
        }

        public string Name
        {
            get { return Get(w => w.Name); }
            set { Set(w => w.Name = value ?? ""); }
        }

        public WindowTypes WindowType { get { return Get(w => w.WindowType); } }

        public MP85Point TopLeft
        {
            get { return Get(w => P(w.TopLeft)); }
            set { Set(w => w.TopLeft = new CornerData(value.X, value.Y)); }
        }

        public MP85Point TopRight
        {
            get { return Get(w => P(w.TopRight)); }
            set { Set(w => w.TopRight = new CornerData(value.X, value.Y)); }
        }

        public MP85Point BottomLeft
        {
            get { return Get(w => P(w.BottomLeft)); }
            set { Set(w => w.BottomLeft = new CornerData(value.X, value.Y)); }
        }

        public MP85Point BottomRight
        {
            get { return Get(w => P(w.BottomRight)); }
            set { Set(w => w.BottomRight = new CornerData(value.X, value.Y)); }
        }

        /// <summary>The points of the last curve with the least/greatest X and Y in the window.</summary>
        public MP85Point MinX { get { return mOwner.Get(d => Results(d).MinX); } }
        public MP85Point MaxX { get { return mOwner.Get(d => Results(d).MaxX); } }
        public MP85Point MinY { get { return mOwner.Get(d => Results(d).MinY); } }
        public MP85Point MaxY { get { return mOwner.Get(d => Results(d).MaxY); } }

        /// <summary>Commits the window (its values are already in effect).</summary>
        public void Apply()
        {
            mOwner.Get(d => Data(d));
        }
    }

    public class RangeWindow : Window
    {
        internal RangeWindow(MP85 owner) : base(owner) { }

        internal override WindowData Data(SimulatedDevice d) { return d.Work.RangeWindow; }

        internal override WindowResult Results(SimulatedDevice d)
        {
            WindowResult r = new WindowResult();
            r.MinX = d.RangeMinX;
            r.MaxX = d.RangeMaxX;
            r.MinY = d.RangeMinY;
            r.MaxY = d.RangeMaxY;
            return r;
        }
    }

    public class AlarmWindow : Window
    {
        internal AlarmWindow(MP85 owner) : base(owner) { }

        internal override WindowData Data(SimulatedDevice d) { return d.Work.AlarmWindow; }

        internal override WindowResult Results(SimulatedDevice d) { return new WindowResult(); }
    }

    public class ToleranceWindow : Window
    {
        readonly int mIndex;

        internal ToleranceWindow(MP85 owner, int index) : base(owner)
        {
            mIndex = index;
        }

        internal override WindowData Data(SimulatedDevice d) { return d.Work.ToleranceWindows[mIndex]; }

        internal override WindowResult Results(SimulatedDevice d) { return d.Results[mIndex]; }

        public bool Active { get { return Get(w => w.Active); } set { Set(w => w.Active = value); } }
        public bool UseInTotalResult { get { return Get(w => w.UseInTotalResult); } set { Set(w => w.UseInTotalResult = value); } }
        public bool NoEvaluationForExit { get { return Get(w => w.NoEvaluationForExit); } set { Set(w => w.NoEvaluationForExit = value); } }
        public bool RespectSequence { get { return Get(w => w.RespectSequence); } set { Set(w => w.RespectSequence = value); } }
        public bool Sequence_ActivateNextOnExitOfPreviousWindow { get { return Get(w => w.SequenceActivateNext); } set { Set(w => w.SequenceActivateNext = value); } }
        public bool XRelative { get { return Get(w => w.XRelative); } set { Set(w => w.XRelative = value); } }
        public bool YRelative { get { return Get(w => w.YRelative); } set { Set(w => w.YRelative = value); } }
        public bool Relative { get { return Get(w => w.XRelative || w.YRelative); } }

        /// <summary>Mean values (mode bit 9) or min/max values.</summary>
        public enEvaluationType EvaluationType
        {
            get { return Get(w => (w.Mode & (ushort)enMode.EVALUATION_MODE_2) != 0 ? enEvaluationType.DYNAMICS : enEvaluationType.STATICS); }
        }

        /// <summary>The sides the curve may enter by (from the window's statistics words).</summary>
        public enSides EntrySides { get { return Get(w => SimulatedDevice.Sides(w, 0)); } }

        /// <summary>The sides the curve may leave by.</summary>
        public enSides ExitSides { get { return Get(w => SimulatedDevice.Sides(w, 1)); } }

        public enSides GetSideStates(enWindowTrespass trespass)
        {
            return trespass == enWindowTrespass.Entry ? EntrySides : ExitSides;
        }

        public float MeanX { get { return mOwner.Get(d => d.Results[mIndex].MeanX); } }
        public float MeanY { get { return mOwner.Get(d => d.Results[mIndex].MeanY); } }

        /// <summary>Result of the last cycle: None before evaluation, else OK or NOK.</summary>
        public enResult Result { get { return mOwner.Get(d => d.Results[mIndex].Result); } }

        /// <summary>Removes the window: no type, inactive, no corners.</summary>
        public void Delete()
        {
            mOwner.Set(d =>
            {
                d.Work.ToleranceWindows[mIndex] = new WindowData();
                d.Results[mIndex] = new WindowResult();
            });
        }
    }

    /// <summary>Where relative windows are placed in a curve.</summary>
    public class RelativeWindows
    {
        readonly MP85 mOwner;

        internal RelativeWindows(MP85 owner)
        {
            mOwner = owner;
        }

        /// <summary>Added to the X where Y first reaches YTriggerLevel to give the offset.</summary>
        public float XRelativeToPositionOffset
        {
            get { return mOwner.Get(d => d.Work.XRelativeToPositionOffset); }
            set { mOwner.Set(d => d.Work.XRelativeToPositionOffset = value); }
        }

        public float YTriggerLevel
        {
            get { return mOwner.Get(d => d.Work.YTriggerLevel); }
            set { mOwner.Set(d => d.Work.YTriggerLevel = value); }
        }
    }

    /// <summary>The tolerance band as its number of support points and two polylines.</summary>
    public class ToleranceBand
    {
        readonly MP85 mOwner;

        internal ToleranceBand(MP85 owner)
        {
            mOwner = owner;
        }

        /// <summary>Support points per band line; the closed band has twice as many points.</summary>
        public ushort PointCount
        {
            get { return mOwner.Get(d => d.Work.BandPointCount); }
            set
            {
                mOwner.Set(d =>
                {
                    CornerData[] points = new CornerData[2 * value];
                    for (int i = 0; i < points.Length; i++)
                    {
                        points[i] = i < d.Work.BandPoints.Length ? d.Work.BandPoints[i] : new CornerData();
                    }
                    d.Work.BandPointCount = value;
                    d.Work.BandPoints = points;
                });
            }
        }

        /// <summary>
        /// The closed band split into its lower and upper lines, both by rising X and both from
        /// the band's first point (left end) to its point PointCount (right end).
        /// </summary>
        public void GetBands(out Point[] lower, out Point[] upper)
        {
            Point[] all = ClosedToleranceBand.Points(mOwner);
            int n = all.Length / 2;
            Point[] first = new Point[all.Length == 0 ? 0 : n + 1], second = new Point[first.Length];
            double sumFirst = 0, sumSecond = 0;
            for (int i = 0; i < first.Length; i++)
            {
                first[i] = all[i];
                second[i] = all[i == 0 ? 0 : all.Length - i];
                sumFirst += first[i].Y;
                sumSecond += second[i].Y;
            }
            lower = sumFirst <= sumSecond ? first : second;
            upper = sumFirst <= sumSecond ? second : first;
        }
    }

    /// <summary>The tolerance band as one closed polygon: one line forward, the other back.</summary>
    public class ClosedToleranceBand
    {
        readonly MP85 mOwner;

        internal ClosedToleranceBand(MP85 owner)
        {
            mOwner = owner;
        }

        internal static Point[] Points(MP85 owner)
        {
            return owner.Get(d =>
            {
                Point[] p = new Point[d.Work.BandPoints.Length];
                for (int i = 0; i < p.Length; i++)
                {
                    p[i] = new Point(d.Work.BandPoints[i].X, d.Work.BandPoints[i].Y);
                }
                return p;
            });
        }

        public Point[] GetPoints()
        {
            return Points(mOwner);
        }

        /// <summary>Sets point number index (1-based) of the closed band.</summary>
        public void SetPoint(byte index, Point point)
        {
            mOwner.Set(d =>
            {
                if (index >= 1 && index <= d.Work.BandPoints.Length)
                {
                    d.Work.BandPoints[index - 1] = new CornerData(point.X, point.Y);
                }
            });
        }
    }
}
