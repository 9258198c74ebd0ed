using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Tools {
	/// <summary>
	/// A tool constraint to make a tool snap to polygon lines.
	/// </summary>
	public class ToolConstraintPoly : ToolConstraint {
		#region Fields

		private Poly3 constraintPoly;
		/// <summary>
		/// Stays -1 until a point is first constrained, then keeps its last value even when later
		/// calls find nothing.
		/// </summary>
		private Int32 lineIndex = -1;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of this class.
		/// </summary>
		/// <param name="constraintPoly">The polygon the tool will follow its lines.</param>
		public ToolConstraintPoly(Poly3 constraintPoly) {
			if (constraintPoly == null)
				throw new BaseArgumentNullException("constraintPoly");

			this.constraintPoly = constraintPoly;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Constrains the given point to this tool, i.e. the polygon.
		/// </summary>
		/// <param name="tool">The calling tool.</param>
		/// <param name="point">Input: unconstrained input point. Output: constrained output point.</param>
		/// <returns>Returns true if constraining has happened.</returns>
		public override bool ConstrainPoint(Tool tool, ref Vector3 point) {
			if (point != null) {
				Vector3 projectedPoint = null;
				double nearestDistance = double.MaxValue;

				// search through all lines for the nearest one to the given point
				for (Int32 p = 1; p < this.constraintPoly.PointCount; p++) {
					Line3 line = new Line3(this.constraintPoly.Points[p - 1], this.constraintPoly.Points[p]);
					Vector3 pp = line.Project(point);

					// if projected point is out of line segment, put it to the near endpoint
					if (!line.OnLineSegment(pp)) {
						// Equal distances to both ends take p2.
						if (pp.GetDistanceTo(line.p1) < pp.GetDistanceTo(line.p2))
							pp = line.p1;
						else
							pp = line.p2;
					}

					double dist = pp.GetDistanceTo(point);
					if (dist < nearestDistance) {
						nearestDistance = dist;
						projectedPoint = pp;
						this.lineIndex = p - 1;
					}
				}

				// for polygons, search the line from last to first point too
				if (this.constraintPoly.Closed) {
					// The closing edge runs from the last point to the first. Its index is
					// PointCount - 1, the last point's index.
					Line3 line = new Line3(this.constraintPoly.Points[this.constraintPoly.PointCount - 1], this.constraintPoly.Points[0]);
					Vector3 pp = line.Project(point);

					// if projected point is out of line segment, put it to the near endpoint
					if (!line.OnLineSegment(pp)) {
						if (pp.GetDistanceTo(line.p1) < pp.GetDistanceTo(line.p2))
							pp = line.p1;
						else
							pp = line.p2;
					}

					double dist = pp.GetDistanceTo(point);
					if (dist < nearestDistance) {
						nearestDistance = dist;
						projectedPoint = pp;
						this.lineIndex = this.constraintPoly.PointCount - 1;
					}
				}

				// if something found, set output point
				if (projectedPoint != null) {
					point = projectedPoint;
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the index inside the polygon of the starting point of
		/// the nearest line that the last constrained point was on.
		/// </summary>
		public Int32 LineIndex {
			get { return this.lineIndex; }
		}

		#endregion
	}
}
