/*
 * Services a host application offers to plug-ins. They cover a cancellable closing event and calls
 * for adding and updating category tools, menus, menubar entries, toolbar tools and menu images.
 * Further calls register object types, base properties and config categories. Many parameters are
 * typed as object, so their expected shape is set by the host's implementation.
 */
namespace Brivelin.CyPlugIn
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public interface IPlugInHost
    {
        event ApplicationClosingEventHandler ApplicationClosing;

        void CategoryAddTool(Guid categoryID, Guid parentToolID, object toolImages, object toolData);
        void CategoryAddTools(object categoryToolData);
        void CategoryUpdateTool(object toolsData);
        string GetHelpFilePath(string fileName);
        void MenuAddEntry(object plugInMenuEntry);
        int MenuAddImage(Image menuImage, Color transparentColor);
        void ModificationToolbarAddTool(string categoryName, int categoryImageIndex, object categoryImages, object tool);
        /// <summary>
        /// Menus in the plug-in menubar are addressed by menuID, and the add, enable and remove
        /// calls below reuse that menuID, with entries picked by menuEntryID.
        /// </summary>
        void PlugInMenubarAddMenu(Guid menuID, string menuText, object menuImage);
        void PlugInMenubarAddMenuEntries(Guid menuID, object entryImages, object menuEntryList);
        void PlugInMenubarEnableEntry(Guid menuID, Guid menuEntryID, bool enable);
        void PlugInMenubarRemoveEntry(Guid menuID, Guid menuEntryID);
        void PlugInMenubarRemoveMenu(Guid menuID);
        /// <summary>
        /// Both overloads default isVisible to true and differ only in whether the category is
        /// given as a string or an object.
        /// </summary>
        void RegisterBaseObjectType(string category, Type baseObjectType, string baseObjectName, bool isVisible = true);
        void RegisterBaseObjectType(object baseObjectCategory, Type baseObjectType, string baseObjectName, bool isVisible = true);
        void RegisterBasePropertiesObject(object baseProperties);
        object RegisterConfigCategory(IPlugIn plugIn);
        void ToolbarAddExistingTools(List<string> toolkeys, object toolbar);
        void ToolbarAddTools(object toolbarToolsData);
        void ToolbarSetVisiblity(object toolbarData, bool visible, bool checkUserSettings);
        void UnPinDockManager();
    }
}
