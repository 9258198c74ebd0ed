/*
 * Builds a ridge lap machining node from the public fields and the inherited house lap values.
 * New_CNC creates an outer node and stores eight fields on it as named parameters. It then adds
 * one client node with two DSIZE bricks, and that node's parameters are expressions naming six of
 * the outer parameters. Any exception is logged and yields null, so callers must check the result.
 */
using System;
using Brivelin.CyNcStruct;

namespace FenviVan.MiviLio.NcStruct.CAM.HouseLapJoints
{
    /// <summary>
    /// Ridge Lap Function node of FenviVan
    /// </summary>
    public class ParaRidgeLap : ParaBaseHouseLapJoints
    {
        /// <summary>
        /// Stored as Lage, which is the second argument of the first brick's mirror movement.
        /// </summary>
        public int iLocation;
        /// <summary>
        /// Stored as Nei. Together with dOppPitch it gives both bricks the tilt "-90+Nei+NGs", so
        /// the defaults 30 and 30 give -30.
        /// </summary>
        public double dBevel = 30.0;
        public double dOppPitch = 30.0;
        public double dBackCut = 0.01;
        public double dDrillDia = 0.01;

        /// <summary>
        /// Create new Ridge Lap functional node
        /// </summary>
        /// <returns></returns>
        public NcNode New_CNC()
        {
            try
            {
                NcNode oNode, oNode3;
                Brivelin.CyNcStruct.Solids.SolidBrick oBrick;
                //
                oNode = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                oNode.Name = "RidgeLap";
                oNode3 = new NcNode(oNode); oNode3.Name = "CNC_DIFF_1";

                //Brick 1

                oBrick = new Brivelin.CyNcStruct.Solids.SolidBrick((Brivelin.CyNcStruct.NcBaseNode)oNode3, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                // The x offset is half the brick size minus the house length, so DSize 100 and HGs
                // 20 give 30.
                oBrick.Movements.Add(new NcMovementTranslation("0.5*&DSize-&HGs", "-0.5*&DSize", "0"));
                oBrick.Movements.Add(new NcMovementRotationGRAD("0", "-90+&Nei+&NGs", "0"));
                oBrick.Movements.Add(new NcMovementMirrow("0", "&Lage", "0"));
                // Turns by 180*RL about the third axis, so RL 0 gives no turn and RL 1 gives 180.
                oBrick.Movements.Add(new NcMovementRotationGRAD("0", "0", "180*&RL"));
                oNode3.Solids.Add(oBrick);

                //Brick 2

                oBrick = new Brivelin.CyNcStruct.Solids.SolidBrick((Brivelin.CyNcStruct.NcBaseNode)oNode3, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
                oBrick.Movements.Add(new NcMovementTranslation("0.5*&DSize-&RS", "0", "0"));
                oBrick.Movements.Add(new NcMovementRotationGRAD("0", "-90+&Nei+&NGs", "0"));
                oBrick.Movements.Add(new NcMovementRotationGRAD("0", "0", "180*&RL"));
                // Only this second brick is set as a difference, and its offset subtracts RS,
                // which comes from dBackCut.
                oBrick.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.eBoolDifference;
                oNode3.Solids.Add(oBrick);

                oNode.Parameter.Add(new NcPara("RL", RL));
                oNode.Parameter.Add(new NcPara("Lage", iLocation));
                oNode.Parameter.Add(new NcPara("HGs", dHouseLength));
                oNode.Parameter.Add(new NcPara("Nei", dBevel));
                oNode.Parameter.Add(new NcPara("NGs", dOppPitch));
                oNode.Parameter.Add(new NcPara("RS", dBackCut));
                oNode.Parameter.Add(new NcPara("Boh", dDrillDia));
                oNode.Parameter.Add(new NcPara("Arf", splinterFree));
                //
                oNode.Typ = 1100;
                oNode.RefPageTyp = refPage;
                // Each client parameter is the expression of the outer one with the same name. Boh
                // and Arf stay on the outer node only.
                oNode3.Parameter.Add(new NcPara("RL", 0, "&RL"));
                oNode3.Parameter.Add(new NcPara("Lage", 0, "&Lage"));
                oNode3.Parameter.Add(new NcPara("HGs", 0, "&HGs"));
                oNode3.Parameter.Add(new NcPara("Nei", 0, "&Nei"));
                oNode3.Parameter.Add(new NcPara("NGs", 0, "&NGs"));
                oNode3.Parameter.Add(new NcPara("RS", 0, "&RS"));
                oNode3.BooleanOperation = Brivelin.CyNcStruct.eBooleanOperation.eBoolDifference;
                //
                oNode.Clients.Add(oNode3);
                //
                return oNode;
            }
            catch (Exception Exc)
            {
                Brivelin.PrilaZo.Logging.Log(this, Exc);
                return null;
            }
        }
    }
}
