/*
 * Sets up dovetail joints as CNC nodes. ParaBaseDovetail holds the shared side, RL, width, cone,
 * depth and tenon length, and exposes the coordinates of locPt as Length, crossY and crossZ. Each
 * New_CNC builds a parent node that carries the user values as parameters, and one child node
 * whose derived parameters, solids and movements are formulas over those values; the child is
 * added to the parent's Clients. ParaAngledDTMortise subtracts a second dovetail from a first one,
 * while ParaHorDovetail combines a brick with a dovetail marked ePart.
 */
using System;

using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Solids;

using FenviVan.MiviLio.NcStruct.Solids;

namespace FenviVan.MiviLio.NcStruct.CAM.Dovetail
{
  public class ParaBaseDovetail : CncBasePara
  {
    public eRefPageTyp refPage = eRefPageTyp.eUpper;
    public int RL;

    public double dWidth = 0.03;
    public double dCone = 10.0;
    public double dDepth = 0.028;
    public double dTenLength = 0.08;

    /// <summary>
    /// These properties read and write locPt directly, so setting Length moves the point's x.
    /// </summary>
    public double Length
    {
      get { return locPt.x; }
      set { locPt.x = value; }
    }
    public double crossY
    {
      get { return locPt.y; }
      set { locPt.y = value; }
    }
    public double crossZ
    {
      get { return locPt.z; }
      set { locPt.z = value; }
    }
  }
  public class ParaAngledDTMortise : ParaBaseDovetail
  {
    public double dAngle = 60;
    public double dXMeas = 11; // Querverschubmaß
    public bool bXin = true;
    public double dAddDepth;

    public NcNode New_CNC()
    {
      try
      {
        NcNode nNode = CncBase.New_CNC();
        nNode.Name = "AnglesDTMortise";

        NcNode nNode1;

        SolidDovetail solid1, solid2;

        nNode1 = new NcNode(nNode);
        nNode1.Name = "CNC_DIFF_1";

        // The length is Laenge, or DSize when Laenge is 0; by the parameters set below, the last
        // argument, Radius2-Radius1, is always 0.0075.
        solid1 = new SolidDovetail(nNode1, "DT_1"
                                    , "&Laenge+&DSize*(&Laenge==0)"
                                    , "&Radius1"
                                    , "&Radius1"
                                    , "&Alpha"
                                    , "&DSize"
                                    , "6"
                                    , "&LT"
                                    , "&Radius2-&Radius1");
        solid1.Movements.Add(new NcMovementTranslation("-0.5*(&Laenge+&DSize*(&Laenge==0))", "0", "-0.5*&DSize"));
        nNode1.Solids.Add(solid1);

        solid2 = new SolidDovetail(nNode1, "DT_2"
                                    , "&Laenge+&DSize*(&Laenge==0)"
                                    , "&Radius1"
                                    , "&Radius2"
                                    , "&Alpha"
                                    , "&Dicke"
                                    , "6"
                                    , "&LT");
        // This dovetail sits half its thickness up and is subtracted from DT_1.
        solid2.Movements.Add(new NcMovementTranslation("-0.5*(&Laenge+&DSize*(&Laenge==0))", "0", "0.5*&Dicke"));
        solid2.BooleanOperation = eBooleanOperation.eSubtraction;
        nNode1.Solids.Add(solid2);

        // A zero depth is reset to 0.028 on the field itself, so the object keeps that value after
        // the call.
        if (dDepth == 0)
        {
          dDepth = 0.028;
        }

        // bXin true gives Lage 0; false gives 1, which turns the child by 180 further down.
        int iLage = 1;
        if (bXin)
        {
          iLage = 0;
        }

        nNode.Parameter.Add(new NcPara("Lage", iLage));
        nNode.Parameter.Add(new NcPara("QM", dXMeas));
        nNode.Parameter.Add(new NcPara("B", dWidth));
        nNode.Parameter.Add(new NcPara("Kon", dCone));
        nNode.Parameter.Add(new NcPara("L", dTenLength));
        nNode.Parameter.Add(new NcPara("Wi", dAngle));
        nNode.Parameter.Add(new NcPara("Ver", dAddDepth));
        nNode.Parameter.Add(new NcPara("Tie", dDepth));

        nNode.Typ = 1702;
        nNode.RefPageTyp = refPage;

        // With the default width 0.03 and cone 10, Radius1 is 0.015, Radius2 is 0.0225 and Alpha
        // is 5.
        nNode1.Parameter.Add(new NcPara("Radius1", 0.0, "0.5*&B"));
        nNode1.Parameter.Add(new NcPara("Radius2", 0.0, "0.5*&B+0.0075"));
        nNode1.Parameter.Add(new NcPara("Alpha", 0.0, "0.5*&Kon"));
        nNode1.Parameter.Add(new NcPara("Dicke", 0.0, "&Tie+0.028*(&Tie==0)"));
        nNode1.Parameter.Add(new NcPara("Laenge", 0.0, "&L"));
        // When Kon is 0, 5 is added to the angle so the divisor is SIN(5) rather than SIN(0).
        nNode1.Parameter.Add(new NcPara("LT", 0.0, "0.0075/SIN((0.5*&Kon)+5*(&Kon==0))"));

        // With Wi 60 the child turns by 90-60=30 about z.
        nNode1.Movements.Add(new NcMovementRotationGRAD("0", "0", "90-&Wi"));
        // QM shifts the child across from the -0.5*WY edge and Ver raises it; the Lage turn comes
        // after this shift.
        nNode1.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY+&QM", "&Ver"));
        nNode1.Movements.Add(new NcMovementRotationGRAD("0", "0", "&Lage*180"));
        nNode1.BooleanOperation = eBooleanOperation.ePart;

        nNode.Clients.Add(nNode1);

        return nNode;
      }
      catch (Exception ex)
      {
        Brivelin.PrilaZo.Logging.Log(this, ex);
        return null;
      }
    }
  }
  public class ParaHorDovetail : ParaBaseDovetail
  {
    public double dAngle = 60.0;
    public double dBevel = 10.0;
    public double dBackCut = 0.01;

    public NcNode New_CNC()
    {
      try
      {
        NcNode nNode = CncBase.New_CNC();
        nNode.Name = "HorDovetail";

        NcNode nNode1;
        SolidBrick solid1;
        SolidDovetail solid2;

        nNode1 = new NcNode(nNode);
        nNode1.Name = "CNC_DIFF_1";

        // The DSize cube is shifted up by 0.5*(DSize-Dicke), so a thicker dovetail gives a smaller
        // shift.
        solid1 = new SolidBrick(nNode1, "BRICK", "&DSIZE", "&DSIZE", "&DSIZE");
        solid1.Movements.Add(new NcMovementTranslation("0", "0", "0.5*(&DSize-&Dicke)"));
        nNode1.Solids.Add(solid1);

        // When Laenge is 0, the length falls back to half of DSize.
        solid2 = new SolidDovetail(nNode1, "DOVETAIL"
                      , "&Laenge+0.5*&DSize*(&Laenge==0)"
                      , "&Radius1"
                      , "&Radius2"
                      , "&Alpha"
                      , "&Dicke"
                      , "6");

        solid2.BooleanOperation = eBooleanOperation.ePart;
        nNode1.Solids.Add(solid2);

        // This is the same zero-depth reset as in the mortise, and it is also kept on the field.
        if (dDepth == 0)
        {
          dDepth = 0.028;
        }

        nNode.Parameter.Add(new NcPara("RL", RL));
        nNode.Parameter.Add(new NcPara("Wi", dAngle));
        nNode.Parameter.Add(new NcPara("Abs", dBackCut));
        nNode.Parameter.Add(new NcPara("B", dWidth));
        nNode.Parameter.Add(new NcPara("Kon", dCone));
        nNode.Parameter.Add(new NcPara("ZL", dTenLength));
        nNode.Parameter.Add(new NcPara("Nei", dBevel));
        nNode.Parameter.Add(new NcPara("Tie", dDepth));

        nNode.Typ = 1700;
        nNode.RefPageTyp = refPage;

        nNode1.Parameter.Add(new NcPara("Radius1", 0.0, "0.5*&B"));
        nNode1.Parameter.Add(new NcPara("Radius2", 0.0, "0.5*&B+0.0075"));
        nNode1.Parameter.Add(new NcPara("Alpha", 0.0, "0.5*&Kon"));
        nNode1.Parameter.Add(new NcPara("Laenge", 0.0, "&ZL"));
        nNode1.Parameter.Add(new NcPara("Dicke", 0.0, "&Tie+0.028*(&Tie==0)"));

        nNode1.Movements.Add(new NcMovementRotationGRAD("0", "-90", "0"));
        // The defaults give 0.5*0.028=0.014 in x and 0.04+0.01=0.05 in z; a ZL of 0 uses
        // 0.25*DSize in place of 0.5*ZL.
        nNode1.Movements.Add(new NcMovementTranslation("(0.5*&Tie)", "0", "(0.5*&ZL)+0.25*&DSize*(&ZL==0)+&Abs"));
        nNode1.Movements.Add(new NcMovementRotationGRAD("0", "0", "&Nei"));
        // With Wi 60 this tilts by 30 about y, after the Nei turn about z.
        nNode1.Movements.Add(new NcMovementRotationGRAD("0", "90-&Wi", "0"));
        nNode1.Movements.Add(new NcMovementTranslation("0", "-0.5*&WY", "0"));
        // The RL mirror comes last, after the move to -0.5*WY.
        nNode1.Movements.Add(new NcMovementMirrow("&RL", "0", "0"));
        nNode1.BooleanOperation = eBooleanOperation.ePart;

        nNode.Clients.Add(nNode1);

        return nNode;
      }
      catch (Exception ex)
      {
        Brivelin.PrilaZo.Logging.Log(this, ex);
        // Any exception is logged and yields null, so callers must check the result.
        return null;
      }
    }
  }
}
