/*
 * Builds a swept solid whose cross-section follows a smooth curve that starts at depth 0 and
 * passes through three depth values, all measured from TA. The constructor adds the parameters in
 * a fixed order, and CreateSolid reads them back by index. Clone copies a node under a new parent.
 * CreateSolid turns the values into a closed outline in the XY plane, sweeps it along Z, applies
 * the global matrix and stores the body in mSolid.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyVisu;
using Brivelin.CySolid;

namespace FenviVan.MiviLio.NcStruct.Solids
{
  [Serializable]
  public class SolidComplexProfile:NcBaseSolid
  {
    public SolidComplexProfile(NcBaseNode parent):base(parent)
    {
    }
    public SolidComplexProfile(NcBaseNode parent,string name,string lenZ,string lenProfil,string TieEnde,string MinTie,string MaxTie,string TieAnf,string Wi,string cntSeg):base(parent)
    {
      Name = name;
      this.Parameter.SetCapacity(7);
      // The order of these Add calls fixes the indices 0 to 7 that CreateSolid reads, so inserting
      // or reordering one shifts every later parameter.
      this.Parameter.Add(new NcPara("LZ",0.0,lenZ));
      this.Parameter.Add(new NcPara("LP",0.0,lenProfil));
      this.Parameter.Add(new NcPara("TE",0.0,TieEnde));
      this.Parameter.Add(new NcPara("MinT",0.0,MinTie));
      this.Parameter.Add(new NcPara("MaxT",0.0,MaxTie));
      this.Parameter.Add(new NcPara("TA",0.0,TieAnf));
      this.Parameter.Add(new NcPara("Wi",0.0,Wi));
      this.Parameter.Add(new NcPara("N",0.0,cntSeg));
    }

    public override NcBaseObj Clone(Object parentObj)
    {
      SolidComplexProfile clone = new SolidComplexProfile(parentObj as NcBaseNode);
      clone.Copy(this);
      return clone;
    }

    protected SolidComplexProfile(SerializationInfo a,StreamingContext b):base(a,b)
    {}

    public override bool CreateSolid(Matrix34 globMatrix)
    {
      try
      {
        // len_z is half of LZ. It is the half-extent of the sweep, so the body spans z from -len_z
        // to +len_z, and it is also the Y offset of the corner points.
        double len_z		= Parameter[0].mVal.dVal/2.0;			// Länge in Z-Richtung
        double lenProfil	= Parameter[1].mVal.dVal;
        double tieEnde		= Parameter[2].mVal.dVal;
        double minTie		= Parameter[3].mVal.dVal;
        double maxTie		= Parameter[4].mVal.dVal;
        double tieAnf		= Parameter[5].mVal.dVal;
        double wi			= Parameter[6].mVal.dVal;
        int    cntSeg		= (int) Parameter[7].mVal.dVal;

        // Each failed check returns false before any geometry is built. LZ, LP and MaxT must be
        // non-zero, while TE, TA and MinT may be zero but not negative.
        if (Util.Abs(len_z) < 0.00000001) return false;
        if (Util.Abs(lenProfil) < 0.00000001) return false;
        if (tieEnde < -0.00000001) return false;
        if (tieAnf < -0.00000001) return false;
        if (Util.Abs(maxTie) < 0.00000001) return false;
        if (minTie < -0.00000001) return false;

        // Winkel begrenzen auf 0 bis 180
        if (wi > 180.0)
          wi -= 180.0;

        double tan_wi = Util.DegreesToRadians(wi);  

        // Anzahl Segmente
        if (cntSeg < 4) 
          cntSeg = 4;

        double px = lenProfil/4.0;
        double p1 = lenProfil/4.0*3.0;
        double p2 = lenProfil;

        double lp1=0,lp2=0,lp3=0,py=0;
        double x	    = lenProfil/cntSeg;
        double dy		= maxTie - tieAnf;
        double dt		= minTie - tieAnf;
        double dx		= tieEnde - tieAnf;
        Vector2 P		= new Vector2();
        double sx		= len_z / System.Math.Tan(System.Math.PI-tan_wi);				// Koordinaten direkt vor der Gehrung und zur gehrung.

        Poly3 poly = new Poly3();                                                                       // V3 für die Liste der Punkte
        poly.Points.Add(new Vector3(sx,len_z,-len_z));
        poly.Points.Add(new Vector3(0,0,-len_z));

        for(int iSeg=0;iSeg<cntSeg;iSeg++)                                                              // Punkte zur Erzeugung des animierten Profil-Querschnitt
        {
          // Each lp term is 1 at its own node and 0 at the other nodes and at x = 0, so the curve
          // takes dy at LP/4, dt at 3LP/4 and dx at LP. Example LP = 100, N = 4: x runs 25, 50,
          // 75, 100, and at x = 50 the three terms are 0.667, 0.667 and -0.167.
          lp1	  = (x-0) * (x-p1) * (x-p2) / ((px-0) * (px-p1) * (px-p2));
          lp2	  = (x-0) * (x-px) * (x-p2) / ((p1-0) * (p1-px) * (p1-p2));
          lp3	  = (x-0) * (x-px) * (x-p1) / ((p2-0) * (p2-px) * (p2-p1));
          py	  = dy * lp1 + dt * lp2 + dx * lp3;
          poly.Points.Add(new Vector3(-x,py,-len_z));
          if (iSeg == cntSeg-2)                                                                         // Koordinaten für Gehrung
            P = new Vector2(x,py);
          x	  += lenProfil/cntSeg;
        }

        // delta is the slope angle of the last segment, from the kept point P to the end (LP, TE -
        // TA). The end corner is then moved by len_z times tan(delta) in X and len_z down in Y, so
        // the closing edge follows that slope.
        double delta = System.Math.Atan((tieEnde-tieAnf-P.y)/(lenProfil-P.x));                          // Gehrungswinkel bestimmen
        double tan_wi2 = System.Math.PI/2-delta;

        sx = len_z / System.Math.Tan(tan_wi2);                                                           // Koordinaten für Gehrung werden erzeugt.
        poly.Points.Add(new Vector3(-lenProfil-sx,tieEnde-tieAnf-len_z,-len_z));
        poly.Points.Add(new Vector3(len_z,tieEnde-tieAnf-len_z,-len_z));
        poly.Points.Add(new Vector3(len_z,len_z,-len_z));

        Vector3 V = new Vector3(0,0,len_z*2);                                                            // Sweep-Richtung

        Solid lSolid = new Solid();                                                                      // Erzeugen des Körpers aus Schleppfläche und Schleppvector
        // The outline at z = -len_z is swept by its full length 2*len_z, with MaterialID on all
        // three face groups, then placed with globMatrix before being wrapped in mSolid.
        lSolid.Sweep(poly,V,MaterialID,MaterialID,MaterialID);
        lSolid.Transform(new Matrix4(globMatrix));

        mSolid = new SolidObj(globMatrix,this,lSolid,null);
        return true;
      }
      catch 
      {
        return false;
      }
    }
  }
}
