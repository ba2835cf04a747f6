/*
 * A panel that scrolls one page at a time, keeps its horizontal scroller visible, and pads its
 * arranged size to whole pages. OnRearrange measures how far the children reach and rounds that
 * up, along the orientation axis, to a multiple of the content size.
 */
namespace Renvaren.UIElements
{
    using System.Drawing;
    using System.Windows.Forms;
    public class UIPagePanel : UIPanel
    {
        Orientation m_orientation;

        public UIPagePanel() 
        {
            this.AutoHideScrollers = false;
            this.SnapMode = ScrollSnapMode.SnapToPage;
            this.ScrollBarsVisibility = ScrollBars.Horizontal;
        }

        public UIPagePanel(UIScrollView src) : base(src)
        {
            this.AutoHideScrollers = false;
            this.SnapMode = ScrollSnapMode.SnapToPage;
            this.ScrollBarsVisibility = ScrollBars.Horizontal;
        }

        /// <summary>
        /// Changing the orientation flags a rearrange, returns every child to its default position,
        /// and resets the scroll position to the origin through SilentScrollPositionChange before
        /// rearranging.
        /// </summary>
        Orientation Orientation
        {
            get { return this.m_orientation; }
            set
            {
                if(this.m_orientation != value)
                {
                    SetFlags(ElementInternalFlags.RearrangePanel, true);     
                    this.m_orientation = value;
                    if (this.Children.Count > 0)
                    {
                        foreach (UIElement child in Children)
                        {
                            SetDefaultChildPosition(child);
                        }
                    }
                    
                    this.SilentScrollPositionChange(Point.Empty); 
                    this.Rearrange();
                }    
            }
        }
        protected override Size OnRearrange(Size contentSize)
        {
            // Each child's bounds are recalculated against the panel's ContentSize. The result is
            // the furthest right and bottom edge, or Size.Empty when there are no children.
            Size dataSize = this.ContentSize;
            if (this.Children == null || this.Children.Count == 0)
            {
                return Size.Empty;
            }
            Size size = Size.Empty;
            foreach (UIElement element in this.Children)
            {
                element.RecalculateBounds(dataSize);
                Rectangle bounds = element.Bounds;
                if (size.Height < bounds.Bottom)
                {
                    size.Height = bounds.Bottom;
                }
                if (size.Width < bounds.Right)
                {
                    size.Width = bounds.Right;
                }
            }
            if (this.Orientation == Orientation.Vertical)
            {
                if (dataSize.Height > 0)
                {
                    // Rounds up to a whole number of pages: content height 320 and children
                    // reaching 700 give (700+319)/320 = 3 pages, so 960.
                    size.Height = (size.Height + dataSize.Height - 1) / dataSize.Height;
                    size.Height *= dataSize.Height;
                }
            }
            else if (dataSize.Width > 0)
            {
                // The width is rounded the same way when the orientation is not vertical.
                size.Width = (size.Width + dataSize.Width - 1) / dataSize.Width;
                size.Width *= dataSize.Width;
            }

            return size;
        }
    }
}
