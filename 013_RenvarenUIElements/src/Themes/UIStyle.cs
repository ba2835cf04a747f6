/*
 * Applies a named set of style entries to UI objects. ApplyStyle first runs the parent style on
 * the same component, so the child's values are applied afterwards. The first time it meets a
 * UIElement, it creates the base appearance and copies the element's size, padding and text
 * alignment. The UIBaseAppearance getter decodes known entry names (state backgrounds, state text,
 * padding, size, alignment, corners) into that appearance and into fields, scaling by DPI. Every
 * entry not decoded goes to SetProperty. SetProperty finds a UIStyledProperty from the current
 * theme and writes the value through it. Nested UIStyle or UITheme values are instead applied to
 * the property's current object, or to each of its items.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;

using System.Drawing;
using Renvaren.Drawing;

namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// Defines properties for the UI elements used by the UIThemeManager. 
	/// </summary>
	public class UIStyle : UIBaseStyle
	{
		/// <summary>
		/// Shared by all UIStyle instances. It holds one property-descriptor collection per runtime
		/// component type, so TypeDescriptor is asked only once per type.
		/// </summary>
		private static Dictionary<Type, PropertyDescriptorCollection> m_typeProperties = new Dictionary<Type, PropertyDescriptorCollection>();
		protected UIStyle m_parent;
		/// <summary>
		/// Padding, Size and TextAlignment are filled either from the first element this style is
		/// applied to, or from decoded entries with matching names.
		/// </summary>
		internal Thickness m_padding = Thickness.Empty;
		internal Size Size = Size.Empty;
		internal Alignment TextAlignment = Alignment.MiddleLeft;
		private UIBaseAppearance m_baseAppearance;

		public UIStyle()
		{
		}

		public UIStyle(UIStyle parent)
		{
			// The parent is applied first in every ApplyStyle call, so entries set here win over
			// the parent's for the same property.
			m_parent = parent;
		}

		public UIStyle Parent
		{
			get
			{
				return m_parent;
			}
		}

		/// <summary>
		/// Defines a new style for an element type using the specified type.
		/// </summary>
		/// <param name="propertyName">Type</param>
		/// <returns>New style definition</returns>
		public UIStyle AddElementStyle(System.Type propertyName)
		{
            UIStyle result = new UIStyle();
            // The key is Type.ToString(), the full type name, for example "System.String". The
            // nested style has no parent, and an existing entry with the same key is not replaced.
            m_styleValues.Add(new StyleValue(propertyName.ToString(), result));
            return result;
        }

		/// <summary>
		/// Defines a new element style using the specified property name.
		/// </summary>
		/// <param name="propertyName">Element name</param>
		/// <returns>New style definition</returns>
		public UIStyle AddElementStyle(string propertyName)
		{
			UIStyle result = new UIStyle();
			m_styleValues.Add(new StyleValue(propertyName, result));
			return result;
		}

		/// <summary>
		/// Defines a new brush style using the specified property name. 
		/// </summary>
		/// <param name="propertyName">Element name</param>
		/// <returns>New UIBrushStyle</returns>
		public UIBrushStyle AddBrushStyle(string propertyName)
		{
			UIBrushStyle result = new UIBrushStyle();
			m_styleValues.Add(new StyleValue(propertyName, result));
			return result;
		}

		/// <summary>
		/// Defines a new style for an element type using the specified element name.
		/// </summary>
		/// <param name="propertyName">Element name</param>
		/// <returns>New UITextStyle object</returns>
		public UITextStyle AddTextStyle(string propertyName)
		{
			UITextStyle result = new UITextStyle();
			m_styleValues.Add(new StyleValue(propertyName, result));
			return result;
		}

		/// <summary>
		/// Applies the current UIStyle to the specified component.
		/// </summary>
		/// <param name="component">Component name</param>
		public void ApplyStyle(object component)
		{
			if (component == null)
				return;

            PropertyDescriptorCollection pdc = null;
            ApplyStyle(component, ref pdc);
        }

        protected void ApplyStyle(object component, ref PropertyDescriptorCollection pdc)
        {
			UIElement styleableElem = component as UIElement;

			// pdc is passed by ref through the parent chain. A descriptor collection loaded by a
			// parent is therefore reused for this same component.
			if (m_parent != null)
			{
				m_parent.ApplyStyle(component, ref pdc);
			}

			if (styleableElem != null)
			{
				styleableElem.StyleApplying = true;

				// This block runs only while m_baseAppearance is still null, whether it is created
				// here or by the UIBaseAppearance getter. The captured size, padding and alignment
				// therefore come from the first element styled, not from later ones.
				if (m_baseAppearance == null)
				{
					m_baseAppearance = new UIBaseAppearance(this);
					styleableElem.SetDefaultAppearance(m_baseAppearance, this);
					// Entries have not been classified yet, so any entry at all turns on the
					// per-property pass below.
					m_bHasUnknownStyles = m_styleValues.Count > 0;

                    // A stretched dimension is not copied, so it keeps its previous value, which
                    // is zero unless a "Size" entry was decoded.
                    if (styleableElem.HorizontalAlignment != HAlignment.Stretch)
                        this.Size.Width = styleableElem.Width;
                    if (styleableElem.VerticalAlignment != VAlignment.Stretch)
                        this.Size.Height = styleableElem.Height;

                    m_padding = styleableElem.Padding;
                    if (styleableElem is UIControl)
                        TextAlignment = ((UIControl)styleableElem).TextAlignment;
				}

				styleableElem.OnApplyStyle(this);
			}

			if (m_bHasUnknownStyles)
			{
				// The count is taken once at the start. Entries appended while properties are
				// being set are not visited in this pass.
				for (int count = m_styleValues.Count, i = 0; i < count; i++)
				{
					StyleValue sv = m_styleValues[i];
					if (sv != null && sv.KnownProperty == false)
					{
						SetProperty(component, sv, ref pdc);
					}
				}
			}

			if (styleableElem != null)
			{
				styleableElem.StyleApplying = false;
			}
		}


		internal UIBaseAppearance UIBaseAppearance
		{
			get
			{
				if (m_baseAppearance == null)
				{
					m_baseAppearance = new UIBaseAppearance(this);
				}

				// Only entries from m_lastDecodedIndex onward are examined. Set lowers that index
				// when an earlier entry changes.
				if (m_lastDecodedIndex < m_styleValues.Count)
				{
					for (int i = m_lastDecodedIndex; i < m_styleValues.Count; i++)
					{
						StyleValue sv = m_styleValues[i];
						if (sv.KnownProperty == false)
						{
							if (sv.Value is UIBrushStyle)
							{
								UIBrushStyle bs = (UIBrushStyle)sv.Value;
								switch (sv.Name)
								{
									case "NormalBackground":
										m_baseAppearance.SetBackground(ElementState.Normal, bs.Brush);
										sv.KnownProperty = true;
										break;
									case "FocusedBackground":
										m_baseAppearance.SetBackground(ElementState.Focused, bs.Brush);
										sv.KnownProperty = true;
										break;
									case "DisabledBackground":
										m_baseAppearance.SetBackground(ElementState.Disabled, bs.Brush);
										sv.KnownProperty = true;
										break;
									case "PressedBackground":
										m_baseAppearance.SetBackground(ElementState.Pressed, bs.Brush);
										sv.KnownProperty = true;
										break;
								}
							}
							else if (sv.Value is UITextStyle)
							{
								UITextStyle ts = (UITextStyle)sv.Value;
								switch (sv.Name)
								{
									case "NormalText":
										m_baseAppearance.SetText(ElementState.Normal, ts.Text);
										sv.KnownProperty = true;
										break;
									case "FocusedText":
										m_baseAppearance.SetText(ElementState.Focused, ts.Text);
										sv.KnownProperty = true;
										break;
									case "DisabledText":
										m_baseAppearance.SetText(ElementState.Disabled, ts.Text);
										sv.KnownProperty = true;
										break;
									case "PressedText":
										m_baseAppearance.SetText(ElementState.Pressed, ts.Text);
										sv.KnownProperty = true;
										break;
								}
							}
							else if (string.Compare(sv.Name, "m_padding") == 0)
							{
								m_padding = (Thickness)sv.Value;
								// The padding is scaled by the device DPI over 96 on each axis,
								// using float factors. A value of 1.25 applies at 120 DPI.
								m_padding.Scale(DeviceDPI.Width / 96f, DeviceDPI.Height / 96f);
								sv.KnownProperty = true;
							}
							else if (string.Compare(sv.Name, "Size") == 0)
							{
								Size s = (Size)sv.Value;
								// A 100x20 entry at 120 DPI becomes 100*120/96 = 125 by 20*120/96
								// = 25. This replaces any size captured from an element.
								this.Size = new Size(DPIScaleX(s.Width), DPIScaleY(s.Height));
								sv.KnownProperty = true;
							}
							else if (string.Compare(sv.Name, "TextAlignment") == 0)
							{
								this.TextAlignment = (Alignment)sv.Value;
								sv.KnownProperty = true;
							}
							else if (string.Compare(sv.Name, "RoundedCornerRadius") == 0)
							{
								m_baseAppearance.Background.RoundedCornerRadius = DPIScaleX((int)sv.Value);
								sv.KnownProperty = true;
							}
							else if (string.Compare(sv.Name, "RoundedCornerStyles") == 0)
							{
								m_baseAppearance.Background.RoundedCornerStyles = (RoundedCornerStyles)sv.Value;
								sv.KnownProperty = true;
							}
						}
						if (sv.KnownProperty == false)
						{
							m_bHasUnknownStyles = true;
						}
					}
					// Marks everything decoded. m_bHasUnknownStyles is only ever raised here,
					// never cleared.
					m_lastDecodedIndex = m_styleValues.Count;
				}
				return m_baseAppearance;
			}
		}

        private void SetProperty(object component, StyleValue styleValue, ref PropertyDescriptorCollection pdc)
        {
            if (styleValue.Property == null)
            {
                // The property is resolved once per entry and cached on it. Names the current
                // theme does not list fall back to UITheme.DefaultStyledProperty.
                styleValue.Property = UIThemeManager.CurrentTheme.StyledProperties[styleValue.Name] as UIStyledProperty;
                if (styleValue.Property == null)
                {
                    styleValue.Property = UITheme.DefaultStyledProperty;
                }
            }

            PropertyDescriptor pd = null;

            if (styleValue.Property.RequirePropertyDescriptor)
            {
                // A pdc already filled earlier in this pass is reused. Otherwise it is loaded from
                // the static cache, or fetched with TypeDescriptor and then stored. Find is
                // case-sensitive.
                if (pdc == null)
                {
                    Type componentType = component.GetType();
                    m_typeProperties.TryGetValue(componentType, out pdc);
                    if (pdc == null)
                    {
                        pdc = TypeDescriptor.GetProperties(component);
                        m_typeProperties.Add(componentType, pdc);
                    }
                }

                pd = pdc.Find(styleValue.Name, false);
            }

			object val = styleValue.Value;
			// A nested style or theme is not assigned as a value. It is applied to the object the
			// property currently holds, or to each item when that object is enumerable. A null
			// from a nested UIStyle is ignored by the public ApplyStyle.
			if (val is UIStyle)
			{
				UIStyle style = (UIStyle)val;
				object compValue = styleValue.Property.GetValue(component, pd);
				if (compValue is IEnumerable)
				{
					foreach (object v in ((IEnumerable)compValue))
					{
						style.ApplyStyle(v);
					}
				}
				else
				{
					style.ApplyStyle(compValue);
				}
			}
			else if (val is UITheme)
			{
				UITheme theme = (UITheme)val;
				object compValue = styleValue.Property.GetValue(component, pd);
				if (compValue is IEnumerable)
				{
					foreach (object v in ((IEnumerable)compValue))
					{
						theme.ApplyStyle(v);
					}
				}
				else
				{
					theme.ApplyStyle(compValue);
				}
			}
            else if (val is UIBrushStyle)
            {
                // Brush and text styles write their contained Brush or Text value, not the style
                // object itself.
                styleValue.Property.SetValue(component, ((UIBrushStyle)val).Brush, pd);
            }
            else if (val is UITextStyle)
            {
                styleValue.Property.SetValue(component, ((UITextStyle)val).Text, pd);
            }
			else
			{
                styleValue.Property.SetValue(component, val, pd);
            }
        }
    }
}
