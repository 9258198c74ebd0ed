/*
 * Builds a single-node tree for a drilling. The root from CncBase.New_CNC holds RL, diameter,
 * depth and angle as literal parameters. A cylinder sized from them is added straight to that
 * node, with no child node in between.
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
    public class ParaBeamEndDrilling : ParaBaseDrilling
    {
        public int RL = 0;
        public double dAngle = 90;

        public NcNode New_CNC()
        {
            try
            {
                NcNode tNcNode = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                tNcNode.Name = "BeamEndDrilling";
                tNcNode.Parameter.Add(new NcPara("RL", RL, null));
                tNcNode.Parameter.Add(new NcPara("Boh", dDrillDia, null));
                tNcNode.Parameter.Add(new NcPara("LT", dDepth, null));
                tNcNode.Parameter.Add(new NcPara("Wi", dAngle, null));

                // CNC-Type
                tNcNode.Typ = 401;
                tNcNode.RefPageTyp = refPage;

                // The cylinder is twice LT long with half of Boh as its radius, so the defaults
                // give 0.2 and 0.005.
                SolidZylinder dZylinder = new SolidZylinder(tNcNode, "ZYLINDER", "&LT*2", "0.5*&Boh", "8");
                dZylinder.Movements.Add(new NcMovementRotationGRAD("0", "90", "0"));
                // Turns about Z by 90-Wi, so the default Wi of 90 adds no turn and a Wi of 60
                // gives 30.
                dZylinder.Movements.Add(new NcMovementRotationGRAD("0", "0", "90-&Wi"));
                // Mirrors in X when RL is 0, before the Y shift of half WY.
                dZylinder.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));
                dZylinder.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
                tNcNode.Solids.Add(dZylinder);

                return tNcNode;
            }
            catch (Exception ex)
            {
                // Any exception is logged and yields null.
                Logging.Log(this, ex);
                return null;
            }
        }
    }
}
