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
	/// Tool that defines a plane interactively (or receives one) and inserts a subtraction solid
	/// whose tree is cut by this plane.
	/// </summary>
	public class SolidToolPlane : ToolPolygon {

		#region Private Fields
		private BasePropertiesCollList propertiesList;
		private Brivelin.CyMath.Plane refPlane;																				//Plane that defines the cutting of solids
		private Vector3 commonPoint;																						//Global point on which the plane and the solids intersect
		private readonly bool verticalPlane;
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SolidToolPlane"/> class.
		/// </summary>
		/// <param name="doc"><see cref="Document"/> of this Tool instance.</param>
		/// <param name="foil">Reference to the instance of the insertion target.</param>
		/// <param name="verticalToViewPlane">Whether the plane is set up vertical to the view plane after the first point.</param>
		public SolidToolPlane(Document doc, BFoil foil, bool verticalToViewPlane)
			: base(doc, foil, SolidConstruction.GetToolName(PrimitiveType.EmptySubtraction), null, ExclusiveMode.Off, PolyType.LastAutomaticallySetToFirstPoint) {
			// Points may be picked anywhere in space, so the plane is not forced onto the working
			// plane.
			restrictToWorkingPlane = false;
			verticalPlane = verticalToViewPlane;

			propertiesList = CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseSolidSubtraction), (int)PrimitiveType.EmptySubtraction);
			// The tool reads its settings from this list later and returns early without one, so
			// an empty list gets a default entry.
			if(propertiesList.Count == 0) {																					//If there isn't any BaseProperties instance available
				propertiesList.Add(new SolidSubtractionProperties(PrimitiveType.EmptySubtraction));							//add a new one with default values
			}
			CreateDefaultCursor(true);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the plane that was interactively defined through <see cref="ToolPolygon"/> handling of the input points.
		/// This plane is then used as the cutting plane of the given solids.
		/// </summary>
		public Brivelin.CyMath.Plane ResultingPlane { get { return refPlane; } }

		/// <summary>
		/// The <see cref="BasePropertiesCollList"/> of this <see cref="Tool"/>.
		/// </summary>
		public override BasePropertiesCollList Properties { get { return propertiesList; } }
        #endregion

        #region Public Methods
        /// <summary>
        /// On a normal finish the object is built from whatever points exist, and the result is
        /// Succeed even when the base reports otherwise; an aborted finish passes the base result
        /// through unchanged.
        /// </summary>
        public override Tool.Result Finish(bool aborted) {
			Result result = base.Finish(aborted);
			if(aborted == false) {
				CreateObjects();
				return Result.Succeed;
			}
			return result;
		}

		protected override Tool.Result TransferPoint(Vector3 point) {
			base.TransferPoint(point);
			// In vertical mode, the first point is followed at once by a second point one unit
			// along the view normal. The plane then holds the view direction, so a single further
			// click finishes it. Outside a 2D view, the Z axis is used.
			if(verticalPlane && Poly.PointCount == 1) {
				ViewMap2D map2d = currentViewMap as ViewMap2D;
				Vector3 normal = map2d != null ? map2d.ViewMan2D.ViewPlane.Normal : Vector3.unitZ;
				Poly.Points.Add(Poly.Points[0] + normal);
			}

			// The polygon closes automatically, so three points fully define the plane. The object
			// is built as soon as the third point arrives.
			if(Poly.PointCount == 3) {
				CreateObjects();
				return Result.Succeed;
			}

			return Result.NotFinishedYet;
		}

		public override void OnDataReceived(Tool.Result result) {
			// A received plane may carry its intersection point in Tag. If the Tag is not a
			// Vector3, commonPoint becomes null and the solids are not moved.
			if(this.resultingObject is Brivelin.CyMath.Plane) {
				refPlane = this.resultingObject as Brivelin.CyMath.Plane;
				commonPoint = refPlane.Tag as Vector3;
				CreateObjects();
			}
			base.OnDataReceived(result);
		}

		public override Tool.Result TransferObject() {
			// Once a plane has been received, no further object is needed.
			return refPlane != null ? Result.Succeed : base.TransferObject();
		}

		/// <summary>
		/// Call CreateObjects if any key is pressed to ensure that the cursor won't collapse (see <see cref="Poly.IsValid"/> and <see cref="ToolPolygon.CreateObjects"/>)
		/// </summary>
		public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap) {
			var result = base.OnKeyDown(sender, e, viewMap);
			if(result == Result.Succeed) {
				CreateObjects();
				return Result.Succeed;
			}
			                                          
			return result;
		}
		#endregion

		private void CreateObjects() {
			// A received plane takes priority over the picked points. Without one, nothing is
			// built until the polygon is valid.
			if(refPlane == null) {																											//If there is no reference plane instance available
				if(Poly.IsValid == false)																									//and the polygon isn't valid = if we don't have 3 non colinear points in the polygon
					return;																													//return
				refPlane = Poly.GetPolygonPlane();																							//get a reference plane by make sure that the polygon is planar		
			}
			// If no point came with a received plane, the center of the picked polygon is used,
			// but only when the polygon is valid.
			if(commonPoint == null && Poly.IsValid) {
				commonPoint = Poly.GetCenter();
			}

			SolidSubtractionProperties props = propertiesList.GetTypedObject(typeof(SolidSubtractionProperties)) as SolidSubtractionProperties;	//Get SolidSubtractionProperties instance
			if(props == null)
				return;

			CsgNodePlane plane = props.SolidTree.Root as CsgNodePlane;																		//Get its tree
			if(plane == null)
				return;
							                                                                                                                                                                         
			// Values are copied into the existing node, so the tree keeps its own plane instance
			// and never holds a reference to refPlane.
			plane.Plane.CopyValuesFrom(refPlane);																								//Define tree Plane Node with a copy of p
			// get some Matrix to transform solids onto commonPoint if given
			Matrix4 matrix = null;
			if(commonPoint != null) {
				// This shifts the solid by the offset from the plane's own reference point to
				// commonPoint. For example, a plane point of (0,0,5) and a commonPoint of (2,0,5)
				// give a translation of (2,0,0).
				matrix = Matrix4.Translation(commonPoint - refPlane.GetPointInPlane());
			}
			// Create BaseSolidSubtraction instance with the SolidTree of the PropsList
			BaseSolidSubtraction obj = new BaseSolidSubtraction(document, propertiesList, false);
			// apply Matrix to obj if present
			if(matrix != null) {
				obj.Transform(matrix, false);
            }
			obj.ConstructSolidGeometry();																										//Create real geometry for preview
			document.Insert(obj, foil, undoText);																								//Insert object at the foil
		}
	}
}
