using System;

namespace Brivelin.CyCatalog
{
  /// <summary>
  ///   Provides data for an event that can be handled by a method of type
  ///   <see cref="CatalogVisibilityEventHandler"/>. Holds information about the
  ///   catalog's current view.
  /// </summary>
  public class CatalogVisibilityEventArgs : EventArgs
  {
    /// <summary>
    ///   Holds information about a <see cref="CyCatalog"/> event's visibility data.
    /// </summary>
    /// <param name="databaseVisible">
    ///   True, if the database view or filter lists are visible, false otherwise.
    /// </param>
    public CatalogVisibilityEventArgs (bool databaseVisible)
    {
      // Only a snapshot of the flag at construction time; the value cannot change afterwards
      // because there is no setter.
      dbVisible = databaseVisible;
    }
#region Properties
    /// <summary>
    ///   True, if database view or filter lists are visible, false otherwise.
    /// </summary>
    public bool DatabaseVisible
    {
      get
      {
        return dbVisible;
      }
    }
#endregion
#region Data
    /// <summary>
    ///   Holds the visibility data.
    /// </summary>
    private bool dbVisible;
#endregion
  }
}
