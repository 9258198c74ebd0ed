/*
 * Shows and edits the corrugated sheet cladding held on a roof style's default crease.
 * UpdateDialogData(false) loads the crease data into the controls whenever the page is shown.
 * UpdateDialogData(true) writes the controls back, keeps only one cladding type switched on, and
 * copies the result to the creases of all roof sections. The shared updatingDialogData flag makes
 * calls that arrive while another is running return None. The material and texture selectors are
 * filled once, when the page is initialized.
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
  public partial class CorrugatedSheetCladdingPage : CyUserDialogPage
   {
    public CorrugatedSheetCladdingPage()
    {
        InitializeComponent();
        // Switching the cladding on or off is taken into the data at once (nothing else marks
        // the page changed, so it was lost on OK), as on the trapezoidal sheet page.
        cbWithCorrugatedSheetCladding.CheckedChanged += OnDialogPageChanged;
        // A lettering or size typed in marks the page changed, so it is taken on OK.
        txtLettering.TextChanged += OnDialogPageChanging;
        // numWidth gets no handler, since it is only written from the data as a derived total.
        numCntLedges.ValueChanging += OnDialogPageChanging;
        numHightLedges.ValueChanging += OnDialogPageChanging;
        numWidthTop.ValueChanging += OnDialogPageChanging;
    }

    /// <summary>
    /// This one index picks both the material in Materials and its entry in TextureTransformList.
    /// </summary>
    private const int CladdingMaterialIndex = 14;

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
      try
        {
        RoofShapeProperties roofStyle = this.Data as RoofShapeProperties;

        IxreTia.Crease crease = roofStyle.DefaultCrease as IxreTia.Crease;
        if(crease == null)
          return UpdateDialogDataResult.None;

        IxreTia.CorrugatedSheetCladdingData claddingData = crease.CorrugatedSheetCladding;
        if(claddingData == null)
          return UpdateDialogDataResult.None;

        // A nested call made while this one is setting controls returns None instead of writing
        // half-loaded values back.
        if (updatingDialogData == true)
          return UpdateDialogDataResult.None;
        updatingDialogData = true;

        UpdateDialogDataResult updateResult;
        if(updateDialogData == false)
          {
          cbWithCorrugatedSheetCladding.Checked = claddingData.Create;
          txtLettering.Text = claddingData.Name;

          numCntLedges.Value = claddingData.CntSegments;
          // The overall width is derived and not stored. For example, 10 segments with a ledge
          // width of 7.6 show 76.
          numWidth.Value = claddingData.CntSegments * claddingData.LedgeWidth;
          numHightLedges.Value = claddingData.LedgeHeight;
          numWidthTop.Value = claddingData.LedgeWidth;

          updateResult = UpdateDialogDataResult.Data;
          }
        else
          {
          claddingData.Create = cbWithCorrugatedSheetCladding.Checked;
          claddingData.Name = txtLettering.Text;

          claddingData.CntSegments = (int)numCntLedges.Value;
          claddingData.LedgeHeight = numHightLedges.Value;
          claddingData.LedgeWidth = numWidthTop.Value;

          IxreTia.TrapezProfileData trapezProperties = crease.TrapezCladding;
          IxreTia.StandingSeamData standingSeamProperties = crease.StandingSeamCladding;

          // Only one cladding type may be on, so switching corrugated sheet on turns off
          // trapezoidal and standing seam.
          if (claddingData.Create)
            {
            roofStyle.CladdingProps.CladdingType = RoofCladdingType.CorrugatedSheet;

            if(trapezProperties != null)
              trapezProperties.Create = false;

            if(standingSeamProperties != null)
              standingSeamProperties.Create = false;
            }
          else if((trapezProperties == null || trapezProperties.Create == false) &&
                  (standingSeamProperties == null || standingSeamProperties.Create == false))
            roofStyle.CladdingProps.CladdingType = RoofCladdingType.TrapezoideSheet;

          // The default crease holds the settings. They are copied into every crease that carries
          // corrugated data, and creases without it are skipped.
          foreach (RoofSection section in roofStyle.RoofSections)
            {
            foreach (RoofCrease rf in section.RoofCreases)
              {
              IxreTia.Crease c_crease = rf as IxreTia.Crease;
              if (c_crease != null && c_crease.CorrugatedSheetCladding != null)
                c_crease.CorrugatedSheetCladding.CopyValues(crease.CorrugatedSheetCladding);
              }
            }
          // Only a write-back returns Data3D, while loading returns Data.
          updateResult = UpdateDialogDataResult.Data3D;
          }

        // The size box can be edited only while the cladding is created.
        if(boxTrapezoidaleElement.Enabled != claddingData.Create)
          boxTrapezoidaleElement.Enabled = claddingData.Create;

        updatingDialogData = false;
        return updateResult;
        }
      catch { updatingDialogData = false; }
      return UpdateDialogDataResult.None;
      }

    private void OnInitSketches(object sender, EventArgs e)
      {
      sketchStatic1.AddControl(numHightLedges, new Vector2(52.0, 57.0), "h");
      sketchStatic1.AddControl(numWidthTop, new Vector2(152.0, 12.0), "b");
      }
    }
  }
