/*
 * Builds a parallelogram housing NC node of type 301. The fields go into NcPara entries, and a
 * SolidParallelo is sized and placed by expressions over them, DSize and WY. Exceptions are logged
 * and make the method return null.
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
    //Para.L: Länge des Zapfens (0 = zur gegenseitigen Ausdehnung des Balkens)
    //Para.B von W: Zapfenbreite (0 = DSIZE Zapfenbreite)
    //Para.T von D: Schulterbreite
    //Para.Wi von Wi
    //Para.Nei von Nei 
    //Para.Arf von Arf

    public class ParaParalleloHousing : ParaBaseHouseLapJoints
    {
        #region Parameters

        public double dBevel = 30;
        public double dAngle = 60;
        #endregion
        //Parameterkopierer für normale Abbundnode
        public NcNode New_CNC()
        {
            try
            {
                //NcNode
                NcNode nCNC = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                nCNC.Name = "ParalleloHousing";
                //NcPara
                nCNC.Parameter.Add(new NcPara("RL", RL, null));
                nCNC.Parameter.Add(new NcPara("L", dHouseLength, null));
                nCNC.Parameter.Add(new NcPara("B", dWidth, null));
                nCNC.Parameter.Add(new NcPara("T", dDepth, null));
                nCNC.Parameter.Add(new NcPara("Wi", dAngle, null));
                nCNC.Parameter.Add(new NcPara("Nei", dBevel, null));
                nCNC.Parameter.Add(new NcPara("Arf",  splinterFree, null ));
                nCNC.Typ = 301;
                nCNC.RefPageTyp = refPage;

                //Solid
                NcStruct.Solids.SolidParallelo parallelo = new NcStruct.Solids.SolidParallelo(nCNC, "PARA", "&DSIZE", "&L", "&DSize*(&B==0)+&B", "&Wi");
                // Turns the solid before the centring shift, so that shift acts on the solid after
                // it has been turned.
                parallelo.Movements.Add(new NcMovementRotationGRAD("0", "90", "-90"));
                parallelo.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "-0.5*&DSize"));
                // The Nei bevel is applied after centring and before the T shift, so the depth
                // offset is added after tilting. The default Nei 30 rotates by -30 degrees.
                parallelo.Movements.Add(new NcMovementRotationGRAD("0", "&Nei*(-1)", "0"));
                parallelo.Movements.Add(new NcMovementTranslation("0", "0", "&T"));
                parallelo.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));

                nCNC.Solids.Add(parallelo);

                return nCNC;
            }
            catch (System.Exception ex) { Brivelin.PrilaZo.Logging.Log(this, ex); return null; }
        }
    }
}
