using System;
using System.Drawing;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// An object containing information of an skin preview image, the skin name and its description
	/// </summary>
	public class PreviewInfo : IDisposable
	{
		string _name;

		/// <summary>
		/// The name of the skin
		/// </summary>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		string _description;

		/// <summary>
		/// The free name of the skin
		/// </summary>
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
		readonly Image _image;

		/// <summary>
		/// Public construtor for the PreviewInfo object
		/// </summary>
		/// <param name="name">The skin name</param>
		/// <param name="description">A short description</param>
		/// <param name="image">The skin preview image</param>
		public PreviewInfo(string name, string description, Image image)
		{
			// The image is held, not copied; Dispose disposes it, so callers must not keep using
			// it afterward.
			this._name = name;
			this._description = description;
			this._image = image;
		}
		/// <summary>
		/// The skin preview image
		/// </summary>
		public Image Image
		{
			get { return _image; }
		}

		/// <summary>
		/// No finalizer is shown, so Dispose(false) is never reached here.
		/// </summary>
		bool disposed;
		/// <summary>
		/// Disposes of this object and all of its resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Disposes of this object and all of its resources.
		/// </summary>
		/// <param name="disposing">False if called by the destructor</param>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					if (_image != null)
						_image.Dispose();
				}
			}
			// Set outside the check, so a repeated Dispose call does nothing further.
			disposed = true;
		}
	}

}
