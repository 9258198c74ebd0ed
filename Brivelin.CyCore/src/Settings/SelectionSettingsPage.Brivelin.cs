/*
 * Builds the selection settings page's controls from resources. It creates a two-item frame
 * selection option set, a category tree with select-all, select-none and invert buttons, and
 * radius, size and colour editors whose change events go to OnDialogPageChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.ColorSelection;
using Brivelin.CyCore.Controls;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Settings {
  partial class SelectionSettingsPage {
    private System.ComponentModel.IContainer components = null;

    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectionSettingsPage));
      this.frameSelectionOpt = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
      this.lblFrameSelect2 = new System.Windows.Forms.Label();
      this.lblFrameSelect1 = new System.Windows.Forms.Label();
      this.grpSelectableObjects = new System.Windows.Forms.GroupBox();
      this.btnSelectNothing = new System.Windows.Forms.Button();
      this.btnInvertSelection = new System.Windows.Forms.Button();
      this.btnSelectAll = new System.Windows.Forms.Button();
      this.selectableCategoriesTree = new Brivelin.CyCore.Controls.CategoriesTree();
      this.grpSelection = new System.Windows.Forms.GroupBox();
      this.numSelectionRadius = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblSelectionRadius = new System.Windows.Forms.Label();
      this.colSelectionColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
      this.grpHooks = new System.Windows.Forms.GroupBox();
      this.numHookSize = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblHookSize = new System.Windows.Forms.Label();
      this.colHookColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
      ((System.ComponentModel.ISupportInitialize)(this.frameSelectionOpt)).BeginInit();
      this.grpSelectableObjects.SuspendLayout();
      this.grpSelection.SuspendLayout();
      this.grpHooks.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numSelectionRadius)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHookSize)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // frameSelectionOpt
      // 
      this.frameSelectionOpt.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
      valueListItem1.DataValue = "WithinFrame";
      resources.ApplyResources(valueListItem1, "valueListItem1");
      Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
      valueListItem2.DataValue = "HitByFrame";
      resources.ApplyResources(valueListItem2, "valueListItem2");
      this.frameSelectionOpt.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
      this.frameSelectionOpt.ItemSpacingVertical = 2;
      resources.ApplyResources(this.frameSelectionOpt, "optFrameSelection");
      this.frameSelectionOpt.Name = "optFrameSelection";
      this.frameSelectionOpt.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
      // 
      // lblFrameSelect2
      // 
      resources.ApplyResources(this.lblFrameSelect2, "lblFrameSelect2");
      this.lblFrameSelect2.Name = "lblFrameSelect2";
      // 
      // lblFrameSelect1
      // 
      resources.ApplyResources(this.lblFrameSelect1, "lblFrameSelect1");
      this.lblFrameSelect1.Name = "lblFrameSelect1";
      // 
      // grpSelectableObjects
      // 
      this.grpSelectableObjects.Controls.Add(this.btnSelectNothing);
      this.grpSelectableObjects.Controls.Add(this.btnInvertSelection);
      this.grpSelectableObjects.Controls.Add(this.btnSelectAll);
      this.grpSelectableObjects.Controls.Add(this.selectableCategoriesTree);
      resources.ApplyResources(this.grpSelectableObjects, "grpSelectableObjects");
      this.grpSelectableObjects.Name = "grpSelectableObjects";
      this.grpSelectableObjects.TabStop = false;
      // 
      // btnSelectNothing
      // 
      resources.ApplyResources(this.btnSelectNothing, "btnSelectNothing");
      this.btnSelectNothing.Name = "btnSelectNothing";
      this.btnSelectNothing.Click += new System.EventHandler(this.selectNothingBtn_Click);
      // 
      // btnInvertSelection
      // 
      resources.ApplyResources(this.btnInvertSelection, "btnInvertSelection");
      this.btnInvertSelection.Name = "btnInvertSelection";
      this.btnInvertSelection.Click += new System.EventHandler(this.invertSelectionBtn_Click);
      // 
      // btnSelectAll
      // 
      resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
      this.btnSelectAll.Name = "btnSelectAll";
      this.btnSelectAll.Click += new System.EventHandler(this.selectAllBtn_Click);
      // 
      // selectableCategoriesTree
      // 
      this.selectableCategoriesTree.ExtendedCheckBoxes = true;
      resources.ApplyResources(this.selectableCategoriesTree, "selectableCategoriesTree");
      this.selectableCategoriesTree.Name = "selectableCategoriesTree";
      // 
      // grpSelection
      // 
      this.grpSelection.Controls.Add(this.numSelectionRadius);
      this.grpSelection.Controls.Add(this.lblSelectionRadius);
      this.grpSelection.Controls.Add(this.colSelectionColor);
      resources.ApplyResources(this.grpSelection, "grpSelection");
      this.grpSelection.Name = "grpSelection";
      this.grpSelection.TabStop = false;
      // 
      // numSelectionRadius
      // 
      this.numSelectionRadius.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numSelectionRadius, "numSelectionRadius");
      this.numSelectionRadius.Name = "numSelectionRadius";
      this.numSelectionRadius.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
      // 
      // lblSelectionRadius
      // 
      resources.ApplyResources(this.lblSelectionRadius, "lblSelectionRadius");
      this.lblSelectionRadius.Name = "lblSelectionRadius";
      // 
      // colSelectionColor
      // 
      this.colSelectionColor.Color = System.Drawing.Color.White;
      resources.ApplyResources(this.colSelectionColor, "colSelectionColor");
      this.colSelectionColor.Name = "colSelectionColor";
      this.colSelectionColor.ColorChanged += new System.EventHandler(this.OnDialogPageChanged);
      // 
      // grpHooks
      // 
      this.grpHooks.Controls.Add(this.numHookSize);
      this.grpHooks.Controls.Add(this.lblHookSize);
      this.grpHooks.Controls.Add(this.colHookColor);
      resources.ApplyResources(this.grpHooks, "grpHooks");
      this.grpHooks.Name = "grpHooks";
      this.grpHooks.TabStop = false;
      // 
      // numHookSize
      // 
      this.numHookSize.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numHookSize, "numHookSize");
      this.numHookSize.Name = "numHookSize";
      this.numHookSize.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
      // 
      // lblHookSize
      // 
      resources.ApplyResources(this.lblHookSize, "lblHookSize");
      this.lblHookSize.Name = "lblHookSize";
      // 
      // colHookColor
      // 
      this.colHookColor.Color = System.Drawing.Color.White;
      resources.ApplyResources(this.colHookColor, "colHookColor");
      this.colHookColor.Name = "colHookColor";
      this.colHookColor.ColorChanged += new System.EventHandler(this.OnDialogPageChanged);
      // 
      // SelectionSettingsPage
      // 
      this.Controls.Add(this.grpHooks);
      this.Controls.Add(this.grpSelection);
      this.Controls.Add(this.grpSelectableObjects);
      this.Controls.Add(this.lblFrameSelect1);
      this.Controls.Add(this.frameSelectionOpt);
      this.Controls.Add(this.lblFrameSelect2);
      this.Name = "SelectionSettingsPage";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.frameSelectionOpt)).EndInit();
      this.grpSelectableObjects.ResumeLayout(false);
      this.grpSelection.ResumeLayout(false);
      this.grpSelection.PerformLayout();
      this.grpHooks.ResumeLayout(false);
      this.grpHooks.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numSelectionRadius)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHookSize)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private GroupBox grpSelectableObjects;
    private Label lblFrameSelect2;
    private Label lblFrameSelect1;
    private Button btnSelectNothing;
    private Button btnInvertSelection;
    private Button btnSelectAll;
    /// <summary>
    /// Item 0 carries WithinFrame and item 1 carries HitByFrame. The page maps index 0 to
    /// CompleteInFrame and any other index to HitByFrame.
    /// </summary>
    private Infragistics.Win.UltraWinEditors.UltraOptionSet frameSelectionOpt;
    private CategoriesTree selectableCategoriesTree;
    private GroupBox grpSelection;
    private ColorSelector colSelectionColor;
    private GroupBox grpHooks;
    private NumericEditor numSelectionRadius;
    private Label lblSelectionRadius;
    private NumericEditor numHookSize;
    private Label lblHookSize;
    private ColorSelector colHookColor;
  }
}
