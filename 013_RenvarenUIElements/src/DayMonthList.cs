/*
 * Lists consecutive calendar days from a first date, formatting item i as the date i days later
 * and showing "Today" at the index of the current date. The base class keeps only the count, with
 * first value 0 and step 1.
 */
namespace Renvaren.UIElements
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// CompactDateTimePicker day item list. 
    /// </summary>
    /// <remarks>
    /// Allows negative values (leftward) and custom format strings.
    /// The first value is "Today" by default.
    /// </remarks>
    internal class DayMonthList : DateTimeList
    {

        private DateTime m_firstDate;
        private int m_todayIndex = -1;

        public DayMonthList(DateTime firstDate, DateTime lastDate, string format) :
            base()
        {
            SetItemCount(firstDate, lastDate);
            TextFormat = (string.IsNullOrEmpty(format)) ? "{0:MMM dd}" : format;
        }

        public override object this[int index]
        {
            get
            {
                if (index == m_todayIndex)
                    return "Today";

                return (string.Format(TextFormat, m_firstDate.AddDays(index)));
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        internal string GetString(DateTime tm)
        {
            return string.Format(this.TextFormat, tm); 
        }

        public int TodayIndex
        {
            get { return m_todayIndex; }
        }

        public bool SetItemCount(DateTime firstDate, DateTime lastDate)
        {
            DateTime old = m_firstDate;
            
            m_firstDate = firstDate;
            // Uses the date part of m_firstDate, so the index is negative or past the end when
            // today lies outside the range.
            m_todayIndex = (DateTime.Today - m_firstDate.Date).Days;

            // The base call sits left of || so it always runs; Jan 1 to Jan 31 gives 30 items.
            return ( base.SetItemCount(0, (lastDate - m_firstDate).Days, 1) || 
                ( old != m_firstDate  ));
        }

        public int DateToIndex(DateTime tm)
        {
            // Days truncates, so a first date at noon and a time 18 hours later both map to index
            // 0.
            return (tm - this.m_firstDate).Days;
        }

        public DateTime IndexToDate(int index)
        {
            return this.m_firstDate.AddDays(index);
        }

    }

}
