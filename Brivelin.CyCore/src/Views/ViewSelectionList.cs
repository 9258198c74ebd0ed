/*
 * Keeps an ordered list of views alongside a parallel list of selection flags, where index i in
 * one belongs to index i in the other. Each method that adds or removes entries changes both lists
 * together, so the indices used by GetView, IsSelected and SetSelected stay aligned. Views can be
 * gathered from a document, filtered by view-manager type, and new entries start selected.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
//
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore.Views
{
    #region ViewList

  /// <summary>
  /// Defines a list to select Views from a collection of IView.<br />
  /// </summary>
  public class ViewSelectionList : ICopyable<ViewSelectionList>
	{
    /// <summary>
    /// Parallel to views: selected[i] is the flag of views[i].
    /// </summary>
    private readonly List<IView> views;
    private readonly List<bool> selected;

    //
    // Constructors/Destructor
    //

    public ViewSelectionList()
    {
      views = new List<IView>();
      selected = new List<bool>();
    }

    /// <summary>
    /// With a type list, a view is taken only when its view manager's type equals one of the types
    /// or derives from it. Such a view is added once, and views without a ViewMap or view manager
    /// are skipped. A null type list takes every view of the document.
    /// </summary>
    public ViewSelectionList(Document doc, CyCore.Collections.TypeList viewManTypes)
      : this()
    {
      if (doc == null)
        throw new CyUtil.BaseArgumentNullException("doc");

      foreach (IView view in doc.Views)
      {
        if (viewManTypes != null)
        {
          if (view.ViewMap != null && view.ViewMap.ViewMan != null)
          {
            Type vt = view.ViewMap.ViewMan.GetType();
            foreach (Type type in viewManTypes)
            {
              if (vt == type || vt.IsSubclassOf(type))
              {
                Add(view);
                break;
              }
            }
          }
        }
        else
          Add(view);
      }
    }

    /// <summary>
    /// Copies the entries into new lists; the IView objects themselves are shared with source.
    /// </summary>
    public ViewSelectionList(ViewSelectionList source)
    {
      this.views = new List<IView>(source.views.Count);
      selected = new List<bool>(source.selected.Count);
      for (int i = 0; i < source.views.Count; ++i)
        views.Add(source.views[i]);
      for (int i = 0; i < source.selected.Count; ++i)
        selected.Add(source.selected[i]);
    }

    //
    // ICopyable<ViewSelectionList>
    //

    public void CopyValuesTo(ViewSelectionList destination)
    {
      if (object.ReferenceEquals(destination, null))
        throw new CyUtil.BaseArgumentNullException("destination");
      if (object.ReferenceEquals(destination, this))
        return;

      destination.CopyValuesFrom(this);
    }

    /// <summary>
    /// Replaces both lists with source's entries. Copying onto itself is a no-op, which matters
    /// because clearing first would otherwise also empty the source.
    /// </summary>
    public virtual void CopyValuesFrom(ViewSelectionList source)
    {
      if (object.ReferenceEquals(source, null))
        throw new CyUtil.BaseArgumentNullException("source");
      if (object.ReferenceEquals(source, this))
        return;

      // own properties
      this.views.Clear();
      this.selected.Clear();
      this.views.AddRange(source.views);
      this.selected.AddRange(source.selected);
    }

    //
    // Properties
    //

		public int Count
		{
			get { return views.Count; }
		}

    /// <summary>
    /// Counts flags only for non-null views, so a null entry marked selected is not counted.
    /// </summary>
    public int SelectionCount
    {
      get 
      {
        int selectionCount = 0;
        for (int i = 0; i < views.Count; ++i)
          if (views[i] != null && selected[i])
            ++selectionCount;
        return selectionCount;
      }
    }
   
    //
    // Methods
    //

    public int Add(IView view)
    {
      // New views start selected, and duplicates are allowed. The return value is the index of the
      // new entry.
      views.Add(view);
      selected.Add(true);
      return views.Count - 1;
    }

    public bool Contains(IView view)
    {
      return views.Contains(view);
    }

    public void Remove(IView view)
    {
      // Only the first occurrence is removed, together with the flag at the same index.
      int index = views.IndexOf(view);
      if (index >= 0)
      {
				this.views.RemoveAt(index);
				this.selected.RemoveAt(index);
      }
    }

    public IView GetView(int index)
		{
			if (index < 0 || index >= views.Count)
				throw new CyUtil.BaseArgumentOutOfRangeException("index");
			return views[index];
    }

    public bool IsSelected(int index)
    {
			if (index < 0 || index >= selected.Count)
				throw new CyUtil.BaseArgumentOutOfRangeException("index");
			return selected[index];
    }

    public bool IsSelected(IView view)
    {
      // Unknown views report false instead of throwing.
      int index = views.IndexOf(view);
      return (index >= 0 && IsSelected(index));
    }

    /// <summary>
    /// Sets the selected state for the item at the specified index.
    /// </summary>
    /// <param name="index">The index of the item. -1 applies this flag to all items.</param>
    public void SetSelected(int index, bool selected)
    {
      // -1 is a wildcard for all items; any other negative index throws.
      if (index == -1)
      {
        for (int i = 0; i < this.selected.Count; ++i)
          this.selected[i] = selected;
        return;
      }
      //
      if (index < 0 || index >= this.selected.Count)
				throw new CyUtil.BaseArgumentOutOfRangeException("index");
      this.selected[index] = selected;
    }

    public void SetSelected(IView view, bool selected)
    {
      // Views not in the list are ignored. For a duplicated view, only its first entry changes.
      int index = views.IndexOf(view);
      if (index >= 0)
        SetSelected(index, selected);
    }

    public void InvertSelection()
    {
      // Flips every flag.
      for (int i = 0; i < this.selected.Count; ++i)
        this.selected[i] = !this.selected[i];
    }
  }

#endregion ViewList
}
