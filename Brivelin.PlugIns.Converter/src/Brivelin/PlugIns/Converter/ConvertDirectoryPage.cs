/*
 * Lets the user choose where converted files go (the source folder or another folder), whether to
 * recurse into subfolders and keep their structure, and how to treat files that already exist.
 * UpdateDialogData copies these choices between the controls and the ConversionDialogData held in
 * Data, in either direction, and then re-applies the state that depends on SameDirectory. Clicks
 * on the controls report changes through OnDialogPageChanged, and both handlers for the new-folder
 * option first open the folder browser. When the page finishes with OK and a separate folder is
 * chosen, the target folder is created if it is absent, and the finish is cancelled if the target
 * is empty or cannot be created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI;
using App.Dialogs;

namespace Brivelin.PlugIns.Converter {
	public partial class ConvertDirectoryPage : Brivelin.CyGUI.Base.CyUserDialogPage {
	#region Data Members
		
		private Infragistics.Win.Misc.UltraGroupBox grpConvert;
		private Infragistics.Win.Misc.UltraGroupBox grpOptions;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkConvertRecursively;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkSaveDirStructure;
		private Infragistics.Win.Misc.UltraLabel lblConvertDir;

		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.TextBox txtSelectedDir;
		private System.Windows.Forms.RadioButton optUseSameDirectory;
		private System.Windows.Forms.RadioButton optUseNewDirectory;
		private Brivelin.CyGUI.Controls.PathLabel edtNewConvertDir;
		private Infragistics.Win.Misc.UltraGroupBox grpExistingFiles;
		private System.Windows.Forms.RadioButton optAsk;
		private System.Windows.Forms.RadioButton optKeep;
		private System.Windows.Forms.RadioButton optReplace;

	    /// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
	#endregion

		//	Constructor(s)
	#region Constructor(s)
	    public ConvertDirectoryPage() { InitializeComponent(); }

	    /// <summary>
	    /// The given folder is shown only until UpdateDialogData copies data into the controls,
	    /// which replaces it with CurrentDirectory.
	    /// </summary>
	    public ConvertDirectoryPage(string currentDir)
		    : this() {			
			
			// Set form controls
			this.txtSelectedDir.Text = currentDir;
		}
	#endregion

		//	Overridden GUI Methods
	#region Overridden GUI Methods
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				// The tooltip was created with components as its container, so disposing
				// components releases the tooltip as well.
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// With updateDialogData false the controls are filled from Data, and with true Data is
        /// filled from the controls. Returns NotUpdated on re-entry, TypeMismatch when Data is not
        /// a ConversionDialogData, and otherwise ControlsUpdated or DataUpdated.
        /// </summary>
        protected override Brivelin.CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData) {
            // The guard stops re-entry while this method sets control values, since setting
            // Checked or Text can raise events that lead back here; every exit path resets the
            // flag.
            if (updatingDialogData) {
                return Brivelin.CyGUI.Base.UpdateDialogDataResult.NotUpdated;
            }
            updatingDialogData = true;

            ConversionDialogData dialogData = this.Data as ConversionDialogData;
            if (dialogData == null) {
                updatingDialogData = false;
                return Brivelin.CyGUI.Base.UpdateDialogDataResult.TypeMismatch;
            }

            //  Update controls from the object
			Brivelin.CyGUI.Base.UpdateDialogDataResult result;
            if (!updateDialogData) {

                // Existing Files Directory
                switch (dialogData.FileHandle) {
                    // A FileHandle value other than these three leaves all three radio buttons as
                    // they were.
                    case FileHandling.Ask:
                        this.optAsk.Checked = true;
                        break;
                    case FileHandling.Keep:
                        this.optKeep.Checked = true;
                        break;
                    case FileHandling.Replace:
                        this.optReplace.Checked = true;
                        break;
                }
                this.txtSelectedDir.Text = dialogData.CurrentDirectory;

                this.edtNewConvertDir.Text = dialogData.TargetDirectory;
                this.optUseSameDirectory.Checked = dialogData.SameDirectory;
                this.chkSaveDirStructure.Checked = dialogData.WithStructure;

                result = Brivelin.CyGUI.Base.UpdateDialogDataResult.ControlsUpdated;
            } else {

                //  Update object from the controls
                dialogData.TargetDirectory = (this.optUseNewDirectory.Checked ? this.edtNewConvertDir.Text : this.txtSelectedDir.Text);
                dialogData.SameDirectory = this.optUseSameDirectory.Checked;
                dialogData.WithStructure = this.chkSaveDirStructure.Checked;
                dialogData.WithSubDirectories = this.chkConvertRecursively.Checked;

                // Existing Files Directory
                if (optAsk.Checked) {
                    // The three radio buttons sit in one group box, so at most one of them is
                    // checked; if none is checked, FileHandle keeps its earlier value.
                    dialogData.FileHandle = FileHandling.Ask;
                }
                if (optKeep.Checked) {
                    dialogData.FileHandle = FileHandling.Keep;
                }
                if (optReplace.Checked) {
                    dialogData.FileHandle = FileHandling.Replace;
                }

                result = Brivelin.CyGUI.Base.UpdateDialogDataResult.DataUpdated;
            }

            // Runs after either direction so the enabled state and both radio buttons always
            // follow SameDirectory; the sync back to controls also re-applies WithSubDirectories,
            // so the recursion box shows the stored value after a save.
            this.txtSelectedDir.Enabled = dialogData.SameDirectory;
            this.optUseSameDirectory.Checked = dialogData.SameDirectory;
            this.optUseNewDirectory.Checked = !dialogData.SameDirectory;
            this.edtNewConvertDir.Enabled = !dialogData.SameDirectory;
            this.chkConvertRecursively.Checked = dialogData.WithSubDirectories;

            updatingDialogData = false;
            return result;
        }
	#endregion

	#region Windows Form Designer generated code

		/// <summary>
		/// Every size, position, text and visibility setting is read from the page's resource file.
		/// Besides layout, this code checks optUseSameDirectory and chkConvertRecursively by
		/// default and wires the click handlers that report page changes.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( ConvertDirectoryPage ) );
			this.grpConvert = new Infragistics.Win.Misc.UltraGroupBox();
			this.edtNewConvertDir = new Brivelin.CyGUI.Controls.PathLabel();
			this.txtSelectedDir = new System.Windows.Forms.TextBox();
			this.optUseSameDirectory = new System.Windows.Forms.RadioButton();
			this.grpOptions = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkConvertRecursively = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkSaveDirStructure = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.grpExistingFiles = new Infragistics.Win.Misc.UltraGroupBox();
			this.optAsk = new System.Windows.Forms.RadioButton();
			this.optKeep = new System.Windows.Forms.RadioButton();
			this.optReplace = new System.Windows.Forms.RadioButton();
			this.lblConvertDir = new Infragistics.Win.Misc.UltraLabel();
			this.optUseNewDirectory = new System.Windows.Forms.RadioButton();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.toolTip = new System.Windows.Forms.ToolTip( this.components );
			( (System.ComponentModel.ISupportInitialize)( this.grpConvert ) ).BeginInit();
			this.grpConvert.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.grpOptions ) ).BeginInit();
			this.grpOptions.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this.grpExistingFiles ) ).BeginInit();
			this.grpExistingFiles.SuspendLayout();
			( (System.ComponentModel.ISupportInitialize)( this ) ).BeginInit();
			this.SuspendLayout();
			// 
			// grpConvert
			// 
			this.grpConvert.AccessibleDescription = resources.GetString( "grpConvert.AccessibleDescription" );
			this.grpConvert.AccessibleName = resources.GetString( "grpConvert.AccessibleName" );
			this.grpConvert.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "grpConvert.Anchor" ) ) );
			this.grpConvert.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "grpConvert.BackgroundImage" ) ) );
			this.grpConvert.Controls.Add( this.edtNewConvertDir );
			this.grpConvert.Controls.Add( this.txtSelectedDir );
			this.grpConvert.Controls.Add( this.optUseSameDirectory );
			this.grpConvert.Controls.Add( this.lblConvertDir );
			this.grpConvert.Controls.Add( this.optUseNewDirectory );
			this.grpConvert.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "grpConvert.Dock" ) ) );
			this.grpConvert.Enabled = ( (bool)( resources.GetObject( "grpConvert.Enabled" ) ) );
			this.grpConvert.Font = ( (System.Drawing.Font)( resources.GetObject( "grpConvert.Font" ) ) );
			this.grpConvert.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "grpConvert.ImeMode" ) ) );
			this.grpConvert.Location = ( (System.Drawing.Point)( resources.GetObject( "grpConvert.Location" ) ) );
			this.grpConvert.Name = "grpConvert";
			this.grpConvert.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "grpConvert.RightToLeft" ) ) );
			this.grpConvert.Size = ( (System.Drawing.Size)( resources.GetObject( "grpConvert.Size" ) ) );
			this.grpConvert.SupportThemes = false;
			this.grpConvert.TabIndex = ( (int)( resources.GetObject( "grpConvert.TabIndex" ) ) );
			this.grpConvert.Text = resources.GetString( "grpConvert.Text" );
			this.toolTip.SetToolTip( this.grpConvert, resources.GetString( "grpConvert.ToolTip" ) );
			this.grpConvert.Visible = ( (bool)( resources.GetObject( "grpConvert.Visible" ) ) );
			// 
			// edtNewConvertDir
			// 
			this.edtNewConvertDir.AccessibleDescription = resources.GetString( "edtNewConvertDir.AccessibleDescription" );
			this.edtNewConvertDir.AccessibleName = resources.GetString( "edtNewConvertDir.AccessibleName" );
			this.edtNewConvertDir.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "edtNewConvertDir.Anchor" ) ) );
			this.edtNewConvertDir.AutoSize = ( (bool)( resources.GetObject( "edtNewConvertDir.AutoSize" ) ) );
			this.edtNewConvertDir.BackColor = System.Drawing.SystemColors.Window;
			this.edtNewConvertDir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.edtNewConvertDir.Cursor = System.Windows.Forms.Cursors.Hand;
			this.edtNewConvertDir.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "edtNewConvertDir.Dock" ) ) );
			this.edtNewConvertDir.Enabled = ( (bool)( resources.GetObject( "edtNewConvertDir.Enabled" ) ) );
			this.edtNewConvertDir.Font = ( (System.Drawing.Font)( resources.GetObject( "edtNewConvertDir.Font" ) ) );
			this.edtNewConvertDir.Image = ( (System.Drawing.Image)( resources.GetObject( "edtNewConvertDir.Image" ) ) );
			this.edtNewConvertDir.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "edtNewConvertDir.ImageAlign" ) ) );
			this.edtNewConvertDir.ImageIndex = ( (int)( resources.GetObject( "edtNewConvertDir.ImageIndex" ) ) );
			this.edtNewConvertDir.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "edtNewConvertDir.ImeMode" ) ) );
			this.edtNewConvertDir.Location = ( (System.Drawing.Point)( resources.GetObject( "edtNewConvertDir.Location" ) ) );
			this.edtNewConvertDir.Name = "edtNewConvertDir";
			this.edtNewConvertDir.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "edtNewConvertDir.RightToLeft" ) ) );
			this.edtNewConvertDir.Size = ( (System.Drawing.Size)( resources.GetObject( "edtNewConvertDir.Size" ) ) );
			this.edtNewConvertDir.TabIndex = ( (int)( resources.GetObject( "edtNewConvertDir.TabIndex" ) ) );
			this.edtNewConvertDir.Text = resources.GetString( "edtNewConvertDir.Text" );
			this.edtNewConvertDir.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "edtNewConvertDir.TextAlign" ) ) );
			this.toolTip.SetToolTip( this.edtNewConvertDir, resources.GetString( "edtNewConvertDir.ToolTip" ) );
			this.edtNewConvertDir.Visible = ( (bool)( resources.GetObject( "edtNewConvertDir.Visible" ) ) );
			this.edtNewConvertDir.Click += new System.EventHandler( this.edtNewConvertDir_Click );
			// 
			// txtSelectedDir
			// 
			this.txtSelectedDir.AccessibleDescription = resources.GetString( "txtSelectedDir.AccessibleDescription" );
			this.txtSelectedDir.AccessibleName = resources.GetString( "txtSelectedDir.AccessibleName" );
			this.txtSelectedDir.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "txtSelectedDir.Anchor" ) ) );
			this.txtSelectedDir.AutoSize = ( (bool)( resources.GetObject( "txtSelectedDir.AutoSize" ) ) );
			this.txtSelectedDir.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "txtSelectedDir.BackgroundImage" ) ) );
			this.txtSelectedDir.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "txtSelectedDir.Dock" ) ) );
			this.txtSelectedDir.Enabled = ( (bool)( resources.GetObject( "txtSelectedDir.Enabled" ) ) );
			this.txtSelectedDir.Font = ( (System.Drawing.Font)( resources.GetObject( "txtSelectedDir.Font" ) ) );
			this.txtSelectedDir.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "txtSelectedDir.ImeMode" ) ) );
			this.txtSelectedDir.Location = ( (System.Drawing.Point)( resources.GetObject( "txtSelectedDir.Location" ) ) );
			this.txtSelectedDir.MaxLength = ( (int)( resources.GetObject( "txtSelectedDir.MaxLength" ) ) );
			this.txtSelectedDir.Multiline = ( (bool)( resources.GetObject( "txtSelectedDir.Multiline" ) ) );
			this.txtSelectedDir.Name = "txtSelectedDir";
			this.txtSelectedDir.PasswordChar = ( (char)( resources.GetObject( "txtSelectedDir.PasswordChar" ) ) );
			this.txtSelectedDir.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "txtSelectedDir.RightToLeft" ) ) );
			this.txtSelectedDir.ScrollBars = ( (System.Windows.Forms.ScrollBars)( resources.GetObject( "txtSelectedDir.ScrollBars" ) ) );
			this.txtSelectedDir.Size = ( (System.Drawing.Size)( resources.GetObject( "txtSelectedDir.Size" ) ) );
			this.txtSelectedDir.TabIndex = ( (int)( resources.GetObject( "txtSelectedDir.TabIndex" ) ) );
			this.txtSelectedDir.Text = resources.GetString( "txtSelectedDir.Text" );
			this.txtSelectedDir.TextAlign = ( (System.Windows.Forms.HorizontalAlignment)( resources.GetObject( "txtSelectedDir.TextAlign" ) ) );
			this.toolTip.SetToolTip( this.txtSelectedDir, resources.GetString( "txtSelectedDir.ToolTip" ) );
			this.txtSelectedDir.Visible = ( (bool)( resources.GetObject( "txtSelectedDir.Visible" ) ) );
			this.txtSelectedDir.WordWrap = ( (bool)( resources.GetObject( "txtSelectedDir.WordWrap" ) ) );
			// 
			// optUseSameDirectory
			// 
			this.optUseSameDirectory.AccessibleDescription = resources.GetString( "optUseSameDirectory.AccessibleDescription" );
			this.optUseSameDirectory.AccessibleName = resources.GetString( "optUseSameDirectory.AccessibleName" );
			this.optUseSameDirectory.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "optUseSameDirectory.Anchor" ) ) );
			this.optUseSameDirectory.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "optUseSameDirectory.Appearance" ) ) );
			this.optUseSameDirectory.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "optUseSameDirectory.BackgroundImage" ) ) );
			this.optUseSameDirectory.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optUseSameDirectory.CheckAlign" ) ) );
			this.optUseSameDirectory.Checked = true;
			this.optUseSameDirectory.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "optUseSameDirectory.Dock" ) ) );
			this.optUseSameDirectory.Enabled = ( (bool)( resources.GetObject( "optUseSameDirectory.Enabled" ) ) );
			this.optUseSameDirectory.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "optUseSameDirectory.FlatStyle" ) ) );
			this.optUseSameDirectory.Font = ( (System.Drawing.Font)( resources.GetObject( "optUseSameDirectory.Font" ) ) );
			this.optUseSameDirectory.Image = ( (System.Drawing.Image)( resources.GetObject( "optUseSameDirectory.Image" ) ) );
			this.optUseSameDirectory.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optUseSameDirectory.ImageAlign" ) ) );
			this.optUseSameDirectory.ImageIndex = ( (int)( resources.GetObject( "optUseSameDirectory.ImageIndex" ) ) );
			this.optUseSameDirectory.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "optUseSameDirectory.ImeMode" ) ) );
			this.optUseSameDirectory.Location = ( (System.Drawing.Point)( resources.GetObject( "optUseSameDirectory.Location" ) ) );
			this.optUseSameDirectory.Name = "optUseSameDirectory";
			this.optUseSameDirectory.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "optUseSameDirectory.RightToLeft" ) ) );
			this.optUseSameDirectory.Size = ( (System.Drawing.Size)( resources.GetObject( "optUseSameDirectory.Size" ) ) );
			this.optUseSameDirectory.TabIndex = ( (int)( resources.GetObject( "optUseSameDirectory.TabIndex" ) ) );
			this.optUseSameDirectory.TabStop = true;
			this.optUseSameDirectory.Text = resources.GetString( "optUseSameDirectory.Text" );
			this.optUseSameDirectory.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optUseSameDirectory.TextAlign" ) ) );
			this.toolTip.SetToolTip( this.optUseSameDirectory, resources.GetString( "optUseSameDirectory.ToolTip" ) );
			this.optUseSameDirectory.Visible = ( (bool)( resources.GetObject( "optUseSameDirectory.Visible" ) ) );
			this.optUseSameDirectory.Click += new System.EventHandler( this.OnDialogPageChanged );
			// 
			// grpOptions
			// 
			this.grpOptions.AccessibleDescription = resources.GetString( "grpOptions.AccessibleDescription" );
			this.grpOptions.AccessibleName = resources.GetString( "grpOptions.AccessibleName" );
			this.grpOptions.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "grpOptions.Anchor" ) ) );
			this.grpOptions.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "grpOptions.BackgroundImage" ) ) );
			this.grpOptions.Controls.Add( this.chkConvertRecursively );
			this.grpOptions.Controls.Add( this.chkSaveDirStructure );
			this.grpOptions.Controls.Add( this.grpExistingFiles );
			this.grpOptions.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "grpOptions.Dock" ) ) );
			this.grpOptions.Enabled = ( (bool)( resources.GetObject( "grpOptions.Enabled" ) ) );
			this.grpOptions.Font = ( (System.Drawing.Font)( resources.GetObject( "grpOptions.Font" ) ) );
			this.grpOptions.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "grpOptions.ImeMode" ) ) );
			this.grpOptions.Location = ( (System.Drawing.Point)( resources.GetObject( "grpOptions.Location" ) ) );
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "grpOptions.RightToLeft" ) ) );
			this.grpOptions.Size = ( (System.Drawing.Size)( resources.GetObject( "grpOptions.Size" ) ) );
			this.grpOptions.SupportThemes = false;
			this.grpOptions.TabIndex = ( (int)( resources.GetObject( "grpOptions.TabIndex" ) ) );
			this.grpOptions.Text = resources.GetString( "grpOptions.Text" );
			this.toolTip.SetToolTip( this.grpOptions, resources.GetString( "grpOptions.ToolTip" ) );
			this.grpOptions.Visible = ( (bool)( resources.GetObject( "grpOptions.Visible" ) ) );
			// 
			// chkConvertRecursively
			// 
			this.chkConvertRecursively.AccessibleDescription = resources.GetString( "chkConvertRecursively.AccessibleDescription" );
			this.chkConvertRecursively.AccessibleName = resources.GetString( "chkConvertRecursively.AccessibleName" );
			this.chkConvertRecursively.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "chkConvertRecursively.Anchor" ) ) );
			this.chkConvertRecursively.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "chkConvertRecursively.BackgroundImage" ) ) );
			this.chkConvertRecursively.Checked = true;
			this.chkConvertRecursively.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkConvertRecursively.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "chkConvertRecursively.Dock" ) ) );
			this.chkConvertRecursively.Enabled = ( (bool)( resources.GetObject( "chkConvertRecursively.Enabled" ) ) );
			this.chkConvertRecursively.Font = ( (System.Drawing.Font)( resources.GetObject( "chkConvertRecursively.Font" ) ) );
			this.chkConvertRecursively.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "chkConvertRecursively.ImeMode" ) ) );
			this.chkConvertRecursively.Location = ( (System.Drawing.Point)( resources.GetObject( "chkConvertRecursively.Location" ) ) );
			this.chkConvertRecursively.Name = "chkConvertRecursively";
			this.chkConvertRecursively.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "chkConvertRecursively.RightToLeft" ) ) );
			this.chkConvertRecursively.Size = ( (System.Drawing.Size)( resources.GetObject( "chkConvertRecursively.Size" ) ) );
			this.chkConvertRecursively.TabIndex = ( (int)( resources.GetObject( "chkConvertRecursively.TabIndex" ) ) );
			this.chkConvertRecursively.Text = resources.GetString( "chkConvertRecursively.Text" );
			this.toolTip.SetToolTip( this.chkConvertRecursively, resources.GetString( "chkConvertRecursively.ToolTip" ) );
			this.chkConvertRecursively.Visible = ( (bool)( resources.GetObject( "chkConvertRecursively.Visible" ) ) );
			this.chkConvertRecursively.Click += new System.EventHandler( this.OnDialogPageChanged );
			// 
			// chkSaveDirStructure
			// 
			this.chkSaveDirStructure.AccessibleDescription = resources.GetString( "chkSaveDirStructure.AccessibleDescription" );
			this.chkSaveDirStructure.AccessibleName = resources.GetString( "chkSaveDirStructure.AccessibleName" );
			this.chkSaveDirStructure.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "chkSaveDirStructure.Anchor" ) ) );
			this.chkSaveDirStructure.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "chkSaveDirStructure.BackgroundImage" ) ) );
			this.chkSaveDirStructure.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "chkSaveDirStructure.Dock" ) ) );
			this.chkSaveDirStructure.Enabled = ( (bool)( resources.GetObject( "chkSaveDirStructure.Enabled" ) ) );
			this.chkSaveDirStructure.Font = ( (System.Drawing.Font)( resources.GetObject( "chkSaveDirStructure.Font" ) ) );
			this.chkSaveDirStructure.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "chkSaveDirStructure.ImeMode" ) ) );
			this.chkSaveDirStructure.Location = ( (System.Drawing.Point)( resources.GetObject( "chkSaveDirStructure.Location" ) ) );
			this.chkSaveDirStructure.Name = "chkSaveDirStructure";
			this.chkSaveDirStructure.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "chkSaveDirStructure.RightToLeft" ) ) );
			this.chkSaveDirStructure.Size = ( (System.Drawing.Size)( resources.GetObject( "chkSaveDirStructure.Size" ) ) );
			this.chkSaveDirStructure.TabIndex = ( (int)( resources.GetObject( "chkSaveDirStructure.TabIndex" ) ) );
			this.chkSaveDirStructure.Text = resources.GetString( "chkSaveDirStructure.Text" );
			this.toolTip.SetToolTip( this.chkSaveDirStructure, resources.GetString( "chkSaveDirStructure.ToolTip" ) );
			this.chkSaveDirStructure.Visible = ( (bool)( resources.GetObject( "chkSaveDirStructure.Visible" ) ) );
			this.chkSaveDirStructure.Click += new System.EventHandler( this.OnDialogPageChanged );
			// 
			// grpExistingFiles
			// 
			this.grpExistingFiles.AccessibleDescription = resources.GetString( "grpExistingFiles.AccessibleDescription" );
			this.grpExistingFiles.AccessibleName = resources.GetString( "grpExistingFiles.AccessibleName" );
			this.grpExistingFiles.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "grpExistingFiles.Anchor" ) ) );
			this.grpExistingFiles.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "grpExistingFiles.BackgroundImage" ) ) );
			this.grpExistingFiles.Controls.Add( this.optAsk );
			this.grpExistingFiles.Controls.Add( this.optKeep );
			this.grpExistingFiles.Controls.Add( this.optReplace );
			this.grpExistingFiles.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "grpExistingFiles.Dock" ) ) );
			this.grpExistingFiles.Enabled = ( (bool)( resources.GetObject( "grpExistingFiles.Enabled" ) ) );
			this.grpExistingFiles.Font = ( (System.Drawing.Font)( resources.GetObject( "grpExistingFiles.Font" ) ) );
			this.grpExistingFiles.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "grpExistingFiles.ImeMode" ) ) );
			this.grpExistingFiles.Location = ( (System.Drawing.Point)( resources.GetObject( "grpExistingFiles.Location" ) ) );
			this.grpExistingFiles.Name = "grpExistingFiles";
			this.grpExistingFiles.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "grpExistingFiles.RightToLeft" ) ) );
			this.grpExistingFiles.Size = ( (System.Drawing.Size)( resources.GetObject( "grpExistingFiles.Size" ) ) );
			this.grpExistingFiles.SupportThemes = false;
			this.grpExistingFiles.TabIndex = ( (int)( resources.GetObject( "grpExistingFiles.TabIndex" ) ) );
			this.grpExistingFiles.Text = resources.GetString( "grpExistingFiles.Text" );
			this.toolTip.SetToolTip( this.grpExistingFiles, resources.GetString( "grpExistingFiles.ToolTip" ) );
			this.grpExistingFiles.Visible = ( (bool)( resources.GetObject( "grpExistingFiles.Visible" ) ) );
			// 
			// optAsk
			// 
			this.optAsk.AccessibleDescription = resources.GetString( "optAsk.AccessibleDescription" );
			this.optAsk.AccessibleName = resources.GetString( "optAsk.AccessibleName" );
			this.optAsk.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "optAsk.Anchor" ) ) );
			this.optAsk.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "optAsk.Appearance" ) ) );
			this.optAsk.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "optAsk.BackgroundImage" ) ) );
			this.optAsk.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optAsk.CheckAlign" ) ) );
			this.optAsk.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "optAsk.Dock" ) ) );
			this.optAsk.Enabled = ( (bool)( resources.GetObject( "optAsk.Enabled" ) ) );
			this.optAsk.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "optAsk.FlatStyle" ) ) );
			this.optAsk.Font = ( (System.Drawing.Font)( resources.GetObject( "optAsk.Font" ) ) );
			this.optAsk.Image = ( (System.Drawing.Image)( resources.GetObject( "optAsk.Image" ) ) );
			this.optAsk.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optAsk.ImageAlign" ) ) );
			this.optAsk.ImageIndex = ( (int)( resources.GetObject( "optAsk.ImageIndex" ) ) );
			this.optAsk.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "optAsk.ImeMode" ) ) );
			this.optAsk.Location = ( (System.Drawing.Point)( resources.GetObject( "optAsk.Location" ) ) );
			this.optAsk.Name = "optAsk";
			this.optAsk.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "optAsk.RightToLeft" ) ) );
			this.optAsk.Size = ( (System.Drawing.Size)( resources.GetObject( "optAsk.Size" ) ) );
			this.optAsk.TabIndex = ( (int)( resources.GetObject( "optAsk.TabIndex" ) ) );
			this.optAsk.Text = resources.GetString( "optAsk.Text" );
			this.optAsk.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optAsk.TextAlign" ) ) );
			this.toolTip.SetToolTip( this.optAsk, resources.GetString( "optAsk.ToolTip" ) );
			this.optAsk.Visible = ( (bool)( resources.GetObject( "optAsk.Visible" ) ) );
			this.optAsk.Click += new System.EventHandler( this.OnDialogPageChanged );
			// 
			// optKeep
			// 
			this.optKeep.AccessibleDescription = resources.GetString( "optKeep.AccessibleDescription" );
			this.optKeep.AccessibleName = resources.GetString( "optKeep.AccessibleName" );
			this.optKeep.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "optKeep.Anchor" ) ) );
			this.optKeep.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "optKeep.Appearance" ) ) );
			this.optKeep.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "optKeep.BackgroundImage" ) ) );
			this.optKeep.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optKeep.CheckAlign" ) ) );
			this.optKeep.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "optKeep.Dock" ) ) );
			this.optKeep.Enabled = ( (bool)( resources.GetObject( "optKeep.Enabled" ) ) );
			this.optKeep.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "optKeep.FlatStyle" ) ) );
			this.optKeep.Font = ( (System.Drawing.Font)( resources.GetObject( "optKeep.Font" ) ) );
			this.optKeep.Image = ( (System.Drawing.Image)( resources.GetObject( "optKeep.Image" ) ) );
			this.optKeep.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optKeep.ImageAlign" ) ) );
			this.optKeep.ImageIndex = ( (int)( resources.GetObject( "optKeep.ImageIndex" ) ) );
			this.optKeep.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "optKeep.ImeMode" ) ) );
			this.optKeep.Location = ( (System.Drawing.Point)( resources.GetObject( "optKeep.Location" ) ) );
			this.optKeep.Name = "optKeep";
			this.optKeep.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "optKeep.RightToLeft" ) ) );
			this.optKeep.Size = ( (System.Drawing.Size)( resources.GetObject( "optKeep.Size" ) ) );
			this.optKeep.TabIndex = ( (int)( resources.GetObject( "optKeep.TabIndex" ) ) );
			this.optKeep.Text = resources.GetString( "optKeep.Text" );
			this.optKeep.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optKeep.TextAlign" ) ) );
			this.toolTip.SetToolTip( this.optKeep, resources.GetString( "optKeep.ToolTip" ) );
			this.optKeep.Visible = ( (bool)( resources.GetObject( "optKeep.Visible" ) ) );
			this.optKeep.Click += new System.EventHandler( this.OnDialogPageChanged );
			// 
			// optReplace
			// 
			this.optReplace.AccessibleDescription = resources.GetString( "optReplace.AccessibleDescription" );
			this.optReplace.AccessibleName = resources.GetString( "optReplace.AccessibleName" );
			this.optReplace.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "optReplace.Anchor" ) ) );
			this.optReplace.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "optReplace.Appearance" ) ) );
			this.optReplace.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "optReplace.BackgroundImage" ) ) );
			this.optReplace.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optReplace.CheckAlign" ) ) );
			this.optReplace.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "optReplace.Dock" ) ) );
			this.optReplace.Enabled = ( (bool)( resources.GetObject( "optReplace.Enabled" ) ) );
			this.optReplace.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "optReplace.FlatStyle" ) ) );
			this.optReplace.Font = ( (System.Drawing.Font)( resources.GetObject( "optReplace.Font" ) ) );
			this.optReplace.Image = ( (System.Drawing.Image)( resources.GetObject( "optReplace.Image" ) ) );
			this.optReplace.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optReplace.ImageAlign" ) ) );
			this.optReplace.ImageIndex = ( (int)( resources.GetObject( "optReplace.ImageIndex" ) ) );
			this.optReplace.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "optReplace.ImeMode" ) ) );
			this.optReplace.Location = ( (System.Drawing.Point)( resources.GetObject( "optReplace.Location" ) ) );
			this.optReplace.Name = "optReplace";
			this.optReplace.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "optReplace.RightToLeft" ) ) );
			this.optReplace.Size = ( (System.Drawing.Size)( resources.GetObject( "optReplace.Size" ) ) );
			this.optReplace.TabIndex = ( (int)( resources.GetObject( "optReplace.TabIndex" ) ) );
			this.optReplace.Text = resources.GetString( "optReplace.Text" );
			this.optReplace.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optReplace.TextAlign" ) ) );
			this.toolTip.SetToolTip( this.optReplace, resources.GetString( "optReplace.ToolTip" ) );
			this.optReplace.Visible = ( (bool)( resources.GetObject( "optReplace.Visible" ) ) );
			this.optReplace.Click += new System.EventHandler( this.OnDialogPageChanged );
			// 
			// lblConvertDir
			// 
			this.lblConvertDir.AccessibleDescription = resources.GetString( "lblConvertDir.AccessibleDescription" );
			this.lblConvertDir.AccessibleName = resources.GetString( "lblConvertDir.AccessibleName" );
			this.lblConvertDir.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "lblConvertDir.Anchor" ) ) );
			this.lblConvertDir.AutoSize = ( (bool)( resources.GetObject( "lblConvertDir.AutoSize" ) ) );
			this.lblConvertDir.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "lblConvertDir.BackgroundImage" ) ) );
			this.lblConvertDir.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "lblConvertDir.Dock" ) ) );
			this.lblConvertDir.Enabled = ( (bool)( resources.GetObject( "lblConvertDir.Enabled" ) ) );
			this.lblConvertDir.Font = ( (System.Drawing.Font)( resources.GetObject( "lblConvertDir.Font" ) ) );
			this.lblConvertDir.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "lblConvertDir.ImeMode" ) ) );
			this.lblConvertDir.Location = ( (System.Drawing.Point)( resources.GetObject( "lblConvertDir.Location" ) ) );
			this.lblConvertDir.Name = "lblConvertDir";
			this.lblConvertDir.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "lblConvertDir.RightToLeft" ) ) );
			this.lblConvertDir.Size = ( (System.Drawing.Size)( resources.GetObject( "lblConvertDir.Size" ) ) );
			this.lblConvertDir.TabIndex = ( (int)( resources.GetObject( "lblConvertDir.TabIndex" ) ) );
			this.lblConvertDir.Text = resources.GetString( "lblConvertDir.Text" );
			this.toolTip.SetToolTip( this.lblConvertDir, resources.GetString( "lblConvertDir.ToolTip" ) );
			this.lblConvertDir.Visible = ( (bool)( resources.GetObject( "lblConvertDir.Visible" ) ) );
			// 
			// optUseNewDirectory
			// 
			this.optUseNewDirectory.AccessibleDescription = resources.GetString( "optUseNewDirectory.AccessibleDescription" );
			this.optUseNewDirectory.AccessibleName = resources.GetString( "optUseNewDirectory.AccessibleName" );
			this.optUseNewDirectory.Anchor = ( (System.Windows.Forms.AnchorStyles)( resources.GetObject( "optUseNewDirectory.Anchor" ) ) );
			this.optUseNewDirectory.Appearance = ( (System.Windows.Forms.Appearance)( resources.GetObject( "optUseNewDirectory.Appearance" ) ) );
			this.optUseNewDirectory.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "optUseNewDirectory.BackgroundImage" ) ) );
			this.optUseNewDirectory.CheckAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optUseNewDirectory.CheckAlign" ) ) );
			this.optUseNewDirectory.Dock = ( (System.Windows.Forms.DockStyle)( resources.GetObject( "optUseNewDirectory.Dock" ) ) );
			this.optUseNewDirectory.Enabled = ( (bool)( resources.GetObject( "optUseNewDirectory.Enabled" ) ) );
			this.optUseNewDirectory.FlatStyle = ( (System.Windows.Forms.FlatStyle)( resources.GetObject( "optUseNewDirectory.FlatStyle" ) ) );
			this.optUseNewDirectory.Font = ( (System.Drawing.Font)( resources.GetObject( "optUseNewDirectory.Font" ) ) );
			this.optUseNewDirectory.Image = ( (System.Drawing.Image)( resources.GetObject( "optUseNewDirectory.Image" ) ) );
			this.optUseNewDirectory.ImageAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optUseNewDirectory.ImageAlign" ) ) );
			this.optUseNewDirectory.ImageIndex = ( (int)( resources.GetObject( "optUseNewDirectory.ImageIndex" ) ) );
			this.optUseNewDirectory.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "optUseNewDirectory.ImeMode" ) ) );
			this.optUseNewDirectory.Location = ( (System.Drawing.Point)( resources.GetObject( "optUseNewDirectory.Location" ) ) );
			this.optUseNewDirectory.Name = "optUseNewDirectory";
			this.optUseNewDirectory.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "optUseNewDirectory.RightToLeft" ) ) );
			this.optUseNewDirectory.Size = ( (System.Drawing.Size)( resources.GetObject( "optUseNewDirectory.Size" ) ) );
			this.optUseNewDirectory.TabIndex = ( (int)( resources.GetObject( "optUseNewDirectory.TabIndex" ) ) );
			this.optUseNewDirectory.Text = resources.GetString( "optUseNewDirectory.Text" );
			this.optUseNewDirectory.TextAlign = ( (System.Drawing.ContentAlignment)( resources.GetObject( "optUseNewDirectory.TextAlign" ) ) );
			this.toolTip.SetToolTip( this.optUseNewDirectory, resources.GetString( "optUseNewDirectory.ToolTip" ) );
			this.optUseNewDirectory.Visible = ( (bool)( resources.GetObject( "optUseNewDirectory.Visible" ) ) );
			this.optUseNewDirectory.Click += new System.EventHandler( this.optUseNewDirectory_Click );
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.Description = resources.GetString( "folderBrowserDialog.Description" );
			this.folderBrowserDialog.SelectedPath = resources.GetString( "folderBrowserDialog.SelectedPath" );
			// 
			// ConvertDirectoryPage
			// 
			this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
			this.AccessibleName = resources.GetString( "$this.AccessibleName" );
			this.AutoScroll = ( (bool)( resources.GetObject( "$this.AutoScroll" ) ) );
			this.AutoScrollMargin = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMargin" ) ) );
			this.AutoScrollMinSize = ( (System.Drawing.Size)( resources.GetObject( "$this.AutoScrollMinSize" ) ) );
			this.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "$this.BackgroundImage" ) ) );
			this.Controls.Add( this.grpConvert );
			this.Controls.Add( this.grpOptions );
			this.Enabled = ( (bool)( resources.GetObject( "$this.Enabled" ) ) );
			this.Font = ( (System.Drawing.Font)( resources.GetObject( "$this.Font" ) ) );
			this.ImeMode = ( (System.Windows.Forms.ImeMode)( resources.GetObject( "$this.ImeMode" ) ) );
			this.Location = ( (System.Drawing.Point)( resources.GetObject( "$this.Location" ) ) );
			this.Name = "ConvertDirectoryPage";
			this.RightToLeft = ( (System.Windows.Forms.RightToLeft)( resources.GetObject( "$this.RightToLeft" ) ) );
			this.Size = ( (System.Drawing.Size)( resources.GetObject( "$this.Size" ) ) );
			this.Text = resources.GetString( "$this.Text" );
			this.toolTip.SetToolTip( this, resources.GetString( "$this.ToolTip" ) );
			( (System.ComponentModel.ISupportInitialize)( this.grpConvert ) ).EndInit();
			this.grpConvert.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.grpOptions ) ).EndInit();
			this.grpOptions.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this.grpExistingFiles ) ).EndInit();
			this.grpExistingFiles.ResumeLayout( false );
			( (System.ComponentModel.ISupportInitialize)( this ) ).EndInit();
			this.ResumeLayout( false );
		}

	#endregion

	#region Events

	    protected override void OnFinishingDialogPage(object sender, Brivelin.CyGUI.Base.CyFinishDialogEventArgs e) {
	        base.OnFinishingDialogPage(sender, e);
            // Only a confirmed finish with a separate target folder needs the folder to exist;
            // cancelling the finish keeps the page open after the message.
            if ((e.Result == DialogResult.OK) && optUseNewDirectory.Checked) {
                // e.Cancel is assigned here rather than combined with its earlier value, so the
                // outcome of this check replaces whatever value it held before.
                e.Cancel = !VerifyTargetDirectoryExists(true);
            }
	    }

        /// <summary>
        /// Reads TargetDirectory from Data rather than from the controls, so the path checked is
        /// the one last written by UpdateDialogData(true). Returns true when the folder already
        /// exists or has just been created.
        /// </summary>
        private bool VerifyTargetDirectoryExists(bool  showMessage) {
            ConversionDialogData dialogData = this.Data as ConversionDialogData;
            // An empty target counts as failure, so the finish is cancelled without a message.
            if ((dialogData == null) || (dialogData.TargetDirectory == string.Empty)) {
                return false;
            }

            try {
                // Create the target directory?
                if (!System.IO.Directory.Exists(dialogData.TargetDirectory)) {
                    // CreateDirectory also creates any missing parent folders. For example,
                    // "D:\out\a\b" is created in full when only "D:\out" exists.
                    System.IO.Directory.CreateDirectory(((ConversionDialogData)this.Data).TargetDirectory);
                }
            }
            catch {
                // Any exception from the existence check or the creation ends up here, such as one
                // caused by an invalid path or denied access. A null TargetDirectory also lands
                // here, because it passes the empty-string test above.
                if (showMessage) {
                    System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("strInvalidDirectory"));
                }
                return false;
            }

           return true;
        }

        private void edtNewConvertDir_Click(object sender, System.EventArgs e) {
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK) {
                this.edtNewConvertDir.Text = this.folderBrowserDialog.SelectedPath;
                // Picking a folder through the path label also selects the new-folder option, so
                // the chosen path is the one saved.
                this.optUseNewDirectory.Checked = true;
                // Reports the change in the same way as the click handlers wired in the designer
                // code, so listeners see the new path.
                this.OnDialogPageChanged(sender, e);
            }
        }

        private void optUseNewDirectory_Click(object sender, System.EventArgs e) {
            // Click fires on an already checked button too, so the folder browser opens each time;
            // cancelling the browser keeps the previous path.
            if (this.optUseNewDirectory.Checked) {
                if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK) {
                    // The same dialog instance is reused, so it keeps SelectedPath between
                    // openings and starts at the last chosen folder.
                    this.edtNewConvertDir.Text = this.folderBrowserDialog.SelectedPath;
                }
                this.OnDialogPageChanged(sender, e);
            }
        }

	#endregion

    }
}
