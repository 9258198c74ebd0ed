using Brivelin.CyCore;

namespace Brivelin.PlugIns.OpeningConstruction.Tools {

public partial class ElementTool {

  /// <summary>
  /// The bars the tool places; the values are the sub types of the element properties.
  /// </summary>
  public enum ElementToolType {
    Mullion = 0,
    Transom = 1
  }

  public ElementTool(Document doc, BViewConstruction viewFoil, ElementToolType toolType) :
    this(doc, viewFoil, (int)toolType) {
  } // constructor
} // class ElementTool
} // namespace Brivelin.PlugIns.OpeningConstruction.Tools
