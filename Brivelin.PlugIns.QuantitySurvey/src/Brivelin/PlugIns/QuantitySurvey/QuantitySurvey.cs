/*
 * A host plug-in that adds the quantity selection control as a toolbox item, adds a help menu
 * entry when a help file exists, and answers licensing queries. When a document becomes active, it
 * resets the static caches and builds one BuildingQuantity per building. Each of these holds one
 * StoryQuantityNode per story, filled with the walls and supports found on that story's foils; the
 * plug-in then hands the document to the control. Created and loaded documents get a modification
 * handler that refreshes the control's tree, except when the changed object is a 2D line,
 * polyline, multiline or text; closing removes it. Initialize must run first, since it creates the
 * control and registers every handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;
using Brivelin.CyCore.Licensing;
using Brivelin.PrilaZo.Win32;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Brivelin.CyCore.Quantities;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using ConcreteQuantityNodes;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.PlugIns.QuantitySurvey
{
	/// <summary>
	/// Suche nach Massen und Flächen
	/// </summary>
	public class QuantitySurvey : IPlugIn, ILicenseComponent
	{
		/// <summary>
		/// The resource strings and the assembly version are read once, when the instance is
		/// constructed.
		/// </summary>
		readonly string name = ResourceHelper.GetString("PlugInName");
		private readonly string description = ResourceHelper.GetString("PlugInDescription");
		private readonly string author = ResourceHelper.GetString("PlugInAuthor");
		private readonly string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

		private string _helpFile;

		/// <summary>
		/// AppID and MaxTrialDays are passed to every SevLockApi call in this class.
		/// </summary>
		private const string AppID = "CACAD|QuantitySurvey";
		private const int MaxTrialDays = 5;

		// new controls
		private QuantitySelectionControl _quantitiesControl;
		// Managed list of all available quantity elements
		private static List<IQuantityNode> _quantityElementsList;

		/// <summary>
		/// A separate list holding the same node instances, copied once when GetlElementList first
		/// builds the registry; later changes to the registry list do not appear in it.
		/// </summary>
		internal static List<IQuantityNode> elementListSnapshot = null;

		//Collection of already calculated elements data
		internal static List<BuildingQuantity> buildingQuantities;
		/// <summary>
		/// Both this list and buildingQuantities are cleared, or created if null, each time a
		/// document becomes active.
		/// </summary>
		internal static List<Guid> documentGuids = new List<Guid>();
		internal static bool isDirty = false;

		#region QuantitySurvey Constructor handling

		/// <summary>
		/// Initializes the plug-in
		/// </summary>
		/// <param name="plugInHost"></param>
		public void Initialize(IPlugInHost plugInHost)
		{
			// check the current host application GUID to ensure that we run
			// in the right environment
			if (!Application.AppGuid.Equals(new Guid("{FD8E15E6-3CA1-4ACF-AE4C-49DEEC11E542}")))
			{
				// Thrown before any event subscription, so a rejected host is left with no
				// handlers from this plug-in.
				throw new InvalidHostAppException();
			}

			// register ourself for host application events
			Application.DocManager.ActiveDocumentChanged += new DocumentEventHandler(OnDocumentActivated);
			// DocumentCreated and DocumentLoaded both attach BaseFoilModified to the document, so
			// new and opened documents both refresh the tree on changes.
			Application.DocManager.DocumentCreated += new DocumentEventHandler(OnDocumentCreated);
			Application.DocManager.DocumentClosed += new DocumentEventHandler(OnDocumentClosed);
			//load doc from file
			Application.DocManager.DocumentLoaded += new DocumentEventHandler(OnDocumentLoaded);

			// add our tool window
			_quantitiesControl = new QuantitySelectionControl();
			// Create the toolbox item itself
			ToolboxItemData _toolItemData = new ToolboxItemData(
				_quantitiesControl,
				ResourceHelper.GetString("strTabName"),
				ResourceHelper.LoadBitmap("imgTab"));

			Application.MDIParent.AddToolboxItem(_toolItemData);

			// add a help menu entry if a help file is available
			_helpFile = plugInHost.GetHelpFilePath(
				ResourceHelper.GetString("strHelpFile"));

			// The help menu entry is added only when the host returns a help file path.
			if (_helpFile != null)
			{
				PlugInMenuEntry _qsEntry = new PlugInMenuEntry(
					this,
					ResourceHelper.GetString("PlugInName"),
					MenuCategories.Extras,
					SubMenuCategories.QuantitySurvey,
					OnQuantitySurveyHelpMenuEntry);

				plugInHost.MenuAddEntry(_qsEntry);
			}

			FormulaCreator.DissectionSettings.Enabled = false;
		}

		void OnDocActiveObjectChanged(object sender, ChangeObjectsEventArgs e)
		{
			//Get current document
			BEnvironment _env = AECManager.GetEnvironment(Application.ActiveDocument);
			if (_env == null)
			{
				return;
			}
			for (int i = 0; i < buildingQuantities.Count; i++)
			{
				BuildingQuantity _calcStory = buildingQuantities[i];
			}
		}

		public void Dispose()
		{
		}

		#endregion QuantitySurvey Constructor handling

		#region IPlugIn Members

		public string Description
		{
			get { return description; }
		}

		public string Author
		{
			get { return author; }
		}

		public string Name
		{
			get { return name; }
		}

		public string Version
		{
			get { return version; }
		}

		#endregion IPlugIn Members

		#region ILicenseComponent Members

		public string ApplicationID
		{
			get { return AppID; }
		}

		public bool IsLicensed
		{
			get { return true; }
		}

		public int TrialDaysLeft
		{
			get
			{
				// The library is initialized before every query; e.g. with 2 days used this
				// returns 5 - 2 = 3.
				SevLockApi.InitializeAccess(AppID, MaxTrialDays);
				return MaxTrialDays - SevLockApi.DaysUsed();
			}
		}

		public bool TrialExpired
		{
			get
			{
				SevLockApi.InitializeAccess(AppID, MaxTrialDays);
				return SevLockApi.TrialExpired(MaxTrialDays);
			}
		}

		public int ReadLicenseFile(string path)
		{
			// check if the file actually exists
			if (!File.Exists(path))
			{
				// A missing file is reported as the library's FileNotFound error code cast to int,
				// without initializing the library.
				return (int)SevLockApi.SevLockError.FileNotFound;
			}

			// read the license file and do the check
			SevLockApi.InitializeAccess(AppID, MaxTrialDays);
			return SevLockApi.ReadKeyFile(path,
				(int)SevLockApi.SevLockAccessMode.LoadJvdIdAllowRead);
		}

		#endregion ILicenseComponent Members

		#region LOGIC Part

		// Gets all available quantity elements
		public static List<IQuantityNode> GetlElementList()
		{
			// The registry is built lazily on first call and reused afterwards; the two window
			// entries differ only by the type passed in.
			if (_quantityElementsList == null)
			{
				_quantityElementsList = new List<IQuantityNode>();

				_quantityElementsList.Add(new BuildingQuantity());
				_quantityElementsList.Add(new StoryQuantityNode());
				_quantityElementsList.Add(new RoomQuantityNode());
				_quantityElementsList.Add(new WallQuantityElement());
				_quantityElementsList.Add(new DoorQuantity(typeof(BaseDoor)));
				_quantityElementsList.Add(new SupportQuantityNode());
				_quantityElementsList.Add(new WindowQuantityElement(typeof(BaseWindowConstruction)));
				_quantityElementsList.Add(new WindowQuantityElement(typeof(BaseWindow)));
				_quantityElementsList.Add(new CeilingQuantity());
				_quantityElementsList.Add(new ChimneyQuantity());
				_quantityElementsList.Add(new RoofQuantity(typeof(BaseRoofShape)));

				elementListSnapshot =
					new List<IQuantityNode>(_quantityElementsList);
			}
			return _quantityElementsList;
		}

		private void BaseFoilModified(Document sender, BaseObjectEventArgs e)
		{
			// Changes to 2D lines, polylines, multilines and text are ignored; any other modified
			// object triggers a rebuild.
			if (e.Sender is CyCore.Graphics2D.BaseLine ||
				e.Sender is CyCore.Graphics2D.BasePoly ||
				e.Sender is CyCore.Graphics2D.BaseMultiLines ||
				e.Sender is Brivelin.CyCore.Text.BText)
			{
				return;
			}

			// RefreshTree rebuilds the tree and empties the details list.
			_quantitiesControl.RefreshTree();
		}

		/// <summary>
		/// Event handler that gets called when an Document
		/// becomes the active document
		/// </summary>
		private void OnDocumentActivated(DocumentEventArgs _document)
		{
			//clear retained data
			if (buildingQuantities != null)
			{
				buildingQuantities.Clear();
			}
			else
			{
				buildingQuantities = new List<BuildingQuantity>();
			}
			//clear retained building domain
			if (documentGuids != null)
			{
				documentGuids.Clear();
			}
			else
			{
				documentGuids = new List<Guid>();
			}

			BEnvironment _env = AECManager.GetEnvironment(_document.Document);
			// Without an environment the method returns before the control's Document is updated,
			// so the control keeps its previous document.
			if (_env == null)
			{
				return;
			}
			foreach (BBuilding _building in _env.Buildings)
			{
				OnPacksGenerationComplete(_building);
			}


			// Creates a control on demand if none exists yet.
			if (_quantitiesControl == null)
			{
				_quantitiesControl = new QuantitySelectionControl();
			}

			_quantitiesControl.Document = _document.Document;
		}

		/// <summary>
		/// Collects the walls and supports of each story of a building
		/// </summary>
		/// <param name="generatedBuilding"></param>
		private void OnPacksGenerationComplete(BBuilding generatedBuilding)
		{
			// Produces one BuildingQuantity per building; e.g. a story whose foils hold 3 walls
			// and 1 support yields a StoryQuantityNode with Walls.Count 3 and Supports.Count 1.
			BuildingQuantity _bStory = new BuildingQuantity();
			foreach (BStory _story in generatedBuilding.Stories)
			{
				StoryQuantityNode _packpnbasement = new StoryQuantityNode();
				foreach (Brivelin.CyCore.IBaseObject _co in _story.Foils.BaseObjectList)
				{
					// Each entry of the story's foil list is cast to BFoil; a non-foil entry
					// throws InvalidCastException.
					BFoil _foil = (BFoil) _co;
					for (int i = 0; i < _foil.BaseObjectList.Count; i++)
					{
						if (_foil.BaseObjectList[i] is BaseWall)
						{
							WallQuantityElement _wallData = new WallQuantityElement(
							_foil.BaseObjectList[i] as BaseWall);
							_packpnbasement.Walls.Add(_wallData);
						}

						SupportQuantityNode _baseSupportData = new SupportQuantityNode();
						if (_foil.BaseObjectList[i] is BaseSupport)
						{
							// Support quantities are computed at collection time, whereas walls
							// are only wrapped in a WallQuantityElement.
							_baseSupportData.GetQuantities(_foil.BaseObjectList[i]);
							_packpnbasement.Supports.Add(_baseSupportData);
						}
					}
				}

				if (_packpnbasement != null)
				{
					_bStory.Stories.Add(_packpnbasement);
				}
			}
			// Relies on OnDocumentActivated having created or cleared buildingQuantities before it
			// calls this method.
			buildingQuantities.Add(_bStory);
		}

		private void OnDocumentCreated(DocumentEventArgs _document)
		{
			_document.Document.DocumentBaseObjectModified +=
				new Document.DocumentBaseObjectEventHandler(BaseFoilModified);
		}

		private void OnDocumentClosed(DocumentEventArgs _document)
		{
			// Only when no document remains is the control detached and its details emptied.
			if (Application.DocList.Count == 0)
			{
				_quantitiesControl.Document = null;
				_quantitiesControl.ClearDetailItems();
			}
			// A new delegate instance still removes the handler, because delegate equality
			// compares target and method.
			_document.Document.DocumentBaseObjectModified -=
				new Document.DocumentBaseObjectEventHandler(BaseFoilModified);
		}

		private void OnDocumentLoaded(DocumentEventArgs _document)
		{
			_document.Document.DocumentBaseObjectModified +=
				new Document.DocumentBaseObjectEventHandler(BaseFoilModified);
		}

		#region GUI AND CONTROLS
		void OnQuantitySurveyHelpMenuEntry(
			IView _parentWindow,
			string _invocationString)
		{
			// Invoke the online help for QuantitySurvey
			Help.ShowHelp(Application.MDIForm,
				_helpFile, HelpNavigator.TableOfContents);
		}


		#endregion GUI and Controls
		#endregion LOGIC Part
	}
}
