/*
 * Holds one roof's or one dormer's finish areas as filled in by CreateRoofSurfaceList: its display
 * name, story name, a dormer flag, and three ArrayLists with the cladding, living and outer area
 * polygons.
 */
using System;
using System.Collections;

using Brivelin.CyCore.Collections;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath;

using System.Windows.Forms;

namespace FenviVan.MelvaTix.IxreTia
{
    class RoofInfo
    {
        public bool isDormer;
        public String roofName = "";
        /// <summary>
        /// Stays empty for roofs; for a dormer it holds the roofName of the roof it was found
        /// under.
        /// </summary>
        public String parentName = "";
        public String storyName = "";
        public ArrayList claddings;
        public ArrayList livingAreas;
        public ArrayList outerAreas;

        public RoofInfo(String roof, String story, bool isDormer)
        {
            this.roofName = roof;
            this.storyName = story;
            this.isDormer = isDormer;
        }
    }
}
