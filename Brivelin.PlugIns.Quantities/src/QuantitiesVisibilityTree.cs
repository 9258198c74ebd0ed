/*
 * Shows a list of quantity visibilities as a checkbox tree. Each visibility becomes a leaf under a
 * root group node chosen by its GroupIndex, and under a grouping node per base object name and
 * type when it has a name. Assigning Visibilities copies the list, builds the nodes and sets their
 * check marks from each Visible flag. A user check is pushed to all descendants, ancestors are
 * recomputed, and every leaf's Checked is written back into the visibility in its Tag.
 * VisibilitiesChanged is raised when the list then differs from a copy taken before. The shared
 * m_bSkipCheck flag keeps these programmatic check changes from re-entering that handling.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

namespace Brivelin.PlugIns.Quantities {
	/// <summary>
	/// Provides a tree view control which represents one or more visibilities
	/// </summary>
	[ToolboxItem(true)]
	public class QuantitiesVisibilityTree : TreeView {
		/// <summary>
		/// Set while the code itself changes Checked, so the AfterCheck raised for each of those
		/// changes returns early instead of cascading again.
		/// </summary>
		private bool m_bSkipCheck;

		private EventHandler m_visibilityChanged;

		/// <summary>
		/// The control's own copy; leaf Tags reference its items, so ApplyTreeToVisibilities
		/// updates this list in place.
		/// </summary>
		private QuantitiesVisibilityCollList m_list = new QuantitiesVisibilityCollList();

		private StringCollection m_groupNames = new StringCollection();

		/// <summary>
		/// Holds the index returned by Add for the group name, which is also the position of that
		/// group's root node built by FillTree.
		/// </summary>
		private int m_elementGroupIndex = -1;

		private int m_roomGroupIndex = -1;

		public QuantitiesVisibilityTree() {
			CheckBoxes = true;
			m_elementGroupIndex = m_groupNames.Add(ResourceHelper.GetString("strGroupNameElements"));
			m_roomGroupIndex = m_groupNames.Add(ResourceHelper.GetString("strGroupNameRooms"));
		}

		/// <summary>
		/// Occurs when the checked-state of an item changed.
		/// </summary>
		[Category("QuantitiesVisibilityTree")]
		[Description("Occurs when the checked-state of an item changed.")]
		public event EventHandler VisibilitiesChanged {
			add		{	m_visibilityChanged += value;	}
			remove	{	m_visibilityChanged -= value;	}
		}

		/// <summary>
		/// Gets or sets the QuantitiesVisibilityCollList to show in the tree
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public QuantitiesVisibilityCollList Visibilities {
			get	{	return m_list;	}
			set {
				// A null value only removes the nodes; m_list keeps its previous contents.
				if(value == null) {
					Nodes.Clear();
				}
				else {
					m_list = value.Copy();
					FillTree();
					UpdateCheckStateImages();
				}
			}
		}

		private void FillTree() {
			Nodes.Clear();

			foreach(string groupName in m_groupNames) {
				Nodes.Add(groupName);
			}

			foreach(QuantitiesVisibility visibility in m_list) {
				// Visibilities whose GroupIndex falls outside the root nodes are left out of the
				// tree.
				if(	((visibility.GroupIndex >= 0) && (visibility.GroupIndex < Nodes.Count))) {
					TreeNode groupingNode = GetGroupingNode(Nodes[visibility.GroupIndex].Nodes, visibility.BaseObjectName, visibility.BaseObjectType);
					// GetGroupingNode gives null only for a null or empty BaseObjectName; such
					// leaves hang directly under the root group.
					if(groupingNode != null) {
						TreeNode childNode = CreateNode(visibility.SubTypeName, visibility);
						groupingNode.Nodes.Add(childNode);
					}
					else {
						TreeNode leafNode = CreateNode(visibility.SubTypeName, visibility);
						Nodes[visibility.GroupIndex].Nodes.Add(leafNode);
					}
				}
			}
			// With the two group names added in the constructor there are two roots, so the second
			// one is expanded.
			if(Nodes.Count > 1) {
				Nodes[1].Expand();
			}
			else {
				ExpandAll();
			}
		}

		private void UpdateCheckStateImages() {
			m_bSkipCheck = true;
			ApplyVisibilitiesToTree(Nodes);
			m_bSkipCheck = false;
		}

		protected override void OnAfterCheck(TreeViewEventArgs e) {
			base.OnAfterCheck(e);

			// Base is called first, so AfterCheck subscribers also see the changes suppressed
			// here.
			if(m_bSkipCheck == true) return;

			m_bSkipCheck = true;

			// set also to all clidren the new state
			SetCheckedState(e.Node.Nodes, e.Node.Checked);
			// check back if childs entry should checked
			CheckParents(e.Node.Parent);

			m_bSkipCheck = false;

			// Runs after the flag is cleared and the cascade is done, so the list receives the
			// final states. For example, unchecking the only checked leaf under a grouping node
			// unchecks that node too, and its root unless another descendant is checked.
			ModifyList(e);
		}

		protected virtual void FireVisibilitiesChanged(EventArgs e) {
			if(m_visibilityChanged != null) {
				m_visibilityChanged(this, e);
			}
		}

		private void ModifyList(TreeViewEventArgs e) {
			QuantitiesVisibilityCollList previousList = m_list.Copy();
			ApplyTreeToVisibilities(Nodes);
			// Compared element by element with !=; a null list or a differing count counts as
			// changed.
			if(!Equals(m_list, previousList)) {
				FireVisibilitiesChanged(e);
			}
		}

		private static TreeNode CreateNode(string text, QuantitiesVisibility visibility) {
			TreeNode ret = new TreeNode(text);
			ret.Name = visibility.VisibilityID;
			ret.Tag = visibility;
			return ret;
		}

		/// <summary>
		/// Grouping nodes carry a Type in Tag, while leaves carry a QuantitiesVisibility; leaves
		/// at this level are skipped when looking for a grouping node.
		/// </summary>
		private static TreeNode GetGroupingNode(TreeNodeCollection coll, string name, System.Type baseObjectType) {
			if(string.IsNullOrEmpty(name)) return null;
			foreach(TreeNode node in coll) {
				if((	string.Compare(node.Text, name, false) == 0) &&
						!(node.Tag is QuantitiesVisibility) &&
						((System.Type)node.Tag == baseObjectType)) {
					return node;
				}
			}
			// With no matching node, a new grouping node tagged with the type is appended and
			// returned, so later visibilities with the same name and type join it.
			TreeNode newNode = new TreeNode(name);
			newNode.Name = name;
			newNode.Tag = baseObjectType;
			coll.Add(newNode);
			return newNode;
		}

		private static bool CheckExistenceOfCheckedNode(TreeNodeCollection coll) {
			foreach(TreeNode node in coll) {
				if(node.Checked == true) {
					return true;
				}
				if(CheckExistenceOfCheckedNode(node.Nodes) == true) {
					return true;
				}
			}
			return false;
		}

		private static void SetCheckedState(TreeNodeCollection coll, bool bIsChecked) {
			foreach(TreeNode node in coll) {
				node.Checked = bIsChecked;
				SetCheckedState(node.Nodes, bIsChecked);
			}
		}

		private static void CheckParents(TreeNode node) {
			if(node == null) return;

			// A parent stays checked while any descendant at any depth is checked.
			node.Checked = CheckExistenceOfCheckedNode(node.Nodes);
			if(node.Parent != null) {
				CheckParents(node.Parent);
			}
		}

		private static void ApplyVisibilitiesToTree(TreeNodeCollection coll) {
			QuantitiesVisibility visibility;
			foreach(TreeNode node in coll) {
				ApplyVisibilitiesToTree(node.Nodes);
				visibility = node.Tag as QuantitiesVisibility;
				if(visibility != null) {
					node.Checked = visibility.Visible;
				}
				else {
					// Nodes without a visibility (groups) are set from their descendants'
					// Checked state after those descendants are updated, so a group reflects the
					// current state of its children.
					node.Checked = CheckExistenceOfCheckedNode(node.Nodes);
				}
			}
		}

		private static void ApplyTreeToVisibilities(TreeNodeCollection coll) {
			QuantitiesVisibility visibility;
			foreach(TreeNode node in coll) {
				visibility = node.Tag as QuantitiesVisibility;
				if(visibility != null) {
					// Only leaves carry a visibility; the Checked state of group nodes is not
					// stored in the list.
					visibility.Visible = node.Checked;
				}
				ApplyTreeToVisibilities(node.Nodes);
			}
		}

		private static bool Equals(QuantitiesVisibilityCollList collLeft, QuantitiesVisibilityCollList collRight) {
			if(collLeft == null || collRight == null) return false;
			if(collLeft.Count != collRight.Count) return false;
			for(int i = 0; i < collLeft.Count; ++i) {
				if(collRight[i] != collLeft[i]) {
					return false;
				}
			}
			return true;
		}
	} // QuantitiesVisibilityTree
} // Brivelin.PlugIns.Quantities
