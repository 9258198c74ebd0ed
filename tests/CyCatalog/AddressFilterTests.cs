using System;
using System.IO;
using System.Reflection;
using Brivelin.CyCatalog.Addresses;
using Brivelin.PrilaZo;
using Xunit;

namespace Tests.CyCatalog
{
	public class AddressFilterTests
	{
		// The address search keeps entries whose postal code lies in [min, max], both ends included.
		[Fact]
		public void FilteredReadKeepsPostalCodesInsideTheRange()
		{
			string db = Path.Combine(Path.GetTempPath(), "cycatalog_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(db, "Addresses"));
			File.WriteAllText(Path.Combine(db, @"Addresses\Addresses.xml"),
				"<CatalogEntries><Entries>" +
				"<Entry Name=\"In\" PostalCode=\"12345\" /><Entry Name=\"Max\" PostalCode=\"2\" />" +
				"<Entry Name=\"Out\" PostalCode=\"54321\" /><Entry Name=\"None\" />" +
				"</Entries></CatalogEntries>");
			FieldInfo field = typeof(GlobalConfig).GetField("databasePath", BindingFlags.NonPublic | BindingFlags.Static);
			object old = field.GetValue(null);
			try
			{
				field.SetValue(null, db);
				AddressDataFilter filter = new AddressDataFilter();
				filter.Name = "";
				filter.PostalCodeMin = "10000";
				filter.PostalCodeMax = "20000";
				filter.PostalCodeSearchOptions = PostalCodeSearchOption.LowerUpperLimit;

				var found = new AddressDataHandler().ReadFilteredAddressData(filter);

				// "2" is padded on the right to 20000, the upper end of the range.
				Assert.Equal(new[] { "In", "Max" }, found.ConvertAll(a => a.Name).ToArray());
			}
			finally
			{
				field.SetValue(null, old);
				Directory.Delete(db, true);
			}
		}

		[Fact]
		public void AddressesWithAnotherContactNameOrPostalCodeDiffer()
		{
			Assert.True(new AddressData { Name = "A" } != new AddressData { Name = "B" });
			Assert.True(new AddressData { PostalCode = "1" } != new AddressData { PostalCode = "2" });
			Assert.True(new AddressData { Name = "A" } == new AddressData { Name = "A" });
		}
	}
}
