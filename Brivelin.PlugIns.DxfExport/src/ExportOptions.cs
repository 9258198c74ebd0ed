/*
 * Holds the export settings: a colors flag and three scale factors (normal, small and line type).
 * Values start from the constructor defaults and can be overwritten from configuration by
 * ReadDefaults. They are saved with WriteDefaults and serialized with GetObjectData, and the
 * serialization constructor reads them back under the same keys. When embedded in another dialog
 * data object such as BatchExportData, the defaults methods switch to a sub-category built with
 * the event's PrefixIndex, so the options are stored apart from their owner's own keys. Copying
 * always goes through the private Clone, which the copy constructor and CopyValuesTo share.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;


namespace Brivelin.PlugIns.DxfExport {


    [Serializable]
    public class ExportOptions : CyDialogData, ICyDialogDefaultsProvider {

        private bool _exportColors;

        private double _scaleNormal;
        private double _scaleSmall;
        private double _scaleLineType;

        #region constructors

        /// <summary>
        /// Defaults: colors off, normal scale 0.04, small scale 0.02, line type scale 1.0.
        /// </summary>
        public ExportOptions() {

            _exportColors = false;

            _scaleNormal = 0.04;
            _scaleSmall = 0.02;
            _scaleLineType = 1.0;
        }

        /// <summary>
        /// base(options) runs before the null check, so the base class sees the argument first.
        /// </summary>
        public ExportOptions(ExportOptions options)
            : base(options) {

            if (options == null) {
                throw new BaseArgumentNullException("options");
            }

            options.Clone(this);
        }

        /// <summary>
        /// Calls the base constructor and reads all four keys. SerializationInfo throws when one of
        /// the keys is absent.
        /// </summary>
        protected ExportOptions(SerializationInfo info, StreamingContext context)
            : base(info, context) {

                _exportColors = info.GetBoolean("ExportColors");

                _scaleNormal = info.GetDouble("ScaleNormal");
                _scaleSmall = info.GetDouble("ScaleSmall");
                _scaleLineType = info.GetDouble("ScaleLineType");
        }

        #endregion
        #region properties

        public bool ExportColors {
            get {
                return _exportColors;
            }
            set {
                _exportColors = value;
            }
        }

        public double ScaleNormal {
            get {
                return _scaleNormal;
            }
            set {
                _scaleNormal = value;
            }
        }

        public double ScaleSmall {
            get {
                return _scaleSmall;
            }
            set {
                _scaleSmall = value;
            }
        }

        public double ScaleLineType {
            get {
                return _scaleLineType;
            }
            set {
                _scaleLineType = value;
            }
        }

        #endregion
        #region methods

        /// <summary>
        /// Throws on null or on a destination of another type, does nothing for itself, and
        /// otherwise copies all four fields.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination) {

            if (Object.ReferenceEquals(destination, null)) {
                throw new BaseArgumentNullException("destination");
            }

            if (Object.ReferenceEquals(destination, this)) {
                return;
            }

            var target = destination as ExportOptions;
            if (target == null) {
                throw new BaseArgumentException("Parameter has not type 'ExportOptions'.", "destination");
            }

            Clone(target);
        }


        /// <summary>
        /// Every option is optional: a missing option or a null value keeps the current field.
        /// Returns false only when no category is available.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {

            var category = eventArgs.ConfigCategory;

            // Only for an embedded category is it replaced by a sub-category built with
            // PrefixIndex. The null check comes afterwards, so it also covers a null result from
            // CreateSubCategory.
            if (GlobalConfig.IsEmbeddedCategory(category, this)) {
                category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
            }

            if (category == null) {
                return false;
            }

            CyConfigOption option;

            option = category.Options["ExportColors"];
            if (option != null && option.Value != null) {
                // This is an unboxing cast, so the stored value must be exactly a bool here, and
                // exactly a double for the scales below; any other boxed type throws
                // InvalidCastException.
                _exportColors = (bool)option.Value;
            }

            option = category.Options["ScaleNormal"];
            if (option != null && option.Value != null) {
                _scaleNormal = (double)option.Value;
            }

            option = category.Options["ScaleSmall"];
            if (option != null && option.Value != null) {
                _scaleSmall = (double)option.Value;
            }

            option = category.Options["ScaleLineType"];
            if (option != null && option.Value != null) {
                _scaleLineType = (double)option.Value;
            }

            return true;
        }

        /// <summary>
        /// Uses the same sub-category rule as ReadDefaults, writes each option the indexer returns,
        /// and returns the result of PersistChanges.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {

            var category = eventArgs.ConfigCategory;

            if (GlobalConfig.IsEmbeddedCategory(category, this)) {
                category = GlobalConfig.CreateSubCategory(category, this, eventArgs.PrefixIndex);
            }

            if (category == null) {
                return false;
            }

            CyConfigOption option;

            option = category.Options["ExportColors", true];
            if (option != null) {
                option.Value = _exportColors;
            }

            option = category.Options["ScaleNormal", true];
            if (option != null) {
                option.Value = _scaleNormal;
            }

            option = category.Options["ScaleSmall", true];
            if (option != null) {
                option.Value = _scaleSmall;
            }

            option = category.Options["ScaleLineType", true];
            if (option != null) {
                option.Value = _scaleLineType;
            }

            return category.Configuration.PersistChanges();
        }

        #endregion
        #region ICloneable Member

        /// <summary>
        /// Returns an independent copy built by the copy constructor.
        /// </summary>
        public override object Clone() {
            return new ExportOptions(this);
        }

        #endregion
        #region ISerializable Member

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // Writes the same four keys that the serialization constructor reads back.
            base.GetObjectData(info, context);

            info.AddValue("ExportColors", _exportColors);

            info.AddValue("ScaleNormal", _scaleNormal);
            info.AddValue("ScaleSmall", _scaleSmall);
            info.AddValue("ScaleLineType", _scaleLineType);
        }

        #endregion

        /// <summary>
        /// Copies all four value fields into the destination.
        /// </summary>
        private void Clone(ExportOptions destination) {

            destination._exportColors = _exportColors;

            destination._scaleNormal = _scaleNormal;
            destination._scaleSmall = _scaleSmall;
            destination._scaleLineType = _scaleLineType;
        }
    }
}
