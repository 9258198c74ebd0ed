using System;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath
{
	/// <summary>
	/// Plane (Point + Normal) Math Library.
	/// </summary>
	[Serializable]
	public class PlanePN : ICloneable
	{
		#region	Constructor:

		public PlanePN()
		{
			p = new Vector3();
			n = new Vector3(Vector3.unitZ);
			tag = null;
		}

		public PlanePN(Vector3 point, Vector3 normal)
		{
			p = new Vector3(point);
			n = new Vector3(normal);
			tag = null;
		}

		public PlanePN(Vector3 point, Vector3 normal, object tag)
		{
			p = new Vector3(point);
			n = new Vector3(normal);
			this.tag = tag;
		}

		public PlanePN(double pointX, double pointY, double pointZ, double normalX, double normalY, double normalZ)
		{
			p = new Vector3(pointX, pointY, pointZ);
			n = new Vector3(normalX, normalY, normalZ);
			tag = null;
		}

		/// <summary>
		/// Performs a deep copy of the given Plane.
		/// </summary>
		/// <param name="plane">Plane to copy.</param>
		public PlanePN(PlanePN plane)
		{
			if (plane == null)
			{
				throw new BaseArgumentNullException("plane");
			}
			p = new Vector3(plane.p);
			n = new Vector3(plane.n);
			tag = plane.tag;
		}

		#endregion

		#region	ICloneable Members:

		/// <summary>
		/// Returns a deep copy of this Plane, this provides more strict control over exactly how the members are cloned instead of delegating to an internal MemberwiseClone call which does a
		/// 1:1 copy of all of the members.
		/// </summary>
		/// <returns>A 1:1 deep copy of this instance of PlanePN.</returns>
		public virtual object Clone()
		{
			return new PlanePN(this);
		}

		#endregion

		#region	Public Properties:

		/// <summary>
		/// Gets or sets plane point.
		/// </summary>
		public Vector3 Point
		{
			get
			{
				return p;
			}
			set
			{
				p.CopyValuesFrom(value);
			}
		}

		/// <summary>
		/// Gets or sets plane normal.
		/// </summary>
		public Vector3 Normal
		{
			get
			{
				return n;
			}
			set
			{
				n.CopyValuesFrom(value);
			}
		}

		/// <summary>
		/// Plane tag.
		/// </summary>
		public object Tag
		{
			get
			{
				return tag;
			}
			set
			{
				tag = value;
			}
		}

		#endregion

		#region	Public Methods:

		/// <summary>
		/// Transforms the plane by the given matrix.
		/// </summary>
		/// <param name="Mat">The transformation matrix.</param>
		public void Trans(Matrix34 Mat)
		{
			Vector3 lP1 = Mat.MultPoint(p);
			Vector3 lP2 = Mat.MultPoint(p + n);
			// The normal is mapped as the difference of two mapped points, so translation cancels
			// but scaling changes its length and it is not renormalized.
			n = lP2 - lP1;
			p = lP1;
		}

		/// <summary>
		/// Moves the plane along its normal.
		/// </summary>
		/// <param name="dDistance">The distance between planes.</param>
		public void InParallelDisplace(double dDistance)
		{
			// The move equals dDistance only when n has unit length.
			Vector3 lDelP1 = n * dDistance;
			p = Vector3.Add(p, lDelP1);
		}

		/// <summary>
		/// Returns the intersection between a segment and a plane.
		/// </summary>
		/// <param name="LineP1">Line first point.</param>
		/// <param name="LineP2">Line second point.</param>
		public Vector3 Intersection(Vector3 LineP1, Vector3 LineP2)
		{
			return Vector3.IntersectionLinePlane(LineP1, LineP2, p, n);
		}

		/// <summary>
		/// Signed distance divided by |n|², so it is a true distance only for a unit normal; a
		/// near-zero normal returns 0.
		/// </summary>
		public double DistanceToPoint(Vector3 Point)
		{
			Vector3 lP2P = Point - p;
			double Nume = Vector3.DotProduct(lP2P, n);
			double Deno = Vector3.DotProduct(n, n);
			if (Math.Abs(Deno) < 1e-10)
			{
				return 0.0;
			}
			else
			{
				return Nume / Deno;
			}
		}

		public double DistanceToPointAbs(Vector3 Point)
		{
			Vector3 lP2P = Point - p;
			double Nume = Vector3.DotProduct(lP2P, n);
			double Deno = Vector3.DotProduct(n, n);
			if (Math.Abs(Deno) < 1e-10)
			{
				return 0.0;
			}
			else
			{
				return Math.Abs(Nume / Deno);
			}
		}

		public Matrix34 CreateInverseMatrix()
		{
			return CreateInverseMatrix(p, n);
		}

		public static PlanePN operator *(PlanePN PL, Matrix34 mat)
		{
			// Unlike Trans, this uses MultNormal for the normal and keeps the tag.
			return new PlanePN(mat.MultPoint(PL.p), mat.MultNormal(PL.n), PL.Tag);
		}

		public static PlanePN Trans(PlanePN PL1, Matrix34 mat)
		{
			return new PlanePN(mat.MultPoint(PL1.p), mat.MultNormal(PL1.n), PL1.Tag);
		}

		public static double Pitch(Vector3 N)
		{
			Vector3 NN = Vector3.Normalize(N);
			double nnx = Math.Sqrt(NN.x * NN.x + NN.y * NN.y);

			// Angle of the normal from +Z: 0 for a horizontal plane, PI/2 for a vertical one.
			return Math.Atan2(nnx, NN.z);
		}

		public static PlanePN CloneParallel(PlanePN source, double distance)
		{
			PlanePN plane = (PlanePN)source.Clone();
			plane.InParallelDisplace(distance);
			return plane;
		}

		public static PlanePN operator *(PlanePN p, double d)
		{
			if (p == null)
			{
				return null;
			}

			// Scales the point only; the normal is copied unchanged and the tag is not passed on.
			return new PlanePN(p.p * d, p.n);
		}

		public static Matrix34 CreateInverseMatrix(Vector3 point, Vector3 normal)
		{
			Matrix34 mat = Matrix34.Translation(-point.x, -point.y, -point.z);

			double dN = Util.Sqrt(normal.x * normal.x + normal.y * normal.y);
			double lambda, tita, dCos, dSin, dCosT, dSinT;
			// Near-vertical normals skip the azimuth rotation, as the normal's azimuth is
			// undefined.
			if (dN > 1e-8)
			{
				lambda = Util.Atan2(normal.z, dN) - Math.PI / 2;
				tita = Util.Atan2(normal.y, normal.x) - Math.PI / 2;
				dSin = Util.Sin(lambda);
				dCos = Util.Cos(lambda);
				dSinT = Util.Sin(tita);
				dCosT = Util.Cos(tita);
				mat *= Matrix34.RotationZ(dCosT, dSinT);
				mat *= Matrix34.RotationX(dCos, dSin);
			}
			else if (normal.z < -1e-8)
			{
				mat *= Matrix34.RotationX(1.0, 0.0);
			}
			// Checks the mapped normal's Z, then turns about Z by the matrix built from (-1, 0).
			Vector3 NL = mat.MultNormalNotNormalize(normal);
			if (NL.z > 1e-8)
			{
				mat *= Matrix34.RotationZ(-1.0, 0.0);
			}
			return mat;
		}

		public static PlanePN CreatePlane(double dAlpha, Vector3 EP1, Vector3 EP2)
		{
			PlanePN Plane = new PlanePN();

			// Endpoints closer than 1e-4 give no direction, so the default Z-up plane through the
			// origin is returned.
			if (EP1.GetDistanceTo(EP2) < 1e-4)
			{
				return Plane;
			}

			// dAlpha is in degrees; the normal lies in the YZ plane at that angle from +Y before
			// being turned to follow the edge.
			Vector3 XY = new Vector3(0, Util.Cos(dAlpha / 180 * Math.PI), Util.Sin(dAlpha / 180 * Math.PI));
			Vector3 VVV = new Vector3(EP2 - EP1);
			double angl1 = Math.Atan2(VVV.y, VVV.x);
			Matrix34 rotz_trans = Matrix34.RotationZ(Util.Cos(-angl1), Util.Sin(-angl1)) * Matrix34.Translation(EP1.x, EP1.y, EP1.z);
			Plane.p = new Vector3();
			Plane.n = XY;
			Plane.Trans(rotz_trans);

			return Plane;

		}		

		#endregion

		#region	Private Member Variables:

		Vector3 p;
		Vector3 n;
		object tag;

		#endregion
	}
}
