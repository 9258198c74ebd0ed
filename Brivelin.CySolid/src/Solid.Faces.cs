using System;
using Brivelin.PrilaZo;
using Brivelin.CyOpenSolid;

namespace Brivelin.CySolid
{
    public partial class Solid
    {
        /// <summary>
        /// The faces of the external solid as the kernel gives them (an empty array for an empty
        /// solid), for the CSG face information.
        /// </summary>
        internal Face[] GetExternalFaces()
        {
            if (solid == IntPtr.Zero)
            {
                throw new InvalidSolidException("External solid is null.");
            }
            return Adapter.GetGeometry(solid) ?? new Face[0];
        }
    }
}
