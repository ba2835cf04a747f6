/*
 * Holds everything needed to draw one keyboard key, hit-test it and produce the values it sends.
 * Each visual setter stores its field and calls Invalidate, which raises RefreshKeyRequired with a
 * KeyDescriptorEventArgs so the listener can repaint. Layout getters multiply stored sizes by the
 * static m_ScaleFactor shared by all keys, while the fields keep unscaled values. GetValue turns
 * either KeyText or Keys into an array of uint codes, depending on KeyValueSource. The
 * ShouldSerialize methods tell the Windows Forms serializer which properties to write.
 */
namespace Renvaren.Controls.Keyboard {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    public class KeyDescriptor : Component {
        internal static int m_VgaOffset = 1;
        /// <summary>
        /// Shared by every key. Bounds, ToughBounds, BorderWidth and ToughMargin multiply their
        /// stored values by it when read, so changing it rescales all keys at once without touching
        /// their fields.
        /// </summary>
        internal static SizeF m_ScaleFactor = new SizeF(1,1);

        /// <summary>
        /// Raised by Invalidate each time a visual property changes. With no subscriber, as during
        /// construction, nothing happens.
        /// </summary>
        internal event RefreshKeyRequiredEventHandler RefreshKeyRequired;
        internal IParentControl m_Parent;
        private bool m_Pressed;
        private string m_Name;
        private string m_KeyText;
        private Keys m_Keys;
        private string m_Text;

        private bool m_Enabled;

        private Color m_BackColor;
        private Color m_ForeColor;

        private Color m_SelectedBackColor;
        private Color m_SelectedForeColor;

        private Font m_Font;
        private bool m_OwnsFont;

        private StringFormat m_TextFormat;
        private Alignment m_TextAlignment;

        private Rectangle m_ToughBounds;
        private Rectangle m_Bounds;
        private BorderStyle m_BorderStyle;
        private Color m_BorderColor;

        private float m_BorderWidth;

        private bool m_IsFunctionKey;
        private bool m_IsIrregularKey;
        private int m_ToughMargin;

        private GradientColor m_GradientBackColor;
        private GradientColor m_DisabledGradientBackColor;

        protected virtual void OnRefreshKeyRequired() {
            if (RefreshKeyRequired != null) 
                RefreshKeyRequired(this, new KeyDescriptorEventArgs(this));
        }
        public GradientColor GradientBackColor {
            get {
                return m_GradientBackColor;
            }
            set {
                m_GradientBackColor = value;
                Invalidate();
            }
        }
        public GradientColor DisabledGradientBackColor {
            get {
                return m_DisabledGradientBackColor;
            }
            set {
                m_DisabledGradientBackColor = value;
                Invalidate();
            }
        }
        /// <summary>
        /// The Windows Forms serializer calls each ShouldSerializeX method and writes the property
        /// only when it returns true. Here that is when either colour differs from white or the
        /// fill is not vertical.
        /// </summary>
        protected virtual bool ShouldSerializeGradientBackColor() {
            return m_GradientBackColor.StartColor.ToArgb() != Color.White.ToArgb() || m_GradientBackColor.EndColor.ToArgb() != Color.White.ToArgb() ||
                m_GradientBackColor.FillDirection != FillDirection.Vertical;
        }
        protected virtual bool ShouldSerializeDisabledGradientBackColor() {
            return m_DisabledGradientBackColor.StartColor.ToArgb() != Color.White.ToArgb() || m_DisabledGradientBackColor.EndColor.ToArgb() != Color.White.ToArgb() ||
                m_DisabledGradientBackColor.FillDirection != FillDirection.Vertical;
        }
        public string Text {
            get {
                return m_Text;
            }
            set {
                if (m_Text != value) {
                    m_Text = value;
                    // On Windows CE the new text is stored without raising RefreshKeyRequired. On
                    // other platforms the key asks for a repaint.
                    if( Environment.OSVersion.Platform != System.PlatformID.WinCE )
                        Invalidate();
                }
            }
        }
        /// <summary>
        /// Text and KeyText are always written, even when empty.
        /// </summary>
        protected virtual bool ShouldSerializeText() {
            return true;
        }
        public enum KeyDataSource {KeyText, Keys, String = KeyText, CharValue = KeyText};

        /// <summary>
        /// The constructor never sets this, so it starts as KeyText, the first enum member.
        /// Changing it does not request a repaint.
        /// </summary>
        private KeyDataSource m_KeyValueSource;
        public KeyDataSource KeyValueSource {
            get {
                return m_KeyValueSource;
            }
            set {
                m_KeyValueSource = value;
            }
        }
        internal bool Pressed {
            get {
                return m_Pressed;
            }
            set {
                if (m_Pressed != value) {
                    m_Pressed = value;
                }
            }
        }
        /// <summary>
        /// Recomputed on each read, so every access returns a new array.
        /// </summary>
        internal  uint[] Value {
            get {
                return this.GetValue();
            }
        }
        public string Name {
            get {
                return m_Name;
            }
            set {
                m_Name = value;
            }
        }
        public string KeyText {
            get {
                return m_KeyText;
            }
            set {
                if (m_KeyText != value) {
                    m_KeyText = value;
                    // Text is filled from KeyText only while Text is empty. A null Text, or one
                    // already set, stays as it is; for example, a Text of "Shift" survives a
                    // KeyText change.
                    if (m_Text != null && m_Text.Length == 0)
                        m_Text = value;
                    Invalidate();
                }
            }
        }
        protected virtual bool ShouldSerializeKeyText() {
            return true;
        }
        public Keys Keys {
            get {
                return m_Keys;
            }
            set {
                if (m_Keys != value) {
                    m_Keys = value;
                    // KeyText becomes the enum name, so Keys.A gives "A". The field is written
                    // directly, so the KeyText setter does not run, but the same empty-Text fill
                    // follows.
                    m_KeyText = m_Keys.ToString();
                    if (m_Text != null && m_Text.Length == 0)
                        m_Text = m_KeyText;
                    Invalidate();
                }
            }
        }
        protected virtual bool ShouldSerializeKeys() {
            return (m_Keys != Keys.None);
        }
        public Color BackColor {
            get {
                return m_BackColor;
            }
            set {
                m_BackColor = value;
                Invalidate();
            }
        }
        protected virtual bool ShouldSerializeBackColor() {
            return !m_BackColor.Equals(Color.White);
        }
        public Color ForeColor {
            get {
                return m_ForeColor;
            }
            set {
                m_ForeColor = value;
                Invalidate();
            }
        }
        protected virtual bool ShouldSerializeForeColor() {
            return !m_ForeColor.Equals(Color.Black);
        }
        public Color SelectedBackColor {
            get {
                return m_SelectedBackColor;
            }
            set {
                m_SelectedBackColor = value;
                Invalidate();
            }
        }
        protected virtual bool ShouldSerializeSelectedBackColor() {
            return !m_SelectedBackColor.Equals(Color.White);
        }
        public Color SelectedForeColor {
            get {
                return m_SelectedForeColor;
            }
            set {
                m_SelectedForeColor = value;
                Invalidate();
            }
        }
        protected virtual bool ShouldSerializeSelectedForeColor() {
            return !m_SelectedForeColor.Equals(Color.Blue);
        }
        public Font Font {
            get {
                return m_Font;
            }
            set {
                if (m_OwnsFont && m_Font != null && m_Font != value)
                    m_Font.Dispose();
                m_OwnsFont = false;
                m_Font = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Returns the shared StringFormat instance itself. OnTextAlignmentChanged edits it in
        /// place, so callers holding it see later alignment changes.
        /// </summary>
        public StringFormat TextFormat {
            get {
                return m_TextFormat;
            }
        }
        public Alignment TextAlignment {
            get {
                return m_TextAlignment;
            }
            set {
                m_TextAlignment = value;
                // The StringFormat is updated before Invalidate so that the repaint uses the new
                // alignment.
                OnTextAlignmentChanged();
                Invalidate();
            }
        }
        public bool Enabled {
            get {
                return m_Enabled;
            }
            set {
                m_Enabled = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Splits the nine-way Alignment into two axes. The Top/Middle/Bottom row sets
        /// LineAlignment to Near/Center/Far, and the Left/Center/Right column sets Alignment the
        /// same way; for example, BottomLeft gives LineAlignment Far and Alignment Near. A value
        /// outside these cases leaves the format unchanged.
        /// </summary>
        private void OnTextAlignmentChanged() {
            switch (m_TextAlignment) {
                case Alignment.TopLeft:
                    m_TextFormat.LineAlignment = StringAlignment.Near;
                    m_TextFormat.Alignment = StringAlignment.Near;
                    break;
                case Alignment.TopCenter:
                    m_TextFormat.LineAlignment = StringAlignment.Near;
                    m_TextFormat.Alignment = StringAlignment.Center;
                    break;
                case Alignment.TopRight:
                    m_TextFormat.LineAlignment = StringAlignment.Near;
                    m_TextFormat.Alignment = StringAlignment.Far;
                    break;
                case Alignment.MiddleLeft:
                    m_TextFormat.LineAlignment = StringAlignment.Center;
                    m_TextFormat.Alignment = StringAlignment.Near;
                    break;
                case Alignment.MiddleCenter:
                    m_TextFormat.LineAlignment = StringAlignment.Center;
                    m_TextFormat.Alignment = StringAlignment.Center;
                    break;
                case Alignment.MiddleRight:
                    m_TextFormat.LineAlignment = StringAlignment.Center;
                    m_TextFormat.Alignment = StringAlignment.Far;
                    break;
                case Alignment.BottomLeft:
                    m_TextFormat.LineAlignment = StringAlignment.Far;
                    m_TextFormat.Alignment = StringAlignment.Near;
                    break;
                case Alignment.BottomCenter:
                    m_TextFormat.LineAlignment = StringAlignment.Far;
                    m_TextFormat.Alignment = StringAlignment.Center;
                    break;
                case Alignment.BottomRight:
                    m_TextFormat.LineAlignment = StringAlignment.Far;
                    m_TextFormat.Alignment = StringAlignment.Far;
                    break;
            }
        }
        /// <summary>
        /// Returns the stored rectangle untouched at scale 1 and otherwise scales each component,
        /// truncating toward zero. The setter stores the value as given, without scaling.
        /// </summary>
        internal Rectangle ToughBounds {
            get {
                if( m_ScaleFactor.Width == 1.0f && m_ScaleFactor.Height == 1.0f )
                    return m_ToughBounds;

                Rectangle r = 
                    new Rectangle(
                    (int) (m_ToughBounds.X * m_ScaleFactor.Width),
                    (int) (m_ToughBounds.Y * m_ScaleFactor.Height),
                    (int) (m_ToughBounds.Width * m_ScaleFactor.Width),
                    (int) (m_ToughBounds.Height * m_ScaleFactor.Height));
                return r;
            }
            set {
                m_ToughBounds = value;
            }
        }
        public Rectangle Bounds {
            get {
                if( m_ScaleFactor.Width == 1.0f && m_ScaleFactor.Height == 1.0f )
                    return m_Bounds;

                // Each component is multiplied and truncated. With scale 1.5 and stored (10, 20,
                // 35, 30), the result is (15, 30, 52, 45), since 52.5 becomes 52.
                Rectangle r = 
                    new Rectangle(
                    (int) (m_Bounds.X * m_ScaleFactor.Width),
                    (int) (m_Bounds.Y * m_ScaleFactor.Height),
                    (int) (m_Bounds.Width * m_ScaleFactor.Width),
                    (int) (m_Bounds.Height * m_ScaleFactor.Height));
                return r;
            }
            set {
                // Setting Bounds does not rebuild m_ToughBounds. That happens only when
                // ToughMargin or ToughBounds is set.
                m_Bounds = value;
                Invalidate();
            }
        }
        public BorderStyle BorderStyle {
            get {
                return m_BorderStyle;
            }
            set {
                m_BorderStyle = value;
                Invalidate();
            }
        }
        protected virtual bool ShouldSerializeBorderStyle() {
            return !(m_BorderStyle.Equals(BorderStyle.FixedSingle));
        }
        public Color BorderColor {
            get {
                return m_BorderColor;
            }
            set {
                m_BorderColor = value;
                Invalidate();
            }
        }
        protected virtual bool ShouldSerializeBorderColor() {
            return !m_BorderColor.Equals(Color.Black);
        }
        public float BorderWidth {
            get {
                // Scaled by the horizontal factor only. ShouldSerializeBorderWidth checks the
                // unscaled field.
                return m_BorderWidth * m_ScaleFactor.Width;
            }
            set {
                m_BorderWidth = value;
                Invalidate();
            }
        }
        protected virtual bool ShouldSerializeBorderWidth() {
            return !(m_BorderWidth == 1.0);
        }
        public bool IsFunctionKey {
            get {
                return m_IsFunctionKey;
            }
            set {
                m_IsFunctionKey = value;
            }
        }
        protected virtual bool ShouldSerializeIsFunctionKey() {
            return m_IsFunctionKey;
        }
        public bool IsIrregularKey {
            get {
                return m_IsIrregularKey;
            }
            set {
                m_IsIrregularKey = value;
            }
        }
        protected virtual bool ShouldSerializeIsIrregularKey() {
            return m_IsIrregularKey;
        }
        public int ToughMargin {
            get {
                // Scaled by the horizontal factor and truncated, so a margin of 3 at scale 1.5
                // reads as 4.
                return (int)(m_ToughMargin * m_ScaleFactor.Width);
            }
            set {
                // A margin is accepted only when it is smaller than both scaled sides of Bounds.
                // Otherwise the call is ignored and the old margin stays; for example, a 20x40 key
                // at scale 1 rejects 20 but takes 19.
                if (Bounds.Width > value && Bounds.Height > value) {
                    m_ToughMargin = value;
                    OnToughMarginChanged();
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Rebuilds m_ToughBounds from the unscaled m_Bounds, grown by the margin on every side, so
        /// a margin of 5 turns (10, 10, 30, 30) into (5, 5, 40, 40). ToughBounds applies scaling
        /// when read.
        /// </summary>
        private void OnToughMarginChanged() {
            m_ToughBounds = m_Bounds;
            m_ToughBounds.Inflate(m_ToughMargin, m_ToughMargin);
        }
        protected virtual bool ShouldSerializeToughMargin() {
            return (m_ToughMargin != 0);
        }
        
        /// <summary>
        /// Fields are set directly, so no repaint requests go out. Enabled uses its setter, but
        /// RefreshKeyRequired has no subscriber yet.
        /// </summary>
        public KeyDescriptor() { 
            m_Pressed = false;
            m_Name = String.Empty;
            m_Text = String.Empty;
            m_KeyText = String.Empty;
            m_Font = new Font("Arial", 10, FontStyle.Regular);
            m_OwnsFont = true;
            m_BorderWidth = 1.0f;
            m_IsIrregularKey = false;
            m_IsFunctionKey = false;
            this.Enabled = true;
            m_TextFormat = new StringFormat();
            m_TextFormat.Alignment = StringAlignment.Center;
            m_TextFormat.LineAlignment = StringAlignment.Center;
            m_TextAlignment = Alignment.MiddleCenter;
            m_BackColor = Color.White;
            m_ForeColor = Color.Black;
            m_SelectedBackColor = Color.White;
            m_SelectedForeColor = Color.Blue;
            m_BorderStyle = BorderStyle.FixedSingle;
            m_BorderColor = Color.Black;
            m_ToughMargin = 0;
            m_Keys = Keys.None;
            m_GradientBackColor = new GradientColor(Color.LightGray, Color.DarkGray, FillDirection.Vertical);
            m_DisabledGradientBackColor = new GradientColor(Color.LightGray, Color.DarkGray, FillDirection.Vertical);
        }
        /// <summary>
        /// Disposes the StringFormat and, if still held, the Font created by the constructor. A Font
        /// assigned through the Font property is left to its owner.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (m_OwnsFont && m_Font != null) {
                    m_Font.Dispose();
                    m_Font = null;
                }
                if (m_TextFormat != null) {
                    m_TextFormat.Dispose();
                    m_TextFormat = null;
                }
            }
            base.Dispose (disposing);
        }
        /// <summary>
        /// Prefers Name, then KeyText, then the base Component text, skipping any that are null or
        /// empty.
        /// </summary>
        public override string ToString() {
            if (Name != null && Name.Length > 0)
                return this.Name;
            else if (KeyText != null && KeyText.Length > 0)
                return this.KeyText;
            else
                return base.ToString();
        }

        /// <summary>
        /// In KeyText mode each UTF-16 char becomes one uint, so "ab" yields {97, 98}, and an empty
        /// or null KeyText yields an empty array. In Keys mode the single entry is the Keys value
        /// cast to uint, modifier bits included; for example, Keys.Enter yields {13}.
        /// </summary>
        private uint[] GetValue() {
            switch (m_KeyValueSource) {
                case KeyDataSource.KeyText:
                    if(KeyText == null)
                        return new uint[0];
                    else {
                        char[] charText = KeyText.ToCharArray();
                        uint[] ret = new uint[charText.Length];
                        for (int i = 0; i < charText.Length; i++)
                            ret[i] = charText[i];
                        return ret;
                    }
                case KeyDataSource.Keys:
                    uint uintKeys = (uint)Keys;
                    return new uint[] { uintKeys };
            }
            // Reached only for a KeyValueSource outside the enum.
            return new uint[0];
        }
        /// <summary>
        /// All visual property setters funnel through here. It only raises RefreshKeyRequired and
        /// does not repaint by itself.
        /// </summary>
        internal void Invalidate() {
            OnRefreshKeyRequired();
        }
        private void Refresh() {
            if (m_Parent != null)
                m_Parent.ForceRefresh();
            else
                Invalidate();
        }
    }
}
