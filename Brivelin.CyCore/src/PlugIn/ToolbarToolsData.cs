/*
 * Plain data holder that describes the tools a plug-in supplies for one application toolbar, with
 * their images and click handlers. Only the toolbar is fixed, at construction. Every other value
 * can be set later: they start as null, except DocumentRelated, which starts true.
 */
using System.Windows.Forms;
using cy = Brivelin.CyPlugIn;

namespace Brivelin.CyCore.PlugIn
{
    public class ToolbarToolsData
    {
        #region Variablen

        /// <summary>
        /// Set only in the constructor.
        /// </summary>
        private readonly ApplicationToolbars applicationToolbar;
        private cy.IPlugIn parentPlugIn;
        private ImageList toolbarToolsImageList;
        private ToolsDataList toolbarTools;
        private ToolClickEventHandler toolbarToolClickHandler;
        private ToolRightClickEventHandler toolbarToolRightClickHandler;
        /// <summary>
        /// Starts true until a caller sets it.
        /// </summary>
        private bool documentRelated = true;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Only the toolbar is set here; the tool list, images and handlers stay null until they
        /// are assigned.
        /// </summary>
        public ToolbarToolsData(ApplicationToolbars applicationToolbar)
        {
            this.applicationToolbar = applicationToolbar;
        }

        #endregion

        #region gettet und settet

        public ApplicationToolbars ApplicationToolbar
        {
            get { return this.applicationToolbar; }
        }

        public cy.IPlugIn ParentPlugIn
        {
            get { return this.parentPlugIn; }
            set { this.parentPlugIn = value; }
        }

        public ImageList ToolbarToolsImageList
        {
            get { return this.toolbarToolsImageList; }
            set { this.toolbarToolsImageList = value; }
        }

        public ToolsDataList ToolbarTools
        {
            get { return this.toolbarTools; }
            set { this.toolbarTools = value; }
        }

        /// <summary>
        /// Stored as given; this class never calls it.
        /// </summary>
        public ToolClickEventHandler ToolbarToolClickHandler
        {
            get { return this.toolbarToolClickHandler; }
            set { this.toolbarToolClickHandler = value; }
        }

        public ToolRightClickEventHandler ToolbarToolRightClickHandler
        {
            get { return this.toolbarToolRightClickHandler; }
            set { this.toolbarToolRightClickHandler = value; }
        }

        public bool DocumentRelated
        {
            get { return this.documentRelated; }
            set { this.documentRelated = value; }
        }
        #endregion
    }
}
