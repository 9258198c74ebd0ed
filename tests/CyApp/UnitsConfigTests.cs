using System;
using System.IO;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Xunit;

namespace Tests.CyApp
{
	/// <summary>The unit descriptions the program ships beside itself (Units.Cfg).</summary>
	public class UnitsConfigTests
	{
		[Fact]
		public void LengthUnitsStandWhereTheEditorsLookForThem()
		{
			// Read as GlobalConfig.InitializeUnits reads it: the page setup shows its margins at UDR.Cm.
			CyConfig config = new CyConfig(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Brivelin.CyApp", "Units.Cfg"));
			Unit length = new Unit(UnitType.Length);
			length.ReadDescriptions(config);

			Assert.Equal("cm", length.Descriptions[UDR.Cm].Token);
			length.SetPresentationDescription(length.Descriptions[UDR.Cm].ID);
			Assert.Equal(150.0, length.GetPresentationValue(1.5), 6);
		}
	}
}
