/*
 * Keeps a text object tied to a parent object. When the parent implements IChildTextProvider, it
 * supplies the text and, while auto-placement is on, also the position, angle and alignment, each
 * looked up by the child-text index. The parent is held as a tracked reference through the Parent
 * setter, saved as its guid and looked up again in OnReconstructReferences.
 * OnBaseObjectNotification handles only events sent by the parent: removal takes the text out of
 * the document, insertion puts it into a foil, changes rebuild the text, and transformations are
 * repeated on the text itself. Moving the text by hand turns auto-placement off.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;

namespace Brivelin.CyCore.Text
{
	/// <summary>
	/// ClassVersion 2 matches the ObjectVersion written in GetObjectData. Streams of that version
	/// carry ChildTextIndex; older ones leave the field at 0.
	/// </summary>
	[Serializable]
	[ClassVersion(2)]
	public class BChildText : BText
	{
		#region Fields
		/// <summary>
		/// Passed to every IChildTextProvider call in BuildText, so one parent can serve several
		/// child texts. The shortest constructor uses 0.
		/// </summary>
		private readonly int childTextIndex;        // index of the specific child-text
		/// <summary>
		/// Set only by the deserialization constructor and used only in OnReconstructReferences,
		/// where Guid.Empty means no parent.
		/// </summary>
		private readonly Guid parentGuid;		    // used for deserialization
		/// <summary>
		/// Going through the Parent setter keeps the reference bookkeeping in step. Copying,
		/// pasting, deserialization and ExChangeReference assign this field directly.
		/// </summary>
		private BaseObject parentObject;            // besitzer des Textes (muss nicht sein foil sein !!!)
		#endregion
		#region Constructors

		/// <summary>
		/// Uses child-text index 0.
		/// </summary>
		public BChildText(Document doc, BaseObject parentObject, IView view, TextProperties properties, bool addProperties, Type childTextType, int childTextSubType)
			: this(doc, parentObject, view, properties, addProperties, childTextType, childTextSubType, 0)
		{
		}
		/// <summary>
		/// Creates a text that is not view-specific.
		/// </summary>
		public BChildText(Document doc, BaseObject parentObject, IView view, TextProperties properties, bool addProperties, Type childTextType, int childTextSubType, int childTextIndex)
			: this(doc, parentObject, view, false, properties, addProperties, childTextType, childTextSubType, childTextIndex)
		{
		}
		/// <summary>
		/// Fills objectProps before BuildText runs, because BuildText needs the ChildTextProperties
		/// entry to do anything.
		/// </summary>
		public BChildText(Document doc, BaseObject parentObject, IView view, bool viewSpecific, TextProperties properties, bool addProperties, Type childTextType, int childTextSubType, int childTextIndex)
			: base(doc, view, viewSpecific, properties)
		{
			// Set so that a newly created object is written as version 2, with ChildTextIndex.
			ObjectVersion = 2;

			// A view-specific text with a view belongs to that view's foil. Otherwise it takes the
			// parent's foil, or Guid.Empty when the parent has none, and parentObject must not be
			// null on that path. InsertIntoFoil later replaces an empty guid with the parent's
			// foil.
			if (viewSpecific && view != null)
				objectFoilGuid = view.ViewMap.ViewFoil.ObjectGuid;
			else
				objectFoilGuid = parentObject.Foil != null
									 ? parentObject.Foil.ObjectGuid
									 : Guid.Empty;

			// The setter also adds a reference to the parent.
			Parent = parentObject;
			this.childTextIndex = childTextIndex;

			// With a null type no ChildTextProperties exists, so BuildText returns early and the
			// text and position stay as given. The label subclass constructs this way.
			if (childTextType != null)
			{
				ChildTextProperties childTextProperties = new ChildTextProperties(childTextType, childTextSubType);
				objectProps.Add(childTextProperties);
			}

			// With false, objectProps gets no TextProperties entry of its own from this
			// constructor.
			if (addProperties)
			{
				TextProperties textProperties = (TextProperties)properties.Clone();
				objectProps.Add(textProperties);
			}

			// build text
			BuildText(false);
		}

		// copy - constructor - clones everything except guid and owner
		public BChildText(BChildText source, BaseObject newParentObject) : this(source)
		{
			// The copy gets a new identity. Going through Parent removes the reference to the
			// source's parent and adds one to the new parent when the two differ.
			objectGuid = Guid.NewGuid();
			Parent = newParentObject;
		}

		// copy - constructor - clones everything (but not the parent) except guid
		public BChildText(BChildText source)
			: base(source)
		{
			// Assigned directly, so no reference is added here. The guid inherited from the source
			// is kept, which is how CloneUndo keeps the identity.
			parentObject = source.parentObject;
			childTextIndex = source.childTextIndex;
		}

		// deserialization
		protected BChildText(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Only the parent's guid is read here; the object is found later in
			// OnReconstructReferences.
			parentGuid = (Guid) info.GetValue("Parent", typeof (Guid));

			// added with object-version 2
			if (ObjectVersion >= 2)
				childTextIndex = info.GetInt32("ChildTextIndex");
		}
		#endregion

		/// <summary>
		/// Checks weather this object may be modified with the specific Modification.
		/// <seealso cref="Modifications"/>
		/// </summary>
		/// <param name="modification">modification wish</param>
		/// <returns>true, if modification may be applied</returns>
		public override bool IsMutableBy(Modifications modification)
		{
			// A modification whose flags include Delete is refused, even when combined with
			// allowed flags. The text leaves the document through the parent's removal instead, as
			// handled in OnBaseObjectNotification.
			if (!base.IsMutableBy(modification))
				return false;

			if (FlagSet.AnyFlagsSet(modification, Modifications.Delete))
				return false;

			return true;
		}

		/// <summary>
		/// Returns the parent-object if mutation parent is allowed, otherwise null if not.
		/// </summary>
		/// <returns>parent-object for mutation modifications.</returns>
		public override BaseObject GetMutationParent(Modifications modification)
		{
			// Mutations are redirected to the parent whenever there is one. The base is asked only
			// for a parentless text.
			if (parentObject != null)
				return parentObject;

			return base.GetMutationParent(modification);
		}

		#region Base events
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			// Rebuilding after the base applies the data lets auto text and auto placement
			// override the values just applied.
			base.OnAppliedData(eventArgs);

			// build text
			BuildText(false);
		}

		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			// A manual move turns AutoPlace off, so later rebuilds keep the user's position
			// instead of asking the parent. Following the parent does not turn it off, because
			// OnParentTransformed calls base.Move.
			base.Move(translation, createUndoEntry);

			ChildTextProperties childText = ChildTextProps;
			if (childText != null)
				childText.AutoPlace = false;
		}
		#endregion

		#region Drawing2DD

		/// <summary>
		/// Should be called by the <see cref="ViewMan2D"/> in order to insert 2D-Representations
		/// </summary>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// A child text is hidden in any view manager where its parent is hidden.
			if (Parent != null && !viewMan.IsObjectVisible(Parent))
				return;

			base.Insert2DRep(viewMan);
		}
		#endregion

		#region Copy-Stuff
		public override object Clone()
		{
			// Unlike CloneUndo, Clone gives the copy a new guid. The parent stays the same object.
			BChildText clone = new BChildText(this);
			clone.objectGuid = Guid.NewGuid();

			return clone; // bisher noch kein deep.Clone
		}

		public override object CloneUndo()
		{
			// The guid and parent are kept, so the undo copy stands for the same document object.
			return new BChildText(this);
		}

		/// <summary>
		/// Ersetzt alle Referenzen.
		/// </summary>
		/// <param name="removingObject">das zu entfernende Referenzobjekt</param>
		/// <param name="insertingObject">das neue Referenzobjekt</param>
		public override void ExChangeReference(BaseObject removingObject, BaseObject insertingObject)
		{
			base.ExChangeReference(removingObject, insertingObject);

			// On ObjectUndoChanged, OnBaseObjectNotification calls this to switch the text to the
			// new parent.
			parentObject = insertingObject;
		}

		public override void DetachReferences()
		{
			base.DetachReferences();

			BaseObject refObject = parentObject;
			// The parent reference is removed only while it is still registered; IndexOf returns
			// -1 otherwise.
			if (refObject != null && ReferencedGuids.IndexOf(refObject.ObjectGuid) != -1)
				RemoveReferenceTo(refObject);
		}

		public override bool PrepareForCopying(bool notifyDereferencedObjects,
											   Collections.BaseObjectCollList origs,
											   Collections.BaseObjectCollList copies)
		{
			bool success = base.PrepareForCopying(notifyDereferencedObjects, origs, copies);

			if (success && parentObject != null)
			{
				// When the parent was copied too, the copy points at the parent's copy at the same
				// index. For example, origs [A, P], copies [A', P'] and parent P give P'.
				// Otherwise the original parent is kept.
				int index = origs.IndexOf(parentObject);
				if (index >= 0)
					parentObject = copies[index] as BaseObject;
			}
			return success;
		}

		public override bool PrepareForPasting(Document document,
											   BFoil foil,
											   Collections.BaseObjectCollList copyObjects,
											   Collections.BaseObjectCollList pasteObjects)
		{
			bool success = base.PrepareForPasting(document, foil, copyObjects, pasteObjects);

			if (success && parentObject != null)
			{
				// Maps the parent from copied objects to pasted objects in the same way as
				// PrepareForCopying.
				int index = copyObjects.IndexOf(parentObject);
				if (index >= 0)
					parentObject = pasteObjects[index] as BaseObject;
			}
			return success;
		}
		#endregion

		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			base.UpdateModified(eventArgs);

			// Null arguments end processing after the base call.
			if (eventArgs == null)
				return;

			BaseObjectEventDescription description = eventArgs.Description;
			switch (description)
			{
				case BaseObjectEventDescription.ObjectUndoInserted:
					{
						BaseObject insertedObject = eventArgs.Data as BaseObject;
						if (parentObject != null && insertedObject != null)
						{
							// If an undo-inserted object refers to this text's parent, that object
							// drops the reference. This text then adds its own reference to the
							// parent if it lacks one.
							if (insertedObject.ReferencedGuids.Contains(parentObject.ObjectGuid))
								insertedObject.DetachReferenceTo(parentObject);
							if (!HasReferenceTo(parentObject))
								AddReferenceTo(parentObject);
						}
					}
					break;
			}
		}

		protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
		{
			base.OnBaseObjectNotification(eventArgs);

			// Notifications are ignored while this object is itself being updated.
			if (updatingObject)
				return;

			BaseObjectEventDescription description = eventArgs.Description;

			// Only notifications sent by the parent are handled.
			if (ReferenceEquals(parentObject, eventArgs.Sender))
			{
				switch (description)
				{
					// When the parent is removed, the parent drops its reference to this text. The
					// text then leaves the document without an undo entry if it sits in a foil.
					case BaseObjectEventDescription.ObjectDocRemoved:
					case BaseObjectEventDescription.ObjectUndoRemoved:
						if (parentObject != null)
						{
							parentObject.DetachReferenceTo(this);
							if (Foil != null)
								Document.Remove(this, Document.UndoMode.None);
						}
						break;

					// When the parent is inserted and this text is outside a foil, the text is
					// inserted and rebuilt. The ViewManRemove/ViewManInsert pair refreshes its 2D
					// representation. The finally block re-enables view managers only if this call
					// disabled them.
					case BaseObjectEventDescription.ObjectDocInserted:
						if (Foil == null)
						{
							bool disable = Document.DisableAllViewMans(ViewManUpdateFlags);
							try
							{
								if (InsertIntoFoil())
								{
									Document.ViewManRemove(this, false);
									BuildText(false);
									Document.ViewManInsert(this, false);
								}
							}
							finally
							{
								if (disable)
									Document.EnableAllViewMans(true);
							}
						}
						break;

					// On undo-insertion of the parent, the text re-enters a foil if needed and
					// re-attaches the parent's reference. It then passes the event on to its own
					// listeners.
					case BaseObjectEventDescription.ObjectUndoInserted:
						if (Foil == null)
							InsertIntoFoil();
						if (parentObject != null)
							parentObject.ReAttachReferenceTo(this);
						FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectUndoInserted, null, true);
						break;

					// Uses the same disable, remove, rebuild and insert frame. If no foil is
					// found, nothing is rebuilt.
					case BaseObjectEventDescription.ObjectChanged:
						{
							bool disable = Document.DisableAllViewMans(ViewManUpdateFlags);
							try
							{
								if (Foil == null)
									InsertIntoFoil();

								if (Foil != null)
								{
									Document.ViewManRemove(this, false);
									OnParentChanged(eventArgs);
									Document.ViewManInsert(this, false);
								}
							}
							finally
							{
								if (disable)
									Document.EnableAllViewMans(true);
							}
						}
						break;

					// The text leaves the document. When Data holds an object, that object becomes
					// the new parent and the text is rebuilt.
					case BaseObjectEventDescription.ObjectUndoChanged:
						Document.Remove(this, Document.UndoMode.None);
						BaseObject newParentObject = eventArgs.Data as BaseObject;
						if (newParentObject != null)
						{
							ExChangeReference(eventArgs.Sender, newParentObject);
							OnParentChanged(eventArgs);
						}
						break;

					// For all four transformation events, the text repeats the parent's
					// transformation on itself and forwards the event with the same data, between
					// view-manager remove and insert. Outside a foil the event is ignored.
					case BaseObjectEventDescription.ObjectMoved:
						if (Foil != null)
						{
							Document.ViewManRemove(this, false);
							OnParentTransformed(eventArgs);
							FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectMoved,
														eventArgs.Data as Vector3, true);
							Document.ViewManInsert(this, false);
						}
						break;

					case BaseObjectEventDescription.ObjectRotated:
						if (Foil != null)
						{
							Document.ViewManRemove(this, false);
							OnParentTransformed(eventArgs);
							FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectRotated,
														eventArgs.Data as BaseObjectEventDataRotated, true);
							Document.ViewManInsert(this, false);
						}
						break;

					case BaseObjectEventDescription.ObjectMirrored:
						if (Foil != null)
						{
							Document.ViewManRemove(this, false);
							OnParentTransformed(eventArgs);
							FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectMirrored,
														eventArgs.Data as BaseObjectEventDataMirrored, true);
							Document.ViewManInsert(this, false);
						}
						break;

					// If Data is not a Matrix4, OnParentTransformed changes nothing and null is
					// forwarded.
					case BaseObjectEventDescription.ObjectTransformed:
						if (Foil != null)
						{
							Document.ViewManRemove(this, false);
							OnParentTransformed(eventArgs);
							FireBaseObjectModifiedEvent(BaseObjectEventDescription.ObjectTransformed,
														eventArgs.Data as Matrix4, true);
							Document.ViewManInsert(this, false);
						}
						break;
				}
			}
		}

		public override void OnReconstructReferences()
		{
			base.OnReconstructReferences();

			// Requires objectDocument. A guid that is not found, or that names something other
			// than a BaseObject, leaves the parent null.
			if (parentGuid == Guid.Empty)
				parentObject = null;
			else
				parentObject = objectDocument.FindBaseObjectByGuid(parentGuid) as BaseObject;
		}

		public override void OnDeserializationFinished()
		{
			base.OnDeserializationFinished();

			// Passing true refreshes only the text after loading, so the stored position is not
			// replaced by auto placement.
			BuildText(true);
		}

		#region Dialogs
		public override IList PreparePageDialog(CyDialogPageArgs args)
		{
			// Null arguments give null instead of a page list.
			if (args == null)
				return null;

			IList list = AddDialogPages(args);

			args.PageDialog.DataEventHandling = PageEventHandlingType.DoNothing;
			args.PageDialog.DefaultsEventHandling = PageEventHandlingType.DoNothing;

			return list;
		}
		#endregion

		#region Serialization

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Set before the base writes its data, so the stream is marked version 2 to match the
			// ChildTextIndex entry below.
			ObjectVersion = 2;

			base.GetObjectData(info, context);

			// Guid.Empty stands for no parent and is read back as null.
			info.AddValue("Parent", parentObject != null ? parentObject.ObjectGuid : Guid.Empty);

			// added with object-version 2
			info.AddValue("ChildTextIndex", childTextIndex);
		}
		#endregion

		#region Properties
		public BaseObject Parent
		{
			get { return parentObject; }
			set
			{
				// Assigning the same object does nothing. Otherwise the old parent's reference is
				// removed, and a reference to the new parent is added unless one already exists.
				// Null just clears.
				if (!ReferenceEquals(parentObject, value))
				{
					if (parentObject != null)
						RemoveReferenceTo(parentObject);
					parentObject = value;
					if (parentObject != null)
					{
						if (!HasReferenceTo(parentObject))
							AddReferenceTo(parentObject);
					}
				}
			}
		}
		public ChildTextProperties ChildTextProps
		{
			// Null when objectProps has no ChildTextProperties entry, as for labels.
			get { return objectProps.GetTypedObject(typeof(ChildTextProperties)) as ChildTextProperties; }
		}
		public int ChildTextIndex
		{
			get { return childTextIndex; }
		}
		#endregion

		public void RebuildText()
		{
			BuildText(false);
		}

		internal void ChangeGuid()
		{
			objectGuid = Guid.NewGuid();
		}

		/// <summary>
		/// Rebuilds the text, including auto placement, only for change and undo-change events.
		/// </summary>
		protected virtual void OnParentChanged(BaseObjectEventArgs eventArgs)
		{
			switch (eventArgs.Description)
			{
				case BaseObjectEventDescription.ObjectChanged:
				case BaseObjectEventDescription.ObjectUndoChanged:
					BuildText(false);
					break;
			}
		}

		/// <summary>
		/// Applies the parent's transformation without an undo entry. For a move, base.Move
		/// bypasses this class's Move, so AutoPlace stays on.
		/// </summary>
		protected virtual void OnParentTransformed(BaseObjectEventArgs eventArgs)
		{
			switch (eventArgs.Description)
			{
				case BaseObjectEventDescription.ObjectMoved:
					base.Move(eventArgs.Data as Vector3, false);
					break;

				case BaseObjectEventDescription.ObjectRotated:
					BaseObjectEventDataRotated rotData = eventArgs.Data as BaseObjectEventDataRotated;
					if (rotData != null)
						Rotate(rotData.Center, rotData.Axis, rotData.Angle, false);
					break;
				case BaseObjectEventDescription.ObjectMirrored:
					BaseObjectEventDataMirrored mirrorData = eventArgs.Data as BaseObjectEventDataMirrored;
					if (mirrorData != null)
						Mirror(mirrorData.Center, mirrorData.Axis, false);
					break;

				case BaseObjectEventDescription.ObjectTransformed:
					Matrix4 tm = eventArgs.Data as Matrix4;
					if (tm != null)
						Transform(tm, false);
					break;
			}
		}

		#region Helper Methods

		/// <summary>
		/// Throws if the text is already in a foil, or if neither the stored guid nor the parent's
		/// foil gives one. A view-specific text must go to a BView and is inserted only into that
		/// view's map. Returns false when the guid names no BFoil.
		/// </summary>
		private bool InsertIntoFoil()
		{
			if (objectFoil != null)
				throw new BaseInvalidOperationException("BChildText already inserted.");

			if (objectFoilGuid == Guid.Empty)
			{
				if (parentObject != null && parentObject.Foil != null)
					objectFoilGuid = parentObject.Foil.ObjectGuid;
				else
					throw new BaseInvalidOperationException("No valid foil-Guid to insert a BChildText.");
			}

			BFoil foil = objectDocument.FindBaseObjectByGuid(objectFoilGuid) as BFoil;
			if (foil != null)
			{
				if (IsViewSpecific)
				{
					BView bView = foil as BView;
					if (bView == null)
						throw new BaseInvalidOperationException("A view-specific BChildText should be inserted to a view-foil!");

					objectDocument.InsertExclusively(this, bView.View.ViewMap, Document.UndoMode.None);
				}
				else
					objectDocument.Insert(this, foil, Document.UndoMode.None);
			}
			return (objectFoil != null);
		}

		/// <summary>
		/// Does nothing unless the parent implements IChildTextProvider and ChildTextProperties
		/// exist. Provider exceptions are logged rather than thrown, so a failing parent leaves the
		/// earlier text or position in place.
		/// </summary>
		private void BuildText(bool doNotChangePosition)
		{
			IChildTextProvider parent = parentObject as IChildTextProvider;
			if (parent == null)
				return;

			ChildTextProperties textProps = ChildTextProps;
			if (textProps == null)
				return;

			if (textProps.AutoText)
			{
				try
				{
					TextProperties props = TextProps;
					if (props != null)
					{
						string text = parent.GetAutoText(childTextIndex);
						if (text != null)
						{
							props.Text = text;
							// Recomputes rectHeight and rectWidth for the new text in the active
							// view; drawing uses them.
							props.UpdateWorldDimensions(Application.ActiveView, ref rectHeight, ref rectWidth);
						}
					}
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}
			}

			// With doNotChangePosition set, only the text is refreshed.
			if (doNotChangePosition)
				return;

			if (textProps.AutoPlace)
			{
				try
				{
					Vector3 position = parent.GetAutoPosition(childTextIndex);
					// A null position leaves the transformation, angle and alignment unchanged.
					if (position != null)
					{
						TextProperties textProperties = TextProps;
						if (textProperties != null)
						{
							textProperties.Angle = parent.GetAutoAngle(childTextIndex);
							textProperties.TextData.HAlign = parent.GetAutoHAlign(childTextIndex);
							textProperties.TextData.VAlign = parent.GetAutoVAlign(childTextIndex);
						}

						// Resetting first makes the transformation the provider's position alone,
						// so earlier rotation or mirroring is not carried over.
						transformation.Reset();
						transformation.MoveTo(position);
					}
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}
			}
		}
		#endregion
	}
}
