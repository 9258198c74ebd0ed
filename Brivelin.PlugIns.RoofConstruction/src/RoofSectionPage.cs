/*
 * Edits one roof section of the RoofStyleBaseProperties held in Data, picked by sectIndex, and
 * within it one crease picked by creaseIndex. UpdateDialogData moves values both ways: with false
 * it fills the editors from the crease, and with true it writes pitch, height and projection back
 * and recalculates the section. Filling the controls raises their change events, so the handlers
 * check updatingDialogData and skip work while a fill is running. A pre-initialized page records
 * its title and size and defers InitializeSectionPage to PostInitialize. RoofSectionTypeComboBox
 * lists section types with images, and FindIndex maps a type back to its row.
 */
namespace Brivelin.PlugIns.RoofConstruction
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Brivelin.CyCore;
	using Brivelin.CyCore.Collections;
	using Brivelin.PrilaZo;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Controls;
	using Brivelin.CyVisu.Public;
	using Brivelin.CyAEC.Elements;
	using Brivelin.CyAEC.Elements.Roof;
	using FenviVan.MelvaTix;
	using FenviVan.MelvaTix.IxreTia.SectionPair;
	using FenviVan.MelvaTix.Elements.Roof;
	using Infragistics.Win.Misc;

	/// <summary>
	/// <para>Allows you to edit the properties of one of the sections of a roof.</para>
	/// </summary>
	public partial class RoofSectionPage : CyUserDialogPage
	{
		// Constructor
		public RoofSectionPage() : this(-1) {}
		/// <summary>
		/// Every shorter constructor ends in the three-argument one, with null section types and
		/// preInitialize false; the parameterless one passes section index -1, so its title is
		/// formatted with 0.
		/// </summary>
		public RoofSectionPage(int sectionIndex, bool preInitialize) : 
			this(sectionIndex, null, preInitialize) 
		{ }
		public RoofSectionPage(int sectionIndex) : 
			this(sectionIndex, null) 
		{ }
		public RoofSectionPage(int sectionIndex, RoofSectionType[] RsT) : this(sectionIndex, RsT, false) {}

		/// <summary>Create new object.</summary>
		public RoofSectionPage(int sectionIndex, RoofSectionType[] RsT, bool preInitialize)
		{
			initRSectionTypes = RsT;

			// References
			sectIndex = sectionIndex;
			// Crease 0 is the bottom crease, which is always the first entry that
			// AddCreaseDefinitions puts in cboCurrentCrease.
			creaseIndex = 0;

			// Initialize
			this.Text = String.Format(ResourceHelper.GetString("strRoofSectionTitle"), sectionIndex + 1);
			// The controls are not built on this path; the designed size comes from the page
			// resources, and InitializeSectionPage runs later through PostInitialize.
			if(preInitialize) {
				this.preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RoofSectionPage));
				this.preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				this.preInitText = this.Text;
			}
			else
				InitializeSectionPage();
		}

		/// <summary>Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region UPDATE

		/// <summary>Update the dialog and the data.</summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Don't update if this method is already called (this method is recursive through the
			// use of control change events.
			if(updatingDialogData)
				return UpdateDialogDataResult.None;
			// The flag is set before any control is touched, because setting SelectedIndex or
			// Value raises change handlers that must not write back or recurse while the page is
			// being filled.
			updatingDialogData = true;

			// Get the roof style properties
			RoofStyleBaseProperties props = Data as RoofStyleBaseProperties;
			// The flag is cleared before this early return; left set, it would make every later
			// update and handler return at once.
			if(props == null) {
				updatingDialogData = false;
				return UpdateDialogDataResult.Invalid;
			}

			// Update the climbing main rafter
			numPitch.Enabled = true;
			numHeight.Enabled = true;

			// This should actually just be a double check since the mainrafters of
			// these two pages are already in the opposite position of each other.
			if(props.RoofSections[sectIndex].Type == RoofSectionType.CLIMBINGMAINRAFTER) {
				// A climbing main rafter section keeps pitch and height read-only; any other type
				// re-enables them through the two lines above.
				numPitch.Enabled = false;
				numHeight.Enabled = false;
			}

			// Check for dormers
			btnCopyRoof.Enabled = true;
			// Copying is turned off for dormer data, since btnCopyRoof_Click works only on
			// RoofShapeProperties.
			if(Data is DormerBaseProperties) {
				btnCopyRoof.Enabled = false;
			}

			// Update
			UpdateDialogDataResult retVal;
			RoofSection section = props.RoofSections[sectIndex];
			// False fills the controls from the section, and true stores the control values into
			// the section.
			if(!updateDialogData) {
				// Update the section combo box
				this.cboSectionType.SelectedIndex = cboSectionType.FindIndex(section.Type);

				// Check correct index
				if(cboCurrentCrease.Items.Count == 0 || creaseIndex >= section.RoofCreases.Count)
					AddCreaseDefinitions(section.RoofCreases.Count);
				// Crease items are rebuilt on first fill or when the crease index no longer fits the
				// section; an index beyond the items falls back to the bottom crease.
				if(creaseIndex >= cboCurrentCrease.Items.Count)
					creaseIndex = 0;
				// For example, a section with three creases and creaseIndex 2 shows Bottom,
				// Center, Top with Top selected; if the section now has one crease, the list is
				// rebuilt to Bottom only and the index falls back to 0. The change event this
				// raises is ignored because the flag is set.
				cboCurrentCrease.SelectedIndex = creaseIndex;

				// Fill in the masked edit fields
				numPitch.Value = section.RoofCreases[creaseIndex].Pitch;
				numHeight.Value = section.RoofCreases[creaseIndex].Height;
				numProjection.Value = section.RoofCreases[creaseIndex].Projection;

				retVal = UpdateDialogDataResult.Updated;
			}
			else {
				// Update the object
				section.RoofCreases[creaseIndex].Pitch = numPitch.Value;
				// All three values are stored before the creases are re-initialized and
				// recalculated, so CalcCreases works on the complete edit.
				section.RoofCreases[creaseIndex].Height = numHeight.Value;
				section.RoofCreases[creaseIndex].Projection = numProjection.Value;
				section.InitCreasesOfSection();
				section.SetParents();

				// Perform calculations
				section.CalcCreases();

				// Update
				retVal = UpdateDialogDataResult.ValidUpdate;
			}

			// Return the result
			updatingDialogData = false;
			return retVal;
		}

		#endregion

		#region EVENTS

		/// <summary>The section type was changed.</summary>
		private void cboSectionType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Any failure while changing the type is swallowed and the page is left as it is.
			try {
				// Get all data
				if(updatingDialogData)
					return;
				RoofStyleBaseProperties props = Data as RoofStyleBaseProperties;
				if(props == null)
					return;
				// The combo row number is treated as the enum value here and below, so the combo
				// items must be listed in enum order.
				if(cboSectionType.SelectedIndex == (int)props.RoofSections[sectIndex].Type)
					return;

				// Update it
				RoofSection section = props.RoofSections[sectIndex];
				// Setting the type can change the bottom crease height; the difference is carried
				// into the lower purlin's support height. For example, a bottom height going from
				// 2.5 to 2.8 raises the support height by 0.3.
				double oldSuppHeight = section.RoofCreases[0].Height;
				section.Type = (RoofSectionType)cboSectionType.SelectedIndex;

				// Do corrections
				double change = section.RoofCreases[0].Height - oldSuppHeight;
				section.InferiorPurlin.SuppHeight += change;

				// Update the crease display
				AddCreaseDefinitions(section.RoofCreases.Count);

				// Call the update of the main window. This is bad but there's no other way.
				OnDialogPageChanged(this, null);
			} catch { return; }
		}

		/// <summary>A new crease index of the crease type was selected.</summary>
		private void cboCurrentCrease_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(updatingDialogData)
				return;
			// The editors are refilled for the chosen crease; the handler ignores the
			// SelectedIndex changes made while UpdateDialogData is filling the page.
			creaseIndex = cboCurrentCrease.SelectedIndex;
			UpdateDialogData(false);
		}

		/// <summary>Layout was done.</summary>
		private void RoofSectionPage_Layout(object sender, LayoutEventArgs e)
		{
			try {
				RoofStyleBaseProperties props = Data as RoofStyleBaseProperties;
				if(props == null || props.Preview3D == null)
					return;
				// The preview shows this section with its own material and transparency; any
				// failure, including the cast to RoofStyleProperties, is only logged.
				BaseRoof br = props.Preview3D.Tag as BaseRoof;
				if(br != null) {
					br.PreviewSetCurrentMaterial(sectIndex);
					RoofSection section = props.RoofSections[sectIndex];
					ISceneNode sn = br.GetVisualizationObject();
					((RoofStyleProperties)props).SetRoofSectionTransparent(sn, section);
					props.Preview3D.Redraw();
				}
			}
			catch(Exception exc) {  Logging.Log(this, exc.StackTrace, LoggingType.Debug); }
		}

		/// <summary>Copy the current state of the roof to all roof sections.</summary>
		private void btnCopyRoof_Click(object sender, EventArgs e)
		{
			try {
				RoofShapeProperties props = Data as RoofShapeProperties;
				if(props == null)
					return;
				BaseRoofShape baseRoofShape = props.TheRoofBuffer;
				baseRoofShape.ApplyDataToRoofShape(props);

				// Save old data
				List<CyDialogPage> dps = new List<CyDialogPage>();
				// Each section's dialog page is saved in order, so that after ReplaceRoof the
				// section children found below get those pages back by position.
				foreach(RoofSection rs in props.RoofSections)
					dps.Add(rs.DialogPage);

				RoofsideCopyDlg TheDlg = new RoofsideCopyDlg(sectIndex, baseRoofShape);
				if(DialogResult.OK == TheDlg.ShowDialog()) {
					baseRoofShape.ReplaceRoof(TheDlg.TheChangedRoof, false);
					BaseObjectCollList objs = baseRoofShape.FindChildren(typeof(BaseRoofSection), false);
					int pageIndex = 0;
					foreach(IBaseObject obj in objs) {
						BaseRoofSection rs = (BaseRoofSection)obj;
						// Each new section's data is pointed at its own object before its page is
						// reattached.
						rs.SectionProperties.Data.BaseObjectReference = rs.ObjectGuid;
						((RoofSection)rs.SectionProperties.Data).DialogPage = dps[pageIndex];
						pageIndex++;
					}
					// After a copy the buffer is cleared, the dialog refreshed and the preview
					// dropped so that it is rebuilt from the new data.
					props.ClearBuffer();
					props.StartFireUpdateDialog();
					props.PreviewObject = null;
					OnDialogPageChanged(this, null);
				}
			} catch(Exception exc) { Logging.Log(this, exc.StackTrace, LoggingType.Debug); }
		}

		/// <summary>A new height was selected: change the eaves height too.</summary>
		private void numHeight_ValueChanged(object sender, EventArgs e)
		{
			RoofStyleBaseProperties props = Data as RoofStyleBaseProperties;
			if(props == null) {
				return;
			}
			try {
				RoofSection section = props.RoofSections[sectIndex];

				// Set the change variables
				double change = numHeight.Value - section.RoofCreases[creaseIndex].Height;
				// The purlin support height and the crease eaves height both shift by the same
				// difference, so that an edit from 3.0 to 3.5 adds 0.5 to each. The crease height
				// itself is stored later by UpdateDialogData(true).
				section.InferiorPurlin.SuppHeight += change;
				section.RoofCreases[creaseIndex].EavesHeight += change;
			}
			catch { return; }
			OnDialogPageChanged(this, null);
		}

		/// <summary>The container has activated this page: so update the dialog.</summary>
		public override void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			base.OnPageActivated(sender, psea);
			// Activation refills the controls from data unless a fill is already running.
			if(!updatingDialogData)
				UpdateDialogData(false);
		}

		/// <summary>A new projection was selected: change the tile corners.</summary>
		private void numProjection_ValueChanged(object sender, EventArgs e)
		{
			// Perform standard method
			try {
				if(!updatingDialogData) {
					RoofStyleBaseProperties props = Data as RoofStyleBaseProperties;
					if(props != null) {
						RoofSection section = props.RoofSections[sectIndex];
						double oldProj = section.RoofCreases[creaseIndex].Projection;

						// Differences of 0.0001 or less raise no event; for example, going from
						// 0.5 to 0.50004 skips it.
						if(Math.Abs(numProjection.Value - oldProj) > 0.0001) {
							// Fire the event
							AECEventArgs aea = new AECEventArgs(Data,
								eAECEventArgsDescription.TileCornerOrInvalidProjectionChanged);
							AECEvents.FireOnInsertBaseObject("RoofSectionPage.ProjectionChanged", aea);
							// A listener can veto the new projection by returning "CANCEL"; the
							// editors are then reloaded from data, which restores the old
							// projection, and no page change is reported.
							if( (aea.returnedData is string) && ((string)aea.returnedData == "CANCEL")) {
								UpdateDialogData(false);
								return;
							}
						}
					}
				}

			}
			catch { }
			// Every other path reports a page change, including when a fill is running or an
			// exception was swallowed; the new projection is stored only by a later
			// UpdateDialogData(true).
			base.OnDialogPageChanged(sender, e);
		}

		#endregion

		#region HELPER METHODS

		// Add the creases definitions
		private void AddCreaseDefinitions(int count)
		{
			// The row index equals the crease index: a count of 2 gives Bottom, Top; 3 gives
			// Bottom, Center, Top; any other count gives Bottom alone with the selector disabled.
			cboCurrentCrease.Items.Clear();
			cboCurrentCrease.Items.Add(ResourceHelper.GetString("strBottom"));
			switch(count)
			{
			case 1:
			default:
				lblCurrentCrease.Enabled = false;
				cboCurrentCrease.Enabled = false;
				break;
			case 2:
				lblCurrentCrease.Enabled = true;
				cboCurrentCrease.Enabled = true;
				cboCurrentCrease.Items.Add(ResourceHelper.GetString("strTop"));
				break;
			case 3:
				lblCurrentCrease.Enabled = true;
				cboCurrentCrease.Enabled = true;
				cboCurrentCrease.Items.Add(ResourceHelper.GetString("strCenter"));
				cboCurrentCrease.Items.Add(ResourceHelper.GetString("strTop"));
				break;
			}
			// Outside a fill, this selection raises cboCurrentCrease_SelectedIndexChanged, which
			// resets creaseIndex to 0 and refills the editors.
			cboCurrentCrease.SelectedIndex = 0;
		}

		#endregion

		#region INTELLISENSE INITIALIZE

		// Initialize the intellisense components
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoofSectionPage));
			this.grpCommon = new UltraGroupBox();
			this.lblCurrentCrease = new Label();
			this.cboCurrentCrease = new System.Windows.Forms.ComboBox();
			this.lblProjection = new Label();
			this.numProjection = new NumericEditor();
			this.numHeight = new NumericEditor();
			this.numPitch = new NumericEditor();
			this.lblHeight = new Label();
			this.lblPitch = new Label();
			this.lblSectionType = new Label();
			this.btnCopyRoof = new UltraButton();
			this.cboSectionType = new RoofSectionTypeComboBox();
			((System.ComponentModel.ISupportInitialize)(this.grpCommon)).BeginInit();
			this.grpCommon.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numProjection)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numPitch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpCommon
			// 
			this.grpCommon.Controls.Add(this.lblCurrentCrease);
			this.grpCommon.Controls.Add(this.cboCurrentCrease);
			this.grpCommon.Controls.Add(this.lblProjection);
			this.grpCommon.Controls.Add(this.numProjection);
			this.grpCommon.Controls.Add(this.numHeight);
			this.grpCommon.Controls.Add(this.numPitch);
			this.grpCommon.Controls.Add(this.lblHeight);
			this.grpCommon.Controls.Add(this.lblPitch);
			resources.ApplyResources(this.grpCommon, "grpCommon");
			this.grpCommon.Name = "grpCommon";
			// 
			// lblCurrentCrease
			// 
			resources.ApplyResources(this.lblCurrentCrease, "lblCurrentCrease");
			this.lblCurrentCrease.Name = "lblCurrentCrease";
			// 
			// cboCurrentCrease
			// 
			this.cboCurrentCrease.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboCurrentCrease, "cboCurrentCrease");
			this.cboCurrentCrease.Name = "cboCurrentCrease";
			this.cboCurrentCrease.SelectedIndexChanged += new System.EventHandler(this.cboCurrentCrease_SelectedIndexChanged);
			// 
			// lblProjection
			// 
			resources.ApplyResources(this.lblProjection, "lblProjection");
			this.lblProjection.Name = "lblProjection";
			// 
			// numProjection
			// 
			this.numProjection.BackColor = System.Drawing.Color.Transparent;
			this.numProjection.DecimalPlaces = -4;
			resources.ApplyResources(this.numProjection, "numProjection");
			this.numProjection.MaxValue = 1000;
			this.numProjection.MinValue = -1000;
			this.numProjection.Name = "numProjection";
			this.numProjection.Value = 1;
			this.numProjection.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Linear;
			// 
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			this.numHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.MaxValue = 1000;
			this.numHeight.MinValue = -1000;
			this.numHeight.Name = "numHeight";
			this.numHeight.Value = 1;
			this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Linear;
			this.numHeight.ValueChanged += new System.EventHandler(this.numHeight_ValueChanged);
			// 
			// numPitch
			// 
			this.numPitch.BackColor = System.Drawing.Color.Transparent;
			this.numPitch.DecimalPlaces = -4;
			resources.ApplyResources(this.numPitch, "numPitch");
			this.numPitch.MaxValue = 1000;
			this.numPitch.MinValue = -1000;
			this.numPitch.Name = "numPitch";
			this.numPitch.RoundValue = false;
			this.numPitch.Value = 1;
			this.numPitch.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
			// 
			// lblHeight
			// 
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// lblPitch
			// 
			resources.ApplyResources(this.lblPitch, "lblPitch");
			this.lblPitch.Name = "lblPitch";
			// 
			// lblSectionType
			// 
			resources.ApplyResources(this.lblSectionType, "lblSectionType");
			this.lblSectionType.Name = "lblSectionType";
			// 
			// btnCopyRoof
			// 
			this.btnCopyRoof.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003ToolbarButton;
			resources.ApplyResources(this.btnCopyRoof, "btnCopyRoof");
			this.btnCopyRoof.Name = "btnCopyRoof";
			this.btnCopyRoof.Click += new System.EventHandler(this.btnCopyRoof_Click);
			// 
			// cboSectionType
			// 
			this.cboSectionType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cboSectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboSectionType, "cboSectionType");
			this.cboSectionType.Name = "cboSectionType";
			this.cboSectionType.SelectedIndexChanged += new System.EventHandler(this.cboSectionType_SelectedIndexChanged);
			// 
			// RoofSectionPage
			// 
			this.Controls.Add(this.btnCopyRoof);
			this.Controls.Add(this.lblSectionType);
			this.Controls.Add(this.cboSectionType);
			this.Controls.Add(this.grpCommon);
			this.Name = "RoofSectionPage";
			resources.ApplyResources(this, "$this");
			this.Layout += new System.Windows.Forms.LayoutEventHandler(this.RoofSectionPage_Layout);
			((System.ComponentModel.ISupportInitialize)(this.grpCommon)).EndInit();
			this.grpCommon.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numProjection)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numPitch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		// Post init
		public override void PostInitialize()
		{
			base.PostInitialize();
			// This deferred step is what builds a page that was created with preInitialize true.
			InitializeSectionPage();
		}

		#endregion

		#region INTELLISENSE FIELDS

		// References
		int sectIndex;
		/// <summary>
		/// This indexes both section.RoofCreases and the rows of cboCurrentCrease.
		/// </summary>
		int creaseIndex;

		// Controls
		private UltraGroupBox grpCommon;
		private Label lblProjection;
		private NumericEditor numProjection;
		private NumericEditor numHeight;
		private NumericEditor numPitch;
		private Label lblHeight;
		private Label lblPitch;
		private RoofSectionTypeComboBox cboSectionType;
		private Label lblSectionType;
		private Label lblCurrentCrease;
		private System.Windows.Forms.ComboBox cboCurrentCrease;
		private UltraButton btnCopyRoof;
		private IContainer components;

		private RoofSectionType[] initRSectionTypes;
		#endregion
	}

	/// <summary>
	/// <para>Combo box used to select the type of roof section</para>
	/// </summary>
	public class RoofSectionTypeComboBox : ImageComboBox
	{
		// Constructor
		public RoofSectionTypeComboBox() {}

		/// <summary>Set the content of the combo box.</summary>
		public void InitializeContent()
		{
			this.Items.Clear();
			// The six default types are listed in this order; the page maps combo rows to enum
			// values by position.
			InitializeContent(new RoofSectionType[] { RoofSectionType.eNormal, RoofSectionType.MAINRAFTER,
				RoofSectionType.CLIMBINGMAINRAFTER, RoofSectionType.INTERIOR,
				RoofSectionType.FLAT60DEG, RoofSectionType.FLAT30DEG });
		}

		/// <summary>Set the content of the combo box.</summary>
		public void InitializeContent(RoofSectionType[] strs)
		{
			this.Items.Clear();
			for(int i = 0; i < strs.Length; i++) {
				// Resource keys are built from the enum name, so MAINRAFTER reads
				// "strRoofSectionMAINRAFTER" and "imgRoofSectionMAINRAFTER", and the item tag
				// keeps the type itself.
				this.Items.Add(new ImageComboBoxItem(ResourceHelper.GetString("strRoofSection" + strs[i].ToString()),
					ResourceHelper.LoadBitmap("imgRoofSection" + strs[i].ToString()), strs[i]));
			}
		}

		/// <summary>Find the correct index. Return zero if non is found.</summary>
		public int FindIndex(RoofSectionType typ)
		{
			try {
				// Rows are scanned in order and compared by tag; when no row matches, or a tag is
				// not a section type, the result is 0 and the first row is shown.
				int prevIndex = 0;
				foreach(ImageComboBoxItem item in this.Items) {
					RoofSectionType tag = (RoofSectionType)item.Tag;
					if(tag == typ)
						return prevIndex;
					prevIndex++;
				}
				return 0;
			}
			catch { return 0; }
		}
	}
}
