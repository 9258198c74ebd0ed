using System;
using System.Collections;
using Brivelin.CyMath;

namespace Brivelin.CyNcStruct.Lib3D
{
    /// <summary>
    /// extends Ray3D
    /// </summary>
    public partial class RayXYZ
    {

		#region Attributes

		/// <summary>
		/// Originpoint of the line
		/// </summary>
		public Vector3 Org;

		/// <summary>
		/// Directionvector of the line
		/// </summary>
		public Vector3 Dir;

        /// <summary>
        /// exta user object
        /// </summary>
        public object Tag;

		#endregion Attributes

		#region Contructors
        /// <summary>
        /// constructor
        /// </summary>
        public RayXYZ()
        {
            this.Org = new Vector3();
			this.Dir = new Vector3();
            this.Tag = null;
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="nx"></param>
        /// <param name="ny"></param>
        public RayXYZ(double px, double py, double nx, double ny)
        {
            this.Org = new Vector3(px,py,0);
			this.Dir = new Vector3(nx,ny,0);
            this.Tag = null;
		}
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="pz"></param>
        /// <param name="nx"></param>
        /// <param name="ny"></param>
        /// <param name="nz"></param>
        public RayXYZ(double px, double py, double pz, double nx, double ny, double nz)
        {
            this.Org = new Vector3(px,py,pz);
			this.Dir = new Vector3(nx,ny,nz);
            this.Tag = null;
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="px"></param>
        /// <param name="py"></param>
        /// <param name="pz"></param>
        /// <param name="nx"></param>
        /// <param name="ny"></param>
        /// <param name="nz"></param>
        /// <param name="tag"></param>
        public RayXYZ(double px, double py, double pz, double nx, double ny, double nz, object tag)
        {
            this.Org = new Vector3(px,py,pz);
			this.Dir = new Vector3(nx,ny,nz);
            this.Tag = tag;
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        public RayXYZ(Vector3 pt1, Vector3 pt2)
        {
            this.Org = new Vector3(pt1);
			// Dir is the vector from pt1 to pt2, so End reproduces pt2 and lambda values along Dir
			// run from 0 at pt1 to 1 at pt2 when unnormalized.
			this.Dir = pt2-pt1;
            this.Tag = null;
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="twoPoints">if true v1=org and v1-v2 = dir, if false v1=org and v2=dir </param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        public RayXYZ(bool twoPoints, Vector3 v1, Vector3 v2)
		{
            if (twoPoints)
            {
                this.Org = new Vector3(v1);
                this.Dir = v2 - v1;
            }
            else
            {
                this.Org = new Vector3(v1);
                this.Dir = new Vector3(v2);
            }
            this.Tag = null;
		}

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="twoPoints"></param>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <param name="tag"></param>
		public RayXYZ(bool twoPoints, Vector3 v1, Vector3 v2, object tag)
		{
            if (twoPoints)
            {
                this.Org = new Vector3(v1);
                this.Dir = v2 - v1;
            }
            else
            {
                this.Org = new Vector3(v1);
                this.Dir = new Vector3(v2);
            }
            this.Tag = tag;
		}

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="r"></param>
		public RayXYZ(RayXYZ r)
        {
            this.Org = new Vector3(r.Org);
            this.Dir = new Vector3(r.Dir);
            this.Tag = r.Tag;
        }
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="l"></param>
        /// <param name="tag"></param>
        public RayXYZ(CyMath.Geo3D.Line3 l, object tag)
        {
            this.Org = new Vector3(l.p1);
			this.Dir = new Vector3(l.p2)-new Vector3(l.p1);
            this.Tag = tag;
		}

		#endregion Contructors
        /// <summary>
        /// clone function
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Both vectors are cloned before being passed in because the non-twoPoints constructor
            // wraps them again; Tag is shared by reference, not copied.
            return new RayXYZ(false, this.Org.Clone() as Vector3, this.Dir.Clone() as Vector3, this.Tag);
        }
        /// <summary>
        /// coped all values from source
        /// </summary>
        /// <param name="src"></param>
        public void CopyValuesFrom(RayXYZ src)
        {
            // Copies into the existing Org and Dir instances, so any outside reference to these
            // vectors sees the new values.
            this.Org.CopyValuesFrom(src.Org);
            this.Dir.CopyValuesFrom(src.Dir);
            this.Tag = src.Tag;
        }
        /// <summary>
        /// translate ray perpendicular to the direction on t0 = (x,y)
        /// </summary>
        /// <param name="abst"></param>
        /// <returns></returns>
        public bool MoveParallelXY(double abst)
        {
            double dx = this.Dir.x;
            double dy = this.Dir.y;
            // Only the XY part of Dir is used, so a ray pointing along Z has no defined sideways
            // direction and the move is refused.
            double dd = Util.Sqrt(dx * dx + dy * dy);
            if (dd < 1e-08)
            {
                return false;
            }
            // (dy, -dx) normalized is Dir turned 90 degrees clockwise in XY; a positive abst moves
            // to the right of the direction. Example: Dir (1,0), abst 2 moves Org by (0,-2).
            double t0x = dy/dd;
            double t0y = -dx/dd;

            double movx =  abst * t0x;
            double movy = abst * t0y;
            // Only Org moves; Dir and Z stay as they are, so the ray keeps its length and
            // direction.
            this.Org.x = this.Org.x + movx;
            this.Org.y = this.Org.y + movy;
            return true;

        }
        /// <summary>
        /// return plumb point for point P
        /// </summary>
        /// <param name="Ray1"></param>
        /// <param name="P"></param>
        /// <param name="OP"></param>
        /// <param name="dTol">distance is referred to dTol</param>
        /// <param name="dis"></param>
        /// <param name="pointOnLine"></param>
        /// <returns></returns>
        public static bool GetPlumbPoint(RayXYZ Ray1, Vector3 P, double dTol, ref Vector3 OP, ref double dis, ref bool pointOnLine) 
		{
			double x1x2Dist = Ray1.Dir.Length;
            if (x1x2Dist < 1e-08)
            {
                return false;
            }
			// u1 is measured in length units along Dir, not as a fraction of Dir, which is why the
			// range check below compares it with the length of Dir.
			Vector3 ortDir1 = Ray1.Dir / x1x2Dist;
			double u1 = Vector3.DotProduct(ortDir1, P - Ray1.Org);
            // The foot point counts as on the segment when it lies within dTol beyond either end.
            // Example: Dir length 10, dTol 0.1 accepts u1 from -0.1 to 10.1 exclusive.
            pointOnLine = ((u1 > -dTol && u1 < x1x2Dist + dTol));
			// OP is set even when the foot lies outside the segment; it is the plumb point on the
			// infinite line.
			OP = Ray1.Org + ortDir1*u1;
        	dis = OP.GetDistanceTo(P);
			return true;
		}

        /// <summary>
        /// return the plumb point for point P
        /// </summary>
        /// <param name="Point"></param>
        /// <returns></returns>
		public Vector3 GetPlumbPoint(Vector3 Point) 
		{
			double x1x2Dist = Dir.Length;
			if (x1x2Dist < 1e-08) {
				// A degenerate ray with near-zero direction yields null, so callers must check the
				// result.
				return null;
			}
			Vector3 ortDir1 = Dir / x1x2Dist;
			double u1 = Vector3.DotProduct(ortDir1, Point - Org);
			return new Vector3(Org + ortDir1*(u1));
		}
        /// <summary>
        /// return collinear plumb ray
        /// </summary>
        /// <param name="r1"></param>
        /// <param name="r2"></param>
        /// <returns></returns>
        public static RayXYZ GetPlumbLine(RayXYZ r1, RayXYZ r2)
        {

            // The cross product is the common normal of both directions; parallel rays give a
            // near-zero vector and no unique plumb line.
            Vector3 dNorm = Vector3.CrossProduct(r1.Dir, r2.Dir);
            if (dNorm.Length < 1e-05) return null;
            dNorm.Normalize();

            // tangID lies in the plane spanned by r2 and the common normal; intersecting r1 with
            // that plane gives the point of r1 closest to r2.
            Vector3 tangID = Vector3.CrossProduct(r2.Dir, dNorm);
            if (tangID.Length < 1e-05) return null;
            tangID.Normalize();

            Vector3 point1 = Vector3.IntersectionLinePlane(r1.Org, r1.End, r2.Org, tangID);
            if (point1 == null) return null;
            Vector3 point2 = r2.GetPlumbPoint(point1);
            if (point2 == null) return null;

            // The result runs from the point on r1 to its foot on r2, so its length is the
            // shortest distance between the two lines.
            return new RayXYZ(true, point1, point2);
        }

        /// <summary>
        /// two rays about themselves?
        /// </summary>
        /// <param name="l1"></param>
        /// <param name="l2"></param>
        /// <param name="dTol"></param>
        /// <returns></returns>
        public static bool LineAboutLine(RayXYZ l1, RayXYZ l2, double dTol)
        {
            double distU = dTol;
            // First checks that both ends of one ray lie within dTol of the other line; the lambda
            // tests below then reject cases where l2 lies wholly before or wholly past l1.
            if (LineAboutLine(l1, l2, dTol, ref distU))
            {
                double lmb1 = GetLambdaPlumb(l1, l2.Org);
                double lmb2 = GetLambdaPlumb(l1, l2.End);
                // len1 is shrunk by dTol, so a ray that only touches the end of l1 within
                // tolerance is not counted as overlapping.
                double len1 = l1.Dir.Length - dTol;
                if (lmb1 > len1 && lmb2 > len1)
                {
                    return false;
                }
                if (lmb1 < dTol && lmb2 < dTol)
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    
        /// <summary>
        /// two rays about themselves?
        /// </summary>
        /// <param name="l1"></param>
        /// <param name="l2"></param>
        /// <param name="dTol"></param>
        /// <param name="minDist"></param>
        /// <returns></returns>
        public static bool LineAboutLine(RayXYZ l1, RayXYZ l2, double dTol, ref double minDist)
        {
            // minDist is reset to dTol, so on a false result it holds dTol rather than the
            // caller's value.
            minDist = dTol;
            double dLineMinDist = 0;
            double dLineMinDist1 = 0;
            bool bOnLine = false;
            bool bOnLine1 = false;
            Vector3 vPlumbPoint = null;
            // Both ends of l2 must lie within dTol of the infinite line of l1, and at least one
            // foot must fall on l1's segment; vPlumbPoint is only scratch.
            if (GetPlumbPoint(l1, l2.Org, dTol, ref vPlumbPoint, ref dLineMinDist, ref bOnLine) && dLineMinDist < dTol &&
                GetPlumbPoint(l1, l2.End, dTol, ref vPlumbPoint, ref dLineMinDist1, ref bOnLine1) && dLineMinDist1 < dTol)
            {
                if (bOnLine || bOnLine1)
                {
                    minDist = Util.Min(dLineMinDist, dLineMinDist1);
                    return true;
                }
            }
            // The test is repeated with the roles swapped, so a short l1 lying inside a longer l2
            // is also found.
            if (GetPlumbPoint(l2, l1.Org, dTol, ref vPlumbPoint, ref dLineMinDist, ref bOnLine) && dLineMinDist < dTol &&
                GetPlumbPoint(l2, l1.End, dTol, ref vPlumbPoint, ref dLineMinDist1, ref bOnLine1) && dLineMinDist1 < dTol)
            {
                if (bOnLine || bOnLine1)
                {
                    minDist = Util.Min(dLineMinDist, dLineMinDist1);
                    return true;
                }
            }
            return false;
        }

        public Vector3 InterSection(PlanePN Plane)
        {
            Vector3 l2 = this.Org + this.Dir;
            // The line is given by Org and End, so the result may lie anywhere on the infinite
            // line, not just within the segment.
            return Vector3.IntersectionLinePlane(this.Org, l2, Plane.Point, Plane.Normal);
        }
        /// <summary>
        /// return the lambda for the inter section
        /// </summary>
        /// <param name="plane"></param>
        /// <returns></returns>
        public double GetLambdaInterSection(PlanePN plane)
		{
			Vector3 v1 = plane.Point - this.Org;
			double nv2 = Vector3.DotProduct(plane.Normal, this.Dir);
			// A ray parallel to the plane returns the sentinel 1e100 instead of dividing by near
			// zero.
			if( Math.Abs(nv2) < 1E-8 ) return 1e100;
			// The lambda is a multiple of Dir, so 0 means Org and 1 means End. Example: Org z=0,
			// Dir z=4, plane z=2 gives 0.5.
			return Vector3.DotProduct(plane.Normal, v1 )/ nv2;
		}

		/// <summary>
		/// return lambda of the plumb point for point P
		/// </summary>
		/// <param name="ray"></param>
		/// <param name="P"></param>
		/// <returns></returns>
		public static double GetLambdaPlumb(RayXYZ ray, Vector3 P) 
		{
			// Dir is normalized first, so the result is a distance along the ray in length units;
			// it returns 1e30 when the direction has near-zero length.
			Vector3 l1 = Vector3.Normalize(ray.Dir);
			double l1_quad = Vector3.DotProduct(l1, l1);
			if (l1_quad < 1E-10)
			{
				return 1e30;
			}

			Vector3 w = P - ray.Org;
			return  Vector3.DotProduct(l1, w);
		}
        /// <summary>
        /// apply matrix to org and dir
        /// </summary>
        /// <param name="mat"></param>
        public void Trans(Matrix34 mat)
        {
            this.Org.CopyValuesFrom(mat.MultPoint(this.Org));
            // Dir is transformed as a direction with its length kept, so End stays consistent with
            // the transformed endpoint.
            this.Dir.CopyValuesFrom(mat.MultNormalNotNormalize(this.Dir));
        }

        /// <summary>
        /// transformated coordinates for the given transformation matrix
        /// <<this without "this">>
        /// </summary>
        /// <param name="ray"></param>
        /// <param name="mat"></param>
        /// <returns></returns>
        public static RayXYZ TransCoordinates(RayXYZ ray, Matrix34 mat)
        {
            return new RayXYZ(false, mat.MultPoint(ray.Org), mat.MultNormalNotNormalize(ray.Dir), ray.Tag);
        }
        /// <summary>
        /// transformated coordinates for the given transformation matrix
        /// </summary>
        /// <param name="r"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        public static RayXYZ operator *(RayXYZ r, Matrix34 m)
        {
            if (r == null)
            {
                return null;
            }
            return new RayXYZ(false, m.MultPoint(r.Org), m.MultNormalNotNormalize(r.Dir), r.Tag);
        }

        /// <summary>
        /// turn the ray by 180 degree
        /// </summary>
        /// <param name="Ray"></param>
        /// <returns></returns>
        public static RayXYZ Turn180(RayXYZ Ray)
        {
            // The new Org is the old End and Dir is reversed, so the same segment is traversed
            // backwards.
            return new RayXYZ(false, Ray.Org + Ray.Dir, Ray.Dir * -1, Ray.Tag);
        }
        /// <summary>
        /// intersection of two rays, lamda is not refered
        /// </summary>
        /// <param name="ray1"></param>
        /// <param name="ray2"></param>
        /// <returns></returns>
        public static Vector3 InterSectionTwoRays(RayXYZ ray1, RayXYZ ray2)
        {
            Vector3 ortDir1 = Vector3.Normalize(ray1.Dir);
            Vector3 ortDir2 = Vector3.Normalize(ray2.Dir);
            Vector3 crossPr = Vector3.CrossProduct(ortDir1, ortDir2);
            double crossPr_quad = Vector3.DotProduct(crossPr, crossPr);
            // A squared cross product below 1e-10 means the unit directions are almost parallel
            // and no single intersection exists.
            if (crossPr_quad < 1E-10)
            {
                //error
                return null;
            }

            Vector3 vmP1P2 = ray2.Org - ray1.Org;
            // l is measured along the unit direction of ray1, so it is a distance from ray1.Org,
            // not a fraction of Dir; for skew lines the point returned is the one on ray1 nearest
            // to ray2.
            double l = Vector3.ScalarTripleProduct(vmP1P2, ortDir2, crossPr) / crossPr_quad;
            return new Vector3(ray1.Org + ortDir1 * l);
        }
        /// <summary>
        /// intersection of two rays
        /// </summary>
        /// <param name="ray1"></param>
        /// <param name="ray2"></param>
        /// <param name="lambda"></param>
        /// <returns></returns>
        public static Vector3 InterSectionTwoRays(RayXYZ ray1, RayXYZ ray2, ref double lambda)
        {
            Vector3 ortDir1 = Vector3.Normalize(ray1.Dir);
            Vector3 ortDir2 = Vector3.Normalize(ray2.Dir);

            Vector3 crossPr = Vector3.CrossProduct(ortDir1, ortDir2);
            double crossPr_quad = Vector3.DotProduct(crossPr, crossPr);
            if (crossPr_quad < 1E-10)
            {
                //error
                return null;
            }

            Vector3 vmP1P2 = ray2.Org - ray1.Org;
            lambda = Vector3.ScalarTripleProduct(vmP1P2, ortDir2, crossPr) / crossPr_quad;
            return new Vector3(ray1.Org + ortDir1 * lambda);
        }
        /// <summary>
        /// intersection of two lines
        /// </summary>
        /// <param name="ray1"></param>
        /// <param name="ray2"></param>
        /// <param name="maxDistance"></param>
        /// <returns>null if failed</returns>
        public static Vector3 InterSectionTwoLines(RayXYZ ray1, RayXYZ ray2, double maxDistance)
        {
            Vector3 ortDir1 = Vector3.Normalize(ray1.Dir);
            Vector3 ortDir2 = Vector3.Normalize(ray2.Dir);

            Vector3 crossPr = Vector3.CrossProduct(ortDir1, ortDir2);
            double crossPr_quad = Vector3.DotProduct(crossPr, crossPr);
            if (crossPr_quad < 1E-12)
            {
                //error
                return null;
            }

            Vector3 vmP1P2 = ray2.Org - ray1.Org;
            Vector3 crossPr1 = Vector3.CrossProduct(vmP1P2, ortDir1);
            // dist is the shortest distance between the two infinite lines; skew lines further
            // apart than maxDistance give null.
            double dist = Math.Abs(Vector3.DotProduct(crossPr1, ortDir2) / Math.Sqrt(crossPr_quad));
            if (dist > maxDistance)
            {
                return null;
            }

            double u2 = Vector3.DotProduct(crossPr1, crossPr) / crossPr_quad;
            // Both parameters are distances along unit directions; points within 1e-4 of the start
            // or 1e-5 of the end are rejected, so touching at segment ends does not count.
            if (u2 < 1E-4 || u2 > ray2.Dir.Length - 1E-5)
            {
                return null;
            }

            double u1 = Vector3.ScalarTripleProduct(vmP1P2, ortDir2, crossPr) / crossPr_quad;
            if (u1 < 1E-4 || u1 > ray1.Dir.Length - 1E-5)
            {
                return null;
            }

            return new Vector3(ray1.Org + ortDir1 * u1);
        }

        public static Vector3 InterSectionTwoLines(RayXYZ ray1, RayXYZ ray2, double maxDistance, double onLineTol)
        {
            Vector3 ortDir1 = Vector3.Normalize(ray1.Dir);
            Vector3 ortDir2 = Vector3.Normalize(ray2.Dir);

            Vector3 crossPr = Vector3.CrossProduct(ortDir1, ortDir2);
            double crossPr_quad = Vector3.DotProduct(crossPr, crossPr);
            if (crossPr_quad < 1E-12)
            {
                //error
                return null;
            }

            Vector3 vmP1P2 = ray2.Org - ray1.Org;
            Vector3 crossPr1 = Vector3.CrossProduct(vmP1P2, ortDir1);
            double dist = Math.Abs(Vector3.DotProduct(crossPr1, ortDir2) / Math.Sqrt(crossPr_quad));
            if (dist > maxDistance)
            {
                return null;
            }

            double u2 = Vector3.DotProduct(crossPr1, crossPr) / crossPr_quad;
            // Unlike the overload above, ends count as hits and each segment is widened by
            // onLineTol at both ends.
            if (u2 < -onLineTol || u2 > ray2.Dir.Length + onLineTol)
            {
                return null;
            }

            double u1 = Vector3.ScalarTripleProduct(vmP1P2, ortDir2, crossPr) / crossPr_quad;
            if (u1 < -onLineTol || u1 > ray1.Dir.Length + onLineTol)
            {
                return null;
            }

            return new Vector3(ray1.Org + ortDir1 * u1);
        }
        /// <summary>
        /// return X-Axis of the matrix mat
        /// </summary>
        /// <param name="mat"></param>
        /// <param name="xlen"></param>
        /// <returns></returns>
        public static RayXYZ GetXAxis(Matrix34 mat, double xlen)
        {
            // Indices 9 to 11 are read as the translation and 0 to 2 as the first axis; the axis
            // is scaled to length xlen without normalizing.
            return new RayXYZ(mat[9], mat[10], mat[11], xlen * mat[0], xlen * mat[1], xlen * mat[2]);
        }
        /// <summary>
        /// return intersection with two planes
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
		public static RayXYZ GetInterRay(PlanePN pt1, PlanePN pt2)
		{
			RayXYZ result = new RayXYZ();
			// Nearly parallel planes give a near-zero cross product and no intersection line.
			result.Dir = Vector3.CrossProduct(pt1.Normal, pt2.Normal);
			if(result.Dir.Length < 1E-8)
			{
				return null;
			}
			result.Dir.Normalize();
			// tangID lies in plane pt1 and is perpendicular to the line, so stepping along it from
			// pt1.Point reaches the second plane.
			Vector3 tangID = Vector3.CrossProduct(pt1.Normal, result.Dir);
			tangID.Normalize();

			if (tangID.Length < 1E-8)
			{
				return null;
			}

			Vector3 pointOn1 = Vector3.Add(pt1.Point, tangID);

			result.Org = Vector3.IntersectionLinePlane(pt1.Point, pointOn1, pt2.Point, pt2.Normal);
			if(result.Org == null)
			{
				return null;
			}
			return result;
		}
        /// <summary>
        /// get projection
        /// </summary>
        /// <param name="p"></param>
        /// <param name="r"></param>
        /// <returns></returns>
        public static RayXYZ GetRayProjection(PlanePN p,RayXYZ r)
        {
            // Each end is projected along the plane normal, so this is an orthogonal projection;
            // the resulting Dir may be zero when r is parallel to the normal.
            RayXYZ line1 = new RayXYZ(false, r.Org, p.Normal);
            RayXYZ line2 = new RayXYZ(false, r.Org + r.Dir, p.Normal);
            Vector3 v1 = line1.InterSection(p);
            Vector3 v2 = line2.InterSection(p);
            if ((v1 == null) || (v2 == null))
            {
                return null;
            }
            return new RayXYZ(v1, v2);
        }
        public static Vector3 GetPointProjection(PlanePN p, Vector3 point)
        {
            RayXYZ line1 = new RayXYZ(false, point, p.Normal);
            return line1.InterSection(p);
        }

        #region properties

        /// <summary>
        /// return endpoint
        /// </summary>
        public Vector3 End
        {
            get
            {
                return this.Org+this.Dir;
            }
            set
            {
                // Setting End keeps Org fixed and changes Dir.
                this.Dir = value - this.Org;
            }
        }
        #endregion properties
	}

    /// <summary>
    /// a list with rays
    /// </summary>
    public class RayXYZArray
    {
        ArrayList lVList;

        /// <summary>
        /// constructor
        /// </summary>
        public RayXYZArray()
        {
            this.lVList = new ArrayList();
        }
        /// <summary>
        /// return a sorted by org.x copy of the given array
        /// </summary>
        /// <param name="raysIN"></param>
        /// <returns></returns>
		public static RayXYZArray SortX(RayXYZArray raysIN) 
		{			
			RayXYZArray rays = new RayXYZArray();			
			rays.AddRange(raysIN);

			int n = raysIN.Rays.Count;			
			// Shell sort with gaps n/2, n/4 and so on down to 1, ordering by Org.x ascending.
			for (int inc = n/2; 0 < inc; inc /= 2) 
			{
 				for (int i=  inc; i< n; i++) 
				{
					for (int j = i - inc; j >= 0 && rays.Item(j).Org.x > rays.Item(j+inc).Org.x; j -= inc) 
					{
                        RayXYZ v = rays.Item(j);
                        RayXYZ h = rays.Item(j + inc);

                        // The list entries are swapped, not the rays' values: both lists share
                        // the same ray objects, and the input list keeps its order.
                        rays.Rays[j] = h;
                        rays.Rays[j + inc] = v;
					}
				}
			}
			
			return rays;
		}
        /// <summary>
        /// return list cound
        /// </summary>
        public int Count
        {
            get
            {
                return this.lVList.Count;
            }
        }
        /// <summary>
        /// return item i
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public RayXYZ Item(int i)
        {
            return this.lVList[i] as RayXYZ;
        }
        /// <summary>
        /// add the ray to the list
        /// </summary>
        /// <param name="r"></param>
        public void Add(RayXYZ r)
        {
            this.lVList.Add(r);
        }
        /// <summary>
        /// add a list to the list
        /// </summary>
        /// <param name="rays"></param>
        public void AddRange(RayXYZArray rays)
        {
            // Adds the same ray references, not copies.
            this.lVList.AddRange(rays.lVList);
        }
        /// <summary>
        /// return list
        /// </summary>
        public System.Collections.ArrayList Rays
        {
            get
            {
                return this.lVList;
            }
        }
    }
}
