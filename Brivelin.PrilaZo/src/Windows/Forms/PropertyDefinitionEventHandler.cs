namespace Brivelin.PrilaZo.Windows.Forms
{
	/// <summary>
	/// A delegate type for hosting an event that occurs when a property definition value changes.
	/// </summary>
	public delegate void PropertyDefinitionEventHandler(object sender, PropertyDefinitionEventArgs e);
}
