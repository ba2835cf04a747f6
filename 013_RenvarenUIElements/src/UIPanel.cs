using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using Renvaren.UIElements.Controls;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents element containing child elements.
	/// </summary>
	public class UIPanel : UIScrollView
	{
		#region fields
		private UIElementCollection m_children;				// the collection of child controls
		private UIElement m_activeChild;				// currently active (clicked) child control
		#endregion

		#region constructors
		/// <summary>
		/// Initializes a new instance of the UIPanel class.
		/// </summary>
		public UIPanel()
		{
			ClipContentArea = true;
			SetFlags(ElementInternalFlags.AutoSizeMode | ElementInternalFlags.AutoSizeSupport, ElementInternalFlags.AutoSizeMode | ElementInternalFlags.AutoSizeSupport | ElementInternalFlags.AutoSize);
		}

		/// <summary>
		/// Initializes a new instance of the UIPanel class from existing instance.
		/// </summary>
		public UIPanel(UIScrollView src)
			: base(src)
		{
			ClipContentArea = true;
			SetFlags(ElementInternalFlags.ClipContent, true);
		}
		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			m_activeChild = null;
			if (disposing && m_children != null)
			{
				for (int i = m_children.Count - 1; i >= 0; i--)
					m_children[i].Dispose();
				m_children.Clear();
			}
			m_children = null;
			base.Dispose(disposing);
		}
		#endregion

		internal override void SetContainer(Renvaren.UIElements.Controls.UIElementControl control, UIControl parent)
		{
			base.SetContainer(control, parent);
			if (m_children != null)
				foreach (UIElement child in m_children)
					child.SetContainer(control, this);
		}

		#region resizing

		/// <summary>
		/// Defines when the element should scale its children via control's scaling.
		/// </summary>
		protected virtual bool ScaleChildren
		{
			get
			{
				return true;
			}
		}			

		internal override void Scale(SizeF factor, BoundsSpecified specified)
		{
			base.Scale(factor, specified);
			if (this.ScaleChildren && this.m_children != null)
				foreach (UIElement child in this.m_children)
					child.Scale(factor, specified);
			if (HasFlags(ElementInternalFlags.RearrangePanel))
				Rearrange();
		}


		/// <summary>
		/// Scales element, but not children. Use only for fast scaling, highly optimized elements in order to keep optimized nature.
		/// Override to update element's fonts and border widths.
		/// </summary>
		/// <param name="factor">Factor to scale content</param>
		/// <param name="specified">Element's specified boundary to scale.</param>
		protected override void ScaleElement(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleElement(factor, specified);
		}
		#endregion


		#region appearance
		/// <summary>
		/// Override to update element's font to all children.
		/// </summary>
		/// <param name="fontOwner">Element instance owning the implicit font.</param>
		/// <param name="font">Valid font. Using the old font instance may cause UI inconsistencies and therefore the value may not be null.</param>
		protected internal override void OnFontChanged(UIElement fontOwner, Font font)
		{
			if (ElementContainer != null)
				ElementContainer.PaintLocked = true;
			base.OnFontChanged(fontOwner, font);
			if (m_children != null)
				foreach (UIElement element in m_children)
					if (element is UIControl)
						if (!((UIControl)element).HasOwnFont)
							((UIControl)element).OnFontChanged(fontOwner, font);
			if (ElementContainer != null)
			{
				ElementContainer.PaintLocked = false;
				if (!IsLayoutSuspended)
				{
					if (HasFlags(ElementInternalFlags.RearrangePanel))
						Rearrange();
					Invalidate();
				}
			}
		}
		#endregion


		/// <summary>
		/// Gets default size of element instance created using parameterless constructor.
		/// </summary>
		protected internal override Size DefaultSize
		{
			get
			{
				return new Size(200, 200);
			}
		}

		/// <summary>
		/// Gets desired size of element.
		/// </summary>
		public override Size DesiredSize
		{
			get
			{
				if (HasFlags(ElementInternalFlags.RearrangePanel))
				{
					SetDocumnetSize();
				}
				return CorrectMeasure(DocumentSize);
			}
		}

		/// <summary>
		/// Gets the collection of UIElement objects within the control.
		/// </summary>
		public UIElementCollection Children
		{
			get
			{
				if (m_children == null)
					m_children = CreateElementCollection();
				return m_children;
			}
		}


		/// <summary>
		/// Gets a value indicating whether this control has any child element.
		/// </summary>
		public bool HasChildren
		{
			get
			{
				return m_children != null && m_children.Count > 0;
			}
		}

		protected override void OnEnabledChanged()
		{
			if (m_children != null)
			{
				bool enabled = this.Enabled;
				foreach (UIElement child in m_children)
					child.SetFlags(ElementInternalFlags.ParentDisabled, !enabled);
			}
		}
		
		/// <summary>
		/// Moves all direct children of specified panel to this control. 
		/// </summary>
		/// <param name="src">Source panel</param>
		public void MoveElements(UIPanel src)
		{
			if (src.HasChildren)
			{
				bool bDefaultChildPos = !(this is UIStackPanel || this is UIUniformGrid || this is UIGridPanel);
				if (ElementContainer != null)
					ElementContainer.SuspendElementLayout();
				SilentScrollPositionChange(Point.Empty);
				while (src.Children.Count > 0)
				{
					UIElement child = src.Children[0];
					Rectangle r = child.Bounds;
					this.Children.Add(child);
					if (bDefaultChildPos)
						child.Layout = new ElementLayout(r);
				}
				if (ElementContainer != null)
					ElementContainer.ResumeElementLayout(false);
				Rearrange();
			}
		}

		internal bool RearrangeElements()
		{
			StopScrollActivities();
			if (!IsLayoutSuspended)
			{
				SetDocumnetSize();
				if (HasFlags(ElementInternalFlags.AutoSizeMode))
				{
					ResizeToDesiredSize();
				}
				else if (this is UIStackPanel)
					Invalidate();
				else
					return true;
			}
			return false;
		}

		/// <summary>
		/// Creates new instance of UIElementCollection class. Override to filter inserted elements.
		/// </summary>
		/// <returns>New instance of UIElementCollection class.</returns>
		protected virtual UIElementCollection CreateElementCollection()
		{
			return new UIElementCollection(this);
		}

		/// <summary>
		/// Recalcultes size, scroll ranges layout and document size.
		/// </summary>
		public void Rearrange()
		{
			if (RearrangeElements())
			{
				Invalidate();
			}
		}

		private void SetDocumnetSize()
		{
			Size size = Size.Empty;
			ScrollDirection fScrollMode = ScrollDirection.None;
			if (this.Children.Count > 0)
			{
				Size contentSize = this.ContentSize;
				if (this is UIGridPanel)
					size = DocumentSize;
				else
					size = OnRearrange(contentSize);

				if (size.Width > contentSize.Width && size.Height > contentSize.Height)
				{
					fScrollMode = ScrollDirection.BothSingle;
				}
				else if (size.Width > contentSize.Width)
				{
					fScrollMode = ScrollDirection.Horizontal;
				}
				else if (size.Height > contentSize.Height)
				{
					fScrollMode = ScrollDirection.Vertical;
				}
			}
			this.TouchScrollDirection = fScrollMode;
			SetDocument(size);
			SetFlags(ElementInternalFlags.RearrangePanel, false);
		}

		/// <summary>
		/// Resizes the element to its desired size.
		/// </summary>
		public void ResizeToDesiredSize()
		{
			Size pSize = this.DesiredSize;
			if (SetSize(pSize))
				Invalidate();
		}
	
		/// <summary>
		/// Ensures that specified child element will be visible by scrolling.
		/// </summary>
		/// <param name="children">Child element</param>
		/// <returns>True, if scrolled</returns>
		public bool EnsureVisible(UIElement children)
		{
			if (children == null)
				return false;

			Rectangle r = children.Bounds;
			Point pScr = ScrollPosition;
			Size sizeVis = ContentSize;

			if (r.X < pScr.X)
				pScr.X = r.X;
			else if (r.Right > pScr.X + sizeVis.Width)
				pScr.X = r.Right - sizeVis.Width;
			if (r.Y < pScr.Y)
				pScr.Y = r.Y;
			else if (r.Bottom > pScr.Y + sizeVis.Height)
				pScr.Y = r.Bottom - sizeVis.Height;

			if (pScr != ScrollPosition)
			{
				ScrollPosition = pScr;
				Invalidate();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determines which direct child is located at the specified point.
		/// </summary>
		/// <param name="pt">The point to evaluate, in absolute position.</param>
		/// <returns>Direct child which contains specified point.</returns>
		public UIElement GetChildAtPoint(Point pt)
		{
			return GetChildAtPoint(pt, GetElementAtPointSkip.Invisible);
		}

		/// <summary>
		/// Determines which direct child is located at the specified point.
		/// </summary>
		/// <param name="pt">The point to evaluate, in client coordinates.</param>
		/// <param name="skipValue">Element state to skip. Returns null if elemnet is found but its state is detemined by value of skipValue. </param>
		/// <returns>Direct child which contains specified point.</returns>
		public UIElement GetChildAtPoint(Point pt, GetElementAtPointSkip skipValue)
		{
			Rectangle r = this.Bounds;
			if (!r.Contains(pt.X, pt.Y))
				return null;
			UIElement child = this;
			if (this.HasChildren)
			{
				pt = AddScrollOffset(pt);
				pt.X -= r.Left;
				pt.Y -= r.Top;
				for (int index = m_children.Count - 1; index >= 0; --index)
				{
					UIElement c = m_children[index];
					if (c is UIPanel)
					{
						UIElement child2 = ((UIPanel)c).GetChildAtPoint(pt, skipValue);
						if (child2 != null)
							return child2;
					}
					else if (c.Bounds.Contains(pt.X, pt.Y))
					{
						child = c;
						break;
					}
				}
			}
			if (child.HasFlags(ElementInternalFlags.TransparentMouse))
			{
				child = child.Parent;
				while (child != null && child.HasFlags(ElementInternalFlags.TransparentMouse))
					child = child.Parent;
				if (child == null)
					return child;
			}
			if (skipValue == GetElementAtPointSkip.Invisible && !child.ElementIsVisible)
				return null;
			if (skipValue == GetElementAtPointSkip.Disabled && !child.IsEnabledVisible)
				return null;
			if (skipValue == GetElementAtPointSkip.Transparent && UIBrush.IsTransparentBrush(child.m_baseAppearance.GetBackground(ElementState.Normal)))
				return null;
			return child;
		}

		internal override void DrawElement(UIPaintEventArgs e, Point pos)
		{
			base.DrawElement(e, pos);
		}

		protected override void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
			if (m_children != null)
				DrawChildren(e, rect);
		}

	
		internal override void RegisterAsTemplate(UIControl owner)
		{
			base.RegisterAsTemplate(owner);
			if (m_children != null)
				foreach (UIElement child in m_children)
					child.RegisterAsTemplate(this);
		}

		internal virtual bool ChildPositionChanged(UIElement ctrl)
		{
			return false;
		}

		/// <summary>
		/// Defines layout of children. Override to layout children in your custom layout.
		/// </summary>
		/// <param name="contentSize">Size of the content area.</param>
		/// <returns>Size of the document occupied by children.</returns>
		protected virtual Size OnRearrange(Size contentSize)
		{
			if (Children == null || Children.Count == 0) return Size.Empty;
			Size size = Size.Empty;
			foreach (UIElement child in m_children)
			{
				child.RecalculateBounds(contentSize);
				Rectangle r = child.Bounds;
				if (size.Height < r.Bottom)
					size.Height = r.Bottom;
				if (size.Width < r.Right)
					size.Width = r.Right;
			}
			return size;
		}

		/// <summary>
		/// Measurement override. Implement your own size determination logic and return a size that 
		/// represents the total size that is required in the layout by the element.
		/// </summary>
		/// <param name="gx">Graphics engine instance.</param>
		/// <param name="availableSize">Total available size that parent can give to the element during layout process</param>
		/// <returns>Elements desired size</returns>
		protected internal override Size Measure(System.Drawing.Graphics gx, Size availableSize)
		{
			if (this.HorizontalAlignment != HAlignment.Stretch &&
				this.VerticalAlignment != VAlignment.Stretch)
				return this.Size;

			Size size = Size.Empty;
			if (m_children == null)
				return size;
			foreach (UIElement child in m_children)
			{
				Size cs = child.Measure(gx, availableSize);
				Rectangle r = child.Layout.GetBounds(Point.Empty, cs);
				if (size.Height < r.Bottom)
					size.Height = r.Bottom;
				if (size.Width < r.Right)
					size.Width = r.Right;
			}
			return size;
		}

		internal override void DoLayoutUpdate()
		{
			if (!IsLayoutSuspended)
			{
				OnLayoutUpdated();
				if (m_children != null)
				{
					bool dologout = HasFlags(ElementInternalFlags.LayoutUpdated);
					foreach (UIElement element in m_children)
					{
						if (dologout)
							element.SetFlags(ElementInternalFlags.LayoutUpdated, true);
						element.OnLayoutUpdated();
					}
				}
				if (HasFlags(ElementInternalFlags.RearrangePanel))
					Rearrange();
			}
		}

		/// <summary>
		/// Occurs after a layout pass, perform any necessary cleanup.
		/// </summary>
		protected internal override void OnLayoutUpdated()
		{
		}

		protected override void OnResize(Size newCtrlSize)
		{
			Rearrange();
		}

		#region scrolling & events
		/// <summary>
		/// Stops all running actions related to scrolling and touch scrolling.
		/// </summary>
		public override void StopScroll()
		{
			base.StopScroll();
			if (m_children != null)
				foreach (UIElement child in m_children)
					if (child is UIScrollView)
						((UIScrollView)child).StopScroll();
		}

		internal UIElement MouseTargetedElement
		{
			get
			{
				return m_activeChild;
			}
		}

		protected internal override void OnMouseDown(UIMouseEventArgs e)
		{
			if (this.EnableScroll)
			{
				ScrollDirection sDir = ScrollDirection.None;
				Size s = this.DocumentSize;
				Size c = this.ContentSize;
				if (s.Width > c.Width)
					sDir |= ScrollDirection.Horizontal;
				if (s.Height > c.Height)
					sDir |= ScrollDirection.Vertical;
				this.TouchScrollDirection = sDir;
			}

			m_activeChild = GetChildAtPoint(e.ContainerLocation);
			if (m_activeChild != null)
				if (m_activeChild == this || !m_activeChild.IsEnabledVisible)
					m_activeChild = null;
			if (m_activeChild != null)
			{
				e.Set(m_activeChild, true);
				if (m_activeChild != null)
					m_activeChild.OnMouseDown(e);
			}
			else
				base.OnMouseDown(e);
		}

		internal void RestartTouchScroll(UIMouseEventArgs e)
		{
			if (m_activeChild != null)
			{
				// cancel on mouse down event. If child stays pressesd it will look like it has been pressed 2 times
				e.m_flags |= MouseFlags.CancelUpEvent;
				m_activeChild.OnMouseUp(e);
				e.m_flags &= (MouseFlags)~(MouseFlags.CancelUpEvent);
				ElementContainer.Update();
				e.Set(this, false);
				m_activeChild = null;
			}
			base.OnMouseDown(e);
		}

		protected internal override void OnMouseMove(UIMouseEventArgs e)
		{
			if (m_activeChild != null)
				m_activeChild.OnMouseMove(e);
			else
				base.OnMouseMove(e);
		}

		protected internal override void OnClick(UIMouseEventArgs e)
		{
			if (m_activeChild != null)
				m_activeChild.OnClick(e);
			else
				base.OnClick(e);
		}

		protected internal override void OnMouseUp(UIMouseEventArgs e)
		{
			if (m_activeChild != null)
				m_activeChild.OnMouseUp(e);
			else
				base.OnMouseUp(e);
			m_activeChild = null;
		}
		#endregion

		#region drawing implementation
		private void DrawChildren(UIPaintEventArgs e, Rectangle clientArea)
		{
			Rectangle clipRect = e.ClipRectangle;
			Point pt = ScrollPosition;
			Point cntPt = clientArea.Location;
			pt.Offset(ViewOrigin.X, ViewOrigin.Y);
			cntPt.Offset(-pt.X, -pt.Y);
			foreach (UIElement child in m_children)
				if (child.ElementIsVisible)
				{
					Rectangle r = child.Bounds;
					r.Offset(cntPt);
					if (clipRect.IntersectsWith(r))
						child.DrawElement(e, r.Location);
				}
		}
		#endregion

		internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
		{
			p.Background.BackColor = SystemColors.Window;
		}

		internal virtual void SetDefaultChildPosition(UIElement element)
		{
			element.SetFlags(ElementInternalFlags.ResizedByPanel, HasFlags(ElementInternalFlags.AutoArrangedPanel));
			element.SetLayoutBehavior(element.AutoSize ? LayoutBehaviorRules.Moveable : LayoutBehaviorRules.MoveableAndSizeable);
		}

		/// <summary>
		///  Occurs when child control has been added to the collection.
		/// </summary>
		public event UIElementEventHandler ControlAdded;

		/// <summary>
		/// Raises the ControlAdded event.
		/// </summary>
		/// <param name="e">An UIElementEventArgs that contains the event data.</param>
		protected internal virtual void OnControlAdded(UIElementEventArgs e)
		{
			UIElementControl ctrl = this.ElementContainer;
			UIElement c = e.Element;

			StopScrollActivities();
			SetDefaultChildPosition(c);

			if (c.IsTemplate)
				c.RegisterAsTemplate(this);
			else if (ctrl != null)
			{
				ctrl.ElementAdded(c);
				this.SetFlags(ElementInternalFlags.AutoArrangedPanel | ElementInternalFlags.AutoSize, true);
				if (!ctrl.IsLayoutSuspended)
					Rearrange();
			}

			if (ControlAdded != null)
				ControlAdded(this, e);
		}
		#region ControlRemoved event

		/// <summary>
		/// Occurs when its child control is removed.
		/// </summary>
		public event UIElementEventHandler ControlRemoved;

		/// <summary>
		/// Raises the ControlRemoved event.
		/// </summary>
		/// <param name="e">An UIElementEventArgs that contains the event data.</param>
		protected internal virtual void OnControlRemoved(UIElementEventArgs e)
		{
			UIElementControl ctrl = this.ElementContainer;

			StopScrollActivities();
			if (e.Element != null)
				e.Element.SetLayoutBehavior(LayoutBehaviorRules.MoveableAndSizeable);
			if (ctrl != null)
				ctrl.ElementRemoved(e.Element);
			SetFlags(ElementInternalFlags.AutoArrangedPanel | ElementInternalFlags.AutoSize, ElementInternalFlags.AutoArrangedPanel | ElementInternalFlags.AutoSize);
			e.Element.SetFlags(ElementInternalFlags.Template, false);

			if (ControlRemoved != null)
				ControlRemoved(this, e);
			if (ctrl != null && !ctrl.IsLayoutSuspended)
				Rearrange();
		}
		#endregion

	}
}
