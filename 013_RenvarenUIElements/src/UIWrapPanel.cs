namespace Renvaren.UIElements
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Represents a panel, which arranges its child elements in rows or columns, similar to <see cref="UIStackPanel"/>.
    /// </summary>
    /// <remarks>
    /// In horizontal (default) orientation, <see cref="UIWrapPanel"/> arranges its child elements from left to right in the order
    /// in which they were added. The elements actual size is determined by their natural size, unlike <see cref="UIStackPanel"/>, in which
    /// all child elements either fill the full width or height of the panel. When a horizontally arranged <see cref="UIWrapPanel"/>
    /// reaches the maximum <see cref="ScrollView.ClientSize">ClientSize</see> width, child elements start a new row below the previous one. 
    /// In vertical orientation, elements are arranged from top to bottom in the order in which they were added. When a vertically arranged <see cref="UIWrapPanel"/>
    /// reaches the maximum ClientSize height, child elements start a new column to the right of the previous one.
    /// </remarks>
    public class UIWrapPanel : UIStackPanel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UIWrapPanel"/>.
        /// </summary>
        public UIWrapPanel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UIWrapPanel"/> with the specified ScrollView along with some initial properties.
        /// </summary>
        /// <param name="src">The ScrollView, ScrollView associated with the panel.</param>
        public UIWrapPanel(UIScrollView src)
            : base(src)
        {
        }

        internal override void Scale(SizeF factor, BoundsSpecified specified)
        {
            SetFlags(ElementInternalFlags.RearrangePanel, true);
            base.Scale(factor, specified);
        }

        /// <summary>
        /// Checks the Orientation and sets the Position of all the cells according to the cell padding. 
        /// </summary>
        /// <param name="contentSize">Size of the content</param>
        /// <returns>Content Width</returns>
        protected override Size OnRearrange(Size contentSize)
        {
            if (Children == null || Children.Count == 0)
                return Size.Empty;

            Thickness padding = CellPadding;

            int numChildren = Children.Count;
            int dw = padding.Horizontal;
            int dh = padding.Vertical;

            if (Orientation == Orientation.Vertical)
            {
                Rectangle loc = Rectangle.Empty;
                int maxHeight = contentSize.Height;
                int maxWidth = 0;

                contentSize.Width = padding.Left;
                for (int i = 0; i < numChildren; i++)
                {
                    int hsum = maxHeight;
                    int i2 = i;
                    int w = 0;

                    loc.X = contentSize.Width;
                    loc.Y = padding.Top;

                    for (; i2 < numChildren; i2++)
                    {
                        UIElement child = Children[i2];
                        Size childsz = child.Size;
                        if ((hsum -= (childsz.Height + dh)) < 0)
                            break;
                        if (w < childsz.Width)
                            w = childsz.Width;
                    }
                    if (w == 0)
                    {
                        i2 = i + 1;
                        w = Children[i].Width; // single element is too large and we must accommodate its width
                    }
                    loc.Width = w;
                    for (int i3 = i; i3 < i2; i3++)
                    {
                        UIElement child = Children[i3];
                        loc.Height = child.Height;
                        child.SetWrapPanelPosition(loc);
                        loc.Y += loc.Height + dh;
                    }
                    i = i2 - 1;
                    if (maxWidth < loc.Y)
                        maxWidth = loc.Y;
                    contentSize.Width += w + dw;
                }
                contentSize.Height = maxWidth;
            }
            else
            {
                Rectangle loc = Rectangle.Empty;
                int maxWidth = contentSize.Width;
                int maxHeight = 0;

                contentSize.Height = padding.Top;
                for (int i = 0; i < numChildren; i++)
                {
                    int wsum = maxWidth;
                    int i2 = i;
                    int h = 0;

                    loc.Y = contentSize.Height;
                    loc.X = padding.Left;

                    for (; i2 < numChildren; i2++)
                    {
                        UIElement child = Children[i2];
                        Size childsz = child.Size;
                        if ((wsum -= (childsz.Width + dw)) < 0)
                            break;
                        if (h < childsz.Height)
                            h = childsz.Height;
                    }
                    if (h == 0)
                    {
                        i2 = i + 1;
                        h = Children[i].Height;
                    }
                    loc.Height = h;
                    for (int i3 = i; i3 < i2; i3++)
                    {
                        UIElement child = Children[i3];
                        loc.Width = child.Width;
                        child.SetWrapPanelPosition(loc);
                        loc.X += loc.Width + dw;
                    }
                    i = i2 - 1;
                    if (maxHeight < loc.X)
                        maxHeight = loc.X;
                    contentSize.Height += h + dh;
                }
                contentSize.Width = maxHeight;
            }
            return contentSize;
        }

        internal override void SetDefaultChildPosition(UIElement element)
        {
            element.m_layout = new ElementLayout(HAlignment.Center, VAlignment.Center, 0, 0, 0, 0, element.Width, element.Height);
            element.SetFlags(ElementInternalFlags.ResizedByPanel, this.HasFlags(ElementInternalFlags.AutoArrangedPanel));
            element.SetLayoutBehavior(LayoutBehaviorRules.Sizeable);
        }
    }
}
