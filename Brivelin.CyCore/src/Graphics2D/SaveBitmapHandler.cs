namespace Brivelin.CyCore.Graphics2D
{
	using System;
    using System.Collections;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Windows.Forms;
	using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.IO;
	using Brivelin.CyGUI.Base;
    using Brivelin.CyCore.Settings;


	/// <remarks>
	/// Summary description for SaveBitmapHandler.
	/// </remarks>
	public class SaveBitmapHandler : CyDialogObject
	{

		//////////////////////////////////////////////////////////////////////

		private readonly ViewMap2D		viewMap;


		//////////////////////////////////////////////////////////////////////


		public SaveBitmapHandler(IView view)
		{

			// test parameter
			if (view == null)
				throw new BaseArgumentNullException("view");

			// retrieve the view map
			this.viewMap	= view.ViewMap as ViewMap2D;
			// Only 2D views are supported, since the drawing goes through ViewMap2D.
			if (this.viewMap == null)
				throw new BaseInvalidOperationException("View must be a 2D-View!");

            // create a settings object (not a control -> deactivate anti aliasing manually)
            RenderSettings settings = new RenderSettings();
			// Antialiasing is switched off by hand because these settings are not hosted in a
			// control.
			settings.Parent = this;
            settings.DisableAntialiasGroup = true;

			Form viewForm = this.viewMap.ViewForm;
			if (viewForm != null)
			{
				// By default the image is the size of the view's client area; without a form, the
				// RenderSettings defaults are used.
				settings.ImageHeight = viewForm.ClientRectangle.Height;
				settings.ImageWidth	 = viewForm.ClientRectangle.Width;
			}
			settings.Create	= true;

            // ": " is removed from the view name so the default file name is a usable file name.
            string fileName = view.ViewName.Replace(": ", "");
			settings.CustomizeText(0, fileName);
            string path = IOManager.IORegistry[CyFileType.Image].DefaultPaths.GetUserPath();
            settings.FileName = System.IO.Path.Combine(path, fileName + ".bmp");
			this.dataObjects.Add(settings);

		}


		//////////////////////////////////////////////////////////////////////


        public override IList PreparePageDialog(CyDialogPageArgs args)
        {

            // setup the dialog
            args.PageDialog.Text = ResourceHelper.GetString("strTitleSaveBitmapDlg");

            // The dialog ignores data, defaults and preview events, so it only collects settings.
            args.PageDialog.DataEventHandling = PageEventHandlingType.Ignore;
            args.PageDialog.DefaultsEventHandling = PageEventHandlingType.Ignore;
            args.PageDialog.PreviewEventHandling = PageEventHandlingType.Ignore;

            return base.PreparePageDialog(args);

        }

		public override bool ApplyDataToObject(IList modifiedDataObjects, CyDialogChangeEventArgs eventArgs)
		{

			if (!base.ApplyDataToObject(this.dataObjects, eventArgs))
				return false;

			if (modifiedDataObjects.Count < 1)
				return false;

			// retrieve the settings
			RenderSettings settings = modifiedDataObjects[0] as RenderSettings;
			if (settings == null)
				return false;

			// WMF/EMF file formats are not supported (saving them causes
            // System.Runtime.InteropServices.ExternalExceptions), so fail here.
            Bitmap image;
            // WMF and EMF are rejected before any bitmap is created, because saving them throws an
            // ExternalException.
            if (settings.CurrentFileFormat != ImageFormat.Wmf && settings.CurrentFileFormat != ImageFormat.Emf)
            {
                // create the bitmap
                image = new Bitmap(settings.ImageWidth, settings.ImageHeight, PixelFormat.Format32bppArgb);
            }
            else
            {
                return false;
            }

			try
			{
			// draw to the bitmap
			if (!this.viewMap.DrawAllToImage(image))
				return false;

            // test for jpeg
            if (settings.CurrentFileFormat == ImageFormat.Jpeg)
            {
                // Adjust the compression:
                // First, you retrieve the codec for the desired format.
                // Second, you fill an EncoderParameters object with the
                // desired compression level.
                // Third, you call Save() on the Bitmap object with the 
                // proper parameters.
                EncoderParameters parms = new EncoderParameters(1);
                ImageCodecInfo	  jpgInfo = null;
                ImageCodecInfo[]  codecs;

                codecs = ImageCodecInfo.GetImageEncoders();
                foreach (ImageCodecInfo codec in codecs)
                {
                    // If no JPEG encoder is found, jpgInfo stays null and Save throws.
                    if (codec.MimeType == "image/jpeg") 
                    {
                        jpgInfo = codec;
                        break;
                    }
                }
                
                // The compression value is passed to the encoder as its quality parameter.
                parms.Param[0] = new EncoderParameter(Encoder.Quality, (long)settings.Compression);
                image.Save(settings.FileName, jpgInfo, parms);
            }
            else
            {
                // save the bitmap
                image.Save(settings.FileName, settings.CurrentFileFormat);
            }

            return true;
			}
			finally
			{
				image.Dispose();
			}
        }

    }
}
