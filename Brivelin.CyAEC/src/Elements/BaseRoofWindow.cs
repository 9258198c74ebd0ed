using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A window set into a roof surface: it stands on a roof crease (the crease's rafters are
	/// trimmed around it) instead of in a wall.
	/// </summary>
	[Serializable]
	public class BaseRoofWindow : BaseWindow, IRoofElement
	{
		[NonSerialized]
		private RoofCrease parentRoofCrease;
		[NonSerialized]
		private bool autoValidateRoofCrease = true;

		public BaseRoofWindow(Document doc, BaseWall wall, Transform3D placement, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc, wall, placement, insertionPoint, properties, cloneProperties)
		{
			// Drawn over its roof in a plan, and found before it under the cursor (as a dormer).
			drawingPriority = AECManager.wallDrawingPriority + 2;
		}

		public BaseRoofWindow(BaseRoofWindow source)
			: base(source)
		{
			parentRoofCrease = source.parentRoofCrease;
			autoValidateRoofCrease = source.autoValidateRoofCrease;
		}

		protected BaseRoofWindow(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			autoValidateRoofCrease = true;
		}

		/// <summary>
		/// The roof crease the window stands on, or null while it follows the cursor.
		/// </summary>
		public RoofCrease ParentRoofCrease
		{
			get { return parentRoofCrease; }
		}

		public void SetParentRoofCrease(RoofCrease crease)
		{
			parentRoofCrease = crease;
		}

		/// <summary>
		/// False for a window that follows the cursor: it is not checked against a roof, having
		/// none yet.
		/// </summary>
		public bool AutoValidateRoofCrease
		{
			get { return autoValidateRoofCrease; }
			set { autoValidateRoofCrease = value; }
		}

		/// <summary>
		/// The window was hung under another parent (its roof was rebuilt): it stands on the crease
		/// of that roof under it, where the roof places it again, and its solid follows.
		/// </summary>
		public virtual void OnParentChanged()
		{
			AECRoofElement roof = Parent as AECRoofElement;
			RoofCrease crease = roof == null ? null : roof.GetRoofCreaseAtPos(new Vector3(transformation.Matrix.Origin));
			if (crease != null)
				parentRoofCrease = crease;
			ConstructSolidGeometry();
		}

		/// <summary>
		/// The roof was computed again: the solid follows its surfaces.
		/// </summary>
		public virtual void OnParentRebuilt()
		{
			ConstructSolidGeometry();
		}

		/// <summary>
		/// A window put into a roof in the document has the roof rebuilt, so that its rafters are
		/// cut around it at once; one put in without a roof (a copy pasted or copied, cloned alone)
		/// is hung under the roof under its place first, as its tool hangs one.
		/// </summary>
		public override void FinalizeInsert(bool sendEvents)
		{
			base.FinalizeInsert(sendEvents);
			AECRoofElement roof = Parent as AECRoofElement ?? HangUnderRoofAtPlace();
			if (roof != null)
				roof.RebuildTreeInDocument();
		}

		/// <summary>
		/// A window given new properties has its roof rebuilt, so that its rafters are cut around
		/// the window's new size.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			AECRoofElement roof = Parent as AECRoofElement;
			if (roof != null)
				roof.RebuildTreeInDocument();
		}

		/// <summary>
		/// A window moved, turned or mirrored (also by Undo and Redo) stands on the crease under its
		/// new place, on the roof's face there as its tool places one, and has its roof rebuilt, so
		/// that its rafters are cut around it there at once. Moved off its roof it leaves it (the
		/// roof is rebuilt without it) for the roof under its new place, or stands free.
		/// </summary>
		public override void FinalizeTransform()
		{
			base.FinalizeTransform();
			AECRoofElement roof = Parent as AECRoofElement;
			Vector3 onRoof = new Vector3(transformation.Matrix.Origin);
			if (roof == null || roof.GetRoofCreaseAtPos(onRoof) == null)
			{
				if (roof != null)
				{
					Parent = null;
					if (parentRoofCrease != null)
						parentRoofCrease.RoofWindowList.Remove(this);
					roof.RebuildTreeInDocument();
				}
				roof = HangUnderRoofAtPlace();
				if (roof != null)
					roof.RebuildTreeInDocument();
				return;
			}
			transformation.Move(0.0, 0.0, onRoof.z - transformation.Matrix.Origin.z);
			OnParentChanged();
			roof.RebuildTreeInDocument();
		}

		// Hangs the window under the roof under its place on its foil, on the crease there, and
		// returns that roof; null (the window stands free) where none lies under it.
		private AECRoofElement HangUnderRoofAtPlace()
		{
			if (objectFoil == null)
				return null;
			foreach (IBaseObject obj in objectFoil.BaseObjectList)
			{
				AECRoofElement roof = obj as AECRoofElement;
				Vector3 onRoof = new Vector3(transformation.Matrix.Origin);
				RoofCrease crease = roof == null ? null : roof.GetRoofCreaseAtPos(onRoof);
				if (crease == null)
					continue;
				transformation.Move(0.0, 0.0, onRoof.z - transformation.Matrix.Origin.z);
				parentRoofCrease = crease;
				roof.AddChildElement(this, false);
				return roof;
			}
			return null;
		}

		/// <summary>
		/// A window deleted by hand or whose insertion is undone leaves its roof and crease, and
		/// the roof is rebuilt without its hole; one that leaves the document with its roof's tree
		/// (reactive) stays in it. An undone one stays hung under its roof for a Redo (it only
		/// left the roof's children, in AECElement).
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			base.UpdateModified(eventArgs);
			AECRoofElement roof = Parent as AECRoofElement;
			if (roof == null || eventArgs.Reactive || (eventArgs.Description != BaseObjectEventDescription.ObjectDocRemoved && eventArgs.Description != BaseObjectEventDescription.ObjectUndoRemoved))
				return;
			if (eventArgs.Description == BaseObjectEventDescription.ObjectDocRemoved)
				roof.RemoveChildElement(this, false);
			if (parentRoofCrease != null)
				parentRoofCrease.RoofWindowList.Remove(this);
			roof.RebuildTreeInDocument();
		}

		public override object Clone()
		{
			BaseRoofWindow clone = new BaseRoofWindow(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseRoofWindow(this);
		}

		/// <summary>
		/// The roof window's size, object file, height and reveals.
		/// </summary>
		public Brivelin.CyAEC.Elements.Openings.BaseRoofWindowProperties RoofWindowProps
		{
			get { return objectProps.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.BaseRoofWindowProperties)) as Brivelin.CyAEC.Elements.Openings.BaseRoofWindowProperties; }
		}

		/// <summary>
		/// The window's outline in its own coordinates, which its transformation lays into the roof
		/// (a chimney placed over the cladding leaves it out).
		/// </summary>
		public Poly3 GetTopViewPoly()
		{
			return GetOpeningPoly3(OpeningContourType.BaseRoofWindowShapePoly3);
		}

		/// <summary>
		/// The window's pane: its width along the eaves and its height up the slope around its
		/// origin on the roof surface, laid into the surface as its tool turned it.
		/// </summary>
		public override void ConstructSolidGeometry()
		{
			ClearSolidGeometry();
			solidFacePolys.Clear();
			DisposeVisualizationObject(false);
			if (Util.NearZero(Width) || Util.NearZero(Height))
				return;
			Solid pane = new Solid();
			pane.Box(new Vector3(Width, PaneThickness, Height));
			pane.Transform(Matrix4.Translation(-Width / 2.0, -PaneThickness / 2.0, -Height / 2.0));
			Transform3D rotation = new Transform3D();
			rotation.RotateX(RefNormalRotationXY);
			rotation.RotateZ(RefNormalRotationZ);
			pane.Transform(rotation.Matrix);
			pane.Transform(Matrix4.Translation(transformation.Matrix.Origin));
			solids.Add(pane);
		}
	}
}
