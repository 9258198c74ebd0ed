/*
 * Edits the settings for rendering one picture: image size, aspect-ratio lock, file name,
 * compression and the raytrace switch. UpdateDialogData moves values between a RenderSettings data
 * object and the controls, in one direction or the other, and refreshes m_aspect each time. The
 * width and height change handlers use m_aspect to keep the ratio while the lock is checked.
 * OnInitDialogPage sets the page title, a default file name and the check state.
 * OnFinishingDialogPage refuses OK while a checked page has no file name. A pre-initialized page
 * builds its controls only when PostInitialize runs.
 */
using System;
using System.IO;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using System.Windows.Forms;
using Brivelin.CyGUI;
namespace Brivelin.CyCore.Settings
{
	public partial class RenderSettingsPage:CyUserDialogPage,ISupportPreInitialize
	{
		/// <summary>
		/// Holds the last aspect ratio computed by UpdateDialogData from the stored size, not from
		/// the editors' current values. Until the first update it is 0, so a locked width change
		/// would then set the height to 0 × width.
		/// </summary>
		private double m_aspect;
#region Designer-Code
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
		private CheckBox chkPreserveAspectRatio;
		private RadioButton rdSizeUserDefined;
		private RadioButton rdSizeAsView;
		private Infragistics.Win.Misc.UltraGroupBox grpOptions;
		private Label lblWidth;
		private Label lblHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numHeight;
		private Brivelin.CyGUI.Controls.NumericEditor numWidth;
		private Label lblfileName;
		private Brivelin.CyGUI.Controls.PathLabel edtFileName;
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Panel pnlFileFormat;
		private ToolTip toolTip1;
		private Label label1;
		private Brivelin.CyGUI.Controls.NumericEditor edtCompression;
		private CheckBox chkRaytrace;
		private Button btnRaytraceOption;
		#region Initialization&Destruction
		public RenderSettingsPage():this(false)
		{
		}
		/// <summary>
		/// Pre-initialized pages read only size and title from resources; the controls are made
		/// later in PostInitialize.
		/// </summary>
		public RenderSettingsPage(bool preInitialize)
		{
			if(preInitialize)
			{
				// Only the size and title come from the resources here, under the "$this.Size" and
				// "$this.Text" keys, so the page can be listed without building any controls.
				this.preInitialized=true;			
				System.Resources.ResourceManager resources=new System.Resources.ResourceManager(typeof(RenderSettingsPage));
			    this.preInitSize=(System.Drawing.Size)resources.GetObject("$this.Size");
			    this.preInitText=resources.GetString("$this.Text");
			}
			else
			{
				InitializeControls();
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; the controls go through base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Builds the controls; with preInitialize the constructor leaves this to PostInitialize.
		/// </summary>
		private void InitializeControls()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Both size editors accept 1 to 16384. ValueChanged marks the page as changed, while
		/// ValueChanging drives the aspect-ratio coupling between the two editors.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RenderSettingsPage));
			this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
			this.numHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lblHeight = new System.Windows.Forms.Label();
			this.lblWidth = new System.Windows.Forms.Label();
			this.chkPreserveAspectRatio = new System.Windows.Forms.CheckBox();
			this.rdSizeUserDefined = new System.Windows.Forms.RadioButton();
			this.rdSizeAsView = new System.Windows.Forms.RadioButton();
			this.grpOptions = new Infragistics.Win.Misc.UltraGroupBox();
			this.btnRaytraceOption = new System.Windows.Forms.Button();
			this.chkRaytrace = new System.Windows.Forms.CheckBox();
			this.edtFileName = new Brivelin.CyGUI.Controls.PathLabel();
			this.lblfileName = new System.Windows.Forms.Label();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.pnlFileFormat = new System.Windows.Forms.Panel();
			this.edtCompression = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label1 = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpOptions)).BeginInit();
			this.grpOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			this.pnlFileFormat.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtCompression)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraGroupBox2
			// 
			this.ultraGroupBox2.Controls.Add(this.numHeight);
			this.ultraGroupBox2.Controls.Add(this.numWidth);
			this.ultraGroupBox2.Controls.Add(this.lblHeight);
			this.ultraGroupBox2.Controls.Add(this.lblWidth);
			this.ultraGroupBox2.Controls.Add(this.chkPreserveAspectRatio);
			this.ultraGroupBox2.Controls.Add(this.rdSizeUserDefined);
			this.ultraGroupBox2.Controls.Add(this.rdSizeAsView);
			resources.ApplyResources(this.ultraGroupBox2, "grpResolution");
			this.ultraGroupBox2.Name = "grpResolution";
			// 
			// numHeight
			// 
			this.numHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numHeight, "numHeight");
			this.numHeight.MaxValue = 16384;
			this.numHeight.MinValue = 1;
			this.numHeight.Name = "numHeight";
			this.numHeight.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.numHeight.Value = 10;
			this.numHeight.ValueChanging += new System.EventHandler(this.numHeight_ValueChanging);
			// 
			// numWidth
			// 
			this.numWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numWidth, "numWidth");
			this.numWidth.MaxValue = 16384;
			this.numWidth.MinValue = 1;
			this.numWidth.Name = "numWidth";
			this.numWidth.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.numWidth.Value = 10;
			this.numWidth.ValueChanging += new System.EventHandler(this.numWidth_ValueChanging);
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
			// chkPreserveAspectRatio
			// 
			resources.ApplyResources(this.chkPreserveAspectRatio, "chkPreserveAspectRatio");
			this.chkPreserveAspectRatio.Checked = true;
			this.chkPreserveAspectRatio.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkPreserveAspectRatio.Name = "chkPreserveAspectRatio";
			this.chkPreserveAspectRatio.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// rdSizeUserDefined
			// 
			resources.ApplyResources(this.rdSizeUserDefined, "rdSizeUserDefined");
			this.rdSizeUserDefined.Name = "rdSizeUserDefined";
			this.rdSizeUserDefined.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// rdSizeAsView
			// 
			resources.ApplyResources(this.rdSizeAsView, "rdSizeAsView");
			this.rdSizeAsView.Checked = true;
			this.rdSizeAsView.Name = "rdSizeAsView";
			this.rdSizeAsView.TabStop = true;
			// 
			// grpOptions
			// 
			this.grpOptions.Controls.Add(this.btnRaytraceOption);
			this.grpOptions.Controls.Add(this.chkRaytrace);
			resources.ApplyResources(this.grpOptions, "grpOptions");
			this.grpOptions.Name = "grpOptions";
			// 
			// btnRaytraceOption
			// 
			resources.ApplyResources(this.btnRaytraceOption, "btnRaytraceOption");
			this.btnRaytraceOption.Name = "btnRaytraceOption";
			this.btnRaytraceOption.UseVisualStyleBackColor = true;
			this.btnRaytraceOption.Click += new System.EventHandler(this.btnRaytraceOption_Click);
			// 
			// chkRaytrace
			// 
			resources.ApplyResources(this.chkRaytrace, "chkRaytrace");
			this.chkRaytrace.Checked = true;
			this.chkRaytrace.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkRaytrace.Name = "chkRaytrace";
			this.chkRaytrace.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			// 
			// edtFileName
			// 
			this.edtFileName.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.edtFileName, "edtFileName");
			this.edtFileName.Name = "edtFileName";
			this.edtFileName.Click += new System.EventHandler(this.edtFileName_Click);
			// 
			// lblfileName
			// 
			resources.ApplyResources(this.lblfileName, "lblfileName");
			this.lblfileName.Name = "lblfileName";
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.pnlFileFormat);
			resources.ApplyResources(this.ultraGroupBox1, "ultraGroupBox1");
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			// 
			// pnlFileFormat
			// 
			this.pnlFileFormat.Controls.Add(this.edtCompression);
			this.pnlFileFormat.Controls.Add(this.label1);
			this.pnlFileFormat.Controls.Add(this.lblfileName);
			this.pnlFileFormat.Controls.Add(this.edtFileName);
			resources.ApplyResources(this.pnlFileFormat, "pnlFileFormat");
			this.pnlFileFormat.Name = "pnlFileFormat";
			// 
			// edtCompression
			// 
			this.edtCompression.BackColor = System.Drawing.Color.Transparent;
			this.edtCompression.LabelWidth = 20;
			resources.ApplyResources(this.edtCompression, "edtCompression");
			this.edtCompression.Name = "edtCompression";
			this.edtCompression.ValueChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.edtCompression.Value = 1;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// RenderSettingsPage
			// 
			this.Controls.Add(this.ultraGroupBox2);
			this.Controls.Add(this.grpOptions);
			this.Controls.Add(this.ultraGroupBox1);
			this.Name = "RenderSettingsPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			this.ultraGroupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpOptions)).EndInit();
			this.grpOptions.ResumeLayout(false);
			this.grpOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.pnlFileFormat.ResumeLayout(false);
			this.pnlFileFormat.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtCompression)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private void edtFileName_Click(object sender,EventArgs e)
		{
			RenderSettings data=Data as RenderSettings;
			if(data==null) return;
			CySaveFileDialog dlg=new CySaveFileDialog(Brivelin.PrilaZo.IO.CyFileType.Picture);
			// The dialog starts in the folder of the current file name.
			string folder=edtFileName.Text!=string.Empty?Path.GetDirectoryName(edtFileName.Text):null;
			if(!string.IsNullOrEmpty(folder))
				dlg.InitialFolder=new Brivelin.PrilaZo.IO.FileSystemFolder(folder);
			dlg.InitialFile=edtFileName.Text;
			DialogResult result=dlg.ShowDialog(this);
			if(result==DialogResult.OK)
			{
				edtFileName.Text=dlg.ChosenFile;
				// FileChecked is set only by a pick made through this dialog; UpdateDialogData
				// clears it when loading.
				data.FileChecked=true;
				// This reports the change as if the user had edited a control, so the new name is
				// written back through UpdateDialogData.
				OnDialogPageChanged(this,null);
			}
		}

		/// <summary>
		/// With the aspect ratio kept, a width change drives the height; for aspect 0.5625, width
		/// 800 sets height 450.
		/// </summary>
		private void numWidth_ValueChanging(object sender,EventArgs e)
		{
			RenderSettings data=Data as RenderSettings;
			// During UpdateDialogData the editors are loaded one after the other; without this
			// guard, loading the height would rescale the width with the previous ratio before the
			// stored width is set.
			if(data==null||updatingDialogData) return;
			if(chkPreserveAspectRatio.Checked)
				numHeight.Value=numWidth.Value*m_aspect;
		}

		/// <summary>
		/// Inverse of the width handler: height is divided by the aspect, so height 450 with 0.5625
		/// gives width 800.
		/// </summary>
		private void numHeight_ValueChanging(object sender,EventArgs e)
		{
			RenderSettings data=Data as RenderSettings;
			if(data==null||updatingDialogData) return;
			if(chkPreserveAspectRatio.Checked)
				numWidth.Value=numHeight.Value/m_aspect;
		}

		protected override void OnInitDialogPage(object sender,CyInitDialogEventArgs e)
		{
			Graphics3D.ViewPointProperties paramProps=null;
			// The last ViewPointProperties in the data objects wins; the viewpoint's own
			// properties are used when none is found.
			foreach(BaseProperties props in Data.DialogDataObjects)
			{
				// Only entries of type ViewPointProperties are considered; null entries and other
				// property types are skipped.
				if(props!=null&&props is Graphics3D.ViewPointProperties)
				{
					paramProps=props as Graphics3D.ViewPointProperties;
				}
			}

			RenderSettings data=Data as RenderSettings;
			Graphics3D.BViewPoint parent=data!=null?data.Parent as Graphics3D.BViewPoint:null;
			if(parent!=null)
			{
				Text=parent.Props.ObjectName;
				if(paramProps==null)
					paramProps=parent.Props;
				// A default file name is made only when none is set and the viewpoint has a name:
				// the user's picture folder plus the name with ".bmp".
				if(data.FileName==string.Empty && paramProps.ObjectName!=string.Empty)
				{
					// The folder comes from the registered default user path for picture files.
					string path=Brivelin.PrilaZo.IO.IOManager.IORegistry[Brivelin.PrilaZo.IO.CyFileType.Picture].DefaultPaths.GetUserPath();
					data.FileName=Path.Combine(path,paramProps.ObjectName+".bmp");
				}
				// For a viewpoint page the check state mirrors the data's Create flag.
				IsChecked=data.Create;
			}
			else if(data!=null)
			{
				// Pages without a viewpoint parent can have the raytrace options group switched
				// off by the data.
				if(data.DisableAntialiasGroup)
					this.grpOptions.Enabled=false;
				if(data.FileName!=null)
					if(data.FileName!=string.Empty)
						Text=Path.GetFileNameWithoutExtension(data.FileName);
				IsChecked=data.Create;
			}
			// The page is enabled only while its check is on, here and in OnPageCheckedChanged.
			Enabled=IsChecked;
			base.OnInitDialogPage (sender, e);
		}
		
		protected override void OnFinishingDialogPage(object sender,CyFinishDialogEventArgs e)
		{
			base.OnFinishingDialogPage (sender, e);
			// Cancel and other results skip validation, so Create is left unchanged.
			if(e.Result!=DialogResult.OK)
			{
				return;
			}
			// A checked page without a file name blocks closing with OK and shows a message titled
			// with the viewpoint name.
			if(edtFileName.Text==string.Empty&&IsChecked)
			{
				e.Cancel=true;
				RenderSettings settings=Data as RenderSettings;
				Graphics3D.BViewPoint viewPoint=settings!=null?settings.Parent as Graphics3D.BViewPoint:null;
				MessageBox.Show(ResourceHelper.GetString("msgNoFileSelected"),viewPoint!=null?viewPoint.Props.ObjectName:Text);
				return;
			}
			RenderSettings data=Data as RenderSettings;
			if(data!=null)
			{
				// The check state is stored only after validation has passed, so a blocked close
				// does not change Create.
				data.Create=IsChecked;
			}
		}

		public override void OnPageCheckedChanged(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			Enabled=IsChecked;
		}

		#region Implementation of ISupportPreInitialize
		public override void PostInitialize ()
		{
			base.PostInitialize ();
			// The base post-initialization runs first and the controls are then built, completing
			// the deferred path of the preInitialize constructor.
			InitializeControls();
		}
		#endregion		
		#endregion

		protected override Brivelin.CyGUI.Base.UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Writing the editors below raises their change events, which can call back into this
			// method; the flag turns those nested calls into no-ops.
			if(updatingDialogData)
				return UpdateDialogDataResult.NoError;
			updatingDialogData=true;
			RenderSettings renderderProps=Data as RenderSettings;
			// The flag must be cleared on every return, otherwise later updates would be silently
			// skipped.
			if(renderderProps==null)
			{
				updatingDialogData=false;
				return UpdateDialogDataResult.Error;
			}
			UpdateDialogDataResult res;
			if(!updateDialogData)
			{
				// Loading resets FileChecked; it is set again only when a file is picked through
				// the dialog.
				renderderProps.FileChecked=false;
				numHeight.Value=renderderProps.ImageHeight;
				numWidth.Value=renderderProps.ImageWidth;
				edtFileName.Text=renderderProps.FileName;
				chkPreserveAspectRatio.Checked=renderderProps.PreserveAspectRatio;
				rdSizeUserDefined.Checked=renderderProps.SizeUserDefined;
				edtCompression.Value=renderderProps.Compression;
				chkRaytrace.Checked=renderderProps.RaytraceView;
				res=UpdateDialogDataResult.Initialization;
			}
			else
			{
				renderderProps.SizeUserDefined=rdSizeUserDefined.Checked;
				// Explicit editor values are used only for a user-defined size; otherwise the size
				// is taken from the view.
				if(renderderProps.SizeUserDefined)
				{
					renderderProps.ImageWidth=(int)numWidth.Value;
					renderderProps.ImageHeight=(int)numHeight.Value;
				}
				else
				{
					// With the view size chosen, the picture takes the active view form's outer
					// size; without such a form the previous size is kept.
					Form viewFormParam=(Application.ActiveViewMap.View as Form);
					if(viewFormParam!=null)
					{
						renderderProps.ImageHeight=viewFormParam.Height;
						renderderProps.ImageWidth=viewFormParam.Width;
					}
				}
				renderderProps.PreserveAspectRatio=chkPreserveAspectRatio.Checked;
				// The editor value is rounded to a whole number, so 75.4 is stored as 75.
				renderderProps.Compression=CyMath.Util.RoundToInt(edtCompression.Value);
				renderderProps.FileName=edtFileName.Text;
				renderderProps.SizeUserDefined=rdSizeUserDefined.Checked;
				renderderProps.RaytraceView=chkRaytrace.Checked;
				// The format follows the file name's extension, so renaming the file also changes
				// how the picture is encoded.
				renderderProps.CurrentFileFormat=renderderProps.GetFileFormat(Path.GetExtension(edtFileName.Text));
				res=UpdateDialogDataResult.ControlChange;
			}
			// Height divided by width, used by the size editors to keep the ratio; a 1920x1080
			// picture gives 0.5625. A zero width yields infinity or NaN in floating point rather
			// than an exception.
			m_aspect=(double)renderderProps.ImageHeight/renderderProps.ImageWidth;
			// The size editors and the ratio lock are editable only while a user-defined size is
			// selected.
			if(rdSizeUserDefined.Checked)
			{
				numHeight.Enabled=true;
				numWidth.Enabled=true;
				chkPreserveAspectRatio.Enabled=true;
			}
			else
			{
				numHeight.Enabled=false;
				numWidth.Enabled=false;
				chkPreserveAspectRatio.Enabled=false;
			}
			// Raytrace options can be opened only while raytracing is checked.
			btnRaytraceOption.Enabled=chkRaytrace.Checked;
			// The tooltip shows the stored file name, which is the value just loaded or just
			// written.
			toolTip1.SetToolTip(edtFileName,renderderProps.FileName);
			updatingDialogData=false;
			return res;
		}

		private void btnRaytraceOption_Click(object sender,EventArgs e)
		{
			RenderSettings renParams=Data as RenderSettings;
			if(renParams!=null && renParams.Parent!=null)
			{
				// Data whose parent is not a BViewPoint leaves the button without effect.
				Graphics3D.BViewPoint vp=renParams.Parent as Graphics3D.BViewPoint;
				if(vp!=null)
				{
					vp.RaytraceProps.ShowDialog();
				}
			}
		}
	}
}
