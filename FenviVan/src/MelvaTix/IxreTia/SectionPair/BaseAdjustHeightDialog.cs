/*
 * A base dialog for adjusting the heights of a section pair. The constructors compute the
 * calculator's sections and keep cloned backups of them. UpdateAdjustDialog then restores those
 * backups, lets a subclass recompute and draw through the ComputeData, DrawAdjustPoint and
 * ShowControls hooks, and redraws both sketches from the calculator. Cancelling the dialog
 * restores the backups, so changes made while previewing are discarded. Subclasses work on the
 * section chosen by mSectionType through CurrSection.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyGUI.Sketches;
using System;
using System.Windows.Forms;
using System.Drawing;
using Brivelin.CyGUI.Drawing;



using Brivelin.PrilaZo;

namespace FenviVan.MelvaTix.IxreTia.SectionPair
{
	public abstract class BaseAdjustHeightDialog : Brivelin.CyGUI.Base.CyDialog
	{
		private SectionPairCalculator mPairCalc;
		private eSectionType mSectionType;
		private System.Windows.Forms.RichTextBox richTextBox2;
		private FenviVan.MelvaTix.Tools.SketchRoofSurfaces sketchRoofSurfaces1;
		private Brivelin.CyGUI.Sketches.SketchDynamic sketchDynamic1; 
		/// <summary>
		/// Both backups are cloned after ComputeSection; the right one stays null when the pair has
		/// no right section.
		/// </summary>
		private Section mSectionBackupLeft;
		private Section mSectionBackupRight;

		/// <summary>
		/// Creates its own calculator but computes nothing, takes no backups and skips
		/// AdjustHeightDialog_InitializeControls.
		/// </summary>
		public BaseAdjustHeightDialog()
		{
			mSectionType = eSectionType.eLeft;
			mPairCalc = new SectionPairCalculator();

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public BaseAdjustHeightDialog(SectionPairCalculator pairCalc, eSectionType secType)
		{
			mSectionType = secType;
			mPairCalc = pairCalc;
			// Sections are computed before cloning so the backups hold the computed state;
			// InitializeComponent must run before AdjustHeightDialog_InitializeControls, which
			// uses the sketch controls it creates.
			mPairCalc.ComputeSection();
			mSectionBackupLeft = PairCalc.mSecLeft.Clone() as Section;
			if (PairCalc.mSecRight != null)
				mSectionBackupRight = PairCalc.mSecRight.Clone() as Section;
			InitializeComponent();
			AdjustHeightDialog_InitializeControls();
		}

		public BaseAdjustHeightDialog(SectionPairCalculator pairCalc)
		{
			mSectionType = eSectionType.eLeft;
			// With exchanged sections the edited section becomes the right one instead of the
			// left.
			if (pairCalc.mSectionExchanged == true)
				mSectionType = eSectionType.eRight;
			
			mPairCalc = pairCalc;
            mPairCalc.ComputeSection();
            mSectionBackupLeft = PairCalc.mSecLeft.Clone() as Section;
            if (PairCalc.mSecRight != null)
                mSectionBackupRight = PairCalc.mSecRight.Clone() as Section;
			InitializeComponent();
			AdjustHeightDialog_InitializeControls();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseAdjustHeightDialog));
            this.richTextBox2 = new System.Windows.Forms.RichTextBox();
            this.sketchRoofSurfaces1 = new FenviVan.MelvaTix.Tools.SketchRoofSurfaces();
            this.sketchDynamic1 = new Brivelin.CyGUI.Sketches.SketchDynamic();
            this.SuspendLayout();
            // 
            // richTextBox2
            // 
            this.richTextBox2.BackColor = System.Drawing.SystemColors.Control;
            this.richTextBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.richTextBox2, "richTextBox2");
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.ReadOnly = true;
            // 
            // sketchRoofSurfaces1
            // 
            resources.ApplyResources(this.sketchRoofSurfaces1, "sketchRoofSurfaces1");
            this.sketchRoofSurfaces1.BackColor = System.Drawing.Color.White;
            this.sketchRoofSurfaces1.DecimalPlaces = 3;
            this.sketchRoofSurfaces1.Name = "sketchRoofSurfaces1";
            this.sketchRoofSurfaces1.OppoSectionSurfaceColor = System.Drawing.Color.DarkRed;
            this.sketchRoofSurfaces1.RoofLineColor = System.Drawing.Color.White;
            this.sketchRoofSurfaces1.RoofSurfaceColor = System.Drawing.Color.DarkRed;
            this.sketchRoofSurfaces1.SectionExchanged = false;
            this.sketchRoofSurfaces1.SectionSurfaceColor = System.Drawing.Color.Firebrick;
            this.sketchRoofSurfaces1.VirtualSize = new System.Drawing.Size(226, 224);
            this.sketchRoofSurfaces1.WithArrows = false;
            this.sketchRoofSurfaces1.WorldHeight = 100D;
            this.sketchRoofSurfaces1.WorldWidth = 100D;
            // 
            // sketchDynamic1
            // 
            resources.ApplyResources(this.sketchDynamic1, "sketchDynamic1");
            this.sketchDynamic1.BackColor = System.Drawing.Color.White;
            this.sketchDynamic1.DecimalPlaces = 3;
            this.sketchDynamic1.Name = "sketchDynamic1";
            this.sketchDynamic1.VirtualSize = new System.Drawing.Size(562, 498);
            // 
            // BaseAdjustHeightDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.richTextBox2);
            this.Controls.Add(this.sketchRoofSurfaces1);
            this.Controls.Add(this.sketchDynamic1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "BaseAdjustHeightDialog";
            this.FinishingDialog += new Brivelin.CyGUI.Base.CyFinishDialogEventHandler(this.AdjustHeightDialog_FinishingDialog);
            this.Controls.SetChildIndex(this.sketchDynamic1, 0);
            this.Controls.SetChildIndex(this.sketchRoofSurfaces1, 0);
            this.Controls.SetChildIndex(this.richTextBox2, 0);
            this.ResumeLayout(false);

		}
		#endregion


		protected void UpdateAdjustDialog()
		{
			// Resetting first makes ComputeData start from the backed-up values each time instead
			// of building on changes from earlier updates.
			ResetSections();
			ComputeData();
			UpdateSketchControls();
			ShowControls();
		}

		protected void ResetSections()
		{
            // Restores values into the calculator's existing section objects rather than replacing
            // them, then calls SetParents on each restored section.
            mSectionBackupLeft.CopyValuesTo(PairCalc.mSecLeft);
            PairCalc.mSecLeft.SetParents();
            if (mSectionBackupRight != null) {
                mSectionBackupRight.CopyValuesTo(PairCalc.mSecRight);
                PairCalc.mSecRight.SetParents();
            }
		}
	
		protected void AdjustHeightDialog_FinishingDialog(object sender, Brivelin.CyGUI.Base.CyFinishDialogEventArgs e)
		{
			try
			{
				// Only Cancel restores the backups; any other result keeps the adjusted sections.
				// Exceptions are logged and not rethrown.
				if (e.Result == System.Windows.Forms.DialogResult.Cancel)
				{
					ResetSections();
				}
			}
			catch(Exception ex)
			{
				Logging.Log(this,ex.StackTrace, LoggingType.Error);
			}
		}

		protected void DrawArc(Brivelin.CyMath.Vector2 center, System.Drawing.Color fillColor, 
			bool mirroring, double mirrorPos)
		{
			// Outer disc of radius 0.5 built from 100 points, then an inner marker of radius 0.08
			// filled with turquoise at alpha 80; both are mirrored about mirrorPos when mirroring
			// is set.
			Circle2 c = new Circle2(center, 0.5);
			Poly2 p = c.Discretize(100);
			PairMath.MirroringHor(mirroring, mirrorPos, p);
			SketchPolygon sPoly = new SketchPolygon(sketchDynamic1, p);
			sPoly.Filling.FillColor = fillColor;
			sPoly.Filling.FillStyle = FillStyle.Solid;
			sPoly.LineProps.Width = 1;
			sketchDynamic1.AddPrimitive(sPoly);

			Circle2 c2 = new Circle2(center,0.08);
			Poly2 p2 = c2.Discretize();
			PairMath.MirroringHor(mirroring, mirrorPos, p2);
			SketchPolygon sPoly2 = new SketchPolygon(sketchDynamic1, p2);
			sPoly2.Filling.FillColor = Color.FromArgb(80, 
														Color.Turquoise.R, 
														Color.Turquoise.G, 
														Color.Turquoise.B );
			sPoly2.Filling.FillStyle = FillStyle.Solid;
			sPoly2.LineProps.Width = 1;
			sketchDynamic1.AddPrimitive(sPoly2);
		}

		protected void DrawArrow(Brivelin.CyMath.Vector2 center, System.Drawing.Color col, 
			bool mirroring, double mirrorPos, double pitch)
		{
			Poly2 p = new Poly2();
			p.Scale(PairMath.GetMeasureFaktor(CurrSection.CeilingWidth), 
					PairMath.GetMeasureFaktor(CurrSection.CeilingWidth));

			// Builds a double arrow at center using the negated pitch, mirrored the same way as
			// the arcs.
			p = PairMath.CreateDoubleArrow(center, -pitch);			
			PairMath.MirroringHor(mirroring, mirrorPos, p);
			SketchPolygon sPoly = new SketchPolygon(sketchDynamic1, p);
			sPoly.Filling.FillColor = col;
			sPoly.Filling.FillStyle = FillStyle.Solid;
			sPoly.LineProps.Width = 1;
			sketchDynamic1.AddPrimitive(sPoly);
		}
	
		protected void UpdateSketchControls()
		{
			// The pair is rebuilt before the calculator fills sketchDynamic1; DrawAdjustPoint runs
			// afterwards so subclass primitives are added after the calculator's drawing.
			PairCalc.CreateSectionPair(-1, -1);
			PairCalc.UpdateSketchDynamic(sketchDynamic1);
			DrawAdjustPoint();
			// The roof buffer is updated from the current sections before the roof surface sketch
			// is refreshed from it.
			PairCalc.mTheRoofBuffer.ChangeRoofShapeStructure(PairCalc.mSecLeft, PairCalc.mSecRight);
			sketchRoofSurfaces1.RefreshRoofSurfaces(PairCalc.mTheRoofBuffer, PairCalc.mSecLeft, PairCalc.mSecRight, PairCalc.mSectionExchanged);
		}

		private void AdjustHeightDialog_InitializeControls()
		{
			// The dynamic sketch is only displayed and takes no input.
			sketchDynamic1.Enabled = false;
			sketchRoofSurfaces1.SectionExchanged = PairCalc.mSectionExchanged;
		}

		/// <summary>
		/// Default hooks do nothing; subclasses override them to take part in UpdateAdjustDialog.
		/// </summary>
		protected virtual void DrawAdjustPoint() {}
		protected virtual void ComputeData() {}
		protected virtual void ShowControls() {}

		#region public properties
		protected SectionPairCalculator PairCalc
		{
			get{ return mPairCalc; }
		}

		protected Section CurrSection
		{
			// Looks up the section on every access, so it follows the calculator's current
			// sections.
			get{ return PairCalc.GetSection(mSectionType); }
		}
		#endregion
	}
}
