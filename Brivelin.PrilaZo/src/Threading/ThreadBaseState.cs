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
		Stopped,

		/// <summary>
		/// Names of the states used by some threads: starting and ending count as running, finished
		/// as stopped.
		/// </summary>
		Initializing = Running,
		Terminating = Running,
		Finished = Stopped,
		Completed = Stopped
	}
}
