/*
 * Converts the FILETIME fields of a BG_JOB_TIMES value into DateTime on each property read,
 * through Utils.ToClrTime.
 */
namespace Brivelin.PrilaZo.Bits
{
	using System;

	public class JobTimes
	{
		internal JobTimes(BG_JOB_TIMES e)
		{
			this.backgroundCopyJobTimes = e;
		}

		public DateTime CreationTime
		{get{return Utils.ToClrTime(this.backgroundCopyJobTimes.CreationTime);}}

		public DateTime ModificationTime
		{get{return Utils.ToClrTime(this.backgroundCopyJobTimes.ModificationTime);}}

		/// <summary>
		/// A zero FILETIME comes back as DateTime.MinValue.
		/// </summary>
		public DateTime TransferCompletionTime
		{get{return Utils.ToClrTime(this.backgroundCopyJobTimes.TransferCompletionTime);}}

		private BG_JOB_TIMES backgroundCopyJobTimes;
	}
}
