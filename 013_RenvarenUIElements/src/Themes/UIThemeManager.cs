using System.Windows.Forms;

namespace Renvaren.UIElements.Themes
{
    /// <summary>
    /// Provides functionality for loading UITheme objects.
    /// </summary>
    public static class UIThemeManager
    {
        #region Loading
        static UITheme m_currentTheme;

        /// <summary>
        /// Gets or sets the current theme.
        /// </summary>
        public static UITheme CurrentTheme
        {
            get
            {
                if (m_currentTheme == null)
                {
                    m_currentTheme = new UITheme();
                }
                return m_currentTheme;
            }
            set
            {
                m_currentTheme = value;
            }
        }

        
        #endregion


    }
}
