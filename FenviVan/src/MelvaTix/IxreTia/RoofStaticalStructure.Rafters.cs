namespace FenviVan.MelvaTix.IxreTia
{
    using Brivelin.CyCore.Collections;
    using Brivelin.CyNcStruct.Lib3D;
    using FenviVan.MelvaTix.Elements.Roof;

    public partial class RoofStaticalStructure
    {
        /// <summary>
        /// The rafters of <paramref name="crease"/> laid anew around the beams given by hand
        /// (a rafter placed by the beam tools, the beams of a divided area) when the crease has
        /// no trimmers yet: see the overload with the crease's trimmers.
        /// </summary>
        internal RayXYZArray ComputeRafterRays(BaseRoofCrease crease, BaseObjectCollList autoRafters,
                                               BaseObjectCollList manualBeams, RayXYZArray trimmerRays)
        {
            return this.ComputeRafterRays(crease, autoRafters, manualBeams, new BaseObjectCollList(), trimmerRays);
        }
    }
}
