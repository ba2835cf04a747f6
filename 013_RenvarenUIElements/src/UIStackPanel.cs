namespace Renvaren.UIElements
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Represents a panel, in which the child elements are arranged in a single line horizontally or vertically.
    /// </summary>
    /// <remarks>
    /// <para>Place the elements directly to the <see cref="UIElement.Children">Children</see> collection. 
    /// The elements will be arranged in one line horizontally or vertically. The size of the panel will 
    /// be automatically adjusted, when new elements are added into to ot removed from the control.</para>
    /// <para>The elements will always try to fill the panel. When elements within the panel are resized or 
    /// moved by calling <see cref="UIElement.Size">Size</see> or <see cref="UIElement.SetBounds">SetBounds</see>, 
    /// their layout will be changed and not controlled by the panel.
    /// </para>
    /// </remarks>
    public class UIStackPanel : UIPanel
    {
        private Thickness m_childPadding = Thickness.Empty;
        private Orientation m_orientation = Orientation.Vertical;

        /// <summary>
        /// Initializes a new instance of the <see cref="UIStackPanel"/>.
        /// </summary>
        public UIStackPanel()
        {
            SetFlags(ElementInternalFlags.AutoArrangedPanel, true);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UIStackPanel"/> with the specified ScrollView along with some initial properties.
        /// </summary>
        /// <param name="src">The ScrollView, ScrollView associated with the panel.</param>
        public UIStackPanel(UIScrollView src)
            : base(src)
        {
            SetFlags(ElementInternalFlags.AutoArrangedPanel, true);
        }

        /// <summary>
        /// Gets or sets the distance between two cells. Exterior Thickness specifies the distance from the cell to the border of the panel.
        /// </summary>
        public Thickness CellPadding
        {
            get { return m_childPadding; }
            set
            {
                if (m_childPadding != value)
                {
                    m_childPadding = value;
                        Rearrange();
                    }
                }
        }

        /// <summary>
        /// Gets or sets orientation for the panel and its child elements.
        /// </summary>
        public Orientation Orientation
        {
            get { return m_orientation; }
            set
            {
                if (m_orientation != value)
                {
                    SetFlags(ElementInternalFlags.RearrangePanel, true);
                    m_orientation = value;
                    if (Children.Count > 0)
                    {
                        foreach (UIElement child in Children)
                            SetDefaultChildPosition(child);
                    }
                    SilentScrollPositionChange(Point.Empty);
                    Rearrange();
                }

            }
        }

        /// <summary>Calls Measure with reference to the element container Graphics.</summary>
        protected override Size OnRearrange(Size availableSize)
        {
            using (Graphics gx = this.ElementContainer.CreateGraphics())
            {
                return this.Measure(gx, availableSize);
            }
        }

        internal override bool ChildPositionChanged(UIElement ctrl)
        {
            Rearrange();
            return true;
        }

        /// <summary>
        /// Sets Position of all the cells according to the cell padding. If width and height was not set it takes the available size to compute and return the content size.
        /// <param name="gx">Graphics</param>
        /// <param name="availableSize">Available size of the scrollview</param>
        /// <returns>Content Size</returns>
        /// </summary>
		protected internal override Size Measure(Graphics gx, Size availableSize)
        {
            if (Children == null || Children.Count == 0)
                return base.Measure(gx, availableSize);

            if (Orientation == Orientation.Vertical)
            {
                int w = availableSize.Width;
                int dh = CellPadding.Vertical;
                int dy = CellPadding.Top;
                availableSize.Height = 0;

                foreach (UIElement child in Children)
                {
                    child.SetStackPanelPosition(new Rectangle(0, availableSize.Height + dy, w, child.Height), true);
                    Rectangle rc = child.Bounds;
                    availableSize.Height = rc.Bottom + dh;
                }
            }
            else
            {
                int h = availableSize.Height;
                int dw = CellPadding.Horizontal;
                int dx = CellPadding.Left;
                availableSize.Width = 0;

                foreach (UIElement child in Children)
                {
                    child.SetStackPanelPosition(new Rectangle(availableSize.Width + dx, 0, child.Width, h), false);
                    availableSize.Width = child.Bounds.Right + dw;
                }
            }
            return availableSize;
        }

        internal override void SetDefaultChildPosition(UIElement element)
        {
            element.m_layout = new ElementLayout(HAlignment.Center, VAlignment.Center, 0, 0, 0, 0, element.Width, element.Height);
            element.SetFlags(ElementInternalFlags.ResizedByPanel, this.HasFlags(ElementInternalFlags.AutoArrangedPanel));
            if(m_orientation == Orientation.Vertical)
                element.SetLayoutBehavior(LayoutBehaviorRules.HorizontalCenter | LayoutBehaviorRules.HorizontalSizeable | LayoutBehaviorRules.VerticalSticky);
            else
                element.SetLayoutBehavior(LayoutBehaviorRules.VerticalCenter | LayoutBehaviorRules.VerticalSizeable | LayoutBehaviorRules.HorizontalSticky);
        }
    }
}
