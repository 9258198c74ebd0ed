/*
 * Lets the user edit how a beam area is divided, working on the BeamDivideProperties held in Data
 * and its divider, which has either fixed spacing (ParamDivideInvariable) or variable spacing
 * (ParamDivideVariable). UpdateDialogData copies values in both directions between the divider and
 * the controls. Control changes go through dataChanged: it writes the controls into the divider,
 * recomputes the axis distances and refreshes the preview. Switching tabs changes the divider
 * type. The shared updatingDialogData flag keeps control writes made while filling from feeding
 * back into the divider. When the beam area has no divide tool of its own, the preview tool is
 * pushed onto the document's tool stack and popped when the page finishes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyVisu;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyRoof;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.BeamTools;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Tools;

namespace Brivelin.PlugIns.RoofConsEx.Pages
{
	public class BeamAreaDividePage : CyUserDialogPage
    {
		#region Methods
	    public BeamAreaDividePage()
		{
			InitializeComponent();

            // Every input control is routed to dataChanged, so each edit is applied at once.
            // numFieldWidth and numCntBarsFix are not wired, and numCntBars gets its own handler
            // in InitializeComponent.
            chkManuelDivide.CheckedChanged += dataChanged;
            chkManuelEleOverride.CheckedChanged += dataChanged;
            numDist1.ValueChanged += dataChanged;
            numDist2.ValueChanged += dataChanged;
            chkBar1.CheckedChanged += dataChanged     ;
            chkBar2.CheckedChanged += dataChanged;
            numEFix.ValueChanged += dataChanged      ;
            chkUseBorderMeasures.CheckedChanged += dataChanged;
            numEcirca.ValueChanged += dataChanged;
            numE.ValueChanged += dataChanged;
            numE1.ValueChanged += dataChanged;
            numE2.ValueChanged += dataChanged    ;
            radioDividePoint.ValueChanged += dataChanged;
        }
         /// <summary>
        ///  manual divide
        /// </summary>
        private bool manualDivide(BeamDivideProperties flags)
        {
            // True when the MANUAL_BEAM_ARRANGE bit is set in ManuelStatus. Other bits are
            // ignored.
            return FlagSet.AnyFlagsSet(flags.ManuelStatus, (uint)ComponentManuelFlags.MANUAL_BEAM_ARRANGE);
        }
        private bool manualOverride(BeamDivideProperties flags)
        {
            // True when the MANUAL_ELEMENT_OVERRIDE bit is set in ManuelStatus.
            return FlagSet.AnyFlagsSet(flags.ManuelStatus, (uint)ComponentManuelFlags.MANUAL_ELEMENT_OVERRIDE);
        }

		#region dataUpdate
		/// <summary>
		/// updateDialogData false copies the divider into the controls and returns DATA_CHANGED.
		/// true copies the controls into the divider and returns INPUTDATA_UPDATED. Any exception
		/// is swallowed and reported as NO_ERROR.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			try
			{
				// The flag guards against re-entry. Writing control values below raises
				// ValueChanged and CheckedChanged, and dataChanged returns early while the flag is
				// set. It is reset on the success path and in the catch below.
				if (updatingDialogData) return UpdateDialogDataResult.NO_ERROR;
				updatingDialogData = true;

				// If Data is not a BeamDivideProperties, dataConnectPoint is null and the next
				// line throws into the catch.
				BeamDivideProperties dataConnectPoint = Data as BeamDivideProperties;
				ParamFieldDivider divider = dataConnectPoint.Divider;
				ParamDivideVariable divVari = dataConnectPoint.Divider as ParamDivideVariable;
				ParamDivideInvariable divInvar = dataConnectPoint.Divider as ParamDivideInvariable;

				UpdateDialogDataResult result;
				if(!updateDialogData)
				{
					result = UpdateDialogDataResult.DATA_CHANGED;

                    // Start and end positions and the fixed-end flags are shared by both divider
                    // types, so they are filled before the type-specific branch.
                    numDist1.Value = divider.mStartPos;
                    numDist2.Value = divider.mEndPos;
					
					numFieldWidth.Value = divider.Fieldbroad;
					
					chkBar1.Checked = divider.mFixStart;
					chkBar2.Checked = divider.mFixEnd;

					// Only the variable divider holds its own approximate spacing. Otherwise the
					// fixed divider's spacing is shown. If the divider is neither type, divInvar
					// is null here and the catch returns NO_ERROR.
					if(divVari != null)
						numEcirca.Value = divVari.mAboutAxisMeasure;
					else
						numEcirca.Value = divInvar.AxisMeasure;
					
					// The checkbox is the inverse of the MANUAL_BEAM_ARRANGE flag. It is checked
					// when the arrangement is automatic, and unchecking it sets the flag.
					chkManuelDivide.Checked = !manualDivide(dataConnectPoint);
					chkManuelEleOverride.Checked = manualOverride(dataConnectPoint);

					// The variable-spacing controls are filled only for a variable divider and the
					// fixed ones only for a fixed divider. The hidden tab keeps its stale values.
					if(divInvar != null)
					{
						switch (divInvar.mSetParts)
						{
							case eParts.Parts_Count: radioDividePoint.CheckedIndex = 0; break;
							case eParts.Part_Count_fix: radioDividePoint.CheckedIndex = 1; break;
							case eParts.Parts_Axis_Measure: radioDividePoint.CheckedIndex = 2; break;
						}

						// numCntBarsFix only displays the beam count. It is read-only in the
						// designer and is never written back.
						numEFix.Value = divInvar.AxisMeasure;
						numCntBarsFix.Value = divider.mCntBeams;
					}
					else if(divVari != null)
					{
						chkUseBorderMeasures.Checked = divider.useBorderMeasures;
						
						numE1.Value = divider.borderAxisMeasureBegin;
						numE2.Value = divider.borderAxisMeasureEnd;

						numE.Value = divider.AxisMeasure;
						numCntBars.Value = divider.mCntBeams;
					}
				}
				else
				{
					result = UpdateDialogDataResult.INPUTDATA_UPDATED;
					// This must mirror the inversion used when the box is filled, or each round
					// trip through the dialog would flip the manual-arrange flag.
					if (chkManuelDivide.Checked == false)
                        dataConnectPoint.SetManuelFlag(ComponentManuelFlags.MANUAL_BEAM_ARRANGE);
					else
                        dataConnectPoint.RemoveManuelFlag(ComponentManuelFlags.MANUAL_BEAM_ARRANGE);

					// Clearing the checkbox removes all geometrical flags, not only
					// MANUAL_ELEMENT_OVERRIDE.
					if (chkManuelEleOverride.Checked)
                        dataConnectPoint.ManuelStatus |= (int)ComponentManuelFlags.MANUAL_ELEMENT_OVERRIDE;
					else
                        dataConnectPoint.RemoveAllGeometricalFlags();

                    // Written for both divider types. Only the fields of the current type are
                    // written below.
                    divider.mStartPos = numDist1.Value;
					divider.mEndPos = numDist2.Value;

					divider.mFixStart = chkBar1.Checked;
					divider.mFixEnd = chkBar2.Checked;

					if(divInvar != null)
					{
						// The radio index order 0, 1, 2 must match the switch in the opposite
						// direction and the order of the value list items.
						switch(radioDividePoint.CheckedIndex)
						{
							case 0: divInvar.mSetParts = eParts.Parts_Count; break;
							case 1: divInvar.mSetParts = eParts.Part_Count_fix; break;
							case 2: divInvar.mSetParts = eParts.Parts_Axis_Measure;break;
						}
						// For a fixed divider the spacing typed in numEFix is stored directly. For
						// a variable divider, only the approximate spacing in numEcirca is stored,
						// and the exact spacing comes from GetAxisDists.
						divInvar.AxisMeasure = numEFix.Value;
					}
					else if(divVari != null)
					{
						divVari.mAboutAxisMeasure = numEcirca.Value;
						
						divider.useBorderMeasures = chkUseBorderMeasures.Checked;
						divider.borderAxisMeasureBegin = numE1.Value;
						divider.borderAxisMeasureEnd = numE2.Value;
					}
				}

				// Field width and exact spacing are computed values, so they are made read-only on
				// every pass. For the same reason they are never read back in the update branch.
				numFieldWidth.Editable = false;
				numE.Editable = false;

				// The enabled state follows the stored flag, not the checkbox, so it reflects what
				// was just written back in the update direction.
				bool manuelAusgabe = !manualDivide(dataConnectPoint);
				boxBorder.Enabled = manuelAusgabe;
				boxDistances.Enabled = manuelAusgabe;
				ultraTabControl1.Enabled = manuelAusgabe;

				manuelAusgabe = manualOverride(dataConnectPoint);
				// The override checkbox is enabled only while the override flag is already set, so
				// from this page it can be switched off but not on.
				chkManuelEleOverride.Enabled = manuelAusgabe;

				// The border distances can be edited only while the divider uses border measures.
				// The value is read from the divider, so after an update it matches the checkbox.
				numE1.Editable = divider.useBorderMeasures;
				numE2.Editable = divider.useBorderMeasures;

				updatingDialogData = false;
				return result;
			}
			catch(System.Exception )
            { 
                updatingDialogData = false;
                // The flag is cleared here too. Otherwise one exception would leave it set and
                // every later dataChanged call would return early.
                return UpdateDialogDataResult.NO_ERROR; 
            }
		}

		#endregion
		#region InitializingMethods
		protected  override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// The previous flag value is restored in the finally block, so a caller that already
			// holds the guard keeps it after the tab is preselected.
			bool tmp = updatingDialogData;
			updatingDialogData = true;
			try
			{
				BeamDivideProperties divProp = Data as BeamDivideProperties;
				ParamFieldDivider div = divProp.Divider;

				ParamDivideInvariable inv = divProp.Divider as ParamDivideInvariable;
				// The tab that opens first follows the divider's current type. The flag is set
				// meanwhile so that the tab change does not run the change handlers.
				if(inv != null)
					ultraTabControl1.SelectedTab = ultraTabControl1.Tabs[0];
				else
					ultraTabControl1.SelectedTab = ultraTabControl1.Tabs[1];
			}
			catch(Exception)
			{}
			finally
			{
				updatingDialogData = tmp;
				base.OnInitDialogPage(sender, e);
			}

		}
		/// <summary>
		/// Runs on every tab change, including the one made in OnInitDialogPage.
		/// </summary>
		void ultraTabControl1_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		{
			try
			{
				int oldTabIndex = ultraTabControl1.Tabs.IndexOf(e.PreviousSelectedTab);
				int newTabIndex = ultraTabControl1.Tabs.IndexOf(e.Tab);

				BeamDivideProperties divider = Data as BeamDivideProperties;
				ParamFieldDivider div = divider.Divider;
				ParamDivideInvariable inv = divider.Divider as ParamDivideInvariable;
				ParamDivideVariable var = divider.Divider as ParamDivideVariable;

				bool arrayCollectionChanged = false;
				// Tab 0 stands for fixed spacing and tab 1 for variable spacing, matching the tab
				// order added in InitializeComponent.
				switch (newTabIndex)
				{
					case 0:
						// ChangeDividerType returns whether the divider type actually changed. A
						// tab index other than 0 or 1 leaves arrayCollectionChanged false, so
						// nothing happens.
						arrayCollectionChanged = divider.ChangeDividerType(eDivideType.InvariableType);
						break;
					case 1:
						arrayCollectionChanged = divider.ChangeDividerType(eDivideType.VariableType);
						break;
				}
				// The controls are refilled, reapplied and the preview is redrawn only when
				// ChangeDividerType reports a change.
				if (arrayCollectionChanged)
				{
					// Refilling first loads the new divider's values into the controls.
					// applyDialogData then writes those values back instead of the stale ones left
					// on the other tab.
					UpdateDialogData(false);
					applyDialogData();
					AddSparrenNewBearbeit();
				}
			}
			catch(System.Exception)
			{}
		}
		protected override void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			// debutTool is set only when this page created its own preview tool. When the beam
			// area already had one, nothing is popped.
			if (debutTool != null)
			{
				// The preview tool pushed by this page is popped with USER_TERMINATED when the
				// page closes, so it does not stay on the tool stack.
				debutTool.Document.ToolStack.Pop(Tool.Result.USER_TERMINATED);
			}
			base.OnFinishedDialogPage(sender, e);
		}
		#endregion

		#region DrawRafter
		/// <summary>
		/// This refreshes the preview. If the beam area has no ToolDivideBase, a new one is created
		/// and pushed on the document's tool stack. It is kept in debutTool so that
		/// OnFinishedDialogPage can pop it.
		/// </summary>
		void AddSparrenNewBearbeit()
		{
			// The controls are refilled from the divider first, so values recomputed by
			// GetAxisDists, such as the beam count and the spacing, show up before drawing.
			UpdateDialogData(false);
			// BeamTool is null both when the beam area has no ToolDivideBase and when Data or its
			// parent has the wrong type. In the second case the checks below return without
			// drawing.
			if (BeamTool == null)
			{
                BeamDivideProperties bdp = Data as BeamDivideProperties;
                if (bdp == null) return;
                BaseBeamArea beamArea = bdp.Parent as BaseBeamArea;
                if (beamArea == null) return;

                debutTool = new ToolDivideBase(beamArea.Document, beamArea.Foil, "nix", null, Tool.ExclusiveMode.NONE);
                // If the tool cannot take the properties as running data, no preview is shown and
                // debutTool stays null, so nothing is popped later.
                if (debutTool.CreateRunningData(bdp) == false) { debutTool = null; return; }
                beamArea.Document.ToolStack.Push(debutTool, true);
                try
                {
                    // Failures while showing the cursor are ignored. The tool stays pushed and
                    // debutTool keeps it.
                    debutTool.ShowCursorInAllViews();
                }
                catch {}

				return;
			}
            BeamDivideProperties bdp2 = Data as BeamDivideProperties;
            if (bdp2 == null) return;
            // An existing tool gets the current divider so it redraws with the values just
            // applied.
            BeamTool.ShowCursorInAllViews(bdp2.Divider);
		}
		void dataChanged(object sender, System.EventArgs e)
		{
			// Guards against control changes made by UpdateDialogData(false) itself, including the
			// refill at the start of AddSparrenNewBearbeit.
			if (updatingDialogData)
				return;
			applyDialogData();
			AddSparrenNewBearbeit();
		}
		/// <summary>
		/// The controls are written into the divider first, and then GetAxisDists recomputes the
		/// axis distances from those values.
		/// </summary>
		void applyDialogData()
		{
			UpdateDialogData(true);
			ParamFieldDivider div = Divider;
			ParamDivideInvariable inv = Divider as ParamDivideInvariable;
			// For a fixed divider the stored beam count is replaced before recalculation, so
			// GetAxisDists works from the newly written values instead of the old count.
			if (inv != null)
				inv.mCntBeams = -10;
			div.GetAxisDists();
		}
		#endregion

        private ToolDivideBase BeamTool 
        { get
        {
            BeamDivideProperties bdp = Data as BeamDivideProperties;
            if (bdp == null) return null;
            BaseBeamArea ba = bdp.Parent as BaseBeamArea;
            if (ba == null) return null;
            // The beam area's existing 3D tool counts only if it is a ToolDivideBase. Otherwise
            // null is returned and AddSparrenNewBearbeit creates its own tool.
            return ba.multiTool3D as ToolDivideBase;
        } }





        private ParamFieldDivider Divider 
        { get
        {
            // Null when Data is not a BeamDivideProperties.
            BeamDivideProperties bdp = (Data as BeamDivideProperties);
            if (bdp == null) return null;
            return bdp.Divider ;
        } }
        private ParamDivideVariable DividerVari
        { get
        {
            BeamDivideProperties bdp = (Data as BeamDivideProperties);
            if (bdp == null) return null;
            // Null for a fixed divider as well as for a wrong Data type.
            return bdp.Divider as ParamDivideVariable;
        } }

		private void numCntBars_ValueChanged(object sender, System.EventArgs e)
		{
			if (updatingDialogData)
				return;
			// Only a variable divider reacts to the count box. For a fixed divider the edit is
			// ignored.
			ParamDivideVariable divVari = DividerVari ;
            if (divVari == null) return;
			
			// Only a change of more than 0.01 counts, so setting the box back to the count already
			// held does not trigger a recalculation.
			if ((Math.Abs(divVari.mCntBeams - numCntBars.Value) > 0.01))
			{
				// The new count is stored before GetAxisDists runs, so the AxisMeasure read on the
				// next lines already reflects it.
				divVari.mCntSep = numCntBars.Value;
				divVari.GetAxisDists();
				// The target spacing is set a hundredth spread over the beam count above the
				// computed spacing. With spacing 0.80 and 5 beams it becomes 0.802, so a later
				// pass from the target spacing should not round to one beam fewer.
				divVari.mAboutAxisMeasure = divVari.AxisMeasure + 0.01 / divVari.mCntBeams;
				
				// The refill inside AddSparrenNewBearbeit sets numCntBars again. It does so while
				// the guard flag is set, so this handler does not run a second time.
				AddSparrenNewBearbeit();
			}

		}
		#endregion

		#region Felder
		/// <summary>
		/// Preview tool created and pushed by this page, kept so OnFinishedDialogPage can pop it.
		/// </summary>
		private ToolDivideBase debutTool;
		#endregion

		#region Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox boxDistances;
		private Brivelin.CyGUI.Controls.NumericEditor numDist2;
		private System.Windows.Forms.Label lbDisP1;
		private System.Windows.Forms.Label lbTrussEcirca;
		private Brivelin.CyGUI.Controls.NumericEditor numDist1;
		private System.Windows.Forms.GroupBox boxBorder;
		private System.Windows.Forms.CheckBox chkBar2;
		private System.Windows.Forms.CheckBox chkBar1;
		private Brivelin.CyGUI.Controls.NumericEditor numE2;
		private System.Windows.Forms.Label lbBorderDist2;
		private Brivelin.CyGUI.Controls.NumericEditor numE1;
		private System.Windows.Forms.Label lbBorderDist1;
		private Brivelin.CyGUI.Controls.NumericEditor numEcirca;
		private System.Windows.Forms.Label lbCircaDist;
		private Brivelin.CyGUI.Controls.NumericEditor numFieldWidth;
		private System.Windows.Forms.Label lbFieldWidth;
		private Brivelin.CyGUI.Controls.NumericEditor numE;
		private System.Windows.Forms.Label lbDistance;
		private System.Windows.Forms.CheckBox chkUseBorderMeasures;
		private Brivelin.CyGUI.Controls.NumericEditor numCntBars;
		private System.Windows.Forms.Label lbCntBars;
		private System.Windows.Forms.CheckBox chkManuelDivide;
		private System.Windows.Forms.CheckBox chkManuelEleOverride;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Brivelin.CyGUI.Controls.NumericEditor numCntBarsFix;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox1;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet radioDividePoint;
		private System.Windows.Forms.Label lbFixDist;
		private Brivelin.CyGUI.Controls.NumericEditor numEFix;

		/// <summary>
		/// Releases the designer container's components before the base class disposes the control
		/// itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeamAreaDividePage));
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.numCntBarsFix = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioDividePoint = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.lbFixDist = new System.Windows.Forms.Label();
			this.numEFix = new Brivelin.CyGUI.Controls.NumericEditor();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.numCntBars = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbCircaDist = new System.Windows.Forms.Label();
			this.lbCntBars = new System.Windows.Forms.Label();
			this.numEcirca = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numE = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbBorderDist1 = new System.Windows.Forms.Label();
			this.lbDistance = new System.Windows.Forms.Label();
			this.numE1 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.chkUseBorderMeasures = new System.Windows.Forms.CheckBox();
			this.lbBorderDist2 = new System.Windows.Forms.Label();
			this.numE2 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.boxDistances = new System.Windows.Forms.GroupBox();
			this.numFieldWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbFieldWidth = new System.Windows.Forms.Label();
			this.numDist2 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbDisP1 = new System.Windows.Forms.Label();
			this.lbTrussEcirca = new System.Windows.Forms.Label();
			this.numDist1 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.boxBorder = new System.Windows.Forms.GroupBox();
			this.chkBar2 = new System.Windows.Forms.CheckBox();
			this.chkBar1 = new System.Windows.Forms.CheckBox();
			this.chkManuelDivide = new System.Windows.Forms.CheckBox();
			this.chkManuelEleOverride = new System.Windows.Forms.CheckBox();
			this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCntBarsFix)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioDividePoint)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numEFix)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCntBars)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numEcirca)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numE)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numE1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numE2)).BeginInit();
			this.boxDistances.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFieldWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDist2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDist1)).BeginInit();
			this.boxBorder.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.numCntBarsFix);
			this.ultraTabPageControl1.Controls.Add(this.label1);
			this.ultraTabPageControl1.Controls.Add(this.groupBox1);
			this.ultraTabPageControl1.Controls.Add(this.lbFixDist);
			this.ultraTabPageControl1.Controls.Add(this.numEFix);
			resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			// 
			// numCntBarsFix
			// 
			this.numCntBarsFix.BackColor = System.Drawing.Color.Transparent;
			this.numCntBarsFix.Editable = false;
			this.numCntBarsFix.LabelWidth = 24;
			resources.ApplyResources(this.numCntBarsFix, "numCntBarsFix");
			this.numCntBarsFix.Name = "numCntBarsFix";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioDividePoint);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// radioDividePoint
			// 
			this.radioDividePoint.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			valueListItem1.DataValue = "Default Item";
			resources.ApplyResources(valueListItem1, "valueListItem1");
			valueListItem1.ForceApplyResources = "";
			valueListItem2.DataValue = "ValueListItem1";
			resources.ApplyResources(valueListItem2, "valueListItem2");
			valueListItem2.ForceApplyResources = "";
			valueListItem3.DataValue = "ValueListItem2";
			resources.ApplyResources(valueListItem3, "valueListItem3");
			valueListItem3.ForceApplyResources = "";
			this.radioDividePoint.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
			this.radioDividePoint.ItemSpacingVertical = 3;
			resources.ApplyResources(this.radioDividePoint, "radioDividePoint");
			this.radioDividePoint.Name = "radioDividePoint";
			// 
			// lbFixDist
			// 
			resources.ApplyResources(this.lbFixDist, "lbFixDist");
			this.lbFixDist.Name = "lbFixDist";
			// 
			// numEFix
			// 
			this.numEFix.BackColor = System.Drawing.Color.Transparent;
			this.numEFix.LabelWidth = 24;
			resources.ApplyResources(this.numEFix, "numEFix");
			this.numEFix.Name = "numEFix";
			this.numEFix.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.numCntBars);
			this.ultraTabPageControl2.Controls.Add(this.lbCircaDist);
			this.ultraTabPageControl2.Controls.Add(this.lbCntBars);
			this.ultraTabPageControl2.Controls.Add(this.numEcirca);
			this.ultraTabPageControl2.Controls.Add(this.numE);
			this.ultraTabPageControl2.Controls.Add(this.lbBorderDist1);
			this.ultraTabPageControl2.Controls.Add(this.lbDistance);
			this.ultraTabPageControl2.Controls.Add(this.numE1);
			this.ultraTabPageControl2.Controls.Add(this.chkUseBorderMeasures);
			this.ultraTabPageControl2.Controls.Add(this.lbBorderDist2);
			this.ultraTabPageControl2.Controls.Add(this.numE2);
			resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			// 
			// numCntBars
			// 
			this.numCntBars.BackColor = System.Drawing.Color.Transparent;
			this.numCntBars.LabelWidth = 24;
			resources.ApplyResources(this.numCntBars, "numCntBars");
			this.numCntBars.Name = "numCntBars";
			this.numCntBars.ValueChanged += new System.EventHandler(this.numCntBars_ValueChanged);
			// 
			// lbCircaDist
			// 
			resources.ApplyResources(this.lbCircaDist, "lbCircaDist");
			this.lbCircaDist.Name = "lbCircaDist";
			// 
			// lbCntBars
			// 
			resources.ApplyResources(this.lbCntBars, "lbCntBars");
			this.lbCntBars.Name = "lbCntBars";
			// 
			// numEcirca
			// 
			this.numEcirca.BackColor = System.Drawing.Color.Transparent;
			this.numEcirca.LabelWidth = 24;
			resources.ApplyResources(this.numEcirca, "numEcirca");
			this.numEcirca.Name = "numEcirca";
			this.numEcirca.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// numE
			// 
			this.numE.BackColor = System.Drawing.Color.Transparent;
			this.numE.LabelWidth = 24;
			resources.ApplyResources(this.numE, "numE");
			this.numE.Name = "numE";
			this.numE.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lbBorderDist1
			// 
			resources.ApplyResources(this.lbBorderDist1, "lbBorderDist1");
			this.lbBorderDist1.Name = "lbBorderDist1";
			// 
			// lbDistance
			// 
			resources.ApplyResources(this.lbDistance, "lbDistance");
			this.lbDistance.Name = "lbDistance";
			// 
			// numE1
			// 
			this.numE1.BackColor = System.Drawing.Color.Transparent;
			this.numE1.LabelWidth = 24;
			resources.ApplyResources(this.numE1, "numE1");
			this.numE1.Name = "numE1";
			this.numE1.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// chkUseBorderMeasures
			// 
			resources.ApplyResources(this.chkUseBorderMeasures, "chkUseBorderMeasures");
			this.chkUseBorderMeasures.Name = "chkUseBorderMeasures";
			this.chkUseBorderMeasures.UseVisualStyleBackColor = true;
			// 
			// lbBorderDist2
			// 
			resources.ApplyResources(this.lbBorderDist2, "lbBorderDist2");
			this.lbBorderDist2.Name = "lbBorderDist2";
			// 
			// numE2
			// 
			this.numE2.BackColor = System.Drawing.Color.Transparent;
			this.numE2.LabelWidth = 24;
			resources.ApplyResources(this.numE2, "numE2");
			this.numE2.Name = "numE2";
			this.numE2.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// boxDistances
			// 
			this.boxDistances.Controls.Add(this.numFieldWidth);
			this.boxDistances.Controls.Add(this.lbFieldWidth);
			this.boxDistances.Controls.Add(this.numDist2);
			this.boxDistances.Controls.Add(this.lbDisP1);
			this.boxDistances.Controls.Add(this.lbTrussEcirca);
			this.boxDistances.Controls.Add(this.numDist1);
			resources.ApplyResources(this.boxDistances, "boxDistances");
			this.boxDistances.Name = "boxDistances";
			this.boxDistances.TabStop = false;
			// 
			// numFieldWidth
			// 
			this.numFieldWidth.BackColor = System.Drawing.Color.Transparent;
			this.numFieldWidth.LabelWidth = 24;
			resources.ApplyResources(this.numFieldWidth, "numFieldWidth");
			this.numFieldWidth.Name = "numFieldWidth";
			this.numFieldWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lbFieldWidth
			// 
			resources.ApplyResources(this.lbFieldWidth, "lbFieldWidth");
			this.lbFieldWidth.Name = "lbFieldWidth";
			// 
			// numDist2
			// 
			this.numDist2.BackColor = System.Drawing.Color.Transparent;
			this.numDist2.LabelWidth = 24;
			resources.ApplyResources(this.numDist2, "numDist2");
			this.numDist2.MaxValue = 1000D;
			this.numDist2.MinValue = -1000D;
			this.numDist2.Name = "numDist2";
			this.numDist2.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lbDisP1
			// 
			resources.ApplyResources(this.lbDisP1, "lbDisP1");
			this.lbDisP1.Name = "lbDisP1";
			// 
			// lbTrussEcirca
			// 
			resources.ApplyResources(this.lbTrussEcirca, "lbTrussEcirca");
			this.lbTrussEcirca.Name = "lbTrussEcirca";
			// 
			// numDist1
			// 
			this.numDist1.BackColor = System.Drawing.Color.Transparent;
			this.numDist1.LabelWidth = 24;
			resources.ApplyResources(this.numDist1, "numDist1");
			this.numDist1.MaxValue = 1000D;
			this.numDist1.MinValue = -1000D;
			this.numDist1.Name = "numDist1";
			this.numDist1.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// boxBorder
			// 
			this.boxBorder.Controls.Add(this.chkBar2);
			this.boxBorder.Controls.Add(this.chkBar1);
			resources.ApplyResources(this.boxBorder, "boxBorder");
			this.boxBorder.Name = "boxBorder";
			this.boxBorder.TabStop = false;
			// 
			// chkBar2
			// 
			resources.ApplyResources(this.chkBar2, "chkBar2");
			this.chkBar2.Name = "chkBar2";
			this.chkBar2.UseVisualStyleBackColor = true;
			// 
			// chkBar1
			// 
			resources.ApplyResources(this.chkBar1, "chkBar1");
			this.chkBar1.Name = "chkBar1";
			this.chkBar1.UseVisualStyleBackColor = true;
			// 
			// chkManuelDivide
			// 
			resources.ApplyResources(this.chkManuelDivide, "chkManuelDivide");
			this.chkManuelDivide.Name = "chkManuelDivide";
			this.chkManuelDivide.UseVisualStyleBackColor = true;
			// 
			// chkManuelEleOverride
			// 
			resources.ApplyResources(this.chkManuelEleOverride, "chkManuelEleOverride");
			this.chkManuelEleOverride.Name = "chkManuelEleOverride";
			this.chkManuelEleOverride.UseVisualStyleBackColor = true;
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
			resources.ApplyResources(this.ultraTabControl1, "ultraTabControl1");
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabControl1.Style = (Infragistics.Win.UltraWinTabControl.UltraTabControlStyle)9;
			ultraTab1.TabPage = this.ultraTabPageControl1;
			resources.ApplyResources(ultraTab1, "ultraTab1");
			ultraTab1.ForceApplyResources = "";
			ultraTab2.TabPage = this.ultraTabPageControl2;
			resources.ApplyResources(ultraTab2, "ultraTab2");
			ultraTab2.ForceApplyResources = "";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
			this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			// 
			// BeamAreaDividePage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ultraTabControl1);
			this.Controls.Add(this.chkManuelEleOverride);
			this.Controls.Add(this.chkManuelDivide);
			this.Controls.Add(this.boxBorder);
			this.Controls.Add(this.boxDistances);
			this.Name = "BeamAreaDividePage";
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCntBarsFix)).EndInit();
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radioDividePoint)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numEFix)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCntBars)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numEcirca)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numE)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numE1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numE2)).EndInit();
			this.boxDistances.ResumeLayout(false);
			this.boxDistances.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFieldWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDist2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDist1)).EndInit();
			this.boxBorder.ResumeLayout(false);
			this.boxBorder.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
        
    }
}
