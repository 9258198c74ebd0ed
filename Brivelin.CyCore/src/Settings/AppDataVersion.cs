namespace Brivelin.CyCore.Settings
{
	/// <summary>
	/// Sub types of the registered property sets (<see cref="BasePropertiesCollection.FindBasePropertiesList(System.Type, int)"/>):
	/// the set the settings edit and new elements start from is sub type 0, as the plug-ins register it.
	/// </summary>
	public static class AppDataVersion
	{
		public const int Settings = 0;
	}
}
