/*
 * A plain List of MenuEntry items, used for a menu's child entries.
 */
using System.Collections.Generic;

namespace Brivelin.CyCore.PlugIn
{
    public class MenuEntryList : List<MenuEntry>
    {
        public MenuEntryList()
        {
        }
    }
}
