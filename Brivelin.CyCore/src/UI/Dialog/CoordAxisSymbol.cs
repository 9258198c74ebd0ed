/*
 * Builds a fixed outline of two axis arrows with X and Y letters in the z = 0 plane once at
 * construction, then returns transformed copies of it through a caller's Matrix34. The Get methods
 * map the stored points without changing them, and GetAllLines optionally scales the matrix and
 * joins all four results, so its size argument sets the symbol's drawn length relative to
 * bigWidth.
 */
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.UI.Dialog
{
	/// <summary>
	/// 座標軸符號向量計算輔助物件。
	/// </summary>
	class CoordAxisSymbol
	{
		#region Fields (6) 

		/// <summary>
		/// Arrow outlines are stored as ordered polygon corners; the letters as ready-made
		/// segments.
		/// </summary>
		private List<Vector3> arrowXPoints = new List<Vector3>();
		private List<Vector3> arrowYPoints = new List<Vector3>();
		private List<Line3> letterXLines = new List<Line3>();
		private List<Line3> letterYLines = new List<Line3>();

		/// <summary>
		/// Arrow length and arrow thickness; BuildGeometry reads them only once, so later changes
		/// do not alter the stored outline.
		/// </summary>
		private double bigWidth = 1.0;
		private double smallWidth = 0.25;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// 初始化CoordAxisSymbol的實體。
		/// </summary>
		public CoordAxisSymbol()
		{
			BuildGeometry();
		}

		#endregion Constructors 

		#region Methods (6) 

		// Private Methods (1) 

		private void BuildGeometry()
		{
			double W_Big = bigWidth;
			double W_Small = smallWidth;
			double Z_Plane = 0;
			// With the defaults the X arrow runs (0,0), (0.875,0), (1,0.125), (0.875,0.25),
			// (0,0.25), a bar whose tip sits mid-height at x = 1; the Y arrow mirrors it across
			// the diagonal.
			arrowXPoints.Add(new Vector3(0, 0, Z_Plane));
			arrowXPoints.Add(new Vector3(W_Big - 0.5 * W_Small, 0, Z_Plane));
			arrowXPoints.Add(new Vector3(W_Big, 0.5 * W_Small, Z_Plane));
			arrowXPoints.Add(new Vector3(W_Big - 0.5 * W_Small, W_Small, Z_Plane));
			arrowXPoints.Add(new Vector3(0, W_Small, Z_Plane));
			arrowYPoints.Add(new Vector3(0, 0, Z_Plane));
			arrowYPoints.Add(new Vector3(W_Small, 0, Z_Plane));
			arrowYPoints.Add(new Vector3(W_Small, W_Big - 0.5 * W_Small, Z_Plane));
			arrowYPoints.Add(new Vector3(0.5 * W_Small, W_Big, Z_Plane));
			arrowYPoints.Add(new Vector3(0, W_Big - 0.5 * W_Small, Z_Plane));

			// Letter half-size is 0.1, so the X letter is centred at (1.25, 0.15) just past the
			// arrow tip, and the Y letter at (0.15, 1.25).
			double letter_size = 0.4 * W_Small;
			double xmin = W_Big + 2.5 * letter_size;
			double ymin = W_Small - letter_size;
			letterXLines.Add(new Line3(xmin - letter_size, ymin - letter_size, Z_Plane, xmin + letter_size, ymin + letter_size, Z_Plane));
			letterXLines.Add(new Line3(xmin - letter_size, ymin + letter_size, Z_Plane, xmin + letter_size, ymin - letter_size, Z_Plane));
			xmin = W_Small - letter_size;
			ymin = W_Big + 2.5 * letter_size;
			letterYLines.Add(new Line3(xmin - letter_size, ymin - letter_size, Z_Plane, xmin + letter_size, ymin + letter_size, Z_Plane));
			// This stroke stops at the letter centre, so one full diagonal plus this half stroke
			// form the Y.
			letterYLines.Add(new Line3(xmin - letter_size, ymin + letter_size, Z_Plane, xmin, ymin, Z_Plane));
		}

		// Public Methods (5) 

		/// <summary>
		/// 取得箭頭X座標線。
		/// </summary>
		/// <param name="m34"></param>
		/// <returns></returns>
		public Line3[] GetArrowX(Matrix34 m34)
		{
			Line3[] ls = new Line3[arrowXPoints.Count];//line3 數
			for (int iA = 0; iA < arrowXPoints.Count; iA++)
			{
				// The modulo closes the polygon: with 5 corners, the last segment joins corner 4
				// back to corner 0, giving 5 edges.
				ls[iA] = new Line3(m34.MultPoint(arrowXPoints[iA]), m34.MultPoint(arrowXPoints[(iA + 1) % arrowXPoints.Count]));
			}
			return ls;
		}

		/// <summary>
		/// 取得箭頭Y座標線。
		/// </summary>
		/// <param name="m34"></param>
		/// <returns></returns>
		public Line3[] GetArrowY(Matrix34 m34)
		{
			Line3[] ls = new Line3[arrowYPoints.Count];//line數
			for (int iA = 0; iA < arrowYPoints.Count; iA++)
			{
				ls[iA] = new Line3(m34.MultPoint(arrowYPoints[iA]), m34.MultPoint(arrowYPoints[(iA + 1) % arrowYPoints.Count]));
			}
			return ls;
		}

		/// <summary>
		/// 取得文字線。
		/// </summary>
		/// <param name="m34"></param>
		/// <returns></returns>
		public Line3[] GetLetterX(Matrix34 m34)
		{
			Line3[] l3s = new Line3[letterXLines.Count];//line3 數
			for (int iA = 0; iA < letterXLines.Count; iA++) // 線條
			{
				// Both ends are transformed separately into a new segment; the stored one is left
				// untouched.
				l3s[iA] = new Line3(m34.MultPoint(letterXLines[iA].p1), m34.MultPoint(letterXLines[iA].p2));
			}
			return l3s;
		}

		/// <summary>
		/// 取得文字線。
		/// </summary>
		/// <param name="m34"></param>
		/// <returns></returns>
		public Line3[] GetLetterY(Matrix34 m34)
		{
			Line3[] l3s = new Line3[letterYLines.Count];//line數
			for (int iA = 0; iA < letterYLines.Count; iA++) // 線條
			{
				l3s[iA] = new Line3(m34.MultPoint(letterYLines[iA].p1), m34.MultPoint(letterYLines[iA].p2));
			}
			return l3s;
		}

		/// <summary>
		/// 取得所有線條。
		/// </summary>
		/// <param name="m34"></param>
		/// <param name="size"></param>
		/// <returns></returns>
		public Line3List GetAllLines(Matrix34 m34, double size)
		{
			// A null matrix becomes a default Matrix34, and sizes at or below 1e-8, including zero
			// or negative, skip scaling.
			if (m34 == null)
				m34 = new Matrix34();
			if (size > 0.00000001)
				m34 = Matrix34.Scaling(size, size, size) * m34;
			Line3List l3s = new Line3List();

			Line3[] xzb = GetArrowX(m34);
			Line3[] xzw = GetLetterX(m34);
			Line3[] yzb = GetArrowY(m34);
			Line3[] yzw = GetLetterY(m34);

			// Output order is X arrow, Y arrow, X letter, Y letter, 14 segments with the default
			// geometry.
			foreach (Line3 l3l in xzb)
				l3s.Add(l3l);
			foreach (Line3 l3l in yzb)
				l3s.Add(l3l);

			foreach (Line3 l3l in xzw)
				l3s.Add(l3l);
			foreach (Line3 l3l in yzw)
				l3s.Add(l3l);
			return l3s;
		}
		#endregion Methods 

	}
}
