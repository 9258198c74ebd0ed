/*
 * Wraps the copy service's manager object: it keeps a dictionary of job wrappers keyed by job Id,
 * fills it through EnumJobs and CreateJob, and receives the service's callbacks on itself as
 * IBackgroundCopyCallback. Every callback looks its job up through Find, so notifications for one
 * Id reach handlers with the same BitsJob instance. EnumJobs and the BitsJob calls report failed
 * service calls as OnInterfaceError events, while the calls in CreateJob let a COMException reach
 * the caller.
 */
namespace Brivelin.PrilaZo.Bits
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Access to the Background Intelligent Transfer Service: the jobs of an owner, new jobs and the
	/// service's notifications about them. Creating it fails where the service does not exist.
	/// </summary>
	public class BitsManager : IBackgroundCopyCallback
	{
		private const uint EnumAllUsers = 0x0001;
		/// <summary>
		/// The callbacks each job made by CreateJob asks the service for: transfer finished, error,
		/// and modification.
		/// </summary>
		private const uint NotifyFlags = (uint)(NotificationFlags.JobTransferred | NotificationFlags.JobErrorOccured | NotificationFlags.JobModified);

		private readonly IBackgroundCopyManager manager;
		/// <summary>
		/// Keyed by job Id; EnumJobs replaces its contents as a whole, while CreateJob and Find
		/// only add to it.
		/// </summary>
		private readonly Dictionary<Guid, BitsJob> jobs = new Dictionary<Guid, BitsJob>();

		public event EventHandler<NotificationEventArgs> OnJobAdded;
		public event EventHandler<NotificationEventArgs> OnJobRemoved;
		public event EventHandler<NotificationEventArgs> OnJobModified;
		public event EventHandler<NotificationEventArgs> OnJobTransferred;
		public event EventHandler<ErrorNotificationEventArgs> OnJobError;
		public event EventHandler<BitsInterfaceNotificationEventArgs> OnInterfaceError;

		public BitsManager()
		{
			manager = (IBackgroundCopyManager)new BackgroundCopyManager();
		}

		public Dictionary<Guid, BitsJob> Jobs
		{
			get { return jobs; }
		}

		/// <summary>
		/// Reads the owner's jobs from the service; jobs new since the last call raise OnJobAdded,
		/// jobs gone raise OnJobRemoved.
		/// </summary>
		public void EnumJobs(JobOwner owner)
		{
			// Built completely before the shared dictionary is touched, so a failing enumeration
			// leaves jobs unchanged and raises only OnInterfaceError, with a null job.
			Dictionary<Guid, BitsJob> current = new Dictionary<Guid, BitsJob>();
			try
			{
				IEnumBackgroundCopyJobs enumJobs;
				manager.EnumJobs(owner == JobOwner.AllUsers ? EnumAllUsers : 0, out enumJobs);
				uint fetched;
				IBackgroundCopyJob job;
				enumJobs.Next(1, out job, out fetched);
				// Next is asked for one job at a time, and the loop ends on the first call that
				// fetches none.
				while (fetched == 1)
				{
					BitsJob bitsJob = new BitsJob(this, job);
					// A job already known keeps its existing wrapper; for example, with jobs {A,
					// B} and the service returning {B, C}, B stays the old instance, A is reported
					// removed and C added.
					current[bitsJob.JobId] = jobs.ContainsKey(bitsJob.JobId) ? jobs[bitsJob.JobId] : bitsJob;
					enumJobs.Next(1, out job, out fetched);
				}
			}
			catch (COMException exception)
			{
				PublishException(null, exception, "EnumJobs");
				return;
			}
			List<BitsJob> removed = new List<BitsJob>();
			foreach (KeyValuePair<Guid, BitsJob> pair in jobs)
			{
				if (!current.ContainsKey(pair.Key))
				{
					removed.Add(pair.Value);
				}
			}
			List<BitsJob> added = new List<BitsJob>();
			foreach (KeyValuePair<Guid, BitsJob> pair in current)
			{
				if (!jobs.ContainsKey(pair.Key))
				{
					added.Add(pair.Value);
				}
			}
			// The dictionary is replaced before any event is raised, so handlers already see the
			// new set of jobs.
			jobs.Clear();
			foreach (KeyValuePair<Guid, BitsJob> pair in current)
			{
				jobs.Add(pair.Key, pair.Value);
			}
			foreach (BitsJob job in removed)
			{
				Raise(OnJobRemoved, job);
			}
			foreach (BitsJob job in added)
			{
				Raise(OnJobAdded, job);
			}
		}

		/// <summary>
		/// Creates a job that reports its transfer, errors and changes to this manager.
		/// </summary>
		public BitsJob CreateJob(string displayName, JobType jobType)
		{
			Guid jobId;
			IBackgroundCopyJob job;
			manager.CreateJob(displayName, jobType, out jobId, out job);
			job.SetNotifyInterface(this);
			job.SetNotifyFlags(NotifyFlags);
			BitsJob bitsJob = new BitsJob(this, job);
			// Stored before OnJobAdded is raised, so handlers can already find the job under its
			// Id.
			jobs[jobId] = bitsJob;
			Raise(OnJobAdded, bitsJob);
			return bitsJob;
		}

		internal void PublishException(BitsJob job, COMException exception, string description)
		{
			if (OnInterfaceError != null)
			{
				OnInterfaceError(this, new BitsInterfaceNotificationEventArgs(job, exception, description));
			}
		}

		private void Raise(EventHandler<NotificationEventArgs> handler, BitsJob job)
		{
			if (handler != null)
			{
				handler(this, new NotificationEventArgs(job));
			}
		}

		private BitsJob Find(IBackgroundCopyJob job)
		{
			Guid jobId;
			job.GetId(out jobId);
			BitsJob bitsJob;
			// A job the service reports but the dictionary lacks is wrapped and stored without
			// OnJobAdded, and because it is then known, a later EnumJobs raises no OnJobAdded for
			// it either.
			if (!jobs.TryGetValue(jobId, out bitsJob))
			{
				bitsJob = new BitsJob(this, job);
				jobs[jobId] = bitsJob;
			}
			return bitsJob;
		}

		#region IBackgroundCopyCallback

		void IBackgroundCopyCallback.JobTransferred(IBackgroundCopyJob pJob)
		{
			Raise(OnJobTransferred, Find(pJob));
		}

		void IBackgroundCopyCallback.JobError(IBackgroundCopyJob pJob, IBackgroundCopyError pError)
		{
			if (OnJobError != null)
			{
				OnJobError(this, new ErrorNotificationEventArgs(Find(pJob), new BitsError(pError)));
			}
		}

		void IBackgroundCopyCallback.JobModification(IBackgroundCopyJob pJob, uint dwReserved)
		{
			Raise(OnJobModified, Find(pJob));
		}

		#endregion
	}
}
