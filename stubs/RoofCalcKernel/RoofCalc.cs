// Stand-in for the native structs of the roof-calculation kernel behind Brivelin.CyRoof (the
// RoofCalc namespace of the original mixed-mode module, whose source is not available): the roof
// net handle, the crease profile the managed creases write (CopyValuesToCPP) and the corner of a
// computed roof surface that the managed side reads back.
using System.Runtime.InteropServices;

namespace RoofCalc
{
    /// <summary>
    /// The native roof net; here a 4-byte handle to the net the kernel (Module1) keeps.
    /// </summary>
    public struct CRoofNet
    {
        public int Handle;
    }

    /// <summary>
    /// One crease of a section: lengths in metres, the pitch in radians. The bytes not named
    /// here are unused by the stand-in.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 264)]
    public struct WAPI_PROFILE
    {
        [FieldOffset(0)] public double Pitch;
        /// <summary>Horizontal distance of the crease from the section's base line.</summary>
        [FieldOffset(8)] public double Distance;
        /// <summary>Height of the roof plane at that distance.</summary>
        [FieldOffset(16)] public double Height;
        [FieldOffset(24)] public double Overhang;
        [FieldOffset(32)] public double Width;
        [FieldOffset(40)] public int ExternalIndex;
        [FieldOffset(44)] public int Manual;
        [FieldOffset(48)] public int WingSupported;
        [FieldOffset(52)] public int DormerWing;
        /// <summary>Number of curve points given.</summary>
        [FieldOffset(56)] public int Extras;
        /// <summary>How the surface ends at the start and at the end of its base line: 0 where
        /// the net meets the neighbouring surfaces, 2 at a vertical cheek (shed dormer).</summary>
        [FieldOffset(252)] public int StartSide;
        [FieldOffset(260)] public int EndSide;
    }

    /// <summary>
    /// A corner of a computed surface and the edge that starts at it: the edge type
    /// (CyRoofEdgeInfo.EDGE_*) and the surface and corner on the other side (-1: none).
    /// </summary>
    public struct WAPI_POINT
    {
        public double X, Y, Z;
        public int Type;
        public int NeighbourFace;
        public int NeighbourPoint;
    }
}
