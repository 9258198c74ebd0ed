/*
 * Declares writers that save a texture to a file, or to a stream with a separate extension.
 */
using System;
using System.IO;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyVisu.Public
{
	/// <summary>
	/// Description of ITextureWriter.
	/// </summary>
	public interface ITextureWriter : IWriter
	{
		Boolean Write(ITexture tex, string fileName);
		Boolean Write(ITexture tex, Stream inStream, string ext);
	}
}
