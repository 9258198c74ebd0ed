using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;

namespace FenviVan.MelvaTix.Elements.Common
{
    /// <summary>
    /// A node with 2 or more beamAXs.
    /// </summary>
    public class SystemAxisNode
    {
        public Vector3 nodeVector;

        /// <summary>
        /// Set of beamAXs related to this node.
        /// </summary>
        public List<RayXYZ> beamAxList = new List<RayXYZ>();

        /// <summary>
        /// Creates a new node.
        /// </summary>     
        /// <param name="vec"></param>
        /// <param name="ax1"></param>
        /// <param name="ax2"></param>
        public SystemAxisNode(Vector3 vec, RayXYZ ax1, RayXYZ ax2)
        {
            // A node always starts with exactly these two axes. Nulls are not checked, and more
            // axes may be added later through the public list.
            nodeVector = vec;

            beamAxList.Add(ax1);
            beamAxList.Add(ax2);
        }
    }
}
