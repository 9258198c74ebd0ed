/*
 * Drives interactive placement of dimensions in a 2D view. Clicks arrive through TransferPoint,
 * which collects them in the inherited Points list and, for the N-point types, in measurePoints.
 * Once a type's click sequence is complete, it builds a BMeasure or BMeasureCumulative and inserts
 * it into the document or the starting view. The first mouse-down sets startViewMap, and
 * InsertMeasure, InsertHeightMeasure, ShowPreview and RemovePreview all work against that view.
 * The N-point types collect points until Enter or Finish sets lineMoving; the cumulative types
 * then show a preview at the dimension-line offset, push a line constraint and gather snapPoints,
 * so one more click picks a reference point. Every insertion path clears Points and Count
 * afterwards and returns GoOn, so the tool starts over for the next dimension.
 */
using System;
using System.Windows.Forms;
using System.Text;
using Brivelin.CyMath;
using Brivelin.PrilaZo;


using System.Drawing;
using Brivelin.CyGUI.Drawing;

using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.V2D;
using Cursor = Brivelin.CyCore.Cursors.Cursor;



namespace Brivelin.CyCore.Measurement
{
	/// <summary>
	/// Tool for inserting <see cref="BMeasure">measure dimensions</see>.
	/// </summary>
	public class MeasureTool : ToolNPoints
	{
		/// <summary>
		/// Phase of the cumulative N-point flow: 0 while collecting points, and nSteps once the
		/// preview is shown and the reference click is awaited. This class assigns it only 0 or
		/// nSteps.
		/// </summary>
		int step;
		/// <summary>
		/// 1 for Single and 2 for every other type, fixed in the constructor.
		/// </summary>
		readonly int nSteps;
		/// <summary>
		/// First clicked point of an N-point chain, used as the anchor when measurePoints are
		/// shifted, and exposed through P1.
		/// </summary>
		Vector3 firstPoint;
		/// <summary>
		/// Read and written only through P2.
		/// </summary>
		Vector3 secondPoint;
		MeasureType measureType;
		/// <summary>
		/// For N-point types, the accepted points on the dimension line (the first two clicks, then
		/// projections onto their line). For CumulativeAuto, a single point giving the offset
		/// dimension-line position. Its first entry is what InsertMeasure and ShowPreview compare
		/// with Points[0] to derive side and distance.
		/// </summary>
		readonly Vector3List measurePoints;
		/// <summary>
		/// Unit x/y direction from the first to the second collected N-point, exposed through
		/// Direction.
		/// </summary>
		Vector2 measureDirection;
		/// <summary>
		/// Properties registered for this measure type, or fresh defaults when none are registered.
		/// TransferPoint writes the text angle into it before each insertion.
		/// </summary>
		readonly MeasureProperties measureProps;
		/// <summary>
		/// Set by Finish or by a Done key result once N-point collection is ended; the next click
		/// then places the dimension line instead of adding a point.
		/// </summary>
		bool lineMoving;
		/// <summary>
		/// Temporary view-specific dimension drawn by ShowPreview; null while no preview is shown.
		/// </summary>
		BMeasure previewMeasure;
		/// <summary>
		/// Constraint pushed by ShowPreview. RemovePreview pops it only while it is still on top of
		/// the stack.
		/// </summary>
		ToolConstraintLine constraintLine;
		/// <summary>
		/// Endpoints of the preview's measure lines at the preview offset, without duplicates. Each
		/// ShowPreview rebuilds the list, and the reference click searches it.
		/// </summary>
		Vector3List snapPoints;
		/// <summary>
		/// Snap point chosen by the reference click, shifted back onto the measured geometry and
		/// passed to BMeasureCumulative.
		/// </summary>
		Vector3 referencePoint;
		/// <summary>
		/// Index in snapPoints of the chosen reference, or -1 when none was found.
		/// </summary>
		int referenceIndex = -1;
		
		
		/// <summary>
		/// Creates the <see cref="MeasureTool"/>.
		/// </summary>
		/// <param name="doc">The current document.</param>
		/// <param name="foil">The foil the dimension shall belong to, if not view specific.</param>
		/// <param name="undoText">The undo text title.</param>
		/// <param name="cursor">The <see cref="Cursor"/>.</param>
		/// <param name="nPoints">The number of points.</param>
		/// <param name="measureType">The type this instance measures.</param>
		public MeasureTool(Document doc, BFoil foil, string undoText, Cursor cursor, int nPoints, MeasureType measureType) : base(doc, foil, undoText, cursor, ExclusiveMode.Exclusive, nPoints)
		{
			restrictToWorkingPlane = false;

			// The lookup key is the measure type's numeric value. A missing entry falls back to
			// defaults for that type.
			measureProps = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int) measureType);
			if (measureProps == null)
			{
				measureProps = new MeasureProperties(measureType);
			}
			step = 0;
			nSteps = 1;

			this.measureType = measureType;
			if (this.measureType != MeasureType.Single)
			{
				nSteps = 2;
			}
			if (this.measureType == MeasureType.MultiNPoints || this.measureType == MeasureType.CumulativeNPoints)
			{
				// N-point types have no fixed click count, so a Done from Enter is what ends point
				// collection (see Finish and OnKeyDown).
				this.flags |= ToolFlags.DoneByEnter;
			}
			measurePoints = new Vector3List();
			CreateCursor();
			Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint1");
			// Called for both the dimension type and its text type in the active view.
			EnsureVisibiliy(Application.ActiveView, typeof (BMeasure));
			EnsureVisibiliy(Application.ActiveView, typeof (BMeasureText));
		}

		#region Properties.

		/// <summary>
		/// The <see cref="Cursor">cursor's</see> <see cref="BaseProperties">properties</see>.
		/// </summary>
		/// <value>The cursor's <see cref="BaseProperties">properties</see>.</value>
		public override BasePropertiesCollList Properties
		{
			// Builds a new one-entry list on each call, holding the measure properties.
			get
			{
				BasePropertiesCollList collList = new BasePropertiesCollList();
				collList.Add(measureProps);
				return collList;
			}
		}

		#endregion

		#region Public Methods.

		/// <summary>
		/// Method is called, when the <see cref="Tool"/> is deactivated.
		/// </summary>
		/// <remarks>
		/// After this method is called, the current <see cref="Cursor"/>, <see cref="Tool"/>s <see cref="BasePropertiesCollList">list of properties</see> and
		/// <see cref="ToolConstraint">constraints</see> are removed.
		/// To avoid this behavior, set the flag <see cref="ToolFlags.ContinueTool"/> of this instance <see cref="Tool.Flags"/> to false.
		/// </remarks>
		/// <param name="result">The <see cref="Result"/> of the <see cref="Tool">tool's</see> job.</param>
		public override void OnDeactivate(Result result)
		{
			// The preview goes first, before the base class removes cursor, properties and
			// constraints, so RemovePreview can still find its constraint on the stack.
			RemovePreview();
			base.OnDeactivate(result);
		}


		/// <summary>
		/// Finishes the current task and creates the new object.
		/// </summary>
		/// <param name="aborted">Tells, if the finish process was canceled.</param>
		/// <returns>The tool's result.</returns>
		public override Result Finish(bool aborted)
		{
			if (aborted)
			{
				return Result.Abort;
			}
			// For N-point types the first non-aborted Finish only ends point collection and
			// returns GoOn; the next one returns Done.
			if (measureType == MeasureType.MultiNPoints || measureType == MeasureType.CumulativeNPoints)
			{
				if (!lineMoving)
				{
					lineMoving = true;
					return Result.GoOn;
				}
			}
			return Result.Done;
		}

		/// <summary>
		/// Method transfer the point, that was selected by the user.
		/// </summary>
		/// <param name="point">The selected point.</param>
		/// <returns>A flag, that indicates, wether the tool is done, or not.</returns>
		protected override Result TransferPoint(Vector3 point)
		{
			// The cases below expect the base call to have appended the click to Points and
			// counted it in Count.
			base.TransferPoint(point);
			ViewMap2D viewMap = currentViewMap as ViewMap2D;
			// Only 2D views are evaluated; any other view returns GoOn without looking at the
			// click.
			if (viewMap == null)
			{
				return Result.GoOn;
			}
			#region Set Statusbar Text.
			// Prompt for the next click, keyed on how many points are held now.
			if (this.Count == 1)
			{
				if (measureType == MeasureType.Height1 || measureType == MeasureType.Height2)
				{
					Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint3");
				}
				else if (measureType == MeasureType.MultiNPoints || measureType  == MeasureType.CumulativeNPoints)
				{
					Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoints");
				}
				else
				{
					Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint2");
				}
			}
			else if (Count == 2)
			{
				if (measureType == MeasureType.MultiAuto || measureType == MeasureType.CumulativeAuto)
				{
					Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint3");
				}
			}
			else if (Count == 3)
			{
				if (measureType == MeasureType.MultiAuto || measureType == MeasureType.CumulativeAuto)
				{
					Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint4");
				}
			}

			#endregion
			
			switch (measureType)
			{
				// Single and MultiAuto share this path: a dimension is built from Points[0] and
				// Points[1] once a third click arrives.
				case MeasureType.Single : // Vom Anwender eingegebene Punkte werden verwendet.
				case MeasureType.MultiAuto :
					
					#region Case MultiAuto.
					
					// A second click on nearly the first point is dropped, so no zero-length
					// dimension starts and the tool waits for another second point.
					if (this.Count == 2 && this.Points[0].NearEqual(this.Points[1]))
					{
						this.Points.RemoveAt(1);
						this.Count -= 1;
						return Result.GoOn;
					}

					if (this.Count == 3)
					{
						// The text angle follows the measured line as seen in the view, not in
						// world coordinates.
						Vector2 p1 = viewMap.VD(this.Points[0]);
						Vector2 p2 = viewMap.VD(this.Points[1]);
						Vector2 direction = p2.SubtractNormalized(p1);
						measureProps.TextProps.Angle = direction.Angle;
						
						InsertMeasure(); // Insert The Measure.

						// Clearing Points and Count restarts the sequence for the next dimension.
						this.Points.Clear();
						this.Count = 0;
					}
					break;

					#endregion
				
				case MeasureType.CumulativeAuto : // Vom Anwender eingegebene Punkte werden verwendet.

					#region Case CumulativeAuto

					if (this.Count == 2 && this.Points[0].NearEqual(this.Points[1]))
					{
						this.Points.RemoveAt(1);
						this.Count -= 1;
						return Result.GoOn;
					}
					if (this.Count == 3)
					{
						// The third click sets the dimension-line offset: its displacement from
						// its projection on the P0–P1 line is applied to P0. Example: P0 (0,0,0),
						// P1 (10,0,0) and a click at (4,3,0) projecting to (4,0,0) give
						// measurePoints[0] = (0,3,0).
						Line3 baseLine = new Line3(this.Points[0], this.Points[1]);
						this.measurePoints.Clear();
						this.measurePoints.Add(this.Points[0].Translated(this.Points[2] - baseLine.Project(this.Points[2])));
						// The preview is drawn at that offset and gathers the snap points the
						// fourth click chooses from.
						ShowPreview();
						Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint4");
					}
					else if (this.Count == 4)
					{
						// The fourth click picks the reference point of the cumulative dimension.
						RemovePreview();
						int i = 0;
						double minDistance = double.MaxValue;
						int nearestIndex = -1;
						// delta maps preview positions back onto the measured line; in the example
						// above it is (0,-3,0).
						Vector3 delta = this.Points[0] - this.measurePoints[0];
						this.referenceIndex = -1;
						this.referencePoint = null;
						// A snap point equal to the current point is taken at once. Otherwise the
						// loop keeps the nearest one, which is applied after the loop.
						foreach (Vector3 testPoint in this.snapPoints)
						{
							if (testPoint == this.CurrentPoint)
							{
								this.referencePoint = testPoint.Translated(delta);
								this.referenceIndex = i;
								break;
							}
							double currentDistance = this.CurrentPoint.GetDistanceTo(testPoint);
							if (currentDistance < minDistance)
							{
								minDistance = currentDistance;
								nearestIndex = i;
							}
							i++;
						}
						// With an empty snapPoints list nothing is chosen and referencePoint stays
						// null.
						if (this.referencePoint == null && nearestIndex >= 0)
						{
							this.referencePoint = this.snapPoints[nearestIndex].Translated(delta);
							this.referenceIndex = nearestIndex;
						}
						Vector2 p1 = viewMap.VD(this.Points[0]);
						Vector2 p2 = viewMap.VD(this.Points[1]);
						Vector2 direction = p2.SubtractNormalized(p1);
						measureProps.TextProps.Angle = direction.Angle;
						
						InsertMeasure(); // Insert The Measure.

						this.Points.Clear();
						this.Count = 0;
					}
					break;
				#endregion

				case MeasureType.MultiNPoints : // N Points Dimension

					#region Case MultiNPoints

					// With lineMoving set by Finish or Enter, this click places the dimension line
					// instead of adding a point.
					if (step == nSteps - 1 || lineMoving)
					{
						// Text angle follows the first-to-last collected point in view
						// coordinates.
						Vector2 p1 = viewMap.VD(measurePoints[0]);
						Vector2 p2 = viewMap.VD(measurePoints[measurePoints.Count - 1]);
						Vector2 direction = p2.SubtractNormalized(p1);
						measureProps.TextProps.Angle = direction.Angle;
						if (!lineMoving)
						{
							Points.Clear();
							for (int i = 0; i < measurePoints.Count; i++)
							{
								Points.Add(measurePoints[i]);
							}
							// Shifts every collected point in x/y by the same offset, firstPoint
							// minus measurePoints[0], after copying the unshifted points into
							// Points.
							Vector2 p = new Vector2(firstPoint).SubtractNormalized(new Vector2(measurePoints[0]));
							double d = firstPoint.GetDistanceTo(measurePoints[0]);
							for (int i = 0; i < measurePoints.Count; i++)
							{
								Vector2 point2 = new Vector2(measurePoints[i]).AddedToPoint(d, p);
								measurePoints[i] = new Vector3(point2);
							}
						}
						else
						{
							// The last entry of Points is the click that placed the dimension
							// line. It is dropped so only measured points reach the dimension.
							Points.RemoveAt(Points.Count - 1);
						}
						// This removes the constraint of this dimension, if one was pushed, before
						// the measure is inserted.
						RemovePreview();
						InsertMeasure(); // Insert The Measure.
						Points.Clear();
						measurePoints.Clear();
						step = 0;
						Count = 0;
						lineMoving = false;
					}
					else
					{
						// The checks run from most points to fewest, and each branch adds one
						// point, so a single click enters at most one of them.
						if (measurePoints.Count >= 2)
						{
							Line3 l = new Line3(measurePoints[0], measurePoints[1]);
							// From the third point on, each click is projected onto the line
							// through the first two points, keeping all measured points collinear.
							Vector3 p = l.Project(this.currentPoint);
							// The new click sits at index measurePoints.Count in Points; removing
							// it and decrementing Count discards the click.
							if (measurePoints[measurePoints.Count - 1].NearEqual(p))
							{
								Points.RemoveAt(measurePoints.Count);
								this.Count -= 1;
								return Result.GoOn;
							}

							// A projection is kept only if the last point lies between the first
							// point and it, so points must advance away from the first. With
							// points (0,0) and (10,0), a click at (25,2) projects to (25,0) and is
							// kept; (5,1) projects to (5,0), whose segment misses (10,0), and is
							// rejected.
							Line3 l1 = new Line3(measurePoints[0], p);
							if (!l1.OnLineSegment(measurePoints[measurePoints.Count - 1]))
							{
								Points.RemoveAt(measurePoints.Count);
								Count -= 1;
								return Result.GoOn;
							}
							// The raw click in Points is replaced by its projection, so Points and
							// measurePoints agree.
							this.Points[this.measurePoints.Count] = p;
							measurePoints.Add(p);
						}
						if (measurePoints.Count == 1)
						{
							if (measurePoints[0].NearEqual(this.currentPoint))
							{
								this.Points.RemoveAt(this.measurePoints.Count);
								this.Count -= 1;
								return Result.GoOn;
							}
							this.Points[this.measurePoints.Count] = this.currentPoint;
							measurePoints.Add(currentPoint);
							// Records the unit x/y direction of the first two points.
							measureDirection = new Vector2(measurePoints[1]).SubtractNormalized(new Vector2(measurePoints[0]));
						}
						if (measurePoints.Count == 0)
						{
							this.Points[this.measurePoints.Count] = this.currentPoint;
							measurePoints.Add(this.currentPoint);
							// firstPoint keeps the start of the chain.
							firstPoint = this.currentPoint;
						}
						// Count is held at 1 however many points are collected, so the status
						// prompts keep asking for further points.
						this.Count = 1;
					}
					break;
				#endregion

				case MeasureType.CumulativeNPoints : // N Points Dimension

					#region Case CumulativeNPoints

					// Ending collection here shows the preview and moves step to nSteps instead of
					// inserting; the following click chooses the reference point.
					if (step == nSteps - 1 || lineMoving)
					{
						Vector2 p1 = viewMap.VD(measurePoints[0]);
						Vector2 p2 = viewMap.VD(measurePoints[measurePoints.Count - 1]);
						Vector2 direction = p2.SubtractNormalized(p1);
						measureProps.TextProps.Angle = direction.Angle;
						if (!lineMoving)
						{
							Points.Clear();
							for (int i = 0; i < measurePoints.Count; i++)
							{
								Points.Add(measurePoints[i]);
							}
							Vector2 p = new Vector2(firstPoint).SubtractNormalized(new Vector2(measurePoints[0]));
							double distance = firstPoint.GetDistanceTo(measurePoints[0]);
							for (int i = 0; i < measurePoints.Count; i++)
							{
								Vector2 point2 = new Vector2(measurePoints[i]).AddedToPoint(distance, p);
								measurePoints[i] = new Vector3(point2);
							}
						}
						else
						{
							Points.RemoveAt(Points.Count - 1);
						}
						ShowPreview();
						Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint4");
						step = nSteps;
						lineMoving = false;
					}
					else if (step == nSteps)
					{
						// This click only picks the reference, so it is removed from Points before
						// the dimension is built.
						Points.RemoveAt(Points.Count - 1);
						RemovePreview();
						int i = 0;
						double minDistance = double.MaxValue;
						int nearestIndex = -1;
						// delta maps the preview's offset snap points back onto the measured
						// geometry.
						Vector3 delta = this.Points[0] - this.measurePoints[0];
						referenceIndex = -1;
						referencePoint = null;
						// Same choice as for CumulativeAuto: an exact match first, otherwise the
						// nearest snap point.
						foreach (Vector3 testPoint in this.snapPoints)
						{
							if (testPoint == this.CurrentPoint)
							{
								referencePoint = testPoint.Translated(delta);
								referenceIndex = i;
								break;
							}
							double currentDistance = this.CurrentPoint.GetDistanceTo(testPoint);
							if (currentDistance < minDistance)
							{
								minDistance = currentDistance;
								nearestIndex = i;
							}
							i++;
						}
						if (referencePoint == null && nearestIndex >= 0)
						{
							referencePoint = snapPoints[nearestIndex].Translated(delta);
							referenceIndex = nearestIndex;
						}
						InsertMeasure(); // Insert The Measure.
						Points.Clear();
						measurePoints.Clear();
						step = 0;
						Count = 0;
						lineMoving = false;
					}
					else
					{
						// Point collection works as in MultiNPoints.
						if (measurePoints.Count >= 2)
						{
							Line3 l = new Line3(measurePoints[0], measurePoints[1]);
							Vector3 p = l.Project(this.currentPoint);
							if (measurePoints[measurePoints.Count - 1].NearEqual(p))
							{
								this.Points.RemoveAt(measurePoints.Count);
								this.Count -= 1;
								return Result.GoOn;
							}

							Line3 l1 = new Line3(measurePoints[0], p);
							if (!l1.OnLineSegment(measurePoints[measurePoints.Count - 1]))
							{
								Points.RemoveAt(measurePoints.Count);
								Count -= 1;
								return Result.GoOn;
							}
							this.Points[this.measurePoints.Count] = p;
							measurePoints.Add(p);
						}
						if (measurePoints.Count == 1)
						{
							if (measurePoints[0].NearEqual(this.currentPoint))
							{
								// This branch removes the duplicate point and undoes the click,
								// as the multi branch does.
								this.Points.RemoveAt(this.measurePoints.Count);
								this.Count -= 1;
								return Result.GoOn;
							}
							this.Points[this.measurePoints.Count] = this.currentPoint;
							measurePoints.Add(currentPoint);
							this.measureDirection = new Vector2(measurePoints[1]).SubtractNormalized(new Vector2(measurePoints[0]));
						}
						if (this.measurePoints.Count == 0)
						{
							this.Points[this.measurePoints.Count] = this.currentPoint;
							measurePoints.Add(this.currentPoint);
							firstPoint = this.currentPoint;
						}
						this.Count = 1;
					}
					break;
				#endregion
					
				case MeasureType.Height1 :
				case MeasureType.Height2 :

					#region Case Height
					ViewMan2D viewMan = viewMap.ViewMan as ViewMan2D;
					if (viewMan == null)
					{
						return Result.GoOn;
					}
					// In a top view one click is enough; InsertHeightMeasure repeats it into a
					// second point.
					if (viewMan is ViewManTopView && this.Count == 1)
					{
						InsertHeightMeasure(false); // Insert the dimension.
						this.Points.Clear();
						this.Count = 0;
					}
					// In a section, the second click ends the height line, and its place beside the
					// first point chooses the side on which the text appears (as the cursor shows).
					if (viewMan is ViewManSection && this.Count >= 2)
					{
						Vector2 p0 = viewMap.VD(this.Points[0]);
						Vector2 p1 = viewMap.VD(this.Points[1]);
						Vector2 p2 = viewMap.VD(point);
						bool isLeft = true;
						// The text sits left unless the second click is below p0 while the line
						// runs right, or above p0 while it runs left.
						if (p1.x > p0.x && p2.y < p0.y)
						{
							// Example: p0 (0,0) and p1 (5,0) run right, so a click at y -2 puts
							// the text on the other side.
							isLeft = false;
						}
						if (p0.x > p1.x && p2.y > p0.y)
						{
							isLeft = false;
						}
						this.InsertHeightMeasure(isLeft);
						this.Points.Clear();
						this.Count = 0;
					}
					break;
				#endregion
					
			}
			// Cases that do not return earlier end here with GoOn, so the tool stays active after
			// inserting.
			return Result.GoOn;
		}

		/// <summary>
		/// Sets the statusbar text.
		/// </summary>
		public override void SetStatusbarText()
		{
			// Picks the prompt from Count and the measure type. Count above 3, and Count 3 for
			// types other than the auto ones, leave the text unchanged.
			if (Count == 0)
			{
				Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint1");
				return;
			}
			if (Count == 1)
			{
				if (measureType == MeasureType.Height1 || measureType == MeasureType.Height2)
				{
					Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint3");
					return;
				}
				if (measureType == MeasureType.MultiNPoints || measureType == MeasureType.CumulativeNPoints)
				{
					Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoints");
					return;
				}
				Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint2");
				return;
			}
			else if (Count == 2)
			{
				if (measureType == MeasureType.MultiNPoints || measureType == MeasureType.CumulativeNPoints)
				{
					Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoints");
					return;
				}
				Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint3");
				return;
			}
			else if (Count == 3)
			{
				if (measureType == MeasureType.MultiAuto || measureType == MeasureType.CumulativeAuto)
				{
					Application.StatusbarText = ResourceHelper.GetString("strMeasurementPoint4");
					return;
				}
			}
		}

		/// <summary>
		/// Method is called, when a <see cref="KeyPress">key event occured</see>.
		/// </summary>
		/// <remarks>
		/// The command possibilities are: Home, Abort Command and Remove last Point.
		/// </remarks>
		/// <param name="sender">The sender of the <see cref="KeyPress">event</see>.</param>
		/// <param name="e">The <see cref="KeyEventArgs">event's arguments</see>.</param>
		/// <param name="viewMap">The <see cref="ViewManGeo">view</see>, where the <see cref="KeyPress">key event</see> occured.</param>
		/// <returns>The <see cref="Result">result of the tool's job</see>.</returns>
		public override Result OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e, IViewMapGeo viewMap)
		{
			// The base class handles the key first, and its result drives what follows.
			Result result = base.OnKeyDown(sender, e, viewMap);
			if (measureType == MeasureType.Single)
			{
				return result;
			}
			if (measureType == MeasureType.MultiNPoints || measureType == MeasureType.CumulativeNPoints)
			{
				// The first Done only switches to line placement. The second inserts the dimension
				// at once and keeps the tool active with GoOn.
				if (result == Result.Done)
				{
					if (!this.lineMoving)
					{
						lineMoving = true;
						return Result.GoOn;
					}
					lineMoving = false;
					// Here the angle comes from world x/y rather than from view coordinates as in
					// TransferPoint.
					Vector2 p1 = new Vector2(measurePoints[0]);
					Vector2 p2 = new Vector2(measurePoints[measurePoints.Count - 1]);
					Vector2 direction = p2.SubtractNormalized(p1);
					measureProps.TextProps.Angle = direction.Angle;
					InsertMeasure(); // Insert The Measure.
					Points.Clear();
					measurePoints.Clear();
					step = 0;
					Count = 0;
					return Result.GoOn;
				}
			}
			// Escape removes a cumulative preview. With at most one collected point it ends the
			// tool with Done; otherwise it discards the points and returns Abort.
			if (e.KeyCode == Keys.Escape)
			{
				if (measureType == MeasureType.CumulativeAuto || measureType == MeasureType.CumulativeNPoints)
				{
					RemovePreview();
				}
				if (measurePoints.Count <= 1)
				{
					return Result.Done;
				}
				Points.Clear();
				measurePoints.Clear(); 
				step = 0;
				Count = 0;
				return Result.Abort;
			}
			return result;
		}

		/// <summary>
		/// Method is called, when a <see cref="MouseDown">mouse event occured</see>.
		/// </summary>
		/// <param name="sender">The sender of the <see cref="MouseDown">event</see>.</param>
		/// <param name="e">The <see cref="MouseEventArgs">event's arguments</see>.</param>
		/// <param name="viewMap">The <see cref="ViewManGeo">view</see>, where the <see cref="KeyPress">key event</see> occured.</param>
		/// <returns>The result of the tool.</returns>
		public override Result OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
		{
			if (this.Count == 0)
			{
				// The first click of a dimension records the active view map and passes it on, so
				// preview and insertion later use the view where the dimension was started.
				this.startViewMap = Application.ActiveViewMap;
				return base.OnMouseDown(sender, e, this.startViewMap as IViewMapGeo);
			}
			else
			{
				return base.OnMouseDown(sender, e, viewMap);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// First point.
		/// </summary>
		public Vector3 P1
		{
			get { return firstPoint; }
			set { firstPoint = value; }
		}
		/// <summary>
		/// Second point.
		/// </summary>
		public Vector3 P2
		{
			get { return secondPoint; }
			set { secondPoint = value; }
		}

		/// <summary>
		/// Type.
		/// </summary>
		public MeasureType Type
		{
			get { return measureType; }
			// Changing Type does not recompute nSteps, the flags or measureProps, which the
			// constructor derived from it.
			set { measureType = value; }
		}

		/// <summary>
		/// Points.
		/// </summary>
		public Vector3List MeasurePoints
		{
			get { return measurePoints; }
		}

		/// <summary>
		/// Direction.
		/// </summary>
		public Vector2 Direction
		{
			get { return measureDirection; }
		}

		/// <summary>
		/// Properties.
		/// </summary>
		public MeasureProperties Props
		{
			get { return measureProps; }
		}

		/// <summary>
		/// Nsteps.
		/// </summary>
		public int NSteps
		{
			get { return nSteps; }
		}

		/// <summary>
		/// Steps.
		/// </summary>
		public int Steps
		{
			get { return step; }
		}

		/// <summary>
		/// LineMoving.
		/// </summary>
		public bool LineMoving
		{
			get { return lineMoving; }
		}

		#endregion

		#region Protected And Private Methods.
		
		/// <summary>
		/// The <see cref="MeasureCursor">measure cursor</see> is created.
		/// </summary>
		public virtual void CreateCursor()
		{
			// Virtual and called from the constructor; replaces the inherited cursor with a
			// CursorMeasure bound to this tool.
			cursor = new CursorMeasure(this);
		}

		void InsertMeasure()
		{
			// Cursor drawings are cleared in all views before inserting.
			this.UpdateAllViews(ViewUpdateReason.ClearCursor);

			ViewMap2D viewMap = startViewMap as ViewMap2D;
			// Only a 2D start view with a view manager can receive dimensions; otherwise nothing
			// is inserted.
			if (viewMap == null || viewMap.ViewMan == null)
			{
				return ;
			}
			// The view manager decides whether the dimension belongs to the view or to the foil.
			bool viewSpecific = viewMap.ViewMan.PrefersViewSpecific;
			SetStatusbarText();
			// Height types are inserted by InsertHeightMeasure; for them this method stops after
			// the status text.
			if (measureType != MeasureType.Height1 && measureType != MeasureType.Height2)
			{
				double distanceParalel = 0;
				bool isLeft = false;
				// Side and offset come from measurePoints[0] relative to the P0–P1 line in view
				// coordinates. With no measurePoints the distance stays 0 and isLeft false.
				if (measurePoints.Count > 0)
				{
					Vector2 p = viewMap.VD(measurePoints[0]);
					Vector2 p1 = viewMap.VD(Points[0]);
					Vector2 p2 = viewMap.VD(Points[1]);
					isLeft = p.OnLeftSide(p1, p2);
					distanceParalel = p.GetDistanceTo(p1);
				}
				
				// One undo entry wraps the insertion. The catch closes it too, so entries stay
				// balanced when construction throws.
				document.DocUndoManager.OpenEntry(UndoManager.UndoType.Inserted, undoText);

				BMeasure measure;
				try
				{
					if (measureType == MeasureType.MultiNPoints)
					{
						measure = new BMeasure(this.document, this.startViewMap.View, viewSpecific, Points, distanceParalel, isLeft, measureType, measureProps);
					}
					else if (measureType == MeasureType.CumulativeNPoints)
					{
						// Cumulative dimensions need cumulative properties; stored properties of
						// another kind are replaced by defaults for the type.
						MeasureCumulativeProperties props = this.measureProps as MeasureCumulativeProperties;
						if (props == null)
						{
							props = new MeasureCumulativeProperties(MeasureType.CumulativeNPoints);
						}
						measure = new BMeasureCumulative(this.document, this.startViewMap.View, viewSpecific, Points, distanceParalel, isLeft, props, referencePoint);
					}
					else if (measureType == MeasureType.CumulativeAuto)
					{
						MeasureCumulativeProperties props = this.measureProps as MeasureCumulativeProperties;
						if (props == null)
						{
							props = new MeasureCumulativeProperties(MeasureType.CumulativeAuto);
						}
						measure = new BMeasureCumulative(this.document, this.startViewMap.View, viewSpecific, Points[0], Points[1], distanceParalel, isLeft, props, referencePoint);
					}
					else
					{
						measure = new BMeasure(this.document, this.startViewMap.View, viewSpecific, Points[0], Points[1], distanceParalel, isLeft, measureType, measureProps);
					}
				}
				catch (Exception e)
				{
					Logging.Log(this, e);
					document.DocUndoManager.CloseEntry();
					return;
				}
				// View-specific dimensions go into the start view only, others into the tool's
				// foil.
				if (measure.IsViewSpecific)
				{
					this.document.InsertExclusively(measure, this.startViewMap, Document.UndoMode.CreateItem);
				}
				else
				{
					this.document.Insert(measure, this.foil, Document.UndoMode.CreateItem);
				}

				document.DocUndoManager.CloseEntry();
			}
		}

		void InsertHeightMeasure(bool isLeft)
		{
			this.UpdateAllViews(ViewUpdateReason.ClearCursor);
			ViewMap2D viewMap = startViewMap as ViewMap2D;
			// A section is detected from the start view's manager; any other or missing view
			// counts as a top view.
			bool isSection = viewMap != null ? viewMap.ViewMan is ViewManSection: false;
			SetStatusbarText();

			// A one-click height gets its point repeated so that Points[0] and Points[1] both
			// exist.
			if (this.Points.Count == 1)
			{
				this.Points.Add(this.Points[0]);
			}
			this.measureProps.TextProps.TextData.HAlign = HAlignment.Left;
			this.measureProps.TextProps.TextData.VAlign = VAlignment.Bottom;
			// Height1 shows the foil's drop level under Points[1] in a top view, or the z of
			// Points[0] in a section.
			double unitHeight =
				isSection == false
					?
						this.foil.GetDropLevel(Points[1].x, Points[1].y) // Grundrißansicht
					:
						Points[0].z;// schnittansicht Y = 0

			if (this.measureType == MeasureType.Height2)
			{
				// Height2 shows the working plane's z in a top view instead; sections still use
				// Points[0].z.
				unitHeight =
				isSection == false
					?
						this.foil.WorkingPlane.PlanePoint.z // Grundrißansicht 
					:
						Points[0].z;// schnittansicht Y = 0
			}
			this.measureProps.TextProps.Text = measureProps.GetFormatedText(unitHeight);
			// Height dimensions are view-specific exactly in sections and sit on the measured
			// points with distance 0.
			BMeasure measure = new BMeasure(this.document, this.startViewMap.View, isSection, Points[0], Points[1], 0, isLeft, measureType, measureProps);

			if (measure.IsViewSpecific)
			{
				this.document.InsertExclusively(measure, this.startViewMap, this.undoText);
			}
			else
			{
				this.document.Insert(measure, this.foil, this.undoText);
			}
		}
		
		void ShowPreview()
		{
			// Any earlier preview and its constraint are removed first, so at most one preview
			// exists.
			this.UpdateAllViews(ViewUpdateReason.ClearCursor);
			if (this.previewMeasure != null)
			{
				this.RemovePreview();
				previewMeasure = null;
			}
			
			ViewMap2D viewMap = startViewMap as ViewMap2D;
			if (viewMap == null)
			{
				return;
			}
			ViewMan2D viewMan = viewMap.ViewMan2D;
			if (viewMan == null)
			{
				return;
			}
			ViewManSection viewManSection = viewMan as ViewManSection;


			double distanceParalel = 0;
			bool isLeft = false;
			if (measurePoints.Count > 0)
			{
				// This offset is the 3D distance, whereas InsertMeasure uses the distance in view
				// coordinates.
				distanceParalel = measurePoints[0].GetDistanceTo(Points[0]);
				Vector2 p = viewMap.VD(measurePoints[0]);
				Vector2 p1 = viewMap.VD(Points[0]);
				Vector2 p2 = viewMap.VD(Points[1]);
				isLeft = p.OnLeftSide(p1, p2);
			}
			
			
			
			// CumulativeAuto previews the two-point line P0–P1; N-point types span to the last
			// point.
			int id = measureType == MeasureType.CumulativeAuto? 1 : Points.Count - 1;
			
			// delta3 moves the measured points onto the dimension line. In the CumulativeAuto
			// example it is (0,3,0), so the preview runs from (0,3,0) to (10,3,0).
			Vector3 delta3 = measurePoints[0] - Points[0];
			
			Vector3 startPoint = new Vector3(Points[0]);
			Vector3 endPoint = new Vector3(Points[id]);
			startPoint.Translate(delta3);
			endPoint.Translate(delta3);
			
			// A line constraint along the preview is pushed on the tool's constraint stack for the
			// reference click; RemovePreview pops it.
			constraintLine = new ToolConstraintLine(new Line3(startPoint, endPoint), false);
			this.ToolConstraintStack.Push(constraintLine);
			
			
			
			try
			{					
				if (measureType == MeasureType.MultiNPoints || measureType == MeasureType.CumulativeNPoints)
				{
					// The preview is always view-specific and is given the active foil of the
					// start view.
					this.previewMeasure = new BMeasure(this.document, this.startViewMap.View, true, Points, distanceParalel, isLeft, measureType, measureProps);
				}
				else
				{
					this.previewMeasure = new BMeasure(this.document, this.startViewMap.View, true, Points[0], Points[1], distanceParalel, isLeft, measureType, measureProps);
				}
				this.previewMeasure.objectFoil = viewMap.ActiveFoil;
			}
			catch (Exception e)
			{
				Logging.Log(this, e);
				this.previewMeasure = null;
				return;
			}
			// The view manager is disabled while segments are inserted; the finally block
			// re-enables it even if an insertion throws.
			viewMan.Disable(true);
			try
			{
				V2DObjectBehaviorFlags flags = V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Snapable;

				
				// Sections use the no-clip insert, other views the normal one.
				if (viewManSection != null)
				{
					viewManSection.InsertLineSegmentNoClip(this.previewMeasure, startPoint, endPoint, LineProperties.Default, flags);
				}
				else
				{
					viewMan.InsertLineSegment(this.previewMeasure, startPoint, endPoint, LineProperties.Default, flags);
				}
				MeasureLineList lines = previewMeasure.Lines;
				Vector3 dir = endPoint - startPoint;
				dir.Normalize();
				LineProperties lp = new LineProperties(LineProperties.Default);
				lp.LineColor = Color.Red;
				
				// Snap points are rebuilt for each preview from every measure line's endpoints,
				// shifted by delta3 to where the preview is drawn.
				snapPoints = new Vector3List();
				foreach (BMeasureLine measureLine in lines)
				{
					if (measureLine == null)
					{
						continue;
					}
					Vector3 p = measureLine.P1.Translated(delta3);
					Vector3 p2 = measureLine.P2.Translated(delta3);
				
					this.AddSnapPoint(p);
					this.AddSnapPoint(p2);
					
					if (p != null)
					{
						// Each endpoint also gets a red guide tick across the dimension line,
						// GuideLength long.
						Line3 l = GetGuideLine(viewMan, p, dir, this.previewMeasure.Props.GuideLength);
						if (viewManSection != null)
						{
							viewManSection.InsertLineSegmentNoClip(this.previewMeasure, l.p1, l.p2, lp, flags);		
						}
						else
						{
							viewMan.InsertLineSegment(this.previewMeasure, l.p1, l.p2, lp, flags);
						}
					}
					if (p2 != null)
					{
						Line3 l = GetGuideLine(viewMan, p2, dir, this.previewMeasure.Props.GuideLength);
						if (viewManSection != null)
						{
							viewManSection.InsertLineSegmentNoClip(this.previewMeasure, l.p1, l.p2, lp, flags);		
						}
						else
						{
							viewMan.InsertLineSegment(this.previewMeasure, l.p1, l.p2, lp, flags);
						}
					}
					

				}

			}
			finally
			{
				viewMan.Enable(true);
			}
		}
		
		void RemovePreview()
		{
			ViewMap2D viewMap = startViewMap as ViewMap2D;
			if (viewMap == null)
			{
				return;
			}
			ViewMan2D viewMan = viewMap.ViewMan2D;
			if (viewMan == null)
			{
				return;
			}
			// Both fields are set to null, so later calls find nothing more to remove.
			if (this.previewMeasure != null)
			{
				viewMan.RemoveBaseObject(this.previewMeasure, false);
				previewMeasure = null;
			}
			
			// The constraint is popped only while it is on top, so a constraint pushed later by
			// others stays in place.
			if(constraintLine != null && object.ReferenceEquals(constraintLine, this.ToolConstraintStack.Peek()))
			{
				this.ToolConstraintStack.Pop();
				constraintLine = null;
			}
		}

		void AddSnapPoint(Vector3 p)
		{
			// Null points and a list not yet created by ShowPreview are ignored; duplicates by ==
			// are skipped with a linear scan.
			if (p == null)
			{
				return;
			}
			if (snapPoints == null)
			{
				return;
			}
			bool add = true;
			foreach (Vector3 item in snapPoints)
			{
				if (p == item)
				{
					add = false;
					break;
				}
			}
			if (add)
			{
				snapPoints.Add(p);
			}
		}

		static Line3 GetGuideLine(ViewMan2D viewMan, Vector3 wcPoint, Vector3 direction3, double length)
		{
			// Works in view-manager coordinates: both the point and the direction are converted
			// and the direction is normalized. The segment then spans length/2 to one
			// perpendicular side and length/2 to the other. Example: point (0,0), direction (1,0)
			// and length 4 give ends two units either side of the point, across the direction.
			Vector2 start = new Vector2(viewMan.WCtoViewManC(wcPoint));
			Vector2 dir = new Vector2(viewMan.WCtoViewManC(direction3));
			dir.Normalize();
			Vector3 wcStart = viewMan.ViewManCtoWC(start.AddedToPoint(length / 2, dir.PerpendicularedRight()));
			Vector3 wcEnd = viewMan.ViewManCtoWC(start.AddedToPoint(length / 2, dir.Perpendiculared()));
			return new Line3(wcStart, wcEnd);
		}

		
		#endregion
	}
}
