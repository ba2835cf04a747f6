/*
 * Scrolling indicators drawn as elements over a UIScrollView, plus a page-dot variant.
 * UIBaseScroller places itself along one edge of the view and holds a position and a range.
 * Whenever these change it marks its tracker rectangle stale, and the tracker is measured again
 * through the virtual MeasureTracker just before drawing. The element saves the pixels under it:
 * SaveBackground copies the restore area into an offscreen bitmap, and RestoreBackground paints
 * back the part that falls inside the clip. UIPageIndicator works out page size, page count and
 * selected page from the parent view's content and grid sizes, and paints one dot per page.
 */
namespace Renvaren.UIElements
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Imaging;
    using Renvaren.Drawing;


    public class UIBaseScroller : UIElement
    {
        private Orientation m_bOrientation;
        /// <summary>
        /// Margin used on every side of the layout, scaled for DPI with one extra pixel.
        /// </summary>
        private int _DefaultMargin = Constants.DPIScaleX(2) + 1;
        private int m_position;
        private int m_scrollRange;
        /// <summary>
        /// Thickness of the scroller across its axis: its height when horizontal, its width when
        /// vertical.
        /// </summary>
        private int _Size = Constants.DPIScaleX(5);
        /// <summary>
        /// Cached tracker area in element coordinates; empty means stale, and it is measured again
        /// before the next draw.
        /// </summary>
        protected Rectangle m_trackerRect = Rectangle.Empty;
        /// <summary>
        /// Area copied by the last SaveBackground, kept so that RestoreBackground paints back
        /// exactly the same rectangle.
        /// </summary>
        private Rectangle m_restoreArea = Rectangle.Empty;

        public UIBaseScroller(UIScrollView parent, Orientation bOrientation)
        {
            m_bOrientation = bOrientation;
            RegisterAsTemplate(parent);

            // These flags are set after RegisterAsTemplate, so the Template flag ends up cleared
            // whatever registration set.
            this.SetFlags(ElementInternalFlags.SaveBackground, true);
            this.SetFlags(ElementInternalFlags.Template, false);

            ElementLayout layout = new ElementLayout(_DefaultMargin);            
            // A horizontal scroller becomes a strip of ScrollSize height on the bottom edge; a
            // vertical one becomes a strip of that width on the right edge.
            if (m_bOrientation == Orientation.Horizontal)
            {
                layout.Height = _Size;
                layout.VerticalAlignment =  VAlignment.Bottom;
            }
            else
            {
                layout.Width = _Size;
                layout.HorizontalAlignment = HAlignment.Right;
            }

            this.Layout = layout;
        }

        public int ScrollSize
        {
            get
            {
                // When visuals come from a style, the size is read from the scroller that owns the
                // base appearance, and the local value is ignored.
                if (!this.VisualizationFromStyle)
                    return _Size;

                return ((UIBaseScroller)m_baseAppearance.Owner).ScrollSize;
            }
            set
            {
                // Only the dimension across the axis changes; the tracker is then marked stale
                // through OnScrollPropertyChanged.
                if (this._Size != value)
                {
                    this._Size = value;
                    if (m_bOrientation == Orientation.Horizontal)
                        this.Size = new Size(this.Size.Width, this._Size);
                    else
                        this.Size = new Size(this._Size, this.Size.Height);
                    OnScrollPropertyChanged();
                }
            }
        }
        public Orientation Orientation
        {
            get
            {
                return m_bOrientation;
            }
            set
            {
                if (m_bOrientation != value)
                {
                    m_bOrientation = value;
                    OnScrollPropertyChanged();
                }
            }
        }
        public int Position
        {
            get
            {
                return m_position;
            }
            set
            {
                // Each of these setters acts only on a real change, so assigning the same value
                // neither clears the tracker nor repaints.
                if (m_position != value)
                {
                    m_position = value;
                    OnScrollPropertyChanged();
                }
            }
        }
        public int Range
        {
            get
            {
                return m_scrollRange;
            }
            set
            {
                if (m_scrollRange != value)
                {
                    m_scrollRange = value;
                    OnScrollPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Clears the cached tracker so that DrawElement measures it again, then repaints the
        /// element; subclasses extend this to recompute values derived from the scroll state.
        /// </summary>
        protected virtual void OnScrollPropertyChanged()
        {
            m_trackerRect = Rectangle.Empty;
            this.Invalidate();
        }
        /// <summary>
        /// The base measurement returns the cached rectangle unchanged; derived scrollers override
        /// it to compute the tracker from the given bounds.
        /// </summary>
        protected virtual Rectangle MeasureTracker(Rectangle bounds)
        {
            return m_trackerRect;
        }

        /// <summary>
        /// With a Normal-state background the whole element has to be restored; otherwise only the
        /// tracker area is restored, measured now if it is stale.
        /// </summary>
        protected virtual Rectangle MeasureRestorArea()
        {
            if (m_baseAppearance.HasBackground(ElementState.Normal))
                return new Rectangle(0, 0, this.Width, this.Height);

            if(m_trackerRect.IsEmpty)
                m_trackerRect = MeasureTracker(this.Bounds);

            return m_trackerRect;
        }
        internal override void SaveBackground(UIPaintEventArgs e, Point pos)
        {
            m_restoreArea = MeasureRestorArea();

            Size restoreSize = m_restoreArea.Size;
            // The offscreen bitmap only grows. It is created on first use if the area is not
            // empty, and replaced only when the area is wider or taller than it, so a smaller area
            // reuses the larger bitmap from its origin.
            if (this._SavedBackground == null)
            {
                if (restoreSize.Width > 0 && restoreSize.Height > 0)
                    this._SavedBackground = new VirtualBitmap(restoreSize.Width, restoreSize.Height, PixelFormat.Format16bppRgb565);
            }	
            else if (restoreSize.Width > this._SavedBackground.Width || restoreSize.Height > this._SavedBackground.Height)
            {
                this._SavedBackground.Dispose();
                this._SavedBackground = new VirtualBitmap(restoreSize.Width, restoreSize.Height, PixelFormat.Format16bppRgb565);
            }	

            // The area is offset by the element's drawing position to address the target surface,
            // and copied into the bitmap's top-left corner.
            if (this._SavedBackground != null)
            {
                Rectangle restoreRect = m_restoreArea;
                restoreRect.Offset(pos.X, pos.Y);
                this._SavedBackground.BlitFrom(e.Graphics, restoreRect, 0, 0);
            }
        }

        internal override bool RestoreBackground(UIPaintEventArgs e, Point pos)
        {
            if (this._SavedBackground != null)
            {
                Rectangle restoreRect = m_restoreArea;
                restoreRect.Offset(pos.X, pos.Y);

                // Only the part inside the clip is painted back. Example: area (10,20,30,8) and
                // clip (15,0,100,100) give visible (15,20,25,8), read from source (5,0,25,8) in
                // the saved bitmap.
                Rectangle visibleArea = Rectangle.Intersect(restoreRect, e.ClipRectangle);
                if (!visibleArea.IsEmpty)
                {
                    restoreRect = new Rectangle(visibleArea.X - restoreRect.X, visibleArea.Y - restoreRect.Y, visibleArea.Width, visibleArea.Height);
                    GraphicsEx.DrawImageEx(e.Graphics, this._SavedBackground, visibleArea.X, visibleArea.Y, restoreRect); 
                    return true;
                }
            }
            // Returns false when nothing was saved or when the area lies wholly outside the clip.
            return false;
        }

        internal override void DrawElement(UIPaintEventArgs e, System.Drawing.Point pos)
        {
            // Measuring here keeps the tracker current for base drawing after any property change
            // has cleared it.
            if (this.m_trackerRect.IsEmpty)
                this.m_trackerRect = MeasureTracker(this.Bounds);
            base.DrawElement(e, pos);
        }

        protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
        {
            //tracker background needs to be empty
        }

        /// <summary>
        /// Moves the scroller into the view if it has another parent and fits its bounds to the
        /// view's scroller rectangle for this orientation. If asked, it then invalidates the new
        /// bounds, translated into the coordinates of the view's element container.
        /// </summary>
        internal void SetPosition(UIScrollView view, bool bInvalidate)
        {
            if (this.Parent != view)
                this.SetContainer(null, view);
            Rectangle sr = view.GetScrollerRectangle(m_bOrientation);
            // The tracker is cleared before the bounds change so that it is measured against the
            // new size.
            m_trackerRect = Rectangle.Empty;
            CalculateBounds(sr);
            if (bInvalidate)
            {
                Rectangle rr = view.ElementToContainer();
                Rectangle rect = this.Bounds;
                rect.Offset(rr.X, rr.Y);
                view.ElementContainer.Invalidate(rect);
            }
        }

        internal Rectangle RestoreArea
        {
            get { return m_restoreArea; }
        }
    }

    /// <summary>
    /// The tracker of this scroller is the strip of page dots, measured in MeasureTracker and
    /// cached in m_dotsArea.
    /// </summary>
    public class UIPageIndicator : UIBaseScroller
    {
        UIBrush m_selectedDot; 
        UIBrush m_unselectedDot; 
        int m_selectedPage;
        int m_pageCount;
        int m_pageSize;
        Thickness m_dotsPadding = new Thickness(Constants.DPIScaleX(1));
        Rectangle m_dotsArea = Rectangle.Empty;
        
        public UIPageIndicator(UIScrollView parent, Orientation bOrientation) : base(parent, bOrientation)
        {
            // ScrollSize also serves as the diameter of each dot.
            this.ScrollSize = Constants.DPIScaleX(7);
        }

        public int SelectedPage
        {
            get
            {
                return m_selectedPage;
            }
            // A new selection repaints only the dots area, when it is known, rather than the whole
            // element.
            internal set
            {
                if (m_selectedPage != value)
                {
                    m_selectedPage = value;
                    if (!m_trackerRect.IsEmpty)
                        this.InvalidateContent(m_trackerRect);
                }
            }
        }
        public int PageCount
        {
            get
            {
                return m_pageCount;
            }
            // A change of page count or page size moves the dots, so both caches are cleared and
            // the whole element repaints.
            internal set
            {
                if (m_pageCount != value)
                {
                    m_pageCount = value;
                    this.m_dotsArea = m_trackerRect = Rectangle.Empty;
                    this.Invalidate();
                }
            }
        }
        public int PageSize
        {
            get { return m_pageSize; }
            internal set
            {
                if (m_pageSize != value)
                {
                    m_pageSize = value;
                    this.m_dotsArea = m_trackerRect = Rectangle.Empty;
                    this.Invalidate();
                }
            }
        }

        public Thickness DotsPadding
        {
            get { return m_dotsPadding; }
            set
            {
                if (m_dotsPadding != value)
                {
                    m_dotsPadding = value;
                    this.OnScrollPropertyChanged();
                }
            }
        }
        public UIBrush SelectedDot
        {
            get
            {
                if (m_selectedDot == null)
                {
                    // Created on first access. The corner radius of half ScrollSize makes the dot
                    // round; the radius is fixed at that moment, so later ScrollSize changes leave
                    // it unchanged.
                    m_selectedDot = new UIBrush();
                    m_selectedDot.BackColor = Color.DarkGray;
                    m_selectedDot.BorderThickness = 1;
                    m_selectedDot.BorderColor = Color.Black;
                    m_selectedDot.RoundedCornerRadius = ScrollSize / 2;
                    m_selectedDot.RoundedCornerStyles = Renvaren.Drawing.RoundedCornerStyles.All;
                }
                return m_selectedDot;
            }
        }
        public UIBrush UnselectedDot
        {
            get
            {
                if (m_unselectedDot == null)
                {
                    m_unselectedDot = new UIBrush();
                    // Contrasts with the parent: black on a white parent, white otherwise. Parent
                    // must be set by the first access.
                    m_unselectedDot.BackColor = this.Parent.BackColor == Color.White ? Color.Black : Color.White;
                    m_unselectedDot.BorderThickness = 1;
                    m_unselectedDot.BorderColor = Color.DarkGray;
                    m_unselectedDot.RoundedCornerRadius = ScrollSize / 2;
                    m_unselectedDot.RoundedCornerStyles = Renvaren.Drawing.RoundedCornerStyles.All;
                }
                return m_unselectedDot;
            }
        }
        /// <summary>
        /// After the base clears the tracker, the page size is set to the whole grid cells that fit
        /// in the view's content. Example: content width 250 and grid width 60 give 4 cells and a
        /// page size of 240.
        /// </summary>
        protected override void OnScrollPropertyChanged()
        {
            base.OnScrollPropertyChanged();
            if (this.Parent != null && this.Parent is UIScrollView)
            {
                UIScrollView parentView = this.Parent as UIScrollView;
                if (this.Orientation == Orientation.Horizontal)
                {
                    int elementCount = parentView.ContentSize.Width / parentView.GridSize.Width;
                    this.PageSize = elementCount * parentView.GridSize.Width;
                }
                else
                {
                    int elementCount = parentView.ContentSize.Height / parentView.GridSize.Height;
                    this.PageSize = elementCount * parentView.GridSize.Height;
                }
            }
            // A page size of zero or less means no pages, which also avoids dividing by it below.
            if (m_pageSize <= 0)
            {
                this.PageCount = 0;
                this.SelectedPage = 0;
                return;
            }
            // Page count is truncated, while the selection rounds to the nearest page: with page
            // size 240, position 119 gives (119+120)/240 = 0 and position 130 gives 1.
            this.PageCount = this.Range / m_pageSize;
            this.SelectedPage = (this.Position + m_pageSize/2) / m_pageSize;
        }
        protected override Rectangle MeasureTracker(Rectangle bounds)
        {
            // Recomputed when either cache is empty. The dots are laid out along the axis inside
            // the padded area and centred in the space left over.
            if (m_dotsArea.IsEmpty || m_trackerRect.IsEmpty)
            {
                Thickness size = this.Padding;
                int pageCount = this.PageCount; 

                if (pageCount <= 0)
                    return m_dotsArea = Rectangle.Empty;

                int dotSize = this.ScrollSize;
                int width = bounds.Width - size.Horizontal;
                int height = bounds.Height - size.Vertical;
                if (this.Orientation == Orientation.Horizontal)
                {
                    // Example: dot size 7, three pages and horizontal dot padding 2 give 21 + 4 =
                    // 25; with a width of 100 the strip starts at x 37.
                    int dotsWidth = (dotSize * pageCount) + (this.m_dotsPadding.Horizontal * (pageCount - 1));
                    int xOffset = (width - dotsWidth) /2;
                    m_dotsArea = new Rectangle(xOffset, size.Top, dotsWidth, height);
                }
                else
                {
                    int dotsHeight = (dotSize * pageCount) + (this.m_dotsPadding.Vertical * (pageCount - 1));
                    int yOffset = (height - dotsHeight) / 2;
                    m_dotsArea = new Rectangle(size.Left, yOffset, width, dotsHeight);
                }
            }
            return m_dotsArea;
        }
        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            base.OnPaint(e, rect);
            int pageCount = this.PageCount;
            if (pageCount <= 0)
                return;

            // The cached dots area is relative to the element, so it is moved to the paint origin
            // before the clip test and before the dots are placed.
            Rectangle dotsArea = m_dotsArea;
            dotsArea.Offset(rect.X, rect.Y);
            if (!e.ClipRectangle.IntersectsWith(dotsArea))
                return;

            int dotSize = ScrollSize;
            Point dotPosition = dotsArea.Location;
            // Each step advances by one dot plus the padding along the axis, the same spacing that
            // MeasureTracker uses.
            int dotMovementSize = dotSize;
            if (this.Orientation == Orientation.Horizontal)
                dotMovementSize += this.m_dotsPadding.Horizontal;
            else
                dotMovementSize +=  this.m_dotsPadding.Vertical;

            for (int i = 0; i < pageCount; i++)
            {
                // The dot whose index equals SelectedPage uses the selected brush; all others use
                // the unselected one.
                UIBrush brush = (i == SelectedPage) ? SelectedDot : UnselectedDot;
                if (brush != null)
                    brush.Draw(e.Graphics, new Rectangle(dotPosition.X, dotPosition.Y, dotSize, dotSize), e.ClipRectangle, Point.Empty, brush.RoundedCornerStyles, brush.RoundedCornerRadius);
                if (this.Orientation == Orientation.Horizontal)
                    dotPosition.X += dotMovementSize;
                else
                    dotPosition.Y += dotMovementSize;
            }
        }

        internal override void SetDefaultAppearance(UIBaseAppearance p, Themes.UIStyle style)
        {
            //do not change colors
        }
    }
}
