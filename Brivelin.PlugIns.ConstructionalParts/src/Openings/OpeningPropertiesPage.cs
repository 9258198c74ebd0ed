/*
 * Edits the mitre and rabbet settings of an opening's properties: two mitre checkboxes, a
 * three-way rabbet type choice, a depth and four edge sizes. Construction can build the widgets at
 * once or defer them to PostInitialize; the rabbet sketch images are loaded in the constructor on
 * both paths. UpdateDialogData copies values in one direction between the widgets and the
 * BaseOpeningProperties in Data. EnableWidgets then disables the controls the properties forbid
 * and shows the sketch for the selected rabbet type. Widget edits pass through OnAnyValueChanged,
 * which raises OpeningPropertiesChanged only when no dialog update is running.
 */
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Sketches;
using Brivelin.PrilaZo;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    /// <summary>
    ///     Displays the parameters which are specific to <see cref="Opening" />s.
    /// </summary>
    public class OpeningPropertiesPage : CyUserDialogPage
    {
        /// <summary>
        /// One sketch per rabbet type. Slots are filled by casting RabbetType to int and read back
        /// by the option set's CheckedIndex, so enum order, option order and array slots must line
        /// up.
        /// </summary>
        private readonly Image[] rabbetLayoutImages;
        private UltraGroupBox grpRabbet;
        private UltraGroupBox grpMitre;
        private UltraCheckEditor chkMitreLeftAllowed;
        private UltraCheckEditor chkMitreRightAllowed;
        /// <summary>
        /// Its items carry data values 0, 1 and 2, and its CheckedIndex is cast straight to
        /// RabbetType.
        /// </summary>
        private UltraOptionSet optRabbetType;
        private Label lblRabbetRight;
        private NumericEditor numRabbetRight;
        private NumericEditor numRabbetTop;
        private NumericEditor numRabbetLeft;
        /// <summary>
        /// Depth stays enabled for every rabbet type, unlike the four edge editors.
        /// </summary>
        private NumericEditor numRabbetDepth;
        private Label lblRabbetTop;
        private Label lblRabbetLeft;
        private Label lblRabbetDepth;
        private NumericEditor numRabbetBottom;
        private Label lblRabbetBottom;
        private SketchStatic sketchRabbet;

        /// <summary>
        ///     Initializes a new instance of the <see cref="OpeningPropertiesPage" /> class.
        /// </summary>
        public OpeningPropertiesPage()
            : this(false)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="OpeningPropertiesPage" /> class.
        /// </summary>
        /// <param name="preInitialize">
        ///     If set to <c>true</c> only initializes parts of the control but not
        ///     everything and parts are deliberately initialized by calling <see cref="PostInitialize" />. This is necessary in
        ///     order to allow for example the <see cref="CyUserDialog" /> to try to resolve resource
        ///     images before they actually have become available.
        /// </param>
        public OpeningPropertiesPage(bool preInitialize)
        {
            // With preInitialize true the widgets are built only later, by PostInitialize.
            if (preInitialize)
            {
                preInitialized = true;

                var resources = new System.Resources.ResourceManager(typeof (OpeningPropertiesPage));
                preInitSize = (Size) resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
            }
            else
                Initialize();

            // Loaded outside the branch because the field is readonly and EnableWidgets needs the
            // images on both construction paths.
            rabbetLayoutImages = new Image[3];
            rabbetLayoutImages[(int) RabbetType.Blind] = ResourceHelper.LoadBitmap("imgRabbetNone");
            rabbetLayoutImages[(int) RabbetType.Throughout] = ResourceHelper.LoadBitmap("imgRabbetInside");
            rabbetLayoutImages[(int) RabbetType.Full] = ResourceHelper.LoadBitmap("imgRabbetOutside");
        }

        /// <summary>
        ///     Deliberately initializes the items which were prevented from beeing initialized when calling the
        ///     <see cref="CyUserDialogPage(bool)" />-constructur with <c>true</c> as the parameter <c>preInitialize</c>.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            Initialize();
        }

        /// <summary>
        ///     Updates the data to be displayed and/or updates the dialog items due to user modifications.
        /// </summary>
        /// <param name="updateDialogData">
        ///     If set to <c>true</c> updates the <see cref="UserDialog.Data" /> from the user's changes
        ///     in the dialog items, otherwise updates the dialog items from the <see cref="UserDialog.Data" />.
        /// </param>
        /// <returns>Specifies which dialog items were updated and/or <see cref="UpdateDialogDataResult.Exception" />.</returns>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Blocks nested calls that come from the widget assignments below raising their change
            // events.
            if (updatingDialogData)
                return UpdateDialogDataResult.None;

            // Accepts BaseOpeningProperties or any subtype; anything else yields Exception and no
            // widget is changed.
            var properties = Data as BaseOpeningProperties;
            if (properties == null)
                return UpdateDialogDataResult.Exception;

            updatingDialogData = true;

            UpdateDialogDataResult result;
            if (updateDialogData)
            {
                properties.MitreLeftAllowed = chkMitreLeftAllowed.Checked;
                properties.MitreRightAllowed = chkMitreRightAllowed.Checked;
                // The selected position maps straight to the enum; for example, CheckedIndex 2
                // stores the RabbetType whose value is 2.
                properties.RabbetType = (RabbetType) optRabbetType.CheckedIndex;
                properties.RabbetDepth = numRabbetDepth.Value;
                properties.RabbetLeft = numRabbetLeft.Value;
                properties.RabbetTop = numRabbetTop.Value;
                properties.RabbetRight = numRabbetRight.Value;
                properties.RabbetBottom = numRabbetBottom.Value;

                result = UpdateDialogDataResult.DataUpdated;
            }
            else
            {
                chkMitreLeftAllowed.Checked = properties.MitreLeftAllowed;
                chkMitreRightAllowed.Checked = properties.MitreRightAllowed;
                // These assignments raise events into OnAnyValueChanged, which holds back
                // OpeningPropertiesChanged while the flag is set.
                optRabbetType.CheckedIndex = (int) properties.RabbetType;
                numRabbetDepth.Value = properties.RabbetDepth;
                numRabbetLeft.Value = properties.RabbetLeft;
                numRabbetTop.Value = properties.RabbetTop;
                numRabbetRight.Value = properties.RabbetRight;
                numRabbetBottom.Value = properties.RabbetBottom;

                result = UpdateDialogDataResult.DialogUpdated;
            }

            // Runs in both directions with the properties just read or written.
            EnableWidgets(properties);

            updatingDialogData = false;
            return result;
        }

        #region EventHandlers

        /// <summary>
        ///     Occurs when the state of current selection of the widgets has been changed.
        ///     If this event would actually be raised the values of the <see cref="Opening" />-instance
        ///     may contain values which are not correct anymore.
        /// </summary>
        public event EventHandler OpeningPropertiesChanged;

        /// <summary>
        ///     Called by child widgets if any value has been changed.
        /// </summary>
        /// <param name="sender"><see cref="object" /></param>
        /// <param name="e"><see cref="EventArgs" /></param>
        public void OnAnyValueChanged(object sender, EventArgs e)
        {
            // First check ourselves
            OnNonVisualParamChanged(this, e);

            // Now let the Openings check themselves
            // ...but only if we are not updating the dialog data!
            if ((false == updatingDialogData) && (OpeningPropertiesChanged != null))
                OpeningPropertiesChanged(sender, e);
        }

        #endregion

        #region Internals

        /// <summary>
        /// Handlers are attached only after InitializeComponent has set the start values, so those
        /// values raise nothing.
        /// </summary>
        private void Initialize()
        {
            InitializeComponent();
            chkMitreRightAllowed.CheckedChanged += OnAnyValueChanged;
            chkMitreLeftAllowed.CheckedChanged += OnAnyValueChanged;
            optRabbetType.ValueChanged += OnAnyValueChanged;
            numRabbetBottom.ValueChanged += OnAnyValueChanged;
            numRabbetRight.ValueChanged += OnAnyValueChanged;
            numRabbetTop.ValueChanged += OnAnyValueChanged;
            numRabbetLeft.ValueChanged += OnAnyValueChanged;
            numRabbetDepth.ValueChanged += OnAnyValueChanged;
        }

        private void EnableWidgets(BaseOpeningProperties properties)
        {
            // Both mitre boxes follow the single MitreDisabled flag.
            chkMitreLeftAllowed.Enabled = !properties.MitreDisabled;
            chkMitreRightAllowed.Enabled = !properties.MitreDisabled;

            optRabbetType.Enabled = !properties.RabbetDisabled;
            numRabbetDepth.Enabled = true;
            // A Blind rabbet disables all four edge editors; the other two types enable them.
            numRabbetLeft.Enabled = (properties.RabbetType != RabbetType.Blind);
            numRabbetTop.Enabled = (properties.RabbetType != RabbetType.Blind);
            numRabbetRight.Enabled = (properties.RabbetType != RabbetType.Blind);
            numRabbetBottom.Enabled = (properties.RabbetType != RabbetType.Blind);

            // The image follows the option set, which after either copy direction holds the same
            // type as properties.RabbetType.
            sketchRabbet.Image = rabbetLayoutImages[optRabbetType.CheckedIndex];
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Initializes the widgets this property page uses.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof (OpeningPropertiesPage));
            var valueListItem1 = new ValueListItem();
            var valueListItem2 = new ValueListItem();
            var valueListItem3 = new ValueListItem();
            grpRabbet = new UltraGroupBox();
            lblRabbetBottom = new Label();
            numRabbetBottom = new NumericEditor();
            optRabbetType = new UltraOptionSet();
            lblRabbetRight = new Label();
            numRabbetRight = new NumericEditor();
            numRabbetTop = new NumericEditor();
            numRabbetLeft = new NumericEditor();
            numRabbetDepth = new NumericEditor();
            lblRabbetTop = new Label();
            lblRabbetLeft = new Label();
            lblRabbetDepth = new Label();
            sketchRabbet = new SketchStatic();
            grpMitre = new UltraGroupBox();
            chkMitreRightAllowed = new UltraCheckEditor();
            chkMitreLeftAllowed = new UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize) (grpRabbet)).BeginInit();
            grpRabbet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (numRabbetBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (optRabbetType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (numRabbetRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (numRabbetTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (numRabbetLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (numRabbetDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (sketchRabbet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (grpMitre)).BeginInit();
            grpMitre.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this)).BeginInit();
            SuspendLayout();
            // 
            // grpRabbet
            // 
            grpRabbet.Controls.Add(lblRabbetBottom);
            grpRabbet.Controls.Add(numRabbetBottom);
            grpRabbet.Controls.Add(optRabbetType);
            grpRabbet.Controls.Add(lblRabbetRight);
            grpRabbet.Controls.Add(numRabbetRight);
            grpRabbet.Controls.Add(numRabbetTop);
            grpRabbet.Controls.Add(numRabbetLeft);
            grpRabbet.Controls.Add(numRabbetDepth);
            grpRabbet.Controls.Add(lblRabbetTop);
            grpRabbet.Controls.Add(lblRabbetLeft);
            grpRabbet.Controls.Add(lblRabbetDepth);
            resources.ApplyResources(grpRabbet, "grpRabbet");
            grpRabbet.Name = "grpRabbet";
            // 
            // lblRabbetBottom
            // 
            resources.ApplyResources(lblRabbetBottom, "lblRabbetBottom");
            lblRabbetBottom.Name = "lblRabbetBottom";
            // 
            // numRabbetBottom
            // 
            numRabbetBottom.BackColor = Color.Transparent;
            numRabbetBottom.LabelWidth = 24;
            resources.ApplyResources(numRabbetBottom, "numRabbetBottom");
            numRabbetBottom.MaxValue = 1D;
            numRabbetBottom.Name = "numRabbetBottom";
            numRabbetBottom.Value = 1D;
            numRabbetBottom.ValueType = NumericValueType.Length;
            // 
            // optRabbetType
            // 
            optRabbetType.BackColor = Color.Transparent;
            optRabbetType.BackColorInternal = Color.Transparent;
            optRabbetType.BorderStyle = UIElementBorderStyle.Solid;
            valueListItem1.DataValue = 0;
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = 1;
            resources.ApplyResources(valueListItem2, "valueListItem2");
            valueListItem3.DataValue = 2;
            resources.ApplyResources(valueListItem3, "valueListItem3");
            optRabbetType.Items.AddRange(new[]
            {valueListItem1, valueListItem2, valueListItem3});
            optRabbetType.ItemSpacingVertical = 2;
            resources.ApplyResources(optRabbetType, "optRabbetType");
            optRabbetType.Name = "optRabbetType";
            optRabbetType.TextIndentation = 2;
            // 
            // lblRabbetRight
            // 
            resources.ApplyResources(lblRabbetRight, "lblRabbetRight");
            lblRabbetRight.Name = "lblRabbetRight";
            // 
            // numRabbetRight
            // 
            numRabbetRight.BackColor = Color.Transparent;
            numRabbetRight.LabelWidth = 24;
            resources.ApplyResources(numRabbetRight, "numRabbetRight");
            numRabbetRight.MaxValue = 1D;
            numRabbetRight.Name = "numRabbetRight";
            numRabbetRight.Value = 1D;
            numRabbetRight.ValueType = NumericValueType.Length;
            // 
            // numRabbetTop
            // 
            numRabbetTop.BackColor = Color.Transparent;
            numRabbetTop.LabelWidth = 24;
            resources.ApplyResources(numRabbetTop, "numRabbetTop");
            numRabbetTop.MaxValue = 1D;
            numRabbetTop.Name = "numRabbetTop";
            numRabbetTop.Value = 1D;
            numRabbetTop.ValueType = NumericValueType.Length;
            // 
            // numRabbetLeft
            // 
            numRabbetLeft.BackColor = Color.Transparent;
            numRabbetLeft.LabelWidth = 24;
            resources.ApplyResources(numRabbetLeft, "numRabbetLeft");
            numRabbetLeft.MaxValue = 1D;
            numRabbetLeft.Name = "numRabbetLeft";
            numRabbetLeft.Value = 1D;
            numRabbetLeft.ValueType = NumericValueType.Length;
            // 
            // numRabbetDepth
            // 
            numRabbetDepth.BackColor = Color.Transparent;
            numRabbetDepth.LabelWidth = 24;
            resources.ApplyResources(numRabbetDepth, "numRabbetDepth");
            numRabbetDepth.MaxValue = 1D;
            numRabbetDepth.MinValue = -1D;
            numRabbetDepth.Name = "numRabbetDepth";
            numRabbetDepth.Value = 1D;
            numRabbetDepth.ValueType = NumericValueType.Length;
            // 
            // lblRabbetTop
            // 
            resources.ApplyResources(lblRabbetTop, "lblRabbetTop");
            lblRabbetTop.Name = "lblRabbetTop";
            // 
            // lblRabbetLeft
            // 
            resources.ApplyResources(lblRabbetLeft, "lblRabbetLeft");
            lblRabbetLeft.Name = "lblRabbetLeft";
            // 
            // lblRabbetDepth
            // 
            resources.ApplyResources(lblRabbetDepth, "lblRabbetDepth");
            lblRabbetDepth.Name = "lblRabbetDepth";
            // 
            // sketchRabbet
            // 
            sketchRabbet.BackColor = Color.White;
            sketchRabbet.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(sketchRabbet, "sketchRabbet");
            sketchRabbet.Name = "sketchRabbet";
            sketchRabbet.TabStop = false;
            // 
            // grpMitre
            // 
            grpMitre.Controls.Add(chkMitreRightAllowed);
            grpMitre.Controls.Add(chkMitreLeftAllowed);
            resources.ApplyResources(grpMitre, "grpMitre");
            grpMitre.Name = "grpMitre";
            // 
            // chkMitreRightAllowed
            // 
            resources.ApplyResources(chkMitreRightAllowed, "chkMitreRightAllowed");
            chkMitreRightAllowed.Name = "chkMitreRightAllowed";
            // 
            // chkMitreLeftAllowed
            // 
            resources.ApplyResources(chkMitreLeftAllowed, "chkMitreLeftAllowed");
            chkMitreLeftAllowed.Name = "chkMitreLeftAllowed";
            // 
            // OpeningPropertiesPage
            // 
            Controls.Add(grpMitre);
            Controls.Add(grpRabbet);
            Controls.Add(sketchRabbet);
            Name = "OpeningPropertiesPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize) (grpRabbet)).EndInit();
            grpRabbet.ResumeLayout(false);
            grpRabbet.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (numRabbetBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (optRabbetType)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (numRabbetRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (numRabbetTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (numRabbetLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (numRabbetDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (sketchRabbet)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (grpMitre)).EndInit();
            grpMitre.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
