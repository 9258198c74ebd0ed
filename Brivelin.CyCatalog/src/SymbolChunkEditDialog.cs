/*
 * Edits the extra data chunks stored in a symbol file at a given path. OnInitDialog reads the file
 * into _CFile, offers to drop duplicate chunk IDs, and adds an info page, a PDF page and any pages
 * from AddingChunkDataPages subscribers. Each page is pre-filled from the matching existing chunk,
 * and the dialog is then sized to the largest page. The user picks an operation per page, which is
 * stored on that page's combo item. On OK, OnFinishingDialog first gathers every operation and
 * confirmation, then applies writes and removals to the in-memory chunk list and writes the file
 * back to the same path, while OnLoad fills a preview with the symbol's 2D objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Brivelin.CyCatalog.ChunkData;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCatalog
{
	public class SymbolChunkEditDialog : Brivelin.CyGUI.Base.CyDialog
	{
		#region Private Events
		/// <summary>
		/// Static backing delegate shared by all dialog instances, so a handler subscribed once
		/// runs for every dialog opened afterwards until it is removed.
		/// </summary>
		private static EventHandler _AddingDataPages;
		#endregion

		#region Constructor
		public SymbolChunkEditDialog() : this(string.Empty)
		{
		}

		/// <summary>
		/// The path is both the file read in OnInitDialog and the file overwritten on OK.
		/// </summary>
		public SymbolChunkEditDialog(string path) : base(DialogCreateFlags.LinkEvents|
			DialogCreateFlags.Localize |
			DialogCreateFlags.ShowOkButton)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			this.Icon = VersionResources.AppIcon;
			_Path = path;

			cboOperation.Items.Clear();
			// Enum.GetValues returns values sorted by numeric value (None=0 … Remove=4), so combo
			// index i equals (int) of the operation, which both selection handlers cast on.
			Array dataOpTypes = Enum.GetValues(typeof(ChunkDataOperationType));
			foreach (ChunkDataOperationType dataOpType in dataOpTypes) 
				cboOperation.Items.Add(ResourceHelper.GetString(string.Format("strChunkOperation{0}", dataOpType)));
			// This fires OnCboOperationSelectedIndexChanged, but cboChunkType is still empty, so
			// ChunkDataItem is null and nothing is stored.
			cboOperation.SelectedIndex = 0;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Public Events
		[Category("Common"), Description("Occurs during initialization when the dialog adds the data pages.")]
		public static event EventHandler AddingChunkDataPages
		{
			// Lock-free add: combine with a snapshot, publish only if the field still holds that
			// snapshot, otherwise retry with the value another thread stored.
			add
			{
				EventHandler orig;
				EventHandler comp = _AddingDataPages;
				do
				{
					orig = comp;
					EventHandler newValue = (EventHandler)Delegate.Combine(orig, value);
					comp = Interlocked.CompareExchange(ref _AddingDataPages, newValue, orig);
				}
				while(!object.ReferenceEquals(comp, orig));
			}
			// Same compare-and-retry loop as add, using Delegate.Remove.
			remove
			{
				EventHandler orig;
				EventHandler comp = _AddingDataPages;
				do
				{
					orig = comp;
					EventHandler newValue = (EventHandler)Delegate.Remove(orig, value);
					comp = Interlocked.CompareExchange(ref _AddingDataPages, newValue, orig);
				}
				while(!object.ReferenceEquals(comp, orig));
			}
		}
		#endregion

		#region Protected Methods

		protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
		{
			// _CFile exists only from here on; before this, GetChunkFromObject returns null, so
			// pages added earlier would see no existing chunks.
			_CFile = new BrivelinFile();
			_CFile.Read(_Path);

			lblPathValue.Text = _Path;
			this.ToolTips.SetToolTip(lblPathValue,lblPathValue.Text);

			// Runs before any page is added, so pages read from the list after any duplicates the
			// user chose to drop are gone.
			this.CheckDuplicatedChunks();

			cboChunkType.Items.Clear();

			//adding the infocards chunk data page
			this.AddChunkDataPage(new InfoChunkPage());

			//adding the PDF chunk data page
			this.AddChunkDataPage(new PDFChunkPage(this));

			//allow others to add stuff
			if(_AddingDataPages != null)
			{
				// Subscribers get this dialog as sender and null EventArgs; _CFile is already
				// read, so pages they add through AddChunkDataPage are filled from existing
				// chunks.
				_AddingDataPages(this,null);
			}

			// Holds the largest width and height over all pages, e.g. pages 300x200 and 250x260
			// give 300x260.
			Size szPages = new Size();
			foreach(ChunkDataComboBoxItem item in cboChunkType.Items)
			{
				// Every page, including subscriber pages, is initialized before its size is
				// measured.
				item.Page.Initialize();
				if (szPages.Height < item.Page.Size.Height)
					szPages.Height = item.Page.Size.Height;
				if (szPages.Width < item.Page.Size.Width)
					szPages.Width = item.Page.Size.Width;
			}

			// Two pages are always added above, so index 0 exists. Setting it fires
			// OnCboChunkTypeSelectedIndexChanged, which shows the first page.
			cboChunkType.SelectedIndex = 0;
	
			//расчет точных размеров закладок дополнительных данных и диалогового окна
			this.Height += (szPages.Height - chunkEditPanel.Height);

			// Delta is the horizontal space outside the panel and its two 8-pixel margins, e.g.
			// width 600 and panel 400 give delta 184. A 450-wide page then gives 8+450+8+184 =
			// 650, growing the dialog by the page-to-panel difference.
			int delta = this.Width - 8 - chunkEditPanel.Width - 8;

			this.Width = 8 + szPages.Width + 8 + delta;
		}

		protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
			// Any result other than OK leaves the file untouched.
			if(e.Result != DialogResult.OK)
				return;

			// Filled in the same order as cboChunkType.Items, so the second loop can pair item and
			// operation by running index.
			List<ChunkDataOperationType> operations = new List<ChunkDataOperationType>(cboChunkType.Items.Count);
			foreach(ChunkDataComboBoxItem item in cboChunkType.Items)
			{
				ChunkDataOperationType chunkDataOperation = item.Operation;
				// Adding a chunk that already exists asks the user first. Yes adds a second copy,
				// No turns the operation into AddReplace, and Cancel aborts the whole save before
				// any operation is applied.
				if ((chunkDataOperation == ChunkDataOperationType.Add) && (item.Existing))
				{
					// The message receives Environment.NewLine as its {0} placeholder, and the
					// title receives the chunk page's text.
					DialogResult dlgRes = MessageBox.Show(this,string.Format(ResourceHelper.GetString("msgConfirmChunkAdd"), Environment.NewLine),
						string.Format(ResourceHelper.GetString("msgConfirmChunkAddTitle"),item.Text), MessageBoxButtons.YesNoCancel);
					if (dlgRes == DialogResult.Cancel)
					{
						e.Cancel = true;
						return;
					}
					else if (dlgRes == DialogResult.No)
						chunkDataOperation = ChunkDataOperationType.AddReplace;
				}
				operations.Add(chunkDataOperation);
			}

			int operationIndex = 0;
			foreach(ChunkDataComboBoxItem item in cboChunkType.Items)
			{
				// The index advances once per item in the same order as the first loop, keeping
				// the two aligned.
				ChunkDataOperationType chunkDataOperation = operations[operationIndex++];
				FileChunk newChunk = null;
				// Only operations that store data ask the page for a chunk; for None and Remove
				// newChunk stays null.
				switch (chunkDataOperation)
				{
					case ChunkDataOperationType.None:
					case ChunkDataOperationType.Remove:
						break;
					default:
						newChunk = item.Page.WriteChunk();
						break;
				}
					
				// Add always appends, AddReplace overwrites the first chunk with the same ID or
				// appends if none exists, Replace only overwrites and adds nothing when absent,
				// and None changes nothing.
				switch(chunkDataOperation)
				{
					case ChunkDataOperationType.Add:
						this.WriteChunkToObject(newChunk,true,false);
						break;
					case ChunkDataOperationType.AddReplace:
						this.WriteChunkToObject(newChunk,true,true);
						break;
					case ChunkDataOperationType.Remove:
						// Removes only the first chunk carrying the page's ID.
						this.RemoveChunkFromObject(item.Page.ChunkID);
						break;
					case ChunkDataOperationType.Replace:
						this.WriteChunkToObject(newChunk,false,true);
						break;
				}
			}

			Brivelin.PrilaZo.IO.BrivelinFile c = new BrivelinFile();
			c.Read(_Path);
			// Writes the modified in-memory chunk list to SymbolFileName, i.e. back over _Path.
			_CFile.Write(SymbolFileName);
		}

		#endregion

		#region Private Methods

		private void OnCboChunkTypeSelectedIndexChanged(object sender, EventArgs e)
		{
			// The panel holds only the currently selected page.
			chunkEditPanel.Controls.Clear();
			chunkEditPanel.Controls.Add(ChunkDataPage);

			// Existing reflects the file as it was when the page was added, not any pending
			// operation.
			if (ChunkDataItem.Existing)
				lblStatus.Text = ResourceHelper.GetString("strChunkExisting");
			else
				lblStatus.Text = ResourceHelper.GetString("strChunkNotExisting");

			// The flag stops the programmatic selection below from writing back into the item; the
			// cast relies on index equals enum value.
			updatingDialogData = true;
			cboOperation.SelectedIndex = (int)ChunkDataItem.Operation;
			updatingDialogData = false;
		}

		private void OnCboOperationSelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignores changes made by OnCboChunkTypeSelectedIndexChanged while syncing the combo
			// to the item.
			if (updatingDialogData) return;

			ChunkDataComboBoxItem cbxItem = this.ChunkDataItem;
			if (cbxItem != null)
				cbxItem.Operation = (ChunkDataOperationType)cboOperation.SelectedIndex;
		}

		#endregion

		#region Public

		/// <summary>
		/// Throws on null, fills the page from the first existing chunk with its ChunkID, gives
		/// info pages their graphics setup, and returns the new combo index.
		/// </summary>
		public int AddChunkDataPage(ChunkDataPage dataPage)
		{
			if (dataPage == null)
				throw new BaseArgumentNullException("dataPage");

			FileChunk fileChunk = GetChunkFromObject(dataPage.ChunkID);
			bool chunkExists = fileChunk != null;
			if (chunkExists)
				dataPage.ReadChunk(fileChunk);

			if (dataPage is InfoChunkPage)
			{
				InfoChunkPage infoChunkPage = dataPage as InfoChunkPage;
				infoChunkPage.InitGraphics2D();
			}
			// The item records whether the chunk existed; this drives the status label and the
			// confirmation prompt for Add on OK.
			ChunkDataComboBoxItem comboItem = new ChunkDataComboBoxItem(dataPage,chunkExists);

			return cboChunkType.Items.Add(comboItem);
		}

		#endregion

		#region Public Properties
		/// <summary>
		/// The preview view that OnLoad fills with the symbol's 2D objects.
		/// </summary>
		public View2DControl View2dControl
		{
			get { return this._symbolView; }
		}
		/// <summary>
		/// Same as the constructor path; this is the file OnFinishingDialog writes.
		/// </summary>
		public string SymbolFileName
		{
			get { return _Path; }
		}
		#endregion

		#region Private Properties

		/// <summary>
		/// Null when nothing is selected or the index falls outside the items.
		/// </summary>
		private ChunkDataComboBoxItem ChunkDataItem
		{
			get
			{
				int selectedIndex = cboChunkType.SelectedIndex;
				if ((selectedIndex < 0) || (selectedIndex >= cboChunkType.Items.Count))
					return null;
				return (ChunkDataComboBoxItem)cboChunkType.Items[selectedIndex];
			}
		}
		private ChunkDataPage ChunkDataPage
		{
			get
			{
				ChunkDataComboBoxItem item = this.ChunkDataItem;
				return item == null ? null : item.Page;
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Linear scan returning the first match, so with kept duplicates, later chunks of the same
		/// ID are never read into pages.
		/// </summary>
		private FileChunk GetChunkFromObject(FourCC chunkID)
		{
			if (_CFile == null)
				return null;
			foreach(FileChunk fileChunk in _CFile.Chunks)
			{
				if (fileChunk.ChunkID == chunkID)
					return fileChunk;
			}
			return null;
		}

		/// <summary>
		/// Returns false only on null input or an exception; a missing ID still returns true.
		/// </summary>
		private bool RemoveChunkFromObject(FourCC chunkID)
		{
			if (_CFile == null || _CFile.Chunks == null || chunkID == null)
				return false;

			try
			{
				foreach(FileChunk fileChunk in _CFile.Chunks)
				{
					if (fileChunk.ChunkID == chunkID)
					{
						_CFile.Chunks.Remove(fileChunk);
						// Stops right after removal so the loop never continues enumerating the
						// list it just changed.
						break;
					}
				}
			}
			catch(Exception ex)
			{
				Logging.Log(this,"RemoveChunkFromObject",ex.ToString(),LoggingType.Exception);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Flag pairs: (true,false) always appends; (true,true) overwrites the first match or
		/// appends; (false,true) only overwrites. It returns true even when nothing matched.
		/// </summary>
		private bool WriteChunkToObject(FileChunk newChunk, bool addNew, bool replaceExisting)
		{
			if (_CFile == null || _CFile.Chunks == null || newChunk == null)
				return false;

			try
			{
				bool chunkWasReplaced = false;
				if (replaceExisting)
				{
					foreach(FileChunk fileChunk in _CFile.Chunks)
					{
						if (fileChunk.ChunkID == newChunk.ChunkID)
						{
							// Only the data moves into the existing chunk, which keeps its
							// position in the list.
							fileChunk.ChunkData = newChunk.ChunkData;
							chunkWasReplaced = true;
							break;
						}
					}
				}

				if (addNew)
				{
					// Equivalent to !chunkWasReplaced, since chunkWasReplaced can only be set when
					// replaceExisting is true.
					if ((replaceExisting && !chunkWasReplaced) || !replaceExisting)
					{
						_CFile.Chunks.Add(newChunk);
					}
				}
			}
			catch(Exception ex)
			{
				Logging.Log(this,"WriteChunkToObject",ex.ToString(),LoggingType.Exception);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Asks once per chunk ID that occurs more than once. Yes keeps the first occurrence and
		/// removes the rest; removal waits until the scan ends because the scan enumerates the same
		/// list.
		/// </summary>
		private void CheckDuplicatedChunks()
		{
			if (_CFile == null || _CFile.Chunks == null)
				return;

			/*	look for duplicated chunk types
			 * 
			 * 
			 */

			try
			{
				// IDs already asked about, so each duplicated ID prompts only once however many
				// copies follow.
				BaseList<FourCC> fourCCOK = new BaseList<FourCC>(_CFile.Chunks.Count);

				FileChunkList chunksToRemove = new FileChunkList();

				foreach(FileChunk cunk in _CFile.Chunks)
				{
					if (fourCCOK.Contains(cunk.ChunkID))	continue;

					// Counts copies, e.g. IDs A,B,A,A give 3 for A, shown in the prompt.
					int count = 0;
					foreach (FileChunk fileChunk in _CFile.Chunks)
					{
						if (cunk.ChunkID == fileChunk.ChunkID)
							++count;
					}

					if (count <= 1)	continue;

					fourCCOK.Add(cunk.ChunkID);

					string msg = string.Format(ResourceHelper.GetString("msgDuplicateChunks"),
						count,
						cunk.ChunkID);

					if (DialogResult.Yes != MessageBox.Show(msg,
						this.Text,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1))
						continue; // user wants to preserve duplicates

					// Recounts so that the first copy is kept, and the second and later copies
					// (two of the three in the example) are queued.
					count = 0;
					foreach (FileChunk fileChunk in _CFile.Chunks)
					{
						if (cunk.ChunkID == fileChunk.ChunkID)
						{
							++count;
							if (count > 1)
								chunksToRemove.Add(fileChunk);
						}
					}
				}

				// Deferred removal; an exception before this point leaves the list unchanged and
				// is only logged.
				foreach (FileChunk fileChunk in chunksToRemove)
					_CFile.Chunks.Remove(fileChunk);
			}
			catch(Exception ex)
			{
				Logging.Log(this,"Chunks",ex.ToString(),LoggingType.Exception);
			}
		}

		#endregion

		#region Private Variables
		/// <summary>
		/// Source of the chunk data, target of the save, and key for loader lookup in OnLoad.
		/// </summary>
		private readonly string _Path;
		/// <summary>
		/// Null until OnInitDialog; the chunk helpers return early while it is null.
		/// </summary>
		private BrivelinFile _CFile = null;
		#endregion

		#region Windows Form Designer Generated Code

		private System.Windows.Forms.Panel symbolPanel;
		private Infragistics.Win.Misc.UltraGroupBox grpObject;
		private Brivelin.CyGUI.Controls.NumericEditor numHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numWidth;
		private Brivelin.CyGUI.Controls.PathLabel lblPathValue;
		private System.Windows.Forms.Label lblPath;
		private System.Windows.Forms.Label lblHeight;
		private System.Windows.Forms.Label lblWidth;
		private System.Windows.Forms.Panel chunkEditPanel;
		private System.Windows.Forms.Label lblChunkType;
		private System.Windows.Forms.ComboBox cboChunkType;
		private System.Windows.Forms.ComboBox cboOperation;
		private System.Windows.Forms.Label lblOperation;
		private System.Windows.Forms.Label lblStatusTitle;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.GroupBox grpDivider;
		private Brivelin.CyCore.V2D.View2DControl _symbolView;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region InitializeComponent

		/// <summary>
		/// Layout and texts come from resources; this wires both combo change handlers and OnLoad.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SymbolChunkEditDialog));
			this.symbolPanel = new System.Windows.Forms.Panel();
			this._symbolView = new Brivelin.CyCore.V2D.View2DControl();
			this.grpObject = new Infragistics.Win.Misc.UltraGroupBox();
			this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblPathValue = new Brivelin.CyGUI.Controls.PathLabel();
			this.lblPath = new System.Windows.Forms.Label();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblWidth = new System.Windows.Forms.Label();
			this.chunkEditPanel = new System.Windows.Forms.Panel();
			this.lblChunkType = new System.Windows.Forms.Label();
			this.cboChunkType = new System.Windows.Forms.ComboBox();
			this.cboOperation = new System.Windows.Forms.ComboBox();
			this.lblOperation = new System.Windows.Forms.Label();
			this.lblStatusTitle = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.grpDivider = new System.Windows.Forms.GroupBox();
			this.symbolPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._symbolView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpObject)).BeginInit();
			this.grpObject.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.symbolPanel, "symbolPanel");
			this.symbolPanel.BorderStyle = BorderStyle.Fixed3D;
			this.symbolPanel.Controls.Add(this._symbolView);
			this.symbolPanel.Name = "symbolPanel";
			this._symbolView.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this._symbolView, "view2dControl");
			this._symbolView.Name = "view2dControl";
			resources.ApplyResources(this.grpObject, "grpObject");
			this.grpObject.BackColorInternal = System.Drawing.Color.Transparent;
			this.grpObject.Controls.Add(this.numHeight);
			this.grpObject.Controls.Add(this.numWidth);
			this.grpObject.Controls.Add(this.lblPathValue);
			this.grpObject.Controls.Add(this.lblPath);
			this.grpObject.Controls.Add(this.lblHeight);
			this.grpObject.Controls.Add(this.lblWidth);
			this.grpObject.Name = "grpObject";
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			this.numHeight.Editable = false;
			this.numHeight.LabelWidth = 24;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.Name = "numHeight";
			this.numHeight.Value = 1;
			this.numHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Double;
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
			this.numWidth.Editable = false;
			this.numWidth.LabelWidth = 24;
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.Name = "numWidth";
			this.numWidth.Value = 1;
			this.numWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Double;
			this.lblPathValue.BackColor = System.Drawing.Color.Transparent;
            this.lblPathValue.ForeColor = SystemColors.ControlText;
			resources.ApplyResources(this.lblPathValue, "lblPathValue");
			this.lblPathValue.Name = "lblPathValue";
			this.lblPath.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblPath, "lblPath");
			this.lblPath.Name = "lblPath";
			this.lblHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			this.lblWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			resources.ApplyResources(this.chunkEditPanel, "chunkEditPanel");
			this.chunkEditPanel.Name = "chunkEditPanel";
			resources.ApplyResources(this.lblChunkType, "lblChunkType");
			this.lblChunkType.Name = "lblChunkType";
			resources.ApplyResources(this.cboChunkType, "cboChunkType");
			this.cboChunkType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboChunkType.Name = "cboChunkType";
			this.cboChunkType.SelectedIndexChanged += new EventHandler(this.OnCboChunkTypeSelectedIndexChanged);
			resources.ApplyResources(this.cboOperation, "cboOperation");
			this.cboOperation.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboOperation.Name = "cboOperation";
			this.cboOperation.SelectedIndexChanged += new EventHandler(this.OnCboOperationSelectedIndexChanged);
			resources.ApplyResources(this.lblOperation, "lblOperation");
			this.lblOperation.Name = "lblOperation";
			resources.ApplyResources(this.lblStatusTitle, "lblStatusTitle");
			this.lblStatusTitle.Name = "lblStatusTitle";
			resources.ApplyResources(this.lblStatus, "lblStatus");
			this.lblStatus.Name = "lblStatus";
			resources.ApplyResources(this.grpDivider, "grpDivider");
			this.grpDivider.Name = "grpDivider";
			this.grpDivider.TabStop = false;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.grpDivider);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.lblStatusTitle);
			this.Controls.Add(this.lblOperation);
			this.Controls.Add(this.cboOperation);
			this.Controls.Add(this.cboChunkType);
			this.Controls.Add(this.lblChunkType);
			this.Controls.Add(this.chunkEditPanel);
			this.Controls.Add(this.grpObject);
			this.Controls.Add(this.symbolPanel);
			this.Name = "SymbolChunkEditDialog";
			this.Load += new System.EventHandler(this.OnLoad);
			this.Controls.SetChildIndex(this.symbolPanel, 0);
			this.Controls.SetChildIndex(this.grpObject, 0);
			this.Controls.SetChildIndex(this.chunkEditPanel, 0);
			this.Controls.SetChildIndex(this.lblChunkType, 0);
			this.Controls.SetChildIndex(this.cboChunkType, 0);
			this.Controls.SetChildIndex(this.cboOperation, 0);
			this.Controls.SetChildIndex(this.lblOperation, 0);
			this.Controls.SetChildIndex(this.lblStatusTitle, 0);
			this.Controls.SetChildIndex(this.lblStatus, 0);
			this.Controls.SetChildIndex(this.grpDivider, 0);
			this.symbolPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._symbolView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpObject)).EndInit();
			this.grpObject.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

        private void OnLoad(object sender, EventArgs e)
        {
            // The loader is picked by the extension of _Path among Graphics2D loaders.
            IGraphics2DLoader graphics2DLoader = IOManager.IORegistry[CyFileType.CyGraphics2D].FindLoaderByExtension(_Path) as IGraphics2DLoader;
            if (graphics2DLoader != null)
            {
                SymbolLoader symbolLoader = graphics2DLoader as SymbolLoader;
                // Only a SymbolLoader fills the preview; any other loader, or none, leaves the
                // view empty.
                if (symbolLoader != null)
                {
                    PersistentSymbol symbol = symbolLoader.LoadSymbol(_Path);
                    _symbolView.Add(symbol.V2DObjects, true);
                }
            }
        }
        #endregion
    }
}

namespace NineRays.Decompiler
{
    #region Attributes
    internal class NotDecompile : System.Attribute
    {
        public NotDecompile() { }
    }
    #endregion
}
