/*
 * A Windows Forms control that pairs a project tree in the left split panel with a two-column
 * details list in the right one. Selecting a tree node asks the node's bound quantity node to
 * compute quantities for its object, and each result becomes one row of the list. If the user made
 * the selection, the object is also selected in the document. The toolbar's two toggle buttons
 * switch the tree between tree and list layout, and so do the Document setter and closing the
 * element dropdown. The details button walks a temporary tree, gathers information into the shared
 * elementInfoList, and shows it in a modal dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Brivelin.CyCore;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Brivelin.CyAEC.Collections;
using Brivelin.CyCore.Quantities;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using FenviVan.MelvaTix.Elements.Roof;
using NodeBindings;

namespace Brivelin.PlugIns.QuantitySurvey
{
	/// <summary>
	/// Beschreibung für QuantitySelectionControl.
	/// </summary>
	public class QuantitySelectionControl : System.Windows.Forms.UserControl
	{
		#region Private Variables
		private Document doc;
		List<TreeNode> selectedNodes = new List<TreeNode>();
		private System.ComponentModel.IContainer components;
		private UltraPopupControlContainer popupControlContainer;
		private UltraDropDownButton dropDownElements;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton toolBtnTree;
		private System.Windows.Forms.ToolBarButton toolBtnList;
		private System.Windows.Forms.ImageList imageListToolbar;
		private System.Windows.Forms.Button btnDetails;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private ProjectTreeView quantitiesTree;
		internal System.Windows.Forms.ListView elementDetailsList;
		private System.Windows.Forms.ColumnHeader clmHeader1;
		private System.Windows.Forms.ColumnHeader clmHeader2;
		/// <summary>
		/// Shared collector passed to each quantity node's CreateElementInfo and
		/// CreateDetailsInformation; OnBtnDetailsClicked clears it both before filling it and after
		/// its dialog closes.
		/// </summary>
		List<AnyBaseInformation> elementInfoList = new List<AnyBaseInformation>();
		#endregion

		#region Private Enums
		/// <summary>
		/// The values double as image indices into imageListToolbar, whose slots 0 and 1 are keyed
		/// in InitializeComponent, so reordering those images swaps the toolbar icons.
		/// </summary>
		private enum ToolButton
		{
			Tree = 0,
			List = 1
		}
		#endregion

		#region Public Constructors

		public QuantitySelectionControl()
		{
			//
			// Required for designer support.
			//
			InitializeComponent();

			// This list becomes the dropdown's popup content; once the dropdown closes,
			// dropDownElements_ClosedUp rebuilds the tree.
			QuantityElementsListView _selList = new QuantityElementsListView();

			_selList.Select();

			// add the ListView to the dropdown
			dropDownElements.PopupItem = popupControlContainer;
			popupControlContainer.PopupControl = _selList;


			// Configure the size of the popup list.
			popupControlContainer.PopupControl.Width = 130;
			popupControlContainer.PopupControl.Height = 200;

			// keep the selection visible when the list loses focus
			_selList.HideSelection = false;

			//assign the toolbar icon
			this.toolBar.Buttons[0].ImageIndex = 0;

			//assign toolbar Element's icon (depends on image-file list order)
			this.toolBtnTree.ImageIndex = (int)ToolButton.Tree;
			this.toolBtnTree.ToolTipText = ResourceHelper.GetString("strObjectTree");

			this.toolBtnList.ImageIndex = (int)ToolButton.List;
			this.toolBtnList.ToolTipText = ResourceHelper.GetString("strObjectList");

			// Fits the value column to its content; OnListResize and each selection repeat this as
			// rows change.
			elementDetailsList.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);

			// Gives doc a non-null start value until the Document property is assigned;
			// OnDocumentClosed can later set it to null.
			doc = new Document();
		}

		#endregion Public Constructors

		#region Public Properties

		/// <summary>
		/// The Document to query
		/// </summary>
		public Document Document
		{
			get { return doc; }
			set 
			{
				doc = value;
				// Stale rows are dropped first because they belong to the previous document.
				elementDetailsList.Items.Clear();
				// The count guard protects the Buttons[1] access; the pushed state of the second
				// (list) button decides which layout the rebuilt tree uses.
				if (toolBar.Buttons.Count > 1)
				{
					quantitiesTree.RebuildProjectTree(toolBar.Buttons[1].Pushed
						? ProjectTreeView.DisplayOption.List
						: ProjectTreeView.DisplayOption.Tree);
				}

			}
		}

		#endregion Public Properties

		#region Private Mehtods

		#region Event Handling

		private void quantitiesTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// start by clearing the list
			elementDetailsList.Items.Clear();

			// Nodes without a QuantityNodeBinding, or whose QualNode is not a QuantityNode, leave
			// the list empty.
			if (!(e.Node.Tag is QuantityNodeBinding _data))
			{
				return;
			}

			if (!(_data.QualNode is QuantityNode _qualNode))
			{
				return;
			}

			BaseObject _element = _data.BaseObj as BaseObject;

			// OutDataList is enumerated below to build the rows, so it is cleared first; otherwise
			// results from an earlier selection would be listed again.
			_qualNode.OutDataList.Clear();
			_qualNode.GetQuantities(_element);

			_qualNode.CreateElementInfo(this.elementInfoList);
			_qualNode.CreateDetailsInformation(this.elementInfoList);

			foreach (ElementInfo _info in _qualNode.OutDataList)
			{
				// Column 0 holds the label and column 1 holds the content and unit joined by a
				// space, e.g. Content "12.5" and UnitType "m2" give "12.5 m2".
				ListViewItem _view = new ListViewItem(_info.Text);
				_view.SubItems.Add(
				new System.Windows.Forms.ListViewItem.ListViewSubItem(_view,
				_info.Content + " " + _info.UnitType));
				elementDetailsList.Items.Add(_view);
			}

			elementDetailsList.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
			elementDetailsList.Refresh();

			// Only keyboard or mouse selections are pushed back to the document; selections set by
			// code (Action Unknown, Expand or Collapse) leave the document's selection alone.
			if (e.Action == TreeViewAction.ByKeyboard 
				|| e.Action == TreeViewAction.ByMouse)
			{
				Guid guid = _data.BaseObj.ObjectGuid;
				// The object is looked up in doc by its Guid, and that Guid is recorded as the
				// tree's last selected node.
				doc.SelectObject((BaseObject)doc.FindBaseObjectByGuid(guid), true);
				quantitiesTree.LastNodeSelectedGuid = guid;
			}

		}

		/// <summary>
		/// Purpose: Recreate quantities
		/// </summary>
		private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			// Evaluate which button was clicked
			switch (toolBar.Buttons.IndexOf(e.Button))
			{
				// Button indices follow the AddRange order in InitializeComponent; pushing one
				// toggle and unpushing the other keeps exactly one pushed, even when the already
				// pushed button is clicked again.
				case 0: // Element Tree
					e.Button.Pushed = true;
					toolBar.Buttons[1].Pushed = !e.Button.Pushed;
					elementDetailsList.Items.Clear();
					quantitiesTree.RebuildProjectTree(ProjectTreeView.DisplayOption.Tree);
					break;

				case 1:	// Element List
					e.Button.Pushed = true;
					toolBar.Buttons[0].Pushed = !e.Button.Pushed;
					elementDetailsList.Items.Clear();
					quantitiesTree.RebuildProjectTree(ProjectTreeView.DisplayOption.List);
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// The rebuild takes no display option here, unlike the toolbar path.
		/// </summary>
		private void dropDownElements_ClosedUp(object sender, System.EventArgs e)
		{
			//Check appearance of Elements in Treeview
			quantitiesTree.RebuildProjectTree();
		}

		#endregion

		#region Document Events

		private void HandleActiveDocumentChanged(DocumentEventArgs document)
		{
		}

		#endregion

		#region Control Interface

		/// <summary>
		/// Propagate an document's node change to the tree
		/// </summary>
		internal void RefreshTree()
		{
			// Rebuild the project tree
			quantitiesTree.RebuildProjectTree();
			// Empty quantity list
			elementDetailsList.Items.Clear();
		}

		/// <summary>
		/// Empty the details list
		/// </summary>
		internal void ClearDetailItems()
		{
			// Empty the list
			elementDetailsList.Items.Clear();
		}

		/// <summary>
		/// Builds a throwaway tree in Tree layout and evaluates root nodes, their children, and
		/// nodes at the fourth depth; nodes at the third depth are only walked through to reach
		/// their children.
		/// </summary>
		private void OnBtnDetailsClicked(object sender, System.EventArgs e)
		{
			ProjectTreeView tmpTree = new ProjectTreeView();
			tmpTree.RebuildProjectTree(ProjectTreeView.DisplayOption.Tree);

			// Starts from an empty collector so each dialog shows only this walk's results.
			this.elementInfoList.Clear();
			foreach (TreeNode _rootNode in tmpTree.Nodes)
			{
				if (_rootNode.Tag is QuantityNodeBinding _data)
				{
					if (_data.QualNode is QuantityNode _level1Node)
					{
						_level1Node.OutDataList.Clear();
						_level1Node.GetQuantities(_data.BaseObj as BaseObject);
						_level1Node.CreateElementInfo(this.elementInfoList);
						_level1Node.CreateDetailsInformation(this.elementInfoList);
						foreach (TreeNode _level1Obj in _rootNode.Nodes)
						{
							if (_level1Obj.Tag is QuantityNodeBinding _data2)
							{
								if (_data2.QualNode is QuantityNode _level2Node)
								{
									_level2Node.OutDataList.Clear();
									_level2Node.GetQuantities(_data2.BaseObj as BaseObject);
									_level2Node.CreateElementInfo(this.elementInfoList);
									_level2Node.CreateDetailsInformation(this.elementInfoList);
									foreach (TreeNode _level2Obj in _level1Obj.Nodes)
									{
										foreach (TreeNode _level3Obj in _level2Obj.Nodes)
										{
											if (_level3Obj.Tag is QuantityNodeBinding _data3)
											{
												if (_data3.QualNode is QuantityNode _level3Node)
												{
													_level3Node.OutDataList.Clear();
													_level3Node.GetQuantities(_data3.BaseObj as BaseObject);
													_level3Node.CreateElementInfo(this.elementInfoList);
													_level3Node.CreateDetailsInformation(this.elementInfoList);
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			// The dialog reads elementInfoList while it is open, so the list is cleared and the
			// temporary tree disposed only after ShowDetails returns.
			ShowDetails();
			this.elementInfoList.Clear();
			tmpTree.Dispose();
			
		}

		public void ShowDetails()
		{
			// The dialog is modal and owned by the host's MDI window; ShowDialog does not dispose
			// the form, hence the explicit Dispose.
			DetailsForm detailsForm = new DetailsForm(this.elementInfoList);
			detailsForm.ShowDialog(Brivelin.CyCore.Application.MDIWindow);
			detailsForm.Dispose();
		}

		internal void CollectQuantities(IBaseObject bo)
		{
			// LENGTH
			if (bo is ILengthProvider)
			{
				// Each provider's Get call runs before its matching Get...Result read.
				ILengthProvider provider = (ILengthProvider)bo;
				provider.GetLength();
				LengthResult result = provider.GetLengthResult();
				if (result != null)
				{
					string formula = result.Formula;
				}
			}
			// AREA
			if (bo is IAreaProvider)
			{
				IAreaProvider provider = (IAreaProvider)bo;
				provider.GetArea();
				AreaResult result = provider.GetAreaResult();
				if (result != null)
				{
					string formula = result.Formula;
					if (bo is BaseWall)
					{
						double area = result.Area;
					}
				}
			}

			// VOLUME
			if (bo is IVolumeProvider)
			{
				IVolumeProvider provider = (IVolumeProvider)bo;
				provider.GetVolume();
				VolumeResult result = provider.GetVolumeResult();
				if (result != null)
				{
					string formula = result.Formula;
				}
			}
		}

		/// <summary>
		/// Resize columns
		/// </summary>
		private void OnListResize(object sender, System.EventArgs e)
		{
			elementDetailsList.Columns[1].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
			elementDetailsList.Refresh();
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			// The designer container owns the popup container and the image list created with it.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion


		#region Component Designer generated code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuantitySelectionControl));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.quantitiesTree = new NodeBindings.ProjectTreeView();
			this.elementDetailsList = new System.Windows.Forms.ListView();
			this.clmHeader1 = new System.Windows.Forms.ColumnHeader();
			this.clmHeader2 = new System.Windows.Forms.ColumnHeader();
			this.popupControlContainer = new Infragistics.Win.Misc.UltraPopupControlContainer(this.components);
			this.dropDownElements = new Infragistics.Win.Misc.UltraDropDownButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.toolBtnTree = new System.Windows.Forms.ToolBarButton();
			this.toolBtnList = new System.Windows.Forms.ToolBarButton();
			this.imageListToolbar = new System.Windows.Forms.ImageList(this.components);
			this.btnDetails = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.quantitiesTree);
			resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.elementDetailsList);
			resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
			// 
			// quantitiesTree
			// 
			resources.ApplyResources(this.quantitiesTree, "quantitiesTree");
			this.quantitiesTree.CheckBoxes = true;
			this.quantitiesTree.HideSelection = false;
			this.quantitiesTree.Name = "quantitiesTree";
			this.quantitiesTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.quantitiesTree_AfterSelect);
			// 
			// elementDetailsList
			// 
			resources.ApplyResources(this.elementDetailsList, "listViewElementDetails");
			this.elementDetailsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmHeader1,
            this.clmHeader2});
			this.elementDetailsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.elementDetailsList.Name = "listViewElementDetails";
			this.elementDetailsList.ShowGroups = false;
			this.elementDetailsList.TileSize = new System.Drawing.Size(680, 30);
			this.elementDetailsList.UseCompatibleStateImageBehavior = false;
			this.elementDetailsList.View = System.Windows.Forms.View.Details;
			this.elementDetailsList.Resize += new System.EventHandler(this.OnListResize);
			// 
			// clmHeader1
			// 
			resources.ApplyResources(this.clmHeader1, "clmHeader1");
			// 
			// clmHeader2
			// 
			resources.ApplyResources(this.clmHeader2, "clmHeader2");
			// 
			// dropDownElements
			// 
			resources.ApplyResources(this.dropDownElements, "dropDownElements");
			this.dropDownElements.Name = "dropDownElements";
			this.dropDownElements.ClosedUp += new System.EventHandler(this.dropDownElements_ClosedUp);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.toolBar);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// toolBar
			// 
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBtnTree,
            this.toolBtnList});
			resources.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.ImageList = this.imageListToolbar;
			this.toolBar.Name = "toolBar";
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// toolBtnTree
			// 
			this.toolBtnTree.Name = "toolBtnTree";
			this.toolBtnTree.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			// 
			// toolBtnList
			// 
			this.toolBtnList.Name = "toolBtnList";
			this.toolBtnList.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			// 
			// imageListToolbar
			// 
			this.imageListToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolbar.ImageStream")));
			this.imageListToolbar.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListToolbar.Images.SetKeyName(0, "ProjTree2.png");
			this.imageListToolbar.Images.SetKeyName(1, "Liste2.png");
			// 
			// btnDetails
			// 
			resources.ApplyResources(this.btnDetails, "btnDetails");
			this.btnDetails.Name = "btnDetails";
			this.btnDetails.UseVisualStyleBackColor = true;
			this.btnDetails.Click += new System.EventHandler(this.OnBtnDetailsClicked);
			// 
			// QuantitySelectionControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.btnDetails);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.dropDownElements);
			this.Name = "QuantitySelectionControl";
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion Private Methods
	}
}
