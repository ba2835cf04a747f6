using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Renvaren.Controls;

namespace Renvaren.UIElements
{
    /// <summary>
    /// Contains color object defined by name and actual color or color palette
    /// </summary>
	public struct ColorObject
	{
		private string m_colorName;
		private Color m_color;
		private List<Color> m_colorList;

        /// <summary>
        /// Empty value
        /// </summary>
		public static readonly ColorObject Empty;

        static ColorObject()
		{
			Empty = new ColorObject(null, Color.Empty);
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="Renvaren.UIElements.ColorObject"/> struct.
        /// </summary>
        /// <param name="name">Color object name.</param>
        /// <param name="col">Color.</param>
        public ColorObject(string name, Color col)
        {
            m_colorName = name;
            m_color = col;
            m_colorList = null;
        }
		/// <summary>
		/// Initializes a new instance of the <see cref="Renvaren.UIElements.ColorObject"/> struct.
		/// </summary>
		/// <param name="name">Color object name.</param>
		/// <param name="cols">Color array.</param>
        /// <overloads>Constructor</overloads>
        public ColorObject(string name, params Color[] cols)
        {
            m_colorName = name;
            m_colorList = new List<Color>();
            if (cols != null && cols.Length > 0)
            {
                m_color = cols[0];
                foreach (Color c in cols)
                    m_colorList.Add(c);
            }
            else
                m_color = Color.Empty;
        }
        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>The color.</value>
        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }
        /// <summary>
        /// Gets the color list.
        /// </summary>
        /// <value>The color list.</value>
        public List<Color> ColorList
        {
            get { return m_colorList; }
        }
        /// <summary>
        /// Gets or sets the name of the color.
        /// </summary>
        /// <value>The name of the color.</value>
        public string ColorName
        {
            get { return m_colorName; }
            set { m_colorName = value; }
        }
   		/// <summary>
		/// Returns a string representation of value of the <see cref="Renvaren.UIElements.ColorObject"/> instance.
		/// </summary>
        /// <returns>Returns a string representation of the object</returns>
		public override string ToString()
        {
            if (!string.IsNullOrEmpty(m_colorName))
                return m_colorName;
            if (m_color.IsEmpty || m_color == Color.Transparent)
                return "Undefined";
            m_colorName = m_color.ToString();
            return m_colorName;
        }
        
		/// <summary>
		/// Gets a value indicating whether this is an empty <see cref="Renvaren.UIElements.ColorObject" />.
		/// </summary>
		/// <value>
		/// true if this instance is empty  <see cref="Renvaren.UIElements.ColorObject" />; otherwise, false.
		/// </value>
        public bool IsEmpty
        {
            get { return (m_color.IsEmpty || m_color == Color.Transparent) && m_colorList == null && m_colorName == null; }
        }
    }
}
