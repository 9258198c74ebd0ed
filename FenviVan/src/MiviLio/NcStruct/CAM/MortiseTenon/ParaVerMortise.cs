/*
 * Builds an NC node with one tenon solid attached directly to the node, without a child boolean
 * node. The solid is turned by 90-Wi about z. When the depth is positive it is lowered half DSIZE
 * and raised by T before the Nei bevel and the WY centring; otherwise only bevel and centring
 * apply. RL is not exported here. Any exception is logged and yields null.
 */
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.PrilaZo;
using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.MortiseTenon
{
    public class ParaVerMortise : ParaBaseTenon
    {
        public double dAngle = 60;
        public double dBevel;

        public NcNode New_CNC()
        {
            try
            {
                NcNode node = CncBase.New_CNC(); // machining NC-Node
                node.Name = "VerMortise";

                node.Parameter.Add(new NcPara("L", dTenLength));
                node.Parameter.Add(new NcPara("T", dDepth));
                node.Parameter.Add(new NcPara("B", dWidth));
                node.Parameter.Add(new NcPara("Wi", dAngle));
                node.Parameter.Add(new NcPara("Nei", dBevel));

                node.Typ = 503;
                node.RefPageTyp = refPage;

                string tenonTyp = "6";
                SolidTenon tv = new SolidTenon(node, "TENON", "&L", "&B", "&DSize", tenonTyp);
                // With the default Wi of 60 the z rotation is 30.
                tv.Movements.Add(new NcMovementRotationGRAD("0", "0", "90-&Wi"));
                // Depths at or below 0.00001 skip both z shifts, leaving the solid at its
                // constructed height.
                if (dDepth > 0.00001)
                {
                    tv.Movements.Add(new NcMovementTranslation("0", "0", "-0.5*&DSIZE"));
                    tv.Movements.Add(new NcMovementTranslation("0", "0", "&T"));
                    // The bevel is applied after the depth shift, so it turns the already lowered
                    // solid.
                    tv.Movements.Add(new NcMovementRotationGRAD("&Nei", "0", "0"));
                    tv.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
                }
                else
                {
                    tv.Movements.Add(new NcMovementRotationGRAD("&Nei", "0", "0"));
                    tv.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
                }
                node.Solids.Add(tv);
                return node;
            }
            catch (System.Exception ex)
            {
                // Any exception is logged and yields null.
                Logging.Log(this, ex);
                return null;
            }

        }

    }
}
