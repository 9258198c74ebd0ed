using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Controls;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Controls
{
	/// <summary>
	/// Tree of the registered object categories with a check box per object type (and, if wanted,
	/// per visibility sub type). It is used to choose object types: selectable, visible, or the
	/// types a tool or wizard works on.
	/// </summary>
	public class CategoriesTree : CyTreeView
	{
		private Categories supportedCategories;
		private TypeList checkedTypes = new TypeList();
		private VisibilitySubTypeList checkedSubTypes = new VisibilitySubTypeList();
		private bool showVisibilitySubTypes;
		private int updating;

		/// <summary>Raised when the user checks or unchecks a node, or a Select... method changes the checks.</summary>
		public event EventHandler CheckedTypesChanged;

		/// <summary>The categories shown; the application's categories when none are set.</summary>
		public Categories SupportedCategories
		{
			get { return supportedCategories ?? Application.Categories; }
			set { supportedCategories = value; Rebuild(); }
		}

		/// <summary>Whether the visibility sub types are shown below their object types.</summary>
		public bool ShowVisibilitySubTypes
		{
			get { return showVisibilitySubTypes; }
			set { showVisibilitySubTypes = value; Rebuild(); }
		}

		/// <summary>The checked object types.</summary>
		public TypeList CheckedTypes
		{
			get
			{
				TypeList types = new TypeList();
				types.IsUnique = true;
				ForEachTypeNode(Nodes, node => { if (node.Checked) types.Add((Type)node.Tag); });
				return types;
			}
			set
			{
				// The list handed in is kept and follows the checks: the selection settings and the
				// type wizard page hand in their data's own list and read nothing back.
				checkedTypes = value ?? new TypeList();
				Rebuild();
			}
		}

		/// <summary>The checked visibility sub types, one entry per object type that has sub types.</summary>
		public VisibilitySubTypeList CheckedSubTypes
		{
			get
			{
				VisibilitySubTypeList subTypes = new VisibilitySubTypeList();
				ForEachTypeNode(Nodes, node =>
				{
					if (node.Nodes.Count == 0) return;
					VisibilitySubType subType = new VisibilitySubType((Type)node.Tag, node.Nodes.Count);
					for (int i = 0; i < node.Nodes.Count; i++) subType.Flags[i] = node.Nodes[i].Checked;
					subTypes.Add(subType);
				});
				return subTypes;
			}
			set
			{
				checkedSubTypes = value == null ? new VisibilitySubTypeList() : (VisibilitySubTypeList)value.Clone();
				Rebuild();
			}
		}

		public void BeginTreeUpdate() { updating++; BeginUpdate(); }

		public void EndTreeUpdate() { EndUpdate(); updating--; }

		public void SelectAll() { SetChecks(node => true); }

		public void SelectNone() { SetChecks(node => false); }

		public void SelectionInvert() { SetChecks(node => !node.Checked); }

		protected override void OnAfterCheck(TreeViewEventArgs e)
		{
			base.OnAfterCheck(e);
			if (updating == 0 && e.Action != TreeViewAction.Unknown) OnCheckedTypesChanged();
		}

		private void OnCheckedTypesChanged()
		{
			ForEachTypeNode(Nodes, node =>
			{
				if (!node.Checked) checkedTypes.Remove((Type)node.Tag);
				else if (!checkedTypes.Contains((Type)node.Tag)) checkedTypes.Add((Type)node.Tag);
			});
			if (CheckedTypesChanged != null) CheckedTypesChanged(this, EventArgs.Empty);
		}

		private void SetChecks(Func<TreeNode, bool> check)
		{
			BeginTreeUpdate();
			try
			{
				ForEachTypeNode(Nodes, node =>
				{
					node.Checked = check(node);
					foreach (TreeNode subNode in node.Nodes) subNode.Checked = check(subNode);
				});
				InitializeCheckStates();
			}
			finally
			{
				EndTreeUpdate();
			}
			OnCheckedTypesChanged();
		}

		private void Rebuild()
		{
			BeginTreeUpdate();
			try
			{
				Nodes.Clear();
				SupportedCategories.PopulateTree(this, checkedTypes, checkedSubTypes, showVisibilitySubTypes);
			}
			finally
			{
				EndTreeUpdate();
			}
		}

		/// <summary>Visits the object type nodes (those tagged with a Type) below a node collection.</summary>
		private static void ForEachTypeNode(TreeNodeCollection nodes, Action<TreeNode> action)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Tag is Type) action(node);
				else ForEachTypeNode(node.Nodes, action);
			}
		}
	}
}
