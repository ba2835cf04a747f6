using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Renvaren.UIElements.Controls;

namespace Renvaren.UIElements
{
	/// <summary>
	/// The base class for scrolling elements providing an easy possibility to move
	/// in a document that is bigger than the displayed area. It has automated scrolling
	/// behavior, touch scrolling, scroll indicators, and panning support.
	/// </summary>
	public class UIScrollView : UIControl
	{
		#region Construction and clonning
		/// <summary>
		/// Initializes a new instance of the UIScrollView class
		/// </summary>
		public UIScrollView()
		{
			m_lastDrawPosition.X = -1;
			SetFlags(ElementInternalFlags.EnableGestures | ElementInternalFlags.Focusable | ElementInternalFlags.DoUpdateElement, true);
		}

		/// <summary>
		/// Initializes a new instance of the UIScrollView class
		/// </summary>
		/// <param name="src">The template</param>
		public UIScrollView(UIScrollView src)
		{
			Copy(src);
			if(src == null) return;
			UIScrollView s = src;		// make the code shorter
			m_touchScrollSensitivity = s.m_touchScrollSensitivity;
			m_touchScrollDirection = s.m_touchScrollDirection;
			m_scrollPosition = s.m_scrollPosition;
			m_touchScrollFriction = s.m_touchScrollFriction;
			m_scrollViewFlags = s.m_scrollViewFlags;
			m_viewOrigin = s.m_viewOrigin;
			m_snapMode = s.m_snapMode;
			m_gridSize = s.m_gridSize;
			m_documentSize = s.m_documentSize;
			m_docMinSize = s.m_docMinSize;
			// clear scroller state flags
			m_scrollViewFlags &= ~(ScrollViewFlags.HasScrollers | ScrollViewFlags.DrawScrollers);
		}

		/// <exclude/>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				StopScroll();
				CloseScrollHelper();
				if(m_horizontalScroller != null)
					m_horizontalScroller.Dispose();
				if(m_verticalScroller != null)
					m_verticalScroller.Dispose();

				if(m_autoHideTimer != null)
					m_autoHideTimer.Dispose();
			}

			m_autoScrolling = null;
			m_horizontalScroller = null;
			m_verticalScroller = null;
			m_autoHideTimer = null;
			base.Dispose(disposing);
		}
		#endregion Construction and clonning
		#region state
		internal Renvaren.UIElements.Internals.Autoscrolling m_autoScrolling;
		internal ScrollViewFlags m_scrollViewFlags = ScrollViewFlags.EnableScroll | ScrollViewFlags.AutoHideScrollers | ScrollViewFlags.DrawScrollers;
		private bool m_backgroundWasRestored;
		private ScrollHelper m_scrollHelper;
		private Point m_viewOrigin = Point.Empty;
		private Size m_gridSize = new Size(1, 1);
		private Size m_documentSize = Size.Empty;
		#endregion
		#region properties

		private BounceMode m_bounceMode = BounceMode.BothSides;

		/// <summary>
		/// Gets or sets the mode of bouncing over the document on the touch scroll
		/// </summary>
		[DescriptionAttribute("Specifies how to show the bouncing")]
		[DefaultValueAttribute(BounceMode.BothSides)]
		public BounceMode BounceMode
		{
			get { return m_bounceMode; }
			set { m_bounceMode = value; }
		}
		/// <exclude/>
		protected virtual bool ShouldSerializeBounceMode()
		{
			return this.BounceMode != BounceMode.BothSides;
		}
		/// <exclude/>
		public virtual void ResetBounceMode()
		{
			this.BounceMode = BounceMode.BothSides;
		}

		/// <summary>
		/// Gets a value indicating whether the scroll is in progress
		/// </summary>
		[Browsable(false)]
		public bool IsScrolling
		{
			get	{return HasFlags(ElementInternalFlags.IsScrolling);}
		}

		/// <summary>
		/// Gets a value indicating whether is the element animating
		/// </summary>
		protected bool IsAnimating
		{
			get	{return HasFlags(ElementInternalFlags.IsAnimating);}
		}

		private ScrollDirection m_touchScrollDirection = ScrollDirection.Both;
		private Point m_scrollPosition = Point.Empty;

		/// <summary>
		/// Gets or sets the position of the scroll in units
		/// </summary>
		[Browsable(false)]
		public Point ScrollPosition
		{
			get{return m_scrollPosition;}
			set
			{
				StopScroll();
				SetScrollPosition(value, ScrollType.None);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the scrolling is allowed
		/// </summary>
		[DefaultValue(true)]
		[Category("Behavior")]
		[DescriptionAttribute("Specifies whether the scroll view allows to scroll its content")]
		public bool EnableScroll
		{
			get { return ((m_scrollViewFlags & (ScrollViewFlags.EnableScroll | ScrollViewFlags.SpinningMode)) == ScrollViewFlags.EnableScroll) && IsEnabledVisible; }
			set { SetFlags(ScrollViewFlags.EnableScroll, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating the allowed direction of the touch scrolling
		/// </summary>
		[DefaultValue(ScrollDirection.Both)]
		[Category("Behavior")]
		[DescriptionAttribute("Specifies the allowed direction of scrolling")]
		protected internal ScrollDirection TouchScrollDirection 
		{
			get{return m_touchScrollDirection;}
			set
			{
				if(m_touchScrollDirection != value)
				{
					StopScroll();
					m_touchScrollDirection = value;
					OnScrollPropertyChanged();
					UpdateScrollIndicators();
				}
			}
		}
		/// <summary>
		/// Gets a currently set size of the virtual view
		/// </summary>
		public Size DocumentSize
		{
			get { return m_documentSize; }
		}

		/// <summary>
		/// Gets the currently set origin of the displayed area
		/// </summary>
		public Point ViewOrigin
		{
			get { return m_viewOrigin; }
		}

		/// <summary>
		/// Gets the currently set grid size
		/// </summary>
		public Size GridSize
		{
			get { return m_gridSize; }
		}
		#endregion
		#region event handlers

		/// <summary>
		/// Occurs when the control is double-clicked.
		/// </summary>
		[DescriptionAttribute("Occurs when the control is double-clicked.")]
		public event UIMouseEventHandler DoubleClick;

		/// <summary>
		/// Occurs when the scroll position changes
		/// </summary>
		[DescriptionAttribute("Occurs when the scroll position changes")]
		public event UIScrollEventHandler TouchScroll;

		#endregion
		Size m_docMinSize = Size.Empty;
		/// <summary>
		/// Gets or sets a minimal size of the document area
		/// </summary>
		[Category("Behavior")]
		[DescriptionAttribute("Specifies the minimal size of the document area")]
		[DefaultValue(typeof(Size), "0,0")]
		public Size DocumentMinSize
		{
			get{return m_docMinSize;}
			set
			{
				if(m_docMinSize != value)
				{
					m_docMinSize = value;
					// update size
					if(m_documentSize.Width != m_docMinSize.Width || m_documentSize.Height != m_docMinSize.Height)
					{
						if(m_documentSize.Width < m_docMinSize.Width)
							m_documentSize.Width = m_docMinSize.Width;
						if(m_documentSize.Height < m_docMinSize.Height)
							m_documentSize.Height = m_docMinSize.Height;
						Invalidate();
					}
				}
			}
		}

		ScrollSnapMode m_snapMode;
		/// <summary>
		/// Gets the active scroll snap mode
		/// </summary>
		[Browsable(false)]
		public ScrollSnapMode SnapMode
		{
			get {return m_snapMode;}
			protected set
			{
				if(m_snapMode != value)
				{
					StopScroll();
					m_snapMode = value;
					OnScrollPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the sensitivity of touch scroll (how many mouse pixels are needed to scroll one view pixel)
		/// </summary>
		[DefaultValue(5)]
		public int TouchScrollSensitivity 
		{
			get{return m_touchScrollSensitivity;}
			set
			{
				if(value < 0)throw new ArgumentException("Value must be a positive number.");
				m_touchScrollSensitivity = value;
			}
		}
		private int m_touchScrollSensitivity = 5;

		private int m_touchScrollFriction = 10;
		/// <summary>
		/// Gets or sets the friction decreasing the inertia of the movement
		/// </summary>
		public int TouchScrollFriction 
		{
			get{return m_touchScrollFriction;}
			set
			{
				if(value <= 0)
					throw new ArgumentException("Value must be a positive number.");
				if(m_touchScrollFriction != value)
				{
					m_touchScrollFriction = value;
					if(m_autoScrolling != null)
						m_autoScrolling.Friction = m_touchScrollFriction;
				}
			}
		}
		#region Helper keeper
		internal class ScrollHelper
		{
			public Renvaren.Drawing.VirtualBackBuffer m_backBuffer;	// buffered doc graphics
			public bool m_bUseScrollDC = true;						// use ScrollDC

			public UIScrollView m_element;							// reference to the element
			public UIElement m_drawElement;							// element where the element should be drawn
			public Rectangle m_elementRectInContainer;				// element rectangle in screen
			public Rectangle m_clientRectInContainer;				// element client rectangle in screen
			public Rectangle m_elementClip;							// element region in screen
			public Region m_roundedClipRegion;						// clip region for rounded corners
			public Point m_drawElementOrigin;						// position of the draw element in screen 
			public Color m_fillColor = Color.Transparent;			// initial fill color

			public ScrollHelper(UIScrollView element, bool bNeedRefresh)
			{
				UIElementControl ctl = element.ElementContainer;
				m_element = element;
				StopParentScrolls();
				StopChildScrolls(m_element);
				m_elementRectInContainer = m_element.ElementToContainer(ref m_elementClip);
				m_drawElement = FindDrawElement();
				if(m_drawElement == m_element)
					m_drawElementOrigin = m_elementRectInContainer.Location;
				else
					m_drawElementOrigin = m_drawElement.ElementToContainer().Location;
				Point pt = m_elementRectInContainer.Location;
				Rectangle rc = m_element.ContentRectangle;
				pt.Offset(rc.Left, rc.Top);
				m_clientRectInContainer = new Rectangle(pt.X, pt.Y, rc.Width, rc.Height);

				//clip to screen
				if(m_bUseScrollDC)
					m_bUseScrollDC = !m_element.RectContainRoundedCorners(rc);

				Rectangle rcScreen = ctl.RectangleToScreen(m_elementClip);
				Rectangle rcDesktop = Screen.PrimaryScreen.Bounds;
				if(!rcDesktop.Contains(rcScreen))
				{
					rcScreen.Intersect(rcDesktop);
					m_elementClip = ctl.RectangleToClient(rcScreen);
					m_clientRectInContainer.Intersect(m_elementClip);
				}

				if(ctl != null && !ctl.IsDisposed)
					m_backBuffer = Renvaren.Drawing.VirtualBackBufferManager.GetBackBuffer("BackBuffer");

				bNeedRefresh = false;
				if(m_bUseScrollDC && !ctl.HasValidBackBuffer(m_elementRectInContainer))
					bNeedRefresh = true;

				if(bNeedRefresh)
					UpdateBackBuffer();
			}

			// stops scrolling of the parent scroll views starting with the immediate parent
			private void StopParentScrolls()
			{
				for(UIElement e = m_element.Parent; e != null; e = e.Parent)
				{
					if(e is UIScrollView && ((UIScrollView)e).IsScrolling)
						((UIScrollView)e).StopScroll();
				}
			}
			private void StopChildScrolls(UIElement e)
			{
				if(e is UIPanel && ((UIPanel)e).HasChildren)
				{
					UIPanel p = (UIPanel)e;
					for(int c = 0; c < p.Children.Count; c++)
					{
						UIElement child = p.Children[c];
						if(child is UIScrollView)
							((UIScrollView)child).StopScroll();
					}
				}
			}

			// searches for the element that may be drawn like scrolled area to locate document canvas position
			private UIElement FindDrawElement()
			{
				UIElement e = m_element;
				for(; e != null; e = e.Parent)
				{
					UIBrush brush = e.ActualDrawObjects.m_background;
					if(!UIBrush.IsNull(brush))
					{
						if(UIBrush.IsGradientBrush(brush))
						{
							m_bUseScrollDC = false;
							break;
						}
						if(brush.Image != null)
						{
							if(brush.ImageLayout == ImageLayout.Tile)
							{
								m_bUseScrollDC = false;
								break;
							}
							Color bk = brush.BackColor;
							if(bk.A == 0xFF || brush.ImageBrushProperties.RepeatBlockSize != Size.Empty)
							{
								m_bUseScrollDC = false;
								break;
							}
						}
						if(brush.BackColor.A == 0xFF)
							break;
					}
					if(e.Parent == null)
					{
						m_fillColor = m_element.ElementContainer.ParentBackColor;
						break;
					}
				}
				return e;
			}

			public void Close()
			{
				if(m_roundedClipRegion != null)
				{
					m_roundedClipRegion.Dispose();
					m_roundedClipRegion = null;
				}
			}

			public void UpdateBackBuffer()
			{
				UIElementControl ctl = m_element.ElementContainer;
				if(m_backBuffer != null)
				{
					Rectangle rc = m_elementRectInContainer;
					ctl.UpdateBackBuffer(m_backBuffer, ref rc);
				}
				else
				{
					ctl.Invalidate(m_elementRectInContainer);
					ctl.Update();
				}
			}
		}
		#endregion
		#region scroll API
		private bool bSetDocumentLocked;	// prevents recursive document updates

		/// <summary>
		/// Sets a new size of the document area, the grid size and the origin of the displayed area.
		/// </summary>
		/// <param name="rows">The number of rows (the height of the grid)</param>
		/// <param name="cols">The number of columns (the width of the grid)</param>
		/// <param name="rowHeight">The height of one scrolling step</param>
		/// <param name="colWidth">The width of one scrolling step</param>
		/// <param name="viewOrigin">The origin of the displayed area</param>
		protected bool SetDocument(int rows, int cols, int rowHeight, int colWidth, Point viewOrigin)
		{
			m_viewOrigin = viewOrigin;
			return SetDocument(rows, cols, rowHeight, colWidth);
		}

		/// <summary>
		/// Sets a new size of the document area without resetting the scroll.
		/// </summary>
		/// <param name="rows">The number of rows (the current grid height)</param>
		/// <param name="cols">The number of columns (the current grid width)</param>
		protected bool SetDocument(int rows, int cols)
		{
			return SetDocument(rows, cols, m_gridSize.Height, m_gridSize.Width);
		}

		/// <summary>
		/// Sets a new size of the document area without resetting the scroll.
		/// </summary>
		/// <param name="docSize">The dimensions of the document</param>
		protected internal bool SetDocument(Size docSize)
		{
			return SetDocument(docSize.Height, docSize.Width, 1, 1);
		}

		/// <summary>
		/// This function resets all scrollbars to invisible state. It is typically called when the scrollview decides to change its scrollers.
		/// </summary>
		internal void ResetScrollers()
		{
			if(m_horizontalScroller != null)
			{
				m_horizontalScroller.Visible = false;
				m_horizontalScroller.SetFlags(ElementInternalFlags.RecalculateBounds, true);	// don't use bounds anymore!
			}
			if(m_verticalScroller != null)
			{
				m_verticalScroller.Visible = false;
				m_verticalScroller.SetFlags(ElementInternalFlags.RecalculateBounds, true);
			}
			SetFlags(ScrollViewFlags.HasScrollers, false);
			CloseScrollHelper();
		}

		/// <summary>
		/// Sets a new size of the document area and the grid size.
		/// </summary>
		/// <param name="rows">The number of rows (the height of the grid)</param>
		/// <param name="cols">The number of columns (the width of the grid)</param>
		/// <param name="rowHeight">The height of one scrolling step</param>
		/// <param name="colWidth">The width of one scrolling step</param>
        protected internal bool SetDocument(int rows, int cols, int rowHeight, int colWidth)
		{
			if(!bSetDocumentLocked)
			{
				bSetDocumentLocked = true;
				ResetScrollers();
				StopScroll();
				if(m_gridSize.Width != colWidth || m_gridSize.Height != rowHeight)
				{
					if(colWidth <= 0 || rowHeight <= 0)
					{
						bSetDocumentLocked = false;
						throw new ArgumentException("Value must be a positive number.");
					}

					// reset the snap mode
					m_gridSize.Width = colWidth;
					m_gridSize.Height = rowHeight;
					if(colWidth == 1 && rowHeight == 1)
					{
						m_snapMode = ScrollSnapMode.None;		// We've detected that SnapToGrid will not have any effects so let's turn it off
					}
					else if(m_snapMode == ScrollSnapMode.None)
						m_snapMode = ScrollSnapMode.SnapToGrid;
				}
				colWidth *= cols;
				rowHeight *= rows;

				if(colWidth < m_docMinSize.Width)
					colWidth = m_docMinSize.Width;
				if(rowHeight < m_docMinSize.Height)
					rowHeight = m_docMinSize.Height;

				m_documentSize.Width = colWidth;
				m_documentSize.Height = rowHeight;
				OnScrollPropertyChanged();

				m_scrollPosition = ValidateScrollPosition(m_scrollPosition);
				UpdateScrollIndicators();
				bSetDocumentLocked = false;
			}
			return true;
		}
		#endregion
		#region spinning and loop scroll
		/// <summary>
		/// Gets a value indicating whether the spinning mode is active
		/// </summary>
		public bool SpinningStarted
		{
			get { return (m_scrollViewFlags & ScrollViewFlags.SpinningMode) != 0; }
		}

		/// <summary>
		/// Turns on the spinning mode
		/// </summary>
		public void StartSpinning()
		{
			if((m_scrollViewFlags & ScrollViewFlags.SpinningMode) == 0)
			{
				m_scrollViewFlags |= ScrollViewFlags.SpinningMode;
				Invalidate();
			}
		}

		/// <summary>
		/// Turns off the spinning mode
		/// </summary>
		public void StopSpinning()
		{
			if((m_scrollViewFlags & ScrollViewFlags.SpinningMode) != 0)
			{
				m_scrollViewFlags &= ~ScrollViewFlags.SpinningMode;
				Invalidate();
			}
		}

		internal bool LoopScrollIsEnabled
		{
			get { return (m_scrollViewFlags & ScrollViewFlags.LoopScrollEnabled) == ScrollViewFlags.LoopScrollEnabled; }
		}

		internal void EnableScrollInLoop(bool enable)
		{
			if(SetFlags(ScrollViewFlags.LoopScrollEnabled, enable))
				Invalidate();
		}

		// keeps the scroll position inside the document when scrolling in a loop
		internal void ValidateLoopScroll()
		{
			if(!LoopScrollIsEnabled)
				return;
			// vertical
			if((TouchScrollDirection & ScrollDirection.Vertical) != ScrollDirection.Vertical)
				m_scrollPosition.Y = 0;
			else if(m_scrollPosition.Y < 0)
				m_scrollPosition.Y += m_documentSize.Height;
			else if(m_documentSize.Height > 0 && m_scrollPosition.Y >= m_documentSize.Height)
				m_scrollPosition.Y %= m_documentSize.Height;
			// horizontal
			if((TouchScrollDirection & ScrollDirection.Horizontal) != ScrollDirection.Horizontal)
				m_scrollPosition.X = 0;
			else if(m_scrollPosition.X < 0)
				m_scrollPosition.X += m_documentSize.Width;
			else if(m_documentSize.Width > 0 && m_scrollPosition.X >= m_documentSize.Width)
				m_scrollPosition.X %= m_documentSize.Width;
		}
		#endregion
		#region OnPaint
		UIBaseScroller m_horizontalScroller;
		UIBaseScroller m_verticalScroller;

		object m_lockDraw = new object();
		Point m_lastDrawPosition = Point.Empty;

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			lock(m_lockDraw)
			{
				base.DrawElement(e, pos);
				if(HasFlags(ScrollViewFlags.HasScrollers | ScrollViewFlags.DrawScrollers))
					DrawScrollers(e, pos);
				if(this.SpinningStarted)
				{
					Rectangle rc = e.ClipRectangle;
					rc.Intersect(this.Bounds);
					ElementContainer.ApplyAlpha(e.Graphics, rc, 128);
				}
				m_lastDrawPosition = m_scrollPosition;
			}
		}

		// draws scroll indicators
		private void DrawScrollers(UIPaintEventArgs e, Point pos)
		{
			if(HasFlags(ScrollViewFlags.HasScrollers))
			{
				if(HasHorizontalScroller)
				{
					Rectangle rc = m_horizontalScroller.Bounds;
					rc.Offset(pos.X, pos.Y);
					if(m_backgroundWasRestored || e.ClipRectangle.IntersectsWith(rc))
						m_horizontalScroller.DrawElement(e, rc.Location);
				}
				if(HasVerticalScroller)
				{
					Rectangle rc = m_verticalScroller.Bounds;
					rc.Offset(pos.X, pos.Y);
					if(m_backgroundWasRestored || e.ClipRectangle.IntersectsWith(rc))
						m_verticalScroller.DrawElement(e, rc.Location);
				}
			}
			m_backgroundWasRestored = false;
		}
		#endregion
		#region Size handling

		/// <exclude/>
		protected override void OnResize(Size newCtrlSize)
		{
			bool bKeepBitmap = m_scrollHelper != null;
			CloseScrollHelper();
			base.OnResize (newCtrlSize);
			if(HasVerticalScroller)
				m_verticalScroller.SetPosition(this, false);
			if(HasHorizontalScroller)
				m_horizontalScroller.SetPosition(this, false);
			if(bKeepBitmap)
				GetScrollHelper(false);
			UpdateScrollIndicators();
		}

		/// <exclude/>
		protected override void OnLayoutChanged(EventArgs arg)
		{
			ResetScrollers();
			base.OnLayoutChanged (arg);
			UpdateScrollIndicators();
		}

        /// <exclude/>
        protected internal override Size Measure(Graphics gx, Size availableSize)
        {
            return CorrectMeasure(m_documentSize);
        }
		#endregion
		#region scrolling
		/// <summary>
		///  Gets a value indicating if scrolling is considered enabled
		/// </summary>
		protected internal override bool EnableGestures
		{
			get
			{
				return HasFlags(ElementInternalFlags.EnableGestures) && ((m_touchScrollDirection != ScrollDirection.None) && EnableScroll);
			}
			set
			{
				base.EnableGestures = value;
			}
		}

		internal bool Moved()
		{
			return m_lastDrawPosition.X != m_scrollPosition.X || m_lastDrawPosition.Y != m_scrollPosition.Y;
		}
		/// <summary>
		/// This function is called when the touch scrolling or scrolling in general happens.
		/// It may be overridden by the user for its own use or in order to use the scrolling recognizer from the base module.
		/// </summary>
		protected internal virtual void OnTouchScroll(UIScrollEventArgs e)
		{
			if(!HasFlags(ElementInternalFlags.StyleInitialized))
				return;
			if(TouchScroll != null)
				TouchScroll(this, e);
			if(e.Type == ScrollType.Start || e.Type == ScrollType.Scroll)
			{
				if(AutoHideScrollers && m_scrollBars != ScrollBars.None && m_autoScrolling != null)
				{
					if(HasVerticalScroller != m_autoScrolling.HasVerticalScroll || HasHorizontalScroller != m_autoScrolling.HasHorizontalScroll)
					{
						if(UpdateScrollIndicators())
						{
							if(e.Type != ScrollType.Start)
								ElementContainer.Update();
						}
					}
				}
			}
			if(e.Type == ScrollType.Start)
			{
				GetScrollHelper(true);
				SetFlags(ElementInternalFlags.IsScrolling, true);
			}
			if(e.Type == ScrollType.End)
			{
				SetFlags(ElementInternalFlags.IsScrolling, false);
			}
			if(m_lastDrawPosition.X != m_scrollPosition.X || m_lastDrawPosition.Y != m_scrollPosition.Y)
				ScrollDC();
			if(e.Type == ScrollType.End)
				CloseScrollHelper();
		}

		/// <summary>
		/// This function is called after a property related to the scrolling is changed
		/// It may be overridden by the user.
		/// </summary>
		protected virtual void OnScrollPropertyChanged()
		{
			switch(m_touchScrollDirection)
			{
				case ScrollDirection.None:
					m_scrollPosition.X = m_scrollPosition.Y = 0;
					break;
				case ScrollDirection.Vertical:
					m_scrollPosition.X = 0;
					if(m_scrollPosition.Y < 0)
						m_scrollPosition.Y = 0;
					break;
				case ScrollDirection.Horizontal:
					m_scrollPosition.Y = 0;
					if(m_scrollPosition.X < 0)
						m_scrollPosition.X = 0;
					break;
				case ScrollDirection.Both:
				default:
					if(m_scrollPosition.X < 0)
						m_scrollPosition.X = 0;
					if(m_scrollPosition.Y < 0)
						m_scrollPosition.Y = 0;
					break;
			}
		}

		/// <summary>
		/// Stops the scroll in progress and releases resources related to touch scrolling.
		/// </summary>
		public virtual void StopScroll()
		{
			if(m_autoScrolling != null)
			{
				m_autoScrolling.ScrollFinished -= new Renvaren.UIElements.Internals.AutoScrollEventHandler(OnScrollFinished);
				m_autoScrolling.Dispose();
				m_autoScrolling = null;
			}
		}

		internal void OnTouchScrollDirectionChanged()
		{
			if(m_autoScrolling != null && UpdateScrollIndicators())
			{
				if(m_scrollHelper != null)
					m_scrollHelper.UpdateBackBuffer();
				else ElementContainer.Update();
			}
		}

		/// <summary>
		/// Start the scrolling with MouseDown event.
		/// </summary>
		private bool StartTouch(UIMouseEventArgs e)
		{
			if(m_autoScrolling != null)
			{
				m_autoScrolling.ContinueScroll(e);
				return true;
			}

			if(!EnableScroll)
                return false;

			if(m_touchScrollDirection != ScrollDirection.None && e.Button == MouseButtons.Left)
			{
				Capture = true;
				m_autoScrolling = new Renvaren.UIElements.Internals.Autoscrolling(this, TouchScrollDirection);
				m_autoScrolling.Friction = m_touchScrollFriction;
				m_autoScrolling.ScrollFinished += new Renvaren.UIElements.Internals.AutoScrollEventHandler(OnScrollFinished);
				m_autoScrolling.OnMouseDown(e);
			}
			return m_autoScrolling != null;
		}
		private void OnScrollFinished(object sender, Renvaren.UIElements.Internals.AutoScrollEventArgs e)
		{
			// scrolling finished or click or double-clicked
			StopScroll();

			if(AutoHideScrollers)
				StartAutohideScrollerTimer();

			if(e.IsClick)
				OnClick(e.MouseEvent);
			else if(e.IsDoubleClicked && DoubleClick != null)
				DoubleClick(this, e.MouseEvent);
		}
		#endregion
		#region ScrollDC
		internal void AddScrollOffset(ref Rectangle r)
		{
			Point pt = m_scrollPosition;
			if(m_documentSize.Width > 0)
			{
				if(pt.X < 0)
					pt.X += 20 * m_documentSize.Width;
				pt.X %= m_documentSize.Width;
			}
			if(m_documentSize.Height > 0)
			{
				if(pt.Y < 0)
					pt.Y += 20 * m_documentSize.Height;
				pt.Y %= m_documentSize.Height;
			}
			r.Offset(m_viewOrigin.X - pt.X, m_viewOrigin.Y - pt.Y);
		}

		internal Point AddScrollOffset(Point point)
		{
			Point pt = m_scrollPosition;
			Point padding = ContentLocation;
			if(m_documentSize.Width > 0)
			{
				if(pt.X < 0)
					pt.X += 20 * m_documentSize.Width;
				pt.X %= m_documentSize.Width;
			}
			if(m_documentSize.Height > 0)
			{
				if(pt.Y < 0)
					pt.Y += 20 * m_documentSize.Height;
				pt.Y %= m_documentSize.Height;
			}
			point.X += pt.X - m_viewOrigin.X - padding.X;
			point.Y += pt.Y - m_viewOrigin.Y - padding.Y;
			return point;
		}
		#endregion
		#region Overrides
		internal override void TransformToContainer(ref Point point)
		{
			base.TransformToContainer(ref point);
			point.X += m_viewOrigin.X - m_scrollPosition.X;
			point.Y += m_viewOrigin.Y - m_scrollPosition.Y;
		}

		internal override void TransformFromContainer(ref Point point)
		{
			base.TransformFromContainer(ref point);
			point.X -= m_viewOrigin.X - m_scrollPosition.X;
			point.Y -= m_viewOrigin.Y - m_scrollPosition.Y;
		}

		/// <summary>
		/// Called when the mouse events is triggered for the element
		/// </summary>
		/// <param name="e">mouse event arguments</param>
		protected internal override void OnMouseDown(UIMouseEventArgs e)
		{
			StartTouch(e);
			if(IsFocusable && !Focused && ElementContainer != null)
				ElementContainer.SetFocusedElement(this);
			base.OnMouseDown(e);
		}

		/// <exclude/>
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if(m_touchScrollDirection != ScrollDirection.None && e.Button == MouseButtons.Left)
			{
				if(m_autoScrolling == null && StartTouch(e))
					return;
			}
			if(m_autoScrolling != null)
				m_autoScrolling.OnMouseMove(e);
		}

		/// <summary>
		/// Called when the mouse events is triggered for the element
		/// </summary>
		/// <param name="e">mouse event arguments</param>
		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if(m_autoScrolling == null)
			{
				base.OnClick(e);
			}
		}
		/// <summary>
		/// Called when the mouse events is triggered for the element
		/// </summary>
		/// <param name="e">mouse event arguments</param>
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			Capture = false;
			if(m_autoScrolling != null)
				m_autoScrolling.OnMouseUp(e);
		}
		#endregion
		/// <summary>
		/// Resets the scroll position of the element.
		/// This function should be called when the document shouldn't be scrolled (e.g. when the underlying data source is changed).
		/// </summary>
		public virtual void ResetScrollPosition()
		{
			if(m_scrollPosition.X != 0 || m_scrollPosition.Y != 0)
				SetScrollPosition(Point.Empty, ScrollType.None);
			HideAutoScrollers();
		}

		#region scroll position
		internal void SilentScrollPositionChange(Point value)
		{
			if(m_scrollPosition != value)
			{
				StopScroll();
				m_scrollViewFlags |= ScrollViewFlags.SelectionNtfLocked;
				SetScrollPosition(value, ScrollType.None);
				m_scrollViewFlags &= ~ScrollViewFlags.SelectionNtfLocked;
			}
		}
		internal bool SetScrollPosition(Point value, bool bValidate)
		{
			if(m_scrollPosition != value)
			{
				if(bValidate)
				{
					value = ValidateScrollPosition(value);
				}
				else
				{
					if(this.BounceMode == BounceMode.None)
					{

						if(value.X < 0)
							value.X = 0;
						else if(value.X > m_documentSize.Width)
							value.X = m_documentSize.Width;

						if(value.Y < 0)
							value.Y = 0;
						else if(value.Y > m_documentSize.Height)
							value.Y = m_documentSize.Height;
					}

					if((TouchScrollDirection & ScrollDirection.Vertical) != ScrollDirection.Vertical)
						value.Y = 0;
					if((TouchScrollDirection & ScrollDirection.Horizontal) != ScrollDirection.Horizontal)
						value.X = 0;
				}
				if(HasFlags(ElementInternalFlags.StyleInitialized))
				{
					if(ElementContainer != null)
					{
						ElementContainer.PaintLocked = true;
						if(m_horizontalScroller != null) m_horizontalScroller.Position = value.X;
						if(m_verticalScroller != null)  m_verticalScroller.Position = value.Y;
						ElementContainer.PaintLocked = false;
					}
					else
					{
						if(m_horizontalScroller != null) m_horizontalScroller.Position = value.X;
						if(m_verticalScroller != null)  m_verticalScroller.Position = value.Y;
					}
				}
				int scrollX = m_scrollPosition.X - value.X;
				int scrollY = m_scrollPosition.Y - value.Y;
				if(scrollX != 0 || scrollY != 0)
				{
					m_scrollPosition = value;
					return true;
				}
			}
			return false;
		}

		internal virtual Point ValidateScrollPosition(Point scrollPosition)
		{
			if(!LoopScrollIsEnabled)
			{
				Size sz = ContentRectangle.Size;
				int i;
				if((TouchScrollDirection & ScrollDirection.Vertical) != ScrollDirection.Vertical || scrollPosition.Y < 0)
					scrollPosition.Y = 0;
				else
				{
					sz.Height -= m_viewOrigin.Y;
					i = m_documentSize.Height;
					if(i > sz.Height)
						i -= sz.Height;
					if(m_snapMode == ScrollSnapMode.SnapToGrid)
					{
						int gridSizeHeight = m_gridSize.Height;
						i = (i + gridSizeHeight - 1) / gridSizeHeight;		// round to snap point
						i *= gridSizeHeight;
					}
					if(scrollPosition.Y > i)
						scrollPosition.Y = i;
				}
				//horizontal
				if((TouchScrollDirection & ScrollDirection.Horizontal) != ScrollDirection.Horizontal || scrollPosition.X < 0)
					scrollPosition.X = 0;
				else
				{
					sz.Width -= m_viewOrigin.X;
					i = m_documentSize.Width;
					if(i > sz.Width)
						i -= sz.Width;
					if(m_snapMode == ScrollSnapMode.SnapToGrid)
					{
						int gridSizeWidth = m_gridSize.Width;
						i = (i + gridSizeWidth - 1) / gridSizeWidth;
						i *= gridSizeWidth;
					}
					if(scrollPosition.X > i)
						scrollPosition.X = i;
				}
			}
			return scrollPosition;
		}

		internal bool SetScrollPosition(Point value, ScrollType type)
		{
			Point scrollPosition = m_scrollPosition;
			if(SetScrollPosition(value, type == ScrollType.End || type == ScrollType.None))
			{
				OnTouchScroll(new UIScrollEventArgs(type, scrollPosition, m_scrollPosition));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets a new value of the scroll position with an animation.
		/// </summary>
		/// <param name="value">Scroll position</param>
		/// <param name="animationTime">Time [ms]</param>
		public virtual void SetScrollPosition(Point value, int animationTime)
		{
			if(m_scrollPosition == value)
				return;
			if(animationTime <= 0 || ElementContainer == null || !ElementContainer.Visible)
			{
				SetScrollPosition(value, ScrollType.None);
				return;
			}
			value = ValidateScrollPosition(value);
			if(m_scrollPosition != value)
			{
				Renvaren.UIElements.Internals.ScrollAnimationHelper animation = new Renvaren.UIElements.Internals.ScrollAnimationHelper((uint)animationTime);
				animation.AnimateElement(this, value);
				animation.DoAnimation();
			}
		}
		#endregion

		/// <exclude/>
		protected internal override void OnLostFocus()
		{
			Control ctl = ElementContainer;
			base.OnLostFocus();
			if(m_autoScrolling != null && ctl != null)
			{
				if(!ctl.Visible || ctl.Parent != null && !ctl.Parent.Visible)
					StopScroll();
			}
		}

		#region restore background
		internal override bool RestoreBackground(UIPaintEventArgs e, Point pos)
		{
			bool bDrawScrollers = base.RestoreBackground(e, pos);
			if(HasHorizontalScroller)
			{
                Rectangle bounds = m_horizontalScroller.Bounds;
                Point loc = bounds.Location;
				loc.Offset(pos.X, pos.Y);
				bDrawScrollers |= m_horizontalScroller.RestoreBackground(e, loc);
			}
			if(HasVerticalScroller)
			{
				Point loc = m_verticalScroller.Bounds.Location;
				loc.Offset(pos.X, pos.Y);
				bDrawScrollers |= m_verticalScroller.RestoreBackground(e, loc);
			}
			return bDrawScrollers;
		}
		#endregion
		#region Helper implementation
		// This function is the core for optimized scrolling
		private void ScrollDC()
		{
			Point pt = m_lastDrawPosition;
			pt.X -= m_scrollPosition.X;
			pt.Y -= m_scrollPosition.Y;
			if(pt.X == 0 && pt.Y == 0)
				return;
			UIElementControl ctl = ElementContainer;
			if(ctl == null || ctl.IsDisposed)
				return;
			if(!IsEnabledVisible || IsTemplate || !ctl.CanScroll)
				return;
			if(m_scrollHelper == null)
			{
				if(HasFlags(ElementInternalFlags.IsAnimating) || HasFlags(ElementInternalFlags.IsScrolling))
				{
					GetScrollHelper(true);
				}
				else
				{
					Invalidate();
					ctl.Update();
					return;
				}
			}

			ScrollHelper helper = m_scrollHelper;
			using (Graphics gCtl = ctl.CreateGraphics())
			{
				Renvaren.Drawing.VirtualBackBuffer bitmapScroll = helper.m_backBuffer;
				Rectangle rcScroll = helper.m_elementClip;
				rcScroll.Intersect(helper.m_clientRectInContainer);
				Rectangle rcCtl = rcScroll;

				if(helper.m_bUseScrollDC && !ctl.HasValidBackBuffer(helper.m_elementClip))
				{
					Rectangle rc = helper.m_elementClip;
					ctl.UpdateBackBuffer(bitmapScroll, ref rc);
				}
				else
				{
					Graphics g = bitmapScroll == null ? gCtl : ctl.GetBackBufferGraphics(bitmapScroll, helper.m_elementClip);
					Region rgSave = g.Clip;
					bool bNeedScrollers = HasFlags(ScrollViewFlags.HasScrollers);
					if(helper.m_roundedClipRegion != null)
						g.Clip = helper.m_roundedClipRegion;

					if(helper.m_bUseScrollDC)
					{
						if(pt.X == 0 || pt.Y == 0)	// this is safety guard, we will have flicker issue if we would use ScrollDC in both directions
						{
							UIPaintEventArgs ee = null;
							if(bNeedScrollers)
							{
								rcCtl = helper.m_elementClip;
								ee = new UIPaintEventArgs(g, rcCtl);
								m_backgroundWasRestored = RestoreBackground(ee, helper.m_elementRectInContainer.Location);
							}

							// only the rectangle between the corners makes sense to be scrolled
							Rectangle rcOut = rcScroll;
							if(Renvaren.UIElements.Internals.ScrollDCApi.ScrollDC(g, pt.X, pt.Y, rcScroll, rcScroll, out rcOut))
								rcScroll = rcOut;

							if(helper.m_fillColor.A != 0)
							{
								using(Brush brush = new SolidBrush(helper.m_fillColor))
								{
									g.FillRectangle(brush, rcScroll);
								}
							}
							if(bNeedScrollers)
							{
								SetFlags(ScrollViewFlags.DrawScrollers, false);
								helper.m_drawElement.DrawElement(new UIPaintEventArgs(g, rcScroll), helper.m_drawElementOrigin);
								SetFlags(ScrollViewFlags.DrawScrollers, true);
								DrawScrollers(ee, helper.m_elementRectInContainer.Location);
							}
							else
							{
								helper.m_drawElement.DrawElement(new UIPaintEventArgs(g, rcScroll), helper.m_drawElementOrigin);
							}
						}
						else
						{
							if(bNeedScrollers)
								rcScroll = rcCtl = helper.m_elementClip;

							if(helper.m_fillColor.A != 0)
							{
								using(Brush brush = new SolidBrush(helper.m_fillColor))
								{
									g.FillRectangle(brush, rcScroll);
								}
							}

							helper.m_drawElement.DrawElement(new UIPaintEventArgs(g, rcScroll), helper.m_drawElementOrigin);
						}
					}
					else
					{
						if(bNeedScrollers)
							rcScroll = rcCtl = helper.m_elementClip;

						if(helper.m_fillColor.A != 0)
						{
							using(Brush brush = new SolidBrush(helper.m_fillColor))
							{
								g.FillRectangle(brush, rcScroll);
							}
						}

						helper.m_drawElement.DrawElement(new UIPaintEventArgs(g, rcScroll), helper.m_drawElementOrigin);
					}
					g.Clip = rgSave;
					rgSave.Dispose();
				}
				// update screen buffer if needed
				if(gCtl != null && bitmapScroll != null)
					Renvaren.Drawing.GraphicsEx.DrawImageEx(gCtl, bitmapScroll.GetImage(ctl), rcCtl.X, rcCtl.Y, rcCtl);
			}
			helper = null;
		}

		internal ScrollHelper GetScrollHelper(bool bNeedRefresh)
		{
			if(m_scrollHelper == null)
			{
				m_scrollHelper = new ScrollHelper(this, bNeedRefresh);
			}
			return m_scrollHelper;
		}

		internal void CloseScrollHelper()
		{
			if(m_scrollHelper != null)
			{
				m_scrollHelper.Close();
				m_scrollHelper = null;
			}
			SetFlags(ElementInternalFlags.IsScrolling, false);
		}
		
		internal void StopScrollActivities()
		{
			if(m_autoScrolling != null)
				StopScroll();
			m_scrollHelper = null;
			SetFlags(ElementInternalFlags.IsScrolling, false);
		}
		#endregion
		#region scrollers
		private ScrollBars m_scrollBars = ScrollBars.Both;

		/// <summary>
		/// Gets or sets a value indicating whether the scroll bars are automatically hidden after scrolling
		/// </summary>
		[DefaultValue(true)]
		[Category("Behavior")]
		[DescriptionAttribute("Specifies whether the scroll bars are automatically hidden after scrolling")]
		public bool AutoHideScrollers
		{
			get { return (m_scrollViewFlags & ScrollViewFlags.AutoHideScrollers) == ScrollViewFlags.AutoHideScrollers; }
			set
			{
				if(SetFlags(ScrollViewFlags.AutoHideScrollers, value))
					UpdateScrollIndicators();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating if we can display scroll bars
		/// </summary>
		public ScrollBars ScrollBarsVisibility 
		{
			get{return m_scrollBars;}
			set
			{
				if(m_scrollBars != value)
				{			
					m_scrollBars = value;
					UpdateScrollIndicators();
					if((m_scrollBars & ScrollBars.Horizontal) == 0 && m_horizontalScroller != null)
					{
						m_horizontalScroller.Dispose();
						m_horizontalScroller = null;
					}
					if((m_scrollBars & ScrollBars.Vertical) == 0 && m_verticalScroller != null)
					{
						m_verticalScroller.Dispose();
						m_verticalScroller = null;
					}

				}
			}
		}

		/// <summary>
		/// Gets a value indicating if the horizontal scroll indicator is displayed
		/// </summary>
		public bool HasHorizontalScroller
		{
			get	{return m_horizontalScroller != null && m_horizontalScroller.ElementIsVisible;}
		}

		/// <summary>
		/// Gets a value indicating if the vertical scroll indicator is displayed
		/// </summary>
		public bool HasVerticalScroller
		{
			get	{return m_verticalScroller != null && m_verticalScroller.ElementIsVisible;}
		}

		/// <summary>
		/// Gets or sets the horizontal scroll bar
		/// </summary>
		public UIBaseScroller HorizontalScroller
		{
			get 
			{
				if(m_horizontalScroller == null && (m_scrollBars & ScrollBars.Horizontal) != 0)
				{
					if(m_snapMode == ScrollSnapMode.SnapToPage)
					{
                        m_horizontalScroller = new UIPageIndicator(this, Orientation.Horizontal) { Range = m_documentSize.Width };
					}
					else
					{
                        m_horizontalScroller = new UIScrollIndicator(this, Orientation.Horizontal) { Range = m_documentSize.Width };
					}
				}
				return m_horizontalScroller; 
			}
			set 
			{
				if((object)m_horizontalScroller != (object)value)
				{
					m_horizontalScroller = value;
					if(m_horizontalScroller != null)
					{
						m_horizontalScroller.Orientation = Orientation.Horizontal;
						m_horizontalScroller.SetContainer(null, this);
					}
					UpdateScrollIndicators();
				}
			}
		}

		/// <summary>
		/// Gets or sets the vertical scroll bar
		/// </summary>
		public UIBaseScroller VerticalScroller
		{
			get 
			{
				if(m_verticalScroller == null && (m_scrollBars & ScrollBars.Vertical) != 0)
				{
					m_verticalScroller = new UIScrollIndicator(this, Orientation.Vertical) { Range = m_documentSize.Height };
				}
				return m_verticalScroller; 
			}
			set 
			{
				if((object)m_verticalScroller != (object)value)
				{
					m_verticalScroller = value;
					if(m_verticalScroller != null)
					{
						m_verticalScroller.Orientation = Orientation.Vertical;
						m_verticalScroller.SetContainer(null, this);
					}
					UpdateScrollIndicators();
				}
			}
		}

		/// <summary>
		/// Gets the area of the scroller in the supplied orientation
		/// </summary>
		/// <returns>A rectangle defining the area of the scroller</returns>
		public virtual Rectangle GetScrollerRectangle(Orientation scroller)
		{
            int offset = BorderOffset;
            Size sz = Size;
            Thickness p = Padding;
            if(scroller == Orientation.Horizontal)
				return new Rectangle(offset + p.Left, offset, sz.Width - 2 * offset - p.Horizontal, sz.Height - 2 * offset);
			return new Rectangle(offset, offset + p.Top, sz.Width - 2 * offset, sz.Height - 2 * offset - p.Vertical);
		}

		/// <summary>
		/// Updates scroll indicators based on the current scroll position and size.
		/// </summary>
		internal bool UpdateScrollIndicators()
		{
			if(m_scrollBars == ScrollBars.None && !HasFlags(ScrollViewFlags.HasScrollers))
				return false;			// no change
			if(IsLayoutSuspended || !HasFlags(ElementInternalFlags.StyleInitialized))
				return false;		// release unsafe call on destroyed handle
			UIElementControl c = ElementContainer;
			bool bHorizontal = false;
			bool bVertical = false;
			bool bVupdate = false;
			bool bHupdate = false;
			bool bAll = !IsScrolling;

			if(m_autoHideTimer != null && m_autoHideTimer.Enabled)
				m_autoHideTimer.Enabled = false;

			if(m_scrollBars != ScrollBars.None)
			{
				Size content = ContentSize;

				// determine our scrollers' states
				if((m_scrollBars & ScrollBars.Horizontal) != 0)
					bHorizontal = (m_documentSize.Width > content.Width) && (m_scrollBars & ScrollBars.Horizontal) != 0;
				if((m_scrollBars & ScrollBars.Vertical) != 0)
					bVertical = (m_documentSize.Height > content.Height) && (m_scrollBars & ScrollBars.Vertical) != 0;

				if(AutoHideScrollers)
				{
					if(IsAnimating || m_autoScrolling == null)
						bHorizontal = bVertical = false;
					else if(m_autoScrolling != null)
					{
						if(!m_autoScrolling.HasHorizontalScroll)
							bHorizontal = false;
						if(!m_autoScrolling.HasVerticalScroll)
							bVertical = false;
					}
					else if(IsAnimating || m_autoScrolling == null || !m_autoScrolling.IsScrolling)
						bHorizontal = bVertical = false;
				}
			}
			if(c != null)
				c.PaintLocked = true;	// lock painting to avoid bad drawing
			if(!bHorizontal && HasHorizontalScroller)
			{
				HorizontalScroller.Visible = false;
				bHupdate = true;
			}
			if(!bVertical && HasVerticalScroller)
			{
				VerticalScroller.Visible = false;
				bVupdate = true;
			}
			
			SetFlags(ScrollViewFlags.HasScrollers, bVertical || bHorizontal);
			if(HasFlags(ScrollViewFlags.HasScrollers))
			{
				int v = 0;
				int h = 0;
				//adjust the lengths
				if(bVertical && bHorizontal)
				{
					h = HorizontalScroller.Size.Height;
					v = VerticalScroller.Size.Width;
				}
				if(bHorizontal)
				{
					UIBaseScroller su = HorizontalScroller;
					su.Range = m_documentSize.Width;
					su.Position = m_scrollPosition.X;
					su.Margin = new Thickness(su.Margin) { Right = su.Margin.Left + v };
					su.SetFlags(ElementInternalFlags.RecalculateBounds, true);
					su.Visible = true;
					bHupdate = true;
				}
				if(bVertical)
				{
					UIBaseScroller su = VerticalScroller;
					su.Range = m_documentSize.Height;
					su.Position = m_scrollPosition.Y;
					su.Margin = new Thickness(su.Margin) { Bottom = su.Margin.Top + h };
					su.SetFlags(ElementInternalFlags.RecalculateBounds, true);
					su.Visible = true;
					bVupdate = true;
				}
			}
			if(c != null)
			{
				bool bChanged = false;
				//update parent
				c.PaintLocked = false;
				if(bVupdate && m_verticalScroller != null)
				{
					m_verticalScroller.SetPosition(this, bAll);
					bChanged = true;
				}
				if(bHupdate && m_horizontalScroller != null)
				{
					m_horizontalScroller.SetPosition(this, bAll);
					bChanged = true;
				}


				return bChanged;
			}
			return false;
		}
		#endregion
		#region private helpers
		private void StartAutohideScrollerTimer()
		{
			if(HasVerticalScroller || HasHorizontalScroller)
			{
				if(m_autoHideTimer == null)
				{
					m_autoHideTimer = new Timer();
					m_autoHideTimer.Interval = 1000;
					m_autoHideTimer.Tick += new EventHandler(OnAutoHideTimer);
				}
				m_autoHideTimer.Enabled = true;
			}
		}

		private void OnAutoHideTimer(object sender, EventArgs e)
		{
			HideAutoScrollers();
		}
		#endregion
		Timer m_autoHideTimer;
		internal void HideAutoScrollers()
		{
			if(m_autoHideTimer != null)
				m_autoHideTimer.Enabled = false;
			if(UpdateScrollIndicators())
				ElementContainer.Update();
		}

		#region flags
		internal bool SetFlags(ScrollViewFlags flag, bool bSet)
		{
			if(HasFlags(flag) == bSet)
				return false;
			if(bSet)
				m_scrollViewFlags |= flag;
			else
				m_scrollViewFlags &= ~flag;
			return true;
		}

		internal bool HasFlags(ScrollViewFlags flag)
		{
			return (m_scrollViewFlags & flag) == flag;
		}
		#endregion
	}
}
