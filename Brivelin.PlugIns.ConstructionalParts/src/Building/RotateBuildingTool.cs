using System;
using System.Collections.Generic;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.PlugIns.ConstructionalParts.Building
{
	/// <summary>
	/// Provides a tool with the functionality to rotate a building.
	/// </summary>
	public class RotateBuildingTool : Tool, IRotationTool
	{
		/// <summary>
		/// Collects only top-level transformable objects, so a child whose parent also moves is not
		/// rotated twice.
		/// </summary>
		private readonly BaseObjectCollList mBaseObjectsInBuilding = new BaseObjectCollList();
		/// <summary>
		/// Rotation is always about the vertical Z axis; CalculateAngle relies on this to drop the
		/// Z component.
		/// </summary>
		private readonly Vector3 mAxis = new Vector3(0.0, 0.0, 1.0);
		/// <summary>
		/// Zero angle points along +Y; angles are measured from this direction.
		/// </summary>
		private readonly Vector3 mBaseAxis = new Vector3(0.0, 1.0, 0.0);
		private BBuilding mBuilding;
		private Poly3List mBuildingOutlines;
		/// <summary>
		/// Null until the pivot is known; TransferPoint treats null as "first click picks the
		/// pivot".
		/// </summary>
		private Vector3 mStartPoint;
		private double mCurrentAngle;

		/// <summary>
		/// Initializes a new instance of the <see cref="RotateBuildingTool"/> class.
		/// </summary>
		/// <param name="viewMap">The start view map in which the tool is created.</param>
		/// <param name="doc">The document in which the objects should be rotated.</param>
		/// <param name="foil">The current building foil of the document.</param>
		/// <param name="undoText">The undo text.</param>
		/// <param name="cursor">The cursor.</param>
		/// <param name="exclusiveMode">The exclusive mode.</param>
		/// <param name="withReferencePoint">TRUE if building should rotate arround reference point, otherwise center of building.<br/>
		/// FALSE if building should rotate arround center of building.</param>
		public RotateBuildingTool(IViewMap viewMap, Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, bool withReferencePoint)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// Forced to Exclusive regardless of the exclusiveMode argument passed to the base.
			exclusivityMode = ExclusiveMode.Exclusive;
			startViewMap = viewMap;

			var bfoilAec = foil as BFoilAEC;
			if (bfoilAec != null)
			{
				mBuilding = bfoilAec.Story.Building;
				BuildBaseObjectsInBuilding();
				CalculateBuildingOutlines();

				// With no outline there is no preview and no pivot, so the cursor falls back to a
				// plain cross.
				if (!withReferencePoint && mBuildingOutlines != null)
				{
					var poly2LList = new Poly2List();
					foreach (Poly3 poly3 in mBuildingOutlines)
					{
						poly2LList.Add(new Poly2(poly3));
					}
					// Pivot is the centre of the 2D bounding box of all outlines, e.g. a box from
					// (0,0) to (10,4) gives (5,2).
					Vector2 poly2Center = poly2LList.GetBBox().GetCenter();

					mStartPoint = new Vector3(poly2Center);
					// Seeds the base tool's last point with the pivot so the first angle is
					// measured from there.
					lastTransferPoint = new Vector3(mStartPoint);
					this.cursor = new RotateBuildingCursor(this, mBaseObjectsInBuilding, mBuildingOutlines, mStartPoint);
				}
				else
					this.cursor = new CursorStandard(this, CursorStandard.CursorType.TargetCross);

				// Without a reference point the pivot is already known, so the angle options can
				// show at once; otherwise they appear after the first click.
				if (!withReferencePoint)
					optionsControl = new ToolRotateOptionsControl(this);
			}
		}

		/// <summary>
		/// Transfers the point.
		/// </summary>
		/// <param name="point">The point of this tool.</param>
		/// <returns>Value specifying whether the operation of this tool was finished or not (finished, unfinished, no data).</returns>
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			// Without outlines the tool cannot preview and never rotates.
			if (mBuildingOutlines == null)
				return Result.NoData;

			// First click only fixes the pivot and swaps in the preview cursor; the rotation needs
			// a second point.
			if (mStartPoint == null)
			{
				mStartPoint = new Vector3(currentPoint);
				optionsControl = new ToolRotateOptionsControl(this);
				// The options control changed, so views refresh before the cursor changes.
				UpdateAllViews(ViewUpdateReason.SuggestNoRebuild);

				cursor = new RotateBuildingCursor(this, mBaseObjectsInBuilding, mBuildingOutlines, mStartPoint);
				UpdateAllViews(ViewUpdateReason.CursorChange);

				return Result.NoData;
			}

			// The angle is recomputed from the clicked point, so a typed angle set just before is
			// replaced here.
			mCurrentAngle = CalculateAngle(point);
			Apply();

			return Result.Finished;
		}

		/// <summary>
		/// Performs all tasks required during a mouse move.
		/// </summary>
		/// <param name="sender">The source View that reported the event.</param>
		/// <param name="e">A MouseEventArgs that contains the event data.</param>
		/// <param name="viewMap">IViewMapGeo on which the mouse event occurred</param>
		/// <returns>Value specifying whether the operation was finished or not (finished, unfinished, no data).</returns>
		public override Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
		{
			Result result = base.OnMouseMove(sender, e, viewMap);
			// Keeps the preview and the options control in step with the mouse on every move.
			mCurrentAngle = CalculateAngle(currentPoint);

			var toolOptionsControl = optionsControl as ToolRotateOptionsControl;
			if (toolOptionsControl != null)
				toolOptionsControl.CurrentAngle = mCurrentAngle;
			return result;
		}

		/// <summary>
		/// Sets the text that should be displayed in the status bar of the application.
		/// </summary>
		public override void SetStatusbarText()
		{
			if (mStartPoint == null)
			{
				Application.StatusbarText = ResourceHelper.GetString("strReferencePoint");
			}
			else
			{
				// Angle is stored in radians but shown in degrees to one decimal, e.g. 1.5708 rad
				// is shown as 90 °.
				double round = Util.Round(Util.RadiansToDegrees(mCurrentAngle), 1);
				Application.StatusbarText = string.Format("{0}: {1} °", ResourceHelper.GetString("strStatusToolAngle"), round);
			}
		}

		/// <summary>
		/// Called on Esc key or double click, all resources used in the tool are released here.
		/// </summary>
		/// <param name="aborted">TRUE if job was aborted.</param>
		/// <returns>Value specifying whether the operation of this tool was finished or not (finished, unfinished, no data).</returns>
		public override Result Finish(bool aborted)
		{
			Result result = base.Finish(aborted);

			// Applies the current angle only for a normal, completed finish; an abort leaves the
			// building unchanged.
			if (!aborted && result == Result.Finished)
			{
				Apply();
			}

			if (aborted)
				return result;
			// A non-aborted finish always reports NoData, so the options control's OK button never
			// pops the tool stack after this tool.
			return Result.NoData;
		}

		/// <summary>
		/// Performs all tasks required to rotate the objects of the building.
		/// </summary>
		private void Apply()
		{
			// A zero angle would create an empty undo step, so nothing is rotated.
			if (Util.Abs(mCurrentAngle) < double.Epsilon)
				return;

			// View managers are disabled during the rotation and re-enabled only if this call
			// disabled them, even when the rotation throws.
			bool viewManEnablesChanged = document.DisableAllViewMans(ViewManEnableToggleFlags.InvertSeeThrough);
			try
			{
				// CalculateAngle measures counter-clockwise from +Y, as RotateObjects turns.
				document.RotateObjects(mBaseObjectsInBuilding, mStartPoint, mAxis, mCurrentAngle, true, false, ResourceHelper.GetString("strBuilding"));
			}
			finally
			{
				if (viewManEnablesChanged)
					document.EnableAllViewMans(true);
			}

			UpdateAllViews(ViewUpdateReason.SuggestNoRebuild);
		}

		/// <summary>
		/// Returns the angle of rotation in radians.
		/// </summary>
		/// <param name="point">The point in 3D space.</param>
		/// <returns>Returns the angle of rotation in radians.</returns>
		public double CalculateAngle(Vector3 point)
		{
			if (mStartPoint == null || mAxis == null || mBaseAxis == null)
				return 0.0;

			Vector3 pnt = point - mStartPoint;

			//in case of one of the major axes as the rotation axis,
			//remove that component from the view vector to get an exact result
			if (mAxis.NearEqual(Vector3.unitX))
			{
				pnt.x = 0.0;
			}
			else if (mAxis.NearEqual(Vector3.unitY))
			{
				pnt.y = 0.0;
			}
			else if (mAxis.NearEqual(Vector3.unitZ))
			{
				pnt.z = 0.0;
			}

			// A point on the pivot, or on the axis through it, has no direction; the angle is then
			// 0.
			if (pnt.Normalize() < double.Epsilon)
				return 0.0;

			// For axis Z and base Y, this cross product is (-1,0,0), which tells the two
			// half-planes apart.
			Vector3 cross = mAxis.CrossProduct(mBaseAxis);

			// Acos returns 0 to π only, so the loops after it do not change the value.
			double angle = Math.Acos(mBaseAxis.DotProduct(pnt));

			while (angle < 0.0)
				angle += (2 * Math.PI);

			while (angle > 2 * Math.PI)
				angle -= (2 * Math.PI);

			if (angle < double.Epsilon)
				return 0.0;

			// Points on the +X side get 2π minus the angle, giving a full 0..2π range: (-1,0) gives
			// π/2, (1,0) gives 3π/2.
			if (cross.DotProduct(pnt) < 0.0)
				angle = (2 * Math.PI) - angle;

			return angle;
		}

		/// <summary>
		/// Calculates all outlines of the building on all stories.
		/// </summary>
		private void CalculateBuildingOutlines()
		{
			var resultPoly2List = new Poly2List();

			for (int i = 0; i < mBuilding.Stories.Count; i++)
			{
				BStory story = mBuilding.Stories[i];
				Poly2List storyOutlines = story.GetOutlineContours();

				if (storyOutlines != null && storyOutlines.Count != 0)
					resultPoly2List.AddRange(storyOutlines);
			}

			// All story outlines are merged into one convex hull at height 0, so the preview is a
			// single polygon.
			if (resultPoly2List.Count > 0)
				mBuildingOutlines = new Poly3List { new Poly3(resultPoly2List.ConvexHull(), 0.0) };
			else
			{
				//If no storyline, use all objects of the building to work out the building outlines
				var topView = startViewMap.ViewMan as ViewMan2D;
				// The fallback only works when the tool was started from a 2D view; otherwise the
				// outline stays null and the tool does nothing.
				if (topView != null)
				{
					mBuildingOutlines = new Poly3List();
					foreach (BaseObject baseObject in mBaseObjectsInBuilding)
					{
						var baseConstructionalElement = baseObject as BConstructionalElement;
						if (baseConstructionalElement != null)
							mBuildingOutlines.Add(new Poly3(baseConstructionalElement.GetPoly2D(topView)));
					}
				}
			}
		}

		/// <summary>
		/// Adds all base objects in the building to the list.
		/// </summary>
		private void BuildBaseObjectsInBuilding()
		{
			mBaseObjectsInBuilding.Clear();

			foreach (BStory story in mBuilding.Stories)
			{
				foreach (BFoil foil in story.Foils.BaseObjectList)
				{
					foreach (BaseObject baseObject in foil.BaseObjectList)
					{
						var baseAecObject = baseObject as AECElement;
						// Elements that are part of a tree are skipped.
						if (baseAecObject != null && baseAecObject.IsPartOfTree)
							continue;
						if (!baseObject.IsMutableBy(Modifications.Transform))
							continue;
						BaseObject parent = baseObject.GetMutationParent(Modifications.Transform);
						// An object whose parent can be transformed is left out, since moving the
						// parent already moves it.
						if (parent != null && parent.IsMutableBy(Modifications.Transform))
							continue;

						mBaseObjectsInBuilding.Add(baseObject);
					}
				}
			}
		}

		/// <summary>
		/// Gets the axis.
		/// </summary>
		public Vector3 Axis
		{
			get { return mAxis; }
		}

		/// <summary>
		/// Gets the base axis.
		/// </summary>
		public Vector3 BaseAxis
		{
			get { return mBaseAxis; }
		}

		/// <summary>
		/// Gets the start point.
		/// </summary>
		public Vector3 StartPoint
		{
			get { return mStartPoint; }
		}

		/// <summary>
		/// Sets the current rotational angle.
		/// </summary>
		public double CurrentAngle
		{
			set
			{
				// Status bar text is refreshed only on a real change, which avoids redraws from
				// repeated equal values.
				if (!Util.NearEqual(mCurrentAngle, value))
				{
					mCurrentAngle = value;
					SetStatusbarText();
				}
			}
		}
	}
}
