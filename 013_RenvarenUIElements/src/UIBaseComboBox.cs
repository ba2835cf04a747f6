/*
 * Implements a combo box drawn inside the element framework from two child elements: a content
 * element on the left and a triangle arrow button on the right, plus a drop-down control shown in
 * a popup window. Subclasses supply both the content and the drop-down control through the
 * CreateContentElement and CreateDropDownContent factories, and each is built the first time it is
 * read. SetSizes keeps the arrow width equal to the content height, capped at a DPI-scaled
 * maximum. Mouse, Enter-key and popup-deactivation paths all go through the DroppedDown setter,
 * which raises the cancelable and notification events and places the popup near the control on
 * screen. Size, layout, position and alignment changes re-place the popup while it is open.
 */
using System;
using Renvaren.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	public class UIBaseComboBox : UIControl
	{
		/// <summary>
		/// Each child field below stays null until its property getter first builds it, and Dispose
		/// clears them all.
		/// </summary>
		private UIBaseComboBox.UIArrowElement _ArrowElement;
		private PopupWindow _DropDownPopup;
		private UIControl _ContentElement;
		private UIControl _DropDownContent;
		private UIElementControl _DropDownContainer;
		private DropDownPosition _DropDownPosition;
		private DropDownAlign _DropDownAlign;
		/// <summary>
		/// Starts in DropDownList mode, where the whole control behaves as one button. In DropDown
		/// mode, mouse and key input is routed to the content element.
		/// </summary>
		private UIComboBoxStyle _DropDownStyle = UIComboBoxStyle.DropDownList;
		/// <summary>
		/// Applied as the layout size in SetDefaultAppearance. The DefaultSize property returns its
		/// own separate value.
		/// </summary>
		private static Size m_defaultComboBoxSize = new Size(120, 20);
		private static Thickness m_defaultComboBoxPadding = new Thickness(2, 0, 0, 0);
		/// <summary>
		/// Upper limit for the arrow width, which otherwise equals the content height. At 100%
		/// scaling a 40-pixel-high content area gets a 30-pixel arrow.
		/// </summary>
		private int m_maxArrowElementWidth = Constants.DPIScaleX(30);
		/// <summary>
		/// Arrow button child. It paints a triangle image in the colour of the owning combo box
		/// text and keeps a pressed flag that mouse handling uses to decide whether to open the
		/// drop-down.
		/// </summary>
		[DesignTimeVisible(false)]
		public class UIArrowElement : UIElement
		{
			private Color _TriangleColor = Color.Black;
			public Color TriangleColor
			{
				get
				{
					return this._TriangleColor;
				}
				set
				{
					// An empty colour is stored as Transparent, and OnPaint later resolves alpha 0
					// to the parent's fore colour or ControlText.
					if (value.IsEmpty)
					{
						value = Color.Transparent;
					}
					if (value != this._TriangleColor)
					{
						this._TriangleColor = value;
						this.ResetTriangleBmp();
					}
				}
			}
			public UIArrowElement()
			{
			}
			/// <summary>
			/// Clears the cached image in every state background that has one, so the next OnPaint
			/// regenerates the triangle at the current colour and size. The style is cloned first
			/// so these changes act on this element's own copy.
			/// </summary>
			public void ResetTriangleBmp()
			{
				base.CloneElementStyle();
				for (ElementState elementState = ElementState.Normal; elementState < ElementState.ElementStateNumber; elementState++)
				{
					if (base.HasStateBackground(elementState))
					{
						UIBrush stateBackground = base.GetStateBackground(elementState);
						if (stateBackground.Image != null)
						{
							stateBackground.Image = null;
						}
					}
				}
			}
			public bool IsPressed
			{
				get
				{
					return base.HasFlags(ElementInternalFlags.Pressed);
				}
				set
				{
					// Invalidates only when SetFlags reports that the flag actually changed, so
					// repeated mouse moves cause no extra repaint.
					if (base.SetFlags(ElementInternalFlags.Pressed, value))
					{
						base.Invalidate();
					}
				}
			}
			protected internal override void OnPaintBackground(UIPaintEventArgs e, Point p)
			{
			}
			/// <summary>
			/// Picks a state brush and, if that brush has no image yet, builds a triangle image
			/// sized to half the element width rounded up. For example, a width of 23 gives
			/// (23+1)&gt;&gt;1 = 12. The parent is cast to UIBaseComboBox, so this element must be
			/// hosted by a combo box or the cast throws.
			/// </summary>
			protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
			{
				ElementState elementState = ElementState.Normal;
				UIBrush uIBrush;
				if (!base.IsEnabledVisible)
				{
					elementState = ElementState.Disabled;
					// The Disabled brush is created on demand, so a disabled triangle always has a
					// brush to draw with.
					uIBrush = base.GetStateBackground(elementState);
					if (uIBrush == null)
					{
						uIBrush = base.SetBackground(elementState);
					}
					if (uIBrush.Image == null)
					{
						// When disabled, the parent's fore colour is used directly and is not
						// stored, so the enabled colour survives.
						Color foreColor = this._TriangleColor;
						if (base.Parent != null)
						{
							foreColor = ((UIBaseComboBox)base.Parent).ActualDrawObjects.m_foreColor;
						}
						uIBrush.SetTriangelImage(foreColor, base.Width + 1 >> 1);
					}
				}
				else
				{
					if (this.IsPressed)
					{
						elementState = ElementState.Pressed;
					}
					// Falls back from Pressed to the Normal state brush and then to
					// NormalBackground, so a brush always exists at the draw call.
					uIBrush = base.GetStateBackground(elementState);
					if (uIBrush == null && elementState != ElementState.Normal)
					{
						uIBrush = base.GetStateBackground(ElementState.Normal);
					}
					if (uIBrush == null)
					{
						uIBrush = base.NormalBackground;
					}
					if (uIBrush.Image == null)
					{
						// A transparent colour is resolved once and written back into
						// _TriangleColor. Later paints reuse that colour until TriangleColor is
						// set again.
						if (this._TriangleColor.A == 0)
						{
							if (base.Parent != null)
							{
								this._TriangleColor = ((UIBaseComboBox)base.Parent).ActualDrawObjects.m_foreColor;
							}
							if (this._TriangleColor.A == 0)
							{
								this._TriangleColor = SystemColors.ControlText;
							}
						}
						uIBrush.SetTriangelImage(this._TriangleColor, base.Width + 1 >> 1);
					}
				}
				uIBrush.Draw(e.Graphics, base.Bounds, e.ClipRectangle, Point.Empty, base.RoundedCornerStyles, base.RoundedCornerRadius);
			}
			protected internal override void OnMouseMove(UIMouseEventArgs e)
			{
				// The container location is mapped into the parent's content coordinates so it can
				// be compared with this element's Bounds.
				Point point = base.Parent.ContentFromContainer(e.ContainerLocation);
				this.IsPressed = base.Bounds.Contains(point);
			}
			/// <summary>
			/// Gives the arrow a Highlight-coloured background in the pressed state. Other states
			/// keep whatever the appearance already holds.
			/// </summary>
			internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
			{
				UIBrush uIBrush;
				if ((uIBrush = p.GetBackground(ElementState.Pressed)) == null)
				{
					p.SetBackground(ElementState.Pressed, uIBrush = new UIBrush(-1, -1));
				}
				uIBrush.BackColor = SystemColors.Highlight;
			}
		}
		public UIBaseComboBox()
		{
			// Sets all three flags in one call.
			base.SetFlags(ElementInternalFlags.MakeDesignData | ElementInternalFlags.ResetMouseOffsets | ElementInternalFlags.Cursors, true);
		}
		/// <summary>
		/// The base is disposed first, then any children this control created. The fields are
		/// nulled whether or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				if (this._ArrowElement != null)
				{
					this._ArrowElement.Dispose();
				}
				if (this._ContentElement != null)
				{
					this._ContentElement.Dispose();
				}
				// The drop-down content is disposed directly only when no drop-down container was
				// ever built around it. Otherwise it is left to the container and popup disposed
				// below.
				if (this._DropDownContent != null && this._DropDownContainer == null)
				{
					this._DropDownContent.Dispose();
				}
				if (this._DropDownPopup != null)
				{
					this._DropDownPopup.Dispose();
				}
			}
			this._ArrowElement = null;
			this._ContentElement = null;
			this._DropDownContent = null;
			this._DropDownContainer = null;
			this._DropDownPopup = null;
		}
		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(120, 23);
			}
		}
		/// <summary>
		/// Scaling goes through the ContentElement and DropDownContent getters, which build the
		/// children if needed, so both factories must return an element here.
		/// </summary>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
			this.ContentElement.Scale(factor, specified);
			this.DropDownContent.Scale(factor, specified);
		}
		/// <summary>
		/// Built on first read as a right-aligned, full-height element whose width is the content
		/// height capped at m_maxArrowElementWidth. For example, a 21-pixel height gives a 21×21
		/// arrow.
		/// </summary>
		public UIBaseComboBox.UIArrowElement ArrowElement
		{
			get
			{
				if (this._ArrowElement == null)
				{
					int arrowWidth = base.ContentSize.Height;
					if (arrowWidth > this.m_maxArrowElementWidth)
					{
						arrowWidth = this.m_maxArrowElementWidth;
					}
					this.ArrowElement = new UIBaseComboBox.UIArrowElement
					{
						Layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, 0, 0, 0, 0, arrowWidth, base.ContentSize.Height)
					};
				}
				return this._ArrowElement;
			}
			set
			{
				// Replacing the arrow disposes the previous one, attaches the new one to this
				// control's container and copies the current disabled state onto it.
				if (this._ArrowElement != value)
				{
					if (this._ArrowElement != null)
					{
						this._ArrowElement.Dispose();
					}
					this._ArrowElement = value;
					if (this._ArrowElement != null)
					{
						this._ArrowElement.SetContainer(base.ElementContainer, this);
						this._ArrowElement.SetFlags(ElementInternalFlags.ParentDisabled, !this.Enabled);
					}
				}
			}
		}
		/// <summary>
		/// Forwards to the arrow element, creating it if needed, and repaints the whole control
		/// when the colour changes.
		/// </summary>
		public Color TriangleColor
		{
			get
			{
				return this.ArrowElement.TriangleColor;
			}
			set
			{
				if (this.ArrowElement.TriangleColor != value)
				{
					this.ArrowElement.TriangleColor = value;
					base.Invalidate();
				}
			}
		}
		/// <summary>
		/// The reset is pushed down to the content element only when a container exists, because
		/// reading ContentElement builds the child.
		/// </summary>
		public override void ResetForeColor()
		{
			if (base.ElementContainer != null)
			{
				this.ContentElement.ResetForeColor();
			}
			base.ResetForeColor();
		}
		public override void ResetFont()
		{
			if (base.ElementContainer != null)
			{
				this.ContentElement.ResetFont();
			}
			base.ResetFont();
		}
		public override Alignment TextAlignment
		{
			get
			{
				return base.TextAlignment;
			}
			set
			{
				base.TextAlignment = value;
				// The alignment is copied to the content element except while the base is applying
				// fonts or colours, which the flag check detects.
				if (!this.HasFlags(ElementInternalFlags.InSetFonts | ElementInternalFlags.InSetColors | ElementInternalFlags.DrawTextShadow) && this._ContentElement != null && this._ContentElement != null)
				{
					this._ContentElement.TextAlignment = value;
				}
			}
		}
		/// <summary>
		/// Built on first read from CreateContentElement. A non-default TextAlignment is copied
		/// onto the new element.
		/// </summary>
		public UIControl ContentElement
		{
			get
			{
				if (this._ContentElement == null)
				{
					this.ContentElement = this.CreateContentElement();
					if (this.TextAlignment != (Alignment)AlignmentDefault.Default)
					{
						this.ContentElement.TextAlignment = this.TextAlignment;
					}
				}
				return this._ContentElement;
			}
			set
			{
				// The old content is hidden before it is disposed. The new one is registered as a
				// template of this control, clipped to its area and locked against designer and
				// size changes. It is then given the disabled state, layout and alignment before
				// being attached to the container.
				if (this._ContentElement != value)
				{
					if (this._ContentElement != null)
					{
						this._ContentElement.Visible = false;
						this._ContentElement.Dispose();
					}
					this._ContentElement = value;
					if (this._ContentElement != null)
					{
						this._ContentElement.RegisterAsTemplate(this);
						this._ContentElement.ClipContentArea = true;
						this._ContentElement.SetFlags(ElementInternalFlags.InSetSizes | ElementInternalFlags.DesignerLocked, ElementInternalFlags.InSetSizes | ElementInternalFlags.DesignerLocked);
						this._ContentElement.SetFlags(ElementInternalFlags.ParentDisabled, !this.Enabled);
						this.SetSizes();
						if (this._ContentElement != null)
						{
							this._ContentElement.TextAlignment = this.TextAlignment;
						}
						if (this._ContentElement.Parent != this)
						{
							this._ContentElement.SetContainer(base.ElementContainer, this);
						}
					}
				}
			}
		}
		public UIControl DropDownContent
		{
			get
			{
				if (this._DropDownContent == null)
				{
					this.DropDownContent = this.CreateDropDownContent();
				}
				return this._DropDownContent;
			}
			// OnDropDownContentChanging can veto the change. If accepted, an existing drop-down
			// container is re-pointed at the new control.
			set
			{
				if (value != this._DropDownContent && this.OnDropDownContentChanging())
				{
					this._DropDownContent = value;
					if (this._DropDownContainer != null)
					{
						this._DropDownContainer.UIControl = this._DropDownContent;
					}
					this.OnDropDownContentChanged();
				}
			}
		}
		/// <summary>
		/// Built on first read around the drop-down content, starting hidden, together with the
		/// PopupWindow that shows it. Returns null while there is no drop-down content, and then
		/// DroppedDown cannot open anything.
		/// </summary>
		protected virtual UIElementControl DropDownContainer
		{
			get
			{
				if (this._DropDownContainer == null)
				{
					UIControl dropDownContent = this.DropDownContent;
					if (dropDownContent == null)
					{
						return null;
					}
					this._DropDownContainer = new UIElementControl(dropDownContent)
					{
						Visible = false
					};
					// While the drop-down is open the container holds mouse capture, so clicks
					// anywhere arrive here. OnContainerMouseDown closes the drop-down for clicks
					// outside its client area.
					this._DropDownContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnContainerMouseDown);
					this._DropDownPopup = new PopupWindow(this._DropDownContainer, base.ElementContainer);
					// Losing activation, for example when another window is clicked, closes the
					// drop-down.
					this._DropDownPopup.Deactivated += new EventHandler(this.OnPopupDeactivated);
				}
				return this._DropDownContainer;
			}
		}
		private void OnPopupDeactivated(object sender, EventArgs e)
		{
			this.DroppedDown = false;
		}
		/// <summary>
		/// Reports open only when the popup exists and is visible.
		/// </summary>
		public bool DroppedDown
		{
			get
			{
				return this._DropDownPopup != null && this._DropDownPopup.Visible;
			}
			set
			{
				// Setting the current value does nothing. Otherwise the order is: build the
				// container, flush pending painting, raise the cancelable DroppingDown or
				// DropDownClosing event, and then show or hide the popup. DropDown or
				// DropDownClosed is raised last.
				if (value != this.DroppedDown)
				{
					// Read before any event so the popup exists by the time Show is called.
					UIElementControl dropDownContainer = this.DropDownContainer;
					bool droppedDown = value;
					CancelEventArgs e = new CancelEventArgs();
		
					if (!base.IsLayoutSuspended)
					{
						base.ElementContainer.Update();
					}
					if (droppedDown)
					{
						this.OnDroppingDown(e);
					}
					else
					{
						this.OnDropDownClosing(e);
					}
					if (!e.Cancel)
					{
						if (dropDownContainer != null)
						{
							if (droppedDown)
							{
								// The bounds are computed before Show so the popup appears at its
								// final place.
								this.RecalculateDropDownBounds(this._DropDownPosition);
								this._DropDownPopup.Show();
								dropDownContainer.Capture = true;
							}
							else
							{
								// On close the arrow is released and focus inside the popup is
								// cleared. Focus then returns to the combo box after
								// DropDownClosed is raised.
								if (this._ArrowElement != null)
								{
									this._ArrowElement.IsPressed = false;
								}
								this._DropDownPopup.Hide();
								dropDownContainer.Capture = false;
								if (this._DropDownContainer != null)
								{
									this._DropDownContainer.SetFocusedElement(null);
								}
							}
							if (droppedDown)
							{
								this.OnDropDown(EventArgs.Empty);
							}
							else
							{
								this.OnCloseUp(EventArgs.Empty);
								base.Focus();
							}
						}
					}
				}
			}
		}
		public DropDownPosition DropDownPosition
		{
			get
			{
				return this._DropDownPosition;
			}
			set
			{
				// Changing the position or alignment while open re-places the popup immediately.
				// Otherwise the new value takes effect at the next open.
				if (value != this._DropDownPosition)
				{
					this._DropDownPosition = value;
					if (this.DroppedDown)
					{
						this.RecalculateDropDownBounds(this._DropDownPosition);
					}
				}
			}
		}
		public DropDownAlign DropDownAlign
		{
			get
			{
				return this._DropDownAlign;
			}
			set
			{
				if (value != this._DropDownAlign)
				{
					this._DropDownAlign = value;
					if (this.DroppedDown)
					{
						this.RecalculateDropDownBounds(this._DropDownPosition);
					}
				}
			}
		}
		/// <summary>
		/// Each add and remove accessor of these events runs under a lock because of
		/// MethodImplOptions.Synchronized.
		/// </summary>
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event CancelEventHandler DroppingDown;
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EventHandler DropDown;
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event CancelEventHandler DropDownClosing;
		[method: MethodImpl(MethodImplOptions.Synchronized)]
		public event EventHandler DropDownClosed;
		public UIComboBoxStyle DropDownStyle
		{
			get
			{
				return this._DropDownStyle;
			}
			set
			{
				if (this._DropDownStyle != value)
				{
					this._DropDownStyle = value;
					this.OnDropDownStyleChanged();
				}
			}
		}
		/// <summary>
		/// The base versions return null. Subclasses override these two factories to supply the
		/// editor and the drop-down list.
		/// </summary>
		protected virtual UIControl CreateContentElement()
		{
			return null;
		}
		protected virtual UIControl CreateDropDownContent()
		{
			return null;
		}
		protected virtual bool OnDropDownContentChanging()
		{
			return true;
		}
		/// <summary>
		/// Passes the combo box's DataSource to a newly assigned drop-down control, but only when
		/// one is set.
		/// </summary>
		protected virtual void OnDropDownContentChanged()
		{
			if (this._DropDownContent != null && this._DropDownContent != null && base.DataSource != null)
			{
				this._DropDownContent.DataSource = base.DataSource;
			}
		}
		protected virtual void OnDroppingDown(CancelEventArgs args)
		{
			if (this.DroppingDown != null)
			{
				this.DroppingDown(this, args);
			}
		}
		protected virtual void OnDropDown(EventArgs args)
		{
			if (this.DropDown != null)
			{
				this.DropDown(this, args);
			}
		}
		protected virtual void OnDropDownClosing(CancelEventArgs args)
		{
			if (this.DropDownClosing != null)
			{
				this.DropDownClosing(this, args);
			}
		}
		protected virtual void OnCloseUp(EventArgs args)
		{
			if (this.DropDownClosed != null)
			{
				this.DropDownClosed(this, args);
			}
		}
		protected virtual void OnDropDownStyleChanged()
		{
		}
		/// <summary>
		/// Places the popup in screen coordinates next to the control, inside the working area of
		/// the screen under its top-left corner. For example, at screen point (100,700) with height
		/// 23, border 1, popup height 200 and a working-area bottom of 860, Bottom gives y = 722.
		/// That would overflow, so y becomes 860−200 = 660.
		/// </summary>
		private void RecalculateDropDownBounds(DropDownPosition dropDownPos)
		{
			if (this._DropDownContainer == null || this._DropDownPopup == null)
			{
				return;
			}
			Point loc = base.ElementToContainer().Location;
			Point pt = base.ElementContainer.PointToScreen(loc);
			Rectangle workingArea = Screen.FromPoint(pt).WorkingArea;
			int height = this._DropDownContainer.Height;
			int width = this._DropDownContainer.Width;
			// For a popup above or below with Left or Right alignment, a drop-down narrower than
			// the combo box has its content widened by the difference. An 80-pixel list under a
			// 120-pixel box grows by 40.
			if (this._DropDownContent != null && width < base.Width && this.DropDownPosition != DropDownPosition.Left && this.DropDownPosition != DropDownPosition.Right && (this.DropDownAlign == DropDownAlign.Left || this.DropDownAlign == DropDownAlign.Right))
			{
				this._DropDownContent.Width = this._DropDownContent.Width + (base.Width - width);
			}
			switch (dropDownPos)
			{
			case DropDownPosition.Bottom:
			{
				int x = this.AlignPosition(this.DropDownAlign, pt.X, base.Width, width, workingArea.Left, workingArea.Right);
				// The border thickness is subtracted so the popup overlaps the combo box's bottom
				// border by that amount.
				int y = pt.Y + base.Height - this.BorderThickness;
				if (y + height > workingArea.Bottom)
				{
					y = workingArea.Bottom - height;
				}
				this._DropDownPopup.Location = new Point(x, y);
				break;
			}
			case DropDownPosition.Top:
			{
				int x = this.AlignPosition(this.DropDownAlign, pt.X, base.Width, width, workingArea.Left, workingArea.Right);
				int y = pt.Y - height + this.BorderThickness;
				if (y < workingArea.Top)
				{
					y = workingArea.Top;
				}
				this._DropDownPopup.Location = new Point(x, y);
				break;
			}
			case DropDownPosition.Right:
			{
				int y = this.AlignPosition(this.DropDownAlign, pt.Y, base.Height, height, workingArea.Top, workingArea.Bottom);
				int x = pt.X + base.Width;
				if (x + width > workingArea.Right)
				{
					x = workingArea.Right - width;
				}
				this._DropDownPopup.Location = new Point(x, y);
				break;
			}
			case DropDownPosition.Left:
			{
				int y = this.AlignPosition(this.DropDownAlign, pt.Y, base.Height, height, workingArea.Top, workingArea.Bottom);
				int x = pt.X - width;
				if (x < workingArea.Left)
				{
					x = workingArea.Left;
				}
				this._DropDownPopup.Location = new Point(x, y);
				break;
			}
			// Auto chooses Top only when Bottom would overflow and Top fits, and otherwise uses
			// Bottom. With the numbers above, 700+23+200 = 923 > 860 and 700−200 ≥ top, so Top
			// gives y = 700−200+1 = 501. The recursive call also sets the size, which is why this
			// case returns.
			case DropDownPosition.Auto:
				if (pt.Y + base.Height + height >  workingArea.Bottom && pt.Y - height >= workingArea.Top)
				{
					this.RecalculateDropDownBounds(DropDownPosition.Top);
					return;
				}
				this.RecalculateDropDownBounds(DropDownPosition.Bottom);
				return;
			}
			// The popup always takes the container's current size after placement.
			this._DropDownPopup.Size = this._DropDownContainer.Size;
		}
		/// <summary>
		/// Computes the popup's start coordinate along one axis. Left/Top and Right/Bottom each
		/// fall back to the other when their edge would leave the area. For example, with Left, pos
		/// 1800, size 200 and right edge 1920, the popup is pushed back to 1720. With Right, pos
		/// 100, combo 120 and size 200, its right edge is lined up at 100+120−200 = 20.
		/// </summary>
		private int AlignPosition(DropDownAlign align, int pos, int comboSize, int dropDownSize, int parentLeft, int parentRight)
		{
			switch (align)
			{
			case DropDownAlign.Left:
			case DropDownAlign.Top:
				if (pos < parentLeft && pos + dropDownSize <= parentRight)
				{
					return this.AlignPosition(DropDownAlign.Right, pos, comboSize, dropDownSize, parentLeft, parentRight);
				}
				if (pos + dropDownSize > parentRight)
				{
					if (parentRight - dropDownSize > parentLeft)
					{
						return parentRight - dropDownSize;
					}
					return parentLeft;
				}
				else
				{
					return pos;
				}
			case DropDownAlign.Right:
			case DropDownAlign.Bottom:
				if (pos + dropDownSize > parentRight)
				{
					return this.AlignPosition(DropDownAlign.Left, pos, comboSize, dropDownSize, parentLeft, parentRight);
				}
				if (pos + comboSize - dropDownSize > parentLeft)
				{
					return pos + comboSize - dropDownSize;
				}
				return parentLeft;
			case DropDownAlign.Center:
				return pos + (comboSize - dropDownSize) / 2;
			case DropDownAlign.ParentCenter:
				return parentLeft + (parentRight - dropDownSize) / 2;
			default:
				return pos;
			}
		}
		/// <summary>
		/// Paints the arrow first and then the content, with the arrow's bounds shifted by the
		/// paint origin. The control's own background is painted by the base class.
		/// </summary>
		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			Point location = rect.Location;
			UIBaseComboBox.UIArrowElement arrowElement = this.ArrowElement;
			if (arrowElement != null && arrowElement.ElementIsVisible)
			{
				Rectangle bounds = arrowElement.Bounds;
				bounds.Offset(rect.X, rect.Y);
				arrowElement.DrawElement(e, bounds.Location);
			}
			UIControl contentElement = this.ContentElement;
			if (contentElement != null && contentElement.ElementIsVisible)
			{
				contentElement.DrawElement(e, location);
			}
		}
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// Only children that already exist are moved to the new container, so a parent change
			// never builds them.
			if (base.ElementContainer != null)
			{
				if (this._ContentElement != null)
				{
					this._ContentElement.SetContainer(base.ElementContainer, this);
				}
				if (this._ArrowElement != null)
				{
					this._ArrowElement.SetContainer(base.ElementContainer, this);
				}
			}
		}
		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);
			if (this._ContentElement != null)
			{
				this._ContentElement.DataSource = base.DataSource;
			}
			if (this._DropDownContent != null)
			{
				this._DropDownContent.DataSource = base.DataSource;
			}
		}
		/// <summary>
		/// Gives the content element a stretch layout that holds arrowWidth in one of its offsets
		/// and pins the arrow to the right at that width. The arrow's triangle bitmap is rebuilt
		/// only when its size actually changed.
		/// </summary>
		private void SetSizes()
		{
			int arrowWidth = base.ContentSize.Height;
			if (arrowWidth > this.m_maxArrowElementWidth)
			{
				arrowWidth = this.m_maxArrowElementWidth;
			}
			if (this._ContentElement != null)
			{
				this._ContentElement.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, arrowWidth, 0, 0, 0);
				this._ContentElement.SetFlags(ElementInternalFlags.RecalculateBounds, true);
			}
			if (this._ArrowElement != null)
			{
				Size size = this._ArrowElement.Size;
				this._ArrowElement.m_layout = new ElementLayout(HAlignment.Right, VAlignment.Stretch, 0, 0, 0, 0, arrowWidth, base.ContentSize.Height);
				this._ArrowElement.SetFlags(ElementInternalFlags.RecalculateBounds, true);
				if (size != this._ArrowElement.Size)
				{
					this._ArrowElement.ResetTriangleBmp();
				}
			}
		}
		protected override void OnResize(Size newCtrlSize)
		{
			this.SetSizes();
			// While the drop-down is open, the popup follows the control after a resize or layout
			// update.
			if (this._DropDownContainer != null && this.DroppedDown)
			{
				this.RecalculateDropDownBounds(this._DropDownPosition);
			}
		}
		internal protected override void OnLayoutUpdated()
		{
			base.OnLayoutUpdated();
			this.SetSizes();
			if (this._DropDownContainer != null && this.DroppedDown)
			{
				this.RecalculateDropDownBounds(this._DropDownPosition);
			}
		}
		private void OnContainerMouseDown(object sender, MouseEventArgs e)
		{
			// Coordinates are in the container's client space. Any press outside it, received
			// through mouse capture, closes the drop-down.
			if (!this.DropDownContainer.ClientRectangle.Contains(new Point(e.X, e.Y)))
			{
				this.DroppedDown = false;
			}
		}
		/// <summary>
		/// Remembers which element received the mouse press so move and up events go to the same
		/// element. It is reset on every mouse up.
		/// </summary>
		private UIElement m_activeElement;
		protected internal override void OnMouseDown(UIMouseEventArgs e)
		{
			this.m_activeElement = null;
			// In DropDownList mode the control itself is the target, and the arrow shows as
			// pressed for the whole press.
			if (this._DropDownStyle == UIComboBoxStyle.DropDownList)
			{
				this.m_activeElement = this;
				base.OnMouseDown(e);
				this.ArrowElement.IsPressed = true;
				base.Capture = true;
				return;
			}
			Rectangle rectangle = this.ElementContainer.ElementBounds(this.ContentElement);
			Rectangle rectangle2 = this.ElementContainer.ElementBounds(this.ArrowElement);
			// In DropDown mode the content element takes the press unless it is marked
			// TransparentMouse. Otherwise the press goes to the arrow if the pointer is over it. A
			// press over neither sets no target and no capture.
			if (!this.ContentElement.HasFlags(ElementInternalFlags.TransparentMouse) && rectangle.Contains(e.ContainerLocation))
			{
				this.m_activeElement = this.ContentElement;
			}
			else
			{
				if (this._ArrowElement != null && rectangle2.Contains(e.ContainerLocation))
				{
					this.m_activeElement = this.ArrowElement;
					this.ArrowElement.IsPressed = true;
				}
			}
			if (this.m_activeElement != null)
			{
				this.m_activeElement.OnMouseDown(e);
				base.Capture = true;
			}
		}
		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if (this.m_activeElement != null)
			{
				// The arrow stays pressed only while the pointer remains over the control, or over
				// the arrow itself, so dragging off and releasing does not open the list.
				if (this.m_activeElement == this && this._DropDownStyle == UIComboBoxStyle.DropDownList)
				{
					this.ArrowElement.IsPressed = e.MouseInElement(this);
				}
				else
				{
					if (this.m_activeElement == this.ArrowElement)
					{
						this.ArrowElement.IsPressed = e.MouseInElement(this.ArrowElement);
					}
					this.m_activeElement.OnMouseMove(e);
					return;
				}
			}
			base.OnMouseMove(e);
		}
		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			base.Capture = false;
			// A cancelled mouse up only brings the arrow's pressed look back in line with whether
			// the drop-down is open.
			if (e.EventCanceled)
			{
				if (!this.DroppedDown)
				{
					this.ArrowElement.IsPressed = false;
				}
				else
				{
					this.ArrowElement.IsPressed = true;
				}
			}
			else
			{
				if (this.m_activeElement != null)
				{
					if (this.m_activeElement != this)
					{
						this.m_activeElement.OnMouseUp(e);
					}
					else
					{
						base.OnMouseUp(e);
					}
					// Opening depends on the arrow still being pressed at release. Pressing the
					// content element in DropDown mode therefore never opens the list.
					if (this.ArrowElement.IsPressed)
					{
						this.DroppedDown = true;
					}
				}
				else
				{
					base.OnMouseUp(e);
				}
			}
			this.m_activeElement = null;
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
			{
				return;
			}
			// Key value 13 is Enter, which opens the drop-down and marks the key handled. In
			// DropDown mode other keys are forwarded to the content element for editing.
			if (e.KeyValue == 13)
			{
				this.DroppedDown = true;
				e.Handled = true;
				return;
			}
			if (this.DropDownStyle == UIComboBoxStyle.DropDown)
			{
				this.ContentElement.ProcessKeyDown(e);
			}
		}
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (e.Handled)
			{
				return;
			}
			if (this.DropDownStyle == UIComboBoxStyle.DropDown)
			{
				this.ContentElement.ProcessKeyUp(e);
			}
		}
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled)
			{
				return;
			}
			if (this.DropDownStyle == UIComboBoxStyle.DropDown)
			{
				this.ContentElement.ProcessKeyPress(e);
			}
		}
		protected override void OnEnabledChanged()
		{
			// The new disabled state is read before the base handler runs and is then pushed onto
			// any existing children as ParentDisabled.
			bool disabled = !this.Enabled;
			base.OnEnabledChanged();
			if (this._ContentElement != null)
			{
				this._ContentElement.SetFlags(ElementInternalFlags.ParentDisabled, disabled);
			}
			if (this._ArrowElement != null)
			{
				this._ArrowElement.SetFlags(ElementInternalFlags.ParentDisabled, disabled);
			}
		}
		/// <summary>
		/// Default look: a Control background with a 1-pixel WindowFrame border and ControlText
		/// text, an InactiveBorder border when disabled, and a 2-pixel Highlight border with
		/// ControlText when focused. The pressed state gets a 2-pixel border. It also applies the
		/// shared default size and padding and left-middle text alignment.
		/// </summary>
		internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
		{
			ElementState elementState = ElementState.Normal;
			base.SetDefaultAppearance(p, style);
			UIBrush uIBrush;
			if ((uIBrush = p.GetBackground(elementState)) == null)
			{
				p.SetBackground(elementState, uIBrush = new UIBrush());
			}
			uIBrush.BackColor = SystemColors.Control;
			uIBrush.BorderColor = SystemColors.WindowFrame;
			uIBrush.BorderThickness = 1;
			UIText uIText;
			if ((uIText = p.Text(elementState)) == null)
			{
				p.SetText(elementState, uIText = new UIText());
			}
			uIText.ForeColor = SystemColors.ControlText;
			elementState = ElementState.Disabled;
			if ((uIBrush = p.GetBackground(elementState)) == null)
			{
				p.SetBackground(elementState, uIBrush = new UIBrush(-1, -1));
			}
			uIBrush.BorderColor = SystemColors.InactiveBorder;
			uIBrush.BorderThickness = 1;
			elementState = ElementState.Focused;
			if ((uIBrush = p.GetBackground(elementState)) == null)
			{
				p.SetBackground(elementState, uIBrush = new UIBrush(-1, -1));
			}
			uIBrush.BorderColor = SystemColors.Highlight;
			uIBrush.BorderThickness = 2;
			if ((uIText = p.Text(elementState)) == null)
			{
				p.SetText(elementState, uIText = new UIText());
			}
			uIText.ForeColor = SystemColors.ControlText;
			elementState = ElementState.Pressed;
			if ((uIBrush = p.GetBackground(elementState)) == null)
			{
				p.SetBackground(elementState, uIBrush = new UIBrush(-1, -1));
			}
			uIBrush.BorderThickness = 2;
			base.m_layout.Size = UIBaseComboBox.m_defaultComboBoxSize;
			this.Padding = UIBaseComboBox.m_defaultComboBoxPadding;
			this.TextAlignment = Alignment.MiddleLeft;
		}
	}
}
