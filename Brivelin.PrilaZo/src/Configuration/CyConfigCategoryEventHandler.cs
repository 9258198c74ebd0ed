namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// A delegate type for hosting a CyConfigCategory action event.
	/// </summary>
	public delegate void CyConfigCategoryEventHandler(object sender, CyConfigCategoryEventArgs e);
}
