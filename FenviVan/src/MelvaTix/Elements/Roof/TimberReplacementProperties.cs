/*
 * Holds the sizes and flags used when timber is replaced around a roof window: trimmer joist and
 * packed piece sizes, side distances, lath spacing and four manual-geometry flags, plus a
 * replacement type and an element type. The same set of fields moves along several paths that must
 * stay in step. CopyProperties serves copying and cloning. GetObjectData and the serialization
 * constructor use fixed keys, and ReadDefaults and WriteDefaults use the same key names against a
 * configuration category. A new field therefore has to be added to each of these paths.
 * GetDistanceToBattens starts from the parent roof window and its crease, turns the window
 * position into crease-local coordinates, and passes the result to findClosestDistance together
 * with the crease's lath polygons.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;

using Brivelin.CyCore;
using Brivelin.CyCore.Export;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using FenviVan.MelvaTix.IxreTia;

namespace FenviVan.MelvaTix.Elements.Roof
{
    /// <summary>
    /// Container for timber replacement properties.
    /// </summary>
    [Serializable]
    public class TimberReplacementProperties : AECProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region private Eigenschaften
        /// <summary>
        /// Defaults are in metres, e.g. 0.08 x 0.16 for the trimmer joist. ReadDefaults falls back
        /// to these same values.
        /// </summary>
        private eReplacementTypes _type;
        /// <summary>
        /// Set by the normal constructor and copied by CopyProperties. GetObjectData never writes
        /// it and the serialization constructor never reads it, so a deserialized instance has it
        /// as null. ReadDefaults and WriteDefaults leave both this field and _type untouched.
        /// </summary>
        private Type _objectType;
        /// <summary>
        /// All four manual flags start as false, and ReadDefaults falls back to false for each of
        /// them when its option is missing.
        /// </summary>
        private bool _geometricManuelTop = false;
        private bool _geometricManuelLft = false;
        private bool _geometricManuelRgt = false;
        private bool _geometricManuelBtm = false;
        /// <summary>
        /// The ReadDefaults fallbacks repeat the width and height initializers, 0.08 and 0.16, so
        /// the two places must change together.
        /// </summary>
        private double _trimmerJoistWidth = 0.08;
        private double _trimmerJoistHeight = 0.16;
        private bool _trimmerJoistRafterHeight = false;
        private double _trimmerJoistDistance = 0.05;
        private double _packedPieceWidth = 0.08;
        private double _packedPieceHeight = 0.16;
        private bool _packedPieceRafterHeight = false;
        private double _packedPieceDistanceSides = 0.05;
        /// <summary>
        /// The lath distance starts at 0.1. Its flag below is the only boolean that defaults to
        /// true, both here and in the ReadDefaults fallback.
        /// </summary>
        private double _lathDistance = 0.1;
        private bool _lathDistanceVariable = true;

        #endregion
        #region public Eigenschaften

        /// <summary>
        /// True if dimension of other roof windows should change to batten
        /// </summary>
        public bool GeometricManuelTop
        {
            get { return _geometricManuelTop; }
            set { _geometricManuelTop = value; }
        }

        /// <summary>
        /// True if dimension of other roof windows should change to batten
        /// </summary>
        public bool GeometricManuelLft
        {
            get { return _geometricManuelLft; }
            set { _geometricManuelLft = value; }
        }

        /// <summary>
        /// True if dimension of other roof windows should change to batten
        /// </summary>
        public bool GeometricManuelRgt
        {
            get { return _geometricManuelRgt; }
            set { _geometricManuelRgt = value; }
        }

        /// <summary>
        /// True if dimension of other roof windows should change to batten
        /// </summary>
        public bool GeometricManuelBtm
        {
            get { return _geometricManuelBtm; }
            set { _geometricManuelBtm = value; }
        }
        /// <summary>
        /// Width of the trimmer joist
        /// </summary>
        public double TrimmerJoistWidth
        {
            get { return _trimmerJoistWidth; }
            set { _trimmerJoistWidth = value; }
        }
        /// <summary>
        /// Height of the trimmer joist
        /// </summary>
        public double TrimmerJoistHeight
        {
            get { return _trimmerJoistHeight; }
            set { _trimmerJoistHeight = value; }
        }

        /// <summary>
        /// Height of the trimmer joist get raft_height from crease
        /// </summary>
        public bool TrimmerJoistRafterHeight
        {
            get { return _trimmerJoistRafterHeight; }
            set { _trimmerJoistRafterHeight = value; }
        }
        /// <summary>
        /// Distance between rafter and trimmer joist
        /// </summary>
        public double TrimmerJoistDistance
        {
            get { return _trimmerJoistDistance; }
            set { _trimmerJoistDistance = value; }
        }

        /// <summary>
        /// package piece width
        /// </summary>
        public double PackedPieceWidth
        {
            get { return _packedPieceWidth; }
            set { _packedPieceWidth = value; }
        }
        /// <summary>
        /// package piece height
        /// </summary>
        public double PackedPieceHeight
        {
            get { return _packedPieceHeight; }
            set { _packedPieceHeight = value; }
        }

        /// <summary>
        /// package piece rafter height if true
        /// </summary>
        public bool PackedPieceRafterHeight
        {
            get { return _packedPieceRafterHeight; }
            set { _packedPieceRafterHeight = value; }
        }
        /// <summary>
        /// distance of package piece sides
        /// </summary>
        public double PackedPieceDistanceSides
        {
            get { return _packedPieceDistanceSides; }
            set { _packedPieceDistanceSides = value; }
        }
        /// <summary>
        /// Distance between the lath axis the side is tight
        /// </summary>
        public double LathDistance
        {
            get { return _lathDistance; }
            set { _lathDistance = value; }
        }

        /// <summary>
        /// Stored under the key "lathDistVariable" in serialization and in the configuration, and
        /// defaults to true.
        /// </summary>
        public bool LathDistanceVariable
        {
            get { return _lathDistanceVariable; }
            set { _lathDistanceVariable = value; }
        }

        /// <summary>
        /// Set by the normal constructor, serialized under "type" and copied by CopyProperties.
        /// Configuration defaults never change it.
        /// </summary>
        public eReplacementTypes Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Holds the same Type that the normal constructor also passes to the base class.
        /// </summary>
        public Type ObjectType
        {
            get { return _objectType; }
            set { _objectType = value; }
        }

        #endregion
        #region Konstruktoren

        /// <summary>
        /// Normal constructor.
        /// </summary>
        /// <param name="objectType">Type of Element.</param>
        /// <param name="type">Replacement type.</param>
        /// <param name="subType">If we have too many types of object that derived from one base type, use subType for identifying them.</param>
        public TimberReplacementProperties(Type objectType, eReplacementTypes type, int subType)
            : base(objectType, subType)
        {
            // The objectType argument goes to the base constructor and is also kept here, so
            // ObjectType can be read without going through the base class.
            _type = type;
            _objectType = objectType;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public TimberReplacementProperties(TimberReplacementProperties source)
            : base(source)
        {
            // After base(source), the constructor calls CopyValuesFrom. That call runs the base
            // CopyValuesFrom and then CopyProperties, so base data is copied a second time and
            // every field listed in CopyProperties is taken from source.
            CopyValuesFrom(source);
        }

        protected TimberReplacementProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

            // Each key must match the one written in GetObjectData exactly.
            // SerializationInfo.GetValue throws SerializationException for a missing key, and
            // nothing here catches it, so data lacking any one of these keys cannot be loaded.
            this._type = (eReplacementTypes)info.GetValue("type", typeof(eReplacementTypes));

            this._geometricManuelTop = (bool)info.GetValue("geometricManTop", typeof(bool));
            this._geometricManuelLft = (bool)info.GetValue("geometricManLft", typeof(bool));
            this._geometricManuelRgt = (bool)info.GetValue("geometricManRgt", typeof(bool));
            this._geometricManuelBtm = (bool)info.GetValue("geometricManBtm", typeof(bool));
            this._trimmerJoistWidth = (double)info.GetValue("trimJoistWidth", typeof(double));
            this._trimmerJoistHeight = (double)info.GetValue("trimJoistHeight", typeof(double));
            this._trimmerJoistRafterHeight = (bool)info.GetValue("trimJoistRafterHeight", typeof(bool));
            this._trimmerJoistDistance = (double)info.GetValue("trimJoistDistance", typeof(double));
            this._packedPieceWidth = (double)info.GetValue("pakdPieceWidth", typeof(double));
            this._packedPieceHeight = (double)info.GetValue("pakdPieceHeight", typeof(double));
            this._packedPieceRafterHeight = (bool)info.GetValue("pakdPieceRafterHeight", typeof(bool));
            this._packedPieceDistanceSides = (double)info.GetValue("pakdPieceDistSides", typeof(double));
            this._lathDistance = (double)info.GetValue("lathDistance", typeof(double));
            this._lathDistanceVariable = (bool)info.GetValue("lathDistVariable", typeof(bool));
        }

        #endregion
        #region Serialize
        /// <summary>
        /// The base data is written first, then each field under a shortened key such as
        /// "trimJoistWidth" or "pakdPieceWidth". ReadDefaults and WriteDefaults use these same key
        /// names.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // rufen Sie zuerst die Serialisierung der Basis auf
            base.GetObjectData(info, context);

            // hinzufügen sonstige Value

            info.AddValue("type", this._type);
            info.AddValue("geometricManTop", this._geometricManuelTop);
            info.AddValue("geometricManLft", this._geometricManuelLft);
            info.AddValue("geometricManRgt", this._geometricManuelRgt);
            info.AddValue("geometricManBtm", this._geometricManuelBtm);
            info.AddValue("trimJoistWidth", this._trimmerJoistWidth);
            info.AddValue("trimJoistHeight", this._trimmerJoistHeight);
            info.AddValue("trimJoistRafterHeight", this._trimmerJoistRafterHeight);
            info.AddValue("trimJoistDistance", this._trimmerJoistDistance);
            info.AddValue("pakdPieceWidth", this._packedPieceWidth);
            info.AddValue("pakdPieceHeight", this._packedPieceHeight);
            info.AddValue("pakdPieceRafterHeight", this._packedPieceRafterHeight);
            info.AddValue("pakdPieceDistSides", this._packedPieceDistanceSides);
            info.AddValue("lathDistance", this._lathDistance);
            info.AddValue("lathDistVariable", this._lathDistanceVariable);
        }
        #endregion

        #region ICyDialogPageProvider Member

        /// <summary>
        /// We don't provide any additional pages.
        /// But one has to respond to this request otherwise the default pages are not displayed.
        /// </summary>
        /// <param name="args">DialogPageArgs</param>
        /// <returns>True</returns>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            // No pages of its own are added. The same args object goes to FireAddingDialogPages
            // and then to FireAddedDialogPages, and the method returns true every time, so
            // listeners on both events still run.
            AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);

            FireAddingDialogPages(eventArgs);

            FireAddedDialogPages(eventArgs);

            return true;
        }

        /// <summary>
        /// Reads the configuration and display it in the dialog.
        /// </summary>
        /// <param name="eventArgs">Arguments with which to the configuration defaults can be read.</param>
        /// <returns>true if successful.</returns>
        public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // A null category returns false at once and leaves every field as it was.
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null) return false;

            // Every option follows the same pattern. A missing option or a null value resets the
            // field to its initializer default, so ReadDefaults always overwrites all fourteen
            // fields. For example, a category holding only trimJoistWidth = 0.1 gives a width of
            // 0.1 and resets everything else, such as the height to 0.16.
            CyConfigOption option = configCategory.Options["geometricManTop"];
            if (option != null && option.Value != null)
                this._geometricManuelTop = (bool)option.Value;
            else
                this._geometricManuelTop = false;

            option = configCategory.Options["geometricManLft"];
            if (option != null && option.Value != null)
                this._geometricManuelLft = (bool)option.Value;
            else
                this._geometricManuelLft = false;

            option = configCategory.Options["geometricManRgt"];
            if (option != null && option.Value != null)
                this._geometricManuelRgt = (bool)option.Value;
            else
                this._geometricManuelRgt = false;

            option = configCategory.Options["geometricManBtm"];
            if (option != null && option.Value != null)
                this._geometricManuelBtm = (bool)option.Value;
            else
                this._geometricManuelBtm = false;

            // The unboxing cast needs the stored value to be a boxed double. A value stored as any
            // other type makes the cast throw InvalidCastException.
            option = configCategory.Options["trimJoistWidth"];
            if (option != null && option.Value != null)
                this._trimmerJoistWidth = (double)option.Value;
            else
                this._trimmerJoistWidth = 0.08;

            option = configCategory.Options["trimJoistHeight"];
            if (option != null && option.Value != null)
                this._trimmerJoistHeight = (double)option.Value;
            else
                this._trimmerJoistHeight = 0.16;

            option = configCategory.Options["trimJoistRafterHeight"];
            if (option != null && option.Value != null)
                this._trimmerJoistRafterHeight = (bool)option.Value;
            else
                this._trimmerJoistRafterHeight = false;

            option = configCategory.Options["trimJoistDistance"];
            if (option != null && option.Value != null)
                this._trimmerJoistDistance = (double)option.Value;
            else
                this._trimmerJoistDistance = 0.05;

            option = configCategory.Options["pakdPieceWidth"];
            if (option != null && option.Value != null)
                this._packedPieceWidth = (double)option.Value;
            else
                this._packedPieceWidth = 0.08;

            option = configCategory.Options["pakdPieceHeight"];
            if (option != null && option.Value != null)
                this._packedPieceHeight = (double)option.Value;
            else
                this._packedPieceHeight = 0.16;

            option = configCategory.Options["pakdPieceRafterHeight"];
            if (option != null && option.Value != null)
                this._packedPieceRafterHeight = (bool)option.Value;
            else
                this._packedPieceRafterHeight = false;

            option = configCategory.Options["pakdPieceDistSides"];
            if (option != null && option.Value != null)
                this._packedPieceDistanceSides = (double)option.Value;
            else
                this._packedPieceDistanceSides = 0.05;

            option = configCategory.Options["lathDistance"];
            if (option != null && option.Value != null)
                this._lathDistance = (double)option.Value;
            else
                this._lathDistance = 0.1;

            // The fallback here is true, which matches the field initializer.
            option = configCategory.Options["lathDistVariable"];
            if (option != null && option.Value != null)
                this._lathDistanceVariable = (bool)option.Value;
            else
                this._lathDistanceVariable = true;

            // Returns true whenever a category exists, even if none of its options were found.
            return true;
        }

        /// <summary>
        /// Writes display in the dialog to the configuration.
        /// </summary>
        /// <param name="eventArgs">Arguments with which to the configuration defaults can be read.</param>
        /// <returns>true if successful.</returns>
        public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // A null category returns false and nothing is persisted.
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (config == null) return false;

            // Each field is written only when the indexer, called with true as its second
            // argument, returns an option. The key names match ReadDefaults, so values written
            // here are read back there.
            CyConfigOption option = config.Options["geometricManTop", true];
            if (option != null)
                option.Value = this._geometricManuelTop;

            option = config.Options["geometricManLft", true];
            if (option != null)
                option.Value = this._geometricManuelLft;

            option = config.Options["geometricManRgt", true];
            if (option != null)
                option.Value = this._geometricManuelRgt;

            option = config.Options["geometricManBtm", true];
            if (option != null)
                option.Value = this._geometricManuelBtm;

            option = config.Options["trimJoistWidth", true];
            if (option != null)
                option.Value = this._trimmerJoistWidth;

            option = config.Options["trimJoistHeight", true];
            if (option != null)
                option.Value = this._trimmerJoistHeight;

            option = config.Options["trimJoistRafterHeight", true];
            if (option != null)
                option.Value = this._trimmerJoistRafterHeight;

            option = config.Options["trimJoistDistance", true];
            if (option != null)
                option.Value = this._trimmerJoistDistance;

            option = config.Options["pakdPieceWidth", true];
            if (option != null)
                option.Value = this._packedPieceWidth;

            option = config.Options["pakdPieceHeight", true];
            if (option != null)
                option.Value = this._packedPieceHeight;

            option = config.Options["pakdPieceRafterHeight", true];
            if (option != null)
                option.Value = this._packedPieceRafterHeight;

            option = config.Options["pakdPieceDistSides", true];
            if (option != null)
                option.Value = this._packedPieceDistanceSides;

            option = config.Options["lathDistance", true];
            if (option != null)
                option.Value = this._lathDistance;

            option = config.Options["lathDistVariable", true];
            if (option != null)
                option.Value = this._lathDistanceVariable;

            //  Speichert die gesamten Konfiguration auf der Festplatte
            return config.Configuration.PersistChanges();
        }

        #endregion

        #region Public Methoden

        /// <summary>
        /// Perform a deep copy from one property-instance to another.
        /// </summary>
        /// <param name="destination">Destination property-object.</param>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // A null destination throws, the same instance returns without copying, and a
            // destination of another type throws before anything is copied, so a mismatched
            // destination is left unchanged.
            if (ReferenceEquals(destination, null)) throw new BaseArgumentNullException("destination");

            // Copy to ourself, do nothing
            if (ReferenceEquals(destination, this)) return;

            TimberReplacementProperties propertiesAEC = destination as TimberReplacementProperties;
            if (propertiesAEC == null)
                throw new BaseArgumentException("Parameter has not type 'AECNcNodeElementProperties'.", "destination");

            // Copy groups
            base.CopyValuesTo(destination);

            // Copy entries
            TimberReplacementProperties.CopyProperties(propertiesAEC, this);
        }

        /// <summary>
        /// Perform a deep copy from the one property-instance to explicit another.
        /// </summary>
        /// <param name="source">Source property-object.</param>
        public override void CopyValuesFrom(CyDialogData source)
        {
            // Applies the same checks as CopyValuesTo with the roles reversed. The base data is
            // copied before this class's own fields.
            if (ReferenceEquals(source, null)) throw new BaseArgumentNullException("source");
            
            // Copy to ourself, do nothing
            if (ReferenceEquals(source, this)) return;

            TimberReplacementProperties propertiesAEC = source as TimberReplacementProperties;
            if (propertiesAEC == null)
                throw new BaseArgumentException("Parameter has not type 'AECNcNodeElementProperties'.", "source");

            // Copy groups
            base.CopyValuesFrom(source);

            // Copy entries
            TimberReplacementProperties.CopyProperties(this, propertiesAEC);
        }

        /// <summary>
        /// Copy all properties from one 'TimberReplacementProperties' to the other.
        /// </summary>
        /// <param name="destination">The destination.</param>
        /// <param name="source">The source.</param>
        static void CopyProperties(TimberReplacementProperties destination, TimberReplacementProperties source)
        {
            // A null on either side returns silently. The public callers have already rejected
            // null, so this guard matters only for direct calls.
            if (destination == null || source == null)
                return;

            // Unlike the configuration defaults, copying includes _type and _objectType. Every
            // field is a value or a Type reference, so assignment is enough and nothing needs
            // cloning.
            destination._type = source._type;
            destination._objectType = source._objectType;

            destination._geometricManuelTop = source._geometricManuelTop;
            destination._geometricManuelLft = source._geometricManuelLft;
            destination._geometricManuelRgt = source._geometricManuelRgt;
            destination._geometricManuelBtm = source._geometricManuelBtm;
            destination._trimmerJoistWidth = source._trimmerJoistWidth;
            destination._trimmerJoistHeight = source._trimmerJoistHeight;
            destination._trimmerJoistRafterHeight = source._trimmerJoistRafterHeight;
            destination._trimmerJoistDistance = source._trimmerJoistDistance;
            destination._packedPieceWidth = source._packedPieceWidth;
            destination._packedPieceHeight = source._packedPieceHeight;
            destination._packedPieceRafterHeight = source._packedPieceRafterHeight;
            destination._packedPieceDistanceSides = source._packedPieceDistanceSides;
            destination._lathDistance = source._lathDistance;
            destination._lathDistanceVariable = source._lathDistanceVariable;
        }

        /// <summary>
        /// Cloning of this instance.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Goes through the copy constructor, so a clone gets both the base data and every
            // field in CopyProperties.
            return new TimberReplacementProperties(this);
        }

        /// <summary>
        /// Ändern edge distance to batten
        /// </summary>
        /// <returns></returns>
        public bool ChangeDistanceToBattens()
        {
            // Changes nothing. It returns true only when Parent is a BaseRoofWindow whose
            // ParentRoofCrease is a Crease, and false otherwise or when an exception occurs.
            try
            {
                // kontroliere ReferrenceObject
                BaseRoofWindow baseRoofWindow = base.Parent as BaseRoofWindow;
                if (null != baseRoofWindow)
                {
                    Crease crease = baseRoofWindow.ParentRoofCrease as Crease;
                    // kontroliere crease
                    if (null != crease)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged. The caller just sees false.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Berechnung Distanz von de rRoofWindow zur Lathe
        /// </summary>
        /// <returns></returns>
        public double GetDistanceToBattens()
        {
            // Returns -1 when there is no roof window or crease, or when an exception occurs.
            // Otherwise it returns the result of findClosestDistance, which can be 99999 when no
            // lath qualifies.
            try
            {
                // kontroliere ReferrenceObject
                BaseRoofWindow baseRoofWindow = base.Parent as BaseRoofWindow;
                if (null != baseRoofWindow)
                {
                    Crease refCrease = baseRoofWindow.ParentRoofCrease as Crease;
                    // kontroliere crease
                    if (null != refCrease)
                    {
                        Matrix34 creaseMatrix = refCrease.GetMatrix();       // Loacl System der Crease
                        // The inverse of the crease matrix maps global points into the crease's
                        // local system. The window origin must go through it before its y is
                        // compared with lath positions.
                        Matrix34 mat2 = Matrix34.Invert(creaseMatrix);              // Gloale System in Crease-Local ändern
                        Vector3 winlocation = new Vector3(baseRoofWindow.Transformation.Matrix.Origin);     // location der ReferenceObject
                        // The origin's z is reduced by the crease level before the transform, so
                        // the point is measured relative to that level.
                        winlocation.z = winlocation.z - baseRoofWindow.ParentRoofCrease.GetLevelZ();        // location wird in global System gespeichert

                        Vector3 v = mat2.MultPoint(winlocation);        // Global System wird in Crease-Local ändern

                        // Half the window height is taken off the local y. For example, a local y
                        // of 2.0 and a height of 1.0 give 1.5.
                        double distToLathings = v.y - 0.5 * baseRoofWindow.Height;

                        // Kontrolierung Abstand Traufpunkt zu zweitenBatten
                        double distanzeEavesToSecondBatten = refCrease.Battens.GetDistanceEavespointToSecendBatten();
                        // Kontrolierung Überstand
                        double dOverhang = (-(refCrease.Overhang) / Brivelin.CyMath.Util.Cos(refCrease.Pitch));

                        // Abstand zur ersten Latte
                        double dDistanceFirtLathToEave = dOverhang + distanzeEavesToSecondBatten - refCrease.Battens.FirstLathingDistance;
                        // Abstand zu latte von ReferenceObject links untte 
                        distToLathings = distToLathings - dDistanceFirtLathToEave;

                        // CreateLocal fills this list with one local polygon per lath, sized by
                        // the crease's lath width and height, and findClosestDistance then
                        // searches it.
                        Brivelin.CyMath.Collections.Poly2List polyList = new Brivelin.CyMath.Collections.Poly2List();
                        
                        // Erzeuge local Polygon der Lathe
                        refCrease.Battens.CreateLocal(refCrease.Battens.LathWidth, refCrease.Battens.LathHeight, polyList);
                        // finde geeignete Latte zum ReferenceObject
                        return findClosestDistance(distToLathings, polyList);
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                // As in ChangeDistanceToBattens, the exception is logged and the caller receives
                // the same -1 as for a missing window or crease.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return -1;
            }
        }

        /// <summary>
        /// bestimmen der geeignete Latte
        /// </summary>
        /// <param name="distToLathings">Distanz zur letzte Latte</param>
        /// <param name="polyList">Poly-Liste der Lathe</param>
        /// <returns>Detail-Distanz</returns>
        private double findClosestDistance(double distToLathings, Brivelin.CyMath.Collections.Poly2List polyList)
        {
            // The starting value of 99999 is returned unchanged when the list is empty or no lath
            // qualifies.
            double dNext = 99999;
            double dist;

            foreach (Brivelin.CyMath.Geo2D.Poly2 poly in polyList)
            {
                // Only the x of point index 1 of each lath polygon is used as that lath's
                // position.
                dist = distToLathings - poly[1].x;
                if (dist < dNext)
                {
                    // The first lath at or beyond the distance that would also shorten the gap
                    // stops the scan. With laths at x 0.3, 0.6, …, 1.8 and a distance of 1.8, the
                    // gaps shrink to 0.3, the lath at 1.8 triggers the break, and 0.3 is returned.
                    // This assumes the list runs in ascending x.
                    if (poly[1].x >= distToLathings)
                    {
                        break;
                    }
                    else
                    {
                        dNext = dist;
                    }
                }
            }
            return dNext;
        }
        #endregion
    }
}
