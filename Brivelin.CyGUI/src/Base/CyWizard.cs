/*
 * Hosts a sequence of CyWizardPage controls in one panel and moves between them with Back and
 * Next, turning Next into Finish on the last page. ShowDialog clones each incoming CyDialogData
 * object and lets clones that provide pages add them. It then raises InitDialog, which selects
 * page 0, shows the form, and on OK copies the clones' values back into the originals. Every page
 * change goes through the private CurrentPageIndex setter and ActivatePage, which raise
 * deactivating and activating events whose handlers can cancel the move. Closing is steered by
 * userClosing, set by the button handlers, and by OnWizardClosing, which refuses closes not
 * started by a button or the user and runs a finishing step that pages may veto.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Base
{
	/// <summary>
	/// Serves as its own ICyDialogHelpProvider: HelpFile and HelpPage defer to the current page
	/// when that page is a provider, while HelpType returns the helpType field.
	/// </summary>
	public class CyWizard : Form, ICyDialogHelpProvider
	{
		/// <summary>
		/// Handlers get the wizard and args naming the old and new page; setting Cancel during the
		/// Deactivating or Activating events stops the page change.
		/// </summary>
		public delegate void PageSelectionEventHandler(CyWizard sender, CyWizardPageSelectionCancelEventArgs cea);

		#region variables

		#region private
		/// <summary>
		/// -1 means no page is shown yet, so the first assignment of 0 always differs in the setter
		/// and activates page 0 with no old page.
		/// </summary>
		private int currentPageIndex = -1;

		/// <summary>
		/// Becomes true only when Next on the last page, Cancel, or the closing additional button
		/// has written into FinishDialogEventArgs; OnWizardClosing refuses non-user closes while it
		/// is false, and OnWizardClosed checks it before copying results back.
		/// </summary>
		private bool userClosing = false;
		// The result Mono's DialogResult setter asked for and OnWizardClosing refused, until the
		// click that set it is handled.
		private DialogResult refusedResult = DialogResult.None;
		/// <summary>
		/// Set by Show(bool); when true, a modeless wizard does in OnWizardClosed the copy-back and
		/// finish notifications that ShowDialog does after a modal run.
		/// </summary>
		private bool reactivateModalDialog = false;
		/// <summary>
		/// When true, LastPageActive holds whatever the current index is.
		/// </summary>
		private bool currentPageIsLastPage = false;
		/// <summary>
		/// OnButtonAdditionalClick does nothing unless this is true.
		/// </summary>
		private bool callCloseTheWizard = false;

		/// <summary>
		/// Pages jumped over on the next forward move; ActivatePage adds it to the target index and
		/// resets it to 0 on every move, forward or back.
		/// </summary>
		private int pagesToSkipCount = 0;

		/// <summary>
		/// The caller's original list, kept so results can be copied back into the same objects by
		/// position after OK.
		/// </summary>
		private IList pages = null;

		/// <summary>
		/// Backing delegates for the four page selection events.
		/// </summary>
		private CyWizard.PageSelectionEventHandler pageActivating;
		private CyWizard.PageSelectionEventHandler pageActivated;
		private CyWizard.PageSelectionEventHandler pageDeactivating;
		private CyWizard.PageSelectionEventHandler pageDeactivated;
		#endregion

		#region designer
		private System.Windows.Forms.Panel panelPage;
		private System.Windows.Forms.ToolTip toolTip;
		private Brivelin.CyGUI.Controls.CyPanel panelHeader;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelText;
		private System.Windows.Forms.Panel panelFooter;
		private System.Windows.Forms.Button buttonHelp;
		public System.Windows.Forms.Button btnBack;
		public System.Windows.Forms.Button btnNext;
		public System.Windows.Forms.Button btnAdditional;
		public System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.GroupBox grpDivider;
		private System.ComponentModel.IContainer components;
		#endregion

		#region internal
		/// <summary>
		/// Built once per ShowDialog over the cloned list and passed again to pages that report
		/// PreInitialized when they are activated.
		/// </summary>
		internal CyInitDialogEventArgs InitDialogEventArgs;
		/// <summary>
		/// The button handlers set Result and Cancel here, finishing handlers may set Cancel to
		/// keep the wizard open, and ShowDialog stores the form's own result in it and returns
		/// that.
		/// </summary>
		internal CyFinishDialogEventArgs FinishDialogEventArgs;
		#endregion

		#region protected
		/// <summary>
		/// Display order; currentPageIndex indexes this list.
		/// </summary>
		protected System.Collections.Generic.List<CyWizardPage> wizardPages = new System.Collections.Generic.List<CyWizardPage>();
		protected DialogHelpType helpType;
		#endregion
		#endregion

		#region events
		[Category("CyWizard Dialog"), Description("Occurs before the dialog is shown.")]
		public event CyInitDialogEventHandler InitDialog;
		[Category("CyWizard Dialog"), Description("Occurs before the dialog is closed.")]
		public event CyFinishDialogEventHandler FinishingDialog;
		[Category("CyWizard Dialog"), Description("Occurs after the dialog is closed.")]
		public event CyFinishDialogEventHandler FinishedDialog;
		/// <summary>
		/// A plain delegate field, not an event; it is invoked with null EventArgs when the closing
		/// additional button is clicked.
		/// </summary>
		public EventHandler AdditionalButtonClicked;

		#region Events for page's switching processes
		/// <summary>
		/// Fired before a page is activated
		/// </summary>
		[Category("Page Selection"), Description("Fired before a page is activated.")]
		public event CyWizard.PageSelectionEventHandler PageActivating
		{
			add { this.pageActivating += value; }
			remove { this.pageActivating -= value; }
		}
		/// <summary>
		/// Fired after a page is activated.
		/// </summary>
		[Category("Page Selection"), Description("Fired after a page is activated.")]
		public event CyWizard.PageSelectionEventHandler PageActivated
		{
			add { this.pageActivated += value; }
			remove { this.pageActivated -= value; }
		}
		/// <summary>
		/// Fired before a page is deactivated.
		/// </summary>
		[Category("Page Selection"), Description("Fired before a page is deactivated.")]
		public event CyWizard.PageSelectionEventHandler PageDeactivating
		{
			add { this.pageDeactivating += value; }
			remove { this.pageDeactivating -= value; }
		}
		/// <summary>
		/// Fired after a page is deactivated.
		/// </summary>
		[Category("Page Selection"), Description("Fired after a page is deactivated.")]
		public event CyWizard.PageSelectionEventHandler PageDeactivated
		{
			add { this.pageDeactivated += value; }
			remove { this.pageDeactivated -= value; }
		}
		#endregion
		#endregion

		#region constructors

		/// <summary>
		/// Subscribing the form's own handlers here puts them ahead of any added later, so
		/// OnInitDialog selects page 0 and OnFinishingDialog saves pages before caller handlers
		/// run.
		/// </summary>
		public CyWizard ()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitDialog += new CyInitDialogEventHandler(this.OnInitDialog);
			FinishingDialog += new CyFinishDialogEventHandler(this.OnFinishingDialog);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}

				// A new delegate to the same method and target matches the one added in the
				// constructor, so this removes it.
				InitDialog -= new CyInitDialogEventHandler(this.OnInitDialog);
				FinishingDialog -= new CyFinishDialogEventHandler(this.OnFinishingDialog);
			}
			base.Dispose(disposing);
		}

		#endregion

		#region public
		/// <summary>
		/// Pages are shown in the order added; the page learns its wizard through ParentWizard
		/// before it is listed.
		/// </summary>
		public void AddWizardPage(CyWizardPage wizardPage)
		{
			wizardPage.ParentWizard = this;

			this.wizardPages.Add(wizardPage);
		}

		public new DialogResult ShowDialog()
		{
			return ShowDialog(null, null, -1);
		}
	
		public new DialogResult ShowDialog(IWin32Window owner)
		{
			return ShowDialog(owner, null, -1);
		}
	
		public DialogResult ShowDialog(IWin32Window owner, IList originalDataObjects)
		{
			return ShowDialog(owner, originalDataObjects, -1);
		}
	
		public DialogResult ShowDialog(IWin32Window owner, IList originalDataObjects, int preselectPage)
		{
			// A null list counts as empty; with no pages added beforehand through AddWizardPage
			// the method then shows a message and returns Abort.
			this.pages = originalDataObjects ?? new ArrayList();

			ArrayList dataObjects = new ArrayList(this.pages.Count);
	
			// Pages work on clones, so a cancelled wizard leaves the caller's objects untouched;
			// each item is cast to CyDialogData by the foreach.
			foreach (CyDialogData data in this.pages)
			{
				dataObjects.Add(data.Clone());
			}
	
			ICyWizardPageProvider provider;

			// Only clones implementing ICyWizardPageProvider contribute pages.
			foreach (CyDialogData data in dataObjects)
			{
				provider = data as ICyWizardPageProvider;

				if (provider != null)
				{
					provider.AddWizardPages(new CyWizardPageArgs(this));
				}
			}

			// Pages added with AddWizardPage before this call count too, so such a wizard opens
			// even with no providers.
			if (this.wizardPages.Count == 0)
			{
				MessageBox.Show (owner,
					ResourceHelper.GetString("msgAbortBasePropertiesDialogPagesMissing"),
					ResourceHelper.GetString("msgAbortBaseObjectDialogTitle"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);

				return DialogResult.Abort;
			}

			// Each clone gets the full clone list; on OK it is cleared again before values are
			// copied back.
			foreach (CyDialogData data in dataObjects)
			{
				data.DialogDataObjects = dataObjects;
			}

			this.InitDialogEventArgs = new CyInitDialogEventArgs(dataObjects);
			// The constructor's handler sets CurrentPageIndex to 0 here, so page 0 is activated
			// before the pages' own OnInitDialog calls below.
			this.OnInitDialog(this.InitDialogEventArgs);

			foreach (CyWizardPage page in this.wizardPages)
			{
				page.OnInitDialog(this.InitDialogEventArgs);
			}

			// Created before the form is shown because the button and closing handlers write into
			// it.
			this.FinishDialogEventArgs = new CyFinishDialogEventArgs(dataObjects, DialogResult.Cancel);

			// Out-of-range values are ignored, leaving page 0 selected by InitDialog.
			if (preselectPage >= 0 && preselectPage < this.wizardPages.Count)
				this.CurrentPageIndex = preselectPage;

			// Blocks until the form closes; the form's result replaces whatever the handlers put
			// in Result.
			this.FinishDialogEventArgs.Result = base.ShowDialog(owner);
	
			if (this.FinishDialogEventArgs.Result == DialogResult.OK)
			{
				foreach (CyDialogData data in dataObjects)
				{
					data.DialogDataObjects = null;
				}
	
				// Clone i came from pages[i], so values go back pairwise and each original is then
				// told to update.
				for (int i = 0; i < this.pages.Count; i++)
				{
					CyDialogData data = this.pages[i] as CyDialogData;
					
					if (data != null)
					{
						data.CopyValuesFrom (dataObjects[i] as CyDialogData);
						data.OnUpdateOriginal ();
					}
				}
			}

			// Finished notifications run for every result, not only OK.
			this.OnFinishedDialog();

			foreach (CyWizardPage page in this.wizardPages)
			{
				page.OnFinishDialog(this.FinishDialogEventArgs);
			}

			return this.FinishDialogEventArgs.Result;
		}

		/// <summary>
		/// Shows the form modeless; the flag decides whether OnWizardClosed performs the copy-back
		/// and page notifications.
		/// </summary>
		public void Show(bool reactivateModalDialog)
		{
			this.reactivateModalDialog = reactivateModalDialog;
			base.Show ();
		}

		/// <summary>
		/// Offsets are added to the label's current position, so repeated calls accumulate.
		/// </summary>
		public void MoveTextPosition(int x, int y)
		{
			labelText.Left += x;
			labelText.Top += y;
		}

		/// <summary>
		/// AutoSize fits the button to its text, and a result narrower than Next is fixed at Next's
		/// width. With help hidden the button takes the help button's spot, otherwise keeps its own
		/// left; the offset is added either way, e.g. help hidden at Left 10 with offset 5 gives
		/// 15.
		/// </summary>
		public void InitializeAdditionalButton(string buttonText, bool visible, bool closeTheWizard, DialogResult btnResult = DialogResult.OK, int horizontalOffset = 0)
		{
			btnAdditional.AutoSize = true;
			var left = btnAdditional.Left;
			btnAdditional.Text = buttonText;
			btnAdditional.DialogResult = btnResult;

			if (btnAdditional.Width < btnNext.Width)
			{
				btnAdditional.AutoSize = false;
				btnAdditional.Width = btnNext.Width;
			}

			callCloseTheWizard = closeTheWizard;

			btnAdditional.Visible = visible;
			btnAdditional.Left = !buttonHelp.Visible ? buttonHelp.Left : left;
			btnAdditional.Left += horizontalOffset;

		}
		#endregion

		#region protected
		#region Event occurrence methods
		/// <summary>
		/// Raising InitDialog runs the constructor's handler first, which selects page 0.
		/// </summary>
		internal virtual void OnInitDialog(CyInitDialogEventArgs e)
		{
			if (this.InitDialog != null)
			{
				this.InitDialog (this, e);
			}
		}

		/// <summary>
		/// Raises FinishingDialog, whose own handler saves and notifies pages only on OK, then
		/// calls every page's OnFinishingWizardPage whatever the result.
		/// </summary>
		internal virtual void OnFinishingDialog()
		{
			if (this.FinishingDialog != null)
			{
				this.FinishingDialog (this, this.FinishDialogEventArgs);
			}
			foreach (CyWizardPage page in this.wizardPages)
			{
				page.OnFinishingWizardPage(this.FinishDialogEventArgs);
			}
		}

		internal virtual void OnFinishedDialog()
		{
			if (this.FinishedDialog != null)
			{
				this.FinishedDialog (this, this.FinishDialogEventArgs);
			}
		}

		/// <summary>
		/// Fires the PageActivating event
		/// </summary>
		/// <param name="cea">A <see cref="CyWizardPageSelectionCancelEventArgs"/> associated with the event</param>
		protected virtual void FirePageActivating(CyWizardPageSelectionCancelEventArgs cea)
		{
			if (this.pageActivating != null)
				this.pageActivating(this, cea);
		}
		/// <summary>
		/// Fires the PageActivated event
		/// </summary>
		/// <param name="cea">A <see cref="CyWizardPageSelectionCancelEventArgs"/> associated with the event</param>
		protected virtual void FirePageActivated(CyWizardPageSelectionCancelEventArgs cea)
		{
			if (this.pageActivated != null)
				this.pageActivated(this, cea);
		}

		/// <summary>
		/// Fires the PageDeactivating event
		/// </summary>
		/// <param name="cea">A <see cref="CyWizardPageSelectionCancelEventArgs"/> associated with the event</param>
		protected virtual void FirePageDeactivating(CyWizardPageSelectionCancelEventArgs cea)
		{
			if (this.pageDeactivating != null)
				this.pageDeactivating(this, cea);
		}

		/// <summary>
		/// Fires the PageDeactivated event
		/// </summary>
		/// <param name="cea">A <see cref="CyWizardPageSelectionCancelEventArgs"/> associated with the event</param>
		protected virtual void FirePageDeactivated(CyWizardPageSelectionCancelEventArgs cea)
		{
			if (this.pageDeactivated != null)
				this.pageDeactivated(this, cea);
		}
		#endregion

		#region Event handling methods
		/// <summary>
		/// AdjustButtons disables Back on page 0; a target of -1 would make the setter throw.
		/// </summary>
		private void OnButtonBackClick(object sender, System.EventArgs e)
		{
			this.CurrentPageIndex = this.currentPageIndex - 1;
		}


		/// <summary>
		/// For a modal wizard this button's DialogResult also asks the form to close;
		/// OnWizardClosing lets that close through only when the last-page branch below has set
		/// userClosing.
		/// </summary>
		private void OnButtonNextClick(object sender, System.EventArgs e)
		{
			userClosing = false;

			// userClosing is set only when FinishDialogEventArgs exists, which ShowDialog creates.
			if (this.LastPageActive)
			{
				if (this.FinishDialogEventArgs != null)
				{
					this.FinishDialogEventArgs.Cancel = false;
					this.FinishDialogEventArgs.Result = DialogResult.OK;
					userClosing = true;
				}

				// A modal form closes through the button's DialogResult, so Close is called only
				// for a modeless one.
				if (this.Modal == false)
				{
					this.Close();
				}
			}
			else
			{
				this.CurrentPageIndex = this.currentPageIndex + 1;
			}
		}


		/// <summary>
		/// Same close handshake as Finish, but with Result Cancel, so OnFinishingDialog skips
		/// saving.
		/// </summary>
		private void OnButtonCancelClick(object sender, System.EventArgs e)
		{
			userClosing = false;

			if (this.FinishDialogEventArgs != null)
			{
				this.FinishDialogEventArgs.Cancel = false;
				this.FinishDialogEventArgs.Result = DialogResult.Cancel;
				userClosing = true;
			}

			if (this.Modal == false)
			{
				this.Close();
			}
		}

		private void OnButtonHelpClick(object sender, System.EventArgs e)
		{
			// An empty page makes HtmlPage fall back to the table of contents; Search passes it as
			// the text to find, and unknown types also open the contents.
			string helpPage = this.HelpPage ?? "";

			switch (this.HelpType)
			{
				case DialogHelpType.HtmlPage:
				{
					if (string.IsNullOrEmpty (helpPage))
					{
						Help.ShowHelp(this, this.HelpFile, HelpNavigator.TableOfContents);
					}
					else
					{
						Help.ShowHelp(this, this.HelpFile, helpPage);
					}
					break;
				}
				case DialogHelpType.Content:
					Help.ShowHelp(this, this.HelpFile, HelpNavigator.TableOfContents);
					break;
				case DialogHelpType.Index:
					Help.ShowHelp(this, this.HelpFile, HelpNavigator.Index);
					break;
				case DialogHelpType.Search:
					Help.ShowHelp(this, this.HelpFile, HelpNavigator.Find, helpPage);
					break;
				default:
					Help.ShowHelp(this, this.HelpFile, HelpNavigator.TableOfContents);
					break;
			}
		}

		private void OnWizardVisibleChanged(object sender, System.EventArgs e)
		{
			// Runs on each show: the height is shifted by the difference between the tallest page
			// and the page panel, e.g. form 500 with panel 300 and tallest page 350 gives 550,
			// while the width only ever grows to the widest page; the form is then centred.
			if (Visible)
			{
				Size pageSize = new Size ();

				foreach (CyWizardPage page in this.wizardPages)
				{
					if (pageSize.Height < page.Size.Height)
						pageSize.Height = page.Size.Height;

					if (pageSize.Width < page.Size.Width)
						pageSize.Width = page.Size.Width;
				}

				this.Height = this.Height - this.panelPage.Height + pageSize.Height;

				if (pageSize.Width > this.Width)
				{
					this.Width = pageSize.Width;
				}

				this.CenterToScreen();
			}
		}

		private void OnButtonAdditionalClick(object sender, System.EventArgs e)
		{
			// Closes with Result OK whatever DialogResult the button was given, and raises
			// AdditionalButtonClicked before a modeless Close.
			if (this.callCloseTheWizard == true)
			{
				if (this.FinishDialogEventArgs != null)
				{
					this.FinishDialogEventArgs.Cancel = false;
					this.FinishDialogEventArgs.Result = DialogResult.OK;
					this.userClosing = true;
				}
				if (this.AdditionalButtonClicked != null)
				{
					this.AdditionalButtonClicked(this, null);
				}
				if (this.Modal == false)
				{
					this.Close();
				}
			}
		}
		#endregion
		#endregion

		#region Event handling methods

		/// <summary>
		/// Performs actions occuring before the CyWizard is shown
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnWizardLoad(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Performs actions occuring before the CyWizard is closed
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnWizardClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Checks run in order: the Mono deferral, restoring a refused result, refusing
			// non-user closes without a button, and only then the finishing handlers that may
			// veto.
			System.Windows.Forms.FormClosingEventArgs closingEventArgs = e as FormClosingEventArgs;

			// Mono raises Closing (without a close reason) inside the DialogResult setter, before
			// the button's Click handler has run. The close is refused and asked for again once the
			// click is handled, as .NET asks after the click.
			if (closingEventArgs == null && this.userClosing == false && this.Modal && this.DialogResult != DialogResult.None)
			{
				// Captured now because refusing the close clears DialogResult.
				DialogResult result = this.DialogResult;
				e.Cancel = true;
				this.refusedResult = result;
				// The queued call runs after the current message, so after the Click handler; it
				// re-sets DialogResult only if that handler set userClosing, so Next on a middle
				// page changes page and the wizard stays open.
				this.BeginInvoke(new MethodInvoker(delegate { this.refusedResult = DialogResult.None; if (this.userClosing) this.DialogResult = result; }));
				return;
			}

			// A page that sets DialogResult and closes the wizard from code (as "Select objects"
			// does) keeps its result, as on .NET; Mono cleared it when the first close was refused.
			if (closingEventArgs == null && this.DialogResult == DialogResult.None && this.refusedResult != DialogResult.None)
			{
				this.DialogResult = this.refusedResult;
			}
			
			// Code-driven or button closes without userClosing are refused; a title bar close goes
			// on to the finishing step.
			if (this.userClosing == false && closingEventArgs != null && closingEventArgs.CloseReason != CloseReason.UserClosing)
			{
				e.Cancel = true;
				return;
			}

			// On OK this saves the current page and lets every page check; a handler setting
			// Cancel keeps the wizard open.
			this.OnFinishingDialog();

			if (this.FinishDialogEventArgs != null && this.FinishDialogEventArgs.Cancel)
			{
				e.Cancel = true;
				// The wizard stays open: the next button's close is asked for again (on Mono before
				// its click handler runs), not taken as this refused one.
				this.userClosing = false;
			}
		}

		/// <summary>
		/// Performs actions occuring after the CyWizard is closed
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnWizardClosed(object sender, System.EventArgs e)
		{
			// Mirrors ShowDialog's tail for a modeless wizard shown with Show(true) and closed by
			// a button; a modeless one without that flag only raises FinishedDialog.
			if (this.reactivateModalDialog && this.userClosing)
			{
				if (this.FinishDialogEventArgs.Result == DialogResult.OK)
				{
					foreach (CyDialogData data in this.FinishDialogEventArgs.DataList)
					{
						data.DialogDataObjects = null;
					}

					for (int i = 0; i < this.pages.Count; i++)
					{
						CyDialogData data = this.pages[i] as CyDialogData;
					
						if (data != null)
						{
							data.CopyValuesFrom(this.FinishDialogEventArgs.DataList[i] as CyDialogData);
							data.OnUpdateOriginal();
						}
					}
				}
	
				this.OnFinishedDialog();
	
				foreach (CyWizardPage page in this.wizardPages)
				{
					page.OnFinishDialog(this.FinishDialogEventArgs);
				}
			}
			else if (!this.Modal)
			{
				this.OnFinishedDialog();
			}
		}

		/// <summary>
		/// Occurs when Dialog is starting
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnInitDialog(object sender, CyInitDialogEventArgs e)
		{
			// Activates page 0 on the first run when the index is -1; if the wizard is already on
			// page 0 the setter sees no change and nothing is re-activated.
			this.CurrentPageIndex = 0;
		}

		/// <summary>
		/// Occurs when Dialog is closing (but not closed yet)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected virtual void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
			// Only OK saves, so Cancel leaves the clones unsaved and the originals untouched.
			if (e.Result != DialogResult.OK)
			{
				return;
			}

			// Needs a selected page; with currentPageIndex at -1 the indexer throws.
			this.wizardPages[this.currentPageIndex].SaveControlsValues();

			foreach (CyWizardPage page in this.wizardPages)
			{
				page.OnFinishingDialog(this.FinishDialogEventArgs);
			}
		}
		#endregion

		#region properties
		/// <summary>
		/// The setter refreshes the buttons so the Next caption switches at once.
		/// </summary>
		public bool CurrentPageIsLastPage
		{
			get { return this.currentPageIsLastPage; }
			set 
			{
				this.currentPageIsLastPage = value;
				this.AdjustButtons();
			}
		}

		public bool UserClosing
		{
			get {return this.userClosing;}
		}

		public Image HeaderImage
		{
			set
			{
				panelHeader.BackgroundImage = value;
				if (value != null)
				{
					panelHeader.ForeColor = Color.Transparent;
					panelHeader.GradientMode = CyPanel.PanelGradientMode.None;
				}
				else
				{
					panelHeader.ForeColor = Color.LightSteelBlue;
					panelHeader.GradientMode = CyPanel.PanelGradientMode.Vertical;
				}
			}
		}

		public Image FooterImage
		{
			set
			{
				panelFooter.BackgroundImage = value;
			}
		}

		public bool ShowDivider
		{
			set
			{
				this.grpDivider.Visible = value;
			}
		}

		public bool AdditionalButtonVisible
		{
			set
			{
				this.btnAdditional.Visible = value;
			}
		}

		/// <summary>
		/// Returns the live list; items added through it skip AddWizardPage's ParentWizard
		/// assignment.
		/// </summary>
		public System.Collections.IList WizardPages
		{
			get { return this.wizardPages;}
		}

		public int PagesToSkipCount
		{
			get{ return this.pagesToSkipCount;}
			// Refreshes the Next caption because LastPageActive counts skipped pages.
			set{ this.pagesToSkipCount = value; this.AdjustButtons();}
		}

		public bool LastPageActive
		{
			// With 4 pages (last index 3) at index 1: skip 0 gives 1 >= 3, false, so Next; skip 2
			// gives 3 >= 3, so Finish.
			get{ return this.currentPageIndex + this.pagesToSkipCount >= this.wizardPages.Count - 1 || currentPageIsLastPage;}
		}

		#region private property

		private int CurrentPageIndex
		{
			set
			{
				// Same-index assignments do nothing; out-of-range values throw before any state
				// changes. The index is stored before ActivatePage because that method reads it to
				// show the page, and a failed move restores the previous index.
				if (this.currentPageIndex != value)
				{
					if (value < 0 || value >= this.wizardPages.Count)
					{
						throw new BaseArgumentOutOfRangeException("CurrentPageIndex");
					}

					int prevPageindex = this.currentPageIndex;
					this.currentPageIndex = value;

					if (this.ActivatePage (prevPageindex, this.currentPageIndex))
					{
						this.currentPageIndex = prevPageindex;
					}

					this.AdjustButtons();
				}
			}
		}

		/// <summary>
		/// Method deactivates one wizard page and activates another. 
		/// This methods uses <see cref="PageActivating"/>,  <see cref="PageActivated"/>, <see cref="PageDeactivating"/>, <see cref="PageDeactivated"/> events of parent wizard.
		/// </summary>
		/// <param name="pageIndex">Index of wizard page, wich is deactivated</param>
		/// <param name="newPageIndex">Index of wizard page to activate</param>
		/// <returns>true if page activation fails and false otherwise</returns>
		private bool ActivatePage(int pageIndex, int newPageIndex)
		{
			// Skips apply only to forward moves, and both indexes shift so the panel shows the
			// right page: from 1 to 2 with skip 1 shows page 3 and leaves currentPageIndex at 3.
			if (pageIndex < newPageIndex)
			{
				newPageIndex += this.pagesToSkipCount;
				this.currentPageIndex += this.pagesToSkipCount;
			}
			// Cleared on every call, even if the move fails below, so a skip count is used once.
			this.pagesToSkipCount = 0;

			CyWizardPage oldPage = null;

			if (pageIndex >= 0 && pageIndex < this.wizardPages.Count)
			{
				oldPage = this.wizardPages[pageIndex];
			}

			// A target past the end, including after skips, fails the move; true here means
			// failure.
			if (newPageIndex < 0 || newPageIndex >= (this.wizardPages.Count))
			{
				return true;
			}

			CyWizardPage newPage = this.wizardPages[newPageIndex];
			CyWizardPageSelectionCancelEventArgs cea = new CyWizardPageSelectionCancelEventArgs(oldPage, newPage);

			// The wizard event fires before the page handler, and both share the args, so either
			// may set Cancel; a first activation has no old page and runs only the activating
			// side.
			if (oldPage != null)
			{
				this.FirePageDeactivating(cea);
				oldPage.OnPageDeactivating(this, cea);
			}

			if (cea.Cancel)
			{
				return true;
			}

			ISupportPreInitialize preInitialized = null;
			if (newPage != null)
			{
				preInitialized = newPage;
			}

			// A page reporting PreInitialized at activation gets PostInitialize and then
			// OnInitDialog with the stored args.
			if (preInitialized != null && preInitialized.PreInitialized)
			{
				preInitialized.PostInitialize();
				newPage.OnInitDialog(this.InitDialogEventArgs);
			}

			if (newPage != null)
			{
				this.FirePageActivating(cea);
				newPage.OnPageActivating(this, cea);
			}

			if (cea.Cancel)
			{
				return true;
			}

			// The panel holds only the active page: the old page is removed, not disposed, before
			// the new one is added.
			this.panelPage.Controls.Clear ();
			this.panelPage.Controls.Add (this.wizardPages[this.currentPageIndex]);
			this.labelDescription.Text = this.wizardPages[this.currentPageIndex].Description;
			
			// The -ed notifications call the page handler before the wizard event, the reverse of
			// the -ing order.
			if(oldPage != null)
			{
				oldPage.OnPageDeactivated(this, cea);
				this.FirePageDeactivated(cea);
			}

			if(newPage != null)
			{
				newPage.OnPageActivated(this, cea);
				this.FirePageActivated(cea);
			}

			this.labelText.Text = this.wizardPages[this.currentPageIndex].Text;
			return false;//hooray, it's a success
		}
		#endregion
		#endregion

		#region methods
		/// <summary>
		/// Next shows Finish whenever LastPageActive holds, the same test the Next click uses, so
		/// caption and action agree.
		/// </summary>
		public virtual void AdjustButtons()
		{
			if (this.LastPageActive)
				this.btnNext.Text = ResourceHelper.GetString("strWizardFinish");
			else
				this.btnNext.Text = ResourceHelper.GetString("strWizardNext");

			btnBack.Enabled = !( this.currentPageIndex == 0 );
		}
		#endregion

		#region help methods
		/// <summary>
		/// The current page's provider wins; otherwise the HelpFileName app setting is used, which
		/// is null when the key is absent.
		/// </summary>
		public string HelpFile
		{
			get
			{
				if (this.currentPageIndex >= 0 && this.currentPageIndex < this.wizardPages.Count)
				{
					ICyDialogHelpProvider provider = this.wizardPages[this.currentPageIndex] as ICyDialogHelpProvider;

					if (provider != null)
					{
						return provider.HelpFile;
					}
				}

				return System.Configuration.ConfigurationManager.AppSettings["HelpFileName"] as string;
			}
		}
		/// <summary>
		/// Возвращает html файл с описанием страницы помощи по текущей вкладке поинтерр. объекта
		/// </summary>
		public virtual string HelpPage
		{
			get
			{
				// A page that is not a provider is identified by its type's full name; with no
				// page selected the result is empty.
				if (this.currentPageIndex >= 0 && this.currentPageIndex < this.wizardPages.Count)
				{
					ICyDialogHelpProvider provider = this.wizardPages[this.currentPageIndex] as ICyDialogHelpProvider;

					if (provider != null)
					{
						return provider.HelpPage;
					}
					else
					{
						return this.wizardPages[this.currentPageIndex].GetType().FullName;
					}
				}

				return "" as string;
			}
		}
		public virtual DialogHelpType HelpType
		{
			get{ return this.helpType;}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Enter and Escape act through AcceptButton Next and CancelButton Cancel; Next and the
		/// additional button carry DialogResult OK and Cancel carries Cancel, which is what asks a
		/// modal form to close.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CyWizard));
			this.panelPage = new System.Windows.Forms.Panel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.panelFooter = new System.Windows.Forms.Panel();
			this.btnAdditional = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.btnBack = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.grpDivider = new System.Windows.Forms.GroupBox();
			this.panelHeader = new Brivelin.CyGUI.Controls.CyPanel();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelText = new System.Windows.Forms.Label();
			this.panelFooter.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelPage
			// 
			resources.ApplyResources(this.panelPage, "panelPage");
			this.panelPage.Name = "panelPage";
			// 
			// panelFooter
			// 
			this.panelFooter.Controls.Add(this.btnAdditional);
			this.panelFooter.Controls.Add(this.buttonHelp);
			this.panelFooter.Controls.Add(this.btnBack);
			this.panelFooter.Controls.Add(this.btnNext);
			this.panelFooter.Controls.Add(this.btnCancel);
			resources.ApplyResources(this.panelFooter, "panelFooter");
			this.panelFooter.Name = "panelFooter";
			// 
			// btnAdditional
			// 
			resources.ApplyResources(this.btnAdditional, "btnAdditional");
			this.btnAdditional.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnAdditional.Name = "btnAdditional";
			this.btnAdditional.UseVisualStyleBackColor = true;
			this.btnAdditional.Click += new System.EventHandler(this.OnButtonAdditionalClick);
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "btnHelp");
			this.buttonHelp.Name = "btnHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.OnButtonHelpClick);
			// 
			// btnBack
			// 
			resources.ApplyResources(this.btnBack, "btnBack");
			this.btnBack.Name = "btnBack";
			this.btnBack.UseVisualStyleBackColor = true;
			this.btnBack.Click += new System.EventHandler(this.OnButtonBackClick);
			// 
			// btnNext
			// 
			resources.ApplyResources(this.btnNext, "btnNext");
			this.btnNext.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnNext.Name = "btnNext";
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.OnButtonNextClick);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.OnButtonCancelClick);
			// 
			// grpDivider
			// 
			resources.ApplyResources(this.grpDivider, "grpDivider");
			this.grpDivider.Name = "grpDivider";
			this.grpDivider.TabStop = false;
			// 
			// panelHeader
			// 
			this.panelHeader.BackColor = System.Drawing.Color.White;
			this.panelHeader.Controls.Add(this.labelDescription);
			this.panelHeader.Controls.Add(this.labelText);
			resources.ApplyResources(this.panelHeader, "panelHeader");
			this.panelHeader.ForeColor = System.Drawing.Color.LightSteelBlue;
			this.panelHeader.GradientMode = Brivelin.CyGUI.Controls.CyPanel.PanelGradientMode.Vertical;
			this.panelHeader.Name = "panelHeader";
			// 
			// labelDescription
			// 
			resources.ApplyResources(this.labelDescription, "lblDescription");
			this.labelDescription.BackColor = System.Drawing.Color.Transparent;
			this.labelDescription.ForeColor = System.Drawing.Color.Black;
			this.labelDescription.Name = "lblDescription";
			// 
			// labelText
			// 
			resources.ApplyResources(this.labelText, "lblText");
			this.labelText.BackColor = System.Drawing.Color.Transparent;
			this.labelText.ForeColor = System.Drawing.Color.FromArgb(124, 128, 135);
			this.labelText.Name = "lblText";
			// 
			// CyWizard
			// 
			this.AcceptButton = this.btnNext;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.grpDivider);
			this.Controls.Add(this.panelFooter);
			this.Controls.Add(this.panelHeader);
			this.Controls.Add(this.panelPage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CyWizard";
			this.ShowInTaskbar = false;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.OnWizardClosing);
			this.Closed += new System.EventHandler(this.OnWizardClosed);
			this.Load += new System.EventHandler(this.OnWizardLoad);
			this.VisibleChanged += new System.EventHandler(this.OnWizardVisibleChanged);
			this.panelFooter.ResumeLayout(false);
			this.panelFooter.PerformLayout();
			this.panelHeader.ResumeLayout(false);
			this.panelHeader.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

	}
}
