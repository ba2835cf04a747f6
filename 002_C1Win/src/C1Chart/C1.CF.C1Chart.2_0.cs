/*
 * Copies chart data into plain objects whose public properties can be written by XML
 * serialization, and copies such objects back into a chart. ChartDataSerializer takes the hole
 * value, layout and default flag from a ChartData. It wraps each series in a DataSeriesSerializer,
 * held in a DataSeriesCollectionSerializer. SetChartData reverses this: it clears the target
 * series list and adds one new series per stored serializer. Each series keeps its numeric arrays
 * as semicolon-separated text and its data types as a semicolon-joined list of names with
 * "System." stripped. A small class holds axis extremes, and a chart-area base class fits itself
 * inside a rectangle when no explicit size or location is set.
 */
namespace C1.Win.C1Chart
{
    using System;
    using System.Collections;

    /// <summary>
    /// Snapshot of one ChartData's settings and series, built from a chart before writing and
    /// applied to a chart after reading.
    /// </summary>
    internal class ChartDataSerializer
    {
        // Fields
        private Chart2DLayoutEnum m_layout;
        private bool m_defaultSet;
        private DataSeriesCollectionSerializer m_dscs;
        /// <summary>
        /// Starts at float.MaxValue, the same value given to DefaultValue on Hole, so an untouched
        /// instance reports the declared default.
        /// </summary>
        private double m_hole = float.MaxValue;

        // Methods
        public ChartDataSerializer()
        {
            // The parameterless path still creates an empty series collection, so
            // DataSeriesCollection returns a list that deserialization can fill in place.
            this.m_dscs = new DataSeriesCollectionSerializer();
        }

        public ChartDataSerializer(C1.Win.C1Chart.ChartData cd)
        {
            this._initChartDataSerializer(cd);
        }

        private void _initChartDataSerializer(C1.Win.C1Chart.ChartData cd)
        {
            // With a null source every field keeps its initializer value.
            if (cd == null)
            {
                return;
            }
            this.m_hole = cd.m_hole;
            this.m_layout = cd.m_layout;
            this.m_defaultSet = cd.m_defaultSet;
            // Every series in the chart's list is wrapped, in list order.
            this.m_dscs = new DataSeriesCollectionSerializer(cd.SeriesList);
        }

        /// <summary>
        /// Writes the stored values back into an existing ChartData; a null target is ignored.
        /// </summary>
        internal void SetChartData(C1.Win.C1Chart.ChartData cd)
        {
            if (cd != null)
            {
                cd.m_hole = this.m_hole;
                cd.m_layout = this.m_layout;
                cd.m_defaultSet = this.m_defaultSet;
                // The target's series are replaced, not merged with the stored ones.
                this.m_dscs.SetChartDataSeriesCollection(cd.SeriesList);
            }
        }

        // Properties
        [System.ComponentModel.DefaultValue(false), System.Xml.Serialization.XmlAttribute]
        public bool DefaultSet
        {
            get { return this.m_defaultSet; }
            set { this.m_defaultSet = value; }
        }

        /// <summary>
        /// Exposes only a getter, so the serializer fills the existing collection's contents rather
        /// than assigning a new one.
        /// </summary>
        [C1.Win.C1ChartBase.CollectionElementType(typeof(C1.Win.C1Chart.DataSeriesSerializer)), C1.Win.C1ChartBase.DesignerSerializationVisibilityAttribute(C1.Win.C1ChartBase.DesignerSerializationVisibility.Content)]
        public C1.Win.C1Chart.DataSeriesCollectionSerializer DataSeriesCollection
        {
            get { return this.m_dscs; }
        }

        [System.ComponentModel.DefaultValue(float.MaxValue), System.Xml.Serialization.XmlAttribute]
        public double Hole
        {
            get { return this.m_hole; }
            set { this.m_hole = value; }
        }

        [System.ComponentModel.DefaultValue(C1.Win.C1Chart.Chart2DLayoutEnum.ArrayLayout), System.Xml.Serialization.XmlAttribute]
        public C1.Win.C1Chart.Chart2DLayoutEnum Layout
        {
            get { return this.m_layout; }
            set { this.m_layout = value; }
        }
    }

    /// <summary>
    /// Typed list of series serializers whose order matches the series list it was built from; that
    /// order is kept when series are rebuilt.
    /// </summary>
    internal class DataSeriesCollectionSerializer : CollectionBase
    {
        // Methods
        public DataSeriesCollectionSerializer()
        {
        }

        public DataSeriesCollectionSerializer(ChartDataSeriesCollection cdsc)
        {
            foreach (C1.Win.C1Chart.ChartDataSeries series1 in cdsc)
            {
                C1.Win.C1Chart.DataSeriesSerializer serializer1 = new C1.Win.C1Chart.DataSeriesSerializer(series1);
                this.InnerList.Add(serializer1);
            }
        }

        public void SetChartDataSeriesCollection(ChartDataSeriesCollection cdsc)
        {
            // Clearing first leaves exactly one series per stored entry; for example, three stored
            // entries applied to a chart with five series leave three series.
            cdsc.Clear();
            foreach (C1.Win.C1Chart.DataSeriesSerializer serializer1 in this)
            {
                ChartDataSeries series1 = cdsc.AddNewSeries();
                serializer1.SetChartDataSeries(series1);
            }
        }

        // Properties
        public C1.Win.C1Chart.DataSeriesSerializer this[int index]
        {
            // The cast throws if an element of another type was placed in the list.
            get { return (C1.Win.C1Chart.DataSeriesSerializer)this.InnerList[index]; }
            set { this.InnerList[index] = value; }
        }
    }

    /// <summary>
    /// Flattened copy of one series, with its numeric arrays held as text so they serialize as
    /// plain strings.
    /// </summary>
    internal class DataSeriesSerializer
    {
        // Fields
        private const string sysPrefix = "System.";
        private FitTypeEnum m_fitType;
        private ChartLineStyle m_lineStyle;
        private ChartSymbolStyle m_symStyle;
        private string m_seriesName;
        private int m_offset;
        private SeriesDisplayEnum m_seriesDisplay;
        /// <summary>
        /// Defaults to true, matching the DefaultValue on LegendEntry.
        /// </summary>
        private bool m_legendEntry = true;
        private string m_x = string.Empty;
        private string m_y = string.Empty;
        private string m_y1 = string.Empty;
        private string m_y2 = string.Empty;
        private string m_y3 = string.Empty;
        private string m_types = string.Empty;

        // Methods
        public DataSeriesSerializer()
        {
        }

        public DataSeriesSerializer(ChartDataSeries cds)
        {
            if (cds != null)
            {
                this.m_seriesName = cds.m_label;
                this.m_fitType = cds.m_fitType;
                this.m_lineStyle = cds.m_lstyle;
                this.m_symStyle = cds.m_sstyle;
                this.m_offset = cds.m_offset;
                this.m_legendEntry = cds.m_legendEntry;
                this.m_seriesDisplay = cds.m_seriesDisplay;
                // Point data is only read when present; otherwise the array strings and type list
                // stay empty.
                ChartPointData data = cds.m_cpdata;
                if (data != null)
                {
                    // Each array goes through an internal property whose setter turns it into
                    // semicolon text via daToString.
                    this._x = data.m_xData;
                    this._y = data.m_yData;
                    this._y1 = data.m_y1Data;
                    this._y2 = data.m_y2Data;
                    this._y3 = data.m_y3Data;
                    this.getTypes(data);
                }
            }
        }

        public void SetChartDataSeries(ChartDataSeries cds)
        {
            if (cds != null)
            {
                cds.m_label = this.m_seriesName;
                cds.m_fitType = this.m_fitType;
                cds.m_lstyle = this.m_lineStyle;
                // The style's m_notify is pointed at the series that now holds it.
                cds.m_lstyle.m_notify = cds;
                cds.m_sstyle = this.m_symStyle;
                cds.m_sstyle.m_notify = cds;
                cds.m_offset = this.m_offset;
                cds.m_seriesDisplay = this.m_seriesDisplay;
                cds.m_legendEntry = this.m_legendEntry;
                // If the target series has no point data, the stored arrays and types are not
                // applied.
                ChartPointData data = cds.m_cpdata;
                if (data != null)
                {
                    // Each getter parses the stored text back into a double array.
                    data.m_xData = this._x;
                    data.m_yData = this._y;
                    data.m_y1Data = this._y1;
                    data.m_y2Data = this._y2;
                    data.m_y3Data = this._y3;
                    this.setTypes(data);
                }
            }
        }

        /// <summary>
        /// Needs at least five non-null entries in m_dataTypes. With five doubles the result is
        /// "Double;Double;Double;Double;Double".
        /// </summary>
        private void getTypes(ChartPointData cpd)
        {
            Type[] types = cpd.m_dataTypes;
            this.m_types = this.typeToString(types[0]) + ";" +
                this.typeToString(types[1]) + ";" +
                this.typeToString(types[2]) + ";" +
                this.typeToString(types[3]) + ";" +
                this.typeToString(types[4]);
        }

        /// <summary>
        /// A name with no dot gets the prefix back, so "Double" becomes "System.Double"; a dotted
        /// name is passed unchanged. Type.GetType returns null when it cannot resolve the name.
        /// </summary>
        private Type stringToType(string ts)
        {
            string typeName = ts;
            if (typeName.IndexOf('.') < 0)
            {
                typeName = (sysPrefix + ts);
            }
            return Type.GetType(typeName);
        }

        private string typeToString(Type t)
        {
            string name = t.ToString();
            // Only a leading prefix is removed, e.g. "System.Int32" becomes "Int32".
            if (name.StartsWith(sysPrefix))
            {
                name = name.Substring(sysPrefix.Length);
            }
            return name;
        }

        private void setTypes(ChartPointData cpd)
        {
            // A null or empty list leaves the chart's data types untouched.
            if (this.m_types != null && !this.m_types.Equals(string.Empty))
            {
                string[] parts = this.m_types.Split(new char[] { ';' });
                for (int i = 0; i < parts.Length; i++)
                {
                    // Parts beyond the array length are ignored, and with fewer parts the
                    // remaining entries keep their current types.
                    if (i < cpd.m_dataTypes.Length)
                    {
                        cpd.m_dataTypes[i] = this.stringToType(parts[i]);
                    }
                }
            }
        }

        private string daToString(double[] da)
        {
            // Conversion is delegated to the shared utility with ';' as separator, the same one
            // stringToDA uses, so the two round-trip.
            return C1.Win.C1ChartBase.baseChartUtils.DoubleArrayToString(da, ';');
        }

        private double[] stringToDA(string ds)
        {
            return C1.Win.C1ChartBase.baseChartUtils.StringToDoubleArray(ds, ';');
        }

        // Properties
        [System.ComponentModel.DefaultValue(C1.Win.C1Chart.FitTypeEnum.Line), System.Xml.Serialization.XmlAttribute]
        public C1.Win.C1Chart.FitTypeEnum FitType
        {
            get { return this.m_fitType; }
            set { this.m_fitType = value; }
        }

        [System.ComponentModel.DefaultValue(0), System.Xml.Serialization.XmlAttribute]
        public int Offset
        {
            get { return this.m_offset; }
            set { this.m_offset = value; }
        }

        /// <summary>
        /// Display and LegendEntry carry no XmlAttribute, so XML serialization writes them as child
        /// elements rather than attributes.
        /// </summary>
        [System.ComponentModel.DefaultValue(C1.Win.C1Chart.SeriesDisplayEnum.Show)]
        public C1.Win.C1Chart.SeriesDisplayEnum Display
        {
            get { return this.m_seriesDisplay; }
            set { this.m_seriesDisplay = value; }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool LegendEntry
        {
            get { return this.m_legendEntry; }
            set { this.m_legendEntry = value; }
        }

        /// <summary>
        /// Line and symbol styles have no attribute marking either and are written as nested
        /// elements.
        /// </summary>
        public C1.Win.C1Chart.ChartLineStyle LineStyle
        {
            get { return this.m_lineStyle; }
            set { this.m_lineStyle = value; }
        }

        public C1.Win.C1Chart.ChartSymbolStyle SymbolStyle
        {
            get { return this.m_symStyle; }
            set { this.m_symStyle = value; }
        }

        [System.Xml.Serialization.XmlAttribute]
        public string SeriesLabel
        {
            get { return this.m_seriesName; }
            set { this.m_seriesName = value; }
        }

        /// <summary>
        /// X through Y3 hold the text form of each array and are what gets serialized; the internal
        /// _x through _y3 properties convert to and from them.
        /// </summary>
        public string X
        {
            get { return this.m_x; }
            set { this.m_x = value; }
        }

        public string Y
        {
            get { return this.m_y; }
            set { this.m_y = value; }
        }

        public string Y1
        {
            get { return this.m_y1; }
            set { this.m_y1 = value; }
        }

        public string Y2
        {
            get { return this.m_y2; }
            set { this.m_y2 = value; }
        }

        public string Y3
        {
            get { return this.m_y3; }
            set { this.m_y3 = value; }
        }

        /// <summary>
        /// Semicolon list produced by getTypes and read back by setTypes.
        /// </summary>
        public string DataTypes
        {
            get { return this.m_types; }
            set { this.m_types = value; }
        }

        /// <summary>
        /// Conversion happens on every access: each get parses the whole string again, and each set
        /// rebuilds it.
        /// </summary>
        internal double[] _x
        {
            get
            {
                return this.stringToDA(this.m_x);
            }
            set
            {
                this.m_x = this.daToString(value);
            }
        }

        internal double[] _y
        {
            get
            {
                return this.stringToDA(this.m_y);
            }
            set
            {
                this.m_y = this.daToString(value);
            }
        }

        internal double[] _y1
        {
            get
            {
                return this.stringToDA(this.m_y1);
            }
            set
            {
                this.m_y1 = this.daToString(value);
            }
        }

        internal double[] _y2
        {
            get
            {
                return this.stringToDA(this.m_y2);
            }
            set
            {
                this.m_y2 = this.daToString(value);
            }
        }

        internal double[] _y3
        {
            get
            {
                return this.stringToDA(this.m_y3);
            }
            set
            {
                this.m_y3 = this.daToString(value);
            }
        }
    }

    /// <summary>
    /// Each minimum starts at double.MaxValue and each maximum at double.MinValue, so any real
    /// value is below the minimum and above the maximum.
    /// </summary>
    internal class axisCache
    {
        // Fields
        internal double m_xMin = double.MaxValue;
        internal double m_xMax = double.MinValue;
        internal double m_yMin = double.MaxValue;
        internal double m_yMax = double.MinValue;
        internal double m_y2Min = double.MaxValue;
        internal double m_y2Max = double.MinValue;

        // Methods
        public axisCache()
        {
        }
    }
}

namespace C1.Win.C1ChartBase
{
    using System;
    using System.Drawing;

    /// <summary>
    /// Base class for a chart's plotting area, placed inside a bounding rectangle by AutoPosition.
    /// </summary>
    public abstract class baseChartArea : baseChartRect
    {
        // Methods
        internal baseChartArea(baseChartStyle c1Style, iChartRect ctrl) : base(c1Style, ctrl)
        {
            if (this.Style != null)
            {
                // Only applied when a style was supplied to the base constructor.
                this.Style.VerticalAlignment = C1.Util.Styles.AlignVertEnum.Top;
            }
            this.m_compass = CompassEnum.West;
            this.m_visible = true;
            this.m_regionCode = 5;
            if (this.m_ChartStyle != null)
            {
                this.m_ChartStyle.setAsDefaultStyle();
            }
        }

        /// <summary>
        /// A negative default width, height, x or y means that value is derived from r and the
        /// margin. For example, r at (10,20) sized 400x300 with a margin of 8 and all defaults
        /// negative gives size 384x284 at (18,28). Non-negative defaults are used as given, without
        /// clipping to r.
        /// </summary>
        public override void AutoPosition(Graphics g, Rectangle r)
        {
            int width = this.SizeDefault.Width;
            int height = this.SizeDefault.Height;
            int x = this.LocationDefault.X;
            int y = this.LocationDefault.Y;
            // The margin depends on r's size and is applied on both sides of each dimension.
            int margin = this._calculateRectMargin(r.Width, r.Height);
            if ((width < 0) || (height < 0))
            {
                if (width < 0)
                {
                    width = (r.Width - (2 * margin));
                }
                if (height < 0)
                {
                    height = (r.Height - (2 * margin));
                }
            }
            if ((x < 0) || (y < 0))
            {
                if (x < 0)
                {
                    x = r.Left + margin;
                }
                if (y < 0)
                {
                    y = r.Top + margin;
                }
            }
            // Results go straight into the fields, overwriting any previous position and size.
            this.m_location.X = x;
            this.m_location.Y = y;
            this.m_size.Width = width;
            this.m_size.Height = height;
        }

        /// <summary>
        /// Adds a style with the given name to the context of this area's underlying style, based
        /// on that same style, and returns it.
        /// </summary>
        protected C1.Util.Styles.Style AddStyle(string sname)
        {
            C1.Util.Styles.Style sutil1 = this.m_ChartStyle.utilStyle();
            return sutil1.GetContext().AddStyle(sname, this.m_ChartStyle.utilStyle());
        }
    }
}
