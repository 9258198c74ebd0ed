/*
 * Toolbox pane that lets the user pick AEC model nodes in one tree and quantity types in another,
 * and keeps a BQuantitiesVisualizer in the current document in step with those choices. Setting
 * Document loads the checked nodes and visibilities from that document's visualizer, or from the
 * plug-in's default properties when there is none. Whenever either tree changes,
 * OnQuantitiesVisibilityOrCheckChanged finds or creates the visualizer and copies the choices into
 * it, or removes it when nothing is left to show; view-manager updates are wrapped in a
 * disable/enable pair. ShowDetails builds a text report of formulas and results for each visible
 * quantity type and shows it in a modal DetailsForm.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Quantities;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.Quantities;

namespace Brivelin.PlugIns.Quantities
{
    /// <summary>
    /// Tool box pane to choose model nodes and quantities to be visualized.
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    public class QuantitiesViewer : UserControl
    {
        /// <summary>
        /// The AECModelTree
        /// </summary>
        private AECModelTree aecModelTree;

        /// <summary>
        /// Scope information.
        /// </summary>
        private Label lblScope;

        /// <summary>
        /// The settings button
        /// </summary>
        private Button btnSettings;

        /// <summary>
        /// Choice information.
        /// </summary>
        private Label lblChoice;

        /// <summary>
        /// The QuantitiesVisibilityTree
        /// </summary>
        private QuantitiesVisibilityTree quantitiesVisibilityTree;

        /// <summary>
        /// The details button
        /// </summary>
        private Button btnDetails;

        /// <summary>
        /// The current document.
        /// </summary>
        private Document document;

        #region Construction

        /// <summary>
        /// The tree events are hooked after InitializeComponent creates the controls; both route to
        /// OnQuantitiesVisibilityOrCheckChanged.
        /// </summary>
        public QuantitiesViewer()
        {
            InitializeComponent();

            aecModelTree.CheckedItemsChanged += new EventHandler(aecModelTree_CheckedNodesChanged);
            quantitiesVisibilityTree.VisibilitiesChanged += new EventHandler(quantitiesVisibilityTree_VisibilitiesChanged);
        }

        #endregion // Construction

        /// <summary>
        /// Gets and sets the current document.
        /// </summary>
        [Browsable(false)]
        public Document Document
        {
            get { return document;  }
            set
            {
                // Assigning the document that is already set does nothing, so repeated activation
                // events do not reset the trees.
                if (!object.ReferenceEquals(document, value))
                {
                    document = value;
                    // The model tree always follows the document, including when it is set to
                    // null.
                    aecModelTree.Document = document;

                    if (document != null)
                    {
                        BQuantitiesVisualizer viz = FindQuantitiesVisualizer();
                        if (viz != null)
                        {
                            // When the document already has a visualizer, both trees show the
                            // choices saved in it.
                            aecModelTree.CheckedItems = viz.VisualizerProps.CheckedModelNodes;
                            quantitiesVisibilityTree.Visibilities = viz.VisualizerProps.Visibilities;
                        }
                        else
                        {
                            // With no visualizer, nothing is checked and the visibility tree shows
                            // the plug-in's default visibilities.
                            aecModelTree.CheckedItems = null;
                            quantitiesVisibilityTree.Visibilities = Quantities.DefaultVisualizerProperties.Visibilities;
                        }
                    }
                    else
                        quantitiesVisibilityTree.Visibilities = null;
                }
            }
        }

        /// <summary>
        /// Event handler to be called, when AECModelNodes in documents has changed (e.g. something was added, renamed, removed)
        /// </summary>
        public void OnAECModelChanged()
        {
            // Called by the plug-in when model nodes are inserted into or removed from the
            // document shown in this pane.
            aecModelTree.UpdateTree();
        }

        /// <summary>
        /// Shows details of all checked quantites.
        /// </summary>
        public void ShowDetails()
        {
            // The form opens in every case: with empty text when there is no visualizer, and with
            // the form's own initial text when the visualizer has no properties.
            DetailsForm form = new DetailsForm();

            BQuantitiesVisualizer visualizer = FindQuantitiesVisualizer();
            if (visualizer != null)
            {
                QuantitiesVisualizerProperties visProp = visualizer.VisualizerProps;
                if (visProp != null)
                {
                    StringBuilder builder = new StringBuilder();
                    // Objects under the checked nodes are fetched once and scanned again for each
                    // visible quantity type.
                    BaseObjectCollList baseObjects = visProp.GetBaseObjectsFromSelectedNodes();

                    foreach (QuantitiesVisibility visibility in visProp.Visibilities)
                    {
                        if (visibility.Visible)
                        {
                            // Each visible type starts with a blank line, then its name, then a
                            // line of '=' as long as the name (a 5-character name gets 5), then a
                            // blank line.
                            builder.AppendLine(string.Empty);
                            builder.AppendLine(visibility.SubTypeName);
                            for (int i = 0; i < visibility.SubTypeName.Length; i++)
                                builder.Append("=");

                            builder.Append(Environment.NewLine);
                            builder.AppendLine(string.Empty);

                            foreach(IBaseObject baseObj in baseObjects)
                            {
                                // Only foils among the selected objects are scanned; the elements
                                // on each foil's BaseObjectList are the ones whose quantities are
                                // reported.
                                BFoil foil = baseObj as BFoil;
                                if (foil != null)
                                {
									bool bFirst = true;
                                	// A foil with no name and no document gets a heading for each
                                	// matching element, taken from that element's DialogTitle; any
                                	// other foil gets one heading, from NameExtended, before its
                                	// first matching element.
                                	bool bShowBaseObjTitle = 
                                			String.IsNullOrEmpty(foil.Name)
                                			&& foil.Document == null;
										                        	
                                    foreach(IBaseObject baseObjInner in  foil.BaseObjectList)
                                    {
                                        Type t = baseObjInner.GetType();
                                        // Matches the visibility's base object type exactly or any
                                        // subclass of it.
                                        if (t == visibility.BaseObjectType || t.IsSubclassOf(visibility.BaseObjectType))
                                        {
										    if (bFirst || bShowBaseObjTitle)
										    {
												if (bShowBaseObjTitle)
												{
                                        			builder.AppendLine(baseObjInner.DialogTitle+":");
	                                                builder.AppendLine(string.Empty);
                                        		}
                                        		else
												{
                                        			builder.AppendLine(foil.NameExtended+":");
	                                                builder.AppendLine(string.Empty);
                                        		}
												bFirst = false;
											}
                                        		
                                            // Under a foil heading, each room also gets a line
                                            // with its own DialogTitle, so several rooms on one
                                            // foil can be told apart.
                                            BRoom r = baseObjInner as BRoom;
                                            if (!bShowBaseObjTitle && r != null)
                                    			builder.AppendLine(r.DialogTitle+":");
                                                
                                            // Tracks whether the result already ended with a blank
                                            // line; if not, one is appended after the switch so
                                            // entries stay separated.
                                            bool bCRLFSet = false;

                                            switch (visibility.QuantitiesType)
                                            {
                                                case QuantitiesType.Area:
                                                    {
                                                        IAreaProvider provider = baseObjInner as IAreaProvider;
                                                        // This continue moves on to the next element on the
                                                        // foil and skips the trailing blank line, even
                                                        // though a heading may already have been written.
                                                        if (provider == null)
                                                            continue;

                                                        AreaResult result = provider.GetAreaResult(visibility.Params);
                                                        if (result != null)
                                                        {
                                                            builder.AppendLine(result.Formula);
                                                            // An area result is written as its formula, then "=
                                                            // " with the area formatted in the current area
                                                            // unit.
                                                            builder.AppendLine("= " + FormatAreaNumber(result.Area));
                                                            builder.AppendLine(string.Empty);
                                                            bCRLFSet = true;
                                                        }
                                                        break;
                                                    }
                                                case QuantitiesType.Length:
                                                    {
                                                        ILengthProvider provider = baseObjInner as ILengthProvider;
                                                        if (provider == null)
                                                            continue;
                                                        
                                                        LengthResult result = provider.GetLengthResult(visibility.Params);
                                                        if (result != null)
                                                        {
                                                            builder.AppendLine(result.Formula);

                                                            // Each polygon length goes on its own line, the
                                                            // first after "=   " and the rest after "  + "; two
                                                            // polygons give "=   a" then "  + b", and no total
                                                            // is printed.
                                                            for(int i = 0; i < result.Polygons.Count; i++)
                                                            {
                                                                if (i == 0)
                                                                    builder.AppendLine("=   " + FormatLengthNumber(result.Polygons[i].Length));
                                                                else
                                                                    builder.AppendLine("  + " + FormatLengthNumber(result.Polygons[i].Length));
                                                            }

                                                            builder.AppendLine(string.Empty);
                                                            bCRLFSet = true;
                                                        }
                                                        break;
                                                    }
                                                case QuantitiesType.Volume:
                                                    {
                                                        IVolumeProvider provider = baseObjInner as IVolumeProvider;
                                                        if (provider == null)
                                                            continue;

                                                        VolumeResult result = provider.GetVolumeResult(visibility.Params);
                                                        // A volume result needs a solid; the value is
                                                        // computed with Solid.Volume() each time.
                                                        if (result != null && result.Solid != null)
                                                        {
                                                            builder.AppendLine(result.Formula);
                                                            builder.AppendLine("= " + FormatVolumeNumber(result.Solid.Volume()));
                                                            builder.AppendLine(string.Empty);
                                                            bCRLFSet = true;
                                                        }
                                                        break;
                                                    }
                                            } // switch

                                            if (!bCRLFSet)
                                                builder.AppendLine(string.Empty);

                                        } // if (t == visibility.BaseObjectType || t.IsSubclassOf(visibility.BaseObjectType))
                                    } // foreach
                                } // if
                            }
                        } // if (visibility.Visible)
                    } // foreach

                    // The finished report replaces the text box content in one assignment.
                    form.DetailsTextBox.Text = builder.ToString();
                }
            } // if (visualizer != null)
            else
                form.DetailsTextBox.Text = "";

            // Shown modally with the MDI window as owner, and disposed as soon as it closes.
            form.ShowDialog(CyCore.Application.MDIWindow);
            form.Dispose();
        }

        /// <summary>
        /// Both tree events lead to the same update, so any check or visibility change re-syncs the
        /// visualizer.
        /// </summary>
        void quantitiesVisibilityTree_VisibilitiesChanged(object sender, EventArgs e)
        {
            OnQuantitiesVisibilityOrCheckChanged();
        }

        void aecModelTree_CheckedNodesChanged(object sender, EventArgs e)
        {
            OnQuantitiesVisibilityOrCheckChanged();
        }

        void btnSettings_Click(object sender, System.EventArgs e)
        {
            // Edits the document's visualizer if it has one, otherwise the shared defaults that
            // new visualizers are created from.
            BQuantitiesVisualizer visualizer = FindQuantitiesVisualizer();
            if (visualizer != null)
                visualizer.ShowDialog(CyCore.Application.MDIWindow);
            else
                Quantities.DefaultVisualizerProperties.ShowDialog(CyCore.Application.MDIWindow);
        }

        void btnDetails_Click(object sender, System.EventArgs e)
        {
            ShowDetails();
        }

        #region Private Methods

        /// <summary>
        /// Creates a new instance of a BQuantitiesVisualizer and puts it into the document (must be within an undo-transaction)
        /// </summary>
        /// <returns>A new created BQuantitiesVisualizer.</returns>
        private BQuantitiesVisualizer CreateQuantitiesVisualizer()
        {
            // Returns null when there is no document or no internal foil. The new visualizer
            // starts from the plug-in defaults and is inserted with an undo text from resources.
            if (document == null)
                return null;

            BFoil foil = document.FoilInternal;
            if (foil == null)
                return null;

            BQuantitiesVisualizer viz = new BQuantitiesVisualizer(document, Quantities.DefaultVisualizerProperties);
            document.InsertInternally(viz, ResourceHelper.GetString("strVisualizerUndoText"));

            return viz;
        }

        /// <summary>
        /// Finds the BQuantitiesVisualizer
        /// </summary>
        /// <returns>The BQuantitiesVisualizer of the document or <code>null</code>.</returns>
        private BQuantitiesVisualizer FindQuantitiesVisualizer()
        {
            if (document == null)
                return null;

            BFoil foil = document.FoilInternal;
            if (foil == null)
                return null;

            // Returns the first BQuantitiesVisualizer on the internal foil; any further ones are
            // not looked at.
            foreach (IBaseObject baseObj in foil.BaseObjectList)
                if (baseObj is BQuantitiesVisualizer)
                    return baseObj as BQuantitiesVisualizer;

            return null;
        }

        /// <summary>
        /// Removes the the BQuantitiesVisualizer from the document (must be within an undo-transaction)
        /// </summary>
        private void RemoveQuantitiesVisualizer()
        {
            if (document == null)
                return;

            // Removal is undoable, unlike the element changes made in
            // AdjustElementsToVisibilities.
            BQuantitiesVisualizer viz = FindQuantitiesVisualizer();
            if (viz != null)
                document.Remove(viz, Document.UndoMode.Undoable);
        }

        /// <summary>
        /// Shows or removes the BQuantitiesVisualizer dependent on whether any node is checked or visible.
        /// </summary>
        private void OnQuantitiesVisibilityOrCheckChanged()
        {
            // The visualizer is kept only while at least one node is checked and at least one
            // quantity type is visible; for example, three checked nodes with no visible type lead
            // to removal.
            bool bVisible = aecModelTree.CheckedItems.Count > 0
                && quantitiesVisibilityTree.Visibilities.AnyItemVisible();

            if (bVisible)
            {
                // The visualizer is created on the first change that makes something visible.
                BQuantitiesVisualizer visualizer = FindQuantitiesVisualizer();
                if (visualizer == null)
                    visualizer = CreateQuantitiesVisualizer();

                if (visualizer != null && document != null)
                {
                    // The finally block enables the view managers again only when
                    // DisableAllViewMans returned true, and it does so even if the update throws.
                    bool bEnableViewManGuard = document.DisableAllViewMans(
                            ViewManEnableToggleFlags.EnableToggleViewsIfPossible 
                            | ViewManEnableToggleFlags.DisableForAllStories);

                    try
                    {
                        // The visualizer is taken out of the view managers before its properties
                        // change and reinserted afterwards, so the views pick up the new nodes and
                        // visibilities.
                        document.ViewManRemove(visualizer, false);
                        // Checked nodes are replaced, not merged. From the visibility tree only
                        // the Visible flags are copied; the rest of the visualizer's visibility
                        // data stays as it was.
                        visualizer.VisualizerProps.CheckedModelNodes.Clear();
                        visualizer.VisualizerProps.CheckedModelNodes.AddRange(aecModelTree.CheckedItems);
                        visualizer.VisualizerProps.Visibilities.CopyVisibleFlagsFrom(quantitiesVisibilityTree.Visibilities);
                        document.ViewManInsert(visualizer, false);

                        // With AutoAdjustElements set, element transparency is updated to the new
                        // choices inside the same guarded block.
                        if (visualizer.VisualizerProps.AutoAdjustElements)
                            AdjustElementsToVisibilities(visualizer.VisualizerProps, false);
                    }
                    finally
                    {
                        if (bEnableViewManGuard)
                            document.EnableAllViewMans(true);
                    }
                }
            }
            else
            {
                bool bEnableViewManGuard = document.DisableAllViewMans(
                            ViewManEnableToggleFlags.EnableToggleViewsIfPossible
                            | ViewManEnableToggleFlags.DisableForAllStories);

                try
                {
                    BQuantitiesVisualizer visualizer = FindQuantitiesVisualizer();
                    if (visualizer != null)
                    {
                        // Elements are restored before the visualizer is removed, while its
                        // properties still name the selected nodes.
                        if (visualizer.VisualizerProps.AutoAdjustElements)
                            AdjustElementsToVisibilities(visualizer.VisualizerProps, true);

                        // RemoveQuantitiesVisualizer looks the visualizer up again and removes it
                        // undoably.
                        RemoveQuantitiesVisualizer();
                    }
                }
                finally
                {
                    if (bEnableViewManGuard)
                        document.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Adjusts the TransparentVisualization Property of all construction elements in the document to the current
        /// visibilities. Changes are not undoable.
        /// </summary>
        /// <param name="visProp">The visualizer properties to adjust the elements to.</param>
        /// <param name="bRestore">Whether to set the TransparentVisualization property to <code>false</code> for all
        /// elements.</param>
        private void AdjustElementsToVisibilities(QuantitiesVisualizerProperties visProp, bool bRestore)
        {
            // Only elements on foils under the selected nodes are touched.
            BaseObjectCollList baseObjs = visProp.GetBaseObjectsFromSelectedNodes();
            // With bRestore both lists are empty, so no element is hidden and every construction
            // element ends with TransparentVisualization false.
            TypeList opaqueTypes = bRestore ? new TypeList() : visProp.GetTypesToMakeOpaque();
            TypeList transparentTypes = bRestore ? new TypeList() : visProp.GetTypesToMakeTransparent();

            foreach (IBaseObject baseObj in baseObjs)
            {
                BFoil foil = baseObj as BFoil;
                if (foil != null)
                {
                    foreach (IBaseObject subObj in foil.BaseObjectList)
                    {
                        Type t = subObj.GetType();

                        // transparentTypes holds the types to be made invisible (see
                        // GetTypesToMakeTransparent): they are removed from the view manager and
                        // not reinserted, so they disappear from the views.
                        if (transparentTypes.Contains(t))
                        {
                            document.ViewManRemove(subObj as BaseObject, false);
                            continue;
                        }

                        BConstructionalElement ce = subObj as BConstructionalElement;
                        if (ce != null) // TransparentVisualization has no effect on non-construction elements
                        {
                            // Each construction element is taken out of and reinserted into the
                            // view managers around the property change, so the views redraw it
                            // with the new setting.
                            document.ViewManRemove(subObj as BaseObject, false);

                            // opaqueTypes holds the types to be made transparent (see
                            // GetTypesToMakeOpaque).
                            if (opaqueTypes.Contains(t))
                                ce.TransparentVisualization = true;
                            else
                                ce.TransparentVisualization = false;

                            document.ViewManInsert(subObj as BaseObject, false);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Formats the given value in meter, regarding the current settings (e.g. whether imperial units are used).
        /// </summary>
        /// <param name="value">The length value.</param>
        /// <returns>The formatted value.</returns>
        private string FormatLengthNumber(double value)
        {
            return FormatNumber(UnitType.Length, value);
        }

        /// <summary>
        /// Formats the given value in square meters, regarding the current settings (e.g. whether imperial units are used).
        /// </summary>
        private string FormatAreaNumber(double value)
        {
            return FormatNumber(UnitType.Area, value);
        }

        /// <summary>
        /// Formats the given value in cubic meters, regarding the current settings (e.g. whether imperial units are used).
        /// </summary>
        private string FormatVolumeNumber(double value)
        {
            return FormatNumber(UnitType.Volume, value);
        }

        /// <summary>
        /// Formats the specified number
        /// </summary>
        private static string FormatNumber(UnitType type, double value)
        {
            // Units are indexed by the UnitType's integer value; when that slot holds a Unit, it
            // formats the value with its own settings.
            Unit u = CyCore.Application.Settings.Unit.Units[(int)type];
            if (u != null)
                return u.FormatValue(value, true);
            else
                return String.Format("{0:##0.00} {1}", value, GetNoUnitUnitAbbreviation(type));
        }

        /// <summary>
        /// Length and any other unit type fall to the default "m"; only area and volume get "m²"
        /// and "m³".
        /// </summary>
        private static string GetNoUnitUnitAbbreviation(UnitType type)
        {
            switch (type)
            {
                default:
                    return "m";
                case UnitType.Area:
                    return "m²";
                case UnitType.Volume:
                    return "m³";
            }
        }
        #endregion // Private Methods

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuantitiesViewer));
            this.aecModelTree = new Brivelin.CyAEC.Model.AECModelTree();
            this.lblScope = new System.Windows.Forms.Label();
            this.btnSettings = new System.Windows.Forms.Button();
            this.lblChoice = new System.Windows.Forms.Label();
            this.quantitiesVisibilityTree = new Brivelin.PlugIns.Quantities.QuantitiesVisibilityTree();
            this.btnDetails = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // aecModelTree
            // 
            resources.ApplyResources(this.aecModelTree, "aecModelTree");
            this.aecModelTree.CheckBoxes = true;
            this.aecModelTree.Name = "aecModelTree";
            // 
            // lblScope
            // 
            resources.ApplyResources(this.lblScope, "lblScope");
            this.lblScope.Name = "lblScope";
            // 
            // btnSettings
            // 
            resources.ApplyResources(this.btnSettings, "btnSettings");
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.UseVisualStyleBackColor = true;
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // lblChoice
            // 
            resources.ApplyResources(this.lblChoice, "lblChoice");
            this.lblChoice.Name = "lblChoice";
            // 
            // quantitiesVisibilityTree
            // 
            resources.ApplyResources(this.quantitiesVisibilityTree, "quantitiesVisibilityTree");
            this.quantitiesVisibilityTree.CheckBoxes = true;
            this.quantitiesVisibilityTree.Name = "quantitiesVisibilityTree";
            // 
            // btnDetails
            // 
            resources.ApplyResources(this.btnDetails, "btnDetails");
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.UseVisualStyleBackColor = true;
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // QuantitiesViewer
            // 
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.quantitiesVisibilityTree);
            this.Controls.Add(this.lblChoice);
            this.Controls.Add(this.btnSettings);
            this.Controls.Add(this.lblScope);
            this.Controls.Add(this.aecModelTree);
            this.Name = "QuantitiesViewer";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
