/*
 * Builds a compound housing NC node of type 306. The fields become NcPara entries, and one brick
 * solid is defined by expressions over them. The brick is L long and DSize in both other sizes,
 * with no width fallback. Failures are logged and return null.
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
    //Para.L: Länge des Zapfens( 0= zur gegenseitigen Ausdehnung des Balkens)
    //Para.Wi von Wi
    //Para.Nei von Nei 
    //Para.KippWi von KippWi
    //Para.Arf von Arf

     public class ParaCompoundHousing : ParaBaseHouseLapJoints
    {
        #region Parameters

        public double dBevel1 = 30;
        public double dBevel2 = 30;
        public double dAngle = 60;
        #endregion
        //Parameterkopierer für normale Abbundnode
        public NcNode New_CNC()
        {
            try
            {
                //NcNode
                NcNode nCNC = Brivelin.CyNcStruct.CAM.CncBase.New_CNC();
                nCNC.Name = "CompoundHousing";
                //NcPara
                nCNC.Parameter.Add(new NcPara("RL", RL, null));
                nCNC.Parameter.Add(new NcPara("L", dHouseLength, null));
                nCNC.Parameter.Add(new NcPara("Wi", dAngle, null));
                nCNC.Parameter.Add(new NcPara("Nei", dBevel1, null));
                nCNC.Parameter.Add(new NcPara("KippWi", dBevel2, null));
                nCNC.Parameter.Add(new NcPara("Arf", splinterFree, null));
                nCNC.Typ = 306;
                nCNC.RefPageTyp = refPage;

                //Solid
                SolidBrick brick = new SolidBrick(nCNC, "BRICK", "&L", "&DSize", "&DSIZE");
                // Centres the brick on the origin in all three axes, so the rotations that follow
                // pivot about its middle.
                brick.Movements.Add(new NcMovementTranslation("-0.5*&L", "-0.5*&WY", "-0.5*&DSize"));
                // The rotations apply in this order: tilt (KippWi about y), then bevel (Nei about
                // x), then 90-Wi about z. Rotations do not commute, so reordering these lines
                // changes the cut. The defaults 30, 30 and 60 give -30, -30 and 30 degrees.
                brick.Movements.Add(new NcMovementRotationGRAD("0", "&KippWi*-1", "0"));
                brick.Movements.Add(new NcMovementRotationGRAD("&Nei*-1", "0", "0"));
                brick.Movements.Add(new NcMovementRotationGRAD("0", "0", "90-&Wi"));
                brick.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
                brick.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));

                nCNC.Solids.Add(brick);

                return nCNC;
            }
            catch (System.Exception ex) { Brivelin.PrilaZo.Logging.Log(this, ex); return null; }
        }
    }
}
