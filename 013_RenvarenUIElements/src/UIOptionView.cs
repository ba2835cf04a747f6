/*
 * Shows the current page's option sections as a vertical list of fixed-height rows, each section
 * with an optional title strip, and handles taps that select rows, toggle checkboxes, or open
 * nested pages. Sections always returns the current page's collection, or the home collection when
 * no page is selected. Layout (OnLayoutUpdated, then DesiredSize, then Measure) stores each
 * section's and item's Bounds in content coordinates. OnPaint and ItemOnPosition read those Bounds
 * back. The header and row templates are shared drawing objects that are reconfigured for each row
 * while painting. Page switches raise a cancelable Changing event, swap m_selectedPage in
 * DoPageChange, optionally animate between captured before and after scenes, then raise Changed.
 */
using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a tabular view of option items of a fixed height. Each tabular item is optionally represented by an icon image and a caption text.
	/// </summary>
	public class UIOptionView: UIScrollView
	{
		private UILabel			m_header;
		private UIOptionRow		m_rowTmp;
		private UIOptionRow		m_selectedRowTmp;
		/// <summary>
		/// Height of the title strip, recomputed by OnLayoutUpdated; it stays zero when no section
		/// on the current page has a title.
		/// </summary>
		private int			m_headerHeight;
		/// <summary>
		/// Width of the icon column: the row height minus DPIScaleX(5) when any item on the current
		/// page has an icon, otherwise zero.
		/// </summary>
		private int			m_iconWidth;

		/// <summary>
		/// The row drawn with SelectedRowTemplate; after a page change it may refer to an item of
		/// another page, and then it simply matches no painted row.
		/// </summary>
		private OptionLabel		m_selectedItem;

		private InternalOptionItemFlags	m_optionTableFlags;
		/// <summary>
		/// Null means the home page is showing; Sections and HomePageSelected both rely on this.
		/// </summary>
		private OptionPage		m_selectedPage;
		/// <summary>
		/// Wraps m_sections and is created together with it in Sections; it is the target of
		/// BackToHomePage and the fallback parent in BackToPreviousPage.
		/// </summary>
		private OptionPage		m_homePage;
		private OptionSectionCollection	m_sections;
		/// <summary>
		/// Animation duration passed to the transition helper; zero or less switches pages at once
		/// with a plain Invalidate.
		/// </summary>
		private int			m_animationDelay = 300;
		private int			m_rowHeight = 37;

        /// <summary>
        /// Creates an instance of UIOptionView
        /// </summary>
		public UIOptionView()
		{
			m_optionTableFlags = InternalOptionItemFlags.ShowIcon | InternalOptionItemFlags.ShowHeader;
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Sections are disposed only on an explicit dispose, last to first, and the collection
			// is cleared; the reference is dropped on both paths.
			if (disposing && m_sections != null)
			{
				for (int i = m_sections.Count - 1; i >= 0; --i)
					m_sections[i].Dispose();
				m_sections.Clear();
			}
			m_sections = null;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Gets or sets header template is used for drawing of the current section's title.
		/// </summary>
		public UILabel HeaderTemplate
		{
			// A missing template is created through the setter, so it is registered and can
			// trigger layout like an assigned one.
			get { return m_header == null ? HeaderTemplate = new UILabel() : m_header; }
			set
			{
				if (m_header != value)
				{
					m_header = value;
					m_header.RegisterAsTemplate(this);
					// The LayoutUpdated flag is set while OnLayoutUpdated and Scale are running;
					// skipping UpdateLayout then keeps a lazily created template from re-entering
					// layout.
					if (!HasFlags(ElementInternalFlags.LayoutUpdated))
						UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets normal row template is used for drawing of the option items.
		/// </summary>
		public UIOptionRow RowTemplate
		{
			get { return m_rowTmp == null ? RowTemplate = new UIOptionRow() : m_rowTmp; }
			set
			{
				if (m_rowTmp != value)
				{
					m_rowTmp = value;
					m_rowTmp.RegisterAsTemplate(this);
					if (!HasFlags(ElementInternalFlags.LayoutUpdated))
						UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets selected row template is used for drawing of the option items.
		/// </summary>
		public UIOptionRow SelectedRowTemplate
		{
			get { return m_selectedRowTmp == null ? SelectedRowTemplate = new UIOptionRow() : m_selectedRowTmp; }
			set
			{
				if (m_selectedRowTmp != value)
				{
					m_selectedRowTmp = value;
					m_selectedRowTmp.RegisterAsTemplate(this);
					if (!HasFlags(ElementInternalFlags.LayoutUpdated))
						UpdateLayout();
				}
			}
		}

		/// <summary>
		/// Gets or sets show section titles.
		/// </summary>
		public bool ShowSectionTitles
		{
			set
			{
				// The comparison goes through the getter, which tests the ShowHeader flag.
				if (ShowSectionTitles != value)
				{
					// Sets or clears a single bit with byte arithmetic; layout is rerun because
					// the title strip height feeds Measure.
					if (value)
                        m_optionTableFlags = (InternalOptionItemFlags)((byte)m_optionTableFlags | 8);
					else
                        m_optionTableFlags = (InternalOptionItemFlags)((byte)m_optionTableFlags & 247);

					if (!HasFlags(ElementInternalFlags.LayoutUpdated))
						UpdateLayout();
				}
			}
			get { return (m_optionTableFlags & InternalOptionItemFlags.ShowHeader) != 0; }
		}

		/// <summary>
		/// Gets or sets whether icons of the option items are shown.
		/// </summary>
		public bool ShowIcons
		{
			set
			{
				// Unlike ShowSectionTitles, this only repaints: m_iconWidth is computed
				// regardless, and OnPaint reads ShowIcons each time.
				bool bOldValue = (m_optionTableFlags & InternalOptionItemFlags.ShowIcon) != 0;
				if (bOldValue != value)
				{
					if (value)
                        m_optionTableFlags = (InternalOptionItemFlags)((byte)m_optionTableFlags | 4);
					else
                        m_optionTableFlags = (InternalOptionItemFlags)((byte)m_optionTableFlags & 251);

					Invalidate();
				}
			}
			get { return (m_optionTableFlags & InternalOptionItemFlags.ShowIcon) != 0; }
		}

		/// <summary>
		/// Gets or sets delay of the animation transition for page switching.
		/// </summary>
		public int PageAnimationDelay
		{
			get { return m_animationDelay; }
			// No range check; any value of zero or less disables the animation in OnPageChanged.
			set { m_animationDelay = value; }
		}

		/// <summary>
		/// Gets or sets height of the option item in pixels.
		/// </summary>
		public int RowHeight
		{
			get { return m_rowHeight; }
			set 
			{
				if (m_rowHeight != value)
				{
					// Row height drives both Measure and the icon width, so a change needs a new
					// layout.
					m_rowHeight = value;
					if (!HasFlags(ElementInternalFlags.LayoutUpdated))
						UpdateLayout();
				}
			}
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        protected internal override Size DefaultSize
		{
			// The default height fits three rows, for example 3 × 37 = 111 pixels.
			get { return new Size(220, 3 * m_rowHeight); }
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="factor"></param>
        /// <param name="specified"></param>
		internal override void Scale(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
		{
			// When any bounds are scaled, the row height scales too, for example 37 × 2.0 = 74.
			// The flag stops property setters from running layout inside base.Scale, so layout
			// runs once afterwards.
			if (specified != 0)
			{
				m_rowHeight = (int)(m_rowHeight * factor.Height);
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}

			base.Scale (factor, specified);

			if (HasFlags(ElementInternalFlags.LayoutUpdated))
				UpdateLayout();
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="newCtrlSize"></param>
		protected override void OnResize(Size newCtrlSize)
		{
			base.OnResize (newCtrlSize);
			// A new width changes every Bounds width and the scroll document size.
			UpdateLayout();
		}

        /// <summary>
        /// For internal use only
        /// </summary>
		protected internal override void OnLayoutUpdated()
		{
			OptionSectionCollection sections = Sections;
			Size size = Size, szDesired = Size.Empty;
			// In auto-size mode the control's height follows its content, so a layout is stored
			// and the parent panel may need rearranging.
			bool bIsAutoSize = HasFlags(ElementInternalFlags.AutoSizeMode);

			m_headerHeight = 0;
			m_iconWidth = 0;

			if (sections.Count > 0)
			{
				// Held while the templates are fetched and scanned, so template setters do not
				// start a nested UpdateLayout.
				SetFlags(ElementInternalFlags.LayoutUpdated, true);

				UIOptionRow itemTemplate = RowTemplate;
				UILabel header = HeaderTemplate;

				foreach (OptionSection section in sections)
				{
					// Only the first titled section sets the strip height: Stretch or Center
					// alignment measures a sample glyph, while other alignments use the template's
					// own Height.
					if (m_headerHeight == 0 && !String.IsNullOrEmpty(section.Title))
					{
						VAlignment valign = header.VerticalAlignment;
						if (valign == VAlignment.Stretch || valign == VAlignment.Center)
							m_headerHeight = header.MeasureString("Q").Height;
						else
							m_headerHeight = header.Height;
					}

					if (m_iconWidth == 0)
					{
						foreach (OptionLabel item in section.Items)
							if (item.HasIcon)
							{
								// For example, where DPIScaleX(5) returns 5, a 37-pixel row gives
								// a 32-pixel icon column. The inner break stops at the first icon,
								// and the outer check skips the remaining sections.
								m_iconWidth = m_rowHeight - Constants.DPIScaleX(5);
								break;
							}
					}
				}
				itemTemplate.ShowIcon = ShowIcons && m_iconWidth > 0;

				// Cleared before DesiredSize, so Measure does not call UpdateLayout again.
				SetFlags(ElementInternalFlags.LayoutUpdated, false);

				// DesiredSize calls Measure, which also assigns every section and item Bounds as a
				// side effect.
				szDesired = DesiredSize;
				// Auto-size keeps the current width and pins the element to the top, with the
				// measured height.
				if (bIsAutoSize)
				{
					szDesired.Width = size.Width;
					m_layout = new ElementLayout(HorizontalAlignment, VAlignment.Top, Margin, szDesired);
					SetFlags(ElementInternalFlags.RecalculateBounds, true);
				}
			}
			// The document is always as wide as the control; with no sections its height is zero.
			szDesired.Width = size.Width;
			SetDocument(szDesired);
			// Touch scrolling is enabled only when the content is taller than the control.
			TouchScrollDirection = (szDesired.Height > Height) ? ScrollDirection.Vertical : ScrollDirection.None;
			
			// A panel parent is rearranged only when auto-sizing actually changed this control's
			// size.
			if (bIsAutoSize && Parent != null && size != Size && Parent is UIPanel)
				((UIPanel)Parent).Rearrange ();
		}

        /// <summary>
        /// For internal use only
        /// </summary>
		public override Size DesiredSize
		{
			get
			{
				Size sz = Size.Empty;

				// The border is counted on both sides.
				int border = 2 * BorderOffset;
				int margin = Padding.Horizontal + border;

				Graphics gx = CreateGraphics();
				try
				{
					int nRequestedWidth = Width - margin;
					// A stretched view inside a scroll view is measured against the parent's
					// content width rather than its own current width.
					if (Parent != null && Parent is UIScrollView)
					{
						Size contentSize = ((UIScrollView)Parent).ContentSize;
						if (HorizontalAlignment == HAlignment.Stretch)
							nRequestedWidth = contentSize.Width - margin;
					}
					sz = Measure (gx, new Size(nRequestedWidth, 0));
				}
				finally
				{
					// The graphics object is released even if Measure throws.
					if (gx != null) gx.Dispose ();
				}
				sz.Width += margin;
				sz.Height += Padding.Vertical + border;
				return sz;
			}
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="gx"></param>
        /// <param name="sz"></param>
        /// <returns></returns>
		protected internal override Size Measure(Graphics gx, Size sz)
		{
			OptionSectionCollection sections = Sections;
			// Height is accumulated from zero; the width passed in becomes the width of every
			// Bounds.
			sz.Height = 0;

			if (sections.Count > 0)	
			{
				// A pending layout (flag left set, for example by Scale) runs first, so the header
				// height is current.
				if (HasFlags(ElementInternalFlags.LayoutUpdated))
					UpdateLayout();

				int nHeader = ShowSectionTitles ? m_headerHeight : 0;
				// Consecutive rows overlap by the row border so a shared border is drawn once. For
				// example, with a 16-pixel header, 37-pixel rows and a 1-pixel border, three rows
				// start at 16, 52 and 88, and the section ends at 125.
				int nBorder = RowTemplate.BorderOffset;

				foreach (OptionSection section in sections)
				{
					int counter = 0;

					// A section's Bounds cover only its title strip; each row gets its own Bounds.
					// Consecutive sections do not overlap.
					section.Bounds = new Rectangle(0, sz.Height, sz.Width, nHeader);
					sz.Height += nHeader;

					foreach (OptionLabel item in section.Items)
					{
						if (counter++ > 0)
							sz.Height -= nBorder;

						item.Bounds = new Rectangle(0, sz.Height, sz.Width, m_rowHeight);
						sz.Height += m_rowHeight;
					}
				}
			}

			return sz;
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="e"></param>
        /// <param name="rect"></param>
		protected override void OnPaint (UIPaintEventArgs e, Rectangle rect)
		{
			OptionSectionCollection sections = Sections;
			if (sections.Count == 0) return;

			UIOptionRow itemTemplate = RowTemplate;
			UILabel header = HeaderTemplate;

			Renvaren.Drawing.RoundedCornerStyles roundedCornerStyles = itemTemplate.RoundedCornerStyles;
			// These masks give a section a rounded-group look: the first row keeps only top
			// corners, the last only bottom corners, a single row both, and middle rows none.
			Renvaren.Drawing.RoundedCornerStyles roundedFirstItemStyles = roundedCornerStyles & (Renvaren.Drawing.RoundedCornerStyles.TopLeft | Renvaren.Drawing.RoundedCornerStyles.TopRight);
			Renvaren.Drawing.RoundedCornerStyles roundedLastItemStyles = roundedCornerStyles & (Renvaren.Drawing.RoundedCornerStyles.BottomLeft | Renvaren.Drawing.RoundedCornerStyles.BottomRight);

			Point position = rect.Location;
			// Bounds are content coordinates; subtracting the scroll position turns them into
			// drawing positions.
			int localOffset = rect.Top;

			// Both loops break at the first element starting below the clip, because Bounds grow
			// downward.
			int top = e.ClipRectangle.Top;
			int bottom = e.ClipRectangle.Bottom;

			int headerHeight = (ShowSectionTitles) ? m_headerHeight : 0;
			int iconWidth = (ShowIcons) ? m_iconWidth : 0;

			localOffset -= ScrollPosition.Y;
			// The shared template's icon flag is reset on every paint from the current ShowIcons
			// and icon width.
			itemTemplate.ShowIcon = (iconWidth > 0);

			foreach (OptionSection section in sections)
			{
				int counter = 0;
				int count = section.Items.Count;

				position.Y = localOffset + section.Bounds.Top;
				if (position.Y > bottom) break;

				// The title is drawn only when its strip reaches below the top of the clip.
				if (headerHeight > 0 && top < position.Y + headerHeight)
					if (!String.IsNullOrEmpty(section.Title))
					{
						header.Text = section.Title;
						header.SetPosition (position, section.Bounds.Size);
						header.DrawElement (e, position);
					}

				foreach (OptionLabel item in section.Items)
				{
					position.Y = localOffset + item.Bounds.Top;
					if (position.Y > bottom) break;

					if (top < position.Y + m_rowHeight)
					{
						UIOptionRow currTemplate = itemTemplate;
						// The selected template copies the icon flag and corner radius from the
						// normal template, so the highlighted row keeps the same shape.
						if (item == m_selectedItem)
						{
							currTemplate = SelectedRowTemplate;
							currTemplate.ShowIcon = (iconWidth > 0);
							currTemplate.RoundedCornerRadius = itemTemplate.RoundedCornerRadius;
						}

						if (count > 1)
						{
							if (counter == 0)
								currTemplate.RoundedCornerStyles = roundedFirstItemStyles;
							else if (counter == count - 1)
								currTemplate.RoundedCornerStyles = roundedLastItemStyles;
							else
								currTemplate.RoundedCornerStyles = Renvaren.Drawing.RoundedCornerStyles.None;
						}
						else
						{
							currTemplate.RoundedCornerStyles = roundedFirstItemStyles | roundedLastItemStyles;
						}

						currTemplate.DrawRow (e, item, position);
					}

					++counter;
				}
			}
			// Restores the shared template's corner styles, which the loop overwrote for each row.
			itemTemplate.RoundedCornerStyles = roundedCornerStyles;
		}

		/// <summary>
		/// For internal use only
		/// </summary>
		/// <param name="p"></param>
		/// <param name="section"></param>
		/// <returns></returns>
		protected OptionLabel ItemOnPosition (Point p, out OptionSection section)
		{
			// Takes content coordinates. Sections are scanned top-down, the scan stops at a
			// section starting below the point, and sections whose last row ends above it are
			// skipped.
			OptionSectionCollection sections = Sections;
			int nPosY = p.Y;
			section = null;

			foreach (OptionSection curr_section in sections)
			{
				int nCount = curr_section.Items.Count;
				Rectangle boundSection = curr_section.Bounds;
				if (boundSection.Top > nPosY)
					break;

				if (nCount == 0) 
					continue;

				Rectangle dim = curr_section.Items[nCount - 1].Bounds;
				if (dim.Bottom < nPosY) 
					continue;

				foreach (OptionLabel item in curr_section.Items)
				{
					// Both Top and Bottom count as inside, so a point on a shared border line
					// resolves to the upper row.
					if (nPosY > item.Bounds.Bottom)
						continue;

					if (nPosY < item.Bounds.Top)
						continue;

					section = curr_section;
					// An X outside the row still reports the section, but returns no item.
					return (p.X < item.Bounds.Left || p.X >= item.Bounds.Right) ? null : item;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Invalidates the specified option item, causing it to be redrawn.
		/// </summary>
		/// <param name="item">The option item to invalidate.</param>
		public void Invalidate (OptionLabel item)
		{
			// Null is ignored, so Select can pass an empty previous selection.
			if (item != null)
				InvalidateContent (item.Bounds);
		}

		/// <summary>
		/// Invalidates the specified option section, causing it to be redrawn.
		/// </summary>
		/// <param name="section">The option section to invalidate.</param>
		public void Invalidate (OptionSection section)
		{
			if (section != null)
				InvalidateContent (section.Bounds);
		}
		
		/// <summary>
		/// Selects option item.
		/// </summary>
		/// <param name="item"></param>
		public void Select (OptionLabel item)
		{
            if (m_selectedItem != item)
            {
                // Both the old and the new row are repainted; either may be null.
                Invalidate(m_selectedItem);
                Invalidate(m_selectedItem = item);
            }
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="e"></param>
		protected internal override void OnClick (UIMouseEventArgs e)
		{
			// Momentum scrolling is stopped before the hit test so the tap applies to a settled
			// layout.
			StopScroll();

			base.OnClick (e);

			// ContentLocation is in the same coordinates as Bounds.
			Point pos = e.ContentLocation;

			OptionSection containingSection;
			OptionLabel item = ItemOnPosition (pos, out containingSection);

			if (item != null)
			{
				if (item.Enabled)
				{
					if (item is OptionSwitchButton)
					{
						Bitmap bmp = item.ActionImage;
						if (bmp != null)
						{
							//  When the user clicks UIButton, it is necessary to test whether or not the position of mouse click 
							//  is inside the graphic area of the button (below it). If so, we do not want to select the button
							//  as in other cases.
							if (pos.X < item.Bounds.Right - bmp.Width - 2*Constants.DPIScaleX(10))
							{
								Select (item);
								return;
							}
						}
					}

					if (item is OptionCheckBox)
					{
						// Goes through CheckButton so handlers can cancel. The explicit repaint is
						// needed because Select below does nothing when the row is already
						// selected.
						CheckButton ((OptionCheckBox)item, !((OptionCheckBox)item).Checked);
						if (m_selectedItem == item)
							Invalidate(m_selectedItem);
					}
					else if (item is OptionPage)
					{
						// Opening a page skips the section's OnItemClick; the forward page change
						// selects the row itself.
						ShowPage ((OptionPage)item);
						return;
					}

					Select (item);
					containingSection.OnItemClick (item);
				}
			}
			else
				Select (null);
		}

        /// <summary>
        /// Occurs when the option page is just about to be changed.
        /// </summary>
		public event UIOptionActionEventArgsHandler OptionPageChanging;

        /// <summary>
        /// Occurs after the option page had been changed.
        /// </summary>
        public event UIOptionActionEventArgsHandler OptionPageChanged;

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="e"></param>
		protected virtual void OnOptionPageChanging (UIOptionActionEventArgs e)
		{
			// Handlers share the args object, so any handler can set Cancel for OnPageChanged.
			if (OptionPageChanging != null)
				OptionPageChanging(this, e);
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="e"></param>
		protected virtual void OnOptionPageChanged (UIOptionActionEventArgs e)
		{
			if (OptionPageChanged != null)
				OptionPageChanged(this, e);
		}

        /// <summary>
        /// Occurs when the user clicks the button.
        /// </summary>
        public event UIOptionActionEventArgsHandler ButtonStateChanging;

        /// <summary>
        /// Occurs after a button state had been changed.
        /// </summary>
        public event UIOptionActionEventArgsHandler ButtonStateChanged;

		/// <summary>
		/// For internal use only
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnButtonStateChanging (UIOptionActionEventArgs e)
		{
			if (ButtonStateChanging != null)
				ButtonStateChanging (this, e);
		}

		/// <summary>
		/// For internal use only
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnButtonStateChanged (UIOptionActionEventArgs e)
		{
			if (ButtonStateChanged != null)
				ButtonStateChanged (this, e);
		}

		/// <summary>
		/// Returns true if we are currently showing main (global) option page, false otherwise.
		/// </summary>
		public bool HomePageSelected
		{
			get { return m_selectedPage == null; }
		}

		/// <summary>
		/// Switches checkbox state and raises ButtonStateChanging and ButtonStateChanged events.
		/// </summary>
		/// <param name="item">OptionCheckBox instance to be changing state of</param>
		/// <param name="bCheck">Checked state to be set to this OptionCheckBox instance</param>
		/// <returns></returns>
		public bool CheckButton (OptionCheckBox item, bool bCheck)
		{
			// A request for the current state raises no events and returns false. Because the
			// states differ, the toggle leaves Checked equal to bCheck.
			if (item.Checked != bCheck)
			{
				UIOptionActionEventArgs eventArgs = new UIOptionActionEventArgs(item);
				OnButtonStateChanging(eventArgs);

				if (!eventArgs.Cancel)
				{
					item.Checked = !item.Checked;
					OnButtonStateChanged(eventArgs);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Shows sub option page.
		/// </summary>
		/// <param name="item">OptionPage instance that represents the option page to be shown</param>
		/// <returns>true if option page had been changed successfully, false otherwise</returns>
		public bool ShowPage (OptionPage item)
		{
			// The page being left is the current sub-page, or the home wrapper; the move is always
			// treated as forward.
			return OnPageChanged (item, m_selectedPage == null ? m_homePage : m_selectedPage, false);
		}

		/// <summary>
		/// Returns to the main (global) option page.
		/// </summary>
		/// <returns>true if option page had been changed, false otherwise</returns>
		public bool BackToHomePage ()
		{
			// Returns false at once when already on the home page.
			return (m_selectedPage != null && OnPageChanged (m_homePage, m_selectedPage, true));
		}

		/// <summary>
		/// Returns to the previous option page.
		/// </summary>
		/// <returns>true if option page had been changed, false otherwise</returns>
		public bool BackToPreviousPage ()
		{
			if (m_selectedPage != null)
			{
				// m_parent is recorded when a page is opened forward; a page without one returns
				// to home.
				OptionPage item = (m_selectedPage.m_parent != null) ? m_selectedPage.m_parent : m_homePage;
				return OnPageChanged (item, m_selectedPage, true);
			}
			return false;
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="newPage"></param>
        /// <param name="oldPage"></param>
        /// <param name="bBackDirection"></param>
        /// <returns></returns>
		protected bool OnPageChanged (OptionPage newPage, OptionPage oldPage, bool bBackDirection)
		{
			// A cancel from an OptionPageChanging handler aborts before any selection, layout or
			// animation change.
			UIOptionActionEventArgs e = new UIOptionActionEventArgs(newPage);
			OnOptionPageChanging(e);

			if (!e.Cancel)
			{
				// A forward move selects the page row so the source scene shows it highlighted.
				if (!bBackDirection)
					Select (newPage);

				// Hides the scroll indicators and flushes pending painting so the captured source
				// scene matches the screen.
				HideAutoScrollers();
				ElementContainer.Update();

				if (m_animationDelay > 0)
				{
					using (Renvaren.UIElements.Effects.ElementAnimationHelper animHelper = new Renvaren.UIElements.Effects.ElementAnimationHelper(this))
					{
						// Order matters: capture the old scene, switch pages and redraw into the
						// back buffer, capture the new scene, then animate between them. Going
						// back slides right and going forward slides left.
						animHelper.SaveBufferAsSourceScene();
						DoPageChange(newPage, oldPage, bBackDirection);
						ElementContainer.UpdateBackBuffer(this);
						animHelper.SaveBufferAsDestinationScene();
						animHelper.DoAnimation(
						   bBackDirection ? (Renvaren.UIElements.Effects.IAnimationEffect)new Renvaren.UIElements.Effects.MoveRightAnimationEffect() : (Renvaren.UIElements.Effects.IAnimationEffect)new Renvaren.UIElements.Effects.MoveLeftAnimationEffect(),
						   (uint)m_animationDelay,
						   new Renvaren.UIElements.Effects.PositiveCubicFunc()
						 );
					}//using animHelper
				}//if
				else
				{
					DoPageChange(newPage, oldPage, bBackDirection);
					Invalidate();
				}

				// Raised after both the animated and the instant path, with the same args.
				OnOptionPageChanged(e);
				return true;
			}
			return false;
		}

		private void DoPageChange (OptionPage newPage, OptionPage oldPage, bool bBackDirection)
		{
			// Scroll positions are saved and restored only when the parent is a scroll view.
			UIScrollView scroller = (Parent != null && Parent is UIScrollView) ? (UIScrollView)Parent : null;

			// Painting is locked so the half-updated state is never drawn.
			ElementContainer.PaintLocked = true;

			// The home page is stored as null so Sections returns the home collection.
			m_selectedPage = (newPage == m_homePage) ? null : newPage;
			if (scroller != null)
				oldPage.m_lastScrollPos = scroller.ScrollPosition;

			UpdateLayout();

			// Going back highlights the page row just left and restores the scroll position saved
			// when that earlier page was left.
			if (bBackDirection && scroller != null)
			{
				m_selectedItem = oldPage;
				scroller.ScrollPosition = newPage.m_lastScrollPos;
			}
			else if (!bBackDirection && m_selectedPage != null)
			{
				// Going forward clears the selection, records the old page as the parent for
				// BackToPreviousPage, and scrolls to the top.
				m_selectedItem = null;
				m_selectedPage.m_parent = oldPage;
				if (scroller != null)
					scroller.ResetScrollPosition();
			}

			ElementContainer.PaintLocked = false;
		}

		/// <summary>
		/// Gets OptionSectionCollection associated with currently selected option page (or the global page if there is no option page selected).
		/// </summary>
		public OptionSectionCollection Sections
		{
			get
			{
				// Created on first use; the home page wraps this same collection.
				if (m_sections == null)
				{
					m_sections = new OptionSectionCollection (this);
					m_homePage = new OptionPage (m_sections);
				}
				return (m_selectedPage == null) ? m_sections : m_selectedPage.Sections;
			}
		}

		internal bool IsValid
		{
			get { return Sections.Count > 0; }
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="e"></param>
		protected internal virtual void OnItemAdded(UIOptionItemEventArgs e)
		{
			// Adding or removing an item or section changes every following Bounds, so layout is
			// rerun.
			UpdateLayout();
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="e"></param>
		protected internal virtual void OnItemRemoved(UIOptionItemEventArgs e)
		{
			UpdateLayout();
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="e"></param>
		protected internal virtual void OnSectionAdded(UIOptionSectionEventArgs e)
		{
			UpdateLayout();
		}
		
		/// <summary>
		/// For internal use only
		/// </summary>
		/// <param name="e"></param>
		protected internal virtual void OnSectionRemoved(UIOptionSectionEventArgs e)
		{
			UpdateLayout();
		}

		/// <summary>
		/// Builds a theme entry for one row template: padding, vertically centered text, a bordered
		/// rounded background, and normal, disabled and smaller description text styles.
		/// </summary>
		private void DefineRowTemplate (Themes.UIStyle element, Color bkgnd, Color textColor, Color descriptionText)
		{
			element.Add ("Padding", new Thickness(5, 0));
			element.Add ("TextAlignment", Renvaren.Drawing.Alignment.MiddleLeft);
			Themes.UIBrushStyle backgroundStyle = element.AddBrushStyle ("NormalBackground");
			{
				backgroundStyle.Add ("BackColor", bkgnd);
				backgroundStyle.Add ("BorderColor", Color.DarkGray);
				backgroundStyle.Add ("BorderThickness", 1);
				backgroundStyle.Add ("RoundedCornerRadius", 8);
			}

			Themes.UITextStyle textStyle = element.AddTextStyle ("NormalText");
			textStyle.Add ("Font", new System.Drawing.Font ("Tahoma", 12, FontStyle.Regular));
			textStyle.Add ("ForeColor", textColor);
			textStyle = element.AddTextStyle ("DisabledText");
			textStyle.Add ("Font", new System.Drawing.Font ("Tahoma", 12, FontStyle.Regular));
			textStyle.Add ("ForeColor", SystemColors.GrayText);
			textStyle = element.AddTextStyle ("DescriptionText");
			textStyle.Add ("Font", new System.Drawing.Font ("Tahoma", 9, FontStyle.Regular));
			textStyle.Add ("ForeColor", descriptionText);
		}

        /// <summary>
        /// For internal use only
        /// </summary>
        /// <param name="p"></param>
        /// <param name="style"></param>
		internal override void SetDefaultAppearance(UIBaseAppearance p, Themes.UIStyle style)
		{
			// Base defaults are applied first; without a style nothing more is defined. Normal
			// rows use control colours with grey descriptions, selected rows use highlight
			// colours.
			base.SetDefaultAppearance (p, style);

			if (style == null)
				return;

			Themes.UIStyle backgroundStyle;
			if ((backgroundStyle = style.AddElementStyle ("RowTemplate")) != null)
				DefineRowTemplate (backgroundStyle, SystemColors.Control, SystemColors.ControlText, Color.FromArgb(120, 120, 120));
			if ((backgroundStyle = style.AddElementStyle ("SelectedRowTemplate")) != null)
				DefineRowTemplate (backgroundStyle, SystemColors.Highlight, SystemColors.HighlightText, SystemColors.HighlightText);
		}
	}
}
