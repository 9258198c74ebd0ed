/*
 * Builds the CNC node for a rising birdmouth. The fields become named parameters, and one brick
 * solid is sized and placed by formula strings that refer to those names, so renaming a parameter
 * means renaming it in the formulas too.
 */
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Birdmouths
{
  public class ParaRisingBrdMth : ParaBaseBirdmouth
  {
    public double dPartSlopeAngle = 30.0;
    public double dSawBevel = 28.02;
    public double dBaseAngleRight = 70.0;
    public double dSawAngle = 67.2;
    public double dBmthDpthPlb = 0.120;

    public NcNode New_CNC()
    {
      try
      {
        NcNode nNode = CncBase.New_CNC();

        nNode.Name = "RisingBrdMth";

        nNode.Parameter.Add(new NcPara("RL", RL));
        nNode.Parameter.Add(new NcPara("Btn", dPartSlopeAngle));
        nNode.Parameter.Add(new NcPara("Grw", dBaseAngleRight));
        nNode.Parameter.Add(new NcPara("Obh", dBmthDpthPlb));
        nNode.Parameter.Add(new NcPara("PfB", purlinWidth));
        nNode.Parameter.Add(new NcPara("Boh", (double)withDill));

        nNode.Typ = 205;
        nNode.RefPageTyp = refPage;

        SolidBrick oSB;

        // The middle size is PfB, or DSize when PfB is 0, since (&PfB==0) yields 1 or 0: a PfB of
        // 0.16 gives 0.16.
        oSB = new SolidBrick(nNode, "BRICK", "&DSIZE", "(&DSize*(&PfB==0)+&PfB)", "&DSIZE");
        oSB.Movements.Add(new NcMovementTranslation("0", "0.5*(&DSize*(&PfB==0)+&PfB)", "-0.5*&DSize"));
        // A Btn of 0 makes this tilt 0, since TAN(0) is 0 and ATAN(0) is 0.
        oSB.Movements.Add(new NcMovementRotationGRAD("0", "ATAN((TAN(&Btn)*SIN(&Grw))/TAN(&Grw))", "0"));
        oSB.Movements.Add(new NcMovementRotationGRAD("0", "0", "&Grw"));
        oSB.Movements.Add(new NcMovementRotationGRAD("0", "&Btn*-1", "0"));
        // Obh is applied along the Btn tilt, so a Btn of 0 puts the whole offset in -z.
        oSB.Movements.Add(new NcMovementTranslation("(-&Obh*SIN(&Btn))", "0", "(-&Obh*COS(&Btn))"));
        // This turns by &RL*180, so RL 1 gives 180 and RL 0 gives no turn.
        oSB.Movements.Add(new NcMovementRotationGRAD("0", "0", "&RL*180"));
        oSB.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "&HZ"));
        nNode.Solids.Add(oSB);

        return nNode;
      }
      catch (System.Exception ex)
      {
        Brivelin.PrilaZo.Logging.Log(this, ex);
        // Any exception is logged and gives null, so callers must check the result.
        return null;
      }
    }
  }
}
