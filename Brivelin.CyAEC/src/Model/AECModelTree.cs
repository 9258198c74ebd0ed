using System;
using System.Windows.Forms;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// The buildings of a document with their stories as a tree; with check boxes, the checked
	/// stories and buildings are the checked items.
	/// </summary>
	public class AECModelTree : TreeView
	{
		private Document document;
		private bool updating;

		/// <summary>
		/// Raised when the user checks or unchecks a node.
		/// </summary>
		public event EventHandler CheckedItemsChanged;

		/// <summary>
		/// The document whose model is shown; null shows nothing.
		/// </summary>
		public Document Document
		{
			get { return document; }
			set
			{
				document = value;
				UpdateTree();
			}
		}

		/// <summary>
		/// The checked nodes; setting it checks those nodes (null or empty unchecks all).
		/// </summary>
		public AECModelNodeList CheckedItems
		{
			get
			{
				AECModelNodeList list = new AECModelNodeList();
				foreach (TreeNode node in Nodes)
					CollectChecked(node, list);
				return list;
			}
			set
			{
				updating = true;
				try
				{
					foreach (TreeNode node in Nodes)
						SetChecked(node, value);
				}
				finally
				{
					updating = false;
				}
			}
		}

		/// <summary>
		/// Builds the tree anew from the document's model; checked nodes that are still there stay
		/// checked.
		/// </summary>
		public void UpdateTree()
		{
			AECModelNodeList checkedItems = CheckedItems;
			BeginUpdate();
			try
			{
				Nodes.Clear();
				BEnvironment env = document != null ? AECManager.GetEnvironment(document) : null;
				if (env == null)
					return;
				foreach (BBuilding building in env.Buildings)
				{
					TreeNode buildingNode = new TreeNode(building.Props.ObjectName);
					buildingNode.Tag = building;
					foreach (BStory story in building.Stories)
					{
						TreeNode storyNode = new TreeNode(story.Props.ObjectName);
						storyNode.Tag = story;
						buildingNode.Nodes.Add(storyNode);
					}
					Nodes.Add(buildingNode);
				}
				ExpandAll();
			}
			finally
			{
				EndUpdate();
			}
			CheckedItems = checkedItems;
		}

		protected override void OnAfterCheck(TreeViewEventArgs e)
		{
			base.OnAfterCheck(e);
			if (updating)
				return;
			// Checking a building checks its stories with it.
			updating = true;
			try
			{
				foreach (TreeNode child in e.Node.Nodes)
					child.Checked = e.Node.Checked;
			}
			finally
			{
				updating = false;
			}
			if (CheckedItemsChanged != null)
				CheckedItemsChanged(this, EventArgs.Empty);
		}

		private static void CollectChecked(TreeNode node, AECModelNodeList list)
		{
			IAECModelNode modelNode = node.Tag as IAECModelNode;
			if (node.Checked && modelNode != null)
				list.Add(modelNode);
			foreach (TreeNode child in node.Nodes)
				CollectChecked(child, list);
		}

		private static void SetChecked(TreeNode node, AECModelNodeList items)
		{
			node.Checked = items != null && items.Contains(node.Tag as IAECModelNode);
			foreach (TreeNode child in node.Nodes)
				SetChecked(child, items);
		}
	}
}
