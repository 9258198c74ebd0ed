/*
 * Builds the roof's purlin and rafter beam nodes and places saw cuts on them.
 * CreatePurlinStructure collects purlin axis rays from the roof's sections into one RayXYZArray,
 * joins and clips them, then saws purlins that meet at an angle and purlins ending on edges of
 * type 4, rebuilding a beam's solid only when it gained a cut. Rafter helpers turn rays tagged
 * with RafterCutInfo into beam nodes in new NcTrees and write the node, matrix and edge references
 * back into that tag. Each ray's Tag carries its beam data between steps, and most methods log and
 * swallow exceptions.
 */
using System;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyRoof;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.NcNodeTypes;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyNcStruct.CAM;

namespace FenviVan.MelvaTix.IxreTia
{
  public partial class RoofStaticalStructure
  {
    /// <summary>
    /// Saws a purlin's begin (a_side 0) or end (a_side 1) against a vertical plane through a roof
    /// edge. a_changed is only ever set to true, so one flag can collect results from several
    /// calls.
    /// </summary>
    private void PlaceEdgeSaw(RayXYZ a_ray, int a_side, CyRoofEdge a_edge, ref bool a_changed)
    {
      try
      {
        // The beam node is read from the origin point's Tag, not from the ray's own Tag.
        NcNode rlpNode = a_ray.Org.Tag as NcNode;
        if (rlpNode == null)
          return;
        Vector3 vct2d = Vector3.Normalize(a_edge.P2 - (Vector3)a_edge);
        // Turning the edge direction 90 degrees in XY gives a horizontal normal, so the saw plane
        // is vertical and contains the edge.
        Vector3 vct2dNormal = new Vector3(-vct2d.y, vct2d.x, 0);
        double slength = vct2dNormal.Length;
        // A vertical edge has no XY extent, so there is no usable vertical plane and no saw is
        // placed.
        if (slength < 0.00001)
          return;
        PlanePN rlpPln = new PlanePN(((Vector3)a_edge).Clone() as Vector3, Vector3.Normalize(vct2dNormal));
        Vector3 pntInRlp;
        // The point passed with the plane lies one full ray length outside the beam: before the
        // origin for side 0, past the end for side 1.
        if (a_side == 0)
          pntInRlp = a_ray.Org - a_ray.Dir;
        else
          pntInRlp = a_ray.End + a_ray.Dir;
        int slpInd = 1;
        if (a_side == 1)
          slpInd = 0;
        // If any client node already reports a cut for the index opposite the side (1 for side 0,
        // 0 for side 1), this end is left alone so repeated runs add no second saw.
        foreach (NcNode cNode in rlpNode.Clients)
        {
          if (cNode.CNC_IsCutNode(slpInd))
            return;
        }
        NcNode rlpSaw = CncSaws.CNC_PlaceSaw(rlpNode, pntInRlp, rlpPln, null, 0.0, false);
        if (rlpSaw != null)
          a_changed = true;
      }
      catch (Exception fx)
      {
        Logging.Log(this, fx);
      }
    }
    /// <summary>
    /// Returns the first other purlin ray whose end point (a_side 2) or origin (a_side 1) lies near
    /// a_point in XY and whose height band overlaps a_ray's; any other a_side value checks both
    /// ends. Both rays' Tags are expected to hold PurlinInfo.
    /// </summary>
    private RayXYZ FindNeighbourRay(int a_side, double a_tolerance, Vector3 a_point, RayXYZ a_ray, RayXYZArray a_rays)
    {
      double slLimit = 0.001;
      Vector3 slsPt = null;
      RoofStatics.PurlinInfo gBeam = a_ray.Tag as RoofStatics.PurlinInfo;
      Vector2 slSize = gBeam.purlin.Size;
      foreach (RayXYZ slRay in a_rays.Rays)
      {
        if (a_ray.Equals(slRay))
          continue;
        RoofStatics.PurlinInfo slsBeam = slRay.Tag as RoofStatics.PurlinInfo;
        Vector2 slsSize = slsBeam.purlin.Size;
        // Each purlin spans vertically from Org.z - Size.y up to Org.z; rays whose band lies
        // wholly above or below this one, allowing slLimit, are skipped.
        if (slRay.Org.z - slsSize.y > a_ray.Org.z - slLimit)
          continue;
        if (slRay.Org.z + slLimit < a_ray.Org.z - slSize.y)
          continue;

        for (int slInd = 0; slInd < 2; slInd++)
        {
          if (slInd == 0 && a_side == 2)
            continue;
          if (slInd == 1 && a_side == 1)
            continue;
          if (slInd == 0)
            slsPt = slRay.Org;
          if (slInd == 1)
            slsPt = slRay.End;
          double slsdeltaX = a_point.x - slsPt.x;
          double slsdeltaY = a_point.y - slsPt.y;
          // dsqr is a squared distance compared directly with a_tolerance, so a tolerance of 0.001
          // accepts points up to about 0.0316 apart in XY.
          double dsqr = Math.Abs(slsdeltaX * slsdeltaX + slsdeltaY * slsdeltaY);
          if (dsqr < a_tolerance)
            return slRay;
        }
      }
      return null;
    }
    /// <summary>
    /// For each purlin, saws its begin and end against the purlin it is jointed to there, and
    /// rebuilds its solid if any saw was placed.
    /// </summary>
    private void CutJointedPurlins(RayXYZArray a_rays)
    {
      try
      {
        Vector3 slPt3d;
        foreach (RayXYZ gRay in a_rays.Rays)
        {
          slPt3d = gRay.End;
          RoofStatics.PurlinInfo gBeam = gRay.Tag as RoofStatics.PurlinInfo;

          bool hasChange = false;
          RayXYZ nRay = gBeam.jointedAxisBegin;
          if (nRay != null)
          {
            if (gRay.Org.GetDistanceTo(nRay.End) > 0.001)
              nRay = FindNeighbourRay(2, 0.001, gRay.Org, gRay, a_rays);
            if (nRay != null)
            {
              if (gRay.Org.GetDistanceTo(nRay.End) < 0.001)
              {
                // The z of the cross product of the two unit directions gives the turn direction
                // seen from above; under 0.001 the rays are nearly parallel and no cut is made.
                Vector3 vproduct = Vector3.CrossProduct(Vector3.Normalize(gRay.Dir), Vector3.Normalize(nRay.Dir));
                if (Math.Abs(vproduct.z) > 0.001)
                {
                  // A left turn (positive z) at the begin uses ONEPAGE and a right turn TWOPAGE;
                  // the end below swaps this because the neighbour there leaves from this ray's
                  // end rather than arriving at its origin.
                  if (vproduct.z > 0.001)
                  {
                    Execute894_PurlinClosestIntersectionOf(eRefPageTyp.ONEPAGE, gRay, 0, nRay, ref hasChange);
                  }
                  else
                  {
                    Execute894_PurlinClosestIntersectionOf(eRefPageTyp.TWOPAGE, gRay, 0, nRay, ref hasChange);
                  }
                }
              }
            }
          }
          nRay = gBeam.jointedAxisEnd;
          if (nRay != null)
          {
            if (slPt3d.GetDistanceTo(nRay.Org) > 0.001)
              nRay = FindNeighbourRay(1, 0.001, slPt3d, gRay, a_rays);
            if (nRay != null)
            {
              if (slPt3d.GetDistanceTo(nRay.Org) < 0.001)
              {
                Vector3 vproduct = Vector3.CrossProduct(Vector3.Normalize(gRay.Dir), Vector3.Normalize(nRay.Dir));
                if (Math.Abs(vproduct.z) > 0.001)
                {
                  if (vproduct.z > 0.001)
                  {
                    Execute894_PurlinClosestIntersectionOf(eRefPageTyp.TWOPAGE, gRay, 1, nRay, ref hasChange);
                  }
                  else
                  {
                    Execute894_PurlinClosestIntersectionOf(eRefPageTyp.ONEPAGE, gRay, 1, nRay, ref hasChange);
                  }
                }
              }
            }
          }
          if (hasChange && gBeam.nodeElementRef != null)
          {
            gBeam.nodeElementRef.ConstructSolidGeometry();
          }
        }
      }
      catch (Exception sx)
      {
        Logging.Log(this, sx);
      }
    }
    /// <summary>
    /// Saws each purlin at a begin or end edge whose Info.TypeID is 4, using the edge references
    /// held in PurlinInfo.tag; purlins without those references or without a node element are
    /// skipped.
    /// </summary>
    private void CutPurlinsAtBlindEdges(RayXYZArray a_rays)
    {
      try
      {
        foreach (RayXYZ gRay in a_rays.Rays)
        {
          bool hasChange = false;
          RoofStatics.PurlinInfo gBeam = gRay.Tag as RoofStatics.PurlinInfo;
          NcNodeEdgeRefs gCornerDef = gBeam.tag as NcNodeEdgeRefs;
          if (gCornerDef != null && gBeam.nodeElementRef != null)
          {
            if (gCornerDef.mEdgeOnBegin != null && gCornerDef.mEdgeOnBegin.Info.TypeID == 4)
              PlaceEdgeSaw(gRay, 0, gCornerDef.mEdgeOnBegin, ref hasChange);
            if (gCornerDef.mEdgeOnEnd != null && gCornerDef.mEdgeOnEnd.Info.TypeID == 4)
              PlaceEdgeSaw(gRay, 1, gCornerDef.mEdgeOnEnd, ref hasChange);
            if (hasChange)
            {
              gBeam.nodeElementRef.ConstructSolidGeometry();
            }
          }
        }
      }
      catch (Exception sx)
      {
        Logging.Log(this, sx);
      }
    }
    /// <summary>
    /// The steps run in a fixed order: rays from every section are joined, crease purlins built and
    /// the rays clipped before any saw is placed, so the cut steps see the clipped rays. Returns
    /// false only if a step throws.
    /// </summary>
    internal bool CreatePurlinStructure()
    {
      RayXYZArray rliJoints;
      try
      {
        rliJoints = new RayXYZArray();
        BaseObjectCollList glsCol = roof.FindChildren(typeof(BaseRoofSection), true);
        foreach (IBaseObject gIObj in glsCol)
        {
          BaseRoofSection slsSection = (BaseRoofSection)gIObj;
          FillPurlinRaysArray(slsSection, ref rliJoints);
        }

        JointPurlinIntersections(rliJoints);
        BaseObjectCollList gsCrs = roof.FindChildren(typeof(BaseRoofCrease), true);
        foreach (IBaseObject slgCr in gsCrs)
        {
          BaseRoofCrease slgsCr = (BaseRoofCrease)slgCr;
          slgsCr.BuildPurlins();
        }

        roof.ClippPurlins(rliJoints);
        CutJointedPurlins(rliJoints);
        CutPurlinsAtBlindEdges(rliJoints);
        return true;
      }
      catch (Exception fx)
      {
        Logging.Log(this, fx);
        return false;
      }
    }
    internal RayXYZ FindCollinearRay(RayXYZ a_ray, RayXYZArray a_rays)
    {
      return FindCollinearRay(a_ray, a_rays, 0.001);
    }
    /// <summary>
    /// Treats two rays as collinear when their directions are parallel and Ray2's origin lies
    /// within a_InOffset of Ray1's infinite line. A ray is never collinear with itself.
    /// </summary>
    internal bool AreRaysCollinear(RayXYZ m_CrsRay1, RayXYZ m_CrsRay2, double a_InOffset)
    {
      if (m_CrsRay2.Equals(m_CrsRay1))
        return false;

      //weather or no the two lines collinear
      Vector3 vproduct = Vector3.CrossProduct(m_CrsRay1.Dir, m_CrsRay2.Dir);
      // The cross product is taken on unnormalized directions, so the 0.0001 limit on its squared
      // length scales with the rays' lengths; for unit directions it allows an angle of about 0.01
      // radians.
      double vsLength = Vector3.DotProduct(vproduct, vproduct);
      if (vsLength > 0.0001)
        return false;

      // linesDist projects Ray2's origin onto Ray1's line as a multiple of Ray1.Dir. Example: Ray1
      // origin (0,0,0), Dir (2,0,0); Ray2 origin (5,0.0005,0) gives 10/4 = 2.5, foot point
      // (5,0,0), distance 0.0005, so collinear for an offset of 0.001.
      double linesDist = Vector3.DotProduct(m_CrsRay1.Dir, m_CrsRay2.Org - m_CrsRay1.Org) / m_CrsRay1.Dir.LengthSquared;

      Vector3 currRayPt2 = m_CrsRay1.Org + m_CrsRay1.Dir * linesDist;

      //get the distance of point P to line RayPt2
      double dist = m_CrsRay2.Org.GetDistanceTo(currRayPt2);

      if (dist < a_InOffset)
        return true;

      return false;
    }
    /// <summary>
    /// Returns the first ray in the list collinear with the given one, testing its origin against
    /// each list ray's line, or null when the list is null or nothing matches.
    /// </summary>
    internal RayXYZ FindCollinearRay(RayXYZ a_gBeamCrsRay, RayXYZArray a_gCrsRays, double a_UltraTinyDist)
    {
      if (a_gCrsRays == null)
        return null;

      foreach (RayXYZ rayXYZ in a_gCrsRays.Rays)
      {
        if (AreRaysCollinear(rayXYZ, a_gBeamCrsRay, a_UltraTinyDist))
          return rayXYZ;
      }

      return null;
    }
    /// <summary>
    /// Same search, but when a_direction is true a collinear ray is returned only if
    /// RayXYZ.LineAboutLine also accepts the pair.
    /// </summary>
    internal RayXYZ FindCollinearRay(RayXYZ a_gBeamCrsRay, RayXYZArray a_gCrsRays, bool a_direction, double a_UltraTinyDist)
    {
      if (a_gCrsRays == null)
        return null;

      foreach (RayXYZ rayXYZ in a_gCrsRays.Rays)
      {
        if (AreRaysCollinear(rayXYZ, a_gBeamCrsRay, a_UltraTinyDist))
        {
          if (a_direction == false || RayXYZ.LineAboutLine(rayXYZ, a_gBeamCrsRay, a_UltraTinyDist))
            return rayXYZ;
        }
      }

      return null;
    }
    /// <summary>
    /// Returns the higher z of a plane through the origin, built from the matrix's Y and X axes,
    /// sampled half of a_gSpace to each side of the ray, perpendicular to it in XY. For a plane
    /// whose height changes by 0.5 per unit along that perpendicular and a_gSpace 0.2, the samples
    /// are +0.05 and -0.05, so 0.05 is returned.
    /// </summary>
    internal static double GetSectionHeightOffset(double a_gSpace, Matrix34 a_Matrix34, RayXYZ a_lineDirRay)
    {
      Vector3 gvDirY = a_Matrix34.MultNormalNotNormalize(Vector3.unitY);
      Vector3 gvDirX = a_Matrix34.MultNormalNotNormalize(Vector3.unitX);
      Vector3 gOuterVector = new Vector3(0, 0, 1);

      //we only handle the case that the beam direction is not vertical to the XOY plan
      double dotdirProduct = Vector3.DotProduct(Vector3.Normalize(a_lineDirRay.Dir), gvDirY);
      // A ray running along the matrix Y axis returns 0 without sampling.
      if (Util.Abs(Util.Abs(dotdirProduct) - 1.0) <= 0.00001)
        return 0;

      PlanePN gSplitPln = new PlanePN(new Vector3(), gvDirY * gvDirX);

      Vector3 gVector2d = new Vector3(-a_lineDirRay.Dir.y, a_lineDirRay.Dir.x, 0);
      gVector2d.Normalize();

      RayXYZ gRC1 = new RayXYZ(false, gVector2d * (0.5 * a_gSpace), gOuterVector);
      RayXYZ gRC2 = new RayXYZ(false, gVector2d * (-0.5 * a_gSpace), gOuterVector);

      Vector3 gRC1Project = gRC1.InterSection(gSplitPln);
      Vector3 gRC2Project = gRC2.InterSection(gSplitPln);
      // Only the first intersection is checked for null; if it is null, 0 is returned.
      if (gRC1Project != null)
      {
        return Util.Max(gRC1Project.z, gRC2Project.z);
      }

      return 0;
    }
    /// <summary>
    /// Creates one rafter beam node for each ray in cArray, using the cross section of the
    /// RafterCutInfo parentBeam held in the ray's Tag.
    /// </summary>
    private void CreateRafterNodes(BaseRoofCrease bRoofCrease, RayXYZArray cArray)
    {
      try
      {
        if (bRoofCrease.globalMatrix == null)
          bRoofCrease.UpdateMatrices();

        Crease gCrease = bRoofCrease.CreaseProperties.Data;

        Vector3 gDirY = bRoofCrease.globalMatrix.MultNormalNotNormalize(Vector3.unitY);
        Vector3 gDirX = bRoofCrease.globalMatrix.MultNormalNotNormalize(Vector3.unitX);
        Vector3 gUpVector = new Vector3(0, 0, 1);

  
        foreach (RayXYZ guiInitRay in cArray.Rays)
        {
          // The clone is the ray that is raised and used for the beam, so the caller's ray keeps
          // its original origin.
          RayXYZ gBeamRay = guiInitRay.Clone() as RayXYZ;
          RoofStatics.RafterCutInfo gRafter = guiInitRay.Tag as RoofStatics.RafterCutInfo;
          double gWidth = gRafter.parentBeam.CrossSectionWidth;
          double gHeight = gRafter.parentBeam.CrossSectionHeight;

          PlanePN gCutPlane = null;
          //we only handle the case that the beam direction is not vertical to the XOY plan
          double dotDirProduct=Vector3.DotProduct(Vector3.Normalize(guiInitRay.Dir), gDirY);
          // This is the same half-width height offset as GetSectionHeightOffset, computed inline
          // with the beam width, and it also yields a cut plane through the original origin that
          // is later used for a valley, hip or ridge saw.
          if (Util.Abs(Util.Abs(dotDirProduct) - 1.0) > 0.00001)
          {
            PlanePN gSplitPln = new PlanePN(new Vector3(), gDirY * gDirX);

            Vector3 gNormal2d = new Vector3(-guiInitRay.Dir.y, guiInitRay.Dir.x, 0);
            gNormal2d.Normalize();

            RayXYZ gRC1 = new RayXYZ(false, gNormal2d * (0.5 * gWidth), gUpVector);
            RayXYZ gRC2 = new RayXYZ(false, gNormal2d * (-0.5 * gWidth), gUpVector);

            Vector3 gRC1Project = gRC1.InterSection(gSplitPln);
            Vector3 gRC2Project = gRC2.InterSection(gSplitPln);

            if (gRC1Project != null)
            {
              double gZOffset = Util.Max(gRC1Project.z, gRC2Project.z);
              gBeamRay.Org.z += gZOffset;
            }

            gCutPlane = new PlanePN(guiInitRay.Org, gSplitPln.Normal);
          }

          // Rays no longer than the cross-section height get no node, and their RafterCutInfo
          // keeps its earlier ncNode and beamMat.
          if (gBeamRay.Dir.Length > gHeight)
          {
            Matrix34 gBeamMat = gRafter.parentBeam.GetMatrixFromAxis(gBeamRay.Org, gBeamRay.End);
            gRafter.beamMat = gBeamMat;

            NcTree gTree = new NcTree();
            NcNode gNode = gTree.Root.CreateBeamNode(true, ResourceHelper.GetString("strRafter"), gBeamMat, eAxisPosture.O1, gBeamRay.Dir.Length, gWidth, gHeight, 1);
            if (gNode != null)
            {
              gNode.Typ = AxisTyp.Timber.eRAFTER;
              // The node's Tag holds the caller's unraised ray, not the raised clone used for the
              // axis.
              gNode.Tag = guiInitRay;

              gRafter.ncNode = gNode;

              if (gCutPlane != null)
              {
                CncSaws.CNC_PlaceSawValleyHipRidge(gNode, gBeamRay.Org, gCutPlane, null);
              }
            }
          }
        }

      }
      catch (Exception f)
      {
        Logging.Log(this, f);
      }
    }
    /// <summary>
    /// Trims the polyline in a_curWantBeamPts to the crease edges of the rafter's roof surface and
    /// replaces the caller's list. Returns true when nothing was hit or at least two points remain,
    /// and false otherwise or on error.
    /// </summary>
    private bool ClipToCreaseEdges(RayXYZ a_rFromRoofEdge, ref Vector3List a_curWantBeamPts)
    {
      try
      {
        RoofStatics.RafterCutInfo gParentBeam = a_rFromRoofEdge.Tag as RoofStatics.RafterCutInfo;
        if (gParentBeam == null)
          return false;

        CyRoofSurface gRoofSurface = gParentBeam.parentSurface;
        RayXYZArray crossPts = gRoofSurface.Crease.GetEdges(false);

        int count = a_curWantBeamPts.Count - 1;
        int firstCutIndex = -1;
        int secondCutIndex = -1;
        Vector3 firstCutPt = null;
        Vector3 secondCutPt = null;

        // Each segment keeps only its first edge hit, tagged with that edge's ray; only the first
        // two segments that hit an edge are used, and the scan stops at a third.
        for (int i = 0; i < count; i++)
        {
          RayXYZ currWantBeamRay = new RayXYZ(true, a_curWantBeamPts[i], a_curWantBeamPts[i + 1]);
          Vector3 intersectPt = null;
          foreach (RayXYZ slRay in crossPts.Rays)
          {
            intersectPt = RayXYZ.InterSectionTwoLines(currWantBeamRay, slRay, 0.0001, 0.00001);
            if (intersectPt != null)
            {
              intersectPt.Tag = slRay;
              break;
            }
          }

          if (intersectPt == null)
            continue;

          if (firstCutPt == null)
          {
            firstCutPt = intersectPt;
            firstCutIndex = i;
          }
          else if (secondCutPt == null)
          {
            secondCutPt = intersectPt;
            secondCutIndex = i;
          }
          else
          {
            break;
          }
        }
        //If no intersections, no clip was required
        if (firstCutIndex < 0)
        {
          return true;
        }
        Vector3List rlstSplitPts = new Vector3List();
        // The result runs from the first hit to the second hit, or to the polyline's end if there
        // is only one. Example: points P0 to P3 with hits A on segment 0 and B on segment 2 give
        // A, P1, P2, B.
        for (int i = firstCutIndex; i < count; i++)
        {
          // A hit within 0.0001 of the segment's end point is dropped, since that point is added
          // next anyway.
          if (i == firstCutIndex && firstCutPt.GetDistanceTo(a_curWantBeamPts[i + 1]) > 0.0001)
            rlstSplitPts.Add(firstCutPt);
          if (secondCutIndex > firstCutIndex && i == secondCutIndex)
          {
            // A second hit within 0.0001 of its segment's start point is dropped, because that
            // point was already added on the previous pass.
            if (secondCutPt.GetDistanceTo(a_curWantBeamPts[i]) > 0.0001)
            {
              rlstSplitPts.Add(secondCutPt);
              break;
            }
            else
              break;
          }
          rlstSplitPts.Add(a_curWantBeamPts[i + 1]);
        }
        a_curWantBeamPts = rlstSplitPts;

        return a_curWantBeamPts.Count > 1;
      }
      catch (Exception fx)
      {
        Logging.Log(this, fx);
        return false;
      }
    }
    /// <summary>
    /// Builds crease rafters by cutting the crease profile with a vertical plane along each rafter
    /// ray, clipping the result to the crease edges and shifting it by half the beam width. Each
    /// ray in a_aRafterLst is overwritten in place with the new beam axis.
    /// </summary>
    private void CreateCreaseRafters(BaseRoofCrease gRoofCrease, RayXYZArray a_aRafterLst)
    {
      try
      {
        Crease gCrease = gRoofCrease.CreaseProperties.Data;
        gCrease.RafterRidgeType = eRafterRidgeType.Standard;
        Matrix34 mGCreaseLoc = Matrix34.Invert(gCrease.GetMatrix());

        Vector3 vSweep = gCrease.CreaseReference.SweepVector.Normalized();
        Vector3 vSweepLoc = mGCreaseLoc.MultNormalNotNormalize(vSweep);
        double offsetSign = 1.0;
        // The sign of the sweep direction's local x chooses the side to which the plane is moved
        // by half the beam width.
        if (vSweepLoc.x > 0.00001)
          offsetSign = -1.0;
        RayXYZArray outLineRay = new RayXYZArray();
        // Each crease curve point becomes a ray along the sweep vector, so cutting these rays with
        // a plane gives the crease profile in that plane.
        foreach (Vector3 pt in gCrease.CreaseReference.CurvePoints)
        {
          outLineRay.Add(new RayXYZ(false, pt, vSweep));
        }

        foreach (RayXYZ ray in a_aRafterLst.Rays)
        {
          RoofStatics.RafterCutInfo tagBeam = ray.Tag as RoofStatics.RafterCutInfo;
          double space = tagBeam.parentBeam.CrossSectionWidth;
          double height = tagBeam.parentBeam.CrossSectionHeight;
          // The plane contains the rafter ray and is vertical, with its normal perpendicular to
          // the ray in XY.
          PlanePN splitPlane = new PlanePN(ray.Org, Vector3.Normalize(new Vector3(-ray.Dir.y, ray.Dir.x, 0)));

          PlanePN clippedPlane = new PlanePN(splitPlane);
          //The dsitance is divided by two since the origin start point is crossed by the centre axis 
          clippedPlane.InParallelDisplace(0.5 * space * offsetSign);

          Vector3List tailerRayPts = new Vector3List();
          foreach (RayXYZ outRay in outLineRay.Rays)
          {
            tailerRayPts.Add(outRay.InterSection(splitPlane));
          }

          if (ClipToCreaseEdges(ray, ref tailerRayPts))
          {
            RayXYZ tailerF = outLineRay.Item(0);
            Vector3 pt1 = tailerF.InterSection(splitPlane);
            Vector3 pt2 = tailerF.InterSection(clippedPlane);
            // The height gap between the centre plane and the plane moved by half the width,
            // measured on the first sweep ray, is taken off every profile point.
            double verticalDis = pt2.z - pt1.z;

            foreach (Vector3 pt in tailerRayPts)
            {
              pt.z -= verticalDis;
            }
            //0.3 is a threshold to skip an ultra tiny beam
            if (ray.Dir.Length > 0.3)
            {
              Vector3 beamBeg = new Vector3(tailerRayPts[0]);
              Vector3 beamEnd = new Vector3(tailerRayPts[tailerRayPts.Count - 1]);
              Matrix34 beamMat = Matrix34.FromTwoPoints(beamBeg, beamEnd);

              double disBegEnd = beamBeg.GetDistanceTo(beamEnd);

              NcTree gRoofStra = new NcTree();
              NcNode sectionNode = gRoofStra.Root.CreateBeamNode(true, ResourceHelper.GetString("strRafter"), beamMat, disBegEnd, tailerRayPts, space, height, 0);
              if (sectionNode == null)
                continue;

              CyRoofEdge beg = null;
              CyRoofEdge end = null;

              // Only clipped end points carry a Tag, the crease edge ray set by ClipToCreaseEdges,
              // whose own Tag holds the CyRoofEdge; an unclipped end leaves that edge reference
              // null.
              RayXYZ begRayXYZ = tailerRayPts[0].Tag as RayXYZ;
              RayXYZ endRayXYZ = tailerRayPts[tailerRayPts.Count - 1].Tag as RayXYZ;
              if (begRayXYZ != null)
              {
                beg = begRayXYZ.Tag as CyRoofEdge;
              }
              if (endRayXYZ != null)
              {
                end = endRayXYZ.Tag as CyRoofEdge;
              }

              ray.Org.CopyValuesFrom(beamBeg);
              ray.Dir.CopyValuesFrom(beamEnd - beamBeg);

              tagBeam.axisEdgeRefs = new NcNodeEdgeRefs(beg, end);
              tagBeam.ncNode = sectionNode;
              sectionNode.Tag = ray;
            }
          }
        }


      }
      catch (Exception sas)
      {
        Logging.Log(this, sas);
      }
    }
    /// <summary>
    /// Saws every node whose edge references name a_edge at its begin or end. The saw point lies 10
    /// units beyond that end along the axis, and both planes and the point are raised by
    /// a_aHorizatalOffset.
    /// </summary>
    private void PlaceValleySaws(CyRoofEdge a_edge, NcBaseObjCollection a_nodes, PlanePN a_fCalulatePln, PlanePN a_toPln, double a_cutParam, double a_aHorizatalOffset)
    {
      RayXYZ currValeyRay = null;
      NcNodeEdgeRefs currValeyDef = null;

      PlanePN offsetPlane = a_fCalulatePln.Clone() as PlanePN;
      offsetPlane.Point.z += a_aHorizatalOffset;

      PlanePN offsetToPlane = null;
      if (a_toPln != null)
      {
        offsetToPlane = a_toPln.Clone() as PlanePN;
        offsetToPlane.Point.z += a_aHorizatalOffset;
      }

      foreach (NcNode cItem in a_nodes)
      {
        if (NcNodeEdgeRefs.FromNode(cItem, out currValeyRay, out currValeyDef))
        {
          Vector3 extendPos = null;

          // Edges are matched by reference, so an equal but distinct edge object does not match
          // and the node is skipped.
          if (object.ReferenceEquals(a_edge, currValeyDef.mEdgeOnBegin))
          {
            extendPos = new Vector3(currValeyRay.Org - Vector3.Normalize(currValeyRay.Dir) * 10);
          }
          else if (object.ReferenceEquals(a_edge, currValeyDef.mEdgeOnEnd))
          {
            extendPos = new Vector3(currValeyRay.Org + currValeyRay.Dir + Vector3.Normalize(currValeyRay.Dir) * 10);
          }
          else
          {
            continue;
          }

          extendPos.z += a_aHorizatalOffset;
          CncSaws.CNC_PlaceSaw(cItem, extendPos, offsetPlane, offsetToPlane, a_cutParam, true);

        }
      }

    }
    /// <summary>
    /// Returns the NcNode held by the edge's info, falling back to its neighbour edge's info only
    /// when the first holds none; any missing link returns null.
    /// </summary>
    internal static NcNode GetEdgeNcNode(CyRoofEdge a_fhCmpte)
    {
      try
      {
        if (a_fhCmpte == null)
          return null;
        CyRoofEdgeInfo gpCmptInfo = a_fhCmpte.Info;
        if (gpCmptInfo == null)
          return null;
        NcNode glNCCmpt = gpCmptInfo.NcComponent as NcNode;
        if (glNCCmpt != null) return glNCCmpt;


        CyRoofEdge gjCmptNeighbeur = gpCmptInfo.NeighbourEdge;
        if (gjCmptNeighbeur == null)
          return null;
        gpCmptInfo = gjCmptNeighbeur.Info;
        if (gpCmptInfo == null)
          return null;
        glNCCmpt = gpCmptInfo.NcComponent as NcNode;
        if (glNCCmpt != null) return glNCCmpt;

        return null;
      }
      catch (Exception fx)
      {
        Logging.Log(null, fx);
        return null;
      }
    }
  }
}
