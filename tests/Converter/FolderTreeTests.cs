using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivelin.PlugIns.Converter;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.Converter
{
	/// <summary>
	/// The converter's folder tree on this machine's paths, as "Explore" opens it, and its folder conversion.
	/// </summary>
	public class FolderTreeTests
	{
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		static Brivelin.PlugIns.Converter.Converter converter;

		// The converter's view, opened from its tool; the plug-in is initialized once in a run, as
		// the program does.
		internal static ConvControl Open()
		{
			if (converter == null)
			{
				converter = new Brivelin.PlugIns.Converter.Converter();
				converter.Initialize(Brivelin.CyCore.Application.PlugInHost);
			}
			typeof(Brivelin.PlugIns.Converter.Converter).GetMethod("OnConverterStart", Private).Invoke(converter, new object[] { null, Guid.Empty });
			return (ConvControl)typeof(Brivelin.PlugIns.Converter.Converter).GetField("_convControl", Private).GetValue(converter);
		}

		// The catalog button goes to the objects' folder in the tree and lists its files.
		[Fact]
		public void TheCatalogButtonListsTheObjectsFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "objects" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "Box.cyg"), string.Empty);
			using (new Tests.CyApp.MainWindowTests())
			{
				PathList objectPaths = IOManager.IORegistry[CyFileType.Object].DefaultPaths;
				objectPaths.Insert(0, new PathListItem(folder));
				try
				{
					ConvControl control = Open();
					ToolBar explorer = (ToolBar)typeof(ConvControl).GetField("tbExplorer", Private).GetValue(control);

					typeof(ConvControl).GetMethod("tbExplorer_ButtonClick", Private).Invoke(control, new object[] { explorer, new ToolBarButtonClickEventArgs(explorer.Buttons[7]) });

					TreeView tree = (TreeView)typeof(ConvControl).GetField("treeFiles", Private).GetValue(control);
					Assert.Equal(folder, FileHandler.LogPath(tree.SelectedNode.FullPath));
					ListView files = (ListView)typeof(ConvControl).GetField("listFiles", Private).GetValue(control);
					Assert.Contains("Box.cyg", files.Items.Cast<ListViewItem>().Select(item => item.Text));
				}
				finally
				{
					objectPaths.RemoveAt(0);
					Directory.Delete(folder, true);
				}
			}
		}

		// A folder chosen in the tree, Delete in its menu, Yes: that folder is deleted (its bare name
		// was deleted, relative to the working folder).
		[Fact]
		public void DeleteInTheTreeDeletesTheChosenFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "objects" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			EventHandler answer = delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					if (form.Modal)
						form.DialogResult = DialogResult.Yes;
			};
			using (new Tests.CyApp.MainWindowTests())
			{
				PathList objectPaths = IOManager.IORegistry[CyFileType.Object].DefaultPaths;
				objectPaths.Insert(0, new PathListItem(folder));
				Application.Idle += answer;
				try
				{
					ConvControl control = Open();
					ToolBar explorer = (ToolBar)typeof(ConvControl).GetField("tbExplorer", Private).GetValue(control);
					typeof(ConvControl).GetMethod("tbExplorer_ButtonClick", Private).Invoke(control, new object[] { explorer, new ToolBarButtonClickEventArgs(explorer.Buttons[7]) });

					typeof(ConvControl).GetMethod("mnuContextTreeViewDelete_Click", Private).Invoke(control, new object[] { null, EventArgs.Empty });

					Assert.False(Directory.Exists(folder));
				}
				finally
				{
					Application.Idle -= answer;
					objectPaths.RemoveAt(0);
					if (Directory.Exists(folder))
						Directory.Delete(folder, true);
				}
			}
		}

		// Opened, the tree holds the file system's root with its folders, each with its own
		// sub-folders, so a folder below the root can be opened from "/".
		[Fact]
		public void TheTreeFromTheRootShowsSubFolders()
		{
			string[] parts = AppDomain.CurrentDomain.BaseDirectory.Split(Path.DirectorySeparatorChar);
			using (new Tests.CyApp.MainWindowTests())
			{
				Open();
				// a new view, as the converter makes it the first time
				ConvControl control = new ConvControl(converter);
				TreeView tree = (TreeView)typeof(ConvControl).GetField("treeFiles", Private).GetValue(control);

				TreeNode top = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(drive => drive.Text == parts[0]).Nodes[parts[1]];
				Assert.True(top.Nodes.ContainsKey(parts[2]));
			}
		}

		// Convert folder and subfolders, OK (and Yes to replace the object by its converted one, the
		// question naming it): the progress dialog converts the folder's objects, closes by itself
		// and reports the count.
		[Fact]
		public void ConvertFolderAndSubfoldersConvertsTheObjects()
		{
			string folder = Path.Combine(Path.GetTempPath(), "objects" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string crate = Path.Combine(folder, "Crate.cyg");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Objects", "Box.cyg"), crate);
			File.SetLastWriteTimeUtc(crate, new DateTime(2000, 1, 1));
			System.Diagnostics.Stopwatch progress = new System.Diagnostics.Stopwatch();
			System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();
			System.Collections.Generic.List<string> questions = new System.Collections.Generic.List<string>();
			EventHandler answer = delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					if (form is ProgressDialog)
					{
						progress.Start();
						if (progress.Elapsed.TotalSeconds > 30)
							form.DialogResult = DialogResult.Cancel;
					}
					else if (form is Brivelin.CyGUI.Base.CyPageDialog)
						form.AcceptButton.PerformClick();
					else if (form.Modal)
					{
						messages.Add(form.Text);
						// the message box's text, where Mono's message box keeps it
						questions.Add((string)form.GetType().GetField("msgbox_text", Private).GetValue(form));
						form.DialogResult = DialogResult.Yes;
					}
			};
			using (new Tests.CyApp.MainWindowTests())
			{
				// As the start does: the scene's loaders, then the file types of the plug-ins' loaders
				// (OnMdiParentLoaded).
				Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
				IOManager.UpdateSupportedFileTypes();
				PathList objectPaths = IOManager.IORegistry[CyFileType.Object].DefaultPaths;
				objectPaths.Insert(0, new PathListItem(folder));
				Application.Idle += answer;
				try
				{
					ConvControl control = Open();
					ToolBar explorer = (ToolBar)typeof(ConvControl).GetField("tbExplorer", Private).GetValue(control);
					typeof(ConvControl).GetMethod("tbExplorer_ButtonClick", Private).Invoke(control, new object[] { explorer, new ToolBarButtonClickEventArgs(explorer.Buttons[7]) });

					typeof(ConvControl).GetMethod("mnuContextFileViewConvertDirAndSubDirs_Click", Private).Invoke(control, new object[] { null, EventArgs.Empty });

					Assert.True(File.GetLastWriteTimeUtc(crate).Year > 2000);
					Assert.Equal(new[] { "Overwrite file", "Convert" }, messages);
					Assert.Contains("Crate.cyg", questions[0]);
				}
				finally
				{
					Application.Idle -= answer;
					objectPaths.RemoveAt(0);
					Directory.Delete(folder, true);
				}
			}
		}

		// The progress dialog on Brivelin binaries (its bundle path): the chosen objects are
		// written together into the first one (an empty group was written over it).
		[Fact]
		public void TheBundleHoldsTheChosenObjects()
		{
			string folder = Path.Combine(Path.GetTempPath(), "objects" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string first = Path.Combine(folder, "First.cyg");
			string second = Path.Combine(folder, "Second.cyg");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Objects", "Box.cyg"), first);
			File.Copy(first, second);
			using (new Tests.CyApp.MainWindowTests())
			{
				Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
				IOManager.UpdateSupportedFileTypes();
				try
				{
					Assembly plugIn = typeof(ConvControl).Assembly;
					object settings = Activator.CreateInstance(plugIn.GetType("App.Dialogs.BatchSettings"), Private, null, new object[] { false }, null);
					object choices = Activator.CreateInstance(plugIn.GetType("App.Dialogs.ConversionDialogData"), true);
					using (Form progress = (Form)Activator.CreateInstance(typeof(ProgressDialog), Private, null, new object[] { new[] { first, second }, false, settings, choices }, null))
						progress.ShowDialog();

					Assert.Equal(2, Brivelin.CyVisu.Public.SceneManager.LoadSceneNode(first).ChildCount);
				}
				finally
				{
					Directory.Delete(folder, true);
				}
			}
		}

		// Convert folder and subfolders, "Save in another folder" clicked and the folder browser
		// cancelled: a click on the folder field opens the browser again.
		[Fact]
		public void TheFolderFieldBrowsesAgainAfterACancel()
		{
			int browsed = 0;
			bool shown = false;
			EventHandler answer = delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					if (form is Brivelin.CyGUI.Base.CyPageDialog && !shown)
					{
						shown = true;
						Control page = ((Brivelin.CyGUI.Base.CyPageDialog)form).PageContainer.PageNodes[0].DialogPage;
						((RadioButton)typeof(ConvertDirectoryPage).GetField("optUseNewDirectory", Private).GetValue(page)).PerformClick();
						Control folderField = (Control)typeof(ConvertDirectoryPage).GetField("edtNewConvertDir", Private).GetValue(page);
						if (folderField.Enabled)
							typeof(Control).GetMethod("OnClick", Private).Invoke(folderField, new object[] { EventArgs.Empty });
						form.DialogResult = DialogResult.Cancel;
					}
					else if (form.Modal && !(form is Brivelin.CyGUI.Base.CyPageDialog))
					{
						browsed++;
						form.DialogResult = DialogResult.Cancel;
					}
			};
			using (new Tests.CyApp.MainWindowTests())
			{
				Application.Idle += answer;
				try
				{
					ConvControl control = Open();
					typeof(ConvControl).GetMethod("mnuContextFileViewConvertDirAndSubDirs_Click", Private).Invoke(control, new object[] { null, EventArgs.Empty });
					Assert.Equal(2, browsed);
				}
				finally
				{
					Application.Idle -= answer;
				}
			}
		}

		// Convert textures to materials, with a template material chosen and Replace clicked on the
		// page, its choices handed to the data (as picking a folder there does), OK: the image's
		// material already there is written anew without asking (the choice was dropped when the
		// dialog copied its data back, so Ask asked).
		[Fact]
		public void ReplaceChosenOnTheTexturePageIsTaken()
		{
			string folder = Path.Combine(Path.GetTempPath(), "textures" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			string template = Path.Combine(Path.GetTempPath(), "template" + Guid.NewGuid().ToString("N") + ".mat");
			string material = Path.Combine(folder, "Brick.mat");
			System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();
			EventHandler answer = delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					if (form is Brivelin.CyGUI.Base.CyPageDialog)
					{
						Control page = ((Brivelin.CyGUI.Base.CyPageDialog)form).PageContainer.PageNodes[0].DialogPage;
						((Brivelin.CyGUI.Controls.FilePicker)typeof(ConvertTexToMatSettingsPage).GetField("materialFilePicker", Private).GetValue(page)).Path = template;
						((RadioButton)typeof(ConvertTexToMatSettingsPage).GetField("optReplace", Private).GetValue(page)).PerformClick();
						typeof(Brivelin.CyGUI.Base.CyDialogPage).GetMethod("OnDialogPageChanged", Private).Invoke(page, new object[] { page, EventArgs.Empty });
						form.AcceptButton.PerformClick();
					}
					else if (form.Modal)
					{
						messages.Add(form.Text);
						form.DialogResult = DialogResult.No;
					}
			};
			using (new Tests.CyApp.MainWindowTests())
			{
				Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
				IOManager.UpdateSupportedFileTypes();
				using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(4, 4))
					image.Save(Path.Combine(folder, "Brick.png"), System.Drawing.Imaging.ImageFormat.Png);
				Brivelin.CyVisu.Public.IMaterial plain = Brivelin.CyVisu.Public.SceneManager.CreateBaseMaterial();
				Brivelin.CyVisu.Public.SceneManager.WriteMaterial(plain, template);
				Brivelin.CyVisu.Public.SceneManager.WriteMaterial(plain, material);
				File.SetLastWriteTimeUtc(material, new DateTime(2000, 1, 1));
				Application.Idle += answer;
				try
				{
					ConvControl control = Open();
					typeof(ConvControl).GetField("curDir", Private).SetValue(control, folder + Path.DirectorySeparatorChar);

					typeof(ConvControl).GetMethod("mnuContextConvertTexToMat_Click", Private).Invoke(control, new object[] { null, EventArgs.Empty });

					Assert.Empty(messages);
					Assert.True(File.GetLastWriteTimeUtc(material).Year > 2000);
				}
				finally
				{
					Application.Idle -= answer;
					Directory.Delete(folder, true);
					File.Delete(template);
				}
			}
		}

		// Convert textures to objects with "Keep aspect ratio" ticked and no width (its field is
		// locked then): the height is the one set (it was NaN).
		[Fact]
		public void TheHeightWithTheAspectRatioKeptAndNoWidthIsTheOneSet()
		{
			object data = Activator.CreateInstance(typeof(ConvControl).Assembly.GetType("App.Dialogs.TexToObjDialogData"), true);
			data.GetType().GetProperty("Height").SetValue(data, 2.0);
			data.GetType().GetProperty("Width").SetValue(data, 0.0);
			data.GetType().GetProperty("UseAspectRatio").SetValue(data, true);

			Assert.Equal(2.0, data.GetType().GetProperty("RealHeight").GetValue(data));
		}

		// Convert folder, with "Convert the subfolders too", "Keep the folder structure" and
		// Replace clicked on the page, OK: the object in the subfolder is converted in its place
		// without asking (the page's choices were dropped: the subfolder skipped, Replace asked).
		[Fact]
		public void TheChoicesClickedOnTheFolderPageAreTaken()
		{
			string folder = Path.Combine(Path.GetTempPath(), "objects" + Guid.NewGuid().ToString("N"));
			string crate = Path.Combine(folder, "sub", "Crate.cyg");
			Directory.CreateDirectory(Path.GetDirectoryName(crate));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Objects", "Box.cyg"), crate);
			File.SetLastWriteTimeUtc(crate, new DateTime(2000, 1, 1));
			System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();
			EventHandler answer = delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					if (form is Brivelin.CyGUI.Base.CyPageDialog)
					{
						Control page = ((Brivelin.CyGUI.Base.CyPageDialog)form).PageContainer.PageNodes[0].DialogPage;
						foreach (string name in new[] { "chkConvertRecursively", "chkSaveDirStructure" })
						{
							CheckBox box = (CheckBox)typeof(ConvertDirectoryPage).GetField(name, Private).GetValue(page);
							if (!box.Checked)
								typeof(Control).GetMethod("OnClick", Private).Invoke(box, new object[] { EventArgs.Empty });
						}
						((RadioButton)typeof(ConvertDirectoryPage).GetField("optReplace", Private).GetValue(page)).PerformClick();
						form.AcceptButton.PerformClick();
					}
					else if (form.Modal && !(form is ProgressDialog))
					{
						messages.Add(form.Text);
						form.DialogResult = DialogResult.Yes;
					}
			};
			using (new Tests.CyApp.MainWindowTests())
			{
				Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
				IOManager.UpdateSupportedFileTypes();
				PathList objectPaths = IOManager.IORegistry[CyFileType.Object].DefaultPaths;
				objectPaths.Insert(0, new PathListItem(folder));
				Application.Idle += answer;
				try
				{
					ConvControl control = Open();
					ToolBar explorer = (ToolBar)typeof(ConvControl).GetField("tbExplorer", Private).GetValue(control);
					typeof(ConvControl).GetMethod("tbExplorer_ButtonClick", Private).Invoke(control, new object[] { explorer, new ToolBarButtonClickEventArgs(explorer.Buttons[7]) });

					typeof(ConvControl).GetMethod("mnuContextFileViewConvertDirAndSubDirs_Click", Private).Invoke(control, new object[] { null, EventArgs.Empty });

					Assert.True(File.GetLastWriteTimeUtc(crate).Year > 2000);
					Assert.DoesNotContain("Overwrite file", messages);
				}
				finally
				{
					Application.Idle -= answer;
					// the choices go back to the defaults, for the other conversions of the run
					object choices = typeof(ConvControl).GetField("conversionDialogData", Private).GetValue(Open());
					foreach (string choice in new[] { "WithSubDirectories", "WithStructure" })
						choices.GetType().GetProperty(choice, Private).SetValue(choices, false);
					PropertyInfo handling = choices.GetType().GetProperty("FileHandle");
					handling.SetValue(choices, Enum.Parse(handling.PropertyType, "Ask"));
					objectPaths.RemoveAt(0);
					Directory.Delete(folder, true);
				}
			}
		}

		// A diffuse factor stored in the defaults of the Object conversion page is the one the
		// converter's settings start with (it was set back to 1).
		[Fact]
		public void TheStoredDiffuseFactorIsRead()
		{
			Type settingsType = typeof(ConvControl).Assembly.GetType("App.Dialogs.BatchSettings");
			Brivelin.PrilaZo.Configuration.CyConfigOption stored = GlobalConfig.Categories[GlobalConfig.GetCategoryName(Brivelin.PrilaZo.Configuration.CyConfigCategoryType.Defaults, null, 0, settingsType), true].Options["DiffuseFactor", true];
			stored.Value = 0.5;
			try
			{
				object settings = Activator.CreateInstance(settingsType, Private, null, new object[] { true }, null);

				Assert.Equal(0.5, settingsType.GetProperty("DiffuseFactor").GetValue(settings));
			}
			finally
			{
				stored.Value = null;
			}
		}

		// Object conversion page, Scale factor 2 and Defaults, where no defaults were written yet:
		// the settings read back have 2 (nothing was written into the options just made).
		[Fact]
		public void TheDefaultsWrittenAreReadBack()
		{
			string fileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + Brivelin.PrilaZo.Configuration.CyConfig.DefaultConfigExtension);
			Type settingsType = typeof(ConvControl).Assembly.GetType("App.Dialogs.BatchSettings");
			object written = Activator.CreateInstance(settingsType, Private, null, new object[] { false }, null);
			settingsType.GetProperty("ScaleFactor").SetValue(written, 2.0);
			try
			{
				settingsType.GetMethod("WriteDefaults").Invoke(written, new object[] { new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(new Brivelin.PrilaZo.Configuration.CyConfig(fileName).Categories["BatchSettings", true]) });

				object read = Activator.CreateInstance(settingsType, Private, null, new object[] { false }, null);
				settingsType.GetMethod("ReadDefaults").Invoke(read, new object[] { new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(new Brivelin.PrilaZo.Configuration.CyConfig(fileName).Categories["BatchSettings"]) });
				Assert.Equal(2.0, settingsType.GetProperty("ScaleFactor").GetValue(read));
			}
			finally
			{
				File.Delete(fileName);
			}
		}
	}
}
