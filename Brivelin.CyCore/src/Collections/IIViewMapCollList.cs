/*
 * Declares a list contract that returns IViewMap items by index and exposes an IsUnique switch.
 */
using System.Collections;

namespace Brivelin.CyCore.Collections{ 
  public interface IIViewMapCollList : IList
  {
    bool IsUnique{get;set;}

    /// <summary>
    /// Hides the object indexer of IList, so implementers must also implement IList.this
    /// explicitly.
    /// </summary>
    new IViewMap this[int index]{get;set;}
  }
}
