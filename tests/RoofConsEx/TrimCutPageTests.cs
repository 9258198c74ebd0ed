using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using DortaRo.Elements.Edit;
using DortaRo.Elements.Pages;
using Xunit;

namespace Tests.RoofConsEx
{
	/// <summary>
	/// The trim dialog of the bar trim tools (Brivelin.PlugIns.RoofConsEx, Edit elements).
	/// </summary>
	public class TrimCutPageTests
	{
		// A distance typed on the trim page is taken into the trim (the page's preview and its
		// result cut at it): nothing told the page of the typed value, so the bars were cut at the
		// distance the dialog opened with.
		[Fact]
		public void ADistanceTypedOnTheTrimPageGoesIntoTheTrim()
		{
			TrimCutProperties props = new TrimCutProperties(new BaseObjectCollList(), new Vector3List(), new List<PlanePN>(), false, false);
			TrimCutPage page = new TrimCutPage();
			page.SetDataReference(props);

			Control distance = page.Controls.Find("numDistance", true)[0];
			distance.Controls.OfType<TextBox>().First().Text = "0.25";
			// the user leaves the field (Tab, or the click on OK)
			distance.GetType().GetMethod("edtNum_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(distance, new object[] { distance, EventArgs.Empty });

			Assert.Equal(0.25, props.Distance, 6);
		}
	}
}
