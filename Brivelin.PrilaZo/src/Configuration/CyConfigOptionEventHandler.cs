namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// A delegate type for hosting a CyConfigOption action event.
	/// </summary>
	public delegate void CyConfigOptionEventHandler(object sender, CyConfigOptionEventArgs e);
}
