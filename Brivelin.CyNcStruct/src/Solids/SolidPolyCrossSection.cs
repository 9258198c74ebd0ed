/*
 * Defines a prism whose YZ cross-section comes from two parameter collections paired by index and
 * is extruded along x by the LX parameter. ComputeAll evaluates the coordinate parameters against
 * the parent's parameters before CreatePolyYZ reads their values. CreateSolid centres the
 * extrusion on the origin before applying the global matrix.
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
   public class SolidPolyCrossSection : NcBaseSolid
   {
      /// <summary>
      /// Y and Z coordinates of the section, paired by index; CreatePolyYZ takes the count from the
      /// Y list, so the Z list needs at least as many entries.
      /// </summary>
      internal NcParaCollection mPolyYKoords = new NcParaCollection();
      internal NcParaCollection mPolyZKoords = new NcParaCollection();
      internal SolidPolyCrossSection(NcBaseNode parent) : base(parent)
      {
      }
      internal SolidPolyCrossSection(NcBaseNode parent, string name,
	 string length, string exBegin, string exEnd,
	 NcParaCollection polyYkoords, NcParaCollection polyZKoords)
	 : base(parent)
      {
         mName = name;
         mParameter.SetCapacity(3);
	 mParameter.Add(new NcPara("LX", 0.0, length));
	 mParameter.Add(new NcPara("ExB", 0.0, exBegin));
	 mParameter.Add(new NcPara("ExE", 0.0, exEnd));
	 mPolyYKoords = polyYkoords.Clone();
	 mPolyZKoords = polyZKoords.Clone();
      }
      protected SolidPolyCrossSection(SerializationInfo info, StreamingContext context) :
	 base(info, context)
      {
	 mPolyYKoords = (NcParaCollection)info.GetValue("polyYKoords", typeof(NcParaCollection));
	 mPolyZKoords = (NcParaCollection)info.GetValue("polyZKoords", typeof(NcParaCollection));
      }
      public override void GetObjectData(SerializationInfo info, StreamingContext context)
      {
	 base.GetObjectData(info, context);
	 info.AddValue("polyYKoords", mPolyYKoords);
	 info.AddValue("polyZKoords", mPolyZKoords);
      }
      public override NcBaseObj Clone(object parentObj)
      {
	 SolidPolyCrossSection res = new SolidPolyCrossSection(parentObj as NcBaseNode);
	 res.Copy(this);
	 res.mPolyYKoords = mPolyYKoords.Clone();
	 res.mPolyZKoords = mPolyZKoords.Clone();
	 return res;
      }

      internal override bool IsCopyOf(NcBaseObj x, double epsilon)
      {
	 // The type check runs before the base comparison; coordinate counts must match and each value
	 // must agree within epsilon.
	 SolidPolyCrossSection sol = x as SolidPolyCrossSection;
	 if (sol == null)
	    return false;
	 if (!base.IsCopyOf(x, epsilon))
	    return false;
	 if (mPolyYKoords.Count != sol.mPolyYKoords.Count)
	    return false;
	 for (int i = 0; i < mPolyYKoords.Count; ++i)
	 {
	    if (Math.Abs(mPolyYKoords[i].mVal.dVal - sol.mPolyYKoords[i].mVal.dVal) > epsilon)
	       return false;
	 }
	 if (mPolyZKoords.Count != sol.mPolyZKoords.Count)
	    return false;
	 for (int i = 0; i < mPolyZKoords.Count; ++i)
	 {
	    if (Math.Abs(mPolyZKoords[i].mVal.dVal - sol.mPolyZKoords[i].mVal.dVal) > epsilon)
	       return false;
	 }
	 return true;
      }

      internal override bool ComputeAll()
      {
	 try
	 {
	    base.ComputeAll();
	    NcBaseObj parent = ParentBaseObj;
	    NcParaCollection parentParas = null;
	    // With no parent, the coordinates are evaluated with null parent parameters.
	    if (parent != null)
	       parentParas = parent.Parameter;
	    foreach (NcPara p in mPolyYKoords)
	    {
	       p.ComputeValues(this, parentParas);
	    }
	    foreach (NcPara p in mPolyZKoords)
	    {
	       p.ComputeValues(this, parentParas);
	    }
	    return true;
	 }
	 catch
	 {
	    return false;
	 }
      }
      /// <summary>
      /// Puts each (Y, Z) pair at x = defaultX, in the collections' order.
      /// </summary>
      public Poly3 CreatePolyYZ(double defaultX)
      {
	 Poly2 poly = new Poly2();
	 int cnt = mPolyYKoords.Count;
	 for (int i = 0; i < cnt; ++i)
	 {
	    poly.Points.Add(new Vector2(mPolyYKoords[i].mVal.dVal, mPolyZKoords[i].mVal.dVal));
	 }
	 poly.Winding = Util.WindingRule.Positive;

	 Poly3 res = new Poly3();
	 foreach (Vector2 v in poly.Points)
	 {
	    res.Points.Add(new Vector3(defaultX, v.x, v.y));
	 }
	 return res;
      }
      public override bool CreateSolid(Matrix34 globMatrix)
      {
	 try
	 {
	    double extrudeLength = Parameter[0].mVal.dVal;
	    // The section starts at -LX/2 and is swept by LX, so LX = 200 spans x from -100 to 100.
	    Poly3 polyYz = CreatePolyYZ(-0.5 * extrudeLength);
	    Vector3 extrudeVec = new Vector3(extrudeLength, 0, 0);
	    Solid sol = new Solid();
	    sol.Sweep(polyYz, extrudeVec, mMatID, mMatID, mMatID);
	    sol.Transform(new Matrix4(globMatrix));
	    mSolid = new SolidObj(globMatrix, this, sol, null);
	    return true;
	 }
	 catch
	 {
	    return false;
	 }
      }
      /// <summary>
      /// Polygons with fewer than three points are ignored. Otherwise both collections are replaced
      /// with parameters named y0, z0, y1, z1 and so on, taking the 2D x as Y and the 2D y as Z,
      /// with null expression strings.
      /// </summary>
      public void SetCrossPolyKoords(Poly2 polyCross)
      {
	 if (polyCross.Points.Count < 3)
	    return;

	 NcParaCollection coordsY = new NcParaCollection();
	 NcParaCollection coordsZ = new NcParaCollection();

	 for (int i = 0; i < polyCross.Points.Count; ++i)
	 {
	    string n = i.ToString();
	    coordsY.Add(new NcPara("y" + n,
	       polyCross.Points[i].x, (string)null));
	    coordsZ.Add(new NcPara("z" + n,
	       polyCross.Points[i].y, (string)null));
	 }
	 mPolyYKoords = coordsY;
	 mPolyZKoords = coordsZ;
      }
   }
}
