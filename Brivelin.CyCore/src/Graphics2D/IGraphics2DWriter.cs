/*
 * A writer that stores a V2DObjectList under a file name and returns a bool.
 */
using System;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

using Brivelin.CyCore.V2D;
namespace Brivelin.CyCore.Graphics2D
{
  public interface IGraphics2DWriter : IWriter
  {
    bool Write(V2DObjectList v2dObjects, String fileName);
  }
}
