/*
 * Carries a file path and its ImageData to event handlers; both properties are settable, so
 * handlers may replace them.
 */
namespace Brivelin.PrilaZo.IO
{
	public class ImageDataEventArgs : System.EventArgs
	{
		private string _filePath;
		private ImageData _imageData;

		public ImageDataEventArgs(string filePath, ImageData imageData)
		{
			_filePath = filePath;
			_imageData = imageData;
		}

		public string FilePath {
			get { return _filePath; }
			set { _filePath = value; }
		}

		public ImageData ImageData
		{
			get { return _imageData; }
			set { _imageData = value; }
		}
	}
}
