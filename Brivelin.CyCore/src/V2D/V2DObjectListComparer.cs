/*
 * Used as a sort comparer for V2DObjectList instances. An argument of the wrong type, including
 * null, is logged as an error and then raises ArgumentException. An empty list compares as 0
 * against any list, whether empty or not. A non-empty list is ranked only by its object at index
 * 0, so the other items play no part.
 */
using System;
using System.Collections;

using Brivelin.PrilaZo;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore.V2D {
	/// <summary>
	/// Orders lists by the priority of the first object's owner. Equal priorities return 0.
	/// </summary>
	public class V2DObjectListComparer : IComparer {
		#region IComparer Members
		public int Compare(Object obj1, Object obj2) {
			if (!(obj1 is V2DObjectList)) {
				Brivelin.PrilaZo.Logging.Log(this, "Compare", "The objects to compare must be of type 'V2DObjectList'", LoggingType.Error);
				throw new ArgumentException("The objects to compare must be of type 'V2DObjectList'");
			}
			if (!(obj2 is V2DObjectList)) {
				CyUtil.Logging.Log(this, "Compare", "The objects to compare must be of type 'V2DObjectList'", LoggingType.Error);
				throw new ArgumentException("The objects to compare must be of type 'V2DObjectList'");
			}

			if ((obj1 as V2DObjectList).Count == 0 || (obj2 as V2DObjectList).Count == 0) {
				return 0;
			}

			V2DObject v2dObject1 = ((V2DObjectList)obj1)[0];
			V2DObject v2dObject2 = ((V2DObjectList)obj2)[0];

			// Both first objects need an owner. For example, owner priorities 2 and 5 give -1, so
			// the list with priority 2 sorts first.
			BaseObject owner1 = v2dObject1.Owner;
			BaseObject owner2 = v2dObject2.Owner;

			if (owner1.DrawingPriority < owner2.DrawingPriority) {
				return -1;
			}
			if (owner1.DrawingPriority > owner2.DrawingPriority) {
				return +1;
			}

			return 0;
		}
		#endregion IComparer Members
	}
}
