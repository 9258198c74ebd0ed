/*
 * Builds a node tree for an angled drilling with an optional pair of extra cylinders. The root
 * node from CncBase.New_CNC holds the field values as literal parameters. One child SUBTRACT node
 * holds up to three cylinders sized by expressions over the root's names. The second and third
 * cylinders exist only when dCSDepth exceeds 0.00001, and iCSType decides which of them gets a
 * nonzero radius. The child is turned by Nei about X, then by Wi about Y, and shifted by half WY.
 * Errors are logged and give null.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyCore;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;

using Brivelin.PrilaZo;
using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Drilling
{
    public class ParaBeveledDrilling : ParaBaseDrilling
    {
        public double dCSDrillDia = 0.02;
        public double dCSDepth = 0.01;
        public double dAngle = 20;
        public double dBevel = 10;
        public int iCSType = 0;

        public NcNode New_CNC()
        {
            try
            {
                NcNode tNcNode = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                tNcNode.Name = "BeveledDrilling";

                // Difference 
                NcNode tNcDiff = new NcNode(tNcNode);
                tNcDiff.Name = "CNC_DIFF_1";

                //Solid1
                SolidZylinder dZylinder1 = new SolidZylinder(tNcDiff, "ZYLINDER", "&Len+0.001", "0.5*&BohA", "8");
                dZylinder1.Movements.Add(new NcMovementRotationGRAD("0", "90", "0"));
                dZylinder1.Movements.Add(new NcMovementTranslation("(0.5*&Len-0.0005)*(&LTA!=0)", "0", "0"));
                dZylinder1.Movements.Add(new NcMovementRotationGRAD("0", "90", "0"));
                tNcDiff.Solids.Add(dZylinder1);

                //Solid2
                if (dCSDepth > 0.00001)
                {
                    // The radius is half of SDu unless STyp is 1, and the length is STA+2 unless
                    // STA is 0. Cylinder three uses the reverse STyp test, so type 0 sizes only
                    // this cylinder, type 1 only the next, and type 2 both.
                    SolidZylinder dZylinder2 = new SolidZylinder(tNcDiff, "ZYLINDER", "(&STA+2)*(&STA!=0)", "0.5*&SDu*(&STyp!=1)", "8");
                    dZylinder2.Movements.Add(new NcMovementRotationGRAD("0", "90", "0"));
                    dZylinder2.Movements.Add(new NcMovementTranslation("0.5*&STA-1", "0", "0"));
                    dZylinder2.Movements.Add(new NcMovementRotationGRAD("0", "90", "0"));
                    dZylinder2.BooleanOperation = eBooleanOperation.INTERSECT;
                    tNcDiff.Solids.Add(dZylinder2);
                }

                //Solid3
                if (dCSDepth > 0.00001)
                {
                    SolidZylinder dZylinder3 = new SolidZylinder(tNcDiff, "ZYLINDER", "(&STA+2)*(&STA!=0)", "0.5*&SDu*(&STyp!=0)", "8");
                    dZylinder3.Movements.Add(new NcMovementRotationGRAD("0", "90", "0"));
                    // Shifts by LenG less half of STA plus 1, then by minus twice Qm2, which comes
                    // from crossZ.
                    dZylinder3.Movements.Add(new NcMovementTranslation("&LenG-0.5*&STA+1", "0", "0")); 
                    dZylinder3.Movements.Add(new NcMovementTranslation("-2*&Qm2", "0", "0"));
                    dZylinder3.Movements.Add(new NcMovementRotationGRAD("0", "90", "0"));
                    dZylinder3.BooleanOperation = eBooleanOperation.INTERSECT;
                    tNcDiff.Solids.Add(dZylinder3);
                }
                // For types 1 and 2 the depth field is overwritten with 0. LT is then 0, Len
                // becomes DSize, and the object keeps depth 0 for later calls.
                if (iCSType == 2 || iCSType == 1)
                    dDepth = 0;

                tNcNode.Parameter.Add(new NcPara("Boh", dDrillDia, null));
                tNcNode.Parameter.Add(new NcPara("SDu", dCSDrillDia, null));
                tNcNode.Parameter.Add(new NcPara("LT", dDepth, null));
                tNcNode.Parameter.Add(new NcPara("ST", dCSDepth, null));
                tNcNode.Parameter.Add(new NcPara("STyp", iCSType, null));
                tNcNode.Parameter.Add(new NcPara("Wi", dAngle, null));
                tNcNode.Parameter.Add(new NcPara("Nei", dBevel, null));
                tNcNode.Parameter.Add(new NcPara("Qm2", crossZ, null));

                // CNC-Type
                tNcNode.Typ = 402;
                tNcNode.RefPageTyp = refPage;

                tNcDiff.Parameter.Add(new NcPara("Len", 0, "&DSize*(&LT==0)+&LT*(&LT!=0)"));
                tNcDiff.Parameter.Add(new NcPara("BohA", 0, "&Boh"));
                tNcDiff.Parameter.Add(new NcPara("LTA", 0, "&LT"));
                tNcDiff.Parameter.Add(new NcPara("STyp", 0, "&STyp"));
                tNcDiff.Parameter.Add(new NcPara("STA", 0, "&ST"));
                tNcDiff.Parameter.Add(new NcPara("SDu", 0, "&SDu"));
                // LenG divides HZ by the product of the cosines of WI and NEI, so a product of 0.8
                // gives 1.25 times HZ.
                tNcDiff.Parameter.Add(new NcPara("LenG", 0, "&HZ/(COS(&WI)*COS(&NEI))"));
                tNcDiff.Parameter.Add(new NcPara("Qm2", 0, "&Qm2"));
                tNcDiff.Movements.Add(new NcMovementRotationGRAD("&Nei", "0", "0"));
                tNcDiff.Movements.Add(new NcMovementRotationGRAD("0", "&Wi", "0"));
                tNcDiff.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
                tNcDiff.BooleanOperation = eBooleanOperation.SUBTRACT;
                tNcNode.Clients.Add(tNcDiff);

                return tNcNode;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return null;
            }
        }
    }
}
