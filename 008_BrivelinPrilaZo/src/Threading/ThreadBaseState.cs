namespace Brivelin.PrilaZo.Threading
{
	/// <summary>
	/// Possible states of the ThreadBase class
	/// </summary>
	public enum ThreadBaseState
	{
		/// <summary>
		/// Unknown is 0, the default value before a thread has started.
		/// </summary>
		Unknown,
		Running,
		Stopped
	}
}
