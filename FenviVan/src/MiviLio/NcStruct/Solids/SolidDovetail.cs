/*
 * Builds a slot body with two flanks tilted by a cone angle and a circular-arc end. Its lower
 * contour lies at -depth/2 and its upper contour at +depth/2, and the two may use different
 * lengths and radii. GetKonturPoints writes each contour into a preallocated array. CreateSolid
 * joins the two contours with side quads into a closed face list, may union a rectangular
 * extension, and transforms the result. The constructors add the parameters in a fixed order that
 * is read back by index, and the shortest one sets AL to "0".
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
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
  public class SolidDovetail:NcBaseSolid
  {
    public SolidDovetail(NcBaseNode parent):base(parent)
    {
    }
    public SolidDovetail(NcBaseNode parent,string name,string lenX,string radius1,string radius2,string cone,string depth,string cntSegs,string addLen):base(parent)
    {
      Name = name;
      Parameter.SetCapacity(7);
      Parameter.Add(new NcPara("LX",0,lenX));
      Parameter.Add(new NcPara("R1",0,radius1));
      Parameter.Add(new NcPara("R2",0,radius2));
      Parameter.Add(new NcPara("KO",0,cone));
      Parameter.Add(new NcPara("T",0,depth));
      Parameter.Add(new NcPara("N",0,cntSegs));
      Parameter.Add(new NcPara("AL",0,addLen));
    }
    /// <summary>
    /// Only this constructor adds AW as an eighth parameter, which is why CreateSolid checks the
    /// parameter count before reading index 7.
    /// </summary>
    public SolidDovetail(NcBaseNode parent,string name,string lenX,string radius1,string radius2,string cone,string depth,string cntSegs,string addLen,string addWidth):base(parent)
    {
      Name = name;
      Parameter.SetCapacity(8);
      Parameter.Add(new NcPara("LX",0,lenX));
      Parameter.Add(new NcPara("R1",0,radius1));
      Parameter.Add(new NcPara("R2",0,radius2));
      Parameter.Add(new NcPara("KO",0,cone));
      Parameter.Add(new NcPara("T",0,depth));
      Parameter.Add(new NcPara("N",0,cntSegs));
      Parameter.Add(new NcPara("AL",0,addLen));
      Parameter.Add(new NcPara("AW",0,addWidth));
    }

    public SolidDovetail(NcBaseNode parent,string name,string lenX,string radius1,string radius2,string cone,string depth,string cntSegs):base(parent)
    {
      Name = name;
      Parameter.SetCapacity(7);
      Parameter.Add(new NcPara("LX",0,lenX));
      Parameter.Add(new NcPara("R1",0,radius1));
      Parameter.Add(new NcPara("R2",0,radius2));
      Parameter.Add(new NcPara("KO",0,cone));
      Parameter.Add(new NcPara("T",0,depth));
      Parameter.Add(new NcPara("N",0,cntSegs));
      Parameter.Add(new NcPara("AL",0,"0"));
    }

    protected SolidDovetail(SerializationInfo a,StreamingContext b):base(a,b)
    {}

    public override NcBaseObj Clone(Object parentObj)
    {
      SolidDovetail clone = new SolidDovetail(parentObj as NcBaseNode);
      clone.Copy(this);
      return clone;
    }

    public override bool CreateSolid(Matrix34 globMatrix)
    {
      try
      {
        double lenX		=  Parameter[0].mVal.dVal;		// Nutlänge
        double rad1		=  Parameter[1].mVal.dVal;		// Radius
        double rad2		=  Parameter[2].mVal.dVal;		// Radius
        double kegelwi	=  Parameter[3].mVal.dVal;		// Kegelwinkel
        double depth		=  Parameter[4].mVal.dVal;		// Kegeltiefe
        double cntseg		=  Parameter[5].mVal.dVal;		// Anzahl Segmente
        double addLen		=  Parameter[6].mVal.dVal;		// Addition der Länge, ohne dass die Profilquerschnittfläche vergrössert wird
        double addWidth	= 0;
        if(((CollectionBase)Parameter).Count > 7)			// Addition der Breite, Querschnittfläche verändert sich
          addWidth	=  Parameter[7].mVal.dVal;		

        // Prüfungen ob die Parameter stimmen können
        if (Util.Abs(lenX) < 0.00000001) return false;
        if (Util.Abs(rad1) < 0.00000001) return false;
        if (Util.Abs(rad2) < 0.00000001) return false;
        if (Util.Abs(depth) < 0.00000001) return false;
        // A cone angle below -0.00001 is rejected and tiny values snap to 0. With an angle of 0
        // the flanks run parallel at plus and minus the radius.
        if (kegelwi < -0.00001) return false;
        if (kegelwi < 0.00001) kegelwi = 0.0;
        if (System.Math.Abs(depth) < 0.00001) return false;

        kegelwi = Util.DegreesToRadians(kegelwi);					// Den Winkel in Radiant wandeln
        int c = (int)cntseg;										// Anzahl Kreissegmente
        if (c > 100) c = 100;

        // dt puts the upper arc centre at dt - R2 = LX - R1, the same centre as the lower arc, so
        // the two rounded ends stay concentric.
        double dt = lenX-(rad1-rad2);

        int iCnt = c;
        // Below 3 segments the contour becomes a four-point outline with a straight end, and both
        // contours use the full length LX.
        if (iCnt < 3) 
        {
          iCnt = 1;
          dt = lenX;
        }

        Vector2[] pt1 = new Vector2[iCnt+3];
        if (GetKonturPoints(kegelwi,lenX,rad1,iCnt,pt1) == false) return false;
        long anzPnt = iCnt+3;

        double len_x = 0.5*lenX;
        double len_z = 0.5*depth;

        Poly3List polyL = new Poly3List();   

        Poly3 polyRechts = new Poly3();
        // The lower face is listed in reverse, so its winding is opposite to that of the upper
        // face.
        for (int i=(int)anzPnt-1;i>=0;i--) polyRechts.Points.Add(new Vector3(pt1[i].x,pt1[i].y,-len_z));
        polyL.Add(polyRechts);

        Vector2[] pt2 = new Vector2[iCnt+3];
        if (GetKonturPoints(kegelwi,dt,rad2,iCnt,pt2) == false) return false;
      
        Poly3 polyMitte = new Poly3();
        for (int i=0;i<anzPnt;i++) polyMitte.Points.Add(new Vector3(pt2[i].x,pt2[i].y,len_z));
        polyL.Add(polyMitte);

        long maxVertex = iCnt+3;
      
        // One quad per contour edge joins lower points i and i+1 to the matching upper points.
        // index1 wraps to 0, so the last quad closes the ring between the two flank starts at x =
        // 0.
        for (int index=0;index<maxVertex;index++)
        {
          Poly3 poly = new Poly3();
          int index1 = index+1;
          if (index1 >= maxVertex) index1 = 0;
          poly.Points.Add(new Vector3(pt1[index].x, pt1[index].y, -0.5*depth));
          poly.Points.Add(new Vector3(pt1[index1].x, pt1[index1].y, -0.5*depth));
          poly.Points.Add(new Vector3(pt2[index1].x, pt2[index1].y, 0.5*depth));
          poly.Points.Add(new Vector3(pt2[index].x, pt2[index].y, 0.5*depth));
          polyL.Add(poly);
        }  

        Solid lSolid = new Solid();
        lSolid.Construct(polyL,mMatID);

        // The extension is built only when |AL| exceeds 0.00001. For positive AL its half width is
        // the larger of the two flank start heights, for negative AL the smaller, and AW is added
        // in both cases. It then reaches from x = 0 to x = -|AL| over the full depth and is
        // unioned with the slot.
        if (System.Math.Abs(addLen) > 0.00001)
        {
          double y = 0.0;
          if (addLen > 0)
            y = Util.Max(Util.Abs(pt1[0].y),Util.Abs(pt2[0].y));
          else
            y = Util.Min(Util.Abs(pt1[0].y),Util.Abs(pt2[0].y));

          addLen = Util.Abs(addLen);
          y += addWidth;
          Poly3 p = new Poly3();
          p.Points.Add(new Vector3(0,-y,-len_z));
          p.Points.Add(new Vector3(0,y,-len_z));
          p.Points.Add(new Vector3(-addLen,y,-len_z));
          p.Points.Add(new Vector3(-addLen,-y,-len_z));
          Vector3 V = new Vector3(0,0,2.0*len_z);
          Solid s = new Solid();
          s.Sweep(p,V,mMatID,mMatID,mMatID);
          lSolid.Union(s);
        }

        // The contours start at x = 0, and this transform combines a shift of -len_x along X with
        // globMatrix.
        lSolid.Transform(new Matrix4(Matrix34.Translation(-len_x,0,0)*globMatrix));

        mSolid = new SolidObj(globMatrix,this,lSolid,null);
        return true;
      }
      catch 
      {
        return false;
      }
    }

    /// <summary>
    /// Fills pP with a closed 2D outline for length dLen, radius dRad and flank angle dAlpha. It
    /// returns false when the straight flank length hx1 = dLen - dRad + dRad*sin(dAlpha) is below
    /// 0.00001. The arc is centred at (dLen - dRad, 0) and sweeps PI - 2*dAlpha from the angle
    /// -PI/2 + dAlpha. Its first point is therefore (hx1, -hx2), and each flank from x = 0 has
    /// slope tan(dAlpha).
    /// </summary>
    public static bool GetKonturPoints(double dAlpha, double dLen, double dRad, long lCntSeg, Vector2[] pP)
    { 
      double dH2 = dRad * System.Math.Sin(dAlpha);
      double dH1 = dRad - dH2;
      double hx2 = dRad * System.Math.Cos(dAlpha);
      double hx1 = dLen - dH1;

      if(hx1 < 0.00001) return false;

      // Länge Gehrung
      double dDeltaX = hx1 *  System.Math.Tan(dAlpha);

      Vector2 mp;
      double dA = 0.0;
      double dAW = 0.0;
      double dBeta = 0.0;
      Vector2 cp = new Vector2();

      // 1 Kreissegment
      if(lCntSeg < 3)
      {
        // Winkel (4 Punkte bis 180)
        dA = System.Math.PI - 2.0 * dAlpha;
        dAW = dA / (double)1;
		
        // Start im 2.ten Quadranten
        dBeta = -System.Math.PI/2 + dAlpha;

        // Kreismittlepunkt
        cp = new Vector2(dLen - dRad, 0.0);

        pP[0] = new Vector2(0.0, -hx2 - dDeltaX);
        pP[1] = new Vector2(cp.x + dRad * System.Math.Cos(dBeta), cp.y + dRad * System.Math.Sin(dBeta));
        pP[3] = new Vector2(0.0, hx2 + dDeltaX);

        mp = new Vector2(dLen, -0.1);
        Vector2 mp2 = new Vector2(dLen, 0.1);

        // The lower flank through pP[0] and the first arc point is extended to the vertical line x
        // = dLen. The intersection and its mirror in the X axis become pP[1] and pP[2], and if the
        // lines do not meet the method returns false.
        Line2 l1 = new Line2(pP[0], pP[1]);
        Line2 l2 = new Line2(mp, mp2);
        IntersectionResult ir = l1.Intersection(l2);
        if (!ir.IsIntersecting) return false;
        pP[1] = new Vector2(ir.Intersection2.x,ir.Intersection2.y);
        pP[2] = new Vector2(ir.Intersection2.x,-ir.Intersection2.y);
      }
      else
      {
        // erster Punkt Gehrung
        pP[0] = new Vector2(0.0, -hx2 - dDeltaX);

        // Kreismittlepunkt
        cp = new Vector2(dLen - dRad, 0.0);

        // Winkel (4 Punkte bis 180)
        dA = System.Math.PI - 2.0 * dAlpha;
        dAW = dA / (double)lCntSeg;
		
        // Start im 2.ten Quadranten
        dBeta = -System.Math.PI/2 + dAlpha;

        long c = 0;
        // The loop writes lCntSeg+1 arc points into pP[1] to pP[lCntSeg+1] and leaves c at
        // lCntSeg+1 for the closing flank point. Example with angle 0, radius 10, length 50 and 4
        // segments: the centre is (40,0), the arc points are (40,-10), (47.07,-7.07), (50,0),
        // (47.07,7.07) and (40,10), and the flanks start at (0,-10) and (0,10).
        for(c = 0; c <= lCntSeg; c++)
        {
          pP[1+c] = new Vector2(cp.x + dRad * System.Math.Cos(dBeta), cp.y + dRad * System.Math.Sin(dBeta));
          dBeta += dAW;
        }

        // letzter Punkt Kreisbogen für Gehrung
        pP[1+c] = new Vector2(0.0, hx2 + dDeltaX);
      }
      return true;
    }
  }
}
