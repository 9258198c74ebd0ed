/*
 * Moves the document's selected objects by a translation the user sets with the pointer,
 * optionally after first picking a reference point. The constructor turns each movable selected
 * object whose move parent is not also selected into a MultiSelectionModification holding its
 * origin, cursor and constraints. It also derives a start point, either from a single object's
 * origin or from the combined bounds of several objects. TransferPoint either fixes the start
 * point on the first pick or computes the translation and moves the objects, and Finish moves them
 * when the base tool reports Done. A single shared translation vector is rewritten by
 * CalcTranslation, zeroed on locked axes, and read per object by GetCurrentPoint and
 * MoveSelectedObjects.
 */
using System;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

using Brivelin.PrilaZo;

using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Tools.MultiSelection;

using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.SceneGraph;

namespace Brivelin.CyCore.Tools
{
	public class ToolMove : Tool, IMultiSelectionTool
	{
		/// <summary>
		/// Bit flags combined in the constructor argument; each property below tests exactly one
		/// bit, so None turns every option off.
		/// </summary>
		[Flags]
		public enum ToolMoveFlags
		{
			None								= 0x00000000,
			WithReferencePoint					= 0x00000001,
			ShowOptionsControl					= 0x00000002,
			FinishOnMouseUp						= 0x00000004,
			RemoveSelectionOnAbort				= 0x00000008
		}


		/// <summary>
		/// One entry per selected object that can move along some axis and whose move parent is not
		/// itself selected; filled in the constructor.
		/// </summary>
		protected readonly MultiSelectionModificationList	transformableObjects;
		/// <summary>
		/// Point translations are measured from; null until known. Without a reference point it is
		/// set in the constructor unless the bounds come out empty, and otherwise it is set by the
		/// first TransferPoint.
		/// </summary>
		private Vector3										startPoint;

		/// <summary>
		/// One instance updated in place by CalcTranslation; the Translation property hands out
		/// this same object, so callers see later changes.
		/// </summary>
		protected readonly Vector3 translation = new Vector3();

		/// <summary>
		/// In the constructor these locks only ever turn on. Once one object cannot move along an
		/// axis, every later object also gets that axis locked, while earlier objects keep no axis
		/// constraint.
		/// </summary>
		private bool disableX;
		private bool disableY;
		private bool disableZ;

		protected readonly ToolMoveFlags toolMoveFlags;
		

		public ToolMove(Document doc, BFoil foil, ToolMoveFlags toolMoveFlags) 
			: base(doc, foil, null, null, ExclusiveMode.Exclusive) 
		{
			restrictToWorkingPlane = false;
		
			startPoint = null;

			this.toolMoveFlags = toolMoveFlags;

			transformableObjects = new MultiSelectionModificationList(this.document.SelectedObjects.Count);
			foreach(BaseObject baseObject in this.document.SelectedObjects)
			{
				// An object qualifies if it can move along at least one axis.
				if(baseObject.IsMutableBy(Modifications.MoveX) ||
					baseObject.IsMutableBy(Modifications.MoveY) ||
					baseObject.IsMutableBy(Modifications.MoveZ))
				{
					BaseObject parent = baseObject.GetMutationParent(Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);
					// A child whose move parent is also selected gets no entry of its own; only
					// the parent's entry remains.
					if(parent == null || !this.document.SelectedObjects.Contains(parent))
					{
						MultiSelectionModification selectionModification = new MultiSelectionModification(baseObject);

						// default constraints ...
						ToolConstraint constraint = baseObject.GetMutationConstraint(this, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);
						if(constraint != null)
						{
							selectionModification.ToolConstraintStack.Push(constraint);
						}

						if(!baseObject.IsMutableBy(Modifications.MoveX))
							disableX = true;
						if(!baseObject.IsMutableBy(Modifications.MoveY))
							disableY = true;
						if(!baseObject.IsMutableBy(Modifications.MoveZ))
							disableZ = true;
						// Pushed after the object's own constraint, so the axis lock sits on top
						// of that entry's stack.
						if(disableX || disableY || disableZ)
							selectionModification.ToolConstraintStack.Push(new ToolConstraintAxis(disableX, disableY, disableZ));


						// cursor
						Vector3 mutationOrigin = baseObject.GetMutationOrigin(Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);
						// The origin's values are copied into the entry, so later per-object
						// points are origin plus translation.
						selectionModification.MutationOrigin.CopyValuesFrom(mutationOrigin);

						selectionModification.Cursor = baseObject.GetMutationCursor(Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ, this, mutationOrigin);
						// Falls back to a generic object cursor when the object supplies none.
						if(selectionModification.Cursor == null)
						{
							selectionModification.Cursor = new CursorBaseObject(this, baseObject, mutationOrigin);
						}
						
						transformableObjects.Add(selectionModification);
					}
				}
			}

			// determine start point
			if(!WithReferencePoint && transformableObjects.Count > 0)
			{
				if(transformableObjects.Count == 1)
				{
					// Single Object -> take MutationOrigin
					startPoint = transformableObjects[0].TransformableObject.GetMutationOrigin(Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);
					// A single object may add its own toggle offsets instead of the box corners
					// used for several objects.
					IToggleOffsetProvider toggleOffsetProvider = transformableObjects[0].TransformableObject as IToggleOffsetProvider;
					if(toggleOffsetProvider != null)
					{
						toggleOffsetProvider.AddToggleOffsets(this.toggleOffsets, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);
					}
				}
				else
				{
					// More than 1 Object -> use center of BBox
					BoundingBox boundingBox = new BoundingBox();
					foreach(MultiSelectionModification multiSelectionModification in transformableObjects)
					{
						// Constructional elements contribute their scene node's world bounds.
						// Other objects contribute only when the current view is 2D, through their
						// 2D polygon mapped back to world points.
						BConstructionalElement bConstructionalElement = multiSelectionModification.TransformableObject as BConstructionalElement;
						if(bConstructionalElement != null)
						{
							ISceneNode node = bConstructionalElement.GetVisualizationObject();
							if(node != null)
							{
								IBounds bounds = node.WorldBounds;
								boundingBox.AddBounds(bounds);
							}
						}
						else
						{
							ViewMap2D viewMap = currentViewMap as ViewMap2D;
							if(viewMap != null)
							{
								Poly2 poly2 = multiSelectionModification.TransformableObject.GetPoly2D(viewMap.ViewMan as ViewMan2D);

								IBounds bounds = new BoundingBox();
								foreach(Vector2 point in poly2.Points)
								{
									Vector3 worldPos = viewMap.Ve(point);
									bounds.AddPoint(worldPos.x, worldPos.y, worldPos.z);
								}
								boundingBox.AddBounds(bounds);
							}
						}
					}

					// If nothing contributed bounds, startPoint stays null and TransferPoint later
					// takes the first picked point instead.
					if(!boundingBox.Empty)
					{
						Vector3 boxMin = boundingBox.BoxMin;
						Vector3 boxMax = boundingBox.BoxMax;

						// The start is the sphere centre dropped to the box's bottom face, and the
						// eight offsets are start minus each corner. Say the box is
						// (0,0,0)-(4,2,6) with centre x,y (2,1): the start is (2,1,0) and the
						// first offset is (2,1,0). With that offset active, CalcTranslation gives
						// point minus (0,0,0), so that corner follows the pointer.
						startPoint = boundingBox.SphereCenter;
						startPoint.z = boxMin.z;
						this.toggleOffsets.Add(startPoint - new Vector3(boxMin.x, boxMin.y, boxMin.z));
						this.toggleOffsets.Add(startPoint - new Vector3(boxMax.x, boxMin.y, boxMin.z));
						this.toggleOffsets.Add(startPoint - new Vector3(boxMax.x, boxMax.y, boxMin.z));
						this.toggleOffsets.Add(startPoint - new Vector3(boxMin.x, boxMax.y, boxMin.z));
						this.toggleOffsets.Add(startPoint - new Vector3(boxMin.x, boxMin.y, boxMax.z));
						this.toggleOffsets.Add(startPoint - new Vector3(boxMax.x, boxMin.y, boxMax.z));
						this.toggleOffsets.Add(startPoint - new Vector3(boxMax.x, boxMax.y, boxMax.z));
						this.toggleOffsets.Add(startPoint - new Vector3(boxMin.x, boxMax.y, boxMax.z));
					}
				}
			}
			// Seeds the tool's current point so the first drawn cursor sits at the start.
			if(startPoint != null)
			{
				this.currentPoint.CopyValuesFrom(startPoint);
			}
			// Without a reference point the multi-selection cursor and constraint apply at once.
			// With one, a crosswire is shown until TransferPoint installs them after the first
			// pick.
			if(!WithReferencePoint)
			{
				this.cursor = new CursorMultiSelection(this, transformableObjects);
				this.ToolConstraintStack.Push(new ToolConstraintMultiSelection(transformableObjects));
			}
			else
			{
				this.cursor = new CursorStandard(this, CursorStandard.CursorType.CrossWire);
			}

			// When no options control is made here, including reference-point mode, a top view
			// locks Z. It does so through the DisableZ setter, which also pushes or resets each
			// entry's axis constraint.
			if(ShowOptionsControl && !WithReferencePoint)
			{
				optionsControl = new ToolMoveOptionsControl(this, disableX, disableY, disableZ);
			}
			else if(startViewMap != null && startViewMap.ViewMan != null && !disableZ && startViewMap.ViewMan is ViewManTopView)
			{
				DisableZ = true;
			}
		}


		#region overrides


		/// <summary>
		/// Moves only when not aborted and the base reports Done; any other result leaves the
		/// objects in place.
		/// </summary>
		public override Tool.Result Finish(bool aborted)
		{
			Result result = base.Finish(aborted);
			if(!aborted && result == Result.Done)
			{
				// transform the object
				MoveSelectedObjects();
			}
			return result;
		}


		/// <summary>
		/// Returns Done at once when nothing is movable. The first call without a start point fixes
		/// it and returns GoOn so the tool waits for a second pick. Later calls apply the move and
		/// return Done.
		/// </summary>
		protected override Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);
			if(transformableObjects.Count == 0)
				return Result.Done;

			if(startPoint == null)
			{
				// set start point
				startPoint = new Vector3(point);
				// In a top view the start's z is put on the working plane's z.
				if(this.currentViewMap.ViewMan is ViewManTopView)
				{
					startPoint.z = this.foil.WorkingPlane.PlanePoint.z;
				}
				// The tool's and every entry's last point start at the start point, so the first
				// step is measured from it.
				this.currentPoint.CopyValuesFrom(startPoint);
				this.lastCurrentPoint.CopyValuesFrom(startPoint);
				foreach(MultiSelectionModification multiSelectionModification in transformableObjects)
				{
					multiSelectionModification.LastCurrentPoint.CopyValuesFrom(startPoint);
				}

				// Create optionsControl here and not in ctor, because startpoint is not valid in ctor
				if(this.ShowOptionsControl)
				{
					optionsControl = new ToolMoveOptionsControl(this, disableX, disableY, disableZ);
				}

				// The old crosswire is cleared before the cursor is replaced, then the new cursor
				// is drawn.
				this.UpdateAllViews(ViewUpdateReason.ClearCursor);

				cursor = new CursorMultiSelection(this, transformableObjects);
				ToolConstraint multipleSelectionConstraint = new ToolConstraintMultiSelection(transformableObjects);
				// The start point itself passes through the multi-selection constraint before the
				// constraint joins the tool's stack.
				multipleSelectionConstraint.ConstrainPoint(this, ref startPoint);
				this.ToolConstraintStack.Push(multipleSelectionConstraint);
				this.UpdateAllViews(ViewUpdateReason.DrawCursor);
				return Result.GoOn;
			}
			else
			{
				// translation relative to start point
				CalcTranslation(point);
				MoveSelectedObjects();
				return Result.Done;
			}
		}


		public override Vector3 ToggleOffset
		{
			get
			{
				// Only a single object's provider may transform the offset; it works on a copy, so
				// the base value stays unchanged.
				if(transformableObjects.Count != 1)
				{
					return base.ToggleOffset;
				}
				Vector3 toggleOffset = new Vector3(base.ToggleOffset);
				IToggleOffsetProvider toggleOffsetProvider = transformableObjects[0].TransformableObject as IToggleOffsetProvider;
				if(toggleOffsetProvider != null)
				{
					toggleOffsetProvider.TransformToggleOffset(toggleOffset);
				}
				return toggleOffset;
			}
		}


		/// <summary>
		/// Shows the last computed translation and its length. For example, (3,4,0) shows dx 3, dy
		/// 4, dz 0 and a distance of 5, formatted in the default length unit.
		/// </summary>
		public override void SetStatusbarText()
		{
			// strStatusMoveSelection
			// strStatusToolDistance

			Unit du = Application.DefaultLengthUnit;
			Application.StatusbarText = String.Format("{0}: dx: {1}, dy: {2}, dz: {3};  {4}: {5})", 
				ResourceHelper.GetString("strStatusMoveSelection"),
				du.FormatValue(translation.x, false),
				du.FormatValue(translation.y, false),
				du.FormatValue(translation.z, false),
				ResourceHelper.GetString("strStatusToolDistance"),
				du.FormatValue(translation.Length, false));
		}


		public override void OnDeactivate(Result result)
		{
			base.OnDeactivate(result);

			// On abort, either every entry's object is removed from the document with an undo
			// item, or mesh objects have their scene bounds invalidated so the bounds are
			// recomputed.
			if(result == Result.Abort)
			{
				if(RemoveSelectionOnAbort)
				{
					// remove all mutated objects from document
					BaseObjectCollList baseObjects = new BaseObjectCollList(transformableObjects.Count);
					foreach(MultiSelectionModification modification in transformableObjects)
					{
						baseObjects.Add(modification.TransformableObject);
					}
					document.Remove(baseObjects, Document.UndoMode.CreateItem);
				}
				else
				{
					foreach(MultiSelectionModification modification in transformableObjects)
					{
						BMeshObject mesh = modification.TransformableObject as BMeshObject;
						if(mesh != null)
						{
							ISceneNode sceneNode = mesh.GetVisualizationObject();
							if(sceneNode != null)
							{
								sceneNode.InvalidateBounds(true);
							}
						}
					}
				}
			}
		}


		public override Result OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
		{
			// The base handles the move first, so the options control receives the translation
			// updated by that move.
			Result result = base.OnMouseMove(sender, e, viewMap);

			ToolMoveOptionsControl optionsControl = this.optionsControl as ToolMoveOptionsControl;
			if(optionsControl != null)
			{
				optionsControl.CurrentDX = this.translation.x;
				optionsControl.CurrentDY = this.translation.y;
				optionsControl.CurrentDZ = this.translation.z;
			}

			return result;
		}


		public override Result OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap, System.Windows.Forms.ContextMenu contextMenu)
		{
			// With this flag, releasing the button shifts the current point by the external offset
			// and transfers it, which finishes or fixes the start point.
			if(FinishOnMouseUp)
			{
				currentPoint += externalOffset;
				return TransferPoint(currentPoint);
			}
			return base.OnMouseUp (sender, e, viewMap, contextMenu);
		}

		#endregion

		/// <summary>
		/// Recomputes the translation for a point, but only once a start point exists.
		/// </summary>
		public void InitializeConstrainPoint(Vector3 point)
		{
			if(startPoint != null)
			{
				CalcTranslation(point);
			}
		}


		/// <summary>
		/// Null asks for a copy of the tool's own current point. Otherwise the result is the
		/// entry's origin plus the shared translation, passed through that entry's own constraint
		/// stack; for example, origin (1,0,0) plus translation (2,3,0) gives (3,3,0) before
		/// constraints.
		/// </summary>
		public Vector3 GetCurrentPoint(MultiSelectionModification selectionModification)
		{
			if(selectionModification == null)
			{
				return new Vector3(currentPoint);
			}
			Vector3 constrainedPoint = selectionModification.MutationOrigin + translation;
			selectionModification.ToolConstraintStack.ConstrainPoint(this, ref constrainedPoint);
			return constrainedPoint;
		}


		#region properties

		public bool WithReferencePoint
		{
			get	{ return (toolMoveFlags & ToolMoveFlags.WithReferencePoint) == ToolMoveFlags.WithReferencePoint; }
		}


		public MultiSelectionModificationList MultiSelection
		{
			get	{ return transformableObjects; }
		}


		public virtual Vector3 StartPoint
		{
			get { return startPoint; }
		}


		/// <summary>
		/// Returns the live vector, not a copy.
		/// </summary>
		public Vector3 Translation
		{
			get { return translation; }
		}


		/// <summary>
		/// Re-derives currentPoint from start plus translation less the toggle offset (which
		/// CalcTranslation adds), recomputes the translation with the new lock, updates the axis
		/// constraints, then repositions the cursor. Without a start point only the translation and
		/// constraints change.
		/// </summary>
		public bool DisableX
		{
			get	{ return disableX; }
			set
			{
				disableX = value;
				if(this.startPoint != null)
				{
					currentPoint.CopyValuesFrom(this.startPoint + this.translation - this.ToggleOffset);
				}
				CalcTranslation(currentPoint);
				SetToolConstraintAxis();
				if(this.startPoint != null)
				{
					SetCurrentPoint(this.startPoint + this.translation - this.ToggleOffset, false);
				}
			}
		}


		/// <summary>
		/// Same sequence as DisableX, applied to the Y lock.
		/// </summary>
		public bool DisableY
		{
			get	{ return disableY; }
			set
			{
				disableY = value;
				if(this.startPoint != null)
				{
					currentPoint.CopyValuesFrom(this.startPoint + this.translation - this.ToggleOffset);
				}
				CalcTranslation(currentPoint);
				SetToolConstraintAxis();
				if(this.startPoint != null)
				{
					SetCurrentPoint(this.startPoint + this.translation - this.ToggleOffset, false);
				}
			}
		}


		/// <summary>
		/// Same sequence as DisableX, applied to the Z lock; the constructor also sets it for top
		/// views.
		/// </summary>
		public bool DisableZ
		{
			get	{ return disableZ; }
			set
			{
				disableZ = value;
				if(this.startPoint != null)
				{
					currentPoint.CopyValuesFrom(this.startPoint + this.translation - this.ToggleOffset);
				}
				CalcTranslation(currentPoint);
				SetToolConstraintAxis();
				if(this.startPoint != null)
				{
					SetCurrentPoint(this.startPoint + this.translation - this.ToggleOffset, false);
				}
			}
		}
		

		private bool ShowOptionsControl
		{
			get { return (toolMoveFlags & ToolMoveFlags.ShowOptionsControl) == ToolMoveFlags.ShowOptionsControl; }
		}


		private bool FinishOnMouseUp
		{
			get { return (toolMoveFlags & ToolMoveFlags.FinishOnMouseUp) == ToolMoveFlags.FinishOnMouseUp; }
		}


		private bool RemoveSelectionOnAbort
		{
			get { return (toolMoveFlags & ToolMoveFlags.RemoveSelectionOnAbort) == ToolMoveFlags.RemoveSelectionOnAbort; }
		}

		#endregion

		#region methods


		/// <summary>
		/// Applies the shared translation to the document. The finally block clears the cursor even
		/// after the early return or an exception.
		/// </summary>
		protected virtual void MoveSelectedObjects()
		{
			try
			{
				if(transformableObjects.Count == 1)
				{
					// With one object a near-zero move is skipped entirely; several objects are
					// always passed on.
					if(Util.NearZero(translation.LengthSquared))
						return;

					// With a reference point, the single object's translation is first run through
					// its own constraint stack; otherwise the raw shared translation is used.
					if(WithReferencePoint)
					{
						Vector3 translation = new Vector3(this.translation);
						Vector3 currentPoint = transformableObjects[0].MutationOrigin + translation;
						// Sets the internal LastCurrentPoint of MultiSelectionModification 
						// similar to SetCurrentPoint in Tool and MultiSelectionTool.
						lastCurrentPoint.CopyValuesFrom(transformableObjects[0].MutationOrigin);
						transformableObjects[0].ToolConstraintStack.ConstrainPoint(this, ref currentPoint);
						translation = currentPoint - transformableObjects[0].MutationOrigin;
						document.MoveObject(transformableObjects[0].TransformableObject, translation, true);
					}
					else
					{
						document.MoveObject(transformableObjects[0].TransformableObject, translation, true);
					}
				}
				else
				{
					// Each object gets its own constrained translation, origin plus translation
					// constrained minus origin, and all objects move in one document call.
					BaseObjectCollList moveObjects = new BaseObjectCollList(transformableObjects.Count);
					Vector3List moveTranslations = new Vector3List(transformableObjects.Count);
					foreach(MultiSelectionModification modification in transformableObjects)
					{
						Vector3 translation = new Vector3(this.translation);
						Vector3 currentPoint = modification.MutationOrigin + translation;
						// Sets the internal LastCurrentPoint of MultiSelectionModification 
						// similar to SetCurrentPoint in Tool and MultiSelectionTool.
						lastCurrentPoint.CopyValuesFrom(modification.MutationOrigin);
						modification.ToolConstraintStack.ConstrainPoint(this, ref currentPoint);
						translation = currentPoint - modification.MutationOrigin;
						moveObjects.Add(modification.TransformableObject);
						moveTranslations.Add(translation);
					}
					document.MoveObjects(moveObjects, moveTranslations, true);
				}
			}
			finally
			{
				UpdateAllViews(ViewUpdateReason.ClearCursor);
			}
		}
		
		
		/// <summary>
		/// Brings every entry's axis constraint in line with the current locks, pushing a new one
		/// where the stack has none. Unlike the constructor, this can add an axis constraint with
		/// all three locks off.
		/// </summary>
		private void SetToolConstraintAxis()
		{
			foreach(MultiSelectionModification multiSelectionModification in transformableObjects)
			{
				if(multiSelectionModification.ToolConstraintStack != null)
				{
					ToolConstraintAxis toolConstraintAxis = multiSelectionModification.ToolConstraintStack.Peek(typeof(ToolConstraintAxis)) as ToolConstraintAxis;
					if(toolConstraintAxis != null)
					{
						// An existing axis constraint takes the current locks, also when all are
						// unlocked again.
						toolConstraintAxis.Reset(disableX, disableY, disableZ);
					}
					else
					{
						multiSelectionModification.ToolConstraintStack.Push(new ToolConstraintAxis(disableX, disableY, disableZ));
					}
				}
			}
		}


		/// <summary>
		/// Translation is point minus start plus the toggle offset, with locked axes then zeroed.
		/// For example, start (0,0,0), point (5,2,1), zero offset and Z locked give (5,2,0).
		/// Without a start point the translation keeps its old value.
		/// </summary>
		private void CalcTranslation(Vector3 point)
		{
			if(startPoint == null)
			{
				return;
			}
			translation.CopyValuesFrom(point - startPoint + ToggleOffset);

			if(disableX)
				translation.x = 0.0;
			if(disableY)
				translation.y = 0.0;
			if(disableZ)
				translation.z = 0.0;
		}
		#endregion
	}
}
