using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	internal struct RowInfo
	{
		public int Index;
		public int DevPosition;		// Device position
		public int LogPosition;		// Logical position

		public RowInfo(int index, int y, int logY)
		{ Index = index; DevPosition = y; LogPosition = logY; }
	}
	
	internal class DynamicRowsList
	{
		private UIListView m_listView;
		private Size m_maxSize = Size.Empty;
		public DynamicRowsList(UIListView view)
		{
			m_listView = view;
		}
		public Rectangle GetCellBounds(Point topRowPos, int iIndex)
		{
			Size cells = m_listView.CellSize;
			topRowPos.Y += iIndex * cells.Height;
				return new Rectangle(topRowPos.X, topRowPos.Y, cells.Width, cells.Height);
		}
		public bool CalculateRows(Graphics gx, int firstRow, int lastVisibleRow, bool bMakeCalculations)
		{
			return true;
		}
		public void CalculateRowSize(Graphics gx, ref Size realSize, int iIndex, UIControl template)
		{

		}
		/// <summary>
		/// This function returns a new position for the topmost row, 
		/// i.e. a new device position and a new index.
		/// It uses old device Y position for input.
		/// </summary>
		/// <param name="gx">Graphics object - not used.</param>
		/// <param name="r">Current (old) position to take as a starting point. </param>
		/// <param name="target">New (target value) to find.</param>
		/// <returns>Position struct with the updated Index and DevPosition. The LogPosition is set to Index multiplied by the cell height.</returns>
		private RowInfo CalculateRowAtTarget(Graphics gx, RowInfo r, int target)
		{
			//  assuming fixed cell size
			int rows = m_listView.m_rows;		//	rows in the content
			int cellh = m_listView.CellSize.Height;	//	cell heigth
			while (r.DevPosition < target)
			{
				int lastPos = r.DevPosition;
				//	when using loop mode, the device position is kept inside 0..rows-1 range

				if(m_listView.LoopScrollIsEnabled && rows > 0)
				{
					if (r.DevPosition < 0)
						r.DevPosition = (rows - (-r.DevPosition % rows)) % rows;
					else if (r.DevPosition >= rows)
						r.DevPosition = r.DevPosition % rows;
				}
				
				lastPos += cellh;
				if (lastPos > target)
					break;	

				r.Index++; r.DevPosition = lastPos;

			}
			r.LogPosition = r.Index * cellh;
			return r;
		}
		/// <summary>
		/// Calculates the topmost visible row for the given scroll offset.
		/// It is designed to work with fixed cell sizing.
		/// The coordinate systems: Device=starting from zero for visible area = y-pos on screen; 
		///							Logical	= Index * Cell height
		/// </summary>
		/// <param name="gx">Graphics object - not used.</param>
		/// <param name="scrollPos">The scroll offset to calculate.</param>
		/// <param name="viewOffset">ViewOffset as determined by the content inside the scrollarea.</param>
		/// <param name="minClip">ClipRectangle has this as the minimum top Y limit - not used.</param>
		/// <returns>Topmost visible row, also returned in the output parameter.</returns>
		public RowInfo CalculateRows(Graphics gx, int scrollPos, int viewOffset, int minClip, int viewPos, out RowInfo topVisibleRow)
		{
			int cellh = m_listView.CellSize.Height;                                     // fixed cell height
			topVisibleRow.Index = scrollPos / cellh;
			topVisibleRow.DevPosition = -(scrollPos % cellh);            // negative offset
			//	translate to the viewport to get the local coordinates
			topVisibleRow.DevPosition += viewOffset;
		//	backup to prevent partially cut top visible

			if(topVisibleRow.Index > 0)
			{
				topVisibleRow.Index--;
				topVisibleRow.DevPosition -= cellh;
			}
			
			topVisibleRow.LogPosition = topVisibleRow.Index * cellh;
			return topVisibleRow;
		}
	}
}
