namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    partial class DoorRepTopViewPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DoorRepTopViewPage));
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem13 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem14 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem15 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem16 = new Infragistics.Win.ValueListItem();
            this.prvOuterEdgeLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.prvInnerEdgeLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.lblInnerEdgeLineProps = new System.Windows.Forms.Label();
            this.optRepresentationType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblOuterEdgeLineProps = new System.Windows.Forms.Label();
            this.prvTopViewFillProps = new Brivelin.CyGUI.Drawing.FillPropertiesPreview();
            this.lblTopViewFillProps = new System.Windows.Forms.Label();
            this.prvTopViewLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
            this.lblTopViewLineProps = new System.Windows.Forms.Label();
            this.lblRepresentationType = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageDefault = new System.Windows.Forms.TabPage();
            this.chkDoubleLineDoor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.optDefaultRepresentation = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblLineDistance = new System.Windows.Forms.Label();
            this.numLineDistance = new Brivelin.CyGUI.Controls.NumericEditor();
            this.tabPageSymbol = new System.Windows.Forms.TabPage();
            this.grpOffset = new System.Windows.Forms.GroupBox();
            this.lblOffsetY = new System.Windows.Forms.Label();
            this.lblOffsetX = new System.Windows.Forms.Label();
            this.numOffsetY = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numOffsetX = new Brivelin.CyGUI.Controls.NumericEditor();
            this.grpScaling = new System.Windows.Forms.GroupBox();
            this.lblScaleDepth = new System.Windows.Forms.Label();
            this.optScaleDepth = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.lblScaleWidth = new System.Windows.Forms.Label();
            this.optScaleWidth = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.numScaleDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numScaleWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.tabPageSideParts = new System.Windows.Forms.TabPage();
            this.chkSidePartUseRabbetDepth = new System.Windows.Forms.CheckBox();
            this.lblSidePartLineDistance = new System.Windows.Forms.Label();
            this.optSidePartRepresentation = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.numSidePartJambWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numSidePartLineDistance = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblSidePartJambWidth = new System.Windows.Forms.Label();
            this.chkShowSideParts = new System.Windows.Forms.CheckBox();
            this.lblPredefinedPresentation = new System.Windows.Forms.Label();
            this.cboPredefinedPresentation = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.optRepresentationType)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPageDefault.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optDefaultRepresentation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineDistance)).BeginInit();
            this.tabPageSymbol.SuspendLayout();
            this.grpOffset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetX)).BeginInit();
            this.grpScaling.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optScaleDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optScaleWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScaleDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScaleWidth)).BeginInit();
            this.tabPageSideParts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optSidePartRepresentation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSidePartJambWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSidePartLineDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // prvOuterEdgeLineProps
            // 
            this.prvOuterEdgeLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.prvOuterEdgeLineProps, "prvOuterEdgeLineProps");
            this.prvOuterEdgeLineProps.Name = "prvOuterEdgeLineProps";
            this.prvOuterEdgeLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.EventHandler_PropertiesChanged);
            // 
            // prvInnerEdgeLineProps
            // 
            this.prvInnerEdgeLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.prvInnerEdgeLineProps, "prvInnerEdgeLineProps");
            this.prvInnerEdgeLineProps.Name = "prvInnerEdgeLineProps";
            this.prvInnerEdgeLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.EventHandler_PropertiesChanged);
            // 
            // lblInnerEdgeLineProps
            // 
            resources.ApplyResources(this.lblInnerEdgeLineProps, "lblInnerEdgeLineProps");
            this.lblInnerEdgeLineProps.Name = "lblInnerEdgeLineProps";
            // 
            // optRepresentationType
            // 
            this.optRepresentationType.BackColor = System.Drawing.Color.Transparent;
            this.optRepresentationType.BackColorInternal = System.Drawing.Color.Transparent;
            this.optRepresentationType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.DataValue = 0;
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = 1;
            resources.ApplyResources(valueListItem2, "valueListItem2");
            valueListItem3.DataValue = 2;
            resources.ApplyResources(valueListItem3, "valueListItem3");
            this.optRepresentationType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
            this.optRepresentationType.ItemSpacingHorizontal = 2;
            this.optRepresentationType.ItemSpacingVertical = 2;
            resources.ApplyResources(this.optRepresentationType, "optRepresentationType");
            this.optRepresentationType.Name = "optRepresentationType";
            this.optRepresentationType.TextIndentation = 2;
            // 
            // lblOuterEdgeLineProps
            // 
            resources.ApplyResources(this.lblOuterEdgeLineProps, "lblOuterEdgeLineProps");
            this.lblOuterEdgeLineProps.Name = "lblOuterEdgeLineProps";
            // 
            // prvTopViewFillProps
            // 
            this.prvTopViewFillProps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.prvTopViewFillProps.FillProperties = null;
            resources.ApplyResources(this.prvTopViewFillProps, "prvTopViewFillProps");
            this.prvTopViewFillProps.Name = "prvTopViewFillProps";
            this.prvTopViewFillProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.EventHandler_PropertiesChanged);
            // 
            // lblTopViewFillProps
            // 
            resources.ApplyResources(this.lblTopViewFillProps, "lblTopViewFillProps");
            this.lblTopViewFillProps.Name = "lblTopViewFillProps";
            // 
            // prvTopViewLineProps
            // 
            this.prvTopViewLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.prvTopViewLineProps, "prvTopViewLineProps");
            this.prvTopViewLineProps.Name = "prvTopViewLineProps";
            this.prvTopViewLineProps.PropertiesChanged += new Brivelin.CyGUI.Drawing.PropertiesChangedEventHandler(this.EventHandler_PropertiesChanged);
            // 
            // lblTopViewLineProps
            // 
            resources.ApplyResources(this.lblTopViewLineProps, "lblTopViewLineProps");
            this.lblTopViewLineProps.Name = "lblTopViewLineProps";
            // 
            // lblRepresentationType
            // 
            resources.ApplyResources(this.lblRepresentationType, "lblRepresentationType");
            this.lblRepresentationType.Name = "lblRepresentationType";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageDefault);
            this.tabControl.Controls.Add(this.tabPageSymbol);
            this.tabControl.Controls.Add(this.tabPageSideParts);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            // 
            // tabPageDefault
            // 
            this.tabPageDefault.BackColor = System.Drawing.Color.Transparent;
            this.tabPageDefault.Controls.Add(this.lblPredefinedPresentation);
            this.tabPageDefault.Controls.Add(this.cboPredefinedPresentation);
            this.tabPageDefault.Controls.Add(this.chkDoubleLineDoor);
            this.tabPageDefault.Controls.Add(this.optDefaultRepresentation);
            this.tabPageDefault.Controls.Add(this.lblLineDistance);
            this.tabPageDefault.Controls.Add(this.numLineDistance);
            resources.ApplyResources(this.tabPageDefault, "tabPageDefault");
            this.tabPageDefault.Name = "tabPageDefault";
            this.tabPageDefault.UseVisualStyleBackColor = true;
            // 
            // chkDoubleLineDoor
            // 
            resources.ApplyResources(this.chkDoubleLineDoor, "chkDoubleLineDoor");
            this.chkDoubleLineDoor.Name = "chkDoubleLineDoor";
            // 
            // optDefaultRepresentation
            // 
            this.optDefaultRepresentation.BackColor = System.Drawing.Color.Transparent;
            this.optDefaultRepresentation.BackColorInternal = System.Drawing.Color.Transparent;
            this.optDefaultRepresentation.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem4.DataValue = 0;
            resources.ApplyResources(valueListItem4, "valueListItem4");
            valueListItem5.DataValue = 1;
            resources.ApplyResources(valueListItem5, "valueListItem5");
            valueListItem6.DataValue = 2;
            resources.ApplyResources(valueListItem6, "valueListItem6");
            this.optDefaultRepresentation.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem4,
            valueListItem5,
            valueListItem6});
            this.optDefaultRepresentation.ItemSpacingHorizontal = 2;
            this.optDefaultRepresentation.ItemSpacingVertical = 2;
            resources.ApplyResources(this.optDefaultRepresentation, "optDefaultRepresentation");
            this.optDefaultRepresentation.Name = "optDefaultRepresentation";
            this.optDefaultRepresentation.TextIndentation = 2;
            // 
            // lblLineDistance
            // 
            resources.ApplyResources(this.lblLineDistance, "lblLineDistance");
            this.lblLineDistance.Name = "lblLineDistance";
            // 
            // numLineDistance
            // 
            this.numLineDistance.BackColor = System.Drawing.Color.Transparent;
            this.numLineDistance.LabelWidth = 24;
            resources.ApplyResources(this.numLineDistance, "numLineDistance");
            this.numLineDistance.MaxValue = 1D;
            this.numLineDistance.Name = "numLineDistance";
            this.numLineDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // tabPageSymbol
            // 
            this.tabPageSymbol.BackColor = System.Drawing.Color.Transparent;
            this.tabPageSymbol.Controls.Add(this.grpOffset);
            this.tabPageSymbol.Controls.Add(this.grpScaling);
            resources.ApplyResources(this.tabPageSymbol, "tabPageSymbol");
            this.tabPageSymbol.Name = "tabPageSymbol";
            this.tabPageSymbol.UseVisualStyleBackColor = true;
            // 
            // grpOffset
            // 
            this.grpOffset.Controls.Add(this.lblOffsetY);
            this.grpOffset.Controls.Add(this.lblOffsetX);
            this.grpOffset.Controls.Add(this.numOffsetY);
            this.grpOffset.Controls.Add(this.numOffsetX);
            resources.ApplyResources(this.grpOffset, "grpOffset");
            this.grpOffset.Name = "grpOffset";
            this.grpOffset.TabStop = false;
            // 
            // lblOffsetY
            // 
            resources.ApplyResources(this.lblOffsetY, "lblOffsetY");
            this.lblOffsetY.Name = "lblOffsetY";
            // 
            // lblOffsetX
            // 
            resources.ApplyResources(this.lblOffsetX, "lblOffsetX");
            this.lblOffsetX.Name = "lblOffsetX";
            // 
            // numOffsetY
            // 
            this.numOffsetY.BackColor = System.Drawing.Color.Transparent;
            this.numOffsetY.LabelWidth = 24;
            resources.ApplyResources(this.numOffsetY, "numOffsetY");
            this.numOffsetY.MaxValue = 10D;
            this.numOffsetY.MinValue = -10D;
            this.numOffsetY.Name = "numOffsetY";
            this.numOffsetY.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // numOffsetX
            // 
            this.numOffsetX.BackColor = System.Drawing.Color.Transparent;
            this.numOffsetX.LabelWidth = 24;
            resources.ApplyResources(this.numOffsetX, "numOffsetX");
            this.numOffsetX.MaxValue = 10D;
            this.numOffsetX.MinValue = -10D;
            this.numOffsetX.Name = "numOffsetX";
            this.numOffsetX.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // grpScaling
            // 
            this.grpScaling.Controls.Add(this.lblScaleDepth);
            this.grpScaling.Controls.Add(this.optScaleDepth);
            this.grpScaling.Controls.Add(this.lblScaleWidth);
            this.grpScaling.Controls.Add(this.optScaleWidth);
            this.grpScaling.Controls.Add(this.numScaleDepth);
            this.grpScaling.Controls.Add(this.numScaleWidth);
            resources.ApplyResources(this.grpScaling, "grpScaling");
            this.grpScaling.Name = "grpScaling";
            this.grpScaling.TabStop = false;
            // 
            // lblScaleDepth
            // 
            resources.ApplyResources(this.lblScaleDepth, "lblScaleDepth");
            this.lblScaleDepth.Name = "lblScaleDepth";
            // 
            // optScaleDepth
            // 
            this.optScaleDepth.BackColor = System.Drawing.Color.Transparent;
            this.optScaleDepth.BackColorInternal = System.Drawing.Color.Transparent;
            this.optScaleDepth.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem7.DataValue = 0;
            resources.ApplyResources(valueListItem7, "valueListItem7");
            valueListItem8.DataValue = 1;
            resources.ApplyResources(valueListItem8, "valueListItem8");
            valueListItem9.DataValue = 2;
            resources.ApplyResources(valueListItem9, "valueListItem9");
            this.optScaleDepth.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem7,
            valueListItem8,
            valueListItem9});
            this.optScaleDepth.ItemSpacingVertical = 2;
            resources.ApplyResources(this.optScaleDepth, "optScaleDepth");
            this.optScaleDepth.Name = "optScaleDepth";
            this.optScaleDepth.TextIndentation = 2;
            // 
            // lblScaleWidth
            // 
            resources.ApplyResources(this.lblScaleWidth, "lblScaleWidth");
            this.lblScaleWidth.Name = "lblScaleWidth";
            // 
            // optScaleWidth
            // 
            this.optScaleWidth.BackColor = System.Drawing.Color.Transparent;
            this.optScaleWidth.BackColorInternal = System.Drawing.Color.Transparent;
            this.optScaleWidth.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem10.DataValue = 0;
            resources.ApplyResources(valueListItem10, "valueListItem10");
            valueListItem11.DataValue = 1;
            resources.ApplyResources(valueListItem11, "valueListItem11");
            valueListItem12.DataValue = 2;
            resources.ApplyResources(valueListItem12, "valueListItem12");
            this.optScaleWidth.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem10,
            valueListItem11,
            valueListItem12});
            this.optScaleWidth.ItemSpacingVertical = 2;
            resources.ApplyResources(this.optScaleWidth, "optScaleWidth");
            this.optScaleWidth.Name = "optScaleWidth";
            this.optScaleWidth.TextIndentation = 2;
            // 
            // numScaleDepth
            // 
            this.numScaleDepth.BackColor = System.Drawing.Color.Transparent;
            this.numScaleDepth.LabelWidth = 24;
            resources.ApplyResources(this.numScaleDepth, "numScaleDepth");
            this.numScaleDepth.MaxValue = 1D;
            this.numScaleDepth.Name = "numScaleDepth";
            this.numScaleDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // numScaleWidth
            // 
            this.numScaleWidth.BackColor = System.Drawing.Color.Transparent;
            this.numScaleWidth.LabelWidth = 24;
            resources.ApplyResources(this.numScaleWidth, "numScaleWidth");
            this.numScaleWidth.MaxValue = 1D;
            this.numScaleWidth.Name = "numScaleWidth";
            this.numScaleWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // tabPageSideParts
            // 
            this.tabPageSideParts.BackColor = System.Drawing.Color.Transparent;
            this.tabPageSideParts.Controls.Add(this.chkShowSideParts);
            this.tabPageSideParts.Controls.Add(this.chkSidePartUseRabbetDepth);
            this.tabPageSideParts.Controls.Add(this.lblSidePartLineDistance);
            this.tabPageSideParts.Controls.Add(this.optSidePartRepresentation);
            this.tabPageSideParts.Controls.Add(this.numSidePartJambWidth);
            this.tabPageSideParts.Controls.Add(this.numSidePartLineDistance);
            this.tabPageSideParts.Controls.Add(this.lblSidePartJambWidth);
            resources.ApplyResources(this.tabPageSideParts, "tabPageSideParts");
            this.tabPageSideParts.Name = "tabPageSideParts";
            this.tabPageSideParts.UseVisualStyleBackColor = true;
            // 
            // chkSidePartUseRabbetDepth
            // 
            resources.ApplyResources(this.chkSidePartUseRabbetDepth, "chkSidePartUseRabbetDepth");
            this.chkSidePartUseRabbetDepth.Name = "chkSidePartUseRabbetDepth";
            this.chkSidePartUseRabbetDepth.UseVisualStyleBackColor = true;
            // 
            // lblSidePartLineDistance
            // 
            resources.ApplyResources(this.lblSidePartLineDistance, "lblSidePartLineDistance");
            this.lblSidePartLineDistance.Name = "lblSidePartLineDistance";
            // 
            // optSidePartRepresentation
            // 
            this.optSidePartRepresentation.BackColor = System.Drawing.Color.Transparent;
            this.optSidePartRepresentation.BackColorInternal = System.Drawing.Color.Transparent;
            this.optSidePartRepresentation.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem13.DataValue = 0;
            resources.ApplyResources(valueListItem13, "valueListItem13");
            valueListItem14.DataValue = 1;
            resources.ApplyResources(valueListItem14, "valueListItem14");
            valueListItem15.DataValue = 2;
            resources.ApplyResources(valueListItem15, "valueListItem15");
            valueListItem16.DataValue = 3;
            resources.ApplyResources(valueListItem16, "valueListItem16");
            this.optSidePartRepresentation.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem13,
            valueListItem14,
            valueListItem15,
            valueListItem16});
            this.optSidePartRepresentation.ItemSpacingHorizontal = 2;
            this.optSidePartRepresentation.ItemSpacingVertical = 2;
            resources.ApplyResources(this.optSidePartRepresentation, "optSidePartRepresentation");
            this.optSidePartRepresentation.Name = "optSidePartRepresentation";
            this.optSidePartRepresentation.TextIndentation = 2;
            // 
            // numSidePartJambWidth
            // 
            this.numSidePartJambWidth.BackColor = System.Drawing.Color.Transparent;
            this.numSidePartJambWidth.LabelWidth = 24;
            resources.ApplyResources(this.numSidePartJambWidth, "numSidePartJambWidth");
            this.numSidePartJambWidth.MaxValue = 1D;
            this.numSidePartJambWidth.Name = "numSidePartJambWidth";
            this.numSidePartJambWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // numSidePartLineDistance
            // 
            this.numSidePartLineDistance.BackColor = System.Drawing.Color.Transparent;
            this.numSidePartLineDistance.LabelWidth = 24;
            resources.ApplyResources(this.numSidePartLineDistance, "numSidePartLineDistance");
            this.numSidePartLineDistance.MaxValue = 1D;
            this.numSidePartLineDistance.Name = "numSidePartLineDistance";
            this.numSidePartLineDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
            // 
            // lblSidePartJambWidth
            // 
            resources.ApplyResources(this.lblSidePartJambWidth, "lblSidePartJambWidth");
            this.lblSidePartJambWidth.Name = "lblSidePartJambWidth";
            // 
            // chkShowSideParts
            // 
            resources.ApplyResources(this.chkShowSideParts, "chkShowSideParts");
            this.chkShowSideParts.Name = "chkShowSideParts";
            this.chkShowSideParts.UseVisualStyleBackColor = true;
            // 
            // lblPredefinedPresentation
            // 
            resources.ApplyResources(this.lblPredefinedPresentation, "lblPredefinedPresentation");
            this.lblPredefinedPresentation.Name = "lblPredefinedPresentation";
            // 
            // cboPredefinedPresentation
            // 
            this.cboPredefinedPresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboPredefinedPresentation, "cboPredefinedPresentation");
            this.cboPredefinedPresentation.Name = "cboPredefinedPresentation";
            // 
            // DoorRepTopViewPage
            // 
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.lblRepresentationType);
            this.Controls.Add(this.lblTopViewLineProps);
            this.Controls.Add(this.prvTopViewLineProps);
            this.Controls.Add(this.lblTopViewFillProps);
            this.Controls.Add(this.prvTopViewFillProps);
            this.Controls.Add(this.prvOuterEdgeLineProps);
            this.Controls.Add(this.prvInnerEdgeLineProps);
            this.Controls.Add(this.lblInnerEdgeLineProps);
            this.Controls.Add(this.optRepresentationType);
            this.Controls.Add(this.lblOuterEdgeLineProps);
            this.Name = "DoorRepTopViewPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.optRepresentationType)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPageDefault.ResumeLayout(false);
            this.tabPageDefault.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optDefaultRepresentation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLineDistance)).EndInit();
            this.tabPageSymbol.ResumeLayout(false);
            this.grpOffset.ResumeLayout(false);
            this.grpOffset.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOffsetX)).EndInit();
            this.grpScaling.ResumeLayout(false);
            this.grpScaling.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optScaleDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optScaleWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScaleDepth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numScaleWidth)).EndInit();
            this.tabPageSideParts.ResumeLayout(false);
            this.tabPageSideParts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optSidePartRepresentation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSidePartJambWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSidePartLineDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Infragistics.Win.UltraWinEditors.UltraOptionSet optRepresentationType;
        private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvOuterEdgeLineProps;
        private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvInnerEdgeLineProps;
        private System.Windows.Forms.Label lblInnerEdgeLineProps;
        private System.Windows.Forms.Label lblOuterEdgeLineProps;
        private Brivelin.CyGUI.Drawing.FillPropertiesPreview prvTopViewFillProps;
        private System.Windows.Forms.Label lblTopViewFillProps;
        private Brivelin.CyGUI.Drawing.LinePropertiesPreview prvTopViewLineProps;
        private System.Windows.Forms.Label lblTopViewLineProps;
        private System.Windows.Forms.Label lblRepresentationType;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageDefault;
        private System.Windows.Forms.Label lblLineDistance;
        private Brivelin.CyGUI.Controls.NumericEditor numLineDistance;
        private System.Windows.Forms.TabPage tabPageSymbol;
        private System.Windows.Forms.GroupBox grpOffset;
        private System.Windows.Forms.Label lblOffsetY;
        private System.Windows.Forms.Label lblOffsetX;
        private Brivelin.CyGUI.Controls.NumericEditor numOffsetY;
        private Brivelin.CyGUI.Controls.NumericEditor numOffsetX;
        private System.Windows.Forms.GroupBox grpScaling;
        private System.Windows.Forms.Label lblScaleDepth;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optScaleDepth;
        private System.Windows.Forms.Label lblScaleWidth;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optScaleWidth;
        private Brivelin.CyGUI.Controls.NumericEditor numScaleDepth;
        private Brivelin.CyGUI.Controls.NumericEditor numScaleWidth;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optDefaultRepresentation;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDoubleLineDoor;
        private System.Windows.Forms.TabPage tabPageSideParts;
        private System.Windows.Forms.CheckBox chkSidePartUseRabbetDepth;
        private System.Windows.Forms.Label lblSidePartLineDistance;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet optSidePartRepresentation;
        private Brivelin.CyGUI.Controls.NumericEditor numSidePartJambWidth;
        private Brivelin.CyGUI.Controls.NumericEditor numSidePartLineDistance;
        private System.Windows.Forms.Label lblSidePartJambWidth;
        private System.Windows.Forms.CheckBox chkShowSideParts;
        private System.Windows.Forms.Label lblPredefinedPresentation;
        private System.Windows.Forms.ComboBox cboPredefinedPresentation;

    }
}
