using System;
using System.Runtime.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// Base of every building element (walls, openings, roofs, terrain, rooms, ...): a document
	/// object on a story foil that builds its geometry from its AECProperties.
	/// </summary>
	[Serializable]
	public abstract class AECElement : BConstructionalElement, IAECElement
	{
		#region Constructors

		protected AECElement(Document doc)
			: base(doc)
		{
		}

		/// <summary>
		/// Copies an element. The source is taken as an object so that the elements' parameterless
		/// constructors, which call base(null), reach the document constructor.
		/// </summary>
		protected AECElement(object source)
			: base((AECElement)source)
		{
		}

		protected AECElement(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == "TreeParent")
					treeParentGuid = (Guid)entry.Value;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// The story whose foil holds the element, or null.
		/// </summary>
		public BStory ParentStory
		{
			get
			{
				if (objectDocument == null || objectFoil == null)
					return null;
				return AECManager.GetStoryFromFoil(objectDocument, objectFoil);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Builds the element's geometry from its properties. Elements override this.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
		}

		/// <summary>
		/// Rebuilds the element and what depends on it.
		/// </summary>
		public void Rebuild()
		{
			Rebuild(false);
		}

		/// <summary>
		/// Builds the geometry again and shows the new representation in the views.
		/// </summary>
		/// <param name="onlyThis">True to rebuild this element only, not the elements depending on it.</param>
		public virtual void Rebuild(bool onlyThis)
		{
			bool inDocument = objectDocument != null && objectFoil != null;
			if (inDocument)
				objectDocument.ViewManRemove(this, true);
			ConstructSolidGeometry();
			if (inDocument)
				objectDocument.ViewManInsert(this, true);
		}

		/// <summary>
		/// Tells the element's listeners that it changed and shows it anew.
		/// </summary>
		/// <param name="reactive">True when the listeners should react as quickly as possible.</param>
		public void FireChangedEvent(bool reactive)
		{
			FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectChanged, null, reactive);
			if (objectDocument != null && objectFoil != null)
			{
				objectDocument.ViewManRemove(this, true);
				objectDocument.ViewManInsert(this, true);
			}
		}

		#endregion

		#region Update lock

		[NonSerialized]
		private int updateLocks;
		/// <summary>True when a rebuild was asked for while the element was locked.</summary>
		[NonSerialized]
		protected bool rebuildPending;

		/// <summary>
		/// Holds back rebuilds of the element while many objects it depends on are inserted;
		/// each call needs an UnlockUpdate.
		/// </summary>
		public void LockUpdate()
		{
			updateLocks++;
		}

		/// <summary>
		/// Ends a LockUpdate; the last one rebuilds the element if that was asked for meanwhile.
		/// </summary>
		public void UnlockUpdate()
		{
			if (updateLocks == 0)
				return;
			updateLocks--;
			if (updateLocks == 0 && rebuildPending)
			{
				rebuildPending = false;
				Rebuild(false);
			}
		}

		/// <summary>
		/// True between LockUpdate and its UnlockUpdate.
		/// </summary>
		public bool IsUpdateLocked
		{
			get { return updateLocks > 0; }
		}

		#endregion
	
		#region Materials

		/// <summary>
		/// Gives the element the base material its solids are shown with, when the scene manager
		/// has one (not before the program's start has set it up).
		/// </summary>
		protected void AddBaseMaterial()
		{
			Brivelin.CyVisu.Public.IMaterial material = Brivelin.CyVisu.Public.SceneManager.CreateBaseMaterial();
			if (material == null)
				return;
			material.LockDispose = true;
			visualizationMaterials.Add(material);
		}

		#endregion

		#region Element tree

		[NonSerialized]
		private AECElement parent;
		[NonSerialized]
		private BaseObjectCollList children;
		[NonSerialized]
		private AECTree tree;
		/// <summary>The parent read from the document file until the references are rebuilt.</summary>
		[NonSerialized]
		private Guid treeParentGuid = Guid.Empty;

		/// <summary>
		/// The element this one belongs to in its element tree (a crease's section, a section's
		/// roof), or null. Setting it moves the element from its old parent's children to the new.
		/// </summary>
		public AECElement Parent
		{
			get { return parent; }
			set
			{
				if (parent == value)
					return;
				if (parent != null)
					parent.Children.Remove(this);
				parent = value;
				if (parent != null && !parent.Children.Contains(this))
					parent.Children.Add(this);
			}
		}

		/// <summary>
		/// An element whose insertion is undone leaves its parent's children (else the parent's
		/// next rebuild puts it back into the document: a roof's undone bars), and is among them
		/// again when it is redone.
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			base.UpdateModified(eventArgs);
			if (parent != null && eventArgs.Description == BaseObjectEventDescription.ObjectUndoRemoved)
				parent.Children.Remove(this);
			else if (parent != null && eventArgs.Description == BaseObjectEventDescription.ObjectUndoInserted && !parent.Children.Contains(this))
				parent.Children.Add(this);
		}

		/// <summary>
		/// The elements whose parent this element is.
		/// </summary>
		public virtual BaseObjectCollList Children
		{
			get
			{
				if (children == null)
					children = new BaseObjectCollList();
				return children;
			}
		}

		/// <summary>
		/// The element tree seen from this element.
		/// </summary>
		public AECTree Tree
		{
			get
			{
				if (tree == null)
					tree = new AECTree(this);
				return tree;
			}
		}

		/// <summary>
		/// This element or its nearest parent of the given type (or one derived from it), or null.
		/// </summary>
		public AECElement FindParent(Type type)
		{
			for (AECElement element = this; element != null; element = element.parent)
			{
				if (type == null || type.IsInstanceOfType(element))
					return element;
			}
			return null;
		}

		/// <summary>
		/// The given element when it is this element or one of its parents, else null.
		/// </summary>
		public AECElement FindParent(AECElement element)
		{
			for (AECElement current = this; current != null; current = current.parent)
			{
				if (current == element)
					return current;
			}
			return null;
		}

		/// <summary>
		/// The children of the given type, not of the types derived from it (a crease's roof
		/// surfaces without the wind zones on them), but of every kind of an abstract type (all
		/// when type is null); with recursive also theirs.
		/// </summary>
		public BaseObjectCollList FindChildren(Type type, bool recursive)
		{
			return FindChildren(type, recursive, null);
		}

		/// <summary>
		/// Makes the element a child of this one and returns its index among the children; with
		/// undoRedo a child not yet in the document is inserted on this element's foil as one step.
		/// </summary>
		public virtual int AddChildElement(IAECElement childElement, bool undoRedo)
		{
			AECElement child = (AECElement)childElement;
			child.Parent = this;
			if (undoRedo && objectDocument != null && objectFoil != null && child.Foil == null)
				objectDocument.Insert(child, objectFoil, Document.UndoMode.CreateItem);
			return Children.IndexOf(child);
		}

		/// <summary>
		/// Takes the element from this one's children; with undoRedo it leaves the document as one step.
		/// </summary>
		public virtual void RemoveChildElement(IAECElement childElement, bool undoRedo)
		{
			AECElement child = (AECElement)childElement;
			if (child.parent != this)
				return;
			if (undoRedo && objectDocument != null && child.Foil != null)
				objectDocument.Remove(child, Document.UndoMode.CreateItem);
			// Else its branch leaves the document with it (the beams a roof rebuilt in the
			// document, e.g. mirrored, drops stood on where they were).
			else if (child.Foil != null)
				child.RemoveTreeFromDocument(new TreeArgs(Document.UndoMode.None));
			// Unhung once it has left: told of their removal, its parts still find their roof.
			child.Parent = null;
		}

		/// <summary>
		/// Puts this element and all its children that are not there yet into the document on the foil.
		/// </summary>
		/// <param name="redraw">True to build the elements' geometry before they are shown.</param>
		public void InsertTreeToDocument(TreeArgs args, BFoil foil, bool redraw)
		{
			if (objectDocument == null || foil == null)
				return;
			BaseObjectCollList elements = TreeOffFoil();
			if (redraw)
			{
				foreach (AECElement element in elements)
					element.ConstructSolidGeometry();
				// A part's geometry may renew parts of the tree (a merge group's beam areas and
				// rafters): those that left it stay out, the new ones come in.
				elements = TreeOffFoil();
			}
			if (elements.Count > 0)
			{
				// The parts come in with their tree, so their insertion rebuilds nothing (a roof
				// window rebuilt its roof alone, without the merge group it was cut in).
				bool previous = Roof.AECRoofElement.treeInDocumentChanging;
				Roof.AECRoofElement.treeInDocumentChanging = true;
				try
				{
					objectDocument.Insert(elements, foil, TreeUndoMode(args));
				}
				finally
				{
					Roof.AECRoofElement.treeInDocumentChanging = previous;
				}
			}
		}

		// This element and its parts that are not on a foil.
		private BaseObjectCollList TreeOffFoil()
		{
			BaseObjectCollList elements = new BaseObjectCollList();
			if (Foil == null)
				elements.Add(this);
			foreach (AECElement child in FindChildren(null, true))
			{
				if (child.Foil == null)
					elements.Add(child);
			}
			return elements;
		}

		public void InsertTreeToDocument(TreeArgs args, BFoil foil)
		{
			InsertTreeToDocument(args, foil, false);
		}

		/// <summary>
		/// Takes this element and all its children out of the document; the tree itself stays.
		/// </summary>
		public void RemoveTreeFromDocument(TreeArgs args)
		{
			if (objectDocument == null)
				return;
			BaseObjectCollList elements = new BaseObjectCollList();
			foreach (AECElement child in FindChildren(null, true))
			{
				if (child.Foil != null)
					elements.Add(child);
			}
			if (Foil != null)
				elements.Add(this);
			// Reactive: the tree leaves as a whole (to be rebuilt or moved), which no part takes
			// for a removal by hand (a beam would mark its area changed by hand and leave it).
			// A part that took its own parts along (a dormer in a roof) has them off the foil already.
			Document.UndoMode undoMode = TreeUndoMode(args);
			foreach (AECElement element in elements)
			{
				if (element.Foil != null)
					objectDocument.Remove(element, undoMode, true);
			}
		}

		// The tree goes out and in again without undo items while an entry that moves, turns,
		// mirrors, transforms or reshapes objects is open (a roof's Move, Rotate and Transform,
		// also as the entry's Undo and Redo replay them): that entry holds the root alone, with one
		// vector for it, and its replay transforms the root, which takes its tree along.
		private Document.UndoMode TreeUndoMode(TreeArgs args)
		{
			Brivelin.CyCore.UndoRedo.UndoRedoEntry entry = objectDocument.DocUndoManager == null ? null : objectDocument.DocUndoManager.CurrentEntry;
			return entry != null && entry.TheType >= Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Moved ? Document.UndoMode.None : args.UndoMode;
		}

		/// <summary>
		/// Names the elements that write the undo entry, update, rebuild, are told of a
		/// transformation and give the update data of a mutation: by default this element.
		/// </summary>
		public virtual void InitDelegates(TreeMutationReason reason)
		{
			Tree.SetUndoEntryDelegate = this;
			Tree.SetUpdateDelegates = this;
			Tree.SetRebuildDelegates = this;
			Tree.SetTransformedTreeDelegate = this;
			Tree.SetGetUpdateDataDelegate = this;
		}

		/// <summary>
		/// The data guiding a mutation of the tree; none by default.
		/// </summary>
		public virtual object GetUpdateData(TreeMutationReason reason)
		{
			return null;
		}

		/// <summary>
		/// The element rebuilt when the sender goes through the mutation: by default this one.
		/// </summary>
		public virtual object GetRebuildElement(object sender, TreeMutationReason reason)
		{
			return this;
		}

		/// <summary>
		/// Builds this element and then its children anew, parents before the children that
		/// take their geometry from them.
		/// </summary>
		public virtual void RebuildTree(AECElement sender, object data)
		{
			ConstructSolidGeometry();
			if (children == null)
				return;
			foreach (AECElement child in children)
				child.RebuildTree(sender, data);
		}

		/// <summary>
		/// Called after the tree was moved, rotated or mirrored as a whole.
		/// </summary>
		public virtual void TransformedTree()
		{
		}

		/// <summary>
		/// Shows this element and its children anew after they changed.
		/// </summary>
		public virtual void UpdateTree(Document.UndoMode undoMode, object updateData, bool reactive, bool replace, bool sendEvents)
		{
			BaseObjectCollList elements = FindChildren(null, true);
			elements.Insert(0, this);
			foreach (AECElement element in elements)
			{
				if (element.objectDocument == null || element.objectFoil == null)
					continue;
				if (sendEvents)
					element.FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectChanged, updateData, reactive);
				element.objectDocument.ViewManRemove(element, false);
				element.objectDocument.ViewManInsert(element, false);
			}
			// The views are drawn once the whole tree is in (one redraw a part kept a roof's
			// hundreds of parts drawing for minutes).
			if (objectDocument != null)
				objectDocument.UpdateAllViews(ViewUpdateReason.InvalidateView, null);
		}

		/// <summary>
		/// Updates one branch of the tree in the document.
		/// </summary>
		public virtual void UpdateBough(AECElement treeElement, Document.UndoMode undoMode)
		{
			treeElement.UpdateTree(undoMode, null, false, true, true);
		}

		/// <summary>
		/// Takes one branch out of the tree and the document.
		/// </summary>
		public virtual void RemoveBough(AECElement treeElement, Document.UndoMode undoMode)
		{
			treeElement.RemoveTreeFromDocument(new TreeArgs(undoMode));
			if (treeElement.parent != null)
				treeElement.parent.RemoveChildElement(treeElement, false);
		}

		/// <summary>
		/// The topmost element of the tree this element is in (itself when it has no parent).
		/// </summary>
		public AECElement GetRoot()
		{
			return Tree.Root;
		}

		/// <summary>
		/// True for the kinds of element that take part in the mutations of element trees.
		/// </summary>
		public bool IsTreeElement
		{
			get { return this is IAECTreeElement; }
		}

		/// <summary>
		/// True when the element hangs below another element of its tree (it has a parent): the
		/// building tools move and rotate the root, which takes its tree along.
		/// </summary>
		public bool IsPartOfTree
		{
			get { return parent != null; }
		}

		/// <summary>
		/// True when the element has children and no parent.
		/// </summary>
		public bool IsRootOfTree
		{
			get { return parent == null && children != null && children.Count > 0; }
		}

		/// <summary>
		/// Clones the element with its children of the given types (all when types is null); with
		/// recursive their children too, but not below an element of the type recursiveStop.
		/// </summary>
		/// <param name="guidsBeOver">True to carry each element's Guid over to its clone (the undo
		/// copies and buffers of a roof), else each clone gets a new Guid.</param>
		public virtual AECElement CloneWithChildren(TypeList types, bool recursive, Type recursiveStop, bool guidsBeOver)
		{
			AECElement clone = (AECElement)Clone();
			clone.objectGuid = guidsBeOver ? objectGuid : Guid.NewGuid();
			if (children == null)
				return clone;
			foreach (AECElement child in children)
			{
				if (types != null && !types.Contains(child.GetType()))
					continue;
				AECElement childClone;
				if (recursive && (recursiveStop == null || !recursiveStop.IsInstanceOfType(child)))
					childClone = child.CloneWithChildren(types, true, recursiveStop, guidsBeOver);
				else
				{
					childClone = (AECElement)child.Clone();
					childClone.objectGuid = guidsBeOver ? child.objectGuid : Guid.NewGuid();
				}
				// A child the clone refuses (a roof window standing on the source's crease until
				// the roof places it on its copy) is hung under it all the same.
				if (clone.AddChildElement(childClone, false) < 0)
					childClone.Parent = clone;
			}
			return clone;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			if (parent != null)
				info.AddValue("TreeParent", parent.ObjectGuid);
		}

		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();
			if (treeParentGuid == Guid.Empty || objectDocument == null)
				return;
			AECElement treeParent = objectDocument.FindBaseObjectByGuid(treeParentGuid) as AECElement;
			if (treeParent != null)
				Parent = treeParent;
		}

		#endregion

		#region Model and visualization

		/// <summary>
		/// Called on each element of a building after a new story was inserted into it.
		/// Elements that refer to objects of other stories override this.
		/// </summary>
		/// <param name="story">The new story.</param>
		public virtual void AfterNewStoryInserted(BStory story)
		{
		}

		/// <summary>
		/// Builds the visualization object anew from the solid and the current materials, without
		/// computing the solid again. It goes past the elements' own GetVisualizationObject, which
		/// may call this after building the node.
		/// </summary>
		public void UpdateVisualizationObject()
		{
			DisposeVisualizationObject(false);
			visualizationObject = base.GetVisualizationObject();
		}

		#endregion

		/// <summary>
		/// The children of the given type as FindChildren(type, recursive) finds them, leaving out
		/// the children of type excludedType and all below them (e.g. a section's surfaces without
		/// those of its dormers); a null excludedType leaves out nothing.
		/// </summary>
		public BaseObjectCollList FindChildren(Type type, bool recursive, Type excludedType)
		{
			BaseObjectCollList result = new BaseObjectCollList();
			CollectChildren(type, recursive, excludedType, result);
			return result;
		}

		// The children as the element gives them (a wall its openings).
		private void CollectChildren(Type type, bool recursive, Type excludedType, BaseObjectCollList result)
		{
			foreach (AECElement child in Children)
			{
				if (excludedType != null && excludedType.IsInstanceOfType(child))
					continue;
				if (type == null || child.GetType() == type || type.IsAbstract && type.IsInstanceOfType(child))
					result.Add(child);
				if (recursive)
					child.CollectChildren(type, true, excludedType, result);
			}
		}

		/// <summary>
		/// Makes the element a child of this one without an undo entry of its own (the tools that
		/// call it record the tree they change themselves).
		/// </summary>
		public int AddChildElement(IAECElement childElement)
		{
			return AddChildElement(childElement, false);
		}

		/// <summary>
		/// Records the element in the document's undo list as one entry of the given kind (before
		/// a tool puts it into the document or changes it); nothing for UndoMode.None or an element
		/// without document.
		/// </summary>
		public void AddUndoEntry(Document.UndoMode mode, Brivelin.CyCore.UndoRedo.UndoManager.UndoType type)
		{
			if (mode == Document.UndoMode.None || objectDocument == null || objectDocument.DocUndoManager == null)
				return;
			objectDocument.DocUndoManager.AddOneEntry(type, this);
		}

		/// <summary>
		/// Takes all child elements from this one without undo entries (the beam areas before they
		/// place their beams anew).
		/// </summary>
		protected void RemoveChildren()
		{
			if (children == null)
				return;
			IAECElement[] all = new IAECElement[children.Count];
			int n = 0;
			foreach (IBaseObject obj in children)
			{
				IAECElement child = obj as IAECElement;
				if (child != null)
					all[n++] = child;
			}
			for (int k = 0; k < n; k++)
				RemoveChildElement(all[k], false);
		}
	
		/// <summary>
		/// The openings among the element's children (the windows of a roof).
		/// </summary>
		public BaseObjectCollList Openings
		{
			get { return FindChildren(typeof(BaseOpening), false); }
		}

		/// <summary>
		/// True for an element whose intersections with the others the AECManager works out (a
		/// roof merge group); the plain elements work out their own.
		/// </summary>
		public virtual bool IsHandledByAECManagerIntersection()
		{
			return false;
		}

		/// <summary>
		/// CloneWithChildren with each clone given a new Guid (a copy that goes beside the
		/// original).
		/// </summary>
		public AECElement CloneWithChildren(TypeList types, bool recursive, Type recursiveStop)
		{
			return CloneWithChildren(types, recursive, recursiveStop, false);
		}

		/// <summary>
		/// CloneWithChildren down the whole tree with each clone keeping its element's Guid (the
		/// roofs the RoofConsEx merge tool copies into a merge group in place of the originals: a
		/// roof window finds the copy of its crease by the crease's Guid).
		/// </summary>
		public AECElement CloneWithChildren(TypeList types, bool recursive)
		{
			return CloneWithChildren(types, recursive, null, true);
		}

		/// <summary>
		/// Hangs a new branch under this element and puts it into the document on this element's
		/// foil as one undo step, built before it is shown; the roof its delegates name is rebuilt
		/// around it (its rafters cut at a new opening).
		/// </summary>
		public virtual void InsertBough(AECElement treeElement)
		{
			AddChildElement(treeElement, false);
			treeElement.InsertTreeToDocument(TreeArgs.defaultTreeArgs, Foil, true);
			Roof.AECRoofElement roof = treeElement.Tree.GetRebuildElement(TreeMutationReason.AddElement) as Roof.AECRoofElement;
			if (roof != null)
				roof.RebuildTreeInDocument();
		}

		/// <summary>
		/// True if the element is selected; a change is shown in its visualization (SetVisuSelection).
		/// </summary>
		public override bool IsSelected
		{
			get { return base.IsSelected; }
			set
			{
				bool changed = base.IsSelected != value;
				base.IsSelected = value;
				if (changed)
					SetVisuSelection(value);
			}
		}

		/// <summary>
		/// Shows the selection of the element in its visualization; nothing by default.
		/// </summary>
		protected virtual void SetVisuSelection(bool selected)
		{
		}

		/// <summary>
		/// An element put into the document brings the elements under it along onto its foil (a
		/// roof the rafters, purlins and beam areas its statics laid), so that they are drawn,
		/// picked and edited as the element's parts. They are recorded in no undo entry: an Undo or
		/// Redo that puts the element back would record them in the entry it replays (which
		/// empties the Redo list and has the replay take them for the entry's other elements).
		/// </summary>
		public override void FinalizeInsert(bool sendEvents)
		{
			base.FinalizeInsert(sendEvents);
			if (parent == null && Children.Count > 0)
				InsertTreeToDocument(new TreeArgs(Document.UndoMode.None), Foil);
		}

		/// <summary>
		/// An element taken out of the document takes the elements under it along, as its
		/// insertion brought them (a merge group whose insertion is undone its roofs, a wall its
		/// openings).
		/// </summary>
		public override void FinalizeRemove(bool sendEvents, BFoil foil)
		{
			base.FinalizeRemove(sendEvents, foil);
			if (parent == null && Children.Count > 0)
				RemoveTreeFromDocument(new TreeArgs(Document.UndoMode.None));
		}

		/// <summary>
		/// For the elements the building tools move by their position (supports, chimneys): moved
		/// from the reshape's old to its new position (Document.ReshapeObject) and built there anew.
		/// </summary>
		protected void ReshapeByPosition(BaseObjectEventDataReshaped reshapeData)
		{
			Brivelin.CyMath.Vector3 from = reshapeData == null ? null : reshapeData.oldGeo as Brivelin.CyMath.Vector3;
			Brivelin.CyMath.Vector3 to = reshapeData == null ? null : reshapeData.newGeo as Brivelin.CyMath.Vector3;
			if (from == null || to == null)
				return;
			Move(to - from, false);
			ConstructSolidGeometry();
			RedrawInViews();
		}

		/// <summary>
		/// Drawn anew in the views (taken out and put in again), when it stands in the document.
		/// </summary>
		protected void RedrawInViews()
		{
			if (objectDocument != null && objectFoil != null)
			{
				objectDocument.ViewManRemove(this, false);
				objectDocument.ViewManInsert(this, false);
			}
		}

		/// <summary>
		/// True for the elements whose plan geometry stands in world coordinates while their
		/// transformation holds only their level and their moves (slabs, stairs, roofs, terrain
		/// elements): moved by the mouse, they are gripped by a corner of their own.
		/// </summary>
		protected virtual bool GrippedByItsCorner
		{
			get { return false; }
		}

		/// <summary>
		/// Such an element is gripped by the low corner of its box, not by its transformation's
		/// origin (the world's origin plus its moves).
		/// </summary>
		public override Brivelin.CyMath.Vector3 GetMutationOrigin(Modifications modification)
		{
			Brivelin.CyVisu.Public.ISceneNode node = GrippedByItsCorner ? GetVisualizationObject() : null;
			if (node == null || node.WorldBounds.Empty)
				return base.GetMutationOrigin(modification);
			return new Brivelin.CyMath.Vector3(node.WorldBounds.BoxMin.x, node.WorldBounds.BoxMin.y, transformation.Matrix.Origin.z);
		}

		public override bool AddToggleOffsets(Brivelin.CyMath.Collections.Vector3List toggleOffsets, Modifications modification)
		{
			// The box corners come as offsets from the transformation's origin: from the grip instead.
			int first = toggleOffsets.Count;
			bool added = base.AddToggleOffsets(toggleOffsets, modification);
			if (!GrippedByItsCorner)
				return added;
			Brivelin.CyMath.Vector3 shift = transformation.Matrix.Origin - GetMutationOrigin(modification);
			for (int i = first; i < toggleOffsets.Count; i++)
				toggleOffsets[i] = toggleOffsets[i] + shift;
			return added;
		}
	}
}
