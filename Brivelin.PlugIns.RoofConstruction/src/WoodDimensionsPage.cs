/*
 * A dialog page that shows and edits the timber sizes for a roof style, using the
 * RoofStyleBaseProperties object held in Data. UpdateDialogData moves values in both directions.
 * When filling, it reads the default crease, the default section and the style-wide sizes into
 * paired width and height editors. When writing, it stores the editor values back and copies them
 * into every roof section and crease. The updatingDialogData flag is shared by UpdateDialogData
 * and the rafter handlers, so values set on the controls by code are not taken as user edits.
 * Construction either builds the controls at once, or stores the size and text and leaves the
 * controls to PostInitialize.
 */
namespace Brivelin.PlugIns.RoofConstruction
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using Brivelin.PrilaZo;
	using Brivelin.CyGUI.Controls;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyAEC.Elements.Roof;
	using Brivelin.CyMath;
	using FenviVan.MelvaTix;

    using Infragistics.Win.Misc;

	/// <summary>
	/// Page of the dialog concerning wood dimensions in the roof definition.</summary>
	public partial class WoodDimensionsPage : CyUserDialogPage
	{
		/// <summary>
		/// Default constructor.</summary>
		public WoodDimensionsPage() : this(false)
		{
		}

		/// <summary>
		/// Constructor with criterion if a pre-initialization should be executed.</summary>
		/// <param name="preInitialize">
		/// If True the dialog is initialized for faster display.</param>
		public WoodDimensionsPage(bool preInitialize)
		{
			if (preInitialize) // don't update componennt values
			{
				// The control fields stay null on this path until PostInitialize calls
				// InitializePage, so UpdateDialogData must not run with data before then.
				this.preInitialized = true;
				System.Resources.ResourceManager resources =
					new System.Resources.ResourceManager(typeof(WoodDimensionsPage));
				// store size and text for later execution of PostInitialize()
				this.preInitSize = (System.Drawing.Size)(resources.GetObject("$this.Size"));
				this.preInitText = resources.GetString("$this.Text");
			}
			else
			{
				// Builds the controls at once, so the page can be filled right away.
				this.InitializePage();
			}
		}

		/// <summary> 
		/// Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (_components != null)) 
			{
				_components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code specific to BriveLin

		/// <summary>
		/// Reacts to a rafter height edit only when it comes from the user, not from a fill in
		/// progress. If the value really differs from the default crease, it asks listeners through
		/// AECEvents whether the change may go ahead.
		/// </summary>
		private void OnRafterHeightChanged(object sender, System.EventArgs eventArgs)
		{
			if(!this.updatingDialogData)
			{
			RoofStyleBaseProperties roofStyleBaseProperties = 
				this.Data as RoofStyleBaseProperties;
			if(roofStyleBaseProperties != null)
			{
				// Uses a tolerance so rounding noise is ignored: for example, 12.00005 against a
				// stored 12 gives 0.00005, which is not above 0.0001, so no event fires.
				if(System.Math.Abs(numRafterHeight.Value - 
					roofStyleBaseProperties.DefaultCrease.Rafter.Height) > 0.0001)
				{
					AECEventArgs eventArgs1 = 
						new AECEventArgs(this.Data, eAECEventArgsDescription.RafterChanged);
					AECEvents.FireOnInsertBaseObject("WoodDimensionsPage.RafterChanged", eventArgs1);						
					// A listener vetoes by setting returnedData to the string "CANCEL". The page
					// then refills its controls from the unchanged data and returns without
					// notifying the base page.
					if((eventArgs1.returnedData is string) && 
						(string)eventArgs1.returnedData == "CANCEL")
					{
						UpdateDialogData(false);
						return;
					}
				}
			}
			}
			// Reached when there is no veto, no data, no real change, or a fill in progress; the
			// base page is told that the page changed.
			base.OnDialogPageChanged(sender, eventArgs);
		}			


		/// <summary>
		/// Same flow as the rafter height handler, but it compares the width control with the
		/// default crease rafter width.
		/// </summary>
		private void OnRafterWidthChanged(object sender, System.EventArgs eventArgs)
		{
			if(!this.updatingDialogData)
			{
			RoofStyleBaseProperties roofStyleBaseProperties = 
				this.Data as RoofStyleBaseProperties;
			if(roofStyleBaseProperties != null)
			{
				if(System.Math.Abs(numRafterWidth.Value - 
					roofStyleBaseProperties.DefaultCrease.Rafter.Width) > 0.0001)
				{
					AECEventArgs eventArgs1 = 
						new AECEventArgs(this.Data, eAECEventArgsDescription.RafterChanged);
					AECEvents.FireOnInsertBaseObject("WoodDimensionsPage.RafterChanged", eventArgs1);						
					if((eventArgs1.returnedData is string) && 
						(string)eventArgs1.returnedData == "CANCEL")
					{
						UpdateDialogData(false);
						return;
					}
				}
			}
			}
			base.OnDialogPageChanged(sender, eventArgs);
		}			

		/// <summary>
		/// The dialog is filled from the data, or the data is updated from the dialog.</summary>
		/// <param name="updateDialogData">
		/// If false the dialog is filled with the values of the data, 
		/// otherwise the data is updated with the values of the dialog.</param>
		protected override UpdateDialogDataResult UpdateDialogData(
			bool updateDialogData)
		{
			// Re-entry guard: while a fill or write is running, a nested call returns NotUpdated
			// and does nothing.
			if(this.updatingDialogData)
			{
				return UpdateDialogDataResult.NotUpdated;
			}

			this.updatingDialogData = true;
			RoofStyleBaseProperties roofStyleBaseProperties = 
				this.Data as RoofStyleBaseProperties;
			// The flag is reset before this early return so that later calls are not blocked.
			if(roofStyleBaseProperties == null)
			{
				this.updatingDialogData = false;
				return UpdateDialogDataResult.NoData;
			}

			UpdateDialogDataResult updateDialogDataResult;

			if(updateDialogData == false) // fill dialog with values from data
			{
				// GetWoodDimension takes false for width and true for height. Purlins stored on
				// the section use Size.x as width and Size.y as height.
				RoofCrease crease = roofStyleBaseProperties.DefaultCrease;
				RoofSection section = roofStyleBaseProperties.DefaultSection;
				
				numRafterWidth.Value = crease.GetWoodDimension(
					RoofComponentType.Rafter, false);
				numRafterHeight.Value = crease.GetWoodDimension(
					RoofComponentType.Rafter, true);
				numCollarBeamWidth.Value = crease.GetWoodDimension(
					RoofComponentType.CollarBeam, false);
				numCollarBeamHeight.Value = crease.GetWoodDimension(
					RoofComponentType.CollarBeam, true);
				numInferiorPurlinWidth.Value = section.InferiorPurlin.Size.x;
				numInferiorPurlinHeight.Value = section.InferiorPurlin.Size.y;
				numCommonPurlinWidth.Value = crease.GetWoodDimension(
					RoofComponentType.CommonPurlin, false);
				numCommonPurlinHeight.Value = crease.GetWoodDimension(
					RoofComponentType.CommonPurlin, true);
				numRidgePurlinWidth.Value = section.RidgePurlin.Size.x;
				numRidgePurlinHeight.Value = section.RidgePurlin.Size.y;

				// The collar board editors show SizeValleyBoard, and the ridge-valley rafter
				// editors show SizeHipValleyRafter.
				numCollarBoardHeight.Value = roofStyleBaseProperties.SizeValleyBoard.y;
				numCollarBoardWidth.Value = roofStyleBaseProperties.SizeValleyBoard.x;
				numRidgeValleyRafterHeight.Value = 
					roofStyleBaseProperties.SizeHipValleyRafter.y;
				numRidgeValleyRafterWidth.Value = 
					roofStyleBaseProperties.SizeHipValleyRafter.x;

				// per la profondita' delle netature
				this.numKerfDepth.Value = roofStyleBaseProperties.DefaultKerfDepth;

				updateDialogDataResult = UpdateDialogDataResult.Updated;
			}
			else
			{
				// The default section and the default crease are written first; the loop further
				// down repeats the same values for every section.
				RoofSection section = roofStyleBaseProperties.DefaultSection;
				section.InferiorPurlin.Size.x = this.numInferiorPurlinWidth.Value;
				section.InferiorPurlin.Size.y = this.numInferiorPurlinHeight.Value;
				section.RidgePurlin.Size.x = this.numRidgePurlinWidth.Value;
				section.RidgePurlin.Size.y = this.numRidgePurlinHeight.Value;

				// apply settings from default crease to all other roof sections
				RoofCrease defaultCrease = roofStyleBaseProperties.DefaultCrease;
				defaultCrease.SetWoodDimension(RoofComponentType.Rafter, false, 
					numRafterWidth.Value);
				defaultCrease.SetWoodDimension(RoofComponentType.Rafter, true, 
					numRafterHeight.Value);
                                        
                // anche il cornicione
                PrincipalCorniceProperties principalCornice = roofStyleBaseProperties.DefaultCrease.Cornice;
                // Cornice height is the new rafter height plus the cornice board width: for
                // example, rafter 20 plus board 2.5 gives 22.5.
                principalCornice.Height = numRafterHeight.Value + roofStyleBaseProperties.DefaultCrease.Cornice.BoardWidth;

				foreach(RoofSection roofSection in roofStyleBaseProperties.RoofSections)
				{
					foreach(RoofCrease crease in roofSection.RoofCreases)  
					{
						// Every crease in every section gets a copy of the recomputed default
						// cornice.
						crease.Cornice.CopyValuesFrom(principalCornice);
					}
				}
				
				roofStyleBaseProperties.StartFireUpdateDialog();
				defaultCrease.SetWoodDimension(RoofComponentType.CollarBeam, false, 
					numCollarBeamWidth.Value);
				defaultCrease.SetWoodDimension(RoofComponentType.CollarBeam, true, 
					numCollarBeamHeight.Value);
				defaultCrease.SetWoodDimension(RoofComponentType.CommonPurlin, false, 
					numCommonPurlinWidth.Value);
				defaultCrease.SetWoodDimension(RoofComponentType.CommonPurlin, true, 
					numCommonPurlinHeight.Value);

				// These collar board values are also pushed into each crease below as the
				// HipValleyBoard size. SizeHipValleyRafter is stored only on the style.
				roofStyleBaseProperties.SizeValleyBoard.x = numCollarBoardWidth.Value;
				roofStyleBaseProperties.SizeValleyBoard.y = numCollarBoardHeight.Value;
				roofStyleBaseProperties.SizeHipValleyRafter.x = 
					numRidgeValleyRafterWidth.Value;
				roofStyleBaseProperties.SizeHipValleyRafter.y = 
					numRidgeValleyRafterHeight.Value;

				// i valori della profondita' delle netature
				roofStyleBaseProperties.DefaultKerfDepth = this.numKerfDepth.Value;

				// now apply settings from default roof section to all other roof sections
				foreach(RoofSection roofSection in roofStyleBaseProperties.RoofSections)
				{
					// Each section is overwritten with the dialog values, so earlier per-section
					// sizes are lost after a write.
					roofSection.InferiorPurlin.Size.x = this.numInferiorPurlinWidth.Value;
					roofSection.InferiorPurlin.Size.y = this.numInferiorPurlinHeight.Value;
					roofSection.RidgePurlin.Size.x = this.numRidgePurlinWidth.Value;
					roofSection.RidgePurlin.Size.y = this.numRidgePurlinHeight.Value;

					// apply settings from default crease to all other roof sections
					foreach(RoofCrease crease in roofSection.RoofCreases)
					{
						crease.SetWoodDimension(RoofComponentType.Rafter, false, 
							numRafterWidth.Value);
						crease.SetWoodDimension(RoofComponentType.Rafter, true, 
							numRafterHeight.Value);
						crease.SetWoodDimension(RoofComponentType.CollarBeam, false, 
							numCollarBeamWidth.Value);
						crease.SetWoodDimension(RoofComponentType.CollarBeam, true, 
							numCollarBeamHeight.Value);
						crease.SetWoodDimension(RoofComponentType.CommonPurlin, false, 
							numCommonPurlinWidth.Value);
						crease.SetWoodDimension(RoofComponentType.CommonPurlin, true, 
							numCommonPurlinHeight.Value);
						crease.SetWoodDimension(RoofComponentType.HipValleyBoard, false, 
							numCollarBoardWidth.Value);
						crease.SetWoodDimension(RoofComponentType.HipValleyBoard, true, 
							numCollarBoardHeight.Value);
					}
				}
				// The write path reports RoofSectionsUpdated, not Updated, which tells callers
				// that every section was rewritten.
				updateDialogDataResult = UpdateDialogDataResult.RoofSectionsUpdated;
			}
			
			this.updatingDialogData = false;
			return updateDialogDataResult;
		}

		/// <summary>
		/// Completes the initialization after a pre-initialization.</summary>
		public override void PostInitialize()
		{
			// The base completes its part first, then the controls are built.
			base.PostInitialize();
			this.InitializePage();
		}

		/// <summary>
		/// Builds the controls; the pre-initializing constructor leaves this to PostInitialize.
		/// </summary>
		private void InitializePage()
		{
			// Creates the controls, applies the resource layout, and wires the kerf depth handler.
			InitializeComponent();
		}

		#endregion Code specific to Brivelin

		#region Windows-generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.</summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(WoodDimensionsPage));
			this.numRafterWidth = new NumericEditor();
			this.lblRafter = new Label();
			this.lblElement = new Label();
			this.lblWidth = new Label();
			this.lblHeight = new Label();
			this.numRafterHeight = new NumericEditor();
			this.numCollarBeamHeight = new NumericEditor();
			this.numCollarBeamWidth = new NumericEditor();
			this.lblCollarBeam = new Label();
			this.numRidgePurlinHeight = new NumericEditor();
			this.numRidgePurlinWidth = new NumericEditor();
			this.lblRidgePurlin = new Label();
			this.numInferiorPurlinHeight = new NumericEditor();
			this.numInferiorPurlinWidth = new NumericEditor();
			this.lblInferiorPurlin = new Label();
			this.numCommonPurlinHeight = new NumericEditor();
			this.numCommonPurlinWidth = new NumericEditor();
			this.lblCommonPurlin = new Label();
			this.numRidgeValleyRafterHeight = new NumericEditor();
			this.numRidgeValleyRafterWidth = new NumericEditor();
			this.lblRidgeValleyRafter = new Label();
			this.numCollarBoardHeight = new NumericEditor();
			this.numCollarBoardWidth = new NumericEditor();
			this.lblCollarBoard = new Label();
            this.groupWoodDimensions = new Infragistics.Win.Misc.UltraGroupBox();
			this.numKerfDepth = new NumericEditor();
			this.ultraPurlinDepth = new UltraGroupBox();
			this.labelKerfDepth = new Label();

			((System.ComponentModel.ISupportInitialize)(this.numRafterWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRafterHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCollarBeamHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCollarBeamWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRidgePurlinHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRidgePurlinWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numInferiorPurlinHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numInferiorPurlinWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCommonPurlinHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCommonPurlinWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRidgeValleyRafterHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRidgeValleyRafterWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCollarBoardHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numCollarBoardWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupWoodDimensions)).BeginInit();
			this.groupWoodDimensions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numKerfDepth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraPurlinDepth)).BeginInit();
			this.ultraPurlinDepth.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();

			// numRafterWidth
			this.numRafterWidth.BackColor = System.Drawing.Color.Transparent;
			this.numRafterWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numRafterWidth, "numRafterWidth");
			this.numRafterWidth.MaxValue = 1000;
			this.numRafterWidth.MinValue = -1000;
			this.numRafterWidth.Name = "numRafterWidth";
			this.numRafterWidth.Value = 1;
			this.numRafterWidth.ValueType = NumericValueType.Double;
			// lblRafter
			resources.ApplyResources(this.lblRafter, "lblRafter");
			this.lblRafter.Name = "lblRafter";
			// lblElement
			resources.ApplyResources(this.lblElement, "lblElement");
			this.lblElement.Name = "lblElement";
			// lblWidth
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// lblHeight
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// numRafterHeight
			this.numRafterHeight.BackColor = System.Drawing.Color.Transparent;
			this.numRafterHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numRafterHeight, "numRafterHeight");
			this.numRafterHeight.MaxValue = 1000;
			this.numRafterHeight.MinValue = -1000;
			this.numRafterHeight.Name = "numRafterHeight";
			this.numRafterHeight.Value = 1;
			this.numRafterHeight.ValueType = NumericValueType.Double;
			// numCollarBeamHeight
			this.numCollarBeamHeight.BackColor = System.Drawing.Color.Transparent;
			this.numCollarBeamHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numCollarBeamHeight, "numCollarBeamHeight");
			this.numCollarBeamHeight.MaxValue = 1000;
			this.numCollarBeamHeight.MinValue = -1000;
			this.numCollarBeamHeight.Name = "numCollarBeamHeight";
			this.numCollarBeamHeight.Value = 1;
			this.numCollarBeamHeight.ValueType = NumericValueType.Double;
			// numCollarBeamWidth
			this.numCollarBeamWidth.BackColor = System.Drawing.Color.Transparent;
			this.numCollarBeamWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numCollarBeamWidth, "numCollarBeamWidth");
			this.numCollarBeamWidth.MaxValue = 1000;
			this.numCollarBeamWidth.MinValue = -1000;
			this.numCollarBeamWidth.Name = "numCollarBeamWidth";
			this.numCollarBeamWidth.Value = 1;
			this.numCollarBeamWidth.ValueType = NumericValueType.Double;
			// lblCollarBeam
			resources.ApplyResources(this.lblCollarBeam, "lblCollarBeam");
			this.lblCollarBeam.Name = "lblCollarBeam";
			// numRidgePurlinHeight
			this.numRidgePurlinHeight.BackColor = System.Drawing.Color.Transparent;
			this.numRidgePurlinHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numRidgePurlinHeight, "numRidgePurlinHeight");
			this.numRidgePurlinHeight.MaxValue = 1000;
			this.numRidgePurlinHeight.MinValue = -1000;
			this.numRidgePurlinHeight.Name = "numRidgePurlinHeight";
			this.numRidgePurlinHeight.Value = 1;
			this.numRidgePurlinHeight.ValueType = NumericValueType.Double;
			// numRidgePurlinWidth
			this.numRidgePurlinWidth.BackColor = System.Drawing.Color.Transparent;
			this.numRidgePurlinWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numRidgePurlinWidth, "numRidgePurlinWidth");
			this.numRidgePurlinWidth.MaxValue = 1000;
			this.numRidgePurlinWidth.MinValue = -1000;
			this.numRidgePurlinWidth.Name = "numRidgePurlinWidth";
			this.numRidgePurlinWidth.Value = 1;
			this.numRidgePurlinWidth.ValueType = NumericValueType.Double;
			// lblRidgePurlin
			resources.ApplyResources(this.lblRidgePurlin, "lblRidgePurlin");
			this.lblRidgePurlin.Name = "lblRidgePurlin";
			// numInferiorPurlinHeight
			this.numInferiorPurlinHeight.BackColor = System.Drawing.Color.Transparent;
			this.numInferiorPurlinHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numInferiorPurlinHeight, "numInferiorPurlinHeight");
			this.numInferiorPurlinHeight.MaxValue = 1000;
			this.numInferiorPurlinHeight.MinValue = -1000;
			this.numInferiorPurlinHeight.Name = "numInferiorPurlinHeight";
			this.numInferiorPurlinHeight.Value = 1;
			this.numInferiorPurlinHeight.ValueType = NumericValueType.Double;
			// numInferiorPurlinWidth
			this.numInferiorPurlinWidth.BackColor = System.Drawing.Color.Transparent;
			this.numInferiorPurlinWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numInferiorPurlinWidth, "numInferiorPurlinWidth");
			this.numInferiorPurlinWidth.MaxValue = 1000;
			this.numInferiorPurlinWidth.MinValue = -1000;
			this.numInferiorPurlinWidth.Name = "numInferiorPurlinWidth";
			this.numInferiorPurlinWidth.Value = 1;
			this.numInferiorPurlinWidth.ValueType = NumericValueType.Double;
			// lblInferiorPurlin
			resources.ApplyResources(this.lblInferiorPurlin, "lblInferiorPurlin");
			this.lblInferiorPurlin.Name = "lblInferiorPurlin";
			// numCommonPurlinHeight
			this.numCommonPurlinHeight.BackColor = System.Drawing.Color.Transparent;
			this.numCommonPurlinHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numCommonPurlinHeight, "numCommonPurlinHeight");
			this.numCommonPurlinHeight.MaxValue = 1000;
			this.numCommonPurlinHeight.MinValue = -1000;
			this.numCommonPurlinHeight.Name = "numCommonPurlinHeight";
			this.numCommonPurlinHeight.Value = 1;
			this.numCommonPurlinHeight.ValueType = NumericValueType.Double;
			// numCommonPurlinWidth
			this.numCommonPurlinWidth.BackColor = System.Drawing.Color.Transparent;
			this.numCommonPurlinWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numCommonPurlinWidth, "numCommonPurlinWidth");
			this.numCommonPurlinWidth.MaxValue = 1000;
			this.numCommonPurlinWidth.MinValue = -1000;
			this.numCommonPurlinWidth.Name = "numCommonPurlinWidth";
			this.numCommonPurlinWidth.Value = 1;
			this.numCommonPurlinWidth.ValueType = NumericValueType.Double;
			// lblCommonPurlin
			resources.ApplyResources(this.lblCommonPurlin, "lblCommonPurlin");
			this.lblCommonPurlin.Name = "lblCommonPurlin";
			// numRidgeValleyRafterHeight
			this.numRidgeValleyRafterHeight.BackColor = System.Drawing.Color.Transparent;
			this.numRidgeValleyRafterHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numRidgeValleyRafterHeight, "numRidgeValleyRafterHeight");
			this.numRidgeValleyRafterHeight.MaxValue = 1000;
			this.numRidgeValleyRafterHeight.MinValue = -1000;
			this.numRidgeValleyRafterHeight.Name = "numRidgeValleyRafterHeight";
			this.numRidgeValleyRafterHeight.Value = 1;
			this.numRidgeValleyRafterHeight.ValueType = NumericValueType.Double;
			// numRidgeValleyRafterWidth
			this.numRidgeValleyRafterWidth.BackColor = System.Drawing.Color.Transparent;
			this.numRidgeValleyRafterWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numRidgeValleyRafterWidth, "numRidgeValleyRafterWidth");
			this.numRidgeValleyRafterWidth.MaxValue = 1000;
			this.numRidgeValleyRafterWidth.MinValue = -1000;
			this.numRidgeValleyRafterWidth.Name = "numRidgeValleyRafterWidth";
			this.numRidgeValleyRafterWidth.Value = 1;
			this.numRidgeValleyRafterWidth.ValueType = NumericValueType.Double;
			// lblRidgeValleyRafter
			resources.ApplyResources(this.lblRidgeValleyRafter, "lblRidgeValleyRafter");
			this.lblRidgeValleyRafter.Name = "lblRidgeValleyRafter";
			// numCollarBoardHeight
			this.numCollarBoardHeight.BackColor = System.Drawing.Color.Transparent;
			this.numCollarBoardHeight.DecimalPlaces = -4;
			resources.ApplyResources(this.numCollarBoardHeight, "numCollarBoardHeight");
			this.numCollarBoardHeight.MaxValue = 1000;
			this.numCollarBoardHeight.MinValue = -1000;
			this.numCollarBoardHeight.Name = "numCollarBoardHeight";
			this.numCollarBoardHeight.Value = 2;
			this.numCollarBoardHeight.ValueType = NumericValueType.Double;
			// numCollarBoardWidth
			this.numCollarBoardWidth.BackColor = System.Drawing.Color.Transparent;
			this.numCollarBoardWidth.DecimalPlaces = -4;
			resources.ApplyResources(this.numCollarBoardWidth, "numCollarBoardWidth");
			this.numCollarBoardWidth.MaxValue = 1000;
			this.numCollarBoardWidth.MinValue = -1000;
			this.numCollarBoardWidth.Name = "numCollarBoardWidth";
			this.numCollarBoardWidth.Value = 1;
			this.numCollarBoardWidth.ValueType = NumericValueType.Double;
			// lblCollarBoard
			resources.ApplyResources(this.lblCollarBoard, "lblCollarBoard");
			this.lblCollarBoard.Name = "lblCollarBoard";
			// groupWoodDimensions
			this.groupWoodDimensions.Controls.Add(this.numCommonPurlinWidth);
			this.groupWoodDimensions.Controls.Add(this.lblCommonPurlin);
			this.groupWoodDimensions.Controls.Add(this.numRidgeValleyRafterHeight);
			this.groupWoodDimensions.Controls.Add(this.numRidgeValleyRafterWidth);
			this.groupWoodDimensions.Controls.Add(this.numCollarBeamWidth);
			this.groupWoodDimensions.Controls.Add(this.lblRidgeValleyRafter);
			this.groupWoodDimensions.Controls.Add(this.numCommonPurlinHeight);
			this.groupWoodDimensions.Controls.Add(this.lblCollarBeam);
			this.groupWoodDimensions.Controls.Add(this.numCollarBoardHeight);
			this.groupWoodDimensions.Controls.Add(this.numRidgePurlinHeight);
			this.groupWoodDimensions.Controls.Add(this.numCollarBoardWidth);
			this.groupWoodDimensions.Controls.Add(this.lblCollarBoard);
			this.groupWoodDimensions.Controls.Add(this.numRidgePurlinWidth);
			this.groupWoodDimensions.Controls.Add(this.lblRidgePurlin);
			this.groupWoodDimensions.Controls.Add(this.numRafterWidth);
			this.groupWoodDimensions.Controls.Add(this.lblHeight);
			this.groupWoodDimensions.Controls.Add(this.numInferiorPurlinHeight);
			this.groupWoodDimensions.Controls.Add(this.lblRafter);
			this.groupWoodDimensions.Controls.Add(this.lblElement);
			this.groupWoodDimensions.Controls.Add(this.lblWidth);
			this.groupWoodDimensions.Controls.Add(this.numInferiorPurlinWidth);
			this.groupWoodDimensions.Controls.Add(this.numRafterHeight);
			this.groupWoodDimensions.Controls.Add(this.lblInferiorPurlin);
			this.groupWoodDimensions.Controls.Add(this.numCollarBeamHeight);
			resources.ApplyResources(this.groupWoodDimensions, "groupWoodDimensions");
			this.groupWoodDimensions.Name = "groupWoodDimensions";
			// numKerfDepth
			this.numKerfDepth.BackColor = System.Drawing.Color.Transparent;
			this.numKerfDepth.DecimalPlaces = -4;
			resources.ApplyResources(this.numKerfDepth, "numKerfDepth");
			this.numKerfDepth.MaxValue = 1000;
			this.numKerfDepth.MinValue = -1000;
			this.numKerfDepth.Name = "numKerfDepth";
			this.numKerfDepth.Value = 2;
			this.numKerfDepth.ValueType = NumericValueType.Double;
			this.numKerfDepth.ValueChanged += new System.EventHandler(this.OnRadiusValueChanged);
			// ultraPurlinDepth
			this.ultraPurlinDepth.Controls.Add(this.numKerfDepth);
			this.ultraPurlinDepth.Controls.Add(this.labelKerfDepth);
			resources.ApplyResources(this.ultraPurlinDepth, "ultraPurlinDepth");
			this.ultraPurlinDepth.Name = "ultraPurlinDepth";
			// labelKerfDepth
			resources.ApplyResources(this.labelKerfDepth, "labelKerfDepth");
			this.labelKerfDepth.Name = "labelKerfDepth";

			// WoodDimensionsPage
			this.Controls.Add(this.ultraPurlinDepth);
			this.Controls.Add(this.groupWoodDimensions);
			this.Name = "WoodDimensionsPage";
			resources.ApplyResources(this, "$this");

			((System.ComponentModel.ISupportInitialize)(this.numRafterWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRafterHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCollarBeamHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCollarBeamWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRidgePurlinHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRidgePurlinWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numInferiorPurlinHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numInferiorPurlinWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCommonPurlinHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCommonPurlinWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRidgeValleyRafterHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRidgeValleyRafterWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCollarBoardHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numCollarBoardWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupWoodDimensions)).EndInit();
			this.groupWoodDimensions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numKerfDepth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraPurlinDepth)).EndInit();
			this.ultraPurlinDepth.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Windows-generated code
		
		#region Layout of Controls
		
		/// <summary> 
		/// Required designer variable.</summary>
		private System.ComponentModel.IContainer _components = null;

		/// <summary>
		/// Controls used in the a Dialog page.</summary>
		private System.Windows.Forms.Label lblRafter;
		private System.Windows.Forms.Label lblElement;
		private System.Windows.Forms.Label lblWidth;
		private System.Windows.Forms.Label lblHeight;
		/// <summary>
		/// Editors come in width and height pairs, one pair for each timber component.
		/// </summary>
		private Brivelin.CyGUI.Controls.NumericEditor numRafterWidth;
		private System.Windows.Forms.Label lblCollarBeam;
		private Brivelin.CyGUI.Controls.NumericEditor numRafterHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numCollarBeamHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numCollarBeamWidth;
		private System.Windows.Forms.Label lblRidgePurlin;
		private Brivelin.CyGUI.Controls.NumericEditor numRidgePurlinHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numRidgePurlinWidth;
		private System.Windows.Forms.Label lblInferiorPurlin;
		private Brivelin.CyGUI.Controls.NumericEditor numInferiorPurlinHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numInferiorPurlinWidth;
		private System.Windows.Forms.Label lblCommonPurlin;
		private Brivelin.CyGUI.Controls.NumericEditor numCommonPurlinHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numCommonPurlinWidth;
		/// <summary>
		/// Bound to the style's SizeHipValleyRafter rather than to any crease.
		/// </summary>
		private System.Windows.Forms.Label lblRidgeValleyRafter;
		private Brivelin.CyGUI.Controls.NumericEditor numRidgeValleyRafterHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numRidgeValleyRafterWidth;
		/// <summary>
		/// Bound to SizeValleyBoard and to each crease's HipValleyBoard size.
		/// </summary>
		private System.Windows.Forms.Label lblCollarBoard;
        private Infragistics.Win.Misc.UltraGroupBox groupWoodDimensions;
		/// <summary>
		/// Bound to DefaultKerfDepth both in UpdateDialogData and, directly on each change, in
		/// OnRadiusValueChanged.
		/// </summary>
		private NumericEditor numKerfDepth;
		private UltraGroupBox ultraPurlinDepth;
		private Label labelKerfDepth;
		private Brivelin.CyGUI.Controls.NumericEditor numCollarBoardHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numCollarBoardWidth;
		
		#endregion Layout of Controls

		/// <summary>
		/// Writes kerf depth to the data as soon as the editor changes, with no check of
		/// updatingDialogData. During a fill the editor already matches the data, so the tolerance
		/// test skips the write: a fill from 2.0 gives a difference of 0.
		/// </summary>
		private void OnRadiusValueChanged(object sender, EventArgs e)
		{
			try
			{
				// When Data is null or of another type, roofBaseProp is null and the next line
				// throws. The catch below then leaves the data unchanged.
				var roofBaseProp = Data as RoofStyleBaseProperties;
				if (Util.Abs(this.numKerfDepth.Value - roofBaseProp.DefaultKerfDepth)
									> 0.0001)
				{
					roofBaseProp.DefaultKerfDepth = this.numKerfDepth.Value;
					// After the default is stored, the new depth is also passed to
					// SetRafterKervDepth together with the properties object.
					RoofStyleBaseProperties.SetRafterKervDepth(roofBaseProp, this.numKerfDepth.Value);
				}
			}
			catch(Exception ex) 
			{
				// Only the stack trace is logged, and the exception does not propagate to the
				// control's event.
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}
    }
}
