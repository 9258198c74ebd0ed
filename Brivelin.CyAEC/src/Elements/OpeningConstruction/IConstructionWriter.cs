using Brivelin.PrilaZo.IO;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// Writes a window or door construction to a file.
	/// </summary>
	public interface IConstructionWriter : IWriter
	{
		/// <summary>
		/// Writes construction to fileName; false when it could not be written.
		/// </summary>
		bool Write(Construction construction, string fileName);
	}
}
