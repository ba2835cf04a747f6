using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace C1.Win.C1Chart
{
    /// <summary>Encapsulates a collection of <see cref="ValueLabel"/> objects.</summary>
	public class ValueLabelsCollection : CollectionBase
	{
		private iNotifyChanges m_owner;

		/// <summary>Creates a new instance of the ValueLabelsCollection class.</summary>
		public ValueLabelsCollection()
		{
		}

		/// <summary>Creates a new instance of the ValueLabelsCollection class.</summary>
		public ValueLabelsCollection(iNotifyChanges owner)
		{
			m_owner = owner;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void NotifyChanges()
		{
			if (m_owner != null) m_owner.NotifyChanges();
		}

		internal void fromOther(ValueLabelsCollection other)
		{
			if (other != null)
			{
                foreach (ValueLabel vl in other)
                {
                    Add(vl.doubleVal, vl.Text);
                }
            }
		}

		internal double[] getSortedDataValues(double fmin, double fmax)
		{
			int i;
			int cnt = this.Count;
			double[] dv = (double[])Array.CreateInstance(typeof(double), cnt);
			string[] text = (string[])Array.CreateInstance(typeof(string), cnt);

			for (i = 0; i < cnt; i++)
			{
				ValueLabel vl = this[i];
				dv[i] = vl.doubleVal;
				text[i] = vl.Text;
			}
			Array.Sort(dv, text);

			int n = 0;
			if (dv.Length > 0) if ((dv[0] < fmin) || (dv[0] > fmax)) n++;
			for (i = 1; i < cnt; i++)
			{
				if ((dv[i] == dv[i - 1]) || (dv[i] < fmin) || (dv[i] > fmax)) n++;
			}
			if (n > 0)
			{
				n = cnt - n;
				double[] v = (double[])Array.CreateInstance(typeof(double), n);
				string[] t = (string[])Array.CreateInstance(typeof(string), n);
				int pos = 0;
				for (; pos < cnt && dv[pos] < fmin; pos++);
				if (pos >= cnt || dv[pos] > fmax)
				{
					m_labs = null;
					return null;
				}
				v[0] = dv[pos];
				t[0] = text[pos];

				n = 0;
				for (i = pos + 1; i < cnt; i++)
				{
					if (dv[i] <= fmax && dv[i] != v[n])
					{
						n++;
						v[n] = dv[i];
						t[n] = text[i];
					}
				}
				dv = v;
				text = t;
			}

			m_labs = text;
			return dv;
		}

        private string[] m_labs;
        internal string[] getSortedStrings()
		{
			return m_labs;
		}

		internal string getStringValue(int index)
		{
			if (m_labs == null)
			{
				if (index < 0 || index >= Count) return "";
				return this[index].Text;
			}
			if (index < 0 || index >= m_labs.Length) return "";
			return m_labs[index];
		}

		/// <summary>Gets the number of elements contained in the ValueLabelsCollection.</summary>
		public int Count 
		{
			get 
			{
				return List.Count;
			}
		}

		/// <summary>Creates a new (empty) label and adds to the collection.</summary>
		/// <returns>Newly created label.</returns>
		public ValueLabel AddNewLabel()
		{
			ValueLabel vl = new ValueLabel(m_owner);
			List.Add(vl);
			return vl;
		}

		/// <summary>Gets the label located at the specified position.</summary>
		public ValueLabel this[int index]
		{
			get
			{
				return (ValueLabel)List[index];
			}
		}

		/// <summary>Gets the first label that corresponds to the specified double value.</summary>
		public ValueLabel this[double dval]
		{
			get
			{
				return GetValueLabel(dval, true);
			}
		}

        internal ValueLabel GetValueLabel(double dval, bool first)
        {
            if (double.IsInfinity(dval) || double.IsNaN(dval)) return null; 
            int cnt = List.Count;
            ValueLabel z = null;

            for (int i = 0; i < cnt; i++)
            {
                ValueLabel val = (ValueLabel)List[i];
                double d = val.doubleVal;
                if (double.IsInfinity(d) || double.IsNaN(d)) continue;

                if (d.Equals(dval))
                {
                    if (first) return val;
                    z = val;
                }
            }
            return z;
        }

		/// <summary>Gets the first label corresponding to the specified DateTime value.</summary>
		public ValueLabel this[DateTime dval]
		{
			get
			{
				C1ChartDataConverter tdc = new C1ChartDataConverter(dval);
				return this[tdc.DoubleVal];
			}
		}

		/// <summary>Gets the first label corresponding to the specified text.</summary>
		public ValueLabel this[string text]
		{
			get
			{
				int cnt = List.Count;

				for (int i = 0; i < cnt; i++)
				{
					ValueLabel val = (ValueLabel)List[i];
					if (val.Text.Equals(text))
					{
						return val;
					}
				}
				return null;
			}
		}

        /// <summary>Adds a new label object to the collection.</summary>
        /// <param name="label">An instance of the <see cref="ValueLabel"/> class.</param>
        /// <returns>The position of the new element in the collection.</returns>
        public int Add(ValueLabel label)
		{
			return List.Add(label);
		}

        /// <summary>Adds a new label to the collection.</summary>
        /// <param name="val">The value of the new label.</param>
        /// <param name="text">The text of the new label.</param>
        /// <returns>The position of the new element in the collection.</returns>
        public int Add(object val, string text)
		{
			ValueLabel lab = new ValueLabel(m_owner);

			if (val is double)
			{
				lab.Value = (double)val;
			}
			else
			{
				C1ChartDataConverter tdc = new C1ChartDataConverter(val);
				lab.Value = tdc.DoubleVal;
			}

			lab.Text = text;
			return List.Add(lab);
		}

		protected override void OnInsert(int index, object value) 
		{
			if (value is ValueLabel)
			{
				ValueLabel val = (ValueLabel)value;
				if (val.m_owner == null) val.m_owner = m_owner;
				base.OnInsert(index, value);
				NotifyChanges();
			}
		}

		protected override void OnSet(int index, object oldValue, object newValue) 
		{
			if (newValue is ValueLabel)
			{
				ValueLabel val = (ValueLabel)newValue;
				val.m_owner = m_owner;
			}
			if (oldValue is ValueLabel)
			{
				ValueLabel val = (ValueLabel)oldValue;
				val.m_owner = null;
			}
			base.OnSet(index, oldValue, newValue);
			NotifyChanges();
		}

		protected override void OnClearComplete() 
		{
			base.OnClearComplete();
			NotifyChanges();
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete (index, value);
			NotifyChanges();
		}
	};
}
