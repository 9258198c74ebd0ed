using System;

using Brivelin.PrilaZo;

using Brivelin.CyCore.Collections;


namespace Brivelin.CyCore.UndoRedo
{
  /// <summary>
  /// Information for an undo or redo data entry.
  /// </summary>
  public class UndoRedoData
  {
    #region Private Members

    /// <summary>
    /// Indicating whether undo or redo is presented.
    /// </summary>
    private readonly bool isUndo;

    /// <summary>
    /// The original UndoRedoEntry to be processed.
    /// </summary>
    private readonly UndoRedoEntry undoRedoEntry;

    /// <summary>
    /// Referenced BaseObjects. To be supplied if <see cref="BaseObjectEventDataUDR.OperationType"/>
    /// of the <see cref="UndoRedoEntry.EventArgs"/> is equal to
    /// <see cref="BaseObjectOperation.Insert"/> and the instances have been deleted or erased.
    /// </summary>
    private BaseObjectCollList additionalObjects;

    /// <summary>
    /// User data.
    /// </summary>
    private object additionalData;

    /// <summary>
    /// A tag object.
    /// </summary>
    private object tag;

    #endregion  // Private Members


    #region Constructor

    /// <summary>
    /// Initializes a new UndoRedoData object.
    /// </summary>
    /// <param name="isUndo">indicating whether it is undo or redo</param>
    /// <param name="undoRedoEntry">the undo/redo entry to handle</param>
    public UndoRedoData(bool isUndo, UndoRedoEntry undoRedoEntry)
    {
      // The entry is required, while the additional objects, data and tag are optional and may
      // stay null.
      if (undoRedoEntry == null)
        throw new BaseArgumentNullException("undoRedoEntry");

      // isUndo tells the handler which direction to apply the entry in.
      this.isUndo = isUndo;
      this.undoRedoEntry = undoRedoEntry;
    }

    #endregion  // Constructor


    #region Public Attributes

    /// <summary>
    /// Indicating whether it is undo or redo.
    /// </summary>
    public bool IsUndo
    {
      get { return isUndo; }
    }

    /// <summary>
    /// The undo/redo entry to handle.
    /// </summary>
    public UndoRedoEntry UndoRedoEntry
    {
      get { return undoRedoEntry; }
    }

    /// <summary>
    /// Referenced BaseObjects. To be supplied if <see cref="BaseObjectEventDataUDR.OperationType"/>
    /// of the <see cref="UndoRedoEntry.EventArgs"/> is equal to
    /// <see cref="BaseObjectOperation.Insert"/> and the instances have been deleted or erased.
    /// </summary>
    public BaseObjectCollList AdditionalObjects
    {
      get { return additionalObjects; }
      set { additionalObjects = value; }
    }

    /// <summary>
    /// Some additional data.
    /// </summary>
    public object AdditionalData
    {
      get { return additionalData; }
      set { additionalData = value; }
    }

    /// <summary>
    /// Object tag.
    /// </summary>
    public object Tag
    {
      get { return tag; }
      set { tag = value; }
    }

    #endregion  // Public Attributes
  }
}
