// Stand-in for Infragistics UltraWinTree: UltraTree on a TreeView and UltraTreeNode on a TreeNode, with check
// states (AfterCheck on a change), AfterSelect for the user's selections only, node images and fore colours from
// Override.NodeAppearance, disabled nodes, GetNodeFromPoint, and MouseEnterElement/MouseLeaveElement over a
// node's icon with an ImageUIElement whose context is the node.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Wraps the TreeView's own node collections, casting each item to UltraTreeNode, so every node
    /// must be made through TreeNodesCollection.Add. A node's Override change reapplies its image
    /// index and fore colour, and the tree's Override turns check boxes on only for
    /// NodeStyle.CheckBox. The Before handlers cancel user actions on disabled nodes, right-click
    /// selections and checks on Standard-style nodes, while changes made in code (Action Unknown)
    /// pass. AfterSelect is raised only for mouse, keyboard or navigation-key selections. Mouse
    /// moves track which node's icon is under the pointer and report each change as a leave and
    /// then an enter.
    /// </summary>
    public class UltraTree : TreeView, ISupportInitialize
    {
        private readonly TreeNodesCollection m_nodes;
        private readonly SelectedNodesCollection m_selectedNodes;
        private Override m_override;
        private UltraTreeNode m_imageNode;
        private bool m_inKeyDown;

        public UltraTree()
        {
            m_nodes = new TreeNodesCollection(base.Nodes);
            m_selectedNodes = new SelectedNodesCollection(this, null);
            HideSelection = false;
            Override = new Override();
        }

        public new TreeNodesCollection Nodes { get { return m_nodes; } }
        public SelectedNodesCollection SelectedNodes { get { return m_selectedNodes; } }
        // Stored only: it does not change the selection.
        public UltraTreeNode ActiveNode { get; set; }

        public Override Override
        {
            get { return m_override; }
            set
            {
                if (m_override != null)
                    m_override.Changed -= OnOverrideChanged;
                m_override = value ?? new Override();
                m_override.Changed += OnOverrideChanged;
                OnOverrideChanged(this, EventArgs.Empty);
            }
        }

        public new event AfterNodeSelectEventHandler AfterSelect;
        public new event AfterNodeChangedEventHandler AfterCheck;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            OnOverrideChanged(this, EventArgs.Empty);
        }

        // The node on the row at the point (full-row), or null.
        public UltraTreeNode GetNodeFromPoint(Point point)
        {
            if (point.X < 0 || point.X >= ClientSize.Width)
                return null;
            for (TreeNode n = TopNode; n != null; n = n.NextVisibleNode)
            {
                Rectangle b = n.Bounds;
                if (point.Y >= b.Top && point.Y < b.Bottom)
                    return n as UltraTreeNode;
                if (b.Top > point.Y)
                    break;
            }
            return null;
        }

        private void OnOverrideChanged(object sender, EventArgs e)
        {
            CheckBoxes = m_override.NodeStyle == NodeStyle.CheckBox;
        }

        // The user may not check a disabled node or one without a check box, nor select a disabled node; a
        // right-click does not select.
        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            UltraTreeNode n = e.Node as UltraTreeNode;
            if (e.Action != TreeViewAction.Unknown && n != null && (!n.Enabled || n.Override.NodeStyle == NodeStyle.Standard))
                e.Cancel = true;
            base.OnBeforeCheck(e);
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            UltraTreeNode n = e.Node as UltraTreeNode;
            AfterNodeChangedEventHandler h = AfterCheck;
            if (n != null && h != null)
                h(this, new NodeEventArgs(n));
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            UltraTreeNode n = e.Node as UltraTreeNode;
            if (e.Action != TreeViewAction.Unknown && ((n != null && !n.Enabled) || MouseButtons == MouseButtons.Right))
                e.Cancel = true;
            base.OnBeforeSelect(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            UltraTreeNode n = e.Node as UltraTreeNode;
            AfterNodeSelectEventHandler h = AfterSelect;
            if (h != null && n != null && (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard || m_inKeyDown))
                h(this, new SelectEventArgs(new SelectedNodesCollection(null, n)));
        }

        // Mono's TreeView moves the selection for the navigation keys with Action Unknown.
        protected override void OnKeyDown(KeyEventArgs e)
        {
            Keys k = e.KeyCode;
            m_inKeyDown = k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right || k == Keys.Home || k == Keys.End || k == Keys.PageUp || k == Keys.PageDown;
            try
            {
                base.OnKeyDown(e);
            }
            finally
            {
                m_inKeyDown = false;
            }
        }

        // The icon is the image-list-wide area just left of the node's text.
        protected override void OnMouseMove(MouseEventArgs e)
        {
            UltraTreeNode over = null;
            if (ImageList != null)
            {
                UltraTreeNode n = GetNodeFromPoint(e.Location);
                if (n != null && e.X < n.Bounds.Left && e.X >= n.Bounds.Left - ImageList.ImageSize.Width - 4)
                    over = n;
            }
            SetImageNode(over);
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            SetImageNode(null);
            base.OnMouseLeave(e);
        }

        // Mono's drag events carry no KeyState; it is made from the keys and buttons held, as Windows reports it.
        protected override void OnDragEnter(DragEventArgs e) { DragEvent(e, base.OnDragEnter); }
        protected override void OnDragOver(DragEventArgs e) { DragEvent(e, base.OnDragOver); }
        protected override void OnDragDrop(DragEventArgs e) { DragEvent(e, base.OnDragDrop); }

        private static void DragEvent(DragEventArgs e, Action<DragEventArgs> raise)
        {
            int ks = e.KeyState;
            if (ks == 0)
            {
                Keys k = ModifierKeys;
                MouseButtons b = MouseButtons;
                ks = ((b & MouseButtons.Left) != 0 ? 1 : 0) | ((b & MouseButtons.Right) != 0 ? 2 : 0) | ((k & Keys.Shift) != 0 ? 4 : 0)
                    | ((k & Keys.Control) != 0 ? 8 : 0) | ((b & MouseButtons.Middle) != 0 ? 16 : 0) | ((k & Keys.Alt) != 0 ? 32 : 0);
            }
            DragEventArgs a = new DragEventArgs(e.Data, ks, e.X, e.Y, e.AllowedEffect, e.Effect);
            raise(a);
            e.Effect = a.Effect;
        }

        private void SetImageNode(UltraTreeNode node)
        {
            if (node == m_imageNode)
                return;
            UIElementEventHandler h = MouseLeaveElement;
            if (m_imageNode != null && h != null)
                h(this, new UIElementEventArgs(new ImageUIElement(null, m_imageNode)));
            m_imageNode = node;
            h = MouseEnterElement;
            if (node != null && h != null)
                h(this, new UIElementEventArgs(new ImageUIElement(null, node)));
        }
    }

    public class UltraTreeNode : TreeNode
    {
        private TreeNodesCollection m_nodes;
        private Override m_override;
        private bool m_enabled = true;

        // Setting the state it already has changes nothing and raises no AfterCheck.
        public CheckState CheckedState
        {
            get { return Checked ? CheckState.Checked : CheckState.Unchecked; }
            set
            {
                bool c = value != CheckState.Unchecked;
                if (Checked != c)
                    Checked = c;
            }
        }

        public object DataKey { get; set; }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled != value)
                {
                    m_enabled = value;
                    ApplyAppearance();
                }
            }
        }

        public bool Expanded
        {
            get { return IsExpanded; }
            set
            {
                if (value)
                    Expand();
                else
                    Collapse();
            }
        }

        public new TreeNodesCollection Nodes { get { return m_nodes ?? (m_nodes = new TreeNodesCollection(base.Nodes)); } }
        public new UltraTreeNode Parent { get { return base.Parent as UltraTreeNode; } }

        public Override Override
        {
            get
            {
                if (m_override == null)
                {
                    m_override = new Override();
                    m_override.Changed += delegate { ApplyAppearance(); };
                }
                return m_override;
            }
        }

        // NodeAppearance.Image (an index into the tree's ImageList) and ForeColor; a disabled node is grey.
        private void ApplyAppearance()
        {
            Appearance a = m_override != null ? m_override.m_nodeAppearance : null;
            if (a != null && a.Image is int && ImageIndex != (int)a.Image)
            {
                ImageIndex = (int)a.Image;
                SelectedImageIndex = (int)a.Image;
            }
            Color fore = !m_enabled ? SystemColors.GrayText : a != null ? a.ForeColor : Color.Empty;
            if (ForeColor != fore)
                ForeColor = fore;
        }
    }

    public class TreeNodesCollection : IEnumerable
    {
        private readonly TreeNodeCollection m_nodes;

        internal TreeNodesCollection(TreeNodeCollection nodes)
        {
            m_nodes = nodes;
        }

        public int Count { get { return m_nodes.Count; } }
        public UltraTreeNode this[int index] { get { return (UltraTreeNode)m_nodes[index]; } }

        public UltraTreeNode Add()
        {
            UltraTreeNode n = new UltraTreeNode();
            m_nodes.Add(n);
            return n;
        }

        public void Remove(UltraTreeNode node)
        {
            m_nodes.Remove(node);
        }

        public void Clear()
        {
            m_nodes.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return m_nodes.GetEnumerator();
        }
    }

    // The tree's selection (one node at most), or the fixed selection an AfterSelect reports.
    public class SelectedNodesCollection
    {
        private readonly UltraTree m_tree;
        private readonly UltraTreeNode m_node;

        internal SelectedNodesCollection(UltraTree tree, UltraTreeNode node)
        {
            m_tree = tree;
            m_node = node;
        }

        private UltraTreeNode Node { get { return m_tree != null ? m_tree.SelectedNode as UltraTreeNode : m_node; } }

        public int Count { get { return Node != null ? 1 : 0; } }

        public UltraTreeNode this[int index]
        {
            get
            {
                if (index != 0 || Node == null)
                    throw new ArgumentOutOfRangeException("index");
                return Node;
            }
        }

        // Raises no AfterSelect.
        public void Clear()
        {
            if (m_tree != null)
                m_tree.SelectedNode = null;
        }
    }

    public class Override
    {
        private NodeStyle m_nodeStyle;
        internal Appearance m_nodeAppearance;

        internal event EventHandler Changed;

        public NodeStyle NodeStyle
        {
            get { return m_nodeStyle; }
            set { m_nodeStyle = value; OnChanged(this, EventArgs.Empty); }
        }

        public TipStyleNode TipStyleNode { get; set; }

        public Appearance NodeAppearance
        {
            get
            {
                if (m_nodeAppearance == null)
                    NodeAppearance = new Appearance();
                return m_nodeAppearance;
            }
            set
            {
                if (m_nodeAppearance != null)
                    m_nodeAppearance.Changed -= OnChanged;
                m_nodeAppearance = value;
                if (value != null)
                    value.Changed += OnChanged;
                OnChanged(this, EventArgs.Empty);
            }
        }

        private void OnChanged(object sender, EventArgs e)
        {
            EventHandler h = Changed;
            if (h != null)
                h(this, EventArgs.Empty);
        }
    }

    public class SelectEventArgs : EventArgs
    {
        internal SelectEventArgs(SelectedNodesCollection newSelections)
        {
            NewSelections = newSelections;
        }

        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public class NodeEventArgs : EventArgs
    {
        internal NodeEventArgs(UltraTreeNode node)
        {
            TreeNode = node;
        }

        public UltraTreeNode TreeNode { get; private set; }
    }

    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

    public enum NodeStyle { Default, Standard, CheckBox }
    public enum TipStyleNode { Hide }
}
