/*
 * Edits a window's element size, opening size, parapet height, hinge side and object file on a
 * dialog page whose data is a BaseWindowProperties. Two size pairs are kept in step. The element
 * editors hold the window size. The opening editors hold that size minus the rabbets of the first
 * BaseOpeningProperties in the dialog data, or the same value when RabbetType is None.
 * UpdateDialogData moves values between controls and data, OnWidthHeightChanged recomputes
 * whichever pair the sender did not set, and a catalog file can supply the element size from its
 * scene extents. The opening properties page's change event is subscribed at init and removed at
 * finish.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Public;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    public class WindowPropertiesPage : CyUserDialogPage
    {
        private System.Windows.Forms.GroupBox grpDimensions;
        private System.Windows.Forms.Label lblWidth;
        /// <summary>
        /// Opening width. It is never stored directly, because UpdateDialogData saves the element
        /// width. An edit here becomes an element width by adding the left and right rabbets.
        /// </summary>
        private NumericEditor edtWidth;
        /// <summary>
        /// Opening height, derived like the width but from the top and bottom rabbets.
        /// </summary>
        private NumericEditor edtHeight;
        private System.Windows.Forms.Label lblHeight;
        private NumericEditor edtParapetHeight;
        private System.Windows.Forms.Label lblParapetHeight;
        private System.Windows.Forms.GroupBox grpElement;
        private System.Windows.Forms.Label lblFile;
        private CatalogFileSelector catalogFileSelector;
        /// <summary>
        /// Hinge choice: index 0 maps to LeftHinge true and any other index to false. It is enabled
        /// only while the window properties report ChoosableHinge.
        /// </summary>
        private UltraOptionSet optHinge;
        /// <summary>
        /// Window height that is stored as BaseWindowProperties.Height; the opening height is
        /// derived from it.
        /// </summary>
        private NumericEditor numElementHeight;
        private NumericEditor numElementWidth;
        private System.Windows.Forms.Label lblElementHeight;
        private System.Windows.Forms.Label lblElementWidth;

        public WindowPropertiesPage()
            : this(false)
        {
        }

        /// <summary>
        /// With preInitialize set, only the page size and title are read from resources and no
        /// controls are created; the controls and event wiring then come from PostInitialize.
        /// Otherwise they are built here at once.
        /// </summary>
        public WindowPropertiesPage(bool preInitialize)
        {
            if (preInitialize)
            {
                preInitialized = true;
                System.Resources.ResourceManager preInitResMan = new System.Resources.ResourceManager(typeof(WindowPropertiesPage));
                preInitSize = (Size)preInitResMan.GetObject("$this.Size");
                preInitText = preInitResMan.GetString("$this.Text");
            }
            else
                InitializeController();
        }

        /// <summary>
        /// Completes a page made with preInitialize by building the controls after the base class
        /// has done its own post-initialization.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            InitializeController();
        }

        /// <summary>
        /// Subscribes to the opening page so that its changes recompute this page's opening sizes.
        /// Unless that event's sender is one of this page's size editors, OnWidthHeightChanged
        /// takes its final branch and updates both values. Nothing is subscribed when no other page
        /// carries BaseOpeningProperties.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            OpeningPropertiesPage propPage = FindOpeningPropertiesPage() as OpeningPropertiesPage;
            if (propPage != null)
            {
                propPage.OpeningPropertiesChanged += new EventHandler(OnWidthHeightChanged);
            }

            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// With updateDialogData true, the controls are copied into winProps; with false, the
        /// controls are filled from winProps. Any call made while updatingDialogData is set returns
        /// NoChange instead of re-entering.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData == true) return UpdateDialogDataResult.NoChange;

            BaseWindowProperties winProps = Data as BaseWindowProperties;
            // Data of another type reports ParameterError and leaves both the controls and the
            // flag untouched.
            if (winProps == null) return UpdateDialogDataResult.ParameterError;

            updatingDialogData = true;
            UpdateDialogDataResult result;

            if (updateDialogData == true)
            {
                // Only the element size is stored, because the opening editors hold derived values
                // that are recomputed on load.
                winProps.Width = numElementWidth.Value;
                winProps.Height = numElementHeight.Value;
                winProps.ParapetHeight = edtParapetHeight.Value;
                // Item 0 of optHinge is the left hinge; loading uses the reverse mapping.
                winProps.LeftHinge = optHinge.CheckedIndex == 0;
                winProps.ObjectFile = catalogFileSelector.File;

                result = UpdateDialogDataResult.DataUpdated;
            }
            else
            {
                // data -> controls
                numElementWidth.Value = winProps.Width;
                numElementHeight.Value = winProps.Height;
                edtParapetHeight.Value = winProps.ParapetHeight;

                // UpdateWidth and UpdateHeight dereference openProps, so they only run when
                // opening properties are among the dialog data.
                BaseOpeningProperties openProps = FindOpeningProperties();
                if (openProps != null)
                {
                    // Rebuilds the opening editors from the element values just loaded. For
                    // example, element width 1.20 with rabbets 0.05 and 0.05 gives an opening
                    // width of 1.10.
                    UpdateWidth(openProps);
                    UpdateHeight(openProps);
                }

                optHinge.CheckedIndex = winProps.LeftHinge ? 0 : 1;
                catalogFileSelector.File = winProps.ObjectFile;
                // Hinge availability depends on the window properties, so it is refreshed on each
                // load.
                UpdateWindowTypeBindings(winProps);
                result = UpdateDialogDataResult.NonSystemVisualChanged;
            }

            // The flag is cleared rather than restored, which relies on the early return above:
            // this point is only reached when the flag was false on entry.
            updatingDialogData = false;

            return result;
        }

        protected override void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e)
        {
            base.OnFinishedDialogPage(sender, e);

            // Removing a new delegate instance works because delegates compare equal by target and
            // method, so it matches the one added in OnInitDialogPage.
            OpeningPropertiesPage propPage = FindOpeningPropertiesPage() as OpeningPropertiesPage;
            if (propPage != null)
            {
                propPage.OpeningPropertiesChanged -= new EventHandler(OnWidthHeightChanged);
            }
        }
        
        /// <summary>
        /// Re-reads ChoosableHinge on every page change so that the hinge option follows the
        /// current window properties; catalogFileSelector_FileChanged also calls this.
        /// </summary>
        protected override void OnDialogPageChanged(object sender, EventArgs e)
        {
            base.OnDialogPageChanged(sender, e);

            BaseWindowProperties winProps = Data as BaseWindowProperties;
            if (winProps != null)
            {
                UpdateWindowTypeBindings(winProps);
            }
        }

        /// <summary>
        /// Handles value changes from the four size editors and from the opening page, dispatching
        /// on sender by reference. Opening edits push into the element editors by adding rabbets,
        /// and element edits pull into the opening editors by subtracting them. Any other sender
        /// recomputes both opening values. With no opening properties in the dialog data, nothing
        /// is recomputed, but the change is still reported.
        /// </summary>
        public void OnWidthHeightChanged(object sender, EventArgs e)
        {
            BaseOpeningProperties props = FindOpeningProperties();

            if (props != null)
            {
                if (ReferenceEquals(sender, edtWidth)) // Opening width changed to value entered here
                {
                    // Saves the caller's flag and restores it afterwards, so a call nested inside
                    // UpdateDialogData does not clear the flag early.
                    bool updating = updatingDialogData;
                    updatingDialogData = true;
                    // For example, opening width 1.00 with a left rabbet of 0.05 and a right
                    // rabbet of 0.06 sets the element width to 1.11.
                    if (props.RabbetType != RabbetType.None)
                        numElementWidth.Value = edtWidth.Value + props.RabbetLeft + props.RabbetRight;
                    else
                        numElementWidth.Value = edtWidth.Value;
                    updatingDialogData = updating;
                }
                else if (ReferenceEquals(sender, edtHeight)) // Opening height changed to value entered here
                {
                    bool updating = updatingDialogData;
                    updatingDialogData = true;
                    if (props.RabbetType != RabbetType.None)
                        numElementHeight.Value = edtHeight.Value + props.RabbetTop + props.RabbetBottom;
                    else
                        numElementHeight.Value = edtHeight.Value;
                    updatingDialogData = updating;
                }
                else if (ReferenceEquals(sender, numElementWidth)) // Window width changed to value entered here
                {
                    UpdateWidth(props);
                }
                else if (ReferenceEquals(sender, numElementHeight)) // Window height changed to value entered here
                {
                    UpdateHeight(props);
                }
                else
                {
                    // Any other sender, such as the opening properties page, may have changed the
                    // rabbets, so both opening values are rebuilt from the element values.
                    UpdateWidth(props);
                    UpdateHeight(props);
                }
            }

            // This is reported for every sender, even when no opening properties were found.
            OnVisualMediumSubParamChanged(this, e);
        }

        private void catalogFileSelector_FileChanged(object sender, FileChangedEventArgs e)
        {
            // The file's scene is loaded only when the selection asks to use the object size;
            // otherwise only the page change at the end is raised.
            if (e.UseObjectSize)
            {
                ISceneNode sceneNode = SceneManager.LoadSceneNode(e.FileName);
                if (sceneNode != null)
                {
                    // The world extents supply the size. x becomes the element width and z the
                    // element height, each rounded to 4 decimals, so 1.23456 becomes 1.2346; y is
                    // not used.
                    Vector3 extends = sceneNode.GetWorldExtends();
                    if (extends != null)
                    {
                        numElementWidth.Value = Util.Round(extends.x, 4);
                        numElementHeight.Value = Util.Round(extends.z, 4);

                        // Setting the element values may already have updated the opening editors
                        // through their ValueChanged handler; these calls make sure both follow
                        // the new size.
                        BaseOpeningProperties props = FindOpeningProperties();
                        if (props != null)
                        {
                            UpdateWidth(props);
                            UpdateHeight(props);
                        }
                    }
                }
            }

            // Raised even when no size was taken from the file, so the hinge state is refreshed
            // for the new selection; the event arguments passed on are null.
            OnDialogPageChanged(this, null);
        }

        /// <summary>
        /// InitializeView must run first, because the handlers below are attached to the controls
        /// it creates.
        /// </summary>
        private void InitializeController()
        {
            InitializeView();

            initiallyFocusedControl = edtWidth;

            // Limits the selector to the IO category registered for basic object file
            // descriptions.
            catalogFileSelector.FileTypeCategory = IOManager.IOCategories[AECCategoryType.BasicObjectFileDescriptionElement];

            // The four size editors share OnWidthHeightChanged, which tells them apart by sender.
            // Parapet height feeds no other control, so it goes to the non-visual handler.
            numElementWidth.ValueChanged += new EventHandler(OnWidthHeightChanged);
            numElementHeight.ValueChanged += new EventHandler(OnWidthHeightChanged);
            edtParapetHeight.ValueChanged += new EventHandler(OnNonVisualParamChanged);
            edtWidth.ValueChanged += new EventHandler(OnWidthHeightChanged);
            edtHeight.ValueChanged += new EventHandler(OnWidthHeightChanged);

            numElementWidth.ValueChanging += new EventHandler(OnDialogPageChanging);
            numElementHeight.ValueChanging += new EventHandler(OnDialogPageChanging);
            edtParapetHeight.ValueChanging += new EventHandler(OnDialogPageChanging);
            edtWidth.ValueChanging += new EventHandler(OnDialogPageChanging);
            edtHeight.ValueChanging += new EventHandler(OnDialogPageChanging);

            // A hinge change is reported as a visual sub-parameter change and leaves the sizes
            // alone.
            optHinge.ValueChanged += new EventHandler(OnVisualSubParamChanged);
        }

        private void UpdateWindowTypeBindings(BaseWindowProperties winProps)
        {
            // A null input leaves the hinge option's enabled state as it was.
            if (winProps == null) return;

            optHinge.Enabled = winProps.ChoosableHinge;
        }

        /// <summary>
        /// Walks the pages of the same container and returns the first page, other than this one,
        /// whose data object is BaseOpeningProperties; returns null when there is none.
        /// </summary>
        private CyDialogPage FindOpeningPropertiesPage()
        {
            foreach (CyPageNode pageNode in PageNode.DialogPageContainer.PageNodes)
            {
                if (pageNode.DialogPage != this)
                {
                    BaseOpeningProperties props = pageNode.DataObject as BaseOpeningProperties;
                    if (props != null)
                        return pageNode.DialogPage;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first BaseOpeningProperties among this page's dialog data objects, or null.
        /// Each cast overwrites openProps, so after a loop with no match it holds null.
        /// </summary>
        private BaseOpeningProperties FindOpeningProperties()
        {

            BaseOpeningProperties openProps = null;
            foreach (CyDialogData dialogData in Data.DialogDataObjects)
            {
                openProps = dialogData as BaseOpeningProperties;
                if (openProps != null) break;
            }
            return openProps;
        }

        /// <summary>
        /// Opening width is the element width minus the left and right rabbets, for example 1.20 -
        /// 0.05 - 0.05 = 1.10. The flag is saved and restored, so this works both alone and inside
        /// UpdateDialogData.
        /// </summary>
        private void UpdateWidth(BaseOpeningProperties openProps)
        {
            bool updating = updatingDialogData;
            updatingDialogData = true;
            if (openProps.RabbetType != RabbetType.None)
                edtWidth.Value = numElementWidth.Value - openProps.RabbetLeft - openProps.RabbetRight;
            else
                edtWidth.Value = numElementWidth.Value;
            updatingDialogData = updating;
        }

        /// <summary>
        /// Height counterpart of UpdateWidth, using the top and bottom rabbets.
        /// </summary>
        private void UpdateHeight(BaseOpeningProperties openProps)
        {
            bool updating = updatingDialogData;
            updatingDialogData = true;
            if (openProps.RabbetType != RabbetType.None)
                edtHeight.Value = numElementHeight.Value - openProps.RabbetTop - openProps.RabbetBottom;
            else
                edtHeight.Value = numElementHeight.Value;
            updatingDialogData = updating;
        }

        /// <summary>
        /// Creates and lays out the controls. Texts, positions and sizes come from this type's
        /// resources, while the code fixes ranges and defaults. Every size editor starts at 1 with
        /// a minimum of 0.01, and the parapet height starts at 1 with no minimum set.
        /// </summary>
        private void InitializeView()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindowPropertiesPage));
            this.grpDimensions = new System.Windows.Forms.GroupBox();
            this.edtParapetHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblParapetHeight = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.grpElement = new System.Windows.Forms.GroupBox();
            this.numElementHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numElementWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblElementHeight = new System.Windows.Forms.Label();
            this.lblElementWidth = new System.Windows.Forms.Label();
            this.optHinge = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.catalogFileSelector = new Brivelin.CyGUI.Controls.CatalogFileSelector();
            this.lblFile = new System.Windows.Forms.Label();
            // Layout and initialization are suspended so that the settings below are applied as a
            // batch; the matching EndInit and ResumeLayout calls at the end close these brackets.
            this.grpDimensions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
            this.grpElement.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.optHinge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // grpDimensions
            // 
            this.grpDimensions.Controls.Add(this.edtParapetHeight);
            this.grpDimensions.Controls.Add(this.edtHeight);
            this.grpDimensions.Controls.Add(this.edtWidth);
            this.grpDimensions.Controls.Add(this.lblParapetHeight);
            this.grpDimensions.Controls.Add(this.lblHeight);
            this.grpDimensions.Controls.Add(this.lblWidth);
            resources.ApplyResources(this.grpDimensions, "grpDimensions");
            this.grpDimensions.Name = "grpDimensions";
            this.grpDimensions.TabStop = false;
            // 
            // edtParapetHeight
            // 
            this.edtParapetHeight.BackColor = System.Drawing.Color.Transparent;
            this.edtParapetHeight.LabelWidth = 24;
            resources.ApplyResources(this.edtParapetHeight, "edtParapetHeight");
            this.edtParapetHeight.Name = "edtParapetHeight";
            this.edtParapetHeight.Value = 1;
            this.edtParapetHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // edtHeight
            // 
            this.edtHeight.BackColor = System.Drawing.Color.Transparent;
            this.edtHeight.LabelWidth = 24;
            resources.ApplyResources(this.edtHeight, "edtHeight");
            this.edtHeight.MinValue = 0.01;
            this.edtHeight.Name = "edtHeight";
            this.edtHeight.Value = 1;
            this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // edtWidth
            // 
            this.edtWidth.BackColor = System.Drawing.Color.Transparent;
            this.edtWidth.LabelWidth = 24;
            resources.ApplyResources(this.edtWidth, "edtWidth");
            this.edtWidth.MinValue = 0.01;
            this.edtWidth.Name = "edtWidth";
            this.edtWidth.Value = 1;
            this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblParapetHeight
            // 
            resources.ApplyResources(this.lblParapetHeight, "lblParapetHeight");
            this.lblParapetHeight.Name = "lblParapetHeight";
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // lblWidth
            // 
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.Name = "lblWidth";
            // 
            // grpElement
            // 
            this.grpElement.Controls.Add(this.numElementHeight);
            this.grpElement.Controls.Add(this.numElementWidth);
            this.grpElement.Controls.Add(this.lblElementHeight);
            this.grpElement.Controls.Add(this.lblElementWidth);
            this.grpElement.Controls.Add(this.optHinge);
            this.grpElement.Controls.Add(this.catalogFileSelector);
            this.grpElement.Controls.Add(this.lblFile);
            resources.ApplyResources(this.grpElement, "grpElement");
            this.grpElement.Name = "grpElement";
            this.grpElement.TabStop = false;
            // 
            // numElementHeight
            // 
            this.numElementHeight.BackColor = System.Drawing.Color.Transparent;
            this.numElementHeight.LabelWidth = 24;
            resources.ApplyResources(this.numElementHeight, "numElementHeight");
            this.numElementHeight.MinValue = 0.01;
            this.numElementHeight.Name = "numElementHeight";
            this.numElementHeight.Value = 1;
            this.numElementHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // numElementWidth
            // 
            this.numElementWidth.BackColor = System.Drawing.Color.Transparent;
            this.numElementWidth.LabelWidth = 24;
            resources.ApplyResources(this.numElementWidth, "numElementWidth");
            this.numElementWidth.MinValue = 0.01;
            this.numElementWidth.Name = "numElementWidth";
            this.numElementWidth.Value = 1;
            this.numElementWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblElementHeight
            // 
            resources.ApplyResources(this.lblElementHeight, "lblElementHeight");
            this.lblElementHeight.Name = "lblElementHeight";
            // 
            // lblElementWidth
            // 
            resources.ApplyResources(this.lblElementWidth, "lblElementWidth");
            this.lblElementWidth.Name = "lblElementWidth";
            // 
            // optHinge
            // 
            this.optHinge.BackColor = System.Drawing.Color.Transparent;
            this.optHinge.BackColorInternal = System.Drawing.Color.Transparent;
            this.optHinge.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            // The two hinge items carry data values 0 and 1 in this order, so CheckedIndex 0 is
            // the left hinge as read by UpdateDialogData.
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            valueListItem1.DataValue = 0;
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = 1;
            resources.ApplyResources(valueListItem2, "valueListItem2");
            this.optHinge.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.optHinge.ItemSpacingVertical = 2;
            resources.ApplyResources(this.optHinge, "optHinge");
            this.optHinge.Name = "optHinge";
            this.optHinge.TextIndentation = 2;
            // 
            // catalogFileSelector
            // 
            this.catalogFileSelector.Category = Brivelin.CyGUI.Controls.CatalogCategoryType.BasicObjectElementType2Description;
            resources.ApplyResources(this.catalogFileSelector, "catalogFileSelector");
            this.catalogFileSelector.Name = "catalogFileSelector";
            this.catalogFileSelector.SplitButton = false;
            // The file handler is attached here, whereas the value handlers are added in
            // InitializeController.
            this.catalogFileSelector.FileChanged += new Brivelin.CyGUI.Controls.FileChangedEventHandler(this.catalogFileSelector_FileChanged);
            // 
            // lblFile
            // 
            resources.ApplyResources(this.lblFile, "lblFile");
            this.lblFile.Name = "lblFile";
            // 
            // WindowPropertiesPage
            // 
            this.Controls.Add(this.grpElement);
            this.Controls.Add(this.grpDimensions);
            this.Name = "WindowPropertiesPage";
            resources.ApplyResources(this, "$this");
            this.grpDimensions.ResumeLayout(false);
            this.grpDimensions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
            this.grpElement.ResumeLayout(false);
            this.grpElement.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.optHinge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
