/*
 * Holds the dialog-editable properties of a trapezoidal sheet beam, defaulting to a height of 0.3
 * and a width of 0.060 on a FreeTimber base beam type. CopyValuesTo and CopyValuesFrom check their
 * argument, delegate to BaseNcBeamProperties and then call HandleDependenciesAndConsistency.
 * Defaults are read and written through the base and count as successful only when a configuration
 * category is present. GetCrosssectionInfo maps the origin of the sweep solid to one of nine
 * numbered reference points on the cross-section rectangle.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CySolid;

namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    /// Summary description for Trapezoidale.
    /// </summary>
    [Serializable()]
    public class TrapezoidaleProperties : BaseNcBeamProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        //Constructers
        //============
        public TrapezoidaleProperties(Type baseObjectType, bool createDefaultMaterials)
            : base(baseObjectType, eNcBeamTypes.FreeTimber, createDefaultMaterials)
        {
            Height = 0.3;
            Width = 0.060;
        }

        public TrapezoidaleProperties(TrapezoidaleProperties source)
            : base(source)
        {
            // CopyValuesFrom is virtual, so for a derived class such as StandingSeamProperties the
            // derived override, with its own type check, runs here.
            CopyValuesFrom(source);
        }

        //Constructors used for RVA-Import and cloning
        //============================================
        public TrapezoidaleProperties(TrapezoidaleProperties source, NcNode ncNode)
            : base(source, ncNode)
        {
        }

        //Serialization Support
        //=====================
        protected TrapezoidaleProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        //ICloneable
        //==========
        public override object Clone()
        {
            return new TrapezoidaleProperties(this);
        }

        private static void HandleDependenciesAndConsistency(TrapezoidaleProperties srcData, TrapezoidaleProperties dstData, bool iscm)
        {
        }

        private static void HandleDependenciesAndConsistency(TrapezoidaleProperties srcData, TrapezoidaleProperties dstData)
        {
            HandleDependenciesAndConsistency(srcData, dstData, true);
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            if (ReferenceEquals(destination, null)) throw new BaseArgumentNullException("destination");
            if (ReferenceEquals(destination, this)) return;
    
            // A wrong type yields null here and leads to the argument exception below.
            TrapezoidaleProperties d = destination as TrapezoidaleProperties;
            if (d == null) throw new BaseArgumentException("Parameter has not type 'TrapezoidaleProperties'.", "destination");
            
            base.CopyValuesTo(destination);
            HandleDependenciesAndConsistency(d, this);
        }

        public override void CopyValuesFrom(CyDialogData source)
        {
            if (ReferenceEquals(source, null)) throw new BaseArgumentNullException("source");
            if (ReferenceEquals(source, this)) return;
    
            TrapezoidaleProperties s = source as TrapezoidaleProperties;
            if (s == null) throw new BaseArgumentException("Parameter has not type 'TrapezoidaleProperties'.", "source");

            base.CopyValuesFrom(source);
            HandleDependenciesAndConsistency(this, s);
        }

        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            try
            {
                base.ReadDefaults(eventArgs);
                // The base read runs first; the result is true only when the event carries a
                // configuration category, and any exception is logged with its stack trace and
                // gives false.
                return eventArgs.ConfigCategory != null;
            }
            catch (Exception e) { Logging.Log(this, e.StackTrace, LoggingType.Error); return false; }
        }

        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            try
            {
                base.WriteDefaults(eventArgs);
                bool success = true;
                CyConfigCategory ccc = eventArgs.ConfigCategory;
                // Writing also succeeds only when a configuration category is present; the base
                // write has already run by the time this is checked.
                if (ccc == null) { success = false; }
                return success;
            }
            catch (Exception e) { Logging.Log(this, e.StackTrace, LoggingType.Error); return false; }
        }

        public override bool GetCrosssectionInfo(out int refPoint, out Matrix34 localAxisMatrix)
        {
            refPoint = -1; 
            localAxisMatrix = null;
            try
            {
                NcNode bough = Bough;
                SolidPolyAlongSpline sb = bough.Solids[0] as SolidPolyAlongSpline;
                if (sb != null)
                {
                    // Each test compares the sweep origin's y and z, within 0.0001, with one of
                    // nine points of a Width by Height rectangle: 0 is the centre, 1 to 4 are the
                    // corners and 5 to 8 the edge midpoints. With the defaults whh is 0.03 and hhh
                    // is 0.15, so an origin at y 0.03, z -0.15 gives 1, and one at y 0, z 0.15
                    // gives 7.
                    double tolerance = 0.0001;
                    Vector3 v31 = sb.Matrix.Origin;
                    double whh = 0.5 * Width, hhh = 0.5 * Height;
                    // Later tests overwrite earlier ones, so when width or height is within the
                    // tolerance of zero several tests match and the last matching one wins.
                    if (Util.NearEqual(v31.y, 0.0, tolerance) && Util.NearEqual(v31.z, 0.0, tolerance)) refPoint = 0;
                    if (Util.NearEqual(v31.y, -whh, tolerance) && Util.NearEqual(v31.z, -hhh, tolerance)) refPoint = 2;
                    if (Util.NearEqual(v31.y, whh, tolerance) && Util.NearEqual(v31.z, -hhh, tolerance)) refPoint = 1;
                    if (Util.NearEqual(v31.y, whh, tolerance) && Util.NearEqual(v31.z, hhh, tolerance)) refPoint = 4;
                    if (Util.NearEqual(v31.y, -whh, tolerance) && Util.NearEqual(v31.z, hhh, tolerance)) refPoint = 3;
                    if (Util.NearEqual(v31.y, 0.0, tolerance) && Util.NearEqual(v31.z, -hhh, tolerance)) refPoint = 5;
                    if (Util.NearEqual(v31.y, whh, tolerance) && Util.NearEqual(v31.z, 0.0, tolerance)) refPoint = 8;
                    if (Util.NearEqual(v31.y, 0.0, tolerance) && Util.NearEqual(v31.z, hhh, tolerance)) refPoint = 7;
                    if (Util.NearEqual(v31.y, -whh, tolerance) && Util.NearEqual(v31.z, 0.0, tolerance)) refPoint = 6;
                    // The local axis matrix is a pure translation to the origin's y and z; it is
                    // set even when no point matched, but the method then returns false.
                    localAxisMatrix = Matrix34.Translation(0.0, v31.y, v31.z);
                    return refPoint >= 0;
                }
                // False when the first solid is not swept along a spline; any exception is logged
                // and also gives false.
                return false;
            }
            catch (Exception e) { Logging.Log(this, e.StackTrace, LoggingType.Error); return false; }
        }
    }
}
