using System;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath
{
	/// <summary>
	/// Affine 3D transformation for row vectors: rows 0..2 are the images of the x, y and z axes,
	/// row 3 is the origin, so MultPoint(v) = v.x * X + v.y * Y + v.z * Z + Origin. A * B applies
	/// A first.
	/// </summary>
	[Serializable]
	public class Matrix34 : ICloneable
	{
		private readonly double[] m = new double[12];

		public Matrix34()
		{
			m[0] = m[4] = m[8] = 1;
		}

		public Matrix34(Matrix34 source)
		{
			CopyValuesFrom(source);
		}

		/// <summary>x axis, y axis, z axis and origin, three values each.</summary>
		public Matrix34(double xx, double xy, double xz, double yx, double yy, double yz,
			double zx, double zy, double zz, double ox, double oy, double oz)
		{
			double[] v = { xx, xy, xz, yx, yy, yz, zx, zy, zz, ox, oy, oz };
			Array.Copy(v, m, 12);
		}

		/// <summary>The frame of FromTwoPoints, or its inverse when invers is true.</summary>
		public Matrix34(Vector3 p1, Vector3 p2, bool invers)
			: this(invers ? FromTwoPointsInvers(p1, p2) : FromTwoPoints(p1, p2))
		{
		}

		public double this[int row, int col]
		{
			get { return m[row * 3 + col]; }
			set { m[row * 3 + col] = value; }
		}

		/// <summary>The value at flat index 0..11 (row * 3 + col).</summary>
		public double this[int index]
		{
			get { return m[index]; }
			set { m[index] = value; }
		}

		public Vector3 Origin
		{
			get { return new Vector3(m[9], m[10], m[11]); }
			set { m[9] = value.x; m[10] = value.y; m[11] = value.z; }
		}

		public object Clone()
		{
			return new Matrix34(this);
		}

		public void CopyValuesFrom(Matrix34 source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			Array.Copy(source.m, m, 12);
		}

		public Vector3 MultPoint(double x, double y, double z)
		{
			return new Vector3(x * m[0] + y * m[3] + z * m[6] + m[9],
				x * m[1] + y * m[4] + z * m[7] + m[10],
				x * m[2] + y * m[5] + z * m[8] + m[11]);
		}

		public Vector3 MultPoint(Vector3 v)
		{
			return MultPoint(v.x, v.y, v.z);
		}

		public Vector2 MultPoint(Vector2 v)
		{
			Vector3 p = MultPoint(v.x, v.y, 0);
			return new Vector2(p.x, p.y);
		}

		/// <summary>The point at distance d along the local x axis.</summary>
		public Vector3 MultPointX(double d)
		{
			return MultPoint(d, 0, 0);
		}

		/// <summary>The transformed point's x and y.</summary>
		public Vector2 MultPointUV(double x, double y, double z)
		{
			Vector3 p = MultPoint(x, y, z);
			return new Vector2(p.x, p.y);
		}

		public Vector2 MultPointUV(Vector3 v)
		{
			return MultPointUV(v.x, v.y, v.z);
		}

		/// <summary>A direction transformed without the origin.</summary>
		public Vector3 MultNormalNotNormalize(Vector3 v)
		{
			return new Vector3(v.x * m[0] + v.y * m[3] + v.z * m[6],
				v.x * m[1] + v.y * m[4] + v.z * m[7],
				v.x * m[2] + v.y * m[5] + v.z * m[8]);
		}

		public Vector3 MultNormal(Vector3 v)
		{
			Vector3 n = MultNormalNotNormalize(v);
			n.Normalize();
			return n;
		}

		public static Matrix34 operator *(Matrix34 a, Matrix34 b)
		{
			Matrix34 p = new Matrix34();
			for (int r = 0; r < 4; r++)
			{
				for (int c = 0; c < 3; c++)
				{
					double s = r == 3 ? b.m[9 + c] : 0;
					for (int k = 0; k < 3; k++)
					{
						s += a.m[r * 3 + k] * b.m[k * 3 + c];
					}
					p.m[r * 3 + c] = s;
				}
			}
			return p;
		}

		/// <summary>The inverse transformation; a singular matrix throws.</summary>
		public static Matrix34 Invert(Matrix34 a)
		{
			double[] q = a.m;
			double c00 = q[4] * q[8] - q[5] * q[7], c01 = q[2] * q[7] - q[1] * q[8], c02 = q[1] * q[5] - q[2] * q[4];
			double det = q[0] * c00 + q[3] * c01 + q[6] * c02;
			if (Math.Abs(det) < 1e-300)
			{
				throw new BaseInvalidOperationException("Matrix34.Invert: the matrix is singular.");
			}
			Matrix34 r = new Matrix34(
				c00 / det, c01 / det, c02 / det,
				(q[5] * q[6] - q[3] * q[8]) / det, (q[0] * q[8] - q[2] * q[6]) / det, (q[2] * q[3] - q[0] * q[5]) / det,
				(q[3] * q[7] - q[4] * q[6]) / det, (q[1] * q[6] - q[0] * q[7]) / det, (q[0] * q[4] - q[1] * q[3]) / det,
				0, 0, 0);
			Vector3 o = r.MultNormalNotNormalize(a.Origin);
			r.Origin = -o;
			return r;
		}

		public static Matrix34 Translation(double dx, double dy, double dz)
		{
			return new Matrix34(1, 0, 0, 0, 1, 0, 0, 0, 1, dx, dy, dz);
		}

		public static Matrix34 Scaling(double sx, double sy, double sz)
		{
			return new Matrix34(sx, 0, 0, 0, sy, 0, 0, 0, sz, 0, 0, 0);
		}

		public static Matrix34 RotationX(double angle) { return RotationX(Math.Cos(angle), Math.Sin(angle)); }
		public static Matrix34 RotationY(double angle) { return RotationY(Math.Cos(angle), Math.Sin(angle)); }
		public static Matrix34 RotationZ(double angle) { return RotationZ(Math.Cos(angle), Math.Sin(angle)); }

		/// <summary>Clockwise rotation about x (seen from the axis tip) given by cosine and sine,
		/// as Matrix4.RotationX.</summary>
		public static Matrix34 RotationX(double cos, double sin)
		{
			return new Matrix34(1, 0, 0, 0, cos, -sin, 0, sin, cos, 0, 0, 0);
		}

		public static Matrix34 RotationY(double cos, double sin)
		{
			return new Matrix34(cos, 0, sin, 0, 1, 0, -sin, 0, cos, 0, 0, 0);
		}

		public static Matrix34 RotationZ(double cos, double sin)
		{
			return new Matrix34(cos, -sin, 0, sin, cos, 0, 0, 0, 1, 0, 0, 0);
		}

		/// <summary>
		/// Local frame at p1 whose x axis points to p2; y is horizontal (z cross x), or the world y
		/// axis when x is vertical, and z = x cross y. Maps local to world coordinates.
		/// </summary>
		public static Matrix34 FromTwoPoints(Vector3 p1, Vector3 p2)
		{
			Vector3 x = (p2 - p1).Normalized();
			Vector3 y = Vector3.CrossProduct(Vector3.unitZ, x);
			y = y.Length < Util.EpsDefault ? new Vector3(Vector3.unitY) : y.Normalized();
			Vector3 z = Vector3.CrossProduct(x, y);
			return new Matrix34(x.x, x.y, x.z, y.x, y.y, y.z, z.x, z.y, z.z, p1.x, p1.y, p1.z);
		}

		/// <summary>World to the local frame of FromTwoPoints.</summary>
		public static Matrix34 FromTwoPointsInvers(Vector3 p1, Vector3 p2)
		{
			return Invert(FromTwoPoints(p1, p2));
		}
	}
}
