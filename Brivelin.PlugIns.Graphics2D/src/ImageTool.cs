using System;
using System.Windows.Forms;

using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;

namespace Brivelin.PlugIns.Graphics2D
{
	/// <summary>
	/// Summary description for ImageTool.
	/// </summary>
	public class ImageTool : RectTool
	{ 
		private readonly Image2DProperties image2DProps;

		public ImageTool(Document doc, BFoil foil, string undoText, int nPoints, 
							  RectType rectType) : 
			base(doc, foil, undoText, nPoints, rectType)
		{
			restrictToWorkingPlane = false;
			// The registered image defaults are used when present. Otherwise the tool keeps its
			// own rectangle-shaped image properties.
			image2DProps = (Image2DProperties)CyCore.Application.BaseProps.FindBaseProperties(typeof(BaseImage), 0);

			if(image2DProps == null)
				image2DProps = new Image2DProperties(typeof(BaseImage), 
																0, Filled2DType.Rectangle);

			// The base constructor may already have created a cursor.
			if(cursor == null)
				CreateDefaultCursor(false);
		}

		#region overrides

		/// <summary>
		/// Called when the tool is deactivated.
		/// </summary>
		public override void OnDeactivate(Tool.Result result)
		{
			base.OnDeactivate (result);
			// The chosen picture is cleared so that it is not reused the next time the tool is
			// used.
			image2DProps.FillProps.ImagePath = null;
		}
		#endregion //overrides

		/// <summary>
		/// Opens a dialog for the user in order to choose the image which is going 
		/// to be associated with one of this kind of elements.
		/// </summary>
		public bool GetFileName()
		{
			// Returns true only when a file was chosen and its path stored. Cancelling, missing
			// fill properties, or an exception all return false.
			CyOpenFileDialog openFile = new CyOpenFileDialog(CyFileType.RasterGraphicsImage);

			if(openFile.ShowDialog(CyCore.Application.MDIWindow) == DialogResult.OK)
			{
				FillProperties props = image2DProps.FillProps;

				if(props == null)
					return false;

				try
				{
					string relativePath = IOManager.IORegistry[CyFileType.RasterGraphicsImage].
										DefaultPaths.GetRelativePath(openFile.ChosenFile);

					// A path relative to the default raster image folders is stored when one
					// exists. Otherwise the absolute path is stored.
					props.ImagePath = (relativePath != null) ? relativePath : openFile.ChosenFile;
				}
				catch(OutOfMemoryException e)
				{
					Logging.Log(this, new BaseException("No valid image format.", e));
					return false;
				}
				catch(Exception e)
				{
					Logging.Log(this, e);
					return false;
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Creates the simulator <see cref="BaseImage"/> element.
		/// </summary>
		/// <param name="viewSpecific">Whether the element belongs to a single view.</param>
		/// <param name="p1">First corner.</param>
		/// <param name="p2">Second corner.</param>
		/// <param name="p3">Third corner.</param>
		/// <param name="p4">Fourth corner.</param>
		/// <param name="showUserMessage">Whether the user is told about a zero size.</param>
		protected override BaseRect CreateBaseRect(bool viewSpecific, Vector3 p1,
													Vector3 p2, Vector3 p3,
                                                    Vector3 p4, bool showUserMessage)
		{
			double width = p1.GetDistanceTo(p2);
			double height = p1.GetDistanceTo(p4);

			// If width or height equals zero, inform the user and return
			if(Util.NearZero(width) || Util.NearZero(height))
			{
				if(showUserMessage)
				{
					MessageBox.Show(null, ResourceHelper.GetString("msgBoxZeroSize"),
							ResourceHelper.GetString("strUserValidationTitle"), MessageBoxButtons.OK,
							MessageBoxIcon.Hand);
				}
				return null;
			}
			// Both dimensions are written into the shared properties before the element is created
			// from them.
			image2DProps.Height = width;
			image2DProps.Width = height;
            BaseRect rect = new BaseImage(document, viewSpecific, p1, p2, p3, p4,
                                                        image2DProps, true);
			return rect;
		}
	}
}
