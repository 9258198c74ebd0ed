/*
 * Tests path lists, the file-type registry and file type descriptions. PathList turns an absolute
 * path into a relative one that starts with the asterisk marker and turns it back, resolving
 * against whichever entry holds the file. IOManager keeps a static registry, so its tests call
 * Initialize before any query. The favorites test clears its list at the end so that shared state
 * does not carry over.
 */
using System.IO;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Xunit;

namespace Tests.PrilaZo
{
	public class PathTests
	{
		[Fact]
		public void RelativePathExpandsInTheFirstListEntryHoldingTheFile()
		{
			// Two fresh temp folders are made, and the file is written only into the second.
			string first = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			string second = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
			try
			{
				File.WriteAllText(Path.Combine(second, "wall.cyg"), "x");
				PathList list = new PathList();
				list.AddPath(first, PathFlags.ReadOnly);
				// The second entry is added as a parent folder plus a folder name.
				list.AddSplittedPath(Path.GetDirectoryName(second), Path.GetFileName(second));

				string relative = list.GetRelativePath(Path.Combine(second, "wall.cyg"));
				// The relative form names no entry: just the asterisk, a separator and the file
				// name.
				Assert.Equal(GlobalConfig.RelativePathAsteriskChar + Path.DirectorySeparatorChar.ToString() + "wall.cyg", relative);
				// Expansion tries the entries in order and takes the first one where the file
				// exists, so the empty first folder is skipped.
				Assert.Equal(Path.Combine(second, "wall.cyg"), list.GetAbsolutePath(relative));
				// If no entry holds the file, the result is null.
				Assert.Null(list.GetAbsolutePath(GlobalConfig.RelativePathAsteriskChar + "missing.cyg"));
				// An absolute path comes back unchanged, and a path under no entry has no relative
				// form.
				Assert.Equal("/abs/file.cyg", list.GetAbsolutePath("/abs/file.cyg"));
				Assert.Null(list.GetRelativePath("/elsewhere/file.cyg"));
				// A folder whose name only begins with the entry's name lies outside it.
				Assert.Null(list.GetRelativePath(Path.Combine(second + "x", "wall.cyg")));
				// The read-only first entry is still the default path.
				Assert.Equal(first, list.GetDefaultPath());
			}
			finally
			{
				Directory.Delete(first, true);
				Directory.Delete(second, true);
			}
		}

		[Fact]
		public void FileTypeIsFoundByExtensionOfTheRegisteredTypes()
		{
			IOManager.Initialize();
			IOManager.UpdateSupportedFileTypes();

			// Extension matching ignores case, and a name with an unregistered extension or none
			// gives Unknown.
			Assert.Equal(CyFileType.Text, IOManager.GetTypeOfFile("notes.TXT"));
			Assert.Equal(CyFileType.Unknown, IOManager.GetTypeOfFile("notes.qqq"));
			Assert.Equal(CyFileType.Unknown, IOManager.GetTypeOfFile("notes"));
			Assert.IsType<TextLoader>(IOManager.FindLoaderByExtension("a.txt"));
			// The last built-in type is its own type, not a custom one.
			Assert.Equal(CyFileType.Video, IOManager.GetTypeOfFile("clip.avi"));
			// Other names of a type share its register.
			Assert.Same(IOManager.IORegistry[CyFileType.Image], IOManager.IORegistry[CyFileType.Texture]);
			Assert.Same(IOManager.IORegistry[CyFileType.Material], IOManager.IORegistry[CyFileType.BaseMaterial]);
			Assert.NotNull(IOManager.IORegistry[CyFileType.Video]);
			Assert.Same(IOManager.IORegistry[CyFileType.Graphics2D], IOManager.IORegistry[CyFileType.SymbolDocument]);
			// Each register is named whichever of its type's names it was made with.
			foreach (IORegister register in IOManager.IORegistry)
				Assert.NotNull(register.LocalizedFileTypeName);
		}

		[Fact]
		public void RemovedFavoriteFolderIsNotLoadedAgain()
		{
			IOManager.Initialize();
			PathList favorites = IOManager.IORegistry[CyFileType.Image].FavPaths;
			CyConfigCategory category = new CyConfigCategory("MDIParent");
			favorites.AddPath("/favorites/a");
			favorites.AddPath("/favorites/b");
			IOManager.WriteFavPaths(category);
			favorites.RemovePath("/favorites/b");
			// The second write must overwrite the two stored entries; otherwise reloading would
			// restore the removed folder and give 2.
			IOManager.WriteFavPaths(category);

			IOManager.LoadFavPaths(category);
			Assert.Equal(1, favorites.Count);
			// The registry is static, so the list is emptied for the other tests.
			favorites.Clear();
		}

		[Fact]
		public void FileTypeDescriptionMatchesItsExtensionsAndComposesAFilter()
		{
			FileTypeDescription html = new FileTypeDescription("Web pages", 2);
			html.Extensions[0] = ".htm";
			html.Extensions[1] = ".html";

			// Matching ignores case and a missing leading dot; DefaultExtension is the first
			// extension.
			Assert.True(html.IncludesExtension("HTML"));
			Assert.False(html.IncludesExtension(".txt"));
			Assert.Equal(".htm", html.DefaultExtension);
			// The filter is the description with its patterns in parentheses, then "|", then the
			// patterns joined by ";".
			Assert.Equal("Web pages (*.htm;*.html)|*.htm;*.html", html.ComposeFileDialogFilterText());
		}
	}
}
