using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyPlugIn;
using Brivelin.CySolid;
using Brivelin.CySolid.Csg;
using Brivelin.PrilaZo;
using Brivelin.CyGUI;

namespace Brivelin.PlugIns.SolidConstruction.Tools {
	/// <summary>
	/// Tool that sweeps a profile along an interactively defined (or received) path
	/// and inserts the resulting solid. A <see cref="SweepCursor"/> previews the sweep.
	/// </summary>
	public class SolidToolSweep : ToolPolygon {

		#region Private Fields
		private BasePropertiesCollList propertiesList;
		private Brivelin.CyMath.Plane refPlane;																				//Plane assigned to each path point
		private Poly3 resultPoly;
		private readonly List<Brivelin.CyMath.Plane> planes;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SolidToolSweep"/> class.
		/// </summary>
		/// <param name="doc"><see cref="Document"/> of this Tool instance.</param>
		/// <param name="foil">Reference to the instance of the insertion target.</param>
		/// <param name="closedPoly">Whether the path is closed automatically.</param>
		public SolidToolSweep(Document doc, BFoil foil, bool closedPoly)
			: base(doc, foil, SolidConstruction.GetToolName(PrimitiveType.Sweep), null, ExclusiveMode.Off, closedPoly ? PolyType.LastAutomaticallySetToFirstPoint : PolyType.Normal) {
			// The path may leave the working plane, so points are not restricted to it.
			restrictToWorkingPlane = false;
			propertiesList = CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidConstruction), (int)PrimitiveType.Sweep);
			// CreateObject returns early without a properties entry, so an empty list gets a
			// default one.
			if(propertiesList.Count == 0) {																					//If there isn't any BaseProperties instance available
				propertiesList.Add(new SolidConstructionProperties(PrimitiveType.Sweep));									//add a new one with default values
			}
			planes = new List<Brivelin.CyMath.Plane>();
			// A custom cursor is installed so the sweep can be previewed while the path is being
			// drawn.
			cursor = new SweepCursor(this, propertiesList);
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// The <see cref="BasePropertiesCollList"/> of this <see cref="Tool"/>.
		/// </summary>
		public override BasePropertiesCollList Properties { get { return propertiesList; } }

		public List<CyMath.Plane> Planes {
			get { return planes; }
		}
		#endregion

		#region Public Methods
		public override Tool.Result Finish(bool aborted) {
			Result result = base.Finish(aborted);
			// On a normal finish the object is built from whatever path exists, and the result is
			// always Succeed.
			if(aborted == false) {
				CreateObject();
				return Result.Succeed;
			}
			return result;
		}

		/// <summary>
		/// Handles a plane or a path polygon received by the tool.
		/// </summary>
		public override void OnDataReceived(Tool.Result result) {

			if(this.resultingObject is Brivelin.CyMath.Plane) {
				refPlane = this.resultingObject as Brivelin.CyMath.Plane;
                // A received plane replaces all constraints, so the points that follow are picked
                // on that plane.
                ToolConstraintStack.Clear();
                ToolConstraintStack.Push(new ToolConstraintPlane(refPlane));
			}

			else if(this.resultingObject is Poly3) {
				resultPoly = this.resultingObject as Poly3;
				if(resultPoly != null) {
					Poly.CopyValuesFrom(resultPoly);
					// Dropping unnecessary points can reduce the point count, so the planes are
					// filled afterwards to match the final count.
					Poly.RemoveUnnecessaryPoints();
					// A missing or non-plane Tag makes refPlane null, and every path point then
					// gets a null plane.
					refPlane = resultPoly.Tag as CyMath.Plane;
					planes.Clear();
					// After Clear this loop gives one plane entry per path point, all of them
					// refPlane.
					while(Poly.PointCount > planes.Count) {
						planes.Add(refPlane);
					}
					CreateObject();
				}
			}

			base.OnDataReceived(result);
		}

		protected override Tool.Result TransferPoint(Vector3 point) {
			var result = base.TransferPoint(point);
			// Once the list is cleared this condition is false, so the loop runs at most once. It
			// clears all planes whenever the polygon has fewer points than the list, for example
			// after a point is removed.
			while(planes.Count > Poly.PointCount) {
				planes.Clear();
			}
			// New points get the current refPlane. Planes already assigned to earlier points are
			// kept.
			while(Poly.PointCount > planes.Count) {
				planes.Add(refPlane);
			}

			// The object is built only when the base reports success and the path is valid; in
			// every other case the tool keeps collecting points.
			if(result == Result.Succeed && Poly.IsValid) {
				CreateObject();
				return Result.Succeed;
			}
			return Result.NotFinishedYet;
		}

		public override Tool.Result TransferObject() {
			// A received path means the tool needs no further object.
			return resultPoly != null ? Result.Succeed : base.TransferObject();
		}

		public override void UpdateAllViews(ViewUpdateReason reason) {
			// The preview is recomputed only when the tool itself changed, not on other view
			// updates.
			if( reason == ViewUpdateReason.Tool) {
				var sweepCursor = cursor as SweepCursor;
				if(sweepCursor != null) {
					sweepCursor.Update();
				}
			}
			base.UpdateAllViews(reason);
		}

		/// <summary>
		/// Call CreateObjects if any key is pressed to ensure that the cursor won't collapse (see <see cref="Poly.IsValid"/> and <see cref="ToolPolygon.CreateObjects"/>)
		/// </summary>
		public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap) {
			var result = base.OnKeyDown(sender, e, viewMap);
			if(result == Result.Succeed) {
				CreateObject();
				return Result.Succeed;
			}
			return result;
		}
		#endregion

		private void CreateObject() {
			SolidConstructionProperties props = propertiesList.GetTypedObject(typeof(SolidConstructionProperties)) as SolidConstructionProperties;	//Get SolidConstructionProperties instance
			if(props == null)
				return;

			CsgNodeSweep node = props.SolidTree.Root as CsgNodeSweep;																		//Get its tree
			if(node == null)
				return;

			// A path needs at least two distinct starting points. Otherwise it has no direction
			// and nothing is built.
			if(Poly == null || Poly.PointCount < 2 || Poly.Points[0].NearEqual(Poly.Points[1]))
				return;
			// copy the resulting poly to the node's path
			node.Path.CopyValuesFrom(Poly);
			// Validation runs on the copied path, so it can change the node's path without
			// touching Poly.
			node.ValidatePath();
			// copy the planes (assumed to be same number as path points) to the node's planes
            node.Planes.Clear();
            // The node expects one plane per path point, which the point handlers keep in step
            // with Poly.
            node.Planes.AddRange(planes);

			// Create BaseSolidConstruction instance with the SolidTree of the PropsList
			BaseSolidConstruction obj = new BaseSolidConstruction(document, propertiesList, false);
			obj.ConstructSolidGeometry();																										//Create real geometry for preview
			document.Insert(obj, foil, undoText);																								//Insert object at the foil
		}
	}
}
