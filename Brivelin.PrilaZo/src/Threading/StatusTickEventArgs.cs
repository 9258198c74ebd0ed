using System;

namespace Brivelin.PrilaZo.Threading
{
	/// <summary>
	/// The state of a thread, and its exit code once it has stopped, carried by a status tick.
	/// </summary>
	public class StatusTickEventArgs : EventArgs
	{
		/// <summary>
		/// Exit code of a thread ended by a stop request.
		/// </summary>
		public const int StopExit = -1;

		/// <summary>
		/// Exit code of a thread ended by an abort.
		/// </summary>
		public const int AbortExit = -2;

		private readonly ThreadBaseState state;
		private readonly int exitCode;

		public StatusTickEventArgs(ThreadBaseState state)
			: this(state, 0)
		{
		}

		public StatusTickEventArgs(ThreadBaseState state, int exitCode)
		{
			this.state = state;
			this.exitCode = exitCode;
		}

		public ThreadBaseState State
		{
			get { return state; }
		}

		public int ExitCode
		{
			get { return exitCode; }
		}

		public bool IsRunning()
		{
			return state == ThreadBaseState.Running;
		}
	}
}
