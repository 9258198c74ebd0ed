using System.Collections;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Collections
{
	/// <summary>
	/// Arguments comparer class
	/// </summary>
	public class VectorDistanceComparer : IComparer
	{
		// A fixed reference point, distance to all points will be computed from it
		private readonly Vector2 _referencePoint;

		/// <summary>
		/// Custom comparer class constructor.
		/// </summary>
		public VectorDistanceComparer(Vector2 refPoint)
		{
			// Every Compare call measures both points from this point again; no distances are
			// cached.
			_referencePoint = refPoint;
		}

		/// <summary>
		/// Compares two Vector2 objects by their distance to the reference point.
		/// </summary>
		public int Compare(object obj1, object obj2)
		{
			// Correct type validation
			if ((obj1 is Vector2) == false)
			{
				// A null argument also fails the type test, so null throws here as well.
				Logging.Log(this, "Compare", "The objects to compare must be of type 'Vector2'", LoggingType.Error);
				throw new BaseArgumentException("The objects to compare must be of type 'Vector2'");
			}
			if ((obj2 is Vector2) == false)
			{
				Logging.Log(this, "Compare", "The objects to compare must be of type 'Vector2'", LoggingType.Error);
				throw new BaseArgumentException("The objects to compare must be of type 'Vector2'");
			}

			// Correct type validation
			if ((obj1 is Vector2) && (obj2 is Vector2))
			{
				// Get candidate objects
				Vector2 value1 = (obj1 as Vector2);

				// Get value 1 distance
				double distance1 = _referencePoint.GetDistanceTo(value1);

				// Get candidate objects
				Vector2 value2 = (obj2 as Vector2);

				// Get value 2 distance
				double distance2 = _referencePoint.GetDistanceTo(value2);

				// Compare
				if (Util.NearEqual(distance1, distance2)) return 0;
				// Distances that Util.NearEqual accepts already returned 0 above, so these two
				// tests only order clearly different distances.
				if (distance1 < distance2) return -1;
				if (distance1 > distance2) return 1;
			}
			return 0;
		}
	}
}
