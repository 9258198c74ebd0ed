/*
 * Builds the CNC node for a valley rafter birdmouth in the same way as the sloping one, but with
 * the Lage signs swapped, an extra Frei parameter taken from reliefCut, and the brick lifted to
 * HKl.
 */
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Birdmouths
{
  public class ParaVllyRftrBrdMth : ParaBaseBirdmouth
  {
    public double dBevel = 30.0;
    public double dAngle = 70.0;
    public double dValleyHeight = 0.200;
    public double dBmthDpthPlb = 0.180;
    public int iLocation;

    public NcNode New_CNC()
    {
      try
      {
        NcNode nNode = CncBase.New_CNC();

        nNode.Name = "VllyRftrBrdMth";

        nNode.Parameter.Add(new NcPara("RL", RL));
        nNode.Parameter.Add(new NcPara("Lage", iLocation));
        nNode.Parameter.Add(new NcPara("Nei", dBevel));
        nNode.Parameter.Add(new NcPara("Grw", dAngle));
        nNode.Parameter.Add(new NcPara("HKl", dValleyHeight));
        nNode.Parameter.Add(new NcPara("LOb", dBmthDpthPlb));
        nNode.Parameter.Add(new NcPara("PfB", purlinWidth));
        nNode.Parameter.Add(new NcPara("Arf", splinterFree));
        nNode.Parameter.Add(new NcPara("Frei", reliefCut));

        nNode.Typ = 201;
        nNode.RefPageTyp = refPage;

        // The first size is PfB, or DSize when PfB is 0; the next line moves the brick by half
        // that size along x and by half of DSize down.
        SolidBrick oSB = new SolidBrick(nNode, "BRICK", "(&DSize*(&PfB==0)+&PfB)", "&DSize", "&DSIZE");
        oSB.Movements.Add(new NcMovementTranslation("0.5*(&DSize*(&PfB==0)+&PfB)", "0", "-0.5*&DSize"));
        oSB.Movements.Add(new NcMovementTranslation("0", "0", "-&LOb"));
        // Lage 1 gives 90, Lage 0 gives -90 and any other value gives 0.
        oSB.Movements.Add(new NcMovementRotationGRAD("0", "0", "(90*(&Lage==1))-(90*(&Lage==0))"));
        // This adds to the turn above: with Grw 70, Lage 0 ends at -20 and Lage 1 at 20, the
        // opposite of the sloping birdmouth.
        oSB.Movements.Add(new NcMovementRotationGRAD("0", "0", "(&Grw*(&Lage==0))-(&Grw*(&Lage==1))"));
        oSB.Movements.Add(new NcMovementRotationGRAD("0", "-&Nei", "0"));
        oSB.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
        oSB.Movements.Add(new NcMovementMirrow("0", "&RL", "0"));
        // This placement by WY and HKl is the last step, so the turns and mirrors before it do not
        // change this offset.
        oSB.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "&HKl"));
        nNode.Solids.Add(oSB);
        return nNode;
      }
      catch (System.Exception ex)
      {
        // Failures are logged and return null.
        Brivelin.PrilaZo.Logging.Log(this, ex);
        return null;
      }
    }
  }
}
