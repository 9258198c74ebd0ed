/*
 * Keeps X and Y scale factors together with the import data of an imported drawing, and edits them
 * through a dialog page. AcadDrawingProperties adds that page to the dialog tree, loads and stores
 * the scale factors as defaults in a configuration category, and serializes scale and import data.
 * AcadDrawingPropertiesPage moves values between its two numeric editors and the properties,
 * applies the scale to the sibling SymbolProperties, and listens to DimensionsChanged from page
 * init to page finish, so that resizing the symbol recomputes the scale through UpdateScaling. The
 * updatingDialogData flag keeps these two paths from feeding into each other.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Schema;

using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.V2D;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;



namespace Brivelin.PlugIns.DxfImport
{
	#region AcadDrawingProperties class

	//**************************************

	[Serializable]
	public class AcadDrawingProperties : BaseProperties,
		ICyDialogPageProvider,
		ICyDialogDefaultsProvider
	{

		#region Instance variables

		/// <summary>
		/// Scale factors start at 1.0; UpdateScaling sets each one to the target size divided by
		/// the bounding-box size.
		/// </summary>
		double mScaleX;
		double mScaleY;

		/// <summary>
		/// Copies made by the copy constructor, Clone and CopyValuesTo get this same reference, not
		/// a new import data object.
		/// </summary>
		AcadImportData importData;
		bool disposed;

		#endregion


		//======================================
		#region Construction

		public AcadDrawingProperties(AcadImportData importData) :
			base(typeof(BAcadDrawing), 0)
		{

			this.mScaleX = 1.0;
			this.mScaleY = 1.0;
			this.importData = importData;

		}


		//======================================

		public AcadDrawingProperties(AcadDrawingProperties source) :
			base(source)
		{

			// The base constructor has already received source by the time this check runs.
			if (source == null)
			{
				throw new BaseArgumentNullException("source",
					"Trying to initialize a 'AcadDrawingProperties' object using a null reference.");
			}

			// Copies both scale factors and the import data reference into the new instance.
			source.SetPropertiesTo(this);

		}


		//======================================

		protected AcadDrawingProperties(SerializationInfo info, StreamingContext context) :
			base(info, context)
		{

			// The keys must match those written in GetObjectData.
			this.mScaleX = info.GetDouble("ScaleX");
			this.mScaleY = info.GetDouble("ScaleY");
			this.importData = (AcadImportData)info.GetValue(
				"importData", typeof(AcadImportData)
			);

		}

		#endregion
		#region Public Properties

		//======================================

		[AssignableProperty(typeof(ResourceHelper), "strScaleX",
			AssignablePropertyType.General),
		]
		public double ScaleX
		{

			get
			{
				return this.mScaleX;
			}
			set
			{
				this.mScaleX = value;
			}

		}


		//======================================

		[AssignableProperty(typeof(ResourceHelper), "strScaleY",
			AssignablePropertyType.General),
		]
		public double ScaleY
		{

			get
			{
				return this.mScaleY;
			}
			set
			{
				this.mScaleY = value;
			}

		}


		//======================================

		public AcadImportData ImportData
		{

			get
			{
				return this.importData;
			}

		}

		#endregion
		#region ICyDialogPageProvider implementation

		//======================================

		public override void CopyValuesTo(CyDialogData destination)
		{

			if (object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}

			// Copying onto itself is a no-op; any destination that is not an AcadDrawingProperties
			// throws instead of being ignored.
			if (object.ReferenceEquals(destination, this))
			{
				return;
			}

			AcadDrawingProperties destProps = destination as AcadDrawingProperties;
			if (destProps == null)
			{
				throw new BaseArgumentException(
					"Parameter 'destination' is not of type 'AcadDrawingProperties'!"
				);
			}

			this.SetPropertiesTo(destProps);

		}


		//======================================

		public bool AddDialogPages(CyDialogPageArgs args)
		{

			// Returns false and adds nothing when there are no page arguments.
			if (args == null)
			{
				return false;
			}

			AcadDrawingPropertiesPage dataPage = new AcadDrawingPropertiesPage();
			dataPage.ListImage = ResourceHelper.LoadBitmap("imgDwg32");
			dataPage.TreeImage = ResourceHelper.LoadBitmap("imgDwg16");
			dataPage.SetDataReference(this);

			// The page is nested under the given parent node when there is one; otherwise it goes
			// to the top level of the container.
			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(dataPage);
			}
			else
			{
				args.PageContainer.PageNodes.Add(dataPage);
			}

			return true;

		}

		#endregion
		#region ICyDialogDefaultsProvider implementation

		//======================================

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{

			CyConfigCategory destCategory = eventArgs.ConfigCategory;
			if (destCategory == null)
			{
				return false;
			}

			CyConfigOption curOption;

			// A missing option or a null value leaves the current factor unchanged; a stored value
			// must unbox as double.
			curOption = destCategory.Options["ScaleX"];
			if (curOption != null &&
				curOption.Value != null)
			{

				this.mScaleX = (double)curOption.Value;

			}

			curOption = destCategory.Options["ScaleY"];
			if (curOption != null &&
				curOption.Value != null)
			{

				this.mScaleY = (double)curOption.Value;

			}

			return true;

		}


		//======================================

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{

			CyConfigCategory destCategory = eventArgs.ConfigCategory;
			if (destCategory == null)
			{
				return false;
			}

			CyConfigOption curOption;

			// Options that come back null are skipped; the method's result is whether
			// PersistChanges succeeds, so the values may be set yet still report false.
			curOption = destCategory.Options["ScaleX", true];
			if (curOption != null)
			{
				curOption.Value = this.mScaleX;
			}

			curOption = destCategory.Options["ScaleY", true];
			if (curOption != null)
			{
				curOption.Value = this.mScaleY;
			}

			return destCategory.Configuration.PersistChanges();

		}

		#endregion
		#region ICloneable & ISerializable implementation

		//======================================

		public override object Clone()
		{

			return new AcadDrawingProperties(this);

		}


		//======================================

		protected override void Dispose(bool disposing)
		{

			try
			{

				// Only records the flag; the finally block makes sure the base class is disposed
				// even if this step throws.
				if (!this.disposed)
				{
					this.disposed = true;
				}

			}

			finally
			{

				base.Dispose(disposing);

			}

		}


		//======================================

		public override void GetObjectData(
			SerializationInfo info, StreamingContext context)
		{

			base.GetObjectData(info, context);

			info.AddValue("ScaleX", this.mScaleX);
			info.AddValue("ScaleY", this.mScaleY);
			info.AddValue("importData", this.importData);

		}

		#endregion
		#region Public methods

		//======================================

		public void UpdateScaling(double width, double height)
		{

			// Only acts when the owner is a BSymbol with objects and a non-empty bounding box. For
			// example, a requested width of 200 against a box width of 50 gives ScaleX = 4.
			// FireUpdateDialog then lets the page refresh its editors.
			BSymbol parentSymbol = this.Parent as BSymbol;

			if (parentSymbol != null &&
				parentSymbol.V2DObjects != null)
			{

				V2DBoundingBox boundingBox = parentSymbol.V2DObjects.GetBoundingBox();

				if (!boundingBox.IsEmpty)
				{
					this.mScaleX = width / boundingBox.Width;
					this.mScaleY = height / boundingBox.Height;
					this.FireUpdateDialog(null);
				}

			}

		}

		#endregion
		#region Private methods

		//======================================

		private void SetPropertiesTo(AcadDrawingProperties destProps)
		{

			destProps.mScaleX = this.mScaleX;
			destProps.mScaleY = this.mScaleY;
			// The import data is assigned by reference, so both objects share it afterwards.
			destProps.importData = this.importData;

		}


		//======================================

		#endregion

	}

	#endregion


	#region AcadDrawingPropertiesPage class

	//**************************************

	public class AcadDrawingPropertiesPage : CyUserDialogPage
	{

		#region Instance variables

		GroupBox grpScaling;
		System.ComponentModel.Container components = null;
		NumericEditor numScaleX;
		Label lblScaleY;
		NumericEditor numScaleY;
		Label lblScaleX;
		Label lblHint;
		/// <summary>
		/// The sibling SymbolProperties found in the dialog data at init; it stays null when the
		/// dialog has none, and every use checks for that.
		/// </summary>
		SymbolProperties currentProps;

		#endregion


		//======================================

		protected override void Dispose(bool disposing)
		{

			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);

		}


		//======================================

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{

			this.currentProps =
				this.Data.GetDialogDataByType(typeof(SymbolProperties))
				as SymbolProperties;

			if (this.currentProps != null)
			{
				// This handler is removed again in OnFinishedDialogPage; the two steps must stay
				// paired so the page is not left subscribed.
				this.currentProps.DimensionsChanged += this.OnDimensionsChanged;
			}

			base.OnInitDialogPage(sender, e);

		}


		//======================================

		protected override UpdateDialogDataResult UpdateDialogData(
			bool updateDialogData)
		{

			// Re-entrant calls made while this method is already running return None and change
			// nothing.
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.None;
			}

			AcadDrawingProperties dialogData = this.Data as AcadDrawingProperties;
			if (dialogData == null)
			{
				return UpdateDialogDataResult.Failed;
			}

			this.updatingDialogData = true;

			UpdateDialogDataResult result;

			if (updateDialogData)
			{

				// True means editors to data: the new factors are stored and then applied to the
				// symbol. If ApplyScaling leads to DimensionsChanged, OnDimensionsChanged sees the
				// flag and returns, so the scale is not computed again from the new size.
				dialogData.ScaleX = this.numScaleX.Value;
				dialogData.ScaleY = this.numScaleY.Value;

				if (this.currentProps != null)
				{
					this.currentProps.ApplyScaling(dialogData.ScaleX, dialogData.ScaleY);
				}

				result = UpdateDialogDataResult.Success;

			}

			else
			{

				// False means data to editors, which is reported as Valid rather than Success.
				this.numScaleX.Value = dialogData.ScaleX;
				this.numScaleY.Value = dialogData.ScaleY;

				result = UpdateDialogDataResult.Valid;

			}

			this.updatingDialogData = false;

			return result;

		}


		//======================================

		protected override void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e)
		{

			base.OnFinishedDialogPage(sender, e);

			if (this.currentProps != null)
			{
				this.currentProps.DimensionsChanged -= this.OnDimensionsChanged;
			}

		}


		//======================================

		private void OnDimensionsChanged(object sender, EventArgs e)
		{

			// Size changes caused while this page writes its own data are ignored.
			if (this.updatingDialogData)
			{
				return;
			}

			AcadDrawingProperties dialogData = this.Data as AcadDrawingProperties;

			if (dialogData != null && this.currentProps != null)
			{
				// Turns the symbol's new width and height into scale factors relative to the
				// drawing's bounding box.
				dialogData.UpdateScaling(this.currentProps.Width, this.currentProps.Height);
			}

		}


		//======================================

		#region Windows Form Designer generated code

		//======================================

		private void InitializeComponent()
		{

			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AcadDrawingPropertiesPage));
			this.grpScaling = new System.Windows.Forms.GroupBox();
			this.lblHint = new System.Windows.Forms.Label();
			this.lblScaleY = new System.Windows.Forms.Label();
			this.numScaleY = new CyGUI.Controls.NumericEditor();
			this.lblScaleX = new System.Windows.Forms.Label();
			this.numScaleX = new CyGUI.Controls.NumericEditor();
			this.grpScaling.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numScaleY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numScaleX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpScaling
			// 
			this.grpScaling.Controls.Add(this.lblHint);
			this.grpScaling.Controls.Add(this.lblScaleY);
			this.grpScaling.Controls.Add(this.numScaleY);
			this.grpScaling.Controls.Add(this.lblScaleX);
			this.grpScaling.Controls.Add(this.numScaleX);
			resources.ApplyResources(this.grpScaling, "grpScaling");
			this.grpScaling.Name = "grpScaling";
			this.grpScaling.TabStop = false;
			// 
			// lblHint
			// 
			this.lblHint.AutoEllipsis = true;
			resources.ApplyResources(this.lblHint, "lblHint");
			this.lblHint.Name = "lblHint";
			// 
			// lblScaleY
			// 
			resources.ApplyResources(this.lblScaleY, "lblScaleY");
			this.lblScaleY.Name = "lblScaleY";
			// 
			// numScaleY
			// 
			this.numScaleY.BackColor = System.Drawing.Color.Transparent;
			this.numScaleY.DecimalPlaces = 6;
			this.numScaleY.LabelWidth = 24;
			resources.ApplyResources(this.numScaleY, "numScaleY");
			this.numScaleY.Name = "numScaleY";
			this.numScaleY.Value = 1.0;
			// 
			// lblScaleX
			// 
			resources.ApplyResources(this.lblScaleX, "lblScaleX");
			this.lblScaleX.Name = "lblScaleX";
			// 
			// numScaleX
			// 
			this.numScaleX.BackColor = System.Drawing.Color.Transparent;
			this.numScaleX.DecimalPlaces = 6;
			this.numScaleX.LabelWidth = 24;
			resources.ApplyResources(this.numScaleX, "numScaleX");
			this.numScaleX.Name = "numScaleX";
			this.numScaleX.Value = 1.0;
			// 
			// AcadDrawingPropertiesPage
			// 
			this.Controls.Add(this.grpScaling);
			this.Name = "AcadDrawingPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.grpScaling.ResumeLayout(false);
			this.grpScaling.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numScaleY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numScaleX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

	}

	#endregion

}
