/*
 * Adds a report-export menu entry to the host and, when it is clicked, runs the item-list report
 * for the active view's document. The click handler looks for an ItemListReportData already stored
 * in the document's DataObjects and shows its dialog. On first confirmation it stores a new one in
 * the document. It then passes the objects that ObjectSelector picks for the chosen SearchOptions,
 * together with that same settings object, to ItemListReportWriter. The settings therefore stay
 * with the document from one click to the next.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyCore.Export;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu;
using Brivelin.CyGUI.Controls.Design;
using Brivelin.CyCore;

using Infragistics.Win.UltraWinEditors;

using ItemListExport;

namespace Brivelin.PlugIns.ItemList
{
    public class ItemList : CyPlugIn.IPlugIn
    {
        private  static int imgItemList;
        private  static int imgItemListDialog;

        private static ImageList imagelist1 = new ImageList();

        private readonly string mName = ResourceHelper.GetString("strPlugInName");
        private readonly string mDescription = ResourceHelper.GetString("strPlugInDescription");
        private readonly string mAuthor = ResourceHelper.GetString("strPlugInAuthor");
        /// <summary>
        /// Taken from the assembly that contains this code, so Version follows the plug-in
        /// assembly's version.
        /// </summary>
        private readonly string mVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public ItemList()
        {
            imagelist1.TransparentColor = System.Drawing.Color.Magenta;
            // Clearing first keeps the shared static list at two images however many instances are
            // built, so the stored indices are always 0 and 1.
            imagelist1.Images.Clear();
            imgItemList = imagelist1.Images.Add(ResourceHelper.LoadBitmap("imgItemList"), imagelist1.TransparentColor);
            imgItemListDialog = imagelist1.Images.Add(ResourceHelper.LoadBitmap("imgItemListDialog"), imagelist1.TransparentColor);
        }

        public void Initialize(CyPlugIn.IPlugInHost plugInHost)
        {
            Brivelin.CyCore.PlugIn.PlugInMenuEntry itemListMenueEntry = new Brivelin.CyCore.PlugIn.PlugInMenuEntry(this, ResourceHelper.GetString("menuMeshObjectExport"),
                                                                                                        Brivelin.CyCore.PlugIn.MenuCategories.Export,
                                                                                                        Brivelin.CyCore.PlugIn.SubMenuCategories.ReportExport,
                                                                                                        new Brivelin.CyCore.PlugIn.MenuEntryEventHandler(ItemsList_Click
                                                                                                        ));
            // Only this one entry is registered; the host passes the view and popup id to
            // ItemsList_Click when the entry is invoked.
            plugInHost.MenuAddEntry(itemListMenueEntry);
        }


        private void ItemsList_Click(CyCore.IView view, string popupId)
        {
            // Only objects whose runtime type is exactly BMeshObject pass the ObjectSelector
            // filters.
            Brivelin.CyCore.Collections.TypeList meshTypeList = new Brivelin.CyCore.Collections.TypeList (1);
            meshTypeList.Add(typeof(BMeshObject));

            // Built before the dialog runs; it keeps the document and reads the search option only
            // when GetObjectList is called.
            ObjectSelector dialog = new ObjectSelector(meshTypeList, view.Document);

            ItemListReportData itemListReportData = new ItemListReportData();
            Boolean ask = false; //Eintrag schon vorhanden
            // Reuses the first settings object whose runtime type is exactly ItemListReportData,
            // so earlier choices reappear in the dialog; subclasses do not match.
            foreach (CyGUI.Base.CyDialogData dialogData in view.Document.DataObjects)
            {
                if (dialogData.GetType() ==  typeof(ItemListReportData)) 
                {
                    itemListReportData = dialogData as ItemListReportData;
                    ask = true;
                    break;
                }
            }
            

            // Objects are gathered with the search option chosen in the dialog. The writer shares
            // this settings object, so a changed DataFile applies now.
            DialogResult result = itemListReportData.ShowDialog();


            // A reused settings object is already in DataObjects, so only a newly created one is
            // added, and only on OK; cancelling leaves the document unchanged.
            if (result == DialogResult.OK && ask == false)
            {
                view.Document.DataObjects.Add(itemListReportData);
            }

            // Runs only when the dialog was confirmed.
            if (result == DialogResult.OK)
            {
                // SearchOptions is read after the dialog closes, so the object list reflects the
                // option just confirmed.
                ItemListReportWriter createReport = new ItemListReportWriter ( dialog.GetObjectList(itemListReportData.SearchOptions), itemListReportData);
                createReport.Write();
            }

        }

        public void Dispose()
        {
        }

        public string Description 
        {
            get 
            {
                return mDescription; 
            }
        }

        public string Author 
        {
            get                 
            {
                return mAuthor;
            }
        }    
        
        public string Name 
        {
            get
            {
                return mName;
            }
        }

        public string Version
        {
            get 
            {
                return mVersion;
            }
        }

    }
}
