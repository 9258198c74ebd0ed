namespace Brivelin.CyCore.Guides
{
	/// <summary>
	/// Sub type numbers under which guide properties are registered: the 2D guide settings are
	/// the properties of BGuide with sub type 0, which every guide tool uses.
	/// </summary>
	internal static class GuideSubTypes
	{
		public const int DimType2D = 0;
	}
}
