/*
 * Two internal holders for roof section data. SectionCreaseInfo groups a section with its crease
 * and surface, leaving its difference solids and holes null until set. RoofStyleListHolder keeps a
 * style list.
 */
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.CySolid.Collections;
using System.Collections.Generic;

namespace FenviVan.MelvaTix.Elements.Roof.Section
{
    internal class SectionCreaseInfo
    {
        public CyRoofSection section = null;
        public CyRoofSurface surface = null;
        public CyRoofCreaseBase crease = null;
        public SolidCollList diffSolids = null;
        public Poly3List holes = null;

        public SectionCreaseInfo(CyRoofSection sec, CyRoofCreaseBase cr, CyRoofSurface sur)
        {
            this.section = sec;
            this.crease = cr;
            this.surface = sur;
        }
    }

    internal class RoofStyleListHolder
    {
        internal List<CyRoofStyle> styles;

        public RoofStyleListHolder(List<CyRoofStyle> list)
        {
            // Stores the list reference, not a copy, so changes made through either reference are
            // shared.
            this.styles = list;
        }
    }
}
