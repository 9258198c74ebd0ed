using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Quantities;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;

using CheckState = System.Windows.Forms.CheckState;

namespace Brivelin.PlugIns.Quantities.Export
{
	//-----=< public classes >=-----------------------------------------------
	//================================================================
	/// <summary>
	/// Configuration dialog page for selecting the details of a DIN277 room book.
	/// </summary>
	public partial class RoomBookDin277Page : QuantitiesDialogPage
	{
        //------------------------------------------------------------------
        #region Constructors
        /// <summary>
        /// Initializes a <see cref="RoomBookDin277Page"/>.
        /// </summary>
        ///
        public RoomBookDin277Page()
            : this(false) { }

        /// <summary>
        /// Initializes a <see cref="RoomBookDin277Page"/>, specifying whether it should
        /// only preinitialize itself or perform a full initialization.
        /// </summary>
        /// <param name="preInitialize">If <c>true</c>, only a small amount of initalization will be done
        /// to ensure that the dialog will be small enough for any system screen resolution during the
        /// Brivelin.PlugIns.Quantities AddDialogPages method.<br/>
        /// If <c>false</c>, the dialog will be fully initialized.</param>
        public RoomBookDin277Page(bool preInitialize)
        {
            // In pre-initialize mode only the size and caption are read from resources so the page
            // can be measured without building its controls; InitializeComponent runs later from PostInitialize.
            if (preInitialize)
            {
                preInitialized = true;
                // The resources are looked up under RoomBookDataPage, not this class, so the size
                // and text come from that type's resource file.
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RoomBookDataPage));
                this.preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
                this.preInitText = resources.GetString("$this.Text");
            }
            else
            {
                InitializeComponent();
            }
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">Should be <c>true</c> when this is called from the <c>Dispose</c>
        /// method of the base class; it should be <c>false</c> when called from the destructor of this class.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( this.components != null ) )
            {
                this.components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion Dispose
        #endregion Constructors


        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoomBookDin277Page));
            this.projectTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.btnSelectNothing = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.grpRooms = new Infragistics.Win.Misc.UltraGroupBox();
            this.cbShowArea = new System.Windows.Forms.CheckBox();
            this.cbShowVolume = new System.Windows.Forms.CheckBox();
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
            this.grpRooms.Controls.Add(this.cbShowArea);
            this.grpRooms.Controls.Add(this.cbShowVolume);
            this.grpRooms.Controls.Add(this.projectTree);
            resources.ApplyResources(this.grpRooms, "grpRooms");
            this.grpRooms.Name = "grpRooms";
            // 
            // cbShowArea
            // 
            resources.ApplyResources(this.cbShowArea, "cbShowArea");
            this.cbShowArea.Name = "cbShowArea";
            this.cbShowArea.UseVisualStyleBackColor = true;
            // 
            // cbShowVolume
            // 
            resources.ApplyResources(this.cbShowVolume, "cbShowVolume");
            this.cbShowVolume.Name = "cbShowVolume";
            this.cbShowVolume.UseVisualStyleBackColor = true;
            // 
            // reportDataControl1
            // 
            resources.ApplyResources(this.reportDataControl1, "reportDataControl1");
            this.reportDataControl1.MinimumSize = new System.Drawing.Size(272, 121);
            this.reportDataControl1.Name = "reportDataControl1";
            // 
            // RoomBookDin277Page
            // 
            this.Controls.Add(this.grpRooms);
            this.Controls.Add(this.btnSelectNothing);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.reportDataControl1);
            this.Name = "RoomBookDin277Page";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.projectTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRooms)).EndInit();
            this.grpRooms.ResumeLayout(false);
            this.grpRooms.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion InitializeComponent

		//------------------------------------------------------------------
		#region Private and Protected Methods
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            reportDataControl1.ReportSettings = Data as ReportData;
            RoomBookExportData data = Data as RoomBookExportData;
            if (data != null)
            {
                // Removing at index i and then decrementing i keeps the loop from skipping the
                // element that slides into the freed slot; GUIDs of rooms no longer in the active
                // document are dropped before the tree is built.
                for (int i = 0; i < data.RoomGuids.Count; i++)
                {
                    if (Application.ActiveDocument.FindBaseObjectByGuid(data.RoomGuids[i]) == null)
                        data.RoomGuids.Remove(data.RoomGuids[i--]);
                }
                // The tree is only built when Data is room book data; with any other data type the
                // page shows an empty tree.
                InitProjectView();
            }
            base.OnInitDialogPage (sender, e);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Guards against re-entry, since setting the check boxes below can raise change events
            // that call back into this method.
            if (updatingDialogData)
                return UpdateDialogDataResult.None;

            updatingDialogData = true;

            RoomBookDIN277ExportData data = Data as RoomBookDIN277ExportData;
            // The flag must be reset on this early return too, otherwise every later call would
            // return None.
            if (data == null)
            {
                updatingDialogData = false;
                return UpdateDialogDataResult.Failed;
            }
            else
            {
                UpdateDialogDataResult returnVal;

                // True copies the check box states into the data object; false pushes the data
                // into the controls and reports that everything was refreshed.
                if (updateDialogData)
                {
                    returnVal = UpdateDialogDataResult.Update;
                    data.ShowArea =this.cbShowArea.Checked;
                    data.ShowVolume = this.cbShowVolume.Checked;
                }
                else
                {
                    returnVal = UpdateDialogDataResult.All;
                    this.cbShowArea.Checked = data.ShowArea;
                    this.cbShowVolume.Checked = data.ShowVolume;

                }
                updatingDialogData = false;
                return returnVal;
            }
        }

		#endregion Private and Protected Methods

        public override void PostInitialize()
        {
            base.PostInitialize ();
            // Full initialization is deferred to here for pages created in pre-initialize mode.
            InitializeComponent();
        }

        private void InitProjectView()
        {
            RoomBookDIN277ExportData data = Data as RoomBookDIN277ExportData;
            if (data == null)
                return;

            CyCore.Document doc = Application.ActiveDocument;

            BEnvironment env = AECManager.GetEnvironment(doc);
            // The tree is rebuilt from the model each time, so node keys are the object GUID
            // strings and the checked rooms come from RoomGuids alone.
            projectTree.Nodes.Clear();
            foreach (BBuilding obj in env.Buildings)
            {
                Guid guid = obj.ObjectGuid;
                UltraTreeNode buildingNode = new UltraTreeNode(guid.ToString(), obj.Props.ObjectName);
                buildingNode.Override.NodeStyle = NodeStyle.CheckBox;
                projectTree.Nodes.Add(buildingNode);
                foreach (BStory story in obj.Stories)
                {
                    Guid storyguid = story.ObjectGuid;
                    UltraTreeNode storyNode = new UltraTreeNode(storyguid.ToString(), story.Props.ObjectName);
                    storyNode.Override.NodeStyle = NodeStyle.CheckBox;

                    foreach (BRoom room in story.Rooms)
                    {
                        UltraTreeNode free = new UltraTreeNode(room.ObjectGuid.ToString(), room.Props.ObjectName);
                        free.Override.NodeStyle = NodeStyle.CheckBox;
                        // The room object is kept in Tag so SetChecked can map a toggled node back
                        // to its GUID; building and story nodes have no Tag.
                        free.Tag = room;
                         if (data.RoomGuids.Contains(room.ObjectGuid))
                             free.CheckedState = CheckState.Checked;
                        storyNode.Nodes.Add(free);

                        // Propagates the room's state up to its story and building right away, so
                        // a building with some checked rooms shows as indeterminate.
                        UpdateNodeState(free);
                    }

                    buildingNode.Nodes.Add(storyNode);

                    // The story node is added to the building before its state is pushed up,
                    // because UpdateNodeState returns at once for a node without a parent.
                    UpdateNodeState(storyNode);
                }
                buildingNode.ExpandAll();
            }
        }
        private void projectTree_AfterCheck(object sender, NodeEventArgs e)
        {
            // Setting CheckedState in code raises AfterCheck again; the flag makes those nested
            // events a no-op so only the user's click drives the cascade.
            if (!updatingInternally)
            {
                updatingInternally = true;
                // Checking or unchecking a node applies the same state to all its descendants,
                // which also updates RoomGuids for every room below it.
                SetChecked(e.TreeNode, e.TreeNode.CheckedState == CheckState.Checked);
                UpdateNodeState(e.TreeNode);
                updatingInternally = false;

                // Raised once per user click, after the tree and RoomGuids are consistent.
                this.OnDialogPageChanged(sender, e);
            }
        }
        /// <summary>
        /// Recomputes the parent's state from all its siblings and repeats upward to the root: all
        /// checked gives Checked, none gives Unchecked, a mix or any indeterminate child gives
        /// Indeterminate.
        /// </summary>
        private void UpdateNodeState(UltraTreeNode node)
        {
            updatingInternally = true;
            if (node.Parent == null)
            {
                // At the root the method returns before resetting updatingInternally, so the flag
                // stays true after any call here; projectTree_AfterCheck clears it afterwards.
                return;
            }
            bool haveChecked = false;
            bool haveUnchecked = false;
            for (int i = 0; i < node.Parent.Nodes.Count; i++)
            {
                UltraTreeNode child = node.Parent.Nodes[i];
                if (child.CheckedState == CheckState.Indeterminate)
                {
                    haveChecked = true;
                    haveUnchecked = true;
                }
                if (child.CheckedState == CheckState.Checked)
                    haveChecked = true;
                if (child.CheckedState == CheckState.Unchecked)
                    haveUnchecked = true;

                // Once both kinds are seen the result is Indeterminate whatever the remaining
                // siblings hold, so scanning stops.
                if (haveChecked && haveUnchecked)
                    break;
            }
            if (haveChecked && haveUnchecked == true)
                node.Parent.CheckedState = CheckState.Indeterminate;
            else if (haveChecked)
                node.Parent.CheckedState = CheckState.Checked;
            else
                node.Parent.CheckedState = CheckState.Unchecked;

            // Recursion ends at a top-level node, whose Parent is null.
            UpdateNodeState(node.Parent);
            updatingInternally = false;
        }
        /// <summary>
        /// Sets the node and its whole subtree to one state and keeps RoomGuids in step for every
        /// room node touched; the Contains check keeps each GUID in the list at most once.
        /// </summary>
        private void SetChecked(UltraTreeNode item, bool val)
        {
            RoomBookExportData parent = Data as RoomBookExportData;
            item.CheckedState = val ? CheckState.Checked : CheckState.Unchecked;

            BRoom r = item.Tag as BRoom;
            if (parent != null && r != null)
            {
                if (item.CheckedState != CheckState.Checked)
                    parent.RoomGuids.Remove(r.ObjectGuid);
                else if (!parent.RoomGuids.Contains(r.ObjectGuid))
                    parent.RoomGuids.Add(r.ObjectGuid);
            }

            for (int i = 0; i < item.Nodes.Count; i++)
            {
                SetChecked(item.Nodes[i], val);
            }
        }

        //-----=< private fields >=-----------------------------------------
        private UltraTree projectTree;
        private ReportDataControl reportDataControl1;
        private System.Windows.Forms.Button btnSelectNothing;
        private System.Windows.Forms.Button btnSelectAll;
        private UltraGroupBox grpRooms;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox cbShowArea;
        private System.Windows.Forms.CheckBox cbShowVolume;
        private bool updatingInternally;
	}


    //================================================================
	/// <summary>
	/// Base class for all export data related to the room book functionality.
	/// </summary>
    [Serializable]
    public abstract class RoomBookExportData : ReportData
    {
        //------------------------------------------------------------------
        #region Constructors
        /// <summary>
        /// Initializes a <see cref="RoomBookExportData"/>.
        /// </summary>
        protected RoomBookExportData()
        {
            // Starts with an empty room list, so a fresh data object selects no rooms.
            roomGuids = new GuidCollList();
        }

        /// <summary>
        /// Initializes a <see cref="RoomBookExportData"/>, with specified values.
        /// </summary>
        /// <param name="source">A <see cref="RoomBookExportData"/> object to copy values from.</param>
        protected RoomBookExportData(RoomBookExportData source)
            : base(source)
        {
            if (source == null)
                throw new BaseArgumentNullException("source", "Trying to initialize a 'RoomBookExportData' object using a null reference.");

            // CloneMembers copies the list into a new GuidCollList, so the copy and the source do
            // not share their selection.
            source.CloneMembers(this);
        }

        /// <summary>
        /// Initializes a <see cref="RoomBookExportData"/> object, deserializing data from a
        /// <see cref="SerializationInfo"/> instance.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to read data from.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that provides the source for this
        /// serialization.</param>
        protected RoomBookExportData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The room GUIDs are stored under the key RoomGuids; GetObjectData must write the same
            // key.
            this.roomGuids = (GuidCollList)info.GetValue("RoomGuids", typeof(GuidCollList));
        }
        #endregion Constructors


        //------------------------------------------------------------------
        #region Public Methods
        /// <summary>
        /// Copies all member values to a specified object.
        /// </summary>
        /// <param name="destination">The object to copy member values to.</param>
        public override void CopyValuesTo( CyDialogData destination )
        {
            if (Object.ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");

            // Copying onto itself is skipped.
            if (Object.ReferenceEquals(destination, this))
            {
                return;
            }

            RoomBookExportData target = destination as RoomBookExportData;
            if (target == null)
                throw new BaseArgumentException("Parameter 'destination' is not of type 'RoomBookExportData'.");

            base.CopyValuesTo(target);
            this.CloneMembers(target);
        }

        /// <summary>
        /// Room selection is not part of the stored defaults; only the base class values are read.
        /// </summary>
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory exportCategory = eventArgs.ConfigCategory;
            if (exportCategory == null)
                return false;

            if (!base.ReadDefaults(eventArgs))
                return false;

            return true;
        }

        /// <summary>
        /// Saves the default values of this object to the configuration file.
        /// </summary>
        /// <param name="eventArgs">The <see cref="CyDialogDefaultsEventArgs"/> to use.</param>
        /// <returns><c>true</c> if the operation has succeeded, and <c>false</c> if not.</returns>
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory exportCategory = eventArgs.ConfigCategory;
            if (exportCategory == null)
                return false;

            if (!base.WriteDefaults(eventArgs))
                return false;

            return true;
        }

        /// <summary>
        /// Serializes the <see cref="RoomBookExportData"/> object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> object to use.</param>
        /// <param name="context">The <see cref="StreamingContext"/> object to use.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("RoomGuids", roomGuids);
        }
        #endregion //Public Methods

        //------------------------------------------------------------------
        #region Internal Properties
        internal GuidCollList RoomGuids
        {
            get
            {
                return roomGuids;
            }
            
            set
            {
                roomGuids = value;
            }
        }

        internal bool ShowMeasureOptions
        {
            get
            {
                return showDialog;
            }

            set
            {
                showDialog = value;
            }
        }
        #endregion Internal Properties


        //------------------------------------------------------------------
        #region Private and Protected Methods
        /// <summary>
        /// Helper method - copies all member values to a specified <see cref="RoomBookExportData"/> object.
        /// </summary>
        /// <param name="destination">The object to copy member values to.</param>
        private void CloneMembers(RoomBookExportData destination)
        {
            destination.showDialog = this.showDialog;

            // copy the room GUIDs, if applicable
            if (this.roomGuids != null)
                destination.roomGuids = new GuidCollList(this.roomGuids);
        }
        #endregion //Private and Protected Methods


        //-----=< protected fields >=-----------------------------------------
        protected GuidCollList roomGuids;
        protected bool showDialog;
    }

    //================================================================
	/// <summary>
	/// Export data for a DIN277 room book.
	/// </summary>
	[Serializable]
    [ClassVersion(1)]
    public class RoomBookDIN277ExportData : RoomBookExportData
    {

        //------------------------------------------------------------------
        #region Constructors
        /// <summary>
        /// Initializes a <see cref="RoomBookDIN277ExportData"/> object.
        /// </summary>
        public RoomBookDIN277ExportData()
        {
            // Version 1 marks data that carries the ShowVolume and ShowArea entries; the
            // deserializing constructor reads them only when DataVersion is above zero.
            this.DataVersion = 1;
            InitializeTemplateFile(ResourceHelper.GetString("strDIN77TemplateFile"));
            
        }

        /// <summary>
        /// Initializes a <see cref="RoomBookDIN277ExportData"/> object with specific values.
        /// </summary>
        /// <param name="source">The <see cref="RoomBookDIN277ExportData"/> object to copy values from.</param>
        public RoomBookDIN277ExportData(RoomBookDIN277ExportData source)
            : base(source)
        {
            // The base copy constructor has already copied the room list and showDialog; this adds
            // the two display flags.
            source.CloneMembers(this);
        }

        /// <summary>
        /// Initializes a <see cref="RoomBookDIN277ExportData"/> object, deserializing data from a
        /// <see cref="SerializationInfo"/> instance.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to read data from.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that provides the source for this
        /// serialization.</param>
        protected RoomBookDIN277ExportData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            if (DataVersion > 0)
            {
                try
                {
                    showVolume = info.GetBoolean("ShowVolume");
                    showArea = info.GetBoolean("ShowArea");
                }
                catch
                {
                    showVolume = true;
                    showArea = true;
                }
            }
        }
        #endregion //Constructors

        //------------------------------------------------------------------
        #region Public Methods
        /// <summary>
        /// Clone this room book export data object.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public override object Clone()
        {
            // create a clone of this instance using the copy constructor
            return new RoomBookDIN277ExportData(this);
        }

        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
                return false;

            // When showDialog is false no page is added but the call still counts as a success.
            if (!showDialog)
                return true;

            // The parameterless constructor does a full initialization, not a pre-initialize.
            RoomBookDin277Page page = new RoomBookDin277Page();
            page.SetDataReference(this);
            page.ListImage = ResourceHelper.LoadBitmap("imgDin277Export32");
            page.TreeImage = null;
            page.Text = ResourceHelper.GetString("strRoomBookDIN277");

            if(args.ParentPageNode != null)
                args.ParentPageNode.PageNodes.Add(page);
            else
                args.PageContainer.PageNodes.Add(page);

            return true;
        }

        /// <summary>
        /// Serializes this <see cref="RoomBookDIN277ExportData"/> object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> object to use.</param>
        /// <param name="context">The <see cref="StreamingContext"/> object to use.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The version is set before the base writes its values, so the stored data is always
            // tagged as version 1.
            DataVersion = 1;
            base.GetObjectData(info, context);
            info.AddValue("ShowVolume", showVolume);
            info.AddValue("ShowArea", showArea);
        }

        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory exportCategory = eventArgs.ConfigCategory;
            if (exportCategory == null)
                return false;

            // The base result is ignored, so the two flags are read even if base defaults could
            // not be read.
            base.ReadDefaults(eventArgs);

            // Both columns default to shown when nothing is stored.
            showVolume = exportCategory.GetValue<bool>("ShowVolume", true);
            showArea = exportCategory.GetValue<bool>("ShowArea", true);

            return true;
        }

        /// <summary>
        /// Saves the default values of this object to the configuration file.
        /// </summary>
        /// <param name="eventArgs">The <see cref="CyDialogDefaultsEventArgs"/> to use.</param>
        /// <returns><c>true</c> if the operation has succeeded, and <c>false</c> if not.</returns>
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory exportCategory = eventArgs.ConfigCategory;
            if (exportCategory == null)
                return false;

            base.WriteDefaults(eventArgs);

            exportCategory.SetValue("ShowVolume", showVolume);
            exportCategory.SetValue("ShowArea", showArea);
            
            // The result reports only whether the configuration could be persisted, not whether
            // the base write succeeded.
            return exportCategory.Configuration.PersistChanges();
        }

        /// <summary>
        /// Copies all member values to a specified object.
        /// </summary>
        /// <param name="destination">The object to copy member values to.</param>
        public override void CopyValuesTo( CyDialogData destination )
        {
            if (Object.ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");

            if (Object.ReferenceEquals(destination, this))
            {
                return;
            }

            RoomBookDIN277ExportData target = destination as RoomBookDIN277ExportData;
            if (target == null)
                throw new BaseArgumentException("Parameter 'destination' is not of type 'RoomBookExportData'.");

            base.CopyValuesTo(target);
            this.CloneMembers(target);
        }        
        #endregion //Public Methods

        //------------------------------------------------------------------
        #region Public Members
        public bool ShowVolume
        {
            get
            {
                return showVolume;
            }

            set
            {
                showVolume = value;
            }
        }

        public bool ShowArea
        {
            get
            {
                return showArea;
            }

            set
            {
                showArea = value;
            }
        }
        #endregion //Public Members


        //------------------------------------------------------------------
        #region Private and Protected Methods
        /// <summary>
        /// Helper method - copies all member values to a specified <see cref="RoomBookDIN277ExportData"/> object.
        /// </summary>
        /// <param name="destination">The object to copy member values to.</param>
        private void CloneMembers(RoomBookDIN277ExportData destination)
        {
            destination.showArea = this.showArea;
            destination.showVolume = this.showVolume;
        }
        #endregion //Private and Protected methods

        private bool showVolume = true;
        private bool showArea = true;

    }
}
