/*
 * Clears the TreeView and rebuilds it by calling MakeNode recursively from the tree's root. The
 * with... flags are read only while it fills, so changing one takes effect at the next
 * FillTreeView.
 */
using System;
using System.Windows.Forms;

namespace Brivelin.CyNcStruct
{
	/// <summary>
	/// Shows an NcTree in a TreeView: one tree node per NcNode, and below it, as chosen by the
	/// with... flags, its parameters, movements, attributes and solid elements.
	/// </summary>
	public class NcTreeView
	{
		private readonly TreeView view;
		private readonly NcTree tree;

		public bool withParameter = true;
		public bool withMovements;
		public bool withAttributs;
		public bool withSolids = true;
		public bool withMachineNumber;
		public bool withLayerNumber;
		public bool withJoints = true;
		public bool withRootNode = true;

		public NcTreeView(TreeView view, NcTree tree)
		{
			this.view = view;
			this.tree = tree;
		}

		/// <summary>Fills the view anew from the tree.</summary>
		public void FillTreeView()
		{
			// EndUpdate sits in the finally block, so the view redraws even when a null tree
			// returns early.
			view.BeginUpdate();
			try
			{
				view.Nodes.Clear();
				if (tree == null)
					return;
				if (withRootNode)
				{
					view.Nodes.Add(MakeNode(tree.Root));
				}
				else
				{
					// Without the root item, the root's NcNode children become the top-level
					// items, and its other clients are skipped.
					foreach (NcBaseObj client in tree.Root.Clients)
					{
						if (client is NcNode)
							view.Nodes.Add(MakeNode((NcNode)client));
					}
				}
				view.ExpandAll();
			}
			finally
			{
				view.EndUpdate();
			}
		}

		private TreeNode MakeNode(NcNode node)
		{
			string text = node.Name;
			// Either flag adds the type code Typ, and it shows once even when both are set.
			if (withMachineNumber || withLayerNumber)
				text += " [" + node.Typ + "]";
			TreeNode item = new TreeNode(text);
			// Tag holds the NcNode, so a selected item leads back to its node.
			item.Tag = node;
			if (withParameter)
			{
				foreach (NcPara p in node.Parameter)
					item.Nodes.Add(p.mName + " = " + p.mVal.dVal + (p.mVal.cVal.Length > 0 ? " (" + p.mVal.cVal + ")" : ""));
			}
			if (withMovements)
			{
				foreach (NcMovementBase m in node.Movements)
					item.Nodes.Add(m.GetType().Name + " (" + m.dValX + "; " + m.dValY + "; " + m.dValZ + ")");
			}
			if (withAttributs)
			{
				foreach (NcAttribute a in node.Attributes)
					item.Nodes.Add(a.mName + " = " + a.mVal);
			}
			if (withSolids)
			{
				foreach (NcBaseObj s in node.Solids)
					item.Nodes.Add(s.Name + " (" + s.GetType().Name + ")");
			}
			foreach (NcBaseObj client in node.Clients)
			{
				NcNode child = client as NcNode;
				// With withJoints false, children whose operation is eDifference are hidden, along
				// with their whole subtrees.
				if (child != null && (withJoints || !(child.BooleanOperation == eBooleanOperation.eDifference)))
					item.Nodes.Add(MakeNode(child));
			}
			return item;
		}
	}
}
