using System;
using System.Collections;
using System.Reflection;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CySolid;
using Brivelin.CySolid.Csg;
using Brivelin.CyVisu.Public;
using Brivelin.PlugIns.SolidConstruction.Solids;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.SolidConstruction
{
	public class SolidPropertiesAppliedTests
	{
		[Fact]
		public void CylinderTakesTheRadiusItsPropertiesDialogGaveIt()
		{
			IOManager.Initialize();
			SceneManager.StartupInitialize();
			Document doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			SolidConstructionProperties props = new SolidConstructionProperties(PrimitiveType.Cylinder);
			BaseSolidConstruction solid = new BaseSolidConstruction(doc, new BasePropertiesCollList { props }, false);
			solid.ConstructSolidGeometry();
			double before = solid.Solids[0].Volume();

			// The dialog works on a copy of the properties and hands it back on OK.
			SolidConstructionProperties edited = (SolidConstructionProperties)solid.SolidProps.Clone();
			((CsgNodeCylinder)edited.SolidTree.Root).Radius *= 2;
			Assert.True(solid.ApplyDataToObject(new ArrayList { edited }, null));

			Assert.Equal(4 * before, solid.Solids[0].Volume(), 3);
		}

		[Fact]
		public void BoxPageHandsAChangedWidthToItsNode()
		{
			SolidConstructionProperties props = new SolidConstructionProperties(PrimitiveType.Box);
			CsgNodeBox box = (CsgNodeBox)props.SolidTree.Root;
			// The plug-in adds the pages of the solid's tree as its dialog opens them.
			CyPageNodeCollection pageNodes = new CyUserDialogPage().PageNodes;
			typeof(Brivelin.PlugIns.SolidConstruction.SolidConstruction).GetMethod("AddSolidPages", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { props, box, pageNodes });
			SolidBoxPropertiesPage page = (SolidBoxPropertiesPage)pageNodes[0].DialogPage;
			page.PostInitialize();
			typeof(SolidBoxPropertiesPage).GetMethod("OnInitDialogPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, null });

			NumericEditor width = (NumericEditor)typeof(SolidBoxPropertiesPage).GetField("numWidth", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
			// Typed into the field, which is then left.
			System.Windows.Forms.TextBox text = null;
			foreach (System.Windows.Forms.Control c in width.Controls)
				text = text ?? c as System.Windows.Forms.TextBox;
			text.Text = "3";
			typeof(NumericEditor).GetMethod("edtNum_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(width, new object[] { text, EventArgs.Empty });

			Assert.Equal(3.0, box.Width, 9);
		}

		[Fact]
		public void SphereWithAVerticalSegmentCountBelowOneTypedOnItsPageKeepsItsVolume()
		{
			IOManager.Initialize();
			SceneManager.StartupInitialize();
			Document doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			SolidConstructionProperties props = new SolidConstructionProperties(PrimitiveType.Sphere);
			CyPageNodeCollection pageNodes = new CyUserDialogPage().PageNodes;
			typeof(Brivelin.PlugIns.SolidConstruction.SolidConstruction).GetMethod("AddSolidPages", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { props, props.SolidTree.Root, pageNodes });
			SolidSpherePropertiesPage page = (SolidSpherePropertiesPage)pageNodes[0].DialogPage;
			page.PostInitialize();
			typeof(SolidSpherePropertiesPage).GetMethod("OnInitDialogPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, null });

			// 0.5 typed into the vertical segments (minimum 0.001) gave no segment, then one: a
			// sphere without volume.
			NumericEditor vertical = (NumericEditor)typeof(SolidSpherePropertiesPage).GetField("numVerticalSegments", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
			System.Windows.Forms.TextBox text = null;
			foreach (System.Windows.Forms.Control c in vertical.Controls)
				text = text ?? c as System.Windows.Forms.TextBox;
			text.Text = "0.5";
			typeof(NumericEditor).GetMethod("edtNum_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vertical, new object[] { text, EventArgs.Empty });

			BaseSolidConstruction solid = new BaseSolidConstruction(doc, new BasePropertiesCollList { props }, false);
			solid.ConstructSolidGeometry();
			Assert.True(solid.Solids.Count == 1 && solid.Solids[0].Volume() > 1);
		}
	}
}
