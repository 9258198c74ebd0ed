using System;
using System.Collections.Generic;

using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.RoofStatics
{
    /// <summary>
    /// Liste der Dachseitengruppen
    /// </summary>
    class SurfaceGroupList : System.Collections.CollectionBase
    {
        public int Add(SurfaceGroup p)
        {
            return this.List.Add(p);
        }

        /// <summary>
        /// Returns -1 and adds nothing when both sections are equal; a pair group needs two
        /// distinct sides.
        /// </summary>
        public int Add(BaseRoofSection s1, BaseRoofSection s2)
        {
            // Gruppe von s1 == s2 ist bedeutungslos weil
            // eine Gruppe verhält sich anders:
            // Gruppe baut aus Surfaces und benutzt alle Surfaces in Gruppe !!
            if (s1.Equals(s2))
                return -1;

            return this.List.Add(new PairSurfaceGroup(s1, s2));
        }

        /// <summary>
        /// Liegt ein Eintrag für die gemeinsame Seite zwischen 
        /// zwei Aschnitten vor ?
        /// </summary>
        public SurfaceGroup IsExistObjWithSameSection(
            BaseRoofSection s1, BaseRoofSection s2)
        {
            // Returns the first group that shares either section on either side, so one shared
            // section is enough for a match.
            foreach (SurfaceGroup gr in this.List)
            {
                if (gr.mSec1.Equals(s1) || gr.mSec1.Equals(s2))
                    return gr;

                // mSec2 is null in single-section groups, hence the check.
                if (gr.mSec2 != null && 
                    (gr.mSec2.Equals(s1) || gr.mSec2.Equals(s2)))
                    return gr;
            }

            return null;
        }

        public SurfaceGroup this[int i]
        {
            get { return (SurfaceGroup)this.List[i]; }
            set { this.List[i] = value; }
        }
    }
}
