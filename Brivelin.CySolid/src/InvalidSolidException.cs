using System;
using Brivelin.PrilaZo;

namespace Brivelin.CySolid
{
	/// <summary>
	/// Thrown when a solid operation meets a solid without its external (kernel) solid, or the
	/// kernel fails to create or combine one.
	/// </summary>
	public class InvalidSolidException : BaseException
	{
		public InvalidSolidException(string message) : base(message)
		{
		}
	}
}
