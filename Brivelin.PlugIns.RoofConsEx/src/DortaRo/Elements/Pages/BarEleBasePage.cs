/*
 * Edits a bar element's cross-section width and height and its length, and when the size changes
 * lets the user re-anchor the bough at one of nine cross-section positions. OnInitDialogPage keeps
 * a clone of the parent element's properties, an NcPage of the bough and nine cached center
 * movements. UpdateDialogData moves values between the numeric editors and the data, and
 * SetCrossSectionValue and SetSB decide whether the anchor group is offered. Checking an anchor
 * button shifts the bough by its cached movement and re-anchors its axis. On cancel with no 3D
 * tool active, the snapshot is copied back and the element's view is rebuilt.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Common;
using Brivelin.CyAEC;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using DortaRo.Elements.BarElements;
using DortaRo.Elements.BarTools;
using Brivelin.PrilaZo;
using ResourceHelpers;

namespace DortaRo.Elements.Pages
{
	public partial class BarEleBasePage : CyUserDialogPage
	{
		/// <summary>
		/// Parent bar element resolved in OnInitDialogPage. While it is null, the snapshot is never
		/// taken, cancel restores nothing, delete-edits does nothing and the no-tool view update is
		/// skipped.
		/// </summary>
		private IBarNcBaseElement barTimberEle;
		/// <summary>
		/// Clone of the parent element's properties taken at init. Cancel restores from it, and
		/// SetCrossSectionValue offers anchors only once it exists.
		/// </summary>
		private IBarNcBaseProperties timberEleProp;
		/// <summary>
		/// Built from the bough at init. Its sizeY and sizeZ are the reference width and height,
		/// and its matrix is the frame that anchor moves are applied in.
		/// </summary>
		private NcPage ncPage;
		/// <summary>
		/// One cached center shift per anchor index 0..8, filled once at init before any edit.
		/// </summary>
		private Vector3[] crossSectionCenterMovement = new Vector3[9];
		/// <summary>
		/// Stays -1 until GetCrosssectionInfo succeeds. SetSB keeps the change-cross-section group
		/// disabled while it is negative.
		/// </summary>
		private int crossSectionIndex = -1;
		public BarEleBasePage() : this(false) { }

		public BarEleBasePage(bool preInitialize)
		{
			// In this branch no controls are created. Only the size and text are read from the
			// resources, and PostInitialize builds the controls later.
			if(preInitialize)
			{
				preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(GetType());
				preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				preInitText = resources.GetString("$this.Text");
			}
			else InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null) components.Dispose();
			base.Dispose(disposing);
		}

		public override void PostInitialize()
		{
			base.PostInitialize();
			// Completes the deferred construction once the base post-initialization has run.
			InitializeComponent();
		}
		#region Custom members

        /// <summary>
        /// Resolves the 3D tool through the edited properties' parent element; returns null when
        /// the data is not bar properties or the parent is not a bar element. A null result means
        /// the page runs without an interactive tool.
        /// </summary>
        private BarToolBase BarEleTool
        {
            get
            {
                IBarNcBaseProperties barProps = Data as IBarNcBaseProperties;
                if(null == barProps) return null;
                IBarNcBaseElement barEle = ((Brivelin.CyAEC.Elements.AECProperties)barProps).Parent as IBarNcBaseElement;
                if(null == barEle) return null;
                return barEle.Tool3D as BarToolBase;
            }
        }

		/// <summary>
		/// F5 only refreshes the cursor in all views. Any other key is handed to the tool, and the
		/// dialog is reloaded from the data only when the tool reports that the cursor style
		/// changed.
		/// </summary>
		private void SetCrossSectionInViews(Keys key)
		{
			IBarNcBaseProperties barProps = Data as IBarNcBaseProperties;
			if(null == barProps) return;

			BarToolBase tool = BarEleTool;
			if(null != tool)
			{
				// The tool gets the current edited width and height before either branch, so both
				// the F5 refresh and a style change draw the new size.
				tool.CrossSectionWidth = barProps.Width;
				tool.CrossSectionHeight = barProps.Height;

				if(key == Keys.F5)
				{
					tool.ShowCursorInAllViews();
				}
				else if(tool.ChangeCursorStyle(key))
				{
					UpdateDialogData(false);
					tool.ShowCursorInAllViews();
				}
			}
			else if(null != barTimberEle)
			{
                // With no tool, the edited values are copied into the element's own properties and
                // its view object is rebuilt, so the change shows at once.
                barTimberEle.IBarNcBaseProperties.CopyValuesFrom(barProps as Brivelin.CyAEC.Elements.AECProperties);
				barTimberEle.CreateBarNcBaseElementViewObject();
			}
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			try
			{
				// Set before the data check, so the note text appears even when the data is not
				// bar properties.
				textNote.Text = AppResources.GetString("strCrossSectionTextNote");
				IBarNcBaseProperties  barProps = Data as IBarNcBaseProperties;
				// Returning here also skips the base.OnInitDialogPage call at the end.
				if(null == barProps) return;

				if(null != barProps)
				{
					// Keeps a clone of the element's properties for restoring on cancel, plus an
					// NcPage of the current bough. SetRadioButtonState and SetSB later compare the
					// edited width and height against that NcPage's sizeY and sizeZ.
					barTimberEle = ((Brivelin.CyAEC.Elements.AECProperties)barProps).Parent as IBarNcBaseElement;
					if (null != barTimberEle)
					{
						// A clone rather than a reference, so later edits to the element's
						// properties leave the snapshot unchanged.
						timberEleProp = barTimberEle.IBarNcBaseProperties.Clone() as IBarNcBaseProperties;
						ncPage = new NcPage(barProps.Bough, eRefPageTyp.RECHT,true);
						// Caches the nine center movements before any edit, indexed the same way
						// as RadioButtonToIndex (0 = MM ... 8 = RM). OnRadiobuttonChecked reads
						// them by that index.
						crossSectionCenterMovement[0] = barProps.GetCrosssectionCenterMovement(0);
						crossSectionCenterMovement[1] = barProps.GetCrosssectionCenterMovement(1);
						crossSectionCenterMovement[2] = barProps.GetCrosssectionCenterMovement(2);
						crossSectionCenterMovement[3] = barProps.GetCrosssectionCenterMovement(3);
						crossSectionCenterMovement[4] = barProps.GetCrosssectionCenterMovement(4);
						crossSectionCenterMovement[5] = barProps.GetCrosssectionCenterMovement(5);
						crossSectionCenterMovement[6] = barProps.GetCrosssectionCenterMovement(6);
						crossSectionCenterMovement[7] = barProps.GetCrosssectionCenterMovement(7);
						crossSectionCenterMovement[8] = barProps.GetCrosssectionCenterMovement(8);

						// Starting state only; UpdateDialogData(false) later sets this button from
						// the PART manual flag instead.
						buttonDeleteEdits.Enabled = barTimberEle.HasEdits();
					}
				}
			}
			catch (Exception ex)
			{
				// Only the stack trace is logged, and base.OnInitDialogPage still runs afterwards.
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
			base.OnInitDialogPage (sender, e);
		}

		/// <summary>
		/// Maps the checked anchor button to the index used by crossSectionCenterMovement,
		/// SetRadioButtons and MoveAxis. Returns -1 when no button is checked.
		/// </summary>
		private int RadioButtonToIndex()
		{
			// Buttons are tested in index order, and the first checked one wins. For example,
			// rdoLB checked gives 3.
			int ret = -1;
			if(rdoMM.Checked)
			{
				ret = 0;
			}
			else if(rdoRT.Checked)
			{
				ret = 1;
			}
			else if(rdoLT.Checked)
			{
				ret = 2;
			}
			else if(rdoLB.Checked)
			{
				ret = 3;
			}
			else if(rdoRB.Checked)
			{
				ret = 4;
			}
			else if(rdoMT.Checked)
			{
				ret = 5;
			}
			else if(rdoLM.Checked)
			{
				ret = 6;
			}
			else if(rdoMB.Checked)
			{
				ret = 7;
			}
			else if(rdoRM.Checked)
			{
				ret = 8;
			}
			return ret;
		}

		/// <summary>
		/// Only anchors that make sense for the changed dimension are shown. If only the height
		/// changed, the column of the checked button stays visible: left (2,6,3), middle (7,0,5) or
		/// right (4,8,1). If only the width changed, its row stays visible: bottom (3,7,4), middle
		/// (6,0,8) or top (2,5,1). A difference of at most 0.0001 counts as unchanged.
		/// </summary>
		private void SetRadioButtonState()
		{
            IBarNcBaseProperties barProps = Data as IBarNcBaseProperties;
            if (null == barProps) return;

			// Example: sizeY 0.12 and Width 0.14 differ by 0.02, which is more than 0.0001, so the
			// width counts as edited.
			bool bWidthEdit = Math.Abs(ncPage.sizeY - barProps.Width) > 0.0001;
			bool bHeightEdit = Math.Abs(ncPage.sizeZ - barProps.Height) > 0.0001;

			if(!bWidthEdit && !bHeightEdit)
			{
				this.rdoMT.Visible = rdoLM.Visible = rdoLT.Visible = rdoRT.Visible = this.rdoMM.Visible = rdoRM.Visible = rdoMB.Visible = rdoLB.Visible = rdoRB.Visible = false;
			}
				// Edit both
			else if(bWidthEdit && bHeightEdit)
			{
				this.rdoMT.Visible = rdoLM.Visible = rdoLT.Visible = rdoRT.Visible = this.rdoMM.Visible = rdoRM.Visible = rdoMB.Visible = rdoLB.Visible = rdoRB.Visible = true;
			}
				// Edit Height
			else if(bHeightEdit && !bWidthEdit)
			{
				this.rdoMT.Visible = rdoLM.Visible = rdoLT.Visible = rdoRT.Visible = this.rdoMM.Visible = rdoRM.Visible = rdoMB.Visible = rdoLB.Visible = rdoRB.Visible = false;
				// Example: LM (6) checked with only the height changed leaves LB, LM and LT
				// visible. If no button is checked (-1), all nine stay hidden.
				int index = RadioButtonToIndex();
				if(index == 2 || index == 6 || index == 3) this.rdoLB.Visible = this.rdoLM.Visible = this.rdoLT.Visible = true;
				if(index == 7 || index == 0 || index == 5) this.rdoMB.Visible = this.rdoMM.Visible = this.rdoMT.Visible = true;
				if(index == 4 || index == 8 || index == 1) this.rdoRB.Visible = this.rdoRM.Visible = this.rdoRT.Visible = true;
			}
				// Edit Width
			else if(bWidthEdit && !bHeightEdit)
			{
				this.rdoMT.Visible = rdoLM.Visible = rdoLT.Visible = rdoRT.Visible = this.rdoMM.Visible = rdoRM.Visible = rdoMB.Visible = rdoLB.Visible = rdoRB.Visible = false;
				// Example: MM (0) checked with only the width changed leaves LM, MM and RM
				// visible.
				int index = RadioButtonToIndex();
				if(index == 3 || index == 7 || index == 4) this.rdoLB.Visible = this.rdoMB.Visible = this.rdoRB.Visible = true;
				if(index == 6 || index == 0 || index == 8) this.rdoLM.Visible = this.rdoMM.Visible = this.rdoRM.Visible = true;
				if(index == 2 || index == 5 || index == 1) this.rdoLT.Visible = this.rdoMT.Visible = this.rdoRT.Visible = true;
			}
		}

		/// <summary>
		/// Index -1 disables the anchor group and clears every button. Indices outside -1..8 change
		/// nothing.
		/// </summary>
		private void SetRadioButtons(int index)
		{
			switch(index)
			{
				case -1:
					// Only this case touches groupBox.Enabled; cases 0 to 8 set Checked and leave
					// the group's enabled state as it is.
					this.groupBox.Enabled = false;
					this.rdoMT.Checked = rdoLM.Checked = rdoLT.Checked = rdoRT.Checked = this.rdoMM.Checked = rdoRM.Checked = rdoMB.Checked = rdoLB.Checked = rdoRB.Checked = false;
					break;
				case 0:
					// Setting Checked raises CheckedChanged, which runs OnRadiobuttonChecked. That
					// handler moves the bough only while groupBox is enabled.
					this.rdoMM.Checked = true;
					break;
				case 1:
					this.rdoRT.Checked = true;
					break;
				case 2:
					this.rdoLT.Checked = true;
					break;
				case 3:
					this.rdoLB.Checked = true;
					break;
				case 4:
					this.rdoRB.Checked = true;
					break;
				case 5:
					this.rdoMT.Checked = true;
					break;
				case 6:
					this.rdoLM.Checked = true;
					break;
				case 7:
					this.rdoMB.Checked = true;
					break;
				case 8:
					this.rdoRM.Checked = true;
					break;
			}
		}

		/// <summary>
		/// On cancel, the snapshot is restored only when no 3D tool is active. The restored values
		/// are reloaded into the dialog and pushed back onto the element, and the element's view is
		/// rebuilt.
		/// </summary>
		protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			// All four must hold: not OK, an element, a snapshot, and no 3D tool.
			if(e.Result != DialogResult.OK && null != barTimberEle && null != timberEleProp && null == BarEleTool)
			{
				IBarNcBaseProperties barProps = Data as IBarNcBaseProperties;
				if(null != barProps)
				{
                    barProps.CopyValuesFrom(timberEleProp as CyDialogData);
					// The data is restored first and the controls reloaded from it, and only then
					// is the element given the same values.
					UpdateDialogData(false);
                    barTimberEle.IBarNcBaseProperties.CopyValuesFrom(barProps as CyDialogData);
					barTimberEle.CreateBarNcBaseElementViewObject();
				}
			}
			base.OnFinishingDialogPage (sender, e);
		}

		/// <summary>
		/// A false argument loads the controls from the data, and a true argument writes the
		/// control values into the data. Writing Value on the numeric editors can re-enter this
		/// method, and the updatingDialogData flag turns those nested calls into NoChange.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Prevent recursive calls
			if(updatingDialogData) return UpdateDialogDataResult.NoChange;

			IBarNcBaseProperties barProps = Data as IBarNcBaseProperties;
			if(null == barProps) return UpdateDialogDataResult.NotInitialized;

			UpdateDialogDataResult result;
			if(!updateDialogData)
			{
				updatingDialogData = true;
				numHeight.Value = barProps.Height;
				numWidth.Value = barProps.Width;
				numLenght.Value = barProps.Length;
				// Must run before SetSB, because it sets crossSectionIndex, which SetSB checks.
				SetCrossSectionValue(barProps);
				// Part Check
				SetSB(barProps);
				// The manual-edit group and the delete button both follow the PART manual flag.
				groupBoxManualEdit.Enabled = barProps.IsManuel(ComponentManuelFlags.PART);
				buttonDeleteEdits.Enabled = barProps.IsManuel(ComponentManuelFlags.PART);
				result = UpdateDialogDataResult.PartialChange;
			}
			else
			{
                try
                {
                    barProps.Height = numHeight.Value;
                    barProps.Width = numWidth.Value;
                    barProps.Length = numLenght.Value;
                    // Part Check
                    SetSB(barProps);
                    // F5 only refreshes the views and does not change the tool's cursor style.
                    SetCrossSectionInViews(Keys.F5);
                }
                catch (Exception ex)
                {
                    Logging.Log(this, ex.StackTrace, LoggingType.Error);
                }
                // Changed is returned even when the write threw and the exception was only logged.
                result = UpdateDialogDataResult.Changed;
			}
			// Cleared on both branches, so a later call is not blocked.
			updatingDialogData = false;
			return result;
		}

		/// <summary>
		/// The change-cross-section group is enabled only when a cross-section index is known and
		/// the width or height differs from the size recorded when the page opened.
		/// </summary>
		private void SetSB(IBarNcBaseProperties barProps)
		{
			// Example: sizeY 0.12 equals Width 0.12, but sizeZ 0.20 differs from Height 0.24. The
			// group is enabled, and SetRadioButtonState shows only the checked button's column.
			if( crossSectionIndex >= 0 )
			{
				if(Brivelin.CyMath.Util.NearEqual(ncPage.sizeY, barProps.Width) && Brivelin.CyMath.Util.NearEqual(ncPage.sizeZ, barProps.Height))
				{
					this.groupBoxChangeCrossSection.Enabled = false;
				}
				else
				{
					this.groupBoxChangeCrossSection.Enabled = true;
					SetRadioButtonState();
				}
			}
			else
			{
				this.groupBoxChangeCrossSection.Enabled = false;
			}
		}

		/// <summary>
		/// Cross-section repositioning is offered only when no sibling BarElePositionPage exists,
		/// because that page handles positioning there. It also requires the restore snapshot to
		/// exist.
		/// </summary>
		private void SetCrossSectionValue(IBarNcBaseProperties barProps)
		{
            bool bPositionPage = false;
            // Scans every page under the same parent node, including this one, and stops at the
            // first BarElePositionPage.
            foreach(CyPageNode item in this.PageNode.Parent.PageNodes)
            {
                if(item.DialogPage is BarElePositionPage)
                {
                    bPositionPage = true;
                    break;
                }
            }

			if(false == bPositionPage && null != timberEleProp)
			{
				int anOffsetIndex = -1;
				Matrix34 mat0 = null;
				if(barProps.GetCrosssectionInfo(out anOffsetIndex, out mat0))
				{
					// The offset index returned here is stored as crossSectionIndex, which SetSB
					// requires to be 0 or more.
					this.groupBoxChangeCrossSection.Enabled = true;
					this.crossSectionIndex = anOffsetIndex;
					// Checking the matching button raises CheckedChanged. Whether the bough moves
					// then depends on groupBox.Enabled at that moment.
					SetRadioButtons(anOffsetIndex);
				}
				else
				{
					this.groupBoxChangeCrossSection.Enabled = false;
				}
			}
			else this.groupBoxChangeCrossSection.Enabled = false;
		}

		#endregion
		#region Component Designer generated code

		/// <summary>
		/// Designer container, disposed in Dispose when disposing is true.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Infragistics.Win.Misc.UltraGroupBox boxCrossSection;
		private Brivelin.CyGUI.Controls.NumericEditor numHeight;
		private System.Windows.Forms.Label labelHeight;
		private System.Windows.Forms.Label labelWidth;
		private Brivelin.CyGUI.Controls.NumericEditor numWidth;
		private System.Windows.Forms.Label labelLenght;
		private Infragistics.Win.Misc.UltraGroupBox groupBox;
		private System.Windows.Forms.PictureBox pictureBox6;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.RadioButton rdoRM;
		private System.Windows.Forms.RadioButton rdoRB;
		private System.Windows.Forms.RadioButton rdoLT;
		private System.Windows.Forms.RadioButton rdoLM;
		private System.Windows.Forms.RadioButton rdoMM;
		private System.Windows.Forms.RadioButton rdoMB;
		private System.Windows.Forms.RadioButton rdoRT;
		private System.Windows.Forms.RadioButton rdoMT;
		private System.Windows.Forms.RadioButton rdoLB;
		private Infragistics.Win.Misc.UltraGroupBox groupBoxChangeCrossSection;
		private Infragistics.Win.Misc.UltraLabel textNote;
		private Infragistics.Win.Misc.UltraButton buttonDeleteEdits;
		private Infragistics.Win.Misc.UltraGroupBox groupBoxManualEdit;
		private Brivelin.CyGUI.Controls.NumericEditor numLenght;

		/// <summary>
		/// Creates and lays out the controls. Each numeric editor gets a range of 0.001 to 10000
		/// and a ValueChanged hook to OnDialogPageChanged. Every radio button is wired to
		/// OnRadiobuttonChecked, the delete button to OnDelectEditsButtonClick and Load to
		/// OnLoaded.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarEleBasePage));
			this.boxCrossSection = new Infragistics.Win.Misc.UltraGroupBox();
			this.labelWidth = new System.Windows.Forms.Label();
			this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.labelHeight = new System.Windows.Forms.Label();
			this.labelLenght = new System.Windows.Forms.Label();
			this.numLenght = new Brivelin.CyGUI.Controls.NumericEditor();
			this.groupBox = new Infragistics.Win.Misc.UltraGroupBox();
			this.rdoMB = new System.Windows.Forms.RadioButton();
			this.rdoRM = new System.Windows.Forms.RadioButton();
			this.rdoRT = new System.Windows.Forms.RadioButton();
			this.rdoLM = new System.Windows.Forms.RadioButton();
			this.rdoMT = new System.Windows.Forms.RadioButton();
			this.rdoMM = new System.Windows.Forms.RadioButton();
			this.rdoLB = new System.Windows.Forms.RadioButton();
			this.rdoRB = new System.Windows.Forms.RadioButton();
			this.rdoLT = new System.Windows.Forms.RadioButton();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.groupBoxChangeCrossSection = new Infragistics.Win.Misc.UltraGroupBox();
			this.textNote = new Infragistics.Win.Misc.UltraLabel();
			this.groupBoxManualEdit = new Infragistics.Win.Misc.UltraGroupBox();
			this.buttonDeleteEdits = new Infragistics.Win.Misc.UltraButton();
			((System.ComponentModel.ISupportInitialize)(this.boxCrossSection)).BeginInit();
			this.boxCrossSection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLenght)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
			this.groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxChangeCrossSection)).BeginInit();
			this.groupBoxChangeCrossSection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxManualEdit)).BeginInit();
			this.groupBoxManualEdit.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// boxCrossSection
			// 
			this.boxCrossSection.Controls.Add(this.labelHeight);
			this.boxCrossSection.Controls.Add(this.numHeight);
			this.boxCrossSection.Controls.Add(this.numWidth);
			this.boxCrossSection.Controls.Add(this.labelWidth);
			resources.ApplyResources(this.boxCrossSection, "boxCrossSection");
			this.boxCrossSection.Name = "boxCrossSection";
			// 
			// labelWidth
			// 
			resources.ApplyResources(this.labelWidth, "lblWidth");
			this.labelWidth.Name = "lblWidth";
			// 
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			this.numHeight.DecimalPlaces = -4;
			this.numHeight.LabelWidth = 40;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.MaxValue = 10000;
			this.numHeight.MinValue = 0.001;
			this.numHeight.Name = "numHeight";
			this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numHeight.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
			this.numWidth.DecimalPlaces = -4;
			this.numWidth.LabelWidth = 40;
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.MaxValue = 10000;
			this.numWidth.MinValue = 0.001;
			this.numWidth.Name = "numWidth";
			this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numWidth.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// labelHeight
			// 
			resources.ApplyResources(this.labelHeight, "lblHeight");
			this.labelHeight.Name = "lblHeight";
			// 
			// labelLenght
			// 
			resources.ApplyResources(this.labelLenght, "labelLenght");
			this.labelLenght.Name = "labelLenght";
			// 
			// numLenght
			// 
			this.numLenght.BackColor = System.Drawing.Color.Transparent;
			this.numLenght.DecimalPlaces = -4;
			this.numLenght.LabelWidth = 40;
			resources.ApplyResources(this.numLenght, "numLenght");
			this.numLenght.MaxValue = 10000;
			this.numLenght.MinValue = 0.001;
			this.numLenght.Name = "numLenght";
			this.numLenght.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			this.numLenght.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.rdoRM);
			this.groupBox.Controls.Add(this.rdoRB);
			this.groupBox.Controls.Add(this.rdoLT);
			this.groupBox.Controls.Add(this.rdoLM);
			this.groupBox.Controls.Add(this.rdoMM);
			this.groupBox.Controls.Add(this.rdoMB);
			this.groupBox.Controls.Add(this.rdoRT);
			this.groupBox.Controls.Add(this.rdoMT);
			this.groupBox.Controls.Add(this.rdoLB);
			this.groupBox.Controls.Add(this.pictureBox6);
			this.groupBox.Controls.Add(this.pictureBox5);
			this.groupBox.Controls.Add(this.pictureBox4);
			this.groupBox.Controls.Add(this.pictureBox2);
			this.groupBox.Controls.Add(this.pictureBox3);
			this.groupBox.Controls.Add(this.pictureBox1);
			resources.ApplyResources(this.groupBox, "groupBox");
			this.groupBox.Name = "groupBox";
			// 
			// rdoMB
			// 
			resources.ApplyResources(this.rdoMB, "rdoMB");
			this.rdoMB.Name = "rdoMB";
			this.rdoMB.TabStop = true;
			this.rdoMB.UseVisualStyleBackColor = true;
			this.rdoMB.CheckedChanged += new System.EventHandler(this.OnRadiobuttonChecked);
			// 
			// rdoRM
			// 
			resources.ApplyResources(this.rdoRM, "rdoRM");
			this.rdoRM.Name = "rdoRM";
			this.rdoRM.TabStop = true;
			this.rdoRM.UseVisualStyleBackColor = true;
			this.rdoRM.CheckedChanged += new System.EventHandler(this.OnRadiobuttonChecked);
			// 
			// rdoRT
			// 
			resources.ApplyResources(this.rdoRT, "rdoRT");
			this.rdoRT.Name = "rdoRT";
			this.rdoRT.TabStop = true;
			this.rdoRT.UseVisualStyleBackColor = true;
			this.rdoRT.CheckedChanged += new System.EventHandler(this.OnRadiobuttonChecked);
			// 
			// rdoLM
			// 
			resources.ApplyResources(this.rdoLM, "rdoLM");
			this.rdoLM.Name = "rdoLM";
			this.rdoLM.TabStop = true;
			this.rdoLM.UseVisualStyleBackColor = true;
			this.rdoLM.CheckedChanged += new System.EventHandler(this.OnRadiobuttonChecked);
			// 
			// rdoMT
			// 
			resources.ApplyResources(this.rdoMT, "rdoMT");
			this.rdoMT.Name = "rdoMT";
			this.rdoMT.TabStop = true;
			this.rdoMT.UseVisualStyleBackColor = true;
			this.rdoMT.CheckedChanged += new System.EventHandler(this.OnRadiobuttonChecked);
			// 
			// rdoMM
			// 
			resources.ApplyResources(this.rdoMM, "rdoMM");
			this.rdoMM.Name = "rdoMM";
			this.rdoMM.TabStop = true;
			this.rdoMM.UseVisualStyleBackColor = true;
			this.rdoMM.CheckedChanged += new System.EventHandler(this.OnRadiobuttonChecked);
			// 
			// rdoLB
			// 
			resources.ApplyResources(this.rdoLB, "rdoLB");
			this.rdoLB.Name = "rdoLB";
			this.rdoLB.TabStop = true;
			this.rdoLB.UseVisualStyleBackColor = true;
			this.rdoLB.CheckedChanged += new System.EventHandler(this.OnRadiobuttonChecked);
			// 
			// rdoRB
			// 
			resources.ApplyResources(this.rdoRB, "rdoRB");
			this.rdoRB.Name = "rdoRB";
			this.rdoRB.TabStop = true;
			this.rdoRB.UseVisualStyleBackColor = true;
			this.rdoRB.CheckedChanged += new System.EventHandler(this.OnRadiobuttonChecked);
			// 
			// rdoLT
			// 
			resources.ApplyResources(this.rdoLT, "rdoLT");
			this.rdoLT.Name = "rdoLT";
			this.rdoLT.TabStop = true;
			this.rdoLT.UseVisualStyleBackColor = true;
			this.rdoLT.CheckedChanged += new System.EventHandler(this.OnRadiobuttonChecked);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.pictureBox4, "pictureBox4");
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.TabStop = false;
			// 
			// pictureBox5
			// 
			this.pictureBox5.BackColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.pictureBox5, "pictureBox5");
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.TabStop = false;
			// 
			// pictureBox6
			// 
			this.pictureBox6.BackColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.pictureBox6, "pictureBox6");
			this.pictureBox6.Name = "pictureBox6";
			this.pictureBox6.TabStop = false;
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.Color.Black;
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			// 
			// groupBoxChangeCrossSection
			// 
			this.groupBoxChangeCrossSection.Controls.Add(this.textNote);
			this.groupBoxChangeCrossSection.Controls.Add(this.groupBox);
			resources.ApplyResources(this.groupBoxChangeCrossSection, "boxChangeCrossSection");
			this.groupBoxChangeCrossSection.Name = "boxChangeCrossSection";
			// 
			// textNote
			// 
			resources.ApplyResources(this.textNote, "textNote");
			this.textNote.Name = "textNote";
			// 
			// groupBoxManualEdit
			// 
			this.groupBoxManualEdit.Controls.Add(this.buttonDeleteEdits);
			resources.ApplyResources(this.groupBoxManualEdit, "boxManuelProcessing");
			this.groupBoxManualEdit.Name = "boxManuelProcessing";
			// 
			// buttonDeleteEdits
			// 
			resources.ApplyResources(this.buttonDeleteEdits, "btDeleteEdits");
			this.buttonDeleteEdits.Name = "btDeleteEdits";
			this.buttonDeleteEdits.Click += new System.EventHandler(this.OnDelectEditsButtonClick);
			// 
			// BarEleBasePage
			// 
			this.Controls.Add(this.groupBoxManualEdit);
			this.Controls.Add(this.groupBoxChangeCrossSection);
			this.Controls.Add(this.labelLenght);
			this.Controls.Add(this.numLenght);
			this.Controls.Add(this.boxCrossSection);
			resources.ApplyResources(this, "$this");
			this.Name = "BarEleBasePage";
			this.Load += new System.EventHandler(this.OnLoaded);
			((System.ComponentModel.ISupportInitialize)(this.boxCrossSection)).EndInit();
			this.boxCrossSection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLenght)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxChangeCrossSection)).EndInit();
			this.groupBoxChangeCrossSection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupBoxManualEdit)).EndInit();
			this.groupBoxManualEdit.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		private void OnRadiobuttonChecked(object sender, EventArgs e)
		{
			RadioButton btn = sender as RadioButton;
			if(btn == null) return;
			if(btn.Checked)
			{
				IBarNcBaseProperties barProps = Data as IBarNcBaseProperties;
				// Programmatic checks made while groupBox is disabled leave the bough untouched.
				// Index -1 is not possible here because the sender is checked, so the array lookup
				// stays in range.
				if(null != barProps && groupBox.Enabled == true)
				{
					int index = this.RadioButtonToIndex();
					// Example: RB checked gives index 4, so the shift cached at init for index 4
					// is used, not a value recomputed from the current size.
					Vector3 move = crossSectionCenterMovement[index];
					// Moves the bough by the cached center shift (y and z only) in the frame of
					// the original NcPage, then re-anchors its axis at the chosen index.
					Matrix34 mat = Matrix34.Translation(0.0, move.y, move.z) * ncPage.matrix;
					barProps.Bough.TransformCoordinates(true, mat);
					BarNcBaseElement.MoveAxis(barProps.Bough, index);
				}
				// Runs for every newly checked button, even when the bough was not moved.
				this.OnDialogPageChanged(sender,e);
			}
		}
		public override void OnPageActivating(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			// Only forwards to the base class.
			base.OnPageActivating(sender, psea);
		}

		/// <summary>
		/// On load, the control values are written into the data, not read from it.
		/// </summary>
		private void OnLoaded(object sender, EventArgs e)
		{
			// A size typed in marks the page changed, so it is taken on OK (as on the other pages).
			numHeight.ValueChanging += OnDialogPageChanging;
			numWidth.ValueChanging += OnDialogPageChanging;
			numLenght.ValueChanging += OnDialogPageChanging;
			// Passing true also re-runs SetSB and the F5 view refresh through the write branch.
			UpdateDialogData(true);
		}
		private void OnDelectEditsButtonClick(object sender, EventArgs e)
		{
			IBarNcBaseProperties barProps = Data as IBarNcBaseProperties;
			// Does nothing unless both the bar properties and the parent element exist.
			if(null != barProps && null != barTimberEle)
			{
				// Removes the edits from the bough and clears the geometric flags. The button
				// state is not refreshed here.
				barTimberEle.RemoveEdits(barProps.Bough);
				barProps.RemoveAllGeometricalFlags();
			}
		}

		#endregion
	}
}
