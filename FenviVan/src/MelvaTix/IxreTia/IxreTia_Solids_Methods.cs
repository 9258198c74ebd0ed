/*
 * Helpers for cutting roof timbers at roof edges. NcCorrectClippInfo turns a roof edge into an
 * upward-pointing axis and two cut planes built from the normals of the edge's parent and
 * neighbour surfaces, then moves each plane's point to just beside the edge on its own surface.
 * NcNodeEdgeRefs reads the begin and end edge references stored in the Tag chain of axes and
 * nodes, and NcTempClippInfo holds a pair of planes with two related objects.
 */
namespace FenviVan.MelvaTix.IxreTia
{
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyNcStruct;
    using Brivelin.CyNcStruct.Lib3D;
    using Brivelin.CyRoof;
    using Brivelin.PrilaZo;
    using System;

    internal class NcCorrectClippInfo
    {
        public Vector2 mSize;

        public NcCorrectClippInfo(Vector2 size)
        {
            this.mSize = size;
        }

        /// <summary>
        /// Returns false only when an exception is thrown; the planes may then be null or half
        /// built. A true result with no valid side points leaves both plane points at the axis
        /// origin.
        /// </summary>
        public bool ComputeCutPlanes(CyRoofEdge edge, ref RayXYZ axis, ref PlanePN plane1, ref PlanePN plane2)
        {
            try
            {
                plane1 = null;
                plane2 = null;
                CyRoofEdgeInfo info = edge.Info;
                axis = new RayXYZ(true, (Vector3) edge, edge.P2, edge as object);
                // A downward axis is turned and the surfaces swap, so plane1 and plane2 depend on
                // the upward direction and not on how the edge is stored.
                if (axis.Dir.z < 0.0)
                {
                    axis = RayXYZ.Turn180(axis);
                    plane2 = new PlanePN(axis.Org, info.ParentSurface.GetPolygonPlane().Normal, null);
                    plane1 = new PlanePN(axis.Org, info.NeighbourSurface.GetPolygonPlane().Normal, null);
                }
                else
                {
                    plane1 = new PlanePN(axis.Org, info.ParentSurface.GetPolygonPlane().Normal, null);
                    plane2 = new PlanePN(axis.Org, info.NeighbourSurface.GetPolygonPlane().Normal, null);
                }
                Vector3 org = axis.Org + (axis.Dir * 0.5);
                // A horizontal vector at right angles to the axis, 0.01 long. For Dir (1, 0, z) it
                // is (0, 0.01, 0), so the side points lie 0.02 to each side of org.
                Vector3 axisWidth = Vector3.Normalize(new Vector3(-axis.Dir.y, axis.Dir.x, 0.0)) * 0.01;
                Vector3 axisWidthOnLeft = axisWidth * -1.0;
                Vector3 pt = org + (axisWidth * 2.0);
                Vector3 pt2 = org + (axisWidthOnLeft * 2.0);
                Vector3 plane1Point = Vector3.PiercingVertialWidthPlane(pt, plane1.Point, plane1.Normal);
                Vector3 plane2Point = Vector3.PiercingVertialWidthPlane(pt2, plane2.Point, plane2.Normal);
                if ((plane1Point != null) && (plane2Point != null))
                {
                    // The side points are accepted only if each lies inside its own surface;
                    // otherwise the sides are swapped and the new points are used without checking
                    // them.
                    if (info.ParentSurface.IsPointInside(plane1Point) && info.NeighbourSurface.IsPointInside(plane2Point))
                    {
                        plane1.Point = plane1Point;
                        plane2.Point = plane2Point;
                    }
                    else
                    {
                        pt = org - (axisWidth * 2.0);
                        pt2 = org - (axisWidthOnLeft * 2.0);
                        plane1.Point = Vector3.PiercingVertialWidthPlane(pt, plane1.Point, plane1.Normal);
                        plane2.Point = Vector3.PiercingVertialWidthPlane(pt2, plane2.Point, plane2.Normal);
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                Logging.Log(edge, exception.StackTrace);
                return false;
            }
        }
    }

    internal class NcNodeEdgeRefs
    {
        public CyRoofEdge mEdgeOnBegin;
        public CyRoofEdge mEdgeOnEnd;

        public NcNodeEdgeRefs(CyRoofEdge eBegin, CyRoofEdge eEnd)
        {
            this.mEdgeOnBegin = eBegin;
            this.mEdgeOnEnd = eEnd;
        }

        /// <summary>
        /// Expects a RafterCutInfo in the axis Tag; any other Tag causes an exception, which is
        /// logged, and the method returns null.
        /// </summary>
        public static NcNodeEdgeRefs FromAxis(RayXYZ ax)
        {
            try
            {
                RoofStatics.RafterCutInfo tag = ax.Tag as RoofStatics.RafterCutInfo;
                return tag.axisEdgeRefs;
            }
            catch (Exception exception)
            {
                Logging.Log(null, exception.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Unlike the three-argument overload, this expects the RayXYZ Tag to hold the
        /// NcNodeEdgeRefs directly, not a RafterCutInfo.
        /// </summary>
        public static NcNodeEdgeRefs FromNode(NcNode n)
        {
            try
            {
                RayXYZ ryz = n.Tag as RayXYZ;
                return (ryz.Tag as NcNodeEdgeRefs);
            }
            catch (Exception exception)
            {
                Logging.Log(n, exception.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Returns true only when edge references are found; axis can still be set when it returns
        /// false.
        /// </summary>
        public static bool FromNode(NcNode n, out RayXYZ axis, out NcNodeEdgeRefs edRef)
        {
            axis = null;
            edRef = null;
            try
            {
                axis = n.Tag as RayXYZ;
                RoofStatics.RafterCutInfo tag = axis.Tag as RoofStatics.RafterCutInfo;
                edRef = tag.axisEdgeRefs;
                return (edRef != null);
            }
            catch (Exception exception)
            {
                Logging.Log(n, exception.StackTrace);
                return false;
            }
        }
    }

    internal class NcTempClippInfo
    {
        public PlanePN mPlane1;
        public PlanePN mPlane2;
        public object mClippObj1;
        public object mClippObj2;

        /// <summary>
        /// The two clip objects are not set here and stay null until assigned.
        /// </summary>
        public NcTempClippInfo(PlanePN plane1, PlanePN plane2)
        {
            this.mPlane1 = plane1;
            this.mPlane2 = plane2;
        }
    }
}
