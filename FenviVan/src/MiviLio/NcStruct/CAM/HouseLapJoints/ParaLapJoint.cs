using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct.CAM;

namespace FenviVan.MiviLio.NcStruct.CAM.HouseLapJoints
{
    //Parameterclass
    //Para.RL
    //Para.L : Länge des Zapfen (0= volle Zapfenlänge)
    //Para.T1 von T1 Zapfentiefe an der Unterseite
    //Para.T2 von T2: Zapfentiefe an der Oberseite       
    //Para.dAngle von Wi Kippwinkel des Zapfens,größer 90°: Stollenverschrägung
    //Para.splinterFree von Arf Ausrissfrei (neues Tool zur Ausrissfreien Fräsung)
        
    public class ParaLapJoint : ParaBaseHouseLapJoints
    {
        #region Parameters
        public double dDepth1 = 40 / 1000.0;
        public double dDepth2 = 30 / 1000.0;
        public double dAngle = 10;
        #endregion
        //Parameterkopierer für normale Abbundnode
        public NcNode New_CNC()
        {
            try
            {
                //NcNode
                NcNode nCNC = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                nCNC.Name = "LapJoint";
                //NcPara
                nCNC.Parameter.Add(new NcPara("RL", RL, null));
                nCNC.Parameter.Add(new NcPara("L", dHouseLength, null));
                nCNC.Parameter.Add(new NcPara("T1", dDepth1, null));
                nCNC.Parameter.Add(new NcPara("T2", dDepth2, null));
                nCNC.Parameter.Add(new NcPara("Wi", dAngle, null));
                nCNC.Parameter.Add(new NcPara("Arf", splinterFree, null ));
                nCNC.Typ = 302;
                nCNC.RefPageTyp = refPage;

                //Solid
                SolidBrick brick = new SolidBrick(nCNC, "BRICK", "&L", "&DSize", "&DSIZE");
                // Centres length and height only; Y is then shifted by half WY to the other side
                // from the housings.
                brick.Movements.Add(new NcMovementTranslation("-0.5*&L", "0", "-0.5*&DSize"));
                brick.Movements.Add(new NcMovementRotationGRAD("-&Wi", "0", "0"));
                // Lifts the brick by T2 after the Wi tilt, so T1 is passed on but not used by this
                // solid.
                brick.Movements.Add(new NcMovementTranslation("0", "0.5*&WY", "&T2"));
                brick.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));

                nCNC.Solids.Add(brick);

                return nCNC;
            }
            catch (System.Exception ex) { Brivelin.PrilaZo.Logging.Log(this, ex); return null; }
        }
    }
}
