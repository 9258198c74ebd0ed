/*
 * Defines a plain form whose only content is one 2D preview view. The view gets a transparent
 * background, a single border and a GraphicsScale of 0, and its placement and size come from the
 * form's resources.
 */
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile
{
  public class RoofProfilePairForm : System.Windows.Forms.Form
  {
    #region << Members >>
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// The only child control, added to the form's Controls at the end of InitializeComponent.
    /// </summary>
    private FenviVan.MelvaTix.DortaRo.V2D.View2DPreviewCrtl view2DPreviewCrtl1;
    #endregion

    #region << Constructor and Destructor >>
    /// <summary>
    /// RoofProfilePairForm
    /// </summary>
    public RoofProfilePairForm()
    {
      InitializeComponent();
    }
    /// <summary> 
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    #endregion

    #region << Initialize >>
    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofProfilePairForm));
      this.view2DPreviewCrtl1 = new FenviVan.MelvaTix.DortaRo.V2D.View2DPreviewCrtl();
      this.SuspendLayout();
      // 
      // view2DPreviewCrtl1
      // 
      this.view2DPreviewCrtl1.BackColor = System.Drawing.Color.Transparent;
      this.view2DPreviewCrtl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.view2DPreviewCrtl1.GraphicsScale = 0D;
      resources.ApplyResources(this.view2DPreviewCrtl1, "view2DPreviewCrtl1");
      this.view2DPreviewCrtl1.Name = "view2DPreviewCrtl1";
      // 
      // RoofProfilePairForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.White;
      this.Controls.Add(this.view2DPreviewCrtl1);
      this.Name = "RoofProfilePairForm";
      this.ResumeLayout(false);
    }
    #endregion
  }
}
