namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// A delegate type for converted images when converting documents into images.
	/// </summary>
	public delegate void ImageDataEventHandler(object sender, ImageDataEventArgs e);
}
