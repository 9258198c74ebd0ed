namespace Brivelin.PrilaZo.Threading
{
	/// <summary>
	/// A delegate type to set up the listening target.
	/// </summary>
	public delegate void ThreadSinkEventHandler(object sender, ThreadSinkEventArgs args);
}
