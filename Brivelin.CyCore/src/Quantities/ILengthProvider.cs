/*
 * Gives a length as a double or as a LengthResult, from untyped options.
 */
namespace Brivelin.CyCore.Quantities
{
  public interface ILengthProvider
  {
    double GetLength(params object[] options);

    LengthResult GetLengthResult(params object[] options);
  }

}
