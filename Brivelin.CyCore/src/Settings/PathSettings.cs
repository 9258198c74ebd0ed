/*
 * Holds three path lists, for materials, objects and textures, that the settings dialog edits.
 * When IOManager is initialized, a new instance takes the lists the IOManager registry gives as
 * default paths; otherwise it starts with empty lists. CopyValues fills another instance's lists
 * with clones of this instance's items and backs the copy constructor, Clone and CopyValuesTo.
 * ReadDefaults and WriteDefaults move the lists to and from a configuration category as numbered
 * options such as MaterialPath#0 and MaterialPath#1. AddDialogPages hands this instance to a
 * PathSettingsPage.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Configuration;

using Brivelin.PrilaZo;
using Microsoft.Win32;
using Infragistics.Win.UltraWinTree;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo.Collections;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Brivelin.CyMath;
using CyUtil = Brivelin.PrilaZo;

using Debug = System.Diagnostics.Debug;
using Thread = System.Threading.Thread;

namespace Brivelin.CyCore.Settings
{
    public class PathSettings : CyDialogData, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region Data Fields
        private PathList m_MaterialPaths;
        private PathList m_ObjectPaths;
        private PathList m_TexturePaths;
        #endregion

        #region Constructors
        public PathSettings()
        {
            // Without an initialized IOManager the registry is not consulted, and each list starts
            // empty.
            if (IOManager.IsInitialized)
            {
                m_MaterialPaths = IOManager.IORegistry[CyFileType.Material].DefaultPaths;
                m_ObjectPaths = IOManager.IORegistry[CyFileType.Drawing].DefaultPaths;
                m_TexturePaths = IOManager.IORegistry[CyFileType.Texture].DefaultPaths;
            }
            else
            {
                m_MaterialPaths = new PathList();
                m_ObjectPaths = new PathList();
                m_TexturePaths = new PathList();
            }
        }

        public PathSettings(PathSettings source)
            : base(source)
        {
            // The lists must exist before CopyValues runs, because it clears and fills the
            // destination's lists rather than creating them.
            m_MaterialPaths = new PathList();
            m_ObjectPaths = new PathList();
            m_TexturePaths = new PathList();

            source.CopyValues(this);
        }
        #endregion

        #region Properties
        public PathList MaterialPaths
        {
            get { return m_MaterialPaths; }
        }

        public PathList ObjectPaths
        {
            get { return m_ObjectPaths; }
        }

        public PathList TexturePaths
        {
            get { return m_TexturePaths; }
        }

        #endregion

        #region Overrides
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (ReferenceEquals(destination, null))
            {
                throw new CyUtil.BaseArgumentNullException("destination");
            }

            // Returning here matters: CopyValues clears the destination's lists before copying, so
            // copying onto itself would empty each list and then copy nothing.
            if (ReferenceEquals(destination, this))
            {
                return;
            }

            PathSettings pthDest = (destination as PathSettings);
            if (pthDest == null)
            {
                return;
            }

            this.CopyValues(pthDest);
        }

        /// <summary>
        /// As with the grid settings, the page is attached under ParentPageNode when that is set,
        /// and otherwise at the top level of PageContainer. A null args returns false without
        /// adding a page.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }

            PathSettingsPage page = new PathSettingsPage();
            page.SetDataReference(this);
            page.ListImage = ResourceHelper.LoadBitmap("imgPathSettingsPage");
            page.TreeImage = null;

            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }

            return true;
        }

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            bool readSuccess = true;
            CyConfigCategory configCategory = eventArgs.ConfigCategory;

            if (configCategory != null)
            {
                CyConfigOption option = null;

                int i = 0;
                // Indexes are read from 0 upward and stop at the first index with no option, so
                // with MaterialPath#0, #1 and #3 present only #0 and #1 are read. An option with a
                // null value is skipped but still advances the index. Read paths are added to the
                // list's current contents.
                while ((option = configCategory.Options[String.Format("MaterialPath#{0}", i)]) != null)
                {
                    if (option.Value != null)
                    {
                        MaterialPaths.AddPath((string)option.Value);
                    }
                    i++;
                }

                i = 0;
                while ((option = configCategory.Options[String.Format("ObjectPath#{0}", i)]) != null)
                {
                    if (option.Value != null)
                    {
                        ObjectPaths.AddPath((string)option.Value);
                    }
                    i++;
                }

                i = 0;
                while ((option = configCategory.Options[String.Format("TexturePath#{0}", i)]) != null)
                {
                    if (option.Value != null)
                    {
                        TexturePaths.AddPath((string)option.Value);
                    }
                    i++;
                }
            }
            else
            {
                // A missing category gives false and leaves the lists unchanged.
                readSuccess = false;
            }

            return readSuccess;
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            bool writeSuccess = true;
            CyConfigCategory configCategory = eventArgs.ConfigCategory;

            if (configCategory != null)
            {
                // All options in the category are removed first, so entries left from a longer
                // earlier list, such as ObjectPath#5 after the list shrinks to two, are gone when
                // saving.
                configCategory.Options.Clear();
                CyConfigOption option;

                int i = 0;
                foreach (PathListItem item in MaterialPaths)
                {
                    // Read-only items are not stored, and i advances only when an option was
                    // written, so the numbering has no gaps. For items A (read-only), B and C the
                    // options are MaterialPath#0 = B and MaterialPath#1 = C, which ReadDefaults
                    // needs because it stops at the first missing index.
                    if (!item.IsReadOnly)
                    {
                        option = configCategory.Options[String.Format("MaterialPath#{0}", i), true];
                        if (option != null)
                        {
                            option.Value = item.Path;
                            i++;
                        }
                    }
                }

                i = 0;
                foreach (PathListItem item in ObjectPaths)
                {
                    if (!item.IsReadOnly)
                    {
                        option = configCategory.Options[String.Format("ObjectPath#{0}", i), true];
                        if (option != null)
                        {
                            option.Value = item.Path;
                            i++;
                        }
                    }
                }

                i = 0;
                foreach (PathListItem item in TexturePaths)
                {
                    if (!item.IsReadOnly)
                    {
                        option = configCategory.Options[String.Format("TexturePath#{0}", i), true];
                        if (option != null)
                        {
                            option.Value = item.Path;
                            i++;
                        }
                    }
                }

                // The result reports whether the configuration could persist the changes.
                writeSuccess = configCategory.Configuration.PersistChanges();
            }
            else
            {
                writeSuccess = false;
            }

            return writeSuccess;
        }

        public override object Clone()
        {
            return new PathSettings(this);
        }
        #endregion

        #region Helper Methods
        private void CopyValues(PathSettings other)
        {
            // A null destination is ignored without an error.
            if (other != null)
            {
                other.MaterialPaths.Clear();
                foreach (PathListItem item in this.MaterialPaths)
                {
                    // Items are added as their Clone results, not as the same objects.
                    other.MaterialPaths.Add((PathListItem)item.Clone());
                }

                other.ObjectPaths.Clear();
                foreach (PathListItem item in this.ObjectPaths)
                {
                    other.ObjectPaths.Add((PathListItem)item.Clone());
                }

                other.TexturePaths.Clear();
                foreach (PathListItem item in this.TexturePaths)
                {
                    other.TexturePaths.Add((PathListItem)item.Clone());
                }
            }
        }
        #endregion
    }
}
