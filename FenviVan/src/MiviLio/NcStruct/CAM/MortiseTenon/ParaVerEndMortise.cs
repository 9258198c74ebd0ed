/*
 * Builds an NC node with the same child layout and placement as the tenon builder, but the tenon
 * solid is united with the brick. It sits at 0.5*DSize-Tiefe, and the child is united into the
 * parent rather than subtracted. The tenon type is fixed at "6", and no Eck or Gef parameters are
 * exported. Any exception is logged and yields null.
 */
using System;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;
using Brivelin.PrilaZo;
using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.MortiseTenon
{
    public class ParaVerEndMortise : ParaBaseTenon
    {
        public double dAngle = 60;

        public ParaVerEndMortise()
        {
        }

        public NcNode New_CNC()
        {
            try
            {
                NcNode node = CncBase.New_CNC(); // machining NC-Node
                node.Name = "VerEndMortise";

                // Solidboolean
                NcNode nBoolean1 = new NcNode(node);
                nBoolean1.Name = "CNC_DIFF_1";

                // Brick fuer Abhobeln
                SolidBrick bk = new SolidBrick(nBoolean1, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                // Same 1/0 switch as the tenon: -0.5*Laenge when Laenge is nonzero, else
                // -(HZ1-Ab).
                bk.Movements.Add(new NcMovementTranslation("((-0.5*&Laenge)*(&Laenge!=0))-((&HZ1-&Ab)*(&Laenge==0))", "0", "0.5*&DSIZE"));
                nBoolean1.Solids.Add(bk);

                string tenonTyp = "6";
                // Length falls back to HZ1-2*Ab when Laenge is 0; dForm is not consulted here.
                SolidTenon tv = new SolidTenon(nBoolean1, "TENON", "(&Laenge*(&Laenge!=0))+((&HZ1-2*&Ab)*(&Laenge==0))", "&Breite", "&DSize", tenonTyp);
                // Placed half DSize up less Tiefe, the sign-reversed position of the tenon
                // builder's solid.
                tv.Movements.Add(new NcMovementTranslation("((-0.5*&Laenge)*(&Laenge!=0))-((0.5*&HZ1-&Ab)*(&Laenge==0))", "0", "0.5*&DSize-&Tiefe"));
                tv.BooleanOperation = eBooleanOperation.eUnite;
                nBoolean1.Solids.Add(tv);
                node.Parameter.Add(new NcPara("RL", RL));
                node.Parameter.Add(new NcPara("Wi", dAngle));
                node.Parameter.Add(new NcPara("B", dWidth));
                node.Parameter.Add(new NcPara("T", dDepth));
                node.Parameter.Add(new NcPara("Abs", dBackCut));
                node.Parameter.Add(new NcPara("L", dTenLength));

                node.Typ = 505;
                node.RefPageTyp = refPage;

                nBoolean1.Parameter.Add(new NcPara("HZ1", 0, "&HZ"));
                nBoolean1.Parameter.Add(new NcPara("Laenge", 0, "&L"));
                nBoolean1.Parameter.Add(new NcPara("Breite", 0, "&B"));
                nBoolean1.Parameter.Add(new NcPara("Tiefe", 0, "&T"));
                nBoolean1.Parameter.Add(new NcPara("Hoehe", 0, "&HZ"));
                // No eckig parameter is added, matching the absence of Eck on the parent.
                nBoolean1.Parameter.Add(new NcPara("Ab", 0, "&Abs"));

                nBoolean1.Movements.Add(new NcMovementTranslation("&Abs*(-1)", "0", "0"));
                nBoolean1.Movements.Add(new NcMovementRotationGRAD("0", "-90", "-90"));
                nBoolean1.Movements.Add(new NcMovementRotationGRAD("0", "0", "&Wi"));
                nBoolean1.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
                nBoolean1.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));

                // The child is united, not subtracted, into the parent.
                nBoolean1.BooleanOperation = eBooleanOperation.eUnite;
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
