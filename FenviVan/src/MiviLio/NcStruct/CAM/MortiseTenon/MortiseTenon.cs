/*
 * Builds parametric CNC nodes for mortise and tenon joints. A shared base holds the position and
 * common size fields. Each subclass's New_CNC copies its fields into named top-node parameters and
 * adds solids whose strings reference them through "&" expressions. It then tags the node with a
 * tool type and reference page. The end-mortise and tenon builders use a child group with linked
 * parameters and a movement chain, while the plain mortise puts its tenon straight on the top
 * node. Each builder logs an exception and returns null.
 */
using System;
using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.CyNcStruct;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct.CAM;
using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.MortiseTenon
{
    /// <summary>
    /// Length, crossY and crossZ map onto locPt.x, y and z. The other fields are defaults the
    /// builders copy into parameters, though not every builder reads each one; ParaHorEndMortise
    /// never reads dForm.
    /// </summary>
    public class ParaBaseTenon : CncBasePara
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
        public eRefPageTyp refPage = eRefPageTyp.eRefBotFL;
        /// <summary>
        /// Stored as the RL parameter, it feeds the mirror movement and the ±0.5*L offsets; in
        /// ParaHorMortise only 0 and 1 select a side.
        /// </summary>
        public int RL;
        public double dWidth = 0.03;
        public double dDepth = 0.04;
        public double dTenLength = 0.08;
        /// <summary>
        /// Only a value of exactly 1 switches the tenon type string from "6" to "0"; the default 0
        /// keeps "6".
        /// </summary>
        public double dForm;
        public double dBackCut = 0.01;
        #endregion
    }

    public class ParaHorEndMortise : ParaBaseTenon
    {
        public double dAngle = 60;

        public NcNode New_CNC()
        {
            try
            {
                NcNode GpCN = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                GpCN.Name = "HorEndMortise";

                NcNode Gp1 = new NcNode(GpCN);
                Gp1.Name = "CNC_DIFF_1";
                // CN_DIFF
                SolidBrick Br = new SolidBrick(Gp1, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                // Multiplying by (&Laenge!=0) and (&Laenge==0) selects one term. With a non-zero
                // Laenge the X offset is -0.5*Laenge, e.g. -0.04 for the default 0.08. With zero
                // it becomes -(0.5*HZ1/sin(Winkel) - Ab).
                Br.Movements.Add(new NcMovementTranslation("((-0.5*&Laenge)*(&Laenge!=0))-((0.5*(&HZ1/sin(&Winkel))-&Ab)*(&Laenge==0))", "0", "0.5*&DSIZE"));
                Gp1.Solids.Add(Br);
                string ty = "6";
                // Same switch for the length: Laenge when non-zero, otherwise HZ1/sin(Winkel) -
                // 2*Ab.
                SolidTenon Br1 = new SolidTenon(Gp1, "TENON", "(&Laenge*(&Laenge!=0))+((&HZ1/sin(&Winkel)-2*&Ab)*(&Laenge==0))", "&Breite", "&DSize", ty);
                
                // Its Z offset is the brick's 0.5*DSize less Tiefe, and it is subtracted from the
                // brick.
                Br1.Movements.Add(new NcMovementTranslation("((-0.5*&Laenge)*(&Laenge!=0))-((0.5*(&HZ1/sin(&Winkel))-&Ab)*(&Laenge==0))", "0", "0.5*&DSize-&Tiefe"));
                Br1.BooleanOperation = eBooleanOperation.eBooleanDifference;
                Gp1.Solids.Add(Br1);

                GpCN.Parameter.Add(new NcPara("RL", this.RL, null));
                GpCN.Parameter.Add(new NcPara("Wi", this.dAngle, null));
                GpCN.Parameter.Add(new NcPara("B",  this.dWidth, null));
                GpCN.Parameter.Add(new NcPara("T",  this.dDepth, null));
                GpCN.Parameter.Add(new NcPara("Abs",  this.dBackCut, null));
                GpCN.Parameter.Add(new NcPara("L",  this.dTenLength, null));

                GpCN.Typ = (int)eCAMToolTyp.eCAMEndMotiseHoriz;
                GpCN.RefPageTyp = this.refPage;

                // These links explain the names in the solid strings: Laenge, Breite, Tiefe,
                // Winkel and Ab come from L, B, T, Wi and Abs, and HZ1 and Hoehe from HZ.
                Gp1.Parameter.Add(new NcPara("HZ1", 0.0, "&HZ"));
                Gp1.Parameter.Add(new NcPara("Laenge", 0.0, "&L"));
                Gp1.Parameter.Add(new NcPara("Breite", 0.0, "&B"));
                Gp1.Parameter.Add(new NcPara("Tiefe", 0.0, "&T"));
                Gp1.Parameter.Add(new NcPara("Hoehe", 0.0, "&HZ"));
                Gp1.Parameter.Add(new NcPara("Winkel", 0.0, "&Wi"));
                Gp1.Parameter.Add(new NcPara("Ab", 0.0, "&Abs"));

                //Movements
                Gp1.Movements.Add(new NcMovementTranslation("&Abs*(-1)", "0", "0"));
                // After the -Abs shift the group is rotated by -Wi about Y, mirrored by RL and
                // moved -0.5*WY in Y. Rotations and translations do not commute, so reordering
                // moves the cut.
                Gp1.Movements.Add(new NcMovementRotationGRAD("0", "&Wi*(-1)", "0"));
                Gp1.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
                Gp1.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
                Gp1.BooleanOperation = eBooleanOperation.eBooleanDifference;
                GpCN.Clients.Add(Gp1);


                return GpCN;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return  null;
            }
        }

    }
    public class ParaHorMortise : ParaBaseTenon
    {
        /// <summary>
        /// Unlike the other builders, this one puts the tenon solid directly on the top node,
        /// without a child group; a failure is logged and returns null.
        /// </summary>
        public NcNode New_CNC()
        {
            try
            {
                NcNode GpCN = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                GpCN.Name = "HorMortise";
                // With no child group, the tenon's strings read the top node's L, B, T and RL
                // directly.
                GpCN.Parameter.Add(new NcPara("RL",this.RL, null));
                GpCN.Parameter.Add(new NcPara("L",this.dTenLength, null));
                GpCN.Parameter.Add(new NcPara("T",this.dDepth, null));
                GpCN.Parameter.Add(new NcPara("B",this.dWidth, null));
                GpCN.Parameter.Add(new NcPara("Eck",this.dForm, null));
                GpCN.Typ = (int)eCAMToolTyp.eCAMMortiseHoriz;
                GpCN.RefPageTyp = this.refPage;

                string ty = "6";
                if (dForm == 1)
                    ty = "0";
                SolidTenon Br1 = new SolidTenon(GpCN, "TENON", "&L", "&B", "&DSize", ty);
                // Depth up to 0.00001 counts as zero and gets no Z offset; otherwise the tenon
                // drops 0.5*DSIZE and rises by T. X is +0.5*L for RL 1 and -0.5*L for RL 0, e.g.
                // ±0.04 for L 0.08, and 0 for other RL.
                if (dDepth > 0.00001)
                {
                    Br1.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "-0.5*&DSIZE"));
                    Br1.Movements.Add(new NcMovementTranslation("(0.5*&L)*(&RL==1)-(0.5*&L)*(&RL==0)", "0", "&T"));  //RL==1 right 
                }
                else
                {
                    Br1.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
                    Br1.Movements.Add(new NcMovementTranslation("(0.5*&L)*(&RL==1)-(0.5*&L)*(&RL==0)", "0", "0")); //RL==1 right
                }
                GpCN.Solids.Add(Br1);


                return GpCN;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return null;
            }
        }
        
    }
    public class ParaTenonHoriz : ParaBaseTenon
    {
        /// <summary>
        /// dBevel and dRotation drive the Nei and Dreh movements; iChamfered is only stored as gef.
        /// </summary>
        public double dAngle = 60 ;
        public double dBevel;
        public double dRotation;
        public int iChamfered=1;

        public NcNode New_CNC()
        {
            try
            {
                NcNode GpCN = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                GpCN.Name = "TenonHoriz";

                NcNode Gp1 = new NcNode(GpCN);
                Gp1.Name = "CNC_DIFF_1";
                // CN_DIFF
                SolidBrick Br = new SolidBrick(Gp1, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                Br.Movements.Add(new NcMovementTranslation("((-0.5*&Laenge)*(&Laenge!=0))-((0.5*(&HZ1/sin(&Winkel))-&Ab)*(&Laenge==0))", "0", "0.5*&DSIZE"));
                Gp1.Solids.Add(Br);
                string ty = "6";
                if (dForm == 1)
                    ty = "0";
                SolidTenon Br1 = new SolidTenon(Gp1, "TENON", "(&Laenge*(&Laenge!=0))+((&HZ1/sin(&Winkel)-2*&Ab)*(&Laenge==0))", "&Breite", "&DSize", ty);
                Br1.Movements.Add(new NcMovementTranslation("((-0.5*&Laenge)*(&Laenge!=0))-((0.5*(&HZ1/sin(&Winkel))-&Ab)*(&Laenge==0))", "0", "-0.5*&DSize+&Tiefe"));

                // Unlike the end mortise, the tenon is united with the brick and sits at
                // -0.5*DSize + Tiefe, and the group itself is a union.
                Br1.BooleanOperation = eBooleanOperation.eBooleanUnion;
                Gp1.Solids.Add(Br1);

                GpCN.Parameter.Add(new NcPara("RL", this.RL, null));
                GpCN.Parameter.Add(new NcPara("B", this.dWidth, null));
                GpCN.Parameter.Add(new NcPara("T", this.dDepth, null));
                GpCN.Parameter.Add(new NcPara("L", this.dTenLength, null));
                GpCN.Parameter.Add(new NcPara("Abs", this.dBackCut, null));
                GpCN.Parameter.Add(new NcPara("Wi", this.dAngle, null));
                GpCN.Parameter.Add(new NcPara("Nei", this.dBevel, null));
                GpCN.Parameter.Add(new NcPara("Dreh", this.dRotation, null));
                GpCN.Parameter.Add(new NcPara("Eck", this.dForm, null));
                GpCN.Parameter.Add(new NcPara("gef", this.iChamfered, null)); 
                GpCN.Typ = (int)eCAMToolTyp.eCAMTenonHoriz;
                GpCN.RefPageTyp = this.refPage;

                Gp1.Parameter.Add(new NcPara("HZ1", 0.0, "&HZ"));
                Gp1.Parameter.Add(new NcPara("Laenge", 0.0, "&L"));
                Gp1.Parameter.Add(new NcPara("Breite", 0.0, "&B"));
                Gp1.Parameter.Add(new NcPara("Tiefe", 0.0, "&T"));
                Gp1.Parameter.Add(new NcPara("Hoehe", 0.0, "&HZ"));
                Gp1.Parameter.Add(new NcPara("eckig", 0.0, "&Eck"));
                Gp1.Parameter.Add(new NcPara("Winkel", 0.0, "&Wi"));
                Gp1.Parameter.Add(new NcPara("Ab", 0.0, "&Abs"));

                //Movements
                Gp1.Movements.Add(new NcMovementRotationGRAD("0", "0", "&Dreh"));
                // Following the Dreh rotation about Z, the chain shifts -Abs in X, tilts -Nei
                // about X and -Wi about Y, mirrors by RL and moves -0.5*WY; the order fixes the
                // final pose.
                Gp1.Movements.Add(new NcMovementTranslation("&Abs*(-1)", "0", "0"));
                Gp1.Movements.Add(new NcMovementRotationGRAD("&Nei*(-1)", "0", "0"));
                Gp1.Movements.Add(new NcMovementRotationGRAD("0", "&Wi*(-1)", "0"));
                Gp1.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
                Gp1.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
                Gp1.BooleanOperation = eBooleanOperation.eBooleanUnion;  //Box 1
                GpCN.Clients.Add(Gp1);


                return GpCN;
            }
            catch(Exception ex)
            {
                Logging.Log(this, ex);
                return null;
            }
        }
    }
   
}
