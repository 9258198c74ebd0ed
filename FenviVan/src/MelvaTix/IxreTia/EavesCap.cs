/*
 * Models an eaves cap as a Crease whose eaves height and overhang are stored as offsets from the
 * section's first roof crease (ParentCrease), and whose pitch can be set relative to that crease's
 * pitch. Compute derives LayerHeight and SectionWidth from these values and from the crossing of
 * the two crease lines, then recomputes the battens. CreateRafterView then uses LayerDistance,
 * LayerHeight and SectionWidth to build the rafter's side outline. Both do their work only while
 * CreateEavesCap is true. Dialog defaults, serialization and the CopyValuesTo/From overrides each
 * run the Crease base logic first and then handle the cap values.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyAEC;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyNcStruct;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using PointD = Brivelin.CyMath.Vector2;


namespace FenviVan.MelvaTix.IxreTia
{
	/// <summary>
    /// 
	/// Dachrinne des Anklickabschnitts
	/// </summary>
    [Serializable]
    public class EavesCap : Crease, System.ICloneable, ISerializable, Brivelin.CyGUI.Base.ICyDialogDefaultsProvider
    {
        #region private fields

        /// <summary>
        /// Keys of the EavesCapProperties sub-category. The values stored under them are the
        /// parent-inclusive eaves height and overhang plus the relative pitch, not the raw offset
        /// fields.
        /// </summary>
        private const string cEavesCapPrpertiesCategoryName = "EavesCapProperties";
        private const string cmCreateEavesCapPropertyName = "mCreateEavesCap";
        private const string cmEavesHeightPropertyName = "mEavesHeight";
        private const string cmOverhangPropertyName = "mOverhang";
        private const string cmPitchRelativePropertyName = "mPitchRelative";

        /// <summary>
        /// Gates CreateRafterView and Compute; when it is false, both leave the geometry as it is.
        /// </summary>
        private bool m_CreateEavesCap;

        /// <summary>
        /// Offset from ParentCrease.EavesHeight. The EavesHeight getter adds the parent value back,
        /// so the cap follows later changes of the parent's eaves height.
        /// </summary>
        private double m_EavesHeight;

        /// <summary>
        /// Offset from ParentCrease.Overhang, read and written through Overhang in the same way.
        /// </summary>
        private double m_Overhang;
        #endregion private fields

        public EavesCap(Section parentSection)
            : base(parentSection)
        {
            // Needs ParentCrease, so base(parentSection) must already have set ParentSection and
            // that section must hold a crease at index 0. The cap starts 15° below the parent's
            // pitch, with eaves height -0.7 and overhang 2, each turned into an offset against the
            // parent's current values.
            PitchRelative = Util.DegreesToRadians(15);
            EavesHeight = -0.7;
            Overhang = 2;
        }

        /// <summary>
        /// The base copy takes the Crease values; CopyValues then adds CreateEavesCap, the relative
        /// eaves height and overhang, and Tag.
        /// </summary>
        public EavesCap(EavesCap source)
            : base((Crease)source)
        {
            // Copies the offsets rather than the parent-inclusive values, so the copy's
            // EavesHeight and Overhang are measured from whatever ParentCrease the copy resolves
            // to.
            CopyValues(this, source);
        }

        #region ISerializable members

        /// <summary>
        /// Special deserialization constructor.
        /// </summary>
        /// <remarks>
        /// This constructor is called when deserializing this instance.
        /// </remarks>
        /// <param name="info">SerializationInfo instance specific to the serializer being used.</param>
        /// <param name="context">Provides contextual information about the source or destination of the serialized data stream.</param>
        protected EavesCap(SerializationInfo info, StreamingContext context)
            : 
            base(info, context)
        {
            // Only the flag is read here, matching GetObjectData, which adds only CreateEavesCap
            // to the base data.
            m_CreateEavesCap = (bool)info.GetValue("CreateEavesCap", typeof(bool));
        }

        #endregion ISerializable members

        #region ICloneable members

        public override object Clone()
        {
            // Goes through the copy constructor: the base Crease copy runs first, then the cap
            // fields and Tag.
            return new EavesCap(this);
        }

        #endregion ICloneable members

        #region ICyDialogDefaultsProvider Members

        public new bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Declared with new, so a call through a Crease reference runs only the base version.
            // Because the class lists ICyDialogDefaultsProvider again, calls through that
            // interface reach this method. The base result is ignored; the return value depends
            // only on whether the owner category exists.
            base.ReadDefaults(eventArgs);

            CyConfigCategory ownerCategory = eventArgs.ConfigCategory;
            bool returnValue = true;

            if (ownerCategory != null)
            {
                // Values pass through the properties, so stored absolute numbers become offsets
                // against the ParentCrease present at read time. For example, a stored EavesHeight
                // of -0.7 with a parent eaves height of 3.0 gives m_EavesHeight = -3.7.
                // PitchRelative is applied last, replacing any Pitch left by the base read.
                CyConfigCategory defaultsCategory = ownerCategory.FindCategory(cEavesCapPrpertiesCategoryName);
                if (defaultsCategory != null)
                {
                    CyConfigOption configOption = defaultsCategory.Options[cmCreateEavesCapPropertyName];
                    if (configOption != null && configOption.Value != null)
                    {
                        m_CreateEavesCap = (bool)configOption.Value;
                    }
                    else
                    {

                        m_CreateEavesCap = false;
                    }
                    configOption = defaultsCategory.Options[cmEavesHeightPropertyName];
                    if (configOption != null && configOption.Value != null)
                    {
                        EavesHeight = (double)configOption.Value;
                    }
                    else
                    {
                        EavesHeight = -0.7;
                    }
                    configOption = defaultsCategory.Options[cmOverhangPropertyName];
                    if (configOption != null && configOption.Value != null)
                    {
                        Overhang = (double)configOption.Value;
                    }
                    else
                    {
                        Overhang = 2;
                    }
                    configOption = defaultsCategory.Options[cmPitchRelativePropertyName];
                    if (configOption != null && configOption.Value != null)
                    {
                        PitchRelative = (double)configOption.Value;
                    }
                    else
                    {
                        // A missing option restores the constructor default of 15° below the
                        // parent's pitch.
                        PitchRelative = Util.DegreesToRadians(15); ;
                    }
                }
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        public new bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Writes the Crease defaults first; as in ReadDefaults, the base result is not used.
            base.WriteDefaults(eventArgs);

            bool returnValue = true;

            CyConfigCategory ownerCategory = eventArgs.ConfigCategory;
            if (ownerCategory != null)
            {
                // Created on the first write so that ReadDefaults finds it later under the same
                // owner.
                CyConfigCategory defaultsCategory = ownerCategory.FindCategory(cEavesCapPrpertiesCategoryName);
                if (defaultsCategory == null)
                {
                    defaultsCategory = new CyConfigCategory(cEavesCapPrpertiesCategoryName);
                    ownerCategory.Categories.Add(defaultsCategory);
                }
                CyConfigOption configOption = defaultsCategory.Options[cmCreateEavesCapPropertyName, true];
                if (configOption != null)
                {
                    configOption.Value = m_CreateEavesCap;
                }
                // EavesHeight and Overhang are written through their getters (offset plus parent
                // value), so the stored numbers are absolute at the time of writing.
                configOption = defaultsCategory.Options[cmEavesHeightPropertyName, true];
                if (configOption != null)
                {
                    configOption.Value = EavesHeight; ;
                }
                configOption = defaultsCategory.Options[cmOverhangPropertyName, true];
                if (configOption != null)
                {
                    configOption.Value = Overhang;
                }
                configOption = defaultsCategory.Options[cmPitchRelativePropertyName, true];
                if (configOption != null)
                {
                    configOption.Value = PitchRelative;
                }
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        #endregion ICyDialogDefaultsProvider Members

        #region Persistence

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> instance with the data needed to serialize this instance.
        /// </summary>
        /// <param name="info">SerializationInfo instance specific to the serializer being used.</param>
        /// <param name="context">Provides contextual information about the source or destination of the serialized data stream.</param>
        /// <remarks>
        /// This member is called when serializing this instance.
        /// </remarks>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data goes first. The key CreateEavesCap must match the one read by the
            // deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("CreateEavesCap", m_CreateEavesCap);

        }

        #endregion Persistence

        #region CopyValues

        public static void CopyValues(EavesCap a, EavesCap b)
        {
            // Copies from b into a. A null on either side makes this a no-op, which is what
            // CopyValuesTo and CopyValuesFrom rely on when the other crease is not an EavesCap.
            // Only the flag, the two offsets and Tag are copied here; Pitch and the other Crease
            // values come from the base copies.
            if (a == null || b == null)
            {
                return;
            }
            a.CreateEavesCap = b.CreateEavesCap;
            a.m_EavesHeight = b.m_EavesHeight;
            a.m_Overhang = b.m_Overhang;
            a.Tag = b.Tag;
        }

        public void CopyValuesFrom(EavesCap src)
        {
            // Delegates to src.CopyValuesTo, which runs the base copy and then copies the cap
            // fields into this.
            src.CopyValuesTo(this);
        }

        public override void CopyValuesTo(RoofCrease destination)
        {
            base.CopyValuesTo(destination);
            // The as cast yields null for a destination that is not an EavesCap, so only the base
            // Crease values reach it.
            CopyValues(destination as EavesCap, this);
        }

        public override void CopyValuesFrom(RoofCrease source)
        {
            base.CopyValuesFrom(source);
            // A source that is not an EavesCap gives null, so only the base values are taken over.
            CopyValues(this, source as EavesCap);
        }

        #endregion CopyValues

        /// <summary>
        /// Berechnung der Stehhöhe
        /// </summary>
        /// <returns>Die Stehhöhe</returns>
        public override double GetHeightAboutWall()
        {
            // Computes EavesHeight - tan(Pitch)·(LayerDistance - Overhang). For example, with
            // LayerDistance 0 (as Compute sets it), Overhang 0.5, EavesHeight -0.7 and Pitch 15°
            // (tan ≈ 0.268), the result is -0.7 + 0.134 ≈ -0.566.
            double dOverhang = LayerDistance - this.Overhang;
            return EavesHeight - Util.Tan(base.Pitch) * dOverhang;
        }


        // Das is dODER ein Haupterstellungsmethode zu erstellen
        public override bool CreateRafterView(double dPos, bool bMirrow, Poly2 poly,
                                              double deltaOverhang, Crease oppositeCrease)
        {
            // With the flag off, returns false and leaves poly as passed in.
            if (m_CreateEavesCap == true)
            {
                double cosPitch = Util.Cos(Pitch);
                //Überstand-Fläche aktueller Sparren
                double cutAngle = 90.0;
                double inclination = 0.0;

                //überschneiden mit anderer Fläche	
                double distance = 0.01;

                // distance is the length of the head-cut edge l3 from vp[0]: Rafter.HeadDistance
                // when it is above 0.01, otherwise 0.01.
                if (Rafter.HeadDistance > 0.01)
                {
                    distance = Rafter.HeadDistance;
                }

                // The cut angle is treated as degrees, since it is converted with DegreesToRadians
                // below.
                cutAngle = GetCutAngle(Rafter.CutType1, Rafter.CutAngle1);

                long pointNr = 0;

                Line2 l1 = new Line2();
                Line2 l2 = new Line2();
                Line2 l3 = new Line2();
                Line2 l4 = new Line2();
                Line2 l5 = new Line2();

                // Room for eight points, but at most five are added below: the head-top point, up
                // to two from the head cut and two from the ridge end.
                Vector2[] vp = new Vector2[8];

                // l1 is the rafter's top line through (0, LayerHeight); its second point lies 100
                // units along the pitch direction.
                l1.p1.x = 0.0; l1.p1.y = LayerHeight;
                l1.p2.x = l1.p1.x + 100.0 * Util.Cos(Pitch);
                l1.p2.y = l1.p1.y + 100.0 * Util.Sin(Pitch);

                l2.p1.x = 0.0;
                // l2 is the rafter's underside. The perpendicular rafter height divided by
                // cos(Pitch) gives its vertical thickness; for example, 0.2 at 15° places l2 about
                // 0.207 below l1.
                l2.p1.y = LayerHeight - Rafter.Height / cosPitch;
                l2.p2.x = l2.p1.x + 100.0 * Util.Cos(Pitch);
                l2.p2.y = l2.p1.y + 100.0 * Util.Sin(Pitch);


                Vector2 pntRes = new Vector2();

                // x of the vertical that cuts the rafter head: LayerDistance minus the absolute
                // overhang and the caller's deltaOverhang. Its crossing with l1 is always the
                // first outline point.
                double overhang = LayerDistance - this.Overhang - deltaOverhang;

                l1.IntersectLine(new Line2(overhang, 1, overhang, 0), pntRes);
                vp[0] = new Vector2(pntRes);
                pointNr++;


                Vector2 vecEnd = new Vector2();
                vecEnd.x = vp[0].x + distance * Util.Cos(Util.DegreesToRadians(cutAngle));
                vecEnd.y = vp[0].y + distance * Util.Sin(Util.DegreesToRadians(cutAngle));


                // Senkrecht
                l3 = new Line2(new Vector2(vp[0]), new Vector2(vecEnd));

                // The signed distance of the head-cut end from l1, negated and divided by 100. It
                // is used only in the rafter-height test below.
                double overlap = -l1.GetDistanceTo(vecEnd);
                overlap /= 100.0;

                // Im Falle, dass der Sparren nicht in der Dachflaeche liegt
                if ((Rafter.CutType2 != eRafterCutType.Unknown) &&
                    (Rafter.CutType1 != eRafterCutType.Parallel) && (Rafter.Height - overlap) > 0.001)
                {
                    // This branch runs when CutType2 is known, CutType1 is not parallel and the
                    // rafter height exceeds overlap by more than 0.001. A second edge l4 starts at
                    // the end of l3, horizontal for a parallel CutType2 and otherwise at Pitch
                    // minus CutAngle2. Its crossing with l2 closes the head.
                    if (Rafter.CutType2 == eRafterCutType.Parallel)
                    {
                        inclination = 0.0;
                    }
                    else
                    {
                        inclination = Util.DegreesToRadians(Util.RadiansToDegrees(Pitch) -
                            Util.RadiansToDegrees(Rafter.CutAngle2));
                    }
                    l4 = new Line2();
                    l4.p1.x = l3.p2.x;
                    l4.p1.y = l3.p2.y;
                    l4.p2.x = l4.p1.x + 1.0 * Util.Cos(inclination);
                    l4.p2.y = l4.p1.y + 1.0 * Util.Sin(inclination);

                    vp[pointNr] = new Vector2(l3.p2);
                    pointNr++;
                    if (l4.IntersectLine(l2, pntRes) != Line2.IntersectLineResult.eNoIntersection)
                    {
                        vp[pointNr] = new Vector2(pntRes);
                        pointNr++;
                    }
                }
                else
                {
                    // Otherwise the head cut l3 itself runs on to the underside l2.
                    if (l3.IntersectLine(l2, pntRes) != Line2.IntersectLineResult.eNoIntersection)
                    {
                        vp[pointNr] = new Vector2(pntRes);
                        pointNr++;
                    }
                }


                if (RafterRidgeType == eRafterRidgeType.Ridge)
                {
                    // For a ridge rafter, l5 starts as a vertical at LayerDistance + SectionWidth.
                    // Unless the parent pitch is near 90° (|cos| ≤ 1e-5), it is then replaced by a
                    // line through its crossing with l1 at the parent crease's pitch.
                    double position = LayerDistance + SectionWidth;

                    l5 = new Line2(position, 0, position, 1);
                        // Einfache Senkrechte an Fläche (Sparreninsenkrechte ist das gleiche wie die Gratinsenkrechte)
                    Vector2 pntSchnitt = new Vector2();
                    l1.IntersectLine(l5, pntSchnitt);

                    double gratNeigung;
                    gratNeigung = ParentCrease.Pitch;
                    if (System.Math.Abs(Util.Cos(gratNeigung)) > 1e-05)
                    {
                        // Senkrechte: Einfache Senkrechte an Fläche (Sparreninsenkrechte ist das gleiche wie die Gratinsenkrechte)
                        l5 = new Line2(pntSchnitt, new Vector2(pntSchnitt.x + 1.0 * Util.Cos(gratNeigung), pntSchnitt.y + 1.0 * Util.Sin(gratNeigung)));
                    }

                }
                else 
                {
                    // Standard-Agisketcherli-Auslatzen
                    RafterRidgeType = eRafterRidgeType.Plumb;

                    // Any type other than Ridge has just been set to Plumb on this cap. The plumb
                    // cut sits RafterRidgeCutProjection short of LayerDistance + SectionWidth.
                    double position = LayerDistance + SectionWidth - RafterRidgeCutProjection;

                    l5 = new Line2(position, 0, position, 100);
                }


                // Schnitt mit Agisketcherli-Auslatzung
                //Koordinaten des höchsten Punktes im Schnitt der Fläche mit Agisketcherli-Auslatzung
                if (l2.IntersectLine(l5, pntRes) != Line2.IntersectLineResult.eNoIntersection)
                {
                    // The underside point is added before the top point, so the outline runs head
                    // top, head cut, underside, ridge underside, ridge top.
                    vp[pointNr] = new Vector2(pntRes);
                    pointNr++;
                }
                if (l1.IntersectLine(l5, pntRes) != Line2.IntersectLineResult.eNoIntersection)
                {
                    vp[pointNr] = new Vector2(pntRes);
                    pointNr++;
                }


                // The caller's poly is emptied before filling. Point 0 is tagged with this cap and
                // point 1 with the rafter's tag, which needs at least two points.
                poly.Points.Clear();
                for (int i = 0; i < pointNr; i++)
                {
                    poly.Points.Add(new Vector2(vp[i].x, vp[i].y));
                }
                poly.Points[0].Tag = (object)this;
                poly.Points[1].Tag = Rafter.Tag;

                SectionPair.PairMath.MirroringHor(bMirrow, dPos, poly);

                return true;
            }
            return false;
        }

        public void Compute()
        {
            // Does nothing while CreateEavesCap is false.
            if (m_CreateEavesCap)
            {
                // Snaps a near-zero eaves-height offset (|x| < 1e-5) to exactly 0.
                if (System.Math.Abs(m_EavesHeight) < 1e-05)
                {
                    m_EavesHeight = 0.0;
                }
                // Raises the overhang offset, not the absolute overhang, to 0.05 when it is below
                // 0.04. For example, 0.03 becomes 0.05, while 0.04 stays.
                if (m_Overhang < 0.04)
                {
                    m_Overhang = 0.05;
                }

                // LayerDistance must be zeroed before GetHeightAboutWall reads it; the height then
                // becomes EavesHeight + tan(Pitch)·Overhang.
                LayerDistance = 0.0;
                LayerHeight = GetHeightAboutWall();

                // SectionWidth becomes the x of the crossing of this crease line with the parent's
                // at the wall reference point, or 0 if they do not meet. CreateRafterView places
                // the ridge-end cut from this value.
                Line2 creaseLine = GetCreaseLine(eDirectionLineRefPoint.eWallPoint, false);
                Line2 parentCreaseLine = ParentCrease.GetCreaseLine(eDirectionLineRefPoint.eWallPoint, false);
                Vector2 crossPoint = new Vector2();
                if (creaseLine.IntersectLine(parentCreaseLine, crossPoint) != Line2.IntersectLineResult.eNoIntersection)
                {
                    SectionWidth = crossPoint.x;
                }
                else
                {
                    SectionWidth = 0.0;
                }
                // The battens are recomputed last, after LayerDistance, LayerHeight and
                // SectionWidth are set.
                this.Battens.Compute();
            }
        }

        public Vector2 IntersectOnCrease()
        {
            // Crossing of both crease lines at the eave reference point. (0,0) is returned when
            // they do not meet, which a caller cannot tell apart from a real crossing at the
            // origin.
            Vector2 crossPoint = new Vector2();
            Line2 creaseLine = GetCreaseLine(eDirectionLineRefPoint.eEavePoint, false);
            Line2 parentCreaseLine = ParentCrease.GetCreaseLine(eDirectionLineRefPoint.eEavePoint, false);
            if (parentCreaseLine.IntersectLine(creaseLine, crossPoint) != Line2.IntersectLineResult.eNoIntersection)
            {
                return (crossPoint);
            }
            else
            {
                return (new Vector2(0, 0));
            }
        }

        public void Init(Section parentSection)
        {
            // Only ParentSection changes. The stored offsets stay, so EavesHeight, Overhang and
            // PitchRelative are afterwards read against the new section's first crease.
            base.ParentSection = parentSection;
        }

        #region Properties

        public bool CreateEavesCap
        {
            get { return m_CreateEavesCap; }
            set { m_CreateEavesCap = value; }
        }

        public double PitchRelative
        {
            // Pitch holds the absolute value, so a later change of the parent's pitch changes
            // PitchRelative, not Pitch. For example, with the parent at 30°, setting 15° gives
            // Pitch 15°; if the parent then moves to 35°, PitchRelative reads 20°.
            get { return ParentCrease.Pitch - Pitch; }
            set { Pitch = ParentCrease.Pitch - value; }
        }

        public double EavesHeight
        {
            // Example: with a parent eaves height of 3.0, setting -0.7 stores -3.7; if the parent
            // moves to 3.2, the getter returns -0.5.
            get { return m_EavesHeight + ParentCrease.EavesHeight; }
            set { m_EavesHeight = value - ParentCrease.EavesHeight; }
        }

        // Die Dachrinnefläche ragt über die Sparren
        public override double Overhang
        {
            // Same offset scheme as EavesHeight: with a parent overhang of 0.5, setting 2 stores
            // 1.5.
            get { return m_Overhang + ParentCrease.Overhang; }
            set { m_Overhang = value - ParentCrease.Overhang; }
        }

        public Crease ParentCrease
        {
            // All three relative properties read through here, so the section must hold a Crease
            // at index 0.
            get { return this.ParentSection.RoofCreases[0] as Crease; }
        }

        #endregion Properties

    }
}
