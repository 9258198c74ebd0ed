/*
 * Builds a node tree for a vertical dovetail. The root node from CncBase.New_CNC holds the field
 * values as literal parameters. One child SUBTRACT node holds a cube and a dovetail solid, and the
 * dovetail is itself marked SUBTRACT. The child's expressions read the root's B, Kon, ZL and Tie,
 * and fall back to fixed sizes when ZL or Tie is zero. Movements then rotate, offset and tilt the
 * child by Wi and mirror it in X by RL. Errors are logged and give null.
 */
using System;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Dovetail
{
    public class ParaVerDovetail : ParaBaseDovetail
    {
        public double dAngle = 60;
        public double dBackCut = 0.01;
    
        public NcNode New_CNC()
        {
            try
            {
                NcNode tNcNode = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                tNcNode.Name = "VerDovetail";

                // Difference 
                NcNode tNcDiff = new NcNode(tNcNode);
                tNcDiff.Name = "CNC_DIFF_1";

                // Quader
                SolidBrick sEnd = new SolidBrick(tNcDiff, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                sEnd.Movements.Add(new NcMovementTranslation("0", "0", "0.5*(&DSize-&Dicke)"));
                tNcDiff.Solids.Add(sEnd);

                // The length is Laenge, or half of DSize when Laenge is 0: with ZL at 0.1 it is
                // 0.1, and with ZL at 0 and DSize at 2 it is 1.
                SolidDovetail sTenon = new SolidDovetail(tNcDiff, "DOVETAIL", "&Laenge+0.5*&DSize*(&Laenge==0)", "&Radius1", "&Radius2", "&Alpha", "&Dicke", "6");
                sTenon.BooleanOperation = eBooleanOperation.SUBTRACT;
                tNcDiff.Solids.Add(sTenon);

                // A zero depth is stored back as 0.028 on the field, so Tie reaches the root as a
                // nonzero value and the object keeps it.
                if (dDepth == 0) dDepth = 0.028;

                tNcNode.Parameter.Add(new NcPara("RL", RL, null));
                tNcNode.Parameter.Add(new NcPara("B", dWidth, null));
                tNcNode.Parameter.Add(new NcPara("Tie", dDepth, null));
                tNcNode.Parameter.Add(new NcPara("ZL", dTenLength, null));
                tNcNode.Parameter.Add(new NcPara("Abs", dBackCut, null));
                tNcNode.Parameter.Add(new NcPara("Wi", dAngle, null));
                tNcNode.Parameter.Add(new NcPara("Kon", dCone, null));

                // CNC-Type
                tNcNode.Typ = 1701;
                tNcNode.RefPageTyp = refPage;

                tNcDiff.Parameter.Add(new NcPara("Radius1", 0, "0.5*&B"));
                tNcDiff.Parameter.Add(new NcPara("Radius2", 0, "0.5*&B+0.0075"));
                tNcDiff.Parameter.Add(new NcPara("Alpha", 0, "0.5*&Kon"));
                tNcDiff.Parameter.Add(new NcPara("Laenge", 0, "&ZL"));
                tNcDiff.Parameter.Add(new NcPara("Dicke", 0, "&Tie+0.028*(&Tie==0)"));

                tNcDiff.Movements.Add(new NcMovementRotationGRAD("0", "-90", "0"));
                // With zero Tie the X offset becomes half the fallback thickness; with zero
                // ZL the Z offset becomes a quarter cube size.
                tNcDiff.Movements.Add(new NcMovementTranslation("0.5*&Tie+0.014*(&Tie==0)", "0", "(0.5*&ZL)+0.25*&DSize*(&ZL==0)"));
                // Rotates about Z by Wi-90 degrees, so the default Wi of 60 gives -30.
                tNcDiff.Movements.Add(new NcMovementRotationGRAD("0", "0", "&Wi-90"));
                tNcDiff.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "&Abs"));
                // Mirrors in X by &RL directly, the reverse of the (&RL==0) test in
                // ParaHorEndDTMortise and ParaBeamEndDrilling.
                tNcDiff.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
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
