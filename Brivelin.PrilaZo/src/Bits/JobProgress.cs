/*
 * Read-only view over a BG_JOB_PROGRESS value passed in at construction, reporting byte and file
 * counts.
 */
namespace Brivelin.PrilaZo.Bits
{
	using System;

	public class JobProgress
	{
		internal JobProgress(BG_JOB_PROGRESS e)
		{
			this.backgroundCopyJobProgress = e;
		}

		/// <summary>
		/// As with file progress, a native total of UInt64.MaxValue is reported as 0, so callers
		/// computing a percentage must guard against a zero total.
		/// </summary>
		public UInt64 BytesTotal
		{get{return this.backgroundCopyJobProgress.BytesTotal ==
			 UInt64.MaxValue ? 0 : this.backgroundCopyJobProgress.BytesTotal;}}

		public UInt64 BytesTransferred
		{get{return this.backgroundCopyJobProgress.BytesTransferred;}}

		public UInt32 FilesTotal
		{get{return this.backgroundCopyJobProgress.FilesTotal;}}

		public UInt32 FilesTransferred
		{get{return this.backgroundCopyJobProgress.FilesTransferred;}}

		private BG_JOB_PROGRESS backgroundCopyJobProgress;
	}
}
