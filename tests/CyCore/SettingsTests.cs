/*
 * Round trips settings through a settings file and through the settings dialogs. The first group
 * writes a settings object into a category of a fresh CyConfig over a temporary file. It then
 * reads that category into a new object from a second CyConfig over the same file, so a value can
 * only come back through the file. The dialog tests use ChangeOnPage to open a settings object's
 * dialog modally and to change one control from an Application.Idle handler. They press OK, then
 * check the settings object, or a freshly read one, for the new value.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyCore.Controls;
using Brivelin.CyCore.Settings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo.Configuration;
using Xunit;

namespace Tests.CyCore
{
	public class SettingsTests : IDisposable
	{
		/// <summary>
		/// A new GUID per test instance keeps each test on its own file; Dispose removes it
		/// afterwards.
		/// </summary>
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
			// A second CyConfig is built over the file, so the asserted values cannot be the ones
			// still held by the first instance.
			Assert.True(read.ReadDefaults(new CyDialogDefaultsEventArgs(new CyConfig(fileName).Categories["Common"])));
			Assert.False(read.ShowLineWidth);
			Assert.False(read.ShowGuides);
			Assert.Equal(42, read.MaxCursorLineCount);
		}

		// 2D view properties saved as defaults with hidden lines in sections are read back so.
		[Fact]
		public void SectionHiddenLineWrittenAsDefaultIsReadBack()
		{
			Brivelin.CyCore.Views.View2DProperties written = new Brivelin.CyCore.Views.View2DProperties(true) { SectionHiddenLine = true };
			Assert.True(written.WriteDefaults(new CyDialogDefaultsEventArgs(new CyConfig(fileName).Categories["View2D", true])));

			Brivelin.CyCore.Views.View2DProperties read = new Brivelin.CyCore.Views.View2DProperties(true);
			Assert.True(read.ReadDefaults(new CyDialogDefaultsEventArgs(new CyConfig(fileName).Categories["View2D"])));
			Assert.True(read.SectionHiddenLine);
		}

		// Program settings, Paths: a texture folder added there is read at the next start.
		[Fact]
		public void APathAddedInProgramSettingsIsReadBack()
		{
			string folder = Path.GetTempPath();
			PathSettings written = new PathSettings(new PathSettings());
			written.TexturePaths.AddPath(folder);
			Assert.True(written.WriteDefaults(new CyDialogDefaultsEventArgs(new CyConfig(fileName).Categories["Paths", true])));

			PathSettings read = new PathSettings(new PathSettings());
			// The list is emptied first, so ContainsPath succeeds only if ReadDefaults brought the
			// temporary folder back.
			read.TexturePaths.Clear();
			Assert.True(read.ReadDefaults(new CyDialogDefaultsEventArgs(new CyConfig(fileName).Categories["Paths"])));
			Assert.True(read.TexturePaths.ContainsPath(folder));
		}

		[Fact]
		public void CommonSettingsShowTheToolGridAndSelectionPagesAndProgramSettingsTheOthers()
		{
			AppSettings settings = new AppSettings();
			// Each pass builds a new dialog, so the page counts of the two modes never add up in
			// one container.
			foreach (bool common in new[] { true, false })
			{
				CyListDialog dialog = new CyListDialog();
				settings.ShowCommon = common;
				settings.AddDialogPages(new CyDialogPageArgs(dialog, null, true));

				Type[] expected = common
					? new[] { typeof(ToolSettingsPage), typeof(GridSettingsPage), typeof(SelectionSettingsPage) }
					: new[] { typeof(MessageSettingsPage), typeof(PathSettingsPage) };
				// The count is checked before the types, so a surplus page fails here rather than
				// going unnoticed by the loop.
				Assert.Equal(expected.Length, dialog.PageContainer.PageNodes.Count);
				for (int i = 0; i < expected.Length; i++)
					Assert.IsType(expected[i], dialog.PageContainer.PageNodes[i].DialogPage);
				dialog.Dispose();
			}
		}
			// Shows the settings' dialog as the Settings menu does, chooses a page as a click on its entry
		// does, changes a control of it and presses OK.
		private static void ChangeOnPage(CyDialogObject settings, int pageIndex, Action<Control> change)
		{
			bool changed = false;
			// The handler is declared before it is assigned so that the anonymous method can
			// unsubscribe itself by name.
			EventHandler idle = null;
			idle = delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					CyPageDialog dialog = form as CyPageDialog;
					// Idle fires before the dialog is shown too; those calls fall through and the
					// handler waits for a later Idle.
					if (dialog == null || !dialog.Visible)
						continue;
					// Idle keeps firing while the loop runs, so the handler is removed before it
					// acts and the change and OK happen only once.
					System.Windows.Forms.Application.Idle -= idle;
					// Selecting the node first makes the page active as a click on its entry
					// would, before its controls are touched.
					dialog.PageContainer.SelectedPageNode = dialog.PageContainer.PageNodes[pageIndex];
					change(dialog.PageContainer.PageNodes[pageIndex].DialogPage);
					changed = true;
					dialog.AcceptButton.PerformClick();
					return;
				}
			};
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				Assert.Equal(DialogResult.OK, settings.ShowDialog(null, DialogCreateFlags.OkCancel));
			}
			finally
			{
				// This runs even if the dialog fails or never shows, so no handler stays attached
				// to Idle for later code.
				System.Windows.Forms.Application.Idle -= idle;
			}
			// An OK result alone would also pass if the handler never ran; this flag proves the
			// change was really made.
			Assert.True(changed);
		}

		private static T Find<T>(Control page, string name) where T : Control
		{
			// The search covers all nested controls and takes the first match; no match throws,
			// and a control of another type fails the cast.
			return (T)page.Controls.Find(name, true)[0];
		}

		// Typed into a numeric field, which is then left.
		internal static void Type(NumericEditor field, string text)
		{
			// Only the editor's direct children are searched for the inner text box.
			field.Controls.Find("edtNum", false)[0].Text = text;
			// The private leave handler is run through reflection as focus leaving the field would
			// run it, with the editor as sender.
			typeof(NumericEditor).GetMethod("edtNum_Leave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(field, new object[] { field, EventArgs.Empty });
		}

		// Program settings, Messages: the start wizard's message switched off in the list.
		[Fact]
		public void AMessageSwitchedOffInProgramSettingsStaysOff()
		{
			Tests.CyAEC.ProgramStart.InitializeApplication();
			// The same key is registered by other tests in this process, so it is registered only
			// when it is not there yet.
			const string key = "Tests.CyCore.SettingsTests.Message";
			if (!Brivelin.CyCore.Application.AppMessages.ContainsKey(key))
				Brivelin.CyCore.Application.RegisterAppMessage(key, "A message of the tests");
			AppSettings settings = new AppSettings { ShowCommon = false };
			ChangeOnPage(settings, 0, page =>
			{
				AppMessagesListBox list = Find<AppMessagesListBox>(page, "amlbMessageStates");
				for (int i = 0; i < list.Items.Count; i++)
					if (((AppMessagesListBoxItem)list.Items[i]).Identifier == key)
						list.SetItemChecked(i, false);
			});
			Assert.False(settings.Message.MessageStates[key]);
		}

		// Program settings, Updates (added at the start where updates are available): a search every
		// few days chosen.
		[Fact]
		public void AnUpdateSearchChosenInProgramSettingsIsKept()
		{
			Tests.CyAEC.ProgramStart.InitializeApplication();
			AppSettings settings = new AppSettings { ShowCommon = false };
			settings.AppendUpdateSettings();
			ChangeOnPage(settings, 2, page => Find<Infragistics.Win.UltraWinEditors.UltraOptionSet>(page, "optSearchType").Value = (int)Brivelin.PrilaZo.Update.UpdateSearchType.Period);
			Assert.Equal(Brivelin.PrilaZo.Update.UpdateSearchType.Period, settings.Update.UpdateOptions.SearchType);
		}

		// Settings confirmed with OK are the ones the next start reads: a message switched in Program
		// settings, measurements switched on the 3D settings' snap page.
		[Fact]
		public void ConfirmedSettingsAreReadAtTheNextStart()
		{
			Tests.CyAEC.ProgramStart.InitializeApplication();
			const string key = "Tests.CyCore.SettingsTests.Message";
			if (!Brivelin.CyCore.Application.AppMessages.ContainsKey(key))
				Brivelin.CyCore.Application.RegisterAppMessage(key, "A message of the tests");
			AppSettings start = new AppSettings();
			start.ReadDefaults();
			// The stored state is inverted, so the change always differs from the file, whatever
			// an earlier run left there.
			bool shown = !start.Message.MessageStates[key];
			ChangeOnPage(new AppSettings { ShowCommon = false }, 0, page =>
			{
				AppMessagesListBox list = Find<AppMessagesListBox>(page, "amlbMessageStates");
				for (int i = 0; i < list.Items.Count; i++)
					if (((AppMessagesListBoxItem)list.Items[i]).Identifier == key)
						list.SetItemChecked(i, shown);
			});
			start = new AppSettings();
			start.ReadDefaults();
			Assert.Equal(shown, start.Message.MessageStates[key]);

			VisuSettings visu = new VisuSettings();
			ChangeOnPage(visu, 1, page => Find<CheckBox>(page, "chkMeasurementsVisible").Checked = false);
			VisuSettings visuStart = new VisuSettings();
			// visuStart reads the state saved by OK with measurements off.
			visuStart.ReadDefaults();
			visu.Snap3d.ShowMeasurements = true;
			visu.Snap3d.WriteDefaults(new CyDialogDefaultsEventArgs(visu.Snap3d, true));
			Assert.False(visuStart.Snap3d.ShowMeasurements);
		}

		// Common settings, Selection settings: the page builds its controls when it is chosen. Grid:
		// the radial grid switched alone.
		[Fact]
		public void ChangesOnTheCommonSettingsPagesAreKept()
		{
			Tests.CyAEC.ProgramStart.InitializeApplication();
			AppSettings settings = new AppSettings { ShowCommon = true };
			// With the common pages, index 2 is the selection page (tool 0, grid 1, selection 2).
			ChangeOnPage(settings, 2, page => Type(Find<NumericEditor>(page, "numSelectionRadius"), "7"));
			Assert.Equal(7, settings.Selection.SelectionRadius);

			// Taking the opposite of the current state means the assertion passes only if the
			// checkbox actually changed the setting.
			bool radial = !settings.Grid.RadialGridEnabled;
			ChangeOnPage(settings, 1, page => Find<CheckBox>(page, "chkEnableRadialGrid").Checked = radial);
			Assert.Equal(radial, settings.Grid.RadialGridEnabled);
		}

		// 3D settings: measurements switched off on the 3D snap page, a walkthrough key chosen.
		[Fact]
		public void ChangesOnThe3DSettingsPagesAreKept()
		{
			Tests.CyAEC.ProgramStart.InitializeApplication();
			VisuSettings settings = new VisuSettings();
			Assert.True(settings.Snap3d.ShowMeasurements);
			ChangeOnPage(settings, 1, page => Find<CheckBox>(page, "chkMeasurementsVisible").Checked = false);
			Assert.False(settings.Snap3d.ShowMeasurements);

			ChangeOnPage(settings, 4, page => Find<ComboBox>(page, "cboKeyForward").SelectedItem = Microsoft.DirectX.DirectInput.Key.W);
			// The chosen key is kept as its integer code, hence the cast of the enum value.
			Assert.Equal((int)Microsoft.DirectX.DirectInput.Key.W, settings.Walkthrough.MoveForwardKey);
		}
	}
}
