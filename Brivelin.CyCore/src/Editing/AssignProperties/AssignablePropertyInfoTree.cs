/*
 * Shows an AssignablePropertyInfo tree as a checkbox TreeView and keeps the check marks and the
 * nodes' Chosen flags in step. Setting PropertyInfo builds one tree node per info node, tagged
 * with that info, and then loads the check boxes from Chosen. When the user checks or unchecks a
 * node, the change spreads down to all descendants and up through the ancestors, then the Chosen
 * flags are written back from the boxes and PropertyInfoChanged is raised. The internalOperation
 * flag keeps those programmatic check changes from re-entering that logic.
 */
namespace Brivelin.CyCore.Editing.AssignProperties
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	[ToolboxItem(true)]
	public class AssignablePropertyInfoTree : TreeView
	{
		#region Private Data Members
		private AssignablePropertyInfo propertyInfo;
		/// <summary>
		/// True while the control sets check boxes itself, so OnAfterCheck ignores the AfterCheck
		/// events those changes raise.
		/// </summary>
		private bool internalOperation;
		private EventHandler handler;
		#endregion

		#region Public AssignablePropertyInfoTree()
		public AssignablePropertyInfoTree()
		{
			CheckBoxes = true;
		}
		#endregion

		#region Public events
		/// <summary>
		/// Occurs when the checked-state of an item changed.
		/// </summary>
		[Description("Occurs when the checked-state of an item changed.")]
		[Category("AssignablePropertyInfoTree")]
		public event EventHandler PropertyInfoChanged
		{
			add { this.handler = (EventHandler)System.Delegate.Combine(this.handler, value); }
			remove { this.handler = (EventHandler)System.Delegate.Remove(this.handler, value); }
		}
		#endregion

		#region Public Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public AssignablePropertyInfo PropertyInfo
		{
			get
			{
				return this.propertyInfo;
			}
			set
			{
				if (value == null)
				{
					Nodes.Clear();
				}
				else
				{
					this.propertyInfo = value;
					FillTree();
					UpdateTree();
				}
			}
		}
		#endregion

		#region Protected Methods
		protected override void OnAfterCheck(TreeViewEventArgs e)
		{
			base.OnAfterCheck (e);
			if (internalOperation)
			{
				return;
			}
			internalOperation = true;

			// Example: unchecking the only checked child of a node unchecks the child's subtree
			// and then that node, because none of its descendants is checked any more; checking
			// any node re-checks every ancestor.
			SetSubNodesChecked(e.Node.Nodes, e.Node.Checked);
			SetParentNodesChecked(e.Node.Parent);

			internalOperation = false;

			// Runs after the flag is cleared, so PropertyInfoChanged handlers see the updated
			// Chosen flags.
			OnSelectedNodeChanged(e);
		}
 
		/// <summary>
		/// Raises the <see cref="PropertyInfoChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void FirePropertyInfoChanged(System.EventArgs e)
		{
			if (this.handler != null)
			{
				this.handler(this, e);
			}
		} 
		#endregion

		#region Private Methods
		private void FillTree()
		{
			Nodes.Clear();

			FillTreeNodes(propertyInfo, Nodes);

			// Expands the root and its first child so that two levels below the root are visible
			// at once.
			if (Nodes.Count > 0)
			{
				Nodes[0].Expand();
				if (Nodes[0].FirstNode != null)
				{
					Nodes[0].FirstNode.Expand();
				}
			}
		}
		private void UpdateTree()
		{
			// Stops OnAfterCheck from cascading while the boxes are loaded from the Chosen flags.
			internalOperation = true;
			UpdateCheckBoxes(Nodes);
			internalOperation = false;
		}
		private void OnSelectedNodeChanged(TreeViewEventArgs e)
		{
			UpdateStructure(Nodes);

			FirePropertyInfoChanged(e);
		}
		private static void FillTreeNodes(AssignablePropertyInfo myProperty, TreeNodeCollection rootNode)
		{
			if (myProperty == null)
			{
				return;
			}
			TreeNode node = new TreeNode(myProperty.Description);
			node.Name = myProperty.Description;
			node.Tag = myProperty;
			rootNode.Add(node);

			foreach (AssignablePropertyInfo child in myProperty.Children)
			{
				FillTreeNodes(child, node.Nodes);
			}
		}
		private static bool IsAnyNodeChecked(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Checked)
				{
					return true;
				}
				if (IsAnyNodeChecked(node.Nodes))
				{
					return true;
				}
			}
			return false;
		}
		private static void SetSubNodesChecked(TreeNodeCollection nodes, bool check)
		{
			foreach (TreeNode node in nodes)
			{
				node.Checked = check;
				SetSubNodesChecked(node.Nodes, check);
			}
		}
		private static void SetParentNodesChecked(TreeNode node)
		{
			if (node == null)
			{
				return;
			}
			// A node is checked exactly when at least one node anywhere below it is checked.
			node.Checked = IsAnyNodeChecked(node.Nodes);

			if (node.Parent != null)
			{
				SetParentNodesChecked(node.Parent);
			}
		}
		private static void UpdateCheckBoxes(TreeNodeCollection nodes)
		{
			AssignablePropertyInfo propInfo;
			foreach (TreeNode node in nodes)
			{
				propInfo = (node.Tag as AssignablePropertyInfo);
				if (propInfo != null)
				{
					node.Checked = propInfo.Chosen;
				}
				else
				{
					// A node without an info tag takes its state from its descendants.
					node.Checked = IsAnyNodeChecked(node.Nodes);
				}
				UpdateCheckBoxes(node.Nodes);
			}
		}
		private static void UpdateStructure(TreeNodeCollection nodes)
		{
			AssignablePropertyInfo propInfo;
			foreach (TreeNode node in nodes)
			{
				propInfo = (node.Tag as AssignablePropertyInfo);
				if (propInfo != null)
				{
					// Copies each tagged node's check state into Chosen so the info tree matches
					// the boxes.
					propInfo.Chosen = node.Checked;
				}
				UpdateStructure(node.Nodes);
			}
		}
		#endregion
	}
}
