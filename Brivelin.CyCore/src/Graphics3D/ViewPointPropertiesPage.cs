/*
 * Edits a view point's name in the dialog and keeps it distinct among the plain view points of the
 * document's first internal foil. OnInitDialogPage gathers those view points into
 * existingViewPoints, and UpdateDialogData fills the editor, giving an unnamed view point a
 * numbered default. Each edit is written straight into the data and updates the render settings
 * file name on another page. On OK, OnFinishingDialogPage offers to overwrite a same-named view
 * point and refuses an empty name, and OnFinish inserts the view point into the document for an
 * internal foil that does not already hold it. The updatingDialogData flag keeps these handlers
 * from feeding back into each other.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyCore.Settings;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyCore.Collections;
using System.Collections.Generic;
namespace Brivelin.CyCore.Graphics3D
{
	/// <summary>
	/// Summary description for ViewPointPropertiesPage.
	/// </summary>
	public partial class ViewPointPropertiesPage : CyUserDialogPage
	{
		private Infragistics.Win.Misc.UltraGroupBox grpName;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor edtName;
		private IContainer components;

		public ViewPointPropertiesPage() : this(false)
		{
		}

		/// <summary>
		/// Filled by OnInitDialogPage; the duplicate check and the overwrite step read only this
		/// list.
		/// </summary>
		BaseObjectCollList existingViewPoints = new BaseObjectCollList();
		/// <summary>
		/// With preInitialize true only the size and text are read from resources and no controls
		/// are built, so PostInitialize must be called afterwards to create them.
		/// </summary>
		public ViewPointPropertiesPage(bool preInitialize) 
		{
			if (preInitialize)
			{
				this.preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (ViewPointPropertiesPage));
				preInitSize = (System.Drawing.Size)resources.GetObject("$this.Size");
				preInitText = resources.GetString("$this.Text");
				return;
			}

			this.InitializePage();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls; the pre-initializing constructor leaves this to PostInitialize.
		/// </summary>
		private void InitializePage()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewPointPropertiesPage));
			this.grpName = new Infragistics.Win.Misc.UltraGroupBox();
			this.edtName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			((System.ComponentModel.ISupportInitialize)(this.grpName)).BeginInit();
			this.grpName.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtName)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// grpName
			// 
			this.grpName.Controls.Add(this.edtName);
			resources.ApplyResources(this.grpName, "grpName");
			this.grpName.Name = "grpName";
			// 
			// edtName
			// 
			resources.ApplyResources(this.edtName, "edtName");
			this.edtName.Name = "edtName";
			this.edtName.ValueChanged += new System.EventHandler(this.edtName_ValueChanged);
			// 
			// ViewPointPropertiesPage
			// 
			this.Controls.Add(this.grpName);
			this.Name = "ViewPointPropertiesPage";
			resources.ApplyResources(this, "$this");
			this.FinishedDialogPage += new CyGUI.Base.CyFinishDialogEventHandler(this.OnFinish);
			((System.ComponentModel.ISupportInitialize)(this.grpName)).EndInit();
			this.grpName.ResumeLayout(false);
			this.grpName.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtName)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}

		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			BViewPoint eventViewpoint = this.Data.Parent as  BViewPoint;
			if (eventViewpoint == null)
			{
				return;
			}
			BFoil foil = null;
			
			// Only the first BFoilInternal in the document group is searched for existing view
			// points.
			foreach (IBaseObject baobj in eventViewpoint.Document.DocumentGroup.BaseObjectList)
			{
				BaseObject bo = (BaseObject)baobj;
				foil = bo as BFoilInternal;
				if (foil != null)
				{
					break;
				}
			}
			if (foil != null)
			{
				foreach (IBaseObject bo in foil.BaseObjectList)
				{
					BaseObject viewPoint = (BaseObject)bo;
					// The exact type must match, so objects of types derived from BViewPoint are
					// not collected.
					if (viewPoint.GetType() == typeof(BViewPoint))
					{
						this.existingViewPoints.Add(viewPoint);
					}
				}
			}
			// The list is complete before the base handling runs.
			base.OnInitDialogPage (sender, e);
		}
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			if (this.updatingDialogData)
			{
				return UpdateDialogDataResult.Ignored;
			}
			this.updatingDialogData = true;
			ViewPointProperties data = this.Data as ViewPointProperties;
			if (data == null)
			{
				this.updatingDialogData = false;
				return UpdateDialogDataResult.Failed;
			}
			UpdateDialogDataResult retVal;
			if (updateDialogData)
			{
				// Nothing is written here because edtName_ValueChanged already stores every edit
				// in the data.
				retVal = UpdateDialogDataResult.WrittenSuccessful;
			}
			else
			{
				if (data.ObjectName == String.Empty)
				{
					// Example: if view points named with the default string plus 1 and plus 2
					// already exist, the duplicate check below moves the suffix to 3, and the
					// result is also copied to the parent view point's own properties.
					data.ObjectName = ResourceHelper.GetString("strViewPointDefaultName") + " 1";
					this.CheckNameDuplicateEntry(false);
					((BViewPoint)data.Parent).Props.ObjectName = data.ObjectName;
				}
				// Setting the text raises edtName_ValueChanged, which returns at once while
				// updatingDialogData is still true.
				this.edtName.Text = data.ObjectName;
				retVal = UpdateDialogDataResult.ReadSuccessful;
			}
			
			this.updatingDialogData = false;
			return retVal;
		}

		/// <summary>
		/// Check if the name in the until from where the function directly or indirectly has been called
		/// is duplicate of the name of the other Units.
		/// </summary>
		/// <method></method>
		/// <returns>False in  case of duplication of name else true.</returns>
		bool CheckNameDuplicateEntry(bool showUsualMessage)
		{
			ViewPointProperties viewPointProp = this.Data as ViewPointProperties;
			// i is the numeric suffix of the candidate default name and starts at 1 to match the
			// name UpdateDialogData assigns.
			int i = 1;
			for (int j = 0; j < this.existingViewPoints.Count; j++)
			{
				BViewPoint viewPoint = this.existingViewPoints[j] as BViewPoint;
				if (viewPoint != null && viewPointProp != null && viewPoint.Props.ObjectName == viewPointProp.ObjectName)
				{
					// With showUsualMessage true the check only reports the clash and leaves the
					// name as it is.
					if (showUsualMessage)
					{
						//There is an item with the same name
						return false;
					}
					i++;
					viewPointProp.ObjectName = ResourceHelper.GetString("strViewPointDefaultName") + " " + i;
					// Setting j to -1 restarts the scan at index 0 after the loop increment,
					// because an entry already passed may equal the new candidate.
					j = -1;
				}
			}
			return true;
		}

		private void OnFinish(object sender, CyFinishDialogEventArgs eventArgs)
		{
			if (eventArgs.Result == System.Windows.Forms.DialogResult.OK)
			{
				BViewPoint eventViewpoint = this.Data.Parent as  BViewPoint;
				if (eventViewpoint != null)
				{
					// For each internal foil in the document group, the view point is inserted
					// with undo unless that foil already contains it; in that case a message
					// naming it is shown and the handler returns.
					foreach (IBaseObject baobj in eventViewpoint.Document.DocumentGroup.BaseObjectList)
					{
						BaseObject bo = (BaseObject)baobj;
						BFoil foil = bo as BFoilInternal;
						if (foil != null)
						{
							foreach (IBaseObject topLevelViewPoint in foil.BaseObjectList)
							{
								BaseObject o = (BaseObject)topLevelViewPoint;
								BViewPoint viewPoint = o as BViewPoint;
								if (viewPoint != null && viewPoint.Equals(eventViewpoint))
								{
									string msg = ResourceHelper.GetString("strViewExists");
									MessageBox.Show(string.Format(msg, viewPoint.Props.ObjectName)); 
									return;
								}
							}
							eventViewpoint.Document.InsertInternally(eventViewpoint, Document.UndoMode.CreateItem);
						}
					}
				}
			}
		}

		protected override void OnFinishingDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			// The base handling runs first, and the checks below can then cancel the finish
			// through e.Cancel.
			base.OnFinishingDialogPage (sender, e);
			if (e.Result == System.Windows.Forms.DialogResult.OK)
			{
				ViewPointProperties props = Data as ViewPointProperties;
				if (props != null)
				{
					if (!CheckNameDuplicateEntry(true))
					{
						string msg = ResourceHelper.GetString("msgViewPointExists");
						string dupName = props.ObjectName + '\n';
						if (MessageBox.Show(string.Format(msg, dupName), ResourceHelper.GetString("strOverWriteViewPoint"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						{
							e.Cancel = true;
						}
						else
						{
							// Answering Yes removes every collected view point with the clashing
							// name from its foil, so the edited one can take that name.
							foreach (BViewPoint vp in existingViewPoints)
							{
								if (vp.Props.ObjectName == props.ObjectName)
								{
									vp.Foil.RemoveBaseObject(vp);
								}
							}
						}
					}
					// An empty name is checked on its own and always cancels the finish.
					if (props.ObjectName == String.Empty)
					{
						MessageBox.Show(ResourceHelper.GetString("msgEmptyViewPointName"));
						e.Cancel = true;
					}
				}
			}
		}

		/// <summary>
		/// function to be called after <see cref="CyUserDialogPage.OnInitDialogPage"/> if all is finished.
		/// </summary>
		/// <seealso cref="CyUserDialogPage"/>
		/// <method></method>
		/// <CreateAutomatically/>
		public override void PostInitialize()
		{
			base.PostInitialize ();
			this.InitializePage();
		}

		private void edtName_ValueChanged(object sender, System.EventArgs e)
		{
			if (this.updatingDialogData)
			{
				return;
			}
			ViewPointProperties data = this.Data as ViewPointProperties;
			if (data != null)
			{
				string oldName = data.ObjectName;
				// Characters not allowed in file names are stripped only from newName, which is
				// used for the render file, while data.ObjectName keeps the text as typed.
				List<char> invalidChars = new List<char>(System.IO.Path.GetInvalidFileNameChars());
				data.ObjectName = this.edtName.Text;
				string newName = data.ObjectName ;
				foreach (char invalidChar in invalidChars)
				{ 
					newName = newName.Replace(invalidChar.ToString(), "");
				}
				// When the view point had no name yet, oldName falls back to the typed text for
				// the comparison below.
				if (String.IsNullOrEmpty(oldName))
				{
					oldName = this.edtName.Text;
				}
				// Only the first other page whose data is RenderSettings is handled; the loop
				// breaks after it, and its node text takes the new name.
				foreach (CyPageNode node in base.PageNode.DialogPageContainer.PageNodes)
				{									
					if (node.DialogPage != this)
					{
						RenderSettings rendSettings = node.DataObject as RenderSettings;
						if (rendSettings != null)
						{					
							string fileName = string.Empty;
							if (!string.IsNullOrEmpty(rendSettings.FileName))
								fileName = System.IO.Path.GetFileNameWithoutExtension(rendSettings.FileName);
							// A render path that has no file part gets the new name;
							// it is combined with GetDirectoryName on this branch.
							if (string.IsNullOrEmpty(fileName))
							{
								string extension = Path.GetExtension(rendSettings.FileName);
								rendSettings.FileName = Path.Combine(Path.GetDirectoryName(rendSettings.FileName) ?? string.Empty, newName + extension);
							}
							else if (fileName == oldName)
							{
								// Example: a FileName of renders\View 1.png with old name View 1
								// and new text Front becomes renders\Front.png, after which
								// StartFireUpdateDialog is called on those settings.
								string extension = Path.GetExtension(rendSettings.FileName);
								rendSettings.FileName = Path.GetDirectoryName(rendSettings.FileName);
								rendSettings.FileName = Path.Combine(rendSettings.FileName, newName + extension);
								rendSettings.StartFireUpdateDialog();
							}
							node.Text = data.ObjectName;
							break;
						}
					}
				}
			}
		}
	}
}
