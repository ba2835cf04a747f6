/*
 * Stores style settings as an ordered list of name/value pairs and looks them up by exact name.
 * Get returns the first match. Set overwrites the first match or appends a new entry. When Set
 * changes an entry, it also pulls m_lastDecodedIndex back so that a derived style's decoding pass
 * restarts from that position. The same storage is reachable through string indexers and a
 * non-generic IDictionary indexer, with keys converted to strings. Static helpers scale pixel
 * values from a 96-DPI basis to the device DPI.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;

using Renvaren.Drawing;

namespace Renvaren.UIElements.Themes
{
	/// <summary>
	/// Defines properties for the UI elements used by the UIStyle. 
	/// </summary>
	public class UIBaseStyle : IDisposable, IDictionary
	{
        /// <summary>
        /// Insertion order matters, because lookups scan from the front. Add does not check for an
        /// existing name, so a later duplicate is hidden behind the earlier one.
        /// </summary>
        protected List<StyleValue> m_styleValues = new List<StyleValue>();
        protected bool m_bHasUnknownStyles = false;
        /// <summary>
        /// Position in m_styleValues up to which a derived style has already decoded entries.
        /// Entries at or after it are decoded on the next pass.
        /// </summary>
        protected int m_lastDecodedIndex = 0;
		protected class StyleValue
		{
			public string Name;
			public object Value;
			/// <summary>
			/// Set to true once a derived style has consumed the entry into its own fields. Only
			/// entries still false are pushed onto components one by one.
			/// </summary>
			public bool KnownProperty;
            public UIStyledProperty Property;
			public StyleValue(string name, object value)
			{
				this.Name = name;
				Value = value;
                Property = null;
			}
		}
		/// <summary>
		/// Releases the resources that are associated with the object. 
		/// </summary>
		public virtual void Dispose()
		{
		}

		public void Add(string propertyName, object value)
		{
			m_styleValues.Add(new StyleValue(propertyName, value));
		}

		public object Get(string propertyName)
		{
			for (int i = 0; i < m_styleValues.Count; i++)
			{
				StyleValue sv = m_styleValues[i];
				// string.Compare with no options is case-sensitive, so "Size" and "size" are
				// different names. A missing name and a stored null both return null.
				if (string.Compare(propertyName, sv.Name) == 0)
				{
					return sv.Value;
				}
			}
			return null;
		}

		public object Set(string propertyName, object value)
		{
			for (int i = 0; i < m_styleValues.Count; i++)
			{
				StyleValue sv = m_styleValues[i];
				if (string.Compare(propertyName, sv.Name) == 0)
				{
					// reset last index to at least the index of the attribute that is changed
					if (m_lastDecodedIndex > i)
						m_lastDecodedIndex = i;

					sv.Value = value;
					return sv.Value;
				}
			}
			// No existing entry had this name, so the value is appended at the end, beyond
			// m_lastDecodedIndex.
			m_styleValues.Add(new StyleValue(propertyName, value));
			return value;
		}

		public object this[string propertyName]
		{
			get
			{
				return Get(propertyName);
			}
			set
			{
				Set(propertyName, value);
			}
		}

        /// <summary>
        /// Both overrides keep object's reference identity: two styles with equal entries are still
        /// not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #region IDictionary Members

        void IDictionary.Add(object key, object value)
        {
            // The key is turned into a string with Convert.ToString, then stored through the same
            // Add used by string callers.
            Add(Convert.ToString(key), value);
        }

        void IDictionary.Clear()
        {
            throw new NotImplementedException();
        }

        bool IDictionary.Contains(object key)
        {
            throw new NotImplementedException();
        }

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            throw new NotImplementedException();
        }

        bool IDictionary.IsFixedSize
        {
            get { throw new NotImplementedException(); }
        }

        bool IDictionary.IsReadOnly
        {
            get { throw new NotImplementedException(); }
        }

        ICollection IDictionary.Keys
        {
            get { throw new NotImplementedException(); }
        }

        void IDictionary.Remove(object key)
        {
            throw new NotImplementedException();
        }

        ICollection IDictionary.Values
        {
            get { throw new NotImplementedException(); }
        }

        object IDictionary.this[object key]
        {
            get
            {
                return this[Convert.ToString(key)];
            }
            set
            {
                this[Convert.ToString(key)] = value;
            }
        }

        #endregion

        #region ICollection Members

        void ICollection.CopyTo(Array array, int index)        
        {
            throw new NotImplementedException();
        }

        int ICollection.Count
        {
            get { throw new NotImplementedException(); }
        }

        bool ICollection.IsSynchronized
        {
            get { throw new NotImplementedException(); }
        }

        object ICollection.SyncRoot
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            throw new NotImplementedException();
        }


        #endregion

        /// <summary>
        /// Read once, when the type is first initialized. A later DPI change is not picked up.
        /// </summary>
        internal static Size DeviceDPI = GraphicsEx.CurrentDpi;
        internal static int DPIScaleX(int x)
        {
            // Multiplication comes before the integer division to keep precision. At 144 DPI, 10
            // becomes 10*144/96 = 15. A value of 7 gives 1008/96 = 10.5, which truncates to 10.
            return x * DeviceDPI.Width / 96;
        }

        internal static int DPIScaleY(int y)
        {
            return y * DeviceDPI.Height / 96;
        }
    }
}
