/*
 * A chunked-file exception contract extended with a settable BFoil property.
 */
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCore.Serialization
{
  public interface IDocumentException : Brivelin.PrilaZo.IO.IChunkedFileException
  {
    Brivelin.CyCore.BFoil Foil
    {
      get;
      set;
    }
  }
}
