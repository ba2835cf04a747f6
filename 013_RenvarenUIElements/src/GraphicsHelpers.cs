namespace Renvaren.UIElements
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Renvaren.Drawing;

    /// <summary>
    /// Defines the value type of the <see cref="Renvaren.UIElements.Grid"/> Row and Column Size.
    /// </summary>
    public class GridLinePosition
    {
        private GridLineValueType m_valueType;
        private double m_size;

        internal int m_from;
        internal int m_to;

        /// <summary>
        /// Represents an instance of the <see cref="Renvaren.UIElements.GridLinePosition"/>  class with default properties.
        /// </summary>
        public GridLinePosition()
        {
            this.m_size = 100.0;
        }

        /// <summary>
        /// Represents an instance of the <see cref="Renvaren.UIElements.GridLinePosition"/>  class with absolute value.
        /// </summary>
        /// <param name="size"></param>
        public GridLinePosition(int size)
        {
            this.m_size = (double) size;
            this.m_valueType = GridLineValueType.Absolute;
        }

        /// <summary>
        /// Represents an instance of the <see cref="Renvaren.UIElements.GridLinePosition"/>  class.
        /// </summary>
        /// <param name="size">The absolute size if the size value type is absolute, percent size if the value type is percent or proportional element size if the value type is element size.</param>
        public GridLinePosition(double size)
        {
            this.m_size = size;
        }

        /// <summary>
        /// Represents an instance of the <see cref="Renvaren.UIElements.GridLinePosition"/>  class.
        /// </summary>
        /// <param name="size">The absolute size if the size value type is absolute, percent size if the value type is percent or proportional element size if the value type is element size.</param>
        /// <param name="valueType">The value type which consider the <paramref name="size"/> parameter.</param>
        public GridLinePosition(double size, GridLineValueType valueType)
        {
            this.m_size = size;
            this.m_valueType = valueType;
        }

        /// <summary>
        /// Gets or Sets the size of the Row or Column.
        /// </summary>
        /// <value>The absolute size if the size value type is absolute, percent size if the value type is percent or proportional element size if the value type is element size.</value>
        public double Value
        {
            get
            {
                return this.m_size;
            }
            set
            {
                this.m_size = value;
            }
        }

        /// <summary>
        /// Gets or Sets the size value type.
        /// </summary>
        /// <value>One of the <see cref="Renvaren.UIElements.GridLineValueType"/> values.</value>
        public GridLineValueType ValueType
        {
            get
            {
                return this.m_valueType;
            }
            set
            {
                this.m_valueType = value;
            }
        }

        public int Location
        {
            get { return m_from; }
        }
    }


    /// <summary>
    /// Represents a single location in grid.
    /// </summary>
    public struct GridLocation
    {
        /// <summary>
        /// Represents an empty <see cref="Renvaren.UIElements.GridLocation"/>.
        /// </summary>
        public static readonly GridLocation Empty = new GridLocation(0, 0);
        private int m_rowSpan;
        private int m_columnSpan;
        private int m_column;
        private int m_row;

        /// <summary>
        /// Initializes a new instance of the <see cref="Renvaren.UIElements.GridLocation"/> class.
        /// </summary>
        /// <param name="col">The <see cref="Renvaren.UIElements.Grid"/> column.</param>
        /// <param name="row">The <see cref="Renvaren.UIElements.Grid"/> row.</param>
        public GridLocation(int col, int row)
        {
            this.m_row = row;
            this.m_column = col;
            this.m_rowSpan = 1;
            this.m_columnSpan = 1;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Renvaren.UIElements.GridLocation"/> class.
        /// </summary>
        /// <param name="col">The <see cref="Renvaren.UIElements.Grid"/> column position.</param>
        /// <param name="row">The <see cref="Renvaren.UIElements.Grid"/> row position.</param>
        /// <param name="colSpan">The <see cref="Renvaren.UIElements.GridLocation"/> column width.</param>
        /// <param name="rowSpan">The <see cref="Renvaren.UIElements.GridLocation"/> row width.</param>
        public GridLocation(int col, int row, int colSpan, int rowSpan)
        {
            this.m_row = row;
            this.m_column = col;
            this.m_rowSpan = rowSpan;
            this.m_columnSpan = colSpan;
        }
        /// <summary>
        /// Gets or sets the <see cref="Renvaren.UIElements.GridLocation"/> column.
        /// </summary>
        public int Column
        {
            get
            {
                return this.m_column;
            }
            set
            {
                this.m_column = value;
            }
        }
        /// <summary>
        /// Gets or sets the <see cref="Renvaren.UIElements.GridLocation"/> row.
        /// </summary>
        public int Row
        {
            get
            {
                return this.m_row;
            }
            set
            {
                this.m_row = value;
            }
        }
        /// <summary>
        /// Gets or sets the <see cref="Renvaren.UIElements.GridLocation"/> row width.
        /// </summary>
        public int RowSpan
        {
            get
            {
                if (this.m_rowSpan >= 1)
                    return this.m_rowSpan;
                return 1;
            }
            set
            {
                this.m_rowSpan = value;
            }
        }
        /// <summary>
        /// Gets or sets the <see cref="Renvaren.UIElements.GridLocation"/> column width.
        /// </summary>
        public int ColumnSpan
        {
            get
            {
                if (this.m_columnSpan >= 1)
                    return this.m_columnSpan;
                return 1;
            }
            set
            {
                this.m_columnSpan = value;
            }
        }

        /// <summary>
        /// Provides an human readable and debug view of this <see cref="Renvaren.UIElements.GridLocation"/>.
        /// </summary>
        /// <returns>The <see cref="string"/> representation of this <see cref="Renvaren.UIElements.GridLocation"/>.</returns>
        public override string ToString()
        {
            return string.Format("{0}, {1};{2}, {3}", this.m_column, this.m_row, this.m_columnSpan, this.m_rowSpan);
        }

        /// <summary>
        /// Returns true if both source points are equal otherwise returns false.
        /// </summary>
        public static bool operator == (GridLocation p1, GridLocation p2)
        {
            return p1.Row == p2.Row && p1.Column == p2.Column && p1.RowSpan == p2.RowSpan && p1.ColumnSpan == p2.ColumnSpan;
        }
        /// <summary>
        /// Returns true if source points are differs otherwise returns false.
        /// </summary>
        public static bool operator != (GridLocation p1, GridLocation p2)
        {
            return  !(p1 == p2);
        }
        /// <summary>
        /// Checks if the source object is equal to this point.
        /// </summary>
        /// <param name="other">The object to check.</param>
        /// <returns>Returns <c>true</c> if the object is equal to this point, <c>false</c> otherwise.</returns>
        public override bool Equals(object other)
        {
            return other is GridLocation && (GridLocation)other == this;
        }
        /// <summary>
        /// Calculate hash code for this <see cref="Renvaren.UIElements.GridLocation"/>.
        /// </summary>
        /// <returns>Hash code.</returns>

        public override int GetHashCode()
        {
            return m_row ^ RotateLeft(m_column, 8) ^
              RotateLeft(RowSpan, 16) ^ RotateLeft(ColumnSpan, 24);
        }

        private int RotateLeft(int value, int nBits)
        {
            nBits %= 32;
            return (value << nBits) | (value >> (32 - nBits));
        }
    }
}
