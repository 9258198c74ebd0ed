using System.Linq;
using System.Windows.Forms;
using Brivelin.PlugIns.RoofConsEx.Pages;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// The cladding pages the roof extension (Brivelin.PlugIns.RoofConsEx) adds under the roof's cladding page.
	/// </summary>
	public class CladdingPageTests
	{
		// As the roof's dialog shows the corrugated and standing seam pages: a cladding switched on
		// there goes into the roof's data (nothing else marked the page changed, and on OK the tick
		// was lost).
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ACladdingSwitchedOnOnItsPageGoesIntoTheRoof(bool corrugated)
		{
			RoofShapeProperties props = new RoofShapeProperties();
			Crease crease = (Crease)props.DefaultCrease;
			UserControl page = corrugated ? new CorrugatedSheetCladdingPage() : new StandingSeamCladdingPage();
			((Brivelin.CyGUI.Base.CyDialogPage)page).SetDataReference(props);

			((CheckBox)page.Controls.Find(corrugated ? "cbWithCorrugatedSheetCladding" : "cbWithStandingSeamCladding", true)[0]).Checked = true;

			Assert.True(corrugated ? crease.CorrugatedSheetCladding.Create : crease.StandingSeamCladding.Create);
		}

		// A ledge height typed on the page once its cladding is on is taken on OK (nothing marked
		// the page changed, so the dialog's finish left the typed height out of the roof).
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ALedgeHeightTypedOnTheCladdingPageIsTakenOnOk(bool corrugated)
		{
			RoofShapeProperties props = new RoofShapeProperties();
			Crease crease = (Crease)props.DefaultCrease;
			UserControl page = corrugated ? new CorrugatedSheetCladdingPage() : new StandingSeamCladdingPage();
			((Brivelin.CyGUI.Base.CyDialogPage)page).SetDataReference(props);
			((CheckBox)page.Controls.Find(corrugated ? "cbWithCorrugatedSheetCladding" : "cbWithStandingSeamCladding", true)[0]).Checked = true;

			Control height = page.Controls.Find("numHightLedges", true)[0];
			height.Controls.OfType<TextBox>().First().Text = "0.05";
			// the dialog's OK finishes each page
			typeof(Brivelin.CyGUI.Base.CyDialogPage).GetMethod("OnFinishingDialog", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(page, new object[] { new Brivelin.CyGUI.Base.CyFinishDialogEventArgs(props, DialogResult.OK) });

			Assert.Equal(0.05, corrugated ? crease.CorrugatedSheetCladding.LedgeHeight : crease.StandingSeamCladding.LedgeHeight, 6);
		}
	}
}
