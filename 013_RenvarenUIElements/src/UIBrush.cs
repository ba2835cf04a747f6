/*
 * Holds the fill and border settings of a UI element: a solid back color, an optional gradient, an
 * optional image brush, a border thickness and color, and which corners are rounded and by how
 * much. Every property setter drops the cached GDI brushes and the shared round-corner cache
 * entries that depend on the changed value, then raises PropertyChanged with a BrushProperty flag
 * so owners can repaint. Draw passes the settings to UIBrushHelper, which calls back into
 * GetClipRegion and CornerTemplate; these keep one RoundCornerCache index each, which Reset
 * releases and Copy add-refs. The static Is* helpers accept a null brush.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;

using Renvaren.Drawing;
using Renvaren.UIElements.Internals;

namespace Renvaren.UIElements
{
	/// <summary>
	/// This class describes paint properties. It can describes solid as well as gradient color.
	/// </summary>
	public class UIBrush : IDisposable
	{
		#region Private variables
		/// <summary>
		/// Union of the BrushProperty flags for back color, border thickness and color, corner
		/// radius and style, image and image layout.
		/// </summary>
		internal const BrushProperty AllAttributes =
			BrushProperty.BackColor|BrushProperty.BorderThickness|BrushProperty.BorderColor|BrushProperty.CornerRadius|
			BrushProperty.CornerStyle|BrushProperty.Image|BrushProperty.ImageLayout;

		/** Background color properties */
		private Color m_backColor = Color.Transparent;
		/// <summary>
		/// Null means no image settings at all; the ImageBrush property creates it on demand, while
		/// read-only getters check the field so they do not allocate.
		/// </summary>
		private UIImageBrush m_imageBrush;
		/// <summary>
		/// Set through the Gradient property so that the brush subscribes to the gradient's
		/// PropertyChanged.
		/// </summary>
		private GradientColor m_gradient;
		/// <summary>
		/// Cached SolidBrush built lazily by BackBrush; every change of the back color disposes it.
		/// </summary>
		private Brush m_backBrush; // solid brush for painting the background

		/** Border attributes */
		private short m_borderThickness; // defints the width of the border in pixels
		private Color m_borderColor = SystemColors.WindowFrame; // defines the color of the border
		private Brush m_borderBrush; // solid brush for painting the border

		/// <summary>
		/// Holds BorderScaled, RoundScaled and SharedImage, and is passed by ref to UIImageBrush,
		/// which may change it.
		/// </summary>
		private InternalBrushFlags m_internalFlags;

		/** Round-Corner attributes */
		private RoundedCornerStyles m_cornerStyle = RoundedCornerStyles.TopLeft | RoundedCornerStyles.TopRight | RoundedCornerStyles.BottomRight | RoundedCornerStyles.BottomLeft;
		private short m_cornerRadius; // defines the curve of the corner in pixels
		/// <summary>
		/// Index of a reference held in RoundCornerCache; 0 means none is held, and a held one must
		/// be released with DelRef.
		/// </summary>
		private short m_regionIndex; // cache of the clip region
		/// <summary>
		/// Same rule as m_regionIndex; the bitmap depends on radius, border and colors, so those
		/// setters release it.
		/// </summary>
		private short m_roundBmpIndex; // cache of the corners bitmap

		private UIBrushEventHandler m_propertyChanged;
		#endregion Private variables

		/// <summary>
		/// Reading this creates the image brush on first use.
		/// </summary>
		internal UIImageBrush ImageBrush
		{
			get 
			{
				if (m_imageBrush == null)
					m_imageBrush = new UIImageBrush(); 
				return m_imageBrush; 
			}
		}

		#region Constructors
		/// <summary>
		/// Constructor. Creates new instance of this class with default values.
		/// </summary>
		public UIBrush()
		{
		}

		/// <summary>
		/// Initializes an instance of UIBrush class with default values and background color specified by bkgColor parameter.
		/// </summary>
		public UIBrush(Color bkgColor)
		{
			m_backColor = bkgColor;
		}

		internal UIBrush(short borderThickness, short cornerRadius)
		{
			m_borderThickness = borderThickness;
			m_cornerRadius = cornerRadius;
		}

		/// <summary>
		/// Initializes an instance of UIBrush class that will draw the rectangle with border. Color of the border and the background is specified by borderColor and bkgColor parameters respectivelly.
		/// </summary>
		public UIBrush(Color bkgColor, Color borderColor, int borderThickness)
		{
			m_backColor = bkgColor;
			m_borderColor = borderColor;
			// The cast to short truncates, as in the BorderThickness setter.
			m_borderThickness = (short)borderThickness;
		}

		public UIBrush(Image image)
		{
			ImageBrush.m_image = image;
		}
		
		public UIBrush(GradientColor gradient)
		{
			m_gradient = gradient;
		}

		#endregion Constructors

		#region Reset & Dispose

		#region IDisposable Members

		public virtual void Dispose()
		{
			Reset();
		}
		#endregion

		/// <summary>
		/// Scales border thickness and corner radius by dx at most once each; the flags stop a
		/// second call from scaling again until the matching setter clears them. Example: thickness
		/// 2, radius 5, dx 1.5 gives 3 and 7, since the cast truncates 7.5.
		/// </summary>
		internal void Scale(float dx, float dy)
		{
			if (m_borderThickness > 0 && (m_internalFlags & InternalBrushFlags.BorderScaled) == 0)
			{
				m_internalFlags |= InternalBrushFlags.BorderScaled;
				m_borderThickness = (short)(dx * m_borderThickness);
			}
			if (m_cornerRadius > 0 && (m_internalFlags & InternalBrushFlags.RoundScaled) == 0)
			{
				m_internalFlags |= InternalBrushFlags.RoundScaled;
				m_cornerRadius = (short)(dx * m_cornerRadius);
			}
		}

		#region Operation '='
		/// <summary>
		/// Compares colors, border thickness, corner style and radius; image brushes and gradients
		/// must be both absent or both equal. Cache indexes and internal flags are not compared.
		/// </summary>
		public bool Equals(UIBrush src)
		{
			if (src == null)
				return false;

			if (m_backColor != src.m_backColor || m_borderThickness != src.m_borderThickness || m_borderColor != src.m_borderColor || m_cornerStyle != src.m_cornerStyle || m_cornerRadius != src.m_cornerRadius)
				return false;

			if (m_imageBrush != null || src.m_imageBrush != null)
			{
				if (m_imageBrush != null && src.m_imageBrush != null)
				{
					if (!m_imageBrush.Equals(src.m_imageBrush))
						return false;
				}
				else
					return false;
			}

			if (m_gradient != null && src.m_gradient != null)
			{
				if (!m_gradient.Equals((object)src.m_gradient))
					return false;
			}
			else if (m_gradient != null || src.m_gradient != null)
				return false;

			return true;
		}

		/// <summary>
		/// Reset runs first so this brush releases its own cache references and brushes before
		/// taking the source's values. Flags are copied before the image copy because
		/// ImageBrush.Copy updates them by ref.
		/// </summary>
		public void Copy(UIBrush src)
		{
			this.Reset();
			m_internalFlags = src.m_internalFlags;
			if (src.m_imageBrush != null)
				ImageBrush.Copy(src.m_imageBrush, ref m_internalFlags);
			if (src.m_gradient != null)
				this.Gradient = new GradientColor(src.m_gradient);
			// Off WinCE, colors are read through component-model property descriptors, so a type
			// descriptor registered for the brush can supply the value; the field is the fallback
			// when no descriptor by that name exists.
			if (!UIElement.WinCEPlatform)
			{
				m_backColor = CopyColor(src, "BackColor", src.m_backColor);
				m_borderColor = CopyColor(src, "BorderColor", src.m_borderColor);
			}
			else
			{
				m_backColor = src.m_backColor;
				m_borderColor = src.m_borderColor;
			}
			m_borderThickness = src.m_borderThickness;
			m_cornerStyle = src.m_cornerStyle;
			m_cornerRadius = src.m_cornerRadius;

			// Shares the source's cache entries by taking an extra reference to the same index
			// instead of rebuilding them.
			if (src.m_regionIndex > 0)
				m_regionIndex = RoundCornerCache.AddRef(src.m_regionIndex);
			if (src.m_roundBmpIndex > 0)
				m_roundBmpIndex = RoundCornerCache.AddRef(src.m_roundBmpIndex);
		}

		static private Color CopyColor(UIBrush gc, string name, Color defaultColor)
		{
			PropertyDescriptor descriptor = TypeDescriptor.GetProperties(gc)[name];
			if (descriptor != null)
				return (Color)descriptor.GetValue(gc);
			return defaultColor;
		}

		#endregion Operation '='

		/// <summary>
		/// Draw filled rectangle
		/// </summary>
		public void Draw(Graphics gr, Rectangle dstRect, Rectangle clip, Point origin)
		{
			// Uses the brush's own corner style and radius; the overload below lets the caller
			// override both.
			UIBrushHelper helper = new UIBrushHelper(gr, this, dstRect, clip, m_cornerStyle, m_cornerRadius);
			helper.FillRectangle(origin, true);
		}

		/// <summary>
		/// Draw filled rectangle
		/// </summary>
		/// <param name="cornerStyle">Specifies the corners to be rounded.</param>
		/// <param name="cornerRadius">Specifies the curve of the rounded corners in pixels.</param>
		public void Draw(Graphics gr, Rectangle dstRect, Rectangle clip, Point origin, RoundedCornerStyles cornerStyle, int cornerRadius)
		{
			UIBrushHelper helper = new UIBrushHelper(gr, this, dstRect, clip, cornerStyle, cornerRadius);
			helper.FillRectangle(origin, true);
		}
		#endregion Reset & Dispose

		#region Interface

		/// <summary>
		/// A null brush counts as a null element.
		/// </summary>
		public static bool IsNull(UIBrush b)
		{
			return b == null || b.IsNULL;
		}

		/// <summary>
		/// A null brush counts as transparent.
		/// </summary>
		public static bool IsTransparentBrush(UIBrush b)
		{
			return b == null || b.IsTransparent;
		}

		public static bool IsGradientBrush(UIBrush b)
		{
			return b != null && b.m_gradient != null && b.m_gradient.CanDraw;
		}

		public static bool IsImageBrush(UIBrush b)
		{
			return b != null && b.m_imageBrush != null && b.m_imageBrush.m_image != null;
		}

		/// <summary>
		/// Returns 0 for null; after Reset the stored thickness is -1, and that is returned as is.
		/// </summary>
		public static int GetBorderThickness(UIBrush b)
		{
			if(b == null)
			{
				return 0;
			}
			return b.m_borderThickness;
		}

		/// <summary>
		/// Clears the fill through ResetFill, which raises its own event, then releases the region
		/// cache entry and sets the border to the unset state (thickness -1, transparent color). No
		/// event is raised for the border change.
		/// </summary>
		private void Reset()
		{
			BrushProperty resetFlags = this.ResetFill();
			if (m_regionIndex > 0)
				RoundCornerCache.DelRef(ref m_regionIndex);
			if (m_roundBmpIndex > 0)
				RoundCornerCache.DelRef(ref m_roundBmpIndex);

			m_borderThickness=-1;
			m_borderColor=Color.Transparent;
			if(m_borderBrush!=null)
			{
				m_borderBrush.Dispose();
				m_borderBrush=null;
			}
			if (m_gradient != null)
				Gradient = null;
		}

		/// <summary>
		/// Clears back color, gradient and image, and raises one PropertyChanged carrying every
		/// flag that actually changed. Example: a red brush with a gradient returns
		/// BackColor|Gradiend; an already transparent brush with no gradient or image returns None
		/// and raises nothing.
		/// </summary>
		public BrushProperty ResetFill()
		{
			BrushProperty resetFlags = BrushProperty.None;

			// The corner bitmap is built with a back color, so it is released with the fill.
			if (m_roundBmpIndex > 0)
				RoundCornerCache.DelRef(ref m_roundBmpIndex);

			if (m_backColor != Color.Transparent && !m_backColor.IsEmpty)
			{
				resetFlags |= BrushProperty.BackColor;
				m_backColor = Color.Transparent;
			}
			if (m_backBrush != null)
			{
				m_backBrush.Dispose();
				m_backBrush = null;
			}
			
			if (m_gradient != null)
			{
				resetFlags |= BrushProperty.Gradiend;
				Gradient = null;
			}
			
			if (m_imageBrush != null)
			{
				// The image brush is dropped whether or not ResetAll reports a change; only a
				// reported change adds the Image flag.
				if (m_imageBrush.ResetAll(ref m_internalFlags))
					resetFlags |= BrushProperty.Image;
				m_imageBrush = null;
			}
			if (resetFlags != BrushProperty.None)
				OnPropertyChanged(resetFlags);
			return resetFlags;
		}

		/// <summary>
		/// Returns true if this UIBrush object is transparent.
		/// Transparent in this means that all properties are set to default values.
		/// </summary>
		public bool IsEmpty
		{
			// Requires the unset border thickness -1, which only Reset, MakeNULL or a negative
			// BorderThickness produce; a new brush has thickness 0 and a WindowFrame border, so it
			// is not empty.
			get
			{
				return m_backColor == Color.Transparent &&
					m_borderColor == Color.Transparent &&
					m_borderThickness == -1 &&
					!ShouldSerializeGradient() &&
					!ShouldSerializeImage() &&
					!ShouldSerializeImageBrushProperties() &&
					!ShouldSerializeImageLayout();
			}
		}

		/// <summary>
		/// Returns true if this UIBrush object in NULL element.
		/// What means the value that is not specified by control (is different thant default).
		/// </summary>
		public bool IsNULL
		{
			// True when nothing would be painted: no visible back color, no drawable gradient, no
			// image, and a border that is either 0 thick or fully transparent. After Reset the
			// thickness is -1 but the border color is Transparent, so this returns true.
			get
			{
				if(m_backColor.A != 0 || (m_gradient != null && m_gradient.CanDraw))
					return false;

				if (m_imageBrush != null && m_imageBrush.m_image != null)
					return false;

				return m_borderThickness==0 || m_borderColor.A==0;
			}
		}

		public void MakeNULL()
		{
			Reset();
			m_backColor = Color.Transparent;
		}

		/// <summary>
		/// Returns true if the brush may be transparent
		/// </summary>
		public bool IsTransparent
		{
			// False when something covers the area: an opaque back color, a drawable gradient, or
			// an image whose brush reports a solid fill. The last comparison is reached only when
			// alpha is below 255, so that path returns true.
			get
			{
				if(m_backColor.A == 255)
					return false;
				if(m_gradient != null && m_gradient.CanDraw)
					return false;
				if(m_imageBrush != null && m_imageBrush.m_image != null && m_imageBrush.HasSolidFill)
					return false;

				return m_backColor.A < 255;
			}
		}

		/// <summary>
		/// A drawable gradient or an opaque back color counts as solid even with a translucent
		/// border; otherwise a translucent border rules it out, and an image counts only with Tile
		/// or Fill layout, which cover the whole area.
		/// </summary>
		internal bool HasSolidFill
		{
			get
			{
				if (m_gradient != null && m_gradient.CanDraw)
					return true;
				if (m_backColor.A == 255)
					return true;
				if(m_borderThickness > 0 && m_borderColor.A < 255)
					return false;

				if (m_imageBrush != null && m_imageBrush.m_image != null)
				{
					if (m_imageBrush.m_imageLyout == ImageLayout.Tile || m_imageBrush.m_imageLyout == ImageLayout.Fill)
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// True when any background is painted at all, opaque or not.
		/// </summary>
		internal bool HasFill
		{
			get
			{
				if (m_backColor.A > 0 || (m_imageBrush != null && m_imageBrush.m_image != null))
					return true;
				return m_gradient != null && m_gradient.CanDraw;
			}
		}

		#endregion Interface

		#region Properties

		#region Backgroud Properties

		/// <summary>
		/// Gets or sets the background color of an UI element.
		/// </summary>
		public Color BackColor
		{
			get{return m_backColor;}
			set
			{
				// Empty is normalized to Transparent so the equality checks against Transparent
				// elsewhere in the class hold.
				if (value.IsEmpty)
					value = Color.Transparent;

				if(m_backColor != value)
				{
					m_backColor = value;
					// The old SolidBrush and the corner bitmap both carry the previous color, so
					// they are dropped and rebuilt on the next use.
					if(m_backBrush != null)
					{
						m_backBrush.Dispose();
						m_backBrush = null;
					}
					if (m_roundBmpIndex > 0)
						RoundCornerCache.DelRef(ref m_roundBmpIndex);
					OnPropertyChanged(BrushProperty.BackColor);
				}
			}
		}

		/// <summary>
		/// Gets or sets the gradient color. Gradient color is used for painting backgroud when this is set. Set null for removing gradient backgroud.
		/// </summary>
		public GradientColor Gradient
		{
			// Reading this on a brush without a gradient creates a vertical one and raises
			// PropertyChanged. IsGradientBrush checks the field and CanDraw, so that new gradient
			// does not make the brush a gradient brush by itself.
			get
			{
				if (m_gradient == null)
					Gradient = new GradientColor(FillDirection.Vertical);
				return m_gradient;
			}
			set
			{
				// The handler is moved from the old gradient to the new one so that only the
				// current gradient's changes are forwarded as Gradiend.
				if (!object.ReferenceEquals(m_gradient, value))
				{
					if (m_gradient != null)
						m_gradient.PropertyChanged -= new EventHandler(OnGradiendChanged);
					m_gradient = value;
					if (m_gradient != null)
						m_gradient.PropertyChanged += new EventHandler(OnGradiendChanged);
					OnPropertyChanged(BrushProperty.Gradiend);
				}
			}
		}
		protected virtual bool ShouldSerializeGradient()
		{
			return IsGradientBrush(this);
		}
		protected virtual void ResetGradient()
		{
			Gradient = null;
		}
		#endregion Backgroud Properties

		#region Border Properties
		/// <summary>
		/// Gets or sets the width of the border. Set 0 to hide bordure.
		/// </summary>
		public int BorderThickness
		{
			get{return m_borderThickness;}
			set
			{
				if(m_borderThickness != value)
				{
					// Any negative value is stored as -1, the unset marker. Values outside the
					// short range wrap in the unchecked cast. Clearing BorderScaled lets the next
					// Scale call apply to the new value.
					if (value < 0)
						value = -1;
					m_internalFlags &= ~InternalBrushFlags.BorderScaled;
					m_borderThickness=(short)value;
					if(m_borderBrush!=null)
					{
						m_borderBrush.Dispose();
						m_borderBrush=null;
					}
					if (m_roundBmpIndex > 0)
						RoundCornerCache.DelRef(ref m_roundBmpIndex);
					OnPropertyChanged(BrushProperty.BorderThickness);
				}
			}
		}

		/// <summary>
		/// Gets or sets the color of the border.
		/// </summary>
		public Color BorderColor
		{
			get{return m_borderColor;}
			set
			{
				if(value.IsEmpty)
					value = System.Drawing.Color.Transparent;

				if(m_borderColor != value)
				{
					m_borderColor=value;
					if(m_borderBrush!=null)
					{
						m_borderBrush.Dispose();
						m_borderBrush=null;
					}
					if (m_roundBmpIndex > 0)
						RoundCornerCache.DelRef(ref m_roundBmpIndex);
					OnPropertyChanged(BrushProperty.BorderColor);
				}
			}
		}
		#endregion Border Properties

		/// <summary>
		/// Created on first use and returns null for a transparent or empty border color; setters
		/// dispose it when the color or thickness changes.
		/// </summary>
		internal Brush BorderBrush
		{
			get
			{
				if (m_borderColor != Color.Transparent && !m_borderColor.IsEmpty && m_borderBrush == null)
					m_borderBrush = new SolidBrush(m_borderColor);
				return m_borderBrush;
			}
		}

		/// <summary>
		/// Same lazy pattern as BorderBrush, returning null for a transparent or empty back color.
		/// </summary>
		internal Brush BackBrush
		{
			get
			{
				if (m_backBrush != null)
					return m_backBrush;

				if (m_backColor != Color.Transparent && !m_backColor.IsEmpty)
					m_backBrush = new SolidBrush(m_backColor);
				return m_backBrush;
			}
		}

		#region Clip region

		/// <summary>
		/// Creates the image brush if needed and always asks for a downward triangle; no
		/// PropertyChanged is raised.
		/// </summary>
		public bool SetTriangelImage(Color triangelColor, int width)
		{
			return ImageBrush.SetTriangelImage(triangelColor, width, ref m_internalFlags, CacheItemType.TriangleDown);
		}

		/// <summary>
		/// Gets or sets the length of the curve in pixels.
		/// </summary>
		public int RoundedCornerRadius
		{
			get{return m_cornerRadius;}
			set
			{
				// Both cached items are keyed by radius, so both are released. Clearing
				// RoundScaled lets the next Scale call apply to the new radius.
				if(m_cornerRadius != value)
				{
					m_internalFlags &= ~InternalBrushFlags.RoundScaled;
					m_cornerRadius = (short)value;
					if (m_regionIndex > 0)
						RoundCornerCache.DelRef(ref m_regionIndex);
					if (m_roundBmpIndex > 0)
						RoundCornerCache.DelRef(ref m_roundBmpIndex);

					OnPropertyChanged(BrushProperty.CornerRadius);
				}
			}
		}

		/// <summary>
		/// Gets or sets the corners to be rounded.
		/// </summary>
		public RoundedCornerStyles RoundedCornerStyles
		{
			get{return m_cornerStyle;}
			set
			{
				// No cache entry is released here, because GetClipRegion passes the styles to each
				// Calculate call.
				if(m_cornerStyle != value)
				{
					m_cornerStyle=value;
					OnPropertyChanged(BrushProperty.CornerStyle);
				}
			}
		}

		#endregion Clip region

		#region Image Proporties

		/// <summary>
		/// Gets or sets the image which is used as backgroud.
		/// </summary>
		public Image Image
		{
			get
			{
				if (m_imageBrush == null)
					return null;
				return m_imageBrush.m_image;
			}
			set
			{
				// SetImage reports whether anything changed, so setting the same image raises no
				// event.
				if (ImageBrush.SetImage(value, ref m_internalFlags))
					OnPropertyChanged(BrushProperty.Image);
			}
		}
		protected virtual bool ShouldSerializeImage()
		{
			return m_imageBrush != null && m_imageBrush.m_image != null;
		}
		protected virtual void ResetImage()
		{
			if (m_imageBrush != null && m_imageBrush.ResetImage(ref m_internalFlags))
				OnPropertyChanged(BrushProperty.Image);
		}

		/// <summary>
		/// Only toggles the flag, which UIImageBrush reads through m_internalFlags; no event is
		/// raised.
		/// </summary>
		public bool SharedImage
		{
			get {return ((m_internalFlags & InternalBrushFlags.SharedImage) != 0);}
			set
			{
				if (value)
					m_internalFlags |= InternalBrushFlags.SharedImage;
				else
					m_internalFlags &= ~InternalBrushFlags.SharedImage;
			}
		}

		public ImageBrushProperties ImageBrushProperties
		{
			get
			{
				if (m_imageBrush == null)
					return ImageBrushProperties.Empty;
				return m_imageBrush.m_imageBrushProperties;
			}
			set
			{
				// Creates the image brush even when Empty is assigned, and raises no event.
				ImageBrush.m_imageBrushProperties = value;
			}
		}
		protected virtual bool ShouldSerializeImageBrushProperties()
		{
			return !ImageBrushProperties.IsEmpty;
		}
		public virtual void ResetImageBrushProperties()
		{
			ImageBrushProperties = ImageBrushProperties.Empty;
		}

		/// <summary>
		/// Gets or sets the value that identifies placement for background image. Image could be centered in this UI element or could be magnified or tiled.
		/// </summary>
		public ImageLayout ImageLayout
		{
			get
			{
				if (m_imageBrush == null)
					return ImageLayout.Tile;
				return m_imageBrush.m_imageLyout;
			}
			set
			{
				// Avoids creating an image brush only to store Tile, which the getter already
				// returns when there is no image brush.
				if (m_imageBrush == null && value == ImageLayout.Tile)
					return;

				// The ImageBrush getter creates the image brush if needed, so m_imageBrush is set
				// on the next line.
				if (ImageBrush.m_imageLyout != value)
				{
					m_imageBrush.m_imageLyout=value;
					OnPropertyChanged(BrushProperty.ImageLayout);
				}
			}
		}
		protected virtual bool ShouldSerializeImageLayout()
		{
			return m_imageBrush != null && m_imageBrush.m_imageLyout != ImageLayout.Tile;
		}
		public virtual void ResetImageLayout()
		{
			ImageLayout = ImageLayout.Tile;
		}

		#endregion Image Proporties

		#endregion Properties

		#region Draw methods

        /// <summary>
        /// Cached once for the diagonal arithmetic in the two methods below.
        /// </summary>
        private static double Sqrt2 = Math.Sqrt(2.0);

		/// <summary>
		/// Returns how far the rounded corner's arc, at its 45-degree point, lies inside the
		/// rectangle, measured from the inner edge of the border. Example: round 10, border 2 gives
		/// an inner radius of 8; 8/√2 rounds to 6, so the result is 2 + (8 - 6) = 4. A radius not
		/// larger than the border gives 0.
		/// </summary>
		internal static int CornerRoundOffset(int round, int border)
		{
			round -= border;
			if (round <= 0)
				return 0;
	        return border + (round - (int)Math.Round(round / Sqrt2));
		}

		/// <summary>
		/// Shrinks the radius to fit inside the border and lowers borderThickness by one through
		/// the ref. Example: radius 10 gives borderRoundPoint 10 - 7 = 3; border 3 becomes 2, which
		/// is not above 3, so 8 is returned; border 5 becomes 4, above 3, so rounding is dropped
		/// and 0 is returned.
		/// </summary>
		internal static int CalculateRoundOffset(ref int borderThickness, int roundRadius)
		{
			if (roundRadius > 0)
			{
				int borderRoundPoint = roundRadius - (int)(roundRadius / Sqrt2 + 0.5);
				if (borderThickness > 0) // prevents ugly settings  
					borderThickness = borderThickness - 1;
				if (borderThickness > borderRoundPoint) // prevents ugly settings  
					roundRadius = 0;
				else
					roundRadius -= borderThickness;
			}
			return roundRadius;
		}

		/// <summary>
		/// Returns null when there is no rounding left after the border, or when the clip lies
		/// wholly inside the band that no rounded corner reaches; otherwise returns the cached
		/// corner region for the rectangle, intersected with the clip. Example: rect 0,0,100,30,
		/// border 1, radius 10 gives the band x 10..90, y 10..20, so a clip of 20,12,50x5 gets
		/// null.
		/// </summary>
		internal Region GetClipRegion(Rectangle rect, int borderThickness, int roundRadius, RoundedCornerStyles cornerStyles, Rectangle clip)
		{
			if (roundRadius > 0)
				roundRadius = CalculateRoundOffset(ref borderThickness, roundRadius);
			if (roundRadius > 0)
			{
                if (borderThickness > 0) // CLIP us many pixels as border has
                    rect.Inflate(-borderThickness, -borderThickness);

                int clipLeftX = rect.Left, clipTopY = rect.Top;
                int clipRightX = rect.Right, clipBottomY = rect.Bottom;
                // Each side moves in only when a corner on that side is rounded, so square corners
                // do not force a region.
                if ((cornerStyles & (RoundedCornerStyles.TopLeft | RoundedCornerStyles.BottomLeft)) != 0)
                    clipLeftX += roundRadius;
                if ((cornerStyles & (RoundedCornerStyles.TopRight | RoundedCornerStyles.BottomRight)) != 0)
                    clipRightX -= roundRadius;
                if ((cornerStyles & (RoundedCornerStyles.TopLeft | RoundedCornerStyles.TopRight)) != 0)
                    clipTopY += roundRadius;
                if ((cornerStyles & (RoundedCornerStyles.BottomLeft | RoundedCornerStyles.BottomRight)) != 0)
                    clipBottomY -= roundRadius;

				
				// bouding rect on which region is computed
				if (clip.Left < clipLeftX || clip.Right > clipRightX || clip.Top < clipTopY || clip.Bottom > clipBottomY)
				{
					// The cached region is keyed by radius; a held entry built for another radius
					// is released and replaced. If no entry is obtained (index 0), the method
					// falls through and returns null.
					if (m_regionIndex == 0)
						m_regionIndex = RoundCornerCache.RegionAddRef(roundRadius);
					else if (!RoundCornerCache.IsValidRegion(m_regionIndex, roundRadius))
					{
						RoundCornerCache.DelRef(ref m_regionIndex);
						m_regionIndex = RoundCornerCache.RegionAddRef(roundRadius);
					}
					if (m_regionIndex > 0)
					{
						RoundRegion region = ((RoundRegion)RoundCornerCache.Get(m_regionIndex));
						Region roundRegion = region.Calculate(rect, cornerStyles);
						roundRegion.Intersect(clip);
						return roundRegion;
					}
				}
			}
            return null;
		}

		/// <summary>
		/// Returns the shared corner bitmap for this radius, border thickness, border color and
		/// back color, keeping or replacing the held cache entry just as GetClipRegion does for
		/// regions.
		/// </summary>
		internal Bitmap CornerTemplate(int cornerRadius, Color backColor)
		{
			if (m_roundBmpIndex == 0)
				m_roundBmpIndex = RoundCornerCache.BitmapAddRef(cornerRadius, m_borderThickness, m_borderColor, backColor);
			else if (!RoundCornerCache.IsValidBitmap(m_roundBmpIndex, cornerRadius, m_borderThickness, m_borderColor, backColor))
			{
				RoundCornerCache.DelRef(ref m_roundBmpIndex);
				m_roundBmpIndex = RoundCornerCache.BitmapAddRef(cornerRadius, m_borderThickness, m_borderColor, backColor);
			}
			return ((CornerBitmapItem)RoundCornerCache.Get(m_roundBmpIndex)).CornerBmp;
		}
		#endregion Draw methods

		#region Events

		public event UIBrushEventHandler PropertyChanged
		{
			add{m_propertyChanged+=value;}
			remove{m_propertyChanged-=value;}
		}

		/// <summary>
		/// Events are raised synchronously on the calling thread, once per setter change.
		/// </summary>
		protected virtual void OnPropertyChanged(BrushProperty property)
		{
			if (m_propertyChanged != null)
				m_propertyChanged(this, new UIBrushEventArgs(property));
		}

		/// <summary>
		/// Forwards a change inside the current gradient as this brush's Gradiend change.
		/// </summary>
		private void OnGradiendChanged(object sender, EventArgs e)
		{
			OnPropertyChanged(BrushProperty.Gradiend);
		}

		/// <summary>
		/// Lets an owner check whether anyone listens before it subscribes.
		/// </summary>
		internal bool HasPropertyChangedEvent
		{
			get{return m_propertyChanged != null;}
		}
		#endregion Events
	}
}
