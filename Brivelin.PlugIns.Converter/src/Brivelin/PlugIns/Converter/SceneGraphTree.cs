/*
 * Shows the scene objects of a preview in a checkable tree above a property grid, and keeps the
 * tree selection and the scene-node selection in step. Assigning a non-null VisuPreview outside
 * BeginInit/EndInit builds the tree and creates an ObjectPropertyBag for the grid. BuildSceneTree
 * and BuildSubNodes store every listed node in nodelist as a TreeNode followed by its scene node,
 * and both selection directions scan that list in steps of two. Tree events fill elements, and
 * SelectionFromTree turns them into selectedNodes and raises SelectionChanged. SelectNodes works
 * the other way and only highlights the tree. Check boxes drive visibility, and double-clicks open
 * material or light dialogs.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.Preview;

using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Graphics3D;

using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;

using App.Dialogs;

namespace Brivelin.PlugIns.Converter
{
	public class SceneGraphTree : System.Windows.Forms.UserControl, System.ComponentModel.ISupportInitialize
	{


		#region "constructors/destructors"

		public SceneGraphTree()
		{
			// This call is required by the Windows.Forms Designer.
			
			this.preview_is_initialising=false;
			InitializeComponent();
			
		}

		/// <summary>
		/// Only the designer container is disposed here; the preview and the property bag assigned
		/// from outside are left alone.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
		
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
			
		}

		#endregion "constructors/destructors"

		#region "events/delegates"

		/// <summary>
		/// Raised by propertyObjProps_PropertyValueChanged after a grid edit leaves the property
		/// bag dirty, with the grid's sender as argument.
		/// </summary>
		public event ObjectChangedEvent ObjectChanged;
		public delegate void ObjectChangedEvent (object sender);

		/// <summary>
		/// Handlers receive the selectedNodes instance itself, which the next SelectionFromTree
		/// call clears and refills.
		/// </summary>
		public event SelectionChangedFunc SelectionChanged;
		public delegate void SelectionChangedFunc (ISceneNodeList nodes);
		#endregion "events/delegates"

		#region "public members"

    /// <summary>
    /// Read when VisuPreview creates the property bag, so it must be set before the preview is
    /// assigned.
    /// </summary>
    public string Filename
    {
      get {return filename;}
      set {filename = value;}
    }
      
		public BrivelinPreview VisuPreview
		{
      
		  get { return the_visu_preview;}
			set
			{
				the_visu_preview = value;
				// While BeginInit is in effect, the preview is only stored; nothing is built until
				// it is assigned again after EndInit.
				if(( !this.preview_is_initialising) && (value !=null))
				{
					BuildSceneTree();
					this.temp_objprops = new ObjectPropertyBag(this.the_visu_preview,this.filename);
					this.temp_objprops.ObjectNameChanged += new ObjectPropertyBag.ChangeHandler(this.ObjectNameChanged);
					this.temp_objprops.ObjectChanged     += new ObjectPropertyBag.ChangeHandler(this.ObjectHasChanged);

					// The grid shows the bag only when it reports a positive file size, otherwise
					// it stays empty.
					if( this.temp_objprops.FileSize > 0 )
						this.propertyObjProps.SelectedObject = this.temp_objprops;
					else
						this.propertyObjProps.SelectedObject = null;

        }
				else
				{
          // A null preview empties the tree and the pair list but leaves the property bag and the
          // grid as they were.
          sceneTree.Nodes.Clear();
          nodelist.Clear();
        }
			}		
		}
		internal ObjectPropertyBag Model
		{
		  get
		  {
			return temp_objprops;
		  }		  
		  // Assigning only replaces the field; the grid's SelectedObject and the handlers wired in
		  // VisuPreview stay on the previous bag.
		  set
		  {
		  	temp_objprops = value;
		  }
		}

		public ISceneNodeList SelectedNodes
		{
			get {return selectedNodes;}
		}
		
		#endregion "public members"

		#region "ISupportInitialize"

		/// <summary>
		/// Used by the designer so that the preview set during initialisation does not trigger a
		/// tree build.
		/// </summary>
		public void BeginInit()
		{
			this.preview_is_initialising = true;
		}

		public void EndInit()
		{
			this.preview_is_initialising = false;
		}

		#endregion "ISupportInitialize"

		#region "private member functions"

		/// <summary>
		/// Called by the property bag when an object is renamed; the whole tree is rebuilt, which
		/// creates new TreeNodes and resets every check box to checked.
		/// </summary>
		private void ObjectNameChanged(object prop)
		{
			// update the scene-tree
			BuildSceneTree();
		}

		#region "the designer code"

		#region "designer initialisation"

		private IContainer components;
		private BrivelinPreview the_visu_preview;
		private bool preview_is_initialising;
		private ImageList imageList;
    /// <summary>
    /// True while the tree is being built or a check change is being propagated, so that
    /// sceneTree_AfterCheck ignores the Checked assignments made meanwhile.
    /// </summary>
    private bool needs_update;
		private Panel panelBottom;
		private PropertyGrid propertyObjProps;
		private Splitter splitter;
		private Panel panelTop;
		private ToolTip toolTip;
		private TreeView sceneTree;
    private string filename;
		/// <summary>
		/// Created by the VisuPreview setter; the label-edit handler and the grid's change handler
		/// go through it.
		/// </summary>
		private ObjectPropertyBag temp_objprops;

		/// <summary>
		/// The image list provides the node icons: group nodes use index 0, lights 1 and geometry
		/// 3.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SceneGraphTree));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.panelBottom = new System.Windows.Forms.Panel();
			this.propertyObjProps = new System.Windows.Forms.PropertyGrid();
			this.splitter = new System.Windows.Forms.Splitter();
			this.panelTop = new System.Windows.Forms.Panel();
			this.sceneTree = new System.Windows.Forms.TreeView();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.panelBottom.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			this.imageList.Images.SetKeyName(3, "");
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.propertyObjProps);
			resources.ApplyResources(this.panelBottom, "panelBottom");
			this.panelBottom.Name = "panelBottom";
			// 
			// propertyObjProps
			// 
			resources.ApplyResources(this.propertyObjProps, "propertyObjProps");
			this.propertyObjProps.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyObjProps.Name = "propertyObjProps";
			this.propertyObjProps.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyObjProps_PropertyValueChanged);
			// 
			// splitter
			// 
			resources.ApplyResources(this.splitter, "splitter");
			this.splitter.Name = "splitter";
			this.splitter.TabStop = false;
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.sceneTree);
			resources.ApplyResources(this.panelTop, "panelTop");
			this.panelTop.Name = "panelTop";
			// 
			// sceneTree
			// 
			this.sceneTree.CheckBoxes = true;
			resources.ApplyResources(this.sceneTree, "sceneTree");
			this.sceneTree.ImageList = this.imageList;
			this.sceneTree.ItemHeight = 16;
			this.sceneTree.Name = "sceneTree";
			this.toolTip.SetToolTip(this.sceneTree, resources.GetString("sceneTree.ToolTip"));
			this.sceneTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.sceneTree_AfterCheck);
			this.sceneTree.DoubleClick += new System.EventHandler(this.sceneTree_DoubleClick);
			this.sceneTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.sceneTree_AfterLabelEdit);
			this.sceneTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.sceneTree_AfterSelect);
			this.sceneTree.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.sceneTree_KeyPress);
			this.sceneTree.Click += new System.EventHandler(this.sceneTree_Click);
			// 
			// SceneGraphTree
			// 
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.splitter);
			this.Controls.Add(this.panelBottom);
			this.Name = "SceneGraphTree";
			resources.ApplyResources(this, "$this");
			this.panelBottom.ResumeLayout(false);
			this.panelTop.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion "designer initialisation"

		// Returns the relative index for the node type 
		private System.Type GetNodeType(ISceneNode cm_node)
		{
		
			// The tests run in this order, so a node implementing several of these interfaces is
			// reported by the first match, with geometry winning over light and group.
			if (cm_node is IGeometryNode)
			{
				return typeof(IGeometryNode);
			}

			if (cm_node is ILightNode)
			{
				return typeof(ILightNode);
			}

			if (cm_node is IGroupNode)
			{
				return typeof(IGroupNode);
			}
			
			return typeof(ISceneNode);

		}

		/// <summary>
		/// Depth-first recursion that adds every non-internal child of current_node under anchestor
		/// and records each one in nodelist.
		/// </summary>
		private void BuildSubNodes(ISceneNode current_node,TreeNode anchestor)
		{

			if (current_node == null)
			{
				return;
			}

			for (int no = 0;no < current_node.ChildCount;no++)
			{

				ISceneNode temp_node = current_node.GetChild(no);
	
				if (temp_node != null &&  temp_node.IsInternal == false)
				{
	
          // The text starts from the parent's name, so an unnamed child 2 under "Car" is shown as
          // "(Sub # 2)Car".
          string node_text = current_node.Name;
					if (temp_node.Name == null  || temp_node.Name == string.Empty)
					{	
						node_text = "(Sub # " + no.ToString() + ")" + node_text;
					}
					else
					{
						node_text = temp_node.Name;
					}
	
					TreeNode subnode = anchestor.Nodes.Add(node_text);
					// Nodes are created checked; during a build needs_update is already true, so
					// the AfterCheck these assignments raise is ignored.
					subnode.Checked = true;
	
					if (GetNodeType(temp_node) == typeof(ILightNode))
					{
						subnode.ImageIndex		= 1;
						subnode.SelectedImageIndex= 1;
						subnode.Tag = temp_node;
					}
					else if (GetNodeType(temp_node) == typeof(IGeometryNode))
					{
						subnode.ImageIndex= 3;
						subnode.SelectedImageIndex= 3;
						subnode.Tag = temp_node;
						
						string material_name = ResourceHelper.GetString("strMaterial") + temp_node.Material.Name;
						if (material_name == string.Empty)
						{
							material_name = ResourceHelper.GetString("strMaterial") + no.ToString();
						}

						// The material gets its own child node tagged with the material, which
						// AfterSelect and the double-click handler recognise; it is not put into
						// nodelist.
						TreeNode mat_subnode = subnode.Nodes.Add(material_name);
						mat_subnode.Checked = true;
						mat_subnode.Tag = temp_node.Material;
					}
					else if (GetNodeType(temp_node) == typeof(IGroupNode))
					{
						subnode.ImageIndex= 0;
						subnode.SelectedImageIndex= 0;
						subnode.Tag = temp_node;
					}
					else
					{
						// Other node kinds get no icon and no Tag, so check changes and
						// double-clicks on them do nothing, though they still enter nodelist.
						subnode.ImageIndex= -1;
						subnode.SelectedImageIndex= -1;
					}

					// Tree node first, scene node second: the even/odd layout that
					// SelectionFromTree and SelectNodes rely on.
					this.nodelist.Add(subnode);
					this.nodelist.Add(temp_node);

					current_node.GetChild(no).Selectable = true;
					this.tempstringcollection = new StringCollection();

					// Children are appended under the new tree node, including below a geometry
					// node's material child.
					BuildSubNodes(temp_node,subnode);
				}
			}
		}

		// Fills the tree with the objects of the preview scene and their sub nodes.
		public void BuildSceneTree()
		{

			// Suppresses sceneTree_AfterCheck while all nodes are created checked; it is reset
			// once the tree is complete.
			needs_update = true;
			sceneTree.LabelEdit = true;

			sceneTree.Nodes.Clear();
			this.nodelist.Clear();

			TreeNode root_node = sceneTree.Nodes.Add("Objects");
			root_node.Checked = true;

			// Needs the_visu_preview to be set; it is read on every pass.
			for (int no = 0;no<this.the_visu_preview.Scene.Objects.Count;no++)
			{
				// Null and internal objects are skipped, and the index no keeps counting them, so
				// object 4 without a name is shown as "(Object # 4)" even if earlier objects were
				// skipped.
				if (this.the_visu_preview.Scene.Objects[no] !=null && this.the_visu_preview.Scene.Objects[no].IsInternal ==false)
				{


          
					string node_text=string.Empty;
					try
					{
					  
            if (this.the_visu_preview.Scene.Objects[no] == null) 
            {
              node_text = "(Empty Object)";
            }
            else
            {
              node_text = this.the_visu_preview.Scene.Objects[no].Name;            
            }
					  
						if (node_text == string.Empty)
						{	
							node_text = "(Object # " + no.ToString() + ")";
						}
					}
					catch (Exception vre)
					{
						// If reading the name throws, the node is still added with the text set so
						// far, possibly empty.
						Brivelin.PrilaZo.Logging.Log(this,"BuildSceneTree",vre.Message,LoggingType.Exception);

					}
					TreeNode topnode;
					lock(root_node.Nodes)
					{
					         	topnode = root_node.Nodes.Add(node_text);
					}
                      topnode.Checked = true;

	
                      if (GetNodeType(this.the_visu_preview.Scene.Objects[no]) == typeof(ILightNode))
                      {
                        topnode.ImageIndex		= 1;
                        topnode.SelectedImageIndex= 1;
                        topnode.Tag = this.the_visu_preview.Scene.Objects[no];
                      }
                      else if (GetNodeType(this.the_visu_preview.Scene.Objects[no]) == typeof(IGeometryNode))
                      {
                        topnode.ImageIndex		= 3;
                        topnode.SelectedImageIndex= 3;
                        topnode.Tag = this.the_visu_preview.Scene.Objects[no];
                        
                        // Top-level material nodes show the bare material name, fall back to the
                        // resource prefix plus the object index, and are created unchecked.
                        string material_name = this.the_visu_preview.Scene.Objects[no].Material.Name;

                        if (material_name == string.Empty)
                        {
                          material_name = ResourceHelper.GetString("strMaterial") + no.ToString();
                        }

                        TreeNode materialsubnode = topnode.Nodes.Add(material_name);
                        materialsubnode.Tag = (this.the_visu_preview.Scene.Objects[no].Material);
                      }
                      else if (GetNodeType(this.the_visu_preview.Scene.Objects[no]) == typeof(IGroupNode))
                      {
                        topnode.ImageIndex		= 0;
                        topnode.SelectedImageIndex= 0;
                        topnode.Tag = this.the_visu_preview.Scene.Objects[no];
                      }
                      else
                      {
                        topnode.ImageIndex= -1;
                        topnode.SelectedImageIndex= -1;
                      }
  
                      this.nodelist.Add(topnode);
                      this.nodelist.Add(this.the_visu_preview.Scene.Objects[no]);
	

                    try
                    {
                      if (this.the_visu_preview.Scene.Objects[no] != null)
                      {
                        this.the_visu_preview.Scene.Objects[no].Selectable = true;
                      }
                    }
                    catch (Exception vre)
                    {
                      Brivelin.PrilaZo.Logging.Log(this,"BuildSceneTree",vre.Message,LoggingType.Exception);
                    }
                    // Sub-nodes are built after the top node is recorded, so a parent's pair
                    // always comes before its children's pairs in nodelist.
                    this.BuildSubNodes(this.the_visu_preview.Scene.Objects[no],topnode);
          
				}
			}
			// Only the root is expanded; object nodes start collapsed.
			root_node.Expand();

			needs_update = false;

		}
		/// <summary>
		/// Previous entries are painted white first and current ones light blue second, so a node
		/// in both lists ends up highlighted.
		/// </summary>
		private void RestoreColors()
		{
			foreach (TreeNode nodeElement in prevelements)
			{
				nodeElement.BackColor = System.Drawing.Color.White;
			}
			foreach (TreeNode nodeElement in elements)
			{
				nodeElement.BackColor = System.Drawing.Color.LightBlue;
			}
		}

		#region "adding temporarily disabled stuff"
		private StringCollection tempstringcollection = new StringCollection();
		/// <summary>
		/// Returns true only when s was not yet in tempstringcollection and has now been added.
		/// </summary>
		private bool AddToStringCollection(string s)
		{
			if (tempstringcollection.Contains(s))
			{
				return false; //item was already in the collection
			}
			else
			{
				tempstringcollection.Add(s);
				return true;
			}
		}

		#endregion "adding temporarily disabled stuff"
    
		/// <summary>
		/// Rebuilds selectedNodes from the tree nodes in elements by matching each node itself against the
		/// nodelist pairs. It then sets Selected on the scene nodes, redraws and raises
		/// SelectionChanged.
		/// </summary>
		private void SelectionFromTree()
		{

			// selectedNodes may be the list a caller passed to SelectNodes, so clearing it here
			// empties that caller's list too.
			selectedNodes.Clear();
			lock (this.nodelist)
			{
				for (int no = 0; no < nodelist.Count; no += 2)
				{
					TreeNode tree_node = (TreeNode)nodelist[no];

					// With nothing selected, only the scene nodes whose tree nodes were in
					// prevelements are deselected.
					if (elements.Count == 0)
					{
						foreach (TreeNode tempElement in prevelements)
						{
							if (tempElement == tree_node)
							{
								((ISceneNode)nodelist[no + 1]).Selected = false;
							}
						}
					}

					// Every pair's scene node is deselected once per element, and only the pair
					// whose TreeNode is the element is collected.
					foreach (TreeNode nodeElement in elements)
					{
						ISceneNode cm_node = (ISceneNode)nodelist[no + 1];
						cm_node.Selected = false;

						if (nodeElement == tree_node)
						{
							this.selectedNodes.Add(cm_node);
						}
					}
				}

				the_visu_preview .Redraw();
				RestoreColors();
      
				foreach (ISceneNode cm_node in this.selectedNodes)
				{
					cm_node.Selected = true;
				}

				// Selected is applied to the collected nodes before the event, so handlers see the
				// new scene state.
				if(this.SelectionChanged!=null) this.SelectionChanged(this.selectedNodes);
			}
			
		}

		/// <summary>
		/// sets the selected elements in the tree directly from the properties window 
		/// </summary>
		/// <param name="selected_elements">the selected scene nodes</param>
		internal void SelectNodes(ISceneNodeList selected_elements)
		{
			// Kept false during the update so that sceneTree_AfterSelect returns at once instead
			// of rebuilding the selection from the tree.
			this.manual_selection_change=false;
      
			this.selectedNodes = selected_elements;
			
			//add the currently selected nodes to the prevelements, so they can be removed from the selection afterwards
			this.prevelements = (ArrayList) this.elements.Clone();

			this.elements = new ArrayList();
			// An empty selection leaves elements empty, so RestoreColors only paints the previous
			// entries white.
			if (selected_elements.Count > 0) //don't set these elements to selected, if none are selected
			{
				lock (this.nodelist)
				{
					for (int i = 0; i < selected_elements.Count; i++) //go through selected_elements
					{
						// Scene nodes sit at odd indices; with nodelist [T0,S0,T1,S1], selecting
						// S1 matches j=3 and highlights T1 at j-1.
						for (int j = 1; j < nodelist.Count; j += 2) // go through nodelist
						{
              if (this.nodelist[j] == selected_elements[i])
              {
                TreeNode tempTreeNode = (TreeNode)this.nodelist[j-1];
                tempTreeNode.EnsureVisible();
                tempTreeNode.BackColor = System.Drawing.Color.LightBlue;
                this.elements.Add(tempTreeNode);
                // Only the first matching pair is used for each selected scene node.
                break; //break out of the j for loop, no need to search the nodelist any further
              }
            }
					}
        }
			}		
						
			RestoreColors();
			this.manual_selection_change = true;
		}

		/// <summary>
		/// Wraps the node in a new list, which SelectNodes then keeps as selectedNodes; the scene
		/// nodes' Selected flags and SelectionChanged are left untouched.
		/// </summary>
		internal void SelectNode(ISceneNode node, bool isShiftOrCtrlPressed)
		{
			ISceneNodeList selection = new SceneNodeList();
			selection.Add(node);
			this.SelectNodes(selection);
		}
		internal void RefreshProperties()
		{
			this.propertyObjProps.Refresh();
		}

		/// <summary>
		/// Maps the clicked node and the modifier keys onto elements, then lets SelectionFromTree
		/// apply it to the scene.
		/// </summary>
		private void sceneTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (!this.manual_selection_change) return;
			if (this.the_visu_preview == null) return;

			//keep track of the previously selected items
			this.prevelements = (ArrayList) this.elements.Clone();

			this.selectedNodes.Clear();
			bool removed_node = false;
			// is shift down and is the selection a material?
			if (Control.ModifierKeys == Keys.Shift &&  !(this.sceneTree.SelectedNode.Tag is IMaterial))
			{
				//add the current item to the list
				this.elements.Add(e.Node);
			}
			// Shift+Ctrl adds the siblings from the first element's index up to the clicked one,
			// exclusive; with the first element at 1 and a click on 4, nodes 1 to 3 are added once
			// each and 4 is added at the end.
			if (Control.ModifierKeys == (Keys.Shift|Keys.Control) && elements.Count > 0 && e.Node.Parent != null)
			{
				//add all items up to this one in the list
				for (int i = ((TreeNode)elements[0]).Index; i < e.Node.Index; i++)
				{
					if(this.elements.Contains(e.Node.Parent.Nodes[i]) == false)
					{
						this.elements.Add(e.Node.Parent.Nodes[i]);
					}
				}
			}
			// Ctrl alone toggles: a node already in elements is removed and flagged so it is not
			// added back below.
			if (Control.ModifierKeys == (Keys.Control))
			{
				// is the selection a material?
				if ( !(this.sceneTree.SelectedNode.Tag is IMaterial)) // if it is a material, just leave it in the selection
				{
				  foreach (TreeNode tempElement in elements)
				  {
					if (tempElement == e.Node)
					{
					  this.elements.Remove(tempElement);
					  removed_node = true;
					  break;
					}
				  }
				}
			}
			// Any other key state, including none or combinations with Alt, starts a fresh
			// selection.
			if ((Control.ModifierKeys != Keys.Control) & (Control.ModifierKeys != Keys.Shift) & (Control.ModifierKeys != (Keys.Shift|Keys.Control)))
			{
				elements.Clear();
			}

			// is the selection a material?
			if (this.sceneTree.SelectedNode.Tag is IMaterial)
			{
				// is the parent of this node already included?
				bool is_parent_in = false;
				// Clicking a material selects its owning object node instead, unless that node is
				// already in the selection.
				foreach (TreeNode tempElement in elements)
				{
					if (tempElement == e.Node.Parent)
					{
						is_parent_in = true;
						break;
					}
				}
				// if not, add the node to the selection
				if (!is_parent_in)
				{
					elements.Add(this.sceneTree.SelectedNode.Parent); //add the parent of the selected material to the selection
				}
			}
			// add the node to the selection
			if (!removed_node & !(this.sceneTree.SelectedNode.Tag is IMaterial) && !this.elements.Contains(e.Node))
			{
				elements.Add(e.Node);
			}
      
			// elements is final here; prevelements holds the state before this click for
			// deselection and repainting.
			SelectionFromTree();
		}

		private void sceneTree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (this.the_visu_preview == null) return;
			// Root, material and untyped nodes carry no ISceneNode tag and are ignored, as is
			// every check made while needs_update is true.
			if ((this.needs_update) || (this.the_visu_preview.CurrentObject == null) || (!(e.Node.Tag is  ISceneNode)))

			{
				return;
			}
			// Setting needs_update makes the AfterCheck raised by each child assignment return
			// early, so only the direct children's boxes change and only this node's Visible is
			// set.
			this.needs_update=true;
			((ISceneNode)e.Node.Tag).Visible = e.Node.Checked;
			foreach (TreeNode child_node in e.Node.Nodes)
			{
				child_node.Checked = e.Node.Checked;
			}
			this.the_visu_preview .Redraw();
			this.needs_update=false;

		}
    
        private void sceneTree_DoubleClick(object sender, System.EventArgs e)
        {
          if (sceneTree.SelectedNode == null)
				  {
					  return;
				  }
				  // The root node has no parent and opens no dialog.
				  if (sceneTree.SelectedNode.Parent == null)
				  {
					  return;
				  }

				  // is a material pressed?
				  if (this.sceneTree.SelectedNode.Tag is IMaterial)
				  {
					  // The material is edited in place through the dialog; on OK the label takes
					  // its possibly new name.
					  IMaterial selected_material = this.sceneTree.SelectedNode.Tag as IMaterial;

            MaterialHandler mat_handler = new MaterialHandler(selected_material);

            CyListDialog cd = new CyListDialog(DialogCreateFlags.DefaultDialogFlags
                                                |DialogCreateFlags.Closeable
                                                |DialogCreateFlags.ShowDialogButton
                                                |DialogCreateFlags.ShowCloseButton);

             
            if (cd.ShowDialog(this,mat_handler) == DialogResult.OK)
            {
              sceneTree.SelectedNode.Text = selected_material.Name;
             }
          }
          if (sceneTree.SelectedNode.Tag is ILightNode)
          {
            ILightNode cm_lightsource = sceneTree.SelectedNode.Tag as ILightNode;

            LightSourceProperties temp_lightsource = new LightSourceProperties();
            temp_lightsource.CopyValuesFrom(cm_lightsource);
            
            ISceneNode root_of_lightsource = cm_lightsource.Root;
            SceneNodeList temp_lightlist;
            // A light below another root is previewed on a clone of that root, with PreviewIndex
            // giving its position among the lights extracted from the original root.
            if ((root_of_lightsource != null) && (root_of_lightsource != cm_lightsource))
            {
              temp_lightsource.ExternalPreviewNode = root_of_lightsource.Clone(false,false);
              temp_lightsource.PreviewNode = temp_lightsource.ExternalPreviewNode;
              temp_lightlist = new SceneNodeList();

              root_of_lightsource.ExtractLights(temp_lightlist);
              temp_lightsource.PreviewIndex = temp_lightlist.IndexOf(cm_lightsource);
            }
            CyListDialog cd = new CyListDialog(DialogCreateFlags.Closeable|DialogCreateFlags.ShowDialogButton|DialogCreateFlags.ShowCloseButton);
             
            if (cd.ShowDialog(this, temp_lightsource) == DialogResult.OK)
            {
              temp_lightsource.CopyValuesTo(cm_lightsource);
              // When the value changes, this Checked assignment raises AfterCheck, which under its
              // own guards also sets the light's Visible to match Enabled.
              sceneTree.SelectedNode.Checked = cm_lightsource.Enabled;
              sceneTree.SelectedNode.Text = cm_lightsource.Name;
            }
          }
        }

        /// <summary>
        /// Wired to the property bag's ObjectChanged so that changes made through the bag show up
        /// in the grid.
        /// </summary>
        private void ObjectHasChanged(object sender)
        {
          propertyObjProps.Refresh();
        }

        private void propertyObjProps_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
          propertyObjProps.Refresh();

          // ObjectChanged is raised only when the edit has marked the bag as dirty.
          if (this.temp_objprops.IsDirty == true)
          {
            this.ObjectChanged(s);
          }
        }
        


        #endregion "the designer code"

        #endregion "private member functions"

        #region "collections"

		/// <summary>
		/// Alternating TreeNode/scene node pairs for every listed object and sub-node; the root and
		/// material nodes are not in it.
		/// </summary>
		private ArrayList nodelist =		new ArrayList();
		/// <summary>
		/// Tree nodes that make up the current selection and are painted light blue.
		/// </summary>
		private ArrayList elements =		new ArrayList();
		/// <summary>
		/// Scene nodes matching elements, rebuilt by SelectionFromTree or replaced by SelectNodes.
		/// </summary>
		private ISceneNodeList selectedNodes = new SceneNodeList();
      
		private ArrayList oldElements =		new ArrayList();

    #endregion "collections"

    #region "private data members"

    /// <summary>
    /// Copy of elements taken before the last selection change; these nodes are painted white and,
    /// on an empty selection, deselected.
    /// </summary>
    private ArrayList prevelements =		new ArrayList();

		/// <summary>
		/// Set by a click on the tree and consumed by the next label edit, so only one edit per
		/// click is committed to the model.
		/// </summary>
		private bool propertyChanged = false;
		
		// this bool gets set to false, if the selection is changed in the tree itself; this avoids a recursion and an unnecessary overhead
		private bool manual_selection_change = true; 

		#endregion "private data members"

		#region "tree events"

        /// <summary>
        /// Re-enables tree-driven selection after a SelectNodes call and arms the next label edit.
        /// </summary>
        private void sceneTree_Click(object sender, System.EventArgs e)
        {
            this.manual_selection_change = true;
            this.propertyChanged = true;

        }

        private void sceneTree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (this.propertyChanged == false) return;
            this.propertyChanged = false;
            if (e.Label == null) return; // a cancelled edit (Escape) has no label

            // The "Objects" root cannot be renamed.
            if (e.Node.Parent == null)
            {
                e.CancelEdit = true;
                return;
            }
            //set the node-text according the node-type
            if (e.Node.Parent.Parent == null)
            {
                //root node
                this.temp_objprops.ObjectName = e.Label;
                this.propertyObjProps.Refresh();
                return;
            }

            //object node
            foreach (ISceneNode cm_node in this.selectedNodes)
            {
                // Deeper nodes rename every currently selected scene node from its current name to
                // the new label, not only the edited one.
                this.temp_objprops.RenameNodes(cm_node, cm_node.Name, e.Label);
            }            
        }
		#endregion

		/// <summary>
		/// With Ctrl held, the A key arrives as character 1; the selection becomes all siblings of
		/// the selected node, itself included, but not for the root.
		/// </summary>
		private void sceneTree_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// is CTRL and A pressed?
			if (Control.ModifierKeys == Keys.Control && e.KeyChar == 1 && this.sceneTree.SelectedNode != null && this.sceneTree.SelectedNode.Parent != null)
			{
				// The current selection is replaced without updating prevelements, so
				// SelectionFromTree deselects and repaints based on the previous change.
				this.elements.Clear();
				foreach (TreeNode child_element in this.sceneTree.SelectedNode.Parent.Nodes)
				{
					this.elements.Add(child_element);
				}
				this.SelectionFromTree();
			}
		}

	}
}
