using System;
using System.IO;
using System.Windows.Forms;
using App.Dialogs;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Files;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Threading;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.Converter
{
#region ProgressDialog class
	/// <summary>
	/// Summary description for ProgressDialog.
	/// </summary>
	public class ProgressDialog : System.Windows.Forms.Form
	{
		#region Delegates

		/// <summary>
		/// Invokes the progress bar update on its thread
		/// </summary>
		private delegate void ProgressUpdateHandler(int progress, Infragistics.Win.UltraWinProgressBar.UltraProgressBar progressBar);

		#endregion

		#region Controls
		private Infragistics.Win.Misc.UltraButton m_btnCancel;

		private Infragistics.Win.Misc.UltraLabel m_lblDialogTitle;
		private Infragistics.Win.Misc.UltraLabel m_lblCurrentFile;
		private Infragistics.Win.UltraWinProgressBar.UltraProgressBar m_progessBarOverall;
		private Brivelin.Preview.BrivelinPreview m_viewScene;
		private System.ComponentModel.Container components;
		private Infragistics.Win.UltraWinProgressBar.UltraProgressBar m_progressBarCurrent;
		#endregion

		#region Members

		/// <summary>
		/// flag to keep track if the shown event is fired, because we have to make sure it is fired after the dialog is completely initialized
		/// </summary>
		private bool m_bInitialized = false;

		/// <summary>
		/// Indicates wether the progress dlg is aborted
		/// </summary>
		private bool m_bAborted = false;

		/// <summary>
		/// Instance of the loader used for load
		/// </summary>
		private AsyncIoBase m_asyncIoBase = null;

		/// <summary>
		/// Instance of the sink used for load
		/// </summary>
		private AsyncIoSink m_asyncIoSink = null;

		/// <summary>
		/// Indicates wether the current selected files are all obj's, because objects don't support the async interfaces
		/// </summary>
		private bool m_bAllObjects = false;

		/// <summary>
		/// Holds the path names to loaded
		/// </summary>
		private string[] m_fileNames;

		/// <summary>
		/// Indicates wether the current selected files are OBJ's or COR bundles
		/// </summary>
		private bool m_bOBJorCOR;

		/// <summary>
		/// The conversion options applied to each converted object
		/// </summary>
		private BatchSettings m_conversionOptions;

		/// <summary>
		/// Data that needs to be passed around is kept in this structure
		/// </summary>
		private ConversionDialogData m_conversionData;

		/// <summary>
		/// Needed to keep track off the number of files converted
		/// </summary>
		private int m_iFileCount = 0;

		/// <summary>
		/// Colleciton containing all the object names that could not be converted.
		/// </summary>
		private System.Collections.Specialized.StringCollection m_errorList = new System.Collections.Specialized.StringCollection();
		private System.Windows.Forms.Label m_lblStatus;
		#endregion // Members

		#region Construction

		#region Constructor(s)

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="fileNames">array of full paths for file conversion</param>
		/// <param name="bOBJorCOR">flag to determine if the fileNames contain OBJ files or Brivelin binary files</param>
		/// <param name="opt">The conversion options to be used ont the conversion</param>
		/// <param name="dlg">The data of the conversion dialog</param>
		internal ProgressDialog(string[] fileNames, bool bOBJorCOR, BatchSettings opt, ConversionDialogData dlg)
		{
			// Controls must exist before the constructor sets label texts below, so this call
			// stays first.
			InitializeComponent();

			// set the properties of the different texts on the progress bar dlg
			m_bOBJorCOR = bOBJorCOR;
			m_lblDialogTitle.Text = ResourceHelper.GetString("strConverting3DObjects");
			m_lblCurrentFile.Text = ResourceHelper.GetString("strConvertTitle");
			m_conversionOptions = opt;
			m_conversionData = dlg;
			m_fileNames = fileNames;
		}
		#endregion // Construction

		#region Disposal

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );

			// The sink is aborted after base disposal, so a loader still running when the form is
			// disposed is stopped with a 100 ms wait.
			if (m_asyncIoSink != null)
			{
				m_asyncIoSink.Abort(100);
			}
		}
		#endregion // Disposal

		#endregion // Construction

		#region Methods

		#region Event handler methods

		/// <summary>
		/// If this event is fired and its first time (m_bInitialized is false) it is time to start a the loading procedure
		/// </summary>
		/// <param name="ea"></param>
		private void OnShown(object sender, System.EventArgs ea)
		{
			// The form runs the whole job from its Activated or Shown event, whichever comes first
			// (Mono raises Activated only where a window manager activates the window); Activated
			// fires again each time the window regains focus (for example after a message box
			// closes); the flag keeps the work from starting twice.
			if (!m_bInitialized)
			{
				m_bInitialized = true;
				if (m_bOBJorCOR)
				{
					ConvertFile(m_fileNames);
				}
				else
				{
					SaveBundle(m_fileNames);
				}
				this.Close();
			}
		}

		/// <summary>
		/// This method is called when the Cancel button is presesd
		/// </summary>
		/// <param name="ea"></param>
		private void OnButtonCancelClick(object sender, System.EventArgs ea)
		{
			if (!m_bAborted)
			{
				// update label to inform user about operation abort
				m_lblCurrentFile.Text = ResourceHelper.GetString("strOperationIsAborting");

				// detach the machine status to prevent from concurrent backgrount method calls
				// and to prevent crash at gui thread
				if(m_asyncIoBase != null)
				{
					// Unhooking before clearing the reference stops further status ticks from
					// calling back into this form once cancelling has begun.
					m_asyncIoBase.eventStatusTick -= new StatusTickHandler(OnAsyncIoBaseStatus);
				}

				m_asyncIoBase = null;

				m_bAborted = true;

				// Work runs on the UI thread inside the loop, so the abort is marshalled there
				// when the click arrives from another thread.
				if (this.InvokeRequired)
				{
					this.Invoke(new Converter.VoidDelegate(inAbortThread));
					return;
				}
				else
				{
					inAbortThread();
				}
			}
		}

		private void OnAsyncIoBaseStatus(StatusTickEventArgs data)
		{
			// Any state other than Running, or a cancel, ends the load; inAbortThread clears
			// m_asyncIoSink, which is what releases the wait loop in ConvertFile.
			if ((data.State != ThreadBaseState.Running) || m_bAborted)
			{
				if (this.InvokeRequired)
				{
					this.Invoke(new Converter.VoidDelegate(inAbortThread));
					return;
				}
				else
				{
					inAbortThread();
					return;
				}
			}

			// m_asyncIoBase can be cleared by a cancel between ticks, so progress is only read
			// while it is still set.
			if(m_asyncIoBase != null)
				UpdateProgressBar(m_asyncIoBase.Data.OverallProgress, m_progressBarCurrent);
								
		}
		#endregion

		#region Garbage collection method

		/// <summary>
		/// on this method its time to clean up even some more than usual. It occures that when you load 
		/// a lot of objects you consume a lot of memory. With .NET you can't easily free the memory, you
		/// only set the reference to null and force a latere cleanup. Here its time to do it!
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="ea"></param>
		private void OnDeactivate(object sender , System.EventArgs ea)
		{		
			// all waiting object will be deleted
			System.GC.Collect();
		}
		#endregion

		/// <summary>
		/// Converts the selected files. There are two pathes to differ about. First load objects or
		/// second load bundles.
		/// </summary>
		/// <param name="fileNames"></param>
		private void ConvertFile(string[] fileNames)
		{
			try
			{
				// The overall bar counts files, so its value is the index of the file being
				// processed, for example 3 of 10.
				m_progessBarOverall.Maximum = fileNames.Length;

				// The error list is rebuilt for each run so ShowResults reports only this batch.
				m_errorList = new System.Collections.Specialized.StringCollection();

				// loop over all file paths
				for (int i=0;i<fileNames.Length;++i)
				{
					// set the label to "loading"
					m_lblStatus.Text = ResourceHelper.GetString("strLoadingObject");

					// get filename
					string strFilename = fileNames[i];

					// counter for total progress bar
					int iPercentage = i;

					// create output filename
					string strOutFilename = strFilename;

					// With structure, the part of the path under CurrentDirectory is kept. For
					// example "C:\in\a\b.obj" with CurrentDirectory "C:\in" becomes "\a\b", and
					// the source path must begin with that directory.
					if (m_conversionData.WithStructure)
					{
						// remove directory
						strOutFilename = strOutFilename.Remove(0, m_conversionData.CurrentDirectory.Length);

						// remove extension
						string strExtension = Path.GetExtension (strOutFilename);
						strOutFilename = strOutFilename.Remove(strOutFilename.Length - strExtension.Length);
					}
					else
					{
						// remove directory and extension
						strOutFilename = Path.GetFileNameWithoutExtension (strOutFilename);
					}
					
					// create path
					string strFDir = m_conversionData.SameDirectory ? m_conversionData.CurrentDirectory : m_conversionData.TargetDirectory;
					// Every output gets the ".cyg" extension whatever the source type was.
					strOutFilename = Path.Combine(strFDir, strOutFilename) + ".cyg";

					// OVERWRITE??
					if (File.Exists(strOutFilename) &&
						m_conversionData.FileHandle == FileHandling.Ask &&
						MessageBox.Show(ResourceHelper.GetString("msgOverWriteFile").Replace("%s", strOutFilename), ResourceHelper.GetString("strOverWriteFileTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
						DialogResult.No)
					{
						continue;
					}

					// With Ask, a Yes answer falls through to overwrite; NotOverwrite skips
					// existing targets without asking.
					if (File.Exists(strOutFilename) && m_conversionData.FileHandle == FileHandling.NotOverwrite)
					{
						continue;
					}

					// RESET THE CURRENT SCENE
					m_viewScene.Scene.ClearScene();

					m_lblCurrentFile.Text = fileNames[i];

					m_progessBarOverall.Value = iPercentage;


					// CONVERT!!!
					if (!Convert(fileNames[i]))
					{
						// Abort here
						inAbortThread();
						// A file with no usable loader is stopped and skipped without being added
						// to the error list.
						continue;
					}

					// first make sure that the directory exists
					if (strOutFilename.Length < 260)
					{
						// Only paths under the 260 character limit get their directory created;
						// longer targets are skipped silently.
						if (!Directory.Exists(Path.GetDirectoryName(strOutFilename)))
						{
							Directory.CreateDirectory(Path.GetDirectoryName(strOutFilename));
						}
					}
					else
					{
						continue;
					}

					if (m_asyncIoBase != null)
					{
						// run
						m_asyncIoSink.Start();

						// needed for synchronization!!!
						while (m_asyncIoSink != null && m_bAborted == false)
						{
							// The loop pumps messages so status ticks and Cancel can run, and it
							// ends when inAbortThread sets the sink to null or the user aborts.
							Application.DoEvents();
						}

						if (m_asyncIoBase != null)
						{
							// A loader that finished without producing a scene counts as a failed
							// file.
							if (m_asyncIoBase.Data.Scene == null)
							{
								// add failed file to conversion error log
								m_errorList.Add(fileNames[i]);
								continue;
							}

							m_viewScene.Scene.AddObject(m_asyncIoBase.Data.Scene);
							m_viewScene.ShowAll();

							// show objects now
							m_viewScene.Refresh();

							//Save the converted file
							Converting(m_asyncIoBase.Data.Scene, strOutFilename);
							// The handler is removed after each file because the same loader
							// instance may be found again for the next file.
							m_asyncIoBase.eventStatusTick -= new StatusTickHandler(OnAsyncIoBaseStatus);
						}
					}
					else if (m_bAllObjects)
					{
						// save the file immediately
						Converting(m_viewScene.CurrentObject, strOutFilename);
						// Allow the UI to update as this could take a while
						Application.DoEvents();
					}

					if (m_bAborted)
					{
						break;
					}				
				}

				// close progress bar
				this.Close();

				ShowResults ();

				m_asyncIoBase = null;
			}
			catch (Exception ex)
			{
				Brivelin.PrilaZo.Logging.Log (this, "Convert", ex.Message, LoggingType.Error);				
			}
		}

		/// <summary>
		/// This method will be called when all files contain exclusively Brivelin binaries (CWB or CYG files)
		/// </summary>
		/// <param name="fileNames"></param>
		private void SaveBundle (string[] fileNames)
		{
			// Only the first path is used, both for the extension that selects the writer and as
			// the output target; every selected file is first loaded into the scene written.
			string strExt = Path.GetExtension (fileNames[0]);
			for (int i=0;i<fileNames.Length;++i)
			{
				m_viewScene.AddObject (fileNames[i]);
			}
			IGroupNode saveNode = m_viewScene.CreateGroup ();
			foreach (IWriter writer in IOManager.IORegistry[CyFileType.Models].Writers)
			{
				ISceneNodeWriter nodeWriter = (ISceneNodeWriter)writer;
				if (nodeWriter.SupportedFileTypes.IncludesExtension (strExt))
				{
					// Each object added leaves the scene's list, so the list is taken from its end.
					for (int j=m_viewScene.Scene.Objects.Count-1;j>=0;--j)
					{
						saveNode.AddChild (m_viewScene.Scene.Objects[j]);
					}
					nodeWriter.Write (saveNode, fileNames[0]);
					break;
				}
			}
		}

		/// <summary>
		/// forcefully stop all loader threads
		/// </summary>
		private void inAbortThread()
		{
			// if it is a asynchronous loader then stop it
			if(m_asyncIoBase != null)
			{
				try
				{
					if(m_asyncIoSink != null)
						m_asyncIoSink.Stop(100);
				}
				catch (Exception e)
				{
					Logging.Log (this, "ObjectLoaded", e.Message, LoggingType.Error);
				}

				// The event must be unhooked here as well as on cancel, because this also runs
				// when a load ends normally.
				m_asyncIoBase.eventStatusTick -= new StatusTickHandler(OnAsyncIoBaseStatus);
				
				m_asyncIoSink = null;
			}
			m_viewScene.ShowAll();
		}

		/// <summary>
		/// here the actual object load starts. Find the right object loader
		/// </summary>
		/// <returns></returns>
		private bool Convert(string strSrcFileName)
		{
			string strExt = Path.GetExtension (strSrcFileName);
			// State is reset first so a failed lookup does not leave the previous file's loader or
			// object mode active.
			m_asyncIoBase = null;
			m_bAllObjects = false;
			m_progressBarCurrent.Visible = true;
			ISceneNodeLoader foundLoader = null;
			foreach (ILoader loader in Brivelin.PrilaZo.IO.IOManager.IORegistry[CyFileType.Models].Loaders)
			{
				ISceneNodeLoader nodeLoader = (ISceneNodeLoader)loader;
				if (nodeLoader.SupportedFileTypes.IncludesExtension (strExt) && nodeLoader.AsynchronousSupport)
				{
					foundLoader = nodeLoader;
					break;
				}
			}
			// The first pass prefers a loader that supports asynchronous loading; the second
			// accepts any loader for the extension.
			if (foundLoader == null)
			{
				foreach (ILoader loader in Brivelin.PrilaZo.IO.IOManager.IORegistry[CyFileType.Models].Loaders)
				{
					ISceneNodeLoader nodeLoader = (ISceneNodeLoader)loader;
					if (nodeLoader.SupportedFileTypes.IncludesExtension (strExt))
					{
						foundLoader = nodeLoader;
						break;
					}
				}
			}

			if (foundLoader == null)
			{
				return false;
			}

			if (!foundLoader.AsynchronousSupport)
			{
				// Of the synchronous loaders, only ".aco" files are handled, by adding them
				// straight to the preview; any other extension fails.
				if (String.Compare(Path.GetExtension(strSrcFileName.ToLower()), ".aco", true) == 0)
				{
					m_viewScene.ClearScene();
					m_viewScene.CurrentObject = m_viewScene.AddObject(strSrcFileName);
					m_viewScene.ShowAll();
					m_bAllObjects = true;
					m_progressBarCurrent.Visible = false;
					return true;
				}
				else
				{
					return false;
				}
			}

			// create asynchron data container
			AsyncIoData data = new AsyncIoData();
			data.FileName = strSrcFileName;

			// reset current background thread object
			m_asyncIoBase = foundLoader as AsyncIoBase;
			// The found loader is assumed to derive from AsyncIoBase whenever it reports
			// asynchronous support.
			m_asyncIoBase.eventStatusTick += new StatusTickHandler(OnAsyncIoBaseStatus);
			
			// run loader thread
			m_asyncIoSink = foundLoader.AsyncLoad(data);

			return true;
		}

		/// <summary>
		/// This method will apply the conversion settings and really save the file
		/// </summary>
		/// <param name="nodeToWrite"></param>
		/// <param name="strOutFilename"></param>
		private bool Converting (ISceneNode nodeToWrite, string strOutFilename)
		{
			m_lblStatus.Text = ResourceHelper.GetString("strConvertingObject");
			m_lblStatus.Refresh();

			try
			{
				if (nodeToWrite == null)
				{
					m_errorList.Add(strOutFilename);
					return false;
				}

				// Scaling is uniform on all three axes by one factor.
				nodeToWrite.TransformControl.ScaleBy(m_conversionOptions.ScaleFactor, m_conversionOptions.ScaleFactor, m_conversionOptions.ScaleFactor);
				nodeToWrite.DefaultZ		= m_conversionOptions.Height;
				nodeToWrite.DropMode        = m_conversionOptions.PlaceHeight;

				if (m_conversionOptions.ChangeShininess)
				{
					ObjectPropertyBag.SetShininess (nodeToWrite, m_conversionOptions.Shininess);
				}
				if (m_conversionOptions.TwoSidedMat)
				{
					ObjectPropertyBag.SetTwoSided (nodeToWrite);
				}
				if (m_conversionOptions.ChangeSpecularRate)
				{
					ObjectPropertyBag.SetSpecularIntensity (nodeToWrite, m_conversionOptions.SpecularRate);
				}
				// A diffuse factor of 1 would change nothing, so scaling is skipped in that case.
				if (m_conversionOptions.DiffuseFactor != 1 && m_conversionOptions.ChangeDiffuseRate)
				{
					ObjectPropertyBag.ScaleDiffuse (nodeToWrite, m_conversionOptions);
				}

				if (m_conversionOptions.WeldMaterials)
				{
					nodeToWrite.WeldMaterials (true);
					nodeToWrite.WeldGeometry ();
				}

				// The rotation is baked into the geometry, so it is saved in the vertices rather
				// than kept as a transform.
				if (m_conversionOptions.RotateZ && m_conversionOptions.RotationZ != 0)
				{
					nodeToWrite.TransformControl.RotateZ (m_conversionOptions.RotationZ);
					nodeToWrite.ApplyTransformToGeometry ();
				}

				//Add Brivelin object info chunk
				ISceneNode objectNode = m_viewScene.Scene.Objects[m_viewScene.Scene.Objects.Count-1];
				if (m_conversionOptions.CreateInfoChunk && !ObjectPropertyBag.WriteInfoChunk(objectNode, strOutFilename, m_conversionOptions))
				{
					m_errorList.Add(strOutFilename + ResourceHelper.GetString("strInfoChunkFailed"));
				}

				// Failures of these chunks are recorded, but the object is still saved.
				if (m_conversionOptions.DocumentName != String.Empty && !ObjectPropertyBag.AttachPdf (objectNode, m_conversionOptions.DocumentName, strOutFilename))
				{
					m_errorList.Add(strOutFilename + ResourceHelper.GetString("strPdfChunkFailed"));
				}

				if (!m_viewScene.Scene.SaveAsObject(strOutFilename))
				{
					m_errorList.Add(strOutFilename);
				}

				// The counter grows even when SaveAsObject fails; the failure only appears in the
				// error list.
				m_iFileCount++;

				return true;
			}
			catch
			{
				// Any exception is swallowed and the file is not added to the error list.
				return false;
			}
		}

		/// <summary>
		/// method which will update the progress bar form the main thread
		/// </summary>
		/// <param name="progress"></param>
		/// <param name="progressBar"></param>
		private void UpdateProgressBar(int progress, Infragistics.Win.UltraWinProgressBar.UltraProgressBar progressBar)
		{
			// if this method is called from a different thread then call it on the main thread
			if (progressBar.InvokeRequired)
			{
				ProgressUpdateHandler progressBarDelegate = new ProgressUpdateHandler(UpdateProgressBar);
				this.Invoke(progressBarDelegate, new object[] {progress, progressBar});
			}
			else
			{
				// set progress
				if (progress < 100)
				{
					progressBar.Value = progress;
				}
			}
		}

		/// <summary>
		/// Displays the results of the conversion.
		/// If there have been no errors a message box is displayed containing the amount of files converted.
		/// If there were errors the Conversion Error dialog will be displayed containing all files that could not be converted.
		/// </summary>
		private void ShowResults()
		{

			// Once any error is recorded, the error dialog replaces the converted count message.
			if (m_errorList.Count == 0)
			{
				string message = ResourceHelper.GetString ("strDirConverted");
				MessageBox.Show (message.Replace("%n", m_iFileCount.ToString()), 
					ResourceHelper.GetString("strConvertTitle"), 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Asterisk);
			}
			else
			{
				ConvertErrorDlg errDlg = new ConvertErrorDlg();
				errDlg.ErrorList = m_errorList;
				errDlg.ShowDialog(this);
			}
		}

		#region Dialog layout

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressDialog));
			this.m_btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.m_lblDialogTitle = new Infragistics.Win.Misc.UltraLabel();
			this.m_lblCurrentFile = new Infragistics.Win.Misc.UltraLabel();
			this.m_progessBarOverall = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
			this.m_viewScene = new Brivelin.Preview.BrivelinPreview();
			this.m_progressBarCurrent = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
			this.m_lblStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.m_btnCancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.m_btnCancel, "btnCancel");
			this.m_btnCancel.Name = "btnCancel";
			this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancelClick);
			// 
			// lblDialogTitle
			// 
			resources.ApplyResources(this.m_lblDialogTitle, "lblDialogTitle");
			this.m_lblDialogTitle.Name = "lblDialogTitle";
			// 
			// lblCurrentFile
			// 
			resources.ApplyResources(this.m_lblCurrentFile, "lblCurrentFile");
			this.m_lblCurrentFile.Name = "lblCurrentFile";
			// 
			// progressBarOverall
			// 
			this.m_progessBarOverall.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			resources.ApplyResources(this.m_progessBarOverall, "progressBarOverall");
			this.m_progessBarOverall.Name = "progressBarOverall";
			// 
			// brivelinPreview
			// 
			this.m_viewScene.AllowDrop = true;
			this.m_viewScene.BackColor = System.Drawing.Color.RoyalBlue;
			this.m_viewScene.BackgroundBottomColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(255)), ((System.Byte)(127)), ((System.Byte)(0)));
			this.m_viewScene.BackgroundColor = System.Drawing.Color.FromArgb(((System.Byte)(65)), ((System.Byte)(105)), ((System.Byte)(225)), ((System.Byte)(255)));
			this.m_viewScene.BackgroundHighColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(127)), ((System.Byte)(255)), ((System.Byte)(0)));
			this.m_viewScene.BackgroundLowColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(102)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_viewScene.BackgroundMode = Brivelin.CyVisu.Public.BackgroundMode.Repeat;
			this.m_viewScene.BackgroundTopColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(102)), ((System.Byte)(0)));
			this.m_viewScene.BackpicURL = "";
			this.m_viewScene.CurrentObject = null;
			this.m_viewScene.DisplayMode = Brivelin.CyVisu.Public.DisplayMode.Shaded;
			this.m_viewScene.DrawSnapGhost = true;
			this.m_viewScene.FixedLineColor = System.Drawing.Color.Black;
			this.m_viewScene.FixedLines = false;
			this.m_viewScene.InternalLightsOn = true;
			resources.ApplyResources(this.m_viewScene, "brivelinPreview");
			this.m_viewScene.MeasurementFactor = 1;
			this.m_viewScene.MeasurementLabel = "m";
			this.m_viewScene.MeasurementsVisible = true;
			this.m_viewScene.MenuEnabled = true;
			this.m_viewScene.Name = "brivelinPreview";
			this.m_viewScene.ObjectBasePath = "";
			this.m_viewScene.ObjectsLightsOn = false;
			this.m_viewScene.ObjectURL = "";
			this.m_viewScene.Ortho = false;
			this.m_viewScene.PhiPsiLocked = false;
			this.m_viewScene.PickRadius = 7.5D;
			this.m_viewScene.RayAntialias = Brivelin.Preview.AntialiasMode.Twice;
			this.m_viewScene.ShowFaceNormals = false;
			this.m_viewScene.ShowVertexNormals = false;
			this.m_viewScene.SnapEditing = false;
			this.m_viewScene.SnapEnabled = true;
			this.m_viewScene.SnapPointColor = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_viewScene.SnapPointHighlightColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.m_viewScene.SnapPointRadius = 16;
			this.m_viewScene.SnapPointsVisible = false;
			this.m_viewScene.SnapPointTransparency = 0.25D;
			this.m_viewScene.SnapRadius = 0.3D;
			this.m_viewScene.SnapsOn = Brivelin.CyVisu.Public.SnapFlags.All;
			this.m_viewScene.TextureBasePath = "";
			this.m_viewScene.UIEnabled = true;
			this.m_viewScene.Zoom = 100;
			// 
			// progressBarCurrent
			// 
			this.m_progressBarCurrent.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			resources.ApplyResources(this.m_progressBarCurrent, "progressBarCurrent");
			this.m_progressBarCurrent.Name = "progressBarCurrent";
			// 
			// lblStatus
			// 
			resources.ApplyResources(this.m_lblStatus, "lblStatus");
			this.m_lblStatus.Name = "lblStatus";
			// 
			// ProgressDialog
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.m_lblStatus);
			this.Controls.Add(this.m_progressBarCurrent);
			this.Controls.Add(this.m_viewScene);
			this.Controls.Add(this.m_progessBarOverall);
			this.Controls.Add(this.m_lblCurrentFile);
			this.Controls.Add(this.m_lblDialogTitle);
			this.Controls.Add(this.m_btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProgressDialog";
			this.Deactivate += new System.EventHandler(this.OnDeactivate);
			this.Activated += new System.EventHandler(this.OnShown);
			this.Shown += new System.EventHandler(this.OnShown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion // Methods
	}
#endregion // BrivelinConvertProgress class
}
