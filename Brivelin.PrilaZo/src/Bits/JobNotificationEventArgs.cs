/*
 * Event argument types form a hierarchy rooted in JobNotificationEventArgs. The
 * NotificationEventArgs branch carries a BitsJob, while the error variants add a BitsError or, for
 * COM failures, the caught COMException and a description.
 */
namespace Brivelin.PrilaZo.Bits
{
	using System;

	public class JobNotificationEventArgs :
		EventArgs
	{
		public JobNotificationEventArgs()
		{
		}
	}

	/// <summary>
	/// Carries only the error, with no job, unlike ErrorNotificationEventArgs.
	/// </summary>
	public class JobErrorNotificationEventArgs :
		JobNotificationEventArgs
	{
		internal JobErrorNotificationEventArgs(BitsError e)
		{
			this.error = e;
		}

		public BitsError Error
		{get{return this.error;}}

		private readonly BitsError error;
	}

	public class NotificationEventArgs :
		JobNotificationEventArgs
	{
		internal NotificationEventArgs(BitsJob e)
		{
			this.job = e;
		}

		public BitsJob Job
		{get{return this.job;}}

		private readonly BitsJob job;
	}

	public class ErrorNotificationEventArgs :
		NotificationEventArgs
	{
		internal ErrorNotificationEventArgs(BitsJob e, BitsError m) :
			base(e)
		{
			this.error = m;
		}

		public BitsError Error
		{get{return this.error;}}

		private readonly BitsError error;
	}

	public class BitsInterfaceNotificationEventArgs :
		NotificationEventArgs
	{
		internal BitsInterfaceNotificationEventArgs(BitsJob e, System.Runtime.InteropServices.COMException m, string n) :
			base(e)
		{
			this.description = n;
			this.comException = m;
		}

		/// <summary>
		/// Message and HResult are read from the wrapped exception on every access, so it must be
		/// non-null. HResult is the exception's ErrorCode.
		/// </summary>
		public string Message
		{get{return this.comException.Message;}}

		public string Description
		{get{return this.description;}}

		public int HResult
		{get{return this.comException.ErrorCode;}}

		private readonly string description;
		private readonly System.Runtime.InteropServices.COMException comException;
	}
}
