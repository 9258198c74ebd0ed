/*
 * Places automatic CNC joints (birdmouths, markings and drillings) where a roof's tie pieces meet
 * horizontal purlins, then rebuilds the solid geometry of the elements involved.
 * PlaceCncJointsAutomatic resets constuctAgainList and rebuilds the selected tie and support
 * elements. It then runs the hip/valley and rafter birdmouth passes, and findTieParts, which
 * drills tie pieces before calling the purlin-list overload of placeTiePieceJoints. That overload
 * groups horizontal purlin rays by roof section and calls the per-tie-piece overload, which
 * requests each joint by firing AECEvents.FireOnPlaceCnc. Elements that gained a joint are queued
 * in constuctAgainList for a final geometry rebuild.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC;
using FenviVan.MiviLio.NcStruct.CAM.Drilling;
using FenviVan.MiviLio.NcStruct.CAM.Birdmouths;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MiviLio.NcStruct.CAM.Marking;
using System.Data.OleDb;
using System.Data.SqlClient;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore.Licensing;
using Brivelin.PrilaZo;

using FenviVan.MelvaTix.Elements.Common;
using Infragistics.Win.UltraWinEditors;
using Brivelin.CyVisu;

namespace FenviVan.MelvaTix.IxreTia
{
  public partial class RoofStaticalStructure
  {
    #region Private Methods


    #region cnc joints generating
        private bool placeTiePieceJoints(BeamTiePiece t,RayXYZArray baughs)
        {
          ParaDrillingEvent pp;
          ParaMarkingEvent pp3;
          bool hasCnc = false;
          try
          {
                // Tie pieces flagged removed_CNC get no joints.
                if ((t).IsManuel(ComponentManuelFlags.removed_CNC))
                    return false;

                // The tie piece's axis ray hangs on its Bough node's Tag; that ray's Tag must hold
                // a TiePieceInfo, otherwise no joints are placed.
                RayXYZ joint = ((NcBaseNode)t.Bough).Tag as RayXYZ;
                
                if ( (object)joint == null )
                    return false;

                RoofStatics.TiePieceInfo proj = joint.Tag as RoofStatics.TiePieceInfo;
          
                if ( proj == null )
                    return false;

                double eps = 0.001;

                Vector3 thiscentr = joint.Org;

                // The tie piece spans vertically from cheight (bottom) up to joint.Org.z (top).
                double cheight = joint.Org.z - t.CrossSectionHeight;

                // One event-args object is reused for every event fired in this call.
                AECEventArgs ee = new AECEventArgs(null, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic);
                foreach(RayXYZ ray in baughs.Rays)
                {
                    BeamPurlin purlin = ray.Tag as BeamPurlin;
                    if ((purlin).IsManuel(ComponentManuelFlags.removed_CNC))
                        continue;
                    // The purlin ray starts at the top, so the purlin spans aheight..bheight; e.g.
                    // top 3.0 and height 0.2 give 2.8..3.0.
                    double bheight = ray.Org.z;
                    double aheight = ray.Org.z - purlin.CrossSectionHeight;

                    bool  hit=false;
                    double dh1=0;
                                // Case one: the tie top lies inside the purlin's band, and dh1 is
                                // its height above the purlin bottom. Tie top 2.9 against 2.8..3.0
                                // gives dh1 = 0.1.
                                if (thiscentr.z > aheight - eps && thiscentr.z < bheight + eps)
                    {

                        dh1 = thiscentr.z-aheight;
                        hit=true;
                    }
                    // Case two: the tie bottom lies inside the band, and dh1 is the overlap
                    // measured down from the purlin top.
                    if (!hit && cheight < bheight + eps && cheight > aheight + eps)
                    {
                        dh1 = bheight -cheight;
                        hit=true;
                    }
                    if (hit)
                    {
                        // The search depth is the larger cross-section height plus 1%; e.g. 0.2
                        // and 0.16 give 0.202.
                        double depth = Util.Max(t.CrossSectionHeight, purlin.CrossSectionHeight) * 1.01;
                        Vector3 secpnt = RayXYZ.InterSectionTwoLines(joint, ray, depth,eps );
                        // When the axes do not meet within that depth, the purlin gets no joint
                        // and no drilling.
                        if (secpnt==null)
                            continue; 
           
                        // A real overlap gets a birdmouth; a tie that only touches the purlin
                        // (|dh1| < eps) gets a marking instead.
                        if (dh1 > eps)
                        {
                            ParaBirdmouthEvent dup = new ParaBirdmouthEvent((AECNcNodeElement)t, (AECNcNodeElement)purlin,true );
                            ee.data = dup;
                            dup.isAutoCnc=true;
                            AECEvents.FireOnPlaceCnc(this, ee);
                            if (ee.returnedData != null)
                                hasCnc = true;
                        }
                        else if(Util.Abs(dh1) <eps)
                        {
                            pp3 = new ParaMarkingEvent(purlin, t);
                            pp3.isAutoCnc=true;
                            ee.data = pp3;
                            AECEvents.FireOnPlaceCnc(this, ee);
                            if (ee.returnedData != null)
                                hasCnc = true;
                        }
                        // Drilling is independent of the birdmouth/marking choice; the tie piece's
                        // template decides it and supplies the diameter.
                        if (proj.tiePieceTemplate.CreateDrillPurlin)
                        {
                            pp = new ParaDrillingEvent (t, purlin, proj.tiePieceTemplate.DrillDiameterPurlin );
                            pp.isAutoCnc=true;
                            ee.data = pp;
                            AECEvents.FireOnPlaceCnc(this, ee);
                            if (ee.returnedData != null)
                                hasCnc = true;

                        }
                    }

                }

                return hasCnc;
              }

          catch (Exception ex)
          {
            // Any failure is logged and reported as "no joints placed".
            Logging.Log(this, ex);
              return false;
          }

        }


        private bool placeTiePieceJoints(BaseObjectCollList purlins)
        {
          try
          {
             RayXYZArray baughs = new RayXYZArray ();
             foreach (BeamPurlin p in  purlins)
             {
                Matrix34 m1 = ((NcBaseObj)(p).Bough).ComputeGlobalMatrix();
                // The purlin's axis runs from its global origin to the point at its length along
                // the local X axis, and the ray is tagged with the purlin.
                RayXYZ r1 = new RayXYZ(true, m1.Origin,  m1.MultPointX( p.NcBeamProperties.Length), p);

                // Only horizontal purlins (|dir.z| < 0.0001) are candidates for tie-piece joints.
                if (Util.Abs(r1.Dir.z) < 0.0001)
                    baughs.Add(r1);

             }
            BaseObjectCollList mySections=roof.FindChildren (typeof(BaseRoofSection), true);
             foreach(BaseRoofSection purlinsect in  mySections)
             {
                BaseObjectCollList tieparts = purlinsect.FindChildren(typeof(BeamTiePiece), true);
                if (tieparts.Count < 1)
                    continue;
                // The section's reference edge sets the direction that purlins in this section
                // must follow.
                RayXYZ ed =new RayXYZ(purlinsect.SectionProperties.Data.ReferenceEdge, null);
                Vector3 edir=Vector3.Normalize(ed.Dir);
                RayXYZArray validbaughs = new RayXYZArray();
                foreach (RayXYZ r in baughs.Rays )
                {

                    // The absolute dot product of unit vectors keeps purlins parallel or
                    // antiparallel to the edge; e.g. 0.999999 passes, 0.99 does not.
                    double pp=Util.Abs(Vector3.DotProduct(edir , Vector3.Normalize(r.Dir)));
                    if (Util.Abs( pp-1.0) < 0.00001)
                        validbaughs.Add(r);


                }
                bool changed=false;
                foreach(BeamTiePiece t in  tieparts)
                {


                    if (placeTiePieceJoints(t, validbaughs))
                    {
                        // Each element is queued at most once for the geometry rebuild.
                        if (!constuctAgainList.Contains(t))
                             constuctAgainList.Add(t);
                        changed=true;
                    }

                }
                // When any tie piece in the section got a joint, every matching purlin of the
                // section is queued too, so that its geometry is rebuilt as well.
                if (changed)
                    foreach (RayXYZ r in validbaughs.Rays)
                    {
                        if (!constuctAgainList.Contains(r.Tag as BaseObject))
                            constuctAgainList.Add(r.Tag as BaseObject);

                    }
             }


             // Returns true even when no joint was placed; false only after a logged exception.
             return true;
          }
          catch (Exception ex)
          {
            Logging.Log(this, ex);
              return false;
          }

        }

        private void findTieParts(BaseObjectCollList purlins)
        {
            try
            {
                BaseObjectCollList tpList = roof.FindChildren(typeof(BeamTiePiece), true);
                // This list is shared across every DrillTiePieces call in the pass.
                BaseObjectCollList alreadyTest = new BaseObjectCollList();
                foreach (BeamTiePiece t in tpList)
                    DrillTiePieces(t, alreadyTest);

                // The result of joint placement is ignored here; its effect shows up through
                // constuctAgainList.
                placeTiePieceJoints(purlins);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }

        }


        /// <summary>
        /// Collects roof elements that are flagged geometrical, are not flagged removed_CNC, and
        /// whose Bough node passes IsTieOrSupport.
        /// </summary>
        internal BaseObjectCollList getValidTiepiecesList()
        {
            BaseObjectCollList list=new BaseObjectCollList ();
            BaseObjectCollList myCunstructElements = roof.FindChildren(null, true);
            foreach (BaseObject o in myCunstructElements)
            {
                if (o is AECNcNodeElement)
                {
                    AECNcNodeElement p = o as AECNcNodeElement;
                    NcNode b = p.Bough;
                    if ((p).IsManuel(ComponentManuelFlags.geometrical) && !(p).IsManuel(ComponentManuelFlags.removed_CNC) && IsTieOrSupport(b, null))
                        list.Add(p);
                }

            }
            return list;


        }

        public bool PlaceCncJointsAutomatic()
        {
            try
            {
                // Starting a new list each run keeps elements queued by an earlier run from being
                // rebuilt again.
                constuctAgainList = new BaseObjectCollList();


                BaseObjectCollList tpList = this.getValidTiepiecesList ();
       
                // The selected elements are rebuilt before any joints are placed.
                foreach (AECElement p in tpList)
                {
                     p.ConstructSolidGeometry();
                }

                BaseObjectCollList myPurlins=  roof.FindChildren (typeof(BeamPurlin), true);
 
          
                // Hip/valley and rafter birdmouths are placed before the tie-piece joints.
                PlaceHipValleyBirdmouths(myPurlins);
                PlaceRafterBirdmouths(  myPurlins);
                findTieParts(myPurlins);
   
                // Only the elements queued during this run are rebuilt after their joints are
                // placed.
                foreach (AECElement t in  constuctAgainList)
                {
                     t.ConstructSolidGeometry();
                }
                return true;
            }
            catch (Exception ex)
            {
              Logging.Log(this, ex);
              return false;
            }
        }

        #endregion 
        #endregion       

    }

}
