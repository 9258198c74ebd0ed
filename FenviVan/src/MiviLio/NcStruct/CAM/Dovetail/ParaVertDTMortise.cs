/*
 * Builds a node tree for a vertical dovetail mortise. The root node from CncBase.New_CNC stores
 * the field values as literal parameters. One child SUBTRACT node holds two dovetail solids whose
 * radii, angle and height are expressions over the root's B, Kon and Tie. The child is turned 90
 * degrees about Z, shifted in Y and Z, and mirrored in Y according to bXin. Errors are logged and
 * give null.
 */
using System;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using FenviVan.MiviLio.NcStruct.Solids;


namespace FenviVan.MiviLio.NcStruct.CAM.Dovetail
{
    public class ParaVertDTMortise : ParaBaseDovetail
    {
        public double dBackCut = 0.01;
        /// <summary>
        /// True stores Lage 0 and false stores Lage 1, and Lage is the child's Y mirror term.
        /// </summary>
        public bool bXin = true;
        public double dAddDepth;

        public NcNode New_CNC()
        {
            try
            {
                NcNode tNcNode = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                tNcNode.Name = "VertDTMortise";

                // Difference 
                NcNode tNcDiff = new NcNode(tNcNode);
                tNcDiff.Name = "CNC_DIFF_1";

                // Schwalbenschnitt
                SolidDovetail sDTCut1 = new SolidDovetail(tNcDiff, "DOVETAIL", "&DSize", "&Radius1", "&Radius1", "&Alpha", "&DSize", "6*(&Absatz!=0)");
                sDTCut1.Movements.Add(new NcMovementTranslation("0", "0", "-0.5*&DSize+0.003"));
                tNcDiff.Solids.Add(sDTCut1);

                // Schwalbenschnitt
                SolidDovetail sDTCut = new SolidDovetail(tNcDiff, "DOVETAIL", "&DSize", "&Radius1", "&Radius2", "&Alpha", "&Dicke", "6*(&Absatz!=0)");
                sDTCut.Movements.Add(new NcMovementTranslation("0", "0", "0.5*&Dicke"));
                sDTCut.BooleanOperation = eBooleanOperation.INTERSECT;
                tNcDiff.Solids.Add(sDTCut);

                // A zero depth is replaced on the field by 0.028, so the new value persists on the
                // object.
                if (dDepth == 0) dDepth = 0.028;

                int lage = 1;
                if (bXin) lage = 0;

                tNcNode.Parameter.Add(new NcPara("Lage", lage, null));
                tNcNode.Parameter.Add(new NcPara("Abs", dBackCut, null));
                tNcNode.Parameter.Add(new NcPara("B", dWidth, null));
                tNcNode.Parameter.Add(new NcPara("Kon", dCone, null));
                tNcNode.Parameter.Add(new NcPara("Ver", dAddDepth, null));
                tNcNode.Parameter.Add(new NcPara("Tie", dDepth, null));

                // CNC-Type
                tNcNode.Typ = 1703;
                tNcNode.RefPageTyp = refPage;

                tNcDiff.Parameter.Add(new NcPara("Radius1", 0, "0.5*&B"));
                tNcDiff.Parameter.Add(new NcPara("Radius2", 0, "0.5*&B+0.0075"));
                tNcDiff.Parameter.Add(new NcPara("Alpha", 0, "0.5*&Kon"));
                tNcDiff.Parameter.Add(new NcPara("Dicke", 0, "&Tie"));
                tNcDiff.Parameter.Add(new NcPara("Absatz", 0, "&Abs"));
                tNcDiff.Movements.Add(new NcMovementRotationGRAD("0", "0", "90"));
                // The Y shift is half of DSize minus WY, plus Abs: with DSize 2, WY 0.2 and Abs
                // 0.01 it is 0.91.
                tNcDiff.Movements.Add(new NcMovementTranslation("0", "(0.5*(&DSize-&WY)+&Abs)", "&Ver"));
                tNcDiff.Movements.Add(new NcMovementMirrow("0", "&Lage", "0"));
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
