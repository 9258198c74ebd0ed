namespace Brivelin.CyCore.Collections
{
	/// <summary>The loaded plug-ins.</summary>
	public class PlugInDataList : UniqueList<Brivelin.CyCore.PlugIn.PlugInData> { }
}
