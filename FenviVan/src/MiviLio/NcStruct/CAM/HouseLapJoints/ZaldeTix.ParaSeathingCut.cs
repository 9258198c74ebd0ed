/*
 * Builds a seating cut node. New_CNC stores RL, the house length as L, dDepth as T and
 * splinterFree as Arf. It then adds one brick of length L, placed by a translation and a mirror
 * whose first argument is RL. On failure it logs and returns null.
 */
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;



namespace FenviVan.MiviLio.NcStruct.CAM.HouseLapJoints
{
    /// <summary>
    /// Seating Cut node of FenviVan
    /// </summary>
    public class ParaSeathingCut : ParaBaseHouseLapJoints
    {
        public Brivelin.CyNcStruct.NcNode New_CNC()
        {
            try
            {
                Brivelin.CyNcStruct.NcNode                   oNode;
                Brivelin.CyNcStruct.Solids.SolidBrick       oBrick;
                //
                oNode = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                oNode.Name = "SeathingCut";
                oNode.Parameter.Add(new NcPara("RL", RL));                 
                oNode.Parameter.Add(new NcPara("L", dHouseLength)); 
                oNode.Parameter.Add(new NcPara("T", dDepth));
                oNode.Parameter.Add(new NcPara("Arf", splinterFree));
                //
                oNode.Typ = 303;
                oNode.RefPageTyp = refPage;
                //
                oBrick = new Brivelin.CyNcStruct.Solids.SolidBrick(oNode, "BRICK", "&L", "&DSize", "&DSIZE");
                // Shifts back by half of L and in z by T less half of DSize, so L 200, DSize 1000
                // and T 20 give -100 and -480.
                oBrick.Movements.Add(new Brivelin.CyNcStruct.NcMovementTranslation("-0.5*&L", "0", "-0.5*&DSize+&T"));
                oBrick.Movements.Add(new Brivelin.CyNcStruct.NcMovementMirrow("&RL", "0", "0"));
                oNode.Solids.Add(oBrick);
                //
                return oNode;
            }
            catch (System.Exception ex)
            {
                // Any failure is logged and yields null.
                Brivelin.PrilaZo.Logging.Log(this, ex);
                return null;
            }
        }
    }
}
