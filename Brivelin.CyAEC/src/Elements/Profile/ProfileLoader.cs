using Brivelin.PrilaZo.IO;

namespace Brivelin.CyAEC.Elements.Profile
{
	/// <summary>
	/// Base of the loaders of profile contour files (the file register of the KindOfProfile
	/// category): each reads the 2D contour of a profile.
	/// </summary>
	public abstract class ProfileLoader : ILoader
	{
		public abstract string Name { get; }

		public abstract FileTypeDescriptionList SupportedFileTypes { get; }

		/// <summary>
		/// The contour in the file (an IGeo2D), or null.
		/// </summary>
		public abstract object Load(string fileName);
	}
}
