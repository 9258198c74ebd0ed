/*
 * Options panel for the shadow simulation tool. It shows the sun's latitude, longitude and time
 * from the tool's sun data, edits the three simulation settings, and passes Play, Stop and
 * remembered-time actions on to the tool. Values flow both ways: UpdateFromTool and
 * UpdateSunAndMoonLabels pull from the tool, which calls them on activation and on each timer
 * step, while the editor handlers push values into the tool's properties. The drop-down list
 * mirrors the tool's Times dictionary; it is refilled when opened and written back after edits.
 * Handlers reach the tool through SimTool and return early when it is null.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyVisu.Public;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;


namespace Brivelin.CyCore.Graphics3D
{
	/// <summary>
	/// Shadow Simulation Tool Options Control
	/// </summary>
	public class ShadowSimControl : ToolOptionsControl
	{
		private System.Windows.Forms.GroupBox grpSunAndMoonProps;
		private System.Windows.Forms.GroupBox grpSimulation;
		private System.Windows.Forms.Button btnSunAndMoonProps;
		private System.Windows.Forms.Label lblLatitude;
		private System.Windows.Forms.Label lblSimulationLength;
		private System.Windows.Forms.Label lblTimerLength;
		private System.Windows.Forms.Label lblInterval;
		private NumericEditor numSimulationLength;
		private NumericEditor numTimerLength;
		private NumericEditor numInterval;
		private System.Windows.Forms.Label lblLatitudeValue;
		private System.Windows.Forms.Label lblLongitudeValue;
		private System.Windows.Forms.Label lblLongitude;
		private System.Windows.Forms.Label lblDateTimeValue;
		private System.Windows.Forms.Label lblDateTime;
		private System.Windows.Forms.Button btnPlay;
		private System.Windows.Forms.ProgressBar pbSimulation;
		private System.Windows.Forms.Label lblSimulationLengthUnit;
		private System.Windows.Forms.Label lblIntervalUnit;
		private System.Windows.Forms.Label lblTimerLengthUnit;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.ToolTip toolTip;
		private System.ComponentModel.IContainer components;
		private DropDownListButton dropDownLatest;
		private System.Windows.Forms.Button btnSaveVideo;
		/// <summary>
		/// Set only while UpdateFromTool writes tool values into the editors, so the ValueChanging
		/// and ValueChanged handlers neither write them back nor stop the simulation.
		/// </summary>
		private bool ignoreChanges;


		/// <summary>
		/// Constructor
		/// </summary>
		public ShadowSimControl() : this(null) {}

		/// <summary>
		/// Constructor
		/// </summary>
		public ShadowSimControl(ShadowSimTool parentTool) : base(parentTool)
		{
			// Must run first, because the height change and both updates below read child controls
			// that it creates.
			InitializeComponent();

			// Shrinks the panel to hide the video button row; the 6 covers its spacing.
			Height -= btnSaveVideo.Height + 6;

			// Video export is disabled from the start, so the button never fires.
			btnSaveVideo.Enabled = false;

			// With the parameterless constructor there is no tool, so both updates return at once
			// and the editors keep their designer values.
			UpdateFromTool();
			UpdateSunAndMoonLabels();
		}

		/// <summary>
		/// The tool passes the playback length in milliseconds, so 10 s gives a maximum of 10000;
		/// UpdateProgress later sets the elapsed milliseconds against this maximum.
		/// </summary>
		internal void InitializeProgress(int interval)
		{
			pbSimulation.Minimum = 0;
			pbSimulation.Maximum = interval;
			pbSimulation.Value = 0;
		}

		/// <summary>
		/// No clamping is done here, and ProgressBar throws for a value outside Minimum..Maximum;
		/// the tool calls this only while elapsed time is below the playback length.
		/// </summary>
		internal void UpdateProgress(int interval)
		{
			pbSimulation.Value = interval;
		}

		internal void UpdateFromTool()
		{
			ShadowSimTool	simTool = SimTool;
			if (simTool == null)
				return;

			// We need to ignore the changes because the tool values should trump our internal values
			ignoreChanges = true;

			// The editors accept 0.1 to 10000, 1 to 10000 and 10 to 10000, as set in
			// InitializeComponent.
			numSimulationLength.Value = simTool.SimulationLength;
			numTimerLength.Value = simTool.TimerLength;
			numInterval.Value = simTool.TimerInterval;

			ignoreChanges = false;
		}

		internal void UpdateSunAndMoonLabels()
		{
			ShadowSimTool	simTool = SimTool;
			// Labels are left unchanged when the tool has no view or sun data.
			if (simTool == null || !simTool.HasValidData)
				return;

			// The sun data holds angles in radians, and they are shown in degrees with six
			// decimals: 0.8 rad shows as 45.836624°.
			lblLatitudeValue.Text = string.Format("{0:#0.000000}°", Util.RadiansToDegrees(simTool.SunAndMoonProps.Latitude));
			lblLongitudeValue.Text = string.Format("{0:#0.000000}°", Util.RadiansToDegrees(simTool.SunAndMoonProps.Longitude));
			lblDateTimeValue.Text = simTool.SunAndMoonProps.ShortDateTimeString;

			// Because the buttons are refreshed here, each label update, including those from
			// OnStop and each timer tick, also brings Play and Stop in line with the timer.
			UpdateToolButtons();
		}

		private ShadowSimTool SimTool
		{
			// Null when there is no parent tool or the parent is another tool type.
			get { return this.ParentTool as ShadowSimTool; }
		}

		private void UpdateToolButtons()
		{
			ShadowSimTool	simTool = SimTool;
			if (simTool == null)
				return;

			// Play and Stop share a place; only one is shown, matching the timer state.
			btnPlay.Visible = !simTool.IsTimerRunning;
			btnStop.Visible = simTool.IsTimerRunning;
		}

		/// <summary>
		/// Any edit to a setting stops a running simulation, since its step sizes were computed at
		/// start.
		/// </summary>
		private void ResetSimulation()
		{
			ShadowSimTool	simTool = SimTool;
			if (simTool == null)
				return;

			// Stopping ends playback, and the user must press Play again, which recomputes the
			// steps from the new values. OnStop also refreshes the labels and the Play and Stop
			// buttons.
			if (simTool.IsTimerRunning)
				simTool.OnStop(null, EventArgs.Empty);
		}

		private void OnSunAndMoonPropsClick(object sender, System.EventArgs e)
		{
			ShadowSimTool	simTool = SimTool;
			if (simTool == null || !simTool.HasValidData)
				return;

			// Only an OK result applies the dialog's values to the view and refreshes the labels;
			// any other result changes nothing here.
			if (simTool.SunAndMoonProps.ShowDialog() == DialogResult.OK)
			{
				simTool.SunAndMoonProps.ApplyToViewMap(simTool.ViewMap);
				simTool.ViewMap.ViewForm.Refresh();
				UpdateSunAndMoonLabels();
			}
		}

		/// <summary>
		/// Both the changing and changed events push the value so the tool follows the editor while
		/// it is still being edited.
		/// </summary>
		private void SimulationLengthValueChanging(object sender, EventArgs e)
		{
			if (ignoreChanges) return;

			if (SimTool != null)
				SimTool.SimulationLength = numSimulationLength.Value;

			ResetSimulation();
		}

		private void SimulationLengthValueChanged(object sender, EventArgs e)
		{
			if (ignoreChanges) return;

			if (SimTool != null)
				SimTool.SimulationLength = numSimulationLength.Value;

			ResetSimulation();
		}

		private void TimerLengthValueChanging(object sender, EventArgs e)
		{
			if (ignoreChanges) return;

			if (SimTool != null)
				SimTool.TimerLength = numTimerLength.Value;

			ResetSimulation();
		}

		private void TimerLengthValueChanged(object sender, EventArgs e)
		{
			if (ignoreChanges) return;

			if (SimTool != null)
				SimTool.TimerLength = numTimerLength.Value;

			ResetSimulation();
		}

		private void IntervalValueChanging(object sender, EventArgs e)
		{
			if (ignoreChanges) return;

			if (SimTool != null)
				SimTool.TimerInterval = numInterval.Value;

			ResetSimulation();
		}

		private void IntervalValueChanged(object sender, EventArgs e)
		{
			if (ignoreChanges) return;

			if (SimTool != null)
				SimTool.TimerInterval = numInterval.Value;

			ResetSimulation();
		}

		/// <summary>
		/// A plain click on the drop-down button returns the sun to the time the tool last started
		/// from.
		/// </summary>
		private void ResetTimeOnClick(object sender, EventArgs e)
		{
			ShadowSimTool	simTool = SimTool;
			if (simTool == null)
				return;

			try
			{
				// StartTime is set by the tool on activation and again on each Play, so this
				// returns to the more recent of the two.
				simTool.SunAndMoonProps.Time = simTool.StartTime;
				simTool.SunAndMoonProps.ApplyToViewMap(simTool.ViewMap);
				simTool.ViewMap.ViewForm.Refresh();
				UpdateSunAndMoonLabels();
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}

		private void OnTimesPopupOpening(object sender, EventArgs e)
		{
			ShadowSimTool	simTool = SimTool;
			if (simTool == null)
				return;

			try
			{
				// The list is cleared before refilling so that it shows the dictionary's current
				// entries once each, added as key/value pairs in sorted key order.
				dropDownLatest.ListBox.Items.Clear();
				foreach (KeyValuePair<string, DateTime> item in simTool.Times)
					dropDownLatest.ListBox.Items.Add(item);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}

		/// <summary>
		/// Replaces the tool's times with the list contents after the user edits the list; items of
		/// another type are logged and skipped.
		/// </summary>
		private void OnTimesListItemsChanged(object sender, EventArgs e)
		{
			ShadowSimTool	simTool = SimTool;
			if (simTool == null)
				return;

			// Times is emptied first so the list becomes its only source. An item that fails the
			// cast, or whose key is already present, throws; the exception is logged and the item
			// is left out.
			simTool.Times.Clear();
			foreach (object item in dropDownLatest.ListBox.Items)
			{
				try
				{
					KeyValuePair<string, DateTime>	entry = (KeyValuePair<string, DateTime>)item;
					simTool.Times.Add(entry.Key, entry.Value);
				}
				catch (Exception ex)
				{
					Logging.Log(this, ex);
				}
			}
		}

		/// <summary>
		/// Selecting a remembered time applies it to the view at once without starting the
		/// simulation.
		/// </summary>
		private void OnListSelectionChanged(object sender, EventArgs e)
		{
			ShadowSimTool	simTool = SimTool;
			if (simTool == null)
				return;

			try
			{
				if (dropDownLatest.ListBox.SelectedItem != null && simTool.HasValidData)
				{
					// The cast is to the pair type that OnTimesPopupOpening adds. If it fails, the
					// exception is logged and the view is unchanged.
					simTool.SunAndMoonProps.Time = ((KeyValuePair<string, DateTime>)dropDownLatest.ListBox.SelectedItem).Value;
					simTool.SunAndMoonProps.ApplyToViewMap(simTool.ViewMap);
					simTool.ViewMap.ViewForm.Refresh();
					UpdateSunAndMoonLabels();
				}
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
			}
		}

		private void OnStopClick(object sender, System.EventArgs e)
		{
			ShadowSimTool	simTool = SimTool;
			if (simTool == null || !simTool.HasValidData)
				return;

			// The tool starts or stops the timer and calls back into this control for the progress
			// bar and the labels.
			simTool.OnStop(sender, e);
		}

		private void OnPlayClick(object sender, System.EventArgs e)
		{
			ShadowSimTool	simTool = SimTool;
			if (simTool == null || !simTool.HasValidData)
				return;

			simTool.OnPlay(sender, e);
		}

		private void OnSaveVideoClick(object sender, EventArgs e)
		{
			ShadowSimTool	simTool = SimTool;
			if (simTool == null || !simTool.HasValidData)
				return;

			simTool.OnSaveVideo(sender, e);
		}

		/// <summary>
		/// Creates the child controls and wires their events. Resource keys named after each
		/// control supply layout and text, and the three editor ranges are fixed here. Layout stays
		/// suspended until every child has been added.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShadowSimControl));

			this.grpSunAndMoonProps = new System.Windows.Forms.GroupBox();
			this.lblDateTimeValue = new System.Windows.Forms.Label();
			this.lblDateTime = new System.Windows.Forms.Label();
			this.lblLongitudeValue = new System.Windows.Forms.Label();
			this.lblLongitude = new System.Windows.Forms.Label();
			this.lblLatitudeValue = new System.Windows.Forms.Label();
			this.btnSunAndMoonProps = new System.Windows.Forms.Button();
			this.lblLatitude = new System.Windows.Forms.Label();

			this.grpSimulation = new System.Windows.Forms.GroupBox();
			this.lblIntervalUnit = new System.Windows.Forms.Label();
			this.lblTimerLengthUnit = new System.Windows.Forms.Label();
			this.lblSimulationLengthUnit = new System.Windows.Forms.Label();
			this.lblInterval = new System.Windows.Forms.Label();
			this.lblTimerLength = new System.Windows.Forms.Label();
			this.lblSimulationLength = new System.Windows.Forms.Label();
			this.numInterval = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numTimerLength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numSimulationLength = new Brivelin.CyGUI.Controls.NumericEditor();

			this.btnPlay = new System.Windows.Forms.Button();
			this.pbSimulation = new System.Windows.Forms.ProgressBar();
			this.btnStop = new System.Windows.Forms.Button();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.dropDownLatest = new Brivelin.CyGUI.Controls.DropDownListButton();
			this.btnSaveVideo = new System.Windows.Forms.Button();

			this.grpSunAndMoonProps.SuspendLayout();
			this.grpSimulation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numInterval)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numTimerLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSimulationLength)).BeginInit();
			this.SuspendLayout();
			// 
			// grpSunAndMoonProps
			// 
			this.grpSunAndMoonProps.Controls.Add(this.lblDateTimeValue);
			this.grpSunAndMoonProps.Controls.Add(this.lblDateTime);
			this.grpSunAndMoonProps.Controls.Add(this.lblLongitudeValue);
			this.grpSunAndMoonProps.Controls.Add(this.lblLongitude);
			this.grpSunAndMoonProps.Controls.Add(this.lblLatitudeValue);
			this.grpSunAndMoonProps.Controls.Add(this.btnSunAndMoonProps);
			this.grpSunAndMoonProps.Controls.Add(this.lblLatitude);
			resources.ApplyResources(this.grpSunAndMoonProps, "grpSunAndMoonProps");
			this.grpSunAndMoonProps.Name = "grpSunAndMoonProps";
			this.grpSunAndMoonProps.TabStop = false;
			// 
			// lblDateTimeValue
			// 
			resources.ApplyResources(this.lblDateTimeValue, "lblDateTimeValue");
			this.lblDateTimeValue.Name = "lblDateTimeValue";
			// 
			// lblDateTime
			// 
			resources.ApplyResources(this.lblDateTime, "lblDateTime");
			this.lblDateTime.Name = "lblDateTime";
			// 
			// lblLongitudeValue
			// 
			resources.ApplyResources(this.lblLongitudeValue, "lblLongitudeValue");
			this.lblLongitudeValue.Name = "lblLongitudeValue";
			// 
			// lblLongitude
			// 
			resources.ApplyResources(this.lblLongitude, "lblLongitude");
			this.lblLongitude.Name = "lblLongitude";
			// 
			// lblLatitudeValue
			// 
			resources.ApplyResources(this.lblLatitudeValue, "lblLatitudeValue");
			this.lblLatitudeValue.Name = "lblLatitudeValue";
			// 
			// btnSunAndMoonProps
			// 
			resources.ApplyResources(this.btnSunAndMoonProps, "btnSunAndMoonProps");
			this.btnSunAndMoonProps.Name = "btnSunAndMoonProps";
			this.toolTip.SetToolTip(this.btnSunAndMoonProps, resources.GetString("btnSunAndMoonProps.ToolTip"));
			this.btnSunAndMoonProps.UseVisualStyleBackColor = true;
			this.btnSunAndMoonProps.Click += new System.EventHandler(this.OnSunAndMoonPropsClick);
			// 
			// lblLatitude
			// 
			resources.ApplyResources(this.lblLatitude, "lblLatitude");
			this.lblLatitude.Name = "lblLatitude";

			// 
			// grpSimulation
			// 
			this.grpSimulation.Controls.Add(this.lblIntervalUnit);
			this.grpSimulation.Controls.Add(this.lblTimerLengthUnit);
			this.grpSimulation.Controls.Add(this.lblSimulationLengthUnit);
			this.grpSimulation.Controls.Add(this.lblInterval);
			this.grpSimulation.Controls.Add(this.lblTimerLength);
			this.grpSimulation.Controls.Add(this.lblSimulationLength);
			this.grpSimulation.Controls.Add(this.numInterval);
			this.grpSimulation.Controls.Add(this.numTimerLength);
			this.grpSimulation.Controls.Add(this.numSimulationLength);
			resources.ApplyResources(this.grpSimulation, "grpSimulation");
			this.grpSimulation.Name = "grpSimulation";
			this.grpSimulation.TabStop = false;
			// 
			// lblIntervalUnit
			// 
			resources.ApplyResources(this.lblIntervalUnit, "lblIntervalUnit");
			this.lblIntervalUnit.Name = "lblIntervalUnit";
			// 
			// lblTimerLengthUnit
			// 
			resources.ApplyResources(this.lblTimerLengthUnit, "lblTimerLengthUnit");
			this.lblTimerLengthUnit.Name = "lblTimerLengthUnit";
			// 
			// lblSimulationLengthUnit
			// 
			resources.ApplyResources(this.lblSimulationLengthUnit, "lblSimulationLengthUnit");
			this.lblSimulationLengthUnit.Name = "lblSimulationLengthUnit";
			// 
			// lblInterval
			// 
			resources.ApplyResources(this.lblInterval, "lblInterval");
			this.lblInterval.Name = "lblInterval";
			// 
			// lblTimerLength
			// 
			resources.ApplyResources(this.lblTimerLength, "lblTimerLength");
			this.lblTimerLength.Name = "lblTimerLength";
			// 
			// lblSimulationLength
			// 
			resources.ApplyResources(this.lblSimulationLength, "lblSimulationLength");
			this.lblSimulationLength.Name = "lblSimulationLength";
			// 
			// numInterval
			//
			this.numInterval.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numInterval, "numInterval");
			this.numInterval.MaxValue = 10000D;
			this.numInterval.MinValue = 10D;
			this.numInterval.Name = "numInterval";
			this.numInterval.Value = 10D;
			this.numInterval.ValueChanging += new System.EventHandler(this.IntervalValueChanging);
			this.numInterval.ValueChanged += new System.EventHandler(this.IntervalValueChanged);
			// 
			// numTimerLength
			// 
			this.numTimerLength.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numTimerLength, "numTimerLength");
			this.numTimerLength.MaxValue = 10000D;
			this.numTimerLength.MinValue = 1D;
			this.numTimerLength.Name = "numTimerLength";
			this.numTimerLength.ValueChanging += new System.EventHandler(this.TimerLengthValueChanging);
			this.numTimerLength.ValueChanged += new System.EventHandler(this.TimerLengthValueChanged);
			// 
			// numSimulationLength
			// 
			this.numSimulationLength.BackColor = System.Drawing.Color.Transparent;
			this.numSimulationLength.DecimalPlaces = 1;
			resources.ApplyResources(this.numSimulationLength, "numSimulationLength");
			this.numSimulationLength.MaxValue = 10000D;
			this.numSimulationLength.MinValue = 0.1D;
			this.numSimulationLength.Name = "numSimulationLength";
			this.numSimulationLength.ValueChanging += new System.EventHandler(this.SimulationLengthValueChanging);
			this.numSimulationLength.ValueChanged += new System.EventHandler(this.SimulationLengthValueChanged);

			// 
			// btnPlay
			// 
			resources.ApplyResources(this.btnPlay, "btnPlay");
			this.btnPlay.Name = "btnPlay";
			this.toolTip.SetToolTip(this.btnPlay, resources.GetString("btnPlay.ToolTip"));
			this.btnPlay.UseVisualStyleBackColor = true;
			this.btnPlay.Click += new System.EventHandler(this.OnPlayClick);
			// 
			// pbSimulation
			// 
			resources.ApplyResources(this.pbSimulation, "pbSimulation");
			this.pbSimulation.Name = "pbSimulation";
			this.pbSimulation.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// btnStop
			// 
			resources.ApplyResources(this.btnStop, "btnStop");
			this.btnStop.Name = "btnStop";
			this.toolTip.SetToolTip(this.btnStop, resources.GetString("btnStop.ToolTip"));
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Click += new System.EventHandler(this.OnStopClick);
			// 
			// dropDownLatest
			// 
			this.dropDownLatest.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.dropDownLatest.FlatAppearance.BorderSize = 0;
			this.dropDownLatest.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
			this.dropDownLatest.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.dropDownLatest, "dropDownLatest");
			this.dropDownLatest.Name = "dropDownLatest";
			this.dropDownLatest.SplitSectionWidth = 28;
			this.toolTip.SetToolTip(this.dropDownLatest, resources.GetString("dropDownLatest.ToolTip"));
			this.dropDownLatest.UseVisualStyleBackColor = true;
			this.dropDownLatest.ListItemsChanged += new System.EventHandler(this.OnTimesListItemsChanged);
			this.dropDownLatest.Click += new System.EventHandler(this.ResetTimeOnClick);
			this.dropDownLatest.ListSelectionChanged += new System.EventHandler(this.OnListSelectionChanged);
			this.dropDownLatest.PopupOpening += new System.EventHandler(this.OnTimesPopupOpening);
			// 
			// btnSaveVideo
			// 
			resources.ApplyResources(this.btnSaveVideo, "btnSaveVideo");
			this.btnSaveVideo.Name = "btnSaveVideo";
			this.toolTip.SetToolTip(this.btnSaveVideo, resources.GetString("btnSaveVideo.ToolTip"));
			this.btnSaveVideo.UseVisualStyleBackColor = true;
			this.btnSaveVideo.Click += new System.EventHandler(this.OnSaveVideoClick);

			// 
			// ShadowSimControl
			// 
			this.Controls.Add(this.btnSaveVideo);
			this.Controls.Add(this.dropDownLatest);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.pbSimulation);
			this.Controls.Add(this.btnPlay);
			this.Controls.Add(this.grpSimulation);
			this.Controls.Add(this.grpSunAndMoonProps);
			this.Name = "ShadowSimControl";
			resources.ApplyResources(this, "$this");
			this.grpSunAndMoonProps.ResumeLayout(false);
			this.grpSunAndMoonProps.PerformLayout();
			this.grpSimulation.ResumeLayout(false);
			this.grpSimulation.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numInterval)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numTimerLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSimulationLength)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
