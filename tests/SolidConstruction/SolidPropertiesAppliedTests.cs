/*
 * Checks that values edited for a solid construction reach its solid or its node. The cylinder
 * test changes a clone of the properties and hands it back through ApplyDataToObject, then
 * compares volumes. The page tests go through TypeOnPage, which builds the plug-in's pages by
 * reflection, initialises the first one and types into a named numeric editor. The test then reads
 * the node, or builds the solid from the edited properties.
 */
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
			// ApplyDataToObject takes the list of edited properties and must report success for
			// the solid to be rebuilt from them.
			Assert.True(solid.ApplyDataToObject(new ArrayList { edited }, null));

			// The volume grows with the square of the radius, so doubling it gives four times the
			// volume: π(2r)²h = 4πr²h.
			Assert.Equal(4 * before, solid.Solids[0].Volume(), 3);
		}

		[Fact]
		public void BoxPageHandsAChangedWidthToItsNode()
		{
			SolidConstructionProperties props = new SolidConstructionProperties(PrimitiveType.Box);
			CsgNodeBox box = (CsgNodeBox)props.SolidTree.Root;
			TypeOnPage(props, "numWidth", "3");

			Assert.Equal(3.0, box.Width, 9);
		}

		[Fact]
		public void SphereWithAVerticalSegmentCountBelowOneTypedOnItsPageKeepsItsVolume()
		{
			IOManager.Initialize();
			SceneManager.StartupInitialize();
			Document doc = (Document)Activator.CreateInstance(typeof(Document), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { true }, null);
			SolidConstructionProperties props = new SolidConstructionProperties(PrimitiveType.Sphere);
			// 0.5 typed into the vertical segments (minimum 0.001) gave no segment, then one: a
			// sphere without volume.
			TypeOnPage(props, "numVerticalSegments", "0.5");

			BaseSolidConstruction solid = new BaseSolidConstruction(doc, new BasePropertiesCollList { props }, false);
			solid.ConstructSolidGeometry();
			Assert.True(solid.Solids.Count == 1 && solid.Solids[0].Volume() > 1);
		}

		// The page the plug-in adds for the solid's tree as its dialog opens it, with the value typed
		// into the field, which is then left.
		private static void TypeOnPage(SolidConstructionProperties props, string field, string value)
		{
			CyPageNodeCollection pageNodes = new CyUserDialogPage().PageNodes;
			typeof(Brivelin.PlugIns.SolidConstruction.SolidConstruction).GetMethod("AddSolidPages", BindingFlags.NonPublic | BindingFlags.Static)
				.Invoke(null, new object[] { props, props.SolidTree.Root, pageNodes });
			// Only the first page node is used, so the page for the tree's root has to be the
			// first one added.
			CyUserDialogPage page = (CyUserDialogPage)pageNodes[0].DialogPage;
			page.PostInitialize();
			// Both PostInitialize and OnInitDialogPage run first so the editors are filled from
			// the properties before the typed value replaces one.
			page.GetType().GetMethod("OnInitDialogPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, null });

			// The field name must match a private field of the page's own type, or GetField
			// returns null and reading it throws.
			NumericEditor editor = (NumericEditor)page.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
			Tests.CyCore.SettingsTests.Type(editor, value);
		}
	}
}
