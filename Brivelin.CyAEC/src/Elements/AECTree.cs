using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// The kind of change an element tree goes through; the elements of the tree choose by it
	/// which element rebuilds, which writes the undo entry and which updates the document.
	/// </summary>
	public enum TreeMutationReason
	{
		TreeMutationReasonNone,
		Default,
		Undefined,
		CreateNewElement,
		AddElement,
		RemoveElement,
		/// <summary>Only a child of the element was removed.</summary>
		eChildRemoveOnly,
		ChangeElement,
		MoveElement,
		RotateElement,
		MirrorElement,
		ScaleElement,
		TransformElement,
		ReshapeElement,
		TreeTransformation,
		Insert,
		Load,
		Destroy,
		Move,
		Resize,
		NodeDrawed,
		Rebuild,
		RebuildTree,
		SelectionChanged,
		UpdateObjects,
		UpdateProperties,
		UpdateTree
	}

	/// <summary>
	/// How a whole element tree goes into or out of the document.
	/// </summary>
	public class TreeArgs
	{
		/// <summary>One undo entry for the whole tree.</summary>
		public static readonly TreeArgs defaultTreeArgs = new TreeArgs(Document.UndoMode.CreateItem);

		private Document.UndoMode undoMode;

		public TreeArgs(Document.UndoMode undoMode)
		{
			this.undoMode = undoMode;
		}

		public Document.UndoMode UndoMode
		{
			get { return undoMode; }
		}
	}

	/// <summary>
	/// A building element as a node of an element tree (a roof with its sections, creases, surfaces
	/// and timber parts), and as the elements holding others see it (the openings of a wall).
	/// </summary>
	public interface IAECElement : IBaseObject, ICloneable
	{
		AECElement Parent { get; set; }

		BaseObjectCollList Children { get; }
	}

	/// <summary>
	/// An element that takes part in the mutations of its tree.
	/// </summary>
	public interface IAECTreeElement : IAECElement
	{
		void InitDelegates(TreeMutationReason reason);
		object GetUpdateData(TreeMutationReason reason);
		object GetRebuildElement(object sender, TreeMutationReason reason);
		void RebuildTree(AECElement sender, object data);
		void TransformedTree();
	}

	/// <summary>
	/// The element tree seen from one of its elements: the elements its InitDelegates names for the
	/// undo entry, the update, the rebuild, the transformation and the update data of a mutation,
	/// and the operations on the whole tree.
	/// </summary>
	public class AECTree
	{
		private AECElement owner;

		public AECTree(AECElement owner)
		{
			this.owner = owner;
		}

		/// <summary>The element that writes the undo entry of a mutation.</summary>
		public AECElement SetUndoEntryDelegate { get; set; }
		/// <summary>The element that updates the document after a mutation.</summary>
		public AECElement SetUpdateDelegates { get; set; }
		/// <summary>The element whose tree is rebuilt by a mutation.</summary>
		public AECElement SetRebuildDelegates { get; set; }
		/// <summary>The element told that the tree was transformed, or null.</summary>
		public AECElement SetTransformedTreeDelegate { get; set; }
		/// <summary>The element that gives the data guiding the mutation.</summary>
		public AECElement SetGetUpdateDataDelegate { get; set; }

		/// <summary>
		/// The topmost element of the tree.
		/// </summary>
		public AECElement Root
		{
			get
			{
				AECElement root = owner;
				while (root.Parent != null)
					root = root.Parent;
				return root;
			}
		}

		/// <summary>
		/// The element that is rebuilt when the owner goes through the given mutation.
		/// </summary>
		public object GetRebuildElement(TreeMutationReason reason)
		{
			owner.InitDelegates(reason);
			AECElement rebuilder = SetRebuildDelegates ?? owner;
			return rebuilder.GetRebuildElement(owner, reason);
		}

		/// <summary>
		/// Rebuilds the part of the tree that the owner's rebuild delegate names.
		/// </summary>
		public void RebuildTree(object data)
		{
			RebuildTree(data, true);
		}

		/// <summary>
		/// Rebuilds as RebuildTree(data); without askUpdateData the data given is taken as it is,
		/// none included.
		/// </summary>
		public void RebuildTree(object data, bool askUpdateData)
		{
			AECElement rebuilder = GetRebuildElement(TreeMutationReason.RebuildTree) as AECElement;
			if (rebuilder == null)
				rebuilder = owner;
			if (data == null && askUpdateData && SetGetUpdateDataDelegate != null)
				data = SetGetUpdateDataDelegate.GetUpdateData(TreeMutationReason.RebuildTree);
			// The roof family rebuilds through its own RebuildTree, which the elements declare
			// for this interface.
			IAECTreeElement treeRebuilder = rebuilder as IAECTreeElement;
			if (treeRebuilder != null)
				treeRebuilder.RebuildTree(owner, data);
			else
				rebuilder.RebuildTree(owner, data);
		}

		/// <summary>
		/// Puts the whole tree of the owner into the document on the given foil.
		/// </summary>
		public void InsertTreeToDocument(TreeArgs args, BFoil foil)
		{
			Root.InsertTreeToDocument(args, foil, false);
		}

		/// <summary>
		/// Takes the whole tree of the owner out of the document.
		/// </summary>
		public void RemoveTreeFromDocument(TreeArgs args)
		{
			Root.RemoveTreeFromDocument(args);
		}
	}
}
