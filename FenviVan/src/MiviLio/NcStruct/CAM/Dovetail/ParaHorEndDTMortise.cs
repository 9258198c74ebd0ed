/*
 * Builds a node tree for a dovetail mortise cut. A root node from CncBase.New_CNC carries the
 * field values as literal parameters. One child node combines a cube with two dovetail solids and
 * is marked SUBTRACT. The child's own parameters are expressions over the root's names, such as
 * Radius1 from B, so its sizes follow the root values. The child's movements place and turn the
 * whole cut, ending with an X mirror chosen by RL. Any exception is logged and null is returned
 * instead of a node.
 */
using System;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using FenviVan.MiviLio.NcStruct.Solids;


namespace FenviVan.MiviLio.NcStruct.CAM.Dovetail
{
    public class ParaHorEndDTMortise : ParaBaseDovetail
    {
        /// <summary>
        /// Written to the root as Wi, which turns the child about Y by Wi-90 degrees, so the
        /// default of 50 gives -40.
        /// </summary>
        public double dAngle = 50;
        public double dBackCut = 0.01;
        public double dAddDepth;

        public NcNode New_CNC()
        {
            try
            {
                NcNode tNcNode = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                tNcNode.Name = "HorEndDTMortise";

                // Difference 
                NcNode tNcDiff = new NcNode(tNcNode);
                tNcDiff.Name = "CNC_DIFF_1";

                // Quader
                SolidBrick sEnd = new SolidBrick(tNcDiff, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                sEnd.Movements.Add(new NcMovementTranslation("0", "0", "-0.5*&DSize-&Ver"));
                tNcDiff.Solids.Add(sEnd);

                // Schwalbenschnitt
                SolidDovetail sDTCut1 = new SolidDovetail(tNcDiff, "DOVETAIL", "0.5*&DSize", "&Radius1", "&Radius1", "&Alpha", "&Dicke", "6*(&Absatz!=0)");
                sDTCut1.Movements.Add(new NcMovementTranslation("0", "0", "0.5*&Dicke-&Ver"));
                sDTCut1.BooleanOperation = eBooleanOperation.INTERSECT;
                tNcDiff.Solids.Add(sDTCut1);

                // Schwalbenschnitt
                SolidDovetail sDTCut = new SolidDovetail(tNcDiff, "DOVETAIL", "0.5*&DSize", "&Radius1", "&Radius2", "&Alpha", "&Dicke", "6*(&Absatz!=0)");
                sDTCut.Movements.Add(new NcMovementTranslation("0", "0", "0.5*&Dicke"));
                sDTCut.BooleanOperation = eBooleanOperation.INTERSECT;
                tNcDiff.Solids.Add(sDTCut);

                // A zero depth is replaced by 0.028 on the field itself, so the object keeps that
                // value for later calls.
                if (dDepth == 0) dDepth = 0.028;

                tNcNode.Parameter.Add(new NcPara("RL", RL, null));
                tNcNode.Parameter.Add(new NcPara("Wi", dAngle, null));
                tNcNode.Parameter.Add(new NcPara("B", dWidth, null));
                tNcNode.Parameter.Add(new NcPara("Abs", dBackCut, null));
                tNcNode.Parameter.Add(new NcPara("Kon", dCone, null));
                tNcNode.Parameter.Add(new NcPara("Ver", dAddDepth, null));
                tNcNode.Parameter.Add(new NcPara("Tie", dDepth, null));

                // CNC-Type
                tNcNode.Typ = 1704;
                tNcNode.RefPageTyp = refPage;

                // Radius2 is 0.0075 wider than Radius1: with B at 0.04, Radius1 is 0.02 and
                // Radius2 is 0.0275.
                tNcDiff.Parameter.Add(new NcPara("Radius1", 0, "0.5*&B"));
                tNcDiff.Parameter.Add(new NcPara("Radius2", 0, "0.5*&B+0.0075"));
                tNcDiff.Parameter.Add(new NcPara("Alpha", 0, "0.5*&Kon"));
                tNcDiff.Parameter.Add(new NcPara("Dicke", 0, "&Tie"));
                tNcDiff.Parameter.Add(new NcPara("Absatz", 0, "&Abs"));
                tNcDiff.Parameter.Add(new NcPara("Ver", 0, "&Ver"));
                tNcDiff.Movements.Add(new NcMovementTranslation("-0.25*&DSize-&Abs", "0", "&Ver"));
                tNcDiff.Movements.Add(new NcMovementRotationGRAD("0", "-90", "0"));
                tNcDiff.Movements.Add(new NcMovementRotationGRAD("0", "&Wi-90", "0"));
                tNcDiff.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
                // The X mirror term is (&RL==0), so mirroring depends on RL being 0.
                // ParaVerDovetail uses the opposite test and passes &RL itself.
                tNcDiff.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                tNcDiff.BooleanOperation = eBooleanOperation.SUBTRACT;
                tNcNode.Clients.Add(tNcDiff);

                return tNcNode;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                return null;
            }
        } 
    }
}
