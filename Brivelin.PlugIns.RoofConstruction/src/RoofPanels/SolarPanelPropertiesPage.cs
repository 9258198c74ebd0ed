/*
 * Edits a solar panel's width, height, depth, catalog object file, position type, depth offset and
 * peak power. UpdateDialogData moves these values one way or the other. When its argument is true
 * it copies them from the controls into the Data object, and otherwise back into the controls. It
 * then refreshes which controls are enabled, the product and company details and the PDF button.
 * Picking a catalog file loads its scene node and can take the node's size into the editors. It
 * also reads panel type, peak power and position type from the panel contour stored in the node
 * before signalling that the page changed.
 */
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Public;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	public class SolarPanelPropertiesPage : CyUserDialogPage
	{
		private GroupBox grpDimensions;
		private Label lblWidth;
		private NumericEditor edtWidth;
		private NumericEditor edtHeight;
		private Label lblHeight;
		private NumericEditor edtDepth;
		private GroupBox grpElement;
		private Label lblFile;
		private CatalogFileSelector catalogFileSelector;
		private GroupBox grpPosition;
		private ComboBox cboPositionType;
		private Label lblPositionType;
		private Label lblDepth;
		private Label lblDepthOffset;
		private Label lblPeakPower;
		private NumericEditor numPeakPower;

		private Label lblProductValue;
		private Label lblProduct;
		private Label lblCompanyValue;
		private Label lblCompany;
		private CyLinkLabel lnkCompanyLink;
		private CyLinkLabel lnkProductLink;
		private Label lblCompanyLink;
		private Label lblProductLink;
		private PdfChunkButton btnPDF;
		private NumericEditor edtDepthOffset;

		/// <summary>
		/// Конструктор
		/// </summary>
		public SolarPanelPropertiesPage()
		{
			InitializeComponent();

			// The width editor is the control that receives focus first when the page opens.
			initiallyFocusedControl = edtWidth;

			// Limits the file selector to the roof panel file category.
			catalogFileSelector.FileTypeCategory = IOManager.IOCategories[AECCategoryType.RoofPanel];
			// Width, height, depth and peak power edits are reported as visual changes, and the
			// value while typing is also reported through OnDialogPageChanging.
			edtWidth.ValueChanged += OnVisualSubParamChanged;
			edtWidth.ValueChanging += OnDialogPageChanging;
			edtHeight.ValueChanged += OnVisualSubParamChanged;
			edtHeight.ValueChanging += OnDialogPageChanging;
			edtDepth.ValueChanged += OnVisualSubParamChanged;
			edtDepth.ValueChanging += OnDialogPageChanging;
			catalogFileSelector.FileChanged += catalogFileSelector_FileChanged;
			// Position type and depth offset edits are reported as non-visual changes.
			cboPositionType.SelectedIndexChanged += OnNonVisualParamChanged;
			edtDepthOffset.ValueChanged += OnNonVisualParamChanged;
			edtDepthOffset.ValueChanging += OnDialogPageChanging;
			numPeakPower.ValueChanged += OnVisualSubParamChanged;
			numPeakPower.ValueChanging += OnDialogPageChanging;
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Returns at once while an update is in progress. The flag is set below and cleared
			// just before returning.
			if (updatingDialogData)
			{
				return UpdateDialogDataResult.OtherUpdatingThreadExists;
			}

			var element = Data as BaseSolarPanelProperties;
			if (element == null)
			{
				return UpdateDialogDataResult.ParameterIsNull;
			}

			updatingDialogData = true;

			UpdateDialogDataResult updateResult;

			int positionType = cboPositionType.SelectedIndex;
			// With nothing selected the index is -1, so it is forced to 0 to keep the enum cast
			// below in range.
			if (positionType < 0)
			{
				cboPositionType.SelectedIndex = 0;
				positionType = 0;
			}

			if (updateDialogData)
			{
				element.Width = edtWidth.Value;
				element.Height = edtHeight.Value;
				element.Depth = edtDepth.Value;
				element.ObjectFile = catalogFileSelector.File;
				// The combo index is cast straight to the enum, so the item order in the combo
				// must match the enum order.
				element.PositionType = (BaseRoofPanelProperties.RoofPanelPositionType) positionType;
				element.DepthOffset = edtDepthOffset.Value;

				element.PeakPower = numPeakPower.Value;

				updateResult = UpdateDialogDataResult.DataUpdated;
			}
			else
			{
				edtWidth.Value = element.Width;
				edtHeight.Value = element.Height;
				edtDepth.Value = element.Depth;
				catalogFileSelector.File = element.ObjectFile;
				cboPositionType.SelectedIndex = (int) element.PositionType;
				edtDepthOffset.Value = element.DepthOffset;

				numPeakPower.Value = element.PeakPower;

				updateResult = UpdateDialogDataResult.DialogDataUpdated;
			}

			// Peak power can be edited only for Generator panels. This runs in both directions, so
			// it follows a PanelType set by a file change.
			lblPeakPower.Enabled = (element.PanelType == BaseRoofPanelProperties.RoofPanelType.Generator);
			numPeakPower.Enabled = (element.PanelType == BaseRoofPanelProperties.RoofPanelType.Generator);

			lblDepthOffset.Enabled = !element.IsExternalOffset;
			edtDepthOffset.Enabled = !element.IsExternalOffset;

			// Without file info, the labels and links are set to empty strings so details from an
			// earlier file do not remain.
			if (element.FileInfo != null)
			{
				lblProductValue.Text = element.FileInfo.Product;
				lnkProductLink.SetValues(element.FileInfo.ProductLink, element.FileInfo.ProductLinkText);
				lblCompanyValue.Text = element.FileInfo.Company;
				lnkCompanyLink.SetValues(element.FileInfo.CompanyLink, element.FileInfo.CompanyLinkText);
			}
			else
			{
				lblProductValue.Text = "";
				lnkProductLink.SetValues("", "");
				lblCompanyValue.Text = "";
				lnkCompanyLink.SetValues("", "");
			}

			// The PDF chunk is reassigned only when it is a different object reference.
			if (!ReferenceEquals(element.PdfChunk, btnPDF.PdfChunk))
			{
				btnPDF.PdfChunk = element.PdfChunk;
			}

			updatingDialogData = false;

			return updateResult;
		}

		private void catalogFileSelector_FileChanged(object sender, FileChangedEventArgs e)
		{
			// If the node cannot be loaded, only the page-changed signal below is raised.
			ISceneNode sceneNode = SceneManager.LoadSceneNode(e.FileName);

			if (e.UseObjectSize && sceneNode != null)
			{
				Vector3 extends = sceneNode.GetWorldExtends();
				if (extends != null)
				{
					// The x, y and z extents become width, height and depth.
					edtWidth.Value = Util.Round(extends.x, 4);
					edtHeight.Value = Util.Round(extends.y, 4);
					edtDepth.Value = Util.Round(extends.z, 4);
				}
			}

			if (sceneNode != null)
			{
				BaseRoofPanelContour contour = BaseRoofPanel.ReadRoofPanelChunkFromSceneNode(sceneNode);
				if (contour != null)
				{
					var rProps = Data as BaseSolarPanelProperties;
					if (rProps != null)
					{
						// PanelType is written into Data at once, so the next UpdateDialogData
						// enables or disables peak power for the new file.
						rProps.PanelType = contour.PanelType;
					}
					numPeakPower.Value = contour.PeakPower;
					cboPositionType.SelectedIndex = (int) contour.PositionType;
				}

				var props = Data as BaseSolarPanelProperties;
				if (props != null)
				{
					// Refreshes the file info that UpdateDialogData shows in the product and
					// company labels.
					props.UpdateObjectFileInfoFromSceneNode(sceneNode);
				}
			}

			OnDialogPageChanged(this, null);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SolarPanelPropertiesPage));
			grpDimensions = new System.Windows.Forms.GroupBox();
			lblDepth = new System.Windows.Forms.Label();
			edtDepth = new NumericEditor();
			edtHeight = new NumericEditor();
			edtWidth = new NumericEditor();
			lblHeight = new System.Windows.Forms.Label();
			lblWidth = new System.Windows.Forms.Label();
			grpElement = new System.Windows.Forms.GroupBox();
			lblPeakPower = new System.Windows.Forms.Label();
			numPeakPower = new NumericEditor();
			catalogFileSelector = new CatalogFileSelector();
			lblFile = new System.Windows.Forms.Label();
			btnPDF = new PdfChunkButton();
			lnkCompanyLink = new CyLinkLabel();
			lnkProductLink = new CyLinkLabel();
			lblCompanyLink = new System.Windows.Forms.Label();
			lblProductLink = new System.Windows.Forms.Label();
			lblCompanyValue = new System.Windows.Forms.Label();
			lblCompany = new System.Windows.Forms.Label();
			lblProductValue = new System.Windows.Forms.Label();
			lblProduct = new System.Windows.Forms.Label();
			grpPosition = new System.Windows.Forms.GroupBox();
			lblDepthOffset = new System.Windows.Forms.Label();
			edtDepthOffset = new NumericEditor();
			lblPositionType = new System.Windows.Forms.Label();
			cboPositionType = new System.Windows.Forms.ComboBox();
			grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtDepth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
			grpElement.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).BeginInit();
			grpPosition.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtDepthOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.lblDepth);
			this.grpDimensions.Controls.Add(this.edtDepth);
			this.grpDimensions.Controls.Add(this.edtHeight);
			this.grpDimensions.Controls.Add(this.edtWidth);
			this.grpDimensions.Controls.Add(this.lblHeight);
			this.grpDimensions.Controls.Add(this.lblWidth);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.TabStop = false;
			// 
			// lblDepth
			// 
			resources.ApplyResources(this.lblDepth, "lblDepth");
			this.lblDepth.Name = "lblDepth";
			// 
			// edtDepth
			// 
			this.edtDepth.BackColor = System.Drawing.Color.Transparent;
			this.edtDepth.LabelWidth = 24;
			resources.ApplyResources(this.edtDepth, "edtDepth");
			this.edtDepth.Name = "edtDepth";
			this.edtDepth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Size;
			// 
			// edtHeight
			// 
			this.edtHeight.BackColor = System.Drawing.Color.Transparent;
			this.edtHeight.LabelWidth = 24;
			resources.ApplyResources(this.edtHeight, "edtHeight");
			this.edtHeight.Name = "edtHeight";
			this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Size;
			// 
			// edtWidth
			// 
			this.edtWidth.BackColor = System.Drawing.Color.Transparent;
			this.edtWidth.LabelWidth = 24;
			resources.ApplyResources(this.edtWidth, "edtWidth");
			this.edtWidth.Name = "edtWidth";
			this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Size;
			// 
			// lblHeight
			// 
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// lblWidth
			// 
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// 
			// grpElement
			// 
			this.grpElement.Controls.Add(this.lblPeakPower);
			this.grpElement.Controls.Add(this.numPeakPower);
			this.grpElement.Controls.Add(this.catalogFileSelector);
			this.grpElement.Controls.Add(this.lblFile);
			this.grpElement.Controls.Add(this.btnPDF);
			this.grpElement.Controls.Add(this.lnkCompanyLink);
			this.grpElement.Controls.Add(this.lnkProductLink);
			this.grpElement.Controls.Add(this.lblCompanyLink);
			this.grpElement.Controls.Add(this.lblProductLink);
			this.grpElement.Controls.Add(this.lblCompanyValue);
			this.grpElement.Controls.Add(this.lblCompany);
			this.grpElement.Controls.Add(this.lblProductValue);
			this.grpElement.Controls.Add(this.lblProduct);
			resources.ApplyResources(this.grpElement, "grpElement");
			this.grpElement.Name = "grpElement";
			this.grpElement.TabStop = false;
			// 
			// lblPeakPower
			// 
			resources.ApplyResources(this.lblPeakPower, "lblPeakPower");
			this.lblPeakPower.Name = "lblPeakPower";
			// 
			// numPeakPower
			// 
			this.numPeakPower.BackColor = System.Drawing.Color.Transparent;
			this.numPeakPower.LabelWidth = 24;
			resources.ApplyResources(this.numPeakPower, "numPeakPower");
			this.numPeakPower.MaxValue = 10000D;
			this.numPeakPower.Name = "numPeakPower";
			this.numPeakPower.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Decimal;
			// 
			// catalogFileSelector
			// 
			this.catalogFileSelector.Category = Brivelin.CyGUI.Controls.CatalogCategoryType.RoofPanel;
			resources.ApplyResources(this.catalogFileSelector, "catalogFileSelector");
			this.catalogFileSelector.Name = "catalogFileSelector";
			this.catalogFileSelector.SplitButton = false;
			// 
			// lblFile
			// 
			resources.ApplyResources(this.lblFile, "lblFile");
			this.lblFile.Name = "lblFile";
			// 
			// btnPDF
			// 
			resources.ApplyResources(this.btnPDF, "btnPDF");
			this.btnPDF.Name = "btnPDF";
			// 
			// lnkCompanyLink
			// 
			resources.ApplyResources(this.lnkCompanyLink, "lnkCompanyLink");
			this.lnkCompanyLink.Name = "lnkCompanyLink";
			// 
			// lnkProductLink
			// 
			resources.ApplyResources(this.lnkProductLink, "lnkProductLink");
			this.lnkProductLink.Name = "lnkProductLink";
			// 
			// lblCompanyLink
			// 
			resources.ApplyResources(this.lblCompanyLink, "lblCompanyLink");
			this.lblCompanyLink.BackColor = System.Drawing.Color.Transparent;
			this.lblCompanyLink.Name = "lblCompanyLink";
			// 
			// lblProductLink
			// 
			resources.ApplyResources(this.lblProductLink, "lblProductLink");
			this.lblProductLink.BackColor = System.Drawing.Color.Transparent;
			this.lblProductLink.Name = "lblProductLink";
			// 
			// lblCompanyValue
			// 
			resources.ApplyResources(this.lblCompanyValue, "lblCompanyValue");
			this.lblCompanyValue.BackColor = System.Drawing.Color.Transparent;
			this.lblCompanyValue.Name = "lblCompanyValue";
			// 
			// lblCompany
			// 
			resources.ApplyResources(this.lblCompany, "lblCompany");
			this.lblCompany.BackColor = System.Drawing.Color.Transparent;
			this.lblCompany.Name = "lblCompany";
			// 
			// lblProductValue
			// 
			resources.ApplyResources(this.lblProductValue, "lblProductValue");
			this.lblProductValue.BackColor = System.Drawing.Color.Transparent;
			this.lblProductValue.Name = "lblProductValue";
			// 
			// lblProduct
			// 
			resources.ApplyResources(this.lblProduct, "lblProduct");
			this.lblProduct.BackColor = System.Drawing.Color.Transparent;
			this.lblProduct.Name = "lblProduct";
			// 
			// grpPosition
			// 
			this.grpPosition.Controls.Add(this.lblDepthOffset);
			this.grpPosition.Controls.Add(this.edtDepthOffset);
			this.grpPosition.Controls.Add(this.lblPositionType);
			this.grpPosition.Controls.Add(this.cboPositionType);
			resources.ApplyResources(this.grpPosition, "grpPosition");
			this.grpPosition.Name = "grpPosition";
			this.grpPosition.TabStop = false;
			// 
			// lblDepthOffset
			// 
			resources.ApplyResources(this.lblDepthOffset, "lblDepthOffset");
			this.lblDepthOffset.Name = "lblDepthOffset";
			// 
			// edtDepthOffset
			// 
			this.edtDepthOffset.BackColor = System.Drawing.Color.Transparent;
			this.edtDepthOffset.LabelWidth = 24;
			resources.ApplyResources(this.edtDepthOffset, "edtDepthOffset");
			this.edtDepthOffset.Name = "edtDepthOffset";
			this.edtDepthOffset.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Size;
			// 
			// lblPositionType
			// 
			resources.ApplyResources(this.lblPositionType, "lblPositionType");
			this.lblPositionType.Name = "lblPositionType";
			// 
			// cboPositionType
			// 
			this.cboPositionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboPositionType, "cboPositionType");
			this.cboPositionType.Items.AddRange(new object[] {
            resources.GetString("cboPositionType.Items"),
            resources.GetString("cboPositionType.Items1")});
			this.cboPositionType.Name = "cboPositionType";
			// 
			// SolarPanelPropertiesPage
			// 
			this.Controls.Add(this.grpPosition);
			this.Controls.Add(this.grpElement);
			this.Controls.Add(this.grpDimensions);
			this.Name = "SolarPanelPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtDepth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
			grpElement.ResumeLayout(false);
			grpElement.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numPeakPower)).EndInit();
			grpPosition.ResumeLayout(false);
			grpPosition.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtDepthOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
