using Brivelin.CyCore;

namespace Brivelin.PlugIns.OpeningConstruction.Tools {

/// <summary>
/// The casement tool by the shape it draws: a <see cref="Constr.Casement"/> tool of the casement
/// properties' sub type for the shape.
/// </summary>
internal class CasementTool : Constr.Casement {

  /// <summary>
  /// The shapes, in the order of the casement properties' sub types.
  /// </summary>
  public enum toolTypes {
    drawRectangle = 0,
    drawPoygon = 1,
    drawEllipse = 2,
    drawArch = 3,
    drawArchHalf = 4,
    drawArchPointed = 5,
    drawArchHalfPointed = 6
  }

  public CasementTool(Document doc, BViewConstruction viewFoil, toolTypes toolType) :
    base(doc, viewFoil, (int)toolType) {
  } // constructor
} // class CasementTool
} // namespace Brivelin.PlugIns.OpeningConstruction.Tools
