/*
 * Lets the user edit walkthrough navigation settings. The constructor builds the designer controls
 * and then fills all four key combo boxes with every Key value. Each combo box and numeric editor
 * reports its changes through OnDialogPageChanged. UpdateDialogData moves values in either
 * direction between the controls and the WalkthroughSettings held in Data, and uses IndexOf to
 * turn a stored key code into a combo position. A flag stops that copy from re-entering itself
 * while it assigns control values.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.DirectX.DirectInput;
using Key = Microsoft.DirectX.DirectInput.Key;

using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.CyCore.Settings {
	/// <summary>
	/// Settings page for walkthrough navigation: four movement keys plus speed, sensitivity and eye
	/// height values, exchanged with a WalkthroughSettings instance.
	/// </summary>
	public class WalkthroughSettingsPage : CyUserDialogPage {
		public WalkthroughSettingsPage()
		{
			// Must run before the loop below, because the combo boxes are created here; filling
			// them first would dereference null fields.
			InitializeComponent();
			// The key lists hold the keys in Key enumeration order, as IndexOf and the unboxing in
			// UpdateDialogData read them.
			foreach( Key key in Enum.GetValues(typeof(Key)) ) {
				// Each box gets the same full list in the same order, so one index from IndexOf is
				// valid for all four.
				this.cboKeyForward.Items.Add(key);
				this.cboKeyBack.Items.Add(key);
				this.cboKeyLeft.Items.Add(key);
				this.cboKeyRight.Items.Add(key);
			}
		}

		#region Member Variables

		private System.Windows.Forms.GroupBox grpKeySettings;
		private System.Windows.Forms.Label lblKeyForward;
		private System.Windows.Forms.ComboBox cboKeyForward;
		/// <summary>
		/// The designer limits this editor to 0.05 through 10 with two decimals and starts it at
		/// 2.5; UpdateDialogData later replaces that start value with the stored one.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor numMovementSpeed;
		private System.Windows.Forms.Label lblMovementSpeed;
		private System.Windows.Forms.ComboBox cboKeyRight;
		private System.Windows.Forms.Label lblKeyRight;
		private System.Windows.Forms.ComboBox cboKeyLeft;
		private System.Windows.Forms.Label lblKeyLeft;
		private System.Windows.Forms.ComboBox cboKeyBack;
		private System.Windows.Forms.Label lblKeyBack;
		private System.Windows.Forms.Label lblPerSecond1;
		private Brivelin.CyGUI.Controls.NumericEditor numElevationPerPixel;
		private System.Windows.Forms.Label lblElevationPerPixel;
		private System.Windows.Forms.Label lblPerSecond2;
		private Brivelin.CyGUI.Controls.NumericEditor numRotationSpeed;
		private System.Windows.Forms.Label lblRotationSpeed;
		/// <summary>
		/// Range 0.1 through 2, starting at 1; the shift speed-up factor below allows 0.1 through
		/// 10.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor numRotationSensitivity;
		private System.Windows.Forms.Label lblRotationSensitivity;
		private Brivelin.CyGUI.Controls.NumericEditor numShiftSpeedupFactor;
		private System.Windows.Forms.Label lblShiftSpeedupFactor;
		/// <summary>
		/// Range 0.05 through 10 with two decimals, starting at 1.7 until data is loaded.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor numInitialEyeHeight;
		private System.Windows.Forms.Label lblInitialEyeHeight;
		private System.Windows.Forms.GroupBox grpSensitivity;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WalkthroughSettingsPage));
			this.grpKeySettings = new System.Windows.Forms.GroupBox();
			this.numInitialEyeHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblInitialEyeHeight = new System.Windows.Forms.Label();
			this.numShiftSpeedupFactor = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblShiftSpeedupFactor = new System.Windows.Forms.Label();
			this.numRotationSensitivity = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblRotationSensitivity = new System.Windows.Forms.Label();
			this.lblPerSecond2 = new System.Windows.Forms.Label();
			this.numRotationSpeed = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblRotationSpeed = new System.Windows.Forms.Label();
			this.numElevationPerPixel = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblElevationPerPixel = new System.Windows.Forms.Label();
			this.lblPerSecond1 = new System.Windows.Forms.Label();
			this.cboKeyRight = new System.Windows.Forms.ComboBox();
			this.numMovementSpeed = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblKeyRight = new System.Windows.Forms.Label();
			this.cboKeyLeft = new System.Windows.Forms.ComboBox();
			this.lblMovementSpeed = new System.Windows.Forms.Label();
			this.lblKeyLeft = new System.Windows.Forms.Label();
			this.cboKeyBack = new System.Windows.Forms.ComboBox();
			this.lblKeyBack = new System.Windows.Forms.Label();
			this.cboKeyForward = new System.Windows.Forms.ComboBox();
			this.lblKeyForward = new System.Windows.Forms.Label();
			this.grpSensitivity = new System.Windows.Forms.GroupBox();
			this.grpKeySettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numInitialEyeHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numShiftSpeedupFactor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRotationSensitivity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRotationSpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numElevationPerPixel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numMovementSpeed)).BeginInit();
			this.grpSensitivity.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpKeySettings
			// 
			this.grpKeySettings.Controls.Add(this.cboKeyRight);
			this.grpKeySettings.Controls.Add(this.lblKeyRight);
			this.grpKeySettings.Controls.Add(this.cboKeyLeft);
			this.grpKeySettings.Controls.Add(this.lblKeyLeft);
			this.grpKeySettings.Controls.Add(this.cboKeyBack);
			this.grpKeySettings.Controls.Add(this.lblKeyBack);
			this.grpKeySettings.Controls.Add(this.cboKeyForward);
			this.grpKeySettings.Controls.Add(this.lblKeyForward);
			resources.ApplyResources(this.grpKeySettings, "grpKeySettings");
			this.grpKeySettings.Name = "grpKeySettings";
			this.grpKeySettings.TabStop = false;
			// 
			// numInitialEyeHeight
			// 
			this.numInitialEyeHeight.BackColor = System.Drawing.Color.Transparent;
			this.numInitialEyeHeight.DecimalPlaces = 2;
			this.numInitialEyeHeight.LabelWidth = 20;
			resources.ApplyResources(this.numInitialEyeHeight, "numInitialEyeHeight");
			this.numInitialEyeHeight.MaxValue = 10;
			this.numInitialEyeHeight.MinValue = 0.05;
			this.numInitialEyeHeight.Name = "numInitialEyeHeight";
			this.numInitialEyeHeight.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.numInitialEyeHeight.Value = 1.7;
			this.numInitialEyeHeight.ValueType = CyGUI.Controls.NumericValueType.Distance;
			// 
			// lblInitialEyeHeight
			// 
			resources.ApplyResources(this.lblInitialEyeHeight, "lblInitialEyeHeight");
			this.lblInitialEyeHeight.Name = "lblInitialEyeHeight";
			// 
			// numShiftSpeedupFactor
			// 
			this.numShiftSpeedupFactor.BackColor = System.Drawing.Color.Transparent;
			this.numShiftSpeedupFactor.LabelWidth = 20;
			resources.ApplyResources(this.numShiftSpeedupFactor, "numShiftSpeedupFactor");
			this.numShiftSpeedupFactor.MaxValue = 10;
			this.numShiftSpeedupFactor.MinValue = 0.1;
			this.numShiftSpeedupFactor.Name = "numShiftSpeedupFactor";
			this.numShiftSpeedupFactor.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.numShiftSpeedupFactor.Value = 1;
			this.numShiftSpeedupFactor.ValueType = CyGUI.Controls.NumericValueType.Factor;
			// 
			// lblShiftSpeedupFactor
			// 
			resources.ApplyResources(this.lblShiftSpeedupFactor, "lblShiftSpeedupFactor");
			this.lblShiftSpeedupFactor.Name = "lblShiftSpeedupFactor";
			// 
			// numRotationSensitivity
			// 
			this.numRotationSensitivity.BackColor = System.Drawing.Color.Transparent;
			this.numRotationSensitivity.LabelWidth = 20;
			resources.ApplyResources(this.numRotationSensitivity, "numRotationSensitivity");
			this.numRotationSensitivity.MaxValue = 2;
			this.numRotationSensitivity.MinValue = 0.1;
			this.numRotationSensitivity.Name = "numRotationSensitivity";
			this.numRotationSensitivity.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.numRotationSensitivity.Value = 1;
			this.numRotationSensitivity.ValueType = CyGUI.Controls.NumericValueType.Factor;
			// 
			// lblRotationSensitivity
			// 
			resources.ApplyResources(this.lblRotationSensitivity, "lblRotationSensitivity");
			this.lblRotationSensitivity.Name = "lblRotationSensitivity";
			// 
			// lblPerSecond2
			// 
			resources.ApplyResources(this.lblPerSecond2, "lblPerSecond2");
			this.lblPerSecond2.Name = "lblPerSecond2";
			// 
			// numRotationSpeed
			// 
			this.numRotationSpeed.BackColor = System.Drawing.Color.Transparent;
			this.numRotationSpeed.DecimalPlaces = 2;
			this.numRotationSpeed.LabelWidth = 20;
			resources.ApplyResources(this.numRotationSpeed, "numRotationSpeed");
			this.numRotationSpeed.MaxValue = 10;
			this.numRotationSpeed.MinValue = 0.05;
			this.numRotationSpeed.Name = "numRotationSpeed";
			this.numRotationSpeed.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.numRotationSpeed.Value = 0.75;
			this.numRotationSpeed.ValueType = CyGUI.Controls.NumericValueType.Angle;
			// 
			// lblRotationSpeed
			// 
			resources.ApplyResources(this.lblRotationSpeed, "lblRotationSpeed");
			this.lblRotationSpeed.Name = "lblRotationSpeed";
			// 
			// numElevationPerPixel
			// 
			this.numElevationPerPixel.BackColor = System.Drawing.Color.Transparent;
			this.numElevationPerPixel.DecimalPlaces = 2;
			this.numElevationPerPixel.LabelWidth = 20;
			resources.ApplyResources(this.numElevationPerPixel, "numElevationPerPixel");
			this.numElevationPerPixel.MaxValue = 2;
			this.numElevationPerPixel.MinValue = 0.05;
			this.numElevationPerPixel.Name = "numElevationPerPixel";
			this.numElevationPerPixel.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.numElevationPerPixel.Value = 0.1;
			this.numElevationPerPixel.ValueType = CyGUI.Controls.NumericValueType.Distance;
			// 
			// lblElevationPerPixel
			// 
			resources.ApplyResources(this.lblElevationPerPixel, "lblElevationPerPixel");
			this.lblElevationPerPixel.Name = "lblElevationPerPixel";
			// 
			// lblPerSecond1
			// 
			resources.ApplyResources(this.lblPerSecond1, "lblPerSecond1");
			this.lblPerSecond1.Name = "lblPerSecond1";
			// 
			// cboKeyRight
			// 
			this.cboKeyRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboKeyRight, "cboKeyRight");
			this.cboKeyRight.Name = "cboKeyRight";
			this.cboKeyRight.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// numMovementSpeed
			// 
			this.numMovementSpeed.BackColor = System.Drawing.Color.Transparent;
			this.numMovementSpeed.DecimalPlaces = 2;
			this.numMovementSpeed.LabelWidth = 20;
			resources.ApplyResources(this.numMovementSpeed, "numMovementSpeed");
			this.numMovementSpeed.MaxValue = 10;
			this.numMovementSpeed.MinValue = 0.05;
			this.numMovementSpeed.Name = "numMovementSpeed";
			this.numMovementSpeed.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.numMovementSpeed.Value = 2.5;
			this.numMovementSpeed.ValueType = CyGUI.Controls.NumericValueType.Distance;
			// 
			// lblKeyRight
			// 
			resources.ApplyResources(this.lblKeyRight, "lblKeyRight");
			this.lblKeyRight.Name = "lblKeyRight";
			// 
			// cboKeyLeft
			// 
			this.cboKeyLeft.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboKeyLeft, "cboKeyLeft");
			this.cboKeyLeft.Name = "cboKeyLeft";
			this.cboKeyLeft.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// lblMovementSpeed
			// 
			resources.ApplyResources(this.lblMovementSpeed, "lblMovementSpeed");
			this.lblMovementSpeed.Name = "lblMovementSpeed";
			// 
			// lblKeyLeft
			// 
			resources.ApplyResources(this.lblKeyLeft, "lblKeyLeft");
			this.lblKeyLeft.Name = "lblKeyLeft";
			// 
			// cboKeyBack
			// 
			this.cboKeyBack.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboKeyBack, "cboKeyBack");
			this.cboKeyBack.Name = "cboKeyBack";
			this.cboKeyBack.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// lblKeyBack
			// 
			resources.ApplyResources(this.lblKeyBack, "lblKeyBack");
			this.lblKeyBack.Name = "lblKeyBack";
			// 
			// cboKeyForward
			// 
			this.cboKeyForward.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboKeyForward, "cboKeyForward");
			this.cboKeyForward.Name = "cboKeyForward";
			this.cboKeyForward.SelectedIndexChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// lblKeyForward
			// 
			resources.ApplyResources(this.lblKeyForward, "lblKeyForward");
			this.lblKeyForward.Name = "lblKeyForward";
			// 
			// grpSensitivity
			// 
			this.grpSensitivity.Controls.Add(this.numInitialEyeHeight);
			this.grpSensitivity.Controls.Add(this.numMovementSpeed);
			this.grpSensitivity.Controls.Add(this.lblInitialEyeHeight);
			this.grpSensitivity.Controls.Add(this.lblMovementSpeed);
			this.grpSensitivity.Controls.Add(this.numShiftSpeedupFactor);
			this.grpSensitivity.Controls.Add(this.lblPerSecond1);
			this.grpSensitivity.Controls.Add(this.lblShiftSpeedupFactor);
			this.grpSensitivity.Controls.Add(this.lblElevationPerPixel);
			this.grpSensitivity.Controls.Add(this.numRotationSensitivity);
			this.grpSensitivity.Controls.Add(this.numElevationPerPixel);
			this.grpSensitivity.Controls.Add(this.lblRotationSensitivity);
			this.grpSensitivity.Controls.Add(this.lblRotationSpeed);
			this.grpSensitivity.Controls.Add(this.lblPerSecond2);
			this.grpSensitivity.Controls.Add(this.numRotationSpeed);
			resources.ApplyResources(this.grpSensitivity, "grpSensitivity");
			this.grpSensitivity.Name = "grpSensitivity";
			this.grpSensitivity.TabStop = false;
			// 
			// WalkthroughSettingsPage
			// 
			this.Controls.Add(this.grpSensitivity);
			this.Controls.Add(this.grpKeySettings);
			this.Name = "WalkthroughSettingsPage";
			resources.ApplyResources(this, "$this");
			this.grpKeySettings.ResumeLayout(false);
			this.grpKeySettings.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numInitialEyeHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numShiftSpeedupFactor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRotationSensitivity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRotationSpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numElevationPerPixel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numMovementSpeed)).EndInit();
			this.grpSensitivity.ResumeLayout(false);
			this.grpSensitivity.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Dispose

		protected override void Dispose( bool disposing ) {
			// The container is released only on an explicit dispose and only when it exists;
			// base.Dispose runs in every case.
			if( disposing && this.components != null) {
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Properties
		#endregion

		#region Methods

		/// <summary>
		/// Copies values between the controls and WalkthroughSettings; false fills the controls
		/// from the data, true writes the controls back into the data.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
			// Setting SelectedIndex or Value can raise change events that call back in here; the
			// flag turns such nested calls into Ignored.
			if( updatingDialogData )
				return UpdateDialogDataResult.Ignored;
			// Any other data type fails before the flag is set, so no controls are touched and no
			// reset is needed.
			WalkthroughSettings data = this.Data as WalkthroughSettings;
			if( data == null )
				return UpdateDialogDataResult.Failed;

			// Reset in the finally block, so an exception during the copy does not leave the page
			// ignoring every later update.
			updatingDialogData = true;
			try {
				// UI <- Data
				if( !updateDialogData ) {
					// Combo items are expected in Key enumeration order, so the enum position is
					// the item index; a key missing from the enumeration yields -1, which leaves
					// nothing selected.
					this.cboKeyForward.SelectedIndex = IndexOf((int)data.MoveForwardKey);
					this.cboKeyBack.SelectedIndex = IndexOf((int)data.MoveBackKey);
					this.cboKeyLeft.SelectedIndex = IndexOf((int)data.MoveLeftKey);
					this.cboKeyRight.SelectedIndex = IndexOf((int)data.MoveRightKey);
					// Each assignment can raise ValueChanged into OnDialogPageChanged while the
					// flag is still set.
					this.numElevationPerPixel.Value = data.ElevationPerPixel;
					this.numInitialEyeHeight.Value = data.InitialEyeHeight;
					this.numMovementSpeed.Value = data.MovementSpeed;
					this.numRotationSensitivity.Value = data.RotationSensitivity;
					this.numRotationSpeed.Value = data.RotationSpeed;
					this.numShiftSpeedupFactor.Value = data.ShiftSpeedupFactor;
					// Returning inside try still runs the finally block, so the flag is cleared on
					// this path too.
					return UpdateDialogDataResult.RetrievedData;
				}
				// Data <- UI
				else {
					// SelectedItem is unboxed to int, so the combo items must be boxed ints; with
					// nothing selected the stored key is kept, and a differently typed item throws
					// InvalidCastException.
					data.MoveForwardKey = this.cboKeyForward.SelectedItem != null ? (int)this.cboKeyForward.SelectedItem : data.MoveForwardKey;
					data.MoveBackKey = this.cboKeyBack.SelectedItem != null ? (int)this.cboKeyBack.SelectedItem : data.MoveBackKey;
					data.MoveLeftKey = this.cboKeyLeft.SelectedItem != null ? (int)this.cboKeyLeft.SelectedItem : data.MoveLeftKey;
					data.MoveRightKey = this.cboKeyRight.SelectedItem != null ? (int)this.cboKeyRight.SelectedItem : data.MoveRightKey;
					// Numeric values are copied as the editors hold them, with no further scaling
					// here.
					data.ElevationPerPixel = this.numElevationPerPixel.Value;
					data.InitialEyeHeight = this.numInitialEyeHeight.Value;
					data.MovementSpeed = this.numMovementSpeed.Value;
					data.RotationSensitivity = this.numRotationSensitivity.Value;
					data.RotationSpeed = this.numRotationSpeed.Value;
					data.ShiftSpeedupFactor = this.numShiftSpeedupFactor.Value;
					return UpdateDialogDataResult.Updated;
				}
			}
			finally {
				// Clearing the flag here is what re-enables both directions for the next call.
				updatingDialogData = false;
			}
		}

		// Calculates the combo box index of the given DirectInput key.
		private static int IndexOf(int directInputKeyCode) {
			// Based on the assumption that the keys are listed in the same order
			// as in the Microsoft.DirectX.DirectInput.Key enumeration.

			int i = 0;
			// Enum.GetValues returns values sorted by their unsigned magnitude, not declaration
			// order, which is the order the combo items must follow.
			Array keyValues = Enum.GetValues(typeof(Key));
			// Walks the same array the constructor used. For example, a code equal to the third
			// element returns 2, which is the third combo item.
			foreach( int curCode in keyValues ) {
				if( directInputKeyCode == curCode ) {
					return i;
				}
				// The counter advances on every element that does not match, so the result is that
				// element's position in the array.
				i++;
			}
			// Did not find the key.
			return -1;
		}
		#endregion

		#region Helper Classes
		#endregion
	}
}
