/*
 * Holds the placement and shared settings of the scarf processings. Length, crossY and crossZ read
 * and write the x, y and z of locPt. The fields give the side, depth, lap length, drill diameter
 * and splinter-free defaults that the derived scarf classes copy into node parameters.
 */
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;

namespace FenviVan.MiviLio.NcStruct.CAM.ScarfJointSimpleScarf
{
    public class ParaBaseScarf : CncBasePara
    {
        public double Length
        {
            get { return this.locPt.x; }
            set { this.locPt.x = value; }
        }

        public double crossY
        {
            get { return this.locPt.y; }
            set { this.locPt.y = value; }
        }

        public double crossZ
        {
            get { return this.locPt.z; }
            set { this.locPt.z = value; }
        }
        public eRefPageTyp refPage = eRefPageTyp.OFFSET_BOTTOM_MIDPOINT;		// Prepared for Other Values

        public int RL = 0;
        public double dDepth = 0.040;											//Depth
        public double dLapLength = 0.300;										//Lap Length
        public double dDrillDia = 0.010;										// Drill Diameter
        public int splinterFree = 0;											// Splinter Free
    }
}
