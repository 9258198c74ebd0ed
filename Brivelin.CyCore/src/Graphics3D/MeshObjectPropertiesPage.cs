/*
 * Implements a property page that shows a mesh object's file details, its geometry counts, its
 * size and its floor placement, and moves the editable values to and from a MeshObjectProperties.
 * UpdateDialogData copies values one way or the other, guarded by a flag against re-entry from
 * change events. OnInitDialogPage fills the file section once from the object name, resource
 * defaults and any info or PDF chunks. The three size handlers share the updatingScale flag, so an
 * edit to one size can rescale the other two without the handlers triggering each other in a loop.
 */
namespace Brivelin.CyCore.Graphics3D
{
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyMath;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.IO;
    using Brivelin.CyVisu.Files;
    using Brivelin.CyVisu.Public;
    using System;
    using System.ComponentModel;
    using System.Resources;
    using System.Windows.Forms;
    using ResourceHelper = Brivelin.CyCore.ResourceHelper;

    /// <summary>
    /// A dialog page bound to a MeshObjectProperties through base.Data. Every method here returns
    /// early or does nothing when Data is not of that type.
    /// </summary>
    public class MeshObjectPropertiesPage : CyUserDialogPage
    {
        public MeshObjectPropertiesPage()
        {
            // Must run before the subscriptions below, because the editors they attach to are
            // created there.
            InitializeComponent();

            // Each size keeps the proportions through its own handler; the scale tick, the position
            // and the floor height hand their edits to the data, so the dialog's OK applies them.
            EventHandler changed = new EventHandler(OnDialogPageChanged);
            // Width, height and depth each get a dedicated handler, because each one drives the
            // other two through a different axis of the extent.
            this.numWidth.ValueChanged += new EventHandler(OnWidthChanged);
            this.numHeight.ValueChanged += new EventHandler(OnHeightChanged);
            this.numDepth.ValueChanged += new EventHandler(OnDepthChanged);
            this.chkScale.CheckedChanged += changed;
            this.optObjectLocation.ValueChanged += changed;
            this.numHeightFloor.ValueChanged += changed;
        }

        private Label lblWidth;
        private Label lblHeight;
        private Label lblDepth;
        private NumericEditor numDepth;
        private NumericEditor numHeight;
        private NumericEditor numWidth;
        private CheckBox chkScale;
        private GroupBox grpDimensions;
        private GroupBox grpPosition;
        private NumericEditor numHeightFloor;
        private Label lblSubObjects;
        private Label lblAreas;
        private Label lblMaterials;
        private Label lblPoints;
        private Label lblSubObjectsValue;
        private Label lblMaterialsValue;
        private Label lblAreasValue;
        private Label lblPointsValue;
        private Label lblTexturesValue;
        private Label lblTextures;
        private Label lblFile;
        private GroupBox grpFile;
        private GroupBox grpObject;
        private PdfChunkButton btnPDF;
        private CyLinkLabel lnkCompanyLink;
        private CyLinkLabel lnkProductLink;
        private Label lblCompanyLink;
        private Label lblProductLink;
        private Label lblCompanyValue;
        private Label lblCompany;
        private Label lblProductValue;
        private Label lblProduct;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optObjectLocation;
        private Button btnResetScale;
        private PathLabel lblPathValue;
        /// <summary>
        /// Released in Dispose when not null.
        /// </summary>
        private readonly IContainer components;
        /// <summary>
        /// Holds the last info chunk that decoded to a non-null result in OnInitDialogPage, and
        /// stays null if there was none.
        /// </summary>
        private CygFileInfo fileInfo;
        /// <summary>
        /// Shared by OnWidthChanged, OnHeightChanged and OnDepthChanged. It is true only while one
        /// of them is writing to the other editors.
        /// </summary>
        private bool updatingScale;

        /// <summary>
        /// Disposes the components container only on an explicit dispose. The base class then
        /// releases the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Moves values between the form and the MeshObjectProperties in one direction, chosen by
        /// updateDialogData. With true it copies editor values into the data; with false it fills
        /// the editors from the data.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Writing control values below fires change events that can call back into this
            // method. The flag stops that re-entry from overwriting values halfway through an
            // update.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.None;
            }
            // A missing or wrongly typed Data yields NoData without touching either the form or
            // the flag.
            MeshObjectProperties data = base.Data as MeshObjectProperties;
            if (null == data)
            {
                return UpdateDialogDataResult.NoData;
            }
            // Set only after the null check, so an early NoData return never leaves the flag stuck
            // on. The finally block clears it even if a setter throws.
            updatingDialogData = true;
            UpdateDialogDataResult result;
            // The parent is read once and used for both directions. A null parent means no floor
            // height is derived from a placement.
            BMeshObject parent = data.Parent as BMeshObject;
            try
            {
                if (updateDialogData)
                {
                    // The editors enforce a range of 0.001 to 10000, so the sizes written here are
                    // always positive.
                    data.Width = this.numWidth.Value;
                    data.Height = this.numHeight.Value;
                    data.Depth = this.numDepth.Value;
                    data.ScaleDistorted = this.chkScale.Checked;
                    // The option set's item order must match the DropMode enum values, because the
                    // checked index is cast directly to the enum.
                    data.DropMode = (DropMode) this.optObjectLocation.CheckedIndex;
                    // In fixed-height mode the edited floor value is stored. In any other mode
                    // with a parent, the editor is refreshed with the height derived from the
                    // parent's origin and foil, and HeightFloor keeps its previous value.
                    if (data.DropMode == DropMode.FixedHeight)
                    {
                        data.HeightFloor = this.numHeightFloor.Value;
                    }
                    else if (parent != null)
                    {
                        this.numHeightFloor.Value = data.CalcDropHeight(data.CalcTranslateToFloor(parent.Transformation.Matrix.Origin), parent.Foil);
                    }
                    result = UpdateDialogDataResult.Data;
                }
                else
                {
                    // From here on, the data fills the form. The counts and the path are display
                    // only and are never copied back.
                    this.lblPathValue.Text = data.FileName;
                    this.numWidth.Value = data.Width;
                    this.numHeight.Value = data.Height;
                    this.numDepth.Value = data.Depth;
                    this.chkScale.Checked = data.ScaleDistorted;
                    // The inverse of the cast used when writing, so the same item order must hold
                    // in both directions.
                    this.optObjectLocation.CheckedIndex = (int) data.DropMode;
                    // With a parent, the displayed floor height always comes from the parent's
                    // placement, not from the stored HeightFloor. The stored value is only shown
                    // for an object with no parent.
                    if (parent != null)
                    {
                        this.numHeightFloor.Value = data.CalcDropHeight(data.CalcTranslateToFloor(parent.Transformation.Matrix.Origin), parent.Foil);
                    }
                    else
                    {
                        this.numHeightFloor.Value = data.HeightFloor;
                    }
                    // Counts are shown as plain integers with no formatting.
                    this.lblSubObjectsValue.Text = data.SubobjectCount.ToString();
                    this.lblMaterialsValue.Text = data.MaterialCount.ToString();
                    this.lblTexturesValue.Text = data.TextureCount.ToString();
                    this.lblAreasValue.Text = data.AreaCount.ToString();
                    this.lblPointsValue.Text = data.PointCount.ToString();
                    // Form tells the caller the editors were refreshed, and Data tells it the
                    // object was updated.
                    result = UpdateDialogDataResult.Form;
                }
                // Index 1 is taken to be the fixed-height option, so the floor editor is editable
                // only in that mode. This runs for both directions of the update.
                this.numHeightFloor.Enabled = 1 == this.optObjectLocation.CheckedIndex;
            }
            finally
            {
                updatingDialogData = false;
            }

			// The value is always assigned in one of the two branches above before the finally
			// block runs.
			return result;
        }

        /// <summary>
        /// Fills the file section once, before the base initialisation. The product name falls back
        /// to the file name, and the company falls back to resource defaults. An info chunk, if
        /// present, overrides both.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            MeshObjectProperties data = base.Data as MeshObjectProperties;
            if (null == data)
            {
                // With no usable data the labels keep their designer text.
                return;
            }
            // Without an object name, the product label shows only the last segment of the file
            // path, with the directory removed.
            if (string.IsNullOrEmpty(data.ObjectName))
            {
                this.lblProductValue.Text = System.IO.Path.GetFileName(data.FileName);
            }
            else
            {
                this.lblProductValue.Text = data.ObjectName;
            }
            // The product link starts empty, and only a decoded info chunk can give it a target.
            this.lnkProductLink.SetValues(string.Empty, string.Empty);
            this.lblCompanyValue.Text = ResourceHelper.GetString("strDefaultObjectCompany");
            // The company link gets its target and its display text from two separate resource
            // strings.
            this.lnkCompanyLink.SetValues(ResourceHelper.GetString("strDefaultObjectCompanyLink"), ResourceHelper.GetString("strDefaultObjectCompanyLinkText"));
            if (data.ObjectInfo != null)
            {
                // Chunks are read in order, so a later PDF or info chunk replaces an earlier one
                // of the same kind.
                foreach (FileChunk chunk in data.ObjectInfo)
                {
                    // These two tests are not exclusive in form, but a chunk with one ID cannot
                    // match the other. Chunks with any other ID are ignored.
                    if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_PDF)
                    {
                        this.btnPDF.PdfChunk = chunk;
                    }
                    if (chunk.ChunkID == BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
                    {
                        // A chunk that fails to decode to an object leaves the defaults set above
                        // unchanged.
                        this.fileInfo = CygFile.DecodeInfoChunk(chunk);
                        if (this.fileInfo != null)
                        {
                            // Decoded info overrides the fallback product name and default
                            // company, even when its fields are empty.
                            this.lblProductValue.Text = this.fileInfo.Product;
                            this.lnkProductLink.SetValues(this.fileInfo.ProductLink, this.fileInfo.ProductLinkText);
                            this.lblCompanyValue.Text = this.fileInfo.Company;
                            this.lnkCompanyLink.SetValues(this.fileInfo.CompanyLink, this.fileInfo.CompanyLinkText);
                        }
                    }
                }
            }
            // Called last, so the base initialisation sees the file section already filled.
            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Keeps the proportions unless distortion is allowed. The ratio comes from the parent's
        /// extent on y, or else from the stored depth. For example, with an extent of 2×4×1 and the
        /// depth set to 8, the ratio is 2, giving a width of 4 and a height of 2.
        /// </summary>
        private void OnDepthChanged(object sender, EventArgs e)
        {
            // Data may be null while the designer or InitializeComponent sets initial editor
            // values. The handler then does nothing.
            MeshObjectProperties data = base.Data as MeshObjectProperties;
            // The other editors are set below, and each fires its own change handler. The flag
            // keeps those handlers from rescaling in a loop.
            if (!(this.updatingScale || (data == null)))
            {
                this.updatingScale = true;
                try
                {
                    // A checked box means distortion is allowed. The other sizes are then left as
                    // they are, and only the change notification below is sent.
                    if (!this.chkScale.Checked)
                    {
                        double ratio = 1.0;
                        BMeshObject parent = data.Parent as BMeshObject;
                        // A near-zero extent would divide by zero. The ratio then falls back to
                        // the stored value, or stays at 1, which leaves the other sizes unchanged.
                        if ((parent != null) && !Util.NearZero(parent.boxSize.y))
                        {
                            ratio = this.numDepth.Value / parent.boxSize.y;
                        }
                        else if (!Util.NearZero(data.Depth))
                        {
                            // Without a parent, the ratio is taken against the stored depth, which
                            // still holds the value from before the edit until OK applies it. For
                            // example, a stored depth of 5 edited to 10 gives a ratio of 2.
                            ratio = this.numDepth.Value / data.Depth;
                        }
                        if (parent != null)
                        {
                            this.numWidth.Value = parent.boxSize.x * ratio;
                            this.numHeight.Value = parent.boxSize.z * ratio;
                        }
                        else
                        {
                            // Without a parent, the current editor values are scaled rather than
                            // an extent. Continuing the example, a width of 3 becomes 6.
                            this.numWidth.Value *= ratio;
                            this.numHeight.Value *= ratio;
                        }
                    }
                    // Sent once per user edit, after the dependent editors are updated. It does
                    // not go through the field's change handler.
                    base.OnDialogPageChanged(sender, e);
                }
                finally
                {
                    // Cleared in finally, so an exception from an editor setter cannot leave all
                    // three handlers switched off.
                    this.updatingScale = false;
                }
            }
        }

        /// <summary>
        /// Same as the depth handler, with width as the driving axis (extent x).
        /// </summary>
        private void OnWidthChanged(object sender, EventArgs e)
        {
            MeshObjectProperties data = base.Data as MeshObjectProperties;
            if (!(this.updatingScale || (data == null)))
            {
                this.updatingScale = true;
                try
                {
                    if (!this.chkScale.Checked)
                    {
                        double ratio = 1.0;
                        BMeshObject parent = data.Parent as BMeshObject;
                        // Width pairs with the x extent. Depth follows from y and height from z.
                        if ((parent != null) && !Util.NearZero(parent.boxSize.x))
                        {
                            ratio = this.numWidth.Value / parent.boxSize.x;
                        }
                        else if (!Util.NearZero(data.Width))
                        {
                            ratio = this.numWidth.Value / data.Width;
                        }
                        if (parent != null)
                        {
                            // For example, with an extent of 2×4×1 and the width set to 6, the
                            // ratio is 3, giving a depth of 12 and a height of 3.
                            this.numDepth.Value = parent.boxSize.y * ratio;
                            this.numHeight.Value = parent.boxSize.z * ratio;
                        }
                        else
                        {
                            this.numDepth.Value *= ratio;
                            this.numHeight.Value *= ratio;
                        }
                    }
                    base.OnDialogPageChanged(sender, e);
                }
                finally
                {
                    this.updatingScale = false;
                }
            }
        }

        /// <summary>
        /// Same as the depth handler, with height as the driving axis (extent z).
        /// </summary>
        private void OnHeightChanged(object sender, EventArgs e)
        {
            MeshObjectProperties data = base.Data as MeshObjectProperties;
            if (!(this.updatingScale || (data == null)))
            {
                this.updatingScale = true;
                try
                {
                    if (!this.chkScale.Checked)
                    {
                        double ratio = 1.0;
                        BMeshObject parent = data.Parent as BMeshObject;
                        // Height pairs with the z extent, and the other two sizes follow from x
                        // and y.
                        if ((parent != null) && !Util.NearZero(parent.boxSize.z))
                        {
                            ratio = this.numHeight.Value / parent.boxSize.z;
                        }
                        else if (!Util.NearZero(data.Height))
                        {
                            ratio = this.numHeight.Value / data.Height;
                        }
                        if (parent != null)
                        {
                            // For example, with an extent of 2×4×1 and the height set to 0.5, the
                            // ratio is 0.5, giving a width of 1 and a depth of 2.
                            this.numWidth.Value = parent.boxSize.x * ratio;
                            this.numDepth.Value = parent.boxSize.y * ratio;
                        }
                        else
                        {
                            this.numWidth.Value *= ratio;
                            this.numDepth.Value *= ratio;
                        }
                    }
                    base.OnDialogPageChanged(sender, e);
                }
                finally
                {
                    this.updatingScale = false;
                }
            }
        }

        /// <summary>
        /// Resets the size to the model's default box size; the data's update event refreshes the editors.
        /// </summary>
        private void OnResetScaleClick(object sender, EventArgs e)
        {
            MeshObjectProperties data = base.Data as MeshObjectProperties;
            if (data != null)
            {
                // The editors are not written here. Any proportional rescale therefore depends on
                // the data's own refresh path.
                data.UpdateSize();
            }
        }

        /// <summary>
        /// Builds the four group boxes and their controls, and applies localized text and layout
        /// from the page's resources. The size editors accept 0.001 to 10000, and the floor editor
        /// accepts -10000 to 10000. The option set's items are added in a fixed order, and
        /// UpdateDialogData casts the checked index to DropMode, so reordering the items changes
        /// which mode each option stores. Each SuspendLayout or BeginInit call is paired with a
        /// later EndInit or ResumeLayout call.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeshObjectPropertiesPage));
            Infragistics.Win.ValueListItem item = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem item2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem item3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem item4 = new Infragistics.Win.ValueListItem();
            this.lblDepth = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.lblFile = new System.Windows.Forms.Label();
            this.lblTexturesValue = new System.Windows.Forms.Label();
            this.lblTextures = new System.Windows.Forms.Label();
            this.lblPointsValue = new System.Windows.Forms.Label();
            this.lblAreasValue = new System.Windows.Forms.Label();
            this.lblMaterialsValue = new System.Windows.Forms.Label();
            this.lblSubObjectsValue = new System.Windows.Forms.Label();
            this.lblPoints = new System.Windows.Forms.Label();
            this.lblMaterials = new System.Windows.Forms.Label();
            this.lblAreas = new System.Windows.Forms.Label();
            this.lblSubObjects = new System.Windows.Forms.Label();
            this.grpDimensions = new System.Windows.Forms.GroupBox();
            this.btnResetScale = new System.Windows.Forms.Button();
            this.chkScale = new System.Windows.Forms.CheckBox();
            this.numDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numHeightFloor = new Brivelin.CyGUI.Controls.NumericEditor();
            this.grpPosition = new System.Windows.Forms.GroupBox();
            this.optObjectLocation = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.grpFile = new System.Windows.Forms.GroupBox();
            this.lblPathValue = new Brivelin.CyGUI.Controls.PathLabel();
            this.btnPDF = new Brivelin.CyGUI.Controls.PdfChunkButton();
            this.lnkCompanyLink = new Brivelin.CyGUI.Controls.CyLinkLabel();
            this.lnkProductLink = new Brivelin.CyGUI.Controls.CyLinkLabel();
            this.lblCompanyLink = new System.Windows.Forms.Label();
            this.lblProductLink = new System.Windows.Forms.Label();
            this.lblCompanyValue = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            this.lblProductValue = new System.Windows.Forms.Label();
            this.lblProduct = new System.Windows.Forms.Label();
            this.grpObject = new System.Windows.Forms.GroupBox();
            this.grpDimensions.SuspendLayout();
            this.numDepth.BeginInit();
            this.numHeight.BeginInit();
            this.numWidth.BeginInit();
            this.numHeightFloor.BeginInit();
            this.grpPosition.SuspendLayout();
            this.optObjectLocation.BeginInit();
            this.grpFile.SuspendLayout();
            this.grpObject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDepth
            // 
            resources.ApplyResources(this.lblDepth, "lblDepth");
            this.lblDepth.Name = "lblDepth";
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // lblWidth
            // 
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Name = "lblWidth";
            // 
            // lblFile
            // 
            resources.ApplyResources(this.lblFile, "lblFile");
            this.lblFile.Name = "lblFile";
            // 
            // lblTexturesValue
            // 
            resources.ApplyResources(this.lblTexturesValue, "lblTexturesValue");
            this.lblTexturesValue.Name = "lblTexturesValue";
            // 
            // lblTextures
            // 
            resources.ApplyResources(this.lblTextures, "lblTextures");
            this.lblTextures.Name = "lblTextures";
            // 
            // lblPointsValue
            // 
            resources.ApplyResources(this.lblPointsValue, "lblPointsValue");
            this.lblPointsValue.Name = "lblPointsValue";
            // 
            // lblAreasValue
            // 
            resources.ApplyResources(this.lblAreasValue, "lblAreasValue");
            this.lblAreasValue.Name = "lblAreasValue";
            // 
            // lblMaterialsValue
            // 
            resources.ApplyResources(this.lblMaterialsValue, "lblMaterialsValue");
            this.lblMaterialsValue.Name = "lblMaterialsValue";
            // 
            // lblSubObjectsValue
            // 
            resources.ApplyResources(this.lblSubObjectsValue, "lblSubObjectsValue");
            this.lblSubObjectsValue.Name = "lblSubObjectsValue";
            // 
            // lblPoints
            // 
            resources.ApplyResources(this.lblPoints, "lblPoints");
            this.lblPoints.Name = "lblPoints";
            // 
            // lblMaterials
            // 
            resources.ApplyResources(this.lblMaterials, "lblMaterials");
            this.lblMaterials.Name = "lblMaterials";
            // 
            // lblAreas
            // 
            resources.ApplyResources(this.lblAreas, "lblAreas");
            this.lblAreas.Name = "lblAreas";
            // 
            // lblSubObjects
            // 
            resources.ApplyResources(this.lblSubObjects, "lblSubObjects");
            this.lblSubObjects.Name = "lblSubObjects";
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.btnResetScale);
            this.grpDimensions.Controls.Add(this.chkScale);
            this.grpDimensions.Controls.Add(this.numDepth);
            this.grpDimensions.Controls.Add(this.numHeight);
            this.grpDimensions.Controls.Add(this.numWidth);
            this.grpDimensions.Controls.Add(this.lblHeight);
            this.grpDimensions.Controls.Add(this.lblDepth);
            this.grpDimensions.Controls.Add(this.lblWidth);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.TabStop = false;
            // 
            // btnResetScale
            // 
            resources.ApplyResources(this.btnResetScale, "btnResetScale");
            this.btnResetScale.Name = "btnResetScale";
            this.btnResetScale.UseVisualStyleBackColor = true;
            this.btnResetScale.Click += new System.EventHandler(this.OnResetScaleClick);
            // 
            // chkScale
            // 
            resources.ApplyResources(this.chkScale, "chkScale");
            this.chkScale.Name = "chkScale";
            // 
            // numDepth
            // 
            this.numDepth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numDepth, "numDepth");
            this.numDepth.MaxValue = 10000;
            this.numDepth.MinValue = 0.001;
            this.numDepth.Name = "numDepth";
            this.numDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Number;
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.MaxValue = 10000;
            this.numHeight.MinValue = 0.001;
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Number;
            // 
            // numWidth
            // 
            this.numWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.MaxValue = 10000;
            this.numWidth.MinValue = 0.001;
            this.numWidth.Name = "numWidth";
            this.numWidth.Value = 2;
            this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Number;
            // 
            // numHeightFloor
            // 
            this.numHeightFloor.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeightFloor, "numHeightFloor");
            this.numHeightFloor.MaxValue = 10000;
            this.numHeightFloor.MinValue = -10000;
            this.numHeightFloor.Name = "numHeightFloor";
            this.numHeightFloor.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Number;
            // 
            // grpPosition
            // 
            this.grpPosition.Controls.Add(this.optObjectLocation);
            this.grpPosition.Controls.Add(this.numHeightFloor);
            resources.ApplyResources(this.grpPosition, "grpPosition");
            this.grpPosition.Name = "grpPosition";
            this.grpPosition.TabStop = false;
            // 
            // optObjectLocation
            // 
            this.optObjectLocation.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            item.DataValue = "ValueListItem2";
            resources.ApplyResources(item, "valueListItem1");
            item2.DataValue = "ValueListItem3";
            resources.ApplyResources(item2, "valueListItem2");
            item3.DataValue = "Default Item";
            resources.ApplyResources(item3, "valueListItem3");
            item4.DataValue = "ValueListItem1";
            resources.ApplyResources(item4, "valueListItem4");
            this.optObjectLocation.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            item,
            item2,
            item3,
            item4});
            this.optObjectLocation.ItemSpacingVertical = 4;
            resources.ApplyResources(this.optObjectLocation, "optObjectLocation");
            this.optObjectLocation.Name = "optObjectLocation";
            // 
            // grpFile
            // 
            this.grpFile.Controls.Add(this.lblPathValue);
            this.grpFile.Controls.Add(this.btnPDF);
            this.grpFile.Controls.Add(this.lnkCompanyLink);
            this.grpFile.Controls.Add(this.lnkProductLink);
            this.grpFile.Controls.Add(this.lblCompanyLink);
            this.grpFile.Controls.Add(this.lblProductLink);
            this.grpFile.Controls.Add(this.lblCompanyValue);
            this.grpFile.Controls.Add(this.lblCompany);
            this.grpFile.Controls.Add(this.lblProductValue);
            this.grpFile.Controls.Add(this.lblProduct);
            this.grpFile.Controls.Add(this.lblFile);
            resources.ApplyResources(this.grpFile, "grpFile");
            this.grpFile.Name = "grpFile";
            this.grpFile.TabStop = false;
            // 
            // lblPathValue
            // 
            this.lblPathValue.BackColor = System.Drawing.Color.Transparent;
            this.lblPathValue.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblPathValue, "lblPathValue");
            this.lblPathValue.Name = "lblPathValue";
            // 
            // btnPDF
            // 
            resources.ApplyResources(this.btnPDF, "btnPDF");
            this.btnPDF.Name = "btnPDF";
            // 
            // lnkCompanyLink
            // 
            resources.ApplyResources(this.lnkCompanyLink, "lnkCompanyLink");
            this.lnkCompanyLink.Name = "lnkCompanyLink";
            // 
            // lnkProductLink
            // 
            resources.ApplyResources(this.lnkProductLink, "lnkProductLink");
            this.lnkProductLink.Name = "lnkProductLink";
            // 
            // lblCompanyLink
            // 
            resources.ApplyResources(this.lblCompanyLink, "lblCompanyLink");
            this.lblCompanyLink.BackColor = System.Drawing.Color.Transparent;
            this.lblCompanyLink.Name = "lblCompanyLink";
            // 
            // lblProductLink
            // 
            resources.ApplyResources(this.lblProductLink, "lblProductLink");
            this.lblProductLink.BackColor = System.Drawing.Color.Transparent;
            this.lblProductLink.Name = "lblProductLink";
            // 
            // lblCompanyValue
            // 
            this.lblCompanyValue.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblCompanyValue, "lblCompanyValue");
            this.lblCompanyValue.Name = "lblCompanyValue";
            // 
            // lblCompany
            // 
            resources.ApplyResources(this.lblCompany, "lblCompany");
            this.lblCompany.BackColor = System.Drawing.Color.Transparent;
            this.lblCompany.Name = "lblCompany";
            // 
            // lblProductValue
            // 
            this.lblProductValue.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblProductValue, "lblProductValue");
            this.lblProductValue.Name = "lblProductValue";
            // 
            // lblProduct
            // 
            resources.ApplyResources(this.lblProduct, "lblProduct");
            this.lblProduct.BackColor = System.Drawing.Color.Transparent;
            this.lblProduct.Name = "lblProduct";
            // 
            // grpObject
            // 
            this.grpObject.Controls.Add(this.lblAreas);
            this.grpObject.Controls.Add(this.lblSubObjects);
            this.grpObject.Controls.Add(this.lblTexturesValue);
            this.grpObject.Controls.Add(this.lblTextures);
            this.grpObject.Controls.Add(this.lblPointsValue);
            this.grpObject.Controls.Add(this.lblAreasValue);
            this.grpObject.Controls.Add(this.lblMaterialsValue);
            this.grpObject.Controls.Add(this.lblSubObjectsValue);
            this.grpObject.Controls.Add(this.lblPoints);
            this.grpObject.Controls.Add(this.lblMaterials);
            resources.ApplyResources(this.grpObject, "grpObject");
            this.grpObject.Name = "grpObject";
            this.grpObject.TabStop = false;
            // 
            // MeshObjectPropertiesPage
            // 
            this.Controls.Add(this.grpFile);
            this.Controls.Add(this.grpObject);
            this.Controls.Add(this.grpDimensions);
            this.Controls.Add(this.grpPosition);
            this.Name = "MeshObjectPropertiesPage";
            resources.ApplyResources(this, "$this");
            this.grpDimensions.ResumeLayout(false);
            this.grpDimensions.PerformLayout();
            this.numDepth.EndInit();
            this.numHeight.EndInit();
            this.numWidth.EndInit();
            this.numHeightFloor.EndInit();
            this.grpPosition.ResumeLayout(false);
            this.optObjectLocation.EndInit();
            this.grpFile.ResumeLayout(false);
            this.grpFile.PerformLayout();
            this.grpObject.ResumeLayout(false);
            this.grpObject.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
