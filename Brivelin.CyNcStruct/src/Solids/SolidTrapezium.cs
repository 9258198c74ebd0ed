/*
 * Builds a prism along x whose end profile has a flat bottom and a top sloped by two pitch angles
 * given in degrees. The profile is a quad when the top is a single straight line and a pentagon
 * with a ridge point at the origin otherwise. CreateSolid wraps the result and fails when
 * CreateTrapezNoSolid returns null.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;

namespace Brivelin.CyNcStruct.Solids
{
   [Serializable]
   public class SolidTrapezium : NcBaseSolid
   {
      private SolidTrapezium(NcBaseNode parent) : base(parent)
      {
      }
      public SolidTrapezium(NcBaseNode parent, string name,
	 string lenX, string widthY,
	 string heightZ, string pitchL, string pitchR)
	 : base(parent)
      {
         mName = name;
         mParameter.SetCapacity(5);
	 mParameter.Add(new NcPara("LX", 0.0, lenX));
	 mParameter.Add(new NcPara("WY", 0.0, widthY));
	 mParameter.Add(new NcPara("HZ", 0.0, heightZ));
	 mParameter.Add(new NcPara("PiL", 0.0, pitchL));
	 mParameter.Add(new NcPara("PiR", 0.0, pitchR));
      }
      protected SolidTrapezium(SerializationInfo info, StreamingContext context) :
	 base(info, context)
      {
      }
      public override NcBaseObj Clone(object parentObj)
      {
	 SolidTrapezium res = new SolidTrapezium(parentObj as NcBaseNode);
	 res.Copy(this);
	 return res;
      }

      /// <summary>
      /// Returns null on a near-zero LX, WY or HZ, or on an exception, which is logged. LX and WY
      /// are halved, but HZ is the full depth below z = 0.
      /// </summary>
      internal Solid CreateTrapezNoSolid(Matrix34 globMatrix)
      {
	 try
	 {
	    double lenx = Parameter[0].mVal.dVal;
	    double widthy = Parameter[1].mVal.dVal;
	    double heightz = Parameter[2].mVal.dVal;
	    if (Math.Abs(lenx) < 1e-8)
	       return null;
	    if (Math.Abs(widthy) < 1e-8)
	       return null;
	    if (Math.Abs(heightz) < 1e-8)
	       return null;

	    const double degToRad = Math.PI/180;
	    double pitchL = Parameter[3].mVal.dVal * degToRad;
	    double pitchR = Parameter[4].mVal.dVal * degToRad;

	    lenx /= 2.0;
	    widthy /= 2.0;

	    // An angle whose cosine is near zero, such as 90 degrees, is treated as 0.
	    if (Math.Abs(Util.Cos(pitchL)) < 1e-8)
	       pitchL = 0.0;
	    if (Math.Abs(Util.Cos(pitchR)) < 1e-8)
	       pitchR = 0.0;

	    // sp1 and sp2 are the top heights at y = +w and y = -w. The bottom is pushed down to keep
	    // at least 0.1 below the lower one. Example: w = 10, PiL = -45, PiR = 0, HZ = 5 gives sp1
	    // = -10 and 5 - 10 < 0.1, so heightz becomes 10.1.
	    double sp1 = widthy * Util.Tan(pitchL);
	    double sp2 = widthy * Util.Tan(pitchR);
	    double minSize = Util.Min(sp1, sp2);
	    if (heightz + minSize < 0.1)
	    {
	       heightz = Util.Abs(minSize) + 0.1;
	    }

	    Vector3[] ps = null;
	    // If both slopes vanish or they cancel, the top is one straight line and four points
	    // suffice; otherwise point (0, 0) joins the two top edges.
	    if (Math.Abs(sp1) < 1e-8 && Math.Abs(sp2) < 1e-8
	       || Math.Abs(sp1 + sp2) < 1e-8
	       )
	    {
	       ps = new Vector3[8];
   
	       ps[3] = new Vector3(-lenx, widthy, sp1);
	       ps[2] = new Vector3(-lenx, -widthy, sp2);
	       ps[1] = new Vector3(-lenx, -widthy, -heightz);
	       ps[0] = new Vector3(-lenx, widthy, -heightz);

	       ps[7] = new Vector3(lenx, widthy, sp1);
	       ps[6] = new Vector3(lenx, -widthy, sp2);
	       ps[5] = new Vector3(lenx, -widthy, -heightz);
	       ps[4] = new Vector3(lenx, widthy, -heightz);
	    }
	    else
	    {
	       ps = new Vector3[10];
	       ps[4] = new Vector3(-lenx, 0, 0);
	       ps[3] = new Vector3(-lenx, -widthy, sp2);
	       ps[2] = new Vector3(-lenx, -widthy, -heightz);
	       ps[1] = new Vector3(-lenx, widthy, -heightz);
	       ps[0] = new Vector3(-lenx, widthy, sp1);

	       ps[9] = new Vector3(lenx, 0, 0);
	       ps[8] = new Vector3(lenx, -widthy, sp2);
	       ps[7] = new Vector3(lenx, -widthy, -heightz);
	       ps[6] = new Vector3(lenx, widthy, -heightz);
	       ps[5] = new Vector3(lenx, widthy, sp1);
	    }
	    // The first half of ps is the profile at -lenx and the second half is the same profile at
	    // +lenx. The end caps use opposite orders, and each side quad joins points j and j + 1 of
	    // both ends, wrapping to 0.
	    int haf = ps.Length / 2;
	    Solid sol  = new Solid();
	    Poly3List faces = new Poly3List();
	    Poly3 face = new Poly3();
	    for (int i = 0; i < haf; ++i)
	       face.Points.Add(ps[i]);
	    faces.Add(face);

	    face = new Poly3();
	    for (int i = haf - 1; i >= 0; --i)
	       face.Points.Add(ps[haf + i]);
	    faces.Add(face);

	    for (int i = haf, j = 0; j < i; ++j)
	    {
	       face = new Poly3();
	      int k = j + 1;
	      if (k >= i)
		 k = 0;
	       face.Points.Add(ps[j]);
	       face.Points.Add(ps[j + i]);
	       face.Points.Add(ps[k + i]);
	       face.Points.Add(ps[k]);
	       faces.Add(face);
	    }

	    sol.Construct(faces, mMatID);
	    sol.Transform(new Matrix4(globMatrix));
	    return sol;
	 }
	 catch(Exception ex)
	 {
	    Logging.Log(this, ex.StackTrace, LoggingType.ErrorMessage);
	    return null;
	 }
      }
      public override bool CreateSolid(Matrix34 globMatrix)
      {
	 try
	 {
	    // A clone of globMatrix goes to both the solid and the SolidObj.
	    Matrix34 glo = (Matrix34)globMatrix.Clone();
	    Solid sol = CreateTrapezNoSolid(glo);
	    if (sol != null)
	    {
	       mSolid = new SolidObj(glo, this, sol, null);
	       return true;
	    }
	    else
	    {
	       return false;
	    }
	 }
	 catch(Exception ex)
	 {
	    Logging.Log(this, ex.StackTrace, LoggingType.ErrorMessage);
	    return false;
	 }
      }
   }
}
