/*
 * Stand-in for Renvaren.Controls.AdvancedList, the toolkit's touch list. Each data row is drawn by
 * a row template (Templates[TemplateIndex], or SelectedTemplateIndex for the selected row): text
 * cells placed by Location and Size (width -1 reaches the right edge) showing the row's strings
 * in order, first cell first. HeaderRow and FooterRow are drawn fixed at the top and bottom
 * (ShowHeader, ShowFooter), the data rows scroll between them, with lines between rows in
 * GridColor (GridLines). A tap on a row selects it and raises RowSelect, then CellClick; a tap on
 * a Selectable cell also makes it the selected cell, drawn in its selected colours.
 * BeginUpdate/EndUpdate hold back redrawing while rows are added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.AdvancedList
{
    /// <summary>
    /// Border of a text cell; cells without one have none.
    /// </summary>
    public enum BorderType
    {
        None,
        Flat,
        cCurved
    }

    public class TextCell
    {
        public string Name { get; set; }
        public string DesignName { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public BorderType Border { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color SelectedBackColor { get; set; }
        public Color SelectedForeColor { get; set; }
        public Font TextFont { get; set; }
        public bool Selectable { get; set; }

        internal Rectangle Bounds(Rectangle row)
        {
            int x = row.X + Location.X, y = row.Y + Location.Y;
            return new Rectangle(x, y, Size.Width < 0 ? row.Right - x : Size.Width, Size.Height < 0 ? row.Bottom - y : Size.Height);
        }

        internal void Paint(Graphics g, Rectangle r, string text, bool selected, Control owner)
        {
            Color back = selected && !SelectedBackColor.IsEmpty ? SelectedBackColor : BackColor;
            Color fore = selected && !SelectedForeColor.IsEmpty ? SelectedForeColor : (ForeColor.IsEmpty ? owner.ForeColor : ForeColor);
            int radius = Border == BorderType.cCurved ? 6 : 0;
            if (Painting.Visible(back))
            {
                using (SolidBrush b = new SolidBrush(back))
                using (System.Drawing.Drawing2D.GraphicsPath p = Painting.RoundedPath(r, radius))
                    g.FillPath(b, p);
            }
            if (Border != BorderType.None)
                Painting.DrawFrame(g, SystemColors.ControlDark, 1, r, radius);
            Painting.DrawText(g, text, TextFont ?? owner.Font, fore, new Rectangle(r.X + 2, r.Y, r.Width - 4, r.Height), ContentAlignment.MiddleLeft);
        }
    }

    public class RowTemplate
    {
        private readonly List<TextCell> mCells = new List<TextCell>();

        public RowTemplate()
        {
            Height = 16;
        }

        public string Name { get; set; }
        public int Height { get; set; }
        public List<TextCell> CellTemplates { get { return mCells; } }
    }

    /// <summary>
    /// Names of a row's columns, in the order of its strings.
    /// </summary>
    public class Mapping
    {
        public Mapping(string[] names)
        {
            Names = names;
        }

        public string[] Names { get; private set; }
    }

    public class Row
    {
        public Row() : this(0, 0, new string[0])
        {
        }

        public Row(int templateIndex, int selectedTemplateIndex, string[] data) : this(templateIndex, selectedTemplateIndex, data, null)
        {
        }

        public Row(int templateIndex, int selectedTemplateIndex, string[] data, Mapping mapping)
        {
            TemplateIndex = templateIndex;
            SelectedTemplateIndex = selectedTemplateIndex;
            Data = data ?? new string[0];
            Mapping = mapping;
        }

        public int TemplateIndex { get; private set; }
        public int SelectedTemplateIndex { get; private set; }
        public Mapping Mapping { get; private set; }
        internal string[] Data { get; private set; }

        public object this[int column]
        {
            get { return column >= 0 && column < Data.Length ? Data[column] : null; }
        }
    }

    /// <summary>
    /// Data of the header or footer row, drawn with the list's template number templateIndex.
    /// </summary>
    public class HeaderRow : Row
    {
        public HeaderRow(int templateIndex, string[] data) : base(templateIndex, templateIndex, data)
        {
        }
    }

    public class RowCollection : IEnumerable<Row>
    {
        private readonly List<Row> mItems = new List<Row>();
        private readonly AdvancedList mOwner;

        internal RowCollection(AdvancedList owner)
        {
            mOwner = owner;
        }

        public int Count { get { return mItems.Count; } }
        public Row this[int index] { get { return mItems[index]; } }

        public void Add(Row row)
        {
            mItems.Add(row);
            mOwner.RowsChanged(false);
        }

        public void Clear()
        {
            mItems.Clear();
            mOwner.RowsChanged(true);
        }

        internal int IndexOf(Row row)
        {
            return mItems.IndexOf(row);
        }

        public IEnumerator<Row> GetEnumerator()
        {
            return mItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(int rowIndex, Row dataRow)
        {
            RowIndex = rowIndex;
            DataRow = dataRow;
        }

        public int RowIndex { get; private set; }
        public Row DataRow { get; private set; }
    }

    public delegate void RowEventHandler(object sender, RowEventArgs e);

    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(Row dataRow)
        {
            DataRow = dataRow;
        }

        public Row DataRow { get; private set; }
    }

    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public class AdvancedList : Control
    {
        private readonly List<RowTemplate> mTemplates = new List<RowTemplate>();
        private readonly RowCollection mRows;
        private readonly RowView mView;
        private HeaderRow mHeaderRow, mFooterRow;
        private bool mShowHeader, mShowFooter, mGridLines = true;
        private Color mGridColor = SystemColors.ControlLight;
        private Row mSelected;
        private TextCell mSelectedCell;
        private int mUpdating;

        public AdvancedList()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            mRows = new RowCollection(this);
            mView = new RowView(this);
        }

        public event RowEventHandler RowSelect;
        public event CellEventHandler CellClick;

        public List<RowTemplate> Templates { get { return mTemplates; } }
        public RowCollection DataRows { get { return mRows; } }
        public Row SelectedRow { get { return mSelected; } }

        public HeaderRow HeaderRow { get { return mHeaderRow; } set { mHeaderRow = value; Redraw(); } }
        public HeaderRow FooterRow { get { return mFooterRow; } set { mFooterRow = value; Redraw(); } }
        public bool ShowHeader { get { return mShowHeader; } set { mShowHeader = value; Redraw(); } }
        public bool ShowFooter { get { return mShowFooter; } set { mShowFooter = value; Redraw(); } }
        public bool GridLines { get { return mGridLines; } set { mGridLines = value; Redraw(); } }
        public Color GridColor { get { return mGridColor; } set { mGridColor = value; Redraw(); } }
        public BorderStyle BorderStyle { get { return mView.BorderStyle; } set { mView.BorderStyle = value; Redraw(); } }
        public bool TouchScrolling { get { return mView.TouchScrolling; } set { mView.TouchScrolling = value; } }
        public bool ShowScrollbar { get { return mView.ShowScrollbar; } set { mView.ShowScrollbar = value; Redraw(); } }
        public int ScrollbarWidth { get { return mView.ScrollbarWidth; } set { mView.ScrollbarWidth = value; Redraw(); } }

        public void BeginUpdate()
        {
            mUpdating++;
        }

        /// <summary>
        /// Ends every BeginUpdate and redraws the list.
        /// </summary>
        public void EndUpdate()
        {
            mUpdating = 0;
            Invalidate();
        }

        internal void RowsChanged(bool cleared)
        {
            if (cleared)
            {
                mSelected = null;
                mSelectedCell = null;
                mView.Scroll = 0;
            }
            Redraw();
        }

        private void Redraw()
        {
            if (mUpdating == 0)
                Invalidate();
        }

        private RowTemplate TemplateOf(int index)
        {
            return index >= 0 && index < mTemplates.Count ? mTemplates[index] : null;
        }

        private int RowHeight(Row row)
        {
            RowTemplate t = TemplateOf(row == mSelected ? row.SelectedTemplateIndex : row.TemplateIndex);
            return t != null ? t.Height : Font.Height + 4;
        }

        private int BarHeight(Row bar, bool shown)
        {
            return shown && bar != null ? RowHeight(bar) : 0;
        }

        private Rectangle RowsArea()
        {
            return mView.Rows(BarHeight(mHeaderRow, mShowHeader), BarHeight(mFooterRow, mShowFooter));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Painting.Fill(g, BackColor, ClientRectangle);
            Rectangle rows = RowsArea();
            int content = 0;
            foreach (Row r in mRows)
                content += RowHeight(r);
            mView.Clamp(content, rows.Height);

            Region oldClip = g.Clip;
            g.SetClip(rows);
            int y = rows.Y - mView.Scroll;
            foreach (Row r in mRows)
            {
                int h = RowHeight(r);
                if (y + h > rows.Y && y < rows.Bottom)
                {
                    Rectangle rr = new Rectangle(rows.X, y, rows.Width, h);
                    PaintRow(g, r, rr, r == mSelected);
                    if (mGridLines)
                        using (Pen p = new Pen(mGridColor))
                            g.DrawLine(p, rr.X, rr.Bottom - 1, rr.Right, rr.Bottom - 1);
                }
                y += h;
            }
            g.Clip = oldClip;

            Rectangle inner = mView.Inner;
            int hh = BarHeight(mHeaderRow, mShowHeader), fh = BarHeight(mFooterRow, mShowFooter);
            if (hh > 0)
                PaintRow(g, mHeaderRow, new Rectangle(inner.X, inner.Y, inner.Width, hh), false);
            if (fh > 0)
                PaintRow(g, mFooterRow, new Rectangle(inner.X, inner.Bottom - fh, inner.Width, fh), false);
            mView.PaintFrame(g, rows, content);
        }

        private void PaintRow(Graphics g, Row row, Rectangle r, bool selected)
        {
            RowTemplate t = TemplateOf(selected ? row.SelectedTemplateIndex : row.TemplateIndex);
            if (t == null)
            {
                Painting.DrawText(g, string.Join("  ", row.Data), Font, ForeColor, r, ContentAlignment.MiddleLeft);
                return;
            }
            Region old = g.Clip;
            g.SetClip(r, System.Drawing.Drawing2D.CombineMode.Intersect);
            for (int i = 0; i < t.CellTemplates.Count; i++)
            {
                TextCell c = t.CellTemplates[i];
                c.Paint(g, c.Bounds(r), row[i] as string, selected && (!c.Selectable || c == mSelectedCell), this);
            }
            g.Clip = old;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            mView.MouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mView.MouseMove(e))
                Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (mView.MouseUp(e))
                Tap(e.Location);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            mView.Scroll -= e.Delta / 120 * Font.Height * 3;
            Invalidate();
        }

        private void Tap(Point p)
        {
            Rectangle rows = RowsArea();
            if (!rows.Contains(p))
                return;
            int y = rows.Y - mView.Scroll;
            for (int i = 0; i < mRows.Count; i++)
            {
                Row row = mRows[i];
                int h = RowHeight(row);
                if (p.Y >= y && p.Y < y + h)
                {
                    mSelected = row;
                    mSelectedCell = null;
                    RowTemplate t = TemplateOf(row.SelectedTemplateIndex);
                    Rectangle rr = new Rectangle(rows.X, y, rows.Width, RowHeight(row));
                    if (t != null)
                        foreach (TextCell c in t.CellTemplates)
                            if (c.Selectable && c.Bounds(rr).Contains(p))
                                mSelectedCell = c;
                    Invalidate();
                    RowSelect?.Invoke(this, new RowEventArgs(i, row));
                    CellClick?.Invoke(this, new CellEventArgs(row));
                    return;
                }
                y += h;
            }
        }
    }
}
