/*
 * Hosts a color list element below an optional bar of recently picked colors, and presents both
 * inside this panel. InitializeComponent adds the list, builds the bar's layout and subscribes to
 * the list's SelectedIndexChanged. Each later selection with nonzero alpha raises ColorChanged and
 * is then added to a history shared by every instance. Painting draws the history as a row of
 * boxes, and a mouse click maps its x position back to a box and reselects that color in the list.
 * SetListLayout pushes the list down by the bar's height while history is shown, and Scale resizes
 * the bar and boxes.
 */
using System;
using System.Collections.Generic;
using Renvaren.UIElements.Themes;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Used to present a color for editing
    /// </summary>
    [DesignTimeVisible(false)]
    public class UIColorForm : UIPanel
    {
        /// <summary>
        /// Static, so all UIColorForm instances share one history; it stays null until the first
        /// AddToHistory call.
        /// </summary>
        private static ColorHistory m_colorHistory;
        private UIColorList m_colorList;
        private ElementLayout m_historyBarBounds;
        private Pen m_borderPen;
        private Pen m_historyColorBorder;
        /// <summary>
        /// Horizontal gap between history boxes, in pixels; Scale multiplies it, so it is not
        /// fixed.
        /// </summary>
        private int HISTORY_COLORS_MARGIN_W = 5;
        private Size m_historyBoxSize = new Size(25, 25);
        private Size m_minFormSize = Size.Empty;
        private bool m_enableColorHistory = true;
        /// <summary>
        /// Makes InitializeComponent run only once, and tells Scale whether the list has been added
        /// to Children yet.
        /// </summary>
        private bool bInitialized;

        #region Initialization

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (m_historyColorBorder != null)
            {
                m_historyColorBorder.Dispose();
            }
            if (m_borderPen != null)
            {
                m_borderPen.Dispose();
            }

            m_historyColorBorder = null;
            m_borderPen = null;
        }

        /// <summary>
        /// Layout is suspended while the list is added and the bar is built. The bar is
        /// top-aligned, stretched, and as tall as a box plus 5, e.g. 25 + 5 = 30. The
        /// SelectedIndexChanged handler is attached only after layout resumes.
        /// </summary>
        public virtual void InitializeComponent()
        {
            if (!bInitialized)
            {
                bInitialized = true;
                ElementContainer.SuspendElementLayout();

                EnableScroll = false;
                Children.Add(ColorListElement);

                ElementLayout historyLayout = new ElementLayout();
                historyLayout.VerticalAlignment = VAlignment.Top;
                historyLayout.HorizontalAlignment = HAlignment.Stretch;
                historyLayout.Height = m_historyBoxSize.Height + 5;
                m_historyBarBounds = historyLayout;
                m_colorList.AnimationDelay = 0;
                SetListLayout();

                ElementContainer.ResumeElementLayout(true);
                m_colorList.SelectedIndexChanged += new EventHandler(OnColorChanged);
            }
        }

        /// <summary>
        /// Sizes are truncated when cast to int, e.g. a 25 box at factor 1.5 becomes 37. Before
        /// initialization the list is not a child yet, so it is scaled directly; afterwards its
        /// layout is recomputed from the scaled box size.
        /// </summary>
        internal override void Scale(SizeF factor, BoundsSpecified specified)
        {
            base.Scale(factor, specified);

            if (specified != BoundsSpecified.None)
            {
                HISTORY_COLORS_MARGIN_W = (int)(HISTORY_COLORS_MARGIN_W * factor.Width);
                m_historyBoxSize = new Size((int)(m_historyBoxSize.Width * factor.Width), (int)(m_historyBoxSize.Height * factor.Height));
                if (m_historyBarBounds != null)
                {
                    m_historyBarBounds.Scale(factor.Width, factor.Height);
                }

                if (!bInitialized)
                {
                    ColorListElement.Scale(factor, specified);
                }
                else
                {
                    SetListLayout();
                }
            }
        }

        #endregion

        private void SetListLayout()
        {
            // The list's top offset is the top padding plus the box height when history is shown,
            // e.g. 5 + 25 = 30, and 0 otherwise. The minimum form size adds DPI-scaled 100 by 50
            // to the padding and this offset.
            int top = 0;
            if (ShowColorHistory)
            {
                top = Padding.Top + m_historyBoxSize.Height;
            }
            m_colorList.Layout = new ElementLayout(new Thickness(0, top, 0, 0));
            m_minFormSize.Width = Padding.Horizontal + Constants.DPIScaleX(100);
            m_minFormSize.Height = Padding.Vertical + top + Constants.DPIScaleY(50);
        }

        /// <summary>
        /// Gets or sets whether recently picked colors are shown
        /// </summary>
        public bool EnableColorHistory
        {
            get { return m_enableColorHistory; }
            set
            {
                // Only a real change re-runs SetListLayout and Invalidate, so the list offset and
                // the bar are updated together.
                if (m_enableColorHistory != value)
                {
                    m_enableColorHistory = value;
                    SetListLayout();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// returns the minimal size of the UIColorform 
        /// </summary>
        public Size MinimalFormSize
        {
            get { return m_minFormSize; }
        }

        /// <summary>
        /// Returns the ColorList element that contains all available colors
        /// </summary>
        public UIColorList ColorListElement
        {
            get
            {
                // The list is created lazily here. Its first layout uses Padding.Top as the bottom
                // margin, but SetListLayout later replaces that layout with a zero bottom margin.
                if (m_colorList == null)
                {
                    int bottom = Padding.Top;
                    int top = ShowColorHistory ? (bottom + m_historyBoxSize.Height) : 0;
                    EnableScroll = false;
                    m_colorList = new UIColorList();
                    m_colorList.Layout = new ElementLayout(new Thickness(0, top, 0, bottom));
                    m_colorList.Name = "ColorList";
                }
                return m_colorList;
            }
        }

        /// <summary>
        /// Gets or sets the color history box size
        /// </summary>
        public Size HistoryColorBoxSize
        {
            get { return m_historyBoxSize; }
            // A new size affects the list offset only on the next SetListLayout call, e.g. from
            // EnableColorHistory or Scale.
            set { m_historyBoxSize = value; }
        }

        /// <summary>
        /// Gets or sets the history bounds
        /// </summary>
        public ElementLayout HistoryBarBounds
        {
            get { return m_historyBarBounds; }
            set
            {
                if (m_historyBarBounds != value)
                {
                    m_historyBarBounds = value;
                }
            }
        }

        /// <summary>
        /// Initializes the color picker elements
        /// </summary>
        /// <param name="colors">colors that will show in control</param>
        /// <param name="mode">color picker mode</param>
        public void InitColorPicker(ColorList colors, ColorPickerMode mode)
        {
            // Each ColorObject is copied into a plain object list for DataSource. m_colorList is
            // used directly, so ColorListElement or InitializeComponent must already have created
            // it.
            List<object> lst = new List<object>();
            foreach (ColorObject col in colors)
            {
                lst.Add(col);
            }
            m_colorList.ColorMode = mode;
            m_colorList.DataSource = lst;
            m_colorList.ResetAutoCellSize(true);
        }

        /// <summary>
        /// Gets the state whether we wil show history color bar
        /// </summary>
        public bool ShowColorHistory
        {
            get 
            {
                // True only when history is enabled and at least one color has been recorded.
                return m_enableColorHistory && m_colorHistory != null && m_colorHistory.Count > 0;
            }
        }

        /// <summary>
        /// Adds a new color to recently picked colors
        /// </summary>
        protected void AddToHistory(Color col)
        {
            if (m_colorHistory == null)
            {
                m_colorHistory = new ColorHistory(10);
            }

            m_colorHistory.Add(col);
            // On the first recorded color, the field is cleared and the property set back to true.
            // This forces the setter's change branch, so the list moves down and the bar is
            // repainted.
            if (m_colorHistory.Count == 1 && m_enableColorHistory)
            {
                m_enableColorHistory = false;
                EnableColorHistory = true;
            }
        }
        
        private Rectangle GetContainerBounds(ElementLayout layout)
        {
            // With a parent, the bar's bounds come from the parent's content size with no offset.
            // Without one, they are measured inside this panel's ContentRectangle and shifted to
            // its location.
            if (Parent != null)
                return layout.GetBounds(Parent.ContentSize);
            Rectangle bounds = ContentRectangle;
            Rectangle ret = layout.GetBounds(bounds.Size);
            Point p = bounds.Location;
            ret.Offset(p.X, bounds.Location.Y);
            return ret;
        }


        #region Events

        /// <summary>
        /// Occurs when the color is changed.
        /// </summary>
        public event EventHandler ColorChanged;


        /// <summary>
        /// Raises the ColorChanged event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnColorChanged(object sender, EventArgs e)
        {
            if (ColorChanged != null)
            {
                ColorChanged(this, e);
            }
            // ColorChanged fires first; fully transparent selections (alpha 0) are then kept out
            // of the history.
            if (ColorListElement.SelectedColor.A != 0)
            {
                AddToHistory(ColorListElement.SelectedColor);
            }
        }

        #endregion

        #region Drawing

        protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
        {
            Rectangle clip = e.ClipRectangle;
            Graphics gr = e.Graphics;

            base.OnPaintBackground(e, p);
            // The box border pen is created on the first paint and kept until Dispose.
            if (m_historyColorBorder == null)
            {
                m_historyColorBorder = new Pen(Color.FromArgb(180, 180, 180));
            }

            if (ShowColorHistory)
            {
                Rectangle rect = GetContainerBounds(m_historyBarBounds);
                if (rect.IntersectsWith(clip))
                {
                    int size = m_historyBoxSize.Width;
                    int l = rect.Left;
                    int t = rect.Top;

                    // The highest index is drawn leftmost. l advances only after a box is drawn,
                    // so once a box would cross the bar's right edge, no further boxes are drawn.
                    for (int i = m_colorHistory.Count - 1; i >= 0; i--)
                    {
                        if (l + size <= rect.Right)
                        {
                            Brush brush = new SolidBrush(m_colorHistory.Get(i));
                            gr.FillRectangle(brush, l, t, size, m_historyBoxSize.Height);
                            gr.DrawRectangle(m_historyColorBorder, l, t, size, m_historyBoxSize.Height);
                            brush.Dispose();
                            brush = null;
                            l += size + HISTORY_COLORS_MARGIN_W;
                        }
                    }
                }
            }
        }

        #endregion

        #region Clicking

        protected internal override void OnMouseDown(UIMouseEventArgs e)
        {
            if (ShowColorHistory)
            {
                Rectangle rect = GetContainerBounds(m_historyBarBounds);
                Point pt = e.ContainerLocation;
                if (rect.Contains(pt))
                {
                    // The stride is box width plus gap, e.g. 25 + 5 = 30. A click at x = 65 gives
                    // slot 2 with remainder 5, which is inside the box, so index Count - 1 - 2 is
                    // chosen, matching the paint order. Clicks in a gap select nothing.
                    int size = m_historyBoxSize.Width + HISTORY_COLORS_MARGIN_W;
                    int xCord = pt.X - rect.Left;
                    int i = xCord / size;
                    if (xCord % size < m_historyBoxSize.Width)
                    {
                        i = m_colorHistory.Count - 1 - i;
                        if (i >= 0 && i < m_colorHistory.Count)
                        {
                            Color co = m_colorHistory.Get(i);
                            if (!co.IsEmpty)
                            {
                                m_colorList.SelectColor(co, true, 0);
                            }
                        }
                    }
                    // Any click inside the bar, even in a gap, is consumed here and never reaches
                    // base.OnMouseDown.
                    return;
                }
            }

            base.OnMouseDown(e);
        }

        #endregion

        #region theming

        /// <summary>
        /// Sets a Control-colored background with a 1-pixel WindowFrame border and padding of 5.
        /// When a style is given, it also adds a ColorListElement brush style with a Window
        /// background and a gray 1-pixel border.
        /// </summary>
        internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
        {
            UIBrush brush = (UIBrush)p.Background;
            brush.BackColor = System.Drawing.SystemColors.Control;
            brush.BorderColor = System.Drawing.SystemColors.WindowFrame;
            brush.BorderThickness = 1;
            Padding = new Thickness(5, 5);

            if (style != null)
            {
                UIStyle el;
                if ((el = style.AddElementStyle("ColorListElement")) != null)
                {
                    UIBaseStyle np = el.AddBrushStyle("NormalBackground");
                    np.Add("BackColor", SystemColors.Window);
                    np.Add("BorderColor", Color.FromArgb(130, 130, 130));
                    np.Add("BorderThickness", 1);
                }
            }
        }

        #endregion

    }
}
