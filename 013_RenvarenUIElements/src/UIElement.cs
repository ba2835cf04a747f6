using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Collections;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Controls;

namespace Renvaren.UIElements
{
	#region UIElement
	public class UIElement : System.ComponentModel.Component
	{
		#region Construction, Destruction

		static UIElement()
		{
			m_invalid = new Renvaren.UIElements.UIBaseAppearance(null);
			WinCEPlatform = false;
			if (System.Environment.OSVersion.Platform == System.PlatformID.WinCE)
				WinCEPlatform = true;
		}
		private ElementInternalFlags m_privateFlags = ElementInternalFlags.Visible | ElementInternalFlags.StyleInitialized | ElementInternalFlags.RecalculateBounds | ElementInternalFlags.EnableGestures | ElementInternalFlags.AutoSizeMode;
		private string m_name;

		internal ElementLayout m_layout = ElementLayout.Empty;
		internal LayoutBehaviorRules m_layoutRules = LayoutBehaviorRules.MoveableAndSizeable;
		private System.Drawing.Rectangle m_Bounds = System.Drawing.Rectangle.Empty;
		private Thickness m_padding = Thickness.Empty;

		private bool m_isDisposed = false;

		public UIElement()
		{
			OnInitializeStyle(null, null);
			m_privateFlags |= ElementInternalFlags.StyleInitialized;
		}

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (DisposeAppearence())
					m_baseAppearance = m_invalid;

				Parent = null;
			}
			m_parent = null;
			m_isDisposed = true;
			base.Dispose(disposing);
		}

		public bool IsDisposed { get { return m_isDisposed; } }

		#endregion

		#region Scaling
		public void Scale(SizeF factor)
		{
			Scale(factor, BoundsSpecified.All);
		}

		internal virtual void Scale(SizeF factor, BoundsSpecified specified)
		{
			ScaleElement(factor, specified);
		}

		protected virtual void ScaleElement( SizeF factor, BoundsSpecified specified)
		{
			if (specified != BoundsSpecified.None)
			{
				m_layout.Scale(factor.Width, factor.Height);
				m_padding.Scale(factor.Width, factor.Height);
				if (m_baseAppearance != null)
					m_baseAppearance.Scale(factor.Width, factor.Height);
				m_privateFlags |= ElementInternalFlags.UpdatingLayout | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
				OnLayoutChanged(System.EventArgs.Empty);
			}
		}
		#endregion

		#endregion Construction, Destruction

		#region "Appearance"

		public string Name
		{
			get
			{
				string retValue = m_name;
				if (String.IsNullOrEmpty(retValue))
				{
					if (Site != null)
						retValue = Site.Name;
					if (retValue == null)
						retValue = "";
				}
				return retValue;
			}
			set
			{
				if (String.IsNullOrEmpty(value))
					m_name = null;
				else
					m_name = value;
			} 
		}

		#region Properties - Background, BackgroundImage, BackgroundImageLayout, BorderThickness, BorderColor, RoundedCornerRadius, RoundedCornerStyles

		public UIBrush NormalBackground
		{
			get
			{
				UIBrush b = m_baseAppearance.GetBackground(ElementState.Normal);
				if (b == null || m_baseAppearance.Owner != this)
					b = SetBackground(ElementState.Normal);
				return b;
			}
		}

		protected virtual bool ShouldSerializeNormalBackground()
		{
			return NormalBackground != null && !NormalBackground.IsEmpty;
		}

		public virtual void ResetNormalBackground()
		{
			m_actualDrawObjects = null;
			if (NormalBackground != null)
				NormalBackground.MakeNULL();
		}

		/// <summary>
		/// Gets or sets the background color of this object.
		/// </summary>
		/// <value>
		/// A <see cref="Color"/> that represents the background color of the brush.
		/// The default depends on the theme.
		/// </value>
		public Color BackColor
		{ 
			get { return m_baseAppearance.Background.BackColor; }
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				m_actualDrawObjects = null;
				if (m_baseAppearance.Background.BackColor != value)
				{
					NormalBackground.BackColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Gets or sets the background gradient of this object.
		/// </summary>
		/// <value>
		/// A <see cref="GradientColor"/> that represents the background colors of the brush.
		/// The default depends on the theme.
		/// </value>
		public Renvaren.Drawing.GradientColor BackgroundGradient
		{
			get { return m_baseAppearance.Background.Gradient; }
			set
			{
                m_actualDrawObjects = null;
				if (m_baseAppearance.Background.Gradient != value)
				{
					NormalBackground.Gradient = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeBackgroundGradient()
		{
			return BackgroundGradient != null && BackgroundGradient.CanDraw;
		}

		public virtual void ResetBackgroundGradient()
		{	// reset to parents value
			BackgroundGradient = null;
		}

		/// <summary>
		/// Gets or sets the background image displayed in the brush.
		/// </summary>
		public Image BackgroundImage
		{ 
			get { return m_baseAppearance.Background.Image; }
			set 
			{
                m_actualDrawObjects = null;
				if (m_baseAppearance.Background.Image != value)
				{
					NormalBackground.Image = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeBackgroundImage()
		{
			return !(BackgroundImage == null);
		}

		public virtual void ResetBackgroundImage()
		{
			BackgroundImage = null;
		}

		/// <summary>
		/// Gets or sets a value that indicates how the background image is displayed.
		/// </summary>
		public ImageLayout BackgroundImageLayout
		{ 
			get { return m_baseAppearance.Background.ImageLayout; }
			set
			{
				if (m_baseAppearance.Background.ImageLayout != value)
				{
					NormalBackground.ImageLayout = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeBackgroundImageLayout()
		{
			return BackgroundImageLayout != ImageLayout.Tile;
		}

		public virtual void ResetBackgroundImageLayout()
		{
			BackgroundImageLayout = ImageLayout.Tile;
		}

		/// <summary>
		/// Gets or sets the additional properties of background image.
		/// </summary>
		/// <value>
		/// Properties that change the appearance of background image.
		/// </value>
		public ImageBrushProperties BackgroundImageProperties
		{
			get { return m_baseAppearance.Background.ImageBrushProperties; }
			set
			{
				NormalBackground.ImageBrushProperties = value;
			}
		}

		protected virtual bool ShouldSerializeBackgroundImageProperties()
		{
			return !BackgroundImageProperties.IsEmpty;
		}

		public virtual void ResetBackgroundImageProperties()
		{
			BackgroundImageProperties = ImageBrushProperties.Empty;
		}
		
		public int BorderThickness
		{ 
			get { return m_baseAppearance.Background.BorderThickness; }
			set
			{
				if(m_baseAppearance.Background.BorderThickness != value)
				{
					NormalBackground.BorderThickness = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the border of the UI element.
		/// </summary>
		/// <value>
		/// A <see cref="Color"/> that represents the border color of the brush.
		/// </value>
		public Color BorderColor
		{ 
			get { return m_baseAppearance.Background.BorderColor; }
			set
			{
				if (value.IsEmpty)
					value = Color.Transparent;
				m_actualDrawObjects = null;
				if (m_baseAppearance.Background.BorderColor != value)
				{
					NormalBackground.BorderColor = value;
					Invalidate();
				}
			}
		}

		internal int GetCornerRoundRadius
		{
			get
			{
				int cornerRad = RoundedCornerRadius;
				if (cornerRad <= 0 || RoundedCornerStyles == Renvaren.Drawing.RoundedCornerStyles.None)
					return 0;
				return cornerRad;
			}
		}

		/// <summary>
		/// Gets or sets the radius of the background rounded corners.
		/// The rounded corners can be defined by the <see cref="RoundedCornerStyles"/> property,
		/// this property only determines their size.
		/// </summary>
		public int RoundedCornerRadius
		{ 
			get { return m_baseAppearance.Background.RoundedCornerRadius; }
			set
			{
                m_actualDrawObjects = null;
				if (m_baseAppearance.Background.RoundedCornerRadius != value)
				{
					NormalBackground.RoundedCornerRadius = value;
					Invalidate();
				}
			}

		}

		/// <summary>
		/// Gets or sets a flags value that indicates which corners are rounded.
		/// </summary>
		public RoundedCornerStyles RoundedCornerStyles
		{ 
			get { return m_baseAppearance.Background.RoundedCornerStyles; }
			set
			{
                m_actualDrawObjects = null;
				if (m_baseAppearance.Background.RoundedCornerStyles != value)
				{
					NormalBackground.RoundedCornerStyles = value;
					Invalidate();
				}
			}
		}

		protected virtual bool ShouldSerializeRoundedCornerStyles()
		{
			return RoundedCornerStyles != Renvaren.Drawing.RoundedCornerStyles.All;
		}

		public virtual void ResetRoundedCornerStyles()
		{
			RoundedCornerStyles = Renvaren.Drawing.RoundedCornerStyles.All;
		}

		#endregion

		internal bool HasStateBackground(ElementState state)
		{
			return m_baseAppearance.HasBackground(state);
		}

		internal UIBrush GetStateBackground(ElementState state)
		{
			return m_baseAppearance.GetBackground(state);
		}

		#region Properties Not From Shared appearance - DisabledBackground, FocusedBackground

		internal UIBrush SetBackground(ElementState state)
		{
			CloneElementStyle();
			UIBrush b = m_baseAppearance.GetBackground(state);
			if (b == null)
				m_baseAppearance.SetBackground(state, b = new UIBrush(-1, -1));
			if (!b.HasPropertyChangedEvent)
				b.PropertyChanged += new UIBrushEventHandler(OnBackgroundChanged);
			return b;
		}

		public UIBrush DisabledBackground
		{
			get
			{
				UIBrush b = m_baseAppearance.GetBackground(ElementState.Disabled);
				if (b == null || m_baseAppearance.Owner != this)
					b = SetBackground(ElementState.Disabled);
				return b;
			}
		}

		protected virtual bool ShouldSerializeDisabledBackground()
		{
			return DisabledBackground != null && !DisabledBackground.IsEmpty;
		}

		public virtual void ResetDisabledBackground()
		{
			m_actualDrawObjects = null;
			if (DisabledBackground != null)
				DisabledBackground.MakeNULL();
		}

		public UIBrush FocusedBackground
		{
			get
			{
				UIBrush b = m_baseAppearance.GetBackground(ElementState.Focused);
				if (b == null || m_baseAppearance.Owner != this)
					b = SetBackground(ElementState.Focused);
				return b;
			}
		}

		protected virtual bool ShouldSerializeFocusedBackground()
		{
			return FocusedBackground != null && !FocusedBackground.IsEmpty;
		}

		public virtual void ResetFocusedBackground()
		{
			m_actualDrawObjects = null;
			if (FocusedBackground != null)
				FocusedBackground.MakeNULL();
		}

		#endregion

		/// <summary>
		/// Called from the element's paint method.
		/// </summary>
		/// <param name="e">A <see cref="UIPaintEventArgs"/> that contains the event data.</param>
		/// <param name="rect">The Rectangle structure that represents the content rectangle.</param>
		protected virtual void OnPaint(UIPaintEventArgs e, Rectangle rect)
		{
		}

		/// <summary>
		/// Called when background brush is changed.
		/// </summary>
		protected virtual void OnBackgroundChanged(object sender, UIBrushEventArgs e)
		{
			m_actualDrawObjects = null;
			if ((e.Property & BrushProperty.BorderThickness) == BrushProperty.BorderThickness)
			{
				ResetAutoSizeValue();
				m_privateFlags |= ElementInternalFlags.UpdatingLayout | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
				OnLayoutChanged(System.EventArgs.Empty);
			}
			else
				Invalidate();
		}

		#endregion

		#region Invalidate, Update, Refresh, SuspendLayout, ResumeLayout, CreateGraphics 

		/// <summary>
		/// Invalidates the specified region of the element (adds it to the element's update region, 
		/// which is the area that will be repainted when the element is redrawn) and
		/// causes a paint message to be sent to the element. 		
		/// </summary>
		/// <param name="r">A <see cref="Rectangle"/> representing the area to invalidate.
		/// The coordinates of the rectangle are ralative to the element.</param>
		/// <returns><b>True</b> if the invalidate operation is successful; otherwise, <b>false</b>.</returns>
		public bool Invalidate(Rectangle r)
		{
			if (CanRedraw)
			{
				UIInvalidateEventArgs eiv = new UIInvalidateEventArgs(r);
				r = ElementToContainer(r);					
				InvalidateControl(r);
				OnInvalidated(eiv);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Invalidates the entire element including eventual margins and forces it to be
		/// repainted by sending a paint message to the <see cref=" System.Windows.Forms.Control.Parent">parent container</see>.
		/// </summary>
		/// <returns><b>True</b> if the invalidate operation is successful; otherwise, <b>false</b>.</returns>
		public bool Invalidate()
		{
			if (CanRedraw)
			{
				UIInvalidateEventArgs eiv = new UIInvalidateEventArgs(new Rectangle(0, 0, m_Bounds.Width, m_Bounds.Height));
				Rectangle r = ElementToContainer();
				InvalidateControl(r);					
				OnInvalidated(eiv);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Invalidates specified part of the <see cref="ContentRectangle">content rectangle</see> of this element 
		/// by sending a paint message to the parent container.
		/// Paint operation is postponed until the system indicates that it is time to repaint the user interface.
		/// </summary>
		/// <param name="r">A <see cref="Rectangle"/> that makes up the invalid area.
		/// The coordinates of the rectangle are ralative to the content rectangle.</param>
		/// <returns><b>True</b> if the invalidate operation is successful; otherwise, <b>false</b>.</returns>
		public bool InvalidateContent(Rectangle r)
		{
			if (CanRedraw)
			{
				UIInvalidateEventArgs eiv = new UIInvalidateEventArgs(r);
				r = ContentToContainer(r);
				InvalidateControl(r);
				OnInvalidated(eiv);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Invalidates the <see cref="ContentRectangle">content rectangle</see> of this element
		/// and causes a paint message to be sent to the element.
		/// </summary>
		/// <returns><b>True</b> if the invalidate operation is successful; otherwise, <b>false</b>.</returns>
		public bool InvalidateContent()
		{
			if (CanRedraw)
			{
				UIInvalidateEventArgs eiv = new UIInvalidateEventArgs(ContentRectangle);
				Rectangle r = ContentToContainer();
				InvalidateControl(r);
				OnInvalidated(eiv);
				return true;
			}
			return false;
		}

		private void InvalidateControl(Rectangle r)
		{
			if (m_control != null && r.Right > 0 && r.Bottom > 0 && ((m_privateFlags & ElementInternalFlags.Template) == 0 || (m_privateFlags & ElementInternalFlags.CanInvalidateTemplate) != 0))
				m_control.Invalidate(r);
		}

		/// <summary>
		/// Forces the containing element to repaint invalidated areas immediately.
		/// If there are no invalidated areas, no WM_PAINT messages are sent to the element.
		/// </summary>
		public void Update()
		{
			if (m_control != null)
				m_control.Update();
		}

		/// <summary>
		/// Forces the element to invalidate its client area and immediately redraw itself and any child controls.
		/// </summary>
		/// <remarks>
		/// This method combines the calls to <see cref="Invalidate()"/> and <see cref="Update"/> methods.
		/// </remarks>
		public virtual void Refresh()
		{
			if (Invalidate())
				Update();
		}

		
		/// <summary>
		/// Creates a new <see cref="System.Drawing.Graphics"/> for the explicit 
		/// drawing outside of default <see cref="System.Windows.Forms.Control.Paint"/> event. 
		/// </summary>
		/// 
		/// <returns>
		/// A <see cref="System.Drawing.Graphics"/> object of the element.
		/// </returns>
		public System.Drawing.Graphics CreateGraphics()
		{
			if (ElementContainer != null)
			{
				return ElementContainer.CreateGraphics();
			}
			ScreenGraphics sgx = new Renvaren.Drawing.ScreenGraphics();
			return sgx.Graphics;
		}

		/// <summary>
		/// Occurs when the element (or part of it) is invalidated.
		/// </summary>
		public event UIInvalidateEventHandler Invalidated;

		/// <summary>
		/// Called when the element is invalidated.
		/// </summary>
		/// <param name="e">An <see cref="UIInvalidateEventArgs"/> that contains the event data.</param>
		protected virtual void OnInvalidated(UIInvalidateEventArgs e)
		{
			if (Invalidated != null)
				Invalidated(this, e);
		}

		private bool InvalidateChange(Rectangle newRect)
		{
			Size sz = Size;
			Point pt = Location;
			Rectangle oldRect = new Rectangle(0, 0, sz.Width, sz.Height);
			newRect = new Rectangle(newRect.X - pt.X, newRect.Y - pt.Y, newRect.Width, newRect.Height);
			return Invalidate(Rectangle.Union(oldRect, newRect));
		}

		#endregion Invalidate, Update, Refresh, Suspend/ResumeLayout, CreateGraphics

		#region Layout

		/// <summary>
		/// Occurs when a change affects the layout of the element.
		/// </summary>
		public event System.EventHandler LayoutChanged;

		/// <summary>
		/// Invokes the UpdateLayout and OnLayoutChanged methods of the parent panel, when the given UIElement has valid layout updates. 
		/// </summary>
		/// <param name="arg">The EventArgs class represents the base class for classes containing event data, and provides a value to use for events that do not include event data.</param>
		protected virtual void OnLayoutChanged(System.EventArgs arg)
		{
			if ((m_privateFlags & ElementInternalFlags.LayoutUpdated) != 0)
				UpdateLayout();
			if (m_parent != null && m_parent is UIPanel)
			{
				m_parent.m_privateFlags |= ElementInternalFlags.LayoutUpdated | ElementInternalFlags.UpdatingLayout;
				if (CanRedraw)
					((UIPanel)m_parent).RearrangeElements();
			}
			if (LayoutChanged != null)
				LayoutChanged(this, arg);
		}

		#endregion

		#region State

		internal virtual ElementState State
		{
			get
			{
				if (m_control != null && Focused)
					return ElementState.Focused;
				else
					if ((m_privateFlags & ElementInternalFlags.DisabledDraw) != 0)
					return ElementState.Disabled;
				else if ((m_privateFlags & ElementInternalFlags.Pressed) != 0)
					return ElementState.Pressed;
				else
					return ElementState.Normal;
			}
		}

        #region Draw objects

        internal class DrawObjects
        {
            [Flags]
            public enum Flags
            {
                NormalBrush = 0x1,
                FontInitialized = 0x2
            };

            public UIBrushHelper m_helper;
            public UIBrush m_background;
            public Brush m_foreBrush;
            public Color m_foreColor;
            public Font m_font;
            public int m_fontHeight;
            public Flags m_flags;

            public DrawObjects(AppearanceObjects obj, Control ctrl)
            {
                m_background = obj.Background;
                if (obj.Text != null)
                {
                    UIText t = obj.Text;
                    m_foreBrush = t.ForeBrush;
                    m_foreColor = t.ForeColor;
                    m_font = t.m_font;
                    m_fontHeight = t.FontHeight(ctrl);
                }
            }

            public void StartDraw(UIPaintEventArgs e, UIElement element, Rectangle content)
            {
                m_helper = null;
                if (!UIBrush.IsNull(m_background))
                {
                    if ((m_flags & Flags.NormalBrush) == Flags.NormalBrush)
                        m_helper = new UIBrushHelper((PaintEventArgs)e, m_background, element.Bounds);
                    else
                    {
                        UIBrush nbr = element.GetStateBackground(ElementState.Normal);
                        m_helper = new UIBrushHelper((PaintEventArgs)e, m_background, nbr, element.Bounds);
                    }
                }
            }

            public void EndDraw()
            {
                if (m_helper != null)
                {
                    m_helper.DrawBorder();
                    m_helper.Close();
                    m_helper = null;
                }
            }
        }

        #endregion Draw objects

        private UIElement.DrawObjects m_actualDrawObjects;
		internal UIElement.DrawObjects ActualDrawObjects
		{
			get
			{
				if (m_actualDrawObjects == null)
				{
					ElementState state;
					if ((m_privateFlags & ElementInternalFlags.DisabledDraw) != 0)
						state = ElementState.Disabled;
					else if ((m_privateFlags & ElementInternalFlags.Pressed) != 0)
						state = ElementState.Pressed;
					else if (m_control != null && Focused) // IsFocused
						state = ElementState.Focused;
					else
						state = ElementState.Normal;

					AppearanceObjects aob = m_baseAppearance.Style(state);
					if (aob == null)
					{
						state = ElementState.Normal;
						aob = m_baseAppearance.NormalStyle;
					}

					m_actualDrawObjects = new DrawObjects(aob, Parent != null ? Parent.ElementContainer : ElementContainer);
					if (state == ElementState.Normal)
						m_actualDrawObjects.m_flags |= DrawObjects.Flags.NormalBrush;
				}
				return m_actualDrawObjects;
			}
		}

		internal virtual void ResetActualDrawObjects()
		{
			m_actualDrawObjects = null;
		}

		internal Renvaren.Drawing.VirtualBitmap _SavedBackground;
		#endregion

		#region Container Control

		/// <summary>
		/// Determines if given rectangle is inside rounded corner of this element.
		/// </summary>
		/// <param name="r">Rectangle to determine</param>
		/// <returns>True if rectangle is covered by rounded corner, false otherwise</returns>
		internal bool RectContainRoundedCorners(Rectangle r)
		{
			UIBrush br = ActualDrawObjects.m_background;
			if (br != null)
			{
				int rounded;
				if ((rounded = GetCornerRoundRadius) > 0)
				{
					rounded = UIBrush.CornerRoundOffset(rounded, UIBrush.GetBorderThickness(br));
					if (rounded <= 0)
						return false;
					if (r.Left < rounded || r.Top < rounded ||
						r.Right > Width - rounded || r.Bottom > Height - rounded)
						return true;
				}
			}
			return false;
		}

		internal bool ContainClip(ref Rectangle clip, ref Point location)
		{
			if ((m_privateFlags & ElementInternalFlags.Visible) == ElementInternalFlags.Visible)
			{
				Rectangle b = Bounds;
				b.Offset(location);
				int rounded;
				if ((rounded = GetCornerRoundRadius) > 0)
				{
					if ((rounded = UIBrush.CornerRoundOffset(rounded, BorderOffset)) > 0)
						b.Inflate(-rounded, -rounded);
				}
				if (b.Contains(clip))
				{
					location = b.Location;
					location.Offset(rounded, rounded);
					return true;
				}
			}
			return false;
		}

        #region DrawElement
        // fills rounded background rectangle corner by parent's back color, before drawing rounded corner background of this element
        private bool FillRoundedOrAlphaControlBkgnd(PaintEventArgs e)
        {
            UIBrush br = ActualDrawObjects.m_background;
            if (UIBrush.IsNull(br) || UIBrush.IsTransparentBrush(br))
            { //Transparent
                Color bkColor = ElementContainer.ParentBackColor;
                if (bkColor.A > 0)
                {
                    using (Brush parentBkgnd = new System.Drawing.SolidBrush(bkColor))
                    {
                        e.Graphics.FillRectangle(parentBkgnd, e.ClipRectangle);
                    }
                }
            }
            else
            { // UIBrush
                int radius;
                if ((radius = GetCornerRoundRadius) > 0)
                {
                    int paintRadius;
                    Rectangle container = new Rectangle(0, 0, Size.Width, Size.Height);
                    Rectangle clip = e.ClipRectangle;
                    Rectangle inner;
                    Rectangle[] htmp = new Rectangle[4];
                    paintRadius = UIBrush.CornerRoundOffset(radius, BorderOffset);
                    inner = container;
                    inner.Inflate(-paintRadius, -paintRadius);
                    if (clip.Top < inner.Top)
                    {
                        if (clip.Left < inner.Left)
                            htmp[0] = new Rectangle(container.Left, container.Top, radius, radius);
                        if (clip.Right > inner.Right)
                            htmp[1] = new Rectangle(container.Right - radius, container.Top, radius, radius);
                    }
                    if (clip.Bottom > inner.Bottom)
                    {
                        if (clip.Left < inner.Left)
                            htmp[2] = new Rectangle(container.Left, container.Bottom - radius, radius, radius);
                        if (clip.Right > inner.Right)
                            htmp[3] = new Rectangle(container.Right - radius, container.Bottom - radius, radius, radius);
                    }
                    Brush parentBkgnd = null;
                    for (int i = 0; i < 4; i++)
                    {
                        if (htmp[i].Right != 0)
                        {
                            if (parentBkgnd == null)
                                parentBkgnd = new System.Drawing.SolidBrush(ElementContainer.ParentBackColor);
                            e.Graphics.FillRectangle(parentBkgnd, htmp[i]);
                        }
                    }
                    if (parentBkgnd != null)
                        parentBkgnd.Dispose();
                    return true;
                }
            }			
			return false;
		}

        // use SaveBackground and RestoreBackground, not SavedBackground 
		internal virtual void DrawElement(UIPaintEventArgs e, Point pos)
		{
			Graphics g = e.Graphics;
			Point oldBoundsBase = Bounds.Location;
			Region oldRegion = null;
			Region r = g.Clip;
			bool containersPanel = IsContainersPanel;
			SetFlags(ElementInternalFlags.AbsoluteBounds, true);
			if ((m_privateFlags & ElementInternalFlags.SaveBackground) != 0)
				SaveBackground(e, pos);
			else
				if (_SavedBackground != null)
			{
				_SavedBackground.Dispose();
				_SavedBackground = null;
			}


			m_Bounds.Location = pos; 
			Rectangle content = ContentRectangle;
			content.Offset(pos);

            if (containersPanel)
                FillRoundedOrAlphaControlBkgnd(e);

            ActualDrawObjects.StartDraw(e, this, content);
			if (HasFlags(ElementInternalFlags.ClipRounded) && RoundedCornerRadius > 0 && ActualDrawObjects.m_helper != null)
				ActualDrawObjects.m_helper.Clip();

			OnPaintBackground(e, Point.Empty);

			if (ClipContentArea)
			{
				if (!r.IsEmpty(g) && !r.IsInfinite(g))
				{
					oldRegion = new Region(content);
					oldRegion.Intersect(r);
				}
				else
				{
					Rectangle cr = e.ClipRectangle;
					cr.Intersect(content);
					oldRegion = new Region(cr);
				}
			}
			else
				oldRegion = null;

			if (oldRegion != null)
			{
				g.Clip = oldRegion;
				OnPaint(e, content);
				g.Clip = r;
				oldRegion.Dispose();
			}
			else
				OnPaint(e, content);

			ActualDrawObjects.EndDraw();
			if (!IsTemplate) // normal element has own draw objects
				m_actualDrawObjects = null;

			m_Bounds.Location = oldBoundsBase;
			SetFlags(ElementInternalFlags.AbsoluteBounds, false);
			r.Dispose();
		}

		/// <summary>
		/// Called to paint the background of this element.
		/// </summary>
		/// <param name="e">A <see cref="UIPaintEventArgs"/> that provides contains the event data.</param>
		/// <param name="p">A <see cref="Point"/> that specifies the location for drawing.</param>
		protected internal virtual void OnPaintBackground(UIPaintEventArgs e, Point p)
		{
			UIBrushHelper helper;
			if ((helper = ActualDrawObjects.m_helper) != null)
			// X,Y offset was already set in StartDraw
					helper.FillRectangle(p, !helper.IsClipped);
		}

		internal bool CanRedraw
		{
			get
			{
				if ((m_privateFlags & (ElementInternalFlags.RedrawSuspended | ElementInternalFlags.UpdatingLayout | ElementInternalFlags.Visible | ElementInternalFlags.AbsoluteBounds | ElementInternalFlags.AbsoluteBoundsToTop | ElementInternalFlags.StyleInitialized)) != (ElementInternalFlags)0x8001)
					return false;
				return m_control != null && !m_control.IsLayoutSuspended && !m_control.PaintLocked;
			}
		}

		#endregion DrawElement
		#region VirtualBitmap

		internal virtual void SaveBackground(UIPaintEventArgs e, Point pos)
		{
			Rectangle b = Bounds;
			Size bSize = b.Size;
			if (_SavedBackground == null)
			{
				if (bSize.Width > 0 && bSize.Height > 0)
					_SavedBackground = new Renvaren.Drawing.VirtualBitmap(bSize.Width, bSize.Height, System.Drawing.Imaging.PixelFormat.Format16bppRgb565);
				else
					return;
			}
			else
			{
				if (bSize.Width > _SavedBackground.Width || bSize.Height > _SavedBackground.Height)
				{
					_SavedBackground.Dispose();
					_SavedBackground = new Renvaren.Drawing.VirtualBitmap(bSize.Width, bSize.Height, System.Drawing.Imaging.PixelFormat.Format16bppRgb565);
				}
			}
			_SavedBackground.BlitFrom(e.Graphics, b, 0, 0);
		}

		internal virtual bool RestoreBackground(UIPaintEventArgs e, Point pos)
		{
			if (_SavedBackground != null)
			{
				Rectangle b = Bounds;
				Rectangle ri = Rectangle.Intersect(b, e.ClipRectangle);
				if (!ri.IsEmpty)
				{
					GraphicsEx.DrawImageEx(e.Graphics, _SavedBackground, ri.X, ri.Y, new Rectangle(ri.X - b.X, ri.Y - b.Y, ri.Width, ri.Height));
					return true;
				}
			}
			return false;
		}
		#endregion

		private UIElementControl m_control;

		internal UIElementControl ElementContainer { get { return m_control; } }

		#region Parent Manipulation
		private UIControl m_parent;

		/// <summary>
		/// Gets or sets the parent container of a control.
		/// </summary>
		/// <value>
		/// A <see cref="Control"/> that represents the container of the control.
		/// </value>
		public UIControl Parent
		{
			get { return m_parent; }
			set
			{
				if (m_parent != null && m_parent is UIPanel)
					((UIPanel)m_parent).Children.Remove(this);
				if (value != null && value is UIPanel)
					((UIPanel)value).Children.Add(this);
			} 
		}
		#endregion

		#region VisibleChanged

		/// <summary>
		/// Gets or sets if a UIElement redraw is suspended.
		/// </summary>
		/// <remarks>
		/// Sets or gets flags RedrawSuspended in m_privateFlags variable of UIElement.
		/// </remarks>
		public bool SuspendedRedraw
		{
			get { return (m_privateFlags & ElementInternalFlags.RedrawSuspended) == ElementInternalFlags.RedrawSuspended; }
			set { SetFlags(ElementInternalFlags.RedrawSuspended, value); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the element is visible.
		/// </summary>
		/// <value>
		/// true if the element is visible; otherwise, false.
		/// </value>
		public bool Visible
		{
			get
			{
				if ((m_privateFlags & ElementInternalFlags.Visible) != ElementInternalFlags.Visible)
					return false;
				if ((m_privateFlags & ElementInternalFlags.Template) != ElementInternalFlags.Template)
				{
					if (m_parent != null)
						return m_parent.Visible;
					for (Control p = m_control; p != null; p = p.Parent)
						if (!p.Visible)
							return false;
				}
				return true;
			}
			set
			{
				if (HasFlags(ElementInternalFlags.Visible) != value)
				{
					if (IsTemplate)
						SetFlags(ElementInternalFlags.Visible, value);
					else if (value)
					{ // MakeVisible
						SetFlags(ElementInternalFlags.Visible, value);
						Invalidate();
					}
					else
					{
						Invalidate();
						SetFlags(ElementInternalFlags.Visible, value);
					}
					OnVisibleChanged(System.EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Occurs when the element's Visible property value changes.
		/// </summary>
		public event System.EventHandler VisibleChanged;

		/// <summary>
		/// Called when the value of the element's Visible property changes.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnVisibleChanged(System.EventArgs e)
		{
			if (VisibleChanged != null)
				VisibleChanged(this, e);
		}

		// always local!
		internal bool ElementIsVisible { get { return (m_privateFlags & ElementInternalFlags.Visible) == ElementInternalFlags.Visible; } }

		#endregion

		#region EnabledChanged
		/// <summary>
		/// Gets or sets a value indicating whether the UI element is enabled.
		/// </summary>
		/// <remarks>
		/// When the element is disabled, the control is not usable and is grayed.
		/// </remarks>
		public bool Enabled
		{
			get { return (m_privateFlags & ElementInternalFlags.Disabled) != ElementInternalFlags.Disabled; }
			set
			{
				if (SetFlags(ElementInternalFlags.Disabled, !value))
				{
					if (!IsTemplate)
					{
						ResetActualDrawObjects();
						if (Focused)
						{
							SelectNextControl(true);
							if (Focused && m_control != null)
								m_control.SetFocusedElement(null);
						}
						OnEnabledChanged();
						Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Called when the value of the element's Enabled property changed.
		/// </summary>
		protected virtual void OnEnabledChanged()
		{
		}

		#endregion

		#region Tag
		private object m_tag;
		/// <summary>
		/// Gets or sets the object that contains data about the element.
		/// </summary>
		/// <value>
		/// An <see cref="Object"/> that contains data about the element. The
		/// default is null.
		/// </value>
		public object Tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}


		protected virtual bool ShouldSerializeTag()
		{
			return Tag != null;
		}

		public virtual void ResetTag()
		{
			Tag = null;
		}
		#endregion

		#region Bottom ToTop ToFront
		public void BringToFront()
		{
			if (m_parent != null && m_parent is UIPanel)
			{
				UIPanel pnl = (UIPanel)m_parent;
				if (pnl.HasChildren)
					pnl.Children.BringToFront(this);
			}
		}

		public void SendToBack()
		{
			if (m_parent != null && m_parent is UIPanel)
			{
				UIPanel pnl = (UIPanel)m_parent;
				if (pnl.HasChildren)
					pnl.Children.SendToBack(this);
			}
		}
		#endregion

		#region LayoutBehavior, DefaultSize, AutoSize


		public virtual LayoutBehaviorRules LayoutBehavior
		{
			get { return m_layoutRules; }
		}

		internal virtual void SetLayoutBehavior(LayoutBehaviorRules layoutRules)
		{
			if (HasFlags(ElementInternalFlags.AutoSizeMode))
			{
				m_layoutRules = layoutRules & ~LayoutBehaviorRules.RestoreParentSize;
				if ((m_layoutRules & LayoutBehaviorRules.HorizontalSizeable) == 0 && m_layout.HorizontalAlignment == HAlignment.Stretch)
					m_layout.HorizontalAlignment = HAlignment.Center;
				if ((m_layoutRules & LayoutBehaviorRules.VerticalSizeable) == 0 && m_layout.VerticalAlignment == VAlignment.Stretch)
					m_layout.VerticalAlignment = VAlignment.Center;
			}
			else
				m_layoutRules = layoutRules;
		}

		protected internal virtual System.Drawing.Size DefaultSize
		{
			get { return new System.Drawing.Size(100, 20); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to adjust the bounds of the UI control to ensure
		/// correct presentation of its content.
		/// </summary>
		/// <value>
		/// <b>True</b> if to adjust the size of the control automatically; <b>false</b> to use specified size.
		/// The default is <b>true</b>.
		/// </value>
		/// <remarks>
		/// Determined by sets or gets one of the internal flags AutoSizeMode in m_privateFlags variable of UIElement.
		/// </remarks>
		public bool AutoSize
		{
			get { return (m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0; }
			set
			{
				if (SetFlags(ElementInternalFlags.AutoSizeMode, value))
				{
					if (value)
						ResetAutoSizeValue();
					OnAutoSizeChanged();
				}
			}
		}

		protected virtual void OnAutoSizeChanged()
		{
			SetLayoutBehavior(LayoutBehaviorRules.MoveableAndSizeable);
		}

		internal void ResetAutoSizeValue()
		{
			if ((m_privateFlags & ElementInternalFlags.AutoSizeMode) != 0)
			{
				m_privateFlags |= ElementInternalFlags.RecalculateBounds;
				m_privateFlags &= ~ElementInternalFlags.ValidAutoSize;
			}
		}

		#endregion

		#region Size, Location, Left, Top, Width, Height, Bounds

		/// <summary>
		/// Gets the height and width of the actual area that the control occupies.
		/// </summary>
		/// <value>
		/// A <see cref="Size"/> that represents the height and width of the control in pixels.
		/// </value>
		public System.Drawing.Size ActualSize
		{
			get { return m_Bounds.Size; }
		}

		/// <summary>
		/// Gets the location of the actual area that the control occupies.
		/// </summary>
		/// <value>
		/// A <see cref="Point"/> that represents the upper-left corner of the control in pixels.
		/// </value>
		public System.Drawing.Point ActualLocation
		{
			get { return m_Bounds.Location; }
		}


		/// <summary>
		/// Gets or sets the coordinates of the upper areas of this element in control's client coordinates.
		/// </summary>
		/// <remarks>
		/// Location property can be set only when the <see cref="LayoutBehavior"/> property contains <i>Moveable</i> flag
		/// or when it is panel's child element.
		/// </remarks>
		public System.Drawing.Point Location
		{
			get { return m_Bounds.Location; }
			set
			{
				if (!IsContainersPanel && (LayoutBehavior & LayoutBehaviorRules.Moveable) == LayoutBehaviorRules.Moveable)
				{
					InvalidateChange(new Rectangle(value.X, value.Y, m_Bounds.Width, m_Bounds.Height));
					m_layout.Location = value;
					m_privateFlags |= ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
					OnLayoutChanged(System.EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of the UI element.
		/// </summary>
		/// <value>
		/// The width in pixels.
		/// </value>
		/// <remarks>
		/// Width property can be set only when the <see cref="LayoutBehavior"/> property contains <i>HorizontalSizeable</i> flag
		/// or when it is panel's child element.
		/// </remarks>
		public int Width
		{
			get
			{
				if (m_layout.HorizontalAlignment != HAlignment.Stretch)
					return m_layout.Width;
				return Bounds.Width;
			}
			set
			{
				if (m_layout.Width != value && (LayoutBehavior & LayoutBehaviorRules.HorizontalSizeable) == LayoutBehaviorRules.HorizontalSizeable)
				{
					if (IsContainersPanel)
						SetContainerSize(new System.Drawing.Size(value, Height));
					else
					{
						InvalidateChange(new Rectangle(m_Bounds.X, m_Bounds.Y, value, m_Bounds.Height));
						m_layout.Width = value;
						m_privateFlags |= ElementInternalFlags.UpdatingLayout | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
					}
					OnLayoutChanged(System.EventArgs.Empty);
				}
			}
		}


		/// <summary>
		/// Gets or sets the height of the UI element.
		/// </summary>
		/// <value>
		/// The height in pixels.
		/// </value>
		/// <remarks>
		/// <i>Height</i> property can be set only when the <see cref="LayoutBehavior"/> property contains <i>VerticalSizeable</i> flag
		/// or when it is panel's child element.
		/// </remarks>
		public int Height
		{
			get 
			{
				if (m_layout.VerticalAlignment != VAlignment.Stretch)
					return m_layout.Height;
				return Bounds.Height;
			}
			set
			{
				if (m_layout.Height != value && (LayoutBehavior & LayoutBehaviorRules.VerticalSizeable) == LayoutBehaviorRules.VerticalSizeable)
				{
					if (IsContainersPanel)
						SetContainerSize(new System.Drawing.Size(Width, value));
					else
					{
						InvalidateChange(new Rectangle(m_Bounds.X, m_Bounds.Y, m_Bounds.Width, value));
						m_layout.Height = value;
						m_privateFlags |= ElementInternalFlags.UpdatingLayout | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
					}
					OnLayoutChanged(System.EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets the height and width of the control.
		/// </summary>
		/// <value>
		/// A <see cref="Size"/> representing the height and width (in pixels) of the control, minus any padding.
		/// </value>
		/// <remarks>
		/// Sets <i>director layout</i> flag to overwrite all the platform specific <see cref="Align"/> flags.
		/// <para>
		/// <i>Size</i> property can be set only when the <see cref="LayoutBehavior"/> property contains <i>HorizontalSizeable</i> flag
		/// or when it is panel's child element.
		/// </para>
		/// </remarks>
		public System.Drawing.Size Size
		{
			get { return new System.Drawing.Size(Width, Height); }
			set
			{
				// hybridni rozdelani layout rules se vuci settovani Size rozchazi - tady ho navic predelavam na 
				// "Moveable", coz strika za fotr vsechna ostatni nastaveni aligmentu, pokud aspon jedna bude
				// Sizeable, ok. HCenter verus -Size, lepsi podminka?; pokud jsou vsechny Moveable, je to jasne.
				LayoutBehaviorRules r = LayoutBehavior;
				if ((r & LayoutBehaviorRules.HorizontalSizeable) != LayoutBehaviorRules.HorizontalSizeable)
					value.Width = Width;
				if ((r & LayoutBehaviorRules.VerticalSizeable) != LayoutBehaviorRules.VerticalSizeable)
					value.Height = Height;
                SetSize(value);
			}
		}
		/// <summary>
		/// Gets or sets the height and width of the area of the control within its borders.
		/// </summary>
		/// <value>
		/// A <see cref="Rectangle"/> that represents the area of this control within its borders.
		/// </value>
		/// <remarks>
		/// Setting of this property can be done for panel's child element
		/// or if <see cref="LayoutBehavior"/> is not <i>moveable</i> or <i>sizable</i> for appropriate dimension.
		/// </remarks>
		public System.Drawing.Rectangle Bounds
		{
			get 
			{
				if ((m_privateFlags & ElementInternalFlags.RecalculateBounds) == ElementInternalFlags.RecalculateBounds)
				{
					m_privateFlags &= ~(ElementInternalFlags.RecalculateBounds);	// RecalculateBounds can be changed by RecalculateBounds
					if ((m_privateFlags & ElementInternalFlags.ResizedByPanel) != ElementInternalFlags.ResizedByPanel) // Resized by parent panel
						RecalculateBounds();
				}
				return m_Bounds;
			}
			set
			{
				if(!IsContainersPanel || (value.Left == 0 && value.Top == 0))
				{
					LayoutBehaviorRules r = LayoutBehavior;
					if ((r & LayoutBehaviorRules.HorizontalSizeable) != LayoutBehaviorRules.HorizontalSizeable)
					{
						m_privateFlags |= ElementInternalFlags.LayoutUpdated;
						value.Width = Width;
					}
					if ((r & LayoutBehaviorRules.VerticalSizeable) != LayoutBehaviorRules.VerticalSizeable)
					{
						m_privateFlags |= ElementInternalFlags.LayoutUpdated;
						value.Height = Height;
					}
					if ((r & LayoutBehaviorRules.Moveable) != LayoutBehaviorRules.Moveable)
						value.Location = Location;
					if (m_layout.VerticalAlignment != VAlignment.Top || m_layout.HorizontalAlignment != HAlignment.Left ||
						m_layout.LeftMargin != value.Left || m_layout.Width != value.Width || m_layout.TopMargin != value.Top || m_layout.Height != value.Height)
					{
						InvalidateChange(value);
						m_layout = new ElementLayout(value);
						m_privateFlags |= ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
						OnLayoutChanged(System.EventArgs.Empty);
					}
				}
			}
		}
		#endregion Size, Location, Left, Top, Width, Height, Bounds
		#region Positioning Layout, Margin, HorizontalAlignment, VerticalAlignment

		/// <summary>
		/// Gets or sets the layout of the element within its parent container.
		/// </summary>
		public ElementLayout Layout
		{
			get { return m_layout; }
			set
			{
				if (!IsContainersPanel)
				{
					if (value.Size != Size || value.HorizontalAlignment == HAlignment.Stretch || value.VerticalAlignment == VAlignment.Stretch)
						m_privateFlags |= ElementInternalFlags.LayoutUpdated;
					m_privateFlags |= ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
					m_layout = value;
					OnLayoutChanged(System.EventArgs.Empty);
				}
			}
		}

		public Thickness Margin
		{
			get { return m_layout.Margin; }
			set
			{
				if (m_layout.Margin != value && !IsContainersPanel)
				{
					m_layout.Margin = value;
					m_privateFlags |= ElementInternalFlags.UpdatingLayout | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
					OnLayoutChanged(System.EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the element control should be
		///         aligned according to the horizontal relation to its parent container.
		/// </summary>
		public HAlignment HorizontalAlignment
		{
			get { return m_layout.HorizontalAlignment; }
			set
			{
				if (m_layout.HorizontalAlignment != value && !IsContainersPanel)
				{
					if ((m_layoutRules & LayoutBehaviorRules.HorizontalSizeable) == 0 && value == HAlignment.Stretch)
						return;
					m_layout.HorizontalAlignment = value;
					m_privateFlags |= ElementInternalFlags.UpdatingLayout | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
					OnLayoutChanged(System.EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the element control should be
		///         aligned according to the vertical relation to its parent container.
		/// </summary>
		public VAlignment VerticalAlignment
		{
			get { return m_layout.VerticalAlignment; }
			set
			{
				if (m_layout.VerticalAlignment != value && !IsContainersPanel)
				{
					if ((m_layoutRules & LayoutBehaviorRules.VerticalSizeable) == 0 && value == VAlignment.Stretch)
						return;
					m_layout.VerticalAlignment = value;
					m_privateFlags |= ElementInternalFlags.UpdatingLayout | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
					OnLayoutChanged(System.EventArgs.Empty);
				}
			}
		}

		internal bool MeasureNeeded()
		{
			return m_layout.HorizontalAlignment == HAlignment.Stretch ||
				m_layout.VerticalAlignment == VAlignment.Stretch ||
				m_layout.Width == 0 || m_layout.Height == 0;
		}

		#endregion

		#region Coordinates

		internal virtual void TransformToContainer(ref Point point)
		{
			int borderOffset = BorderOffset;
			Point p = Bounds.Location;
			point.X += p.X + m_padding.Left + borderOffset;
			point.Y += p.Y + m_padding.Top + borderOffset;
		}

		internal virtual void TransformFromContainer(ref Point point)
		{
			int borderOffset = BorderOffset;
			Point p = Bounds.Location;
			point.X -= p.X + m_padding.Left + borderOffset;
			point.Y -= p.Y + m_padding.Top + borderOffset;
		}


		/// <summary>
		/// Computes the location of the specified point from element container coordinates to UIElement client coordinates.
		/// </summary>
		/// <param name="containerCoordinates">A <see cref="Point"/> to convert.</param>
		/// <returns>A Point that represents converted containerCoordinates.</returns>
		public System.Drawing.Point ElementFromContainer(System.Drawing.Point containerCoordinates)
		{
			for (UIElement ce = Parent; ce != null; ce = ce.Parent)
				ce.TransformFromContainer(ref containerCoordinates);
			Point loc = Bounds.Location;
			containerCoordinates.X -= loc.X;
			containerCoordinates.Y -= loc.Y;
			return containerCoordinates;
		}

		/// <summary>
		/// Computes the size and location of the specified rectangle from element container coordinates to UIElement client coordinates.
		/// </summary>
		/// <param name="containerCoordinates">A <see cref="Rectangle"/> to convert.</param>
		/// <returns>A <see cref="Rectangle"/> that represents converted containerCoordinates. </returns>
		public System.Drawing.Rectangle ElementFromContainer(System.Drawing.Rectangle containerCoordinates)
		{
			Point p = ElementFromContainer(containerCoordinates.Location);
			return new Rectangle(p.X, p.Y, containerCoordinates.Width, containerCoordinates.Height);
		}
		#region ElementToContainer

		/// <summary>
		/// Computes size and location of the UI element in container's client coordinates.
		/// </summary>
		/// <returns>A Rectangle that represents converted bounding rectangle.</returns>
		public System.Drawing.Rectangle ElementToContainer()
		{
			Point p = ElementToContainer(Point.Empty);
			return new Rectangle(p.X, p.Y, m_Bounds.Width, m_Bounds.Height);
		}

		internal Rectangle ElementToContainer(ref Rectangle visibleClip)
		{
			Rectangle b = Bounds;
			visibleClip = b;
			if ((m_privateFlags & ElementInternalFlags.AbsoluteBounds) == 0)
			{
				for (UIElement e = Parent; e != null; e = e.Parent)
				{
					Rectangle eClient = e.ContentRectangle;
					Point eBounds = e.Bounds.Location;
					int dx = 0, dy = 0;
					if (e is UIScrollView)
					{
						UIScrollView esv = (UIScrollView)e;
						Point viewOrigin = esv.ViewOrigin;
						dx = viewOrigin.X - esv.ScrollPosition.X;
						dy = viewOrigin.Y - esv.ScrollPosition.Y;
						b.X += dx; b.Y += dy;
						visibleClip.X += dx; visibleClip.Y += dy;
					}
					visibleClip.Intersect(new Rectangle(0, 0, eClient.Width, eClient.Height));
					dx = eBounds.X + eClient.Left;
					dy = eBounds.Y + eClient.Top;
					b.X += dx; b.Y += dy;
					visibleClip.X += dx; visibleClip.Y += dy;
					if ((e.m_privateFlags & ElementInternalFlags.AbsoluteBounds) != 0)
						break;
				}
			}
			return b;
		}

		/// <summary>
		/// Computes location of a point from UI element coordinates to element container's client coordinates.
		/// </summary>
		/// <param name="point">A <see cref="Point"/> to convert.</param>
		/// <returns>A <see cref="Point"/> that represents converted point. </returns>
		public System.Drawing.Point ElementToContainer(System.Drawing.Point point)
		{
			point.X = point.X + Bounds.Location.X;
			point.Y += m_Bounds.Y;
			if ((m_privateFlags & ElementInternalFlags.AbsoluteBounds) == 0)
			{
				for (UIElement e = Parent; e != null; e = e.Parent)
				{
					e.TransformToContainer(ref point);
					if ((e.m_privateFlags & ElementInternalFlags.AbsoluteBounds) != 0)
						break;
				}
			}
			return point;
		}


		/// <summary>
		/// Converts the size and location of the specified rectangle from element coordinates to container's client coordinates.
		/// </summary>
		/// <param name="r">A <see cref="Rectangle"/> to convert.</param>
		/// <returns>A <see cref="Rectangle"/> that represents converted rectangle. </returns>
		public System.Drawing.Rectangle ElementToContainer(System.Drawing.Rectangle r)
		{
			Point p = ElementToContainer(r.Location);
			return new Rectangle(p.X, p.Y, r.Width, r.Height);
		}
		#endregion ElementToContainer

		#region ContentToContainer

		/// <summary>
		/// Converts contents rectangle of the element from control coordinates to container's client coordinates.
		/// </summary>
		/// <returns>A <see cref="Rectangle"/> that represents converted contents rectangle of the element. </returns>
		public Rectangle ContentToContainer()
		{
			return ElementToContainer(ContentRectangle);
		}

		/// <summary>
		/// Converts the size and location of the specified rectangle from element control coordinates to container's client coordinates.
		/// </summary>
		/// <param name="r">A <see cref="Rectangle"/> to convert.</param>
		/// <returns>A <see cref="Rectangle"/> that represents converted rectangle. </returns>
		public Rectangle ContentToContainer(Rectangle r)
		{
			Point p = ContentToContainer(r.Location);
			return new Rectangle(p.X, p.Y, r.Width, r.Height);
		}

		/// <summary>
		/// Converts location of a point from UI element content coordinates to element container's client coordinates.
		/// </summary>
		/// <param name="point">A <see cref="Point"/> to convert.</param>
		/// <returns>A <see cref="Point"/> that represents converted point. </returns>
		public Point ContentToContainer(Point point)
		{
			for (UIElement e = this; e != null; e = e.Parent)
				e.TransformToContainer(ref point);
			return point;
		}
		#endregion ContentToContainer

		#region ContentFromContainer
		/// <summary>
		/// Computes the size and location of the specified rectangle from element container coordinates to content coordinates of this element.
		/// </summary>
		/// <param name="containerCoordinates">A <see cref="Rectangle"/> to convert.</param>
		/// <returns>A <see cref="Rectangle"/> that represents converted containerCoordinates. </returns>
		public System.Drawing.Rectangle ContentFromContainer(System.Drawing.Rectangle containerCoordinates)
		{
			Point p = ContentFromContainer(containerCoordinates.Location);
			return new Rectangle(p.X, p.Y, containerCoordinates.Width, containerCoordinates.Height);
		}

		/// <summary>
		/// Computes the location of the specified point from element container coordinates to content coordinates of this element.
		/// </summary>
		/// <param name="containerCoordinates">A <see cref="Point"/> to convert.</param>
		/// <returns>A Point that represents converted containerCoordinates.</returns>
		public Point ContentFromContainer(System.Drawing.Point containerCoordinates)
		{
			for (UIElement e = this; e != null; e = e.Parent)
				e.TransformFromContainer(ref containerCoordinates);
			return containerCoordinates;
		}
		#endregion ContentFromContainer


		#endregion Coordinates
		#region Paddings, BorderOffset, ContentRectangle

		/// <summary>
		/// Gets or sets the space between the border of the control and its content.
		/// </summary>
		/// <value>
		/// A <see cref="Thickness"/> representing the space between the border of this control and its contents.
		/// </value>
		public Thickness Padding
		{
			get { return m_padding; }
			set
			{
				if (m_padding != value)
				{
					m_padding = value;
					ResetAutoSizeValue();
					m_privateFlags |= ElementInternalFlags.UpdatingLayout | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
					OnLayoutChanged(System.EventArgs.Empty);
				}
			}
		}

		internal int BorderOffset
		{
			get
			{
				int m = UIBrush.GetBorderThickness(m_baseAppearance.GetBackground(ElementState.Normal));
				if (m <= 0)
					return 0;
				return m;
			}
		}

		/// <summary>
		/// Gets a <see cref="Rectangle"/> representing the space within the control's borders.
		/// </summary>
		/// <value>
		/// A <see cref="Rectangle"/> representing the space within this control's borders.
		/// </value>
		public virtual System.Drawing.Rectangle ContentRectangle
		{
			get
			{
				int borderOffset = BorderOffset;
				Size sz = Size;
				sz = new Size(sz.Width - (borderOffset * 2) - m_padding.Horizontal,
					sz.Height - (borderOffset * 2) - m_padding.Vertical);
				return new Rectangle(borderOffset + m_padding.Left, borderOffset + m_padding.Top, sz.Width, sz.Height);
			}
		}
		/// <summary>
		/// Gets the coordinates of the upper-left corner of the control's content rectangle in client coordinates.
		/// </summary>
		public System.Drawing.Point ContentLocation { get { return ContentRectangle.Location; } }

		/// <summary>
		/// Gets the size of the element's content rectangle
		/// </summary>
		public System.Drawing.Size ContentSize { get { return ContentRectangle.Size; } }

		internal Size AddPadding(Size contentSize)
		{

			int borderPad = 2 * BorderOffset;
			contentSize.Width += m_padding.Horizontal + borderPad;
			contentSize.Height += m_padding.Vertical + borderPad;
			return contentSize;
		}

		internal Size CorrectMeasure(Size contentSize)
		{
			int borderPad = 2 * BorderOffset;

			if (HorizontalAlignment == HAlignment.Stretch)
				contentSize.Width += m_padding.Horizontal + borderPad;
			else
				contentSize.Width = m_layout.Width;
			if (VerticalAlignment == VAlignment.Stretch)
				contentSize.Height += m_padding.Vertical + borderPad;
			else
				contentSize.Height = m_layout.Height;
			return contentSize;
		}
		
		#endregion Paddings, BorderOffcet, ContentRectangle
		#region Measure, DesiredSize

		/// <summary>
		/// Gets the size that is the upper limit that the element can determine.
		/// For example, when overridden in a derived class, a <see cref="Button"/> control
		/// can determine that it needs no more than 300 pixels.
		/// </summary>
		/// <value>
		/// A <see cref="Size"/> representing the width and height constraints for an
		/// element.
		/// </value>
		public virtual Size DesiredSize
		{
			get
			{
				if(m_parent != null)
					return Measure(m_parent.ContentSize);
				return DefaultSize;
			}
		}

		public Size Measure(Size desiredArea)
		{
			if (HorizontalAlignment != HAlignment.Stretch && VerticalAlignment != VAlignment.Stretch)
				return Layout.Size;
			if (ElementContainer == null)
				return CorrectMeasure(Size.Empty);
			using (Graphics gx = ElementContainer.CreateGraphics())
			{
				return Measure(gx, desiredArea);
			}
		}


		protected internal virtual System.Drawing.Size Measure(System.Drawing.Graphics gx, System.Drawing.Size desiredArea)
		{
			Size m = m_layout.GetBounds(desiredArea).Size;
			return CorrectMeasure(m);
		}
		#endregion Measure
		#region Layout suspend
		public bool IsLayoutSuspended
		{
			get { return m_control == null || m_control.IsLayoutSuspended; }
		}

		public void UpdateLayout()
		{
			m_privateFlags |= ElementInternalFlags.LayoutUpdated;
			if (!IsLayoutSuspended)
			{
				ElementContainer.PaintLocked = true;
				DoLayoutUpdate();
				ElementContainer.PaintLocked = false;
				m_privateFlags &= ~ElementInternalFlags.UpdatingLayout;
				Invalidate();
			}
		}
		#endregion Layout suspend

		protected virtual void OnResize(System.Drawing.Size newCtrlSize)
		{
		}

		#endregion Layout

		#region Capture

		public bool Capture
		{
			get
			{
				UIElementControl ctrl = ElementContainer;
				return ctrl != null && ctrl.MouseCapture == this;
			}
			set
			{
				UIElementControl ctrl = ElementContainer;
				if(ctrl != null)
				{
					if(value)
						ctrl.SetCapture(this);
					else
						ctrl.ReleaseCapture(this);
				}
			}
		}

		#endregion

		#region Gesture
		/// <summary>
		/// Gets or sets a value indicating whether or not gestures support is enabled.
		/// </summary>
		protected internal virtual bool EnableGestures
		{
			get
			{
				return HasFlags(ElementInternalFlags.EnableGestures);
			}
			set
			{
				SetFlags(ElementInternalFlags.EnableGestures, value);
			}
		}
		#endregion

		#region Mouse
		/// <summary>
		/// Occurs when the mouse pointer is over the control and a mouse button is pressed.
		/// </summary>
		public event UIMouseEventHandler MouseDown;

		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
		protected internal virtual void OnMouseDown(UIMouseEventArgs e)
		{
			if (MouseDown != null)
				MouseDown(this, e);
		}

		internal virtual void ResetMouseEvent(UIMouseEventArgs e)
		{
		}
		
		/// <summary>
		/// Occurs when the mouse pointer is moved over the control.
		/// </summary>
		public event UIMouseEventHandler MouseMove;

		/// <summary>
		/// Raises the MouseMove event.
		/// </summary>
		protected internal virtual void OnMouseMove(UIMouseEventArgs e)
		{
			if (MouseMove != null)
				MouseMove(this, e);
		}

		/// <summary>
		/// Occurs when the pointer is over the control and a mouse button is released.
		/// </summary>
		public event UIMouseEventHandler MouseUp;

		/// <summary>
		/// Raises the MouseUp event.
		/// </summary>
		protected internal virtual void OnMouseUp(UIMouseEventArgs e)
		{
			if (MouseUp != null)
				MouseUp(this, e);
		}

		/// <summary>
		/// Occurs when the element is clicked.
		/// </summary>
		public event UIMouseEventHandler Click;

		/// <summary>
		/// Raises the Click method.
		/// </summary>
		protected internal virtual void OnClick(UIMouseEventArgs e)
		{
			if (Click != null)
				Click(this, e);
		}
		#endregion

		#region Keyboard
		/// <summary>
		/// Occurs when a key is pressed while the element has focus.
		/// </summary>
		public event System.Windows.Forms.KeyEventHandler KeyDown;

		protected virtual void OnKeyDown(KeyEventArgs e)
		{
			if (KeyDown != null)
				KeyDown(this, e);
		}

		internal void ProcessKeyDown(KeyEventArgs e)
		{
			OnKeyDown(e);
			if (!e.Handled && !IsTemplate) // tab in template have to be routed down to container
			{
				Keys k = e.KeyCode;
				if (k >= Keys.Left && k <= Keys.Down)
				{
					bool next = k == Keys.Right || k == Keys.Down;
					if (SelectNextControl(next))
					{
						e.Handled = true;
						return;
					}
				}
				else if (k == Keys.Tab)
				{
					if (SelectNextControl(!e.Shift))
					{
						e.Handled = true;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Occurs when a key is released while the element has focus.
		/// </summary>
		public event System.Windows.Forms.KeyEventHandler KeyUp;

		protected virtual void OnKeyUp(KeyEventArgs e)
		{
			if (KeyUp != null)
				KeyUp(this, e);
		}

		internal void ProcessKeyUp(KeyEventArgs e)
		{
			OnKeyUp(e);
		}

		public event System.Windows.Forms.KeyPressEventHandler KeyPress;

		protected virtual void OnKeyPress(KeyPressEventArgs e)
		{
			if (KeyPress != null)
				KeyPress(this, e);
		}

		internal void ProcessKeyPress(KeyPressEventArgs e)
		{
			OnKeyPress(e);
		}

		public virtual bool SelectNextControl(UIElement ctl, bool forward, bool tabStopOnly, bool nested, bool wrap, bool allowOutsideControls)
		{
			UIPanel This = this is UIPanel ? (UIPanel)this : null;
			if (This != null)
			{
				UIElementCollection ctrls = This.Children;
				UIElement c = ctrls.GetNextByTabIndex(ctl, forward, tabStopOnly, nested);
				if (c != null)
				{
					c.Focus();
					return true;
				}
			}
			if (m_parent != null)
				return m_parent.SelectNextControl(this, forward, tabStopOnly, nested, wrap, allowOutsideControls);

			// this element is not member of panel collection
			if (m_control != null)
			{
				if (allowOutsideControls)
				{
					Control parent = m_control.Parent;
					if (parent != null && parent.SelectNextControl(m_control, forward, tabStopOnly, nested, wrap))
						return true;
				}
				if (wrap)
				{
					UIPanel containerPanel = m_control.m_elementCtrl as UIPanel;
					if (containerPanel != null && containerPanel.SelectNextControl(null, true, true, true, false, false))
						return true;
				}
			}
			return false;
		}

		public bool SelectNextControl(bool forward)
		{
			return m_parent != null && m_parent.SelectNextControl(this, forward, true, true, true, true);
		}

		#endregion Keyboard

		#region Focus

		/// <summary>
		/// Occurs when the element control receives focus.
		/// </summary>
		public event System.EventHandler GotFocus;

		/// <summary>
		/// Occurs when the control loses focus.
		/// </summary>
		public event System.EventHandler LostFocus;

		/// <summary>
		/// Raises the GotFocus event.
		/// </summary>
		protected internal virtual void OnGotFocus()
		{
			ResetActualDrawObjects();
			if (GotFocus != null)
				GotFocus(this, System.EventArgs.Empty);
			if (m_baseAppearance.HasBackground(ElementState.Focused))
			{
				if ((m_parent is UIPanel) && ((UIPanel)m_parent).EnsureVisible(this))
					return;
				Invalidate();
			}
		}

		/// <summary>
		/// Raises the LostFocus event.
		/// </summary>
		protected internal virtual void OnLostFocus()
		{
			ResetActualDrawObjects();
			if (LostFocus != null)
				LostFocus(this, System.EventArgs.Empty);
			if (m_baseAppearance.HasBackground(ElementState.Focused))
				Invalidate();
		}

		public bool IsFocusable
		{
			get { return (m_privateFlags & ElementInternalFlags.IsFocusable) == ElementInternalFlags.IsFocusable; }
			set { SetFlags(ElementInternalFlags.IsFocusable, value); }
		}

		/// <summary>
		/// Gets a value indicating whether the control has input focus.
		/// </summary>
		/// <value>
		/// <b>True</b> if the element has input focus; otherwise, <b>false</b>.
		/// </value>
		public bool Focused
		{
			get { return m_control != null && m_control.FocusedElement == this; }
		}

		/// <summary>
		/// Sets input focus to the element of container.
		/// </summary>
		/// <remarks>
		/// To receive input focus, the element container (not this element) must have input focus.
		/// </remarks>
		public void Focus()
		{
			if (m_control != null)
				m_control.SetFocusedElement(this);
		}
		#endregion

		#region TabIndex
		int _TabIndex = -1;

		/// <summary>
		/// Gets or sets the tab order of the element.
		/// </summary>
		/// <remarks>
		/// The <b>TabIndex</b> property indicates the position of the
		/// element in the tab order of elements contained in the element container.
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException">
		/// The assigned value is less than zero.
		/// </exception>
		public int TabIndex
		{
			get
			{
				if (_TabIndex >= 0)
					return _TabIndex;
				return 0;
			}
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("TabIndex", String.Format("Value of '{0}' is not valid for 'TabIndex'. 'TabIndex' must be greater than or equal to 0.", value));
				_TabIndex = value;
			}
		}

		#endregion

		// internal flags mehthods
		#region flags methods

		internal bool HasFlags(ElementInternalFlags flag)
		{
			return (m_privateFlags & flag) == flag;
		}

		internal bool HasSomeFlag(ElementInternalFlags flag)
		{
			return (m_privateFlags & flag) != 0;
		}

		internal bool SetFlags(ElementInternalFlags flag, ElementInternalFlags mask)
		{
			if((m_privateFlags & mask) != flag)
			{
				m_privateFlags &= ~mask;
				m_privateFlags |= flag;
				if ((mask & ~(ElementInternalFlags.RecalculateBounds | ElementInternalFlags.AbsoluteBoundsToTop)) != 0)
					m_actualDrawObjects = null;
			}
			return true;
		}

		internal bool SetFlags(ElementInternalFlags flag, bool bSet)
		{
			if(bSet)
			{
				if ((m_privateFlags & flag) == flag)
					return false;
				m_privateFlags |= flag;
			}
			else
			{
				if ((m_privateFlags & flag) == 0)
					return false;
				m_privateFlags &= ~flag;
			}
			if ((flag & ~(ElementInternalFlags.RecalculateBounds | ElementInternalFlags.AbsoluteBoundsToTop)) != 0)
				m_actualDrawObjects = null;
			return true;
		}
		#endregion


		/// <summary>
		/// Indicates that the element and its all enclosing parents are Enabled and Visible. 
		/// </summary>
		/// <remarks>
		/// It is a local state that looks if the element is enabled and also checks if parent panels are enabled and visible. 
		/// </remarks>
		internal bool IsEnabledVisible
		{
			get { return ((m_privateFlags & (ElementInternalFlags.Visible | ElementInternalFlags.DisabledDraw | ElementInternalFlags.Template)) == ElementInternalFlags.Visible); }
		}

		internal virtual void SetContainer(UIElementControl control, UIControl parent)
		{
			m_parent = parent;
			m_control = control;
			OnParentChanged(System.EventArgs.Empty);
		}

		internal virtual void Copy(UIElement src)
		{
			m_Bounds = src.m_Bounds;
			m_layout = src.m_layout;
			m_padding = src.m_padding;
			m_privateFlags = src.m_privateFlags;
			m_control = src.m_control;
			if (src.VisualizationFromStyle)
				m_baseAppearance = src.m_baseAppearance;
			else
			{
				m_baseAppearance.Dispose();
				m_baseAppearance = src.m_baseAppearance.Clone(this);
			}
		}

		#region ParentChanged
		/// <summary>
		/// Occurs when the elements parent container is changed.
		/// </summary>
		public event System.EventHandler ParentChanged;

		/// <summary>
		/// Called when the value of the element's Parent property changes.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>
		/// When overridden in a derived class, be sure to call the base class's OnParentChanged method.
		/// </remarks>
		protected virtual void OnParentChanged(System.EventArgs e)
		{
			if ((m_privateFlags & ElementInternalFlags.LayoutUpdated) != 0 && !IsLayoutSuspended)
				UpdateLayout();
			if ((m_privateFlags & (ElementInternalFlags.Template | ElementInternalFlags.AutoSizeMode)) == ElementInternalFlags.AutoSizeMode)
			{
				RecalculateBounds();
				m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
			}
			if (ParentChanged != null)
				ParentChanged(this, System.EventArgs.Empty);
		}
		#endregion

		#region GridPosition
		GridLocation m_gridPosition = Renvaren.UIElements.GridLocation.Empty;

		internal GridLocation GridLocation
		{
			get
			{
				return m_gridPosition;
			}
			set
			{
				if (m_gridPosition != value)
				{
					if (value.ColumnSpan < 1) value.ColumnSpan = 1;
					if (value.RowSpan < 1) value.RowSpan = 1;
					m_gridPosition = value;
					if (Parent is UIGridPanel)
						((UIGridPanel)Parent).UpdateGridPosition(this);
				}
			}
		}

		internal void SetGridPanelPosition(Rectangle parentArea)
		{
			ElementLayout oldLayout = ElementLayout.Empty;
			Rectangle oldBounds = oldLayout.GetBounds(parentArea);

			if (oldBounds != m_Bounds)
			{
				InvalidateChange(oldBounds);
				m_layout = oldLayout;
				m_Bounds = oldBounds;
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
				OnResize(m_Bounds.Size);
			}
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
		}
		#endregion

		#region SetPanelLayout
		internal void SetWrapPanelPosition(Rectangle parentArea)
		{
			Rectangle b = m_layout.GetBounds(parentArea);
			if (b != m_Bounds)
			{
				InvalidateChange(b);
				m_Bounds = b;
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
				OnResize(m_Bounds.Size);
			}
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
		}

		internal void SetStackPanelPosition(Rectangle parentArea, bool bVertical)
		{
			Thickness m = Thickness.Empty;
			Size sz = Size;
			if (bVertical)
			{
				HAlignment ha = m_layout.HorizontalAlignment;
				switch (ha)
				{
					case HAlignment.Left:
						m.Left = m_layout.Margin.Left;
						break;
					case HAlignment.Right:
						m.Right = m_layout.Margin.Right;
						break;
					default:
						break;
				}
				m_layout = new ElementLayout(ha, VAlignment.Center, m, sz);
			}
			else
			{
				VAlignment va = m_layout.VerticalAlignment;
				switch (va)
				{
					case VAlignment.Top:
						m.Top = m_layout.Margin.Top;
						break;
					case VAlignment.Bottom:
						m.Bottom = m_layout.Margin.Bottom;
						break;
					default:
						break;
				}
				m_layout = new ElementLayout(HAlignment.Center, va, m, sz);
			}

			m_Bounds = m_layout.GetBounds(parentArea);
			if (m_Bounds.Size != sz)
			{
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
				OnResize(m_Bounds.Size);
			}
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
		}

		#endregion


		// styles
		internal bool StyleApplying 
		{ 
			get { return (m_privateFlags & ElementInternalFlags.StyleApplying) == ElementInternalFlags.StyleApplying; } 
			set { SetFlags(ElementInternalFlags.StyleApplying, value); } 
		}

		internal bool IsTemplate { get { return (m_privateFlags & ElementInternalFlags.Template) == ElementInternalFlags.Template; } }
		internal bool IsContainersPanel { get { return m_control != null && m_control.m_elementCtrl == this; } }

		protected internal bool ClipContentArea
		{
			get { return (m_privateFlags & ElementInternalFlags.ClipContent) == ElementInternalFlags.ClipContent; }
			set { SetFlags(ElementInternalFlags.ClipContent, value); }
		}

		#region Layout Update
		internal virtual void DoLayoutUpdate()
		{
			OnLayoutUpdated();
		}

		protected internal virtual void OnLayoutUpdated()
		{
			if ((m_privateFlags & (ElementInternalFlags.Template | ElementInternalFlags.AutoSizeMode)) == ElementInternalFlags.AutoSizeMode)
				m_privateFlags |= ElementInternalFlags.RecalculateBounds;
		}

		internal void SetContainerSize(Size sz)
		{
			SetFlags(ElementInternalFlags.LockOnResized, true);
			m_control.Size = sz;
			m_layout = ElementLayout.Empty;
			m_Bounds.Location = Point.Empty;
			m_Bounds.Size = sz;
			SetFlags(ElementInternalFlags.LockOnResized, false);
		}
		internal void RecalculateBounds()	// elements is always local
		{
			if ((m_privateFlags & (ElementInternalFlags.AutoSizeMode | ElementInternalFlags.Template)) == ElementInternalFlags.AutoSizeMode && !IsLayoutSuspended)
			{
				m_privateFlags |= ElementInternalFlags.ValidAutoSize;
				SetSize(DesiredSize);
			}
			if (m_parent != null)
				RecalculateBounds(m_parent.ContentSize);
			else
				if (m_control != null)
			{
				if (m_control.m_elementCtrl != this)
					RecalculateBounds(m_control.Size);
				else
				{
					Size sz = m_Bounds.Size;
					m_Bounds = new Rectangle(0, 0, m_control.Size.Width, m_control.Size.Height);
					m_layout = ElementLayout.Empty;
					if (m_Bounds.Size != sz)
					{
						SetFlags(ElementInternalFlags.LayoutUpdated, true);
						OnResize(m_Bounds.Size);
					}
					m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
				}
			}
		}

		internal void RecalculateBounds(Size parentArea)
		{
			Size sz = m_Bounds.Size;
			m_Bounds = m_layout.GetBounds(parentArea);
			if (m_Bounds.Size != sz)
			{
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
				OnResize(m_Bounds.Size);
			}
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
		}

		internal void OnContainerResized(Size sz)
		{
			bool bSizeChanged = Size != sz;
			m_Bounds = new Rectangle(0, 0, sz.Width, sz.Height);
			m_layout = new ElementLayout(0);
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;

			if (bSizeChanged)
			{
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
				OnResize(sz);
			}
		}

		internal bool SetSize(Size sz)
		{
			if (Size != sz)
			{
				if (IsContainersPanel)
					SetContainerSize(sz);
				else
				{
					InvalidateChange(new Rectangle(m_Bounds.X, m_Bounds.Y, sz.Width, sz.Height));
					m_layout.Size = sz;
					m_privateFlags |= ElementInternalFlags.UpdatingLayout | ElementInternalFlags.LayoutUpdated | ElementInternalFlags.RecalculateBounds;
				}
				OnLayoutChanged(System.EventArgs.Empty);
				return true;
			}
			return false;
		}

		internal virtual void RegisterAsTemplate(UIControl owner)
		{
			bool bWasTemplate = (m_privateFlags & ElementInternalFlags.Template) == ElementInternalFlags.Template;
			UIControl oldParent = m_parent;
			if (oldParent != null && oldParent != owner)
				Parent = null;
			m_privateFlags &= ~ElementInternalFlags.AbsoluteBounds;
			m_privateFlags |= ElementInternalFlags.Template;
			m_layoutRules = LayoutBehaviorRules.MoveableAndSizeable;
			m_parent = owner;
			if (owner != null)
				m_control = owner.ElementContainer;
			if (oldParent != owner || !bWasTemplate)
				OnParentChanged(System.EventArgs.Empty);
		}
		#endregion

		internal void CalculateBounds(Rectangle parentArea)
		{
			bool bResize = m_Bounds.Size != parentArea.Size;
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
			m_Bounds = m_layout.GetBounds(parentArea);
			if (bResize)
				OnResize(parentArea.Size);
		}

		internal void SetPosition(Point p, Size sz)
		{
			bool bResize = m_Bounds.Size != sz;
			m_privateFlags &= ~ElementInternalFlags.RecalculateBounds;
			m_Bounds = m_layout.GetBounds(sz);
			if (bResize)
				OnResize(sz);
			m_Bounds.Offset(p.X, p.Y);
		}

		internal void ShiftElement(int shiftX, int shiftY)
		{
			m_Bounds.Offset(shiftX, shiftY);
		}

		#region Style

		#region OnInitializeStyle

		protected virtual void OnInitializeStyle(Renvaren.UIElements.Themes.UIStyle style, string styleName)
		{
			if(style != null)
				style.ApplyStyle(this);
			else if(styleName != null)
				Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.ApplyStyle(this, styleName);
			else
				Renvaren.UIElements.Themes.UIThemeManager.CurrentTheme.ApplyStyle(this);
			if (m_baseAppearance == null)
			{
				m_baseAppearance = new UIBaseAppearance(this);
				SetDefaultAppearance(m_baseAppearance, null);
				for (int i = 0; i < (int)ElementState.ElementStateNumber; i++)
				{
					ElementState state = (ElementState)i;
					UIBrush br = m_baseAppearance.GetBackground(state);
					if (br != null && !br.HasPropertyChangedEvent)
						br.PropertyChanged += new UIBrushEventHandler(OnBackgroundChanged);
				}
			}
		}

		internal virtual void SetDefaultAppearance(UIBaseAppearance p, Renvaren.UIElements.Themes.UIStyle style)
		{
			ElementState state = ElementState.Normal;
			if (p.GetBackground(state) == null)
				p.SetBackground(state, new UIBrush());
			Size = new Size(80,20);
			if (null != style)
				style.Size = Size;
		}
		#endregion OnInitializeStyle

		#region Appearance Object

		/// <summary>
		/// Gets a value indicating if a UIElement was drawn from style object.
		/// </summary>
		internal bool VisualizationFromStyle
		{
			get
			{
				return !(m_baseAppearance.Owner == this);
			}
		}

		/// <summary>
		/// Gets a style that the UIElement depends on.
		/// </summary>
		internal Renvaren.UIElements.Themes.UIStyle Style
		{
			get
			{
				return m_baseAppearance.Owner is Themes.UIStyle ? (Themes.UIStyle)m_baseAppearance.Owner : null;
			}
		}

		private static UIBaseAppearance m_invalid;
		internal UIBaseAppearance m_baseAppearance;

		internal static bool WinCEPlatform = false;

		private bool DisposeAppearence()
		{
			if(m_baseAppearance != m_invalid && m_baseAppearance.Owner == this)
			{
				for (int i = 0; i < (int)ElementState.ElementStateNumber; i++)
				{
					UIBrush br = m_baseAppearance.GetBackground((ElementState)i);
					if(br != null && br.HasPropertyChangedEvent)
						br.PropertyChanged -= new UIBrushEventHandler(OnBackgroundChanged);
				}
				m_baseAppearance.Dispose();
				m_baseAppearance = null;
				return true;
			}
			return false;
		}

		internal void CloneElementStyle()
		{
			CloneElementStyle(m_baseAppearance);
		}

		internal void CloneElementStyle(Renvaren.UIElements.UIBaseAppearance src)
		{
			m_actualDrawObjects = null;
			if (m_baseAppearance.Owner != this)
			{
				m_baseAppearance = src.Clone(this);
				for (int i = 0; i < (int)ElementState.ElementStateNumber; i++)
				{
					UIBrush br = m_baseAppearance.GetBackground((ElementState)i);
					if (br != null)
						br.PropertyChanged += new UIBrushEventHandler(OnBackgroundChanged);
				}
			}
		}

		protected internal virtual void OnApplyStyle(UIStyle style)
		{
			UIBaseAppearance bap = style.UIBaseAppearance;
			m_padding = style.m_padding;
			if (!style.Size.IsEmpty)
				Size = style.Size;

			if (bap != null)
			{
				if (m_baseAppearance != null && m_baseAppearance.Owner == this)
					DisposeAppearence();
				m_baseAppearance = bap;
			}

			if (!WinCEPlatform && m_baseAppearance != null)
				CloneElementStyle();
		}
		#endregion Appearance Object
		#endregion Style

		#region UIElement.UIElementEventHandler
		public delegate void UIElementEventHandler(object sender, UIElement.UIElementEventArgs e);
		#endregion UIElement.UIElementEventHandler

		#region UIElement.UIElementEventArgs
		public class UIElementEventArgs
		{
			private UIElement m_element;

			public UIElementEventArgs(UIElement element)
			{
				m_element = element;
			}

			public UIElement Element
			{ get { return m_element; } }
		}
		#endregion UIElement.UIElementEventArgs

		#region UIElement.UIElementCollection

		/// <summary>
		/// Provides methods of <see cref="UIControl"/> and <see cref="UIPanel"/>.
		/// </summary>
		/// <remarks>
		/// <see cref="Parent"/> sets or gets if the <see cref="UIElement"/> is child of
		/// <see cref="UIControl"/> or <see cref="UIPanel"/>.
		/// </remarks>
		public class UIElementCollection : System.Collections.CollectionBase
		{
			private UIPanel m_owner;
			private int m_maxTabIndex = -1;

			public UIElementCollection(UIPanel owner)
			{
				m_owner = owner;
			}

			protected UIPanel Owner { get { return m_owner; } }

			public virtual int Add(UIElement value)
			{
				int ret = List.Add(value);
				UpdateTabIndex(value);
				return ret;
			}

			public void Insert(int index, UIElement value)
			{
				List.Insert(index, value);
				UpdateTabIndex(value);
			}

			public void Remove(UIElement value)
			{
				int index = List.IndexOf(value);
				if (index >= 0)
					RemoveAt(index);
			}

			private void UpdateTabIndex(UIElement value)
			{
				if (value._TabIndex < 0)
					value._TabIndex = ++m_maxTabIndex;
				else
				{
					if (value._TabIndex > m_maxTabIndex)
						m_maxTabIndex = value._TabIndex;
				}
			}

			public bool Contains(UIElement value)
			{
				return List.Contains(value);
			}

			internal void BringToFront(UIElement child)
			{
				SetChildIndex(child, Count - 1);
			}

			public void SendToBack(UIElement child)
			{
				SetChildIndex(child, 0);
			}

			public void SetChildIndex(UIElement child, int newIndex)
			{
				int curIndex = List.IndexOf(child);
				if (newIndex < 0) return;
				if (newIndex >= Count) newIndex = Count - 1;
				if (curIndex < 0 || curIndex == newIndex)
					return;
				UIElement e = this[newIndex];
				this[newIndex] = child;
				this[curIndex] = e;
				child.Invalidate();
			}

			public int GetChildIndex(UIElement child)
			{
				return List.IndexOf(child);
			}

			public int GetChildIndex(UIElement child, out UIElementCollection nestedCollection)
			{
				int index = List.IndexOf(child);
				if (index < 0)
				{
					foreach (UIElement e in List)
					{
						if (e is UIPanel)
						{
							index = ((UIPanel)e).Children.GetChildIndex(child, out nestedCollection);
							if (index >= 0)
								return index;
						}
					}
				}
				nestedCollection = this;
				return index;
			}

			public int IndexOf(UIElement value)
			{
				return List.IndexOf(value);
			}

			private static bool HigherTabIndex(UIElement e, UIElement elemToCompare)
			{
				return e.TabIndex > elemToCompare.TabIndex;
			}
			private static bool LowerTabIndex(UIElement e, UIElement elemToCompare)
			{
				return e.TabIndex < elemToCompare.TabIndex;
			}

			public UIElement GetNextByTabIndex(UIElement element, bool forward, bool tabStopOnly, bool nested)
			{
				Func<UIElement, UIElement, bool>
					hasHigherTabIndex,
					hasLowerTabIndex;

				int index, end, delta;
				if (forward)
				{
					hasHigherTabIndex = HigherTabIndex;
					hasLowerTabIndex = LowerTabIndex;
					index = 0;
					end = Count;
					delta = 1;
				}
				else
				{
					hasHigherTabIndex = LowerTabIndex;
					hasLowerTabIndex = HigherTabIndex;
					index = Count - 1;
					end = -1;
					delta = -1;
				}

				UIElement retElement = null;
				if (element != null)
				{
					bool thisElementAdded = false;
					for (int i = index; i != end; i += delta)
					{
						UIElement e = this[i];
						if (e.IsEnabledVisible && (!tabStopOnly || e.IsFocusable || nested && e is UIPanel))
						{
							if ((hasHigherTabIndex(e, element) || (e.TabIndex == element.TabIndex && thisElementAdded != false)))
							{
								if (retElement == null || hasLowerTabIndex(e, retElement))
									retElement = e;
							}
						}
						if (e == element)
							thisElementAdded = true;
					}
				}
				else
				{
					for (int i = index; i != end; i += delta)
					{
						UIElement e = this[i];
						if (e.IsEnabledVisible && (!tabStopOnly || e.IsFocusable || nested && e is UIPanel))
						{
							if (retElement == null || hasLowerTabIndex(e, retElement))
								retElement = e;
						}
					}
				}

				if (nested && retElement is UIPanel)
				{
					UIElement e = ((UIPanel)retElement).Children.GetNextByTabIndex(null, forward, tabStopOnly, nested);
					if (e == null)
						e = GetNextByTabIndex(retElement, forward, tabStopOnly, nested);
					return e;
				}
				return retElement;
			}

			public UIElement this[int index]
			{
				get
				{
					if (index >= 0 && index < List.Count)
						return ((UIElement)(InnerList[index]));
					return null;
				}
				set
				{
					if (index >= 0 && index < List.Count)
						List[index] = value;
				}
			}

			protected override void OnInsert(int index, object value)
			{
				UIElement newValue = value as UIElement;
				if (newValue != null && newValue.Parent != null && newValue.Parent != m_owner && newValue.Parent is UIPanel)
					((UIPanel)newValue.Parent).Children.Remove(newValue);
				base.OnInsert(index, value);
			}

			protected override void OnInsertComplete(int index, object value)
			{
				UIElement newValue = value as UIElement;
				if (newValue != null)
				{
					newValue.SetContainer(m_owner.ElementContainer, m_owner);
					if (m_owner != null)
						m_owner.OnControlAdded(new UIElement.UIElementEventArgs(newValue));
				}
				base.OnInsertComplete(index, value);
			}

			protected override void OnRemoveComplete(int index, object value)
			{
				UIElement oldValue = value as UIElement;
				if (oldValue != null)
				{
					oldValue.SetContainer(null, null);
					if (m_owner != null)
						m_owner.OnControlRemoved(new UIElement.UIElementEventArgs(oldValue));
				}
				base.OnRemoveComplete(index, value);
			}

			protected override void OnClear()
			{
				for (int i = 0; i < Count; i++)
					OnRemoveComplete(i, this[i]);
				base.OnClear();
			}
		}

		#endregion UIElement.UIElementCollection
	}
	#endregion UIElement
}
