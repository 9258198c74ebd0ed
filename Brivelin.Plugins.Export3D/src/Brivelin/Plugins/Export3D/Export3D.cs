/*
 * Adds one export command to the host menu for every file type of each qualifying scene-node
 * writer, and on a click writes the active 3D view's scene to a file. Initialize walks the IO
 * registry, builds an Export3DMenuEntry for each writer and file type, keeps them in a list and
 * subscribes _Export to each. _Export asks for a target file and then shows Export3DOptions. It
 * clones the nodes that pass the chosen filters, reduces the clones to one root and hands that
 * root to the entry's writer. Exceptions thrown while cloning or writing are logged and reported
 * in a message box instead of reaching the host.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.Plugins.Export3D.Collections;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.Plugins.Export3D
{
    /// <summary>
    /// Plug-in object the host creates; its menu entries exist only after the host calls
    /// Initialize.
    /// </summary>
    public class Export3D : IPlugIn
    {
        private readonly string m_description;
        private readonly string m_author;
        private readonly string m_name;
        private readonly string m_version;
        /// <summary>
        /// Holds every created menu entry, so the entries and their click subscriptions stay
        /// referenced for as long as the plug-in does.
        /// </summary>
        private readonly Export3DMenuEntryList m_pluginMenuEntries;

        public Export3D()
        {
            this.m_name = ResourceHelper.GetString("strPlugInName");
            this.m_description = ResourceHelper.GetString("strPlugInDescription");
            this.m_author = ResourceHelper.GetString("strPluginAuthor");
            this.m_version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            this.m_pluginMenuEntries = new Export3DMenuEntryList();
        }

        /// <summary>
        /// Each call registers menu entries again, because entries are added to the host and to the
        /// list without any check for earlier calls.
        /// </summary>
        public void Initialize(IPlugInHost plugInHost)
        {
            foreach (IORegister oregister1 in IOManager.IORegistry)
            {
                if (oregister1 != null)
                {
                    foreach (IWriter writer1 in oregister1.Writers)
                    {
                        // A writer qualifies only if it writes scene nodes and does not provide
                        // its own export menu entries.
                        if (((writer1 != null) && (writer1 is ISceneNodeWriter)) && !(writer1 is IExportMenuEntryProvider))
                        {
                            // Writers are offered when the running application's GUID is one of
                            // this fixed set; otherwise only the CYG object writer is offered.
                            if (!(Application.AppGuid.Equals(new Guid("{0D6461D1-B243-4F05-97AB-4FA4E710432D}")) ||
                                Application.AppGuid.Equals(new Guid("{5EBC77FE-B742-4761-8360-CC62FFA8B3A4}")) ||
                                Application.AppGuid.Equals(new Guid("{F7904D86-3DE8-490d-B177-C4D2900C210B}")) ||
                                Application.AppGuid.Equals(new Guid("{04BE5A2B-16D2-489d-A514-F3A2D7924A82}")) ||
                                Application.AppGuid.Equals(new Guid("{D1DB8FDF-F691-4f7a-9553-4E55A41CE383}")) ||
                                Application.AppGuid.Equals(new Guid("{DF09004C-5F0E-4455-83C7-812F73887D42}")) ||
                                Application.AppGuid.Equals(new Guid("{125B67E4-CB30-4a7e-A206-FDFD8187F7AB}")) ||
                                Application.AppGuid.Equals(new Guid("{14639C72-60DB-4fa9-AEDB-02A973804C7E}")) ||
                                Application.AppGuid.Equals(new Guid("{49876C73-2935-4653-9819-94CB9C1B4509}")) ||
                                Application.AppGuid.Equals(new Guid("{7CDBC750-5A24-43eb-9BCF-BA5E767119E1}")) ||
                                Application.AppGuid.Equals(new Guid("{1C65E4A9-E199-4E8A-9DB7-0F2057DF546D}")) ||
                                Application.AppGuid.Equals(new Guid("{4D1A0101-17A2-4fca-9119-4734EDBDA12D}"))) ||
                                (writer1 is Brivelin.CyVisu.Files.CYGObjectWriter))
                            {
                                // One entry per supported file type, so a writer that declares two
                                // file types gets two menu commands.
                                foreach (FileTypeDescription description in writer1.SupportedFileTypes)
                                {
                                    var menuEntry = new Export3DMenuEntry(this, plugInHost, writer1, description);
                                    // The handler is static, so every entry calls the same export
                                    // routine and passes itself as the sender.
                                    menuEntry.MenuEntryClick += _Export;

                                    this.m_pluginMenuEntries.Add(menuEntry);
                                }
                            }
                        }
                    }
                }
            }
        }

        public void Dispose()
        {
        }

        public string Description
        {
            get
            {
                return this.m_description;
            }
        }

        public string Author
        {
            get
            {
                return this.m_author;
            }
        }

        public string Name
        {
            get
            {
                return this.m_name;
            }
        }

        public string Version
        {
            get
            {
                return this.m_version;
            }
        }

        /// <summary>
        /// Recursively marks the node and all of its descendants as non-internal and unselected,
        /// and clears their non-visual chunks. It is applied only to clones, so the nodes in the
        /// scene keep these values.
        /// </summary>
        private static void _PlugNode(ISceneNode node)
        {
            if (node == null)
                return;
            node.IsInternal = false;
            node.Selected = false;
            node.NonVisualChunks.Clear();
            for (int index = 0; index < node.ChildCount; index++)
            {
                _PlugNode(node.GetChild(index));
            }
        }

        private static void _Export(Export3DMenuEntry sender, IView activeView)
        {
            // Only views whose view map is a ViewMap3D can be exported; for a null view or any
            // other map the click does nothing.
            var activeViewMap = activeView?.ViewMap as ViewMap3D;
            if (activeViewMap == null)
                return;

            bool bResult = false;
            // The dialog's selection option depends on this: it is true only when at least one
            // non-internal node is selected.
            foreach (ISceneNode node in activeViewMap.SceneGraph.Objects)
            {
                if (!node.IsInternal && node.Selected)
                {
                    bResult = true;
                    break;
                }
            }

            using (var fileDialog = new CySaveFileDialog(CyFileType.Both, sender.Writer, sender.Description))
            {
                if (fileDialog.ShowDialog() != DialogResult.OK) return;

                using (var dialog = new Export3DOptions())
                {
                    // Stored defaults are read first, and the values for this export are then
                    // assigned on top of them.
                    dialog.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(dialog, false));
                    dialog.FileName = fileDialog.ChosenFile;
                    dialog.For3DView = true;
                    dialog.Description = sender.Description;
                    dialog.Writer = sender.Writer;
                    dialog.HasSelection = bResult;
                    // The logical name defaults to the chosen file's name without its extension,
                    // for example "part" for a file chosen as "part.stl".
                    dialog.LogicalName = Path.GetFileNameWithoutExtension(fileDialog.ChosenFile);
                    if (dialog.ShowDialog() != DialogResult.OK) return;

                    try
                    {
                        var nodes = new SceneNodeList();
                        ISceneNode nodeToWrite = null;
                        try
                        {
                            foreach (ISceneNode item in activeViewMap.SceneGraph.Objects)
                            {
                                if (item is ICameraNode)
                                    continue;

                                // Internal nodes are skipped unless internals are exported, and
                                // internal lights are also skipped unless lights are exported. For
                                // example, an internal light with ExportInternals on and
                                // ExportLights off is skipped, while an internal non-light node
                                // with ExportInternals on is kept.
                                if (item.IsInternal && ((item is ILightNode && !dialog.ExportLights) || !dialog.ExportInternals))
                                    continue;

                                if (dialog.ExportSelected && !item.Selected)
                                    continue;

                                // Transforms are baked into the clone's geometry, so the written
                                // data keeps its placement without relying on node transforms.
                                var cloneNode = item.Clone(false, false);
                                cloneNode.ApplyTransformToGeometry();
                                _PlugNode(cloneNode);
                                nodes.Add(cloneNode);
                            }
                            // With nothing to write the method returns silently and shows no
                            // message.
                            if (nodes.Count <= 0)
                                return;
                            // Several clones are placed under a new group node so that the writer
                            // receives a single root.
                            if (nodes.Count > 1)
                            {
                                nodeToWrite = SceneManager.CreateGroupNode();
                                foreach (ISceneNode item in nodes)
                                {
                                    nodeToWrite.AddChild(item);
                                }
                            }
                            else
                            {
                                nodeToWrite = nodes[0];
                                // Descends through chains of single children and stops at the
                                // first node with zero or several children. For a clone A with one
                                // child B that has three children, B becomes the root that is
                                // named and written.
                                while (nodeToWrite.ChildCount == 1)
                                    nodeToWrite = nodeToWrite.GetChild(0);
                            }

                            // The logical name is set on the final root, which can be a node
                            // inside the clone tree rather than the clone itself.
                            nodeToWrite.Name = dialog.LogicalName;

                            if (dialog.CombineMaterials)
                            {
                                nodeToWrite.WeldMaterials();
                            }
                            if (dialog.CombineObjects)
                            {
                                nodeToWrite.WeldGeometry();
                            }

                            bool bSuccess = false;
                            // A writer that is not a scene-node writer, or a Write call that
                            // returns false, ends in this exception. The catch below turns it into
                            // a logged error and a failure message.
                            var writer = dialog.Writer as ISceneNodeWriter;
                            if (writer != null)
                            {
                                bSuccess = writer.Write(nodeToWrite, dialog.FileName);
                            }
                            if (!bSuccess)
                            {
                                throw new BaseInvalidOperationException("'ISceneNodeWriter.Write' failed.");
                            }
                        }
                        finally
                        {
                            // Disposes the single cloned root with its children, or the group
                            // holding the clones. When
                            // nothing was chosen to write, clones already in the list are not
                            // disposed here.
                            if (nodeToWrite != null)
                                SceneManager.DisposeSceneNode(nodes.Count == 1 ? nodes[0] : nodeToWrite);
                        }
                    }
                    catch (Exception exception)
                    {
                        Logging.Log(null, exception);
                        MessageBox.Show(ResourceHelper.GetString("strExportErrorFailure"), ResourceHelper.GetString("strExportErrorTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }
    }
}
