namespace Brivelin.CyNcStruct
{
    /// <summary>
    /// Tolerances of the timber tree's geometry.
    /// </summary>
    public sealed class NcDef
    {
        private NcDef()
        {
        }

        /// <summary>The distance under which two points or lines count as one (as NcPage takes its axes).</summary>
        public const double NC_SMALL_DELTA = 1.0e-5;
    }

    /// <summary>
    /// The names of the attributes a node keeps for the parts list.
    /// </summary>
    public sealed class eObjAttrOption
    {
        private eObjAttrOption()
        {
        }

        /// <summary>The comment shown in the wood list (written by the beams' properties as WoodListComment).</summary>
        public const string Comment = "WoodListComment";
    }
}
