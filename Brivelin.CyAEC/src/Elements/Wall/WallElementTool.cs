using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Wall
{
	/// <summary>
	/// Base of the tools that insert an element into a wall (window, door, hole, cut-out): the
	/// wall of the working foil nearest to the cursor takes the cursoring element, which is turned
	/// along the wall and placed on its axis. A click inserts a copy of it (done by the derived
	/// tool's TransferPoint after the base has found wall and position).
	/// </summary>
	public abstract class WallElementTool : Tool
	{
		/// <summary>
		/// The element following the cursor; the derived tool inserts clones of it.
		/// </summary>
		protected AECElement cursoringObject;

		/// <summary>
		/// 3D arrow added to the cursor, showing the side the element opens to (null if none).
		/// </summary>
		protected ISceneNode arrowObject;

		/// <summary>
		/// Plan arrow of the cursor, in the element's own coordinates: it points from the wall's
		/// axis to the side the element opens to.
		/// </summary>
		protected Poly3ExList arrowEdges;

		private readonly PlanPositionType planPosition;
		private BaseWall insertionWall;
		private bool validPosition;

		protected WallElementTool(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
			: this(doc, foil, undoText, cursor, exclusiveMode, PlanPositionType.below)
		{
		}

		protected WallElementTool(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, int planPosition)
			: this(doc, foil, undoText, cursor, exclusiveMode, (PlanPositionType)planPosition)
		{
		}

		protected WallElementTool(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, PlanPositionType planPosition)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			this.planPosition = planPosition;
			Vector3List arrow = new Vector3List();
			arrow.Add(new Vector3(0.0, 0.0, 0.0));
			arrow.Add(new Vector3(0.0, -0.5, 0.0));
			arrow.Add(new Vector3(-0.1, -0.4, 0.0));
			arrow.Add(new Vector3(0.0, -0.5, 0.0));
			arrow.Add(new Vector3(0.1, -0.4, 0.0));
			arrowEdges = new Poly3ExList();
			arrowEdges.Add(new Poly3Ex(new Poly3(arrow, false)));
		}

		/// <summary>
		/// The wall nearest to the cursor, or null when no wall is under it.
		/// </summary>
		public BaseWall InsertionWall
		{
			get { return insertionWall; }
		}

		/// <summary>
		/// True when the cursoring element fits in the insertion wall at the current point.
		/// </summary>
		public bool ValidPosition
		{
			get { return validPosition; }
		}

		public AECElement CursoringObject
		{
			get { return cursoringObject; }
		}

		public PlanPositionType PlanPosition
		{
			get { return planPosition; }
		}

		/// <summary>
		/// Width of the element along the wall (the space key steps through its middle and ends).
		/// </summary>
		public virtual double ElementWidth
		{
			get { return 0.0; }
			set { }
		}

		/// <summary>
		/// The height of the element's reference point (the compass).
		/// </summary>
		public virtual double GetInsertionLevel()
		{
			return foil.WorkingPlane.PlanePoint.z;
		}

		/// <summary>
		/// The toggle offset, turned along the insertion wall.
		/// </summary>
		public override Vector3 ToggleOffset
		{
			get
			{
				Vector3 offset = new Vector3(base.ToggleOffset);
				BaseOpening opening = cursoringObject as BaseOpening;
				if (opening != null)
					offset.RotateZ(opening.RefNormalRotationZ);
				return offset;
			}
		}

		/// <summary>
		/// The space key puts the click point on the middle, the left or the right end of the
		/// element.
		/// </summary>
		protected void UpdateToggleOffsets()
		{
			toggleOffsets.Clear();
			double half = ElementWidth / 2.0;
			toggleOffsets.Add(new Vector3());
			toggleOffsets.Add(new Vector3(half, 0.0, 0.0));
			toggleOffsets.Add(new Vector3(-half, 0.0, 0.0));
		}

		/// <summary>
		/// Shows the cursoring element where it would be inserted.
		/// </summary>
		protected abstract void UpdateCursor();

		/// <summary>
		/// Builds the 3D cursor anew from the cursoring element.
		/// </summary>
		protected virtual void UpdateCursor3D()
		{
		}

		/// <summary>
		/// The wall of the foil nearest to the point, of those it lies in within their length and
		/// thickness, or null (also where an opening is moved or pasted to).
		/// </summary>
		public static BaseWall FindWall(BFoil foil, Vector3 point)
		{
			BaseWall nearest = null;
			double nearestDistance = double.MaxValue;
			Vector2 p = new Vector2(point);
			foreach (BaseWall wall in WallIntersector.WallsOf(foil, null))
			{
				Line3 axis = wall.CenterLine;
				if (axis.p1.GetDistanceTo(axis.p2) < BaseWall.Tolerance)
					continue;
				Vector3 foot = axis.PerpendicularPoint(new Vector3(point.x, point.y, axis.p1.z));
				double u;
				if (!axis.OnLineSegment(foot, 0.0, out u))
					continue;
				double distance = new Vector2(foot).GetDistanceTo(p);
				if (distance <= wall.Thickness / 2.0 + BaseWall.Tolerance && distance < nearestDistance)
				{
					nearest = wall;
					nearestDistance = distance;
				}
			}
			return nearest;
		}

		/// <summary>
		/// Finds the wall nearest to the point, of those it lies beside within their length, and
		/// puts the current point on its axis; the cursoring element is turned along the wall and
		/// tested for fitting.
		/// </summary>
		protected void FindInsertion(Vector3 point)
		{
			insertionWall = null;
			validPosition = false;
			BaseWall nearest = FindWall(foil, point);
			if (nearest == null)
				return;
			insertionWall = nearest;
			Line3 wallAxis = nearest.CenterLine;
			currentPoint = wallAxis.PerpendicularPoint(new Vector3(point.x, point.y, wallAxis.p1.z));
			BaseOpening opening = cursoringObject as BaseOpening;
			if (opening == null)
				return;
			Vector3 dir = nearest.Direction;
			opening.RefNormalRotationZ = Math.Atan2(dir.y, dir.x);
			opening.Transformation.Reset();
			opening.Transformation.RotateZ(opening.RefNormalRotationZ);
			opening.Transformation.Move(currentPoint + ToggleOffset);
			try
			{
				opening.CheckFits(nearest);
				validPosition = true;
			}
			catch (BaseArgumentException)
			{
				validPosition = false;
			}
		}

		public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			Result result = base.OnMouseMove(sender, e, viewMap);
			FindInsertion(currentPoint - ToggleOffset);
			UpdateCursor();
			UpdateAllViews(ViewUpdateReason.DrawCursor);
			return result;
		}

		/// <summary>
		/// Finds wall and position of the clicked point; the derived tool inserts the element.
		/// </summary>
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			FindInsertion(point - ToggleOffset);
			return Result.GoOn;
		}

		/// <summary>
		/// A click inserts a clone of the cursoring element, or nothing beside a wall: the tool
		/// stays for the next placement (the derived tools keep their cursoring element for it);
		/// only a cancelled or aborted insertion ends it.
		/// </summary>
		public override Result OnMouseDown(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			Result result = base.OnMouseDown(sender, e, viewMap);
			return result == Result.Done ? Result.GoOn : result;
		}
	}
}
