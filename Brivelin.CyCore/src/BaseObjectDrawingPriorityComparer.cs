/*
 * Sorts BaseObject instances through the non-generic IComparer by DrawingPriority, lower priority
 * first. An argument that is not a BaseObject, including null, is logged and rejected with
 * BaseArgumentException.
 */
using System.Collections;

using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore
{
	public class BaseObjectDrawingPriorityComparer : IComparer
	{
		public int Compare( object obj1 , object obj2)
		{
			if ( ! ( obj1 is BaseObject))
			{
				Logging.Log(this, "Compare", "The objects to compare must be of type 'BaseObject'", LoggingType.ERROR);
				throw new BaseArgumentException("The objects to compare must be of type 'BaseObject'");
			}
			if ( ! ( obj2 is BaseObject))
			{
				Logging.Log(this, "Compare", "The objects to compare must be of type 'BaseObject'", LoggingType.ERROR);
				throw new BaseArgumentException("The objects to compare must be of type 'BaseObject'");
			}

			BaseObject o1 = obj1 as BaseObject;
			BaseObject o2 = obj2 as BaseObject;
			if (o1.DrawingPriority < o2.DrawingPriority)
				return -1;
			else if (o1.DrawingPriority > o2.DrawingPriority)
				return 1;
			// When priorities are equal, the original objects go to Comparer.Default, so their
			// relative order then depends on how that comparer handles BaseObject.
			return Comparer.Default.Compare(obj1, obj2);
		}
	}
}
