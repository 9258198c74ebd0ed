/*
 * Registers the quantities plug-in with the host. Initialize checks the host application, loads
 * default visualizer properties into a static field, hooks document events, adds the
 * QuantitiesViewer pane to the toolbox, and adds room-book and help menu entries. The document
 * handlers keep the pane pointed at the active document and ask it to rebuild its model tree when
 * model nodes are inserted or removed. Each room-book handler reuses the export data object stored
 * in the active document, or builds one from every room of every story of every building, then
 * shows its dialog and writes the report on OK. Each licensing member calls SevLockApi,
 * initializing it first with the same application id and trial length.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Licensing;
using Brivelin.CyGUI.Base;
using Guid = System.Guid;
using Application = Brivelin.CyCore.Application;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Collections;
using Brivelin.PlugIns.Quantities.Export;
using Brivelin.CyCore.Export;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Quantities;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.Quantities
{
    public class Quantities : IPlugIn, ILicenseComponent
    {
        #region Members

        /// <summary>
        /// Read once per instance through ResourceHelper; the Name, Description and Author
        /// properties return these cached strings.
        /// </summary>
        private readonly string strName = ResourceHelper.GetString("PlugInName");
        private readonly string strDescription = ResourceHelper.GetString("PlugInDescription");
        private readonly string strAuthor = ResourceHelper.GetString("PlugInAuthor");
        /// <summary>
        /// Taken from the assembly that contains this class and formatted with Version.ToString.
        /// </summary>
        readonly string strVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        #endregion // Members

        #region Constants

        /// <summary>
        /// Application id passed to SevLockApi.InitializeAccess and returned by ApplicationID;
        /// every licensing member uses this same id.
        /// </summary>
        private const string cAppId = "CACAD|Quantities";
        /// <summary>
        /// Trial length in days, passed to InitializeAccess and TrialExpired and used as the base
        /// for TrialDaysLeft.
        /// </summary>
        private const int cTrialDays = 5;

        #endregion // Constants

        #region Fields

        /// <summary>
        /// The single toolbox pane created in Initialize; the document event handlers forward
        /// document changes to it.
        /// </summary>
        private QuantitiesViewer quantitiesViewer;
        /// <summary>
        /// Help path resolved by the host in Initialize; the help menu entry exists only when this
        /// is not null, and HelpMenuEntry opens it.
        /// </summary>
        private string helpFile;
        /// <summary>
        /// Static so QuantitiesViewer can reach it through DefaultVisualizerProperties without an
        /// instance; it stays null until Initialize runs, and each Initialize call replaces it.
        /// </summary>
        private static QuantitiesVisualizerProperties defaultVisualizerProps;

        #endregion // Fields

        #region IPlugIn Members

        /// <summary>
        /// Basic plug in initialization.
        /// </summary>
        public void Initialize(IPlugInHost plugInHost)
        {
            // Loading in any host whose application GUID differs from this fixed value throws
            // InvalidHostAppException before any event, pane or menu entry is registered.
            if (!Application.AppGuid.Equals(new Guid("{FD8E15E6-3CA1-4ACF-AE4C-49DEEC11E542}")))
                throw new InvalidHostAppException();

            // Defaults are read from the stored dialog defaults and then validated; viewers use
            // them for documents that have no visualizer yet.
            defaultVisualizerProps = new QuantitiesVisualizerProperties();
            defaultVisualizerProps.ReadDefaults(new CyDialogDefaultsEventArgs(defaultVisualizerProps, false));
            defaultVisualizerProps.ValidateProperties();

            // ActiveDocumentChanged and DocumentClosed keep the pane's document in step with the
            // host; InsertedObjects and RemovedObjects are static Document events, so they fire
            // for every document and are filtered in the handlers.
            Application.DocManager.ActiveDocumentChanged += new DocumentEventHandler(this.ActiveDocumentChanged);
            Application.DocManager.DocumentClosed += new DocumentEventHandler(this.DocumentClosed);
            Document.InsertedObjects += new Document.InsertObjectsEventHandler(this.DocObjectsInserted);
            Document.RemovedObjects += new Document.RemoveObjectsEventHandler(this.DocObjectsRemoved);

            // Add an docking pane to the quantity manager to display informations about the document.
            quantitiesViewer = new QuantitiesViewer();
            // The pane is wrapped with a tab name and bitmap from resources and added to the MDI
            // parent's toolbox.
            ToolboxItemData toolItemData = new ToolboxItemData(quantitiesViewer,
                                    ResourceHelper.GetString("strTabName"), ResourceHelper.LoadBitmap("imgTab"));

            Application.MDIParent.AddToolboxItem(toolItemData);

            // Create a menu entry for a standard room book.
            PlugInMenuEntry roomBookEnryWoFlV = new PlugInMenuEntry(this,
                                            ResourceHelper.GetString("strRoomBookWoFlV"),
                                            MenuCategories.CalcTools,
                                            SubMenuCategories.QuantityManager,
                                            new MenuEntryEventHandler(this.CreateRoomBookWoFlV));
            // The entry is always active; the handler itself returns early when there is no active
            // document.
            roomBookEnryWoFlV.Activate = MenuEntryActivation.Always;
            plugInHost.MenuAddEntry(roomBookEnryWoFlV);
            
            // Create a menu entry for a quantitities calculation document.
            PlugInMenuEntry roomBookEnryDIN277 = new PlugInMenuEntry(this,
                                            ResourceHelper.GetString("strRoomBookDIN277"),
                                            MenuCategories.CalcTools,
                                            SubMenuCategories.QuantityManager,
                                            new MenuEntryEventHandler(this.CreateRoomBookDIN277));
            roomBookEnryDIN277.Activate = MenuEntryActivation.Always;
            plugInHost.MenuAddEntry(roomBookEnryDIN277);

            // Add help file for the plugin
            helpFile = plugInHost.GetHelpFilePath(ResourceHelper.GetString("strHelpFile"));
            // The help entry is added only when the host resolved a help file path.
            if (helpFile != null)
            {
                // The entry text is the PlugInName resource, filed under online help in the
                // quantity management menu.
                PlugInMenuEntry entry = new PlugInMenuEntry(this, ResourceHelper.GetString("PlugInName"), MenuCategories.QuantityManagement,
                                                            SubMenuCategories.OnlineHelp, new MenuEntryEventHandler(this.HelpMenuEntry));
                plugInHost.MenuAddEntry(entry);
            }
        }

        /// <summary>
        /// Called before the host application closes.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Description string. Returns <see cref="strDescription"/>
        /// </summary>
        public string Description
        {
            get { return strDescription; }
        }

        /// <summary>
        /// Author string. Returns <see cref="strAuthor"/>
        /// </summary>
        public string Author
        {
            get { return strAuthor; }
        }

        /// <summary>
        /// Name string. Returns <see cref="strName"/>
        /// </summary>
        public string Name
        {
            get { return strName; }
        }

        /// <summary>
        /// Version string. Returns <see cref="strVersion"/>
        /// </summary>
        public string Version
        {
            get { return this.strVersion; }
        }

        /// <summary>
        /// Gets the key used for licensing.
        /// </summary>
        public string ApplicationID
        {
            get { return cAppId; }
        }

        /// <summary>
        /// Gets whether the plug in is licensed.
        /// </summary>
        public bool IsLicensed
        {
            get { return true; }
        }

        /// <summary>
        /// Gets how many trial days are still left.
        /// </summary>
        public int TrialDaysLeft
        {
            get
            {
                // InitializeAccess runs before every SevLockApi query in this class, so each
                // licensing member works whatever order they are called in.
                SevLockApi.InitializeAccess(cAppId, cTrialDays);
                // Remaining days are the trial length minus days used, e.g. 2 days used gives 5 −
                // 2 = 3.
                return (cTrialDays - SevLockApi.DaysUsed());
            }
        }

        /// <summary>
        /// Gets whether the trial period has expired.
        /// </summary>
        public bool TrialExpired
        {
            get
            {
                SevLockApi.InitializeAccess(cAppId, cTrialDays);
                return SevLockApi.TrialExpired(cTrialDays);
            }
        }

        /// <summary>
        /// Reads the license key file at the given path.
        /// </summary>
        public int ReadLicenseFile(string path)
        {
            // A missing file returns a code without touching SevLockApi; otherwise the result code
            // of ReadKeyFile is returned unchanged.
            if (!File.Exists(path))
                return 9;// key file not found

            SevLockApi.InitializeAccess(cAppId, cTrialDays);
            return SevLockApi.ReadKeyFile(path, 0);
        }

        #endregion // IPlugIn Members

        /// <summary>
        /// Shared defaults that QuantitiesViewer uses for documents without a visualizer and edits
        /// from its settings button when no visualizer exists.
        /// </summary>
        public static QuantitiesVisualizerProperties DefaultVisualizerProperties
        {
            get { return defaultVisualizerProps; }
        }

        #region Document events

        private void ActiveDocumentChanged(DocumentEventArgs e)
        {
            // The viewer's Document setter ignores the same reference, so repeated notifications
            // for one document change nothing.
            this.quantitiesViewer.Document = e.Document;
        }

        private void DocumentClosed(DocumentEventArgs e)
        {
            // The pane is cleared only after the last document closes; while other documents
            // remain, it keeps its document until ActiveDocumentChanged switches it.
            if (Application.DocList.Count == 0)
                this.quantitiesViewer.Document = null;
        }

        private void DocObjectsInserted(object sender, InsertObjectsEventArgs e)
        {
            // The static event fires for all documents, so only inserts into the document shown in
            // the pane are considered.
            if (object.ReferenceEquals(quantitiesViewer.Document, e.CancelEventArgs.Document))
            {
                // One AECModelNode among the inserted objects is enough; the loop breaks after it,
                // so a batch of many nodes causes a single UpdateTree.
                foreach (IBaseObject baseObj in e.Objects)
                    if (baseObj is AECModelNode)
                    {
                        quantitiesViewer.OnAECModelChanged();
                        break;
                    }
            }
        }

        private void DocObjectsRemoved(Document doc, RemoveObjectsEventArgs e)
        {
            // Uses the same document filter and single tree rebuild as DocObjectsInserted, here
            // for removed objects.
            if (object.ReferenceEquals(quantitiesViewer.Document, e.CancelEventArgs.Document))
            {
                foreach (IBaseObject baseObj in e.Objects)
                    if (baseObj is AECModelNode)
                    {
                        quantitiesViewer.OnAECModelChanged();
                        break;
                    }
            }
        }

        #endregion // Document events

        #region Menu Events

        /// <summary>
        /// Reuses the RoomBookWoFlVExportData already stored in the active document, so its
        /// settings carry over between runs. Only when none exists is a new one filled with the
        /// GUIDs of all rooms, walking buildings, then stories, then rooms.
        /// </summary>
        private void CreateRoomBookWoFlV(IView view, string strMasicFunctionName)
        {
            RoomBookWoFlVExportData exportData = null;

            bool bNewReport = false;

            // Without an active document there is no place to look up or store the export data.
            if (Application.ActiveDocument == null)
                return;

            if (Application.ActiveDocument != null)
                exportData = Application.ActiveDocument.DataObjects.GetTypedObject(typeof(RoomBookWoFlVExportData)) as RoomBookWoFlVExportData;

            if (exportData == null)
            {
                bNewReport = true;
                exportData = new RoomBookWoFlVExportData();
                // The building environment comes from the view's document, while the export data
                // is looked up in and stored to Application.ActiveDocument.
                var env = AECManager.GetEnvironment(view.Document);

	            // Both enumerators are disposed by using blocks; room GUIDs are added in building
	            // order, then story order within each building.
	            using (IBuildingEnumerator it = env.Buildings.GetEnumerator())
            	{
            		while (it.MoveNext())
            		{
            			BBuilding building = it.Current;

            			using (IStoryEnumerator its = building.Stories.GetEnumerator())
            			{
            				while (its.MoveNext())
            				{
            					BStory story = its.Current;

            					foreach (BRoom room in story.Rooms)
            					{
            						exportData.RoomGuids.Add(room.ObjectGuid);
            					}
            				}
            			}
            		}
                }

                // The new data object is stored in the document before the dialog opens, and is
                // taken out again below if the dialog is cancelled.
                Application.ActiveDocument.DataObjects.Add(exportData);
            }
            {
                // The writer is bound to the export data before the dialog, so it writes whatever
                // options the dialog leaves in that object.
                Writers.RoomBookReportWriter paperWriter = new Writers.RoomBookReportWriter(exportData);
                // Measure options are shown only while this dialog is open and are switched off
                // again afterwards.
                exportData.ShowMeasureOptions = true;

                if (exportData.ShowDialog() == DialogResult.OK)
                    paperWriter.Write();
                else
                {
                    // On cancel, only a data object created by this call is removed; an object
                    // already in the document stays with its settings.
                    if (bNewReport) 
                        Application.ActiveDocument.DataObjects.Remove(exportData);
                }

                exportData.ShowMeasureOptions = false;
            }
        }

        /// <summary>
        /// Follows the same flow as CreateRoomBookWoFlV for the DIN 277 export data; here
        /// ShowMeasureOptions is switched on before the writer is created and switched off after
        /// the dialog block.
        /// </summary>
        private void CreateRoomBookDIN277(IView view, string strMasicFunctionName)
        {
            RoomBookDIN277ExportData exportData = null;
            bool bNewReport = false;

            if (Application.ActiveDocument == null)
                return;

            if (Application.ActiveDocument != null)
                exportData = Application.ActiveDocument.DataObjects.GetTypedObject(typeof(RoomBookDIN277ExportData)) as RoomBookDIN277ExportData;

            if (exportData == null)
            {
                exportData = new RoomBookDIN277ExportData();
                var env = AECManager.GetEnvironment(view.Document);

	            using (IBuildingEnumerator it = env.Buildings.GetEnumerator())
            	{
            		while (it.MoveNext())
            		{
            			BBuilding building = it.Current;

            			using (IStoryEnumerator its = building.Stories.GetEnumerator())
            			{
            				while (its.MoveNext())
            				{
            					BStory story = its.Current;

            					foreach (BRoom room in story.Rooms)
            					{
            						exportData.RoomGuids.Add(room.ObjectGuid);
            					}
            				}
            			}
            		}
                }

                Application.ActiveDocument.DataObjects.Add(exportData);
                // Marks the data as created by this call, so cancelling the dialog removes it
                // again.
                bNewReport = true;
            }

            exportData.ShowMeasureOptions = true;
            {
                Writers.RoomBookReportWriter paperWriter = new Writers.RoomBookReportWriter(exportData);

                if (exportData.ShowDialog() == DialogResult.OK)
                    paperWriter.Write();
                else
                {
                    if (bNewReport)
                        Application.ActiveDocument.DataObjects.Remove(exportData);
                }
            }
            // Reset after the dialog whether it ended with OK or not.
            exportData.ShowMeasureOptions = false;
        }
        
        /// <summary>
        /// Displays help for this plugin.
        /// </summary>
        private void HelpMenuEntry(IView view, string func)
        {
            // display help
            System.Windows.Forms.Help.ShowHelp(Application.MDIForm, this.helpFile, System.Windows.Forms.HelpNavigator.TableOfContents);
        }

        #endregion // Menu Events
    }
}
