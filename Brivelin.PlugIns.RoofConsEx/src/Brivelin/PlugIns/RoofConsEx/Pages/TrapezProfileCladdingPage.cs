/*
 * Builds a fixed-layout dialog page whose controls mirror the trapezoidal cladding data held on
 * the roof style's default crease. The constructor creates the controls and hooks each change
 * event to OnDialogPageChanged. AddNumber places a label and an editor as one row inside the
 * profile group box. UpdateDialogData works in one of two directions: with false it loads the data
 * into the controls, and with true it writes the controls back into the default crease and then
 * spreads that cladding to the other creases. OnPageActivated runs the load direction each time
 * the page is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using FenviVan.MelvaTix.Elements.Roof;
using IxreTia = FenviVan.MelvaTix.IxreTia;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CyAEC.Elements.Roof;


namespace Brivelin.PlugIns.RoofConsEx.Pages
  {
  /// <summary>
  /// The trapezoidal sheet cladding of a roof: switched on or off, its lettering and the profile
  /// (segments, ledge height, top and slope width). Like the corrugated and standing-seam pages it
  /// edits the default crease and copies it into every crease of the roof; switching it on
  /// switches the other two claddings off.
  /// </summary>
  public class TrapezProfileCladdingPage : CyUserDialogPage
    {
    private CheckBox cbWithTrapezCladding;
    private TextBox txtLettering;
    private NumericEditor numCntSegments;
    private NumericEditor numSegmentWidth;
    private NumericEditor numLedgeHeight;
    private NumericEditor numLedgeWidthTop;
    private NumericEditor numLedgeWidthSlope;
    private GroupBox boxProfile;

    public TrapezProfileCladdingPage()
      {
      Text = ResourceHelper.GetString("strTrapezoidaleCladding");
      cbWithTrapezCladding = new CheckBox();
      cbWithTrapezCladding.Text = ResourceHelper.GetString("strTrapezoidaleCladding");
      cbWithTrapezCladding.Location = new Point(8, 8);
      cbWithTrapezCladding.Size = new Size(300, 24);
      cbWithTrapezCladding.CheckedChanged += OnDialogPageChanged;
      Controls.Add(cbWithTrapezCladding);

      txtLettering = new TextBox();
      txtLettering.Location = new Point(160, 38);
      txtLettering.Size = new Size(160, 24);
      txtLettering.TextChanged += OnDialogPageChanged;
      AddLabel(this, "strTrapezLettering", 8, 38);
      Controls.Add(txtLettering);

      boxProfile = new GroupBox();
      boxProfile.Location = new Point(8, 70);
      boxProfile.Size = new Size(330, 180);
      Controls.Add(boxProfile);
      // AddNumber adds to boxProfile, so the group box must exist before the first call. Rows sit
      // 30 apart, from y 20 to y 140 inside the box.
      numCntSegments = AddNumber("strShortCutSegCount", 20, NumericValueType.Integer);
      numSegmentWidth = AddNumber("strShortCutSegWidth", 50, NumericValueType.Length);
      numLedgeHeight = AddNumber("strShortCutHeight", 80, NumericValueType.Length);
      numLedgeWidthTop = AddNumber("strShortCutUpperWidth", 110, NumericValueType.Length);
      numLedgeWidthSlope = AddNumber("strTrapezLedgeWidthSlope", 140, NumericValueType.Length);
      Size = new Size(350, 260);
      }

    private static void AddLabel(Control parent, string textKey, int x, int y)
      {
      Label label = new Label();
      label.Text = ResourceHelper.GetString(textKey);
      label.Location = new Point(x, y);
      label.Size = new Size(150, 24);
      parent.Controls.Add(label);
      }

    private NumericEditor AddNumber(string textKey, int y, NumericValueType valueType)
      {
      AddLabel(boxProfile, textKey, 8, y);
      NumericEditor editor = new NumericEditor();
      editor.ValueType = valueType;
      editor.Location = new Point(160, y);
      editor.Size = new Size(120, 24);
      editor.ValueChanged += OnDialogPageChanged;
      boxProfile.Controls.Add(editor);
      return editor;
      }

    /// <summary>
    /// Reloading on every activation picks up changes made through other pages that share the same
    /// data, such as the corrugated or standing-seam page switching this cladding's Create flag
    /// off.
    /// </summary>
    public override void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
      {
      base.OnPageActivated(sender, psea);
      UpdateDialogData(false);
      }

    protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
      {
      RoofShapeProperties roofStyle = this.Data as RoofShapeProperties;
      IxreTia.Crease crease = roofStyle == null ? null : roofStyle.DefaultCrease as IxreTia.Crease;
      IxreTia.TrapezProfileData claddingData = crease == null ? null : crease.TrapezCladding;
      // Nothing is read or written when the page data is not roof shape properties, or when the
      // default crease has no trapezoidal cladding. A nested call made while updatingDialogData is
      // set also returns None at once, because loading sets Checked, Text and Value and so raises
      // the change handlers.
      if (claddingData == null || updatingDialogData)
        return UpdateDialogDataResult.None;
      updatingDialogData = true;

      UpdateDialogDataResult updateResult;
      if (updateDialogData == false)
        {
        cbWithTrapezCladding.Checked = claddingData.Create;
        txtLettering.Text = claddingData.Name;
        numCntSegments.Value = claddingData.CntSegments;
        numSegmentWidth.Value = claddingData.SegmentWidth;
        numLedgeHeight.Value = claddingData.LedgeHeight;
        numLedgeWidthTop.Value = claddingData.LedgeWidthTop;
        numLedgeWidthSlope.Value = claddingData.LedgeWidthSlope;
        updateResult = UpdateDialogDataResult.DialogUpdated;
        }
      else
        {
        claddingData.Create = cbWithTrapezCladding.Checked;
        claddingData.Name = txtLettering.Text;
        // The cast drops any fraction, so an editor value of 3.9 is stored as 3 segments.
        claddingData.CntSegments = (int)numCntSegments.Value;
        claddingData.SegmentWidth = numSegmentWidth.Value;
        claddingData.LedgeHeight = numLedgeHeight.Value;
        claddingData.LedgeWidthTop = numLedgeWidthTop.Value;
        claddingData.LedgeWidthSlope = numLedgeWidthSlope.Value;

        // Only one cladding kind may be active.
        if (claddingData.Create)
          {
          roofStyle.CladdingProps.CladdingType = RoofCladdingType.TrapezoideSheet;
          if (crease.CorrugatedSheetCladding != null)
            crease.CorrugatedSheetCladding.Create = false;
          if (crease.StandingSeamCladding != null)
            crease.StandingSeamCladding.Create = false;
          }

        // The default crease is skipped because it is the source. Every other crease gets a full
        // copy of its values, so any crease-specific trapezoidal profile is overwritten each time
        // the page writes back.
        foreach (RoofSection section in roofStyle.RoofSections)
          foreach (RoofCrease rf in section.RoofCreases)
            {
            IxreTia.Crease c_crease = rf as IxreTia.Crease;
            if (c_crease != null && c_crease != crease)
              {
              c_crease.TrapezCladding.CopyValues(claddingData);
              if (claddingData.Create)
                {
                c_crease.CorrugatedSheetCladding.Create = false;
                c_crease.StandingSeamCladding.Create = false;
                }
              }
            }
        updateResult = UpdateDialogDataResult.DataValidated;
        }

      // This runs in both directions, so the profile editors are greyed out whenever the cladding
      // is switched off, whether by loading or by the check box.
      boxProfile.Enabled = claddingData.Create;
      updatingDialogData = false;
      return updateResult;
      }
    }
  }
