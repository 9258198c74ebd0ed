/*
 * Holds the item-list report settings, the object search option and the path of the
 * semicolon-separated data file, on top of the ReportData base. Every path the class supports
 * carries these same two values: the copy constructor and Clone, CopyValuesTo, binary
 * serialization, and configuration defaults. Serialization and defaults both use the keys
 * SearchOptions and DataFile. AddDialogPages attaches an ItemListReportDataPage bound to this
 * instance, so edits on the page land in it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.IO;
using System.Globalization;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu;
using Brivelin.CyGUI.Controls.Design;


namespace Brivelin.PlugIns.ItemList
{
    /// <summary>
    /// The page turns its option index into this enum by a cast, so the member order must match the
    /// order of the option set's items; reordering changes which search runs.
    /// </summary>
    public enum ItemListSearchOptions
    {        
        All,
        Buildings,
        CurrentBuilding,
        CurrentStory,
        SelectedObjects,
        Terrain,
        User
    }

    [Serializable]
    public class ItemListReportData : ReportData
    {
        private ItemListSearchOptions searchOptions;
        private string dataDocFile;

        public ItemListReportData()
        {
            this.InitializeTemplateFile(ResourceHelper.GetString("strTemplateFile"));

            // dataDocFile has not been assigned at this point, so a new instance takes the default
            // path built below.
            if (string.IsNullOrEmpty(this.dataDocFile) || !File.Exists(this.dataDocFile))
            {
                string tempFoldername = string.Empty;
                CultureInfo culture = System.Windows.Forms.Application.CurrentCulture;
                // 1031 is German (Germany), which puts the file directly in the default document
                // folder. Any other culture adds a folder named from the English name up to the
                // parenthesis. For example, "English (United States)" has "(" at index 8, and
                // Remove(7) leaves "English".
                if (culture.LCID == 1031)
                {
                    //Deutsch
                }
                else
                {
                    //andere Sprache
                    tempFoldername = culture.EnglishName.Remove(culture.EnglishName.IndexOf("(") - 1);
                }
                // Uses the first registered default path for document files; with an empty folder
                // name, Path.Combine returns that path unchanged.
                tempFoldername = Path.Combine(IOManager.IORegistry[CyFileType.Document].DefaultPaths[0].Path, tempFoldername);
                this.dataDocFile = Path.Combine(tempFoldername, ResourceHelper.GetString("strDataFile"));

            }
        }

        public ItemListReportData(ItemListReportData source)
            : base(source)
        {
            if (object.ReferenceEquals(source, null))
                throw new BaseArgumentNullException("source",
                                                "Trying to initialize a 'ItemListReportData' object using a null reference.");

            // Only the two fields declared here are copied; the base constructor handles the
            // inherited report settings.
            this.searchOptions = source.searchOptions;
            this.dataDocFile = source.dataDocFile;
        }

        protected ItemListReportData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Keys and types must match those written in GetObjectData.
            this.searchOptions = (ItemListSearchOptions)info.GetValue("SearchOptions", typeof(ItemListSearchOptions));
            this.dataDocFile = (string)info.GetValue("DataFile", typeof(string));
        }

        public ItemListSearchOptions SearchOptions
        {
            get
            {
                return this.searchOptions;
            }
            set
            {
                this.searchOptions = value;
            }
        }

        public string DataFile
        {
            get
            {
                return this.dataDocFile;
            }
            set
            {
                this.dataDocFile = value;
            }
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            if (object.ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");

            // Copying onto itself does nothing. Otherwise the destination must be an
            // ItemListReportData; it receives the base values first, then the two fields of this
            // class.
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            ItemListReportData dest = destination as ItemListReportData;

            if (object.ReferenceEquals(dest, null))
                throw new BaseArgumentException("Parameter 'destination' is not of type 'ItemListReportData'.");

            base.CopyValuesTo(destination);

            dest.searchOptions = this.searchOptions;
            dest.dataDocFile = this.dataDocFile;
        }

        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            if (object.ReferenceEquals(args, null))
                return false;

            ItemListReportDataPage reportPage = new ItemListReportDataPage();
            reportPage.ListImage = ResourceHelper.LoadBitmap("imgItemList32");
            reportPage.TreeImage = ResourceHelper.LoadBitmap("imgItemList");
            // The page is bound to this instance, so applying the page changes this object's
            // values.
            reportPage.SetDataReference(this);


            // The page is nested under the given parent node if there is one, otherwise added at
            // the container's top level; the method returns false only when args is null.
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(reportPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(reportPage);
            }
            return true;
        }

        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory cat = eventArgs.ConfigCategory;

            if (object.ReferenceEquals(cat, null))
                return false;

            // Missing keys give All and an empty path; once both values are set, the base result
            // decides the return value.
            this.searchOptions = cat.GetValue<ItemListSearchOptions>("SearchOptions", ItemListSearchOptions.All);
            this.dataDocFile = cat.GetValue<string>("DataFile", string.Empty);

            return base.ReadDefaults(eventArgs);
        }

        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory cat = eventArgs.ConfigCategory;

            if (object.ReferenceEquals(cat, null))
                return false;
            
            // Writes under the same keys that ReadDefaults reads, before the base class writes its
            // own values.
            cat.SetValue("SearchOptions", this.searchOptions);
            cat.SetValue("DataFile", this.dataDocFile);

            return base.WriteDefaults(eventArgs);
        }

        #region ICloneable Members

        public override object Clone()
        {
            // Goes through the copy constructor, so both fields and the base settings are
            // duplicated.
            return new ItemListReportData(this);
        }

        #endregion

        #region ISerializable Members

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SearchOptions", this.searchOptions);
            info.AddValue("DataFile", this.dataDocFile);
        }

        #endregion
    }
}
