using System;
using System.Drawing;

namespace Renvaren.UIElements
{
	/// <summary>
	/// Represents a grid that displays data cells and allows the user 
	/// to page through the entire list of available cells.
	/// </summary>
	/// <remarks>
	/// UIGridView works like UIListView, but the cells are arranged in a grid.
	/// Look at UIListView documentation for details.
	/// </remarks>
	public class UIGridView: UIListView
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="UIGridView"/> class.
		/// </summary>
		public UIGridView()
		{
			SetFlags(ScrollViewFlags.AlignCellWidth, false);
		}

		/// <summary>
		/// Gets or sets the scrolling mode of the control.
		/// </summary>
		/// <value>One of the <b>ScrollDirection</b> values. Default: UIGridView inherits value from UIListView which is ScrollDirection.Vertical</value>
		public ScrollDirection ScrollMode
		{
			get { return TouchScrollDirection; }
			set 
			{
				if(TouchScrollDirection != value)
				{
					TouchScrollDirection = value; 
					SetFlags(ElementInternalFlags.LayoutUpdated, true);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Specifies whether to automatically calculate number of rows and columns for the grid view.
		/// </summary>
		/// <value><b>true</b> if the grid will have automatically calculated number of rows and columns; otherwise <b>false</b>.</value>
		public bool AutoArangeGrid
		{
			get { return HasFlags(ScrollViewFlags.FitColumnsToView) || HasFlags(ScrollViewFlags.FitRowsToView); }
			set 
			{
				if(SetFlags(ScrollViewFlags.FitColumnsToView | ScrollViewFlags.FitRowsToView, value))
				{
					ResetAutoCellSize(true);
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Specifies number of columns in the grid.
		/// </summary>
		/// <value>Number of columns in the grid.</value>
		/// <remarks>
		/// The value applies when <see cref="UIGridView.AutoArangeGrid"/> property is set to false.  
		/// Otherwise the value is calculated during the layout.
		/// </remarks>
		/// <exception cref="System.ArgumentException"><paramref name="value"/> is less than zero.</exception>
		public virtual int Columns
		{
			get { return m_columns; }
			set 
			{
				if(value < 0)
					throw new System.ArgumentException("Value must be a positive number.");

				m_columns = value;
				SetFlags(ScrollViewFlags.FitColumnsToView, false);
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}
		}

		/// <summary>
		/// Specifies number of rows in the grid.
		/// </summary>
		/// <value>Number of rows in the grid.</value>
		/// <exception cref="System.ArgumentException"><paramref name="value"/> is less than zero.</exception>
		/// <remarks>
		/// The value applies when <see cref="UIGridView.AutoArangeGrid"/> property is set to false.  
		/// Otherwise the value is calculated during the layout.
		/// </remarks>
		public virtual int Rows
		{
			get { return m_rows; }
			set 
			{
				if(value < 0)
					throw new System.ArgumentException("Value must be a positive number.");

				m_rows = value;
				SetFlags(ScrollViewFlags.FitRowsToView, false);
				SetFlags(ElementInternalFlags.LayoutUpdated, true);
			}
		}

		/// <summary>
		/// Gets the column of the cell that is visible on the most left side of the grid.
		/// </summary>
		/// <value>Index of the column that is the most left one.</value>
		public int LeftVisibleColumn
		{
			get 
			{
				int posX = ScrollPosition.X - ViewOrigin.X;
				return posX / CellSize.Width;
			}
		}


		/// <summary>
		/// Gets the right visible column.
		/// </summary>
		/// <value>Index of the column that is the most right one.</value>
		public int RightVisibleColumn
		{
			get 
			{
				int posX = ScrollPosition.X - ViewOrigin.X;
				return (posX + Bounds.Width - 1) / CellSize.Width;
			}
		}

		protected internal override void OnLayoutUpdated()
		{
			if(DataObjectCount > 0)
			{
				m_cellSize = GetOptimalCellSize();

				Size size = CellSize;
				Size contSize = ContentSize;

				if(TouchScrollDirection == ScrollDirection.Horizontal)
				{
					if(HasFlags(ScrollViewFlags.FitRowsToView) && size.Height > 0)
					{
						m_rows = contSize.Height / size.Height;
					}
					if(m_rows > 0)
					{
						m_columns = (DataObjectCount + m_rows - 1) / m_rows;
					}
				}
				else
				{
					if(HasFlags(ScrollViewFlags.FitColumnsToView) && size.Width > 0)
					{
						m_columns = contSize.Width / size.Width;
					}
					if(m_columns > 0)
					{
						m_rows = (DataObjectCount + m_columns - 1) / m_columns;
					}
				}
			}
			SetDocument(m_rows, m_columns, CellSize.Height, CellSize.Width);
		}

	}
}
