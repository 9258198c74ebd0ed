/*
 * Holds the settings for writing views out to drawing files: target format, nested ExportOptions,
 * a file name pattern, destination folder, auto-numbering and an overwrite flag, plus the current
 * view manager. AddWizardPages hands this instance to a BatchExportPage. ReadDefaults and
 * WriteDefaults move the file type to and from a configuration category and pass the same
 * arguments on to the nested options. For each view, GetViewName expands the name pattern and
 * GetFileNameForExport turns the result into a full path with a matching extension. The copy
 * constructor and CopyValuesTo both copy through the private Clone.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.IO;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;




namespace Brivelin.PlugIns.DxfExport {
    [Serializable]
    public class BatchExportData : CyDialogData, ICyDialogDefaultsProvider, ICyWizardPageProvider {

        /// <summary>
        /// Placeholder in the name pattern that GetViewName replaces with the zero-padded view
        /// index.
        /// </summary>
        internal const string REPL_AUTONUM = "[$AutoNum]";

        /// <summary>
        /// Starts as AcR14_dxf and keeps that value unless ReadDefaults finds a stored file type or
        /// deserialization supplies one.
        /// </summary>
        private AcadFileType _fileType = AcadFileType.AcR14_dxf;
        private ExportOptions _options;
        private string _batchFileName;
        private string _destFolder;
        private int _autoNumStart;
        private int _autoNumDigits;
        private bool _overwrite;
        /// <summary>
        /// Carried along by Clone; it is neither serialized nor read from the defaults.
        /// </summary>
        private ViewMan2D _currViewMan;


        /// <summary>
        /// Defaults: the pattern "[$ViewName]", the user path registered for drawings as the
        /// destination, and numbering from 1 with 2 digits.
        /// </summary>
        public BatchExportData() {
            _options = new ExportOptions();
            _batchFileName = "[$ViewName]";
            _destFolder = IOManager.IORegistry[CyFileType.Drawing].DefaultPaths.UserPath;
            _autoNumStart = 1;
            _autoNumDigits = 2;
        }

        /// <summary>
        /// base(source) runs before the null check. The _options field has no initializer, so Clone
        /// has to create the ExportOptions instance here before copying values into it.
        /// </summary>
        public BatchExportData(BatchExportData source)
            : base(source) {

            if (source == null) {
                throw new BaseArgumentNullException("source");
            }

            source.Clone(this);
        }

        /// <summary>
        /// Restores only the three values that GetObjectData stores. The destination folder stays
        /// null, both numbering fields stay zero and overwrite stays off.
        /// </summary>
        protected BatchExportData(SerializationInfo info, StreamingContext context) {
            _fileType = (AcadFileType)info.GetValue("FileType", typeof(AcadFileType));
            _batchFileName = info.GetString("BatchFileName");
            _options = (ExportOptions)info.GetValue("ExportOptions", typeof(ExportOptions));
        }

        public override string DialogTitle {
            get {
                return ResourceHelper.GetString("strBatchOutputTitle");
            }
        }

        public AcadFileType FileType {
            get {
                return _fileType;
            }
            set {
                _fileType = value;
            }
        }

        public ExportOptions ExportOptions {
            get {
                return _options;
            }
        }

        public string BatchFileName {
            get {
                return _batchFileName;
            }
            set {
                _batchFileName = value;
            }
        }

        public string DestinationFolder {
            get {
                return _destFolder;
            }
            set {
                _destFolder = value;
            }
        }

        public int AutoNumberStartWith {
            get {
                return _autoNumStart;
            }
            set {
                _autoNumStart = value;
            }
        }

        public int AutoNumberDigits {
            get {
                return _autoNumDigits;
            }
            set {
                _autoNumDigits = value;
            }
        }

        public bool OverwriteExistingFiles {
            get {
                return _overwrite;
            }
            set {
                _overwrite = value;
            }
        }

        public ViewMan2D CurrentViewMan {
            get {
                return _currViewMan;
            }
            set {
                _currViewMan = value;
            }
        }

        public override Type DialogType {
            get {
                return typeof(AcadExportDialog);
            }
        }

        /// <summary>
        /// Throws on null or on a destination of another type, does nothing when the destination is
        /// this object, and otherwise copies every field through Clone.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination) {

            if (Object.ReferenceEquals(destination, null)) {
                throw new BaseArgumentNullException("destination");
            }

            if (Object.ReferenceEquals(destination, this)) {
                return;
            }

            var target = destination as BatchExportData;
            if (target == null) {
                throw new BaseArgumentException("Parameter has not type 'BatchExportData'.", "destination");
            }

            Clone(target);
        }
        #region ICyDialogDefaultsProvider Member

        /// <summary>
        /// Returns false when there is no category. The file type changes only when a stored option
        /// with a value exists. The nested options are always read afterwards, and their result is
        /// ignored.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
            CyConfigOption option;

            var category = eventArgs.ConfigCategory;
            if (category == null) {
                return false;
            }

            option = category.Options["FileType"];
            if (option != null && option.Value != null) {
                _fileType = (AcadFileType)option.Value;
            }

            _options.ReadDefaults(eventArgs);


            return true;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {

            var category = eventArgs.ConfigCategory;
            if (category == null) {
                return false;
            }

            CyConfigOption option;

            option = category.Options["FileType", true];
            if (option != null) {
                option.Value = _fileType;
            }

            _options.WriteDefaults(eventArgs);

            // The nested WriteDefaults has already called PersistChanges once; only the result of
            // this second call is returned.
            return category.Configuration.PersistChanges();
        }

        #endregion

        #region ICyWizardPageProvider Member

        /// <summary>
        /// The page gets this instance through SetDataReference rather than a copy, and the method
        /// returns false only when args is null.
        /// </summary>
        public bool AddWizardPages(CyWizardPageArgs args) {

            if (args == null) {
                return false;
            }

            var wizardPage = new BatchExportPage();

            wizardPage.SetDataReference(this);

            args.WizardDialog.AddWizardPage(wizardPage);

            return true;
        }

        #endregion
        #region ICloneable Member

        /// <summary>
        /// Returns an independent copy built by the copy constructor, which runs the private Clone.
        /// </summary>
        public override object Clone() {
            return new BatchExportData(this);
        }

        #endregion
        #region ISerializable Member

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // The keys written here must match the ones the serialization constructor reads back.
            base.GetObjectData(info, context);
            info.AddValue("FileType", _fileType);
            info.AddValue("BatchFileName", _batchFileName);
            info.AddValue("ExportOptions", _options);
        }

        #endregion

        #region explicit implementation

        /// <summary>
        /// First expands the name pattern for the view's document and view with
        /// V2DText.GetOutputText, then replaces [$AutoNum]. With 2 digits the formatter becomes
        /// "{0:D2}" (the doubled braces escape), so idx 7 gives "07"; idx 123 still gives "123",
        /// because D only pads and never truncates.
        /// </summary>
        internal string GetViewName(IView view, int idx) {

            var viewName = V2DText.GetOutputText(_batchFileName, view.Document, view);

            var formatter = string.Format("{{0:D{0}}}", _autoNumDigits);

            var result = viewName.Replace(REPL_AUTONUM, string.Format(formatter, idx));

            return result;
        }


        /// <summary>
        /// Splits off the extension, sanitizes the name, forces the extension that matches the file
        /// type, and then resolves a clash with an existing file.
        /// </summary>
        internal string GetFileNameForExport(string fileName) {

            string name;
            string ext;

            // The split uses the last dot, so "plan.v1.dxf" gives the name "plan.v1" and the
            // extension ".dxf", with the dot included.
            var pos = fileName.LastIndexOf('.');

            if (pos < 0) {

                name = fileName;
                ext = string.Empty;

            } else {
                name = fileName.Substring(0, pos);
                ext = fileName.Substring(pos, fileName.Length - pos);
            }


            // Each invalid file-name character in the name part becomes '_'. The extension part is
            // not checked.
            char[] invalidChars = Path.GetInvalidFileNameChars();
            foreach (var c in invalidChars) {
                if (name.IndexOf(c) >= 0) {
                    name = name.Replace(c, '_');
                }
            }

            string sExt;

            // default shares the dxf branch, so any value not listed below also gets ".dxf".
            // AcUnknown and the template members get ".???".
            switch (_fileType) {
            case AcadFileType.AcR09_dxf:
            case AcadFileType.AcR10_dxf:
            case AcadFileType.AcR12_dxf:
            case AcadFileType.AcR13_dxf:
            case AcadFileType.AcR14_dxf:
            case AcadFileType.Ac2000_dxf:
            case AcadFileType.Ac2004_dxf:
            case AcadFileType.Ac2007_dxf:
            case AcadFileType.Ac2010_dxf:
            case AcadFileType.Ac2013_dxf:
            default:
                sExt = ".dxf";
                break;


            case AcadFileType.AcR12_dwg:
            case AcadFileType.AcR13_dwg:
            case AcadFileType.AcR14_dwg:
            case AcadFileType.Ac2000_dwg:
            case AcadFileType.Ac2004_dwg:
            case AcadFileType.Ac2007_dwg:
            case AcadFileType.Ac2010_dwg:
            case AcadFileType.Ac2013_dwg:
                sExt = ".dwg";
                break;

            case AcadFileType.AcUnknown:
            case AcadFileType.Ac2000_Template:
            case AcadFileType.Ac2004_Template:
            case AcadFileType.Ac2007_Template:
            case AcadFileType.Ac2010_Template:
            case AcadFileType.Ac2013_Template:
                sExt = ".???";
                break;
            }

            // The comparison ignores case, so ".DXF" is kept as written for a dxf type. For a dxf
            // type, "plan.txt" becomes "plan.dxf" and "plan" becomes "plan.dxf".
            if (String.Compare(ext, sExt, true) != 0) {
                ext = sExt;
            }

            var fileBase = Path.Combine(_destFolder, name + ext);

            // With overwrite off, the method counts up from 1 until a name is free. If plan.dxf
            // and plan(1).dxf both exist, it returns plan(2).dxf. Existence is checked only at the
            // time of the call.
            if (File.Exists(fileBase) && !_overwrite) {

                int i = 1;
                string tryFile;
                do {
                    tryFile = Path.Combine(_destFolder, String.Format("{0}({1}){2}", name, i, ext));
                    i++;
                } while (File.Exists(tryFile));

                return tryFile;

            } else {
                return fileBase;
            }

        }

        #endregion

        /// <summary>
        /// Copies every field. The options are copied value by value into the destination's own
        /// ExportOptions, which is created when missing, so the two objects do not share an options
        /// instance through this method.
        /// </summary>
        private void Clone(BatchExportData destination) {

            destination._fileType = _fileType;

            if (destination._options == null) {
                destination._options = new ExportOptions();
            }

            _options.CopyValuesTo(destination._options);

            destination._batchFileName = _batchFileName;
            destination._destFolder = _destFolder;

            destination._autoNumStart = _autoNumStart;
            destination._autoNumDigits = _autoNumDigits;

            destination._overwrite = _overwrite;
            destination._currViewMan = _currViewMan;
        }
    }
}
