/*
 * Tests the XML-backed configuration store and the INI reader. Each instance writes to a unique
 * temp path, and Dispose deletes that path; xUnit makes a new instance per test. Values are set on
 * categories, saved with PersistChanges, and read back through a fresh CyConfig to prove their
 * types survive. Other tests cover defaults and conversions, read-only and suppressed persistence,
 * values that cannot be stored, a damaged file, and the category indexer with a default value.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.PrilaZo.Configuration;
using Xunit;

namespace Tests.PrilaZo
{
	public class ConfigTests : IDisposable
	{
		/// <summary>
		/// A GUID file name keeps tests from sharing a file, and the extension is the config's
		/// default one.
		/// </summary>
		private readonly string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + CyConfig.DefaultConfigExtension);

		public void Dispose()
		{
			File.Delete(fileName);
		}

		[Fact]
		public void ValuesSavedAreReadBackWithTheirTypes()
		{
			CyConfig config = new CyConfig(fileName);
			// The true argument creates the category when it is missing. A path joined with
			// DefaultPathSeparator gives nested categories, which are read back as FormProps, then
			// MainForm.
			CyConfigCategory category = config.Categories["FormProps" + CyConfig.DefaultPathSeparator + "MainForm", true];
			category.SetValue("Name", "Wall 1");
			category.SetValue("Width", 0.365);
			category.SetValue("Count", 4);
			category.SetValue("Visible", true);
			category.SetValue("State", FormWindowState.Maximized);
			category.SetValue("Color", Color.FromArgb(10, 20, 30));
			category.SetValue("Location", new Point(-5, 7));
			category.SetValue("Heights", new double[] { 1.5, 2.25 });
			// A null string is stored as an option whose Value is null, not left out.
			category.SetValue("Nothing", (string)null);
			// Options hold their own sub-options, which are also created on demand with true.
			category.Options["Profile0", true].SubOptions["Depth", true].Value = 0.2;
			Assert.True(config.HasChanges);
			Assert.True(config.PersistChanges());
			// A successful PersistChanges clears HasChanges.
			Assert.False(config.HasChanges);

			CyConfigCategory read = new CyConfig(fileName).Categories["FormProps"].Categories["MainForm"];
			Assert.Equal("Wall 1", read.GetValue("Name", string.Empty));
			Assert.Equal(0.365, read.GetValue("Width", 0.0));
			Assert.Equal(4, read.GetValue("Count", 0));
			Assert.True(read.GetValue("Visible", false));
			Assert.Equal(FormWindowState.Maximized, read.GetValue("State", FormWindowState.Normal));
			// Colors are compared via ToArgb because Color equality also compares how a color was
			// created, not only its channel values.
			Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), read.GetValue("Color", Color.Empty).ToArgb());
			Assert.Equal(new Point(-5, 7), read.GetValue("Location", Point.Empty));
			// The type argument is spelled out because a null default gives nothing to infer it
			// from.
			Assert.Equal(new double[] { 1.5, 2.25 }, read.GetValue<double[]>("Heights", null));
			Assert.Null(read.Options["Nothing"].Value);
			Assert.Equal(0.2, read.Options["Profile0"].SubOptions["Depth"].Value);
		}

		[Fact]
		public void GetValueFallsBackToDefaultOrConverts()
		{
			CyConfigCategory category = new CyConfigCategory("Options");
			category.SetValue("Count", 4);
			category.SetValue("Text", "abc");

			// A missing key returns the default; the stored int 4 is converted to 4.0 when the
			// default is a double.
			Assert.Equal(7, category.GetValue("Missing", 7));
			Assert.Equal(4.0, category.GetValue("Count", 0.0));
			// "abc" cannot become an int, so the default 1 comes back instead.
			Assert.Equal(1, category.GetValue("Text", 1));
			// Without true, the indexer returns null rather than creating the option.
			Assert.Null(category.Options["Missing"]);
			Assert.Null(category.FindCategory("Sub"));
		}

		[Fact]
		public void ReadOnlyConfigIsNotWritten()
		{
			CyConfig config = new CyConfig(fileName);
			config.Categories["Options", true].SetValue("Count", 4);
			config.ReadOnly = true;

			// A read-only config reports failure and leaves no file behind.
			Assert.False(config.PersistChanges());
			Assert.False(File.Exists(fileName));
		}

		[Fact]
		public void ValueThatCannotBeStoredIsLeftOut()
		{
			CyConfig config = new CyConfig(fileName);
			CyConfigCategory category = config.Categories["Options", true];
			// A plain object has no stored form. It is dropped, while the save still succeeds and
			// Count is kept.
			category.SetValue("Object", new object());
			category.SetValue("Count", 4);
			Assert.True(config.PersistChanges());

			CyConfigCategory read = new CyConfig(fileName).Categories["Options"];
			Assert.Null(read.Options["Object"]);
			Assert.Equal(4, read.GetValue("Count", 0));
		}

		[Fact]
		public void SuppressedPersistenceDefersTheWrite()
		{
			CyConfig config = new CyConfig(fileName);
			config.SuppressPersistence = true;
			config.Categories["Options", true].SetValue("Count", 4);

			// With suppression on, PersistChanges reports success but writes nothing, and
			// HasUnpersistedChanges stays true until suppression is lifted and it is called again.
			Assert.True(config.PersistChanges());
			Assert.False(File.Exists(fileName));
			Assert.True(config.HasUnpersistedChanges);

			config.SuppressPersistence = false;
			Assert.True(config.PersistChanges());
			Assert.False(config.HasUnpersistedChanges);
			Assert.Equal(4, new CyConfig(fileName).Categories["Options"].GetValue("Count", 0));
		}

		[Fact]
		public void DamagedFileGivesAnEmptyConfig()
		{
			// The XML is truncated, and loading is expected to give zero categories rather than
			// throw.
			File.WriteAllText(fileName, "<CyConfig><Category Name=");

			Assert.Equal(0, new CyConfig(fileName).Categories.Count);
		}

		[Fact]
		public void IniFileReadsSpacedKeysAndBracketsInValues()
		{
			// Spaces around "=" are trimmed, and brackets inside a value are not taken as a
			// section header.
			File.WriteAllText(fileName, "[Allgemeines]\nName = Door [left]\nBreite=1.2\n");
			IniFile ini = new IniFile();
			ini.Read(fileName);

			Assert.Equal("Door [left]", ini.GetValue("Allgemeines", "Name", string.Empty));
			Assert.Equal(1.2, ini.GetValue("Allgemeines", "Breite", 0.0));
		}

		[Fact]
		public void CategoryIndexerReadsSubCategoryOptionsAsTheDefaultsType()
		{
			CyConfigCategory settings = new CyConfigCategory("Converter");
			// A missing sub-category option returns the default true.
			Assert.Equal(true, settings["Drives", "Local", true]);
			settings["Filter", "NumberOfCustomValues"] = "3";
			// The string "3" is read as the int 3, since the result takes the default's type.
			Assert.Equal(3, settings["Filter", "NumberOfCustomValues", 0]);
			Assert.Equal("x", settings["Filter", "Name", "x"]);
		}
	}
}
