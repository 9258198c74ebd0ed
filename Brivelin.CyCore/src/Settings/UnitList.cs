using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Settings {
  /// <summary>
  /// The units of <see cref="UnitSettings"/>, indexed by the number of their
  /// <see cref="UnitType"/> or by a <see cref="UnitKind"/>.
  /// </summary>
  public class UnitList {
    private readonly Unit[] units;

    public UnitList(Unit[] units) {
      this.units = units;
    }

    public int Length {
      get { return units.Length; }
    }

    public Unit this[int index] {
      get { return units[index]; }
      set { units[index] = value; }
    }

    public Unit this[UnitKind kind] {
      get { return units[(int)kind]; }
    }

    public Unit this[UnitType type] {
      get { return units[(int)type]; }
      set { units[(int)type] = value; }
    }
  }
}
