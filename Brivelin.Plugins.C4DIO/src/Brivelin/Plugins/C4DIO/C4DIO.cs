using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

using Brivelin.CyMath;

using Brivelin.CyCore;
using Brivelin.CyCore.Licensing;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Graphics3D;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;

using Brivelin.CyPlugIn;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Win32;

using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.Plugins.C4DIO
{
	/// <summary>
	/// Implementation of custom plugin to provide imports and exports for Cinema 4D file format.
	/// </summary>
	public class C4DIO : IPlugIn, ILicenseComponent
	{
#region Plugin Variables

		private const string LicenseAppId = "CACAD|C4DExport";
		private const int TrialDays = 5;

		private readonly string myDescription;
		private readonly string myAuthor;
		private readonly string myVersion;
		private readonly string myPlugInName;

#endregion // Plugin Variables

		public C4DIO()
		{
			this.myPlugInName = ResourceHelper.GetString("strPlugInName");
			this.myDescription = ResourceHelper.GetString("strPlugInDescription");
			this.myAuthor = ResourceHelper.GetString("strPluginAuthor");
			this.myVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

#region IPlugIn Members

		public void Initialize(IPlugInHost plugInHost)
		{
			// First check that the host application is the correct one...
			if(!Brivelin.CyCore.Application.AppGuid.Equals(new Guid("{FD8E15E6-3CA1-4ACF-AE4C-49DEEC11E542}")))
			{ // If someone tries to load the library in the wrong app
				throw new InvalidHostAppException();
			}

			// Create a menu entry
			PlugInMenuEntry menuEntry = new PlugInMenuEntry(this, ResourceHelper.GetString("strMenuTitle"),
				MenuCategories.Output, SubMenuCategories.IOExport, new MenuEntryEventHandler(OnExecute));
			// The menu entry is only active when a document is open, which OnExecute relies on via
			// hostView.Document.
			menuEntry.Activate = MenuEntryActivation.WithDocument;

			// Add our plugin menu entry to the plugin host
			plugInHost.MenuAddEntry(menuEntry);

			// Add the plugin io objects to the list
			IOManager.IORegistry[CyFileType.Generic].Writers.Add(new Cinema4DWriter());
		}

#endregion // IPlugIn Members

#region IDisposable Members

		// Plugin does not need any additional disposal code, just placeholder to comply
		// with interfaces.
		public void Dispose()
		{
		}

#endregion IDisposable Members

#region IInfo Members

		public string Description
		{
			get { return this.myDescription; }
		}

		public string Author
		{
			get { return this.myAuthor; }
		}

		public string Name
		{
			get { return this.myPlugInName; }
		}

		public string Version
		{
			get { return this.myVersion; }
		}

#endregion IInfo Members

#region ILicenseComponent Members

		public string ApplicationID
		{
			get { return C4DIO.LicenseAppId; }
		}

		public bool IsLicensed
		{
			// Always reports licensed, whatever the trial state.
			get { return true; }
		}

		public int TrialDaysLeft
		{
			get
			{
				// Access is initialised with the same id and trial length before every query.
				SevLockApi.InitializeAccess(C4DIO.LicenseAppId, C4DIO.TrialDays);
				// Goes negative once more days than the trial length have been used.
				return (C4DIO.TrialDays - SevLockApi.DaysUsed());
			}
		}

		public bool TrialExpired
		{
			get
			{
				SevLockApi.InitializeAccess(C4DIO.LicenseAppId, C4DIO.TrialDays);
				return SevLockApi.TrialExpired(C4DIO.TrialDays);
			}
		}

		public int ReadLicenseFile(string path)
		{
			// A missing key file returns 9 without touching the licence store.
			if(!File.Exists(path))
			{
				return 9;
			}
			SevLockApi.InitializeAccess(C4DIO.LicenseAppId, C4DIO.TrialDays);
			int licenseResult = SevLockApi.ReadKeyFile(path, 0);
			return licenseResult;
		}

#endregion


		#region Private Methods

		/// <summary>
		/// Called when the export menu entry has been activated.
		/// </summary>
		/// <param name="hostView">The view the command was executed in.</param>
		/// <param name="command">The command. Corresponds to the command passed to the menu entry in initialize.</param>
		private void OnExecute(IView hostView, string command)
		{
			// Make sure we can cast the view map
			ViewMap3D viewMap = hostView.ViewMap as ViewMap3D;
			if(viewMap == null)
			{
				return;
			}
			
			// Check for selection
			bool hasSelection = false;
			// Internal nodes do not count, so the options dialog knows whether a user selection
			// exists.
			foreach(ISceneNode node in viewMap.SceneGraph.Objects)
			{
				if(!node.IsInternal && node.Selected)
				{
					hasSelection = true;
					break;
				}
			}

			// Find a writer for this file type
			IWriter writer = IOManager.IORegistry[CyFileType.Generic].FindWriterByExtension("x.c4d");
			// Only scene-node writers can take the node list and group built below.
			if(writer == null || !(writer is ISceneNodeWriter))
			{
				return;
			}

			// Display a filename dialog
			CySaveFileDialog saveDialog = new CySaveFileDialog(CyFileType.Generic, writer);
			if(saveDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// Display the options dialog
			C4DIOOptions options = new C4DIOOptions();
			// Stored options are loaded before the per-export fields are set, so these assignments
			// are not overwritten.
			options.ReadDefaults(new CyDialogDefaultsEventArgs(options, false));
			options.FileName = saveDialog.ChosenFile;
			options.For3DView = true;
			options.Description = (FileTypeDescription)writer.SupportedFileTypes[0];
			options.Writer = writer;
			options.HasSelection = hasSelection;
			if(options.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// Do export
			try
			{
				// Convert
				SceneNodeList sceneNodes = new SceneNodeList();
				IGroupNode docGroup = null;
				IGroupNode docFoilNoFoil = null;
				IGroupNode docFoilCameras = null;
				Dictionary<BFoil, IGroupNode> docFoilsToGroup = null;
				try
				{
					// Convert foils if needed
					if(options.UseFoils)
					{
						// Create the parents
						docGroup = SceneManager.CreateGroupNode();
						docGroup.Name = hostView.Document.DocumentName;
						docFoilNoFoil = SceneManager.CreateGroupNode();
						docFoilNoFoil.Name = ResourceHelper.GetString("strGlobalFoilName");
						docFoilNoFoil.Parent = docGroup;
						docFoilCameras = SceneManager.CreateGroupNode();
						docFoilCameras.Name = ResourceHelper.GetString("strCameraGroupName");
						docFoilCameras.Parent = docGroup;

						// Create a map of foils to groups
						docFoilsToGroup = new Dictionary<BFoil, IGroupNode>();
						foreach(IBaseObject baseObject in hostView.Document.DocumentGroup.BaseObjectList)
						{
							if(baseObject is BFoil)
							{
								IGroupNode foilGroup = SceneManager.CreateGroupNode();
								foilGroup.Name = (baseObject as BFoil).NameExtended;
								foilGroup.Parent = docGroup;
								docFoilsToGroup.Add(baseObject as BFoil, foilGroup);
							}
						}
					}

					// Loop through all the scene nodes
					foreach(ISceneNode node in viewMap.SceneGraph.Objects)
					{
						if(!(node is ICameraNode))
						{ // Skip cameras (we do that later)
							// A node passes if it is not internal; an internal node passes only
							// when internals are exported, and an internal light additionally
							// needs lights exported. Non-internal lights always pass this test.
							if(!node.IsInternal || ((!(node is ILightNode) || options.ExportLights) && options.ExportInternals))
							{
								if(!options.ExportSelected || node.Selected)
								{
									// Clone
									ISceneNode newNode = node.Clone(false, false);
									// Geometry is baked into world space first so the bounds
									// centre read next is a world position.
									newNode.ApplyTransformToGeometry();

									// Unselect and unflag internal (not used in Cinema)
									RecursiveClearInternalAndSelectedFlags(newNode);

									// Set pivot points (not used in Cinema)
									Vector3 center = newNode.WorldBounds.SphereCenter;
									// Recentres the geometry on its own origin, then moves the
									// node back to the former centre, so the object keeps its
									// place but gets a pivot at its centre.
									newNode.HardCenterObject();
									newNode.TransformControl.MoveTo(center);

									// Disable lights if required
									RecursiveEnableLights(newNode, options.LightsDefaultOn);

									// Name if needed
									if(String.IsNullOrEmpty(newNode.Name))
									{
										// Names come from the document object that owns the source
										// node: its dialog type name if it has one, otherwise its
										// class name. Nodes without an owning object keep an empty
										// name.
										IBaseObject baseObject = hostView.Document.FindBaseObjectByGuid(node.GUID);
										if(baseObject != null)
										{
											if(baseObject is ICyDialogObject)
											{
												string typeName = (baseObject as ICyDialogObject).GetTypeName(TypeNameCase.Default);
												if(!String.IsNullOrEmpty(typeName))
												{
													newNode.Name = typeName;
												}
												else
												{
													newNode.Name = baseObject.GetType().Name;
												}
											}
											else
											{
												newNode.Name = baseObject.GetType().Name;
											}
										}
									}

									// Set parent if doing foils
									if(options.UseFoils)
									{
										IBaseObject baseObject = hostView.Document.FindBaseObjectByGuid(node.GUID);
										if(baseObject != null)
										{
											// Objects on a foil not found in the document's
											// top-level list, on no foil, or without a document
											// object go to the global group.
											if(baseObject.Foil != null && docFoilsToGroup.ContainsKey(baseObject.Foil))
											{
												newNode.Parent = docFoilsToGroup[baseObject.Foil];
											}
											else
											{
												newNode.Parent = docFoilNoFoil;
											}
										}
										else
										{
											newNode.Parent = docFoilNoFoil;
										}
									}

									// Add
									sceneNodes.Add(newNode);
								}
							}
						}
					}

					// Check anything converted
					if(sceneNodes.Count <= 0)
					{
						// Nothing matched the filters, so no file is written and no message is
						// shown; the finally block still releases the groups.
						return;
					}

					// Do other options in the correct order
					if(options.CombineMaterials)
					{
						// Gather materials
						List<Brivelin.CyVisu.Public.IMaterial> oldMaterials = new List<Brivelin.CyVisu.Public.IMaterial>();
						foreach(ISceneNode node in sceneNodes)
						{
							RecursiveGatherMaterials(node, oldMaterials);
						}

						// Reduce the list to unique materials
						List<Brivelin.CyVisu.Public.IMaterial> newMaterials = new List<Brivelin.CyVisu.Public.IMaterial>();
						// Keeps the first occurrence of each distinct material; later equal ones
						// map to it. This is quadratic in the number of material slots.
						for(int old = 0; old < oldMaterials.Count; ++old)
						{
							// See if this material is already in the list
							bool inNewMaterialList = false;
							for(int n = 0; n < newMaterials.Count; ++n)
							{
								if(newMaterials[n].IsEqualTo(oldMaterials[old], options.IgnoreMaterialNames))
								{
									inNewMaterialList = true;
									break;
								}
							}

							// Add material if it is unique
							if(!inNewMaterialList)
							{
								newMaterials.Add(oldMaterials[old]);
							}
						}

						// Create new unique list where indices match the old list
						List<Brivelin.CyVisu.Public.IMaterial> newUseMaterials = new List<Brivelin.CyVisu.Public.IMaterial>();
						// Builds a list parallel to oldMaterials: entry i is the kept material
						// equal to oldMaterials[i]. Every old material finds a match because
						// newMaterials was built from the same list with the same comparison, so
						// the counts stay equal.
						for(int old = 0; old < oldMaterials.Count; ++old)
						{
							// Find the corresponding match in the new list
							for(int n = 0; n < newMaterials.Count; ++n)
							{
								if(newMaterials[n].IsEqualTo(oldMaterials[old], options.IgnoreMaterialNames))
								{
									newUseMaterials.Add(newMaterials[n]);
									break;
								}
							}
						}

						// Set materials
						int counter = 0;
						foreach(ISceneNode node in sceneNodes)
						{
							// The counter walks the hierarchy in the same order
							// RecursiveGatherMaterials used, so each non-null material slot
							// receives the replacement gathered from that same slot. Changing
							// either traversal order would mismatch materials.
							RecursiveSetMaterials(node, newUseMaterials, ref counter);
						}

						// Weld the materials together
						foreach(ISceneNode node in sceneNodes)
						{
							// Welding runs after the shared materials are assigned so that parts
							// now using the same material can merge.
							node.WeldMaterials();
						}

						// Finally dispose the materials (iterate through the old list and
						// dispose any that are not used).
						for(int old = 0; old < oldMaterials.Count; ++old)
						{
							// Only materials that lost out to an equal earlier one are disposed;
							// kept materials are still referenced by the nodes. For example, with
							// old = [A, B, A'] where A' equals A, only A' is disposed.
							if(newMaterials.IndexOf(oldMaterials[old]) < 0)
							{
								// This material needs to be disposed as it is no longer used
								SceneManager.DisposeMaterial(oldMaterials[old]);
							}
						}
					}
					if(options.CombineObjects)
					{ // Combine meshes
						foreach(ISceneNode node in sceneNodes)
						{
							node.WeldGeometry();
						}
					}

					// Add camera and viewpoint(s) (Only do this after materials as each material has cameras)
					BViewPoint cv = viewMap.ExtractViewPoint();
					ICameraNode camera = SceneManager.CreateCameraNode();
					camera.Position = cv.Position;
					camera.Target = cv.Target;
					camera.Up = cv.Up;
					camera.Ortho = cv.Ortho;
					camera.FieldOfView = cv.FieldOfView;
					camera.Name = ResourceHelper.GetString("strCurrentCameraName");
					sceneNodes.Add(camera);
					if(options.UseFoils)
					{
						camera.Parent = docFoilCameras;
					}
					// Convert views
					// Get internal foil
					BFoilInternal foil = null;
					foreach(IBaseObject baseObject in hostView.Document.DocumentGroup.BaseObjectList)
					{
						BaseObject baseObj = (baseObject as BaseObject);
						foil = baseObj as BFoilInternal;
						if(foil != null)
						{
							break;
						}
					}
					if(foil != null)
					{
						// For each internal viewpoint convert it into a camera
						foreach(IBaseObject baseObject in foil.BaseObjectList)
						{
							BaseObject baseObj = (baseObject as BaseObject);
							cv = baseObj as BViewPoint;
							if(cv != null)
							{
								camera = SceneManager.CreateCameraNode();
								camera.Position = cv.Position;
								camera.Target = cv.Target;
								camera.Up = cv.Up;
								camera.Ortho = cv.Ortho;
								camera.FieldOfView = cv.FieldOfView;
								camera.Name = cv.Props.ObjectName;
								sceneNodes.Add(camera);
								if(options.UseFoils)
								{
									camera.Parent = docFoilCameras;
								}
							}
						}
					}

					// Remove unused groups if using foils
					if(options.UseFoils)
					{
						// Iterates backwards because detaching a child shifts the indices of those
						// after it. Foil groups with no objects and an empty camera group are
						// removed; the camera group is never empty here because the current-view
						// camera is always added.
						for(int i = docGroup.ChildCount - 1; i >= 0; --i)
						{
							ISceneNode child = docGroup.GetChild(i);
							if(child.ChildCount == 0)
							{
								// Detached before disposal so disposing docGroup in the finally
								// block does not dispose it a second time.
								child.Parent = null;
								SceneManager.DisposeSceneNode(child);
							}
						}
					}

					// Write
					bool success = false;
					ISceneNodeWriter snwriter = writer as ISceneNodeWriter;
					if(snwriter != null)
					{
						// Set option specifically for c4d writer (could add the copy texture flag to the writer options
						// another way)
						snwriter.WriterOptions["CopyTextures"] = options.CopyTextures;

						// Write
						if(!options.UseFoils)
						{
							success = snwriter.Write(sceneNodes, options.FileName);
						}
						else
						{
							success = snwriter.Write(docGroup, options.FileName);
						}
					}
					if(!success)
					{
						// Any failed write is turned into an exception so the outer catch shows
						// one error message for every failure.
						throw new Exception("Write failed!");
					}
				}
				finally
				{
					// Dispose document foil node if needed
					if(docGroup != null)
					{
						SceneManager.DisposeSceneNode(docGroup);
					}

					// Dispose scene nodes
					if(sceneNodes != null)
					{
						foreach(ISceneNode node in sceneNodes)
						{
							SceneManager.DisposeSceneNode(node);
						}
					}
				}
			}
			catch
			{ // Failure
				MessageBox.Show(
					ResourceHelper.GetString("strExportErrorFailure"),
					ResourceHelper.GetString("strExportErrorTitle"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Gathers all the non-null materials on the hierarchy.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="materials">The material list.</param>
		private void RecursiveGatherMaterials(ISceneNode node, List<Brivelin.CyVisu.Public.IMaterial> materials)
		{
			if(node == null)
			{ // Ignore
				return;
			}

			// This material
			if(node.Material != null)
			{
				materials.Add(node.Material);
			}

			// Children
			for(int i = 0; i < node.ChildCount; ++i)
			{
				RecursiveGatherMaterials(node.GetChild(i), materials);
			}
		}

		/// <summary>
		/// Sets the materials on the node and all its descendants.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="materials">The materials.</param>
		/// <param name="counter">The counter.</param>
		private void RecursiveSetMaterials(ISceneNode node, List<Brivelin.CyVisu.Public.IMaterial> materials, ref int counter)
		{
			if(node == null)
			{ // Ignore
				return;
			}

			// This material
			if(node.Material != null)
			{
				// Relies on the tree and its non-null material slots being unchanged since
				// gathering; otherwise counter runs past the list or assigns the wrong material.
				node.Material = materials[counter++];
			}

			// Children
			for(int i = 0; i < node.ChildCount; ++i)
			{
				RecursiveSetMaterials(node.GetChild(i), materials, ref counter);
			}
		}

		/// <summary>
		/// Unflags the internal and selected flags recursively.
		/// </summary>
		/// <param name="node">The node.</param>
		private void RecursiveClearInternalAndSelectedFlags(ISceneNode node)
		{
			if(node == null)
			{
				return;
			}

			// Ensure not internal and not selected
			node.IsInternal = false;
			node.Selected = false;

			// Children
			for(int i = 0; i < node.ChildCount; ++i)
			{
				RecursiveClearInternalAndSelectedFlags(node.GetChild(i));
			}
		}

		/// <summary>
		/// Recursively enables or disables all the lights.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="onOff">if set to <c>true</c> [on off]; otherwise, <c>false</c>.</param>
		private void RecursiveEnableLights(ISceneNode node, bool onOff)
		{
			if(node == null)
			{
				return;
			}

			// CHeck for lights
			if(node is ILightNode)
			{
				(node as ILightNode).Enabled = onOff;
			}

			// Children
			for(int i = 0; i < node.ChildCount; ++i)
			{
				RecursiveEnableLights(node.GetChild(i), onOff);
			}
		}

		#endregion Private Methods
	}

	/// <summary>
	/// Options for the export dialog. Only the user choices are persisted; file name, writer,
	/// description, 3D-view and selection flags are set per export.
	/// </summary>
	[Serializable()]
	public class C4DIOOptions : CyDialogData, ICyDialogDefaultsProvider
	{
		#region Variables

		private string myFileName = "";
		private bool myFor3DView = false;
		private bool myExportInternals = false;
		private bool myExportLights = false;
		private bool myExportSelected = true;
		private bool myHasSelection = false;
		private Brivelin.PrilaZo.IO.FileTypeDescription myDescription = null;
		private IWriter myWriter = null;
		private bool myCombineMaterials = true;
		private bool myCombineObjects = true;
		private bool myCopyTextures = true;
		private bool myLightsDefaultOn = true;
		private bool myUseFoils = true;
		private bool myIgnoreMaterialNames = true;

		#endregion // Variables

		#region Constructors

		public C4DIOOptions()
			: base()
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="C4DIOOptions"/> class from another instance.
		/// </summary>
		/// <param name="source">The source.</param>
		public C4DIOOptions(C4DIOOptions source)
			: base(source)
		{
			this.CopyValuesFrom(source);
		}


		/// <summary>
		/// Used for settings persistence.
		/// </summary>
		/// <param name="info">Serialization container.</param>
		/// <param name="context">Streaming information.</param>
		public C4DIOOptions(SerializationInfo info, StreamingContext context)
		{
			this.myExportInternals = (bool)info.GetValue("ExportInternals", typeof(bool));
			this.myExportLights = (bool)info.GetValue("ExportLights", typeof(bool));
			this.myExportSelected = (bool)info.GetValue("ExportSelected", typeof(bool));
			this.myCombineMaterials = (bool)info.GetValue("CombineMaterials", typeof(bool));
			this.myCombineObjects = (bool)info.GetValue("CombineObjects", typeof(bool));
			this.myCopyTextures = (bool)info.GetValue("CopyTextures", typeof(bool));
			this.myLightsDefaultOn = (bool)info.GetValue("LightsDefaultOn", typeof(bool));
			this.myUseFoils = (bool)info.GetValue("UseFoils", typeof(bool));
			this.myIgnoreMaterialNames = (bool)info.GetValue("IgnoreMaterialNames", typeof(bool));
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the name of the file.
		/// </summary>
		/// <value>The name of the file.</value>
		public string FileName
		{
			get { return this.myFileName; }
			set { this.myFileName = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [for 3D view].
		/// </summary>
		/// <value><c>true</c> if [for 3D view]; otherwise, <c>false</c>.</value>
		public bool For3DView
		{
			get { return this.myFor3DView; }
			set { this.myFor3DView = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to export internal objects.
		/// </summary>
		/// <value><c>true</c> if to export internal objects; otherwise, <c>false</c>.</value>
		public bool ExportInternals
		{
			get { return this.myExportInternals; }
			set { this.myExportInternals = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to export lights.
		/// </summary>
		/// <value><c>true</c> if to export lights; otherwise, <c>false</c>.</value>
		public bool ExportLights
		{
			get { return this.myExportLights; }
			set { this.myExportLights = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to export only the selection.
		/// </summary>
		/// <value><c>true</c> if to export only the selection; otherwise, <c>false</c>.</value>
		public bool ExportSelected
		{
			get { return this.myExportSelected; }
			set { this.myExportSelected = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [has selection].
		/// </summary>
		/// <value><c>true</c> if [has selection]; otherwise, <c>false</c>.</value>
		public bool HasSelection
		{
			get { return this.myHasSelection; }
			set { this.myHasSelection = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to combine materials.
		/// </summary>
		/// <value><c>true</c> if to combine materials; otherwise, <c>false</c>.</value>
		public bool CombineMaterials
		{
			get { return this.myCombineMaterials; }
			set { this.myCombineMaterials = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to combine objects.
		/// </summary>
		/// <value><c>true</c> if to combine meshes; otherwise, <c>false</c>.</value>
		public bool CombineObjects
		{
			get { return this.myCombineObjects; }
			set { this.myCombineObjects = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to copy textures with the cinema4d files.
		/// </summary>
		/// <value><c>true</c> if to copy textures with the cinema4d files; otherwise, <c>false</c>.</value>
		public bool CopyTextures
		{
			get { return this.myCopyTextures; }
			set { this.myCopyTextures = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether lights should be enabled by default.
		/// </summary>
		/// <value>
		/// <c>true</c> if [lights default on]; otherwise, <c>false</c>.
		/// </value>
		public bool LightsDefaultOn
		{
			get { return this.myLightsDefaultOn; }
			set { this.myLightsDefaultOn = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use foils.
		/// </summary>
		/// <value><c>true</c> if to use foils; otherwise, <c>false</c>.</value>
		public bool UseFoils
		{
			get { return this.myUseFoils; }
			set { this.myUseFoils = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to ignore material names.
		/// </summary>
		/// <value><c>true</c> if to ignore material names; otherwise, <c>false</c>.</value>
		public bool IgnoreMaterialNames
		{
			get { return this.myIgnoreMaterialNames; }
			set { this.myIgnoreMaterialNames = value; }
		}

		/// <summary>
		/// Gets or sets the file type description.
		/// </summary>
		/// <value>The description.</value>
		public FileTypeDescription Description
		{
			get { return this.myDescription; }
			set { this.myDescription = value; }
		}

		/// <summary>
		/// Gets or sets the writer.
		/// </summary>
		/// <value>The writer.</value>
		public IWriter Writer
		{
			get { return this.myWriter; }
			set { this.myWriter = value; }
		}

		#endregion // Properties

		#region CyDialogData

		public override Type DialogType
		{
			get { return typeof(C4DIOOptionsDialog); }
		}

		public override string DialogTitle
		{
			get { return ResourceHelper.GetString("strExportFile"); }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if(Object.ReferenceEquals(destination, null))
			{
				throw (new BaseArgumentNullException("destination"));
			}

			// Copying onto itself does nothing.
			if(Object.ReferenceEquals(destination, this))
			{
				return;
			}

			C4DIOOptions destObject = destination as C4DIOOptions;
			if(destObject == null)
			{
				throw new BaseInvalidOperationException("Copy values to object with wrong type.");
			}

			// Copies every field, including the per-export ones, unlike serialisation.
			destObject.myFileName = this.myFileName;
			destObject.myFor3DView = this.myFor3DView;
			destObject.myExportInternals = this.myExportInternals;
			destObject.myExportLights = this.myExportLights;
			destObject.myExportSelected = this.myExportSelected;
			destObject.myHasSelection = this.myHasSelection;
			destObject.myDescription = this.myDescription;
			destObject.myWriter = this.myWriter;
			destObject.myCombineMaterials = this.myCombineMaterials;
			destObject.myCombineObjects = this.myCombineObjects;
			destObject.myCopyTextures = this.myCopyTextures;
			destObject.myLightsDefaultOn = this.myLightsDefaultOn;
			destObject.myUseFoils = this.myUseFoils;
			destObject.myIgnoreMaterialNames = this.myIgnoreMaterialNames;
		}

		#endregion // CyDialogData

		#region ICyDialogDefaultsProvider

		/// <summary>
		/// Returns false when there is no configuration category and applies built-in defaults.
		/// Missing keys get per-key defaults, which differ from the field initialisers:
		/// ExportSelected falls back to false.
		/// </summary>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory options = eventArgs.ConfigCategory;

			if(options != null)
			{
				CyConfigOption availableOption = null;
				availableOption = options.Options["ExportLights"];
				if(availableOption != null && availableOption.Value != null)
				{
					// The stored value must be a boolean, or the cast throws.
					myExportLights = (bool)availableOption.Value;
				}
				else
				{
					myExportLights = false;
				}
				availableOption = options.Options["ExportInternals"];
				if(availableOption != null && availableOption.Value != null)
				{
					myExportInternals = (bool)availableOption.Value;
				}
				else
				{
					myExportInternals = false;
				}
				availableOption = options.Options["ExportSelected"];
				if(availableOption != null && availableOption.Value != null)
				{
					myExportSelected = (bool)availableOption.Value;
				}
				else
				{
					myExportSelected = false;
				}
				availableOption = options.Options["CombineMaterials"];
				if(availableOption != null && availableOption.Value != null)
				{
					myCombineMaterials = (bool)availableOption.Value;
				}
				else
				{
					myCombineMaterials = true;
				}
				availableOption = options.Options["CombineObjects"];
				if(availableOption != null && availableOption.Value != null)
				{
					myCombineObjects = (bool)availableOption.Value;
				}
				else
				{
					myCombineObjects = true;
				}
				availableOption = options.Options["CopyTextures"];
				if(availableOption != null && availableOption.Value != null)
				{
					myCopyTextures = (bool)availableOption.Value;
				}
				else
				{
					myCopyTextures = true;
				}
				availableOption = options.Options["LightsDefaultOn"];
				if(availableOption != null && availableOption.Value != null)
				{
					myLightsDefaultOn = (bool)availableOption.Value;
				}
				else
				{
					myLightsDefaultOn = true;
				}
				availableOption = options.Options["UseFoils"];
				if(availableOption != null && availableOption.Value != null)
				{
					myUseFoils = (bool)availableOption.Value;
				}
				else
				{
					myUseFoils = true;
				}
				availableOption = options.Options["IgnoreMaterialNames"];
				if(availableOption != null && availableOption.Value != null)
				{
					myIgnoreMaterialNames = (bool)availableOption.Value;
				}
				else
				{
					myIgnoreMaterialNames = true;
				}
				return true;
			}
			else
			{
				myExportLights = false;
				myExportInternals = false;
				myExportSelected = false;
				myCombineMaterials = true;
				myCombineObjects = true;
				myCopyTextures = true;
				myLightsDefaultOn = true;
				myUseFoils = true;
				myIgnoreMaterialNames = true;
				return false;
			}
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory options = eventArgs.ConfigCategory;
			if(options != null)
			{
				CyConfigOption availableOptions = null;
				// The second argument presumably creates the option when it is absent; a null
				// result simply skips that key.
				availableOptions = options.Options["ExportLights", true];
				if(availableOptions != null)
				{
					availableOptions.Value = myExportLights;
				}
				availableOptions = options.Options["ExportInternals", true];
				if (availableOptions != null)
				{
					availableOptions.Value = myExportInternals;
				}
				availableOptions = options.Options["ExportSelected", true];
				if (availableOptions != null)
				{
					availableOptions.Value = myExportSelected;
				}
				availableOptions = options.Options["CombineMaterials", true];
				if(availableOptions != null)
				{
					availableOptions.Value = myCombineMaterials;
				}
				availableOptions = options.Options["CombineObjects", true];
				if (availableOptions != null)
				{
					availableOptions.Value = myCombineObjects;
				}
				availableOptions = options.Options["CopyTextures", true];
				if (availableOptions != null)
				{
					availableOptions.Value = myCopyTextures;
				}
				availableOptions = options.Options["LightsDefaultOn", true];
				if(availableOptions != null)
				{
					availableOptions.Value = myLightsDefaultOn;
				}
				availableOptions = options.Options["UseFoils", true];
				if(availableOptions != null)
				{
					availableOptions.Value = myUseFoils;
				}
				availableOptions = options.Options["IgnoreMaterialNames", true];
				if(availableOptions != null)
				{
					availableOptions.Value = myIgnoreMaterialNames;
				}
				// Returns whether the configuration accepted the changes; without a category
				// nothing is saved and false is returned.
				return options.Configuration.PersistChanges();
			}
			return false;
		}

		#endregion // ICyDialogDefaultsProvider

		#region ISerializable

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("ExportLights", this.myExportLights);
			info.AddValue("ExportInternals", this.myExportInternals);
			info.AddValue("ExportSelected", this.myExportSelected);
			info.AddValue("CombineMaterials", this.myCombineMaterials);
			info.AddValue("CombineObjects", this.myCombineObjects);
			info.AddValue("CopyTextures", this.myCopyTextures);
			info.AddValue("LightsDefaultOn", this.myLightsDefaultOn);
			info.AddValue("UseFoils", this.myUseFoils);
			info.AddValue("IgnoreMaterialNames", this.myIgnoreMaterialNames);
		}

		#endregion // ISerializable

		#region ICloneable

		public override object Clone()
		{
			// Goes through the copy constructor so all fields, not only persisted ones, are
			// duplicated.
			return new C4DIOOptions(this);
		}

		#endregion
	}
}
