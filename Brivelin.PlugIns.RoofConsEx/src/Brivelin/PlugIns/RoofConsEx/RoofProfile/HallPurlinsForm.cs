/*
 * Edits the hall-purlin settings of one crease of a roof section in a modal dialog, working on a
 * clone so the caller's section stays unchanged until OK. The constructor clones the chosen roof
 * side, or the default section when the side is negative. Load then sets up the preview and the
 * spacing sketch and fills the controls from the crease. Each editor handler writes the controls
 * back into the crease and redraws the preview. The m_isUpdateing flag stops handlers from
 * reacting while code itself sets control values. CallHallPurlinDialog shows the dialog and, on
 * OK, copies every crease's hall-purlin values from the clone into the original section.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Controls;
using Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile
{
  public partial class HallPurlinsForm : Brivelin.CyGUI.Base.CyBaseDialog
  {
    /// <summary>
    /// Reentrancy guard: true while controls are being filled or read, so the change events those
    /// assignments raise do not start another write-back.
    /// </summary>
    private bool m_isUpdateing = false;
    /// <summary>
    /// Position in m_copySection.RoofCreases of the crease being edited; it is fixed for the
    /// dialog's life.
    /// </summary>
    private int m_creaseIndex = 0;

    /// <summary>
    /// CallHallPurlinDialog reads the edited clone through this property after OK.
    /// </summary>
    public Section ChangedProfil
    {
      get { return m_copySection; }
      set { m_copySection = value; }
    }
    private Section m_copySection;
    private Section m_copyOppoSection;
    private Crease m_crease;
    /// <summary>
    /// Set only for a real roof side; in default-section mode it stays null and is passed to the
    /// draw manager as null.
    /// </summary>
    private BaseRoofShape m_roofBuffer;
    private int m_roofSide = -1;
    /// <summary>
    /// True only in default-section mode; Load passes it to the draw manager's SetStandards.
    /// </summary>
    private bool m_UsingRundung = false;
    private IContainer components;


    #region Constructor

    public HallPurlinsForm(RoofShapeProperties roofProps, int roofSide, int creaseIndex = 0)
    {
      // Stored before the try so UpdateSection can use it even if the section setup fails.
      m_creaseIndex = creaseIndex;

      try
      {
        m_roofSide = roofSide;
        if (m_roofSide >= 0)
        {
          m_roofBuffer = roofProps.TheRoofBuffer;
          Section oSection = roofProps.RoofSections[m_roofSide] as Section;
          // The clone receives every edit; the roof itself changes only when CallHallPurlinDialog
          // copies values back.
          m_copySection = oSection.Clone() as Section;
          if (oSection.OppoSection != null)
          {
            m_copyOppoSection = oSection.OppoSection.Clone() as Section;
          }
        }
        else
        {
          // A negative side means the default section; the side is then reset to 0.
          m_copySection = roofProps.DefaultSection.Clone() as Section;
          m_roofSide = 0;
          m_UsingRundung = true;
        }

        // Resolves m_crease; the empty catch lets construction go on if anything above fails, and
        // Load calls UpdateSection again.
        UpdateSection();
      }
      catch
      {
      }

      // The data setup above runs before any control exists, so it touches no control.
      InitializeComponent();

      // The bitmap comes from a resource embedded next to the RoofConsEx type;
      // CallHallPurlinDialog disposes it after the dialog closes.
      Bitmap bmp = new Bitmap(typeof(RoofConsEx), "Images.HallPurlin.PurlinDist326x132.png");
      sketchStatic1.Image = bmp;
    }

    #endregion


    /// <summary>
    /// Caches the crease at m_creaseIndex in m_crease; returns false when there is no section or
    /// the lookup throws, for example when the index is past the end of RoofCreases.
    /// </summary>
    private bool UpdateSection()
    {
      try
      {
        if (m_copySection == null)
        {
          return false;
        }
        m_crease = m_copySection.RoofCreases[m_creaseIndex] as Crease;
        return true;
      }
      catch 
      {
        return false;
      }
    }

    void ProfileForm_Load(object sender, EventArgs e)
    {
      try
      {
        UpdateSection();
        Section oSection = m_copySection;
        Section oOppoSection = oSection.OppoSection;
        // The preview draws the clone and its opposite section, so it shows edits that have not
        // been saved.
        ProfileDrawManager drawManager = new ProfileDrawManager(oSection, oOppoSection, m_roofBuffer);
        drawManager.WithMeasureEavesHeight = true;
        drawManager.WithGroundMeasureLine = true;
        drawManager.WithProfileMeasureLine = true;
        drawManager.SetStandards = m_UsingRundung;
        // The hip profile width is taken from the surface only outside default-section mode.
        drawManager.GetHipProfileWidthFromSurface = !drawManager.SetStandards;

        profilePreviewCrtl1.SetDrawManager(drawManager);

        profilePreviewCrtl1.CreateDrawing(true);

        // Each anchor is shifted 6 px up and left; for example, e1 at (37, 15) lands at (31, 9) on
        // the sketch.
        double borderpx = 6;

        sketchStatic1.AddControl(numE1, new Vector2(37 - borderpx, 15 - borderpx), "e1");
        sketchStatic1.AddControl(numEcirca, new Vector2(95 - borderpx, 15 - borderpx), "e");
        sketchStatic1.AddControl(numEcirca, new Vector2(170 - borderpx, 15 - borderpx), "e");
        sketchStatic1.AddControl(numEcirca, new Vector2(245 - borderpx, 15 - borderpx), "e");
        sketchStatic1.AddControl(numE2, new Vector2(297 - borderpx, 15 - borderpx), "e2");

        // The combo must hold its three items before UpdateDialogData sets SelectedIndex from the
        // crease.
        ShowConsIndex();
        // numE is display-only, but writing controls back still copies its value into
        // PurlinDistance.
        numE.Enabled = false;

        UpdateDialogData(false);
      }
      catch (Exception err)
      {
        Logging.Log(this, err);
      }
    }

    void ProfileForm_Paint(object sender, PaintEventArgs e)
    {
    }

    void ProfileForm_ClientSizeChanged(object sender, System.EventArgs e)
    {
    }

    void ProfileForm_ResizeEnd(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// With false, the crease's values go into the controls; with true, the control values go into
    /// the crease. The method returns at once if an update is already running or no crease
    /// resolves, and the finally block always clears the flag.
    /// </summary>
    public void UpdateDialogData(bool updateDialogData)
    {
      try
      {
      if (m_isUpdateing) return;
      m_isUpdateing = true;

      if (!UpdateSection())
      {
        return;
      }

      if (!updateDialogData)
      {
        ckWithHallPurlins.Checked = m_crease.HallPurlins.CreateHallPurlin;
        // Valid only as 0, 1 or 2, the indices of the three items added by ShowConsIndex.
        comboConsType.SelectedIndex = m_crease.HallPurlins.TypVarValue;
        numRoofDistance.Value = m_crease.HallPurlins.RoofDistance;

        edtWidth.Value = m_crease.HallPurlins.PurlinWidth;
        edtHeight.Value = m_crease.HallPurlins.PurlinHeight;

        numE1.Value = m_crease.HallPurlins.FirstPurlinDistance;
        numE2.Value = m_crease.HallPurlins.RidgePurlinDistance;
        numEcirca.Value = m_crease.HallPurlins.CircaPurlinDistance;
        numE.Value = m_crease.HallPurlins.PurlinDistance;

        numNparts.Value = m_crease.HallPurlins.CntDivders;

        numCoupelingOverlapping.Value = m_crease.HallPurlins.CouplingOverlapping;
        numCoupelingJoinDistance.Value = m_crease.HallPurlins.CouplingJoinDistance;
      }
      else
      {
        m_crease.HallPurlins.CreateHallPurlin = ckWithHallPurlins.Checked;
        m_crease.HallPurlins.TypVarValue = comboConsType.SelectedIndex;
        m_crease.HallPurlins.RoofDistance =  numRoofDistance.Value;
        
        m_crease.HallPurlins.PurlinWidth = edtWidth.Value;
        m_crease.HallPurlins.PurlinHeight = edtHeight.Value;

        m_crease.HallPurlins.FirstPurlinDistance = numE1.Value;
        m_crease.HallPurlins.RidgePurlinDistance = numE2.Value;
        m_crease.HallPurlins.CircaPurlinDistance = numEcirca.Value;
        m_crease.HallPurlins.PurlinDistance = numE.Value;

        // Adding 0.001 before truncating makes a value stored as 2.9999 count as 3;
        // SetDividerCount runs only when the count differs.
        if ((int)(numNparts.Value + 0.001) != m_crease.HallPurlins.CntDivders)
          m_crease.HallPurlins.SetDividerCount((int)(numNparts.Value + 0.001));

        m_crease.HallPurlins.CouplingOverlapping = numCoupelingOverlapping.Value;
        m_crease.HallPurlins.CouplingJoinDistance = numCoupelingJoinDistance.Value;
      }
      m_isUpdateing = false;
      }
      catch (Exception err)
      {
        // Errors are logged as information with their stack trace.
        Logging.Log(this, err.StackTrace, LoggingType.Information);
      }
      finally
      {
        m_isUpdateing = false;
      }
    }
    /// <summary>
    /// outgo records whether the flag was clear on entry, so a nested call does not clear a flag
    /// its caller set.
    /// </summary>
    private void ShowConsIndex()
    {
      bool outgo = !m_isUpdateing;
      try
      {

      m_isUpdateing = true;

      comboConsType.Items.Clear();

      int iHeight = comboConsType.ItemHeight;

      ImageComboBoxItem iConsTypeDouble = new ImageComboBoxItem(ResourceHelper.GetString("strHallPurlinTypeDouble"),
        ResourceHelper.LoadBitmap("HallPurlin.vari_double32.png", iHeight), "tag");
      ImageComboBoxItem iConsTypeSingle = new ImageComboBoxItem(ResourceHelper.GetString("strHallPurlinTypeSingle"),
        ResourceHelper.LoadBitmap("HallPurlin.vari_single32.png", iHeight), "tag");
      ImageComboBoxItem iConsTypeMiddle = new ImageComboBoxItem(ResourceHelper.GetString("strHallPurlinTypeBetween"),
        ResourceHelper.LoadBitmap("HallPurlin.vari_between32.png", iHeight), "tag");

      comboConsType.Items.Add(iConsTypeDouble);
      comboConsType.Items.Add(iConsTypeSingle);
      comboConsType.Items.Add(iConsTypeMiddle);

      // Selecting item 0 raises SelectedIndexChanged, which the flag set above keeps from writing
      // index 0 into the crease.
      comboConsType.SelectedIndex = 0;
    
      }
      finally
      {
        if (outgo) m_isUpdateing = false;
      }
    }

    private void numE1_ValueChanged(object sender, EventArgs e)
    {
      if (!m_isUpdateing)
      {
        NumericEditor control = sender as NumericEditor;
        if (control != null)
        {
          // The 0.0001 tolerance ignores float noise. The sequence writes all controls back,
          // redraws, then refills the controls so they show what the crease now holds.
          if (Math.Abs(numE1.Value - m_crease.HallPurlins.FirstPurlinDistance) > 0.0001)
          {
            UpdateDialogData(true);
            profilePreviewCrtl1.CreateDrawing(false);
            UpdateDialogData(false);
          }
        }
      }
    }

    private void numE2_ValueChanged(object sender, EventArgs e)
    {
      if (!m_isUpdateing)
      {
        NumericEditor control = sender as NumericEditor;
        if (control != null)
        {
          if (Math.Abs(numE2.Value - m_crease.HallPurlins.RidgePurlinDistance) > 0.0001)
          {
            UpdateDialogData(true);
            profilePreviewCrtl1.CreateDrawing(false);
            UpdateDialogData(false);
          }
        }
      }
    }

    private void numEcirca_ValueChanged(object sender, EventArgs e)
    {
      if (!m_isUpdateing)
      {
        NumericEditor control = sender as NumericEditor;
        if (control != null)
        {
          if (Math.Abs(numEcirca.Value - m_crease.HallPurlins.CircaPurlinDistance) > 0.0001)
          {
            UpdateDialogData(true);
            profilePreviewCrtl1.CreateDrawing(false);
            UpdateDialogData(false);
          }
        }
      }
    }

    private void numNparts_ValueChanged(object sender, EventArgs e)
    {
      if (!m_isUpdateing)
      {
        if ((int)(numNparts.Value + 0.001) != m_crease.HallPurlins.CntDivders)
        {
          // Only when SetDividerCount returns true are the controls refreshed and the preview
          // redrawn; on false the editor keeps the typed count while the crease keeps its old one.
          if (m_crease.HallPurlins.SetDividerCount((int)(numNparts.Value + 0.001)))
          {
            UpdateDialogData(false);
            profilePreviewCrtl1.CreateDrawing(false);
          }
        }
      }
    }

    /// <summary>
    /// Verändern der Typ Auswahl
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void comboConsType_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!m_isUpdateing)
      {
        // Comparing first means that choosing the current type again does not write anything or
        // redraw.
        if (comboConsType.SelectedIndex != m_crease.HallPurlins.TypVarValue)
        {
          UpdateDialogData(true);
          profilePreviewCrtl1.CreateDrawing(false);
        }
      }
    }

    private void ckWithHallPurlins_CheckedChanged(object sender, EventArgs e)
    {
      if (!m_isUpdateing)
      {
        if (ckWithHallPurlins.Checked != m_crease.HallPurlins.CreateHallPurlin)
        {
          UpdateDialogData(true);
          profilePreviewCrtl1.CreateDrawing(false);
        }
      }

    }

    private void numRoofDistance_ValueChanged(object sender, EventArgs e)
    {
      if (!m_isUpdateing)
      {
        if (Math.Abs(numRoofDistance.Value - m_crease.HallPurlins.RoofDistance) > 0.0001)
        {
          UpdateDialogData(true);
          profilePreviewCrtl1.CreateDrawing(false);
        }
      }
    }

    private void edtWidth_ValueChanged(object sender, EventArgs e)
    {
      if (!m_isUpdateing)
      {
        if (Math.Abs(edtWidth.Value - m_crease.HallPurlins.PurlinWidth) > 0.0001)
        {
          UpdateDialogData(true);
          profilePreviewCrtl1.CreateDrawing(false);
        }
      }
    }

    private void edtHeight_ValueChanged(object sender, EventArgs e)
    {
      if (!m_isUpdateing)
      {
        if (Math.Abs(edtHeight.Value - m_crease.HallPurlins.PurlinHeight) > 0.0001)
        {
          UpdateDialogData(true);
          profilePreviewCrtl1.CreateDrawing(false);
        }
      }
    }

    /// <summary>
    /// Shared by both coupling editors for ValueChanged and ValueChanging, so the crease follows
    /// each value while it is still being typed; no redraw follows.
    /// </summary>
    private void numCoupelingOverlapping_ValueChanged(object sender, EventArgs e)
    {
      if (!m_isUpdateing)
      {
        UpdateDialogData(true);
      }
    }

    private void ultraTabPageControl3_Paint_1(object sender, PaintEventArgs e)
    {

    }

    /// <summary>
    /// Returns true only when the user confirmed and the values were copied; returns false on
    /// cancel or on any exception.
    /// </summary>
    public static bool CallHallPurlinDialog(RoofShapeProperties roofProps, int roofSide, int creaseIndex = 0)
    {
      try
      {
        HallPurlinsForm dlg = new HallPurlinsForm(roofProps, roofSide, creaseIndex);
        try
        {
        DialogResult okCancel = dlg.ShowDialog();
        if (okCancel == DialogResult.OK)
        {
          Section section = dlg.ChangedProfil;
          Section oldSection = null;
          if (roofSide < 0)
          {
            oldSection = roofProps.DefaultSection;
          }
          else
          {
            oldSection = roofProps.RoofSections[roofSide] as Section;
          }

          // Creases are matched by index, since the clone was made from this same section; only
          // HallPurlins values are copied back, and other changes to the clone are dropped.
          for (int i = 0; i < section.RoofCreases.Count; ++i)
          {
              Crease change = section.RoofCreases[i] as Crease;
              Crease orginal = oldSection.RoofCreases[i] as Crease;

              orginal.HallPurlins.CopyValues(change.HallPurlins);
          }
          return true;
        }

        return false;
        }
        finally
        {
          // The image is taken before disposing the form and freed afterwards, because disposing
          // the form does not release it.
          Image bmp = dlg.sketchStatic1.Image;
          dlg.Dispose();
          if (bmp != null) bmp.Dispose();
        }
      }
      catch  {}

      return false;
    }
  }
}
