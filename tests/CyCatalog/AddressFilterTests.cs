using System;
using System.IO;
using System.Linq;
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

		// An occupation group changed to another category keeps it, also when read again (the change
		// went into the categories under a key they had, which threw, and the file got an empty group).
		[Fact]
		public void AChangedOccupationGroupKeepsItsNewCategory()
		{
			string db = Path.Combine(Path.GetTempPath(), "cycatalog_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(db, "Addresses"));
			File.WriteAllText(Path.Combine(db, @"Addresses\Categories.xml"),
				"<Categories><Category ID=\"0\" Name=\"Wood\" /><Category ID=\"1\" Name=\"Stone\" /></Categories>");
			File.WriteAllText(Path.Combine(db, @"Addresses\OccupationGroups.xml"),
				"<Professions><Occupations><Occupation ID=\"1\" Name=\"Carpenter\" /></Occupations>" +
				"<OccupationGroup ID=\"5\" Names=\"1\" Categories=\"0\" /></Professions>");
			FieldInfo field = typeof(GlobalConfig).GetField("databasePath", BindingFlags.NonPublic | BindingFlags.Static);
			object old = field.GetValue(null);
			try
			{
				field.SetValue(null, db);
				AddressDataHandler handler = new AddressDataHandler();
				BusinessSegmentInfo changed = new BusinessSegmentInfo("Carpenter", "5");
				changed.Categories.Add("Stone");

				handler.ChangeOccupationGroup(changed);

				Assert.Same(changed, handler.GetBusinessSegments().Single());
				Assert.Equal(new[] { "Stone" }, new AddressDataHandler().GetBusinessSegments().Single().Categories);
			}
			finally
			{
				field.SetValue(null, old);
				Directory.Delete(db, true);
			}
		}

		// A category added to a categories file that starts with an XML declaration, as the
		// database's files do, is read back (it was appended to the declaration, which threw).
		[Fact]
		public void ACategoryAddedToAFileWithADeclarationIsReadBack()
		{
			string db = Path.Combine(Path.GetTempPath(), "cycatalog_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(db, "Addresses"));
			File.WriteAllText(Path.Combine(db, @"Addresses\Categories.xml"),
				"<?xml version=\"1.0\"?>\n<Categories><Category ID=\"0\" Name=\"Wood\" /></Categories>");
			FieldInfo field = typeof(GlobalConfig).GetField("databasePath", BindingFlags.NonPublic | BindingFlags.Static);
			object old = field.GetValue(null);
			try
			{
				field.SetValue(null, db);
				new AddressDataHandler().AddCategory("Stone");

				Assert.Equal(new object[] { "Wood", "Stone" }, AddressDataHandler.GetCategories(false).Values);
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
