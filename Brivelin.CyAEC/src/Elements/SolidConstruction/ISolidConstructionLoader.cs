using Brivelin.PrilaZo.IO;

using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Elements.SolidConstruction
{
	/// <summary>
	/// Loads the properties of a solid construction from a file (a solid placed from the
	/// catalogue).
	/// </summary>
	public interface ISolidConstructionLoader : ILoader
	{
		/// <summary>
		/// The solid properties in the file, or null if the file holds none.
		/// </summary>
		object Load(string fileName);
	}
}
