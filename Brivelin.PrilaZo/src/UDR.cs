namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Positions of the length unit descriptions in the Units configuration (metre first), as
	/// NumericEditor.SetPreferredUnitDescription takes them.
	/// </summary>
	public static class UDR
	{
		public const byte Cm = 1;
	}
}
