/*
 * Edits a Filled2DProperties object held in Data: its width, height and segment count through
 * numeric editors, and its line and fill settings through two preview controls, while a panel
 * paints a sample of the shape. OnInitDialogPage hands the data's line and fill objects to the
 * previews, then enables controls by parent kind and shape type. UpdateDialogData moves values
 * between the editors and the data in either direction, guarded by a re-entry flag. Numeric edits
 * go to OnDialogPageChanged, and preview edits go to OnNonVisualParamChanged and also repaint the
 * sample panel.
 */
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyGUI.Base;

namespace Brivelin.PlugIns.Graphics2D
{
  public class Filled2DPropertyPage : CyUserDialogPage
  {
    #region GUI elements
    private GroupBox grpFillProps;
    private Panel previewPanel;
    /// <summary>
    /// The two previews both edit and show the data's fill and line objects, and previewPanel_Paint
    /// builds its brush and pen from them.
    /// </summary>
    private Brivelin.CyGUI.Drawing.FillPropertiesPreview prvFillProperties;
    private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvLineProperties;
    private Label lblFilling;
    private Label lblBorder;
    private GroupBox grpDimensions;
    private Label lblHeight;
    /// <summary>
    /// InitializeComponent limits width and height to 0.001..10000 as Dimension values, and
    /// segments to 3..1024.
    /// </summary>
    private CyGUI.Controls.NumericEditor numHeight;
    private CyGUI.Controls.NumericEditor numWidth;
    private Label lblWidth;
    private Label lblSegments;
    private CyGUI.Controls.NumericEditor numSegments;
    #endregion

    public Filled2DPropertyPage()
    {
      // InitializeComponent must run first because it creates the controls the next lines
      // subscribe to, and those fields are null before it.
      InitializeComponent();
      // Each control reports its change to the page, which writes the values back (UpdateDialogData).
      numWidth.ValueChanged += new System.EventHandler(OnDialogPageChanged);
      numHeight.ValueChanged += new System.EventHandler(OnDialogPageChanged);
      numSegments.ValueChanged += new System.EventHandler(OnDialogPageChanged);
      prvFillProperties.PropertiesChanged += new CyGUI.Drawing.PropertiesChangedEventHandler(prvFillProperties_ChangedEvent);
      prvLineProperties.PropertiesChanged += new CyGUI.Drawing.PropertiesChangedEventHandler(prvLineProperties_ChangedEvent);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// If Data is not a Filled2DProperties, the previews and enable states stay as the designer
    /// left them.
    /// </summary>
    protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
    {
      Filled2DProperties data = Data as Filled2DProperties;
      if (data != null)
      {
        prvLineProperties.LineProperties = data.LineProps;
        prvFillProperties.FillProperties = data.FillProps;
      }
      // The previews get the line and fill objects before base initialisation, because
      // previewPanel_Paint reads them back through the previews. The designer leaves
      // FillProperties null until this point.
      base.OnInitDialogPage(sender, e);
      if (data != null)
      {
        // Each cast is null unless the parent is that kind, so a parent that is neither keeps both
        // filling and height enabled.
        BaseCircle circle = data.Parent as BaseCircle;
        BasePoly poly = data.Parent as BasePoly;
        // Filling applies only when an open polygon is not the parent. An open outline has no
        // interior.
        prvFillProperties.Enabled = (poly == null || poly.Polygon.Closed);
        lblFilling.Enabled = (poly == null || poly.Polygon.Closed);
        // For a circle parent, height is editable only for the Ellipse type.
        numHeight.Enabled = (circle == null || data.Filled2DType == Filled2DType.Ellipse);
        lblHeight.Enabled = (circle == null || data.Filled2DType == Filled2DType.Ellipse);
        // The segment count is enabled only for Arc, Circle and Ellipse, so other types such as
        // Rectangle and Pie leave it disabled.
        bool isPie = (data.Filled2DType == Filled2DType.Arc || data.Filled2DType == Filled2DType.Circle || data.Filled2DType == Filled2DType.Ellipse);
        numSegments.Enabled = isPie;
        lblSegments.Enabled = isPie;
      }
    }

    /// <summary>
    /// Passing false loads the editors from the data and returns Updated. Passing true writes the
    /// editors into the data and returns Changed.
    /// </summary>
    protected override CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      // Setting the editor values below can re-enter this method. The flag makes nested calls
      // return Same without touching the data.
      if (updatingDialogData)
        return CyGUI.Base.UpdateDialogDataResult.Same;
      Filled2DProperties data = Data as Filled2DProperties;
      if (data == null)
        return CyGUI.Base.UpdateDialogDataResult.NoData;
      // The flag must be cleared on both branches. Otherwise every later call would return Same.
      updatingDialogData = true;
      CyGUI.Base.UpdateDialogDataResult result;
      if (!updateDialogData)
      {
        numWidth.Value = data.Width;
        numHeight.Value = data.Height;
        numSegments.Value = data.NumSegments;
        result = CyGUI.Base.UpdateDialogDataResult.Updated;
      }
      else
      {
        // Width and height are copied as they are, and only the segment count is narrowed.
        data.Width = numWidth.Value;
        data.Height = numHeight.Value;
        // The segment editor is limited to 3..1024, so the cast to int loses no range.
        data.NumSegments = (int) numSegments.Value;
        result = CyGUI.Base.UpdateDialogDataResult.Changed;
      }
      updatingDialogData = false;
      return result;
    }

    /// <summary>
    /// Fill edits are reported as non-visual changes, not through OnDialogPageChanged, and the
    /// sample panel is invalidated so its Paint handler redraws with the new brush.
    /// </summary>
    private void prvFillProperties_ChangedEvent(object sender, CyGUI.Drawing.PropertiesPreviewEventArgs e)
    {
      OnNonVisualParamChanged(sender, e);
      previewPanel.Invalidate();
    }

    /// <summary>
    /// Mirrors the fill handler for the border: it reports the change and then redraws the sample.
    /// </summary>
    private void prvLineProperties_ChangedEvent(object sender, CyGUI.Drawing.PropertiesPreviewEventArgs e)
    {
      OnNonVisualParamChanged(sender, e);
      previewPanel.Invalidate();
    }

    /// <summary>
    /// Draws the shape from the panel's visible clip, with the fill inset 11 px and the border
    /// inset 10 px. Any type without a case, such as Arc, paints nothing.
    /// </summary>
    private void previewPanel_Paint(object sender, PaintEventArgs e)
    {
      Filled2DProperties data = Data as Filled2DProperties;
      if (data == null)
        return;
      Graphics g = e.Graphics;
      RectangleF rect = g.VisibleClipBounds;
      // When the brush is null the fill is skipped, but the border below is still drawn.
      using (Brush brush = prvFillProperties.FillProperties.CreateBrush())
      {
        if (brush != null)
        {
          switch (data.Filled2DType)
          {
            case Filled2DType.Rectangle:
              g.FillRectangle(brush, rect.Left + 11, rect.Top + 11, rect.Width - 22, rect.Height - 22);
              break;
            case Filled2DType.RectangleWithTriangleWall:
              {
                // Six points trace an L shape: the full left side, the bottom to mid-width, up to
                // mid-height, then across to the right edge and back up. For a 200x120 clip at the
                // origin, the fill points are (11,11), (11,109), (99,109), (99,59), (189,59) and
                // (189,11).
                int left = (int) rect.Left;
                int top = (int) rect.Top;
                int height = (int) rect.Height;
                int width = (int) rect.Width;
                Point[] polygon = new Point[6];
                polygon[0] = new Point(left + 11, top + 11);
                polygon[1] = new Point(left + 11, top + height - 11);
                // The -1 on the inner corner keeps the fill inside the border polygon's notch
                // drawn at width/2 and height/2.
                polygon[2] = new Point(left + width / 2 - 1, top + height - 11);
                polygon[3] = new Point(left + width / 2 - 1, top + height / 2 - 1);
                polygon[4] = new Point(left + width - 11, top + height / 2 - 1);
                polygon[5] = new Point(left + width - 11, top + 11);
                g.FillPolygon(brush, polygon);
              }
              break;
            case Filled2DType.Circle:
              {
                // The diameter follows the shorter side, so the circle always fits. For a 200x120
                // clip, the diameter is 98, centred at (100,60).
                int diameter = (int) rect.Width - 22;
                if (rect.Height < rect.Width)
                  diameter = (int) rect.Height - 22;
                Point center = new Point((int) rect.Left + (int) rect.Width / 2, (int) rect.Top + (int) rect.Height / 2);
                g.FillEllipse(brush, center.X - diameter / 2, center.Y - diameter / 2, diameter, diameter);
              }
              break;
            case Filled2DType.Ellipse:
              g.FillEllipse(brush, rect.Left + 11, rect.Top + 11, rect.Width - 22, rect.Height - 22);
              break;
            case Filled2DType.Pie:
              // GDI+ angles run clockwise from the x-axis, so this wedge starts at 45° and sweeps
              // 145°.
              g.FillPie(brush, rect.Left + 11, rect.Top + 11, rect.Width - 22, rect.Height - 22, 45, 145);
              break;
          }
        }
      }
      // The pen is built for this Graphics and disposed when the block ends.
      using (Pen line = prvLineProperties.LineProperties.CreatePen(g))
      {
        // Without a pen only the fill is drawn. The fill is painted first so the border lies on
        // top of it.
        if (line == null)
          return;
        switch (data.Filled2DType)
        {
          case Filled2DType.Rectangle:
            // The border is inset 10 px and the fill 11 px, so the fill sits one pixel inside the
            // outline. For a 200 px wide clip, the fill spans 11..189 and the border 10..190.
            g.DrawRectangle(line, rect.Left + 10, rect.Top + 10, rect.Width - 20, rect.Height - 20);
            break;
          case Filled2DType.RectangleWithTriangleWall:
            {
              int left = (int)rect.Left;
              int top = (int)rect.Top;
              int height = (int)rect.Height;
              int width = (int)rect.Width;
              // This is the same L shape as the fill, but with corners at exactly width/2 and
              // height/2. For a 200x120 clip it gives (10,10), (10,110), (100,110), (100,60),
              // (190,60) and (190,10).
              Point[] polygon = new Point[6];
              polygon[0] = new Point(left + 10, top + 10);
              polygon[1] = new Point(left + 10, top + height - 10);
              polygon[2] = new Point(left + width / 2, top + height - 10);
              polygon[3] = new Point(left + width / 2, top + height / 2);
              polygon[4] = new Point(left + width - 10, top + height / 2);
              polygon[5] = new Point(left + width - 10, top + 10);
              g.DrawPolygon(line, polygon);
            }
            break;
          case Filled2DType.Circle:
            {
              // The border diameter is 20 less than the shorter side, against 22 for the fill,
              // around the same centre. For a 200x120 clip the ring spans 50..150 across and the
              // fill spans 51..149.
              int diameter = (int)rect.Width - 20;
              if (rect.Height < rect.Width)
                diameter = (int)rect.Height - 20;
              Point center = new Point((int)rect.Left + (int)rect.Width / 2, (int)rect.Top + (int)rect.Height / 2);
              g.DrawEllipse(line, center.X - diameter / 2, center.Y - diameter / 2, diameter, diameter);
            }
            break;
          case Filled2DType.Ellipse:
            g.DrawEllipse(line, rect.Left + 10, rect.Top + 10, rect.Width - 20, rect.Height - 20);
            break;
          case Filled2DType.Pie:
            // The angles 45 and 145 match the fill's, so the outline follows the filled wedge.
            g.DrawPie(line, rect.Left + 10, rect.Top + 10, rect.Width - 20, rect.Height - 20, 45, 145);
            break;
        }
      }
    }

    private readonly System.ComponentModel.Container components;
    /// <summary>
    /// Creates the controls, sets the editor ranges and applies layout and text from the page's
    /// resources. It also subscribes previewPanel_Paint to the panel's Paint event.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Filled2DPropertyPage));
      this.grpFillProps = new System.Windows.Forms.GroupBox();
      this.previewPanel = new System.Windows.Forms.Panel();
      this.prvFillProperties = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
      this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
      this.lblFilling = new System.Windows.Forms.Label();
      this.lblBorder = new System.Windows.Forms.Label();
      this.grpDimensions = new System.Windows.Forms.GroupBox();
      this.lblSegments = new System.Windows.Forms.Label();
      this.numSegments = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblHeight = new System.Windows.Forms.Label();
      this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblWidth = new System.Windows.Forms.Label();
      this.grpFillProps.SuspendLayout();
      this.grpDimensions.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numSegments)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // grpFillProps
      // 
      this.grpFillProps.Controls.Add(this.previewPanel);
      this.grpFillProps.Controls.Add(this.prvFillProperties);
      this.grpFillProps.Controls.Add(this.prvLineProperties);
      this.grpFillProps.Controls.Add(this.lblFilling);
      this.grpFillProps.Controls.Add(this.lblBorder);
      resources.ApplyResources(this.grpFillProps, "grpFillProps");
      this.grpFillProps.Name = "grpFillProps";
      this.grpFillProps.TabStop = false;
      // 
      // previewPanel
      // 
      this.previewPanel.BackColor = System.Drawing.Color.White;
      this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      resources.ApplyResources(this.previewPanel, "previewPanel");
      this.previewPanel.Name = "previewPanel";
      this.previewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.previewPanel_Paint);
      // 
      // prvFillProperties
      // 
      this.prvFillProperties.Cursor = System.Windows.Forms.Cursors.Hand;
      this.prvFillProperties.FillProperties = null;
      resources.ApplyResources(this.prvFillProperties, "prvFillProperties");
      this.prvFillProperties.Name = "prvFillProperties";
      // 
      // prvLineProperties
      // 
      this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
      resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
      this.prvLineProperties.Name = "prvLineProperties";
      // 
      // lblFilling
      // 
      resources.ApplyResources(this.lblFilling, "lblFilling");
      this.lblFilling.Name = "lblFilling";
      // 
      // lblBorder
      // 
      resources.ApplyResources(this.lblBorder, "lblBorder");
      this.lblBorder.Name = "lblBorder";
      // 
      // grpDimensions
      // 
      this.grpDimensions.Controls.Add(this.lblSegments);
      this.grpDimensions.Controls.Add(this.numSegments);
      this.grpDimensions.Controls.Add(this.lblHeight);
      this.grpDimensions.Controls.Add(this.numHeight);
      this.grpDimensions.Controls.Add(this.numWidth);
      this.grpDimensions.Controls.Add(this.lblWidth);
      resources.ApplyResources(this.grpDimensions, "grpDimensions");
      this.grpDimensions.Name = "grpDimensions";
      this.grpDimensions.TabStop = false;
      // 
      // lblSegments
      // 
      resources.ApplyResources(this.lblSegments, "lblSegments");
      this.lblSegments.Name = "lblSegments";
      // 
      // numSegments
      // 
      this.numSegments.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numSegments, "numSegments");
      this.numSegments.MaxValue = 1024;
      this.numSegments.MinValue = 3;
      this.numSegments.Name = "numSegments";
      this.numSegments.Value = 3;
      // 
      // lblHeight
      // 
      resources.ApplyResources(this.lblHeight, "lblHeight");
      this.lblHeight.Name = "lblHeight";
      // 
      // numHeight
      // 
      this.numHeight.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numHeight, "numHeight");
      this.numHeight.MaxValue = 10000;
      this.numHeight.MinValue = 0.001;
      this.numHeight.Name = "numHeight";
      this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Dimension;
      // 
      // numWidth
      // 
      this.numWidth.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numWidth, "numWidth");
      this.numWidth.MaxValue = 10000;
      this.numWidth.MinValue = 0.001;
      this.numWidth.Name = "numWidth";
      this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Dimension;
      // 
      // lblWidth
      // 
      resources.ApplyResources(this.lblWidth, "lblWidth");
      this.lblWidth.Name = "lblWidth";
      // 
      // Filled2DPropertyPage
      // 
      this.Controls.Add(this.grpDimensions);
      this.Controls.Add(this.grpFillProps);
      this.Name = "Filled2DPropertyPage";
      resources.ApplyResources(this, "$this");
      this.grpFillProps.ResumeLayout(false);
      this.grpFillProps.PerformLayout();
      this.grpDimensions.ResumeLayout(false);
      this.grpDimensions.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numSegments)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
