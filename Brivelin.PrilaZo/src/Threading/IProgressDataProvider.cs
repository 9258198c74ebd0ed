namespace Brivelin.PrilaZo.Threading
{
	/// <summary>
	/// Basic properties of a SharedProgressData class or object.
	/// </summary>
	public interface IProgressDataProvider
	{
		/// <summary>
		/// Progress data shared between the worker thread and its listeners.
		/// </summary>
		SharedProgressData ProgressData { get;}
	}
}
