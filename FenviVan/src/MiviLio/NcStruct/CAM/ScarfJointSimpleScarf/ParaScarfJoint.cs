/*
 * Builds the node for a scarf joint. New_CNC takes a base node from CncBase.New_CNC and stores the
 * inherited settings as parameters under short keys. It then adds one scarf-joint solid whose size
 * strings refer to those keys with &. Any exception is logged and null is returned, so callers
 * must check the result.
 */
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.ScarfJointSimpleScarf
{
    public class ParaScarfJoint : ParaBaseScarf
    {
        #region New Cnc and Versioning
        public NcNode New_CNC()
        {
            try
            {
                NcNode xCnc = CncBase.New_CNC();
                xCnc.Name = "ScarfJoint";
                xCnc.Parameter.Add(new NcPara("RL", this.RL));
                xCnc.Parameter.Add(new NcPara("L", this.dLapLength));
                xCnc.Parameter.Add(new NcPara("T", this.dDepth));
                xCnc.Parameter.Add(new NcPara("Boh", this.dDrillDia));
                xCnc.Parameter.Add(new NcPara("Arf", this.splinterFree));

                xCnc.Typ = 0x514;			// = 1300
                xCnc.RefPageTyp = this.refPage;

                // The size strings are looked up by key name, so renaming L or T in the parameters
                // above would detach the solid's lap length or depth.
                SolidScarfJoint solidScarfJoint = new SolidScarfJoint(xCnc, "SCARFJOINT", "&DSize", "&L", "&HZ", "&T");
                solidScarfJoint.Movements.Add(new NcMovementRotationGRAD("0", "0", "-90"));
                solidScarfJoint.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
                xCnc.Solids.Add(solidScarfJoint);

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
