/*
 * Loads one object file into a 3D preview, shows its size, and lets the user choose, for each
 * chunk data page, what to do with the matching non-visual chunk of that object. The constructor
 * fills the operation list, and OnInitDialog loads the object. OnInitDialog also offers to remove
 * duplicate chunk IDs, registers the built-in pages plus any added through the static event, and
 * sizes the dialog to the largest page. The two combo boxes keep each page item's chosen Operation
 * in step with the UI. On OK, OnFinishingDialog asks for all confirmations first, then applies
 * every operation and saves the object back to the path it was loaded from.
 */
namespace Brivelin.CyCatalog
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Brivelin.CyCatalog.ChunkData;
	using Brivelin.CyGUI;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Controls;
	using Brivelin.CyMath;
	using Brivelin.PrilaZo;
	using Brivelin.PrilaZo.Collections;
	using Brivelin.PrilaZo.IO;
	using Brivelin.CyVisu;
	using Brivelin.CyVisu.Public;
	using Brivelin.Preview;

	using Infragistics.Win.Misc;

	public class ChunkEditDialog : CyDialog
	{
		/// <summary>
		/// Path the object is loaded from in OnInitDialog and saved back to on OK; the default
		/// constructor leaves it empty.
		/// </summary>
		private readonly string objectPath;

		/// <summary>
		/// Stays null when the preview cannot load objectPath; every method that touches it checks
		/// for null first.
		/// </summary>
		private ISceneNode myObject;

		private BrivelinPreview myPreview;
		private Panel previewPanel;
		private UltraGroupBox grpObject;
		private NumericEditor numDepth;
		private NumericEditor numHeight;
		private NumericEditor numWidth;
		private PathLabel lblPathValue;
		private Label lblPath;
		private Label lblDepth;
		private Label lblHeight;
		private Label lblWidth;
		private Panel chunkEditPanel;
		private Label lblChunkType;
		private ComboBox cboChunkType;
		private ComboBox cboOperation;
		private Label lblOperation;
		private Label lblStatusTitle;
		private Label lblStatus;
		private GroupBox grpDivider;
		private UltraButton btnRotateLeft;
		private UltraButton btnRotateRight;
		private ToolTip toolTip;
		private UltraButton btnShowAll;
		private IContainer components;

		#region Minimal Constructor
		public ChunkEditDialog() :
			this(String.Empty)
		{
		}

		public ChunkEditDialog(string path) :
			base(DialogCreateFlags.CalculateDynamic | DialogCreateFlags.PlainStyle)
		{
			this.InitializeComponent();

			this.Icon = VersionResources.AppIcon;

			// Only stored here; nothing is loaded until OnInitDialog runs.
			this.objectPath = path;

			// Initialize preview control
			myPreview.SnapEnabled = true;
			myPreview.SnapPointsVisible = true;
			myPreview.SnapPointRadius = 10;
			myPreview.SnapPointColor = Color.Blue;
			myPreview.SnapPointHighlightColor = Color.Red;

			// Initialize operation ComboBox
			this.cboOperation.Items.Clear();
			Array chunkOperationTypes = Enum.GetValues(typeof(ChunkDataOperationType));
			// The position of each item must match the enum value it names, because both handlers
			// cast SelectedIndex to and from ChunkDataOperationType directly.
			foreach (ChunkDataOperationType chunkOperationType in chunkOperationTypes)
			{
				this.cboOperation.Items.Add(ResourceHelper.GetString(
					String.Format("strChunkOperation{0}", chunkOperationType)));
			}
			this.cboOperation.SelectedIndex = 0;
		}

		#region Disposal
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#endregion

		#region ChunkDataPage
		/// <summary>
		/// Reads the object's existing chunk with the page's ID into the page, if there is one, and
		/// returns the new item's index in cboChunkType. Pages added here after OnInitDialog's
		/// sizing loop are not initialized or measured.
		/// </summary>
		public int AddChunkDataPage(ChunkDataPage dataPage)
		{
			if (dataPage == null)
			{
				throw new BaseArgumentNullException("dataPage");
			}

			// FindChunk returns only the first chunk with that ID, which is why
			// CheckNonVisualChunks runs before any page is added.
			FileChunk chunk = this.FindChunk(dataPage.ChunkID);
			bool exists = (chunk != null);
			if (exists)
			{
				dataPage.ReadChunk(chunk);
			}
			ChunkDataComboBoxItem item = new ChunkDataComboBoxItem(dataPage, exists);
			return this.cboChunkType.Items.Add(item);
		}
		#endregion

		#region Events
		/// <summary>
		/// Static, so a handler affects every dialog instance; handlers receive the dialog as
		/// sender and null event args and can call AddChunkDataPage.
		/// </summary>
		[Category("Common")]
		[Description("Occurs during initialization when the dialog adds the data pages.")]
		public static event EventHandler AddingChunkDataPages;
		#endregion

		#region OnInitDialog (override)
		protected override void OnInitDialog(object sender, CyInitDialogEventArgs e)
		{
			// Create our own ISceneObject to work with the Preview control
			this.myObject = myPreview.AddObject(this.objectPath);
			if (this.myObject != null)
				this.myObject.HardCenterObject();
			myPreview.CurrentObject = this.myObject;
			myPreview.ShowAll();

			if (this.myObject != null)
			{
				// Axes are mapped as x to width, z to height and y to depth.
				Vector3 extents = this.myObject.GetWorldExtends();
				this.numWidth.Value = extents.x;
				this.numHeight.Value = extents.z;
				this.numDepth.Value = extents.y;
			}
			this.lblPathValue.Text = this.objectPath;
			this.ToolTips.SetToolTip(this.lblPathValue, this.lblPathValue.Text);

			// Must run before the pages are added, so that each page reads its chunk from a list
			// that has already been deduplicated.
			this.CheckNonVisualChunks();

			// Initialize chunk editor ComboBox
			this.cboChunkType.Items.Clear();
			this.AddChunkDataPage(new SymbolChunkPage());
			this.AddChunkDataPage(new InfoChunkPage());
			this.AddChunkDataPage(new PDFChunkPage(this));
			if (ChunkEditDialog.AddingChunkDataPages != null)
			{
				ChunkEditDialog.AddingChunkDataPages(this, null);
			}

			// Calculate the maximum size of the data pages
			Size size = new Size();
			// Handler-added pages are already in Items here, so they are initialized and measured
			// too.
			foreach (ChunkDataComboBoxItem item in this.cboChunkType.Items)
			{
				item.Page.Initialize();
				if (size.Height < item.Page.Size.Height)
				{
					size.Height = item.Page.Size.Height;
				}
				if (size.Width < item.Page.Size.Width)
				{
					size.Width = item.Page.Size.Width;
				}
			}
			this.cboChunkType.SelectedIndex = 0;
			// Grows or shrinks the dialog by the difference between the largest page and the
			// panel.
			this.Height += (size.Height - this.chunkEditPanel.Height);
			int widthRemainder = this.Width - 8 - this.chunkEditPanel.Width - 8;
			// The net effect is Width += size.Width - panel width; e.g. Width 600, panel 400 and
			// widest page 450 give a remainder of 184 and a new width of 650.
			this.Width = 8 + size.Width + 8 + widthRemainder;
		}
		#endregion

		#region OnFinishingDialog (override)
		protected override void OnFinishingDialog(object sender, CyFinishDialogEventArgs e)
		{
			if (e.Result != DialogResult.OK)
			{
				return;
			}

			// Add/remove/replace chunks; all confirmations are asked before any operation is
			// applied, so Cancel leaves the object untouched.
			List<ChunkDataOperationType> operations = new List<ChunkDataOperationType>(this.cboChunkType.Items.Count);
			foreach (ChunkDataComboBoxItem item in this.cboChunkType.Items)
			{
				ChunkDataOperationType operation = item.Operation;
				// Yes keeps Add, which appends a second chunk with the same ID; No turns the
				// operation into AddReplace; Cancel aborts before anything is written.
				if (operation == ChunkDataOperationType.Add && item.Existing)
				{
					DialogResult dialogResult = MessageBox.Show(this,
						String.Format(ResourceHelper.GetString("msgConfirmChunkAdd"), Environment.NewLine),
						String.Format(ResourceHelper.GetString("msgConfirmChunkAddTitle"), item.Text),
						MessageBoxButtons.YesNoCancel);
					if (dialogResult == DialogResult.Cancel)
					{
						e.Cancel = true;
						return;
					}
					else if (dialogResult == DialogResult.No)
					{
						operation = ChunkDataOperationType.AddReplace;
					}
				}
				operations.Add(operation);
			}

			int operationIndex = 0;
			// Items and operations are walked in the same order, so operationIndex pairs each item
			// with the decision made for it in the first loop.
			foreach (ChunkDataComboBoxItem item in this.cboChunkType.Items)
			{
				ChunkDataOperationType operation = operations[operationIndex++];
				FileChunk chunk = null;
				switch (operation)
				{
					case ChunkDataOperationType.None:
					case ChunkDataOperationType.Remove:
						// leave chunk null
						break;
					default:
						// Pages only serialize for operations that write.
						chunk = item.Page.WriteChunk();
						break;
				}
				switch (operation)
				{
					case ChunkDataOperationType.Add:
						this.WriteChunkToObject(chunk, true, false);
						break;
					case ChunkDataOperationType.AddReplace:
						this.WriteChunkToObject(chunk, true, true);
						break;
					case ChunkDataOperationType.Remove:
						this.RemoveChunkFromObject(item.Page.ChunkID);
						break;
					case ChunkDataOperationType.Replace:
						// With add false, Replace on an object that has no chunk with this ID
						// changes nothing.
						this.WriteChunkToObject(chunk, false, true);
						break;
				}
			}

			// The chunk helpers already did nothing when the object is null, so only the transform
			// and save are skipped here.
			if (this.myObject == null)
			{
				return;
			}

			//apply axis transform to be sure that mesh really lies on the position of the bounding box
			myObject.ApplyTransformToGeometry();
		
			// Save
			myPreview.SaveObject(this.myObject, this.objectPath);
		}
		#endregion

		#region Events
		#region cboChunkType_SelectedIndexChanged
		private void cboChunkType_SelectedIndexChanged(Object sender, EventArgs e)
		{
			this.chunkEditPanel.Controls.Clear();
			this.chunkEditPanel.Controls.Add(this.CurrentDataPage);
			if (this.CurrentDataComboBoxItem.Existing)
			{
				this.lblStatus.Text = ResourceHelper.GetString("strChunkExisting");
			}
			else
			{
				this.lblStatus.Text = ResourceHelper.GetString("strChunkNotExisting");
			}
			// Suppresses cboOperation_SelectedIndexChanged so that showing the item's stored
			// operation is not written back as a user choice.
			this.updatingDialogData = true;
			this.cboOperation.SelectedIndex = (int)this.CurrentDataComboBoxItem.Operation;
			this.updatingDialogData = false;
		}
		#endregion

		#region cboOperation_SelectedIndexChanged
		/// <summary>
		/// Stores the user's choice on the selected item; nothing touches the object until OK.
		/// </summary>
		private void cboOperation_SelectedIndexChanged(Object sender, EventArgs e)
		{
			if (this.updatingDialogData)
				return;
			ChunkDataComboBoxItem item = this.CurrentDataComboBoxItem;
			if (item != null)
			{
				item.Operation = (ChunkDataOperationType)this.cboOperation.SelectedIndex;
			}
		}
		#endregion

		#region btnRotateLeft_Click
		private void btnRotateLeft_Click(Object sender, EventArgs e)
		{
			if (this.myObject != null)
			{
				// A quarter turn about Z; left is positive, right negative, and Refresh redraws
				// the preview.
				this.myObject.TransformControl.RotateZ(Math.PI / 2);
				myPreview.Refresh();
			}
		}
		#endregion

		#region btnRotateRight_Click
		private void btnRotateRight_Click(Object sender, EventArgs e)
		{
			if (this.myObject != null)
			{
				this.myObject.TransformControl.RotateZ(-Math.PI / 2);
				myPreview.Refresh();
			}
		}
		#endregion

		#region btnShowAll_Click
		private void btnShowAll_Click(Object sender, EventArgs e)
		{
			myPreview.ShowAll();
		}
		#endregion
		#endregion

		#region Methods
		#region FindChunk
		private FileChunk FindChunk(FourCC chunkFourCC)
		{
			if (this.myObject == null)
			{
				return null;
			}

			foreach (FileChunk chunk in this.myObject.NonVisualChunks)
			{
				if (chunk.ChunkID == chunkFourCC)
				{
					return chunk;
				}
			}
			return null;
		}
		#endregion

		#region RemoveChunkFromObject
		/// <summary>
		/// Removes only the first chunk with that ID and stops enumerating at once. Returns true
		/// even when none matched, and returns false on a null object, list or ID, or on a logged
		/// exception.
		/// </summary>
		private bool RemoveChunkFromObject(FourCC chunkFourCC)
		{
			if (this.myObject == null ||
				this.myObject.NonVisualChunks == null ||
				chunkFourCC == null)
			{
				return false;
			}

			try
			{
				foreach (FileChunk chunk in this.myObject.NonVisualChunks)
				{
					if (chunk.ChunkID == chunkFourCC)
					{
						this.myObject.NonVisualChunks.Remove(chunk);
						break;
					}
				}
				return true;
			}
			catch (Exception e)
			{
				Logging.Log(this, "RemoveChunkFromObject", e.ToString(), LoggingType.Error);
			}
			return false;
		}
		#endregion

		#region WriteChunkToObject
		/// <summary>
		/// With replace set, this copies the new ChunkData into the first chunk with the same ID,
		/// keeping that chunk object. With add set, the new chunk is appended only if no chunk was
		/// replaced. Thus Add appends even when the ID exists, AddReplace appends only when it
		/// doesn't, and Replace never appends.
		/// </summary>
		private bool WriteChunkToObject(FileChunk chunk, bool add, bool replace)
		{
			if (this.myObject == null ||
				this.myObject.NonVisualChunks == null ||
				chunk == null)
			{
				return false;
			}

			try
			{
				bool replaced = false;
				if (replace)
				{
					foreach (FileChunk c in this.myObject.NonVisualChunks)
					{
						if (c.ChunkID == chunk.ChunkID)
						{
							c.ChunkData = chunk.ChunkData;
							replaced = true;
							break;
						}
					}
				}
				if (add)
				{
					if (((replace && !replaced) || (!replace)))
					{
						this.myObject.NonVisualChunks.Add(chunk);
					}
				}
				return true;
			}
			catch (Exception e)
			{
				Logging.Log(this, "WriteChunkToObject", e.ToString(), LoggingType.Error);
			}
			return false;
		}
		#endregion

		#region CheckNonVisualChunks
		/// <summary>
		/// Asks once per duplicated ID, e.g. IDs A, B, A, A give count 3 for A; on Yes, the second
		/// and third A are queued for removal.
		/// </summary>
		private void CheckNonVisualChunks()
		{
			if (this.myObject == null ||
				this.myObject.NonVisualChunks == null)
			{
				return;
			}
			try
			{
				BaseList<FourCC> foundChunkIds = new BaseList<FourCC>(this.myObject.NonVisualChunks.Count);
				FileChunkList chunksToRemove = new FileChunkList();
				foreach (FileChunk chunkToCheck in this.myObject.NonVisualChunks)
				{
					if (!foundChunkIds.Contains(chunkToCheck.ChunkID))
					{
						int foundCount = 0;
						foreach (FileChunk chunk in this.myObject.NonVisualChunks)
						{
							if (chunkToCheck.ChunkID == chunk.ChunkID)
							{
								foundCount++;
							}
						}
						if (foundCount > 1)
						{
							// Recorded whether the user answers Yes or No, so later copies of the
							// same ID are not counted or asked about again.
							foundChunkIds.Add(chunkToCheck.ChunkID);
							String message = String.Format(ResourceHelper.GetString(
								"msgDuplicateChunks"), foundCount, chunkToCheck.ChunkID);
							if (MessageBox.Show(message, this.Text,
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question,
								MessageBoxDefaultButton.Button1) == DialogResult.Yes)
							{
								// Remove all but the first
								foundCount = 0;
								foreach (FileChunk chunk in this.myObject.NonVisualChunks)
								{
									if (chunkToCheck.ChunkID == chunk.ChunkID)
									{
										foundCount++;
										if (foundCount > 1)
										{
											chunksToRemove.Add(chunk);
										}
									}
								}
							}
						}
					}
				}
				// Removal waits until the enumeration of NonVisualChunks has finished.
				foreach (FileChunk chunk in chunksToRemove)
				{
					this.myObject.NonVisualChunks.Remove(chunk);
				}
			}
			catch (Exception e)
			{
				Logging.Log(this, "CheckNonVisualChunks", e.ToString(), LoggingType.Error);
			}
		}
		#endregion

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ChunkEditDialog));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.previewPanel = new Panel();
			this.myPreview = new BrivelinPreview();
			this.grpObject = new UltraGroupBox();
			this.numDepth = new NumericEditor();
			this.numHeight = new NumericEditor();
			this.numWidth = new NumericEditor();
			this.lblPathValue = new PathLabel();
			this.lblPath = new Label();
			this.lblDepth = new Label();
			this.lblHeight = new Label();
			this.lblWidth = new Label();
			this.btnRotateLeft = new UltraButton();
			this.btnRotateRight = new UltraButton();
			this.btnShowAll = new UltraButton();
			this.chunkEditPanel = new Panel();
			this.lblChunkType = new Label();
			this.cboChunkType = new ComboBox();
			this.cboOperation = new ComboBox();
			this.lblOperation = new Label();
			this.lblStatusTitle = new Label();
			this.lblStatus = new Label();
			this.grpDivider = new GroupBox();
			this.toolTip = new ToolTip(this.components);
			this.previewPanel.SuspendLayout();
			((ISupportInitialize)this.grpObject).BeginInit();
			this.grpObject.SuspendLayout();
			((ISupportInitialize)this.numDepth).BeginInit();
			((ISupportInitialize)this.numHeight).BeginInit();
			((ISupportInitialize)this.numWidth).BeginInit();
			this.SuspendLayout();
			// 
			// previewPanel
			// 
			resources.ApplyResources(this.previewPanel, "previewPanel");
			this.previewPanel.BorderStyle = BorderStyle.Fixed3D;
			this.previewPanel.Controls.Add(this.myPreview);
			this.previewPanel.Name = "previewPanel";
			// 
			// myPreview
			// 
			this.myPreview.AllowBrivelinTransfer = false;
			this.myPreview.AllowDrop = true;
			this.myPreview.BackgroundBottomColor = Color.FromArgb(0, 127, 255, 127);
			this.myPreview.BackgroundColor = Color.FromArgb(236, 233, 216);
			this.myPreview.BackgroundHighColor = Color.FromArgb(0, 127, 127, 255);
			this.myPreview.BackgroundLowColor = Color.FromArgb(0, 0, 102, 0);
			this.myPreview.BackgroundMode = BackgroundMode.SingleColor;
			this.myPreview.BackgroundTopColor = Color.FromArgb(0, 0, 0, 102);
			this.myPreview.BackpicURL = "";
			this.myPreview.CurrentObject = null;
			this.myPreview.DisplayMode = DisplayMode.Textured;
			resources.ApplyResources(this.myPreview, "previewControl");
			this.myPreview.DrawSnapGhost = true;
			this.myPreview.FixedLineColor = Color.Black;
			this.myPreview.FixedLines = false;
			this.myPreview.InternalLightsOn = true;
			this.myPreview.MaterialBasePath = "";
			this.myPreview.MeasurementFactor = 1d;
			this.myPreview.MeasurementLabel = "m";
			this.myPreview.MeasurementsVisible = true;
			this.myPreview.MenuEnabled = true;
			this.myPreview.Name = "previewControl";
			this.myPreview.ObjectBasePath = "";
			this.myPreview.ObjectsLightsOn = false;
			this.myPreview.ObjectURL = "";
			this.myPreview.Ortho = false;
			this.myPreview.PhiPsiLocked = false;
			this.myPreview.PickRadius = 7.5;
			this.myPreview.RayAntialias = AntialiasMode.Normal;
			this.myPreview.ShowFaceNormals = false;
			this.myPreview.ShowVertexNormals = false;
			this.myPreview.SnapEditing = false;
			this.myPreview.SnapEnabled = true;
			this.myPreview.SnapPointColor = Color.FromArgb(0, 127, 0, 0);
			this.myPreview.SnapPointHighlightColor = Color.FromArgb(0, 255, 255, 0);
			this.myPreview.SnapPointRadius = 16;
			this.myPreview.SnapPointsVisible = false;
			this.myPreview.SnapPointTransparency = 0.25;
			this.myPreview.SnapRadius = 0.3;
			this.myPreview.SnapsOn = SnapFlags.All;
			this.myPreview.TextureBasePath = "";
			this.myPreview.UIEnabled = true;
			this.myPreview.Zoom = 100d;
			// 
			// grpObject
			// 
			resources.ApplyResources(this.grpObject, "grpObject");
			this.grpObject.BackColorInternal = Color.Transparent;
			this.grpObject.Controls.Add(this.numDepth);
			this.grpObject.Controls.Add(this.numHeight);
			this.grpObject.Controls.Add(this.numWidth);
			this.grpObject.Controls.Add(this.lblPathValue);
			this.grpObject.Controls.Add(this.lblPath);
			this.grpObject.Controls.Add(this.lblDepth);
			this.grpObject.Controls.Add(this.lblHeight);
			this.grpObject.Controls.Add(this.lblWidth);
			this.grpObject.Controls.Add(this.btnRotateLeft);
			this.grpObject.Controls.Add(this.btnRotateRight);
			this.grpObject.Controls.Add(this.btnShowAll);
			this.grpObject.Name = "grpObject";
			// 
			// numDepth
			// 
			this.numDepth.BackColor = Color.Transparent;
			this.numDepth.Editable = false;
			this.numDepth.LabelWidth = 24;
			resources.ApplyResources(this.numDepth, "numDepth");
			this.numDepth.Name = "numDepth";
			this.numDepth.Value = 1d;
			this.numDepth.ValueType = NumericValueType.Length;
			// 
			// numHeight
			// 
			this.numHeight.BackColor = Color.Transparent;
			this.numHeight.Editable = false;
			this.numHeight.LabelWidth = 24;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.Name = "numHeight";
			this.numHeight.Value = 1d;
			this.numHeight.ValueType = NumericValueType.Length;
			// 
			// numWidth
			// 
			this.numWidth.BackColor = Color.Transparent;
			this.numWidth.Editable = false;
			this.numWidth.LabelWidth = 24;
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.Name = "numWidth";
			this.numWidth.Value = 1d;
			this.numWidth.ValueType = NumericValueType.Length;
			// 
			// lblPathValue
			// 
			this.lblPathValue.BackColor = Color.Transparent;
			this.lblPathValue.ForeColor = SystemColors.ControlText;
			resources.ApplyResources(this.lblPathValue, "lblPathValue");
			this.lblPathValue.Name = "lblPathValue";
			// 
			// lblPath
			// 
			this.lblPath.BackColor = Color.Transparent;
			resources.ApplyResources(this.lblPath, "lblPath");
			this.lblPath.Name = "lblPath";
			// 
			// lblDepth
			// 
			this.lblDepth.BackColor = Color.Transparent;
			resources.ApplyResources(this.lblDepth, "lblDepth");
			this.lblDepth.Name = "lblDepth";
			// 
			// lblHeight
			// 
			this.lblHeight.BackColor = Color.Transparent;
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// lblWidth
			// 
			this.lblWidth.BackColor = Color.Transparent;
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// 
			// btnRotateLeft
			// 
			appearance1.Image = resources.GetObject("appearance1.Image");
			this.btnRotateLeft.Appearance = appearance1;
			resources.ApplyResources(this.btnRotateLeft, "btnRotateLeft");
			this.btnRotateLeft.ImageSize = new Size(32, 32);
			this.btnRotateLeft.Name = "btnRotateLeft";
			this.toolTip.SetToolTip(this.btnRotateLeft, resources.GetString("btnRotateLeft.ToolTip"));
			this.btnRotateLeft.Click += new EventHandler(this.btnRotateLeft_Click);
			// 
			// btnRotateRight
			// 
			appearance2.Image = resources.GetObject("appearance2.Image");
			this.btnRotateRight.Appearance = appearance2;
			resources.ApplyResources(this.btnRotateRight, "btnRotateRight");
			this.btnRotateRight.ImageSize = new Size(32, 32);
			this.btnRotateRight.Name = "btnRotateRight";
			this.toolTip.SetToolTip(this.btnRotateRight, resources.GetString("btnRotateRight.ToolTip"));
			this.btnRotateRight.Click += new EventHandler(this.btnRotateRight_Click);
			// 
			// btnShowAll
			// 
			resources.ApplyResources(this.btnShowAll, "btnShowAll");
			this.btnShowAll.Name = "btnShowAll";
			this.btnShowAll.Click += new EventHandler(this.btnShowAll_Click);
			// 
			// chunkEditPanel
			// 
			resources.ApplyResources(this.chunkEditPanel, "chunkEditPanel");
			this.chunkEditPanel.Name = "chunkEditPanel";
			// 
			// lblChunkType
			// 
			resources.ApplyResources(this.lblChunkType, "lblChunkType");
			this.lblChunkType.Name = "lblChunkType";
			// 
			// cboChunkType
			// 
			resources.ApplyResources(this.cboChunkType, "cboChunkType");
			this.cboChunkType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboChunkType.Name = "cboChunkType";
			this.cboChunkType.SelectedIndexChanged += new EventHandler(this.cboChunkType_SelectedIndexChanged);
			// 
			// cboOperation
			// 
			resources.ApplyResources(this.cboOperation, "cboOperation");
			this.cboOperation.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboOperation.Name = "cboOperation";
			this.cboOperation.SelectedIndexChanged += new EventHandler(this.cboOperation_SelectedIndexChanged);
			// 
			// lblOperation
			// 
			resources.ApplyResources(this.lblOperation, "lblOperation");
			this.lblOperation.Name = "lblOperation";
			// 
			// lblStatusTitle
			// 
			resources.ApplyResources(this.lblStatusTitle, "lblStatusTitle");
			this.lblStatusTitle.Name = "lblStatusTitle";
			// 
			// lblStatus
			// 
			resources.ApplyResources(this.lblStatus, "lblStatus");
			this.lblStatus.Name = "lblStatus";
			// 
			// grpDivider
			// 
			resources.ApplyResources(this.grpDivider, "grpDivider");
			this.grpDivider.Name = "grpDivider";
			this.grpDivider.TabStop = false;
			// 
			// ChunkEditDialog
			// 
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
			this.Controls.Add(this.previewPanel);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.Name = "ChunkEditDialog";
			this.Controls.SetChildIndex(this.previewPanel, 0);
			this.Controls.SetChildIndex(this.grpObject, 0);
			this.Controls.SetChildIndex(this.chunkEditPanel, 0);
			this.Controls.SetChildIndex(this.lblChunkType, 0);
			this.Controls.SetChildIndex(this.cboChunkType, 0);
			this.Controls.SetChildIndex(this.cboOperation, 0);
			this.Controls.SetChildIndex(this.lblOperation, 0);
			this.Controls.SetChildIndex(this.lblStatusTitle, 0);
			this.Controls.SetChildIndex(this.lblStatus, 0);
			this.Controls.SetChildIndex(this.grpDivider, 0);
			this.previewPanel.ResumeLayout(false);
			((ISupportInitialize)this.grpObject).EndInit();
			this.grpObject.ResumeLayout(false);
			this.grpObject.PerformLayout();
			((ISupportInitialize)this.numDepth).EndInit();
			((ISupportInitialize)this.numHeight).EndInit();
			((ISupportInitialize)this.numWidth).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#endregion
		#region Properties
		/// <summary>
		/// Exposed so that pages, which receive this dialog as the PDF page does, can reach the
		/// preview, path and loaded node.
		/// </summary>
		public BrivelinPreview PreviewControl
		{
			get
			{
				return this.myPreview;
			}
		}

		public string ObjectFile
		{
			get
			{
				return this.objectPath;
			}
		}

		public ISceneNode ObjectNode
		{
			get
			{
				return this.myObject;
			}
		}

		/// <summary>
		/// Null when nothing is selected, which happens before OnInitDialog selects index 0.
		/// </summary>
		private ChunkDataComboBoxItem CurrentDataComboBoxItem
		{
			get
			{
				int selectedIndex = this.cboChunkType.SelectedIndex;
				if (selectedIndex < 0 ||
					selectedIndex >= this.cboChunkType.Items.Count)
				{
					return null;
				}
				return (ChunkDataComboBoxItem)this.cboChunkType.Items[selectedIndex];
			}
		}

		private ChunkDataPage CurrentDataPage
		{
			get
			{
				ChunkDataComboBoxItem item = this.CurrentDataComboBoxItem;
				if (item != null)
				{
					return item.Page;
				}
				return null;
			}
		}
		#endregion
	}
}
