/*
 * Collects the file-not-found exceptions for symbol, object and image files left on a document
 * loader's bug stack, wraps each as a replaceable entry and feeds them to the replacement dialog.
 * Construction scans the loader once. ShowMissingFileDialog hides any progress dialog and shows
 * the dialog; on OK it takes the exceptions of resolved entries off the loader's stack and keeps
 * the rest in order. The dialog's search button calls CheckMissingFiles, which walks the default
 * search paths of each file type and reports progress through SearchStatus, whose bar exists only
 * while that search runs. Clone and CopyValuesTo clone every entry.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Graphics2D;
using System;

namespace Brivelin.CyCore.Serialization {
    internal class MissingFilesData : CyDialogData {
        #region Constants
        /// <summary>
        /// Provisional sub-bar maximum used while folders are still being counted, before the real
        /// folder count is known.
        /// </summary>
        private const int MaxSearchSteps                   = 1000;
        #endregion Constants
        
        #region Fields
        /// <summary>
        /// May be null, in which case the list stays empty and ShowMissingFileDialog returns at
        /// once.
        /// </summary>
        private readonly DocumentLoader       missingDocLoader;
        private readonly List<ReplaceableMissingFile>   missingFiles;
        /// <summary>
        /// Non-null only while CheckMissingFiles runs; SearchStatus uses it to tell whether a
        /// search is in progress.
        /// </summary>
        private CyProgressDialog              missingSearchPathBar;
        #endregion Fields
        
        #region Constructors
        public MissingFilesData(Document doc, DocumentLoader docLoader) : base() {
            missingDocLoader   = docLoader;
            missingFiles       = new List<ReplaceableMissingFile>();
            
            // determine missing files
            GetMissingFiles(doc);
        }
        
        /// <summary>
        /// The copy shares the loader but gets its own list filled with clones of the source
        /// entries, so changing one copy's entries leaves the other's untouched.
        /// </summary>
        public MissingFilesData(MissingFilesData source) : base(source) {
            if (source == null) {
                throw new BaseArgumentNullException("source");
            }
                
            missingDocLoader   = source.missingDocLoader;
            missingFiles       = new List<ReplaceableMissingFile>();
            
            source.CopyValuesToInternal(this);
        }
        #endregion Constructors

        #region Properties
        public List<ReplaceableMissingFile> MissingFiles {
            get {
                return missingFiles;
            }
        }
        #endregion Properties
        
        #region Methods
        /// <summary>
        /// Returns at once when no file is missing. The given progress dialog, if any, is hidden
        /// while the modal dialog is up and shown again in the finally block, even if the dialog
        /// throws.
        /// </summary>
        public void ShowMissingFileDialog(CyProgressDialog existingProgressDialog) {
            if (missingFiles.Count == 0) {
                return;
            }

            if (existingProgressDialog != null) {
                existingProgressDialog.Hide();
            }

            try {
                // show replacement dialog
                ReplaceableItemsDialog missingDlg = new ReplaceableItemsDialog();
                // Only OK applies the outcome; on any other result the bug stack is left as it
                // was.
                if (missingDlg.ShowDialog(Application.MDIWindow, this) == DialogResult.OK) {
                    // put all resolved exceptions off the bug stack
                    List<Exception> resolvedExceptions = new List<Exception>(missingFiles.Count);
                    foreach (ReplaceableMissingFile missingFile in missingFiles) {
                        // ResolveException decides per entry; a true result marks its exception
                        // for removal from the stack.
                        if (missingFile.ResolveException()) {
                            resolvedExceptions.Add(missingFile.Exception);
                        }
                    }
                    if (missingDocLoader != null) {
                        List<Exception> handledExceptions = new List<Exception>();

                        // The stack is emptied completely: popped exceptions that were not
                        // resolved are kept, and popped entries that are not Exception objects are
                        // dropped.
                        while (missingDocLoader.BugStack.Exceptions.Count > 0) {
                            // remove the missing item exception from the loader
                            // at this location, because the dialog of this exeption is not more
                            // shown in future!
                            Exception missingException = missingDocLoader.BugStack.Exceptions.Pop() as Exception;
                            if (missingException != null 
                                    && !resolvedExceptions.Contains(missingException)) {
                                handledExceptions.Add(missingException);
                            }
                        }
                        // Popping yields the newest first, so the kept list is reversed before
                        // pushing back to restore the original order. Example: a stack A, B, C
                        // with C on top and B resolved pops C, B, A, keeps C, A, reverses to A, C
                        // and pushes them, leaving C on top again.
                        handledExceptions.Reverse();
                        foreach(Exception missingException in handledExceptions) {
                            missingDocLoader.BugStack.Exceptions.Push(missingException);
                        }
                    }
                }
            }
            finally {
                if (existingProgressDialog != null) {
                    existingProgressDialog.Show(Application.MDIWindow);
                }
            }
        }
        
        /// 
        /// Callback function for searching a file.
        /// 
        public void SearchStatus(string currentPath) {
            // Outside CheckMissingFiles the bar is null and the callback does nothing.
            if (missingSearchPathBar == null) {
                return;
            }
            missingSearchPathBar.SubText = currentPath;
            // Each callback advances the sub bar by one, so the sub maximum should match the
            // number of callbacks a count or search makes; while counting it is only the
            // MaxSearchSteps value.
            missingSearchPathBar.SubValue += 1;
        }
        #endregion Methods

        #region CyDialogData Overrides
        public override string DialogTitle {
            get {
                return ResourceHelper.GetString("strMissingFilesTitle");
            }
        }
        
        public override Type DialogType {
            get {
                return typeof(ReplaceableItemsDialog);
            }
        }
        
        /// <summary>
        /// Copying onto itself does nothing and any destination that is not a MissingFilesData is
        /// rejected. Only the entry list is copied; the destination keeps its own loader.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination) {
            if (object.ReferenceEquals(destination, null)) {
                throw new BaseArgumentNullException("destination");
            }
            if (object.ReferenceEquals(destination, this)) {
                return;
            }
                
            MissingFilesData dst = destination as MissingFilesData;
            if (dst == null) {
                throw new BaseArgumentException("Parameter has not type 'AcpImportData'.", "destination");
            }
            
            CopyValuesToInternal(dst);
        }
        
        public override object Clone() {
            return new MissingFilesData(this);
        }
        #endregion CyDialogData Overrides

        #region Other functions
        /// <summary>
        /// Called from the dialog's search button with the dialog as owner of the progress window,
        /// which the finally block closes and clears so SearchStatus goes quiet again afterwards.
        /// </summary>
        internal void CheckMissingFiles(Form dlgWindow) {
            // check if missing files should be checked for existence
            missingSearchPathBar = new CyProgressDialog();
            try {
                missingSearchPathBar.Text            = ResourceHelper.GetString("strSearchFilesTitle");
                missingSearchPathBar.OverallText     = missingSearchPathBar.Text;
                missingSearchPathBar.OverallMaximum  = missingFiles.Count;
                missingSearchPathBar.ShowBothBars    = true;
                missingSearchPathBar.ShowSubPathLabel = true;
                missingSearchPathBar.Show(dlgWindow);
                
                // first determine sizes for both missing search path dialogs
                int foilFolderCount   = 0;
                int symbolFolderCount = 0;
                int imageFolderCount  = 0;
                IORegister foilRegister   = IOManager.IORegistry[CyFileType.Object];
                IORegister symbRegister   = IOManager.IORegistry[CyFileType.Symbol];
                IORegister imageRegister  = IOManager.IORegistry[CyFileType.Image];

                // Example: two missing images and one missing symbol file count the image folders
                // once and the symbol folders once, while the overall bar is set to 0, 1 and 2
                // over the three files.
                for (int missingIndex = 0; missingIndex < missingFiles.Count; missingIndex++) {
                    ReplaceableMissingFile missingFile = missingFiles[missingIndex];

                    // Only the bare file name is searched for; any folder part of the recorded
                    // name is dropped.
                    string fileName = System.IO.Path.GetFileName(missingFile.FileName);
                    missingSearchPathBar.OverallText  = fileName;
                    missingSearchPathBar.OverallValue = missingIndex;
                    missingSearchPathBar.SubValue     = 0;

                    // Stays null for any other file type, which is then neither searched nor
                    // rechecked.
                    IORegister fileRegister = null;
                    
                    // init sub bar
                    if (missingFile.FileType == CyFileType.Object) {
                        if (foilFolderCount == 0) {
                            missingSearchPathBar.SubMaximum   = MaxSearchSteps;
                            missingSearchPathBar.OverallText = ResourceHelper.GetString("strDetermineFolders");
                            foilFolderCount = foilRegister.DefaultPaths.RecursiveCountFolders(SearchStatus);    
                            missingSearchPathBar.OverallText  = fileName;
                            missingSearchPathBar.SubValue      = 0;
                        }
                        missingSearchPathBar.SubMaximum = foilFolderCount;
                        fileRegister = foilRegister;
                    }
                    else if (missingFile.FileType == CyFileType.Symbol) {
                        if (symbolFolderCount == 0) {
                            missingSearchPathBar.SubMaximum    = MaxSearchSteps;
                            missingSearchPathBar.OverallText = ResourceHelper.GetString("strDetermineFolders");
                            symbolFolderCount = symbRegister.DefaultPaths.RecursiveCountFolders(SearchStatus);    
                            missingSearchPathBar.OverallText  = fileName;
                            missingSearchPathBar.SubValue      = 0;
                        }
                        missingSearchPathBar.SubMaximum = symbolFolderCount;
                        fileRegister = symbRegister;
                    }
                    else if (missingFile.FileType == CyFileType.Image) {
                        if (imageFolderCount == 0) {
                            missingSearchPathBar.SubMaximum    = MaxSearchSteps;
                            missingSearchPathBar.OverallText = ResourceHelper.GetString("strDetermineFolders");
                            imageFolderCount = imageRegister.DefaultPaths.RecursiveCountFolders(SearchStatus);    
                            missingSearchPathBar.OverallText  = fileName;
                            missingSearchPathBar.SubValue      = 0;
                        }
                        missingSearchPathBar.SubMaximum = imageFolderCount;
                        fileRegister = imageRegister;
                    }

                    if (fileRegister != null) {
                        // A null or empty result means the file was not found under the default
                        // paths, and the recorded name is left unchanged.
                        string fullPath = fileRegister.DefaultPaths.RecursiveSearchFile(fileName, SearchStatus);

                        if (!string.IsNullOrEmpty(fullPath)) {
                            // try to produce a relative path with no other filename
                            string relativePath = fileRegister.DefaultPaths.GetRelativePath(fullPath);
                            missingFile.FileName = (relativePath != null) ? relativePath : fullPath;
                        }
                        // recheck again at last - because now the absolute path to search
                        // is even cached in the serialization material, so not any other
                        // search attemps have to been done!
                        missingFile.CheckExistence();
                    }
                }
            }
            finally {
                missingSearchPathBar.Close();
                missingSearchPathBar = null;
            }
        }

        /// <summary>
        /// Takes only SymbolFileNotFoundException, ObjectFileNotFoundException and
        /// ImageFileNotFoundException entries; other exceptions stay on the stack but are not
        /// offered for replacement. Without a document or a loader the list stays empty.
        /// </summary>
        void GetMissingFiles(Document doc) {
            if (doc == null || missingDocLoader == null) {
                return;
            }

            // use only exceptions of type missing filenotfound - exceptions
            // add missing object files
            foreach (object rawException in missingDocLoader.BugStack.Exceptions) {
                if ((rawException is SymbolFileNotFoundException)
                        || (rawException is ObjectFileNotFoundException)
                        || (rawException is ImageFileNotFoundException)) {
                    missingFiles.Add(new ReplaceableMissingFile(rawException as Exception));
                }
            }
        }

        /// <summary>
        /// Clears the destination first so repeated copies do not pile up, then clones each entry
        /// rather than sharing it.
        /// </summary>
        void CopyValuesToInternal(MissingFilesData destination) {
            // copy the list
            destination.missingFiles.Clear();
            foreach (ReplaceableMissingFile item in MissingFiles) {
                destination.missingFiles.Add(((ReplaceableMissingFile)item.Clone()));
            }
        }
        #endregion Other functions
    }
}
