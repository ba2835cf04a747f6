/* Style.cs
 * Attribute store behind every chart style: named attributes (font, colours, alignment,
 * rotation, wrap, opacity) with lookup through the parent style, so that the axes, plot area
 * and header follow the chart's own settings unless set themselves.
 */
using System;
using System.Collections;

namespace C1.Util.Styles
{
	public enum AlignHorzEnum { General, Near, Center, Far }

	public enum AlignVertEnum { Top, Center, Bottom }

	public enum RotationEnum { Rotate0, Rotate90, Rotate180, Rotate270 }

	public enum StyleAttributesEnum { Wrap }

	public class Style
	{
		internal Hashtable m_Atts = new Hashtable();
		internal Style m_parent;
		private StyleContext m_context;

		internal Style(StyleContext context, Style parent)
		{
			m_context = context;
			m_parent = parent;
		}

		public StyleContext GetContext()
		{
			return m_context;
		}

		public void SetAttribute(StyleAttributesEnum att, object value)
		{
			m_Atts[att.ToString()] = value;
		}

		internal object GetAttribute(string name)
		{
			for (Style s = this; s != null; s = s.m_parent)
			{
				if (s.m_Atts.ContainsKey(name))
					return s.m_Atts[name];
			}
			return null;
		}
	}

	public class StyleContext
	{
		private Hashtable m_styles = new Hashtable();

		public Style AddStyle(string name, Style parent)
		{
			Style s = new Style(this, parent);
			m_styles[name] = s;
			return s;
		}
	}
}
