/*
 * A stair properties page that mirrors a BaseStairProperties object held in Data into numeric
 * editors and back. UpdateDialogData(false) computes a stair model from a clone of the properties
 * and fills the editors, and UpdateDialogData(true) writes the editable fields back; the
 * updatingDialogData guard makes the change handlers ignore values set during these passes. Edits
 * to length, going, step count, height and levels each build a fresh model from a clone and apply
 * the change, sometimes after a StairLenChangeDlg choice. On success the result is copied into
 * Data, then every editor is refreshed and OnDialogPageChanged is raised. m_changedFlag records
 * whether the height field or a level field was edited last, which decides how UpdateStairHeight
 * derives the new height.
 */
using System;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyAEC.Elements.Stair;
using Brivelin.CyAEC.Elements;
using Brivelin.CyMath;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Infragistics.Win.Misc;

namespace Brivelin.PlugIns.StairConstruction
{
	/// <summary>
	/// Stair properties page with common dialog for all kinds of stairs.
	/// </summary>
	public class BaseStairPropertiesPage : CyUserDialogPage
	{
		#region Constructor

		public BaseStairPropertiesPage() {
			this.InitializeComponent();
		}

		#endregion

		#region Lokale Variablen

		/// <summary>
		/// Designer component container, released in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// True when the height editor raised the last relevant change and false after a start or
        /// end level change; UpdateStairHeight reads it to pick which editors define the new height
        /// and end level.
        /// </summary>
        private bool m_changedFlag = false;
		#endregion

		#region Dispose

		/// <summary>
		/// Disposes the manage resources.
		/// </summary>
		/// <param name="disposing">if <c>true</c> disposes manage ressources.</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion 

		#region UpdateDialogData
 
		/// <summary>
		/// With false, fills the editors from Data and a computed model and returns ReceivedDate;
		/// with true, writes the editable fields into Data and returns ValidDataSent. A null Data
		/// or model, or a failed Compute, gives Error.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {

			// no validation
			if (this.updatingDialogData) return UpdateDialogDataResult.Success;
			
			BaseStairProperties props = this.Data as BaseStairProperties;
			if (props == null) {
				// that means no data object stored from login.
				// if we cant get the props we can't validate
				// so return a generic error should not happen
				return UpdateDialogDataResult.Error;
			}
			// Fills the view combo before ReplacementViewType is read or set below, since its
			// index maps straight to the enum.
			this.InitStairReplacementViewTypes(props);
			// The model works on a clone of Data, so the page's properties change only through the
			// explicit copy-back in the edit helpers.
			var m = BaseStair.NewStairModel(props.Clone() as BaseStairProperties);
			if (m == null) {
				// that means no data object stored from login.
				// if we cant get the props we can't validate
				// so return a generic error should not happen
				return UpdateDialogDataResult.Error;
			}
			
			// Set before any editor is written, so the ValueChanged handlers return early instead
			// of starting new model edits; the finally block clears it even on the Error return.
			this.updatingDialogData = true;

			UpdateDialogDataResult result;
			try {
				if (updateDialogData == false) {
					if (m.Compute() == false) {
						// needed to get the final height
						return UpdateDialogDataResult.Error;
					}
					
					this.chkLevelChangeable.Checked = props.LevelChangeable;
					// Height is shown as the level difference, not props.StairHeight; for example
					// LevelEnd 3.0 and LevelStart 0.2 show 2.8.
					this.numStairHeight.Value = props.LevelEnd - props.LevelStart;
					this.numStairWidth.Value = props.StairWidth ;
					this.numStairLength.Value = props.StairLength; 
					this.numGoing.Value = props.Going;
					// The step count comes from the computed model, while numStairSteps shows the
					// stored StairSteps value.
					this.numStepCount.Value = (double) m.GetCntGoings();
					this.numStairSteps.Value = (double) props.StairSteps; 
					this.numStepHeight.Value = props.StepHeight;
					this.numRiseToRunRatio.Value = props.GetRiseToRunRatio();
					this.numLevelStart.Value = props.LevelStart;
					this.numLevelEnd.Value = props.LevelEnd;
					this.ReplacementViewType = props.ReplacementViewType; 
					
					result = UpdateDialogDataResult.ReceivedDate;
					
				} else {
					
					// Height and end level are not written here; they reach Data through
					// UpdateStairHeight when the height or level editors change.
					props.LevelChangeable = this.chkLevelChangeable.Checked;
					props.StairWidth = this.numStairWidth.Value;
					props.StairLength = this.numStairLength.Value;
					props.Going = this.numGoing.Value;
					props.LevelStart = this.numLevelStart.Value;
					props.ReplacementViewType = this.ReplacementViewType;
					result = UpdateDialogDataResult.ValidDataSent;
				}
				// Runs in both directions, so the enabled state follows the checkbox after every
				// transfer.
				this.EnableDisableObserving();
			} finally {
				this.updatingDialogData = false;
			}
			return result;
		}

		#endregion
		
		#region EditedValue
		public enum EditedVal { StairHeight, StairLength, StairWidth, StairSteps, Going, LevelStart, LevelEnd };
		#endregion
		
		#region ReplacementViewType
		/// <summary>
		/// Casts the combo index to and from the enum, so the item order added in
		/// InitStairReplacementViewTypes must match the enum's numbering.
		/// </summary>
		private eReplacementViewType ReplacementViewType {
			get { return (eReplacementViewType) this.cboReplacementViewType.SelectedIndex; }
			set { this.cboReplacementViewType.SelectedIndex = (int) value; }
		}

		#endregion
		
		#region ValueChanged

		/// <summary>
		/// val is a length delta, such as an editor value of 4.8 against a stored 4.5, giving 0.3.
		/// It returns false when the delta is within 0.0001, the dialog is cancelled, no model is
		/// built or the model rejects the change.
		/// </summary>
		private bool ValueChanged(double val)
		{
			BaseStairProperties props = this.Data as BaseStairProperties;
			if (props == null) 
				return false;
			
			// if there is a delta
			if (Util.Abs(val) > 0.0001)
			{
				// show dialog with options
				using (StairLenChangeDlg dlg = new StairLenChangeDlg())
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					// The option chosen in the dialog is passed to the model as the change type.
					int changeType = dlg.opt.CheckedIndex;

					// make and new stair model from the props.
					var m = BaseStair.NewStairModel(props.Clone() as BaseStairProperties);
					if (m == null) 
						return false;

					bool ret = m.ChangeStairLenght(val, changeType);
					if (ret)
					{
						// in passing data it actually changes things
						props.CopyValuesFrom(m.mProps);
					}
					return ret;
				} 
			}
			return false;
		}
		#endregion

		#region ChangeLenght

		/// <summary>
		/// val is the wanted number of goings; the model receives only the difference from its
		/// current count.
		/// </summary>
		private bool ChangeCntSteps(int val)
		{
			BaseStairProperties props = this.Data as BaseStairProperties;
			if (props == null) 
				return false;

			var m = BaseStair.NewStairModel(props.Clone() as BaseStairProperties);
			if (m == null) 
				return false;

			// needed for flights
			if ((m.Flights == null) && (m.Compute() == false)) 
				return false;

			// for axis stairs  & rampes
			if (props.StairType == eStairType.Rampe || props.StairType == eStairType.Rotated)
			{
				// Only these two stair types ask the user how to apply the step change; a
				// cancelled dialog ends in the final false.
				using (StairLenChangeDlg dlg = new StairLenChangeDlg())
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					int changeType = dlg.opt.CheckedIndex;
					
					// get cnt goings from model
					int cur = m.GetCntGoings();

					// For example, 15 current goings and a requested 17 give a delta of 2, and 12
					// requested gives -3.
					int delta = val - cur;

					bool ret = m.ChangeCntSteps(delta, changeType);
					if (ret)
					{
						// in passing data it actually changes things
						props.CopyValuesFrom(m.mProps);
					}
					return ret;
				}				
			} 
			else
			{
				// The other stair types skip the dialog and pass change type -1.
				int changeType = -1;

				// get cnt goings from model
				int cur = m.GetCntGoings();

				int delta = val - cur;

				bool ret = m.ChangeCntSteps(delta, changeType);
				if (ret)
				{
					// in passing data it actually changes things
					props.CopyValuesFrom(m.mProps);
				}
				return ret;
			}
			return false;
		}
		#endregion

		#region ChangeGoing

		/// <summary>
		/// Unlike ValueChanged, val is the new going itself, not a difference; the 0.0001 check
		/// only stops values near zero from opening the dialog.
		/// </summary>
		private bool ChangeGoing(double val)
		{

            BaseStairProperties props = this.Data as BaseStairProperties;
            if (props == null) { return false; }

            var m = BaseStair.NewStairModel(props.Clone() as BaseStairProperties);
            
			if ( m == null) 
				return false;
			
			// if there is a delta
			if (Util.Abs(val) > 0.0001)
			{
				// show dialog with options
				using (StairLenChangeDlg dlg = new StairLenChangeDlg())
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					int changeType = dlg.opt.CheckedIndex;

					bool ret = m.ChangeGoing(val, changeType);
					if (ret)
					{
						// in passing data it actually changes things
						props.CopyValuesFrom(m.mProps);
					}
					return ret;
				} 
			}
			return false;
		}
		#endregion

		#region UpdateStairHeight
		
		/// <summary>
		/// Rebuilds the stair for a new height. After the height editor, LevelEnd becomes start
		/// plus height, so start 0.2 and height 2.8 give 3.0. After a level editor, the height is
		/// end minus start.
		/// </summary>
		private bool UpdateStairHeight()
		{
			BaseStairProperties props = this.Data as BaseStairProperties;
			if (props == null) return false;
			
			// make new stair with parameters set by gui
			var m = BaseStair.NewStairModel(props.Clone() as BaseStairProperties);
			if (m == null) return false;
			
			m.mProps.StairSteps = 0;
			if (this.m_changedFlag)
			{
				m.mProps.StairHeight = this.numStairHeight.Value;
				m.mProps.LevelEnd = this.numStairHeight.Value + this.numLevelStart.Value;
			}
			else
			{
				m.mProps.StairHeight = this.numLevelEnd.Value - this.numLevelStart.Value;
				m.mProps.LevelEnd = this.numLevelEnd.Value;
			}	
			// A zero length change with change type 1 lets the model refit the stair to the new
			// height without asking the user.
			bool ret = m.ChangeStairLenght(0, 1);
			if (ret)
			{
				// in passing data it actually changes things
				props.CopyValuesFrom(m.mProps);
			}
			return ret;				

		}
		#endregion

		#region AdjustNumerics

		/// <summary>
		/// Recomputes derived editors from levels, length and count. For example, end 3.0 and start
		/// 0.2 give height 2.8; length 4.5 over 15 goings gives going 0.3; 2.8 / 16 gives step
		/// height 0.175, and the ratio is 2 * 0.175 + 0.3 = 0.65.
		/// </summary>
		private void AdjustNumerics()
		{

			// adjusting num fields
			var levelEnd = this.numLevelEnd.Value;
			var levelStart = this.numLevelStart.Value;
			
			var levelDiff = levelEnd - levelStart;
			this.numStairHeight.Value = levelDiff;

			//
			// go/ht resample
			var cntGoings = this.numStepCount.Value;
			var stairLength = this.numStairLength.Value;
			
			// recalc Goings
			var newGoing = stairLength / cntGoings;
			this.numGoing.Value = newGoing;

			// new going height
			var newGoingHeigth = this.numStairHeight.Value / (cntGoings + 1);
			this.numStepHeight.Value = newGoingHeigth;

			// ratio
			var newRatio = 2 * newGoingHeigth + newGoing;
			this.numRiseToRunRatio.Value = newRatio;

		}
		#endregion

		#region OnContentChangedInternalPage
		/// <summary>
		/// actually only for spin edit controls
		/// </summary>		
		private void OnContentChangedInternalPage(object sender, EventArgs e) {
			this.OnDialogPageChanged(this, null);
		}
		#endregion
		
		#region Helper
		/// <summary>
		/// While the level-changeable box is checked, the height and end-level editors and their
		/// labels are disabled.
		/// </summary>
		private void EnableDisableObserving() {
			bool checkValue = !this.chkLevelChangeable.Checked;
			lblStairHeight.Enabled = checkValue;
			this.numStairHeight.Enabled = checkValue;
			lblLevelEnd.Enabled = checkValue;
			this.numLevelEnd.Enabled = checkValue;
		}

		/// <summary>
		/// Shared error message shown when a length, height or level change cannot be applied.
		/// </summary>
		private void OnInValidateNumValue() {
			MessageBox.Show(ResourceHelper.GetString("strErrStairLenTxt"), 
				ResourceHelper.GetString("strErrStairLenCap"), 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Error);
		}
		
		/// <summary>
		/// Initializes the replacement view combo box.
		/// </summary>
		/// <param name="props">Stair properties.</param>
		private void InitStairReplacementViewTypes(BaseStairProperties props) {
			// Fills the list only while it is empty, so repeated UpdateDialogData calls add the
			// four items once. Their order defines the index-to-enum mapping.
			if (props != null) {
				if (this.cboReplacementViewType != null) {
					// do only once for the list (at dialog open)
					if (this.cboReplacementViewType.Items.Count <= 0) {
						// create new types-list
						ImageComboBoxItem item1 = new ImageComboBoxItem(ResourceHelper.GetString("strViewDefault"), 
							ResourceHelper.LoadBitmap("imgViewDefault"), "tag");
						ImageComboBoxItem item2 = new ImageComboBoxItem(ResourceHelper.GetString("strViewHalfHalf"), 
							ResourceHelper.LoadBitmap("imgViewHalfHalf"), "tag");
						ImageComboBoxItem item3 = new ImageComboBoxItem(ResourceHelper.GetString("strViewOnlyHalf"), 
							ResourceHelper.LoadBitmap("imgViewOnlyHalf"), "tag");
						ImageComboBoxItem item4 = new ImageComboBoxItem(ResourceHelper.GetString("strViewWithPartingLine"), 
							ResourceHelper.LoadBitmap("imgViewWithPartingLine"), "tag");
						
						// add them
						this.cboReplacementViewType.Items.Add(item1);
						this.cboReplacementViewType.Items.Add(item2);
						this.cboReplacementViewType.Items.Add(item3);
						this.cboReplacementViewType.Items.Add(item4);
					}
				
				} // if the imagecombo-box-control
			}// if the stair-properties
		}
		#endregion
		
		#region EventHandler

		private void OnChangeStairHeight(object sender, EventArgs e)
		{
            // Set before the guard, so heights written during UpdateDialogData also mark the
            // height editor as the last changed.
            m_changedFlag = true;
			if (this.updatingDialogData) return;
			BaseStairProperties props = this.Data as BaseStairProperties;			
			if (props == null) return;
			
			if (this.UpdateStairHeight() == false)
				this.OnInValidateNumValue();
			
			// The refresh runs even after a failure, so the editors show Data's values again.
			this.UpdateDialogData(false);
			this.OnDialogPageChanged(this, null);
		}

		
		private void OnChangeStairLength(object sender, EventArgs e)
		{
			if (this.updatingDialogData) return;
			BaseStairProperties props = this.Data as BaseStairProperties;
			if (props != null)
			{
				double val = this.numStairLength.Value;
				// The editor value minus the stored length is passed as the delta.
				if (this.ValueChanged(val - props.StairLength) == false)
					this.OnInValidateNumValue();
				
				this.UpdateDialogData(false);
				this.OnDialogPageChanged(this, null);
			}			
		}

		/// <summary>
		/// Refreshes only on success, so a cancelled or rejected going change leaves the typed
		/// value in place until the next refresh, with no error message.
		/// </summary>
		private void OnChangeGoing(object sender, EventArgs e)
		{
			if (this.updatingDialogData) return;
			if (this.ChangeGoing(this.numGoing.Value))
			{
				this.UpdateDialogData(false);
				this.OnDialogPageChanged(this, null);
			}
		}

		private void OnChangeStepCount(object sender, EventArgs e)
		{
			if (this.updatingDialogData) return;

			BaseStairProperties props = this.Data as BaseStairProperties;
			if (props != null)
			{
				// The count is truncated to an int, matching the editor's zero decimal places.
				if (this.ChangeCntSteps((int) this.numStepCount.Value))
				{
					this.UpdateDialogData(false);
					this.OnDialogPageChanged(this, null);
				}
			}
		}
		
		private void OnChangeStartLevel(object sender, EventArgs e)
		{
			// Runs before the guard, so the derived editors are recalculated during
			// UpdateDialogData too; the flag is cleared afterwards, so height changes raised here
			// do not decide UpdateStairHeight's branch.
			this.AdjustNumerics();
            m_changedFlag = false;

			// get out if in data transfer, test
			if (this.updatingDialogData) return;
			BaseStairProperties props = this.Data as BaseStairProperties;
			if (props == null) return;
			// LevelStart goes into Data before the height update, so the model clone starts from
			// the new start level.
			props.LevelStart = this.numLevelStart.Value;

			if (this.UpdateStairHeight() == false)
			{
				this.OnInValidateNumValue();
			}

			this.UpdateDialogData(false);
			this.OnDialogPageChanged(this, null);
		}

		/// <summary>
		/// Clearing the flag makes UpdateStairHeight take end minus start as the height.
		/// </summary>
		private void OnChangeEndLevel(object sender, EventArgs e)
		{
			m_changedFlag = false;
			// get out if in data transfer
			if (this.updatingDialogData) return;
			BaseStairProperties props = this.Data as BaseStairProperties;
			if (props == null) return;

			if (this.UpdateStairHeight() == false)
			{
				this.OnInValidateNumValue();
			}
			this.UpdateDialogData(false);
			this.OnDialogPageChanged(this, null);
		}

		#endregion
		
		#region Designer generated code

		/// <summary>
		/// Designer layout. Height, length, going, step count and both level editors are wired to
		/// model-updating handlers, and width only raises the page change. Step height, stair steps
		/// and the ratio are read-only displays.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseStairPropertiesPage));
			this.numStairLength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numStairWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numStairHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblStairHeight = new System.Windows.Forms.Label();
			this.lblStairLength = new System.Windows.Forms.Label();
			this.lblStairWidth = new System.Windows.Forms.Label();
			this.buttonOptimize = new System.Windows.Forms.Button();
			this.grpCommon = new Infragistics.Win.Misc.UltraGroupBox();
			this.lblStairSteps = new System.Windows.Forms.Label();
			this.numStairSteps = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblRiseToRunRatio = new System.Windows.Forms.Label();
			this.numRiseToRunRatio = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblGoing = new System.Windows.Forms.Label();
			this.numGoing = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numStepHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numStepCount = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblStepHeight = new System.Windows.Forms.Label();
			this.lblStepCount = new System.Windows.Forms.Label();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkLevelChangeable = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.numLevelEnd = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblLevelEnd = new System.Windows.Forms.Label();
			this.lblLevelStart = new System.Windows.Forms.Label();
			this.numLevelStart = new Brivelin.CyGUI.Controls.NumericEditor();
			this.cboReplacementViewType = new Brivelin.CyGUI.Controls.ImageComboBox();
			this.lblReplacementType = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numStairLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStairWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStairHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCommon)).BeginInit();
			this.grpCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numStairSteps)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRiseToRunRatio)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numGoing)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStepHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numStepCount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numLevelEnd)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLevelStart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// numStairLength
			// 
			this.numStairLength.BackColor = System.Drawing.Color.Transparent;
			this.numStairLength.DecimalPlaces = -4;
			resources.ApplyResources(this.numStairLength, "numStairLength");
			this.numStairLength.MaxValue = ((double)(99D));
			this.numStairLength.MinValue = ((double)(0.01D));
			this.numStairLength.Name = "numStairLength";
			this.numStairLength.Value = ((double)(1D));
			this.numStairLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numStairLength.ValueChanged += new System.EventHandler(this.OnChangeStairLength);
			// 
			// numStairWidth
			// 
			this.numStairWidth.BackColor = System.Drawing.Color.Transparent;
			this.numStairWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numStairWidth, "numStairWidth");
			this.numStairWidth.MaxValue = ((double)(99D));
			this.numStairWidth.MinValue = ((double)(0.01D));
			this.numStairWidth.Name = "numStairWidth";
			this.numStairWidth.Value = ((double)(1D));
			this.numStairWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numStairWidth.ValueChanged += new System.EventHandler(this.OnContentChangedInternalPage);
			// 
			// numStairHeight
			// 
			this.numStairHeight.BackColor = System.Drawing.Color.Transparent;
			this.numStairHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numStairHeight, "numStairHeight");
			this.numStairHeight.MaxValue = ((double)(99D));
			this.numStairHeight.MinValue = ((double)(0.01D));
			this.numStairHeight.Name = "numStairHeight";
			this.numStairHeight.Value = ((double)(1D));
			this.numStairHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numStairHeight.ValueChanged += new System.EventHandler(this.OnChangeStairHeight);
			// 
			// lblStairHeight
			// 
			resources.ApplyResources(this.lblStairHeight, "lblStairHeight");
			this.lblStairHeight.Name = "lblStairHeight";
			// 
			// lblStairLength
			// 
			resources.ApplyResources(this.lblStairLength, "lblStairLength");
			this.lblStairLength.Name = "lblStairLength";
			// 
			// lblStairWidth
			// 
			resources.ApplyResources(this.lblStairWidth, "lblStairWidth");
			this.lblStairWidth.Name = "lblStairWidth";
			// 
			// buttonOptimize
			// 
			resources.ApplyResources(this.buttonOptimize, "buttonOptimize");
			this.buttonOptimize.Name = "buttonOptimize";
			// 
			// grpCommon
			// 
			this.grpCommon.Controls.Add(this.lblStairSteps);
			this.grpCommon.Controls.Add(this.numStairSteps);
			this.grpCommon.Controls.Add(this.lblRiseToRunRatio);
			this.grpCommon.Controls.Add(this.numRiseToRunRatio);
			this.grpCommon.Controls.Add(this.lblGoing);
			this.grpCommon.Controls.Add(this.numGoing);
			this.grpCommon.Controls.Add(this.numStepHeight);
			this.grpCommon.Controls.Add(this.numStepCount);
			this.grpCommon.Controls.Add(this.lblStepHeight);
			this.grpCommon.Controls.Add(this.lblStepCount);
			resources.ApplyResources(this.grpCommon, "grpCommon");
			this.grpCommon.Name = "grpCommon";
			// 
			// lblStairSteps
			// 
			resources.ApplyResources(this.lblStairSteps, "lblStairSteps");
			this.lblStairSteps.Name = "lblStairSteps";
			// 
			// numStairSteps
			// 
			this.numStairSteps.BackColor = System.Drawing.Color.Transparent;
			this.numStairSteps.DecimalPlaces = -4;
			this.numStairSteps.Editable = false;
			resources.ApplyResources(this.numStairSteps, "numStairSteps");
			this.numStairSteps.MaxValue = ((double)(9999D));
			this.numStairSteps.Name = "numStairSteps";
			this.numStairSteps.Value = ((double)(1D));
			// 
			// lblRiseToRunRatio
			// 
			resources.ApplyResources(this.lblRiseToRunRatio, "lblRiseToRunRatio");
			this.lblRiseToRunRatio.Name = "lblRiseToRunRatio";
			// 
			// numRiseToRunRatio
			// 
			this.numRiseToRunRatio.BackColor = System.Drawing.Color.Transparent;
			this.numRiseToRunRatio.DecimalPlaces = -4;
			this.numRiseToRunRatio.Editable = false;
			resources.ApplyResources(this.numRiseToRunRatio, "numRiseToRunRatio");
			this.numRiseToRunRatio.MaxValue = ((double)(999D));
			this.numRiseToRunRatio.Name = "numRiseToRunRatio";
			this.numRiseToRunRatio.Value = ((double)(1D));
			this.numRiseToRunRatio.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lblGoing
			// 
			resources.ApplyResources(this.lblGoing, "lblGoing");
			this.lblGoing.Name = "lblGoing";
			// 
			// numGoing
			// 
			this.numGoing.BackColor = System.Drawing.Color.Transparent;
			this.numGoing.DecimalPlaces = -4;
			resources.ApplyResources(this.numGoing, "numGoing");
			this.numGoing.MaxValue = ((double)(10D));
			this.numGoing.MinValue = ((double)(0.01D));
			this.numGoing.Name = "numGoing";
			this.numGoing.Value = ((double)(1D));
			this.numGoing.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numGoing.ValueChanged += new System.EventHandler(this.OnChangeGoing);
			// 
			// numStepHeight
			// 
			this.numStepHeight.BackColor = System.Drawing.Color.Transparent;
			this.numStepHeight.DecimalPlaces = -4;
			this.numStepHeight.Editable = false;
			resources.ApplyResources(this.numStepHeight, "numStepHeight");
			this.numStepHeight.MaxValue = ((double)(999D));
			this.numStepHeight.Name = "numStepHeight";
			this.numStepHeight.Value = ((double)(1D));
			this.numStepHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// numStepCount
			// 
			this.numStepCount.BackColor = System.Drawing.Color.Transparent;
			this.numStepCount.DecimalPlaces = 0;
			resources.ApplyResources(this.numStepCount, "numStepCount");
			this.numStepCount.MaxValue = ((double)(9999D));
			this.numStepCount.Name = "numStepCount";
			this.numStepCount.Value = ((double)(1D));
			this.numStepCount.ValueChanged += new System.EventHandler(this.OnChangeStepCount);
			// 
			// lblStepHeight
			// 
			resources.ApplyResources(this.lblStepHeight, "lblStepHeight");
			this.lblStepHeight.Name = "lblStepHeight";
			// 
			// lblStepCount
			// 
			resources.ApplyResources(this.lblStepCount, "lblStepCount");
			this.lblStepCount.Name = "lblStepCount";
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.numStairHeight);
			this.ultraGroupBox1.Controls.Add(this.numStairWidth);
			this.ultraGroupBox1.Controls.Add(this.numStairLength);
			this.ultraGroupBox1.Controls.Add(this.lblStairHeight);
			this.ultraGroupBox1.Controls.Add(this.lblStairLength);
			this.ultraGroupBox1.Controls.Add(this.lblStairWidth);
			resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			// 
			// ultraGroupBox2
			// 
			this.ultraGroupBox2.Controls.Add(this.chkLevelChangeable);
			this.ultraGroupBox2.Controls.Add(this.numLevelEnd);
			this.ultraGroupBox2.Controls.Add(this.lblLevelEnd);
			this.ultraGroupBox2.Controls.Add(this.lblLevelStart);
			this.ultraGroupBox2.Controls.Add(this.numLevelStart);
			resources.ApplyResources(this.ultraGroupBox2, "ultraGroupBox2");
			this.ultraGroupBox2.Name = "ultraGroupBox2";
			// 
			// chkLevelChangeable
			// 
			resources.ApplyResources(this.chkLevelChangeable, "chkNiveau");
			this.chkLevelChangeable.Name = "chkNiveau";
			// 
			// numLevelEnd
			// 
			this.numLevelEnd.BackColor = System.Drawing.Color.Transparent;
			this.numLevelEnd.DecimalPlaces = -4;
			resources.ApplyResources(this.numLevelEnd, "numLevelEnd");
			this.numLevelEnd.MaxValue = ((double)(5000D));
			this.numLevelEnd.MinValue = ((double)(-99D));
			this.numLevelEnd.Name = "numLevelEnd";
			this.numLevelEnd.Value = ((double)(1D));
			this.numLevelEnd.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numLevelEnd.ValueChanged += new System.EventHandler(this.OnChangeEndLevel);
			// 
			// lblLevelEnd
			// 
			resources.ApplyResources(this.lblLevelEnd, "lblLevelEnd");
			this.lblLevelEnd.Name = "lblLevelEnd";
			// 
			// lblLevelStart
			// 
			resources.ApplyResources(this.lblLevelStart, "lblLevelStart");
			this.lblLevelStart.Name = "lblLevelStart";
			// 
			// numLevelStart
			// 
			this.numLevelStart.BackColor = System.Drawing.Color.Transparent;
			this.numLevelStart.DecimalPlaces = -4;
			resources.ApplyResources(this.numLevelStart, "numLevelStart");
			this.numLevelStart.MaxValue = ((double)(5000D));
			this.numLevelStart.MinValue = ((double)(-99D));
			this.numLevelStart.Name = "numLevelStart";
			this.numLevelStart.Value = ((double)(1D));
			this.numLevelStart.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numLevelStart.ValueChanged += new System.EventHandler(this.OnChangeStartLevel);
			// 
			// cboReplacementViewType
			// 
			this.cboReplacementViewType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cboReplacementViewType.DropDownHeight = 160;
			this.cboReplacementViewType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboReplacementViewType, "cboReplacementViewType");
			this.cboReplacementViewType.Name = "cboReplacementViewType";
			// 
			// lblReplacementType
			// 
			resources.ApplyResources(this.lblReplacementType, "lblReplacementType");
			this.lblReplacementType.Name = "lblReplacementType";
			// 
			// BaseStairPropertiesPage
			// 
			this.Controls.Add(this.cboReplacementViewType);
			this.Controls.Add(this.lblReplacementType);
			this.Controls.Add(this.ultraGroupBox2);
			this.Controls.Add(this.ultraGroupBox1);
			this.Controls.Add(this.grpCommon);
			this.Controls.Add(this.buttonOptimize);
			this.Name = "BaseStairPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.numStairLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStairWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStairHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCommon)).EndInit();
			this.grpCommon.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numStairSteps)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRiseToRunRatio)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numGoing)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStepHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numStepCount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numLevelEnd)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLevelStart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

        /// <summary>
        /// Controls created in InitializeComponent; UpdateDialogData and the handlers read and
        /// write their values directly.
        /// </summary>
        private Infragistics.Win.Misc.UltraGroupBox grpCommon;
        private System.Windows.Forms.Label lblStairHeight;
        private Brivelin.CyGUI.Controls.NumericEditor numStairLength;
        private Brivelin.CyGUI.Controls.NumericEditor numStairWidth;
        private Brivelin.CyGUI.Controls.NumericEditor numStairHeight;
        private System.Windows.Forms.Label lblStairLength;
        private System.Windows.Forms.Label lblStairWidth;
        private Brivelin.CyGUI.Controls.NumericEditor numStepHeight;
        private Brivelin.CyGUI.Controls.NumericEditor numStepCount;
        private System.Windows.Forms.Label lblStepHeight;
        private System.Windows.Forms.Label lblStepCount;
        private System.Windows.Forms.Button buttonOptimize;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private System.Windows.Forms.Label lblStairSteps;
        private Brivelin.CyGUI.Controls.NumericEditor numStairSteps;
        private System.Windows.Forms.Label lblRiseToRunRatio;
        private Brivelin.CyGUI.Controls.NumericEditor numRiseToRunRatio;
        private System.Windows.Forms.Label lblGoing;
        private Brivelin.CyGUI.Controls.NumericEditor numGoing;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkLevelChangeable;
        private Brivelin.CyGUI.Controls.NumericEditor numLevelEnd;
        private System.Windows.Forms.Label lblLevelEnd;
        private System.Windows.Forms.Label lblLevelStart;
        private Brivelin.CyGUI.Controls.NumericEditor numLevelStart;
        private Brivelin.CyGUI.Controls.ImageComboBox cboReplacementViewType;
        private System.Windows.Forms.Label lblReplacementType;

        #endregion
	}
}
