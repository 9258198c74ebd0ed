/*
 * Holds per-roof and per-dormer totals of edge lengths, one public double per edge kind starting
 * at zero, plus the element's name and story name. A RoofValues also carries its dormers'
 * DormerValues, which the roof edge preview shows as rows directly under their roof.
 */
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyVisu;
using Brivelin.CyRoof;
using Brivelin.CyAEC;
using Brivelin.CyGUI.Base;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyCore.Collections;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyNcStruct.PartsList;

namespace FenviVan.MelvaTix.IxreTia
{
    public class CommonValues
    {
        /// <summary>
        /// Verge totals are split in two by whether an edge's end point lies higher than its start,
        /// as decided in RoofEdgeListData.CheckRoofElementType.
        /// </summary>
        public double vergeLeft;
        public double vergeRight;
        public double eaves;
        public double ridge;
        public double halfRidge;
        public double angle;
        public double valley;
        public double hole;
        public string name = "";
        public string storyName = "";

        public CommonValues(string name, string story)
        {
            this.name = name;
            this.storyName = story;
        }
    }

    public class RoofValues : CommonValues
    {
        public List<DormerValues> dormers = new List<DormerValues>();

        public RoofValues(string name, string story) :
            base(name, story)
        {
        }
    }

    public class DormerValues : CommonValues
    {
        public DormerValues(string name, string story) :
            base(name, story)
        {
        }
    }
}
