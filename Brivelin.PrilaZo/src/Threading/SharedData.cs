using System.Threading;

namespace Brivelin.PrilaZo.Threading
{
	/// <summary>
	/// Base of data shared between a worker thread and its listeners: a reader/writer lock and
	/// locked copies of single fields.
	/// </summary>
	public class SharedData
	{
		private readonly ReaderWriterLock rwLock = new ReaderWriterLock();

		public void ReadLock()
		{
			rwLock.AcquireReaderLock(Timeout.Infinite);
		}

		public void ReadRelease()
		{
			rwLock.ReleaseReaderLock();
		}

		public void WriteLock()
		{
			rwLock.AcquireWriterLock(Timeout.Infinite);
		}

		public void WriteRelease()
		{
			rwLock.ReleaseWriterLock();
		}

		protected T LockedCopy<T>(ref T field)
		{
			ReadLock();
			try
			{
				return field;
			}
			finally
			{
				ReadRelease();
			}
		}

		protected void LockedSet<T>(ref T field, ref T value)
		{
			WriteLock();
			try
			{
				field = value;
			}
			finally
			{
				WriteRelease();
			}
		}
	}
}
