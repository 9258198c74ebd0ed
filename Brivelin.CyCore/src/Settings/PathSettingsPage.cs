/*
 * Shows the material, object and texture path lists of a PathSettings object in three folder list
 * boxes, and moves them between the boxes and that object. Depending on its argument,
 * UpdateDialogData either loads the boxes from the settings or saves the boxes back into the
 * settings. The updatingDialogData flag turns away a call made while one is running. The settings
 * object arrives as Data, set through SetDataReference by PathSettings.AddDialogPages.
 */
using Brivelin.PrilaZo;
using Microsoft.Win32;
using Infragistics.Win.UltraWinTree;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

using System.Xml.Serialization;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Brivelin.PrilaZo.IO;
using System.ComponentModel;

namespace Brivelin.CyCore.Settings
{
    /// <summary>
    /// Implements a dialog page to modify path settings.
    /// </summary>
    public partial class PathSettingsPage : CyUserDialogPage
    {
        #region Data Fields
        private UltraGroupBox grpMaterialPaths;
        private FolderListBox lbxMaterialPaths;
        private UltraGroupBox grpObjectPaths;
        private FolderListBox lbxObjectPaths;
        private UltraGroupBox grpTexturePaths;
        private FolderListBox lbxTexturePaths;

        /// <summary>
        /// Container released in Dispose; InitializeComponent creates it.
        /// </summary>
        private IContainer components;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public PathSettingsPage()
        {
            // Creates the group boxes and list boxes, which UpdateDialogData needs to exist.
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Builds the page: three group boxes, one above the other, each filled by the folder
        /// list of one kind of path (materials, objects, textures); texts come from the page's
        /// resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PathSettingsPage));
            this.components = new Container();
            this.grpMaterialPaths = new UltraGroupBox();
            this.lbxMaterialPaths = new FolderListBox();
            this.grpObjectPaths = new UltraGroupBox();
            this.lbxObjectPaths = new FolderListBox();
            this.grpTexturePaths = new UltraGroupBox();
            this.lbxTexturePaths = new FolderListBox();
            this.SuspendLayout();
            UltraGroupBox[] groups = { this.grpTexturePaths, this.grpObjectPaths, this.grpMaterialPaths };
            FolderListBox[] lists = { this.lbxTexturePaths, this.lbxObjectPaths, this.lbxMaterialPaths };
            string[] names = { "grpTexturePaths", "grpObjectPaths", "grpMaterialPaths" };
            for (int i = 0; i < groups.Length; i++)
            {
                lists[i].Dock = DockStyle.Fill;
                lists[i].Name = "lbx" + names[i].Substring(3);
                groups[i].Controls.Add(lists[i]);
                groups[i].Dock = DockStyle.Top;
                groups[i].Height = 120;
                groups[i].Name = names[i];
                groups[i].Text = resources.GetString(names[i] + ".Text");
                // Docked to the top in reverse order, so materials end up first.
                this.Controls.Add(groups[i]);
            }
            this.Name = "PathSettingsPage";
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);
        }

        #region Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // A call arriving while an update is already in progress returns LoopPrevented without
            // touching the boxes or the settings.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.LoopPrevented;
            }

            // Data of any other type, or none, yields NoData and changes nothing.
            PathSettings pathSettings = Data as PathSettings;
            if (pathSettings == null)
            {
                return UpdateDialogDataResult.NoData;
            }

            updatingDialogData = true;
            UpdateDialogDataResult result;

            if (updateDialogData)
            {
                // Saving replaces each settings list with the box items, skipping entries that are
                // not PathListItem objects. The same item objects are added, not clones as in
                // PathSettings.CopyValues, so the box and the settings share them.
                pathSettings.MaterialPaths.Clear();
                foreach (object item in this.lbxMaterialPaths.PathListItems)
                {
                    PathListItem pathListItem = (item as PathListItem);
                    if (pathListItem != null)
                    {
                        pathSettings.MaterialPaths.Add(pathListItem);
                    }
                }

                pathSettings.ObjectPaths.Clear();
                foreach (object item in this.lbxObjectPaths.PathListItems)
                {
                    PathListItem pathListItem = (item as PathListItem);
                    if (pathListItem != null)
                    {
                        pathSettings.ObjectPaths.Add(pathListItem);
                    }
                }

                pathSettings.TexturePaths.Clear();
                foreach (object item in this.lbxTexturePaths.PathListItems)
                {
                    PathListItem pathListItem = (item as PathListItem);
                    if (pathListItem != null)
                    {
                        pathSettings.TexturePaths.Add(pathListItem);
                    }
                }

                result = UpdateDialogDataResult.Saved;
            }
            else
            {
                // Loading clears each box and adds the settings' items in list order, again as the
                // same objects.
                this.lbxMaterialPaths.PathListItems.Clear();
                foreach (PathListItem item in pathSettings.MaterialPaths)
                {
                    this.lbxMaterialPaths.PathListItems.Add(item);
                }

                this.lbxObjectPaths.PathListItems.Clear();
                foreach (PathListItem item in pathSettings.ObjectPaths)
                {
                    this.lbxObjectPaths.PathListItems.Add(item);
                }

                this.lbxTexturePaths.PathListItems.Clear();
                foreach (PathListItem item in pathSettings.TexturePaths)
                {
                    this.lbxTexturePaths.PathListItems.Add(item);
                }

                result = UpdateDialogDataResult.Loaded;
            }

            // Cleared before returning so the next call is accepted.
            updatingDialogData = false;
            return result;
        }
        #endregion
    }
}
