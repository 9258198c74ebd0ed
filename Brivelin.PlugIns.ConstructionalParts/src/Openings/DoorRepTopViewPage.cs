/*
 * Builds and drives a settings page for how a door is drawn in top view, moving values in both
 * directions between a DoorRepresentationProperties object held in Data and the page's controls.
 * With preInitialize the constructor only reads the page size and caption from resources, and the
 * controls are built later in PostInitialize. OnInitDialogPage fills the predefined-representation
 * list from the enum and gives the line and fill objects to the preview controls. UpdateDialogData
 * copies controls to data or data to controls, is guarded against re-entry, and ends by
 * recomputing which controls are enabled. Every editor's change event, including the previews',
 * goes to OnNonVisualParamChanged.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using Brivelin.CyPlugIn;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Openings;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    public partial class DoorRepTopViewPage : CyUserDialogPage
    {
        
        /// <summary>
        /// Passes false, so the controls are created and wired at once.
        /// </summary>
        public DoorRepTopViewPage():
            this(false)
        {
        }

        public DoorRepTopViewPage(bool preInitialize):base()
        {
            // With true, InitializeComponent is skipped and only "$this.Size" and "$this.Text" are
            // read from the resources the designer also uses, so the page can report its size and
            // caption before any control exists; PostInitialize must run before the page is used.
            if (preInitialize == true)
            {
                this.preInitialized = true;
                ResourceManager myRM = new ResourceManager(typeof(DoorRepTopViewPage));
                this.preInitSize = (System.Drawing.Size)myRM.GetObject("$this.Size");
                this.preInitText= myRM.GetString("$this.Text");
            }
            else InitializeComponent_PostInitialized();
        }

        /// <summary>
        /// Disposes the designer's components container along with the page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Completes a deferred construction; on a page built with preInitialize false the controls
        /// already exist, so this would create them and attach their handlers a second time.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            this.InitializeComponent_PostInitialized();
        }

        #region overridden CyUserDialogPage Methods

        protected override void OnInitDialogPage(object sender, CyGUI.Base.CyInitDialogEventArgs e)
        {
            // collect text representation of predefined representations
            this.cboPredefinedPresentation.Items.Clear();
            // Items are added in GetValues order, and UpdateDialogData casts SelectedIndex
            // straight to PredefinedRepresentationType, so index and enum value agree only while
            // the enum's values run 0, 1, 2… in that order; for example the third item gives
            // (PredefinedRepresentationType)2.
            Array types = Enum.GetValues(typeof(PredefinedRepresentationType));
            foreach (object type in types)
            {
                // Each entry's text is looked up under "strPredef" followed by the enum member's
                // name; clearing first keeps a repeated init from doubling the list.
                this.cboPredefinedPresentation.Items.Add(
                    ResourceHelper.GetString(string.Format("strPredef{0}", type)));
            }
            // set initial values for representation controls
            DoorRepresentationProperties data =
                this.Data as DoorRepresentationProperties;
            // With no door data the previews keep their current objects.
            if (data != null)
            {
                this.prvTopViewLineProps.LineProperties = data.TopViewLineProps;
                this.prvTopViewFillProps.FillProperties = data.TopViewFillProps;
                this.prvInnerEdgeLineProps.LineProperties = data.InnerEdgeLineProps;
                this.prvOuterEdgeLineProps.LineProperties = data.OuterEdgeLineProps;
            }
            base.OnInitDialogPage(sender, e);
        }

        protected override CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Returns failed while an update is already running, so the change events raised by
            // setting controls in the data-to-controls branch cannot start a nested update if a
            // handler calls back in.
            if (this.updatingDialogData) return UpdateDialogDataResult.failed;

            DoorRepresentationProperties data = this.Data as DoorRepresentationProperties;
            // Returns before the flag is set, so this early exit leaves updatingDialogData false.
            if (data == null) return UpdateDialogDataResult.preInitialized;

            this.updatingDialogData = true;
            UpdateDialogDataResult result;
            if (updateDialogData)
            {
                // update PlugIn data from dialog
                data.RepresentationType = (OpeningRepresentationType)this.optRepresentationType.Value;
                // Option-set values map straight onto enum values; the designer gives these items
                // data values 0 to 2.
                data.DefaultRepresentationType = (DoorRepresentationProperties.DoorRepresentationType)
                    this.optDefaultRepresentation.Value;
                data.DoubleLineDoor = chkDoubleLineDoor.Checked;
                data.LineDistance = numLineDistance.Value;
                data.PredefinedRepresentation = (PredefinedRepresentationType)
                    cboPredefinedPresentation.SelectedIndex;
                data.ScaleWidth = (OpeningRepresentationProperties.ScaleWidthType)
                    this.optScaleWidth.Value;
                data.ScaleWidthValue = numScaleWidth.Value;
                data.ScaleDepth = (OpeningRepresentationProperties.ScaleDepthType)
                    this.optScaleDepth.Value;
                data.ScaleDepthValue = numScaleDepth.Value;
                data.Offset.x = numOffsetX.Value;
                data.Offset.y = numOffsetY.Value;
                // The page shows a "show" box while the data stores "hide", so the value is
                // inverted both ways.
                data.HideDoorSideParts = !this.chkShowSideParts.Checked;
                // Side parts use the window representation enum; its option set has four items
                // with data values 0 to 3.
                data.SidePartRepresentationType = (WindowRepresentationProperties.WindowRepresentationType)
                    this.optSidePartRepresentation.Value;
                data.SidePartLineDistance = numSidePartLineDistance.Value;
                data.SidePartJambWidth = numSidePartJambWidth.Value;
                data.SidePartUseRabbetDepth = this.chkSidePartUseRabbetDepth.Checked;
                result = UpdateDialogDataResult.updated;
            }
            else
            {
                // update dialog from PlugIn data
                this.optRepresentationType.Value = (int)data.RepresentationType;
                this.optDefaultRepresentation.Value = (int)data.DefaultRepresentationType;
                chkDoubleLineDoor.Checked = data.DoubleLineDoor;
                numLineDistance.Value = data.LineDistance;
                // Needs the list filled by OnInitDialogPage first; an index past the item count
                // makes the ComboBox throw.
                cboPredefinedPresentation.SelectedIndex = (int)data.PredefinedRepresentation;
                this.optScaleWidth.Value = (int)data.ScaleWidth;
                this.numScaleWidth.Value = data.ScaleWidthValue;
                this.optScaleDepth.Value= (int)data.ScaleDepth;
                this.numScaleDepth.Value = data.ScaleDepthValue;
                numOffsetX.Value = data.Offset.x;
                numOffsetY.Value = data.Offset.y;
                this.chkShowSideParts.Checked = !data.HideDoorSideParts;
                this.optSidePartRepresentation.Value = (int)data.SidePartRepresentationType;
                this.numSidePartLineDistance.Value = data.SidePartLineDistance;
                this.numSidePartJambWidth.Value = data.SidePartJambWidth;
                this.chkSidePartUseRabbetDepth.Checked= data.SidePartUseRabbetDepth;
                result = UpdateDialogDataResult.initialized;
            }
            // enable disable based on given data
            EnableDisableCtrls(data);         
            // Cleared only after EnableDisableCtrls, which reads the controls' new states rather
            // than the data.
            this.updatingDialogData = false;
            return result;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Routes preview-control edits through the same change notification as the other editors.
        /// </summary>
        private void EventHandler_PropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            this.OnNonVisualParamChanged(sender, e);
        }

        #endregion

        #region Other private methods

        /// <summary>
        /// InitializeComponent must come first because the handlers need the controls, and wiring
        /// them afterwards keeps the designer's initial values from raising change notifications.
        /// </summary>
        private void InitializeComponent_PostInitialized()
        {
            this.InitializeComponent();
            this.optRepresentationType.ValueChanged += 
                new EventHandler(this.OnNonVisualParamChanged);
            this.optDefaultRepresentation.ValueChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.chkDoubleLineDoor.CheckedChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.numLineDistance.ValueChanged += 
                new EventHandler(this.OnNonVisualParamChanged);
            this.cboPredefinedPresentation.SelectedIndexChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.optScaleDepth.ValueChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.optScaleWidth.ValueChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.numScaleDepth.ValueChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.numScaleWidth.ValueChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.numOffsetY.ValueChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.numOffsetX.ValueChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.chkShowSideParts.CheckedChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.optSidePartRepresentation.ValueChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.numSidePartLineDistance.ValueChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.numSidePartJambWidth.ValueChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
            this.chkSidePartUseRabbetDepth.CheckedChanged +=
                new EventHandler(this.OnNonVisualParamChanged);
        }

        private void EnableDisableCtrls(DoorRepresentationProperties data)
        {
            if (data == null) return;
            // The first default-representation option (CheckedIndex 0) disables the double-line
            // box and the predefined list. For example, option 1 with the box checked enables the
            // line-distance label and editor, while option 0 disables the box and so also disables
            // the distance controls even when it stays checked.
            this.chkDoubleLineDoor.Enabled =
                this.optDefaultRepresentation.CheckedIndex != 0;
            this.lblLineDistance.Enabled =
                this.chkDoubleLineDoor.Checked && this.chkDoubleLineDoor.Enabled;
            this.numLineDistance.Enabled =
                this.chkDoubleLineDoor.Checked && this.chkDoubleLineDoor.Enabled;
            this.lblPredefinedPresentation.Enabled =
                this.optDefaultRepresentation.CheckedIndex != 0;
            this.cboPredefinedPresentation.Enabled =
                this.optDefaultRepresentation.CheckedIndex != 0;
            // The side-part editors are enabled only while side parts are shown.
            this.optSidePartRepresentation.Enabled =
                this.chkShowSideParts.Checked;
            this.numSidePartLineDistance.Enabled =
                this.chkShowSideParts.Checked;
            this.numSidePartJambWidth.Enabled =
                this.chkShowSideParts.Checked;
            this.chkSidePartUseRabbetDepth.Enabled =
                this.chkShowSideParts.Checked;
        }

        #endregion

    }
}
