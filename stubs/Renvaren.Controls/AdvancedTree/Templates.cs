/*
 * Stand-in for the templates of Renvaren.Controls.AdvancedTree: a NodeTemplate is the look of one
 * kind of row (height, background, gradient) and a list of cell templates placed in the row by
 * Location and Size (a width of -1 reaches the row's right edge). A cell shows the node's data:
 * its CellSource names a column of the node's StringData (column 0 unless set) or a constant.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.AdvancedTree
{
    public enum Alignment
    {
        cMiddleLeft,
        cMiddleCenter,
        cMiddleRight
    }

    /// <summary>
    /// Border of a text cell; cells without one have none.
    /// </summary>
    public enum BorderType
    {
        cNone,
        cFlat,
        cCurved
    }

    public class CellSource
    {
        public int ColumnIndex { get; set; }

        /// <summary>
        /// Data shown instead of a column when set.
        /// </summary>
        public string ConstantData { get; set; }

        internal string Resolve(string[] data)
        {
            if (ConstantData != null)
                return ConstantData;
            if (data != null && ColumnIndex >= 0 && ColumnIndex < data.Length)
                return data[ColumnIndex];
            return null;
        }
    }

    public abstract class CellTemplate
    {
        private readonly CellSource mCellSource = new CellSource();

        public string Name { get; set; }
        public string DesignName { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public CellSource CellSource { get { return mCellSource; } }

        internal Rectangle Bounds(Rectangle row)
        {
            int x = row.X + Location.X, y = row.Y + Location.Y;
            int w = Size.Width < 0 ? row.Right - x : Size.Width;
            int h = Size.Height < 0 || AutoHeightOf() ? row.Bottom - y : Size.Height;
            return new Rectangle(x, y, w, h);
        }

        internal virtual bool AutoHeightOf()
        {
            return false;
        }

        internal virtual int NeededHeight(Control owner)
        {
            return Location.Y + System.Math.Max(Size.Height, 0);
        }

        internal abstract void Paint(Graphics g, Rectangle row, string[] data, bool selected, Control owner);

        internal static ContentAlignment ToContent(Alignment a)
        {
            return a == Alignment.cMiddleCenter ? ContentAlignment.MiddleCenter : a == Alignment.cMiddleRight ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
        }
    }

    public class TextCell : CellTemplate
    {
        public Alignment Alignment { get; set; }
        public bool AutoHeight { get; set; }
        public BorderType Border { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color SelectedBackColor { get; set; }
        public Color SelectedForeColor { get; set; }
        public Font TextFont { get; set; }

        internal override bool AutoHeightOf()
        {
            return AutoHeight;
        }

        internal override int NeededHeight(Control owner)
        {
            int h = base.NeededHeight(owner);
            if (AutoHeight)
                h = System.Math.Max(h, Location.Y + (TextFont ?? owner.Font).Height + 4);
            return h;
        }

        internal override void Paint(Graphics g, Rectangle row, string[] data, bool selected, Control owner)
        {
            Rectangle r = Bounds(row);
            Color back = selected && !SelectedBackColor.IsEmpty ? SelectedBackColor : BackColor;
            Color fore = selected && !SelectedForeColor.IsEmpty ? SelectedForeColor : (ForeColor.IsEmpty ? owner.ForeColor : ForeColor);
            int radius = Border == BorderType.cCurved ? 6 : 0;
            if (Painting.Visible(back))
            {
                using (SolidBrush b = new SolidBrush(back))
                using (System.Drawing.Drawing2D.GraphicsPath p = Painting.RoundedPath(r, radius))
                    g.FillPath(b, p);
            }
            if (Border != BorderType.cNone)
                Painting.DrawFrame(g, SystemColors.ControlDark, 1, r, radius);
            Rectangle tr = new Rectangle(r.X + 2, r.Y, r.Width - 4, r.Height);
            Painting.DrawText(g, CellSource.Resolve(data), TextFont ?? owner.Font, fore, tr, ToContent(Alignment));
        }
    }

    public class ImageCell : CellTemplate
    {
        public Alignment Alignment { get; set; }
        public bool AutoHeight { get; set; }
        public bool AutoTransparent { get; set; }

        /// <summary>
        /// Image shown when the cell's data is not an image number.
        /// </summary>
        public int ImageIndex { get; set; }
        public ImageList ImageList { get; set; }

        internal override bool AutoHeightOf()
        {
            return AutoHeight;
        }

        internal override void Paint(Graphics g, Rectangle row, string[] data, bool selected, Control owner)
        {
            if (ImageList == null)
                return;
            int index;
            if (!int.TryParse(CellSource.Resolve(data), out index))
                index = ImageIndex;
            if (index < 0 || index >= ImageList.Images.Count)
                return;
            Painting.DrawImage(g, ImageList.Images[index], Bounds(row), false, AutoTransparent, ToContent(Alignment));
        }
    }

    public class ButtonCell : CellTemplate
    {
        public Color BorderColor { get; set; }
        public Color ForeColor { get; set; }
        public Image ImageDefault { get; set; }
        public Image ImagePressed { get; set; }
        public string Text { get; set; }
        public Font TextFont { get; set; }

        internal override void Paint(Graphics g, Rectangle row, string[] data, bool selected, Control owner)
        {
            Rectangle r = Bounds(row);
            Painting.DrawImage(g, selected && ImagePressed != null ? ImagePressed : ImageDefault, r, true, false, ContentAlignment.MiddleCenter);
            Painting.DrawText(g, Text, TextFont ?? owner.Font, ForeColor.IsEmpty ? owner.ForeColor : ForeColor, r, ContentAlignment.MiddleCenter);
            Painting.DrawFrame(g, BorderColor.IsEmpty ? SystemColors.ControlDark : BorderColor, 1, r, 0);
        }
    }

    public class NodeTemplate
    {
        private readonly List<CellTemplate> mCells = new List<CellTemplate>();

        public NodeTemplate()
        {
            Height = 16;
        }

        public string Name { get; set; }
        public int Height { get; set; }
        public Color BackColor { get; set; }
        public GradientColor GradientBackColor { get; set; }

        /// <summary>
        /// Rows of this template are filled with GradientBackColor instead of BackColor.
        /// </summary>
        public bool UseGradient { get; set; }

        /// <summary>
        /// Rows of this template get the template's own background instead of the tree's.
        /// </summary>
        public bool UseTemplateBackground { get; set; }

        public List<CellTemplate> CellTemplates { get { return mCells; } }

        internal int RowHeight(Control owner)
        {
            int h = Height;
            foreach (CellTemplate c in mCells)
                if (c.AutoHeightOf())
                    h = System.Math.Max(h, c.NeededHeight(owner));
            return h;
        }

        internal void Paint(Graphics g, Rectangle row, string[] data, bool selected, Control owner)
        {
            if (UseTemplateBackground)
            {
                if (UseGradient && GradientBackColor != null)
                {
                    if (GradientBackColor.CanDraw)
                        GradientBackColor.Draw(g, row);
                }
                else
                    Painting.Fill(g, BackColor, row);
            }
            foreach (CellTemplate c in mCells)
                c.Paint(g, row, data, selected, owner);
        }
    }
}
