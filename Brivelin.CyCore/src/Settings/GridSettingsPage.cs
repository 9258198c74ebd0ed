/*
 * Edits a GridSettings object on an options page: UpdateDialogData with false copies the settings
 * into the controls, and with true copies the controls back into the settings. The grid size is
 * either one of four preset option entries or, at the fifth entry, a free value taken from a
 * numeric editor. Every editing control reports its changes through OnValueChanged. The
 * updatingDialogData flag stops the change events raised while values are assigned from starting
 * another load or save. After either direction, the method refreshes which size controls are
 * enabled.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyGUI.Base;
using Infragistics.Win.Misc;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo.IO;
using Brivelin.CyMath;
using System.ComponentModel;

namespace Brivelin.CyCore.Settings
{
    /// <summary>
    /// Implements a dialog page to modify grid settings.
    /// </summary>
    public class GridSettingsPage : CyUserDialogPage
    {
        #region Constants
        /// <summary>
        /// These four sizes map to option indices 0 to 3 in UpdateDialogData. They are exact binary
        /// fractions, so the equality tests there are exact. Any other size, such as 0.3, selects
        /// the custom index 4.
        /// </summary>
        private const float m_SmallSnap = 0.125f;
        private const float m_MediumSnapSmall = 0.25f;
        private const float m_MediumSnapLarge = 0.5f;
        private const float m_LargeSnap = 1.0f;
        #endregion

        #region Data Fields
        /// <summary>
        /// Its Checked state also decides whether the whole grid size group, presets and custom
        /// editor alike, can be edited.
        /// </summary>
        private CheckBox chkGridEnabled;
        private UltraGroupBox grpGridSize;
        private UltraOptionSet optDefaultGridSize;
        /// <summary>
        /// Editor for the custom grid size; its double value is narrowed to float on save, and the
        /// designer caps it at 200.
        /// </summary>
        private NumericEditor numEdit;
        private UltraGroupBox grpRadialGrid;
        /// <summary>
        /// Radial division editor of angle type with a designer maximum of 90; its Value is passed
        /// to and from RadialDivision with no conversion here.
        /// </summary>
        private NumericEditor numGridDivision;
        private CheckBox chkEnableRadialGrid;
        private Label lblRadialGridDivision;
        private CheckBox chkUseLengthDivision;
        private CheckBox chkUsePointProjection;

        private IContainer components;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        public GridSettingsPage()
        {
            InitializeComponent();
        }
        #endregion

        #region Overrides
        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on an explicit Dispose, not when called with
            // false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Assigning control values below raises their change events. While the flag is set, a
            // nested call returns LoopPrevented instead of loading or saving again.
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.LoopPrevented;
            }

            // Data is the GridSettings instance that GridSettings.AddDialogPages passed to
            // SetDataReference.
            GridSettings gridSettings = Data as GridSettings;
            if (gridSettings == null)
            {
                // This exit comes before the flag is set, so the flag needs no reset here.
                return UpdateDialogDataResult.NoData;
            }

            updatingDialogData = true;
            UpdateDialogDataResult result;

            // false loads the controls from the data; true saves the controls into the data.
            if (updateDialogData == false)
            {
                this.chkGridEnabled.Checked = gridSettings.Enabled;
                if (gridSettings.GridSize == m_SmallSnap)
                {
                    optDefaultGridSize.CheckedIndex = 0;
                }
                else if (gridSettings.GridSize == m_MediumSnapSmall)
                {
                    optDefaultGridSize.CheckedIndex = 1;
                }
                else if (gridSettings.GridSize == m_MediumSnapLarge)
                {
                    optDefaultGridSize.CheckedIndex = 2;
                }
                else if (gridSettings.GridSize == m_LargeSnap)
                {
                    optDefaultGridSize.CheckedIndex = 3;
                }
                else
                {
                    optDefaultGridSize.CheckedIndex = 4;
                    // numEdit only receives the size for the custom option. For a preset it keeps
                    // whatever value it held before.
                    numEdit.Value = gridSettings.GridSize;
                }

                chkEnableRadialGrid.Checked = gridSettings.RadialGridEnabled;
                // The RadialDivision getter applies the one-degree floor, so the editor never
                // receives less than one degree from the settings.
                numGridDivision.Value = gridSettings.RadialDivision;
                chkUseLengthDivision.Checked = gridSettings.RadialLengthDivision;
                chkUsePointProjection.Checked = gridSettings.RadialProjectPoint;

                result = UpdateDialogDataResult.Loaded;
            }
            else

            {
                gridSettings.Enabled = chkGridEnabled.Checked;

                // The default branch catches every index other than 0 to 3, not only 4, so any
                // such state takes numEdit's value.
                switch (optDefaultGridSize.CheckedIndex)
                {
                    case 0:
                        gridSettings.GridSize = m_SmallSnap;
                        break;
                    case 1:
                        gridSettings.GridSize = m_MediumSnapSmall;
                        break;
                    case 2:
                        gridSettings.GridSize = m_MediumSnapLarge;
                        break;
                    case 3:
                        gridSettings.GridSize = m_LargeSnap;
                        break;
                    // Index 4 is the custom entry; its size comes from the editor, narrowed from
                    // double to float.
                    default:
                        gridSettings.GridSize = (float)numEdit.Value;
                        break;
                }

                gridSettings.RadialGridEnabled = chkEnableRadialGrid.Checked;
                // Goes through the RadialDivision setter, so anything under one degree is raised
                // to the floor.
                gridSettings.RadialDivision = numGridDivision.Value;
                gridSettings.RadialLengthDivision = chkUseLengthDivision.Checked;
                gridSettings.RadialProjectPoint = chkUsePointProjection.Checked;

                result = UpdateDialogDataResult.Saved;
            }

            // Runs after both directions, so the enabled state of the size controls follows the
            // current check box and selection.
            grpGridSize.Enabled = chkGridEnabled.Checked;
            // numEdit is editable only for the custom entry, so a preset's size cannot be changed
            // through it.
            if (optDefaultGridSize.CheckedIndex != 4)
            {
                numEdit.Enabled = false;
            }
            else
            {
                numEdit.Enabled = true;
            }

            updatingDialogData = false;
            return result;
        }
        #endregion

        #region UI Event Handlers
        /// <summary>
        /// Wired to every check box, both numeric editors, and both the Click and ValueChanged
        /// events of the size option set.
        /// </summary>
        private void OnValueChanged(object sender, EventArgs e)
        {
            OnDialogPageChanged(sender, e);
        }
        #endregion

        #region Infragistics Designer Code
        /// <summary>
        /// Designer layout. The five items of optDefaultGridSize, in this order, are the indices 0
        /// to 4 used in UpdateDialogData. The initial index 2 and the numEdit value 0.5 match the
        /// default grid size.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GridSettingsPage));
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            this.chkGridEnabled = new System.Windows.Forms.CheckBox();
            this.grpGridSize = new Infragistics.Win.Misc.UltraGroupBox();
            this.numEdit = new Brivelin.CyGUI.Controls.NumericEditor();
            this.optDefaultGridSize = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.grpRadialGrid = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkUsePointProjection = new System.Windows.Forms.CheckBox();
            this.chkUseLengthDivision = new System.Windows.Forms.CheckBox();
            this.lblRadialGridDivision = new System.Windows.Forms.Label();
            this.numGridDivision = new Brivelin.CyGUI.Controls.NumericEditor();
            this.chkEnableRadialGrid = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.grpGridSize)).BeginInit();
            this.grpGridSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optDefaultGridSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRadialGrid)).BeginInit();
            this.grpRadialGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numGridDivision)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // chkGridEnabled
            // 
            this.chkGridEnabled.Checked = true;
            this.chkGridEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkGridEnabled, "chkGridEnabled");
            this.chkGridEnabled.Name = "chkGridEnabled";
            this.chkGridEnabled.CheckedChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // grpGridSize
            // 
            this.grpGridSize.Controls.Add(this.numEdit);
            this.grpGridSize.Controls.Add(this.optDefaultGridSize);
            resources.ApplyResources(this.grpGridSize, "grpGridSize");
            this.grpGridSize.Name = "grpGridSize";
            // 
            // numEdit
            // 
            this.numEdit.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numEdit, "numEdit");
            this.numEdit.MaxValue = 200;
            this.numEdit.Name = "numEdit";
            this.numEdit.Value = 0.5;
            this.numEdit.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Double;
            this.numEdit.ValueChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // optDefaultGridSize
            // 
            this.optDefaultGridSize.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.optDefaultGridSize.CheckedIndex = 2;
            valueListItem6.DataValue = "Default Item";
            resources.ApplyResources(valueListItem6, "valueListItem6");
            valueListItem7.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem7, "valueListItem7");
            valueListItem8.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem8, "valueListItem8");
            valueListItem9.DataValue = "ValueListItem3";
            resources.ApplyResources(valueListItem9, "valueListItem9");
            valueListItem10.DataValue = "ValueListItem4";
            resources.ApplyResources(valueListItem10, "valueListItem10");
            this.optDefaultGridSize.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem9,
            valueListItem10});
            this.optDefaultGridSize.ItemSpacingVertical = 2;
            resources.ApplyResources(this.optDefaultGridSize, "optDefaultGridSize");
            this.optDefaultGridSize.Name = "optDefaultGridSize";
            this.optDefaultGridSize.Click += new System.EventHandler(this.OnValueChanged);
            this.optDefaultGridSize.ValueChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // grpRadialGrid
            // 
            this.grpRadialGrid.Controls.Add(this.chkUsePointProjection);
            this.grpRadialGrid.Controls.Add(this.chkUseLengthDivision);
            this.grpRadialGrid.Controls.Add(this.lblRadialGridDivision);
            this.grpRadialGrid.Controls.Add(this.numGridDivision);
            resources.ApplyResources(this.grpRadialGrid, "grpRadialGrid");
            this.grpRadialGrid.Name = "grpRadialGrid";
            // 
            // chkUsePointProjection
            // 
            resources.ApplyResources(this.chkUsePointProjection, "chkUsePointProjection");
            this.chkUsePointProjection.Name = "chkUsePointProjection";
            this.chkUsePointProjection.UseVisualStyleBackColor = true;
            this.chkUsePointProjection.CheckedChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // chkUseLengthDivision
            // 
            resources.ApplyResources(this.chkUseLengthDivision, "chkUseLengthDivision");
            this.chkUseLengthDivision.Name = "chkUseLengthDivision";
            this.chkUseLengthDivision.UseVisualStyleBackColor = true;
            this.chkUseLengthDivision.CheckedChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // lblRadialGridDivision
            // 
            resources.ApplyResources(this.lblRadialGridDivision, "lblRadialGridDivision");
            this.lblRadialGridDivision.Name = "lblRadialGridDivision";
            // 
            // numGridDivision
            // 
            this.numGridDivision.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numGridDivision, "numGridDivision");
            this.numGridDivision.MaxValue = 90;
            this.numGridDivision.Name = "numGridDivision";
            this.numGridDivision.Value = 1;
            this.numGridDivision.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
            this.numGridDivision.ValueChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // chkEnableRadialGrid
            // 
            resources.ApplyResources(this.chkEnableRadialGrid, "chkEnableRadialGrid");
            this.chkEnableRadialGrid.Name = "chkEnableRadialGrid";
            this.chkEnableRadialGrid.CheckedChanged += new System.EventHandler(this.OnValueChanged);
            // 
            // GridSettingsPage
            // 
            this.Controls.Add(this.grpRadialGrid);
            this.Controls.Add(this.chkEnableRadialGrid);
            this.Controls.Add(this.grpGridSize);
            this.Controls.Add(this.chkGridEnabled);
            this.Name = "GridSettingsPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.grpGridSize)).EndInit();
            this.grpGridSize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optDefaultGridSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpRadialGrid)).EndInit();
            this.grpRadialGrid.ResumeLayout(false);
            this.grpRadialGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numGridDivision)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
