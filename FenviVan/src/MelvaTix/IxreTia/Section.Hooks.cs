using System;
using Brivelin.CyAEC.Elements.Roof;

namespace FenviVan.MelvaTix.IxreTia
{
    /// <summary>
    /// The height of the section's inferior purlin worked out from its first crease.
    /// </summary>
    public partial class Section
    {
        /// <summary>
        /// Where the first crease holds its eaves height fixed, the inferior purlin's support
        /// height follows from the eaves (as the XML import sets it); a verge, or a crease that
        /// starts on the purlin, leaves it as it is.
        /// </summary>
        public void InitUfHeight()
        {
            Crease first = this.RoofCreases.Count > 0 ? this.RoofCreases[0] as Crease : null;

            if (first != null && !first.IsVerge && first.EavesHeightFix)
                first.GetSuppHeight(this.InferiorPurlin);
        }
    }
}
