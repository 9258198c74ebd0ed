/*
 * Loads one object into an embedded 3D preview and lets the user add, edit and delete its snap
 * points, either by typing coordinates or by clicking in the preview. The preview control holds
 * the snap points: each change is sent to it first, then UpdateDialogData(false) copies them back
 * into snapPointVector and refills the list box, so list index i, vector index i and preview snap
 * point i refer to the same point. A context menu toggles vertex and edge snapping flags on the
 * preview. Closing with OK makes the preview save the current object back to the path it was
 * loaded from.
 */
using System;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.Preview;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Settings;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCatalog
{
	/// <summary>
	/// Dialog to edit snap points.
	/// </summary>
	public class SnapEditDialog : CyDialog
	{
		private Infragistics.Win.Misc.UltraGroupBox grpSnapPoints;
		private System.Windows.Forms.ListBox snapPointList;
		private Button btnNew;
		private Button btnNewSnap;
		private Button btnEdit;
		private Button btnDelete;
		private Button btnSnapOn;
		private Panel previewPanel;
		private BrivelinPreview previewControl;
		private Infragistics.Win.Misc.UltraGroupBox grpObject;
		private CyGUI.Controls.NumericEditor numDepth;
		private CyGUI.Controls.NumericEditor numHeight;
		private CyGUI.Controls.NumericEditor numWidth;
		private CyGUI.Controls.PathLabel lblPathValue;
		private Label lblPath;
		private Label lblDepth;
		private Label lblHeight;
		private System.Windows.Forms.Label lblWidth;
		private string objectPath;
		/// <summary>
		/// Copy of the preview's snap points, rebuilt on every load; the selected list index is
		/// used directly as an index into it.
		/// </summary>
		private Vector3List snapPointVector;
		private VisuSettings visuSettings;
		private Button btnView;

		/// <summary>
		/// Container for components.
		/// </summary>
		private System.ComponentModel.IContainer components;
 
		/// <summary>
		/// Creates a new instance of this class with no object path.
		/// </summary>
		public SnapEditDialog() : this(String.Empty) { }

		/// <summary>
		/// Creates a new instance of this class for a given object path.
		/// </summary>
		/// <param name="path">Path to the object for snap point editing.</param>
		public SnapEditDialog(string path) :
			base(DialogCreateFlags.AddOkButton | DialogCreateFlags.AddCancelButton | DialogCreateFlags.SetSizeASPRatio) 
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
			
			// Initialize member variables.
			objectPath = path;
			// Starts empty; it is filled only when OnInitDialog calls UpdateDialogData(false).
			snapPointVector = new Vector3List();
			
			// Tool tips of buttons
			ToolTips.SetToolTip(btnNew,            ResourceHelper.GetString("tipSnapEditNew"));
			ToolTips.SetToolTip(btnNewSnap,        ResourceHelper.GetString("tipSnapEditNewSnap"));
			ToolTips.SetToolTip(btnEdit,           ResourceHelper.GetString("tipSnapEditEdit"));
			ToolTips.SetToolTip(btnDelete,         ResourceHelper.GetString("tipSnapEditDelete"));
			ToolTips.SetToolTip(btnSnapOn,         ResourceHelper.GetString("tipSnapOptions"));	
			ToolTips.SetToolTip(btnView,           ResourceHelper.GetString("tipVisuSettings"));
						
			// Initialize snaps button
			btnSnapOn.ContextMenu = new ContextMenu();
			// Menu order matters: item 0 is vertex snapping and item 1 is edge snapping, and
			// OnInitDialog and both toggle handlers address the items by these indices.
			btnSnapOn.ContextMenu.MenuItems.Add(ResourceHelper.GetString("strSnapPoints"), new EventHandler(OnSetPointSnaps));
			btnSnapOn.ContextMenu.MenuItems.Add(ResourceHelper.GetString("strSnapEdge"),   new EventHandler(OnSetEdgeSnaps));
			
			//new Settings
			visuSettings = new VisuSettings(previewControl);
		}

		/// <summary>
		/// Releases the resources used by the dialog.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>Called when the initialization has been finished.</summary>
		protected override void OnInitDialog(object sender, CyInitDialogEventArgs e) {
			// Set the preview properties
			previewControl.SnapEnabled             = true;
			previewControl.SnapPointsVisible       = true;
			previewControl.SnapPointRadius         = 10; //pixel
			previewControl.SnapPointColor          = Color.Blue; //visible on background
			previewControl.SnapPointHighlightColor = Color.Red; //visible on background
			// CurrentObject takes whatever AddObject returns; the extents below are read only when
			// it is not null.
			previewControl.CurrentObject = previewControl.AddObject(objectPath);
			previewControl.ShowAll();

			// Set snap buttons
			if ((previewControl.SnapsOn & SnapFlags.SnapVertices) == SnapFlags.SnapVertices) {
				// Check marks are set from the preview's current flags so the menu starts out
				// matching the snap state.
				btnSnapOn.ContextMenu.MenuItems[0].Checked = true;
			}
			else {
				btnSnapOn.ContextMenu.MenuItems[0].Checked = false;
			}
			if ((previewControl.SnapsOn & SnapFlags.SnapEdges) == SnapFlags.SnapEdges) {
				btnSnapOn.ContextMenu.MenuItems[1].Checked = true;
			}
			else {
				btnSnapOn.ContextMenu.MenuItems[1].Checked = false;
			}

			// Show object size and path
			if (previewControl.CurrentObject != null) {
				Vector3 extents = previewControl.CurrentObject.GetWorldExtends();
				// Height comes from z and depth from y, so z is treated as the vertical axis here.
				numWidth.Value  = extents.x;
				numHeight.Value = extents.z;
				numDepth.Value  = extents.y;
			}
			lblPathValue.Text = objectPath;
			ToolTips.SetToolTip(lblPathValue, lblPathValue.Text);
						
			// Fills snapPointVector and the list from the object just loaded into the preview.
			UpdateDialogData(false);
		}

		/// <summary>Called when the dialog exits.</summary>
		protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
			// If OK, save the object with its snap points
			if (e.Result == DialogResult.OK) {
				// Edits live only in the preview until this save, so Cancel leaves the file at
				// objectPath untouched.
				previewControl.SaveObject(previewControl.CurrentObject, objectPath);
			}
		}

		/// <summary>Called to create a new snap point.</summary>
		private void OnNew(object sender, EventArgs e) {
			Vector3 v = new Vector3();
			// v is passed to the dialog and then added unchanged, so this relies on
			// EditPointDialog writing the entered coordinates into this same Vector3 instance.
			EditPointDialog dialog = new EditPointDialog(v);
			dialog.Title = ResourceHelper.GetString("strNewSnapPointTitle");
			if (DialogResult.OK == dialog.ShowDialog(this)) {
				previewControl.AddSnapPoint(v);
				UpdateDialogData(false);
			}
		}

		/// <summary>Called to create a new snap point with the mouse.</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnNewSnap(object sender, EventArgs e) {
			// Mouse placement stays on until the preview raises SnapPointAdded, whose handler
			// switches it off again.
			previewControl.SnapEditing = true;
		}

		/// <summary>
		/// Called to edit the selected snap point.
		/// </summary>
		private void OnEdit(object sender, EventArgs e)	{
			if (snapPointList.SelectedItems.Count == 0) { return; }
			// The entry in snapPointVector is edited in place and then sent to the preview under
			// the same index, which depends on the list and the vector being in step.
			EditPointDialog dialog = new EditPointDialog(snapPointVector[snapPointList.SelectedIndex]);
			dialog.Title = ResourceHelper.GetString("strEditSnapPointTitle");
			if (DialogResult.OK == dialog.ShowDialog(this)) {
				previewControl.UpdateSnapPoint(snapPointList.SelectedIndex, snapPointVector[snapPointList.SelectedIndex]);
				UpdateDialogData(false);
			}
		}

		/// <summary>
		/// Called to delete selected snap point.
		/// </summary>
		private void OnDelete(object sender, EventArgs e) {
			if (snapPointList.SelectedItems.Count == 0) { return; }
			// Reloading afterwards rebuilds the list without a selection, so Edit and Delete
			// become disabled again.
			previewControl.DeleteSnapPoint(snapPointList.SelectedIndex);
			UpdateDialogData(false);
		}

		/// <summary>
		/// Called if snap button is pressed.
		/// </summary>
		private void OnSnapOn(object sender, EventArgs e) {
			// Opens the menu at the button's lower left corner, i.e. just below the button.
			btnSnapOn.ContextMenu.Show(btnSnapOn, new Point(0, btnSnapOn.Height));
		}

		/// <summary>
		/// Called to show [view] dialog.
		/// </summary>
		private void OnView(object sender, EventArgs e) {
			using (CyListDialog dlg = new CyListDialog(DialogCreateFlags.AddOkButton | DialogCreateFlags.AddCancelButton)) {
				// visuSettings was built around previewControl in the constructor; changes reach
				// the preview only when the user confirms with OK.
				if (DialogResult.OK == dlg.ShowDialog(this, visuSettings))
				{
					//Apply changes
					visuSettings.ApplyToPreview(previewControl);
				}
			}
		}

		/// <summary>
		/// Called when snap points toggles between on and off.
		/// </summary>
		private void OnSetPointSnaps(object sender, EventArgs e) {	
			if ((previewControl.SnapsOn & SnapFlags.SnapVertices) == SnapFlags.SnapVertices) {
				// Subtraction runs only after the test shows every bit of SnapVertices is set, so
				// it removes just that flag and keeps the others.
				previewControl.SnapsOn = (SnapFlags) ((int) (previewControl.SnapsOn) - (int) SnapFlags.SnapVertices);
				btnSnapOn.ContextMenu.MenuItems[0].Checked = false;
			} 
			else {
				previewControl.SnapsOn = (SnapFlags) ((int) (previewControl.SnapsOn) + (int) SnapFlags.SnapVertices);
				btnSnapOn.ContextMenu.MenuItems[0].Checked = true;
			}
		}

		/// <summary>
		/// Called when edge snaps toggles between on and off.
		/// </summary>
		private void OnSetEdgeSnaps(object sender, EventArgs e) {
			if ((previewControl.SnapsOn & SnapFlags.SnapEdges) == SnapFlags.SnapEdges) {
				// Same toggle as for vertices, using the edge flag and menu item 1.
				previewControl.SnapsOn = (SnapFlags) ((int) (previewControl.SnapsOn) - (int) SnapFlags.SnapEdges);
				btnSnapOn.ContextMenu.MenuItems[1].Checked = false;
			} 
			else {
				previewControl.SnapsOn = (SnapFlags) ((int) (previewControl.SnapsOn) + (int) SnapFlags.SnapEdges);
				btnSnapOn.ContextMenu.MenuItems[1].Checked = true;
			}
		}

		/// <summary>
		/// Called when user has just added a new snap point.
		/// Ends snap point adding.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnNewlyAddedSnapPoint(object sender, ISnapPointAddedEventArgs e) {
			// Ends mouse placement after a single point and reloads the list so the new point
			// appears in it.
			if (previewControl.SnapEditing) {
				previewControl.SnapEditing = false;
			}
			UpdateDialogData(false);
		}

		/// <summary>
		/// User deselects a snap point in the snap point list.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnLeftBtnUpSnapPointList(object sender, MouseEventArgs e) {
			// A right click clears the selection; this raises SelectedIndexChanged, so
			// OnSnapPointSelect removes the highlight and disables Edit and Delete.
			if (e.Button == MouseButtons.Right) {
				snapPointList.ClearSelected();
			}
		}

		/// <summary>
		/// Snap point selected, highlight it in visu.
		/// </summary>
		private void OnSnapPointSelect(object sender, EventArgs e) {
			// SelectedIndex is -1 when nothing is selected, the same value FillSnapList passes to
			// clear the highlight.
			previewControl.HighlightSnapPoint(snapPointList.SelectedIndex);
			UpdateCommandButtons();
		}

		/// <summary>
		/// Loads the snap points from the preview or requests the data.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
			// Guards against nested calls: while a load is running, any further call returns None
			// without touching the list.
			if (updatingDialogData) {
				return UpdateDialogDataResult.None;
			}
			updatingDialogData = true;
			UpdateDialogDataResult result;
			
			// Save date
			if (updateDialogData) {
				// Nothing is copied back here, because every edit has already been applied to the
				// preview.
				result = UpdateDialogDataResult.DataRequested;
			}
			// Load data
			else {
				// Take snap points
				snapPointVector.Clear();
				for (int i=0; i<previewControl.SnapPointCount; i++) {
					Vector3 v = new Vector3();
					// GetSnapPoint fills the passed vector, and a new instance is made for each
					// point so the entries do not share one object.
					previewControl.GetSnapPoint(i, v);
					snapPointVector.Add(v);
				}
				
				// Update display
				FillSnapList();

				result = UpdateDialogDataResult.Updated;
			}
			// Runs on both paths so the buttons always reflect the selection after a load.
			UpdateCommandButtons();

			updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// Fills the list box with the available snap point coordinates.
		/// </summary>
		private void FillSnapList() {
			// Clearing the items also drops any selection, which is why the highlight is reset
			// below.
			snapPointList.Items.Clear();
			foreach (Vector3 v in snapPointVector) {
				// F uses the culture's default number of decimals; with two decimals, x=1.5, y=0,
				// z=-2 becomes "1.50, 0.00, -2.00".
				snapPointList.Items.Add(String.Format("{0,2:F}, {1,2:F}, {2,2:F}", v.x, v.y, v.z));
			}
			//nothing is selected at this momement
			previewControl.HighlightSnapPoint(-1); 
		}
		
		/// <summary>
		/// Update the buttons
		/// </summary>
		private void UpdateCommandButtons() {
			//only allow editing if a point is selected
			if (snapPointList.SelectedItems.Count == 0) {
				// Edit and Delete both need a selected index; their handlers check it again before
				// acting.
				btnEdit.Enabled = false;
				btnDelete.Enabled = false;
			}
			else {
				btnEdit.Enabled = true;
				btnDelete.Enabled = true;
			}
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SnapEditDialog));
			this.grpSnapPoints = new Infragistics.Win.Misc.UltraGroupBox();
			this.snapPointList = new System.Windows.Forms.ListBox();
			this.previewPanel = new System.Windows.Forms.Panel();
			this.previewControl = new Brivelin.Preview.BrivelinPreview();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnNewSnap = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnSnapOn = new System.Windows.Forms.Button();
			this.grpObject = new Infragistics.Win.Misc.UltraGroupBox();
			this.numDepth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblPathValue = new Brivelin.CyGUI.Controls.PathLabel();
			this.lblPath = new System.Windows.Forms.Label();
			this.lblDepth = new System.Windows.Forms.Label();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblWidth = new System.Windows.Forms.Label();
			this.btnView = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grpSnapPoints)).BeginInit();
			this.grpSnapPoints.SuspendLayout();
			this.previewPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpObject)).BeginInit();
			this.grpObject.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numDepth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			this.SuspendLayout();
			// 
			// grpSnapPoints
			// 
			resources.ApplyResources(this.grpSnapPoints, "grpSnapPoints");
			this.grpSnapPoints.Controls.Add(this.snapPointList);
			this.grpSnapPoints.Name = "grpSnapPoints";
			// 
			// snapPointList
			// 
			resources.ApplyResources(this.snapPointList, "snapPointList");
			this.snapPointList.Name = "snapPointList";
			this.snapPointList.SelectedIndexChanged += new System.EventHandler(this.OnSnapPointSelect);
			this.snapPointList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnLeftBtnUpSnapPointList);
			// 
			// previewPanel
			// 
			resources.ApplyResources(this.previewPanel, "previewPanel");
			this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.previewPanel.Controls.Add(this.previewControl);
			this.previewPanel.Name = "previewPanel";
			// 
			// previewControl
			// 
			this.previewControl.AllowDrop = true;
			this.previewControl.BackgroundBottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(255)))), ((int)(((byte)(127)))), ((int)(((byte)(0)))));
			this.previewControl.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(236)))), ((int)(((byte)(233)))), ((int)(((byte)(216)))), ((int)(((byte)(255)))));
			this.previewControl.BackgroundHighColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
			this.previewControl.BackgroundLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.previewControl.BackgroundMode = Brivelin.CyVisu.Public.BackgroundMode.BackgroundColor;
			this.previewControl.BackgroundTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
			this.previewControl.BackpicURL = "";
			this.previewControl.CurrentObject = null;
			this.previewControl.DisplayMode = Brivelin.CyVisu.Public.DisplayMode.Smooth;
			resources.ApplyResources(this.previewControl, "previewControl");
			this.previewControl.DrawSnapGhost = true;
			this.previewControl.FixedLineColor = System.Drawing.Color.Black;
			this.previewControl.FixedLines = false;
			this.previewControl.InternalLightsOn = true;
			this.previewControl.MeasurementFactor = 1;
			this.previewControl.MeasurementLabel = "m";
			this.previewControl.MeasurementsVisible = true;
			this.previewControl.MenuEnabled = true;
			this.previewControl.Name = "previewControl";
			this.previewControl.ObjectBasePath = "";
			this.previewControl.ObjectsLightsOn = false;
			this.previewControl.ObjectURL = "";
			this.previewControl.Ortho = false;
			this.previewControl.PhiPsiLocked = false;
			this.previewControl.PickRadius = 7.5;
			this.previewControl.RayAntialias = Brivelin.Preview.AntialiasMode.FourPassesInterlaced;
			this.previewControl.ShowFaceNormals = false;
			this.previewControl.ShowVertexNormals = false;
			this.previewControl.SnapEditing = false;
			this.previewControl.SnapEnabled = true;
			this.previewControl.SnapPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.previewControl.SnapPointHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.previewControl.SnapPointRadius = 16;
			this.previewControl.SnapPointsVisible = false;
			this.previewControl.SnapPointTransparency = 0.25;
			this.previewControl.SnapRadius = 0.3;
			this.previewControl.SnapsOn = Brivelin.CyVisu.Public.SnapFlags.IsoGlobal;
			this.previewControl.TextureBasePath = "";
			this.previewControl.UIEnabled = true;
			this.previewControl.Zoom = 100;
			this.previewControl.SnapPointAdded += new Brivelin.Preview.SnapPointAddedEventFunc(this.OnNewlyAddedSnapPoint);
			// 
			// btnNew
			// 
			resources.ApplyResources(this.btnNew, "btnNew");
			this.btnNew.Name = "btnNew";
			this.btnNew.Click += new System.EventHandler(this.OnNew);
			// 
			// btnNewSnap
			// 
			resources.ApplyResources(this.btnNewSnap, "btnNewSnap");
			this.btnNewSnap.Name = "btnNewSnap";
			this.btnNewSnap.Click += new System.EventHandler(this.OnNewSnap);
			// 
			// btnEdit
			// 
			resources.ApplyResources(this.btnEdit, "btnEdit");
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Click += new System.EventHandler(this.OnEdit);
			// 
			// btnDelete
			// 
			resources.ApplyResources(this.btnDelete, "btnDelete");
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Click += new System.EventHandler(this.OnDelete);
			// 
			// btnSnapOn
			// 
			resources.ApplyResources(this.btnSnapOn, "btnSnapOn");
			this.btnSnapOn.Name = "btnSnapOn";
			this.btnSnapOn.Click += new System.EventHandler(this.OnSnapOn);
			// 
			// grpObject
			// 
			resources.ApplyResources(this.grpObject, "grpObject");
			this.grpObject.BackColorInternal = System.Drawing.Color.Transparent;
			this.grpObject.Controls.Add(this.numDepth);
			this.grpObject.Controls.Add(this.numHeight);
			this.grpObject.Controls.Add(this.numWidth);
			this.grpObject.Controls.Add(this.lblPathValue);
			this.grpObject.Controls.Add(this.lblPath);
			this.grpObject.Controls.Add(this.lblDepth);
			this.grpObject.Controls.Add(this.lblHeight);
			this.grpObject.Controls.Add(this.lblWidth);
			this.grpObject.Name = "grpObject";
			// 
			// numDepth
			// 
			this.numDepth.BackColor = System.Drawing.Color.Transparent;
			this.numDepth.Editable = false;
			this.numDepth.LabelWidth = 24;
			resources.ApplyResources(this.numDepth, "numDepth");
			this.numDepth.Name = "numDepth";
			this.numDepth.Value = 1;
			this.numDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			this.numHeight.Editable = false;
			this.numHeight.LabelWidth = 24;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.Name = "numHeight";
			this.numHeight.Value = 1;
			this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
			this.numWidth.Editable = false;
			this.numWidth.LabelWidth = 24;
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.Name = "numWidth";
			this.numWidth.Value = 1;
			this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Metric;
			// 
			// lblPathValue
			// 
			this.lblPathValue.BackColor = System.Drawing.Color.Transparent;
			this.lblPathValue.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.lblPathValue, "lblPathValue");
			this.lblPathValue.Name = "lblPathValue";
			// 
			// lblPath
			// 
			this.lblPath.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblPath, "lblPath");
			this.lblPath.Name = "lblPath";
			// 
			// lblDepth
			// 
			this.lblDepth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblDepth, "lblDepth");
			this.lblDepth.Name = "lblDepth";
			// 
			// lblHeight
			// 
			this.lblHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// lblWidth
			// 
			this.lblWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// 
			// btnView
			// 
			resources.ApplyResources(this.btnView, "btnView");
			this.btnView.Name = "btnView";
			this.btnView.Click += new System.EventHandler(this.OnView);
			// 
			// SnapEditDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnView);
			this.Controls.Add(this.grpObject);
			this.Controls.Add(this.grpSnapPoints);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.btnNewSnap);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnSnapOn);
			this.Controls.Add(this.previewPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "SnapEditDialog";
			this.Controls.SetChildIndex(this.previewPanel, 0);
			this.Controls.SetChildIndex(this.btnSnapOn, 0);
			this.Controls.SetChildIndex(this.btnDelete, 0);
			this.Controls.SetChildIndex(this.btnEdit, 0);
			this.Controls.SetChildIndex(this.btnNewSnap, 0);
			this.Controls.SetChildIndex(this.btnNew, 0);
			this.Controls.SetChildIndex(this.grpSnapPoints, 0);
			this.Controls.SetChildIndex(this.grpObject, 0);
			this.Controls.SetChildIndex(this.btnView, 0);
			((System.ComponentModel.ISupportInitialize)(this.grpSnapPoints)).EndInit();
			this.grpSnapPoints.ResumeLayout(false);
			this.previewPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpObject)).EndInit();
			this.grpObject.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numDepth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
