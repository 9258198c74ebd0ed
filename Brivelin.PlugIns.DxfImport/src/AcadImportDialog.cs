/*
 * Shows a preview of a DXF import and lets the user choose which layers and blocks to include. On
 * init it fills in the file path and the import options, then links block entities to their
 * layers. UpdateDialogData either loads the two selection lists from the import data or redraws
 * the preview. Selection changes in either list box go to OnDialogChanged. Import option changes
 * first re-import the data and then go to OnDialogChanged. The preview is first drawn when the
 * view control raises Loaded, and every redraw also refreshes the entity count and the width and
 * height fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Base;
using Brivelin.PlugIns.DxfImport.Controls;

namespace Brivelin.PlugIns.DxfImport
{
  /// <summary>
  /// Dialog that previews an import and lets the user choose layers and blocks; it works on the
  /// AcadImportData set as its Data, and every path that finds no such data does nothing.
  /// </summary>
  public class AcadImportDialog : CyDialog
  {
    #region Private members

    private GroupBox grpDimensions;
    private GroupBox grpPreview;
    private View2DControl view2DControl;
    private GroupBox grpCommon;
    private Label lblElementCountValue;
    private Label lblElementCount;
    private Label lblFile;
    private PathLabel lblFilePath;
    private Label lblHeight;
    private Label lblWidth;
    private Controls.ImportOptionsSelector importOptionsSelector;
    /// <summary>
    /// Set read-only in InitializeComponent, so this field and numWidth only show the bounds that
    /// UpdatePreview computes.
    /// </summary>
    private NumericEditor numHeight;
    private NumericEditor numWidth;
    private TabControl tabControl;
    private TabPage tabPageLayer;
    private TabPage tabPageBlocks;
    private Button btnLayerInvert;
    private Button btnLayerNone;
    private Button btnLayerAll;
    private LayerSelectionListBox layerListBox;
    private Button btnBlocksInvert;
    private Button btnBlocksNone;
    private Button btnBlocksAll;
    private BlockSelectionListBox blockListBox;
    private System.ComponentModel.IContainer components;

    #endregion

    #region Constructors

    /// <summary>
    /// Handlers are attached after InitializeComponent, so designer defaults set during
    /// construction never raise OnDialogChanged.
    /// </summary>
    public AcadImportDialog()
      : base(DialogCreateFlags.Offset | DialogCreateFlags.Size)
    {
      // Must come first, because the subscriptions below use controls that InitializeComponent
      // creates; subscribing earlier would hit null fields.
      this.InitializeComponent();

      this.view2DControl.Loaded += new EventHandler(this.View2DControl_Loaded);
      // Both list boxes send their selection events to the same OnDialogChanged handler, so block
      // and layer changes are handled alike.
      this.blockListBox.BlockSelectionChanged += new EventHandler(this.OnDialogChanged);
      this.layerListBox.LayerSelectionChanged += new EventHandler(this.OnDialogChanged);
      // Option changes go to a separate handler because they rebuild the imported data, not just
      // the selection.
      this.importOptionsSelector.ImportOptionsChanged += new Controls.ImportOptionsChangedEventHandler(this.OnImportOptionsChanged);
    }

    #endregion

    #region Control overrides

    protected override void Dispose(bool disposing)
    {
      // The components container can be null when the designer added no components, so it is
      // checked before disposing.
      if (disposing && (this.components != null)) {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
    {
      var importData = this.Data as AcadImportData;
      if (importData!=null)
      {
        this.lblFilePath.Text = importData.FileName;
        this.importOptionsSelector.ImportOptions = importData.ImportOptions;
        // Block entities must be linked to the layer list before any preview or bounds are built,
        // because AddBounds skips entities whose layer is deselected and treats a missing layer as
        // visible.
        importData.BlockList.RestoreReferences(importData.LayerList);
      }

      // The base call comes after the block references are restored, so anything it triggers works
      // with linked layers.
      base.OnInitDialog (sender, e);
    }

    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      // Setting the list boxes' selections below can raise selection events that call back into
      // this method; the flag turns that re-entry into Skipped instead of a loop.
      if (this.updatingDialogData)
        return UpdateDialogDataResult.Skipped;
      var importData = this.Data as AcadImportData;
      if (importData==null)
        return UpdateDialogDataResult.AbortedNoData;
      
      this.updatingDialogData = true;
      UpdateDialogDataResult result;
      // True pushes the current selection into the preview; false loads the selection lists from
      // the import data.
      if (updateDialogData)
      {
        this.UpdatePreview();
        result = UpdateDialogDataResult.Success;
      }
      else
      {
        // Each setter can raise a selection event that calls back into this method; the flag set
        // above makes those calls return Skipped.
        this.blockListBox.BlockSelection = importData.BlockList;
        this.layerListBox.LayerSelection = importData.LayerList;
        result = UpdateDialogDataResult.Completed;
      }
      // The flag is not reset in a finally block, so an exception in UpdatePreview or the list
      // setters leaves every later update skipped.
      this.updatingDialogData = false;
      return result;
    }

    #endregion

    #region Event handlers

    /// <summary>
    /// The preview needs a loaded view; the handler unsubscribes itself so it draws only on the
    /// first load.
    /// </summary>
    private void View2DControl_Loaded(object sender, EventArgs e)
    {
      this.UpdatePreview();
      // Removing a new delegate instance works because delegates compare equal by target and
      // method, so this removes the one added in the constructor.
      this.view2DControl.Loaded -= new EventHandler(this.View2DControl_Loaded);
    }

    private void OnImportOptionsChanged(object sender, Controls.ImportOptionsChangedEventArgs e)
    {
      var importData = this.Data as AcadImportData;
      // The dialog passes itself to ReImport, and OnDialogChanged below runs whether or not import
      // data was found.
      if (importData!=null)
        importData.ReImport(this);
      this.OnDialogChanged(this, e);
    }

    private void btnLayerAll_Click(object sender, EventArgs e)
    {
      // These buttons only change the list box; any selection event it raises reaches
      // OnDialogChanged through the constructor's subscription.
      this.layerListBox.SelectAll();
    }

    private void btnLayerNone_Click(object sender, EventArgs e)
    {
      this.layerListBox.SelectNone();
    }

    private void btnLayerInvert_Click(object sender, EventArgs e)
    {
      this.layerListBox.SelectionInvert();
    }

    private void btnBlocksAll_Click(object sender, EventArgs e)
    {
      this.blockListBox.SelectAll();
    }

    private void btnBlocksNone_Click(object sender, EventArgs e)
    {
      this.blockListBox.SelectNone();
    }

    private void btnBlocksInvert_Click(object sender, EventArgs e)
    {
      this.blockListBox.SelectionInvert();
    }
    
    #endregion

    #region Private methods

    private void UpdatePreview()
    {
      AcadImportData importData = this.Data as AcadImportData;
      if (importData==null)
        return;

      // Updates stay suspended while the view is cleared and refilled; the finally block turns
      // them back on, fits and repaints even if building the list fails.
      this.view2DControl.DisableUpdate();
      try
      {
        this.view2DControl.ClearView();
        V2DObjectList previewObjects = importData.CreateV2DObjectList(true);
        this.view2DControl.Add(previewObjects, false);
      }
      finally
      {
        // Updates are switched back on before ZoomAll, so the view fits the newly added objects
        // and Refresh then repaints them.
        this.view2DControl.EnableUpdate(false);
        this.view2DControl.ZoomAll();
        this.view2DControl.Refresh();
      }

      // Update labels
      this.lblElementCountValue.Text = string.Format("{0}/{1}", 
        importData.SelectedEntityCount, importData.EntityCount);

      // Width and height cover only selected layers, plus anything the import data adds itself;
      // entities without a layer always count.
      BBox2 bounds = new BBox2();
      importData.BlockList.AddBounds(bounds);
      // ClipBounds runs after the block bounds are gathered, so it works on the full box built
      // from the selected entities.
      importData.ClipBounds(bounds);
      // Bounds start empty in a new BBox2, so Width and Height here come only from what AddBounds
      // and ClipBounds added.
      this.numWidth.Value = bounds.Width;
      this.numHeight.Value = bounds.Height;
    }

    #endregion

    #region Designer generated code

    /// <summary>
    /// Builds the controls and applies localized layout from the resources. It makes both list
    /// boxes check on click and makes the width and height editors non-editable. Button clicks are
    /// wired here, while the other handlers are attached in the constructor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcadImportDialog));
      this.grpDimensions = new System.Windows.Forms.GroupBox();
      this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblHeight = new System.Windows.Forms.Label();
      this.lblWidth = new System.Windows.Forms.Label();
      this.grpPreview = new System.Windows.Forms.GroupBox();
      this.view2DControl = new Brivelin.CyCore.V2D.View2DControl();
      this.grpCommon = new System.Windows.Forms.GroupBox();
      this.importOptionsSelector = new Brivelin.PlugIns.DxfImport.Controls.ImportOptionsSelector();
      this.lblElementCountValue = new System.Windows.Forms.Label();
      this.lblElementCount = new System.Windows.Forms.Label();
      this.lblFile = new System.Windows.Forms.Label();
      this.lblFilePath = new Brivelin.CyGUI.Controls.PathLabel();
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tabPageLayer = new System.Windows.Forms.TabPage();
      this.btnLayerInvert = new System.Windows.Forms.Button();
      this.btnLayerNone = new System.Windows.Forms.Button();
      this.btnLayerAll = new System.Windows.Forms.Button();
      this.layerListBox = new Brivelin.PlugIns.DxfImport.Controls.LayerSelectionListBox();
      this.tabPageBlocks = new System.Windows.Forms.TabPage();
      this.btnBlocksInvert = new System.Windows.Forms.Button();
      this.btnBlocksNone = new System.Windows.Forms.Button();
      this.btnBlocksAll = new System.Windows.Forms.Button();
      this.blockListBox = new Brivelin.PlugIns.DxfImport.Controls.BlockSelectionListBox();
      this.grpDimensions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
      this.grpPreview.SuspendLayout();
      this.grpCommon.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.tabPageLayer.SuspendLayout();
      this.tabPageBlocks.SuspendLayout();
      this.SuspendLayout();
      // 
      // grpDimensions
      // 
      this.grpDimensions.Controls.Add(this.numHeight);
      this.grpDimensions.Controls.Add(this.numWidth);
      this.grpDimensions.Controls.Add(this.lblHeight);
      this.grpDimensions.Controls.Add(this.lblWidth);
      resources.ApplyResources(this.grpDimensions, "grpDimensions");
      this.grpDimensions.Name = "grpDimensions";
      this.grpDimensions.TabStop = false;
      // 
      // numHeight
      // 
      this.numHeight.BackColor = System.Drawing.Color.Transparent;
      this.numHeight.Editable = false;
      this.numHeight.LabelWidth = 24;
      resources.ApplyResources(this.numHeight, "numHeight");
      this.numHeight.MaxValue = 2000000000D;
      this.numHeight.Name = "numHeight";
      this.numHeight.Value = 1D;
      this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      // 
      // numWidth
      // 
      this.numWidth.BackColor = System.Drawing.Color.Transparent;
      this.numWidth.Editable = false;
      this.numWidth.LabelWidth = 24;
      resources.ApplyResources(this.numWidth, "numWidth");
      this.numWidth.MaxValue = 2000000000D;
      this.numWidth.Name = "numWidth";
      this.numWidth.Value = 1D;
      this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
      // 
      // lblHeight
      // 
      resources.ApplyResources(this.lblHeight, "lblHeight");
      this.lblHeight.Name = "lblHeight";
      // 
      // lblWidth
      // 
      resources.ApplyResources(this.lblWidth, "lblWidth");
      this.lblWidth.Name = "lblWidth";
      // 
      // grpPreview
      // 
      this.grpPreview.Controls.Add(this.view2DControl);
      resources.ApplyResources(this.grpPreview, "grpPreview");
      this.grpPreview.Name = "grpPreview";
      this.grpPreview.TabStop = false;
      // 
      // view2DControl
      // 
      this.view2DControl.BackColor = System.Drawing.Color.White;
      this.view2DControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      resources.ApplyResources(this.view2DControl, "view2DControl");
      this.view2DControl.Name = "view2DControl";
      // 
      // grpCommon
      // 
      this.grpCommon.Controls.Add(this.importOptionsSelector);
      this.grpCommon.Controls.Add(this.lblElementCountValue);
      this.grpCommon.Controls.Add(this.lblElementCount);
      this.grpCommon.Controls.Add(this.lblFile);
      this.grpCommon.Controls.Add(this.lblFilePath);
      resources.ApplyResources(this.grpCommon, "grpCommon");
      this.grpCommon.Name = "grpCommon";
      this.grpCommon.TabStop = false;
      // 
      // importOptionsSelector
      // 
      resources.ApplyResources(this.importOptionsSelector, "importOptionsSelector");
      this.importOptionsSelector.Name = "importOptionsSelector";
      // 
      // lblElementCountValue
      // 
      resources.ApplyResources(this.lblElementCountValue, "lblElementCountValue");
      this.lblElementCountValue.Name = "lblElementCountValue";
      // 
      // lblElementCount
      // 
      resources.ApplyResources(this.lblElementCount, "lblElementCount");
      this.lblElementCount.Name = "lblElementCount";
      // 
      // lblFile
      // 
      resources.ApplyResources(this.lblFile, "lblFile");
      this.lblFile.Name = "lblFile";
      // 
      // lblFilePath
      // 
      resources.ApplyResources(this.lblFilePath, "lblFilePath");
      this.lblFilePath.Name = "lblFilePath";
      // 
      // tabControl
      // 
      this.tabControl.Controls.Add(this.tabPageLayer);
      this.tabControl.Controls.Add(this.tabPageBlocks);
      resources.ApplyResources(this.tabControl, "tabControl");
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      // 
      // tabPageLayer
      // 
      this.tabPageLayer.Controls.Add(this.btnLayerInvert);
      this.tabPageLayer.Controls.Add(this.btnLayerNone);
      this.tabPageLayer.Controls.Add(this.btnLayerAll);
      this.tabPageLayer.Controls.Add(this.layerListBox);
      resources.ApplyResources(this.tabPageLayer, "tabPageLayer");
      this.tabPageLayer.Name = "tabPageLayer";
      this.tabPageLayer.UseVisualStyleBackColor = true;
      // 
      // btnLayerInvert
      // 
      resources.ApplyResources(this.btnLayerInvert, "btnLayerInvert");
      this.btnLayerInvert.Name = "btnLayerInvert";
      this.btnLayerInvert.UseVisualStyleBackColor = true;
      this.btnLayerInvert.Click += new System.EventHandler(this.btnLayerInvert_Click);
      // 
      // btnLayerNone
      // 
      resources.ApplyResources(this.btnLayerNone, "btnLayerNone");
      this.btnLayerNone.Name = "btnLayerNone";
      this.btnLayerNone.UseVisualStyleBackColor = true;
      this.btnLayerNone.Click += new System.EventHandler(this.btnLayerNone_Click);
      // 
      // btnLayerAll
      // 
      resources.ApplyResources(this.btnLayerAll, "btnLayerAll");
      this.btnLayerAll.Name = "btnLayerAll";
      this.btnLayerAll.UseVisualStyleBackColor = true;
      this.btnLayerAll.Click += new System.EventHandler(this.btnLayerAll_Click);
      // 
      // layerListBox
      // 
      this.layerListBox.CheckOnClick = true;
      this.layerListBox.FormattingEnabled = true;
      resources.ApplyResources(this.layerListBox, "layerListBox");
      this.layerListBox.Name = "layerListBox";
      // 
      // tabPageBlocks
      // 
      this.tabPageBlocks.Controls.Add(this.btnBlocksInvert);
      this.tabPageBlocks.Controls.Add(this.btnBlocksNone);
      this.tabPageBlocks.Controls.Add(this.btnBlocksAll);
      this.tabPageBlocks.Controls.Add(this.blockListBox);
      resources.ApplyResources(this.tabPageBlocks, "tabPageBlocks");
      this.tabPageBlocks.Name = "tabPageBlocks";
      this.tabPageBlocks.UseVisualStyleBackColor = true;
      // 
      // btnBlocksInvert
      // 
      resources.ApplyResources(this.btnBlocksInvert, "btnBlocksInvert");
      this.btnBlocksInvert.Name = "btnBlocksInvert";
      this.btnBlocksInvert.UseVisualStyleBackColor = true;
      this.btnBlocksInvert.Click += new System.EventHandler(this.btnBlocksInvert_Click);
      // 
      // btnBlocksNone
      // 
      resources.ApplyResources(this.btnBlocksNone, "btnBlocksNone");
      this.btnBlocksNone.Name = "btnBlocksNone";
      this.btnBlocksNone.UseVisualStyleBackColor = true;
      this.btnBlocksNone.Click += new System.EventHandler(this.btnBlocksNone_Click);
      // 
      // btnBlocksAll
      // 
      resources.ApplyResources(this.btnBlocksAll, "btnBlocksAll");
      this.btnBlocksAll.Name = "btnBlocksAll";
      this.btnBlocksAll.UseVisualStyleBackColor = true;
      this.btnBlocksAll.Click += new System.EventHandler(this.btnBlocksAll_Click);
      // 
      // blockListBox
      // 
      this.blockListBox.CheckOnClick = true;
      this.blockListBox.FormattingEnabled = true;
      resources.ApplyResources(this.blockListBox, "blockListBox");
      this.blockListBox.Name = "blockListBox";
      // 
      // AcadImportDialog
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.tabControl);
      this.Controls.Add(this.grpCommon);
      this.Controls.Add(this.grpDimensions);
      this.Controls.Add(this.grpPreview);
      this.Name = "AcadImportDialog";
      this.Controls.SetChildIndex(this.grpPreview, 0);
      this.Controls.SetChildIndex(this.grpDimensions, 0);
      this.Controls.SetChildIndex(this.grpCommon, 0);
      this.Controls.SetChildIndex(this.tabControl, 0);
      this.grpDimensions.ResumeLayout(false);
      this.grpDimensions.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
      this.grpPreview.ResumeLayout(false);
      this.grpCommon.ResumeLayout(false);
      this.grpCommon.PerformLayout();
      this.tabControl.ResumeLayout(false);
      this.tabPageLayer.ResumeLayout(false);
      this.tabPageBlocks.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
  }
}
