/*
 * Holds the dimensions of a protruding edge piece that belongs to a crease, and turns them into an
 * outline polygon and two bolt-hole polygons in the roof section plane. Values come from the
 * constructor defaults, a "ProjectionEdgeProperties" config category, binary serialization or a
 * copy of another instance; the parent crease and tag arrive only through copying, Init or the
 * property setters. Create is the working entry point. When the create flag is on, it anchors the
 * piece at the parent section's inferior purlin, rotates it by the crease pitch and appends four
 * corners. It then calls the private drilling routine, which places holes at DistanceBottom and at
 * Length minus DistanceTop.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyAEC.Elements.Roof;

using FenviVan.MelvaTix.IxreTia.SectionPair;

namespace FenviVan.MelvaTix.IxreTia
{
    /// <summary>
    /// Because the class is [Serializable] and implements ISerializable, the runtime writes it with
    /// GetObjectData and reads it back with the protected (SerializationInfo, StreamingContext)
    /// constructor, so the two key sets must stay identical.
    /// </summary>
    [Serializable]
    public class ProjectionEdge
        : ICloneable, ISerializable, ICyDialogDefaultsProvider
    {
        //the members are initialized with default dimensions
        private double mLength;
        private double mDistanceTop;
        private double mDistanceBottom;
        private double mOffsetTop;
        private double mOffsetBottom;
        private double mWidth;
        private double mHeight;
        private bool mCreate;
        private double mBDi;
        /// <summary>
        /// Create dereferences this without a null check, and so does ReadDefaults when mCreate is
        /// true.
        /// </summary>
        private Crease mParentCrease;
        /// <summary>
        /// Opaque value: CopyValues copies it by reference and Create stores it on the second
        /// outline corner. It is never serialized or written to config.
        /// </summary>
        private object mTag;

        //******** Constructor
        public ProjectionEdge(Crease parentCr)
        {
            // These defaults match the fallbacks ReadDefaults uses for a missing or null option,
            // so a fresh instance and one read from an empty category agree.
            mLength = 0.40;
            mDistanceTop = 0.10;
            mDistanceBottom = 0.10;
            mOffsetTop = 0.025;
            mOffsetBottom = 0.00;
            mWidth = 0.08;
            mHeight = 0.12;
            mBDi = 0.012;
            mCreate = false;
            mParentCrease = parentCr;
        }

        public ProjectionEdge(ProjectionEdge source)
        {
            // Copies every field; the parent crease and tag are shared by reference, so a clone
            // has its own numbers but the same parent crease.
            CopyValues(source);
        }

        /// <summary>
        /// Implements interface ISerializable.
        /// </summary>
        protected ProjectionEdge(SerializationInfo info, StreamingContext ctxt)
        {
            // Keys must match GetObjectData. mParentCrease and mTag are not in the stream, so a
            // deserialized instance keeps them null until Init or the ParentCrease setter runs.
            mLength = (double)info.GetValue(
                "Length", typeof(double));

            mDistanceTop = (double)info.GetValue(
                "DistanceTop", typeof(double));

            mDistanceBottom = (double)info.GetValue(
                "DistanceBottom", typeof(double));

            mOffsetTop = (double)info.GetValue(
                "OffsetTop", typeof(double));

            mOffsetBottom = (double)info.GetValue(
                "OffsetBottom", typeof(double));

            mWidth = (double)info.GetValue(
                "Width", typeof(double));

            mHeight = (double)info.GetValue(
                "Height", typeof(double));

            mCreate = (bool)info.GetValue(
                "Create", typeof(bool));

            mBDi = (double)info.GetValue(
                "BDi", typeof(double));
        }

        //******** Cloning function
        public object Clone()
        {
            // Shallow for the parent crease and tag; see CopyValues.
            return new ProjectionEdge(this);
        }

        //******** Default values
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory cat = eventArgs.ConfigCategory;
            bool result = true;
            // With no root category the fields stay as they are and the result is false. A root
            // without the sub-category also leaves the fields unchanged but returns true.
            if (cat != null)
            {
                CyConfigCategory catPropsPrjEdge =
                    cat.FindCategory("ProjectionEdgeProperties");
                if (catPropsPrjEdge != null)
                {
                    CyConfigOption option;

                    // Each key falls back to the constructor default when the option or its value
                    // is null. The casts unbox, so a stored value must be a boxed double (bool for
                    // "create"); a boxed int would throw InvalidCastException. Keys differ from
                    // field names: lengthTop and lengthBottom feed the distances, depthTop and
                    // depthBottom the offsets.
                    option = catPropsPrjEdge.Options["length"];
                    if (option != null && option.Value != null)
                        mLength = (double)option.Value;
                    else
                        mLength = 0.40;

                    option = catPropsPrjEdge.Options["lengthTop"];
                    if (option != null && option.Value != null)
                        mDistanceTop = (double)option.Value;
                    else
                        mDistanceTop = 0.10;

                    option = catPropsPrjEdge.Options["lengthBottom"];
                    if (option != null && option.Value != null)
                        mDistanceBottom = (double)option.Value;
                    else
                        mDistanceBottom = 0.10;

                    option = catPropsPrjEdge.Options["depthTop"];
                    if (option != null && option.Value != null)
                        mOffsetTop = (double)option.Value;
                    else
                        mOffsetTop = 0.025;

                    option = catPropsPrjEdge.Options["depthBottom"];
                    if (option != null && option.Value != null)
                        mOffsetBottom = (double)option.Value;
                    else
                        mOffsetBottom = 0.0;

                    option = catPropsPrjEdge.Options["width"];
                    if (option != null && option.Value != null)
                        mWidth = (double)option.Value;
                    else
                        mWidth = 0.08;

                    option = catPropsPrjEdge.Options["height"];
                    if (option != null && option.Value != null)
                        mHeight = (double)option.Value;
                    else
                        mHeight = 0.12;

                    option = catPropsPrjEdge.Options["create"];
                    if (option != null && option.Value != null)
                        mCreate = (bool)option.Value;
                    else
                        mCreate = false;

                    option = catPropsPrjEdge.Options["bdi"];
                    if (option != null && option.Value != null)
                        mBDi = (double)option.Value;
                    else
                        mBDi = 0.012;

         		} // Project Edge Properties
            } // categ != null
            else
            {
                result = false;
            }
            
            // Runs even when the category was null, using the current mCreate; short-circuiting
            // means the parent crease is touched only when mCreate is true.
            if (mCreate && mParentCrease.InfPurlin != null)
                mParentCrease.InfPurlin.LocationType = ePurlinLocationType.DirectRafter;

            return result;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            bool result = true;

            CyConfigCategory cat = eventArgs.ConfigCategory;
            if (cat != null)
            {
                CyConfigCategory catPrjEdge =
                    cat.FindCategory("ProjectionEdgeProperties");
                if (catPrjEdge == null)
                {
                    // Creates the sub-category on the first write, so a later ReadDefaults on the
                    // same root finds it.
                    catPrjEdge = new CyConfigCategory("ProjectionEdgeProperties");
                    cat.Categories.Add(catPrjEdge);
                }

                CyConfigOption option;

                // Uses the same keys as ReadDefaults, so a write followed by a read round-trips
                // all nine values. A null option from the indexer silently skips that value.
                option = catPrjEdge.Options["length", true];
                if (option != null)
                    option.Value = mLength;

                option = catPrjEdge.Options["lengthTop", true];
                if (option != null)
                    option.Value = mDistanceTop;

                option = catPrjEdge.Options["lengthBottom", true];
                if (option != null)
                    option.Value = mDistanceBottom;

                option = catPrjEdge.Options["depthTop", true];
                if (option != null)
                    option.Value = mOffsetTop;

                option = catPrjEdge.Options["depthBottom", true];
                if (option != null)
                    option.Value = mOffsetBottom;

                option = catPrjEdge.Options["width", true];
                if (option != null)
                    option.Value = mWidth;

                option = catPrjEdge.Options["height", true];
                if (option != null)
                    option.Value = mHeight;

                option = catPrjEdge.Options["create", true];
                if (option != null)
                    option.Value = mCreate;

                option = catPrjEdge.Options["bdi", true];
                if (option != null)
                    option.Value = mBDi;
            } // categ != null
            else
            {
                // False only when the root category is null.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Implements interface ISerializable.
        /// </summary>
        public void  GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
            // Key names and value types must stay in step with the protected deserialization
            // constructor.
            info.AddValue("Length", mLength);
            info.AddValue("DistanceTop", mDistanceTop);
            info.AddValue("DistanceBottom", mDistanceBottom);
            info.AddValue("OffsetTop", mOffsetTop);
            info.AddValue("OffsetBottom", mOffsetBottom);
            info.AddValue("Width", mWidth);
            info.AddValue("Height", mHeight);
            info.AddValue("Create", mCreate);
            info.AddValue("BDi", mBDi);
        }

        //******** Copy values from source
        public void CopyValues(ProjectionEdge source)
        {
            mLength = source.mLength;
            mDistanceTop = source.mDistanceTop;
            mDistanceBottom = source.mDistanceBottom;
            mOffsetTop = source.mOffsetTop;
            mOffsetBottom = source.mOffsetBottom;
            mWidth = source.mWidth;
            mHeight = source.mHeight;
            mBDi = source.mBDi;
            mCreate = source.mCreate;
            mParentCrease = source.mParentCrease;
            mTag = source.mTag;
        }

        //******** Init
        public void Init(Crease parentCrease)
        {
            // Sets only the parent, for example after deserialization; the dimensions are left
            // unchanged.
            mParentCrease = parentCrease;
        }

        //******** Create functions
        // Berechnung und Erzeugung der Nagellochung für Vorstehende Ort
        // falss der Längswert < EPS, wird die Lochung nicht erzeugt.
        private bool ModifyPolyWithPurlinDrill(
            Vector2 pos, double distI, double rotI, // Erzeugung von Lochung
            bool mirroring, double mirrorPos, // Assignment-Mirroring
            ref Poly2 dp1Ext, ref Poly2 dp2Ext) // Ergebnis-Lochstruktur Ext
        {
            // Check Adequity für Lochung
            // Dimension zu gering ?
            if (Util.Abs(this.Length) < 1e-05)
                return false;

            // benutze reine Linie ohne zuweisung von Dimensionen (Lochhöhe wird nicht benutze !)
            Line2 l = new Line2(0, this.OffsetBottom, this.Length, this.OffsetTop);
            // Before this call, l runs from (0, OffsetBottom) to (Length, OffsetTop), the top edge
            // of the outline that Create builds. Its parallel at distance Height is the line each
            // hole depth is measured to.
            l = l.CreateParallel(this.Height);

            // Berechnung der Transformation (rein-geometrische Eigenschaften)
            Matrix34 abschnitDrillMat = new Matrix34();
            // Same transform Create applies to the outline (rotate by the negative angle, then
            // translate to pos), so the holes and the outline share one coordinate system when
            // Create passes its pitch and pos.
            abschnitDrillMat *= Matrix34.RotationZ(
                Util.Cos(-rotI), Util.Sin(-rotI));
            abschnitDrillMat *= Matrix34.Translation(pos.x, pos.y, 0);

            // struktur-eigenschaftlicher Zwischenwert: Eckpunkt im XY-System
            Vector2 planePt, whitPt = new Vector2();

            // berechne Drillstruktur im Dachsystem (1. Nagelloch)
            // berechnung im XY-system
            planePt = new Vector2(
                this.DistanceBottom, distI);
            // Intersects with a vertical line at the hole's x; if no intersection exists the
            // method returns false, and both bolt polygons keep what the caller passed in.
            if (l.IntersectLine(
                new Line2(planePt.x, 0, planePt.x, 10), whitPt)
                == Line2.IntersectLineResult.NotExist)
                return false;

            // Konstruktionsfehler wenn das nicht gedruckt wird
            // die bolt Öffnungen sollten im rechten und im kleinen rechteckigen liegen
            dp1Ext = PairMath.CreateDrillSideView(
                planePt.GetDistanceTo(whitPt), 0.0);

            // The side view is built locally with a length equal to the gap between planePt and
            // whitPt. Both share the same x, so that length is the vertical distance from distI to
            // the parallel line; the view is then moved to whitPt and carried into the section.
            Matrix34 m = Matrix34.Translation(whitPt.x, whitPt.y, 0)
                * abschnitDrillMat;
            PairMath.TransformPoly3(m, dp1Ext); // Transformation

            // berechne Drillstruktur im Dachsystem (2. Nagelloch)
            // berechnung im XY-system
            planePt = new Vector2(
                this.Length - this.DistanceTop, distI);
            // The second hole sits DistanceTop in from the far end: with defaults, 0.40 − 0.10
            // gives x = 0.30, against x = 0.10 for the first. If this intersection fails, dp1Ext
            // has already been replaced but dp2Ext has not.
            if (l.IntersectLine(
                new Line2(planePt.x, 0, planePt.x, 10), whitPt)
                == Line2.IntersectLineResult.NotExist)
                return false;

            // Konstruktionsfehler wenn das nicht gedruckt wird
            // die bolt Öffnungen sollten im rechten und im kleinen rechteckigen liegen
            dp2Ext = PairMath.CreateDrillSideView(
                planePt.GetDistanceTo(whitPt), 0.0);

            m = Matrix34.Translation(whitPt.x, whitPt.y, 0)
                * abschnitDrillMat;
            PairMath.TransformPoly3(m, dp2Ext); // Transformation

            // Mirroring
            PairMath.MirroringHor(mirroring, mirrorPos, dp1Ext);
            // Both holes are mirrored with the same flag and position as the outline, which keeps
            // them aligned with edgePoly.
            PairMath.MirroringHor(mirroring, mirrorPos, dp2Ext);

            // Berechnung der Nagelloch beendet.
            return true;
        }

        /// <summary>
        /// Appends the outline to edgePoly and replaces both bolt polygons; does nothing unless
        /// CreateProjectionEdge is true. Needs a parent crease with non-null
        /// ParentSection.InferiorPurlin and Rafter. The drilling result is not checked.
        /// </summary>
        public void Create(Poly2 edgePoly, ref Poly2 bolt1Poly, ref Poly2 bolt2Poly, 
                            bool mirroring, double mirrorPos)
        {
            // Ist ein Vorstehende Ort ausgewählt ?
            if (!mCreate)
                return;

            Crease cr = this.mParentCrease;
            TemplatePurlin purlin = mParentCrease.ParentSection.InferiorPurlin;

            // Kalkulation des Zwischenwertes
            double purlinLineDist = cr.Rafter.Height - purlin.PlumbDis;

            // px and py rotate the offset (Size.y, −purlinLineDist) by the pitch. At pitch 0 they
            // are Size.y and −purlinLineDist, so pos lies Size.y to the right of and
            // purlinLineDist below the purlin point (GroundDist, SuppHeight).
            double px = purlin.Size.y * Util.Cos(cr.Pitch) +
                purlinLineDist * Util.Sin(cr.Pitch);
            double py = purlin.Size.y * Util.Sin(cr.Pitch) -
                purlinLineDist * Util.Cos(cr.Pitch);
            Vector2 pos = new Vector2(
                purlin.GroundDist + px,
                purlin.SuppHeight + py);

            // Transformation
            Matrix34 abschnitMat = new Matrix34();
            // Maps local piece coordinates (x along the piece, y across it) into the section by
            // rotating by the negative pitch and placing the result at pos.
            abschnitMat *= Matrix34.RotationZ(
                Util.Cos(-cr.Pitch), Util.Sin(-cr.Pitch));
            abschnitMat *= Matrix34.Translation(
                    pos.x, // zuweisung der Position in Dachabschnitt
                    pos.y, // zuweisung der Position in Dachabschnitt
                    0);

            // struktur-eigenschaftlicher Zwischenwert: Eckpunkt im XY-System
            edgePoly.Points.Add(
                new Vector2(abschnitMat.MultPoint(
                    new Vector3(0.0, 0.0 + mOffsetBottom, 0.0))));
            // With defaults, the local corners are (0, 0), (0, −0.12), (0.40, −0.095) and (0.40,
            // 0.025): the bottom offset shifts the x = 0 end and the top offset shifts the x =
            // Length end.
            edgePoly.Points.Add(
                new Vector2(abschnitMat.MultPoint(
                    new Vector3(0.0, -mHeight + mOffsetBottom, 0.0))));
            edgePoly.Points.Add(
                new Vector2(abschnitMat.MultPoint(
                    new Vector3(mLength, -mHeight + mOffsetTop, 0.0))));
            edgePoly.Points.Add(
                new Vector2(abschnitMat.MultPoint(
                    new Vector3(mLength, 0 + mOffsetTop, 0.0))));

            // mark with Tag the source- point --> information of drawing
            //(only the two points of the distanced-part)
            edgePoly.Points[0].Tag = this;
            // Points are appended, not replaced, so indices 0 and 1 hit the new corners only when
            // edgePoly arrives empty.
            edgePoly.Points[1].Tag = this.Tag;

            // Mirroring
            PairMath.MirroringHor(mirroring, mirrorPos, edgePoly);

            // Drillstruktur erzeugen
            ModifyPolyWithPurlinDrill(
                pos, cr.Rafter.Height, cr.Pitch, // Erzeugung von Lochung
                mirroring, mirrorPos, // Assignment-Mirroring
                ref bolt1Poly, ref bolt2Poly); // Ergebnis-Lochstruktur Ext
        }

        //******** Properties
        public Crease ParentCrease
        {
            // Must be set before Create, and before ReadDefaults whenever the create flag is on.
            get { return mParentCrease; }
            set { mParentCrease = value; }
        }

        public bool CreateProjectionEdge
        {
            // Gates Create; when true, ReadDefaults also switches the parent's InfPurlin location
            // type to DirectRafter.
            get { return mCreate; }
            set { mCreate = value; }
        }

        public double Length
        {
            // Also the drilling guard: a magnitude below 1e-05 produces no holes.
            get { return mLength; }
            set { mLength = value; }
        }

        public double DistanceTop
        {
            get { return mDistanceTop; }
            set { mDistanceTop = value; }
        }

        public double DistanceBottom
        {
            get { return mDistanceBottom; }
            set { mDistanceBottom = value; }
        }

        public double Height
        {
            get { return mHeight; }
            set { mHeight = value; }
        }

        public double Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }

        public double OffsetBottom
        {
            get { return mOffsetBottom; }
            set { mOffsetBottom = value; }
        }

        public double OffsetTop
        {
            get { return mOffsetTop; }
            set { mOffsetTop = value; }
        }

        // Bolzendurchmesser
        public double BoltThickness
        {
            // Backed by mBDi, which is persisted as "bdi" in config and as "BDi" in serialized
            // data.
            get { return mBDi; }
            set { mBDi = value; }
        }

        public object Tag
        {
            // Not serialized or written to config; only copying or this setter gives it a value.
            get { return mTag; }
            set { mTag = value; }
        }
    }
}
