/*
 * Supplies a read-only, fixed-size list of picker strings that are computed on demand rather than
 * stored. Each item either comes from OptionalValues, offset by IndexShift, or is built by
 * formatting (FirstValue + index) * Step with TextFormat. Call SetItemCount before reading items,
 * because Count comes only from it. Every mutating IList member throws NotSupportedException.
 */
#region using directives

using System;
using System.Collections;

#endregion

namespace Renvaren.UIElements
{
    /// <summary>
    /// CompactDateTimePicker date item list.
    /// Allows: hours, seconds generally numeric with hiden leading zeros
    /// </summary>
    internal class DateTimeList : IList
    {
   
        private int m_firstValue;
        private int m_itemCount;
        /// <summary>
        /// Added to the requested index only when OptionalValues is set; the arithmetic path
        /// ignores it.
        /// </summary>
        private int m_indexShift;
        private int m_step = 1;
        private object[] m_optionalValues;

        /// <summary>
        /// The default pads numbers to two digits, so 5 shows as "05".
        /// </summary>
        public string TextFormat = "{0:00}";

        public DateTimeList()
        {
        }

        /// <summary>
        /// Returns true when the first value or the item count changed; a new step that leaves both
        /// unchanged reports false.
        /// </summary>
        public bool SetItemCount(int firstValue, int count, int step)
        {
            int old = this.m_firstValue;
            int oldcnt = this.m_itemCount;

            m_step = step;
            m_firstValue = firstValue;
            // The count is truncated by division: count 60 with step 5 gives 12 items. A step of
            // zero throws DivideByZeroException.
            m_itemCount = count / m_step;

            return (old != m_firstValue || oldcnt != m_itemCount);
        }

        public object[] OptionalValues 
        {
            get { return m_optionalValues; }
            set { m_optionalValues = value; }
        }

        public int FirstValue
        {
            get { return m_firstValue; }
        }

        public int IndexShift
        {
            get { return m_indexShift; }
            set
            {
                // Out-of-range values are ignored without error, and the bound checked is the item
                // count, not the length of OptionalValues.
                if (value >= 0 && value < m_itemCount)
                    m_indexShift = value; 
            }
        }

        public int Step
        {
            get { return m_step; }
        }

        #region IList Members

        public virtual object this[int index]
        {
            get {
               
                if(m_optionalValues != null)
                {

                    // Index 2 with shift 3 reads element 5; a shifted index outside the array
                    // yields null instead of throwing.
                    index += m_indexShift;
                    if ( index >= 0 && index < m_optionalValues.Length)
                        return m_optionalValues[index];
                    else
                        return null;
                }

                // FirstValue is scaled by Step too: first value 1, step 15 and index 2 give (1 +
                // 2) * 15 = 45.
                return (string.Format(TextFormat, (this.FirstValue + index) * Step));

            }
            set
            {
                throw new NotSupportedException();
            }
        }


        #region unused methods
      
        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        void IList.Clear()
        {
            throw new NotSupportedException();
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        bool IList.Contains(object value)
        {
            throw new NotSupportedException();
        }

        int IList.IndexOf(object value)
        {
            throw new NotSupportedException();
        }

        bool IList.IsFixedSize
        {
            get { return true; }
        }

        bool IList.IsReadOnly
        {
            get { return true; }
        }

        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }

        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

       
        #endregion // unused methods

        #endregion

        #region ICollection Members

        public int Count
        {
            get { return m_itemCount;}
        }

        void ICollection.CopyTo(Array array, int index)
        {
            throw new NotSupportedException();
        }

        bool ICollection.IsSynchronized
        {
            get { return true; }
        }

        object ICollection.SyncRoot
        {
            get { return this;}
        }

      
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            throw new NotSupportedException();
        }
        #endregion

    
    }
}
