/*
 * Lets the user place a fixed-size print rectangle, given by min and max, in the view the tool
 * started in, and prints that part of the view. A pick in the start view shifts the rectangle by
 * the picked point and hands it to the application's shared print document. Return or Escape
 * instead prints the whole start view. While the mouse is over any other view, the tool shows the
 * No cursor there and ignores clicks. It keeps the replaced cursor in m_Cursor and that view in
 * m_LastVM until the mouse leaves or the tool finishes.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.Printing
{
  public class ToolPrintArea : ToolOnePoint
  {
    public ToolPrintArea
    (
      Document doc,
      BFoil foil,
      Vector2 min,
      Vector2 max)
     : base(doc, foil, "", new CursorPrintArea(null, min, max), Tool.ExclusiveMode.Exclusive)
    {
      this.m_Min = min ;
      this.m_Max = max ;
      
      restrictToWorkingPlane = false ;
      ViewMap2D vm = this.startViewMap as ViewMap2D;

      if (vm != null)
      {
        // Only for a 2D start view, the four corners become toggle offsets in the order min,
        // (max.x, min.y), max, (min.x, max.y), each passed through vm.Ve.
        this.ToggleOffsets.Add(vm.Ve(min));
        this.ToggleOffsets.Add(vm.Ve(new Vector2(max.x, min.y)));
        this.ToggleOffsets.Add(vm.Ve(max));
        this.ToggleOffsets.Add(vm.Ve(new Vector2(min.x, max.y)));
      }
    }
    
    #region implementation
    
    public override Tool.Result OnMouseEnter(object sender, EventArgs e, IViewMapGeo viewMap)
    {
      if (viewMap != null && viewMap != this.startViewMap)
      {
        this.m_Cursor = viewMap.ViewForm.Cursor ;
        this.m_LastVM = viewMap ;
        viewMap.ViewForm.Cursor = System.Windows.Forms.Cursors.No;
      }
      
      return base.OnMouseEnter(sender, e, viewMap);
    }
    
    public override Tool.Result OnMouseLeave(object sender, EventArgs e, IViewMapGeo viewMap)
    {
      if (viewMap != null && viewMap != this.startViewMap)
      {
        if (this.m_LastVM != null && this.m_LastVM == viewMap)
          viewMap.ViewForm.Cursor = this.m_Cursor ;
        else if (this.m_LastVM != null)
          this.m_LastVM.ViewForm.Cursor = this.m_Cursor ;
        
        this.m_Cursor = null ;
        this.m_LastVM = null ;
      }
      return base.OnMouseLeave(sender, e, viewMap);
    }

    public override Tool.Result OnMouseDown(object sender, MouseEventArgs e, IViewMapGeo viewMap)
    {
      // Clicks in other views are swallowed with GoOn, so only the start view can deliver the
      // point.
      if (viewMap == this.startViewMap)
        return base.OnMouseDown (sender, e, viewMap) ;

      return Tool.Result.GoOn ;
    }
    public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
    {
      Tool.Result res = Tool.Result.GoOn ;
      switch (e.KeyCode)
      {
        case Keys.Return:
          this.UpdateAllViews(ViewUpdateReason.ClearCursor) ;
          res = this.Finish(false) ;
          break ;
        case Keys.Escape:
          this.UpdateAllViews(ViewUpdateReason.ClearCursor) ;
          res = this.Finish(true) ;
          break ;
        default:
          res = base.OnKeyDown (sender, e, viewMap) ;
          break ;
      }
      return res ;
    }

    public override Tool.Result Finish(bool aborted)
    {
      if (this.m_Cursor != null && this.m_LastVM != null)
      {
        this.m_LastVM.ViewForm.Cursor = this.m_Cursor ;
        this.m_Cursor = null ;
        this.m_LastVM = null ;
      }
      // Whatever aborted is, this prints the whole start view without a print area and ends the
      // tool with Done.
      Application.PrintDocument.PrintView(this.startViewMap);

      return Tool.Result.Done ;
    }

    protected override Tool.Result TransferPoint (Vector3 point)
    {
      base.TransferPoint (point);
      UpdateAllViews(ViewUpdateReason.ClearCursor) ;
      
      // Example: with m_Min (0, 0), m_Max (210, 297) and vm.VD giving delta (100, 50), the printed
      // area runs from (100, 50) to (310, 347). A start view that is not a ViewMap2D exits without
      // printing.
      point += this.ToggleOffset ;
      ViewMap2D vm = this.startViewMap as ViewMap2D;
      if (vm == null)
        return Tool.Result.Exit ;
      
      Vector2 delta = vm.VD (point);
      BBox2 printArea = new BBox2(m_Min + delta, m_Max + delta);

      Application.PrintDocument.PrintViewArea(vm, printArea);
      return Tool.Result.Done ;
    }
    
    public override void SetStatusbarText()
    {
      Application.StatusbarText = ResourceHelper.GetString("strStatusHintPrintArea");
    }

    #endregion
    
    #region members
    
    Vector2 m_Min = null ;
    Vector2 m_Max = null ;
    Cursor m_Cursor = null;
    IViewMapGeo m_LastVM = null ;
    #endregion
  }
}
