/*
 * Runs diagnostic checks and repairs from a tabbed dialog, where each button handler works on its
 * own against the active document or the configured file folders. The area tab lists the ceilings
 * on the current foil with their areas and formulas. The defaults tab reports whether each
 * material name in the first category of the aecDefaults configuration is in the material
 * database. The materials tab walks the material folders recursively and checks each material's
 * texture path through CheckFile; when auto-correction is on, it first builds an index of texture
 * files used to rewrite rooted paths. The test tab changes, moves, selects or deletes walls,
 * floors, ceilings, texts and foils in place, and its deletions bypass undo.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.IO;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Quantities;
using Brivelin.CyMath;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

using Config = Brivelin.PrilaZo.Configuration;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.Diagnostics
{
	/// <summary>
	/// This class provides a dialog with diagnostic and repair tools.
	/// </summary>
	public class TestDialog : CyDialog
	{
		#region Member variables
		/// <summary>
		/// Controls created in InitializeComponent; the handlers below read and write them
		/// directly, and the dialog keeps no other state between clicks.
		/// </summary>
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageArea;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtOutput;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.TabPage tabPageAecDefaults;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtSyncOutput;
		private System.Windows.Forms.Label lblSyncMaterials;
		private System.Windows.Forms.Button btnSyncMaterials;
		private System.Windows.Forms.TabPage tabPageMaterials;
		private System.Windows.Forms.CheckBox chkAutoCorrect;
		private System.Windows.Forms.Button btnCheckMaterials;
		private System.Windows.Forms.TextBox txtMaterialCheck;
		private System.Windows.Forms.Label lblDesc;
	    private System.Windows.Forms.TabPage tabPageTest;
		private System.Windows.Forms.Button btnSelectShortWalls;
		private System.Windows.Forms.Button btnRemoveTrash;
		private System.Windows.Forms.Button btnChangeWalls;
		private System.Windows.Forms.Button btnAdjustWalls;
	    
		/// <summary>
		/// Designer container for non-control components; it may stay null, which is why Dispose
		/// checks it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion
		#region Constructions & Destructions
		/// <summary>
		/// Constructor.
		/// </summary>
		public TestDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is only disposed on an explicit Dispose call, not from the finalizer
			// path, while the base dialog always gets the call.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		/// <summary>
		/// Lists every BaseCeiling on the current foil of the current story of the current
		/// building, not on other stories or foils, with its GUID, area and, when available, the
		/// area formula.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			txtOutput.Text = string.Empty;
			var output = new StringBuilder(ResourceHelper.GetString("txtQuantities"));
			output.Append(Environment.NewLine);
			output.Append(ResourceHelper.GetString("strAllCeiling"));
			output.Append(Environment.NewLine);
			
			// With no active document, or with no AEC environment for it, the box shows only the
			// two header lines plus, in the first case, the no-document text.
			var document = Application.ActiveDocument;
		    if (document == null)
		    {
		        output.Append(ResourceHelper.GetString("strNoActiveDocument"));
		    }
		    else
		    {
		        var environment = AECManager.GetEnvironment(document);
		        if (environment != null)
		        {
		            var layer = environment.CurrentBuilding.CurrentStory.CurrentFoil;
		            foreach (BaseObject obj in layer.BaseObjectList)
		            {
		                if (obj is BaseCeiling)
		                {
		                    var ceiling = obj as BaseCeiling;
                            // Each resource format string receives the value as argument 0 and
                            // Environment.NewLine as argument 1, so line breaks come from the
                            // resource text.
                            output.AppendFormat(ResourceHelper.GetString("strCeilingPanel"), ceiling.ObjectGuid.ToString(), Environment.NewLine);
		                    output.AppendFormat(ResourceHelper.GetString("strArea"), ceiling.GetArea(true), Environment.NewLine);

		                    // The formula line is written only when GetAreaResult returns an
		                    // object; a ceiling without one still gets its GUID and area lines.
		                    var area = ceiling.GetAreaResult(true);
		                    if (area != null)
		                    {
                                output.AppendFormat(ResourceHelper.GetString("strFormula"), area.Formula, Environment.NewLine);
		                    }
		                }
		            }
		        }
		    }
		    txtOutput.Text = output.ToString();
		}

		/// <summary>
		/// Only reports; nothing is written back to the configuration or the material database.
		/// </summary>
		private void btnSyncMaterials_Click(object sender, System.EventArgs e)
		{
			txtSyncOutput.Text = string.Empty;
			var output = new StringBuilder("++ aecDefaults.xml ++");
			output.Append(Environment.NewLine);
			output.Append(Environment.NewLine);

			Config.CyConfig defaultsConfig = null;
			try
			{
				// A failure to open the configuration is caught and shown in the output box with
				// the exception message instead of propagating out of the click handler.
				defaultsConfig = new Config.CyConfig(@"aecDefaults", false, Config.CyConfigStorageType.Local);
			} 
			catch (Exception ex)
			{
				output.Append(string.Format(@"Error reading 'aecDefault.xml' ({0}).", ex.Message));
				txtSyncOutput.Text = output.ToString();
				return;
			}
			if (null == defaultsConfig || defaultsConfig.Categories.Count < 1)
			{
				output.Append(@"Error reading 'aecDefault.xml' (empty file?).");
				txtSyncOutput.Text = output.ToString();
				return;
			}

			// Only the first category is scanned, and only options typed as MaterialName with a
			// non-null value produce a line: "ok!" when FindMaterial finds the name, "???" when it
			// does not.
			foreach (Config.CyConfigOption option in defaultsConfig.Categories[0].Options)
			{
				if (Config.CyConfigValueType.MaterialName == option.ValueType && null != option.Value)
				{
					var material = AECManager.MaterialDatabase.FindMaterial(option.Value as string);
					if (material != null)
					{
						output.Append(string.Format(@"ok! -> {0} ({1})", option.ItemName, option.Value));
					}
					else
					{
						output.Append(string.Format(@"??? -> {0} ({1})", option.ItemName, option.Value));
					}
					output.Append(Environment.NewLine);
				}
			}
			txtSyncOutput.Text = output.ToString();
		}

		/// <summary>
		/// EM_LINESCROLL with 0 columns and 1 line scrolls the box down one line, and DoEvents
		/// pumps pending messages so text appended during a long scan is painted before the scan
		/// continues on the UI thread.
		/// </summary>
		private static void RefreshTextBox(TextBox textBox)
		{
			User32Api.SendMessage(textBox.Handle, User32Api.EM_LINESCROLL, 0, 1);
			System.Windows.Forms.Application.DoEvents();
		}

		/// <summary>
		/// Fills paths with every file below path that item can express as a relative path.
		/// Recursion into subdirectories runs before the folder's own files are added, so for
		/// root/a/x.png and root/y.png the entry for x.png comes first. Files for which
		/// GetRelativePath returns null are dropped, and a missing folder adds nothing.
		/// </summary>
		private void AddPath(string path, PathListItem item, StringCollection paths)
		{
			if (!Directory.Exists(path))
				return;
			var directories = Directory.GetDirectories(path);
			foreach (string directory in directories)
			{
				AddPath(directory, item, paths);
			}
		    var files = Directory.GetFiles(path);
		    foreach (string file in files)
		    {
		        var localPath = item.GetRelativePath(file);
		        if (null != localPath)
		        {
		            paths.Add(localPath);
		        }
		    }
		}

		/// <summary>
		/// Depth-first walk that hands every *.mat file to CheckFile, subfolders before the
		/// folder's own files; the paths index is passed through unchanged and may be null.
		/// </summary>
		private void CheckPath(string path, StringCollection paths)
		{
			if (!Directory.Exists(path))
				return;
			var directories = Directory.GetDirectories(path);
			foreach (string directory in directories)
			{
				CheckPath(directory, paths);
			}
			var files = Directory.GetFiles(path, @"*.mat");
			foreach (string file in files)
			{
				CheckFile(file, paths);
			}
		}

		/// <summary>
		/// Appends one progress line and one result line per material file to txtMaterialCheck,
		/// refreshing after each so progress is visible.
		/// </summary>
		private void CheckFile(string path, StringCollection paths)
		{
			if (!File.Exists(path))
				return;
			var sb = new StringBuilder(@"Checking ");
			sb.Append(path);
			sb.Append(" ...");
			sb.Append(Environment.NewLine);
			txtMaterialCheck.AppendText(sb.ToString());
			RefreshTextBox(txtMaterialCheck);
			
			// The builder is cleared and reused for the result line.
			sb.Remove(0, sb.Length);
			var material = SceneManager.LoadMaterial(path);
			if (null != material)
			{
				if (material.HasTexture && null != material.BaseTexture)
				{
					// A name starting with "*" or one that is not rooted counts as fine; only
					// rooted names, e.g. "D:\Tex\brick.jpg", go on to the index lookup.
					if (material.BaseTexture.Name.StartsWith(@"*") || !Path.IsPathRooted(material.BaseTexture.Name))
					{
						// A procedural texture or a relative texture path needs no check on the
						// file system.
						sb.AppendLine(@".. ok!");
					}
					else
					{
						// A null index means auto-correction is off, so any rooted texture path
						// is only reported, never rewritten.
						if (paths != null)
						{
							// A rooted name ending in a separator yields an empty file name, which
							// gets its own message instead of a lookup.
							var fileName = Path.GetFileName(material.BaseTexture.Name);
							if (null == fileName || fileName.Length == 0)
							{
								sb.AppendLine(@">> found no path at all!?!");
							}
							else
							{
								var newPath = false;
								// The first index entry whose file name matches, ignoring case,
								// wins; "Brick.JPG" matches a stored "walls\brick.jpg", and the
								// texture name is replaced by that stored relative path.
								foreach (string existingPath in paths)
								{
									if (string.Equals(Path.GetFileName(existingPath), fileName, StringComparison.OrdinalIgnoreCase))
									{
										material.BaseTexture.Name = existingPath;
										newPath = true;
										break;
									}
								}
								if (newPath)
								{
									// The material is written back only when a match was found;
									// WriteMaterial's false result is reported, not retried.
									if (SceneManager.WriteMaterial(material, path))
									{
										sb.AppendLine(@".. fixed texture path and wrote material file!  :-)");
									}
									else
									{
										sb.Append(@">> couldn't write fixed material file (");
										sb.Append(path);
										sb.Append(@") !!!");
										sb.Append(Environment.NewLine);
									}
								}
								else
								{
									sb.Append(@">> couldn't find texture file (");
									sb.Append(material.BaseTexture.Name);
									sb.Append(@") !!!");
									sb.Append(Environment.NewLine);
								}
							}
						}
						else
						{
							sb.Append(@">> found absolute path ");
							sb.Append(material.BaseTexture.Name);
							sb.Append(@" !!!");
							sb.Append(Environment.NewLine);
						}
					}
				}
				else
				{
					sb.AppendLine(@".. skipped (has no texture) !");
				}
				// Disposed whether or not the texture was fixed; a material that failed to load is
				// never disposed because none exists.
				SceneManager.DisposeMaterial(material);
			}
			else
			{
				sb.Append(@">> couldn't read material file (");
				sb.Append(path);
				sb.Append(@") !!!");
				sb.Append(Environment.NewLine);
			}
			txtMaterialCheck.AppendText(sb.ToString());
			RefreshTextBox(txtMaterialCheck);
		}

		/// <summary>
		/// Builds the texture index first, when the checkbox is ticked, because every CheckFile
		/// call needs the complete index; with the box unticked paths stays null and CheckFile only
		/// reports rooted texture paths.
		/// </summary>
		private void btnCheckMaterials_Click(object sender, EventArgs e)
		{
			var output = new StringBuilder("++ Check all material files ++");
			output.Append(Environment.NewLine);
			output.Append(Environment.NewLine);
			txtMaterialCheck.Text = output.ToString();
			
			var autoCorrect = chkAutoCorrect.Checked;
			StringCollection paths = null;
			if (autoCorrect)
			{
				txtMaterialCheck.AppendText(@"Creating texture index for auto-correction...");
				txtMaterialCheck.AppendText(Environment.NewLine);
				RefreshTextBox(txtMaterialCheck);
				paths = new StringCollection();
				var items = IOManager.IORegistry[CyFileType.Texture].DefaultPaths;
				foreach (PathListItem item in items)
				{
					// The same builder is cleared and reused for each "Searching" line.
					output.Remove(0, output.Length);
					output.Append(@"Searching ");
					output.Append(item.Path);
					output.Append(@" ...");
					output.Append(Environment.NewLine);
					txtMaterialCheck.AppendText(output.ToString());
					RefreshTextBox(txtMaterialCheck);
					AddPath(item.Path, item, paths);
				}
			}

			txtMaterialCheck.AppendText(@"Processing all material files...");
			txtMaterialCheck.AppendText(Environment.NewLine);
			RefreshTextBox(txtMaterialCheck);
			// Each default material folder is scanned in registry order, and CheckPath recurses
			// below it.
			var materialItems = IOManager.IORegistry[CyFileType.Material].DefaultPaths;
			foreach (PathListItem item in materialItems)
			{
				output.Remove(0, output.Length);
				output.Append(@"Searching ");
				output.Append(item.Path);
				output.Append(@" ...");
				output.Append(Environment.NewLine);
				txtMaterialCheck.AppendText(output.ToString());
				RefreshTextBox(txtMaterialCheck);
				CheckPath(item.Path, paths);
			}

			txtMaterialCheck.AppendText(@"++ Done. ++");
			RefreshTextBox(txtMaterialCheck);
		}

		/// <summary>
		/// Asks for one length and writes it into every paneling thickness entry of every wall on
		/// every layer of the document group.
		/// </summary>
		private void btnChangeWalls_Click(object sender, EventArgs e)
		{
		    var document = Application.ActiveDocument;
            if (document == null)
            {
                return;
            }
            // The dialog starts at 0, and its value is read before Dispose so it is still
            // available after the dialog is released.
            var cedit = new EditValueDialog(0d);
            cedit.ValueType = NumericValueType.Length;
		    var dialogResult = cedit.ShowDialog();
		    var newThickness = cedit.CurrentValue;
		    cedit.Dispose();
		    // Cancel or any result other than OK leaves every wall unchanged.
		    if (dialogResult != DialogResult.OK)
		    {
		        return;
		    }
            var count = 0;
		    foreach (BFoil layer in document.DocumentGroup.BaseObjectList)
		    {
		        foreach (BaseObject obj in layer.BaseObjectList)
		        {
		            var wall = obj as BaseWall;
                    if (wall != null)
		            {
                        // count counts walls, not thickness entries, so a wall with no entries is
                        // still counted.
                        count++;
                        for (var i = 0; i < wall.Props.PanelingThickness.Count; i++)
                        {
                            wall.Props.PanelingThickness[i] = newThickness;
                        }
		            }
		        }
		    }
		    var msg = string.Format(ResourceHelper.GetString("strWallModified"), count);
            MessageBox.Show(msg, "Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

        /// <summary>
        /// Walks every foil of the document group and collects objects to delete, asking the user
        /// for each candidate. AEC foils with no story are queued whole and their content is not
        /// examined.
        /// </summary>
        private void btnRemoveTrash_Click(object sender, EventArgs e)
        {
            var document = Application.ActiveDocument;
            if (document == null)
            {
                return;
            }
            // Whole foils are removed only after the outer loop ends, so the list being enumerated
            // is not changed while it is walked.
            BaseObjectCollList collLayersToDelete = null;
            foreach (BFoil foil in document.DocumentGroup.BaseObjectList)
            {
                var layer = foil as BFoilAEC;
                if (layer != null) 
                {
                    var aecModel = AECManager.GetStoryFromFoil(document, layer);
                    if (null == aecModel)
                    {
                        if (null == collLayersToDelete)
                        {
                            collLayersToDelete = new BaseObjectCollList();
                        }
                        collLayersToDelete.Add(foil);
                        // We do not check the content if we remove a whole layer anyway!
			            continue;
                    }
                }
                // Per-foil delete list, created lazily so foils with nothing to delete make no
                // Remove call.
                BaseObjectCollList collToDelete = null;

                foreach (BaseObject obj in foil.BaseObjectList)
                {
                    var wall = obj as BaseWall;
                    if (wall != null)
                    {
                        // Height within 0.0001 of zero counts as zero. Declining the prompt
                        // continues the loop, so the wall also skips the length, text and
                        // coordinate checks.
                        if (CyMath.Util.NearZero(wall.Height, 0.0001))
                        {
                            var msg = string.Format(ResourceHelper.GetString("strWallHeightDelete"),
                                                    Environment.NewLine, wall.CenterLine);
                            if (MessageBox.Show(msg, ResourceHelper.GetString("msgAttention"), MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Question) != DialogResult.Yes)
                            {
                                // Do not add to delete list!
                                continue;
                            }
                            if (null == collToDelete)
                            {
                                collToDelete = new BaseObjectCollList();
                            }
                            collToDelete.Add(wall);
                            continue;
                        }
                        // Same rule for length, reached only when the height is not near zero.
                        if (CyMath.Util.NearZero(wall.Length, 0.0001))
                        {
                            var msg = string.Format(ResourceHelper.GetString("strWallLengthDelete"), Environment.NewLine,
                                                    wall.CenterLine);
                            if (MessageBox.Show(msg, ResourceHelper.GetString("msgAttention"), MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Question) != DialogResult.Yes)
                            {
                                // Do not add to delete list!
                                continue;
                            }
                            if (null == collToDelete)
                            {
                                collToDelete = new BaseObjectCollList();
                            }
                            collToDelete.Add(wall);
                            continue;
                        }
                    }

                    // Text without parents
                    var child = obj as BChildText;
                    // A text with no parent is offered for deletion; on No it falls through to the
                    // coordinate check.
                    if (child != null && child.Parent == null)
                    {
                        var msg = string.Format(ResourceHelper.GetString("strTextDelete"),
                                                child.GetTypeName(TypeNameCase.Capital), child.TextProps.Text, Environment.NewLine);
                        if (MessageBox.Show(msg, ResourceHelper.GetString("msgAttention"), MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            if (null == collToDelete)
                            {
                                collToDelete = new BaseObjectCollList();
                            }
                            collToDelete.Add(child);
                            continue;
                        }

                    }

                    // Objects with crazy coordinates.
                    if (null != obj) {
                        var v = obj.Transformation.ExtractTranslate();
                        // Only x and y of the translation are tested: a translation of (1200, 5,
                        // 0) exceeds the 1000 limit, while (999, -999, 5000) does not.
                        if (CyMath.Util.Abs(v.x) > 1000.0 || CyMath.Util.Abs(v.y) > 1000.0)
                        {
                            var msg = string.Format(ResourceHelper.GetString("strObjectDelete"), Environment.NewLine,
                                                    obj.GetToolTipInfoObjectText(), v);
                            if (MessageBox.Show(msg, ResourceHelper.GetString("msgAttention"), MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                if (null == collToDelete)
                                {
                                    collToDelete = new BaseObjectCollList();
                                }
                                collToDelete.Add(obj);
                            }

                        }
                    }
                }
                // Delete them!
                if (null != collToDelete)
                {
                    // Removal happens with undo disabled, so these deletions cannot be undone from
                    // the document's undo history.
                    document.Remove(collToDelete, Document.UndoMode.DisableUndo);
                }
            }
            // Delete all layers in list!
            if (null != collLayersToDelete)
            {
                foreach (BFoil foil in collLayersToDelete)
                {
                    document.Remove(foil, Document.UndoMode.DisableUndo);
                }
            }
        }

        /// <summary>
        /// Moves every wall, floor and ceiling on AEC foils vertically so its origin height matches
        /// its story level, with view updates disabled around the whole run.
        /// </summary>
        private void btnAdjustWalls_Click(object sender, EventArgs e)
        {
            var document = Application.ActiveDocument;
            if (document == null)
            {
                return;
            }
            var locked = false;
            try {
                // locked records whether the call disabled the view managers; only then does the
                // finally block re-enable them, even after an exception.
                locked = document.DisableAllViewMans(ViewManEnableToggleFlags.AnyVisualisation);

                var count = 0;
                foreach (BFoil layer in document.DocumentGroup.BaseObjectList)
                {
                    var aecLayer = layer as BFoilAEC;
                    if (aecLayer != null)
                    {
                        foreach (BaseObject obj in aecLayer.BaseObjectList)
                        {
                            var wall = obj as BaseWall;
                            if (wall != null)
                            {
                                count++;

                                // Old height
                                document.ViewManRemove(wall, false);
                                // Example: a wall origin at z 2.5 on a story at level 3.0 with a
                                // foil level of 0.2 sets the plane to 3.2, so diff.z is 0.7 and
                                // the wall moves up 0.7.
                                double oldHeight = wall.Transformation.Matrix.Origin.z;
                                var diff = new Vector3();

                                // Correct it...
                                aecLayer.WorkingPlane.PlanePoint.z = wall.ParentStory.Level + aecLayer.Props.Level;
                                // The working plane's z is set as a side effect and keeps the last
                                // object's value after the loop.
                                diff.z = aecLayer.WorkingPlane.PlanePoint.z - oldHeight;

                                // The move runs between ViewManRemove and ViewManInsert, so the
                                // object is taken out of the view managers at its old height and
                                // put back at its new one.
                                wall.Move(diff, false);
                                document.ViewManInsert(wall, false);

                            }
                            else
                            {
                                // Floors follow the wall rule but take the level from the floor's
                                // room's story.
                                var floor = obj as BaseFloor;
                                if (floor != null)
                                {
                                    // Old height
                                    document.ViewManRemove(floor, false);
                                    double oldHeight = floor.Transformation.Matrix.Origin.z;
                                    var diff = new Vector3();

                                    // Correct it...
                                    aecLayer.WorkingPlane.PlanePoint.z = floor.Room.Story.Level + aecLayer.Props.Level;
                                    diff.z = aecLayer.WorkingPlane.PlanePoint.z - oldHeight;

                                    floor.Move(diff, false);
                                    document.ViewManInsert(floor, false);
                                }
                                else
                                {
                                    // Ceilings take their story from the foil rather than from the
                                    // object.
                                    var ceiling = obj as BaseCeiling;
                                    if (ceiling != null)
                                    {
                                        // Old height
                                        document.ViewManRemove(ceiling, false);
                                        double oldHeight = ceiling.Transformation.Matrix.Origin.z;
                                        var diff = new Vector3();

                                        // Correct it...
                                        var story = AECManager.GetStoryFromFoil(document, aecLayer);
                                        if (null != story)
                                        {
                                            // The ceiling's top sits at the story top: level 3.0,
                                            // height 2.8 and thickness 0.2 give 5.6, so an origin
                                            // at 5.0 moves up 0.6. Without a story it is removed
                                            // and reinserted unmoved.
                                            double newHeight = story.Level + story.Height - ceiling.Thickness;
                                            diff.z = newHeight - oldHeight;

                                            ceiling.Move(diff, false);
                                        }
                                        document.ViewManInsert(ceiling, false);
                                    }
                                }
                            }
                        }
                    }
                }
                // The count includes only walls; moved floors and ceilings are not counted.
                var msg = string.Format(ResourceHelper.GetString("strWallChanged"), count);
                MessageBox.Show(msg, "Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            } catch (Exception ex) {
                // Only the stack trace is logged, and the user sees a generic error message.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                var msg = string.Format(ResourceHelper.GetString("strWallError"));
                MessageBox.Show(msg, "Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            } finally {
                if (locked) {
                    document.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Selects walls on the active foil shorter than 1.0, strictly: a length of 0.99 is
        /// selected, 1.0 is not. Other foils are not searched.
        /// </summary>
        private void btnSelectShortWalls_Click(object sender, EventArgs e)
        {
            var layer = Application.ActiveFoil as BFoilAEC;
            if (null == layer)
            {
                MessageBox.Show(ResourceHelper.GetString("strNoActiveLayer"), "Test", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Each wall is added with a 0 value to the selection list, and SelectObjects is called
            // only when at least one wall matched.
            var collSelect = new SelectionList();
            foreach (BaseObject obj in layer.BaseObjectList)
            {
                var wall = obj as BaseWall;
                if (wall != null && wall.Length < 1.0)
                {
                    collSelect.Add(new Selection(wall, 0d));
                }
            }
            string msg;
            if (0 == collSelect.Count)
            {
                msg = string.Format(ResourceHelper.GetString("strNoShortWall"));
            }
            else
            {
                layer.Document.SelectObjects(collSelect, true);
                msg = string.Format(ResourceHelper.GetString("strWallsSelected"), collSelect.Count);
            }

            MessageBox.Show(msg, "Test", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestDialog));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageArea = new System.Windows.Forms.TabPage();
			this.txtOutput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblDescription = new System.Windows.Forms.Label();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.tabPageAecDefaults = new System.Windows.Forms.TabPage();
			this.txtSyncOutput = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.lblSyncMaterials = new System.Windows.Forms.Label();
			this.btnSyncMaterials = new System.Windows.Forms.Button();
			this.tabPageMaterials = new System.Windows.Forms.TabPage();
			this.lblDesc = new System.Windows.Forms.Label();
			this.chkAutoCorrect = new System.Windows.Forms.CheckBox();
			this.btnCheckMaterials = new System.Windows.Forms.Button();
			this.txtMaterialCheck = new System.Windows.Forms.TextBox();
			this.tabPageTest = new System.Windows.Forms.TabPage();
			this.btnSelectShortWalls = new System.Windows.Forms.Button();
			this.btnRemoveTrash = new System.Windows.Forms.Button();
			this.btnChangeWalls = new System.Windows.Forms.Button();
			this.btnAdjustWalls = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tabPageArea.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtOutput)).BeginInit();
			this.tabPageAecDefaults.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtSyncOutput)).BeginInit();
			this.tabPageMaterials.SuspendLayout();
			this.tabPageTest.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageArea);
			this.tabControl.Controls.Add(this.tabPageAecDefaults);
			this.tabControl.Controls.Add(this.tabPageMaterials);
			this.tabControl.Controls.Add(this.tabPageTest);
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			// 
			// tabPageArea
			// 
			this.tabPageArea.Controls.Add(this.txtOutput);
			this.tabPageArea.Controls.Add(this.lblDescription);
			this.tabPageArea.Controls.Add(this.btnRefresh);
			resources.ApplyResources(this.tabPageArea, "tabPageArea");
			this.tabPageArea.Name = "tabPageArea";
			this.tabPageArea.UseVisualStyleBackColor = true;
			// 
			// txtOutput
			// 
			resources.ApplyResources(this.txtOutput, "txtOutput");
			this.txtOutput.Name = "txtOutput";
			this.txtOutput.ReadOnly = true;
			this.txtOutput.Scrollbars = System.Windows.Forms.ScrollBars.Both;
			this.txtOutput.WordWrap = false;
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.Name = "lblDescription";
			// 
			// btnRefresh
			// 
			resources.ApplyResources(this.btnRefresh, "btnRefresh");
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// tabPageAecDefaults
			// 
			this.tabPageAecDefaults.Controls.Add(this.txtSyncOutput);
			this.tabPageAecDefaults.Controls.Add(this.lblSyncMaterials);
			this.tabPageAecDefaults.Controls.Add(this.btnSyncMaterials);
			resources.ApplyResources(this.tabPageAecDefaults, "tabPageAecDefaults");
			this.tabPageAecDefaults.Name = "tabPageAecDefaults";
			this.tabPageAecDefaults.UseVisualStyleBackColor = true;
			// 
			// txtSyncOutput
			// 
			resources.ApplyResources(this.txtSyncOutput, "txtSyncOutput");
			this.txtSyncOutput.Name = "txtSyncOutput";
			this.txtSyncOutput.ReadOnly = true;
			this.txtSyncOutput.Scrollbars = System.Windows.Forms.ScrollBars.Both;
			// 
			// lblSyncMaterials
			// 
			resources.ApplyResources(this.lblSyncMaterials, "lblSyncMaterials");
			this.lblSyncMaterials.Name = "lblSyncMaterials";
			// 
			// btnSyncMaterials
			// 
			resources.ApplyResources(this.btnSyncMaterials, "btnSyncMaterials");
			this.btnSyncMaterials.Name = "btnSyncMaterials";
			this.btnSyncMaterials.Click += new System.EventHandler(this.btnSyncMaterials_Click);
			// 
			// tabPageMaterials
			// 
			this.tabPageMaterials.Controls.Add(this.lblDesc);
			this.tabPageMaterials.Controls.Add(this.chkAutoCorrect);
			this.tabPageMaterials.Controls.Add(this.btnCheckMaterials);
			this.tabPageMaterials.Controls.Add(this.txtMaterialCheck);
			resources.ApplyResources(this.tabPageMaterials, "tabPageMaterials");
			this.tabPageMaterials.Name = "tabPageMaterials";
			this.tabPageMaterials.UseVisualStyleBackColor = true;
			// 
			// lblDesc
			// 
			resources.ApplyResources(this.lblDesc, "lblDesc");
			this.lblDesc.Name = "lblDesc";
			// 
			// chkAutoCorrect
			// 
			resources.ApplyResources(this.chkAutoCorrect, "chkAutoCorrect");
			this.chkAutoCorrect.Name = "chkAutoCorrect";
			this.chkAutoCorrect.UseVisualStyleBackColor = true;
			// 
			// btnCheckMaterials
			// 
			resources.ApplyResources(this.btnCheckMaterials, "btnCheckMaterials");
			this.btnCheckMaterials.Name = "btnCheckMaterials";
			this.btnCheckMaterials.UseVisualStyleBackColor = true;
			this.btnCheckMaterials.Click += new System.EventHandler(this.btnCheckMaterials_Click);
			// 
			// txtMaterialCheck
			// 
			resources.ApplyResources(this.txtMaterialCheck, "txtMaterialCheck");
			this.txtMaterialCheck.Name = "txtMaterialCheck";
			this.txtMaterialCheck.ReadOnly = true;
			// 
			// tabPageTest
			// 
			this.tabPageTest.Controls.Add(this.btnSelectShortWalls);
			this.tabPageTest.Controls.Add(this.btnRemoveTrash);
			this.tabPageTest.Controls.Add(this.btnChangeWalls);
			this.tabPageTest.Controls.Add(this.btnAdjustWalls);
			resources.ApplyResources(this.tabPageTest, "tabPageTest");
			this.tabPageTest.Name = "tabPageTest";
			this.tabPageTest.UseVisualStyleBackColor = true;
			// 
			// btnSelectShortWalls
			// 
			resources.ApplyResources(this.btnSelectShortWalls, "btnSelectShortWalls");
			this.btnSelectShortWalls.Name = "btnSelectShortWalls";
			this.btnSelectShortWalls.UseVisualStyleBackColor = true;
			this.btnSelectShortWalls.Click += new System.EventHandler(this.btnSelectShortWalls_Click);
			// 
			// btnRemoveTrash
			// 
			resources.ApplyResources(this.btnRemoveTrash, "btnRemoveTrash");
			this.btnRemoveTrash.Name = "btnRemoveTrash";
			this.btnRemoveTrash.UseVisualStyleBackColor = true;
			this.btnRemoveTrash.Click += new System.EventHandler(this.btnRemoveTrash_Click);
			// 
			// btnChangeWalls
			// 
			resources.ApplyResources(this.btnChangeWalls, "btnChangeWalls");
			this.btnChangeWalls.Name = "btnChangeWalls";
			this.btnChangeWalls.UseVisualStyleBackColor = true;
			this.btnChangeWalls.Click += new System.EventHandler(this.btnChangeWalls_Click);
			// 
			// btnAdjustWalls
			// 
			resources.ApplyResources(this.btnAdjustWalls, "btnAdjustWalls");
			this.btnAdjustWalls.Name = "btnAdjustWalls";
			this.btnAdjustWalls.UseVisualStyleBackColor = true;
			this.btnAdjustWalls.Click += new System.EventHandler(this.btnAdjustWalls_Click);
			// 
			// TestDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.Name = "TestDialog";
			this.Controls.SetChildIndex(this.tabControl, 0);
			this.tabControl.ResumeLayout(false);
			this.tabPageArea.ResumeLayout(false);
			this.tabPageArea.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtOutput)).EndInit();
			this.tabPageAecDefaults.ResumeLayout(false);
			this.tabPageAecDefaults.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtSyncOutput)).EndInit();
			this.tabPageMaterials.ResumeLayout(false);
			this.tabPageMaterials.PerformLayout();
			this.tabPageTest.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
