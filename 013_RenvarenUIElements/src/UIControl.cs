using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Renvaren.Drawing;
using Renvaren.UIElements.Themes;
using System.Runtime.CompilerServices;
#if COMPACT_FRAMEWORK_20
using Renvaren.UIElements.Controls;
using Renvaren.UIElements;
#endif

namespace Renvaren.UIElements
{
    /// <summary>Represents oridinary visual element that can contain a text.</summary>
    public class UIControl : UIElement, IBindableElement
    {
        public UIControl()
        {
        }
        #region Clean up
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_dataSource = null;
                this.m_bindingContext = null;
            }
            base.Dispose (disposing);
        }
        #endregion

        #region Properties
        #region Text
        /// <summary>Gets or sets a text displayed in the control.</summary>
        public virtual string Text
        {
            get
            {
                return this.m_text;
            }
            set
            {
                if (this.m_text == null &&  value == null)
                    return;
                if (this.m_text != null &&  value != null && String.Compare (this.m_text, value) == 0)
                    return;

                this.m_text = value;
                this.ResetAutoSizeValue();
                this.OnTextChanged(EventArgs.Empty);
                this.Invalidate();
            }
        }

        /// <summary>Occurs when the Text property value changes.</summary>
        public event EventHandler TextChanged;

        /// <summary> Raises the TextChanged event.</summary>
        protected virtual void OnTextChanged(EventArgs e)
        {
            if (this.TextChanged != null)
                this.TextChanged(this, e);
        }
        #endregion Text

        #region ForeColor / BackColor
        /// <summary>Gets the default color of the text used by the control.</summary>
        public static Brush DefaultForeBrush
        {
            get
            {
                if (m_defaultForeBrush == null) m_defaultForeBrush = new SolidBrush(SystemColors.ControlText);
                return m_defaultForeBrush;
            }
        }
        /// <summary>Gets the default font of the text.</summary>
        public static Font DefaultFont
        {
            get
            {
                if (m_defaultFont == null) m_defaultFont = new Font("Tahoma", 9.0F, FontStyle.Regular);
                return m_defaultFont;
            }
        }

        internal bool HasOwnForeColor
        {
            get 
            { 
                UIText text = this.m_baseAppearance .NormalStyle.Text;
                if (text != null && text.ForeColor != Color.Transparent)
                    return !text.ForeColor.IsEmpty;
                return false; 
            }
        }

        internal bool HasOwnFont
        {
            get
            {
                UIText text = this.m_baseAppearance.NormalStyle.Text;
                return (text != null && text.Font != null && !ReferenceEquals (text.Font, m_defaultFont));
            }
        }
        
        /// <summary>Gets or sets the color of the text.</summary>
        public Color ForeColor
        {
            get
            {
                if (this.m_baseAppearance.NormalStyle.Text.TransparentForeColor)
                {
                    if (Parent != null) return Parent.ForeColor;
                    if (ElementContainer != null) return ElementContainer.ForeColor;
                }
                return m_baseAppearance.NormalStyle.Text.ForeColor;
            }
            set
            {
                if (value.IsEmpty)
                    value = Color.Transparent;

                ResetActualDrawObjects();

                if (this.m_baseAppearance.NormalStyle.Text.ForeColor != value)
                {
                    this.CloneElementStyle();
                    this.m_baseAppearance.NormalStyle.Text.ForeColor = value;
                    this.OnForeColorChanged();
                    this.Invalidate();
                }
            }
        }

        /// <summary>Called when the ForeColor property value changes.</summary>
        protected virtual void OnForeColorChanged() {}

        /// <summary>This method returns a value indicating whether the ForeColor property should be persisted.</summary>
        protected virtual bool ShouldSerializeForeColor() { return !this.m_baseAppearance.NormalStyle.Text.TransparentForeColor; }
        
        /// <summary>This method resets the ForeColor property to its default value.</summary>
        public virtual void ResetForeColor()
        {
            ResetActualDrawObjects();
            this.ForeColor = Color.Transparent;
        }

        #endregion ForeColor / BackColor

        #region Font
        /// <summary>Gets or sets the font of the text displayed in the control.</summary>
        public virtual Font Font
        {
            get
            {
                Font fnt = null;

                if (this.m_baseAppearance.NormalStyle.Text.Font == null)
                {
                    if (Parent != null)
                    {
                        fnt = Parent.Font;
                        m_fontHeight = Parent.FontHeight;
                        return fnt;
                    }
                    if (ElementContainer != null) fnt = ElementContainer.Font;
                    if (fnt == null) fnt = DefaultFont;
                }
                else
                {
                    fnt = this.m_baseAppearance.NormalStyle.Text.Font;
                }

                if (m_fontHeight != 0 && (m_fontHeightLast == null || !m_fontHeightLast.IsAlive || !ReferenceEquals (m_fontHeightLast.Target, fnt)))
                    m_fontHeight = 0;

                return fnt;
            }
            set
            {
                ResetActualDrawObjects();

                if (EqualFonts(this.m_baseAppearance.NormalStyle.Text.Font, value) == false)
                {
                    this.CloneElementStyle();
                    this.m_baseAppearance.NormalStyle.Text.Font = value;
                    m_fontHeight = 0;
                    m_fontHeightLast = null;
                    this.OnFontChanged(this, value);
                }
            }
        }

        internal static bool EqualFonts(Font a, Font b)
        {
            if ((a == null && b == null) || ReferenceEquals(a, b))
                return true;

            if (a != null && b != null && a.Equals(b))
                return true;

            return false;
        }

        /// <summary>Called when the Font property value changes.</summary>
        protected internal virtual void OnFontChanged(UIElement fontOwner, Font font)
        {
            this.ResetAutoSizeValue();
        }
       
        /// <summary>This method returns a value indicating whether the Font property should be persisted.</summary>
        protected virtual bool ShouldSerializeFont()
        {
            return (this.m_baseAppearance.NormalStyle.Text.Font != null);
        }

        /// <summary>This method resets the Font property to its default value.</summary>
        public virtual void ResetFont()
        {
            this.Font = null;
            m_fontHeight = 0;
            m_fontHeightLast = null;
        }

        private Brush ForeBrush
        {
            get
            {
                if (this.m_baseAppearance.NormalStyle.Text.TransparentForeColor)
                {
                    if (Parent != null)
                        return Parent.ForeBrush;
                    if (ElementContainer != null)
                        return ElementContainer.ForeBrush;
                    return null;
                }
                return m_baseAppearance.NormalStyle.Text.ForeBrush;
            }
        }
        #endregion Font

        #region TextAlignment
        /// <summary>Gets or sets alignment of the text inside of the control area.</summary>
        public virtual Alignment TextAlignment
        {
            get
            {
                return m_textAlignment;
            }
            set
            {
                if (m_textAlignment != value)
                {
                    m_textAlignment = value;
                    if (!this.HasFlags(ElementInternalFlags.LayoutUpdated | ElementInternalFlags.LayoutUpdatePending | ElementInternalFlags.Measured))
                        this.Invalidate();
                }
            }
        }

        /// <summary>This method returns a value indicating whether the TextAlignment property should be persisted.</summary>
        protected virtual bool ShouldSerializeTextAlignment()
        {
            return this.TextAlignment != Alignment.MiddleLeft;
        }

        /// <summary>This method resets the TextAlignment property to its default value.</summary>
        public virtual void ResetTextAlignment()
        {
            this.TextAlignment = Alignment.MiddleLeft;
        }

        #endregion TextAlignment
        #endregion Properties

        #region Drawing
        /// <summary>Gets the height of the current font.</summary>
        public int FontHeight
        {
            get
            {
                if(m_fontHeight==0)
                {
                    Font fnt;
                    if ((m_fontHeight = m_baseAppearance.NormalStyle.Text.FontHeight(ElementContainer)) > 0)
                    {
                        m_fontHeightLast = new WeakReference(m_baseAppearance.NormalStyle.Text.Font);
                    }
                    else
                    {
                        fnt = Font;
                        if (fnt == null) fnt = DefaultFont;
                        m_fontHeightLast = new WeakReference(fnt);
                        m_fontHeight = MeasureString("Q", fnt).Height;
                    }
                }
                return m_fontHeight;
            }
        }
        
        /// <summary>Measures the specified string when drawn with the specified labels font.</summary>
        /// <param name="str">String to measure</param>
        /// <returns>This method returns a Size structure that represents the size, in the units specified by the PageUnit property, of the <paramref name="str" /> parameter.</returns>
        public Size MeasureString(string str)
        {
            Font font = Font;
            return this.MeasureString(str, (font!=null)?font:DefaultFont);
        }

        private Size MeasureString (string str, Font font)
        {
            Renvaren.UIElements.Controls.UIElementControl control = ElementContainer;
            if (control == null)
            {
                for (UIElement p = Parent; control == null && p != null; p = p.Parent)
                    control = p.ElementContainer;
            }
            if (control != null && !control.IsDisposed)
            {
                using (Graphics gr = control.CreateGraphics())
                    return GraphicsEx.MeasureString(gr, str, font, false);
            }
            else
            {
            ScreenGraphics scrGraphics = new ScreenGraphics ();
            try
            {
                if (scrGraphics != null && scrGraphics.Graphics != null)
                    return GraphicsEx.MeasureString (scrGraphics.Graphics, str, font, false);
            }
            finally
            {
                if (scrGraphics != null) scrGraphics.Dispose ();
            }
            return Size.Empty;
            }
        }
    
        /// <summary>Measures the specified string when drawn with the specified labels font and the specified width.</summary>
        public Size MeasureString(Graphics gr, string str, int maxWidth)
        {
            Font font = Font;
            return GraphicsEx.MeasureString(gr, str, (font!=null)?font:DefaultFont, maxWidth);
        }

        /// <summary>Measures the specified string when drawn with the specified labels font.</summary>
        public Size MeasureString(Graphics gr, string str)
        {
            Font font = Font;
            return GraphicsEx.MeasureString(gr, str, (font!=null)?font:DefaultFont, false);
        }

        internal void InitActualDrawFont()
        {
            DrawObjects dobj = ActualDrawObjects;
            dobj.m_flags|= DrawObjects.Flags.FontInitialized;
            if(dobj.m_font == null)
            {
                dobj.m_font = Font;
                if (dobj.m_font == null)
                {
                    if (m_defaultFontHeight == 0)
                        m_defaultFontHeight = MeasureString ("Q", DefaultFont).Height;
                    dobj.m_font = DefaultFont;
                    dobj.m_fontHeight = m_defaultFontHeight;
                }
                else
                    dobj.m_fontHeight = this.FontHeight;
            }
            if(dobj.m_foreColor == Color.Transparent || dobj.m_foreColor.IsEmpty)
            {
                dobj.m_foreColor = this.ForeColor;
                dobj.m_foreBrush = this.ForeBrush;
                if (dobj.m_foreBrush == null) dobj.m_foreBrush = DefaultForeBrush;
            }
        }
        
        /// <summary>Draws the specified text string at the specified location.</summary>
        protected void DrawString(System.Drawing.Graphics gx, string txt, Rectangle rect, Brush foreBrush)
        {
            if ((ActualDrawObjects.m_flags&DrawObjects.Flags.FontInitialized) == 0)
                this.InitActualDrawFont();
            if (foreBrush == null)
                foreBrush = ActualDrawObjects.m_foreBrush;
            GraphicsEx.DrawAlignedString(gx, txt, ActualDrawObjects.m_font, foreBrush, rect, m_textAlignment, 0);
        }

        /// <summary>Draws the specified text string at the specified location.</summary>
        protected void DrawString(System.Drawing.Graphics gx, string txt, Rectangle rect, DrawStringOptions drawOptions)
        {
            if ((ActualDrawObjects.m_flags&DrawObjects.Flags.FontInitialized) == 0)
                this.InitActualDrawFont();
            GraphicsEx.DrawAlignedString(gx, txt, ActualDrawObjects.m_font, ActualDrawObjects.m_foreBrush, rect, m_textAlignment, drawOptions);
        }

        /// <summary>Draws the specified text string at the specified location.</summary>
        protected void DrawString(System.Drawing.Graphics gx, string txt, Rectangle rect)
        {
            if ((ActualDrawObjects.m_flags&DrawObjects.Flags.FontInitialized) == 0)
                this.InitActualDrawFont();
            GraphicsEx.DrawAlignedString(gx, txt, ActualDrawObjects.m_font, ActualDrawObjects.m_foreBrush, rect, m_textAlignment, DrawStringOptions.None);
        }
        #endregion Drawing

        #region UIText settings
        internal UIText SetUIText(ElementState state, UIText newTxt)
        {
            CloneElementStyle();
            UIText oldTxt = this.m_baseAppearance.Text(state);
            if(oldTxt != null) oldTxt.Dispose();
            this.m_baseAppearance.SetText(state, newTxt);
            return newTxt;
        }

        /// <summary>Gets or sets the focused text forecolor.</summary>
        public Color FocusedForeColor
        {
            get
            {
                UIText text = this.m_baseAppearance.Text(ElementState.Focused);
                if (text == null) return this.ForeColor;
                return text.ForeColor;
            }
            set
            {
                if (this.FocusedForeColor != value) this.FocusedText.ForeColor = value; 
            }
        }

        /// <summary>Gets the element's text settings when the element has UIS_FOCUSED state enabled.</summary>
        public UIText FocusedText
        {
            get
            {
                UIText text = this.m_baseAppearance.Text(ElementState.Focused);
                if (text== null || this.m_baseAppearance.Owner != this)
                {
                    text = SetUIText(ElementState.Focused, new UIText());
                }
                return text;
            }
            set
            {
                SetUIText (ElementState.Focused, value);
                Invalidate();
            }
        }

        /// <summary>This method returns a value indicating whether the FocusedText property should be persisted.</summary>
        protected virtual bool ShouldSerializeFocusedText ()
        {
            UIText focusedText = this.FocusedText;
            return 
                focusedText != null &&
                !focusedText.IsEmpty;
        }

        /// <summary>This method resets the FocusedText property to its default value.</summary>
        public void ResetFocusedText ()
        {
            UIText focusedText = this.FocusedText;
            if (focusedText != null)
                focusedText.Reset ();
        }
        
        /// <summary>Gets the element's text settings when the element has UIS_DISABLED state enabled.</summary>
        public UIText DisabledText
        {
            get
            {
                UIText text = this.m_baseAppearance.Text(ElementState.Disabled);
                if(text == null || this.m_baseAppearance.Owner != this)
                {
                    text = SetUIText(ElementState.Disabled, new UIText());
                }
                return text;
            }
            set
            {
                SetUIText (ElementState.Disabled, value);
                Invalidate();
            }
        }

        /// <summary>This method returns a value indicating whether the DisabledText property should be persisted.</summary>
        protected virtual bool ShouldSerializeDisabledText ()
        {
            UIText disabledText = this.DisabledText;
            return 
                disabledText != null &&
                !disabledText.IsEmpty;
        }

        /// <summary>This method resets the DisabledText property to its default value.</summary>
        public void ResetDisabledText ()
        {
            UIText disabledText = this.DisabledText;
            if (disabledText != null)
                disabledText.Reset ();
        }

        /// <summary>Gets or sets the disabled text forecolor.</summary>
        public Color DisabledForeColor
        {
            get
            {
                UIText text = this.m_baseAppearance.Text(ElementState.Disabled);
                if (text == null) return this.ForeColor;
                return text.ForeColor;
            }
            set
            {
                if (this.DisabledForeColor != value) this.DisabledText.ForeColor = value; 
            }
        }

        #endregion

        #region Themes
        internal override void SetDefaultAppearance(UIBaseAppearance p, UIStyle style)
        {
            // Default disabled text color is GrayText
            ElementState state = ElementState.Disabled;
            UIText t;
            if((t = p.Text(state)) == null) p.SetText(state, t = new UIText());
            t.ForeColor = SystemColors.GrayText;
        }

        internal protected override void OnApplyStyle (UIStyle style)
        {
            this.TextAlignment = style.TextAlignment;
            base.OnApplyStyle(style);
        }
        #endregion Themes

        /// <summary>Gets or sets the data source.</summary>
        public virtual object DataSource
        {
            get
            {
                if (m_dataSource != null) return m_dataSource;
                if (Parent != null) return Parent.DataSource;
                return null;
            }
            set
            {
                SetDataSource (value, false);
            }
        }

        /// <summary>This method returns a value indicating whether the DataSource property should be persisted.</summary>
        protected virtual bool ShouldSerializeDataSource ()
        {
            return m_dataSource != null;
        }

        /// <summary>This method resets the DataSource property to its default value.</summary>
        public virtual void ResetDataSource ()
        {
            DataSource = null;
        }

        private void SetDataSource(object value, bool force)
        {
            if (m_dataSource != value || force)
            {
                m_dataSource = value;
                ResetAutoSizeValue();
                this.SetFlags (ElementInternalFlags.LayoutUpdated, true);
                if (BindingContext != null) 
                {
                    OnDataSourceChanged(EventArgs.Empty);
                    Invalidate();
                }
            }
        }

        /// <summary>Gets the element's current data object.</summary>
        public virtual object DataObject
        {
            get
            {
                object ds = DataSource;
                if (ds != null) 
                {
                    BindingManagerBase bm = BindingContext[ds];
                    return bm.Current;
                }
                return null;
            }
        }

        /// <summary>Gets the collection of data-bindings for this element.</summary>
        public ElementBindingsCollection DataBindings
        {
            get
            {
                if (m_elementBindings == null) 
                {
                    this.m_elementBindings = new ElementBindingsCollection (this);
                    this.m_elementBindings.CollectionChanged += new CollectionChangeEventHandler (this.OnElementBindingsCollectionChanged);
                }
                return m_elementBindings;
            }
        }

        /// <summary>Gets the element's current BindingContext.</summary>
        public BindingContext BindingContext
        {
            get
            {
                if (m_bindingContext != null)
                    return m_bindingContext;

                if (Parent != null && IsTemplate == Parent.IsTemplate) 
                {
                    return Parent.BindingContext;
                }
                else if (!IsTemplate && ElementContainer != null)
                {
                    return ElementContainer.BindingContext;
                }
                if (m_bindingContext == null) 
                {
                    BindingContext bc = new BindingContext();
                    this.BindingContext = bc;
                }
                return m_bindingContext;
            }
            set
            {
                if (!ReferenceEquals(m_bindingContext, value)) 
                {
                    m_bindingContext = value;
                    OnBindingContextChanged(EventArgs.Empty);
                }
            }
        }
        
        /// <summary>Called when the DataSource property value changes.</summary>
        protected virtual void OnDataSourceChanged(EventArgs e)
        {
            UpdateBindings();
            if (this is UIPanel) 
            {
                // inform childs of the current DataSource to let them decide whether they should be notified or not
                object ds = DataSource;
                UIPanel elem = (UIPanel)this;
                UIElementCollection children = elem.Children;
                if (children != null) 
                {
                    for (int i = 0; i < children.Count; i++) 
                    {
                        UIControl child = children[i] as UIControl;
                        if (child != null && child.DataSource == ds)
                        {
                            child.OnDataSourceChanged(e);
                        }
                    }
                }
            }
        }

        /// <summary>Occurs when the BindingContext property value changes.</summary>
        public event EventHandler BindingContextChanged;

        /// <summary>Raises the BindingContextChanged event.</summary>
        protected internal virtual void OnBindingContextChanged(EventArgs e)
        {
            if (m_bBindingContextChanging)
                return;

            m_bBindingContextChanging = true;

            if (m_dataSource != null) 
            {
                SetDataSource (m_dataSource, true);
            }
            UpdateBindings();
            if (this.BindingContextChanged != null) this.BindingContextChanged (this, e);

            if (this is UIPanel) 
            {
                UIPanel elem = (UIPanel)this;
                UIElementCollection children = elem.Children;
                if (children != null) 
                {
                    for (int i = 0; i < children.Count; i++) 
                    {
                        UIControl child = children[i] as UIControl;
                        if (child != null)
                            child.OnParentBindingContextChanged(e);
                    }
                }
            }
            m_bBindingContextChanging = false;
        }

        /// <summary>Called when the parent's BindingContext changes.</summary>
        protected internal virtual void OnParentBindingContextChanged(EventArgs e)
        {
            if (m_bindingContext == null) this.OnBindingContextChanged(e);
        }

        private void OnElementBindingsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            object value = this.DataSource;
            if (value != null && e.Action == CollectionChangeAction.Add && e.Element is ElementBinding) 
            {
                ((ElementBinding)e.Element).BindTo(value);
            }
        }

        /// <summary>Raises the ParentChanged event.</summary>
        /// <remarks>Derived classes should call the base class's OnParentChanged to ensure that the event is raised properly.</remarks>
        protected override void OnParentChanged(EventArgs e)
        {
            if (this.ElementContainer != null)
                this.OnParentBindingContextChanged(e);

            base.OnParentChanged (e);
        }

        private void UpdateBindings ()
        {
            if (m_elementBindings != null)
                m_elementBindings.UpdateDataBindings (DataSource);
        }

        private object m_dataSource;
        private ElementBindingsCollection m_elementBindings;
        private BindingContext m_bindingContext;
        private bool m_bBindingContextChanging;
        /// <summary>Occurs when the control is validating.</summary>
        public event CancelEventHandler Validating;

        /// <summary>Occurs when the control is validated.</summary>
        public event EventHandler Validated;

        /// <summary>Invokes LostFocus event and performs validation.</summary>
        protected internal override void OnLostFocus()
        {
            base.OnLostFocus();
            DoValidation();
        }

        internal void DoValidation()
        {
            if (!this.m_fSkipValidation) 
            {
                this.m_fSkipValidation = true;
                try
                {
                    if (this.Validating != null) 
                    {
                        CancelEventArgs e = new CancelEventArgs();
                        this.Validating(this, e);
                        if (e.Cancel) 
                        {
                            UIControl child = ElementContainer.FocusedElement as UIControl;
                            if (child != null) 
                            {
                                child.m_fSkipValidation = true;
                            }
                            this.Focus();
                            if (child != null) child.m_fSkipValidation = false;
                            this.m_fSkipValidation = false;
                            return;
                        }
                    }
                    this.m_fSkipValidation = true;
                    if (this.Validated != null) 
                    {
                        this.Validated(this, EventArgs.Empty);
                    }
                }
                finally
                {
                    this.m_fSkipValidation = false;
                }
            }
        }

        internal bool m_fSkipValidation;

        #region Private variables

        string m_text = string.Empty;  // don't set null!!!

        internal Alignment m_textAlignment = Alignment.MiddleLeft;

        static Brush m_defaultForeBrush;
        /// <summary>Gets the default font of the text.</summary>
		public static Font m_defaultFont;
        /// <summary>Gets the default font height.</summary>
		public static int m_defaultFontHeight;

        int m_fontHeight;
        System.WeakReference m_fontHeightLast;
        #endregion Private variables
}
}
