/*
 * Holds a text style (font and foreground colour) and lazily creates the GDI objects derived from
 * it: a SolidBrush for the colour and a cached font height. Replacing the font or the colour
 * disposes the old cached object, and Reset and Dispose release everything the instance holds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using Renvaren.Drawing;

namespace Renvaren.UIElements
{
	public class UIText : IDisposable
	{
		public Color m_foreColor = Color.Transparent;
		public Brush m_foreBrush;
		public Font m_font;
		public int m_fontHeight;
		public UIText()
		{
		}
		public virtual void Dispose()
		{
			Reset();
		}
		public void Reset()
		{
			m_fontHeight = 0;
			if (m_font != null)
			{
				m_font.Dispose();
				m_font = null;
			}	
			m_foreColor = Color.Transparent;
			if (m_foreBrush  != null)
			{
				m_foreBrush.Dispose();
				m_foreBrush = null;
			} 
		}
		public bool IsEmpty
		{
			get
			{
				// Empty and Transparent both mean no colour, so a style is empty only when it has
				// neither a colour nor a font.
				return (m_foreColor.IsEmpty || m_foreColor == Color.Transparent) && !ShouldSerializeFont();
			}
		}
		/// <summary>
		/// Copies the font and the colour but not the brush or the height, which the clone rebuilds
		/// on demand.
		/// </summary>
		public UIText Clone()
		{
			UIText clone = new UIText();
			if (m_font!=null)
					clone.m_font = (Font)m_font.Clone();
			clone.m_foreColor = m_foreColor;
			return clone;
		}
		
		public virtual Font Font
		{
			get{return m_font;}
			set{
				// The previous font is disposed, so a font assigned here becomes owned by this
				// object. The height is cleared so the next FontHeight call measures again.
				if (m_font != value)
				{
					if (m_font != null)
						m_font.Dispose();
					m_font = value;
					m_fontHeight = 0;
				}
			}
		}

		protected virtual bool ShouldSerializeFont() 
		{
			return Font != null;
		}

		public virtual void ResetFont() 
		{
			Font = null;
		}

		public bool TransparentForeColor {get {return (m_foreColor == Color.Transparent || m_foreColor.IsEmpty);}}
		public Color ForeColor 
		{
			get{return m_foreColor;}
			set {
				// Empty is normalised to Transparent, so both compare equal and no brush is
				// created.
				if (value.IsEmpty) 
					value = Color.Transparent;
				if (m_foreColor != value) 
				{
					if (m_foreBrush != null) 
					{
						m_foreBrush.Dispose ();
						m_foreBrush = null;
					}
					m_foreColor = value;
				}
			}
		}

		public Brush ForeBrush
		{
			get 
			{
				// Returns null for a transparent colour.
				if (m_foreBrush == null && !m_foreColor.IsEmpty && m_foreColor != Color.Transparent)
					m_foreBrush = new SolidBrush(m_foreColor);
				return m_foreBrush;
			}
		}
		public int FontHeight(Control ctrl)
		{
			// Measures the letter Q once with a control's Graphics and caches the height. Returns
			// 0 until both a font and a control are available.
			if (m_fontHeight == 0 && m_font != null && ctrl != null)
			{
				using (Graphics gr = ctrl.CreateGraphics())
					m_fontHeight = GraphicsEx.MeasureString(gr, "Q", m_font, false).Height;
			}
			return m_fontHeight;
		}

	}
}
