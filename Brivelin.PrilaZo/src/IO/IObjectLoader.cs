using System.Security.Permissions;


namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Methods for loading different kinds of objects.
	/// </summary>
	public interface IObjectLoader
	{
		/// <summary>
		/// Loads the file.
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		object Load(string fileName);
	}
}
