/*
 * Connects one writer and one of its file types to a command in the host menu. The constructor
 * registers the command under the output category's export and save submenus, labelled with the
 * file type's description. When the host invokes the command, the entry raises MenuEntryClick with
 * itself and the active view, so a handler can read the writer and file type from the sender.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyGUI;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Files;
using Brivelin.CyVisu.Public;

namespace Brivelin.Plugins.Export3D
{
    public class Export3DMenuEntry
    {
        private IWriter m_writer;
        private FileTypeDescription m_desc;

        public delegate void MenuEntryClickEventHandler(Export3DMenuEntry sender, IView activeView);
        private MenuEntryClickEventHandler _MenuEntryClickEvent;

        public Export3DMenuEntry(IPlugIn plugIn, IPlugInHost plugInHost, IWriter writer, FileTypeDescription desc)
        {
            this.m_writer = writer;
            this.m_desc = desc;

            // The entry is registered with the host as soon as it is constructed, so creating an
            // instance is enough to add the menu command.
            var entry = new PlugInMenuEntry(plugIn
                                       , desc.Description
                                       , MenuCategories.Output
                                       , SubMenuCategories.Export | SubMenuCategories.Save
                                       , _MenuEntryClick);

            plugInHost.MenuAddEntry(entry);
        }

        public IWriter Writer
        {
            get { return m_writer; }
        }

        public FileTypeDescription Description
        {
            get { return m_desc; }
        }

        public event MenuEntryClickEventHandler MenuEntryClick
        {
            add { _MenuEntryClickEvent += value; }
            remove { _MenuEntryClickEvent -= value; }
        }

        /// <summary>
        /// The host's entry name is ignored, and a click with no subscribers does nothing.
        /// </summary>
        private void _MenuEntryClick(IView activeView, string entryName)
        {
            if (_MenuEntryClickEvent != null)
                _MenuEntryClickEvent(this, activeView);
        }
    }
}
