using System;
using System.Collections.Generic;						// List
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu.Public;

namespace Brivelin.CySolid.Csg {
	/// <summary>
	/// Rotation CSG tree node.
	/// </summary>
	[Serializable()]
	public class CsgNodeRotation : CsgNodeSolid {
		private const int defaultSegments = 16;
		/// <summary>
		/// A full turn, which ComputeSolid builds without any cutting.
		/// </summary>
		private const double defaultAngle = Math.PI * 2.0;
		private readonly Poly2 poly;
		private int segments = defaultSegments;
		private double angle = defaultAngle;

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="parentNode">Parent tree node of the CSG tree, null if this is the root.</param>
		public CsgNodeRotation(CsgTreeNode parentNode)
			: base(parentNode) {
			// Set some base values.
			textureModeParams = new TextureModeParams(TextureMode.NonUniformMapping);
			name = ResourceHelper.GetString("strRotation");
			// A 1 by 0.5 rectangle moved up by 1, so it spans y 1 to 1.5 and never touches the
			// axis it turns around.
			poly = Poly2.CreateShapeRectangular(0, 0, 1, 0.5);
			poly.Winding = Util.WindingRule.Positive;
			poly.Translate(0, 1);
			segments = defaultSegments;
			angle = defaultAngle;
		}

		/// <summary>
		/// Creation constructor.
		/// </summary>
		/// <param name="source">Source object to clone.</param>
		public CsgNodeRotation(CsgNodeRotation source)
			: base(source) {
			if (source == null)
				throw new BaseArgumentNullException("source");
			this.poly = new Poly2(source.poly);
			this.segments = source.segments;
			this.angle = source.angle;
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		protected CsgNodeRotation(SerializationInfo info, StreamingContext context)
			: base(info, context) {
			// Set some base values.
			textureModeParams = new TextureModeParams(TextureMode.NonUniformMapping);
			poly = (Poly2)info.GetValue("poly", typeof(Poly2));
			segments = info.GetInt32("segments");
			// Files with no more than seven stored members have no angle and load as a full turn;
			// a failed read is only logged.
			angle = Math.PI * 2.0;
			try {
				if (info.MemberCount > 7)
					angle = info.GetDouble("angle");
			}
			catch (Exception ex) {
				Logging.Log(this, ex);
			}
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>Returns a new object that is a copy of this instance.</returns>
		public override object Clone() {
			return new CsgNodeRotation(this);
		}

		/// <summary>
		/// Retrieves the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">Serialization info.</param>
		/// <param name="context">Streaming context.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("poly", poly);
			info.AddValue("segments", segments);
			info.AddValue("angle", angle);
		}

		/// <summary>
		/// The 2D profile polygon of the rotation.
		/// </summary>
		public Poly2 Poly {
			get { return poly; }
		}

		/// <summary>
		/// Number of segments used to approximate the rotation.
		/// </summary>
		public int Segments {
			get { return segments; }
			set { segments = value; }
		}

		/// <summary>
		/// Angle in radians of the rotation.
		/// </summary>
		public double Angle {
			get { return angle; }
			set { angle = value; }
		}

		/// <summary>
		/// Computes the solid geometry of the node.
		/// </summary>
		/// <param name="texTransformList">List to add transforms to that describe texture mode transforms of this node. Used only for efficiency reasons.</param>
		/// <returns>Returns the solid geometry of the node.</returns>
		public override Solid ComputeSolid(Transform3DList texTransformList) {
			Solid solid = new Solid();
			solid.Rotation(new Poly3(poly, 0.0), segments, matIndex);
			// Only a partial turn needs the wedge cut away; values near 2π count as a full turn.
			if (!Util.NearEqual(angle, Math.PI * 2.0)) {
				Solid cuttingSolid = CreateCuttingSolid();
				solid.Difference(cuttingSolid);
				// The cutting solid is only a temporary operand and is disposed once subtracted.
				cuttingSolid.Dispose();
			}

			solidInfo = new CsgSolidInfo(solid, this);
			solidInfo.RecalcNormals();
			solidInfo.RecalcTexcoords();
			solidInfo.TransformToFinal();

			solidInfo.UpdateBBox();
			solid.Transform(transformation);
			return solid;
		}

		/// <summary>
		/// Copies the node specific parameters from this instance to the destination node.
		/// </summary>
		/// <param name="destNode">Destination node to copy node parameters to.</param>
		public override void CopyNodeParams(CsgNodeSolid destNode) {
			if (destNode == null || object.ReferenceEquals(this, destNode))
				return;
			CsgNodeRotation castNode = destNode as CsgNodeRotation;
			if (castNode == null)
				return; // Destination node must be of same type.
			destNode.Name = name;
			destNode.MaterialIndex = matIndex;
			castNode.poly.CopyValuesFrom(this.poly);
			castNode.segments = segments;
			castNode.angle = angle;
		}

		/// <summary>
		/// Reads default settings from xml config file.
		/// </summary>
		/// <param name="configCategory">Configuration category.</param>
		public override void ReadDefaults(CyConfigCategory configCategory) {
			if (configCategory == null)
				return;
			name = configCategory.GetValue("Name", ResourceHelper.GetString("strRotation"));
			segments = configCategory.GetValue("Segments", defaultSegments);
			angle = configCategory.GetValue("Angle", defaultAngle);
		}

		/// <summary>
		/// Writes default settings to xml config file.
		/// </summary>
		/// <param name="configCategory">Configuration category.</param>
		public override void WriteDefaults(CyConfigCategory configCategory) {
			if (configCategory == null)
				return;
			configCategory.SetValue("Name", name);
			configCategory.SetValue("Segments", segments);
			configCategory.SetValue("Angle", angle);
		}

		/// <summary>
		/// Gets or sets the width of the solid in X-axis units.
		/// </summary>
		public override double SolidWidth {
			get { return poly.GetBBox().Width; }
			set { }
		}

		/// <summary>
		/// Gets or sets the depth of the solid in Y-axis units.
		/// </summary>
		public override double SolidDepth {
			get { return poly.GetBBox().Height; }
			set { }
		}

		/// <summary>
		/// Gets or sets the height of the solid in Z-axis units.
		/// </summary>
		public override double SolidHeight {
			// Height reports the outline's Y extent, the same value as SolidDepth; all three
			// setters ignore the value.
			get { return poly.GetBBox().Height; }
			set { }
		}

		/// <summary>
		/// Creates a cutting solid for the current rotation solid.
		/// </summary>
		/// <returns>The cutting solid.</returns>
		private Solid CreateCuttingSolid() {
			BBox2 bbox = poly.GetBBox();
			// k is twice the larger of the outline's extent and its farthest distance from the
			// axis, so the wedge reaches past the turned profile.
			double k = 2 * Math.Max(Math.Max(bbox.Width, bbox.Height), Math.Max(Math.Abs(bbox.min.y), Math.Abs(bbox.max.y)));
			// The wedge is swept along X from one unit before to one unit past the outline, so it
			// covers the whole axis length.
			double xMin = bbox.min.x - 1;
			double xMax = bbox.max.x + 1;
			Poly3 cuttingPoly = new Poly3(8, true);
			cuttingPoly.Points.Add(new Vector3(xMin, 0, 0));
			cuttingPoly.Points.Add(new Vector3(xMin, k, 0));
			// The cut outline lies in the YZ plane and walks round the axis in quarter steps,
			// stopping at the ray for the angle; each narrower angle adds one more corner. At
			// exactly 1.75π the tangent of 0.25π is 1, giving the corner (k, -k).
			if (angle > Math.PI * 1.75 || Util.NearEqual(angle, Math.PI * 1.75)) {
				cuttingPoly.Points.Add(new Vector3(xMin, k, -k * Util.Tan(Math.PI * 2.0 - angle)));
			}
			else {
				cuttingPoly.Points.Add(new Vector3(xMin, k, -k));
				if (angle > Math.PI * 1.25 || Util.NearEqual(angle, Math.PI * 1.25)) {
					cuttingPoly.Points.Add(new Vector3(xMin, k * Util.Tan(angle - Math.PI * 1.5), -k));
				}
				else {
					cuttingPoly.Points.Add(new Vector3(xMin, -k, -k));
					if (angle > Math.PI * 0.75 || Util.NearEqual(angle, Math.PI * 0.75)) {
						cuttingPoly.Points.Add(new Vector3(xMin, -k, -k * Util.Tan(angle - Math.PI)));
					}
					else {
						cuttingPoly.Points.Add(new Vector3(xMin, -k, k));
						if (angle > Math.PI * 0.25 || Util.NearEqual(angle, Math.PI * 0.25)) {
							cuttingPoly.Points.Add(new Vector3(xMin, -k * Util.Tan(angle - Math.PI * 0.5), k));
						}
						else {
							cuttingPoly.Points.Add(new Vector3(xMin, k, k));
							// Below 0.25π the last point is on the ray at k·tan(angle); at 0 it
							// lies on the Y axis and the wedge covers the whole turn.
							if (angle < Math.PI * 0.25) {
								cuttingPoly.Points.Add(new Vector3(xMin, k, k * Util.Tan(angle)));
							}
						}
					}
				}
			}
			Solid solid = new Solid();
			Vector3 extrude = new Vector3(xMax-xMin, 0, 0);
			solid.Sweep(cuttingPoly, extrude, matIndex, matIndex, matIndex);
			// Sweep gives the opposite face orientation to the turned body, so the difference
			// would fail without the flip.
			solid.Revert(); // Need to fit winding rule of body solid.
			return solid;
		}
	}
}
