/*
 * Builds a prism with a slanted parallelogram cross-section from length, width, height and angle
 * parameters read by index. CreateSolid draws the section in the YZ plane at x = -LX/2 and sweeps
 * it over the full length along X. It then applies the global matrix and stores the body in
 * mSolid, while a rejected value or an exception returns false.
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
  public class SolidParallelo:NcBaseSolid
  {
    public SolidParallelo(NcBaseNode parent):base(parent)
    {
    }

    public SolidParallelo(NcBaseNode parent,string name,string lenX,string widthY,string heightZ,string angle):base(parent)
    {
      Name = name;
      Parameter.SetCapacity(4);
      Parameter.Add(new NcPara("LX",0,lenX));
      Parameter.Add(new NcPara("WY",0,widthY));
      Parameter.Add(new NcPara("HZ",0,heightZ));
      Parameter.Add(new NcPara("AN",0,angle));
    }

    public override NcBaseObj Clone(Object parentObj)
    {
      SolidParallelo clone = new SolidParallelo(parentObj as NcBaseNode);
      clone.Copy(this);
      return clone;
    }

    protected SolidParallelo(SerializationInfo a,StreamingContext b):base(a,b)
    {}

    public override bool CreateSolid(Matrix34 globMatrix)
    {
      try
      {
        double lenX			= Parameter[0].mVal.dVal;	// Länge in X-Richtung
        double width		= Parameter[1].mVal.dVal;	// Länge Y
        double height		= Parameter[2].mVal.dVal;	// Höhe Z
        double angle		= Parameter[3].mVal.dVal;	// Winkel
	
        // Prüfungen ob die Parameter stimmen können
        if (Util.Abs(lenX) < 0.00000001) return false;
        if (Util.Abs(width) < 0.00000001) return false;
        if (Util.Abs(height) < 0.00000001) return false;
        if (Util.Abs(angle) < 0.00000001) return false;

        // Winkel begrenzen auf 0 bis 180
        if (angle > 180.0)
          angle -= 180.0;
			
        double angleRad = Util.DegreesToRadians(angle);
      
        double div = 0.0;
        // div is half the horizontal shift of the sloping sides over the full height. upWidth
        // widens the edge length so the perpendicular distance between the sides stays WY, and at
        // exactly 90 degrees neither is adjusted. Example with angle 60, height 10 and width 20:
        // div = 2.89 and upWidth = 23.09.
        if (Util.Abs(Util.Abs(angle)-90.0)>0.00000001)
          div = height/Util.Tan(angleRad)*0.5;

        double upWidth = width;
        if (Util.Abs(Util.Abs(angle)-90.0)>0.00000001)
          upWidth = width /Util.Sin(angleRad);

        lenX *= 0.5;
        height *= 0.5;

        Poly3 polyL = new Poly3();
        // The bottom edge at z = -height/2 runs from -div to -div+upWidth, and the top edge at
        // +height/2 runs from div to div+upWidth, so the sides lean at the given angle.
        polyL.Points.Add(new Vector3(-lenX, -div+upWidth, -height));
        polyL.Points.Add(new Vector3(-lenX, div+upWidth, height));
        polyL.Points.Add(new Vector3(-lenX, div, height));
        polyL.Points.Add(new Vector3(-lenX, -div, -height));
      
        // Erzeugen des Körpers aus Schleppfläche und Schleppvector
        Vector3 V = new Vector3(2.0*lenX,0,0);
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
