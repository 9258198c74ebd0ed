/*
 * Previews a new eaves height for one roof crease, chosen by index, using one of five modes picked
 * by radio buttons. Checking a radio button, leaving the height box or toggling the opposite-side
 * checkbox calls the base UpdateAdjustDialog. That call restores the backed-up sections, runs
 * ComputeData here to move the crease (and the opposite crease when ticked), redraws the sketches
 * with DrawAdjustPoint markers, then runs ShowControls to write the resulting height and mode
 * back. Crease and crease2 look up the creases in the live sections on each access. mUpdate
 * carries each constructor's choice of when the first preview runs to the Load handler.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI.Sketches;
using System;
using System.Windows.Forms;
using System.Drawing;
using Brivelin.CyGUI.Drawing;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Tools;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements.Roof;

namespace FenviVan.MelvaTix.IxreTia.SectionPair
{
	/// <summary>
	/// Sets the eaves height of the crease at nCreaseIndex in the current section, and optionally
	/// the crease with the same index in the opposite section.
	/// </summary>
	public class AdjustEavesHeightDialog : BaseAdjustHeightDialog
	{
		/// <summary>
		/// Set only by the constructors and read once, at the end of the Load handler.
		/// </summary>
		private bool mUpdate;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
		private System.Windows.Forms.RadioButton optChangeSuppHeight;
		private System.Windows.Forms.RadioButton optAdjustWall;
		private System.Windows.Forms.RadioButton optAdjustInfPur;
		private System.Windows.Forms.RadioButton optChangeProjection;
		private System.Windows.Forms.RadioButton optAdjustRidge;
		private System.Windows.Forms.CheckBox chkChangeOpposite;
		private FenviVan.MelvaTix.Tools.RennotraNumericBox numEavesHeight;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Used as the index into RoofCreases of both the current and the opposite section; an
		/// index out of range there makes Crease or crease2 null.
		/// </summary>
		private int nCreaseIndex;
		private System.ComponentModel.Container components;
		/// <summary>
		/// The designer checks optAdjustRidge before attaching its handler, so this field keeps the
		/// enum's default value until a radio handler or the user sets it.
		/// </summary>
		private eEavesHeightAdjustPoint creaseAdjust;

		/// <summary>
		/// The base constructor computes the section pair and clones both sections as backups
		/// before the controls are built here.
		/// </summary>
		public AdjustEavesHeightDialog(SectionPairCalculator pairCalc, eSectionType secType,  int creaseIndex)
			 : base(pairCalc, secType) 
		{
            nCreaseIndex = creaseIndex;
			InitializeComponent();
			// With this constructor the first preview runs in the Load handler, once the controls
			// exist.
			mUpdate = true;
		}

		/// <summary>
		/// This overload lets the base class choose the current section from mSectionExchanged,
		/// then previews the given height at once.
		/// </summary>
		public AdjustEavesHeightDialog(SectionPairCalculator pairCalc, double targetHeight, int creaseIndex)
			: base(pairCalc) 
		{
            nCreaseIndex = creaseIndex;
			InitializeComponent();
			// Here the preview runs at once with the given target height, and Load skips it.
			mUpdate = false;
			numEavesHeight.Value = targetHeight;
			// ComputeData reads numEavesHeight.Value, so the target must be set before this call;
			// the Load handler later runs ShowControls again without a second update.
			UpdateAdjustDialog();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdjustEavesHeightDialog));
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.optChangeSuppHeight = new System.Windows.Forms.RadioButton();
            this.optAdjustWall = new System.Windows.Forms.RadioButton();
            this.optAdjustInfPur = new System.Windows.Forms.RadioButton();
            this.optChangeProjection = new System.Windows.Forms.RadioButton();
            this.optAdjustRidge = new System.Windows.Forms.RadioButton();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.numEavesHeight = new FenviVan.MelvaTix.Tools.RennotraNumericBox();
            this.label1 = new System.Windows.Forms.Label();
            this.chkChangeOpposite = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEavesHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.optChangeSuppHeight);
            this.ultraGroupBox1.Controls.Add(this.optAdjustWall);
            this.ultraGroupBox1.Controls.Add(this.optAdjustInfPur);
            this.ultraGroupBox1.Controls.Add(this.optChangeProjection);
            this.ultraGroupBox1.Controls.Add(this.optAdjustRidge);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            // 
            // optChangeSuppHeight
            // 
            resources.ApplyResources(this.optChangeSuppHeight, "optChangeSuppHeight");
            this.optChangeSuppHeight.Name = "optChangeSuppHeight";
            this.optChangeSuppHeight.UseVisualStyleBackColor = true;
            this.optChangeSuppHeight.CheckedChanged += new System.EventHandler(this.optChangeSuppHeight_CheckedChanged);
            // 
            // optAdjustWall
            // 
            resources.ApplyResources(this.optAdjustWall, "optAdjustWall");
            this.optAdjustWall.Name = "optAdjustWall";
            this.optAdjustWall.UseVisualStyleBackColor = true;
            this.optAdjustWall.CheckedChanged += new System.EventHandler(this.optAdjustWall_CheckedChanged);
            // 
            // optAdjustInfPur
            // 
            resources.ApplyResources(this.optAdjustInfPur, "optAdjustInfPur");
            this.optAdjustInfPur.Name = "optAdjustInfPur";
            this.optAdjustInfPur.UseVisualStyleBackColor = true;
            this.optAdjustInfPur.CheckedChanged += new System.EventHandler(this.optAdjustInfPur_CheckedChanged);
            // 
            // optChangeProjection
            // 
            resources.ApplyResources(this.optChangeProjection, "optChangeProjection");
            this.optChangeProjection.Name = "optChangeProjection";
            this.optChangeProjection.UseVisualStyleBackColor = true;
            this.optChangeProjection.CheckedChanged += new System.EventHandler(this.optChangeProjection_CheckedChanged);
            // 
            // optAdjustRidge
            // 
            resources.ApplyResources(this.optAdjustRidge, "optAdjustRidge");
            this.optAdjustRidge.Checked = true;
            this.optAdjustRidge.Name = "optAdjustRidge";
            this.optAdjustRidge.TabStop = true;
            this.optAdjustRidge.UseVisualStyleBackColor = true;
            this.optAdjustRidge.CheckedChanged += new System.EventHandler(this.optAdjustRidge_CheckedChanged);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.numEavesHeight);
            this.ultraGroupBox2.Controls.Add(this.label1);
            resources.ApplyResources(this.ultraGroupBox2, "ultraGroupBox2");
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            // 
            // numEavesHeight
            // 
            this.numEavesHeight.BackColor = System.Drawing.Color.Transparent;
            this.numEavesHeight.RennotraValueType = FenviVan.MelvaTix.Tools.eRennotraNumericValueType.Length;
            this.numEavesHeight.DecimalPlaces = 3;
            resources.ApplyResources(this.numEavesHeight, "numEavesHeight");
            this.numEavesHeight.MaxValue = 9999;
            this.numEavesHeight.MinValue = -9999;
            this.numEavesHeight.Name = "numEavesHeight";
            this.numEavesHeight.RoundValue = false;
            this.numEavesHeight.Value = 1;
            this.numEavesHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Double;
            this.numEavesHeight.Leave += new System.EventHandler(this.adjustEavesHeightTextBox_Leave);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkChangeOpposite
            // 
            resources.ApplyResources(this.chkChangeOpposite, "chkChangeOpposite");
            this.chkChangeOpposite.Name = "chkChangeOpposite";
            this.chkChangeOpposite.UseVisualStyleBackColor = true;
            this.chkChangeOpposite.CheckedChanged += new System.EventHandler(this.chkChangeOpposite_CheckedChanged);
            // 
            // AdjustEavesHeightDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.chkChangeOpposite);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "AdjustEavesHeightDialog";
            this.Load += new System.EventHandler(this.adjustEavesHeight_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numEavesHeight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Runs on freshly restored sections, so adjDist is always measured from the original eaves
		/// height. Example: original 2.5, entered 2.0, so adjDist = 0.5.
		/// </summary>
		protected override void ComputeData()
		{
			// Differences of 0.0001 or less count as equal and change nothing, which also avoids
			// moving anything on a no-op refresh.
			if (Brivelin.CyMath.Util.NearEqual(Crease.EavesHeight, numEavesHeight.Value, 0.0001) == false ||
				(crease2 != null && Brivelin.CyMath.Util.NearEqual(crease2.EavesHeight, numEavesHeight.Value, 0.0001) == false))
			{
				// adjDist is current minus target, so it is positive when the eaves are lowered.
				double adjDist = Crease.EavesHeight - numEavesHeight.Value;
				// The support-height and projection modes take a relative distance, while the
				// other three modes receive the absolute target height.
				if (creaseAdjust == eEavesHeightAdjustPoint.eChangeSupportHeight)
				{
                    if (Crease != null)
                        Crease.MoveInfPurlinSuppHeight(adjDist);

					// The opposite crease gets a distance from its own eaves height, so both sides
					// reach the same target even if they started apart. Example: current 2.5,
					// opposite 2.4, target 2.0 gives 0.5 and 0.4.
					if (crease2 != null)
						crease2.MoveInfPurlinSuppHeight(crease2.EavesHeight - numEavesHeight.Value);

				}
				else if (creaseAdjust == eEavesHeightAdjustPoint.eChangeProjection)
				{
                    if (Crease != null)
                        Crease.CalcOverhangOnEaveMove(adjDist);

					if (crease2 != null)
						crease2.CalcOverhangOnEaveMove(crease2.EavesHeight - numEavesHeight.Value);
				}
				else 
				{
                    // Ridge, inferior-purlin and wall modes all pass through here, with
                    // creaseAdjust telling AdjustEave_Height which point to hold.
                    if (Crease != null)
                        Crease.AdjustEave_Height(creaseAdjust, numEavesHeight.Value);
					
					if (crease2 != null)
						crease2.AdjustEave_Height(creaseAdjust, numEavesHeight.Value);
				}
			}
		}

		/// <summary>
		/// Called last in UpdateAdjustDialog, after the sketches are redrawn, and also from the
		/// Load handler.
		/// </summary>
		protected override void ShowControls()
		{
			// Shows the height after the change, which can differ from the value typed if the
			// chosen mode cannot reach it exactly.
			numEavesHeight.Value = Crease.GetEavesHeight();

			// Setting Checked here fires CheckedChanged only when the state really changes, so
			// this does not loop back into UpdateAdjustDialog.
			switch (creaseAdjust)
			{
				case eEavesHeightAdjustPoint.eAdjustAtRidge:
					optAdjustRidge.Checked = true;
					break;
				case eEavesHeightAdjustPoint.eAdjustAtInferiorPurlin:
					optAdjustInfPur.Checked = true;
					break;
				case eEavesHeightAdjustPoint.eAdjustAtHeightAboutWall:
					optAdjustWall.Checked = true;
					break;
				case eEavesHeightAdjustPoint.eChangeSupportHeight:
					optChangeSuppHeight.Checked = true;
					break;
				case eEavesHeightAdjustPoint.eChangeProjection:
					optChangeProjection.Checked = true;
					break;
			}
		}

		/// <summary>
		/// Marks the point kept fixed, or the part moved, for the current mode on both affected
		/// sides, then an arrow at the eaves edge.
		/// </summary>
		protected override void DrawAdjustPoint()
		{
			// Called from UpdateSketchControls after the dynamic sketch is rebuilt, so these
			// markers are added on top of the recomputed section. Current-side markers use
			// CurrSection's mirroring and opposite-side markers use OppoSection's.
			switch (creaseAdjust)
			{
				case eEavesHeightAdjustPoint.eAdjustAtRidge:
					// Ridge mode marks only the current side, at the far end of the section: x is
					// LayerDistance plus SectionWidth, for example 1 + 4 = 5.
					DrawArc(new Vector2(Crease.LayerDistance + Crease.SectionWidth, 
						 Crease.SectionHeight + Crease.GetCutPointHeight),
						Color.FromArgb(100, Color.OrangeRed.R, 
											Color.OrangeRed.G, 
											Color.OrangeRed.B ),
						CurrSection.Mirroring, CurrSection.MirrorPosition);
					break;

				case eEavesHeightAdjustPoint.eAdjustAtInferiorPurlin:
					if (Crease.InfPurlin != null)
						DrawArc(new Vector2(Crease.InfPurlin.GroundDist, 
											Crease.InfPurlin.SuppHeight + Crease.InfPurlin.Size.y), 
							Color.FromArgb(100, Color.OrangeRed.R, 
												Color.OrangeRed.G, 
												Color.OrangeRed.B ),
							CurrSection.Mirroring, CurrSection.MirrorPosition);
					
					if (crease2 != null && crease2.InfPurlin != null)
						DrawArc(new Vector2(crease2.InfPurlin.GroundDist, 
											crease2.InfPurlin.SuppHeight + crease2.InfPurlin.Size.y), 
							Color.FromArgb(100, Color.OrangeRed.R, 
												Color.OrangeRed.G, 
												Color.OrangeRed.B ),
							CurrSection.OppoSection.Mirroring, CurrSection.OppoSection.MirrorPosition);
					
					break;

				case eEavesHeightAdjustPoint.eAdjustAtHeightAboutWall:
					// Wall mode marks where the layer line meets the cut point height.
					DrawArc(new Vector2(Crease.LayerDistance, Crease.GetCutPointHeight),
						Color.FromArgb(100, Color.OrangeRed.R, 
											Color.OrangeRed.G, 
											Color.OrangeRed.B ),
						CurrSection.Mirroring, CurrSection.MirrorPosition);
					if (crease2 != null)
						DrawArc(new Vector2(crease2.LayerDistance, crease2.GetCutPointHeight),
							Color.FromArgb(100, Color.OrangeRed.R, 
												Color.OrangeRed.G, 
												Color.OrangeRed.B ),
							CurrSection.OppoSection.Mirroring, CurrSection.OppoSection.MirrorPosition);
					break;
				case eEavesHeightAdjustPoint.eChangeSupportHeight:
					// The vertical arrow sits at x = 0, halfway up the purlin: for SuppHeight 2.0
					// and Size.y 0.2 it is drawn at 2.0 + 0.1 = 2.1.
					if (Crease.InfPurlin != null)
						DrawArrow(new Vector2(0.0, 
							Crease.InfPurlin.SuppHeight + Crease.InfPurlin.Size.y/2), 
							Color.FromArgb(100, Color.OrangeRed.R, 
												Color.OrangeRed.G, 
												Color.OrangeRed.B ),
							CurrSection.Mirroring, CurrSection.MirrorPosition, 
							Brivelin.CyMath.Util.DegreesToRadians(90));
					
					if (crease2 != null && crease2.InfPurlin != null)
						DrawArrow(new Vector2(0.0, crease2.InfPurlin.SuppHeight + crease2.InfPurlin.Size.y/2), 
							Color.FromArgb(100, Color.OrangeRed.R, 
												Color.OrangeRed.G, 
												Color.OrangeRed.B ),
							CurrSection.OppoSection.Mirroring, CurrSection.OppoSection.MirrorPosition, 
							Brivelin.CyMath.Util.DegreesToRadians(90));
					break;

				case eEavesHeightAdjustPoint.eChangeProjection:
					// The arrow sits midway along the overhang, tilted by the roof pitch. For
					// LayerDistance 0 and Projection 0.6, x is -0.3; y drops from the cut point by
					// half the gap between layer and eaves height.
					if (Crease != null)
						DrawArrow(new Vector2(Crease.LayerDistance - Crease.Projection/2, 
											  Crease.GetCutPointHeight - 
											 (Crease.LayerHeight - Crease.EavesHeight)/2),
							Color.FromArgb(100, Color.OrangeRed.R, 
												Color.OrangeRed.G, 
												Color.OrangeRed.B ),
							CurrSection.Mirroring, CurrSection.MirrorPosition, 
							Crease.Pitch);
					
					if (crease2 != null)
						DrawArrow(new Vector2(crease2.LayerDistance - crease2.Projection/2, 
												crease2.GetCutPointHeight - 
											   (crease2.LayerHeight - crease2.EavesHeight)/2), 
							Color.FromArgb(100, Color.OrangeRed.R, 
												Color.OrangeRed.G, 
												Color.OrangeRed.B ),
							CurrSection.OppoSection.Mirroring, CurrSection.OppoSection.MirrorPosition, 
							crease2.Pitch);
					
					break;

			}
		
			// The eaves edge lies the projection distance outside the layer line, at eaves height.
			Vector2 adjStartPoint = new Vector2(Crease.LayerDistance - Crease.Projection, 
												Crease.EavesHeight);
			// This blue arrow at the eaves edge is drawn in every mode, after the mode-specific
			// marker.
			DrawArrow(adjStartPoint, Color.FromArgb(100, 130, 130, 255 ), 
				CurrSection.Mirroring, CurrSection.MirrorPosition, 
				Brivelin.CyMath.Util.DegreesToRadians(90));

			if (crease2 != null)
			{
				adjStartPoint = new Vector2(crease2.LayerDistance - crease2.Projection,
					crease2.EavesHeight);
						
				DrawArrow(adjStartPoint, Color.FromArgb(100, 130, 130, 255 ), 
					CurrSection.OppoSection.Mirroring, CurrSection.OppoSection.MirrorPosition, 
					Brivelin.CyMath.Util.DegreesToRadians(90));
			}
		}

		/// <summary>
		/// Null when nCreaseIndex is out of range for the current section.
		/// </summary>
		private Crease Crease
		{
			get
			{
                // cr is the last valid index; with no creases it is -1, so no index passes and the
                // property returns null.
                int cr = CurrSection.RoofCreases.Count - 1;
                if (nCreaseIndex >= 0 && nCreaseIndex <= cr)
					return CurrSection.RoofCreases[nCreaseIndex] as Crease;
				return null;
			}
		}

		/// <summary>
		/// Null unless the opposite section exists, the checkbox is ticked and the index is valid
		/// there, so every use of crease2 is guarded.
		/// </summary>
		private Crease crease2
		{
			get
			{ 
                // The checkbox is read on every access, so ticking or unticking it changes which
                // creases ComputeData and DrawAdjustPoint touch from the next update on.
                if (CurrSection.OppoSection != null && chkChangeOpposite.Checked==true)
                {
                    int cr = CurrSection.OppoSection.RoofCreases.Count - 1;
                    if (nCreaseIndex >= 0 && nCreaseIndex <= cr)

                        return CurrSection.OppoSection.RoofCreases[nCreaseIndex] as Crease;
                }
				return null;
			}
		}

		/// <summary>
		/// Radio buttons raise CheckedChanged on both check and uncheck; only the newly checked
		/// button updates.
		/// </summary>
		private void optAdjustRidge_CheckedChanged(object sender, System.EventArgs e)
		{
			if (optAdjustRidge.Checked == true)
			{
				creaseAdjust = eEavesHeightAdjustPoint.eAdjustAtRidge;
				UpdateAdjustDialog();
			}
		}

		/// <summary>
		/// Same pattern as the ridge handler: only the button being checked records its mode and
		/// refreshes.
		/// </summary>
		private void optAdjustInfPur_CheckedChanged(object sender, System.EventArgs e)
		{
			if (optAdjustInfPur.Checked == true)
			{
				creaseAdjust = eEavesHeightAdjustPoint.eAdjustAtInferiorPurlin;
				UpdateAdjustDialog();
			}
		}

		private void optAdjustWall_CheckedChanged(object sender, System.EventArgs e)
		{
			if (optAdjustWall.Checked == true)
			{
				creaseAdjust = eEavesHeightAdjustPoint.eAdjustAtHeightAboutWall;
				UpdateAdjustDialog();
			}
		}

		private void optChangeProjection_CheckedChanged(object sender, System.EventArgs e)
		{
			if (optChangeProjection.Checked == true)
			{
				creaseAdjust = eEavesHeightAdjustPoint.eChangeProjection;
				UpdateAdjustDialog();
			}
		}

		private void optChangeSuppHeight_CheckedChanged(object sender, System.EventArgs e)
		{
			if (optChangeSuppHeight.Checked == true)
			{
				creaseAdjust = eEavesHeightAdjustPoint.eChangeSupportHeight;
				UpdateAdjustDialog();
			}
		}
		/// <summary>
		/// The preview refreshes when the field loses focus, not on each keystroke.
		/// </summary>
		private void adjustEavesHeightTextBox_Leave(object sender, System.EventArgs e)
		{
			UpdateAdjustDialog();
		}

		private void chkChangeOpposite_CheckedChanged(object sender, System.EventArgs e)
		{
			// Unticking still reverts the opposite crease, because UpdateAdjustDialog first
			// restores both sections from their backups.
			UpdateAdjustDialog();
		}

		/// <summary>
		/// Enabled states are set first, then ShowControls fills the controls, and only then does
		/// the preview run if the first constructor was used.
		/// </summary>
		private void adjustEavesHeight_Load(object sender, System.EventArgs e)
		{
           // The opposite side can only be changed together for the first crease.
           if (nCreaseIndex!= 0)
                chkChangeOpposite.Enabled = false;
            
			// Without an inferior purlin, the modes that depend on it are disabled.
			if (Crease.InfPurlin == null)
			{
				// Disabling does not uncheck a button, so creaseAdjust is unchanged here.
				optChangeSuppHeight.Enabled = false;
				optAdjustInfPur.Enabled = false;
			}
            
			// ShowControls sets the height box from the crease and checks the radio button that
			// matches creaseAdjust.
			ShowControls();
			if (mUpdate == true)
				UpdateAdjustDialog();
		}
	}
}
