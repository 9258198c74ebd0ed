using System;
using System.IO;
using Brivelin.CyCore.Settings;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.Configuration;
using Xunit;

namespace Tests.CyCore
{
	public class SettingsTests : IDisposable
	{
		private readonly string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + CyConfig.DefaultConfigExtension);

		public void Dispose()
		{
			File.Delete(fileName);
		}

		[Fact]
		public void SettingsWrittenAsDefaultsAreReadBack()
		{
			CommonSettings written = new CommonSettings { ShowLineWidth = false, ShowGuides = false, MaxCursorLineCount = 42 };
			CyConfigCategory category = new CyConfig(fileName).Categories["Common", true];
			Assert.True(written.WriteDefaults(new CyDialogDefaultsEventArgs(category)));

			CommonSettings read = new CommonSettings();
			Assert.True(read.ReadDefaults(new CyDialogDefaultsEventArgs(new CyConfig(fileName).Categories["Common"])));
			Assert.False(read.ShowLineWidth);
			Assert.False(read.ShowGuides);
			Assert.Equal(42, read.MaxCursorLineCount);
		}
	}
}
