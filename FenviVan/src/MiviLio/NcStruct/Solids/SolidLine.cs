/*
 * Represents a line as an NC node with one length parameter. It builds no solid body and instead
 * gives its geometry as a 3D line through GetLine, which reads the length and the node's global
 * matrix on each call.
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
using Brivelin.CyVisu;
using Brivelin.CySolid;

namespace FenviVan.MiviLio.NcStruct.Solids
{
  [Serializable]
  public class SolidLine : NcBaseSolid
  {
    public SolidLine(NcBaseNode parent):base(parent)
    {
    }

    public SolidLine(NcBaseNode parent,string name,string lenX):base(parent)
    {
      Name = name;
      Parameter.SetCapacity(1);
      Parameter.Add(new NcPara("LX",0,lenX));
    }

    protected SolidLine(SerializationInfo a,StreamingContext b):base(a,b)
    {}

    public override NcBaseObj Clone(Object parentObj)
    {
      SolidLine clone = new SolidLine(parentObj as NcBaseNode);
      clone.Copy(this);
      return clone;
    }

    public Line3 GetLine()
    {
			int matID = 0;
      try
      {
        Matrix34 globMatrix = ComputeGlobalMatrix(out matID);
        // The endpoints lie on the local Z axis at plus and minus half of LX and are mapped by the
        // global matrix. Any exception makes the method return null.
        double len_x		= Parameter[0].mVal.dVal / 2.0;			// Länge in X-Richtung
        Vector3 V1			= new Vector3(0,0,-len_x);
        Vector3 V2			= new Vector3(0,0, len_x);
        return new Line3(globMatrix.MultPoint(V1),globMatrix.MultPoint(V2));
      }
      catch 
      {
        return null;
      }
    }

    public override bool CreateSolid(Matrix34 globMatrix)
    {
      try
      {
        // No body is built here, and the method returns false.
        return false;
      }
      catch 
      {
        return false;
      }
    }

  }
}
