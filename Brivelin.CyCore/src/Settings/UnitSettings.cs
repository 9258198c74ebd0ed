/*
 * Keeps the program's units, format flags and precision, taken from the global configuration and
 * the static Unit values when created. Copies and clones give the target a new array filled with
 * Clone() of each Unit. Units hands out a live view of this object's own array. Only flags and
 * precision go to and from the stored defaults; the units are never read or written there.
 */
using System;

using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Settings {
  /// <summary>
  /// The units the program shows values in: one <see cref="Unit"/> per <see cref="UnitType"/>
  /// (index = the UnitType value, so index 1 is the length unit), the format flags (imperial) and
  /// the precision. Applying them sets the static Unit format (see Application).
  /// </summary>
  public class UnitSettings : CyDialogData, ICyDialogDefaultsProvider {
    private Unit[] units;
    private UnitFlags flags;
    private int precision;

    /// <summary>
    /// A null global array gives an empty array, and null entries stay null; for example, global
    /// units [a, null] become [clone of a, null].
    /// </summary>
    public UnitSettings() {
      Unit[] globalUnits = GlobalConfig.Units;
      units = new Unit[globalUnits == null ? 0 : globalUnits.Length];
      for (int i = 0; i < units.Length; i++) {
        units[i] = globalUnits[i] == null ? null : (Unit)globalUnits[i].Clone();
      }
      flags = Unit.Flags;
      precision = Unit.Precision;
    }

    public UnitSettings(UnitSettings source)
        : base(source) {
      // CopyTo alone sets all three fields of the new object.
      source.CopyTo(this);
    }

    /// <summary>The units, indexed by <see cref="UnitType"/>.</summary>
    public UnitList Units {
      // Each call wraps the same array, not a copy, so setting an entry through the returned list
      // changes this object's units.
      get { return new UnitList(units); }
    }

    public UnitFlags Flags {
      get { return flags; }
      set { flags = value; }
    }

    public int Precision {
      get { return precision; }
      set { precision = value; }
    }

    public override void CopyValuesTo(CyDialogData destination) {
      if (Object.ReferenceEquals(destination, null)) {
        throw new BaseArgumentNullException("destination");
      }
      UnitSettings destSettings = destination as UnitSettings;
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
      flags = cat.GetValue<UnitFlags>("Flags", UnitFlags.None);
      // A missing stored precision falls back to the current static Unit.Precision, not to a fixed
      // number.
      precision = cat.GetValue<int>("Precision", Unit.Precision);
      return true;
    }

    public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
      Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
      if (cat == null) {
        return false;
      }
      cat.SetValue("Flags", flags);
      cat.SetValue("Precision", precision);
      return cat.Configuration.PersistChanges();
    }

    public override object Clone() {
      return new UnitSettings(this);
    }

    private void CopyTo(UnitSettings destination) {
      // The destination gets a new array, so a UnitList taken from it earlier keeps pointing at
      // the old array.
      destination.units = new Unit[units.Length];
      for (int i = 0; i < units.Length; i++) {
        destination.units[i] = units[i] == null ? null : (Unit)units[i].Clone();
      }
      destination.flags = flags;
      destination.precision = precision;
    }
  }
}
