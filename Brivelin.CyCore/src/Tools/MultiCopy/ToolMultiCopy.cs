/*
 * Places copies of the first selected object at a series of offsets from the object's mutation
 * origin. The constructor reads stored defaults, lets the object adjust them, applies permissions,
 * pushes the object's move constraint and fixes StartPoint. UpdateTransformations turns the
 * options into Transformations: one accumulated point per copy, with its z-rotation in Tag.
 * CursorMultiCopy previews those points, and UpdateCursor recomputes them and refreshes the
 * preview in every view. Mouse input only tracks and constrains the current point; Finish
 * recomputes the transformations and, unless aborted, clones the object once per point inside a
 * single undo entry.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyMath;			//	IGeo3D, Vector2, Vector3
using PlaneType = Brivelin.CyMath.Util.PlaneType;
using Brivelin.CyMath.Geo2D;	//	BBox2, Circle2, Line2, Line2List, Poly2, Poly2List, Pos2D
using Brivelin.CyMath.Collections;	//	IVector3Enumerator
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.CyCore.Tools.MultiCopy
{
	/// <summary>
	/// Copy 2D or 3D objects along a line defined by vector.
	/// </summary>
	public class ToolMultiCopy : Tool
	{
		#region Members
		//	Data generated during execution
		private readonly BaseObject baseObjectDuplicated;
		/// <summary>
		/// Mutation origin of the copied object; transformations are absolute points, and each
		/// copy's offset is its point minus startPoint.
		/// </summary>
		private readonly Vector3 startPoint = new Vector3();

		/// <summary>
		/// One point per copy, resized and overwritten in place by UpdateTransformations; each Tag
		/// carries the cumulative z-rotation for that copy.
		/// </summary>
		private readonly Vector3List transformations = new Vector3List();
		/// <summary>
		/// Extent of the copied object, read by UpdateTransformations when UseClearance adds the
		/// object's size to the first step.
		/// </summary>
		private readonly Brivelin.CyVisu.SceneGraph.BoundingBox groupBounds = new Brivelin.CyVisu.SceneGraph.BoundingBox();

		//	Collected at tool initiation...
		//	...from Application
		private readonly ToolMultiCopyOptions options = new ToolMultiCopyOptions();
		#endregion

		#region Constructor
		/// <summary>
		///		Constructor
		/// </summary>
		/// <exception cref="BaseArgumentNullException" />
		/// <exception cref="BaseArgumentOutOfRangeException" />
		public ToolMultiCopy(Document doc, BFoil foil)
			: base(doc, foil, null, null, Tool.ExclusiveMode.Exclusive)
		{
			restrictToWorkingPlane = false;
			// Without a selection the tool stays empty: no cursor, no options control, and Finish
			// creates nothing.
			if (this.document.SelectedObjects.Count == 0)
				return;

			//	Set baseObject
			baseObjectDuplicated = this.document.SelectedObjects[0] as BaseObject;
			// Only the first selected object is copied, and only if it permits copying; otherwise
			// the field is cleared and construction stops here.
			if (baseObjectDuplicated == null || !baseObjectDuplicated.IsMutableBy(Modifications.Copy))
			{
				baseObjectDuplicated = null;
				return;
			}
			
			//	Get config values
			string categoryName = GlobalConfig.GetCategoryName(CyConfigCategoryType.Tools, this);
			CyConfigCategory category = GlobalConfig.Categories[categoryName, false];
			if (category != null)
			{
				// Order matters: stored defaults first, then the object's own adjustments, then
				// ApplyPermissions moves plane and direction to permitted values.
				options.ReadDefaults(new CyGUI.Base.CyDialogDefaultsEventArgs(category));
			}
			//	Get options and apply user constraints
			baseObjectDuplicated.ModifyMutationOptions(Modifications.Copy, options);
			//	Apply permissions
			options.ApplyPermissions();
			
			//	Set constraints
			ToolConstraint constraint = baseObjectDuplicated.GetMutationConstraint(this, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);
			if (constraint != null)
			{
				// The object decides how X, Y and Z movement is restricted; OnMouseMove applies
				// this stack to every pointer position.
				this.ToolConstraintStack.Push(constraint);
			}
			
			//	Get startPoint
			Vector3 origin = baseObjectDuplicated.GetMutationOrigin(Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);			
			this.startPoint.CopyValuesFrom(origin);

			//	Set transformations
			this.UpdateTransformations();

			//	Initialize Cursor
			this.cursor = new CursorMultiCopy(this, baseObjectDuplicated);
			
			//	Get groupBounds
			
			//	3D
			BConstructionalElement lsFoilObject = baseObjectDuplicated as BConstructionalElement;
			// Objects with a visualization node take their bounds from its world bounds; other
			// objects use their 2D outline, and only when the current view is 2D.
			if (lsFoilObject != null)
			{
				Brivelin.CyVisu.Public.ISceneNode objectNode = lsFoilObject.GetVisualizationObject();
				if (objectNode != null)
				{
					Brivelin.CyVisu.Public.IBounds bounds = objectNode.WorldBounds;
					groupBounds.AddBounds(bounds);
				}
			}
			
			//	2D
			else
			{
				ViewMap2D viewMap2D = currentViewMap as ViewMap2D;
				if (viewMap2D != null)
				{
					Poly2 b = baseObjectDuplicated.GetPoly2D(viewMap2D.ViewMan as ViewMan2D);
					Brivelin.CyVisu.Public.IBounds bounds = new Brivelin.CyVisu.SceneGraph.BoundingBox();
					// The outline points are gathered into a temporary box, which is then merged
					// into groupBounds.
					foreach (Vector2 point in b.Points)
					{
						Vector3 vector = viewMap2D.Ve(point);
						bounds.AddPoint(vector.x, vector.y, vector.z);
					}
					groupBounds.AddBounds(bounds);
				}
			}

			//	Initialize OptionsControl
			this.optionsControl = new ToolMultiCopyOptionsControl(this, options);
		}
		#endregion

		#region On/Animation
		public override void OnActivate()
		{
			// After activation every view is asked to draw the cursor, which builds its caches on
			// first draw.
			base.OnActivate();
			
			//	Create Cursor
			base.UpdateAllViews(ViewUpdateReason.DrawCursor);
		}
		#endregion

		#region Control
		public override Result Finish(bool aborted)
		{
			Result result = base.Finish(aborted);

			if (!aborted && result == Result.Done)
			{
				// Nothing was selected or NumberOfCopies is zero: finishing succeeds without
				// creating anything.
				if (baseObjectDuplicated == null || transformations.Count == 0)
					return Result.Done;

				//	Prevent circumvention of given constraints:
				//	used when tolerance factor is not zero
				this.UpdateTransformations();

				// All copies are created in one batch, then the tool pops itself from the stack,
				// so it ends after one use.
				this.CreateDuplicates();

				//	Get rid of this tool
				document.ToolStack.Pop(Result.Done);
				return Result.Done;
			}

			return result;
		}

		protected override Result TransferPoint(Vector3 point)
		{
			// A transferred point only becomes the current point; MouseDownResult returns GoOn, so
			// clicks never end the tool and copies are made only in Finish.
			this.currentPoint = point;
			return MouseDownResult();
		}
		#endregion

		#region Screen updates
		public override void SetStatusbarText()
		{
			Application.StatusbarText = ResourceHelper.GetString("mnuToolMultiCopy");
		}
		#endregion

		#region Events
		public override Result OnMouseEnter(object sender, System.EventArgs e, IViewMapGeo viewMap)
		{
			return Result.GoOn;
		}

		public override Result OnMouseLeave(object sender, System.EventArgs e, IViewMapGeo viewMap)
		{
			return Result.GoOn;
		}
		

		public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			//	Update current fields
			UpdateCurrentFields(viewMap, e.X,  e.Y);

			//	Update snaps
			UpdateSnapInfo();

			//	Apply constraints...
			if (this.ToolConstraintStack != null)
			{
				// Constraining happens before the coordinates are output, so the displayed
				// position is the constrained point.
				this.ToolConstraintStack.ConstrainPoint(this, ref currentPoint);
			}

			//	Output new coordinates to the main form
			Application.SetCurrentCoordinates(currentPoint);
			
			//	Update help text
			SetStatusbarText();

			return Result.GoOn;
		}

		public override Result MouseDownResult()
		{
			return Result.GoOn;
		}
		#endregion

		#region Public Properties
		public virtual Vector3 StartPoint
		{
			get { return startPoint; }
		}

		public Vector3List Transformations
		{
			get { return transformations; }
		}
		#endregion
		
		#region Public methods
		/// <summary>
		/// Clears prior cursors before updating
		/// </summary>
		public void UpdateCursor()
		{
			this.UpdateTransformations();

			this.UpdateAllViews(ViewUpdateReason.ClearCursor);

			CursorMultiCopy cursor = this.cursor as CursorMultiCopy;
			if (cursor != null)
			{
				bool do3d = false;
				foreach (ViewMan viewMan in this.document.ViewManContainer)
				{
					// The 3D cursor is a single group node shared by all 3D views, so only the
					// first 3D view manager updates it; each 2D view manager still gets its own
					// outline.
					if (!(viewMan is ViewMan3D) || !do3d)
					{
						cursor.Update(viewMan);

						if (viewMan is ViewMan3D)
						{
							do3d = true;	//	skip 3D viewMans so we don't update their caches for this cursor
						}
					}
				}
			}
			
			this.UpdateAllViews(ViewUpdateReason.DrawCursor);
		}
		#endregion

		#region Private Methods
		private void UpdateTransformations()
		{
			//	Make sure we have the right amount
			if (options == null)
				return;

			// Trim or pad with zero vectors so the count equals NumberOfCopies; the loop below
			// overwrites every entry.
			if (transformations.Count > options.NumberOfCopies)
			{
				transformations.RemoveRange(options.NumberOfCopies, transformations.Count - options.NumberOfCopies);
			}
			
			if (transformations.Count < options.NumberOfCopies)
			{
				for (int i = transformations.Count; i < options.NumberOfCopies; i++)
				{
					transformations.Add(new Vector3());
				}
			}
			
			//	Get user-defined increase level vector
			Vector3 increaseLevelVector;
			// The level step is perpendicular to the chosen plane: along Z for XY and Self, along
			// Y for XZ, along X for YZ.
			switch (options.Plane)
			{
				case PlaneType.Self:
				case PlaneType.XY:
					increaseLevelVector = new Vector3(0, 0, options.IncreaseLevel);
					break;
					
				case PlaneType.XZ:
					increaseLevelVector = new Vector3(0, options.IncreaseLevel, 0);
					break;
					
				case PlaneType.YZ:
					increaseLevelVector = new Vector3(options.IncreaseLevel, 0, 0);
					break;
					
				default:
					increaseLevelVector = new Vector3(0, 0, options.IncreaseLevel);
					break;
			}

			//	Initialize transformation generation
			double distance = 0.0;
			double angle = 0.0;
			double incRotate = 0.0;
			// lastPoint accumulates: each copy is placed relative to the previous one, so both the
			// steps and the level offsets add up.
			Vector3 lastPoint = new Vector3(startPoint);

			//	Loop...
			for (int i = 0; i < transformations.Count; i++)
			{
				//	First copy
				if (i == 0)
				{
					distance = options.Distance;
					angle = options.Angle;
					incRotate = options.IncreaseRotateZ;

					// Clearance adds the object's extent to the first step so that Distance
					// becomes the gap between copies; UserDimensions, when set, replaces the
					// measured box.
					if (options.UseClearance)
					{
						double lengthX = groupBounds.BoxMax.x - groupBounds.BoxMin.x;
						double lengthY = groupBounds.BoxMax.y - groupBounds.BoxMin.y;
						double lengthZ = groupBounds.BoxMax.z - groupBounds.BoxMin.z;

						if (options.UserDimensions != null)
						{
							lengthX = options.UserDimensions.x;
							lengthY = options.UserDimensions.y;
							lengthZ = options.UserDimensions.z;
						}

						switch (options.Plane)
						{
							case PlaneType.Self:
								break;

							case PlaneType.XZ:
								// Directions near 90° or 270° run along the plane's second axis
								// and use that extent, while all others use the first axis; the
								// test uses the option angle before any UserNormal is added.
								if (CyMath.Util.NearEqual(angle, Math.PI / 2.0) || CyMath.Util.NearEqual(angle, Math.PI * 1.5))
								{
									distance += lengthZ;
								}
								else
								{
									distance += lengthX;
								}
								break;

							case PlaneType.YZ:
								if (CyMath.Util.NearEqual(angle, Math.PI / 2.0) || CyMath.Util.NearEqual(angle, Math.PI * 1.5))
								{
									distance += lengthZ;
								}
								else
								{
									distance += lengthY;
								}
								break;

							default:
								if (CyMath.Util.NearEqual(angle, Math.PI / 2.0) || CyMath.Util.NearEqual(angle, Math.PI * 1.5))
								{
									distance += lengthY;
								}
								else
								{
									distance += lengthX;
								}
								break;
						}
					}
					
					if(options.UserNormal != null)
					{
						// A user normal turns the whole row by the normal's angle plus a quarter
						// turn.
						angle += options.UserNormal.Angle + Math.PI / 2.0;
					}
				}
				else
				{
					distance += options.IncreaseDistance;
					angle -= options.IncreaseAngle;	//	counter clockwise
					// Later copies: the step grows by IncreaseDistance, the direction turns by
					// IncreaseAngle, and the rotation grows, so copy i carries (i+1) times
					// IncreaseRotateZ in its Tag.
					incRotate += options.IncreaseRotateZ;
				}
				
				//	Get transformation
				Vector3 trans;
				// Self falls into the default branch, so its step direction lies in XY.
				switch (options.Plane)
				{
					case PlaneType.XY:
						trans = new Vector3(CyMath.Util.Cos(angle), CyMath.Util.Sin(angle), 0.0);
						break;
						
					case PlaneType.XZ:
						trans = new Vector3(CyMath.Util.Cos(angle), 0.0, CyMath.Util.Sin(angle));
						break;
											
					case PlaneType.YZ:
						trans = new Vector3(0.0, CyMath.Util.Cos(angle), CyMath.Util.Sin(angle));
						break;
						
					default:
						trans = new Vector3(CyMath.Util.Cos(angle), CyMath.Util.Sin(angle), 0.0);
						break;
				}
				// Example: plane XY, Direction90, Distance 2, no clearance, IncreaseDistance 1,
				// IncreaseLevel 0, three copies: steps are (0,2,0), (0,3,0), (0,4,0), so the
				// copies land at startPoint plus (0,2,0), (0,5,0) and (0,9,0).
				lastPoint.Translate(trans * distance);
				lastPoint.Translate(increaseLevelVector);
				
				//	Store rotation about z-axis
				lastPoint.Tag = incRotate;
				
				//	Copy point
				transformations[i].CopyValuesFrom(lastPoint);
			}
		}
		
		private void CreateDuplicates()
		{
			//	Check input
			if (baseObjectDuplicated == null || transformations.Count == 0)
				return;

			//	Disable all viewMans if baseObject should redraw all view man.
			bool refreshAllViews = document.DisableAllViewMans(baseObjectDuplicated.ViewManUpdateFlags);
			// Views are disabled during cloning when the object asks for a full redraw; finally
			// re-enables them only if this call disabled them.
			bool undoOpen = false;

			try
			{
				//	Check if base object limits are hit.
				foreach (KeyValuePair<System.Type, int> limit in Application.BaseObjectLimits)
				{
					// Limits are checked for the whole batch before the undo entry is opened.
					document.CheckBaseObjectLimit(limit.Key, true, transformations.Count);
				}
				
				//	Open undo, pass undo text
				document.DocUndoManager.OpenEntry(UndoManager.UndoType.Inserted, ResourceHelper.GetString("strMultiCopy"), null, false);
				// undoOpen lets finally close the entry when an exception stops the loop, and
				// prevents a second close after the normal close.
				undoOpen = true;

				//	Loop over transformations
				foreach (Vector3 transformation in transformations)	{
					//	get rotate z component
					double angleZ =
						(transformation.Tag is double) ? (double)transformation.Tag : 0.0;
					
					//	mapping to this Layer instead of base object layer
					document.CloneObject (baseObjectDuplicated, (transformation - startPoint), angleZ, true);
				}
				
				//	Close undo
				document.DocUndoManager.CloseEntry();
				undoOpen = false;
			}
			catch (BaseUserException exc)
			{
				// On a user error, the undo entry opened here is closed in finally.
				MessageBox.Show (exc.LocalizedUserMessage, undoText, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (System.Exception exc)
			{
				// Unexpected errors are only logged; copies cloned before the error remain in the
				// entry that finally closes.
				Logging.Log(this, exc);
			}
			finally
			{
				if (undoOpen)
				{
					document.DocUndoManager.CloseEntry();
				}

				//	Don't forget this...
				if (refreshAllViews)
				{
					document.EnableAllViewMans(true);	//	update caches
				}
			}
		}
		#endregion
	}
}
