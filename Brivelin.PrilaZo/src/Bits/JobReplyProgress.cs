/*
 * Read-only view over a BG_JOB_REPLY_PROGRESS value, exposing reply byte counts.
 */
namespace Brivelin.PrilaZo.Bits
{
	using System;

	public class JobReplyProgress
	{
		internal JobReplyProgress(BG_JOB_REPLY_PROGRESS e)
		{
			this.backgroundCopyJobReplyProgress = e;
		}

		/// <summary>
		/// UInt64.MaxValue from the native side is reported as 0.
		/// </summary>
		public UInt64 BytesTotal
		{get{return this.backgroundCopyJobReplyProgress.BytesTotal ==
			 UInt64.MaxValue ? 0 : this.backgroundCopyJobReplyProgress.BytesTotal;}}

		public UInt64 BytesTransferred
		{get{return this.backgroundCopyJobReplyProgress.BytesTransferred;}}

		private BG_JOB_REPLY_PROGRESS backgroundCopyJobReplyProgress;
	}
}
