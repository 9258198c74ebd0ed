/*
 * Declares nested collection types that MDIParent uses to relate tools to their plug-in data and
 * menu entries. Most are named subclasses of lists of key/value pairs, so keys may repeat and
 * order is kept. MenuToolEntry records a menu's id, text and owning tool. It also keeps a list
 * that pairs tools with menu entries, and it can search that list by tool key.
 */
using System;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using System.Security.Policy;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI.Base;
using PlugIn = Brivelin.CyCore.PlugIn;

using Infragistics.Win.UltraWinToolbars;
using System.Security;
using System.Security.Permissions;
using Brivelin.CyDocMan;

namespace Brivelin.CyApp
{
	public partial class MDIParent : System.Windows.Forms.Form, Brivelin.CyCore.IMDIParent
	{
		/// <summary>
		/// Pairs each tool with one ToolsData item; the same tool may appear in several pairs.
		/// </summary>
		private class ToolDataPairList : List<KeyValuePair<ToolBase, PlugIn.ToolsData>>
		{
		}

		/// <summary>
		/// Groups a tool with the list of tool/data pairs that belong to it.
		/// </summary>
		private class ToolGroupPairList : List<KeyValuePair<ToolBase, ToolDataPairList>>
		{
		}

		private class ToolMenuEntryPairList : List<KeyValuePair<ToolBase, PlugIn.MenuEntry>>
		{
		}

		private class MenuToolEntry
		{
			public Guid menuID;
			public string menuText;
			public ToolBase tool;

			/// <summary>
			/// Stores an item as a key with its list of menu entries that belongs to it
			/// </summary>
			public readonly ToolMenuEntryPairList toolMenuEntryMap = new ToolMenuEntryPairList();
			
			public MenuToolEntry(Guid menuID, string menuText, ToolBase tool )
			{
				this.menuID = menuID;
				this.menuText = menuText;
				this.tool = tool;
			}
			
			/// <summary>
			/// Returns the menu entry of the first pair whose tool has the same Key, or null if
			/// none matches.
			/// </summary>
			public PlugIn.MenuEntry FindTool(ToolBase tool)
			{
				foreach( KeyValuePair<ToolBase, PlugIn.MenuEntry> pair in toolMenuEntryMap )
				{
					// Matching goes by Key, not by reference, so a different ToolBase instance
					// with an equal key is found. The tool argument must not be null.
					if ( pair.Key.Key == tool.Key )
						return pair.Value;
				}
				return null;
			}

		}

		private class MenuToolEntryList : List<MenuToolEntry>
		{
		}

		private class NamedToolsDataPairList : List<KeyValuePair<string, PlugIn.ToolsData>>
		{
		}
	}
}
