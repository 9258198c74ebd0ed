/*
 * Holds the parameters that divide a field into parallel beams, and turns them into 3D beam axis
 * lines. The values are kept in public fields that are persisted through ISerializable, copied
 * field by field, and read from or written to a dialog defaults category. Each subclass supplies
 * DivideType, Clone and the axis offsets from GetAxisDists. GetBeamAxisList takes those offsets
 * and either clips rays against each roof surface or draws lines across the area length plus
 * overhangs. The first point of each line carries a tag with that beam's width and height.
 */
namespace FenviVan.MelvaTix.Elements.Beams
{
    using System;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyNcStruct.Lib3D;
    using Brivelin.CyRoof;
    using FenviVan.MelvaTix.Elements.BeamTools;
    using FenviVan.MelvaTix.GeoTools;
    using System.Runtime.Serialization;
    using Brivelin.PrilaZo.Configuration;
    using Brivelin.CyNcStruct;
    using Brivelin.CyGUI.Base;

    /// <summary>
    /// Every field below is written by GetObjectData and read back by the serialization constructor
    /// under the same key, so a new field needs an entry in both, in Copy, and in
    /// ReadDefaults/WriteDefaults if it should be a dialog default.
    /// </summary>
    [Serializable]
    public abstract class ParamFieldDivider : ICloneable, ISerializable, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Decides how far the axis sits above mSuppHeight in GetBeamAxisList: center adds half of
        /// mBeamHeight, bottom adds all of it, and any other value adds nothing.
        /// </summary>
        public ePlacePosHeightTyp mBeamHeightOrientation = ePlacePosHeightTyp.bottom;
        /// <summary>
        /// When true, the first axis from GetAxisDists uses mBeamWidthLeft instead of mBeamWidth.
        /// </summary>
        public bool mFixStart = true;
        /// <summary>
        /// When true, the last axis uses mBeamWidthRight, unless it is also the first axis and
        /// mFixStart already applied.
        /// </summary>
        public bool mFixEnd = true;
        /// <summary>
        /// Stored, copied, serialized and exchanged with the defaults category, but not read by
        /// GetBeamAxisList.
        /// </summary>
        public double mCntSep;
        public double mBeamWidth = 0.10000000000000001;
        public double mBeamWidthLeft = 0.10000000000000001;
        public double mBeamWidthRight = 0.10000000000000001;
        public double mBeamHeight = 0.20000000000000001;
        /// <summary>
        /// Base height of the axis before the orientation offset is added.
        /// </summary>
        public double mSuppHeight;
        /// <summary>
        /// Extends the fallback axis lines before local y = 0, giving startY = -mOverhang1; not
        /// used when surfaces are given.
        /// </summary>
        public double mOverhang1;
        /// <summary>
        /// Extends the fallback axis lines past the area length, giving endY = areaLen +
        /// mOverhang2.
        /// </summary>
        public double mOverhang2;
        public double mStartPos;
        public double mEndPos = 4.0;
        /// <summary>
        /// Local length of the fallback axis lines; values within 0.001 of zero are replaced by 3.0
        /// in GetBeamAxisList.
        /// </summary>
        public double mAreaLen = 3.0;
        /// <summary>
        /// Protected so subclasses reach it through the virtual AxisMeasure property, which they
        /// may override.
        /// </summary>
        protected double mAxisMeasure = 0.75;
        public double mCntBeams;
        /// <summary>
        /// Passed to Math.Sin and Math.Cos, so it is in radians; 0 points the clipping rays along
        /// local +Y and π/2 along +X.
        /// </summary>
        public double mAngleZ;
        /// <summary>
        /// Only copied and serialized here; it is not read by GetBeamAxisList.
        /// </summary>
        public double mBeamRotX;
        /// <summary>
        /// The two border measures and useBorderMeasures are copied and serialized but not read by
        /// GetBeamAxisList or the defaults methods.
        /// </summary>
        public double borderAxisMeasureBegin;
        public double borderAxisMeasureEnd;
        public bool useBorderMeasures;

        public ParamFieldDivider()
        {
        }

        /// <summary>
        /// Copies every parameter from source, including the protected axis measure.
        /// </summary>
        public ParamFieldDivider(ParamFieldDivider source)
        {
            Copy(this, source);
        }
        
        /// <summary>
        /// Keys must match those in GetObjectData. Unboxing casts throw if a stored value has
        /// another type, and a missing mandatory key makes GetValue throw, which aborts
        /// deserialization.
        /// </summary>
        public ParamFieldDivider(SerializationInfo info, StreamingContext context)
        {
            this.mBeamHeightOrientation = (ePlacePosHeightTyp) info.GetValue("BeamHeightOrientation", typeof(ePlacePosHeightTyp));
            this.mFixStart = (bool) info.GetValue("FixStart", typeof(bool));
            this.mFixEnd = (bool) info.GetValue("FixEnd", typeof(bool));
            this.mCntSep = (double) info.GetValue("CntSep", typeof(double));
            this.mCntBeams = (double) info.GetValue("CntBeams", typeof(double));
            this.mBeamWidth = (double) info.GetValue("BeamWidth", typeof(double));
            this.mBeamWidthLeft = (double) info.GetValue("BeamWidthLeft", typeof(double));
            this.mBeamWidthRight = (double) info.GetValue("BeamWidthRight", typeof(double));
            this.mBeamHeight = (double) info.GetValue("BeamHeight", typeof(double));
            this.mSuppHeight = (double) info.GetValue("SuppHeight", typeof(double));
            this.mOverhang1 = (double) info.GetValue("Overhang1", typeof(double));
            this.mOverhang2 = (double) info.GetValue("Overhang2", typeof(double));
            this.mStartPos = (double) info.GetValue("StartPos", typeof(double));
            this.mEndPos = (double) info.GetValue("EndPos", typeof(double));
            this.mAreaLen = (double) info.GetValue("AreaLen", typeof(double));
            this.mAxisMeasure = (double) info.GetValue("AxisMeasure", typeof(double));
            this.mAngleZ = (double) info.GetValue("AngleZ", typeof(double));
            // BeamRotX may be absent from a stream; GetValue then throws and the value falls back
            // to 0.
            try
            {
                this.mBeamRotX = (double) info.GetValue("BeamRotX", typeof(double));
            }
            catch
            {
                this.mBeamRotX = 0.0;
            }
            // The three border values are read as one group, so if any key is missing, all three
            // are reset, even a begin value that was already read.
            try
            {
                this.borderAxisMeasureBegin = (double) info.GetValue("borderAxisMeasureBegin", typeof(double));
                this.borderAxisMeasureEnd = (double) info.GetValue("borderAxisMeasureEnd", typeof(double));
                this.useBorderMeasures = (bool) info.GetValue("useBorderMeasures", typeof(bool));
            }
            catch
            {
                this.borderAxisMeasureEnd = this.borderAxisMeasureBegin = 0.0;
                this.useBorderMeasures = false;
            }
        }

        /// <summary>
        /// Copies all 21 parameter fields from pSrc to pDes; a field added to the class but not
        /// here would keep its old value in copies and clones.
        /// </summary>
        protected void Copy(ParamFieldDivider pDes, ParamFieldDivider pSrc)
        {
            pDes.mBeamHeightOrientation = pSrc.mBeamHeightOrientation;
            pDes.mFixStart = pSrc.mFixStart;
            pDes.mFixEnd = pSrc.mFixEnd;
            pDes.mCntSep = pSrc.mCntSep;
            pDes.mBeamWidth = pSrc.mBeamWidth;
            pDes.mBeamWidthLeft = pSrc.mBeamWidthLeft;
            pDes.mBeamWidthRight = pSrc.mBeamWidthRight;
            pDes.mBeamHeight = pSrc.mBeamHeight;
            pDes.mAxisMeasure = pSrc.mAxisMeasure;
            pDes.mStartPos = pSrc.mStartPos;
            pDes.mEndPos = pSrc.mEndPos;
            pDes.mAreaLen = pSrc.mAreaLen;
            pDes.mCntBeams = pSrc.mCntBeams;
            pDes.mAngleZ = pSrc.mAngleZ;
            pDes.mSuppHeight = pSrc.mSuppHeight;
            pDes.mOverhang1 = pSrc.mOverhang1;
            pDes.mOverhang2 = pSrc.mOverhang2;
            pDes.mBeamRotX = pSrc.mBeamRotX;
            pDes.borderAxisMeasureBegin = pSrc.borderAxisMeasureBegin;
            pDes.borderAxisMeasureEnd = pSrc.borderAxisMeasureEnd;
            pDes.useBorderMeasures = pSrc.useBorderMeasures;
        }

        /// <summary>
        /// Internal entry point to the protected Copy; it does not touch this, only pDes.
        /// </summary>
        internal void CopyParams(ParamFieldDivider pDes, ParamFieldDivider pSrc)
        {
            this.Copy(pDes, pSrc);
        }

        /// <summary>
        /// Writes all 21 fields, including BeamRotX and the border values, which ReadDefaults and
        /// WriteDefaults leave out.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("BeamHeightOrientation", this.mBeamHeightOrientation);
            info.AddValue("FixStart", this.mFixStart);
            info.AddValue("FixEnd", this.mFixEnd);
            info.AddValue("CntSep", this.mCntSep);
            info.AddValue("CntBeams", this.mCntBeams);
            info.AddValue("BeamWidth", this.mBeamWidth);
            info.AddValue("BeamWidthLeft", this.mBeamWidthLeft);
            info.AddValue("BeamWidthRight", this.mBeamWidthRight);
            info.AddValue("BeamHeight", this.mBeamHeight);
            info.AddValue("SuppHeight", this.mSuppHeight);
            info.AddValue("Overhang1", this.mOverhang1);
            info.AddValue("Overhang2", this.mOverhang2);
            info.AddValue("StartPos", this.mStartPos);
            info.AddValue("EndPos", this.mEndPos);
            info.AddValue("AreaLen", this.mAreaLen);
            info.AddValue("AxisMeasure", this.mAxisMeasure);
            info.AddValue("AngleZ", this.mAngleZ);
            info.AddValue("BeamRotX", this.mBeamRotX);
            info.AddValue("borderAxisMeasureBegin", this.borderAxisMeasureBegin);
            info.AddValue("borderAxisMeasureEnd", this.borderAxisMeasureEnd);
            info.AddValue("useBorderMeasures", this.useBorderMeasures);
        }

        /// <summary>
        /// Returns false and leaves every field untouched only when the event has no category.
        /// Otherwise each of the 17 listed options is loaded, or reset to a fixed fallback when it
        /// is missing or has a null value, so a partial category still yields a full set of values.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            bool result = true;
            if (configCategory != null)
            {
                // Values are unboxed with direct casts, so an option holding another type throws
                // InvalidCastException.
                CyConfigOption conigOption = configCategory.Options["BeamHeightOrientation"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mBeamHeightOrientation = (ePlacePosHeightTyp) conigOption.Value;
                }
                else
                {
                    // A missing orientation falls back to center, not to the bottom value set by
                    // the field initializer.
                    this.mBeamHeightOrientation = ePlacePosHeightTyp.center;
                }
                conigOption = configCategory.Options["FixStart"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mFixStart = (bool) conigOption.Value;
                }
                else
                {
                    this.mFixStart = true;
                }
                conigOption = configCategory.Options["FixEnd"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mFixEnd = (bool) conigOption.Value;
                }
                else
                {
                    this.mFixEnd = true;
                }
                conigOption = configCategory.Options["CntSep"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mCntSep = (double) conigOption.Value;
                }
                else
                {
                    this.mCntSep = 0.0;
                }
                conigOption = configCategory.Options["CntBeams"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mCntBeams = (double) conigOption.Value;
                }
                else
                {
                    this.mCntBeams = 0.0;
                }
                conigOption = configCategory.Options["BeamWidth"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mBeamWidth = (double) conigOption.Value;
                }
                else
                {
                    this.mBeamWidth = 0.10000000000000001;
                }
                conigOption = configCategory.Options["BeamWidthLeft"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mBeamWidthLeft = (double) conigOption.Value;
                }
                else
                {
                    this.mBeamWidthLeft = 0.10000000000000001;
                }
                conigOption = configCategory.Options["BeamWidthRight"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mBeamWidthRight = (double) conigOption.Value;
                }
                else
                {
                    this.mBeamWidthRight = 0.10000000000000001;
                }
                conigOption = configCategory.Options["BeamHeight"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mBeamHeight = (double) conigOption.Value;
                }
                else
                {
                    this.mBeamHeight = 0.20000000000000001;
                }
                conigOption = configCategory.Options["SuppHeight"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mSuppHeight = (double) conigOption.Value;
                }
                else
                {
                    this.mSuppHeight = 0.0;
                }
                conigOption = configCategory.Options["Overhang1"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mOverhang1 = (double) conigOption.Value;
                }
                else
                {
                    this.mOverhang1 = 0.0;
                }
                conigOption = configCategory.Options["Overhang2"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mOverhang2 = (double) conigOption.Value;
                }
                else
                {
                    this.mOverhang2 = 0.0;
                }
                conigOption = configCategory.Options["StartPos"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mStartPos = (double) conigOption.Value;
                }
                else
                {
                    this.mStartPos = 0.0;
                }
                conigOption = configCategory.Options["EndPos"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mEndPos = (double) conigOption.Value;
                }
                else
                {
                    // Fallbacks for EndPos, AreaLen and AxisMeasure repeat the field initializers,
                    // so a category without these options gives the same values as a new instance.
                    this.mEndPos = 4.0;
                }
                conigOption = configCategory.Options["AreaLen"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mAreaLen = (double) conigOption.Value;
                }
                else
                {
                    this.mAreaLen = 3.0;
                }
                conigOption = configCategory.Options["AxisMeasure"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mAxisMeasure = (double) conigOption.Value;
                }
                else
                {
                    this.mAxisMeasure = 0.75;
                }
                conigOption = configCategory.Options["AngleZ"];
                if ((conigOption != null) && (conigOption.Value != null))
                {
                    this.mAngleZ = (double) conigOption.Value;
                }
                else
                {
                    this.mAngleZ = 0.0;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Options are asked for with the flag set to true. A value is written to every option that
        /// is returned. BeamRotX and the border values are not written.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Stays true whenever a category exists, even if some options come back null and are
            // skipped.
            bool result = true;
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory != null)
            {
                CyConfigOption conigOption = configCategory.Options["BeamHeightOrientation", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mBeamHeightOrientation;
                }
                conigOption = configCategory.Options["FixStart", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mFixStart;
                }
                conigOption = configCategory.Options["FixEnd", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mFixEnd;
                }
                conigOption = configCategory.Options["CntSep", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mCntSep;
                }
                conigOption = configCategory.Options["CntBeams", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mCntBeams;
                }
                conigOption = configCategory.Options["BeamWidth", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mBeamWidth;
                }
                conigOption = configCategory.Options["BeamWidthLeft", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mBeamWidthLeft;
                }
                conigOption = configCategory.Options["BeamWidthRight", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mBeamWidthRight;
                }
                conigOption = configCategory.Options["BeamHeight", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mBeamHeight;
                }
                conigOption = configCategory.Options["SuppHeight", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mSuppHeight;
                }
                conigOption = configCategory.Options["Overhang1", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mOverhang1;
                }
                conigOption = configCategory.Options["Overhang2", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mOverhang2;
                }
                conigOption = configCategory.Options["StartPos", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mStartPos;
                }
                conigOption = configCategory.Options["EndPos", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mEndPos;
                }
                conigOption = configCategory.Options["AreaLen", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mAreaLen;
                }
                conigOption = configCategory.Options["AxisMeasure", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mAxisMeasure;
                }
                conigOption = configCategory.Options["AxisMeasure", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mAxisMeasure;
                }
                conigOption = configCategory.Options["AngleZ", true];
                if (conigOption != null)
                {
                    conigOption.Value = this.mAngleZ;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        public abstract object Clone();

        /// <summary>
        /// Implemented by each subclass to report which division it represents.
        /// </summary>
        public abstract eDivideType DivideType { get; }

        /// <summary>
        /// Virtual so a subclass can derive the axis measure instead of storing it; Copy and
        /// serialization still use the field directly.
        /// </summary>
        public virtual double AxisMeasure
        {
            get
            {
                return this.mAxisMeasure;
            }
            set
            {
                this.mAxisMeasure = value;
            }
        }

        /// <summary>
        /// Base version returns null. GetBeamAxisList reads Count on the result without checking,
        /// so every subclass used there must return a collection of axis offsets along local X.
        /// </summary>
        public virtual DoubleCollection GetAxisDists()
        {
            return null;
        }

        /// <summary>
        /// Width of the field from start to end. The setter keeps mStartPos and moves mEndPos; for
        /// example, with start 1 and value 4 the end becomes 5.
        /// </summary>
        public double Fieldbroad
        {
            get
            {
                return (this.mEndPos - this.mStartPos);
            }
            set
            {
                this.mEndPos = this.mStartPos + value;
            }
        }

        /// <summary>
        /// Builds one or more lines per axis offset and transforms them into place with mat. Each
        /// line's p1.Tag is a Vector3 (0, width, mBeamHeight) giving that beam's section. An empty
        /// offset list yields an empty list.
        /// </summary>
        public Line3List GetBeamAxisList(Matrix34 mat, Poly3List surfacePolyList)
        {
            Line3List axisLineList = new Line3List();
            // Guards against a zero or near-zero length; mAreaLen 0 gives areaLen 3.0 and endY 3.0
            // + mOverhang2.
            double areaLen = 3.0;
            if (Util.Abs(this.mAreaLen) > 0.001)
            {
                areaLen = this.mAreaLen;
            }
            DoubleCollection axisDists = this.GetAxisDists();
            double startY = -this.mOverhang1;
            double endY = areaLen + this.mOverhang2;
            // Example: mSuppHeight 0 and mBeamHeight 0.2 give an axis height of 0.1 for center,
            // 0.2 for bottom, and 0 for any other orientation.
            double axisHeight = this.mSuppHeight;
            switch (this.mBeamHeightOrientation)
            {
                case ePlacePosHeightTyp.center:
                    axisHeight += 0.5 * this.mBeamHeight;
                    break;

                case ePlacePosHeightTyp.bottom:
                    axisHeight += this.mBeamHeight;
                    break;
            }
            // With a single offset, lastIndex is 0, so that axis is both first and last and the
            // start branch is checked first.
            int lastIndex = axisDists.Count - 1;
            // With surfaces, the axes come from clipping unbounded rays; the overhangs and area
            // length are ignored on this path.
            if ((surfacePolyList != null) && (surfacePolyList.Count > 0))
            {
                // The clipping direction comes from mAngleZ alone; with 0 it is (0, 1, 0), the
                // same direction as the fallback lines.
                Vector3 direction = new Vector3(Math.Sin(this.mAngleZ), Math.Cos(this.mAngleZ), 0.0);
                RayXYZArray rays = new RayXYZArray();
                int index = 0;
                while (index < axisDists.Count)
                {
                    double dist = axisDists[index].Value;
                    Vector3 tag = null;
                    // The width is stored in the ray tag so it survives clipping and ends up on
                    // each clipped segment.
                    if ((index == 0) && this.mFixStart)
                    {
                        tag = new Vector3(0.0, this.mBeamWidthLeft, this.mBeamHeight);
                    }
                    else if ((index == lastIndex) && this.mFixEnd)
                    {
                        tag = new Vector3(0.0, this.mBeamWidthRight, this.mBeamHeight);
                    }
                    else
                    {
                        tag = new Vector3(0.0, this.mBeamWidth, this.mBeamHeight);
                    }
                    // Each ray starts at (dist, 0, 0) in local coordinates, so the offsets are
                    // positions along local X.
                    rays.Add(new RayXYZ(false, new Vector3(dist, 0.0, 0.0), direction, tag));
                    index++;
                }
                // Each element is cast to CyRoofSurface as it is enumerated. One ray may give
                // several segments on one surface or segments on several surfaces, and each
                // segment becomes its own line.
                foreach (CyRoofSurface surface in surfacePolyList)
                {
                    // A null result means nothing to add for this surface, and it is skipped.
                    RayXYZArray clippedRays = AxisClipping.ClippAxisList(rays, surface, null);
                    if (clippedRays != null)
                    {
                        // Combines a lift by axisHeight with mat, so clipped axes are raised to
                        // beam height before they are placed.
                        Matrix34 matrix = Matrix34.Translation(0.0, 0.0, axisHeight) * mat;
                        foreach (RayXYZ ray in clippedRays.Rays)
                        {
                            // A ray without a Vector3 tag still gives a line, but its p1 has no
                            // section tag.
                            Vector3 tag = ray.Tag as Vector3;
                            Line3 item = new Line3(matrix.MultPoint(ray.Org), matrix.MultPoint(ray.End));
                            if (tag != null)
                            {
                                item.p1.Tag = tag;
                            }
                            axisLineList.Add(item);
                        }
                    }
                }
            }
            else
            {
                // Without surfaces, each offset gives exactly one line from startY to endY at
                // axisHeight, transformed by mat.
                for (int i = 0; i < axisDists.Count; i++)
                {
                    double dist = axisDists[i].Value;
                    Line3 linie = new Line3(mat.MultPoint(new Vector3(dist, startY, axisHeight)), mat.MultPoint(new Vector3(dist, endY, axisHeight)));
                    // Same width rule as for the rays: left width for a fixed first axis, right
                    // width for a fixed last axis, mBeamWidth otherwise.
                    if ((i == 0) && this.mFixStart)
                    {
                        linie.p1.Tag = new Vector3(0.0, this.mBeamWidthLeft, this.mBeamHeight);
                    }
                    else if ((i == lastIndex) && this.mFixEnd)
                    {
                        linie.p1.Tag = new Vector3(0.0, this.mBeamWidthRight, this.mBeamHeight);
                    }
                    else
                    {
                        linie.p1.Tag = new Vector3(0.0, this.mBeamWidth, this.mBeamHeight);
                    }
                    axisLineList.Add(linie);
                }
            }
            // Lines are in offset order on the fallback path; on the surface path they are grouped
            // by surface, in the order the clipper returns them.
            return axisLineList;
        }
    }
}
