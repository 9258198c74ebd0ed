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

		[Fact]
		public void CommonSettingsShowTheToolGridAndSelectionPagesAndProgramSettingsTheOthers()
		{
			AppSettings settings = new AppSettings();
			foreach (bool common in new[] { true, false })
			{
				CyListDialog dialog = new CyListDialog();
				settings.ShowCommon = common;
				settings.AddDialogPages(new CyDialogPageArgs(dialog, null, true));

				Type[] expected = common
					? new[] { typeof(ToolSettingsPage), typeof(GridSettingsPage), typeof(SelectionSettingsPage) }
					: new[] { typeof(MessageSettingsPage), typeof(PathSettingsPage) };
				Assert.Equal(expected.Length, dialog.PageContainer.PageNodes.Count);
				for (int i = 0; i < expected.Length; i++)
					Assert.IsType(expected[i], dialog.PageContainer.PageNodes[i].DialogPage);
				dialog.Dispose();
			}
		}
	}
}
