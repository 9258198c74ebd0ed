/*
 * Edits a surface's properties in a dialog page and draws a live 2D sketch of the surface and its
 * openings. It reads SurfaceProperties from the page data and the BaseSurface from that data's
 * parent. OnInitDialogPage fills the contour combo box and the material and texture selectors.
 * UpdateDialogData then copies values between the controls and the selected contour in either
 * direction and always finishes by calling UpdateSketch, which redraws the sketch, highlights the
 * selected contour and recomputes the shown area. The updatingDialogData flag blocks the
 * re-entrant UpdateDialogData calls that control changes trigger while data is being loaded or
 * written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Resources;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyVisu.Public;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore.Graphics3D;
using Brivelin.PrilaZo;
using Brivelin.CyMath;


namespace Brivelin.PlugIns.SurfaceEditor
{
  /// <summary>
  /// The page can be built in two steps: a preinitialized instance holds only size and caption
  /// until PostInitialize creates its controls.
  /// </summary>
  public class SurfacePropertiesPage : Brivelin.CyGUI.Base.CyUserDialogPage
  {
    #region Constructors

    /// <summary>
    /// Builds all child controls at once by passing false to the main constructor.
    /// </summary>
    public SurfacePropertiesPage() : this(false)
    {
    }

    public SurfacePropertiesPage(bool preInitialize)
    {
      // With preInitialize set, no controls exist yet, so every handler and data method depends on
      // PostInitialize having run first.
      if (preInitialize)
      {
        this.preInitialized = true;
        // Only the page size and caption are read from the resources here, so the host can lay out
        // the page before its controls are created.
        ResourceManager resources = new ResourceManager(typeof(SurfacePropertiesPage));
        this.preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
        this.preInitText = resources.GetString("$this.Text");
      }
      else
      {
        // This call is required by the Windows.Forms Designer.
        this.InitializeComponent();
      }
    }
    #endregion  // Constructors
    #region Overloaded methods

    /*
     * Clean up any resources being used.
     */
    protected override void Dispose(bool disposing)
    {
      // The components container can be null when the designer added no components that need
      // disposal.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// This event is called after dialog page is called
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="e">Event arguments</param>
    protected override void OnInitDialogPage(object sender, Brivelin.CyGUI.Base.CyInitDialogEventArgs e)
    {
      // Selecting a combo item below raises SelectedIndexChanged, which calls UpdateDialogData;
      // the flag makes that call return None instead of touching half-loaded data.
      updatingDialogData = true;
      SurfaceProperties surfaceProperties = base.Data as SurfaceProperties;
      if (surfaceProperties == null)
      {
        return;
      }
      // surface is in the parent
      BaseSurface surface = base.Data.Parent as BaseSurface;
      // Without a BaseSurface parent, an empty surface is attached so the code below has contours
      // to read, and the contour settings group is disabled.
      if (surface == null)
      {
        surface = new BaseSurface();
        base.Data.Parent = surface;
        grpSurfaceSettings.Enabled = false;
      }

      // identify the contours editor or dialog
      cboPolyType.Items.Add(ResourceHelper.GetString("strMainSurface"));
      // Contour 0 of the first contour set is the main outline; each later one becomes a numbered
      // opening entry, so a count of 3 yields the main entry plus openings 1 and 2.
      for (int i = 1; i < surface.Contours[0].Contours.Count; i++)
      {
        cboPolyType.Items.Add(ResourceHelper.GetString("strOpening") + " " + i);
      }
      // The combo index later selects entries in SurfaceProperties.Contours, so index 0 always
      // means the main surface.
      cboPolyType.SelectedIndex = surface.Contours[0].Contours.Count > 0 ? 0 : -1;

      Poly3 poly = new Poly3(surface.Contours[0][0]);
      poly.Transform(surface.Contours[0][0].GetPolygonPlane().CreateInverseMatrix());
      poly.Closed = true;

      // Only the first material and the first texture transform are shown; empty lists leave the
      // selectors as they are.
      if (surfaceProperties.Materials.Count > 0)
      {
        this.aecMaterialSelector.InitializeSelection(surfaceProperties.Materials, 0);
      }

      if (surfaceProperties.TextureTransformList.Count > 0)
      {
        this.textureTransformSelector.TextureTransform = surfaceProperties.TextureTransformList[0];
      }

      updatingDialogData = false;

      // The base handler runs after the flag is cleared, so any data update it starts is not
      // blocked.
      base.OnInitDialogPage(sender, e);
    }

    protected override Brivelin.CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
    {
      // Returning None here stops the loop where writing a control value fires a change event that
      // would call this method again.
      if (updatingDialogData)
      {
        return UpdateDialogDataResult.None;
      }

      SurfaceProperties surfaceProperties = base.Data as SurfaceProperties;
      if (surfaceProperties == null)
      {
        return UpdateDialogDataResult.Failed;
      }
      // Void stays the result if an exception is logged below, so callers can tell a failed
      // transfer from a finished one.
      UpdateDialogDataResult result = UpdateDialogDataResult.Void;

      // surface is in the parent
      BaseSurface surface = base.Data.Parent as BaseSurface;
      if (surface == null)
      {
        return UpdateDialogDataResult.Failed;
      }

      updatingDialogData = true;
      try
      {
        // True writes the control values into the data; false loads the data into the controls.
        if (updateDialogData)
        {
          surfaceProperties.Width = this.numWidth.Value;
          surfaceProperties.Height = this.numHeight.Value;
          surfaceProperties.Thickness = this.numThickness.Value;

          // set side border values in contour
          if (cboPolyType.SelectedIndex > -1 && surfaceProperties.Contours.Count > 0)
          {
            // The combo index selects the contour directly: 0 is the main surface and k is opening
            // k.
            surfaceProperties.Contours[cboPolyType.SelectedIndex].LeftBorder = this.numLeftBorder.Value;
            surfaceProperties.Contours[cboPolyType.SelectedIndex].RightBorder = this.numRightBorder.Value;
            surfaceProperties.Contours[cboPolyType.SelectedIndex].UpperBorder = this.numUpperBorder.Value;
            surfaceProperties.Contours[cboPolyType.SelectedIndex].LowerBorder = this.numLowerBorder.Value;
            surfaceProperties.Contours[cboPolyType.SelectedIndex].IsUniformBorder = this.chkUniformBorder.Checked;

            // The Create flag exists only for openings, so the main surface at index 0 never
            // receives it.
            if (cboPolyType.SelectedIndex > 0)
            {
              surfaceProperties.Contours[cboPolyType.SelectedIndex].Create = this.chkCreateOpening.Checked;
            }
          }

          surfaceProperties.Offset = this.numOffset.Value;
          result = UpdateDialogDataResult.Updated;
        }
        else
        {
          // Reading back works like writing but in the other direction, so a combo change loads
          // the borders of the newly selected contour.
          this.numWidth.Value = surfaceProperties.Width;
          this.numHeight.Value = surfaceProperties.Height;
          this.numThickness.Value = surfaceProperties.Thickness;

          this.numOffset.Value = surfaceProperties.Offset;

          if (cboPolyType.SelectedIndex > -1 && surfaceProperties.Contours.Count > 0)
          {
            this.numLeftBorder.Value = surfaceProperties.Contours[cboPolyType.SelectedIndex].LeftBorder;
            this.numRightBorder.Value = surfaceProperties.Contours[cboPolyType.SelectedIndex].RightBorder;
            this.numUpperBorder.Value = surfaceProperties.Contours[cboPolyType.SelectedIndex].UpperBorder;
            this.numLowerBorder.Value = surfaceProperties.Contours[cboPolyType.SelectedIndex].LowerBorder;
            this.chkUniformBorder.Checked = surfaceProperties.Contours[cboPolyType.SelectedIndex].IsUniformBorder;

            if (cboPolyType.SelectedIndex > 0)
            {
              this.chkCreateOpening.Checked = surfaceProperties.Contours[cboPolyType.SelectedIndex].Create;
            }
          }

          result = UpdateDialogDataResult.Initialized;
        }
      }
      catch (Exception ex)
      {
        // Exceptions are logged and swallowed, so the page stays open and the finally block still
        // clears the flag.
        Logging.Log(this, "UpdateDialogData", ex, LoggingType.Error);
      }
      finally
      {
        updatingDialogData = false;
      }

      // The sketch is redrawn after every transfer, in both directions, so highlight and area
      // follow the current selection.
      UpdateSketch();
      // The main surface cannot be switched off, so its Create checkbox is disabled.
      chkCreateOpening.Enabled = cboPolyType.SelectedIndex != 0;
      numUniformBorder.Enabled = chkUniformBorder.Checked;
      return result;
    }

    #endregion
    #region Event handling

    /// <summary>
    /// Maps a double-clicked sketch item back to a combo index, which in turn triggers a data load
    /// and a redraw.
    /// </summary>
    private void OnSketchDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      SurfaceProperties surfaceProperties = base.Data as SurfaceProperties;
      if (surfaceProperties != null)
      {
        SketchItem item = sketchDynamic.FindSketchItem(e.X, e.Y);
        if (item == null)
        {
          return;
        }

        SketchItemList list = sketchDynamic.GetPrimitives();
        int idx = list.IndexOf(item);
        // Index 0 holds the background and nothing outside an item is selectable, so both cases
        // leave the selection unchanged.
        if (idx < 1)  // background is 0
        {
          return;
        }

        if (idx == 1)   // filled main surface is 1
        {
          cboPolyType.SelectedIndex = 0;
          return;
        }
        // otherwise find contour identifier
        int half = list.Count / 2 - 1;        // openings are double in list
        if (idx - 1 > half)
        {
          idx -= half;
        }
        idx--;  // item 0 is background
        cboPolyType.SelectedIndex = idx;
      }
    }

    /// <summary>
    /// Rebuilds every sketch item from the surface geometry, highlights the selected contour and
    /// writes the net area into numArea.
    /// </summary>
    private void UpdateSketch()
    {
      this.sketchDynamic.ItemList.Clear();

      SurfaceProperties surfaceProperties = base.Data as SurfaceProperties;
      BaseSurface surface = base.Data.Parent as BaseSurface;
      if (surface == null)
      {
        return;
      }

      // copy contours
      Poly3ExList contours = new Poly3ExList();
      // The contours are copied so the transforms below move only these copies and never the
      // surface geometry.
      foreach (Poly3Ex p in surface.Contours)
      {
        Poly3Ex contour = new Poly3Ex();
        p.CopyValuesTo(contour);
        contours.Add(contour);
      }

      List<SketchPolygon> polys = new List<SketchPolygon>();

      if (surfaceProperties != null)
      {
        // The inverse plane matrix of the first contour brings all contours into that plane's XY
        // coordinates, so dropping z later loses no shape.
        Matrix4 matrix = contours[0].GetPolygonPlane().CreateInverseMatrix();
        foreach (Poly3Ex p in contours)
        {
          p.Transform(matrix);
        }

        BBox3 bbox = contours.GetBBox();

        // A direction of -1 turns the drawing 180 degrees about its own center, so it is shown
        // from the other side.
        if (surface.Direction == -1)
        {
          contours.Rotate(bbox.GetCenter(), Vector3.unitZ, Util.DegreesToRadians(180));
        }

        // Moving the bounding box minimum to the origin puts the whole drawing in the positive
        // quadrant.
        contours.Translate(new Vector3(-bbox.min.x, -bbox.min.y, 0));

        bbox = contours.GetBBox();

        // convert to poly2
        Poly2ExList poly2Ex = new Poly2ExList();
        for (int i = 0; i < contours.Count; i++)
        {
          Poly2Ex poly2 = new Poly2Ex();
          foreach (Poly3 poly in contours[i].Contours)
          {
            Poly2 poly2D = new Poly2();
            foreach (Vector3 p in poly.Points)
            {
              poly2D.Points.Add(new Vector2(p.x, p.y));
            }
            poly2D.Closed = true;
            poly2.AddContour(poly2D);
          }
          poly2Ex.Add(poly2);
        }

        BBox2 bbox2 = poly2Ex[0].GetBBox();
        // The margin is a thirtieth of each extent; for a 300 wide surface offsetX is 10, the
        // world width 310, and the shift below 5 on each side.
        double offsetX = (bbox2.max.x - bbox2.min.x) / 30;
        double offsetY = (bbox2.max.y - bbox2.min.y) / 30;

        //add space for numbers 
        sketchDynamic.WorldWidth = bbox2.max.x - bbox2.min.x + offsetX;
        sketchDynamic.WorldHeight = bbox2.max.y - bbox2.min.y + offsetY;

        //translate rectangle 
        contours.Translate(new Vector3(offsetX / 2, offsetY / 2, 0));
        // The 3D and 2D lists are shifted by the same amount, so the BuildSurfacePoly results and
        // the plain outlines stay aligned.
        poly2Ex.Translate(new Vector2(offsetX / 2, offsetY / 2));

        // add the polygon
        SketchPolygon skpoly;

        //first add largest whole polygon
        skpoly = new SketchPolygon(this.sketchDynamic, poly2Ex[0][0]);
        // The plain outer outline is drawn as a solid light gray fill.
        skpoly.Filling.FillStyle = Brivelin.CyGUI.Drawing.FillStyle.Solid;
        skpoly.Filling.FillColor = System.Drawing.Color.LightGray;
        polys.Add(skpoly);

        //stores openings
        for (int i = 1; i < poly2Ex[0].Contours.Count; i++)
        {
          Poly2 poly = poly2Ex[0][i];
          SketchPolygon openingpoly = new SketchPolygon(this.sketchDynamic, poly);

          // Openings that will not be cut are shown as a gray outline with no fill; openings that
          // will be cut are filled light blue.
          if (!surfaceProperties.Contours[i].Create)
          {
            openingpoly.Filling.BackColor = System.Drawing.Color.Transparent;
            openingpoly.Filling.FillStyle = Brivelin.CyGUI.Drawing.FillStyle.Empty;
            openingpoly.LineProps.LineColor = System.Drawing.Color.Gray;
          }
          else
          {
            openingpoly.LineProps.LineColor = System.Drawing.Color.Black;
            openingpoly.Filling.FillStyle = Brivelin.CyGUI.Drawing.FillStyle.Solid;
            openingpoly.Filling.FillColor = System.Drawing.Color.LightBlue;
          }
          polys.Add(openingpoly);  // add as items to sketch
        }

        for (int i = 0; i < contours[0].Contours.Count; i++)
        {
          SurfaceContour pExOriginal;
          // Without stored contour settings, an empty contour built from Guid.Empty stands in, so
          // BuildSurfacePoly always gets an argument.
          if (surfaceProperties.Contours.Count > 0)
          {
            pExOriginal = new SurfaceContour(surfaceProperties.Contours[i]);
          }
          else
          {
            pExOriginal = new SurfaceContour(Guid.Empty);
          }
          // Inverted is cleared on this copy only, so the stored contour keeps its own flag.
          pExOriginal.Inverted = false;
          Poly3 pOriginal = SurfaceEditor.BuildSurfacePoly(pExOriginal, contours, i);
          Poly2 poly = new Poly2();
          foreach (Vector3 point in pOriginal.Points)
          {
            poly.Points.Add(new Vector2(point.x, point.y));
          }

          if (i == 0)
          {
            // the "real" surface
            SketchPolygon sketch = new SketchPolygon(this.sketchDynamic, poly);

            // check if material has a texture and apply to the sketch
            if (surfaceProperties.Material.VisuMaterial.BaseTexture != null && !String.IsNullOrEmpty(surfaceProperties.Material.VisuMaterial.BaseTexture.Name))
            {
              // must decompose for rotation and scaling
              Vector3 scaleFactor = new Vector3();
              Vector3 shearFactor = new Vector3();
              Vector3 rotationFactor = new Vector3();
              Vector3 translationFactor = new Vector3();

              // decompose the matrix
              Matrix4.Decompose(surfaceProperties.TextureTransformList[0].Matrix, scaleFactor, translationFactor, rotationFactor, shearFactor);

              // Only the z rotation of the decomposed texture matrix is used, since the sketch is
              // flat.
              sketch.ImageRotation = rotationFactor.z;

              ITexture texture = SceneManager.LoadTexture(surfaceProperties.Material.VisuMaterial.BaseTexture.Name);
              Image image = texture.CreateBitmap();
              // determine width 
              int widthFactor,
                  heightFactor;

              if (bbox.Width > bbox.Height)
              {
                // The tile width is the usable pixel width (control width minus twice the offset
                // minus 4) divided by the drawing extent and the x scale, e.g. (600 - 20 - 4) /
                // 290 / 1 rounds to 2 pixels.
                widthFactor = Util.RoundToInt((sketchDynamic.Width - sketchDynamic.BaseSketch.Transformation.OffsetX * 2 - 4) / bbox.max.x * 1 / scaleFactor.x);
                heightFactor = Util.RoundToInt((widthFactor / (1 / scaleFactor.x)) * (1 / scaleFactor.y));
              }
              else
              {
                // For tall shapes the tile height is derived first from the pixel height, with 0.2
                // added to the extent, and the width then follows from the ratio of the two scale
                // factors.
                heightFactor = Util.RoundToInt((sketchDynamic.Height - sketchDynamic.BaseSketch.Transformation.OffsetY * 2 - 4) / (bbox.max.y + 0.2) * 1 / scaleFactor.y);
                widthFactor = Util.RoundToInt(heightFactor / (1 / scaleFactor.y) * (1 / scaleFactor.x));
              }
              // set tiling if texture is not empty
              if (widthFactor > 0 && heightFactor > 0)
              {
                // The texture translation is scaled by the tile size in pixels so that the offset
                // matches the tiling.
                sketch.ImageOffsetX = translationFactor.x * widthFactor;
                sketch.ImageOffsetY = translationFactor.y * heightFactor;

                // The texture is resampled once to the tile size and then repeated by the sketch.
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(widthFactor, heightFactor);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                g.Dispose();

                //set tiled image
                sketch.ImageTiled = true;
                sketch.Filling.Image = bitmap;
              }
              image.Dispose();
            }

            // lineprops
            sketch.LineProps.Width = 1f;
            // Inserting at 1 keeps the plain filled main outline first, followed by the built main
            // surface and, through 1 + i, every built opening in contour order, ahead of the plain
            // openings; the highlight and double-click lookups rely on this order.
            polys.Insert(1, sketch);
          }
          else
          {
            // the opening
            SketchPolygon openingsketch = new SketchPolygon(this.sketchDynamic, poly);
            // Built openings use the same Create styling as the plain ones, except that cut
            // openings are filled light gray.
            if (!surfaceProperties.Contours[i].Create)
            {
              openingsketch.Filling.BackColor = System.Drawing.Color.Transparent;
              openingsketch.Filling.FillStyle = Brivelin.CyGUI.Drawing.FillStyle.Empty;
              openingsketch.LineProps.LineColor = System.Drawing.Color.Gray;
            }
            else
            {
              openingsketch.LineProps.LineColor = System.Drawing.Color.Black;
              openingsketch.Filling.FillStyle = Brivelin.CyGUI.Drawing.FillStyle.Solid;
              openingsketch.Filling.FillColor = System.Drawing.Color.LightGray;
            }

            // lineprops
            openingsketch.LineProps.Width = 1f;
            polys.Insert(1 + i, openingsketch);
          }
        }

        foreach (SketchPolygon skPoly in polys)
        {
          this.sketchDynamic.AddPrimitive(skPoly);
        }
      }

      // highlight
      {
        // Example: with 7 items and combo index 1, the items at indices 2 and 4 are outlined in
        // red.
        int index = cboPolyType.SelectedIndex + 1; // offset for first item     
        sketchDynamic.ItemList[index].Element.LineProps.LineColor = System.Drawing.Color.Red;
        sketchDynamic.ItemList[index + sketchDynamic.ItemList.Count / 2 - 1].Element.LineProps.LineColor = System.Drawing.Color.Red;

        sketchDynamic.Refresh();

        double areaOpenings = 0;
        {
          Poly2List list = new Poly2List();
          // The area starts from the built main surface polygon at polys[1].
          list.Add(polys[1].Polygon);

          for (int i = 1; i < surfaceProperties.Contours.Count; i++)
          {
            int found = 0;
            // Only openings marked for creation reduce the area; the rest keep found at 0 and are
            // skipped.
            if (surfaceProperties.Contours[i].Create)
            {
              for (int j = 0; j < polys[i + 1].Polygon.Points.Count; j++)
              {
                Vector2 point = polys[i + 1].Polygon.Points[j];
                if (list[0].IsPointInside(point, true, true))
                {
                  found++;
                }
              }
            }
            if (found == 0)
            {
              // nothing to be found
            }
            else if (found < polys[i + 1].Polygon.Points.Count)
            {
              // An opening with only some of its points inside is cut from the first polygon, and
              // later tests check against the result of that cut.
              list = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, list[0], polys[i + 1].Polygon);
            }
            else
            {
              // An opening that lies fully inside has its area subtracted, e.g. a main area of 12
              // and an opening of 2 leave 10.
              areaOpenings -= polys[i + 1].Polygon.Area;
            }

          }
          double area = 0;
          foreach (Poly2 p in list)
          {
            area += p.Area;
          }
          // The total of the remaining polygons plus the negative opening sum is rounded to two
          // decimals.
          numArea.Value = Util.Round(area + areaOpenings, 2);
        }
      }
    }

    /// <summary>
    /// Completes a preinitialized page; it must run before the page is shown or its data is
    /// initialized.
    /// </summary>
    public override void PostInitialize()
    {
      base.PostInitialize();
      this.InitializeComponent();
    }

    private void OnDialogChanged(object sender, EventArgs e)
    {
      // A combo change loads the newly selected contour into the controls, and that load also
      // redraws the sketch.
      this.UpdateDialogData(false);
    }
    /// <summary>
    /// Handling for copying border values to remaining values (allows for easy 
    /// setup of uniform surfaces)
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnBorderUniformChanged(object sender, EventArgs e)
    {
      // Reacts to both ValueChanging and ValueChanged, so the other borders follow while the user
      // edits as well as after the edit.
      NumericEditor editor = sender as NumericEditor;
      if (editor != null)
      {
        if (chkUniformBorder.Checked)
        {
          // The sender is skipped, so its own value is not written back into it.
          if (!Object.ReferenceEquals(editor, numLeftBorder))
          {
            numLeftBorder.Value = editor.Value;
          }
          if (!Object.ReferenceEquals(editor, numRightBorder))
          {
            numRightBorder.Value = editor.Value;
          }
          if (!Object.ReferenceEquals(editor, numUpperBorder))
          {
            numUpperBorder.Value = editor.Value;
          }
          if (!Object.ReferenceEquals(editor, numLowerBorder))
          {
            numLowerBorder.Value = editor.Value;
          }
        }
      }

      // call base
      this.OnDialogPageChanged(sender, e);
    }
    #endregion  // Event handling

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurfacePropertiesPage));
      this.grpName = new System.Windows.Forms.GroupBox();
      this.numArea = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblArea = new System.Windows.Forms.Label();
      this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
      this.lblTranslation = new System.Windows.Forms.Label();
      this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
      this.numOffset = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numThickness = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblHeight = new System.Windows.Forms.Label();
      this.lblThickness = new System.Windows.Forms.Label();
      this.lblWidth = new System.Windows.Forms.Label();
      this.grpSize = new System.Windows.Forms.GroupBox();
      this.sketchDynamic = new Brivelin.CyGUI.Sketches.SketchDynamic();
      this.grpSurfaceSettings = new System.Windows.Forms.GroupBox();
      this.numUniformBorder = new Brivelin.CyGUI.Controls.NumericEditor();
      this.chkUniformBorder = new System.Windows.Forms.CheckBox();
      this.lblSurfacePoly = new System.Windows.Forms.Label();
      this.chkCreateOpening = new System.Windows.Forms.CheckBox();
      this.cboPolyType = new System.Windows.Forms.ComboBox();
      this.lblUpperBorder = new System.Windows.Forms.Label();
      this.blbLeftBorder = new System.Windows.Forms.Label();
      this.numLowerBorder = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numRightBorder = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numLeftBorder = new Brivelin.CyGUI.Controls.NumericEditor();
      this.numUpperBorder = new Brivelin.CyGUI.Controls.NumericEditor();
      this.lblLowerBorder = new System.Windows.Forms.Label();
      this.lblRightBorder = new System.Windows.Forms.Label();
      this.grpName.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numArea)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numOffset)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numThickness)).BeginInit();
      this.grpSize.SuspendLayout();
      this.grpSurfaceSettings.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUniformBorder)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numLowerBorder)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numRightBorder)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numLeftBorder)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numUpperBorder)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // grpName
      // 
      this.grpName.Controls.Add(this.numArea);
      this.grpName.Controls.Add(this.lblArea);
      this.grpName.Controls.Add(this.aecMaterialSelector);
      this.grpName.Controls.Add(this.lblTranslation);
      this.grpName.Controls.Add(this.textureTransformSelector);
      this.grpName.Controls.Add(this.numOffset);
      this.grpName.Controls.Add(this.numHeight);
      this.grpName.Controls.Add(this.numWidth);
      this.grpName.Controls.Add(this.numThickness);
      this.grpName.Controls.Add(this.lblHeight);
      this.grpName.Controls.Add(this.lblThickness);
      this.grpName.Controls.Add(this.lblWidth);
      resources.ApplyResources(this.grpName, "grpName");
      this.grpName.Name = "grpName";
      this.grpName.TabStop = false;
      // 
      // numArea
      // 
      this.numArea.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numArea, "numArea");
      this.numArea.MinValue = -100;
      this.numArea.Name = "numArea";
      this.numArea.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitlessPositiveOrZero;
      // 
      // lblArea
      // 
      resources.ApplyResources(this.lblArea, "lblArea");
      this.lblArea.Name = "lblArea";
      // 
      // aecMaterialSelector
      // 
      resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
      this.aecMaterialSelector.Name = "aecMaterialSelector";
      // 
      // lblTranslation
      // 
      resources.ApplyResources(this.lblTranslation, "lblTranslation");
      this.lblTranslation.Name = "lblTranslation";
      // 
      // textureTransformSelector
      // 
      resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
      this.textureTransformSelector.Name = "textureTransformSelector";
      this.textureTransformSelector.TextureTransform = null;
      // 
      // numOffset
      // 
      this.numOffset.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numOffset, "numOffset");
      this.numOffset.MinValue = -100;
      this.numOffset.Name = "numOffset";
      this.numOffset.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitlessPositiveOrZero;
      // 
      // numHeight
      // 
      this.numHeight.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numHeight, "numHeight");
      this.numHeight.Name = "numHeight";
      this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitlessPositiveOrZero;
      // 
      // numWidth
      // 
      this.numWidth.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numWidth, "numWidth");
      this.numWidth.Name = "numWidth";
      this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitlessPositiveOrZero;
      // 
      // numThickness
      // 
      this.numThickness.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(this.numThickness, "numThickness");
      this.numThickness.MaxValue = 6.283185;
      this.numThickness.Name = "numThickness";
      this.numThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitlessPositiveOrZero;
      // 
      // lblHeight
      // 
      resources.ApplyResources(this.lblHeight, "lblHeight");
      this.lblHeight.Name = "lblHeight";
      // 
      // lblThickness
      // 
      resources.ApplyResources(this.lblThickness, "lblThickness");
      this.lblThickness.Name = "lblThickness";
      // 
      // lblWidth
      // 
      resources.ApplyResources(this.lblWidth, "lblWidth");
      this.lblWidth.Name = "lblWidth";
      // 
      // grpSize
      // 
      this.grpSize.Controls.Add(this.sketchDynamic);
      resources.ApplyResources(this.grpSize, "grpSize");
      this.grpSize.Name = "grpSize";
      this.grpSize.TabStop = false;
      // 
      // sketchDynamic
      // 
      resources.ApplyResources(this.sketchDynamic, "sketchDynamic");
      this.sketchDynamic.BackColor = System.Drawing.Color.White;
      this.sketchDynamic.DecimalPlaces = 4;
      this.sketchDynamic.Name = "sketchDynamic";
      this.sketchDynamic.VirtualSize = new System.Drawing.Size(651, 252);
      // 
      // grpSurfaceSettings
      // 
      this.grpSurfaceSettings.Controls.Add(this.numUniformBorder);
      this.grpSurfaceSettings.Controls.Add(this.chkUniformBorder);
      this.grpSurfaceSettings.Controls.Add(this.lblSurfacePoly);
      this.grpSurfaceSettings.Controls.Add(this.chkCreateOpening);
      this.grpSurfaceSettings.Controls.Add(this.cboPolyType);
      this.grpSurfaceSettings.Controls.Add(this.lblUpperBorder);
      this.grpSurfaceSettings.Controls.Add(this.blbLeftBorder);
      this.grpSurfaceSettings.Controls.Add(this.numLowerBorder);
      this.grpSurfaceSettings.Controls.Add(this.numRightBorder);
      this.grpSurfaceSettings.Controls.Add(this.numLeftBorder);
      this.grpSurfaceSettings.Controls.Add(this.numUpperBorder);
      this.grpSurfaceSettings.Controls.Add(this.lblLowerBorder);
      this.grpSurfaceSettings.Controls.Add(this.lblRightBorder);
      resources.ApplyResources(this.grpSurfaceSettings, "grpSurfaceSettings");
      this.grpSurfaceSettings.Name = "grpSurfaceSettings";
      this.grpSurfaceSettings.TabStop = false;
      // 
      // numUniformBorder
      // 
      this.numUniformBorder.BackColor = System.Drawing.Color.Transparent;
      this.numUniformBorder.DecimalPlaces = -4;
      resources.ApplyResources(this.numUniformBorder, "numUniformBorder");
      this.numUniformBorder.MaxValue = 1000;
      this.numUniformBorder.MinValue = -1000;
      this.numUniformBorder.Name = "numUniformBorder";
      this.numUniformBorder.Value = 0;
      this.numUniformBorder.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitlessPositiveOrZero;
      // 
      // chkUniformBorder
      // 
      resources.ApplyResources(this.chkUniformBorder, "chkUniformBorder");
      this.chkUniformBorder.Checked = true;
      this.chkUniformBorder.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkUniformBorder.Name = "chkUniformBorder";
      this.chkUniformBorder.UseVisualStyleBackColor = true;
      // 
      // lblSurfacePoly
      // 
      resources.ApplyResources(this.lblSurfacePoly, "lblSurfacePoly");
      this.lblSurfacePoly.Name = "lblSurfacePoly";
      // 
      // chkCreateOpening
      // 
      resources.ApplyResources(this.chkCreateOpening, "chkCreateOpening");
      this.chkCreateOpening.Checked = true;
      this.chkCreateOpening.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkCreateOpening.Name = "chkCreateOpening";
      this.chkCreateOpening.UseVisualStyleBackColor = true;
      // 
      // cboPolyType
      // 
      this.cboPolyType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboPolyType.FormattingEnabled = true;
      resources.ApplyResources(this.cboPolyType, "cboPolyType");
      this.cboPolyType.Name = "cboPolyType";
      this.cboPolyType.SelectedIndexChanged += new System.EventHandler(this.OnDialogChanged);
      // 
      // lblUpperBorder
      // 
      resources.ApplyResources(this.lblUpperBorder, "lblUpperBorder");
      this.lblUpperBorder.Name = "lblUpperBorder";
      // 
      // blbLeftBorder
      // 
      resources.ApplyResources(this.blbLeftBorder, "blbLeftBorder");
      this.blbLeftBorder.Name = "blbLeftBorder";
      // 
      // numLowerBorder
      // 
      this.numLowerBorder.BackColor = System.Drawing.Color.Transparent;
      this.numLowerBorder.DecimalPlaces = -4;
      resources.ApplyResources(this.numLowerBorder, "numLowerBorder");
      this.numLowerBorder.MaxValue = 1000;
      this.numLowerBorder.MinValue = -1000;
      this.numLowerBorder.Name = "numLowerBorder";
      this.numLowerBorder.Value = 0;
      this.numLowerBorder.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitlessPositiveOrZero;
      this.numLowerBorder.ValueChanging += new System.EventHandler(this.OnBorderUniformChanged);
      this.numLowerBorder.ValueChanged += new System.EventHandler(this.OnBorderUniformChanged);
      // 
      // numRightBorder
      // 
      this.numRightBorder.BackColor = System.Drawing.Color.Transparent;
      this.numRightBorder.DecimalPlaces = -4;
      resources.ApplyResources(this.numRightBorder, "numRightBorder");
      this.numRightBorder.MaxValue = 1000;
      this.numRightBorder.MinValue = -1000;
      this.numRightBorder.Name = "numRightBorder";
      this.numRightBorder.Value = 0;
      this.numRightBorder.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitlessPositiveOrZero;
      this.numRightBorder.ValueChanging += new System.EventHandler(this.OnBorderUniformChanged);
      this.numRightBorder.ValueChanged += new System.EventHandler(this.OnBorderUniformChanged);
      // 
      // numLeftBorder
      // 
      this.numLeftBorder.BackColor = System.Drawing.Color.Transparent;
      this.numLeftBorder.DecimalPlaces = -4;
      resources.ApplyResources(this.numLeftBorder, "numLeftBorder");
      this.numLeftBorder.MaxValue = 1000;
      this.numLeftBorder.MinValue = -1000;
      this.numLeftBorder.Name = "numLeftBorder";
      this.numLeftBorder.Value = 0;
      this.numLeftBorder.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitlessPositiveOrZero;
      this.numLeftBorder.ValueChanging += new System.EventHandler(this.OnBorderUniformChanged);
      this.numLeftBorder.ValueChanged += new System.EventHandler(this.OnBorderUniformChanged);
      // 
      // numUpperBorder
      // 
      this.numUpperBorder.BackColor = System.Drawing.Color.Transparent;
      this.numUpperBorder.DecimalPlaces = -4;
      resources.ApplyResources(this.numUpperBorder, "numUpperBorder");
      this.numUpperBorder.MaxValue = 1000;
      this.numUpperBorder.MinValue = -1000;
      this.numUpperBorder.Name = "numUpperBorder";
      this.numUpperBorder.Value = 0;
      this.numUpperBorder.ValueType = Brivelin.CyGUI.Controls.NumericValueType.UnitlessPositiveOrZero;
      this.numUpperBorder.ValueChanging += new System.EventHandler(this.OnBorderUniformChanged);
      this.numUpperBorder.ValueChanged += new System.EventHandler(this.OnBorderUniformChanged);
      // 
      // lblLowerBorder
      // 
      resources.ApplyResources(this.lblLowerBorder, "lblLowerBorder");
      this.lblLowerBorder.Name = "lblLowerBorder";
      // 
      // lblRightBorder
      // 
      resources.ApplyResources(this.lblRightBorder, "lblRightBorder");
      this.lblRightBorder.Name = "lblRightBorder";
      // 
      // SurfacePropertiesPage
      // 
      this.Controls.Add(this.grpSurfaceSettings);
      this.Controls.Add(this.grpSize);
      this.Controls.Add(this.grpName);
      this.Name = "SurfacePropertiesPage";
      resources.ApplyResources(this, "$this");
      this.grpName.ResumeLayout(false);
      this.grpName.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numArea)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numOffset)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numThickness)).EndInit();
      this.grpSize.ResumeLayout(false);
      this.grpSurfaceSettings.ResumeLayout(false);
      this.grpSurfaceSettings.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numUniformBorder)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numLowerBorder)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numRightBorder)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numLeftBorder)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numUpperBorder)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    #region Data definitions

    private System.Windows.Forms.GroupBox grpName;
    /// <summary>
    /// Disposer container
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label lblHeight;
    private System.Windows.Forms.Label lblThickness;
    private System.Windows.Forms.Label lblWidth;
    private NumericEditor numHeight;
    private NumericEditor numWidth;
    private System.Windows.Forms.GroupBox grpSize;
    private System.Windows.Forms.Label lblTranslation;
    private NumericEditor numOffset;
    private NumericEditor numThickness;
    private System.Windows.Forms.CheckBox chkCreateOpening;
    /// <summary>
    /// UpdateSketch rebuilds this sketch's item list, and the highlight and double-click index
    /// arithmetic depend on the item order it creates.
    /// </summary>
    private SketchDynamic sketchDynamic;
    private System.Windows.Forms.Label lblUpperBorder;
    private NumericEditor numLowerBorder;
    private NumericEditor numRightBorder;
    private NumericEditor numLeftBorder;
    private NumericEditor numUpperBorder;
    private System.Windows.Forms.Label lblLowerBorder;
    private System.Windows.Forms.Label blbLeftBorder;
    private System.Windows.Forms.Label lblRightBorder;
    private System.Windows.Forms.GroupBox grpSurfaceSettings;
    /// <summary>
    /// Its index selects the entry in SurfaceProperties.Contours: 0 for the main surface, k for
    /// opening k.
    /// </summary>
    private System.Windows.Forms.ComboBox cboPolyType;
    private System.Windows.Forms.Label lblSurfacePoly;
    private TextureTransformSelector textureTransformSelector;
    private System.Windows.Forms.Label lblArea;
    /// <summary>
    /// Only UpdateSketch writes this value; it is the computed net area.
    /// </summary>
    private NumericEditor numArea;
    /// <summary>
    /// Starts checked, so edits to one border are copied to the other three until the user turns
    /// this off.
    /// </summary>
    private System.Windows.Forms.CheckBox chkUniformBorder;
    /// <summary>
    /// UpdateDialogData enables this editor only while chkUniformBorder is checked.
    /// </summary>
    private NumericEditor numUniformBorder;
    private AECMaterialSelector aecMaterialSelector;
    #endregion

  }

}
