/*
 * Computes the wind-load zones F, G, L and K on one roof surface and turns them into 2D drawings,
 * coloured 3D solids, tooltips and point lookups. CalcWindDim measures the section's bounding box
 * and, in automatic mode, sets the widths in WindProperties. FindWindZone then gives each surface
 * edge a zone depth based on its type, taking some depths from the wind-zone element of the
 * neighbouring surface, and cuts strips of the plan outline along each edge into private edge
 * lists. CalcZonesPolyton passes those strips to a visible-surface detector, projects the
 * resulting pieces onto the roof plane into the public zone meshes and then empties the edge
 * lists, so it has to run after FindWindZone. ConstructSolidGeometry, GetVisualizationObject and
 * Insert2DRep read only the zone meshes, and the main computing methods swallow exceptions,
 * leaving empty or partial results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

using FenviVan.MelvaTix.Tools.VisualSurfaceDectetion;
using Brivelin.CyAEC;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.FlatRoof;
using Brivelin.CyAEC.Elements;
using Brivelin.PrilaZo;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CySolid;

namespace FenviVan.MelvaTix.Elements.Roof
{
    [Serializable]
    public partial class RoofWindZoneElement : BaseRoofSurface
    {
        /// <summary>
        /// Type de zone
        /// </summary>
        public enum eAreaType
        {
            /// <summary>
            /// Zone F
            /// </summary>
            AreaF,
            /// <summary>
            /// Zone G
            /// </summary>
            AreaG,
            /// <summary>
            /// Zone H
            /// </summary>
            AreaH,
            /// <summary>
            /// Zone L
            /// </summary>
            AreaL,
            /// <summary>
            /// Zone K
            /// </summary>
            AreaK,
        }

        /// <summary>
        /// Zone H
        /// </summary>
        public Poly3ExList AreaH
        {
            get { return areaH; }
            set { areaH = value; }
        }
        /// <summary>
        /// Final zone meshes in 3D. CalcZonesPolyton appends projected pieces to areaF, areaG,
        /// areaL and areaK, clearResult1 empties all five, and the copy constructor takes each one
        /// from the source's Clone() result.
        /// </summary>
        private Poly3ExList areaH = new Poly3ExList();
        /// <summary>
        /// Zone G
        /// </summary>
        public Poly3ExList AreaG
        {
            get { return areaG; }
            set { areaG = value; }
        }
        private Poly3ExList areaG = new Poly3ExList();
        /// <summary>
        /// Zone F
        /// </summary>
        public Poly3ExList AreaF
        {
            get { return areaF; }
            set { areaF = value; }
        }
        private Poly3ExList areaF = new Poly3ExList();
        /// <summary>
        /// Zone L
        /// </summary>
        public Poly3ExList AreaL
        {
            get { return areaL; }
            set { areaL = value; }
        }
        private Poly3ExList areaL = new Poly3ExList();
        /// <summary>
        /// Zone K
        /// </summary>
        public Poly3ExList AreaK
        {
            get { return areaK; }
            set { areaK = value; }
        }
        private Poly3ExList areaK = new Poly3ExList();

        // déimitation des zones au bord du toit
        private List<Poly2Ex> edgeZoneArea0_F1 = new List<Poly2Ex>();
        /// <summary>
        /// Plan-view strips cut along the roof edges by FindWindZone. Eave-type edges put their
        /// middle part in edgeZoneArea90_F1 and their end parts in edgeZoneArea0_F1. Type 6 and 7
        /// edges fill edgeZoneArea90_F2, and type 2 edges fill edgeZoneGable_F. CalcZonesPolyton
        /// sends these lists to G, F, L and K respectively.
        /// </summary>
        private List<Poly2Ex> edgeZoneArea90_F1 = new List<Poly2Ex>();
        private List<Poly2Ex> edgeZoneArea0_F2 = new List<Poly2Ex>();
        private List<Poly2Ex> edgeZoneArea90_F2 = new List<Poly2Ex>();
        private List<Poly2Ex> edgeZoneGable_F = new List<Poly2Ex>();

        /// <summary>
        /// Type de limitation des zones au bord du toit
        /// </summary>
        private enum eEdgeAreaTyp
        {
            /// <summary>
            /// Zone F au bord du toit avec une extrémité terminée
            /// </summary>
            F_onBegin = 0,
            /// <summary>
            /// Zone F au bord du toit avec une extrémité terminée
            /// </summary>
            F_onEnd = 1,
            /// <summary>
            /// Zone F au bord du toit avec deux extrémités terminées
            /// </summary>
            F_onBeginEnd = 2,
        }
        
        /// <summary>
        /// Color for "Zone H"
        /// </summary>
        private static System.Drawing.Color colorAreaH = System.Drawing.Color.FromArgb(255, 216, 0);
        /// <summary>
        /// Color for "Zone G"
        /// </summary>
        private static System.Drawing.Color colorAreaG = System.Drawing.Color.FromArgb(255, 216, 0);
        /// <summary>
        /// Color for "Zone F"
        /// </summary>
        private static System.Drawing.Color colorAreaF = System.Drawing.Color.FromArgb(255, 90, 0);
        /// <summary>
        /// Color for "Zone L"
        /// </summary>
        private static System.Drawing.Color colorAreaL = System.Drawing.Color.FromArgb(0, 255, 0);
        /// <summary>
        /// Color for "Zone K"
        /// </summary>
        private static System.Drawing.Color colorAreaK = System.Drawing.Color.FromArgb(58, 196, 255);

        /// <summary>
        /// RoofWindZoneElement Constructor.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="props">Properties to add to the element.</param>
        /// <param name="surPoly"></param>
        public RoofWindZoneElement(Document doc, RoofWindZoneProperties props, CyRoofSurface surPoly)
            : base(doc, props, surPoly)
        {
            // Fills visualizationMaterials from WindProperties straight away; nothing happens when
            // no RoofWindZoneProperties is found among objectProps.
            CreateVisuMaterials();
        }

        /// <summary>
        /// RoofWindZoneElement Constructor.
        /// </summary>
        /// <param name="src"></param>
        public RoofWindZoneElement(RoofWindZoneElement src)
            : base(src)
        {
            // Each zone list is taken from the source's Clone() result instead of being assigned
            // directly. The edge strip lists keep their empty field initializers, so a copy has no
            // strips until FindWindZone runs on it.
            areaH = src.areaH.Clone() as Poly3ExList;
            areaG = src.areaG.Clone() as Poly3ExList;
            areaF = src.areaF.Clone() as Poly3ExList;
            areaL = src.areaL.Clone() as Poly3ExList;
            areaK = src.areaK.Clone() as Poly3ExList;
        }

        /// <summary>
        /// RoofWindZoneElement Constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public RoofWindZoneElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Population the SerializationInfo with data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes only the base state; this class adds no serialization entries of its own.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Crée une copie de l'objet appelant.
        /// </summary>
        /// <returns>Copie de l'objet appelant.</returns>
        public override object Clone()
        {
            // The copy comes from the copy constructor and then gets a fresh Guid, so the copy and
            // the source never share an objectGuid.
            RoofWindZoneElement ehi = new RoofWindZoneElement(this);
            ehi.objectGuid = Guid.NewGuid();
            return ehi;
        }

        /// <summary>
        /// Creates a copy of the calling object used for undo operation.
        /// </summary>
        /// <returns></returns>
        public override object CloneUndo()
        {
            // Undo copies go through the base CloneWithChildren instead of the copy constructor
            // that Clone uses.
            return CloneWithChildren(null, true, null, true) as RoofWindZoneElement;
        }

        // clear all result
        internal void clearResult1()
        {
            // Called at the start of FindWindZone and CalcZonesPolyton and again in their catch
            // blocks, so a failed run leaves empty zones rather than stale ones from an earlier
            // pass.
            areaF.Clear();
            areaG.Clear();
            areaH.Clear();
            areaL.Clear();
            areaK.Clear();
        }

        // clear all edge zone area
        internal void clearResult2()
        {
            // Empties the plan strips. FindWindZone calls it before rebuilding them, and
            // CalcZonesPolyton calls it once they have been added to the detector.
            edgeZoneArea90_F1.Clear();
            edgeZoneArea0_F1.Clear();
            edgeZoneArea90_F2.Clear();
            edgeZoneArea0_F2.Clear();
            edgeZoneGable_F.Clear();
        }

        /// <summary>
        /// Fonction de calcul de la grandeur en mètres du côté le plus large du rectangle permettant de 
        /// Calculer la zone F1,F2 et L du toit  
        /// </summary>
        /// <param name="topLevel_h">Hauteur de référence entre l'arêtier et la sablière</param>
        /// <param name="width_b">Dimension du toit</param>
        /// <returns>Côté effectif en mètres</returns>
        public static double CalcEffectWidth(double topLevel_h, double width_b)
        {
            // The effective width is the smaller of twice the height and the roof dimension: h = 5
            // with b = 14 gives 10, while h = 5 with b = 8 gives 8.
            return Math.Min(topLevel_h * 2.0, width_b);
        }

        /// <summary>
        /// Calcul des dimensions des deux largeurs du rectangnle permettant de
        /// calculer la zone F1,F2 et L 
        /// </summary>
        /// <param name="referenceProj_UatV2_Plan"></param>
        internal void CalcWindDim(Poly3List referenceProj_UatV2_Plan)
        {
            // Returns silently when the element has no parent BaseRoofSection. Any exception is
            // swallowed, so the properties may be left partly updated.
            try
            {
                BaseRoofSection bis = FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                if (bis == null)
                    return;

                Line3 axis = bis.SectionProperties.Data.ReferenceEdge;
                // mx maps world points into a frame built from the two ends of the section's
                // reference edge, and mxInv maps back, so the box below is aligned with that edge
                // rather than with the world axes.
                Matrix34 mx = Matrix34.FromTwoPointsInvers(axis.p1, axis.p2);
                Matrix34 mxInv = Matrix34.Invert(mx);
                RoofWindZoneProperties prop = WindProperties;
                
                Poly3 poly3d;

                // The box starts inverted. With no points at all it stays that way, and the
                // automatic widths below come out negative.
                Vector2 min = new Vector2(double.MaxValue, double.MaxValue);
                Vector2 max = new Vector2(double.MinValue, double.MinValue);
                foreach (Poly3 pouet in referenceProj_UatV2_Plan)
                {
                    poly3d = pouet;
                    foreach (Vector3 p in poly3d.Points)
                    {
                        // Only the in-plane coordinates of each projected point enter the box, so
                        // its extents are measured in the reference frame rather than in the world
                        // plan.
                        Vector2 p2 = mx.MultPointUV(p);
                        min.x = Math.Min(p2.x, min.x);
                        min.y = Math.Min(p2.y, min.y);

                        max.x = Math.Max(p2.x, max.x);
                        max.y = Math.Max(p2.y, max.y);
                    }
                }

                {
                    // extrudeHeight is zero, so the three stored corners lie exactly on the box.
                    double extrudeHeight = 0;
                    prop.LocalCoordSys = new Poly2();
                    // LocalCoordSys receives three box corners mapped back to world coordinates,
                    // in the order (min x, min y), (max x, min y), (max x, max y).
                    prop.LocalCoordSys.AddPoint(mxInv.MultPointUV(min.x, min.y - extrudeHeight, 0));
                    prop.LocalCoordSys.AddPoint(mxInv.MultPointUV(max.x, min.y - extrudeHeight, 0));
                    prop.LocalCoordSys.AddPoint(mxInv.MultPointUV(max.x, max.y - extrudeHeight, 0));
                    if (prop.Automatic)
                    {
                        // Example: a 20 by 8 box with MaxH = 6 gives Width_0 = 20, Width_90 = 8,
                        // EffectWidth_0 = min(12, 20) = 12 and EffectWidth_90 = min(12, 8) = 8.
                        // Outside automatic mode, the widths already in the properties stay
                        // untouched.
                        prop.Width_0 = max.x - min.x;
                        prop.Width_90 = max.y - min.y;
                        prop.EffectWidth_0 = CalcEffectWidth(prop.MaxH, prop.Width_0);
                        prop.EffectWidth_90 = CalcEffectWidth(prop.MaxH, prop.Width_90);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fonction pour verifier si une courbe 2D est situé à l'intérieur d'un mesh
        /// </summary>
        /// <param name="mesh"></param>
        /// <param name="raide"></param>
        /// <returns></returns>
        private bool CheckIfPoly2InsideMesh(Poly3ExList mesh, Ray raide)
        {
            // Checks whether the ray hits any polygon of the mesh inside its outline. For each
            // polygon, the ray is intersected with that polygon's plane, and both the hit and a
            // copy of the polygon are moved into the plane's own coordinates so a 2D containment
            // test can be used. The first contour that contains the hit returns true; no hit, or
            // any exception, returns false.
            try
            {
                foreach (Poly3Ex ehi in mesh)
                {
                    Plane plane = ehi.GetPolygonPlane();
                    IntersectionResult ir = plane.Intersection(raide);
                    if (ir != null && ir.IsIntersecting)
                    {
                        Matrix4 invPlane = plane.CreateInverseMatrix();

                        Vector3 inter = new Vector3(ir.Intersection3);
                        inter.Transform(invPlane);

                        Vector2 test = new Vector2(inter);

                        // The polygon is cloned before the transform so the stored zone mesh keeps
                        // its world coordinates.
                        Poly3Ex ehiT = ehi.Clone() as Poly3Ex;
                        ehiT.Transform(invPlane);
                        Poly2Ex quiet = new Poly2Ex(ehiT);
                        foreach (Poly2 conte in quiet.Contours)
                        {
                            if (conte.IsPointInside(test))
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

        /// <summary>
        /// Fonction pour vérifier si un point est à l'intérieur d'un mesh
        /// </summary>
        /// <param name="mesh"></param>
        /// <param name="pt"></param>
        /// <returns></returns>
        private bool CheckIfPointInsideMesh(Poly3ExList mesh, Vector3 pt)
        {
            // Unlike the ray version, this asks each 3D contour directly whether it contains the
            // point, without projecting onto the polygon's plane. Any exception counts as outside.
            try
            {
                foreach (Poly3Ex ehi in mesh)
                {
                    foreach (Poly3 conte in ehi.Contours)
                    {
                        if (conte.IsPointInside(pt))
                            return true;
                    }
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the zone (F, G, L, K or H) containing the point, or null outside the roof
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        internal string CheckZoneFGLKH(Vector2 pt)
        {
            // Points outside the roof surface give null. Inside it, the tests run in the fixed
            // order F, G, L, K, so a point where zones overlap gets the first match, and a point
            // in none of them is reported as H. While the zone meshes are empty, every point on
            // the roof reports H.
            Vector3 p = new Vector3(pt);
            if (!RoofSurface.IsPointInside(p, true, false))
                return null;

            if (CheckIfPointInsideMesh(areaF, p))
                return "F";
            if (CheckIfPointInsideMesh(areaG, p))
                return "G";
            if (CheckIfPointInsideMesh(areaL, p))
                return "L";
            if (CheckIfPointInsideMesh(areaK, p))
                return "K";

            return "H";
        }

        /// <inheritdoc />
        public override ObjectToolTipInfo GetToolTipInfo()
        {
            return base.GetToolTipInfo();
        }

        /// <inheritdoc />
        public override string GetToolTipInfoObjectText()
        {
            // The zone under the mouse is found by casting a view ray. The screen cursor is
            // converted to the view form's client coordinates, then to a world point, then to the
            // view's ray. Without a geographic view map or its form, the base text is used.
            ViewMapGeo vmg = Brivelin.CyCore.Application.ActiveViewMap as ViewMapGeo;
            if (vmg == null)
                return base.GetToolTipInfoObjectText();

            Form viewForm = Brivelin.CyCore.Application.ActiveViewMap.ViewForm;
            if (viewForm == null)
                return base.GetToolTipInfoObjectText();

            Point pos = Cursor.Position;
            pos = viewForm.PointToClient(pos);
            Vector3 pick = vmg.DCtoWC(pos);

            Ray rayDock = vmg.GetViewRay(pick);

            // Localized label that prefixes whichever zone letter is found.
            string zoneName = ResourceHelper.GetString("strRoofWindZone");

            string pitch = "";
            // Gets parent crease for pitch
            BaseRoofCrease crease = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            if (crease != null)
            {
                // The crease stores the pitch in radians. It is converted to degrees and rounded
                // to two decimals, so 0.5236 becomes 30.00, which is printed in a six-wide field
                // after the localized pitch label. Without a parent crease, the pitch part stays
                // empty.
                double pitchInDegree = crease.CreaseProperties.Data.Pitch * 180.0 / Math.PI;
                pitchInDegree = Math.Round(pitchInDegree, 2);
                pitch = string.Format("  {0}{1,6:F2} °", ResourceHelper.GetString("strRoofPitch"), pitchInDegree);
            }

            // Same priority as CheckZoneFGLKH: F first, then G, L and K, with H as the fallback
            // when the ray hits none of them.
            if (CheckIfPoly2InsideMesh(areaF, rayDock))
                return zoneName + " F" + pitch;
            if (CheckIfPoly2InsideMesh(areaG, rayDock))
                return zoneName + " G" + pitch;
            if (CheckIfPoly2InsideMesh(areaL, rayDock))
                return zoneName + " L" + pitch;
            if (CheckIfPoly2InsideMesh(areaK, rayDock))
                return zoneName + " K" + pitch;

            return zoneName + " H" + pitch;
        }

        /// <summary>
        /// Fonction pour obtenir la courbe de contact entre un mesh 3D et un plane d'intersection en 2D
        /// </summary>
        /// <param name="areaFconfidential"></param>
        /// <param name="polyedge"></param>
        /// <returns></returns>
        internal Line2 GetContactLine2D(Poly3ExList areaFconfidential, Line2 polyedge)
        {
            // Projects every vertex of every contour onto the edge line as a
            // Vector3.GetLambdaPlumb parameter and keeps the smallest and largest, so the result
            // spans the part of the edge onto which the mesh's vertices project. If that span is
            // shorter than 0.001, or anything throws, a copy of the input edge is returned
            // instead.
            try
            {
                var p1Change = new Vector3(polyedge.p1);
                var p2Change = new Vector3(polyedge.p2);

                double mind = Double.MaxValue;
                double maxd = Double.MinValue;
                foreach (Poly3Ex ehi in areaFconfidential)
                {
                    foreach (Poly3 ehi2 in ehi.Contours)
                    {
                        foreach (Vector3 p in ehi2.Points)
                        {
                            double a = Vector3.GetLambdaPlumb(p1Change, p2Change, p);
                            mind = Math.Min(mind, a);
                            maxd = Math.Max(maxd, a);
                        }
                    }
                }

                Vector2 delta = polyedge.GetDirection(true);
                Line2 retour = new Line2(polyedge.p1 + (delta * mind), polyedge.p1 + (delta * maxd));
                if (retour.Length < 0.001)
                    return new Line2(polyedge);
                return retour;
            }
            catch
            {
                return new Line2(polyedge);
            }
        }

        /// <summary>
        /// Fonction pour repérer les zones F,G,L,H,K sur la surface du toit en tenant en compte chaque ligne de crête 
        /// </summary>
        /// <param name="referenceProj_UatV2_Plan"></param>
        internal void FindWindZone(Poly3List referenceProj_UatV2_Plan)
        {
            // The two passes over the edges must stay in this order: the first stores a depth for
            // every edge, and the second reads the depths of neighbouring edges as well as its own
            // when trimming corners. Any exception clears the zone meshes; the edge lists keep
            // whatever had already been added.
            try
            {
                clearResult1();
                clearResult2();

                // Without a parent crease or section no zones are computed, and because both
                // result sets were just cleared, the element stays empty.
                BaseRoofCrease parentCrease = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (parentCrease == null)
                    return;

                BaseRoofSection bis = FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                if (bis == null)
                    return;

                // When no BaseRoofShape sits above the section, the roof must be a
                // FlatRoofElement, and all its creases are collected here. Otherwise creases stays
                // null and GetOtherRoofWindZoneElement collects them from the shape when needed.
                // If neither parent exists, nothing is computed.
                BaseRoofShape brs = bis.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                BaseObjectCollList creases = null;
                if (brs == null)
                {
                    FlatRoofElement fre = bis.FindParent(typeof(FlatRoofElement)) as FlatRoofElement;
                    if (fre == null)
                        return;
                    creases = fre.FindChildren(typeof(BaseRoofCrease), true);
                }

                // Gets reference
                Line3 axis = bis.SectionProperties.Data.ReferenceEdge;
                Matrix34 mx = Matrix34.FromTwoPointsInvers(axis.p1, axis.p2);
                Matrix34 mxInv = Matrix34.Invert(mx);
                RoofWindZoneProperties prop = WindProperties;
                // Half the diagonal of the two widths. Strips are extended this far past each end
                // of an edge, and it also sets the size of the corner-cutting rectangles. Widths
                // of 20 and 8 give sqrt(464) / 2, about 10.77.
                double effectivewith = Math.Sqrt(prop.Width_0 * prop.Width_0 + prop.Width_90 * prop.Width_90) * 0.5;

                // delimite each zone on the edge
                Poly2Ex roofContour = new Poly2Ex();
                //iteration sur les différents contours de la surface du toit pour verifier si l'objet pour lequel
                //je veux calculer les zones est un trou ou pas
                if (RoofSurface.Holes != null && RoofSurface.Holes.Count > 0)
                {
                    foreach (Poly3 ehi in RoofSurface.Holes)
                    {
                        var selectedHolePoly3 = (CyRoofSurface)ehi;
                        roofContour.AddContour(new Poly2(selectedHolePoly3));
                    }
                }

                //Gets surface's edge
                RayXYZArray edges = RoofSurface.GetEdges(true);

                int c2 = 0;
                // Depths are stored in edge order. CalculateZoneOn3Sides later reads them both at
                // the current position and at the IndexOf of a surface point, so GetEdges must
                // yield edges in the surface's point order for those two readings to agree.
                double[] delta1orig = new double[edges.Rays.Count + 1];
                // Calculates the zone F depth for each edge
                foreach (RayXYZ r in edges.Rays)
                {
                    CyRoofEdge orih = r.Tag as CyRoofEdge;
                    double delta1 = 0;
                    CyRoofEdgeInfo crei = orih.Info;
                    // Zone F depth per edge type. Type 4 uses a tenth of EffectWidth_90, types 1
                    // and 3 use a tenth of EffectWidth_0, types 6, 7 and 2 take it from the
                    // wind-zone element of the neighbouring surface, and type 8 or any other type
                    // stays 0. With EffectWidth_0 = 12, a type 1 edge gets 1.2.
                    switch (crei.TypeID)
                    {
                        case 4:
                            delta1 = prop.EffectWidth_90 / 10;
                            break;
                        case 3:
                            delta1 = prop.EffectWidth_0 / 10;
                            break;
                        case 1:
                            delta1 = prop.EffectWidth_0 / 10;
                            break;
                        case 7:
                            delta1 = CalculateLocalUsingConnected_UsingCrease_Or_NeighbourRoof(brs, bis, parentCrease, creases, r, crei, roofContour, effectivewith); 
                            break;
                        case 6:
                            delta1 = CalculateLocalUsingConnected_UsingCrease_Or_NeighbourRoof(brs, bis, parentCrease, creases, r, crei, roofContour, effectivewith);
                            break;
                        case 2:
                            delta1 = CalculateLocalUsingNeighbourEdges(brs, bis, parentCrease, creases, r, crei, roofContour, effectivewith);
                            break;
                        case 8:
                            break;

                    }

                    delta1orig[c2] = delta1;
                    c2++;
                }

                c2 = 0;
                // Calculates the zones along each edge
                foreach (RayXYZ r in edges.Rays)
                {
                    CyRoofEdge orih = r.Tag as CyRoofEdge;
                    CyRoofEdgeInfo crei = orih.Info;
                    switch (crei.TypeID)
                    {
                        case 8:
                            break;
                        case 4:
                            // Each end of a type 4 edge gets a corner length of a quarter of
                            // EffectWidth_90; for example, 8 gives 2. An end where the surface has
                            // a type 2 edge at that point (within 0.000001) gets 0 instead, so no
                            // corner piece is cut there.
                            double delta = prop.EffectWidth_90 / 4;
                            double delta2 = prop.EffectWidth_90 / 4;
                            if (RoofSurface.FindEdge(2, r.Org, 0.000001) != null)
                            {
                                delta = 0;
                            }
                            if (RoofSurface.FindEdge(2, r.End, 0.000001) != null)
                            {
                                delta2 = 0;
                            }

                            CalculateZoneOn3Sides(delta1orig, c2, delta, delta2, effectivewith, roofContour, r, RoofSurface, edgeZoneArea90_F1, edgeZoneArea0_F1);
                            break;

                        case 3:
                            // Types 1 and 3 use the shorter overload, which derives equal corner
                            // lengths at both ends from the depth stored for the edge.
                            CalculateZoneOn3Sides(delta1orig, c2, effectivewith, roofContour, r, RoofSurface, edgeZoneArea90_F1, edgeZoneArea0_F1);
                            break;

                        case 1:
                            CalculateZoneOn3Sides(delta1orig, c2, effectivewith, roofContour, r, RoofSurface, edgeZoneArea90_F1, edgeZoneArea0_F1);
                            break;

                        case 7:
                            // Types 6 and 7 produce only L strips and type 2 only K strips, while
                            // type 8 edges add nothing.
                            CalculateEdgesAreaL(delta1orig, c2, r, crei, roofContour, effectivewith); 
                            break;

                        case 6:
                            CalculateEdgesAreaL(delta1orig, c2, r, crei, roofContour, effectivewith); 
                            break;

                        case 2:
                            CalculateEdgesAreaK(delta1orig, c2, r, crei, roofContour, effectivewith); 
                            break;
                    }

                    c2++;
                }
            }
            catch
            {
                clearResult1();
            }
        }

        /// <summary>
        /// Depth for a type 6 or 7 edge. The neighbouring surface's zone element is found, the
        /// first RoofWindZoneElement under its crease supplies EffectWidth_0, and a tenth of that
        /// is scaled by the absolute sine of the edge's angle in this section's reference frame.
        /// With EffectWidth_0 = 12, an edge at 30 degrees gets 1.2 * 0.5 = 0.6, an edge along the
        /// reference axis gets 0, and one across it gets 1.2. A missing neighbour, crease or
        /// section gives 0.
        /// </summary>
        private double CalculateLocalUsingConnected_UsingCrease_Or_NeighbourRoof(BaseRoofShape brs, BaseRoofSection bis, BaseRoofCrease parentCrease, BaseObjectCollList creases, RayXYZ objetRayXyz, CyRoofEdgeInfo crei, Poly2Ex roofContour, double effectivewith)
        {
            double retour = 0;
            RoofWindZoneElement rwe = GetOtherRoofWindZoneElement(brs, parentCrease, creases, objetRayXyz, crei);
            if (rwe != null)
            {
                BaseRoofCrease parentCrease0 = rwe.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (parentCrease0 == null)
                    return 0;

                BaseObjectCollList zones = parentCrease0.FindChildren(typeof(RoofWindZoneElement), false);
                if (zones != null && zones.Count > 0)
                {
                    RoofWindZoneElement rwe0 = zones[0] as RoofWindZoneElement;

                    BaseRoofSection bisLinked = parentCrease0.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                    if (bisLinked == null)
                        return 0;

                    Line3 axisLocal = bis.SectionProperties.Data.ReferenceEdge;
                    Matrix34 mxLocal = Matrix34.FromTwoPointsInvers(axisLocal.p1, axisLocal.p2);
                    Matrix34 mxInvLocal = Matrix34.Invert(mxLocal);
                    // Only the edge direction is transformed. A direction shorter than 0.001 in
                    // this frame leaves the depth at 0.
                    Vector3 testjackride0 = mxLocal.MultNormal(objetRayXyz.Dir);

                    if (testjackride0.Length > 0.001)
                    {
                        double teta = Math.Atan2(testjackride0.y, testjackride0.x);
                        retour = rwe0.WindProperties.EffectWidth_0 / 10 * Math.Abs(Math.Sin(teta));
                    }
                }
            }
            return retour;
        }

        /// <summary>
        /// Calcul de la profondeur de la zone F d'une arête à partir des arêtes voisines de la surface liée
        /// </summary>
        private double CalculateLocalUsingNeighbourEdges(BaseRoofShape brs, BaseRoofSection bis, BaseRoofCrease parentCrease, BaseObjectCollList creases, RayXYZ objetRayXyz, CyRoofEdgeInfo crei, Poly2Ex roofContour, double effectivewith)
        {
            double retour = 0;
            RoofWindZoneElement rwe = GetOtherRoofWindZoneElement(brs, parentCrease, creases, objetRayXyz, crei);
            if (rwe != null)
            {
                BaseRoofCrease parentCrease0 = rwe.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (parentCrease0 == null)
                    return 0;

                BaseRoofSection bisLinked = parentCrease0.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                if (bisLinked == null)
                    return 0;

                BaseObjectCollList zones = parentCrease0.FindChildren(typeof(RoofWindZoneElement), false);
                if (zones != null && zones.Count > 0)
                {
                    RoofWindZoneElement rwe0 = zones[0] as RoofWindZoneElement;
                    // The shared edge is looked up on the neighbouring surface as a type 2 edge at
                    // either end of this edge, within 0.001. It is then followed to its next edge
                    // to form linkedRay.
                    CyRoofEdge linkedEdge = rwe.RoofSurface.FindEdge(2, objetRayXyz.Org, 0.001);
                    if (linkedEdge == null)
                        linkedEdge = rwe.RoofSurface.FindEdge(2, objetRayXyz.End, 0.001);

                    RayXYZ linkedRay = new RayXYZ(true, linkedEdge, linkedEdge.NextEdge);
                    bool ridgeOnOrg = RoofSurface.FindEdge(4, linkedRay.Org, 0.000001) != null;
                    bool ridgeOnEnd = RoofSurface.FindEdge(4, linkedRay.End, 0.000001) != null;
                    // If this surface has a type 4 edge at either end of the linked edge, the full
                    // tenth of the neighbour's EffectWidth_0 is used. Otherwise the depth comes
                    // from the edges next to the linked edge.
                    if (ridgeOnOrg || ridgeOnEnd)
                    {
                        retour = rwe0.WindProperties.EffectWidth_0 / 10;
                    }
                    else
                    {
                        CyRoofEdge edgeOrg = rwe.RoofSurface.FindEdge(linkedEdge, linkedRay.Org, 0.00001);
                        CyRoofEdge edgeEnd = rwe.RoofSurface.FindEdge(linkedEdge, linkedRay.End, 0.00001);
                        double widthOrg = 0;
                        double widthEnd = 0;

                        Line3 axisLinked = bisLinked.SectionProperties.Data.ReferenceEdge;
                        Matrix34 mxLinked = Matrix34.FromTwoPointsInvers(axisLinked.p1, axisLinked.p2);

                        // Each adjacent edge contributes a tenth of EffectWidth_0 scaled by the
                        // absolute cosine of its angle in the linked section's frame, and the
                        // larger of the two values wins. With EffectWidth_0 = 12, edges at 60 and
                        // 0 degrees give 0.6 and 1.2, so the result is 1.2. An adjacent edge that
                        // is missing, has no next edge, or is shorter than 0.001 in that frame
                        // contributes 0.
                        if (edgeOrg != null && edgeOrg.NextEdge != null)
                        {
                            Vector3 dirOrg = edgeOrg.NextEdge - edgeOrg;
                            Vector2 dirOrg2 = new Vector2(mxLinked.MultNormal(dirOrg));
                            if (dirOrg2.Length > 0.001)
                            {
                                double teta = Math.Atan2(dirOrg2.y, dirOrg2.x);
                                widthOrg = rwe0.WindProperties.EffectWidth_0 / 10 * Math.Abs(Math.Cos(teta));
                            }
                        }
                        if (edgeEnd != null && edgeEnd.NextEdge != null)
                        {
                            Vector3 dirEnd = edgeEnd.NextEdge - edgeEnd;
                            Vector2 dirEnd2 = new Vector2(mxLinked.MultNormal(dirEnd));
                            if (dirEnd2.Length > 0.001)
                            {
                                double teta = Math.Atan2(dirEnd2.y, dirEnd2.x);
                                widthEnd = rwe0.WindProperties.EffectWidth_0 / 10 * Math.Abs(Math.Cos(teta));
                            }
                        }
                        retour = Math.Max(widthOrg, widthEnd);
                    }
                }
            }
            return retour;
        }

        /// <summary>
        /// Recherche l'élément de zones de vent de la surface voisine qui partage l'arête
        /// </summary>
        private static RoofWindZoneElement GetOtherRoofWindZoneElement(BaseRoofShape brs, BaseRoofCrease parentCrease, BaseObjectCollList creases, RayXYZ objetRayXyz, CyRoofEdgeInfo crei)
        {
            try
            {
                // The neighbour surface's crease data gives the Guid of the matching
                // BaseRoofCrease. That Guid is looked up in creases, which are collected from the
                // roof shape when the caller passed none.
                IxreTia.Crease neighbourCrease = crei.NeighbourSurface.Crease.CreaseDataReference as IxreTia.Crease;
                if (neighbourCrease == null)
                    return null;

                Guid reference = neighbourCrease.BaseObjectReference;
                if (creases == null)
                    creases = brs.FindChildren(typeof(BaseRoofCrease), true);

                BaseRoofCrease otherCrease = creases.GetByKey(reference) as BaseRoofCrease;
                if (otherCrease == null)
                    return null;

                BaseObjectCollList zones = otherCrease.FindChildren(typeof(RoofWindZoneElement), false);
                Vector3 from = objetRayXyz.Org;
                Vector3 to = objetRayXyz.End;
                // A zone element matches when two consecutive points of its surface equal this
                // edge's ends in reverse order, within 0.001. For this edge running from A to B,
                // that means points[i] = B and points[i+1] = A. The wrap-around index also checks
                // the closing segment, and the first match is returned.
                foreach (RoofWindZoneElement zone in zones)
                {
                    Poly3 surface = zone.RoofSurface;
                    for (int i = 0; i < surface.Points.Count; i++)
                    {
                        int j = (i + 1) % surface.Points.Count;
                        if (from.GetDistanceTo(surface.Points[j]) < 0.001 && to.GetDistanceTo(surface.Points[i]) < 0.001)
                            return zone;
                    }
                }
                return null;
            }
            catch
            {
                // Any failure, such as a missing neighbour surface or a null brs when no creases
                // were given, yields null.
                return null;
            }
        }

        private void CalculateEdgesAreaL(double[] a1, int idx, RayXYZ r, CyRoofEdgeInfo crei, Poly2Ex roofContour, double effectivewith)
        {
            // Zero corner lengths at both ends make CalculateZoneOn3Sides put the whole trimmed
            // strip into the outside list, here the L strips. With no inner list, nothing else is
            // written.
            double delta = 0;
            List<Poly2Ex> splitContour = null;
            CalculateZoneOn3Sides(a1, idx, delta, delta, effectivewith, roofContour, r, RoofSurface, splitContour, edgeZoneArea90_F2);
        }

        private void CalculateEdgesAreaK(double[] a1, int idx, RayXYZ r, CyRoofEdgeInfo crei, Poly2Ex roofContour, double effectivewith)
        {
            // Same as the L case, but the whole strip goes to the K strips.
            double delta = 0;
            List<Poly2Ex> splitContour = null;
            CalculateZoneOn3Sides(a1, idx, delta, delta, effectivewith, roofContour, r, RoofSurface, splitContour, edgeZoneGable_F);
        }

        /// <summary>
        /// Crée le rectangle de découpe au coin formé par deux arêtes
        /// </summary>
        private static Poly2 CreateRectangleBoundingPretty(Line2 line1, double width1, Line2 line2, double width2, double effectivewith, bool fromCorner)
        {
            try
            {
                // The corner is where the two edge lines meet, and the inner corner is where their
                // parallels, offset by each edge's depth, meet. The rectangle is laid along the
                // diagonal between these two points, with width effectivewith. Parallel lines or
                // any exception give an empty polygon.
                Line2 parallel1 = line1.CreateParallel(width1);
                Line2 parallel2 = line2.CreateParallel(width2);
                IntersectionResult corner = line1.Intersection(line2);
                IntersectionResult cornerParallel = parallel1.Intersection(parallel2);
                if (!corner.IsIntersecting)
                    return new Poly2();
                if (!cornerParallel.IsIntersecting)
                    return new Poly2();
                // fromCorner swaps the ends of the diagonal, which reverses its direction. Because
                // the rectangle always lies on the left-hand normal, this puts it on the other
                // side.
                if (fromCorner)
                    return CreateRectangleBoundingPretty(corner.Intersection2, cornerParallel.Intersection2, effectivewith, 0);
                return CreateRectangleBoundingPretty(cornerParallel.Intersection2, corner.Intersection2, effectivewith, 0);
            }
            catch
            {
                return new Poly2();
            }
        }

        /// <summary>
        /// Crée un rectangle le long du segment, prolongé aux deux extrémités
        /// </summary>
        private static Poly2 CreateRectangleBoundingPretty(Vector2 from, Vector2 to, double width, double offset)
        {
            // The rectangle covers the segment lengthened by width at both ends, shifted by offset
            // along the left-hand normal, and extends width toward that normal. For example, from
            // (0,0) to (4,0) with width 1 and offset 0 gives (-1,0), (5,0), (5,1), (-1,1).
            // Segments shorter than 0.00001 give an empty polygon.
            Poly2 rectangle = new Poly2();
            Vector2 dir = to - from;
            double len = dir.Length;
            if (len < 0.00001)
                return rectangle;
            dir *= 1.0 / len;
            Vector2 normal = new Vector2(-dir.y, dir.x);
            from -= dir * width;
            to += dir * width;
            from += normal * offset;
            to += normal * offset;
            rectangle.AddPoint(new Vector2(from));
            rectangle.AddPoint(new Vector2(to));
            rectangle.AddPoint(to + normal * width);
            rectangle.AddPoint(from + normal * width);
            rectangle.Closed = true;
            return rectangle;
        }

        /// <summary>
        /// Edge types fall into two groups, {1, 3, 4} and {2, 6, 7, 8}. The result is false only
        /// when the two edges belong to different groups: a type 4 edge next to a type 2 edge gives
        /// false, a type 3 next to a type 1 gives true, and any unlisted type gives true.
        /// </summary>
        private static bool CheckRightEdge(CyRoofEdge mainEdge, CyRoofEdge orih)
        {
            bool retour = true;

            switch (mainEdge.Info.TypeID)
            {
                case 1:
                case 3:
                case 4:
                    switch (orih.Info.TypeID)
                    {
                        case 2:
                        case 6:
                        case 7:
                        case 8:
                            retour = false;
                            break;
                    }
                    break;
                case 2:
                case 6:
                case 7:
                case 8:
                    switch (orih.Info.TypeID)
                    {
                        case 1:
                        case 3:
                        case 4:
                            retour = false;
                            break;
                    }
                    break;
            }
            return retour;
        }

        private static void CalculateZoneOn3Sides(double[] a1, int idx, double width, Poly2Ex roofContour, RayXYZ r, CyRoofSurface surfacePoly, List<Poly2Ex> lst, List<Poly2Ex> lstOutOfPlit)
        {
            // The stored depth is a tenth of an effective width, so multiplying by 10 and dividing
            // by 4 gives a quarter of that width at both ends; a depth of 1.2 gives corner lengths
            // of 3.
            double delta1 = a1[idx]*10.0/4.0;
            CalculateZoneOn3Sides(a1, idx, delta1, delta1, width, roofContour, r, surfacePoly, lst, lstOutOfPlit);
        }

        /// <summary>
        /// Builds the strip along one edge and splits it. A rectangle reaching from just outside
        /// the edge to depth inside it, extended by effectivewith past both ends, is intersected
        /// with the roof outline. It is then trimmed at corners where an adjacent edge of the same
        /// group meets at an angle, and finally cut by a window that leaves delta and delta1 off
        /// the ends. Pieces inside the window go to lstSplitContour and the rest to
        /// lstSplitContourOutOfSplit; a null list is skipped.
        /// </summary>
        private static void CalculateZoneOn3Sides(double[] a1, int idx, double delta, double delta1, double effectivewith, Poly2Ex roofContour, RayXYZ r, CyRoofSurface roofSurface, List<Poly2Ex> lstSplitContour, List<Poly2Ex> lstSplitContourOutOfSplit)
        {
            //projection de la courbe de p1 à p2 
            Poly2 mainRoofContour = new Poly2(roofSurface);
            CyRoofEdge mainEdge = r.Tag as CyRoofEdge;

            // Only the plan components of the edge are used, so an edge that is vertical or
            // shorter than 0.00001 in plan produces nothing.
            Vector2 dirj = new Vector2(r.Dir.x, r.Dir.y);
            double len = dirj.Length;
            if (len < 0.00001)
                return;
            dirj *= 1.0 / len;
            // dirrelus is the left-hand normal in plan, and the strip is built on that side of the
            // edge.
            Vector2 dirrelus = new Vector2(-dirj.y, dirj.x);
            Vector2 decaotjackridge = dirj * effectivewith;
            // points d'alignement avec la ligne de crête et la hauteur de mur
            Vector2 p1 = new Vector2(r.Org.x, r.Org.y) - decaotjackridge;
            Vector2 p2 = new Vector2(r.Org.x + r.Dir.x, r.Org.y + r.Dir.y) + decaotjackridge;
            double depth = a1[idx];

            //calcul de la forme des zones f special
            var zonef = new Poly2();
            // The strip starts 0.01 on the far side of the edge, so the edge itself lies inside
            // the strip rather than on its border.
            zonef.AddPoint(p1 - dirrelus * 0.01);
            zonef.AddPoint(p2 - dirrelus * 0.01);
            zonef.AddPoint(p2 + dirrelus * depth);
            zonef.AddPoint(p1 + dirrelus * depth);
            zonef.Closed = true;

            var splitContour = new Poly2ExList();

            // Clipping against the surface outline can return several pieces. In that case only
            // the first piece with a segment equal to this edge, in either direction, is kept; if
            // no piece has one, nothing is kept.
            Poly2List roofClipped = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection, mainRoofContour, zonef);
            if (roofClipped != null && roofClipped.Count > 0)
            {
                Vector2 jacklinefrom = new Vector2(r.Org.x, r.Org.y);
                Vector2 jacklineto = new Vector2(r.Org.x + r.Dir.x, r.Org.y + r.Dir.y);
                if (roofClipped.Count > 1)
                {
                    Poly2 closest = null;
                    foreach (Poly2 po2 in roofClipped)
                    {
                        for (int i = 0; i < po2.Points.Count; i++)
                        {
                            int j = (i + 1) % po2.Points.Count;
                            if (jacklinefrom.NearEqual(po2.Points[i]) && jacklineto.NearEqual(po2.Points[j]) ||
                                jacklinefrom.NearEqual(po2.Points[j]) && jacklineto.NearEqual(po2.Points[i]))
                            {
                                closest = po2;
                                break;
                            }
                        }
                        if (closest != null)
                            break;
                    }

                    roofClipped = new Poly2List();
                    if (closest != null)
                        roofClipped.Add(closest);
                }

                foreach (Poly2 roofRblock in roofClipped)
                {
                    // The start of the strip is trimmed when the edge meeting this edge's origin
                    // is in the same group and its start point lies more than 0.0001 off this
                    // edge's line; a collinear neighbour needs no trimming. The neighbour's depth
                    // and this edge's depth are read from a1 at their point indices.
                    CyRoofEdge orih = roofSurface.FindEdge(r.Tag as CyRoofEdge, r.Org, 0.00001);
                    if (orih != null)
                    {
                        //jackridge dIstance isn't 0 its mean that we have to clip one side on other side
                        if (CheckRightEdge(mainEdge, orih))
                        {
                            Line2 jackLine = new Line2(jacklinefrom, jacklineto);
                            Vector2 point1 = new Vector2(orih.x, orih.y);
                            double distance = jackLine.GetDistanceTo(point1);
                            if (distance < -0.0001 || distance > 0.0001)
                            {
                                Line2 lineOrth = new Line2(point1, jacklinefrom);
                                int rank = ((Poly3)roofSurface).Points.IndexOf(orih);
                                double width_0 = a1[rank];

                                CyRoofEdge jrLE = r.Tag as CyRoofEdge;
                                int rankMain = ((Poly3)roofSurface).Points.IndexOf(jrLE);
                                double widthMain = a1[rankMain];

                                // The corner rectangle is subtracted, and the piece is replaced
                                // only when the difference is exactly one polygon, so a cut that
                                // would split or erase the piece is ignored.
                                Poly2 jk = CreateRectangleBoundingPretty(lineOrth, width_0, jackLine, widthMain, effectivewith, false);
                                Poly2List lp = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, roofRblock, jk);
                                if (lp != null && lp.Count == 1)
                                {
                                    roofRblock.CopyValuesFrom(lp[0]);
                                    roofRblock.RemoveDuplicates();
                                }
                            }
                        }
                    }
                    // The end is handled the same way, using the edge found at this edge's end and
                    // the point after it. The rectangle is built with fromCorner set to true
                    // because the roles of the two lines are swapped.
                    CyRoofEdge orih1 = roofSurface.FindEdge(r.Tag as CyRoofEdge, r.End, 0.00001);
                    CyRoofEdge orih2 = null;
                    if (orih1 != null)
                        orih2 = orih1.NextEdge;
                    if (orih2 != null)
                    {
                        if (CheckRightEdge(mainEdge, orih1))
                        {
                            Line2 jackLine1 = new Line2(jacklinefrom, jacklineto);
                            Vector2 point2 = new Vector2(orih2.x, orih2.y);
                            double distance1 = jackLine1.GetDistanceTo(point2);
                            if (distance1 < -0.0001 || distance1 > 0.0001)
                            {
                                CyRoofEdge mainRidge = r.Tag as CyRoofEdge;
                                int rank12 = ((Poly3)roofSurface).Points.IndexOf(mainRidge);
                                double width_01z = a1[rank12];

                                Line2 lineOrth1 = new Line2(jacklineto, point2);
                                int rank1 = ((Poly3)roofSurface).Points.IndexOf(orih1);
                                double width_01 = a1[rank1];

                                Poly2 clipPass = CreateRectangleBoundingPretty(jackLine1, width_01z, lineOrth1, width_01, effectivewith, true);
                                Poly2List roofClippedBlock = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, roofRblock, clipPass);
                                if (roofClippedBlock != null && roofClippedBlock.Count == 1)
                                {
                                    roofRblock.CopyValuesFrom(roofClippedBlock[0]);
                                    roofRblock.RemoveDuplicates();
                                }
                            }
                        }
                    }

                    var lisMine = roofRblock.Clone() as Poly2;
                    var lisAdd = new Poly2Ex(lisMine);
                    splitContour.Add(lisAdd);
                }
            }

            // Example: an edge 10 long with corner lengths of 3 and 3 leaves a window of 4. If the
            // ends would meet or overlap (a window under 0.001), or both lengths are zero, no
            // window is cut and every piece goes to the outside list.
            double activeDelt = len - delta - delta1;
            if (activeDelt < 0.001 || (delta < 0.0001 && delta1 < 0.0001))
            {
                if (lstSplitContourOutOfSplit != null)
                {
                    foreach (Poly2Ex padd in splitContour)
                    {
                        lstSplitContourOutOfSplit.Add(padd);
                    }
                }
                return;
            }

            //I have applied normal F shape
            if (delta < 0.0001)
                delta = -effectivewith;
            // A zero corner length at either end pushes that side of the window effectivewith
            // beyond the edge end, so that end gets no outside piece. With delta = 0 and delta1 =
            // 3, the window runs from effectivewith before the origin to 3 short of the end.
            if (delta1 < 0.0001)
                delta1 = -effectivewith;

            p1 = new Vector2(r.Org.x, r.Org.y, 0.0) + (dirj * delta);
            p2 = new Vector2(r.Org.x + r.Dir.x, r.Org.y + r.Dir.y, 0.0) - (dirj * delta1);

            zonef = new Poly2();
            // The window reaches 0.02 outside the edge and depth + 1 inward, beyond the strip's
            // 0.01 and depth, so it cuts the strip only across its length, at the two ends of the
            // window.
            zonef.AddPoint(p1 - dirrelus * 0.02);
            zonef.AddPoint(p2 - dirrelus * 0.02);
            zonef.AddPoint(p2 + dirrelus * (depth + 1.0));
            zonef.AddPoint(p1 + dirrelus * (depth + 1.0));
            zonef.Closed = true;
            foreach (Poly2Ex po2ex in splitContour)
            {
                if (lstSplitContour != null)
                {
                    // The intersection with the window is the middle part of the strip.
                    Poly2Ex results = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersection,
                                                                         po2ex, new Poly2Ex(zonef));
                    if (results != null && results.Contours.Count > 0)
                    {
                        results.RemoveUnnecessaryPoints();
                        lstSplitContour.Add(results);
                    }
                }
                if (lstSplitContourOutOfSplit != null)
                {
                    // The difference holds the end parts of the strip.
                    Poly2Ex resultOut = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, po2ex, new Poly2Ex(zonef));
                    if (resultOut != null && resultOut.Contours.Count > 0)
                    {
                        resultOut.RemoveUnnecessaryPoints();
                        lstSplitContourOutOfSplit.Add(resultOut);
                    }
                }
            }
        }

        private static Poly3Ex ProjectVerticalWidthPlanePoly(PlanePN onPlane, Poly2Ex subProj_RoofProj_Plan)
        {
            // Lifts each contour of the plan shape onto the plane, keeping the contours in their
            // order.
            var retour = new Poly3Ex();
            foreach (Poly2 po2 in subProj_RoofProj_Plan.Contours)
            {
                retour.AddContour(ProjectVerticalWidthPlane(onPlane, po2));
            }
            return retour;
        }

        /// <summary>
        /// Fonction de projection verticale pour localiser un point en 3D avec un point en 2D
        /// </summary>
        /// <param name="onPlane"></param>
        /// <param name="subProj_RoofProj_Plan"></param>
        /// <returns>Retourne un point 3D</returns>
        private static Poly3 ProjectVerticalWidthPlane(PlanePN onPlane, Poly2 subProj_RoofProj_Plan)
        {
            // Each plan point is moved vertically onto the plane through
            // Vector3.PiercingVertialWidthPlane, so the result keeps the plan outline of the
            // input.
            var retour = new Poly3();
            foreach (Vector2 v2 in subProj_RoofProj_Plan.Points)
            {
                Vector3 projectPoint = Vector3.PiercingVertialWidthPlane(new Vector3(v2), onPlane.Point, onPlane.Normal);
                retour.Points.Add(projectPoint);
            }
            return retour;
        }

        /// <summary>
        /// Turns the plan strips into the final 3D zone meshes. It must run after FindWindZone,
        /// whose strips it consumes and then empties, and v shifts the projection plane along the
        /// frame's local z axis.
        /// </summary>
        internal void CalcZonesPolyton(double v)
        {
            try
            {
                clearResult1();

                // The frame comes from the surface's crease when it has one, and otherwise from
                // the parent section's reference edge. A missing section throws, and the catch
                // then leaves the zones empty.
                Matrix34 bijan = null;
                if (RoofSurface.Crease != null)
                {
                    bijan = RoofSurface.Crease.ComputeMatrix();
                    bijan *= Matrix34.Translation(0, 0, v);
                }
                else
                {
                    BaseRoofSection bis = FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                    Line3 axis = bis.SectionProperties.Data.ReferenceEdge;
                    bijan = Matrix34.FromTwoPoints(axis.p1, axis.p2);
                    bijan *= Matrix34.Translation(0, 0, v);
                }
                //plane to project the parallel poly2 to 2d plane
                PlanePN ebi = new PlanePN(bijan.Origin, bijan.MultNormalNotNormalize(new Vector3(0, 0, 1)));
                PlanePN upperRoof = ebi;
                // Correction on plane matched to roof pitch if roof is a rung.
                if (RoofSurface.IsRung)
                {
                    // For a rung surface, the normal is replaced by the surface polygon's own
                    // normal when that normal is non-degenerate, while the point on the plane
                    // stays the frame origin.
                    Plane plll;
                    plll = ((Poly3)RoofSurface).GetPolygonPlane();
                    if (plll != null && (plll.Normal.Length > 0.0001))
                    {
                        upperRoof.Normal.CopyValuesFrom(plll.Normal);
                    }
                }

                // Strategy "Polyton and visual surface".
                var vssdp = new VisibleSurfaceDetectionCpp();
                // Each strip list gets a distinct id and carries the zone mesh it ends up in; that
                // mesh comes back as ParentObject on each visible piece.
                var idWinterSide = -10.0;
                var idWinterBack = -9.0;
                var idGable = -8.0;
                var idCircle = -7.0;

                vssdp.AddFace(edgeZoneArea0_F1, idWinterSide, areaF);
                vssdp.AddFace(edgeZoneArea90_F1, idWinterBack, areaG);
                vssdp.AddFace(edgeZoneGable_F, idCircle, areaK);
                vssdp.AddFace(edgeZoneArea90_F2, idGable, areaL);

                // This call runs after the AddFace calls and before Compute; moving it above them
                // would hand the detector empty lists.
                clearResult2();
                List<VisibleSurface> vsResult = vssdp.Compute();

                // Pieces whose parent is not a Poly3ExList, or that have no contours, are skipped.
                // The rest are projected onto the plane and appended to their zone mesh.
                foreach (VisibleSurface visu in vsResult)
                {
                    //get back mesh 
                    var vvn = visu.ParentObject as Poly3ExList;
                    if (vvn != null && visu.Conturs.ContourCount > 0)
                    {
                        var uio = new Poly2Ex(visu.Conturs);
                        vvn.Add(ProjectVerticalWidthPlanePoly(upperRoof, uio));
                    }
                }
            }
            catch
            {
                clearResult1();
            }

        }

        internal Solid CreateSolidFace(Poly3 plane, Color color, int face)
        {
            try
            {
                // A polygon with fewer than three points yields no solid. Otherwise the polygon
                // and a reversed copy form two faces with opposite winding, giving a
                // zero-thickness solid, and the colour is kept in Tag for GetVisualizationObject.
                if (plane.Points.Count < 3)
                    return null;
                var sls = new Solid();
                var planes = new Poly3List();
                AECRoofElement.AddFacePoly(planes, plane);
                var ebi = new Poly3(plane);
                ebi.Points.Reverse();
                AECRoofElement.AddFacePoly(planes, ebi);

                sls.Construct(planes, face);
                sls.Tag = color;
                sls.TextureMatrixInverted = null;
                return sls;
            }
            catch
            {
                return null;
            }
        }

        internal List<Solid> CreateSolidFace(Poly3Ex po, Color color, int face)
        {
            List<Solid> retour = new List<Solid>();
            // Hole contours are skipped, so holes produce no solid of their own, and contours that
            // fail or are degenerate are dropped.
            for (int i = 0; i < po.ContourCount; i++)
            {
                if (po.ContourIsHole(i))
                    continue;
                var sl = CreateSolidFace(po.Contours[i], color, face);
                if (sl != null)
                    retour.Add(sl);
            }
            return retour;
        }

        internal void CreateSolidFace(Poly3ExList plsArea, Color color, int face)
        {
            // Appends to the element's solids without clearing them; ConstructSolidGeometry does
            // the clearing first.
            foreach (Poly3Ex po in plsArea)
            {
                List<Solid> sol = CreateSolidFace(po, color, face);
                foreach (Solid s in sol)
                {
                    solids.Add(s);
                }
            }
        }

        /// <inheritdoc />
        public override void ConstructSolidGeometry()
        {
            try
            {
                // The old scene node is disposed first because GetVisualizationObject builds a
                // node only while visualizationObject is null.
                if (visualizationObject != null)
                    DisposeVisualizationObject(false);
                solids.Clear();
                // Each zone gets its own face index, which is passed to Solid.Construct; L uses 3
                // and K uses 4.
                const int faceRunWinterSide = 0;
                const int faceRunWinterBack = 1;
                const int faceRunGable = 2;
                const int faceRunJack = 3;
                const int faceRunAcute = 4;

                // Solids are built in the order F, G, H, K, L, each tagged with its zone colour.
                CreateSolidFace(areaF, colorAreaF, faceRunWinterSide);
                CreateSolidFace(areaG, colorAreaG, faceRunWinterBack);
                CreateSolidFace(areaH, colorAreaH, faceRunGable);
                CreateSolidFace(areaK, colorAreaK, faceRunAcute);
                CreateSolidFace(areaL, colorAreaL, faceRunJack);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Create visu materials for RoofWindZone Element.
        /// </summary>
        public void CreateVisuMaterials()
        {
            // Reads the materials from WindProperties and refills visualizationMaterials. Without
            // wind properties, the existing materials are left as they are.
            RoofWindZoneProperties extru = WindProperties;
            if (extru == null)
                return;

            visualizationMaterials.Clear();
            extru.Materials.CloneOrInstantiateVisuMaterials();
            extru.Materials.ResetVisuMaterialIndices();
            extru.Materials.UpdateVisuMaterials(visualizationMaterials);
        }

        /// <summary>
        /// Erstellt die Visualiserung
        /// </summary>
        public override ISceneNode GetVisualizationObject()
        {
            if (visualizationObject == null && solids != null)
            {
                // The group is built once and cached in visualizationObject, and Selectable and
                // LockDispose are set only after all children have been added.
                var tmp = SceneManager.CreateGroupNode();
                tmp.GUID = ObjectGuid;
                foreach (Solid sol in Solids)
                {
                    try
                    {
                        // The colour comes from the solid's Tag set by CreateSolidFace. A solid
                        // without a Color tag throws and is skipped by the per-solid catch.
                        Color color = (Color) sol.Tag;
                        // With fewer than two visualization materials, default materials are
                        // created on the properties when those also have fewer than two, and the
                        // visualization list is then rebuilt.
                        if (visualizationMaterials.Count < 2)
                        {
                            if (WindProperties.Materials.Count < 2)
                                WindProperties.CreateDefaultMaterials();
                            CreateVisuMaterials();
                        }

                        var sceneNode = sol.VisualizationObject(VisualizationMaterials);

                        if (sceneNode.Material != null)
                        {
                            // The tag colour overrides the material. Its bytes become values from
                            // 0 to 1, so (255, 90, 0) gives (1.0, about 0.353, 0); the texture is
                            // removed and transparency is set to 0.
                            double rodke = (double) (color.R) / 255;
                            double gnike = (double) (color.G) / 255;
                            double brodke = (double) (color.B) / 255;
                            sceneNode.Material.BaseColor = new Color4(rodke, gnike, brodke);
                            sceneNode.Material.BaseTexture = null;
                            sceneNode.Material.Transparency = 0;
                        }
                        tmp.AddChild(sceneNode);
                    }
                    catch
                    {
                    }
                }
                visualizationObject = tmp;
                tmp.Selectable = true;
                tmp.LockDispose = true;
            }
            return visualizationObject;
        }

        internal CyRoofSurface GetInsulationPolyRoof(BaseRoofShape brs, CyRoofSurface cyRS, Matrix34 mx)
        {
            CyRoofSurface retour = null;
            if (cyRS == null)
                return null;
            // The surface is cloned through AECRoofSurface.SurfacePolyCloneFrom with a transform
            // that combines a translation to the shape's level Z with mx, and the clone is tagged
            // with this element. A null surface gives null.
            Matrix34 release = Matrix34.Translation(0, 0, brs.GetLevelZ());
            release *= mx;                // We use already the shape Tapered position
            retour = (AECRoofSurface.SurfacePolyCloneFrom(cyRS, release));
            retour.Tag = this;
            return retour;
        }

        /// <summary>
        /// Update habillage after recontruct references.
        /// </summary>
        public override void OnReconstructReferences()
        {
            // Materials are rebuilt once references are restored, and any failure is ignored so
            // reconstruction carries on.
            base.OnReconstructReferences();
            try
            {
                CreateVisuMaterials();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Propage les Delegates à tous les élements AEC de l'arbre, à l'aide de ce DA
        /// </summary>
        /// <param name="reason"></param>
        public override void InitDelegates(TreeMutationReason reason)
        {
            // Delegates are installed with the roof as root when
            // BaseRoofShape.InitDelegatesWithRoofAsRoot reports success; only when it does not
            // does the element install its own.
            if (!BaseRoofShape.InitDelegatesWithRoofAsRoot(true, this, reason))
            {
                //Si l'objet est inséré seul, on declenche l'installation de ses delegates
                base.InitDelegates(reason);
            }
        }

        /// <inheritdoc />
        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            base.OnBaseObjectNotification(eventArgs);
        }

        /// <inheritdoc />
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            base.UpdateModified(eventArgs);
        }

        /// <inheritdoc />
        public override void UpdateBough(AECElement treeElement, Document.UndoMode undoMode)
        {
            base.UpdateBough(treeElement, undoMode);
        }

        /// <summary>
        /// Insert element
        /// </summary>
        /// <param name="viewMan">View manager.</param>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            base.Insert2DRep(viewMan);

            // A fill alpha of 125 out of 255 makes zone fills roughly half transparent in plan,
            // while outlines use the opaque zone colour. The F, G, L and K lists are drawn here;
            // areaH is not.
            int alpha = 125;

            if (areaF != null)
            {
                var lp = new LineProperties();
                lp.LineStyle = LineStyle.Solid;
                lp.LineColor = colorAreaF;

                var fp = new FillProperties();
                fp.FillStyle = FillStyle.Solid;
                fp.FillColor = System.Drawing.Color.FromArgb(alpha, colorAreaF);

                // Each zone polygon is inserted as a selectable, groupable and modifiable 2D
                // object owned by this element.
                foreach (Poly3Ex ehi in areaF)
                {
                    viewMan.InsertPoly3Ex(this, ehi, lp, fp, V2DObjectBehaviorFlags.Selectable
                                                             | V2DObjectBehaviorFlags.Groupable
                                                             | V2DObjectBehaviorFlags.Modifiable);
                }
            }

            if (areaG != null)
            {
                var lp = new LineProperties();
                lp.LineStyle = LineStyle.Solid;
                lp.LineColor = colorAreaG;

                var fp = new FillProperties();
                fp.FillStyle = FillStyle.Solid;
                fp.FillColor = System.Drawing.Color.FromArgb(alpha, colorAreaG);

                foreach (Poly3Ex ehi in areaG)
                {
                    viewMan.InsertPoly3Ex(this, ehi, lp, fp, V2DObjectBehaviorFlags.Selectable
                                                             | V2DObjectBehaviorFlags.Groupable
                                                             | V2DObjectBehaviorFlags.Modifiable);
                }
            }

            if (areaL != null)
            {
                var lp = new LineProperties();
                lp.LineStyle = LineStyle.Solid;
                lp.LineColor = colorAreaL;

                var fp = new FillProperties();
                fp.FillStyle = FillStyle.Solid;
                fp.FillColor = System.Drawing.Color.FromArgb(alpha, colorAreaL);

                foreach (Poly3Ex ehi in areaL)
                {
                    viewMan.InsertPoly3Ex(this, ehi, lp, fp, V2DObjectBehaviorFlags.Selectable
                                                             | V2DObjectBehaviorFlags.Groupable
                                                             | V2DObjectBehaviorFlags.Modifiable);
                }
            }

            if (areaK != null)
            {
                var lp = new LineProperties();
                lp.LineStyle = LineStyle.Solid;
                lp.LineColor = colorAreaK;

                var fp = new FillProperties();
                fp.FillStyle = FillStyle.Solid;
                fp.FillColor = System.Drawing.Color.FromArgb(alpha, colorAreaK);

                foreach (Poly3Ex ehi in areaK)
                {
                    viewMan.InsertPoly3Ex(this, ehi, lp, fp, V2DObjectBehaviorFlags.Selectable
                                                             | V2DObjectBehaviorFlags.Groupable
                                                             | V2DObjectBehaviorFlags.Modifiable);
                }
            }
        }

        /// <inheritdoc />
        public override void Insert3DRep(ViewMan3D viewMan)
        {
            base.Insert3DRep(viewMan);
        }

        /// <summary>
        /// Propriétés des zones de vent.
        /// </summary>
        public RoofWindZoneProperties WindProperties
        {
            get
            {
                // Returns the first RoofWindZoneProperties among objectProps, or null when there
                // is none, so callers that dereference it need that entry to be present.
                foreach (object post in objectProps)
                    if (post is RoofWindZoneProperties)
                        return post as RoofWindZoneProperties;
                return null;
            }
        }
    }
}
