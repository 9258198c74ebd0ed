/*
 * Builds a prism from length, width, height and depth parameters read by index. CreateSolid draws
 * an eight-point outline in the YZ plane at x = -LX/2, whose outer corners reach half the length
 * in Y and Z. It sweeps that outline across the full length along X, applies the global matrix and
 * stores the body in mSolid, while rejected values or exceptions return false.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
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
  public class SolidScarfJoint:NcBaseSolid
  {
    public SolidScarfJoint(NcBaseNode parent):base(parent)
    {
    }

    public SolidScarfJoint(NcBaseNode parent,string name,string lenX,string widthY,string heightZ,string depth):base(parent)
    {
      Name = name;
      Parameter.SetCapacity(4);
      Parameter.Add(new NcPara("LX",0,lenX));
      Parameter.Add(new NcPara("WY",0,widthY));
      Parameter.Add(new NcPara("HZ",0,heightZ));
      Parameter.Add(new NcPara("TIE",0,depth));
    }

    protected SolidScarfJoint(SerializationInfo a,StreamingContext b):base(a,b)
    {}

    public override NcBaseObj Clone(Object parentObj)
    {
      SolidScarfJoint clone = new SolidScarfJoint(parentObj as NcBaseNode);
      clone.Copy(this);
      return clone;
    }

    public override bool CreateSolid(Matrix34 globMatrix)
    {
      try
      {
        double lenX	= Parameter[0].mVal.dVal;		// Länge
        double width	= Parameter[1].mVal.dVal;		// x
        double height	= Parameter[2].mVal.dVal;		// z
        double tiefe	= Parameter[3].mVal.dVal;		// last y

        // Prüfungen ob die Parameter stimmen können
        if (Util.Abs(lenX) < 0.00000001) return false;
        if (Util.Abs(width) < 0.00000001) return false;
        if (Util.Abs(height) < 0.00000001) return false;
        if (Util.Abs(tiefe) < 0.00000001) return false;

        double delta = 1.0;
        // A delta of 1.0 leaves the sizes unchanged. lenX becomes half of LX and is reused below
        // as the outer extent zz.
        lenX = lenX/2.0*delta;
        width *= delta;
        height *= delta;

        double a1 = 0;
        if (System.Math.Abs(height-tiefe)< 0.00000001 && System.Math.Abs(width) < 0.00001) return false;
        // grad is the direction angle of the vector (width, height - tiefe). a1 and b2 move the
        // two middle points symmetrically around (width/2, height/2) along (cos grad, sin grad) by
        // 0.5*tiefe*sin grad, and both stay 0 when grad is plus or minus 90 degrees. Example with
        // width 20, height 40 and TIE 10: a1 = 2.31 and b2 = 1.54, giving the points (12.31,
        // 21.54) and (7.69, 18.46).
        double grad = System.Math.Atan2(width,height-tiefe);
        if (System.Math.Abs(System.Math.Abs(grad)-Util.PI/2)>0.00001)
          a1 = 0.5*tiefe*System.Math.Cos(grad)*System.Math.Sin(grad);
        double b2 = 0;
        if (System.Math.Abs(System.Math.Abs(grad)-Util.PI/2)>0.00001)
          b2 = 0.5*tiefe*System.Math.Sin(grad)*System.Math.Sin(grad);

        double zz = lenX;

        Poly3 polyL = new Poly3();
        // The outline climbs from (width, -zz) to the step at z = tiefe. It passes the two middle
        // points and the step at (0, height - tiefe), then closes around the outer corners at -zz.
        polyL.Points.Add(new Vector3(-lenX, width, -zz));
        polyL.Points.Add(new Vector3(-lenX, width, tiefe));
        polyL.Points.Add(new Vector3(-lenX, 0.5*width + a1, 0.5*height + b2));
        polyL.Points.Add(new Vector3(-lenX, 0.5*width - a1, 0.5*height - b2));
        polyL.Points.Add(new Vector3(-lenX, 0, height - tiefe));
        polyL.Points.Add(new Vector3(-lenX, 0, zz));
        polyL.Points.Add(new Vector3(-lenX, -zz, zz));
        polyL.Points.Add(new Vector3(-lenX, -zz, -zz));
      
        Vector3 V = new Vector3(2.0*lenX,0,0);         // Erzeugen des Körpers aus Schleppfläche und Schleppvektor
        Solid solid = new Solid();
        solid.Sweep(polyL,V,MaterialID,MaterialID,MaterialID);
        solid.Transform(new Matrix4(globMatrix));

        mSolid = new SolidObj(globMatrix,this,solid,null);
        return true;
      }
      catch 
      {
        return false;
      }
    }
  }
}
