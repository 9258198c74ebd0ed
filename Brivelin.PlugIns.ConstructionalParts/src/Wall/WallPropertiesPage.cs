/*
 * Edits the properties of a single wall: type, length, width and height, per-face materials and
 * texture transforms, paneling thickness, face and reveal line styles, and bearing depth. Controls
 * are built either in the constructor or later in PostInitialize. OnInitDialogPage then fills the
 * lists from the BaseWallProperties held in Data, finds any layout properties among the dialog
 * data objects, and subscribes the wall to their thickness changes. UpdateDialogData copies values
 * between the controls and the properties in either direction. The updatingDialogData flag blocks
 * re-entry while controls are being set. Combo face indices map to material indices, with material
 * 2 skipped for inner walls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements.Layer;
using System.Collections.Generic;
using Brivelin.CyAEC;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// zeigt Eigenschaften des Wandelements und der Wandschichten an.
	/// </summary>
	public partial class WallPropertiesPage : CyUserDialogPage
	{
		#region Designer variables
		private System.Windows.Forms.GroupBox grpCommon;
		private System.Windows.Forms.Label lblWallType;
		private System.Windows.Forms.ComboBox cboWallType;
		private System.Windows.Forms.GroupBox grpDimensions;
		private Brivelin.CyGUI.Controls.NumericEditor edtWidth;
		private System.Windows.Forms.Label lblWidth;
		private System.Windows.Forms.Label lblLength;
		private Brivelin.CyGUI.Controls.NumericEditor edtLength;
		private System.Windows.Forms.Label lblHeight;
		private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
		private System.Windows.Forms.Label lblAdjustment;
		private System.Windows.Forms.ComboBox cboAdjustment;
		private System.Windows.Forms.RadioButton rbHeight;
		private System.Windows.Forms.RadioButton rbHeightAutomatic;
		private System.Windows.Forms.GroupBox grpWallSides;
		private System.Windows.Forms.Button btnTransfer;
		private LinePropertiesPreview prvLineProperties;
		private System.Windows.Forms.Label lblLineProperties;
		private System.Windows.Forms.Label lblWallFace;
		private System.Windows.Forms.ComboBox cboWallFace;
		private Brivelin.CyCore.Graphics3D.TextureTransformSelector textureTransformSelector;
		private Brivelin.CyAEC.Materials.AECMaterialSelector aecMaterialSelector;
		private System.Windows.Forms.GroupBox grpRevealLines;
		private System.Windows.Forms.Label lblRevealLineProps;
		private LinePropertiesPreview prvRevealLineProps;
        private System.Windows.Forms.GroupBox grpBearingDepth;
        private NumericEditor edtBearingDepth;
        private System.Windows.Forms.Label lblBearingDepth;
        private System.Windows.Forms.Label lblMaterial;
        private NumericEditor edtPanelingThickness;
        private System.Windows.Forms.Label lblPanelingThickness;
        /// <summary>
        /// When checked, UpdateDialogData takes the bearing depth from the linked layout properties
        /// and disables edtBearingDepth.
        /// </summary>
        private System.Windows.Forms.CheckBox chkUseLayoutBearing;
		#endregion
		#region Private Variables
		// saved private variables for comparison in WallPropertiesPage.UpdateDialogData
		private double savedWidth;
		// outward shift of wall centerline to get same length after changing wall width
		private double centerAdjustment;
		// handle material selector wall side problems
		private bool isInnerWall;
		// for moving textures
		private int textureTransformSubParamIndex;
        // layout properties linked to the wall
        private BaseLayoutProperties sourceLayoutProps;
		private readonly System.ComponentModel.Container components;
				
		#endregion
		#region Enums

		/// <summary>
		/// The values match the item order of cboAdjustment, so SelectedIndex is compared with them
		/// directly; Center is index 1.
		/// </summary>
		public enum ReferenceSide
		{
			Left = 0,
			Center,
			Right
		}

		#endregion
		#region Private methods

        /// <summary>
        /// applies the defaults of the selected wall type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnCheckIntersectionMode( object sender, EventArgs e )
		{
			// Returns early when the combo already shows the wall's current type. That is the case
			// when UpdateDialogData or SetWallTypes sets SelectedIndex from the properties, so
			// only a user change runs the rest.
			BaseWallProperties props = this.Data as BaseWallProperties;
			if( props == null )
				return;
			if( cboWallType.SelectedIndex == (int) props.WallType )
				return;
			// The combo index is passed as the wall type key. Both the wall template and the
			// layout template must exist for the change to be applied.
			BaseWallProperties optProps = (BaseWallProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties( typeof( BaseWall ),
				cboWallType.SelectedIndex, typeof( BaseWallProperties ) );
            BaseLayoutProperties layoutProfile = (BaseLayoutProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseWall),
                cboWallType.SelectedIndex, typeof(BaseLayoutProperties));
            if (optProps == null || layoutProfile == null)
				return;
			props.WallType = optProps.WallType;
			// The intersection mode is taken over only for bearing outer walls; every other type
			// keeps its current mode.
			if( optProps.WallType == WallType.BearingOuterWall )
				props.IntersectionMode = optProps.IntersectionMode;
            
            if (sourceLayoutProps != null)
                sourceLayoutProps.CopyValuesFrom(layoutProfile);
            // Setting the width editor raises its change events, so the new thickness also goes
            // through the width handlers before the page reports a change.
            edtWidth.Value = layoutProfile.Thickness;

			OnDialogPageChanged( this, e );
		}

		/// <summary>
		/// finds the layout properties among the dialog data objects
		/// </summary>
		private BaseLayoutProperties FindLayoutProperties()
		{
			// Returns the first BaseLayoutProperties found, or null if there is none; null turns
			// off all layout linking in this page.
			BaseLayoutProperties layoutProps = null;
			foreach( CyDialogData data in this.Data.DialogDataObjects )
			{
				layoutProps = data as BaseLayoutProperties;
				if( layoutProps != null )
					break;
			}
			return layoutProps;
		}

		/// <summary>
		/// sets the wall types
		/// </summary>
		/// <param name="e">wall properties</param>
		private void SetWallTypes( BaseWallProperties e )
		{
            // Item i describes type index i. Casts elsewhere treat the combo index as the WallType
            // value. Types outside NonBearingWall..InnerFur leave nothing selected.
            for (int i = 0; i < 5; i++)             // just 5 types for now
				cboWallType.Items.Add( e.GetTypeDescription( i ) );
			// disable if creation mode
			if( e.Parent == null || e.WallType == WallType.OuterBeam || e.WallType == WallType.InnerBeam )
				cboWallType.Enabled = false;
			// select current wall type
            if ((int)e.WallType >= (int)WallType.NonBearingWall && (int)e.WallType <= (int)WallType.InnerFur)
                cboWallType.SelectedIndex = (int)e.WallType;
		}

		/// <summary>
		/// initializes combobox for wallsides
		/// </summary>
		/// <param name="e">wall properties</param>
        private void SetWallProperties(BaseWallProperties e)
        {
            // The properties are passed in directly and checked for null here.
            if (e == null)
                return;

            // for inner walls omit left side
            int materialIndex = 2;
            // Set by reference in GetMatWallFaceDescription; the last material reported as core
            // becomes the start selection, otherwise material 2 is used.
            bool isCoreMaterial = false;
            for (int i = 0; i < e.Materials.Count; i++)
            {

                // For inner walls material 2 gets no combo entry, so combo entries from index 2 on
                // are one lower than their material index.
                if (isInnerWall && i == 2)
                {
                    continue;
                }
                // Setting SelectedIndex below raises OnMaterialSelected, but during initialization
                // updatingDialogData is set and that handler returns. That is why the material
                // index and selector are set here directly.
                cboWallFace.Items.Add(e.GetMatWallFaceDescription(i, ref isCoreMaterial));
                if (isCoreMaterial)
                    materialIndex = i;
            }
			// current wall side
            if (isInnerWall && materialIndex >= 2)
                cboWallFace.SelectedIndex = materialIndex - 1;
            else
                cboWallFace.SelectedIndex = materialIndex;

            // index for material array
            textureTransformSubParamIndex = materialIndex;
            // Example: inner wall, four materials, core at 3. The combo shows materials 0, 1 and
            // 3, so SelectedIndex is 2, and the material index stays 3.
            if( e.Materials.Count > 0 )
			    aecMaterialSelector.InitializeSelection( e.Materials, materialIndex );
		}

		/// <summary>
		/// UpdateDialogData re-enables the combo once the width differs from savedWidth.
		/// OnWallPropertiesInitializing enables it when a width edit starts on an existing wall.
		/// </summary>
		private void InitializeWallAdjustment()
		{
			// always center wall adjustment
			cboAdjustment.SelectedIndex = 1;
			cboAdjustment.Enabled = false;
		}

		#endregion
		/// <summary>
		/// Initializes a new instance of the <see cref="WallPropertiesPage"/> class.
		/// </summary>
        public WallPropertiesPage()
            : this(false)
        {
		}

        /// <summary>
        /// Height applied while automatic height is checked; replaced in OnInitDialogPage by the
        /// wall's or story's height.
        /// </summary>
        private double storyHeight = 2.8;

		/// <summary>
		/// Initializes a new instance of the <see cref="WallPropertiesPage"/> class.
		/// </summary>
		public WallPropertiesPage( bool preInitialize )
		{
			// Pre-initialization only reads size and title from the resources and creates no
			// controls; PostInitialize must follow before the page is used.
			if(preInitialize) 
			{
				preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WallPropertiesPage));
				preInitSize = (System.Drawing.Size)(resources.GetObject("$this.Size"));
				preInitText = resources.GetString("$this.Text");
			}
			else
			{
				InitializeControls();
			}
		}

		/// <summary>
		/// completes a pre-initialized page
		/// </summary>
		public override void PostInitialize()
		{
			// The base part runs before the controls are created.
			base.PostInitialize();
			InitializeControls();
		}

		/// <summary>
		/// creates the controls and connects their change events with the page
		/// </summary>
		private void InitializeControls()
		{
			// Must run first: the event hookups below need the controls it creates.
			InitializeComponent();
			this.cboWallType.SelectedIndexChanged += new EventHandler( OnCheckIntersectionMode );
			// ValueChanging fires before the new width lands, so the adjustment combo can be
			// enabled beforehand.
			this.edtWidth.ValueChanging += new EventHandler( OnWallPropertiesInitializing );
			// Size, height mode and paneling count as visual changes, while adjustment, bearing
			// depth and line styles count as non-visual.
			this.edtWidth.ValueChanged += new EventHandler( OnVisualParamChanged );
			this.edtHeight.ValueChanged += new EventHandler( OnVisualParamChanged );
			this.rbHeight.CheckedChanged += new EventHandler( OnVisualParamChanged );
			this.rbHeightAutomatic.CheckedChanged += new EventHandler( OnVisualParamChanged );
			this.cboAdjustment.SelectedIndexChanged += new EventHandler( OnNonVisualParamChanged );
			this.edtBearingDepth.ValueChanged += new EventHandler( OnNonVisualParamChanged );
			this.chkUseLayoutBearing.CheckedChanged += new EventHandler( OnNonVisualParamChanged );
			this.edtPanelingThickness.ValueChanged += new EventHandler( OnVisualParamChanged );
			this.cboWallFace.SelectedIndexChanged += new EventHandler( OnMaterialSelected );
			this.btnTransfer.Click += new EventHandler( OnTransferClicked );
			this.prvLineProperties.PropertiesChanged += new PropertiesChangedEventHandler( PreviewFace );
			this.prvRevealLineProps.PropertiesChanged += new PropertiesChangedEventHandler( PreviewRevealLine );
			this.textureTransformSelector.TextureTransformed += new EventHandler( OnTextureTransformed );
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

            // Data is still read after base disposal to detach the thickness handler. A newly
            // built delegate removes the earlier one because delegates are equal when target and
            // method match.
            BaseWallProperties props = this.Data as BaseWallProperties;
			if ( sourceLayoutProps != null && props != null)
			{
                sourceLayoutProps.ThicknessChanged -= new ThicknessChangedFunc(props.OnThicknessChanged);
			}
		}

		/// <summary>
		/// fills the controls from the wall properties
		/// </summary>
		protected override void OnInitDialogPage( object sender, CyInitDialogEventArgs e )
		{
			// Length is shown but never edited on this page.
			edtLength.Enabled = false;
			BaseWallProperties props = this.Data as BaseWallProperties;
			if( props == null )
				return;
			// Thickness at opening; later widths are compared with it to enable the adjustment and
			// to compute the centerline shift.
			savedWidth = props.Thickness;
			BaseWall wall = props.Parent as BaseWall;
			// Must be known before SetWallProperties, which skips a face for inner walls; bearers
			// and walls without a document count as not inner.
			if( wall != null && !( wall is BaseBearer ) && wall.Document != null )
				isInnerWall = wall.IsInnerWall();
			// story height for automatic wall height
			storyHeight = props.Height;
			// The story height, when available, overrides the wall's own height as the automatic
			// height.
			if( wall != null && wall.ParentStory != null )
				storyHeight = wall.ParentStory.Height;
			sourceLayoutProps = FindLayoutProperties();
			// Suppresses UpdateDialogData and OnMaterialSelected while the lists are filled; the
			// finally block clears the flag even if filling throws.
			updatingDialogData = true;
			try
			{
				SetWallTypes( props );
				SetWallProperties( props );
				InitializeWallAdjustment();
				// The face preview edits its own object; values reach the wall only through
				// UpdateDialogData or the transfer button.
				prvLineProperties.LineProperties = new LineProperties();
				// The reveal preview starts on the wall's own reveal line object.
				prvRevealLineProps.LineProperties = props.RevealLineProps;
				// Uses the material index chosen in SetWallProperties.
				textureTransformSelector.TextureTransform = props.TextureTransformList[textureTransformSubParamIndex];
			}
			finally
			{
				updatingDialogData = false;
			}
			// Subscribed only after filling; Dispose removes this handler again.
			if( sourceLayoutProps != null )
				sourceLayoutProps.ThicknessChanged += new ThicknessChangedFunc( props.OnThicknessChanged );
			base.OnInitDialogPage( sender, e );
		}

		/// <summary>
		/// exchanges values between the controls and the wall properties
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			// A nested call raised by control changes during an update does nothing.
			if( updatingDialogData )
				return UpdateDialogDataResult.None;
			BaseWallProperties props = this.Data as BaseWallProperties;
			if( props == null )
				return UpdateDialogDataResult.Failed;
			updatingDialogData = true;
			UpdateDialogDataResult result;
			try
			{
				if( updateDialogData )
				{
					// controls to properties
					if( cboWallType.Enabled )
						props.WallType = (WallType)cboWallType.SelectedIndex;
					// Height is first taken from the editor, then overwritten with storyHeight in
					// automatic mode.
					props.Length = edtLength.Value;
					props.Thickness = edtWidth.Value;
					props.AutoHeight = rbHeightAutomatic.Checked;
					props.Height = edtHeight.Value;
					if( rbHeightAutomatic.Checked )
						props.Height = storyHeight;
					// Paneling and face line styles exist only for the outer faces, combo index 2
					// and up.
					if( cboWallFace.SelectedIndex >= 2 )
					{
						// Example: inner wall, combo 2 gives material 3, so entry 1. An index
						// outside the list falls back to entry 0, and an empty list is skipped.
						int whichMaterial = textureTransformSubParamIndex - 2;
						if( whichMaterial >= 0 && whichMaterial < props.PanelingThickness.Count )
							props.PanelingThickness[whichMaterial] = edtPanelingThickness.Value;
						else if( props.PanelingThickness.Count > 0 )
							props.PanelingThickness[0] = edtPanelingThickness.Value;

						LineProperties faceProperties = null;
						if( whichMaterial >= 0 && whichMaterial < props.WallFaceLineProps.Count )
							faceProperties = props.WallFaceLineProps[whichMaterial];
						else if( props.WallFaceLineProps.Count > 0 )
							faceProperties = props.WallFaceLineProps[0];
						if( faceProperties != null )
							faceProperties.CopyValuesFrom( prvLineProperties.LineProperties );
					}
					props.RevealLineProps.CopyValuesFrom( prvRevealLineProps.LineProperties );
					props.UseLayoutBearing = chkUseLayoutBearing.Checked;
					// With layout bearing on, the layout depth is pushed into the editor first, so
					// the editor read below returns that same value.
					if( sourceLayoutProps != null )
					{
						if( props.UseLayoutBearing )
						{
							props.BearingDepth = sourceLayoutProps.BearingDepth;
							edtBearingDepth.Value = props.BearingDepth;
						}
						props.BearingDepth = edtBearingDepth.Value;
						// The layout is refitted to the new thickness after every write-back.
						sourceLayoutProps.AdjustLayout( props.Thickness );
					}
					result = UpdateDialogDataResult.DataUpdated;
				}
				else
				{
					// properties to controls
					if( cboWallType.Enabled )
						cboWallType.SelectedIndex = (int)props.WallType;
					rbHeightAutomatic.Checked = props.AutoHeight;
					rbHeight.Checked = !props.AutoHeight;
					edtBearingDepth.Value = props.BearingDepth;
					// Reset so inner faces, and faces without a paneling entry, show 0.
					edtPanelingThickness.Value = 0;
					if( cboWallFace.SelectedIndex >= 2 )
					{
						int whichMaterial = textureTransformSubParamIndex - 2;
						if( whichMaterial >= 0 && whichMaterial < props.PanelingThickness.Count )
							edtPanelingThickness.Value = props.PanelingThickness[whichMaterial];
						else if( props.PanelingThickness.Count > 0 )
							edtPanelingThickness.Value = props.PanelingThickness[0];

						if( whichMaterial >= 0 && whichMaterial < props.WallFaceLineProps.Count )
							prvLineProperties.LineProperties.CopyValuesFrom( props.WallFaceLineProps[whichMaterial] );
						else if( props.WallFaceLineProps.Count > 0 )
							prvLineProperties.LineProperties.CopyValuesFrom( props.WallFaceLineProps[0] );
						prvLineProperties.Invalidate();
					}
					if( sourceLayoutProps != null )
					{
						// A linked layout's thickness overrides the wall's thickness before the
						// width editor is filled.
						props.Thickness = sourceLayoutProps.Thickness;
						if( props.UseLayoutBearing )
						{
							chkUseLayoutBearing.Checked = true;
							props.BearingDepth = sourceLayoutProps.BearingDepth;
							edtBearingDepth.Value = sourceLayoutProps.BearingDepth;
						}
					}
					else
					{
						chkUseLayoutBearing.Checked = false;
					}
					edtLength.Value = props.Length;
					edtWidth.Value = props.Thickness;
					edtHeight.Value = props.Height;
					prvRevealLineProps.LineProperties.CopyValuesFrom( props.RevealLineProps );
					prvRevealLineProps.Invalidate();
					result = UpdateDialogDataResult.ControlsUpdated;
				}
				// Runs in both directions, so the stored offset always matches the current width
				// and reference side.
				SetCenterLineAdjustment( props );
				// The adjustment combo stays disabled while the width is close to the opening
				// width.
				cboAdjustment.Enabled = !Brivelin.CyMath.Util.NearEqual( savedWidth, props.Thickness );
				edtHeight.Enabled = rbHeight.Checked;
				// The bearing editor is locked whenever the layout depth is used.
				edtBearingDepth.Enabled = !props.UseLayoutBearing;
			}
			finally
			{
				updatingDialogData = false;
			}
			return result;
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WallPropertiesPage));
			this.grpCommon = new System.Windows.Forms.GroupBox();
			this.cboWallType = new System.Windows.Forms.ComboBox();
			this.lblWallType = new System.Windows.Forms.Label();
			this.grpDimensions = new System.Windows.Forms.GroupBox();
			this.rbHeight = new System.Windows.Forms.RadioButton();
			this.rbHeightAutomatic = new System.Windows.Forms.RadioButton();
			this.cboAdjustment = new System.Windows.Forms.ComboBox();
			this.lblAdjustment = new System.Windows.Forms.Label();
			this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtLength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblWidth = new System.Windows.Forms.Label();
			this.lblLength = new System.Windows.Forms.Label();
			this.grpWallSides = new System.Windows.Forms.GroupBox();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.edtPanelingThickness = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblPanelingThickness = new System.Windows.Forms.Label();
			this.aecMaterialSelector = new Brivelin.CyAEC.Materials.AECMaterialSelector();
			this.cboWallFace = new System.Windows.Forms.ComboBox();
			this.textureTransformSelector = new Brivelin.CyCore.Graphics3D.TextureTransformSelector();
			this.lblWallFace = new System.Windows.Forms.Label();
			this.lblLineProperties = new System.Windows.Forms.Label();
			this.btnTransfer = new System.Windows.Forms.Button();
			this.prvLineProperties = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.grpRevealLines = new System.Windows.Forms.GroupBox();
			this.prvRevealLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
			this.lblRevealLineProps = new System.Windows.Forms.Label();
            this.grpBearingDepth = new System.Windows.Forms.GroupBox();
            this.chkUseLayoutBearing = new System.Windows.Forms.CheckBox();
            this.edtBearingDepth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblBearingDepth = new System.Windows.Forms.Label();
			this.grpCommon.SuspendLayout();
			this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLength)).BeginInit();
			this.grpWallSides.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtPanelingThickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).BeginInit();
			this.grpRevealLines.SuspendLayout();
            this.grpBearingDepth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtBearingDepth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
            // 
            // grpCommon
            // 
            this.grpCommon.Controls.Add(this.cboWallType);
            this.grpCommon.Controls.Add(this.lblWallType);
            resources.ApplyResources(this.grpCommon, "grpCommon");
            this.grpCommon.Name = "grpCommon";
            this.grpCommon.TabStop = false;
            // 
            // cboWallType
            // 
            this.cboWallType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboWallType, "cboWallType");
            this.cboWallType.Name = "cboWallType";
            // 
            // lblWallType
            // 
            resources.ApplyResources( this.lblWallType, "lblWallType" );
            this.lblWallType.Name = "lblWallType";
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.rbHeight);
            this.grpDimensions.Controls.Add(this.rbHeightAutomatic);
            this.grpDimensions.Controls.Add(this.cboAdjustment);
            this.grpDimensions.Controls.Add(this.lblAdjustment);
            this.grpDimensions.Controls.Add(this.edtHeight);
            this.grpDimensions.Controls.Add(this.lblHeight);
            this.grpDimensions.Controls.Add(this.edtWidth);
            this.grpDimensions.Controls.Add(this.edtLength);
            this.grpDimensions.Controls.Add(this.lblWidth);
            this.grpDimensions.Controls.Add(this.lblLength);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.TabStop = false;
            // 
            // rbHeight
            // 
            resources.ApplyResources(this.rbHeight, "rbHeight");
            this.rbHeight.Name = "rbHeight";
            this.rbHeight.TabStop = true;
            this.rbHeight.UseVisualStyleBackColor = true;
            // 
            // rbHeightAutomatic
            // 
            resources.ApplyResources(this.rbHeightAutomatic, "rbHeightAutomatic");
            this.rbHeightAutomatic.Checked = true;
            this.rbHeightAutomatic.Name = "rbHeightAutomatic";
            this.rbHeightAutomatic.TabStop = true;
            this.rbHeightAutomatic.UseVisualStyleBackColor = true;
            // 
            // cboAdjustment
            // 
            this.cboAdjustment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAdjustment.Items.AddRange(new object[] {
            resources.GetString("cboAdjustment.Items"),
            resources.GetString("cboAdjustment.Items1"),
            resources.GetString("cboAdjustment.Items2")});
            resources.ApplyResources(this.cboAdjustment, "cboAdjustment");
            this.cboAdjustment.Name = "cboAdjustment";
            // 
            // lblAdjustment
            // 
            resources.ApplyResources( this.lblAdjustment, "lblAdjustment" );
            this.lblAdjustment.Name = "lblAdjustment";
            // 
            // edtHeight
            // 
            this.edtHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.edtHeight, "edtHeight");
            this.edtHeight.MaxValue = 1000;
            this.edtHeight.MinValue = 0.01;
            this.edtHeight.Name = "edtHeight";
            this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblHeight
            // 
            resources.ApplyResources( this.lblHeight, "lblHeight" );
            this.lblHeight.Name = "lblHeight";
            // 
            // edtWidth
            // 
            this.edtWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.edtWidth, "edtWidth");
            this.edtWidth.MinValue = 0.001;
            this.edtWidth.Name = "edtWidth";
            this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // edtLength
            // 
            this.edtLength.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.edtLength, "edtLength");
            this.edtLength.MaxValue = 1000;
            this.edtLength.MinValue = 0.001;
            this.edtLength.Name = "edtLength";
            this.edtLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblWidth
            // 
            resources.ApplyResources( this.lblWidth, "lblWidth" );
            this.lblWidth.Name = "lblWidth";
            // 
            // lblLength
            // 
            resources.ApplyResources( this.lblLength, "lblLength" );
            this.lblLength.Name = "lblLength";
            // 
            // grpWallSides
            // 
            this.grpWallSides.Controls.Add(this.lblMaterial);
            this.grpWallSides.Controls.Add(this.edtPanelingThickness);
            this.grpWallSides.Controls.Add(this.lblPanelingThickness);
            this.grpWallSides.Controls.Add(this.aecMaterialSelector);
            this.grpWallSides.Controls.Add(this.cboWallFace);
            this.grpWallSides.Controls.Add(this.textureTransformSelector);
            this.grpWallSides.Controls.Add(this.lblWallFace);
            this.grpWallSides.Controls.Add(this.lblLineProperties);
            this.grpWallSides.Controls.Add(this.btnTransfer);
            this.grpWallSides.Controls.Add(this.prvLineProperties);
            resources.ApplyResources(this.grpWallSides, "grpWallSides");
            this.grpWallSides.Name = "grpWallSides";
            this.grpWallSides.TabStop = false;
            // 
            // lblMaterial
            // 
            resources.ApplyResources( this.lblMaterial, "lblMaterial" );
            this.lblMaterial.Name = "lblMaterial";
            // 
            // edtPanelingThickness
            // 
            this.edtPanelingThickness.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.edtPanelingThickness, "edtPanelingThickness");
            this.edtPanelingThickness.Name = "edtPanelingThickness";
            this.edtPanelingThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblPanelingThickness
            // 
            resources.ApplyResources( this.lblPanelingThickness, "lblPanelingThickness" );
            this.lblPanelingThickness.Name = "lblPanelingThickness";
            // 
            // aecMaterialSelector
            // 
            resources.ApplyResources(this.aecMaterialSelector, "aecMaterialSelector");
            this.aecMaterialSelector.Name = "aecMaterialSelector";

            this.aecMaterialSelector.MaterialChanged += new System.EventHandler( this.OnMaterialChanged );
            // 
            // cboWallFace
            // 
            this.cboWallFace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboWallFace, "cboWallFace");
            this.cboWallFace.Name = "cboWallFace";
            // 
            // textureTransformSelector
            // 
            resources.ApplyResources(this.textureTransformSelector, "textureTransformSelector");
            this.textureTransformSelector.Name = "textureTransformSelector";
            this.textureTransformSelector.TextureTransform = null;
            // 
            // lblWallFace
            // 
            resources.ApplyResources( this.lblWallFace, "lblWallFace" );
            this.lblWallFace.Name = "lblWallFace";
            // 
            // lblLineProperties
            // 
            resources.ApplyResources( this.lblLineProperties, "lblLineProperties" );
            this.lblLineProperties.Name = "lblLineProperties";
            // 
            // btnTransfer
            // 
            resources.ApplyResources( this.btnTransfer, "btnTransfer" );
            this.btnTransfer.Name = "btnTransfer";
            // 
            // prvLineProperties
            // 
            this.prvLineProperties.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
            this.prvLineProperties.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.prvLineProperties, "prvLineProperties");
            this.prvLineProperties.Name = "prvLineProperties";
            this.prvLineProperties.TabStop = false;
            // 
            // grpRevealLines
            // 
            this.grpRevealLines.Controls.Add(this.prvRevealLineProps);
            this.grpRevealLines.Controls.Add(this.lblRevealLineProps);
            resources.ApplyResources(this.grpRevealLines, "grpRevealLines");
            this.grpRevealLines.Name = "grpRevealLines";
            this.grpRevealLines.TabStop = false;
            // 
            // prvRevealLineProps
            // 
            this.prvRevealLineProps.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
            this.prvRevealLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.prvRevealLineProps, "prvRevealLineProps");
            this.prvRevealLineProps.Name = "prvRevealLineProps";
            this.prvRevealLineProps.TabStop = false;
            // 
            // lblRevealLineProps
            // 
            resources.ApplyResources(this.lblRevealLineProps, "lblRevealLineProps");
            this.lblRevealLineProps.Name = "lblRevealLineProps";
            // 
            // grpBearingDepth
            // 
            this.grpBearingDepth.Controls.Add(this.chkUseLayoutBearing);
            this.grpBearingDepth.Controls.Add(this.edtBearingDepth);
            this.grpBearingDepth.Controls.Add(this.lblBearingDepth);
            resources.ApplyResources(this.grpBearingDepth, "grpBearingDepth");
            this.grpBearingDepth.Name = "grpBearingDepth";
            this.grpBearingDepth.TabStop = false;
            // 
            // chkUseLayoutBearing
            // 
            resources.ApplyResources( this.chkUseLayoutBearing, "chkUseLayoutBearing" );
            this.chkUseLayoutBearing.Name = "chkUseLayoutBearing";
            // 
            // edtBearingDepth
            // 
            this.edtBearingDepth.BackColor = System.Drawing.Color.Transparent;
            this.edtBearingDepth.Name = "edtBearingDepth";
            resources.ApplyResources( this.edtBearingDepth, "edtBearingDepth" );
            this.edtBearingDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblBearingDepth
            // 
            resources.ApplyResources( this.lblBearingDepth, "lblBearingDepth" );
            this.lblBearingDepth.Name = "lblBearingDepth";
            // 
            // WallPropertiesPage
            // 
            this.Controls.Add(this.grpRevealLines);
            this.Controls.Add(this.grpBearingDepth);
            this.Controls.Add(this.grpWallSides);
            this.Controls.Add(this.grpCommon);
            this.Controls.Add(this.grpDimensions);
            this.Name = "WallPropertiesPage";
			resources.ApplyResources( this, "$this" );
			this.grpCommon.ResumeLayout(false);
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLength)).EndInit();
			this.grpWallSides.ResumeLayout(false);
			this.grpWallSides.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtPanelingThickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aecMaterialSelector)).EndInit();
			this.grpRevealLines.ResumeLayout(false);
            this.grpBearingDepth.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.edtBearingDepth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#region ChangeMonitoring and visual updates
		/// <summary>
		/// sets the visible flag for the selected face to material selector
		/// </summary>
		private void OnMaterialChanged( object sender, EventArgs e )
		{
			// always keep visible flag
			if( ( aecMaterialSelector.Material.MaterialFlags & MaterialFlags.MaterialFlagVisible ) != MaterialFlags.MaterialFlagVisible )
			{
				// The material chosen in the selector is always kept visible, whatever the user
				// picked.
				aecMaterialSelector.Material.MaterialFlags |= MaterialFlags.MaterialFlagVisible;
			}
			// notify visual changes
			OnVisualSubParamChanged( sender, e );
		}

		/// <summary>
		/// Line style edits in either preview are reported as non-visual page changes.
		/// </summary>
		void PreviewFace(object sender, PropertiesPreviewEventArgs e)
		{
			OnNonVisualParamChanged(sender, e);
		}

		void PreviewRevealLine(object sender, PropertiesPreviewEventArgs e)
		{
            OnNonVisualParamChanged(sender, e);
		}

		/// <summary>
		/// transfer line properties to all wall faces
		/// </summary>
		private void OnTransferClicked( object sender, EventArgs e )
		{
			BaseWallProperties props = this.Data as BaseWallProperties;
			if( props == null )
				return;
			// Only after a Yes answer is the preview style copied into every face entry.
			if( MessageBox.Show( this,
				ResourceHelper.GetString( "strTransferLinedates" ), 
				ResourceHelper.GetString( "strCaptionTransferLinedates" ), 
				MessageBoxButtons.YesNo ) == DialogResult.Yes )
			{
				// copy the line properties to each wall face
				foreach( LineProperties faceProperties in  props.WallFaceLineProps )
					faceProperties.CopyValuesFrom( prvLineProperties.LineProperties );
			}
		}

		/// <summary>
		/// enable wall adjustment when wall properties start changing
		/// </summary>
		private void OnWallPropertiesInitializing( object sender, EventArgs e )
		{
			// already enabled
			if( cboAdjustment.Enabled )
				return;
			// Enables the combo only for an existing wall, but reports the coming change in every
			// case.
			BaseWallProperties props = this.Data as BaseWallProperties;
			if( props == null )
				return;
			BaseWall wall = props.Parent as BaseWall;
			if( wall != null )
				cboAdjustment.Enabled = true;
			// notify
			base.OnDialogPageChanging( this, e );
		}

		/// <summary>
		/// calculate a new center line base point
		/// </summary>
		/// <param name="wp">wall properties</param>
		private void SetCenterLineAdjustment( BaseWallProperties wp )
		{
			// centered wall needs no adjustment
			if( cboAdjustment.SelectedIndex == (int)ReferenceSide.Center )
			{
				// A centered reference keeps the centerline in place whatever the width.
				wp.CenterLineAdjustment.CopyValuesFrom( Vector3.zeroVector );
			}
			else
			{
				// no wall changes while initializing properties
				if( wp != null && wp.Parent != null )
				{
					BaseWall wall = wp.Parent as BaseWall;
					if( wall == null )
						return;
					// calculate new base point
					double newWidth = wp.Thickness;
					// Half the width change. Example: width 0.24 to 0.30 gives 0.03.
					centerAdjustment = 0.5 * ( newWidth - savedWidth );
					Vector2 baseAdjust = new Vector2();
					// The plan direction is scaled by the shift, then turned perpendicular to get
					// the offset across the wall.
					baseAdjust.x = wall.Direction.x;                                   // direction in plan
					baseAdjust.y = wall.Direction.y;
					baseAdjust.Multiply( centerAdjustment );
					baseAdjust.Perpendicular();            // get perpendicular direction
					// invert
					if( cboAdjustment.SelectedIndex == (int)ReferenceSide.Left
						&& wall.SelectedWallSide == WallFaceLocation.LocRight )
						baseAdjust.Invert();
					// invert
					if( cboAdjustment.SelectedIndex == (int)ReferenceSide.Right
						&& wall.SelectedWallSide == WallFaceLocation.LocLeft )
						baseAdjust.Invert();
					// store new offset
					wp.CenterLineAdjustment.x = baseAdjust.x;
					wp.CenterLineAdjustment.y = baseAdjust.y;
				}
			}
		}

		private void OnMaterialSelected(object sender, EventArgs e)
		{
            if (updatingDialogData)
                return;
			BaseWallProperties props = this.Data as BaseWallProperties;
			if( props == null )
				return;
            // Turns the combo index back into a material index: for inner walls, combo 2 and up
            // adds 1, so combo 2 becomes material 3.
            textureTransformSubParamIndex = cboWallFace.SelectedIndex;
			if( isInnerWall && cboWallFace.SelectedIndex >= 2 )
				textureTransformSubParamIndex = cboWallFace.SelectedIndex + 1;
            // paneling thickness and line properties only for the outer wall faces
            edtPanelingThickness.Value = 0;
            // Disabled first and re-enabled only for outer faces, so inner faces cannot get
            // paneling or line styles.
            edtPanelingThickness.Enabled = false;
            prvLineProperties.Enabled = false;
            if (cboWallFace.SelectedIndex >= 2)
            {
                int whichMaterial = textureTransformSubParamIndex - 2;
                edtPanelingThickness.Enabled = true;
                if (whichMaterial >= 0 && whichMaterial < props.PanelingThickness.Count)
                    edtPanelingThickness.Value = props.PanelingThickness[whichMaterial];
                else if (props.PanelingThickness.Count > 0)
                    edtPanelingThickness.Value = props.PanelingThickness[0];

                // faces
                prvLineProperties.Enabled = true;
                if (whichMaterial >= 0 && whichMaterial < props.WallFaceLineProps.Count)
                    prvLineProperties.LineProperties.CopyValuesFrom(props.WallFaceLineProps[whichMaterial]);
                else if (props.WallFaceLineProps.Count > 0)
                    prvLineProperties.LineProperties.CopyValuesFrom(props.WallFaceLineProps[0]);
                prvLineProperties.Invalidate();
            }
			// The selector and texture transform follow the chosen material, so texture edits go
			// to that entry of TextureTransformList.
			aecMaterialSelector.InitializeSelection( props.Materials, textureTransformSubParamIndex );
			textureTransformSelector.TextureTransform = props.TextureTransformList[textureTransformSubParamIndex];
		}
		#endregion
	}
}
