/*
 * Checks what the Graphics2D plug-in's Initialize passes to its host, using a host that records
 * the arguments of three of its calls and does nothing for the rest. After Initialize the test
 * reads the recorded lists and expects one category with eight tools, each carrying sub-tools,
 * then five modification toolbar tools and at least one properties object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyPlugIn;
using Xunit;

namespace Tests.Graphics2D
{
	public class PlugInTests
	{
		// Records what the plug-in hands to the host.
		class RecordingHost : IPlugInHost
		{
			/// <summary>
			/// Only CategoryAddTools, ModificationToolbarAddTool and RegisterBasePropertiesObject
			/// add to these lists. Every other member does nothing or returns a fixed value, so the
			/// plug-in's calls to them leave no trace.
			/// </summary>
			public List<object> Categories = new List<object>(), EditTools = new List<object>(), Properties = new List<object>();
			/// <summary>
			/// The accessors store no handler, so anything the plug-in subscribes here is never
			/// raised.
			/// </summary>
			public event ApplicationClosingEventHandler ApplicationClosing { add { } remove { } }
			public void CategoryAddTool(Guid categoryID, Guid parentToolID, object toolImages, object toolData) { }
			public void CategoryAddTools(object categoryToolData) { Categories.Add(categoryToolData); }
			public void CategoryUpdateTool(object toolsData) { }
			public string GetHelpFilePath(string fileName) { return fileName; }
			public void MenuAddEntry(object plugInMenuEntry) { }
			public int MenuAddImage(Image menuImage, Color transparentColor) { return 0; }
			public void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, object categoryImages, object tool) { EditTools.Add(tool); }
			public void PlugInMenubarAddMenu(Guid menuID, string menuText, object menuImage) { }
			public void PlugInMenubarAddMenuEntries(Guid menuID, object entryImages, object menuEntryList) { }
			public void PlugInMenubarEnableEntry(Guid menuID, Guid menuEntryID, bool enable) { }
			public void PlugInMenubarRemoveEntry(Guid menuID, Guid menuEntryID) { }
			public void PlugInMenubarRemoveMenu(Guid menuID) { }
			public void RegisterBaseObjectType(string category, Type baseObjectType, string baseObjectName, bool isVisible = true) { }
			public void RegisterBaseObjectType(object baseObjectCategory, Type baseObjectType, string baseObjectName, bool isVisible = true) { }
			public void RegisterBasePropertiesObject(object baseProperties) { Properties.Add(baseProperties); }
			/// <summary>
			/// The plug-in gets null back as its configuration category.
			/// </summary>
			public object RegisterConfigCategory(IPlugIn plugIn) { return null; }
			public void ToolbarAddExistingTools(List<string> toolkeys, object toolbar) { }
			public void ToolbarAddTools(object toolbarToolsData) { }
			public void ToolbarSetVisiblity(object toolbarData, bool visible, bool checkUserSettings) { }
			public void UnPinDockManager() { }
		}

		[Fact]
		public void InitializeRegistersDrawingCategoryAndEditTools()
		{
			RecordingHost host = new RecordingHost();
			new Brivelin.PlugIns.Graphics2D.Graphics2D().Initialize(host);

			// Assert.Single fails unless CategoryAddTools was called exactly once, and IsType
			// requires the exact type CategoryToolsData.
			CategoryToolsData category = Assert.IsType<CategoryToolsData>(Assert.Single(host.Categories));
			Assert.Equal(8, category.CategoryTools.Count);
			foreach (ToolsData tool in category.CategoryTools)
				Assert.NotEmpty(tool.SubOrHowTools);
			// Counts every ModificationToolbarAddTool call, whatever category name it passed.
			Assert.Equal(5, host.EditTools.Count);
			Assert.NotEmpty(host.Properties);
		}
	}
}
