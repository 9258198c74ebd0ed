/*
 * Edits two settings of an opening object's properties: a floor offset length, and a flag that
 * makes that offset automatic. The page is built in one of two ways. The plain constructor builds
 * every widget at once. With preInitialize set, the constructor records only the page size and
 * caption from resources and leaves Initialize to run later through PostInitialize.
 * UpdateDialogData copies values in one direction between the widgets and the
 * OpeningObjectProperties held in Data, then calls EnableWidgets so the offset controls are greyed
 * out while the automatic checkbox is ticked. Both editable widgets report their changes to the
 * inherited OnVisualSubParamChanged handler.
 */
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    /// <summary>
    ///     Displays the parameters which are specific to <see cref="OpeningObject" />s.
    /// </summary>
    public class OpeningObjectPage : CyUserDialogPage
    {
        /// <summary>
        /// Group box that holds the label, the offset editor and the checkbox; Initialize adds it
        /// as the page's only direct child control.
        /// </summary>
        private UltraGroupBox grpOpeningElement;
        /// <summary>
        /// When checked, EnableWidgets disables the offset label and editor; its CheckedChanged
        /// event is wired to OnVisualSubParamChanged.
        /// </summary>
        private UltraCheckEditor chkAutoElementFloorOffset;
        /// <summary>
        /// Editor for the floor offset, given limits of -10 and 10 and the Length value type in
        /// Initialize.
        /// </summary>
        private NumericEditor numElementFloorOffset;
        private Label lblElementFloorOffset;
        /// <summary>
        /// Created only in Initialize, so it stays null on a page built with preInitialize that
        /// never reaches PostInitialize; Dispose checks for that case.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        ///     Initializes a new instance of the <see cref="OpeningObjectPage" /> class.
        /// </summary>
        public OpeningObjectPage()
            : this(false)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="OpeningObjectPage" /> class.
        /// </summary>
        /// <param name="preInitialize">
        ///     If set to <c>true</c> only initializes parts of the control but not
        ///     everything and parts are deliberately initialized by calling <see cref="PostInitialize" />. This is necessary in
        ///     order to allow for example the <see cref="CyUserDialog" /> to try to resolve resource
        ///     images before they actually have become available.
        /// </param>
        public OpeningObjectPage(bool preInitialize)
        {
            // With preInitialize true no widget exists yet, so anything that touches them, such as
            // UpdateDialogData or EnableWidgets, needs PostInitialize to have run first.
            if (preInitialize)
            {
                preInitialized = true;

                // Reads only the page size and caption, from the same resource set that Initialize
                // later uses for the full page.
                var resources = new System.Resources.ResourceManager(typeof (OpeningObjectPage));
                preInitSize = (Size) resources.GetObject("$this.Size");
                preInitText = resources.GetString("$this.Text");
            }
            else
                Initialize();
        }

        /// <summary>
        ///     Releases the unmanaged resources used by the <see cref="System.Windows.Forms.UserControl" />
        ///     and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        ///     true to release both managed and unmanaged resources;
        ///     false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on the explicit disposing path, following the
            // standard dispose pattern; a null container, left by an unfinished pre-initialized
            // page, is skipped.
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Deliberately initializes the items which were prevented from beeing initialized when calling the
        ///     <see cref="CyUserDialogPage(bool)" />-constructur with <c>true</c> as the parameter <c>preInitialize</c>.
        /// </summary>
        public override void PostInitialize()
        {
            // The base step runs first, and only then are the widgets built.
            base.PostInitialize();
            // Builds and wires every widget of the page, the same work the plain constructor does
            // directly.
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
            // Writing to the widgets below raises their change events; any call that comes back
            // into this method while the flag is set returns None and touches neither data nor
            // widgets.
            if (updatingDialogData)
                return UpdateDialogDataResult.None;

            // Data of any other type, or null, yields Exception before the flag is set, so
            // widgets, properties and flag are left unchanged.
            var properties = Data as OpeningObjectProperties;
            if (properties == null)
                return UpdateDialogDataResult.Exception;

            // Set before any widget or property is written, so change events fired by the
            // assignments below occur while an update is marked as running.
            updatingDialogData = true;

            UpdateDialogDataResult result;
            if (updateDialogData)
            {
                // Dialog-to-data direction: the editor value is copied even while the automatic
                // checkbox has it disabled, and is written before the flag.
                properties.ElementFloorOffset = numElementFloorOffset.Value;
                properties.AutoElementFloorOffset = chkAutoElementFloorOffset.Checked;

                result = UpdateDialogDataResult.DataUpdated;
            }
            else
            {
                // Data-to-dialog direction: each assignment may raise ValueChanged or
                // CheckedChanged into OnVisualSubParamChanged while updatingDialogData is still
                // true.
                numElementFloorOffset.Value = properties.ElementFloorOffset;
                chkAutoElementFloorOffset.Checked = properties.AutoElementFloorOffset;

                result = UpdateDialogDataResult.DialogUpdated;
            }

            // Runs after either direction so the enabled state matches the checkbox as it stands
            // after the copy; for example, reading AutoElementFloorOffset as true ticks the box,
            // and the offset label and editor then become disabled.
            EnableWidgets();

            // Cleared here on completion; the early returns above never set it.
            updatingDialogData = false;
            return result;
        }

        /// <summary>
        /// Enabled state follows only the checkbox. Checked true sets both controls' Enabled to
        /// false, and checked false enables both. Once UpdateDialogData has run, this replaces the
        /// Enabled values that Initialize loaded from resources.
        /// </summary>
        private void EnableWidgets()
        {
            lblElementFloorOffset.Enabled = !chkAutoElementFloorOffset.Checked;
            numElementFloorOffset.Enabled = !chkAutoElementFloorOffset.Checked;
        }

        #region Component Designer generated code

        /// <summary>
        ///     Initializes the widgets this property page uses.
        /// </summary>
        private void Initialize()
        {
            // Nearly every widget property below is loaded from the page's resource set by a key
            // of the form control.Property, so layout and texts come from resources; only names, a
            // few styling values, the editor range and value, and the event wiring are set in
            // code.
            components = new System.ComponentModel.Container();
            // Looks up resources by this page type, the same source the preInitialize constructor
            // reads.
            var resources = new System.Resources.ResourceManager(typeof (OpeningObjectPage));
            grpOpeningElement = new UltraGroupBox();
            lblElementFloorOffset = new Label();
            numElementFloorOffset = new NumericEditor();
            chkAutoElementFloorOffset = new UltraCheckEditor();
            ((System.ComponentModel.ISupportInitialize) (grpOpeningElement)).BeginInit();
            // Layout of the group box and the page is suspended while properties are applied and
            // resumed at the end; BeginInit and EndInit bracket the supporting controls in the
            // same way.
            grpOpeningElement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (numElementFloorOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this)).BeginInit();
            // Paired with the ResumeLayout call at the end of the method.
            SuspendLayout();
            // 
            // grpOpeningElement
            // 
            grpOpeningElement.AccessibleDescription = resources.GetString("grpOpeningElement.AccessibleDescription");
            grpOpeningElement.AccessibleName = resources.GetString("grpOpeningElement.AccessibleName");
            // Each GetObject result is cast directly to its property type, so a resource entry of
            // another type throws InvalidCastException at that line.
            grpOpeningElement.Anchor = (AnchorStyles) (resources.GetObject("grpOpeningElement.Anchor"));
            grpOpeningElement.BackgroundImage = (Image) (resources.GetObject("grpOpeningElement.BackgroundImage"));
            // The three child controls belong to the group box, which is itself added to the page
            // further down.
            grpOpeningElement.Controls.Add(lblElementFloorOffset);
            grpOpeningElement.Controls.Add(numElementFloorOffset);
            grpOpeningElement.Controls.Add(chkAutoElementFloorOffset);
            grpOpeningElement.Dock = (DockStyle) (resources.GetObject("grpOpeningElement.Dock"));
            // Enabled, Visible and TabIndex also come from resources, so a resource change can
            // hide or disable the whole group.
            grpOpeningElement.Enabled = ((bool) (resources.GetObject("grpOpeningElement.Enabled")));
            grpOpeningElement.Font = (Font) (resources.GetObject("grpOpeningElement.Font"));
            grpOpeningElement.ImeMode = (ImeMode) (resources.GetObject("grpOpeningElement.ImeMode"));
            grpOpeningElement.Location = (Point) (resources.GetObject("grpOpeningElement.Location"));
            // Control names are set in code, not from resources.
            grpOpeningElement.Name = "grpOpeningElement";
            grpOpeningElement.RightToLeft = (RightToLeft) (resources.GetObject("grpOpeningElement.RightToLeft"));
            grpOpeningElement.Size = (Size) (resources.GetObject("grpOpeningElement.Size"));
            // Theme support is switched off in code rather than taken from resources.
            grpOpeningElement.SupportThemes = false;
            grpOpeningElement.TabIndex = ((int) (resources.GetObject("grpOpeningElement.TabIndex")));
            grpOpeningElement.Text = resources.GetString("grpOpeningElement.Text");
            grpOpeningElement.Visible = ((bool) (resources.GetObject("grpOpeningElement.Visible")));
            // 
            // lblElementFloorOffset
            // 
            lblElementFloorOffset.AccessibleDescription =
                resources.GetString("lblElementFloorOffset.AccessibleDescription");
            lblElementFloorOffset.AccessibleName = resources.GetString("lblElementFloorOffset.AccessibleName");
            lblElementFloorOffset.Anchor = (AnchorStyles) (resources.GetObject("lblElementFloorOffset.Anchor"));
            lblElementFloorOffset.AutoSize = ((bool) (resources.GetObject("lblElementFloorOffset.AutoSize")));
            lblElementFloorOffset.Dock = (DockStyle) (resources.GetObject("lblElementFloorOffset.Dock"));
            // This resource value for Enabled holds only until EnableWidgets first runs.
            lblElementFloorOffset.Enabled = ((bool) (resources.GetObject("lblElementFloorOffset.Enabled")));
            lblElementFloorOffset.Font = (Font) (resources.GetObject("lblElementFloorOffset.Font"));
            lblElementFloorOffset.Image = (Image) (resources.GetObject("lblElementFloorOffset.Image"));
            lblElementFloorOffset.ImageAlign = (ContentAlignment) (resources.GetObject("lblElementFloorOffset.ImageAlign"));
            lblElementFloorOffset.ImageIndex = ((int) (resources.GetObject("lblElementFloorOffset.ImageIndex")));
            lblElementFloorOffset.ImeMode = (ImeMode) (resources.GetObject("lblElementFloorOffset.ImeMode"));
            lblElementFloorOffset.Location = (Point) (resources.GetObject("lblElementFloorOffset.Location"));
            lblElementFloorOffset.Name = "lblElementFloorOffset";
            lblElementFloorOffset.RightToLeft = (RightToLeft) (resources.GetObject("lblElementFloorOffset.RightToLeft"));
            lblElementFloorOffset.Size = (Size) (resources.GetObject("lblElementFloorOffset.Size"));
            lblElementFloorOffset.TabIndex = ((int) (resources.GetObject("lblElementFloorOffset.TabIndex")));
            lblElementFloorOffset.Text = resources.GetString("lblElementFloorOffset.Text");
            lblElementFloorOffset.TextAlign = (ContentAlignment) (resources.GetObject("lblElementFloorOffset.TextAlign"));
            lblElementFloorOffset.Visible = ((bool) (resources.GetObject("lblElementFloorOffset.Visible")));
            // 
            // numElementFloorOffset
            // 
            numElementFloorOffset.AccessibleDescription =
                resources.GetString("numElementFloorOffset.AccessibleDescription");
            numElementFloorOffset.AccessibleName = resources.GetString("numElementFloorOffset.AccessibleName");
            numElementFloorOffset.Anchor = (AnchorStyles) (resources.GetObject("numElementFloorOffset.Anchor"));
            numElementFloorOffset.AutoScroll = ((bool) (resources.GetObject("numElementFloorOffset.AutoScroll")));
            numElementFloorOffset.AutoScrollMargin = (Size) (resources.GetObject("numElementFloorOffset.AutoScrollMargin"));
            numElementFloorOffset.AutoScrollMinSize =
                (Size) (resources.GetObject("numElementFloorOffset.AutoScrollMinSize"));
            // A transparent background lets the group box behind the editor show through.
            numElementFloorOffset.BackColor = Color.Transparent;
            numElementFloorOffset.BackgroundImage =
                (Image) (resources.GetObject("numElementFloorOffset.BackgroundImage"));
            numElementFloorOffset.Dock = (DockStyle) (resources.GetObject("numElementFloorOffset.Dock"));
            numElementFloorOffset.Enabled = ((bool) (resources.GetObject("numElementFloorOffset.Enabled")));
            numElementFloorOffset.Font = (Font) (resources.GetObject("numElementFloorOffset.Font"));
            numElementFloorOffset.ImeMode = (ImeMode) (resources.GetObject("numElementFloorOffset.ImeMode"));
            // Fixed in code at 24 rather than read from resources.
            numElementFloorOffset.LabelWidth = 24;
            numElementFloorOffset.Location = (Point) (resources.GetObject("numElementFloorOffset.Location"));
            // Editor limits of -10 and 10; UpdateDialogData copies Value into ElementFloorOffset
            // with no further check.
            numElementFloorOffset.MaxValue = 10D;
            numElementFloorOffset.MinValue = -10D;
            numElementFloorOffset.Name = "numElementFloorOffset";
            numElementFloorOffset.RightToLeft = (RightToLeft) (resources.GetObject("numElementFloorOffset.RightToLeft"));
            numElementFloorOffset.Size = (Size) (resources.GetObject("numElementFloorOffset.Size"));
            numElementFloorOffset.TabIndex = ((int) (resources.GetObject("numElementFloorOffset.TabIndex")));
            // Set before the ValueChanged handler is attached below, so this start value raises
            // nothing into OnVisualSubParamChanged; UpdateDialogData later replaces it with the
            // stored offset.
            numElementFloorOffset.Value = 1D;
            numElementFloorOffset.ValueType = NumericValueType.Length;
            numElementFloorOffset.Visible = ((bool) (resources.GetObject("numElementFloorOffset.Visible")));
            // Offset edits reach the inherited OnVisualSubParamChanged handler.
            numElementFloorOffset.ValueChanged += OnVisualSubParamChanged;
            // 
            // chkAutoElementFloorOffset
            // 
            chkAutoElementFloorOffset.AccessibleDescription =
                resources.GetString("chkAutoElementFloorOffset.AccessibleDescription");
            chkAutoElementFloorOffset.AccessibleName = resources.GetString("chkAutoElementFloorOffset.AccessibleName");
            chkAutoElementFloorOffset.Anchor = (AnchorStyles) (resources.GetObject("chkAutoElementFloorOffset.Anchor"));
            chkAutoElementFloorOffset.BackgroundImage =
                (Image) (resources.GetObject("chkAutoElementFloorOffset.BackgroundImage"));
            chkAutoElementFloorOffset.Dock = (DockStyle) (resources.GetObject("chkAutoElementFloorOffset.Dock"));
            chkAutoElementFloorOffset.Enabled = ((bool) (resources.GetObject("chkAutoElementFloorOffset.Enabled")));
            chkAutoElementFloorOffset.Font = (Font) (resources.GetObject("chkAutoElementFloorOffset.Font"));
            chkAutoElementFloorOffset.ImeMode = (ImeMode) (resources.GetObject("chkAutoElementFloorOffset.ImeMode"));
            chkAutoElementFloorOffset.Location = (Point) (resources.GetObject("chkAutoElementFloorOffset.Location"));
            chkAutoElementFloorOffset.Name = "chkAutoElementFloorOffset";
            chkAutoElementFloorOffset.RightToLeft =
                (RightToLeft) (resources.GetObject("chkAutoElementFloorOffset.RightToLeft"));
            chkAutoElementFloorOffset.Size = (Size) (resources.GetObject("chkAutoElementFloorOffset.Size"));
            chkAutoElementFloorOffset.TabIndex = ((int) (resources.GetObject("chkAutoElementFloorOffset.TabIndex")));
            chkAutoElementFloorOffset.Text = resources.GetString("chkAutoElementFloorOffset.Text");
            chkAutoElementFloorOffset.Visible = ((bool) (resources.GetObject("chkAutoElementFloorOffset.Visible")));
            // Hooked up after all checkbox properties are applied, so building the checkbox
            // triggers no handler call.
            chkAutoElementFloorOffset.CheckedChanged += OnVisualSubParamChanged;
            // 
            // this
            // 
            AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            AccessibleName = resources.GetString("$this.AccessibleName");
            AutoScroll = ((bool) (resources.GetObject("$this.AutoScroll")));
            AutoScrollMargin = (Size) (resources.GetObject("$this.AutoScrollMargin"));
            AutoScrollMinSize = (Size) (resources.GetObject("$this.AutoScrollMinSize"));
            BackgroundImage = (Image) (resources.GetObject("$this.BackgroundImage"));
            // The group box is the page's only child control; the label, editor and checkbox sit
            // inside it.
            Controls.Add(grpOpeningElement);
            Enabled = ((bool) (resources.GetObject("$this.Enabled")));
            Font = (Font) (resources.GetObject("$this.Font"));
            ImeMode = (ImeMode) (resources.GetObject("$this.ImeMode"));
            Location = (Point) (resources.GetObject("$this.Location"));
            Name = "OpeningObjectPage";
            RightToLeft = (RightToLeft) (resources.GetObject("$this.RightToLeft"));
            // Same Size and Text resources that the preInitialize constructor reads, now applied
            // to the built page.
            Size = (Size) (resources.GetObject("$this.Size"));
            Text = resources.GetString("$this.Text");
            ((System.ComponentModel.ISupportInitialize) (grpOpeningElement)).EndInit();
            // ResumeLayout(false) ends the suspension without forcing an immediate layout pass.
            grpOpeningElement.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (numElementFloorOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this)).EndInit();
            // Ends the page's layout suspension in the same way, with no immediate layout pass.
            ResumeLayout(false);
        }

        #endregion
    }
}
