/*
 * Builds a list of finish areas for every roof in RoofCollection and every dormer found under each
 * roof, and can show that list in a preview dialog. Each entry has three kinds of area: the raw
 * roof polygons (cladding), the parts of each roof surface inside a set of 2D contours (living),
 * and the parts outside them (outer). The contours are the story outline, or a dormer's base
 * polygon reduced to 2D. Each roof surface is flattened to XY and clipped in 2D. The pieces are
 * then turned back into 3D points on the surface's plane, and the surface's holes are clipped the
 * same way and attached with an index tag. The static DrawIt and DrawElements methods draw 2D
 * polygons into a bitmap of a given size, and the remaining members connect the data to the dialog
 * framework.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using Brivelin.CyVisu;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Collections;

namespace FenviVan.MelvaTix.IxreTia
{
    [Serializable]
    public class RoofSurfaceListData : ReportData
    {
        #region class variables
        /// <summary>
        /// The roofs that are listed, walked in this order by CreateRoofSurfaceList, so "Roof n"
        /// numbering follows the collection order.
        /// </summary>
        BaseObjectCollList m_RoofCollection = new BaseObjectCollList();
        BaseObjectCollList m_StoryCollection = new BaseObjectCollList();
        #endregion

        public RoofSurfaceListData() { }
        /// <summary>
        /// Takes over the source's roof collection by assignment only; the story collection keeps
        /// its new empty list, and the implicit base() call copies no base state.
        /// </summary>
        public RoofSurfaceListData(RoofSurfaceListData source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source", "Trying to initialize a 'TimberListData' object using a null reference.");
            }
            m_RoofCollection = source.m_RoofCollection;
        }
        /// <summary>
        /// Nothing is read from info beyond the base call, so both collections come back as the
        /// empty lists from their initializers.
        /// </summary>
        protected RoofSurfaceListData(SerializationInfo info, StreamingContext context) : base(info, context) { }

        /// <summary>
        /// Returns true after every entry is built and, when preview is set, after the modal dialog
        /// closes; any exception is logged with its stack trace and gives false.
        /// </summary>
        public bool CreateRoofSurfaceList(bool preview) 
        {
            try
            {
                // Each roof's entry is followed directly by its dormers, e.g. Roof 1, Dormer 1,
                // Dormer 2, Roof 2, Dormer 1.
                System.Collections.ArrayList roofInfoAry = new System.Collections.ArrayList();
                int roofIndex = 1;
                foreach (BaseRoofShape roof in this.m_RoofCollection)
                {
                    RoofInfo roofInfo = new RoofInfo(ResourceHelper.GetString("strRoof") + " " + roofIndex.ToString(), roof.ParentStory.DialogTitle, false);
                    // Inside these contours a surface counts as living area and outside them as
                    // outer area; the same contours are used for this roof's dormers unless a
                    // dormer has a base polygon.
                    Poly2List outerContours = roof.ParentStory.GetOutlineContours();
                    roofInfo.claddings = GetMakings(roof, outerContours, eFinishRoofSurfaceTyp.claddingArea);
                    roofInfo.livingAreas = GetMakings(roof, outerContours, eFinishRoofSurfaceTyp.livingArea);
                    roofInfo.outerAreas = GetMakings(roof, outerContours, eFinishRoofSurfaceTyp.outsideArea);
                    roofInfoAry.Add(roofInfo);

                    BaseObjectCollList dormerObjCollection = roof.FindChildren(typeof(BaseDormerShape), true);
                    // Dormer numbering restarts at 1 for every roof.
                    int dormerIndex = 1;
                    foreach (BaseDormerShape dormer in dormerObjCollection)
                    {
                        RoofInfo dormerInfo = new RoofInfo(ResourceHelper.GetString("strDormer") + " " + dormerIndex.ToString(), dormer.ParentStory.DialogTitle, true);
                        // A dormer with a base polygon is cut against that polygon instead of the
                        // story outline.
                        Poly2List dormerContours = outerContours;
                        Poly3List dormerBasePolys3 = dormer.GetBasePolygon(dormer.Roof, 0);
                        if (dormerBasePolys3 != null)
                        {           
                            Poly2List dormerBasePolys2 = new Poly2List();
                            foreach (Poly3 p3 in dormerBasePolys3)
                            {
                                // Each 3D base polygon is reduced to 2D by the Poly2(Poly3)
                                // constructor. A non-null but empty result still replaces the
                                // contours, and with no contours both the living and the outer
                                // areas come out empty.
                                dormerBasePolys2.Add(new Poly2(p3));
                            }
                            dormerContours = dormerBasePolys2;
                        }

                        dormerInfo.claddings = GetMakings(dormer, dormerContours, eFinishRoofSurfaceTyp.claddingArea);
                        dormerInfo.livingAreas = GetMakings(dormer, dormerContours, eFinishRoofSurfaceTyp.livingArea);
                        dormerInfo.outerAreas = GetMakings(dormer, dormerContours, eFinishRoofSurfaceTyp.outsideArea);
                        // The dormer is linked to its roof only through the generated display
                        // name.
                        dormerInfo.parentName = roofInfo.roofName;
                        roofInfoAry.Add(dormerInfo);

                        dormerIndex++;
                    }

                    roofIndex++;
                }

                if (preview)
                {
                    // The using block disposes the dialog once ShowDialog returns.
                    using(RoofSurfaceListPreviewDlg dlg = new RoofSurfaceListPreviewDlg(roofInfoAry))
                    {
                        dlg.ShowDialog();
                    }
                }
                

                return true;
            }
            catch(Exception ex ) 
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Fatal);
                return false; 
            }
        }

        /// <summary>
        /// Clips one flattened roof outline against the contours. livingArea takes the intersection
        /// and outsideArea takes the difference (outline minus contours); any other type,
        /// claddingArea included, returns an empty list. Example: for a 10×10 outline whose left
        /// half is covered by a contour, living gives the left 5×10 part and outer gives the right
        /// 5×10 part.
        /// </summary>
        internal Poly2List SearchPolysOnRoofArea(eFinishRoofSurfaceTyp areaType, Poly2 roofPolygon, Poly2List partialPolygons)
        {
            Poly2List foundPolys = new Poly2List();
            // Only the case where both inputs are null returns early. If just one is null, the
            // access below throws, and the exception is caught, logged and turned into an empty
            // result.
            if (roofPolygon == null && partialPolygons == null)
            {
                return foundPolys;
            }

            try
            {
                switch (areaType)
                {
                    case eFinishRoofSurfaceTyp.livingArea:  // 居住面
                        // An outline without points or an empty contour list yields nothing; a
                        // null result from Clip is likewise treated as nothing found.
                        if (roofPolygon.PointCount > 0 && partialPolygons.Count > 0)
                        {
                            Poly2List livingAreaContours = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersect, new Poly2Ex(roofPolygon), partialPolygons);
                            if (livingAreaContours != null)
                            {
                                foundPolys.AddRange(livingAreaContours);
                            }
                        }
                        break;
                    case eFinishRoofSurfaceTyp.outsideArea:         // 外被面
                        if (roofPolygon.PointCount > 0 && partialPolygons.Count > 0)
                        {
                            Poly2List outerAreaContours = Poly2Clipper.Clip(Poly2Clipper.OperationType.Diffrence, new Poly2Ex(roofPolygon), partialPolygons);
                            if (outerAreaContours != null)
                            {
                                foundPolys.AddRange(outerAreaContours);
                            }
                        }
                        break;
                }

                return foundPolys;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Fatal);
                return foundPolys;
            }
        }
        
        // 断面の座標を得る
        internal Poly3List CuttingFromOuterArea(Poly2List outerAreaLst, CyRoofSurface roofSurface)
        {
            // Returns the outer parts of one roof surface as new 3D surfaces on that surface's
            // plane, each carrying the roof surface's holes clipped to it. Returns an empty list
            // if no part survives the size check, and null if anything throws.
            try
            {
                Poly3List polys3s = new Poly3List();
                Matrix34 matrix = roofSurface.Crease.ComputeMatrix();
                // The plane goes through the crease matrix origin, with the matrix's transformed Z
                // axis (not normalized) as its normal. Every 2D vertex below is passed with this
                // point and normal through PiercingVertialWidthPlane to get its 3D coordinates.
                PlanePN cuttingPlane = new PlanePN(matrix.Origin, matrix.MultNormalNotNormalize(new Vector3(0, 0, 1.0f)));

                // ConvertToPoly2 drops z, so all clipping happens in plan view.
                Poly2 roofOutline = RoofSurfaceListData.ConvertToPoly2(roofSurface);
                Poly2List outerAreas = SearchPolysOnRoofArea(eFinishRoofSurfaceTyp.outsideArea, roofOutline, outerAreaLst);
                foreach (Poly2 polygon in outerAreas)
                {
                    CyRoofSurface polySurface = new CyRoofSurface();
                    foreach (Vector2 pt in polygon.Points)
                    {
                        Vector3 p3 = Vector3.PiercingVertialWidthPlane(new Vector3(pt), cuttingPlane.Point, cuttingPlane.Normal);
                        // Every new edge gets a CyRoofEdgeInfo built from the original roof
                        // surface.
                        polySurface.Points.Add(new CyRoofEdge(p3.x, p3.y, p3.z, new CyRoofEdgeInfo(roofSurface)));
                    }

                    // Holes with fewer than three points after flattening are skipped. Each
                    // remaining hole is intersected with the current outer polygon, and only the
                    // overlapping parts become holes of the new surface.
                    if (roofSurface.Holes != null)
                    {
                        Poly2List holePolygons = new Poly2List();
                        foreach (Poly3 h3 in roofSurface.Holes)
                        {
                            CyRoofSurface holeSurface = (CyRoofSurface)h3;
                            Poly2 h2 = RoofSurfaceListData.ConvertToPoly2(holeSurface); // ConvertToPoly2
                            if (h2 != null && h2.Points.Count > 2)
                            {
                                holePolygons.Add(h2);
                            }
                        }

                        // PolyIndex counts positions in holePolygons and also advances when a clip
                        // returns null. Example: for holes A, B, C where B's clip is null, A's
                        // parts get tag 0 and C's parts get tag 2.
                        int PolyIndex = 0;
                        foreach (Poly2 h2 in holePolygons)
                        {
                            Poly2List partialPolygsons = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersect, polygon, h2);
                            if (partialPolygsons == null)
                            {
                                PolyIndex++;
                                continue;
                            }

                            foreach (Poly2 partialPolygon in partialPolygsons)
                            {
                                // Each clipped part of one hole becomes a hole of its own; all
                                // parts carry the same index.
                                CyRoofSurface partialSurface = new CyRoofSurface();
                                foreach (Vector2 pt in partialPolygon.Points)
                                {
                                    Vector3 p3 = Vector3.PiercingVertialWidthPlane(new Vector3(pt), cuttingPlane.Point, cuttingPlane.Normal);
                                    partialSurface.Points.Add(new CyRoofEdge(p3.x, p3.y, p3.z, new CyRoofEdgeInfo(roofSurface)));
                                }

                                // Parts with fewer than three points or an area of 0.0001 or less
                                // are dropped. All parts of one hole carry that hole's index on
                                // their first vertex.
                                if (partialSurface != null && partialSurface.PointCount > 2 && partialSurface.Area > 0.0001)
                                {
                                    partialSurface[0].Tag = PolyIndex;
                                    polySurface.AddHole(partialSurface);
                                }
                            }
                            PolyIndex++;
                        }
                    }
                    // The same threshold applies to the outer polygon; if it is dropped, the holes
                    // already attached to it go with it.
                    if (polySurface != null && polySurface.PointCount > 2 && polySurface.Area > 0.0001)
                    {
                        polys3s.Add(polySurface);
                    }
                }

                return polys3s;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Fatal);
                return null;
            }
        }

        // 断面の座標を得る
        internal Poly3List CuttingFromLivingArea(Poly2List livingAreaLst, CyRoofSurface roofSurface)
        {
            // Matches CuttingFromOuterArea step for step, hole tagging and size thresholds
            // included. The only difference is that the living (intersection) area type is passed
            // to SearchPolysOnRoofArea.
            try
            {
                Poly3List polys3s = new Poly3List();
                Matrix34 matrix = roofSurface.Crease.ComputeMatrix();
                PlanePN cuttingPlane = new PlanePN(matrix.Origin, matrix.MultNormalNotNormalize(new Vector3(0, 0, 1.0f)));

                Poly2 roofOutline = RoofSurfaceListData.ConvertToPoly2(roofSurface);
                Poly2List livingAreas = SearchPolysOnRoofArea(eFinishRoofSurfaceTyp.livingArea, roofOutline, livingAreaLst);
                foreach (Poly2 polygon in livingAreas)
                {
                    CyRoofSurface polySurface = new CyRoofSurface();
                    foreach (Vector2 pt in polygon.Points)
                    {
                        Vector3 p3 = Vector3.PiercingVertialWidthPlane(new Vector3(pt), cuttingPlane.Point, cuttingPlane.Normal);
                        polySurface.Points.Add(new CyRoofEdge(p3.x, p3.y, p3.z, new CyRoofEdgeInfo(roofSurface)));
                    }

                    if (roofSurface.Holes != null)
                    {
                        Poly2List holePolygons = new Poly2List();
                        foreach (Poly3 h3 in roofSurface.Holes)
                        {
                            CyRoofSurface holeSurface = (CyRoofSurface)h3;
                            Poly2 h2 = RoofSurfaceListData.ConvertToPoly2(holeSurface); // ConvertToPoly2
                            if (h2 != null && h2.Points.Count > 2)
                            {
                                holePolygons.Add(h2);
                            }
                        }

                        int PolyIndex = 0;
                        foreach (Poly2 h2 in holePolygons)
                        {
                            Poly2List partialPolygsons = Poly2Clipper.Clip(Poly2Clipper.OperationType.Intersect, polygon, h2);
                            if (partialPolygsons == null)
                            {
                                PolyIndex++;
                                continue;
                            }

                            foreach (Poly2 partialPolygon in partialPolygsons)
                            {
                                CyRoofSurface partialSurface = new CyRoofSurface();
                                foreach (Vector2 pt in partialPolygon.Points)
                                {
                                    Vector3 p3 = Vector3.PiercingVertialWidthPlane(new Vector3(pt), cuttingPlane.Point, cuttingPlane.Normal);
                                    partialSurface.Points.Add(new CyRoofEdge(p3.x, p3.y, p3.z, new CyRoofEdgeInfo(roofSurface)));
                                }

                                if (partialSurface != null && partialSurface.PointCount > 2 && partialSurface.Area > 0.0001)
                                {
                                    partialSurface[0].Tag = PolyIndex;
                                    polySurface.AddHole(partialSurface);
                                }
                            }
                            PolyIndex++;
                        }
                    }
                    if (polySurface != null && polySurface.PointCount > 2 && polySurface.Area > 0.0001)
                    {
                        polys3s.Add(polySurface);
                    }
                }

                return polys3s;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Fatal);
                return null;
            }
        }

        /// <summary>
        /// The result shape depends on the type. Cladding gives one element, the whole Poly3List
        /// from GetRoofPolygons. Living and outer give one Poly3List per roof surface in surface
        /// order, so a roof with 4 surfaces yields 1 entry for cladding and 4 for each of the
        /// others. Any other type, or an exception, returns null.
        /// </summary>
        private ArrayList GetMakings(AECRoofElement roof, Poly2List partialPolygons, eFinishRoofSurfaceTyp areaType)
        {
            try
            {
                // 三次元の屋根断面座標を取る
                ArrayList ar = new ArrayList();
                Poly3List surfacePolys = roof.GetRoofPolygons();
                switch (areaType)
                {
                    case eFinishRoofSurfaceTyp.claddingArea:
                        ar.Add(surfacePolys);
                        return ar;

                    case eFinishRoofSurfaceTyp.livingArea:
                        foreach (Poly3 polygon in surfacePolys)
                        {
                            // Every roof polygon must be a CyRoofSurface; otherwise the cast
                            // throws and the whole call returns null.
                            CyRoofSurface surface = (CyRoofSurface)polygon;
                            Poly3List livingAreaPolys3s = CuttingFromLivingArea(partialPolygons, surface);
                            // If the cutting method failed, its null result passes through
                            // DeleteZeroSizePolys unchanged and is still added as an entry.
                            DeleteZeroSizePolys(livingAreaPolys3s);
                            ar.Add(livingAreaPolys3s);
                        }
                        return ar;

                    case eFinishRoofSurfaceTyp.outsideArea:
                        foreach (Poly3 polygon in surfacePolys)
                        {
                            CyRoofSurface surface = (CyRoofSurface)polygon;
                            Poly3List outerAreaPolys3s = CuttingFromOuterArea(partialPolygons, surface);
                            DeleteZeroSizePolys(outerAreaPolys3s);
                            ar.Add(outerAreaPolys3s);
                        }
                        return ar;

                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Fatal);
                return null;
            }
        }

        /// <summary>
        /// Removes polygons with fewer than three points in place. They are collected first so the
        /// list is not changed while it is being enumerated; a null list is ignored.
        /// </summary>
        internal static void DeleteZeroSizePolys(Poly3List polys)
        {
            if (polys != null)
            {
                Poly3List deletePolys = new Poly3List();
                foreach (Poly3 polygon in polys)
                {
                    if (polygon.PointCount < 3)
                    {
                        deletePolys.Add(polygon);
                    }
                }

                foreach (Poly3 polygon in deletePolys)
                {
                    polys.Remove(polygon);
                }
            }
        }

        /// <summary>
        /// Only the vertex x and y values are copied, so holes and vertex tags are not carried
        /// over; a null argument throws.
        /// </summary>
        internal static Poly2 ConvertToPoly2(Poly3 poly3)
        {
            Poly2 pl = new Poly2();
            foreach (Vector3 v3 in poly3.Points)
            {
                pl.Points.Add(new Vector2(v3.x, v3.y));
            }
            return pl;
        }

        /// <summary>
        /// Works on clones so the caller's polygons are not moved. It centres the bounding box on
        /// the origin, scales uniformly by the smaller fit ratio, and moves the result to the
        /// bitmap centre. Returns null after logging if anything throws, including for a null list.
        /// </summary>
        public static Bitmap DrawIt(Poly2List eles, Color clr, int sizeX, int sizeY)
        {
            try
            {
                Poly2List eleCopy = new Poly2List();
                foreach (Poly2 p in eles)
                {
                    eleCopy.Add(p.Clone() as Poly2);
                }
                
                Bitmap bmp = new Bitmap(sizeX, sizeY);
                bmp.MakeTransparent(Color.White);
                Graphics g = Graphics.FromImage(bmp);
                g.SmoothingMode = SmoothingMode.AntiAlias;
                
                BBox2 bbox = eleCopy.GetBBox();
                Vector2 bcent = bbox.GetCenter();
                foreach (Poly2 p in eleCopy)
                {
                    p.Translate(-bcent.x, -bcent.y);
                }

                double rx = sizeX / bbox.Width;
                double ry = sizeY / bbox.Height;
                // The smaller ratio keeps the whole drawing inside the bitmap. Example: a 20×10
                // box in a 200×200 bitmap gives rx 10 and ry 20, so the scale is 10 and the
                // drawing is 200×100.
                double scl = rx;
                if (rx > ry)
                    scl = ry;
                foreach (Poly2 p in eleCopy)
                {
                    p.Scale(scl, scl);
                }

                double bx = sizeX / 2.0, by = sizeY / 2.0;
                foreach (Poly2 p in eleCopy)
                {
                    p.Translate(bx, by);
                }
     
                RoofSurfaceListData.DrawElements(g, eleCopy, clr);
                g.Dispose();
                // Rotate180FlipX amounts to a vertical flip, so y grows upward in the image as it
                // does in model coordinates. The graphics object is disposed first so that drawing
                // is finished before the flip.
                bmp.RotateFlip(RotateFlipType.Rotate180FlipX);

                return bmp;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Fatal);
                return null;
            }
        }

        /// <summary>
        /// Vertices are truncated to integer pixels. The fill comes from the first vertex's Tag: a
        /// Bitmap gives a texture; any other tag is cast to Color when alwaysThisColor is
        /// Transparent, and otherwise alwaysThisColor is used; with no tag, alwaysThisColor is used
        /// unless it is empty, in which case white is used. The outline uses the second vertex's
        /// Tag when it is a Color, otherwise black.
        /// </summary>
        public static void DrawElements(Graphics g, Poly2List elements, Color alwaysThisColor)
        {
            try
            {
                foreach (Poly2 p in elements)
                {
                    System.Drawing.Point[] dpnts = new System.Drawing.Point[p.Points.Count];
                    int pntind = 0;
                    foreach (Vector2 v in p.Points)
                    {
                        System.Drawing.Point dp = new System.Drawing.Point((int)v.x, (int)v.y);
                        dpnts[pntind] = dp;
                        pntind++;
                    }

                    if (p[0].Tag != null)
                    {
                        Bitmap bmp = p[0].Tag as Bitmap;
                        if (bmp != null)
                        {
                            using (Brush brush = new TextureBrush(bmp))
                                g.FillPolygon(brush, dpnts);
                        }
                        else
                        {
                            if (alwaysThisColor == Color.Transparent)
                            {
                                // A tag that is neither Bitmap nor Color makes this unboxing cast
                                // throw; the exception is logged and the remaining polygons are
                                // not drawn.
                                using (Brush brush = new SolidBrush((Color)p[0].Tag))
                                    g.FillPolygon(brush, dpnts);
                            }
                            else
                            {
                                using (Brush brush = new SolidBrush(alwaysThisColor))
                                    g.FillPolygon(brush, dpnts);
                            }
                        }
                    }

                    else
                    {
                        if (!alwaysThisColor.IsEmpty)
                        {
                            using (Brush brush = new SolidBrush(alwaysThisColor))
                                g.FillPolygon(brush, dpnts);
                        }
                        else
                        {
                            using (Brush brush = new SolidBrush(Color.White))
                                g.FillPolygon(brush, dpnts);
                        }
                    }

                    if (p[1].Tag is Color)
                    {
                        using (Pen pen = new Pen((Color)p[1].Tag))
                            g.DrawPolygon(pen, dpnts);
                    }
                    else
                    {
                        using (Pen pen = new Pen(Color.Black))
                            g.DrawPolygon(pen, dpnts);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Fatal);
            }
        }
        #region public properties
        /// <summary>
        /// Must be filled before CreateRoofSurfaceList; with the default empty collection, no
        /// entries are built and the call still returns true.
        /// </summary>
        public BaseObjectCollList RoofCollection
        {
            get { return m_RoofCollection; }
            set { m_RoofCollection = value; }
        }
        public BaseObjectCollList StoryCollection
        {
            get { return m_StoryCollection; }
            set { m_StoryCollection = value; }
        }
        #endregion

        #region CyDialogData implementation
        /// <summary>
        /// A null destination or one of another type throws, and copying to itself does nothing.
        /// Apart from the base values, only the roof collection is passed on; the story collection
        /// is not.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            if (ReferenceEquals(destination, this))
            {
                return;
            }
            RoofSurfaceListData dest = destination as RoofSurfaceListData;
            if (dest == null)
            {
                throw new BaseArgumentException("Parameter 'destination' is not of type 'TimberListData'.");
            }

            base.CopyValuesTo(destination);
            dest.m_RoofCollection = this.m_RoofCollection;
        }
        /// <summary>
        /// Adds the data page and then the preview list page, both bound to this object, under the
        /// parent node when one is given and at the top level of the container otherwise. Returns
        /// false only for null args.
        /// </summary>
        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }

            ReportDataPage dataPage = new ReportDataPage();
            dataPage.TreeImage = ResourceHelper.LoadBitmap("imgExport16.png", 16);
            dataPage.ListImage = ResourceHelper.LoadBitmap("imgExport32.png", 32);
            dataPage.SetDataReference(this);
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(dataPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(dataPage);
            }

            // Add last page
            RoofSurfaceListPage lastPage = new RoofSurfaceListPage();
            lastPage.TreeImage = ResourceHelper.LoadBitmap("imgPreviewList16.png", 16);
            lastPage.ListImage = ResourceHelper.LoadBitmap("imgPreviewList32.png", 32);
            lastPage.Text = ResourceHelper.GetString("strPreviewList");
            lastPage.SetDataReference(this);
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(lastPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(lastPage);
            }
            
            return true;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// The clone gets only what the copy constructor takes over, which is the roof collection.
        /// </summary>
        public override object Clone()
        {
            return new RoofSurfaceListData(this);
        }

        #endregion
    }
}
