/*
 * Shows and edits the standing seam cladding held on a roof style's default crease.
 * UpdateDialogData(false) loads the switch, lettering, ledge height and segment width into the
 * controls. UpdateDialogData(true) writes them back, makes standing seam the only active cladding
 * when it is switched on, and copies the default crease's values to the creases of all sections.
 * updatingDialogData blocks nested calls, and guardRaised lets the catch clear the flag only when
 * this call set it.
 */
using System;
using System.Windows.Forms;

using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Roof;
using IxreTia = FenviVan.MelvaTix.IxreTia;

using Brivelin.CyCore;
using Brivelin.CyCore.Graphics3D;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CyMath;

using Brivelin.CyPlugIn;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;


namespace Brivelin.PlugIns.RoofConsEx.Pages
{
  public partial class StandingSeamCladdingPage : CyUserDialogPage
    {
    public StandingSeamCladdingPage()
    {
        InitializeComponent();
        // Switching the cladding on or off is taken into the data at once (nothing else marks
        // the page changed, so it was lost on OK), as on the trapezoidal sheet page.
        cbWithStandingSeamCladding.CheckedChanged += OnDialogPageChanged;
        // A lettering or size typed in marks the page changed, so it is taken on OK.
        txtLettering.TextChanged += OnDialogPageChanging;
        numHightLedges.ValueChanging += OnDialogPageChanging;
        numSegmentWidth.ValueChanging += OnDialogPageChanging;
    }

    /// <summary>
    /// This one index picks both the material in Materials and its entry in TextureTransformList.
    /// </summary>
    private const int CladdingMaterialIndex = 15;

    public sealed override string Text
      {
      get { return base.Text; }
      set { base.Text = value; }
      }

    public override void OnPageActivated(Brivelin.CyGUI.Base.CyDialogPageContainer sender, Brivelin.CyGUI.Base.CyPageSelectionEventArgs psea)
      {
      base.OnPageActivated(sender, psea);

      // Reloading each time the page is shown picks up changes made on other pages, such as
      // another cladding being switched on.
      UpdateDialogData(false);
      }

    protected override void OnInitDialogPage(object sender, Brivelin.CyGUI.Base.CyInitDialogEventArgs e)
      {
      try
        {
        RoofStyleBaseProperties roofStyle = this.Data as RoofStyleBaseProperties;
        if (roofStyle != null && roofStyle.Materials.Count > 0)
          {
          // While the selectors are being filled, any UpdateDialogData call sees the flag and
          // returns None.
          updatingDialogData = true;
          selMatCladding.InitializeSelection(roofStyle.Materials, CladdingMaterialIndex);

          selTexCladding.TextureTransform = roofStyle.TextureTransformList[CladdingMaterialIndex];
          updatingDialogData = false;
          }
        }
      catch { updatingDialogData = false; }

      base.OnInitDialogPage(sender, e);
      }

    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
      {
      // This becomes true only once this call owns the flag. An exception thrown earlier therefore
      // leaves alone a flag that an outer call still holds.
      bool guardRaised = false;
      try
        {
        RoofShapeProperties roofStyle = this.Data as RoofShapeProperties;

        IxreTia.Crease crease = roofStyle.DefaultCrease as IxreTia.Crease;
        if (crease == null)
          return UpdateDialogDataResult.None;

        IxreTia.StandingSeamData claddingData = crease.StandingSeamCladding;
        if (claddingData == null)
          return UpdateDialogDataResult.None;

        // A nested call made while this one is setting controls returns None instead of writing
        // half-loaded values back.
        if (updatingDialogData == true)
          return UpdateDialogDataResult.None;
        updatingDialogData = true;
        guardRaised = true;

        UpdateDialogDataResult updateResult;
        if (updateDialogData == false)
          {
          {
          cbWithStandingSeamCladding.Checked = claddingData.Create;
          txtLettering.Text = claddingData.Name;

          numHightLedges.Value = claddingData.LedgeHeight;
          numSegmentWidth.Value = claddingData.SegmentWidth;

          updateResult = UpdateDialogDataResult.Data;
          }
          }
        else
          {
          claddingData.Create = cbWithStandingSeamCladding.Checked;

          IxreTia.TrapezProfileData trapezProperties = crease.TrapezCladding;
          IxreTia.CorrugatedSheetCladdingData corrugatedSheetCladdingProperties = crease.CorrugatedSheetCladding;

          // Only one cladding type may be on, so switching standing seam on turns off trapezoidal
          // and corrugated sheet.
          if (claddingData.Create)
            {
            if(trapezProperties != null)
              trapezProperties.Create = false;

            if(corrugatedSheetCladdingProperties != null)
              corrugatedSheetCladdingProperties.Create = false;

            roofStyle.CladdingProps.CladdingType = RoofCladdingType.StandingSeam;
            }
          else if((trapezProperties == null || trapezProperties.Create == false) &&
                  (corrugatedSheetCladdingProperties == null || corrugatedSheetCladdingProperties.Create == false))
            roofStyle.CladdingProps.CladdingType = RoofCladdingType.TrapezoideSheet;

          // Name and sizes are written before the copy below, so every crease receives the new
          // values.
          claddingData.Name = txtLettering.Text;

          claddingData.LedgeHeight = numHightLedges.Value;
          claddingData.SegmentWidth = numSegmentWidth.Value;

          // Creases that have no standing seam data are skipped, and the rest take the default
          // crease's values.
          foreach (RoofSection section in roofStyle.RoofSections)
            {
            foreach (RoofCrease rf in section.RoofCreases)
              {
              IxreTia.Crease c_crease = rf as IxreTia.Crease;
              if (c_crease != null && c_crease.StandingSeamCladding != null)
                c_crease.StandingSeamCladding.CopyValues(crease.StandingSeamCladding);
              }
            }

          // Only a write-back returns Data3D, while loading returns Data.
          updateResult = UpdateDialogDataResult.Data3D;
          }

        // The size box can be edited only while the cladding is created.
        boxStandingSeamElement.Enabled = claddingData.Create;

        updatingDialogData = false;
        return updateResult;
        }
      catch
        {
        if (guardRaised)
          updatingDialogData = false;
        }
      return UpdateDialogDataResult.None;
      }

    private void OnInitSketches(object sender, EventArgs e)
      {
      // The sketch places the height and width inputs, labelled h and b, at fixed points.
      sketchStatic1.AddControl(numHightLedges, new Vector2(199.0, 44.0), "h");
      sketchStatic1.AddControl(numSegmentWidth, new Vector2(102.0, 12.0), "b");
      }
    }
  }
