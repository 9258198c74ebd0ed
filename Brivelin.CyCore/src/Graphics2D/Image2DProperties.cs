using System;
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
    [ClassVersionAttribute(Image2DProperties.cClassVersion)]
    [Serializable]
    public class Image2DProperties : Filled2DProperties
    {
        #region Constants & fields
        /// <summary>
        /// Independent of the base class version: DataVersion ends up holding this value, so the
        /// base's version 10 check against a stream written by this class compares 1 against 10 and
        /// skips numSegments.
        /// </summary>
        private const int cClassVersion = 1;        // version for serialization of this class
        private BaseImage.Adjustment adjustment;    // adjustment for ImageToRect
        private bool keepAspectRatio;               // keep aspect ratio flag
        private bool keepWidth;                     // keep the width flag (when false, keeps the height)
        #endregion

        #region Construction & destruction
        /// <summary>
        /// Create not derived but 'typed' 2D properties.
        /// </summary>
        /// <param name="baseObjectType">The drawn object's type.</param>
        /// <param name="subType">Object's sub type.</param>
        public Image2DProperties(System.Type baseObjectType, int subType)
            : base(baseObjectType, subType)
        {
            // Overrides the version the base constructor just set.
            this.DataVersion = cClassVersion;
            FillProperties fillProps = this.FillProps;
            if (null != fillProps)
            {
                // Image objects fill with a local image regardless of the hatched or empty default
                // chosen by the base.
                fillProps.FillStyle = FillStyle.ImageLocal;
            }
            this.adjustment = BaseImage.Adjustment.ImageToRect;
            this.keepAspectRatio = false;
            this.keepWidth = true;
        }

        /// <summary>
        /// Create not derived but 'typed' 2D properties.
        /// </summary>
        /// <param name="baseObjectType">The drawn object's type.</param>
        /// <param name="subType">Object's sub type.</param>
        /// <param name="fillType">Type.</param>
        public Image2DProperties(System.Type baseObjectType, int subType, Filled2DType fillType)
            : base(baseObjectType, subType, fillType)
        {
            this.DataVersion = cClassVersion;
            FillProperties fillProps = this.FillProps;
            if (null != fillProps)
            {
                fillProps.FillStyle = FillStyle.ImageLocal;
            }
            this.adjustment = BaseImage.Adjustment.ImageToRect;
            this.keepAspectRatio = false;
            this.keepWidth = true;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="source"></param>
        public Image2DProperties(Image2DProperties source)
            : base(source)
        {
            // base(source) has already copied shape, line, fill and segment values; only image
            // fields remain.
            this.adjustment = source.adjustment;
            this.keepAspectRatio = source.keepAspectRatio;
            this.keepWidth = source.keepWidth;
        }

        protected Image2DProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Read unconditionally, so even the oldest streams must carry the Adjustment key.
            this.adjustment = (BaseImage.Adjustment)info.GetValue("Adjustment", typeof(BaseImage.Adjustment));
            // The aspect ratio flags exist only in version 1 or later streams; older ones fall
            // back to false for both flags.
            if (DataVersion >= 1)
            {
                this.keepAspectRatio = info.GetBoolean("KeepAspectRatio");
                this.keepWidth = info.GetBoolean("KeepWidth");
            }
        }
        #endregion

        #region ICyDialogData overridden
        /// <summary>
        /// Copy values from this object to another.
        /// </summary>
        /// <param name="destination">Where to copy to.</param>
        /// <exception cref="BaseArgumentException">Destination is not of type 'Image2DProperties'.</exception>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // The checks repeat the base ones so a wrong type is rejected before any base values
            // are copied into it.
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            Image2DProperties i2d;
            i2d = destination as Image2DProperties;
            if (null == i2d)
            {
                throw new BaseArgumentException("Parameter 'destination' is not of type 'Image2DProperties'.");
            }

            // The base copy runs first; the image fields follow so the destination ends up fully
            // copied.
            base.CopyValuesTo(destination);
            i2d.adjustment = this.adjustment;
            i2d.keepAspectRatio = this.keepAspectRatio;
            i2d.keepWidth = this.keepWidth;
        }
        #endregion

        #region ICyDialogDefaultsProvider Members

        /// <summary>
        /// Read defaults configuration.
        /// </summary>
        /// <param name="eventArgs">Event args.</param>
        /// <returns>Success or failure.</returns>
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Checked before calling the base, so a missing category changes nothing at either
            // level.
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (null == config)
            {
                return false;
            }

            // Its return value is ignored; the null check above already covers the failure case
            // the base reports.
            base.ReadDefaults(eventArgs);
            this.adjustment = config.GetValue<BaseImage.Adjustment>("Adjustment", BaseImage.Adjustment.ImageToRect);
            this.keepAspectRatio = config.GetValue<bool>("KeepAspectRatio", false);
            this.keepWidth = config.GetValue<bool>("KeepWidth", true);
            return true;
        }

        /// <summary>
        /// Write defaults into the configuration.
        /// </summary>
        /// <param name="eventArgs">Event args.</param>
        /// <returns>Success or failure.</returns>
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (null == config)
            {
                return false;
            }

            // The base also persists the configuration, so changes are persisted twice; the second
            // result is what is returned.
            base.WriteDefaults(eventArgs);
            config.SetValue("Adjustment", this.adjustment);
            config.SetValue("KeepAspectRatio", this.keepAspectRatio);
            config.SetValue("KeepWidth", this.keepWidth);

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
            return new Image2DProperties(this);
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
            info.AddValue("Adjustment", this.adjustment);
            info.AddValue("KeepAspectRatio", this.keepAspectRatio);
            info.AddValue("KeepWidth", this.keepWidth);
        }
        #endregion

        #region Properties
        public BaseImage.Adjustment Adjustment
        {
            get { return this.adjustment; }
            set { this.adjustment = value; }
        }

        public bool KeepAspectRatio
        {
            get { return this.keepAspectRatio; }
            set { this.keepAspectRatio = value; }
        }

        public bool KeepWidth
        {
            get { return this.keepWidth; }
            set { this.keepWidth = value; }
        }
        #endregion
    }
}
