/*
 * Builds the node for a brace shoulder as a parent node that holds the parameters and one child
 * node, CNC_DIFF_1, marked Difference, that carries the cutting solids. The child always gets a
 * shoulder solid. When iMorTen is 1 it also gets a tenon solid, which is itself marked Difference.
 * The child re-declares HZ, RL, Wi, T1, T2, Zap and Fu as expressions of the parent's parameters
 * so its solids can use them. Any exception is logged and null is returned.
 */
using System;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using FenviVan.MiviLio.NcStruct.Solids;
using Brivelin.PrilaZo;

namespace FenviVan.MiviLio.NcStruct.CAM.Shoulders
{
    public class ParaBraceShoulder : ParaBaseShoulder
    {
        public double dJoint = 0.0030;											// Variable Value		

        #region New Cnc and Versioning
        public NcNode New_CNC()
        {
            try
            {
                NcNode xCnc = CncBase.New_CNC();
                xCnc.Name = "BraceShoulder";

                NcNode newCncSaw = new NcNode(xCnc);
                newCncSaw.Name = "CNC_DIFF_1";

                SolidShoulder shoulderTop = new SolidShoulder(newCncSaw, "SHOULDER", "&DSize", "&DSize", "&HZ",
                    "&Wi", "&T1", "&T2", "&Fu");
                shoulderTop.Movements.Add(new NcMovementRotationGRAD("0", "0", "90"));
                // Moves the shoulder back along X by the horizontal run of the cut, HZ/tan(Wi);
                // with the default angle that is HZ/tan(30).
                shoulderTop.Movements.Add(new NcMovementTranslation("-(&HZ/(tan(&Wi)))", "0", "0"));
                shoulderTop.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
                newCncSaw.Solids.Add(shoulderTop);
                if (iMorTen == 1)
                {
                    // The tenon's length is HZ/sin(Wi) less T1/tan((180-Wi)/2); with Wi = 30 the
                    // inner angle is 75. Its third size is nonzero only when Zap is 1 and both Fu
                    // and T2 are 0. With the defaults dJoint 0.003 and dDepth2 0.04 it is
                    // therefore 0.
                    SolidTenon shoulderTenon = new SolidTenon(newCncSaw, "TENON",
                        "(&HZ/sin(&Wi))-(&T1/(tan((180-&Wi)/2)))", "0.04", "&DSize*(&Zap==1)*(&Fu==0)*(&T2==0)", "6");
                    shoulderTenon.Movements.Add(new NcMovementTranslation("0", "0", "(0.5*&DSize-0.04)"));
                    shoulderTenon.Movements.Add(new NcMovementRotationGRAD("0", "-90", "0"));
                    shoulderTenon.Movements.Add(new NcMovementTranslation("0", "0", "(((&HZ/sin(&Wi))-(&T1/(tan((180-&Wi)/2)))))*0.5"));
                    shoulderTenon.Movements.Add(new NcMovementRotationGRAD("0", "(180-90-&Wi)+atan(&T1/((&HZ/sin(&Wi))-(&T1/(tan((180-&Wi)/2)))))", "0"));
                    shoulderTenon.Movements.Add(new NcMovementTranslation("(&HZ/tan(&Wi))", "0", "0"));
                    // (&RL==0) gives 1 when RL is 0 and 0 otherwise. For RL values of 0 and 1 this
                    // is the opposite of the &RL flag that mirrors the shoulder.
                    shoulderTenon.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                    shoulderTenon.BooleanOperation = eBooleanOperation.Difference;
                    newCncSaw.Solids.Add(shoulderTenon);

                }

                xCnc.Parameter.Add(new NcPara("RL", this.RL));
                xCnc.Parameter.Add(new NcPara("Wi", this.dAngle));
                xCnc.Parameter.Add(new NcPara("T1", this.dDepth1));
                xCnc.Parameter.Add(new NcPara("T2", this.dDepth2));
                xCnc.Parameter.Add(new NcPara("Zap", this.iMorTen));
                xCnc.Parameter.Add(new NcPara("Fu", this.dJoint));
                xCnc.Parameter.Add(new NcPara("Arf", this.splinterFree));

                xCnc.Typ = 0x3E9;
                xCnc.RefPageTyp = this.refPage;



                newCncSaw.Parameter.Add(new NcPara("HZ", 0.0, "&HZ"));	    //Total Length of Saw Blade(mm)
                newCncSaw.Parameter.Add(new NcPara("RL", 0.0, "&RL"));
                newCncSaw.Parameter.Add(new NcPara("Wi", 0.0, "&Wi"));		//Angle of the Shoulder Cut
                newCncSaw.Parameter.Add(new NcPara("T1", 0.0, "&T1"));		//Depth 1
                newCncSaw.Parameter.Add(new NcPara("T2", 0.0, "&T2"));		//Depth 2
                newCncSaw.Parameter.Add(new NcPara("Zap", 0.0, "&Zap"));	//Tenon
                newCncSaw.Parameter.Add(new NcPara("Fu", 0.0, "&Fu"));    //Joint Value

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
