/*
 * Builds an NC node for a tenon. A child node holds a DSIZE brick and a tenon solid subtracted
 * from it, and the child is itself subtracted, so the brick's material is removed except the
 * tenon's shape. Lengths fall back to HZ and the back cut when L is 0. The whole child is shifted
 * by -Abs, rotated, angled by Wi, mirrored by RL and centred by WY. Any exception is logged and
 * yields null.
 */
using System;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;
using Brivelin.PrilaZo;
using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.MortiseTenon
{
    public class ParaTenonVert : ParaBaseTenon
    {
        public double dAngle = 60;
        public int iChamfered = 1;

        public ParaTenonVert()
        {
        }

        public NcNode New_CNC()
        {
            try
            {
                NcNode node = CncBase.New_CNC(); // machining NC-Node
                node.Name = "TenonVert";

                // Solidboolean
                NcNode nBoolean1 = new NcNode(node);
                nBoolean1.Name = "CNC_DIFF_1";

                // Brick fuer Abhobeln
                SolidBrick bk = new SolidBrick(nBoolean1, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                // (&Laenge!=0) and (&Laenge==0) act as 1/0 switches picking one term. Nonzero
                // Laenge shifts the brick by -0.5*Laenge. With Laenge 0, HZ1 0.2 and Ab 0.02 the
                // shift is -0.18.
                bk.Movements.Add(new NcMovementTranslation("((-0.5*&Laenge)*(&Laenge!=0))-((&HZ1-&Ab)*(&Laenge==0))", "0", "0.5*&DSIZE"));
                nBoolean1.Solids.Add(bk);

                string tenonTyp = "6";
                // An exact comparison: only dForm equal to 1 selects type "0"; every other value
                // keeps "6".
                if (dForm == 1)
                {
                    tenonTyp = "0";
                }
                // The tenon's length is Laenge, or HZ1-2*Ab when Laenge is 0; with HZ1 0.2 and Ab
                // 0.02 that gives 0.16.
                SolidTenon tv = new SolidTenon(nBoolean1, "TENON", "(&Laenge*(&Laenge!=0))+((&HZ1-2*&Ab)*(&Laenge==0))", "&Breite", "&DSize", tenonTyp);
                // Shifted down half DSize and back up by Tiefe, so Tiefe sets how far the tenon's
                // body reaches into the brick.
                tv.Movements.Add(new NcMovementTranslation("((-0.5*&Laenge)*(&Laenge!=0))-((0.5*&HZ1-&Ab)*(&Laenge==0))", "0", "-0.5*&DSize+&Tiefe"));
                tv.BooleanOperation = eBooleanOperation.eSubtraction;
                nBoolean1.Solids.Add(tv);
                node.Parameter.Add(new NcPara("RL", RL));
                node.Parameter.Add(new NcPara("B", dWidth));
                node.Parameter.Add(new NcPara("T", dDepth));
                node.Parameter.Add(new NcPara("L", dTenLength));
                node.Parameter.Add(new NcPara("Abs", dBackCut));
                node.Parameter.Add(new NcPara("Wi", dAngle));
                node.Parameter.Add(new NcPara("Eck", dForm));
                node.Parameter.Add(new NcPara("Gef", iChamfered));

                node.Typ = 501;
                node.RefPageTyp = refPage;

                // HZ1 and Hoehe both take &HZ.
                nBoolean1.Parameter.Add(new NcPara("HZ1", 0, "&HZ"));
                nBoolean1.Parameter.Add(new NcPara("Laenge", 0, "&L"));
                nBoolean1.Parameter.Add(new NcPara("Breite", 0, "&B"));
                nBoolean1.Parameter.Add(new NcPara("Tiefe", 0, "&T"));
                nBoolean1.Parameter.Add(new NcPara("Hoehe", 0, "&HZ"));
                nBoolean1.Parameter.Add(new NcPara("eckig", 0, "&Eck"));
                nBoolean1.Parameter.Add(new NcPara("Ab", 0, "&Abs"));

                // The back-cut shift comes first, so the rotations that follow also turn that
                // offset.
                nBoolean1.Movements.Add(new NcMovementTranslation("&Abs*(-1)", "0", "0"));
                nBoolean1.Movements.Add(new NcMovementRotationGRAD("0", "-90", "-90"));
                nBoolean1.Movements.Add(new NcMovementRotationGRAD("0", "0", "&Wi"));
                nBoolean1.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
                nBoolean1.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));

                nBoolean1.BooleanOperation = eBooleanOperation.eSubtraction;
                node.Clients.Add(nBoolean1);
                return node;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return null;
            }
        }

    }
}
