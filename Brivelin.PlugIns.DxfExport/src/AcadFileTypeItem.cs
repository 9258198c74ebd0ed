namespace Brivelin.PlugIns.DxfExport
{
    /// <summary>
    /// Represents a Acad file type that can be selected in an export dialog.
    /// </summary>
    public class AcadFileTypeItem
    {
        /// <summary>
        /// The file type is fixed at construction; only Tag can change afterwards.
        /// </summary>
        private readonly AcadFileType fileType;
        private readonly string text;
        private object tag = null;


        /// <summary>
        /// Initializes an instance of the AcadFileTypeItem class representing an unknown AcadFileType that is not selectable in an export dialog.
        /// </summary>
        public AcadFileTypeItem ()
        {
            // The parameterless form gets a fixed, non-localized text and the AcUnknown type so
            // that it can be told apart from the selectable entries.
            fileType = AcadFileType.AcUnknown;
            text = "Unknown type.";
        }

        /// <summary>
        /// Initializes an instance of the AcadFileTypeItem class representing the specified AcadFileType that is selectable in an export dialog.
        /// </summary>
        public AcadFileTypeItem (AcadFileType type)
        {
            fileType = type;

            // Only the dxf and dwg entries have resource texts. Template and unknown types fall to
            // the default branch and show a fixed, non-localized text.
            switch (fileType)
            {
                case AcadFileType.AcR09_dxf:
                    text = ResourceHelper.GetString("AcR09dxf");
                    break;
                case AcadFileType.AcR10_dxf:
                    text = ResourceHelper.GetString("AcR10dxf");
                    break;
                case AcadFileType.AcR12_dxf:
                    text = ResourceHelper.GetString("AcR12dxf");
                    break;
                case AcadFileType.AcR12_dwg:
                    text = ResourceHelper.GetString("AcR12dwg");
                    break;
                case AcadFileType.AcR13_dxf:
                    text = ResourceHelper.GetString("AcR13dxf");
                    break;
                case AcadFileType.AcR13_dwg:
                    text = ResourceHelper.GetString("AcR13dwg");
                    break;
                case AcadFileType.AcR14_dxf:
                    text = ResourceHelper.GetString("AcR14dxf");
                    break;
                case AcadFileType.AcR14_dwg:
                    text = ResourceHelper.GetString("AcR14dwg");
                    break;
                case AcadFileType.Ac2000_dxf:
                    text = ResourceHelper.GetString("Ac2000dxf");
                    break;
                case AcadFileType.Ac2000_dwg:
                    text = ResourceHelper.GetString("Ac2000dwg");
                    break;
                case AcadFileType.Ac2004_dxf:
                    text = ResourceHelper.GetString("Ac2004dxf");
                    break;
                case AcadFileType.Ac2004_dwg:
                    text = ResourceHelper.GetString("Ac2004dwg");
                    break;
                case AcadFileType.Ac2007_dxf:
                    text = ResourceHelper.GetString("Ac2007dxf");
                    break;
                case AcadFileType.Ac2007_dwg:
                    text = ResourceHelper.GetString("Ac2007dwg");
                    break;
                case AcadFileType.Ac2010_dxf:
                    text = ResourceHelper.GetString("Ac2010dxf");
                    break;
                case AcadFileType.Ac2010_dwg:
                    text = ResourceHelper.GetString("Ac2010dwg");
                    break;
                case AcadFileType.Ac2013_dxf:
                    text = ResourceHelper.GetString("Ac2013dxf");
                    break;
                case AcadFileType.Ac2013_dwg:
                    text = ResourceHelper.GetString("Ac2013dwg");
                    break;
                default:
                    text = "Not supported!";
                    break;
            }
        }


        /// <summary>
        /// Gets the FileType assigned to this instance.
        /// </summary>
        public AcadFileType FileType
        {
            get { return fileType; }
        }

        /// <summary>
        /// Gets the Text assigned to this instance.
        /// </summary>
        public string Text
        {
            get { return text; }
        }

        /// <summary>
        /// Gets or sets the Tag object assigned to this AcadFileTypeItem instance.
        /// The Tag object is not used in any calculations by this class.
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }


        /// <summary>
        /// Returns a string representing this instance.
        /// </summary>
        public override string ToString ()
        {
            // Combo boxes and list controls show an item through ToString, so the localized text
            // is what the user sees.
            return this.Text;
        }
    }
}
