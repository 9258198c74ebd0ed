/*
 * Builds a parametric CNC node for a log-home joint out of brick solids combined by union and
 * difference. Callers set the fields and then call New_CNC. It copies the field values into named
 * parameters on the top node. The child group's parameters refer back to those through "&"
 * expressions, and the solids' size and movement strings use them.
 */
using System;
using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.CyNcStruct;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct.CAM;

namespace FenviVan.MiviLio.NcStruct.CAM.LogJoinery
{
    /// <summary>
    /// Length, crossY and crossZ read and write locPt.x, y and z directly, so no separate field
    /// holds these values.
    /// </summary>
    public class ParaBaseLogJoinery : CncBasePara
    {
        #region
        public double Length
        {
            set
            {
                locPt.x = value;
            }
            get
            {
                return locPt.x;
            }
        }
        public double crossY
        {
            set
            {
                locPt.y = value;
            }
            get
            {
                return locPt.y;
            }
        }

        public double crossZ
        {
            set
            {
                locPt.z = value;
            }
            get
            {
                return locPt.z;
            }
        }
        /// <summary>
        /// Copied onto the built node's RefPageTyp; left unset it stays eRefBotFL.
        /// </summary>
        public eRefPageTyp refPage = eRefPageTyp.eRefBotFL;
        #endregion
    }
    
    public class ParaLogHome : ParaBaseLogJoinery
    {
        /// <summary>
        /// The defaults become the B, To, Tu, Bs and Ts parameters; iShoulder, default 0, is also
        /// stored as the double parameter V.
        /// </summary>
        public double dWidthTopBott = 0.15;
        public double dTopDepth = 0.04;
        public double dBottDepth = 0.04;
        public double dSideWidth = 0.17;
        public double dHouseDepth = 0.015;
        public int iShoulder;
        public NcNode New_CNC()
        {
            try
            {
                NcNode GpCN = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                GpCN.Name = "LogHome";
                NcNode Gp1 = new NcNode(GpCN);
                Gp1.Name = "CNC_DIFF_1";
                SolidBrick Br = new SolidBrick(Gp1, "BRICK", "&B", "3*&Wy", "2*&To");
                Br.Movements.Add(new NcMovementTranslation("0", "0", "&HZ"));
                Gp1.Solids.Add(Br);
                SolidBrick Br1 = new SolidBrick(Gp1, "BRICK", "&B", "3*&Wy", "2*&Tu");
                Br1.BooleanOperation = eBooleanOperation.eBooleanDifference;
                Gp1.Solids.Add(Br1);
                // Br2 and Br3 are cut on the -Y and +Y sides, and iShoulder only shifts them along
                // X. With the defaults, iShoulder 1 gives 0.5*(0.17-0.15)=0.01, moving Br2 by
                // +0.01 and Br3 by -0.01. Value 2 reverses the signs, 0 keeps both centred, and
                // any other value adds no translation.
                SolidBrick Br2 = new SolidBrick(Gp1, "BRICK", "&Bs", "2*&Ts", "&HZ+0.02");
                if (iShoulder==0)
                Br2.Movements.Add(new NcMovementTranslation("0", "-0.5*&Wy", "0.5*&HZ"));
                if (iShoulder == 1)
                    Br2.Movements.Add(new NcMovementTranslation("0.5*(&Bs-&B)", "-0.5*&Wy", "0.5*&HZ"));
                if (iShoulder == 2)
                    Br2.Movements.Add(new NcMovementTranslation("-0.5*(&Bs-&B)", "-0.5*&Wy", "0.5*&HZ"));

                Br2.BooleanOperation = eBooleanOperation.eBooleanDifference;
                Gp1.Solids.Add(Br2);
                SolidBrick Br3 = new SolidBrick(Gp1, "BRICK", "&Bs", "2*&Ts", "&HZ+0.02");
                if (iShoulder == 0)
                    Br3.Movements.Add(new NcMovementTranslation("0", "0.5*&Wy", "0.5*&HZ"));
                if (iShoulder == 1)
                    Br3.Movements.Add(new NcMovementTranslation("-0.5*(&Bs-&B)", "0.5*&Wy", "0.5*&HZ"));
                if (iShoulder == 2)
                    Br3.Movements.Add(new NcMovementTranslation("0.5*(&Bs-&B)", "0.5*&Wy", "0.5*&HZ"));
                Br3.BooleanOperation = eBooleanOperation.eBooleanDifference;
                Gp1.Solids.Add(Br3);
                GpCN.Parameter.Add(new NcPara("B",  dWidthTopBott, null));
                GpCN.Parameter.Add(new NcPara("To", dTopDepth, null));
                GpCN.Parameter.Add(new NcPara("Tu", dBottDepth, null));
                GpCN.Parameter.Add(new NcPara("Bs", dSideWidth, null));
                GpCN.Parameter.Add(new NcPara("Ts", dHouseDepth, null));
                GpCN.Parameter.Add(new NcPara("V", (double)iShoulder, null));
                GpCN.Typ = (int)eCAMToolTyp.eCAMLogHome;
                GpCN.RefPageTyp = this.refPage;

                // These expressions tie the child group's names to the top node's parameters,
                // which the solid strings above use.
                Gp1.Parameter.Add(new NcPara("HZ", 0.0, "&HZ"));
                Gp1.Parameter.Add(new NcPara("WY", 0.0, "&WY"));
                Gp1.Parameter.Add(new NcPara("B", 0.0, "&B"));
                Gp1.Parameter.Add(new NcPara("To", 0.0, "&To"));
                Gp1.Parameter.Add(new NcPara("Tu", 0.0, "&Tu"));
                Gp1.Parameter.Add(new NcPara("Bs", 0.0, "&Bs"));
                Gp1.Parameter.Add(new NcPara("Ts", 0.0, "&Ts"));
                Gp1.Parameter.Add(new NcPara("V", 0.0, "&V"));
                Gp1.BooleanOperation = eBooleanOperation.eBooleanUnion;  //Box 1
                GpCN.Clients.Add(Gp1);

                

                return GpCN;
            }
            catch (Exception ex)
            {
                // A failure is logged against this instance and null is returned, so callers must
                // check the result.
                Logging.Log(this, ex);
                return null;
            }
        }
    }


}
