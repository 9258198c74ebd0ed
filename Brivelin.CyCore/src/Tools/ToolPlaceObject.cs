using System.Windows.Forms;
using System.Text;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Collections;
using Brivelin.CyVisu.Public;

using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Tools
{
	/// <summary>
	/// ToolPlaceObject
	/// </summary>
	/// <remarks>
	/// Generic tool to place an item.
	/// </remarks>
	public class ToolPlaceObject : ToolOnePoint
	{
		#region Public static fields

		/// <summary>
		/// Maps specialized tool types for file types.
		/// </summary>
		public static System.Collections.Generic.Dictionary<Brivelin.PrilaZo.IO.IFileTypeCategory, System.Type> SpecializedToolTypes
			= new System.Collections.Generic.Dictionary<Brivelin.PrilaZo.IO.IFileTypeCategory, System.Type>();

		#endregion


		#region Private fields

		/// <summary>
		/// Index of the current reference point within the list of reference points.
		/// </summary>
		int referenceIndex;

		#endregion


		#region Protected fields

		/// <summary>
		/// The object being placed.
		/// </summary>
		protected BaseObject dragObject;

		#endregion


		#region Private fields

		/// <summary>
		/// The current reference point.
		/// </summary>
		private readonly Vector3 referencePoint = new Vector3();

		/// <summary>
		/// The reference points the user can cycle through.
		/// </summary>
		private readonly Vector3List referencePoints = new Vector3List();

		#endregion


		#region Protected fields

		/// <summary>
		/// The default angle step.
		/// </summary>
		protected double angleStep = Brivelin.CyMath.Util.DegreesToRadians(15.0);

		/// <summary>
		/// The default angle.
		/// </summary>
		protected double angle = 0.0;

		#endregion


		#region Public methods

		/// <summary>
		/// Constructs a ToolPlaceObject.
		/// </summary>
		public ToolPlaceObject(BaseObject obj, Document doc, BFoil foil, string undoText, ExclusiveMode exclusiveMode)
			:
			base(doc, foil, undoText, null, exclusiveMode)
		{
			// The wheel is claimed by this tool so that it rotates the object instead of zooming
			// the view; see OnMouseWheel.
			flags |= ToolFlags.ProcessingMouseWheel;
			// Settings are loaded before the options control is created, so the control starts
			// from the stored angle and step.
			LoadToolSettings();

			// create the drag cursor
			this.cursor = new CursorBaseObject(this, obj, obj.GetMutationOrigin(Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ));
			// ...and store the drag object
			this.dragObject = obj;

			// create options panel (after the drag object, whose drop mode and floor height it shows)
			this.CreateOptionsControl();

			// Placement may leave the working plane, because the object's own constraint decides
			// the height.
			this.restrictToWorkingPlane = false;

			// The object may supply no constraint, in which case the point is left free.
			ToolConstraint constraint = obj.GetMutationConstraint(this, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);
			if (constraint != null)
			{
				this.ToolConstraintStack.Push(constraint);
			}

			// Reference points are gathered only for mesh objects with non-empty world bounds;
			// otherwise the list stays empty and ToggleInputMode falls back to the base behaviour.
			if (obj is BMeshObject)
			{
				// test cast to BConstructionalElement:
				BConstructionalElement ce = obj as BConstructionalElement;

				// The cast above gives null for a mesh object that is not a
				// BConstructionalElement, and this call would then throw.
				ISceneNode node = ce.GetVisualizationObject();
				if (node != null)
				{
					IBounds b = node.WorldBounds;

					if (b != null && !b.Empty)
					{
						Vector3 boxMin = b.BoxMin;
						Vector3 boxMax = b.BoxMax;
						Vector3 center = b.SphereCenter;

						//get snap points from the object
						referencePoints.Add(obj.GetMutationOrigin(Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ));
						// The object's snap points follow its mutation origin, so the origin stays
						// at index 0 and is the first point used.
						node.ExtractSnapPoints(referencePoints, true);

						//add any other toggle point
						//four lower corners
						referencePoints.Add(new Vector3(boxMin.x, boxMin.y, boxMin.z));
						// Fourteen box points follow: eight corners, then six face centres built
						// from the bounding-sphere centre.
						referencePoints.Add(new Vector3(boxMax.x, boxMin.y, boxMin.z));
						referencePoints.Add(new Vector3(boxMax.x, boxMax.y, boxMin.z));
						referencePoints.Add(new Vector3(boxMin.x, boxMax.y, boxMin.z));
						//four upper corners
						referencePoints.Add(new Vector3(boxMin.x, boxMin.y, boxMax.z));
						referencePoints.Add(new Vector3(boxMax.x, boxMin.y, boxMax.z));
						referencePoints.Add(new Vector3(boxMax.x, boxMax.y, boxMax.z));
						referencePoints.Add(new Vector3(boxMin.x, boxMax.y, boxMax.z));

						//add the face centers of the box
						referencePoints.Add(new Vector3(center.x, center.y, boxMin.z));
						referencePoints.Add(new Vector3(center.x, center.y, boxMax.z));
						referencePoints.Add(new Vector3(center.x, boxMin.y, center.z));
						referencePoints.Add(new Vector3(center.x, boxMax.y, center.z));
						referencePoints.Add(new Vector3(boxMin.x, center.y, center.z));
						referencePoints.Add(new Vector3(boxMax.x, center.y, center.z));

						//init list cycle
						referenceIndex = 0;
						// The copy keeps the readonly reference point as the same instance, so
						// holders of ReferencePoint see the change.
						referencePoint.CopyValuesFrom(referencePoints[0]);
					}
				}
			}
		}

		/// <summary>
		/// Creates the options control.
		/// </summary>
		protected override void CreateOptionsControl()
		{
			if (Application.Settings.Tool.ShowOptionsControl(this.GetType()))
			{
				this.optionsControl = new ToolPlaceOptionsControl(this);
			}
		}

		#endregion


		#region Public properties

		/// <summary>
		/// Gets the current reference point.
		/// </summary>
		public Vector3 ReferencePoint
		{
			get { return this.referencePoint; }
		}

		/// <summary>
		/// Gets or sets the placement angle.
		/// </summary>
		public double Angle
		{
			get { return this.angle; }
			set
			{
				double oldAngle = this.angle;
				// The cursor is given both the new angle and the signed change measured from the
				// normalized old value.
				this.angle = Brivelin.CyMath.Util.NormalizeAngle(value);

				CursorBaseObject cursor = this.cursor as CursorBaseObject;
				if (cursor != null)
				{
					cursor.OnAngleChanged(this.angle, this.angle - oldAngle);
				}
			}
		}

		/// <summary>
		/// Gets or sets the angle step.
		/// </summary>
		public double AngleStep
		{
			get { return this.angleStep; }
			set { this.angleStep = value; }
		}

		/// <summary>
		/// Gets or sets the drop mode of the placed object.
		/// </summary>
		public Brivelin.CyVisu.Public.DropMode CurrentDropMode
		{
			get
			{
				BMeshObject meshObj = this.dragObject as BMeshObject;
				if (meshObj != null)
				{
					return meshObj.Props.DropMode;
				}

				return DropMode.Free;
			}
			set
			{
				BMeshObject meshObj = this.dragObject as BMeshObject;
				if (meshObj != null)
				{
					meshObj.Props.DropMode = value;

					// A new drop mode may call for a different constraint, so the old one is
					// dropped and the object is asked again.
					this.ToolConstraintStack.Clear();

					ToolConstraint constraint = meshObj.GetMutationConstraint(this, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);
					if (constraint != null)
					{
						this.ToolConstraintStack.Push(constraint);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the height above the floor of the placed object.
		/// </summary>
		public double CurrentHeightFloor
		{
			get
			{
				BMeshObject meshObj = this.dragObject as BMeshObject;
				if (meshObj != null)
				{
					// The current point is copied before being passed to CalcTranslateToFloor, so the tool's own
					// point is left unchanged.
					return meshObj.Props.CalcDropHeight(meshObj.Props.CalcTranslateToFloor(new Vector3(currentPoint)), foil);
				}

				return 0.0;
			}
			set
			{
				BMeshObject meshObj = this.dragObject as BMeshObject;
				if (meshObj != null)
				{
					meshObj.Props.HeightFloor = value;

					// The constraint depends on the floor height, so it is rebuilt in the same way
					// as for the drop mode.
					this.ToolConstraintStack.Clear();

					ToolConstraint constraint = meshObj.GetMutationConstraint(this, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);
					if (constraint != null)
					{
						this.ToolConstraintStack.Push(constraint);
					}
				}
			}
		}

		internal override bool IsDoneByEnter
		{
			get
			{
				return this.optionsControl != null && base.IsDoneByEnter;
			}
		}

		#endregion


		#region Public methods

		/// <summary>
		/// Cycles through the reference points.
		/// </summary>
		public override void ToggleInputMode()
		{
			// Cycling needs at least two points; with zero or one the base toggle runs instead.
			if (referencePoints.Count > 1)
			{
				//increase index within the list
				referenceIndex++;
				if (referenceIndex >= referencePoints.Count)
				{
					referenceIndex = 0;
				}

				Vector3 p = new Vector3(referencePoints[referenceIndex]);

				//it the angle is present, apply it to the reference point
				if (!Brivelin.CyMath.Util.NearZero(angle))
				{
					// Rotated by -angle, the opposite sense to the placement rotation, so the
					// chosen point stays on the same spot of the turned object.
					p.RotateZ(-angle);
				}

				referencePoint.CopyValuesFrom(p);

				//update the display
				UpdateAllViews(ViewUpdateReason.ClearCursor);

				CursorBaseObject cursorDrag = this.cursor as CursorBaseObject;
				if (cursorDrag != null)
				{
					cursorDrag.ReferencePoint.CopyValuesFrom(p);
				}

				UpdateAllViews(ViewUpdateReason.DrawCursor);
			}
			else
			{
				base.ToggleInputMode();
			}
		}

		#endregion


		#region Protected methods

		/// <summary>
		/// Inserts a copy of the drag object at the given point.
		/// </summary>
		/// <param name="point">The placement point.</param>
		/// <returns></returns>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			// The base runs first; the copy is then placed from the point as given, after the
			// constraint is applied.
			base.TransferPoint(point);

			// A clone is inserted, so the drag object stays with the tool for further placements.
			BaseObject obj2Insert = (BaseObject)dragObject.Clone();

			// View updates are held off during the insert and turned on again in finally, even if
			// the insert throws.
			bool viewManUpdateFlagsSet = document.DisableAllViewMans(obj2Insert.ViewManUpdateFlags);
			try
			{
				Vector3 toggleVector = new Vector3(referencePoint);
				if (this.ToolConstraintStack != null)
				{
					this.ToolConstraintStack.ConstrainPoint(this, ref point);
				}
				// Example: point (5,2,0) with reference point (1,1,0) moves the copy by (4,1,0).
				Vector3 vectorDiff = point - toggleVector;

				// Moves shorter than 1e-5 are skipped.
				if (vectorDiff.LengthSquared > 1.0000000000000002e-10)
				{
					obj2Insert.Move(vectorDiff, false);
				}

				if (!Brivelin.CyMath.Util.NearZero(angle))
				{
					// The rotation is about the copy's own origin after the move, so turning does
					// not shift it.
					obj2Insert.Rotate(obj2Insert.Transformation.Matrix.Origin, Vector3.unitZ, angle, false);
				}

				this.document.DocUndoManager.OpenEntry(Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Inserted, ResourceHelper.GetString("strMeshObjectSingular"));
				this.document.Insert(obj2Insert, this.foil, Brivelin.CyCore.Document.UndoMode.CreateItem);
				this.document.DocUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManUpdateFlagsSet)
				{
					document.EnableAllViewMans(true);
				}
			}

			// GoOn keeps the tool active, so further copies can be placed.
			return Tool.Result.GoOn;
		}

		/// <summary>
		/// Gets the toggle offset, rotated by the current angle.
		/// </summary>
		public override Vector3 ToggleOffset
		{
			get
			{
				Vector3 vect = base.ToggleOffset;

				//it the angle is present, apply it to the toggle offset vector
				if (vect != null && !Brivelin.CyMath.Util.NearZero(angle))
				{
					if (!(Brivelin.CyMath.Util.NearZero(vect.x) && Brivelin.CyMath.Util.NearZero(vect.y) && Brivelin.CyMath.Util.NearZero(vect.z)))
					{
						// A copy is rotated so that the offset held by the base is not changed.
						vect = new Vector3(vect);
						if ((dragObject as BSymbol) != null)
						{
							ViewMan2D drawViewMan = CurrentViewMap.ViewMan as ViewMan2D;
							// In 2D views other than the top view the rotation axis is world Z as
							// seen in that view, so the offset is turned about it in view
							// coordinates.
							if (drawViewMan != null && !(drawViewMan is ViewManTopView))
							{
								Vector3 z = new Vector3(0.0, 0.0, 1.0);

								z = drawViewMan.WCtoViewManC(z);
								vect = drawViewMan.WCtoViewManC(vect);

								Matrix4 m = new Matrix4();
								m.InitAxisRotated(z, -angle);

								vect.Transform(m);

								vect = drawViewMan.ViewManCtoWC(vect);
							}
							else
							{
								vect.RotateZ(-angle);
							}
						}
						else
						{
							// Other objects rotate with +angle, but symbols with -angle.
							vect.RotateZ(angle);
						}
					}
				}

				return vect;
			}
		}

		/// <summary>
		/// Changes the angle by the angle step.
		/// </summary>
		/// <param name="sender">Who sent this event.</param>
		/// <param name="e">The MouseEventArgs.</param>
		/// <param name="viewMap">The view map.</param>
		/// <returns></returns>
		public override Tool.Result OnMouseWheel(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			if (e.Delta > 0)
			{
				// One wheel notch moves the angle by a single step in either direction, whatever
				// the delta's size.
				this.angle += this.angleStep;
			}
			else
			{
				this.angle -= this.angleStep;
			}
			this.angle = Brivelin.CyMath.Util.NormalizeAngle(this.angle);

			ToolPlaceOptionsControl opt = this.optionsControl as ToolPlaceOptionsControl;
			if (opt != null)
			{
				opt.CurrentAngle = this.angle;
				opt.CurrentAngleStep = this.angleStep;
			}

			CursorBaseObject cursorDrag = this.cursor as CursorBaseObject;
			if (cursorDrag != null)
			{
				cursorDrag.OnAngleChanged(this.angle, e.Delta > 0 ? this.angleStep : -this.angleStep);
			}

			UpdateAllViews(ViewUpdateReason.ReplaceCursor);

			return base.OnMouseWheel(sender, e, viewMap);
		}

		/// <summary>
		/// Handles MouseMove messages for the tool.
		/// </summary>
		/// <param name="sender">Who sent this event.</param>
		/// <param name="e">The MouseEventArgs.</param>
		/// <returns></returns>
		public override Tool.Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			Tool.Result r = base.OnMouseMove(sender, e, viewMap);

			ToolPlaceOptionsControl options = this.optionsControl as ToolPlaceOptionsControl;
			if (options != null)
			{
				BMeshObject meshObj = this.dragObject as BMeshObject;
				if (meshObj != null)
				{
					options.CurrentHeightFloor = meshObj.Props.CalcDropHeight(currentPoint, this.foil);
				}
			}

			return r;
		}

		#endregion


		#region Private methods

		/// <summary>
		/// Loads the angle and angle step from the tool settings.
		/// </summary>
		private void LoadToolSettings()
		{
			string strSection = GlobalConfig.GetCategoryName(CyConfigCategoryType.ToolSettings, this);
			CyConfigCategory category = GlobalConfig.Categories[strSection];
			if (category != null)
			{
				CyConfigOption option = category.Options["Angle"];
				if (option != null && option.Value != null)
				{
					// Stored values are cast straight to double, so an option of another type
					// throws here.
					this.angle = (double)option.Value;
				}

				option = category.Options["AngleStep"];
				if (option != null && option.Value != null)
				{
					this.angleStep = (double)option.Value;
				}
			}
		}

		#endregion
	}

	#region class ToolPlaceSymbol
	/// <summary>
	/// Tool to place a symbol.
	/// </summary>
	public class ToolPlaceSymbol : ToolPlaceObject
	{
		#region Constructors & Destructor

		/// <summary>
		/// Constructs a ToolPlaceSymbol.
		/// </summary>
		public ToolPlaceSymbol(BaseObject obj, Document doc, BFoil foil, string undoText, ExclusiveMode exclusiveMode)
			: base(obj, doc, foil, undoText, exclusiveMode)
		{
			IToggleOffsetProvider otop = obj as IToggleOffsetProvider;
			if (otop != null)
			{
				otop.AddToggleOffsets(toggleOffsets, Modifications.MoveX | Modifications.MoveY | Modifications.MoveZ);
			}
		}

		#endregion


		#region Protected methods

		/// <summary>
		/// Inserts a copy of the symbol at the given point.
		/// </summary>
		/// <param name="point">The placement point.</param>
		/// <returns></returns>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			BaseObject obj2Insert = (BaseObject)dragObject.Clone();

			bool viewManUpdateFlagsSet = document.DisableAllViewMans(obj2Insert.ViewManUpdateFlags);
			try
			{
				// Unlike the base class, the symbol moves by the point plus the rotated toggle
				// offset and ignores the reference point and the constraint.
				Vector3 vectorDiff = point + this.ToggleOffset;

				if (vectorDiff.LengthSquared > 1.0000000000000002e-10)
				{
					obj2Insert.Move(vectorDiff, false);
				}

				if (!Brivelin.CyMath.Util.NearZero(angle))
				{
					obj2Insert.Rotate(obj2Insert.Transformation.Matrix.Origin, Vector3.unitZ, angle, false);
				}

				this.document.DocUndoManager.OpenEntry(Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Inserted, this.undoText);
				// Only top views insert onto the foil; other views insert the symbol into that one
				// view map.
				if (this.currentViewMap.ViewMan is ViewManTopView)
				{
					this.document.Insert(obj2Insert, this.foil, Brivelin.CyCore.Document.UndoMode.CreateItem);
				}
				else
				{
					this.document.InsertExclusively(obj2Insert, this.currentViewMap, Brivelin.CyCore.Document.UndoMode.CreateItem);
				}
				this.document.DocUndoManager.CloseEntry();
			}
			finally
			{
				if (viewManUpdateFlagsSet)
				{
					document.EnableAllViewMans(true);
				}
			}

			return Tool.Result.GoOn;
		}
		#endregion
	}
	#endregion
}
