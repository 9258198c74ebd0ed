/*
 * Holds the 3D snap point display options (visibility, radius, color, highlight color,
 * transparency) and a measurements flag. It carries them between a BrivelinPreview control, a
 * ViewMap3D, a dialog page, a configuration category and a serialization stream. The Apply and
 * Retrieve methods push values to, or pull them from, a preview or a view map. AddDialogPages
 * binds a Snap3dSettingsPage to this instance, ReadDefaults and WriteDefaults use one option per
 * property, and GetObjectData pairs with the protected constructor for serialization under
 * matching key names.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.Preview;

namespace Brivelin.CyCore.Settings {
  [Serializable()]
  public class Snap3dSettings : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider {
    private bool snapPointsVisible;
    private int snapPointRadius;
    private Color snapPointColor;
    private Color snapPointHighlightColor;
    /// <summary>
    /// The dialog editor limits this value to 0 through 1; the constructor starts it at 0.25.
    /// </summary>
    private double snapPointTransparency;

    private bool showMeasurements;

    public Snap3dSettings()
        : base(typeof(BView3D), 0) {
      snapPointsVisible = false;
      snapPointRadius = 10;
      snapPointColor = Color.DarkRed;
      snapPointHighlightColor = Color.Gold;
      snapPointTransparency = 0.25;

      showMeasurements = true;
    }

    public Snap3dSettings(Snap3dSettings source)
        : base(source) {
      CopyValuesFrom(source);
    }

    /// <summary>
    /// Restores the fields from the keys written in GetObjectData. Renaming a key on either side
    /// makes streams written under the old name fail to load, because GetValue throws on a missing
    /// name.
    /// </summary>
    protected Snap3dSettings(SerializationInfo info, StreamingContext context)
        : base(info, context) {
      snapPointsVisible = (Boolean)info.GetValue("snapPointsVisible", typeof(Boolean));
      snapPointRadius = (Int32)info.GetValue("snapPointRadius", typeof(Int32));
      snapPointColor = (Color)info.GetValue("snapPointColor", typeof(Color));
      snapPointHighlightColor = (Color)info.GetValue("snapPointHighlightColor", typeof(Color));
      snapPointTransparency = (Double)info.GetValue("snapPointTransparency", typeof(Double));

      showMeasurements = (Boolean)info.GetValue("showMeasurements", typeof(Boolean));
    }

    public Boolean SnapPointsVisible {
      get { return snapPointsVisible; }
      set { snapPointsVisible = value; }
    }

    public Int32 SnapPointRadius {
      get { return snapPointRadius; }
      set { snapPointRadius = value; }
    }

    public Color SnapPointColor {
      get { return snapPointColor; }
      set { snapPointColor = value; }
    }

    public Color SnapPointHighlightColor {
      get { return snapPointHighlightColor; }
      set { snapPointHighlightColor = value; }
    }

    public double SnapPointTransparency {
      get { return snapPointTransparency; }
      set { snapPointTransparency = value; }
    }

    public Boolean ShowMeasurements {
      get { return showMeasurements; }
      set { showMeasurements = value; }
    }

    public void ApplyToPreview(BrivelinPreview previewControl) {
      previewControl.SnapPointsVisible = SnapPointsVisible;
      previewControl.SnapPointRadius = SnapPointRadius;
      previewControl.SnapPointColor = SnapPointColor;
      previewControl.SnapPointHighlightColor = SnapPointHighlightColor;
      previewControl.SnapPointTransparency = SnapPointTransparency;
      previewControl.MeasurementsVisible = ShowMeasurements;
    }

    public void RetrieveFromPreview(BrivelinPreview previewControl) {
      SnapPointsVisible = previewControl.SnapPointsVisible;
      SnapPointRadius = previewControl.SnapPointRadius;
      SnapPointColor = previewControl.SnapPointColor;
      SnapPointHighlightColor = previewControl.SnapPointHighlightColor;
      SnapPointTransparency = previewControl.SnapPointTransparency;
      ShowMeasurements = previewControl.MeasurementsVisible;
    }

    /// <summary>
    /// The colors go through CopyValuesFrom on the color objects the view map exposes rather than
    /// being assigned, and the radius goes to SnapPointDrawingRadius.
    /// </summary>
    public void ApplyToViewMap(ViewMap3D viewMap) {
      viewMap.SnapPointsVisible = SnapPointsVisible;
      viewMap.SnapPointDrawingRadius = SnapPointRadius;
      viewMap.SnapPointColor.CopyValuesFrom(snapPointColor);
      viewMap.SnapPointHighlightColor.CopyValuesFrom(snapPointHighlightColor);
      viewMap.SnapPointTransparency = SnapPointTransparency;
      viewMap.MeasurementsVisible = ShowMeasurements;
    }

    public void RetrieveFromViewMap(ViewMap3D viewMap) {
      SnapPointsVisible = viewMap.SnapPointsVisible;
      SnapPointRadius = viewMap.SnapPointDrawingRadius;
      // The color fields are filled directly through out parameters, bypassing the property
      // setters.
      viewMap.SnapPointColor.CopyValuesTo(out snapPointColor);
      viewMap.SnapPointHighlightColor.CopyValuesTo(out snapPointHighlightColor);
      SnapPointTransparency = viewMap.SnapPointTransparency;
      ShowMeasurements = viewMap.MeasurementsVisible;
    }

    /// <summary>
    /// A null destination or one that is not a Snap3dSettings is ignored without error.
    /// </summary>
    public override void CopyValuesTo(CyDialogData destination) {
      Snap3dSettings destSettings = destination as Snap3dSettings;
      if (destSettings != null) {
        destSettings.SnapPointsVisible = SnapPointsVisible;
        destSettings.SnapPointRadius = SnapPointRadius;
        destSettings.SnapPointColor = SnapPointColor;
        destSettings.SnapPointHighlightColor = SnapPointHighlightColor;
        destSettings.SnapPointTransparency = SnapPointTransparency;
        destSettings.ShowMeasurements = ShowMeasurements;
      }
    }

    public bool AddDialogPages(CyDialogPageArgs args) {
      if (args == null) {
        return false;
      }

      // The parameterless constructor passes false, so the page runs PostInitialize and builds its
      // controls immediately.
      Snap3dSettingsPage page = new Snap3dSettingsPage();
      page.SetDataReference(this);
      page.ListImage =
          ResourceHelper.LoadBitmap("imgSnap3dSettingsPage");
      page.TreeImage = null;
      if (args.ParentPageNode != null) {
        args.ParentPageNode.PageNodes.Add(page);
      }
      else {
        args.PageContainer.PageNodes.Add(page);
      }

      return true;
    }

    public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
      Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
      if (cat == null) {
        return false;
      }

      // Each option is used only when it is present and non-null; otherwise the field gets the
      // literal in the else branch. The values are unboxed by direct cast, so an option holding a
      // different type throws InvalidCastException.
      Brivelin.PrilaZo.Configuration.CyConfigOption option = cat.Options["SnapPointsVisible"];
      if (option != null && option.Value != null) {
        snapPointsVisible = (Boolean)option.Value;
      }
      else {
        snapPointsVisible = false;
      }

      option = cat.Options["SnapPointRadius"];
      if (option != null && option.Value != null) {
        snapPointRadius = (int)option.Value;
      }
      else {
        snapPointRadius = 10;
      }

      option = cat.Options["SnapPointColor"];
      if (option != null && option.Value != null) {
        snapPointColor = (Color)option.Value;
      }
      else {
        snapPointColor = Color.Black;
      }

      option = cat.Options["SnapPointHighlightColor"];
      if (option != null && option.Value != null) {
        snapPointHighlightColor = (Color)option.Value;
      }
      else {
        snapPointHighlightColor = Color.Red;
      }

      option = cat.Options["SnapPointTransparency"];
      if (option != null && option.Value != null) {
        snapPointTransparency = (double)option.Value;
      }
      else {
        snapPointTransparency = 0.0;
      }

      option = cat.Options["ShowMeasurements"];
      if (option != null && option.Value != null) {
        showMeasurements = (Boolean)option.Value;
      }
      else {
        showMeasurements = true;
      }

      // Returns true whenever a category exists, even if every property fell back to its literal.
      return true;
    }

    public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
      Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
      if (cat == null) {
        return false;
      }

      // Writes use the indexer with a second argument of true, while reads omit it. A null option
      // leaves that one value unsaved while the others are still written. Unlike
      // SelectionSettings.WriteDefaults, other options in the category are not cleared.
      Brivelin.PrilaZo.Configuration.CyConfigOption option = cat.Options["SnapPointsVisible", true];
      if (option != null) {
        option.Value = snapPointsVisible;
      }

      option = cat.Options["SnapPointRadius", true];
      if (option != null) {
        option.Value = snapPointRadius;
      }

      option = cat.Options["SnapPointColor", true];
      if (option != null) {
        option.Value = snapPointColor;
      }

      option = cat.Options["SnapPointHighlightColor", true];
      if (option != null) {
        option.Value = snapPointHighlightColor;
      }

      option = cat.Options["SnapPointTransparency", true];
      if (option != null) {
        option.Value = snapPointTransparency;
      }

      option = cat.Options["ShowMeasurements", true];
      if (option != null) {
        option.Value = showMeasurements;
      }

      // Returns whether the configuration persisted the changes.
      return cat.Configuration.PersistChanges();
    }

    public override object Clone() {
      return new Snap3dSettings(this);
    }

    /// <summary>
    /// Base data is written first, matching the deserializing constructor, which calls base(info,
    /// context) before reading its own keys. The keys here must stay identical to the ones read
    /// there.
    /// </summary>
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
      base.GetObjectData(info, context);

      info.AddValue("snapPointsVisible", SnapPointsVisible);
      info.AddValue("snapPointRadius", SnapPointRadius);
      info.AddValue("snapPointColor", SnapPointColor);
      info.AddValue("snapPointHighlightColor", SnapPointHighlightColor);
      info.AddValue("snapPointTransparency", SnapPointTransparency);

      info.AddValue("showMeasurements", ShowMeasurements);
    }
  }
}
