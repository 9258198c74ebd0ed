/*
 * Edits a hole's size, parapet height and contour shape on a dialog page, keeping two pairs of
 * editors in step: the contour editors hold the stored width and height, while the dimension
 * editors show those values minus the rabbets of the opening properties found in the page data's
 * dialog data objects. UpdateDialogData copies between the hole properties and the editors in
 * either direction, guarded by the shared updatingDialogData flag so programmatic changes do not
 * re-enter it. Width and height edits are routed to OnWidthHeightChanged, which recomputes the
 * partner editor. Between init and finish the page also listens to a sibling opening page's change
 * event, so rabbet edits there refresh the dimensions too.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Infragistics.Win.Misc;


namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public class HolePropertiesPage : CyUserDialogPage
	{
		private UltraGroupBox grpDimensions;
		private Label lblWidth;
		/// <summary>
		/// Dimension editor showing the contour width minus the left and right rabbet when the
		/// opening has rabbets; UpdateDialogData never writes it to the hole data.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor edtWidth;
		private Brivelin.CyGUI.Controls.NumericEditor edtHeight;
		private Label lblHeight;
		private Brivelin.CyGUI.Controls.NumericEditor edtParapetHeight;
		private Label lblParapetHeight;
		private UltraGroupBox grpContour;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet optContourType;
		/// <summary>
		/// Contour height and width editors hold the values written to the hole data; the designer
		/// sets their minimum to 0.01.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor numElementHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numElementWidth;
		private Label lblElementHeight;
		private Label lblElementWidth;
	 
		public HolePropertiesPage()
		{
			//  This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Width and height edits from both groups go to one handler, which tells them apart by
			// sender.
			edtHeight.ValueChanged += new EventHandler(OnWidthHeightChanged);
			edtWidth.ValueChanged += new EventHandler(OnWidthHeightChanged);
			// Parapet height changes nothing else on the page, so it is reported as a non-visual
			// change.
			edtParapetHeight.ValueChanged += new EventHandler(OnNonVisualParamChanged);
			numElementWidth.ValueChanged += new EventHandler(OnWidthHeightChanged);
			numElementHeight.ValueChanged += new EventHandler(OnWidthHeightChanged);
  
			// Every numeric editor also reports ValueChanging to the dialog page through
			// OnDialogPageChanging.
			edtWidth.ValueChanging += new EventHandler(OnDialogPageChanging);
			edtHeight.ValueChanging += new EventHandler(OnDialogPageChanging);
			edtParapetHeight.ValueChanging += new EventHandler(OnDialogPageChanging);
			numElementWidth.ValueChanging += new EventHandler(OnDialogPageChanging);
			numElementHeight.ValueChanging += new EventHandler(OnDialogPageChanging);
			optContourType.ValueChanged += new EventHandler(OnVisualParamChanged);
		}
 
		protected override void OnInitDialogPage(Object sender, CyInitDialogEventArgs e)
		{
			// Rabbet changes on the opening page reach OnWidthHeightChanged with an unknown
			// sender, which rebuilds both width and height; OnFinishedDialogPage removes this
			// subscription.
			OpeningPropertiesPage opPropsPage = GetOpeningPropertiesPage() as OpeningPropertiesPage;
			if (opPropsPage != null)
			opPropsPage.OpeningPropertiesChanged +=new EventHandler(OnWidthHeightChanged);
			base.OnInitDialogPage(sender, e);
		}

		protected override UpdateDialogDataResult UpdateDialogData(Boolean updateDialogData)
		{
			// While the flag is set, a load or store is already running or an editor is being set
			// from code, so this call reports NoUpdate instead of reading half-updated editors.
			if (updatingDialogData)
				return UpdateDialogDataResult.NoUpdate;
			BaseHoleProperties holeProps = this.Data as BaseHoleProperties;
			if ( holeProps == null)
				return UpdateDialogDataResult.NothingToUpdate;  // no error
			updatingDialogData = true;
			UpdateDialogDataResult result;
			// True stores editor values into the hole data; false loads the hole data into the
			// editors.
			if ( updateDialogData )
			{
				holeProps.Width = numElementWidth.Value;
				holeProps.Height = numElementHeight.Value;
				holeProps.ParapetHeight = edtParapetHeight.Value;
				// The option set's checked index is cast straight to ContourType; its three items
				// carry data values 0, 1 and 2.
				holeProps.ContourShape = (BaseHoleProperties.ContourType) optContourType.CheckedIndex;
				result = UpdateDialogDataResult.DataUpdateNeeded;
			}
			else
			{
				numElementWidth.Value = holeProps.Width;
				numElementHeight.Value = holeProps.Height;
				edtParapetHeight.Value = holeProps.ParapetHeight;
				// Dimension editors are not stored, so after loading they are rebuilt from the
				// contour values and the current rabbets; for example, width 1.2 with rabbets of
				// 0.05 left and 0.05 right shows 1.1.
				BaseOpeningProperties opProps = GetOpeningProperties();
				if (opProps != null)
				{
					UpdateWidthFromHole(opProps);
					UpdateHeightFromHole(opProps);
				}
				optContourType.CheckedIndex = (Int32)holeProps.ContourShape;
				result = UpdateDialogDataResult.VisualUpdateNeeded;
			}
			// Runs in both directions so the parapet editor's enabled state follows the hole type.
			UpdateDialogDataFromParent(holeProps);
			updatingDialogData = false;
			return result;
		}

		protected override void OnFinishedDialogPage(Object sender, CyFinishDialogEventArgs e)
		{
			base.OnFinishedDialogPage (sender, e);
			OpeningPropertiesPage opPropsPage = GetOpeningPropertiesPage() as OpeningPropertiesPage;
			if (opPropsPage != null)
				opPropsPage.OpeningPropertiesChanged -= new EventHandler(OnWidthHeightChanged);
		}

		/// <summary>
		/// A dimension edit adds the rabbets to get the contour value (width 1.0 with rabbets 0.05
		/// and 0.05 gives 1.1); a contour edit subtracts them. With no opening data nothing is
		/// recomputed, but the visual change is still reported.
		/// </summary>
		public void OnWidthHeightChanged(Object sender, EventArgs e)
		{
			BaseOpeningProperties opProps = GetOpeningProperties();
			if ( opProps != null)
			{
				if (Object.ReferenceEquals(sender, edtWidth))
				{   // sender is edtWidth
					// The flag is saved and restored rather than cleared, so a change made inside
					// UpdateDialogData leaves it still set on return.
					bool updatingDialogDataOld = updatingDialogData;
					updatingDialogData = true;
					if (opProps.RabbetType != RabbetType.None)
						numElementWidth.Value = edtWidth.Value + opProps.RabbetLeft + opProps.RabbetRight;
					else
						numElementWidth.Value = edtWidth.Value;

					updatingDialogData = updatingDialogDataOld;
				}
				else if (Object.ReferenceEquals(sender, edtHeight))
				{   //sender is edtHeight
					bool updatingDialogDataOld = updatingDialogData;
					updatingDialogData = true;
					if (opProps.RabbetType != RabbetType.None)
						numElementHeight.Value = edtHeight.Value + opProps.RabbetTop + opProps.RabbetBottom;
					else
						numElementHeight.Value = edtHeight.Value;
					updatingDialogData = updatingDialogDataOld;
				}
				else if (Object.ReferenceEquals(sender, numElementWidth))
				{   //sender is numElementWidth
					UpdateWidthFromHole(opProps);

				}
				else if (Object.ReferenceEquals(sender, numElementHeight))
				{   //sender is numElementHeight
					UpdateHeightFromHole(opProps);
				}
				else
				{   // sender not determinable -> update all
					// Any other sender, such as the opening page's change event, rebuilds both
					// dimension editors from the contour values.
					UpdateWidthFromHole(opProps);
					UpdateHeightFromHole(opProps);
				}
			}			
			OnVisualMediumSubParamChanged(this, e);
		}

		private void UpdateDialogDataFromParent(BaseHoleProperties holeProps)
		{
			if (holeProps == null)
				return;

			// Parapet height applies only to window holes; the editor is disabled for every other
			// type.
			edtParapetHeight.Enabled = (holeProps.HoleType == HoleType.Window);

		}

		/// <summary>
		/// Returns the first other page in the container whose data object is opening properties,
		/// or null when there is none.
		/// </summary>
		private CyDialogPage GetOpeningPropertiesPage()
		{
			foreach (CyPageNode pageNode in this.PageNode.DialogPageContainer.PageNodes)
			{
				if (pageNode.DialogPage != this)
				{
					if (pageNode.DataObject as BaseOpeningProperties != null)
						return pageNode.DialogPage;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null when no opening data is attached; callers check for it before passing it
		/// on.
		/// </summary>
		private BaseOpeningProperties GetOpeningProperties()
		{
			BaseOpeningProperties opProps = null;
			// Takes the first entry of the page data's dialog data objects that is opening
			// properties.
			foreach (CyDialogData dlgData in this.Data.DialogDataObjects)
			{
				opProps = dlgData as BaseOpeningProperties;
				if (opProps != null)
					break;
			}
			return opProps;
		}

		/// <summary>
		/// Sets the dimension width to the contour width minus the left and right rabbet, or to the
		/// contour width itself when RabbetType is None. The flag is set around the assignment and
		/// then restored.
		/// </summary>
		private void UpdateWidthFromHole(BaseOpeningProperties opProps)
		{
			bool updatingDialogDataOld = updatingDialogData;
			updatingDialogData = true;
			if (opProps.RabbetType != RabbetType.None)
			{
				edtWidth.Value = numElementWidth.Value - opProps.RabbetLeft - opProps.RabbetRight;
			}
			else
			{
				edtWidth.Value = numElementWidth.Value;
			}
			updatingDialogData = updatingDialogDataOld;
		}

		private void UpdateHeightFromHole(BaseOpeningProperties opProps)
		{
			bool updatingDialogDataOld = updatingDialogData;
			updatingDialogData = true;
			if (opProps.RabbetType != RabbetType.None)
			{
				edtHeight.Value = numElementHeight.Value - opProps.RabbetTop - opProps.RabbetBottom;    
			}
			else
			{
				edtHeight.Value = numElementHeight.Value;   
			}
			updatingDialogData = updatingDialogDataOld;
		}

		#region Visual studio generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HolePropertiesPage));
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			this.grpDimensions = new Infragistics.Win.Misc.UltraGroupBox();
			this.edtParapetHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.edtWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblParapetHeight = new System.Windows.Forms.Label();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblWidth = new System.Windows.Forms.Label();
			this.grpContour = new Infragistics.Win.Misc.UltraGroupBox();
			this.numElementHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numElementWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblElementHeight = new System.Windows.Forms.Label();
			this.lblElementWidth = new System.Windows.Forms.Label();
			this.optContourType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).BeginInit();
			this.grpDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpContour)).BeginInit();
			this.grpContour.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.optContourType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			//
			// grpDimensions
			//
			this.grpDimensions.Controls.Add(this.edtParapetHeight);
			this.grpDimensions.Controls.Add(this.edtHeight);
			this.grpDimensions.Controls.Add(this.edtWidth);
			this.grpDimensions.Controls.Add(this.lblParapetHeight);
			this.grpDimensions.Controls.Add(this.lblHeight);
			this.grpDimensions.Controls.Add(this.lblWidth);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			//
			// edtParapetHeight
			//
			this.edtParapetHeight.BackColor = System.Drawing.Color.Transparent;
			this.edtParapetHeight.LabelWidth = 24;
			resources.ApplyResources(this.edtParapetHeight, "edtParapetHeight");
			this.edtParapetHeight.Name = "edtParapetHeight";
			this.edtParapetHeight.Value = 1;
			this.edtParapetHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.eDistance;
			//
			// edtHeight
			//
			this.edtHeight.BackColor = System.Drawing.Color.Transparent;
			this.edtHeight.LabelWidth = 24;
			resources.ApplyResources(this.edtHeight, "edtHeight");
			this.edtHeight.Name = "edtHeight";
			this.edtHeight.Value = 1;
			this.edtHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.eDistance;
			//
			// edtWidth
			//
			this.edtWidth.BackColor = System.Drawing.Color.Transparent;
			this.edtWidth.LabelWidth = 24;
			resources.ApplyResources(this.edtWidth, "edtWidth");
			this.edtWidth.Name = "edtWidth";
			this.edtWidth.Value = 1;
			this.edtWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.eDistance;
			//
			// lblParapetHeight
			//
			resources.ApplyResources(this.lblParapetHeight, "lblParapetHeight");
			this.lblParapetHeight.Name = "lblParapetHeight";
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
			// grpContour
			//
			this.grpContour.Controls.Add(this.numElementHeight);
			this.grpContour.Controls.Add(this.numElementWidth);
			this.grpContour.Controls.Add(this.lblElementHeight);
			this.grpContour.Controls.Add(this.lblElementWidth);
			this.grpContour.Controls.Add(this.optContourType);
			resources.ApplyResources(this.grpContour, "grpContour");
			this.grpContour.Name = "grpContour";
			//
			// numElementHeight
			//
			this.numElementHeight.BackColor = System.Drawing.Color.Transparent;
			this.numElementHeight.LabelWidth = 24;
			resources.ApplyResources(this.numElementHeight, "numElementHeight");
			this.numElementHeight.MinValue = 0.01;
			this.numElementHeight.Name = "numElementHeight";
			this.numElementHeight.Value = 1;
			this.numElementHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.eDistance;
			//
			// numElementWidth
			//
			this.numElementWidth.BackColor = System.Drawing.Color.Transparent;
			this.numElementWidth.LabelWidth = 24;
			resources.ApplyResources(this.numElementWidth, "numElementWidth");
			this.numElementWidth.MinValue = 0.01;
			this.numElementWidth.Name = "numElementWidth";
			this.numElementWidth.Value = 1;
			this.numElementWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.eDistance;
			//
			// lblElementHeight
			//
			resources.ApplyResources(this.lblElementHeight, "lblElementHeight");
			this.lblElementHeight.Name = "lblElementHeight";
			//
			// lblElementWidth
			//
			resources.ApplyResources(this.lblElementWidth, "lblElementWidth");
			this.lblElementWidth.Name = "lblElementWidth";
			//
			// optContourType
			//
			this.optContourType.BackColor = System.Drawing.Color.Transparent;
			this.optContourType.BackColorInternal = System.Drawing.Color.Transparent;
			this.optContourType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			valueListItem4.DataValue = 0;
			resources.ApplyResources(valueListItem4, "valueListItem4");
			valueListItem5.DataValue = 1;
			resources.ApplyResources(valueListItem5, "valueListItem5");
			valueListItem6.DataValue = 2;
			resources.ApplyResources(valueListItem6, "valueListItem6");
			this.optContourType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
			valueListItem4,
			valueListItem5,
			valueListItem6});
			this.optContourType.ItemSpacingVertical = 2;
			resources.ApplyResources(this.optContourType, "optContourType");
			this.optContourType.Name = "optContourType";
			this.optContourType.TextIndentation = 2;
			//
			// HolePropertiesPage
			//
			this.Controls.Add(this.grpContour);
			this.Controls.Add(this.grpDimensions);
			this.Name = "HolePropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.grpDimensions)).EndInit();
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtParapetHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpContour)).EndInit();
			this.grpContour.ResumeLayout(false);
			this.grpContour.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.optContourType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numElementHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numElementWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
