/*
 * Gives an area as a double or as an AreaResult, from untyped options.
 */
namespace Brivelin.CyCore.Quantities
{
  public interface IAreaProvider
  {
    double GetArea(params object[] options);

    AreaResult GetAreaResult(params object[] options);
  }

}
