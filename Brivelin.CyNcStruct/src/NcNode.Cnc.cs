using System;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.NcNodeTypes;

namespace Brivelin.CyNcStruct
{
  /// <summary>
  /// The machining side of a part node (a beam made by CreateBeamNode: parameters LX, WY, HZ,
  /// first solid the brick): placing machining nodes (CncSaws, the CAM parameter classes) on it
  /// and working out saw parameters from cut planes given in world coordinates.
  /// </summary>
  public partial class NcNode
  {
    /// <summary>Type codes of the machining nodes (see <see cref="CNCMachineTyp"/>).</summary>
    public static class Type
    {
      public const int CNC_SAWCUT = CNCMachineTyp.eSAW_CUT;
      public const int CNC_VALLEYCUT = CNCMachineTyp.eVALLEY_CUT;
      public const int CNC_HIPRIDGECUT = CNCMachineTyp.eHIP_RIDGE_CUT;
      public const int CNC_VCUT = CNCMachineTyp.eVCUT;
      public const int CNC_CONVEXPROFILE = CNCMachineTyp.ePROFILE_CONVEX;
      /// <summary>
      /// A profile node carrying the deviations DeviY and DeviZ of its section (read by NcPage).
      /// CNCMachineTyp has no code for it; it takes the next free code of the profile family.
      /// </summary>
      public const int CNC_DIFFPROFILE = 903;
    }

    /// <summary>A machining node that is not yet placed on a part (see CNC_PlaceMachineOperation).</summary>
    public NcNode() : base((NcBaseNode)null)
    {
    }

    /// <summary>
    /// Places the machining node <paramref name="operation"/> (e.g. from CncSaws.New_SawCut) on
    /// this part: it becomes a client, is moved to <paramref name="locPt"/> in the frame of its
    /// reference page (the part's own frame when it has none) and is evaluated. Returns the
    /// placed node, or null when there is none or it could not be placed.
    /// </summary>
    public NcNode CNC_PlaceMachineOperation(NcNode operation, Vector3 locPt)
    {
      if (operation == null)
        return null;
      try
      {
        if (!ReferenceEquals(locPt, null))
          operation.Movements.Add(new NcMovementTranslation(new Vector3(locPt)));
        AddClient(operation);
        if (operation.ComputeMovementsAndParameter())
          return operation;
        mClients.Remove(operation);
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex);
        mClients.Remove(operation);
      }
      return null;
    }

    /// <summary>Whether this node is a cut of CncSaws: saw cut, valley cut, hip/ridge cut or V-cut.</summary>
    public bool CNC_IsCutNode()
    {
      return Typ >= Type.CNC_SAWCUT && Typ <= Type.CNC_VCUT;
    }

    /// <summary>
    /// Whether this node is a cut (see CNC_IsCutNode()) on the side <paramref name="rl"/>: 1 cuts
    /// off the start of the part, 0 its end. Valley and hip cuts have no side.
    /// </summary>
    public bool CNC_IsCutNode(int rl)
    {
      NcPara side = Parameter.Find("RL");
      return CNC_IsCutNode() && side != null && (int)Math.Round(side.mVal.dVal) == rl;
    }

    /// <summary>
    /// Takes the earlier cuts on the side <paramref name="rl"/> off this part, so that a new cut
    /// of that end replaces them instead of adding to them.
    /// </summary>
    public void NcnReverseAllOldFlags(int rl)
    {
      for (int i = mClients.Count - 1; i >= 0; i--)
      {
        NcNode client = mClients[i] as NcNode;
        if (client != null && client.CNC_IsCutNode(rl))
          mClients.Remove(client);
      }
    }

    /// <summary>
    /// The client whose solids stand for this node when it has none of its own (a machining
    /// whose geometry sits in a subnode, e.g. the convex profile's CNC_DIFF_1); null otherwise.
    /// </summary>
    public NcNode ClientNeedForExecute
    {
      get
      {
        if (mSolids.Count > 0)
          return null;
        foreach (NcBaseObj client in mClients)
        {
          NcNode node = client as NcNode;
          if (node != null && node.mSolids.Count > 0)
            return node;
        }
        return null;
      }
    }

    /// <summary>
    /// The box of this part in its own frame (x along the axis) and, in <paramref name="matrix"/>,
    /// that frame (local to world). With <paramref name="fromSolidElements"/> the box is built
    /// from the solid elements (the raw part), otherwise from the made solid with its machining.
    /// False when there is no geometry.
    /// </summary>
    public bool BeamGetLocalBox(bool fromSolidElements, ref Vector3 vMin, ref Vector3 vMax, ref Matrix34 matrix)
    {
      try
      {
        Matrix34 global = ComputeGlobalMatrix();
        if (global == null)
          return false;
        Vector3 lo = null, hi = null;
        if (fromSolidElements)
        {
          foreach (NcBaseSolid solid in mSolids)
          {
            SolidObj before = solid.SolidObject;
            solid.ComputeAll();
            solid.ComputeBaseObj();
            if (solid.CreateSolid(solid.Matrix ?? new Matrix34()))
            {
              GrowBox(solid.SolidObject.mCySolid, ref lo, ref hi);
              solid.SolidObject.Dispose();
            }
            solid.SolidObject = before;
          }
        }
        else if (SolidObject != null && SolidObject.mCySolid != null)
        {
          CySolid.Solid local = (CySolid.Solid)SolidObject.mCySolid.Clone();
          local.Transform(new Matrix4(Matrix34.Invert(global)));
          GrowBox(local, ref lo, ref hi);
          local.Dispose();
        }
        if (ReferenceEquals(lo, null))
          return false;
        vMin = lo;
        vMax = hi;
        matrix = global;
        return true;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return false;
      }
    }

    private static void GrowBox(CySolid.Solid solid, ref Vector3 lo, ref Vector3 hi)
    {
      Vector3 min = new Vector3(), max = new Vector3();
      solid.GetBounds(min, max);
      // An empty solid (its cuts took all of it) has no box: its bounds come back inverted.
      if (min.x > max.x)
        return;
      if (ReferenceEquals(lo, null))
      {
        lo = min;
        hi = max;
        return;
      }
      lo = new Vector3(Math.Min(lo.x, min.x), Math.Min(lo.y, min.y), Math.Min(lo.z, min.z));
      hi = new Vector3(Math.Max(hi.x, max.x), Math.Max(hi.y, max.y), Math.Max(hi.z, max.z));
    }

    /// <summary>
    /// Saw parameters for cutting this part at <paramref name="cut1"/> (and <paramref name="cut2"/>),
    /// all in world coordinates. The side of the planes where <paramref name="refPoint"/> lies is
    /// cut off; <paramref name="distance"/> moves cut1 that far along its own normal. One
    /// plane gives a CncSaws.ParaSawCut, two planes a CncSaws.ParaVCut: the two cuts meet in a
    /// line, and the part keeps a tip (convex) or a notch (concave) there as <paramref name="typ"/>
    /// says; automatic takes a notch when the faces that stay turn less than 90 degrees from one
    /// another. A CncBasePara with an Error tells why no cut could be worked out.
    /// </summary>
    public CncBasePara NcnParaBothCut(Vector3 refPoint, PlanePN cut1, PlanePN cut2, double distance, CncSaws.eVCutTyp typ)
    {
      if (cut1 == null)
      {
        cut1 = cut2;
        cut2 = null;
      }
      if (cut1 == null || ReferenceEquals(refPoint, null))
        return new CncBasePara("NcnParaBothCut: no cut plane or no reference point.");
      CutFrame f = CutFrame.Of(this);
      if (f == null)
        return new CncBasePara("NcnParaBothCut: the part has no section (WY, HZ).");

      // Both normals point away from the reference point, into the part that stays.
      Vector3 n1 = KeptNormal(cut1, refPoint);
      Vector3 n2 = cut2 == null ? null : KeptNormal(cut2, refPoint);
      if (ReferenceEquals(n1, null) || (cut2 != null && ReferenceEquals(n2, null)))
        return new CncBasePara("NcnParaBothCut: the reference point lies on a cut plane.");
      Vector3 p1 = cut1.Point + cut1.Normal.Normalized() * distance;

      if (cut2 == null)
        return SawCutPara(f, f.ToPage(eRefPageTyp.eNULL), p1, n1);
      return VCutPara(f, p1, n1, cut2.Point, n2, typ);
    }

    /// <summary>
    /// Saw parameters for cutting this part along its axis to <paramref name="target1"/> and
    /// <paramref name="target2"/> (world coordinates): a valley or hip cut whose ridge line runs
    /// along the part through the section of <paramref name="refPoint"/>. The material between a
    /// face of the part and the planes goes: the face on refPoint's side of the nearest plane it
    /// is off (a hip's axis off its ridge lies under the other plane), or, with refPoint on the
    /// planes, the face the plane normals point to. Target1 bounds the half of that face on the
    /// part's -y side (on a side face its page's -y side), target2 the other half; one plane
    /// bounds both. The cut is a hip cut when the planes fall away from the ridge line, a valley
    /// cut when they rise.
    /// </summary>
    public CncBasePara NCN_ParaValleyHipRidge(Vector3 refPoint, PlanePN target1, PlanePN target2)
    {
      if (target1 == null)
      {
        target1 = target2;
        target2 = null;
      }
      if (target1 == null || ReferenceEquals(refPoint, null))
        return new CncBasePara("NCN_ParaValleyHipRidge: no cut plane or no reference point.");
      CutFrame f = CutFrame.Of(this);
      if (f == null)
        return new CncBasePara("NCN_ParaValleyHipRidge: the part has no section (WY, HZ).");

      // The direction (local) from the part that stays to the material that goes.
      Matrix34 toLocal = f.ToPage(eRefPageTyp.eNULL);
      PlanePN[] planes = target2 == null ? new PlanePN[] { target1 } : new PlanePN[] { target1, target2 };
      Vector3 away = new Vector3();
      double nearest = 0.0;
      foreach (PlanePN plane in planes)
      {
        Vector3 n = toLocal.MultNormal(plane.Normal);
        if (Math.Abs(n.x) > 0.01)
          return new CncBasePara("NCN_ParaValleyHipRidge: a cut plane does not run along the part.");
        double side = Vector3.DotProduct(refPoint - plane.Point, plane.Normal.Normalized());
        if (Math.Abs(side) > 1e-6 && (nearest == 0.0 || Math.Abs(side) < Math.Abs(nearest)))
        {
          nearest = side;
          away = n * Math.Sign(side);
        }
      }
      if (nearest == 0.0)
      {
        away = new Vector3();
        foreach (PlanePN plane in planes)
          away += toLocal.MultNormal(plane.Normal);
      }

      // The face whose outward normal is nearest to that direction.
      eRefPageTyp page = eRefPageTyp.eTop;
      double best = away.z;
      if (-away.z > best) { page = eRefPageTyp.eBottom; best = -away.z; }
      if (away.y > best) { page = eRefPageTyp.eLeft; best = away.y; }
      if (-away.y > best) { page = eRefPageTyp.eRight; }
      // Target1 bounds the part's -y half, the +y half of the top page (turned 180 degrees about x).
      if (page == eRefPageTyp.eTop && planes.Length == 2)
        planes = new PlanePN[] { target2, target1 };

      Matrix34 toPage = f.ToPage(page);
      Vector3 r = toPage.MultPoint(refPoint);
      double len = r.x;
      double[] slope = new double[2];
      double[] level = new double[2];
      for (int i = 0; i < planes.Length; i++)
      {
        Vector3 p = toPage.MultPoint(planes[i].Point);
        Vector3 n = toPage.MultNormal(planes[i].Normal);
        if (Math.Abs(n.z) < 1e-9)
          return new CncBasePara("NCN_ParaValleyHipRidge: a cut plane stands square to the face.");
        // In the section at len the plane is z = level + slope * y (page z points into the part).
        slope[i] = -n.y / n.z;
        level[i] = p.z + (n.x * (p.x - len) + n.y * p.y) / n.z;
      }
      double ridgeY = r.y;
      if (planes.Length == 1 || Math.Abs(slope[0] - slope[1]) < 1e-9)
      {
        slope[1] = slope[0];
        level[1] = level[0];
      }
      else
        ridgeY = (level[1] - level[0]) / (slope[0] - slope[1]);
      double ridgeZ = level[0] + slope[0] * ridgeY;

      // Angles of the hip cut: how steeply each half falls into the part away from the ridge.
      double hip1 = Math.Atan(-slope[0]) * 180.0 / Math.PI;
      double hip2 = Math.Atan(slope[1]) * 180.0 / Math.PI;
      CncSaws.ParaValleyRidgeCut para = new CncSaws.ParaValleyRidgeCut();
      bool valley = hip1 + hip2 < 0.0;
      para.typ = valley ? CncSaws.eValleyRidgeCutTyp.valley : CncSaws.eValleyRidgeCutTyp.hipRidge;
      para.angle1 = valley ? -hip1 : hip1;
      para.angle2 = valley ? -hip2 : hip2;
      para.refPage = page;
      para.Length = len;
      para.crossY = ridgeY + 0.5 * f.PageWidth(page);
      para.height = f.PageDepth(page) - ridgeZ;
      return para;
    }

    /// <summary>The unit normal of <paramref name="plane"/> pointing away from <paramref name="refPoint"/>; null when the point is on the plane.</summary>
    private static Vector3 KeptNormal(PlanePN plane, Vector3 refPoint)
    {
      Vector3 n = plane.Normal.Normalized();
      double side = Vector3.DotProduct(refPoint - plane.Point, n);
      if (Math.Abs(side) < 1e-9)
        return null;
      return side > 0 ? -n : n;
    }

    /// <summary>
    /// ParaSawCut for the plane through <paramref name="p"/> (world) whose normal
    /// <paramref name="n"/> points into the part that stays. New_SawCut turns the face of its
    /// brick to (-sin(Nei)sin(Win), -cos(Nei), sin(Nei)cos(Win)), mirrored in x for RL 1, and puts
    /// it through (Length, Qm2 - WY/2, HZ/2 - Qm1) of the part: solved here for those values, the
    /// point taken on the reference edge of the section (-y, top).
    /// </summary>
    private static CncBasePara SawCutPara(CutFrame f, Matrix34 toLocal, Vector3 p, Vector3 n)
    {
      p = toLocal.MultPoint(p);
      n = toLocal.MultNormal(n);
      CncSaws.ParaSawCut para = new CncSaws.ParaSawCut();
      para.RL = n.x > 0 ? 1 : 0;
      para.bevel = Math.Acos(Math.Max(-1.0, Math.Min(1.0, -n.y))) * 180.0 / Math.PI;
      para.angle = Math.Atan2(para.RL == 1 ? n.x : -n.x, n.z) * 180.0 / Math.PI;
      double ye = f.Center.y - 0.5 * f.WY, ze = f.Center.z + 0.5 * f.HZ;
      double x = p.x, y = ye, z = ze;
      if (Math.Abs(n.x) > 1e-9)
        x = p.x - (n.y * (ye - p.y) + n.z * (ze - p.z)) / n.x;
      else if (Math.Abs(n.y) >= Math.Abs(n.z))
        y = p.y - n.z * (ze - p.z) / n.y;
      else
        z = p.z - n.y * (ye - p.y) / n.z;
      para.Length = x;
      para.crossY = y + 0.5 * f.WY;
      para.crossZ = 0.5 * f.HZ - z;
      return para;
    }

    /// <summary>
    /// ParaVCut for two planes (world points, normals into the part that stays). SolidVCut cuts
    /// away what lies behind (-x) its planes L (on its +y side of the line where they meet) and R
    /// (-y side), with normals (sin(Pi)sin(An), +-cos(Pi), sin(Pi)cos(An)), through its origin at
    /// (0, -WY/2, HZ) from the page origin plus the location, mirrored in x for RL 0. The page is
    /// the bottom when the line runs more up than across the part, else the right side.
    /// </summary>
    private static CncBasePara VCutPara(CutFrame f, Vector3 p1, Vector3 n1, Vector3 p2, Vector3 n2, CncSaws.eVCutTyp typ)
    {
      Vector3 d = f.ToPage(eRefPageTyp.eNULL).MultNormal(Vector3.CrossProduct(n1, n2));
      if (Math.Max(Math.Abs(d.y), Math.Abs(d.z)) < 1e-6)
        return new CncBasePara("NcnParaBothCut: the two cut planes do not meet across the part.");
      eRefPageTyp page = Math.Abs(d.z) >= Math.Abs(d.y) ? eRefPageTyp.eBottom : eRefPageTyp.eRight;
      double width = f.PageWidth(page), depth = f.PageDepth(page);
      Matrix34 toPage = f.ToPage(page);
      p1 = toPage.MultPoint(p1);
      p2 = toPage.MultPoint(p2);
      n1 = toPage.MultNormal(n1);
      n2 = toPage.MultNormal(n2);

      // The point of the line at the page depth (z = depth) is the origin of the solid.
      double c1 = Vector3.DotProduct(n1, p1) - n1.z * depth, c2 = Vector3.DotProduct(n2, p2) - n2.z * depth;
      double det = n1.x * n2.y - n1.y * n2.x;
      Vector3 o = new Vector3((c1 * n2.y - c2 * n1.y) / det, (n1.x * c2 - n2.x * c1) / det, depth);

      CncSaws.ParaVCut para = new CncSaws.ParaVCut();
      para.refPage = page;
      para.RL = n1.x + n2.x > 0 ? 1 : 0;
      para.Length = o.x;
      para.crossY = o.y + 0.5 * width;
      para.crossZ = 0.0;
      if (para.RL == 0)
      {
        n1 = new Vector3(-n1.x, n1.y, n1.z);
        n2 = new Vector3(-n2.x, n2.y, n2.z);
      }
      bool convex = typ == CncSaws.eVCutTyp.convex ||
        (typ == CncSaws.eVCutTyp.automatic && Vector3.DotProduct(n1, n2) <= 0.0);
      // Plane 1 as L keeps a tip when its +y half lies on the side of plane 2 that stays.
      Vector3 u = Vector3.CrossProduct(Vector3.CrossProduct(n1, n2), n1);
      if (u.y < 0)
        u = -u;
      Vector3 nl = n1, nr = n2;
      if ((Vector3.DotProduct(n2, u) > 0) != convex)
      {
        nl = n2;
        nr = n1;
      }
      // New_V_Cut hands anR/piR to the solid's L plane and anL/piL to its R plane.
      double deg = 180.0 / Math.PI;
      para.piR = Math.Acos(Math.Max(-1.0, Math.Min(1.0, nl.y))) * deg;
      para.anR = Math.Atan2(nl.x, nl.z) * deg;
      para.piL = Math.Acos(Math.Max(-1.0, Math.Min(1.0, -nr.y))) * deg;
      para.anL = Math.Atan2(nr.x, nr.z) * deg;
      return para;
    }

    /// <summary>The section of a part and the frames of its reference pages.</summary>
    private sealed class CutFrame
    {
      public double WY, HZ;
      /// <summary>Centre of the section in the part's frame (offset of its first solid).</summary>
      public Vector3 Center = new Vector3();
      private Matrix34 global;

      public static CutFrame Of(NcNode part)
      {
        CutFrame f = new CutFrame();
        f.WY = part.Parameter.FindDouble("WY");
        f.HZ = part.Parameter.FindDouble("HZ");
        f.global = part.ComputeGlobalMatrix();
        if (f.WY <= 0.0 || f.HZ <= 0.0 || f.global == null)
          return null;
        NcBaseSolid first = part.GetSolidNode(0);
        if (first != null && first.Matrix != null)
          f.Center = new Vector3(0.0, first.Matrix.Origin.y, first.Matrix.Origin.z);
        return f;
      }

      /// <summary>World to the frame of <paramref name="page"/> as a machining node on the part sees it (eNULL: the part's frame).</summary>
      public Matrix34 ToPage(eRefPageTyp page)
      {
        return Matrix34.Invert(NcBaseNode.CalculateRefPageMatrix(page, Center, WY, HZ) * global);
      }

      /// <summary>The section's extent across a page (&amp;WY of a machining on it) and into it (&amp;HZ).</summary>
      public double PageWidth(eRefPageTyp page)
      {
        return page == eRefPageTyp.eLeft || page == eRefPageTyp.eRight ? HZ : WY;
      }

      public double PageDepth(eRefPageTyp page)
      {
        return page == eRefPageTyp.eLeft || page == eRefPageTyp.eRight ? WY : HZ;
      }
    }
  }
}
