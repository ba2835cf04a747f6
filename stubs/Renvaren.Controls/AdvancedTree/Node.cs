/*
 * Stand-in for the data of Renvaren.Controls.AdvancedTree: a Node holds one row of strings
 * (StringData, read by column with node[i]), the templates it is drawn with when plain and when
 * selected, and its child nodes. A Header is the data of the tree's header or footer row.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Renvaren.Controls.AdvancedTree
{
    public class Node
    {
        private readonly NodeCollection mNodes;

        public Node()
        {
            mNodes = new NodeCollection(this);
        }

        public string[] StringData { get; set; }
        public int TemplateIndex { get; set; }
        public int SelectedTemplateIndex { get; set; }

        /// <summary>
        /// No expand marker is shown for this node.
        /// </summary>
        public bool HidePlusMinus { get; set; }

        public bool IsExpanded
        {
            get { return mIsExpanded; }
            set
            {
                if (mIsExpanded == value)
                    return;
                mIsExpanded = value;
                if (Tree != null)
                    Tree.NodeChanged(this);
            }
        }
        private bool mIsExpanded;

        public NodeCollection Nodes { get { return mNodes; } }

        public Node Parent { get; internal set; }

        public object this[int column]
        {
            get { return StringData != null && column >= 0 && column < StringData.Length ? StringData[column] : null; }
        }

        /// <summary>
        /// Children were asked for through NodeAdding already.
        /// </summary>
        internal bool Loaded;

        internal int Level
        {
            get { return Parent == null ? 0 : Parent.Level + 1; }
        }

        internal AdvancedTree Tree
        {
            get { return Parent != null ? Parent.Tree : mTree; }
            set { mTree = value; }
        }
        private AdvancedTree mTree;
    }

    public class NodeCollection : IEnumerable<Node>
    {
        private readonly List<Node> mItems = new List<Node>();
        private readonly Node mOwner;
        private readonly AdvancedTree mTree;

        internal NodeCollection(Node owner)
        {
            mOwner = owner;
        }

        internal NodeCollection(AdvancedTree tree)
        {
            mTree = tree;
        }

        public int Count { get { return mItems.Count; } }

        public Node this[int index] { get { return mItems[index]; } }

        public void Add(Node node)
        {
            node.Parent = mOwner;
            if (mOwner == null)
                node.Tree = mTree;
            mItems.Add(node);
            Changed();
        }

        public void Clear()
        {
            mItems.Clear();
            Changed();
        }

        private void Changed()
        {
            AdvancedTree tree = mOwner != null ? mOwner.Tree : mTree;
            if (tree != null)
                tree.NodeChanged(mOwner);
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return mItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Data of the header or footer row, drawn with the tree's template number templateIndex.
    /// </summary>
    public class Header
    {
        private readonly string[] mData;

        public Header(int templateIndex, string[] data)
        {
            TemplateIndex = templateIndex;
            mData = data != null ? (string[])data.Clone() : new string[0];
        }

        public int TemplateIndex { get; private set; }

        public string this[int column]
        {
            get { return column < mData.Length ? mData[column] : null; }
            set
            {
                mData[column] = value;
                if (Owner != null)
                    Owner.Invalidate();
            }
        }

        internal string[] Data { get { return mData; } }

        internal System.Windows.Forms.Control Owner;
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; private set; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    /// <summary>
    /// Asks for child number NodeIndex of ParentNode (null: the top level). The handler supplies it
    /// in Node; leaving Node null, or setting Cancel, ends the list.
    /// </summary>
    public class NodeAddingEventArgs : EventArgs
    {
        public NodeAddingEventArgs(Node parentNode, int nodeIndex)
        {
            ParentNode = parentNode;
            NodeIndex = nodeIndex;
        }

        public Node ParentNode { get; private set; }
        public int NodeIndex { get; private set; }
        public Node Node { get; set; }
        public bool Cancel { get; set; }
    }

    public delegate void NodeAddingEventHandler(object sender, NodeAddingEventArgs e);
}
