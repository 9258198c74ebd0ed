/*
 * Imports Cygniture project files into the active document: Load reads the project, builds walls
 * on a story chosen by GetStoryInNewTab, places windows and doors on each wall, then inserts
 * furniture meshes, and finally re-runs wall and opening intersection through ResolveOpenings.
 * Catalog files are searched under the current catalog path, the file's stored absolute path and
 * the old catalog path, which Load keeps in a field, so GetAbsolutePath depends on Load having set
 * it. The progress dialog field is likewise created by Load and used by AddFurnitures, so the
 * private helpers expect to run inside a Load call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Text;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Public;
using CygnitureCore;
using CygnitureCore.Geo;
using CygnitureCore.Project;
using CygnitureCore.SceneObjects;
using Application = Brivelin.CyCore.Application;
using ResourceHelper = Brivelin.PlugIns.CygnitureImport.ResourceHelper;

namespace CygnitureLoading
{
	/// <summary>
	///   Plugin That Read Cygniture3D Files
	/// </summary>
	internal class CygnitureLoader : ILoader
	{
		#region Members

		private readonly FileTypeDescriptionList m_FileTypes;
		/// <summary>
		/// Set by each Load call; GetAbsolutePath uses it as the last fallback root for catalog
		/// files.
		/// </summary>
		private string m_OldCatalogPath;
		/// <summary>
		/// Created per Load and closed in its finally block; AddFurnitures writes to it, so it must
		/// exist before that helper runs.
		/// </summary>
		private CyProgressDialog m_ProgressBar;

		#endregion

		#region Construction

		/// <summary>
		///   Initializes a new instance of the <see cref="T:CygnitureLoader" /> class.
		/// </summary>
		public CygnitureLoader()
		{
			// Capacity two matches the two descriptions added below; the project extension comes
			// from the CygnitureCore resources, while the second extension is fixed.
			m_FileTypes = new FileTypeDescriptionList (2);
			m_FileTypes.Add (new FileTypeDescription (ResourceHelper.GetString ("strPlnFileDescription"), CygnitureCore.ResourceHelper.GetString ("strProjectExtensionWithDot")));
			m_FileTypes.Add (new FileTypeDescription (ResourceHelper.GetString ("strPloFileDescription"), ".dpo"));
		}

		#endregion

		#region ILoader Members

		public string Name
		{
			get { return "CygnitureLoader"; }
		}

		public FileTypeDescriptionList SupportedFileTypes
		{
			get { return m_FileTypes; }
		}

		/// <summary>
		/// Failures after the progress dialog appears are logged, not rethrown; clipping and view
		/// managers are restored on both the success and error paths, and the dialog is closed in
		/// every case.
		/// </summary>
		public void Load (string file, Document document, string oldCatalogPath)
		{
			// Read The Cygniture File
			var cygnitureProject = new ProjectData();
			cygnitureProject.LoadData (file);

			// Check If The Cygniture File Contain Walls Or Not
			if (cygnitureProject.PlanData == null)
			{
				// Without plan data nothing is created and no progress dialog is shown; the
				// program name is formatted into the not-found text.
				String message = String.Format (ResourceHelper.GetString ("strNoCygnitureFile"), ResourceHelper.GetString ("strCygnitureName"));
				MessageBox.Show (message);
				return;
			}

			m_ProgressBar = new CyProgressDialog ();
			m_ProgressBar.ShowBothBars = false;

			m_OldCatalogPath = oldCatalogPath;
			// Returns the earlier enabled state, so view managers are re-enabled at the end only
			// if they were enabled before.
			bool viewManEnabledState = document.DisableAllViewMans (ViewManEnableToggleFlags.Hatch);

			// Get New Building And New Story
			BStory newStory = GetStoryInNewTab (0);

			// The overall maximum is the project count less two; the bar advances once per created
			// wall and once per furniture object whose file was found.
			m_ProgressBar.OverallMaximum = cygnitureProject.Count - 2;

			m_ProgressBar.Show (Application.ActiveView as Form);
			try
			{
				m_ProgressBar.Text = string.Format (ResourceHelper.GetString ("strImporting"), Path.GetFileName (file));
				m_ProgressBar.OverallText = ResourceHelper.GetString ("strLoadWalls");

				// Load Walls From Project
				var walls = new List<SceneWall>();
				List<string> wallData = cygnitureProject.WallData;
				var wallPolyList = new Poly3List();
				// Outer polygons are kept in the same order as the walls so that the room
				// polygon's wall list below lines up with walls index by index.
				if (wallData != null && wallData.Count > 0)
				{
					for (int i = 0; i < wallData.Count; i++)
					{
						var wall = new SceneWall (wallData[i]);
						walls.Add (wall);
						wallPolyList.Add (wall.OuterPoly);
					}
				}

				if (walls.Count > 0)
				{
					// The story is raised to the first wall's height when lower, never lowered.
					if (newStory.Height < walls[0].Size.z)
					{
						newStory.Height = walls[0].Size.z;
					}

					RoomPolygon roomPoly = null;
					// The first wall decides for all walls: if it has no polygon of its own, a
					// room polygon is computed from every outer polygon with the first wall's
					// depth.
					if (walls[0].WallPoly == null)
					{
						roomPoly = new RoomPolygon (wallPolyList, walls[0].Depth);
					}

					//copy wall and put it on story!
					for (int elementIndex = 0; elementIndex < walls.Count; elementIndex++)
					{
						// Each wall takes its polygon by index from the room polygon when one was
						// built, otherwise its own.
						WallPoly calculatedPoly = (roomPoly != null) ? roomPoly.Walls[elementIndex] : walls[elementIndex].WallPoly;
						
						#region Create Wall On Story

						// Get Walls Properties
						var props = Application.BaseProps.FindBasePropertiesList (typeof (BaseWall),0);
						var baseWallProps = props.GetTypedObject (typeof (BaseWallProperties)) as BaseWallProperties;
						var baseLayoutProps = new BaseLayoutProperties (typeof (BaseWall), 0, true);
						// Layer zero gets the imported thickness so the created wall matches the
						// source depth.
						baseLayoutProps.Layers[0].Width = walls[elementIndex].Depth;

						// If Not Exist Create New One From Default
						if (baseWallProps == null)
						{
							// Fallback when the shared list holds no wall properties: a fresh set
							// filled from dialog defaults, which is not added to that list.
							baseWallProps = new BaseWallProperties (typeof (BaseWall),0, true);
							baseWallProps.ReadDefaults (new CyDialogDefaultsEventArgs (baseWallProps, false));
						}

						var wallPropsList = new List<BaseProperties>();

						// force height
						baseWallProps.Height = walls[elementIndex].RealSize.z;

						// The list carries the wall properties, with height forced from RealSize,
						// and the layout carrying the imported depth.
						wallPropsList.Add (baseWallProps);
						wallPropsList.Add (baseLayoutProps);

						// Create Wall
						Line3 centerLine = calculatedPoly.GetCenterLine ();
						var tempWallPolyWall = new BaseWall (document, newStory, centerLine.p1, centerLine.p2, 0.0, 0.0, wallPropsList);
						newStory.CurrentFoil.AddBaseObject (tempWallPolyWall);

						// Material entry 0 goes to wall side index 2 and entry 1 to side index 0,
						// as chosen by the flag in SetWallMaterials.
						SetWallMaterials (tempWallPolyWall, walls[elementIndex].MaterialPaths[0], walls[elementIndex].TexturePaths[0], true);
						SetWallMaterials (tempWallPolyWall, walls[elementIndex].MaterialPaths[1], walls[elementIndex].TexturePaths[1], false);


						foreach (SceneWindow tempOpening in walls[elementIndex].Windows)
						{
							// Any opening that is not a window is created as a door.
							if (tempOpening.OpeningType == OpeningType.Window)
							{
								AddWindow (tempOpening, tempWallPolyWall, oldCatalogPath);
							}
							else
							{
								AddDoor (tempOpening, tempWallPolyWall);
							}
						}

						#endregion

						m_ProgressBar.OverallValue++;
						m_ProgressBar.BringToFront ();
					}
				}
				{
					// Height Of Furnitures Above The Floor
					double previousFloorHeight = 0.08;
					Application.BaseProps.FindBaseProperties (typeof (BaseFloor),0);

					// Load Furnitures Objects
					AddFurnitures (cygnitureProject, previousFloorHeight);

					#region Finish Import: Resolve Openings, Enable And Update Clipping

					// Finish Action
					m_ProgressBar.OverallText = ResourceHelper.GetString ("strFinishImport");
					//move openings
					ResolveOpenings (document);

					// Clipping is enabled and then updated for the whole document only after
					// walls, openings and furniture are in place.
					AECManager.EnableClipping ();
					AECManager.UpdateClipping (document);

					if (viewManEnabledState)
					{
						document.EnableAllViewMans (true);
					}

					#endregion

				}
			}
			catch (Exception e)
			{
				// Only the message is logged; the import stops at the failing element and nothing
				// created so far is removed here.
				Logging.Log (this, e.Message);
				AECManager.EnableClipping ();
				if (viewManEnabledState)
				{
					document.EnableAllViewMans (true);
				}
			}
			finally
			{
				// Runs on success and after a logged error alike, so the dialog is closed either
				// way.
				m_ProgressBar.Close ();
			}
		}

		#endregion

		/// <summary>
		/// Nothing happens when the first material path and first texture path are both empty. The
		/// material is built once from the path arrays and catalog path, then copied for each
		/// segment of the chosen side whose material ID is valid and has an existing material;
		/// missing properties or an out-of-range ID ends the method at that segment.
		/// </summary>
		private void SetWallMaterials (BaseWall tempWallPolyWall, string[] materialPath, string[] texturePath, bool direction)
		{
			// Example: the first call passes true, so vwInd is 2; the second passes false, giving
			// 0.
			int vwInd = (direction) ? 0 + 2 : 0 + 0;
			if ((materialPath[0] != String.Empty) || (texturePath[0] != String.Empty))
			{
				IMaterial mat = RoomCreator.SetSingleMaterial(materialPath, texturePath, String.Empty, GlobalConfig.CatalogPath);
				WallSide wallSide = tempWallPolyWall.WallSides[vwInd];

				foreach (WallSegment segment in wallSide.Segments)
				{
					BaseWallProperties wallProps = tempWallPolyWall.Props;
					if ((wallProps == null) || (segment.MatID < 0 || segment.MatID >= wallProps.Materials.Count))
					{
						return;
					}
					var matDef = wallProps.Materials[segment.MatID];
					int useMaterial = matDef.VisuMaterialIndex;
					// A non-negative VisuMaterialIndex points into the wall's visualization
					// materials; otherwise the definition's own material is checked.
					IMaterial existingMat = (useMaterial >= 0) ? tempWallPolyWall.VisualizationMaterials[useMaterial] : matDef.VisuMaterial;
					if (existingMat != null)
					{
						tempWallPolyWall.VisualizationMaterials[vwInd].CopyFrom(mat, true);
					}
				}
			}
		}

		/// <summary>
		/// Entry 0 of the fitment array is always skipped, so a project with a single entry adds no
		/// furniture. Each other entry is read relative to the catalog path, resolved to a mesh
		/// file, scaled to its real size, rotated about Z, placed, lifted by previousFloorHeight,
		/// inserted into the active foil, and then given its changed materials and textures.
		/// </summary>
		private void AddFurnitures (ProjectData furnitures, double previousFloorHeight)
		{
			m_ProgressBar.OverallText = ResourceHelper.GetString ("strLoadObjects");

			// Load Furnitures Objects
			if (furnitures.FitmentDataArray.Count > 1)
			{
				for (int i = 0; i < furnitures.FitmentDataArray.Count; i++)
				{
					if (i != 0)
					{
						var sceneFitment = new SceneFitment();
						sceneFitment.RootPath = GlobalConfig.CatalogPath;
						// RootPath is set before ReadData so the entry is read against the current
						// catalog.
						sceneFitment.ReadData (furnitures.FitmentDataArray[i]);

						// Entries whose file is found in none of the three locations are skipped
						// without advancing the progress bar.
						string objectFile = GetAbsolutePath(sceneFitment);

						if (objectFile != String.Empty)
						{
							// Create Temp BMeshObject
							var tempMesh = new BMeshObject (Application.ActiveDocument, objectFile);
							ISceneNode visu = tempMesh.GetVisualizationObject ();

							// Scale Calculation
							var oldSize = new Vector3 (visu.WorldTransform.Matrix[0, 0], visu.WorldTransform.Matrix[1, 1], visu.WorldTransform.Matrix[2, 2]);
							// oldSize is the diagonal of the mesh's world matrix.
							var pos = new Vector3(); var scale = new Vector3(); var q = new Vector3(); var sh = new Vector3();
							Matrix4.Decompose (tempMesh.Transformation.Matrix, pos, scale, q, sh);

							Vector3 extents = tempMesh.GetVisualizationObject().GetWorldExtends();
							// pos is overwritten with per-axis scale factors: old size times real
							// size over current extent, keeping the old size when an extent is
							// near zero. Example: diagonal 1, real width 2.0 and extent 0.5 give 1
							// × 2.0 / 0.5 = 4.
							pos.x = Util.NearZero (extents.x) ? oldSize.x : (oldSize.x * sceneFitment.RealSize.x) / extents.x;
							pos.y = Util.NearZero (extents.y) ? oldSize.y : (oldSize.y * sceneFitment.RealSize.y) / extents.y;
							pos.z = Util.NearZero (extents.z) ? oldSize.z : (oldSize.z * sceneFitment.RealSize.z) / extents.z;

							// Transform Object
							tempMesh.Transformation.Reset ();
							// The transform is rebuilt in this order: scale, rotation about the
							// origin's Z axis, move to the fitment position, then the floor
							// offset; the visualization node is reset to that result.
							tempMesh.Transformation.Scale (pos);
							tempMesh.Transformation.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(sceneFitment.Rotation));
							tempMesh.Transformation.Move (sceneFitment.GetPosition ());
							tempMesh.Transformation.Move(new Vector3(0, 0, previousFloorHeight));
							visu.TransformControl.Reset ();
							visu.TransformControl.SetTransform (tempMesh.Transformation);

							#region Set Object Properties

							// Set Properties Of Object
							tempMesh.Props.Width = sceneFitment.RealSize.x;
							tempMesh.Props.Depth = sceneFitment.RealSize.y;
							tempMesh.Props.Height = sceneFitment.RealSize.z;

							// Add Object To Document
							Application.ActiveDocument.Insert (tempMesh, Application.ActiveFoil);

							if (sceneFitment.ChangedMaterials.Count > 0)
							{
								foreach (var tempMaterial in sceneFitment.ChangedMaterials)
								{
									// Each Sub entry is a child index, followed from the
									// visualization root down to the node that takes the material.
									ISceneNode tempSceneNode = visu;
									for (int j = 0; j < tempMaterial.Sub.Count; j++)
									{
										tempSceneNode = tempSceneNode.GetChild (tempMaterial.Sub[j]);
									}
									// The catalog-relative path is tried first, then the stored
									// full path; a material found in neither is skipped.
									string matFile = Path.Combine(GlobalConfig.CatalogPath, tempMaterial.RelativePath);
									if ( ! File.Exists (matFile))
									{
										matFile =  tempMaterial.FullPath;
										if ( ! File.Exists (matFile))
										{
											continue;			
										}
									}
									tempSceneNode.Material = SceneManager.LoadMaterial (matFile);
								}
							}
							if (sceneFitment.ChangedTextures.Count > 0)
							{
								foreach (var tempTexture in sceneFitment.ChangedTextures)
								{
									// A failure for one texture is swallowed, so the remaining
									// textures and objects still load.
									try
									{
										ISceneNode tempSceneNode2 = visu;
										// A Sub list holding only -1 means the root node;
										// otherwise negative entries are passed over while walking
										// down.
										if ( (tempTexture.Sub.Count != 1) || (tempTexture.Sub[0] != -1))
										{
											for (int k = 0; k < tempTexture.Sub.Count; k++)
											{
												if (tempTexture.Sub[k] > -1)
												{
													tempSceneNode2 = tempSceneNode2.GetChild (tempTexture.Sub[k]);
												}
											}
										}

										string texFile = Path.Combine(GlobalConfig.CatalogPath, tempTexture.RelativePath);
										if ( ! File.Exists (texFile))
										{
											texFile =  tempTexture.FullPath;
											if ( ! File.Exists (texFile))
											{
												continue;			
											}
										}
										// A texture is applied only to a node without a material;
										// a group with a single child passes it on to that child,
										// which gets a new base material carrying the texture.
										if (tempSceneNode2.Material == null)
										{
											// There Are Conflicts For The Groups
											if ( (tempSceneNode2 is IGroupNode) && (tempSceneNode2.ChildCount == 1))
											{
												tempSceneNode2 = tempSceneNode2.GetChild (0);
											}
											tempSceneNode2.Material = SceneManager.CreateBaseMaterial ();
											tempSceneNode2.Material.BaseTexture = SceneManager.LoadTexture (texFile);
										}
									}
									catch
									{
									}
								}
							}
							#endregion

							m_ProgressBar.OverallValue++;
							m_ProgressBar.BringToFront ();
						}
					}
				}
			}
		}

		/// <summary>
		/// The window properties taken from the shared list are resized for each opening, and
		/// created and added to that list if missing. The window is created only when
		/// GetAbsolutePath finds its file.
		/// </summary>
		private void AddWindow (SceneWindow desWindow, BaseWall polyWall, string oldCatalogPath)
		{
			// Create Each Window For Wall
			BasePropertiesCollList props = Application.BaseProps.FindBasePropertiesList (typeof (BaseWindow),0);

			// Search Window Properties In Properties List
			var windowProps = props.GetTypedObject (typeof (BaseWindowProperties)) as BaseWindowProperties;

			// If Not Exist Create New One From Default
			if (windowProps == null)
			{
				windowProps = new BaseWindowProperties();
				props.Add (windowProps);
			}

			// Set Properties Of Window
			windowProps.Width = desWindow.RealSize.x;
			windowProps.Height = desWindow.RealSize.z;
			windowProps.ParapetHeight = desWindow.VerticalPosition;

			var filepath = GetAbsolutePath (desWindow);

			if (filepath != String.Empty)
			{
				windowProps.ObjectFile = filepath;

				// Create Transformation Of Window
				var t3D = new Transform3D();
				// The window is turned about Z by 90 degrees minus the direction angle of wall
				// side 3, then moved to its stored position.
				t3D.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(90) - polyWall.WallSides[3].Direction.Angle);
				t3D.MoveTo(desWindow.GetPosition());

				// Create Window Object
				var windowObject = new BaseWindow (polyWall.Document, polyWall, t3D, new Vector3(), props, false);
				// The reference normal is copied from the wall's outside face.
				windowObject.RefNormal.CopyValuesFrom (polyWall.WallSides[WallSideType.Outside].GetNormal ());
				polyWall.AddChildElement (windowObject, false);
				TextProperties txtProp = new TextProperties(typeof(Brivelin.CyAEC.Elements.Openings.BSillText), 0);
				txtProp.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(txtProp, false));

				var winRepProps = windowObject.WindowRepresentationProps;
				// A sill label is created only when the window's representation asks for one.
				if (winRepProps != null && winRepProps.ShowSillText)
				{
					new Brivelin.CyAEC.Elements.Openings.BSillText(polyWall.Document, windowObject, Application.ActiveViewMap.View, txtProp);
				}
				// Add Window To Document
				polyWall.Document.Insert (windowObject, polyWall.Foil, Document.UndoMode.AddedElementToFather);
			}
		}

		//Resolve the openings
		private static void ResolveOpenings (Document doc)
		{
			// Documents without an environment are left unchanged.
			BEnvironment env = AECManager.GetEnvironment(doc);
			if (env == null)
			{
				return;
			}

			foreach (var building in env.Buildings)
			{
				foreach (var story in building.Stories)
				{
					var allWalls = env.GetObjects (ObjectSearchScope.CurrentBuildingSingle, story, typeof (BaseWall));
					BaseObjectCollList IntersectedWallSet = new BaseObjectCollList();

					//quick: this will position the walls at the beginning, but it may be still wrong at the ends, when there's still
					//enough room for a sub wall
					foreach(BaseWall wall in allWalls)
					{
						// All walls of a story share one intersection set with tolerance 0.01,
						// which is then passed to AddNewWall and to the opening intersection of
						// every foil, so these steps run in this order.
						WallIntersector.AddOneWall (wall, wall.Foil, IntersectionMode.ToMasterCenterLine, false, true, IntersectedWallSet, 0.01);
					}

					//overwrite the current Intersected wall set.
					foreach (BaseWall wall in allWalls)
					{
						story.AddNewWall (wall, IntersectedWallSet);
					}

					//calculate all the openings
					foreach (BFoil foil in story.Foils.BaseObjectList)
					{
						WallLayoutIntersector.IntersectAll (foil, IntersectedWallSet);
					}

					foreach (BaseWall wall in allWalls)
					{
						//fix the missing windows issue! When the openings get intersected, the sub walls are also requested
						//for intersection. 
						wall.UpdateInnerSegmentData();
					}

					//update ceiling because here the rooms are not actually new walls!!
					story.UpdateCeiling();
				}
			}
		}

		/// <summary>
		/// Unlike windows, the door file is looked up as the stored absolute URL first and then
		/// under the current catalog only; the old catalog path is not tried, and the door is
		/// skipped when neither file exists. The door is added to the wall's foil directly rather
		/// than inserted with an undo mode.
		/// </summary>
		private static void AddDoor (SceneWindow desWindow, BaseWall polyWall)
		{
			BasePropertiesCollList props = Application.BaseProps.FindBasePropertiesList (typeof (BaseDoor),0);

			// Search Door Properties In Properties List
			var doorProps = props.GetTypedObject (typeof (BaseDoorProperties)) as BaseDoorProperties;

			// If Not Exist Create New One From Default
			if (doorProps == null)
			{
				doorProps = new BaseDoorProperties();
				props.Add (doorProps);
			}
			doorProps.Width = desWindow.RealSize.x;
			doorProps.Height = desWindow.RealSize.z;
			doorProps.ParapetHeight = desWindow.VerticalPosition;

			string filepath = desWindow.Url;
			
			if (!File.Exists(filepath))
			{
				filepath = Path.Combine (GlobalConfig.CatalogPath, desWindow.RelativeUrl);				
			}
			if ( ! File.Exists (filepath))
			{
				return;			
			}
			doorProps.ObjectFile = filepath;

			// Create Transformation Of Door
			var t3D = new Transform3D();
			t3D.Rotate(Vector3.zeroVector, Vector3.unitZ, Util.DegreesToRadians(90) - polyWall.WallSides[3].Direction.Angle);
			t3D.MoveTo(desWindow.GetPosition());

			// Create Door Object
			var doorObject = new BaseDoor (polyWall.Document, polyWall, t3D, new Vector3(), props, false);
			doorObject.RefNormal.CopyValuesFrom (polyWall.WallSides[WallSideType.Outside].GetNormal ());
			polyWall.AddChildElement (doorObject, false);

			// Add Door To Foil
			polyWall.Foil.AddBaseObject(doorObject);
		}

		/// <summary>
		/// Lookup order is current catalog plus relative URL, then stored absolute URL, then old
		/// catalog plus relative URL; an empty string means none exists, and callers skip the
		/// object.
		/// </summary>
		private string GetAbsolutePath (SceneObject desDoorWindowObject)
		{
			// Find Path Of Object File
			string filePath = Path.Combine(GlobalConfig.CatalogPath, desDoorWindowObject.RelativeUrl);
			if ( ! File.Exists (filePath))
			{
				filePath =  desDoorWindowObject.Url;
				if ( ! File.Exists (filePath))
				{
					filePath = Path.Combine(m_OldCatalogPath, desDoorWindowObject.RelativeUrl);
					if ( ! File.Exists (filePath))
					{
						return string.Empty;
					}
				}
			}
			return filePath;
		}

		/// <summary>
		/// With rule 0 the first building is reused only in this exact state: one story, four
		/// objects in its foil, and one empty BFoilAEC on that story; any other state adds a new
		/// building to the environment. The building's first story is returned, or a new story with
		/// a plan-view foil at height 0 is created. Only a positive rule inserts the building into
		/// the document, and Load passes 0.
		/// </summary>
		private static BStory GetStoryInNewTab (int transactionRule)
		{
			// Get Document, Environment And Building
			Document tempDoc = Application.ActiveDocument;
			BEnvironment env = AECManager.GetEnvironment (Application.ActiveDocument);

			BBuilding building;
			if (transactionRule == 0 && env.Buildings[0].Stories.Count == 1 && env.Buildings[0].Foil.BaseObjectList.Count == 4
				&& env.Buildings[0].Stories[0].Foils.BaseObjectList.Count == 1 && env.Buildings[0].Stories[0].Foils.BaseObjectList[0] is BFoilAEC &&
				((BFoilAEC) env.Buildings[0].Stories[0].Foils.BaseObjectList[0]).BaseObjectList.Count == 0)
			{
				building = env.Buildings[0];
			}
			else
			{
				building = new BBuilding (tempDoc, env);
				env.AddBuilding (building);
			}

			BStory story;
			if (building.Stories.Count > 0)
			{
				story = building.Stories[0];
			}
			else
			{
				// Create New Story
				story = new BStory (tempDoc, building, new StoryProperties(), 0.0, false);
				building.AddStory (story);

				// Create New Floor
				var workPlane = new WorkingPlane ("");
				workPlane.PlanePoint.z = 0;
				var foil = new BFoilAEC (tempDoc, story, Brivelin.CyAEC.ResourceHelper.GetString ("strFoilPlanView"), workPlane);
				story.AddFoil (foil);
			}

			// If New Story Insert Building In Active Document
			if (transactionRule > 0)
			{
				tempDoc.Insert (building, env.Foil, Document.UndoMode.AddedElement, false, false);
			}

			return story;
		}


	}
}
