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
	/// Tool that revolves a received profile polygon around an axis defined by two points
	/// and inserts the resulting solid.
	/// </summary>
	public class SolidToolRotation : ToolTwoPoints {

		#region Private Fields
		private BasePropertiesCollList propertiesList;
		private Brivelin.CyMath.Plane refPlane;																				//Plane of the profile polygon
		private Poly3 resultPoly;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SolidToolRotation"/> class.
		/// </summary>
		/// <param name="doc"><see cref="Document"/> of this Tool instance.</param>
		/// <param name="foil">Reference to the instance of the insertion target.</param>
		public SolidToolRotation(Document doc, BFoil foil)
			: base(doc, foil, SolidConstruction.GetToolName(PrimitiveType.Rotation), null, ExclusiveMode.Off) {
			// The axis may be picked off the working plane.
			restrictToWorkingPlane = false;
            
			propertiesList = CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidConstruction), (int)PrimitiveType.Rotation);
			// CreateObjects returns early without a properties entry, so an empty list gets a
			// default one.
			if(propertiesList.Count == 0) {																					//If there isn't any BaseProperties instance available
				propertiesList.Add(new SolidConstructionProperties(PrimitiveType.Rotation));									//add a new one with default values
			}
            // An existing standard cursor is switched to the load type, and any other cursor is
            // replaced with a new standard one.
            if (cursor as CursorStandard == null)
            {                         
                cursor = new CursorStandard(this,CursorStandard.CursorType.Load);
            }
            else
            {
                var cursorStandard = cursor as CursorStandard;
                cursorStandard.TypeOfCursor = CursorStandard.CursorType.Load;
            }
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the plane of the received profile polygon.
		/// </summary>
		public Brivelin.CyMath.Plane ReferencePlane { get { return refPlane; } }

		/// <summary>
		/// The <see cref="BasePropertiesCollList"/> of this <see cref="Tool"/>.
		/// </summary>
		public override BasePropertiesCollList Properties { get { return propertiesList; } }
		#endregion

		#region Public Methods

		protected override Tool.Result TransferPoint(Vector3 point) {
			Result result = base.TransferPoint(point);
			// Success from the base class means both axis points have been given.
			if(result == Result.Succeed) {
				CreateObjects();
                return Result.Succeed;
			}
			return Tool.Result.NotFinishedYet;
		}

		/// <summary>
		/// Takes over a profile polygon received by the tool.
		/// </summary>
		public override void OnDataReceived(Tool.Result result) {
			if(this.resultingObject is Poly3) {
				resultPoly = this.resultingObject as Poly3;
				if(resultPoly != null) {
					// A missing or non-plane Tag leaves refPlane null. The plane is then derived
					// from the polygon later.
					refPlane = resultPoly.Tag as Brivelin.CyMath.Plane;
				}
            }
            base.OnDataReceived(result);
		}

        public override void SetStatusbarText() {
            CyCore.Application.StatusbarText = string.Format("{0}: {1}", undoText, ResourceHelper.GetString("strStatusTextRotation"));
        }

        #endregion

        private void CreateObjects() {
			Brivelin.CyMath.Plane polyPlane;
			if(refPlane != null) {
				// If the polygon's own normal disagrees with the received plane, the polygon is
				// reversed so its orientation matches that plane.
				polyPlane = resultPoly.GetPolygonPlane();
				if(refPlane.Normal.NearEqual(polyPlane.Normal) == false) {
					resultPoly.Revert();
				}
			} else {
				refPlane = resultPoly.GetPolygonPlane();
			}

			SolidConstructionProperties props = propertiesList.GetTypedObject(typeof(SolidConstructionProperties)) as SolidConstructionProperties;	//Get SolidConstructionProperties instance
			if(props == null)
				return;

			CsgNodeRotation rotation = props.SolidTree.Root as CsgNodeRotation;																		//Get its tree
			if(rotation == null)
				return;

			ViewMap2D map2D = currentViewMap as ViewMap2D;
			if(map2D == null)
				return;

			// The profile and the axis are brought into the plane's local coordinates so the rest
			// of the work happens in 2D.
			Matrix4 fromWorld = refPlane.CreateInverseMatrix();

			Poly3 poly3 = new Poly3(resultPoly);
			poly3.Transform(fromWorld);

			Line3 axis3 = new Line3(startPoint, currentPoint);
			axis3.Transform(fromWorld);

			// The profile is moved so the axis start is at the origin, then rotated by the axis
			// angle. This puts the axis on the local X axis, so the signed y distance from it can
			// be read directly.
			poly3.Translate(-axis3.p1.x, -axis3.p1.y, 0);
			poly3.Rotate(Vector3.zeroVector, Vector3.unitZ, axis3.Angle);

			Poly2 poly2 = new Poly2(poly3);
			poly2.RemoveUnnecessaryPoints();

			BBox2 bbox = poly2.GetBBox();
			// Points strictly on both sides of the axis mean the axis cuts the profile. The user
			// can cancel at this point, and OK continues anyway.
			if(!Brivelin.CyMath.Util.NearZero(bbox.max.y) && bbox.max.y > 0 && !Brivelin.CyMath.Util.NearZero(bbox.min.y) && bbox.min.y < 0) {
				if(MessageBox.Show(ResourceHelper.GetString("msgRotationWithPolyAxisIntersection"), undoText, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
					return;
			}

			// If the profile touches the axis, the edge lying on it is removed. Otherwise the
			// even-odd rule decides what counts as inside when the polygon crosses itself.
			if(Util.NearZero(bbox.max.y) || Util.NearZero(bbox.min.y)) {
				EliminateAxisLine(poly2);
            }
            else {				
                poly2.Winding = Util.WindingRule.EvenOdd;
            }

			rotation.Poly.CopyValuesFrom(poly2);

			// This undoes the alignment: rotate back, move to the axis start and lift by
			// bbox.max.y, then return to world coordinates. The lift by the largest y value sets
			// the z offset.
			Matrix4 toWorld = Matrix4.RotationZ(-axis3.Angle);
			toWorld.PostTranslate(new Vector3(axis3.p1.x, axis3.p1.y, bbox.max.y));
			toWorld.PostConcat(fromWorld.Inverse());

			BaseSolidConstruction obj = new BaseSolidConstruction(document, propertiesList, false);
			obj.Transform(toWorld, false);
			obj.ConstructSolidGeometry();																										//Create real geometry for preview
			document.Insert(obj, foil, undoText);																								//Insert object at the foil
		}

		private static void EliminateAxisLine(Poly2 p) {
			Line2 axis = null;
			Line2List lines = p.GetEdges();
			foreach(Line2 line in lines) {
				// Only an edge with both ends at y≈0, that is lying on the rotation axis, counts.
				// The first one found is removed.
				if(Brivelin.CyMath.Util.NearZero(line.p1.y) && Brivelin.CyMath.Util.NearZero(line.p2.y)) {
					axis = line;
					break;
				}
			}
			if(axis != null) {
				lines.Remove(axis);
				// Only the first rebuilt polygon is kept. If nothing can be rebuilt, the profile
				// is left unchanged.
				Poly2List polys = lines.CreatePolygons(false, p.Winding);
				if(polys != null && polys.Count > 0) {
					p.CopyValuesFrom(polys[0]);
				}
			}
		}
	}
}
