/*
 * Declares writers that save one scene node or a list of nodes to a file or a stream, either
 * directly or asynchronously.
 */
using System;
using System.IO;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Files;

namespace Brivelin.CyVisu.Public {
	/// <summary>
	/// Description of ISceneNodeWriter.
	/// </summary>
	public interface ISceneNodeWriter : IWriter
	{
		Boolean AsynchronousSupport { get; }
		
		Boolean Write(ISceneNode node, string fileName);
		/// <summary>
		/// Unlike the file-name overloads, the stream overloads take the extension as a separate
		/// ext argument.
		/// </summary>
		Boolean Write(ISceneNode obj, Stream inStream, string ext);
		Boolean Write(ISceneNodeList nodes, string fileName);
		Boolean Write(ISceneNodeList objs, Stream inStream, string ext);

		AsyncIoSink AsyncWrite(AsyncIoData data);
		AsyncIoSink AsyncWrite();

	}
}
