/*
 * Shows every open document as a tree of buildings, stories, foils, apartments and views. It can
 * also show the document group's foils with their objects and black-box data, and the scene
 * manager's materials, textures and scene nodes. The checkboxes are copied into the option fields
 * only on load and on Refresh, and UpdateTree reads only those fields, so the tree always reflects
 * the last applied settings. Any change made in the meantime turns the Refresh button red. Context
 * menu and double-click actions act on the BaseObject tagged to the first selected node.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyAEC;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.Diagnostics
{
    public partial class DocBrowser : CyBaseChild
    {
        /// <summary>
        /// Applied options. UpdateTree and OutputSceneNode read these fields rather than the
        /// checkboxes, so a checkbox change has no effect until btnRefresh_Click copies it here.
        /// </summary>
        private bool m_showInternals= true;
        private bool m_sceneMan = false;
        private bool m_texts = false;
        private bool m_mats = false;
        
        public DocBrowser() : this(null) { }
        /// <summary>
        /// Passes the parent form and true to the base child-window constructor before the designer
        /// builds the controls.
        /// </summary>
        public DocBrowser(Form mdiParent) : base(mdiParent, true)
        {
            InitializeComponent();
        }

        /// <summary>
        /// The components container holds the context menu, so disposing it here also frees the
        /// menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Pushes the stored options into the checkboxes and then builds the tree. Any value that
        /// differs from the designer default raises that checkbox's CheckedChanged handler, which
        /// turns Refresh red.
        /// </summary>
        private void DocBrowser_Load(object sender, EventArgs e)
        {
            this.chkShowInternals.Checked = m_showInternals;
            this.chkSceneManager.Checked = m_sceneMan;
            this.chkMaterials.Checked = m_mats;
            this.chkTextures.Checked = m_texts;
            // Sets the enabling directly, because chkSceneManager_CheckedChanged does not run when
            // its Checked value is already false.
            chkMaterials.Enabled = chkSceneManager.Checked;
            chkTextures.Enabled = chkSceneManager.Checked;
            UpdateTree();
        }

        /// <summary>
        /// Attaches the context menu only when the first selected node is tagged with a BaseObject.
        /// Nodes tagged with byte arrays, black-box lists or chunks get no menu.
        /// </summary>
        private void tree_AfterSelect(object sender, SelectEventArgs e)
        {
            BaseObject obj = null;
            if (docTree.SelectedNodes != null && docTree.SelectedNodes.Count > 0)
                obj = docTree.SelectedNodes[0].Tag as BaseObject;

            if (obj == null)
            {
                docTree.ContextMenuStrip = null;
            }
            else
            {
                docTree.ContextMenuStrip = contextMenu;
            }
        }

        private void docTree_DoubleClick(object sender, EventArgs e)
        {
            // Double-click reuses the properties action, so a node whose Tag is not a BaseObject
            // does nothing.
            this.MenuItemProperties_Click(sender, e);
        }

        private void MenuItemSelect_Click(object sender, EventArgs e)
        {
            BaseObject obj = null;
            if (docTree.SelectedNodes != null && docTree.SelectedNodes.Count > 0)
                obj = docTree.SelectedNodes[0].Tag as BaseObject;
            if (obj == null)
                return;

            // Selects the object through the document it belongs to, not through the active
            // document.
            obj.Document.SelectObject(obj, true);
        }

        private void MenuItemRemove_Click(object sender, EventArgs e)
        {
            BaseObject obj = null;
            if (docTree.SelectedNodes != null && docTree.SelectedNodes.Count > 0)
                obj = docTree.SelectedNodes[0].Tag as BaseObject;
            if (obj == null)
                return;

            // Removes the object with undo mode MUndo. The tree is not rebuilt, so the removed
            // node stays visible until Refresh, and the red button signals that the tree is stale.
            obj.Document.Remove(obj, Document.UndoMode.MUndo);

            this.btnRefresh.ForeColor = Color.Red;
        }

        private void MenuItemProperties_Click(object sender, EventArgs e)
        {
            BaseObject obj = null;
            if (docTree.SelectedNodes != null && docTree.SelectedNodes.Count > 0)
                obj = docTree.SelectedNodes[0].Tag as BaseObject;
            if (obj == null)
                return;

            // Opens the object's own property dialog, owned by the application's MDI window.
            obj.ShowDialog(Brivelin.CyCore.Application.MDIWindow);
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // Resets the stale marker, commits all four checkboxes, and only then rebuilds, so
            // UpdateTree sees the new options.
            this.btnRefresh.ForeColor = Color.Black;
            m_showInternals = this.chkShowInternals.Checked;
            m_sceneMan = this.chkSceneManager.Checked;
            m_mats = this.chkMaterials.Checked;
            m_texts = this.chkTextures.Checked;
            UpdateTree();
        }

        private void RefreshNeeded(object sender, EventArgs e)
        {
            // Shared CheckedChanged handler for the internals and materials boxes. It only marks
            // the tree stale and never rebuilds it.
            this.btnRefresh.ForeColor = Color.Red;
        }

        private void chkSceneManager_CheckedChanged(object sender, EventArgs e)
        {
            this.btnRefresh.ForeColor = Color.Red;
            // Materials and textures are usable only with the scene manager, and DocBrowser_Load
            // enables them from the scene manager box as well.
            chkMaterials.Enabled = chkSceneManager.Checked;
            chkTextures.Enabled = chkSceneManager.Checked;
        }

        private void chkTextures_CheckedChanged(object sender, EventArgs e)
        {
            // Does the same as RefreshNeeded, through a separate handler.
            this.btnRefresh.ForeColor = Color.Red;
        }

        /// <summary>
        /// Clears the black-box data of the active document only. For each foil in the document
        /// group it empties every object's property black box and the foil's chunk black box, and
        /// then it empties the document's data black box. The lists are emptied in place, so the
        /// rebuilt tree still shows their nodes, now with 0 elements. The rebuild uses the applied
        /// options, not the current checkboxes.
        /// </summary>
        private void btnRemoveAll_Click(object sender, EventArgs e)
        {
            Document doc = Brivelin.CyCore.Application.ActiveDocument;
            if (doc == null)
            {
                MessageBox.Show("No active document!", "Fatal Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Placeholder {1} is the newline and appears twice, which leaves a blank line before
            // the question.
            string txt = string.Format("This will remove all black-boxed properties and objects from the currently active document {0}." +
                "{1}{1}Do you want to continue?",
                doc.DocumentName, Environment.NewLine);
            // Only OK proceeds. Cancel or closing the box returns without changing anything.
            if (DialogResult.OK != MessageBox.Show(txt, "Warning!", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                return;

            foreach (BFoil fl in doc.DocumentGroup.BaseObjectList)
            {
                foreach (BaseObject obj in fl.BaseObjectList)
                {
                    System.Collections.ArrayList props = obj.Properties.PropertiesBlackBox;
                    if (props != null)
                        props.Clear();
                }
                FileChunkList lst = fl.ObjectBlackBox;
                if (lst != null)
                    lst.Clear();
            }
            var lst2 = doc.DataObjects.DataBlackBox;
            if (lst2 != null)
                lst2.Clear();

            UpdateTree();
        }

        /// <summary>
        /// Rebuilds the whole tree from scratch after clearing it, so expansion state is lost
        /// except for the active document's node. The finally block restores the cursor even when
        /// building throws.
        /// </summary>
        private void UpdateTree()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                docTree.Nodes.Clear();
                foreach (Document doc in Brivelin.CyCore.Application.DocList)
                {
                    // Each child key is the parent key plus ":" and a GUID, for example
                    // "docGuid:bldGuid:storyGuid". The same object reached through different
                    // parents therefore gets distinct keys.
                    UltraTreeNode docNode = docTree.Nodes.Add(doc.DocumentGuid.ToString(), doc.DocumentName);
                    docNode.Tag = doc;

                    // Arch and views

                    var env = AECManager.GetEnvironment(doc);
                    // Documents without an environment get no building branch, but the Views
                    // branch below is still added.
                    if (env != null)
                    {
                        foreach (BBuilding bld1 in env.Buildings)
                        {
                            UltraTreeNode bld1Node = docNode.Nodes.Add(docNode.Key + ":" + bld1.ObjectGuid, bld1.Props.ObjectName);
                            bld1Node.Tag = bld1;
                            foreach (BStory st in bld1.Stories)
                            {
                                UltraTreeNode stNode = bld1Node.Nodes.Add(bld1Node.Key + ":" + st.ObjectGuid, st.Props.ObjectName);
                                stNode.Tag = st;
                                foreach (BFoil fl in st.Foils.BaseObjectList)
                                {
                                    UltraTreeNode flNode = stNode.Nodes.Add(stNode.Key + ":" + fl.ObjectGuid, fl.Name);
                                    flNode.Tag = fl;
                                }
                            }
                            foreach (BApartment apt1 in bld1.Apartments)
                            {
                                UltraTreeNode apt1Node = bld1Node.Nodes.Add(docNode.Key + ":" + apt1.ObjectGuid, apt1.Props.ObjectName);
                                apt1Node.Tag = apt1;
                            }
                        }
                    }
                    // Fixed sub-branches use ", Views", ", Foils", ", Objects", ", Props" or ",
                    // Chunks" after the parent key, which keeps their keys apart from the
                    // GUID-based child keys.
                    UltraTreeNode viewsNode = docNode.Nodes.Add(docNode.Key + ", " + "Views", ResourceHelper.GetString("strViews"));
                    viewsNode.Tag = doc.Views;
                    foreach (IView view1 in doc.Views)
                    {
                        string txt = string.Format("{0} ({1})", view1.ViewName, view1.GetType().Name);
                        UltraTreeNode viewNode = viewsNode.Nodes.Add(viewsNode.Key + ":" + view1.ViewGuid, txt);
                        viewNode.Tag = view1;
                    }

                    // The internals branch lists the document group's foils, as opposed to the
                    // per-story foils listed above.
                    if (m_showInternals)
                    {
                        // Foils and objects

                        UltraTreeNode gNode = docNode.Nodes.Add(docNode.Key + ", " + "Foils", ResourceHelper.GetString("strDocumentGroup"));
                        gNode.Tag = doc.DocumentGroup;
                        foreach (BFoil fl in doc.DocumentGroup.BaseObjectList)
                        {
                            string txt = string.Format("{0} ({1})", fl.NameExtended, fl.GetType().Name);
                            UltraTreeNode flNode = gNode.Nodes.Add(gNode.Key + ":" + fl.ObjectGuid, txt);
                            // Foils that are not selectable are drawn light gray.
                            if (fl.IsSelectable)
                                flNode.Override.NodeAppearance.ForeColor = Color.Black;
                            else
                                flNode.Override.NodeAppearance.ForeColor = Color.LightGray;
                            flNode.Tag = fl;

                            // The label carries the object count, for example "Objects (12)".
                            UltraTreeNode objsNode = flNode.Nodes.Add(flNode.Key + ", " + "Objects", "Objects (" + fl.BaseObjectList.Count + ")" );
                            objsNode.Tag = fl.BaseObjectList;
                            foreach (BaseObject obj in fl.BaseObjectList)
                            {
                                txt = string.Format("{0} ({1})", obj.GetType().Name, obj.ObjectGuid);
                                UltraTreeNode objNode = objsNode.Nodes.Add(objsNode.Key + ":" + obj.ObjectGuid, txt);
                                // Objects that are currently selected are drawn red.
                                if (obj.IsSelected)
                                    objNode.Override.NodeAppearance.ForeColor = Color.Red;
                                else
                                    objNode.Override.NodeAppearance.ForeColor = Color.Black;
                                objNode.Tag = obj;

                                // Nodes blackbox
                                System.Collections.ArrayList blackbox = obj.Properties.PropertiesBlackBox;
                                // The branch appears only when the object has a property black
                                // box. Each entry gets a node labelled with its byte length, and
                                // the running index j keeps the keys "Props0", "Props1" and so on
                                // distinct.
                                if (blackbox != null)
                                {
                                    UltraTreeNode bbxNode = objNode.Nodes.Add(objNode.Key + ", Props", 
                                        string.Format("PropertiesBlackBox ({0} Elements)",blackbox.Count));
                                    bbxNode.Tag = blackbox;
                                    int j = 0;
                                    foreach (byte[] bytes in blackbox)
                                    {
                                        txt = string.Format("Unknown properties ({0} Bytes)", bytes.Length);
                                        UltraTreeNode bbxByteNode = bbxNode.Nodes.Add(bbxNode.Key + ":Props" + j, txt);
                                        bbxByteNode.Tag = bytes;
                                        j++;
                                    }
                                }
                            }

                            // Foil blackbox
                            FileChunkList objBlackBox = fl.ObjectBlackBox;
                            if (objBlackBox != null)
                            {
                                UltraTreeNode objBbxNode = flNode.Nodes.Add(flNode.Key + ", Chunks", 
                                    string.Format("ObjectBlackBox ({0} Elements)", objBlackBox.Count));
                                objBbxNode.Tag = objBlackBox;
                                int j = 0;
                                foreach (FileChunk cnk in objBlackBox)
                                {
                                    // Reads the start of each chunk as a string and an Int32,
                                    // shown as name and byte count, and then closes the chunk
                                    // before moving on. An exception here leaves UpdateTree, with
                                    // the cursor still reset by finally.
                                    BinaryReader rdr = cnk.OpenRead();
                                    string cnkName = rdr.ReadString();
                                    int cnkSize = rdr.ReadInt32();
                                    cnk.Close();

                                    txt = string.Format("{0} ({1} Bytes)", cnkName, cnkSize);
                                    UltraTreeNode objBbxCnkNode = objBbxNode.Nodes.Add(objBbxNode.Key + ":Chunk" + j, txt);
                                    objBbxCnkNode.Tag = cnk;
                                    j++;
                                }
                            }
                        }
                    }

                    // Expand Active document
                    if (doc == Brivelin.CyCore.Application.ActiveDocument)
                        docNode.Expanded = true;
                }

                // The scene manager branch is global, so it is added once at the root rather than
                // per document.
                if (m_sceneMan)
                {
                    // SceneManager

                    UltraTreeNode smNode = docTree.Nodes.Add("SceneManager", "SceneManager");
                    smNode.Tag = null;

                    // Scene manager material
                    UltraTreeNode matsNode = smNode.Nodes.Add("SceneManager.Materials", "Materials");
                    IMaterialList lst = SceneManager.GetMaterials(false);
                    matsNode.Tag = lst;

                    MaterialUsageInfoCollection mats = null;
                    // Usage lookup runs only when both Internals and Materials are applied.
                    // Materials alone lists the materials without their users.
                    if (m_showInternals && m_mats)
                    {
                        mats = new MaterialUsageInfoCollection(lst);
                        mats.FindUsers();
                    }

                    foreach (IMaterial mat in lst)
                    {
                        UltraTreeNode matNode = matsNode.Nodes.Add(mat.GUID.ToString(), OutputMaterial(mat));
                        matNode.Tag = mat;

                        if (mats != null)
                        {
                            // When no usage info exists for the GUID, the material gets no user
                            // nodes and keeps its default colour.
                            MaterialUsageInfo info = mats[mat.GUID];
                            if (info != null)
                            {
                                int j = 0;
                                foreach (MaterialUsageInfoEntry entr in info.Users)
                                {
                                    string txt;
                                    // A user is either a base object, drawn green and labelled
                                    // with type and GUID, or a property set, labelled with type
                                    // and name. Property sets are drawn gray when
                                    // DefaultBasePropertiess is set and blue otherwise.
                                    if (entr.UsingBaseObject != null)
                                        txt = string.Format("{0} ({1})", entr.UsingBaseObject.GetType().Name, entr.UsingBaseObject.ObjectGuid);
                                    else
                                        txt = string.Format("{0} ({1})", entr.UsingBaseProperties.GetType().Name, entr.UsingBaseProperties.ObjectName);
                                    UltraTreeNode usrNode = matNode.Nodes.Add(matNode.Key + ":User" + j, txt);
                                    if (entr.UsingBaseObject != null)
                                        usrNode.Override.NodeAppearance.ForeColor = Color.Green;
                                    else
                                        usrNode.Override.NodeAppearance.ForeColor = entr.DefaultBasePropertiess ? Color.Gray : Color.Blue;
                                    usrNode.Tag = entr;

                                    j++;
                                }
                                // Materials with usage info but an empty user list are drawn red,
                                // marking them as unused.
                                if (info.Users.Count == 0)
                                    matNode.Override.NodeAppearance.ForeColor = Color.Red;
                            }
                        }
                    }

                    // Scene manager textures

                    UltraTreeNode texsNode = smNode.Nodes.Add("SceneManager.Textures", "Textures");
                    ITextureList texs = SceneManager.GetTextures();
                    texsNode.Tag = texs;
                    TextureUsageInfoCollection textureUsage = null;
                    // Texture usage, like material usage, needs both Internals and Textures
                    // applied.
                    if (m_showInternals && m_texts)
                    {
                        textureUsage = new TextureUsageInfoCollection(texs);
                        textureUsage.FindUsers();
                    }

                    foreach (ITexture tex in texs)
                    {
                        string txt = string.Format("{0} ({1})", tex.Name, tex.GUID);
                        // Any exception while adding or annotating one texture is swallowed, so
                        // the remaining textures are still listed.
                        try
                        {
                            UltraTreeNode texNode = texsNode.Nodes.Add(tex.GUID.ToString(), txt);
                            texNode.Tag = tex;

                            if (textureUsage != null)
                            {
                                TextureUsageInfo info = textureUsage[tex.GUID];
                                // This continue sits inside the try and moves on to the next
                                // texture, leaving this one without user nodes or red colouring.
                                if (info == null)
                                    continue;

                                int j = 0;
                                foreach (IMaterial mat in info.Users)
                                {
                                    UltraTreeNode usrNode = texNode.Nodes.Add(texNode.Key + ":User" + j, OutputMaterial(mat));
                                    usrNode.Tag = mat;

                                    j++;
                                }
                                // Textures with usage info but no using material are drawn red.
                                if (info.Users.Count == 0)
                                    texNode.Override.NodeAppearance.ForeColor = Color.Red;
                            }

                        }
                        catch
                        {
                        }
                    }

                    // Scene manager objects
                    UltraTreeNode objsNode = smNode.Nodes.Add("SceneManager.Objects", "Objects");
                    // Only root scene nodes are handled here; OutputSceneNode reaches the children
                    // recursively.
                    ISceneNodeList nodeLst = SceneManager.GetSceneNodes(false);
                    objsNode.Tag = nodeLst;

                    // Internal root nodes go under this child, and all other roots go directly
                    // under Objects.
                    UltraTreeNode interNode = objsNode.Nodes.Add("InternalObjects", "Internal Objects");
                    foreach (ISceneNode scn in nodeLst)
                    {
                        if (scn.Parent != null)
                            continue;

                        string txt = scn.Name;
                        // A root with an empty or null name is shown as "No Name".
                        if (string.IsNullOrEmpty(txt))
                            txt = "No Name";
                        // Appends the type and document name of the first document whose GUID
                        // lookup finds a BaseObject, giving for example "Roof (BRoof,Plan)". Nodes
                        // with no match keep the plain name.
                        foreach (Document doc in Brivelin.CyCore.Application.DocList)
                        {
                            BaseObject obj = (BaseObject)doc.FindBaseObjectByGuid(scn.GUID);
                            if (obj != null)
                            {
                                txt = string.Format("{0} ({1},{2})", txt, obj.GetType().Name, doc.DocumentName);
                                break;
                            }
                        }

                        OutputSceneNode(scn, scn.IsInternal ? interNode : objsNode, txt);
                    }
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Adds one scene node as "text (guid) (type)" under the given parent and then recurses
        /// into its children. Keys are fresh random GUIDs, so repeated scene nodes never clash with
        /// each other or with the path-style keys.
        /// </summary>
        private void OutputSceneNode(ISceneNode nde, UltraTreeNode node, string txt)
        {
            txt = string.Format("{0} ({1}) ({2})", txt, nde.GUID, nde.GetType().Name);
            UltraTreeNode nodeNode = node.Nodes.Add(Guid.NewGuid().ToString(), txt);
            nodeNode.Tag = nde;

            // The material child appears only when the node has a material and both Internals and
            // Materials are applied.
            if (nde.Material != null && m_showInternals && m_mats)
            {
                UltraTreeNode matNode = nodeNode.Nodes.Add(Guid.NewGuid().ToString(), "Material: " + OutputMaterial(nde.Material));
                matNode.Tag = nde.Material;
                matNode.Override.NodeAppearance.ForeColor = Color.Green;
            }

            // Children are labelled with their own Name only, without the document lookup or the
            // "No Name" fallback used for roots. Null children are skipped.
            for (int i = 0; i < nde.ChildCount; i++)
            {
                ISceneNode scn = nde.GetChild(i);
                if (scn != null)
                    OutputSceneNode(scn, nodeNode, scn.Name);
            }
        }

        /// <summary>
        /// Formats a material as "name (guid, base texture, normal map)". An empty name becomes
        /// "NoName", and missing maps read "NO BaseTexture" and "NO NormalMap", giving for example
        /// "Brick (guid, brick, NO NormalMap)".
        /// </summary>
        private static string OutputMaterial(IMaterial mat)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(
                    mat.Name.Length == 0 ? "NoName" : mat.Name);
            builder.Append(" (");
            builder.Append(mat.GUID.ToString());
            builder.Append(", ");
            if (mat.HasTexture)
                builder.Append(mat.BaseTexture.Name);
            else
                builder.Append("NO BaseTexture");
            builder.Append(", ");
            if (mat.HasNormalMap)
                builder.Append(mat.NormalMap.Name);
            else
                builder.Append("NO NormalMap");
            builder.Append(")");

            return builder.ToString();
        }
    }
}
