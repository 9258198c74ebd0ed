/*
 * A dialog page for one roof section's jamb/sill settings: distance a, right-angled wood r,
 * support height h, and the thickness d and width b that are stored on the parent section as
 * inferior purlin sizes, plus which of four quantities is treated as the variable one. Controls
 * are built either in the constructor or later in PostInitialize when preInitialize is set.
 * UpdateDialogData copies values between the editors and the section's JampPurlProps in either
 * direction, and the Layout handler calls it to refresh the fields and highlight the section in
 * the 3D preview. Each numeric handler stores its value, recomputes the dependent quantity chosen
 * by VariableValue, then raises the page-changed notification and calls StartFireUpdateDialog on
 * the roof properties.
 */
using System.Windows.Forms;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyGUI.Controls;
using System;
using Brivelin.CyMath;
using System.Drawing;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu.Public;
namespace Brivelin.PlugIns.RoofConstruction
{

    /// <summary>
    /// Jamp/sill properties that inherit from inferior purlins
    /// </summary>
    public class JampSillInfPurlinPropertiesPage : CyUserDialogPage
    {

        //********************************** Methods **********************************
        public JampSillInfPurlinPropertiesPage(JampSillInfPurlinProperties jambProps, RoofStyleBaseProperties roofProps, int sectionIndex)
            : this(jambProps, roofProps, sectionIndex, false)
        {
        }

        /// <summary>
        /// With preInitialize set, only the page size and caption are read from resources, and
        /// control construction is deferred to PostInitialize; otherwise the controls and sketch
        /// image are built here. In both cases the roof properties, jamb properties and section
        /// index are stored last, so event handlers must not run before the constructor returns.
        /// </summary>
        public JampSillInfPurlinPropertiesPage(JampSillInfPurlinProperties jambProps, RoofStyleBaseProperties roofProps, int sectionIndex, bool preInitialize)
        {
            // The non-generic ResourceManager reads the "$this.Size" and "$this.Text" entries
            // directly, without creating any controls.
            if (preInitialize)
            {
                preInitialized = true;
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(JampSillInfPurlinPropertiesPage));
                preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
            }
            else
                UnInitializedConstruction2();
            // roofProps_ is used by the numeric handlers to call StartFireUpdateDialog. jambProps_
            // supplies VariableValue and the recalculation methods. sectionIndex_ selects the
            // section that Data is indexed by.
            roofProps_ = roofProps;
            jambProps_ = jambProps;
            sectionIndex_ = sectionIndex;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only base disposal does work unless
            // something else fills it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This property resolves the section's properties through Data on every read, not through
        /// the stored jambProps_. Data must be a RoofStyleBaseProperties and sectionIndex_ a valid
        /// index into RoofSections, or the access throws.
        /// </summary>
        private JampSillInfPurlinProperties JampSillInfPurlin
        {
            get
            {
                RoofStyleBaseProperties tProps = Data as RoofStyleBaseProperties;
                return tProps.RoofSections[sectionIndex_].JampPurlProps;
            }
        }

        /// <summary>
        /// Function handling updates of the dialog fields. Returns an enum with the change.
        /// </summary>
        /// <returns>UpdateDialogData action</returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {

            // Detect recursion
            if (updatingDialogData)
            {
                // Setting editor values below can fire their ValueChanged handlers, which start
                // further dialog updates. This flag makes any nested call return NoChange instead
                // of copying again.
                return UpdateDialogDataResult.NoChange;
            }
            updatingDialogData = true;

            // Data is the dialog's RoofStyleBaseProperties. A null JampPurlProps on the selected
            // section rejects the update.
            RoofStyleBaseProperties tProps = Data as RoofStyleBaseProperties;
            JampSillInfPurlinProperties tExtProps = tProps.RoofSections[sectionIndex_].JampPurlProps;

            if (tExtProps == null)
            {
                // The flag is cleared before the early return so that later updates are not
                // blocked permanently.
                updatingDialogData = false;
                return UpdateDialogDataResult.Reject;
            }

            UpdateDialogDataResult returnResult;

            // Copy data between native and data objects
            if (!updateDialogData)
            {
                // Model to dialog direction. Each assignment can raise the editor's ValueChanged
                // handler, which writes back into the model and may recalculate dependent values.
                numDistance.Value = tExtProps.Distance_a;
                numRightAngledWood.Value = tExtProps.DistKerf_r;
                // The chained assignment recomputes the support height, stores it into
                // SupportHeight_h, and shows it in the editor, so the stored value is refreshed on
                // every load.
                numSupportHeight.Value = tExtProps.SupportHeight_h = tExtProps.GetSupportheight();
                // Thickness and width are not stored on the jamb properties but on the parent
                // section of the parent crease. They are inferior purlin height and width.
                numThickness.Value = tExtProps.ParentCrease.ParentSection.InferiorPurlinHeight;
                numWidth.Value = tExtProps.ParentCrease.ParentSection.InferiorPurlinWidth;
                // Exactly one radio button is checked. Any VariableValue outside the four listed
                // cases falls back to eaves height.
                switch (tExtProps.VariableValue)
                {
                    case JampSillVariable.Distance:
                        optDistance.Checked = true;
                        break;
                    case JampSillVariable.EavesHeight:
                        optEavesHeight.Checked = true;
                        break;
                    case JampSillVariable.SupportHeight:
                        optSupportHeight.Checked = true;
                        break;
                    case JampSillVariable.Wood:
                        optWood.Checked = true;
                        break;
                    default: // set Eaves s default variable
                        optEavesHeight.Checked = true;
                        break;
                }
                returnResult = UpdateDialogDataResult.Update;

            }
            else
            {
                // Copy from dialog to native
                tExtProps.Distance_a = numDistance.Value;
                // Dialog to model direction. Distance, wood and support height go to the jamb
                // properties, and thickness and width go to the parent section.
                tExtProps.DistKerf_r = numRightAngledWood.Value;
                tExtProps.SupportHeight_h = numSupportHeight.Value;
                tExtProps.ParentCrease.ParentSection.InferiorPurlinHeight = numThickness.Value;
                tExtProps.ParentCrease.ParentSection.InferiorPurlinWidth = numWidth.Value;
                // Only one radio button in the group can be checked, so at most one of these
                // branches assigns. If none is checked, VariableValue keeps its previous value.
                if (optDistance.Checked)
                {
                    tExtProps.VariableValue = JampSillVariable.Distance;
                }
                if (optEavesHeight.Checked)
                {
                    tExtProps.VariableValue = JampSillVariable.EavesHeight;
                }
                if (optSupportHeight.Checked)
                {
                    tExtProps.VariableValue = JampSillVariable.SupportHeight;
                }
                if (optWood.Checked)
                {
                    tExtProps.VariableValue = JampSillVariable.Wood;
                }
                // GetFormData tells the caller that values were read from the form, while Update
                // (the other branch) tells it that the form was filled from the data.
                returnResult = UpdateDialogDataResult.GetFormData;
            }
            updatingDialogData = false;

            return returnResult;
        }

        /// <summary>
        /// Builds and configures every control on the page. BeginInit and SuspendLayout are called
        /// on all containers before any property is set, and EndInit and ResumeLayout(false) are
        /// called afterwards, so initialization and layout happen once at the end. The event
        /// handlers are also attached here, so no handler is wired until this method runs.
        /// </summary>
        private void UnInitializedConstruction()
        {

            //
            // Instantiate control components
            //
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JampSillInfPurlinPropertiesPage));
            // Localized sizes, locations and texts come from the component resource file through
            // ApplyResources, keyed by each control's name. Renaming a field or its resource key
            // breaks the lookup.
            grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
            numWidth = new NumericEditor();
            numSupportHeight = new NumericEditor();
            lblSupportHeight = new System.Windows.Forms.Label();
            lblWidth = new System.Windows.Forms.Label();
            lblThickness = new System.Windows.Forms.Label();
            numThickness = new NumericEditor();
            lblRightAngledWood = new System.Windows.Forms.Label();
            numRightAngledWood = new NumericEditor();
            lblDistance = new System.Windows.Forms.Label();
            numDistance = new NumericEditor();
            grpVariableValue = new Infragistics.Win.Misc.UltraGroupBox();
            optWood = new System.Windows.Forms.RadioButton();
            optDistance = new System.Windows.Forms.RadioButton();
            optSupportHeight = new System.Windows.Forms.RadioButton();
            optEavesHeight = new System.Windows.Forms.RadioButton();
            grpDetails = new Infragistics.Win.Misc.UltraGroupBox();
            picInfPurlin = new System.Windows.Forms.PictureBox();
            sketchStatic = new SketchStatic();
            ((System.ComponentModel.ISupportInitialize)(grpDimensions)).BeginInit();
            grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(numWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numSupportHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numThickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numRightAngledWood)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(numDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(grpVariableValue)).BeginInit();
            grpVariableValue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(grpDetails)).BeginInit();
            grpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(picInfPurlin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(sketchStatic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            SuspendLayout();
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.numWidth);
            this.grpDimensions.Controls.Add(this.numSupportHeight);
            this.grpDimensions.Controls.Add(this.lblSupportHeight);
            this.grpDimensions.Controls.Add(this.lblWidth);
            this.grpDimensions.Controls.Add(this.lblThickness);
            this.grpDimensions.Controls.Add(this.numThickness);
            this.grpDimensions.Controls.Add(this.lblRightAngledWood);
            this.grpDimensions.Controls.Add(this.numRightAngledWood);
            this.grpDimensions.Controls.Add(this.lblDistance);
            this.grpDimensions.Controls.Add(this.numDistance);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            // 
            // numWidth
            // 
            this.numWidth.BackColor = System.Drawing.Color.Transparent;
            // Each editor accepts lengths from -1000 to 1000 and starts at 0.15. UpdateDialogData
            // overwrites that starting value when the page is filled.
            this.numWidth.DecimalPlaces = -4;
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.MaxValue = ((double)(1000));
            this.numWidth.MinValue = ((double)(-1000));
            this.numWidth.Name = "numWidth";
            this.numWidth.Value = 0.15;
            this.numWidth.ValueType = NumericValueType.Length;
            this.numWidth.ValueChanged += new System.EventHandler(this.numWidth_ValueChanged);
            // 
            // numSupportHeight
            // 
            this.numSupportHeight.BackColor = System.Drawing.Color.Transparent;
            this.numSupportHeight.DecimalPlaces = -4;
            resources.ApplyResources(this.numSupportHeight, "numSupportHeight");
            this.numSupportHeight.MaxValue = ((double)(1000));
            this.numSupportHeight.MinValue = ((double)(-1000));
            this.numSupportHeight.Name = "numSupportHeight";
            this.numSupportHeight.Value = 0.15;
            this.numSupportHeight.ValueType = NumericValueType.Length;
            this.numSupportHeight.ValueChanged += new System.EventHandler(this.numSupportHeight_ValueChanged);
            // The Leave handler attached here has an empty body.
            this.numSupportHeight.Leave += new System.EventHandler(this.numSupportHeight_Leave);
            // 
            // lblSupportHeight
            // 
            resources.ApplyResources(this.lblSupportHeight, "lblSupportHeight");
            this.lblSupportHeight.Name = "lblSupportHeight";
            // 
            // lblWidth
            // 
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Name = "lblWidth";
            // 
            // lblThickness
            // 
            resources.ApplyResources(this.lblThickness, "lblThickness");
            this.lblThickness.Name = "lblThickness";
            // 
            // numThickness
            // 
            this.numThickness.BackColor = System.Drawing.Color.Transparent;
            this.numThickness.DecimalPlaces = -4;
            resources.ApplyResources(this.numThickness, "numThickness");
            this.numThickness.MaxValue = ((double)(1000));
            this.numThickness.MinValue = ((double)(-1000));
            this.numThickness.Name = "numThickness";
            this.numThickness.Value = 0.15;
            this.numThickness.ValueType = NumericValueType.Length;
            this.numThickness.ValueChanged += new System.EventHandler(this.numThickness_ValueChanged);
            // 
            // lblRightAngledWood
            // 
            resources.ApplyResources(this.lblRightAngledWood, "lblRightAngledWood");
            this.lblRightAngledWood.Name = "lblRightAngledWood";
            // 
            // numRightAngledWood
            // 
            this.numRightAngledWood.BackColor = System.Drawing.Color.Transparent;
            this.numRightAngledWood.DecimalPlaces = -4;
            resources.ApplyResources(this.numRightAngledWood, "numRightAngledWood");
            this.numRightAngledWood.MaxValue = ((double)(1000));
            this.numRightAngledWood.MinValue = ((double)(-1000));
            this.numRightAngledWood.Name = "numRightAngledWood";
            this.numRightAngledWood.Value = 0.15;
            this.numRightAngledWood.ValueType = NumericValueType.Length;
            this.numRightAngledWood.ValueChanged += new System.EventHandler(this.numRightAngledWood_ValueChanged);
            // 
            // lblDistance
            // 
            resources.ApplyResources(this.lblDistance, "lblDistance");
            this.lblDistance.Name = "lblDistance";
            // 
            // numDistance
            // 
            this.numDistance.BackColor = System.Drawing.Color.Transparent;
            this.numDistance.DecimalPlaces = -4;
            resources.ApplyResources(this.numDistance, "numDistance");
            this.numDistance.MaxValue = ((double)(1000));
            this.numDistance.MinValue = ((double)(-1000));
            this.numDistance.Name = "numDistance";
            this.numDistance.Value = 0.15;
            this.numDistance.ValueType = NumericValueType.Length;
            this.numDistance.ValueChanged += new System.EventHandler(this.numDistance_ValueChanged);
            // 
            // grpVariableValue
            // 
            this.grpVariableValue.Controls.Add(this.optWood);
            this.grpVariableValue.Controls.Add(this.optDistance);
            this.grpVariableValue.Controls.Add(this.optSupportHeight);
            this.grpVariableValue.Controls.Add(this.optEavesHeight);
            resources.ApplyResources(this.grpVariableValue, "grpVariableValue");
            this.grpVariableValue.Name = "grpVariableValue";
            // 
            // optWood
            // 
            resources.ApplyResources(this.optWood, "optWood");
            this.optWood.Name = "optWood";
            this.optWood.CheckedChanged += new System.EventHandler(this.optWood_CheckedChanged);
            // 
            // optDistance
            // 
            resources.ApplyResources(this.optDistance, "optDistance");
            this.optDistance.Name = "optDistance";
            this.optDistance.CheckedChanged += new System.EventHandler(this.optDistance_CheckedChanged);
            // 
            // optSupportHeight
            // 
            resources.ApplyResources(this.optSupportHeight, "optSupportHeight");
            this.optSupportHeight.Name = "optSupportHeight";
            this.optSupportHeight.CheckedChanged += new System.EventHandler(this.optSupportHeight_CheckedChanged);
            // 
            // optEavesHeight
            // 
            resources.ApplyResources(this.optEavesHeight, "optEavesHeight");
            this.optEavesHeight.Name = "optEavesHeight";
            this.optEavesHeight.CheckedChanged += new System.EventHandler(this.optEavesHeight_CheckedChanged);
            // 
            // grpDetails
            // 
            this.grpDetails.Controls.Add(this.picInfPurlin);
            resources.ApplyResources(this.grpDetails, "grpDetails");
            this.grpDetails.Name = "grpDetails";
            // 
            // picInfPurlin
            // 
            this.picInfPurlin.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.picInfPurlin, "picInfPurlin");
            this.picInfPurlin.Name = "picInfPurlin";
            this.picInfPurlin.TabStop = false;
            // 
            // sketchStatic
            // 
            this.sketchStatic.BackColor = System.Drawing.Color.White;
            this.sketchStatic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.sketchStatic, "sketchStatic");
            this.sketchStatic.Name = "sketchStatic";
            this.sketchStatic.TabStop = false;
            // 
            // JampSillInfPurlinPropertiesPage
            // 
            this.Controls.Add(this.sketchStatic);
            this.Controls.Add(this.grpDimensions);
            this.Controls.Add(this.grpVariableValue);
            this.Controls.Add(this.grpDetails);
            this.Name = "JampSillInfPurlinPropertiesPage";
            resources.ApplyResources(this, "$this");
            // Load places the editors on the sketch. Layout refreshes the fields and the 3D
            // preview on every layout pass.
            this.Load += new System.EventHandler(this.JampSillPropertiesPage_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.JampSillInfPurlinPropertiesPage_Layout);
            ((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
            this.grpDimensions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSupportHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numThickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numRightAngledWood)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpVariableValue)).EndInit();
            this.grpVariableValue.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpDetails)).EndInit();
            this.grpDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picInfPurlin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sketchStatic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Wraps control construction and then loads the sketch image. Both the constructor without
        /// preInitialize and PostInitialize use this method.
        /// </summary>
        private void UnInitializedConstruction2()
        {
            UnInitializedConstruction();
            // The Bitmap(Type, string) constructor loads an embedded manifest resource named
            // relative to the namespace of the RoofConstruction type.
            this.sketchStatic.Image = new Bitmap(typeof(RoofConstruction), "Images.JampsillInfPurlin.jpg");
        }

        #region CheckBox

        /// <summary>
        /// Each option handler first re-enables every editor, then disables the one whose value
        /// becomes the computed variable. Eaves height has no editor on this page, so selecting it
        /// leaves all editors enabled. These handlers do not change VariableValue; that changes
        /// only when UpdateDialogData copies the form back.
        /// </summary>
        private void optSupportHeight_CheckedChanged(object sender, EventArgs e)
        {
            enableVariableFields();
            this.numSupportHeight.Enabled = false;
            // CheckedChanged fires for the button being unchecked as well as the one being
            // checked, so one selection change can run two of these handlers and raise the
            // page-changed notification twice.
            OnDialogPageChanged(this, e);
        }

        private void optEavesHeight_CheckedChanged(object sender, EventArgs e)
        {
            enableVariableFields();
            OnDialogPageChanged(this, e);
        }

        private void optWood_CheckedChanged(object sender, EventArgs e)
        {
            enableVariableFields();
            this.numRightAngledWood.Enabled = false;
            OnDialogPageChanged(this, e);
        }

        private void optDistance_CheckedChanged(object sender, EventArgs e)
        {
            enableVariableFields();
            this.numDistance.Enabled = false;
            OnDialogPageChanged(this, e);
        }
        #endregion

        #region NumericEdit
        /// <summary>
        /// The new support height is written through the Data-based accessor. The recalculation
        /// then reads jambProps_ and fills in whichever quantity VariableValue marks as dependent.
        /// Eaves height is pushed to the crease with SetHeight. Distance or wood is recomputed into
        /// its editor and also stored directly. With SupportHeight as the variable, nothing is
        /// recomputed.
        /// </summary>
        private void numSupportHeight_ValueChanged(object sender, EventArgs e)
        {
            this.JampSillInfPurlin.SupportHeight_h = this.numSupportHeight.Value;
            switch (jambProps_.VariableValue)
            {
                case JampSillVariable.EavesHeight:
                    jambProps_.ParentCrease.SetHeight(jambProps_.GetEavesHeight());
                    break;
                case JampSillVariable.Distance:
                    // Setting the editor value can run numDistance_ValueChanged. That handler has
                    // no Distance case, so with Distance as the variable the chain stops there.
                    this.numDistance.Value = jambProps_.GetDistance();
                    jambProps_.Distance_a = this.numDistance.Value;
                    break;
                case JampSillVariable.Wood:
                    this.numRightAngledWood.Value = jambProps_.GetWood();
                    jambProps_.DistKerf_r = this.numRightAngledWood.Value;
                    break;
                case JampSillVariable.SupportHeight:
                    break;
            }
            OnDialogPageChanged(this, e);
            // After the model has changed, the page-changed notification is raised and the roof
            // properties are asked to update the dialog.
            roofProps_.StartFireUpdateDialog();
        }
        /// <summary>
        /// Width is stored on the parent section as the inferior purlin width.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numWidth_ValueChanged(object sender, EventArgs e)
        {
            // Unlike the other numeric handlers, this one updates only the parent section. It
            // triggers no recalculation and raises no change notification.
            JampSillInfPurlin.ParentCrease.ParentSection.InferiorPurlinWidth = this.numWidth.Value;
        }
        /// <summary>
        /// Thickness is stored as the parent section's inferior purlin height. The dependent
        /// quantity is then recomputed into its editor. For distance, wood and support height, only
        /// the editor is set, and storing into the model depends on that editor's own ValueChanged
        /// handler.
        /// </summary>
        private void numThickness_ValueChanged(object sender, EventArgs e)
        {
            JampSillInfPurlin.ParentCrease.ParentSection.InferiorPurlinHeight = this.numThickness.Value;
            switch (jambProps_.VariableValue)
            {
                case JampSillVariable.EavesHeight:
                    jambProps_.ParentCrease.SetHeight(jambProps_.GetEavesHeight());
                    break;
                case JampSillVariable.Distance:
                    this.numDistance.Value = jambProps_.GetDistance();
                    break;
                case JampSillVariable.Wood:
                    this.numRightAngledWood.Value = jambProps_.GetWood();
                    break;
                case JampSillVariable.SupportHeight:
                    // This case exists only here and in the distance and wood handlers. In the
                    // support-height handler the edited value is itself the input, so there is
                    // nothing to recompute.
                    this.numSupportHeight.Value = jambProps_.GetSupportheight();
                    break;
            }
            OnDialogPageChanged(this, e);
            roofProps_.StartFireUpdateDialog();
        }

        /// <summary>
        /// No Wood case is present because wood is the value being entered. If Wood is the
        /// variable, only the stored value and the notifications change.
        /// </summary>
        private void numRightAngledWood_ValueChanged(object sender, EventArgs e)
        {
            JampSillInfPurlin.DistKerf_r = this.numRightAngledWood.Value;
            switch (jambProps_.VariableValue)
            {
                case JampSillVariable.EavesHeight:
                    jambProps_.ParentCrease.SetHeight(jambProps_.GetEavesHeight());
                    break;
                case JampSillVariable.Distance:
                    this.numDistance.Value = jambProps_.GetDistance();
                    break;
                case JampSillVariable.SupportHeight:
                    this.numSupportHeight.Value = jambProps_.GetSupportheight();
                    break;
            }
            OnDialogPageChanged(this, e);
            roofProps_.StartFireUpdateDialog();
        }

        /// <summary>
        /// No Distance case is present because the distance is being entered. The other three
        /// variable choices recompute eaves height, wood or support height from the new distance.
        /// </summary>
        private void numDistance_ValueChanged(object sender, EventArgs e)
        {
            JampSillInfPurlin.Distance_a = this.numDistance.Value;
            switch (jambProps_.VariableValue)
            {
                case JampSillVariable.EavesHeight:
                    jambProps_.ParentCrease.SetHeight(jambProps_.GetEavesHeight());
                    break;
                case JampSillVariable.Wood:
                    numRightAngledWood.Value = jambProps_.GetWood();
                    break;
                case JampSillVariable.SupportHeight:
                    this.numSupportHeight.Value = jambProps_.GetSupportheight();
                    break;
            }
            OnDialogPageChanged(this, e);
            roofProps_.StartFireUpdateDialog();
        }
        #endregion
        #region Enable fields

        /// <summary>
        /// Enables every numeric editor, including thickness and width, which no option handler
        /// ever disables.
        /// </summary>
        private void enableVariableFields()
        {
            this.numDistance.Enabled = true;
            this.numRightAngledWood.Enabled = true;
            this.numSupportHeight.Enabled = true;
            this.numThickness.Enabled = true;
            this.numWidth.Enabled = true;
        }
        #endregion

        /// <summary>
        /// Each editor is attached to the sketch at a pixel position with its single-letter
        /// caption. Both coordinates are shifted up and left by the same offset. For example, the
        /// support-height editor lands at (289 - 6, 225 - 6) = (283, 219).
        /// </summary>
        private void JampSillPropertiesPage_Load(object sender, EventArgs e)
        {
            double cnstOffset = 6;
            this.sketchStatic.AddControl(this.numSupportHeight, new Vector2(289 - cnstOffset, 225 - cnstOffset), "h");
            this.sketchStatic.AddControl(this.numWidth, new Vector2(193 - cnstOffset, 024 - cnstOffset), "b");
            this.sketchStatic.AddControl(this.numThickness, new Vector2(289 - cnstOffset, 162 - cnstOffset), "d");
            this.sketchStatic.AddControl(this.numRightAngledWood, new Vector2(259 - cnstOffset, 055 - cnstOffset), "r");
            this.sketchStatic.AddControl(this.numDistance, new Vector2(148 - cnstOffset, 024 - cnstOffset), "a");
        }

        /// <summary>
        /// For pages constructed with preInitialize, the deferred control construction happens
        /// here, after the base class's post-initialization.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            UnInitializedConstruction2();

        }

        private void numSupportHeight_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on every layout pass. It refreshes all fields from the data, then, if a 3D preview
        /// showing a BaseRoof exists, selects this section's preview material, makes the section
        /// transparent in the visualization and redraws. If Data is not roof properties, the method
        /// returns before refreshing anything, and without a preview only the refresh runs.
        /// </summary>
        private void JampSillInfPurlinPropertiesPage_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
        {
            try
            {
                int sectionIndexX = sectionIndex_;
                RoofStyleBaseProperties tPropsX = Data as RoofStyleBaseProperties;
                if (tPropsX == null) return;
                UpdateDialogData(false);
                if (tPropsX.Preview3D == null) return;
                BaseRoof tRoofX = tPropsX.Preview3D.Tag as BaseRoof;
                if (tRoofX != null)
                {

                    tRoofX.PreviewSetCurrentMaterial(sectionIndexX);

                    RoofSection tRoofSectionX = tPropsX.RoofSections[sectionIndexX];
                    ISceneNode tVisualLevelX = tRoofX.GetVisualizationObject();
                    tPropsX.SetRoofSectionTransparent(tVisualLevelX, tRoofSectionX);
                    tPropsX.Preview3D.Redraw();

                }
            }
            catch (Exception ex)
            {
                // Any exception is swallowed after its stack trace is logged at debug level, so
                // layout continues with the fields possibly only partly updated.
                Logging.Log(this, ex.StackTrace, LoggingType.Debug);
            }
        }


        RoofStyleBaseProperties roofProps_;
        JampSillInfPurlinProperties jambProps_;
        /// <summary>
        /// The default of -1 is replaced in every constructor path. Until then, the indexed lookups
        /// in this class would throw.
        /// </summary>
        int sectionIndex_ = -1;

        private Infragistics.Win.Misc.UltraGroupBox grpVariableValue;
        private System.Windows.Forms.RadioButton optEavesHeight;
        private System.Windows.Forms.RadioButton optSupportHeight;
        private System.Windows.Forms.RadioButton optDistance;
        private System.Windows.Forms.RadioButton optWood;
        private Infragistics.Win.Misc.UltraGroupBox grpDetails;
        private NumericEditor numWidth;
        private NumericEditor numSupportHeight;
        private System.Windows.Forms.Label lblSupportHeight;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.Label lblThickness;
        private NumericEditor numThickness;
        private System.Windows.Forms.Label lblRightAngledWood;
        private NumericEditor numRightAngledWood;
        private System.Windows.Forms.Label lblDistance;
        private NumericEditor numDistance;
        private System.Windows.Forms.PictureBox picInfPurlin;
        private Infragistics.Win.Misc.UltraGroupBox grpDimensions;
        private SketchStatic sketchStatic;
        /// <summary>
        /// Designer-style container. It stays null here and is disposed only if something assigns
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
