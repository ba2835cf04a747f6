using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Renvaren.UIElements
{
    /// <summary>
    /// A panel that arranges each child control within an equally sized grid.
    /// </summary>
    /// <seealso cref="Renvaren.UIElements.UIPanel"></seealso>
    public class UIUniformGrid : UIPanel
    {
        public UIUniformGrid()
        {
            this.SetFlags(ElementInternalFlags.AutoArrangedPanel, true);  // preserve the position defined by panels even if theyare resized by the panel
        }

        public UIUniformGrid(UIScrollView src)
            : base(src)
        {
            this.SetFlags(ElementInternalFlags.AutoArrangedPanel, true);  // preserve the position defined by panels even if theyare resized by the panel
        }

        /// <summary>
        /// Gets or sets the position of the first cell. In case of two or more empty "holes" uniformgrid "wraps the line".
        /// </summary>
        /// <value>A zero-based index of the first cell..</value>
        public int FirstColumn
        {
            get { return m_firsColum; }
            set
            {
                if (m_firsColum != value)
                {
                    if (value < 0)
                        throw new System.ArgumentException("Value must be a positive number.");
                    m_firsColum = value;
                    this.Rearrange();
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of columns of the grid. A value of one will cause UniformGrid to determine the appropriate number of horizontal cells required so the arranged control will fit horizontally
        /// </summary>
        /// <value>The number of columns.</value>
		public int Columns
		{
			get{ return m_colums;}
			set
			{
				if (m_colums != value)
				{
					if (value <= 0)
						throw new System.ArgumentException("Value must be a positive number.");
                    m_colums = value;
                    m_cellSize.Width = this.ContentSize.Width / m_colums;
                    this.Rearrange();
				}
			}
		}

        /// <summary>
        /// Gets or sets the number of rows of the grid. A value of zero will cause UniformGrid to determine the appropriate number of vertical cells required so the arranged control will fit vertically
        /// </summary>
        /// <value>The number of rows.</value>
		public int Rows
		{
			get{ return m_rows;}
			set
			{
				if (m_rows != value)
				{
					if (value <= 0)
						throw new System.ArgumentException("Value must be a positive number.");
                    m_rows = value;
                    m_cellSize.Height = this.ContentSize.Height / m_rows;
                    this.Rearrange();
				}
			}
		}

        /// <summary>
        /// Gets the size of the single grid cell.
        /// </summary>
        /// <value>the cell size</value>
        public Size CellSize
        {
            get { return m_cellSize; }
        }

        /// <summary>
        /// Gets or sets an inner cell margin, which separates child control from grid boundaries. Use it to create additional space between child controls.
        /// </summary>
        /// <value>
        /// A <see cref="Thickness"/> that represents the margin.
        /// </value>
        public Renvaren.UIElements.Thickness CellPadding
        {
            get { return m_childPadding; }
            set
            {
                if (m_childPadding != value)
                {
                    m_childPadding = value;
                    Rearrange();
                }
            }
        }


        internal override void SetDefaultChildPosition(UIElement element)
        {
            element.SetLayoutBehavior(LayoutBehaviorRules.None);
            element.SetFlags(ElementInternalFlags.ResizedByPanel, this.HasFlags(ElementInternalFlags.AutoArrangedPanel));  // preserve the position defined by panels even if theyare resized by the panel
            element.m_layout = new ElementLayout(HAlignment.Stretch, VAlignment.Stretch, 0, 0, 0, 0, 0, 0);
        }

        internal override bool ChildPositionChanged(UIElement ctrl)
        {
            Size cellSize = m_cellSize;
            Rectangle rect = new Rectangle(0, 0, cellSize.Width - m_childPadding.Horizontal, cellSize.Height - m_childPadding.Vertical);
            int idx = this.Children.IndexOf(ctrl);
            if (idx >= 0)
            {
                idx += m_firsColum;
                int y = idx / m_colums;
                int x = idx % m_colums;
                rect.X = m_childPadding.Left + x * cellSize.Width;
                rect.Y = m_childPadding.Top + y * cellSize.Height;
                ctrl.SetGridPanelPosition(rect);
                return true;
            }

            return false;
        }

        protected override Size OnRearrange( Size contentSize )
        {
            m_cellSize = new Size(contentSize.Width / m_colums, contentSize.Height / m_rows);
            UIElementCollection ctrlColl = this.Children;
            if (ctrlColl == null || ctrlColl.Count == 0)
                return this.Padding.Size ;
            int cellWidth = m_cellSize.Width;
            int cellHeight = m_cellSize.Height;
            Rectangle rect = new Rectangle(0, m_childPadding.Top + (m_firsColum / m_colums) * cellHeight, cellWidth - m_childPadding.Horizontal, cellHeight - m_childPadding.Vertical);
            int row = m_firsColum % m_colums;
            int idx = 0;
            int count = ctrlColl.Count;
            for (int r = m_firsColum / m_colums; r < m_rows && idx < count; r++)
            {
                rect.X = m_childPadding.Left + row * cellWidth ;
                for (int c = row; c < m_colums && idx < count; c++)
                {
                    UIElement ctrl = ctrlColl[idx++];
                    ctrl.SetGridPanelPosition(rect);
                    rect.X += cellWidth ;
                }
                rect.Y +=  cellHeight;
                row = 0;
            }
            contentSize.Width = cellWidth * m_colums;
            contentSize.Height = cellHeight * m_rows;
            return contentSize;
         }

        private int m_firsColum;
        private Thickness m_childPadding = Thickness.Empty;
        private Size m_cellSize = Size.Empty;
        private int m_colums = 2;
        private int m_rows = 2;        
   }
}
