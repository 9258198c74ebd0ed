/*
 * A writer that writes a report and returns the outcome as an ExportError.
 */
using Brivelin.PrilaZo.IO;

using Brivelin.CyCore;

using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Export
{
  public interface IReportWriter : IWriter
  {
    ExportError Write();
  }

}
