/*
 * Computes the wind zone areas of one flat roof surface and shows them in 2D, in 3D and in the
 * tooltip. UpdateBBox measures, for each edge, the extent of given polygons in that edge's own
 * frame and, in automatic mode, writes widths and effect widths into the WindZoneItem at the same
 * index. BuildTmpContourLists reads those widths and cuts strips along each edge, chosen by edge
 * type, into temporary 2D contour lists. BuildPoly3ExListContours lifts the temporary lists onto
 * the roof plane into the five area lists, ConstructSolidGeometry turns them into coloured thin
 * solids, and GetVisualizationObject wraps the solids in a cached scene node. Each stage reads
 * what the one before it wrote, so they have to run in that order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Drawing;
using FenviVan;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.PrilaZo;

using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

using Brivelin.CyRoof;

using Brivelin.CySolid;

using Application = Brivelin.CyCore.Application;

namespace FenviVan.MelvaTix.Elements.FlatRoof
{
    [Serializable]
    public partial class FlatRoofWindZoneElement : BaseRoofSurface, IAECTreeElement, ISerializable, ICloneable
    {
        /// <summary>
        /// The values are cast to int and used as the solid group id in ConstructSolidGeometry, so
        /// their order sets the ids: AreaF 0, AreaG 1, AreaH 2, AreaL 3, AreaK 4.
        /// </summary>
        public enum eAreaType
        {
            AreaF,
            AreaG,
            AreaH,
            AreaL,
            AreaK
        }
        /// <summary>
        /// Every wind zone solid is moved up by this amount after it is built. The field is public,
        /// static and writable, so a change affects every solid built after it, on every element.
        /// </summary>
        public static double VIEW_OFFSET_Z = 0.01;

        /// <summary>
        /// The setters store the list reference they are given and make no copy. These lists hold
        /// the 3D zone polygons that BuildPoly3ExListContours fills and that
        /// ConstructSolidGeometry, Insert2DRep and the tooltip hit test read.
        /// </summary>
        public Poly3ExList AreaH { get { return mAreaH; } set { mAreaH = value; } }
        public Poly3ExList AreaG {  get { return mAreaG; } set { mAreaG = value; } }
        public Poly3ExList AreaF { get { return mAreaF; } set { mAreaF = value; } }
        public Poly3ExList AreaL { get { return mAreaL; } set { mAreaL = value; } }
        public Poly3ExList AreaK { get { return mAreaK; } set { mAreaK = value; } }
        /// <summary>
        /// The lists start empty, so drawing and hit tests find no zones until a build has run.
        /// GetObjectData does not write them, and after deserialization they are these empty lists.
        /// </summary>
        private Poly3ExList mAreaH = new Poly3ExList();
        private Poly3ExList mAreaG = new Poly3ExList();
        private Poly3ExList mAreaF = new Poly3ExList();
        private Poly3ExList mAreaL = new Poly3ExList();
        private Poly3ExList mAreaK = new Poly3ExList();

        /// <summary>
        /// Each colour is used twice: as the Tag of the 3D solids and as the line and fill colour
        /// in 2D. G and H share the same value.
        /// </summary>
        private static Color mColorAreaF = Color.FromArgb(255, 90, 00);
        private static Color mColorAreaG = Color.FromArgb(255, 216, 0);
        private static Color mColorAreaH = Color.FromArgb(255, 216, 0);
        private static Color mColorAreaL = Color.FromArgb(0, 255, 0);
        private static Color mColorAreaK = Color.FromArgb(58, 196, 255);

        private enum eEdgeAreaTyp
        {
            F_onBegin,
            F_onEnd,
            F_onBeginEnd
        }
        /// <summary>
        /// The 2D contours, in the XY plane, that BuildTmpContourLists collects before
        /// BuildPoly3ExListContours lifts them to 3D. They are not copied by the copy constructor,
        /// so a copy starts with empty lists.
        /// </summary>
        private List<Poly2Ex> mTmpContourF = new List<Poly2Ex>();
        private List<Poly2Ex> mTmpContourG = new List<Poly2Ex>();
        private List<Poly2Ex> mTmpContourH = new List<Poly2Ex>();
        private List<Poly2Ex> mTmpContourL = new List<Poly2Ex>();
        private List<Poly2Ex> mTmpContourK = new List<Poly2Ex>();

        public FlatRoofWindZoneElement( Document doc, FlatRoofWindZoneProperties props, CyRoofSurface surPoly ) : 
            base( doc, props, surPoly )
        {
            // CreateVisuMaterials does nothing when no FlatRoofWindZoneProperties is found among
            // the object properties.
            CreateVisuMaterials();

            // One wind item per surface point, so each edge has an item at the same index.
            WindProperties.SetWindZoneCount( surPoly.Points.Count );
        }
        /// <summary>
        /// Each area list is cloned, so the copy and the source do not share the same list objects.
        /// </summary>
        public FlatRoofWindZoneElement( FlatRoofWindZoneElement src ) : base( src )
        { 
            mAreaH = src.mAreaH.Clone() as Poly3ExList;
            mAreaG = src.mAreaG.Clone() as Poly3ExList;
            mAreaF = src.mAreaF.Clone() as Poly3ExList;
            mAreaL = src.mAreaL.Clone() as Poly3ExList;
            mAreaK = src.mAreaK.Clone() as Poly3ExList;
        }
        /// <summary>
        /// Only base state is restored here. The area lists stay as the empty lists from the field
        /// initializers until the zones are built again.
        /// </summary>
        public FlatRoofWindZoneElement( SerializationInfo info, StreamingContext context ) : 
            base( info, context )
        {
        }
        /// <summary>
        /// Only base data is written, so the zone polygons are not part of the saved data.
        /// </summary>
        public override void GetObjectData( SerializationInfo info, StreamingContext context ) 
        {
            base.GetObjectData( info, context );
        }
        public override Object Clone( )
        {
            // The clone gets a new identity; the undo clone below goes through CloneWithChildren
            // instead.
            FlatRoofWindZoneElement clon = new FlatRoofWindZoneElement( this );
            // The copy constructor copies the identity from the source, so it is replaced here to
            // keep the two elements apart.
            clon.objectGuid = Guid.NewGuid();
            return clon;
        }
        /// <summary>
        /// Unlike Clone, no new Guid is set here.
        /// </summary>
        public override Object CloneUndo()
        {
            return this.CloneWithChildren(null, true, null, true) as FlatRoofWindZoneElement;
        }
        /// <summary>
        /// Called at the start of both build steps and in their catch blocks, so a failed build
        /// leaves no 3D zones instead of a partial set.
        /// </summary>
        internal void initForPoly3ExList()
        {
            mAreaF.Clear();
            mAreaG.Clear();
            mAreaH.Clear();
            mAreaL.Clear();
            mAreaK.Clear();
        }
        internal void initTmpContour()
        {
            mTmpContourH.Clear();
            mTmpContourG.Clear();
            mTmpContourF.Clear();
            mTmpContourL.Clear();
            mTmpContourK.Clear();
        }
        /// <summary>
        /// Returns the smaller of twice the height and the width. A height of 0 gives 0, whatever
        /// the width.
        /// </summary>
        public static double CalcEffectWidth(double topLevel_h, double width_b)
        {
            return Math.Min(topLevel_h * 2.0, width_b);
         }
        /// <summary>
        /// Runs once per surface point. Index i stands for the edge from point i to point i+1, so
        /// this relies on the constructor's item count matching the point count.
        /// </summary>
        internal void UpdateBBox(Poly3List oldPoly3List)
        {
            for (int i = 0; i < RoofSurface.Points.Count; i++)
            {
                UpdateBBox(i, oldPoly3List);
            }
        }
        /// <summary>
        /// Moves every point of the given polygons into a frame built from edge idx and takes the
        /// min/max box there. It writes three corners of that box back in world coordinates into
        /// the item's LocalCoordSys, and in automatic mode stores the box sizes. Any exception is
        /// caught with no action, so the item keeps whatever had been written up to that point.
        /// </summary>
        internal void UpdateBBox(int idx, Poly3List oldPoly3List)
        {
            try
            {
                int start_idx = idx;
                // The edge index wraps around, so the last edge closes onto the first point.
                int end_idx = (start_idx + 1) % RoofSurface.Points.Count;

                Line3 line = new Line3(RoofSurface.Points[start_idx]
                                    , RoofSurface.Points[end_idx]);
                // matrix takes world points into the edge's frame, where x runs along the edge,
                // and matrixInv takes the box corners back.
                Matrix34 matrix = Matrix34.FromTwoPointsInvers(line.p1, line.p2 );
                Matrix34 matrixInv = Matrix34.Invert(matrix);

                FlatRoofWindZoneProperties windProperties = WindProperties;
                BBox3 bBox = new BBox3();
                Poly3 p = new Poly3();
                Vector2 axis = new Vector2(line.p2 - line.p1);
                // Both start at the opposite extreme, so the first point sets both min and max. An
                // empty polygon list leaves them at these start values.
                Vector2 min = new Vector2(double.MaxValue, double.MaxValue);
                Vector2 max = new Vector2(double.MinValue, double.MinValue );

                foreach (Poly3 p3 in oldPoly3List)
                {
                    foreach (Vector3 v3 in p3.Points)
                    {
                        Vector2 v2 = matrix.MultPointUV(v3);
                        min.x = Math.Min(v2.x, min.x);
                        min.y = Math.Min(v2.y, min.y);
                        max.x = Math.Max(v2.x, max.x);
                        max.y = Math.Max(v2.y, max.y);
                    }
                }
                // This loop body runs once, for delta_y = 0.
                for (double delta_y = 0; delta_y <= 0; delta_y += 2.0)
                {
                    Poly2 poly2 = windProperties[idx].LocalCoordSys;
                    poly2.Points.Clear();

                    // The corners are added in a fixed order: the min corner, the corner further
                    // along the edge, and then the far corner.
                    poly2.AddPoint(matrixInv.MultPointUV(min.x, min.y - delta_y, 0));
                    poly2.AddPoint(matrixInv.MultPointUV(max.x, min.y - delta_y, 0));
                    poly2.AddPoint(matrixInv.MultPointUV(max.x, max.y - delta_y, 0));

                    // Set standard drag width for flat roofs.
                    if (windProperties.Automatic)
                    {
                        WindZoneItem item = windProperties[idx];

                        // Width_0 is the extent along the edge and Width_90 the extent across it.
                        // Example: points spanning 12 along and 8 across with MaxH 5 give
                        // EffectWidth_0 = min(10, 12) = 10 and EffectWidth_90 = min(10, 8) = 8.
                        item.Width_0 = max.x - min.x;
                        item.Width_90 = max.y - min.y;

                        // Example with MaxH 10: a width of 30 gives min(20, 30) = 20.
                        item.EffectWidth_0 = CalcEffectWidth(windProperties.MaxH, item.Width_0);
                        item.EffectWidth_90 = CalcEffectWidth(windProperties.MaxH, item.Width_90);
                    }
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// For each 3D area polygon, intersects the ray with the polygon's plane. It then moves the
        /// hit point and a copy of the polygon into that plane's coordinates, drops them to 2D and
        /// tests each contour. It returns true at the first contour that contains the point, and
        /// false when there is no hit or when anything throws.
        /// </summary>
        private bool IntersectingPoint(Poly3ExList contourList, Ray ray)
        {
            try
            {
                foreach (var poly3Ex in contourList)
                {
                    Plane plane = poly3Ex.GetPolygonPlane();
                    IntersectionResult intersection = plane.Intersection(ray);
                    if (intersection != null && intersection.IsIntersecting)
                    {
                        Matrix4 matrixInv = plane.CreateInverseMatrix();
                        Vector3 interPoint3 = new Vector3(intersection.Intersection3);
                        interPoint3.Transform(matrixInv);
                        Vector2 interPoint2 = new Vector2(interPoint3);

                        // The transform is applied to the clone, not to the polygon stored in the
                        // area list.
                        Poly3Ex pl = poly3Ex.Clone() as Poly3Ex;
                        pl.Transform(matrixInv);
                        Poly2Ex p2EX = new Poly2Ex(pl);
                        foreach (Poly2 p2 in p2EX.Contours)
                        {
                            if (p2.IsPointInside(interPoint2))
                                return true;
                        }
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        public override ObjectToolTipInfo GetToolTipInfo()
        {
            return base.GetToolTipInfo();
        }
        /// <summary>
        /// Turns the cursor position in the active view into a pick ray and tests the areas in a
        /// fixed order. Falls back to the base text when there is no ViewMapGeo or no view form.
        /// </summary>
        public override String GetToolTipInfoObjectText()
        {
            ViewMapGeo viewMap = Application.ActiveViewMap as ViewMapGeo;
            if (viewMap == null)
                return base.GetToolTipInfoObjectText();

            Form viewForm = Application.ActiveViewMap.ViewForm;
            if (viewForm == null)
                return base.GetToolTipInfoObjectText();

            Point viewPickPosition = Cursor.Position;
            // Cursor.Position is in screen coordinates, and DCtoWC expects coordinates in the view
            // form's client area.
            viewPickPosition = viewForm.PointToClient(viewPickPosition);

            Vector3 viewPos = viewMap.DCtoWC(viewPickPosition);
            Ray viewRay = viewMap.GetViewRay(viewPos);
            Vector3 origin = viewRay.origin;
            Vector3 end = viewRay.origin + viewRay.direction;

            String objectText = ResourceHelper.GetString("strRoofWindZone");
            String pitch = "";
            // Without a BaseRoofCrease parent the text has no pitch part.
            BaseRoofCrease baseRoofCrease = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            if (baseRoofCrease != null)
            {
                Double radPitch = baseRoofCrease.CreaseProperties.Data.Pitch;
                // The pitch is stored in radians and shown in degrees. Example: 0.0873 rad shows
                // as 5.00 °.
                Double degPitch = radPitch * 180.0 / Math.PI;
                degPitch = Math.Round(degPitch, 2);
                // The value is right-aligned in six characters with two decimals. Example: 12.5
                // becomes " 12.50".
                pitch = String.Format("  {0}{1,6:F2} °", ResourceHelper.GetString("strRoofPitch"), degPitch);
            }
            // The order F, G, L, K decides where areas overlap: the first area hit wins.
            if (IntersectingPoint(mAreaF, viewRay))
                return objectText + " F" + pitch;

            if (IntersectingPoint(mAreaG, viewRay))
                return objectText + " G" + pitch;

            if (IntersectingPoint(mAreaL, viewRay))
                return objectText + " L" + pitch;

            if (IntersectingPoint(mAreaK, viewRay))
                return objectText + " K" + pitch;
 
            // H is not tested. Any pick that misses F, G, L and K, even one outside every zone, is
            // reported as H.
            return objectText + " H" + pitch;
        }
        /// <summary>
        /// Clears both stages, then needs a FlatRoofElement parent; without one it returns with
        /// everything empty. It takes the largest half diagonal over all items and walks the edges
        /// with iRay as the item index. On an exception only the 3D lists are cleared, and the
        /// temporary lists keep whatever was added before the failure.
        /// </summary>
        internal void BuildTmpContourLists(Poly3List oldPoly3List)
        {
            try
            {
                initForPoly3ExList();
                initTmpContour();

                FlatRoofElement flatRoofElem = FindParent(typeof(FlatRoofElement)) as FlatRoofElement;
                if (flatRoofElem == null) return;

                FlatRoofWindZoneProperties windProperties = WindProperties;

                // The half diagonal of the largest edge box is used as a safe overhang length for
                // every strip. Example: widths 6 and 8 give 5.
                double max_half_diagonal_length = Double.MinValue;
                // With no items this stays at Double.MinValue.
                foreach (WindZoneItem item in windProperties.Items)
                {
                    max_half_diagonal_length = Math.Max(max_half_diagonal_length
                        , Math.Sqrt(item.Width_0 * item.Width_0 + item.Width_90 * item.Width_90) * 0.5 );
                }
                // Each hole of the surface is added as one 2D contour.
                Poly2Ex poly2Ex_Hole = new Poly2Ex();
                if (this.RoofSurface.Holes != null && this.RoofSurface.Holes.Count > 0)
                {
                    foreach (Poly3 hole in this.RoofSurface.Holes)
                    {
                        // A hole that is not a CyRoofSurface makes this cast throw, and the catch
                        // below then clears the 3D lists.
                        CyRoofSurface roofSurface = (CyRoofSurface)hole;
                        poly2Ex_Hole.AddContour(new Poly2(roofSurface));
                    }
                }
                RayXYZArray edges = this.RoofSurface.GetEdges(false);
                int iRay = 0;

                foreach (RayXYZ ray in edges.Rays)
                {
                    // The ray's Tag is read as a CyRoofEdge. If it is not one, the next line
                    // throws and the build ends through the catch.
                    CyRoofEdge roofEdge = ray.Tag as CyRoofEdge;
                    CyRoofEdgeInfo info = roofEdge.Info;

                    // Edge types 5 to 8 and unknown types get no zone. Type 4 uses depth
                    // EffectWidth_90/10 and cut-backs of EffectWidth_90/4. Types 1 and 3 use
                    // EffectWidth_0 through the standard split.
                    switch (info.TypeID)
                    {
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            break;
                        case 4: // l
                            {
                                // A missing item skips this edge, but iRay still moves on below.
                                WindZoneItem item = windProperties[iRay];
                                if (item == null)
                                    break;
                                // Only the two listed CalcMethod values produce a strip here; any
                                // other value adds nothing for this edge.
                                if (windProperties.CalcMethod == eWindZoneCalcMethod.eDIN1055)
                                {
                                    // Example: EffectWidth_90 = 20 gives a strip 2 deep with
                                    // cut-backs of 5 at each end, unless a type-2 edge touches
                                    // that end.
                                    double h = item.EffectWidth_90 / 10.0;
                                    double d = item.EffectWidth_90 / 4.0;
                                    double e = item.EffectWidth_90 / 4.0;
                                    // If a type-2 edge meets this edge at one of its ends, that
                                    // end is not cut back.
                                    if (this.RoofSurface.FindEdge(2, ray.Org, 1e-06) != null) d = 0;
                                    if (this.RoofSurface.FindEdge(2, ray.End, 1e-06) != null) e = 0;

                                    DependencyFlatRoofWindZone(windProperties, h, d, e
                                        , max_half_diagonal_length, poly2Ex_Hole, ray, this.RoofSurface, this.mTmpContourG, this.mTmpContourF);
                                }
                                else if (windProperties.CalcMethod == eWindZoneCalcMethod.eRuscheweyhSolar)
                                {
                                    // For the solar rule the strip depth is 1.5 times the plant
                                    // height, and the ends are not cut back.
                                    double L = windProperties.SolarPlantHight * 1.5;
                                    // With both cut-backs at 0, the whole strip goes to
                                    // mTmpContourF. Example: a plant height of 2 gives a strip 3
                                    // deep.
                                    DependencyFlatRoofWindZone(windProperties, L, 0, 0
                                       , max_half_diagonal_length, poly2Ex_Hole, ray, this.RoofSurface, this.mTmpContourG, this.mTmpContourF);
                                }
                                break;
                            }
                        case 1: // f
                        case 3: // g
                            {
                                WindZoneItem item = windProperties[iRay];
                                if (item != null)
                                {
                                    // Unlike type 4, there is no check for type-2 edges here, so
                                    // both ends are always cut back by a quarter of EffectWidth_0.
                                    if (windProperties.CalcMethod == eWindZoneCalcMethod.eDIN1055)
                                    {
                                        Poly2 polyFront = new Poly2(this.RoofSurface);
                                        DependencyFlatRoofWindZone(windProperties, item.EffectWidth_0
                                            , max_half_diagonal_length, poly2Ex_Hole, ray, this.RoofSurface, this.mTmpContourG, this.mTmpContourF);
                                    }
                                    else if (windProperties.CalcMethod == eWindZoneCalcMethod.eRuscheweyhSolar)
                                    {
                                        Poly2 polyFront = new Poly2(this.RoofSurface);
                                        double L = windProperties.SolarPlantHight * 1.5;
                                        DependencyFlatRoofWindZone(windProperties, L, 0, 0
                                            , max_half_diagonal_length, poly2Ex_Hole, ray, this.RoofSurface, this.mTmpContourG, this.mTmpContourF);
                                    }
                                }
                                break;
                            }
                        default:
                            break;
                    }
                    // iRay moves on for every edge, including edges that are skipped, so the item
                    // index always equals the edge index.
                    ++iRay;
                }
            }
            catch
            {
                initForPoly3ExList();
            }
        }
        private static Poly2 CreateOffsetePoly2(Line2 edge0, double offset0
            , Line2 edge1, double offset1, double eps_precision, bool edge0_is_end_line)
        {
            try
            {
                // Builds a square around the point where the two edges meet. It is cut out of a
                // strip so the zones of neighbouring edges do not overlap. If the edges, or their
                // offset lines, are parallel, an empty polygon comes back.
                Line2 line0 = edge0.CreateParallel(offset0);
                Line2 line1 = edge1.CreateParallel(offset1);

                // interSection0 is the corner where the two edges meet, and interSection1 the
                // corner where their offset lines meet. The rectangle is built on the segment
                // between these two points.
                IntersectionResult interSection0 = edge0.Intersection(edge1);
                IntersectionResult interSection1 = line0.Intersection(line1);
                if (!interSection0.IsIntersecting) return new Poly2(); // paralel
                if (!interSection1.IsIntersecting) return new Poly2(); // paralel
                // The corner order decides which way the square turns, so it ends up on the inner
                // side for both the start corner and the end corner.
                if (edge0_is_end_line)
                    return CreateOffsetePoly2(interSection0.Intersection2, interSection1.Intersection2, eps_precision, 0.0);
                else
                    return CreateOffsetePoly2(interSection1.Intersection2, interSection0.Intersection2, eps_precision, 0.0);
            }
            catch 
            {
                return new Poly2();
            }
        }
        /// <summary>
        /// Takes the unit axis from v0 to v2 and axisH, the axis turned 90 degrees to the left. It
        /// stretches both ends by offset0, shifts both points by offset1 along axisH, and builds a
        /// rectangle offset0 high. Example: v0 (0,0), v2 (4,0), offset0 1, offset1 0 gives (-1,0),
        /// (5,0), (5,1), (-1,1).
        /// </summary>
        private static Poly2 CreateOffsetePoly2(Vector2 v0, Vector2 v2, double offset0, double offset1)
        {
            Poly2 pl0 = new Poly2();
            Vector2 axisW = v2 - v0;
            double axisWLength = axisW.Length;
            // Points closer than this are treated as one; the strip would have no direction to
            // build on, so an empty polygon comes back.
            if (axisWLength < 0.00001) return pl0;

            axisW *= (1.0 / axisWLength);
            Vector2 axisH = new Vector2(-axisW.y, axisW.x);
            v0 -= axisW * offset0;
            v2 += axisW * offset0;
            v0 += axisH * offset1;
            v2 += axisH * offset1;
                
            pl0.AddPoint(new Vector2(v0));
            pl0.AddPoint(new Vector2(v2));
            pl0.AddPoint(v2 + axisH * offset0);
            pl0.AddPoint(v0 + axisH * offset0);
            
            // The rectangle is closed so the clipper treats it as an area.
            pl0.Closed = true;

            return pl0;
        }
        private static void DependencyFlatRoofWindZone(FlatRoofWindZoneProperties windProperties
            , double width, double offset0, double offset1
            , double max_half_diagonal_length, Poly2Ex poly2_with_hole, RayXYZ ray
            , CyRoofSurface ctr_boundary, List<Poly2Ex> not_contours, List<Poly2Ex> hole_contours)
        {
            // Builds the zone strip along one roof edge. First it takes the band of the given
            // width inside the surface. Then it trims the corners where a neighbouring edge
            // carries its own offset. Last it splits the band into end pieces and a middle piece
            // using offset0 and offset1. The callers always pass mTmpContourG as not_contours and
            // mTmpContourF as hole_contours.
            Poly2 polyFront = new Poly2(ctr_boundary);
            // The edge direction in XY. Its length, kept in idx, is the full edge length that the
            // split at the end uses; edges shorter than 0.00001 add nothing.
            Vector2 axisW = new Vector2(ray.Dir.x, ray.Dir.y);
            double idx = axisW.Length;
            if (idx < 0.00001) return;

            axisW *= (1.0 / idx);
            // The strip is built toward axisH, the left side of the edge direction. The clip
            // against the surface outline keeps only the part inside the surface.
            Vector2 axisH = new Vector2(-axisW.y, axisW.x);
            // The strip is lengthened at both ends by the largest half diagonal, so it still
            // covers the corners after the clip against the surface.
            Vector2 dW = axisW * max_half_diagonal_length;
            Vector2 v0 = new Vector2(ray.Org.x, ray.Org.y) - dW;
            Vector2 v2 = new Vector2(ray.Org.x + ray.Dir.x, ray.Org.y + ray.Dir.y) + dW;
            
            Poly2 polyCheckArea = new Poly2();
            // The strip starts 0.01 outside the edge so the clip does not cut exactly along the
            // boundary.
            polyCheckArea.AddPoint(v0 - axisH * (0.01));
            polyCheckArea.AddPoint(v2 - axisH * (0.01));
            polyCheckArea.AddPoint(v2 + axisH * (width));
            polyCheckArea.AddPoint(v0 + axisH * (width));
            polyCheckArea.Closed = true;

            Poly2ExList clipEx1 = new Poly2ExList();
            // A null or empty result leaves clipEx1 empty, so nothing is added to either list
            // further down.
            Poly2List clip = Poly2Clipper.Clip(Poly2Clipper.OperationType.eIntersection, polyFront, polyCheckArea);
            if (clip != null && clip.Count > 0)
            {
                Vector2 org_rayXY = new Vector2(ray.Org.x, ray.Org.y);
                Vector2 end_rayXY = new Vector2(ray.Org.x + ray.Dir.x, ray.Org.y + ray.Dir.y);

                // A concave outline can give several pieces. Only the piece that contains this
                // edge as one of its segments is kept; if none has it, the list ends up empty.
                if (clip.Count > 1)
                {
                    Poly2 p4 = null;
                    foreach (Poly2 p2 in clip)
                    {
                        for (int j = 0; j < p2.Points.Count; j++)
                        {
                            int i_1 = (j + 1) % p2.Points.Count;
                            if ((org_rayXY.NearEqual(p2.Points[j]) && end_rayXY.NearEqual(p2.Points[i_1])) ||
                                (org_rayXY.NearEqual(p2.Points[i_1]) && end_rayXY.NearEqual(p2.Points[j])))
                            {
                                p4 = p2;
                                break;
                            }
                        }
                        if (p4 != null)
                            break;
                    }
                    clip = new Poly2List();
                    if (p4 != null)
                    {
                        clip.Add( p4 );
                    }
                }
                foreach (Poly2 p5 in clip)
                {
                    // The edge found at this edge's start point gives the corner point tested
                    // below, plus the type and index that set its offset.
                    CyRoofEdge sourceEdge = ctr_boundary.FindEdge(ray.Tag as CyRoofEdge, ray.Org, 0.00001);
                    
                    if ((sourceEdge != null))
                    {
                        Line2 L1 = new Line2(org_rayXY, end_rayXY); // path
                        Vector2 firstEdge = new Vector2(sourceEdge.x, sourceEdge.y); // corner
                        // The distance carries a sign that depends on the side, so both signs are
                        // checked against the tolerance.
                        double x1 = L1.GetDistanceTo(firstEdge); // corner on path
                        // The corner point is not on the line of this edge, so the two edges meet
                        // at an angle. The zone of the neighbouring edge is cut away here so the
                        // zones do not overlap.
                        if (x1 < -0.0001 || x1 > 0.0001)
                        {
                            // Type 8 at the corner stops the whole method for this edge, so no
                            // contours are added at all.
                            if (sourceEdge.Info.TypeID == 8)
                                return;

                            Line2 L0 = new Line2(firstEdge, org_rayXY);
                            int first_edge_idx = ctr_boundary.Points.IndexOf(sourceEdge);

                            // The neighbour's offset comes from GetHewoSection, using that edge's
                            // type and its position in the surface point list.
                            double firstEdgeOffset = windProperties.GetHewoSection(sourceEdge.Info.TypeID, first_edge_idx);

                            CyRoofEdge edgeToFlatRoofWindZonePoly =
                                  ray.Tag as CyRoofEdge;
                            int secondEdge_idx = ctr_boundary.Points.IndexOf(edgeToFlatRoofWindZonePoly);
                            double secondEdgeOffset = windProperties.GetHewoSection(edgeToFlatRoofWindZonePoly.Info.TypeID, secondEdge_idx);
                            // eps_precision gets max_half_diagonal_length, and the inner overload
                            // uses it as the overhang along the edge.
                            Poly2 newFlatRoofWindZonePoly = CreateOffsetePoly2(L0, firstEdgeOffset, L1, secondEdgeOffset, max_half_diagonal_length, false);

                            // Removes the corner rectangle from the piece, so this strip stops
                            // where the neighbouring edge's zone takes over.
                            Poly2List clip1 = Poly2Clipper.Clip(Poly2Clipper.OperationType.eDifference, p5, newFlatRoofWindZonePoly);

                            // The cut result is used only when exactly one polygon comes out;
                            // otherwise p5 stays as it was.
                            if ((clip1 != null) && (clip1.Count == 1))
                            {
                                // p5 is overwritten here, so the end corner cut below works on the
                                // piece already trimmed at the start.
                                p5.CopyValuesFrom(clip1[0]);
                                p5.RemoveDuplicates();
                            }
                        }
                    }

                    // The edge found at this edge's end point is followed to its NextEdge, whose
                    // point is the far corner tested below.
                    CyRoofEdge sourceNextEdge = ctr_boundary.FindEdge(ray.Tag as CyRoofEdge, ray.End, 0.00001);
                    CyRoofEdge nextEdge = null;

                    if (sourceNextEdge != null)
                        nextEdge = sourceNextEdge.NextEdge;

                    if (nextEdge != null)
                    {
                        Line2 link_line = new Line2(org_rayXY, end_rayXY); // path
                        Vector2 interPoint = new Vector2(nextEdge.x, nextEdge.y);
                        double _x = link_line.GetDistanceTo(interPoint);
                        if (_x < -0.0001 || _x > 0.0001)
                        {
                            // As at the start corner, type 8 at the end corner drops the whole
                            // edge.
                            if (sourceNextEdge.Info.TypeID == 8)
                                return;

                            CyRoofEdge currentEdge = ray.Tag as CyRoofEdge;
                            int baseEdgeIdx = ctr_boundary.Points.IndexOf(currentEdge);
                            double baseEdgeOffset = windProperties.GetHewoSection(currentEdge.Info.TypeID, baseEdgeIdx);
                            // The second line runs from this edge's end to the next corner point,
                            // the same way L0 runs into the start corner.
                            Line2 L1 = new Line2(end_rayXY, interPoint);
                            int interPoint_EdgeIdx = ctr_boundary.Points.IndexOf(sourceNextEdge);
                            double nextEdgeOffset = windProperties.GetHewoSection(sourceNextEdge.Info.TypeID, interPoint_EdgeIdx);

                            // The last argument is true, so the square sits at the shared corner
                            // at the end of this edge.
                            Poly2 newFlatRoofWindZonePol = CreateOffsetePoly2(link_line, baseEdgeOffset, L1, nextEdgeOffset, max_half_diagonal_length, true);

                            Poly2List clip2 = Poly2Clipper.Clip(Poly2Clipper.OperationType.eDifference, p5, newFlatRoofWindZonePol);
                            if ((clip2 != null) && (clip2.Count == 1))
                            {
                                p5.CopyValuesFrom(clip2[0]);
                                p5.RemoveDuplicates();
                            }
                        }
                    }
                    // Each trimmed piece is wrapped on its own, ready for the split into end
                    // pieces and middle piece.
                    Poly2Ex poly2ex = new Poly2Ex(p5.Clone() as Poly2);
                    clipEx1.Add(poly2ex);
                }
            }
            // Length of the edge left once both end cut-backs are taken off. Example: an edge of
            // length 20 with offset0 = offset1 = 5 leaves 10 for the inner part.
            double axisWLRestLength = idx - offset0 - offset1;
            // When nothing is left, or neither end is cut back, the whole strip goes to
            // hole_contours and nothing goes to not_contours.
            if ((axisWLRestLength < 0.001) || ((offset0 < 0.0001) && (offset1 < 0.0001)))
            {
                if (hole_contours != null)
                {
                    foreach (Poly2Ex p3 in clipEx1)
                    {
                        hole_contours.Add(p3);
                    }
                }
                return;
            }
            // An end that is not cut back gets a negative offset instead, so the inner box runs
            // past that end of the edge by the half diagonal and takes the full strip there.
            if (offset0 < 0.0001) offset0 = -max_half_diagonal_length;
            if (offset1 < 0.0001) offset1 = -max_half_diagonal_length;

            // Example: an edge from (0,0) to (20,0) with offset0 5, offset1 0 and a half diagonal
            // of 5 gives v0 (5,0) and v2 (25,0). So only the first 5 along the edge becomes an end
            // piece.
            v0 = new Vector2(ray.Org.x, ray.Org.y, 0.0) + (axisW * offset0);
            v2 = new Vector2(ray.Org.x + ray.Dir.x, ray.Org.y + ray.Dir.y, 0.0) - (axisW * offset1);
            
            // Inner box along the edge. It starts 0.02 outside the edge and reaches 1.0 past the
            // strip width, so rounding at the strip's borders cannot leave slivers behind.
            Poly2 polyCheckArea1 = new Poly2();
            polyCheckArea1.AddPoint(v0 - axisH * 0.02);
            polyCheckArea1.AddPoint(v2 - axisH * 0.02);
            polyCheckArea1.AddPoint(v2 + axisH * (width + 1.0));
            polyCheckArea1.AddPoint(v0 + axisH * (width + 1.0));
            polyCheckArea1.Closed = true;
            foreach (Poly2Ex p3 in clipEx1)
            {
                if (hole_contours != null)
                {
                    // The parts of the strip outside the inner box, i.e. the end pieces, go to
                    // hole_contours.
                    Poly2Ex a_Contour_1 = Poly2Clipper.Clip(Poly2Clipper.OperationType.eDifference, p3, new Poly2Ex(polyCheckArea1));
                    if (a_Contour_1 != null && a_Contour_1.Contours.Count > 0)
                    {
                        a_Contour_1.RemoveUnnecessaryPoints();
                        hole_contours.Add(a_Contour_1);
                    }
                }
                if (not_contours != null)
                {
                    // The part of the strip inside the inner box goes to not_contours.
                    Poly2Ex a_Contour_1 = Poly2Clipper.Clip(Poly2Clipper.OperationType.eIntersection, p3, new Poly2Ex(polyCheckArea1));
                    if (a_Contour_1 != null && a_Contour_1.Contours.Count > 0)
                    {
                        a_Contour_1.RemoveUnnecessaryPoints();
                        not_contours.Add(a_Contour_1);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards to the full overload with values derived from one width.
        /// </summary>
        private static void DependencyFlatRoofWindZone(FlatRoofWindZoneProperties windProperties
            , double width, double max_half_diagonal_length, Poly2Ex poly2_with_hole, RayXYZ ray
            , CyRoofSurface ctr_boundary, List<Poly2Ex> not_contours, List<Poly2Ex> hole_contours
            )
        {
            // Standard split: the edge is cut back by a quarter of the width at both ends, and the
            // strip depth is a tenth of the width. Example: width 20 gives depth 2 and cut-backs
            // of 5.
            double newSize0 = width / 4.0;
            double newSize1 = width / 10.0;

            // Argument order: the tenth goes in as the strip depth, and the quarter goes in as
            // both cut-backs.
            DependencyFlatRoofWindZone(windProperties, newSize1, newSize0, newSize0
                                        , max_half_diagonal_length, poly2_with_hole, ray
                                        , ctr_boundary, not_contours, hole_contours);
        }
        /// <summary>
        /// Lifts each 2D contour separately and keeps them in order, so the 3D polygon has one
        /// contour per 2D contour.
        /// </summary>
        private static Poly3Ex CreatePolyFromPoly2Ex(PlanePN plane, Poly2Ex poly2Ex)
        {
            Poly3Ex poly3Ex = new Poly3Ex();
            foreach (Poly2 poly2 in poly2Ex.Contours)
            {
                poly3Ex.AddContour(CreatePolyFromPoly2(plane, poly2));
            }
            return poly3Ex;
        }
        private static Poly3 CreatePolyFromPoly2(PlanePN plane, Poly2 poly2)
        {
            Poly3 poly3 = new Poly3();
            foreach (var p2 in poly2.Points)
            {
                // The points keep their order, so the 3D contour has the same winding in plan as
                // the 2D one.
                Vector3 piercedPoint3 = Vector3.PiercingVertialWidthPlane(new Vector3(p2), plane.Point, plane.Normal );
                poly3.Points.Add(piercedPoint3);
            }
            return poly3;
        }
        /// <summary>
        /// A null list adds nothing. Otherwise each Poly2Ex becomes exactly one Poly3Ex, so the
        /// area list matches the temporary list one to one.
        /// </summary>
        private static void Poly3ExListAdd(PlanePN plane, List< Poly2Ex > contourList, Poly3ExList poly3ExList)
        {
            if (contourList != null)
            {
                foreach (Poly2Ex poly2Ex in contourList)
                {
                    poly3ExList.Add( CreatePolyFromPoly2Ex(plane, poly2Ex));
                }
            }
        }
        /// <summary>
        /// Clears only the 3D lists and leaves the temporary lists alone, so running it again on
        /// the same contours gives the same areas. The default plane is horizontal at MaxH; when a
        /// roof surface exists, its own plane is used instead.
        /// </summary>
        internal void BuildPoly3ExListContours()
        {
            try
            {
                initForPoly3ExList();

                PlanePN plane = new PlanePN(new Vector3(0, 0, WindProperties.MaxH)
                            , new Vector3(0, 0, 1));

                if( RoofSurface != null )
                {
                    Plane planeSurface = RoofSurface.GetPolygonPlane();
                    plane = new PlanePN( planeSurface.Normal * planeSurface.D, planeSurface.Normal);
                }

                Poly3ExListAdd(plane, mTmpContourF, mAreaF);
                Poly3ExListAdd(plane, mTmpContourG, mAreaG);
                Poly3ExListAdd(plane, mTmpContourH, mAreaH);
                Poly3ExListAdd(plane, mTmpContourK, mAreaK);
                Poly3ExListAdd(plane, mTmpContourL, mAreaL);
            }
            catch
            {
                initForPoly3ExList();
            }
        }
        /// <summary>
        /// Builds a thin solid from two faces, the contour and a reversed copy, so there is a face
        /// for each side. It is tagged with the colour, given the group id and moved up by
        /// VIEW_OFFSET_Z. Returns null if anything throws.
        /// </summary>
        internal Solid CreateWindZoneSolidForPoly3Contour( Poly3 polyContour, Color color, int group_id )
        {
            try
            {
                Solid solid = new Solid();

                Poly3List faces = new Poly3List();
                AECRoofElement.AddFacePoly(faces, polyContour);

                Poly3 revVert = new Poly3(polyContour);
                revVert.Points.Reverse();

                AECRoofElement.AddFacePoly(faces, revVert);

                solid.Construct(faces, group_id);
                solid.Tag = color;
                solid.TextureMatrixInverted = null;
                solid.Translate(0, 0, VIEW_OFFSET_Z);

                return solid;
            }
            catch
            {
                return null;
            }
        }
        internal List<Solid> CreateWindZoneSolidForPoly3ExContours(Poly3Ex polyContourEx, Color color, int group_id)
        {
            List<Solid> solids = new List<Solid>();

            for (int iPolyContour = 0; iPolyContour < polyContourEx.ContourCount; iPolyContour++ )
            {
                // Hole contours make no faces of their own.
                if (!polyContourEx.ContourIsHole(iPolyContour))
                {
                    Solid solid = CreateWindZoneSolidForPoly3Contour(polyContourEx.Contours[iPolyContour], color, group_id);
                    if (solid != null) solids.Add(solid);
                }
            }
            return solids;
        }
        /// <summary>
        /// Appends to solids without clearing them, so the caller has to clear the list first.
        /// </summary>
        internal void CreateWindZoneSolidList(Poly3ExList poly3ExList, Color color, int group_id)
        {
            foreach (Poly3Ex p3Ex in poly3ExList)
            {
                List<Solid> modelList = CreateWindZoneSolidForPoly3ExContours(p3Ex, color, group_id);
                foreach( Solid solid in modelList )
                {
                    solids.Add(solid);
                }
            }
        }
        /// <summary>
        /// GetVisualizationObject returns visualizationObject as long as it is non-null, so the old
        /// one is disposed here before the solids change. Solids are built in the order F, G, H, K,
        /// L. An exception stops the build and leaves whatever solids were added up to then.
        /// </summary>
        public override void ConstructSolidGeometry( )
        {
            try
            {
                if (visualizationObject != null)
                    DisposeVisualizationObject(false);

                solids.Clear();

                CreateWindZoneSolidList(mAreaF, mColorAreaF, (int)eAreaType.AreaF);
                CreateWindZoneSolidList(mAreaG, mColorAreaG, (int)eAreaType.AreaG);
                CreateWindZoneSolidList(mAreaH, mColorAreaH, (int)eAreaType.AreaH);
                CreateWindZoneSolidList(mAreaK, mColorAreaK, (int)eAreaType.AreaK);
                CreateWindZoneSolidList(mAreaL, mColorAreaL, (int)eAreaType.AreaL);
            }
            catch 
            {
            }
        }
            
        /// <summary>
        /// Empties this element's material list and refills it from the wind properties' materials,
        /// with the three calls in this order. Does nothing without wind properties.
        /// </summary>
        public void CreateVisuMaterials()
        {
            FlatRoofWindZoneProperties windProperties = WindProperties;
            if (windProperties != null)
            {
                visualizationMaterials.Clear();
                windProperties.Materials.CloneOrInstantiateVisuMaterials();
                windProperties.Materials.ResetVisuMaterialIndices();
                windProperties.Materials.UpdateVisuMaterials(visualizationMaterials);
            }
        }
        /// <summary>
        /// Returns the cached node if there is one. Otherwise builds a group node with one child
        /// per solid, each coloured from the solid's Tag, and caches it. A solid whose step throws
        /// is left out of the group.
        /// </summary>
        public override ISceneNode GetVisualizationObject()
        {
            if (visualizationObject != null) return visualizationObject;
            if (solids == null) return visualizationObject;

            IGroupNode groupNode = SceneManager.CreateGroupNode();
            groupNode.GUID = ObjectGuid;

            foreach (Solid solid in this.Solids)
            {
                try
                {
                    // A Tag that is not a Color makes this cast throw, and that solid is skipped.
                    Color color = (Color)solid.Tag;
                    // At least two materials are needed. If there are fewer, the defaults are made
                    // before the colour is written over them.
                    if (this.visualizationMaterials.Count < 2)
                    {
                        if (WindProperties.Materials.Count < 2)
                            WindProperties.CreateDefaultMaterials();

                        CreateVisuMaterials();
                    }
                    ISceneNode visualizationObject2 = solid.VisualizationObject(this.VisualizationMaterials);
                    if (visualizationObject2.Material != null)
                    {
                        // Colour bytes are scaled to 0 to 1. Example: 90 becomes about 0.353, and
                        // 255 becomes 1.0.
                        double r = color.R / 255.0;
                        double g = color.G / 255.0;
                        double b = color.B / 255.0;
                        visualizationObject2.Material.BaseColor = new Color4(r, g, b);
                        visualizationObject2.Material.BaseTexture = null;
                        visualizationObject2.Material.Transparency = 0;
                    }
                    groupNode.AddChild(visualizationObject2);
                }
                catch { }
            }

            visualizationObject = groupNode;
            groupNode.Selectable = true;
            groupNode.LockDispose = true;

            return visualizationObject;
        }
        /// <summary>
        /// Combines a translation to the shape's level Z with worldMatrix and copies the surface
        /// through the result. The copy's Tag points back to this element, and a null input gives
        /// null.
        /// </summary>
        internal CyRoofSurface GetTransformCoordinatedPolygon(BaseRoofShape baseRoofShape
            , CyRoofSurface ctrRoofSurface, Matrix34 worldMatrix )
        {
            CyRoofSurface surface = null;
            if (ctrRoofSurface == null)
                return null;

            Matrix34 m = Matrix34.Translation(0.0, 0.0, baseRoofShape.GetLevelZ() );
            m *= worldMatrix;

            // Create Flat Wind Zone Surface
            surface = AECRoofSurface.SurfacePolyCloneFrom(ctrRoofSurface, m) as CyRoofSurface;
            surface.Tag = this;

            return surface;
        }
        public override void FinalizeUpdate(Boolean initializeResult)
        {
            if (initializeResult == false)
            {
                // The settings are copied to the parent roof only when initializeResult is false.
                FlatRoofElement flatRoofElem = FindParent(typeof(FlatRoofElement)) as FlatRoofElement;
                if (flatRoofElem != null)
                {
                    // The roof keeps its own copy of the wind settings.
                    flatRoofElem.WindZoneProps.CopyValuesFrom(WindProperties);
                }
            }
            base.FinalizeUpdate(initializeResult);
        }
        /// <summary>
        /// Materials are rebuilt after references are restored, and any exception from this is
        /// ignored.
        /// </summary>
        public override void OnReconstructReferences()
        {
            base.OnReconstructReferences();
            try
            {
                CreateVisuMaterials();
            }
            catch
            { }
        }
        /// <summary>
        /// Under a FlatRoofElement, for any reason other than Load, this element takes the undo,
        /// update and update-data delegates and the roof takes the rebuild delegate. On Load, or
        /// with no such parent, the base handles it.
        /// </summary>
        public override void InitDelegates( TreeMutationReason reason )
        {
            FlatRoofElement flatRoofElem = FindParent(typeof(FlatRoofElement)) as FlatRoofElement;
            if (flatRoofElem != null)
            {
                switch ( reason )
                {
                    case TreeMutationReason.Load:
                        {
                            base.InitDelegates(reason);
                        }
                        break;
                    default:
                        {
                            Tree.SetUndoEntryDelegate = this;
                            Tree.SetUpdateDelegates = this;
                            Tree.SetRebuildDelegates = flatRoofElem;
                            Tree.SetTransformedTreeDelegate = null;
                            Tree.SetGetUpdateDataDelegate = this;
                        }
                        break;
                }
            }
            else
            {
                base.InitDelegates(reason);
            }
        }
        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            base.OnBaseObjectNotification(eventArgs);
        }
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            base.UpdateModified(eventArgs);
        }
        public override void UpdateBough( AECElement treeElement, Document.UndoMode undoMode)
        {
            base.UpdateBough( treeElement, undoMode);
        }
        /// <summary>
        /// The four blocks differ only in area list and colour. Each Poly3Ex is passed to viewMan
        /// with a solid outline and a solid fill.
        /// </summary>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            base.Insert2DRep(viewMan);
            // An alpha value out of 255, so fills are about half transparent. Area H is not drawn
            // in 2D.
            int opacityPercent = 125;

            if (mAreaF != null)
            {
                LineProperties lineData = new LineProperties();
                lineData.LineStyle = LineStyle.Solid;
                lineData.LineColor = mColorAreaF;

                FillProperties fillData = new FillProperties();
                fillData.FillStyle = FillStyle.Solid;
                fillData.FillColor = Color.FromArgb(opacityPercent, mColorAreaF);

                foreach (Poly3Ex poly3ex in mAreaF)
                {
                    viewMan.InsertPoly3Ex(this, poly3ex, lineData, fillData);
                }
            }
            if (mAreaG != null)
            {
                LineProperties lineData = new LineProperties();
                lineData.LineStyle = LineStyle.Solid;
                lineData.LineColor = mColorAreaG;

                FillProperties fillData = new FillProperties();
                fillData.FillStyle = FillStyle.Solid;
                fillData.FillColor = Color.FromArgb(opacityPercent, mColorAreaG);

                foreach (Poly3Ex poly3ex in mAreaG)
                {
                    viewMan.InsertPoly3Ex(this, poly3ex, lineData, fillData);
                }
            }
            if (mAreaL != null)
            {
                LineProperties lineData = new LineProperties();
                lineData.LineStyle = LineStyle.Solid;
                lineData.LineColor = mColorAreaL;

                FillProperties fillData = new FillProperties();
                fillData.FillStyle = FillStyle.Solid;
                fillData.FillColor = Color.FromArgb(opacityPercent, mColorAreaL);

                foreach (Poly3Ex poly3ex in mAreaL)
                {
                    viewMan.InsertPoly3Ex(this, poly3ex, lineData, fillData);
                }
            }
            if (mAreaK != null)
            {
                LineProperties lineData = new LineProperties();
                lineData.LineStyle = LineStyle.Solid;
                lineData.LineColor = mColorAreaK;

                FillProperties fillData = new FillProperties();
                fillData.FillStyle = FillStyle.Solid;
                fillData.FillColor = Color.FromArgb(opacityPercent, mColorAreaK);

                foreach (Poly3Ex poly3ex in mAreaK)
                {
                    viewMan.InsertPoly3Ex(this, poly3ex, lineData, fillData);
                }
            }
        }
        public override void Insert3DRep(ViewMan3D viewMan)
        {
            base.Insert3DRep(viewMan);
        }
        /// <summary>
        /// Scans objectProps on every call and returns the first FlatRoofWindZoneProperties it
        /// finds, or null. Methods that use it several times keep it in a local.
        /// </summary>
        public FlatRoofWindZoneProperties WindProperties
        {
            get 
            {
                foreach (Object obj in objectProps)
                {
                    if (obj is FlatRoofWindZoneProperties)
                    {
                        return obj as FlatRoofWindZoneProperties;
                    }
                }
                return null;
            }
        }
    }
}
