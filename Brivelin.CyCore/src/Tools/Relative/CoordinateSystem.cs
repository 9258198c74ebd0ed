using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyCore.Tools.Relative
{
	/// <summary>
	/// The axes of a local coordinate system, drawn by the relative point cursor: three lines from
	/// the origin along X, Y and Z, placed by a matrix.
	/// </summary>
	public class CoordinateSystem
	{
		/// <summary>The X, Y and Z axis, each <paramref name="length"/> long, transformed by <paramref name="matrix"/>.</summary>
		public Line3List GetAllLines(Matrix34 matrix, double length)
		{
			Vector3 origin = matrix.MultPoint(0.0, 0.0, 0.0);
			Line3List lines = new Line3List();
			lines.Add(new Line3(origin, matrix.MultPoint(length, 0.0, 0.0)));
			lines.Add(new Line3(new Vector3(origin), matrix.MultPoint(0.0, length, 0.0)));
			lines.Add(new Line3(new Vector3(origin), matrix.MultPoint(0.0, 0.0, length)));
			return lines;
		}

		/// <summary>The X axis of unit length with an arrow head, placed by <paramref name="matrix"/>.</summary>
		public Line3[] GetArrowX(Matrix34 matrix)
		{
			return Place(matrix, 0, 0, 1, 0, 1, 0, 0.85, 0.05, 1, 0, 0.85, -0.05);
		}

		/// <summary>The Y axis of unit length with an arrow head, placed by <paramref name="matrix"/>.</summary>
		public Line3[] GetArrowY(Matrix34 matrix)
		{
			return Place(matrix, 0, 0, 0, 1, 0, 1, 0.05, 0.85, 0, 1, -0.05, 0.85);
		}

		/// <summary>The letter X beside the tip of the X axis.</summary>
		public Line3[] GetLetterX(Matrix34 matrix)
		{
			return Place(matrix, 1.05, -0.05, 1.15, 0.05, 1.05, 0.05, 1.15, -0.05);
		}

		/// <summary>The letter Y beside the tip of the Y axis.</summary>
		public Line3[] GetLetterY(Matrix34 matrix)
		{
			return Place(matrix, -0.05, 1.2, 0, 1.125, 0.05, 1.2, 0, 1.125, 0, 1.125, 0, 1.05);
		}

		/// <summary>Lines given as x1, y1, x2, y2 in the local XY plane, transformed by the matrix.</summary>
		private static Line3[] Place(Matrix34 matrix, params double[] xy)
		{
			Line3[] lines = new Line3[xy.Length / 4];
			for (int i = 0; i < lines.Length; i++)
			{
				lines[i] = new Line3(matrix.MultPoint(xy[4 * i], xy[4 * i + 1], 0.0), matrix.MultPoint(xy[4 * i + 2], xy[4 * i + 3], 0.0));
			}
			return lines;
		}
	}
}
