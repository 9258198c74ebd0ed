/*
 * Edits a raster's field counts and per-field sizes on the horizontal and vertical axes.
 * UpdateDialogData(false) fills the controls from the RasterProperties held in Data, and
 * UpdateDialogData(true) writes the sizes shown back into the fields picked in the combo boxes.
 * The count editors apply their changes at once through SetRasterFieldCounts. The combo boxes only
 * switch which field's size is shown. The updatingDialogData flag is shared by all of these, so
 * control changes made by code do not come back in as edits.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

#endregion

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	public partial class RasterPropertiesPage: CyUserDialogPage
	{
		#region Constructors & Destructors

		/// <summary>
		/// Passes false, so the controls are built in the constructor rather than in
		/// PostInitialize.
		/// </summary>
		public RasterPropertiesPage(): this(false)
		{
		}

		/// <summary>
		/// With preInitialize, only the page size and caption are read from resources and control
		/// creation is deferred to PostInitialize. Otherwise the controls are built at once.
		/// </summary>
		public RasterPropertiesPage(bool preInitialize)
		{
			if(preInitialize)
			{
				this.preInitialized = true;

				// The "$this" keys are the same resource entries that InitializeComponent applies
				// to the page itself.
				System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(RasterPropertiesPage));
				this.preInitSize = (Size)resourceManager.GetObject("$this.Size");
				this.preInitText = resourceManager.GetString("$this.Text");
			}
			else
				this.InitializePreInitializableControls();
		}

		/// <summary>
		/// The designer container is released only on an explicit dispose (disposing is true),
		/// following the standard dispose pattern.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Class Methods

		public override void PostInitialize()
		{
			base.PostInitialize();
			// Builds the controls deferred by the pre-initializing constructor.
			InitializePreInitializableControls();
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Re-entrancy guard: setting control values below raises ValueChanged and
			// SelectedIndexChanged, which must not write back or resize the raster mid-refresh.
			if(this.updatingDialogData)
				return UpdateDialogDataResult.NoUpdate;

			// If Data is missing or is not RasterProperties, the result is Failed and no controls
			// change.
			var rasterProperties = this.Data as RasterProperties;
			if(rasterProperties == null)
				return UpdateDialogDataResult.Failed;

			// The flag is set before the try block, so the finally clears it even when a field
			// lookup throws.
			this.updatingDialogData = true;
			try
			{
				if(updateDialogData)
				{
					// Writes the edited size into the field currently picked in each combo box, so
					// a combo box with no selection (index -1) would throw here.
					rasterProperties.Raster.FieldsX[cboFieldHori.SelectedIndex] = numFieldHori.Value;
					rasterProperties.Raster.FieldsY[cboFieldVert.SelectedIndex] = numFieldVert.Value;

					// A write returns Success, while a refresh returns Updated.
					return UpdateDialogDataResult.Success;
				}
				else
				{
					// Count editors are filled while the guard is set, so SetRasterFieldCount is
					// not triggered by this refresh.
					numFieldCountHori.Value = rasterProperties.Raster.FieldsX.Count;
					numFieldCountVert.Value = rasterProperties.Raster.FieldsY.Count;

					// The format receives the zero-based index and its one-based number, so the
					// first field gets 0 and 1.
					string dimensionFormat = ResourceHelper.GetString("strAxisFormat");

					// The previous selection is kept across the rebuild so the user stays on the
					// same field. If the count has shrunk below it, the selection falls back to
					// the first field.
					int selectedIndex = this.cboFieldHori.SelectedIndex;
					this.cboFieldHori.Items.Clear();
					for(int i = 0; i < rasterProperties.Raster.FieldsX.Count; ++i)
						this.cboFieldHori.Items.Add(String.Format(dimensionFormat, i, i + 1));

					// For example, if field 3 was selected and the count is now 2, the items are 0
					// and 1, and index 0 is selected.
					if(selectedIndex >= 0 && selectedIndex < this.cboFieldHori.Items.Count)
						this.cboFieldHori.SelectedIndex = selectedIndex;
					else
						this.cboFieldHori.SelectedIndex = 0;

					// Assumes at least one field; the count editors have a minimum of 1, which
					// keeps index 0 valid.
					numFieldHori.Value = rasterProperties.Raster.FieldsX[this.cboFieldHori.SelectedIndex];

					selectedIndex = this.cboFieldVert.SelectedIndex;
					this.cboFieldVert.Items.Clear();
					for(int i = 0; i < rasterProperties.Raster.FieldsY.Count; ++i)
						this.cboFieldVert.Items.Add(String.Format(dimensionFormat, i, i + 1));

					if(selectedIndex >= 0 && selectedIndex < this.cboFieldVert.Items.Count)
						this.cboFieldVert.SelectedIndex = selectedIndex;
					else
						this.cboFieldVert.SelectedIndex = 0;

					// The lookup uses the index just set, so it always matches the shown item.
					numFieldVert.Value = rasterProperties.Raster.FieldsY[cboFieldVert.SelectedIndex];

					return UpdateDialogDataResult.Updated;
				}
			}
			finally
			{
				this.updatingDialogData = false;
			}
		}

		/// <summary>
		/// This returns during a refresh, so filling the count editors from the raster does not
		/// resize it again.
		/// </summary>
		private void numFieldCountHori_ValueChanged(object sender, EventArgs e)
		{
			if(this.updatingDialogData)
				return;

			var rasterProperties = this.Data as RasterProperties;
			if(rasterProperties == null)
				return;

			// Both axes are always passed, so changing one count re-applies the current value of
			// the other.
			rasterProperties.SetRasterFieldCounts((int)numFieldCountHori.Value, (int)numFieldCountVert.Value);
		}

		private void numFieldCountVert_ValueChanged(object sender, EventArgs e)
		{
			if(this.updatingDialogData)
				return;

			var rasterProperties = this.Data as RasterProperties;
			if(rasterProperties == null)
				return;

			// The count applies to the raster straight away, without waiting for
			// UpdateDialogData(true).
			rasterProperties.SetRasterFieldCounts((int)numFieldCountHori.Value, (int)numFieldCountVert.Value);
		}

		/// <summary>
		/// Any selection change raised while UpdateDialogData rebuilds the list is ignored here.
		/// Indexing with SelectedIndex then happens only for user picks.
		/// </summary>
		private void cboFieldHori_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(this.updatingDialogData)
				return;

			var rasterProperties = this.Data as RasterProperties;
			if(rasterProperties == null)
				return;

			// Guard set so showing the selected field's size does not count as an edit.
			this.updatingDialogData = true;
			try
			{
				// Only the editor shows the new field. The value entered is stored on the next
				// UpdateDialogData(true).
				numFieldHori.Value = rasterProperties.Raster.FieldsX[this.cboFieldHori.SelectedIndex];
			}
			finally
			{
				this.updatingDialogData = false;
			}
		}

		private void cboFieldVert_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(this.updatingDialogData)
				return;

			var rasterProperties = this.Data as RasterProperties;
			if(rasterProperties == null)
				return;

			this.updatingDialogData = true;
			try
			{
				// This mirrors the horizontal handler and reads from FieldsY.
				numFieldVert.Value = rasterProperties.Raster.FieldsY[this.cboFieldVert.SelectedIndex];
			}
			finally
			{
				this.updatingDialogData = false;
			}
		}

		#endregion

		#region Component Designer Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RasterPropertiesPage));
			this.grpFieldCount = new System.Windows.Forms.GroupBox();
			this.lblFieldCountVert = new System.Windows.Forms.Label();
			this.numFieldCountVert = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numFieldCountHori = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblFieldCountHori = new System.Windows.Forms.Label();
			this.grgFieldSize = new System.Windows.Forms.GroupBox();
			this.numFieldVert = new Brivelin.CyGUI.Controls.NumericEditor();
			this.cboFieldVert = new System.Windows.Forms.ComboBox();
			this.lblFieldVert = new System.Windows.Forms.Label();
			this.numFieldHori = new Brivelin.CyGUI.Controls.NumericEditor();
			this.cboFieldHori = new System.Windows.Forms.ComboBox();
			this.lblFieldHori = new System.Windows.Forms.Label();
			this.grpFieldCount.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFieldCountVert)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numFieldCountHori)).BeginInit();
			this.grgFieldSize.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFieldVert)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numFieldHori)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpFieldCount
			// 
			this.grpFieldCount.Controls.Add(this.lblFieldCountVert);
			this.grpFieldCount.Controls.Add(this.numFieldCountVert);
			this.grpFieldCount.Controls.Add(this.numFieldCountHori);
			this.grpFieldCount.Controls.Add(this.lblFieldCountHori);
			resources.ApplyResources(this.grpFieldCount, "grpFieldCount");
			this.grpFieldCount.Name = "grpFieldCount";
			this.grpFieldCount.TabStop = false;
			// 
			// lblFieldCountVert
			// 
			resources.ApplyResources(this.lblFieldCountVert, "lblFieldCountVert");
			this.lblFieldCountVert.Name = "lblFieldCountVert";
			// 
			// numFieldCountVert
			// 
			this.numFieldCountVert.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numFieldCountVert, "numFieldCountVert");
			this.numFieldCountVert.MinValue = 1D;
			this.numFieldCountVert.Name = "numFieldCountVert";
			this.numFieldCountVert.Value = 1D;
			this.numFieldCountVert.ValueChanged += new System.EventHandler(this.numFieldCountVert_ValueChanged);
			// 
			// numFieldCountHori
			// 
			this.numFieldCountHori.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numFieldCountHori, "numFieldCountHori");
			this.numFieldCountHori.MinValue = 1D;
			this.numFieldCountHori.Name = "numFieldCountHori";
			this.numFieldCountHori.Value = 1D;
			this.numFieldCountHori.ValueChanged += new System.EventHandler(this.numFieldCountHori_ValueChanged);
			// 
			// lblFieldCountHori
			// 
			resources.ApplyResources(this.lblFieldCountHori, "lblFieldCountHori");
			this.lblFieldCountHori.Name = "lblFieldCountHori";
			// 
			// grgFieldSize
			// 
			this.grgFieldSize.Controls.Add(this.numFieldVert);
			this.grgFieldSize.Controls.Add(this.cboFieldVert);
			this.grgFieldSize.Controls.Add(this.lblFieldVert);
			this.grgFieldSize.Controls.Add(this.numFieldHori);
			this.grgFieldSize.Controls.Add(this.cboFieldHori);
			this.grgFieldSize.Controls.Add(this.lblFieldHori);
			resources.ApplyResources(this.grgFieldSize, "grgFieldSize");
			this.grgFieldSize.Name = "grgFieldSize";
			this.grgFieldSize.TabStop = false;
			// 
			// numFieldVert
			// 
			this.numFieldVert.BackColor = System.Drawing.Color.Transparent;
			this.numFieldVert.LabelWidth = 24;
			resources.ApplyResources(this.numFieldVert, "numFieldVert");
			this.numFieldVert.MinValue = 0.01D;
			this.numFieldVert.Name = "numFieldVert";
			this.numFieldVert.Value = 1D;
			this.numFieldVert.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Decimal;
			// 
			// cboFieldVert
			// 
			this.cboFieldVert.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFieldVert.FormattingEnabled = true;
			resources.ApplyResources(this.cboFieldVert, "cboFieldVert");
			this.cboFieldVert.Name = "cboFieldVert";
			this.cboFieldVert.SelectedIndexChanged += new System.EventHandler(this.cboFieldVert_SelectedIndexChanged);
			// 
			// lblFieldVert
			// 
			resources.ApplyResources(this.lblFieldVert, "lblFieldVert");
			this.lblFieldVert.Name = "lblFieldVert";
			// 
			// numFieldHori
			// 
			this.numFieldHori.BackColor = System.Drawing.Color.Transparent;
			this.numFieldHori.LabelWidth = 24;
			resources.ApplyResources(this.numFieldHori, "numFieldHori");
			this.numFieldHori.MinValue = 0.01D;
			this.numFieldHori.Name = "numFieldHori";
			this.numFieldHori.Value = 1D;
			this.numFieldHori.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Decimal;
			// 
			// cboFieldHori
			// 
			this.cboFieldHori.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFieldHori.FormattingEnabled = true;
			resources.ApplyResources(this.cboFieldHori, "cboFieldHori");
			this.cboFieldHori.Name = "cboFieldHori";
			this.cboFieldHori.SelectedIndexChanged += new System.EventHandler(this.cboFieldHori_SelectedIndexChanged);
			// 
			// lblFieldHori
			// 
			resources.ApplyResources(this.lblFieldHori, "lblFieldHori");
			this.lblFieldHori.Name = "lblFieldHori";
			// 
			// RasterPropertiesPage
			// 
			this.Controls.Add(this.grgFieldSize);
			this.Controls.Add(this.grpFieldCount);
			this.Name = "RasterPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpFieldCount.ResumeLayout(false);
			this.grpFieldCount.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFieldCountVert)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numFieldCountHori)).EndInit();
			this.grgFieldSize.ResumeLayout(false);
			this.grgFieldSize.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numFieldVert)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numFieldHori)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.GroupBox grpFieldCount;
		/// <summary>
		/// This is set up with MinValue 1, which keeps at least one field per axis for the index-0
		/// fallback.
		/// </summary>
		private NumericEditor numFieldCountHori;
		private System.Windows.Forms.Label lblFieldCountHori;
		private NumericEditor numFieldCountVert;
		private System.Windows.Forms.Label lblFieldCountVert;
		private System.Windows.Forms.GroupBox grgFieldSize;
		/// <summary>
		/// The size editors use decimal values with MinValue 0.01.
		/// </summary>
		private NumericEditor numFieldVert;
		private System.Windows.Forms.ComboBox cboFieldVert;
		private System.Windows.Forms.Label lblFieldVert;
		private NumericEditor numFieldHori;
		private System.Windows.Forms.ComboBox cboFieldHori;
		private System.Windows.Forms.Label lblFieldHori;
		private System.ComponentModel.IContainer components = null;

		#endregion
	}
}
