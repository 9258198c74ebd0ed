namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// A delegate type for CyConfig property changed event handling.
	/// </summary>
	public delegate void CyConfigEventHandler(object sender, CyConfigEventArgs e);
}
