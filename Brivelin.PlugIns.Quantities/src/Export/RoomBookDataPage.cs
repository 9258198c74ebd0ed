/*
 * Presents the rooms of the active document as a checkbox tree, and keeps the checked rooms in the
 * GUID list of the RoomBookExportData attached as the page data. When the page initializes, it
 * drops GUIDs whose objects no longer exist and then rebuilds the tree. A user check is pushed
 * down to every descendant and into the GUID list, then rolled up so each ancestor shows checked,
 * unchecked or indeterminate. The recSelectFlag field silences the check handler while the code
 * itself changes states. RoomBookWoFlVExportData is a serializable export-data type that adds this
 * page to a dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyPlugIn;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore.Quantities;
using Brivelin.CyCore.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Export;
using Brivelin.CySolid;
using Brivelin.PrilaZo.Serialization;
using Infragistics.Shared;
using Infragistics.Win.UltraWinTree;

namespace Brivelin.PlugIns.Quantities.Export
{
	/// <summary>
	/// Summary description for RoomBookDataPage.
	/// </summary>
    public class RoomBookDataPage : QuantitiesDialogPage
    {
        #region UI Elements
        private Infragistics.Win.UltraWinTree.UltraTree projectTree;
		private Brivelin.CyCore.Export.ReportDataControl reportDataControl1;
		private System.Windows.Forms.Button btnSelectNothing;
		private System.Windows.Forms.Button btnSelectAll;
        private Infragistics.Win.Misc.UltraGroupBox grpRooms;
        #endregion

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// True while the code itself is changing check states, so projectTree_AfterCheck ignores
        /// the events those changes raise instead of walking the tree again.
        /// </summary>
        private bool recSelectFlag;

        public RoomBookDataPage()
            : this(false)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public RoomBookDataPage(bool preInitialize)
		{
            // When pre-initializing, only the size and caption are read from the resources and no
            // controls are created; PostInitialize builds them later.
            if (preInitialize)
            {
                this.preInitialized = true;
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RoomBookDataPage));
                this.preInitSize = (Size)(resources.GetObject("$this.Size"));
                this.preInitText = (String)(resources.GetObject("$this.Text"));
            }
            else
            {
                InitializeComponent();
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
		}

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoomBookDataPage));
            this.projectTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.btnSelectNothing = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.grpRooms = new Infragistics.Win.Misc.UltraGroupBox();
            this.reportDataControl1 = new Brivelin.CyCore.Export.ReportDataControl();
            ((System.ComponentModel.ISupportInitialize)(this.projectTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRooms)).BeginInit();
            this.grpRooms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // projectTree
            // 
            resources.ApplyResources(this.projectTree, "projectTree");
            this.projectTree.Name = "projectTree";
            this.projectTree.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.projectTree_AfterCheck);
            // 
            // btnSelectNothing
            // 
            resources.ApplyResources(this.btnSelectNothing, "btnSelectNothing");
            this.btnSelectNothing.Name = "btnSelectNothing";
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Name = "btnSelectAll";
            // 
            // grpRooms
            // 
            this.grpRooms.Controls.Add(this.projectTree);
            resources.ApplyResources(this.grpRooms, "grpRooms");
            this.grpRooms.Name = "grpRooms";
            // 
            // reportDataControl1
            // 
            resources.ApplyResources(this.reportDataControl1, "reportDataControl1");
            this.reportDataControl1.MinimumSize = new System.Drawing.Size(272, 121);
            this.reportDataControl1.Name = "reportDataControl1";
            // 
            // RoomBookDataPage
            // 
            this.Controls.Add(this.grpRooms);
            this.Controls.Add(this.btnSelectNothing);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.reportDataControl1);
            this.Name = "RoomBookDataPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.projectTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRooms)).EndInit();
            this.grpRooms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        protected override void OnInitDialogPage(object sender, CyGUI.Base.CyInitDialogEventArgs args)
        {
            // The same data object goes to the report control as ReportData; each cast yields null
            // when Data is not of that type.
            this.reportDataControl1.ReportSettings = this.Data as ReportData;
            RoomBookExportData rbData = this.Data as RoomBookExportData;
            if (rbData != null)
            {
                // GUIDs whose objects the active document no longer finds are pruned before the
                // tree is built. The i-- steps back so the element that shifts into slot i is not
                // skipped: with [a, b, c] and a missing, a is removed at i=0, i returns to 0, and
                // b is tested next.
                for (int i = 0; i < rbData.RoomGuids.Count; i++)
                {
                    if (Brivelin.CyCore.Application.ActiveDocument.FindBaseObjectByGuid(rbData.RoomGuids[i]) == null)
                        rbData.RoomGuids.Remove(rbData.RoomGuids[i--]);
                }
                this.FillProjectTree();
            }
            base.OnInitDialogPage(sender, args);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // A re-entrant call returns the enum's zero value at once without looking at the data.
            if (updatingDialogData)
                return 0;
            updatingDialogData = true;
            RoomBookExportData rbData = this.Data as RoomBookExportData;
            // Data that is not room-book export data makes the page invalid; the guard is cleared
            // first so that later calls are not blocked.
            if (rbData == null)
            {
                updatingDialogData = false;
                return UpdateDialogDataResult.Invalid;
            }
            UpdateDialogDataResult result;
            // The room list is not checked here; the result depends only on the direction flag.
            if (updateDialogData)
                result = UpdateDialogDataResult.Valid;
            else
                result = UpdateDialogDataResult.Changed;
            updatingDialogData = false;
            return result;
        }

        public override void PostInitialize()
        {
            base.PostInitialize();
            // Creates the controls that the pre-initializing constructor skipped.
            this.InitializeComponent();
        }

        /// <summary>
        /// Builds building → apartment → room nodes, then building → storey → room nodes for rooms
        /// not in any apartment of that building, and checks rooms whose GUID is in RoomGuids.
        /// </summary>
        private void FillProjectTree()
		{
			// read existing exportlist
			RoomBookExportData rbData = this.Data as RoomBookExportData;
			// add lists and objects to control
			Brivelin.CyCore.Document doc = Brivelin.CyCore.Application.ActiveDocument;
			Brivelin.CyAEC.Model.BEnvironment env = AECManager.GetEnvironment(doc);
			this.projectTree.Nodes.Clear();
            foreach (Brivelin.CyAEC.Model.BBuilding building in env.Buildings)
            {
                // Building
                System.Guid objGuid = building.ObjectGuid;
                UltraTreeNode buildingNode = new UltraTreeNode(objGuid.ToString(), building.Props.ObjectName);
                buildingNode.Override.NodeStyle = NodeStyle.CheckBox;
                this.projectTree.Nodes.Add(buildingNode);
                foreach (Brivelin.CyAEC.Model.BApartment apartment in building.Apartments)
                {
                    // Apartment
                    System.Guid apartmentGuid = apartment.ObjectGuid;
                    UltraTreeNode apartmentNode = new UltraTreeNode(apartmentGuid.ToString(), apartment.Props.ObjectName);
                    apartmentNode.Override.NodeStyle = NodeStyle.CheckBox;
                    foreach (Brivelin.CyAEC.Model.BRoom room in apartment.Props.Rooms)
                    {
                        // Room
                        System.Guid roomGuid = room.ObjectGuid;
                        UltraTreeNode roomNode = new UltraTreeNode(roomGuid.ToString(), room.Props.ObjectName);
                        roomNode.Override.NodeStyle = NodeStyle.CheckBox;
                        roomNode.Tag = room;
                        // room is selected ?
                        if (rbData != null && rbData.RoomGuids.Contains(room.ObjectGuid))
                        {
                            roomNode.CheckedState = CheckState.Checked;
                        }
                        apartmentNode.Nodes.Add(roomNode);
                        // Each added child re-derives its parent's state from all of the siblings
                        // added so far. While the apartment node is not yet in the tree, the
                        // upward walk stops there; the call made after the apartment is attached
                        // carries the result up to the building.
                        SetNodeCheckFlagByChild(roomNode);
                    }
                    buildingNode.Nodes.Add(apartmentNode);
                    SetNodeCheckFlagByChild(apartmentNode);
                }
                // Story node keys get a NotAssigned suffix, so they differ from the plain GUID
                // strings used as keys by the other nodes.
                foreach (BStory story in building.Stories)
                {
                    // Story
                    UltraTreeNode storyNode = new UltraTreeNode(story.ObjectGuid.ToString() + "NotAssigned", story.Props.ObjectName);
                    storyNode.Override.NodeStyle = NodeStyle.CheckBox;
                    foreach (Brivelin.CyAEC.Model.BRoom room in story.Rooms)
                    {
                        // A room goes under its story only if it has no apartment or its apartment
                        // belongs to another building, so within one building no room appears
                        // under both an apartment and a story.
                        if (room.Props.Apartment == null || !building.Apartments.Contains(room.Props.Apartment))
                        {
                            UltraTreeNode roomNode = new UltraTreeNode(room.ObjectGuid.ToString(), room.Props.ObjectName);
                            roomNode.Override.NodeStyle = NodeStyle.CheckBox;
                            roomNode.Tag = room;
                            // room is selected ?
                            if (rbData != null && rbData.RoomGuids.Contains(room.ObjectGuid))
                            {
                                roomNode.CheckedState = CheckState.Checked;
                            }                            
                            storyNode.Nodes.Add(roomNode);
                            SetNodeCheckFlagByChild(roomNode);
                        }
                    }
                    // A story whose rooms all sit in this building's apartments is left out of the
                    // tree.
                    if (storyNode.Nodes.Count > 0)
                    {
                        buildingNode.Nodes.Add(storyNode);
                        SetNodeCheckFlagByChild(storyNode);
                    }
                }
                buildingNode.ExpandAll();
            }
		}


        private void projectTree_AfterCheck(object sender, NodeEventArgs e)
        {
            // A user click first sets the node and its whole subtree, along with their room GUIDs,
            // and then recomputes every ancestor. The change is announced only after the flag is
            // cleared. Clicking a node whose new state is indeterminate counts as not checked, so
            // its whole subtree is unchecked.
            if (!recSelectFlag)
            {
                recSelectFlag = true;
                this.SetNodeSelectionInPrimaryList(e.TreeNode, (e.TreeNode.CheckedState == CheckState.Checked));
                SetNodeCheckFlagByChild(e.TreeNode);
                recSelectFlag = false;
                this.OnDialogPageChanged(sender,e);
            }
        }

        /// <summary>
        /// Sets the parent's state from the states of the node and its siblings, then repeats for
        /// each ancestor up to a node with no parent. An indeterminate child counts as both checked
        /// and unchecked. For example, rooms Checked and Unchecked give Indeterminate, all Checked
        /// gives Checked, and no checked child gives Unchecked. The flag keeps these assignments
        /// from running projectTree_AfterCheck.
        /// </summary>
        private void SetNodeCheckFlagByChild(UltraTreeNode node)
        {
            recSelectFlag = true;
            if (node.Parent != null)
            {
                bool checkedFlag=false;
                bool uncheckedFlag=false;
                for (int i=0; i<node.Parent.Nodes.Count; i++)
                {
                    UltraTreeNode childNode = node.Parent.Nodes[i];
                    if (childNode.CheckedState == CheckState.Indeterminate)
                    {
                        checkedFlag=true;
                        uncheckedFlag=true;
                    }
                    if (childNode.CheckedState == CheckState.Checked)
                        checkedFlag=true;
                    if (childNode.CheckedState == CheckState.Unchecked)
                        uncheckedFlag=true;
                    // exit if both set
                    if (checkedFlag && uncheckedFlag)
                        break;
                }
                if (checkedFlag && uncheckedFlag == true)
                    node.Parent.CheckedState = CheckState.Indeterminate;
                else
                {
                    if (checkedFlag)
                        node.Parent.CheckedState = CheckState.Checked;
                    else
                        node.Parent.CheckedState = CheckState.Unchecked;
                }
                SetNodeCheckFlagByChild(node.Parent);
            }
            recSelectFlag = false;
        }

        /// <summary>
        /// Applies the state to the node and every descendant, and keeps RoomGuids in step: a
        /// room GUID is added once when checked and removed when unchecked.
        /// </summary>
        private void SetNodeSelectionInPrimaryList(UltraTreeNode node, bool selected)
        {
            RoomBookExportData rbData = this.Data as RoomBookExportData;
            node.CheckedState = selected ? CheckState.Checked : CheckState.Unchecked;
            // Only room nodes carry a BRoom tag, so building, apartment and story nodes change
            // state without touching RoomGuids.
            Brivelin.CyAEC.Model.BRoom room = node.Tag as Brivelin.CyAEC.Model.BRoom;
            if (rbData != null && room != null)
            {
                if (node.CheckedState != CheckState.Checked)
                    rbData.RoomGuids.Remove(room.ObjectGuid);
                else
                {
                    // The check keeps RoomGuids free of duplicate GUIDs.
                    if (!rbData.RoomGuids.Contains(room.ObjectGuid))
                        rbData.RoomGuids.Add(room.ObjectGuid);
                }
            }
            for (int i = 0; i < node.Nodes.Count; ++i)
            {
                this.SetNodeSelectionInPrimaryList(node.Nodes[i], selected);
            }
        }
    }

    /// <summary>
    /// Export data for the WoFlV room book; its copy and deserialization constructors pass straight
    /// to the base class.
    /// </summary>
    [Serializable]
	public class RoomBookWoFlVExportData : RoomBookExportData
	{
		#region Cloning and serialization
		public RoomBookWoFlVExportData()
        {
			// Only a newly created instance sets the template file from the resources; the copy
			// and deserialization constructors do not call this.
			this.InitializeTemplateFile(ResourceHelper.GetString("strWoFlVTemplateFile"));
        }

		public RoomBookWoFlVExportData(RoomBookWoFlVExportData source)
            : base(source)
        {
        }

		protected RoomBookWoFlVExportData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
		}

		public override object Clone()
        {
            // Clone goes through the copy constructor, so the clone keeps this derived type.
            return new RoomBookWoFlVExportData(this);
        }
		#endregion

		#region Dialog definition
        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            // Null args fail; when the dialog is switched off, the call succeeds without adding a
            // page.
            if (args == null) return false;
            if (!this.showDialog) return true;

            // The page is built fully rather than pre-initialized, and SetDataReference links it
            // to this object.
            RoomBookDataPage page = new RoomBookDataPage();
            page.Text = ResourceHelper.GetString("strRoomBookWoFlV");
            page.ListImage = ResourceHelper.LoadBitmap("imgWoFlVExport32");
            page.TreeImage = null;
            page.SetDataReference(this);
            // The page is placed under the given parent page node when there is one, otherwise at
            // the container's top level.
            if (args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add( page );
            else
                args.PageContainer.PageNodes.Add(page);
            return true;
        }
		#endregion
	}
}
