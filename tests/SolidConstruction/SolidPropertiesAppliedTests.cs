using System;
using System.Collections;
using System.Reflection;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.SolidConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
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
			Assert.True(solid.ApplyDataToObject(new ArrayList { edited }, null));

			Assert.Equal(4 * before, solid.Solids[0].Volume(), 3);
		}
	}
}
