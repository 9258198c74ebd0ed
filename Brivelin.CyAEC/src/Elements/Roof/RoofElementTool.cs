using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;

namespace Brivelin.CyAEC.Elements.Roof
{
	/// <summary>
	/// Base of the tools that place an element on a roof surface (roof window, solar panel, a
	/// matrix of panels): the roof surface under the cursor (in plan) gives the crease the
	/// cursoring element is placed on; the element is turned into the surface's slope. The derived
	/// tool's TransferPoint inserts a copy after the base has found crease and position.
	/// </summary>
	public abstract class RoofElementTool : Tool
	{
		/// <summary>
		/// The element following the cursor; the derived tool inserts clones of it.
		/// </summary>
		protected AECElement cursoringObject;

		private RoofCrease insertionRoofCrease;
		private Poly3 insertionRoofCreaseSurface;
		private bool validPosition;

		protected RoofElementTool(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor)
			: this(doc, foil, undoText, cursor, ExclusiveMode.Exclusive, 1)
		{
		}

		protected RoofElementTool(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, int planPosition)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
		}

		public AECElement CursoringObject
		{
			get { return cursoringObject; }
		}

		/// <summary>
		/// The roof crease whose surface lies under the cursor, or null.
		/// </summary>
		public RoofCrease InsertionRoofCrease
		{
			get { return insertionRoofCrease; }
		}

		/// <summary>
		/// The surface of the insertion crease under the cursor (world coordinates), or null.
		/// </summary>
		public Poly3 InsertionRoofCreaseSurface
		{
			get { return insertionRoofCreaseSurface; }
		}

		/// <summary>
		/// True when the cursoring element lies on a roof surface at the current point.
		/// </summary>
		public bool ValidPosition
		{
			get { return validPosition; }
		}

		/// <summary>
		/// Shows the cursoring element where it would be placed.
		/// </summary>
		protected abstract void UpdateCursor(IViewMapGeo viewMap);

		/// <summary>
		/// Builds the 3D cursor anew from the cursoring element.
		/// </summary>
		protected virtual void UpdateCursor3D()
		{
		}

		/// <summary>
		/// The space key's offsets of the click point on the element (by default its own).
		/// </summary>
		protected virtual void UpdateToggleOffsets()
		{
			ResetToggleOffsets();
			if (cursoringObject != null)
				cursoringObject.AddToggleOffsets(toggleOffsets, Modifications.Move);
		}

		/// <summary>
		/// Finds the roof surface under the element's point (the point with the toggle offset, in
		/// plan) on the working foil: its crease becomes the insertion crease, the element's point
		/// is put onto the surface and the cursoring element is turned into the surface's slope.
		/// </summary>
		protected void FindInsertion(Vector3 point)
		{
			insertionRoofCrease = null;
			insertionRoofCreaseSurface = null;
			validPosition = false;
			if (foil == null || point == null)
				return;
			foreach (IBaseObject obj in foil.BaseObjectList)
			{
				AECRoofElement roof = obj as AECRoofElement;
				if (roof == null)
					continue;
				Vector3 pos = point + ToggleOffset;
				RoofCrease crease = roof.GetRoofCreaseAtPos(pos);
				if (crease == null)
					continue;
				insertionRoofCrease = crease;
				insertionRoofCreaseSurface = SurfaceAt(roof, pos);
				currentPoint = pos - ToggleOffset;
				break;
			}
			if (insertionRoofCreaseSurface == null)
				return;
			Vector3 normal = insertionRoofCreaseSurface.GetPolygonPlane().Normal;
			if (normal.z < 0.0)
				normal = -normal;
			double pitch = Math.Acos(Math.Min(1.0, normal.z));
			// The element's height (its z) runs up the slope, its width along the eaves.
			double rotationZ = Util.NearZero(normal.x) && Util.NearZero(normal.y) ? 0.0 : Math.Atan2(normal.x, -normal.y);
			BaseOpening opening = cursoringObject as BaseOpening;
			if (opening != null)
			{
				opening.RefNormalRotationZ = rotationZ;
				opening.RefNormalRotationXY = pitch - Math.PI / 2.0;
				opening.Transformation.Reset();
				opening.Transformation.RotateZ(rotationZ);
				opening.Transformation.Move(currentPoint + ToggleOffset);
			}
			// The element stands on the crease found (its roof checks it when it is added).
			if (cursoringObject is BaseRoofWindow)
				((BaseRoofWindow)cursoringObject).SetParentRoofCrease(insertionRoofCrease);
			else if (cursoringObject is BaseRoofPanel)
				((BaseRoofPanel)cursoringObject).SetParentRoofCrease(insertionRoofCrease);
			validPosition = true;
		}

		/// <summary>
		/// The roof's surface (world coordinates) under the point in plan, or null.
		/// </summary>
		private static Poly3 SurfaceAt(AECRoofElement roof, Vector3 point)
		{
			Vector2 p = new Vector2(point.x, point.y);
			foreach (Poly3 surface in roof.GetSurfaces(RoofStyleBaseProperties.RoofSurfaceFlags.converToGlobal | RoofStyleBaseProperties.RoofSurfaceFlags.IncludeDormerSurface))
			{
				if (surface.Points.Count >= 3 && new Poly2(surface).IsPointInside(p))
					return surface;
			}
			return null;
		}

		public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			Result result = base.OnMouseMove(sender, e, viewMap);
			FindInsertion(currentPoint - ToggleOffset);
			UpdateCursor(viewMap);
			UpdateAllViews(ViewUpdateReason.DrawCursor);
			return result;
		}

		/// <summary>
		/// Properties changed in the tool's dialog (OK) are given to the cursoring element, whose
		/// offsets and cursor follow its new size.
		/// </summary>
		public override void OnPropertiesChanged(int index, Brivelin.PrilaZo.Windows.Forms.DialogEventArgs e)
		{
			if (e.DialogResult != DialogResult.OK || cursoringObject == null || Properties == null)
				return;
			cursoringObject.ApplyDataToObject(Properties);
			UpdateToggleOffsets();
			UpdateCursor3D();
			UpdateCursor(null);
			UpdateAllViews(ViewUpdateReason.DrawCursor);
		}

		/// <summary>
		/// Finds crease and position of the clicked point; the derived tool inserts the element.
		/// </summary>
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			FindInsertion(point - ToggleOffset);
			return Result.GoOn;
		}
	}
}
