namespace Brivelin.CyRoof
{
    /// <summary>
    /// Kinds of roof edges that can be asked for together (CyRoofEdge.IsTyp): each is the bit of the
    /// edge's TypeID as the roof edge calculation sets it, eaves 1, the level edge on a lower surface 10.
    /// </summary>
    [System.Flags]
    public enum eRoofEdgeTyp
    {
        eEave = 1 << 1,
        eFlat = 1 << 10
    }

    public partial class CyRoofEdge
    {
        /// <summary>
        /// True when the edge is of one of the kinds in <paramref name="typ"/>.
        /// </summary>
        public bool IsTyp(eRoofEdgeTyp typ)
        {
            return Info != null && Info.TypeID >= 0 && Info.TypeID < 31 && ((int)typ & (1 << Info.TypeID)) != 0;
        }
    }
}
