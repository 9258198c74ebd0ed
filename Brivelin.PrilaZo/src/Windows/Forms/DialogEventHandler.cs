namespace Brivelin.PrilaZo.Windows.Forms
{
	/// <summary>
	/// A delegate type for hosting an event that occurs on a dialog.
	/// </summary>
	public delegate void DialogEventHandler(object sender, DialogEventArgs eventArgs);
}
