/*
 * Shows a wizard page where the user sets the wall lengths of a room plan, the wall depth and
 * height, whether the lengths are inner or outer dimensions, and whether settings are saved, all
 * kept in a NewPlanData object. The constructor routes every editor, option and checkbox change to
 * OnWizardPageChanged. UpdateDialogData moves values between the controls and the data in either
 * direction, guarded by the updatingDialogData flag, and then refreshes the picture and which
 * length editors show. OnPageActivated takes the room type from the NewProjectData page, reloads
 * the controls and runs CheckWallDimensions, whose first error label decides in
 * OnFinishingDialogPage whether finishing is cancelled.
 */
namespace Brivelin.PlugIns.StartWizard
{
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Drawing;

	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Controls;

	using Brivelin.CyMath;
	using Brivelin.CyAEC;
	
	using Brivelin.CySolid;

	using Brivelin.CyNcStruct;
	using Brivelin.CyPlugIn;
	using Brivelin.PrilaZo;

	using App.Planning;

	public sealed class NewPlanPage : CyWizardPage
	{
		/// <summary>
		/// Both plan images are reloaded for the current room type on every UpdateDialogData call,
		/// and pbPlan shows the one that matches the checked radio button.
		/// </summary>
		Image imgRectangularOuter;
		Image imgRectangularInner;

		private IContainer components = null;
		private NumericEditor numL5;
		private NumericEditor numL4;
		private NumericEditor numL3;
		private NumericEditor numL2;
		private NumericEditor numL1;
		private Label lbl1;
		private Label lbl3;
		private Label lbl2;
		private Label lbl4;
		private Label lbl5;
		private Label lblWallDepth;
		private NumericEditor numWallDepth;
		private Label lblWallHeight;
		private RadioButton optOuterDimensions;
		private RadioButton optInnerDimensions;
		private PictureBox pbPlan;
		private GroupBox grpDimensions;
		private Label lblErrorInput;
		private Label lblErrorInput2;
		private GroupBox groupBox2;
		private CheckBox chkSaveSettings;
		private NumericEditor numWallHeight;
		private Panel pnlStoryDetails;

		#region Constructor

		public NewPlanPage() : base()
		{
			InitializeComponent();

			// Checking one radio button unchecks the other, so a single click raises this handler
			// once for each button.
			this.optOuterDimensions.CheckedChanged += this.OnWizardPageChanged;
			this.optInnerDimensions.CheckedChanged += this.OnWizardPageChanged;
			
			// Each numeric editor is hooked on both ValueChanging and ValueChanged, so one edit
			// can raise the handler more than once.
			this.numWallDepth.ValueChanged += this.OnWizardPageChanged;
			this.numWallDepth.ValueChanging += this.OnWizardPageChanged;
			this.numWallHeight.ValueChanged += this.OnWizardPageChanged;
			this.numWallHeight.ValueChanging += this.OnWizardPageChanged;
			
			this.numL5.ValueChanged += this.OnWizardPageChanged;
			this.numL5.ValueChanging += this.OnWizardPageChanged;
			this.numL4.ValueChanged += this.OnWizardPageChanged;
			this.numL4.ValueChanging += this.OnWizardPageChanged;
			this.numL3.ValueChanged += this.OnWizardPageChanged;
			this.numL3.ValueChanging += this.OnWizardPageChanged;
			this.numL2.ValueChanged += this.OnWizardPageChanged;
			this.numL2.ValueChanging += this.OnWizardPageChanged;
			this.numL1.ValueChanged += this.OnWizardPageChanged;
			this.numL1.ValueChanging += this.OnWizardPageChanged;

			this.chkSaveSettings.CheckedChanged += this.OnWizardPageChanged;


			this.Dock = DockStyle.Fill;

		}

		#endregion
		/// <summary>
		/// With updateDialogData true the controls are written into the data and Success is
		/// returned; with false the data is written into the controls and Selectioning is returned.
		/// In both cases, once the flag is cleared, the images, the editor visibility and the
		/// picture are refreshed for the room type.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
#pragma warning disable 168
			// Setting the editors below raises OnWizardPageChanged, which re-enters this method;
			// the flag turns those nested calls into Abort instead of writing half-loaded values
			// back.
			if(updatingDialogData)
				return UpdateDialogDataResult.Abort;
			
			NewPlanData planData = this.Data as NewPlanData;
			if(planData == null)
				return UpdateDialogDataResult.Failure;
			updatingDialogData = true;
			UpdateDialogDataResult udResult;
			
			if(updateDialogData) {
				planData.WallDepth = numWallDepth.Value;
				planData.Height = numWallHeight.Value;
				planData.InnerDimensions = optInnerDimensions.Checked;
				List<double> dimensions;
				// The list for the current room type is cleared and refilled in place, so it must
				// already exist in WallDimensions; TryGetValue leaves it null otherwise and Clear
				// throws.
				planData.WallDimensions.TryGetValue(planData.RoomType, out dimensions);
				dimensions.Clear();
				// Order matters: index 0 is L1 through index 4 is L5, matching the editor Tags "0"
				// to "4". All five are stored even when some editors are hidden for the room type.
				dimensions.Add(numL1.Value);
				dimensions.Add(numL2.Value);
				dimensions.Add(numL3.Value);
				dimensions.Add(numL4.Value);
				dimensions.Add(numL5.Value);
				// Check input
				CheckWallDimensions();
				
				// Success is returned even when open walls were found; only the error labels hold
				// finishing back.
				udResult = UpdateDialogDataResult.Success;
			}
			else {
				List<double> dimensions;
				planData.WallDimensions.TryGetValue(planData.RoomType, out dimensions);
				// Reading back assumes the stored list holds at least five entries; a shorter list
				// throws here.
				numL1.Value = dimensions[0];
				numL2.Value = dimensions[1];
				numL3.Value = dimensions[2];
				numL4.Value = dimensions[3];
				numL5.Value = dimensions[4];
				numWallDepth.Value = planData.WallDepth;
				numWallHeight.Value = planData.Height;
				optInnerDimensions.Checked = planData.InnerDimensions;
				optOuterDimensions.Checked = !planData.InnerDimensions;
				chkSaveSettings.Checked = planData.SaveSettings;
				udResult = UpdateDialogDataResult.Selectioning;
			}
			// Only the editor writes above run under the flag; the picture and visibility updates
			// below do not.
			updatingDialogData = false;
			
			// Bitmap names are built from the RoomType enum name plus "Inner" or "Outer", so
			// renaming an enum member needs a matching resource.
			imgRectangularInner = ResourceHelper.LoadBitmap("img"+Enum.GetName(typeof(RoomType), planData.RoomType)+"Inner");
			imgRectangularOuter = ResourceHelper.LoadBitmap("img"+Enum.GetName(typeof(RoomType), planData.RoomType)+"Outer");
			
			// A rectangle uses only L1 and L2; L5 shows only for UShaped and Porched. Hidden
			// editors keep their last value.
			numL3.Visible = planData.RoomType != RoomType.Rectangle;
			lbl3.Visible = numL3.Visible;
			numL4.Visible = planData.RoomType != RoomType.Rectangle;
			lbl4.Visible = numL4.Visible;
			numL5.Visible = planData.RoomType == RoomType.UShaped || planData.RoomType == RoomType.Porched;
			lbl5.Visible = numL5.Visible;

			pbPlan.Image = optInnerDimensions.Checked ? imgRectangularInner : imgRectangularOuter;
			// Runs in both directions, so loading also copies the checkbox back into the data
			// after it was set from it.
			planData.SaveSettings = chkSaveSettings.Checked;
			return udResult;
#pragma warning restore 168
		}
		
		protected override void OnInitDialogPage (Object sender, CyInitDialogEventArgs e)
		{
			// The title gets a page position prefix, e.g. the second of four pages shows as
			// position 2 of 4.
			this.Text = string.Format(ResourceHelper.GetString("strTitlePages"), Data.DialogDataObjects.IndexOf(Data) + 1, Data.DialogDataObjects.Count) + this.Text;
		}
		
		/// <summary>
		/// The room type is taken from the first NewProjectData page so this page follows the
		/// earlier choice; unit refresh runs before loading so values show in current units. The
		/// walls are checked again for that room type.
		/// </summary>
		public override void OnPageActivated(CyWizard sender, CyWizardPageSelectionCancelEventArgs cea) {
			NewPlanData planData = this.Data as NewPlanData;
			NewProjectData roomTypePage = null;
			// The type must match exactly, so a subclass of NewProjectData is not taken, and the
			// first match wins. If none is found, RoomType keeps its stored value.
			foreach(CyDialogData dialogData in Data.DialogDataObjects) {
				if(dialogData.GetType() == typeof(NewProjectData)) {
					roomTypePage = dialogData as NewProjectData;
					break;
				}
			}
			if(planData != null && roomTypePage != null) {
				planData.RoomType = roomTypePage.RoomType;
			}
			numL1.OnUnitSettingsChanged();
			numL2.OnUnitSettingsChanged();
			numL3.OnUnitSettingsChanged();
			numL4.OnUnitSettingsChanged();
			numL5.OnUnitSettingsChanged();
			numWallDepth.OnUnitSettingsChanged();
			numWallHeight.OnUnitSettingsChanged();
			// The load path of UpdateDialogData does not check the walls, so the check runs here
			// to show errors for the loaded lengths at once.
			UpdateDialogData(false);
			CheckWallDimensions();
		}
		
		
		protected override void OnFinishingDialogPage(Object sender, CyFinishDialogEventArgs e) {
			// A non-empty first error label is what blocks finishing; the second label alone never
			// does.
			if (lblErrorInput.Text != string.Empty) {
				// Cancelling keeps the wizard from finishing until CheckWallDimensions clears this
				// label.
				e.Cancel = true;
			}
		}
		
		/// <summary>
		/// Rectangles are not checked and clear any error text last shown. Only the first two
		/// open-wall indices are reported, shown one-based, so index 2 appears as wall 3.
		/// </summary>
		private void CheckWallDimensions() {
			NewPlanData planData = this.Data as NewPlanData;
			if(planData == null)
				return;
			if(planData.RoomType == RoomType.Rectangle) {
				lblErrorInput.Text = string.Empty;
				lblErrorInput2.Text = string.Empty;
				return;
			}
			// Example: indices [2, 4] show wall 3 in the first label and wall 5 in the second; [1]
			// shows wall 2 and empties the second label.
			List<int> nonConvexVertices = planData.GetOpenWallIndices();
			string error = nonConvexVertices.Count > 0 ? string.Format(ResourceHelper.GetString("strWrongDimension"), nonConvexVertices[0] + 1) : string.Empty;
			lblErrorInput.Text = error;
			error = nonConvexVertices.Count > 1 ? string.Format(ResourceHelper.GetString("strWrongDimension"), nonConvexVertices[1] + 1) : string.Empty;
			lblErrorInput2.Text = error;
		}

		/// <summary>
		/// components is disposed only when disposing is true; base.Dispose runs in every case.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Runs from the constructor before the event hooks are attached, so the values set here
		/// raise no page-changed handler. numL1 to numL5 carry Tags "0" to "4" and accept 0.01 to
		/// 500000; wall depth has a minimum of 0.001 and height accepts 0.001 to 1000, all as
		/// lengths. Depth and height sit in pnlStoryDetails inside grpDimensions, and
		/// chkSaveSettings starts checked.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(NewPlanPage));
			this.numL5 = new NumericEditor();
			this.numL4 = new NumericEditor();
			this.numL3 = new NumericEditor();
			this.numL2 = new NumericEditor();
			this.numL1 = new NumericEditor();
			this.lbl1 = new Label();
			this.lbl3 = new Label();
			this.lbl2 = new Label();
			this.lbl4 = new Label();
			this.lbl5 = new Label();
			this.lblWallDepth = new Label();
			this.numWallDepth = new NumericEditor();
			this.lblWallHeight = new Label();
			this.optOuterDimensions = new RadioButton();
			this.optInnerDimensions = new RadioButton();
			this.pbPlan = new PictureBox();
			this.grpDimensions = new GroupBox();
			this.numWallHeight = new NumericEditor();
			this.lblErrorInput2 = new Label();
			this.lblErrorInput = new Label();
			this.groupBox2 = new GroupBox();
			this.chkSaveSettings = new CheckBox();
			this.pnlStoryDetails = new Panel();
			((ISupportInitialize)(this.numL5)).BeginInit();
			((ISupportInitialize)(this.numL4)).BeginInit();
			((ISupportInitialize)(this.numL3)).BeginInit();
			((ISupportInitialize)(this.numL2)).BeginInit();
			((ISupportInitialize)(this.numL1)).BeginInit();
			((ISupportInitialize)(this.numWallDepth)).BeginInit();
			((ISupportInitialize)(this.pbPlan)).BeginInit();
			this.grpDimensions.SuspendLayout();
			((ISupportInitialize)(this.numWallHeight)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.pnlStoryDetails.SuspendLayout();
			this.SuspendLayout();
			// 
			// numL5
			// 
			this.numL5.BackColor = Color.Transparent;
			resources.ApplyResources(this.numL5, "numL5");
			this.numL5.MaxValue = 500000D;
			this.numL5.MinValue = 0.01D;
			this.numL5.Name = "numL5";
			this.numL5.Tag = "4";
			this.numL5.ValueType = NumericValueType.Length;
			// 
			// numL4
			// 
			this.numL4.BackColor = Color.Transparent;
			resources.ApplyResources(this.numL4, "numL4");
			this.numL4.MaxValue = 500000D;
			this.numL4.MinValue = 0.01D;
			this.numL4.Name = "numL4";
			this.numL4.Tag = "3";
			this.numL4.ValueType = NumericValueType.Length;
			// 
			// numL3
			// 
			this.numL3.BackColor = Color.Transparent;
			resources.ApplyResources(this.numL3, "numL3");
			this.numL3.MaxValue = 500000D;
			this.numL3.MinValue = 0.01D;
			this.numL3.Name = "numL3";
			this.numL3.Tag = "2";
			this.numL3.ValueType = NumericValueType.Length;
			// 
			// numL2
			// 
			this.numL2.BackColor = Color.Transparent;
			resources.ApplyResources(this.numL2, "numL2");
			this.numL2.MaxValue = 500000D;
			this.numL2.MinValue = 0.01D;
			this.numL2.Name = "numL2";
			this.numL2.Tag = "1";
			this.numL2.ValueType = NumericValueType.Length;
			// 
			// numL1
			// 
			this.numL1.BackColor = Color.Transparent;
			resources.ApplyResources(this.numL1, "numL1");
			this.numL1.MaxValue = 500000D;
			this.numL1.MinValue = 0.01D;
			this.numL1.Name = "numL1";
			this.numL1.Tag = "0";
			this.numL1.ValueType = NumericValueType.Length;
			// 
			// lbl1
			// 
			resources.ApplyResources(this.lbl1, "lbl1");
			this.lbl1.BackColor = Color.Transparent;
			this.lbl1.Name = "lbl1";
			// 
			// lbl3
			// 
			resources.ApplyResources(this.lbl3, "lbl3");
			this.lbl3.BackColor = Color.Transparent;
			this.lbl3.Name = "lbl3";
			// 
			// lbl2
			// 
			resources.ApplyResources(this.lbl2, "lbl2");
			this.lbl2.BackColor = Color.Transparent;
			this.lbl2.Name = "lbl2";
			// 
			// lbl4
			// 
			resources.ApplyResources(this.lbl4, "lbl4");
			this.lbl4.BackColor = Color.Transparent;
			this.lbl4.Name = "lbl4";
			// 
			// lbl5
			// 
			resources.ApplyResources(this.lbl5, "lbl5");
			this.lbl5.BackColor = Color.Transparent;
			this.lbl5.Name = "lbl5";
			// 
			// lblWallDepth
			// 
			resources.ApplyResources(this.lblWallDepth, "lblWallDepth");
			this.lblWallDepth.BackColor = Color.Transparent;
			this.lblWallDepth.Name = "lblWallDepth";
			// 
			// numWallDepth
			// 
			this.numWallDepth.BackColor = Color.Transparent;
			resources.ApplyResources(this.numWallDepth, "numWallDepth");
			this.numWallDepth.MinValue = 0.001D;
			this.numWallDepth.Name = "numWallDepth";
			this.numWallDepth.ValueType = NumericValueType.Length;
			// 
			// lblWallHeight
			// 
			resources.ApplyResources(this.lblWallHeight, "lblWallHeight");
			this.lblWallHeight.BackColor = Color.Transparent;
			this.lblWallHeight.Name = "lblWallHeight";
			// 
			// optOuterDimensions
			// 
			resources.ApplyResources(this.optOuterDimensions, "optOuterDimensions");
			this.optOuterDimensions.BackColor = Color.Transparent;
			this.optOuterDimensions.Name = "optOuterDimensions";
			this.optOuterDimensions.TabStop = true;
			this.optOuterDimensions.UseVisualStyleBackColor = false;
			// 
			// optInnerDimensions
			// 
			resources.ApplyResources(this.optInnerDimensions, "optInnerDimensions");
			this.optInnerDimensions.BackColor = Color.Transparent;
			this.optInnerDimensions.Name = "optInnerDimensions";
			this.optInnerDimensions.TabStop = true;
			this.optInnerDimensions.UseVisualStyleBackColor = false;
			// 
			// pbPlan
			// 
			resources.ApplyResources(this.pbPlan, "pbPlan");
			this.pbPlan.Name = "pbPlan";
			this.pbPlan.TabStop = false;
			// 
			// grpDimensions
			// 
			this.grpDimensions.BackColor = Color.Transparent;
			this.grpDimensions.Controls.Add(this.pnlStoryDetails);
			this.grpDimensions.Controls.Add(this.lblErrorInput2);
			this.grpDimensions.Controls.Add(this.lblErrorInput);
			this.grpDimensions.Controls.Add(this.lbl1);
			this.grpDimensions.Controls.Add(this.numL5);
			this.grpDimensions.Controls.Add(this.optOuterDimensions);
			this.grpDimensions.Controls.Add(this.optInnerDimensions);
			this.grpDimensions.Controls.Add(this.numL4);
			this.grpDimensions.Controls.Add(this.lbl3);
			this.grpDimensions.Controls.Add(this.numL1);
			this.grpDimensions.Controls.Add(this.numL3);
			this.grpDimensions.Controls.Add(this.lbl4);
			this.grpDimensions.Controls.Add(this.lbl2);
			this.grpDimensions.Controls.Add(this.numL2);
			this.grpDimensions.Controls.Add(this.lbl5);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.TabStop = false;
			// 
			// numWallHeight
			// 
			this.numWallHeight.BackColor = Color.Transparent;
			resources.ApplyResources(this.numWallHeight, "numWallHeight");
			this.numWallHeight.MaxValue = 1000D;
			this.numWallHeight.MinValue = 0.001D;
			this.numWallHeight.Name = "numWallHeight";
			this.numWallHeight.ValueType = NumericValueType.Length;
			// 
			// lblErrorInput2
			// 
			resources.ApplyResources(this.lblErrorInput2, "lblErrorInput2");
			this.lblErrorInput2.ForeColor = Color.Red;
			this.lblErrorInput2.Name = "lblErrorInput2";
			// 
			// lblErrorInput
			// 
			resources.ApplyResources(this.lblErrorInput, "lblErrorInput");
			this.lblErrorInput.ForeColor = Color.Red;
			this.lblErrorInput.Name = "lblErrorInput";
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = Color.Transparent;
			this.groupBox2.Controls.Add(this.chkSaveSettings);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// chkSaveSettings
			// 
			this.chkSaveSettings.BackColor = Color.Transparent;
			this.chkSaveSettings.Checked = true;
			this.chkSaveSettings.CheckState = CheckState.Checked;
			resources.ApplyResources(this.chkSaveSettings, "chkSaveSettings");
			this.chkSaveSettings.Name = "chkSaveSettings";
			this.chkSaveSettings.UseVisualStyleBackColor = false;
			// 
			// pnlStoryDetails
			// 
			this.pnlStoryDetails.Controls.Add(this.lblWallDepth);
			this.pnlStoryDetails.Controls.Add(this.numWallHeight);
			this.pnlStoryDetails.Controls.Add(this.numWallDepth);
			this.pnlStoryDetails.Controls.Add(this.lblWallHeight);
			resources.ApplyResources(this.pnlStoryDetails, "pnlStoryDetails");
			this.pnlStoryDetails.Name = "pnlStoryDetails";
			// 
			// NewPlanPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.grpDimensions);
			this.Controls.Add(this.pbPlan);
			this.Name = "NewPlanPage";
			((ISupportInitialize)(this.numL5)).EndInit();
			((ISupportInitialize)(this.numL4)).EndInit();
			((ISupportInitialize)(this.numL3)).EndInit();
			((ISupportInitialize)(this.numL2)).EndInit();
			((ISupportInitialize)(this.numL1)).EndInit();
			((ISupportInitialize)(this.numWallDepth)).EndInit();
			((ISupportInitialize)(this.pbPlan)).EndInit();
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((ISupportInitialize)(this.numWallHeight)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.pnlStoryDetails.ResumeLayout(false);
			this.pnlStoryDetails.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}	// end NewPlanPage
}
