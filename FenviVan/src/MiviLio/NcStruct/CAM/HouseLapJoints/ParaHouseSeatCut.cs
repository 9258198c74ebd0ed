using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct.CAM;

namespace FenviVan.MiviLio.NcStruct.CAM.HouseLapJoints
{
    //Parameterclass
    //Para.L von W an: Länge 
    //Para.RL
    //Para.B von D an: Zapfenbreite
    //Para.T1 von T1 an: Zapfentiefe an der Oberseite
    //Para.T2 in T2 an: Zapfentiefe an der Unterseite
    //Para.Nei von Nei
    //Para.Arf von Arf

    public class ParaHouseSeatCut : ParaBaseHouseLapJoints
    {
        #region Parameters
        public double dBevel = 30;
        public double dDepth1 = 40 / 1000.0;
        public double dDepth2 = 30 / 1000.0;
        #endregion
        //Parameterkopierer für normale Abbundnode
        public NcNode New_CNC()
        {
            try
            {
                //NcNode
                NcNode nCNC = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                nCNC.Name = "HouseSeatCut";
                //NcPara
                nCNC.Parameter.Add(new NcPara("RL", RL, null));
                nCNC.Parameter.Add(new NcPara("L", dHouseLength, null));
                nCNC.Parameter.Add(new NcPara("B", dWidth, null));
                nCNC.Parameter.Add(new NcPara("T1", dDepth1, null));
                nCNC.Parameter.Add(new NcPara("T2", dDepth2, null));
                nCNC.Parameter.Add(new NcPara("Nei", dBevel, null));
                nCNC.Parameter.Add(new NcPara("Arf", splinterFree, null));
                nCNC.Typ = 300;
                nCNC.RefPageTyp = refPage;

                //Solids
                SolidBrick brick = new SolidBrick(nCNC, "BRICK", "&L", "(&DSize*(&B==0)+&B)", "&DSIZE");
                // Centres the brick before tilting it by Nei around the Y axis.
                brick.Movements.Add(new NcMovementTranslation("-0.5*&L", "-0.5*&WY", "-0.5*&DSize"));
                brick.Movements.Add(new NcMovementRotationGRAD("0", "&Nei*(-1)", "0"));
                // The depth shift by T1 comes after the tilt, so it moves along the unrotated Z
                // axis; T2 is written as a parameter but not used by this solid.
                brick.Movements.Add(new NcMovementTranslation("0", "0", "&T1"));
                brick.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));

                nCNC.Solids.Add(brick);

                return nCNC;
            }
            catch (System.Exception ex) { Brivelin.PrilaZo.Logging.Log(this, ex); return null; }
        }
    }
}
