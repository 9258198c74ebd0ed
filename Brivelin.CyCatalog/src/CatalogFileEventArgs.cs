using System;

namespace Brivelin.CyCatalog
{
  /// <summary>
  ///   Provides data for an event that can be handled by a method of type
  ///   <see cref="CatalogFileEventHandler"/>. Represents an abstract file
  ///   of the catalog and holds the path name of the file.
  /// </summary>
  /// <remarks>Used by a number of <see cref="CyCatalog"/> events.</remarks>
  public class CatalogFileEventArgs : EventArgs
  {
    /// <summary>
    ///   Holds event data for a <see cref="CyCatalog"/> event with an abstract osb04 file.
    /// </summary>
    /// <param name="fileName">The file's path name. Cannot be NULL.</param>
    public CatalogFileEventArgs (string fileName)
    {
      // The path is stored as given; nothing here checks it for null or whether the file exists.
      this.fileName = fileName;
    }
#region Data
    /// <summary>
    ///   Holds the path name of the abstract osb04 file.
    /// </summary>
    private string fileName;
#endregion
  }
}
