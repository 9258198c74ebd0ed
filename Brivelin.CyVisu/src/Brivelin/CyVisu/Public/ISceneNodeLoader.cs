/*
 * Declares the contract for loaders that build a scene node from a file name or a stream, either
 * directly or through an AsyncIoSink.
 */
using System;
using System.IO;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Files;

namespace Brivelin.CyVisu.Public {
	/// <summary>
	/// Description of ISceneNodeLoader.
	/// </summary>
	public interface ISceneNodeLoader : ILoader, ILoaderPreviewProvider
	{
		Boolean AsynchronousSupport { get; }
		
		ISceneNode Load(string fileName);
		ISceneNode Load(Stream inStream);

		AsyncIoSink AsyncLoad(AsyncIoData data);
		AsyncIoSink AsyncLoad();
	}
}
