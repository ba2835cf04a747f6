/*
 * Arranges a row of UIRoller elements side by side inside one control and keeps them in step with
 * the panel's settings. Rollers join through the nested collection, whose insert and remove hooks
 * attach or detach each roller and call OnRollerAdded or OnRollerRemoved. Those handlers copy the
 * stored panel settings onto the roller, wire its selection event, and trigger Rearrange.
 * Rearrange calls Measure, which splits the width among visible rollers and positions them.
 * Property setters keep their value in a field and push it to the existing rollers, while painting
 * and mouse input are routed to the roller under the point.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using Renvaren.Drawing;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements
{    
    /// <summary>
    /// Represent a panel that contains a UIRoller collection. You can use it to select values using selectors in a rolling
    /// field. Its functionality is similar to that of the system clock in PocketPC.
    /// </summary>
    public class UIRollerPanel : UIControl
    {
        /// <summary>
        /// Collection of rollers.
        /// </summary>
        public class UIRollerCollection : System.Collections.CollectionBase
        {
            /// <summary>
            /// Panel that receives the added and removed notifications and supplies the container
            /// each roller is attached to.
            /// </summary>
            UIRollerPanel m_owner;
            /// <summary>
            /// Used in UIRollerPanel to create collection of UIRollers.
            /// </summary>
            public UIRollerCollection(UIRollerPanel owner)
            {
                m_owner = owner;
            }
            /// <summary>
            /// Add a UIRoller and return it's index.
            /// </summary>
            public int Add(UIRoller value)
            {
                // Adding through List rather than InnerList makes CollectionBase run
                // OnInsertComplete, which attaches the roller to the panel.
                return List.Add(value);
            }

            /// <summary>
            /// Add a UIRoller with predefined width of master cell and title and return it's index.
            /// </summary>
            public int Add(UIRoller value, Size cellSize, string title)
            {
                // An empty size keeps the roller's own cell size. The title is always assigned,
                // even when it is null.
                if ( !cellSize.IsEmpty )
                    value.CellSize = cellSize;
                value.Title = title;
                return List.Add(value);
            }

            /// <summary>
            /// Inserts a UIRoller in the specified position.
            /// </summary>
            public void Insert(int index, UIRoller value)
            {
                List.Insert(index, value);
            }

            /// <summary>
            /// Removes the specified UIRoller.
            /// </summary>
            public void Remove(UIRoller value)
            {
                List.Remove(value);
            }

            /// <summary>
            /// Returns if a UIRoller is in collection.
            /// </summary>
            public bool Contains(UIRoller value)
            {
                return List.Contains(value);
            }

            /// <summary>
            /// Get the index of a UIRoller or -1 if the UIRoller is not in collection.
            /// </summary>
            public int IndexOf(UIRoller value)
            {
                return List.IndexOf(value);
            }

            /// <summary>
            /// Return the UIRoller at the specified index or null if an invalid index is passed.
            /// </summary>
            public UIRoller this[int index]
            {
                // An out-of-range index returns null instead of throwing, so callers must check
                // the result.
                get
                {
                    if (index >= 0 && index < List.Count)
                        return (UIRoller)InnerList[index];
                    else
                        return null;
                }
                // Out-of-range writes are ignored. A replacement made here goes through
                // CollectionBase's set hooks, which are not overridden, so it skips the insert and
                // remove handling.
                set
                {
                    if (index >= 0 && index < List.Count)
                        List[index] = value;
                }
            }

            /// <summary>
            /// Called after a roller has been added to the collection.
            /// </summary>
            protected override void OnInsertComplete(int index, object value)
            {
                // Items that are not UIRoller are stored but get no container and raise no panel
                // notification.
                UIRoller e = value as UIRoller;
                if ( e != null )
                {
                    // The container is set before OnRollerAdded runs, because the handler may call
                    // Rearrange, which needs the owner's ElementContainer for graphics.
                    e.SetContainer(m_owner.ElementContainer, m_owner);
                    if ( m_owner != null )
                        m_owner.OnRollerAdded(new UIElement.UIElementEventArgs(e));
                }
                base.OnInsertComplete (index, value);
            }

            /// <summary>
            /// Called after a roller has been removed from the collection.
            /// </summary>
            protected override void OnRemoveComplete(int index, object value)
            {
                // Detaching the container and calling OnRollerRemoved unhooks the panel's
                // selection handler and rearranges the remaining rollers.
                UIElement e = value as UIElement;
                if ( e != null )
                {
                    e.SetContainer(null, null);
                    if ( m_owner != null )
                        m_owner.OnRollerRemoved(new UIElement.UIElementEventArgs(e));
                }
                base.OnRemoveComplete (index, value);
            }

            /// <summary>
            /// Called after all rollers have been removed from the collection.
            /// </summary>
            protected override void OnClear()
            {
                // CollectionBase calls OnClear before emptying its list, so this[i] still returns
                // each roller here. Each one is detached and reported as removed one at a time.
                for(int i = 0; i < Count; i++)
                    OnRemoveComplete(i , this[i]);
                base.OnClear ();
            }
        }

        /// <summary>
        /// Create a new UIRollerPanel control.
        /// </summary>
        public UIRollerPanel()
            : base()
        {
            // The control is focusable and hot-tracking so mouse presses can be forwarded to
            // individual rollers.
            SetFlags(ElementInternalFlags.AllCells | ElementInternalFlags.IsFocusable | ElementInternalFlags.HotTrackingMode, true);
            SetLayoutBehavior(LayoutBehaviorRules.HorizontalMoveable | LayoutBehaviorRules.VerticalMoveable);
        }

        /// <summary>
        /// Release resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child disposal only happens for explicit disposal, not finalization. The title font
            // is owned by the panel and disposed here.
            if ( disposing )
            {
                if ( m_titleFont != null )
                {
                    m_titleFont.Dispose();
                    m_titleFont = null;
                }
                if ( m_rollers != null )
                {
                    // Rollers are disposed from last to first before Clear. Clear then runs
                    // OnClear, which detaches each roller and notifies the panel.
                    for(int i = m_rollers.Count - 1; i >= 0; --i)
                        m_rollers[i].Dispose();
                    m_rollers.Clear();
                    m_rollers = null;
                }
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Get layout behavior of the control.
        /// </summary>
        public override LayoutBehaviorRules LayoutBehavior
        {
            get 
            {
                // The stored rules are masked on every read, so they match the current
                // AutoSizeMode even if that flag changed after the rules were set. In auto-size
                // mode MouseDown is stripped; otherwise ForceAutoSize is stripped.
                if ( HasFlags(ElementInternalFlags.AutoSizeMode) )
                    m_layoutRules &= ~LayoutBehaviorRules.MouseDown;
                else
                    m_layoutRules &= ~LayoutBehaviorRules.ForceAutoSize;
                return m_layoutRules; 
            }
        }
        /// <summary>
        /// Applies the same mask as the getter. For example, passing both MouseDown and
        /// ForceAutoSize while AutoSizeMode is off stores only MouseDown.
        /// </summary>
        internal override void SetLayoutBehavior(LayoutBehaviorRules layoutRules)
        {
            if (HasFlags(ElementInternalFlags.AutoSizeMode))
                layoutRules &= ~LayoutBehaviorRules.MouseDown;
            else
                layoutRules &= ~LayoutBehaviorRules.ForceAutoSize;
            m_layoutRules = layoutRules; 
        }

        /// <summary>
        /// Called after the value of AutoSize is changed.
        /// </summary>
        protected override void OnAutoSizeChanged()
        {
            // With no rollers nothing is pushed. OnRollerAdded copies AutoSize to rollers added
            // later. Re-layout happens only when auto-size is on and a rearrange is still pending.
            base.OnAutoSizeChanged ();
            if (IsValid)
            {
                foreach (UIRoller roller in Rollers)
                    roller.AutoSize = AutoSize;
                if (AutoSize && HasFlags(ElementInternalFlags.RearrangePanel))
                    Rearrange();
            }
        }

        /// <summary>
        /// Scroll item after user's finger is removed from the scroller. Higher number means faster scrolling. Default value is 10.
        /// </summary>
        public int TouchScrollFriction
        {
            // The value is kept in the panel and copied to each roller, including rollers added
            // later.
            get
            { 
                return m_touchScrollFriction; 
            }
            set
            {
                // Zero or a negative value throws before any roller is changed.
                if (value <= 0)
                    throw new ArgumentException("Value must be a positive number.");
                foreach (UIRoller roller in Rollers)
                    roller.TouchScrollFriction = value;
                m_touchScrollFriction = value;
            }
        }

        /// <summary>
        /// Specifies whether the title part of rollers should be shown.
        /// </summary>
        public bool ShowRollerTitles
        {
            get
            { 
                return m_bShowRollerTitle; 
            }
            set
            {
                // Only a real change does any work. With no rollers the value is just stored, and
                // OnRollerAdded applies it later.
                if (m_bShowRollerTitle != value)
                {
                    m_bShowRollerTitle = value;
                    if (IsValid)
                    {
                        foreach (UIRoller roller in Rollers)
                            roller.ShowRollerTitles = m_bShowRollerTitle;
                        Rearrange();
                    }
                }
            }
        }

        /// <summary>
        /// BackColor used for title part of rollers.
        /// If BackColor is Color.Transparent, rollers will use their "factory" default.
        /// </summary>
        public Color TitleBackColor
        {
            get
            { 
                // Transparent means "not set". In that case the getter reports the first roller's
                // title color, or UIRoller's default when there are no rollers.
                if ( m_titleBackColor != Color.Transparent )
                    return m_titleBackColor;
                else
                    return IsValid ? Rollers[0].TitleTemplate.BackColor : UIRoller.m_DefaultTitleBackColor; 
            }
            set
            {
                // An empty color is treated like Transparent, so both clear the override.
                if (value.IsEmpty)
                    value = Color.Transparent;
                if (m_titleBackColor != value)
                {
                    m_titleBackColor = value;
                    if (IsValid)
                    {
                        foreach (UIRoller roller in Rollers)
                            roller.TitleTemplate.BackColor = m_titleBackColor;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// ForeColor used for title part of rollers.
        /// If ForeColor is Color.Transparent, rollers will use their "factory" default.
        /// </summary>
        public Color TitleForeColor
        {
            // Same rule as TitleBackColor. Transparent or empty means unset, and the getter then
            // falls back to the first roller or the UIRoller default.
            get
            { 
                if ( m_titleForeColor != Color.Transparent )
                    return m_titleForeColor;
                else
                    return IsValid ? Rollers[0].TitleTemplate.ForeColor : UIRoller.m_DefaultTitleColor; 
            }
            set
            {
                if (value.IsEmpty)
                    value = Color.Transparent;
                if (m_titleForeColor != value)
                {
                    m_titleForeColor = value;
                    if (IsValid)
                    {
                        foreach (UIRoller roller in Rollers)
                            roller.TitleTemplate.ForeColor = m_titleForeColor;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Font used for title part of rollers.
        /// If Font is set to null, rollers will use their "factory" default.
        /// </summary>
        public Font TitleFont
        {
            // A null font means "not set". The getter then returns the first roller's title font,
            // or UIRoller's default font when the panel has no rollers.
            get
            {
                if (m_titleFont != null)
                    return m_titleFont;
                else
                    return IsValid ? Rollers[0].TitleTemplate.Font : UIRoller.m_DefaultTitleFont;
            }
            set
            {
                // The check is by reference, so assigning a different Font object with equal
                // settings still counts as a change. The panel keeps the assigned instance and
                // disposes it in Dispose.
                if ( !Object.ReferenceEquals(m_titleFont, value) )
                {
                    m_titleFont = value;
                    if (IsValid)
                    {
                        foreach (UIRoller roller in Rollers)
                        {
                            // Each roller gets its own clone, so no two rollers share one Font
                            // instance. Sizes are recalculated only while titles are visible,
                            // because only then does the title font affect layout.
                            roller.TitleTemplate.Font = m_titleFont == null ? null : (Font)m_titleFont.Clone();
                            if (m_bShowRollerTitle)
                                roller.RecalculateSize(true);
                        }
                        if (m_bShowRollerTitle)
                            Rearrange();
                    }
                }
            }
        }

        /// <summary>
        /// ForeColor used for highlighted data items in rollers.
        /// </summary>
        public Color SelectedForeColor
        {
            // Unlike the title colors, there is no fallback: Transparent is returned when no color
            // has been set.
            get
            { 
                return m_selectedColor; 
            }
            set
            {
                if (value.IsEmpty)
                    value = Color.Transparent;
                if (m_selectedColor != value)
                {
                    m_selectedColor = value;
                    if (IsValid)
                    {
                        foreach (UIRoller r in Rollers)
                            r.SelectedDataTemplate.ForeColor = m_selectedColor;
                        Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Alignment of the whole contents of the control.
        /// </summary>
        public override Alignment TextAlignment
        {
            get
            {
                return base.TextAlignment;
            }
            set
            {
                // While the Load or Constructor flag is set, only the panel's own alignment
                // changes. OnRollerAdded copies it to rollers as they join.
                base.TextAlignment = value;
                if (!HasFlags(ElementInternalFlags.Load | ElementInternalFlags.Constructor))
                {
                    // m_rollers is read directly so that setting the alignment does not create an
                    // empty collection.
                    if (m_rollers != null)
                    {
                        foreach (UIRoller r in m_rollers)
                            r.TextAlignment = value;
                    }
                }
            }
        }

        /// <summary>
        /// Called after the ForeColor of this control or any of its parents has changed.
        /// </summary>
        protected override void OnForeColorChanged()
        {
            // Each roller drops its own fore color. The panel color is then stored so
            // OnRollerAdded can apply it to the data template of rollers added later. The base
            // handler is not called.
            foreach (UIRoller r in Rollers)
                r.ResetForeColor();
            m_rollerForeColor = ForeColor;
        }

        /// <summary>
        /// Called after font of given font owner is changed.
        /// </summary>
        internal protected override void OnFontChanged(UIElement fontOwner, Font font)
        {
            // Rollers drop their own fonts, and the panel is marked for recalculation before the
            // base handling runs.
            foreach (UIRoller r in Rollers)
                r.ResetFont();
            SetFlags(ElementInternalFlags.Recalculate, true);
            base.OnFontChanged (fontOwner, font);
        }

        /// <summary>
        /// Get up-to-date size of the control with default(0) orientation.
        /// </summary>
        protected internal override Size DefaultSize
        {
            get
            { 
                // The default size comes from the active theme's resources, not from a fixed
                // constant.
                return UIThemeManager.CurrentTheme.ResourceImages.DefaultRollerSize;
			}
        }

        /// <summary>
        /// Stops scrolling in the connected rollers.
        /// </summary>
        public void StopScroll()
        {
            // Does nothing when no collection exists yet.
            if(m_rollers != null)
            {
                foreach (UIRoller r in m_rollers)
                {
                    r.StopScroll();
                }
            }
        }

        /// <summary>
        /// Called after control size has changed.
        /// </summary>
        protected override void OnResize(Size newCtrlSize)
        {
            // The Recalculate flag is set before Rearrange so that Measure starts from fresh
            // sizes.
            SetFlags(ElementInternalFlags.Recalculate, true);
            Rearrange();
        }

        /// <summary>
        /// Called when layout is changed.
        /// </summary>
        internal protected override void OnLayoutUpdated()
        {
            if (m_rollers != null)
            {
                // The panel's LayoutUpdated flag is read once and copied to each roller before
                // that roller handles its own update.
                bool updatedFlag = HasFlags(ElementInternalFlags.LayoutUpdated);
                foreach (UIRoller r in m_rollers)
                {
                    if (updatedFlag)
                        r.SetFlags(ElementInternalFlags.LayoutUpdated, true);
                    r.OnLayoutUpdated();
                }
            }
            // A rearrange that was only flagged earlier, for example by OnRollerAdded while layout
            // was suspended, is carried out here.
            if (HasFlags(ElementInternalFlags.RearrangePanel))
                Rearrange();
        }

        /// <summary>
        /// Called after the SelectedIndex of a UIRoller is changed.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Called after the SelectedIndex of a UIRoller is changed.
        /// </summary>
        protected virtual void OnSelectionChanged(EventArgs e)
        {
            // Raised for a selection change in any roller.
            if ( this.SelectionChanged != null)
                this.SelectionChanged(this, e);
        }

        /// <summary>
        /// Called after the SelectedIndex of a UIRoller is changed.
        /// </summary>
        protected virtual void OnRollerSelectionChanged(object sender, EventArgs e)
        {
            // The roller is not passed on: subscribers see the panel as the sender and have to
            // read each roller's selection themselves.
            OnSelectionChanged(e);
        }
        
        /// <summary>
        /// Background brush to be used as background for all UIRollers in the control.
        /// </summary>
        public UIBrush RollerBackground
        {
            get
            {
                // Reading the property creates an empty brush, so after any read
                // m_rollerBackground is non-null and OnRollerAdded compares it against each new
                // roller.
                if ( m_rollerBackground == null )
                    m_rollerBackground = new UIBrush();
                return m_rollerBackground; 
            }
            set
            {
                // Change is detected by reference. A null value is stored but not pushed to any
                // roller.
                if (!Object.ReferenceEquals(m_rollerBackground, value))
                {
                    m_rollerBackground = value;
                    if (IsValid && m_rollerBackground != null)
                    {
                        bool bRelayout = false;
                        foreach (UIRoller r in Rollers)
                        {
                            // Rollers whose normal background already equals the brush are
                            // skipped. An image brush also sets the roller height to the image
                            // height, which needs a full rearrange instead of a repaint.
                            if (!m_rollerBackground.Equals(r.m_baseAppearance.GetBackground(ElementState.Normal)))
                            {
                                r.NormalBackground.Copy(m_rollerBackground);
                                if (UIBrush.IsImageBrush(m_rollerBackground))
                                {
                                    r.RollerHeight = m_rollerBackground.Image.Height;
                                    bRelayout = true;
                                }
                            }
                        }
                        if (bRelayout)
                            Rearrange();
                        else
                            Invalidate();
                     }
                }
            }
        }

        /// <summary>
        /// Specifies minimum size of master cell.
        /// </summary>
        public Size CellMinimumSize
        {
            get 
            { 
                return m_cellMinimumSize; 
            }
            set
            {
                // There is no equality check, so every assignment recalculates every roller and
                // rearranges the panel.
                m_cellMinimumSize = value;
                if (IsValid)
                {
                    foreach (UIRoller roller in Rollers)
                    {
                        Size s = roller.CellSize;
                        roller.CellMinimumSize = m_cellMinimumSize;
                        roller.RecalculateSize(true);
                    }
                    Rearrange();
                }
            }
        }
        /// <summary>
        /// Container-specific desired size of the element.
        /// </summary>
        public override Size DesiredSize
        {
            get
            {
                // Without a container, or with no collection, the theme's default size is
                // returned. A pending LayoutUpdated flag is processed first so roller sizes are
                // current.
                if (ElementContainer != null)
                {
                    if (HasFlags(ElementInternalFlags.LayoutUpdated))
                        UpdateLayout();
                    if (m_rollers != null)
                    {
                        System.Drawing.Size size = Size.Empty;
                        // Widths of the rollers' desired sizes are summed, and the tallest current
                        // roller height is kept. For example, rollers of 40x100 and 60x120 give
                        // 100x120 before padding.
                        foreach (UIRoller r in m_rollers)
                        {
                            Size s = r.DesiredSize;
                            size.Width += s.Width;
                            if (size.Height < r.Height)
                                size.Height = r.Height;
                        }
                        return AddPadding(size);
                    }
                }
                return DefaultSize;
            }
        }

        /// <summary>
        /// Sizes the panel to fit its rollers. It measures against the current content size, then
        /// adds padding and a border on both sides. For example, content of 200x100 with horizontal
        /// padding 4 and BorderOffset 1 becomes 206 wide. It needs a non-null ElementContainer to
        /// create graphics, and it clears the pending-rearrange flag.
        /// </summary>
        internal void Rearrange()
        {
            if (!IsLayoutSuspended)
            {
                bool needInvalidate = false;
                using (Graphics gx = ElementContainer.CreateGraphics())
                {
                    Size s = Measure(gx, ContentSize);
                    int borderSize = 2 * BorderOffset;
                    s.Width += Padding.Horizontal + borderSize;
                    s.Height += Padding.Vertical + borderSize;
                    // SetSize reports whether the bounds actually changed, and only then is the
                    // panel repainted.
                    needInvalidate = SetSize(s);
                }
                SetFlags(ElementInternalFlags.RearrangePanel, false);
                if (needInvalidate)
                    Invalidate();
            }
        }
        
        /// <summary>
        /// Snapshot of one visible roller used while sharing out width. newWidth starts as the
        /// roller's optimal width and is replaced by its assigned width.
        /// </summary>
        private struct RollerSizes
        {
            public UIRoller e; public int minWidth; public int newWidth;
            public RollerSizes(UIRoller r)
            {
                e = r;
                newWidth = e.GetOptimalWidth();
                minWidth = e.CellMinimumSize.Width;
            }
        }
        
        /// <summary>
        /// Measures control size for specified availalble space.
        /// </summary>
        /// <param name="gx">Graphics object.</param>
        /// <param name="availableSize">Availalbe size.</param>
        /// <returns>Measured size of control.</returns>
        protected internal override Size Measure(Graphics gx, Size availableSize)
        {
            // With no rollers the measured size is empty. Otherwise every path takes its height
            // from the first roller.
            if (!IsValid)
                return Size.Empty;
            Size desiredSize = Size.Empty;
            Point startPoint = Point.Empty;
        
            SetFlags(ElementInternalFlags.RearrangePanel, false);
            // In auto-size mode each roller keeps its own desired size, and rollers are placed
            // left to right. The panel is as wide as their sum.
            if (this.AutoSize)
            {
                Size eSize;
                foreach (UIRoller e in Rollers)
                {
                    eSize = e.DesiredSize;
                    e.m_layout = ElementLayout.Empty;
                    e.SetPosition(startPoint, eSize);
                    startPoint.X += eSize.Width;
                    desiredSize.Height = eSize.Height;
                }
                desiredSize.Height = Rollers[0].Height;
                desiredSize.Width = startPoint.X;
                return desiredSize;
            }
            else
            {
                // maxWidth sums the optimal widths of rollers that want more than their minimum.
                // minWidth sums the minimums of the others. minElWidth is the minimum of all
                // visible rollers together.
                int needWidth = 0, maxWidth = 0, minWidth = 0, minElWidth = 0, availElCount = 0;
                int count = Rollers.Count, ctrlWidth = availableSize.Width;
                desiredSize = availableSize;
                RollerSizes[] sizes = new RollerSizes[count];
                //Get minimal sizes and sum it up
                count = 0;
                // Hidden rollers are left out. count ends up as the number of visible rollers, and
                // only the first count slots of sizes are used.
                for (int i = 0; i < Rollers.Count; i++)
                {
                    if (Rollers[i].ElementIsVisible)
                    {
                        sizes[count] = new RollerSizes(Rollers[i]);
                        minElWidth += sizes[count].minWidth;
                        if (sizes[count].newWidth > sizes[count].minWidth)
                            { availElCount++; maxWidth += sizes[count].newWidth; } 
                        else
                            minWidth += sizes[count].minWidth;
                        count++;
                    }
                }
                int restWidth = availableSize.Width;
                needWidth = maxWidth + minWidth;
                //Only if roller elements have something to show
                if (needWidth <= 0 || needWidth == ctrlWidth)
                {
                    desiredSize.Height = Rollers[0].Height;
                    return desiredSize;
                }
                float factor;
                //Control has available width, try to grab missing space from elements
                if (minElWidth < ctrlWidth)
                {
                    // When there is surplus width, every optimal width is scaled by
                    // available/need. Otherwise only the growable rollers share what is left after
                    // the fixed minimums.
                    if (availableSize.Width > needWidth)
                        factor = (float)availableSize.Width / (float)needWidth;
                    else
                        factor = (float)(availableSize.Width - minWidth) / (float)maxWidth;

                    for (int i = 0; i < count; i++)
                    {
                        RollerSizes rs = sizes[i];
                        int calcWidth = (int)((float)rs.newWidth * factor);
                        // The last roller takes whatever width remains, so rounding never leaves a
                        // gap. For example, with 300 available and optimals of 100 and 50
                        // (minimums 40), the factor is 2: the first roller gets 200 and the last
                        // gets the remaining 100.
                        if (i == count - 1)
                            sizes[i].newWidth = restWidth;
                        else
                            sizes[i].newWidth = calcWidth > rs.minWidth ? calcWidth : sizes[i].minWidth;
                        restWidth -= sizes[i].newWidth;
                    }
                } else // Control width is too small to show all elements
                {
                    // All minimums are shrunk by one ratio. For example, 60 available with
                    // minimums of 40 and 40 gives a factor of 0.75: 30 for the first roller and
                    // the remaining 30 for the last.
                    factor = (float)availableSize.Width / (float)minElWidth;
                    for (int i = 0; i < count; i++)
                    {
                        if (i == count - 1)
                            sizes[i].newWidth = restWidth;
                        else
                            sizes[i].newWidth = (int)(sizes[i].minWidth * factor);
                        restWidth -= sizes[i].newWidth;
                    }
                }

                // The assigned widths are applied, and each roller is placed at the right edge of
                // the previous roller's resulting bounds. The size SetCtrlWidth returns may differ
                // from the width requested.
                for (int i = 0; i < count; i++)
                {
                    RollerSizes rs = sizes[i];
                    UIRoller e = rs.e;
                    Size eSize = e.SetCtrlWidth(rs.newWidth);
                    e.m_layout = ElementLayout.Empty;
                    e.SetPosition(startPoint, eSize);
                    Rectangle eRect = e.Bounds;
                    startPoint.X += eRect.Right - startPoint.X;
                }
                desiredSize.Height = Rollers[0].Height;
                return desiredSize;
            }
        }

        internal override void Scale(SizeF factor, BoundsSpecified specified)
        {
            // The panel's minimum cell size is scaled only for a real scaling request, and the
            // result is truncated to whole pixels. Each roller is then scaled with the same
            // factor.
            if (specified != BoundsSpecified.None)
                m_cellMinimumSize = new Size((int)(m_cellMinimumSize.Width * factor.Width), (int)(m_cellMinimumSize.Height * factor.Height));
            if (m_rollers != null)
            {
                foreach (UIElement el in m_rollers)
                    el.Scale(factor, specified);
            }
            base.Scale(factor, specified);
        }

        internal override void DrawElement(UIPaintEventArgs e, Point pos)
        {
            if ( m_rollers != null )
            {
                // The repaint area is the paint clip, narrowed by the graphics clip bounds when
                // those are not empty.
                Rectangle visibleBkgndArea = e.ClipRectangle;
                Rectangle contentArea = ContentRectangle;
                Rectangle transparentArea = Rectangle.Round(e.Graphics.ClipBounds);
                if (! transparentArea.IsEmpty)
                    visibleBkgndArea.Intersect(transparentArea);
                contentArea.Offset(pos.X, pos.Y);
                // When the area lies inside the content but is not the whole content, one roller
                // with a solid background may cover it. In that case only that roller is drawn,
                // and the panel's own background and border are skipped.
                if ( contentArea.Contains(visibleBkgndArea) && contentArea != visibleBkgndArea )
                {
                    Point location = pos;
                    UIElement bkgndElement = FullBkgndElement(ref visibleBkgndArea, ref location);
                    if ( bkgndElement != null && !ReferenceEquals(bkgndElement, this) )
                    {
                        bkgndElement.DrawElement(e, location);
                        return;
                    }
                }
            }
            base.DrawElement (e, pos);
        }

        /// <summary>
        /// Transfers the UIRollerPanel to the pain context.
        /// </summary>
        protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
        {
            if (m_rollers != null)
                DrawRollers(e, rect.Location);
        }

        /// <summary>
        /// Roller bounds are relative to the content origin, so they are offset by the paint
        /// location. Only visible rollers that touch the clip are drawn.
        /// </summary>
        private void DrawRollers(UIPaintEventArgs e, Point location)
        {
            foreach(UIRoller r in m_rollers)
            {
                if (r.ElementIsVisible) 
                {
                    Rectangle reActualBounds = r.Bounds;
                    reActualBounds.Offset(location.X, location.Y);
                    if (e.ClipRectangle.IntersectsWith(reActualBounds))
                        r.DrawElement(e, reActualBounds.Location);
                }
            }
        }

        /// <summary>
        /// Returns first subelement that is able to fully cover given clip rectangle. Returns null if not found. Used in optimalized drawing.
        /// </summary>
        private UIElement FullBkgndElement(ref Rectangle clip, ref Point location)
        {
            // location is turned into the content origin before testing. The first roller whose
            // ContainClip accepts the clip decides the result: it is returned with the updated
            // location only if its background is a non-null solid fill, and no later roller is
            // checked.
            if ( m_rollers != null )
            {
                Point cLocation = ContentLocation;
                cLocation.Offset(location.X, location.Y);
                foreach (UIRoller r in m_rollers)
                {
                    if (r.ContainClip(ref clip, ref cLocation))
                    {
                        UIBrush brush = r.ActualDrawObjects.m_background;
                        if ( !UIBrush.IsNull(brush) && brush.HasSolidFill )
                        {
                            location = cLocation;
                            return r;
                        }
                        else
                            return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the visible roller under a point in panel coordinates, or null if there is none.
        /// </summary>
        private UIRoller GetRollerAtPoint(Point pt)
        {
            if (m_rollers != null)
            {
                Rectangle ctrlRect = ContentRectangle;
                if (ctrlRect.Contains(pt.X, pt.Y))
                {
                    // The point is made relative to the content origin, which is the origin roller
                    // bounds use.
                    pt.X -= ctrlRect.Left;
                    pt.Y -= ctrlRect.Top;
                    // Searching from last to first makes the later roller win where bounds
                    // overlap, matching the order in which DrawRollers paints them.
                    for (int i = m_rollers.Count - 1; i >= 0; i--)
                    {
                        UIRoller r = m_rollers[i];
                        if (r.ElementIsVisible)
                        {
                            if (r.Bounds.Contains(pt.X, pt.Y))
                            {
                                return r;
                            }
                        }
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Called after mouse button down event has been received.
        /// </summary>
        protected internal override void OnMouseDown(UIMouseEventArgs e)
        {
            if (HasFlags(ElementInternalFlags.IsFocusable))
                ElementContainer.SetFocusedElement(this);
            // The roller under the press is captured for the whole gesture. A disabled or hidden
            // roller is ignored, and the panel handles the press itself.
            m_activeRoller = GetRollerAtPoint(e.Location);
            if ( m_activeRoller != null && !m_activeRoller.IsEnabledVisible )
                m_activeRoller = null;
            if (m_activeRoller != null)
            {
                e.Set(m_activeRoller, true);
                m_activeRoller.OnMouseDown(e);
            }
            else
                base.OnMouseDown (e);
        }

        /// <summary>
        /// Called after mouse has moved over the control.
        /// </summary>
        protected internal override void OnMouseMove(UIMouseEventArgs e)
        {
            // Moves go to the roller captured on mouse-down even after the pointer leaves it, so
            // dragging keeps scrolling that roller.
            if(m_activeRoller != null)
            {
                m_activeRoller.OnMouseMove(e);
            }
            else
                base.OnMouseMove (e);
        }

        /// <summary>
        /// Called after mouse button up event has been received.
        /// </summary>
        protected internal override void OnMouseUp(UIMouseEventArgs e)
        {
            if(m_activeRoller != null)
            {
                m_activeRoller.OnMouseUp(e);
            }
            else
            {
                base.OnMouseUp (e);
            }
            // Capture always ends on mouse-up, whichever element handled it.
            m_activeRoller = null;
        }
        
        /// <summary>
        /// Set while child rollers are being notified. A nested OnBindingContextChanged call made
        /// in that window returns at once.
        /// </summary>
        bool m_bBindingContextChanging;
        /// <summary>
        /// Called after the BindingContext property has changed on this control or on the parent control.
        /// </summary>
        /// <param name="e">The EventArgs that contains the event data.</param>
        protected internal override void OnBindingContextChanged(System.EventArgs e)
        {
            if (m_bBindingContextChanging)
            {
                return;
            }
            m_bBindingContextChanging = true;
            base.OnBindingContextChanged(e);
            UIRollerCollection c = this.Rollers;
            if (c != null)
            {
                // Each roller is told its parent's binding context changed after the panel's own
                // base handling.
                for (int i = 0; i < c.Count; i++)
                {
                    UIControl ctrl = c[i];
                    if (ctrl != null)
                    {
                        ctrl.OnParentBindingContextChanged(e);
                    }
                }
            }
            m_bBindingContextChanging = false;
        }
        
        // Sets properties of UIRollerPanel object to default values.
        internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
        {
            // Alignment is set before the base appearance, while construction flags normally keep
            // it from reaching rollers.
            TextAlignment = Alignment.TopLeft;
            base.SetDefaultAppearance (p, style);
            UIText text = p.Text(ElementState.Normal);
            // A normal-state text object is created if the appearance has none, so the font and
            // color can be set on it.
            if (text == null)
                p.SetText(ElementState.Normal, text = new UIText());
            text.Font = new Font("Tahoma", 18, FontStyle.Regular);
            text.ForeColor = Color.DimGray;
            // Reading RollerBackground here creates the brush if needed, and the theme then fills
            // it with its roller image.
            UIThemeManager.CurrentTheme.ResourceImages.ApplyRollerImage(RollerBackground);
            
            if(style != null)
            {
                UIBrushStyle rollerBackground = style.AddBrushStyle("RollerBackground");
                style.Add("SelectedForeColor", Color.Black);
                // Image details are recorded in the style only when the theme produced an image
                // brush.
                if (UIBrush.IsImageBrush(RollerBackground))
                {
                    rollerBackground.Add("Image", RollerBackground.Image);
                    rollerBackground.Add("ImageProperties", RollerBackground.ImageBrushProperties);
                    rollerBackground.Add("ImageLayout", RollerBackground.ImageLayout);
                }
            }
        }
        
        /// <summary>
        /// Called when a UIRoller is added to the control.
        /// </summary>
        protected internal virtual void OnRollerAdded(UIElementEventArgs e)
        {
            UIRoller roller = null;
            // Only values the panel has actually set are copied. Transparent, empty, a null font
            // or the default cell size leave the roller's own defaults in place.
            if(e.Element is UIRoller)
            {
                roller = e.Element as UIRoller;
                roller.TouchScrollFriction = m_touchScrollFriction;
                roller.ShowRollerTitles = ShowRollerTitles;
                roller.TextAlignment = TextAlignment;
                
                if (m_titleFont != null)
                    roller.TitleTemplate.Font = (Font)m_titleFont.Clone();
                if (m_selectedColor != System.Drawing.Color.Transparent && !m_selectedColor.IsEmpty )
                    roller.SelectedDataTemplate.ForeColor = m_selectedColor;
                if ( m_rollerForeColor != System.Drawing.Color.Transparent && !m_rollerForeColor.IsEmpty )
                    roller.DataTemplate.ForeColor = m_rollerForeColor;
                if (m_titleForeColor != System.Drawing.Color.Transparent && !m_titleForeColor.IsEmpty)
                    roller.TitleTemplate.ForeColor = m_titleForeColor;
                if (m_titleBackColor != System.Drawing.Color.Transparent && !m_titleBackColor.IsEmpty)
                    roller.TitleTemplate.BackColor = m_titleBackColor;
                if (m_cellMinimumSize != UIListView.DefaultMinCellSize)
                    roller.CellMinimumSize = m_cellMinimumSize;
                roller.AutoSize = AutoSize;
                // The background is copied only when it differs from the roller's current normal
                // background. An image brush also fixes the roller height to the image height.
                if (m_rollerBackground != null && !m_rollerBackground.Equals(roller.m_baseAppearance.GetBackground(ElementState.Normal)))
                {
                    roller.NormalBackground.Copy(m_rollerBackground);
                    if (UIBrush.IsImageBrush(m_rollerBackground))
                        roller.RollerHeight = m_rollerBackground.Image.Height;
                }
                // Subscribing here is what makes SelectionChanged fire for this roller.
                // OnRollerRemoved removes the same handler.
                roller.SelectedIndexChanged += new EventHandler(this.OnRollerSelectionChanged);
            }
            // Both flags are set even when layout is suspended, so a later OnLayoutUpdated can run
            // the pending rearrange.
            SetFlags(ElementInternalFlags.Recalculate | ElementInternalFlags.RearrangePanel, true);
            if (!IsLayoutSuspended)
                Rearrange();
        }

        /// <summary>
        /// Called after a UIRoller is removed from the control.
        /// </summary>
        protected internal virtual void OnRollerRemoved(UIElementEventArgs e)
        {
            UIRoller roller = null;
            if (e.Element != null && e.Element is UIRoller)
            {
                roller = e.Element as UIRoller;
                // A new delegate for the same target and method removes the existing subscription,
                // so the panel stops reporting this roller's selection changes.
                roller.SelectedIndexChanged -= new EventHandler(this.OnRollerSelectionChanged);
            }
            SetFlags(ElementInternalFlags.Recalculate | ElementInternalFlags.RearrangePanel, true);
            if (!IsLayoutSuspended)
                Rearrange();
        }

        /// <summary>
        /// Collection of rollers in control.
        /// </summary>
        public UIRollerCollection Rollers
        {
            get 
            { 
                // The collection is created on first access. Internal code that must not create it
                // reads m_rollers directly.
                if (m_rollers == null)
                    m_rollers = new UIRollerCollection(this);
                return m_rollers; 
            }
        }

        /// <summary>
        /// Returns information if control has at least one roller in it's collection.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // True when at least one roller exists. Code that reads Rollers[0] relies on this.
                return m_rollers != null && m_rollers.Count > 0;
            }
        }

        bool m_bShowRollerTitle = false;
        Font m_titleFont;
        int m_touchScrollFriction = 10;
        /// <summary>
        /// Transparent in these color fields means "not set by the panel" and is never pushed to
        /// newly added rollers.
        /// </summary>
        Color m_selectedColor = System.Drawing.Color.Transparent;
        Color m_titleBackColor = System.Drawing.Color.Transparent;
        Color m_titleForeColor = System.Drawing.Color.Transparent;
        Color m_rollerForeColor = System.Drawing.Color.Transparent;
        UIBrush m_rollerBackground;
        /// <summary>
        /// Roller captured by the last mouse-down. It stays set until mouse-up.
        /// </summary>
        UIRoller m_activeRoller;
        /// <summary>
        /// Kept equal to the list view default until changed, so that OnRollerAdded can tell
        /// whether to override a roller's own minimum.
        /// </summary>
        Size m_cellMinimumSize = UIListView.DefaultMinCellSize;
        UIRollerCollection m_rollers;
    }
}
