/*
 * Report dialog data for a wooden part list, together with its dialog page. The data holds roof
 * and remaining object collections plus a selected timber list. CreateWoodenPartList hands these
 * to WoodenPartListInfo and can show the resulting stories in a modal preview dialog.
 * AddDialogPages adds an export report page and a preview page, both bound to this data; the
 * page's preview button calls CreateWoodenPartList(true) and its save button calls it with false.
 * Copying and cloning share the collection references rather than their contents.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Export;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Collections;
using Brivelin.CyNcStruct;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.IxreTia
{
	#region WoodenPartListData

	[Serializable]
	public class WoodenPartListData : ReportData
	{
		#region fields

		BaseObjectCollList roofCollection = new BaseObjectCollList();
		BaseObjectCollList restCollection = new BaseObjectCollList();
		/// <summary>
		/// Stays null until assigned through SelectedTimbers, and is passed to GetWoodenPartList as
		/// it is.
		/// </summary>
		List<AECNcNodeElement> selectedTimbers;

		#endregion

		#region constructors and destructors

		public WoodenPartListData() : base()
		{
		}
		/// <summary>
		/// A null source throws. The new object refers to the same collections and list as the
		/// source.
		/// </summary>
		public WoodenPartListData(WoodenPartListData source) : base()
		{
			if (source == null)
				throw new BaseArgumentNullException("source", "Trying to initialize a 'TimberListData' object using a null reference.");

			this.roofCollection = source.roofCollection;
			this.restCollection = source.restCollection;
			this.selectedTimbers = source.selectedTimbers;
		}
        protected WoodenPartListData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
		#endregion

		#region Private

		/// <summary>
		/// Searches all children of the roof shape with no type filter. Each AECNcNodeElement found
		/// has its Bough inserted under the new tree's root, and the material name is stored as the
		/// inserted node's "Material" attribute.
		/// </summary>
		NcTree CreateRoofNcTree(BaseRoofShape BRS)
		{
			NcTree rTree = new NcTree();

			BaseObjectCollList childElements = BRS.FindChildren(null, true);
			foreach (IBaseObject ibo in childElements)
			{
				BaseObject to = ibo as BaseObject;
				AECNcNodeElement NCElem = to as AECNcNodeElement;
				if (NCElem != null)
				{
					NcNode newNode = rTree.Root.InsertBough(NCElem.Bough);
					newNode.Attributes.SetValue("Material", NCElem.Material.Name, false);
				}
			}

			return rTree;
		}

		/// <summary>
		/// Only elements without a BaseRoofShape or BaseDormerShape parent are inserted, so the
		/// result excludes roof and dormer timbers.
		/// </summary>
		NcTree CreateRestTimberList(BaseObjectCollList childElements)
		{
			NcTree rTree = new NcTree();

			foreach (IBaseObject ibo in childElements)
			{
				BaseObject to = ibo as BaseObject;
				AECNcNodeElement NCElem = to as AECNcNodeElement;
				if (NCElem != null)
				{
					AECRoofElement dummy = NCElem.FindParent(typeof(BaseRoofShape)) as AECRoofElement;
					if (dummy == null)
					{
						dummy = NCElem.FindParent(typeof(BaseDormerShape)) as AECRoofElement;
						if (dummy == null)
						{
							NcNode newNode = rTree.Root.InsertBough(NCElem.Bough);
							newNode.Attributes.SetValue("Material", NCElem.Material.Name, false);
						}
					}
				}
			}

			return rTree;
		}

		/// <summary>
		/// Returns null for elements under a roof or dormer shape. Otherwise the "Material"
		/// attribute is set on the object returned by Bough.Clone, not on the element's own Bough.
		/// </summary>
		NcNode CollectNcNodeData(AECNcNodeElement AECNCElem)
		{

			AECRoofElement dummy = AECNCElem.FindParent(typeof(BaseRoofShape)) as AECRoofElement;
			if (dummy != null)
				return null;
			dummy = AECNCElem.FindParent(typeof(BaseDormerShape)) as AECRoofElement;
			if (dummy != null)
				return null;

			NcNode newNode = AECNCElem.Bough.Clone() as NcNode;
			newNode.Attributes.SetValue("Material", AECNCElem.Material.Name, false);

			return newNode;
		}

		#endregion

		#region Public

		/// <summary>
		/// Returns false when no list is produced or an exception is logged. With preview the
		/// dialog is shown modally and disposed when it closes. Without preview the list is only
		/// built.
		/// </summary>
		public bool CreateWoodenPartList(bool preview)
		{
			try
			{
				WoodenPartListInfo lWPL = new WoodenPartListInfo(false, roofCollection, restCollection);
				List<WoodenListStory> wp = lWPL.GetWoodenPartList(selectedTimbers);
				if (wp == null)
					return false;

				if (preview)
				{
					using (WoodenPartListPreviewDlg lDlg = new WoodenPartListPreviewDlg(wp))
					{
						lDlg.ShowDialog();
					}
				}
				return true;
			}
			catch (System.Exception e)
			{
			    Logging.Log(this, e.StackTrace, LoggingType.Error);
				return false;
			}
		}
		#endregion

		#region Properties

		public BaseObjectCollList RoofCollection
		{
			get{return roofCollection;}
			set{roofCollection = value;}
		}
		public BaseObjectCollList RestCollection
		{
			get{return restCollection;}
			set{restCollection = value;}
		}
		public List<AECNcNodeElement> SelectedTimbers
		{
			get{return selectedTimbers;}
			set{selectedTimbers = value;}
		}
		#endregion

		#region IClone Members

		/// <summary>
		/// Copying onto itself is a no-op, and a null or foreign destination throws. After the base
		/// copy, the destination shares this object's collections and list.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (Object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			if (Object.ReferenceEquals(destination, this))
				return;

			WoodenPartListData destObject = destination as WoodenPartListData;
			if (destObject == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'TimberListData'.");

			base.CopyValuesTo(destination);
			destObject.roofCollection = this.roofCollection;
			destObject.restCollection = this.restCollection;
			destObject.selectedTimbers = this.selectedTimbers;
		}

		/// <summary>
		/// Null args add nothing and return false. The report page is added first, then the preview
		/// page, both under the parent node when one is given, otherwise at the container's top
		/// level.
		/// </summary>
		public override bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
				return false;

			ReportDataPage reportPage = new Brivelin.CyCore.Export.ReportDataPage();
			reportPage.TreeImage = ResourceHelper.LoadBitmap("imgExport16.png", 16);
			reportPage.ListImage = ResourceHelper.LoadBitmap("imgExport32.png", 32);
			reportPage.SetDataReference(this);
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(reportPage);
			else
				args.PageContainer.PageNodes.Add(reportPage);
			string lString = ResourceHelper.GetString("strPreviewList");
			WoodenPartListPage lPage = new WoodenPartListPage();
			lPage.TreeImage = ResourceHelper.LoadBitmap("imgPreviewList16.png", 16);
			lPage.ListImage = ResourceHelper.LoadBitmap("imgPreviewList32.png", 32);
			lPage.Text = lString;
			lPage.SetDataReference(this);
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(lPage);
			else
				args.PageContainer.PageNodes.Add(lPage);

			return true;
		}
		public override Object Clone()
		{
			return new WoodenPartListData(this);
		}
		#endregion
	}

	#endregion

	#region WoodenPartListPage

	public class WoodenPartListPage : CyUserDialogPage
	{
		#region Fields

		Infragistics.Win.Misc.UltraButton btnPreview;
		Infragistics.Win.Misc.UltraButton btnSave;
		Infragistics.Win.Misc.UltraLabel lblInfo;
		System.ComponentModel.IContainer components;

		#endregion

		#region Constructors and destructors

		public WoodenPartListPage()
			: this(false)
		{
		}
		/// <summary>
		/// When pre-initialized, only the size and text are read from resources, and the controls
		/// are built later in PostInitialize. Otherwise they are built now.
		/// </summary>
		public WoodenPartListPage(bool preInitialize)
		{
			if (preInitialize)
			{
				this.preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(this.GetType());
				this.preInitSize = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
				this.preInitText = resources.GetString("$this.Text");
			}
			else
				this.InitializeControls();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}
		void InitializeControls()
		{
			this.InitializeComponent();
		}
		#endregion

		#region Overwrites

		/// <summary>
		/// A call arriving while updatingDialogData is set returns Unchanged. Missing or foreign
		/// data returns Failed. Otherwise false yields Updated and true yields RequestAccepted. The
		/// flag is cleared before returning in both cases, and no control values are exchanged.
		/// </summary>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// to prevent endless loop due to circular calls ...
			if (updatingDialogData)
				return UpdateDialogDataResult.Unchanged;

			WoodenPartListData dlgData = this.Data as WoodenPartListData;
			if (dlgData == null)
				return UpdateDialogDataResult.Failed;

			UpdateDialogDataResult result;
			if (!updateDialogData)
			{
				this.updatingDialogData = true;
				result = UpdateDialogDataResult.Updated;
			}
			else
			{
				result = UpdateDialogDataResult.RequestAccepted;
			}
			this.updatingDialogData = false;

			return result;
		}
		#endregion

		#region Designer code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WoodenPartListPage));
			this.btnPreview = new Infragistics.Win.Misc.UltraButton();
			this.btnSave = new Infragistics.Win.Misc.UltraButton();
			this.lblInfo = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// btnPreview
			// 
			resources.ApplyResources(this.btnPreview, "btnPreview");
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			// 
			// btnSave
			// 
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.Name = "btnSave";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// lblInfo
			// 
			resources.ApplyResources(this.lblInfo, "lblInfo");
			this.lblInfo.Name = "lblInfo";
			// 
			// WoodenPartListPage
			// 
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnPreview);
			resources.ApplyResources(this, "$this");
			this.Name = "WoodenPartListPage";
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Event handling

		/// <summary>
		/// Forwards a change to OnDialogPageChanged with the original sender and args.
		/// </summary>
		void ChangedEventHandler(object sender, EventArgs e)
		{
			this.OnDialogPageChanged(sender, e);
		}
		void btnPreview_Click(object sender, EventArgs e)
		{
			// Both buttons do nothing when the page's data is not WoodenPartListData.
			WoodenPartListData dlgData = this.Data as WoodenPartListData;
			if (dlgData != null)
				dlgData.CreateWoodenPartList(true);
		}
		void btnSave_Click(object sender, EventArgs e)
		{
			WoodenPartListData dlgData = this.Data as WoodenPartListData;
			if (dlgData != null)
				dlgData.CreateWoodenPartList(false);
		}
		#endregion

		#region Add dialog controls

		/// <summary>
		/// Builds the controls that a pre-initialized page skipped in its constructor.
		/// </summary>
		public override void PostInitialize()
		{
			base.PostInitialize();
			this.InitializeControls();
		}

		#endregion
	}
	#endregion
}
