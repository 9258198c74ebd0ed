namespace Brivelin.CyCore.Graphics3D
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Windows.Forms;

	using Brivelin.CyCore;
	using Brivelin.CyCore.Settings;
	using Brivelin.CyGUI;
	using Brivelin.CyGUI.Base;
	using Brivelin.PrilaZo.Threading;
  using Brivelin.CyVisu;
  using Brivelin.CyVisu.Public;
  using ResourceHelper = Brivelin.CyCore.ResourceHelper;
  using Application = Brivelin.CyCore.Application;

  /// <summary>
  /// Dialog object that edits the render settings of the active view and of every stored view
  /// point, then renders and saves the views marked for creation.
  /// </summary>
  public class RenderHandler : CyDialogObject
	{
		BFoilInternal rootObj = null;

    Document doc;

		public RenderHandler(Document doc)
		{
      this.doc = doc;
      rootObj = doc.FoilInternal;

			SetDialogData();
		}

		public override IList PreparePageDialog(CyDialogPageArgs args)
		{
			((Control)args.PageDialog).Text = ResourceHelper.GetString("strTitleSavePictureDlg");
			args.PageDialog.DataEventHandling  = PageEventHandlingType.Manual;
			args.PageDialog.DefaultsEventHandling = PageEventHandlingType.Manual;
			return base.PreparePageDialog (args);
		}
	
		/// <summary>
		/// Returns false to keep the dialog open: on a base validation failure, or when the user
		/// refuses to overwrite existing files.
		/// </summary>
		public override bool ApplyDataToObject(IList modifiedDataObjects, CyDialogChangeEventArgs eventArgs)
		{
			// Don't apply if error
			if (!base.ApplyDataToObject(this.dataObjects, eventArgs))
				return false;
        
			// Copy render settings over to the obj
			System.Collections.Generic.IList<BViewPoint> viewModified = new System.Collections.Generic.List<BViewPoint>();
			// Only settings whose parent is a view point are applied. Views are cloned after their
			// settings are copied, so renders and file names use the edited values.
			foreach (RenderSettings renderProp in modifiedDataObjects)
			{
				BViewPoint pts = renderProp.Parent as BViewPoint;
				if (pts != null)
				{
					renderProp.CopyValuesTo(pts.RenderProps);

					// Add to modified list
					if (renderProp.Create)
						viewModified.Add(pts.Clone() as BViewPoint);
				}
			}
			// Find the objects with the same file name that already exist
			StringCollection existingFiles = new StringCollection();

      foreach (BViewPoint pts in viewModified)
      {
        // Files already checked and memory bitmaps are skipped, so they never cause an overwrite
        // prompt.
        if (!pts.RenderProps.FileChecked && pts.RenderProps.CurrentFileFormat != ImageFormat.MemoryBmp)
        {
          if (File.Exists(pts.RenderProps.FileName))
            existingFiles.Add(pts.RenderProps.FileName);
        }
      }

			if (existingFiles.Count > 0)
			{
				string strFiles = "\n\n";
				foreach (string str in existingFiles)
				{
					strFiles = strFiles + str + "\n";
				}

				// This always holds because the string starts with two newlines; the prompt
				// depends only on the file count.
				if (strFiles != string.Empty)
				{
					string message = ResourceHelper.GetString("msgOverWriteFile");
					if (existingFiles.Count > 1)
						message = ResourceHelper.GetString("msgOverWriteFiles");
					// The format receives the file list as argument 0 and a newline as argument 1,
					// for the resource text to use.
					if (MessageBox.Show(string.Format(message, strFiles, '\n'),
						ResourceHelper.GetString("strOverWriteFileTitle"),	MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
						return false;
				}
			}

			// Sort those views which need to be raytraced from those rendered directly
			System.Collections.Generic.IList<BViewPoint> viewHW = new System.Collections.Generic.List<BViewPoint>();
			System.Collections.Generic.IList<BViewPoint> viewSW = new System.Collections.Generic.List<BViewPoint>();
			foreach (BViewPoint entry in viewModified)
			{
        // Raytraced views go to the background list and all others are rendered now. The list
        // names do not match what they hold.
        if (entry.RenderProps.RaytraceView)
          viewHW.Add(entry);
        else
          viewSW.Add(entry);
			}

			// Render the remaining views with the renderer of the active view
			if (viewSW.Count > 0)
			{
				// Try to find the active view, if it's an opengl view we can 
				// use its scene graph to avoid re-firing all scene elements
        ViewMap3D activeView = Application.ActiveView.ViewMap as ViewMap3D;

				// With no 3D active view, the directly rendered views are silently neither
				// rendered nor saved, yet the method still returns true.
				if (activeView != null)
				{
					ISceneGraph map = activeView.SceneGraph;
					IRenderer renderer = activeView.Renderer;

          // One camera node is reused for every view, with its vectors cloned so the view points'
          // own vectors are not shared, and it is disposed after the loop.
          ICameraNode camera = SceneManager.CreateCameraNode();
          foreach (BViewPoint entry in viewSW)
					{
            camera.Position = (Brivelin.CyMath.Vector3)entry.Position.Clone();
            camera.Target = (Brivelin.CyMath.Vector3)entry.Target.Clone();
            camera.Up = (Brivelin.CyMath.Vector3)entry.Up.Clone();
            camera.Ortho = entry.Ortho;
            camera.FieldOfView = entry.FieldOfView;

            // Render the image
            Bitmap image = renderer.RenderToImage(map, camera,
              entry.RenderProps.ImageWidth, entry.RenderProps.ImageHeight);

            // Save this image to a file
            RenderThread.SaveImage(entry, image);

            // Each bitmap is released right after saving, so large images do not pile up across
            // views.
            image.Dispose();
					}

          SceneManager.DisposeSceneNode(camera);
				}
			}

			// Render raytraced views in a background thread
			if (viewHW.Count > 0)
			{
				// The progress dialog listens to the sink before the sink is registered and
				// started, so it does not miss early status ticks.
				RenderThread renderThread = new RenderThread(viewHW);

				ThreadSink sink = new ThreadSink(renderThread);

				// Create and show dialog
				CyAsyncProgressDialog dialog = new CyAsyncProgressDialog(renderThread);
				sink.SetListener ((Control)dialog, new StatusTickHandler(dialog.StatusTick));
                ((Control)dialog).Show();

				// Add and start the thread
				Application.ThreadController.AddThreadSink(sink);
				sink.Start();
			}

			// For raytraced views, true means only that rendering has started; the files are
			// written later by the background thread.
			return true;
		}

		//
		// Helper methods
		//
		private void SetDialogData()
		{
			// Active viewport data is only stored in RenderSettings if user has never rendered any image
			ViewMap3D activeView = Application.ActiveView.ViewMap as ViewMap3D;
			// The active view's settings come first in the data list, followed by those of the
			// stored view points.
			if (activeView != null)
			{
        BViewPoint viewPoint = activeView.ExtractViewPoint();
				// Only the active view map is marked for creation, so it is rendered by default.
				if (activeView == Application.ActiveViewMap)
				{
					viewPoint.RenderProps.Create = true;
				}

				// The view name with ": " removed becomes the object name and the page title. For
				// example, "View: 1" gives "View1".
				viewPoint.Props.ObjectName = activeView.View.ViewName.Replace(": ", "");

				// If it's not user defined, use the current active view
				if (!viewPoint.RenderProps.SizeUserDefined)
				{
          // The image size follows the active window. For example, a 1024 x 768 form gives a 1024
          // x 768 image.
          System.Windows.Forms.Form frm = Application.ActiveViewMap.View as System.Windows.Forms.Form;
					if (frm != null)
					{
						viewPoint.RenderProps.ImageHeight = frm.Height;
						viewPoint.RenderProps.ImageWidth = frm.Width;
					}
				}

				// Add the render settings of the view point
				this.dataObjects.Add(viewPoint.RenderProps);
				// Parent is set here so that ApplyDataToObject can find the view point behind each
				// settings object.
				this.dataObjects[dataObjects.Count - 1].Parent = viewPoint;

				RenderSettings rp = this.dataObjects[dataObjects.Count - 1] as RenderSettings;
				if (rp != null)
				{
					rp.CustomizeText (0, viewPoint.Props.ObjectName);
				}
			}

			if (rootObj != null)
			{
                foreach (IBaseObject baseObj in rootObj.BaseObjectList)
				{
                    BaseObject baseObject = (BaseObject)baseObj;
					if (baseObject is BViewPoint)
					{
						this.dataObjects.Add((baseObject as BViewPoint).RenderProps);
						this.dataObjects[dataObjects.Count - 1].Parent = baseObject;

						RenderSettings rp = this.dataObjects[dataObjects.Count - 1] as RenderSettings;
						if (rp != null)
						{
							rp.CustomizeText (0, (baseObject as BViewPoint).Props.ObjectName);
						}
					}
				}
			}
		}
    
	}
}
