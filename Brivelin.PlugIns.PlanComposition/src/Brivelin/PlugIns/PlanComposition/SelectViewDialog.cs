/*
 * Lets the user pick one of the document's views in a modal dialog and preview it before choosing.
 * The caller sets CurrentDocument before the dialog starts. On initialization, the views that have
 * a view map, whose view manager isn't a ViewManPlan and whose map isn't a ViewMap3D go into the
 * list box and a parallel views list, so both share indexes. Each selection builds a preview view
 * map for that index on first use, keeps it in viewMaps, and records the source view's own map as
 * SelectedViewMap. When the dialog finishes, every preview map that was created is removed from
 * its view manager.
 */
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.PlanComposition.Plan;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.Misc;
using System;
using Brivelin.CyCore.Collections;
using System.Drawing;
using Brivelin.CyCore.Graphics3D;
using Brivelin.CyMath;
using Brivelin.CyCore.V2D;

namespace Brivelin.PlugIns.PlanComposition
{
    /// <summary>
    /// Select View Dialog.
    /// </summary>
    public class SelectViewDialog : CyDialog
    {
        /// <summary>
        /// The document.
        /// </summary>
        private Document document;
        /// <summary>
        /// View collection.
        /// </summary>
        private Brivelin.CyCore.Collections.ViewCollList views = new Brivelin.CyCore.Collections.ViewCollList();
        /// <summary>
        /// View map list.
        /// </summary>
        private IViewMap[] viewMaps;
        /// <summary>
        /// Selected view map.
        /// </summary>
        private IViewMap selectedViewMap;
        /// <summary>
        /// Client rectangle height.
        /// </summary>
        private int clientRectHeight;
        /// <summary>
        /// Client rectangle width.
        /// </summary>
        private int clientRectWidth;
        /// <summary>
        /// Designer components.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// List box with view names.
        /// </summary>
        private ListBox listBoxViewNames;
        /// <summary>
        /// View group box.
        /// </summary>
        private UltraGroupBox groupBoxViews;
        /// <summary>
        /// View preview control.
        /// </summary>
        private ViewPreview viewPreview;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SelectViewDialog() : base(DialogCreateFlags.Modal | DialogCreateFlags.AutoRelease) {
            this.InitializeComponent();
        }

        /// <summary>
        /// The current document.
        /// </summary>
        public Document CurrentDocument {
            get {
                return this.document;
            }
            set {
                this.document = value;
            }
        }
        /// <summary>
        /// The selected view map.
        /// </summary>
        public IViewMap SelectedViewMap {
            get {
                return this.selectedViewMap;
            }
        }

        /// <summary>
        /// Initializes dialog.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Dialog initialization arguments.</param>
        private void SelectViewDialog_InitDialog(object sender, CyInitDialogEventArgs e) {
            // A missing document throws, so CurrentDocument must be set before the dialog is
            // shown.
            if (this.document == null) {
                throw new BaseNullReferenceException("document");
            }
            foreach (IView iView in this.document.Views) {
                // Views go into the views list and the list box in the same step, so an item's
                // list index is also its index in views and viewMaps.
                if (iView != null && iView.ViewMap != null && !(iView.ViewMap.ViewMan is ViewManPlan) && !(iView.ViewMap is ViewMap3D)) {
                    this.views.Add(iView);
                    this.listBoxViewNames.Items.Add(iView.ViewName);
                }
            }
            // With no views, a placeholder entry is shown and the controls are disabled. viewMaps
            // stays null, and since views is empty, selecting the placeholder only hides the
            // preview.
            if (this.listBoxViewNames.Items.Count <= 0) {
                string str = ResourceHelper.GetString("strNoViewsAvailable");
                this.listBoxViewNames.Items.Add(str);
                this.listBoxViewNames.Enabled = false;
                this.viewPreview.Enabled = false;
            }
            else {
                this.viewMaps = new IViewMap[this.listBoxViewNames.Items.Count];
            }
            // The preview's starting client size is kept because each selection later resizes the
            // preview, and every fit must start from the original space.
            this.clientRectHeight = this.viewPreview.ClientRectangle.Height;
            this.clientRectWidth = this.viewPreview.ClientRectangle.Width;
        }

        /// <summary>
        /// Finishes dialog.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Finish dialog arguments.</param>
        private void SelectViewDialog_FinishedDialog(object sender, CyFinishDialogEventArgs e) {
            // Only maps built for previews are stored here; the source views' own maps are not in
            // this array.
            if (this.viewMaps != null) {
                foreach (IViewMap iViewMap in this.viewMaps) {
                    if (iViewMap != null) {
                        ViewMan viewMan = iViewMap.ViewMan;
                        if (viewMan != null) {
                            viewMan.Remove(iViewMap);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// View preview.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void listBoxViewNames_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = this.listBoxViewNames.SelectedIndex;
            // Indexes outside views, including -1 when nothing is selected, hide the preview.
            if (selectedIndex >= 0 && selectedIndex < this.views.Count) {
                this.viewPreview.Visible = true;
                IView iView = this.views[selectedIndex];
                // These early returns leave the preview visible and the previous SelectedViewMap
                // unchanged.
                if (iView == null || iView.ViewMap == null) {
                    return;
                }
                ViewManGeo viewManGeo = iView.ViewMap.ViewMan as ViewManGeo;
                if (viewManGeo == null) {
                    return;
                }
                if (viewManGeo is ViewMan2D) {
                    Rectangle rectangle;
                    // The 2D preview map is created once per index and takes the source view's
                    // view foil and active foil.
                    if (this.viewMaps[selectedIndex] == null) {
                        this.viewMaps[selectedIndex] = new ViewMap2D(this.viewPreview.View, (ViewMan2D)viewManGeo);
                        ((ViewMap2D)this.viewMaps[selectedIndex]).ViewFoil = iView.ViewMap.ViewFoil;
                        ((ViewMap2D)this.viewMaps[selectedIndex]).ActiveFoil = iView.ViewMap.ActiveFoil;
                    }
                    // The preview area is fitted to the source window's aspect ratio, here with a
                    // 300 by 200 preview. A 400 by 100 window (ratio 4) gives 300 by 75, and ratio
                    // 1.2 first gives height 250, too tall, so it becomes 240 by 200. A 100 by 400
                    // window (ratio 0.25) gives 50 by 200, and a square one gives 200 by 200.
                    // Without a view form, the whole area is used.
                    rectangle = new Rectangle(0, 0, this.clientRectWidth, this.clientRectHeight);
                    if (iView.ViewMap.ViewForm != null) {
                        Rectangle clientRectangle = iView.ViewMap.ViewForm.ClientRectangle;
                        float aspectRatio = (float)clientRectangle.Width / (float)iView.ViewMap.ViewForm.ClientRectangle.Height;
                        if (aspectRatio > 1f) {
                            rectangle.Height = (int)((float)this.clientRectWidth / aspectRatio);
                            if (rectangle.Height > this.clientRectHeight) {
                                rectangle.Height = this.clientRectHeight;
                                rectangle.Width = (int)((float)this.clientRectHeight * aspectRatio);
                            }
                        }
                        else if (aspectRatio < 1f) {
                            rectangle.Width = (int)((float)this.clientRectHeight * aspectRatio);
                            if (rectangle.Width > this.clientRectWidth) {
                                rectangle.Width = this.clientRectWidth;
                                rectangle.Height = (int)((float)this.clientRectWidth / aspectRatio);
                            }
                        }
                        else {
                            rectangle.Width = (rectangle.Height = Math.Min(this.clientRectWidth, this.clientRectHeight));
                        }
                    }
                    // The source view's current viewport corners rebuild the preview's co-ordinate
                    // transform on every selection, so a reused 2D preview map still follows later
                    // changes to the source view.
                    Vector2 vector;
                    Vector2 vector2;
                    ((ViewMap2D)iView.ViewMap).ViewPortViewManC(out vector, out vector2);
                    ViewMap2D.CoordTrans coordTrans = default(ViewMap2D.CoordTrans);
                    coordTrans.Construct(rectangle, new Vector3(vector), new Vector3(vector2));
                    ((ViewMap2D)this.viewMaps[selectedIndex]).InitViewMap(coordTrans);
                    // The preview control is resized to the fitted area and redrawn at once.
                    this.viewPreview.ViewMap = this.viewMaps[selectedIndex];
                    this.viewPreview.ClientSize = new Size(rectangle.Width, rectangle.Height);
                    this.viewPreview.Invalidate();
                    this.viewPreview.Update();
                }
                else if (viewManGeo is ViewMan3D) {
                    // A 3D preview map is set up only on first selection. All objects are
                    // inserted, the foil's VisuProps and SunAndMoonProps are applied, and the
                    // source view's viewpoint is copied when one is returned; later selections
                    // reuse the map as it is.
                    if (this.viewMaps[selectedIndex] == null) {
                        ViewMap3D viewMap3D = new ViewMap3D(this.viewPreview.View, viewManGeo);
                        this.viewMaps[selectedIndex] = viewMap3D;
                        this.viewPreview.ViewMap = viewMap3D;
                        viewMap3D.ViewFoil = iView.ViewMap.ViewFoil;
                        viewMap3D.ActiveFoil = iView.ViewMap.ActiveFoil;
                        viewManGeo.InsertAllObjects();
                        viewMap3D.InitViewMap(new Vector3(), new Vector3());
                        ((BView3D)viewMap3D.ViewFoil).VisuProps.ApplyToViewMap(viewMap3D);
                        ((BView3D)viewMap3D.ViewFoil).SunAndMoonProps.ApplyToViewMap(viewMap3D);
                        BViewPoint bviewPoint = ((ViewMap3D)iView.ViewMap).ExtractViewPoint();
                        if (bviewPoint != null) {
                            viewMap3D.SetViewpoint(bviewPoint);
                        }
                    }
                    else {
                        this.viewPreview.ViewMap = this.viewMaps[selectedIndex];
                    }
                    this.viewPreview.Invalidate();
                    this.viewPreview.Update();
                }
                // The caller gets the source view's own map, not the preview map; a ViewManGeo
                // that is neither 2D nor 3D still records it, without a preview.
                this.selectedViewMap = iView.ViewMap;
                return;
            }
            this.viewPreview.Visible = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes component.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(SelectViewDialog));
            this.listBoxViewNames = new ListBox();
            this.groupBoxViews = new UltraGroupBox();
            this.viewPreview = new ViewPreview();
            groupBoxViews.BeginInit();
            groupBoxViews.SuspendLayout();
            SuspendLayout();

            listBoxViewNames.FormattingEnabled = true;
            componentResourceManager.ApplyResources(this.listBoxViewNames, "lbxViews");
            listBoxViewNames.Name = "lbxViews";
            listBoxViewNames.SelectedIndexChanged += new EventHandler(listBoxViewNames_SelectedIndexChanged);
            groupBoxViews.Controls.Add(this.listBoxViewNames);

            componentResourceManager.ApplyResources(this.groupBoxViews, "grpViews");
            groupBoxViews.Name = "grpViews";
            viewPreview.ActiveFoil = null;
            viewPreview.BackColor = SystemColors.Window;
            viewPreview.BorderStyle = BorderStyle.FixedSingle;
            viewPreview.Document = null;
            componentResourceManager.ApplyResources(this.viewPreview, "viewPreview");
            viewPreview.Name = "viewPreview";
            viewPreview.ViewMap = null;
            viewPreview.ViewName = "ViewPreview";
            componentResourceManager.ApplyResources(this, "$this");
            Controls.Add(this.viewPreview);
            Controls.Add(this.groupBoxViews);
            Name = "SelectViewDialog";
            InitDialog += new CyInitDialogEventHandler(SelectViewDialog_InitDialog);
            FinishedDialog += new CyFinishDialogEventHandler(SelectViewDialog_FinishedDialog);
            Controls.SetChildIndex(this.groupBoxViews, 0);
            Controls.SetChildIndex(this.viewPreview, 0);
            groupBoxViews.EndInit();
            groupBoxViews.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
