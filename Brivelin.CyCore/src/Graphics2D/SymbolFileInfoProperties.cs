/*
 * Carries information about a symbol file for the BSymbol type: the decoded info chunk, the PDF
 * chunk kept as it is, and the file name. The constructor scans the given chunk list once.
 * AddDialogPages shows the data on an info page that is given this object. Copies made through the
 * copy constructor, Clone or CopyValuesTo assign the three fields directly, without cloning them.
 */
namespace Brivelin.CyCore.Graphics2D
{
	using System;
	using System.Runtime.Serialization;
    using Brivelin.CyCore.UndoRedo;
    using Brivelin.CyCore.V2D;
    using Brivelin.CyGUI.Base;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.IO;
    using Brivelin.CyVisu.Files;
    using ResourceHelper = Brivelin.CyCore.ResourceHelper;


    /// <summary>
    /// Summary description for FileInfoProperties.
    /// </summary>
    [Serializable]
    public class SymbolFileInfoProperties : BaseProperties, ICyDialogPageProvider
    {

        //////////////////////////////////////////////////////////////////////


        private CygFileInfo   fileInfo;
        /// <summary>
        /// Stored as the chunk itself, not decoded.
        /// </summary>
        private FileChunk     fileChunkPDF;
        private string        fileName;


        //////////////////////////////////////////////////////////////////////


        public SymbolFileInfoProperties(IFileChunkList objectInfo, string fileName) :
            base(typeof(BSymbol), 0)
        {

            // decode file chunks
            foreach (FileChunk chunk in objectInfo)
            {
                // retrieve file info
                if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
                {
                    // If several chunks carry the same ID, the last one wins. Chunks with other
                    // IDs are ignored, and a missing ID leaves its field null.
                    this.fileInfo = CygFile.DecodeInfoChunk(chunk);
                }
                // retrieve pdf chunk
                else if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_PDF)
                {
                    this.fileChunkPDF = chunk;
                }
            }

            // assign filename
            this.fileName = fileName;

        }

        /// <summary>
        /// Copies the three fields from the source through CopyContent.
        /// </summary>
        public SymbolFileInfoProperties(SymbolFileInfoProperties source) :
            base(source)
        {

            // test parameters
            if (source == null)
                throw new BaseArgumentNullException("source", "Trying to initialize a 'SymbolFileInfoProperties' object using a null reference.");

            // copy values
            CopyContent(source, this);

        }

        /// <summary>
        /// Only the base data is restored; the info, PDF chunk and file name stay null.
        /// </summary>
        protected SymbolFileInfoProperties(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }


        //////////////////////////////////////////////////////////////////////


        public FileChunk PDFChunk
        {
            get
            {
                return this.fileChunkPDF;
            }

            set
            {
				this.fileChunkPDF = value;
            }
        }

        public CygFileInfo SymbolInfo
        {
            get
            {
                return this.fileInfo;
            }

            set
            {
				this.fileInfo = value;
            }
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }
            set
            {
                this.fileName = value;
            }
        }

        //////////////////////////////////////////////////////////////////////


        public override void CopyValuesTo(CyDialogData destination)
        {

            // A null destination or one of another type throws; copying onto itself does nothing.
            if (object.ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");
            if (object.ReferenceEquals(destination, this))
                return;

            SymbolFileInfoProperties d = destination as SymbolFileInfoProperties;
            if (d == null)
                throw new BaseArgumentException("Parameter 'destination' is not of type 'SymbolFileInfoProperties'.");

            CopyContent(this, d);

        }

        public bool AddDialogPages(CyDialogPageArgs args)
        {
            // A null argument adds nothing and returns false.
            if (args == null)
                return false;

            // the info page
            SymbolFileInfoPropertiesPage page = new SymbolFileInfoPropertiesPage();
            // The page gets this object as its data and the info icon. It is placed under the
            // parent node when one is given, otherwise at the top level of the container.
            page.SetDataReference(this);
            page.ListImage = ResourceHelper.LoadBitmap("imgInfo32");

			// add the page
            if (args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(page);
            else
                args.PageContainer.PageNodes.Add(page);

			return true;
        }

        public override object Clone()
		{
			return new SymbolFileInfoProperties(this);
        }


        //////////////////////////////////////////////////////////////////////


        private static void CopyContent(SymbolFileInfoProperties s, SymbolFileInfoProperties d)
        {
            // Each field is assigned without cloning, so the destination ends up holding the same
            // values the source holds.
            d.fileInfo = s.fileInfo;
            d.fileChunkPDF = s.fileChunkPDF;
            d.fileName = s.fileName;
        }

    }
}
