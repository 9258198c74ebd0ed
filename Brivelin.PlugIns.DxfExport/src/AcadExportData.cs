using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;


namespace Brivelin.PlugIns.DxfExport
{
    /// <summary>
    /// Stores user selected values used in the <see cref="AcadExportDialog"/>.
    /// </summary>
    [Serializable]
    public class AcadExportData : CyDialogData, ICyDialogDefaultsProvider, ICloneable
    {
        #region Fields

        /// <summary>
        /// This is the file type used until stored defaults are read in Initialize.
        /// </summary>
        private AcadFileType fileType = AcadFileType.AcR14_dxf;
        private FoilSelectionList foilSelection;
        private TypeList typeSelection;
        private ExportOptions exportOptions;
        private V2DObjectList selectedV2DObjects;
        private ViewMan2D localViewMan;

        #endregion


        #region Constructors / Destructor

        /// <summary>
        /// Initializes an instance of the AcadExportData class with the specified arguments.
        /// </summary>
        /// <param name="viewMan2D">The ViewMan2D object name that provide the values to initialize this instance.</param>
        public AcadExportData (ViewMan2D viewMan2D)
        {
            // Export options start with their own defaults here, and Initialize reads the stored
            // values into them later.
            this.exportOptions = new ExportOptions ();
            this.foilSelection = viewMan2D.ViewManDoc.GetFoilSelectionList (false);

            // Foils of placed views are added when the document list lacks them, so their objects
            // can still pass the foil filter in CreateV2DObjects.
            foreach (IViewMap vm in viewMan2D)
                if (!this.foilSelection.Contains (vm.ViewFoil))
                    this.foilSelection.Add (vm.ViewFoil);

            this.typeSelection = Application.Categories.CreateTypeList ();

            // The foils and types hidden in the view start out unselected, so by default the
            // export matches what the view shows.
            foreach (IBaseObject bobj in viewMan2D.ViewVisibilities.ExcludedFoils)
            {
                BFoil f = bobj as BFoil;

                if (f != null)
                    this.foilSelection.SetSelected (f, false);
            }

            TypeList viewmantl = viewMan2D.ViewVisibilities.ExcludedBaseObjectTypes;

            foreach (Type t in viewmantl)
                this.typeSelection.Remove (t);

            // The clone gets every object inserted with no exclusions. Selection is then done only
            // through foilSelection and typeSelection, and the source view is never changed.
            this.localViewMan = (ViewMan2D)viewMan2D.Clone ();

            foreach (IViewMap vm in viewMan2D)
                this.localViewMan.Add (vm);

            // These lists are cleared only after cloning and re-adding the view maps, so the
            // clone's own visibility settings are the ones reset.
            this.localViewMan.ViewVisibilities.ExcludedBaseObjectTypes.Clear ();
            this.localViewMan.ViewVisibilities.ExcludedFoils.Clear ();
            // EntityCount therefore counts every object, including those on unselected foils or
            // types.
            this.localViewMan.InsertAllObjects ();
        }

        /// <summary>
        /// Initializes a new instance of the AcadExportData class by copying the values from the specified AcadExportData instance.
        /// </summary>
        /// <param name="source">The AcadExportData instance to copy the values from.</param>
        public AcadExportData(AcadExportData source): base (source)
        {
            if (source == null)
                throw new BaseArgumentNullException ("source");

            // CopyValuesInternal copies from its receiver into its argument, so source is called
            // with the new instance as the target.
            source.CopyValuesInternal (this);
        }

        /// <summary>
        /// Initializes a new instance of the AcadExportData class by deserializing the specified SerializationInfo.
        /// </summary>
        /// <param name="info">The SerializationInfo to deserialize from.</param>
        /// <param name="context">The source for this deserialization.</param>
        protected AcadExportData (SerializationInfo info, StreamingContext context)
        {
            // Only the user's choices are deserialized. The view manager and the selected objects
            // stay null, so EntityCount and SelectedEntityCount return 0 and Initialize cannot run
            // until they are set.
            this.fileType = (AcadFileType)info.GetValue ("FileType", typeof (AcadFileType));
            this.foilSelection = (FoilSelectionList)info.GetValue ("FoilSelection", typeof (FoilSelectionList));
            this.typeSelection = (TypeList)info.GetValue ("TypeSelection", typeof (TypeList));
            this.exportOptions = (ExportOptions)info.GetValue ("ExportOptions", typeof (ExportOptions));
        }

        #endregion


        #region Properties

        /// <summary>
        /// Gets the AcadExportData dialog title.
        /// </summary>
        public override string DialogTitle
        {
            get { return ResourceHelper.GetString ("strAcadExportData"); }
        }

        /// <summary>
        /// Gets or sets the file type used to select the output.
        /// </summary>
        public AcadFileType FileType
        {
            get { return fileType; }
            set { fileType = value; }
        }

        /// <summary>
        /// Gets the FoilSelection that is used to select the objects to export.
        /// </summary>
        public FoilSelectionList FoilSelection
        {
            get { return this.foilSelection; }
        }

        /// <summary>
        /// Gets the TypeSelection that is used to select the objects to export.
        /// </summary>
        public TypeList TypeSelection
        {
            get { return this.typeSelection; }
        }

        /// <summary>
        /// Gets the V2DObjectList with the V2DObjects selected by FoilSelection and TypeSelection.
        /// </summary>
        public V2DObjectList SelectedV2DObjects
        {
            get { return this.selectedV2DObjects; }
        }

        /// <summary>
        /// Gets the entity count of the selected V2DObjects.
        /// </summary>
        public int EntityCount
        {
            get
            {
                // This guards against instances that were deserialized and therefore have no view
                // manager.
                if ((this.localViewMan == null) || (this.localViewMan.ObjectV2DDictionary == null))
                    return 0;

                int count = 0;

                foreach (BaseObjectV2DObjectListPair p in this.localViewMan.ObjectV2DDictionary)
                    count += p.Value.Count;

                return count;
            }
        }

        /// <summary>
        /// Gets the count of the selected V2DObjects.
        /// </summary>
        public int SelectedEntityCount
        {
            get
            {
                if (this.selectedV2DObjects == null)
                    return 0;

                return this.selectedV2DObjects.Count;
            }
        }

        /// <summary>
        /// Gets the value that indicates whether the IsEmpty result.
        /// </summary>
        public bool IsEmpty
        {
            // This tests all objects in the local view, not the current selection, so an export
            // can be non-empty while SelectedEntityCount is 0.
            get { return this.EntityCount == 0; }
        }

        /// <summary>
        /// Gets the ExportOptions.
        /// </summary>
        public ExportOptions ExportOptions
        {
            get { return this.exportOptions; }
        }

        /// <summary>
        /// Gets the ViewMan2D.Scale that must be used as default Scale.
        /// </summary>
        public double ViewManScale
        {
            get
            {
                // Without a view manager this falls back to a scale of 50.
                if (this.localViewMan == null)
                    return ViewMan2D.DefaultScale;

                return this.localViewMan.Scale;
            }
        }

        /// <summary>
        /// Gets the local ViewMan2D.
        /// </summary>
        internal ViewMan2D ViewMan2D
        {
            get { return this.localViewMan; }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Initializes the AcadExportData instance.
        /// </summary>
        public void Initialize ()
        {
            // Defaults are read first so the stored file type and options are in place before the
            // objects are collected.
            this.ReadDefaults (new CyDialogDefaultsEventArgs (this, false));
            this.CreateV2DObjects ();
        }


        /// <summary>
        /// Returns a Type object that specifies which dialog this CyDialogData instance belongs to.
        /// </summary>
        public override Type DialogType
        {
            get { return typeof(AcadExportDialog); }
        }

        /// <summary>
        /// Copies the property values to the specified CyDialogData instance.
        /// </summary>
        /// <param name="destination">The destination object to copy the values to.</param>
        public override void CopyValuesTo (CyDialogData destination)
        {
            // Copying onto itself is a no-op, because CopyValuesInternal would otherwise only
            // rebuild its own lists.
            if (object.ReferenceEquals (destination, null))
                throw new BaseArgumentNullException ("destination");

            if (object.ReferenceEquals (destination, this))
                return;

            AcadExportData data = destination as AcadExportData;

            if (data == null)
                throw new BaseArgumentException ("Parameter has not type 'AcadExportData'.", "destination");

            this.CopyValuesInternal (data);
        }

        /// <summary>
        /// Reads the dialog variables defaults if supported.
        /// </summary>
        /// <param name="eventArgs">Provides information about the user settings defaults operation.</param>
        /// <returns>A Boolean value indicating whether the defaults are read successfully.</returns>
        public bool ReadDefaults (CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory cc = eventArgs.ConfigCategory;

            if (cc == null)
                return false;

            // When the option is missing or has no value, the current file type is kept.
            CyConfigOption co = cc.Options["FileType"];

            if ((co != null) && (co.Value != null))
                this.fileType = (AcadFileType)co.Value;

            this.exportOptions.ReadDefaults (eventArgs);
            return true;
        }

        /// <summary>
        /// Writes the dialog variables defaults if supported.
        /// </summary>
        /// <param name="eventArgs">Provides information about the user settings defaults operation.</param>
        /// <returns>A Boolean value indicating whether the defaults are successfully written.</returns>
        public bool WriteDefaults (CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory cc = eventArgs.ConfigCategory;

            if (cc == null)
                return false;

            // The second argument asks for the option, so the file type can be stored on the first
            // write.
            CyConfigOption co = cc.Options["FileType", true];

            if (co != null)
                co.Value = this.fileType;

            this.exportOptions.WriteDefaults (eventArgs);
            // The result reports whether the configuration was persisted, not just whether the
            // values were set.
            return cc.Configuration.PersistChanges ();
        }


        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        public override object Clone ()
        {
            return new AcadExportData (this);
        }

        /// <summary>
        /// Populates a SerializationInfo instance with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo instance to populate with data.</param>
        /// <param name="context">The destination to serialize to.</param>
        public override void GetObjectData (SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData (info, context);

            info.AddValue ("FileType", this.fileType);
            info.AddValue ("FoilSelection", this.foilSelection);
            info.AddValue ("TypeSelection", this.typeSelection);
            info.AddValue ("ExportOptions", this.exportOptions);
        }

        #endregion


        #region Internal Methods

        /// <summary>
        /// Takes over the options edited in the dialog: the selections and export options are
        /// edited in place, so the selected objects are collected again.
        /// </summary>
        internal void ApplyExportOptions ()
        {
            this.CreateV2DObjects ();
        }

        /// <summary>
        /// Returns the file name with invalid characters replaced and the extension of the chosen
        /// file type, in the folder the user chose, never overwriting an existing file.
        /// </summary>
        internal string GetFileNameForExport (string fileName)
        {
            BatchExportData names = new BatchExportData ();
            names.FileType = this.FileType;
            names.DestinationFolder = System.IO.Path.GetDirectoryName (fileName);
            return names.GetFileNameForExport (System.IO.Path.GetFileName (fileName));
        }

        /// <summary>
        /// Creates the V2DObjects belonging to the selected FoilSelection and TypeSelection.
        /// </summary>
        internal void CreateV2DObjects ()
        {
            // The list instance is reused, so callers holding SelectedV2DObjects see the new
            // contents.
            if (this.selectedV2DObjects == null)
                this.selectedV2DObjects = new V2DObjectList ();
            else
                this.selectedV2DObjects.Clear ();

            BaseObjectV2DObjectListDictionary dict = this.localViewMan.ObjectV2DDictionary;

            foreach (BaseObjectV2DObjectListPair p in dict)
            {
                // Objects with no foil are never filtered out by the foil selection.
                if ((p.Key.Foil != null) && !this.foilSelection.IsSelected (p.Key.Foil))
                    continue;

                Type t = p.Key.GetType ();

                // When the exact type is not selected, the type mapped in InternalDict decides. An
                // unmapped type is skipped, and a null mapping lets the object through.
                if (!this.typeSelection.Contains (t))
                {
                    if (!Application.InternalDict.ContainsKey (t))
                        continue;

                    Type tt = Application.InternalDict[t];

                    if ((tt != null) && !this.typeSelection.Contains (tt))
                        continue;
                }

                V2DObjectCollList vl = p.Value;
                V2DObjectList cl = null;

                // Containers are gathered first because the collection enumerated here cannot be
                // changed during the loop.
                foreach (V2DObject v2d in vl)
                {
                    if (v2d is IV2DObjectContainer)
                    {
                        if (cl == null)
                            cl = new V2DObjectList ();

                        cl.Add (v2d);
                    }
                }

                if (cl != null)
                {
                    // The changes go into a copy so the dictionary's own list keeps its
                    // containers.
                    vl = new V2DObjectCollList (p.Value);

                    foreach (V2DObject v2d in cl)
                    {
                        IV2DObjectContainer c = v2d as IV2DObjectContainer;

                        if (c != null)
                        {
                            vl.Remove (v2d);

                            // The children are copied before transforming so the container's own
                            // objects keep their local coordinates. Only one level is expanded,
                            // and nested containers stay as they are.
                            V2DObjectCollList rl = c.V2DObjects.Copy ();

                            rl.Transform (c.Transformation);
                            vl.AddRange (rl);
                        }
                    }
                }

                this.selectedV2DObjects.AddRange (vl);
            }
        }

        /// <summary>
        /// Gets the file extension using the current AcadFileType.
        /// </summary>
        internal string GetExtension (string fileName)
        {
            // Template and unknown types get ".???" so no valid AutoCAD extension is claimed. Any
            // value not listed here falls back to ".dxf".
            string ext;

            switch (this.fileType)
            {
                case AcadFileType.AcR12_dwg:
                case AcadFileType.AcR13_dwg:
                case AcadFileType.AcR14_dwg:
                case AcadFileType.Ac2000_dwg:
                case AcadFileType.Ac2004_dwg:
                case AcadFileType.Ac2007_dwg:
                case AcadFileType.Ac2010_dwg:
                case AcadFileType.Ac2013_dwg:
                    ext = ".dwg";
                    break;
                case AcadFileType.AcUnknown:
                case AcadFileType.Ac2000_Template:
                case AcadFileType.Ac2004_Template:
                case AcadFileType.Ac2007_Template:
                case AcadFileType.Ac2010_Template:
                case AcadFileType.Ac2013_Template:
                    ext = ".???";
                    break;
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
                    ext = ".dxf";
                    break;
            }

            string fext = System.IO.Path.GetExtension (fileName);

            if (string.IsNullOrEmpty (fext))
                return fileName + ext;

            // The comparison ignores case, so "a.DXF" is kept unchanged for a dxf type.
            if (string.Compare (fext, ext, true) == 0)
                return fileName;

            // Only the ending is swapped. For example, "x.dxf.dxf" with a dwg type gives
            // "x.dxf.dwg".
            return fileName.Substring (0, fileName.Length - fext.Length) + ext;
        }

        #endregion


        #region Private Methods

        /// <summary>
        /// Here "source" is the target being written to. The lists are copied, but the local
        /// view manager is shared by reference.
        /// </summary>
        private void CopyValuesInternal (AcadExportData source)
        {
            source.fileType = this.fileType;
            source.foilSelection = new FoilSelectionList (this.foilSelection);
            source.typeSelection = new TypeList (this.typeSelection);

            if (source.exportOptions == null)
                source.exportOptions = new ExportOptions ();

            this.exportOptions.CopyValuesTo (source.exportOptions);
            source.selectedV2DObjects = null;

            if (this.selectedV2DObjects != null)
            {
                source.selectedV2DObjects = new V2DObjectList ();

                foreach (V2DObject v2d in this.selectedV2DObjects)
                    source.selectedV2DObjects.Add (v2d);
            }

            source.localViewMan = this.localViewMan;
        }

        #endregion
    }
}
