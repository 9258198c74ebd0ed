/*
 * Edits a measure's MeasureProperties, taken from the page's Data, through combo boxes and check
 * boxes. OnInitDialogPage fills the text selector and the unit list, and for the two height types
 * it swaps the margin-style choices for one fixed entry. UpdateDialogData copies values one way or
 * the other depending on its flag, and the shared updatingDialogData field makes any nested call
 * return at once while controls or properties are being set. After each transfer, OnUIEnableState
 * enables or disables controls from the result. A pair of static methods maps margin style plus
 * the fill flag to one combo position and back.
 */
namespace Brivelin.CyCore.Measurement
{
    public class MeasurePropertyPage : global::Brivelin.CyGUI.Base.CyUserDialogPage
    {
        public MeasurePropertyPage()
        {
            InitializeComponent();

            // Each field hands its edit to the dimension's properties, so the dialog's OK applies
            // what was changed on the page.
            System.EventHandler changed = new System.EventHandler(OnNonVisualParamChanged);
            // The handlers are attached only after InitializeComponent, so building the controls
            // and their item lists runs without them.
            this.cboMarginStyle.SelectedIndexChanged += changed;
            this.cboTextPos.SelectedIndexChanged += changed;
            this.cboDecimalPlaces.SelectedIndexChanged += changed;
            this.cboMeasureUnit.SelectedIndexChanged += changed;
            this.chkSuperscript.CheckedChanged += changed;
            this.chkRound05.CheckedChanged += changed;
            this.chkDIN1356.CheckedChanged += changed;
            this.chkShowUnit.CheckedChanged += changed;
            this.chkUseGlobalUnit.CheckedChanged += changed;
        }

        /// <summary>
        /// Images 0 to 4 have no keys and are used by number: cboTextPos uses 0 to 2, and
        /// ArrangeMarkerLayout uses whatever index it is given. Images 5 to 10 are keyed by name
        /// for the margin-style items.
        /// </summary>
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.GroupBox grpTextProperties;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboMarginStyle;
        private Brivelin.CyGUI.Controls.TextDataSelector textDataSelector;
        private System.Windows.Forms.GroupBox grpNumberRepresentation;
        private System.Windows.Forms.ComboBox cboDecimalPlaces;
        private System.Windows.Forms.Label lblDecimalPlaces;
        private System.Windows.Forms.CheckBox chkSuperscript;
        private System.Windows.Forms.CheckBox chkRound05;
        private System.Windows.Forms.CheckBox chkDIN1356;
        private System.Windows.Forms.ComboBox cboMeasureUnit;
        private System.Windows.Forms.GroupBox grpMeasureUnit;
        private System.Windows.Forms.CheckBox chkShowUnit;
        private System.Windows.Forms.CheckBox chkUseGlobalUnit;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor cboTextPos;
        private System.Windows.Forms.Label lblBehaviour;
        /// <summary>
        /// Owns imageList, which was created with this container, so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// If Data is not a MeasureProperties, the method returns before calling the base, so
        /// nothing on the page is filled.
        /// </summary>
        protected override void OnInitDialogPage(object sender, Brivelin.CyGUI.Base.CyInitDialogEventArgs e)
        {
            MeasureProperties properties = this.Data as MeasureProperties;
            if (properties == null)
            {
                return;
            }
            this.textDataSelector.TextData = properties.TextProps.TextData;
            // Set while the unit list and the height layout change selections, so a nested
            // UpdateDialogData returns Success without copying anything.
            updatingDialogData = true;
            if (properties.MeasureType == MeasureType.Height1)
            {
                ArrangeMarkerLayout(ResourceHelper.GetString("strMeasureHeight1"), 3);
            }
            else
            {
                if (properties.MeasureType == MeasureType.Height2)
                {
                    ArrangeMarkerLayout(ResourceHelper.GetString("strMeasureHeight2"), 4);
                }
            }
            Brivelin.PrilaZo.Unit unit = Application.Settings.Unit.Units[1];
            if (unit != null)
            {
                foreach (Brivelin.PrilaZo.UnitDescription description in unit.Descriptions)
                {
                    cboMeasureUnit.Items.Add(description.LocalizedName);
                }
                // The stored MeasureUnit is used directly as a position in the list. It must be
                // below the number of descriptions, or the ComboBox setter throws
                // ArgumentOutOfRangeException.
                cboMeasureUnit.SelectedIndex = (int) properties.MeasureUnit;
            }
            updatingDialogData = false;
            base.OnInitDialogPage(sender, e);
        }
        /// <summary>
        /// With false, properties are copied to the controls and the result is Dialog. With true,
        /// controls are copied to properties and the result is Data. It returns Error when Data is
        /// not a MeasureProperties, and Success when re-entered.
        /// </summary>
        protected override Brivelin.CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData)
            {
                return Brivelin.CyGUI.Base.UpdateDialogDataResult.Success;
            }
            MeasureProperties properties = this.Data as MeasureProperties;
            if (properties == null)
            {
                return Brivelin.CyGUI.Base.UpdateDialogDataResult.Error;
            }
            updatingDialogData = true;
            Brivelin.CyGUI.Base.UpdateDialogDataResult result;
            try
            {
                if (!updateDialogData)
                {
                    // daten->Dialog
                    this.cboMarginStyle.SelectedIndex = GetMarginStyleIndex(properties);
                    this.cboTextPos.SelectedIndex = (int) properties.TextBehavior;
                    // The list holds three entries, so DecimalPlaces 1 to 3 maps to positions 0 to
                    // 2. For example, 2 decimal places selects position 1, and Dialog to data adds
                    // the 1 back.
                    this.cboDecimalPlaces.SelectedIndex = properties.DecimalPlaces - 1;
                    this.chkSuperscript.Checked = properties.SuperscriptLastPlace;
                    this.chkRound05.Checked = properties.RoundLastPlace05;
                    this.chkDIN1356.Checked = properties.ConformDIN1356;
                    this.chkShowUnit.Checked = properties.ShowMeasureUnit;
                    this.chkUseGlobalUnit.Checked = properties.UseGlobalUnit;
                    result = Brivelin.CyGUI.Base.UpdateDialogDataResult.Dialog;
                }
                else
                {
                    // Dialog->daten
                    ApplyMarginStyleIndex(properties, this.cboMarginStyle.SelectedIndex);
                    // The position in cboTextPos is cast straight to TextBehavior, so the order of
                    // its three items must match the enum values.
                    properties.TextBehavior = (TextBehavior) this.cboTextPos.SelectedIndex;
                    properties.DecimalPlaces = this.cboDecimalPlaces.SelectedIndex + 1;
                    properties.SuperscriptLastPlace = this.chkSuperscript.Checked;
                    properties.RoundLastPlace05 = this.chkRound05.Checked;
                    properties.ConformDIN1356 = this.chkDIN1356.Checked;
                    Brivelin.PrilaZo.Unit unit = Application.Settings.Unit.Units[1];
                    if (unit != null)
                    {
                        // The selected position indexes unit.Descriptions, and that description's
                        // ID is stored as a byte.
                        properties.MeasureUnit = (byte)unit.Descriptions[this.cboMeasureUnit.SelectedIndex].ID;
                    }
                    properties.ShowMeasureUnit = this.chkShowUnit.Checked;
                    properties.UseGlobalUnit = this.chkUseGlobalUnit.Checked;
                    result = Brivelin.CyGUI.Base.UpdateDialogDataResult.Data;
                }
            }
            finally
            {
                // Resetting in finally means a throwing setter cannot leave the flag on. If it
                // stayed on, every later transfer would return Success and do nothing.
                updatingDialogData = false;
            }
            // Runs after the flag is cleared, in both directions, so the enabled state follows the
            // values just transferred.
            OnUIEnableState(properties);
            return result;
        }
        void OnUIEnableState(MeasureProperties properties)
        {
            if (properties == null)
            {
                return;
            }
            // A checked DIN 1356 box disables the whole number-representation group together with
            // its decimal-places and rounding controls.
            this.grpNumberRepresentation.Enabled = !properties.ConformDIN1356;
            this.lblDecimalPlaces.Enabled = !properties.ConformDIN1356;
            this.cboDecimalPlaces.Enabled = !properties.ConformDIN1356;
            this.chkRound05.Enabled = !properties.ConformDIN1356;
            this.chkSuperscript.Enabled = !properties.ConformDIN1356;
            // Reads the checkbox instead of properties, so the unit list follows the box as it
            // currently stands on the page.
            this.cboMeasureUnit.Enabled = !this.chkUseGlobalUnit.Checked;
        }
        /// <summary>
        /// Replaces the six margin-style entries with one entry that shows the given text and image
        /// index. It then locks both this combo and the text-position combo.
        /// </summary>
        void ArrangeMarkerLayout(string text, int imageIndex)
        {
            this.cboMarginStyle.Items.Clear();
            Infragistics.Win.ValueListItem item = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            item.Appearance = appearance;
            item.Appearance.Image = imageIndex;
            item.DisplayText = text;
            this.cboMarginStyle.Items.Add(item);
            this.cboMarginStyle.SelectedIndex = 0;
            this.cboMarginStyle.Enabled = false;
            this.cboTextPos.Enabled = false;
        }
        /// <summary>
        /// Maps the style and the fill flag to a position in the margin-style list. For example,
        /// Circle with FillMarginSymbol true gives 2. An unlisted style gives 0, and null
        /// properties give -1.
        /// </summary>
        static int GetMarginStyleIndex(MeasureProperties properties)
        {
            if (properties == null)
            {
                return -1;
            }
            switch (properties.MarginStyle)
            {
            case MarginStyle.Slash:
            // Slash
            return 0;
            case MarginStyle.Circle:
            if (properties.FillMarginSymbol)
            {
            // Gefüllter Kreis
            return 2;
            }
            else
            {
            // Kreis
            return 1;
            }
            case MarginStyle.Arrow:
            if (properties.FillMarginSymbol)
            {
            // Gefüllter Arrow
            return 5;
            }
            else
            {
            // Arrow
            return 3;
            }
            case MarginStyle.ArrowClosed:
            if (properties.FillMarginSymbol)
            {
            // Gefüllter Arrow
            return 5;
            }
            else
            {
            // Geschlossener Arrow
            return 4;
            }
            }
            return 0;
        }
        /// <summary>
        /// Inverse of GetMarginStyleIndex over positions 0 to 5. For example, 4 sets ArrowClosed
        /// with no fill. Any other index, such as -1 when nothing is selected, falls back to Slash
        /// with no fill.
        /// </summary>
        static void ApplyMarginStyleIndex(MeasureProperties properties, int index)
        {
            if (properties == null)
            {
                return;
            }
            switch (index)
            {
                case 0:
                // Slash
                properties.MarginStyle = MarginStyle.Slash;
                properties.FillMarginSymbol = false;
                break;
                case 1:
                // Kreis
                properties.MarginStyle = MarginStyle.Circle;
                properties.FillMarginSymbol = false;
                break;
                case 2:
                // Gefüllter Kreis
                properties.MarginStyle = MarginStyle.Circle;
                properties.FillMarginSymbol = true;
                break;
                case 3:
                // Arrow
                properties.MarginStyle = MarginStyle.Arrow;
                properties.FillMarginSymbol = false;
                break;
                case 4:
                // Geschlossener Arrow
                properties.MarginStyle = MarginStyle.ArrowClosed;
                properties.FillMarginSymbol = false;
                break;
                case 5:
                // Gefüllter Arrow
                properties.MarginStyle = MarginStyle.ArrowClosed;
                properties.FillMarginSymbol = true;
                break;
                default:
                properties.MarginStyle = MarginStyle.Slash;
                properties.FillMarginSymbol = false;
                break;
            }
        }
        /// <summary>
        /// Adds the margin-style items in the order Slash, Circle, CircleFilled, Arrow,
        /// ArrowClosed, ArrowFilled, which is the order that GetMarginStyleIndex and
        /// ApplyMarginStyleIndex depend on. Texts and layout come from the resources.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MeasurePropertyPage));
            Infragistics.Win.ValueListItem itemSlash = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearanceSlash = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem itemCircle = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearanceCircle = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem itemCircleFilled = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearanceCircleFilled = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem itemArrow = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearanceArrow = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem itemArrowClosed = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearanceArrowClosed = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem itemArrowFilled = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearanceArrowFilled = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem itemTextPos0 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearanceTextPos0 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem itemTextPos1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearanceTextPos1 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem itemTextPos2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearanceTextPos2 = new Infragistics.Win.Appearance();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.grpTextProperties = new System.Windows.Forms.GroupBox();
            this.grpMeasureUnit = new System.Windows.Forms.GroupBox();
            this.chkUseGlobalUnit = new System.Windows.Forms.CheckBox();
            this.chkShowUnit = new System.Windows.Forms.CheckBox();
            this.cboMeasureUnit = new System.Windows.Forms.ComboBox();
            this.chkDIN1356 = new System.Windows.Forms.CheckBox();
            this.grpNumberRepresentation = new System.Windows.Forms.GroupBox();
            this.chkRound05 = new System.Windows.Forms.CheckBox();
            this.chkSuperscript = new System.Windows.Forms.CheckBox();
            this.cboDecimalPlaces = new System.Windows.Forms.ComboBox();
            this.lblDecimalPlaces = new System.Windows.Forms.Label();
            this.textDataSelector = new Brivelin.CyGUI.Controls.TextDataSelector();
            this.cboMarginStyle = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cboTextPos = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.lblBehaviour = new System.Windows.Forms.Label();
            this.grpTextProperties.SuspendLayout();
            this.grpMeasureUnit.SuspendLayout();
            this.grpNumberRepresentation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMarginStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTextPos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this)).BeginInit();
            this.SuspendLayout();
            // imageList
            this.imageList.ImageStream = (System.Windows.Forms.ImageListStreamer) (resources.GetObject("imageList.ImageStream"));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "MarginStyleSlash");
            this.imageList.Images.SetKeyName(6, "MarginStyleCircle");
            this.imageList.Images.SetKeyName(7, "MarginStyleCircleFilled");
            this.imageList.Images.SetKeyName(8, "MarginStyleArrow");
            this.imageList.Images.SetKeyName(9, "MarginStyleArrowClosed");
            this.imageList.Images.SetKeyName(10, "MarginStyleArrowFilled");
            // grpTextProperties
            this.grpTextProperties.Controls.Add(this.grpMeasureUnit);
            this.grpTextProperties.Controls.Add(this.chkDIN1356);
            this.grpTextProperties.Controls.Add(this.grpNumberRepresentation);
            this.grpTextProperties.Controls.Add(this.textDataSelector);
            resources.ApplyResources(this.grpTextProperties, "grpTextProperties");
            this.grpTextProperties.Name = "grpTextProperties";
            this.grpTextProperties.TabStop = false;
            // grpMeasureUnit
            this.grpMeasureUnit.Controls.Add(this.chkUseGlobalUnit);
            this.grpMeasureUnit.Controls.Add(this.chkShowUnit);
            this.grpMeasureUnit.Controls.Add(this.cboMeasureUnit);
            resources.ApplyResources(this.grpMeasureUnit, "grpMeasureUnit");
            this.grpMeasureUnit.Name = "grpMeasureUnit";
            this.grpMeasureUnit.TabStop = false;
            // chkUseGlobalUnit
            resources.ApplyResources(this.chkUseGlobalUnit, "chkUseGlobalUnit");
            this.chkUseGlobalUnit.Name = "chkUseGlobalUnit";
            // chkShowUnit
            resources.ApplyResources(this.chkShowUnit, "chkShowUnit");
            this.chkShowUnit.Name = "chkShowUnit";
            this.chkShowUnit.UseVisualStyleBackColor = true;
            // cboMeasureUnit
            this.cboMeasureUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboMeasureUnit, "cboMeasureUnit");
            this.cboMeasureUnit.Name = "cboMeasureUnit";
            // chkDIN1356
            resources.ApplyResources(this.chkDIN1356, "chkDIN1356");
            this.chkDIN1356.Name = "chkDIN1356";
            this.chkDIN1356.UseVisualStyleBackColor = true;
            // grpNumberRepresentation
            this.grpNumberRepresentation.Controls.Add(this.chkRound05);
            this.grpNumberRepresentation.Controls.Add(this.chkSuperscript);
            this.grpNumberRepresentation.Controls.Add(this.cboDecimalPlaces);
            this.grpNumberRepresentation.Controls.Add(this.lblDecimalPlaces);
            resources.ApplyResources(this.grpNumberRepresentation, "grpNumberRepresentation");
            this.grpNumberRepresentation.Name = "grpNumberRepresentation";
            this.grpNumberRepresentation.TabStop = false;
            // chkRound05
            resources.ApplyResources(this.chkRound05, "chkRound05");
            this.chkRound05.Name = "chkRound05";
            this.chkRound05.UseVisualStyleBackColor = true;
            // chkSuperscript
            resources.ApplyResources(this.chkSuperscript, "chkSuperscript");
            this.chkSuperscript.Name = "chkSuperscript";
            this.chkSuperscript.UseVisualStyleBackColor = true;
            // cboDecimalPlaces
            this.cboDecimalPlaces.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboDecimalPlaces, "cboDecimalPlaces");
            this.cboDecimalPlaces.Items.AddRange(new object[] { resources.GetString("cboDecimalPlaces.Items"), resources.GetString("cboDecimalPlaces.Items1"), resources.GetString("cboDecimalPlaces.Items2") });
            this.cboDecimalPlaces.Name = "cboDecimalPlaces";
            // lblDecimalPlaces
            resources.ApplyResources(this.lblDecimalPlaces, "lblDecimalPlaces");
            this.lblDecimalPlaces.Name = "lblDecimalPlaces";
            // textDataSelector
            resources.ApplyResources(this.textDataSelector, "textDataSelector");
            this.textDataSelector.Name = "textDataSelector";
            this.textDataSelector.TextPositionControlsEnabled = true;
            // cboMarginStyle
            this.cboMarginStyle.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cboMarginStyle.ImageList = this.imageList;
            this.cboMarginStyle.ImageTransparentColor = System.Drawing.Color.Magenta;
            appearanceSlash.Image = "MarginStyleSlash";
            itemSlash.Appearance = appearanceSlash;
            resources.ApplyResources(itemSlash, "valueListItem1");
            appearanceCircle.Image = "MarginStyleCircle";
            itemCircle.Appearance = appearanceCircle;
            resources.ApplyResources(itemCircle, "valueListItem2");
            appearanceCircleFilled.Image = "MarginStyleCircleFilled";
            itemCircleFilled.Appearance = appearanceCircleFilled;
            resources.ApplyResources(itemCircleFilled, "valueListItem3");
            appearanceArrow.Image = "MarginStyleArrow";
            itemArrow.Appearance = appearanceArrow;
            resources.ApplyResources(itemArrow, "valueListItem4");
            appearanceArrowClosed.Image = "MarginStyleArrowClosed";
            itemArrowClosed.Appearance = appearanceArrowClosed;
            resources.ApplyResources(itemArrowClosed, "valueListItem5");
            appearanceArrowFilled.Image = "MarginStyleArrowFilled";
            itemArrowFilled.Appearance = appearanceArrowFilled;
            resources.ApplyResources(itemArrowFilled, "valueListItem6");
            this.cboMarginStyle.Items.AddRange(new Infragistics.Win.ValueListItem[] { itemSlash, itemCircle, itemCircleFilled, itemArrow, itemArrowClosed, itemArrowFilled });
            resources.ApplyResources(this.cboMarginStyle, "cboMarginStyle");
            this.cboMarginStyle.Name = "cboMarginStyle";
            // cboTextPos
            this.cboTextPos.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.cboTextPos.ImageList = this.imageList;
            this.cboTextPos.ImageTransparentColor = System.Drawing.Color.Magenta;
            appearanceTextPos0.Image = 0;
            itemTextPos0.Appearance = appearanceTextPos0;
            resources.ApplyResources(itemTextPos0, "valueListItem7");
            appearanceTextPos1.Image = 1;
            itemTextPos1.Appearance = appearanceTextPos1;
            resources.ApplyResources(itemTextPos1, "valueListItem8");
            appearanceTextPos2.Image = 2;
            itemTextPos2.Appearance = appearanceTextPos2;
            resources.ApplyResources(itemTextPos2, "valueListItem9");
            this.cboTextPos.Items.AddRange(new Infragistics.Win.ValueListItem[] { itemTextPos0, itemTextPos1, itemTextPos2 });
            resources.ApplyResources(this.cboTextPos, "cboTextPos");
            this.cboTextPos.Name = "cboTextPos";
            // lblBehaviour
            resources.ApplyResources(this.lblBehaviour, "lblBehaviour");
            this.lblBehaviour.Name = "lblBehaviour";
            // MeasurePropertyPage
            this.Controls.Add(this.lblBehaviour);
            this.Controls.Add(this.cboTextPos);
            this.Controls.Add(this.cboMarginStyle);
            this.Controls.Add(this.grpTextProperties);
            this.Name = "MeasurePropertyPage";
            resources.ApplyResources(this, "$this");
            this.grpTextProperties.ResumeLayout(false);
            this.grpTextProperties.PerformLayout();
            this.grpMeasureUnit.ResumeLayout(false);
            this.grpMeasureUnit.PerformLayout();
            this.grpNumberRepresentation.ResumeLayout(false);
            this.grpNumberRepresentation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMarginStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTextPos)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
