/*
 * Holds a static Hashtable that is created lazily and keyed by a text's hash code. Changing
 * CacheCapacity or calling ClearCache drops the table, and the Cache getter builds an empty one on
 * its next use.
 */
using System.Collections;

namespace Renvaren.Drawing
{
    public static class WrapTextCache
    {
        public static int CacheCapacity
        {
            get { return m_cacheCapacity; }
            set
            {
                if (m_cacheCapacity != value)
                {
                    m_cacheCapacity = value;
                    // Changing the capacity throws away every cached entry.
                    ClearCache();
                }
            }
        }

        public static void ClearCache()
        {
            if (m_WrapTextCache != null)
                m_WrapTextCache.Clear();
            m_WrapTextCache = null;
        }

        internal static object GetHashKey(string text)
        {
            // Null and empty text share the same key. Different strings with equal hash codes
            // share a key too.
            text = text ?? string.Empty;
            return text.GetHashCode();
        }

        internal static Hashtable Cache
        {
            get
            {
                if (m_WrapTextCache == null)
                {
                    m_WrapTextCache = new Hashtable();
                }
                return m_WrapTextCache;
            }
        }


        private static int m_cacheCapacity = 256;
        private static Hashtable m_WrapTextCache = null;
    }
}
