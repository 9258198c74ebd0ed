using System.Drawing;

namespace Brivelin.PrilaZo.Drawing
{
	/// <summary>
	/// Basic properties for a cached image.
	/// </summary>
	public interface ICachedImage
	{
		/// <summary>
		/// Path of the file the image was cached from.
		/// </summary>
		string FileName{ get;}
		Image Image { get;}
	}
}
