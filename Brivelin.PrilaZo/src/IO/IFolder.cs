namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// A folder given by its path, as a register's DefaultPaths name it.
	/// </summary>
	public class IFolder
	{
		private readonly string path;

		public IFolder(string path)
		{
			this.path = path ?? string.Empty;
		}

		public string Path
		{
			get { return path; }
		}

		public static implicit operator IFolder(string path)
		{
			return path == null ? null : new IFolder(path);
		}
	}
}
