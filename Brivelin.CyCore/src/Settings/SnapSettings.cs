using System;

using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Settings {
  /// <summary>
  /// Snapping of the cursor in the 2D and 3D views: whether it is on, the catch radius in pixels,
  /// what is snapped to (lines, line end points) and which object types are snapable.
  /// </summary>
  public class SnapSettings : CyDialogData, ICyDialogDefaultsProvider {
    private bool enabled;
    private int snapRadius;
    private bool snapLines;
    private bool snapLineEndpoints;
    private readonly TypeList snapableObjects;

    public SnapSettings() {
      enabled = true;
      snapRadius = 10;
      snapLines = true;
      snapLineEndpoints = true;
      snapableObjects = new TypeList();
      snapableObjects.IsUnique = true;
      // Every object is snapable at the start; tools add their own types to the list (the plan
      // composition's frame tool adds plan views and plan children).
      snapableObjects.Add(typeof(IBaseObject));
    }

    public SnapSettings(SnapSettings source)
        : base(source) {
      snapableObjects = new TypeList();
      snapableObjects.IsUnique = true;
      source.CopyTo(this);
    }

    public bool Enabled {
      get { return enabled; }
      set { enabled = value; }
    }

    /// <summary>Catch radius in pixels.</summary>
    public int SnapRadius {
      get { return snapRadius; }
      set { snapRadius = value; }
    }

    public bool SnapLines {
      get { return snapLines; }
      set { snapLines = value; }
    }

    public bool SnapLineEndpoints {
      get { return snapLineEndpoints; }
      set { snapLineEndpoints = value; }
    }

    /// <summary>Object types the cursor snaps to.</summary>
    public TypeList SnapableObjects {
      get { return snapableObjects; }
    }

    public override void CopyValuesTo(CyDialogData destination) {
      if (Object.ReferenceEquals(destination, null)) {
        throw new Brivelin.PrilaZo.BaseArgumentNullException("destination");
      }
      SnapSettings destSettings = destination as SnapSettings;
      if (destSettings == null || Object.ReferenceEquals(destination, this)) {
        return;
      }
      CopyTo(destSettings);
    }

    public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
      Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
      if (cat == null) {
        return false;
      }
      enabled = cat.GetValue<bool>("Enabled", true);
      snapRadius = cat.GetValue<int>("SnapRadius", 10);
      snapLines = cat.GetValue<bool>("SnapLines", true);
      snapLineEndpoints = cat.GetValue<bool>("SnapLineEndpoints", true);
      return true;
    }

    public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
      Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
      if (cat == null) {
        return false;
      }
      cat.SetValue("Enabled", enabled);
      cat.SetValue("SnapRadius", snapRadius);
      cat.SetValue("SnapLines", snapLines);
      cat.SetValue("SnapLineEndpoints", snapLineEndpoints);
      return cat.Configuration.PersistChanges();
    }

    public override object Clone() {
      return new SnapSettings(this);
    }

    private void CopyTo(SnapSettings destination) {
      destination.enabled = enabled;
      destination.snapRadius = snapRadius;
      destination.snapLines = snapLines;
      destination.snapLineEndpoints = snapLineEndpoints;
      destination.snapableObjects.Clear();
      foreach (Type type in snapableObjects) {
        destination.snapableObjects.Add(type);
      }
    }
  }
}
