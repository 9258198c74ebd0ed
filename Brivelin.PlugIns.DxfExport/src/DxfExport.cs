/*
 * The plug-in entry point. Initialize accepts only one host application GUID. It adds menu entries
 * for single-view export and batch output, plus a help entry when a help file is found. It then
 * creates a Teigha host application, held in static fields, and registers an AcadDrawingWriter for
 * drawings. Single-view export runs a dialog, looks up the registered writer, asks for a target
 * file and writes the selected 2D objects. Batch output is handed to BatchOutputWizard. Dispose
 * closes the Teigha documents and quits the application. The licensing members report licensed and
 * otherwise query SevLockApi.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Graphics2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Win32;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI;
using Brivelin.CyPlugIn;

using TeighaX;

using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.DxfExport {
    public class DxfExport : IPlugIn, ILicenseComponent {

        // private constants
        private const string CY_APP_ID = "CACAD|DxfExport";
        /// <summary>
        /// Trial length in days, passed to every SevLockApi.InitializeAccess call and used in the
        /// days-left arithmetic.
        /// </summary>
        private const int CY_TRIAL_DAYS = 5;

        // private fields
        private readonly string _description;
        private readonly string _author;
        private readonly string _version;
        private readonly string _name;

        private string _helpFile = null;


        /// <summary>
        /// Static, so the instances share them. They are set in Initialize and read through
        /// TeighaApp and Dispose.
        /// </summary>
        private static QualenixHostApp acadHost;
        private static AcadApplication acadApp;

        public DxfExport() {
            _name = ResourceHelper.GetString("strPlugInName");
            _description = ResourceHelper.GetString("strPlugInDescription");
            _author = ResourceHelper.GetString("strPluginAuthor");
            _version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #region IPlugIn Member

        public void Initialize(IPlugInHost plugInHost) {

            // Any other host GUID throws before anything is registered.
            if (!Application.AppGuid.Equals(new Guid("{FD8E15E6-3CA1-4ACF-AE4C-49DEEC11E542}"))) {
                throw new InvalidHostAppException();
            }

            // Menu-Entries for File-Export
            var fileExport = new PlugInMenuEntry(this,
                ResourceHelper.GetString("mnuFileExport"),
                MenuCategories.Output,
                SubMenuCategories.FileExport2D,
                new MenuEntryEventHandler(CmdExportVWR));
            // Enabled for all views; CmdExportVWR itself rejects views that are not 2D.
            fileExport.Activate = MenuEntryActivation.AllViews;
            plugInHost.MenuAddEntry(fileExport);

            // Batch output
            var fileBatchExport = new PlugInMenuEntry(this,
                ResourceHelper.GetString("mnuBatchExport"),
                MenuCategories.Output,
                SubMenuCategories.BatchOutput,
                new MenuEntryEventHandler(CmdBatchOuput));
            fileBatchExport.Activate = MenuEntryActivation.AllViews;
            plugInHost.MenuAddEntry(fileBatchExport);


            // Help Menu Commands

            // look for help-file
            _helpFile = plugInHost.GetHelpFilePath(ResourceHelper.GetString("strHelpFile"));
            // The help entry is added only when the host resolves a help file path, and CmdHelpDxf
            // opens that stored path.
            if (_helpFile != null) {
                var helpDxf = new PlugInMenuEntry(this,
                    ResourceHelper.GetString("strPlugInName"),
                    MenuCategories.Help,
                    SubMenuCategories.HelpPlugIns,
                    new MenuEntryEventHandler(CmdHelpDxf));
                plugInHost.MenuAddEntry(helpDxf);
            }

            // The Teigha application must exist before the writer is registered, since TeighaApp
            // exposes it to other code.
            acadHost = new QualenixHostAppClass();
            acadApp = acadHost.Application;

            // This registration is what lets CmdExportVWR find the writer by the .dwg extension.
            IOManager.IORegistry[CyFileType.Drawing].Writers.Add(new AcadDrawingWriter());
        }

        #endregion

        #region IPlugIn Member

        /// <summary>
        /// Runs only when Initialize has created the application. The static fields are not cleared
        /// afterwards.
        /// </summary>
        public void Dispose() {

            if (acadApp != null) {
                acadApp.Documents.Close();
                acadApp.Quit();
            }

        }

        public string Description {
            get {
                return _description;
            }
        }

        public string Author {
            get {
                return _author;
            }
        }

        public string Name {
            get {
                return _name;
            }
        }

        public string Version {
            get {
                return _version;
            }
        }

        #endregion

        #region ILicenseComponent Member

        public string ApplicationID {
            get {
                return CY_APP_ID;
            }
        }

        /// <summary>
        /// Always reports licensed; the trial members below still ask SevLockApi.
        /// </summary>
        public bool IsLicensed {
            get {
                return true;
            }
        }

        /// <summary>
        /// Remaining days are CY_TRIAL_DAYS minus days used, so 3 days used gives 2. More than 5
        /// days used gives a negative number.
        /// </summary>
        public int TrialDaysLeft {
            get {
                SevLockApi.InitializeAccess(CY_APP_ID, CY_TRIAL_DAYS);
                return CY_TRIAL_DAYS - SevLockApi.DaysUsed();
            }
        }

        public bool TrialExpired {
            get {
                SevLockApi.InitializeAccess(CY_APP_ID, CY_TRIAL_DAYS);
                return SevLockApi.TrialExpired(CY_TRIAL_DAYS);
            }
        }

        /// <summary>
        /// Returns 9 when no file exists at the path, without calling SevLockApi; otherwise it
        /// returns the ReadKeyFile result.
        /// </summary>
        public int ReadLicenseFile(string path) {

            if (!File.Exists(path)) {
                return 9;
            }

            SevLockApi.InitializeAccess(CY_APP_ID, CY_TRIAL_DAYS);
            return SevLockApi.ReadKeyFile(path, 0);
        }

        #endregion

        /// <summary>
        /// Does nothing for a null view. It shows the export dialog, and only after OK does it look
        /// up the writer and ask for a target file.
        /// </summary>
        private void CmdExportVWR(IView view, string menuEntryID) {

            if (view == null) {
                return;
            }

            // Views whose map is not a ViewMap2D get a message box and no export.
            var viewMap2D = view.ViewMap as ViewMap2D;
            if (viewMap2D == null) {
                MessageBox.Show(ResourceHelper.GetString("msg2DOnly"), _name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            var exportData = new AcadExportData(viewMap2D.ViewMan2D);
            exportData.Initialize();

            if (exportData.ShowDialog(Application.MDIWindow, DialogCreateFlags.Modal | DialogCreateFlags.NoDefaultHandling) == DialogResult.OK) {

                // Finds the writer by passing a name with the .dwg extension. A missing writer, or
                // one that is not an IGraphics2DWriter, ends the command silently.
                var acadDrawingWriter = IOManager.IORegistry[CyFileType.Drawing].FindWriterByExtension("x.dwg");
                if (acadDrawingWriter == null || !(acadDrawingWriter is IGraphics2DWriter)) {
                    return;
                }

                var fileDialog = new CySaveFileDialog(CyFileType.Drawing, acadDrawingWriter);

                if (fileDialog.ShowDialog() != DialogResult.OK) {
                    return;
                }

                // The user may pick another writer in the dialog. Only an AcadDrawingWriter gets
                // the export data and the adjusted file name; any other 2D writer receives the
                // chosen file unchanged.
                var graphic2DWriter = fileDialog.ChosenWriter as IGraphics2DWriter;
                if (graphic2DWriter != null) {

                    var fileName = fileDialog.ChosenFile;

                    var anDwgWriter = graphic2DWriter as AcadDrawingWriter;
                    if (anDwgWriter != null) {
                        anDwgWriter.ExportData = exportData;
                        fileName = exportData.GetFileNameForExport(fileName);
                    }

                    graphic2DWriter.Write(exportData.SelectedV2DObjects, fileName);
                } else {
                    MessageBox.Show(ResourceHelper.GetString("msgNoWriter"), _name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }



        /// <summary>
        /// Ignores a null view and otherwise passes the view's document to the batch wizard.
        /// </summary>
        private static void CmdBatchOuput(IView view, string menuEntryID) {

            if (view == null) {
                return;
            }


            BatchOutputWizard.BatchOutput(view.Document);
        }

        private void CmdHelpDxf(IView view, string menuEntryID) {
            Help.ShowHelp(Application.MDIForm, _helpFile, HelpNavigator.TableOfContents);
        }


        /// <summary>
        /// Null until Initialize has run.
        /// </summary>
        internal static AcadApplication TeighaApp {
            get {
                return acadApp;
            }
        }
    }
}
