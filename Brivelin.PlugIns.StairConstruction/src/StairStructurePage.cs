/*
 * Shows and edits the structure settings of a stair: the stair type, five dimensions, and a
 * material and texture transform for each of seven part slots. OnInitDialogPage fills the type
 * combo and all selectors from the BaseStairProperties held in Data. UpdateDialogData then moves
 * values one way or the other: it either copies the properties into the numeric editors, or checks
 * each editor value with CheckDblVal, stores it and writes it back. After either direction it
 * relabels the editors and switches which selector pair is visible for the chosen type. The shared
 * updatingDialogData flag stops these steps from re-entering or raising page-change events while
 * the page sets its own controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Materials;
using Infragistics.Win.Misc;

namespace Brivelin.PlugIns.StairConstruction
{
	/// <summary>
	/// Summary description for StairStructurePage.
	/// </summary>
	public partial class StairStructurePage : CyUserDialogPage
	{
		#region fields

		/// <summary>
		/// Set once in the constructor; picks the landing variant of each stair type whenever
		/// UpdateDialogData writes StairType.
		/// </summary>
		private bool isLandingStair = false; //Is stair page 2 for a landing;

		/// <summary>
		/// Dispose releases this only when it is not null, and InitializeComponent never assigns
		/// it.
		/// </summary>
		private Container components;
		/// <summary>
		/// Holds every material label, selector and texture control; grpCommon holds the five
		/// numeric editors and their labels.
		/// </summary>
		private UltraGroupBox grpMaterial;
		private TextureTransformSelector texTfrmStringboard;
		private AECMaterialSelector matSlctrStringboard;
		private TextureTransformSelector texTfrmStep;
		private AECMaterialSelector matSlctrStep;
		/// <summary>
		/// The CoveringNStep and FlightpanelNStringboard pairs are shown for type 01 and the Step
		/// and Stringboard pairs for type 02, all in grpMaterial, so only their visibility changes
		/// between types.
		/// </summary>
		private TextureTransformSelector texTfrmFlightpanelNStringboard;
		private AECMaterialSelector matSlctrFlightpanelNStringboard;
		/// <summary>
		/// Shared by both pairs; UpdateDialogData rewrites its text from resources to suit the
		/// current type, as it does lblCoveringNStep.
		/// </summary>
		private Label lblFlightpanelNStringboard;
		private Label lblCoveringNStep;
		private Label lblStaves;
		private Label lblHandrail;
		private TextureTransformSelector texTfrmCoveringNStep;
		private AECMaterialSelector matSlctrCoveringNStep;
		private TextureTransformSelector texTfrmStaves;
		private AECMaterialSelector matSlctrStaves;
		private Label lblNewel;
		private TextureTransformSelector texTfrmNewel;
		private AECMaterialSelector matSlctrNewel;
		private TextureTransformSelector texTfrmHandrail;
		private AECMaterialSelector matSlctrHandrail;
		private UltraGroupBox grpCommon;
		/// <summary>
		/// Disabled together with numDistanceStepToStringboard and both their labels while the type
		/// is 01.
		/// </summary>
		private NumericEditor numStringboardThickness;
		private NumericEditor numStepShoulder;
		private NumericEditor numDistanceStepToStringboard;
		private Label lblDistanceStepToStringboard;
		private Label lblStringboardThickness;
		private Label lblStepShoulder;
		/// <summary>
		/// Labelled as flight panel thickness for type 01 and stringboard width for type 02, but
		/// its value is stored in FlightpanelThickness in both cases.
		/// </summary>
		private NumericEditor numFlightpanelThicknessNStringboardWidth;
		/// <summary>
		/// Labelled as covering thickness for type 01 and step thickness for type 02, and stored in
		/// StepThickness either way.
		/// </summary>
		private NumericEditor numThicknessStepNCovering;
		private Label lblFlightpanelThicknessNStringboardWidth;
		private Label lblThicknessStepNCovering;
		/// <summary>
		/// DropDownList style limits the user to existing items, which are added only by
		/// AddStairTypeToView, not by the designer code.
		/// </summary>
		private ImageComboBox cboStairType;
		private Label label1;
		#endregion
		#region constructor
		/// <summary>
		/// Builds a non-landing page with its controls created at once.
		/// </summary>
		public StairStructurePage() : this(false)
		{
		}

		/// <summary>
		/// Passes false for preInitialize, so InitializeComponent runs in the constructor.
		/// </summary>
		public StairStructurePage(bool landingStair) : this(landingStair, false)
		{
		}

		/// <summary>
		/// With preInitialize only the page size and caption are read from resources. Controls are
		/// built later in PostInitialize, so fields stay null until then.
		/// </summary>
		public StairStructurePage(bool landingStair, bool preInitialize)
		{
			if (preInitialize)
			{
				this.preInitialized = true;
				// A plain ResourceManager reads just the two entries, so no controls are created
				// on this path.
				ResourceManager resources = new ResourceManager(typeof(StairStructurePage));
				this.preInitSize = (Size)resources.GetObject("$this.Size");
				this.preInitText = resources.GetString("$this.Text");
			}
			else
			{
				this.InitializeComponent();
			}

			// This is set after either branch, so it is valid before UpdateDialogData runs in both
			// paths.
			this.isLandingStair = landingStair;
		}
		#endregion
		#region virtual functions
		/// <summary>
		/// The components container is released before the base class disposes the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// TextureTransformList is indexed up to 6 here, so it needs at least seven entries, and
		/// Materials must accept the same seven slot indices.
		/// </summary>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// The as cast gives null when Data holds another type, which skips all loading.
			BaseStairProperties stairProperties = this.Data as BaseStairProperties;

			// With no materials nothing is loaded, not even the stair type items, but the base
			// handler still runs.
			if (stairProperties != null && stairProperties.Materials.Count > 0)
			{
				// This flag makes UpdateDialogData return NoDataUpdate and OnFormChanged return
				// early while selectors are filled. Without it each assignment below could fire a
				// page change mid-load. It must be cleared again at the end.
				this.updatingDialogData = true;
				//get StairType
				AddStairTypeToView(stairProperties);

				//init materials == init material tags
				this.matSlctrStaves.InitializeSelection(stairProperties.Materials, 2);
				// Slot indices are shared by Materials and TextureTransformList: 0 handrail, 1
				// newel, 2 staves, 3 covering/step, 4 step, 5 stringboard, 6
				// flightpanel/stringboard. A selector and its texture control must use the same
				// index.
				this.matSlctrNewel.InitializeSelection(stairProperties.Materials, 1);
				this.matSlctrHandrail.InitializeSelection(stairProperties.Materials, 0);
				//stair texture tags
				this.texTfrmStaves.TextureTransform = stairProperties.TextureTransformList[2];
				this.texTfrmNewel.TextureTransform = stairProperties.TextureTransformList[1];
				this.texTfrmHandrail.TextureTransform = stairProperties.TextureTransformList[0];

				//init materials
				this.matSlctrCoveringNStep.InitializeSelection(stairProperties.Materials, 3);
				// Both selector pairs for the two stair types are loaded here, because
				// UpdateDialogData only toggles their visibility and never reloads them.
				this.matSlctrFlightpanelNStringboard.InitializeSelection(stairProperties.Materials, 6);
				//init texture
				this.texTfrmCoveringNStep.TextureTransform = stairProperties.TextureTransformList[3];
				this.texTfrmFlightpanelNStringboard.TextureTransform = stairProperties.TextureTransformList[6];

				//init materials
				this.matSlctrStep.InitializeSelection(stairProperties.Materials, 4);
				this.matSlctrStringboard.InitializeSelection(stairProperties.Materials, 5);
				//init texture
				this.texTfrmStep.TextureTransform = stairProperties.TextureTransformList[4];
				this.texTfrmStringboard.TextureTransform = stairProperties.TextureTransformList[5];

				// base.OnInitDialogPage runs after the flag is cleared, so anything it triggers is
				// not suppressed.
				this.updatingDialogData = false;
			}
			base.OnInitDialogPage(sender, e);
		}

		/// <summary>
		/// Returns NoDataUpdate while busy, Cancel without stair data,
		/// DataUpdated_NoPartRegeneration after loading the editors, and DataUpdated after storing
		/// them. The StairType write below happens in both directions, so even a load pass stores
		/// the combo's choice.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// This call is ignored while another update or the initial load is running, so it
			// cannot re-enter.
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.NoDataUpdate;
			}
			BaseStairProperties stairProperties = this.Data as BaseStairProperties;
			if (stairProperties == null)
			{
				return UpdateDialogDataResult.Cancel;
			}

			// Set before any editor Value is assigned, so numStepShoulder_ValueChanged does not
			// report these assignments as user changes.
			this.updatingDialogData = true;

			//update stairType
			if (this.cboStairType.SelectedIndex == 0)
			{
				// Combo index 0 is type 01 and index 1 is type 02. Any other index, such as -1
				// with nothing selected, leaves StairType unchanged.
				if (isLandingStair)
					stairProperties.StairType = eStairType.LandingStairType01;
				else
					stairProperties.StairType = eStairType.StairType01;
			}
			else if (this.cboStairType.SelectedIndex == 1)
			{
				// On a landing page, for example, index 1 stores LandingStairType02 rather than
				// StairType02.
				if (isLandingStair)
					stairProperties.StairType = eStairType.LandingStairType02;
				else
					stairProperties.StairType = eStairType.StairType02;
			}

			UpdateDialogDataResult result;
			// When false, data flows from properties into the editors only and no range check is
			// made. When true, editor values are checked, stored, then written back.
			if (!updateDialogData)
			{
				this.numStepShoulder.Value = stairProperties.StepShoulder;
				this.numThicknessStepNCovering.Value = stairProperties.StepThickness;
				this.numFlightpanelThicknessNStringboardWidth.Value = stairProperties.FlightpanelThickness;
				this.numStringboardThickness.Value = stairProperties.StringboardThickness;
				this.numDistanceStepToStringboard.Value = stairProperties.DistanceStepToStringboard;
				result = UpdateDialogDataResult.DataUpdated_NoPartRegeneration;
			}
			else
			{
				// Each value is checked on its own, so one store pass can show up to five message
				// boxes. They appear in the order shoulder, step thickness, flight panel,
				// stringboard thickness, distance.
				double dbThisVal;
				//update StepShoulder
				dbThisVal = CheckDblVal(this.numStepShoulder.Value,
					0, 0.05);
				// Allowed range 0 to 0.05. For example, 0.08 followed by "No" in the warning
				// stores 0.05, and "Yes" stores 0.08.
				stairProperties.StepShoulder = dbThisVal;

				// update StepThickness
				dbThisVal = CheckDblVal(this.numThicknessStepNCovering.Value,
					0, 0.1);
				stairProperties.StepThickness = dbThisVal;

				//update FlightpanelThicknessNStringboardWidth
				dbThisVal = CheckDblVal(this.numFlightpanelThicknessNStringboardWidth.Value,
					0.01, 0.3);
				// This lower bound of 0.01 differs from the 0 used for the shoulder and thickness.
				stairProperties.FlightpanelThickness = dbThisVal;

				//update StringboardThickness
				dbThisVal = CheckDblVal(this.numStringboardThickness.Value,
					0.01, 0.2);
				// Stringboard thickness and distance are checked and stored even while their
				// editors are disabled for type 01.
				stairProperties.StringboardThickness = dbThisVal;
				// update DistanceStepToStringboard
				dbThisVal = CheckDblVal(this.numDistanceStepToStringboard.Value,
					0, 0.1);
				stairProperties.DistanceStepToStringboard = dbThisVal;

				// Writing back makes each editor show the value actually kept, which is the
				// clamped one when the user declined.
				this.numStepShoulder.Value = stairProperties.StepShoulder;
				this.numThicknessStepNCovering.Value = stairProperties.StepThickness;
				this.numFlightpanelThicknessNStringboardWidth.Value = stairProperties.FlightpanelThickness;
				this.numStringboardThickness.Value = stairProperties.StringboardThickness;
				this.numDistanceStepToStringboard.Value = stairProperties.DistanceStepToStringboard;

				result = UpdateDialogDataResult.DataUpdated;
			}

			//Change GUI for stairtype 01 and 03
			if (stairProperties.StairType == eStairType.LandingStairType01 ||
				stairProperties.StairType == eStairType.StairType01)
			{
				//disable components
				this.lblStringboardThickness.Enabled = false;
				// The type tested here is the one just written from the combo, or the previous
				// type when no item is selected.
				this.lblDistanceStepToStringboard.Enabled = false;
				this.numStringboardThickness.Enabled = false;
				this.numDistanceStepToStringboard.Enabled = false;
				//change label text
				this.lblThicknessStepNCovering.Text = ResourceHelper.GetString("strCoveringThickness");
				this.lblFlightpanelThicknessNStringboardWidth.Text = ResourceHelper.GetString("strFlightpanelThickness");
				this.lblCoveringNStep.Text = ResourceHelper.GetString("strCovering");
				this.lblFlightpanelNStringboard.Text = ResourceHelper.GetString("strFlightpanel");

				this.matSlctrCoveringNStep.Visible = true;
				this.matSlctrFlightpanelNStringboard.Visible = true;
				this.texTfrmCoveringNStep.Visible = true;
				this.texTfrmFlightpanelNStringboard.Visible = true;
				this.matSlctrStep.Visible = false;
				this.matSlctrStringboard.Visible = false;
				this.texTfrmStep.Visible = false;
				this.texTfrmStringboard.Visible = false;
			}
			// Change GUI for stairtype 02 und 04
			else if (stairProperties.StairType == eStairType.StairType02 ||
					 stairProperties.StairType == eStairType.LandingStairType02)
			{
				//enable components
				this.lblStringboardThickness.Enabled = true;
				this.lblDistanceStepToStringboard.Enabled = true;
				this.numStringboardThickness.Enabled = true;
				this.numDistanceStepToStringboard.Enabled = true;
				//change text
				this.lblThicknessStepNCovering.Text = ResourceHelper.GetString("strStepThickness");
				this.lblFlightpanelThicknessNStringboardWidth.Text = ResourceHelper.GetString("strStringboardWidth");
				this.lblCoveringNStep.Text = ResourceHelper.GetString("strSteps");
				this.lblFlightpanelNStringboard.Text = ResourceHelper.GetString("strStringboard");

				this.matSlctrCoveringNStep.Visible = false;
				this.matSlctrFlightpanelNStringboard.Visible = false;
				this.texTfrmCoveringNStep.Visible = false;
				this.texTfrmFlightpanelNStringboard.Visible = false;
				this.matSlctrStep.Visible = true;
				this.matSlctrStringboard.Visible = true;
				this.texTfrmStep.Visible = true;
				this.texTfrmStringboard.Visible = true;
			}

			// No return lies between setting the flag and this line, so both branches clear it.
			this.updatingDialogData = false;
			return result;
		}
		#endregion
		#region Private function
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(StairStructurePage));
			this.grpMaterial = new UltraGroupBox();
			this.texTfrmStringboard = new TextureTransformSelector();
			this.matSlctrStringboard = new AECMaterialSelector();
			this.texTfrmStep = new TextureTransformSelector();
			this.matSlctrStep = new AECMaterialSelector();
			this.lblFlightpanelNStringboard = new Label();
			this.texTfrmFlightpanelNStringboard = new TextureTransformSelector();
			this.matSlctrFlightpanelNStringboard = new AECMaterialSelector();
			this.lblCoveringNStep = new Label();
			this.texTfrmCoveringNStep = new TextureTransformSelector();
			this.matSlctrCoveringNStep = new AECMaterialSelector();
			this.lblStaves = new Label();
			this.texTfrmStaves = new TextureTransformSelector();
			this.matSlctrStaves = new AECMaterialSelector();
			this.lblNewel = new Label();
			this.texTfrmNewel = new TextureTransformSelector();
			this.matSlctrNewel = new AECMaterialSelector();
			this.lblHandrail = new Label();
			this.texTfrmHandrail = new TextureTransformSelector();
			this.matSlctrHandrail = new AECMaterialSelector();
			this.cboStairType = new ImageComboBox();
			this.label1 = new Label();
			this.grpCommon = new UltraGroupBox();
			this.numStringboardThickness = new NumericEditor();
			this.numStepShoulder = new NumericEditor();
			this.numDistanceStepToStringboard = new NumericEditor();
			this.lblDistanceStepToStringboard = new Label();
			this.lblStringboardThickness = new Label();
			this.lblStepShoulder = new Label();
			this.numFlightpanelThicknessNStringboardWidth = new NumericEditor();
			this.numThicknessStepNCovering = new NumericEditor();
			this.lblFlightpanelThicknessNStringboardWidth = new Label();
			this.lblThicknessStepNCovering = new Label();
			((ISupportInitialize)(this.grpMaterial)).BeginInit();
			this.grpMaterial.SuspendLayout();
			((ISupportInitialize)(this.matSlctrStringboard)).BeginInit();
			((ISupportInitialize)(this.matSlctrStep)).BeginInit();
			((ISupportInitialize)(this.matSlctrFlightpanelNStringboard)).BeginInit();
			((ISupportInitialize)(this.matSlctrCoveringNStep)).BeginInit();
			((ISupportInitialize)(this.matSlctrStaves)).BeginInit();
			((ISupportInitialize)(this.matSlctrNewel)).BeginInit();
			((ISupportInitialize)(this.matSlctrHandrail)).BeginInit();
			((ISupportInitialize)(this.grpCommon)).BeginInit();
			this.grpCommon.SuspendLayout();
			((ISupportInitialize)(this.numStringboardThickness)).BeginInit();
			((ISupportInitialize)(this.numStepShoulder)).BeginInit();
			((ISupportInitialize)(this.numDistanceStepToStringboard)).BeginInit();
			((ISupportInitialize)(this.numFlightpanelThicknessNStringboardWidth)).BeginInit();
			((ISupportInitialize)(this.numThicknessStepNCovering)).BeginInit();
			((ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpMaterial
			// 
			this.grpMaterial.Controls.Add(this.texTfrmStringboard);
			this.grpMaterial.Controls.Add(this.matSlctrStringboard);
			this.grpMaterial.Controls.Add(this.texTfrmStep);
			this.grpMaterial.Controls.Add(this.matSlctrStep);
			this.grpMaterial.Controls.Add(this.lblFlightpanelNStringboard);
			this.grpMaterial.Controls.Add(this.texTfrmFlightpanelNStringboard);
			this.grpMaterial.Controls.Add(this.matSlctrFlightpanelNStringboard);
			this.grpMaterial.Controls.Add(this.lblCoveringNStep);
			this.grpMaterial.Controls.Add(this.texTfrmCoveringNStep);
			this.grpMaterial.Controls.Add(this.matSlctrCoveringNStep);
			this.grpMaterial.Controls.Add(this.lblStaves);
			this.grpMaterial.Controls.Add(this.texTfrmStaves);
			this.grpMaterial.Controls.Add(this.matSlctrStaves);
			this.grpMaterial.Controls.Add(this.lblNewel);
			this.grpMaterial.Controls.Add(this.texTfrmNewel);
			this.grpMaterial.Controls.Add(this.matSlctrNewel);
			this.grpMaterial.Controls.Add(this.lblHandrail);
			this.grpMaterial.Controls.Add(this.texTfrmHandrail);
			this.grpMaterial.Controls.Add(this.matSlctrHandrail);
			resources.ApplyResources(this.grpMaterial, "grpMaterial");
			this.grpMaterial.Name = "grpMaterial";
			// 
			// texTfrmStringboard
			// 
			resources.ApplyResources(this.texTfrmStringboard, "texTfrmStringboard");
			this.texTfrmStringboard.Name = "texTfrmStringboard";
			this.texTfrmStringboard.TextureTransform = null;
			// 
			// matSlctrStringboard
			// 
			resources.ApplyResources(this.matSlctrStringboard, "matSlctrStringboard");
			this.matSlctrStringboard.Name = "matSlctrStringboard";
			// 
			// texTfrmStep
			// 
			resources.ApplyResources(this.texTfrmStep, "texTfrmStep");
			this.texTfrmStep.Name = "texTfrmStep";
			this.texTfrmStep.TextureTransform = null;
			// 
			// matSlctrStep
			// 
			resources.ApplyResources(this.matSlctrStep, "matSlctrStep");
			this.matSlctrStep.Name = "matSlctrStep";
			// 
			// lblFlightpanelNStringboard
			// 
			resources.ApplyResources(this.lblFlightpanelNStringboard, "lblFlightpanelNStringboard");
			this.lblFlightpanelNStringboard.Name = "lblFlightpanelNStringboard";
			// 
			// texTfrmFlightpanelNStringboard
			// 
			resources.ApplyResources(this.texTfrmFlightpanelNStringboard, "texTfrmFlightpanelNStringboard");
			this.texTfrmFlightpanelNStringboard.Name = "texTfrmFlightpanelNStringboard";
			this.texTfrmFlightpanelNStringboard.TextureTransform = null;
			// 
			// matSlctrFlightpanelNStringboard
			// 
			resources.ApplyResources(this.matSlctrFlightpanelNStringboard, "matSlctrFlightpanelNStringboard");
			this.matSlctrFlightpanelNStringboard.Name = "matSlctrFlightpanelNStringboard";
			// 
			// lblCoveringNStep
			// 
			resources.ApplyResources(this.lblCoveringNStep, "lblCoveringNStep");
			this.lblCoveringNStep.Name = "lblCoveringNStep";
			// 
			// texTfrmCoveringNStep
			// 
			resources.ApplyResources(this.texTfrmCoveringNStep, "texTfrmCoveringNStep");
			this.texTfrmCoveringNStep.Name = "texTfrmCoveringNStep";
			this.texTfrmCoveringNStep.TextureTransform = null;
			// 
			// matSlctrCoveringNStep
			// 
			resources.ApplyResources(this.matSlctrCoveringNStep, "matSlctrCoveringNStep");
			this.matSlctrCoveringNStep.Name = "matSlctrCoveringNStep";
			// 
			// lblStaves
			// 
			resources.ApplyResources(this.lblStaves, "lblStaves");
			this.lblStaves.Name = "lblStaves";
			// 
			// texTfrmStaves
			// 
			resources.ApplyResources(this.texTfrmStaves, "texTfrmStaves");
			this.texTfrmStaves.Name = "texTfrmStaves";
			this.texTfrmStaves.TextureTransform = null;
			// 
			// matSlctrStaves
			// 
			resources.ApplyResources(this.matSlctrStaves, "matSlctrStaves");
			this.matSlctrStaves.Name = "matSlctrStaves";
			// 
			// lblNewel
			// 
			resources.ApplyResources(this.lblNewel, "lblNewel");
			this.lblNewel.Name = "lblNewel";
			// 
			// texTfrmNewel
			// 
			resources.ApplyResources(this.texTfrmNewel, "texTfrmNewel");
			this.texTfrmNewel.Name = "texTfrmNewel";
			this.texTfrmNewel.TextureTransform = null;
			// 
			// matSlctrNewel
			// 
			resources.ApplyResources(this.matSlctrNewel, "matSlctrNewel");
			this.matSlctrNewel.Name = "matSlctrNewel";
			// 
			// lblHandrail
			// 
			resources.ApplyResources(this.lblHandrail, "lblHandrail");
			this.lblHandrail.Name = "lblHandrail";
			// 
			// texTfrmHandrail
			// 
			resources.ApplyResources(this.texTfrmHandrail, "texTfrmHandrail");
			this.texTfrmHandrail.Name = "texTfrmHandrail";
			this.texTfrmHandrail.TextureTransform = null;
			// 
			// matSlctrHandrail
			// 
			resources.ApplyResources(this.matSlctrHandrail, "matSlctrHandrail");
			this.matSlctrHandrail.Name = "matSlctrHandrail";
			// 
			// cboStairType
			// 
			this.cboStairType.DrawMode = DrawMode.OwnerDrawVariable;
			this.cboStairType.DropDownHeight = 160;
			this.cboStairType.DropDownStyle = ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboStairType, "cboStairType");
			this.cboStairType.Name = "cboStairType";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// grpCommon
			// 
			this.grpCommon.Controls.Add(this.numStringboardThickness);
			this.grpCommon.Controls.Add(this.numStepShoulder);
			this.grpCommon.Controls.Add(this.numDistanceStepToStringboard);
			this.grpCommon.Controls.Add(this.lblDistanceStepToStringboard);
			this.grpCommon.Controls.Add(this.lblStringboardThickness);
			this.grpCommon.Controls.Add(this.lblStepShoulder);
			this.grpCommon.Controls.Add(this.numFlightpanelThicknessNStringboardWidth);
			this.grpCommon.Controls.Add(this.numThicknessStepNCovering);
			this.grpCommon.Controls.Add(this.lblFlightpanelThicknessNStringboardWidth);
			this.grpCommon.Controls.Add(this.lblThicknessStepNCovering);
			resources.ApplyResources(this.grpCommon, "grpCommon");
			this.grpCommon.Name = "grpCommon";
			// 
			// numStringboardThickness
			// 
			this.numStringboardThickness.BackColor = Color.Transparent;
			this.numStringboardThickness.DecimalPlaces = -4;
			resources.ApplyResources(this.numStringboardThickness, "numStringboardThickness");
			this.numStringboardThickness.MaxValue = 10;
			this.numStringboardThickness.MinValue = 0.001;
			this.numStringboardThickness.Name = "numStringboardThickness";
			this.numStringboardThickness.Value = 1;
			this.numStringboardThickness.ValueType = NumericValueType.Decimal;
			// 
			// numStepShoulder
			// 
			this.numStepShoulder.BackColor = Color.Transparent;
			this.numStepShoulder.DecimalPlaces = -4;
			resources.ApplyResources(this.numStepShoulder, "numStepShoulder");
			this.numStepShoulder.MaxValue = 0.1;
			this.numStepShoulder.Name = "numStepShoulder";
			this.numStepShoulder.Value = 0.1;
			this.numStepShoulder.ValueType = NumericValueType.Decimal;
			this.numStepShoulder.ValueChanged += new EventHandler(this.numStepShoulder_ValueChanged);
			// 
			// numDistanceStepToStringboard
			// 
			this.numDistanceStepToStringboard.BackColor = Color.Transparent;
			this.numDistanceStepToStringboard.DecimalPlaces = -4;
			resources.ApplyResources(this.numDistanceStepToStringboard, "numDistanceStepToStringboard");
			this.numDistanceStepToStringboard.MaxValue = 10;
			this.numDistanceStepToStringboard.Name = "numDistanceStepToStringboard";
			this.numDistanceStepToStringboard.Value = 1;
			this.numDistanceStepToStringboard.ValueType = NumericValueType.Decimal;
			// 
			// lblDistanceStepToStringboard
			// 
			resources.ApplyResources(this.lblDistanceStepToStringboard, "lblDistanceStepToStringboard");
			this.lblDistanceStepToStringboard.Name = "lblDistanceStepToStringboard";
			// 
			// lblStringboardThickness
			// 
			resources.ApplyResources(this.lblStringboardThickness, "lblStringboardThickness");
			this.lblStringboardThickness.Name = "lblStringboardThickness";
			// 
			// lblStepShoulder
			// 
			resources.ApplyResources(this.lblStepShoulder, "lblStepShoulder");
			this.lblStepShoulder.Name = "lblStepShoulder";
			// 
			// numFlightpanelThicknessNStringboardWidth
			// 
			this.numFlightpanelThicknessNStringboardWidth.BackColor = Color.Transparent;
			this.numFlightpanelThicknessNStringboardWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numFlightpanelThicknessNStringboardWidth, "numFlightpanelThicknessNStringboardWidth");
			this.numFlightpanelThicknessNStringboardWidth.MaxValue = 0.5;
			this.numFlightpanelThicknessNStringboardWidth.MinValue = 0.1;
			this.numFlightpanelThicknessNStringboardWidth.Name = "numFlightpanelThicknessNStringboardWidth";
			this.numFlightpanelThicknessNStringboardWidth.Value = 0.5;
			this.numFlightpanelThicknessNStringboardWidth.ValueType = NumericValueType.Decimal;
			// 
			// numThicknessStepNCovering
			// 
			this.numThicknessStepNCovering.BackColor = Color.Transparent;
			this.numThicknessStepNCovering.DecimalPlaces = -4;
			resources.ApplyResources(this.numThicknessStepNCovering, "numThicknessStepNCovering");
			this.numThicknessStepNCovering.MaxValue = 0.25;
			this.numThicknessStepNCovering.MinValue = 0.001;
			this.numThicknessStepNCovering.Name = "numThicknessStepNCovering";
			this.numThicknessStepNCovering.Value = 0.25;
			this.numThicknessStepNCovering.ValueType = NumericValueType.Decimal;
			// 
			// lblFlightpanelThicknessNStringboardWidth
			// 
			resources.ApplyResources(this.lblFlightpanelThicknessNStringboardWidth, "lblFlightpanelThicknessNStringboardWidth");
			this.lblFlightpanelThicknessNStringboardWidth.Name = "lblFlightpanelThicknessNStringboardWidth";
			// 
			// lblThicknessStepNCovering
			// 
			resources.ApplyResources(this.lblThicknessStepNCovering, "lblThicknessStepNCovering");
			this.lblThicknessStepNCovering.Name = "lblThicknessStepNCovering";
			// 
			// StairStructurePage
			// 
			this.Controls.Add(this.grpCommon);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.grpMaterial);
			this.Controls.Add(this.cboStairType);
			this.Name = "StairStructurePage";
			resources.ApplyResources(this, "$this");
			((ISupportInitialize)(this.grpMaterial)).EndInit();
			this.grpMaterial.ResumeLayout(false);
			((ISupportInitialize)(this.matSlctrStringboard)).EndInit();
			((ISupportInitialize)(this.matSlctrStep)).EndInit();
			((ISupportInitialize)(this.matSlctrFlightpanelNStringboard)).EndInit();
			((ISupportInitialize)(this.matSlctrCoveringNStep)).EndInit();
			((ISupportInitialize)(this.matSlctrStaves)).EndInit();
			((ISupportInitialize)(this.matSlctrNewel)).EndInit();
			((ISupportInitialize)(this.matSlctrHandrail)).EndInit();
			((ISupportInitialize)(this.grpCommon)).EndInit();
			this.grpCommon.ResumeLayout(false);
			((ISupportInitialize)(this.numStringboardThickness)).EndInit();
			((ISupportInitialize)(this.numStepShoulder)).EndInit();
			((ISupportInitialize)(this.numDistanceStepToStringboard)).EndInit();
			((ISupportInitialize)(this.numFlightpanelThicknessNStringboardWidth)).EndInit();
			((ISupportInitialize)(this.numThicknessStepNCovering)).EndInit();
			((ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Returns the value unchanged when it lies in [dblMin, dblMax]. Outside it, a Yes/No box
		/// asks the user. "Yes" keeps the out-of-range value, and "No" or closing the box returns
		/// the nearer bound.
		/// </summary>
		private double CheckDblVal(double dbTempVal, double dblMin, double dblMax)
		{
			DialogResult dlgResult = DialogResult.None;
			// The message is the resource prefix followed directly by the bound in current-culture
			// format.
			string strMinVal = ResourceHelper.GetString("strMinText") + dblMin.ToString();
			// Both texts are built on every call, though at most one is shown.
			string strMaxVal = ResourceHelper.GetString("strMaxText") + dblMax.ToString();
			string strTitle = ResourceHelper.GetString("strMessCaption");
			MessageBoxButtons buttons = MessageBoxButtons.YesNo;
			MessageBoxIcon icon = MessageBoxIcon.Exclamation;
			// With YesNo buttons, Button1 is Yes, so pressing Enter keeps the out-of-range value.
			MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1;

			//Message about too small value
			if (dbTempVal < dblMin)
			{
				// For example, a step shoulder of -0.02 against a minimum of 0 shows the minimum
				// message.
				dlgResult = MessageBox.Show(strMinVal, strTitle, buttons, icon, defaultButton);
			}
			//Message about too big value
			else if (dbTempVal > dblMax)
			{
				dlgResult = MessageBox.Show(strMaxVal, strTitle, buttons, icon, defaultButton);
			}
			else
			{
				// A NaN value fails both comparisons and is returned here unchanged, without a
				// message.
				return dbTempVal;
			}

			//return if user said 'Yes'
			if (dlgResult == DialogResult.Yes)
			{
				// The user's value is returned as typed, and the caller stores it despite the
				// range.
				return dbTempVal;
			}

			//get nearest value
			return GetNearestValue(dbTempVal, dblMin, dblMax);
		}

		/// <summary>
		/// For example, a stringboard thickness of 0.25 against the range 0.01 to 0.2 returns 0.2,
		/// and 0.005 returns 0.01.
		/// </summary>
		private double GetNearestValue(double dbTempVal, double dblMin, double dblMax)
		{
			// Values below the range return dblMin, and values above it return dblMax.
			if (dbTempVal < dblMin)
				return dblMin;
			if (dbTempVal > dblMax)
				return dblMax;

			double dblDSVMin = dbTempVal - dblMin;
			double dblDSVMax = dbTempVal - dblMax;

			if (dblDSVMin < dblDSVMax)
			{
				return dblDSVMin;
			}
			else if (dblDSVMin == dblDSVMax)
			{
				return dblDSVMin;
			}
			return dblDSVMax;
		}

		/// <summary>
		/// Items are appended on every call, so repeated page initialisation adds further entries.
		/// When the stored type is none of the four, no item is selected.
		/// </summary>
		private void AddStairTypeToView(BaseStairProperties stairProperties)
		{
			//load stair type one
			ImageComboBoxItem liStairTypeOne = new ImageComboBoxItem(
							ResourceHelper.GetString("strStairType01"),
							ResourceHelper.LoadBitmap("imgStairType01"),
							"tag");

			//load stair type two
			ImageComboBoxItem liStairTypeTwo = new ImageComboBoxItem(
							ResourceHelper.GetString("strStairType02"),
							ResourceHelper.LoadBitmap("imgStairType02"),
							"tag");

			//add to combobox
			this.cboStairType.Items.Add(liStairTypeOne);
			// The order of these two Add calls fixes the index mapping that UpdateDialogData
			// relies on.
			this.cboStairType.Items.Add(liStairTypeTwo);

			//set view favorites
			if (stairProperties.StairType == eStairType.StairType01 ||
				stairProperties.StairType == eStairType.LandingStairType01)
			{
				// This runs while OnInitDialogPage holds updatingDialogData, so selecting an item
				// here does not report a page change.
				this.cboStairType.SelectedIndex = 0;
			}
			else if (stairProperties.StairType == eStairType.StairType02 ||
					 stairProperties.StairType == eStairType.LandingStairType02)
			{
				this.cboStairType.SelectedIndex = 1;
			}
		}

		/// <summary>
		/// Uses the same guard as numStepShoulder_ValueChanged, so the page's own updates do not
		/// reach the dialog as changes.
		/// </summary>
		private void OnFormChanged(object sender, EventArgs e)
		{
			if (this.updatingDialogData)
			{
				return;
			}
			// Reports a change to the dialog only when the page is not already updating its own
			// data.
			this.OnDialogPageChanged(this, null);
		}

		/// <summary>
		/// In InitializeComponent only numStepShoulder has its ValueChanged wired, so edits to the
		/// other four editors raise no page change through this page.
		/// </summary>
		private void numStepShoulder_ValueChanged(object sender, EventArgs e)
		{
			if (this.updatingDialogData)
			{
				return;
			}
			this.OnDialogPageChanged(this, null);
		}

		/// <summary>
		/// Pairs with the preInitialize constructor path. The other constructor path already calls
		/// InitializeComponent itself.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			// This builds the controls that the preInitialize constructor path skipped.
			this.InitializeComponent();
		}
		#endregion
	}
}
