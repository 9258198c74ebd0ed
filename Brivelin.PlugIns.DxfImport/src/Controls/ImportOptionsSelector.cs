/*
 * Offers the import options as a drop-down button whose popup hosts an ImportOptionsControl, and
 * passes that control's changes on as ImportOptionsChanged. The popup content is built on the
 * first opening and receives the current ImportOptions again on each later opening, so it shows
 * whatever was last assigned. Changes made in the popup reach listeners through
 * onContentControlDataChanged. Assigning ImportOptions from code raises the same event only once
 * the popup content exists. Escape in the content closes the popup, and the Opened handler gives
 * the content focus so that it receives those keys.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Brivelin.PlugIns.DxfImport.Controls
{
	/// <summary>
	/// Summary description for ImportOptionsSelector.
	/// </summary>
	[ToolboxItem(true),
    DefaultEvent("ImportOptionsChanged")
    ]
	public class ImportOptionsSelector : System.Windows.Forms.UserControl
	{
		#region Member Variables
        /// <summary>
        /// Options last assigned through ImportOptions; they are handed to the popup content each
        /// time it opens.
        /// </summary>
        private ImportOptions _dlgData = null;
        /// <summary>
        /// Null until the popup first opens; it is created once and reused for every later opening.
        /// </summary>
        private ImportOptionsControl _dlgContent = null;
        private UltraDropDownButton dropDownButton;
        private UltraPopupControlContainer ultraPopupControlContainer;
        private System.ComponentModel.IContainer components;
        private ImportOptionsChangedEventHandler _dataChanged;
		#endregion

		#region Constructors
		/// <summary>
		/// Summary description for ImportOptionsSelector.
		/// </summary>
		public ImportOptionsSelector()
		{
			InitializeComponent();
			// Links the button to the popup container, so pressing the button opens the popup and
			// runs the Opening and Opened handlers wired in InitializeComponent.
			dropDownButton.PopupItem = ultraPopupControlContainer;
        }
        #endregion


        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
		}
        #endregion


        #region Events
        /// <summary>
        /// Occurs when the user changed the text settings.
        /// </summary>
        [Description("Occurs when the user changed the text settings.")]
        public event ImportOptionsChangedEventHandler ImportOptionsChanged
        {
            add
            {
                this._dataChanged += value;
            }
            remove
            {
                this._dataChanged -= value;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets/sets the import options.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public ImportOptions ImportOptions
        {
            get
            {
                return this._dlgData;
            }
            set
            {
                this._dlgData = value;
                // Fire event.
                if ( this._dlgContent != null )
                {
                    // Raised only after the popup has been opened at least once; assignments made
                    // before that are stored without an event.
                    FireImportOptionsChanged( new ImportOptionsChangedEventArgs( this._dlgData ) );
                }
            }
        }
        #endregion

        #region UI Event Handlers
        private void onDropDownButtonPopupOpening( object sender, CancelEventArgs e )
        {
			if ( this._dlgContent == null )
			{
                // The content and its handlers are set up only on this first opening, so its
                // events are never subscribed twice.
                this._dlgContent = new ImportOptionsControl();
                this._dlgContent.Data = this._dlgData;
                this._dlgContent.BorderStyle = BorderStyle.FixedSingle;
                this._dlgContent.KeyDown += new KeyEventHandler( onContentControlKeyDown );
                this._dlgContent.DataChanged += new ImportOptionsChangedEventHandler( onContentControlDataChanged );

                this.ultraPopupControlContainer.PopupControl = this._dlgContent;
			}
			else
			{
                // Hands the reused content the options that may have been reassigned since it was
                // last shown.
                this._dlgContent.Data = this._dlgData;
			}
        }

        private void onDropDownButtonPopupOpened( object sender, EventArgs e )
        {
            UltraPopupControlContainer popup = sender as UltraPopupControlContainer;
            if ( ( popup != null ) && ( popup.PopupControl != null ) )
            {
                // The Escape handling in onContentControlKeyDown depends on the content having
                // focus, since key events go to the focused control.
                if ( !popup.PopupControl.ContainsFocus )
                {
                    popup.PopupControl.Focus();
                }

				// With desktop composition enabled, the content is repainted once the popup has
				// opened.
				if ( Brivelin.PrilaZo.SystemConfig.IsDwmCompositionEnabled )
                {
					popup.PopupControl.Refresh();
                }
			}
        }

        /// <summary>
        /// Relays the content's event arguments unchanged, so listeners get the options object
        /// reported by the content.
        /// </summary>
        private void onContentControlDataChanged( object sender, ImportOptionsChangedEventArgs e )
        {
			// Fire event.
			FireImportOptionsChanged( e );
        }

        private void onContentControlKeyDown( object sender, KeyEventArgs e )
        {
            // Only Escape is handled here; any other key is left to the content.
            if ( (int)e.KeyCode == (int)Keys.Escape )
            {
                this.ultraPopupControlContainer.Close();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fires the ImportOptionsChanged event.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected virtual void FireImportOptionsChanged( ImportOptionsChangedEventArgs e )
        {
            // Raise the ImportOptionsChanged event.
            if ( this._dataChanged != null )
            {
                this._dataChanged( this, e );
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ImportOptionsSelector ) );
            this.dropDownButton = new Infragistics.Win.Misc.UltraDropDownButton();
            this.ultraPopupControlContainer = new Infragistics.Win.Misc.UltraPopupControlContainer( this.components );
            this.SuspendLayout();
            // 
            // dropDownButton
            // 
            this.dropDownButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            resources.ApplyResources( this.dropDownButton, "dropDownButton" );
            this.dropDownButton.Name = "dropDownButton";
            this.dropDownButton.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
            this.dropDownButton.WrapText = false;
            // 
            // ultraPopupControlContainer
            // 
            this.ultraPopupControlContainer.Opened += new System.EventHandler( this.onDropDownButtonPopupOpened );
            this.ultraPopupControlContainer.Opening += new System.ComponentModel.CancelEventHandler( this.onDropDownButtonPopupOpening );
            // 
            // ImportOptionsSelector
            // 
            this.Controls.Add( this.dropDownButton );
            this.Name = "ImportOptionsSelector";
            resources.ApplyResources( this, "$this" );
            this.ResumeLayout( false );
        }
		#endregion
	}


	public class ImportOptionsChangedEventArgs : EventArgs
	{
		#region Member Variables
        /// <summary>
        /// Set once in the constructor. It may be null when null was assigned to the selector's
        /// ImportOptions.
        /// </summary>
        private readonly ImportOptions _data = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Internal, so only this assembly creates these arguments.
		/// </summary>
		internal ImportOptionsChangedEventArgs( ImportOptions data )
		{
            this._data = data;
		}
		#endregion

        #region Properties
        /// <summary>
        /// Gets the import options.
        /// </summary>
        public ImportOptions ImportOptions
        {
            get
            {
                return (this._data);
            }
        }
        #endregion
    }
}
