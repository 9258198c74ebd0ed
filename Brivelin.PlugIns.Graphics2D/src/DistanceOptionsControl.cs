/*
 * Options panel that edits one integer distance and writes it into the parent tool when that tool
 * is a LineToolParallel or PolyToolParallel. UpdateFromData loads the tool's value while the
 * initializing flag mutes the change handlers, so loading never writes back. Later edits flow
 * through InternalUpdateData, and the button saves the value to the tool's configuration category.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyCore.Tools;


namespace Brivelin.PlugIns.Graphics2D
{
	public class DistanceOptionsControl : ToolOptionsControl
	{
		private bool initializing;
		private LineToolParallel LineT { get { return ParentTool as LineToolParallel; } }
		private PolyToolParallel PolyT { get { return ParentTool as PolyToolParallel; } }
		private Label lblDistance;
		private NumericEditor numDistance;
		private Button btnDefault;

		/// <summary>
		/// With a null tool, both casts give null, so nothing is read or written.
		/// </summary>
		public DistanceOptionsControl() : this((Tool)null) {}
		
		public DistanceOptionsControl(Tool parentTool) : base(parentTool)
		{
			InitializeComponent();
			UpdateFromData();
		}
		
		private void UpdateFromData()
		{
			initializing = true;

			LineToolParallel lt = LineT;
			if (lt != null) {
				numDistance.Value = lt.Distance;
			}

			PolyToolParallel lp = PolyT;
			if (lp != null) {
				numDistance.Value = lp.Distance;
			}
			initializing = false;
		}

		private void InternalUpdateData()
		{ // Update into parent tool
			LineToolParallel lt = LineT;
			if (lt != null) {
				lt.Distance = numDistance.Value;
			}

			PolyToolParallel lp = PolyT;
			if (lp != null) {
				lp.Distance = numDistance.Value;
			}
		}

		/// <summary>
		/// Handled the same as ValueChanged, so the tool is updated on both events.
		/// </summary>
		private void numDistance_ValueChanging(object sender, EventArgs e)
		{
			if (initializing)
				return;
			InternalUpdateData();
		}

		private void numDistance_ValueChanged(object sender, EventArgs e)
		{
			if (initializing)
				return;
			InternalUpdateData();
		}

		private void btnDefault_Click(object sender, System.EventArgs e)
		{
			string catName = GlobalConfig.GetCategoryName(CyConfigCategoryType.Tool, ParentTool);
			CyConfigCategory cat = GlobalConfig.Categories[catName, true];
			if (cat != null) {
				CyConfigOption opt = cat.Options["Distance", true];
				if (opt != null) {
					opt.Value = numDistance.Value;
				}
				// Persists the category even when no Distance option was found.
				cat.Configuration.PersistChanges();
			}
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DistanceOptionsControl));
			this.btnDefault = new System.Windows.Forms.Button();
			this.lblDistance = new System.Windows.Forms.Label();
			this.numDistance = new Brivelin.CyGUI.Controls.NumericEditor();
			((System.ComponentModel.ISupportInitialize)(this.numDistance)).BeginInit();
			this.SuspendLayout();
			// 
			// btnDefault
			// 
			resources.ApplyResources(this.btnDefault, "btnDefault");
			this.btnDefault.Name = "btnDefault";
			this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
			// 
			// lblDistance
			// 
			resources.ApplyResources(this.lblDistance, "lblDistance");
			this.lblDistance.Name = "lblDistance";
			// 
			// numDistance
			// 
			this.numDistance.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numDistance, "numDistance");
			this.numDistance.MinValue = -100;
			this.numDistance.Name = "numDistance";
			this.numDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Integer;
			this.numDistance.ValueChanging += new System.EventHandler(this.numDistance_ValueChanging);
			this.numDistance.ValueChanged += new System.EventHandler(this.numDistance_ValueChanged);
			// 
			// DistanceOptionsControl
			// 
			this.Controls.Add(this.lblDistance);
			this.Controls.Add(this.numDistance);
			this.Controls.Add(this.btnDefault);
			this.Name = "DistanceOptionsControl";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.numDistance)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
