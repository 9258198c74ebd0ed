/*
 * Holds the settings for laying out tile axes across a roof surface and derives the axis positions
 * from them. InitLayerDistances measures the surface in the crease's local coordinates and fills
 * AreaLength and both reference points. GetAxisDists reads those values, narrows the range by the
 * fixed side widths and the optional half tile, and spreads evenly spaced axes between the two
 * ends. The same eleven fields travel through the copy constructor with Initialize and through the
 * serialization constructor with GetObjectData. The dialog defaults carry all of them except
 * AreaLength, so a new field has to be added to each of these paths.
 */
namespace FenviVan.MelvaTix.Elements.Roof
{
    using System;
    using System.Runtime.Serialization;

    using Brivelin.CyAEC.Elements;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyNcStruct.Lib3D;     
    using Brivelin.CyRoof;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.Configuration;

    /// <summary>
    /// <see cref="RoofTileSeperateProperties"/>
    /// </summary>
    [Serializable]
    public class RoofTileSeperateProperties : AECProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region Fields (11)

        // Werte von CreaseProperties
        private double areaLength;

        // Werte der Fuge
        // Linke Seite: Wert optional
        private double fixWidthLeft = 0.26d;

        // Werte der Fuge
        // Rechte Seite  Wert optional
        private double fixWidthRight = 0.29d;

        /// <summary>
        /// widthMin and widthMax bound the wanted axis spacing. GetAxisDists aims at their mean,
        /// which is 0.3 with these initial values, and it does not clamp the spacing it picks to
        /// this range.
        /// </summary>
        private double widthMin = 0.298d;
        private double widthMax = 0.302d;
        /// <summary>
        /// Width reserved for a half tile at one end of the row. It is used only when halfTile is
        /// set, and hTileSideLeft picks the side.
        /// </summary>
        private double widthHalf = 0.15d;
        /// <summary>
        /// InitLayerDistances sets refPointLeft to the smallest local x of the surface and
        /// refPointRight to the largest minus AreaLength, so AreaLength + refPointRight gives back
        /// the right end.
        /// </summary>
        private double refPointLeft = 0.0d;
        private double refPointRight = 0.0d;
        private bool halfTile = false;
        private bool hTileSideLeft = false;
        /// <summary>
        /// Spacing chosen by the last GetAxisDists run; it is written there as a side effect and is
        /// not computed on read.
        /// </summary>
        private double widthCurrend = 0.0d;
        #endregion Fields

        #region Constructors (3)

        /// <summary>
        /// Initializes a new instance of the <see cref="RoofTileSeperateProperties"/> class.
        /// </summary>
        public RoofTileSeperateProperties()
            : base(typeof(BaseRoofTileSeperate), 0)
        {   
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoofTileSeperateProperties"/> class.
        /// </summary>
        /// <param name="source">
        /// The source.
        /// </param>
        public RoofTileSeperateProperties(RoofTileSeperateProperties source)
            : base(source)
        {
            // The base constructor copies the inherited state first; Initialize then copies the
            // eleven tile fields through the properties.
            Initialize(this, source);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoofTileSeperateProperties"/> class.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected RoofTileSeperateProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {            
            // Each key read here must match one written in GetObjectData. GetValue throws when a
            // key is absent, so a stream lacking any of these entries cannot be loaded through
            // this constructor.
            this.areaLength = (double)info.GetValue("AreaLength", typeof(double));
            this.fixWidthLeft = (double)info.GetValue("FixWidthLeft", typeof(double));
            this.fixWidthRight = (double)info.GetValue("FixWidthRight", typeof(double));
            this.widthMin = (double)info.GetValue("WidthMin", typeof(double));
            this.widthMax = (double)info.GetValue("WidthMax", typeof(double));
            this.widthHalf = (double)info.GetValue("WidthHalf", typeof(double));
            this.refPointLeft = (double)info.GetValue("RefPointLeft", typeof(double));
            this.refPointRight = (double)info.GetValue("RefPointRight", typeof(double));
            this.halfTile = (bool)info.GetValue("HalfTile", typeof(bool));
            // The stored key is HalfTileSide although the field is hTileSideLeft; GetObjectData
            // and the dialog defaults use the same key.
            this.hTileSideLeft = (bool)info.GetValue("HalfTileSide", typeof(bool));
            this.widthCurrend = (double)info.GetValue("WidthCurrend", typeof(double));            
        }

        #endregion Constructors

        #region Methods (10)

        // PRIVATE METHODS

        private static void Initialize(RoofTileSeperateProperties destination, RoofTileSeperateProperties source)
        {
            // Copies every tile field from source to destination via the property setters. The
            // inherited state is not touched here, so callers run the base copy separately.
            destination.AreaLength = source.AreaLength;
            destination.FixWidthLeft = source.FixWidthLeft;
            destination.FixWidthRight = source.FixWidthRight;
            destination.WidthMin = source.WidthMin;
            destination.WidthMax = source.WidthMax;
            destination.WidthHalf = source.WidthHalf;
            destination.RefPointLeft = source.RefPointLeft;
            destination.RefPointRight = source.RefPointRight;
            destination.HalfTile = source.HalfTile;
            destination.HTileSideLeft = source.HTileSideLeft;
            destination.WidthCurrend = source.WidthCurrend;
        }

        // PUBLIC METHODS

        /// <summary>
        /// <see cref="ICyDialogData.CopyValuesTo"/>
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // The checks run in order: null throws, copying onto itself does nothing, and a
            // destination of any other type throws before anything is written.
            if (object.ReferenceEquals(destination, null)) 
            {
                throw new BaseArgumentNullException("destination");
            }

            if (object.ReferenceEquals(destination, this)) 
            { 
                return;
            }

            var baseRoofTileSeperate = destination as RoofTileSeperateProperties;
            if (baseRoofTileSeperate == null) 
            {
                throw new BaseArgumentException("Parameter has not type 'RoofTileSeperateProperties'.", "destination");
            }

            // Base values go first and then the tile fields, so if the base copy throws, the
            // destination's tile fields stay unchanged.
            base.CopyValuesTo(destination);
            
            // Werte von BaseRoofTileSeperateProperties
            Initialize(baseRoofTileSeperate, this);
        }

        /// <summary>
        /// <see cref="ICyDialogData.CopyValuesFrom"/>
        /// </summary>
        public override void CopyValuesFrom(CyDialogData source)
        {
            // Mirrors CopyValuesTo with the roles swapped: the same three checks, then the base
            // values, then the tile fields are pulled into this instance.
            if (object.ReferenceEquals(source, null)) 
            {
                throw new BaseArgumentNullException("source");
            }

            if (object.ReferenceEquals(source, this)) 
            { 
                return;
            }

            var baseRoofTileSeperate = source as RoofTileSeperateProperties;
            if (baseRoofTileSeperate == null) 
            {
                throw new BaseArgumentException("Parameter has not type 'RoofTileSeperateProperties'.", "source");
            }

            base.CopyValuesFrom(source);
            // Werte von BaseRoofTileSeperateProperties
            Initialize(this, baseRoofTileSeperate);
        }
       
        /// <summary>
        /// <see cref="ICyDialogPageProvider.AddDialogPages"/>
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            try
            {
                // Both events are raised with the same arguments object, adding and then added;
                // this method adds no pages of its own between them.
                var eventArgs = new AddDialogPagesEventArgs(args);
                this.FireAddingDialogPages(eventArgs);
                this.FireAddedDialogPages(eventArgs);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the event handlers is logged with its stack trace and becomes
                // a false return instead of propagating.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }

            return false;
        }

        /// <summary>
        /// <see cref="ICyDialogDefaultsProvider.ReadDefaults"/>
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Each option falls back to a fixed value when it is missing or null: 0 for
            // FixWidthLeft, 1.0 for the other doubles and false for both flags. These fallbacks
            // differ from the field initializers, for example 0.26 for fixWidthLeft. AreaLength is
            // not among the defaults.
            CyConfigCategory cat = eventArgs.ConfigCategory;
            
            bool success = true;
            if (cat != null)
            {
                CyConfigOption option;
                option = cat.Options["FixWidthLeft"];
                if (option != null && option.Value != null)
                { 
                    // The value is unboxed with a direct cast, so an option holding a boxed value
                    // of another type, such as an int, throws InvalidCastException, which this
                    // method does not catch.
                    this.fixWidthLeft = (double)option.Value;
                }
                else
                {
                    this.fixWidthLeft = 0;
                }

                option = cat.Options["FixWidthRight"];
                if (option != null && option.Value != null)
                { 
                    this.fixWidthRight = (double)option.Value;
                }
                else
                {
                    this.fixWidthRight = 1.0;
                }

                option = cat.Options["WidthMin"];
                if (option != null && option.Value != null)
                { 
                    this.widthMin = (double)option.Value;
                }
                else
                {
                    this.widthMin = 1.0;
                }

                option = cat.Options["WidthMax"];
                if (option != null && option.Value != null)
                { 
                    this.widthMax = (double)option.Value;
                }
                else
                {
                    this.widthMax = 1.0;
                }

                option = cat.Options["WidthHalf"];
                if (option != null && option.Value != null)
                { 
                    this.widthHalf = (double)option.Value;
                }
                else
                {
                    this.widthHalf = 1.0;
                }

                option = cat.Options["RefPointLeft"];
                if (option != null && option.Value != null)
                { 
                    this.refPointLeft = (double)option.Value;
                }
                else
                {
                    this.refPointLeft = 1.0;
                }

                option = cat.Options["RefPointRight"];
                if (option != null && option.Value != null)
                { 
                    this.refPointRight = (double)option.Value;
                }
                else
                {
                    this.refPointRight = 1.0;
                }

                option = cat.Options["HalfTile"];
                if (option != null && option.Value != null)
                { 
                    this.halfTile = (bool)option.Value;
                }
                else
                {
                    this.halfTile = false;
                }

                option = cat.Options["HalfTileSide"];
                if (option != null && option.Value != null)
                { 
                    this.hTileSideLeft = (bool)option.Value;
                }
                else
                {
                    this.hTileSideLeft = false;
                }

                option = cat.Options["WidthCurrend"];
                if (option != null && option.Value != null)
                { 
                    this.widthCurrend = (double)option.Value;
                }
                else
                {
                    this.widthCurrend = 1.0;
                }
            }
            else
            {
                // With no category the fields keep their current values and the result is false.
                success = false;
            }

            // Default materials are created whenever the material list is empty, whether or not
            // the category was found.
            if (this.materials.Count == 0)
            {
                this.CreateDefaultMaterials();
            }

            return success;
        }

        /// <summary>
        /// <see cref="ICyDialogDefaultsProvider.WriteDefaults"/>
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Writes the same ten keys that ReadDefaults reads, each under the same name, so a
            // later read restores them; AreaLength is not written.
            bool success = true;

            CyConfigCategory cat = eventArgs.ConfigCategory;
            if (cat != null)
            {
                CyConfigOption option;
                // Any lookup that returns null is skipped, which leaves that key unwritten while
                // the method still reports success.
                option = cat.Options["FixWidthLeft", true];
                if (option != null)
                {
                    option.Value = this.fixWidthLeft;
                }

                option = cat.Options["FixWidthRight", true];
                if (option != null)
                {
                    option.Value = this.fixWidthRight;
                }

                option = cat.Options["WidthMin", true];
                if (option != null)
                {
                    option.Value = this.widthMin;
                }
                
                option = cat.Options["WidthMax", true];
                if (option != null)
                {
                    option.Value = this.widthMax;
                }

                option = cat.Options["WidthHalf", true];
                if (option != null)
                {
                    option.Value = this.widthHalf;
                }

                option = cat.Options["RefPointLeft", true];
                if (option != null)
                {
                    option.Value = this.refPointLeft;
                }

                option = cat.Options["RefPointRight", true];
                if (option != null)
                {
                    option.Value = this.refPointRight;
                }                
                
                option = cat.Options["HalfTile", true];
                if (option != null)
                {
                    option.Value = this.halfTile;
                }

                option = cat.Options["HalfTileSide", true];
                if (option != null)
                {
                    option.Value = this.hTileSideLeft;
                }

                option = cat.Options["WidthCurrend", true];
                if (option != null)
                {
                    option.Value = this.widthCurrend;
                }

            }
            else
            {
                // Only a missing category makes the result false.
                success = false;
            }

            return success;
        }

        /// <summary>
        /// <see cref="IAECProperties.Clone"/>
        /// </summary>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so it copies both the base state and all
            // tile fields.
            return new RoofTileSeperateProperties(this);
        }

        /// <summary>
        /// <see cref="AECProperties.GetObjectData"/>
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is added first; the keys below must stay identical to those read in
            // the serialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("AreaLength", this.areaLength);
            info.AddValue("FixWidthLeft", this.fixWidthLeft);
            info.AddValue("FixWidthRight", this.fixWidthRight);
            info.AddValue("WidthMin", this.widthMin);
            info.AddValue("WidthMax", this.widthMax);
            info.AddValue("WidthHalf", this.widthHalf);
            info.AddValue("RefPointLeft", this.refPointLeft);
            info.AddValue("RefPointRight", this.refPointRight);
            info.AddValue("HalfTile", this.halfTile);
            info.AddValue("HalfTileSide", this.hTileSideLeft);
            info.AddValue("WidthCurrend", this.widthCurrend);            
        }
        
        /// <summary>
        /// Initialisiere Einstellung zum Mauerlatteverlegung. 
        /// </summary>
        public bool InitLayerDistances(BaseRoofSurface surfaceElement)
        {
            // Any exception is logged and turns into false with the fields unchanged. This
            // includes a null dereference when the surface has no crease parent or the crease has
            // no section parent.
            try
            {            
                // Rafter Matrix
                BaseRoofCrease crease = surfaceElement.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;                
                
                // Roof Section
                BaseRoofSection baseRoofsection = crease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;

                // Invert Matrix
                Matrix34 matrix = crease.CreaseProperties.Data.GetMatrix();
                // The surface points are multiplied by the inverse of the crease matrix, so the x
                // extents below are measured along the crease's local x axis.
                Matrix34 matrixInverted = Matrix34.Invert(matrix);

                // Surface in local coordinates
                CyRoofSurface rootSur = surfaceElement.RoofSurface;

                // Returns false without changing any field when the element has no roof surface;
                // the matrix work above has already run by then.
                if (rootSur == null)
                {
                    return false;
                }

                // Min/Max Werte
                double maxX = -1e+99;
                // The start values lie far outside any real coordinate, so the first point sets
                // both extents. With no points they keep these values and are written as the
                // reference points.
                double minX = 1e+99;
                CyRoofEdge eTemp;
                Vector3 v3dTemp;
                foreach (Vector3 v3d in rootSur.Points)
                {
                    // Each point is cast to CyRoofEdge before it is transformed; a point of
                    // another runtime type throws and ends in the catch below.
                    eTemp = (CyRoofEdge)v3d;
                    v3dTemp = matrixInverted.MultPoint(eTemp);
                    minX = Util.Min(v3dTemp.x, minX);
                    maxX = Util.Max(v3dTemp.x, maxX);
                }
                
                // Achse Breite
                this.AreaLength = baseRoofsection.SectionProperties.Data.ReferenceEdge.Length;
                
                // Neue Einstellungen wiedergeben
                this.RefPointLeft = minX;
                // Example: local x from 0.1 to 5.2 with a reference edge of length 5 gives
                // RefPointLeft 0.1 and RefPointRight 0.2, so AreaLength + RefPointRight is again
                // 5.2.
                this.RefPointRight = maxX - this.AreaLength;
                
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
            }

            return false;
        }

        /// <summary>
        /// GetAxis.
        /// </summary>
        /// <returns>
        /// Wenn erfolgreich returniert wird eine Liste <see cref="DoubleCollection"/> mit den
        /// berechneten Achsenwerten. Fehlerfall liefert null.
        /// </returns>
        public DoubleCollection GetAxisDists()
        {
            try
            {
                DoubleCollection doubles = new DoubleCollection();

                double refPointLeft = this.RefPointLeft;
                double areaLength = this.areaLength;
                double refPointRight = this.RefPointRight;

                // The usable range runs from the left reference point plus the fixed left width to
                // the right end (AreaLength + RefPointRight) minus the fixed right width.
                double adjustedAreaLeft = refPointLeft + this.FixWidthLeft;
                double adjustedAreaRight = (areaLength + refPointRight) - this.FixWidthRight;

                // A reversed range yields an empty list, not null; null is returned only when an
                // exception is caught.
                if (adjustedAreaRight < adjustedAreaLeft)
                {
                    return doubles;
                }
                else 
                {                    
                    // A half tile shortens the range on the chosen side by widthHalf before the
                    // full tiles are spread. The emptiness check above does not include this
                    // shift.
                    if (this.HalfTile)
                    {
                        if (this.hTileSideLeft)
                        {
                            adjustedAreaLeft += this.widthHalf;
                        }
                        else 
                        {
                            adjustedAreaRight -= this.widthHalf;
                        }
                    }

                    double width = adjustedAreaRight - adjustedAreaLeft;
                    // This local widthHalf is not the field of the same name: it is the target
                    // spacing, the mean of widthMin and widthMax.
                    double widthHalf = 0.5 * (this.widthMin + this.widthMax);

                    // Formeln für x und y:
                    // x=w/y
                    // y=(max(minp,min(maxp, w/floor(w/p))) + max(minp,min(maxp, w/ceiling(w/p))))/2.0
                    int cntTiles = (int)(width / widthHalf);
                    // Two candidate counts are tried, the truncated quotient and one more, and the
                    // count whose spacing lies closer to the target wins. Example with the initial
                    // values and a range from 0.26 to 4.71: the width is 4.45 and the target 0.3.
                    // 14 tiles give a spacing of 0.3179 and 15 give 0.2967, so 15 wins and
                    // axisWidth is 0.2967.
                    double axisWidth = width / cntTiles;
                    // When a positive width is below the target, the count is 0 and width / 0 is
                    // infinite, so the one-tile candidate wins in that case.
                    double axisWidth2 = width / (cntTiles + 1);

                    if (Util.Abs(axisWidth2 - widthHalf) < Util.Abs(axisWidth - widthHalf))
                    {
                        axisWidth = axisWidth2;
                        ++cntTiles;
                    }

                    if (this.HalfTile && this.hTileSideLeft)
                    {
                        // Adding the shifted left end minus WidthHalf puts the original left end
                        // first, so the half tile spans the first two values.
                        doubles.Add(adjustedAreaLeft - this.WidthHalf);
                    }

                    // The list holds the left end, cntTiles - 1 inner values and the right end;
                    // the example above gives 16 values from 0.26 to 4.71.
                    doubles.Add(adjustedAreaLeft);
                    this.widthCurrend = axisWidth;
                    for (int i = 1; i < cntTiles; i++)
                    {                  
                        doubles.Add(adjustedAreaLeft + i * axisWidth);
                    }
                    
                    if (this.HalfTile && !this.hTileSideLeft)
                    {
                        // The original right end is added before the shifted one, so in this case
                        // the last two values are not in ascending order.
                        doubles.Add(adjustedAreaRight + this.WidthHalf);
                    }

                    doubles.Add(adjustedAreaRight);
                    return doubles;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                // Failure returns null, unlike the empty list for a reversed range, so callers can
                // tell the two cases apart.
                return null;
            }
        }

        #endregion Methods

        #region Properties (11)

        /// <summary>
        /// Gets or sets the length of the area.
        /// </summary>
        public double AreaLength
        {
            get
            {
                return this.areaLength;
            }

            set
            {
                this.areaLength = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the width of the fix.
        /// </summary>
        public double FixWidthLeft
        {
            get
            {
                return this.fixWidthLeft;
            }

            set
            {
                this.fixWidthLeft = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the width of the fix.
        /// </summary>
        public double FixWidthRight
        {
            get
            {
                return this.fixWidthRight;
            }

            set
            {
                this.fixWidthRight = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the "minimal" width of the axis distance.
        /// </summary>
        public double WidthMin
        {
            get
            {
                return this.widthMin;
            }

            set
            {
                this.widthMin = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the "mamimal" width of the axis distance.
        /// </summary>
        public double WidthMax
        {
            get
            {
                return this.widthMax;
            }

            set
            {
                this.widthMax = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the width of the tile for half tile variant.
        /// </summary>
        public double WidthHalf
        {
            get
            {
                return this.widthHalf;
            }

            set
            {
                this.widthHalf = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the reference point left.
        /// </summary>
        public double RefPointLeft
        {
            get
            {
                return this.refPointLeft;
            }

            set
            {
                this.refPointLeft = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the reference point right.
        /// </summary>
        public double RefPointRight
        {
            get
            {
                return this.refPointRight;
            }

            set
            {
                this.refPointRight = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether half tile.
        /// </summary>
        public bool HalfTile
        {
            get
            {
                return this.halfTile;
            }

            set
            {
                this.halfTile = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has half tile on the left side.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has half tile on the left side; otherwise, <c>false</c>.
        /// </value>
        public bool HTileSideLeft
        {
            get
            {
                return this.hTileSideLeft;
            }

            set
            {
                this.hTileSideLeft = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the currend axis width.
        /// </summary>
        public double WidthCurrend
        {
            get
            {
                return this.widthCurrend;
            }

            set
            { 
                this.widthCurrend = value;
            }
        }
        #endregion Properties
    }
}
