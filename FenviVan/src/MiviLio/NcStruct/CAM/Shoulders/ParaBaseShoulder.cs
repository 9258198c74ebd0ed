/*
 * Holds the shared state of the shoulder processings. Length, crossY and crossZ read and write
 * locPt's x, y and z. The fields give defaults for side, depths, angle and tenon flag that the
 * brace and girt shoulders copy into parameters.
 */
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;

namespace FenviVan.MiviLio.NcStruct.CAM.Shoulders
{
    public class ParaBaseShoulder : CncBasePara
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
        public double dDepth1 = 0.0400;											//T1
        public double dDepth2 = 0.0400;											//T2
        public double dAngle = 30.0;												//Wi
        public int splinterFree = 0;											// Splinter Free
        /// <summary>
        /// Both shoulder builders add their tenon solid only when this equals 1; any other value
        /// leaves it out.
        /// </summary>
        public int iMorTen = 0;													// Mortise or Tenon if 1
    }
}
