/*
 * Dialog page for Snap3dSettings. UpdateDialogData moves every property between the settings
 * object and the controls, in the direction its argument selects. The constructor either builds
 * the controls at once or only prepares resources for later.
 */
using System;

using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Settings {
  public partial class Snap3dSettingsPage : CyUserDialogPage {
    public Snap3dSettingsPage()
        : this(false) {
    }

    /// <summary>
    /// With true, the page is marked preinitialized and only loads resources; with false,
    /// PostInitialize runs immediately.
    /// </summary>
    public Snap3dSettingsPage(bool preInitialize) {
      if (preInitialize) {
        preInitialized = true;
        InitResources();
      }
      else {
        PostInitialize();
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Calls made during a transfer return None, and the flag is reset in finally. With false the
    /// controls are filled (GotData); with true they are written back (WroteData).
    /// </summary>
    protected override UpdateDialogDataResult UpdateDialogData(Boolean updateDialogData) {
      if (updatingDialogData) {
        return UpdateDialogDataResult.None;
      }
      Snap3dSettings settings = Data as Snap3dSettings;
      if (settings == null) {
        return UpdateDialogDataResult.Failed;
      }

      updatingDialogData = true;
      try {
        if (!updateDialogData) {
          snapPointsVisibilityCheck.Checked = settings.SnapPointsVisible;
          snapPointRadiusNumEdit.Value = (Int64)settings.SnapPointRadius;
          snapPointColorSelector.Color = settings.SnapPointColor;
          snapPointHighlightColorSelector.Color = settings.SnapPointHighlightColor;
          snapPointTransparencyNumEdit.Value = (Decimal)settings.SnapPointTransparency;

          showMeasurementsCheck.Checked = settings.ShowMeasurements;

          return UpdateDialogDataResult.GotData;
        }
        else {
          settings.SnapPointsVisible = snapPointsVisibilityCheck.Checked;
          // The decimal radius is truncated to int, and the transparency is converted between
          // double and decimal in each direction.
          settings.SnapPointRadius = (int)snapPointRadiusNumEdit.Value;
          settings.SnapPointColor = snapPointColorSelector.Color;
          settings.SnapPointHighlightColor = snapPointHighlightColorSelector.Color;
          settings.SnapPointTransparency = (double)snapPointTransparencyNumEdit.Value;

          settings.ShowMeasurements = showMeasurementsCheck.Checked;

          return UpdateDialogDataResult.WroteData;
        }
      }
      finally {
        updatingDialogData = false;
      }
    }
  }
}
