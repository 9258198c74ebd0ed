/*
 * An options panel where the user types a distance and an angle to place the next point relative
 * to the tool's previous point. Every change in either editor recomputes that point and moves the
 * tool's current point as a preview. The Enter button transfers the point and returns focus to the
 * distance box for the next segment. The Finish button ends the tool and pops it from the
 * document's tool stack unless the tool answers GoOn. The point is worked out in view-manager
 * coordinates in 2D views and in plain x/y in 3D views.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools {
	public class NextPointOptionsControl : ToolOptionsControl {
		#region Fields

		#region Non-Member Fields
		private NumericEditor numDistance;
		private NumericEditor numAngle;
		private Label lblDistance;
		private Label lblAngle;
		private Button btnFinish;
		private Button btnEnter;
		#endregion

		#endregion

		#region Constructors

		public NextPointOptionsControl()
			: this(null) {
		}

		/// <summary>
		/// parentTool is cast to Tool for the base, so a tool that is not a Tool reaches the base
		/// as null. The editors start from the tool's current values, and Finish is visible only
		/// while the tool sits in a tool stack.
		/// </summary>
		public NextPointOptionsControl(INextPointTool parentTool)
			: base(parentTool as Tool, true) {

			this.InitializeComponent();

			if (NextPointTool != null) {
				this.numDistance.Value = NextPointTool.CurrentDistance;
				this.numAngle.Value = NextPointTool.CurrentAngle;
			}
			Tool t = parentTool as Tool;
			if (t != null)
				this.btnFinish.Visible = t.InToolStack;
		}

		#endregion

		#region Properties

		public double CurrentDistance {
			set { this.numDistance.Value = value; }
		}

		public double CurrentAngle {
			set { this.numAngle.Value = value; }
		}

		private INextPointTool NextPointTool {
			get { return this.ParentTool as INextPointTool; }
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Changing and changed events both recompute the point, so the preview follows typing as
		/// well as committed values.
		/// </summary>
		void numDistance_ValueChanging(object sender, EventArgs e) {
			this.UpdatePoint(this.numDistance.Value, this.numAngle.Value);
		}

		void numDistance_ValueChanged(object sender, EventArgs e) {
			this.UpdatePoint(this.numDistance.Value, this.numAngle.Value);
		}
		
		// ValueChanging doesn't seem to work always, so redundancy in this case is useful
		private void numAngle_ValueChanging(object sender, EventArgs e) {
			this.UpdatePoint(this.numDistance.Value, this.numAngle.Value);
		}

		// ValueChanging doesn't seem to work always, so redundancy in this case is useful
		private void numAngle_ValueChanged(object sender, EventArgs e) {
			this.UpdatePoint(this.numDistance.Value, this.numAngle.Value);
		}

		private void btnEnter_Click(object sender, EventArgs e) {
			double dist = this.numDistance.Value;
			double angle = this.numAngle.Value;

			// A null point, from a missing previous point or a view that is neither 2D nor 3D,
			// leaves the tool untouched, but focus still returns to the distance box.
			Vector3 point = this.GetPointFromValues(dist, angle);

			if (point != null) {
				this.ParentTool.CurrentTransferPoint.CopyValuesFrom(point);
				this.ParentTool.TransferPoint();
				this.ParentTool.UpdateStatusbarText();
				this.ParentTool.UpdateAllViews(ViewUpdateReason.DrawCursor);
			}

			// after pressing the Enter-button, we want the focus on the numDistance-Field so we can enter consecutive lines
			this.numDistance.Focus();
		}

		private void btnFinish_Click(object sender, EventArgs e) {
			// Finish(false) is a normal finish rather than an abort. Any result other than GoOn
			// pops the tool from the stack with that result.
			Tool.Result result = this.ParentTool.Finish(false);
			if (result != Tool.Result.GoOn)
				this.ParentTool.Document.ToolStack.Pop(result);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Computes previous + (cos angle, sin angle) * dist in view coordinates, then maps the
		/// result back to world coordinates. For example, previous (1, 2) with distance 3 and angle
		/// 0 gives (4, 2). Returns null when the tool is not an INextPointTool, has no previous
		/// point, or the view is neither 2D nor 3D.
		/// </summary>
		private Vector3 GetPointFromValues(double dist, double angle) {
			INextPointTool nextPointTool = this.ParentTool as INextPointTool;

			if (nextPointTool != null) {
				Vector3 p_prev = nextPointTool.PreviousPoint;
				if (p_prev == null) // nothing to compute
					return null;
				Vector2 p_prev_VM = null;

				// if we are in 2D-mode, we want to use relative coordinates of the ViewManager
				ViewMap2D viewMap2D = this.ParentTool.CurrentViewMap as ViewMap2D;
				if (viewMap2D != null) {
					p_prev_VM = new Vector2(viewMap2D.ViewMan2D.WCtoViewManC(p_prev));
				}
				ViewMap3D viewMap3D = this.ParentTool.CurrentViewMap as ViewMap3D;
				if (viewMap3D != null) {
					p_prev_VM = new Vector2(p_prev); // in 3D, WC and VC are the same
				}

				if (p_prev_VM != null) {
					Vector2 p_current_VM = new Vector2(
						p_prev_VM.x + CyMath.Util.Cos(angle) * dist,
						p_prev_VM.y + CyMath.Util.Sin(angle) * dist);

					Vector3 p_current = null;
					if (viewMap2D != null) {
						p_current = viewMap2D.ViewMan2D.ViewManCtoWC(p_current_VM);
					}
					if (viewMap3D != null) {
						// In 3D the new point takes the z of the working plane's point, not the
						// previous point's height.
						p_current = new Vector3(p_current_VM.x, p_current_VM.y, viewMap3D.WorkingPlane.PlanePoint.z);
					}

					return p_current;
				}
			}

			return null;
		}

		/// <summary>
		/// Preview only: moves CurrentPoint and redraws the cursor without transferring the point.
		/// </summary>
		private void UpdatePoint(double dist, double angle) {
			Vector3 pointFromValues = this.GetPointFromValues(dist, angle);
			if (pointFromValues != null) {
				this.ParentTool.CurrentPoint.CopyValuesFrom(pointFromValues);
				this.ParentTool.UpdateAllViews(ViewUpdateReason.ReplaceCursor);
			}
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NextPointOptionsControl));
			this.numDistance = new NumericEditor();
			this.btnEnter = new Button();
			this.numAngle = new NumericEditor();
			this.lblDistance = new Label();
			this.lblAngle = new Label();
			this.btnFinish = new Button();
			((System.ComponentModel.ISupportInitialize) (this.numDistance)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.numAngle)).BeginInit();
			this.SuspendLayout();
			// 
			// numDistance
			// 
			this.numDistance.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numDistance, "numDistance");
			this.numDistance.MaxValue = 10000;
			this.numDistance.MinValue = -10000;
			this.numDistance.Name = "numDistance";
			this.numDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Distance;
			this.numDistance.ValueChanging += new EventHandler(numDistance_ValueChanging);
			this.numDistance.ValueChanged += new EventHandler(numDistance_ValueChanged);
			// 
			// btnEnter
			// 
			resources.ApplyResources(this.btnEnter, "btnEnter");
			this.btnEnter.Name = "btnEnter";
			this.btnEnter.Click += new EventHandler(this.btnEnter_Click);
			// 
			// numAngle
			// 
			this.numAngle.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numAngle, "numAngle");
			this.numAngle.MaxValue = 6.283185307179586D;
			this.numAngle.MinValue = -6.283185307179586D;
			this.numAngle.Name = "numAngle";
			this.numAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			this.numAngle.ValueChanging += new EventHandler(this.numAngle_ValueChanging);
			this.numAngle.ValueChanged += new EventHandler(this.numAngle_ValueChanged);
			// 
			// lblDistance
			// 
			resources.ApplyResources(this.lblDistance, "lblDistance");
			this.lblDistance.Name = "lblDistance";
			// 
			// lblAngle
			// 
			resources.ApplyResources(this.lblAngle, "lblAngle");
			this.lblAngle.Name = "lblAngle";
			// 
			// btnFinish
			// 
			resources.ApplyResources(this.btnFinish, "btnFinish");
			this.btnFinish.Name = "btnFinish";
			this.btnFinish.UseVisualStyleBackColor = true;
			this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
			// 
			// NextPointOptionsControl
			// 
			this.Controls.Add(this.btnFinish);
			this.Controls.Add(this.lblAngle);
			this.Controls.Add(this.lblDistance);
			this.Controls.Add(this.numAngle);
			this.Controls.Add(this.btnEnter);
			this.Controls.Add(this.numDistance);
			this.Name = "NextPointOptionsControl";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize) (this.numDistance)).EndInit();
			((System.ComponentModel.ISupportInitialize) (this.numAngle)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
