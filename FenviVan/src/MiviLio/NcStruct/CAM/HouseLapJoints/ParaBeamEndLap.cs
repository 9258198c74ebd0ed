/*
 * Builds a beam end lap NC node of type 304. The fields are copied into named NcPara entries, and
 * one brick solid is described by expressions over those names and the beam sizes DSize and WY.
 * The node carries formulas, not computed geometry, so renaming a parameter here breaks every
 * expression that uses it. On any exception the error is logged and null is returned.
 */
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
    //Para.L a.Länge des Zapfen (0 = volle Zapfenlänge)  
    //Para.B von W: Zapfenbreite (0= DSIZE Zapfenbreite)
    //Para.T von D Schulterbreite
    //Para.Wi von Wi
    //Para.Arf von Arf
    //Para.Frei von Frei
    public class ParaBeamEndLap : ParaBaseHouseLapJoints
    {
        #region Parameters
        public double dAngle = 60;
        public int iTool = 0;
        public int reliefCut = 0;
        #endregion
        //Parameterkopierer für normale Abbundnode//
        public NcNode New_CNC()
        {
            try
            {
                //NcNode//
                NcNode nCNC = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                nCNC.Name = "BeamEndLap";
                //NcPara//
                nCNC.Parameter.Add(new NcPara("RL", RL, null));
                nCNC.Parameter.Add(new NcPara("L", dHouseLength, null));
                nCNC.Parameter.Add(new NcPara("B", dWidth, null));
                nCNC.Parameter.Add(new NcPara("T", dDepth, null));
                nCNC.Parameter.Add(new NcPara("Wi", dAngle, null));
                nCNC.Parameter.Add(new NcPara("Arf", splinterFree, null));
                nCNC.Parameter.Add(new NcPara("Frei", reliefCut, null));
                nCNC.Typ = 304;
                nCNC.RefPageTyp = refPage;

                //Solid//
                SolidBrick brick = new SolidBrick(nCNC, "BRICK", "&DSize", "&DSize*(&L==0)+&L", "&DSize*(&B==0)+&B");
                brick.Movements.Add(new NcMovementTranslation("-&DSize*0.5", "0", "0"));
                brick.Movements.Add(new NcMovementTranslation("&T", "0", "0"));
                // The rotation comes after the DSize and T shifts, so it swings the brick that has
                // already been moved. Wi 60 turns it 30 degrees, and Wi 90 does not turn it at
                // all.
                brick.Movements.Add(new NcMovementRotationGRAD("0", "0", "(90-&Wi)"));
                brick.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
                brick.Movements.Add(new NcMovementMirrow("(&RL==0)", "0", "0"));

                nCNC.Solids.Add(brick);

                return nCNC;
            }
            catch (System.Exception ex) { Brivelin.PrilaZo.Logging.Log(this, ex); return null; }
        }
    }
}
