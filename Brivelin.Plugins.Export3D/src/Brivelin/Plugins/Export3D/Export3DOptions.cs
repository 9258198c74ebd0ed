/*
 * Holds the settings for exporting a 3D scene: the target file name, flags for what to export
 * (lights, internals, selection only), whether to combine materials and objects, and the file type
 * description and writer to use. The dialog framework learns which dialog edits these settings,
 * and its title, from the DialogType and DialogTitle overrides. Copying between instances goes
 * through CopyValuesTo, and cloning goes through the copy constructor. ReadDefaults and
 * WriteDefaults load and save five of the flags in a configuration category. Serialization adds
 * those five flags and the logical name to what the base class stores.
 */
using System;
using System.Security;
using System.Xml.Serialization;
using System.ComponentModel;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Configuration;
using System.Security.Permissions;
using Brivelin.CyGUI.Base;
using System.Runtime.Serialization;

namespace Brivelin.Plugins.Export3D
{
    [Serializable]
    public class Export3DOptions : CyDialogData, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Starts as an empty string rather than null, so FileName is never null until a caller
        /// assigns null.
        /// </summary>
        private string m_fileName = "";
        private bool m_for3DView;
        private bool m_exportInternals;
        private bool m_exportLights;
        /// <summary>
        /// This flag and the two combine flags start true, but ReadDefaults sets each of them to
        /// false when its config option is missing or has a null value.
        /// </summary>
        private bool m_exportSelected = true;
        private bool m_hasSelection;
        private FileTypeDescription m_description;
        private IWriter m_writer;

        private bool m_combineMaterials = true;
        private bool m_combineObjects = true;

        private string m_logicalName = string.Empty;

        public Export3DOptions() { }

        /// <summary>
        /// The base copy constructor runs first, then CopyValuesFrom brings over the values from
        /// source; Clone depends on this constructor.
        /// </summary>
        public Export3DOptions(Export3DOptions source)
            : base(source) 
        {
            CopyValuesFrom(source);
        }

        /// <summary>
        /// Reads back, under the same keys, the six entries that GetObjectData adds, so key names
        /// in both methods must stay identical. Fields not stored keep their initializer values,
        /// for example FileName is "" and Writer is null after deserializing.
        /// </summary>
        public Export3DOptions(SerializationInfo info, StreamingContext context)
        {
            m_exportInternals = (bool)info.GetValue("ExportInternals", typeof(bool));
            m_exportLights = (bool)info.GetValue("ExportLights", typeof(bool));
            m_exportSelected = (bool)info.GetValue("ExportSelected", typeof(bool));
            
            m_combineMaterials = (bool)info.GetValue("CombineMaterials", typeof(bool));
            m_combineObjects = (bool)info.GetValue("CombineObjects", typeof(bool));

            m_logicalName = (string)info.GetValue("LogicalName", typeof(string));
        }

        public string FileName
        {
            get { return m_fileName; }
            set { m_fileName = value; }
        }

        public bool For3DView
        {
            get { return m_for3DView; }
            set { m_for3DView = value; }
        }

        public bool ExportInternals
        {
            get { return m_exportInternals; }
            set { m_exportInternals = value; }
        }

        public bool ExportLights
        {
            get { return m_exportLights; }
            set { m_exportLights = value; }
        }

        public bool ExportSelected
        {
            get { return m_exportSelected; }
            set { m_exportSelected = value; }
        }

        public bool HasSelection
        {
            get { return m_hasSelection; }
            set { m_hasSelection = value; }
        }

        public bool CombineMaterials
        {
            get { return m_combineMaterials; }
            set { m_combineMaterials = value; }
        }

        public bool CombineObjects
        {
            get { return m_combineObjects; }
            set { m_combineObjects = value; }
        }

        public string LogicalName
        {
            get { return m_logicalName; }
            set { m_logicalName = value; }
        }

        public FileTypeDescription Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public IWriter Writer
        {
            get { return m_writer; }
            set { m_writer = value; }
        }

        public override Type DialogType
        {
            get { return typeof(Export3DOptionsDialog); }
        }

        public override string DialogTitle
        {
            get { return ResourceHelper.GetString("strExportFile"); }
        }

        /// <summary>
        /// Copies all eleven fields of this class. The description and writer are assigned, not
        /// cloned, so for reference types both instances share them. A null destination or one that
        /// is not Export3DOptions throws, and copying onto itself returns at once.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            if (ReferenceEquals(destination, this))
            {
                return;
            }
            Export3DOptions destinationOptions = destination as Export3DOptions;
            if (destinationOptions == null)
            {
                throw new BaseInvalidOperationException("Copy values to object with wrong type.");
            }
            destinationOptions.m_fileName = m_fileName;
            destinationOptions.m_for3DView = m_for3DView;
            destinationOptions.m_exportInternals = m_exportInternals;
            destinationOptions.m_exportLights = m_exportLights;
            destinationOptions.m_exportSelected = m_exportSelected;
            destinationOptions.m_hasSelection = m_hasSelection;
            destinationOptions.m_description = m_description;
            destinationOptions.m_writer = m_writer;
            destinationOptions.m_combineMaterials = m_combineMaterials;
            destinationOptions.m_combineObjects = m_combineObjects;
            destinationOptions.m_logicalName = m_logicalName;
        }

        /// <summary>
        /// Each of the five flags is taken from its config option when that option exists with a
        /// non-null value, otherwise it becomes false; the (bool) cast throws if a stored value is
        /// not a bool. Example: a category holding only ExportLights = true leaves lights true, the
        /// other four false, and returns true. With no category at all, every flag becomes false
        /// and the method returns false. FileName, LogicalName, Writer and Description are not
        /// touched.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (config != null)
            {
                CyConfigOption option = config.Options["ExportLights"];
                if ((option != null) && (option.Value != null))
                {
                    m_exportLights = (bool)option.Value;
                }
                else
                {
                    m_exportLights = false;
                }

                option = config.Options["ExportInternals"];
                if ((option != null) && (option.Value != null))
                {
                    m_exportInternals = (bool)option.Value;
                }
                else
                {
                    m_exportInternals = false;
                }

                option = config.Options["ExportSelected"];
                if ((option != null) && (option.Value != null))
                {
                    m_exportSelected = (bool)option.Value;
                }
                else
                {
                    m_exportSelected = false;
                }

                option = config.Options["CombineMaterials"];
                if ((option != null) && (option.Value != null))
                {
                    m_combineMaterials = (bool)option.Value;
                }
                else
                {
                    m_combineMaterials = false;
                }

                option = config.Options["CombineObjects"];
                if ((option != null) && (option.Value != null))
                {
                    m_combineObjects = (bool)option.Value;
                }
                else
                {
                    m_combineObjects = false;
                }

                return true;
            }

            m_exportLights = false;
            m_exportInternals = false;
            m_exportSelected = false;
            m_combineMaterials = false;
            m_combineObjects = false;

            return false;
        }

        /// <summary>
        /// Each option is looked up with a second argument of true, and any option returned
        /// receives the current flag value. The result is whatever PersistChanges returns; without
        /// a category nothing is written and the method returns false.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory config = eventArgs.ConfigCategory;
            if (config != null)
            {
                CyConfigOption option = config.Options["ExportLights", true];
                if (option != null)
                {
                    option.Value = m_exportLights;
                }
                option = config.Options["ExportInternals", true];
                if (option != null)
                {
                    option.Value = m_exportInternals;
                }
                option = config.Options["ExportSelected", true];
                if (option != null)
                {
                    option.Value = m_exportSelected;
                }
                option = config.Options["CombineMaterials", true];
                if (option != null)
                {
                    option.Value = m_combineMaterials;
                }
                option = config.Options["CombineObjects", true];
                if (option != null)
                {
                    option.Value = m_combineObjects;
                }

                return config.Configuration.PersistChanges();
            }

            return false;
        }

        /// <summary>
        /// The base data is written first, then the six entries that the deserialization
        /// constructor reads back by key.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ExportLights", m_exportLights);
            info.AddValue("ExportInternals", m_exportInternals);
            info.AddValue("ExportSelected", m_exportSelected);

            info.AddValue("CombineMaterials", m_combineMaterials);
            info.AddValue("CombineObjects", m_combineObjects);

            info.AddValue("LogicalName", m_logicalName);
        }

        /// <summary>
        /// Builds the copy through the copy constructor, so the result holds the same field values
        /// as this instance.
        /// </summary>
        public override object Clone()
        {
            return new Export3DOptions(this);
        }
    }
}
