#region Using Directives

using System;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

using Brivelin.PlugIns.Graphics2D;

using Application = Brivelin.CyCore.Application;

#endregion

namespace Brivelin.PlugIns.Graphics2D.Editing
{
  /// <summary>
  /// The ToolCopyParallel allows to create a parallel Copy of an object.
  /// </summary>
  public class ToolCopyParallel : Tool
  {
    /// <summary>
    /// The object whose parallel copies are made; null while the tool waits for the user to pick
    /// one.
    /// </summary>
    private BaseObject     sourceObject;
    private ViewMan2D      viewMan2D;
    /// <summary>
    /// Shared with the cursor and the options control, so edits in the panel change what the next
    /// copy uses without any copying back.
    /// </summary>
    private readonly ToolCopyParallelOptions _options = new ToolCopyParallelOptions();

    /// <summary>
    /// Creates an intially activated tool.
    /// </summary>
    /// <param name="doc">The tool's document object.</param>
    /// <param name="foil">The tool's foil object.</param>
    /// <param name="sourceObject">The source object.</param>
    public ToolCopyParallel(Document doc, BFoil foil,
      BaseObject sourceObject) : base(doc, foil, null, null,
      ExclusiveMode.Undefined)
    {
      // The tool works in the 2D view's own coordinates, so points are not forced onto the working
      // plane.
      restrictToWorkingPlane = false;
      restrictToStartViewMap = true;

      this.InitializeDefaultOptions();

      // Every copy is computed in view coordinates, so a view without a ViewMan2D cannot be served
      // at all.
      this.viewMan2D = startViewMap.ViewMan as ViewMan2D;
      if (this.viewMan2D == null) 
      { 
        throw new BaseNotSupportedException(
          "The parallel copy tool only supports 2D-views."); 
      }

      if (sourceObject != null)
      {
        this.sourceObject = sourceObject;
        // An object that refuses to be copied is dropped, leaving the tool waiting for a selection
        // as if none had been given.
        if (!this.sourceObject.IsMutableBy(Modifications.CopiedByUser))
        { 
          this.sourceObject = null; 
          return; 
        }
        this.InitializeCursor();
      }
    }

    #region Overrides

    /// <summary>
    /// Initiate the activation procedure: 
    /// start observing mouse events and update all views.
    /// </summary>
    public override void OnActivate()
    {
      base.OnActivate();
      
      // The start view is taken again at activation in a 2D view, because the active view may
      // differ from the one seen when the tool was built.
      if (Application.ActiveViewMap.ViewMan is ViewMan2D)
      {
        startViewMap = Application.ActiveViewMap;
        currentViewMap = startViewMap;
        this.viewMan2D = 
          (startViewMap.ViewMan as ViewMan2D);
      }

      UpdateAllViews(ViewUpdateReason.ToolActivated);
    }

    /// <summary>
    /// Called when data are received from the user.
    /// </summary>
    /// <param name="result"></param>
    public override void OnDataReceived(Tool.Result result)
    {
      // A picked object becomes the new source; if it is not a supported type, InitializeCursor
      // throws.
      BaseObject bo = this.resultingObject as BaseObject;
      if (bo != null)
      {
        this.sourceObject = bo;
        this.InitializeCursor();
        UpdateAllViews(ViewUpdateReason.ToolActivated);
      }
      base.OnDataReceived(result);
    }

    /// <summary>
    /// Do procedures to complete the tool operation.
    /// </summary>
    public override Tool.Result Finish(bool aborted)
    {
      Tool.Result result = base.Finish(aborted);

      if (!aborted && result == Tool.Result.Success)
      {
        // if there's no object to copy
        // we don't finish the tool and wait for the user to select the object
        if (this.sourceObject == null || _options.NumberOfCopies == 0)
        { 
          return Tool.Result.Success; 
        }        
        this.doCopy();
        // The tool removes itself from the stack only after the copies were inserted.
        this.document.ToolStack.Pop(Tool.Result.Success);        
        return Tool.Result.Success;
      }

      return result;
    }
    
    /// <summary>
    /// This method is called if the tool is finished through a mouse click.
    /// It transfers the point to the tool.
    /// </summary>
    protected override Tool.Result TransferPoint(Vector3 point)
    {
      this.currentPoint = point;      
      return this.MouseDownResult();
    }

    /// <summary>Sets the application's status text.</summary>
    public override void SetStatusbarText()
    {
      Application.StatusbarText =
        ResourceHelper.GetString("strToolCopyParallel");
    }

    public override Tool.Result OnMouseEnter(object sender, EventArgs e, 
      IViewMapGeo viewMap)
    {
      return Tool.Result.Continue;
    }

    public override Tool.Result OnMouseLeave(object sender, EventArgs e, 
      IViewMapGeo viewMap)
    {
      return Tool.Result.Continue;
    }

    public override Tool.Result OnMouseMove(object sender, 
      MouseEventArgs e, IViewMapGeo viewMap)
    {
      this.UpdateCurrentFields(viewMap, e.X, e.Y);
      
      UpdateSnapInfo();

      if (this.ToolConstraintStack != null)
      {
        this.ToolConstraintStack.ConstrainPoint(this, ref currentPoint);
      }

      Application.SetCurrentCoordinates(currentPoint);
      SetStatusbarText();

      return Tool.Result.Continue;
    }

    /// <summary>
    /// Returning Continue keeps a click from ending the tool; copying is started by Finish, for
    /// example from the OK button.
    /// </summary>
    public override Tool.Result MouseDownResult()
    {
      // we never interpret mouse down as the final data entry
      // because the user needs to select the source object explicitly
      return Tool.Result.Continue;
    }
    #endregion

    public void UpdateCursor()
    {      
      this.UpdateAllViews(ViewUpdateReason.ToolChanged);
      CursorCopyParallel cursor = 
        this.cursor as CursorCopyParallel;
      if (cursor != null)
      {
        // The cursor reads the shared options, so the preview follows every change of count or
        // spacing.
        cursor.Update(this.viewMan2D, this._options);
      }
      this.UpdateAllViews(ViewUpdateReason.ToolActivated);
    }

    #region Private Implementation

    /// <summary>
    /// Initialize the values of options 
    /// </summary>
    private void InitializeDefaultOptions()
    {
      // Saved defaults replace the built-in ones only when the category exists; otherwise the
      // constructor values of the options stay.
      string categoryName = GlobalConfig.GetCategoryName(
        CyConfigCategoryType.Plugin, this);
      CyConfigCategory category = GlobalConfig.Categories[categoryName];
      if (category != null)
      {
        _options.NumberOfCopies = category.GetValue<int>(
          "NumberOfCopies", 1);
        _options.Distance = category.GetValue<double>("Distance", 0.2);
        _options.IncreaseDistance = category.GetValue<double>(
          "IncreaseDistance", 0);
      }
    }

    /// <summary>
    /// Returns the array of possible supported object types
    /// </summary>
    public static Type[] SupportedObjectTypes = 
    {
      typeof(Brivelin.CyCore.Graphics2D.BaseLine),
      typeof(Brivelin.CyCore.Graphics2D.BasePoly),
    };

    /// <summary>
    /// Creates the cursor for the new tool 
    /// </summary>
    private void InitializeCursor()
    {
      Type currentType = sourceObject.GetType();
      bool supported = false;
      foreach(Type t in SupportedObjectTypes)
      {
        if (currentType == t) 
        { 
          supported = true; 
          break; 
        }
      }
      if (!supported)
      {
        throw new BaseNotSupportedException(
          "Selected object is not supported by the parallel copy tool.");
      }      

      CursorCopyParallel newCursor = new CursorCopyParallel(this,
        this.sourceObject);
      newCursor.Update(this.viewMan2D, _options);
      this.cursor = newCursor;

      // A new panel is built for each selected source, bound to the same options instance.
      optionsControl = 
        new ToolCopyParallelOptionsControl(this, _options);
    }

    private void doCopy()
    {
      if (this.sourceObject == null || _options.NumberOfCopies == 0) { return; }

      // View updates are held off while several objects are inserted, and turned back on in
      // finally even if an insert throws.
      bool boplock = document.DisableAllViewMans(
        ViewManEnableToggleFlags.Object2DParallel);
      try
      {
        // All copies go into one undo entry, so a single undo removes the whole batch.
        document.DocUndoManager.OpenEntry(UndoManager.UndoType.Simple,
          ResourceHelper.GetString("strToolCopyParallel"), null, false);

        double dist;

        // clone line start
        Brivelin.CyCore.Graphics2D.BaseLine sourceLine =
          sourceObject as Brivelin.CyCore.Graphics2D.BaseLine;
        if (sourceLine != null)
        {
          // The line is offset in view coordinates and mapped back to world coordinates for each
          // copy.
          Line2 line = new Line2(
            new Vector2 (this.viewMan2D.WCtoViewManC(sourceLine.StartPoint)), 
            new Vector2 (this.viewMan2D.WCtoViewManC(sourceLine.EndPoint)));
          dist = _options.Distance;
          for (int i = 0; i < _options.NumberOfCopies; i++) 
          {
            Line2 liBis = line.CreateParallel(dist); 
            Brivelin.CyCore.Graphics2D.BaseLine bo = new 
              Brivelin.CyCore.Graphics2D.BaseLine(document, 
              sourceLine.IsViewSpecific,
              this.viewMan2D.ViewManCtoWC(liBis.p1), 
              this.viewMan2D.ViewManCtoWC(liBis.p2), 
              sourceLine.LineProps, true);
            if (sourceLine.IsViewSpecific)
            {
              document.InsertExclusively(bo, startViewMap, 
                Document.UndoMode.IncUndo);
            }
            else
            {
              document.Insert(bo, foil, Document.UndoMode.IncUndo,
                false);
            }
            // The step grows by IncreaseDistance each time: with Distance 0.2 and IncreaseDistance
            // 0.1 the copies sit at 0.2, 0.5, 0.9.
            dist += _options.Distance + (i+1) * 
              _options.IncreaseDistance;
          }
        }
        // clone line end  

        // clone polygon start
        Brivelin.CyCore.Graphics2D.BasePoly sourcePoly =
          sourceObject as Brivelin.CyCore.Graphics2D.BasePoly;
        if (sourcePoly != null)
        {
          // The view-coordinate polygon is cloned for each copy, so every offset starts from the
          // source shape, not from the previous copy.
          Poly2 wcPoly = new Poly2(
            this.viewMan2D.WCtoViewManC(sourcePoly.Polygon));
          double distance = _options.Distance;
          for (int i = 0; i < _options.NumberOfCopies; i++)
          {
            Poly2 newPoly = (Poly2)wcPoly.Clone();
            // When the edges cannot be moved by this distance, the copy is skipped but the
            // distance still grows, so later copies keep their spacing.
            if (newPoly.MoveEdgesParallel(distance))
            {
              Brivelin.CyCore.Graphics2D.BasePoly polyBis = new 
                Brivelin.CyCore.Graphics2D.BasePoly(document, 
                sourcePoly.IsViewSpecific, 
                this.viewMan2D.ViewManCtoWC(newPoly), 
                sourcePoly.Props2D, false, true);
              // now insert the new polyBis as new object into the document
              if (sourcePoly.IsViewSpecific)
              {
                document.InsertExclusively(polyBis, startViewMap, 
                  Document.UndoMode.IncUndo);
              }
              else
              {
                document.Insert(polyBis, foil, Document.UndoMode.IncUndo,
                  false);
              }
            }
            distance += _options.Distance + (i+1) * 
              _options.IncreaseDistance;
          }
        }
        // clone polygon end

        document.DocUndoManager.CloseEntry();
      }
      finally
      {
        if(boplock)
        { 
          document.EnableAllViewMans(true);
        }
      }
    }
    #endregion
  }
}
