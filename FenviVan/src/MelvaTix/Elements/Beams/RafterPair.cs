/*
 * Holds the rafters of one roof pair cut by a plane and derives from them the tie piece templates
 * and the planes that bound tie pieces. A RafterPair gets its rafter rays in two arrays that are
 * filled from outside. GetTiePieceTemplates reads the creases and roof sections tagged on those
 * rays, so it needs the rafters to be in place first. One GetPlane overload finds a plane from the
 * rafter that spans a height range; the other finds it from the creases of one section of the
 * parent group. The collections keep pairs and divider points typed, and ChimneyCrease pairs a
 * chimney with a crease.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;

using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.Elements.Beams
{
    internal class RafterPair
    {
        /// <summary>
        /// The group whose two roof sections, mSec1 and mSec2, GetPlane(bool, ...) takes its side
        /// planes from.
        /// </summary>
        public RoofStatics.PairSurfaceGroup mParent = null;
        public RayXYZArray mRafters1 = new RayXYZArray();
        public RayXYZArray mRafters2 = new RayXYZArray();
        /// <summary>
        /// The cutting plane of the pair, built from a point and its normal. GetPlane crosses this
        /// normal with a rafter's direction, and RafterPairCollection.Find measures points against
        /// it.
        /// </summary>
        public PlanePN mPlane = null;
        
        public RayXYZ mBaseAxis = null;

        public RafterPair(RoofStatics.PairSurfaceGroup parent, Vector3 planePoint, Vector3 planeDir)
        {
            mParent = parent;
            mPlane = new PlanePN(planePoint, planeDir);
        }

        /// <summary>
        /// Appends the rafters of both halves, the first array before the second, to whatever
        /// rafters already holds; nothing is cleared.
        /// </summary>
        public void GetRafters(ref RayXYZArray rafters)
        {
            rafters.AddRange(mRafters1);
            rafters.AddRange(mRafters2);
        }

        /// <summary>
        /// Whether tps overlaps a piece already in tpc. Two ridge straps always count as the same.
        /// Otherwise an existing piece counts when its mid height lies strictly inside the span of
        /// tps: support 2.0 and height 0.2 give a mid height of 2.1, which lies inside 2.0..2.3 for
        /// a tps with support 2.0 and height 0.3.
        /// </summary>
        bool IsTiePieceExist(IxreTia.TiePiece tps, IxreTia.TiePieceCollection tpc)
        {
            //check if same tie-piece exists
            foreach (IxreTia.TiePiece tp in tpc)
            {
                //both tie-pieces are created by ridge tie
                //what if two crease ridge with the same parameters
                //they will only generate one ridge tie
                if (tps.Type == IxreTia.eTiePieceType.eRidgeStraps &&
                    tp.Type == IxreTia.eTiePieceType.eRidgeStraps)
                    return true;
                //for two tie-pieces
                //may be running the same level directly
                //or separated above and below another tie-piece
                else
                {
                    double tpTop = tp.SupportHeight + 0.5 * tp.Height;
                    if (tpTop > tps.SupportHeight && tpTop < tps.SupportHeight + tps.Height)
                        return true;
                }
            }
            return false;
        }

        //only find tie pieces once from the crease and ridge straps
        //this method should be called after generating the rafters
        public IxreTia.TiePieceCollection GetTiePieceTemplates()
        {
            IxreTia.TiePieceCollection tps = new IxreTia.TiePieceCollection();
            try
            {
                //rafters already generated
                RayXYZArray rays = new RayXYZArray();
                // The templates come from the tags of the rafters, so the rafter arrays must be
                // filled first; empty arrays give an empty collection.
                GetRafters(ref rays);
                foreach (RayXYZ ray in rays.Rays)
                {
                    RoofStatics.RafterCutInfo rafter = ray.Tag as RoofStatics.RafterCutInfo;
                    if (rafter != null && rafter.parentCrease != null)
                    {
                        //add all tie pieces down from current crease (btwboard by default has one tie piece)
                        IxreTia.Crease crease = rafter.parentCrease.CreaseProperties.Data as IxreTia.Crease;
                        if (crease.TiePieces != null)
                        {
                            foreach (IxreTia.TiePiece tie in crease.TiePieces)
                                if (!IsTiePieceExist(tie, tps))
                                    tps.Add(tie);
                        }
                        //add down ridge tie piece if current crease has ridge tie
                        BaseRoofSection brsParent = rafter.parentCrease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                        if (brsParent != null)
                        {
                            IxreTia.Section roofSection = (brsParent.SectionProperties.Data as IxreTia.Section);
                            // The ridge straps are taken only when both they and the ridge purlin
                            // are set to be created, and they pass the same overlap check as the
                            // crease's pieces.
                            if (roofSection != null && roofSection.RidgeStraps != null
                                && roofSection.RidgePurlin != null && roofSection.RidgePurlin.ToCreate
                                && roofSection.RidgeStraps.Create)
                            {
                                if (!IsTiePieceExist(roofSection.RidgeStraps, tps))
                                    tps.Add(roofSection.RidgeStraps);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure is logged, and the templates gathered up to that point are still
                // returned.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }
            return tps;
        }

        /// <summary>
        /// Returns the plane along the first rafter whose height span holds botHeight..topHeight,
        /// or null when no rafter does.
        /// </summary>
        public PlanePN GetPlane(RayXYZArray rafters, double topHeight, double botHeight, 
                                IxreTia.TiePiece template)
        {
            for (int i = 0; i < rafters.Count; i++)
            {
                double proj = 0.0;
                RayXYZ rs = rafters.Item(i);
                //support heights
                double rTop = Math.Max(rs.Org.z, rs.Org.z + rs.Dir.z);
                double rBot = Math.Min(rs.Org.z, rs.Org.z + rs.Dir.z);
                RoofStatics.RafterCutInfo rt = rs.Tag as RoofStatics.RafterCutInfo;
                if (rt != null && rt.parentCrease != null)
                {
                    IxreTia.Crease dt = rt.parentCrease.CreaseProperties.Data as IxreTia.Crease;
                    // A rafter of a non-verge crease counts as reaching down to the eaves height,
                    // and its rafter height becomes the shift for middle-aligned pieces.
                    if (!dt.IsVerge)
                    {
                        rBot = dt.EavesHeight;
                        proj = dt.Rafter.Height;
                    }
                }

                if (topHeight <= rTop && botHeight >= rBot)
                {
                    // Crossing the cut plane's normal with the rafter gives a plane that holds the
                    // rafter and stands square to the cut plane. The normal is turned to point
                    // upward (z not below -0.0001), so the sign of the shift does not depend on
                    // which way the rafter runs.
                    Vector3 normal = Vector3.CrossProduct(mPlane.Normal, Vector3.Normalize(rs.Dir));
                    if (normal.z < -0.0001)
                        normal = -1.0 * normal;
                    PlanePN pl = new PlanePN(rs.Org, normal, rs.Tag);
                    double len = 0.0;
                    // Only above, below and free pieces are shifted: by the rafter height when
                    // middle-aligned, and by the template's cut projection when left, right or
                    // double-sided. Any other location or alignment keeps len at 0, so the plane
                    // stays on the rafter.
                    if (template.Location == IxreTia.eTiePieceLocation.eAbove ||
                    template.Location == IxreTia.eTiePieceLocation.eBelow || 
                    template.Location== IxreTia.eTiePieceLocation.eFree)
                        switch (template.Alignment)
                        {
                            case IxreTia.eTiePieceAlignment.eMiddle: len = proj; break;
                            case IxreTia.eTiePieceAlignment.eLeft:
                            case IxreTia.eTiePieceAlignment.eRight:
                            case IxreTia.eTiePieceAlignment.eDoubleSided:
                                len = template.CutProjection; break;
                        }
                    pl.InParallelDisplace(-len);
                    return pl;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the side plane of the left section (mSec1) or the right one (mSec2); roofLevel
        /// lifts the crease geometry to the roof's height.
        /// </summary>
        public PlanePN GetPlane(bool left, double topHeight, double botHeight, double roofLevel)
        {
            try
            {
                BaseRoofSection brs = null;
                if (left) brs = mParent.mSec1; else brs = mParent.mSec2;

                BaseObjectCollList creases = brs.FindChildren(typeof(BaseRoofCrease), false);
                int cnt = creases.Count;
                // Creases are searched from last to first. The first non-verge crease lying below
                // botHeight gives its own plane, but a verge crease reached before that ends the
                // search with a vertical plane along its reference line.
                for (int i = cnt - 1; i >= 0; i--)
                {
                    IxreTia.Crease dt = ((BaseRoofCrease)(creases[i])).CreaseProperties.Data as IxreTia.Crease;
                    CyRoofCreaseBase crease = dt.CreaseReference;
                    if (!crease.IsVerge)
                    {
                        // The crease height is Pos.y plus the roof level: Pos.y 2.4 at roofLevel
                        // 3.0 gives 5.4, so any botHeight of 5.4 or less skips this crease.
                        double cHeight = crease.Pos.y + roofLevel;
                        if (botHeight <= cHeight) continue;
                        Matrix34 m34 = dt.GetMatrix() * Matrix34.Translation(0, 0, roofLevel);
                        // The plane's normal is the z axis of the crease frame, and it is not
                        // normalized.
                        return new PlanePN(m34.Origin, m34.MultNormalNotNormalize(new Vector3(0, 0, 1)));
                    }
                    else
                    {
                        RayXYZ rtz = crease.GetRefline();
                        rtz.Org.z += roofLevel;
                        // Turning the line direction (x, y) a quarter turn to (-y, x) gives a
                        // horizontal normal, so the plane stands vertical.
                        return new PlanePN(rtz.Org, Vector3.Normalize(new Vector3(-rtz.Dir.y, rtz.Dir.x, 0)));
                    }
                }
                // When no crease decides, the vertical plane through the section's reference edge
                // is used, and this plane is not lifted by roofLevel.
                Line3 line = brs.SectionProperties.Data.ReferenceEdge;
                Vector3 dir = line.p2 - line.p1;
                return new PlanePN(new Vector3(line.p1), Vector3.Normalize(new Vector3(-dir.y, dir.x, 0)));
            }
            catch (Exception ex)
            {
                // Any exception is logged and gives null.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return null;
            }
        }
    }


    /// <summary>
    /// A typed list of pairs over CollectionBase; the indexer casts each item, so only RafterPair
    /// items belong in it.
    /// </summary>
    internal class RafterPairCollection :  System.Collections.CollectionBase
    {
        #region Methods
        public int Add(RafterPair p)
        {
            return List.Add(p);
        }


        public void AddRange(RafterPairCollection pcol)
        {
            foreach (RafterPair fp in pcol)
                List.Add(fp);
        }


        #endregion

        #region Indexers
        public RafterPair this[int i]
        {
            get
            {
                return (RafterPair)(List[i]);
            }
            set
            {
                List[i] = value;
            }
        }

        #endregion

        /// <summary>
        /// Appends the rafters of every pair, in list order.
        /// </summary>
        public void GetRafters(ref RayXYZArray rafters)
        {
            foreach (RafterPair pr in this)
                pr.GetRafters(ref rafters);
        }

        /// <summary>
        /// find the pair which lays on the roof half with its plane near by the split point
        /// </summary>
        public RafterPair Find(Vector3 nearPoint, double dTol)
        {
            foreach (RafterPair pr in this)
            {
                // GetLambdaPlumb gives the parameter of the point's plumb foot on the line from
                // the plane point along the normal, which is zero for a point on the plane. The
                // first pair in list order within dTol is returned.
                double localValue = Vector3.GetLambdaPlumb(pr.mPlane.Point, 
                    pr.mPlane.Point + pr.mPlane.Normal, nearPoint);
                if (Math.Abs(localValue) < dTol) return pr;
            }
            return null;
        }
    }

    internal class DividerPoint
    {
        #region Member Variables
        /// <summary>
        /// The pair this point divides; it stays null until it is assigned.
        /// </summary>
        public RafterPair mPair = null;
        public Vector3 mPos;
        #endregion

        #region Methods

        public DividerPoint(Vector3 v)
        {
            mPos = v;
        }

        #endregion
    }

    internal class DividerPointCollection : System.Collections.CollectionBase
    {
        #region Member Variables
        /// <summary>
        /// The divider whose angle sets the direction returned by GetLocalRayDirection.
        /// </summary>
        ParamFieldDivider mFieldDivider = null;
        #endregion

        #region Methods

        public DividerPointCollection(ParamFieldDivider parent)
        {
            mFieldDivider = parent;
        }

        #region Collection Methods

        public int Add(DividerPoint p)
        {
            return List.Add(p);
        }

        #endregion

        #endregion

        #region Indexers
        public DividerPoint this[int i]
        {
            get
            {
                return (DividerPoint)(List[i]);
            }
            set
            {
                List[i] = value;
            }
        }

        #endregion

        public Vector3 GetLocalRayDirection()
        {
            // A horizontal unit vector turned mAngleZ radians from the y axis toward x: an angle
            // of 0 gives (0, 1, 0) and a quarter turn gives (1, 0, 0).
            return new Vector3(Math.Sin(mFieldDivider.mAngleZ), Math.Cos(mFieldDivider.mAngleZ), 0.0);
        }
    }

    /// <summary>
    /// Keeps a chimney and a roof crease together as one entry.
    /// </summary>
    internal class ChimneyCrease
    {
        public Brivelin.CyAEC.Elements.BaseChimney chimney;
        public Roof.BaseRoofCrease crease;

        public ChimneyCrease(Brivelin.CyAEC.Elements.BaseChimney baseEle, Roof.BaseRoofCrease conEle)
        {
            chimney = baseEle;
            crease = conEle;
        }
    }
}
