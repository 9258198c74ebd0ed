/*
 * Provides a property page that edits the timber settings of a roof style: rafters, purlins and
 * collar beams. UpdateDialogData(false) fills the controls from the DefaultCrease of the
 * RoofStyleBaseProperties held in Data, and UpdateDialogData(true) writes them back to that crease
 * and then to every section and crease of the style. Control events go through Control_Changed,
 * which enables dependent controls, locks the groups when free timber construction is on, and
 * reports the change to the base page. Changing the rafter spacing and turning the free timber
 * construction option on or off first notify the host through AECEvents.FireOnInsertBaseObject.
 * The host can cancel the spacing change and the turning off of the option. The shared
 * updatingDialogData flag keeps those host events from firing while the page sets its own
 * controls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using FenviVan.MelvaTix;

using Brivelin.CyAEC.Elements.Roof;


namespace Brivelin.PlugIns.RoofConstruction
{
	public class WoodConstructionPage : CyUserDialogPage
	{
		/// <summary>
		/// Holds only chkFreeTimberCons; ShowChkFreeTimberCons decides from the host's reply
		/// whether the box is shown.
		/// </summary>
		private System.Windows.Forms.GroupBox boxManuel;

		/// <summary>
		/// Passing false builds every control at once, so PostInitialize is not needed on this
		/// path.
		/// </summary>
		public WoodConstructionPage()
			: this(false)
		{
			
		}

		private System.Windows.Forms.Label lblMaxDistance;
		private System.Windows.Forms.Label lblHeightBE;
		private System.Windows.Forms.Label lblCollarHeight;
		private Infragistics.Win.Misc.UltraGroupBox groupPurlin;
		private Infragistics.Win.Misc.UltraGroupBox groupCollarBeams;
		private Infragistics.Win.Misc.UltraGroupBox groupDimensions;
		private Brivelin.CyGUI.Controls.NumericEditor numMaxRafterDistance;
		private Brivelin.CyGUI.Controls.NumericEditor numCollarHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numCommonPurlinHeightBE;
		private System.Windows.Forms.CheckBox chkWithCollarBeams;
		private System.Windows.Forms.CheckBox chkWithCommonPurlin;
		private System.Windows.Forms.CheckBox chkWithInferiorPurlin;
		private System.Windows.Forms.CheckBox chkWithRidgePurlin;
		private System.Windows.Forms.CheckBox chkWithRafter;
		private System.Windows.Forms.CheckBox chkWithFixRafterDist;
		private System.Windows.Forms.RadioButton optBothSides;
		private System.Windows.Forms.RadioButton optCentral;
		private System.Windows.Forms.RadioButton optLeft;
		private System.Windows.Forms.RadioButton optRight;
		private System.Windows.Forms.CheckBox chkFreeTimberCons;

		/// <summary>
		/// Label text as it was before any swap; Control_Changed puts it back when the
		/// fixed-distance box is unchecked.
		/// </summary>
		string maxDistanceLabelText = "";
		/// <summary>
		/// Label text from resources, shown while the fixed-distance box is checked.
		/// </summary>
		string fixRafterDistanceText = "";

		/// <summary>
		/// When preInitialize is true, only the size and title are read from resources. The
		/// controls are built later by PostInitialize.
		/// </summary>
		public WoodConstructionPage(bool preInitialize)
		{
			// On this path every control field stays null until PostInitialize runs
			// InitializeComponent, so no member that touches controls may run before it.
			if (preInitialize)
			{
				this.preInitialized = true;
				ComponentResourceManager resources =
					new System.ComponentModel.ComponentResourceManager(
						typeof(WoodConstructionPage));
				// Size and title let the host lay out and name the page before the controls exist.
				preInitSize = (Size)resources.GetObject("$this.Size");
				this.preInitText = resources.GetString("$this.Text");
			}
			else
			{
				this.InitializeComponent();
			}
		}

		/// <summary>
		/// The container is disposed only on explicit disposal; the base call then releases the
		/// page and its child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private System.ComponentModel.IContainer components;

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Guard against re-entry. Setting control values below raises
			// CheckedChanged/ValueChanged, and those handlers read this flag to skip host events
			// while the page is being filled.
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.NoChanges;
			}
			this.updatingDialogData = true;

			CyAEC.Elements.Roof.RoofStyleBaseProperties wallProperties =
				this.Data as CyAEC.Elements.Roof.RoofStyleBaseProperties;
			if (wallProperties == null)
			{
				this.updatingDialogData = false;
				// Data is not roof style properties, so there is nothing to show or store. The
				// guard is reset before returning.
				return UpdateDialogDataResult.NoChangesPossible;
			}
			UpdateDialogDataResult res;
			// false loads the controls from DefaultCrease; true writes the controls back to the
			// roof.
			if (updateDialogData == false)
			{
				// Se copian los datos de un roofPropierty a los campos del diálogo
				CyAEC.Elements.Roof.RoofCrease roofCrease =
					wallProperties.DefaultCrease;
				// The inferior purlin flag is read from the crease's parent section, while the
				// other component flags are read from the crease itself.
				this.chkWithInferiorPurlin.Checked = roofCrease.ParentSection.InferiorPurlin.ToCreate;
				this.chkWithCommonPurlin.Checked = roofCrease.IsComponentUsed(RoofComponentType.CommonPurlin);
				this.chkWithRidgePurlin.Checked = roofCrease.IsComponentUsed(RoofComponentType.RidgePurlin);
				this.chkWithCollarBeams.Checked = roofCrease.IsComponentUsed(RoofComponentType.CollarBeam);
				this.chkWithRafter.Checked = roofCrease.IsComponentUsed(RoofComponentType.Rafter);
				// Any divide type other than FixedDist shows as unchecked. Writing back stores
				// only FixedDist or FixedNumber.
				this.chkWithFixRafterDist.Checked = wallProperties.DefaultRafterDivideType == (int)RafterDivideType.FixedDist;

				// Setting this value raises ValueChanged. The guard makes the handler skip the
				// host check, but it still reports a page change to the base.
				this.numMaxRafterDistance.Value = roofCrease.Rafter.MaxDistance;
				this.numCommonPurlinHeightBE.Value = roofCrease.CentrePurlinHeightBE;

				// Calls the setter overload, which maps the stored enum to one radio button.
				optCollarBeamPos(roofCrease.CollarBeamOpt);
				this.numCollarHeight.Value = roofCrease.CollarBeamHeightBE;
				res = UpdateDialogDataResult.ListBoxFill;
			}
			else
			{
				// Se copian los datos de  los campos del diálogo a un wallProperty
				CyAEC.Elements.Roof.RoofCrease roofCrease =
					wallProperties.DefaultCrease;
				roofCrease.CentrePurlinHeightBE = this.numCommonPurlinHeightBE.Value;
				roofCrease.CollarBeamHeightBE = this.numCollarHeight.Value;
				roofCrease.CollarBeamOpt = this.optCollarBeamPos();
				roofCrease.SetComponentUsed(
					RoofComponentType.CollarBeam,
					this.chkWithCollarBeams.Checked);
				roofCrease.SetComponentUsed(
					RoofComponentType.Rafter,
					this.chkWithRafter.Checked);
				roofCrease.ParentSection.InferiorPurlin.ToCreate = this.chkWithInferiorPurlin.Checked;
				roofCrease.SetComponentUsed(
					RoofComponentType.CommonPurlin,
					this.chkWithCommonPurlin.Checked);
				// On DefaultCrease the ridge purlin is stored as a component flag, while the loop
				// below stores it on each section's RidgePurlin.
				roofCrease.SetComponentUsed(
					RoofComponentType.RidgePurlin,
					this.chkWithRidgePurlin.Checked);

				roofCrease.Rafter.MaxDistance = this.numMaxRafterDistance.Value;

				if (chkWithFixRafterDist.Checked == true)
				{
					wallProperties.DefaultRafterDivideType = (int)RafterDivideType.FixedDist;
				}
				else
				{
					wallProperties.DefaultRafterDivideType = (int)RafterDivideType.FixedNumber;
				}

				// The settings apply to every section and crease, not only to DefaultCrease. The
				// inferior and ridge purlin flags are stored per section; the rest are stored per
				// crease.
				foreach (CyAEC.Elements.Roof.RoofSection roofSection
					in wallProperties.RoofSections)
				{
					// Section-level flags are set once per section before its creases are visited.
					roofSection.InferiorPurlin.ToCreate = this.chkWithInferiorPurlin.Checked;
					roofSection.RidgePurlin.ToCreate = this.chkWithRidgePurlin.Checked;
					foreach (CyAEC.Elements.Roof.RoofCrease rc
						in roofSection.RoofCreases)
					{
						rc.CentrePurlinHeightBE = this.numCommonPurlinHeightBE.Value;
						rc.CollarBeamHeightBE = this.numCollarHeight.Value;
						// The getter is called again for each crease; it returns the same value
						// each time because no control changes during the loop.
						rc.CollarBeamOpt = this.optCollarBeamPos();
						rc.SetComponentUsed(
							RoofComponentType.CollarBeam,
							this.chkWithCollarBeams.Checked);
						rc.SetComponentUsed(
							RoofComponentType.Rafter,
							this.chkWithRafter.Checked);
						rc.ParentSection.InferiorPurlin.ToCreate = this.chkWithInferiorPurlin.Checked;
						rc.SetComponentUsed(
							RoofComponentType.CommonPurlin,
							this.chkWithCommonPurlin.Checked);
						// Only the distance is copied to each crease; the divide type is kept once
						// on the style.
						rc.Rafter.MaxDistance = this.numMaxRafterDistance.Value;
					}
				}
				res = UpdateDialogDataResult.OK;
			}
			// Not reached if an exception is thrown above, in which case the guard stays set.
			this.updatingDialogData = false;
			return res;
		}

		
		/// <summary>
		/// The mapping is deliberately crossed: centralPos goes to optBothSides and overlap to
		/// optCentral. It must stay the exact inverse of the getter below. An unknown value leaves
		/// the radio buttons as they are.
		/// </summary>
		private void optCollarBeamPos(CyAEC.Elements.Roof.eCollarBeamPos value)
		{
			switch (value)
			{
				case CyAEC.Elements.Roof.eCollarBeamPos.centralPos:
					this.optBothSides.Checked = true;
					break;
				case CyAEC.Elements.Roof.eCollarBeamPos.overlap:
					this.optCentral.Checked = true;
					break;
				case CyAEC.Elements.Roof.eCollarBeamPos.leftPos:
					this.optLeft.Checked = true;
					break;
				case CyAEC.Elements.Roof.eCollarBeamPos.rightPos:
					this.optRight.Checked = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Reverse of the setter above. If no button is checked, the result is overlap.
		/// </summary>
		private CyAEC.Elements.Roof.eCollarBeamPos optCollarBeamPos()
		{
			// Checks stop at the first checked button, in this order. Because the buttons share
			// groupCollarBeams, the user can normally check only one of them at a time.
			if (this.optBothSides.Checked)
				return CyAEC.Elements.Roof.eCollarBeamPos.centralPos;
			if (this.optLeft.Checked)
				return CyAEC.Elements.Roof.eCollarBeamPos.leftPos;
			if (this.optCentral.Checked)
				return CyAEC.Elements.Roof.eCollarBeamPos.overlap;
			if (this.optRight.Checked)
				return CyAEC.Elements.Roof.eCollarBeamPos.rightPos;
			return CyAEC.Elements.Roof.eCollarBeamPos.overlap;
		}

		/// <summary>
		/// Creates every control, applies its localized text and layout from resources, and wires
		/// the events. Check boxes, radio buttons and the collar and purlin height editors go to
		/// Control_Changed; the rafter distance editor goes to its own handler, and so does the
		/// free timber construction box. Each call builds and adds a new set of controls.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = 
				new System.ComponentModel.ComponentResourceManager(typeof(WoodConstructionPage));
			this.groupDimensions = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkWithFixRafterDist = new System.Windows.Forms.CheckBox();
			this.chkWithRafter = new System.Windows.Forms.CheckBox();
			this.numMaxRafterDistance = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblMaxDistance = new System.Windows.Forms.Label();
			this.groupCollarBeams = new Infragistics.Win.Misc.UltraGroupBox();
			this.optRight = new System.Windows.Forms.RadioButton();
			this.lblCollarHeight = new System.Windows.Forms.Label();
			this.numCollarHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.optLeft = new System.Windows.Forms.RadioButton();
			this.optCentral = new System.Windows.Forms.RadioButton();
			this.optBothSides = new System.Windows.Forms.RadioButton();
			this.chkWithCollarBeams = new System.Windows.Forms.CheckBox();
			this.groupPurlin = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkWithRidgePurlin = new System.Windows.Forms.CheckBox();
			this.chkWithCommonPurlin = new System.Windows.Forms.CheckBox();
			this.chkWithInferiorPurlin = new System.Windows.Forms.CheckBox();
			this.lblHeightBE = new System.Windows.Forms.Label();
			this.numCommonPurlinHeightBE = new Brivelin.CyGUI.Controls.NumericEditor();
			this.chkFreeTimberCons = new System.Windows.Forms.CheckBox();
			this.boxManuel = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.groupDimensions)).BeginInit();
			this.groupDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numMaxRafterDistance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupCollarBeams)).BeginInit();
			this.groupCollarBeams.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCollarHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupPurlin)).BeginInit();
			this.groupPurlin.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCommonPurlinHeightBE)).BeginInit();
			this.boxManuel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// groupDimensions
			// 
			this.groupDimensions.Controls.Add(this.chkWithFixRafterDist);
			this.groupDimensions.Controls.Add(this.chkWithRafter);
			this.groupDimensions.Controls.Add(this.numMaxRafterDistance);
			this.groupDimensions.Controls.Add(this.lblMaxDistance);
			resources.ApplyResources(this.groupDimensions, "groupDimensions");
			this.groupDimensions.Name = "groupDimensions";
			// 
			// chkWithFixRafterDist
			// 
			resources.ApplyResources(this.chkWithFixRafterDist, "chkWithFixRafterDist");
			this.chkWithFixRafterDist.Name = "chkWithFixRafterDist";
			this.chkWithFixRafterDist.CheckedChanged += new System.EventHandler(this.Control_Changed);
			// 
			// chkWithRafter
			// 
			resources.ApplyResources(this.chkWithRafter, "chkWithRafter");
			this.chkWithRafter.Name = "chkWithRafter";
			this.chkWithRafter.CheckedChanged += new System.EventHandler(this.Control_Changed);
			// 
			// numMaxRafterDistance
			// 
			this.numMaxRafterDistance.BackColor = System.Drawing.Color.Transparent;
			this.numMaxRafterDistance.DecimalPlaces = -4;
			resources.ApplyResources(this.numMaxRafterDistance, "numMaxRafterDistance");
			this.numMaxRafterDistance.MaxValue = 1000;
			this.numMaxRafterDistance.MinValue = -1000;
			this.numMaxRafterDistance.Name = "numMaxRafterDistance";
			this.numMaxRafterDistance.Value = 2;
			this.numMaxRafterDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveFloat;
			this.numMaxRafterDistance.ValueChanged += new System.EventHandler(this.numMaxRafterDistance_ValueChanged);
			// 
			// lblMaxDistance
			// 
			resources.ApplyResources(this.lblMaxDistance, "lblMaxDistance");
			this.lblMaxDistance.Name = "lblMaxDistance";
			// 
			// groupCollarBeams
			// 
			this.groupCollarBeams.Controls.Add(this.optRight);
			this.groupCollarBeams.Controls.Add(this.lblCollarHeight);
			this.groupCollarBeams.Controls.Add(this.numCollarHeight);
			this.groupCollarBeams.Controls.Add(this.optLeft);
			this.groupCollarBeams.Controls.Add(this.optCentral);
			this.groupCollarBeams.Controls.Add(this.optBothSides);
			this.groupCollarBeams.Controls.Add(this.chkWithCollarBeams);
			resources.ApplyResources(this.groupCollarBeams, "groupCollarBeams");
			this.groupCollarBeams.Name = "groupCollarBeams";
			// 
			// optRight
			// 
			resources.ApplyResources(this.optRight, "optRight");
			this.optRight.Name = "optRight";
			this.optRight.CheckedChanged += new System.EventHandler(this.Control_Changed);
			// 
			// lblCollarHeight
			// 
			resources.ApplyResources(this.lblCollarHeight, "lblCollarHeight");
			this.lblCollarHeight.Name = "lblCollarHeight";
			// 
			// numCollarHeight
			// 
			this.numCollarHeight.BackColor = System.Drawing.Color.Transparent;
			this.numCollarHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numCollarHeight, "numCollarHeight");
			this.numCollarHeight.MaxValue = 1000;
			this.numCollarHeight.MinValue = -1000;
			this.numCollarHeight.Name = "numCollarHeight";
			this.numCollarHeight.Value = 2;
			this.numCollarHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveFloat;
			this.numCollarHeight.ValueChanged += new System.EventHandler(this.Control_Changed);
			// 
			// optLeft
			// 
			resources.ApplyResources(this.optLeft, "optLeft");
			this.optLeft.Name = "optLeft";
			this.optLeft.CheckedChanged += new System.EventHandler(this.Control_Changed);
			// 
			// optCentral
			// 
			resources.ApplyResources(this.optCentral, "optCentral");
			this.optCentral.Name = "optCentral";
			this.optCentral.CheckedChanged += new System.EventHandler(this.Control_Changed);
			// 
			// optBothSides
			// 
			resources.ApplyResources(this.optBothSides, "optBothSides");
			this.optBothSides.Name = "optBothSides";
			this.optBothSides.CheckedChanged += new System.EventHandler(this.Control_Changed);
			// 
			// chkWithCollarBeams
			// 
			resources.ApplyResources(this.chkWithCollarBeams, "chkWithCollarBeams");
			this.chkWithCollarBeams.Name = "chkWithCollarBeams";
			this.chkWithCollarBeams.CheckedChanged += new System.EventHandler(this.Control_Changed);
			// 
			// groupPurlin
			// 
			this.groupPurlin.Controls.Add(this.chkWithRidgePurlin);
			this.groupPurlin.Controls.Add(this.chkWithCommonPurlin);
			this.groupPurlin.Controls.Add(this.chkWithInferiorPurlin);
			this.groupPurlin.Controls.Add(this.lblHeightBE);
			this.groupPurlin.Controls.Add(this.numCommonPurlinHeightBE);
			resources.ApplyResources(this.groupPurlin, "groupPurlin");
			this.groupPurlin.Name = "groupPurlin";
			// 
			// chkWithRidgePurlin
			// 
			resources.ApplyResources(this.chkWithRidgePurlin, "chkWithRidgePurlin");
			this.chkWithRidgePurlin.Name = "chkWithRidgePurlin";
			this.chkWithRidgePurlin.CheckedChanged += new System.EventHandler(this.Control_Changed);
			// 
			// chkWithCommonPurlin
			// 
			resources.ApplyResources(this.chkWithCommonPurlin, "chkWithCommonPurlin");
			this.chkWithCommonPurlin.Name = "chkWithCommonPurlin";
			this.chkWithCommonPurlin.CheckedChanged += new System.EventHandler(this.Control_Changed);
			// 
			// chkWithInferiorPurlin
			// 
			resources.ApplyResources(this.chkWithInferiorPurlin, "chkWithInferiorPurlin");
			this.chkWithInferiorPurlin.Name = "chkWithInferiorPurlin";
			this.chkWithInferiorPurlin.CheckedChanged += new System.EventHandler(this.Control_Changed);
			// 
			// lblHeightBE
			// 
			resources.ApplyResources(this.lblHeightBE, "lblHeightBE");
			this.lblHeightBE.Name = "lblHeightBE";
			// 
			// numCommonPurlinHeightBE
			// 
			this.numCommonPurlinHeightBE.BackColor = System.Drawing.Color.Transparent;
			this.numCommonPurlinHeightBE.DecimalPlaces = -4;
			resources.ApplyResources(this.numCommonPurlinHeightBE, "numCommonPurlinHeightBE");
			this.numCommonPurlinHeightBE.MaxValue = 1000;
			this.numCommonPurlinHeightBE.MinValue = -1000;
			this.numCommonPurlinHeightBE.Name = "numCommonPurlinHeightBE";
			this.numCommonPurlinHeightBE.Value = 2;
			this.numCommonPurlinHeightBE.ValueType = Brivelin.CyGUI.Controls.NumericValueType.PositiveFloat;
			this.numCommonPurlinHeightBE.ValueChanged += new System.EventHandler(this.Control_Changed);
			// 
			// chkFreeTimberCons
			// 
			resources.ApplyResources(this.chkFreeTimberCons, "chkFreeTimberCons");
			this.chkFreeTimberCons.Name = "chkFreeTimberCons";
			this.chkFreeTimberCons.CheckedChanged += new System.EventHandler(this.chkFreeTimberCons_CheckedChanged);
			// 
			// boxManuel
			// 
			this.boxManuel.Controls.Add(this.chkFreeTimberCons);
			resources.ApplyResources(this.boxManuel, "boxManuel");
			this.boxManuel.Name = "boxManuel";
			this.boxManuel.TabStop = false;
			// 
			// WoodConstructionPage
			// 
			this.Controls.Add(this.boxManuel);
			this.Controls.Add(this.groupDimensions);
			this.Controls.Add(this.groupCollarBeams);
			this.Controls.Add(this.groupPurlin);
			this.Name = "WoodConstructionPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.groupDimensions)).EndInit();
			this.groupDimensions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numMaxRafterDistance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupCollarBeams)).EndInit();
			this.groupCollarBeams.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numCollarHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupPurlin)).EndInit();
			this.groupPurlin.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numCommonPurlinHeightBE)).EndInit();
			this.boxManuel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Asks the host whether the free timber construction option applies to Data, and shows,
		/// disables or hides the box to match the reply.
		/// </summary>
		private void ShowChkFreeTimberCons()
		{
			// The caller's flag is saved and restored, not cleared. Setting
			// chkFreeTimberCons.Checked here must not send a change request to the host.
			bool prev = updatingDialogData;
			try
			{
				this.updatingDialogData = true;

				FenviVan.MelvaTix.AECEventArgs args = new FenviVan.MelvaTix.AECEventArgs(
					Data, FenviVan.MelvaTix.eAECEventArgsDescription.eAECEventArgs_MustBeRoof);

				FenviVan.MelvaTix.AECEvents.FireOnInsertBaseObject("WoodConstructionPage.ShowChkFreeTimberCons", args);
				// Only the strings "Checked" and "UnChecked" show the box. Any other reply, or one
				// that is not a string, hides it, and the groups then stay unlocked.
				if (args.returnedData is string)
				{
					string action = (string)args.returnedData;
					switch (action)
					{
						case "Checked":
							boxManuel.Visible = true;
							chkFreeTimberCons.Visible = true;
							boxManuel.Enabled = true;
							chkFreeTimberCons.Enabled = true;
							// Visible is set before Checked, so the Control_Changed call that
							// follows from CheckedChanged sees the box as shown and locks the
							// groups. CheckedChanged fires only if the value actually changes.
							chkFreeTimberCons.Checked = true;
							break;
						case "UnChecked":
							boxManuel.Visible = true;
							chkFreeTimberCons.Visible = true;
							chkFreeTimberCons.Checked = false;
							// The option is shown but cannot be turned on.
							chkFreeTimberCons.Enabled = false;
							break;
						default:
							// Hiding the box does not change its checked state; Control_Changed
							// ignores a hidden box in any case.
							boxManuel.Visible = false;
							chkFreeTimberCons.Visible = false;
							break;
					}
				}
				else
				{
					boxManuel.Visible = false;
					chkFreeTimberCons.Visible = false;
				}
			}
			finally
			{
				this.updatingDialogData = prev;
			}
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			// Captured once, before the fixed-distance option can swap the label, so that
			// unchecking it can restore the original text.
			maxDistanceLabelText = this.lblMaxDistance.Text.Clone() as string;
			fixRafterDistanceText = ResourceHelper.GetString("strRafterFixDistance");
			base.OnInitDialogPage(sender, e);
			// The host is asked only after both label texts are captured, because its reply can
			// check the box and run Control_Changed.
			this.ShowChkFreeTimberCons();
		}

		/// <summary>
		/// Each branch tests the sender, so only the dependents of the control that changed are
		/// toggled, while the group lock is worked out again on every call. This handler does not
		/// read updatingDialogData, so loading values also updates the enabled states. For example,
		/// loading chkWithRafter as unchecked disables the distance label, editor and
		/// fixed-distance box, provided the value actually changed.
		/// </summary>
		private void Control_Changed(object sender, EventArgs e)
		{
			if (sender == chkWithCollarBeams)
			{
				this.optBothSides.Enabled = chkWithCollarBeams.Checked;
				this.optCentral.Enabled = chkWithCollarBeams.Checked;
				this.optLeft.Enabled = chkWithCollarBeams.Checked;
				this.optRight.Enabled = chkWithCollarBeams.Checked;
				this.lblCollarHeight.Enabled = chkWithCollarBeams.Checked;
				this.numCollarHeight.Enabled = chkWithCollarBeams.Checked;
			}
			if (sender == chkWithRafter)
			{
				this.lblMaxDistance.Enabled = chkWithRafter.Checked;
				this.numMaxRafterDistance.Enabled = chkWithRafter.Checked;
				this.chkWithFixRafterDist.Enabled = chkWithRafter.Checked;
			}
			if (sender == chkWithFixRafterDist)
			{
				// Only the label text changes; the editor keeps its value, and
				// UpdateDialogData(true) stores it in MaxDistance in either mode.
				if (chkWithFixRafterDist.Checked)
					this.lblMaxDistance.Text = fixRafterDistanceText;
				else
					this.lblMaxDistance.Text = maxDistanceLabelText;
			}
			if (sender == chkWithCommonPurlin)
			{
				this.lblHeightBE.Enabled = chkWithCommonPurlin.Checked;
				this.numCommonPurlinHeightBE.Enabled = chkWithCommonPurlin.Checked;
			}

			// All groups are re-enabled first, so the lock below only applies while free timber
			// construction is both offered and checked.
			this.groupCollarBeams.Enabled = true;
			this.groupDimensions.Enabled = true;
			this.groupPurlin.Enabled = true;

			// A hidden box never locks the groups, whatever its checked state.
			if (chkFreeTimberCons.Visible == true)
			{
				this.groupCollarBeams.Enabled = !chkFreeTimberCons.Checked;
				this.groupDimensions.Enabled = !chkFreeTimberCons.Checked;
				this.groupPurlin.Enabled = !chkFreeTimberCons.Checked;
			}
            
            // The change is reported on every call, including calls made while the page is being
            // filled.
            base.OnDialogPageChanged(sender, e);
		}

		/// <summary>
		/// Completes the preInitialize path by building the controls after the base
		/// post-initialization.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			InitializeComponent();
		}

		/// <summary>
		/// Handles changes to the rafter spacing. The host is asked only when the user changes the
		/// spacing, the data is a roof style, and the new value differs from the DefaultCrease
		/// distance.
		/// </summary>
		private void numMaxRafterDistance_ValueChanged(object sender, EventArgs e)
		{
			if (this.updatingDialogData == false)
			{
				CyAEC.Elements.Roof.RoofStyleBaseProperties wallProperties =
							this.Data as CyAEC.Elements.Roof.RoofStyleBaseProperties;
				if (wallProperties != null)
				{
					// Tolerance of 0.0001 so rounding in the editor alone does not ask the host.
					// For example, 2.00004 against 2 is no change.
					if (System.Math.Abs(this.numMaxRafterDistance.Value - wallProperties.DefaultCrease.Rafter.MaxDistance) > 0.0001)
					{
						FenviVan.MelvaTix.AECEventArgs args = new FenviVan.MelvaTix.AECEventArgs(
							Data, FenviVan.MelvaTix.eAECEventArgsDescription.eAECEventArgs_MustBeRoof);

						// A reply of "CANCEL" is the only one that rejects the change; any other
						// reply, or none, lets it through.
						FenviVan.MelvaTix.AECEvents.FireOnInsertBaseObject("WoodConstructionPage.RafterDistanceChanged", args);
						if (args.returnedData is string && ((string)args.returnedData) == "CANCEL")
						{
							// The host refused the new spacing. Reloading from Data puts the
							// stored distance back into the editor, and returning here skips the
							// page-changed notification.
							this.UpdateDialogData(false);
							return;
						}
					}
				}
			}
			// Reached when the host accepts, when nothing really changed, or while the page is
			// being filled.
			base.OnDialogPageChanged(sender, e);
		}

		/// <summary>
		/// Tells the host when the option is turned on or off. Only turning it off checks the
		/// reply, so only that direction can be cancelled.
		/// </summary>
		private void chkFreeTimberCons_CheckedChanged(object sender, System.EventArgs e)
		{
			bool prev = this.updatingDialogData;
			try
			{
				// A nested call made while the page sets the box itself skips the host and only
				// runs the finally block.
				if (this.updatingDialogData == false)
				{
					if (this.chkFreeTimberCons.Checked)
					{
						FenviVan.MelvaTix.AECEventArgs args = new FenviVan.MelvaTix.AECEventArgs(
							Data, FenviVan.MelvaTix.eAECEventArgsDescription.eAECEventArgs_MustBeRoof);

						FenviVan.MelvaTix.AECEvents.FireOnInsertBaseObject("WoodConstructionPage.chkFreeTimberCons_TRUE", args);
					}
					else
					{
						FenviVan.MelvaTix.AECEventArgs args = new FenviVan.MelvaTix.AECEventArgs(
							Data, FenviVan.MelvaTix.eAECEventArgsDescription.eAECEventArgs_MustBeRoof);

						FenviVan.MelvaTix.AECEvents.FireOnInsertBaseObject("WoodConstructionPage.chkFreeTimberCons_FALSE", args);
						if (args.returnedData is string)
						{
							if (((string)args.returnedData) == "CANCEL")
							{
								// Turning the box back on re-enters this handler. With the flag
								// set, the nested call fires no host event, and the finally block
								// restores the caller's flag value.
								this.updatingDialogData = true;
								this.chkFreeTimberCons.Checked = true;
							}
						}
					}
				}
			}
			finally
			{
				// This runs even when the host cancels, so the group lock always matches the final
				// check state.
				this.Control_Changed(sender, e);
				// Restored after Control_Changed, so a nested CheckedChanged raised by the cancel
				// path still sees the flag set.
				this.updatingDialogData = prev;
			}
		}
	}
}
