/*
 * Registers a stair object type with the plug-in host, puts a stair category with one stair tool
 * and three sub-tools on the host's toolbar, and supplies the property pages for stair dialogs.
 * The constructor loads six bitmaps into a static image list and records their indices, and
 * Initialize then builds the category and tool data from those indices and hands it to the host.
 * Each sub-tool click stores a menu kind in the static _activeStairMenu and pushes a drawing tool
 * onto the document's tool stack. When any properties object raises the static AddingDialogPages
 * event, OnAddingDialogPages reads that stored kind to title the dialog, so the title reflects
 * whichever sub-tool was last clicked.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;

using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Tools;

using Brivelin.CyPlugIn;
using Brivelin.CyMath;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Stair;

namespace Brivelin.PlugIns.StairConstruction
{
	[Serializable]
	public class StairConstruction : IPlugIn
	{
		#region Class Variables

		/// <summary>
		/// These resource strings are read once when the instance is built; the Name, Description
		/// and Author properties return these cached values.
		/// </summary>
		private readonly string _strName = ResourceHelper.GetString("PlugInName");
		private readonly string _strDescription = ResourceHelper.GetString("PlugInDescription");
		private readonly string _strAuthor		= ResourceHelper.GetString("PlugInAuthor");
		/// <summary>
		/// Reads the version of the assembly that contains this plug-in, not the host's version.
		/// </summary>
		private readonly string _strVersion		= Assembly.GetExecutingAssembly().GetName().Version.ToString();

		/// <summary>
		/// Static, so every instance shares one list, and the same list object is handed to the
		/// host as the category's image list.
		/// </summary>
		private static	ImageList	_imageList	= new ImageList();
		private static	int			_indexStairBitmap;
		private static	int			_indexStairHow1Bitmap;
		private static	int			_indexStairHow2Bitmap;
		private static	int			_indexStairHow3Bitmap;
		private static	int			_indexLandingBitmap;
		private static	int			_indexPodestBitmap;

		/// <summary>
		/// Written by the three click handlers and read by OnAddingDialogPages; until a sub-tool is
		/// clicked it holds the enum's default value.
		/// </summary>
		private static eStairMenuType	_activeStairMenu;

		#endregion

		#region Constructor

		public StairConstruction()
		{
			// Magenta is the mask colour each Add call below uses, so magenta pixels in the
			// bitmaps show as transparent.
			_imageList.TransparentColor = Color.Magenta;
			// Clearing first means a second construction refills the shared list instead of
			// appending to it, so the six indices come out as 0 to 5 in the order added.
			_imageList.Images.Clear();
			
			// This Bitmap constructor loads an embedded resource whose name is the type's
			// namespace followed by the given name.
			Bitmap bitmap = new Bitmap(typeof(StairConstruction), "Images.germassi.bmp");
			_indexStairBitmap = _imageList.Images.Add(bitmap, _imageList.TransparentColor);

			// Each Add returns a new index even when the same image file is loaded again.
			bitmap = new Bitmap(typeof(StairConstruction), "Images.germassi.bmp");
			_indexStairHow1Bitmap = _imageList.Images.Add(bitmap, _imageList.TransparentColor);

			bitmap = new Bitmap(typeof(StairConstruction), "Images.germassi.bmp");
			_indexStairHow2Bitmap = _imageList.Images.Add(bitmap, _imageList.TransparentColor);

			bitmap = new Bitmap(typeof(StairConstruction), "Images.polyho.bmp");
			_indexStairHow3Bitmap = _imageList.Images.Add(bitmap, _imageList.TransparentColor);

			bitmap = new Bitmap(typeof(StairConstruction), "Images.lpodmass.bmp");
			_indexLandingBitmap = _imageList.Images.Add(bitmap, _imageList.TransparentColor);

			bitmap = new Bitmap(typeof(StairConstruction), "Images.upodmass.bmp");
			_indexPodestBitmap = _imageList.Images.Add(bitmap, _imageList.TransparentColor);
		}

		#endregion

		#region IPlugIn Members

		public void Initialize(IPlugInHost plugInHost)
		{
			string strCategory	= ResourceHelper.GetString("strCategory");
			Type type			= typeof(BaseStair);
			string strName		= ResourceHelper.GetString("strStairs");

			// Registers BaseStair under the category so the host can create and list stair
			// objects.
			plugInHost.RegisterBaseObjectType(strCategory, type, strName, true);
			plugInHost.RegisterBasePropertiesObject(new BaseStairProperties(typeof(BaseStair), 0));

			// The type is also added to the matching subtraction-element category, but only if
			// such a category already exists; otherwise this step is skipped.
			BaseObjectCategory cat = AECManager.SubtractionElements.FindCategoryByName(strCategory, false);
			if(cat != null)
				cat.BaseObjectTypes.Add(type, strName);

			//			CATEGORY
			CategoryToolsData categoryToolsData = new CategoryToolsData(ResourceHelper.GetGuid("StairConstruction"));
			// The host receives this plug-in together with the image list, and the image indices
			// below refer to that list.
			categoryToolsData.CategoryPlugIn	= this;
			categoryToolsData.CategoryAndToolsImageList = _imageList;
			categoryToolsData.CategoryImageIndex	= _indexStairBitmap;
			categoryToolsData.CategoryName		= ResourceHelper.GetString("CategoryName");
			categoryToolsData.CategoryToolTipText = categoryToolsData.CategoryName;


			// The list must exist before tools are added to it below.
			categoryToolsData.CategoryTools = new ToolsDataList();




			//			MENU STAIR
			ToolsData toolsData = new ToolsData( ResourceHelper.GetGuid("StairConObject"));
			toolsData.ToolName = ResourceHelper.GetString("StairConObject");
			toolsData.ToolType = ToolsData.TypeOfTool.OneSimpleClick;
			toolsData.ToolImageIndex = _indexStairHow1Bitmap;
			toolsData.ToolTipText = toolsData.ToolName;
			// Ties the top-level stair tool to BaseStair; it has no click handler of its own, and
			// its sub-tools carry the actions.
			toolsData.AttachToBaseObjectType(typeof(BaseStair), 0);
			// The three sub-tools below are collected in this list.
			toolsData.SubOrHowTools = new ToolsDataList();

			categoryToolsData.CategoryTools.Add(toolsData);





			//			MENU STAIR 2 Points
			ToolsData subOrHowToolsData = new ToolsData(ResourceHelper.GetGuid("StairConObjectHow1"));
			subOrHowToolsData.ToolType				= ToolsData.TypeOfTool.OneSimpleClick;
			subOrHowToolsData.ToolName				= ResourceHelper.GetString("StairConObjectHow1");
			subOrHowToolsData.ToolTipText				= subOrHowToolsData.ToolName;
			subOrHowToolsData.ToolImageIndex			= _indexStairHow2Bitmap;
			// The sub-tool handlers are static methods of this class, so clicks need no plug-in
			// instance.
			subOrHowToolsData.ToolClickHandler		= new ToolClickEventHandler(StairConObjectHow1);

			toolsData.SubOrHowTools.Add(subOrHowToolsData);




			//			MENU STAIR POLYGON
			subOrHowToolsData = new ToolsData(ResourceHelper.GetGuid("StairConObjectHow2"));
			subOrHowToolsData.ToolType			= ToolsData.TypeOfTool.OneSimpleClick;
			subOrHowToolsData.ToolName			= ResourceHelper.GetString("StairConObjectHow2");
			subOrHowToolsData.ToolTipText		= subOrHowToolsData.ToolName;
			subOrHowToolsData.ToolImageIndex	= _indexStairHow3Bitmap;
			subOrHowToolsData.ToolClickHandler	= new ToolClickEventHandler(StairConObjectHow2);

			toolsData.SubOrHowTools.Add(subOrHowToolsData);




			//			MENU STAIR LANDING
			subOrHowToolsData = new ToolsData(ResourceHelper.GetGuid("StairConObjectHow3"));
			subOrHowToolsData.ToolType			= ToolsData.TypeOfTool.OneSimpleClick;
			subOrHowToolsData.ToolName			= ResourceHelper.GetString("StairConObjectHow3");
			subOrHowToolsData.ToolTipText		= subOrHowToolsData.ToolName;
			subOrHowToolsData.ToolImageIndex	= _indexLandingBitmap;
			subOrHowToolsData.ToolClickHandler	= new ToolClickEventHandler(StairConObjectHow3);

			toolsData.SubOrHowTools.Add(subOrHowToolsData);




			// Called only after all sub-tools are attached, so the host receives the complete tool
			// tree.
			plugInHost.CategoryAddTools(categoryToolsData);

			// The event is static, so this handler sees page requests from every kind of
			// properties object, which is why it checks the sender's type first.
			BaseProperties.AddingDialogPages +=new AddDialogPagesEventHandler(OnAddingDialogPages);
		}

		private static void OnAddingDialogPages(object sender, AddDialogPagesEventArgs e)
		{
			// Any other sender is ignored and gets no stair pages.
			if(sender is BaseStairProperties)
			{
				BaseStairProperties baseStairProperties = sender as BaseStairProperties;

				// Für die Treppe Stairstructurepage notwendig, ob Repositiorycalls, Antritt Schritt oder Absatz
				bool bLandings = false;
				// Only the zweiHalb and Spindeltreppe types turn on landings; eineHalb,
				// Wendeltreppe and any other type leave bLandings false.
				if(baseStairProperties.StairType == eStairType.zweiHalb)
					bLandings = true;
				else if(baseStairProperties.StairType == eStairType.eineHalb)
					bLandings = false;
                else if (baseStairProperties.StairType == eStairType.Spindeltreppe)
					bLandings = true;
                else if (baseStairProperties.StairType == eStairType.Wendeltreppe)
					bLandings = false;


				//Anpassung der Titel
				switch (_activeStairMenu)
				{
					case eStairMenuType.Absatz:
						e.PageDialog.Text = ResourceHelper.GetString("StairConObjectHow1");
						break;

					case eStairMenuType.Schritt:
						e.PageDialog.Text = ResourceHelper.GetString("StairConObjectHow2");
						break;

					case eStairMenuType.Polygon:
						e.PageDialog.Text = ResourceHelper.GetString("StairConObjectHow3");
						break;
				}

				#region Hauptpage
				BaseStairPropertiesPage baseStairPropertiesPage = new BaseStairPropertiesPage();
				baseStairPropertiesPage.SetDataReference(baseStairProperties);
		
				// Pages go under the given parent node when there is one, otherwise into the
				// container's root; every page below repeats this rule.
				if(e.ParentPageNode != null)
					e.ParentPageNode.PageNodes.Add(baseStairPropertiesPage);
				else
					e.PageContainer.PageNodes.Add(baseStairPropertiesPage);
				#endregion

				#region Treppepage
				// The landing flag is passed on so the structure page can take landings into
				// account.
				StairStructurePage stairStructurePage = new StairStructurePage(bLandings);
				stairStructurePage.SetDataReference(baseStairProperties);
		
				if(e.ParentPageNode != null)
					e.ParentPageNode.PageNodes.Add(stairStructurePage);
				else
					e.PageContainer.PageNodes.Add(stairStructurePage);
				#endregion

                StairLandingPage stairLandingPage;
				// The landing page is added only for the types that set bLandings, and it keeps
				// the same position in the page order: after structure, before the handrail pages.
				if(bLandings)
				{
					stairLandingPage = new StairLandingPage();
					stairLandingPage.SetDataReference(baseStairProperties);
					stairLandingPage.Text = ResourceHelper.GetString("strLandings");

					if(e.ParentPageNode != null)
						e.ParentPageNode.PageNodes.Add(stairLandingPage);
					else
						e.PageContainer.PageNodes.Add(stairLandingPage);
				}

				#region UntererHandlaufpage
				// The true flag marks the lower handrail page and the false flag below marks the
				// upper one, matching the region names.
				StairHandrailPage stairHandrailPage = new StairHandrailPage(true);
				stairHandrailPage.SetDataReference(baseStairProperties);
		
				if(e.ParentPageNode != null)
					e.ParentPageNode.PageNodes.Add(stairHandrailPage);
				else
					e.PageContainer.PageNodes.Add(stairHandrailPage);
				#endregion

				#region ObererHandlaufpage
				StairHandrailPage stairHandrailPageSecond = new StairHandrailPage(false);
				stairHandrailPageSecond.SetDataReference(baseStairProperties);
		
				if(e.ParentPageNode != null)
					e.ParentPageNode.PageNodes.Add(stairHandrailPageSecond);
				else
					e.PageContainer.PageNodes.Add(stairHandrailPageSecond);
				#endregion

				#region Öffnungspage
				// All pages share the same BaseStairProperties instance, so edits on one page are
				// visible to the others.
				StairAperturePage stairAperturePage = new StairAperturePage();
				stairAperturePage.SetDataReference(baseStairProperties);

				if(e.ParentPageNode != null)
					e.ParentPageNode.PageNodes.Add(stairAperturePage);
				else
					e.PageContainer.PageNodes.Add(stairAperturePage);
				#endregion
			}
		}

        /// <summary>
        /// Releases nothing; the static image list and the event subscription remain after
        /// disposal.
        /// </summary>
        public void Dispose()
		{
		}

		public string Description
		{
			get
			{
				return _strDescription;
			}
		}

		public string Author
		{
			get
			{
				return _strAuthor;
			}
		}

		public string Name
		{
			get
			{
				return _strName;
			}
		}

		public string Version
		{
			get
			{
				return _strVersion;
			}
		}

		#endregion

        #region Menu Stair ('_'2 Points)

        private static void StairConObjectHow1(IView view, Guid RefIDOfClickedTool)
        {
            // Does nothing unless the view is a graphic view with a document, because the tool
            // needs the document and its active foil.
            if (view != null && view.IsGraphicView && view.Document != null)
            {
                Trace.WriteLine(" > Menuklick: Stair 2 Points");
                // Set before the tool is pushed, so any properties dialog opened while the tool
                // runs gets this title.
                _activeStairMenu = eStairMenuType.Absatz;
                // The two-point cursor makes this the two-point variant; the other two handlers
                // differ in menu kind, tool class, undo text and cursor.
                Tool tool = new StairTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strUndoTextStair2Points"), null, Tool.ExclusiveMode.For2Down, StairTool.CursorType.TwoPoints);
                Trace.WriteLine(" > New Tool : Tool polygonal Stair");
                // Pushing onto the document's tool stack makes the new tool the active one.
                view.Document.ToolStack.Push(tool, true);
            }
        }

        #endregion

		#region Stair Polygon

		private static void StairConObjectHow2(IView view, Guid guid)
		{
			if(view != null && view.IsGraphicView && view.Document != null)
			{
				Trace.WriteLine(" > Menuklick: polygonal Stair");
                _activeStairMenu = eStairMenuType.Schritt;
				// Same as the two-point handler, but with the tape-worm cursor for a polygonal
				// outline and its own undo text.
				Tool tool = new StairTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strUndoTextPolygonalStairs"), null, Tool.ExclusiveMode.For2Down, StairTool.CursorType.TapeWorm);
				Trace.WriteLine(" > New Tool : Tool polygonal Stair");
				view.Document.ToolStack.Push(tool, true);
			}
		}

		#endregion

		#region Stair Landings

		private static void StairConObjectHow3(IView view, Guid guid)
		{
			if(view != null && view.IsGraphicView && view.Document != null)
			{
				Trace.WriteLine(" > Menuklick: landing Stair");
				_activeStairMenu = eStairMenuType.Polygon;
				// Uses StairLandingTool instead of StairTool, while still taking its cursor type
				// from StairTool.
				Tool tool = new StairLandingTool(view.Document, view.ActiveFoil, ResourceHelper.GetString("strUndoTextLandingStairs"), null, Tool.ExclusiveMode.For2Down, StairTool.CursorType.TapeWorm);
				Trace.WriteLine(" > New Tool : Tool landing Stair");
				view.Document.ToolStack.Push(tool, true);
			}
		}

		#endregion
	}
}
