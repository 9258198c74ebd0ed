/*
 * Converts image files found under a base directory into material files (.mat) or into scene files
 * (.cyg) that hold textured quads or boxes. Both conversions build a semicolon-separated wildcard
 * filter from the extensions the "GDI+ Texture Loader" supports, then collect matching files,
 * recursively or not, and loop over them behind a progress dialog. Material conversion loads one
 * template material and rewrites it for each texture, following an overwrite policy. Scene
 * conversion measures each image's aspect ratio and builds a group node through CreateSceneNode
 * and BuildFace. It writes and disposes that node, and a cancel button sets a flag that is checked
 * after each file.
 */
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Public;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace App.Dialogs
{
	internal class ImageConverter
	{
		/// <summary>
		/// Set by OnCancelClicked and read only after a file has been written, so the file in
		/// progress always completes.
		/// </summary>
		private bool cancelRequested = false;
		/// <summary>
		/// Returns without doing anything if the template material fails to load. Otherwise the
		/// same material object gets each texture and is saved beside the texture or under
		/// CurrentDirectory.
		/// </summary>
		internal void ConvertTexturesToMaterials(TexToMatDialogData data)
		{
			IMaterial material = SceneManager.LoadMaterial(data.MaterialFile);
			if ((material == null))
			{
				return;
			}
			// Each extension gets a "*" prefix and the entries are joined with ";", so two
			// extensions e and f give "*e;*f".
			Brivelin.CyVisu.Public.ITextureLoader textureLoader = (Brivelin.CyVisu.Public.ITextureLoader)(Brivelin.PrilaZo.IO.IOManager.IORegistry[Brivelin.PrilaZo.IO.CyFileType.TextureFile].Loaders.FindLoader("GDI+ Texture Loader"));
			string filter = string.Empty;
			foreach (Brivelin.PrilaZo.IO.IFileTypeDescription description in textureLoader.SupportedFileTypes)
			{
				foreach (string extension in description.Extensions)
				{
					if ((filter != string.Empty))
					{
						filter = (filter + ";");
					}
					filter = (filter + ("*" + extension));
				}
			}
			ArrayList files = new ArrayList();
			// The recursive helper fills the list it is given, while the flat helper returns a new
			// list that replaces it.
			if (data.IncludeSubDirs)
			{
				Brivelin.PlugIns.Converter.FileHandler.SubDirsAllFiles(files, filter, data.BaseDirectory);
			}
			else
			{
				files = Brivelin.PlugIns.Converter.FileHandler.GetTheFiles(filter, data.BaseDirectory);
			}
			Brivelin.CyGUI.CyProgressDialog progress = new Brivelin.CyGUI.CyProgressDialog();
			progress.OverallMaximum = files.Count;
			progress.ShowBothBars = false;
			progress.Show(Brivelin.CyCore.Application.MDIWindow);
			try
			{
				foreach (string file in files)
				{
					string targetPath = file;
					// A file outside CurrentDirectory is mapped there by removing BaseDirectory
					// and the leading separators. For example, base C:\in, current C:\out and file
					// C:\in\a\b.png give C:\out\a\b.png, and then C:\out\a\b.mat.
					if ((Path.GetDirectoryName(file).StartsWith(data.CurrentDirectory) == false))
					{
						targetPath = file.Replace(data.BaseDirectory, "").TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
						targetPath = Path.Combine(data.CurrentDirectory, targetPath);
					}
					string materialFile = Path.ChangeExtension(targetPath, ".mat");
					// If the .mat exists and the policy is Ask, No skips this file, Cancel stops
					// the loop (finally still runs) and Yes overwrites. Keep skips the file, and
					// Replace overwrites it.
					if (File.Exists(materialFile))
					{
						if ((data.FileHandle == Brivelin.PlugIns.Converter.FileHandling.Ask))
						{
							DialogResult result = MessageBox.Show(Brivelin.PlugIns.Converter.ResourceHelper.GetString("msgOverWriteFile").Replace("%s", materialFile), Brivelin.PlugIns.Converter.ResourceHelper.GetString("strOverWriteFileTitle"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
							if ((result == DialogResult.No))
							{
								continue;
							}
							if ((result == DialogResult.Cancel))
							{
								break;
							}
						}
						else if ((data.FileHandle == Brivelin.PlugIns.Converter.FileHandling.Keep))
						{
							continue;
						}
					}
					// The single template material is rewritten for every file before it is saved.
					material.BaseTexture = SceneManager.LoadTexture(file);
					material.Name = Path.GetFileNameWithoutExtension(file);
					if (data.UseNormalMap)
					{
						// Lowercases the whole path and swaps "textures" for "normalmaps", so
						// C:\Data\Textures\wall.png becomes c:\data\normalmaps\wall.png. The
						// normal map loads only if that file exists.
						string normalMapFile = file.ToLower().Replace("textures", "normalmaps");
						if (File.Exists(normalMapFile))
						{
							material.NormalMap = SceneManager.LoadTexture(normalMapFile, Brivelin.PrilaZo.IO.FileTypeCategoryType.GeometryFile);
						}
					}
					string targetDirectory = Path.GetDirectoryName(materialFile);
					// Creates the output folder, including mirrored subfolders, before the write.
					if ((Directory.Exists(Path.GetFullPath(targetDirectory)) == false))
					{
						Directory.CreateDirectory(targetDirectory);
					}
					SceneManager.WriteMaterial(material, materialFile);
					progress.OverallText = (Brivelin.PlugIns.Converter.ResourceHelper.GetString("strConvertTexture") + file.Replace(data.BaseDirectory, ""));
					progress.OverallValue = (progress.OverallValue + 1);
				}
			}
			catch (Exception ex)
			{
				// Any exception ends the remaining loop, and only its stack trace is logged.
				Logging.Log(this, ex.StackTrace, Brivelin.PrilaZo.LoggingType.Error);
			}
			finally
			{
				// Runs on every exit path: normal completion, Cancel or an exception.
				SceneManager.DisposeMaterial(material);
				progress.Close();
			}
		}
		/// <summary>
		/// Builds one .cyg scene per image, sized by the image's aspect ratio. The image is
		/// disposed right after it is measured, so the file is not held open during the write.
		/// </summary>
		internal void ConvertImagesToScene(TexToObjDialogData data)
		{
			ArrayList files = GetImageFiles(data);
			CyProgressDialog progress = new CyProgressDialog();
			progress.OverallMaximum = files.Count;
			progress.ShowBothBars = false;
			progress.SetCancelButtonVisible();
			progress.CancelClicked += new EventHandler(OnCancelClicked);
			progress.Show();
			// Removes one trailing backslash from each directory so the later
			// BaseDirectory-to-CurrentDirectory replacement lines up. For example, "C:\in\"
			// becomes "C:\in".
			if ((data.CurrentDirectory.EndsWith(@"\") == true))
			{
				data.CurrentDirectory = data.CurrentDirectory.Remove((data.CurrentDirectory.Length - 1), 1);
			}
			if ((data.BaseDirectory.EndsWith(@"\") == true))
			{
				data.BaseDirectory = data.BaseDirectory.Remove((data.BaseDirectory.Length - 1), 1);
			}
			for (int index = 0; (index < files.Count); index++)
			{
				string imageFile = (((string)(files[index])));
				System.Drawing.Image image = System.Drawing.Image.FromFile(imageFile);
				// An 800x600 image gives 1.333…
				double aspectRatio = ((double)(image.Width) / (double)(image.Height));
				image.Dispose();
				string nodeName = Path.GetFileNameWithoutExtension(imageFile);
				progress.OverallText = string.Format(Brivelin.PlugIns.Converter.ResourceHelper.GetString("strCopyingFiles"), (index + 1), files.Count);
				progress.SubText = imageFile;
				ISceneNode node = CreateSceneNode(data, aspectRatio, imageFile, nodeName);
				string outputFile;
				// Without subdirectories the output is CurrentDirectory\name.cyg.
				if ((data.IncludeSubDirs == false))
				{
					outputFile = Path.Combine(data.CurrentDirectory, Path.GetFileNameWithoutExtension(imageFile));
				}
				else
				{
					string directory = Path.GetDirectoryName(imageFile);
					// Lowercases the folder and replaces the base with the current directory, so
					// C:\In\Sub with base C:\In and current C:\Out gives c:\out\sub.
					directory = directory.ToLower().Replace(data.BaseDirectory.ToLower(), data.CurrentDirectory.ToLower());
					if ((Directory.Exists(directory) == false))
					{
						Directory.CreateDirectory(directory);
					}
					// The mapped folder is rooted, and Path.Combine returns a rooted second
					// argument unchanged, so the result is that folder plus the file name.
					outputFile = Path.Combine(Path.Combine(data.CurrentDirectory, directory), Path.GetFileNameWithoutExtension(imageFile));
				}
				outputFile = (outputFile + ".cyg");
				SceneManager.WriteSceneNode(node, outputFile);
				SceneManager.DisposeSceneNode(node);
				progress.OverallValue = (progress.OverallValue + 1);
				progress.BringToFront();
				// The cancel check runs after the write, so the current image is always finished.
				if ((this.cancelRequested == true))
				{
					break;
				}
			}
			progress.Close();
		}
		private void OnCancelClicked(object sender, EventArgs e)
		{
			this.cancelRequested = true;
		}
		/// <summary>
		/// Uses the same filter construction and recursive or flat file collection as
		/// ConvertTexturesToMaterials.
		/// </summary>
		private ArrayList GetImageFiles(TexDialogData data)
		{
			Brivelin.CyVisu.Public.ITextureLoader textureLoader = (Brivelin.CyVisu.Public.ITextureLoader)(Brivelin.PrilaZo.IO.IOManager.IORegistry[Brivelin.PrilaZo.IO.CyFileType.TextureFile].Loaders.FindLoader("GDI+ Texture Loader"));
			string filter = string.Empty;
			foreach (Brivelin.PrilaZo.IO.IFileTypeDescription description in textureLoader.SupportedFileTypes)
			{
				foreach (string extension in description.Extensions)
				{
					if ((filter != string.Empty))
					{
						filter = (filter + ";");
					}
					filter = (filter + ("*" + extension));
				}
			}
			ArrayList files = new ArrayList();
			if ((data.IncludeSubDirs == true))
			{
				Brivelin.PlugIns.Converter.FileHandler.SubDirsAllFiles(files, filter, data.BaseDirectory);
			}
			else
			{
				files = Brivelin.PlugIns.Converter.FileHandler.GetTheFiles(filter, data.BaseDirectory);
			}
			return files;
		}
		/// <summary>
		/// Node 0 is the textured front face. When Depth is 0 the result is a single plane, made
		/// two-sided if BothSided is set. Otherwise node 1 is the back face offset by Depth along
		/// y, textured only when BothSided is set, and node 2 collects four untextured side quads.
		/// Width is Height times aspect when UseAspectRatio is set, so height 2 with aspect 1.5
		/// gives width 3.
		/// </summary>
		private static ISceneNode CreateSceneNode(TexToObjDialogData data, double aspectRatio, string textureFile, string name)
		{
			Brivelin.CyMath.Vector3 origin = new Brivelin.CyMath.Vector3();
			Brivelin.CyVisu.Public.IGeometryNode[] geometryNodes = new Brivelin.CyVisu.Public.IGeometryNode[6];
			Brivelin.CyVisu.Public.IGroupNode group = SceneManager.CreateGroupNode();
			group.Name = name;
			for (int i = 0; (i < geometryNodes.Length); i++)
			{
				geometryNodes[i] = SceneManager.CreateGeometryNode();
			}
			double width = ((data.UseAspectRatio == true) ? (data.Height * aspectRatio) : data.Width);
			// Starts at x+width with a negative width, so the quad runs back toward the origin.
			BuildFace(geometryNodes[0], new Brivelin.CyMath.Vector3((origin.x + width), origin.y, origin.z), -width, 0d, data.Height, textureFile, name);
			geometryNodes[0].Parent = group;
			if ((data.Depth == 0.0d))
			{
				if ((data.BothSided == true))
				{
					geometryNodes[0].Material.TwoSided = true;
				}
			}
			else
			{
				Brivelin.CyMath.Vector3 position = new Brivelin.CyMath.Vector3(origin.x, (origin.y + data.Depth), origin.z);
				string backTexture = "";
				if ((data.BothSided == true))
				{
					backTexture = textureFile;
				}
				BuildFace(geometryNodes[1], position, width, 0d, data.Height, backTexture, name);
				geometryNodes[1].Parent = group;
				BuildFace(geometryNodes[2], origin, width, data.Depth, 0d, "", name);
				position = new Brivelin.CyMath.Vector3((origin.x + width), origin.y, (origin.z + data.Height));
				// Each BuildFace call on node 2 appends four vertices and a face but assigns it a
				// new material.
				BuildFace(geometryNodes[2], position, -width, data.Depth, 0d, "", name);
				position = new Brivelin.CyMath.Vector3(origin.x, origin.y, (origin.z + data.Height));
				BuildFace(geometryNodes[2], position, 0d, data.Depth, -data.Height, "", name);
				position = new Brivelin.CyMath.Vector3((origin.x + width), origin.y, origin.z);
				BuildFace(geometryNodes[2], position, 0d, data.Depth, data.Height, "", name);
				geometryNodes[2].Parent = group;
			}
			return group;
		}
		/// <summary>
		/// Chooses the plane by which extent is zero. Width 0 gives a y-z quad and depth 0 gives an
		/// x-z quad with UVs from 0 to 1. Otherwise it gives an x-y quad whose UVs equal its
		/// extents.
		/// </summary>
		private static Brivelin.CyVisu.Public.IGeometryNode BuildFace(Brivelin.CyVisu.Public.IGeometryNode node, Brivelin.CyMath.Vector3 position, double width, double depth, double height, string textureFile, string name)
		{
			if ((width == 0))
			{
				node.AddVertex(position.x, (position.y + depth), position.z, depth, 0);
				node.AddVertex(position.x, (position.y + depth), (position.z + height), depth, height);
				node.AddVertex(position.x, position.y, (position.z + height), 0, height);
				node.AddVertex(position.x, position.y, position.z, 0, 0);
			}
			else if ((depth == 0))
			{
				// u is 1 at position.x and 0 at x+width, and v is 0 along the top edge (z+height)
				// and 1 along the bottom.
				node.AddVertex(position.x, position.y, (position.z + height), 1, 0);
				node.AddVertex((position.x + width), position.y, (position.z + height), 0, 0);
				node.AddVertex((position.x + width), position.y, position.z, 0, 1);
				node.AddVertex(position.x, position.y, position.z, 1, 1);
			}
			else
			{
				node.AddVertex(position.x, (position.y + depth), position.z, 0, depth);
				node.AddVertex((position.x + width), (position.y + depth), position.z, width, depth);
				node.AddVertex((position.x + width), position.y, position.z, width, 0);
				node.AddVertex(position.x, position.y, position.z, 0, 0);
			}
			node.Name = name;
			// Replaces any earlier material on the node, so a texture loaded by a previous call is
			// dropped.
			node.Material = SceneManager.CreateBaseMaterial();
			node.AddFace();
			node.Material.BaseTexture = SceneManager.LoadTexture(textureFile);
			return node;
		}
	}
}
