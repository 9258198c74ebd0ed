/*
 * A page of a paged dialog, built as a designer-hostable user control. It links to a CyPageNode in
 * its container and to a CyDialogData object that holds the values being edited. Until a node is
 * attached, child pages and the four images are kept on the page itself, and the CyPageNode setter
 * hands them to the node. Edit notifications run from DialogPageChanging to DialogPageChanged or
 * DialogPageMayChanged and then into UpdateDialogData, which subclasses override.
 * OnInitializeDialog subscribes to the data's update events and OnFinishDialog removes those
 * subscriptions, while ShowButton writes the data into the dialog object between InitializeUpdate
 * and FinalizeUpdate.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu;
using Brivelin.CyGUI.Base.Design;

namespace Brivelin.CyGUI.Base
{
	[ToolboxItem(true), Designer(typeof(DialogPageDesigners.DialogPageRootDesigner), typeof(IRootDesigner))]
	[DesignTimeVisible(true), Designer(typeof(CyDialogPageDesigner))]
	[DesignerSerializer(typeof(CyDialogPageDesignerSerializer), typeof(CodeDomSerializer))]
	public class CyDialogPage : UserControl, ISupportInitialize
	{
		/// <summary>
		/// The DefaultValue attribute on DesignTimeDpi repeats these 96 by 96 numbers, so the
		/// designer skips serializing the property while it still equals this default.
		/// </summary>
		public static readonly SizeF DefaultDesignTimeDpi = new SizeF(96, 96);
		internal CyDialogPageContainer dialogPageContainer;
		private CyPageNode parentNode;
		/// <summary>
		/// Holds child page nodes while parentNode is null, and PageNodes returns it in that state.
		/// The CyPageNode setter moves these nodes to a real node when the page is attached and
		/// copies them back when it is detached.
		/// </summary>
		private readonly CyPageNodeCollection pageNodesDummy;
		/// <summary>
		/// PageAddInfo entries waiting to be added. InitPageNodes drains this list when EndInit is
		/// called.
		/// </summary>
		private readonly ArrayList pageNodesInitList;
		private CyPageTabOutHandler tabOut;
		private Image listImage;
		private Image listSelectedImage;
		private Image treeImage;
		private Image treeSelectedImage;
		private CyDialogData dialogData;
		/// <summary>
		/// While true, the Changing, Changed and MayChanged handlers return at once without
		/// touching dialogData.
		/// </summary>
		protected bool updatingDialogData;
		protected bool isCheckable;
		private bool isChecked;
		protected Control initiallyFocusedControl;
		private ICyDialogObject dialogObject;
		private SizeF designTimeDpi = DefaultDesignTimeDpi;


		public CyDialogPage()
		{
			// Wrapping a new standalone node means PageNodes never returns null before the page is
			// attached.
			pageNodesDummy = new CyPageNodeCollection(new CyPageNode());
			pageNodesInitList = new ArrayList();

			// The page listens to its own events, so raising them from a control runs this class's
			// data bookkeeping as well as any outside handlers.
			DialogPageChanging += new EventHandler(OnDialogPageChanging);
			DialogPageChanged += new EventHandler(OnDialogPageChanged);
			DialogPageMayChanged += new EventHandler(OnDialogPageMayChanged);
		}


		#region Properties

		[Browsable(false)]
		internal CyDialogPageContainer ParentPageContainer
		{
			get { return dialogPageContainer; }
			set { dialogPageContainer = value; }
		}

		/// <summary>
		/// Setting the node covers three cases: detaching, attaching when the old node was null or
		/// was created by the page, and refreshing the images on any non-null node.
		/// </summary>
		internal CyPageNode CyPageNode
		{
			get { return parentNode; }
			set
			{
				CyPageNode oldVal = parentNode;
				parentNode = value;
				if (oldVal != null && parentNode == null)
				{
					// Add the pseudo-child back to its original parent.
					pageNodesDummy.CopyNodesTo(oldVal.PageNodes);
				}
				else if (oldVal == null || oldVal.CreatedPageNode)
				{
					// Shared pages never move their dummy children onto the node. For any other
					// page, for example one with two queued children attached to node N, both
					// children are added to N.PageNodes.
					if (parentNode != null && !(this is CySharedDialogPage))
					{
						// Add all child nodes to the parent.
						foreach (CyPageNode pn in pageNodesDummy)
						{
							parentNode.PageNodes.Add(pn);
						}
					}
				}

				// Only non-null cached images are pushed, so a node keeps its own image wherever
				// the page's field is null.
				if (parentNode != null)
				{
					// Set images
					if (listImage != null) parentNode.ListImage = listImage;
					if (listSelectedImage != null) parentNode.ListSelectedImage = listSelectedImage;
					if (treeImage != null) parentNode.TreeImage = treeImage;
					if (treeSelectedImage != null) parentNode.TreeSelectedImage = treeSelectedImage;
				}
			}
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CyPageNode PageNode { get { return parentNode; } }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CyPageNodeCollection PageNodes
		{
			// Before attachment this returns the local dummy collection, and afterwards it returns
			// the node's collection. Content serialization lets the designer write out the child
			// pages either way.
			get { return parentNode == null ? pageNodesDummy : parentNode.PageNodes; }
		}


		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Category("Behavior")]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				// The value is copied to the node only when it differs, so the node's text is
				// never assigned the same value again.
				if (parentNode != null && parentNode.Text != value)
				{
					parentNode.Text = value;
				}
			}
		}


		internal Control InitiallyFocusedControl
		{
			get { return initiallyFocusedControl; }
		}


		[Category("Appearance")]
		public Image ListImage
		{
			// Once attached, the getter reads from the node, so changes made directly on the node
			// show through. The setter also keeps a local copy, which the CyPageNode setter
			// reapplies to any node attached later. The other three image properties work the same
			// way.
			get { return parentNode == null ? listImage : parentNode.ListImage; }
			set
			{
				listImage = value;
				if (parentNode != null)
				{
					parentNode.ListImage = value;
				}
			}
		}


		[Category("Appearance")]
		public Image ListSelectedImage
		{
			get { return parentNode == null ? listSelectedImage : parentNode.ListSelectedImage; }
			set
			{
				listSelectedImage = value;
				if (parentNode != null)
				{
					parentNode.ListSelectedImage = value;
				}
			}
		}


		[Category("Appearance")]
		public Image TreeImage
		{
			get { return parentNode == null ? treeImage : parentNode.TreeImage; }
			set
			{
				treeImage = value;
				if (parentNode != null)
				{
					parentNode.TreeImage = value;
				}
			}
		}


		[Category("Appearance")]
		public Image TreeSelectedImage
		{
			get { return parentNode == null ? treeSelectedImage : parentNode.TreeSelectedImage; }
			set
			{
				treeSelectedImage = value;
				if (parentNode != null)
				{
					parentNode.TreeSelectedImage = value;
				}
			}
		}


		public bool IsCheckable { get { return isCheckable; } }

		/// <summary>
		/// The field is always stored. The node's check box is touched only when it exists and its
		/// state differs, so true maps to Checked and false maps to Unchecked, even when the box is
		/// Indeterminate.
		/// </summary>
		public bool IsChecked
		{
			get { return isChecked; }
			set
			{
				isChecked = value;
				if (parentNode != null && parentNode.CheckBox != null)
				{
					if (isChecked)
					{
						if (parentNode.CheckBox.CheckedState != CheckState.Checked)
						{
							parentNode.CheckBox.CheckedState = CheckState.Checked;
						}
					}
					else
					{
						if (parentNode.CheckBox.CheckedState != CheckState.Unchecked)
						{
							parentNode.CheckBox.CheckedState = CheckState.Unchecked;
						}
					}
				}
			}
		}


		[Browsable(true), DefaultValue(typeof(SizeF), "96.0f, 96.0f")]
		[Category("Appearance")]
		public SizeF DesignTimeDpi
		{
			get { return designTimeDpi; }
			set { designTimeDpi = value; }
		}


		public CyDialogData Data { get { return dialogData; } }

		#endregion


		#region Events

		[Category("CyDialogPage"), Description("Occurs before the dialog-page is shown.")]
		public event CyInitDialogEventHandler InitDialogPage;

		[Category("CyDialogPage"), Description("Should be fired when a dialog-page's control-value is changing.")]
		public event EventHandler DialogPageChanging;

		[Category("CyDialogPage"), Description("Should be fired when a dialog-page's control-value has changed.")]
		public event EventHandler DialogPageChanged;

		[Category("CyDialogPage"), Description("Should be fired when a dialog-page's control-value may have changed.")]
		public event EventHandler DialogPageMayChanged;

		[Category("CyDialogPage"), Description("Occurs before the dialog-page is closed.")]
		public event CyFinishDialogEventHandler FinishingDialogPage;

		[Category("CyDialogPage"), Description("Occurs after the dialog-page is closed.")]
		public event CyFinishDialogEventHandler FinishedDialogPage;

		#endregion


		#region Event handling

		/// <summary>
		/// Sets Changing on the data. OnDialogPageMayChanged later checks this flag to decide
		/// whether to run the full change handling.
		/// </summary>
		protected void OnDialogPageChanging(object sender, EventArgs e)
		{
			if (dialogData == null || updatingDialogData) return;

			// Mark the data as possibly changed.
			dialogData.Changing = true;
		}

		/// <summary>
		/// The base UpdateDialogData returns NoOperation, which falls to the default case, so
		/// nothing happens here unless a subclass overrides it. DataValidated raises the data's
		/// change event and DataInvalid clears Validated.
		/// </summary>
		protected virtual void OnDialogPageChanged(object sender, EventArgs e)
		{
			if (dialogData == null || updatingDialogData) return;

			switch (UpdateDialogData(true))
			{
				case UpdateDialogDataResult.DataValidated:
					// Fire OnDataChanged.
					dialogData.OnDataChanged(e);
					break;
				case UpdateDialogDataResult.DataInvalid:
					// Mark data as invalid.
					dialogData.Validated = false;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// A MayChanged notification that is not preceded by a Changing one does nothing.
		/// </summary>
		protected void OnDialogPageMayChanged(object sender, EventArgs e)
		{
			if (dialogData == null || updatingDialogData) return;

			if (dialogData.Changing)
			{
				OnDialogPageChanged(sender, e);
			}
		}


		#region Additional event handlers for dialog change reasons

		/// <summary>
		/// Each reason wrapper passes this page as the sender and wraps the original arguments in a
		/// CyDialogChangeEventArgs that carries the reason.
		/// </summary>
		protected void OnVisualParamChanged(object sender, EventArgs e)
		{
			OnDialogPageChanged(this, new CyDialogChangeEventArgs(DialogChangeReason.VisualParamChanged, e));
		}

		protected void VisualParamChanged(object sender, EventArgs e)
		{
			OnVisualParamChanged(sender, e);
		}

		protected void OnNonVisualParamChanged(object sender, EventArgs e)
		{
			OnDialogPageChanged(this, new CyDialogChangeEventArgs(DialogChangeReason.NonVisualParamChanged, e));
		}

		protected void OnMaterialChanged(object sender, EventArgs e)
		{
			OnDialogPageChanged(this, new CyDialogChangeEventArgs(DialogChangeReason.MaterialChanged, e));
		}

		protected void OnTextureTransformed(object sender, EventArgs e)
		{
			OnDialogPageChanged(this, new CyDialogChangeEventArgs(DialogChangeReason.TextureTransformed, e));
		}

		protected void OnVisualSubParamChanged(object sender, EventArgs e)
		{
			OnDialogPageChanged(this, new CyDialogChangeEventArgs(DialogChangeReason.VisualSubParamChanged, e));
		}

		protected void OnVisualLowSubParamChanged(object sender, EventArgs e)
		{
			OnVisualSubParamChanged(sender, e, 100);
		}

		protected void OnVisualMediumSubParamChanged(object sender, EventArgs e)
		{
			OnVisualSubParamChanged(sender, e, 300);
		}

		protected void OnVisualHighSubParamChanged(object sender, EventArgs e)
		{
			OnVisualSubParamChanged(sender, e, 500);
		}

		/// <summary>
		/// The Low, Medium and High wrappers call this with 100, 300 and 500, which are stored in
		/// UpdateLevel before the common change handling runs.
		/// </summary>
		private void OnVisualSubParamChanged(object sender, EventArgs e, int updateLevel)
		{
			CyDialogChangeEventArgs de = new CyDialogChangeEventArgs(DialogChangeReason.VisualSubParamChanged, e);
			de.UpdateLevel = updateLevel;
			OnDialogPageChanged(this, de);
		}

		#endregion


		/// <summary>
		/// InitDialogPage is raised before any subscription. e.Data is always subscribed, but
		/// entries in DataList and DataLists are subscribed only when they are the same instance as
		/// this page's dialogData. OnFinishDialog removes the same subscriptions.
		/// </summary>
		internal virtual void OnInitializeDialog(CyInitDialogEventArgs e)
		{
			if (InitDialogPage != null) InitDialogPage(this, e);
			if (e.Data != null)
			{
				e.Data.UpdateDialog += OnUpdateDialog;
				e.Data.UpdateDialogUI += OnUpdateDialogUI;
			}
			if (e.DataList != null)
			{
				foreach (CyDialogData d in e.DataList)
				{
					if (d != null && object.ReferenceEquals(d, dialogData))
					{
						d.UpdateDialog += OnUpdateDialog;
						d.UpdateDialogUI += OnUpdateDialogUI;
					}
				}
			}
			if (e.DataLists != null)
			{
				foreach (IList list in e.DataLists)
				{
					foreach (CyDialogData d in list)
					{
						if (d != null && object.ReferenceEquals(d, dialogData))
						{
							d.UpdateDialog += OnUpdateDialog;
							d.UpdateDialogUI += OnUpdateDialogUI;
						}
					}
				}
			}
		}

		internal virtual void OnFinishingDialog(CyFinishDialogEventArgs e)
		{
			if (FinishingDialogPage != null) FinishingDialogPage(this, e);
		}

		/// <summary>
		/// FinishedDialogPage is raised first. Then Changing is cleared and the handlers are
		/// removed, checking e.Data, DataList and DataLists in the same way OnInitializeDialog
		/// does.
		/// </summary>
		internal virtual void OnFinishDialog(CyFinishDialogEventArgs e)
		{
			if (FinishedDialogPage != null) FinishedDialogPage(this, e);
			if (e.Data != null)
			{
				e.Data.Changing = false;
				e.Data.UpdateDialog -= OnUpdateDialog;
				e.Data.UpdateDialogUI -= OnUpdateDialogUI;
			}
			if (e.DataList != null)
			{
				foreach (CyDialogData d in e.DataList)
				{
					if (d != null && object.ReferenceEquals(d, dialogData))
					{
						d.Changing = false;
						d.UpdateDialog -= OnUpdateDialog;
						d.UpdateDialogUI -= OnUpdateDialogUI;
					}
				}
			}
			if (e.DataLists != null)
			{
				foreach (IList list in e.DataLists)
				{
					foreach (CyDialogData d in list)
					{
						if (d != null && object.ReferenceEquals(d, dialogData))
						{
							d.Changing = false;
							d.UpdateDialog -= OnUpdateDialog;
							d.UpdateDialogUI -= OnUpdateDialogUI;
						}
					}
				}
			}
		}


		public virtual void OnPageActivating(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			// Nothing to do here.
		}

		public virtual void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			// Synchronize containers with changed data.
			if (sender != null && sender.ParentPageDialog != null)
			{
				sender.ParentPageDialog.OnChildPageDialogPageActivated(this, sender, psea);
			}
			// Manual fix for focus problems when UITypeEditors (Color, Texture, etc.)
			//   are activated -- need to specially request focus
			//   after [refocused] UCs' [refocused] children visibility updated.
			CyBaseDialog.ActivateInitiallyFocusedControl(initiallyFocusedControl);
		}

		public virtual void OnPageDeactivating(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			// Nothing to do here.
		}

		public virtual void OnPageDeactivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			// Nothing to do here.
		}

		public virtual void OnPageCheckedChanged(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			// Nothing to do here.
		}

		#endregion


		#region IComponent Implementation

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(CyDialogPage));
			this.SuspendLayout();

			// CyDialogPage
			this.Name = "CyDialogPage";
			resources.ApplyResources(this, "$this");

			this.ResumeLayout(false);
		}

		#endregion


		#region ISupportInitialize Implementation

		/// <summary>
		/// Nothing is needed before initialization. EndInit does the queued work once all
		/// designer-set properties are in place.
		/// </summary>
		public void BeginInit()
		{
		}

		public void EndInit()
		{
			InitPageNodes();
		}

		#endregion


		#region Dialog and data manipulation

		/// <summary>
		/// dialogObject is refreshed only when the new data is non-null. It is taken from the
		/// data's Parent when that implements ICyDialogObject.
		/// </summary>
		public void SetDataReference(CyDialogData dialogData)
		{
			this.dialogData = dialogData;
			if (this.dialogData != null)
			{
				this.dialogObject = this.dialogData.Parent as ICyDialogObject;
			}
		}


		/// <summary>
		/// Adding through PageNodes sends each page to the node or to the dummy collection,
		/// depending on whether the page is attached. Clearing the list afterwards keeps a second
		/// EndInit from adding the same pages again.
		/// </summary>
		private void InitPageNodes()
		{
			foreach (PageAddInfo pai in pageNodesInitList)
			{
				PageNodes.Add(pai.Instance, pai.Index, pai.ListImage, pai.ListSelectedImage, pai.TreeImage, pai.TreeSelectedImage);
			}
			pageNodesInitList.Clear();
		}

		#endregion


		// Structure for pageNodesInit ArrayList.
		private struct PageAddInfo
		{
			public readonly CyDialogPage Instance;
			public readonly int Index;
			public readonly Image ListImage;
			public readonly Image ListSelectedImage;
			public readonly Image TreeImage;
			public readonly Image TreeSelectedImage;

			public PageAddInfo(CyDialogPage dialogPage, int index, Image listImage, Image listSelectedImage, Image treeImage, Image treeSelectedImage)
			{
				Instance = dialogPage;
				Index = index;
				ListImage = listImage;
				ListSelectedImage = listSelectedImage;
				TreeImage = treeImage;
				TreeSelectedImage = treeSelectedImage;
			}
		}


		#region Overrides

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.Invalidate(this.ClientRectangle);
		}


		/// <summary>
		/// Wrapping is off in SelectNextControl, so reaching the last or first tab stop returns
		/// false instead of cycling. In that case the dialog-level TabOut handler decides, and its
		/// Success value is returned.
		/// </summary>
		protected override bool ProcessTabKey(bool forward)
		{
			bool nextIsInternal = this.SelectNextControl(this.ActiveControl, forward, true, true, false);
			if (!nextIsInternal)
			{
				// Let dialog-level handler do its processing.
				return OnTabOut(forward);
			}
			return nextIsInternal;
		}

		#endregion


		#region Key/Mouse handling

		private bool OnTabOut(bool forward)
		{
			CyPageTabOutEventArgs ptoea = new CyPageTabOutEventArgs(forward);
			// The handler receives the page's node as sender, not the page itself.
			if (tabOut != null) tabOut(PageNode, ptoea);
			return ptoea.Success;
		}

		internal event CyPageTabOutHandler TabOut
		{
			add { tabOut += value; }
			remove { tabOut -= value; }
		}

		#endregion


		#region Sync and update methods -- called from CyDesigner and CyDialogPageContainer

		/// <summary>
		/// Runs any pending change through MayChanged and then clears Changing, so a later
		/// MayChanged does not repeat the update.
		/// </summary>
		internal void FinishControlEditing()
		{
			OnDialogPageMayChanged(this, null);
			if (dialogData != null) dialogData.Changing = false;
		}


		/// <summary>
		/// Updates the dialog-object with data from this page.  This method assumes
		/// that the "current data" is valid for the dialog object members!  Call
		/// this method only when OK'ing or Apply'ing a dialog with all page's data active,
		/// not when simple switching between pages.
		/// </summary>
		internal void ShowButton(bool initFinal)
		{
			// Grab the dialogObject.
			ICyDialogObject dlgObj = this.dialogObject ?? this.dialogData.Parent as ICyDialogObject;
			// If no dialog object is cached, it falls back to dialogData.Parent, which needs
			// dialogData to be non-null.
			if (dlgObj != null)
			{
				// begin changing visuals and rendering
				bool initState = true;
				// With initFinal false, the caller is expected to bracket the call itself with
				// GetShowButtonCancel/SetShowButtonCancel.
				if (initFinal)
				{
					initState = dlgObj.InitializeUpdate();
				}

				// change data (if dlgData and dlgObj are valid)
				if (dlgObj.ApplyDataToObject(dialogData, null))
				{
					// set all flags to false
					dialogData.Changing = false;
					// The flags are cleared and the owner is notified only when ApplyDataToObject
					// returns true, so an apply that is rejected leaves Changing and Changed set.
					dialogData.Changed = false;

					// notify the owner of the updated data
					dialogData.NotifyOwnerOfUpdatedData(dlgObj);
				}

				// end changing visuals
				if (initFinal)
				{
					dlgObj.FinalizeUpdate(initState);
				}
			}
		}

		/// <summary>
		/// Returns the state from InitializeUpdate, or true when there is no dialog object. The
		/// value must be passed to SetShowButtonCancel.
		/// </summary>
		internal bool GetShowButtonCancel()
		{
			bool initState = true;
			// Uses the same fallback as ShowButton. The returned state must be given back to
			// SetShowButtonCancel so FinalizeUpdate receives the value that InitializeUpdate
			// produced.
			ICyDialogObject dlgObj = this.dialogObject ?? this.dialogData.Parent as ICyDialogObject;
			if (dlgObj != null)
			{
				initState = dlgObj.InitializeUpdate();
			}
			return initState;
		}

		internal void SetShowButtonCancel(bool initState)
		{
			// With no dialog object, nothing is finalized, which matches the true that
			// GetShowButtonCancel returns in that case.
			ICyDialogObject dlgObj = this.dialogObject ?? this.dialogData.Parent as ICyDialogObject;
			if (dlgObj != null)
			{
				dlgObj.FinalizeUpdate(initState);
			}
		}

		internal void ShowButtonDefaults(CyDialogDefaultsEventArgs e)
		{
			// Does nothing unless the data provides defaults. The configuration category, found by
			// the data's category name, is set on e before WriteDefaults runs, and
			// OnWrittenDefaults follows.
			ICyDialogDefaultsProvider dlgDflProvider = dialogData as ICyDialogDefaultsProvider;
			if (dlgDflProvider != null)
			{
				string categoryName = dialogData.GetCategoryName(CyConfigCategoryType.DialogDefaults);
				e.ConfigCategory = GlobalConfig.Categories[categoryName, true];
				dlgDflProvider.WriteDefaults(e);
				dialogData.OnWrittenDefaults(e);
			}
		}

		internal void FillOptionsWindow(PropertyGrid propertyGrid)
		{
			ICyDialogOptionsProvider dlgOptProvider = dialogData as ICyDialogOptionsProvider;
			if (dlgOptProvider != null)
			{
				// The grid is checked for null only when the data offers options, so a null grid
				// is accepted for data without options.
				if (propertyGrid == null) throw new BaseArgumentNullException("propertyGrid");
				// Attach the property-grid to the options.
				propertyGrid.SelectedObject = dlgOptProvider.Options;
			}
		}

		internal void FillPreviewWindow(Brivelin.Preview.BrivelinPreview preview)
		{
			ICyDialogPreviewProvider dlgPrevProvider = dialogData as ICyDialogPreviewProvider;
			if (dlgPrevProvider != null)
			{
				dlgPrevProvider.Preview3D = preview;
			}
		}

		internal void FillPreviewInfo()
		{
			ICyDialogPreviewProvider dlgPrevProvider = dialogData as ICyDialogPreviewProvider;
			if (dlgPrevProvider != null)
			{
				// Create a duplicate preview-shape for the tool-window, which
				// may already contain the original preview-shape's data.
				dlgPrevProvider.CreatePreviewObject();
				// Attach the new preview-shape to the container and the tool-window.
				if (dlgPrevProvider.Preview3D != null)
				{
					// If the preview is not hosted in a PreviewToolWindow, the new preview object
					// is created but no window is updated.
					PreviewToolWindow tw = dlgPrevProvider.Preview3D.ParentForm as PreviewToolWindow;
					if (tw != null)
					{
						tw.CurrentPreviewProvider = dlgPrevProvider;
					}
				}
			}
		}

		/// <summary>
		/// This method and the next two do nothing unless dialogData implements
		/// ICyDialogPresetProvider. Each one then makes a single provider call: init, load or save.
		/// </summary>
		internal void FillPresetWindow()
		{
			ICyDialogPresetProvider dlgPresetProvider = dialogData as ICyDialogPresetProvider;
			if (dlgPresetProvider != null)
			{
				dlgPresetProvider.InitPresetData();
			}
		}

		internal void FillPresetOpenWindow()
		{
			ICyDialogPresetProvider dlgPresetProvider = dialogData as ICyDialogPresetProvider;
			if (dlgPresetProvider != null)
			{
				dlgPresetProvider.LoadPresetData();
			}
		}

		internal void FillPresetSaveWindow()
		{
			ICyDialogPresetProvider dlgPresetProvider = dialogData as ICyDialogPresetProvider;
			if (dlgPresetProvider != null)
			{
				dlgPresetProvider.SavePresetData();
			}
		}

		#endregion


		/// <summary>
		/// Switches the help tool tips of the dialog showing this page on or off.
		/// </summary>
		internal void ApplyDynamicHelpTipsInternal(bool showDynamicHelpTips)
		{
			// FindForm gives null when the page is not hosted in a CyBaseDialog, and then the
			// setting is ignored.
			CyBaseDialog dialog = FindForm() as CyBaseDialog;
			if (dialog != null)
			{
				dialog.ToolTips.Active = showDynamicHelpTips;
			}
		}

		internal void ApplySettings(bool showDynamicHelpTips)
		{
			ApplyDynamicHelpTipsInternal(showDynamicHelpTips);
		}

		#region Dialog event handlers

		/// <summary>
		/// Called with true from OnDialogPageChanged and with false from OnUpdateDialog. The base
		/// version returns NoOperation, so pages that do not override it never change their data.
		/// </summary>
		protected virtual UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			return UpdateDialogDataResult.NoOperation;
		}

		protected virtual void OnUpdateDialog(object sender, CyUpdateDialogEventArgs e)
		{
			UpdateDialogData(false);
		}

		protected virtual void OnUpdateDialogUI(object sender, CyUpdateDialogEventArgs e)
		{
			// Asks the page dialog that owns the container to sync its state again from its child
			// page dialogs.
			if (ParentPageContainer != null && ParentPageContainer.ParentPageDialog != null)
			{
				ParentPageContainer.ParentPageDialog.SyncFromChildPageDialogs();
			}
		}

		#endregion

	}
}
