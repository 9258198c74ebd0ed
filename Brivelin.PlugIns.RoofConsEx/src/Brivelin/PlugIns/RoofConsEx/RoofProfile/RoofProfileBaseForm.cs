using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile
{
  /// <summary>
  /// Empty base form whose layout and text come from its resources only.
  /// </summary>
  public class RoofProfileBaseForm : System.Windows.Forms.Form
  {
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Sets up the form from its resources; the form holds no other state.
    /// </summary>
    public RoofProfileBaseForm()
    {
      InitializeComponent();
    }

    #region << Protected Overrides >>

    /// <summary> 
    /// Die verwendeten Ressourcen bereinigen.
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

    #region << Windows Form Designer generated code >>
    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofProfileBaseForm));
      this.SuspendLayout();
      // 
      // RoofProfileBaseForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "RoofProfileBaseForm";
      this.ResumeLayout(false);
    }
    #endregion
  }
}
