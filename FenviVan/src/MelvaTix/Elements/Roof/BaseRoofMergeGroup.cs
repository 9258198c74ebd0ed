/*
 * Merges the roof shapes held as children into one combined roof, so that intersecting roofs trim
 * each other's surfaces and gain shared hips and valleys. RebuildSurfaces collects each child's
 * CyRoofStyle. InnerMergeStyles then levels their minimum heights, unions an inverted solid per
 * roof, cuts every recorded crease surface against that union, and refines hip and valley edges
 * through CalcRoofEdgeInfo and HandleGridLines. The field diffCreaseList is shared by these steps:
 * an entry's position plus one is the material index that tags its faces when they are built and
 * when they are extracted. RebuildTree and ReplaceRoofInDocument run surface merge, solid
 * construction and dormer wall updates in that order behind a progress dialog, and CreateLayer
 * caches merged layer styles in ShowSnapLines.
 */
namespace FenviVan.MelvaTix.Elements.Roof
{
  using System;
  using System.Collections.Generic;
  using System.Runtime.Serialization;
  using FenviVan.MelvaTix.IxreTia;
  using FenviVan.MelvaTix.Elements.Beams;
  using FenviVan.MelvaTix.Elements.Common;
  using FenviVan.MelvaTix.GeoTools;
  using Brivelin.CyAEC;
  using Brivelin.CyAEC.Elements;
  using Brivelin.CyAEC.Elements.Roof;
  using Brivelin.CyAEC.Model;
  using Brivelin.CyCore;
  using Brivelin.CyCore.Collections;
  using Brivelin.CyGUI;
  using Brivelin.CyGUI.Base;
  using Brivelin.CyMath;
  using Brivelin.CyMath.Collections;
  using Brivelin.CyMath.Geo2D;
  using Brivelin.CyMath.Geo3D;
  using Brivelin.CyRoof;
  using Brivelin.CySolid;
  using Brivelin.CySolid.Collections;
  using Brivelin.PrilaZo;
  using ResourceHelper = FenviVan.MelvaTix.ResourceHelper;

  /// <summary>
  /// Base class for roof definitions
  /// </summary>
  [Serializable()]
  public class BaseRoofMergeGroup : AECElement, IAECTreeElement, ICloneable
  {
    #region DocumentReplaceParameter

    /// <summary>
    /// Carries the arguments for ReplaceRoofInDocument: the child roof to replace or detach, the
    /// roof taken in its place, and whether the merge of surfaces runs again afterwards.
    /// </summary>
    public class DocumentReplaceParameter
    {
      /// <summary>
      /// Wird ausgetaucht bzw. neu an der selben Postion (im Foil) ins Dokument eingefügt.
      /// </summary>
      public BaseRoofShape oldRoof;

      /// <summary>
      /// Neue Kinder des Merge-Roofs
      /// </summary>
      public BaseRoofShape newRoof;

      /// <summary>
      /// Berechen der Dachflächen inkl. Kehlen, Grate etc.
      /// </summary>
      public Boolean computeSurfaces;

      /// <summary>
      /// Alter Roof nicht im Dokument enthalten. 
      /// Wird nur aus dem Merge-Dach entfernt
      /// </summary>
      public Boolean removeOldRoof;

      #region construktor

      public DocumentReplaceParameter()
      {
      }

      /// <summary>
      /// Takes all four field values from src; the roof references are shared with src, not cloned.
      /// </summary>
      public DocumentReplaceParameter(DocumentReplaceParameter src)
      {
        this.oldRoof = src.oldRoof;
        this.newRoof = src.newRoof;
        this.computeSurfaces = src.computeSurfaces;
        this.removeOldRoof = src.removeOldRoof;
      }

      /// <summary>
      /// removeOldRoof keeps its default of false, so ReplaceRoofInDocument replaces the old roof
      /// instead of detaching it.
      /// </summary>
      public DocumentReplaceParameter(BaseRoofShape oldRoof, BaseRoofShape newRoof, Boolean computeSurfaces)
      {
        this.oldRoof = oldRoof;
        this.newRoof = newRoof;
        this.computeSurfaces = computeSurfaces;
      }

      #endregion construktor

    }

    #endregion DocumentReplaceParameter

    /// <summary>
    /// Margin used by the helper boxes: they reach this far, plus one, below the lowest roof point,
    /// past each end of a section's base line, and beyond the overhang.
    /// </summary>
    private const Double roofCreaseExtenstionZ = 20;

    /// <summary>
    /// Edge type ids compared with CyRoofEdgeInfo.TypeID in HandleGridLines and passed to
    /// CyRoofSurface.FindEdge in SearchBottomSecondEdge.
    /// </summary>
    private const Int32 edgeTypeRidge = 1;

    private const Int32 edgeTypeEaves = 4;

    private const Int32 edgeTypeHip = 8;

    private const Int32 edgeTypeValley = 9;

    #region construction

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseRoofMergeGroup"/> class.
    /// </summary>
    public BaseRoofMergeGroup(Document doc, BStory story)
    : base(doc)
    {
      // Only this constructor and the ParentStory setter assign the story; the copy constructor
      // does not set it.
      this.ParentStory = story;
    }

    /// <summary>
    /// Kopiert den SourceRoof ohne Kinder!
    /// </summary>
    /// <param name="source"></param>
    public BaseRoofMergeGroup(BaseRoofMergeGroup source)
      : base(source)
    {
    }

    /// <summary>
    /// Constructor for serializing
    /// </summary>
    protected BaseRoofMergeGroup(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    /// <summary>
    /// Populates a SerializationInfo with the data needed to serialize the target object.
    /// </summary>
    /// <param name="info">The SerializationInfo to populate.</param>
    /// <param name="context">The destination (Brivelin.CyCore.CloneContext) for this serialization.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
    }

    /// <summary>
    /// Gets a copy of the instance.
    /// </summary>
    public override Object Clone()
    {
      // The copy constructor brings no children across, and a fresh guid keeps the copy distinct
      // from its source.
      BaseRoofMergeGroup newObj = new BaseRoofMergeGroup(this);
      newObj.objectGuid = Guid.NewGuid();
      return newObj;
    }

    public override Object CloneUndo()
    {
      // Calls the base implementation directly rather than the override below: types is null,
      // cloning is recursive with no stop type, and guids are changed; the result is null if the
      // base returns another type.
      BaseRoofMergeGroup newObj =
        base.CloneWithChildren(null, true, null, true) as BaseRoofMergeGroup;
      return newObj;
    }

    #endregion construction

    #region init

    /// <summary>
    /// Insert view reps to Viewman2D
    /// </summary>
    public override void Insert2DRep(ViewMan2D viewMan)
    {
      // A group with no solids adds nothing to the 2D view.
      if (this.solids.Count < 1)
      {
        return;
      }

      base.Insert2DRep(viewMan);
    }

    /// <summary>
    /// Insert view reps to Viewman3D
    /// </summary>
    public override void Insert3DRep(ViewMan3D viewMan)
    {
      // Same guard as Insert2DRep: the 3D view gets nothing while there are no solids.
      if (this.solids.Count < 1)
      {
        return;
      }

      base.Insert3DRep(viewMan);
    }

    /// <summary>
    /// Add aec element as my child
    /// </summary>
    /// <param name="childElement"></param>
    /// <param name="undoRedo">Undo or Redo</param>
    /// <returns>Index</returns>
    public override int AddChildElement(IAECElement childElement, Boolean undoRedo)
    {
      // Only roof shapes may become children; any other element raises an exception instead of
      // being added.
      BaseRoofShape roof = childElement as BaseRoofShape;
      if (roof != null)
      {
        return base.AddChildElement(childElement, undoRedo);
      }
      else
      {
        throw new Exception("wrong object - type");
      }
    }

    /// <summary>
    /// Construct the solid. This is implemented by each derived class.
    /// </summary>
    public override void ConstructSolidGeometry()
    {
      // Builds the solids of the child roofs without a progress dialog.
      this.ConstructSolidGeometryEx(false);
    }

    /// <summary>
    /// Liest dei grundausbildung und Randhöhe aus und baut neu auf
    /// </summary>
    public override void OnReconstructSolidGeometry()
    {
      // Solids are rebuilt only when the surface merge of all layers succeeded; RebuildSurfaces
      // returns false after logging an exception.
      if (this.RebuildSurfaces(true, false))
      {
        this.ConstructSolidGeometryEx(false);
      }
    }

    /// <summary>
    /// Recalculate geometry based on properties, and reset references as nescessary.
    /// </summary>
    public override void OnReconstructReferences()
    {
      base.OnReconstructReferences();
    }

    /// <summary>
    /// Clone this object with all children - recursive
    /// </summary>
    /// <param name="types"></param>
    /// <param name="recursive"></param>
    /// <param name="recursiveStop">Clone this object with all children - recursive</param>
    /// <param name="guidsBeOver">Ändert ggf. auch die Guids auf den Kindern</param>
    /// <returns></returns>
    public override AECElement CloneWithChildren(TypeList types, Boolean recursive,
      Type recursiveStop, Boolean guidsBeOver)
    {
      // Starts from a copy without children; when recursive is false the copy is returned with no
      // children at all.
      BaseRoofMergeGroup newObj = new BaseRoofMergeGroup(this);

      if (recursive == true)
      {
        foreach (AECElement aecEle in this.Children)
        {
          BaseRoofShape baseRoof = aecEle as BaseRoofShape;
          if (baseRoof != null)
          {
            BaseRoofShape c_baseRoof =
              baseRoof.CloneWithChildren(types, recursive, recursiveStop, guidsBeOver) as
              BaseRoofShape;
            // The cloned roof takes the document and story of its source roof before it is
            // attached with undoRedo false.
            c_baseRoof.Document = baseRoof.Document;
            c_baseRoof.ParentStory = baseRoof.ParentStory;
            newObj.AddChildElement(c_baseRoof, false);
          }
          else
          {
            AECElement child = aecEle.CloneWithChildren(types, recursive, recursiveStop, guidsBeOver);
            child.Document = baseRoof.Document;
            newObj.AddChildElement(child, false);
          }
        }
      }
      return newObj;
    }

    /// <summary>
    /// Gets the name (type) of this object.
    /// </summary>
    public override string GetTypeName(TypeNameCase nameCase)
    {
      // Every case, and the fallback, returns the same resource string.
      switch (nameCase)
      {
        case TypeNameCase.Plural:
          return ResourceHelper.GetString("strRoofMergeGroup");
        case TypeNameCase.Singular:
          return ResourceHelper.GetString("strRoofMergeGroup");
        case TypeNameCase.Proper:
          return ResourceHelper.GetString("strRoofMergeGroup");
      }
      return ResourceHelper.GetString("strRoofMergeGroup");
    }

    /// <summary>
    /// Updates after a modify event in a child.
    /// </summary>
    /// <param name="eventArgs"></param>
    public override void UpdateModified(BaseObjectEventArgs eventArgs)
    {
      // If the base handling throws, the error is logged and the method returns without looking at
      // the sender.
      try
      {
        base.UpdateModified(eventArgs);
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return;
      }

      try
      {
        if (eventArgs.Sender is BaseRoofShape)
        {
          switch (eventArgs.Description)
          {
            case BaseObjectEventDescription.Add:
            case BaseObjectEventDescription.ChangeCoordinates:
            case BaseObjectEventDescription.Modify:
            case BaseObjectEventDescription.Update:
            case BaseObjectEventDescription.ChangeCoordinatesAdd:
              Boolean reactive = eventArgs.Reactive;
              break;
          }
        }
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
      }
    }

    /// <summary>
    /// Determines if this element is handled by the AEC manager for intersection routines
    /// </summary>
    public override Boolean IsHandledByAECManagerIntersection()
    {
      return true;
    }

    /// <summary>
    /// Overriden in derived elements to initialize delegates
    /// </summary>
    /// <param name="reason">Reason for the mutation</param>
    public override void InitDelegates(TreeMutationReason reason)
    {
      base.InitDelegates(reason);
    }

    /// <summary>
    /// Update tree with new update data object
    /// </summary>
    /// <param name="undoMode"></param>
    /// <param name="updateData"></param>
    /// <param name="reactive"></param>
    /// <param name="replace"></param>
    /// <param name="sendEvents"></param>
    public override void UpdateTree(Document.UndoMode undoMode, Object updateData,
      Boolean reactive, Boolean replace, Boolean sendEvents)
    {
      base.UpdateTree(undoMode, updateData, reactive, replace, sendEvents);
    }

    /// <summary>
    /// Called after all children have been updated
    /// </summary>
    /// <param name="initializeResult"></param>
    public override void FinalizeUpdate(Boolean initializeResult)
    {
      // Runs only after the base has finalized the children, so the foil already holds the updated
      // elements.
      base.FinalizeUpdate(initializeResult);

      // Fehlende Referenzen (kann wenn aus der Kehlung ein "flacher" RoofWindow entsteht) im BaseRoof-Merge entstehen.
      // Im Allgemeinen verschwinden diese Elmente aufgrund der Referenzprüfung in der BaseRoofShape-RebuildTree.
      // Dennoch lassen sich diese Fälle mit Drittkonstruktionen nicht gänzlich ausschließen.
      try
      {
        // Any exception from this cleanup is swallowed, so finalizing the update never fails
        // because of it.
        BaseRoofShape.RemoveParentlessElementsFromFoil(this.Document, this.Foil);
      }
      catch
      {
      }
    }

    #endregion init

    #region rebuild

    /// <summary>
    /// Recalculates BaseRoofShapeDependencies of all ancestors.
    /// CyRoofs werden nur ausgetauscht.
    /// </summary>
    public virtual void RebuildTree(AECElement sender, Object data)
    {
      // The returned flag decides whether the finally block turns clipping back on.
      Boolean disableClipping = AECManager.DisableClipping();
      CyProgressDialog progressDialog = null;
      // Clears DormerToolBase's roof surface buffer before the group is rebuilt.
      DormerToolBase.ClearRoofSurfaceBuffer();
      try
      {
        //// Die Dächer sind schon updated, falls eines der Inhalt sich ändert

        BaseBeamArea rafterPointChanged = data as BaseBeamArea;
        if (rafterPointChanged != null)
        {
          rafterPointChanged.RebuildTree(null, null);
        }

        BaseRoofShape oldRoofPara = null;
        // A buffered roof is applied only when data is one of this group's own children; any other
        // shape is ignored.
        BaseRoofShape roofParaChanged = data as BaseRoofShape;
        if (roofParaChanged != null)
        {
          int idx = this.Children.IndexOf(roofParaChanged);
          if (idx >= 0)
          {
            oldRoofPara = roofParaChanged.ShapeProps.TheRoofBuffer;
          }
        }

        if (oldRoofPara != null)
        {
          // Swaps in the roof held in TheRoofBuffer and then clears the buffer, so the same
          // buffered roof is not applied twice.
          roofParaChanged.ReplaceRoof(oldRoofPara, false);
          roofParaChanged.ShapeProps.TheRoofBuffer = null;
        }

        progressDialog = new CyProgressDialog();

        progressDialog.Text = ResourceHelper.GetString("strRoofMergeProgressTitle");
        progressDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressInitializing");
        progressDialog.ShowBothBars = false;
        progressDialog.Show(Application.MDIWindow);
        // Six steps; the six increments below bring the bar to its maximum.
        progressDialog.OverallMaximum = 6;

        progressDialog.OverallText = ResourceHelper.GetString("strRoofMergeProgressMerging");
        progressDialog.OverallValue += 1;
        // The result is not checked here, so solids are built even when the merge logged an error,
        // unlike in OnReconstructSolidGeometry.
        this.RebuildSurfaces(true, false);

        progressDialog.OverallValue += 1;
        progressDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressTitle");
        progressDialog.OverallValue += 1;
        this.ConstructSolidGeometryEx(false);
        progressDialog.OverallValue += 1;
        progressDialog.OverallText = ResourceHelper.GetString("strProgressRoofUpdateDormerWalls");
        progressDialog.OverallValue += 1;
        // Walls run after the solids, so they update against the newly built roof geometry.
        this.UpdateDormerWalls();
        progressDialog.OverallValue += 1;

      }
      catch (Exception ex)
      {
        // Errors are logged and the method returns normally; the finally block still restores
        // clipping and closes the dialog.
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
      }
      finally
      {
        if (disableClipping == true)
        {
          AECManager.EnableClipping();
        }

        if (progressDialog != null)
        {
          progressDialog.Close();
          progressDialog = null;
        }
      }
    }

    /// <summary>
    /// UpdateDormerWalls
    /// </summary>
    private Boolean UpdateDormerWalls()
    {
      // Walls are searched recursively through the whole subtree and each is updated in turn; the
      // result is true when at least one wall was found, and false when none was found or an
      // exception was logged.
      Boolean wasClipped = AECManager.DisableClipping();
      try
      {
        BaseObjectCollList walls = this.FindChildren(typeof(BaseWall), true);
        if (walls.Count > 0)
        {
          foreach (BaseWall wall in walls)
          {
            AECManager.UpdateOneWall(wall, false);
          }
        }

        return (walls.Count > 0);
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return false;
      }
      finally
      {
        if (wasClipped == true)
        {
          AECManager.EnableClipping();
        }
      }
    }

    /// <summary>
    /// Roof im Dokument ersetzen.
    /// Je XY-Form ist immer nur ein Roof zugelassen. Deshalb wird bei einer Änderung des X und Y-Types
    /// (OnRebuildTree) anstatt des ursprünglichen Roofs dieser Methode aufgerufen.
    /// Platzhalter-Roof wird entfernt
    /// </summary>
    public Boolean ReplaceRoofInDocument(DocumentReplaceParameter para)
    {
      // A null parameter changes nothing and reports failure.
      if (para == null)
      {
        return false;
      }

      CyProgressDialog progressDialog = null;
      Boolean disableAllViewMans = false;
      try
      {
        BaseRoofShape oldBaseRoof = null;

        // When both roofs are given, the old one must be a direct child; otherwise the exception
        // is caught below and false is returned before the tree is touched. If either roof is
        // null, no roof is swapped, but the group is still rebuilt and reinserted.
        if (para.newRoof != null && para.oldRoof != null)
        {
          Int32 idx = this.Children.IndexOf(para.oldRoof);
          if (idx < 0)
          {
            throw new Exception("The Roof is'n a child BaseRoofMergeGroup");
          }

          oldBaseRoof = para.oldRoof;
        }

        progressDialog = new CyProgressDialog();

        progressDialog.Text = ResourceHelper.GetString("strRoofStructureProgressTitle");
        progressDialog.OverallText = ResourceHelper.GetString("strRoofStructureProgressInitializing");
        progressDialog.ShowBothBars = false;
        progressDialog.Show(Application.MDIWindow);

        // The maximum counts remove, replace, surfaces (2), solids (2), insert (2), walls (2) and
        // view managers, which adds up to 11. If computeSurfaces is false the bar does not reach
        // the end.
        Int32 max = 1 + 1 + 2 + 2 + 2 + 2 + 1;
        progressDialog.OverallMaximum = max;

        // The flag is kept so the finally block turns all view managers back on only when this
        // call reports it.
        disableAllViewMans = RennotraUtils.GetDisableAllViewMans(this.Document);
        progressDialog.OverallValue += 1;
        // The foil is captured before removal so that the tree is reinserted into the same foil
        // further down.
        BFoil oldFoil = this.Foil;
        // The whole tree leaves the document before its children change, and returns to it after
        // the surfaces and solids are rebuilt.
        this.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);

        progressDialog.OverallValue += 1;
        if (oldBaseRoof != null)
        {
          // Die Zuordnung sehen wir hier nicht!
          if (para.removeOldRoof)
          {
            // Only detaches the old roof from this group; no replacement takes its place.
            this.RemoveChildElement(para.oldRoof, false);
          }
          else
          {
            // The old child stays in the group and takes on the new roof through ReplaceRoof.
            oldBaseRoof.ReplaceRoof(para.newRoof, false);
          }
        }

        // With computeSurfaces false the merge is skipped, and the solids are built from the
        // surfaces as they stand.
        if (para.computeSurfaces)
        {
          progressDialog.OverallText = ResourceHelper.GetString(
            "strProgressComputeRoofstyle");
          progressDialog.OverallValue += 1;
          this.RebuildSurfaces(true, false);
          progressDialog.OverallValue += 1;
        }

        progressDialog.OverallText = ResourceHelper.GetString(
          "strRoofMergeProgressConstructSolidGeometry");
        progressDialog.OverallValue += 1;
        this.ConstructSolidGeometryEx(false);
        progressDialog.OverallValue += 1;
        progressDialog.OverallText = ResourceHelper.GetString(
          "strProgressRoofInsertComponents");
        progressDialog.OverallValue += 1;
        this.InsertTreeToDocument(TreeArgs.defaultTreeArgs, oldFoil, true);
        progressDialog.OverallValue += 1;
        progressDialog.OverallText = ResourceHelper.GetString("strProgressRoofUpdateDormerWalls");
        progressDialog.OverallValue += 1;
        this.UpdateDormerWalls();
        progressDialog.OverallValue += 1;

        // The last unit counts the view manager step that the finally block performs.
        progressDialog.OverallValue += 1;

        return true;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return false;
      }
      finally
      {
        if (progressDialog != null)
        {
          progressDialog.Close();
          progressDialog = null;
        }

        if (disableAllViewMans)
        {
          this.Document.EnableAllViewMans(true);
        }
      }
    }

    /// <summary>
    /// Builds the solid of every child in child order, with an optional dialog that advances by one
    /// per child. The dialog is kept in the shared field construct_progressDialog and is closed and
    /// cleared in finally. An exception is logged and stops the loop, so later children keep their
    /// old solids.
    /// </summary>
    public void ConstructSolidGeometryEx(Boolean showProgress)
    {
      try
      {
        this.construct_progressDialog = null;
        if (showProgress)
        {
          this.construct_progressDialog = new CyProgressDialog();

          this.construct_progressDialog.Text = ResourceHelper.GetString("strRoofMergeProgressTitle");
          this.construct_progressDialog.OverallText = ResourceHelper.GetString(
            "strRoofMergeProgressConstructSolidGeometry");
          this.construct_progressDialog.ShowBothBars = false;
          this.construct_progressDialog.Show(Application.MDIWindow);
          this.construct_progressDialog.OverallMaximum = this.Children.Count;
        }

        // Every child is cast to BaseRoof by the foreach loop.
        foreach (BaseRoof roof in this.Children)
        {
          roof.ConstructSolidGeometry();

          if (this.construct_progressDialog != null)
          {
            this.construct_progressDialog.OverallValue += 1;
          }
        }
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
      }
      finally
      {
        if (this.construct_progressDialog != null)
        {
          this.construct_progressDialog.Close();
          this.construct_progressDialog = null;
        }
      }
    }

    /// <summary>
    /// Creates the shared dialog used during RebuildSurfaces. With 3 children the maximum is 1 + 3
    /// * 2 = 7, or 3 + 3 * 4 = 15 when all layers are merged. The field is cleared first, so a
    /// dialog from an earlier call is never reused.
    /// </summary>
    private void ShowProgess(Boolean all, Boolean showProgress)
    {
      this.construct_progressDialog = null;
      if (showProgress)
      {
        this.construct_progressDialog = new CyProgressDialog();

        this.construct_progressDialog.Text = ResourceHelper.GetString("strRoofMergeProgressTitle");
        this.construct_progressDialog.OverallText = ResourceHelper.GetString("strRoofMergeProgressTitleInitializing");
        this.construct_progressDialog.ShowBothBars = false;
        this.construct_progressDialog.Show(Application.MDIWindow);
        // One unit per child for styles and one per child for merging, plus one for the edge pass.
        // With all layers, each cladding merge adds one unit per child plus one.
        this.construct_progressDialog.OverallMaximum = 1 + this.Children.Count * 2;

        if (all)
        {
          this.construct_progressDialog.OverallMaximum = 3 + this.Children.Count * 4;
        }
      }
    }

    /// <summary>
    /// Changes the text only while a dialog exists, so it is harmless when progress was not
    /// requested.
    /// </summary>
    private void ShowProgessText()
    {
      if (this.construct_progressDialog != null)
      {
        this.construct_progressDialog.OverallText = ResourceHelper.GetString("strRoofMergeProgressMerging");
      }
    }

    /// <summary>
    /// Eigenschaften für Unterelemente herschreiben
    /// </summary>
    public Boolean RebuildSurfaces(Boolean allLayers, Boolean showProgress)
    {
      try
      {
        // A new empty list drops the layer styles that CreateLayer cached, so they are recomputed
        // against the fresh merge.
        this.ShowSnapLines = new List<RoofSolidHelpElement>();

        this.ShowProgess(allLayers, showProgress);

        // Each child rebuilds its own surfaces first; only children whose RebuildSurfaces returned
        // true add their roof style to the merge.
        List<CyRoofStyle> rstyles = this.RebuildSurfacesStyles(allLayers);
        this.ShowProgessText();

        // The main roof styles are merged first; each MergeStyles call starts a new
        // diffCreaseList, so no layer mixes with another.
        this.MergeStyles(rstyles);

        // The bottom and top claddings are merged as two separate sets, taking the cladding of
        // every roof child whether or not that child's rebuild succeeded.
        if (allLayers)
        {
          List<AECRoofElement> baseRoofs = this.GetBaseRoofs();
          List<CyRoofStyle> rbottom = new List<CyRoofStyle>();
          foreach (AECRoofElement baseRoof in baseRoofs)
          {
            rbottom.Add(baseRoof.RoofCladdingBottom);
          }
          this.MergeStyles(rbottom);

          List<CyRoofStyle> rtop = new List<CyRoofStyle>();
          foreach (AECRoofElement baseRoof in baseRoofs)
          {
            rtop.Add(baseRoof.RoofCladdingTop);
          }
          this.MergeStyles(rtop);
        }

        // True even when some children failed to rebuild; false only after a logged exception.
        return true;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return false;
      }
      finally
      {
        if (this.construct_progressDialog != null)
        {
          this.construct_progressDialog.Close();
          this.construct_progressDialog = null;
        }
      }
    }

    /// <summary>
    /// Returns the layer style for one roof child. The cache is built on first use, and a cached
    /// entry is reused when TestCreate returns false for it. Otherwise every child's layer is
    /// computed, stored in helpEle.Tag and cached. The index comes from GetBaseRoofs, in the same
    /// order Compute follows, so for the second roof child idx is 1 and styles[1] is returned.
    /// </summary>
    public CyRoofStyle CreateLayer(AECRoofElement baseRoofEle, RoofSolidHelpElement helpEle)
    {
      try
      {
        CyRoofStyle createdRoofstyle = null;
        // Before the first RebuildSurfaces the cache is null; building it here runs a full merge
        // with a progress dialog.
        if (ShowSnapLines == null)
        {
          this.RebuildSurfaces(true, true);
        }
        if (ShowSnapLines == null)
        {
          return null;
        }

        List<AECRoofElement> baseRoofs = this.GetBaseRoofs();
        Int32 idx = baseRoofs.IndexOf(baseRoofEle);
        // An element that is not one of this group's roof children gets no layer.
        if (idx < 0)
        {
          return null;
        }

        RoofSolidHelpElement snapLineEle = null;
        foreach (RoofSolidHelpElement ele in this.ShowSnapLines)
        {
          // An entry for which TestCreate returns false is taken as matching helpEle and ends the
          // search.
          if (RoofSolidHelpElement.TestCreate(helpEle, ele) == false)
          {
            snapLineEle = ele;
            break;
          }
        }

        if (snapLineEle != null)
        {
          Section.RoofStyleListHolder md = snapLineEle.Tag as Section.RoofStyleListHolder;
          if (md.styles != null)
          {
            if (md.styles != null)
            {
              createdRoofstyle = md.styles[idx];
            }
          }
        }
        else
        {
          // Neu berechnen
          Section.RoofStyleListHolder md = new Section.RoofStyleListHolder(this.Compute(helpEle));
          // The new result is cached only when Compute produced a list; a null list leaves the
          // cache unchanged and returns null.
          if (md != null && md.styles != null)
          {
            helpEle.Tag = md;
            this.ShowSnapLines.Add(helpEle);
            createdRoofstyle = md.styles[idx];
          }
        }

        return createdRoofstyle;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return null;
      }
    }

    /// <summary>
    /// Creates one layer style per roof child at the help element's distance and layer properties,
    /// links it back to its roof, and merges the whole set so the layers trim each other like the
    /// main roofs. The list follows GetBaseRoofs order; it is null after a logged exception.
    /// </summary>
    private List<CyRoofStyle> Compute(RoofSolidHelpElement helpelelment)
    {
      try
      {
        List<AECRoofElement> baseRoofs = this.GetBaseRoofs();

        List<CyRoofStyle> stylelist = new List<CyRoofStyle>();
        foreach (AECRoofElement baseRoof in baseRoofs)
        {
          CyRoofStyle rstyle =
            CyRoofStyle.CreateLayer(baseRoof.Roof, helpelelment.distance, helpelelment.layerProps);
          rstyle.BaseObjectReference = baseRoof;
          stylelist.Add(rstyle);
        }
        this.MergeStyles(stylelist);

        return stylelist;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return null;
      }
    }

    /// <summary>
    /// Unlike CreateLayer this never caches: every call recomputes the layers of all children and
    /// returns the one for baseRoofEle. It returns null for a roof that is not a child, and when
    /// Compute fails, because indexing a null list throws here and is caught.
    /// </summary>
    public CyRoofStyle ComputeLayer(AECRoofElement baseRoofEle, RoofSolidHelpElement helpEle)
    {
      try
      {
        List<AECRoofElement> baseRoofs = this.GetBaseRoofs();
        Int32 idx = baseRoofs.IndexOf(baseRoofEle);
        if (idx < 0)
        {
          return null;
        }

        List<CyRoofStyle> stylelist = this.Compute(helpEle);
        return stylelist[idx];
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return null;
      }
    }

    #endregion rebuild

    #region public Property

    /// <summary>
    /// ParentStory (public for update indent)
    /// </summary>
    public BStory ParentStory
    {
      // Reads and writes myParentStory, which only the document constructor and this setter
      // assign.
      get
      {
        return this.myParentStory;
      }
      set
      {
        this.myParentStory = value;
      }
    }

    /// <summary>
    /// Filters the children to roof elements and keeps their order; CreateLayer and ComputeLayer
    /// depend on this order to index into the style lists.
    /// </summary>
    private List<AECRoofElement> GetBaseRoofs()
    {
      List<AECRoofElement> childroofs = new List<AECRoofElement>();
      foreach (AECElement aROof in this.Children)
      {
        AECRoofElement baseRoof = aROof as AECRoofElement;
        if (baseRoof != null)
        {
          childroofs.Add(baseRoof);
        }
      }
      return childroofs;
    }

    /// <summary>
    /// Adds one progress unit per roof child, whether or not its rebuild succeeded.
    /// </summary>
    private List<CyRoofStyle> RebuildSurfacesStyles(Boolean allLayers)
    {
      List<CyRoofStyle> stylelist = new List<CyRoofStyle>();
      List<AECRoofElement> baseRoofs = this.GetBaseRoofs();
      foreach (AECRoofElement baseRoof in baseRoofs)
      {
        if (baseRoof.RebuildSurfaces(allLayers) == true)
        {
          stylelist.Add(baseRoof.Roof);
        }

        if (this.construct_progressDialog != null)
        {
          this.construct_progressDialog.OverallValue += 1;
        }
      }

      return stylelist;
    }

    #endregion public Property

    #region helpers

    /// <summary>
    /// Gets poly3list from crease.
    /// </summary>
    public Poly3List GetRoofPolygons0(CyRoofCreaseBase crease)
    {
      // Collects the surfaces of a crease that point to a RoofCrease through their crease data
      // reference, provided the crease belongs to a section. Dormer surfaces are left out. A
      // crease with no qualifying surfaces yields an empty list, which callers take as nothing to
      // record.
      Poly3List polyList = new Poly3List();

      for (Int32 i = 0; i < crease.GetSurfaceCount(); i++)
      {
        CyRoofSurface rs = crease.GetSurface(i);

        RoofCrease baseCrease = rs.Crease.CreaseDataReference as RoofCrease;

        if (baseCrease != null && crease.ParentSection != null)
        {
          // Gehört die Fläche zum Dormer
          if (rs.IsFromDormer == true)
          {
            continue;
          }

          polyList.Add(rs);
        }
      }

      return polyList;
    }

    /// <summary>
    /// Zur Berechnung der Innenseite (eigentlich flach wie beim Außen- aber für den CalcRoofEdgeInfo-Algorithmus)
    /// </summary>
    private Solid CreateReverseInvertSolid(CyRoofStyle rstyle, CyRoofSection rsec)
    {
      try
      {
        CyRoofCreaseBase rcrease = rsec.GetCrease(0);
        Double baseRoofZ = rcrease.EavesHeight;

        Double minZ = rstyle.Min.z - roofCreaseExtenstionZ - 1;
        // If the style minimum lies above the eaves, the box shrinks to one unit below the eaves
        // so its height stays positive.
        if (minZ > baseRoofZ)
        {
          minZ = baseRoofZ - 1;
        }

        Double outerExtY = roofCreaseExtenstionZ;
        Double extY = rcrease.Overhang + roofCreaseExtenstionZ;
        Double hei = baseRoofZ - minZ;

        Line3 l1 = new Line3(rsec.BaseLine);
        // attach to this point "is" the platt
        Vector3 dif = l1.p2 - l1.p1;
        Vector3 p1Size = new Vector3(outerExtY * 2 + dif.Length, extY, hei);

        // Platt erzeugen

        Solid lift = new Solid();
        lift.Box(p1Size);

        Matrix34 transform = (Matrix34.Translation(-outerExtY, -extY, minZ)) *
          Matrix34.FromTwoPoints(l1.p1, l1.p2);

        lift.Transform(new Matrix4(transform));

        return lift;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return null;
      }
    }

    /// <summary>
    /// Zur Berechnung der Aussenseite
    /// </summary>
    private Solid CreateInvertSolid(CyRoofStyle rstyle)
    {
      // Builds the inverted solid of a style for the outside. For each non-verge section it unions
      // the inverted solids of every crease's surfaces, removes that section's box from
      // CreateReverseInvertSolid, and adds the result to the total. It records a diffCreaseList
      // entry per crease that has surfaces; null means a logged exception.
      Solid console = null;
      try
      {
        console = new Solid();
        Solid solidRSection;
        for (Int32 i = 0; i < rstyle.GetSectionCount(); i++)
        {
          CyRoofSection rsec = rstyle.GetSection(i);
          CyRoofCreaseBase rcrease0 = rsec.GetCrease(0);

          if (rcrease0.IsVerge == true)
          {
            continue;
          }

          solidRSection = new Solid();
          for (Int32 j = 0; j < rsec.GetCreaseCount(); j++)
          {
            Solid invPolyLift = new Solid();
            CyRoofCreaseBase rcrease = rsec.GetCrease(j);

            Poly3List polys = this.GetRoofPolygons0(rcrease);
            if (polys.Count > 0)
            {
              Section.SectionCreaseInfo md0 = new Section.SectionCreaseInfo(rsec, rcrease, null);
              this.diffCreaseList.Add(md0);
              // After the add, Count equals the entry's index plus one, the same material index
              // that MergeSurface uses as idx + 1 to pick these faces out again.
              Int32 createindex = this.diffCreaseList.Count;

              foreach (Poly3 rs in polys)
              {
                Solid surface = AECRoofElement.CreateRoofsurfaceInvertSolid(false, rstyle,
                  rs as CyRoofSurface, createindex, 0);
                if (surface != null)
                {
                  invPolyLift = Solid.Union(invPolyLift, surface);
                }
              }

              solidRSection = Solid.Union(solidRSection, invPolyLift);
            }
          }

          Solid inOverhang = this.CreateReverseInvertSolid(rstyle, rsec);
          if (inOverhang != null)
          {
            solidRSection.Difference(inOverhang);
          }

          console.Union(solidRSection);
        }


        return console;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return null;
      }
    }

    /// <summary>
    /// Shortcut for the first crease of the section.
    /// </summary>
    private Solid CreateSolidInvertSolid(CyRoofStyle cyroof, CyRoofSection sec)
    {
      return this.CreateSolidInvertSolid(cyroof, sec, 0);
    }

    /// <summary>
    /// Builds a box spanning the whole style height along a section's base line: from 21 below the
    /// minimum to 1 above the maximum, 40 longer than the base line and overhang + 20 deep.
    /// Example: a minimum of 300 and a maximum of 800 give a height of 801 - 279 = 522. For a
    /// crease after the first, the box shifts along y by the x coordinate where the previous
    /// crease's rafter line meets this one.
    /// </summary>
    private Solid CreateSolidInvertSolid(CyRoofStyle cyroof, CyRoofSection sec, Int32 creaseIdx)
    {
      try
      {
        CyRoofCreaseBase crease0 = sec.GetCrease(creaseIdx);

        Double maxz = cyroof.Max.z + 1;
        Double minZ = cyroof.Min.z - roofCreaseExtenstionZ - 1;
        // Guards against an inverted range so the box height stays positive.
        if (minZ > maxz)
        {
          minZ = maxz - 1;
        }

        Double extX = roofCreaseExtenstionZ;
        Double extY = crease0.Overhang + roofCreaseExtenstionZ;
        Double newHeight = maxz - minZ;

        Line3 baseLine = new Line3(sec.BaseLine);
        // attach to this point "is" the platt
        Vector3 dif = baseLine.p2 - baseLine.p1;
        Vector3 size = new Vector3(extX * 2 + dif.Length, extY, newHeight);

        Solid solidPlatt = new Solid();
        solidPlatt.Box(size);

        Double overhangCorrect = 0;
        if (creaseIdx > 0)
        {
          Line2 crease0Line = sec.GetCrease(creaseIdx - 1).GetRafterLine();
          Line2 crease1Line = crease0.GetRafterLine();
          IntersectionResult topLineyResult = crease0Line.Intersection(crease1Line);
          if (topLineyResult.IsIntersecting && topLineyResult.Intersection2 != null)
          {
            overhangCorrect = topLineyResult.Intersection2.x;
          }
        }

        Matrix34 transform = (Matrix34.Translation(-extX, -extY + overhangCorrect, minZ)) *
          Matrix34.FromTwoPoints(baseLine.p1, baseLine.p2);
        solidPlatt.Transform(new Matrix4(transform));

        return solidPlatt;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return null;
      }
    }

    /// <summary>
    /// Returns the box for crease 0 only when that crease is a verge with an overhang of at least
    /// 0.001, and when both neighbouring sections keep their base line points at least 0.01 away
    /// from this section's base line. Neighbours wrap around: section 0 of 4 has previous 3 and
    /// next 1.
    /// </summary>
    private Solid CreateGableConsoleXSolid(Int32 rsecIdx, CyRoofStyle cyroof)
    {
      try
      {
        CyRoofSection sec = cyroof.GetSection(rsecIdx);
        CyRoofCreaseBase crease0 = sec.GetCrease(0);

        if (crease0.IsVerge == false)
        {
          return null;
        }

        if (crease0.Overhang < 0.001)
        {
          return null;
        }

        Int32 next = rsecIdx + 1;
        Int32 prev = rsecIdx - 1;

        int roof_scount = cyroof.GetSectionCount();
        if (next >= roof_scount)
        {
          next = 0;
        }

        if (prev < 0)
        {
          prev = roof_scount - 1;
        }

        CyRoofSection nsec = cyroof.GetSection(next);
        CyRoofSection psec = cyroof.GetSection(prev);

        Double prevDist = sec.BaseLine.GetDistanceTo(psec.BaseLine.p1);
        Double nextDist = sec.BaseLine.GetDistanceTo(nsec.BaseLine.p2);

        if (prevDist < 0.01 || nextDist < 0.01)
        {
          return null;
        }

        return this.CreateSolidInvertSolid(cyroof, sec, 0);
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return null;
      }
    }

    /// <summary>
    /// Builds the inverted solid used to cut the other roofs. The first base line point of each
    /// non-dormer section is gathered into a footprint polygon. Verge sections add no solid, but
    /// they still add their point. For each crease with surfaces it records a diffCreaseList entry
    /// with the existing holes, then unions the tagged inverted solids. Creases after the first
    /// that have an overhang lose their CreateSolidInvertSolid box.
    /// </summary>
    private Solid CreateMergeRoofInvertSolid(CyRoofStyle cyroof)
    {
      try
      {
        Poly3 polyMergeDummy = new Poly3();
        Solid solid = new Solid();
        for (Int32 rid = 0; rid < cyroof.GetSectionCount(); rid++)
        {
          CyRoofSection rsec = cyroof.GetSection(rid);

          if (rsec.IsDormer == false)
          {
            Line3 l1 = new Line3(rsec.BaseLine);
            polyMergeDummy.Points.Add(new Vector3(l1.p1));
          }

          CyRoofCreaseBase rcrease0 = rsec.GetCrease(0);
          if (rcrease0.IsVerge == true)
          {
            continue;
          }

          Solid invPolyLift = new Solid();
          for (Int32 j = 0; j < rsec.GetCreaseCount(); j++)
          {
            Solid invPolyLiftHelp = new Solid();
            CyRoofCreaseBase rcrease = rsec.GetCrease(j);
            Poly3List polys = this.GetRoofPolygons0(rcrease);
            if (polys.Count > 0)
            {
              Section.SectionCreaseInfo md0 = new Section.SectionCreaseInfo(rsec, rcrease, null);
              md0.holes = new Poly3List();
              this.diffCreaseList.Add(md0);
              Int32 createindex = this.diffCreaseList.Count;

              foreach (CyRoofSurface rs in polys)
              {
                if (rs.Holes != null && rs.Holes.Count > 0)
                {
                  foreach (CyRoofSurface holerc in rs.Holes)
                  {
                    md0.holes.Add(holerc);
                  }
                }

                Solid surface = AECRoofElement.CreateRoofsurfaceInvertSolid(false, cyroof, rs,
                  createindex, 0);
                if (surface != null)
                {
                  invPolyLiftHelp = Solid.Union(invPolyLiftHelp, surface);
                }
              }

              // Applies only to creases after the first whose overhang exceeds 0.0001; the first
              // crease is never cut here.
              if (j > 0 && rcrease.Overhang > 0.0001)
              {
                Solid inGableConsole = this.CreateSolidInvertSolid(cyroof, rsec, j);
                if (inGableConsole != null)
                {
                  invPolyLiftHelp.Difference(inGableConsole);
                }
              }

              invPolyLift = Solid.Union(invPolyLift, invPolyLiftHelp);
            }
          }
          solid.Union(invPolyLift);
        }

        Boolean bDispose = true;

        BaseRoofShape baserefshape = cyroof.BaseObjectReference as BaseRoofShape;
        // Roofs flagged MergeCrease keep their full inverted solid; all others have the slab below
        // subtracted.
        if (baserefshape != null && FlagSet.AnyFlagsSet(baserefshape.ShapeProps.IsMergeGroupElement,
            (Int32)BaseRoofShape.EnumIsMergeGroupElement.MergeCrease))
        {
          bDispose = false;
        }

        if (bDispose)
        {
          BBox3 mBBox = polyMergeDummy.GetBBox();

          // Boden
          Solid pBoden = new Solid();
          // Example: a footprint box of 1000 by 600 gives a slab of 1040 by 640 by 40, set 20
          // outside the footprint on each side and placed from one below the style minimum.
          Vector3 boden_size = new Vector3(40 + mBBox.Width, 40 + mBBox.Depth, 40);
          pBoden.Box(boden_size);
          pBoden.Translate(new Vector3(mBBox.min.x - 20, mBBox.min.y - 20, cyroof.Min.z - 1));

          Vector3 createLift = new Vector3(0, 0, 42);
          Solid liftDummy = new Solid();
          // A footprint prism 42 high, placed two below the minimum, is cut out of the slab; the
          // slab is then lowered by 21 and subtracted from the roof's solid.
          liftDummy.Sweep(polyMergeDummy, createLift, -1, -1, -1);
          liftDummy.Translate(new Vector3(0, 0, cyroof.Min.z - 2));

          pBoden.Difference(liftDummy);
          pBoden.Translate(new Vector3(0, 0, -21));

          solid.Difference(pBoden);
        }

        return solid;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return null;
      }
    }

    /// <summary>
    /// Contour 0 of device4 is the outline, which the caller sets; every further contour becomes a
    /// hole of the surface. A contour whose plane normal points against the surface normal (dot
    /// product below -0.9) is reversed first, so that holes share the surface's orientation.
    /// Existing holes are cleared only on request.
    /// </summary>
    private void MergeHoles(CyRoofSurface surface, Poly3Ex device4, Boolean removeOldHole)
    {
      if (removeOldHole == true && surface.Holes != null)
      {
        surface.Holes.Clear();
      }

      // Kommen die Löcher noch vor?
      if (device4.Contours.Count > 1)
      {
        Plane plMain = surface.GetPolygonPlane();
        for (Int32 i = 1; i < device4.Contours.Count; i++)
        {
          Plane pl = device4[i].GetPolygonPlane();
          Double result = Vector3.DotProduct(plMain.Normal, pl.Normal);
          if (result < -0.9)
          {
            device4[i].Revert();
          }

          CyRoofSurface rs1 = new CyRoofSurface();
          rs1.SetCoordinates(device4[i]);
          surface.AddHole(rs1);
        }
      }
    }

    /// <summary>
    /// Fügt die Stylelisten zusammen
    /// </summary>
    private void MergeStyles(List<CyRoofStyle> rstyles)
    {
      this.InnerMergeStyles(rstyles);
    }

    /// <summary>
    /// Trims the surfaces of one recorded crease against the union of all inverted solids. Each
    /// surface is rebuilt as a solid tagged idx + 1 and cut by a clone of the union, so the shared
    /// union stays whole for later entries. Its faces with that material become the new surfaces.
    /// </summary>
    private void MergeSurface(Int32 idx, Solid invertSolids)
    {
      try
      {
        Section.SectionCreaseInfo md = this.diffCreaseList[idx] as Section.SectionCreaseInfo;
        CyRoofCreaseBase orgCrease = md.crease;

        Poly3ExList devPolyList = new Poly3ExList();
        foreach (CyRoofSurface oldSurface in orgCrease.Surfaces)
        {
          CyRoofStyle rstyle = orgCrease.ParentSection.ParentRoof;
          Solid invDevPoly = AECRoofElement.CreateRoofsurfaceInvertSolid(true, rstyle,
            oldSurface, idx + 1, -1);

          if (invDevPoly != null)
          {
            // The clone keeps outsideLift unchanged, since the same union is passed for every
            // entry in InnerMergeStyles.
            invDevPoly.Difference(invertSolids.Clone() as Solid);
            Poly3ExList polys = invDevPoly.GetFacesPolysMaterialSpecific(idx + 1, true);
            if (polys != null && polys.Count > 0)
            {
              devPolyList.AddRange(polys);
            }
          }
        }

        if (devPolyList.Count > 0)
        {
          // Results are matched to existing surfaces by position. With 3 surfaces and 2 results,
          // two are overwritten and the third is removed; with 2 surfaces and 4 results, two are
          // overwritten and two are added.
          Int32 count = Util.Min(devPolyList.Count, orgCrease.Surfaces.Count);
          for (Int32 j = 0; j < devPolyList.Count; j++)
          {
            Poly3Ex poly3Ex = devPolyList[j];
            Plane pl = poly3Ex.GetPolygonPlane();
            // Faces whose normal points downward are reversed, so every merged surface faces
            // upward.
            if (pl != null && pl.Normal.z < -0.00001)
            {
              poly3Ex.Revert();
            }

            foreach (Poly3 cont in poly3Ex.Contours)
            {
              PolyTools.RemoveUnnecessaryPoints(cont, 0.00001, 0.00001);
            }
          }
          for (Int32 k = 0; k < count; k++)
          {
            Poly3Ex h2 = devPolyList[k];
            if (h2.ContourCount > 0)
            {
              CyRoofSurface surface = orgCrease.GetSurface(k);
              surface.SetCoordinates(h2[0]);
              this.MergeHoles(surface, h2, true);
            }
          }
          for (Int32 k = count; k < devPolyList.Count; k++)
          {
            Poly3Ex h3 = devPolyList[k];
            if (h3.ContourCount > 0)
            {
              CyRoofSurface newRoofSurface = new CyRoofSurface();
              newRoofSurface.SetCoordinates(h3[0]);
              this.MergeHoles(newRoofSurface, h3, true);
              orgCrease.AddSurface(newRoofSurface);
            }
          }
          // Removes surfaces from the end until the crease holds exactly as many surfaces as there
          // are results.
          for (Int32 l2 = orgCrease.Surfaces.Count; l2 > devPolyList.Count; l2--)
          {
            orgCrease.RemoveSurface(orgCrease.GetSurface(l2 - 1));
          }

          // A hole recorded before the merge returns as a hole of every surface that covers it
          // completely, which is when subtracting the surface from the hole leaves nothing.
          if (md.holes != null && md.holes.Count > 0)
          {
            foreach (CyRoofSurface roofsurface in orgCrease.Surfaces)
            {
              foreach (CyRoofSurface solidsurface in md.holes)
              {
                Poly3List list = new Poly3List();
                list.Add(roofsurface);

                Poly3List res = Poly3W.Difference(solidsurface, list);
                if (res == null || res.Count < 1)
                {
                  // Soll ein Loch werden
                  roofsurface.AddHole(solidsurface);
                }
              }
            }
          }
        }
        else
        {
          // Soll gelöscht werden
          orgCrease.Surfaces.Clear();
        }
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
      }
    }

    /// <summary>
    /// The order matters: every roof's inverted solid must be in the union before any crease is
    /// trimmed, because each crease is cut against all roofs at once. Edge info is computed only
    /// after trimming, so it describes the merged surfaces.
    /// </summary>
    private void InnerMergeStyles(List<CyRoofStyle> rroofs)
    {
      // Bei Rotation -> alle z-Werte auf die gleiche Höhe zurechnen!
      this.diffCreaseList = new List<Section.SectionCreaseInfo>();

      // Finds the lowest minimum over all styles and gives it to every style, so their helper
      // solids share one base. Example: minimums of 250 and 300 both become 250.
      Double min = 1e99;
      foreach (CyRoofStyle rstyle in rroofs)
      {
        min = Util.Min(min, rstyle.Min.z);
        AECRoofElement.RemoveSpacesBetweenEdges(rstyle);
      }

      foreach (CyRoofStyle rstyle in rroofs)
      {
        rstyle.Min.z = min;
      }

      // Meerge invert "Lift"
      Solid outsideLift = new Solid();
      foreach (CyRoofStyle ccc in rroofs)
      {
        Solid invertSolid = this.CreateMergeRoofInvertSolid(ccc);
        if (invertSolid != null)
        {
          outsideLift.Union(invertSolid);
        }

        if (this.construct_progressDialog != null)
        {
          this.construct_progressDialog.OverallValue += 1;
        }
      }

      for (Int32 i = 0; i < this.diffCreaseList.Count; i++)
      {
        MergeSurface(i, outsideLift);
      }

      // Kehlungen hinzufügen
      CalcRoofEdgeInfo setter = new CalcRoofEdgeInfo(rroofs);
      // Assigns edge info, such as hip and valley types, to the merged surfaces; HandleGridLines
      // reads that info.
      setter.Calc();

      // When grid lines changed surfaces, the edge info is computed again so it matches the
      // trimmed geometry.
      if (this.HandleGridLines())
      {
        setter.Calc();
      }

      if (this.construct_progressDialog != null)
      {
        this.construct_progressDialog.OverallValue += 1;
      }
    }

    /// <summary>
    /// Gathers the sloped hip and valley edges of all recorded creases and handles each edge
    /// together with its neighbour edge once. It then rebuilds every surface that received cut
    /// solids. The result is true when at least one surface was queued for cutting, which makes
    /// InnerMergeStyles recompute edge info.
    /// </summary>
    private Boolean HandleGridLines()
    {
      try
      {
        this.compute_diff_info = new List<Section.SectionCreaseInfo>();

        List<ForMergeLine> forMergeLines = new List<ForMergeLine>();

        for (Int32 i = 0; i < this.diffCreaseList.Count; i++)
        {
          Section.SectionCreaseInfo h = this.diffCreaseList[i] as Section.SectionCreaseInfo;
          CyRoofCreaseBase crease1 = h.crease;

          CyRoofEdgeInfo roofEdgeInfo = null;
          foreach (CyRoofSurface cyRoofSurface in crease1.Surfaces)
          {
            foreach (Vector3 v in cyRoofSurface.Points)
            {
              // Each point of a merged surface is read as a CyRoofEdge; points whose edge has no
              // info are skipped.
              CyRoofEdge cyRoofEdge = v as CyRoofEdge;
              roofEdgeInfo = cyRoofEdge.Info;
              if (roofEdgeInfo != null)
              {
                switch (roofEdgeInfo.TypeID)
                {
                  case BaseRoofMergeGroup.edgeTypeHip:
                  case BaseRoofMergeGroup.edgeTypeValley:
                    break;

                  default:
                    // Inside a switch, continue moves on to the next point of the enclosing loop,
                    // so only hip and valley edges go further.
                    continue;
                }

                // Only sloped edges, whose two ends differ in height by more than 0.00001, become
                // merge lines.
                if (Util.Abs(((Vector3)cyRoofEdge).z - cyRoofEdge.P2.z) > 0.00001)
                {
                  forMergeLines.Add(new BaseRoofMergeGroup.ForMergeLine(cyRoofEdge));
                }
              }
            }
          }
        }

        foreach (ForMergeLine ml in forMergeLines)
        {
          if (ml.isTested == true)
          {
            continue;
          }

          CyRoofEdge edge0;
          CyRoofEdge edge1;

          // A failed pair leaves the line untested, so its neighbour's entry can still be tried on
          // its own.
          if (this.HandleGridLine(ml, out edge0, out edge1) == true)
          {
            ml.isTested = true;

            // Neighbour uss ml abgehandelt sein, weil die Info aus CalcRoofEdgeInfo den leftIs holt und im Aufruf dann
            // der einz Section.SectionCreaseInfo übergabe wird bei der Abarbeitung in der MergeGroup.
            // Wichtig ist nur der Bule, die Liste wird nicht weiter benutzt.
            CyRoofEdge neighbour = ml.edge.Info.NeighbourEdge;
            if (neighbour != null)
            {
              // Marks the neighbour's entry as well, so that each hip or valley pair is cut only
              // once.
              foreach (ForMergeLine fml1 in forMergeLines)
              {
                if (fml1.edge.Equals(neighbour))
                {
                  fml1.isTested = true;
                }
              }
            }
          }
        }

        foreach (Section.SectionCreaseInfo g_d in this.compute_diff_info)
        {
          try
          {
            // Surfaces that collected no cut solids stay as they are.
            if (g_d.diffSolids != null && g_d.diffSolids.Count > 0)
            {
              CyRoofStyle rstyle1 = g_d.surface.Crease.ParentSection.ParentRoof;
              Solid invDevPoly = AECRoofElement.CreateRoofsurfaceInvertSolid(true, rstyle1,
                g_d.surface, 1, -1);

              foreach (Solid sol in g_d.diffSolids)
              {
                invDevPoly.Difference(sol);
              }

              Poly3ExList polys = invDevPoly.GetFacesPolysMaterialSpecific(1, true);
              // The surface is replaced only when the cut leaves exactly one face; a split or
              // vanished result leaves it unchanged.
              if (polys != null && polys.Count == 1)
              {
                Poly3Ex poly1 = polys[0];
                if (poly1.ContourCount > 0)
                {
                  foreach (Poly3 cont in poly1.Contours)
                  {
                    PolyTools.RemoveUnnecessaryPoints(cont, 0.00001, 0.00001);
                  }

                  poly1.Revert();
                  g_d.surface.SetCoordinates(poly1[0]);
                  // Existing holes are kept (removeOldHole false), and the new inner contours are
                  // added to them.
                  this.MergeHoles(g_d.surface, poly1, false);
                }
              }
            }
          }
          catch (Exception ex)
          {
            // A failure on one surface is logged, and the loop goes on with the others.
            Logging.Log(this, ex.StackTrace, LoggingType.Error);
          }
        }

        return this.compute_diff_info.Count > 0;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return false;
      }
    }

    /// <summary>
    /// Queues diffSurface to be cut from surface. Entries in compute_diff_info are found by surface
    /// equality, so several neighbours add their solids to one entry. Each solid is the inverted
    /// solid of diffSurface, tagged 2.
    /// </summary>
    private void HandleGridLine(CyRoofSurface surface, CyRoofSurface diffSurface)
    {
      try
      {
        CyRoofStyle roofstyle = diffSurface.Crease.ParentSection.ParentRoof;
        Section.SectionCreaseInfo d_info = null;
        foreach (Section.SectionCreaseInfo i_info in this.compute_diff_info)
        {
          if (i_info.surface.Equals(surface))
          {
            d_info = i_info;
            break;
          }
        }

        if (d_info == null)
        {
          d_info = new Section.SectionCreaseInfo(null, null, surface);
          d_info.diffSolids = new SolidCollList();
          this.compute_diff_info.Add(d_info);
        }

        {
          Solid inDiffPoly = AECRoofElement.CreateRoofsurfaceInvertSolid(false, 
            roofstyle, diffSurface, 2, -1);
          d_info.diffSolids.Add(inDiffPoly);
        }
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
      }
    }

    /// <summary>
    /// Looks up a ridge edge for the merge line and for its neighbour. If their heights match
    /// within 0.002, both surfaces cut each other. Otherwise the higher side is cut by the lower
    /// one, but only when its ridge height lies below the higher end of the eaves edge found from
    /// the other side. Example: ridges at 500 and 450, eaves ends at 480 and 520, so 500 &lt; 520
    /// and surface0 is cut. Missing edges give false.
    /// </summary>
    private Boolean HandleGridLine(ForMergeLine fml, out CyRoofEdge edge0,
      out CyRoofEdge edge1)
    {
      edge0 = null;
      edge1 = null;
      try
      {
        CyRoofEdge output_edge;
        edge0 = this.SearchBottomSecondEdge(fml.edge, out output_edge);
        CyRoofEdge output_edge0;
        edge1 = this.SearchBottomSecondEdge(fml.edge.Info.NeighbourEdge, out output_edge0);

        if (edge0 == null || edge1 == null)
        {
          return false;
        }

        CyRoofSurface surface0 = edge0.Info.ParentSurface;
        CyRoofSurface surface1 = edge1.Info.ParentSurface;
        if (Util.NearEqual(edge0.z, edge1.z, 0.002))
        {
          this.HandleGridLine(surface0, surface1);
          this.HandleGridLine(surface1, surface0);
        }
        else if (edge0.z > edge1.z && output_edge0 != null)
        {
          Double os_edgeZ = Util.Max(output_edge0.z, output_edge0.P2.z);

          if (edge0.z < os_edgeZ)
          {
            this.HandleGridLine(surface0, surface1);
          }
        }
        else if (edge1.z > edge0.z && output_edge != null)
        {
          Double os_edgeZ = Util.Max(output_edge.z, output_edge.P2.z);

          if (edge1.z < os_edgeZ)
          {
            this.HandleGridLine(surface1, surface0);
          }
        }

        // True once both edges were found, even when neither branch queued a cut.
        return true;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return false;
      }
    }

    /// <summary>
    /// On the parent surface of edge0, looks for an eaves edge starting at the lower end of edge0:
    /// P2 when it lies below edge0, otherwise edge0's own point. From that eaves edge it then looks
    /// for a ridge edge. Without an eaves edge, it searches for the ridge at edge0's own point. All
    /// searches use a tolerance of 0.0001. It returns null when edge0 is null or on error.
    /// </summary>
    private CyRoofEdge SearchBottomSecondEdge(CyRoofEdge edge0, out CyRoofEdge output_edge)
    {
      //nur ausgabe
      output_edge = null;

      CyRoofEdge edge1 = null;

      try
      {
        if (edge0 == null)
        {
          return null;
        }

        Vector3 output_xyz = edge0.P2;
        CyRoofSurface surface = edge0.Info.ParentSurface;
        if (output_xyz.z < edge0.z)
        {
          output_edge = surface.FindEdge(edge0, BaseRoofMergeGroup.edgeTypeEaves, output_xyz,
               0.0001);

          if (output_edge != null)
          {
            edge1 = surface.FindEdge(output_edge, BaseRoofMergeGroup.edgeTypeRidge, output_edge.P2, 0.0001);
          }
          else
          {
            edge1 = surface.FindEdge(edge0, BaseRoofMergeGroup.edgeTypeRidge, (Vector3)edge0, 0.0001);
          }
        }
        else
        {
          output_edge = surface.FindEdge(edge0, BaseRoofMergeGroup.edgeTypeEaves, (Vector3)edge0, 0.0001);
          if (output_edge != null)
          {
            edge1 = surface.FindEdge(output_edge, BaseRoofMergeGroup.edgeTypeRidge, (Vector3)output_edge,
              0.0001);
          }
          else
          {
            edge1 = surface.FindEdge(edge0, BaseRoofMergeGroup.edgeTypeRidge, (Vector3)edge0, 0.0001);
          }
        }

        return edge1;
      }
      catch (Exception ex)
      {
        Logging.Log(this, ex.StackTrace, LoggingType.Error);
        return null;
      }
    }

    #endregion helpers

    #region private memebers

    /// <summary>
    /// Recorded creases of the current merge, started again by InnerMergeStyles; an entry's index
    /// plus one is the material tag of its faces.
    /// </summary>
    private List<Section.SectionCreaseInfo> diffCreaseList;

    /// <summary>
    /// Surfaces to cut and the solids to cut them with, started again by each HandleGridLines call.
    /// </summary>
    private List<Section.SectionCreaseInfo> compute_diff_info;

    /// <summary>
    /// Cache of merged layer styles for CreateLayer, stored per help element in its Tag; it is null
    /// until RebuildSurfaces first runs.
    /// </summary>
    private List<RoofSolidHelpElement> ShowSnapLines;

    private BStory myParentStory;

    #region progress

    /// <summary>
    /// Dialog shared by ShowProgess, RebuildSurfacesStyles, InnerMergeStyles and
    /// ConstructSolidGeometryEx; RebuildSurfaces and ConstructSolidGeometryEx each close and clear
    /// it in finally.
    /// </summary>
    private CyProgressDialog construct_progressDialog;

    #endregion progress

    #endregion private memebers

    /// <summary>
    /// Hilfklasse
    /// </summary>
    private class ForMergeLine
    {
      /// <summary>
      /// A sloped hip or valley edge waiting to be paired with its neighbour edge in
      /// HandleGridLines.
      /// </summary>
      public CyRoofEdge edge;

      /// <summary>
      /// Starts false; set once the edge, or its neighbour, has been handled successfully.
      /// </summary>
      public Boolean isTested;

      public ForMergeLine(CyRoofEdge e)
      {
        this.edge = e;
      }
    }
  }
}
