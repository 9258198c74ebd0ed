/*
 * Edits an image element's width, height and aspect-ratio lock, plus its line and fill appearance,
 * and paints a preview of the shape. UpdateDialogData copies values either from the data into the
 * controls or back. The updatingDialogData flag stops the control events raised during that copy
 * from re-entering it. After either direction, the locked aspect ratio is enforced and the
 * controls are enabled to match. Dimension controls report through OnDialogPageChanged. The line
 * and fill previews report through OnNonVisualParamChanged and repaint the preview panel. Two
 * handlers keep the keep-width and keep-height radio buttons opposite.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Controls;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.Graphics2D
{
	/// <summary>
	/// Property page for auxiliary 2D graphical entities.
	/// </summary>
	public class Image2DPropertyPage : CyUserDialogPage
	{
		#region private components

		#region variables

		private GroupBox grpFillProps;
		private Panel previewPanel;
		private Brivelin.CyGUI.Drawing.FillPropertiesPreview prvFillProperties;
		private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvLineProperties;
		private Label lblFilling;
		private Label lblBorder;
		private GroupBox grpDimensions;
		private Label lblHeight;
		private NumericEditor numHeight;
		private NumericEditor numWidth;
		private Label lblWidth;
		private RadioButton optKeepWidth;
		private CheckBox chkKeepAspectRatio;
		private RadioButton optKeepHeight;
		// Required designer variable.
		private readonly System.ComponentModel.Container components = null;

		#endregion //variables

		public Image2DPropertyPage()
		{
			InitializeComponent();
			// Each control reports its change to the page, which writes the values back (UpdateDialogData).
			numWidth.ValueChanged += new EventHandler(OnDialogPageChanged);
			numHeight.ValueChanged += new EventHandler(OnDialogPageChanged);
			chkKeepAspectRatio.CheckedChanged += new EventHandler(OnDialogPageChanged);
			// Preview edits take a separate route from the dimension controls, because they must
			// also repaint the preview panel.
			prvFillProperties.PropertiesChanged += new PropertiesChangedEventHandler(OnFillPropertiesPreviewChanged);
			prvLineProperties.PropertiesChanged += new PropertiesChangedEventHandler(OnLinePropertiesPreviewChanged);
		}

		#region dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion //dispose

		#region init components

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Image2DPropertyPage));
			this.grpFillProps = new GroupBox();
			this.previewPanel = new Panel();
			this.prvFillProperties = new FillPropertiesPreview();
			this.prvLineProperties = new LinePropertiesPreview();
			this.lblFilling = new Label();
			this.lblBorder = new Label();
			this.grpDimensions = new GroupBox();
			this.optKeepHeight = new RadioButton();
			this.optKeepWidth = new RadioButton();
			this.chkKeepAspectRatio = new CheckBox();
			this.lblHeight = new Label();
			this.numHeight = new NumericEditor();
			this.numWidth = new NumericEditor();
			this.lblWidth = new Label();
			this.grpFillProps.SuspendLayout();
			this.grpDimensions.SuspendLayout();
			this.numHeight.BeginInit();
			this.numWidth.BeginInit();
			this.BeginInit();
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
            this.previewPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPreviewPanelPaint);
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
            this.grpDimensions.Controls.Add(this.optKeepHeight);
            this.grpDimensions.Controls.Add(this.optKeepWidth);
            this.grpDimensions.Controls.Add(this.chkKeepAspectRatio);
            this.grpDimensions.Controls.Add(this.lblHeight);
            this.grpDimensions.Controls.Add(this.numHeight);
            this.grpDimensions.Controls.Add(this.numWidth);
            this.grpDimensions.Controls.Add(this.lblWidth);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.TabStop = false;
            // 
            // optKeepHeight
            // 
            resources.ApplyResources(this.optKeepHeight, "optKeepHeight");
            this.optKeepHeight.Name = "optKeepHeight";
            this.optKeepHeight.TabStop = true;
            this.optKeepHeight.UseVisualStyleBackColor = true;
            this.optKeepHeight.CheckedChanged += new System.EventHandler(this.OnKeepHeightCheckedChanged);
            // 
            // optKeepWidth
            // 
            resources.ApplyResources(this.optKeepWidth, "optKeepWidth");
            this.optKeepWidth.Name = "optKeepWidth";
            this.optKeepWidth.TabStop = true;
            this.optKeepWidth.UseVisualStyleBackColor = true;
            this.optKeepWidth.CheckedChanged += new System.EventHandler(this.OnKeepWidthCheckedChanged);
            // 
            // chkKeepAspectRatio
            // 
            resources.ApplyResources(this.chkKeepAspectRatio, "chkKeepAspectRatio");
            this.chkKeepAspectRatio.Name = "chkKeepAspectRatio";
            this.chkKeepAspectRatio.UseVisualStyleBackColor = true;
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
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Positive;
            // 
            // numWidth
            // 
            this.numWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.MaxValue = 10000;
            this.numWidth.MinValue = 0.001;
            this.numWidth.Name = "numWidth";
            this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Positive;
            // 
            // lblWidth
            // 
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Name = "lblWidth";
            // 
            // Image2DPropertyPage
            // 
            this.Controls.Add(this.grpDimensions);
            this.Controls.Add(this.grpFillProps);
            this.Name = "Image2DPropertyPage";
            resources.ApplyResources(this, "$this");
            this.grpFillProps.ResumeLayout(false);
            this.grpDimensions.ResumeLayout(false);
            this.grpDimensions.PerformLayout();
            this.numHeight.EndInit();
            this.numWidth.EndInit();
            this.EndInit();
            this.ResumeLayout(false);

		}
		#endregion //init components

		#endregion //private components

		#region general

		/// <summary>
		/// Called when the dialog page is initialized.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			Filled2DProperties image = Data as Filled2DProperties;
			if(image != null)
			{
				// The previews are bound to the data's own line and fill property objects before
				// base initialisation runs.
				prvLineProperties.LineProperties = image.LineProps;
				prvFillProperties.FillProperties = image.FillProps;
			}
			base.OnInitDialogPage(sender, e);
		}

		#endregion //general

		#region update dialog data

		/// <summary>
		/// Updates the data.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Setting control values below raises their change events, which lead back here; the
			// flag turns those nested calls into Unchanged.
			if(updatingDialogData)
				return UpdateDialogDataResult.Unchanged;

			Image2DProperties image = Data as Image2DProperties;

			if(image == null)
				return UpdateDialogDataResult.Inapplicable;

			updatingDialogData = true;
			UpdateDialogDataResult result;

			// false moves data into the controls; true moves control values into the data.
			if(!updateDialogData)
			{
				numWidth.Value = image.Width;
				numHeight.Value = image.Height;
				chkKeepAspectRatio.Checked = image.KeepAspectRatio;
				optKeepWidth.Checked = image.KeepWidth;
				// The radio pair is always set as complements, because the data holds only
				// KeepWidth.
				optKeepHeight.Checked = !image.KeepWidth;

				result = UpdateDialogDataResult.UpdatedDialog;
			}
			else
			{
				image.Width = numWidth.Value;
				image.Height = numHeight.Value;
				image.KeepAspectRatio = chkKeepAspectRatio.Checked;
				image.KeepWidth = optKeepWidth.Checked;
				result = UpdateDialogDataResult.Updated;
			}

			// The ratio may have changed one dimension of the data, so both editors are refreshed
			// to show it.
			if(KeepAspectRatio(image))
			{
				numWidth.Value = image.Width;
				numHeight.Value = image.Height;
			}

			EnableDimensType(image);

			updatingDialogData = false;

			return result;
		}

		#endregion //update dialog data

		#region event handlers
	
		/// <summary>
		/// Called when one of the group of controls regarding the keeping of 
		/// the aspect ratio is changed.
		/// </summary>
		private void OnKeepWidthCheckedChanged( object sender, EventArgs e )
		{
			// The flag also suppresses this handler while UpdateDialogData or the sibling handler
			// sets the radios.
			if(updatingDialogData)
				return;

			updatingDialogData = true;
			optKeepHeight.Checked = !optKeepWidth.Checked;
			updatingDialogData = false;
			
			OnDialogPageChanged(optKeepWidth, null);
		}

		/// <summary>
		/// Called when one of the group of controls regarding the keeping of 
		/// the aspect ratio is changed.
		/// </summary>
		private void OnKeepHeightCheckedChanged( object sender, EventArgs e )
		{
			if(updatingDialogData)
				return;

			updatingDialogData = true;
			optKeepWidth.Checked = !optKeepHeight.Checked;
			updatingDialogData = false;
			
			OnDialogPageChanged(optKeepHeight, null);
		}

		/// <summary>
		/// Called when a line properties is changed by coming from the control
		/// itself or when the user selects a different shape.
		/// </summary>
		private void OnLinePropertiesPreviewChanged( object sender, PropertiesPreviewEventArgs e )
		{
			OnNonVisualParamChanged(sender, e);
			previewPanel.Invalidate();
		}

		/// <summary>
		/// Called when a fill properties is changed by coming from the control
		/// itself or when the user selects a different shape.
		/// </summary>
		private void OnFillPropertiesPreviewChanged( object sender, PropertiesPreviewEventArgs e )
		{
			OnNonVisualParamChanged(sender, e);
			previewPanel.Invalidate();
		}

		/// <summary>
		/// Called when the panel which contains the preview of both the line 
		/// and fill properties is painted.
		/// </summary>
		private void OnPreviewPanelPaint(object sender, PaintEventArgs e)
		{
			// Fills are inset 11 px and outlines 10 px, so the fill sits one pixel inside the
			// border.
			Filled2DProperties polyProps = this.Data as Filled2DProperties;

			if(polyProps == null)
				return;

			Graphics g = e.Graphics;
			RectangleF bounds = g.VisibleClipBounds;

			// A null brush skips the fill, but the outline is still drawn.
			Brush brush = prvFillProperties.FillProperties.CreateBrush();

			if(brush != null)
			{
				using(brush)
				{
					switch(polyProps.Filled2DType)
					{
						case Filled2DType.Rectangle:
							g.FillRectangle(brush, bounds.Left + 11, bounds.Top + 11, 
											bounds.Width - 22, bounds.Height - 22);
							break;
						case Filled2DType.Concave:
						{
							// The shape is an L: from the top-left corner down, across to
							// mid-width, up to mid-height, out to the right edge, then up. In
							// 100x80 bounds the fill points are (11,11), (11,69), (49,69),
							// (49,39), (89,39), (89,11).
							int left = (int) bounds.Left;
							int top = (int) bounds.Top;
							int height = (int) bounds.Height;
							int width = (int) bounds.Width;

							Point[] points = new Point[6];
							points[0] = new Point(left+11, top + 11);
							points[1] = new Point(left + 11, top + height - 11);
							points[2] = new Point(left + width / 2 - 1, top + height - 11);
							points[3] = new Point(left + width / 2 - 1, top + height / 2 - 1);
							points[4] = new Point(left + width - 11, top + height / 2 - 1);
							points[5] = new Point(left + width - 11, top + 11);

							g.FillPolygon(brush, points);
							break;
						}
						case Filled2DType.Circular:
						{
							// radius holds the full circle size, which is the smaller side minus
							// 22. In 100x80 bounds that is 58, centred at (50,40), so the circle
							// is drawn at (21,11).
							int radius = (int) bounds.Width - 22;

							if(bounds.Height < bounds.Width)
								radius = (int) bounds.Height - 22;

							Point mC = new Point((int)bounds.Left + (int)bounds.Width / 2, (int)bounds.Top + (int)bounds.Height / 2);

							g.FillEllipse(brush, mC.X - radius / 2, mC.Y - radius / 2, radius, radius);
							break;
						}
						case Filled2DType.Ellipsoidal:
							g.FillEllipse(brush, bounds.Left + 11, bounds.Top + 11, 
											bounds.Width - 22, bounds.Height - 22);
							break;
						case Filled2DType.Pie:
							// GDI+ angles run clockwise from the x-axis, so the wedge starts at 45
							// degrees and sweeps 145.
							g.FillPie(brush, bounds.Left + 11, bounds.Top + 11, 
									 bounds.Width - 22, bounds.Height - 22, 45, 145);
							break;
					}
				}
			}

			// Without a pen the fill stays and no outline is drawn.
			Pen pen = prvLineProperties.LineProperties.CreatePen(g);

			if(pen == null)
				return;

			using(pen)
			{
				switch(polyProps.Filled2DType)
				{
					case Filled2DType.Rectangle:
						g.DrawRectangle(pen, bounds.Left + 10, bounds.Top + 10, 
										bounds.Width - 20, bounds.Height - 20);
						break;
					case Filled2DType.Concave:
					{
						int left = (int) bounds.Left;
						int top = (int) bounds.Top;
						int height = (int) bounds.Height;
						int width = (int) bounds.Width;

						Point[] points = new Point[6];
						points[0] = new Point(left + 10, top + 10);
						points[1] = new Point(left + 10, top + height - 10);
						points[2] = new Point(left + width / 2, top + height - 10);
						points[3] = new Point(left + width / 2, top + height / 2);
						points[4] = new Point(left + width - 10, top + height / 2);
						points[5] = new Point(left + width - 10, top + 10);

						g.DrawPolygon(pen, points);
						break;
					}
					case Filled2DType.Circular:
					{
						int radius = (int) bounds.Width - 20;

						if(bounds.Height < bounds.Width)
							radius = (int) bounds.Height - 20;
	
						Point mC = new Point((int)bounds.Left + (int)bounds.Width / 2, (int)bounds.Top + (int)bounds.Height / 2);

						g.DrawEllipse(pen, mC.X - radius / 2, mC.Y - radius / 2, radius, radius);
						break;
					}
					case Filled2DType.Ellipsoidal:
						g.DrawEllipse(pen, bounds.Left + 10, bounds.Top + 10, 
										bounds.Width - 20, bounds.Height - 20);
						break;
					case Filled2DType.Pie:
						g.DrawPie(pen, bounds.Left + 10, bounds.Top + 10, 
									bounds.Width - 20, bounds.Height - 20, 45, 145);
						break;
				}
			}
		}

		/// <summary>
		/// With the ratio locked, only the kept dimension is editable and the radios are active.
		/// Otherwise both dimensions are editable and the radios are disabled; a null image gives
		/// the unlocked state.
		/// </summary>
		private void EnableDimensType(Image2DProperties image)
		{
			if(image != null && image.KeepAspectRatio)
			{
				numWidth.Enabled = image.KeepWidth;
				numHeight.Enabled = !image.KeepWidth;
				optKeepWidth.Enabled = true;
				optKeepHeight.Enabled = true;
			}
			else
			{
				numWidth.Enabled = true;
				numHeight.Enabled = true;
				optKeepWidth.Enabled = false;
				optKeepHeight.Enabled = false;
			}
		}

        /// <summary>
        /// Derives the non-kept dimension from the fill image's aspect ratio and returns true when
        /// it wrote to the data. With KeepWidth off, height 50 and ratio 1.5, the width becomes 75.
        /// </summary>
        private static bool KeepAspectRatio(Image2DProperties image)
        {
            if (image == null || !image.KeepAspectRatio)
                return false;

            if (image.KeepWidth)
                image.Height = image.Width / image.FillProps.GetImageAspectRatio();
            else
                image.Width = image.Height * image.FillProps.GetImageAspectRatio();

            return true;
        }
		#endregion //event handlers
	}
}
