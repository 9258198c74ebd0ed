/*
 * Edits the hall-construction settings of the RoofShapeProperties object held in Data.
 * UpdateDialogData copies between the controls and that object in either direction and enables the
 * groups and the transfer button only while hall construction is on; its updatingDialogData flag
 * makes the change handlers return early during the copy. The check box and the spacing handlers
 * first raise an AEC event, and if a listener answers "CANCEL" they reload the controls from the
 * data. The transfer button applies the truss settings to the default crease and to each crease of
 * each section through SetSectionWithDataFromHallConstruction.
 */
using System ;
using System.Drawing ;
using System.Windows.Forms ;
using Brivelin.CyMath ;
using Brivelin.CyGUI.Base ;
using Brivelin.CyGUI.Sketches ;
using Brivelin.CyAEC.Elements.Roof ;
using FenviVan.MelvaTix ;
using FenviVan.MelvaTix.IxreTia ;
using FenviVan.MelvaTix.Elements.Roof ;

using Brivelin.PlugIns.RoofConsEx.RoofProfile;

namespace Brivelin.PlugIns.RoofConsEx.Pages
{
	public partial class RoofHallConsPage : CyUserDialogPage
	{
		public RoofHallConsPage()
			: base()
		{
			// This call is required bu the component designer
			InitializeComponent();
			Text = ResourceHelper.GetString("strRoofHallConsPage");
			// The image is read from a resource embedded with the RoofConsEx type, with the name
			// resolved relative to that type's namespace.
			Bitmap bitmap = new Bitmap(typeof(RoofConsEx), "Images.HallPurlin.TrussDivider300x206.png");
			sketchStatic1.Image = bitmap;
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			try
			{
				// A call made while a copy is already running returns Error at once and leaves the
				// flag as it is.
				if (this.updatingDialogData)
					return UpdateDialogDataResult.Error;

				updatingDialogData = true;
				UpdateDialogDataResult uddr;
				RoofShapeProperties card = this.Data as RoofShapeProperties;
				// True pulls the control values into the card and reports Updated; false pushes
				// the card into the controls and reports Changed, and the handlers those
				// assignments trigger see the flag and do nothing.
				if (updateDialogData)
				{
					card.IsHallConstruction = this.ckWithHallRoof.Checked;
					card.TrussWith = this.numTrussWidth.Value;
					card.TrussHeight = this.numTrussHeight.Value;
					card.TrussPitchTopEdge = this.numPitchTopEdge.Value;
					card.TrussE1 = this.numE1.Value;
					card.TrussE = this.numE.Value;
					uddr = UpdateDialogDataResult.Updated;
				}
				else
				{
					uddr = UpdateDialogDataResult.Changed;
					this.ckWithHallRoof.Checked = card.IsHallConstruction;
					this.numTrussWidth.Value = card.TrussWith;
					this.numTrussHeight.Value = card.TrussHeight;
					this.numPitchTopEdge.Value = card.TrussPitchTopEdge;
					this.numE1.Value = card.TrussE1;
					this.numE.Value = card.TrussE;
				}

				// Enabling follows the card after the copy, so in both directions the groups match
				// the stored hall flag.
				groupBoxTruss.Enabled = card.IsHallConstruction;
				groupBoxAxis.Enabled = card.IsHallConstruction;
				groupBoxHallPurlins.Enabled = card.IsHallConstruction;
				this.btTransfer.Enabled = card.IsHallConstruction;

				updatingDialogData = false;
				return uddr;
			}
			catch
			{
				// Clearing the flag here keeps later calls from being blocked after any exception.
				updatingDialogData = false;
				return UpdateDialogDataResult.Error;
			}
		}

		protected override void InitLayout()
		{
			base.InitLayout();
			double max = 6;
			// Each listed coordinate is shifted back by max = 6 on both axes, so (37, 15) becomes
			// (31, 9); numE1 sits at both ends and numE at the three inner positions.
			this.sketchStatic1.AddControl(this.numE1, new Vector2(37 - max, 15 - max), "e1");
			this.sketchStatic1.AddControl(this.numE, new Vector2(93 - max, 15 - max), "e");
			this.sketchStatic1.AddControl(this.numE, new Vector2(155 - max, 15 - max), "e");
			this.sketchStatic1.AddControl(this.numE, new Vector2(215 - max, 15 - max), "e");
			this.sketchStatic1.AddControl(this.numE1, new Vector2(265 - max, 15 - max), "e1");
		}

		private void RoofHallConsPage_Load(object sender, EventArgs e)
		{
			// Nothing
		}

		private void btHallPurlins_Click(object sender, EventArgs e)
		{
			try
			{
				RoofShapeProperties props = this.Data as RoofShapeProperties;
				// The default crease is set up for hall construction and given the kerf depth
				// before the dialog opens, so the dialog starts from those values.
				SetSectionWithDataFromHallConstruction(props.DefaultCrease as Crease, props);
				RoofStyleBaseProperties.SetRafterKervDepth(props.DefaultSection, props.DefaultKerfDepth);
				if (HallPurlinsForm.CallHallPurlinDialog(props, -1, 0))
				{
					Crease defaultCrease = props.DefaultCrease as Crease;
					if (defaultCrease != null)
						foreach (Section section in props.RoofSections)
						{
							foreach (RoofCrease crease in section.RoofCreases)
							{
								Crease ncrease = crease as Crease;
								// Only creases that already have HallPurlins receive the default
								// crease's values and are switched on; the others are skipped.
								if (ncrease.HallPurlins != null)
								{
									ncrease.HallPurlins.CopyValues(defaultCrease.HallPurlins);
									ncrease.HallPurlins.CreateHallPurlin = true;
								}
							}
						}
				}
			}
			catch
			{
			}
		}

		private void ckWithHallRoof_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Changes made by UpdateDialogData are ignored, so only a user click raises the
				// event.
				if (this.updatingDialogData)
					return;
				AECEventArgs args = new AECEventArgs(this.Data, eAECEventArgsDescription.SideDrivenMember);
				AECEvents.FireOnInsertBaseObject("RoofHallConsPage.ckWithHallRoofChanged", args);
				if ((args.returnedData is string) && (((string)args.returnedData) == "CANCEL"))
				{
					// Reloading from the data puts the check box back to the stored state after a
					// veto.
					this.UpdateDialogData(false);
					return;
				}
				else
				{
					RoofShapeProperties props = this.Data as RoofShapeProperties;
					props.IsHallConstruction = this.ckWithHallRoof.Checked;
					// The new flag is mirrored into each crease that has HallPurlins before the
					// full control set is written back.
					foreach (Section section in props.RoofSections)
					{
						foreach (RoofCrease crease in section.RoofCreases)
						{
							Crease ncrease = crease as Crease;
							if (ncrease.HallPurlins != null)
								ncrease.HallPurlins.CreateHallPurlin = props.IsHallConstruction;
						}
					}
					this.UpdateDialogData(true);
				}
			}
			catch
			{
			}
		}

		private void btTransfer_Click(object sender, EventArgs e)
		{
			try
			{
				RoofShapeProperties props = this.Data as RoofShapeProperties;
				Crease creaseProps = props.DefaultCrease as Crease;
				// The default crease is set first and then each section crease, and afterwards the
				// kerf depth is applied to the whole roof before the page reports the change.
				SetSectionWithDataFromHallConstruction(creaseProps, props);
				foreach (Section section in props.RoofSections)
				{
					foreach (RoofCrease crease in section.RoofCreases)
					{
						Crease ncrease = crease as Crease;
						SetSectionWithDataFromHallConstruction(ncrease, props);
					}
				}
				RoofStyleBaseProperties.SetRafterKervDepth(props, props.DefaultKerfDepth);
				this.OnDialogPageChanged(sender, e);
			}
			catch
			{
			}
		}

		private static void SetSectionWithDataFromHallConstruction(Crease crease, RoofShapeProperties props)
		{
			// The crease keeps only the Rafter component, with width and height taken from the
			// truss values and spacing taken from TrussE; the parent section's inferior purlin is
			// turned on.
			crease.SectionWidth = 10;
			crease.Rafter.Width = props.TrussWith;
			crease.Rafter.Height = props.TrussHeight;
			// Verge creases keep their own pitch; only the other creases take the truss top-edge
			// pitch.
			if (!crease.IsVerge)
				crease.Pitch = props.TrussPitchTopEdge;
			crease.SetComponentUsed(RoofComponentType.LeftRafter, false);
			crease.SetComponentUsed(RoofComponentType.Rafter, true);
			crease.ParentSection.InferiorPurlin.ToCreate = true;
			crease.SetComponentUsed(RoofComponentType.Purlin, false);
			crease.SetComponentUsed(RoofComponentType.Strut, false);
			crease.Rafter.MaxDistance = props.TrussE;
			crease.Rafter.CutType1 = eRafterCutType.PitchCut;
			crease.Rafter.CutType2 = eRafterCutType.Angular;
            crease.RafterRidgeType = eRafterRidgeType.Cut;
            crease.RafterRidgeCutProjection = 0.0;
			foreach (TemplatePurlin purlin in crease.Purlins)
			{
				purlin.ToCreate = false;
			}
			// HallPurlins is created when missing, so afterwards every crease passed in has hall
			// purlins enabled.
			if (crease.HallPurlins == null)
				crease.HallPurlins = new HallPurlins(crease);
			crease.HallPurlins.CreateHallPurlin = true;
		}

		private RoofShapeProperties PropertiesToControlsIfNotUpdatingDialog()
		{
			// A null result tells the handlers to skip the change while dialog data is being
			// copied.
			if (this.updatingDialogData)
				return null;
			return this.Data as RoofShapeProperties;
		}

		private bool WarningTrussDistance(RoofShapeProperties props, double v1, double v2)
		{
			if (props == null)
				return false;
			// The event fires only when the new and stored values differ by more than 0.0001; for
			// example, 0.5 against 0.5 returns false without asking anyone.
			if (Math.Abs(v1 - v2) > 0.0001)
			{
				AECEventArgs args = new AECEventArgs(this.Data, eAECEventArgsDescription.SideDrivenMember);
				AECEvents.FireOnInsertBaseObject("RoofHallConsPage.TrussDistanceChanged", args);
				if ((args.returnedData is string) && (((string)args.returnedData) == "CANCEL"))
				{
					// After a veto the controls are reloaded from the data, and true tells the
					// caller to stop.
					this.UpdateDialogData(false);
					return true;
				}
			}
			return false;
		}

		private void numE1_ValueChanged(object sender, EventArgs e)
		{
			RoofShapeProperties props = PropertiesToControlsIfNotUpdatingDialog();
			if (props == null)
				return;
			if (this.WarningTrussDistance(props, this.numE1.Value, props.TrussE1))
				return;
		}

		private void numE_ValueChanged(object sender, EventArgs e)
		{
			if (this.updatingDialogData)
				return;
			RoofShapeProperties props = PropertiesToControlsIfNotUpdatingDialog();
			if (WarningTrussDistance(props, numE.Value, props.TrussE))
				return;
			// Once no listener vetoes the change, the new spacing goes straight into the default
			// crease's rafter.
			props.DefaultCrease.Rafter.MaxDistance = this.numE.Value;
		}

		private void numTrussWidth_ValueChanged(object sender, EventArgs e)
		{
			// Width, height and e1 only raise the warning and do not write the value themselves;
			// it reaches the data through UpdateDialogData(true).
			RoofShapeProperties props = PropertiesToControlsIfNotUpdatingDialog();
			if (props == null)
				return;
			if (this.WarningTrussDistance(props, this.numTrussWidth.Value, props.TrussWith))
				return;
		}

		private void numTrussHeight_ValueChanged(object sender, EventArgs e)
		{
			RoofShapeProperties props = PropertiesToControlsIfNotUpdatingDialog();
			if (props == null)
				return;
			if (this.WarningTrussDistance(props, this.numTrussHeight.Value, props.TrussHeight))
				return;
		}

		private void numPitchTopEdge_ValueChanged(object sender, EventArgs e)
		{
		}
	}
}
