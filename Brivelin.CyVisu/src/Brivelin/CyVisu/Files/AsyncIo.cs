using System.IO;
using Brivelin.PrilaZo.Threading;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.Files
{
	/// <summary>
	/// What an asynchronous scene loader or writer works on: the file (by name or as an open
	/// stream), the scene read or to be written, and the progress shared with the caller.
	/// </summary>
	public class AsyncIoData : SharedProgressData
	{
		public string FileName { get; set; }

		public Stream FileStream { get; set; }

		/// <summary>The scene read by a loader, or the single scene a writer writes.</summary>
		public ISceneNode Scene { get; set; }

		/// <summary>The scenes a writer writes; when set, Scene is not written.</summary>
		public ISceneNodeList SceneList { get; set; }
	}

	/// <summary>
	/// Base of the scene loaders and writers that can run on a worker thread: Run works on
	/// Data and reports through the status ticks of ThreadBase.
	/// </summary>
	public abstract class AsyncIoBase : ThreadBase
	{
		private AsyncIoData data = new AsyncIoData();

		public AsyncIoData Data
		{
			get { return data; }
			set { data = value; }
		}
	}

	/// <summary>
	/// Runs an AsyncIoBase on its own thread (Start, Stop, Abort) and passes its status ticks
	/// to the listener.
	/// </summary>
	public class AsyncIoSink : ThreadSink
	{
		public AsyncIoSink(AsyncIoBase io) : base(io)
		{
		}
	}
}
