/*
 * Holds the parameters shared by the housing and lap joint CNC classes, which copy them into
 * NcPara entries when they build their nodes.
 */
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct.CAM;

namespace FenviVan.MiviLio.NcStruct.CAM.HouseLapJoints
{
    //Parameterclass
    //Para.RL
    //Para.dWidth
    //Para.crossY
    //Para.crossZ
    //Para.Length
    //Para.splinterFree
    //Para.refPage

    public class ParaBaseHouseLapJoints : CncBasePara
    {

        public int RL = 1;
        #region LapJoints
        public int splinterFree = 0;
        /// <summary>
        /// Length, crossY and crossZ store nothing themselves: they read and write the x, y and z
        /// of locPt, so setting Length moves locPt.
        /// </summary>
        public double Length { set { locPt.x = value; } get { return locPt.x; } }
        public double crossY { set { locPt.y = value; } get { return locPt.y; } }
        public double crossZ { set { locPt.z = value; } get { return locPt.z; } }

        public eRefPageTyp refPage = eRefPageTyp.Side;
        #endregion
        #region Parameters
        public double dWidth = 30 / 1000.0;
        public double dDepth = 40 / 1000.0;
        public double dHouseLength = 80 / 1000.0;
        #endregion
    }
}
