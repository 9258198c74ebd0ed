/*
 * Builds the CNC node for a sloping birdmouth. The fields become named parameters, and one brick
 * solid sized from PfB and DSize is lowered by LOb, turned by Lage and GWi, tilted by Nei,
 * mirrored by RL and lifted to HGl.
 */
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Birdmouths
{
  public class ParaSlopingBrdMth : ParaBaseBirdmouth
  {
    public double dBevel = 30.0;
    public double dAngle = 70.0;
    public double dHipHeight = 0.200;
    public double dBmthDpthPlb = 0.180;
    public int iLocation;

    public NcNode New_CNC()
    {
      try
      {
        NcNode nNode = CncBase.New_CNC();

        nNode.Name = "SlopingBrdMth";

        nNode.Parameter.Add(new NcPara("RL", RL));
        nNode.Parameter.Add(new NcPara("Lage", iLocation));
        nNode.Parameter.Add(new NcPara("Nei", dBevel));
        nNode.Parameter.Add(new NcPara("GWi", dAngle));
        nNode.Parameter.Add(new NcPara("HGl", dHipHeight));
        nNode.Parameter.Add(new NcPara("LOb", dBmthDpthPlb));
        nNode.Parameter.Add(new NcPara("PfB", purlinWidth));
        nNode.Parameter.Add(new NcPara("Arf", splinterFree));

        nNode.Typ = 202;
        nNode.RefPageTyp = refPage;

        SolidBrick oSB;

        // Here the PfB-dependent size is the first one, so the next line shifts the brick by half
        // of it along x.
        oSB = new SolidBrick(nNode, "BRICK", "(&DSize*(&PfB==0)+&PfB)", "&DSize", "&DSIZE");
        oSB.Movements.Add(new NcMovementTranslation("0.5*(&DSize*(&PfB==0)+&PfB)", "0", "-0.5*&DSize"));
        oSB.Movements.Add(new NcMovementTranslation("0", "0", "-&LOb"));
        // Lage 0 gives 90, Lage 1 gives -90 and any other value gives 0; iLocation defaults to 0,
        // so the Lage 0 case applies unless it is set.
        oSB.Movements.Add(new NcMovementRotationGRAD("0", "0", "90*(&Lage==0)-90*(&Lage==1)"));
        // This adds to the turn above: with GWi 70, Lage 0 ends at 90-70=20 and Lage 1 at
        // -90+70=-20, while other Lage values give no turn.
        oSB.Movements.Add(new NcMovementRotationGRAD("0", "0", "-&GWi*(&Lage==0)+&GWi*(&Lage==1)"));
        oSB.Movements.Add(new NcMovementRotationGRAD("0", "-&Nei", "0"));
        oSB.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
        oSB.Movements.Add(new NcMovementMirrow("0", "&RL", "0"));
        oSB.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "&HGl"));
        nNode.Solids.Add(oSB);

        return nNode;
      }
      catch (System.Exception ex)
      {
        // Failures are logged, and null is returned.
        Brivelin.PrilaZo.Logging.Log(this, ex);
        return null;
      }
    }
  }
}
