/*
 * Accumulates stacked series, keeping the running total as an interPolater. Each StacksPoints call
 * merges a new series into that total over the union of both sets of x values. Merged points that
 * lack a Y get the sum of both curves at that x. Per-point flags record which points come from the
 * new series, for animation. SavePoints snapshots the current points and the cubic and
 * discontinuous state so the previous layer can still be read. Once the stack is discontinuous it
 * stays so, and cubic interpolation is then turned off.
 */
namespace C1.Win.C1Chart
{
	internal class DataStacker
	{
		private interPolater m_baseVals;
		private PointD[]	m_points;
		private PointD[]	m_previousPoints;
		private bool[]	m_newFlags;
		private bool	m_cubic = false;
		private bool m_extraLo = false;
		private bool m_extraHi = false;
		private bool m_discontinuous;

		// for animation all set to previous settings
		private bool m_prevDiscontinuous = false;
		private bool m_prevCubic = false;


		public DataStacker ()
		{
		}

		public DataStacker (PointD[] pf, bool cubic)
		{
			m_baseVals = new interPolater(pf, cubic);
			m_discontinuous	= m_baseVals.isDiscontinuous;
			m_cubic			= m_baseVals.isCubic;
		}

		/// <summary>
		/// Derived from the base on first read and cached until the next StacksPoints call clears
		/// it. ReversePointOrder and SavePoints work on this cache, so it must have been read
		/// before either is called.
		/// </summary>
		public PointD[] PointDs
		{
			get
			{
				if(m_points == null && m_baseVals != null)
				{
					m_points = m_baseVals.getPointDs();
				}
				return m_points;
			}
		}

		public PointD[] PreviousPointDs
		{
			get
			{
				return m_previousPoints;
			}
		}
		
		public bool PreviousDiscontinuous
		{
			get
			{
				return m_prevDiscontinuous;
			}
		}
		public bool PreviousCubic
		{
			get
			{
				return m_prevCubic;
			}
		}

		public bool[] getNewPntFlags()
		{
			if(m_newFlags == null)
			{
				PointD[] pf = PointDs;
				if(pf != null)
				{
					int size  = pf.Length;
					m_newFlags = new bool[size];
					for(int i = 0; i < size; i++)
					{
						m_newFlags[i] = true;
					}
				}
			}
			return m_newFlags;
		}

		/// <summary>
		/// Returns true when no flags exist, as after a first series stacked without newPntsOff.
		/// </summary>
		public bool getNewFlag(int index)
		{
			if(m_newFlags == null)
				return true;
			return m_newFlags[index];
		}
		
		public bool Discontinuous
		{
			get
			{
				return m_discontinuous;
			}
		}

		public void ReversePointOrder()
		{
			int count = m_points.Length;
			for(int i = 0, j = count - 1; j > i; i++,j--)
			{
				PointD tmp = m_points[i];
				m_points[i] = m_points[j];
				m_points[j] = tmp;
			}
		}

		public void SavePoints()
		{
			m_previousPoints = (PointD[])m_points.Clone();
			m_prevCubic = m_cubic;
			m_prevDiscontinuous = m_discontinuous;
		}

		public void StacksPoints(PointD[] newPoints, bool cubic)
		{
			StacksPoints(newPoints, cubic, null);
		}


		/// <summary>
		/// A set entry in flags turns the point's flag off; otherwise defval is returned.
		/// </summary>
		bool getNewPntFlagFromPntFlagOff(bool defval, bool[] flags, int index)
		{
			if(flags != null)
			{
				if(flags[index])
					return false;
			}
			return defval;
		}


		public void StacksPoints(PointD[] newPoints, bool cubic, bool[] newPntsOff)
		{

			if(m_baseVals != null)
			{
				m_points = null;
				m_newFlags = null;
				interPolater baseVals2 = new interPolater(newPoints, cubic);
				double[] xvals2 = baseVals2.getXValues();
				double[] xvals1 = m_baseVals.getXValues();
				int j = 0;
				int i = 0;
				int k = 0;
				int n2 = xvals2.Length;
				int n1 = xvals1.Length;

				// A low step is needed when one series starts before the other and the
				// later-starting one begins at a nonzero Y, since the sum then jumps at that x.
				// extraHi applies the same test to the ends.
				if(n1 > 0 && n2 > 0)
					m_extraLo = (xvals2[0] < xvals1[0] && m_baseVals.m_baseVal[0].Y != 0) ||
						(xvals1[0] < xvals2[0] && (baseVals2.m_baseVal[0].Y != 0));
				else
					m_extraLo = false;

				if(n1 > 0 && n2 > 0)
					m_extraHi = (xvals2[(n2 - 1)] > xvals1[(n1 - 1)] && m_baseVals.m_baseVal[(n1 - 1)].Y != 0) ||
						(xvals1[(n1 - 1)] > xvals2[(n2 - 1)] && (baseVals2.m_baseVal[(n2 - 1)].Y != 0));
				else
					m_extraHi = false;

				m_discontinuous = !m_discontinuous && !m_extraLo && !m_extraHi ? baseVals2.isDiscontinuous : true;
				cubic = (cubic && !m_discontinuous);
				m_cubic = cubic;


				while(i < n2 && j < n1)
				{
					if(xvals2[i] < xvals1[j])
					{
						i++;
					}
					else if(xvals2[i] > xvals1[j])
					{
						j++;
					}
					else
					{
						i++;
						j++;
						k++;
					}
				}

				// Shared x values appear only once, so the merged length is n1 + n2 minus the
				// matches, plus one slot for each step. Example: base x {1,2,3} and new x {2,3,4}
				// share 2 and 3, which gives 4 points, plus one more when the new series starts at
				// a nonzero Y.
				k = n2 + n1 - k;
				if(m_extraLo)
					k++;
				if(m_extraHi)
					k++;

				newPoints = new PointD[k];
				m_newFlags = new bool[newPoints.Length];
				m_newFlags.Initialize();
				j = 0;
				i = 0;
				k = 0;

				// The head copies the earlier-starting series up to the other's first x. It ends
				// with a point at that x that holds only the earlier series' Y, either its own
				// value or one found with YofX. The main loop then writes that x again with the
				// summed Y, which forms the vertical step.
				if(m_extraLo)
				{
					if(xvals2[0] < xvals1[0])
					{
						while(i < n2)
						{
							if(xvals2[i] < xvals1[0])
							{
								m_newFlags[k] = getNewPntFlagFromPntFlagOff(true, newPntsOff, i);
								newPoints[k] = new PointD(xvals2[i], baseVals2.m_baseVal[i].Y);
								k++;
								i++;
							}
							else if(xvals2[i] == xvals1[0])
							{
								m_newFlags[k] = false;
								newPoints[k] = new PointD(xvals2[i], baseVals2.m_baseVal[i].Y);
								k++;
								break;
							}
							else
							{
								m_newFlags[k] = false;
								newPoints[k] = new PointD(xvals1[0], baseVals2.YofX(xvals1[0]));
								k++;
								baseVals2.Restart();
								break;
							}
						}
					}
					else
					{
						while(j < n1)
						{

							if(xvals1[j] < xvals2[0])
							{
								m_newFlags[k] = false;
								newPoints[k] = new PointD(xvals1[j], m_baseVals.m_baseVal[j].Y);
								k++;
								j++;
							}
							else if(xvals1[j] == xvals2[0])
							{														
								m_newFlags[k] = false;
								newPoints[k] = new PointD(xvals1[j], m_baseVals.m_baseVal[j].Y);
								k++;
								break;
							}
							else
							{
								m_newFlags[k] = false;
								newPoints[k] = new PointD(xvals2[0], m_baseVals.YofX(xvals2[0]));
								k++;
								m_baseVals.Restart();
								break;
							}
						}
					}
					m_extraLo = false;
				}

				// Points in this loop get only an X and keep the Y of PointD.nopointd; the final
				// loop replaces any NaN Y with the sum of both curves.
				PointD point = PointD.nopointd;
				while(i < n2 && j < n1)
				{
					PointD point2 = point;
					bool flag = true;
					if(xvals2[i] < xvals1[j])
					{
						flag = getNewPntFlagFromPntFlagOff(true, newPntsOff, i); // save the flag for animation!
						point2.X = xvals2[i];
						i++;
					}
					else if(xvals2[i] > xvals1[j])
					{
						point2.X = xvals1[j];
						// A point found only in the base is flagged false. The exception is when
						// the base already has two points at this x; the flag then says whether
						// the earlier point has the lower Y.
						flag = m_discontinuous && j > 0 && xvals1[j-1] == xvals1[j] ? m_baseVals.m_baseVal[j-1].Y < m_baseVals.m_baseVal[j].Y : false;
						j++;
					}
					else
					{
						// take the X from the current and the Y from the saved
						point2.X = xvals2[i];
						flag = getNewPntFlagFromPntFlagOff(true, newPntsOff, i); // save the flag for animation!
						if(flag && m_discontinuous && j < n1-1 && xvals1[j] == xvals1[j+1] && m_baseVals.m_baseVal[j].Y < m_baseVals.m_baseVal[j+1].Y)
							flag = false;

						i++;
						j++;
					}
					m_newFlags[k] = flag;
					newPoints[k] = point2;
					k++;
				}

				// Once one series runs out, the rest of the other are copied with their own Y. If
				// a high step is pending, a point at the finished series' last x is first
				// interpolated on the remaining curve.
				if(i < n2)
				{
					if(m_extraHi)
					{
						double xval = xvals1[(n1 - 1)];
						m_newFlags[k] = false;
						newPoints[k] = new PointD(xval, baseVals2.YofX(xval));
						k++;
						baseVals2.Restart();
						m_extraHi = false;
					}
					for(; i < n2; i++)
					{
						m_newFlags[k] = getNewPntFlagFromPntFlagOff(true, newPntsOff, i);
						newPoints[k] = baseVals2.m_baseVal[i].getPointDData();
						k++;
					}
				}
				if(j < n1)
				{
					if(m_extraHi)
					{
						double xval = xvals2[(n2 - 1)];
						m_newFlags[k] = false;
						newPoints[k] = new PointD(xval, m_baseVals.YofX(xval));
						k++;
						m_baseVals.Restart();
						m_extraHi = false;
					}
					for(; j < n1; j++)
					{
						m_newFlags[k] = false;
						newPoints[k] = m_baseVals.m_baseVal[j].getPointDData();
						k++;
					}
				}
				// If fewer points were written than allocated, only the next slot is filled, with
				// a copy of the last point.
				if(k < newPoints.Length && k > 0)
					newPoints[k] = newPoints[k - 1];

				k = newPoints.Length;
				for(int i1 = 0; i1 < k; i1++)
				{
					double d = newPoints[i1].X;
					if(double.IsNaN(newPoints[i1].Y))
						newPoints[i1].Y = m_baseVals.YofX(d) + baseVals2.YofX(d);
				}
			}
			else
			{
				// For the first series, flags are stored only when newPntsOff is given, true for
				// points not switched off; entries beyond newPntsOff stay false.
				if(newPntsOff != null)
				{
					m_newFlags = new bool[newPoints.Length];
					m_newFlags.Initialize();
					for(int i=0; i < newPoints.Length; i++)
					{
						if(i < newPntsOff.Length)
							m_newFlags[i] = !newPntsOff[i];
					}
				}
			}

			// The merged points become the base for the next call.
			m_baseVals	= new interPolater(newPoints, cubic);
			m_cubic	= m_baseVals.isCubic;
			m_discontinuous = !m_discontinuous ? m_baseVals.isDiscontinuous : true;
		}
	}
}
