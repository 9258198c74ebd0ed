namespace Brivelin.PlugIns.OpeningConstruction
{
	/// <summary>
	/// Keys of the unit settings the plug-in shows its values in.
	/// </summary>
	internal static class Base
	{
		internal static class UnitIdentifier
		{
			/// <summary>The length unit.</summary>
			internal const int Length = (int)Brivelin.PrilaZo.UnitType.Length;
		}
	}
}
