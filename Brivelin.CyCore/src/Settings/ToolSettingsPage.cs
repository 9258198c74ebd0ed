/*
 * Shows the ToolSettings list as a checkable list box, with buttons to check all, check none or
 * invert. When constructed with preInitialize, only the page's size and caption are read from
 * resources, and the controls are built later in PostInitialize; otherwise the constructor builds
 * them at once. OnInitDialogPage hands the list box the settings' list. UpdateDialogData moves no
 * values itself; it only reports which direction was requested.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.Collections;
using Brivelin.PrilaZo.Configuration;
using Infragistics.Win.Misc;

namespace Brivelin.CyCore.Settings {
	public partial class ToolSettingsPage: CyUserDialogPage {
		#region Member Variables

		private UltraGroupBox grpShowToolOptionsControl;
		private System.Windows.Forms.Button btnSelectNothing;
		private System.Windows.Forms.Button btnInvertSelection;
		private System.Windows.Forms.Button btnSelectAll;
		private Brivelin.PrilaZo.Windows.Forms.CheckableTypeListBox optionsControlTools;
		private System.Windows.Forms.Label lblHint;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private readonly System.ComponentModel.IContainer components = null;
		#endregion

		#region Construction & Destruction

		public ToolSettingsPage(): this(false) {
		}

		/// <summary>
		/// In the preInitialize case only $this.Size and $this.Text are loaded, so the page has a
		/// size and caption before any control exists.
		/// </summary>
		public ToolSettingsPage( bool preInitialize ) {
			if( preInitialize == true ) {
				this.preInitialized = true;
				System.Resources.ResourceManager resManager = new System.Resources.ResourceManager( typeof(ToolSettingsPage) );
				this.preInitSize = (System.Drawing.Size)resManager.GetObject("$this.Size");
				this.preInitText = resManager.GetString("$this.Text");
			}
			else {
				this.InitializeControls();
			}
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		/// <summary>
		/// Builds the controls; with preInitialize the constructor leaves this to PostInitialize.
		/// </summary>
		private void InitializeControls() {
			InitializeComponent();
		}

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolSettingsPage));
			this.grpShowToolOptionsControl = new Infragistics.Win.Misc.UltraGroupBox();
			this.optionsControlTools = new Brivelin.PrilaZo.Windows.Forms.CheckableTypeListBox();
			this.btnSelectNothing = new System.Windows.Forms.Button();
			this.btnInvertSelection = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.lblHint = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.grpShowToolOptionsControl)).BeginInit();
			this.grpShowToolOptionsControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpShowToolOptionsControl
			// 
			this.grpShowToolOptionsControl.Controls.Add(this.lblHint);
			this.grpShowToolOptionsControl.Controls.Add(this.optionsControlTools);
			this.grpShowToolOptionsControl.Controls.Add(this.btnSelectNothing);
			this.grpShowToolOptionsControl.Controls.Add(this.btnInvertSelection);
			this.grpShowToolOptionsControl.Controls.Add(this.btnSelectAll);
			resources.ApplyResources(this.grpShowToolOptionsControl, "grpShowToolOptionsControl");
			this.grpShowToolOptionsControl.Name = "grpShowToolOptionsControl";
			// 
			// optionsControlTools
			// 
			this.optionsControlTools.CheckOnClick = true;
			this.optionsControlTools.FormattingEnabled = true;
			resources.ApplyResources(this.optionsControlTools, "optionsControlTools");
			this.optionsControlTools.Name = "optionsControlTools";
			// 
			// btnSelectNothing
			// 
			resources.ApplyResources(this.btnSelectNothing, "btnSelectNothing");
			this.btnSelectNothing.Name = "btnSelectNothing";
			this.btnSelectNothing.Click += new System.EventHandler(this.btnSelectNothing_Clicked);
			// 
			// btnInvertSelection
			// 
			resources.ApplyResources(this.btnInvertSelection, "btnInvertSelection");
			this.btnInvertSelection.Name = "btnInvertSelection";
			this.btnInvertSelection.Click += new System.EventHandler(this.btnInvertSelection_Clicked);
			// 
			// btnSelectAll
			// 
			resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Clicked);
			// 
			// lblHint
			// 
			resources.ApplyResources(this.lblHint, "lblHint");
			this.lblHint.Name = "lblHint";
			// 
			// ToolSettingsPage
			// 
			this.Controls.Add(this.grpShowToolOptionsControl);
			this.Name = "ToolSettingsPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.grpShowToolOptionsControl)).EndInit();
			this.grpShowToolOptionsControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Windows Form Designer generated code

		protected override void Dispose( bool disposing ) {
			if( disposing && this.components != null ) {
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// After the base step, creates the controls that the preInitialize constructor left out.
		/// </summary>
		public override void PostInitialize() {
			base.PostInitialize ();
			this.InitializeControls ();
		}

		/// <summary>
		/// Each selection button forwards directly to the matching list box operation.
		/// </summary>
		private void btnSelectAll_Clicked(object sender, System.EventArgs e) {
			this.optionsControlTools.SelectAll();
		}

		private void btnSelectNothing_Clicked(object sender, System.EventArgs e) {
			this.optionsControlTools.SelectNone();
		}

		private void btnInvertSelection_Clicked(object sender, System.EventArgs e) {
			this.optionsControlTools.SelectionInvert();
		}
		#endregion

		#region Overrides
		#endregion

		#region Properties
		#endregion

		#region Methods

		/// <summary>
		/// The updatingDialogData flag makes a nested call return Ignored, and finally resets it.
		/// False asks for UI from data (RetrievedData), true asks for data from UI (Updated), and a
		/// Data that is not a ToolSettings gives Failed.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
			if( this.updatingDialogData == true )
				return UpdateDialogDataResult.Ignored;
			ToolSettings data = this.Data as ToolSettings;
			if( data == null )
				return UpdateDialogDataResult.Failed;

			this.updatingDialogData = true;
			UpdateDialogDataResult result = UpdateDialogDataResult.Ignored;
			try {
				// UI <- Data
				if( updateDialogData == false ) {
					result = UpdateDialogDataResult.RetrievedData;
				}
					// Data <- UI
				else {
					result = UpdateDialogDataResult.Updated;
				}
			}
			finally {
				this.updatingDialogData = false;
			}
			return result;
		}

		protected override void OnInitDialogPage( object sender, CyInitDialogEventArgs e ) {
			ToolSettings data = this.Data as ToolSettings;
			if( data != null ) {
				// The list box gets the ToolsWithOptionsControl list before the base
				// initialization runs.
				this.optionsControlTools.TypeSelection = data.ToolsWithOptionsControl;
			}

			base.OnInitDialogPage (sender, e);
		}
		#endregion
	}
}
