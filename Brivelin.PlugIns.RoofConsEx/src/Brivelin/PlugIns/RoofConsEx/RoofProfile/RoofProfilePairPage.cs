/*
 * Provides a dialog page for one roof side, chosen by the index given to the constructor, with one
 * button that opens the hall purlin dialog for that side. The page reads the roof from the
 * container's Data as RoofStyleBaseProperties and uses the first crease of the chosen side, or the
 * roof's default crease when there are no sections. Each time the page is activated it runs
 * UpdateDialogData, which makes sure that crease has a HallPurlins object before the user can open
 * the dialog.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using FenviVan.MelvaTix.IxreTia;
using Brivelin.CyAEC.Elements.Roof;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile
{
  public class RoofProfilePairPage : CyUserDialogPage
  {
    private System.ComponentModel.Container components = null;

    private int roofSide = -1;
    public RoofProfilePairPage(int roofSide)
    {
      this.roofSide = roofSide;
      this.Text = ResourceHelper.GetString("strRoofProfile");

      InitializeComponent();
    }

#region << Misc >>
    /// <summary>
    /// Returns null when Data is not RoofStyleBaseProperties, the default crease when the roof has
    /// no sections, and otherwise the first crease of the section at roofSide.
    /// </summary>
    private Crease GetCrease(int roofSide)
    {
      RoofStyleBaseProperties roof = Data as RoofStyleBaseProperties;

      if (roof == null)
        return null;

      if (roof.RoofSections == null || roof.RoofSections.Count < 1)
        return roof.DefaultCrease as Crease;

      return roof.RoofSections[roofSide].RoofCreases[0] as Crease;
    }
    public override void OnPageActivated(CyGUI.Base.CyDialogPageContainer sender, CyGUI.Base.CyPageSelectionEventArgs psea)
    {
      base.OnPageActivated(sender, psea);

      // Passing false means the result is FromPage; the main effect here is that a missing
      // HallPurlins object gets created.
      UpdateDialogData(false);
    }
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            try
            {
                // Re-entrancy guard: a call made while an update is running returns Unknown at
                // once and changes nothing.
                if (updatingDialogData)
                    return UpdateDialogDataResult.Unknown;
                updatingDialogData = true;

                // If no crease is found, the next line throws, and the catch below resets the
                // guard and returns Unknown.
                Crease crease = GetCrease(roofSide);

                // check hall purline
                if (crease.HallPurlins == null)
                    crease.HallPurlins = new HallPurlins(crease);

                UpdateDialogDataResult result;
                if (updateDialogData)
                    result = UpdateDialogDataResult.UpdatePage;
                else
                    result = UpdateDialogDataResult.FromPage;

                // The guard is cleared on both the normal path and the exception path, so a failed
                // update does not block later ones.
                updatingDialogData = false;
                return result;
            }
            catch 
            {
                updatingDialogData = false;
                return UpdateDialogDataResult.Unknown;
            }
        }
        #endregion

        #region << Gui >>
        private GroupBox groupBoxHallCons;

    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private Button btHallPurlins;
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

    #region << Windows Form Designer generated code >>

    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofProfilePairPage));
            this.btHallPurlins = new System.Windows.Forms.Button();
            this.groupBoxHallCons = new System.Windows.Forms.GroupBox();
            this.groupBoxHallCons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // btHallPurlins
            // 
            resources.ApplyResources(this.btHallPurlins, "btHallPurlins");
            this.btHallPurlins.Name = "btHallPurlins";
            this.btHallPurlins.UseVisualStyleBackColor = true;
            this.btHallPurlins.Click += new System.EventHandler(this.btHallPurlins_Click);
            // 
            // groupBoxHallCons
            // 
            this.groupBoxHallCons.Controls.Add(this.btHallPurlins);
            resources.ApplyResources(this.groupBoxHallCons, "groupBoxHallCons");
            this.groupBoxHallCons.Name = "groupBoxHallCons";
            this.groupBoxHallCons.TabStop = false;
            // 
            // RoofProfilePairPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxHallCons);
            this.Name = "RoofProfilePairPage";
            this.groupBoxHallCons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

    }
    #endregion

    #endregion

    #region << Clicked >>
        private void btHallPurlins_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes the page data as RoofShapeProperties together with this page's roof side
                // and 0; any exception from the dialog is swallowed.
                HallPurlinsForm.CallHallPurlinDialog(base.Data as FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties, roofSide, 0);
            }
            catch { }
        }
        #endregion
    }
}
