using System;

namespace Brivelin.CyMath
{
	/// <summary>
	/// Angles in radians that drawing code points markers and symbols by.
	/// </summary>
	public static class Constants
	{
		public const double PI = Math.PI;
		public const double PI_HALF = 0.5 * Math.PI;
		public const double PI_3HALF = 1.5 * Math.PI;
	}
}
