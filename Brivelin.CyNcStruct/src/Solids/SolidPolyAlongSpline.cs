/*
 * Sweeps a YZ cross-section polygon along the 3D polyline in mSpline to build a bent prism.
 * CreateSolid walks the points in order, gets a cut plane for each from ComputeCutPlane, and maps
 * the section into that plane. It drops earlier sections whenever a new one would fold back behind
 * the previous one. It then stitches consecutive sections into side faces and caps both ends.
 * AdjustAlong shifts the path by half the parent length and can stretch the first or last segment
 * out to a plane.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CyNcStruct.Lib3D;

namespace Brivelin.CyNcStruct.Solids
{
   [Serializable]
   public class SolidPolyAlongSpline : SolidPolyCrossSection
   {
      /// <summary>
      /// Path points in sweep order; the code reads index 1 and last - 1 without checks, so at
      /// least two points are assumed, and CreateSolid stores placement matrices in the points'
      /// Tag.
      /// </summary>
      internal Vector3List mSpline = new Vector3List();
      internal SolidPolyAlongSpline(NcBaseNode parent) : base(parent)
      {
      }
      internal SolidPolyAlongSpline(NcBaseNode parent,
	 string name, string length, string exBegin, string exEnd,
	 NcParaCollection polyYkoords, NcParaCollection polyZKoords,
	 Vector3List poly3d)
	 : base(parent, name, length, exBegin, exEnd, polyYkoords, polyZKoords)
      {
	 mSpline = new Vector3List(poly3d);
      }
      protected SolidPolyAlongSpline(SerializationInfo info, StreamingContext context) :
	 base(info, context)
      {
	 mSpline = (Vector3List)info.GetValue("spline", typeof(Vector3List));
      }
      public override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
	 base.GetObjectData(info, context);
	 info.AddValue("spline", mSpline);
      }
      public override NcBaseObj Clone(object parentObj)
      {
	 SolidPolyAlongSpline res = new SolidPolyAlongSpline(parentObj as NcBaseNode);
	 res.Copy(this);
	 res.mPolyYKoords = mPolyYKoords.Clone();
	 res.mPolyZKoords = mPolyZKoords.Clone();
	 res.mSpline = new Vector3List(mSpline);
	 return res;
      }
      internal override bool IsCopyOf(NcBaseObj x, double epsilon)
      {
	 // Point order matters: points at the same index must lie within epsilon of each other, after
	 // the base comparison and the type and count checks pass.
	 if (!base.IsCopyOf(x, epsilon))
	    return false;

	 SolidPolyAlongSpline sol = x as SolidPolyAlongSpline;
	 if (sol == null)
	    return false;
	 if (mSpline.Count != sol.mSpline.Count)
	    return false;
	 for (int i = 0; i < mSpline.Count; ++i)
	 {
	    if (mSpline[i].GetDistanceTo(sol.mSpline[i]) > epsilon)
	       return false;
	 }
	 return true;
      }
      private Matrix34 CreateTargetMatrix(Vector3 v,
	 Vector3 newX, Vector3 newY, Vector3 newZ)
      {
	 return new Matrix34(
	    newX.x, newX.y, newX.z,
	    newY.x, newY.y, newY.z,
	    newZ.x, newZ.y, newZ.z,
	    v.x, v.y, v.z);
      }
      /// <summary>
      /// Returns the cut plane at point number, with numberBef as its predecessor. With no
      /// predecessor, the plane is normal to the first segment and points away from mSpline[1]; at
      /// or past the last point, it is normal to the last segment. Only a bend at an interior point
      /// sets the out vectors; on any failure the method logs and returns null.
      /// </summary>
      internal PlanePN ComputeCutPlane(int number, int numberBef,
	 out Vector3 CutYEigen,
	 out Vector3 CutZEigen,
	 out Vector3 CutXEigen)
      {
	 CutYEigen = CutZEigen = null;
	 CutXEigen = null;
	 try
	 {
	    if (number == 0 || numberBef < 0)
	    {
	       return new PlanePN(mSpline[0], Vector3.Normalize(mSpline[0] - mSpline[1]));
	    }
	    int last = mSpline.Count - 1;
	    if (number >= last)
	    {
	       return new PlanePN(mSpline[last], Vector3.Normalize(mSpline[last] - mSpline[last - 1]));
	    }
	    double alpha = 0.0;
	    Vector3 s = new Vector3(mSpline[number]);
	    if (s == null)
	       return null;
	    Vector3 X = Vector3.Normalize(mSpline[number] - mSpline[numberBef]);
	    Vector3 X1 = Vector3.Normalize(mSpline[number + 1] - mSpline[number]);
	    // Y is the bend axis; collinear segments make it vanish, and the plane is then simply
	    // normal to the incoming direction.
	    Vector3 Y = Vector3.Normalize(Vector3.CrossProduct(X, X1));
	    if (Y.Length < 1e-8)
	       return new PlanePN(s, X);
	    // Z and Z1 are each perpendicular to their segment and turned the same way about Y, so the
	    // two rays are the segments offset one unit to the same side.
	    Vector3 Z = Vector3.Normalize(Vector3.CrossProduct(X, Y));
	    Vector3 Z1 = Vector3.Normalize(Vector3.CrossProduct(X1, Y));

	    RayXYZ ray1 = new RayXYZ(false, mSpline[numberBef] + Z, X);
	    RayXYZ ray2 = new RayXYZ(false, mSpline[number] + Z1, X1);
	    // Offset lines at equal distance meet on the bisector of the bend, so the direction from s
	    // to Mid lies in the plane that halves the bend angle.
	    Vector3 Mid = RayXYZ.InterSectionTwoRays(ray1, ray2, ref alpha);
	    if (Mid == null)
	       return null;
	    Vector3 Z2 = Mid - s;
	    double distToMid = Z2.Length;
	    Z2 = Z2 / distToMid;
	    Vector3 Y2 = Vector3.CrossProduct(Y, Z2);
	    if (Y2.Length < 1e-8)
	       return null;
	    CutYEigen = Y2;
	    CutZEigen = Z2 * -1.0;
	    CutXEigen = Y;
	    return new PlanePN(s, Y2);
	 }
	 catch (Exception ex)
	 {
	    Logging.Log(this, ex.StackTrace, LoggingType.ErrorMessage);
	    return null;
	 }
      }
      /// <summary>
      /// Same bisecting construction for three explicit points, with the plane through p2.
      /// </summary>
      public static PlanePN ComputeCutPlaneHalf(
	 Vector3 p1, Vector3 p2, Vector3 p3)
      {
	 try
	 {
	    double alpha = 0.0;
	    Vector3 ref2 = new Vector3(p2);
	    if (ref2 == null)
	       return null;
	    Vector3 X = Vector3.Normalize(p2 - p1);
	    Vector3 X1 = Vector3.Normalize(p3 - p2);
	    Vector3 Y = Vector3.Normalize(Vector3.CrossProduct(X, X1));
	    if (Y.Length < 1e-8)
	       return new PlanePN(ref2, X);
	    Vector3 Z = Vector3.Normalize(Vector3.CrossProduct(X, Y));
	    Vector3 Z1 = Vector3.Normalize(Vector3.CrossProduct(X1, Y));

	    RayXYZ ray1 = new RayXYZ(false, p1 + Z, X);
	    RayXYZ ray2 = new RayXYZ(false, p2 + Z1, X1);
	    Vector3 Mid = RayXYZ.InterSectionTwoRays(ray1, ray2, ref alpha);
	    if (Mid == null)
	       return null;
	    Vector3 Z2 = Mid - ref2;
	    double distToMid = Z2.Length;
	    Z2 = Z2 / distToMid;
	    Vector3 Y2 = Vector3.CrossProduct(Y, Z2);
	    if (Y2.Length < 1e-8)
	       return null;
	    return new PlanePN(ref2, Y2);
	 }
	 catch (Exception ex)
	 {
	    Logging.Log(null, ex.StackTrace, LoggingType.ErrorMessage);
	    return null;
	 }
      }
      public override bool CreateSolid(Matrix34 globMatrix)
      {
	 try
	 {
	    // ExB and ExE shift the first and last cut planes; values at or below 1e-5 leave them
	    // unmoved.
	    double cutAngIn = Parameter[1].mVal.dVal;
	    double cutAngOut = Parameter[2].mVal.dVal;
	    double extrudeWidth = Parameter[0].mVal.dVal;

	    Poly3 polyYz = CreatePolyYZ(0.0);
	    Poly3List polys = new Poly3List();
	    // j is the index of the last accepted section and of the spline point it came from; it is
	    // -1 until a section exists.
	    int i = mSpline.Count - 1;
	    int j = -1;
	    for (int n = 0; n <= i; ++n)
	    {
	       Vector3 CutXEigen, CutYEigen, CutZEigen;
	       // Out arguments bind by position, so local CutXEigen receives the plane normal and
	       // CutZEigen the bend axis.
	       PlanePN cut = ComputeCutPlane(n, j, out CutXEigen, out CutYEigen, out CutZEigen);
	       if (cut == null)
		  continue;
	       if (n == 0 && cutAngIn > 1e-5)
	       {
		  cut.InParallelDisplace(cutAngIn);
	       }
	       if (n == i && cutAngOut > 1e-5)
	       {
		  cut.InParallelDisplace(cutAngOut);
	       }
	       Matrix34 mat = null;
	       // At a bend, the section's x axis follows the plane normal. Y and z are then scaled by
	       // the reciprocal of the y and z components that the composed map gives the unit axes;
	       // for example, a component of 0.8 stretches by 1.25.
	       if (CutXEigen != null)
	       {
		  Matrix34 norm = Matrix34.FromTwoPointsInvers(mSpline[n], mSpline[n + 1]);
		  Vector3 b1 = cut.Point;
		  Vector3 b2 = cut.Point + CutXEigen;
		  mat = Matrix34.FromTwoPoints(b1, b2);
		  Matrix34 comp = mat * norm;
		  Vector3 CutYEigen2 = comp.MultNormalNotNormalize(new Vector3(0.0, 1.0, 0.0));
		  Vector3 CutZEigen2 = comp.MultNormalNotNormalize(new Vector3(0.0, 0.0, 1.0));
		  double scaleY = 1.0 /CutYEigen2.y;
		  double scaleZ = 1.0 /CutZEigen2.z;
		  mat = Matrix34.Scaling(1.0, scaleY, scaleZ) *  mat;
		  mSpline[n].Tag = mat;
	       }
	       else if (n >= i)
	       {
		  Vector3 addPoint = cut.Point - mSpline[n - 1];
		  Vector3 b2 = cut.Point + addPoint;
		  mat = Matrix34.FromTwoPoints(cut.Point, b2);
	       }
	       else
	       {
		  mat = Matrix34.FromTwoPoints(cut.Point, mSpline[n + 1]);
	       }
	       Poly3 sourgePoly = new Poly3();
	       foreach (Vector3 v in polyYz.Points)
	       {
		  sourgePoly.Points.Add(mat.MultPoint(v));
	       }
	       bool isBefore = false;
	       // The new section is rejected if any vertex fails to advance past its matching vertex
	       // in the previous section, measured along the direction between their spline points.
	       if (j > -1)
	       {
		  Poly3 before = polys[j];
		  Vector3 normSecY = Vector3.Normalize(mSpline[n] - mSpline[j]);
		  for (int k = 0; k < sourgePoly.Points.Count && !isBefore; ++k)
		  {
		     Vector3 vY = sourgePoly.Points[k] - before.Points[k];
		     double dotY = Vector3.DotProduct(normSecY, vY);
		     if (dotY < 1e-6)
			isBefore = true;
		  }
	       }
	       // The last section is dropped, and the loop's ++n cancels --n, so the same point is
	       // retried against an earlier predecessor.
	       if (isBefore)
	       {
		  --j;
		  --n;
		  int cntPolys = polys.Count - 1;
		  if (cntPolys >= 0)
		     polys.RemoveAt(cntPolys);
		  continue;
	       }
	       // Each section's matrix rides on its first vertex Tag so the face loop can read that
	       // section's frame.
	       sourgePoly.Points[0].Tag = mat;
	       polys.Add(sourgePoly);
	       ++j;
	    }
	    i = polys.Count - 1;
	    if (i < 1)
	       return false;

	    Solid sol = new Solid();
	    Poly3List faces = new Poly3List();
	    Vector3 e1 = new Vector3(1, 0, 0);
	    Vector3 e2 = new Vector3(0, 0, 1);

	    for (j = 0; j < i; ++j)
	    {
	       int k = j + 1;
	       Poly3 p1 = polys[j];
	       Poly3 p2 = polys[k];
	       Matrix34 mp1 = p1.Points[0].Tag as Matrix34;
	       Matrix34 mp2 = p2.Points[0].Tag as Matrix34;
	       Line3[] ls = new Line3[polyYz.Points.Count];
	       for (int n = 0; n < polyYz.Points.Count; ++n)
	       {
		  ls[n] = new Line3(p1[n] , p2[n]);
	       }

	       // If the two sections' z directions are not parallel, the side quads may be non-planar,
	       // so each one is split into two triangles.
	       Vector3 cutnormP2 = mp1.MultNormalNotNormalize(e2);
	       Vector3 cutnormP1 = mp2.MultNormalNotNormalize(e2);
	       Vector3 closeFac = Vector3.CrossProduct(cutnormP2, cutnormP1);

	       bool isXFac = closeFac.LengthSquared > 1e-6;

	       for (int n = 0; n < polyYz.Points.Count; ++n)
	       {
		  int nn = n + 1;
		  if (nn >= polyYz.Points.Count)
		     nn = 0;
		  Line3 l1 = ls[n];
		  Line3 l2 = ls[nn];
		  if (isXFac)
		  {
		     Poly3 pf = new Poly3();
		     pf.Points.Add(l1.p1);
		     pf.Points.Add(l2.p1);
		     pf.Points.Add(l2.p2);
		     faces.Add(pf);
		     pf = new Poly3();
		     pf.Points.Add(l2.p2);
		     pf.Points.Add(l1.p2);
		     pf.Points.Add(l1.p1);
		     faces.Add(pf);
		  }
		  else
		  {
		     Poly3 p = new Poly3();
		     p.Points.Add(l1.p1);
		     p.Points.Add(l2.p1);
		     p.Points.Add(l2.p2);
		     p.Points.Add(l1.p2);

		     faces.Add(p);
		  }
	       }
	       // The start cap uses reversed vertex order and the end cap forward order, so the caps
	       // face opposite ways.
	       if (j == 0)
	       {
		  Poly3 face = new Poly3();
		  for (int m = polyYz.Points.Count - 1; m >= 0; --m)
		  {
		     face.Points.Add(ls[m].p1);
		  }
		  faces.Add(face);
	       }
	       if (k >= i)
	       {
		  Poly3 face = new Poly3();
		  for (int m = 0; m < polyYz.Points.Count; ++m)
		  {
		     face.Points.Add(ls[m].p2);
		  }
		  faces.Add(face);
	       }
	    }

	    sol.Construct(faces, MaterialID);
	    sol.Transform(new Matrix4(globMatrix));
	    mSolid = new SolidObj(globMatrix, this, sol, null);
	    return true;
	 }
	 catch
	 {
	    return false;
	 }
      }

      /// <summary>
      /// Shifts x by half parentX, then moves the first point (onlyIgnoreParent false) or the last
      /// point onto a plane normal to x. Example: LX = 300, parentX = 100, first point at x = -50
      /// on an x-aligned segment: the plane is at x = -100, and the point moves to -100.
      /// </summary>
      internal override bool AdjustAlong(bool onlyIgnoreParent, double parentX)
      {
	 double parentHalf = 0.5 * parentX;
	 foreach (Vector3 v in mSpline)
	 {
	    v.x -= parentHalf;
	 }

	 NcParaCollection paras = Parameter;
	 if (paras.Count > 0)
	 {
	    NcPara para = paras[0];
	    double d = para.mVal.dVal;
	    if (!onlyIgnoreParent)
	    {
	       double length = d - parentX;

	       PlanePN halfsurfaceAtBegin = new PlanePN(
		  new Vector3(-0.5 * length, 0.0, 0.0),
		  new Vector3(-1.0, 0.0, 0.0));
	       Vector3 hit = null;
	       Line3 line = new Line3(mSpline[0], mSpline[1]);
	       if (Vector3.IntersectionLinePlane(line.p1, line.p2,
		  halfsurfaceAtBegin.Point, halfsurfaceAtBegin.Normal, ref hit))
	       {
		  // A point moves only outward, and only by more than 0.01.
		  const double tinyLess = 0.01;
		  double lenWithTiny = line.p1.x - tinyLess;
		  if (hit.x < lenWithTiny)
		  {
		     mSpline[0].CopyValuesFrom(hit);
		  }
	       }
	    }
	    else
	    {
	       double curLength = d;
	       double length = curLength + parentX;
	       PlanePN halfsurfaceAtEnd = new PlanePN(
		  new Vector3(0.5 * length, 0.0, 0.0),
		  new Vector3(1.0, 0.0, 0.0));
	       Vector3 hit = null;
	       int last = mSpline.Count - 1;
	       Line3 line = new Line3(mSpline[last - 1], mSpline[last]);
	       if (Vector3.IntersectionLinePlane(line.p1, line.p2,
		  halfsurfaceAtEnd.Point, halfsurfaceAtEnd.Normal, ref hit))
	       {
		  const double tinyLess = 0.01;
		  // This check compares against the second-to-last point, line.p1.
		  double lenWithTiny = line.p1.x + tinyLess;
		  if (hit.x > lenWithTiny)
		  {
		     mSpline[last].CopyValuesFrom(hit);
		  }
	       }
	    }
	 }
	 return true;
      }
   }
}
