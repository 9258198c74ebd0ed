namespace Brivelin.PrilaZo.Bits
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// A transfer job of the service. Failing service calls are reported through the manager's
	/// OnInterfaceError event.
	/// </summary>
	public class BitsJob
	{
		private readonly BitsManager manager;
		private readonly IBackgroundCopyJob job;
		private readonly Guid jobId;

		internal BitsJob(BitsManager manager, IBackgroundCopyJob job)
		{
			this.manager = manager;
			this.job = job;
			job.GetId(out jobId);
		}

		internal IBackgroundCopyJob Interface
		{
			get { return job; }
		}

		public Guid JobId
		{
			get { return jobId; }
		}

		public string DisplayName
		{
			get
			{
				string name = null;
				Call(delegate { job.GetDisplayName(out name); }, "GetDisplayName");
				return name;
			}
		}

		public JobState State
		{
			get
			{
				JobState state = JobState.Error;
				Call(delegate { job.GetState(out state); }, "GetState");
				return state;
			}
		}

		public JobPriority Priority
		{
			get
			{
				JobPriority priority = JobPriority.Normal;
				Call(delegate { job.GetPriority(out priority); }, "GetPriority");
				return priority;
			}
			set { Call(delegate { job.SetPriority(value); }, "SetPriority"); }
		}

		public JobProgress Progress
		{
			get
			{
				BG_JOB_PROGRESS progress = new BG_JOB_PROGRESS();
				Call(delegate { job.GetProgress(out progress); }, "GetProgress");
				return new JobProgress(progress);
			}
		}

		public JobTimes Times
		{
			get
			{
				BG_JOB_TIMES times = new BG_JOB_TIMES();
				Call(delegate { job.GetTimes(out times); }, "GetTimes");
				return new JobTimes(times);
			}
		}

		public ProxySettings ProxySettings
		{
			get { return new ProxySettings(job); }
		}

		/// <summary>
		/// The error the job stopped on, or null.
		/// </summary>
		public BitsError Error
		{
			get
			{
				IBackgroundCopyError error = null;
				if (State != JobState.Error && State != JobState.TransientError)
				{
					return null;
				}
				Call(delegate { job.GetError(out error); }, "GetError");
				return error != null ? new BitsError(error) : null;
			}
		}

		/// <summary>
		/// Adds a file to download from the URL to the local path; false when the service refuses it.
		/// </summary>
		public bool AddFile(string remoteUrl, string localName)
		{
			return Call(delegate { job.AddFile(remoteUrl, localName); }, "AddFile");
		}

		public void Resume()
		{
			Call(delegate { job.Resume(); }, "Resume");
		}

		public void Suspend()
		{
			Call(delegate { job.Suspend(); }, "Suspend");
		}

		public void Cancel()
		{
			Call(delegate { job.Cancel(); }, "Cancel");
		}

		/// <summary>
		/// Ends a transferred job, making the downloaded files available.
		/// </summary>
		public void Complete()
		{
			Call(delegate { job.Complete(); }, "Complete");
		}

		private bool Call(Action action, string description)
		{
			try
			{
				action();
				return true;
			}
			catch (COMException exception)
			{
				manager.PublishException(this, exception, description);
				return false;
			}
		}
	}
}
