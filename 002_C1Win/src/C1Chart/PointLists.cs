/*
 * Splits a PointD array into runs of valid points and stores each run as a PointD[] element of
 * this list. A point is a hole when a coordinate is NaN, infinite or equal to the hole value. In
 * split mode each hole ends a run. With ExcludeHoles or ZeroHolesEx set, makeLists instead builds
 * a single list without the holes. Optional parallel lists keep each run's original indices
 * (WithIndex) and mark which Y values were zeroed (FlagHoles). These options must be set before
 * makeLists runs, and the two longer constructors call it at once.
 */
using System;
using System.Collections;

namespace C1.Win.C1Chart
{
	internal class PointLists : ArrayList
	{
		/// <summary>
		/// The default hole is NaN, and NaN never equals itself, so the IsNaN test is what catches
		/// it.
		/// </summary>
		internal bool isHole(double x)
		{
			return Double.IsNaN(x) || Double.IsInfinity(x) || x == m_hole;
		}

		internal bool WithIndex
		{
			get
			{
				return m_indices != null ;
			}
			set
			{
				if(value)
				{
					if(m_indices == null)
						m_indices = new ArrayList();
				}
				else
				{
					if(m_indices != null)
						m_indices = null;
				}
			}
		}

		internal bool FlagHoles
		{
		get
		{
			return m_holeFlags != null ;
		}
		set
		{
			if(value)
			{
				if(m_holeFlags == null)
					m_holeFlags = new ArrayList();
			}
			else
			{
				if(m_holeFlags != null)
					m_holeFlags = null;
			}
		}
		}
		
		
		
		public PointD[] this[int index] 
		{
			get 
			{
				return ((PointD[])base[index]);
			}
		}


		private double m_hole = Double.NaN;
		private PointD[] m_refPoints;
		private bool m_excludeHoles;
		private bool m_zeroHolesEx = false;
		private bool m_zeroHoles = false;
		private ArrayList m_indices;
		private ArrayList m_holeFlags;



		internal PointLists(double hole, PointD[] points)
		{
			m_hole = hole;
			m_refPoints = points;
		}

		internal PointLists(double hole, PointD[] points, bool excludeHoles)
		{
			m_hole = hole;
			m_refPoints = points;
			m_excludeHoles = excludeHoles;
			makeLists();
		}
		internal PointLists(double hole, PointD[] points, bool excludeHoles, bool saveIndices)
		{
			m_hole = hole;
			m_refPoints = points;
			m_excludeHoles = excludeHoles;
			if(saveIndices)
				m_indices = new ArrayList();
			else
				m_indices = null;
			makeLists();
		}

		/// <summary>
		/// Copies pts[ista..iend) into a new run. With ZeroHoles set, hole Y values become 0 and
		/// are marked in flags.
		/// </summary>
		internal void _addPList(int ista, int iend, PointD[] pts)
		{
			int size = iend - ista;
			PointD[] newpnts = new PointD[size];
			bool[] flags = null;
			if(m_holeFlags != null)
			{
				flags = new bool[size];
				flags.Initialize();
			}
			
			if(WithIndex)
			{
				int[] ids = new int[size];
				for(int i=0; i < size; i++)
				{
					ids[i] = ista + i;
					newpnts[i] = pts[ista + i];
                    if (m_zeroHoles && isHole(newpnts[i].Y))
                    {
                        newpnts[i].Y = 0;
                        if (flags != null)
                            flags[i] = true;
                    }

				}
				m_indices.Add(ids);
			}
			else
			{
				for(int i=0; i < size; i++)
				{
					newpnts[i] = pts[ista + i];
                    if (m_zeroHoles && isHole(newpnts[i].Y))
                    {
                        newpnts[i].Y = 0;
                        if (flags != null)
                            flags[i] = true;
                    }
				}
			}
			Add(newpnts);
			if(m_holeFlags != null)
				m_holeFlags.Add(flags);
		}

		internal void makeLists()
		{
			if(m_refPoints == null)
				return;
			PointD[] points = m_refPoints;
			int nPts = points.Length;
			int ista = 0;
			if(nPts == 0)
				return;
			int i;
			// Holes are counted first so the array gets its exact size. With ZeroHolesEx only an X
			// hole drops a point; a Y hole is kept as 0 and flagged.
			if(m_excludeHoles || m_zeroHolesEx)
			{
				int new_size = nPts;
				for(i = 0; i < nPts; i++)
				{
					if(isHole(points[i].X)
						|| !m_zeroHolesEx && isHole(points[i].Y))
						new_size--;
				}
				int ii = 0;
				PointD[] newpnts = new PointD[new_size];
				bool[] flags = null;
				if(m_holeFlags != null)
				{
					flags = new bool[new_size];
					flags.Initialize();
				}
				
				if(WithIndex)
				{
					int[] ids = new int[new_size];
					for(i = 0; i < nPts; i++)
					{
						if(!isHole(points[i].X)
							&& (m_zeroHolesEx || !isHole(points[i].Y)))
						{
							ids[ii] = i;
							newpnts[ii] = points[i];
                            if (m_zeroHolesEx && isHole(newpnts[ii].Y))
                            {
                                newpnts[ii].Y = 0;
                                if (flags != null)
                                    flags[ii] = true;
                            }
							ii++;
						}
					}

					m_indices.Add(ids);

				}
				else
				{
					for(i = 0; i < nPts; i++)
					{
						if(!isHole(points[i].X)
							&& (m_zeroHolesEx || !isHole(points[i].Y)))
						{
							newpnts[ii] = points[i];
                            if (m_zeroHolesEx && isHole(newpnts[ii].Y))
                            {
                                newpnts[ii].Y = 0;
                                if (flags != null)
                                    flags[ii] = true;
                            }
							ii++;
						}
					}
				}
				Add(newpnts);
				if(m_holeFlags != null)
					m_holeFlags.Add(flags);
			}
			else
			{
				// Example: Y values [1, NaN, 2, 3, NaN] give the runs [p0] and [p2, p3]. A leading
				// hole only moves ista forward, and consecutive holes add nothing. With ZeroHoles
				// set, Y holes do not split runs.
				for(i = 0; i < nPts; i++)
				{
					if(isHole(points[i].X) || (isHole(points[i].Y) && !m_zeroHoles))
					{
						if(i <= ista)
							ista++;
						else if(i > ista)
						{
							_addPList(ista, i, points);
							ista = i + 1;
						}
					}
				}
				// Adds the trailing run when the array does not end in a hole.
				if(i > ista && ista < nPts)
				{
					_addPList(ista, i, points);
				}
			}

		}

		/// <summary>
		/// pa must be one of the stored arrays itself, because IndexOf compares by Equals, which
		/// for arrays means by reference. WithIndex must have been on when the lists were built.
		/// </summary>
		internal int[] getDataIndices(PointD[] pa)
		{
			int idx = IndexOf(pa);
			int[] idxa = (int[])m_indices[idx];
			return idxa;
		}

		internal int getDataIndex(PointD[] pa, int offset)
		{
			int[] idxa = getDataIndices(pa);
			return idxa[offset];
		}

		internal bool[] getHoleFlags(int index)
		{
			if(m_holeFlags != null)
				return (bool[])m_holeFlags[index];
			return null;
		}

		internal bool ExcludeHoles
		{
			get
			{
				return m_excludeHoles;
			}
			set
			{
				m_excludeHoles = value;
			}
		}

		internal bool ZeroHoles
		{
			get
			{
				return m_zeroHoles;
			}
			set
			{
				m_zeroHoles = value;
			}
		}

		internal bool ZeroHolesEx
		{
			get
			{
				return m_zeroHolesEx;
			}
			set
			{
				m_zeroHolesEx = value;
			}
		}

		internal double Hole
		{
		get
		{
			return m_hole;
		}
		set
		{
			m_hole = value;
			}
		}

	}

}
