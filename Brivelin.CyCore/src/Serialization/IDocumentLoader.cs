/*
 * Loads a Document from a file name or a stream, each taking an EventHandlerList, and exposes an
 * ExceptionStack; it is also an ILoader and an ILoaderPreviewProvider.
 */
using System;
using System.IO;
using Brivelin.CyCore;
using Brivelin.PrilaZo.IO;
using Brivelin.CyCore.Serialization;

namespace Brivelin.CyCore.Serialization
{
  public interface IDocumentLoader : ILoader, ILoaderPreviewProvider
  {
    ExceptionStack BugStack
    {
      get;
    }

    Document Load(
      String fileName, 
      System.ComponentModel.EventHandlerList documentDelegates);

    Document Load(
      System.IO.Stream inStream,
      System.ComponentModel.EventHandlerList documentDelegates);
  }
}
