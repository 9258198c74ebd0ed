/*
 * Exports every selected 2D view of a document to its own AutoCAD file in one run. BatchOutput
 * collects the views and seeds the shared data, then shows a two-page wizard. When the wizard
 * finishes with OK, OnWizardFinished finds the writer registered for ".dwg", merges each view's
 * layer objects and writes one auto-numbered file per view while a progress dialog runs. The two
 * static fields hold the wizard data from the start of BatchOutput until the wizard's Disposed
 * handler clears them.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Views;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.IO;

namespace Brivelin.PlugIns.DxfExport {
	/// <summary>
	/// Brivelin BatchOutputWizard class
	/// </summary>
	public sealed class BatchOutputWizard {

        /// <summary>
        /// These are static so the static event handlers can reach the data that the wizard pages
        /// edit.
        /// </summary>
        static ChooseViewsData chooseViewsData;
        static BatchExportData batchExportData;

		/// <summary>
		/// The private constructor prevents instances; the class is used only through BatchOutput.
		/// </summary>
		private BatchOutputWizard() {
		}

        public static void BatchOutput(Document doc) {
            if (doc == null) {
                return;
            }
            // Only views whose manager type is ViewMan2D are offered for selection.
            TypeList types = new TypeList(1);
            types.Add(typeof(ViewMan2D));
            ViewSelectionList viewSelection = new ViewSelectionList(doc, types);
            // With no 2D views there is nothing to export, so a message is shown and no wizard
            // opens.
            if (viewSelection.Count == 0) {
                MessageBox.Show(ResourceHelper.GetString("msgNoViewsAvailable"), ResourceHelper.GetString("strBatchOutputTitle"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

			// data just to be shared among the dialogs
            chooseViewsData = new ChooseViewsData(viewSelection);
            batchExportData = new BatchExportData();
            batchExportData.ReadDefaults(new CyDialogDefaultsEventArgs(batchExportData, false));
            
            // The wizard receives the view choice first and the export settings second.
            CyDialogDataList dataList = new CyDialogDataList(null, 2);
			dataList.Add(chooseViewsData);
            dataList.Add(batchExportData);

            CyWizard wizard = new CyWizard();
            wizard.Text = ResourceHelper.GetString("strBatchOutputTitle");
            wizard.FinishedDialog += new CyFinishDialogEventHandler(OnWizardFinished);
            wizard.Disposed += new EventHandler(OnWizardDisposed);
            wizard.ShowDialog(CyCore.Application.MDIWindow, dataList);

            // Dispose raises Disposed, and OnWizardDisposed then detaches both handlers and sets
            // both static fields to null.
            wizard.Dispose();
        }

		// cleanup
        private static void OnWizardDisposed(object sender, EventArgs e) {
            CyWizard wizard = sender as CyWizard;
            if (wizard != null) {
                wizard.FinishedDialog -= new CyFinishDialogEventHandler(OnWizardFinished);
                wizard.Disposed -= new EventHandler(OnWizardDisposed);
            }
            chooseViewsData = null;
            batchExportData = null;
        }

		// the work starts here
        private static void OnWizardFinished(object sender, CyFinishDialogEventArgs e) {
            if (e.Result == DialogResult.OK) {
				if (chooseViewsData == null || batchExportData == null) {
					return;
				}
                // The name "x.dwg" only carries the extension used to find the writer; a writer
                // that is not an AcadDrawingWriter ends the export silently.
                AcadDrawingWriter file = IOManager.IORegistry[CyFileType.V2D].FindWriterByExtension("x.dwg") as AcadDrawingWriter;
                if (file == null) {
                    return;
                }

                CyProgressDialog batchProgress = new CyProgressDialog();
                batchProgress.Text = ResourceHelper.GetString("strBatchOutputTitle");
                batchProgress.OverallText = ResourceHelper.GetString("strBatchOutputProgress");
                // The maximum counts only selected views, and each written file adds 1. For
                // example, with 5 views of which 3 are selected, the bar reaches 3 of 3.
                batchProgress.OverallMaximum = chooseViewsData.ViewSelection.SelectionCount;
                batchProgress.OverallValue = 0;
                batchProgress.ShowBothBars = false;
                batchProgress.Show(sender as IWin32Window);
                try {
                    file.BatchExportData = batchExportData;
                    // The number goes up only for views that are actually written, so skipped
                    // views leave no gaps. For example, starting at 1 with views 0 and 2 selected
                    // gives numbers 1 and 2.
                    int nextAutoNumber = batchExportData.AutoNumberStartWith;
                    for (int i = 0; i < chooseViewsData.ViewSelection.Count; i++) {
                        IView view = chooseViewsData.ViewSelection.GetView(i);
                        if (view == null) {
                            continue;
                        }
                        if (!chooseViewsData.ViewSelection.IsSelected(i)) {
                            continue;
                        }
                        ViewMan2D viewMan = view.ViewMap.ViewMan as ViewMan2D;
                        if (viewMan == null) {
                            continue;
                        }
                        // The current manager is set before the names are built from
                        // batchExportData.
                        batchExportData.CurrentViewMan = viewMan;
                        string filename = batchExportData.GetViewName(view, nextAutoNumber);
                        filename = batchExportData.GetFileNameForExport(filename);

                        // collect the objects from all layers in the view
                        V2DObjectList objects = new V2DObjectList();
                        // The objects of all layers are merged into one list, so each view becomes
                        // a single file.
                        foreach (BaseObjectV2DObjectListPair layer in viewMan.ObjectV2DDictionary) {
                            objects.AddRange(layer.Value);
                        }

                        file.Write(objects, filename);
                        nextAutoNumber++;
                        batchProgress.OverallValue += 1;
                    }
                }
                finally {
                    // The progress dialog closes even if a write throws.
                    batchProgress.Close();
                }
            }
        }
	}
}
