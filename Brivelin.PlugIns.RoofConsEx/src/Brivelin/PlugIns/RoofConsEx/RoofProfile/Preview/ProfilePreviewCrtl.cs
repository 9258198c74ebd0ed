/*
 * Hosts one 2D preview view and lets an external ProfileDrawManager draw a pair of roof sections
 * into it. A caller first passes in the manager through SetDrawManager, optionally with the left
 * and right crease indices, and then calls CreateDrawing. Each drawing call makes every view type
 * visible, points the manager's PreView at this control's view, asks the manager for the section
 * pair and then zooms or repaints. The manager and the two indices are the only state kept between
 * calls, and without a manager CreateDrawing does nothing.
 */
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyCore;
using FenviVan.MelvaTix.DortaRo.V2D;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview
{
  public class ProfilePreviewCrtl : System.Windows.Forms.UserControl
  {
    #region << Member >>

    private ProfileDrawManager drawMan;
    /// <summary>
    /// Left crease index passed to CreateSectionPair; it stays 0 unless the three-argument
    /// SetDrawManager sets it.
    /// </summary>
    private int creaseIndex;

    /// <summary>
    /// Right crease index; it starts at -1 and only the three-argument SetDrawManager changes it.
    /// </summary>
    private int creaseIndex2 = -1;

    private View2DPreviewCrtl preview;

    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    #endregion
    #region << Public Overrides >>

    public ProfilePreviewCrtl()
    {
      InitializeComponent();
    }
    /// <summary>
    /// Replaces only the manager, so any crease indices set earlier are kept for the next drawing.
    /// </summary>
    public  void SetDrawManager(ProfileDrawManager drawMan)
    {
      this.drawMan = drawMan;
    }
    public  void SetDrawManager(ProfileDrawManager drawMan, int currentCreaseIndexLeft, int currentCreaseIndexRight)
    {
      this.drawMan = drawMan;
      this.creaseIndex = currentCreaseIndexLeft;
      this.creaseIndex2 = currentCreaseIndexRight;
    }
    public  void CreateDrawing(bool zoomAll)
    {
      if (drawMan == null)
        return;
      
      preview.ViewMan.ViewVisibilities.SetAllTypesVisible();

      // The manager must have this view as its target before CreateSectionPair runs, because the
      // sections are drawn into whatever PreView holds.
      this.drawMan.PreView = this.preview;

      this.drawMan.CreateSectionPair(creaseIndex, creaseIndex2);
      // ZoomAll fits the new drawing into the view; otherwise the current zoom is kept and the
      // control is only repainted.
      if (zoomAll)
        this.preview.ZoomAll();
      else 
        this.Refresh();
    }
    public void CreateDrawing(Brivelin.CyMath.Geo2D.BBox2 zoomRect)
    {
      if (drawMan == null)
        return;

      preview.ViewMan.ViewVisibilities.SetAllTypesVisible();

      this.drawMan.PreView = this.preview;

      this.drawMan.CreateSectionPair(creaseIndex, creaseIndex2);
      // Same steps as the other overload, but the view is zoomed to the given box instead of being
      // fitted or repainted.
      this.preview.ZoomRect(zoomRect);
    }

    private void view2DPreviewCrtl1_OnInitDrawing(Visibility visibility, object obj)
    {
    }
    #endregion

    #region << Public Properties >>
    /// <summary>
    /// Gets the 2D Preview Control
    /// </summary>
    public View2DPreviewCrtl PreviewCrtl
    {
      get { return preview; }
    }
    #endregion
    #region << Public Misc >>
      #region << Protected Overrides >>

    /// <summary> 
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    protected override void  Dispose ( bool disposing )
    {
      if ( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose ( disposing );
    }
      #endregion

    #region << Component Designer generierter Code >>
    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfilePreviewCrtl));
      this.preview = new FenviVan.MelvaTix.DortaRo.V2D.View2DPreviewCrtl();
      this.SuspendLayout();
      // 
      // view2DPreviewCrtl1
      // 
      this.preview.BackColor = System.Drawing.Color.White;
      this.preview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      resources.ApplyResources(this.preview, "view2DPreviewCrtl1");
      this.preview.Name = "view2DPreviewCrtl1";
      this.preview.OnInitDrawing += new FenviVan.MelvaTix.DortaRo.V2D.View2DPreviewCrtl.OnInitDrawingEventHandler(this.view2DPreviewCrtl1_OnInitDrawing);
      // 
      // ProfilePreviewCrtl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.preview);
      this.Name = "ProfilePreviewCrtl";
      this.ResumeLayout(false);
    }
    #endregion
    #endregion
  }
}
