using System;

namespace Brivelin.CyNcStruct
{
    public partial class NcBaseObj
    {
        /// <summary>
        /// Builds the object's local matrix (placement in its parent) from its computed
        /// movements; nodes add their reference page on top.
        /// </summary>
        internal virtual void ComputeBaseObj()
        {
            ComputeLocalMatrix();
        }

        /// <summary>
        /// Whether the object stands for the same thing as another one in the sense of the
        /// parts list (nodes compare their marked attributes); plain objects always are.
        /// </summary>
        internal virtual bool IsEqualTo(NcBaseObj objToCompare)
        {
            return CompareBaseObj(objToCompare);
        }

        /// <summary>
        /// Whether <paramref name="x"/> is a copy of this object: same type, same parameter
        /// values and same movements, each within <paramref name="epsilon"/>.
        /// </summary>
        internal virtual bool IsCopyOf(NcBaseObj x, double epsilon)
        {
            return x != null && x.GetType() == GetType() &&
                CompareBaseObj(x, epsilon) && CompareMovements(x, epsilon);
        }
    }
}
