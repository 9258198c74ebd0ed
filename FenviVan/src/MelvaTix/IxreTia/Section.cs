/*
 * Models one section of a roof as an ordered list of Crease profiles, running from the wall at
 * index 0 up to the ridge at the last index, together with an eaves projection edge bound to the
 * first crease, ridge straps bound to the last crease, and an eaves cap. CalcCreases walks the
 * creases in order. The first crease gets default wall measures, and each later crease is placed
 * from its predecessor's geometry, which in turn sets the predecessor's width. Ridge placement
 * (ComputeRidgePurlin, ComputeRidgeSupportHeight) combines this section's last crease with the
 * opposite section's last crease. Init(Section) links the opposite section and binds the child
 * parts, so it is expected once the creases exist. Copying, cloning and serialization carry the
 * edge, the straps and the Guid that points back to the source section in the parent roof.
 */
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Runtime.Serialization;

namespace FenviVan.MelvaTix.IxreTia
{
    [Serializable()]
    public partial class Section : RoofSection
    {
        /// <summary>
        /// Guid of the matching section in the parent roof shape.
        /// CreateClonedSectionWithOneSectionRoof and AddDormer look the section up by it. It stays
        /// Guid.Empty until a constructor, a copy or the property sets it.
        /// </summary>
        private Guid baseObjectReference = Guid.Empty;
        /// <summary>
        /// Not serialized, so after deserialization it is null until Init or EavesCapCrease creates
        /// it.
        /// </summary>
        private EavesCap cap;
        /// <summary>
        /// Bound to the first crease by Init and the copy methods.
        /// </summary>
        private ProjectionEdge edge;
        /// <summary>
        /// Bound to the last crease by Init and the copy methods.
        /// </summary>
        private TiePiece ridgeStraps;

        /// <summary>
        /// When true, Init(Section) skips removing shared tie pieces, and MirrorPosition measures
        /// from the far side of the ceiling width.
        /// </summary>
        private bool mirroring = false;

        #region private members

        /// <summary>
        /// Opaque caller data; the copy methods assign the reference rather than cloning it.
        /// </summary>
        private object objectTag = null;
        /// <summary>
        /// Read by MirrorPosition and exposed through DrawOffset.
        /// </summary>
        private double drawingOffset = 0;

        #endregion

        #region Constructors

        /// <summary>
        /// Replaces whatever creases the base constructor built with a single Crease. Edge, straps
        /// and cap remain null until Init runs.
        /// </summary>
        public Section(Line3 refLine, bool mirroring)
            : base(refLine)
        {
            // Clearing first guarantees exactly one crease, and NewCrease makes it a Crease, which
            // the rest of the class casts to.
            this.RoofCreases.Clear();
            this.RoofCreases.Add(this.NewCrease());

            this.mirroring = mirroring;

        }

        /// <summary>
        /// Converts a generic RoofSection by rebuilding every crease as a Crease, then records the
        /// Guid of the source section.
        /// </summary>
        public Section(RoofSection source, Guid baseObjectReference)
            : base(source)
        {
            // Holds the list filled by base(source) before the field is replaced, so the loop
            // reads the old creases while the new list fills.
            RoofCreaseList srcCreases = this.RoofCreases;
            this.roofCreases = new RoofCreaseList();

            Crease c;
            foreach (RoofCrease rf in srcCreases)
            {
                c = new Crease(this);
                c.CopyValuesFrom(rf);
                c.Overhang = rf.Overhang;
                // Eaves height is recomputed from the new crease's own Height instead of being
                // taken over.
                c.EavesHeight = c.GetEavesHeight(c.Height);
                this.roofCreases.Add(c);
            }

            // Runs after the list swap so the first crease and the base purlin props point at the
            // new Crease objects, not the discarded ones.
            this.SetParents();
            this.baseObjectReference = baseObjectReference;
        }

        public Section(Section source)
            : base(source)
        {
            // Clones edge, straps and cap from the source. SetParents then re-attaches the first
            // crease.
            CopyValuesFrom(source);
            SetParents();
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Restores only the keys written by GetObjectData. The cap is not stored, and mirroring
        /// keeps its field initializer value of false.
        /// </summary>
        protected Section(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.edge = (ProjectionEdge)info.GetValue("Edge", typeof(ProjectionEdge));
            this.ridgeStraps = (TiePiece)info.GetValue("RidgeStraps", typeof(TiePiece));
            this.baseObjectReference = (Guid)info.GetValue("BaseObjectReference", typeof(Guid));
        }

        /// <summary>
        /// Key names must match the ones read in the serialization constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Edge", this.edge);
            info.AddValue("RidgeStraps", this.ridgeStraps);
            info.AddValue("BaseObjectReference", this.baseObjectReference);
        }

        #endregion

        /// <summary>
        /// Lets base-class code that creates creases receive the Crease subtype used by all casts
        /// here.
        /// </summary>
        public override RoofCrease NewCrease()
        {
            return new Crease(this);
        }

        /// <summary>
        /// Requires at least one crease. Existing parts are re-bound with their own Init rather
        /// than replaced, so their settings survive; only missing parts are created.
        /// </summary>
        public void Init()
        {
            if (this.edge == null)
                this.edge = new ProjectionEdge(this.RoofCreases[0] as Crease);
            else
                this.edge.Init(this.RoofCreases[0] as Crease);

            if (this.ridgeStraps == null)
                this.ridgeStraps = new TiePiece(this.LastCrease, eTiePieceType.eRidgeStraps);
            else
                this.ridgeStraps.Init(this.LastCrease);

            if (this.cap == null)
                this.cap = new EavesCap(this);
            else
                this.cap.Init(this);

        }

        /// <summary>
        /// Stores the opposite section first, because Init and the ridge code read it.
        /// </summary>
        public void Init(Section oppositeSection)
        {
            this.OppoSection = oppositeSection;

            // Unless mirroring, every tie piece of this section removes, in each opposite crease,
            // the first opposite tie piece it overlays. Overlapping tie pieces therefore remain
            // only on this side.
            if (!this.Mirroring && this.OppoSection != null)
            {
                Crease c1;
                TiePiece t1;
                Crease c2;

                var enumC1 = this.RoofCreases.GetEnumerator();

                while (enumC1.MoveNext())
                {
                    c1 = (Crease)enumC1.Current;

                    var enumT1 = c1.TiePieces.GetEnumerator();

                    while (enumT1.MoveNext())
                    {
                        t1 = (TiePiece)enumT1.Current;

                        var enumC2 = this.OppoSection.RoofCreases.GetEnumerator();

                        while (enumC2.MoveNext())
                        {
                            c2 = (Crease)enumC2.Current;

                            // Breaking right after Remove ends the foreach before it continues
                            // over the changed collection, so at most one piece per opposite
                            // crease is removed for each t1.
                            foreach (TiePiece t2 in c2.TiePieces)
                            {
                                if (TiePiece.IsOverlayed(t1, t2))
                                {
                                    c2.TiePieces.Remove(t2);
                                    break;
                                }
                            }
                        }
                    }
                }

            }

            // Child parts are bound after the opposite link and the tie-piece pruning.
            this.Init();
        }
        /// <summary>
        /// Builds a new one-section roof holding a clone of the source section found by
        /// BaseObjectReference, and returns that clone's section data. It returns null when the
        /// parent is not a BaseRoofShape, when a roof or clone cannot be built, or when any
        /// exception occurs, which is logged.
        /// </summary>
        public override RoofSection CreateClonedSectionWithOneSectionRoof()
        {
            try
            {
                BaseRoofShape moriginal = this.ParentObject as BaseRoofShape;

                if (moriginal == null)
                    return null;

                RoofStyleProperties prs = null;

                // The first properties entry is cloned only when it is roof-style properties;
                // otherwise a new default set is used.
                if (moriginal.Properties[0] is RoofStyleProperties)
                {
                    prs = ((RoofStyleProperties)moriginal.Properties[0]).Clone() as RoofStyleProperties;

                    // The cloned properties must not carry the section list of the original roof.
                    if (prs != null)
                        prs.RoofSections.Clear();
                }

                if (prs == null)
                    prs = new RoofStyleProperties();

                BaseRoofShape mnuevo = moriginal.NewRoof(null, false) as BaseRoofShape;

                if (mnuevo == null)
                    return null;

                mnuevo.Properties.Add(prs);
                // The new roof shares the original roof's document.
                mnuevo.Document = moriginal.Document;

                BaseRoofSection seccionOriginal = moriginal.FindRoofSection(this.BaseObjectReference);
                BaseRoofSection seccionNueva = seccionOriginal.CloneWithChildren(null, true, typeof(BaseRoofSurface)) as BaseRoofSection;

                if (seccionNueva == null)
                    return null;

                mnuevo.AddChildElement(seccionNueva, false);

                // Re-parents the returned section data to the new roof so it no longer refers to
                // the original.
                seccionNueva.SectionProperties.Data.ParentObject = mnuevo;

                return seccionNueva.SectionProperties.Data;
            }
            catch (Exception f)
            {
                Logging.Log(null, f);
                return null;
            }
        }

        /// <summary>
        /// Reattaches the first crease and three base purlin/prop objects to the first crease. It
        /// then resets that crease to start at the wall with zero layer distance. The base call
        /// comes last.
        /// </summary>
        public override void SetParents()
        {
            this.RoofCreases[0].ParentSection = this;
            base.InferiorPurlin.ParentCrease = this.RoofCreases[0];
            base.JampSillProps.ParentCrease = this.RoofCreases[0];
            base.JampPurlProps.ParentCrease = this.RoofCreases[0];

            Crease c = this.RoofCreases[0] as Crease;

            if (c != null)
            {
                //{ Ajusto a la distancia del alero a muro }

                c.Height = c.GetHeightAboutWall();
                c.LayerDistance = 0;
                // Layer height and Height are both taken from the height above the wall.
                c.LayerHeight = c.Height;
            }

            base.SetParents();
        }

        /// <summary>
        /// Adds the dormer to the source section in the parent roof, found by baseObjectReference,
        /// rather than to this object. It returns silently when there is no BaseRoofShape parent,
        /// and exceptions are logged.
        /// </summary>
        public override void AddDormer(BaseDormer dormer)
        {
            try
            {
                BaseRoofShape moriginal = this.ParentObject as BaseRoofShape;

                if (moriginal == null)
                    return;

                BaseRoofSection section = moriginal.FindRoofSection(this.baseObjectReference);
                section.AddChildElement(dormer, false);
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        #region Initialization

        /// <summary>
        /// Recomputes each crease's eaves height from its current Height; it does not change Height
        /// or the layer values.
        /// </summary>
        public override void InitCreasesOfSection()
        {
            Crease c;

            foreach (RoofCrease rf in this.RoofCreases)
            {
                c = (Crease)rf;
                c.EavesHeight = c.GetEavesHeightRefHeight(c.Height);
            }
        }
        /// <summary>
        /// Drops purlins whose top (SuppHeight + Size.y) lies above the crease top (Height +
        /// SectionHeight) or below the eaves height. Example: Height 3, SectionHeight 2, eaves 2.5.
        /// A top at 4.8 + 0.3 = 5.1 is above 5 and is removed, and a top at 2.0 + 0.2 = 2.2 is
        /// below 2.5 and is removed.
        /// </summary>
        internal void Control_SectionsPurlinsChanged()
        {
            foreach (RoofCrease rf in this.RoofCreases)
            {
                Crease c = (Crease)rf;
                TemplatePurlinCollection purlinsColAux = new TemplatePurlinCollection();

                foreach (TemplatePurlin p in c.Purlins)
                {
                    // Creases with no meaningful section height keep all their purlins.
                    if (c.SectionHeight > 1e-5)
                    {
                        double h_aux = c.Height + c.SectionHeight;

                        if (p.SuppHeight + p.Size.y > h_aux || p.SuppHeight + p.Size.y < c.EavesHeight)
                        {
                            purlinsColAux.Add(p);
                        }
                    }
                }

                // Removal happens in a second loop because the first loop is still enumerating
                // c.Purlins.
                foreach (TemplatePurlin p in purlinsColAux)
                {
                    c.Purlins.Remove(p);
                }
            }
        }

        /// <summary>
        /// Returns a crease, not a point; interPt is filled by IntersectLine. The first crease
        /// whose rafter line meets topLine is taken when it is the last crease or when the lines
        /// are coincident or collinear. A plain crossing with any other crease is passed over, and
        /// null means no match.
        /// </summary>
        public Crease GetIntersectionPoint(Line2 topLine, Vector2 interPt)
        {
            //{CalcularInterseccion del tirante con las cabezas de las cruces para calcular limatesa}

            Crease c;
            Line2 creaseLine;
            Line2.IntersectLineResult res;
            Crease candidate = null;

            foreach (RoofCrease rf in this.roofCreases)
            {
                c = (Crease)(rf);

                creaseLine = c.GetRafterLine();

                res = creaseLine.IntersectLine(topLine, interPt);

                if (res != Line2.IntersectLineResult.eNotIntersect)
                {
                    if (c.Equals(this.LastCrease))
                    {
                        candidate = c;
                        break;
                    }

                    if (res == Line2.IntersectLineResult.eCoincident || res == Line2.IntersectLineResult.eCollinear)
                    {
                        candidate = c;
                        break;
                    }
                }
            }

            return candidate;
        }
        /// <summary>
        /// Sets up the first crease at the wall. A section with a fixed width gets a width of 1 on
        /// a non-verge crease whose width is near zero. Layer distance becomes 0, layer height and
        /// Height come from the height above the wall, and eaves height is derived from that.
        /// </summary>
        private static void GetDefaultCreaseMeasures(Crease c)
        {
            if (c == null)
                return;

            Section parentSection = c.ParentSection as Section;

            if (parentSection != null && !parentSection.AutoSectionWidth && !c.IsVerge && Util.Abs(c.SectionWidth) < 1e-5)
                c.SectionWidth = 1;

            c.LayerDistance = 0;

            c.LayerHeight = c.GetHeightAboutWall();
            c.Height = c.LayerHeight;

            c.EavesHeight = c.GetEavesHeight(c.LayerHeight);
        }
        /// <summary>
        /// At its call site the first argument is the earlier crease and the second the one being
        /// placed. After the geometric pass, if the first position is not at least 0.0001 lower
        /// than the second, the second is raised by the gap plus 0.1 and the pass repeats. Example:
        /// y values 3.2 and 3.0 give delta 0.3.
        /// </summary>
        private double CalcCrease(Crease c, Crease cPrev)
        {
            double ds = CalcCrease(c, cPrev, true);

            //{Ajustamos cuando la cruz de salida es más alta que la de referencia para que no se interseccionen }

            Vector2 p1 = c.GetCreasePos();
            Vector2 p2 = cPrev.GetCreasePos();

            if (p1.y > p2.y - 0.0001)
            {
                double delta = p1.y - p2.y + 0.1;

                cPrev.LayerHeight += delta;
                cPrev.EavesHeight += delta;

                ds = CalcCrease(c, cPrev, false);
            }

            return ds;
        }
        /// <summary>
        /// Sets the second crease's LayerHeight and LayerDistance from where the first crease's
        /// wall line reaches the second's eaves height, shifted back by the second's overhang. It
        /// returns a width that is replaced only in the lower-pitch branch and is otherwise 1.
        /// </summary>
        private double CalcCrease(Crease c, Crease cPrev, bool exceptionFix)
        {
            double l = 1;

            if (c.Pitch < cPrev.Pitch)//Salgo menos inclinada -----------------------------------------------------------------
            {
                Line2 primerCrzSinVuelo = new Line2(c.GetCreaseLine(eDirectionLineRefPoint.eWallPoint, false));
                Line2 alturaCruzLegada = new Line2(0, cPrev.EavesHeight, 1, cPrev.EavesHeight);

                Vector2 vFrontX = new Vector2();
                Vector2 vTodoFrontVuelo = new Vector2();
                Vector2 vAux = new Vector2();

                // vFrontX is where the first crease's line without overhang reaches the second
                // crease's eaves height.
                if (primerCrzSinVuelo.IntersectLine(alturaCruzLegada, vFrontX) != Line2.IntersectLineResult.eNotIntersect)
                {

                    Vector2 pIntAux = new Vector2(vFrontX.x - cPrev.Overhang, vFrontX.y);

                    Vector2 vDirAux = new Vector2(Util.Cos(cPrev.Pitch), Util.Sin(cPrev.Pitch));
                    // A line at the second crease's pitch through the point set back by its
                    // overhang.
                    Line2 vueloLineaDcha = new Line2(pIntAux, pIntAux + vDirAux);

                    Line2 vueloLineaArriba = new Line2(vFrontX, new Vector2(vFrontX.x, vFrontX.y + 1));

                    // Example at 45° with vFrontX (2.5, 3) and overhang 0.5: the pitch line starts
                    // at (2, 3) and meets x = 2.5 at (2.5, 3.5). It crosses x = 0 at y = 1, giving
                    // LayerHeight 1 and LayerDistance 2.5.
                    if (vueloLineaDcha.IntersectLine(vueloLineaArriba, vTodoFrontVuelo) != Line2.IntersectLineResult.eNotIntersect)
                    {
                        Line2 vueloLineaMitad = new Line2(pIntAux, vTodoFrontVuelo);

                        Line2 saidaCrzVertical = new Line2(0, 0, 0, 1);

                        if (vueloLineaDcha.IntersectLine(saidaCrzVertical, vAux) != Line2.IntersectLineResult.eNotIntersect)
                        {
                            cPrev.LayerHeight = vAux.y;
                        }

                        cPrev.LayerDistance = vTodoFrontVuelo.x;

                        // The width is measured from the first crease's layer distance to the new
                        // meeting point.
                        l = vTodoFrontVuelo.x - c.LayerDistance;
                    }
                }
            }
            else//Salgo más inclinada -----------------------------------------------------------------------------------------
            {
                Line2 primerCrzSinVuelo = new Line2(c.GetCreaseLine(eDirectionLineRefPoint.eWallPoint, false));
                Line2 alturaCruzLegada = new Line2(0, cPrev.EavesHeight, 1, cPrev.EavesHeight);

                Vector2 vFrontX = new Vector2();
                Vector2 vTodoFrontVuelo = new Vector2();
                Vector2 vAux = new Vector2();

                if (primerCrzSinVuelo.IntersectLine(alturaCruzLegada, vFrontX) != Line2.IntersectLineResult.eNotIntersect)
                {
                    Vector2 pIntAux = new Vector2(vFrontX.x - cPrev.Overhang, vFrontX.y);

                    Vector2 vDirAux = new Vector2(Util.Cos(cPrev.Pitch), Util.Sin(cPrev.Pitch));

                    Line2 vueloLineaDcha = new Line2(pIntAux, pIntAux + vDirAux);

                    // Here the meeting point is taken on the first crease's own line instead of a
                    // vertical.
                    if (primerCrzSinVuelo.IntersectLine(vueloLineaDcha, vTodoFrontVuelo) != Line2.IntersectLineResult.eNotIntersect)
                    {
                        Vector2 vueloLineaMitad = new Vector2(vFrontX);

                        if (pIntAux.GetDistanceTo(vTodoFrontVuelo) > 0.0001)
                        {
                            Line2 creaseVuelo = new Line2(pIntAux, vTodoFrontVuelo);

                            // Foot of the perpendicular from vFrontX to the overhang segment, and
                            // the offset back to vFrontX.
                            Vector2 vFrontVuelo = new Vector2(creaseVuelo.PerpendicularPoint(vFrontX));
                            Vector2 vDifAux = new Vector2(vFrontX - vFrontVuelo);

                            double longitud = creaseVuelo.Length * vDirAux.x;
                            double porcentaje = 1;

                            // The fraction is 1 minus overhang over the horizontal run. Example:
                            // overhang 0.5, segment length 2 and cosine 0.5 give 1 - 0.5/1 = 0.5,
                            // halfway toward vFrontX. A near-zero run keeps the fraction at 1,
                            // which lands on vFrontX.
                            if (Util.Abs(longitud) > 1e-5)
                                porcentaje = 1 - (cPrev.Overhang / longitud);

                            vueloLineaMitad = vFrontVuelo + (vDifAux * porcentaje);
                        }

                        Line2 creaseVueloMitad = new Line2(vueloLineaMitad, vueloLineaMitad + vDirAux);

                        Line2 saidaCrzVertical = new Line2(0, 0, 0, 1);

                        if (creaseVueloMitad.IntersectLine(saidaCrzVertical, vAux) != Line2.IntersectLineResult.eNotIntersect)
                        {
                            // Layer values change only when the shifted pitch line meets both the
                            // x = 0 vertical and the first crease's line; vTodoFrontVuelo is
                            // overwritten with the latter point.
                            if (creaseVueloMitad.IntersectLine(primerCrzSinVuelo, vTodoFrontVuelo) != Line2.IntersectLineResult.eNotIntersect)
                            {
                                cPrev.LayerHeight = vAux.y;
                                cPrev.LayerDistance = vTodoFrontVuelo.x;
                            }
                        }
                    }
                }
            }

            return l;
        }
        /// <summary>
        /// Places crease index from index - 1, so index must be at least 1; CalcCreases only calls
        /// it that way. LayerHeight comes from one of three cases, then LayerDistance and a width
        /// l. That l becomes the previous crease's SectionWidth unless the previous crease is a
        /// verge.
        /// </summary>
        private void CalcCrease(int index, Crease c)
        {
            double l = 1;

            Crease cPrev = this.RoofCreases[index - 1] as Crease;

            if (cPrev == null)
                return;

            // For a verge, the last intersection lies on the horizontal at c's eaves height, so
            // LayerHeight becomes c.EavesHeight. This happens only when both earlier intersections
            // exist.
            if (c.IsVerge)
            {
                Line2 allerar_SinVuelo = new Line2(cPrev.GetCreaseLine(eDirectionLineRefPoint.eWallPoint, false));
                Line2 alturaLimatesa_Eaves = new Line2(0, c.EavesHeight, 100, c.EavesHeight);

                Vector2 vFrontX = new Vector2();
                Vector2 vTodoFrontVuelo = new Vector2();
                Vector2 vAux = new Vector2();
                Vector2 vAux2 = new Vector2();

                if (allerar_SinVuelo.IntersectLine(alturaLimatesa_Eaves, vFrontX) != Line2.IntersectLineResult.eNotIntersect)
                {
                    Vector2 pIntAux = new Vector2(vFrontX.x - c.Overhang, vFrontX.y);

                    Vector2 vDirAux = new Vector2(0, 100);

                    Line2 limaTesaDrch = new Line2(pIntAux, pIntAux + vDirAux);

                    if (allerar_SinVuelo.IntersectLine(limaTesaDrch, vTodoFrontVuelo) != Line2.IntersectLineResult.eNotIntersect)
                    {
                        Line2 saidaLimaTesaVert = new Line2(0, 0, 0, 100);

                        if (alturaLimatesa_Eaves.IntersectLine(saidaLimaTesaVert, vAux2) != Line2.IntersectLineResult.eNotIntersect)
                        {
                            c.LayerHeight = vAux2.y;
                        }
                    }
                }
            }
            else if (c.WithGarretRoofPurlin && cPrev.IsPurlinGarret)
            {
                c.LayerHeight = c.GetHeightAboutWall();
            }
            else
            {
                // Arguments go in the order (previous, current), which the pair helper expects.
                l = CalcCrease(cPrev, c);
            }

            if (c.IsVerge)
            {
                // Horizontal run between the two eaves heights along the previous pitch, less the
                // previous overhang. Example: eaves 4 and 3 at 45° give 1; with overhang 0.3, l =
                // 0.7, and a previous LayerDistance of 2 gives 2.7.
                double distH = (c.EavesHeight - cPrev.EavesHeight) / Util.Tan(cPrev.Pitch);
                l = distH - cPrev.Overhang;
                c.LayerDistance = l + cPrev.LayerDistance;
            }
            else if (c.WithGarretRoofPurlin || cPrev.Pitch > c.Pitch)
            {
                // When this crease has a garret purlin or is flatter than the previous one, its
                // start is where the two wall lines cross, and l spans from the previous layer
                // distance to that point.
                Line2 creaseC = new Line2(c.GetCreaseLine(eDirectionLineRefPoint.eWallPoint, false));
                Line2 creaseCPrev = new Line2(cPrev.GetCreaseLine(eDirectionLineRefPoint.eWallPoint, false));

                Vector2 vFrontX = new Vector2();

                if (creaseC.IntersectLine(creaseCPrev, vFrontX) != Line2.IntersectLineResult.eNotIntersect)
                {
                    c.LayerDistance = vFrontX.x;
                    l = vFrontX.x - cPrev.LayerDistance;
                }
            }

            // The previous crease gets its final width only now, so its height and battens are
            // recomputed here, whatever its CreateBattens flag.
            if (!cPrev.IsVerge)
            {
                cPrev.SectionWidth = l;
                cPrev.ComputeHeight();
                cPrev.Battens.Compute();
            }
        }

        /// <summary>
        /// Computes hall purlins for each crease that asks for them; errors are shown to the user.
        /// </summary>
        public void CalcHallPurlins()
        {
            try
            {
                for (int index = 0; index < this.RoofCreases.Count; index++)
                {
                    Crease c = this.RoofCreases[index] as Crease;

                    if (c.HallPurlins != null && c.HallPurlins.CreateHallPurlin)
                    {
                        c.HallPurlins.Compute();
                    }
                }
            }
            catch (Exception f)
            {
                Globals.ShowError(f);
            }
        }

        /// <summary>
        /// Order matters: each crease reads the layer distance its predecessor received in the
        /// previous iteration, and CalcCrease fixes the predecessor's width. Apart from the default
        /// on the first crease, the last crease's SectionWidth is left as it was. Errors are shown
        /// rather than thrown.
        /// </summary>
        public override void CalcCreases()
        {
            try
            {
                for (int index = 0; index < this.RoofCreases.Count; index++)
                {
                    Crease c = this.RoofCreases[index] as Crease;

                    if (c != null)
                    {
                        if (index == 0)
                            GetDefaultCreaseMeasures(c);
                        else
                            CalcCrease(index, c);

                        c.ComputeCentrePurlins();
                        c.ComputeTiePieces();

                        if (c.Battens != null && c.Battens.CreateBattens)
                            c.Battens.Compute();
                    }

                }


            }
            catch (Exception f)
            {
                Globals.ShowError(f);
            }
        }

        #endregion

        #region Purlins methods

        /// <summary>
        /// Places the ridge purlin and returns true only when it was placed against an opposite
        /// section. Without one, it returns false and, when setStandards is true, simply sets the
        /// purlin at the top end of the last crease.
        /// </summary>
        public bool ComputeRidgePurlin(bool setStandards)
        {
            try
            {
                Crease creaReference = this.LastCrease;
                Crease creaOpposite = null;

                if (this.OppoSection == null)
                {
                    if (setStandards)
                    {
                        RidgePurlin.SuppHeight = LastCrease.LayerHeight + LastCrease.SectionHeight - RidgePurlin.Size.y - LastCrease.GetVertWood(RidgePurlin.PlumbDis);
                        RidgePurlin.GroundDist = LastCrease.LayerDistance + LastCrease.SectionWidth;
                        return false;
                    }
                    return false;
                }
                else
                    creaOpposite = this.OppoSection.LastCrease;

                TemplatePurlin purlin = RidgePurlin;

                if (purlin.LocationType == ePurlinLocationType.ePlumb)
                {
                    // A centred plumb purlin is centred on the end of the last crease.
                    if (purlin.Alignment == ePurlinAlignment.eCenter)
                    {
                        purlin.GroundDist = creaReference.LayerDistance + creaReference.SectionWidth - purlin.Size.x / 2;
                        creaReference.GetSuppHeight(purlin);
                        return true;
                    }

                    double dAlpha = creaReference.Pitch;
                    double dBeta = creaOpposite.Pitch;

                    // Two lines from the purlin's bottom corners at 0 and Size.x, rising at each
                    // side's pitch. Their meeting point1 is the notch apex relative to the
                    // purlin's left edge. Example: both 45° and width 0.2 give (0.1, 0.1).
                    Line2 linealtura1 = new Line2(0, 0, 10 * Util.Cos(dAlpha), 10 * Util.Sin(dAlpha));
                    Line2 linealtura2 = new Line2(purlin.Size.x, 0, purlin.Size.x - 10 * Util.Cos(dBeta), 10 * Util.Sin(dBeta));
                    Vector2 point1 = new Vector2();

                    if (linealtura1.IntersectLine(linealtura2, point1) == Line2.IntersectLineResult.eNotIntersect)
                        return false;

                    // The same line objects are reused for the rafter lines at the ridge, starting
                    // at x = 0 on this side and at CeilingWidth on the opposite side.
                    linealtura1.p1.y = creaReference.LayerHeight - creaReference.GetVertWood(purlin.PlumbDis);
                    linealtura1.p1.x = 0;
                    linealtura1.p2.x = linealtura1.p1.x + 100 * Util.Cos(dAlpha);
                    linealtura1.p2.y = linealtura1.p1.y + 100 * Util.Sin(dAlpha);

                    double l1 = creaReference.Rafter.Height - purlin.PlumbDis;
                                        
                    // The opposite depth is its rafter height minus l1, which is derived from this
                    // side's rafter height and the purlin's plumb distance.
                    linealtura2.p1.y = creaOpposite.LayerHeight - creaOpposite.GetVertWood(creaOpposite.Rafter.Height - l1);
                    linealtura2.p1.x = CeilingWidth;
                    linealtura2.p2.x = linealtura2.p1.x - 100 * Util.Cos(dBeta);
                    linealtura2.p2.y = linealtura2.p1.y + 100 * Util.Sin(dBeta);

                    Vector2 pPurlDestino = new Vector2();

                    linealtura1.IntersectLine(linealtura2, pPurlDestino);

                    // Shifting by point1.x puts the notch apex on the meeting point of the two
                    // rafter lines.
                    purlin.GroundDist = pPurlDestino.x - point1.x;
                    creaReference.GetSuppHeight(purlin);
                }
                else
                {
                    //Guardo los datos de los dos pares inferiores

                    //Recoloco respecto a perpendicular sobre los pares
                    
                    double g1 = creaReference.Pitch;
                    double g2 = creaOpposite.Pitch;

                    Line2 lineRafter1 = new Line2();
                    Line2 lineRafter2 = new Line2();
                    Vector2 pressPoint2 = new Vector2();
                    Vector2 pressPointBase1 = new Vector2();

                    // Rafter lines from each wall, lowered by the vertical rafter depth, rising at
                    // each side's pitch.
                    lineRafter1.p1.y = creaReference.GetHeightAboutWall() - creaReference.GetVertWood(creaReference.Rafter.Height);
                    lineRafter1.p1.x = 0;
                    lineRafter1.p2.x = lineRafter1.p1.x + 1 * Util.Cos(g1);
                    lineRafter1.p2.y = lineRafter1.p1.y + 1 * Util.Sin(g1);

                    lineRafter2.p1.y = creaOpposite.GetHeightAboutWall() - creaOpposite.GetVertWood(creaOpposite.Rafter.Height);
                    lineRafter2.p1.x = CeilingWidth;
                    lineRafter2.p2.x = lineRafter2.p1.x - 1 * Util.Cos(g2);
                    lineRafter2.p2.y = lineRafter2.p1.y + 1 * Util.Sin(g2);

                    lineRafter1.IntersectLine(lineRafter2, pressPoint2);

                    Line2 lineSuppCalc = lineRafter1.CreateParallel(purlin.Size.x);

                    lineSuppCalc.IntersectLine(lineRafter2, pressPointBase1);

                    // Moves the base point by the purlin width along the normal (-sin, cos) of
                    // this side's rafter.
                    pressPointBase1.x -= purlin.Size.x * Util.Sin(g1);

                    pressPointBase1.y += purlin.Size.x * Util.Cos(g1);

                    //Posiciono la correa
                    double dist = pressPoint2.x - pressPointBase1.x;
                    double dist2 = Util.Cos(g1);
                    // Example: pressPoint2.x 5, Size.y 0.2 and g1 60° give 5 - 0.1 = 4.9. If
                    // pressPointBase1.x is 4.8, dist 0.2 is positive and GroundDist becomes 4.7.
                    purlin.GroundDist = pressPoint2.x - purlin.Size.y * dist2;

                    if (dist > 0.00001)
                        purlin.GroundDist -= dist;

                    // The support height follows from the new GroundDist, so this call must come
                    // after it is set.
                    ComputeRidgeSupportHeight();
                }
                
                return true;
            }
            catch (Exception f)
            {
                Globals.ShowError(f);
                return false;
            }
        }

        /// <summary>
        /// Returns 0 without creases and the eaves height for a verge. Otherwise it adds the height
        /// above the wall to the run to the crease end times tan(pitch). Example: 2.5 + (3 + 1) ×
        /// 0.577 ≈ 4.81 at 30°.
        /// </summary>
        public double GetRidgeHeight()
        {
            Crease creaArista = this.LastCrease;

            if (creaArista == null)
                return 0;

            if (creaArista.IsVerge)
                return creaArista.EavesHeight;

            double distance = creaArista.LayerDistance;
            double width = creaArista.SectionWidth;

            return creaArista.GetHeightAboutWall() + (distance + width) * Util.Tan(creaArista.Pitch);
        }

        #endregion

        #region Copy

        /// <summary>
        /// Base values are copied first so the crease list exists before the edge, straps and cap
        /// are cloned. The clones are re-parented to this section's first crease, last crease and
        /// section, and fresh ones are made when the source has none.
        /// </summary>
        public void CopyValuesFrom(Section source)
        {
            base.CopyValuesFrom(source);

            this.mirroring = source.mirroring;

            if (source.Edge == null)
                this.edge = new ProjectionEdge(this.RoofCreases[0] as Crease);
            else
            {
                this.edge = source.edge.Clone() as ProjectionEdge;
                this.edge.ParentCrease = this.RoofCreases[0] as Crease;
            }

            if (source.ridgeStraps == null)
                this.ridgeStraps = new TiePiece(this.LastCrease, eTiePieceType.eRidgeStraps);
            else
            {
                this.ridgeStraps = source.ridgeStraps.Clone() as TiePiece;
                this.ridgeStraps.ParentCrease = this.LastCrease;
            }

            if (source.cap == null)
                this.cap = new EavesCap(this);
            else
            {
                this.cap = source.cap.Clone() as EavesCap;
                this.cap.ParentSection = this;
            }

            this.objectTag = source.objectTag;
            this.baseObjectReference = source.baseObjectReference;
        }

        /// <summary>
        /// Same section-level copy as CopyValuesFrom but without the base copy, so creases and base
        /// values stay unchanged; this section must already have creases.
        /// </summary>
        public void CopyValues(Section source)
        {
            //Geometry
            this.mirroring = source.mirroring;

            if (source.Edge == null)
                this.edge = new ProjectionEdge(this.RoofCreases[0] as Crease);
            else
            {
                this.edge = source.edge.Clone() as ProjectionEdge;
                this.edge.ParentCrease = this.RoofCreases[0] as Crease;
            }

            if (source.ridgeStraps == null)
                this.ridgeStraps = new TiePiece(this.LastCrease, eTiePieceType.eRidgeStraps);
            else
            {
                this.ridgeStraps = source.ridgeStraps.Clone() as TiePiece;
                this.ridgeStraps.ParentCrease = this.LastCrease;
            }

            if (source.cap == null)
                this.cap = new EavesCap(this);
            else
            {
                this.cap = source.cap.Clone() as EavesCap;
                this.cap.ParentSection = this;
            }

            //Generic Members
            this.objectTag = source.objectTag;
            this.baseObjectReference = source.baseObjectReference;
        }

        /// <summary>
        /// The destination must be a Section; base values are copied, then CopyValuesFrom copies
        /// the section-level parts.
        /// </summary>
        public override void CopyValuesTo(RoofSection destination)
        {
            Section section = destination as Section;
            base.CopyValuesTo(section);

            section.CopyValuesFrom(this);
        }
        /// <summary>
        /// With a plumb ridge purlin it returns the last crease's height above the wall and stores
        /// nothing. Otherwise it stores and returns GroundDist × tan(pitch) plus that height minus
        /// the vertical rafter depth; example: 4 × 1 + 2.5 - 0.2 = 6.3 at 45°. A near-zero cosine,
        /// or any error, gives 0.
        /// </summary>
        public double ComputeRidgeSupportHeight()
        {
            try
            {
                Crease creaReference = this.LastCrease;
                TemplatePurlin ridgePurlin = this.RidgePurlin;
                double dim0 = creaReference.Pitch;

                if (ridgePurlin.LocationType == ePurlinLocationType.ePlumb)
                    return creaReference.GetHeightAboutWall();
                else
                {
                    double divider = Util.Cos(dim0);

                    if (Util.Abs(divider) < 0.00001)
                        return 0;

                    double ridgeHeight = ridgePurlin.GroundDist * Util.Tan(dim0) +
                        creaReference.GetHeightAboutWall() - creaReference.GetVertWood(creaReference.Rafter.Height);

                    ridgePurlin.SuppHeight = ridgeHeight;

                    return ridgeHeight;
                }

            }
            catch (Exception ex)
            {
                Globals.ShowError(ex);
                return 0;
            }
        }

        /// <summary>
        /// Lowers each non-verge crease by delta, through its lower purlin's support height when it
        /// has one and through its eaves height otherwise; a negative delta raises.
        /// </summary>
        public void MoveCompleteSupportHeights(double delta)
        {
            foreach (RoofCrease rf in this.RoofCreases)
            {
                Crease c = (Crease)rf;

                if (c.IsVerge)
                    continue;

                if (c.InfPurlin != null)
                    c.InfPurlin.SuppHeight -= delta;
                else
                    c.EavesHeight -= delta;
            }
        }

        #endregion

        #region Properties

        public Guid BaseObjectReference
        {
            get { return this.baseObjectReference; }
            set { this.baseObjectReference = value; }
        }

        /// <summary>
        /// Typed view over the base opposite section; it reads null when that object is not a
        /// Section.
        /// </summary>
        public Section OppoSection
        {
            get { return this.OppositeSection as Section; }
            set { this.OppositeSection = value; }
        }

        /// <summary>
        /// With an opposite section, this is the perpendicular distance from the opposite reference
        /// edge's start to this reference edge line. Without one, it is the sum of crease widths.
        /// </summary>
        public double CeilingWidth
        {
            get
            {
                if (this.OppoSection != null)
                {
                    Vector3 p3 = Line3.PerpendicularPoint(this.ReferenceEdge.p1, this.ReferenceEdge.p2, this.OppoSection.ReferenceEdge.p1);
                    return this.OppoSection.ReferenceEdge.p1.GetDistanceTo(p3);
                }

                double w = 0;

                foreach (RoofCrease rf in this.RoofCreases)
                {
                    Crease c = (Crease)rf;
                    w += c.SectionWidth;
                }

                return w;
            }
        }

        public bool Mirroring
        {
            get { return this.mirroring; }
            set { this.mirroring = value; }
        }

        /// <summary>
        /// Example: CeilingWidth 8 and offset 2 give 6 when mirroring and 2 otherwise.
        /// </summary>
        public double MirrorPosition
        {
            get
            {
                if (this.mirroring)
                    return this.CeilingWidth - this.drawingOffset;

                return this.drawingOffset;
            }
        }

        /// <summary>
        /// The getter never returns null; a lazily made edge has no parent crease until Init or a
        /// copy binds it.
        /// </summary>
        public ProjectionEdge Edge
        {
            set { this.edge = value; }
            get
            {
                if (this.edge == null)
                    this.edge = new ProjectionEdge((Crease)null);

                return this.edge;
            }
        }

        /// <summary>
        /// Lazily creates the cap for this section, so callers always receive an instance.
        /// </summary>
        public EavesCap EavesCapCrease
        {
            set { this.cap = value; }
            get
            {
                if (this.cap == null)
                    this.cap = new EavesCap(this);

                return this.cap;
            }
        }
        /// <summary>
        /// Lazily made straps have no crease; Init binds them to the last crease.
        /// </summary>
        public TiePiece RidgeStraps
        {
            set { this.ridgeStraps = value; }
            get
            {
                if (this.ridgeStraps == null)
                    this.ridgeStraps = new TiePiece(null, eTiePieceType.eRidgeStraps);

                return this.ridgeStraps;
            }
        }

        /// <summary>
        /// Null when there are no creases or the last one is not a Crease; any exception is shown
        /// and also gives null.
        /// </summary>
        public Crease LastCrease
        {
            get
            {
                try
                {
                    if (this.RoofCreases.Count == 0)
                        return null;

                    return this.RoofCreases[this.RoofCreases.Count - 1] as Crease;
                }
                catch (Exception ex)
                {
                    Globals.ShowError(ex);
                }

                return null;
            }
        }

        /// <summary>
        /// Always the sum of crease widths, unlike CeilingWidth, which uses the opposite section
        /// when present.
        /// </summary>
        public double SectionWidth
        {
            get
            {
                double width = 0;

                foreach (RoofCrease rf in this.RoofCreases)
                {
                    Crease c = (Crease)rf;
                    width += c.SectionWidth;
                }

                return width;
            }
        }

        /// <summary>
        /// True when the last crease's FixWidth is below 0.001, and also when reading it throws,
        /// such as when LastCrease is null.
        /// </summary>
        public bool AutoSectionWidth
        {
            get
            {
                try
                {
                    return this.LastCrease.FixWidth < 0.001;
                }
                catch
                {
                    return true;
                }
            }
        }

        public double DrawOffset
        {
            get { return this.drawingOffset; }
            set { this.drawingOffset = value; }
        }

        public object Tag 
        {
            get { return this.objectTag; }
            set { this.objectTag = value; }
        }

        #endregion

        #region ICloneable Members

        public override object Clone()
        {
            // The copy constructor already calls SetParents; it runs once more on the returned
            // clone.
            Section section = new Section(this);
            section.SetParents();
            return section;
        }

        #endregion

        #region IDefaultsHandler members

        /// <summary>
        /// The parts are read through their properties, so any that are missing are created first.
        /// The method always returns true.
        /// </summary>
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            base.ReadDefaults(eventArgs);
            CyConfigCategory configCategory = eventArgs.ConfigCategory;

            if (configCategory != null)
            {
                this.Edge.ReadDefaults(eventArgs);
                this.RidgeStraps.ReadDefaults(eventArgs);
                this.EavesCapCrease.ReadDefaults(eventArgs);
            }

            return true;
        }

        /// <summary>
        /// Mirrors ReadDefaults: base first, then edge, straps and cap, always returning true.
        /// </summary>
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            base.WriteDefaults(eventArgs);

            CyConfigCategory configCategory = eventArgs.ConfigCategory;

            if (configCategory != null)
            {
                this.Edge.WriteDefaults(eventArgs);
                this.RidgeStraps.WriteDefaults(eventArgs);
                this.EavesCapCrease.WriteDefaults(eventArgs);
            }

            return true;
        }

        #endregion

    }

}
