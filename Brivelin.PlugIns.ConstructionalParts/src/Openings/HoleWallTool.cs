/*
 * Places a wall hole with a single click, using a cached preview hole built from the registered
 * wall-hole properties. The constructor makes that preview the cursoring object and builds a 3D
 * cursor from its solid, plus the arrow if there is one. UpdateCursor and UpdateCursor3D refresh
 * the 2D outline and the 3D geometry from the preview. ElementWidth and GetInsertionLevel give the
 * base wall tool the preview's width, level and height. TransferPoint clones the preview, places
 * the clone at the current point plus the toggle offset, and inserts it as a child of the wall
 * under the cursor.
 */
using CyUtil = Brivelin.PrilaZo;
namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class HoleWallTool : CyAEC.Elements.Wall.WallElementTool
	{
		public HoleWallTool (CyCore.Document doc, CyCore.BFoil foil, string undoText, CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
			: base (doc, foil, undoText, cursor, exclusiveMode, 1)
		{
			CyCore.Collections.BasePropertiesCollList props = CyCore.Application.BaseProps.FindBasePropertiesList (typeof (CyAEC.Elements.BaseHole), (int)CyAEC.Elements.Openings.HoleType.Wall);
			// An empty list gets a wall-hole default without logging.
			if (props.Count == 0)
				props.Add (new CyAEC.Elements.Openings.BaseHoleProperties (CyAEC.Elements.Openings.HoleType.Wall));

			// Built with no parent, contour or transform; it serves only as the preview and as the
			// template cloned on each click.
			CyAEC.Elements.BaseHole holeCreateCached = new CyAEC.Elements.BaseHole (doc, null, null, null, CyMath.Vector3.zeroVector, props,
				CyAEC.Elements.Openings.HoleType.Wall, true);

			cursoringObject = holeCreateCached;

			UpdateToggleOffsets();

			HoleCursor cursor2 = new HoleCursor (this);

			cursor2.Cursor3D = Brivelin.CyVisu.Public.SceneManager.CreateGroupNode();
			cursor2.Cursor3D.AddChild (holeCreateCached.OpeningSolid.VisualizationObject (null));

			if (arrowObject != null)
				cursor2.Cursor3D.AddChild (arrowObject);

			// Replaces the cursor that was passed to the base constructor.
			this.cursor = cursor2;
		}


		public override double ElementWidth
		{
			get
			{
				CyAEC.Elements.BaseHole hole = cursoringObject as CyAEC.Elements.BaseHole;
				if (hole != null)
					return hole.Width;

				return base.ElementWidth;
			}
			set
			{
				CyAEC.Elements.BaseHole hole = cursoringObject as CyAEC.Elements.BaseHole;
				if (hole != null)
					hole.Width = value;
			}
		}


		public override double GetInsertionLevel()
		{
			CyAEC.Elements.BaseHole hole = cursoringObject as CyAEC.Elements.BaseHole;
			// The insertion height is the hole's centre: plane z 0, level 0.9 and height 1.2 give
			// 0.9 + 0.6 = 1.5.
			if (hole != null)
				return foil.WorkingPlane.PlanePoint.z + hole.Level + (0.5 * hole.Height);

			return base.GetInsertionLevel();
		}


		[System.Diagnostics.CodeAnalysis.SuppressMessage ("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Nothing to do here.")]
		protected override void UpdateCursor()
		{
			HoleCursor holeCursor = cursor as HoleCursor;
			if (holeCursor == null)
				return;

			// Both cases clear the outline lines. Without a wall the default pointer shows, and
			// over a wall at an invalid spot the No cursor shows.
			if (InsertionWall == null || !ValidPosition)
			{
				holeCursor.Lines3DClear();
				holeCursor.TypeOfCursor = Brivelin.CyCore.Cursors.CursorStandard.CursorType.Custom;
				if (InsertionWall != null)
					FormCursor = System.Windows.Forms.Cursors.No;
				else
					FormCursor = System.Windows.Forms.Cursors.Default;

				return;
			}

			CyAEC.Elements.BaseHole hole = cursoringObject as CyAEC.Elements.BaseHole;
			if (hole == null)
				return;

			FormCursor = System.Windows.Forms.Cursors.Default;

			CyMath.Collections.Poly3ExList cursorPolys = hole.GetOpeningPolys();
			// A copy of the arrow edges is appended, so the rotation below leaves arrowEdges as
			// they are.
			if (arrowEdges != null)
				cursorPolys.AddRange (arrowEdges.Copy());

			if (cursorPolys != null)
				cursorPolys.Rotate (CyMath.Vector3.zeroVector, CyMath.Vector3.unitZ, hole.RefNormalRotationZ);

			holeCursor.TypeOfCursor = CyCore.Cursors.CursorStandard.CursorType.AEC;
			holeCursor.Lines3DClear();
			if (cursorPolys != null)
				holeCursor.Lines3DAddPolys (cursorPolys);
		}


		protected override void UpdateCursor3D()
		{
			CyAEC.Elements.BaseOpening baseHole = cursoringObject as CyAEC.Elements.BaseOpening;
			if (baseHole == null)
				return;

			// A new group node is built on each update, so the 3D cursor shows the preview's
			// current solid.
			cursor.Cursor3D = Brivelin.CyVisu.Public.SceneManager.CreateGroupNode();
			cursor.Cursor3D.AddChild (baseHole.OpeningSolid.VisualizationObject (null));

			if (arrowObject != null)
				cursor.Cursor3D.AddChild (arrowObject);
		}


		protected override Result TransferPoint (CyMath.Vector3 point)
		{
			// The base call runs first, and InsertionWall and ValidPosition are checked after it;
			// its result is ignored.
			base.TransferPoint (point);

			if (InsertionWall == null || !ValidPosition)
				return Result.None;

			bool viewManTogglesAreEnabled = document.DisableAllViewMans (CyCore.ViewManEnableToggleFlags.Elements3D);

			try
			{
				CyAEC.Elements.BaseHole hole = cursoringObject.Clone() as CyAEC.Elements.BaseHole;
				// Returning here inside try still runs finally, so the view managers are turned
				// back on.
				if (hole == null)
					return Result.Crash;

				// The clone is detached from any parent before it is added to InsertionWall.
				hole.SetInsertionParent (null);
				document.ViewManRemove (InsertionWall, false);

				// The transform is reset and then rotated and moved as in the cursor preview,
				// shifted by ToggleOffset.
				hole.Transformation.Reset();
				hole.Transformation.RotateZ (hole.RefNormalRotationZ);
				hole.Transformation.Move (currentPoint + ToggleOffset);

				document.Insert (hole, foil, undoText);

				InsertionWall.AddChildElement (hole, false);
				document.ViewManInsert (InsertionWall, false);
			}
			catch (System.Exception ex)
			{
				CyUtil.Logging.Log (this, ex);
			}
			finally
			{
				if (viewManTogglesAreEnabled)
					document.EnableAllViewMans (true);
			}

			return Result.None;
		}
	}
}
