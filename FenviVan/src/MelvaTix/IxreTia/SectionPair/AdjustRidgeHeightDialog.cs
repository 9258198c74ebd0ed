/*
 * Lets the user change a section's ridge height and choose how the roof follows: around the eave,
 * the inferior purlin or the wall point, or by shifting support heights. Four radio buttons set
 * m_eAdjustPoint and the numeric box holds the target height, and any change to either calls
 * UpdateAdjustDialog from BaseAdjustHeightDialog. ShowControls loads the current height and ticks
 * the matching button, DrawAdjustPoint marks the pivot and the ridge, and ComputeData writes the
 * new height to the current section and, where present, its opposite section.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyMath;
using Infragistics.Win.Misc;
using Brivelin.CyAEC;

namespace FenviVan.MelvaTix.IxreTia.SectionPair
{
    public class AdjustRidgeHeightDialog : BaseAdjustHeightDialog
    {
        /// <summary>
        /// True only for the section-type constructor, so the Load handler must call
        /// UpdateAdjustDialog itself; the target-height constructor has already done so.
        /// </summary>
        private bool m_bIsDefaultPoint;
        private UltraGroupBox ultraGroupBox1;
        private UltraGroupBox ultraGroupBox2;
        private Tools.RennotraNumericBox numRidgeHeight;
        private UltraLabel ultraLabel1;
        private RadioButton optAdjustPointSuppHeight;
        private RadioButton optAdjustPointWall;
        private RadioButton optAdjustPointInfPur;
        private RadioButton optAdjustPointEave;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Current pivot mode; it keeps the enum's default value until a radio button handler
        /// changes it, and ShowControls ticks the button that matches it.
        /// </summary>
        private eRidgeHeightAdjustPoint m_eAdjustPoint;

        /// <summary>
        /// Opens in default mode: the height box is filled later by ShowControls during Load.
        /// </summary>
        public AdjustRidgeHeightDialog(SectionPairCalculator pairCalc, eSectionType secType) :
            base(pairCalc, secType)
        {
            InitializeComponent();
            m_bIsDefaultPoint = true;
        }

        /// <summary>
        /// Opens with a caller-supplied height and refreshes at once, so this path does not rely on
        /// the Load handler's refresh.
        /// </summary>
        public AdjustRidgeHeightDialog(SectionPairCalculator pairCalc, double targetHeight) : 
            base(pairCalc)
        {
            InitializeComponent();
            m_bIsDefaultPoint = false;
            numRidgeHeight.Value = targetHeight;
            UpdateAdjustDialog();
        }

        #region Dispose / Init Components
        /// <summary>
        /// Frees the designer container only on an explicit dispose, then lets the base dialog
        /// release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion
        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Designer layout: text and placement come from the resource file, the height box accepts
        /// lengths up to 9999 starting at 1, and events are wired to the handlers below.
        /// </summary>
        protected void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AdjustRidgeHeightDialog));
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.optAdjustPointSuppHeight = new System.Windows.Forms.RadioButton();
            this.optAdjustPointWall = new System.Windows.Forms.RadioButton();
            this.optAdjustPointInfPur = new System.Windows.Forms.RadioButton();
            this.optAdjustPointEave = new System.Windows.Forms.RadioButton();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.numRidgeHeight = new FenviVan.MelvaTix.Tools.RennotraNumericBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRidgeHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.optAdjustPointSuppHeight);
            this.ultraGroupBox1.Controls.Add(this.optAdjustPointWall);
            this.ultraGroupBox1.Controls.Add(this.optAdjustPointInfPur);
            this.ultraGroupBox1.Controls.Add(this.optAdjustPointEave);
            resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            // 
            // optAdjustPointSuppHeight
            // 
            resources.ApplyResources(this.optAdjustPointSuppHeight, "optAdjustPointSuppHeight");
            this.optAdjustPointSuppHeight.Name = "optAdjustPointSuppHeight";
            this.optAdjustPointSuppHeight.TabStop = true;
            this.optAdjustPointSuppHeight.UseVisualStyleBackColor = true;
            this.optAdjustPointSuppHeight.CheckedChanged += new System.EventHandler(this.optAdjustPointSuppHeight_CheckedChanged);
            // 
            // optAdjustPointWall
            // 
            resources.ApplyResources(this.optAdjustPointWall, "optAdjustPointWall");
            this.optAdjustPointWall.Name = "optAdjustPointWall";
            this.optAdjustPointWall.TabStop = true;
            this.optAdjustPointWall.UseVisualStyleBackColor = true;
            this.optAdjustPointWall.CheckedChanged += new System.EventHandler(this.optAdjustPointWall_CheckedChanged);
            // 
            // optAdjustPointInfPur
            // 
            resources.ApplyResources(this.optAdjustPointInfPur, "optAdjustPointInfPur");
            this.optAdjustPointInfPur.Name = "optAdjustPointInfPur";
            this.optAdjustPointInfPur.TabStop = true;
            this.optAdjustPointInfPur.UseVisualStyleBackColor = true;
            this.optAdjustPointInfPur.CheckedChanged += new System.EventHandler(this.optAdjustPointInfPur_CheckedChanged);
            // 
            // optAdjustPointEave
            // 
            resources.ApplyResources(this.optAdjustPointEave, "optAdjustPointEave");
            this.optAdjustPointEave.Name = "optAdjustPointEave";
            this.optAdjustPointEave.TabStop = true;
            this.optAdjustPointEave.UseVisualStyleBackColor = true;
            this.optAdjustPointEave.CheckedChanged += new System.EventHandler(this.optAdjustPointEave_CheckedChanged);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.numRidgeHeight);
            this.ultraGroupBox2.Controls.Add(this.ultraLabel1);
            resources.ApplyResources(this.ultraGroupBox2, "ultraGroupBox2");
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            // 
            // numRidgeHeight
            // 
            this.numRidgeHeight.BackColor = System.Drawing.Color.Transparent;
            this.numRidgeHeight.RennotraValueType = FenviVan.MelvaTix.Tools.eRennotraNumericValueType.Length;
            resources.ApplyResources(this.numRidgeHeight, "numRidgeHeight");
            this.numRidgeHeight.MaxValue = 9999;
            this.numRidgeHeight.Name = "numRidgeHeight";
            this.numRidgeHeight.Value = 1;
            this.numRidgeHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.numRidgeHeight.Leave += new System.EventHandler(this.numRidgeHeight_Leave);
            // 
            // ultraLabel1
            // 
            resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
            this.ultraLabel1.Name = "ultraLabel1";
            // 
            // AdjustRidgeHeightDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox1);
            this.Name = "AdjustRidgeHeightDialog";
            this.Load += new System.EventHandler(this.AdjustRidgeHeightDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numRidgeHeight)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        // Calcul de la grunde du faitage
        protected override void ComputeData()
        {
            // Hauteur du faitage modifiée ?
            if(Util.NearEqual(CurrSection.GetRidgeHeight(), numRidgeHeight.Value, 0.0001) == false)
            {
                // The support-height mode keeps the base slope and moves supports instead: dH is
                // current height minus entry, e.g. ridge 5.0 and entry 5.5 give dH = -0.5.
                if(m_eAdjustPoint == eRidgeHeightAdjustPoint.eChangeSupportHeight)
                {
                    // On connait la nouvelle hauteur du faitage, mais il faut la convertir en déplacement d'appuis (l'angle de la surface de base ne doit pas changer)
                    // on doit donc déplacer les appuis intermédiaires d'un montant "dH" qui se calcule par différence entre
                    // la hauteur actuelle du faitage lorsqu'on a commencé la saisie et la nouvelle hauteur du faitage 

                    double dH = CurrSection.GetRidgeHeight() - numRidgeHeight.Value;
                    // The same dH goes to the opposite section so both sides of the pair move by
                    // the same amount.
                    CurrSection.MoveCompleteSupportHeights(dH);
                    if(CurrSection.OppoSection != null)
                        CurrSection.OppoSection.MoveCompleteSupportHeights(dH);
                }
                else
                {
                    // The other modes let the last crease pivot about the chosen point; a verge
                    // crease is left untouched.
                    if(CurrSection.LastCrease != null && CurrSection.LastCrease.IsVerge == false)
                        CurrSection.LastCrease.AdjustRidge_Height(m_eAdjustPoint, (double)numRidgeHeight.Value);
                    // The opposite section follows only when AutoSectionWidth is on, its last
                    // crease is not a verge and it has a ridge purlin.
                    if(CurrSection.OppoSection != null && CurrSection.AutoSectionWidth == true &&
                        CurrSection.OppoSection.LastCrease.IsVerge == false && CurrSection.OppoSection.RidgePurlin != null)
                        CurrSection.OppoSection.LastCrease.AdjustRidge_Height(m_eAdjustPoint, (double)numRidgeHeight.Value);
                }
            }
        }

        // Affichage de la hauteur du faitage
        protected override void ShowControls()
        {
            // Reloads the height from the section, replacing whatever is in the box.
            numRidgeHeight.Value = CurrSection.GetRidgeHeight();
            // Ticking a button raises CheckedChanged, but the handlers compare against
            // m_eAdjustPoint first, so this sets no new mode and triggers no extra refresh.
            switch(m_eAdjustPoint)
            {
                case eRidgeHeightAdjustPoint.eAdjustAtEave: optAdjustPointEave.Checked = true; break;
                case eRidgeHeightAdjustPoint.eAdjustAtInferiorPurlin: optAdjustPointInfPur.Checked = true; break;
                case eRidgeHeightAdjustPoint.eAdjustAtHeightAboutWall: optAdjustPointWall.Checked = true; break;
                case eRidgeHeightAdjustPoint.eChangeSupportHeight: optAdjustPointSuppHeight.Checked = true; break;
            }
        }

        // Méthode de dessin du point de pivot du faitage
        protected override void DrawAdjustPoint()
        {
            // On affiche d'abord le point de pivot du faitage
            switch(m_eAdjustPoint)
            {
                // Each case marks the pivot in semi-transparent orange-red in each section's own
                // mirroring. The eave pivot sits at LayerDistance − Overhang, e.g. 6.0 − 0.5 gives
                // x = 5.5, at eaves height. After the switch the ridge is marked in light blue at
                // LayerDistance + SectionWidth and SectionHeight plus the cut point height, for
                // the current section only.
                case eRidgeHeightAdjustPoint.eAdjustAtEave:
                    DrawArc(new Brivelin.CyMath.Vector2(CurrSection.LastCrease.LayerDistance - CurrSection.LastCrease.Overhang,
                        CurrSection.LastCrease.EavesHeight), System.Drawing.Color.FromArgb(100, System.Drawing.Color.OrangeRed.R,
                        System.Drawing.Color.OrangeRed.G, System.Drawing.Color.OrangeRed.B),
                        CurrSection.Mirroring, CurrSection.MirrorPosition); if(CurrSection.OppoSection != null)
                        DrawArc(new Brivelin.CyMath.Vector2(CurrSection.OppoSection.LastCrease.LayerDistance -
                            CurrSection.OppoSection.LastCrease.Overhang, CurrSection.OppoSection.LastCrease.EavesHeight),
                            System.Drawing.Color.FromArgb(100, System.Drawing.Color.OrangeRed.R,
                            System.Drawing.Color.OrangeRed.G, System.Drawing.Color.OrangeRed.B),
                            CurrSection.OppoSection.Mirroring, CurrSection.OppoSection.MirrorPosition);
                    break;
                // Drawn at the top face of the inferior purlin (support height plus its y size),
                // and only on sides that have one.
                case eRidgeHeightAdjustPoint.eAdjustAtInferiorPurlin:
                    if(CurrSection.LastCrease.InfPurlin != null)
                        DrawArc(new Brivelin.CyMath.Vector2(CurrSection.LastCrease.InfPurlin.GroundDist, CurrSection.LastCrease.InfPurlin.SuppHeight +
                           CurrSection.LastCrease.InfPurlin.Size.y), System.Drawing.Color.FromArgb(100, System.Drawing.Color.OrangeRed.R,
                           System.Drawing.Color.OrangeRed.G, System.Drawing.Color.OrangeRed.B),
                           CurrSection.Mirroring, CurrSection.MirrorPosition); if(CurrSection.OppoSection != null &&
                        CurrSection.OppoSection.LastCrease.InfPurlin != null)
                        DrawArc(new Brivelin.CyMath.Vector2(CurrSection.OppoSection.LastCrease.InfPurlin.GroundDist,
                            CurrSection.OppoSection.LastCrease.InfPurlin.SuppHeight + CurrSection.OppoSection.LastCrease.InfPurlin.Size.y),
                            System.Drawing.Color.FromArgb(100, System.Drawing.Color.OrangeRed.R,
                            System.Drawing.Color.OrangeRed.G, System.Drawing.Color.OrangeRed.B),
                            CurrSection.OppoSection.Mirroring, CurrSection.OppoSection.MirrorPosition);
                    break;
                // The wall pivot sits at the layer distance, at the crease's cut point height.
                case eRidgeHeightAdjustPoint.eAdjustAtHeightAboutWall:
                    DrawArc(new Brivelin.CyMath.Vector2(CurrSection.LastCrease.LayerDistance, CurrSection.LastCrease.GetCutPointHeight), System.Drawing.Color.FromArgb(100,
                        System.Drawing.Color.OrangeRed.R, System.Drawing.Color.OrangeRed.G, System.Drawing.Color.OrangeRed.B),
                        CurrSection.Mirroring, CurrSection.MirrorPosition); if(CurrSection.OppoSection != null)
                        DrawArc(new Brivelin.CyMath.Vector2(CurrSection.OppoSection.LastCrease.LayerDistance, CurrSection.OppoSection.LastCrease.GetCutPointHeight),
                            System.Drawing.Color.FromArgb(100, System.Drawing.Color.OrangeRed.R, System.Drawing.Color.OrangeRed.G, System.Drawing.Color.OrangeRed.B),
                            CurrSection.OppoSection.Mirroring, CurrSection.OppoSection.MirrorPosition);
                    break;
                // Support mode draws an arrow at x = 0, halfway up the inferior purlin, turned 90
                // degrees.
                case eRidgeHeightAdjustPoint.eChangeSupportHeight:
                    DrawArrow(new Brivelin.CyMath.Vector2(0, CurrSection.InferiorPurlin.SuppHeight + CurrSection.InferiorPurlin.Size.y / 2), System.Drawing.Color.FromArgb(100,
                        System.Drawing.Color.OrangeRed.R, System.Drawing.Color.OrangeRed.G, System.Drawing.Color.OrangeRed.B),
                        CurrSection.Mirroring, CurrSection.MirrorPosition, Brivelin.CyMath.Util.DegreesToRadians(90));
                    if(CurrSection.OppoSection != null)
                        DrawArrow(new Brivelin.CyMath.Vector2(0, CurrSection.OppoSection.InferiorPurlin.SuppHeight +
                            CurrSection.OppoSection.InferiorPurlin.Size.y / 2), System.Drawing.Color.FromArgb(100,
                            System.Drawing.Color.OrangeRed.R, System.Drawing.Color.OrangeRed.G, System.Drawing.Color.OrangeRed.B),
                            CurrSection.OppoSection.Mirroring, CurrSection.OppoSection.MirrorPosition, 
                            Brivelin.CyMath.Util.DegreesToRadians(90));
                    break;
            }
            // Le faitage lui-même
            DrawArc(new Brivelin.CyMath.Vector2(CurrSection.LastCrease.LayerDistance + CurrSection.LastCrease.SectionWidth,
                CurrSection.LastCrease.SectionHeight + CurrSection.LastCrease.GetCutPointHeight), System.Drawing.Color.FromArgb(100,
                130, 130, 255), CurrSection.Mirroring, CurrSection.MirrorPosition);
        }
        /// <summary>
        /// With more than one crease, the inferior-purlin option is disabled when the last crease
        /// has no garret roof purlin or the crease below it has no purlins; either side of the pair
        /// can disable it. Controls are then filled, and the default-mode dialog refreshes here.
        /// </summary>
        private void AdjustRidgeHeightDialog_Load(object sender, EventArgs e)
        {
            // grille anti papillon non autorisé
            if(CurrSection.RoofCreases.Count != 1 && (CurrSection.LastCrease.WithGarretRoofPurlin == false ||
                CurrSection.RoofCreases[CurrSection.RoofCreases.Count - 2].Purlins.Count == 0))
                optAdjustPointInfPur.Enabled = false; if(CurrSection.OppoSection != null &&
                CurrSection.OppoSection.RoofCreases.Count != 1 &&
                (CurrSection.OppoSection.LastCrease.WithGarretRoofPurlin == false ||
                CurrSection.OppoSection.RoofCreases[CurrSection.OppoSection.RoofCreases.Count - 2].Purlins.Count == 0))
                optAdjustPointInfPur.Enabled = false;
            // Selection de la hauteur de base
            ShowControls();
            // Forcer l'evaluation de la dernière modification
            if(m_bIsDefaultPoint == true) UpdateAdjustDialog();
        }
        /// <summary>
        /// A switch of button raises this event for both the unchecked and the checked button; the
        /// Checked test ignores the former, and the mode test avoids refreshing when the mode is
        /// unchanged.
        /// </summary>
        private void optAdjustPointEave_CheckedChanged(object sender, System.EventArgs e)
        {
            if(optAdjustPointEave.Checked == true)
                if(m_eAdjustPoint != eRidgeHeightAdjustPoint.eAdjustAtEave)
                { m_eAdjustPoint = eRidgeHeightAdjustPoint.eAdjustAtEave; UpdateAdjustDialog(); }
        }
        /// <summary>
        /// Same pattern for the inferior-purlin pivot.
        /// </summary>
        private void optAdjustPointInfPur_CheckedChanged(object sender, System.EventArgs e)
        {
            if(optAdjustPointInfPur.Checked == true)
                if(m_eAdjustPoint != eRidgeHeightAdjustPoint.eAdjustAtInferiorPurlin)
                { m_eAdjustPoint = eRidgeHeightAdjustPoint.eAdjustAtInferiorPurlin; UpdateAdjustDialog(); }
        }
        /// <summary>
        /// Same pattern for the wall pivot.
        /// </summary>
        private void optAdjustPointWall_CheckedChanged(object sender, System.EventArgs e)
        {
            if(optAdjustPointWall.Checked == true)
                if(m_eAdjustPoint != eRidgeHeightAdjustPoint.eAdjustAtHeightAboutWall)
                { m_eAdjustPoint = eRidgeHeightAdjustPoint.eAdjustAtHeightAboutWall; UpdateAdjustDialog(); }
        }
        /// <summary>
        /// Same pattern for the support-height mode.
        /// </summary>
        private void optAdjustPointSuppHeight_CheckedChanged(object sender, System.EventArgs e)
        {
            if(optAdjustPointSuppHeight.Checked == true)
                if(m_eAdjustPoint != eRidgeHeightAdjustPoint.eChangeSupportHeight)
                { m_eAdjustPoint = eRidgeHeightAdjustPoint.eChangeSupportHeight; UpdateAdjustDialog(); }
        }
        /// <summary>
        /// The height is applied when focus leaves the box, not on each keystroke.
        /// </summary>
        private void numRidgeHeight_Leave(object sender, System.EventArgs e)
        {
            UpdateAdjustDialog();
        }
    }
}
