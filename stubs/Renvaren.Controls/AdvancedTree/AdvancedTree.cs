/*
 * Stand-in for Renvaren.Controls.AdvancedTree.AdvancedTree, the toolkit's touch tree. It draws
 * each visible node as a row of its template (Templates[TemplateIndex], or SelectedTemplateIndex
 * for the selected node), indented by level, with an expand marker unless HidePlusMinus, lines
 * between parent and children (TreeNodeLines) and between rows (GridLines), and the Header and
 * Footer rows (ShowHeader, ShowFooter). Nodes come from Nodes.Add, or on demand through NodeAdding:
 * LoadDataManually asks for the top level, and expanding a node asks for its children (at once
 * for every added node when DelayLoad is off). A tap on a node selects it, raising
 * AfterNodeSelect, and expands it; a tap on the selected node or on its marker expands or
 * collapses it. Setting SelectedNode selects likewise, expanding the node's parents. With
 * KeyNavigation, the arrow keys move the selection and expand or collapse.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Controls.AdvancedTree
{
    public class AdvancedTree : Control
    {
        private const int Indent = 16;
        private readonly NodeCollection mNodes;
        private readonly List<NodeTemplate> mTemplates = new List<NodeTemplate>();
        private readonly RowView mView;
        private Header mHeader, mFooter;
        private bool mShowHeader, mShowFooter, mGridLines = true, mTreeNodeLines;
        private Node mSelected;
        private int mLoading;

        public AdvancedTree()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            mNodes = new NodeCollection(this);
            mView = new RowView(this);
            DelayLoad = true;
        }

        public event NodeEventHandler AfterNodeSelect;
        public event NodeAddingEventHandler NodeAdding;

        public NodeCollection Nodes { get { return mNodes; } }
        public List<NodeTemplate> Templates { get { return mTemplates; } }

        /// <summary>
        /// Children are asked for when their parent is expanded; when off, as soon as the parent
        /// is added.
        /// </summary>
        public bool DelayLoad { get; set; }

        /// <summary>
        /// The tree scrolls its rows itself; kept for the designer.
        /// </summary>
        public bool AutoScroll { get; set; }

        public bool KeyNavigation { get; set; }

        public BorderStyle BorderStyle { get { return mView.BorderStyle; } set { mView.BorderStyle = value; Invalidate(); } }
        public bool TouchScrolling { get { return mView.TouchScrolling; } set { mView.TouchScrolling = value; } }
        public bool ShowScrollbar { get { return mView.ShowScrollbar; } set { mView.ShowScrollbar = value; Invalidate(); } }
        public int ScrollbarWidth { get { return mView.ScrollbarWidth; } set { mView.ScrollbarWidth = value; Invalidate(); } }
        public bool GridLines { get { return mGridLines; } set { mGridLines = value; Invalidate(); } }
        public bool TreeNodeLines { get { return mTreeNodeLines; } set { mTreeNodeLines = value; Invalidate(); } }
        public bool ShowHeader { get { return mShowHeader; } set { mShowHeader = value; Invalidate(); } }
        public bool ShowFooter { get { return mShowFooter; } set { mShowFooter = value; Invalidate(); } }

        public Header Header
        {
            get { return mHeader; }
            set { mHeader = value; if (value != null) value.Owner = this; Invalidate(); }
        }

        public Header Footer
        {
            get { return mFooter; }
            set { mFooter = value; if (value != null) value.Owner = this; Invalidate(); }
        }

        public Node SelectedNode
        {
            get { return mSelected; }
            set
            {
                if (value == mSelected)
                    return;
                mSelected = value;
                if (value != null)
                {
                    for (Node p = value.Parent; p != null; p = p.Parent)
                        p.IsExpanded = true;
                    ScrollTo(value);
                }
                Invalidate();
                if (value != null)
                    AfterNodeSelect?.Invoke(this, new NodeEventArgs(value));
            }
        }

        /// <summary>
        /// Fills the top level through NodeAdding, after the nodes it holds already.
        /// </summary>
        public void LoadDataManually()
        {
            Load(null, mNodes);
            Invalidate();
        }

        internal void NodeChanged(Node node)
        {
            if (mLoading == 0)
                Invalidate();
        }

        private void Load(Node parent, NodeCollection into)
        {
            if (parent != null)
            {
                if (parent.Loaded)
                    return;
                parent.Loaded = true;
            }
            if (NodeAdding == null)
                return;
            mLoading++;
            try
            {
                for (int i = into.Count; ; i++)
                {
                    NodeAddingEventArgs e = new NodeAddingEventArgs(parent, i);
                    NodeAdding(this, e);
                    if (e.Cancel || e.Node == null)
                        break;
                    into.Add(e.Node);
                    if (!DelayLoad)
                        Load(e.Node, e.Node.Nodes);
                }
            }
            finally
            {
                mLoading--;
            }
        }

        private bool Expandable(Node n)
        {
            return !n.HidePlusMinus && (n.Nodes.Count > 0 || (!n.Loaded && NodeAdding != null));
        }

        private void Expand(Node n, bool expand)
        {
            if (expand)
                Load(n, n.Nodes);
            n.IsExpanded = expand;
            Invalidate();
        }

        private NodeTemplate TemplateOf(int index)
        {
            return index >= 0 && index < mTemplates.Count ? mTemplates[index] : null;
        }

        private int HeightOf(NodeTemplate t)
        {
            return t != null ? t.RowHeight(this) : Font.Height + 4;
        }

        private int NodeHeight(Node n)
        {
            return HeightOf(TemplateOf(n == mSelected ? n.SelectedTemplateIndex : n.TemplateIndex));
        }

        private int BarHeight(Header h, bool shown)
        {
            return shown && h != null ? HeightOf(TemplateOf(h.TemplateIndex)) : 0;
        }

        /// <summary>
        /// The nodes shown, top to bottom: every node whose parents are all expanded.
        /// </summary>
        private List<Node> VisibleNodes()
        {
            List<Node> list = new List<Node>();
            AddVisible(mNodes, list);
            return list;
        }

        private void AddVisible(NodeCollection nodes, List<Node> list)
        {
            foreach (Node n in nodes)
            {
                list.Add(n);
                if (n.IsExpanded)
                {
                    Load(n, n.Nodes);
                    AddVisible(n.Nodes, list);
                }
            }
        }

        private void ScrollTo(Node node)
        {
            Rectangle rows = mView.Rows(BarHeight(mHeader, mShowHeader), BarHeight(mFooter, mShowFooter));
            int y = 0;
            foreach (Node n in VisibleNodes())
            {
                int h = NodeHeight(n);
                if (n == node)
                {
                    if (y < mView.Scroll)
                        mView.Scroll = y;
                    else if (y + h > mView.Scroll + rows.Height)
                        mView.Scroll = y + h - rows.Height;
                    return;
                }
                y += h;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Painting.Fill(g, BackColor, ClientRectangle);
            int hh = BarHeight(mHeader, mShowHeader), fh = BarHeight(mFooter, mShowFooter);
            Rectangle rows = mView.Rows(hh, fh);
            List<Node> visible = VisibleNodes();
            int content = 0;
            foreach (Node n in visible)
                content += NodeHeight(n);
            mView.Clamp(content, rows.Height);

            Region oldClip = g.Clip;
            g.SetClip(rows);
            int y = rows.Y - mView.Scroll;
            foreach (Node n in visible)
            {
                int h = NodeHeight(n);
                if (y + h > rows.Y && y < rows.Bottom)
                    PaintNode(g, n, new Rectangle(rows.X, y, rows.Width, h));
                y += h;
            }
            g.Clip = oldClip;

            Rectangle inner = mView.Inner;
            if (hh > 0)
                PaintBar(g, mHeader, new Rectangle(inner.X, inner.Y, inner.Width, hh));
            if (fh > 0)
                PaintBar(g, mFooter, new Rectangle(inner.X, inner.Bottom - fh, inner.Width, fh));
            mView.PaintFrame(g, rows, content);
        }

        private void PaintBar(Graphics g, Header bar, Rectangle r)
        {
            NodeTemplate t = TemplateOf(bar.TemplateIndex);
            if (t != null)
                t.Paint(g, r, bar.Data, false, this);
            else
                Painting.DrawText(g, bar[0], Font, ForeColor, r, ContentAlignment.MiddleLeft);
        }

        private void PaintNode(Graphics g, Node n, Rectangle row)
        {
            int level = n.Level;
            int marker = row.X + level * Indent;
            Rectangle content = new Rectangle(marker + Indent, row.Y, Math.Max(0, row.Right - marker - Indent), row.Height);
            bool selected = n == mSelected;
            NodeTemplate t = TemplateOf(selected ? n.SelectedTemplateIndex : n.TemplateIndex);
            if (t != null)
                t.Paint(g, content, n.StringData, selected, this);
            else
                Painting.DrawText(g, n[0] as string, Font, ForeColor, content, ContentAlignment.MiddleLeft);

            int mid = row.Y + row.Height / 2;
            if (mTreeNodeLines && n.Parent != null)
            {
                using (Pen p = new Pen(SystemColors.GrayText) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot })
                {
                    int px = marker - Indent / 2;
                    bool last = n.Parent.Nodes[n.Parent.Nodes.Count - 1] == n;
                    g.DrawLine(p, px, row.Y, px, last ? mid : row.Bottom);
                    g.DrawLine(p, px, mid, marker + Indent / 2, mid);
                    int ax = px - Indent;
                    for (Node a = n.Parent; a.Parent != null; a = a.Parent, ax -= Indent)
                    {
                        if (a.Parent.Nodes[a.Parent.Nodes.Count - 1] != a)
                            g.DrawLine(p, ax, row.Y, ax, row.Bottom);
                    }
                }
            }
            if (Expandable(n))
            {
                Rectangle box = new Rectangle(marker + Indent / 2 - 4, mid - 4, 8, 8);
                Painting.Fill(g, SystemColors.Window, box);
                g.DrawRectangle(SystemPens.ControlDark, box);
                g.DrawLine(SystemPens.ControlText, box.X + 2, mid, box.Right - 2, mid);
                if (!n.IsExpanded)
                    g.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
            }
            if (mGridLines)
                g.DrawLine(SystemPens.ControlLight, row.X, row.Bottom - 1, row.Right, row.Bottom - 1);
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
            Rectangle rows = mView.Rows(BarHeight(mHeader, mShowHeader), BarHeight(mFooter, mShowFooter));
            if (!rows.Contains(p))
                return;
            int y = rows.Y - mView.Scroll;
            foreach (Node n in VisibleNodes())
            {
                int h = NodeHeight(n);
                if (p.Y >= y && p.Y < y + h)
                {
                    int marker = rows.X + n.Level * Indent;
                    bool onMarker = p.X >= marker && p.X < marker + Indent;
                    if (onMarker || n == mSelected)
                    {
                        if (Expandable(n) || n.IsExpanded)
                            Expand(n, !n.IsExpanded);
                    }
                    else
                    {
                        SelectedNode = n;
                        if (Expandable(n) && !n.IsExpanded)
                            Expand(n, true);
                    }
                    return;
                }
                y += h;
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            if (KeyNavigation && (keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right))
                return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!KeyNavigation || e.Handled)
                return;
            List<Node> visible = VisibleNodes();
            int i = mSelected != null ? visible.IndexOf(mSelected) : -1;
            switch (e.KeyCode)
            {
                case Keys.Down:
                    if (i + 1 < visible.Count)
                        SelectedNode = visible[i + 1];
                    break;
                case Keys.Up:
                    if (i > 0)
                        SelectedNode = visible[i - 1];
                    break;
                case Keys.Right:
                    if (mSelected != null && Expandable(mSelected) && !mSelected.IsExpanded)
                        Expand(mSelected, true);
                    break;
                case Keys.Left:
                    if (mSelected != null && mSelected.IsExpanded)
                        Expand(mSelected, false);
                    else if (mSelected != null && mSelected.Parent != null)
                        SelectedNode = mSelected.Parent;
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }
    }
}
