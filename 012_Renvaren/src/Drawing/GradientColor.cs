/*
 * Describes a gradient with start, two middle and end colors, two middle-stop offsets and a fill
 * direction, for drawing through GraphicsEx. The colors can be set one by one, or derived all at
 * once from a single VistaColor. Setting any single stop color sets VistaColor back to
 * Transparent. Property setters raise PropertyChanged only on a real change. The
 * ShouldSerialize/Reset members and the TypeDescriptor-based copy and comparison let
 * designer-visible property values be used instead of the raw fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace Renvaren.Drawing
{
    [System.ComponentModel.TypeConverter(typeof(Renvaren.Drawing.GradientColor.GradientColorConverter))]
    public partial class GradientColor
    {
        /// <summary>
        /// Base color for the derived stops. Transparent means the stops were set directly rather
        /// than derived.
        /// </summary>
        private Color m_vistaColor;
        private Color m_startColor;
        private Color m_middleColor1;
        private Color m_middleColor2;
        private Color m_endColor;
        /// <summary>
        /// The middle stops sit on a 0–100 scale and default to 50. The setters keep
        /// MiddleColor1Offset no greater than MiddleColor2Offset.
        /// </summary>
        private int m_middleColor1Offset;
        private int m_middleColor2Offset;
        private FillDirection m_fillDirection;


        /// <summary>
        /// Constructors and Reset change state without raising this event.
        /// </summary>
        public event EventHandler PropertyChanged;

        /// <summary>
        /// All colors start Transparent, so CanDraw is false until a start and an end color are
        /// given.
        /// </summary>
        public GradientColor()
		{
			Reset();
		}

        public GradientColor(FillDirection fillDirection)
            : this()
        {
            m_fillDirection = fillDirection;
        }

        /// <summary>
        /// The color is passed straight to CalculateVistaGradient. Only the VistaColor setter turns
        /// an empty Color into Transparent first.
        /// </summary>
        public GradientColor(Color color, FillDirection fillDirection)
		{
            m_vistaColor = color;
			m_middleColor1Offset = m_middleColor2Offset = 50;
			m_fillDirection = fillDirection;
            CalculateVistaGradient(color);
        }

        /// <summary>
        /// Both offsets are stored exactly as passed. The 0–100 range check and the ordering rule
        /// run only in the property setters.
        /// </summary>
        public GradientColor(Color color, int middleColor1Offset, int middleColor2Offset, FillDirection fillDirection)
        {
            m_vistaColor = color;
            m_middleColor1Offset = middleColor1Offset;
            m_middleColor2Offset = middleColor2Offset;
            m_fillDirection = fillDirection;
            CalculateVistaGradient(color);
        }

		/// <summary>
		/// Without a direction argument the fill defaults to Horizontal. Both middle stops are
		/// Transparent.
		/// </summary>
		public GradientColor(Color startColor, Color endColor)
        {
            m_vistaColor = Color.Transparent;
            m_startColor = startColor;
			m_endColor = endColor;
			m_middleColor1 = m_middleColor2 = Color.Transparent;
			m_middleColor1Offset = m_middleColor2Offset = 50;
			m_fillDirection = FillDirection.Horizontal;
		}

		public GradientColor(Color startColor, Color endColor, FillDirection fillDirection)
        {
            m_vistaColor = Color.Transparent;
            m_startColor = startColor;
			m_endColor = endColor;
            m_middleColor1 = m_middleColor2 = Color.Transparent;
			m_middleColor1Offset = m_middleColor2Offset = 50;
			m_fillDirection = fillDirection;
		}

		public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor, FillDirection fillDirection)
		{
            m_vistaColor = Color.Transparent;
            m_startColor = startColor;
			m_endColor = endColor;
			m_middleColor1 = middleColor1;
			m_middleColor2 = middleColor2;
			m_middleColor1Offset = m_middleColor2Offset = 50;
			m_fillDirection = fillDirection;
		}

        public GradientColor(Color startColor, Color middleColor1, Color middleColor2, Color endColor, int middleColor1Offset, int middleColor2Offset, FillDirection fillDirection)
        {
            m_vistaColor = Color.Transparent;
            m_startColor = startColor;
            m_endColor = endColor;
            m_middleColor1 = middleColor1;
            m_middleColor2 = middleColor2;
            m_middleColor1Offset = middleColor1Offset;
            m_middleColor2Offset = middleColor2Offset;
            m_fillDirection = fillDirection;
        }

		/// <summary>
		/// Copies colors, offsets and direction but not the PropertyChanged subscribers. Outside
		/// Windows CE each color is read through its property descriptor, so the copy takes
		/// whatever value the descriptor reports. On Windows CE the fields are copied directly.
		/// </summary>
		public GradientColor(GradientColor gradientColor)
		{
            if (Environment.OSVersion.Platform != PlatformID.WinCE)
            {
                m_vistaColor = CopyColor(gradientColor, "VistaColor", gradientColor.m_vistaColor);
                m_startColor = CopyColor(gradientColor, "StartColor", gradientColor.m_startColor);
                m_endColor = CopyColor(gradientColor, "EndColor", gradientColor.m_endColor);
                m_middleColor1 = CopyColor(gradientColor, "MiddleColor1", gradientColor.m_middleColor1);
                m_middleColor2 = CopyColor(gradientColor, "MiddleColor2", gradientColor.m_middleColor2);
            }
            else
            {
                m_vistaColor = gradientColor.m_vistaColor;
                m_startColor = gradientColor.m_startColor;
                m_endColor = gradientColor.m_endColor;
                m_middleColor1 = gradientColor.m_middleColor1;
                m_middleColor2 = gradientColor.m_middleColor2;
            }
            m_middleColor1Offset = gradientColor.m_middleColor1Offset;
            m_middleColor2Offset = gradientColor.m_middleColor2Offset;
            m_fillDirection = gradientColor.m_fillDirection;
		}

        /// <summary>
        /// Falls back to the given field value when the type exposes no property of that name.
        /// </summary>
        private static Color CopyColor(GradientColor gc, string name, Color defaultColor)
        {
            PropertyDescriptor pd = TypeDescriptor.GetProperties(gc)[name];
            if (pd != null)
                return (Color)pd.GetValue(gc);
            else
                return defaultColor;
        }

        [Browsable(false)]
        public bool CanDraw
        {
            get
            {
                // Only the start and end colors are checked. Transparent middle stops do not stop
                // drawing.
                return StartColor != Color.Transparent && EndColor != Color.Transparent;
            }
        }

        [SRDescription("GradientColor_VistaColor")]
        public Color VistaColor
        {
            get { return m_vistaColor; }
            set
            {
                // Assigning Transparent always passes this test, even when VistaColor is already
                // Transparent. The four stops are then cleared again and the event fires again.
                if (m_vistaColor != value || value == Color.Transparent)
                {
                    // Color.Empty and Color.Transparent are different values, so an empty color is
                    // normalised to Transparent before it is stored.
                    if (value.IsEmpty)
                    {
                        value = Color.Transparent;
                    }
                    m_vistaColor = value;
                    // Overwrites all four stop colors. Offsets and direction are kept.
                    CalculateVistaGradient(m_vistaColor);
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual bool ShouldSerializeVistaColor()
        {
            // Uses the ShouldSerialize<Property> convention read by component-model serializers.
            // VistaColor is written only when it has been set.
            return m_vistaColor != Color.Transparent;
        }

        [SRDescription("GradientColor_StartColor")]
        public Color StartColor
        {
            get { return m_startColor; }
            set
            {
                if (m_startColor != value)
                {
                    if (value.IsEmpty)
                    {
                        value = Color.Transparent;
                    }
                    m_startColor = value;
                    // The new stop no longer matches the base color, so VistaColor is cleared. The
                    // remaining derived stops keep their values.
                    m_vistaColor = Color.Transparent;
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual bool ShouldSerializeStartColor()
        {
            return m_startColor != Color.Transparent;
        }

        [SRDescription("GradientColor_MiddleColor1")]
        public Color MiddleColor1
        {
            get { return m_middleColor1; }
            set
            {
                if (m_middleColor1 != value)
                {
                    if (value.IsEmpty)
                    {
                        value = Color.Transparent;
                    }
                    m_middleColor1 = value;
                    // Same rule as StartColor: editing one stop leaves the others alone but
                    // detaches the gradient from VistaColor.
                    m_vistaColor = Color.Transparent;
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual bool ShouldSerializeMiddleColor1()
        {
            return m_middleColor1 != Color.Transparent;
        }

        [SRDescription("GradientColor_MiddleColor2")]
        public Color MiddleColor2
        {
            get { return m_middleColor2; }
            set
            {
                if (m_middleColor2 != value)
                {
                    if (value.IsEmpty)
                    {
                        value = Color.Transparent;
                    }
                    m_middleColor2 = value;
                    m_vistaColor = Color.Transparent;
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual bool ShouldSerializeMiddleColor2()
        {
            return m_middleColor2 != Color.Transparent;
        }

        [SRDescription("GradientColor_EndColor")]
        public Color EndColor
        {
            get { return m_endColor; }
            set
            {
                if (m_endColor != value)
                {
                    if (value.IsEmpty)
                    {
                        value = Color.Transparent;
                    }
                    m_endColor = value;
                    m_vistaColor = Color.Transparent;
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual bool ShouldSerializeEndColor()
        {
            return m_endColor != Color.Transparent;
        }

        [SRDescription("GradientColor_MiddleColor1Offset")]
        public int MiddleColor1Offset
        {
            get { return m_middleColor1Offset; }
            set
            {
                // The range is checked before the equality test, so an out-of-range value throws
                // even if it matches the stored one.
                if (value < 0 || value > 100)
                {
                    throw new System.ArgumentOutOfRangeException
                        ("MiddleColor1Offset", "Value of '" + value.ToString() + "' is not valid for 'MiddleColor1Offset'. 'MiddleColor1Offset' must be in range from 0 to 100.");
                }
                if (m_middleColor1Offset != value)
                {
                    m_middleColor1Offset = value;
                    // Keeps the ordering. For example, with both offsets at 50, setting this one
                    // to 70 also moves MiddleColor2Offset to 70.
                    if (m_middleColor2Offset < m_middleColor1Offset)
                    {
                        m_middleColor2Offset = m_middleColor1Offset;
                    }
                    OnPropertyChanged(EventArgs.Empty);
                }

            }
        }

        protected virtual bool ShouldSerializeMiddleColor1Offset()
        {
            // 50 is the default set by Reset and by most constructors, so only other values are
            // serialized.
            return MiddleColor1Offset != 50;
        }

        [SRDescription("GradientColor_MiddleColor2Offset")]
        public int MiddleColor2Offset
        {
            get { return m_middleColor2Offset; }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new System.ArgumentOutOfRangeException
                        ("MiddleColor2Offset", "Value of '" + value.ToString() + "' is not valid for 'MiddleColor2Offset'. 'MiddleColor2Offset' must be in range from 0 to 100.");
                } if (m_middleColor2Offset != value)
                {
                    m_middleColor2Offset = value;
                    // Mirror of the other offset. With both at 50, setting this one to 30 also
                    // pulls MiddleColor1Offset down to 30.
                    if (m_middleColor1Offset > m_middleColor2Offset)
                    {
                        m_middleColor1Offset = m_middleColor2Offset;
                    }
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual bool ShouldSerializeMiddleColor2Offset()
        {
            return MiddleColor2Offset != 50;
        }

        [SRDescription("GradientColor_FillDirection")]
        public FillDirection FillDirection
        {
            get { return m_fillDirection; }
            set
            {
                if (m_fillDirection != value)
                {
                    m_fillDirection = value;
                    OnPropertyChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual bool ShouldSerializeFillDirection()
        {
            return m_fillDirection != FillDirection.Horizontal;
        }

        /// <summary>
        /// Follows the Reset&lt;Property&gt; naming convention. Because it goes through the
        /// property setter, PropertyChanged fires only if the direction actually changes.
        /// </summary>
        private void ResetFillDirection()
        {
            this.FillDirection = FillDirection.Horizontal;
        }

		public void Draw(Graphics gr, Rectangle destRect)
		{
			// Rendering is done entirely by GraphicsEx.DrawGradient, which receives this whole
			// object.
			GraphicsEx.DrawGradient(gr, this, destRect);
		}

		/// <summary>
		/// Restores the defaults without raising PropertyChanged.
		/// </summary>
		public void Reset()
        {
            m_startColor = m_endColor = m_vistaColor = Color.Transparent;
			m_middleColor1 = m_middleColor2 = Color.Transparent;
			m_middleColor1Offset = m_middleColor2Offset = 50;
			m_fillDirection = FillDirection.Horizontal;
		}

        protected virtual void OnPropertyChanged(EventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Each channel is averaged with a fixed value, with the fractional part cut off. For
        /// example, a base of (100,100,100) gives start (161,161,161), middle1 (83,83,83), middle2
        /// (50,50,50) and end (100,103,104). The alpha channel is always 255. A Transparent base
        /// clears all four stops.
        /// </summary>
        private void CalculateVistaGradient(Color color)
        {
            if (color != Color.Transparent)
            {
                m_startColor = Color.FromArgb((int)((222 + color.R) / 2.0), (int)((222 + color.G) / 2.0), (int)((222 + color.B) / 2.0));
                m_middleColor1 = Color.FromArgb((int)((67 + color.R) / 2.0), (int)((67 + color.G) / 2.0), (int)((67 + color.B) / 2.0));
                m_middleColor2 = Color.FromArgb((int)((color.R) / 2.0), (int)((color.G) / 2.0), (int)((color.B) / 2.0));
                m_endColor = Color.FromArgb((int)((101 + color.R) / 2.0), (int)((106 + color.G) / 2.0), (int)((109 + color.B) / 2.0));
            }
            else
            {
                m_startColor = m_middleColor1 = m_middleColor2 = m_endColor = Color.Transparent;
            }
        }

        /// <summary>
        /// A non-GradientColor argument falls back to the base comparison. Otherwise direction and
        /// both offsets must match before any color is compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            GradientColor gc = obj as GradientColor;
            if (gc == null)
                return base.Equals(obj);
            if (gc.FillDirection != FillDirection || gc.MiddleColor1Offset != MiddleColor1Offset ||
                gc.MiddleColor2Offset != MiddleColor2Offset)
            {
                return false;
            }
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this);
            PropertyDescriptorCollection pdcObj = TypeDescriptor.GetProperties(gc);
            // When this instance has a base color, the result depends on VistaColor alone. The
            // four stops are not compared.
            if (!VistaColor.Equals(Color.Transparent))
            {
                if (gc.VistaColor.Equals(VistaColor))
                {
                    return true;
                }
                else
                {
                    // On a mismatch, the values are compared a second time as reported by each
                    // object's property descriptors.
                    Color vistaColor = (Color)pdc["VistaColor"].GetValue(this);
                    Color objVistaColor = (Color)pdcObj["VistaColor"].GetValue(gc);
                    return vistaColor.Equals(objVistaColor);
                }
            }
            // Each stop is compared directly first. Only on a mismatch are both sides read again
            // through their property descriptors, and the objects are unequal only if those values
            // differ as well.
            if (!gc.StartColor.Equals(StartColor))
            {
                Color color = (Color)pdc["StartColor"].GetValue(this);
                Color objColor = (Color)pdcObj["StartColor"].GetValue(gc);
                if(!color.Equals(objColor))
                  return false;
            }

            if (!gc.MiddleColor1.Equals(MiddleColor1))
            {
                Color color = (Color)pdc["MiddleColor1"].GetValue(this);
                Color objColor = (Color)pdcObj["MiddleColor1"].GetValue(gc);
                if (!color.Equals(objColor))
                  return false;
            }
            if (!gc.MiddleColor2.Equals(MiddleColor2))
            {
                Color color = (Color)pdc["MiddleColor2"].GetValue(this);
                Color objColor = (Color)pdcObj["MiddleColor2"].GetValue(gc);
                if (!color.Equals(objColor))
                    return false;
            }
            if (!gc.EndColor.Equals(EndColor))
            {
                Color color = (Color)pdc["EndColor"].GetValue(this);
                Color objColor = (Color)pdcObj["EndColor"].GetValue(gc);
                if (!color.Equals(objColor))
                    return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Uses only fields that Equals requires to match, so equal objects always hash alike.
            // For example, Horizontal with offsets 50/50 combines the enum's hash with 50<<8 and
            // 50<<16.
            return m_fillDirection.GetHashCode() ^ (m_middleColor1Offset << 8) ^ (m_middleColor2Offset << 16);
        }
    }
}
