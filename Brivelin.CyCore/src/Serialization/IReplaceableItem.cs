/*
 * An item with a text, a missing flag and a ReplaceItem call that takes a parent and an index.
 */
namespace Brivelin.CyCore.Serialization
{
  public interface IReplaceableItem
  {
    string Text
    {
      get;
    }

    bool IsMissing
    {
      get;
    }

    bool ReplaceItem(object parent, int index);
  }
}
