using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// A tree view whose check boxes can work as extended check boxes: checking a node checks or
    /// unchecks all nodes below it, and a node with children is checked while any child is.
    /// </summary>
    public class CyTreeView : TreeView
    {
        private bool extendedCheckBoxes;
        private int settingChecks;

        /// <summary>Shows check boxes that follow the rule above.</summary>
        [DefaultValue(false), Category("Behavior")]
        public bool ExtendedCheckBoxes
        {
            get { return extendedCheckBoxes; }
            set { extendedCheckBoxes = value; if (value) CheckBoxes = true; }
        }

        /// <summary>
        /// Sets the check state of every node with children from its children; call it after the
        /// nodes are added or their checks set in code.
        /// </summary>
        public void InitializeCheckStates()
        {
            settingChecks++;
            try { foreach (TreeNode node in Nodes) UpdateFromChildren(node); }
            finally { settingChecks--; }
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (extendedCheckBoxes && settingChecks == 0 && e.Action != TreeViewAction.Unknown)
            {
                settingChecks++;
                try
                {
                    SetChildren(e.Node, e.Node.Checked);
                    for (TreeNode parent = e.Node.Parent; parent != null; parent = parent.Parent)
                        parent.Checked = AnyChildChecked(parent);
                }
                finally { settingChecks--; }
            }
            base.OnAfterCheck(e);
        }

        private static bool UpdateFromChildren(TreeNode node)
        {
            if (node.Nodes.Count == 0) return node.Checked;
            bool any = false;
            foreach (TreeNode child in node.Nodes) any |= UpdateFromChildren(child);
            node.Checked = any;
            return any;
        }

        private static bool AnyChildChecked(TreeNode node)
        {
            foreach (TreeNode child in node.Nodes) if (child.Checked) return true;
            return false;
        }

        private static void SetChildren(TreeNode node, bool check)
        {
            foreach (TreeNode child in node.Nodes) { child.Checked = check; SetChildren(child, check); }
        }
    }
}
