/*
 * Builds the node for a girt shoulder: a parent node holding the parameters and one Difference
 * child, CNC_DIFF_1. The child's solids are a stock brick of height HoeA and a shoulder marked
 * Difference. When iMorTen is 1 a tenon marked Join is added as well. The child copies the
 * parent's values under names ending in A, and its solids read those copies. The child's own
 * movements instead read the unsuffixed &HZ, &Hoe, &Wi and &RL. Any exception is logged and null
 * is returned.
 */
using System;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.PrilaZo;
using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Shoulders
{
    public class ParaGirtShoulder : ParaBaseShoulder
    {
        public double dBraceHeigth = 0.18;										// Variable Value

        #region New Cnc and Versioning
        public NcNode New_CNC()
        {
            try
            {
                NcNode xCnc = CncBase.New_CNC();
                xCnc.Name = "GirtShoulder";

                NcNode newCncSaw = new NcNode(xCnc);
                newCncSaw.Name = "CNC_DIFF_1";

                SolidBrick brickStock = new SolidBrick(newCncSaw, "BRICK", "&DSIZE", "&DSIZE", "&HoeA");
                // Lifts the brick by half its height; with the default dBraceHeigth of 0.18 that
                // is 0.09 along Z.
                brickStock.Movements.Add(new NcMovementTranslation("0", "0", "(0.5*&HoeA)"));
                newCncSaw.Solids.Add(brickStock);

                SolidShoulder shoulderBottom = new SolidShoulder(newCncSaw, "SHOULDER", "&DSize", "&DSize", "&HoeA", "&WiA", "&T1A", "&T2A", "0");
                shoulderBottom.Movements.Add(new NcMovementRotationGRAD("0", "0", "90"));
                shoulderBottom.Movements.Add(new NcMovementTranslation("-(&HoeA/(tan(&WiA)))", "0", "0"));
                // The mirror flag here is the constant 1 rather than RL, and the shoulder above is
                // given a joint size of 0.
                shoulderBottom.Movements.Add(new NcMovementMirrow("1", "0", "0"));
                shoulderBottom.BooleanOperation = eBooleanOperation.Difference;
                newCncSaw.Solids.Add(shoulderBottom);


                if (iMorTen == 1)
                {
                    // Uses the same length and placement expressions as the brace tenon, but with
                    // the A-suffixed copies. Its third size is nonzero only when ZapA is 1 and T2A
                    // is 0. This tenon is joined rather than subtracted and has no mirror step.
                    SolidTenon tenonTop = new SolidTenon(newCncSaw, "TENON", "(&HoeA/sin(&WiA))-(&T1A/(tan((180-&WiA)/2)))",
                        "0.04", "&DSize*(&ZapA==1)*(&T2A==0)", "5");
                    tenonTop.Movements.Add(new NcMovementTranslation("0", "0", "(0.5*&DSize-0.04)"));
                    tenonTop.Movements.Add(new NcMovementRotationGRAD("0", "-90", "0"));
                    tenonTop.Movements.Add(new NcMovementTranslation("0", "0", "(((&HoeA/sin(&WiA))-(&T1A/(tan((180-&WiA)/2)))))*0.5"));
                    tenonTop.Movements.Add(new NcMovementRotationGRAD("0", "(180-90-&WiA)+atan(&T1A/((&HoeA/sin(&WiA))-(&T1A/(tan((180-&WiA)/2)))))", "0"));
                    tenonTop.Movements.Add(new NcMovementTranslation("(&HoeA/tan(&WiA))", "0", "0"));
                    tenonTop.BooleanOperation = eBooleanOperation.Join;
                    newCncSaw.Solids.Add(tenonTop);
                }

                xCnc.Parameter.Add(new NcPara("RL", this.RL));
                xCnc.Parameter.Add(new NcPara("Wi", this.dAngle));
                xCnc.Parameter.Add(new NcPara("T1", this.dDepth1));
                xCnc.Parameter.Add(new NcPara("T2", this.dDepth2));
                xCnc.Parameter.Add(new NcPara("Zap", this.iMorTen));
                xCnc.Parameter.Add(new NcPara("Hoe", this.dBraceHeigth));
                xCnc.Parameter.Add(new NcPara("Arf", this.splinterFree));

                xCnc.Typ = 0x3E8;
                xCnc.RefPageTyp = this.refPage;

                newCncSaw.Parameter.Add(new NcPara("HZA", 0.0, "&HZ"));	    //Total Length of Saw Blade(mm)
                newCncSaw.Parameter.Add(new NcPara("RLA", 0.0, "&RL"));
                newCncSaw.Parameter.Add(new NcPara("WiA", 0.0, "&Wi"));		//Angle of the Shoulder Cut
                newCncSaw.Parameter.Add(new NcPara("T1A", 0.0, "&T1"));		//Depth 1
                newCncSaw.Parameter.Add(new NcPara("T2A", 0.0, "&T2"));		//Depth 2
                newCncSaw.Parameter.Add(new NcPara("ZapA", 0.0, "&Zap"));	//Tenon
                newCncSaw.Parameter.Add(new NcPara("HoeA", 0.0, "&Hoe"));	//Brace Height

                //Moves the Cut from the origin of the solid
                newCncSaw.Movements.Add(new NcMovementTranslation("0", "0", "((&HZ-&Hoe)/2)"));
                // The child is offset by (HZ-Hoe)/2, turned 180 about X, then offset by
                // (HZ-Hoe)/2+Hoe. For example, with HZ 0.24 and Hoe 0.18 the two offsets are 0.03
                // and 0.21.
                newCncSaw.Movements.Add(new NcMovementRotationGRAD("180", "0", "0"));
                newCncSaw.Movements.Add(new NcMovementTranslation("0", "0", "((&HZ-&Hoe)/2+&Hoe)"));
                newCncSaw.Movements.Add(new NcMovementRotationGRAD("0", "-&Wi", "0"));
                // After the tilt by -Wi about Y, this adds a half turn about Z when RL is 0 and no
                // turn otherwise.
                newCncSaw.Movements.Add(new NcMovementRotationGRAD("0", "0", "(&RL==0)*180"));


                newCncSaw.BooleanOperation = eBooleanOperation.Difference;
                xCnc.Clients.Add(newCncSaw);

                return xCnc;
            }
            catch (Exception err)
            {
                Logging.Log(this, err);
                return null;
            }
        }
        #endregion
    }
}
