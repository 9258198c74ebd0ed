/*
 * Stands in for an object, symbol or image file that could not be found while loading, and is
 * built from the matching not-found exception. A user can pick a replacement through ReplaceItem,
 * or a path can be set through FileName and confirmed with CheckExistence. Either way, fileExists
 * decides whether ResolveException may run. ResolveException then uses the foil and file chunk
 * carried by the saved exception. It either deserializes the stored model into that foil or
 * decodes the stored texture into the scene. The expected order is: construct, then replace or
 * check, then resolve.
 */
using System;
using System.IO;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyGUI;

namespace Brivelin.CyCore.Serialization {
    /// 
    /// Missing file type, that may be replaced afterwards.
    /// 
    internal class ReplaceableMissingFile : ICloneable, IReplaceableItem, Brivelin.PrilaZo.IO.IFileInfo, DocumentLoader.DocumentContextTag {
        private readonly CyFileType fileType;
        private string filePath                = null;
        /// <summary>
        /// Starts false, so a new instance reports IsMissing until ReplaceItem or CheckExistence
        /// finds the file.
        /// </summary>
        private bool fileExists                = false;
        /// <summary>
        /// The not-found exception this instance was built from; ResolveException reads the foil
        /// and chunk from it.
        /// </summary>
        private readonly Exception exceptionTag          = null;
        
        /// <summary>
        /// Only the three not-found exception types are accepted, and the first that matches sets
        /// type, path and exception. Any other exception, including null, reaches the throw at the
        /// end.
        /// </summary>
        public ReplaceableMissingFile(Exception systemException) {
            ObjectFileNotFoundException ofnfException = systemException as ObjectFileNotFoundException;
            if (ofnfException != null) {
                fileType   = CyFileType.Object;
                filePath   = ofnfException.FileName;
                exceptionTag = systemException;
                return;
            }
            
            SymbolFileNotFoundException symbException = systemException as SymbolFileNotFoundException;
            if (symbException != null) {
                fileType   = CyFileType.Symbol;
                filePath   = symbException.FileName;
                exceptionTag = systemException;
                return;
            }

            ImageFileNotFoundException imageException = systemException as ImageFileNotFoundException;
            if (imageException != null) {
                fileType   = CyFileType.Image;
                filePath   = imageException.FileName;
                exceptionTag = systemException;
                return;
            }

            throw new BaseNotSupportedException("Object-, symbol- or image-file-exceptions supported only.");
        }
        
        /// 
        /// Copy Constructor.
        /// 
        public ReplaceableMissingFile(ReplaceableMissingFile source) {
            this.fileType   = source.fileType;
            this.filePath   = source.filePath;
            // The exception reference is shared with the source, so both instances resolve against
            // the same foil and chunk.
            this.exceptionTag = source.exceptionTag;
            this.fileExists = source.fileExists;
        }

        public object Clone() {
            return new ReplaceableMissingFile(this);
        }
        
        #region IReplaceableItem Members
        /// 
        /// File name incl. full or relative path.
        /// 
        public string FileName {
            get {
                return filePath;
            }
            // Setting the path leaves fileExists unchanged; call CheckExistence afterwards to
            // bring it in line with the new path.
            set {
                this.filePath = value;
            }
        }

        public string Text {
            get {
                return filePath;
            }
        }

        public bool IsMissing {
            get {
                return !fileExists;
            }
        }

        public bool ReplaceItem(object parent, int index) {
            // Without a register for this file type there are no default paths to resolve against,
            // so no replacement is offered.
            IORegister fileRegister = IOManager.IORegistry[fileType];
            if (fileRegister == null) {
                return false;
            }
            
            CyOpenFileDialog fileDlg = new CyOpenFileDialog(fileType);
            {
                // The current file is preselected in the dialog only if its absolute form exists
                // on disk.
                string absoluteFile = fileRegister.DefaultPaths.GetAbsolutePath(filePath);
                if (!string.IsNullOrEmpty(absoluteFile) && File.Exists(absoluteFile)) {
                    fileDlg.InitialFile = absoluteFile;
                }
            }
            if (System.Windows.Forms.DialogResult.OK == fileDlg.ShowDialog(Application.MDIWindow)) {
                // the relative path
                string relativePath = fileRegister.DefaultPaths.GetRelativePath(fileDlg.ChosenFile);
                // A path relative to the register's default paths is stored when one can be made;
                // otherwise the full chosen path is kept.
                filePath = (relativePath != null) ? relativePath : fileDlg.ChosenFile;
                // No disk check is done here; the file chosen in the dialog is taken as existing.
                fileExists = true;
                return true;
            }
            
            // A cancelled dialog leaves the path and the existence flag unchanged.
            return false;
        }
        #endregion
        
        #region IFileInfo Members
        public Brivelin.PrilaZo.IO.CyFileType FileType {
            get {
                return fileType;
            }
        }
        
        public bool FileExists {
            get {
                return fileExists;
            }
        }

        public Exception Exception {
            get {
                return exceptionTag;
            }
        }
        #endregion
        
        #region Other functions
        /// 
        /// Helper function, that performs the existence check. The file used is it's completed registered<br/>
        /// version joined with this <see cref="FileName"/>.
        /// 
        public void CheckExistence() {
            IORegister fileRegister = IOManager.IORegistry[fileType];
            if (fileRegister == null) {
                // Without a register the previous existence result is kept rather than cleared.
                return;
            }
            
            fileExists = false;

            string absoluteFile = filePath;
            // Relative paths are resolved against the register's default paths; absolute paths are
            // checked as they stand.
            if (PathListItem.IsRelativePath(filePath)) {
                absoluteFile = fileRegister.DefaultPaths.GetAbsolutePath(filePath);
            }

            // A path that cannot be resolved to a non-empty absolute path leaves fileExists false.
            if (!String.IsNullOrEmpty(absoluteFile)) {
                fileExists = System.IO.File.Exists(absoluteFile);
            }
        }

        public bool ResolveException() {
            // Resolution needs the file to have been found first by ReplaceItem or CheckExistence.
            if (!fileExists || exceptionTag == null) {
                return false;
            }
            
            BFoil foil = null;
            FileChunk fileChunk = null;
            
            ObjectFileNotFoundException ofnfException = exceptionTag as ObjectFileNotFoundException;
            if (ofnfException != null) {
                foil      = ofnfException.Foil;
                fileChunk = ofnfException.FileChunk;
            }
            
            SymbolFileNotFoundException symException = exceptionTag as SymbolFileNotFoundException;
            if (symException != null) {
                foil      = symException.Foil;
                fileChunk = symException.FileChunk;
            }
            
            // An image exception carries no foil, only the chunk that holds the texture.
            ImageFileNotFoundException imageException = exceptionTag as ImageFileNotFoundException;
            if (imageException != null) {
                fileChunk = imageException.FileChunk;
            }
            
            // While the chunk is deserialized, the serialization context's Tag points at this
            // instance. The finally block clears it so later deserializations do not see it.
            SerializationContext context = Util.DefaultFormatter.Context.Context as SerializationContext;
            if (context != null) {
                context.Tag = this;
            }
            try {
                if (ofnfException != null || symException != null) {
                    // Object and symbol files need both the foil to add the model to and the chunk
                    // the model is read from.
                    if (foil == null || fileChunk == null) {
                        return false;
                    }
                    // create new (replacement model), add it to the scene and remove the
                    // old exception!
                    BaseObject replModel = GetModelFromChunk(fileChunk);
                    if (replModel == null) {
                        return false;
                    }
                    
                    // The model takes the foil's document before it is added to the foil.
                    replModel.Document = foil.Document;
                    foil.AddBaseObject(replModel);
                    // The chunk is disposed and dropped from the foil's list only after the model
                    // has been added, because it no longer stands for a missing object.
                    if (foil.BaseObjectsFileChunks.Contains(fileChunk)) {
                        // missing chunk can be removed at this place, because it's
                        // not more used!
                        fileChunk.Dispose();
                        foil.BaseObjectsFileChunks.Remove(fileChunk);
                    } 
                    return true;
                }

                if (imageException != null) {
                    if (fileChunk == null) {
                        return false;
                    }

                    // get image chunk
                    Guid textureGuid;
                    string textureName;
                    Brivelin.CyVisu.Public.ITexture newTexture = 
                        Brivelin.CyVisu.Files.CygFile.DecodeTextureChunk(
                            fileChunk, out textureGuid, 
                            true, out textureName);
                    // A texture that fails to decode falls through to the final return false.
                    if (newTexture != null) {
                        Brivelin.CyVisu.Public.SceneManager.AddTexture(newTexture);
                        return true;
                    }
                }
            }
            finally {
                if (context != null) {
                    context.Tag = null;
                }
            }

            return false;
        }
    
        private static BaseObject GetModelFromChunk(FileChunk chunk) {
            try {
                BinaryReader reader = chunk.OpenRead();

                // Chunk layout: a string, then an Int32 length, then that many bytes of serialized
                // object. For a length of 200, the next 200 bytes are deserialized.
                reader.ReadString();  // ignore the GUID of the item
                int length                   = reader.ReadInt32();
                MemoryStream objectStream = new MemoryStream(reader.ReadBytes(length));
                
                BaseObject modelLoaded    = (BaseObject)Brivelin.PrilaZo.Serialization.Util.DefaultFormatter.Deserialize(objectStream);
                objectStream.Close();
                
                return modelLoaded;
            }
            catch(Exception replEx) {
                Logging.Log(null, replEx);
                return null;
            }
            finally {
                // The chunk is closed whether or not deserialization succeeded.
                chunk.Close();
            }
        }
        #endregion
    }
}
