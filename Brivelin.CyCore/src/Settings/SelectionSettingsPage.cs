/*
 * Dialog page that edits a SelectionSettings object. UpdateDialogData copies the colors, radius,
 * hook size and frame mode between the settings and the controls in either direction.
 * OnInitDialogPage hands the settings' selectable type list to the category tree, and the three
 * buttons check all, none or the inverse of the tree's entries.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Controls.ColorSelection;

namespace Brivelin.CyCore.Settings {
  public partial class SelectionSettingsPage : CyUserDialogPage {
    public SelectionSettingsPage()
        : this(false) {
    }

    /// <summary>
    /// With true, only the stored size and title are read from resources and InitializeComponent
    /// waits for PostInitialize; with false, the controls are built at once.
    /// </summary>
    public SelectionSettingsPage(bool preInitialize) {
      if (preInitialize) {
        preInitialized = true;
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SelectionSettingsPage));
        preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
        preInitText = resources.GetString("$this.Text");
      }
      else {
        PostInitialize();
      }
    }

    public override void PostInitialize() {
      base.PostInitialize();
      InitializeComponent();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    void selectAllBtn_Click(object sender, EventArgs e) {
      selectableCategoriesTree.SelectAll();
    }

    void selectNothingBtn_Click(object sender, EventArgs e) {
      selectableCategoriesTree.SelectNone();
    }

    void invertSelectionBtn_Click(object sender, EventArgs e) {
      selectableCategoriesTree.SelectionInvert();
    }

    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
      // A call arriving while values are already being transferred, for example through change
      // events raised by setting a control, returns None instead of running again.
      if (updatingDialogData) {
        return UpdateDialogDataResult.None;
      }
      SelectionSettings settings = Data as SelectionSettings;
      if (settings == null) {
        return UpdateDialogDataResult.Failed;
      }

      // The flag is cleared in finally so that an exception during the transfer does not leave the
      // page refusing all later updates.
      updatingDialogData = true;
      try {
        // With false, the settings are copied into the controls (GotData); with true, the control
        // values are copied back into the settings (WroteData).
        if (!updateDialogData) {
          colSelectionColor.Color = settings.SelectionColor;
          numSelectionRadius.Value = settings.SelectionRadius;

          if (settings.FrameSelection == SelectionSettings.FrameSelectionType.CompleteInFrame) {
            frameSelectionOpt.CheckedIndex = 0;
          }
          else {
            frameSelectionOpt.CheckedIndex = 1;
          }

          colHookColor.Color = settings.HookColor;
          numHookSize.Value = settings.HookSize;

          return UpdateDialogDataResult.GotData;
        }
        else {
          settings.SelectionColor = colSelectionColor.Color;
          // The cast truncates the decimal control value to int.
          settings.SelectionRadius = (int)numSelectionRadius.Value;

          // Any index other than 0 is stored as HitByFrame.
          if (frameSelectionOpt.CheckedIndex == 0) {
            settings.FrameSelection = SelectionSettings.FrameSelectionType.CompleteInFrame;
          }
          else {
            settings.FrameSelection = SelectionSettings.FrameSelectionType.HitByFrame;
          }

          settings.HookColor = colHookColor.Color;
          settings.HookSize = (int)numHookSize.Value;

          return UpdateDialogDataResult.WroteData;
        }
      }
      finally {
        updatingDialogData = false;
      }
    }

    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e) {
      SelectionSettings settings = Data as SelectionSettings;
      if (settings != null) {
        // The selectable type list is handled only here, not in UpdateDialogData, and it is
        // assigned before the base handler runs.
        selectableCategoriesTree.CheckedTypes = settings.SelectableObjectsList;
      }

      base.OnInitDialogPage(sender, e);
    }
  }
}
