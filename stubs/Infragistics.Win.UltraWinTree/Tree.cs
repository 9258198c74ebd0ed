// Stand-in for Infragistics.Win.UltraWinTree (Infragistics Windows Forms): the tree built on the Windows Forms
// TreeView; nodes have keys, check states and per-node settings, and the tree keeps a list of selected nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Imitates the Infragistics tree on top of the Windows Forms TreeView: nodes are TreeNode
    /// subclasses keyed by Name, the node collections wrap TreeNodeCollection, and the tree turns
    /// TreeView selection, label-edit, expand, collapse and check events into its own events.
    /// Several look settings are only stored and never drawn, and finding the element at a point
    /// rests on TreeView hit testing.
    /// </summary>
    public enum AllowCellEdit { Default, Disallow, DisallowEditing, Full, ReadOnly }
    public enum NodeDoubleClickAction { Default, None, ToggleExpansion }
    public enum NodeStyle { Default, Standard, CheckBox, CheckBoxTriState, OptionButton, Synchronized }
    public enum ExpandAllType { Always }
    public enum ShowExpansionIndicator { Default, Always, Never, CheckOnExpand, CheckOnDisplay }

    /// <summary>Settings of the whole tree or of one node.</summary>
    public class Override
    {
        public NodeStyle NodeStyle { get; set; }
        public NodeDoubleClickAction NodeDoubleClickAction { get; set; }
        public DefaultableBoolean LabelEdit { get; set; }
        public ShowExpansionIndicator ShowExpansionIndicator { get; set; }
        /// <summary>
        /// In this stub the node and selected-node appearances are only stored and never painted,
        /// while Infragistics draws nodes with them.
        /// </summary>
        public Appearance NodeAppearance { get; set; } = new Appearance();
        public Appearance SelectedNodeAppearance { get; set; } = new Appearance();
    }

    public class UltraTreeColumnSet
    {
        public AllowCellEdit AllowCellEdit { get; set; }
        public string Key { get; set; }
    }

    public class UltraTreeColumnSettings
    {
        public AllowCellEdit AllowCellEdit { get; set; }
        public UltraTreeColumnSet RootColumnSet { get; set; }
    }

    /// <summary>Nodes of a tree or of a node; the Windows Forms nodes of the same level.</summary>
    public class TreeNodesCollection : IEnumerable
    {
        private readonly TreeNodeCollection nodes;
        internal TreeNodesCollection(TreeNodeCollection nodes) { this.nodes = nodes; }
        public int Count => nodes.Count;
        public UltraTreeNode this[int index] => (UltraTreeNode)nodes[index];
        public UltraTreeNode this[string key] => (UltraTreeNode)nodes[key];
        public UltraTreeNode Add() => Add(new UltraTreeNode());
        public UltraTreeNode Add(string text) => Add(new UltraTreeNode(null, text));
        public UltraTreeNode Add(string key, string text) => Add(new UltraTreeNode(key, text));
        public UltraTreeNode Add(UltraTreeNode node) { nodes.Add(node); node.ApplyOverride(); return node; }
        public void AddRange(UltraTreeNode[] items) { foreach (var n in items) Add(n); }
        public UltraTreeNode Insert(int index, string key, string text) => Insert(index, new UltraTreeNode(key, text));
        public UltraTreeNode Insert(int index, UltraTreeNode node) { nodes.Insert(index, node); node.ApplyOverride(); return node; }
        public void Remove(UltraTreeNode node) => Removing(() => nodes.Remove(node));
        public void RemoveAt(int index) => Removing(() => nodes.RemoveAt(index));
        public void Clear() => Removing(nodes.Clear);
        /// <summary>Windows Forms moves the selection off removed nodes; the tree reports only selections made, not these.</summary>
        private void Removing(Action remove)
        {
            var tree = nodes.Count > 0 ? nodes[0].TreeView as UltraTree : null;
            if (tree != null) tree.removing++;
            try { remove(); } finally { if (tree != null) tree.removing--; }
        }
        public int IndexOf(UltraTreeNode node) => nodes.IndexOf(node);
        public int IndexOf(string key) => nodes.IndexOfKey(key);
        public bool Contains(UltraTreeNode node) => nodes.Contains(node);
        public bool Exists(string key) => nodes.ContainsKey(key);
        public UltraTreeNode[] Find(string key, bool searchAllChildren) => Array.ConvertAll(nodes.Find(key, searchAllChildren), n => (UltraTreeNode)n);
        public IEnumerator GetEnumerator() => nodes.GetEnumerator();
    }

    public class UltraTreeNode : TreeNode
    {
        private Override nodeOverride;
        private bool enabled = true;
        public UltraTreeNode() { }
        /// <summary>A node made from its key alone shows the key (the address search finds its nodes' keys by their texts).</summary>
        public UltraTreeNode(string key) : base(key) { Name = key ?? ""; }
        public UltraTreeNode(string key, string text) : base(text) { Name = key ?? ""; }

        public string Key { get => Name; set => Name = value; }
        public new TreeNodesCollection Nodes => new TreeNodesCollection(base.Nodes);
        public new UltraTreeNode Parent => base.Parent as UltraTreeNode;
        public UltraTree Control => TreeView as UltraTree;
        public bool HasNodes => base.Nodes.Count > 0;
        public int Level => base.Level;
        public Override Override => nodeOverride ?? (nodeOverride = new Override());
        /// <summary>Images shown left of the text; the first one is the node's image.</summary>
        public List<object> LeftImages { get; } = new List<object>();
        /// <summary>
        /// In this stub Visible only stores the flag, so a node set to false still shows, unlike
        /// Infragistics, which hides the node.
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Indeterminate is stored as checked here and read back as Checked, unlike Infragistics,
        /// whose tri-state nodes keep Indeterminate.
        /// </summary>
        public CheckState CheckedState
        {
            get => Checked ? CheckState.Checked : CheckState.Unchecked;
            // A node given the check box style before its state shows the tree's check boxes.
            set { ApplyOverride(); Checked = value != CheckState.Unchecked; }
        }
        public bool Enabled { get => enabled; set { enabled = value; ForeColor = value ? Color.Empty : SystemColors.GrayText; } }
        public bool Expanded { get => IsExpanded; set { if (value) Expand(); else Collapse(); } }
        public bool Selected
        {
            get => Control?.SelectedNodes.Contains(this) == true;
            set { var t = Control; if (t == null) return; if (value) { if (!t.SelectedNodes.Contains(this)) t.SelectedNodes.Add(this); t.SelectedNode = this; } else t.SelectedNodes.Remove(this); }
        }
        public void ExpandAll(ExpandAllType type) => ExpandAll();
        public void CollapseAll() => Collapse(false);

        /// <summary>A node with a check box style makes the tree show check boxes.</summary>
        internal void ApplyOverride()
        {
            if (nodeOverride != null && Control != null && (nodeOverride.NodeStyle == NodeStyle.CheckBox || nodeOverride.NodeStyle == NodeStyle.CheckBoxTriState)) Control.CheckBoxes = true;
            foreach (TreeNode n in base.Nodes) (n as UltraTreeNode)?.ApplyOverride();
        }
    }

    public class SelectedNodesCollection : List<UltraTreeNode>
    {
        public new void Clear() { foreach (var n in this) n.BackColor = Color.Empty; base.Clear(); }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; }
    }
    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; }
    }
    public class BeforeSelectEventArgs : CancelEventArgs
    {
        public BeforeSelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; }
    }
    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
    public delegate void BeforeNodeSelectEventHandler(object sender, BeforeSelectEventArgs e);

    /// <summary>The tree's main UI element: a node's element holds the node's client area.</summary>
    public class UltraTreeUIElement : UIElement
    {
        private readonly UltraTree tree;
        internal UltraTreeUIElement(UltraTree tree) : base(null, tree.ClientRectangle) { this.tree = tree; }
        public override UIElement ElementFromPoint(Point point)
        {
            var info = tree.HitTest(point);
            if (info.Node == null) return this;
            if (info.Location == TreeViewHitTestLocations.PlusMinus) return new ExpansionIndicatorUIElement(this, info.Node.Bounds);
            return new NodeClientAreaUIElement(this, info.Node.Bounds);
        }
    }
    public class NodeClientAreaUIElement : UIElement { public NodeClientAreaUIElement(UIElement parent, Rectangle rect) : base(parent, rect) { } }
    public class ExpansionIndicatorUIElement : UIElement { public ExpansionIndicatorUIElement(UIElement parent, Rectangle rect) : base(parent, rect) { } }

    public class UltraTree : TreeView, ISupportInitialize
    {
        /// <summary>Ends an update; with refresh true the tree is drawn again at once.</summary>
        public void EndUpdate(bool refresh)
        {
            EndUpdate();
            if (refresh)
                Refresh();
        }

        private Override treeOverride = new Override();
        private bool raising;

        public UltraTree() { HideSelection = false; }

        public new TreeNodesCollection Nodes => new TreeNodesCollection(base.Nodes);
        /// <summary>
        /// Only this setter copies NodeStyle and LabelEdit onto the TreeView, so later changes to
        /// the returned Override's properties don't reach the tree in this stub, whereas
        /// Infragistics follows them as they change.
        /// </summary>
        public Override Override { get => treeOverride; set { treeOverride = value ?? new Override(); if (treeOverride.NodeStyle == NodeStyle.CheckBox || treeOverride.NodeStyle == NodeStyle.CheckBoxTriState) CheckBoxes = true; LabelEdit = treeOverride.LabelEdit == DefaultableBoolean.True; } }
        public SelectedNodesCollection SelectedNodes { get; } = new SelectedNodesCollection();
        public UltraTreeColumnSettings ColumnSettings { get; } = new UltraTreeColumnSettings();
        public UIElement UIElement => new UltraTreeUIElement(this);
        /// <summary>
        /// Appearance, BorderStyle and UseOsThemes are only stored in this stub and don't change
        /// how the tree looks, unlike Infragistics.
        /// </summary>
        public Appearance Appearance { get; set; } = new Appearance();
        public new UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public ImageList ImageListSmall { get => ImageList; set => ImageList = value; }

        public UltraTreeNode ActiveNode { get => SelectedNode as UltraTreeNode; set => SelectedNode = value; }
        public UltraTreeNode GetNodeFromPoint(Point point) => GetNodeAt(point) as UltraTreeNode;
        public void ExpandAll(ExpandAllType type) => ExpandAll();

        public new event AfterNodeSelectEventHandler AfterSelect;
        public new event BeforeNodeSelectEventHandler BeforeSelect;
        public new event AfterNodeChangedEventHandler AfterLabelEdit;
        public new event AfterNodeChangedEventHandler AfterExpand;
        public new event AfterNodeChangedEventHandler AfterCollapse;
        public new event AfterNodeChangedEventHandler AfterCheck;

        /// <summary>Selection: a click selects the node; with Ctrl held it is added to or removed from the selection.</summary>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            if (removing > 0) return;
            var next = new SelectedNodesCollection();
            var node = e.Node as UltraTreeNode;
            if ((ModifierKeys & Keys.Control) == Keys.Control) next.AddRange(SelectedNodes);
            if (node != null) { if (next.Contains(node) && next.Count > 1) next.Remove(node); else if (!next.Contains(node)) next.Add(node); }
            var args = new BeforeSelectEventArgs(next);
            BeforeSelect?.Invoke(this, args);
            e.Cancel = args.Cancel;
            if (!args.Cancel) pendingSelection = next;
        }
        private SelectedNodesCollection pendingSelection;
        internal int removing;

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (removing > 0) { SelectedNodes.Clear(); return; }
            var next = pendingSelection ?? new SelectedNodesCollection { e.Node as UltraTreeNode };
            pendingSelection = null;
            SelectedNodes.Clear();
            SelectedNodes.AddRange(next);
            foreach (var n in SelectedNodes) if (n != SelectedNode) n.BackColor = SystemColors.Highlight;
            AfterSelect?.Invoke(this, new SelectEventArgs(SelectedNodes));
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            if (e.CancelEdit || e.Label == null) return;
            e.Node.Text = e.Label;
            AfterLabelEdit?.Invoke(this, new NodeEventArgs(e.Node as UltraTreeNode));
        }
        protected override void OnAfterExpand(TreeViewEventArgs e) { base.OnAfterExpand(e); AfterExpand?.Invoke(this, new NodeEventArgs(e.Node as UltraTreeNode)); }
        protected override void OnAfterCollapse(TreeViewEventArgs e) { base.OnAfterCollapse(e); AfterCollapse?.Invoke(this, new NodeEventArgs(e.Node as UltraTreeNode)); }
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (raising) return;
            raising = true;
            try { AfterCheck?.Invoke(this, new NodeEventArgs(e.Node as UltraTreeNode)); } finally { raising = false; }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
