/*
 * A loader that reads a named file into a V2DObjectList.
 */
using Brivelin.CyCore.V2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCore.Graphics2D
{
  public interface IGraphics2DLoader : ILoader
  {
    V2DObjectList Load(string fileName);
  }
}
