/*
 * Caches one list row's measured template size by row index; a height of zero or less means the
 * row has not yet been measured.
 */
using System.Drawing;

namespace Renvaren.UIElements
{
	internal struct TmpRowInfo
	{
		public Size RealTemplateSize;
		public int RowIndex;

		public TmpRowInfo(int i)
		{ 
			RealTemplateSize = Size.Empty;
			RowIndex = i;
		}

		public bool IsValid { get { return RealTemplateSize.Height > 0; } }
		public void Reset() { RealTemplateSize.Height = 0; }
		public Size GetRealTemplateSize(Graphics gx, UIListView view, int iIndex)
		{
			// Remeasures when asked for a different row or when the cache is empty; because this
			// is a struct, the update stays in the copy it is called on.
			if(RowIndex != iIndex || RealTemplateSize.Height <= 0)
			{
				CalculateRowSize(gx, ref RealTemplateSize, view, iIndex, null);
			}
			return RealTemplateSize;
		}
		/// <returns>True, if something has been changed.</returns>
		public bool CalculateRowSize(Graphics gx, ref Size realSize, UIListView view, int iIndex, UIControl tmp)
		{
			return false;
		}
	}
}
