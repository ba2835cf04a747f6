/*
 * Implements a roller: a list view holding a single column that snaps the selected item to a fixed
 * scroll offset. It can draw a title label in a strip above the items. The roller's height comes
 * from its background image or the theme, and the width fits the cells. Size is worked out through
 * RecalculateSize, EstimatedDataFitSize and OnLayoutUpdated, and a parent UIRollerPanel arranges
 * its rollers itself. Touch scrolling and clicks both end in Select, which moves the scroll
 * position and raises SelectedIndexChanged. UIColorRoller builds on this, taking a ColorList as
 * data and handing colour selection, templates and box size to a ColorInterface.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	#region UIRoller

	/// <summary>
	/// Roller control variation of list view
	/// </summary>
	public class UIRoller : UIListView
	{
		// Fields
		int m_rollerHeight;
		/// <summary>
		/// Lazily created by TitleTemplate and registered as a template of this roller.
		/// </summary>
		UILabel m_rollerTitle;
		bool m_bShowRollerTitle;
		/// <summary>
		/// Guards OnTouchScroll against re-entry, since the base handler and Select can scroll
		/// again from inside it.
		/// </summary>
		bool bOnTouchScrollLocked = false;

		/// <summary>
		/// Horizontal and vertical text insets, scaled for DPI. They are used as padding and in the
		/// vertical centring formula in OnLayoutUpdated.
		/// </summary>
		private static int ROLLER_TEXT_OFFSET_W = Renvaren.UIElements.Constants.DPIScaleX(4);
		private static int ROLLER_TEXT_OFFSET_H = Renvaren.UIElements.Constants.DPIScaleY(7);

		public UIRoller()
		{
			m_selectedIndex = 0;

			m_scrollViewFlags = UIListView.DefaultRollerFlags;
			SetFlags(ElementInternalFlags.AutoSizeMode, true);

			// AutoSizeMode is set first, so the SetLayoutBehavior override removes
			// VerticalMoveable and leaves the roller sizeable only.
			SetFlags(ScrollViewFlags.IgnoreClick, true);
			SetLayoutBehavior(LayoutBehaviorRules.HorizontalSizeable | LayoutBehaviorRules.VerticalSizeable | LayoutBehaviorRules.VerticalMoveable);

			Orientation = Orientation.Vertical;
			ScrollBarsVisibility = ScrollBars.None;
		}

		protected internal override Size DefaultSize
		{
			get { return UIThemeManager.CurrentTheme.ResourceImages.DefaultRollerSize; }
		}

		internal int RollerHeight
		{
			get
			{
				// A zero height falls back to the theme's default height. Members that read
				// m_rollerHeight directly still see 0 until something assigns it.
				if (m_rollerHeight == 0)
					m_rollerHeight = DefaultSize.Height;
				return m_rollerHeight;
			}
			set
			{
				if (m_rollerHeight != value)
				{
					m_rollerHeight = value;
				}
			}
		}

		public override bool Select(int iIndex, bool ensureVisible, int animationDelay)
		{
			if (ChangeSelection(iIndex))
			{
				if (!HasFlags(ElementInternalFlags.LayoutUpdated) && !IsLayoutSuspended)
				{
					Point newPosiion = ScrollPosition;
					if (Orientation == Orientation.Vertical)
					{
						// The scroll offset is the cell extent times the index: with cells 20
						// high, index 3 scrolls to Y 60.
						newPosiion.Y = CellSize.Height * m_selectedIndex;
					}
					else
						newPosiion.X = CellSize.Width * m_selectedIndex;
					if (ScrollPosition != newPosiion)
						SetScrollPosition(newPosiion, animationDelay < 0 ? AnimationDelay : animationDelay);
				}
				// The event fires even when the scroll is left alone because a layout update is
				// pending or layout is suspended.
				OnSelectedIndexChanged(EventArgs.Empty);
				return true;
			}
			return false;
		}

		internal override void SetLayoutBehavior(LayoutBehaviorRules layoutRules)
		{
			if (HasFlags(ElementInternalFlags.AutoSizeMode))
			{
				// Auto-sized rollers can be resized but not moved on either axis.
				layoutRules &= (~LayoutBehaviorRules.HorizontalMoveable & ~LayoutBehaviorRules.VerticalMoveable);
			}
			else
			{
				// With a user-defined size, horizontal sizing is always allowed and horizontal
				// moving never is.
				layoutRules |= LayoutBehaviorRules.HorizontalSizeable;
				layoutRules &= (~LayoutBehaviorRules.HorizontalMoveable);
			}
			m_layoutRules = layoutRules;
		}

		/// <summary>
		/// Gets or sets the element which is used as title in roller.
		/// </summary>
		public UILabel TitleTemplate
		{
			get
			{
				if (m_rollerTitle == null)
				{
					UILabel label = new UILabel();
					label.TextAlignment = Renvaren.Drawing.Alignment.BottomCenter;
					// The template is assigned through the setter so the new label is also
					// registered as a template.
					this.TitleTemplate = label;
				}
				return m_rollerTitle;
			}
			set
			{
				m_rollerTitle = value;
				if (m_rollerTitle == null)
				{
					// Clearing the template also turns titles off, since TitleHeight needs a
					// template.
					ShowRollerTitles = false;
					return;
				}
				m_rollerTitle.RegisterAsTemplate(this);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether roller titles are shown.
		/// </summary>
		public bool ShowRollerTitles
		{
			get { return m_bShowRollerTitle; }
			set
			{
				if (m_bShowRollerTitle == value)
					return;

				m_bShowRollerTitle = value;
				// The title adds to or removes from the height, so the auto size is reset and a
				// forced recalculation runs.
				ResetAutoSizeValue();
				RecalculateSize(true);
			}
		}

		/// <summary>
		/// Gets or sets the title which is used for roller control
		/// </summary>
		public string Title
		{
			get { if(m_rollerTitle == null)
					  return null;
				  return m_rollerTitle.Text; }
			set
			{
				// Setting a title always creates the template, even while titles are hidden; the
				// roller repaints only if titles are shown.
				this.TitleTemplate.Text = value;
				if (m_bShowRollerTitle)
					Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the roller scrolls in a loop
		/// </summary>
		public bool EnableLoopScroll
		{
			get { return this.LoopScrollIsEnabled; }
			set { this.EnableScrollInLoop(value); }
		}

		#region IElementSizeable members

		int TitleHeight
		{
			get
			{
				UILabel title = TitleTemplate;
				// Reading this creates the title template if none exists.
				return title.FontHeight + title.Padding.Vertical;
			}
		}


		internal override void Scale(SizeF factor, BoundsSpecified specified)
		{
			// Without a normal background, scaling is handed to ScaleElement, which UIColorRoller
			// overrides to scale its colour boxes.
			if (!m_baseAppearance.HasBackground(ElementState.Normal))
			{
				ScaleElement(factor, specified);
				return;
			}
			Size newMinSize = CellMinimumSize;
			Size oldSize = CellSize;
			if (specified != BoundsSpecified.None)
			{
				// The minimum cell size is scaled and the optimal cell size recomputed: a factor
				// of 1.5 turns 40x20 into 60x30.
				CellMinimumSize = new Size((int)(newMinSize.Width * factor.Width), (int)(newMinSize.Height * factor.Height));
				m_cellSize = GetOptimalCellSize();
			}
			// The document and size are rebuilt only when the resulting cell size actually
			// changed.
			if (oldSize != CellSize)
			{
				this.ResetAutoSizeValue();
				SetDocument(m_rows, m_columns, m_cellSize.Height, m_cellSize.Width);
				this.RecalculateSize(false);
			}
		}

		public override Size DesiredSize
		{
			get
			{
				if (ElementContainer != null)
				{
					// Pending layout is applied first so GetOptimalCellSize reflects current data.
					if (HasFlags(ElementInternalFlags.LayoutUpdated))
						UpdateLayout();

					Size optCellSize = GetOptimalCellSize();

					int borderWidth = 2 * BorderOffset;

					// Height ignores cell height: it is the roller height plus the title strip and
					// both borders.
					optCellSize.Height = m_rollerHeight + (m_bShowRollerTitle ? TitleHeight : 0) + borderWidth;
					optCellSize.Width += Padding.Horizontal + borderWidth;

					return optCellSize;
				}
				return DefaultSize;
			}
		}

		internal void RecalculateSize(bool force)
		{
			bool bApplysize = false;
			// do not force when layout is suspended
			if (IsLayoutSuspended)
				force = false;

			SetFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.LayoutRecalculateSize, true);

			if (Parent != null)
			{
				Parent.SetFlags(ElementInternalFlags.RearrangePanel | ElementInternalFlags.LayoutRecalculateSize, true);
				// Inside a UIRollerPanel the panel sizes its rollers, so here only the rearrange
				// flag is raised.
				if (!(Parent is UIRollerPanel))
					bApplysize = true;
			}
			else
			{
				if (IsContainersPanel)
					bApplysize = true;
			}

			if (bApplysize)
			{
				Size newSize = EstimatedDataFitSize(false);
				if (newSize != Size)
				{
					Point prevLoc = Location;
					if (HorizontalAlignment == HAlignment.Left && VerticalAlignment == VAlignment.Top)
					{
						// Top-left aligned rollers get a new layout rectangle at the same
						// location; other alignments go through SetSize so alignment is applied.
						m_layout = new ElementLayout(new Rectangle(prevLoc.X, prevLoc.Y, newSize.Width, newSize.Height));
					}
					else
						SetSize(newSize);
				}
			}
			//else	schedule as to recalculate during parent's layout
			if (force)
			{
				DoLayoutUpdate();
				Invalidate();
			}
		}

		int EstimatedRollerHeight
		{
			get
			{
				// OnResize compares against this value to hold the control at the roller's fixed
				// height.
				return m_rollerHeight + 2 * BorderOffset + (m_bShowRollerTitle ? TitleHeight : 0);
			}
		}

		internal int GetOptimalWidth()
		{
			return GetOptimalCellSize().Width + Padding.Horizontal + 2 * BorderOffset;
		}
		public Size EstimatedDataFitSize(bool bApplyAutosizeFlag)
		{
			// Height always comes from the roller height, title and borders. Width is the current
			// Width unless auto-sizing, in which case it is the optimal cell width plus padding
			// and borders.
			Size newSize = new Size(0, m_rollerHeight + (m_bShowRollerTitle ? TitleHeight : 0) + 2 * BorderOffset);
			int borderSize = BorderOffset * 2;
			if (!HasFlags(ElementInternalFlags.AutoSizeMode))
				// width is user defined
				newSize.Width = Width;
			else
			{
				newSize.Width = GetOptimalCellSize().Width + Padding.Horizontal + borderSize;
			}
			return newSize;
		}

		public Size EstimatedMinimumSize
		{
			get
			{
				int borderSize = BorderOffset * 2;
				return new Size(CellMinimumSize.Width + Padding.Horizontal + borderSize,
									m_rollerHeight + (m_bShowRollerTitle ? TitleHeight : 0) + borderSize);
			}
		}

		/// <summary>
		/// Estimates desired roller size and sets cell size according to given roller "width"
		/// </summary>
		internal Size SetCtrlWidth(int w)
		{
			int borderSize = 2 * BorderOffset;
			// The cell width is what remains after padding and borders: a width of 100 with
			// padding 8 and border offset 2 gives cells 88 wide. A non-positive remainder keeps
			// the existing cell size.
			int deltaW = w - Padding.Horizontal - borderSize;
			Size size = new Size(0, m_rollerHeight + (m_bShowRollerTitle ? TitleHeight : 0) + borderSize);
			if (deltaW > 0)
				m_cellSize = new Size(deltaW, GetOptimalCellSize().Height);
			SetDocument(m_rows, m_columns, m_cellSize.Height, m_cellSize.Width);
			size.Width = m_cellSize.Width + Padding.Horizontal + borderSize;
			return size;
		}


		#endregion // IElementSizeable

		#region UIElement overrides

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			int savedIndex = m_selectedIndex;
			// While scrolling, the base drawing sees no selected index; the real index is restored
			// right after.
			if (IsScrolling)
				m_selectedIndex = -1;
			base.DrawElement(e, pos);
			m_selectedIndex = savedIndex;
		}


		protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			if (m_bShowRollerTitle)
			{
				int titleHeight = TitleHeight;
				Rectangle ca = this.Bounds, clip;
				UIBrushHelper helper;

				// The title occupies a strip of TitleHeight at the top of the bounds and is drawn
				// only when that strip meets the clip rectangle.
				clip = new Rectangle(ca.Left, ca.Top, ca.Width, titleHeight);
				if (clip.IntersectsWith(e.ClipRectangle))
				{
					Point titlePos = clip.Location;

					TitleTemplate.SetPosition(titlePos, clip.Size);
					TitleTemplate.DrawElement(e, titlePos);
				}

				if ((helper = this.ActualDrawObjects.m_helper) != null)
				{
					// rollers cannot have a border
					ca = new Rectangle(ca.Left, ca.Top + titleHeight, ca.Width, ca.Height - titleHeight);
					helper.FillRectangle(ca, p, !helper.IsClipped);
				}
			}
			else
				base.OnPaintBackground(e, p);
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if (Enabled)
			{
				int index = this.PositionToIndex(e.ContentLocation);
				// Clicking an item other than the selected one selects it with a 300 ms scroll
				// animation.
				if (index != m_selectedIndex)
					Select(index, false, 300);
			}
			base.OnClick(e);
		}

		protected override void OnResize(Size newCtrlSize)
		{
			int ch = EstimatedRollerHeight;
			// Any other height is refused: the layout height is reset to the roller height, and a
			// control the roller fills is resized to match. The base handler is skipped.
			if (ch != newCtrlSize.Height)
			{
				m_layout.Height = ch;
				if (IsContainersPanel)
				{
					newCtrlSize.Height = ch;
					SetContainerSize(newCtrlSize);
				}
				return;
			}
			base.OnResize(newCtrlSize);
		}

		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			// Template fonts are reset so the cached fonts pick up the new font before cell sizes
			// are measured again.
			if (m_dataTemplate != null)
				m_dataTemplate.ResetFont();
			if (m_selectedDataTemplate != null)
				m_selectedDataTemplate.ResetFont();

			if (DataObjectCount != 0)
			{
				ResetAutoCellSize(false);
				RecalculateSize(false);

				// The parent panel is rearranged only when this roller's own font changed and a
				// rearrange is pending.
				if (this.Parent is UIRollerPanel && ReferenceEquals(fontOwner, this) && HasFlags(ElementInternalFlags.RearrangePanel))
					((UIRollerPanel)this.Parent).Rearrange();
			}
		}

		protected override void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
			base.OnBackgroundChanged(sender, e);
			if (e.Property == BrushProperty.BorderThickness || e.Property == BrushProperty.Image)
			{
				// A new image or border thickness redefines the roller height from the background
				// image's height.
				if(BackgroundImage != null)
				m_rollerHeight = BackgroundImage.Height;
				ResetAutoSizeValue();
				RecalculateSize(false);
			}
		}

		protected override void OnScrollPropertyChanged()
		{
			// After a scroll setting changes, the document is rebuilt and the selected item
			// snapped back into position without animation.
			SetDocument(m_rows, m_columns, m_cellSize.Height, m_cellSize.Width);
			if (SelectedIndex >= 0)
			{
				Point newPosiion = ScrollPosition;
				if (Orientation == Orientation.Vertical)
				{
					newPosiion.Y = CellSize.Height * SelectedIndex;
				}
				else
					newPosiion.X = CellSize.Width * SelectedIndex;
				if (ScrollPosition != newPosiion)
					ScrollPosition = newPosiion;
			}
			base.OnScrollPropertyChanged();
		}

		internal override Point ValidateScrollPosition(Point scrollPosition)
		{
			// Loop scrolling leaves positions unclamped; otherwise the cross axis is zeroed and
			// the main axis clamped to [0, document minus grid]. A document 200 high in a grid 60
			// high allows Y from 0 to 140.
			if (!this.LoopScrollIsEnabled)
			{
				int scrollSize;
				if (Orientation == Orientation.Vertical)
				{
					scrollPosition.X = 0;
					if (scrollPosition.Y < 0)
					{
						scrollPosition.Y = 0;
					}
					else if (scrollPosition.Y > (scrollSize = DocumentSize.Height - GridSize.Height))
					{
						scrollPosition.Y = scrollSize;
					}
				}
				else
				{
					scrollPosition.Y = 0;
					if (scrollPosition.X < 0)
					{
						scrollPosition.X = 0;
					}
					else if (scrollPosition.X > (scrollSize = DocumentSize.Width - GridSize.Width))
					{
						scrollPosition.X = scrollSize;
					}
				}
			}
			return scrollPosition;
		}


		protected internal override void OnLayoutUpdated()
		{
			Orientation orient = Orientation.Vertical;
			Size minCellSize = CellMinimumSize;
			Size size;
			int dataObjectCount = DataObjectCount;

			SetFlags(ElementInternalFlags.LayoutUpdated, false);

			size = Size;

			// The top padding reserves the text inset plus the title strip.
			Padding = new Thickness(Padding.Left, ROLLER_TEXT_OFFSET_H + (m_bShowRollerTitle ? TitleHeight : 0), Padding.Right, Padding.Bottom);
			if (orient == Orientation.Horizontal)
			{
				m_columns = dataObjectCount;
				m_rows = 1;
			}
			else
			{
				m_rows = dataObjectCount;
				m_columns = 1;
			}
			m_cellSize = GetOptimalCellSize();
			// With a user-defined size the cell width follows the control width, but only when
			// more than 1 pixel remains after padding and borders.
			if (!HasFlags(ElementInternalFlags.AutoSizeMode))
			{
				// size is user defined: for vertical do not auto increase width
				int borderSize = 2 * BorderOffset;
				int newWidth = (Size.Width - (Padding.Horizontal + borderSize));
				if (newWidth > 1)
					m_cellSize.Width = newWidth;
			}
			else if (Parent != null && Parent is UIRollerPanel)
			{
				// roller with fixed sizes
				Size newSize = EstimatedDataFitSize(false);
				if (size != newSize)
					((UIRollerPanel)Parent).SetFlags(ElementInternalFlags.RearrangePanel, true);
			}
			// The document origin is shifted so cells line up with the roller's centre. With
			// height 60, inset 7 and a DPI unit of 1: (60 - 14 - 1) / 2 = 22, and cells 20 high
			// give an offset of 22 - 10 = 12.
			int textOffsetV = (m_rollerHeight - 2 * ROLLER_TEXT_OFFSET_H - Renvaren.UIElements.Constants.DPIScaleY(1)) / 2;
			SetDocument(m_rows, m_columns, m_cellSize.Height, m_cellSize.Width, new Point(0, textOffsetV - m_cellSize.Height / 2));

			if (dataObjectCount > 0)
			{
				int scrollIndex = m_selectedIndex;
				// A negative selection scrolls to the first item; the jump is immediate (delay 0).
				if (scrollIndex < 0)
					scrollIndex = 0;
				Point scrollPosition = IndexToPosition(scrollIndex);
				if (ScrollPosition != scrollPosition)
					SetScrollPosition(scrollPosition, 0);
			}
		}

		protected internal override void OnTouchScroll(UIScrollEventArgs e)
		{
			if (bOnTouchScrollLocked)
				return;
			bOnTouchScrollLocked = true;
			int currentIndex = m_selectedIndex;
			bool bForceInvalidate = false;
			if (e.Type == ScrollType.End || e.Type == ScrollType.None)
			{
				// When scrolling ends, the item under the final position becomes selected. The
				// modulo wraps looped positions: index 12 among 10 items becomes 2.
				m_selectedIndex = PositionToIndex(e.NewScrollPosition);
				if (DataObjectCount > 0)
					m_selectedIndex = m_selectedIndex % DataObjectCount;
				// If the roller did not move, the selected item is repainted explicitly after the
				// base handler.
				bForceInvalidate = !this.Moved();
			}

			base.OnTouchScroll(e);
			if (e.Type == ScrollType.End || e.Type == ScrollType.None)
			{

				if (bForceInvalidate)
					Invalidate(this.SelectedIndex);
				if (currentIndex != m_selectedIndex)
				{
					int newSelectedIndex = m_selectedIndex;
					// The previous index is restored before calling Select so ChangeSelection sees
					// a change and SelectedIndexChanged is raised.
					m_selectedIndex = currentIndex;
					Select(newSelectedIndex, false, 0);
				}
			}
			bOnTouchScrollLocked = false;
		}


		#endregion // UIElement overrides


		#region UIStyle defaults

		protected override void OnInitializeStyle(UIStyle style, string styleName)
		{
			base.OnInitializeStyle(style, styleName);

			// After styles are applied, the roller height follows the background image if there is
			// one.
			if (BackgroundImage != null)
				m_rollerHeight = BackgroundImage.Height;
		}

		/// <summary>
		/// Defaults for the "Title" sub-style created in SetDefaultAppearance; the font is cloned
		/// for each style.
		/// </summary>
		internal static Color m_DefaultTitleColor = Color.FromArgb(220, 220, 220);
		internal static Color m_DefaultTitleBackColor = Color.Black;
		internal static Font m_DefaultTitleFont = new Font("Tahoma", 7, FontStyle.Regular);

		internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
		{
			//hide background for roller, to show background for roller title
			ElementState state = ElementState.Normal;
			UIBrush brush = null;
			Image image = null;
			// A normal-state brush is created if missing, so the border and theme roller image can
			// always be set on it.
			if ((brush = p.GetBackground(state)) == null)
				p.SetBackground(state, brush = new UIBrush());

			brush.BorderThickness = 0;
			if ((image = UIThemeManager.CurrentTheme.ResourceImages.ApplyRollerImage(brush)) != null)
				this.RollerHeight = image.Height;

			this.TextAlignment = Renvaren.Drawing.Alignment.BottomCenter;
			this.Padding = new Thickness(ROLLER_TEXT_OFFSET_W, ROLLER_TEXT_OFFSET_H, ROLLER_TEXT_OFFSET_W, ROLLER_TEXT_OFFSET_H);

			if (style != null)
			{
				UIBaseStyle element;
				UIStyle title;

				if ((title = style.AddElementStyle("Title")) != null)
				{
					// The title sub-style gives the label its padding, alignment, background
					// colour and text style.
					title.Add("Padding", new Thickness(0, 0, 2, 2));
					title.Add("TextAlignment", Renvaren.Drawing.Alignment.BottomCenter);

					element = title.AddBrushStyle("NormalBackground");
					element.Add("BackColor", m_DefaultTitleBackColor);
					element = title.AddTextStyle("NormalText");
					element.Add("ForeColor", m_DefaultTitleColor);
					element.Add("Font", m_DefaultTitleFont.Clone());
				}
			}
		}

		#endregion
	}
	#endregion UIRoller

	#region UIColorRoller
	/// <summary>
	/// Color roller control
	/// </summary>
	public class UIColorRoller : UIRoller
	{
		/// <summary>
		/// A roller whose items are colours from a ColorList.
		/// </summary>
		public UIColorRoller() : base()
		{
		}

		#region UIStyle defaults

		protected override void OnInitializeStyle(UIStyle style, string styleName)
		{
			// Members such as ColorBoxSize, the templates and the selection properties dereference
			// m_colorInterface, so it is created before base style initialization runs.
			m_colorInterface = new ColorInterface(this, ColorPickerMode.SimpleList, ColorInterface.DefaultColorBoxSize);
			base.OnInitializeStyle(style, styleName);
		}

		#endregion UIStyle defaults


		ColorInterface m_colorInterface;
		internal ColorInterface Interface
		{
			get { return m_colorInterface; }
		}
		public virtual ColorObject SelectedColorObject
		{
			get
			{
				return m_colorInterface.GetSelectedColorObject(BindingManager);
			}
			set
			{
				// Selection goes by the colour value, scrolling it into view without animation.
				this.SelectColor(value.Color, true, 0);
			}
		}

		public virtual Color SelectedColorValue
		{
			get
			{
				return m_colorInterface.GetSelectedColor(BindingManager);
			}
			set
			{
				this.SelectColor(value, true, 0);
			}
		}

		public virtual string SelectedColorName
		{
			get
			{
				ColorObject col = SelectedColorObject;
				if (col.ColorName != null)
					return col.ColorName;
				// A colour without a name yields an empty string rather than null.
				return string.Empty;
			}
		}

		public void SelectColor(Color value, bool ensureVisible, int animationDelay)
		{
			m_colorInterface.SelectColor(BindingManager, value, ensureVisible, animationDelay);
		}

		#region UIElement overrides

		/// <summary>
		/// Size of one element in colors list
		/// </summary>
		public Size ColorBoxSize
		{
			get { return m_colorInterface.ColorBoxSize; }
			set
			{
				// The auto size is reset first because a new box size changes the optimal cell
				// size.
				this.ResetAutoSizeValue();
				m_colorInterface.ColorBoxSize = value;
			}
		}

		/// <annotation ref="UIElement.DataTemplate"/>
		public override UIControl DataTemplate
		{
			get { if (m_dataTemplate == null)
					this.DataTemplate = m_colorInterface.CreateDataTemplate();
				return m_dataTemplate;
			}
			set	{ base.DataTemplate = value;	}
		}

		/// <annotation ref="UIElement.SelectedDataTemplate"/>
		public override UIControl SelectedDataTemplate
		{
			get { if (m_selectedDataTemplate == null)
					this.SelectedDataTemplate = m_colorInterface.CreateSelectedDataTemplate();
				return m_selectedDataTemplate;
			}
			set	{	base.SelectedDataTemplate = value;	}
		}

		protected internal override Size DefaultSize
		{
			// The default width is fixed at 150; only the height comes from the theme.
			get { return new Size(150, UIThemeManager.CurrentTheme.ResourceImages.DefaultRollerSize.Height); }
		}

		public override object DataSource
		{
			get { return base.DataSource; }
			set
			{
				// Only a ColorList is accepted; anything else, including null, throws
				// ArgumentException.
				if (value is ColorList) { base.DataSource = value; }
				else { throw new ArgumentException("Data source must be ColorList type"); }
			}
		}

		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			if (specified != BoundsSpecified.None)
			{
				Size newColorBox = m_colorInterface.ColorBoxSize;
				// The box size field is scaled directly and a layout update is flagged, so cells
				// are recomputed from the scaled boxes.
				m_colorInterface.m_colorBoxSize = new Size((int)(newColorBox.Width * factor.Width), (int)(newColorBox.Height * factor.Height));
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}
			base.ScaleElement(factor, specified);
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			int indexBefore = this.SelectedIndex;
			base.OnClick(e);
			if (indexBefore == this.SelectedIndex)
			{
				// selection remained the same but color changed so indicate selection changed
				Invalidate(SelectedIndex);
				// The selected item is repainted and the container updated before the event, so
				// handlers see the new colour on screen.
				if (ElementContainer != null)
					ElementContainer.Update();
				OnSelectedIndexChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the value indicating whether color name is shown
		/// </summary>
		public bool ShowColorName
		{
			get { return m_colorInterface.ShowColorName; }
			set
			{
				// The auto size is reset because showing names changes the cell width.
				this.ResetAutoSizeValue();
				m_colorInterface.ShowColorName = value;
			}
		}

		#endregion // UIElement overrides

		#region UIStyle defaults

		internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
		{
			base.SetDefaultAppearance(p, style);

			UIText normalText = p.Text(ElementState.Normal);
			normalText.Font = new Font("Tahoma", 12, FontStyle.Regular);
			normalText.ForeColor = Color.DimGray;

			if (style != null)
			{
				// Both box dimensions are scaled with DPIScaleX.
				style.Add("ColorBoxSize", new Size(Constants.DPIScaleX(30), Constants.DPIScaleX(25)));
				style.Add("SelectedForeColor", Color.Black);
			}
		}

		#endregion
	}
	#endregion UIColorRoller
}
