/*
 * Loader contract that returns an IMaterial read from a file name or from a stream.
 */
using System.IO;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyVisu.Public;

public interface IMaterialLoader : IBrivelinLoader, ILoader, ILoaderPreviewProvider
{
	IMaterial Load(string fileName);

	IMaterial Load(Stream inStream);
}
