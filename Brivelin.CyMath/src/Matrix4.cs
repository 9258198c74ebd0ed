using System;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath
{
	/// <summary>
	/// 4x4 transformation matrix for row vectors (v' = v * M): rows 0..2 hold the images of the
	/// x, y and z axes, row 3 the translation, column 3 the homogeneous w. A * B applies A first.
	/// </summary>
	[Serializable]
	public class Matrix4 : ICloneable
	{
		private readonly double[] m = new double[16];

		/// <summary>The identity matrix; callers copy it before changing it.</summary>
		public static readonly Matrix4 identityMatrix = new Matrix4();

		public Matrix4()
		{
			InitIdentity();
		}

		public Matrix4(Matrix4 source)
		{
			CopyValuesFrom(source);
		}

		/// <summary>Builds the matrix of an affine 3x4 matrix (axes and origin as rows).</summary>
		public Matrix4(Matrix34 source)
		{
			for (int r = 0; r < 4; r++)
			{
				for (int c = 0; c < 3; c++)
				{
					m[r * 4 + c] = source[r, c];
				}
			}
			m[15] = 1;
		}

		/// <summary>
		/// Takes the values in the usual column-vector notation (row i of the arguments is the i-th
		/// output coordinate, the fourth column the translation) and stores them transposed.
		/// </summary>
		public Matrix4(double m00, double m01, double m02, double m03,
			double m10, double m11, double m12, double m13,
			double m20, double m21, double m22, double m23,
			double m30, double m31, double m32, double m33)
		{
			double[] v = { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };
			for (int r = 0; r < 4; r++)
			{
				for (int c = 0; c < 4; c++)
				{
					m[c * 4 + r] = v[r * 4 + c];
				}
			}
		}

		/// <summary>Takes 16 values in storage order, as OpenGL's glGetDoublev gives them.</summary>
		public Matrix4(double[] values)
		{
			Array.Copy(values, m, 16);
		}

		public double this[int row, int col]
		{
			get { return m[row * 4 + col]; }
			set { m[row * 4 + col] = value; }
		}

		/// <summary>The value at flat index 0..15 (row * 4 + col), the order of AsArray.</summary>
		public double this[int index]
		{
			get { return m[index]; }
			set { m[index] = value; }
		}

		/// <summary>The 16 values row by row, as OpenGL reads a column-vector matrix.</summary>
		public double[] AsArray
		{
			get { return (double[])m.Clone(); }
		}

		public Vector3 Origin
		{
			get { return new Vector3(m[12], m[13], m[14]); }
		}

		public Vector3 XAxis { get { return new Vector3(m[0], m[1], m[2]); } }
		public Vector3 YAxis { get { return new Vector3(m[4], m[5], m[6]); } }
		public Vector3 ZAxis { get { return new Vector3(m[8], m[9], m[10]); } }

		public object Clone()
		{
			return new Matrix4(this);
		}

		public void CopyValuesFrom(Matrix4 source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			Array.Copy(source.m, m, 16);
		}

		/// <summary>Takes over the affine matrix (the w column of a plain affine matrix).</summary>
		public void CopyValuesFrom(Matrix34 source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}
			CopyValuesFrom(new Matrix4(source));
		}

		/// <summary>The point transformed by the matrix (see MultPoint).</summary>
		public static Vector3 operator *(Matrix4 a, Vector3 v)
		{
			return a.MultPoint(v);
		}

		public void InitIdentity()
		{
			Array.Clear(m, 0, 16);
			m[0] = m[5] = m[10] = m[15] = 1;
		}

		public void InitTranslated(double dx, double dy, double dz)
		{
			InitIdentity();
			m[12] = dx;
			m[13] = dy;
			m[14] = dz;
		}

		public void InitScaled(double sx, double sy, double sz)
		{
			InitIdentity();
			m[0] = sx;
			m[5] = sy;
			m[10] = sz;
		}

		public void InitXRotated(double angle)
		{
			InitAxisRotated(Vector3.unitX, angle);
		}

		public void InitYRotated(double angle)
		{
			InitAxisRotated(Vector3.unitY, angle);
		}

		public void InitZRotated(double angle)
		{
			InitAxisRotated(Vector3.unitZ, angle);
		}

		/// <summary>Counter-clockwise rotation (right hand) about an axis through the origin.</summary>
		public void InitAxisRotated(Vector3 axis, double angle)
		{
			InitAxisRotated(axis, Math.Sin(angle), Math.Cos(angle));
		}

		private void InitAxisRotated(Vector3 axis, double s, double c)
		{
			Vector3 a = axis.Normalized();
			double t = 1 - c;
			InitIdentity();
			// Row-vector form: the transpose of the usual Rodrigues matrix.
			m[0] = t * a.x * a.x + c; m[1] = t * a.x * a.y + s * a.z; m[2] = t * a.x * a.z - s * a.y;
			m[4] = t * a.x * a.y - s * a.z; m[5] = t * a.y * a.y + c; m[6] = t * a.y * a.z + s * a.x;
			m[8] = t * a.x * a.z + s * a.y; m[9] = t * a.y * a.z - s * a.x; m[10] = t * a.z * a.z + c;
		}

		/// <summary>The shortest rotation that turns the given axis onto normal.</summary>
		public void InitNormalRotated(Util.AxisType axis, Vector3 normal)
		{
			Vector3 from = axis == Util.AxisType.XAxis ? Vector3.unitX : axis == Util.AxisType.YAxis ? Vector3.unitY : Vector3.unitZ;
			Vector3 to = normal.Normalized();
			Vector3 c = Vector3.CrossProduct(from, to);
			double cos = Vector3.DotProduct(from, to);
			if (c.Length > Util.EpsDefault)
			{
				InitAxisRotated(c, c.Length, cos);
			}
			else if (cos < 0)
			{
				InitAxisRotated(axis == Util.AxisType.XAxis ? Vector3.unitZ : Vector3.unitX, Math.PI);
			}
			else
			{
				InitIdentity();
			}
		}

		/// <summary>Mirrors on the plane through center whose normal is the axis (as the mirror events' Axis is read).</summary>
		public void InitMirrored(Vector3 center, Vector3 axis)
		{
			Vector3 n = new Vector3(axis);
			if (n.Length < Util.EpsDefault)
			{
				n = new Vector3(Vector3.unitX);
			}
			InitMirrored(new Plane(n.Normalized(), center));
		}

		/// <summary>Mirrors on the plane: p' = 2 * Project(p) - p.</summary>
		public void InitMirrored(Plane plane)
		{
			Vector3 n = plane.Normal.Normalized();
			Vector3 o = plane.Project(new Vector3());
			double[] nv = { n.x, n.y, n.z };
			InitIdentity();
			for (int r = 0; r < 3; r++)
			{
				for (int c = 0; c < 3; c++)
				{
					m[r * 4 + c] -= 2 * nv[r] * nv[c];
				}
			}
			double d = 2 * Vector3.DotProduct(o, n);
			m[12] = d * n.x;
			m[13] = d * n.y;
			m[14] = d * n.z;
		}

		/// <summary>Sets the matrix to the system with the given origin and axes (local to world).</summary>
		public void SetCoordinateSystem(Vector3 origin, Vector3 xAxis, Vector3 yAxis, Vector3 zAxis)
		{
			InitIdentity();
			Vector3[] rows = { xAxis, yAxis, zAxis, origin };
			for (int r = 0; r < 4; r++)
			{
				m[r * 4] = rows[r].x;
				m[r * 4 + 1] = rows[r].y;
				m[r * 4 + 2] = rows[r].z;
			}
		}

		/// <summary>this = this * mat: mat is applied after this.</summary>
		public void PostConcat(Matrix4 mat)
		{
			Array.Copy(Multiply(this, mat).m, m, 16);
		}

		/// <summary>this = mat * this: mat is applied before this.</summary>
		public void PreConcat(Matrix4 mat)
		{
			Array.Copy(Multiply(mat, this).m, m, 16);
		}

		public void PostTranslate(Vector3 v)
		{
			PostConcat(Translation(v.x, v.y, v.z));
		}

		public void PreTranslate(Vector3 v)
		{
			PreConcat(Translation(v.x, v.y, v.z));
		}

		public Matrix4 Transposed()
		{
			Matrix4 t = new Matrix4();
			for (int r = 0; r < 4; r++)
			{
				for (int c = 0; c < 4; c++)
				{
					t.m[c * 4 + r] = m[r * 4 + c];
				}
			}
			return t;
		}

		/// <summary>
		/// Inverse by Gauss-Jordan elimination with partial pivoting; a singular matrix throws.
		/// </summary>
		public Matrix4 Inverse()
		{
			double[] a = (double[])m.Clone();
			Matrix4 inv = new Matrix4();
			double[] b = inv.m;
			for (int col = 0; col < 4; col++)
			{
				int pivot = col;
				for (int r = col + 1; r < 4; r++)
				{
					if (Math.Abs(a[r * 4 + col]) > Math.Abs(a[pivot * 4 + col]))
					{
						pivot = r;
					}
				}
				if (Math.Abs(a[pivot * 4 + col]) < 1e-300)
				{
					throw new BaseInvalidOperationException("Matrix4.Inverse: the matrix is singular.");
				}
				for (int c = 0; c < 4; c++)
				{
					double t = a[col * 4 + c]; a[col * 4 + c] = a[pivot * 4 + c]; a[pivot * 4 + c] = t;
					t = b[col * 4 + c]; b[col * 4 + c] = b[pivot * 4 + c]; b[pivot * 4 + c] = t;
				}
				double p = a[col * 4 + col];
				for (int c = 0; c < 4; c++)
				{
					a[col * 4 + c] /= p;
					b[col * 4 + c] /= p;
				}
				for (int r = 0; r < 4; r++)
				{
					if (r == col)
					{
						continue;
					}
					double f = a[r * 4 + col];
					for (int c = 0; c < 4; c++)
					{
						a[r * 4 + c] -= f * a[col * 4 + c];
						b[r * 4 + c] -= f * b[col * 4 + c];
					}
				}
			}
			return inv;
		}

		/// <summary>The affine part as a 3x4 matrix (w column dropped).</summary>
		public Matrix34 GetMatrix34()
		{
			return new Matrix34(m[0], m[1], m[2], m[4], m[5], m[6], m[8], m[9], m[10], m[12], m[13], m[14]);
		}

		public Vector3 MultPoint(Vector3 v)
		{
			return v.Transformed(this);
		}

		public bool NearEqual(Matrix4 mat)
		{
			return NearEqual(mat, Util.EpsDefault);
		}

		public bool NearEqual(Matrix4 mat, double tolerance)
		{
			if (mat == null)
			{
				return false;
			}
			for (int i = 0; i < 16; i++)
			{
				if (Math.Abs(m[i] - mat.m[i]) > tolerance)
				{
					return false;
				}
			}
			return true;
		}

		public static Matrix4 operator *(Matrix4 a, Matrix4 b)
		{
			return Multiply(a, b);
		}

		public static Matrix4 Multiply(Matrix4 a, Matrix4 b)
		{
			Matrix4 p = new Matrix4();
			for (int r = 0; r < 4; r++)
			{
				for (int c = 0; c < 4; c++)
				{
					double s = 0;
					for (int k = 0; k < 4; k++)
					{
						s += a.m[r * 4 + k] * b.m[k * 4 + c];
					}
					p.m[r * 4 + c] = s;
				}
			}
			return p;
		}

		/// <summary>Transforms a point by the matrix.</summary>
		public static Vector3 Multiply(Matrix4 mat, Vector3 v)
		{
			return v.Transformed(mat);
		}

		public static Matrix4 Translation(Vector3 translation)
		{
			return Translation(translation.x, translation.y, translation.z);
		}

		public static Matrix4 Translation(double dx, double dy, double dz)
		{
			Matrix4 t = new Matrix4();
			t.InitTranslated(dx, dy, dz);
			return t;
		}

		public static Matrix4 Scaling(double sx, double sy, double sz)
		{
			Matrix4 t = new Matrix4();
			t.InitScaled(sx, sy, sz);
			return t;
		}

		// RotationX/Y/Z turn clockwise seen from the axis tip (Plane.CreateInverseMatrix and the
		// callers that turn to world with the negative angle rely on it), unlike InitAxisRotated.
		public static Matrix4 RotationX(double angle) { return RotationX(Math.Cos(angle), Math.Sin(angle)); }
		public static Matrix4 RotationY(double angle) { return RotationY(Math.Cos(angle), Math.Sin(angle)); }
		public static Matrix4 RotationZ(double angle) { return RotationZ(Math.Cos(angle), Math.Sin(angle)); }

		public static Matrix4 RotationX(double cos, double sin)
		{
			Matrix4 t = new Matrix4();
			t.InitAxisRotated(Vector3.unitX, -sin, cos);
			return t;
		}

		public static Matrix4 RotationY(double cos, double sin)
		{
			Matrix4 t = new Matrix4();
			t.InitAxisRotated(Vector3.unitY, -sin, cos);
			return t;
		}

		public static Matrix4 RotationZ(double cos, double sin)
		{
			Matrix4 t = new Matrix4();
			t.InitAxisRotated(Vector3.unitZ, -sin, cos);
			return t;
		}

		/// <summary>Rotation about the axis through center.</summary>
		public static Matrix4 Rotation(Vector3 center, Vector3 axis, double angle)
		{
			return Rotation(center, axis, Math.Sin(angle), Math.Cos(angle));
		}

		public static Matrix4 Rotation(Vector3 center, Vector3 axis, double sinAngle, double cosAngle)
		{
			Matrix4 r = new Matrix4();
			r.InitAxisRotated(axis, sinAngle, cosAngle);
			return Translation(-center.x, -center.y, -center.z) * r * Translation(center.x, center.y, center.z);
		}

		public static Matrix4 Mirror(Plane plane)
		{
			Matrix4 t = new Matrix4();
			t.InitMirrored(plane);
			return t;
		}

		/// <summary>
		/// Splits an affine matrix into scale, translation, skew (xy, xz, yz shear) and rotation
		/// angles about x, y and z applied in that order; false for a singular matrix.
		/// </summary>
		public static bool Decompose(Matrix4 mat, Vector3 scale, Vector3 trans, Vector3 skew, Vector3 rotate)
		{
			if (mat == null || Math.Abs(mat[3, 3]) < Util.EpsDefault)
			{
				return false;
			}
			double w = mat[3, 3];
			trans.x = mat[3, 0] / w;
			trans.y = mat[3, 1] / w;
			trans.z = mat[3, 2] / w;
			Vector3 r0 = new Vector3(mat[0, 0], mat[0, 1], mat[0, 2]) / w;
			Vector3 r1 = new Vector3(mat[1, 0], mat[1, 1], mat[1, 2]) / w;
			Vector3 r2 = new Vector3(mat[2, 0], mat[2, 1], mat[2, 2]) / w;
			// Gram-Schmidt as in the classic unmatrix: scale, then shear, of each row in turn.
			scale.x = r0.Length;
			if (scale.x < Util.EpsDefault)
			{
				return false;
			}
			r0 = r0 / scale.x;
			skew.x = Vector3.DotProduct(r0, r1);
			r1 = r1 - r0 * skew.x;
			scale.y = r1.Length;
			if (scale.y < Util.EpsDefault)
			{
				return false;
			}
			r1 = r1 / scale.y;
			skew.x /= scale.y;
			skew.y = Vector3.DotProduct(r0, r2);
			r2 = r2 - r0 * skew.y;
			skew.z = Vector3.DotProduct(r1, r2);
			r2 = r2 - r1 * skew.z;
			scale.z = r2.Length;
			if (scale.z < Util.EpsDefault)
			{
				return false;
			}
			r2 = r2 / scale.z;
			skew.y /= scale.z;
			skew.z /= scale.z;
			if (Vector3.DotProduct(r0, Vector3.CrossProduct(r1, r2)) < 0)
			{
				scale.x = -scale.x; scale.y = -scale.y; scale.z = -scale.z;
				r0 = -r0; r1 = -r1; r2 = -r2;
			}
			// R = Rx * Ry * Rz in row-vector form; r0[2] = -sin(ry).
			rotate.y = Math.Asin(Math.Max(-1, Math.Min(1, -r0.z)));
			if (Math.Abs(Math.Cos(rotate.y)) > Util.EpsDefault)
			{
				rotate.x = Math.Atan2(r1.z, r2.z);
				rotate.z = Math.Atan2(r0.y, r0.x);
			}
			else
			{
				rotate.x = Math.Atan2(-r2.y, r1.y);
				rotate.z = 0;
			}
			return true;
		}

		public override string ToString()
		{
			return string.Join(" ", Array.ConvertAll(m, v => v.ToString(System.Globalization.CultureInfo.InvariantCulture)));
		}
	}
}
