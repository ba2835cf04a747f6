/*
 * Keeps a theme's style table, keyed by a style name or a component type, and a table of named
 * styled properties that map a property name to a setter or getter handler for particular element
 * types. ApplyStyle and GetStyle pick a key with OnSelectStyleName, look it up in Styles, and on a
 * miss ask OnStyleNotExist for a style that is then cached, so each key yields one shared style
 * per theme. The color fields, system colors or alpha variants of one scheme color, feed the
 * private builders that fill brush and text styles. Dispose releases cached styles and resource
 * images; the lazy getters rebuild them on the next access.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Renvaren.UIElements.Themes;
using System.Drawing;
using Renvaren.Drawing;
using Renvaren.UIElements.Templates;

namespace Renvaren.UIElements.Themes
{
	public class UITheme : IDisposable
	{
		/// <summary>
		/// Static, so one instance is shared by every theme; it is created on the first read of
		/// DefaultStyledProperty.
		/// </summary>
		private static UIStyledProperty m_defaultStyledProperty;
		/// <summary>
		/// Filled once by InitializeStyledProperties on the first read of StyledProperties.
		/// </summary>
		private Hashtable m_styledProperties;
		/// <summary>
		/// Keys are either a style name string or a Type, as chosen by OnSelectStyleName.
		/// </summary>
		private Dictionary<object, UIStyle> m_styles;

		public UITheme()
		{
		}


		/// <summary>
		/// Field initializers run before this body, so the system colors are set first and then
		/// five of them are replaced by alpha variants of the scheme color (alpha 50 to 250);
		/// TextColor and HighlightText keep their system values.
		/// </summary>
		public UITheme( Color m_colorScheme )
		{
			ControlColor = ColorEx.FromPremultipliedAlpha(250,m_colorScheme) ;
			BorderColor = ColorEx.FromPremultipliedAlpha(50,m_colorScheme);
			HighlightColor = ColorEx.FromPremultipliedAlpha(220,m_colorScheme);
			HighlightBorder = ColorEx.FromPremultipliedAlpha(150,m_colorScheme);
			InactiveBorder = ColorEx.FromPremultipliedAlpha(200, m_colorScheme);
		}

		/// <summary>
		/// Each cached style is disposed before the table is cleared. All fields are set to null,
		/// so a later read of Styles, ResourceImages or a bitmap property builds a fresh object
		/// rather than touching a disposed one.
		/// </summary>
		public virtual void Dispose()
		{	
			if(m_styles != null)
			{
				foreach( UIStyle style in m_styles.Values)
				{
					style.Dispose();
				}
				m_styles.Clear();
				m_styles = null;
			}

			if(m_resourceImages != null)
			{
				m_resourceImages.Dispose();
				m_resourceImages = null;
			}
			
			m_checkBoxBitmaps = null;
			m_radioBoxBitmaps = null;	
			m_switchBtnBitmaps = null;
		}

		public static UIStyledProperty DefaultStyledProperty
		{
			get
			{
				if( m_defaultStyledProperty == null )
				{
					m_defaultStyledProperty = new UISDefaultStyledProperty();
				}
				return m_defaultStyledProperty;
			}			
		}

		public Dictionary<object, UIStyle> Styles
		{
			get
			{
				if( m_styles == null )
				{
					m_styles = new Dictionary<object, UIStyle>();
				}
				return m_styles;
			}
		}

		/// <summary>
		/// Built once and cached, so an override of InitializeStyledProperties runs at most once
		/// per theme instance.
		/// </summary>
		public IDictionary StyledProperties
		{
			get
			{
				if( m_styledProperties == null )
				{
					m_styledProperties = new Hashtable();
					InitializeStyledProperties( m_styledProperties );
				}
				return m_styledProperties;
			}
			
		}

		/// <summary>
		/// Each entry wraps a static handler that tests the runtime type of the target and does
		/// nothing for other types. The Hashtable indexer overwrites, so an override can call the
		/// base method and then replace or add entries by name.
		/// </summary>
		protected virtual void InitializeStyledProperties( IDictionary properties )
		{
			properties["Height"] = new UIStyledProperty(new SetValueHandler(OnSetHeight));
			properties["ColorBoxSize"] = new UIStyledProperty( new SetValueHandler(OnSetColorBoxSize) );
			properties["ColorBoxLayout"] = new UIStyledProperty( new SetValueHandler(OnSetColorBoxLayout) );
			properties["LabelLayout"] = new UIStyledProperty( new SetValueHandler(OnSetColorLabelLayout) );
			properties["TriangleColor"] = new UIStyledProperty( new SetValueHandler(OnSetTriangleColor) );
			properties["ScrollSize"] = new UIStyledProperty(new SetValueHandler(OnSetScrollSize));
			properties["CellPadding"] = new UIStyledProperty(new SetValueHandler(OnSetCellPadding));
			properties["Tracker"] = new UIStyledProperty( new SetValueHandler(OnSetTracker) );
			properties["SelectedDot"] = new UIStyledProperty(new SetValueHandler(OnSetSelectedDot));
			properties["UnselectedDot"] = new UIStyledProperty(new SetValueHandler(OnSetUnselectedDot));
			properties["DefaultValueColor"] = new UIStyledProperty(new SetValueHandler(OnSetDefaultValueColor));
			properties["SundayColor"] = new UIStyledProperty(new SetValueHandler(OnSundayColor));
			properties["SaturdayColor"] = new UIStyledProperty(new SetValueHandler(OnSaturdayColor));
			properties["TitleBackColor"] = new UIStyledProperty(new SetValueHandler(OnTitleBackColor));
			properties["TitleForeColor"] = new UIStyledProperty(new SetValueHandler(OnTitleForeColor));
			properties["TitleFont"] = new UIStyledProperty(new SetValueHandler(OnTitleFont));
			properties["RollerBackground"] = new UIStyledProperty(new SetValueHandler(OnRollerBackground));
			properties["SelectedBackColor"] = new UIStyledProperty(new SetValueHandler(OnSelectedBackColor));
			properties["SelectedFont"] = new UIStyledProperty(new SetValueHandler(OnSelectedFont));
			properties["SelectedForeColor"] = new UIStyledProperty(new SetValueHandler(OnSelectedForeColor));
			properties["DescriptionText"] = new UIStyledProperty(new SetValueHandler(OnSetDescriptionText));

			//get only
			properties["Title"] = new UIStyledProperty(new GetValueHandler(OnGetTitle),null);
			// These entries pass a getter and null as the second argument; the handlers read a
			// template or element from the target and return null for non-matching types.
			properties["ColorListElement"] = new UIStyledProperty(new GetValueHandler(OnColorListElement), null);
			properties["DataTemplate"] = new UIStyledProperty(new GetValueHandler(OnGetDataTemplate), null);
			properties["SelectedDataTemplate"] = new UIStyledProperty(new GetValueHandler(OnGetSelectedDataTemplate), null);
			properties["RowTemplate"] = new UIStyledProperty(new GetValueHandler(OnGetRowTemplate), null);
			properties["SelectedRowTemplate"] = new UIStyledProperty(new GetValueHandler(OnGetSelectedRowTemplate), null);

		}


		/// <summary>
		/// A null component is ignored; otherwise the key comes from OnSelectStyleName and the
		/// two-argument overload does the lookup.
		/// </summary>
		public void ApplyStyle(object component)
		{
			if (component == null) 
			{
				return;
			}

			object styleName = OnSelectStyleName(component);
            ApplyStyle(component, styleName);
		}

        /// <summary>
        /// styleName must not be null, because Dictionary.TryGetValue throws ArgumentNullException
        /// for a null key. On a miss, a null result from OnStyleNotExist leaves the component
        /// untouched and caches nothing, so the next call asks again.
        /// </summary>
        public void ApplyStyle(object component, object styleName)
		{
			
			UIStyle style = null;
			if( !Styles.TryGetValue( styleName, out style ) )
			{
				style = OnStyleNotExist(styleName);
				if(style == null )
				{					
					return;
				}				
				// Caching the created style makes later components with the same key share the
				// same UIStyle instance.
				Styles.Add( styleName, style );
			}
			style.ApplyStyle( component );
		}

        /// <summary>
        /// Same key selection as ApplyStyle, but returns the style instead of applying it; null
        /// only for a null component or when no style is created.
        /// </summary>
        public UIStyle GetStyle(object component)
		{
			if (component == null) 
			{
				return null;
			}

			object styleName = OnSelectStyleName(component);
            return GetStyle(component, styleName);
		}

        /// <summary>
        /// A lookup miss here also creates and caches the style, so calling GetStyle alone fills
        /// the Styles table.
        /// </summary>
        public UIStyle GetStyle(object component, object styleName)
		{
			UIStyle style = null;
			if( !Styles.TryGetValue( styleName, out style ) )
			{
				style = OnStyleNotExist(styleName);
				if(style == null )
				{					
					return null;
				}				
				Styles.Add( styleName, style );
			}
			return style;
		}

		/// <summary>
		/// A component with StyleName "Header" is keyed by that string; one with an empty name, or
		/// not an IStyleElement, is keyed by its runtime Type, so all such instances of a class
		/// share one style.
		/// </summary>
		protected virtual object OnSelectStyleName( object component )
		{
			IStyleElement sc = component as IStyleElement;
			if( sc != null && !string.IsNullOrEmpty( sc.StyleName ) )
			{
				return sc.StyleName;
			}
			return component.GetType();
		}



		#region local constants

		/// <summary>
		/// Defaults used by the theme builders; the scheme constructor overrides five of them.
		/// </summary>
		private Color ControlColor = SystemColors.Control;
		private Color TextColor = SystemColors.ControlText;
		private Color HighlightText= SystemColors.HighlightText;
		private Color BorderColor = SystemColors.WindowFrame;
		private Color HighlightColor = SystemColors.Highlight;
		private Color HighlightBorder = SystemColors.WindowFrame;
		private Color InactiveBorder = SystemColors.InactiveBorder;

	
		/// <summary>
		/// The flag selects a vertical gradient instead of a flat BackColor in every builder; a
		/// corner radius above zero adds RoundedCornerRadius to each brush style.
		/// </summary>
		private bool m_bVistaStyleStdCtrls   = true;
			private int	 m_StdCtrlRound      = 4;
		#endregion

		#region Theme Definition
		
		/// <summary>
		/// An 80 by 20 button with the standard backgrounds, a pressed state and centered text.
		/// </summary>
		private Renvaren.UIElements.Themes.UIStyle UIButtonTheme()
		{
			UIStyle style = new UIStyle();
			style.Add( "Size", new System.Drawing.Size( 80, 20 ) );
			StdCtrlBackground( style, true, 1, Renvaren.Drawing.Alignment.MiddleCenter );
			return style;
		}

		private Renvaren.UIElements.Themes.UIStyle UIComboBoxTheme()
		{
			UIStyle style = new UIStyle();
			style.Add( "Padding", new Thickness( 2, 0, 0, 0 ) );
			style.Add( "Size", new System.Drawing.Size( 120, 20 ) );
			StdCtrlBackground( style, true, 1, Renvaren.Drawing.Alignment.MiddleLeft );
			return style;
		}

		/// <summary>
		/// Defines only the pressed background, filled from HighlightColor.
		/// </summary>
		private Renvaren.UIElements.Themes.UIStyle UIArrowElementTheme()
		{
			UIBaseStyle baseStyle;
			UIStyle style = new UIStyle();
			baseStyle = style.AddBrushStyle("PressedBackground");
			if (m_bVistaStyleStdCtrls)
				baseStyle.Add("Gradient", new GradientColor(HighlightColor, FillDirection.Vertical));
			else
				baseStyle.Add("BackColor", HighlightColor);
			return style;
		}

		/// <summary>
		/// Fills NormalBackground, NormalText, DisabledBackground and FocusedBackground, plus
		/// PressedBackground when bDefinePressed is true. Focused and pressed states use twice the
		/// border: border 1 gives thickness 2. TextAlignment is stored only when fmt differs from
		/// the default value, leaving alignment otherwise to the element.
		/// </summary>
		private void StdCtrlBackground(Renvaren.UIElements.Themes.UIStyle style, bool bDefinePressed, int border, Renvaren.Drawing.Alignment fmt)
		{
			if (fmt != (Alignment)AlignmentDefault.Default)
				style.Add("TextAlignment", fmt);

			UIBaseStyle baseStyle = style.AddBrushStyle("NormalBackground");
			if (m_bVistaStyleStdCtrls)
				baseStyle.Add("Gradient", new GradientColor(this.ControlColor, FillDirection.Vertical));
			else
				baseStyle.Add("BackColor", ControlColor);

			baseStyle.Add("BorderColor", BorderColor);
			baseStyle.Add("BorderThickness", border);
			if (m_StdCtrlRound > 0)
				baseStyle.Add("RoundedCornerRadius", m_StdCtrlRound);

			baseStyle = style.AddTextStyle("NormalText");
			baseStyle.Add("ForeColor", TextColor);

			baseStyle = style.AddBrushStyle("DisabledBackground");
			if (m_bVistaStyleStdCtrls)
				baseStyle.Add("Gradient", new GradientColor(this.ControlColor, FillDirection.Vertical));
			else
				baseStyle.Add("BackColor", ControlColor);
			baseStyle.Add("BorderColor", InactiveBorder);
			baseStyle.Add("BorderThickness", border);
			if (m_StdCtrlRound > 0)
				baseStyle.Add("RoundedCornerRadius", m_StdCtrlRound);


			baseStyle = style.AddBrushStyle("FocusedBackground");
			if (m_bVistaStyleStdCtrls)
				baseStyle.Add("Gradient", new GradientColor(this.ControlColor, FillDirection.Vertical));
			else
				baseStyle.Add("BackColor", ControlColor);
			baseStyle.Add("BorderColor", HighlightColor);
			baseStyle.Add("BorderThickness", 2 * border);
			if (m_StdCtrlRound > 0)
				baseStyle.Add("RoundedCornerRadius", m_StdCtrlRound);

			if (bDefinePressed)
			{
				baseStyle = style.AddBrushStyle("PressedBackground");
				if (m_bVistaStyleStdCtrls)
					baseStyle.Add("Gradient", new GradientColor(this.HighlightColor, FillDirection.Vertical));
				else
					baseStyle.Add("BackColor", HighlightColor);

				baseStyle.Add("BorderColor", HighlightBorder);
				baseStyle.Add("BorderThickness", 2 * border);
				if (m_StdCtrlRound > 0)
					baseStyle.Add("RoundedCornerRadius", m_StdCtrlRound);
			}
		}
		#endregion



		/// <summary>
		/// Returns a new empty UIStyle for any key, so with this base implementation the null
		/// branches in ApplyStyle and GetStyle are not taken; an override can return null to skip
		/// styling and caching.
		/// </summary>
		protected virtual Renvaren.UIElements.Themes.UIStyle OnStyleNotExist( object obj )
		{
			UIStyle style = null;

			Type type = obj as Type;
			if(type == null)
			{
				type = obj.GetType();
			}

			style = new UIStyle();
			return style;
		}

		/// <summary>
		/// Four images loaded together on first access from ResourceImages: on, off, disabled,
		/// indeterminate. The array is cached until Dispose.
		/// </summary>
		internal Bitmap[] CheckBoxBitmaps
		{
			get
			{
				if (m_checkBoxBitmaps == null)
				{
					m_checkBoxBitmaps = new Bitmap[4];
                    m_checkBoxBitmaps[0] = this.ResourceImages.LoadImage(ResourceImagesName.CheckBoxOn);
                    m_checkBoxBitmaps[1] = this.ResourceImages.LoadImage(ResourceImagesName.CheckBoxOff);
                    m_checkBoxBitmaps[2] = this.ResourceImages.LoadImage(ResourceImagesName.CheckBoxDisabled);
                    m_checkBoxBitmaps[3] = this.ResourceImages.LoadImage(ResourceImagesName.CheckBoxIndeterminated);
				}
				return m_checkBoxBitmaps;
			}
		}

        /// <summary>
        /// Only indices 0 to 2 are loaded; index 3 stays null, so callers must not expect an image
        /// there.
        /// </summary>
        internal Bitmap[] SwitchButtonBitmaps
		{
			get
			{
				if (m_switchBtnBitmaps == null)
				{
					m_switchBtnBitmaps = new Bitmap[4];
                    m_switchBtnBitmaps[0] = this.ResourceImages.LoadImage(ResourceImagesName.SwitchOn);
                    m_switchBtnBitmaps[1] = this.ResourceImages.LoadImage(ResourceImagesName.SwitchOff);
                    m_switchBtnBitmaps[2] = this.ResourceImages.LoadImage(ResourceImagesName.SwitchOff);
				}
				return m_switchBtnBitmaps;
			}
		}

        /// <summary>
        /// Indices 0 to 2 hold on, off and disabled images; index 3 stays null.
        /// </summary>
        internal Bitmap[] RadioButtonBitmaps
		{
			get
			{
				if (m_radioBoxBitmaps == null)
				{
					m_radioBoxBitmaps = new Bitmap[4];
                    m_radioBoxBitmaps[0] = this.ResourceImages.LoadImage(ResourceImagesName.RadioBoxOn);
                    m_radioBoxBitmaps[1] = this.ResourceImages.LoadImage(ResourceImagesName.RadioBoxOff);
                    m_radioBoxBitmaps[2] = this.ResourceImages.LoadImage(ResourceImagesName.RadioBoxDisabled);
				}
				return m_radioBoxBitmaps;
			}
		}


		/// <summary>
		/// Created on first use and shared by the three bitmap caches; Dispose disposes it and
		/// clears the reference.
		/// </summary>
		internal ResourceImages ResourceImages
		{
			get
			{
				if (m_resourceImages == null ) 
				{
					m_resourceImages = new ResourceImages ();
				}
				return m_resourceImages;
			}				
		}

        private ResourceImages m_resourceImages;
        private Bitmap[] m_checkBoxBitmaps, m_radioBoxBitmaps, m_switchBtnBitmaps;

		#region defaults

		private static void OnSetHeight( object obj, object value )
		{
			if(obj is UIBaseComboBox)
			{
				((UIRoller)obj).Height = (int)value;
			}
		}

		/// <summary>
		/// The UIColorList test is a separate if, independent of the chain below, where
		/// UIColorRoller is tested before UIColorItem. In each handler a value of the wrong type
		/// throws InvalidCastException once the target type matches.
		/// </summary>
		private static void OnSetColorBoxSize( object obj, object value )
		{
			if(obj is UIColorList)
			{
				((UIColorList)obj).ColorBoxSize = (Size)value;
			}

			if(obj is UIColorRoller)
			{
				((UIColorRoller)obj).ColorBoxSize = (Size)value;
			}
			else if(obj is UIColorItem)
			{
				((UIColorItem)obj).ColorBoxSize = (Size)value;
			}
		}

		private static void OnSetColorBoxLayout( object obj, object value )
		{
			if(obj is UIColorItem)
			{
				((UIColorItem)obj).ColorBoxLayout = (ElementLayout)value;
			}
		}

		private static void OnSetColorLabelLayout( object obj, object value )
		{
			if(obj is UIColorItem)
			{
				((UIColorItem)obj).LabelLayout = (ElementLayout)value;
			}
		}

		private static void OnSetTriangleColor( object obj, object value )
		{
			if( obj is UIBaseComboBox.UIArrowElement )
			{
				((UIBaseComboBox.UIArrowElement)obj).TriangleColor = (Color)value;
			}
		}

		private static void OnSetScrollSize( object obj, object value )
		{
			if(obj is UIBaseScroller)
			{
				((UIBaseScroller)obj).ScrollSize = (int)value;
			}
		}

		private static void OnSetCellPadding( object obj, object value )
		{
			if(obj is UIListView)
			{
				((UIListView)obj).CellPadding = (Thickness)value;
			}				
		}

		/// <summary>
		/// Passes the value to Copy on the element's Tracker, which that getter creates on demand,
		/// instead of assigning the value as the tracker brush.
		/// </summary>
		private static void OnSetTracker( object obj, object value )
		{
			if( obj is UIScrollIndicator )
			{
				((UIScrollIndicator)obj).Tracker.Copy( (UIBrush)value );
			}
		}

		private static void OnSetSelectedDot( object obj, object value )
		{
			if(obj is UIPageIndicator)
			{
				((UIPageIndicator)obj).SelectedDot.Copy( (UIBrush)value );
			}
		}

		private static void OnSetUnselectedDot( object obj, object value )
		{
			if(obj is UIPageIndicator)
			{
				((UIPageIndicator)obj).UnselectedDot.Copy( (UIBrush)value );
			}
		}

		/// <summary>
		/// The first matching type in the chain wins, so an object of several of these types gets
		/// only one assignment.
		/// </summary>
		private static void OnSetDefaultValueColor( object obj, object value )
		{			
			if( obj is UIDateTimeValueRoller )
			{
				((UIDateTimeValueRoller)obj).DefaultValueColor = (Color)value;
			}
			else if(obj is UIDateTimeLabel)
			{
				((UIDateTimeLabel)obj).DefaultValueColor = (Color)value;
			}
			else if(obj is UIDateTimeRoller)
			{
				((UIDateTimeRoller)obj).DefaultValueColor = (Color)value;
			}
		}

		private static void OnSelectedForeColor(object obj, object value)
		{
			if(obj is UIRollerPanel)
			{
				((UIRollerPanel)obj).SelectedForeColor = (Color)value;
			}
			else if(obj is UIListView)
			{
				((UIListView)obj).SelectedForeColor = (Color)value;
			}
		}

		private static void OnSelectedFont( object obj, object value )
		{
			if(obj is UIListView)
			{
				((UIListView)obj).SelectedFont = (Font)value;
			}
		}

		private static void OnSelectedBackColor( object obj, object value )
		{
			if(obj is UIListView)
			{
				((UIListView)obj).SelectedBackColor = (Color)value;
			}
		}

		private static void OnTitleBackColor(object obj, object value)
		{
			if(obj is UIRollerPanel)
			{
				((UIRollerPanel)obj).TitleBackColor = (Color)value;
			}
		}

		private static void OnTitleForeColor(object obj, object value)
		{
			if(obj is UIRollerPanel)
			{
				((UIRollerPanel)obj).TitleForeColor = (Color)value;
			}
		}

		private static void OnTitleFont( object obj, object value )
		{
			if(obj is UIRollerPanel)
			{
				((UIRollerPanel)obj).TitleFont = (Font)value;
			}
		}

		private static void OnRollerBackground(object obj, object value)
		{
			if(obj is UIRollerPanel)
			{
				((UIRollerPanel)obj).RollerBackground = (UIBrush)value;
			}
		}

		/// <summary>
		/// Four candidate types tested in order; only the first match is assigned.
		/// </summary>
		private static void OnSaturdayColor(object obj, object value)
		{
			if( obj is UIDateTimeValueRoller )
			{
				((UIDateTimeValueRoller)obj).SaturdayColor = (Color)value;
			}
			else if(obj is UIDateTimeLabel)
			{
				((UIDateTimeLabel)obj).SaturdayColor = (Color)value;
			}
			else if(obj is UIDateTimeRoller)
			{
				((UIDateTimeRoller)obj).SaturdayColor = (Color)value;
			}
			else if(obj is UIDateTimePicker)
			{
				((UIDateTimePicker)obj).SaturdayColor = (Color)value;
			}
		}

		/// <summary>
		/// Same order as OnSaturdayColor, so both weekend colors land on the same type for a given
		/// object.
		/// </summary>
		private static void OnSundayColor(object obj, object value)
		{
			if( obj is UIDateTimeValueRoller )
			{
				((UIDateTimeValueRoller)obj).SundayColor = (Color)value;
			}
			else if(obj is UIDateTimeLabel)
			{
				((UIDateTimeLabel)obj).SundayColor = (Color)value;
			}
			else if(obj is UIDateTimeRoller)
			{
				((UIDateTimeRoller)obj).SundayColor = (Color)value;
			}
			else if(obj is UIDateTimePicker)
			{
				((UIDateTimePicker)obj).SundayColor = (Color)value;
			}
		}

		/// <summary>
		/// Getter handlers return null for any other type, meaning nothing to read.
		/// </summary>
		private static object OnGetDataTemplate(object obj)
		{
			if( obj is UIListView )
			{
				return ((UIListView)obj).DataTemplate;
			}
			return null;
		}

		private static object OnGetSelectedDataTemplate(object obj)
		{
			if( obj is UIListView )
			{
				return ((UIListView)obj).SelectedDataTemplate;
			}
			return null;
		}

		private static object OnGetRowTemplate(object obj)
		{
			if( obj is UIOptionView )
			{
				return ((UIOptionView)obj).RowTemplate;
			}
			return null;
		}

		private static object OnGetSelectedRowTemplate(object obj)
		{
			if( obj is UIOptionView )
			{
				return ((UIOptionView)obj).SelectedRowTemplate;
			}
			return null;
		}

		private static object OnColorListElement(object obj)
		{
			if(obj is UIColorForm)
			{
				return ((UIColorForm)obj).ColorListElement;
			}
			return null;
		}

		/// <summary>
		/// A UIRoller gives its TitleTemplate and a UIDateTimeForm its Title; UIRoller is tested
		/// first.
		/// </summary>
		private static object OnGetTitle(object obj)
		{
			if( obj is UIRoller )
			{
				return ((UIRoller)obj).TitleTemplate;
			}
			else if(obj is UIDateTimeForm)
			{
				return ((UIDateTimeForm)obj).Title;
			}

			return null;
		}

		/// <summary>
		/// The value must be a UIText, or the cast throws.
		/// </summary>
		private static void OnSetDescriptionText(object obj, object value)
		{
			if( obj is UIOptionRow )
			{
				((UIOptionRow)obj).DescriptionText = (UIText)value;
			}
		}

		#endregion
	}

}
