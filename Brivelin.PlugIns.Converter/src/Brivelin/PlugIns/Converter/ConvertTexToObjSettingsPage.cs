/*
 * Settings page for a texture-to-object conversion dialog. It copies a TexToObjDialogData instance
 * into its controls and back through UpdateDialogData: false loads the controls, true saves them.
 * The source and target path labels both open one shared folder browser and raise
 * OnDialogPageChanged only when a folder is confirmed. The updatingDialogData flag guards the copy
 * against re-entry. The material click handlers pass a new or loaded material to selectMaterial,
 * which shows it in a modal list dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.Misc;

using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyPlugIn;

using Brivelin.PrilaZo;

using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Graphics3D;

using App.Dialogs;


namespace Brivelin.PlugIns.Converter
{
	public partial class ConvertTexToObjSettingsPage : CyUserDialogPage
	{
		#region Controls
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSaveDirStructure;
		/// <summary>
		/// One browser instance serves both path labels, so its SelectedPath carries over from one
		/// pick to the next.
		/// </summary>
		private System.Windows.Forms.FolderBrowserDialog DestinationDirectoryBrowser;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.RadioButton optAsk;
		private System.Windows.Forms.RadioButton optKeep;
		private System.Windows.Forms.RadioButton optReplace;
		private System.Windows.Forms.Label lblDesPath;
		private Brivelin.CyGUI.Controls.PathLabel edtNewConvertDir;
		private System.Windows.Forms.Label lblSourcePath;
		private Brivelin.CyGUI.Controls.PathLabel edtPathSource;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkAspectRatio;
		private Brivelin.CyGUI.Controls.NumericEditor numThickness;
		private Brivelin.CyGUI.Controls.NumericEditor numWidth;
		private Brivelin.CyGUI.Controls.NumericEditor numHeight;
		private System.Windows.Forms.Label lblthickness;
		private System.Windows.Forms.CheckBox chkTextureBothSided;
		private System.Windows.Forms.GroupBox grpOptions;
		private System.Windows.Forms.GroupBox grpExistingFiles;
		private System.Windows.Forms.GroupBox grpSettings;
		/// <summary>
		/// Owns the tooltip, which is created with this container, so disposing the container in
		/// Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkConvertRecursively;
		#endregion

		#region Constructors
		/// <summary>
		/// Every control, with its layout and text, is built here; the page has no working controls
		/// before InitializeComponent returns.
		/// </summary>
		public ConvertTexToObjSettingsPage() { InitializeComponent(); }

		public ConvertTexToObjSettingsPage( string currentDir) : this( )
		{}

		#endregion

		#region Clean up resources

		/// <summary>
		/// Only the component container is disposed here; child controls in the Controls collection
		/// are disposed by the base Control implementation.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if ( this.components != null )
				    this.components.Dispose( );
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Base Class Methods

		/// <summary>
		/// Updates the content of the already created controls on this page.
		/// This method is called at two times.  First, when the page is created/"shown" it 
		/// calls this method passing in false, which indicates that all controls should take
		/// their values from the Data property of the dialog. When it is time to read the controls
		/// and save the data to the Data property, this method is called with true and must take the
		/// values of the controls, and save them to the proper properties.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			// Re-entry guard. Setting control values below can raise change events that call back
			// into this method.
			if ( this.updatingDialogData )
				return UpdateDialogDataResult.None;
			
			this.updatingDialogData = true;

			// The as-cast yields null for any Data object that is not TexToObjDialogData, and that
			// null leads to the Error result below.
			TexToObjDialogData opt = this.Data as TexToObjDialogData;
			// The guard must be cleared before this early return, or every later call would return
			// None.
			if( null == opt ) 
			{
				this.updatingDialogData = false;
				return UpdateDialogDataResult.Error;
			}
			
			// Updated is returned after a load and Ok after a save, so the result tells the caller
			// which direction ran.
			UpdateDialogDataResult result;
			// false copies data into the controls; true copies the controls back into the data.
			if( false == updateDialogData ) 
			{
				// Update controls->
				switch ( opt.FileHandle ) 
				{
					// A FileHandle value outside these three cases leaves the radio buttons as
					// they were.
					case FileHandling.Ask:
						// The three radio buttons share the grpExistingFiles container, so
						// checking one clears the other two through the standard WinForms
						// auto-check behaviour.
						this.optAsk.Checked = true;
						break;
					case FileHandling.Keep:
						this.optKeep.Checked = true;
						break;
					case FileHandling.Replace:
						this.optReplace.Checked = true;
						break;
				}
				// The source path goes to BaseDirectory and the target path to CurrentDirectory;
				// the save branch keeps the same pairing in reverse.
				this.edtPathSource.Text = opt.BaseDirectory;
				this.edtNewConvertDir.Text = opt.CurrentDirectory ;
				this.chkConvertRecursively.Checked = opt.IncludeSubDirs;
				this.numHeight.Value = opt.Height ;
				this.chkAspectRatio.Checked = opt.UseAspectRatio ;
				this.numWidth.Value = opt.Width ;
				this.numHeight.Value = opt.Height ;
				this.numThickness.Value = opt.Depth ;
				this.chkTextureBothSided.Checked = opt.BothSided ;
				result = UpdateDialogDataResult.Updated;
			}
			else 
			{
				// Update data->				
				opt.IncludeSubDirs = this.chkConvertRecursively.Checked ;
				opt.CurrentDirectory = this.edtNewConvertDir.Text;
				opt.BaseDirectory = this.edtPathSource.Text ;
				opt.UseAspectRatio = this.chkAspectRatio.Checked ;
				// The numeric editors are typed as Length values, and their Value is copied as it
				// stands into Width, Height and Depth.
				opt.Width = this.numWidth.Value ;
				opt.Height = this.numHeight.Value ;
				opt.Depth = this.numThickness.Value ;
				opt.BothSided = this.chkTextureBothSided.Checked ;
				// The checks are independent, so the last checked option wins. If none is checked,
				// FileHandle keeps its previous value.
				if ( this.optAsk.Checked )
					opt.FileHandle = FileHandling.Ask;
				if ( this.optKeep.Checked )
					opt.FileHandle = FileHandling.Keep;
				if ( this.optReplace.Checked )
					opt.FileHandle = FileHandling.Replace;
				result = UpdateDialogDataResult.Ok;
			}
            // This runs in both directions, so the target folder is editable again after every
            // load or save.
            this.edtNewConvertDir.Enabled = true;
            this.chkConvertRecursively.Checked = opt.IncludeSubDirs;
            // The tooltip is refreshed so that hovering over the source label shows the current
            // path.
            this.toolTip.SetToolTip(edtPathSource, edtPathSource.Text);
			this.updatingDialogData = false;
			// Width is locked while the aspect ratio is kept.
			numWidth.Enabled = !chkAspectRatio.Checked;
            return result;
		}
		
		/// <summary>
		/// Each ApplyResources call reads text, position and size from the page's resources, so the
		/// layout can vary with culture. BeginInit and EndInit bracket the numeric editors, and
		/// SuspendLayout and ResumeLayout keep layout from running until every control is added.
		/// Only the two path labels receive click handlers here.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConvertTexToObjSettingsPage));
            this.lblSourcePath = new System.Windows.Forms.Label();
            this.edtPathSource = new Brivelin.CyGUI.Controls.PathLabel();
            this.chkConvertRecursively = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.chkSaveDirStructure = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.lblDesPath = new System.Windows.Forms.Label();
            this.edtNewConvertDir = new Brivelin.CyGUI.Controls.PathLabel();
            this.optAsk = new System.Windows.Forms.RadioButton();
            this.optKeep = new System.Windows.Forms.RadioButton();
            this.optReplace = new System.Windows.Forms.RadioButton();
            this.DestinationDirectoryBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.chkTextureBothSided = new System.Windows.Forms.CheckBox();
            this.numThickness = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblthickness = new System.Windows.Forms.Label();
            this.chkAspectRatio = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.grpExistingFiles = new System.Windows.Forms.GroupBox();
            this.grpSettings = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.numThickness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
            this.grpOptions.SuspendLayout();
            this.grpExistingFiles.SuspendLayout();
            this.grpSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSourcePath
            // 
            resources.ApplyResources(this.lblSourcePath, "lblSourcePath");
            this.lblSourcePath.Name = "lblSourcePath";
            // 
            // edtPathSource
            // 
            this.edtPathSource.BackColor = System.Drawing.SystemColors.Window;
            this.edtPathSource.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.edtPathSource, "edtPathSource");
            this.edtPathSource.Name = "edtPathSource";
            this.toolTip.SetToolTip(this.edtPathSource, resources.GetString("edtPathSource.ToolTip"));
            this.edtPathSource.Click += new System.EventHandler(this.chooseSourcePath);
            // 
            // chkConvertRecursively
            // 
            this.chkConvertRecursively.Checked = true;
            this.chkConvertRecursively.CheckState = System.Windows.Forms.CheckState.Checked;
            resources.ApplyResources(this.chkConvertRecursively, "chkConvertRecursively");
            this.chkConvertRecursively.Name = "chkConvertRecursively";
            this.toolTip.SetToolTip(this.chkConvertRecursively, resources.GetString("chkConvertRecursively.ToolTip"));
            // 
            // chkSaveDirStructure
            // 
            resources.ApplyResources(this.chkSaveDirStructure, "chkSaveDirStructure");
            this.chkSaveDirStructure.Name = "chkSaveDirStructure";
            // 
            // lblDesPath
            // 
            resources.ApplyResources(this.lblDesPath, "lblDesPath");
            this.lblDesPath.Name = "lblDesPath";
            // 
            // edtNewConvertDir
            // 
            this.edtNewConvertDir.BackColor = System.Drawing.SystemColors.Window;
            this.edtNewConvertDir.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.edtNewConvertDir, "edtNewConvertDir");
            this.edtNewConvertDir.Name = "edtNewConvertDir";
            this.edtNewConvertDir.Click += new System.EventHandler(this.onNewConvertDirectoryClick);
            // 
            // optAsk
            // 
            resources.ApplyResources(this.optAsk, "optAsk");
            this.optAsk.Name = "optAsk";
            // 
            // optKeep
            // 
            resources.ApplyResources(this.optKeep, "optKeep");
            this.optKeep.Name = "optKeep";
            // 
            // optReplace
            // 
            resources.ApplyResources(this.optReplace, "optReplace");
            this.optReplace.Name = "optReplace";
            // 
            // chkTextureBothSided
            // 
            resources.ApplyResources(this.chkTextureBothSided, "chkTextureBothSided");
            this.chkTextureBothSided.Name = "chkTextureBothSided";
            this.chkTextureBothSided.UseVisualStyleBackColor = true;
            // 
            // numThickness
            // 
            this.numThickness.BackColor = System.Drawing.Color.Transparent;
            this.numThickness.DecimalPlaces = 3;
            resources.ApplyResources(this.numThickness, "numThickness");
            this.numThickness.MaxValue = ((double)(1000));
            this.numThickness.Name = "numThickness";
            this.numThickness.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // numWidth
            // 
            this.numWidth.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numWidth, "numWidth");
            this.numWidth.Name = "numWidth";
            this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // numHeight
            // 
            this.numHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numHeight, "numHeight");
            this.numHeight.Name = "numHeight";
            this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblthickness
            // 
            resources.ApplyResources(this.lblthickness, "lblthickness");
            this.lblthickness.Name = "lblthickness";
            // 
            // chkAspectRatio
            // 
            resources.ApplyResources(this.chkAspectRatio, "chkAspectRatio");
            this.chkAspectRatio.Name = "chkAspectRatio";
            this.chkAspectRatio.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.lblSourcePath);
            this.grpOptions.Controls.Add(this.grpExistingFiles);
            this.grpOptions.Controls.Add(this.edtPathSource);
            this.grpOptions.Controls.Add(this.chkSaveDirStructure);
            this.grpOptions.Controls.Add(this.edtNewConvertDir);
            this.grpOptions.Controls.Add(this.chkConvertRecursively);
            this.grpOptions.Controls.Add(this.lblDesPath);
            resources.ApplyResources(this.grpOptions, "grpOptions");
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.TabStop = false;
            // 
            // grpExistingFiles
            // 
            this.grpExistingFiles.Controls.Add(this.optAsk);
            this.grpExistingFiles.Controls.Add(this.optReplace);
            this.grpExistingFiles.Controls.Add(this.optKeep);
            resources.ApplyResources(this.grpExistingFiles, "grpExistingFiles");
            this.grpExistingFiles.Name = "grpExistingFiles";
            this.grpExistingFiles.TabStop = false;
            // 
            // grpSettings
            // 
            this.grpSettings.Controls.Add(this.chkTextureBothSided);
            this.grpSettings.Controls.Add(this.label2);
            this.grpSettings.Controls.Add(this.numThickness);
            this.grpSettings.Controls.Add(this.label1);
            this.grpSettings.Controls.Add(this.numWidth);
            this.grpSettings.Controls.Add(this.chkAspectRatio);
            this.grpSettings.Controls.Add(this.numHeight);
            this.grpSettings.Controls.Add(this.lblthickness);
            resources.ApplyResources(this.grpSettings, "grpSettings");
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.TabStop = false;
            // 
            // ConvertTexToObjSettingsPage
            // 
            this.Controls.Add(this.grpSettings);
            this.Controls.Add(this.grpOptions);
            this.Name = "ConvertTexToObjSettingsPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.numThickness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.grpExistingFiles.ResumeLayout(false);
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region Events
		private void onNewMaterialClick( object sender, EventArgs e ) 
		{
			// Opens the list dialog on a new base material from the scene manager.
			selectMaterial( SceneManager.CreateBaseMaterial( ) ) ;
		}

		private void onLoadMaterialClick( object sender, EventArgs e ) 
		{
			// Loads the material only when Data is TexToMatDialogData; any other type makes this
			// click do nothing.
			TexToMatDialogData data = this.Data as TexToMatDialogData;
			// With a matching Data object, the material is loaded from the MaterialFile path it
			// holds.
			if ( null != data ) 
				selectMaterial( SceneManager.LoadMaterial( data.MaterialFile ) ) ;
		}
		/// <summary>
		/// Both folder pickers share one browser, so each opens at whichever folder was last
		/// chosen, source or target.
		/// </summary>
		private void chooseSourcePath(object sender, EventArgs e)
		{
			if (DestinationDirectoryBrowser.ShowDialog() == DialogResult.OK)
			{
				// The chosen folder is shown as the label text. UpdateDialogData copies that text
				// into BaseDirectory on the next save.
				edtPathSource.Text = DestinationDirectoryBrowser.SelectedPath;
				// The page is reported as changed only when the user confirms with OK; a cancel
				// leaves the path unchanged.
				this.OnDialogPageChanged(sender, e);
			}
		}
		private void onNewConvertDirectoryClick( object sender, EventArgs e )
		{
			if (DestinationDirectoryBrowser.ShowDialog() == DialogResult.OK)
			{
				// Because the browser is shared, it opens at the source folder if that was the
				// last one picked.
				edtNewConvertDir.Text = DestinationDirectoryBrowser.SelectedPath;
				this.OnDialogPageChanged(sender, e);
			}
		}
		#endregion
		#region Member Functions
		private void selectMaterial( IMaterial material ) 
		{
			// The handler wraps the material so the list dialog can show it through the selected
			// object.
			MaterialHandler handler = new MaterialHandler( material );
			// The flags are combined bitwise. HandleDataBySelectedObject has the dialog edit the
			// handler passed to ShowDialog.
			CyListDialog dlg = new CyListDialog( 
				DialogCreateFlags.ShowPropertyGridHelpBox |
				DialogCreateFlags.SizeBox | 
				DialogCreateFlags.MinimizeBox |
				DialogCreateFlags.MaximizeBox |
				DialogCreateFlags.HandleDataBySelectedObject );
			// Modal and owned by this page, so the settings page cannot be used until the list
			// dialog closes.
			dlg.ShowDialog( this, handler );
		}
		#endregion
	}
}
