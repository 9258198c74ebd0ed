/*
 * Writer that stores an IMaterial to a file name or a stream, and each overload returns a bool.
 */
using System.IO;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyVisu.Public;

public interface IMaterialWriter : IWriter
{
	bool Write(IMaterial mat, string fileName);

	bool Write(IMaterial mat, Stream inStream);
}
