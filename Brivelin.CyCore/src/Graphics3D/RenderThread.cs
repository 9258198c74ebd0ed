/*
 * Renders a list of viewpoints to image files or to the clipboard on a worker thread, and reports
 * progress through a shared progress object. The constructor takes the active 3D view's scene
 * graph and background settings and gives them to a separate image renderer. Run then loops over
 * the viewpoints: it sets up a camera and the renderer from each one, renders, and passes the
 * resulting bitmap to SaveImage. The renderer's progress callback updates per-image and overall
 * progress, and it cancels rendering once the shared progress data is marked aborted. Dispose
 * releases the scene graph and the renderer through the scene manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.PrilaZo.Threading;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo.IO;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyCore.Graphics3D
{
	public class RenderThread:ThreadBase,IProgressDataProvider,IDisposable
	{
		/// <summary>
		/// Used for the progress bar
		/// </summary>
		private readonly SharedProgressData progressData=new SharedProgressData();
		/// <summary>
		/// ViewPoints to process
		/// </summary>
		private readonly IList<BViewPoint> viewPoints;
		/// <summary>
		/// Renderer to use
		/// </summary>
		private IRendererImage renderer;
		/// <summary>
		/// SceneGraph from View
		/// </summary>
		private ISceneGraph sceneGraph;
		/// <summary>
		/// Counts finished viewpoints and is the base of overall progress, where each viewpoint is
		/// worth 100 units: with 2 done and the current image at 40, overall progress is 240.
		/// </summary>
		private int processedViewPoints;
		private bool disposed;

		public RenderThread(IList<BViewPoint> viewPoints)
		{
			this.viewPoints=viewPoints;
			// Only a 3D view supplies a scene graph and renderer settings; for any other view both
			// fields stay null.
			ViewMap3D vmap3d=Application.ActiveView.ViewMap as ViewMap3D;
			if(vmap3d!=null)
			{
				this.sceneGraph=vmap3d.SceneGraph.Clone();
				this.renderer=SceneManager.CreateRenderer("RendererImage") as IRendererImage;
				this.renderer.BackgroundColor=vmap3d.Renderer.BackgroundColor;
				this.renderer.BackgroundImage=vmap3d.Renderer.BackgroundImage;
				this.renderer.BackgroundMode=vmap3d.Renderer.BackgroundMode;
				this.renderer.TopColor=vmap3d.Renderer.TopColor;
				this.renderer.HighColor=vmap3d.Renderer.HighColor;
				this.renderer.LowColor=vmap3d.Renderer.LowColor;
				this.renderer.BottomColor=vmap3d.Renderer.BottomColor;
				// Routes the renderer's progress reports to OnProgressEvent, which is where
				// per-image progress and abort handling happen.
				this.renderer.ProgressAbort+=new ProgressEventFunc(OnProgressEvent);
			}
		}
#region IDisposable-Stuff

		/// <summary>
		/// Only a call with disposing set to true releases the renderer and scene graph. The flag
		/// is set either way, so any later call does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if(!this.disposed)
			{
				if(disposing)
				{
					if(this.renderer!=null)
					{
						SceneManager.DisposeRenderer(this.renderer);
						this.renderer=null;
					}
					if(this.sceneGraph!=null)
					{
						SceneManager.DisposeSceneGraph(this.sceneGraph);
						this.sceneGraph=null;
					}
				}

			}
			disposed=true;
		}

		public void Dispose()
		{
			this.Dispose(true);
		}
#endregion
		/// <summary>
		/// Saves the image to disk and reacts on errors
		/// </summary>
		/// <param name="viewPoint">The viewpoint scope</param>
		/// <param name="bmp">The picture to save</param>
		public static bool SaveImage(BViewPoint viewPoint,Bitmap bmp)
		{
			// MemoryBmp is the format that means "copy to clipboard" instead of writing a file.
			if(viewPoint.RenderProps.CurrentFileFormat!=System.Drawing.Imaging.ImageFormat.MemoryBmp)
			{
				try
				{
					// An existing file is opened for writing and closed straight away to test
					// write access. A missing file is not tested. If the test fails, the user
					// picks another name, or the method returns false without saving.
					if(File.Exists(viewPoint.RenderProps.FileName))
					{
						FileStream fs=File.OpenWrite(viewPoint.RenderProps.FileName);
						fs.Close();
					}
				}
				catch
				{
					string msg=ResourceHelper.GetString("msgFileAccessDenied");
					msg=String.Format(msg,viewPoint.RenderProps.FileName);
					MessageBox.Show(msg,ResourceHelper.GetString("strTitleFileAccessError"),MessageBoxButtons.OK,MessageBoxIcon.Error);
					CySaveFileDialog dlg=new CySaveFileDialog(CyUtil.IO.CyFileType.Picture);
					if(dlg.ShowDialog()==DialogResult.OK)
					{
						viewPoint.RenderProps.FileName=dlg.ChosenFile;
					}
					else
					{
						return false;
					}
				}
				if(viewPoint.RenderProps.CurrentFileFormat==System.Drawing.Imaging.ImageFormat.Jpeg)
				{
					System.Drawing.Imaging.EncoderParameters encoder=new System.Drawing.Imaging.EncoderParameters(1);
					// Find the correct image codec
					System.Drawing.Imaging.ImageCodecInfo imageCodecInfo=null;
					// Finds the encoder by its MIME type, because the quality setting needs the
					// overload that takes a codec.
					System.Drawing.Imaging.ImageCodecInfo[] codecs=System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
					foreach(System.Drawing.Imaging.ImageCodecInfo codecInfo in codecs)
					{
						if(codecInfo.MimeType=="image/jpeg")
						{
							imageCodecInfo=codecInfo;
							break;
						}
					}
					encoder.Param[0]=new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality,viewPoint.RenderProps.Compression);
					bmp.Save(viewPoint.RenderProps.FileName,imageCodecInfo,encoder);
				}
				else
				{
					bmp.Save(viewPoint.RenderProps.FileName,viewPoint.RenderProps.CurrentFileFormat);
				}
			}
			else
			{
				// Puts a copy on the clipboard because the caller disposes the bitmap it passed
				// in.
				Clipboard.SetDataObject(new Bitmap(bmp));
			}
			return true;
		}

		/// <summary>
		/// Do the work, in this case: Render some pictures to files
		/// </summary>
		public override int Run()
		{
			// Each viewpoint gets 100 units of the overall bar, so 3 viewpoints give a maximum of
			// 300.
			processedViewPoints=0;
			progressData.OverallMaximum=viewPoints.Count*100;
			progressData.OverallText=ResourceHelper.GetString("strRenderPictures");
			ICameraNode camera=SceneManager.CreateCameraNode();
			try
			{
			foreach(BViewPoint viewPoint in viewPoints)
			{
				// Abort the thread?
				if(progressData.Aborted) break;
				// Resets the per-image bar to 0 of 100 and labels it with the target file name.
				progressData.CurrentMaximum=100;
				progressData.CurrentProgress=0;
				progressData.CurrentText=Path.GetFileName(viewPoint.RenderProps.FileName);
				FireStatusTick(ThreadBaseState.Initializing);

				// Update the camera with parameters from the viewPoint
				camera.Position=(Vector3)viewPoint.Position.Clone();
				camera.Target=(Vector3)viewPoint.Target.Clone();
				camera.Up=(Vector3)viewPoint.Up.Clone();
				camera.Ortho=viewPoint.Ortho;
                camera.FieldOfView = viewPoint.FieldOfView;

				renderer.Resize(viewPoint.RenderProps.ImageWidth,viewPoint.RenderProps.ImageHeight);
				
					viewPoint.RaytraceProps.ApplyToRenderer(this.renderer);
				// Per-viewpoint colors override the ones taken from the view. A null color leaves
				// the renderer's current value, which may have been set by an earlier viewpoint in
				// this loop.
				if(viewPoint.RenderProps.BackColor != null)
					this.renderer.BackgroundColor=viewPoint.RenderProps.BackColor;
				if(viewPoint.RenderProps.BottomColor != null)
					this.renderer.BottomColor=viewPoint.RenderProps.BottomColor;
				if(viewPoint.RenderProps.TopColor!=null)
					this.renderer.TopColor=viewPoint.RenderProps.TopColor;
                if (viewPoint.RenderProps.LowColor != null)
                    this.renderer.LowColor = viewPoint.RenderProps.LowColor;
                if (viewPoint.RenderProps.HighColor != null)
                    this.renderer.HighColor = viewPoint.RenderProps.HighColor;
				this.renderer.BackgroundMode=viewPoint.RenderProps.BackMode;

				this.renderer.Render(sceneGraph,camera);

                Bitmap theImage = new Bitmap(this.renderer.Target);
				bool saved;
				// If SaveImage throws, the bitmap is disposed and the exception ends Run. The
				// finally block still releases the camera.
				try
				{
					saved=SaveImage(viewPoint,theImage);
				}
				catch
				{
					theImage.Dispose();
					throw;
				}
				// When the user cancels the save, overall progress is moved to the end of this
				// viewpoint's 100-unit slot before the next one starts.
				if(!saved)
				{
					theImage.Dispose();
					processedViewPoints++;
					progressData.SetRawProgressOverall(processedViewPoints*100);
					continue;
				}
				theImage.Dispose();
				processedViewPoints++;
			}
			}
			finally
			{
				// Releases the camera even when rendering or saving throws. The Finished tick
				// after this is reached only when the loop ends normally or through an abort
				// break.
				SceneManager.DisposeSceneNode(camera);
			}
			FireStatusTick(ThreadBaseState.Finished);
			return 0;
		}

		private void OnProgressEvent(object sender,RenderProgressEventArgs raea)
		{
			// Abort is requested both through the event arguments and directly on the renderer.
			if(progressData.Aborted)
			{
				raea.Abort=true;
				renderer.AbortRendering();
				FireStatusTick(ThreadBaseState.Finished);
				return;
			}
			progressData.CurrentProgress=(int)raea.Progress;
			// Overall progress is the finished viewpoints plus the current image's percentage: one
			// done at 50 percent gives 150.
			progressData.SetRawProgressOverall((processedViewPoints*100)+(int)raea.Progress);
			FireStatusTick(ThreadBaseState.Initializing);
		}

		/// <summary>
		/// Callers share this object with Run and OnProgressEvent, including the Aborted flag
		/// checked before each viewpoint and on every progress event.
		/// </summary>
		public SharedProgressData ProgressData
		{
			get{return progressData;}
		}
	}
}
