/*
 * Binds a WindowRepresentationProperties object to the top-view page's controls. With
 * preInitialize the constructor only reads the page's size and text and leaves building the
 * controls to PostInitialize; otherwise it builds them at once. OnInitDialogPage hands the
 * property objects to the previews. UpdateDialogData copies every other value between controls and
 * data in the direction its flag selects. Every control change is forwarded to
 * base.OnNonVisualParamChanged.
 */
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    #region WindowRepTopViewPage

    public partial class WindowRepTopViewPage : CyUserDialogPage
    {
        #region Construction, destruction

        public WindowRepTopViewPage()
            : this(false)
        {
        }

        /// <summary>
        /// When preInitialize is true, no controls exist and every control field is null until
        /// PostInitialize calls initialize. Only preInitSize and preInitText are available before
        /// then.
        /// </summary>
        public WindowRepTopViewPage(bool preInitialize)
        {
            if (preInitialize)
            {
                this.preInitialized = true;

                global::System.Resources.ResourceManager globalResMgr = new global::System.Resources.ResourceManager(typeof(global::Brivelin.PlugIns.ConstructionalParts.Openings.WindowRepTopViewPage));
                this.preInitSize = ((global::System.Drawing.Size)(globalResMgr.GetObject("$this.Size")));
                this.preInitText = globalResMgr.GetString("$this.Text");
            }
            else
                this.initialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion // Construction, destruction

        /// <summary>
        /// The base class's PostInitialize runs before the controls are built.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();

            this.initialize();
        }

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // The previews receive the property objects from wp; this method does not copy them.
            // If Data is another type, the previews are left unchanged.
            WindowRepresentationProperties wp = this.Data as WindowRepresentationProperties;

            if (wp != null)
            {
                this.prvTopViewLineProps.LineProperties = wp.TopViewLineProps;
                this.prvTopViewFillProps.FillProperties = wp.TopViewFillProps;
                this.prvInnerEdgeLineProps.LineProperties = wp.InnerEdgeLineProps;
                this.prvOuterEdgeLineProps.LineProperties = wp.OuterEdgeLineProps;
            }

            base.OnInitDialogPage(sender, e);
        }		
		
		/// <summary>
		/// Passing true writes the controls into wp and returns PageDataChanged. Passing false
		/// loads wp into the controls and returns DialogDataChanged. The method returns
		/// CheckPageData when Data is not a WindowRepresentationProperties object, and Nop when
		/// called while already running.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Prevent re-entrance:
			if (this.updatingDialogData)
				return UpdateDialogDataResult.Nop;

			WindowRepresentationProperties wp = this.Data as WindowRepresentationProperties;

			if (wp == null)
				return UpdateDialogDataResult.CheckPageData;

			// The flag is set before any control is written because assigning Value or Checked
			// raises the ValueChanged and CheckedChanged handlers attached in initialize.
			this.updatingDialogData = true;

			UpdateDialogDataResult result;

			if (updateDialogData)
            {
                // Each option set's Value is unboxed as an int before the enum cast, so it must
                // hold one of the DataValues set in initComponents.
                wp.RepresentationType = (OpeningRepresentationType)this.optRepresentationType.Value;
                wp.DefaultRepresentationType = (WindowRepresentationProperties.WindowRepresentationType)this.optDefaultRepresentation.Value;
                wp.LineDistance = this.numLineDistance.Value;
                wp.JambWidth = this.numJambWidth.Value;
                wp.UseRabbetDepth = this.chkUseRabbetDepth.Checked;
                wp.ScaleWidth = (OpeningRepresentationProperties.ScaleWidthType)this.optScaleWidth.Value;
                wp.ScaleWidthValue = this.numScaleWidth.Value;
                wp.ScaleDepth = (OpeningRepresentationProperties.ScaleDepthType)this.optScaleDepth.Value;
                wp.ScaleDepthValue = this.numScaleDepth.Value;
                wp.Offset.x = this.numOffsetX.Value;
                wp.Offset.y = this.numOffsetY.Value;
                wp.ShowSillText = this.chkShowSillText.Checked;
                wp.ShowSillTextDimension = this.chkShowSillTextDimension.Checked;
                wp.ShowFinishedSillHeight = this.chkShowFinishedSillHeight.Checked;

                result = UpdateDialogDataResult.PageDataChanged;
            }
            else
            {
                this.optRepresentationType.Value = (int)wp.RepresentationType;
                this.optDefaultRepresentation.Value = (int)wp.DefaultRepresentationType;
                this.numLineDistance.Value = wp.LineDistance;
                this.numJambWidth.Value = wp.JambWidth;
                this.chkUseRabbetDepth.Checked = wp.UseRabbetDepth;
                this.optScaleWidth.Value = (int)wp.ScaleWidth;
                this.numScaleWidth.Value = wp.ScaleWidthValue;
                this.optScaleDepth.Value = (int)wp.ScaleDepth;
                this.numScaleDepth.Value = wp.ScaleDepthValue;
                this.numOffsetX.Value = wp.Offset.x;
                this.numOffsetY.Value = wp.Offset.y;
                this.chkShowSillText.Checked = wp.ShowSillText;
                this.chkShowSillTextDimension.Checked = wp.ShowSillTextDimension;
                this.chkShowFinishedSillHeight.Checked = wp.ShowFinishedSillHeight;

                result = UpdateDialogDataResult.DialogDataChanged;
            }

            // This runs in both directions, so the dimension box is disabled whenever the
            // sill-text box is unchecked.
            this.chkShowSillTextDimension.Enabled = this.chkShowSillText.Checked;

            this.updatingDialogData = false;

            return result;
        }

        private void OnPropertiesChanged(object sender, PropertiesPreviewEventArgs e)
        {
            base.OnNonVisualParamChanged(sender, e);
        }

        private void initialize()
        {
            // initComponents must run first because the handlers below attach to the controls it
            // creates. Property values set inside initComponents therefore never reach these
            // handlers.
            this.initComponents();

            this.optRepresentationType.ValueChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.chkShowSillText.CheckedChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.chkShowSillTextDimension.CheckedChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.chkShowFinishedSillHeight.CheckedChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.optDefaultRepresentation.ValueChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.numJambWidth.ValueChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.numLineDistance.ValueChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.chkUseRabbetDepth.CheckedChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.optScaleDepth.ValueChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.optScaleWidth.ValueChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.numScaleDepth.ValueChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.numScaleWidth.ValueChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.numOffsetX.ValueChanged += new System.EventHandler(base.OnNonVisualParamChanged);
            this.numOffsetY.ValueChanged += new System.EventHandler(base.OnNonVisualParamChanged);
        }
    }
    #endregion // WindowRepTopViewPage
}
