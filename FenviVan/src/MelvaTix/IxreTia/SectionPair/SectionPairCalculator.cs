/*
 * Computes and draws a two-dimensional cross-section of a roof section pair: a left section drawn
 * as is and a right section mirrored horizontally, each made of creases (rafters) with purlins,
 * battens, tie pieces, ridge parts, eaves caps and support walls. CreateSectionPair drives the
 * flow. It clears the shared SketchDynamic and, for a dormer with a shed, builds and computes a
 * helper calculator for the parent roof. It then runs ComputeSection to fix crease widths, ridge
 * purlins and battens, draws the parent section transparently behind, and finally draws the pair
 * and its dimension lines. Primitives are added in back-to-front order, so later calls paint over
 * earlier ones. The protected virtual Draw methods are single-primitive hooks that derived classes
 * can override to change colours or attach data.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;

namespace FenviVan.MelvaTix.IxreTia.SectionPair
{
    /// <summary>
    /// Holds one section pair together with the roof model it came from, and turns them into sketch
    /// primitives. All drawing goes into the public sketchDynamic field, and the highlight indices
    /// set by CreateSectionPair decide which crease is painted last.
    /// </summary>
    public class SectionPairCalculator
    {
        #region members

        /// <summary>
        /// The left section is drawn unmirrored and the right one mirrored (see the three-argument
        /// constructor and InitSectionPairData). Either may be null: ComputeSection then falls back
        /// to its single-section path, which can compute a lone right section. CreateSectionPair
        /// still reaches DrawSectionPair, which reads mSecLeft directly.
        /// </summary>
        public Section mSecLeft = null;
        public Section mSecRight = null;

        /// <summary>
        /// Only read when mDormerWithShed is set. CreateParentRoofSection works on clones of it,
        /// and DormerOffsetX measures its reference edge against that of mSecLeft.
        /// </summary>
        public Section mDormerParentSection = null;

        /// <summary>
        /// Roof model used for lookups in SectionDiffersFromRoof and GetSectionWidthFromSurface.
        /// The copy constructor fills it with a clone of mTheParentRoofRef, while the
        /// three-argument constructor points both fields at the same object.
        /// </summary>
        public BaseRoofShape mTheRoofBuffer = null;
        public BaseRoofShape mTheParentRoofRef = null;
        public bool mDormerWithShed = false;
        public Vector2 mDormerOffset = new Vector2();
        /// <summary>
        /// Depth of the grey ceiling strip that DrawCeilingArea paints below the baseline y = 0.
        /// </summary>
        public double mCeilingHeight = 0.25;

        public bool mSectionExchanged = false;
        /// <summary>
        /// ComputeSection sets this to true on entry. Only the single-section path replaces it,
        /// with the result of SectionDiffersFromRoof.
        /// </summary>
        public bool mNeedComputeSurfaces = false;

        /// <summary>
        /// When true, SectionDiffersFromRoof always reports no difference, DrawSection draws the
        /// ridge purlin of every section, and ComputeSection recomputes the left ridge purlin and
        /// straps with its standards argument set.
        /// </summary>
        public bool mSetStandards = false;

        /// <summary>
        /// Every primitive this class produces lands here. UpdateSketchDynamic transfers them to a
        /// sketch supplied by the caller.
        /// </summary>
        public SketchDynamic sketchDynamic = new SketchDynamic();

        /// <summary>
        /// Index of the crease to highlight in each section, or -1 for none. DrawSection skips that
        /// crease in its main loop and draws it last, in stronger yellow when the section is
        /// opaque.
        /// </summary>
        public int mLeftHighlightedIndex = -1;
        public int mRightHighlightedIndex = -1;

        //Bool with sectionpair. Default is 'Take Widths From Surface'
        public bool mGetHipSectionWidthFromSurface = true;

        #endregion

        #region contruct
        /// <summary>
        /// Leaves every section and roof field null. The caller must assign them before computing
        /// or drawing.
        /// </summary>
        public SectionPairCalculator()
        {
        }

        /// <summary>
        /// Only stores the two sections. Unlike the three-argument constructor, it neither links
        /// them through Init nor sets their Mirroring flags.
        /// </summary>
        public SectionPairCalculator(Section secLeft, Section secRight)
        {
            mSecLeft = secLeft;
            mSecRight = secRight;
        }

        /// <summary>
        /// Links each section to the other through Init and fixes the mirroring: left unmirrored,
        /// right mirrored. Each section's Init receives the other section, which may be null.
        /// </summary>
        public SectionPairCalculator(Section secLeft, Section secRight, BaseRoofShape roof)
        {
            mSecLeft = secLeft;
            mSecRight = secRight;

            mDormerWithShed = false;
            mDormerOffset = new Vector2();
            // No clone is made here. Buffer and parent reference are the same roof object, so
            // anything done through mTheRoofBuffer acts on the caller's roof.
            mTheRoofBuffer = roof;
            mTheParentRoofRef = roof;

            if (secLeft != null)
            {
                mSecLeft.Init(mSecRight);
                mSecLeft.Mirroring = false;
            }
            if (secRight != null)
            {
                mSecRight.Init(mSecLeft);
                mSecRight.Mirroring = true;
            }
        }

        /// <summary>
        /// Copies a calculator so that edits to the copy do not touch the source's sections or roof
        /// buffer. Sections, the dormer parent section and the offset vector are cloned, and the
        /// roof buffer is a fresh clone with children. Highlight indices, mNeedComputeSurfaces,
        /// mGetHipSectionWidthFromSurface and the sketch are not copied and keep their field
        /// defaults.
        /// </summary>
        public SectionPairCalculator(SectionPairCalculator source)
        {
            if (source.mSecLeft != null)
            {
                mSecLeft = source.mSecLeft.Clone() as Section;
            }
            if (source.mSecRight != null)
            {
                mSecRight = source.mSecRight.Clone() as Section;
            }

            mTheParentRoofRef = source.mTheParentRoofRef;
            if (mTheParentRoofRef != null)
            {
                // The buffer has to be cloned before GetSectionGuidsFromClonedRoof runs, because
                // that call takes the parent roof, the newly cloned sections and the clone
                // together.
                mTheRoofBuffer = mTheParentRoofRef.CloneWithChildren(null, true, null, true) as BaseRoofShape;
                BaseRoofShape.GetSectionGuidsFromClonedRoof(this.mTheParentRoofRef, this.mSecLeft, this.mSecRight, this.mTheRoofBuffer);
            }

            if (source.mDormerParentSection != null)
            {
                mDormerParentSection = source.mDormerParentSection.Clone() as Section;
            }
            mDormerWithShed = source.mDormerWithShed;

            // Links the two cloned sections to each other, so the pair refers only to its own
            // copies and not to whatever the clones carried over.
            if (mSecLeft != null && mSecRight != null)
            {
                mSecLeft.OppoSection = mSecRight;
                mSecRight.OppoSection = mSecLeft;
            }
            this.mCeilingHeight = source.mCeilingHeight;
            this.mDormerOffset = source.mDormerOffset.Clone() as Vector2;
            this.mSetStandards = source.mSetStandards;
            this.mSectionExchanged = source.mSectionExchanged;


        }

        #endregion

        #region Draw routines




        private void DrawPoly(Poly2 poly, Color color, bool transparent)
        {
            DrawPrimitive(poly, color, 1, PenStyle.Solid, transparent);
        }

        private void DrawPoly(Poly2 poly, Color color, float width, bool transparent)
        {
            DrawPrimitive(poly, color, width, PenStyle.Solid, transparent);
        }


        /// <summary>
        /// Wraps a polygon in a SketchPolygon and adds it to sketchDynamic. A null polygon is
        /// skipped. For transparent drawing the fill alpha becomes 110 and the border turns
        /// half-transparent black; Orange (255,165,0), for example, becomes ARGB(110,255,165,0).
        /// Any failure, including a polygon with fewer than two points, is shown through
        /// Globals.ShowError and the primitive is dropped.
        /// </summary>
        protected virtual void DrawPrimitive(Poly2 poly, Color col, float BorderWidth, PenStyle penStyle, bool transparent)
        {
            try
            {
                if (poly == null)
                {
                    return;
                }
                SketchPolygon sketchPoly = new SketchPolygon(sketchDynamic, poly);
                Color borderColor = Color.Black;
                if (transparent)
                {
                    col = Color.FromArgb(110, col.R, col.G, col.B);
                    borderColor = Color.FromArgb(160, 0, 0, 0);
                }
                sketchPoly.Filling.FillColor = col;
                sketchPoly.Filling.BackColor = col;
                sketchPoly.LineProps.Width = BorderWidth;
                sketchPoly.LineProps.PenStyle = penStyle;

                sketchPoly.LineProps.LineColor = borderColor;
                // The tag on the second point ties the primitive to a dialog page. This is why
                // DrawClippedRidgeStraps clears those tags and DrawClippedTiePieces copies them
                // onto its clipped mask.
                sketchDynamic.AddPrimitive(sketchPoly, poly.Points[1].Tag as CyUserDialogPage);
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Marks a purlin cross-section with its two diagonals, corner 0 to 2 and corner 1 to 3, so
        /// the polygon is expected to have four corners. Polygons with area below 0.00001 get no
        /// cross.
        /// </summary>
        private void DrawPurlinCross(Poly2 purlinPoly, bool transparent)
        {
            if (Util.Abs(purlinPoly.Area) < 0.00001)
            {
                return;
            }
            Poly2 cross = new Poly2();
            cross.Points.Add(new Vector2(purlinPoly.Points[0]));
            cross.Points.Add(new Vector2(purlinPoly.Points[2]));
            this.DrawPoly(cross, Color.Black, transparent);
            cross = new Poly2();
            cross.Points.Add(new Vector2(purlinPoly.Points[1]));
            cross.Points.Add(new Vector2(purlinPoly.Points[3]));
            this.DrawPoly(cross, Color.Black, transparent);
        }










        private void DrawVergeWall(Section section)
        {
            double wallDistance = section.JampSillProps.JambWallDistance;
            double wallHeight = 4.0;

            Poly2 poly2 = new Poly2();
            poly2.Points.Add(new Vector2(0.0, 0.0));
            poly2.Points.Add(new Vector2(0.0, wallHeight));
            poly2.Points.Add(new Vector2(wallDistance, wallHeight));
            poly2.Points.Add(new Vector2(wallDistance, 0.0));
            // Every shape here is built in left-hand coordinates and then flipped about
            // MirrorPosition when the section is mirrored. The same pattern appears throughout the
            // draw routines.
            PairMath.MirroringHor(section.Mirroring, section.MirrorPosition, poly2);
            this.DrawPoly(poly2, Color.LightGray, false);

            if (section.RoofCreases.Count == 1 && section.OppoSection == null)
            {
                double layerDistance = (section.RoofCreases[0] as Crease).LayerDistance;
                double projection = (section.RoofCreases[0] as Crease).Projection;
                Vector2 topLeft = new Vector2(layerDistance - projection, 4.0);
                Vector2 bottomLeft = new Vector2(layerDistance - projection, 0.5);
                Vector2 bottomRight = new Vector2(3.0 + (layerDistance - projection), 0.5);
                Vector2 topRight = new Vector2(3.0 + (layerDistance - projection), 4.0);

                Poly2 poly3 = new Poly2();
                poly3.Points.Add(topLeft);
                poly3.Points.Add(topRight);
                PairMath.MirroringHor(section.Mirroring, section.MirrorPosition, poly3);
                this.DrawPoly(poly3, Color.LightGray, false);
                Poly2 poly4 = new Poly2();
                poly4.Points.Add(bottomLeft);
                poly4.Points.Add(bottomRight);
                PairMath.MirroringHor(section.Mirroring, section.MirrorPosition, poly4);
                this.DrawPoly(poly4, Color.LightGray, false);
                Poly2 p1 = new Poly2();
                Poly2 p2 = new Poly2();
                Poly2 p3 = new Poly2();
                p1.Points.Add(new Vector2(topRight.x, topRight.y + 0.5));
                p1.Points.Add(new Vector2(topRight.x, topRight.y - 0.5));
                PairMath.MirroringHor(section.Mirroring, section.MirrorPosition, p1);
                this.DrawPrimitive(p1, Color.Red, 1f, PenStyle.Dot, false);
                p2.Points.Add(new Vector2(topRight.x, (topRight.y + bottomRight.y) / 2.0 + 0.5));
                p2.Points.Add(new Vector2(topRight.x, (topRight.y + bottomRight.y) / 2.0 - 0.5));
                PairMath.MirroringHor(section.Mirroring, section.MirrorPosition, p2);
                this.DrawPrimitive(p2, Color.Red, 1f, PenStyle.Dot, false);
                p3.Points.Add(new Vector2(bottomRight.x, bottomRight.y + 0.5));
                p3.Points.Add(new Vector2(bottomRight.x, bottomRight.y - 0.5));
                PairMath.MirroringHor(section.Mirroring, section.MirrorPosition, p3);
                this.DrawPrimitive(p3, Color.Red, 1f, PenStyle.Dot, false);
            }
        }

        /// <summary>
        /// Places a pitch-angle label beside a crease. It looks up the polygon already drawn for
        /// that crease in the sketch, so it only works after the crease has been drawn; otherwise
        /// it returns silently. The line runs from point 0 to the last point, or to point 1 for a
        /// verge, and is skipped when shorter than 0.00001.
        /// </summary>
        protected virtual void CreateCreasePitch(Crease cr, double measureFaktor)
        {
            try
            {
                Poly2 poly = PairMath.FindPolygonInSketch(sketchDynamic, cr);
                if (poly == null)
                {
                    return;
                }

                int pointIndex = poly.Points.Count - 1;

                if (cr.IsVerge)
                {
                    pointIndex = 1;
                }

                Vector2 p1 = poly.Points[0];
                Vector2 p2 = poly.Points[pointIndex];


                Line2 line = new Line2(p1, p2);

                if (Util.Abs(line.Length) < 0.00001)
                {
                    return;
                }

                Vector2 mid = new Vector2(p1.x + (p2.x - p1.x) / 2.0, p1.y + (p2.y - p1.y) / 2.0);
                // Mirrored rafters get the label on the far side of the rafter height plus 0.2
                // times the factor. Unmirrored ones get it 0.6 times the factor to the other side.
                // The label sits at the foot of the perpendicular dropped from the rafter midpoint
                // onto the shifted line.
                if ((cr.ParentSection as Section).Mirroring)
                {
                    line = line.CreateParallel((cr.Rafter.Height + 0.2 * measureFaktor));
                }
                else
                {
                    line = line.CreateParallel((-0.6 * measureFaktor));
                }
                Vector2 p3 = new Vector2(line.PerpendicularPoint(mid));

                PairMath.DrawMeasureAngel(sketchDynamic, cr.Pitch, 0.0, p3, (cr.Tag as CyUserDialogPage));
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Draws three rows of dimension lines below the baseline, further out for larger totals:
        /// the whole ceiling width at -1.4 times the measure factor, each section width at -1.0,
        /// and each crease width at -0.6. A failure anywhere shows an error and stops the remaining
        /// dimensions.
        /// </summary>
        protected virtual void CreateConstMeasure(double xOffset)
        {
            try
            {
                Section sec = mSecLeft ?? mSecRight;
                if (sec == null)
                {
                    return;
                }
                double len = sec.CeilingWidth;
                // The factor is derived from the ceiling width alone, so label offsets and arrow
                // spacing scale with the size of the cross-section.
                double measureFaktor = PairMath.GetMeasureFaktor(len);

                Line2 l = new Line2(new Vector2(xOffset, 0.0), new Vector2(len + xOffset, 0.0));
                // This line reads the tag of the section the ceiling width was taken from.
                PairMath.DrawMeasureLength(sketchDynamic, l, -1.4 * measureFaktor, false, (sec.Tag as CyUserDialogPage));

                if (mSecLeft != null)
                {
                    this.CreateCreasePitch(mSecLeft.EavesCapCrease, measureFaktor);

                    Line2 line = new Line2(new Vector2(xOffset, 0.0), new Vector2(mSecLeft.SectionWidth + xOffset, 0.0));
                    PairMath.DrawMeasureLength(sketchDynamic, line, -1.0 * measureFaktor, false, (mSecLeft.Tag as CyUserDialogPage));

                    double offset = 0;
                    // Left crease dimensions are laid end to end from xOffset to the right. Widths
                    // 2.5 and 1.8, for example, give the spans 0 to 2.5 and 2.5 to 4.3 when
                    // xOffset is 0.
                    foreach (RoofCrease cro in mSecLeft.RoofCreases)
                    {
                        Crease sparr = (Crease)cro;

                        Line2 lina = new Line2(new Vector2(xOffset + offset, 0), new Vector2(xOffset + offset + sparr.SectionWidth, 0.0));
                        PairMath.DrawMeasureLength(sketchDynamic, lina, -0.6 * measureFaktor, false, (sparr.Tag as CyUserDialogPage));
                        offset += sparr.SectionWidth;

                        if (sparr != null)
                        {
                            this.CreateCreasePitch(sparr, measureFaktor);
                        }
                    }
                }
                if (mSecRight != null)
                {
                    this.CreateCreasePitch(mSecRight.EavesCapCrease, measureFaktor);

                    // The right section's dimensions are measured from its ceiling width
                    // leftwards, without xOffset.
                    Line2 line2 = new Line2(new Vector2(this.mSecRight.CeilingWidth - this.mSecRight.SectionWidth, 0.0), new Vector2(this.mSecRight.CeilingWidth, 0.0));
                    PairMath.DrawMeasureLength(sketchDynamic, line2, -1.0 * measureFaktor, false, this.mSecRight.Tag as CyUserDialogPage);

                    // Right crease dimensions run leftwards from the ceiling width. With ceiling
                    // width 10 and crease widths 3 and 2 they span 7 to 10 and then 5 to 7.
                    // Without a left section they start at 0 and run into negative x.
                    double offsetRight = 0.0;
                    if (this.mSecLeft != null)
                    {
                        offsetRight = this.mSecRight.CeilingWidth;
                    }
                    foreach (Crease cr in this.mSecRight.RoofCreases)
                    {
                        Line2 line3 = new Line2(new Vector2(offsetRight - cr.SectionWidth, 0.0), new Vector2(offsetRight, 0.0));
                        PairMath.DrawMeasureLength(sketchDynamic, line3, -0.6 * measureFaktor, false, cr.Tag as CyUserDialogPage);
                        offsetRight -= cr.SectionWidth;

                        if (cr != null)
                        {
                            this.CreateCreasePitch(cr, measureFaktor);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        /// <summary>
        /// Draws the part of a ridge strap that sits over the ridge purlin, and only when both the
        /// strap and the ridge purlin are to be created. For straps located above or below, only
        /// the first contour of the intersection with the last crease's ridge purlin polygon is
        /// drawn; other locations draw the strap whole.
        /// </summary>
        private void DrawClippedRidgeStraps(Section section, bool transparent)
        {
            if (section == null)
            {
                return;
            }
            if (!section.RidgeStraps.Create || !section.RidgePurlin.ToCreate)
            {
                return;
            }
            Poly2 poly = section.RidgeStraps.CreateTiePiecePoly(0.0, false, null, null, null);
            if (poly == null)
            {
                return;
            }
            PairMath.MirroringHor(section.Mirroring, section.MirrorPosition, poly);
            // The strap loses its dialog-page tags, so the gold overlay is added without a linked
            // page and selecting it opens nothing.
            poly.Points[0].Tag = null;
            poly.Points[1].Tag = null;
            if (section.RidgeStraps.Location == eTiePieceLocation.eAbove || section.RidgeStraps.Location == eTiePieceLocation.eBelow)
            {
                TemplatePurlin pl = null;
                Poly2Ex p1 = null;
                Poly2Ex p2 = null;
                Poly2 p3 = null;
                Crease crease = section.LastCrease;
                pl = section.RidgePurlin;
                Poly2 poly2 = crease.GetPurlinPoly(pl, crease, true);
                p1 = new Poly2Ex(poly2);
                p2 = new Poly2Ex(Poly2Clipper.Clip(Poly2Clipper.OperationType.eIntersection, new Poly2Ex(poly), new Poly2Ex(p1)));
                p3 = new Poly2(p2.Contours[0]);
                this.DrawPoly(p3, Color.Gold, transparent);
            }
            else
            {
                this.DrawPoly(poly, Color.Gold, transparent);
            }
        }

        /// <summary>
        /// Draws the full, unclipped ridge strap through the DrawTiePiece hook. DrawSection calls
        /// it only for the unmirrored section, before the rafters. Errors here are only logged at
        /// debug level, so a broken strap just does not appear.
        /// </summary>
        private void DrawRidgeStraps(Section section)
        {
            try
            {
                if (section == null || section.RidgePurlin == null)
                {
                    return;
                }
                if (section.RidgeStraps == null)
                {
                    return;
                }
                if (!section.RidgeStraps.Create || !section.RidgePurlin.ToCreate)
                {
                    return;
                }
                Poly2 p = section.RidgeStraps.CreateTiePiecePoly(0.0, false, null, null, null);
                PairMath.MirroringHor(section.Mirroring, section.MirrorPosition, p);
                this.DrawTiePiece(p, false, section.RidgeStraps);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.eDebug);
            }
        }




        /// <summary>
        /// Draws the complete polygon of each tie piece on the non-verge creases as an underlay.
        /// The drill lists passed to CreateTiePiecePoly are thrown away here; DrawClippedTiePieces
        /// draws the drills.
        /// </summary>
        private void DrawTiePieces(Section section)
        {
            if (section == null)
            {
                return;
            }
            foreach (Crease crease in section.RoofCreases)
            {
                Crease sparr = crease;
                if (!sparr.IsVerge)
                {
                    foreach (TiePiece tiepiece in sparr.TiePieces)
                    {
                        TiePiece tieP = tiepiece;
                        Poly2 p = tieP.CreateTiePiecePoly(section.MirrorPosition, section.Mirroring, new Poly2List(), new Poly2List(), new Poly2List());
                        this.DrawTiePiece(p, false, tieP);
                    }
                }
            }
        }



        /// <summary>
        /// Redraws tie pieces on top of the rafters. A piece above its purlin, or below it with a
        /// valid purlin index, is cut down to its overlap with that purlin. When the opposite
        /// section has a matching crease and purlin, the result is cut again by that purlin. Other
        /// pieces are drawn whole. Rafter and purlin drill holes follow each piece.
        /// </summary>
        private void DrawClippedTiePieces(Section section, bool transparent)
        {
            if (section == null)
            {
                return;
            }
            foreach (Crease crease in section.RoofCreases)
            {
                Crease sparr = crease;
                if (!sparr.IsVerge)
                {
                    foreach (TiePiece tieP in sparr.TiePieces)
                    {
                        Poly2List poly2List = new Poly2List();
                        Poly2List poly2List2 = new Poly2List();
                        Poly2List purlinDrillPolys = new Poly2List();
                        Poly2 poly = tieP.CreateTiePiecePoly(section.MirrorPosition, section.Mirroring, poly2List, poly2List2, purlinDrillPolys);
                        if (tieP.Location == eTiePieceLocation.eAbove || (tieP.Location == eTiePieceLocation.eBelow && tieP.PurlinIndex > -1))
                        {
                            TemplatePurlin aushan = null;
                            TemplatePurlin aushan2 = null;
                            Poly2Ex poly2Ex = null;
                            Poly2Ex poly2Ex2 = null;
                            Poly2 mask = null;
                            aushan = sparr.Purlins[tieP.PurlinIndex];
                            Poly2 purlinPoly = sparr.GetPurlinPoly(aushan, sparr, false);
                            // The purlin polygon is mirrored like its own section so it lies in
                            // the same coordinates as the tie piece polygon, which
                            // CreateTiePiecePoly already mirrored.
                            PairMath.MirroringHor((sparr.ParentSection as Section).Mirroring, (sparr.ParentSection as Section).MirrorPosition, purlinPoly);
                            poly2Ex = new Poly2Ex(purlinPoly);
                            poly2Ex2 = new Poly2Ex(Poly2Clipper.Clip(Poly2Clipper.OperationType.eIntersection, new Poly2Ex(poly), new Poly2Ex(poly2Ex)));
                            mask = new Poly2(poly2Ex2.Contours[0]);
                            int oppositeCreaseIndex = tieP.FindOppositeCreaseIndex();
                            if (oppositeCreaseIndex > -1)
                            {
                                // Reaches into section.OppoSection, so a found opposite crease
                                // index assumes the section has an opposite.
                                int oppositePurlinIndex = tieP.FindOppositePurlinIndex(section.OppoSection.RoofCreases[oppositeCreaseIndex] as Crease);
                                if (oppositePurlinIndex > -1)
                                {
                                    aushan2 = section.OppoSection.RoofCreases[oppositeCreaseIndex].Purlins[oppositePurlinIndex];
                                    Crease cr = section.OppoSection.RoofCreases[oppositeCreaseIndex] as Crease;
                                    Poly2 poly3 = cr.GetPurlinPoly(aushan2, cr, false);
                                    PairMath.MirroringHor((cr.ParentSection as Section).Mirroring, (cr.ParentSection as Section).MirrorPosition, poly3);
                                    poly2Ex = new Poly2Ex(poly3);
                                    poly2Ex2 = new Poly2Ex(Poly2Clipper.Clip(Poly2Clipper.OperationType.eIntersection, new Poly2Ex(mask), new Poly2Ex(poly2Ex)));
                                    mask = poly2Ex2.Contours[0];
                                }
                            }
                            // The clipped contour is a new polygon. Copying the first two point
                            // tags back keeps the drawn mask linked to the tie piece's dialog
                            // page, since DrawPrimitive reads the tag of point 1.
                            mask.Points[0].Tag = poly.Points[0].Tag;
                            mask.Points[1].Tag = poly.Points[1].Tag;
                            this.DrawPoly(mask, Color.Gold, transparent);
                        }
                        else
                        {
                            this.DrawPoly(poly, Color.Gold, transparent);
                        }
                        this.DrawRafterDrill(poly2List, transparent, tieP);
                        this.DrawRafterDrill(poly2List2, transparent, tieP);
                        foreach (Poly2 pot in purlinDrillPolys)
                        {
                            Poly2 poly4 = pot;
                            this.DrawPurlinDrill(poly4, transparent, tieP);
                        }
                    }
                }
            }
        }

        protected virtual void DrawTiePiece(Poly2 tiePiecePoly, bool transparent, TiePiece tieP)
        {
            this.DrawPoly(tiePiecePoly, Color.Gold, transparent);
        }

        protected virtual void DrawPurlinDrill(Poly2 purlinDrillPoly, bool transparent, TiePiece tp)
        {
            this.DrawPoly(purlinDrillPoly, Color.Black, 2f, transparent);
        }

        /// <summary>
        /// The first drill polygon in the list is filled white and every later one black.
        /// </summary>
        protected virtual void DrawRafterDrill(Poly2List rafterDrillPolys, bool transparent, TiePiece tp)
        {
            Color drillColor = Color.White;
            foreach (Poly2 drillPoly in rafterDrillPolys)
            {
                this.DrawPoly(drillPoly, drillColor, transparent);
                drillColor = Color.Black;
            }
        }

        /// <summary>
        /// A projection edge and its two bolts appear only when the edge is enabled and the
        /// inferior purlin uses the shifted location type. Edge.Create fills the three polygons
        /// already mirrored.
        /// </summary>
        private void DrawProjectionEdges(Section section, bool transparent)
        {
            if (section == null)
            {
                return;
            }
            if (section.Edge.CreateProjectionEdge && section.InferiorPurlin.LocationType == ePurlinLocationType.eShifted)
            {
                Poly2 edgePoly = new Poly2();
                Poly2 boltPoly1 = new Poly2();
                Poly2 boltPoly2 = new Poly2();
                section.Edge.Create(edgePoly, ref boltPoly1, ref boltPoly2, section.Mirroring, section.MirrorPosition);
                this.DrawProjectionEdge(edgePoly, transparent, section.Edge);
                this.DrawEdgeBolt(boltPoly1, transparent, section.Edge);
                this.DrawEdgeBolt(boltPoly2, transparent, section.Edge);
            }
        }

        protected virtual void DrawProjectionEdge(Poly2 edgePoly, bool transparent, ProjectionEdge edge)
        {
            this.DrawPoly(edgePoly, Color.Orange, transparent);
        }

        protected virtual void DrawEdgeBolt(Poly2 edgeBoltPoly, bool transparent, ProjectionEdge edge)
        {
            this.DrawPoly(edgeBoltPoly, Color.Black, transparent);
        }

        /// <summary>
        /// Draws the ridge purlin from the section's last crease, with its diagonal cross, when the
        /// ridge purlin is to be created. The section must have at least one crease.
        /// </summary>
        private void DrawSectionRidgePurlin(Section section, Color color, bool transparent)
        {
            if (section == null)
            {
                return;
            }
            if (!section.RidgePurlin.ToCreate)
            {
                return;
            }
            TemplatePurlin aushan = section.RidgePurlin;
            if (!aushan.ToCreate)
            {
                return;
            }
            Crease crease = section.RoofCreases[section.RoofCreases.Count - 1] as Crease;
            Poly2 purlinPoly = new Poly2();
            purlinPoly = crease.GetPurlinPoly(aushan, crease, true);
            this.DrawRidgePurlin(purlinPoly, color, transparent, aushan);
            this.DrawPurlinCross(purlinPoly, transparent);
        }

        protected virtual void DrawRidgePurlin(Poly2 purlinPoly, Color col, bool transparent, TemplatePurlin purlin)
        {
            this.DrawPoly(purlinPoly, col, transparent);
        }


        /// <summary>
        /// Draws one crease. A verge crease gets only its rafter. Other creases draw purlins,
        /// rafter, optional double-roof rafter and battens. Purlins whose burr is on the left are
        /// painted before the rafter and those with a right burr after it, so the rafter covers the
        /// first group and is covered by the second.
        /// </summary>
        private void DrawCrease(Section currentSection, int creaseIndex, Color rafterColor, bool transparent)
        {
            try
            {
                #region
                Section section = currentSection;
                if (section == null)
                {
                    return;
                }
                Crease sparr = (section.RoofCreases[creaseIndex] as Crease);
                Crease crease = null;
                Poly2 poly3 = new Poly2();
                Poly2 poly = new Poly2();
                Poly2List Polys = new Poly2List();
                Poly2List poly2List = new Poly2List();
                if (sparr.IsVerge)
                {
                    sparr.CreateRafterView(section.MirrorPosition, section.Mirroring, poly3, 0.0, crease);
                    this.DrawRafter(poly3, rafterColor, transparent, sparr);
                    return;
                }
                // For the last crease, the opposite section's last crease is handed to the rafter
                // and double-roof builders, so both rafters are shaped against each other at the
                // ridge.
                if ((creaseIndex + 1) == section.RoofCreases.Count && section.OppoSection != null)
                {
                    crease = section.OppoSection.LastCrease;
                }
                sparr.CreateRafterView(section.MirrorPosition, section.Mirroring, poly3, 0.0, crease);
                sparr.CreatePurlinPolys(section.MirrorPosition, section.Mirroring, Polys);
                sparr.Battens.Create(section.MirrorPosition, section.Mirroring, poly2List);
                sparr.CreateDoubleRoofView(section.MirrorPosition, section.Mirroring, poly, 0.0, crease);
                int index = 0;
                int purlinIndex = 0;
                // Purlin polygons map to purlins by position. On crease 0 the first polygon is the
                // inferior purlin and takes the section's InferiorPurlin burr type, and the rest
                // map to Purlins[0], Purlins[1] and so on. On other creases every polygon maps
                // straight to Purlins[i]. Changing the order in CreatePurlinPolys would mismatch
                // burr types.
                foreach (Poly2 poly5 in Polys)
                {
                    if (creaseIndex == 0 && index == 0)
                    {
                        if (section.InferiorPurlin.BurrType == ePurlinBurrType.eLeft)
                        {
                            this.DrawInferiorPurlin(poly5, transparent, poly5.Points[0].Tag as TemplatePurlin);
                            this.DrawPurlinCross(poly5, transparent);
                        }
                        index++;
                    }
                    else
                    {
                        if (sparr.Purlins[purlinIndex].BurrType == ePurlinBurrType.eLeft)
                        {
                            this.DrawCentrePurlin(poly5, transparent, poly5.Points[0].Tag as TemplatePurlin);
                            this.DrawPurlinCross(poly5, transparent);
                        }
                        purlinIndex++;
                        index++;
                    }
                }
                this.DrawRafter(poly3, rafterColor, transparent, sparr);
                if (sparr.WithDoubleRoof)
                {
                    this.DrawDoubleRafter(poly, rafterColor, transparent, sparr);
                }
                index = 0;
                purlinIndex = 0;
                // Second pass over the same polygons with the same index mapping, this time for
                // right-burr purlins, which land above the rafter.
                foreach (Poly2 poly5 in Polys)
                {
                    if (creaseIndex == 0 && index == 0)
                    {
                        if (section.InferiorPurlin.BurrType == ePurlinBurrType.eRight)
                        {
                            this.DrawInferiorPurlin(poly5, transparent, poly5.Points[0].Tag as TemplatePurlin);
                            this.DrawPurlinCross(poly5, transparent);
                        }
                        index++;
                    }
                    else
                    {
                        if (sparr.Purlins[purlinIndex].BurrType == ePurlinBurrType.eRight)
                        {
                            this.DrawCentrePurlin(poly5, transparent, poly5.Points[0].Tag as TemplatePurlin);
                            this.DrawPurlinCross(poly5, transparent);
                        }
                        purlinIndex++;
                        index++;
                    }
                }
                this.DrawLathing(poly2List, transparent, sparr.Battens);
                #endregion
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
            }
        }

        protected virtual void DrawRafter(Poly2 rafterPoly, Color rafterColor, bool transparent, Crease rafter)
        {
            this.DrawPoly(rafterPoly, rafterColor, transparent);
        }

        protected virtual void DrawDoubleRafter(Poly2 rafterPoly, Color rafterColor, bool transparent, Crease rafter)
        {
            this.DrawPoly(rafterPoly, rafterColor, transparent);
        }

        protected virtual void DrawCentrePurlin(Poly2 purlinPoly, bool transparent, TemplatePurlin purlin)
        {
            this.DrawPoly(purlinPoly, Color.Orange, transparent);
        }

        /// <summary>
        /// Inferior purlin polygons with area below 0.00001 are not drawn.
        /// </summary>
        protected virtual void DrawInferiorPurlin(Poly2 purlinPoly, bool transparent, TemplatePurlin purlin)
        {
            if (Util.Abs(purlinPoly.Area) >= 0.00001)
            {
                this.DrawPoly(purlinPoly, Color.Orange, transparent);
            }
        }

        protected virtual void DrawLathing(Poly2List lathingPolys, bool transparent, Battens lathing)
        {
            foreach (Poly2 lathingPoly in lathingPolys)
            {
                this.DrawPoly(lathingPoly, Color.Orange, transparent);
            }
        }

        /// <summary>
        /// Draws the eaves-cap rafter and its battens in light yellow when the cap is enabled. No
        /// opposite crease is passed, since the cap does not reach the ridge.
        /// </summary>
        private void DrawEavesCap(Section section, bool transparent)
        {
            if (!section.EavesCapCrease.CreateEavesCap)
            {
                return;
            }
            Poly2 poly = new Poly2();
            Poly2List poly2List = new Poly2List();
            section.EavesCapCrease.CreateRafterView(section.MirrorPosition, section.Mirroring, poly, 0.0, null);
            section.EavesCapCrease.Battens.Create(section.MirrorPosition, section.Mirroring, poly2List);
            this.DrawRafter(poly, Color.LightYellow, transparent, section.EavesCapCrease);
            this.DrawLathing(poly2List, transparent, section.EavesCapCrease.Battens);
        }

        /// <summary>
        /// Paints the ceiling as a rectangle hanging below the baseline. Width 8 and height 0.25,
        /// for example, give the corners (0,-0.25), (0,0), (8,0) and (8,-0.25). A width below
        /// 0.00001 draws nothing. The rectangle is never mirrored, so it always starts at x = 0.
        /// </summary>
        private void DrawCeilingArea(double width, double height, bool transparent)
        {
            if (Util.Abs(width) < 0.00001)
            {
                return;
            }
            Poly2 poly = new Poly2();
            poly.Points.Add(new Vector2(0.0, -height));
            poly.Points.Add(new Vector2(0.0, 0.0));
            poly.Points.Add(new Vector2(width, 0.0));
            poly.Points.Add(new Vector2(width, -height));
            this.DrawCeiling(poly, transparent, new Vector2(width, height));
        }

        protected virtual void DrawCeiling(Poly2 ceilingPoly, bool transparent, Vector2 size)
        {
            this.DrawPoly(ceilingPoly, Color.LightGray, transparent);
        }





        /// <summary>
        /// Draws the wall that carries the inferior purlin. A section made of a single verge crease
        /// first gets its verge wall. A negative support height then skips the support wall. The
        /// wall shape depends on the purlin location type, and mirrored sections are flipped
        /// afterwards.
        /// </summary>
        private void DrawSupportWall(Section section, bool transparent)
        {
            if (section == null)
            {
                return;
            }
            if (section.RoofCreases.Count == 1 && (section.RoofCreases[0]).IsVerge)
            {
                this.DrawVergeWall(section);
            }
            double wallDistance = section.JampSillProps.JambWallDistance;
            double suppHeight = section.InferiorPurlin.SuppHeight;
            if (suppHeight < 0.0)
            {
                return;
            }
            ePurlinLocationType locationType = section.InferiorPurlin.LocationType;
            double angleX = section.InferiorPurlin.AngleX;
            double groundDist = section.InferiorPurlin.GroundDist;
            Poly2 poly = new Poly2();
            switch (locationType)
            {
                // Top location: a plain rectangle from the ground up to the support height,
                // JambWallDistance wide.
                case ePurlinLocationType.eTop:
                    poly.Points.Add(new Vector2(0.0, 0.0));
                    poly.Points.Add(new Vector2(0.0, suppHeight));
                    poly.Points.Add(new Vector2(wallDistance, suppHeight));
                    poly.Points.Add(new Vector2(wallDistance, 0.0));
                    break;
                // Shifted location: a five-sided wall whose top follows the purlin. It runs from
                // the support point perpendicular to the slope up to the far face, down to the
                // ground, back to the near face at the origin, and up to where the slope line
                // meets the near face. The 100-unit lines serve only as directions for the
                // intersections.
                case ePurlinLocationType.eShifted:
                    {
                        double angle = angleX;
                        // The perpendicular direction is angleX minus 90 degrees, converted to
                        // degrees and back so the subtraction is done in degrees.
                        double perpendicularAngle = Util.DegreesToRadians(Util.RadiansToDegrees(angleX) - 90.0);
                        Line2 nearFace = new Line2(0.0, 0.0, 0.0, 100.0);
                        Line2 farFace = new Line2(wallDistance, 0.0, wallDistance, 100.0);
                        Line2 ground = new Line2(0.0, 0.0, 100.0, 0.0);
                        Line2 slopeLine = new Line2(groundDist, suppHeight, groundDist + 100.0 * Util.Cos(angle), suppHeight + 100.0 * Util.Sin(angle));
                        Line2 perpendicularLine = new Line2(groundDist, suppHeight, groundDist + 100.0 * Util.Cos(perpendicularAngle), suppHeight + 100.0 * Util.Sin(perpendicularAngle));
                        // One intersection vector is reused for every IntersectLine call, so each
                        // result is copied into a new Vector2 before the next call overwrites it.
                        Vector2 intersection = new Vector2();
                        Vector2List Points = new Vector2List();
                        Points.Add(new Vector2(groundDist, suppHeight));
                        perpendicularLine.IntersectLine(farFace, intersection);
                        Points.Add(new Vector2(intersection));
                        farFace.IntersectLine(ground, intersection);
                        Points.Add(new Vector2(intersection));
                        nearFace.IntersectLine(ground, intersection);
                        Points.Add(new Vector2(intersection));
                        nearFace.IntersectLine(slopeLine, intersection);
                        Points.Add(new Vector2(intersection));
                        for (int i = 0; i < 5; i++)
                        {
                            poly.Points.Add(new Vector2(Points[i].x, Points[i].y));
                        }
                        break;
                    }
            }
            PairMath.MirroringHor(section.Mirroring, section.MirrorPosition, poly);
            // Over a dormer with a shed the wall is always drawn see-through, whatever the caller
            // asked for.
            if (this.mDormerWithShed)
            {
                transparent = true;
            }
            DrawWall(poly, transparent, wallDistance);
        }

        protected virtual void DrawWall(Poly2 wallPoly, bool transparent, double size)
        {
            DrawPoly(wallPoly, Color.LightGray, transparent);
        }

        /// <summary>
        /// Draws one section in back-to-front order: full tie pieces and ridge straps, ridge
        /// purlin, creases, projection edges, then the clipped straps and tie pieces, eaves cap and
        /// wall. The unmirrored section draws the full underlays for both sides. The mirrored
        /// section, drawn second, redraws the clipped overlays of both sides so they end up above
        /// every rafter.
        /// </summary>
        private void DrawSection(Section section, bool transparent, bool withRidge)
        {
            if (section == null)
            {
                return;
            }
            if (!section.Mirroring)
            {
                this.DrawTiePieces(section);
                if (section.OppoSection != null)
                {
                    this.DrawTiePieces(section.OppoSection);
                }
            }
            if (!section.Mirroring)
            {
                this.DrawRidgeStraps(section);
            }
            if (this.mSetStandards)
            {
                this.DrawSectionRidgePurlin(section, Color.Orange, transparent);
            }
            // A ridge purlin whose burr is on both sides is drawn by the left section before any
            // rafter, so both rafters cover it. withRidge and an existing opposite are both
            // required.
            if (section.RidgePurlin.BurrType == ePurlinBurrType.eBoth && !section.Mirroring && withRidge && section.OppoSection != null)
            {
                this.DrawSectionRidgePurlin(section, Color.Orange, transparent);
            }
            int highlightedIndex = -1;
            if (!section.Mirroring)
            {
                highlightedIndex = this.mLeftHighlightedIndex;
            }
            else
            {
                highlightedIndex = this.mRightHighlightedIndex;
            }
            for (int i = 0; i < section.RoofCreases.Count; i++)
            {
                if (i == highlightedIndex)
                {
                    continue;
                }
                else
                {
                    this.DrawCrease(section, i, Color.LightYellow, transparent);
                }
            }
            if (highlightedIndex != -1)
            {
                // The strong yellow highlight is used only for opaque drawing. The transparent
                // parent-roof backdrop keeps the normal colour even at the highlighted index.
                if (!transparent)
                {
                    this.DrawCrease(section, highlightedIndex, Color.Yellow, transparent);
                }
                else
                {
                    this.DrawCrease(section, highlightedIndex, Color.LightYellow, transparent);
                }
            }
            this.DrawProjectionEdges(section, transparent);
            // A ridge purlin with its burr on the right belongs to the left section but is drawn
            // while the mirrored right section is processed, after its rafters, so it lies above
            // them.
            if (section.Mirroring && section.OppoSection != null && section.OppoSection.RidgePurlin.BurrType == ePurlinBurrType.eRight)
            {
                if (withRidge)
                {
                    this.DrawSectionRidgePurlin(section.OppoSection, Color.Orange, transparent);
                }
            }
            if (withRidge && !section.Mirroring)
            {
                this.DrawClippedRidgeStraps(section, transparent);
            }
            if (section.Mirroring && section.OppoSection != null)
            {
                this.DrawClippedRidgeStraps(section.OppoSection, transparent);
            }
            this.DrawClippedTiePieces(section, transparent);
            if (section.Mirroring && section.OppoSection != null)
            {
                this.DrawClippedTiePieces(section.OppoSection, transparent);
            }
            this.DrawEavesCap(section, transparent);
            this.DrawSupportWall(section, transparent);
        }

        /// <summary>
        /// Draws the visible pair and its dimensions, and requires mSecLeft. For a dormer with a
        /// shed the left section is shifted by DormerOffsetX instead of getting a ceiling, because
        /// the parent roof's ceiling is drawn as backdrop. Dimensions come last, since
        /// CreateCreasePitch looks up crease polygons that must already be in the sketch.
        /// </summary>
        protected void DrawSectionPair()
        {
            if (mDormerWithShed)
            {
                mSecLeft.DrawOffset = DormerOffsetX;
            }
            else
            {
                this.DrawCeilingArea(this.mSecLeft.CeilingWidth, this.mCeilingHeight, false);
            }
            this.DrawSection(this.mSecLeft, false, true);
            this.DrawSection(this.mSecRight, false, true);
            this.CreateConstMeasure(this.mSecLeft.DrawOffset);
        }

        #endregion

        /// <summary>
        /// Two sections count as equal when they have the same number of creases and every pair at
        /// the same index agrees in LayerHeight and Pitch within 0.0001. Widths and all other
        /// crease properties are ignored.
        /// </summary>
        private bool HasSameCreases(Section first, Section second)
        {
            if (first.RoofCreases.Count != second.RoofCreases.Count)
            {
                return false;
            }
            for (int i = 0; i < first.RoofCreases.Count; i++)
            {
                Crease crease = first.RoofCreases[i] as Crease;
                Crease crease2 = second.RoofCreases[i] as Crease;
                if (Util.Abs(crease.LayerHeight - crease2.LayerHeight) > 0.0001)
                {
                    return false;
                }
                if (Util.Abs(crease.Pitch - crease2.Pitch) > 0.0001)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the section stored in the roof buffer and compares its creases with the given
        /// one. Returns false when standards are being set, when no matching roof section is found,
        /// or on any exception.
        /// </summary>
        private bool SectionDiffersFromRoof(Section section)
        {
            try
            {
                if (mSetStandards)
                {
                    return false;
                }
                BaseRoofSection baseRoofSection = this.mTheRoofBuffer.FindRoofSection(section.BaseObjectReference, true);
                if (baseRoofSection == null)
                {
                    return false;
                }
                Section outLeft = new Section(baseRoofSection.SectionProperties.Data.ReferenceEdge, false);
                baseRoofSection.CreateAndFillSectionData(ref outLeft);
                if (this.HasSameCreases(section, outLeft))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.eDebug);
                return false;
            }
        }

        /// <summary>
        /// Estimates a hip section's width from the roof surfaces. It is the largest positive
        /// distance of any surface point, projected to x and y, from the section's reference edge.
        /// Distances 0, 2.1 and 3.4, for example, give 3.4. Without a roof buffer, roof section,
        /// matching crease or positive distance, the default 4.5 is returned, and exceptions are
        /// logged and return the current result.
        /// </summary>
        private double GetSectionWidthFromSurface(Crease crease)
        {
            double result = 4.5;
            double maxDistance = -1.0;

            if (this.mTheRoofBuffer == null)
            {
                return result;
            }

            try
            {
                // The roof section is looked up through the left section, or the right when there
                // is no left. The crease is then picked among its crease children by CreaseIndex.
                BaseRoofSection baseRoofSection = this.mTheRoofBuffer.FindRoofSection((this.mSecLeft ?? this.mSecRight).BaseObjectReference);
                if (baseRoofSection == null)
                {
                    return result;
                }

                BaseObjectCollList baseObjectCollList = baseRoofSection.FindChildren(typeof(BaseRoofCrease), false);

                if (baseObjectCollList.Count < 1)
                {
                    return result;
                }


                if (crease.CreaseIndex >= baseObjectCollList.Count)
                {
                    return result;
                }


                BaseRoofCrease baseRoofCrease = baseObjectCollList[crease.CreaseIndex] as BaseRoofCrease;
                // The crease reference is copied onto the section crease before GetSurfaces is
                // called on it. This is a side effect even when the width ends up at the default.
                crease.CreaseReference = baseRoofCrease.CreaseProperties.Data.CreaseReference;


                Vector2 edgePoint = new Vector2();
                Line2 referenceLine = new Line2(baseRoofSection.SectionProperties.Data.ReferenceEdge);

                Poly3List surfaces = crease.GetSurfaces();
                foreach (CyRoofSurface surface in surfaces)
                {
                    foreach (CyRoofEdge edge in surface.Points)
                    {
                        edgePoint.x = edge.x;
                        edgePoint.y = edge.y;

                        double distanceTo = referenceLine.GetDistanceTo(edgePoint);
                        if (distanceTo > 0.0 && distanceTo > maxDistance)
                        {
                            maxDistance = distanceTo;
                        }
                    }
                }

                if (maxDistance > 0.0)
                {
                    result = maxDistance;
                }
                return result;
            }
            catch (Exception ex)
            {

                Logging.Log(null, ex.StackTrace, LoggingType.eDebug);

                return result;
            }

        }

        #region create section pair

        /// <summary>
        /// Builds a separate, already computed calculator for the roof section a shed dormer sits
        /// on, or returns null when there is none. It works on clones of the parent section and its
        /// opposite, linked to each other, so computing them does not alter mDormerParentSection.
        /// The new calculator shares this calculator's roof buffer.
        /// </summary>
        protected SectionPairCalculator CreateParentRoofSection()
        {
            if (!this.mDormerWithShed || this.mDormerParentSection == null)
            {
                return null;
            }
            Section dormerParentSection = this.mDormerParentSection;


            Section secLeft = dormerParentSection.Clone() as Section;
            Section secRight = null;
            if (secLeft.OppoSection != null)
            {
                secRight = (secLeft.OppoSection.Clone() as Section);
                secLeft.OppoSection = secRight;
                secRight.OppoSection = secLeft;
            }
            SectionPairCalculator parentRoof = new SectionPairCalculator(secLeft, secRight, mTheRoofBuffer);

            parentRoof.ComputeSection();
            return parentRoof;
        }


        /// <summary>
        /// Rebuilds the whole sketch. The order matters: the parent roof must be computed before
        /// this pair so ComputeSection can trim the dormer crease against it, and the parent is
        /// drawn before the pair so the pair paints over it. Exceptions are only logged, which can
        /// leave a partly filled sketch.
        /// </summary>
        public virtual void CreateSectionPair(int LeftHighlightCreaseIndex, int RightHighlightCreaseIndex)
        {
            try
            {
                sketchDynamic.Clear(false);
                sketchDynamic.DecimalPlaces = 3;
                this.mLeftHighlightedIndex = LeftHighlightCreaseIndex;
                this.mRightHighlightedIndex = RightHighlightCreaseIndex;
                SectionPairCalculator parentRoof = this.CreateParentRoofSection();
                this.ComputeSection(parentRoof);
                this.CreateBackSectionForDormer(parentRoof);
                this.DrawSectionPair();
                sketchDynamic.ZoomAll(20);
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.eDebug);
            }
        }

        /// <summary>
        /// Draws only the parent's left section, transparent, over a see-through ceiling as wide as
        /// that section. Nothing is drawn when there is no parent roof.
        /// </summary>
        protected void CreateBackSectionForDormer(SectionPairCalculator parentRoof)
        {
            if (parentRoof == null)
            {
                return;
            }


            this.DrawCeilingArea(parentRoof.mSecLeft.SectionWidth, this.mCeilingHeight, true);
            this.DrawSection(parentRoof.mSecLeft, true, true);
            return;
        }



        /// <summary>
        /// compute section
        /// </summary>
        /// <returns>
        /// true if computing was successull else false
        /// </returns>
        public bool ComputeSection()
        {
            // With two sections, the ridge point is where both rafter lines meet, and it sets both
            // last crease widths when it lies inside the ceiling and the left section has
            // automatic width. With one section, the width may come from the roof surfaces.
            // Returns false when there is no section, when both last creases are verges, or on an
            // exception, which is logged.
            try
            {
                mNeedComputeSurfaces = true;

                if (mSecLeft == null && mSecRight == null)
                {
                    return false;
                }



                // Pair path. Both sections need their parents set and their creases calculated
                // before their last creases are read, because the ridge geometry below works from
                // those results.
                if (mSecLeft != null && mSecRight != null)
                {
                    this.mSecLeft.SetParents();
                    this.mSecLeft.CalcCreases();
                    this.mSecRight.SetParents();
                    this.mSecRight.CalcCreases();
                    double ceilingWidth = this.mSecLeft.CeilingWidth;
                    Crease crease = this.mSecLeft.LastCrease;
                    Crease crease2 = this.mSecRight.LastCrease;
                    if (crease.IsVerge && crease2.IsVerge)
                    {
                        return false;
                    }
                    double intersectionX = 0.0;
                    double leftStartX = 0.0;
                    if (crease.IsVerge)
                    {
                        leftStartX = crease.LayerDistance;
                    }
                    // Left rafter line: it starts at (0, LayerHeight), or at LayerDistance for a
                    // verge, and rises at the crease pitch. For a verge, CreateParallel writes a
                    // copy shifted by the overhang back into the same line.
                    Line2 leftRafterLine = new Line2();
                    leftRafterLine.p1.y = crease.LayerHeight;
                    leftRafterLine.p1.x = leftStartX;
                    leftRafterLine.p2.x = leftRafterLine.p1.x + 100.0 * Util.Cos(crease.Pitch);
                    leftRafterLine.p2.y = leftRafterLine.p1.y + 100.0 * Util.Sin(crease.Pitch);
                    if (crease.IsVerge)
                    {
                        leftRafterLine.CreateParallel(-crease.Overhang, leftRafterLine);
                    }
                    // Right rafter line: the mirror of the left one. It starts at the ceiling
                    // width, minus LayerDistance for a verge, and rises towards smaller x.
                    double rightStartX = ceilingWidth;
                    if (crease2.IsVerge)
                    {
                        rightStartX -= crease2.LayerDistance;
                    }
                    Line2 rightRafterLine = new Line2();
                    rightRafterLine.p1.y = crease2.LayerHeight;
                    rightRafterLine.p1.x = rightStartX;
                    rightRafterLine.p2.x = rightRafterLine.p1.x - 100.0 * Util.Cos(crease2.Pitch);
                    rightRafterLine.p2.y = rightRafterLine.p1.y + 100.0 * Util.Sin(crease2.Pitch);
                    if (crease2.IsVerge)
                    {
                        rightRafterLine.CreateParallel(-crease2.Overhang, rightRafterLine);
                    }
                    Vector2 ridgePoint = new Vector2();
                    leftRafterLine.IntersectLine(rightRafterLine, ridgePoint);
                    bool ridgeWithinWidth = false;
                    intersectionX = ridgePoint.x;
                    // Example: ceiling width 10, both pitches 45 degrees, both layer heights 0 and
                    // both LayerDistances 0.5. The lines from (0,0) and (10,0) meet at x = 5,
                    // which lies between 0.5 and 9.5, so each crease width becomes 4.5. A ridge
                    // outside that range leaves both widths unchanged.
                    if (intersectionX > crease.LayerDistance && intersectionX < ceilingWidth - crease2.LayerDistance && (crease.ParentSection as Section).AutoSectionWidth)
                    {
                        ridgeWithinWidth = true;
                    }
                    if (ridgeWithinWidth)
                    {
                        // This test repeats the ridgeWithinWidth condition, so inside this block the else
                        // branch is never reached.
                        if ((crease.ParentSection as Section).AutoSectionWidth)
                        {
                            crease.SectionWidth = ridgePoint.x - crease.LayerDistance;
                            crease2.SectionWidth = ceilingWidth - ridgePoint.x - crease2.LayerDistance;
                            crease.ComputeHeight();
                            crease2.ComputeHeight();
                        }
                        else
                        {
                            if (Util.Abs(crease.SectionWidth) < 0.00001 && !crease.IsVerge)
                            {
                                crease.SectionWidth = 4.0;
                            }
                            if (Util.Abs(crease.SectionWidth) < 0.00001 && !crease.IsVerge)
                            {
                                crease.SectionWidth = 4.0;
                            }
                        }
                    }
                    // Verge creases end up with width 0 whatever the ridge calculation gave.
                    if (crease.IsVerge)
                    {
                        crease.SectionWidth = 0.0;
                    }
                    if (crease2.IsVerge)
                    {
                        crease2.SectionWidth = 0.0;
                    }

                    // Both ridge purlins are recomputed, but only the left section's ridge straps.
                    // The left section is the one whose straps DrawSection draws.
                    this.mSecLeft.ComputeRidgePurlin(false);
                    this.mSecLeft.RidgeStraps.Compute();
                    this.mSecRight.ComputeRidgePurlin(false);


                    crease.Battens.Compute();
                    crease2.Battens.Compute();

                    // Eaves heights are derived from the layer heights only after the widths and
                    // battens above are final.
                    crease.EavesHeight = crease.GetEavesHeight(crease.LayerHeight);
                    crease2.EavesHeight = crease2.GetEavesHeight(crease2.LayerHeight);


                    this.mSecLeft.EavesCapCrease.Compute();
                    this.mSecRight.EavesCapCrease.Compute();


                }
                else
                {
                    Section section;
                    if (mSecLeft != null)
                    {
                        section = this.mSecLeft;
                    }
                    else if (mSecRight != null)
                    {
                        section = this.mSecRight;
                    }
                    else
                    {
                        return false;
                    }

                    Crease crease3 = section.LastCrease;
                    section.SetParents();
                    section.CalcCreases();

                    // In the single-section path the surfaces need recomputing only when the
                    // section's creases differ from those stored in the roof buffer.
                    this.mNeedComputeSurfaces = SectionDiffersFromRoof(section);

                    // A section with automatic width takes its last crease width from the roof
                    // surfaces, unless surface widths have been switched off.
                    if (section.AutoSectionWidth && this.mGetHipSectionWidthFromSurface)
                    {
                        crease3.SectionWidth = GetSectionWidthFromSurface(crease3);
                    }


                    // A verge needs no purlins or battens. Returning here also skips the standards
                    // ridge-purlin step below.
                    if (crease3.IsVerge)
                    {
                        crease3.SectionWidth = 0.0;
                        crease3.EavesHeight = crease3.GetEavesHeight();
                        return true;
                    }
                    crease3.EavesHeight = crease3.GetEavesHeight();
                    crease3.ComputeCentrePurlins();
                    crease3.Battens.Compute();

                    crease3.EavesHeight = crease3.GetEavesHeight();
                }
                // In standards mode the left ridge purlin and straps are recomputed with the
                // standards argument after either path, replacing the pair-path results.
                if (mSetStandards && mSecLeft != null)
                {
                    mSecLeft.ComputeRidgePurlin(true);
                    mSecLeft.RidgeStraps.Compute();
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.eDebug);
                return false;
            }
        }
        #endregion


        /// <summary>
        /// compute section 
        /// </summary>
        /// <returns> 
        /// true if successfull otherwise false
        /// </returns>
        public bool ComputeSection(SectionPairCalculator parentRoof)
        {
            try
            {
                // Runs the plain computation first. With a parent roof, it then trims a dormer
                // crease so it ends where its rafter meets the parent roof. The dormer crease must
                // be the first crease of mSecLeft. The result of the plain computation is returned
                // unchanged.
                bool creaseIsCorrectioned = ComputeSection();

                if (creaseIsCorrectioned && parentRoof != null)
                {
                    Crease creaseFromThisRoofSection = mSecLeft.RoofCreases[0] as Crease;
                    if (creaseFromThisRoofSection.Typ == eCreaseTyp.eDormer)
                    {
                        // The old joint is cleared first, so a dormer whose rafter no longer meets
                        // the parent roof is left unjointed.
                        creaseFromThisRoofSection.JointedCrease = null;

                        Vector2 reference = new Vector2();
                        Line2 rafterLine = creaseFromThisRoofSection.GetRafterLine();
                        // Shifting the rafter by DormerOffsetX moves it into the parent section's
                        // coordinates before the intersection. The same offset is subtracted again
                        // when the width is derived.
                        rafterLine.p1.x += this.DormerOffsetX;
                        rafterLine.p2.x += this.DormerOffsetX;
                        Crease intersectionCrease = parentRoof.mSecLeft.GetIntersectionPoint(rafterLine, reference);

                        if (intersectionCrease != null)
                        {
                            // Example: an intersection at x = 6.2, LayerDistance 0.4 and an offset
                            // of 2.0 give a width of 3.8. Any result below 0.1, including negative
                            // values, is raised to 0.1. Creases and battens are then recalculated
                            // for the new width.
                            creaseFromThisRoofSection.SectionWidth = creaseFromThisRoofSection.FixWidth = Util.Max(0.1, reference.x - creaseFromThisRoofSection.LayerDistance - this.DormerOffsetX);
                            creaseFromThisRoofSection.JointedCrease = intersectionCrease;
                            mSecLeft.CalcCreases();
                            creaseFromThisRoofSection.Battens.Compute();
                        }
                    }
                }
                return creaseIsCorrectioned;
            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
                return false;
            }

        }

        /// <summary>
        /// sketch dynamic member from sectionpaircalculator
        /// </summary>
        /// <param name="sketch"></param>

        public void UpdateSketchDynamic(SketchDynamic sketch)
        {
            // Replaces the contents of a caller's sketch with this calculator's primitives. The
            // same element objects and controls are passed on, together with the decimal places,
            // and the view is zoomed with a margin of 20.
            sketch.Clear(false);
            sketch.DecimalPlaces = sketchDynamic.DecimalPlaces;
            SketchItemList primitives = sketchDynamic.GetPrimitives();
            foreach (SketchItem si in primitives)
            {
                sketch.AddPrimitive(si.Element, si.Control);
            }
            sketch.ZoomAll(20);

        }
        /// <summary>
        /// get data to compute or to draw
        /// </summary>
        /// <param name="baseSection1"></param>
        /// <param name="outLeft"></param>
        /// <param name="outRight"></param>
        /// <param name="sectionChanged"></param>
        /// <returns></returns>
        public static bool InitSectionPairData(BaseRoofSection baseSection1, ref Section outLeft, ref Section outRight, ref bool sectionChanged)
        {

            // Builds Section objects for a roof section and its opposite. The first is unmirrored,
            // the second mirrored, and both outputs are reset to null first. Outside a dormer the
            // section needs a parent roof shape, or false is returned. A missing opposite still
            // gives true with only outLeft filled. Exceptions are logged and return false.
            try
            {
                BaseDormerShape baseDormerShape = null;
                BaseRoofShape baseRoofShape = null;
                outLeft = (outRight = null);
                BaseRoofSection oppoSection = baseSection1.OpposideSection;
                baseDormerShape = (baseSection1.FindParent(typeof(BaseDormerShape)) as BaseDormerShape);
                if (baseDormerShape == null)
                {

                    baseRoofShape = baseSection1.ParentRoofShape;
                    if (baseRoofShape == null)
                    {
                        return false;
                    }

                }
                if (baseSection1 != null)
                {
                    baseSection1.CreateAndFillSectionData(ref outLeft);
                    outLeft.Mirroring = false;
                }
                if (oppoSection != null)
                {
                    oppoSection.CreateAndFillSectionData(ref outRight);
                    outRight.Mirroring = true;
                }
                // On a normal roof the section found earlier in the roof's section list becomes
                // the left one. If the opposite has the smaller index the two are swapped and
                // sectionChanged is set; it is never reset, so the caller's initial value is kept
                // otherwise. Only this path links the sections as opposites, so dormer sections
                // come back unlinked.
                if (baseDormerShape == null && baseRoofShape != null && outLeft != null && outRight != null)
                {
                    int leftIndex = baseRoofShape.FindRoofSectionIndex(baseSection1);
                    int rightIndex = baseRoofShape.FindRoofSectionIndex(oppoSection);
                    if (rightIndex < leftIndex)
                    {
                        Section section = outLeft;
                        outLeft = outRight;
                        outRight = section;
                        sectionChanged = true;
                    }
                    outLeft.OppoSection = outRight;
                    outRight.OppoSection = outLeft;
                }
                return true;
            }
            catch (Exception ex)
            {

                Logging.Log(null, ex.StackTrace, LoggingType.eDebug);

                return false;
            }

        }

        #region Helper

        /// <summary>
        /// Any section type other than right yields the left section.
        /// </summary>
        public Section GetSection(eSectionType secType)
        {
            switch (secType)
            {
                case eSectionType.eLeft:
                    return this.mSecLeft;
                case eSectionType.eRight:
                    return this.mSecRight;
                default:
                    return this.mSecLeft;
            }
        }

        /// <summary>
        /// Distance between this pair's reference edge and the dormer parent's. It is measured from
        /// the start of the parent's edge to its perpendicular foot on mSecLeft's edge, and is 0
        /// without a parent section. It is used to shift the dormer relative to the parent roof
        /// when drawing and when trimming the dormer crease.
        /// </summary>
        public double DormerOffsetX
        {
            get
            {
                if (mDormerParentSection == null)
                {
                    return 0.0;
                }
                Line3 l1 = mSecLeft.ReferenceEdge;
                Line3 l2 = mDormerParentSection.ReferenceEdge;
                Vector3 p = l1.PerpendicularPoint(l2.p1);
                return p.GetDistanceTo(l2.p1);
            }
        }
        #endregion
    }

}
