/*
 * A dialog page that edits a PageSetupSettings object held in Data: paper size, orientation and
 * four margins. InitializeComponent builds the controls and sends every value change to
 * controls_ValueChanged. OnInitDialogPage fills the paper list from the settings and sets the
 * margin units. UpdateDialogData then copies values between the settings and the controls in
 * either direction. The paper list must be filled before the settings are shown, because setting a
 * SelectedIndex other than -1 on an empty ComboBox throws.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Printing
{
	/// <summary>
	/// 適用現在的用印設定。
	/// </summary>
	public class PageSetupSettingsPage : CyUserDialogPage
	{
		#region Methods (5) 

		// Protected Methods (3) 

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// The base class releases its own resources on both paths. The components container is
			// disposed only when disposing is true.
			base.Dispose(disposing);
		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			PageSetupSettings psettings = Data as PageSetupSettings;
			if (psettings != null)
			{
				// Combo items follow the PaperSizes order because PaperSizeIndex is used directly
				// as SelectedIndex. Without settings the list stays empty.
				foreach (System.Drawing.Printing.PaperSize ps in psettings.PaperSizes)
					cboPaperSize.Items.Add(PageSetupSettings.PaperSizeName(ps));
			}
			// All four margin editors show their values in centimetres.
			numMarginLeft.SetPreferredUnitDescription(UDR.Cm);
			numMarginRight.SetPreferredUnitDescription(UDR.Cm);
			numMarginTop.SetPreferredUnitDescription(UDR.Cm);
			numMarginBottom.SetPreferredUnitDescription(UDR.Cm);
			// The base call runs only after the paper list and units are ready, so whatever it
			// triggers sees a filled combo.
			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Setting control values below raises controls_ValueChanged. This flag makes any
			// nested call return None instead of running the update again.
			if (updatingDialogData)
				return UpdateDialogDataResult.None;

			PageSetupSettings psettings = Data as PageSetupSettings;
			// Returning here leaves updatingDialogData untouched, because the flag is set only
			// below.
			if (psettings == null)
				return UpdateDialogDataResult.InvalidData;

			updatingDialogData = true;
			try
			{
				// False copies the settings into the controls, and true copies the controls back
				// into the settings.
				if (!updateDialogData)
				{
					// 從 Data 中更新畫面
					cboPaperSize.SelectedIndex = psettings.PaperSizeIndex;
					// Index 0 is portrait and 1 is landscape, matching the order of the two
					// resource items added to cboOrientation.
					cboOrientation.SelectedIndex = psettings.Landscape ? 1 : 0;
					// controls_ValueChanged does not check updatingDialogData, so loading the form
					// still calls OnDialogPageChanged for each control whose value changes.
					numMarginLeft.Value = psettings.MarginLeft;
					numMarginRight.Value = psettings.MarginRight;
					numMarginTop.Value = psettings.MarginTop;
					numMarginBottom.Value = psettings.MarginBottom;
					return UpdateDialogDataResult.SucceedUpdateForm;
				}
				else
				{
					// 從元件中更新資料
					psettings.PaperSizeIndex = cboPaperSize.SelectedIndex;
					// Any index other than 0, including -1 for no selection, is saved as
					// landscape.
					psettings.Landscape = (cboOrientation.SelectedIndex != 0);
					psettings.MarginLeft = numMarginLeft.Value;
					psettings.MarginRight = numMarginRight.Value;
					psettings.MarginTop = numMarginTop.Value;
					psettings.MarginBottom = numMarginBottom.Value;
					// The result tells the caller which direction ran. None comes only from a
					// nested call and InvalidData only from missing settings.
					return UpdateDialogDataResult.SucceedUpdateDialogData;
				}
			}
			finally
			{
				// The flag is cleared in finally, so a throwing setter does not leave later
				// updates blocked.
				updatingDialogData = false;
			}
		}

		// Private Methods (2) 

		private void controls_ValueChanged(object sender, EventArgs e)
		{
			// Every paper, orientation and margin control is wired to this handler, so any edit
			// reports the page as changed.
			OnDialogPageChanged(sender, e);
		}

		/// <summary>
		/// Layout is suspended and BeginInit is called on the margin editors so property changes
		/// are applied together. ApplyResources supplies the localized text and placement. Six
		/// controls are wired to controls_ValueChanged: both combos and the four margin editors.
		/// Each margin editor starts at 0 as a Length value.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PageSetupSettingsPage));
			grpPaper = new GroupBox();
			grpMargins = new GroupBox();
			lblMarginLeft = new Label();
			numMarginLeft = new CyGUI.Controls.NumericEditor();
			lblPaperSize = new Label();
			cboPaperSize = new ComboBox();
			lblMarginRight = new Label();
			numMarginRight = new CyGUI.Controls.NumericEditor();
			lblMarginBottom = new Label();
			numMarginBottom = new CyGUI.Controls.NumericEditor();
			lblMarginTop = new Label();
			numMarginTop = new CyGUI.Controls.NumericEditor();
			lblOrientation = new Label();
			cboOrientation = new ComboBox();
			grpPaper.SuspendLayout();
			grpMargins.SuspendLayout();
			((ISupportInitialize)numMarginLeft).BeginInit();
			((ISupportInitialize)numMarginRight).BeginInit();
			((ISupportInitialize)numMarginBottom).BeginInit();
			((ISupportInitialize)numMarginTop).BeginInit();
			((ISupportInitialize)this).BeginInit();
			SuspendLayout();
			// 
			// grpPaper
			// 
			grpPaper.Controls.Add(cboOrientation);
			grpPaper.Controls.Add(lblOrientation);
			grpPaper.Controls.Add(cboPaperSize);
			grpPaper.Controls.Add(lblPaperSize);
			resources.ApplyResources(grpPaper, "grpPaper");
			grpPaper.Name = "grpPaper";
			grpPaper.TabStop = false;
			// 
			// grpMargins
			// 
			grpMargins.Controls.Add(lblMarginBottom);
			grpMargins.Controls.Add(numMarginBottom);
			grpMargins.Controls.Add(lblMarginTop);
			grpMargins.Controls.Add(numMarginTop);
			grpMargins.Controls.Add(lblMarginRight);
			grpMargins.Controls.Add(numMarginRight);
			grpMargins.Controls.Add(lblMarginLeft);
			grpMargins.Controls.Add(numMarginLeft);
			resources.ApplyResources(grpMargins, "grpMargins");
			grpMargins.Name = "grpMargins";
			grpMargins.TabStop = false;
			// 
			// lblMarginLeft
			// 
			resources.ApplyResources(lblMarginLeft, "lblMarginLeft");
			lblMarginLeft.Name = "lblMarginLeft";
			// 
			// numMarginLeft
			// 
			numMarginLeft.BackColor = Color.Transparent;
			resources.ApplyResources(numMarginLeft, "numMarginLeft");
			numMarginLeft.Name = "numMarginLeft";
			numMarginLeft.Value = 0d;
			numMarginLeft.ValueType = CyGUI.Controls.NumericValueType.Length;
			numMarginLeft.ValueChanged += new EventHandler(controls_ValueChanged);
			// 
			// lblPaperSize
			// 
			resources.ApplyResources(lblPaperSize, "lblPaperSize");
			lblPaperSize.Name = "lblPaperSize";
			// 
			// cboPaperSize
			// 
			cboPaperSize.DropDownStyle = ComboBoxStyle.DropDownList;
			cboPaperSize.FormattingEnabled = true;
			resources.ApplyResources(cboPaperSize, "cboPaperSize");
			cboPaperSize.Name = "cboPaperSize";
			cboPaperSize.SelectedIndexChanged += new EventHandler(controls_ValueChanged);
			// 
			// lblMarginRight
			// 
			resources.ApplyResources(lblMarginRight, "lblMarginRight");
			lblMarginRight.Name = "lblMarginRight";
			// 
			// numMarginRight
			// 
			numMarginRight.BackColor = Color.Transparent;
			resources.ApplyResources(numMarginRight, "numMarginRight");
			numMarginRight.Name = "numMarginRight";
			numMarginRight.Value = 0d;
			numMarginRight.ValueType = CyGUI.Controls.NumericValueType.Length;
			numMarginRight.ValueChanged += new EventHandler(controls_ValueChanged);
			// 
			// lblMarginBottom
			// 
			resources.ApplyResources(lblMarginBottom, "lblMarginBottom");
			lblMarginBottom.Name = "lblMarginBottom";
			// 
			// numMarginBottom
			// 
			numMarginBottom.BackColor = Color.Transparent;
			resources.ApplyResources(numMarginBottom, "numMarginBottom");
			numMarginBottom.Name = "numMarginBottom";
			numMarginBottom.Value = 0d;
			numMarginBottom.ValueType = CyGUI.Controls.NumericValueType.Length;
			numMarginBottom.ValueChanged += new EventHandler(controls_ValueChanged);
			// 
			// lblMarginTop
			// 
			resources.ApplyResources(lblMarginTop, "lblMarginTop");
			lblMarginTop.Name = "lblMarginTop";
			// 
			// numMarginTop
			// 
			numMarginTop.BackColor = Color.Transparent;
			resources.ApplyResources(numMarginTop, "numMarginTop");
			numMarginTop.Name = "numMarginTop";
			numMarginTop.Value = 0d;
			numMarginTop.ValueType = CyGUI.Controls.NumericValueType.Length;
			numMarginTop.ValueChanged += new EventHandler(controls_ValueChanged);
			// 
			// lblOrientation
			// 
			resources.ApplyResources(lblOrientation, "lblOrientation");
			lblOrientation.Name = "lblOrientation";
			// 
			// cboOrientation
			// 
			cboOrientation.DropDownStyle = ComboBoxStyle.DropDownList;
			cboOrientation.FormattingEnabled = true;
			cboOrientation.Items.AddRange(new object[] {
				resources.GetString("cboOrientation.Items"),
				resources.GetString("cboOrientation.Items1")});
			resources.ApplyResources(cboOrientation, "cboOrientation");
			cboOrientation.Name = "cboOrientation";
			cboOrientation.SelectedIndexChanged += new EventHandler(controls_ValueChanged);
			// 
			// PageSetupSettingsPage
			// 
			Controls.Add(grpMargins);
			Controls.Add(grpPaper);
			Name = "PageSetupSettingsPage";
			resources.ApplyResources(this, "$this");
			grpPaper.ResumeLayout(false);
			grpPaper.PerformLayout();
			grpMargins.ResumeLayout(false);
			grpMargins.PerformLayout();
			((ISupportInitialize)numMarginLeft).EndInit();
			((ISupportInitialize)numMarginRight).EndInit();
			((ISupportInitialize)numMarginBottom).EndInit();
			((ISupportInitialize)numMarginTop).EndInit();
			((ISupportInitialize)this).EndInit();
			ResumeLayout(false);
		}

		#endregion Methods 

		#region Fields (15) 

		private IContainer components;
		private GroupBox grpPaper;
		private GroupBox grpMargins;
		private CyGUI.Controls.NumericEditor numMarginLeft;
		private Label lblMarginLeft;
		private ComboBox cboPaperSize;
		private Label lblPaperSize;
		private Label lblOrientation;
		private Label lblMarginBottom;
		private CyGUI.Controls.NumericEditor numMarginBottom;
		private Label lblMarginTop;
		private CyGUI.Controls.NumericEditor numMarginTop;
		private ComboBox cboOrientation;
		private Label lblMarginRight;
		private CyGUI.Controls.NumericEditor numMarginRight;

		#endregion Fields 

		#region Constructors (1) 

		/// <summary>
		/// 建構PageSetupSettingsPage的實體。
		/// </summary>
		public PageSetupSettingsPage()
		{
			// Only the fixed controls are built here. Paper items depend on Data and are added
			// later in OnInitDialogPage.
			InitializeComponent();
		}

		#endregion Constructors 

		#region Constants (4) 

		const float SmallSize = 0.125f;
		const float NormalSize = 0.25f;
		const float BigSize = 0.5f;
		const float ScaleRatio = 1f;

		#endregion Constants 
	} // End of Class PageSetupSettingsPage
}
