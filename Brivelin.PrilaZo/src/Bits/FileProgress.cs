/*
 * Wraps a native BG_FILE_PROGRESS value passed in at construction and exposes its counters as
 * read-only properties.
 */
namespace Brivelin.PrilaZo.Bits
{
	using System;

	public class FileProgress
	{
		internal FileProgress(BG_FILE_PROGRESS e)
		{
			this.backgroundCopyFileProgress = e;
		}

		/// <summary>
		/// A native total of UInt64.MaxValue is reported as 0.
		/// </summary>
		public UInt64 BytesTotal
		{get{return this.backgroundCopyFileProgress.BytesTotal ==
			 UInt64.MaxValue ? 0 : this.backgroundCopyFileProgress.BytesTotal;}}

		public UInt64 BytesTransferred
		{get{return this.backgroundCopyFileProgress.BytesTransferred;}}

		/// <summary>
		/// The native field converts to true when it is nonzero.
		/// </summary>
		public bool Completed
		{get{return Convert.ToBoolean(this.backgroundCopyFileProgress.Completed);}}

		private BG_FILE_PROGRESS backgroundCopyFileProgress;
	}
}
