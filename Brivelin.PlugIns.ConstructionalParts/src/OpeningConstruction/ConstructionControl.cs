/*
 * Edits an opening construction's casements, frame and casement elements, parameters, profiles and
 * materials on five tab pages, next to a sketch or a shape picture of the current casement.
 * InitializeContent stores the OpeningConstructionProperties, fills the combo boxes from the
 * construction's lists and selects first entries. Each selection handler then copies the selected
 * object's values into the editors, and the value handlers write edited values back into the model
 * and raise ConstructionChanged. The shared _ignoreEvents flag is raised while code fills controls
 * itself, so those writes are not taken as user edits. Combo positions mirror list positions in
 * Profiles, Casements, Parameters, Materials and TexTransformations, so every add or remove must
 * keep both sides in step.
 */
using Brivelin.CyAEC.Controls.OpeningConstruction;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyAEC.Materials;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
    /// <summary>
    /// Control for editing the properties of a <see cref="Brivelin.CyAEC.Elements.OpeningConstruction.OpeningConstruction"/> element.
    /// </summary>
    /// <seealso cref="System.Windows.Forms.UserControl" />
    [ToolboxItem(true)]
    [DefaultEvent("ConstructionChanged")]
    public class ConstructionControl : UserControl
    {
        #region "Constants"

        /// <summary>
        /// Dimension of the element row to highlight in all sketch drawings
        /// </summary>
        private const int ElementRowToHighlight = 2; // third row

        #endregion

        #region "Fields"

        /// <summary>
        /// The construction properties to edit.
        /// </summary>
        private OpeningConstructionProperties constructionProperties;
        /// <summary>
        /// Indicates whether events of controls are surpressed.
        /// </summary>
        private bool _ignoreEvents;

        /// <summary>
        /// Child controls created and wired in InitializeComponent; the profile, material and
        /// casement combo boxes list names in the same order as the model lists they index into.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageCasements;
        private System.Windows.Forms.Label lblDepthOffset;
        private Brivelin.CyGUI.Controls.NumericEditor numOverlap;
        private Brivelin.CyGUI.Controls.NumericEditor numDepthOffset;
        private System.Windows.Forms.Label lblOverlap;
        private System.Windows.Forms.TabPage tabPageParameters;
        /// <summary>
        /// Internal so other code in the assembly can read or drive the casement selection, also
        /// exposed through CasementCombo; its entries are casement names in Construction.Casements
        /// order.
        /// </summary>
        internal System.Windows.Forms.ComboBox cboCasement;
        private System.Windows.Forms.Label lblCasement;
        private System.Windows.Forms.Label lblCasementTypeValue;
        private System.Windows.Forms.Label lblCasementType;
        private Brivelin.CyAEC.Controls.OpeningConstruction.CasementFillingEditor fillingEditor;
        private Brivelin.CyAEC.Controls.OpeningConstruction.CasementTypeEditor typeEditor;
        private Brivelin.CyAEC.Controls.OpeningConstruction.CasementParameterEditor parameterEditor;
        private System.Windows.Forms.Label lblCasementProfile;
        private System.Windows.Forms.ComboBox cboCasementProfile;
        private System.Windows.Forms.TabPage tabPageProfiles;
        private System.Windows.Forms.TabPage tabPageMaterials;
        private System.Windows.Forms.Label lblParameterTypeValue;
        private System.Windows.Forms.Label lblParameterType;
        internal System.Windows.Forms.ComboBox cboParameter;
        private System.Windows.Forms.Label lblParameter;
        private System.Windows.Forms.Label lblParameterLength;
        private Brivelin.CyGUI.Controls.NumericEditor numParameterDistance;
        private Brivelin.CyGUI.Controls.NumericEditor numParameterLength;
        private System.Windows.Forms.Label lblParameterDistance;
        private System.Windows.Forms.TextBox txtCasementName;
        private System.Windows.Forms.Label lblCasementName;
        private System.Windows.Forms.TabPage tabPageElements;
        private System.Windows.Forms.Label lblElementProfile;
        private System.Windows.Forms.ComboBox cboElementProfile;
        private System.Windows.Forms.Label lblElementTypeValue;
        private System.Windows.Forms.Label lblElementType;
        /// <summary>
        /// Holds ElementComboItem wrappers rather than names, frame elements first and then each
        /// casement's elements, so selection maps back to model objects by reference instead of by
        /// list position.
        /// </summary>
        internal System.Windows.Forms.ComboBox cboElements;
        private System.Windows.Forms.Label lblElement;
        private System.Windows.Forms.TextBox txtParameterName;
        private System.Windows.Forms.Label lblParameterName;
        private System.Windows.Forms.TextBox txtProfileName;
        private System.Windows.Forms.Label lblProfileName;
        private System.Windows.Forms.ComboBox cboProfile;
        private System.Windows.Forms.Label lblProfile;
        private System.Windows.Forms.Label lblProfileWidth;
        private Brivelin.CyGUI.Controls.NumericEditor numProfileDepth;
        private Brivelin.CyGUI.Controls.NumericEditor numProfileWidth;
        private System.Windows.Forms.PictureBox picCasement;
        /// <summary>
        /// Draws the loaded construction; it receives the properties object again on every
        /// UpdateSketch call.
        /// </summary>
        private SketchConstruction sketchConstruction;
        private System.Windows.Forms.RadioButton optShowSketch;
        private System.Windows.Forms.RadioButton optShowImage;
        private System.Windows.Forms.Button btnNewMaterial;
        private System.Windows.Forms.ComboBox cboMaterial;
        private System.Windows.Forms.Label lblMaterial;
        private Brivelin.CyCore.Graphics3D.TextureTransformSelector textureTransformSelector;
        private Brivelin.CyAEC.Materials.AECMaterialSelector aecMaterialSelector;
        private System.Windows.Forms.Button btnDelMaterial;
        private System.Windows.Forms.Label lblProfileDepth;
        private System.Windows.Forms.ComboBox cboMatOutside;
        private System.Windows.Forms.ComboBox cboMatInside;
        private System.Windows.Forms.Label lblMatOutside;
        private System.Windows.Forms.Label lblMatInside;
        /// <summary>
        /// Shows the construction's error message as a warning balloon over the sketch, or is
        /// hidden when there are no errors.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        /// <summary>
        /// Container that owns the tool tip so it is disposed together with this control.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstructionControl"/> class.
        /// </summary>
        public ConstructionControl()
        {
            // Builds and wires all child controls; no construction is held until InitializeContent
            // is called.
            InitializeComponent();
        }

        #endregion

        #region "Events"

        /// <summary>
        /// Occurs when the user changed the construction or one of its parameters.
        /// </summary>
        [Description("Occurs when the user changed the construction or one of its parameters.")]
        public event ConstructionChangedEventHandler ConstructionChanged;

        #endregion

        #region "Public interface"

        /// <summary>
        /// Initializes the editor with the specified construction data.
        /// </summary>
        /// <param name="constructionProperties">The construction data.</param>
        public void InitializeContent(OpeningConstructionProperties constructionProperties)
        {
            // Stored before any control is filled, because setting SelectedIndex below runs
            // selection handlers that read constructionProperties through CurrentCasement,
            // CurrentProfile and the other accessors.
            this.constructionProperties = constructionProperties;
            // Raised before the controls are filled; the selection handlers do not consult it and
            // still run, while value handlers that do check it skip writing back. The finally
            // block lowers it even if filling throws.
            _ignoreEvents = true;
            try
            {
                // The filling editor receives the whole properties object before the casement
                // selection assigns it a casement.
                fillingEditor.InitializeContent(constructionProperties);


                // All three profile combo boxes get identical lists in Profiles order, so a
                // SelectedIndex from any of them indexes Construction.Profiles directly, as the
                // profile handlers and UpdateProfileName rely on.
                this.cboCasementProfile.Items.Clear();
                this.cboElementProfile.Items.Clear();
                this.cboProfile.Items.Clear();
                foreach (Profile profile in constructionProperties.Construction.Profiles)
                {
                    this.cboCasementProfile.Items.Add(profile.Name);
                    this.cboElementProfile.Items.Add(profile.Name);
                    this.cboProfile.Items.Add(profile.Name);
                }

                // Must run before cboProfile is selected, because that handler sets cboMatInside
                // and cboMatOutside to the profile's material indices, which need those lists
                // filled.
                this.RebuildMaterialsNames();

                // Casements
                this.cboCasement.Items.Clear();
                foreach (Casement casement in constructionProperties.Construction.Casements)
                {
                    this.cboCasement.Items.Add(casement.Name);
                }
                // Selecting index 0 runs cboCasement_SelectedIndexChanged and loads the first
                // casement into the editors; unlike elements and parameters there is no count
                // check, so Casements must hold at least one entry or this assignment throws.
                this.cboCasement.SelectedIndex = 0;

                // Elements
                this.cboElements.Items.Clear();
                // Frame elements are listed first, then each casement's elements in casement
                // order; CurrentElement and GetElementIndex map entries back through the wrappers,
                // not through this order.
                foreach (ElementBase element in constructionProperties.Construction.Frame.Elements)
                {
                    this.cboElements.Items.Add(new ElementComboItem(element));
                }
                foreach (Casement casement in constructionProperties.Construction.Casements)
                {
                    foreach (ElementBase element in casement.Elements)
                    {
                        this.cboElements.Items.Add(new ElementComboItem(element));
                    }
                }
                // Elements and parameters may be empty, so these selections are guarded and the
                // matching controls are disabled below.
                if (cboElements.Items.Count > 0)
                {
                    this.cboElements.SelectedIndex = 0;
                }

                // Parameters
                this.cboParameter.Items.Clear();
                foreach (Parameter parameter in constructionProperties.Construction.Parameters)
                {
                    this.cboParameter.Items.Add(parameter.Name);
                }
                if (cboParameter.Items.Count > 0)
                {
                    this.cboParameter.SelectedIndex = 0;
                }

                // Profiles
                this.cboProfile.SelectedIndex = 0;

                // Materials
                this.cboMaterial.SelectedIndex = 0;

                // Enable / Disable-Controls
                this.lblElement.Enabled = (this.cboElements.Items.Count > 0);
                // Element and parameter editors are enabled only when their lists have entries;
                // casement, profile and material controls are not toggled because those lists were
                // already required to be non-empty.
                this.cboElements.Enabled = (this.cboElements.Items.Count > 0);
                this.lblElementType.Enabled = (this.cboElements.Items.Count > 0);
                this.lblElementTypeValue.Enabled = (this.cboElements.Items.Count > 0);
                this.lblElementProfile.Enabled = (this.cboElements.Items.Count > 0);
                this.cboElementProfile.Enabled = (this.cboElements.Items.Count > 0);
                this.lblParameter.Enabled = (this.cboParameter.Items.Count > 0);
                this.cboParameter.Enabled = (this.cboParameter.Items.Count > 0);
                this.lblParameterType.Enabled = (this.cboParameter.Items.Count > 0);
                this.lblParameterTypeValue.Enabled = (this.cboParameter.Items.Count > 0);
                this.lblParameterName.Enabled = (this.cboParameter.Items.Count > 0);
                this.txtParameterName.Enabled = (this.cboParameter.Items.Count > 0);
                this.lblParameterDistance.Enabled = (this.cboParameter.Items.Count > 0);
                this.numParameterDistance.Enabled = (this.cboParameter.Items.Count > 0);
                this.lblParameterLength.Enabled = (this.cboParameter.Items.Count > 0);
                this.numParameterLength.Enabled = (this.cboParameter.Items.Count > 0);
                // Material 0 was just selected, and positions below 2 can never be deleted, so the
                // delete button starts disabled.
                this.btnDelMaterial.Enabled = false;

                // Only redraws: loading changed nothing in the model, so the construction is not
                // invalidated.
                this.UpdateSketch(false);
            }
            finally
            {
                // Lowered in finally so a failure while loading does not leave every value handler
                // muted.
                this._ignoreEvents = false;
            }
        }

        /// <summary>
        /// Updates the sketch.
        /// </summary>
        /// <param name="invalidateConstruction">if set to <c>true</c> the construction is invalidated.</param>
        public void UpdateSketch(bool invalidateConstruction)
        {
            // Invalidation happens before the sketch is reassigned, so both the sketch and the
            // error check below see the construction after invalidation.
            if (invalidateConstruction)
            {
                this.constructionProperties.Construction.Invalidate();
            }
            // Reassigned on every call, even with the same object, which is how this method passes
            // the current state on to the sketch.
            this.sketchConstruction.ConstructionProps = constructionProperties;

            // With errors, a balloon is shown at the sketch's top-left corner in this control's
            // coordinates for 5000 ms; without errors it is hidden so an old message does not
            // linger after the problem is gone.
            if (this.constructionProperties.Construction.HasErrors)
            {
                toolTip.Show(
                    this.constructionProperties.Construction.GetErrorMessage(),
                    this,
                    this.sketchConstruction.Left,
                    this.sketchConstruction.Top,
                    5000);
            }
            else
            {
                toolTip.Hide(this);
            }
        }

        /// <summary>
        /// Edits the bar arrangement.
        /// </summary>
        /// <param name="casementIndex">Index of the casement.</param>
        public void EditBars(int casementIndex)
        {
            // An index outside 0..Casements.Count-1 is ignored silently; no dialog opens and no
            // event is raised.
            if (casementIndex < 0 || casementIndex >= this.constructionProperties.Construction.Casements.Count)
            {
                return;
            }

            // The dialog works on a BarArrangementData built from the casement filling's bar
            // arrangement; only the OK result is acted on.
            BarArrangementData barArrangementData = new BarArrangementData(this.constructionProperties.Construction.Casements[casementIndex].Filling.BarArrangement);
            BarEditorDialog barEditorDialog = new BarEditorDialog();
            if (barEditorDialog.ShowDialog(this.ParentForm, barArrangementData) == DialogResult.OK)
            {
                // References are rebuilt before ConstructionChanged is raised, so listeners see
                // the construction after the bar edit has been taken in; on Cancel neither step
                // happens.
                this.constructionProperties.Construction.ReconstructReferences();
                this.FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
            }
        }

        /// <summary>
        /// Gets the index of an element in the combobox.
        /// </summary>
        /// <param name="element">The element to search.</param>
        /// <returns>The index of the element.</returns>
        internal int GetElementIndex(ElementBase element)
        {
            // Linear search comparing by reference, so two distinct elements that compare equal
            // are still told apart; entries that are not ElementComboItem are skipped and -1 means
            // the element is not listed.
            for (int i = 0; i < this.cboElements.Items.Count; i++)
            {
                ElementComboItem item = this.cboElements.Items[i] as ElementComboItem;
                if (item != null && ReferenceEquals(item.Element, element))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Handles the Enter event of the cboCasement control. 
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboCasement_Enter(object sender, EventArgs e)
        {
            // Gaining focus on the casement combo only redraws the sketch; the model is not
            // invalidated.
            this.UpdateSketch(false);
        }

        /// <summary>
        /// Handles the Leave event of the cboCasement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboCasement_Leave(object sender, EventArgs e)
        {
            // Losing focus on the casement combo redraws the sketch the same way.
            this.UpdateSketch(false);
        }

        #region CasementControls

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboCasement control.
        /// Updates the properties of the corresponding casement.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboCasement_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Raised because assigning numDepthOffset, numOverlap, txtCasementName and
            // cboCasementProfile below fires their change handlers, which would otherwise write
            // the same values back and raise ConstructionChanged.
            this._ignoreEvents = true;
            try
            {
                // Null when nothing is loaded or the selection lies outside Casements; the editors
                // then keep their previous content.
                Casement currentCasement = this.CurrentCasement;
                if (currentCasement != null)
                {
                    this.lblCasementTypeValue.Text = currentCasement.GetTypeName();
                    this.numDepthOffset.Value = currentCasement.DepthOffset;
                    this.numOverlap.Value = currentCasement.Overlap;
                    this.txtCasementName.Text = currentCasement.Name;
                    // The casement's profile is found by reference in Profiles, and that position
                    // doubles as the combo index because the combo was filled in the same order.
                    this.cboCasementProfile.SelectedIndex = this.constructionProperties.Construction.Profiles.IndexOfReference(currentCasement.Profile);
                    // The three sub-editors are switched to the new casement while the flag is
                    // raised, so any change events they send during the switch are dropped by the
                    // handlers below.
                    this.parameterEditor.Casement = currentCasement;
                    this.typeEditor.Casement = currentCasement;
                    this.fillingEditor.Casement = currentCasement;
                    // update image show current shape of casement
                    // retangle has no parameters but is default
                    CasementArchHalf casementArchHalf = currentCasement as CasementArchHalf;
                    if (casementArchHalf != null)
                    {
                        // Only Pointed and ThreeCentered have dedicated images; any other arch
                        // type falls to the default case, e.g. ArchType.Pointed gives
                        // imgCasementArchHalfPointed.
                        switch (casementArchHalf.ArchType)
                        {
                            default: this.picCasement.BackgroundImage = ResourceHelper.LoadBitmap("imgCasementArchHalf"); break;
                            case ArchType.Pointed: this.picCasement.BackgroundImage = ResourceHelper.LoadBitmap("imgCasementArchHalfPointed"); break;
                            case ArchType.ThreeCentered: this.picCasement.BackgroundImage = ResourceHelper.LoadBitmap("imgCasementArchHalfThreeCentered"); break;
                        }
                    }
                    else
                    {
                        CasementArch casementArch = currentCasement as CasementArch;
                        if (casementArch != null)
                        {
                            switch (casementArch.ArchType)
                            {
                                default: this.picCasement.BackgroundImage = ResourceHelper.LoadBitmap("imgCasementArch"); break;
                                case ArchType.Pointed: this.picCasement.BackgroundImage = ResourceHelper.LoadBitmap("imgCasementArchPointed"); break;
                                case ArchType.ThreeCentered: this.picCasement.BackgroundImage = ResourceHelper.LoadBitmap("imgCasementArchThreeCentered"); break;
                            }
                        }
                        else if (currentCasement as CasementCircle != null) this.picCasement.BackgroundImage = ResourceHelper.LoadBitmap("imgCasementCircle");
                        else if (currentCasement as CasementPolygon != null) this.picCasement.BackgroundImage = ResourceHelper.LoadBitmap("imgCasementPolygon");
                        else this.picCasement.BackgroundImage = ResourceHelper.LoadBitmap("imgCasementRectangle");
                    }
                }
            }
            finally
            {
                this._ignoreEvents = false;
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the numDephtOffset control.
        /// Updates the DepthOffset property of the current casement.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void numDepthOffset_ValueChanged(object sender, EventArgs e)
        {
            // Skipped while code fills the editor, so loading a casement does not count as an
            // edit.
            if (this._ignoreEvents)
            {
                return;
            }
            Casement currentCasement = this.CurrentCasement;
            if (currentCasement != null)
            {
                // The designer limits this editor to -1..1; the value is written to the model
                // before listeners are told.
                currentCasement.DepthOffset = this.numDepthOffset.Value;
                FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the numOverlap control.
        /// Updates the Overlap property of the current casement.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void numOverlap_ValueChanged(object sender, EventArgs e)
        {
            // Skipped while code fills the editor.
            if (this._ignoreEvents)
            {
                return;
            }
            Casement currentCasement = this.CurrentCasement;
            if (currentCasement != null)
            {
                // Written to the model before ConstructionChanged is raised, so listeners read the
                // new overlap.
                currentCasement.Overlap = this.numOverlap.Value;
                FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
            }
        }

        /// <summary>
        /// Handles the TypeChanged event of the typeEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void typeEditor_TypeChanged(object sender, EventArgs e)
        {
            if (this._ignoreEvents)
            {
                return;
            }
            // Nothing is written here; the type editor's change is only forwarded to listeners
            // with the false flag.
            this.FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, false));
        }

        /// <summary>
        /// Handles the ParameterChanged event of the parameterEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void parameterEditor_ParameterChanged(object sender, EventArgs e)
        {
            if (this._ignoreEvents)
            {
                return;
            }
            // Forwarded with the true flag; the parameter editor works on the casement assigned to
            // it.
            this.FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
        }

        /// <summary>
        /// Handles the FillingChanged event of the fillingEditor control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void fillingEditor_FillingChanged(object sender, EventArgs e)
        {
            if (this._ignoreEvents)
            {
                return;
            }
            // Forwarded with the true flag; the filling editor works on the casement assigned to
            // it.
            this.FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboCasementProfile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboCasementProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while cboCasement_SelectedIndexChanged sets this combo to the loaded
            // casement's profile.
            if (this._ignoreEvents)
            {
                return;
            }
            Casement currentCasement = this.CurrentCasement;
            if (currentCasement != null)
            {
                // The combo position indexes Profiles directly because both lists share one order;
                // SetProfile is used rather than a property assignment.
                currentCasement.SetProfile(this.constructionProperties.Construction.Profiles[this.cboCasementProfile.SelectedIndex]);
                FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the txtName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void txtCasementName_TextChanged(object sender, EventArgs e)
        {
            // Skipped while code fills the name box, so loading a casement does not rename it.
            if (this._ignoreEvents)
            {
                return;
            }
            Casement currentCasement = this.CurrentCasement;
            if (currentCasement != null)
            {
                // Each keystroke renames the model casement at once.
                currentCasement.Name = this.txtCasementName.Text;
                // The flag is raised around replacing the selected combo entry, so handlers that
                // check it ignore side effects of the replacement while the list shows the new
                // name.
                this._ignoreEvents = true;
                this.cboCasement.Items[this.cboCasement.SelectedIndex] = currentCasement.Name;
                this._ignoreEvents = false;
                // Renaming is reported with the false flag, like the other name edits in this
                // control.
                this.FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, false));
            }
        }

        #endregion

        #region ElementControls

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboElements control.
        /// Updates the properties of the corresponding element.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboElements_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Raised so setting cboElementProfile below does not run SetProfile again with the
            // same profile and raise ConstructionChanged.
            this._ignoreEvents = true;
            try
            {
                ElementBase currentElement = this.CurrentElement;
                if (currentElement != null)
                {
                    this.lblElementTypeValue.Text = currentElement.GetTypeName();
                    // The element's profile is located by reference in Profiles, whose order
                    // matches the combo entries.
                    this.cboElementProfile.SelectedIndex = this.constructionProperties.Construction.Profiles.IndexOfReference(currentElement.Profile);
                }
            }
            finally
            {
                this._ignoreEvents = false;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboElementProfile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboElementProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped while cboElements_SelectedIndexChanged loads the element's current profile.
            if (this._ignoreEvents)
            {
                return;
            }
            ElementBase currentElement = this.CurrentElement;
            if (currentElement != null)
            {
                // The combo position indexes Profiles directly; the element gets the profile
                // through SetProfile.
                currentElement.SetProfile(this.constructionProperties.Construction.Profiles[this.cboElementProfile.SelectedIndex]);
                FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
            }
        }

        #endregion

        #region ParameterControls

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboParameter control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboParameter_SelectedIndexChanged(object sender, EventArgs e)
        {
            this._ignoreEvents = true;
            try
            {
                // The selection must point into Parameters here; InitializeContent selects an
                // entry only when the list is non-empty.
                Parameter currentParameter = this.CurrentParameter;
                this.txtParameterName.Text = currentParameter.Name;
                this.lblParameterTypeValue.Text = currentParameter.GetTypeName();
                this.numParameterLength.Value = currentParameter.Length;
                this.numParameterDistance.Value = currentParameter.Distance;
            }
            finally
            {
                this._ignoreEvents = false;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the txtParameterName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void txtParameterName_TextChanged(object sender, EventArgs e)
        {
            // Skipped while cboParameter_SelectedIndexChanged loads the parameter's name.
            if (this._ignoreEvents)
            {
                return;
            }
            Parameter currentParameter = this.CurrentParameter;
            if (currentParameter != null)
            {
                // Each keystroke renames the model parameter and is reported with the false flag.
                currentParameter.Name = this.txtParameterName.Text;
                this.FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, false));
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the numParameterLength control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void numParameterLength_ValueChanged(object sender, EventArgs e)
        {
            if (this._ignoreEvents)
            {
                return;
            }
            // Designer range for this editor is -10..10; edits outside a loaded parameter are
            // ignored.
            Parameter currentParameter = this.CurrentParameter;
            if (currentParameter != null)
            {
                currentParameter.Length = this.numParameterLength.Value;
                FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the numParameterDistance control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void numParameterDistance_ValueChanged(object sender, EventArgs e)
        {
            if (this._ignoreEvents)
            {
                return;
            }
            // Skipped while code loads the parameter's values; otherwise the distance is written
            // straight to the model.
            Parameter currentParameter = this.CurrentParameter;
            if (currentParameter != null)
            {
                currentParameter.Distance = this.numParameterDistance.Value;
                FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, false));
            }
        }

        /// <summary>
        /// Handles the Enter event of the cboParameter control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboParameter_Enter(object sender, EventArgs e)
        {
            // Gaining focus on the parameter combo only redraws the sketch without invalidating.
            this.UpdateSketch(false);
        }

        /// <summary>
        /// Handles the Leave event of the cboParameter control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboParameter_Leave(object sender, EventArgs e)
        {
            // Losing focus on the parameter combo redraws the sketch the same way.
            this.UpdateSketch(false);
        }

        #endregion

        #region ProfileControls

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboProfile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Raised because every assignment below fires a handler that would write the value
            // back to the profile and raise ConstructionChanged.
            this._ignoreEvents = true;
            try
            {
                Profile currentProfile = this.CurrentProfile;
                this.txtProfileName.Text = currentProfile.Name;
                this.numProfileWidth.Value = currentProfile.Width;
                this.numProfileDepth.Value = currentProfile.Depth;
                // Stored material indices are used directly as combo positions, so they must stay
                // within 0..Materials.Count-1; btnDelMaterial_Click shifts them to keep that true.
                this.cboMatInside.SelectedIndex = currentProfile.MaterialIndexInside;
                this.cboMatOutside.SelectedIndex = currentProfile.MaterialIndexOutside;
            }
            finally
            {
                this._ignoreEvents = false;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the txtProfileName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void txtProfileName_TextChanged(object sender, EventArgs e)
        {
            if (this._ignoreEvents)
            {
                return;
            }
            Profile profile = this.CurrentProfile;
            if (profile != null)
            {
                // UpdateProfileName then refreshes the entry at this position in all three profile
                // combos, since a profile has the same position in each.
                profile.Name = this.txtProfileName.Text;
                this.UpdateProfileName(this.cboProfile.SelectedIndex);
                this.FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, false));
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the numProfileWidth control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void numProfileWidth_ValueChanged(object sender, EventArgs e)
        {
            if (this._ignoreEvents)
            {
                return;
            }
            // Designer range for width and depth is 0.001..1; nothing is written when no profile
            // is selected.
            if (CurrentProfile != null)
            {
                Profile profile = this.CurrentProfile;
                profile.Width = this.numProfileWidth.Value;
                FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
            }
        }

        /// <summary>
        /// Handles the ValueChanged event of the numProfileDepth control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void numProfileDepth_ValueChanged(object sender, EventArgs e)
        {
            if (this._ignoreEvents)
            {
                return;
            }
            if (this.CurrentProfile != null)
            {
                Profile profile = this.CurrentProfile;
                // Depth is written to the model before ConstructionChanged is raised.
                profile.Depth = this.numProfileDepth.Value;
                FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboMatInside control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboMatInside_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._ignoreEvents)
            {
                return;
            }
            if (this.CurrentProfile != null)
            {
                Profile profile = this.CurrentProfile;
                // The combo position is stored as the material index, which works only while the
                // material combos stay aligned with Materials through AddMaterialName,
                // RemoveMaterialName and RebuildMaterialsNames.
                profile.MaterialIndexInside = this.cboMatInside.SelectedIndex;
                FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboMatOutside control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboMatOutside_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._ignoreEvents)
            {
                return;
            }
            if (this.CurrentProfile != null)
            {
                Profile profile = this.CurrentProfile;
                // Same rule as the inside material: the combo position becomes the stored index.
                profile.MaterialIndexOutside = this.cboMatOutside.SelectedIndex;
                FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, true));
            }
        }

        #endregion

        #region Material Controls

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cboMaterial control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cboMaterial_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Raised so the material selector and texture selector loading below do not report
            // MaterialChanged or TextureTransformed back as user edits.
            this._ignoreEvents = true;
            try
            {
                int materialIndex = this.cboMaterial.SelectedIndex;
                // The selector receives the whole material list plus the position to show.
                this.aecMaterialSelector.InitializeSelection(this.constructionProperties.Materials, materialIndex);
                // TexTransformations runs parallel to Materials, so the same position gives the
                // matching transform.
                this.textureTransformSelector.TextureTransform = this.constructionProperties.TexTransformations[materialIndex];
                // Positions 0 and 1 can never be deleted; e.g. with four materials, selecting 1
                // disables the button and selecting 3 enables it.
                this.btnDelMaterial.Enabled = (materialIndex >= 2);
            }
            finally
            {
                this._ignoreEvents = false;
            }
        }

        /// <summary>
        /// Handles the Click event of the btnNewMaterial control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void btnNewMaterial_Click(object sender, EventArgs e)
        {
            // With nothing selected there is no template to copy, so the click does nothing.
            if (cboMaterial.SelectedIndex < 0) return;
            int materialIndex = this.cboMaterial.SelectedIndex;

            // The selected material is the template: the new material starts as its ICloneable
            // clone, and CloneVisuMaterial is then called on that clone.
            var clonedMaterial = (IAECMaterial)((ICloneable)this.constructionProperties.Materials[materialIndex]).Clone();
            clonedMaterial.CloneVisuMaterial();
            // Add returns the new material's position; its texture transform, cloned from the
            // template's, is appended right after so both lists stay parallel.
            int index = this.constructionProperties.Materials.Add(clonedMaterial);
            this.constructionProperties.TexTransformations.Add((Transform3D)this.constructionProperties.TexTransformations[materialIndex].Clone());

            // AddMaterialName returns cboMaterial's new position; if it differs from the model
            // position the combos were out of step, so all three are rebuilt from Materials. E.g.
            // five materials after the add give index 4, and a combo that held four names also
            // returns 4, so no rebuild.
            int index2 = AddMaterialName(clonedMaterial.Name);
            if (index2 != index)
            {
                RebuildMaterialsNames();
            }

            // Selecting the new entry loads it into the material editors and, at a position of 2
            // or more, enables deletion.
            cboMaterial.SelectedIndex = index;
            // Reported as MaterialCountChanged rather than a plain construction edit.
            FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, ConstructionChangedEventArgs.ConstructionChangedFlags.MaterialCountChanged));
        }

        /// <summary>
        /// Handles the Click event of the btnDelMaterial control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">EventArgs.<see cref="EventArgs"/> instance containing the event data.</param>
        private void btnDelMaterial_Click(object sender, EventArgs e)
        {
            int materialIndex = this.cboMaterial.SelectedIndex;
            // The first two materials are protected here as well as by the disabled button.
            if (materialIndex < 2) return;

            // The visual material is disposed while the material is still reachable in the list,
            // before it is removed.
            this.constructionProperties.Materials[materialIndex].DisposeVisuMaterial();
            this.constructionProperties.Materials.RemoveAt(materialIndex);
            // The texture transform at the same position is removed so both lists stay parallel.
            this.constructionProperties.TexTransformations.RemoveAt(materialIndex);
            // Profiles store material positions, so positions after the removed one move down by
            // one, and profiles using the removed material fall back to the first material.
            foreach (Profile profile in this.constructionProperties.Construction.Profiles)
            {
                // E.g. deleting position 3: an index of 3 becomes 0, an index of 5 becomes 4, and
                // an index of 2 is unchanged.
                if (profile.MaterialIndexInside == materialIndex) profile.MaterialIndexInside = 0;
                else if (profile.MaterialIndexInside > materialIndex) profile.MaterialIndexInside--;
                if (profile.MaterialIndexOutside == materialIndex) profile.MaterialIndexOutside = 0;
                else if (profile.MaterialIndexOutside > materialIndex) profile.MaterialIndexOutside--;
            }

            // Removes the name at the same position from all three material combos, matching the
            // model lists.
            RemoveMaterialName(materialIndex);
            if (this.CurrentProfile != null)
            {
                // Called directly because the profile selection did not change; it reloads the
                // material combos with the shifted indices of the current profile.
                this.cboProfile_SelectedIndexChanged(this.cboProfile, EventArgs.Empty);
            }

            // Selecting material 0 reloads the material editors and disables the delete button
            // again.
            cboMaterial.SelectedIndex = 0;
            FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, ConstructionChangedEventArgs.ConstructionChangedFlags.MaterialCountChanged));
        }

        /// <summary>
        /// Handles the MaterialChanged event of the aecMaterialSelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void aecMaterialSelector_MaterialChanged(object sender, EventArgs e)
        {
            // Skipped while cboMaterial_SelectedIndexChanged loads the selector.
            if (this._ignoreEvents)
            {
                return;
            }
            // The edited material's name may have changed, so its entry is refreshed in all three
            // material combos before listeners are told.
            UpdateMaterialName(this.cboMaterial.SelectedIndex);
            FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, ConstructionChangedEventArgs.ConstructionChangedFlags.MaterialChanged));
        }

        /// <summary>
        /// Handles the TextureTransformed event of the textureTransformSelector control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void textureTransformSelector_TextureTransformed(object sender, EventArgs e)
        {
            // Skipped while a material is loaded; otherwise the transform change is only
            // forwarded.
            if (this._ignoreEvents)
            {
                return;
            }
            FireConstructionChanged(new ConstructionChangedEventArgs(this.constructionProperties.Construction, ConstructionChangedEventArgs.ConstructionChangedFlags.TextureTransformed));
        }

        #endregion

        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            // Wired only to optShowSketch; both radio buttons sit in this control, so checking
            // optShowImage unchecks optShowSketch and still runs this handler, which shows exactly
            // one of the sketch and the picture.
            this.sketchConstruction.Visible = this.optShowSketch.Checked;
            this.picCasement.Visible = !this.optShowSketch.Checked;
        }


        /// <summary>
        /// Raises the <see cref="ConstructionChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        protected virtual void FireConstructionChanged(ConstructionChangedEventArgs e)
        {
            // Null when nobody subscribed; virtual so derived controls can intercept every change
            // report.
            if (ConstructionChanged != null)
            {
                ConstructionChanged(this, e);
            }
        }
        #endregion

        #region "Properties"

        /// <summary>
        /// Gets the sketch construction control.
        /// </summary>
        internal SketchConstruction SketchConstruction
        {
            // Internal accessors give other code in the assembly the sketch and the three
            // selection combos.
            get { return this.sketchConstruction; }
        }

        /// <summary>
        /// Gets the casement combobox control.
        /// </summary>
        internal ComboBox CasementCombo
        {
            get { return this.cboCasement; }
        }

        /// <summary>
        /// Gets the element combobox control.
        /// </summary>
        internal ComboBox ElementCombo
        {
            get { return this.cboElements; }
        }

        /// <summary>
        /// Gets the parameter combobox control.
        /// </summary>
        internal ComboBox ParameterCombo
        {
            get { return this.cboParameter; }
        }

        /// <summary>
        /// Gets the current selected casement.
        /// </summary>
        private Casement CurrentCasement
        {
            // Returns null when nothing is loaded or the selection lies outside Casements, e.g. -1
            // after the items were cleared.
            get
            {
                if (this.constructionProperties == null || this.constructionProperties.Construction == null)
                {
                    return null;
                }
                if (this.cboCasement.SelectedIndex < 0 || this.cboCasement.SelectedIndex >= this.constructionProperties.Construction.Casements.Count)
                {
                    return null;
                }
                return this.constructionProperties.Construction.Casements[this.cboCasement.SelectedIndex];
            }
        }

        /// <summary>
        /// Gets or sets the current selected element.
        /// </summary>
        private ElementBase CurrentElement
        {
            // Reads the selected wrapper rather than indexing a model list, because the combo
            // mixes frame elements and casement elements.
            get
            {
                if (this.constructionProperties == null || this.constructionProperties.Construction == null)
                {
                    return null;
                }
                if (this.cboElements.SelectedIndex < 0)
                {
                    return null;
                }
                ElementComboItem selectedItem = (ElementComboItem)this.cboElements.SelectedItem;
                if (selectedItem != null)
                {
                    return selectedItem.Element;
                }
                return null;
            }
            // Selects the entry whose wrapper holds value by reference; a value not in the list
            // leaves the selection unchanged.
            set
            {
                if (this.constructionProperties == null || this.constructionProperties.Construction == null)
                {
                    return;
                }
                for (int i = 0; i < this.cboElements.Items.Count; i++)
                {
                    ElementComboItem item = this.cboElements.Items[i] as ElementComboItem;
                    if (item != null && ReferenceEquals(item.Element, value))
                    {
                        this.cboElements.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the current selected parameter.
        /// </summary>
        private Parameter CurrentParameter
        {
            // Null when nothing is loaded or the selection lies outside Parameters.
            get
            {
                if (this.constructionProperties == null || this.constructionProperties.Construction == null)
                {
                    return null;
                }
                if (this.cboParameter.SelectedIndex < 0 || this.cboParameter.SelectedIndex >= this.constructionProperties.Construction.Parameters.Count)
                {
                    return null;
                }
                return this.constructionProperties.Construction.Parameters[this.cboParameter.SelectedIndex];
            }
        }

        /// <summary>
        /// Gets the current selected profile.
        /// </summary>
        private Profile CurrentProfile
        {
            // Null when nothing is loaded or the selection lies outside Profiles.
            get
            {
                if (this.constructionProperties == null || this.constructionProperties.Construction == null)
                {
                    return null;
                }
                if (this.cboProfile.SelectedIndex < 0 || this.cboProfile.SelectedIndex >= this.constructionProperties.Construction.Profiles.Count)
                {
                    return null;
                }
                return this.constructionProperties.Construction.Profiles[this.cboProfile.SelectedIndex];
            }
        }
        /// <summary>
        /// index must be valid in Profiles and in all three profile combos; the flag mutes handlers
        /// that check it while the entries are replaced.
        /// </summary>
        private void UpdateProfileName(int index)
        {
            _ignoreEvents = true;
            this.cboCasementProfile.Items[index] = this.constructionProperties.Construction.Profiles[index].Name;
            this.cboElementProfile.Items[index] = this.constructionProperties.Construction.Profiles[index].Name;
            this.cboProfile.Items[index] = this.constructionProperties.Construction.Profiles[index].Name;
            _ignoreEvents = false;
        }
        /// <summary>
        /// index must be valid in Materials and in all three material combos, which hold names in
        /// the same order.
        /// </summary>
        private void UpdateMaterialName(int index)
        {
            _ignoreEvents = true;
            this.cboMaterial.Items[index] = this.constructionProperties.Materials[index].Name;
            this.cboMatInside.Items[index] = this.constructionProperties.Materials[index].Name;
            this.cboMatOutside.Items[index] = this.constructionProperties.Materials[index].Name;
            _ignoreEvents = false;
        }
        /// <summary>
        /// Appends to all three material combos so they keep equal length, and returns
        /// cboMaterial's new position for the caller to compare with the model.
        /// </summary>
        private int AddMaterialName(string name)
        {
            _ignoreEvents = true;
            int index = this.cboMaterial.Items.Add(name);
            this.cboMatInside.Items.Add(name);
            this.cboMatOutside.Items.Add(name);
            _ignoreEvents = false;
            return index;
        }
        /// <summary>
        /// Removes the same position from all three material combos under the flag.
        /// </summary>
        private void RemoveMaterialName(int index)
        {
            _ignoreEvents = true;
            this.cboMaterial.Items.RemoveAt(index);
            this.cboMatInside.Items.RemoveAt(index);
            this.cboMatOutside.Items.RemoveAt(index);
            _ignoreEvents = false;
        }
        /// <summary>
        /// Saves and restores the flag instead of lowering it, because InitializeContent calls this
        /// while its own flag is raised and lowering it would unmute handlers mid-load. Clearing
        /// drops the selection in all three combos.
        /// </summary>
        private void RebuildMaterialsNames()
        {
            bool originalIgnore = _ignoreEvents;
            _ignoreEvents = true;
            try
            {
                this.cboMaterial.Items.Clear();
                this.cboMatInside.Items.Clear();
                this.cboMatOutside.Items.Clear();
                foreach (Brivelin.CyAEC.Materials.IAECMaterial material in this.constructionProperties.Materials)
                {
                    this.cboMaterial.Items.Add(material.Name);
                    this.cboMatInside.Items.Add(material.Name);
                    this.cboMatOutside.Items.Add(material.Name);
                }
            }
            finally
            {
                _ignoreEvents = originalIgnore;
            }
        }
        #endregion

        #region "Component Designer generated code"

        /// <summary>
        /// Designer code: creates the controls, applies layout and texts from resources, sets
        /// editor ranges such as -1..1 for depth offset, -10..10 for parameters and 0.001..1 for
        /// profile sizes, and attaches every event handler used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConstructionControl));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageCasements = new System.Windows.Forms.TabPage();
            this.txtCasementName = new System.Windows.Forms.TextBox();
            this.lblCasementName = new System.Windows.Forms.Label();
            this.lblCasementProfile = new System.Windows.Forms.Label();
            this.cboCasementProfile = new System.Windows.Forms.ComboBox();
            this.fillingEditor = new Brivelin.CyAEC.Controls.OpeningConstruction.CasementFillingEditor();
            this.typeEditor = new Brivelin.CyAEC.Controls.OpeningConstruction.CasementTypeEditor();
            this.parameterEditor = new Brivelin.CyAEC.Controls.OpeningConstruction.CasementParameterEditor();
            this.lblCasementTypeValue = new System.Windows.Forms.Label();
            this.lblCasementType = new System.Windows.Forms.Label();
            this.cboCasement = new System.Windows.Forms.ComboBox();
            this.lblCasement = new System.Windows.Forms.Label();
            this.lblDepthOffset = new System.Windows.Forms.Label();
            this.numOverlap = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numDepthOffset = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblOverlap = new System.Windows.Forms.Label();
            this.tabPageElements = new System.Windows.Forms.TabPage();
            this.lblElementProfile = new System.Windows.Forms.Label();
            this.cboElementProfile = new System.Windows.Forms.ComboBox();
            this.lblElementTypeValue = new System.Windows.Forms.Label();
            this.lblElementType = new System.Windows.Forms.Label();
            this.cboElements = new System.Windows.Forms.ComboBox();
            this.lblElement = new System.Windows.Forms.Label();
            this.tabPageParameters = new System.Windows.Forms.TabPage();
            this.txtParameterName = new System.Windows.Forms.TextBox();
            this.lblParameterName = new System.Windows.Forms.Label();
            this.lblParameterTypeValue = new System.Windows.Forms.Label();
            this.lblParameterType = new System.Windows.Forms.Label();
            this.cboParameter = new System.Windows.Forms.ComboBox();
            this.lblParameter = new System.Windows.Forms.Label();
            this.lblParameterLength = new System.Windows.Forms.Label();
            this.numParameterDistance = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numParameterLength = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblParameterDistance = new System.Windows.Forms.Label();
            this.tabPageProfiles = new System.Windows.Forms.TabPage();
            this.cboMatOutside = new System.Windows.Forms.ComboBox();
            this.cboMatInside = new System.Windows.Forms.ComboBox();
            this.lblMatOutside = new System.Windows.Forms.Label();
            this.lblMatInside = new System.Windows.Forms.Label();
            this.txtProfileName = new System.Windows.Forms.TextBox();
            this.lblProfileName = new System.Windows.Forms.Label();
            this.cboProfile = new System.Windows.Forms.ComboBox();
            this.lblProfile = new System.Windows.Forms.Label();
            this.lblProfileWidth = new System.Windows.Forms.Label();
            this.numProfileDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numProfileWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblProfileDepth = new System.Windows.Forms.Label();
            this.tabPageMaterials = new System.Windows.Forms.TabPage();
            this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
            this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
            this.btnDelMaterial = new System.Windows.Forms.Button();
            this.btnNewMaterial = new System.Windows.Forms.Button();
            this.cboMaterial = new System.Windows.Forms.ComboBox();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.picCasement = new System.Windows.Forms.PictureBox();
            this.sketchConstruction = new SketchConstruction();
            this.optShowSketch = new System.Windows.Forms.RadioButton();
            this.optShowImage = new System.Windows.Forms.RadioButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.tabPageCasements.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOverlap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepthOffset)).BeginInit();
            this.tabPageElements.SuspendLayout();
            this.tabPageParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numParameterDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numParameterLength)).BeginInit();
            this.tabPageProfiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numProfileDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numProfileWidth)).BeginInit();
            this.tabPageMaterials.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCasement)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageCasements);
            this.tabControl.Controls.Add(this.tabPageElements);
            this.tabControl.Controls.Add(this.tabPageParameters);
            this.tabControl.Controls.Add(this.tabPageProfiles);
            this.tabControl.Controls.Add(this.tabPageMaterials);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPageCasements
            // 
            this.tabPageCasements.BackColor = System.Drawing.Color.Transparent;
            this.tabPageCasements.Controls.Add(this.txtCasementName);
            this.tabPageCasements.Controls.Add(this.lblCasementName);
            this.tabPageCasements.Controls.Add(this.lblCasementProfile);
            this.tabPageCasements.Controls.Add(this.cboCasementProfile);
            this.tabPageCasements.Controls.Add(this.fillingEditor);
            this.tabPageCasements.Controls.Add(this.typeEditor);
            this.tabPageCasements.Controls.Add(this.parameterEditor);
            this.tabPageCasements.Controls.Add(this.lblCasementTypeValue);
            this.tabPageCasements.Controls.Add(this.lblCasementType);
            this.tabPageCasements.Controls.Add(this.cboCasement);
            this.tabPageCasements.Controls.Add(this.lblCasement);
            this.tabPageCasements.Controls.Add(this.lblDepthOffset);
            this.tabPageCasements.Controls.Add(this.numOverlap);
            this.tabPageCasements.Controls.Add(this.numDepthOffset);
            this.tabPageCasements.Controls.Add(this.lblOverlap);
            resources.ApplyResources(this.tabPageCasements, "tabPageCasements");
            this.tabPageCasements.Name = "tabPageCasements";
            this.tabPageCasements.UseVisualStyleBackColor = true;
            // 
            // txtCasementName
            // 
            resources.ApplyResources(this.txtCasementName, "txtCasementName");
            this.txtCasementName.Name = "txtCasementName";
            this.txtCasementName.TextChanged += new System.EventHandler(this.txtCasementName_TextChanged);
            // 
            // lblCasementName
            // 
            resources.ApplyResources(this.lblCasementName, "lblCasementName");
            this.lblCasementName.Name = "lblCasementName";
            // 
            // lblCasementProfile
            // 
            resources.ApplyResources(this.lblCasementProfile, "lblCasementProfile");
            this.lblCasementProfile.Name = "lblCasementProfile";
            // 
            // cboCasementProfile
            // 
            this.cboCasementProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCasementProfile.FormattingEnabled = true;
            resources.ApplyResources(this.cboCasementProfile, "cboCasementProfile");
            this.cboCasementProfile.Name = "cboCasementProfile";
            this.cboCasementProfile.SelectedIndexChanged += new System.EventHandler(this.cboCasementProfile_SelectedIndexChanged);
            // 
            // fillingEditor
            // 
            resources.ApplyResources(this.fillingEditor, "fillingEditor");
            this.fillingEditor.Name = "fillingEditor";
            this.fillingEditor.FillingChanged += new System.EventHandler(this.fillingEditor_FillingChanged);
            // 
            // typeEditor
            // 
            resources.ApplyResources(this.typeEditor, "typeEditor");
            this.typeEditor.Name = "typeEditor";
            this.typeEditor.TypeChanged += new System.EventHandler(this.typeEditor_TypeChanged);
            // 
            // parameterEditor
            // 
            resources.ApplyResources(this.parameterEditor, "parameterEditor");
            this.parameterEditor.Name = "parameterEditor";
            this.parameterEditor.ParameterChanged += new System.EventHandler(this.parameterEditor_ParameterChanged);
            // 
            // lblCasementTypeValue
            // 
            resources.ApplyResources(this.lblCasementTypeValue, "lblCasementTypeValue");
            this.lblCasementTypeValue.Name = "lblCasementTypeValue";
            // 
            // lblCasementType
            // 
            resources.ApplyResources(this.lblCasementType, "lblCasementType");
            this.lblCasementType.Name = "lblCasementType";
            // 
            // cboCasement
            // 
            this.cboCasement.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCasement.FormattingEnabled = true;
            resources.ApplyResources(this.cboCasement, "cboCasement");
            this.cboCasement.Name = "cboCasement";
            this.cboCasement.SelectedIndexChanged += new System.EventHandler(this.cboCasement_SelectedIndexChanged);
            this.cboCasement.Leave += new System.EventHandler(this.cboCasement_Leave);
            this.cboCasement.Enter += new System.EventHandler(this.cboCasement_Enter);
            // 
            // lblCasement
            // 
            resources.ApplyResources(this.lblCasement, "lblCasement");
            this.lblCasement.Name = "lblCasement";
            // 
            // lblDepthOffset
            // 
            resources.ApplyResources(this.lblDepthOffset, "lblDepthOffset");
            this.lblDepthOffset.Name = "lblDepthOffset";
            // 
            // numOverlap
            // 
            this.numOverlap.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numOverlap, "numOverlap");
            this.numOverlap.MaxValue = 1D;
            this.numOverlap.Name = "numOverlap";
            this.numOverlap.Value = 1D;
            this.numOverlap.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numOverlap.ValueChanged += new System.EventHandler(this.numOverlap_ValueChanged);
            // 
            // numDepthOffset
            // 
            this.numDepthOffset.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numDepthOffset, "numDepthOffset");
            this.numDepthOffset.MaxValue = 1D;
            this.numDepthOffset.MinValue = -1D;
            this.numDepthOffset.Name = "numDepthOffset";
            this.numDepthOffset.Value = 1D;
            this.numDepthOffset.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numDepthOffset.ValueChanged += new System.EventHandler(this.numDepthOffset_ValueChanged);
            // 
            // lblOverlap
            // 
            resources.ApplyResources(this.lblOverlap, "lblOverlap");
            this.lblOverlap.Name = "lblOverlap";
            // 
            // tabPageElements
            // 
            this.tabPageElements.Controls.Add(this.lblElementProfile);
            this.tabPageElements.Controls.Add(this.cboElementProfile);
            this.tabPageElements.Controls.Add(this.lblElementTypeValue);
            this.tabPageElements.Controls.Add(this.lblElementType);
            this.tabPageElements.Controls.Add(this.cboElements);
            this.tabPageElements.Controls.Add(this.lblElement);
            resources.ApplyResources(this.tabPageElements, "tabPageElements");
            this.tabPageElements.Name = "tabPageElements";
            this.tabPageElements.UseVisualStyleBackColor = true;
            // 
            // lblElementProfile
            // 
            resources.ApplyResources(this.lblElementProfile, "lblElementProfile");
            this.lblElementProfile.Name = "lblElementProfile";
            // 
            // cboElementProfile
            // 
            this.cboElementProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboElementProfile.FormattingEnabled = true;
            resources.ApplyResources(this.cboElementProfile, "cboElementProfile");
            this.cboElementProfile.Name = "cboElementProfile";
            this.cboElementProfile.SelectedIndexChanged += new System.EventHandler(this.cboElementProfile_SelectedIndexChanged);
            // 
            // lblElementTypeValue
            // 
            resources.ApplyResources(this.lblElementTypeValue, "lblElementTypeValue");
            this.lblElementTypeValue.Name = "lblElementTypeValue";
            // 
            // lblElementType
            // 
            resources.ApplyResources(this.lblElementType, "lblElementType");
            this.lblElementType.Name = "lblElementType";
            // 
            // cboElements
            // 
            this.cboElements.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboElements.FormattingEnabled = true;
            resources.ApplyResources(this.cboElements, "cboElements");
            this.cboElements.Name = "cboElements";
            this.cboElements.SelectedIndexChanged += new System.EventHandler(this.cboElements_SelectedIndexChanged);
            // 
            // lblElement
            // 
            resources.ApplyResources(this.lblElement, "lblElement");
            this.lblElement.Name = "lblElement";
            // 
            // tabPageParameters
            // 
            this.tabPageParameters.BackColor = System.Drawing.Color.Transparent;
            this.tabPageParameters.Controls.Add(this.txtParameterName);
            this.tabPageParameters.Controls.Add(this.lblParameterName);
            this.tabPageParameters.Controls.Add(this.lblParameterTypeValue);
            this.tabPageParameters.Controls.Add(this.lblParameterType);
            this.tabPageParameters.Controls.Add(this.cboParameter);
            this.tabPageParameters.Controls.Add(this.lblParameter);
            this.tabPageParameters.Controls.Add(this.lblParameterLength);
            this.tabPageParameters.Controls.Add(this.numParameterDistance);
            this.tabPageParameters.Controls.Add(this.numParameterLength);
            this.tabPageParameters.Controls.Add(this.lblParameterDistance);
            resources.ApplyResources(this.tabPageParameters, "tabPageParameters");
            this.tabPageParameters.Name = "tabPageParameters";
            this.tabPageParameters.UseVisualStyleBackColor = true;
            // 
            // txtParameterName
            // 
            resources.ApplyResources(this.txtParameterName, "txtParameterName");
            this.txtParameterName.Name = "txtParameterName";
            this.txtParameterName.TextChanged += new System.EventHandler(this.txtParameterName_TextChanged);
            // 
            // lblParameterName
            // 
            resources.ApplyResources(this.lblParameterName, "lblParameterName");
            this.lblParameterName.Name = "lblParameterName";
            // 
            // lblParameterTypeValue
            // 
            resources.ApplyResources(this.lblParameterTypeValue, "lblParameterTypeValue");
            this.lblParameterTypeValue.Name = "lblParameterTypeValue";
            // 
            // lblParameterType
            // 
            resources.ApplyResources(this.lblParameterType, "lblParameterType");
            this.lblParameterType.Name = "lblParameterType";
            // 
            // cboParameter
            // 
            this.cboParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboParameter.FormattingEnabled = true;
            resources.ApplyResources(this.cboParameter, "cboParameter");
            this.cboParameter.Name = "cboParameter";
            this.cboParameter.SelectedIndexChanged += new System.EventHandler(this.cboParameter_SelectedIndexChanged);
            this.cboParameter.Leave += new System.EventHandler(this.cboParameter_Leave);
            this.cboParameter.Enter += new System.EventHandler(this.cboParameter_Enter);
            // 
            // lblParameter
            // 
            resources.ApplyResources(this.lblParameter, "lblParameter");
            this.lblParameter.Name = "lblParameter";
            // 
            // lblParameterLength
            // 
            resources.ApplyResources(this.lblParameterLength, "lblParameterLength");
            this.lblParameterLength.Name = "lblParameterLength";
            // 
            // numParameterDistance
            // 
            this.numParameterDistance.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numParameterDistance, "numParameterDistance");
            this.numParameterDistance.MaxValue = 10D;
            this.numParameterDistance.MinValue = -10D;
            this.numParameterDistance.Name = "numParameterDistance";
            this.numParameterDistance.Value = 1D;
            this.numParameterDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numParameterDistance.ValueChanged += new System.EventHandler(this.numParameterDistance_ValueChanged);
            // 
            // numParameterLength
            // 
            this.numParameterLength.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numParameterLength, "numParameterLength");
            this.numParameterLength.MaxValue = 10D;
            this.numParameterLength.MinValue = -10D;
            this.numParameterLength.Name = "numParameterLength";
            this.numParameterLength.Value = 1D;
            this.numParameterLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numParameterLength.ValueChanged += new System.EventHandler(this.numParameterLength_ValueChanged);
            // 
            // lblParameterDistance
            // 
            resources.ApplyResources(this.lblParameterDistance, "lblParameterDistance");
            this.lblParameterDistance.Name = "lblParameterDistance";
            // 
            // tabPageProfiles
            // 
            this.tabPageProfiles.Controls.Add(this.cboMatOutside);
            this.tabPageProfiles.Controls.Add(this.cboMatInside);
            this.tabPageProfiles.Controls.Add(this.lblMatOutside);
            this.tabPageProfiles.Controls.Add(this.lblMatInside);
            this.tabPageProfiles.Controls.Add(this.txtProfileName);
            this.tabPageProfiles.Controls.Add(this.lblProfileName);
            this.tabPageProfiles.Controls.Add(this.cboProfile);
            this.tabPageProfiles.Controls.Add(this.lblProfile);
            this.tabPageProfiles.Controls.Add(this.lblProfileWidth);
            this.tabPageProfiles.Controls.Add(this.numProfileDepth);
            this.tabPageProfiles.Controls.Add(this.numProfileWidth);
            this.tabPageProfiles.Controls.Add(this.lblProfileDepth);
            resources.ApplyResources(this.tabPageProfiles, "tabPageProfiles");
            this.tabPageProfiles.Name = "tabPageProfiles";
            this.tabPageProfiles.UseVisualStyleBackColor = true;
            // 
            // cboMatOutside
            // 
            this.cboMatOutside.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMatOutside.FormattingEnabled = true;
            resources.ApplyResources(this.cboMatOutside, "cboMatOutside");
            this.cboMatOutside.Name = "cboMatOutside";
            this.cboMatOutside.SelectedIndexChanged += new System.EventHandler(this.cboMatOutside_SelectedIndexChanged);
            // 
            // cboMatInside
            // 
            this.cboMatInside.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMatInside.FormattingEnabled = true;
            resources.ApplyResources(this.cboMatInside, "cboMatInside");
            this.cboMatInside.Name = "cboMatInside";
            this.cboMatInside.SelectedIndexChanged += new System.EventHandler(this.cboMatInside_SelectedIndexChanged);
            // 
            // lblMatOutside
            // 
            resources.ApplyResources(this.lblMatOutside, "lblMatOutside");
            this.lblMatOutside.Name = "lblMatOutside";
            // 
            // lblMatInside
            // 
            resources.ApplyResources(this.lblMatInside, "lblMatInside");
            this.lblMatInside.Name = "lblMatInside";
            // 
            // txtProfileName
            // 
            resources.ApplyResources(this.txtProfileName, "txtProfileName");
            this.txtProfileName.Name = "txtProfileName";
            this.txtProfileName.TextChanged += new System.EventHandler(this.txtProfileName_TextChanged);
            // 
            // lblProfileName
            // 
            resources.ApplyResources(this.lblProfileName, "lblProfileName");
            this.lblProfileName.Name = "lblProfileName";
            // 
            // cboProfile
            // 
            this.cboProfile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProfile.FormattingEnabled = true;
            resources.ApplyResources(this.cboProfile, "cboProfile");
            this.cboProfile.Name = "cboProfile";
            this.cboProfile.SelectedIndexChanged += new System.EventHandler(this.cboProfile_SelectedIndexChanged);
            // 
            // lblProfile
            // 
            resources.ApplyResources(this.lblProfile, "lblProfile");
            this.lblProfile.Name = "lblProfile";
            // 
            // lblProfileWidth
            // 
            resources.ApplyResources(this.lblProfileWidth, "lblProfileWidth");
            this.lblProfileWidth.Name = "lblProfileWidth";
            // 
            // numProfileDepth
            // 
            this.numProfileDepth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numProfileDepth, "numProfileDepth");
            this.numProfileDepth.MaxValue = 1D;
            this.numProfileDepth.MinValue = 0.001D;
            this.numProfileDepth.Name = "numProfileDepth";
            this.numProfileDepth.Value = 1D;
            this.numProfileDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numProfileDepth.ValueChanged += new System.EventHandler(this.numProfileDepth_ValueChanged);
            // 
            // numProfileWidth
            // 
            this.numProfileWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numProfileWidth, "numProfileWidth");
            this.numProfileWidth.MaxValue = 1D;
            this.numProfileWidth.MinValue = 0.001D;
            this.numProfileWidth.Name = "numProfileWidth";
            this.numProfileWidth.Value = 1D;
            this.numProfileWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numProfileWidth.ValueChanged += new System.EventHandler(this.numProfileWidth_ValueChanged);
            // 
            // lblProfileDepth
            // 
            resources.ApplyResources(this.lblProfileDepth, "lblProfileDepth");
            this.lblProfileDepth.Name = "lblProfileDepth";
            // 
            // tabPageMaterials
            // 
            this.tabPageMaterials.Controls.Add(this.textureTransformSelector);
            this.tabPageMaterials.Controls.Add(this.aecMaterialSelector);
            this.tabPageMaterials.Controls.Add(this.btnDelMaterial);
            this.tabPageMaterials.Controls.Add(this.btnNewMaterial);
            this.tabPageMaterials.Controls.Add(this.cboMaterial);
            this.tabPageMaterials.Controls.Add(this.lblMaterial);
            resources.ApplyResources(this.tabPageMaterials, "tabPageMaterials");
            this.tabPageMaterials.Name = "tabPageMaterials";
            this.tabPageMaterials.UseVisualStyleBackColor = true;
            // 
            // textureTransformSelector
            // 
            resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
            this.textureTransformSelector.Name = "textureTransformSelector";
            this.textureTransformSelector.TextureTransform = null;
            this.textureTransformSelector.TextureTransformed += new System.EventHandler(this.textureTransformSelector_TextureTransformed);
            // 
            // aecMaterialSelector
            // 
            resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
            this.aecMaterialSelector.Name = "aecMaterialSelector";
            this.aecMaterialSelector.MaterialChanged += new System.EventHandler(this.aecMaterialSelector_MaterialChanged);
            // 
            // btnDelMaterial
            // 
            resources.ApplyResources(this.btnDelMaterial, "btnDelMaterial");
            this.btnDelMaterial.Name = "btnDelMaterial";
            this.btnDelMaterial.UseVisualStyleBackColor = true;
            this.btnDelMaterial.Click += new System.EventHandler(this.btnDelMaterial_Click);
            // 
            // btnNewMaterial
            // 
            resources.ApplyResources(this.btnNewMaterial, "btnNewMaterial");
            this.btnNewMaterial.Name = "btnNewMaterial";
            this.btnNewMaterial.UseVisualStyleBackColor = true;
            this.btnNewMaterial.Click += new System.EventHandler(this.btnNewMaterial_Click);
            // 
            // cboMaterial
            // 
            this.cboMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMaterial.FormattingEnabled = true;
            resources.ApplyResources(this.cboMaterial, "cboMaterial");
            this.cboMaterial.Name = "cboMaterial";
            this.cboMaterial.SelectedIndexChanged += new System.EventHandler(this.cboMaterial_SelectedIndexChanged);
            // 
            // lblMaterial
            // 
            resources.ApplyResources(this.lblMaterial, "lblMaterial");
            this.lblMaterial.Name = "lblMaterial";
            // 
            // picCasement
            // 
            this.picCasement.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.picCasement, "picCasement");
            this.picCasement.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picCasement.Name = "picCasement";
            this.picCasement.TabStop = false;
            // 
            // sketchConstruction
            // 
            resources.ApplyResources(this.sketchConstruction, "sketchConstruction");
            this.sketchConstruction.BackColor = System.Drawing.Color.White;
            this.sketchConstruction.DecimalPlaces = 3;
            this.sketchConstruction.Name = "sketchConstruction";
            this.sketchConstruction.VirtualSize = new System.Drawing.Size(261, 261);
            // 
            // optShowSketch
            // 
            resources.ApplyResources(this.optShowSketch, "optShowSketch");
            this.optShowSketch.Checked = true;
            this.optShowSketch.Name = "optShowSketch";
            this.optShowSketch.TabStop = true;
            this.optShowSketch.UseVisualStyleBackColor = true;
            this.optShowSketch.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // optShowImage
            // 
            resources.ApplyResources(this.optShowImage, "optShowImage");
            this.optShowImage.Name = "optShowImage";
            this.optShowImage.UseVisualStyleBackColor = true;
            // 
            // toolTip
            // 
            this.toolTip.AutomaticDelay = 100;
            this.toolTip.IsBalloon = true;
            this.toolTip.ShowAlways = true;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
            this.toolTip.ToolTipTitle = "Achtung!";
            // 
            // ConstructionControl
            // 
            this.Controls.Add(this.optShowImage);
            this.Controls.Add(this.optShowSketch);
            this.Controls.Add(this.sketchConstruction);
            this.Controls.Add(this.picCasement);
            this.Controls.Add(this.tabControl);
            this.Name = "ConstructionControl";
            resources.ApplyResources(this, "$this");
            this.tabControl.ResumeLayout(false);
            this.tabPageCasements.ResumeLayout(false);
            this.tabPageCasements.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOverlap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDepthOffset)).EndInit();
            this.tabPageElements.ResumeLayout(false);
            this.tabPageElements.PerformLayout();
            this.tabPageParameters.ResumeLayout(false);
            this.tabPageParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numParameterDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numParameterLength)).EndInit();
            this.tabPageProfiles.ResumeLayout(false);
            this.tabPageProfiles.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numProfileDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numProfileWidth)).EndInit();
            this.tabPageMaterials.ResumeLayout(false);
            this.tabPageMaterials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCasement)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

}
