namespace Brivelin.PrilaZo.Threading
{
	/// <summary>
	/// A delegate type for the thread to communicate with its owning delegate.
	/// </summary>
	public delegate void StatusTickHandler(StatusTickEventArgs args);
}
