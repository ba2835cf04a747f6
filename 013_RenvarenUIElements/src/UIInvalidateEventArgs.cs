namespace Renvaren.UIElements
{
    using System;
    using System.Drawing;

    /// <summary>Provides data for invalidating event.</summary>
    public class UIInvalidateEventArgs : EventArgs
    {
        private readonly Rectangle m_invalidRect;

        /// <summary>Initializes a new instance of the UIInvalidateEventArgs class.</summary>
        public UIInvalidateEventArgs(Rectangle invalidRect)
        {
            m_invalidRect = invalidRect;
        }

        /// <summary>Rectangle to be invalidated.</summary>
        public Rectangle InvalidRect
        {
            get { return m_invalidRect; }
        }
    }
}
