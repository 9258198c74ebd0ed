namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// A delegate type for CyConfigBase property changed event handling.
	/// </summary>
	public delegate void CyConfigBaseEventHandler(object sender, CyConfigBaseEventArgs e);
}
