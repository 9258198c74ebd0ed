/*
 * Turns a solid into the text of a volume formula. The constructor calls Clone on the given solid
 * and keeps that result, and when asked it dissects the given solid with
 * FormulaCreator.DissectionSettings. CreateFormula must then be called with FormulaCreatorSettings
 * before Formula holds anything. It walks the dissection parts and skips those below the volume
 * threshold. Non-primitive parts are written as their volume, primitive parts as a product of
 * measured lengths chosen by face count, and the terms are joined with the Add symbol.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.PrilaZo;
using System.Text;
namespace Brivelin.CyCore.Quantities {
	/// <summary>
	/// Volumen result of the formula creator.
	/// </summary>
	public class VolumeResult {
		private readonly Solid solid;
		private string formula;
		/// <summary>
		/// Dissection parts. This is null when the constructor is told not to dissect, and then
		/// CreateFormula leaves Formula empty.
		/// </summary>
		private readonly SolidCollList result;

		/// <summary>
		/// Initializes a new instance of the <see cref="VolumeResult"/> class and dissects the solid if neccessary.
		/// </summary>
		/// <param name="solid">The solid.</param>
		/// <param name="dissect">if set to <c>true</c> [dissect].</param>
		public VolumeResult(Solid solid, bool dissect) {
			this.solid = (Solid)solid.Clone();
			if (dissect) {
				// Dissect runs on the argument, while the Solid property returns the Clone result
				// taken above.
				this.result = solid.Dissect(FormulaCreator.DissectionSettings);
			} else {
				this.result = null;
			}
		}

		/// <summary>
		/// Gets the solid.
		/// </summary>
		/// <value>The solid.</value>
		public Solid Solid {
			get {
				return this.solid;
			}
		}

		/// <summary>
		/// Gets the volumen formula.
		/// </summary>
		/// <value>The volumen formula.</value>
		public string Formula {
			get {
				return this.formula;
			}
		}

		/// <summary>
		/// Gets the result.
		/// </summary>
		/// <value>The result.</value>
		public SolidCollList Result {
			get {
				return this.result;
			}
		}

		/// <summary>
		/// Each call rebuilds Formula from the start. A part that matches no known shape logs an
		/// error and adds no term, and a primitive with a face count other than 4, 5, 6 or 7 adds
		/// nothing and logs nothing.
		/// </summary>
		internal void CreateFormula(FormulaCreatorSettings settings) {
			this.formula = string.Empty;
			if (this.result == null || this.result.Count == 0) {
				return;
			}

			// If any of the three Clone results is not a Unit, the method returns with Formula
			// empty. Presentation is set on the clones, not on the entries in GlobalConfig.Units:
			// lengths and volumes use the default-unit presentation, angles the internal one.
			Unit meterUnit = GlobalConfig.Units[(int)UnitDefaults.Length].Clone() as Unit;
			if (meterUnit == null) {
				return;
			}
			meterUnit.SetPresentationDescription((int)StorageType.DefaultUnit);

			Unit radianUnit = GlobalConfig.Units[(int)UnitDefaults.Angle].Clone() as Unit;
			if (radianUnit == null) {
				return;
			}
			radianUnit.SetPresentationDescription((int)StorageType.Internal);

			Unit cubikMeterUnit = GlobalConfig.Units[(int)UnitDefaults.Volume].Clone() as Unit;
			if (cubikMeterUnit == null) {
				return;
			}
			cubikMeterUnit.SetPresentationDescription((int)StorageType.DefaultUnit);

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < this.result.Count; i++) {
				Solid curSolid = this.result[i];
				// This is the builder length before this part; it is compared with the length
				// afterwards to tell whether the part wrote a term.
				int termStart = sb.Length;
				double volume = curSolid.Volume();
				// Skipped parts add no term, and the separator below is only added when a term
				// was written.
				if (volume < settings.VolumeThreshold) {
					continue;
				}
				// A non-primitive part has no shape formula, so its computed volume stands as the
				// term.
				if (!curSolid.IsPrimitve) {
					sb.Append(cubikMeterUnit.FormatValue(volume, false));
				} else {
					Poly3ExList faces = curSolid.FacesPolys();
					// With five faces the part is either a pyramid on a rectangle (four triangles)
					// or a prism with triangular ends (two triangles). tri1 is the first triangle
					// seen, tri2 the last one after it, and rect the last non-triangle face.
					if (faces.Count == 5) {
						Poly3Ex tri1 = null, tri2 = null, rect = null;
						int cntTri = 0;
						foreach (Poly3Ex curPoly in faces) {
							if (curPoly.Contours[0].PointCount == 3) {
								cntTri++;
								if (tri1 == null) {
									tri1 = curPoly;
								} else {
									tri2 = curPoly;
								}
							} else {
								rect = curPoly;
							}
						}
						// The pyramid test runs first, so a part with four triangles and a
						// rectangular base never reaches the prism branch. Width and height come
						// from the first three base points. For example, a 2 by 3 base with
						// bounding-box height 4 gives 1/3 x 2 x 3 x 4 with default settings, the
						// numbers as FormatValue renders them.
						if (rect != null && cntTri == 4 && rect.Contours[0].IsRectangle) {
							//Prism or Pyramid
							//Get info of triangle edges
							double rectWidth = rect.Contours[0].Points[0].GetDistanceTo(rect.Contours[0].Points[1]);
							double rectHeight = rect.Contours[0].Points[1].GetDistanceTo(rect.Contours[0].Points[2]);
							Plane rectangle = rect.Contours[0].GetPolygonPlane();
							// A base that is not horizontal is only logged. The term is still
							// written, with the bounding-box height as the pyramid height.
							if (!rectangle.Normal.NearEqual(Vector3.unitZ) &&
								!rectangle.Normal.NearEqual(Vector3.negativeUnitZ)) {
								Logging.Log(
									this,
									"CreateFormula",
									"Invalid triangular prism or pyramid in dissection result!",
									LoggingType.Error);
							}
							//Get info of prism height
							BBox3 bBox = faces.GetBBox();
							double prismHeight = bBox.Height;
							_ = sb.AppendFormat(
							   "{0} {1} {2} {1} {3} {1} {4}",
							   settings.Third,
							   settings.Multiply,
							   meterUnit.FormatValue(rectWidth, false),
							   meterUnit.FormatValue(rectHeight, false),
							   meterUnit.FormatValue(prismHeight, false));
						} else if (tri1 != null && tri2 != null) {
							// Prism with rhombus face
							// get distance between triangle centered
							Vector3 center1 = tri1.Contours[0].GetCenter();
							Vector3 center2 = tri2.Contours[0].GetCenter();
							// The distance between the two triangle centres serves as the prism
							// length.
							double distTriangles = center1.GetDistanceTo(center2);
							Triangle3 triangle = new Triangle3(tri1.Contours[0]);
							int indexRightAnglePoint = triangle.GetRightAnglePointIndex();
							// An index of 0 takes the general area 0,5·a·b·sin(angle) at p1. Index
							// 2 or 3 puts the right angle at p2 or p3, and any other value at p1,
							// where half the product of the legs is enough. For example, legs 3
							// and 4 with length 5 give 0,5 x 3 x 4 x 5.
							if (indexRightAnglePoint == 0) {
								Vector3 vec1 = triangle.p2 - triangle.p1;
								Vector3 vec2 = triangle.p3 - triangle.p1;
								double angleRad = vec1.GetAngleTo(vec2);
								_ = sb.AppendFormat(
									"{0} {1} {2} {1} {3} {1} {4}({5}) {1} {6}",
									settings.Half,
									settings.Multiply,
									meterUnit.FormatValue(vec1.Length, false),
									meterUnit.FormatValue(vec2.Length, false),
									settings.Sin,
									radianUnit.FormatValue(angleRad, false),
									meterUnit.FormatValue(distTriangles, false));
							} else {
								Vector3 side1, side2;
								switch (indexRightAnglePoint) {
								default:
									side1 = triangle.p2 - triangle.p1;
									side2 = triangle.p3 - triangle.p1;
									break;
								case 2:
									side1 = triangle.p1 - triangle.p2;
									side2 = triangle.p3 - triangle.p2;
									break;
								case 3:
									side1 = triangle.p1 - triangle.p3;
									side2 = triangle.p2 - triangle.p3;
									break;
								}
								_ = sb.AppendFormat(
									"{0} {1} {2} {1} {3} {1} {4}",
									settings.Half,
									settings.Multiply,
									meterUnit.FormatValue(side1.Length, false),
									meterUnit.FormatValue(side2.Length, false),
									meterUnit.FormatValue(distTriangles, false));
							}
						} else {
							// The shape is not recognised. Continue also skips the separator step,
							// so this part leaves nothing in Formula.
							Logging.Log(
								this,
								"CreateFormula",
								"Invalid triangular prism or pyramid in dissection result!",
								LoggingType.Error);
							continue;
						}
					} else
					if (faces.Count == 6) {
						//Rectangular prism
						Poly3Ex refPoly = faces[0];
						// With six faces the part is a box. The face opposite faces[0] is the
						// first one whose normal nearly equals the inverse of the normal of
						// faces[0]. The distance between the two face centres is the box height.
						Poly3Ex nextReferencedPoly = null;
						Plane referencedPlane = refPoly.Contours[0].GetPolygonPlane();
						Vector3 tempVec = referencedPlane.Normal.Inverted();
						for (int k = 1; k < faces.Count; k++) {
							Plane rectPlane = faces[k].GetPolygonPlane();
							if (rectPlane.Normal.NearEqual(tempVec)) {
								nextReferencedPoly = faces[k];
								break;
							}
						}
						if (nextReferencedPoly == null) {
							Logging.Log(
								this,
								"CreateFormula",
								"Invalid rectangular prism in dissection result!",
								LoggingType.Error);
							continue;
						}
						//Get info of rectangle edges
						double rectWidth = refPoly.Contours[0].Points[0].GetDistanceTo(refPoly.Contours[0].Points[1]);
						double rectHeight = refPoly.Contours[0].Points[1].GetDistanceTo(refPoly.Contours[0].Points[2]);
						//Get info of prism height
						Vector3 p1 = refPoly.Contours[0].GetCenter();
						Vector3 p2 = nextReferencedPoly.Contours[0].GetCenter();
						double prismHeight = p1.GetDistanceTo(p2);
						_ = sb.AppendFormat(
										"{0} {1} {2} {1} {3}",
						   meterUnit.FormatValue(rectWidth, false),
								settings.Multiply,
						   meterUnit.FormatValue(rectHeight, false),
						   meterUnit.FormatValue(prismHeight, false));
					} else if (faces.Count == 7) {
						//Pyramid with special situated top volume
						//Fragmentized pyramid solids as well here specified as 7 faces
						Poly3Ex negativFace = null;
						// With seven faces the part needs four triangles plus a rectangle facing
						// down. That rectangle is the last non-triangle face whose normal is near
						// negative Z. The term is TwoThird times that rectangle's sides times the
						// bounding-box height.
						int triFaceCount = 0;
						foreach (Poly3Ex curPoly in faces) {
							if (curPoly.Contours[0].PointCount == 3) {
								triFaceCount++;
							} else {
								Plane plane = curPoly.Contours[0].GetPolygonPlane();
								if (plane.Normal.NearEqual(Vector3.negativeUnitZ)) {
									negativFace = curPoly;
								}
							}
						}
						if (negativFace != null && triFaceCount == 4 && negativFace.Contours[0].IsRectangle) {
							//Get info of minor base edges
							double minWidth = negativFace.Contours[0].Points[0].GetDistanceTo(negativFace.Contours[0].Points[1]);
							double minHeight = negativFace.Contours[0].Points[1].GetDistanceTo(negativFace.Contours[0].Points[2]);
							Plane minBase = negativFace.Contours[0].GetPolygonPlane();
							if (!minBase.Normal.NearEqual(Vector3.unitZ) &&
								!minBase.Normal.NearEqual(Vector3.negativeUnitZ)) {
								Logging.Log(
									this,
									"CreateFormula",
									"Invalid negative pyramid in dissection result!",
									LoggingType.Error);
							}
							//Get info of pyramid height
							BBox3 bBox = faces.GetBBox();
							double pyramidHeight = bBox.Height;
							_ = sb.AppendFormat(
							   "{0} {1} {2} {1} {3} {1} {4}",
							   settings.TwoThird,
							   settings.Multiply,
							   meterUnit.FormatValue(minWidth, false),
							   meterUnit.FormatValue(minHeight, false),
							   meterUnit.FormatValue(pyramidHeight, false));
						} else {
							Logging.Log(
								this,
								"CreateFormula",
								"Invalid negative pyramid in dissection result!",
								LoggingType.Error);
							continue;
						}
					} else if (faces.Count == 4) {
						//Tetrahedron
						Poly3Ex downPolygon = null;
						// With four faces, all of them must be triangles and one must face down.
						// That face is the base triangle, and the bounding-box height is the apex
						// height, inside a Third x (...) product.
						int numAtIndex2 = 0;
						foreach (Poly3Ex curPoly in faces) {
							if (curPoly.Contours[0].PointCount == 3) {
								numAtIndex2++;
							}
							Plane plane = curPoly.Contours[0].GetPolygonPlane();
							if (plane.Normal.NearEqual(Vector3.negativeUnitZ)) {
								downPolygon = curPoly;
							}
						}

						if (downPolygon != null && numAtIndex2 == 4) {
							// get height of tetrahedron
							BBox3 bBox = faces.GetBBox();
							double height = bBox.Height;

							Triangle3 triangle = new Triangle3(downPolygon.Contours[0]);
							int indexRightAnglePoint = triangle.GetRightAnglePointIndex();
							// The right-angle choice is the same as in the five-face prism: index
							// 0 uses the sine form, other values take the legs at the matching
							// corner. For example, legs 3 and 4 with height 6 give 1/3 x (0,5 x 3
							// x 4) x 6.
							if (indexRightAnglePoint == 0) {
								Vector3 vec1 = triangle.p2 - triangle.p1;
								Vector3 vec2 = triangle.p3 - triangle.p1;
								double angleRad = vec1.GetAngleTo(vec2);
								_ = sb.AppendFormat(
							   "{0} {1} ({2} {1} {3} {1} {4} {1} {5}({6})) {1} {7}",
							   settings.Third,
							   settings.Multiply,
									settings.Half,
							   meterUnit.FormatValue(vec1.Length, false),
							   meterUnit.FormatValue(vec2.Length, false),
							   settings.Sin,
							   radianUnit.FormatValue(angleRad, false),
							   meterUnit.FormatValue(height, false));
							} else {
								Vector3 side1, side2;
								switch (indexRightAnglePoint) {
								default:
									side1 = triangle.p2 - triangle.p1;
									side2 = triangle.p3 - triangle.p1;
									break;
								case 2:
									side1 = triangle.p1 - triangle.p2;
									side2 = triangle.p3 - triangle.p2;
									break;
								case 3:
									side1 = triangle.p1 - triangle.p3;
									side2 = triangle.p2 - triangle.p3;
									break;
								}
								_ = sb
									.AppendFormat(
									"{0} {1} ({2} {1} {3} {1} {4}) {1} {5}",
									settings.Third,
									settings.Multiply,
									settings.Half,
									meterUnit.FormatValue(side1.Length, false),
									meterUnit.FormatValue(side2.Length, false),
									meterUnit.FormatValue(height, false));
							}
						} else {
							Logging.Log(
								this,
								"CreateFormula",
								"Invalid tetrahedron in dissection result!",
								LoggingType.Error);
							continue;
						}
					}
				}

				// The separator precedes every written term except the first, so parts that
				// added no term add no separator.
				if (termStart > 0 && sb.Length > termStart) {
					_ = sb.Insert(termStart, " " + settings.Add + " ");
				}
			}
			// Formula stays empty if every part was skipped or not recognised.
			this.formula = sb.ToString();
		}
	}
}
