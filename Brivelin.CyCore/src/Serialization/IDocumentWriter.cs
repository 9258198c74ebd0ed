/*
 * Writes a Document to a file name or a stream, with a showProgress switch and a bool result, and
 * exposes an ExceptionStack.
 */
using System;
using System.IO;
using Brivelin.CyCore.Serialization;
using Brivelin.PrilaZo.IO;


namespace Brivelin.CyCore.Serialization
{
  public interface IDocumentWriter : IBrivelinWriter
  {
    ExceptionStack BugStack
    {
      get;
    }

    bool Write(Document doc, String fileName, bool showProgress);

    bool Write(Document doc, Stream outStream, bool showProgress);
  }
}
