/*
 * Orders V2DObject instances by the DrawingPriority of their owners, lowest first, and gives 0 for
 * equal priorities. Any argument that is not a V2DObject, including null, raises
 * BaseArgumentException.
 */
using System.Collections;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.V2D
{
    public class V2DObjectComparer : IComparer
    {
		#region IComparer Members
        public int Compare(object obj1, object obj2)
        {
            if (!(obj1 is V2DObject))
            {
                throw new BaseArgumentException("The objects to compare must be of type 'V2DObject'.", "obj1");
            }
            if (!(obj2 is V2DObject))
            {
                throw new BaseArgumentException("The objects to compare must be of type 'V2DObject'.", "obj2");
            }

            // The priorities are read directly from Owner, so both objects need an owner.
            BaseObject owner1 = (obj1 as V2DObject).Owner;
            BaseObject owner2 = (obj2 as V2DObject).Owner;

            if (owner1.DrawingPriority < owner2.DrawingPriority)
            {
                return -1;
            }
            if (owner1.DrawingPriority > owner2.DrawingPriority)
            {
                return +1;
            }

            return 0;
        }
		#endregion IComparer Members
    }
}
