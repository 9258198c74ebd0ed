namespace Brivelin.PlugIns.OpeningConstruction.Properties
{
	/// <summary>
	/// The plug-in's strings by name (the strongly typed access to its string resources).
	/// </summary>
	internal static class Resources
	{
		internal static string strConstructionPropertiesSource
		{
			get { return ResourceHelper.GetString("strConstructionPropertiesSource"); }
		}

		internal static string strConstructionPropertiesDestination
		{
			get { return ResourceHelper.GetString("strConstructionPropertiesDestination"); }
		}
	}
}
