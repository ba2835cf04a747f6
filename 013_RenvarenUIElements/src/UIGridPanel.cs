/*
 * Lays children out in a grid of rows and columns whose sizes are absolute pixels, percentages or
 * automatic shares of the panel's size. The row and column lines live in two
 * GridPositionCollection instances, which call back into the panel on insert, remove and clear.
 * Those callbacks, resizing and layout updates set a dirty flag and call
 * RecalculateColumnRowValues. That method turns each line into pixel offsets and then places every
 * child through ChildPositionChanged, using the child's GridLocation. Children added without a
 * location get a cell in reading order from a running counter, and nothing is recomputed while
 * layout is suspended.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.UIElements
{
	public class UIGridPanel: UIPanel
	{
		#region GridPositionCollection class
		/// <summary>
		/// Typed list of row or column lines that reports every insert, remove and clear to the
		/// owning panel; m_isColumn tells the panel which axis changed.
		/// </summary>
		public class GridPositionCollection: CollectionBase 
		{
			private UIGridPanel m_owner;
			private bool m_isColumn;

			public GridPositionCollection(UIGridPanel owner, bool isColumn) 
			{
				m_isColumn = isColumn;
				m_owner = owner;
			}

			public int Add(GridLinePosition  value) 
			{
				return List.Add(value);
			}

			public void Insert(int index, GridLinePosition  value) 
			{
				List.Insert(index, value);
			}

			public void Remove(GridLinePosition value) 
			{
				List.Remove(value);
			}
            
			public bool Contains(GridLinePosition value) 
			{
				return List.Contains(value);
			}

			public int IndexOf(GridLinePosition value) 
			{
				return List.IndexOf(value);
			}

			/// <summary>
			/// Out-of-range reads return null and out-of-range writes are ignored. A replacement
			/// goes through CollectionBase's set hooks, not the insert hooks, so RecalculateValues
			/// can write lines back without starting another recalculation.
			/// </summary>
			public GridLinePosition this[int index]  
			{
				get  
				{
					if (index < 0 || index >= List.Count) return null;
					return (GridLinePosition) InnerList[index];
				}
				set  
				{	
					if (index < 0 || index >= List.Count) return;
					List[index] = value;
				}
			}
			protected override void OnInsertComplete(int index, object value)
			{
				m_owner.OnPositionAdded(value as GridLinePosition, m_isColumn);
				base.OnInsertComplete (index, value);
			}
			protected override void OnRemoveComplete(int index, object value)
			{
				m_owner.OnPositionRemoved(value as GridLinePosition, m_isColumn);
				base.OnRemoveComplete (index, value);
			}
			protected override void OnClear()
			{
				m_owner.OnPositionReset(m_isColumn);
				base.OnClear ();
			}
		}
		#endregion

		#region UIGridPanelElementCollection class
		public class UIGridPanelElementCollection : UIElement.UIElementCollection
		{
			public UIGridPanelElementCollection(UIGridPanel parent)	: base(parent){}

			/// <summary>
			/// A plain Add puts the element in cell (0, 0) with a 1 by 1 span.
			/// </summary>
			public override int Add(UIElement value)
			{
				return Add(value, 0, 0);
			}

			public int Add(UIElement value, int col, int row)
			{
				return Add(value, col, row, 1, 1);
			}

			public int Add(UIElement value, int col, int row, int colSpan, int rowSpan)
			{
				return Add(value, new GridLocation(col, row, colSpan, rowSpan));
			}


			public int Add(UIElement value, GridLocation location)
			{
				int ret = base.Add (value);
				value.GridLocation = location;
				return ret;
			}

			/// <summary>
			/// A null element yields GridLocation.Empty.
			/// </summary>
			public GridLocation GetGridPosition(UIElement ctrl)
			{
				if(ctrl != null)
				{
					return ctrl.GridLocation;
				}
				return Renvaren.UIElements.GridLocation.Empty;
			}

			public void SetGridPosition(UIElement ctrl, GridLocation gridLocation)
			{
				if(ctrl != null)
				{
					ctrl.GridLocation = gridLocation;
				}
			}
		}
		#endregion

		/// <summary>
		/// Dirty flag for the line offsets; RecalculateColumnRowValues does nothing while it is
		/// false. The line callbacks, OnResize and OnLayoutUpdated set it before recalculating.
		/// </summary>
		private bool m_bRecalculateRowCol = true;
		/// <summary>
		/// Inset applied inside each cell before a child is placed.
		/// </summary>
		private Thickness m_childPadding = Thickness.Empty;

		private GridPositionCollection m_columns;
		private GridPositionCollection m_rows;
		/// <summary>
		/// Children added minus children removed; OnControlAdded uses it to pick the next automatic
		/// cell.
		/// </summary>
		private int m_ctrlIndex = 0;

		public UIGridPanel()
		{
			// Marks the panel as arranging its children; SetDefaultChildPosition reads this flag.
			SetFlags(ElementInternalFlags.AutoArrangedPanel, true);
			m_columns = new GridPositionCollection(this, true);
			m_rows = new GridPositionCollection(this, false);
		}

		public UIGridPanel(UIScrollView src):base(src)
		{
			SetFlags(ElementInternalFlags.AutoArrangedPanel, true);
			m_columns = new GridPositionCollection(this, true);
			m_rows = new GridPositionCollection(this, false);
		}

		public GridPositionCollection Columns
		{
			get { return m_columns; }
		}

		public GridPositionCollection Rows
		{
			get { return m_rows; }
		}

		/// <summary>
		/// A value of 0 makes an automatic row that shares the space left over.
		/// </summary>
		public void AddRow()
		{
			Rows.Add (new GridLinePosition(0));
		}

		/// <summary>
		/// A percentage keeps the double value; an absolute height is truncated to whole pixels.
		/// </summary>
		public void AddRow(double height, bool percentage)
		{
			if(percentage)
			{
				Rows.Add (new GridLinePosition(height));
			}
			else
			{
				Rows.Add (new GridLinePosition((int)height));
			}
		}

		public void AddColumn()
		{
			Columns.Add (new GridLinePosition(0));
		}

		public void AddColumn(double width, bool percentage)
		{
			if(percentage)
			{
				Columns.Add (new GridLinePosition(width));
			}
			else
			{
				Columns.Add (new GridLinePosition((int)width));
			}
		}

		public Thickness CellPadding
		{
			get { return m_childPadding; }
			// A change re-places each child with the new inset but leaves the line offsets
			// unchanged.
			set 
			{
				if(m_childPadding != value)
				{
					m_childPadding = value;
					if(!IsLayoutSuspended)
					{
						foreach(UIElement ctrl in Children)
						{
							ChildPositionChanged(ctrl);
						}
					}
				}
			}
		}
		public GridLocation GetGridPosition(UIElement ctrl)
		{
			if(ctrl != null)
			{
				return ctrl.GridLocation;
			}
			return Renvaren.UIElements.GridLocation.Empty;
		}

		/// <summary>
		/// Only absolute lines are scaled; percentage and automatic lines follow from the panel
		/// size when recalculated.
		/// </summary>
		internal override void Scale(SizeF factor, BoundsSpecified specified)
		{
			foreach (GridLinePosition column in m_columns)
			{
				if (column.ValueType == GridLineValueType.Absolute) column.Value = column.Value * factor.Width; 
			}
			foreach (GridLinePosition row in m_rows)
			{
				if (row.ValueType == GridLineValueType.Absolute) row.Value = row.Value * factor.Height; 
			}
			base.Scale (factor, specified);
		}


		public void SetGridPosition(UIElement ctrl, int col, int row)
		{
			SetGridPosition(ctrl, col, row, 1, 1);
		}

		public void SetGridPosition(UIElement ctrl, int col, int row, int colSpan, int rowSpan)
		{
			SetGridPosition(ctrl, new GridLocation(col, row, colSpan, rowSpan));
		}

		public void SetGridPosition(UIElement ctrl, GridLocation gridLocation)
		{
			if(ctrl != null)
			{
				ctrl.GridLocation = gridLocation;
			}
		}

		/// <summary>
		/// Recomputes the line offsets if they are dirty, then places this one child; template
		/// elements are not placed. Returns false while layout is suspended or when the child
		/// doesn't fit the grid.
		/// </summary>
		internal bool UpdateGridPosition(UIElement ctrl)
		{
			if(!IsLayoutSuspended)
			{
				RecalculateColumnRowValues(false);
				if(!ctrl.IsTemplate)
				{
					return ChildPositionChanged(ctrl);
				}
			}
			return false;
		}

		/// <summary>
		/// Maps the child's cell and spans to pixels, from the first line's start to the last
		/// line's end, minus the cell padding. Example: columns [0, 100) and [100, 250), column 0
		/// with span 2 and 2 pixels of left and right padding give x 2 and width 250 - 0 - 4 = 246.
		/// Returns false, leaving the child where it was, when the span reaches past the last row
		/// or column.
		/// </summary>
		internal override bool ChildPositionChanged(UIElement ctrl)
		{
			GridLocation pos = ctrl.GridLocation;
			int col = 0, row = 0, rowSpan = 1, colSpan = 1;

			col = pos.Column;
			row = pos.Row;
			rowSpan = pos.RowSpan;
			colSpan = pos.ColumnSpan;

			int destCol = col + colSpan - 1;
			int destRow = row + rowSpan - 1;
			if(destCol < Columns.Count && destRow < Rows.Count)
			{
				int fromCol = m_columns[col].m_from;
				int fromRow = m_rows[row].m_from;
				int toCol = m_columns[destCol].m_to;
				int toRow = m_rows[destRow].m_to;

				ctrl.SetGridPanelPosition(new Rectangle(fromCol + m_childPadding.Left, fromRow + m_childPadding.Top, toCol - fromCol - m_childPadding.Horizontal, toRow - fromRow - m_childPadding.Vertical));
				return true;
			}
			return false;
		}
		private void RecalculateColumnRowValues(bool bRecalculateChildren)
		{
			if(!IsLayoutSuspended && m_bRecalculateRowCol)
			{
				Size size = ContentSize;
				Size documentSize = DocumentSize;

				// The document size replaces the content size as the space to divide when either
				// of its dimensions is positive.
				if(documentSize.Width > 0 || documentSize.Height > 0)
				{
					size = documentSize;
				}
				
				// Cleared before the work, so any call arriving while it runs finds nothing to do.
				m_bRecalculateRowCol = false;	
				RecalculateValues(m_rows, size.Height);
				RecalculateValues(m_columns, size.Width);
				if(bRecalculateChildren)
				{
					foreach(UIElement ctrl in Children)
					{
						ChildPositionChanged(ctrl);
					}
				}
			}
		}

		/// <summary>
		/// Works in two passes over one axis. The first pass sums percentages, counts automatic
		/// lines (non-percentage value 0) and totals the absolute sizes. The second pass sizes each
		/// line and turns the sizes into running offsets m_from and m_to. Percentage and automatic
		/// lines divide what absolute lines leave, and automatic lines share what percentages
		/// leave. Example: size 300 with lines absolute 50, 40%, auto and auto gives rest 250, 100
		/// for the 40% line and 75 for each automatic line, so the offsets run 0-50, 50-150,
		/// 150-225 and 225-300.
		/// </summary>
		private void RecalculateValues(GridPositionCollection values, int size)
		{
			int totalAutoLines = 0;
			int totalAbsolute = 0;
			double totalPercents = 0;
			double percentFactor = 1;
			for(int n = 0; n < values.Count; n++)
			{
				GridLinePosition glp = values[n];
				GridLineValueType type = glp.ValueType;
				glp.m_to = 0;
				switch (type)
				{
					case Renvaren.UIElements.GridLineValueType.Percentage:
						totalPercents += glp.Value;
						break;
					default:
						if(glp.Value == 0) totalAutoLines++;
						else
						{
							glp.m_to = (int)glp.Value;
							totalAbsolute += (int)glp.m_to;
							values[n] = glp;
						}
						break;
				}						
			}
			int rest = size - totalAbsolute;
			int valueAuto = 0;
			int correctionAuto = 0;
			// If absolute lines exceed the size, percentage and automatic lines all get 0.
			if(rest < 0) rest = 0;
			else
			{
				// Percentages summing past 100 are scaled down in proportion; for example, 60% and
				// 60% each become 50% and leave nothing for automatic lines.
				if(totalPercents > 100) percentFactor = 100/totalPercents;
				if(totalAutoLines > 0)
				{
					double sum = ((rest)*(100 - totalPercents*percentFactor));
					int frest = (int)(sum/100);
					valueAuto = frest/totalAutoLines;
					// The last automatic line takes the rounding remainder: 151 pixels over two
					// lines gives 75 and 76.
					correctionAuto = frest - (totalAutoLines - 1)*valueAuto;
				}
			}
			int lastSize = 0;
			for(int n = 0; n < values.Count; n++)
			{
				GridLinePosition glp = values[n];
				GridLineValueType type = glp.ValueType;
				switch (type)
				{
					case Renvaren.UIElements.GridLineValueType.Percentage:
						double val = (rest * glp.Value) * percentFactor;
						glp.m_to = (int)(val/100); 
						break;
					default:
						if(glp.Value == 0)
						{
							totalAutoLines--;
							// The counter is decremented first, so it reaches 0 exactly at the
							// last automatic line, which takes correctionAuto.
							glp.m_to = totalAutoLines > 0 ? valueAuto : correctionAuto;
						}
						break;
				}
				
				// Offsets accumulate, so each line starts where the previous one ended.
				glp.m_from = lastSize;
				glp.m_to += lastSize;
				lastSize = glp.m_to;
				
				values[n] = glp;
			}
		}

		#region UIElement overrides
		protected override UIElementCollection CreateElementCollection()
		{
			return new UIGridPanelElementCollection(this);
		}

		public new UIGridPanelElementCollection Children
		{
			get
			{
				return ((UIGridPanelElementCollection)base.Children);
			}
		}

		protected override Size OnRearrange(Size contentSize)
		{
			// An empty panel reports no size and skips the recalculation.
			if(Children == null || Children.Count == 0)
				return Size.Empty;
			// Offsets are recomputed and children re-placed only when the dirty flag is set.
			RecalculateColumnRowValues(true);
			return ContentSize;
		}

		protected internal override void OnLayoutUpdated()
		{
			m_bRecalculateRowCol = true;
			RecalculateColumnRowValues(true);
		}


		protected override void OnResize(Size newCtrlSize)
		{
			// Marks the offsets dirty so the recalculation after the base resize divides the new
			// size.
			m_bRecalculateRowCol = true;
			base.OnResize(newCtrlSize);
			RecalculateColumnRowValues(true);
		}

		internal override void SetDefaultChildPosition(UIElement element)
		{
			// A child starts centered at its current size with no margin; ResizedByPanel mirrors
			// the AutoArrangedPanel flag, which both constructors set.
			element.m_layout			= new ElementLayout(HAlignment.Center, VAlignment.Center, 0, 0, 0, 0, element.Width, element.Height); 
			element.SetFlags				(ElementInternalFlags.ResizedByPanel, HasFlags(ElementInternalFlags.AutoArrangedPanel)); 
			element.SetLayoutBehavior		(LayoutBehaviorRules.None);
		}

		#region Handle Column/Rows during add/remove control
		protected internal override void OnControlAdded( UIElementEventArgs e )
		{
			// Children without a location fill cells left to right, then top to bottom, from the
			// counter. Example: with 3 columns, the fifth child (counter 4) goes to column 1, row
			// 1. With no columns nothing is assigned, but the counter still advances.
			if(e.Element != null && e.Element.GridLocation == Renvaren.UIElements.GridLocation.Empty && m_columns.Count > 0)
			{
				int col = m_ctrlIndex % m_columns.Count;
				int row = m_ctrlIndex / m_columns.Count;
				e.Element.GridLocation = new GridLocation(col, row);
			}
			m_ctrlIndex++;
			base.OnControlAdded (e);
		}

		protected internal override void OnControlRemoved( UIElementEventArgs e )
		{
			// Removing a child only steps the counter back; the other children keep their cells.
			m_ctrlIndex--;
			base.OnControlRemoved (e);
		}
		#endregion
		#endregion

		#region Notify Column/Rows change value
		/// <summary>
		/// Called when a GridLinePosition has been added to the GridPositionCollection
		/// </summary>
		/// <param name="pos">the GridLinePosition added to the GridPositionCollection </param>
		protected virtual void OnPositionAdded(GridLinePosition pos, bool isColumn)
		{
			m_bRecalculateRowCol = true;
			RecalculateColumnRowValues(true);
		}

		/// <summary>
		/// Called when a GridLinePosition has been removed from the GridPositionCollection
		/// </summary>
		/// <param name="pos">The GridLinePosition has been removed from the GridPositionCollection</param>
		/// <param name="isColumn">If the position is a column it is true else the position is a row</param>
		protected virtual void OnPositionRemoved(GridLinePosition pos, bool isColumn)
		{
			m_bRecalculateRowCol = true;
			RecalculateColumnRowValues(true);
		}
		/// <summary>
		/// Clearing lines triggers the same full recalculation as a single add or remove.
		/// </summary>
		private void OnPositionReset(bool m_isColumn)
		{
			m_bRecalculateRowCol = true;
			RecalculateColumnRowValues(true);
		}

		#endregion
	}
}
