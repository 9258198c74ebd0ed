/*
 * Holds the shared drilling settings: a reference page kind, a depth, a drill diameter and three
 * properties over the inherited point locPt.
 */
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;

using Brivelin.PrilaZo;
using Brivelin.CyNcStruct.CAM;

namespace FenviVan.MiviLio.NcStruct.CAM.Drilling
{
    public class ParaBaseDrilling : CncBasePara
    {
        public eRefPageTyp refPage = eRefPageTyp.ZERO;
        /// <summary>
        /// Length, crossY and crossZ read and write locPt.x, y and z, so setting any of them
        /// changes locPt.
        /// </summary>
        public double Length
        {
            get { return locPt.x; }
            set { locPt.x = value; }
        }
        public double crossY
        {
            get { return locPt.y; }
            set { locPt.y = value; }
        }
        public double crossZ
        {
            get { return locPt.z; }
            set { locPt.z = value; }
        }
        public double dDepth = 0.100;
        public double dDrillDia = 0.010;
    }
}
