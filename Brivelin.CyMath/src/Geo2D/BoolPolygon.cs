using System;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Geo2D
{
	/// <summary>
	/// A polygon set for performing boolean (clipping) operations.
	/// </summary>
	internal class BoolPolygon
	{
		/// <summary>
		/// 多边形是否为简单多边形, i.e., 是否只有一个轮廓, 不能再添加轮廓.
		/// </summary>
		private bool isSimple;

		/// <summary>
		/// 简单多边形是否参与运算
		/// </summary>
		private bool simpleContributes;

		/// <summary>
		/// 每个多边形轮廓的属性
		/// </summary>
		private System.Collections.ArrayList contourInfos;

		/// <summary>
		/// 多边形轮廓线. 其中Poly2Ex::Contours[0]为外边的轮廓, Poly2Ex::Contours[1]...为外边轮廓的孔洞
		/// </summary>
		private Poly2Ex contours;

		/// <summary>
		/// Constructs a polygon set.
		/// </summary>
		public BoolPolygon() : this(false) { }

		/// <summary>
		/// Wraps the given Poly2Ex without copying, so later changes through either reference are
		/// shared. Every contour starts as contributing and not a hole.
		/// </summary>
		public BoolPolygon(Poly2Ex poly)
		{
			if (poly == null)
				throw new BaseArgumentNullException("poly");

			isSimple = false;
			simpleContributes = false;
			contourInfos = new System.Collections.ArrayList();
			contours = poly;

			// One info per existing contour keeps contourInfos aligned with the contour indices.
			for (int i = 0; i < poly.ContourCount; ++i)
				contourInfos.Add(new ContourInfo());
		}

		public BoolPolygon(Poly2List polyList)
		{
			if (polyList == null)
				throw new BaseArgumentNullException("polyList");

			isSimple = false;
			simpleContributes = false;
			contourInfos = new System.Collections.ArrayList();
			// Each contour starts as contributing and not a hole.
			contours = new Poly2Ex(polyList);

			for (int i = 0; i < contours.ContourCount; ++i)
				contourInfos.Add(new ContourInfo());
		}

		/// <summary>
		/// Internal constructor to build a simple polygon.
		/// </summary>
		/// <param name="isSimple"></param>
		internal BoolPolygon(bool isSimple)
		{
			this.isSimple = isSimple;
			// A simple polygon contributes by default; a general one starts with no contours.
			simpleContributes = isSimple;
			contourInfos = new System.Collections.ArrayList();
			contours = new Poly2Ex();
		}

		/// <summary>
		/// 判断一个多边形是不是为空, i.e., 没有任何轮廓
		/// </summary>
		public bool Empty { get { return contours.ContourCount == 0; } }

		/// <summary>
		/// 返回多边形的边框; 如果有多于一个轮廓, 则返回null
		/// </summary>
		public BBox2 Bounds
		{
			get
			{
				// No contours gives a default box rather than null.
				if (contours.ContourCount == 0)
					return new BBox2();
				else if (contours.ContourCount == 1)
				{
					Poly2 poly = GetInnerPoly(0);
					return poly.GetBBox();
				}

				// Two or more contours give null, not a combined box; callers must test for null
				// before use.
				return null;
			}
		}

		/// <summary>
		/// Gets the number of inner polys.
		/// </summary>
		public int NumInnerPoly { get { return contours.ContourCount; } }

		/// <summary>
		/// 返回第一个轮廓的结点数
		/// </summary>
		public int NumPoints { get { return contours.Contours[0].PointCount; } }

		/// <summary>
		/// 多边形是否为简单多边形, i.e., 是否只有一个轮廓, 不能再添加轮廓.
		/// </summary>
		public bool IsSimple { get { return isSimple; } }

		/// <summary>
		/// Gets a value indicating the inner poly is a hole.
		/// </summary>
		/// <param name="innerPolyIndex"></param>
		/// <returns></returns>
		public bool IsHole(int innerPolyIndex) { return ((ContourInfo)contourInfos[innerPolyIndex]).IsHole; }

		/// <summary>
		/// Sets a flag to indicate whether the inner poly is a hole.
		/// </summary>
		/// <param name="subPolyIndex"></param>
		/// <param name="isHoleValue"></param>
		public void IsHole(int subPolyIndex, bool isHoleValue) { ((ContourInfo)contourInfos[subPolyIndex]).IsHole = isHoleValue; }

		/// <summary>
		/// 清除多边形
		/// </summary>
		public void Clear()
		{
			// Contours and their infos are cleared together so index i in each keeps referring to
			// the same contour.
			contours.Contours.Clear();
			contourInfos.Clear();
		}

		/// <summary>
		/// 添加一个结点
		/// </summary>
		/// <param name="x">结点的x坐标</param>
		/// <param name="y">结点的y坐标</param>
		public void Add(double x, double y) { Add(new Vector2(x, y)); }

		/// <summary>
		/// 添加一个结点
		/// </summary>
		/// <param name="p">坐标</param>
		public void Add(Vector2 p)
		{
			// Point adds always go to contour 0 and never check isSimple, so a simple polygon is
			// built point by point.
			if (contours.ContourCount == 0)
			{
				Poly2 poly = new Poly2();
				poly.Points.Add(p);  // create a degenerate that is just this one point
				poly.Points.Add(p);
				poly.Points.Add(p);
				contours.AddContour(poly);
				contourInfos.Add(new ContourInfo());
			}
			else
			{
				// A first Add creates one contour holding the point three times. Later Adds
				// overwrite those repeated slots first, so after three Adds the contour holds
				// exactly the three points given; further points are appended.
				if (contours.Contours[0].Points[0] == contours.Contours[0].Points[1])  // if our degenerate is still there remove it
					contours.Contours[0].Points[1] = p;
				// Runs only when slot 1 was not just overwritten, so the second Add fills slot 1
				// and the third Add replaces slot 2.
				else if (contours.Contours[0].Points[0] == contours.Contours[0].Points[2])
					contours.Contours[0].Points[2] = p;
				else
					contours.Contours[0].Points.Add(p);
			}
		}

		/// <summary>
		/// 添加一个多边形线
		/// </summary>
		/// <param name="p">多边形轮廓</param>
		public void Add(Poly2 p)
		{
			// A simple polygon holds a single contour, so adding a whole contour is refused.
			if (isSimple)
			{
				throw new System.SystemException("Cannot add poly to a simple poly.");
			}
			contours.AddContour(p);
			contourInfos.Add(new ContourInfo());
		}

		/// <summary>
		/// Gets a polygon contour by index.
		/// </summary>
		/// <param name="polyIndex"></param>
		/// <returns></returns>
		public Poly2 GetInnerPoly(int polyIndex) { return contours.Contours[polyIndex]; }

		/// <summary>
		/// Gets the x-coordinate of a point of the first contour.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public double GetX(int index) { return contours.Contours[0].Points[index].x; }

		/// <summary>
		/// Gets the y-coordinate of a point of the first contour.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public double GetY(int index) { return contours.Contours[0].Points[index].y; }

		/// <summary>
		/// Gets a flag which indicates whether the polygon is contributing
		/// or not.
		/// </summary>
		/// <param name="polyIndex"></param>
		/// <returns></returns>
		public bool IsContributing(int polyIndex)
		{
			// A simple polygon answers with one shared flag for any index and ignores
			// contourInfos, which a simple polygon only fills through Add of points.
			if (isSimple)
				return simpleContributes;
			else
				return ((ContourInfo)contourInfos[polyIndex]).IsContributing;

		}

		/// <summary>
		/// Sets a flag which indicates whether the polygon is contributing or not.
		/// </summary>
		/// <param name="polyIndex"></param>
		/// <param name="contributes"></param>
		public void IsContributing(int polyIndex, bool contributes)
		{
			if (isSimple)
				simpleContributes = contributes;
			else
				((ContourInfo)contourInfos[polyIndex]).IsContributing = contributes;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is BoolPolygon))
				return false;

			BoolPolygon poly = (BoolPolygon)obj;
			// Two polygons are equal only when they wrap the very same Poly2Ex object, not equal
			// coordinates.
			if (!object.ReferenceEquals(contours, poly.contours))
				return false;

			return true;
		}

		/// <summary>
		/// Hashes the wrapped contour set so the hash agrees with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return contours.GetHashCode();
		}

		#region Operator methods

		/// <summary>
		/// Returns the internal contour set itself, so edits to the result change this polygon.
		/// </summary>
		public static implicit operator Poly2Ex(BoolPolygon poly)
		{
			return poly.contours;
		}

		public static implicit operator Poly2List(BoolPolygon poly)
		{
			return poly.contours.Contours;
		}

		/// <summary>
		/// Throws when there are no contours, since contour 0 is taken.
		/// </summary>
		public static explicit operator Poly2(BoolPolygon poly)
		{
			return poly.GetInnerPoly(0);
		}

		#endregion Operator methods

		public Poly2 this[int i] { get { return GetInnerPoly(i); } }

		private class ContourInfo
		{
			public bool	IsHole = false;
			public bool	IsContributing = true;
		}
    }
}
