using System;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.CyCore.Graphics2D
{
    /// <summary>
    /// Properties of 2D objects.
    /// </summary>
    [ClassVersionAttribute(Filled2DProperties.cClassVersion)]
    [Serializable]
    public class Filled2DProperties : BaseProperties,
        ICyDialogPageProvider,
        ICyDialogDefaultsProvider
    {
        #region Constants & fields
        /// <summary>
        /// Each subclass declares its own cClassVersion and overwrites DataVersion with it in its
        /// constructors and GetObjectData, so a DataVersion check in this class's deserialization
        /// constructor is only meaningful when the stream was written by this exact class.
        /// </summary>
        private const int cClassVersion = 10;       // version for serialization of this class
        /// <summary>
        /// Default of 32 is also the fallback in ReadDefaults; keep both values in step. Nothing
        /// here stops zero or a negative value from being set through NumSegments or read from
        /// configuration.
        /// </summary>
        private int numSegments = 32;               // minimum number of circle segments for circles and ellipses
        private Filled2DType filled2DType;          // which 2d object type
        /// <summary>
        /// Readonly: every constructor must assign it, and the copy constructor builds a fresh
        /// instance rather than sharing the source's, so copies never alias line settings.
        /// </summary>
        private readonly LineProperties lineProps;  // line properties
        private readonly FillProperties fillProps;  // fill properties

        private double width;               // width (for rectangles)
        private double height;              // height (for rectangles)
        /// <summary>
        /// Only copied in CopyValues; it is neither serialized nor exposed, so it is lost on a save
        /// and reload.
        /// </summary>
        private double angle;               // angle (for rectangles)
        private bool disposed;              // have we been disposed?
        #endregion

        #region Construction & destruction
        /// <summary>
        /// Create not derived but 'typed' 2D properties.
        /// </summary>
        /// <param name="baseObjectType">The drawn object's type.</param>
        /// <param name="subType">Object's sub type.</param>
        public Filled2DProperties(System.Type baseObjectType, int subType) :
            base(baseObjectType, subType)
        {
            // Marks the object as written by this class version; derived constructors overwrite it
            // with their own version after this runs.
            this.DataVersion = cClassVersion;
            this.filled2DType = Filled2DType.None;
            this.lineProps = new LineProperties();
            this.fillProps = new FillProperties();
        }

        /// <summary>
        /// Create not derived but 'typed' 2D properties.
        /// </summary>
        /// <param name="baseObjectType">The drawn object's type.</param>
        /// <param name="subType">Object's sub type.</param>
        /// <param name="filled2DType">Type.</param>
        public Filled2DProperties(System.Type baseObjectType, int subType, Filled2DType filled2DType) :
            base(baseObjectType, subType)
        {
            this.DataVersion = cClassVersion;
            this.filled2DType = filled2DType;
            this.lineProps = new LineProperties();
            this.fillProps = new FillProperties();
            // Arcs default to no fill because an arc is an open curve; every other shape starts
            // hatched.
            if (filled2DType == Filled2DType.Arc)
            {
                this.fillProps.FillStyle = FillStyle.Empty;
            }
            else
            {
                this.fillProps.FillStyle = FillStyle.Hatched;
            }
            // Applied for every type, including arcs, so switching an arc's fill to Hatched later
            // shows backward diagonals.
            this.fillProps.HatchStyle = HatchStyle.BackwardDiagonal;
        }

        /// <summary>
        /// Create not derived but 'typed' 2D properties.
        /// </summary>
        /// <param name="baseObjectType">The drawn object's type.</param>
        /// <param name="subType">Object's sub type.</param>
        /// <param name="filled2DType">Type.</param>
        /// <param name="defaultLineProps">Line properties (default).</param>
        /// <param name="defaultFillProps">Fill properties (default).</param>
        public Filled2DProperties(System.Type baseObjectType, int subType, Filled2DType filled2DType,
            LineProperties defaultLineProps, FillProperties defaultFillProps) :
            this(baseObjectType, subType, filled2DType)
        {
            // Starts from the type-dependent defaults set by the chained constructor, then
            // overwrites them with the supplied defaults when given; a null argument keeps the
            // chained defaults.
            if (null != this.lineProps && null != defaultLineProps)
            {
                this.lineProps.CopyValuesFrom(defaultLineProps);
            }
            if (null != this.fillProps && null != defaultFillProps)
            {
                this.fillProps.CopyValuesFrom(defaultFillProps);
            }
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public Filled2DProperties(Filled2DProperties source)
            : base(source)
        {
            // base(source) runs before this check, so a null source only reaches this throw if the
            // base constructor tolerates null.
            if (null == source)
            {
                throw new BaseArgumentNullException("source", "Trying to initialize a 'Filled2DProperties' " +
                    "object using a null reference.");
            }

            // Fresh instances are needed because CopyValues copies into the destination's existing
            // line and fill objects rather than replacing them.
            this.lineProps = new LineProperties();
            this.fillProps = new FillProperties();
            source.CopyValues(this);
        }

        protected Filled2DProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These three keys are read unconditionally, so every stream this class can load must
            // contain them.
            this.filled2DType = (Filled2DType)info.GetValue("Filled2DType", typeof(Filled2DType));
            this.lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
            this.fillProps = (FillProperties)info.GetValue("FillProps", typeof(FillProperties));
            try
            {
                // numSegments was only written from version 10 on; older streams keep the field
                // initializer value of 32.
                if (DataVersion >= 10)
                {
                    this.numSegments = info.GetInt32("numSegments");
                }
            }
            catch (Exception e)
            {
                // A missing or malformed numSegments is logged and ignored so loading continues
                // with the default segment count.
                Logging.Log(this, e);
            }
        }
        #endregion

        #region ICyDialogData overridden
        /// <summary>
        /// Copy values from this object to another.
        /// </summary>
        /// <param name="destination">Where to copy to.</param>
        /// <exception cref="BaseArgumentException">Destination is not of type 'Filled2DProperties'.</exception>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            // Copying onto itself is a no-op, which also avoids sub-objects copying into
            // themselves.
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            Filled2DProperties d2;
            d2 = destination as Filled2DProperties;
            if (null == d2)
            {
                throw new BaseArgumentException("Parameter 'destination' is not of type 'Filled2DProperties'.");
            }

            // Width, height and angle travel with the copy even though they are not serialized.
            CopyValues(d2);
        }
        #endregion

        #region ICyDialogPageProvider Members

        /// <summary>
        /// Add dialog pages.
        /// </summary>
        /// <param name="args">Dialog page event args.</param>
        /// <returns>Success or failure.</returns>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
            // Adding and added events fire back to back; this class adds no pages of its own, so
            // any pages come from event handlers.
            this.FireAddingDialogPages(eventArgs);
            this.FireAddedDialogPages(eventArgs);
            return true;
        }
        #endregion

        #region ICyDialogDefaultsProvider Members

        /// <summary>
        /// Read defaults configuration.
        /// </summary>
        /// <param name="eventArgs">Event args.</param>
        /// <returns>Success or failure.</returns>
        public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // A missing category leaves every value unchanged and reports failure.
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (null == config)
            {
                return false;
            }

            // 32 is the fallback when the configuration has no entry, matching the field
            // initializer.
            this.numSegments = config.GetValue<int>("numSegments", 32);
            this.lineProps.ReadDefaults(eventArgs);
            this.fillProps.ReadDefaults(eventArgs);
            return true;
        }

        /// <summary>
        /// Write defaults into the configuration.
        /// </summary>
        /// <param name="eventArgs">Event args.</param>
        /// <returns>Success or failure.</returns>
        public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (null == config)
            {
                return false;
            }

            // Written before the sub-objects so all three land in the same category before the
            // single persist below.
            config.SetValue("numSegments", this.numSegments);
            this.lineProps.WriteDefaults(eventArgs);
            this.fillProps.WriteDefaults(eventArgs);

            // persist changes
            return config.Configuration.PersistChanges();
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// IClonable interface implementation.
        /// </summary>
        /// <returns>A clone of this object.</returns>
        public override object Clone()
        {
            return new Filled2DProperties(this);
        }
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Dispose the object.
        /// </summary>
        /// <param name="disposing">Are we disposing or destructing?</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Guards against disposing the line and fill properties twice; the base is still
                // called every time through the finally block.
                if (false == this.disposed)
                {
                    // Finalizer calls skip the managed sub-objects, which may already have been
                    // finalized.
                    if (true == disposing)
                    {
                        if (null != this.lineProps)
                        {
                            this.lineProps.Dispose();
                        }
                        if (null != this.fillProps)
                        {
                            this.fillProps.Dispose();
                        }
                    }
                }

                // Set even on the finalizer path so a later explicit Dispose does not touch the
                // sub-objects.
                this.disposed = true;
            }
            finally
            {
                // Runs in finally so base cleanup happens even if disposing a sub-object throws.
                base.Dispose(disposing);
            }
        }
        #endregion

        #region ISerializable
        /// <summary>
        /// Serialization.
        /// </summary>
        /// <param name="info">Serialization info object.</param>
        /// <param name="context">Serialization context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // force new version
            DataVersion = cClassVersion;

            // save the mother
            base.GetObjectData(info, context);

            // then save yourself
            info.AddValue("Filled2DType", this.filled2DType);
            // Key names must match those read in the deserialization constructor.
            info.AddValue("LineProps", this.lineProps);
            info.AddValue("FillProps", this.fillProps);
            info.AddValue("numSegments", this.numSegments);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Which type we represent.
        /// </summary>
        public Filled2DType Filled2DType
        {
            get { return this.filled2DType; }
            set { this.filled2DType = value; }
        }

        /// <summary>
        /// Line properties.
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strLineProperties")]
        public LineProperties LineProps
        {
            get { return this.lineProps; }
        }

        /// <summary>
        /// Fill properties.
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strFillProperties")]
        public FillProperties FillProps
        {
            get { return this.fillProps; }
        }

        /// <summary>
        /// How many segments to use (at least) to discretize circles and ellipses.
        /// </summary>
        public int NumSegments
        {
            // Read by callers that discretize circles, such as BasePoint.Insert2DRep; no range
            // check is made here.
            get { return this.numSegments; }
            set { this.numSegments = value; }
        }

        /// <summary>
        /// Width (for rectangles).
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strWidth", AssignablePropertyType.Length)]
        public double Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        /// <summary>
        /// Height (for rectangles).
        /// </summary>
        [AssignableProperty(typeof(ResourceHelper), "strHeight", AssignablePropertyType.Length)]
        public double Height
        {
            get { return this.height; }
            set { this.height = value; }
        }
        #endregion

        #region Members
        /// <summary>
        /// Copy our values to another object.
        /// </summary>
        /// <param name="dest">Where to copy.</param>
        private void CopyValues(Filled2DProperties dest)
        {
            // Sub-objects are copied value by value into the destination's own instances, so
            // source and destination never share them.
            dest.filled2DType = this.filled2DType;
            this.lineProps.CopyValuesTo(dest.lineProps);
            this.fillProps.CopyValuesTo(dest.fillProps);
            dest.numSegments = this.numSegments;
            dest.height = this.height;
            dest.width = this.width;
            dest.angle = this.angle;
        }
        #endregion
    }
}
