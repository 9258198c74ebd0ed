using System;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Flag tests on enum values, written as calls on the value
	/// (<c>modification.AnyFlagsSet(Modifications.MoveX | Modifications.MoveY)</c>).
	/// </summary>
	internal static class FlagsExtensions
	{
		/// <summary>True if every flag of <paramref name="flags"/> is set in <paramref name="value"/>.</summary>
		public static bool AllFlagsSet(this Enum value, Enum flags)
		{
			ulong mask = Convert.ToUInt64(flags);
			return (Convert.ToUInt64(value) & mask) == mask;
		}

		/// <summary>True if at least one flag of <paramref name="flags"/> is set in <paramref name="value"/> (never for no flags).</summary>
		public static bool AnyFlagsSet(this Enum value, Enum flags)
		{
			return (Convert.ToUInt64(value) & Convert.ToUInt64(flags)) != 0;
		}
	}
}
