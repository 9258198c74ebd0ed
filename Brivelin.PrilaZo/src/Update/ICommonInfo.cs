namespace Brivelin.PrilaZo.Update
{
	/// <summary>
	/// Provides a base properties for any plugin or news type information.
	/// </summary>
	public interface ICommonInfo
	{
		/// <summary>
		/// Tells which kind of info this is, such as update, plug-in, add-on or news.
		/// </summary>
		CommonInfoType InfoType { get;}
		string Name { get;}
		string Description { get;}
		string ToolTipURL { get;}
		string MoreInfoURL { get;}
	}
}
