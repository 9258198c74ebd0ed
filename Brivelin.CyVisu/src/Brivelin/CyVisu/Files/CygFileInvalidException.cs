using System;
using Brivelin.PrilaZo;

namespace Brivelin.CyVisu.Files
{
	/// <summary>
	/// Thrown when a Cygnic file (material, texture or object file) can't be read or written.
	/// The message is given as the key of a string resource of this assembly.
	/// </summary>
	public class CygFileInvalidException : BaseException
	{
		public CygFileInvalidException(string resourceKey)
			: base(ResourceHelper.Instance.ReadString(resourceKey))
		{
		}
	}
}
