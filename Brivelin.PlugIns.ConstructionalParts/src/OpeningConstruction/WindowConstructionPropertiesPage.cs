/*
 * Edits the construction settings of a window in a dialog and keeps two size pairs in step. The
 * element width and height are stored in WindowConstructionProperties. The clear width and height
 * are the element sizes minus the rabbets of the opening properties found among the same dialog
 * data. UpdateDialogData moves values between the controls and the properties, and the
 * ValueChanged handlers recalculate one pair from the other. The updatingDialogData flag is raised
 * around each programmatic change, so UpdateDialogData and OnFileChanged return early meanwhile.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo.IO;
using Brivelin.PlugIns.ConstructionalParts.Openings;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
	/// <summary>
	/// Base Window (Constructed)
	/// </summary>
	public partial class WindowConstructionPropertiesPage : CyUserDialogPage
	{
		#region Constructor

		/// <summary>
		/// Default Constructor
		/// </summary>
		public WindowConstructionPropertiesPage()
            : this(false)
		{
		}

		/// <summary>
		/// Constructor (Extended)
		/// </summary>
		public WindowConstructionPropertiesPage(bool preInitialize)
		{
			// With preInitialize set, only the size and text are read from the resources and no
			// controls are built; InitializeMyComponent then runs later from PostInitialize.
			if (preInitialize)
			{
                this.preInitialized = true;
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WindowConstructionPropertiesPage));
				this.preInitSize = ((Size)(resources.GetObject("$this.Size")));
				this.preInitText = resources.GetString("$this.Text");
			}
			else
				InitializeMyComponent();
		}

        #endregion //Constructor

        #region Initialization

        /// <summary>
        /// Builds and wires the controls after the base post-initialization step; this pairs with
        /// the preInitialize constructor, which skips that step.
        /// </summary>
        public override void PostInitialize()
        {
            base.PostInitialize();
            InitializeMyComponent();
        }

        /// <summary>
        /// Creates the controls and then wires them: the size editors feed OnWidthHeightChanged,
        /// the parapet editor counts as a non-visual change, and every editor reports ValueChanging
        /// to the dialog page.
        /// </summary>
        private void InitializeMyComponent()
        {
            InitializeComponent();

            initiallyFocusedControl = edtWidth;
            catalogFileSelector.FileTypeCategory = IOManager.IOCategories[AECCategoryType.Construction];

            edtWidth.ValueChanged += OnWidthHeightChanged;
            edtHeight.ValueChanged += OnWidthHeightChanged;
            edtParapetHeight.ValueChanged += OnNonVisualParamChanged;
            numElementWidth.ValueChanged += OnWidthHeightChanged;
            numElementHeight.ValueChanged += OnWidthHeightChanged;

            edtWidth.ValueChanging += OnDialogPageChanging;
            edtHeight.ValueChanging += OnDialogPageChanging;
            edtParapetHeight.ValueChanging += OnDialogPageChanging;
            numElementWidth.ValueChanging += OnDialogPageChanging;
            numElementHeight.ValueChanging += OnDialogPageChanging;
        }

		#endregion //Initialization

		#region Base Overrides

		/// <summary>
		/// BInitDialogPage event override method
		/// </summary>
		/// <param name="sender">The object that sent the event</param>
		/// <param name="e">CInitDialogEventArgs</param>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
            // Subscribing here lets rabbet changes on the sibling opening page recalculate the
            // clear sizes; OnFinishedDialogPage removes the same handler again.
            OpeningPropertiesPage openingPage = this.OtherPage as OpeningPropertiesPage;
            if (openingPage != null)
            {
                openingPage.OpeningPropertiesChanged += OnWidthHeightChanged;
            }

			base.OnInitDialogPage(sender, e);
		}

        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Re-entry guard: while this page is itself setting controls or properties, nothing is
            // exchanged.
            if (updatingDialogData)
                return UpdateDialogDataResult.NothingChanged;

            WindowConstructionProperties windowProperties = this.Data as WindowConstructionProperties;
            // Without window properties as its data, the page asks the caller to initialize
            // instead.
            if (windowProperties == null)
                return UpdateDialogDataResult.Initialize;

            updatingDialogData = true;
            UpdateDialogDataResult result;

            // true reads the controls into the data; only the element sizes are stored, because
            // the clear sizes are derived from them.
            if (updateDialogData)
            {
                windowProperties.Width = numElementWidth.Value;
                windowProperties.Height = numElementHeight.Value;
                windowProperties.ParapetHeight = edtParapetHeight.Value;
                windowProperties.ConstructionFile = catalogFileSelector.File;
                constructionControl.UpdateSketch(true);

                result = UpdateDialogDataResult.DataRead;
            }
            else
            {
                // Writing to the controls sets the element sizes first and then derives the clear
                // sizes from them and the current rabbets, so both pairs agree.
                numElementWidth.Value = windowProperties.Width;
                numElementHeight.Value = windowProperties.Height;
                edtParapetHeight.Value = windowProperties.ParapetHeight;

                BaseOpeningProperties opening = GetOpeningProperties();
                CalcWidth(opening);
                CalcHeight(opening);

                catalogFileSelector.File = windowProperties.ConstructionFile;
                constructionControl.InitializeContent(windowProperties);

                result = UpdateDialogDataResult.DataWritten;
            }

            updatingDialogData = false;
            return result;
        }

		protected override void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			base.OnFinishedDialogPage(sender, e);

            // Removes the subscription made in OnInitDialogPage, so the sibling page no longer
            // calls into this page.
            OpeningPropertiesPage openingPage = this.OtherPage as OpeningPropertiesPage;
            if (openingPage != null)
            {
                openingPage.OpeningPropertiesChanged -= OnWidthHeightChanged;
            }
        }

		#endregion //Base Overrides

        #region Event Handling

        /// <summary>
        /// Which pair is recalculated depends on the control that raised the change. Editing a
        /// clear size adds the rabbets: clear width 1.00 with rabbets of 0.05 left and 0.05 right
        /// gives an element width of 1.10. Editing an element size subtracts them again. Any other
        /// sender recalculates both clear sizes.
        /// </summary>
        public void OnWidthHeightChanged(Object sender, EventArgs e)
        {
            BaseOpeningProperties opening = GetOpeningProperties();
            if (opening != null)
            {
                if (Object.ReferenceEquals(sender, edtWidth))
                {
                    // read back widths
                    bool oldUpdating = updatingDialogData;
                    // The flag is raised while the element editor is set and then restored rather
                    // than cleared, so an outer caller's guard is kept.
                    updatingDialogData = true;

                    // With RabbetType None the rabbets are ignored and the clear and element
                    // widths match.
                    if (opening.RabbetType != RabbetType.None)
                    {
                        numElementWidth.Value = edtWidth.Value + opening.RabbetLeft + opening.RabbetRight;
                    }
                    else
                        numElementWidth.Value = edtWidth.Value;

                    updatingDialogData = oldUpdating;
                }
                else if (Object.ReferenceEquals(sender, edtHeight))
                {
                    // read back heights
                    bool oldUpdating = updatingDialogData;
                    updatingDialogData = true;

                    if (opening.RabbetType != RabbetType.None)
                    {
                        numElementHeight.Value = edtHeight.Value + opening.RabbetTop + opening.RabbetBottom;
                    }
                    else
                        numElementHeight.Value = edtHeight.Value;

                    updatingDialogData = oldUpdating;
                }
                else if (Object.ReferenceEquals(sender, numElementWidth))
                    CalcWidth(opening);
                else if (Object.ReferenceEquals(sender, numElementHeight))
                    CalcHeight(opening);
                else
                {
                    // Any other sender, such as the opening page after a rabbet change, updates
                    // both clear sizes from the element sizes.
                    CalcWidth(opening);
                    CalcHeight(opening);
                }
            }

            // This runs even when no opening properties are found, so the change is always
            // forwarded as a visual one.
            OnVisualMediumSubParamChanged(this, e);
        }

        /// <summary>
        /// Loads the chosen construction file with the loader registered for its extension and
        /// copies it into the window properties. It does nothing while the page itself is updating,
        /// and it stops without effect if no category, loader, construction or window properties
        /// are found.
        /// </summary>
        void OnFileChanged(Object sender, FileChangedEventArgs e)
        {
            if (updatingDialogData)
                return;

            IFileTypeCategory fileTypeCategory = IOManager.IOCategories[AECCategoryType.Construction];
            if (fileTypeCategory != null)
            {
                IConstructionLoader loader = fileTypeCategory.IORegister.FindLoaderByExtension(e.FileName) as IConstructionLoader;
                if (loader != null)
                {
                    Construction sketch = loader.Load(e.FileName);
                    if (sketch != null)
                    {
                        WindowConstructionProperties windowProperties = this.Data as WindowConstructionProperties;
                        if (windowProperties != null)
                        {
                            windowProperties.Construction.CopyValuesFrom(sketch);
                            windowProperties.ConstructionFile = e.FileName;

                            // UseObjectSize decides the direction of the size transfer: either the
                            // file's sizes replace the current ones, or the loaded sketch takes
                            // the current sizes. The parapet height is taken over only when the
                            // sketch uses one.
                            if (e.UseObjectSize)
                            {
                                windowProperties.Width = sketch.Width;
                                windowProperties.Height = sketch.Height;
                                if (sketch.UseParapetHeight)
                                    windowProperties.ParapetHeight = sketch.ParapetHeight;
                            }
                            else
                            {
                                sketch.Width = windowProperties.Width;
                                sketch.Height = windowProperties.Height;
                            }

                            // ParametersChanged is raised only after the construction, the file
                            // name and the sizes are all set.
                            windowProperties.InvokeEvent(DialogDataEventType.ParametersChanged, null, null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a construction change to the page's change kinds. The first set flag wins in the
        /// order shown, and both a rebuild and a changed material count are treated as a full page
        /// change.
        /// </summary>
        private void OnConstructionChanged(Object sender, ConstructionChangedEventArgs e)
        {
            if (e.RebuildConstruction)
                OnDialogPageChanged(this, e);
            else if (e.MaterialCountChanged)
                OnDialogPageChanged(this, e);
            else if (e.MaterialChanged)
                OnMaterialChanged(this, e);
            else if (e.TextureTransformed)
                OnTextureTransformed(this, e);
            else
                OnNonVisualParamChanged(this, e);
        }

        #endregion Event Handling

        #region Support

        /// <summary>
        /// Returns the page of the first node other than this one whose data object is
        /// BaseOpeningProperties, or null if there is none.
        /// </summary>
        private CyDialogPage OtherPage
        {
            get
            {
                foreach (CyPageNode node in this.PageNode.DialogPageContainer.PageNodes)
                {
                    if (node.DialogPage != this)
                    {
                        BaseOpeningProperties bop = node.DataObject as BaseOpeningProperties;
                        if (bop != null)
                            return node.DialogPage;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the first BaseOpeningProperties among this page's dialog data objects, or null
        /// when none is present.
        /// </summary>
        private BaseOpeningProperties GetOpeningProperties()
        {
            BaseOpeningProperties opening = null;

            foreach (CyDialogData iDialogData in this.Data.DialogDataObjects)
            {
                opening = iDialogData as BaseOpeningProperties;
                if (opening != null)
                    break;
            }

            return opening;
        }

        /// <summary>
        /// Derives the clear width from the element width, the inverse of the edtWidth branch in
        /// OnWidthHeightChanged: an element width of 1.10 minus rabbets of 0.05 and 0.05 gives
        /// 1.00. The guard flag is saved and restored, so the call can nest inside
        /// UpdateDialogData.
        /// </summary>
        private void CalcWidth(BaseOpeningProperties opening)
        {
            bool oldUpdating = updatingDialogData;
            updatingDialogData = true;

            if (opening.RabbetType != RabbetType.None)
            {
                edtWidth.Value = numElementWidth.Value - opening.RabbetLeft - opening.RabbetRight;
            }
            else
                edtWidth.Value = numElementWidth.Value;

            updatingDialogData = oldUpdating;
        }

        /// <summary>
        /// Height counterpart of CalcWidth, which subtracts the top and bottom rabbets instead.
        /// </summary>
        private void CalcHeight(BaseOpeningProperties opening)
        {
            bool oldUpdating = updatingDialogData;
            updatingDialogData = true;

            if (opening.RabbetType != RabbetType.None)
            {
                edtHeight.Value = numElementHeight.Value - opening.RabbetTop - opening.RabbetBottom;
            }
            else
                edtHeight.Value = numElementHeight.Value;

            updatingDialogData = oldUpdating;
        }

        #endregion Support
    }
}
