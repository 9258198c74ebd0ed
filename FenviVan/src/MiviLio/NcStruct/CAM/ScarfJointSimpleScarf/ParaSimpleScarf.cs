/*
 * Builds the node for a simple scarf. It uses two depths and a cut count in place of the inherited
 * dDepth. New_CNC fills a base node with parameters, sets the type and reference side, and adds
 * one solid sized by &L, &T1 and &T2. On any exception it logs and returns null.
 */
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.ScarfJointSimpleScarf
{
    public class ParaSimpleScarf : ParaBaseScarf
    {
        /// <summary>
        /// Anz, Boh and Arf go into the node's parameters, but the solid's expressions below read
        /// only DSize, L, HZ, T1 and T2.
        /// </summary>
        public int iCntDrill = 2;												//Number of Cuts
        public double dDepth1 = 0.020;											//Depth 1
        public double dDepth2 = 0.030;											//Depth 2

        #region New Cnc and Versioning	
        public NcNode New_CNC()
        {
            try
            {
                NcNode xCnc = CncBase.New_CNC();
                xCnc.Name = "SimpleScarf";
                xCnc.Parameter.Add(new NcPara("RL", this.RL));
                xCnc.Parameter.Add(new NcPara("L", this.dLapLength));
                xCnc.Parameter.Add(new NcPara("T1", this.dDepth1));
                xCnc.Parameter.Add(new NcPara("T2", this.dDepth2));
                xCnc.Parameter.Add(new NcPara("Anz", this.iCntDrill));
                xCnc.Parameter.Add(new NcPara("Boh", this.dDrillDia));
                xCnc.Parameter.Add(new NcPara("Arf", this.splinterFree));

                xCnc.Typ = 0x4B0;			// = 1200
                xCnc.RefPageTyp = this.refPage;

                SolidSimpleScarf solidSimpleScarf = new SolidSimpleScarf(xCnc, "SIMPLESCARF", "&DSize", "&L", "&HZ", "&T1", "&T2");

                solidSimpleScarf.Movements.Add(new NcMovementRotationGRAD("0", "0", "-90"));
                // Shifts the solid by the second depth along Z. This step is added after the
                // quarter turn about Z and before the mirror chosen by RL.
                solidSimpleScarf.Movements.Add(new NcMovementTranslation("0", "0", "&T2"));
                solidSimpleScarf.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
                xCnc.Solids.Add(solidSimpleScarf);

                return xCnc;
            }
            catch (System.Exception ex)
            {
                Brivelin.PrilaZo.Logging.Log(this, ex);
                return null;
            }
        }
        #endregion
    }
}
