/*
 * Axis-locking constraint that copies the selected coordinates of the tool's LastCurrentPoint into
 * the point being constrained; Reset changes which axes are locked.
 */
namespace Brivelin.CyCore.Tools
{
	/// <summary>
	/// Locks chosen axes of a picked point to the tool's LastCurrentPoint coordinates.
	/// </summary>
	public class ToolConstraintAxis : ToolConstraint
	{
		private bool disableXAxis;
		private bool disableYAxis;
		private bool disableZAxis;

		public ToolConstraintAxis(bool disableXAxis, bool disableYAxis, bool disableZAxis)
		{
			this.disableXAxis = disableXAxis;
			this.disableYAxis = disableYAxis;
			this.disableZAxis = disableZAxis;
		}

		#region IToolConstraint Members

		public override bool ConstrainPoint(Tool tool, ref Brivelin.CyMath.Vector3 point)
		{
			// The point is changed in place, and the result tells whether any axis is locked, e.g.
			// with only Z locked and LastCurrentPoint.z 3, (1,2,7) becomes (1,2,3) and true is
			// returned; a null point returns false.
			if (point != null)
			{
				if (disableXAxis)
				{
					point.x = tool.LastCurrentPoint.x;
				}
				if (disableYAxis)
				{
					point.y = tool.LastCurrentPoint.y;
				}
				if (disableZAxis)
				{
					point.z = tool.LastCurrentPoint.z;
				}
				return disableXAxis || disableYAxis || disableZAxis;
			}
			return false;
		}

		public void Reset(bool disableX, bool disableY, bool disableZ)
		{
			disableXAxis = disableX;
			disableYAxis = disableY;
			disableZAxis = disableZ;
		}

		#endregion IToolConstraint Members
	}
}
