/*
 * Turns a style's name/value entries into one UIText, decoding lazily and incrementally. Reading
 * Text decodes only the entries added since the last read, tracked by m_lastDecodedIndex, so
 * earlier results are kept. Entries that are not ForeColor or Font, and not already marked known,
 * set m_bHasUnknownStyles.
 */
using System;
using System.Drawing;
using Renvaren.UIElements.Resources;
using Renvaren.UIElements.Internals;
using Renvaren.UIElements.Themes;

namespace Renvaren.UIElements.Themes
{
	public class UITextStyle : UIBaseStyle
	{
		private UIText m_text = new UIText();

		public override void Dispose()
		{
			if (m_text != null)
			{
				m_text.Dispose();
				m_text = null;
			}
		}
		public UIText Text
		{
			get
			{
				if (m_lastDecodedIndex < m_styleValues.Count)
					DecodeTextStyle();
				return m_text;
			}
		}

		private void DecodeTextStyle()
		{
			for (int i = m_lastDecodedIndex; i < m_styleValues.Count; ++i)
			{
				StyleValue styleValue = m_styleValues[i];
				switch (styleValue.Name)
				{
					case "ForeColor":
					{
						// An empty color is stored as Transparent, so an unset ForeColor draws
						// nothing instead of keeping an empty value.
						Color color = (Color)styleValue.Value;
						if (color.IsEmpty)
							color = System.Drawing.Color.Transparent;
						m_text.ForeColor = color;
						styleValue.KnownProperty = true;
						break;
					}
					case "Font":
						// The as-cast means a value that is not a Font stores null, but the entry
						// is still marked known.
						m_text.Font = styleValue.Value as Font;
						styleValue.KnownProperty = true;
						break;
				}

				if (!styleValue.KnownProperty)
					m_bHasUnknownStyles = true;
			}
			m_lastDecodedIndex = m_styleValues.Count;
		}
	}
}
