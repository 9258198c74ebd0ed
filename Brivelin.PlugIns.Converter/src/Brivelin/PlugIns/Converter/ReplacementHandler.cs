using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.V2D;
using static Brivelin.CyCore.ViewMan2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Public;


namespace Brivelin.PlugIns.Converter
{
	/// <summary>
	/// Model behind ReplacementDialog; the dialog writes the user's choices into these properties
	/// and HandleReplacementChunks then walks the chosen files using them.
	/// </summary>
	public class ReplacementHandler
	{
		#region constants

		private const Representation2D repr = Representation2D.Symbol;

		#endregion constants

		public enum WorkingMode { Create, Remove }


		#region fields
		private readonly WorkingMode mode;
		private bool includeSubfolders=false;
		private bool overwriteExistingChunks=false;
		private bool singleFile = true;
		private string fileName = string.Empty;
		private string folderName = string.Empty;
		#endregion fields


		#region constructors

		public ReplacementHandler(WorkingMode workingMode)
		{
			mode = workingMode;
		}

		#endregion constructors


		#region properties

		/// <summary>
		/// Gets the current working mode (create or remove symbol chunks).
		/// </summary>
		/// <value>Working mode.</value>
		public WorkingMode Mode
		{
			get { return mode; }
		}

		/// <summary>
		/// Gets or sets a flag indicating whether or not to only work on a single
		/// file or on all files in a specified folder (optionally including
		/// contained sub-folders).
		/// </summary>
		/// <value>
		/// Flag indicating single file or whole folder mode.
		/// </value>
		public bool SingleFile
		{
			get { return singleFile; }
			set { singleFile = value; }
		}

		/// <summary>
		/// Gets or sets the single file to work on (here: <see cref="SingleFile"/>
		/// is of <c>true</c>).
		/// </summary>
		/// <value>The name (and path) of the file to work on.</value>
		public string File
		{
			get { return fileName; }
			set { fileName = value; }
		}

		/// <summary>
		/// Gets or sets the folder, where all files are to be worked on (in this
		/// case <see cref="SingleFile"/> is of <c>false</c>.
		/// </summary>
		/// <value>The folder to work on.</value>
		public string Folder
		{
			get { return folderName; }
			set { folderName = value; }
		}

		/// <summary>
		/// Gets or sets a flag indicating whether or not files within sub-folders
		/// are also to be worked on, or not.
		/// </summary>
		/// <value>Flag indicating whether or not sub-folders are to be included.</value>
		public bool IncludeSubfolders
		{
			get { return includeSubfolders; }
			set { includeSubfolders = value; }
		}

		/// <summary>
		/// Gets or sets a flag indicating whether or not an already existing
		/// symbol chunk is to be overwritten with a new one.
		/// </summary>
		/// <value>Flag indicating overwrite existing symbol chunk.</value>
		public bool OverwriteExistingChunks
		{
			get { return overwriteExistingChunks; }
			set { overwriteExistingChunks = value; }
		}

		#endregion properties


		#region private methods

		/// <summary>
		/// Handles the creation of symbol chunks from the objects' meshes, or simply
		/// the removal of such chunks, depending on the current mode.
		/// </summary>
		public void HandleReplacementChunks()
		{
			var reg = IOManager.IORegistry[CyFileType.BrivelinScene];
			if (reg == null)
				return;
			// Both a loader and a writer for the ".cyg" extension must be registered, since every
			// file is read, changed and written back in place; if either is missing nothing is
			// processed and no dialog is shown.
			var loader = reg.FindLoaderByExtension(".cyg") as ISceneNodeLoader;
			var writer = reg.FindWriterByExtension(".cyg") as ISceneNodeWriter;
			if (loader == null || writer == null)
				return;

			var progressDlg = new CyProgressDialog();
			progressDlg.Text = ResourceHelper.GetString("strReplacement");
			progressDlg.OverallText = ResourceHelper.GetString("strReplacementInitializing");
			progressDlg.ShowBothBars = false;
			progressDlg.Show(Brivelin.CyCore.Application.MDIWindow);
			// Lets the progress dialog paint before the file scan, which can take a while for a
			// deep folder tree.
			Application.DoEvents();
			try
			{
				var files = new List<string>();
				if (singleFile)
				{
					// A relative single-file name is resolved against the registry's default paths
					// and stored back into the field, so later reads of File return the absolute
					// path.
					if (PathListItem.IsRelativePath(fileName))
						fileName = reg.DefaultPaths.GetAbsolutePath(fileName);
					if (System.IO.File.Exists(fileName))
						files.Add(fileName);
				}
				else
					GetFilesToConvert(files, folderName, includeSubfolders);
				// An empty list, whether from a missing file, a missing folder or a folder with no
				// ".cyg" files, only shows a warning.
				if (files.Count == 0)
					MessageBox.Show(ResourceHelper.GetString("msgNoObjectsFound"), ResourceHelper.GetString("strReplacement"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
				{
					progressDlg.OverallMaximum = files.Count;
					for (int i = 0; i < files.Count; i++)
					{
						progressDlg.OverallText = string.Format(ResourceHelper.GetString("strReplacementStatus"), i + 1, files.Count);
						// Set before the file is processed, so for 3 files the bar reads 1, 2, 3
						// while each is worked on.
						progressDlg.OverallValue = i + 1;
						// Failures inside a single file are logged there and do not stop the loop;
						// only a progress abort or an exception from outside that call ends the
						// run.
						UpdateSymbolChunks(loader, writer, files[i]);
					}
				}
			}
			catch (ProgressAbortException) { }
			catch (System.Exception x) { Logging.Log(this, x); }
			finally
			{
				progressDlg.Close();
			}
		}

		private void UpdateSymbolChunks(ISceneNodeLoader loader, ISceneNodeWriter writer, string file)
		{
			if (loader == null || writer == null || !System.IO.File.Exists(file))
				return;
			try
			{
				var node = loader.Load(file);
				if (node == null || node.NonVisualChunks == null)
					return;
				try
				{
				switch (mode)
				{
					case WorkingMode.Create:
						// Without the overwrite flag a node that already has a symbol chunk is
						// skipped entirely, so the file is not rewritten.
						if (!overwriteExistingChunks && node.NonVisualChunks.ContainsChunk(BrivelinChunkIDs.CYG_CHUNK_ID_SYMBOL))
							return;
						Vector3 pos = node.GetWorldPosition();
						// dummy object as a local var is used here to retrieve the mesh for the object
						V2DMeshObject dummy = new V2DMeshObject(node, pos, Matrix4.identityMatrix, LineProperties.Default, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.NodeHandlesMove, repr);
						// Moves the mesh so the node's world position becomes the origin; with pos
						// (10, 5, 0) a mesh point at (12, 5, 0) ends up at (2, 0, 0), keeping the
						// symbol relative to the object.
						dummy.Transform(Matrix4.Translation(-pos));
						V2DMultiLines mulli = new V2DMultiLines(dummy.MeshLines, dummy.LineProps, V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.MayRotate | V2DObjectBehaviorFlags.MayScale);
						V2DObjectList obsL = new V2DObjectList(1);
						obsL.Add(mulli);
						PersistentSymbol syml = new PersistentSymbol(obsL);
						// file chunk is created for that symbol
						FileChunk chun = DortaRo.CreateSymbolChunk(syml);
						// first remove the old chunk in the node then add the new chunk to the node
						node.NonVisualChunks.RemoveChunk(BrivelinChunkIDs.CYG_CHUNK_ID_SYMBOL);
						// Removing first keeps at most one symbol chunk in the node.
						node.NonVisualChunks.Add(chun);
						break;
					case WorkingMode.Remove:
						node.NonVisualChunks.RemoveChunk(BrivelinChunkIDs.CYG_CHUNK_ID_SYMBOL);
						break;
				}
				// pass the changed chunks to the writer and create the file
				writer.Write(node, file);
				}
				finally
				{
					// Runs on every path once the node is loaded, including skips and exceptions.
					SceneManager.DisposeSceneNode(node);
				}
			}
			catch (System.Exception x) { Logging.Log(this, x); }
		}

		/// <summary>
		/// Appends every ".cyg" file in folder to files, depth first, so subfolder files come
		/// before the folder's own; a missing folder adds nothing.
		/// </summary>
		private static void GetFilesToConvert(List<string> files, string folder, bool includeSubfolders)
		{
			if (!System.IO.Directory.Exists(folder))
				return;
			if (includeSubfolders)
			{
				string[] subFolders = System.IO.Directory.GetDirectories(folder);
				foreach (string subFolder in subFolders)
					GetFilesToConvert(files, subFolder, includeSubfolders);
			}
			string[] foundFiles = System.IO.Directory.GetFiles(folder, "*.cyg");
			files.AddRange(foundFiles);
		}

		#endregion private methods
	}
}
